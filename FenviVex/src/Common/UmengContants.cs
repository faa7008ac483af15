/*
 * Holds two tables of analytics event strings as public const members. UmengConstants holds ASCII
 * keys, each equal character for character to its member name. UmengConstants_Dplus holds Chinese
 * labels, most of them split by a hyphen into a screen part and a control part. Many member names
 * appear in both classes with different values, so the class qualifier at the call site decides
 * whether the ASCII key or the label is used. Being const, every value is compiled into each
 * referencing call site, so a changed literal reaches other assemblies only after they are
 * rebuilt.
 */
namespace FenviVex.Common
{
    /// <summary>
    /// Every value here equals its member name, so nameof(UmengConstants.X) and UmengConstants.X
    /// yield the same text; renaming a member without editing its literal breaks that match, and
    /// editing a literal changes the key itself.
    /// </summary>
    public class UmengConstants
    {
        public const string GetAuthCode = "GetAuthCode";

        /// <summary>
        /// GetAuthCode, LoginUsers and LoginFailed are separate keys, so success and failure of
        /// login can be counted apart.
        /// </summary>
        public const string LoginUsers = "LoginUsers";
        /// <summary>
        /// 首页模块
        /// </summary>
        public const string HomePage = "HomePage";

        /// <summary>
        /// HouseSouce, ClientSouce and the later ClientResouce are spelled the same way in name and
        /// value; any change must touch both to keep the name-equals-value rule, and a new value is
        /// a different key.
        /// </summary>
        public const string HouseSouce = "HouseSouce";

        public const string ClientSouce = "ClientSouce";

        public const string Me = "Me";

        public const string MiniHouse = "MiniHouse";

        public const string NewReport = "NewReport";

        public const string HouseCalculator = "HouseCalculator";

        public const string MyMessage = "MyMessage";

        public const string MyMessageHome = "MyMessageHome";

        public const string News = "News";

        public const string DataRanking = "DataRanking";

        public const string HotHouse = "HotHouse";

        public const string SecondHouse = "SecondHouse";

        public const string RentHouse = "RentHouse";

        public const string DemandRent = "DemandRent";

        public const string DemandBuy = "DemandBuy";

        public const string Opinion = "Opinion";

        public const string Call = "Call";

        public const string HomeBanner = "HomeBanner";

        public const string MeAd = "MeAd"; //广告栏

        /// <summary>
        /// ReportSuccessAd and SecondEnterAd share the Ad suffix with MeAd; each is its own key.
        /// </summary>
        public const string ReportSuccessAd = "ReportSuccessAd";

        public const string SecondEnterAd = "SecondEnterAd";

        public const string ClientResouce = "ClientResouce";

        public const string MiniHouseShare = "MiniHouseShare";

        public const string MiniHousePreview = "MiniHousePreview";

        public const string HouseShare = "HouseShare";
        
        public const string AddMiniStore = "AddMiniStore";
        
        public const string CallManager = "CallManager";

        public const string ReportClient = "ReportClient";

        public const string StartCalculation = "StartCalculation";

        /// <summary>
        /// CommLoan, AccumLoan and CombinLoan are three distinct keys beside StartCalculation, one
        /// per loan type name.
        /// </summary>
        public const string CommLoan = "CommLoan";

        public const string AccumLoan = "AccumLoan";

        public const string CombinLoan = "CombinLoan";

        public const string SystemNotice = "SystemNotice";

        public const string ReportSpeed = "ReportSpeed";

        /// <summary>
        /// Each action key here has a twin with an OK suffix, for example HouseFollow and
        /// HouseFollowOK; the two are different strings, so starting and finishing an action are
        /// counted as separate events.
        /// </summary>
        public const string HouseFollow = "HouseFollow";

        public const string ClientFollow = "ClientFollow";

        public const string Survey = "Survey";

        public const string HouseFollowOK = "HouseFollowOK";

        public const string ClientFollowOK = "ClientFollowOK";

        public const string SurveyOK = "SurveyOK";

        public const string ReadNews = "ReadNews";

        public const string LoginFailed = "LoginFailed";

        /// <summary>
        /// Rent-side keys prefix Rent to the matching sale-side names, so HouseFollow and
        /// RentHouseFollow stay distinct.
        /// </summary>
        public const string RentHouseFollow = "RentHouseFollow";

        public const string RentClientFollow = "RentClientFollow";

        public const string RentHouseFollowOK = "RentHouseFollowOK";

