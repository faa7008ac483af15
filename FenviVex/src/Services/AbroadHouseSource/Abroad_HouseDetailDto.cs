/*
 * Defines the shapes that the overseas property detail JSON is deserialized into by
 * AbroadHouseService.GetAbroadHouseDetail. Property names follow the JSON keys, and Newtonsoft
 * matches them without regard to case, so both camelCase and PascalCase members bind.
 * Abroad_HouseDetailDto inherits from BaseDto the Error and ErrorMessage members, which the
 * service fills in when the request fails.
 */
using FenviVex.Models;
using System.Collections.Generic;

namespace FenviVex.Services.AbroadHouseSource
{
    /// <summary>
    /// One picture of the property, taken from the images array of the detail response.
    /// </summary>
    public class ImagesItem
    {
        public string imageUrl { get; set; }
        public string description { get; set; }
        public string type { get; set; }
        public int id { get; set; }
    }

    /// <summary>
    /// 境外楼盘详情返回实体
    /// </summary>
    public class Abroad_HouseDetailDto : BaseDto
    {
        public string projectNationName { get; set; }
        /// <summary>
        /// This stays null when the response has no images key, so callers must check it before
        /// iterating.
        /// </summary>
        public List<ImagesItem> images { get; set; }
        public string name { get; set; }
        public string propertyType { get; set; }
        public string address { get; set; }
        public string price { get; set; }
        /// <summary>
        /// Nullable numbers such as this one become null when the key is missing or null, rather
        /// than 0.
        /// </summary>
        public double? minPrice { get; set; }
        public string timeOpen { get; set; }
        public string timeDelivery { get; set; }
        /// <summary>
        /// Holds the same floor plan items that ItemsItem uses in the list responses.
        /// </summary>
        public List<AbroadRoomTypesItem> roomTypes { get; set; }
        public string limitYears { get; set; }
        public int? awardAmount { get; set; }
        public string timeAwardDue { get; set; }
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
        public string siteManager { get; set; }
        public string siteManagerPhone { get; set; }
        /// <summary>
        /// Non-nullable, so it reads 0 when the key is absent, as it does on the empty DTO that a
        /// failed request returns.
        /// </summary>
        public int id { get; set; }
        /// <summary>
        /// 楼盘地图地址
        /// </summary>
        public string addressMapUrl { get; set; }
        /// <summary>
        /// 销售中心地址
        /// </summary>
        public string salesAddressMapUrl { get; set; }
        /// <summary>
        /// 微户型id
        /// </summary>
        public int? miniShopHouseId { get; set; }
        /// <summary>
        /// 微信户型地址对象
        /// </summary>
        public string fLoorType { get; set; }
        /// <summary>
        /// 查看其他户型
        /// 商圈ID
        /// </summary>
        public int? BusinessCircleId { get; set; }
        /// <summary>
        /// 查看其他户型
        /// 商圈名称
        /// </summary>
        public string BusinessCircleName { get; set; }
        /// <summary>
        /// 卖点
        /// </summary>
        public string SellingPoint { get; set; }
        /// <summary>
        /// 交通条件
        /// </summary>
        public string Traffic { get; set; }
        /// <summary>
        /// 周边配套
        /// </summary>
        public string Around { get; set; }
    }
}
