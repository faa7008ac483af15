namespace FenviVex.Models.ClientSource
{
    /// <summary>
    /// Same envelope as SearchHouseByNumDto, but returnData is a BuyDetailInfo and may be null.
    /// </summary>
    public class SearchCustomByNumDto : BaseDto
    {
        /// <summary>
        /// 返回状态
        /// </summary>
        public int returnState { get; set; }
        /// <summary>
        /// 返回的数据
        /// </summary>
        public BuyDetailInfo returnData { get; set; }
        /// <summary>
        /// 错误消息
        /// </summary>
        public string errorMsg { get; set; }
    }
}
