using System.Collections.Generic;

namespace FenviVex.Models.ClientSource.AddClient
{
    /// <summary>
    /// 商圈节点列表
    /// </summary>
    public class ShopCommuIndexNodeItemDto 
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
    /// 片区列表
    /// </summary>
    public class AreaItemDto 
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
        public List<ShopCommuIndexNodeItemDto> shopCommuIndexNode { get; set; }
        /// <summary>
        /// 片区列表
        /// </summary>
        public List<ShopCommuIndexNodeItemDto> commuIndexNode { get; set; }
    }


    /// <summary>
    /// key is a plain int here, so a missing key reads as 0. fieldID and index have no counterpart
    /// in ClientDictionartyItem.
    /// </summary>
    public class ClientDictionartyItemDto
    {
        public int? fieldID { get; set; }
        public int key { get; set; }
        public string value { get; set; }
        public int? index { get; set; }
    }

   /// <summary>
   /// Response with every lookup list for the form. The fields are matched by name, so their order
   /// does not matter. Any list the response leaves out stays null, including area. shopTradeType
   /// comes last here, but it lines up with the list of the same name in ClientDictionarty.
   /// </summary>
   public class ClientDictionartyDto:BaseDto
    {/// <summary>
    /// 片区
    /// </summary>
       public List<AreaItemDto> area { get; set; }
        /// <summary>
        /// 建筑类型列表
        /// </summary>
        public List<ClientDictionartyItemDto> constructionType { get; set; }
        /// <summary>
        /// 装修标准列表
        /// </summary>
        public List<ClientDictionartyItemDto> decorationLevel { get; set; }
        /// <summary>
        /// 朝向类型列表
        /// </summary>
        public List<ClientDictionartyItemDto> faceOrientation { get; set; }
        /// <summary>
        /// 房源状态
        /// </summary>
        public List<ClientDictionartyItemDto> customerStatus { get; set; }
        /// <summary>
        /// 号码来源
        /// </summary>
        public List<ClientDictionartyItemDto> sourceType { get; set; }
        /// <summary>
        /// 交易类型
        /// </summary>
        public List<ClientDictionartyItemDto> customerTradeType { get; set; }
        /// <summary>
        /// 使用类型
        /// </summary>
        public List<ClientDictionartyItemDto> publicCustomerType { get; set; }
        /// <summary>
        /// 客户分类
        /// </summary>
        public List<ClientDictionartyItemDto> customerClass { get; set; }
        /// <summary>
        /// 付款方式
        /// </summary>
        public List<ClientDictionartyItemDto> payType { get; set; }
        /// <summary>
        /// 居住状态
        /// </summary>
        public List<ClientDictionartyItemDto> liveStatus { get; set; }
        /// <summary>
        /// 与客源关系
        /// </summary>
        public List<ClientDictionartyItemDto> realtion { get; set; }
        /// <summary>
        /// 称谓
        /// </summary>
        public List<ClientDictionartyItemDto> appellation { get; set; }
        /// <summary>
        /// 商铺类型
        /// </summary>
        public List<ClientDictionartyItemDto> shopTradeType { get; set; }

    }

}
