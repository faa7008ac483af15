/*
 * Result with a nullable state, an untyped payload object and an error message, so callers must
 * cast returnData.
 */
namespace FenviVex.Models.HouseSourceModel.AddNewHouse
{
    public class ReturnResult: BaseDto
    {
        public int? returnState { get; set; }

       /// <summary>
       /// 附近已录入的房源列表
       /// </summary>
        public object returnData { get; set; }

        public string errorMsg { get; set; }

    }
}
