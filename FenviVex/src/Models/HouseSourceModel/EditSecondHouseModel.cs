namespace FenviVex.Models.HouseSourceModel
{
    /// <summary>
    /// 新编辑二手房信息model
    /// </summary>
    public class EditSecondHouseModel
    {
    }
}