        public const string RentClientFollowOK = "RentClientFollowOK";

        public const string DataLookRanking = "DataLookRanking";

        public const string OverseasHomeOwnership = "OverseasHomeOwnership";

        public const string HousePropertyInformation = "HousePropertyInformation";

        public const string FinancialInfomation = "FinancialInfomation";

        public const string GroupDynamics = "GroupDynamics";

        public const string DataEntryList = "DataEntryList";

        public const string HouseCall ="HouseCall";

        public const string HouseMsg = "HouseMsg";

        public const string RentHouseCall = "RentHouseCall";

        public const string RentHouseMsg = "RentHouseMsg";

        /// <summary>
        /// Add keys follow the same action and OK pairing for houses, clients and their rent
        /// variants, eight keys in all.
        /// </summary>
        public const string AddHouse = "AddHouse";

        public const string AddHouseOK = "AddHouseOK";

        public const string AddClient = "AddClient";

        public const string AddClientOK = "AddClientOK";

        public const string AddRentHouse = "AddRentHouse";

        public const string AddRentHouseOK = "AddRentHouseOK";

        public const string AddRentClient = "AddRentClient";

        public const string AddRentClientOK = "AddRentClientOK";

        public const string HouseSee = "HouseSee";

        public const string HouseSeeOK = "HouseSeeOK";

        /// <summary>
        /// RentHouseSeeOK is declared before RentHouseSee; declaration order has no effect on const
        /// values.
        /// </summary>
        public const string RentHouseSeeOK = "RentHouseSeeOK";

        public const string RentHouseSee = "RentHouseSee";

    }

    /// <summary>
    /// Values are Chinese labels unrelated in text to the member names, so finding a member from a
    /// label means searching for the label. Several labels, such as those of HomePage, HouseSearch
    /// and CallUs, have no hyphen and no separate screen part.
    /// </summary>
    public class UmengConstants_Dplus
    {
        /// <summary>
        /// HomePage, HouseSouce, ClientSouce and Me share names with UmengConstants members but
        /// hold labels: UmengConstants.HomePage is the text HomePage, while this one is a Chinese
        /// string.
        /// </summary>
        public const string HomePage = "工作台标签";

        public const string Lauched = "启动页logo图标";

        public const string HouseSouce = "房源标签";

        public const string ClientSouce = "客源标签";

        public const string Me = "我的标签";

        /// <summary>
        /// HomeBanner through HotHouse start with the same 工作台 prefix as the HomePage label,
        /// grouping them under that screen.
        /// </summary>
        public const string HomeBanner = "工作台-BANNER图";

        public const string MiniHouse = "工作台-我的微店";

        public const string NewReport = "工作台-新房报备";

        public const string HouseCalculator = "工作台-房贷计算";

        public const string Kschool = "工作台-酷学堂";

        public const string News = "工作台-行业资讯";

        public const string DataRanking = "工作台-数据排行";

        public const string HotHouse = "工作台-热门房源更多";

        /// <summary>
        /// Entries from here to NewHouseMore share the 新房列表 prefix; the following NewHouse entries
        /// switch to 新房详情.
        /// </summary>
        public const string ReportBtn = "新房列表-报备按钮";

        public const string ReportHistory = "新房列表-历史报备";

        public const string NewHouseSearchBar = "新房列表-搜索框";

        public const string NewHouseHouse = "新房列表-住宅";

        public const string NewHouseBusiness = "新房列表-商圈";

        public const string NewHouseAveragePrice = "新房列表-均价";

        public const string NewHouseMore = "新房列表-更多";

        public const string NewHouseAddMinishop = "新房详情-加入微店";

        public const string NewHouseContant = "新房详情-联系案场";

        public const string NewHouseReportClient = "新房详情-报备客户";

        public const string NewHouseReportSuccess = "新房报备客户成功";

        public const string MortgageStartCalculator = "房贷计算-开始计算";

        public const string MortgageDetail = "房贷计算-查看详情";

        /// <summary>
        /// Some DataRank labels have three segments, for example DataRankReportNews extends the
        /// DataRankReport label with a third part.
        /// </summary>
        public const string DataRankReport = "数据排行-报单";

        public const string DataRankReportDefault = "数据排行-报单默认";

        public const string DataRankTapLook = "数据排行-带看";

        public const string DataRankReportNews = "数据排行-报单-了解资讯";

        public const string DataRankReportHouse = "数据排行-报单-关注房源";

        public const string DataRankReportMini = "数据排行-报单-分享微店";

