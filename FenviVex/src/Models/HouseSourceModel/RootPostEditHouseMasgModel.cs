using System.Collections.Generic;

namespace FenviVex.Models.HouseSourceModel
{
    /// <summary>
    /// Request body for creating or editing a listing. No attribute renames these members, so under
    /// Newtonsoft's default naming each property name, casing included, is the JSON key the server
    /// reads. Renaming one changes the request.
    /// </summary>
    public class RootPostEditHouseMasgModel : BaseDto
    {
        /// <summary>
        /// The type allows null, but the note beside it marks this ID as required when editing.
        /// </summary>
        public int? realtyID { get; set; }//房源ID(编辑必填)
        public int? districtID { get; set; }//行政区ID
        public string districtName { get; set; }//行政区名称
        public int? areaID { get; set; }//片区ID
        public string areaName { get; set; }//片区名称
        public int? communityID { get; set; }//小区ID
        public string communityName { get; set; }//小区名称
        public int? buildingID { get; set; }//楼栋ID
        public string buildingName { get; set; }//楼栋名称
        public int? roomID { get; set; }//房号ID
        public string roomName { get; set; }//房号名称
        public int? floorsTotal { get; set; }//总层数
        public string floorNum { get; set; }//楼层数
        /// <summary>
        /// Only codes 1 and 5 are listed, so the values between them are not listed types.
        /// </summary>
        public int? sourceType { get; set; }//生成类型 {1:自盘，5:自做}
        public int? tradeStatus { get; set; }//成交状态 {1:未成交,2:已成交}
        public int? propertyType { get; set; }//产权类型 {1:商品房,2:小产权,3:经济适用房,4:平房}
        public string propertyStartDate { get; set; }//产权开始日期
        public string propertyEndDate { get; set; }//产权结束日期
        public string isSpecial { get; set; }//产权特殊备注
        public bool? isLock { get; set; }//锁盘 {true:是,false:否}
        public int? tradeType { get; set; }//交易类型 {1:出售,2:出租,3:租售同时}
        public int? realtyStatus { get; set; }//房源状态 {1:未核验,2:待派盘,3:待接盘,4:已放盘,5:已下架,6:已成交,7:保留}
        public string rentEndDate { get; set; }//租期截止日
        public double? salePrice { get; set; }//售价
        public double? rentPrice { get; set; }//租价
        public string unitofRentPrice { get; set; }//租价单位
        public double? constructionArea { get; set; }//建筑面积
        public int? payType { get; set; }//付款方式
        /// <summary>
        /// Unlike its neighbours, this is a plain int. It is therefore always present, and it reads
        /// 0 unless it is set to one of the listed codes.
        /// </summary>
        public int commissionType { get; set; }//成交服务费类型 {1:实际成交服务费,2:期望成交服务费}
        public string commissionNum { get; set; }//佣金
        public string propertyNum { get; set; }//物业编码
        public string realtyLimitCommission { get; set; }//配盘限制
        public int? viewType { get; set; }//钥匙 {1:在盘,2:借出}
        public string keyNum { get; set; }//钥匙编号
        public string filingNum { get; set; }//备案编号
        public int? realtyType { get; set; }//房源类型
        public string memo { get; set; }//房源备注
        public string facilities { get; set; }//房屋设施
        public int? roomNums { get; set; }//室
        public int? livingRoomNums { get; set; }//厅
        public int? toiletNums { get; set; }//卫
        public int? balconyNums { get; set; }//阳台数
        public int? faceOrientation { get; set; }//朝向
        public int? constructionType { get; set; }//建筑类型
        public int? decorationLevel { get; set; }//装修程度
        public int? useType { get; set; }//类型
        public int? certificationYears { get; set; }//证书年份
        public string familyUnique { get; set; }//是否满2（5）年唯一住房
        public int? transferFee { get; set; }//转让费
        public int? shopType { get; set; }//商铺类型
        public int? shopLocation { get; set; }//商铺位置
        public string shopTradeName { get; set; }//商铺名称
        public string shopTradeType { get; set; }//商铺类型
        public int? roomDepth { get; set; }//房间深度
        public int? roomWidth { get; set; }//房间宽度
        public int? officeType { get; set; }//写字楼类型
        public int? officeClass { get; set; }//写字楼等级
        public int? separatedNum { get; set; }//隔断个数
        public string overtimeAirConditioningFeeUnit { get; set; }//超时空调费单位
        public int? overtimeAirConditioningFee { get; set; }//超时空调费
        public int? usageArea { get; set; }//使用面积
        public int? roomHeight { get; set; }//空间净高
        public int? airConditioningFee { get; set; }//空调费
        public string airConditioningFeeUnit { get; set; }//空调费单位
        public int? airConditionerType { get; set; }//空调类型
        public int? toiletType { get; set; }//卫生间类型
        public int? realtyFloors { get; set; }//楼层
        public List<BizContactorListItem> bizContactorList { get; set; }//业主列表
    }

    /// <summary>
    /// Server reply to a listing post: a numeric state, the payload as a string, and an error
    /// message.
    /// </summary>
    public class PostReturnMasgModel : BaseDto
    {
        public int returnState { get; set; }//返回状态
        public string returnData { get; set; }//返回数据
        public string errorMsg { get; set; }//错误信息

    }
}
