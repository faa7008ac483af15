/*
 * Option lists for the add-house form, where each entry has a fieldID, a key, a display value and
 * an index. HousePropertyDto groups one list per form field, covering construction type,
 * decoration level, orientation, office type, realty status, source type, commission type,
 * relation, trade type, appellation, shop trade type, property type and trade status. The item
 * classes are near identical. ConstructionTypeItem differs by having a nullable fieldID and a
 * string index, and OfficeTypeItem adds a featureTags string.
 */
using System.Collections.Generic;

namespace FenviVex.Models.HouseSourceModel.AddNewHouse
{
    /// <summary>
    /// Here fieldID is nullable and index is a string, while the other item types use a plain int
    /// for both, so sorting or comparing indexes across types needs a conversion.
    /// </summary>
    public class ConstructionTypeItem
    {
        /// <summary>
        /// 装修状况 ID
        /// </summary>
        public int? fieldID { get; set; }

        public int key { get; set; }
        public string value { get; set; }
        public string index { get; set; }
    }

    /// <summary>
    ///  公摊装修
    /// </summary>
    public class DecorationLevelItem
    {
        /// <summary>
        /// 公摊装修状况 ID
        /// </summary>
        public int fieldID { get; set; }
        public int key { get; set; }
        public string value { get; set; }
        public int index { get; set; }
    }

    /// <summary>
    /// 写字楼类型
    /// </summary>
    public class OfficeTypeItem
    {
        /// <summary>
        /// 写字楼类型ID
        /// </summary>
        public int fieldID { get; set; }

        /// <summary>
        /// Same key, value and index shape as the other items, plus featureTags as an extra string.
        /// </summary>
        public int key { get; set; }
        public string value { get; set; }
        public int index { get; set; }
        public string featureTags { get; set; }
    }

    /// <summary>
    /// 朝向类型
    /// </summary>
    public class FaceOrientationItem
    {
        /// <summary>
        ///   朝向  ID
        /// </summary>
        public int fieldID { get; set; }

        public int key { get; set; }
        public string value { get; set; }
        public int index { get; set; }
    }

    /// <summary>
    /// 房源状态
    /// </summary>
    public class RealtyStatusItem
    {
        /// <summary>
        /// Same four-member shape as the other item classes. Each option list keeps its own type
        /// even though the members match.
        /// </summary>
        public int fieldID { get; set; }
        public int key { get; set; }
        public string value { get; set; }
        public int index { get; set; }
    }

    /// <summary>
    /// 房源来源
    /// </summary>
    public class SourceTypeItem
    {
        public int fieldID { get; set; }
        public int key { get; set; }
        public string value { get; set; }
        public int index { get; set; }
    }

    /// <summary>
    /// 佣金方式
    /// </summary>
    public class CommissionTypeItem
    {
        public int fieldID { get; set; }
        public int key { get; set; }
        public string value { get; set; }
        public int index { get; set; }
    }

    /// <summary>
    /// 联系人关系
    /// </summary>
    public class RelationItem
    {
        public int fieldID { get; set; }
        public int key { get; set; }
        public string value { get; set; }
        public int index { get; set; }
    }

    /// <summary>
    /// 交易类型
    /// </summary>
    public class TradeTypeItem
    {
        public int fieldID { get; set; }
        public int key { get; set; }
        public string value { get; set; }
        public int index { get; set; }
    }

    /// <summary>
    /// 联系人称呼
    /// </summary>
    public class AppellationItem
    {
        public int fieldID { get; set; }
        public int key { get; set; }
        public string value { get; set; }
        public int index { get; set; }
    }

    /// <summary>
    /// 商铺特性列表
    /// </summary>
    public class ShopTradeTypeItem
    {
        public int fieldID { get; set; }
        public int key { get; set; }
        public string value { get; set; }
        public int index { get; set; }
    }

    /// <summary>
    /// 房产类型列表
    /// </summary>
    public class PropertyTypeItem
    {
        public int fieldID { get; set; }
        public int key { get; set; }
        public string value { get; set; }
        public int index { get; set; }
    }

    /// <summary>
    /// Every list property lacks an initializer, so a list absent from the response stays null and
    /// must be checked before iterating.
    /// </summary>
    public class HousePropertyDto
        : BaseDto
    {
        public List<ConstructionTypeItem> constructionType { get; set; }
        public List<DecorationLevelItem> decorationLevel { get; set; }
        public List<FaceOrientationItem> faceOrientation { get; set; }
        public List<OfficeTypeItem> officeType { get; set; }
        public List<RealtyStatusItem> realtyStatus { get; set; }
        public List<SourceTypeItem> sourceType { get; set; }
        public List<CommissionTypeItem> commissionType { get; set; }
        public List<RelationItem> relation { get; set; }
        public List<TradeTypeItem> tradeType { get; set; }
        public List<AppellationItem> appellation { get; set; }
        public List<ShopTradeTypeItem> shopTradeType { get; set; }
        public List<PropertyTypeItem> propertyType { get; set; }
        /// <summary>
        /// tradeStatus is typed with PropertyTypeItem, so its entries share the exact shape of the
        /// propertyType list rather than having a type of their own.
        /// </summary>
        public List<PropertyTypeItem> tradeStatus { get; set; }
    }
}
