/*
 * One page of client-source search results: ClientSourceDto carries the overall totalCount and the
 * items list, and each ClientSourceItem is one result row. Most codes come in pairs, a raw field
 * plus a str-prefixed text version of it, and ranges are kept as text start, end and combined
 * values rather than as numbers.
 */
using System.Collections.Generic;

namespace FenviVex.Models.ClientSource
{
    public class ClientSourceItem
    {
        public int? customerID { get; set; } //编号
        public string customerCode { get; set; } //客源编号
        public string districtNames { get; set; } //片区名称
        public string areaNames { get; set; } //板块名称
        public string communityNames { get; set; } //物业名称
        public int? customerStatus { get; set; } //客源状态
        public string strCustomerStatus { get; set; } //客户状态
        public int? tradeType { get; set; } //用途
        public string strTradeType { get; set; } //交易类型
        /// <summary>
        /// Held as a string here, unlike the int? that ReturnData uses for the same name.
        /// </summary>
        public string customerClass { get; set; } //客源级别
        public string strCustomerClass { get; set; }//客户级别
        public string sourceType { get; set; } //客户来源
        public string strSourceType { get; set; } //客户来源
        //增加客户类型 （0-普通客源 1-高端客源 2-优质客源 3-特勤客源 4-私盘）
        public int? publicCustomerType { get; set; }
        public string strPublicCustomerType { get; set; }
        /// <summary>
        /// Area, rent and sale figures are strings, so any numeric comparison or sorting needs
        /// parsing first.
        /// </summary>
        public string reqAreaStart { get; set; } //需求起始面积（平方米）
        public string reqAreaEnd { get; set; } //需求结束面积（平方米）
        public string reqArea { get; set; }  //需求面积（平方米）
        public string rentPriceStart { get; set; } //需求起始租金（平方米/天）
        public string rentPriceEnd { get; set; } //需求结束租金（平方米/天）
        public string rentPrice { get; set; } //需求租金
        public string rentUnit { get; set; } // 出租金额单位
        public string salePriceStart { get; set; } //需求起始售价
        public string salePriceEnd { get; set; } //需求结束售价
        public string salePrice { get; set; } //需求售价
        public string customerName { get; set; } //客源姓名
        public string commissionDate { get; set; } //下次委托日期
        public string lastFollowupDateTime { get; set; } //最近跟进日期
        public string lastEncounterDateTime { get; set; } //最近接待日期
        public string lastUpdateDate { get; set; } //委托日期


        public string strRealtyType { get; set; } //用途(普通住宅、写字楼等)

        public string encounterCount { get; set; } //接待记录
        public string shopTradeID { get; set; }  //商铺供需业态
        public string shopTradeName { get; set; } //商铺供需业态相关

        public int? RoomNumStart { get; set; }    //居室起始数
        public int? RoomNumEnd { get; set; }    //居室结束数

        /// <summary>
        /// Per-item status and error text, kept apart from whatever BaseDto carries for the reply
        /// as a whole.
        /// </summary>
        public int? returnState { get; set; }
        public string errorMsg { get; set; }

    }

    public class ClientSourceDto : BaseDto
    {
        /// <summary>
        /// Set independently of items, so it need not equal items.Count.
        /// </summary>
        public int totalCount { get; set; }
        public List<ClientSourceItem> items { get; set; }
    }
}
