/*
 * A compact search request with realty type, free text, trade types, an optional use type and a
 * sort flag, plus a per-community tag record.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace FenviVex.Models.ClientSource
{
    public class SeachInputModel
    {
        public int bizRealtyType { get; set; } // 项目编号
        public string likeCondition { get; set; } // 编号或客户名称或联系人
        public List<int> listTradeType { get; set; } // 交易类
        /// <summary>
        /// The null initializer matches the default for int?, so leaving it out would change
        /// nothing.
        /// </summary>
        public int? useType { get; set; } = null; // 物业类型
        public bool sortFlag { get; set; } // 排序标志
    }

    public class CommunityTagItem
    {
        public int communityID { get; set; }
        public int tagKey { get; set; }
        public string tagText { get; set; }
    }
}
