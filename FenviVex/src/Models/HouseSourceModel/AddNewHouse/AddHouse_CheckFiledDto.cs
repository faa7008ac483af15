namespace FenviVex.Models.HouseSourceModel.AddNewHouse
{
    /// <summary>
    /// The server's rule for one listing field. isRequired is bool?, while isDictionary and
    /// isAuditRequired are strings, so each flag needs its own test. dictionaryName is only
    /// meaningful when the field uses a lookup list.
    /// </summary>
    public class CustomeItem
    {
        /// <summary>
        /// 字段英文名称
        /// </summary>
        public string fieldName { get; set; }
        /// <summary>
        /// 字段中文名称
        /// </summary>
        public string fieldNameCn { get; set; }
        /// <summary>
        /// 是否字典
        /// </summary>
        public string isDictionary { get; set; }
        /// <summary>
        /// 字典制定
        /// </summary>
        public string dictionaryName { get; set; }
        /// <summary>
        /// 是否必填
        /// </summary>
        public bool? isRequired { get; set; }
        /// <summary>
        /// 审核是否必填
        /// </summary>
        public string isAuditRequired { get; set; }
    }

    /// <summary>
    /// One rule per listing field, named after that field. The *FieldList and *CustomConditionList
    /// members hold a single CustomeItem, not a list. decorationLevel and faceOrientation use other
    /// types, so code that walks these properties as CustomeItem must handle them apart. Several
    /// labels repeat: tradeStatus and realtyStatus, floorsTotal and realtyFloors, viewType and
    /// phoneStatus, unitofRentPrice and unitofRentUnitPrice, and certificationYears and
    /// certificationDate. So match rules by fieldName, never by fieldNameCn. allFieldName is
    /// comma-separated: "salePrice,rentPrice" splits into two required names.
    /// </summary>
    public class ReturnData
    {
        /// <summary>
        /// 住宅自定义条件
        /// </summary>
        public CustomeItem residanceCustomConditionList { get; set; }

        /// <summary>
        /// 商铺自定义条件
        /// </summary>
        public CustomeItem shopCustomConditionList { get; set; }

        /// <summary>
        /// 写字楼自定义条件
        /// </summary>
        public CustomeItem officeCustomConditionList { get; set; }

        /// <summary>
        /// 住宅必填字段
        /// </summary>
        public CustomeItem residanceFieldList { get; set; }

        /// <summary>
        /// 商铺必填字段
        /// </summary>
        public CustomeItem shopFieldList { get; set; }

        /// <summary>
        /// 写字楼必填字段
        /// </summary>
        public CustomeItem officeFieldList { get; set; }

        /// <summary>
        /// 全部必填字段英文名称  逗号分格
        /// </summary>
        public string allFieldName { get; set; }
        /// <summary>
        /// 区域名称
        /// </summary>
        public CustomeItem districtName { get; set; }
        /// <summary>
        /// 片区名称
        /// </summary>
        public CustomeItem areaName { get; set; }
        /// <summary>
        /// 社区名称
        /// </summary>
        public CustomeItem communityName { get; set; }
        /// <summary>
        /// 楼栋名称
        /// </summary>
        public CustomeItem buildingName { get; set; }
        /// <summary>
        /// 楼盘名称
        /// </summary>
        public CustomeItem roomName { get; set; }
        /// <summary>
        /// 楼层
        /// </summary>
        public CustomeItem floorName { get; set; }
        /// <summary>
        /// 总楼层
        /// </summary>
        public CustomeItem floorsTotal { get; set; }
        /// <summary>
        /// 站点
        /// </summary>
        public CustomeItem stations { get; set; }
        /// <summary>
        /// 房源编号
        /// </summary>
        public CustomeItem realtyNum { get; set; }
        /// <summary>
        /// 来源类型
        /// SourceType
        /// 业主  业主推荐 业务员 亲友 其他
        /// </summary>
        public CustomeItem sourceType { get; set; }
        /// <summary>
        /// 房源状态
        /// </summary>
        public CustomeItem tradeStatus { get; set; }
        /// <summary>
        /// 房源性质
        /// </summary>
        public CustomeItem propertyType { get; set; }
        /// <summary>
        /// 房源查看期限
        /// propertyStartDate
        /// propertyEndDate
        /// </summary>
        public CustomeItem propertyStartDate { get; set; }
        /// <summary>
        /// Shares the viewing-period summary above. The start date and this end date are two
        /// separate rules and bound one period.
        /// </summary>
        public CustomeItem propertyEndDate { get; set; }
        /// <summary>
        /// 房源地址
        /// </summary>
        public CustomeItem address { get; set; }
        /// <summary>
        /// 是否独家房源
        /// </summary>
        public CustomeItem isSpecial { get; set; }
        /// <summary>
        /// 是否锁盘
        /// </summary>
        public CustomeItem isLock { get; set; }
        /// <summary>
        /// 是否竹笋盘
        /// </summary>
        public CustomeItem bambooFlag { get; set; }
        /// <summary>
        /// 是否有钥匙
        /// </summary>
        public CustomeItem isKey { get; set; }
        /// <summary>
        /// 是否备案
        /// </summary>
        public CustomeItem isFiling { get; set; }
        /// <summary>
        /// 最近更新时间
        /// </summary>
        public CustomeItem lastUpdateDate { get; set; }
        /// <summary>
        /// 最近跟进时间
        /// </summary>
        public CustomeItem lastFollowupDate { get; set; }
        /// <summary>
        /// 是否有图片
        /// </summary>
        public CustomeItem isHavingImage { get; set; }
        /// <summary>
        /// 交易类型
        /// </summary>
        public CustomeItem tradeType { get; set; }
        /// <summary>
        /// 房源状态           RealtyStatus
        /// 空置      出租     出售      配置    自住    新盘待入住  其它
        /// </summary>
        public CustomeItem realtyStatus { get; set; }
        /// <summary>
        /// 交房日期
        /// </summary>
        public CustomeItem deliveryDate { get; set; }
        /// <summary>
        /// 租赁期限
        /// </summary>
        public CustomeItem rentEndDate { get; set; }
        /// <summary>
        /// 原始登记日期
        /// </summary>
        public CustomeItem originalRegisterDate { get; set; }
        /// <summary>
        /// 出租独家委托日期
        /// </summary>
        public CustomeItem rentCommissionDate { get; set; }
        /// <summary>
        /// 出售独家委托日期
        /// </summary>
        public CustomeItem saleCommissionDate { get; set; }
        /// <summary>
        /// 备案开始日期
        /// </summary>
        public CustomeItem filingStartDate { get; set; }
        /// <summary>
        /// 备案结束日期
        /// </summary>
        public CustomeItem filingEndDate { get; set; }
        /// <summary>
        /// 开盘时间
        /// </summary>
        public CustomeItem openingDateTime { get; set; }
        /// <summary>
        /// 出售价格
        /// </summary>
        public CustomeItem salePrice { get; set; }
        /// <summary>
        /// 出售单价
        /// </summary>
        public CustomeItem saleUnitPrice { get; set; }
        /// <summary>
        /// 租金
        /// </summary>
        public CustomeItem rentPrice { get; set; }
        /// <summary>
        /// 租金单位  租金单价
        /// </summary>
        public CustomeItem rentUnitPrice { get; set; }
        /// <summary>
        /// 物业管理费
        /// </summary>
        public CustomeItem managerialFee { get; set; }
        /// <summary>
        /// 商业面积
        /// </summary>
        public CustomeItem constructionArea { get; set; }
        /// <summary>
        /// 变更后的面积
        /// </summary>
        public CustomeItem transmissionArea { get; set; }
        /// <summary>
        /// 佣金
        /// </summary>
        public CustomeItem payType { get; set; }
        /// <summary>
        /// 装修状况
        /// </summary>
        public CustomeItem constructionType { get; set; }
        /// <summary>
        /// 佣金方式
        /// </summary>
        public CustomeItem commissionType { get; set; }
        /// <summary>
        /// 佣金数
        /// </summary>
        public CustomeItem commissionNum { get; set; }
        /// <summary>
        /// 产调编号
        /// </summary>
        public CustomeItem propertyNum { get; set; }
        /// <summary>
        /// 看房情况
        /// </summary>
        public CustomeItem viewType { get; set; }
        /// <summary>
        /// 钥匙编号
        /// </summary>
        public CustomeItem keyNum { get; set; }
        /// <summary>
        /// 备案编号
        /// </summary>
        public CustomeItem filingNum { get; set; }
        /// <summary>
        /// 原始登记人ID
        /// </summary>
        public CustomeItem registerEmployeeID { get; set; }
        /// <summary>
        /// 原始登记店面ID
        /// </summary>
        public CustomeItem registerDepartmentID { get; set; }

        /// <summary>
        /// 出租独家委托人ID
        /// </summary>
        public CustomeItem rentEmployeeID { get; set; }
        /// <summary>
        /// 出租独家委托店面ID
        /// </summary>
        public CustomeItem rentDepartmentID { get; set; }
        /// <summary>
        /// 出售独家委托人ID
        /// </summary>
        public CustomeItem saleEmployeeID { get; set; }
        /// <summary>
        /// 出售独家委托店面ID
        /// </summary>
        public CustomeItem saleDepartmentID { get; set; }

        /// <summary>
        /// 钥匙保管人ID
        /// </summary>
        public CustomeItem keyEmployeeID { get; set; }
        /// <summary>
        /// 钥匙保管人机构Id
        /// </summary>
        public CustomeItem keyDepartmentID { get; set; }

        /// <summary>
        /// 合作出租委托人Id
        /// </summary>
        public CustomeItem soleAgentEmployeeID { get; set; }
        /// <summary>
        /// 合作出租委托店面Id
        /// </summary>
        public CustomeItem soleAgentDepartmentID { get; set; }

        /// <summary>
        /// 备案人ID
        /// </summary>
        public CustomeItem filingEmployeeID { get; set; }
        /// <summary>
        /// 备案店面ID
        /// </summary>
        public CustomeItem filingDepartmentID { get; set; }

        /// <summary>
        /// 公摊装修
        /// </summary>
        public DecorationLevel decorationLevel { get; set; }
        /// <summary>
        /// 房厅数
        /// </summary>
        public CustomeItem roomNums { get; set; }
        /// <summary>
        /// 阳台数
        /// </summary>
        public CustomeItem balconyNums { get; set; }
        /// <summary>
        /// 朝向
        /// </summary>
        public FaceOrientation faceOrientation { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public CustomeItem memo { get; set; }
        /// <summary>
        /// 物业管理费单位
        /// </summary>
        public CustomeItem managerialFeeUnit { get; set; }
        /// <summary>
        /// 联系人名称
        /// </summary>
        public CustomeItem contactorName { get; set; }
        /// <summary>
        /// 联系人电话类型
        /// </summary>
        public CustomeItem contactorPhoneType { get; set; }
        /// <summary>
        /// 联系人电话
        /// </summary>
        public CustomeItem contactorPhone { get; set; }
        /// <summary>
        /// 联系人关系
        /// </summary>
        public CustomeItem relation { get; set; }
        /// <summary>
        /// 联系人传真
        /// </summary>
        public CustomeItem fax { get; set; }
        /// <summary>
        /// 联系人Email
        /// </summary>
        public CustomeItem email { get; set; }
        /// <summary>
        /// 联系人称呼
        /// </summary>
        public CustomeItem contactorAppellation { get; set; }
        /// <summary>
        /// 联系人籍贯
        /// </summary>
        public CustomeItem nativePlace { get; set; }
        /// <summary>
        /// 联系人生日
        /// </summary>
        public CustomeItem birthday { get; set; }
        /// <summary>
        /// 租金单位
        /// </summary>
        public CustomeItem unitofRentUnitPrice { get; set; }
        /// <summary>
        /// 厅数
        /// </summary>
        public CustomeItem livingRoomNums { get; set; }
        /// <summary>
        ///  卫生间数
        /// </summary>
        public CustomeItem toiletNums { get; set; }
        /// <summary>
        /// 用途类型
        /// </summary>
        public CustomeItem useType { get; set; }
        /// <summary>
        /// 租金单位
        /// </summary>
        public CustomeItem unitofRentPrice { get; set; }
        /// <summary>
        /// 过户费
        /// </summary>
        public CustomeItem transferFee { get; set; }
        /// <summary>
        /// 中央空调费用
        /// </summary>
        public CustomeItem airConditioningFee { get; set; }
        /// <summary>
        /// 商铺面积
        /// </summary>
        public CustomeItem constructionAreaChi { get; set; }
        /// <summary>
        /// 房源面积
        /// </summary>
        public CustomeItem usageArea { get; set; }
        /// <summary>
        /// 商铺特性
        /// </summary>
        public CustomeItem shopType { get; set; }
        /// <summary>
        /// 商铺位置
        /// </summary>
        public CustomeItem shopLocation { get; set; }
        /// <summary>
        /// 经营类型
        /// </summary>
        public CustomeItem shopTradeName { get; set; }
        /// <summary>
        /// 门面进深
        /// </summary>
        public CustomeItem roomDepth { get; set; }
        /// <summary>
        /// 门面宽度
        /// </summary>
        public CustomeItem roomWidth { get; set; }
        /// <summary>
        /// 总楼层
        /// </summary>
        public CustomeItem realtyFloors { get; set; }
        /// <summary>
        /// 层高
        /// </summary>
        public CustomeItem roomHeight { get; set; }
        /// <summary>
        /// 中央空调的有无 ，中央空调类型
        /// </summary>
        public CustomeItem airConditionerType { get; set; }
        /// <summary>
        /// 产权/使用年限
        /// </summary>
        public CustomeItem returns { get; set; }
        /// <summary>
        /// 使用率
        /// </summary>
        public CustomeItem usageRatio { get; set; }
        /// <summary>
        /// 卫生间类型
        /// </summary>
        public CustomeItem toiletType { get; set; }
        /// <summary>
        /// 中央空调费用单位
        /// </summary>
        public CustomeItem airConditioningFeeUnit { get; set; }
        /// <summary>
        /// 写字楼特性
        /// </summary>
        public CustomeItem officeType { get; set; }
        /// <summary>
        /// 写字楼级别
        /// </summary>
        public CustomeItem officeClass { get; set; }
        /// <summary>
        /// 可分租户数
        /// </summary>
        public CustomeItem separatedNum { get; set; }
        /// <summary>
        /// 过时空调费
        /// </summary>
        public CustomeItem overtimeAirConditioningFee { get; set; }
        /// <summary>
        /// 过时空调费单位
        /// </summary>
        public CustomeItem overtimeAirConditioningFeeUnit { get; set; }
        /// <summary>
        /// 房本年限
        /// </summary>
        public CustomeItem certificationYears { get; set; }
        /// <summary>
        /// 合作出租标记
        /// </summary>
        public CustomeItem rentAgencyFlag { get; set; }
        /// <summary>
        /// 设备设施
        /// </summary>
        public CustomeItem facilities { get; set; }
        /// <summary>
        /// 产权归属机构Id
        /// </summary>
        public CustomeItem ownerDept { get; set; }
        /// <summary>
        /// 产权归属人
        /// </summary>
        public CustomeItem ownerEmployee { get; set; }
        /// <summary>
        /// 外部出租委托机构Id
        /// </summary>
        public CustomeItem exRentDept { get; set; }
        /// <summary>
        /// 外部出租委托人Id
        /// </summary>
        public CustomeItem exRentEmployee { get; set; }
        /// <summary>
        /// 外部出售委托机构Id
        /// </summary>
        public CustomeItem exSaleDept { get; set; }
        /// <summary>
        /// 外部出售委托人Id
        /// </summary>
        public CustomeItem exSaleEmployee { get; set; }
        /// <summary>
        /// 房本年限
        /// </summary>
        public CustomeItem certificationDate { get; set; }
        /// <summary>
        /// 最初挂牌价格
        /// </summary>
        public CustomeItem originalPrice { get; set; }
        /// <summary>
        /// 家庭唯一
        /// </summary>
        public CustomeItem familyUnique { get; set; }

        /// <summary>
        /// 看房情况
        /// </summary>
        public CustomeItem phoneStatus { get; set; }

        /// <summary>
        /// 查验情况
        /// </summary>
        public CustomeItem inspectStatus { get; set; }

        /// <summary>
        /// 独家委托时间
        /// </summary>
        public CustomeItem realtyLimitCommission { get; set; }
    }

    /// <summary>
    /// 校验楼盘
    /// </summary>
    public class CheckFiled : BaseDto
    {
        /// <summary>
        /// Not nullable, so a reply without a state reads 0.
        /// </summary>
        public int returnState { get; set; }

        /// <summary>
        /// The per-field rules. Its allFieldName gives the whole required list in one string.
        /// </summary>
        public ReturnData returnData { get; set; }

        /// <summary>
        /// The server's message text.
        /// </summary>
        public string errorMsg { get; set; }
    }

    /// <summary>
    /// 校验面积
    /// </summary>
    public class CheckFiledDto : CheckFiled
    {
    }
}
