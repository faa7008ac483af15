using System.Collections.Generic;

namespace FenviVex.Models.ClientSource
{
    /// <summary>
    /// 按编号查询房源信息
    /// </summary>
    public class ReturnDataItem
    {
        /// <summary>
        /// 编号
        /// </summary>
        public int? realtyID { get; set; }
        /// <summary>
        /// 区
        /// </summary>
        public string districtName { get; set; }
        /// <summary>
        /// 房型
        /// </summary>
        public string roomName { get; set; }
        /// <summary>
        /// 片区
        /// </summary>
        public string areaName { get; set; }
        /// <summary>
        /// 社区名
        /// </summary>
        public string communityName { get; set; }

        /// <summary>
        /// 楼栋
        /// </summary>
        public string buildingName { get; set; }
        /// <summary>
        /// 房屋地址
        /// </summary>
        public string address { get; set; }

        /// <summary>
        /// URL
        /// </summary>
        public string addressMapUrl { get; set; }

        /// <summary>
        /// 楼层
        /// </summary>
        public string floorNum { get; set; }
        /// <summary>
        /// 总楼层
        /// </summary>
        public int? floorsTotal { get; set; }
        /// <summary>
        /// 编号
        /// </summary>
        public string realtyNum { get; set; }
        /// <summary>
        /// 类型
        /// </summary>
        public string strSourceType { get; set; }
        /// <summary>
        /// 图片
        /// </summary>
        public string realtyImg { get; set; }
        /// <summary>
        /// URL
        /// </summary>
        public string url { get; set; }
        /// <summary>
        /// 委托日期
        /// </summary>
        public string propertyStartDate { get; set; }
        /// <summary>
        /// 委托到期时间
        /// </summary>
        public string propertyEndDate { get; set; }
        /// <summary>
        /// 买卖类型
        /// </summary>
        public string strTradeType { get; set; }
        /// <summary>
        /// 状态
        /// </summary>
        public string strRealtyStatus { get; set; }
        /// <summary>
        /// 委托日期
        /// </summary>
        public string commissionDate { get; set; }
        /// <summary>
        /// 售价
        /// </summary>
        public double? salePrice { get; set; }
        /// <summary>
        /// 单价
        /// </summary>
        public double? saleUnitPrice { get; set; }
        /// <summary>
        /// 租价
        /// </summary>
        public double? rentPrice { get; set; }
        /// <summary>
        /// 单价
        /// </summary>
        public double? rentUnitPrice { get; set; }
        /// <summary>
        /// 单位
        /// </summary>
        public string unitofRentUnitPrice { get; set; }
        /// <summary>
        /// 建筑面积
        /// </summary>
        public double? constructionArea { get; set; }
        /// <summary>
        /// 最后跟进日期
        /// </summary>
        public string lastFollowupDate { get; set; }
        /// <summary>
        /// 最后带看日期
        /// </summary>
        public string lastEncounterDateTime { get; set; }
        /// <summary>
        /// 最后更新时间
        /// </summary>
        public string lastUpdateDate { get; set; }
        /// <summary>
        /// 类型
        /// </summary>
        public string strRealtyType { get; set; }
        /// <summary>
        /// 室
        /// </summary>
        public int? roomNums { get; set; }
        /// <summary>
        /// 厅
        /// </summary>
        public int? livingRoomNums { get; set; }
        /// <summary>
        /// 卫
        /// </summary>
        public int? toiletNums { get; set; }
        /// <summary>
        /// 阳台
        /// </summary>
        public string balconyNums { get; set; }
        /// <summary>
        /// 朝向
        /// </summary>
        public string strFaceOrientation { get; set; }
        /// <summary>
        /// 装修
        /// </summary>
        public string strDecorationLevel { get; set; }
        /// <summary>
        /// 满几年（税费）
        /// </summary>
        public string certificationYears { get; set; }
        /// <summary>
        /// 是否为家庭唯一
        /// </summary>
        public string familyUnique { get; set; }
        /// <summary>
        /// 小区风格
        /// </summary>
        public List<CommunityTagItem> communityTag { get; set; }
        /// <summary>
        /// 错误消息
        /// </summary>
        public string errorMsg { get; set; }
        /// <summary>
        /// 返回状态
        /// </summary>
        public int? returnState { get; set; }
    }
    /// <summary>
    /// Wrapper for a lookup by number. returnState here is a plain int, so if the response leaves
    /// it out it stays 0, while the nullable returnState and errorMsg inside ReturnDataItem stay
    /// null. returnData is a reference and is null when the response has no data, so code that
    /// reads it needs a null check. In ReturnDataItem, dates such as propertyStartDate and
    /// lastFollowupDate, and counts such as floorNum and balconyNums, are strings. No parsing
    /// happens here, so callers must convert them themselves and allow for blank or unexpected
    /// text. The prices and construction area are nullable doubles, and null means no value was
    /// sent, which is not the same as 0. communityTag may also be null, so check it before looping.
    /// </summary>
    public class SearchHouseByNumDto : BaseDto
    {
        /// <summary>
        /// 返回状态
        /// </summary>
        public int returnState { get; set; }
        /// <summary>
        /// 返回的数据
        /// </summary>
        public ReturnDataItem returnData { get; set; }
        /// <summary>
        /// 错误消息
        /// </summary>
        public string errorMsg { get; set; }
    }
}
