/*
 * Describes one new-house project in detail. NewHouseDetailDto extends BaseDto and nests lists of
 * ImagesItem and RoomTypesItem, so a single object carries the project, its pictures and its room
 * layouts. Every member is an auto-property with no logic, so values come only from whatever fills
 * them, such as a deserializer or a caller. Many numeric members are nullable, which keeps an
 * absent value distinct from zero.
 */
using System.Collections.Generic;

namespace FenviVex.Services
{
    public class ImagesItem
    {
        public string imageUrl { get; set; }
        public string type { get; set; }
        public int id { get; set; }
    }

    public class RoomTypesItem
    {
        public string typeName { get; set; }
        public string roomName { get; set; }
        /// <summary>
        /// Nullable, so an unknown area is null rather than 0.
        /// </summary>
        public double? totalArea { get; set; }
        /// <summary>
        /// Holds every image address, while firstImageUrl is a separate property; nothing here
        /// keeps the two in step.
        /// </summary>
        public List<string> imageUrls { get; set; }
        public string firstImageUrl { get; set; }
        public string status { get; set; }
        public string roomDetail { get; set; }
        public string toward { get; set; }
        public int roomTypeNum { get; set; }
        /// <summary>
        /// living, bath and balcony are strings, unlike the integer roomTypeNum.
        /// </summary>
        public string living { get; set; }
        public string bath { get; set; }
        public string balcony { get; set; }
        public int id { get; set; }
    }

    public class NewHouseDetailDto:Models.BaseDto
    {
        public List<ImagesItem> images { get; set; }
        public string name { get; set; }
        public string propertyType { get; set; }
        public string address { get; set; }
        public string price { get; set; }
        public string timeOpen { get; set; }
        public string timeDelivery { get; set; }
        public List<RoomTypesItem> roomTypes { get; set; }
        public string limitYears { get; set; }
        /// <summary>
        /// awardAmount and the client counts below are nullable integers, so a missing figure stays
        /// null instead of reading as 0.
        /// </summary>
        public int? awardAmount { get; set; }
        public string timeAwardDue { get; set; }
        public List<string> tags { get; set; }
        public string salesAddress { get; set; }
        public string decoration { get; set; }
        public string vendor { get; set; }
        public string propertyCompany { get; set; }
        public double? constructionArea { get; set; }
        public int? totalNumber { get; set; }
        public int? parkingNumber { get; set; }
        public string parkingRates { get; set; }
        public double? volumeRatio { get; set; }
        public double? greenRate { get; set; }
        public double? propertyManagementFee { get; set; }
        public int? numberOfInterestedClients { get; set; }
        public int? numberOfVisitedClients { get; set; }
        public int? numberOfMyClients { get; set; }
        public string status { get; set; }
        public string siteManager { get; set; }
        public string siteManagerPhone { get; set; }
        public int id { get; set; }
        public string addressMapUrl { get; set; }
        public string salesAddressMapUrl { get; set; }
        /// <summary>
        /// Nullable, so no value reads as null rather than 0.
        /// </summary>
        public int? miniShopHouseId { get; set; }
        public string fLoorType { get; set; }
        public int? BusinessCircleId { get; set; }
        public string BusinessCircleName { get; set; }
        public string SellingPoint { get; set; }
        public string Traffic { get; set; }
        public string Around { get; set; }
    }
}
