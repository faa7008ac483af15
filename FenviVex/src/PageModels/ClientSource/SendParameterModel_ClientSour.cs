using System.Collections.Generic;
namespace FenviVex.PageModels.ClientSource
{
    /// <summary>
    /// Search settings for the agent's client list, kept together as one parameter object.
    /// </summary>
    public class SendParameterModel_ClientSour
    {
        // 1 我的 0 共享
        public int isMyCustomers { get; set; }
        // 物业类型
        public int bizRealtyType { get; set; }
        // 模糊匹配
        public string likeCondition { get; set; }
        // 日期筛选类型 1=正常到期时间 2、保护期失效时间 3、到期失效时间 4.暂缓转介绍时间
        public int? useType { get; set; }
        // 排序规则 true :高到低; false:低到高
        public bool sortFlag { get; set; }
        /// <summary>
        /// Deal types to filter clients by; each entry is a nullable int.
        /// </summary>
        public List<int?> listTradeType { get; set; }
        // 物业类型描述
        public string typeStr { get; set; }
        // 物业类型对应值
        public int typeNum { get; set; }
    }
}
