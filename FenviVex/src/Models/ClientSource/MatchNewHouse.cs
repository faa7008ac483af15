/*
 * Matching criteria for new homes: nullable area and price bounds, a list of business-type IDs and
 * an optional property type.
 */
using System.Collections.Generic;

namespace FenviVex.Models.ClientSource
{
    public class MatchNewHouse
    {
        public int? constructionAreaStart { get; set; } // 匹配之建筑面积最小值
        public int? constructionAreaEnd { get; set; } // 匹配之建筑面积最大值
        public List<int> busincessId { get; set; } // 业态 1-住宅，2-商铺
        public int? priceStart { get; set; }// 匹配之价格最小值
        public int? priceEnd { get; set; } // 匹配价格最大值
        public int? propertyTypeId { get; set; } // 物业类型(已有页面)可为空
    }
}
