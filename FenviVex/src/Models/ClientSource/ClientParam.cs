/*
 * Search criteria for a client query: single-valued nullable filters, list-valued multi-select
 * filters, paired numeric ranges named Start/End or Min/Max, free text, and a sort column with a
 * flag.
 */
using System.Collections.Generic;

namespace FenviVex.Models.ClientSource
{
    public class ClientParam
    {
        public int? BizRealtyType { get; set; }   //项目状态
        public int? PublicCustomerType { get; set; }     //客户类型
        public int? Industry { get; set; }     //行业
        public List<int?> listCustomerStatus { get; set; } //客户状态
        public List<int?> listTradeType { get; set; }
        public List<int?> ListSourceType { get; set; }
        public List<int?> Orientations { get; set; } //朝向
        /// <summary>
        /// Each range is two independent nullable ints; nothing here checks that the start does not
        /// exceed the end, so callers must keep each pair in order.
        /// </summary>
        public int? StartSalePrice { get; set; } //起始售金额
        public int? EndSalePrice { get; set; } //截止售金额
        public int? StartRentPrice { get; set; } //起始租金额
        public int? EndRentPrice { get; set; } //截止租金额

        public int? MinAreaNums { get; set; }//起始面积
        public int? MaxAreaNums { get; set; }//截止面积
        public int? MinFloorNums { get; set; } //起始楼层
        public int? MaxFloorNums { get; set; }
        public int? UseType { get; set; }
        public int? MinRoomNums { get; set; }
        public int? MaxRoomNums { get; set; }

        public string Phone { get; set; }   //联系人电话
        public string LikeCondition { get; set; }//编码或者客户名称或者联系人
        public List<int?> CommunityTags { get; set; }//标签

        /// <summary>
        /// Sorting travels as a column name plus a nullable flag.
        /// </summary>
        public string ColumnName { get; set; }
        public bool? SortFlag { get; set; }
    }
}
