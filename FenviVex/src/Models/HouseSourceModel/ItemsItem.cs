/*
 * Shapes for deserialized house list data, with no logic. ItemsItem is one house row, TagItem is
 * one community tag attached through communityTag, and ImageList holds one stored image's file
 * details. Most values are strings or nullable numbers, so absent fields come through as null
 * instead of failing.
 */
using System.Collections.Generic;

namespace FenviVex.Models.HouseSourceModel
{
    public class ImageList
    {
        public int realtyID { get; set; }
        public string fileURIId { get; set; }
        public string imageName { get; set; }
        public string fileType { get; set; }
        public string imageClass { get; set; }
        public string url { get; set; }
        public string FileID { get; set; }
    }

    public class ItemsItem
    {
        /// <summary>
        /// realtyID is a non-nullable int, so a row without it reads as 0 rather than null.
        /// </summary>
        public int realtyID { get; set; }
        public string districtName { get; set; }
        public string roomName { get; set; }
        public string areaName { get; set; }
        public string communityName { get; set; }
        public string buildingName { get; set; }
        public string address { get; set; }
        public string addressMapUrl { get; set; }
        /// <summary>
        /// floorNum is text while floorsTotal is a nullable int, so comparing a floor with the
        /// total needs parsing first.
        /// </summary>
        public string floorNum { get; set; }
        public int? floorsTotal { get; set; }
        public string realtyNum { get; set; }
        public string strSourceType { get; set; }
        public string realtyImg { get; set; }
        public string url { get; set; }
        public string propertyStartDate { get; set; }
        public string propertyEndDate { get; set; }
        public string strTradeType { get; set; }
        public string strRealtyStatus { get; set; }
        public string commissionDate { get; set; }
        /// <summary>
        /// Prices and area are nullable doubles; null means no value was sent and must be handled
        /// before formatting or arithmetic.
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
        public string balconyNums { get; set; }
        public string strFaceOrientation { get; set; }
        public string strDecorationLevel { get; set; }
        public string certificationYears { get; set; }
        public string familyUnique { get; set; }
        public List<TagItem> communityTag { get; set; }
        /// <summary>
        /// ReturnState and ErrorMsg carry a per-row status alongside the house data.
        /// </summary>
        public int? ReturnState { get; set; }
        public string ErrorMsg { get; set; }
    }

    public class TagItem
    {
        public int? communityID { get; set; }
        public int? tagKey { get; set; }
        public string tagText { get; set; }
    }
}
