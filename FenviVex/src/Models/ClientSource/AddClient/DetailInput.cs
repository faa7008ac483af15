namespace FenviVex.Models.ClientSource.AddClient
{
    /// <summary>
    /// 做跳转传值的公用类
    /// </summary>
    public class DetailInput
    {
        /// <summary>
        /// 用于房源详情传值
        /// </summary>
        public int? CustomerId { get; set; }
        /// <summary>
        /// 用于区分交易类型
        /// </summary>
        public int RealtyType { get; set; }
        /// <summary>
        /// 用于区分买卖
        /// </summary>
        public int TradeType { get; set; }
        /// <summary>
        /// 用于启动租赁
        /// </summary>
        public int? UseType { get; set; }
        /// <summary>
        /// 租赁信息
        /// </summary>
        public RootRentalDatailMsgInforModel CustomerDetail { get; set; }
        /// <summary>
        /// 是否存在明细页
        /// </summary>
        public bool HasDetail { get; set; }
    }
}
