/*
 * Detail reply for a single client: RootRentalDatailMsgInforModel carries a status, an error
 * message and returnData, a ReturnData that holds the client's fields plus a nested
 * CustomerAccessPermission. RentalDatailMsgInforModel has a nearly identical field set, but it is
 * internal, is not referenced by the root type, and keeps ranges and counts as strings where
 * ReturnData uses nullable numbers. Most values appear twice, as a numeric code and as a
 * str-prefixed display text.
 */
namespace FenviVex.Models.ClientSource
{
	public class RootRentalDatailMsgInforModel : BaseDto
    {
        /// <summary>
        /// A non-nullable int, so a reply without a status reads as 0.
        /// </summary>
        public int returnState { get; set; }
        /// <summary>
        /// A reference that starts as null, so check it before reading its fields.
        /// </summary>
        public ReturnData returnData { get; set; }
        public string errorMsg { get; set; }
    }

    /// <summary>
    /// Has no access modifier, so the class is internal to its assembly.
    /// </summary>
    class RentalDatailMsgInforModel
    {
        public int customerID { get; set; }
        public string customercode { get; set; }
        public string districtIDs { get; set; }
        public string districtNames { get; set; }
        public string areaIDs { get; set; }
        public string areaNames { get; set; }
        public string communityIDs { get; set; }
        public string communityNames { get; set; }
        public string strCustomerStatus { get; set; }
        public int? customerStatus { get; set; }
        public int? sourceType { get; set; }
        public string strSourceType { get; set; }
        public int? tradeType { get; set; }
        public string strTradeType { get; set; }
        public int? publicCustomerType { get; set; }
        public string strPublicCustomerType { get; set; }
        public int? customerClass { get; set; }
        public string strCustomerClass { get; set; }
        public int? payType { get; set; }
        public string strPayType { get; set; }
        /// <summary>
        /// Ranges and counts here are text, unlike the double? and int? in ReturnData, so values
        /// move between the two types only through parsing.
        /// </summary>
        public string reqAreaStart { get; set; }
        public string reqAreaEnd { get; set; }
        public string reqArea { get; set; }
        public string rentPriceStart { get; set; }
        public string rentPriceEnd { get; set; }
        public string rentPrice { get; set; }
        public string rentUnit { get; set; }
        public string salePriceStart { get; set; }
        public string salePriceEnd { get; set; }
        public string salePrice { get; set; }
        public string floorStartAndEnd { get; set; }
        public string floorStart { get; set; }
        public string floorEnd { get; set; }
        public string customerName { get; set; }
        public string customerPhone { get; set; }
        public string memo { get; set; }
        /// <summary>
        /// A plain int, so a missing use type reads as 0, whereas ReturnData uses int?.
        /// </summary>
        public int useType { get; set; }
        public string strUseType { get; set; }
        public string faceOrientation { get; set; }
        public string strFaceOrientation { get; set; }
        public string roomNums { get; set; }
        public string roomNumStart { get; set; }
        public string roomNumEnd { get; set; }
        public string livingRoomNums { get; set; }
        public string livingRoomNumStart { get; set; }
        public string livingRoomNumEnd { get; set; }
        public string decorationLevel { get; set; }
        public string strDecorationLevel { get; set; }
        public int? constructionType { get; set; }
        public string strConstructionType { get; set; }
        public string commissionDate { get; set; }
        public string lastFollowupDateTime { get; set; }
        public string lastEncounterDateTime { get; set; }
        public string lastUpdateDate { get; set; }
        public string strRealtyType { get; set; }
        public int totalItems { get; set; }
        public string encounterTotal { get; set; }

        /// <summary>
        /// Same permission type that ReturnData nests.
        /// </summary>
        public CustomerAccessPermission customerAccessPermission { get; set; }
    }

    /// <summary>
    /// Permission flags of mixed types: most are strings, while modifyCustomer,
    /// readCustomerEncounter and addFollowUp are bool and hideCustomerContactPhone is bool?.
    /// Turning the string flags into the bool? values of DetailPermission needs a conversion.
    /// </summary>
    public class CustomerAccessPermission
    {
        public string deleteCustomer { get; set; }
        public string addContact { get; set; }
        public string addCustomerOwnerPrivate { get; set; }
        public string modifyCustomerOwnerPrivate { get; set; }
        public bool modifyCustomer { get; set; }
        public string queryContact { get; set; }
        public string unActiveContact { get; set; }
        public string modifyCommissionDate { get; set; }
        public string customerSatatusToActive { get; set; }
        public string customerSatatusToUnActive { get; set; }
        public string privateCustomerShared { get; set; }
        public bool readCustomerEncounter { get; set; }
        public bool addFollowUp { get; set; }
        /// <summary>
        /// Nullable, so an absent value stays null instead of becoming false like the three plain
        /// bool flags.
        /// </summary>
        public bool? hideCustomerContactPhone { get; set; }
    }

