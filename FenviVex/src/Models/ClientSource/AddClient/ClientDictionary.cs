using System.Collections.Generic;

namespace FenviVex.Models.ClientSource.AddClient
{
    /// <summary>
    /// Lookup lists used by the new-client form. Keys here are int?, while
    /// ClientDictionartyItemDto.key is a plain int, so a missing key can only show up as null on
    /// this side. Any list may be null if it was never filled. In AreaItem, shopCommuIndexNode is
    /// only returned for some shop and office searches, so expect it to be null otherwise.
    /// commuIndexNode holds the ordinary areas. In ShopCommuIndexNodeItem, an areaID of -1 marks a
    /// custom entry rather than a real business district, so do not look it up as one.
    /// </summary>
    public class ClientDictionarty
    {
        /// <summary>
        /// 片区
        /// </summary>
        public List<AreaItem> area { get; set; }
        /// <summary>
        /// 建筑类型列表
        /// </summary>
        public List<ClientDictionartyItem> constructionType { get; set; }
        /// <summary>
        /// 商铺类型列表
        /// </summary>
        public List<ClientDictionartyItem> shopTradeType { get; set; }
        /// <summary>
        /// 装修标准列表
        /// </summary>
        public List<ClientDictionartyItem> decorationLevel { get; set; }
        /// <summary>
        /// 朝向类型列表
        /// </summary>
        public List<ClientDictionartyItem> faceOrientation { get; set; }
        /// <summary>
        /// 房源状态
        /// </summary>
        public List<ClientDictionartyItem> customerStatus { get; set; }
        /// <summary>
        /// 号码来源
        /// </summary>
        public List<ClientDictionartyItem> sourceType { get; set; }
        /// <summary>
        /// 交易类型
        /// </summary>
        public List<ClientDictionartyItem> customerTradeType { get; set; }
        /// <summary>
        /// 使用类型
        /// </summary>
        public List<ClientDictionartyItem> publicCustomerType { get; set; }
        /// <summary>
        /// 客户分类
        /// </summary>
        public List<ClientDictionartyItem> customerClass { get; set; }
        /// <summary>
        /// 付款方式
        /// </summary>
        public List<ClientDictionartyItem> payType { get; set; }
        /// <summary>
        /// 居住状态
        /// </summary>
        public List<ClientDictionartyItem> liveStatus { get; set; }
        /// <summary>
        /// 与客源关系
        /// </summary>
        public List<ClientDictionartyItem> realtion { get; set; }
        /// <summary>
        /// 称谓
        /// </summary>
        public List<ClientDictionartyItem> appellation { get; set; }
    }

    /// <summary>
    /// 商圈节点列表
    /// </summary>
    public class ShopCommuIndexNodeItem
    {
        /// <summary>
        /// 商圈或自定义id（-1）
        /// </summary>
        public int areaID { get; set; }
        /// <summary>
        /// 商圈或自定义名称
        /// </summary>
        public string areaName { get; set; }
    }
    /// <summary>
    /// 片区列表缓存
    /// </summary>
    public class AreaItem
    {
        /// <summary>
        /// 区县ID
        /// </summary>
        public int districtID { get; set; }
        /// <summary>
        /// 区县
        /// </summary>
        public string districtName { get; set; }
        /// <summary>
        /// 商圈节点，商铺写字楼非SOHO选房选块才会返回
        /// </summary>
        public List<ShopCommuIndexNodeItem> shopCommuIndexNode { get; set; }
        /// <summary>
        /// 片区列表
        /// </summary>
        public List<ShopCommuIndexNodeItem> commuIndexNode { get; set; }
    }

    /// <summary>
    /// 类型缓存
    /// </summary>
    public class ClientDictionartyItem
    {

        /// <summary>
        /// 值
        /// </summary>
        public int? key { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        public string value { get; set; }
    }
}
