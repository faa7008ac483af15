/*
 * Payload for editing a customer: nullable region, type and status codes, paired start and end
 * ranges for rooms, area and price, free-text fields, and a list of BizContactor entries for the
 * customer's contacts.
 */
using System;
using System.Collections.Generic;

namespace FenviVex.Models.ClientSource
{
    public class EditCustomerDto
    {
        public Nullable<int> CustomerID { get; set; }
        /// <summary>
        /// IDs and names are kept as two separate strings, so keeping them aligned is up to whoever
        /// fills them.
        /// </summary>
        public string DistrictIDs { get; set; }
        public string DistrictNames { get; set; }
        public string AreaIDs { get; set; }
        public string AreaNames { get; set; }
        public Nullable<int> TradeType { get; set; }
        public Nullable<int> BizRealtyType { get; set; }
        public Nullable<int> CustomerStatus { get; set; }
        public Nullable<int> UseType { get; set; }
        public Nullable<int> CustomerClass { get; set; }
        public Nullable<int> ToiletNumStart { get; set; }
        public Nullable<int> ToiletNumEnd { get; set; }
        public Nullable<int> RoomNumStart { get; set; }
        public Nullable<int> RoomNumEnd { get; set; }
        public Nullable<int> LivingRoomNumStart { get; set; }
        public Nullable<int> LivingRoomNumEnd { get; set; }
        /// <summary>
        /// Area and price bounds are doubles while room counts are ints; nothing here checks that a
        /// start stays at or below its end.
        /// </summary>
        public Nullable<double> ReqAreaStart { get; set; }
        public Nullable<double> ReqAreaEnd { get; set; }
        public Nullable<double> RentPriceStart { get; set; }
        public Nullable<double> RentPriceEnd { get; set; }
        public Nullable<double> SalePriceStart { get; set; }
        public Nullable<double> SalePriceEnd { get; set; }
        public Nullable<int> SourceType { get; set; }
        public string Memo { get; set; }
        public Nullable<int> DecorationLevel { get; set; }
        public Nullable<int> FaceOrientation { get; set; }
        public Nullable<int> PublicCustomerType { get; set; }
        public Nullable<int> PayType { get; set; }
        public string ShopTradeID { get; set; }
        public string ShopTradeName { get; set; }
        /// <summary>
        /// Sent as a string, so date formatting is up to the caller.
        /// </summary>
        public string CommissionDate { get; set; }
        public List<BizContactor> BizContactorList { get; set; }

        public Nullable<int> LiveStatus { get; set; }
    }

    /// <summary>
    /// A contact entry inside BizContactorList; Relation is an int? here, while ContactorItem and
    /// ClientContacts hold relation as text.
    /// </summary>
    public class BizContactor
    {
        public Nullable<int> SourceID { get; set; }
        public string ContactorName { get; set; }
        public string ContactorPhone { get; set; }
        public Nullable<int> Relation { get; set; }
        public Nullable<int> Appellation { get; set; }
        public Nullable<int> Fax { get; set; }
        public Nullable<int> PhoneType { get; set; }
        public string Email { get; set; }
        public Nullable<int> NativePlace { get; set; }
        public string Birthday { get; set; }
        /// <summary>
        /// Nullable bool, so an entry may leave the main-contact flag unset.
        /// </summary>
        public Nullable<bool> IsMain { get; set; }
    }
}
