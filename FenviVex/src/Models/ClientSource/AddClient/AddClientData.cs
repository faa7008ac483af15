/*
 * Holds the fields of a client record being entered, as settable properties with no logic, so
 * nothing in it checks or fills values. Numeric filters come as nullable Start/End pairs, where
 * null means "not given". Contacts are kept in the nested BizContactor list. Any code that reads
 * the record must handle nulls on every nullable field.
 */
using System.Collections.Generic;

namespace FenviVex.Models.ClientSource.AddClient
{
    /// <summary>
    /// addclientdata
    /// </summary>
    public class AddClientData
    {
        /// <summary>
        /// Shop trade is held as an ID and a name in two separate strings. Nothing here keeps the
        /// two matched, so whoever sets one must set the other.
        /// </summary>
        public string ShopTradeID { get; set; }

        public string ShopTradeName { get; set; }

        /// <summary>
        /// District and area choices are stored as plain strings, with IDs and names in separate
        /// properties. No splitting, parsing or pairing of IDs with names happens in this class.
        /// </summary>
        public string DistrictIDs { get; set; }

        public string DistrictNames { get; set; }

        public string AreaIDs { get; set; }

        public string AreaNames { get; set; }

        /// <summary>
        /// Coded choices are nullable ints, so null stays distinct from 0. What each number stands
        /// for is not defined in this class.
        /// </summary>
        public int? TradeType { get; set; }

        public int? BizRealtyType { get; set; }

        public int? CustomerStatus { get; set; }

        public int? UseType { get; set; }

        public int? CustomerClass { get; set; }

        /// <summary>
        /// Each Start/End pair is a range. Nothing here checks that Start is not above End, or that
        /// both are set together; for example, Start 3 with End null is accepted as is.
        /// </summary>
        public int? ToiletNumStart { get; set; }

        public int? ToiletNumEnd { get; set; }

        public int? RoomNumStart { get; set; }

        public int? RoomNumEnd { get; set; }

        public int? LivingRoomNumStart { get; set; }

        public int? LivingRoomNumEnd { get; set; }

        public double? ReqAreaStart { get; set; }

        public double? ReqAreaEnd { get; set; }

        public double? RentPriceStart { get; set; }

        public double? RentPriceEnd { get; set; }

        public double? SalePriceStart { get; set; }

        public double? SalePriceEnd { get; set; }

        public int? SourceType { get; set; }

        public string Memo { get; set; }

        /// <summary>
        /// Stays null until a caller assigns a list, because the class never creates one. Code that
        /// adds contacts must create the list first.
        /// </summary>
        public List<BizContactor> BizContactorList { get; set; }

        public int? DecorationLevel { get; set; }

        public int? FaceOrientation { get; set; }

        public int? PublicCustomerType { get; set; }

        public int? PayType { get; set; }

        public int? LiveStatus { get; set; }

        /// <summary>
        /// Nested type, named from outside as AddClientData.BizContactor. Each instance describes
        /// one contact person of the client.
        /// </summary>
        public class BizContactor
        {
            /// <summary>
            /// 号码来源
            /// </summary>

            public int? SourceID { get; set; }

            /// <summary>
            /// 联系人姓名
            /// </summary>

            public string ContactorName { get; set; }

            /// <summary>
            /// 联系人电话
            /// </summary>

            public string ContactorPhone { get; set; }

            /// <summary>
            /// 与客源关系
            /// </summary>
            public int? Relation { get; set; }

            /// <summary>
            /// 称谓
            /// </summary>
            public int? Appellation { get; set; }

            /// <summary>
            /// 是否住宅
            /// </summary>
            public int? Fax { get; set; }

            /// <summary>
            /// 号码类型
            /// </summary>
            public int? PhoneType { get; set; }

            /// <summary>
            /// Kept as a free string with no format check.
            /// </summary>
            public string Email { get; set; }

            /// <summary>
            /// 客户籍贯
            /// </summary>
            public int? NativePlace { get; set; }

            /// <summary>
            /// 客户生日
            /// </summary>
            public string Birthday { get; set; }

            /// <summary>
            /// 是否主联系人
            /// </summary>
            public bool? IsMain { get; set; }
        }

    }
}