    /// <summary>
    /// Parsed client detail; each range comes as a numeric start and end plus a combined text field
    /// such as reqArea, rentPrice, floorStartAndEnd or roomNums.
    /// </summary>
    public class ReturnData
    {
        /// <summary>
        /// BizRealtyType appears only here and not in RentalDatailMsgInforModel.
        /// </summary>
        public int? BizRealtyType { get; set; }      //项目状态
        public int? customerID { get; set; }
        public string customercode { get; set; }
        public string districtIDs { get; set; }
        public string districtNames { get; set; }
        public string areaIDs { get; set; }
        public string areaNames { get; set; }
        public string communityIDs { get; set; }
        public string communityNames { get; set; }
        public string strCustomerStatus { get; set; }
        public int? customerStatus { get; set; }
        public int? sourceType { get; set; }
        public string strSourceType { get; set; }
        public int? tradeType { get; set; }
        public string strTradeType { get; set; }
        public int? publicCustomerType { get; set; }
        public string strPublicCustomerType { get; set; }
        public int? customerClass { get; set; }
        public string strCustomerClass { get; set; }
        public int? payType { get; set; }
        public string strPayType { get; set; }
        /// <summary>
        /// Nullable doubles, so a missing bound stays null rather than 0.
        /// </summary>
        public double? reqAreaStart { get; set; }
        public double? reqAreaEnd { get; set; }
        public string reqArea { get; set; }
        public double? rentPriceStart { get; set; }
        public double? rentPriceEnd { get; set; }
        public string rentPrice { get; set; }
        public string rentUnit { get; set; }
        public double? salePriceStart { get; set; }
        public double? salePriceEnd { get; set; }
        public string salePrice { get; set; }
        public string floorStartAndEnd { get; set; }
        public int? floorStart { get; set; }
        public int? floorEnd { get; set; }
        public string customerName { get; set; }
        public string customerPhone { get; set; }
        public string memo { get; set; }
        public int? useType { get; set; }
        public string strUseType { get; set; }
        public int? faceOrientation { get; set; }
        public string strFaceOrientation { get; set; }
        public string roomNums { get; set; }
        public int? roomNumStart { get; set; }
        public int? roomNumEnd { get; set; }
        public string livingRoomNums { get; set; }
        public int? livingRoomNumStart { get; set; }
        public int? livingRoomNumEnd { get; set; }
        /// <summary>
        /// Toilet counts appear only here, not in RentalDatailMsgInforModel, and line up with
        /// ToiletNumStart and ToiletNumEnd in EditCustomerDto.
        /// </summary>
        public string ToiletNums { get; set; }
        public int? ToiletNumStart { get; set; }
        public int? ToiletNumEnd { get; set; }
        public int? decorationLevel { get; set; }
        public string strDecorationLevel { get; set; }
        public int? constructionType { get; set; }
        public string strConstructionType { get; set; }
        public string commissionDate { get; set; }
        public string lastFollowupDateTime { get; set; }
        public string lastEncounterDateTime { get; set; }
        public string lastUpdateDate { get; set; }
        public string strRealtyType { get; set; }
        /// <summary>
        /// Non-nullable, so a missing total reads as 0.
        /// </summary>
        public int totalItems { get; set; }
        public string encounterTotal { get; set; }
        public string ShopTradeName { get; set; }//商铺供需业态
        /// <summary>
        /// An int? code with strLiveStatus as its display text, following the same code-plus-text
        /// pattern as the fields above.
        /// </summary>
        public int? LiveStatus { get; set; } // 客户联系人状态
        public string strLiveStatus { get; set; } //客户联系人状态

        /// <summary>
        /// Nested permissions; a reference that starts as null, so check it before use.
        /// </summary>
        public CustomerAccessPermission customerAccessPermission { get; set; }
    }
}