        public const string DataRankTapLookNews = "数据排行-带看-了解资讯";

        public const string DataRankTapLookMini = "数据排行-带看-分享微店";

        /// <summary>
        /// Default variants are separate strings with 默认 appended, so a default entry and a chosen
        /// entry on the same list are told apart.
        /// </summary>
        public const string HouseSecondhandhouse = "房源列表-二手房";

        public const string HouseSecondhandhouseDefault = "房源列表-二手房默认";

        public const string HouseRentalhouseBtn = "房源列表-出租房";

        public const string HouseSecondhandhouseHouse = "房源二手房-住宅";

        public const string HouseSecondhandhouseBusiness = "房源二手房-商圈";

        public const string HouseSecondhandhouseTotalPrice = "房源二手房-总价";

        public const string HouseSecondhandhouseMore = "房源二手房-更多";

        public const string HouseSearch = "房源搜索";

        public const string AddHouseSource = "新增房源";

        public const string HouseRentalHouse = "房源出租房-住宅";

        public const string HouseRentalBusiness = "房源出租房-商圈";

        public const string HouseRentalTotalPrice = "房源出租房-总价";

        public const string HouseRentalhouseMore = "房源出租房-更多";

        public const string HouseDetailAddMinishop = "房源详情-加入微店";

        public const string HouseDetailWriteFollowup = "房源详情-写跟进";

        public const string HouseDetailToContant = "房源详情-去联系";

        public const string HouseDetailTapeToSee = "房源详情-录带看";

        public const string HouseDetailUploadImgs = "房源详情-上传实勘";

        public const string HouseDetailLookLargeImg = "房源详情-查看大图";

        public const string HouseDetailTakelookRecord = "房源详情-带看记录";

        public const string HouseDetailFollowupRecord = "房源详情-跟进记录";

        public const string HouseDetailAgentCall = "房源详情-经纪人电话图标";

        /// <summary>
        /// Every member ending in OK, together with CustomAddOk, carries a label ending in 成功;
        /// member names are case-sensitive, so CustomAddOk must be written with that casing.
        /// </summary>
        public const string HouseWriteFollowupOK = "房源-写跟进成功";

        public const string HouseTapeToSeeOK = "房源-录带看成功";

        public const string HouseToContantCall = "房源-去联系弹窗电话";

        public const string HouseUploadImgsOK = "房源-实勘成功";

        /// <summary>
        /// AddHouseOK exists in both classes; here it is a label, in UmengConstants the plain key
        /// AddHouseOK.
        /// </summary>
        public const string AddHouseOK = "房源新增成功";

        public const string AddHouseOKLookDetail = "新增房源完成-查看详情";

        public const string AddHouseOKUploadImgs = "新增房源完成-上传实勘";

        public const string NewsOverSea = "行业资讯-海外置业";

        public const string NewsHouse = "行业资讯-房产资讯";

        public const string NewsArea = "行业资讯-区域风采";

        public const string NewsGroup = "行业资讯-集团动态";

        public const string NewsDetail = "行业资讯-阅读明细";

        /// <summary>
        /// NewsShares has no 行业资讯 prefix, unlike the News entries around it.
        /// </summary>
        public const string NewsShares = "分享渠道";

        public const string MinishopListShare = "我的微店-列表页分享按钮";

        public const string MinishopDetailShare = "我的微店-详情页分享按钮";

        public const string MinishopDetailEdit = "我的微店-详情页编辑";

        public const string MinishopDetailDelete = "我的微店-列表页删除";

        /// <summary>
        /// Client list labels pair a Default entry with a plain one for buy and for rent, mirroring
        /// the house list pattern.
        /// </summary>
        public const string CustomBuyDefault = "客源列表-求购默认";

        public const string CustomRentDefault = "客源列表-求租默认";

        public const string CustomBuy = "客源列表-求购";

        public const string CustomRent = "客源列表-求租";

        public const string CustomSearch = "客源搜索";

        public const string CustomAdd = "客源新增";

        public const string CustomBuyState = "客源求购-流通";

        public const string CustomBuyBuild = "客源求购-住宅";

        public const string CustomBuyPrice = "客源求购-总价";

        public const string CustomBuyMore = "客源求购-更多";

        public const string CustomBuyPhone = "客源求购-电话";

        public const string CustomRentState = "客源求租-流通";

        public const string CustomRentBuild = "客源求租-住宅";

        public const string CustomRentPrice = "客源求租-总价";

