/*
 * Filter options for client search: CustomerFilterDto holds a customerStatus option list and a
 * list of FilterItem groups, and each group bundles price, sort, public-type, room-type, area and
 * shop-trade option lists under a name, an id and a useType.
 */
using System;
using System.Collections.Generic;

namespace FenviVex.Models.ClientSource
{
    public class CustomerStatusItem
    {
        /// <summary>
        /// Option entry with a nullable key; PublicTypeItem has the same shape but a non-nullable
        /// key, so a missing key reads as 0 there.
        /// </summary>
        public int? fieldID { get; set; }
        public int? key { get; set; }
        public string value { get; set; }
        public Nullable<int> index { get; set; }
    }

    public class PriceItem
    {
        public string propertyTypeId { get; set; }
        public int? areaId { get; set; }
        /// <summary>
        /// Either bound may be null, so a price option can be open at one end.
        /// </summary>
        public Nullable<int> low { get; set; }
        public Nullable<int> high { get; set; }
        public Nullable<int> id { get; set; }
    }

    public class SortItem
    {
        public string name { get; set; }
        public string value { get; set; }
    }

    public class PublicTypeItem
    {
        public int? fieldID { get; set; }
        public int key { get; set; }
        public string value { get; set; }
        public Nullable<int> index { get; set; }
    }

    public class RoomTypeItem
    {
        public string name { get; set; }
        public Nullable<int> low { get; set; }
        public Nullable<int> high { get; set; }
    }

    public class ConstructionAreaItem
    {
        public string value { get; set; }
        public Nullable<int> low { get; set; }
        public Nullable<int> high { get; set; }
    }

    public class FilterItem
    {
        public string name { get; set; }
        public Nullable<int> id { get; set; }
        public Nullable<int> useType { get; set; }
        public List<PriceItem> price { get; set; }
        public List<SortItem> sort { get; set; }
        public List<PublicTypeItem> publicType { get; set; }
        public List<RoomTypeItem> roomType { get; set; }
        public List<ConstructionAreaItem> constructionArea { get; set; }
        /// <summary>
        /// Shop-trade options reuse PublicTypeItem rather than a type of their own.
        /// </summary>
        public List<PublicTypeItem> shopTradeType { get; set; }
    }

    public class CustomerFilterDto : BaseDto
    {
        public List<CustomerStatusItem> customerStatus { get; set; }
        public List<FilterItem> filter { get; set; }
    }
}
