/*
 * Plain data classes made only of auto-properties, with no behavior. SearchResult pairs a total
 * count with a list of SearchItem rows. SecondFilter and RentalFilter each wrap a list of
 * FilterItem, and every FilterItem gathers option lists for circles, prices, tags, room types,
 * areas and several key/value groups under one name, id and useType. SearchParameterModel carries
 * the query side.
 */
using System.Collections.Generic;

namespace FenviVex.Models.HouseSourceModel
{
    /// <summary>
    /// Numeric values that may be absent are nullable, so a missing value stays null instead of
    /// reading as 0. Several numbers, such as floorNum, roomNums and the date fields, are strings,
    /// and callers must parse them before comparing or sorting.
    /// </summary>
    public class SearchItem
    {
        public int realtyID { get; set; }

        public string districtName { get; set; }

        public string roomName { get; set; }

        public string areaName { get; set; }

        public string communityName { get; set; }

        public string buildingName { get; set; }

        public string floorNum { get; set; }

        public int? floorsTotal { get; set; }

        public string realtyNum { get; set; }

        public string strSourceType { get; set; }

        public string realtyImg { get; set; }

        public string url { get; set; }

        /// <summary>
        /// address and addressMapUrl start as an empty string on a new instance, while every other
        /// string property starts as null.
        /// </summary>
        public string address { get; set; } = "";

        public string addressMapUrl { get; set; } = "";

        public string propertyStartDate { get; set; }

        public string propertyEndDate { get; set; }

        public string strTradeType { get; set; }

        public string strRealtyStatus { get; set; }

        public string commissionDate { get; set; }

        /// <summary>
        /// Sale, rent and unit prices are independent nullable values, and nothing here derives one
        /// from another.
        /// </summary>
        public double? salePrice { get; set; }

        public double? saleUnitPrice { get; set; }

        public double? rentPrice { get; set; }

        public double? rentUnitPrice { get; set; }

        public string unitofRentUnitPrice { get; set; }

        public double? constructionArea { get; set; }

        public string lastFollowupDate { get; set; }

        public string lastEncounterDateTime { get; set; }

        public string lastUpdateDate { get; set; }

        public string strRealtyType { get; set; }

        public string roomNums { get; set; }

        public string livingRoomNums { get; set; }

        public string toiletNums { get; set; }

        public int? balconyNums { get; set; }

        public string strFaceOrientation { get; set; }

        public string strDecorationLevel { get; set; }

        public string certificationYears { get; set; }

        public string familyUnique { get; set; }

        /// <summary>
        /// Stays null until assigned, so iterating code must allow for a missing list.
        /// </summary>
        public List<TagItem> tags { get; set; }

        public int? returnState { get; set; }
    }

    public class SearchResult : BaseDto
    {
        /// <summary>
        /// Stored apart from items, so it need not equal items.Count.
        /// </summary>
        public int totalCount { get; set; }

        public List<SearchItem> items { get; set; }
    }

    public class SearchParameterModel
    {
        /// <summary>
        /// 1出售2出租
        /// </summary>
        public int tradeType { get; set; }

        public int? realtyType { get; set; }

        public int? useType { get; set; }

        public string filter { get; set; }

        /// <summary>
        /// Capitalized unlike the other properties, which matters to any case-sensitive name
        /// mapping.
        /// </summary>
        public int? CommunityID { get; set; }

    }

    public class CommuIndexNodeItem
    {
        public int areaID { get; set; }

        public string areaName { get; set; }

    }

    public class CircleItem
    {
        public int districtID { get; set; }

        public string districtName { get; set; }

        /// <summary>
        /// Holds two separate node lists of the same item type, and either may be null.
        /// </summary>
        public List<CommuIndexNodeItem> shopCommuIndexNode { get; set; }

        public List<CommuIndexNodeItem> commuIndexNode { get; set; }

    }

    public class PriceItem
    {
        public string propertyTypeId { get; set; }

        public int areaId { get; set; }

        public int low { get; set; }

        public int high { get; set; }

        public int id { get; set; }
    }

    public class TagsItem
    {
        public int fieldID { get; set; }

        public int key { get; set; }

        public string value { get; set; }

        public int index { get; set; }
    }

    public class RoomTypeItem
    {

        /// <summary>
        /// Unlike TagsItem, fieldID and index are strings here, so code comparing across these item
        /// types must convert.
        /// </summary>
        public string fieldID { get; set; }

        public int key { get; set; }

        public string value { get; set; }

        public string index { get; set; }
    }

    public class ConstructionAreaItem
    {
        public string value { get; set; }

        /// <summary>
        /// Both bounds are nullable, so a missing bound is kept distinct from 0.
        /// </summary>
        public double? low { get; set; }

        public double? high { get; set; }
    }

    public class DecorationLevel
    {
        public int fieldID { get; set; }

        public int key { get; set; }

        public string value { get; set; }

        public int index { get; set; }
    }

    public class FaceOrientation
    {
        public int fieldID { get; set; }

        public int key { get; set; }

        public string value { get; set; }

        public int index { get; set; }
    }

    /// <summary>
    /// CustomeItem backs seven FilterItem lists, while DecorationLevel and FaceOrientation repeat
    /// its shape as separate types.
    /// </summary>
    public class CustomeItem
    {
        public int fieldID { get; set; }

        public int key { get; set; }

        public string value { get; set; }

        public int index { get; set; }
    }

    public class FilterItem
    {

        public string name { get; set; }

        public int id { get; set; }

        public int useType { get; set; }

        public List<CircleItem> circle { get; set; }

        public List<PriceItem> price { get; set; }

        public List<TagsItem> tags { get; set; }

        public List<RoomTypeItem> roomType { get; set; }

        public List<ConstructionAreaItem> constructionArea { get; set; }

        public List<CustomeItem> propertyYear { get; set; }

        public List<CustomeItem> buildingType { get; set; }

        public List<DecorationLevel> decorationLevel { get; set; }

        public List<FaceOrientation> faceOrientation { get; set; }

        public List<CustomeItem> shopLocation { get; set; }

        public List<CustomeItem> tradeStatus { get; set; }

        public List<CustomeItem> shopTradeType { get; set; }

        public List<CustomeItem> officeType { get; set; }

        public List<CustomeItem> airConditionerType { get; set; }
    }

    public class SecondFilter : BaseDto
    {

        public List<FilterItem> filter { get; set; }

    }

    /// <summary>
    /// Same shape as SecondFilter, so each can hold the same FilterItem lists.
    /// </summary>
    public class RentalFilter : BaseDto
    {
        public List<FilterItem> filter { get; set; }
    }
}