        public const string CustomRentMore = "客源求租-更多";

        public const string CustomRentPhone = "客源求租-电话";

        public const string CustomContact = "客源详情-去联系";

        public const string CustomWriteFollow = "客源详情-写跟进";

        public const string CustomTapLook = "客源详情-录带看";

        public const string CustomMatchNewHouse = "客源详情-匹配新房源";

        public const string CustomMatchSecHouse = "客源详情-匹配二手房源";

        public const string CustomWriteFollowOK = "客源-写跟进成功";

        public const string CustomTapLookOK = "客源-录带看成功";

        public const string CustomAddOk = "客源新增成功";

        public const string MyMessage = "我的消息";

        public const string MineSetting = "个人设置";

        public const string Opinion = "意见反馈";

        /// <summary>
        /// Labels from here through SettingPhoneOK put a space on each side of the hyphen, so any
        /// lookup by text must keep those spaces.
        /// </summary>
        public const string OpinionSend = "意见反馈 - 发送";

        public const string CallUs = "联系我们";

        public const string MyMessageSystem = "我的消息 - 系统公告";

        public const string MyMessageReport = "我的消息 - 报备进度";

        public const string MyMessageDownHouse = "我的消息 - 下架房源";

        public const string SettingPassword = "个人设置 - 修改密码";

        public const string SettingPasswordOK = "个人设置 - 修改密码成功";

        public const string SettingPhone ="个人设置 - 修改手机号";
        public const string SettingPhoneOK = "个人设置 - 修改手机号成功";

        public const string MeAd = "广告位-我的";

        public const string NewHouseReportAd = "广告位-新房报备完成";

        public const string AddHouseOKAd = "广告位-新增房源完成";

        public const string HouseApply = "工作台-房源申请";

        public const string MyHouse = "工作台-我的房源";

        public const string MyCustom = "工作台-我的客源";

        public const string MyFollowUp = "工作台-我的跟进";

        public const string MyLookUp = "工作台-我的带看";

        public const string MiniShareIcon = "我的微店-分享图标";

        public const string MiniSharePlatform = "我的微店-分享弹框";

        public const string HouseApplyHistory = "房源申请-历史记录";

        public const string HouseApplyStart = "房源申请-发起申请";

        public const string HouseSecondTopIcon = "房源二手房-顶部图标";

        public const string HouseSeconSortIcon = "房源二手房-排序图标";

        public const string HouseRentTopIcon = "房源出租房-顶部图标";

        public const string HouseRentSortIcon = "房源出租房-排序图标";

        /// <summary>
        /// These three members and the three ending in 2 differ only in the middle segment of the
        /// label: 出租房 here, 二手房 in the 2 versions.
        /// </summary>
        public const string HouseDetaiIcon = "房源详情-出租房-右上角编辑图标";

        public const string HouseDetailEdit = "房源详情-出租房-右上角编辑房源";

        public const string HouseDetailUpload = "房源详情-出租房-右上角上传实勘";

        public const string HouseDetaiIcon2 = "房源详情-二手房-右上角编辑图标";

        public const string HouseDetailEdit2 = "房源详情-二手房-右上角编辑房源";

        public const string HouseDetailUpload2 = "房源详情-二手房-右上角上传实勘";

        public const string CustomBuyTopIcon = "客源求购-顶部图标";

        public const string CustomBuySortIcon = "客源求购-排序图标";

        public const string CustomRentTopIcon = "客源求租-顶部图标";

        public const string CustomRentSortIcon = "客源求租-排序图标";

        /// <summary>
        /// Overseas entries use the 工作台 prefix when reached from that screen and 海外房源 elsewhere, so
        /// the same action gets two labels.
        /// </summary>
        public const string HomeAbroadHouseMore = "工作台-海外房源-更多";

        public const string HomeAbroadHouseReport = "工作台-海外房源-报备";

        public const string AbroadHouseReport = "海外房源-更多-报备";

        public const string AbroadHouseHistoryReport = "海外房源-更多-历史报备";

        public const string AbroadHouseDetailContact = "海外房源-详情-联系案场";

        public const string AbroadHouseDetailReport = "海外房源-详情-报备客户";

        public const string AbroadHouseReportCommit = "海外房源-报备页-提交客户";

        /// <summary>
        /// Unlike the other MyMessage labels, this one has no spaces around the hyphen.
        /// </summary>
        public const string MyMessageOtherMessage = "我的消息-其他消息";
    }
}
