/*
 * Shape of the detail response for one second-hand house, with no logic. SecondHandHouseDetailDto
 * extends BaseDto and holds returnData, a list of ResultItem. Each ResultItem bundles the house
 * values in Field, access flags in Permission, follow-up and encounter counts in Record, and
 * community tags in tag. Most values in Field sit next to a nullable bool flag with the same name
 * plus an Edit suffix, so a screen can read a value and its flag side by side.
 */
using System.Collections.Generic;

namespace FenviVex.Models.HouseSourceModel
{
    /// <summary>
    /// Most properties come in pairs: a value and an Edit flag of type bool?. Each flag has three
    /// states: true, false, and null when the response omitted it. Some values have no flag beside
    /// them, such as url, addressMapUrl, Longitude and Latitude.
    /// </summary>
    public class Field
    {
        public int? realtyID { get; set; }
        public bool? realtyIDEdit { get; set; }
        public int? roomID { get; set; }
        public bool? roomIDEdit { get; set; }
        public string roomName { get; set; }
        public bool? roomNameEdit { get; set; }
        public string roomNameModify { get; set; }
        public int? districtID { get; set; }
        public bool? districtIDEdit { get; set; }
        public string districtName { get; set; }
        public bool? districtNameEdit { get; set; }
        public int? areaID { get; set; }
        public bool? areaIDEdit { get; set; }
        public string areaName { get; set; }
        public bool? areaNameEdit { get; set; }
        public int? communityID { get; set; }
        public bool? communityIDEdit { get; set; }
        public string communityName { get; set; }
        public bool? communityNameEdit { get; set; }
        public int? buildingID { get; set; }
        public bool? buildingIDEdit { get; set; }
        public string buildingName { get; set; }
        public string buildingNameModify { get; set; }
        public bool? buildingNameEdit { get; set; }
        public string address { get; set; }
        public bool? addressEdit { get; set; }
        public string addressMapUrl { get; set; }
        /// <summary>
        /// floorNum is text and floorsTotal a nullable int, the same split as in ItemsItem.
        /// </summary>
        public string floorNum { get; set; }
        public bool? floorNumEdit { get; set; }
        public int? floorsTotal { get; set; }
        public bool? floorsTotalEdit { get; set; }
        public string realtyNum { get; set; }
        public bool? realtyNumEdit { get; set; }
        public string sourceType { get; set; }
        public bool? sourceTypeEdit { get; set; }
        public string strSourceType { get; set; }
        public bool? strSourceTypeEdit { get; set; }
        public string realtyImg { get; set; }
        public bool? realtyImgEdit { get; set; }
        public string url { get; set; }
        public string propertyStartDate { get; set; }
        public bool? propertyStartDateEdit { get; set; }
        public string propertyEndDate { get; set; }
        public bool? propertyEndDateEdit { get; set; }
        public string strTradeType { get; set; }
        public bool? strTradeTypeEdit { get; set; }
        public string strRealtyStatus { get; set; }
        public bool? strRealtyStatusEdit { get; set; }
        public string CommissionDate { get; set; }
        public bool? commissionDateEdit { get; set; }
        /// <summary>
        /// salePrice is a nullable double but saleUnitPrice is a string, unlike ItemsItem where
        /// both are doubles. Moving prices between the list and detail models therefore needs
        /// parsing.
        /// </summary>
        public double? salePrice { get; set; }
        public bool? salePriceEdit { get; set; }
        public string saleUnitPrice { get; set; }
        public bool? saleUnitPriceEdit { get; set; }
        /// <summary>
        /// rentPrice and rentUnitPrice are nullable doubles, with their units held as separate
        /// strings in unitofRentPrice and unitofRentUnitPrice.
        /// </summary>
        public double? rentPrice { get; set; }
        public bool? rentPriceEdit { get; set; }
        public double? rentUnitPrice { get; set; }
        public bool? rentUnitPriceEdit { get; set; }
        public string unitofRentPrice { get; set; }
        public bool? unitofRentPriceEdit { get; set; }
        public string unitofRentUnitPrice { get; set; }
        public bool? unitofRentUnitPriceEdit { get; set; }
        /// <summary>
        /// constructionArea is text here but a nullable double in ItemsItem, so copying it across
        /// also needs parsing.
        /// </summary>
        public string constructionArea { get; set; }
        public bool? constructionAreaEdit { get; set; }
        public string lastFollowupDate { get; set; }
        public bool? lastFollowupDateEdit { get; set; }
        public string lastEncounterDateTime { get; set; }
        public bool? lastEncounterDateTimeEdit { get; set; }
        public string lastUpdateDate { get; set; }
        public bool? lastUpdateDateEdit { get; set; }
        public string strRealtyType { get; set; }
        public bool? strRealtyTypeEdit { get; set; }
        public int? RoomTypeNum { get; set; }
        public bool? roomNumsEdit { get; set; }
        public int? livingRoomNums { get; set; }
        public bool? livingRoomNumsEdit { get; set; }
        public int? toiletNums { get; set; }
        public bool? toiletNumsEdit { get; set; }
        public string balconyNums { get; set; }
        public bool? balconyNumsEdit { get; set; }
        public string strFaceOrientation { get; set; }
        public bool? strFaceOrientationEdit { get; set; }
        public string strDecorationLevel { get; set; }
        public bool? strDecorationLevelEdit { get; set; }
        public string certificationYears { get; set; }
        public bool? certificationYearsEdit { get; set; }
        public string familyUnique { get; set; }
        /// <summary>
        /// familyUniqueEdit is a string, not bool? like the other flags, so it cannot be tested as
        /// a boolean directly.
        /// </summary>
        public string familyUniqueEdit { get; set; }
        /// <summary>
        /// Employee and department IDs are strings here, not numbers, on both the rent and the sale
        /// side.
        /// </summary>
        public string rentEmployeeID { get; set; }
        public bool? rentEmployeeIDEdit { get; set; }
        public string rentEmployeeName { get; set; }
        public bool? rentEmployeeNameEdit { get; set; }
        public int? roomNums { get; set; }
        public string rentDepartmentID { get; set; }
        public bool? rentDepartmentIDEdit { get; set; }
        public string rentDepartmentName { get; set; }
        public bool? rentDepartmentNameEdit { get; set; }
        public string rentEmployeePhone { get; set; }
        public bool? rentEmployeePhoneEdit { get; set; }
        public string rentEmployeePhoto { get; set; }
        public bool? rentEmployeePhotoEdit { get; set; }
        public string rentPhotoUrl { get; set; }
        public string rentShopName { get; set; }
        public bool? rentShopNameEdit { get; set; }
        public string rentShopPhone { get; set; }
        public bool? rentShopPhoneEdit { get; set; }
        public string saleEmployeeID { get; set; }
        public bool? saleEmployeeIDEdit { get; set; }
        public string saleEmployeeName { get; set; }
        public bool? saleEmployeeNameEdit { get; set; }
        public string saleDepartmentID { get; set; }
        public bool? saleDepartmentIDEdit { get; set; }
        public string saleDepartmentName { get; set; }
        public bool? saleDepartmentNameEdit { get; set; }
        public string saleEmployeePhone { get; set; }
        public bool? saleEmployeePhoneEdit { get; set; }
        public string saleEmployeePhoto { get; set; }
        public bool? saleEmployeePhotoEdit { get; set; }
        public string salePhotoUrl { get; set; }
        public string saleShopName { get; set; }
        public bool? saleShopNameEdit { get; set; }
        public string saleShopPhone { get; set; }
        public bool? saleShopPhoneEdit { get; set; }
        /// <summary>
        /// Several values appear twice: once as a raw field and once as a str-prefixed string
        /// field, such as tradeStatus and strTradeStatus. Both are filled separately from the
        /// response, and nothing here keeps them in step.
        /// </summary>
        public int? tradeStatus { get; set; }
        public bool? tradeStatusEdit { get; set; }
        public string strTradeStatus { get; set; }
        public bool? strTradeStatusEdit { get; set; }
        public bool? isSpecial { get; set; }
        public bool? isSpecialEdit { get; set; }
        /// <summary>
        /// isLock is a string although isSpecial beside it is bool?, so the two must be read
        /// differently.
        /// </summary>
        public string isLock { get; set; }
        public bool? isLockEdit { get; set; }
        /// <summary>
        /// tradeType is a non-nullable int. A response that omits it yields 0, so a missing value
        /// cannot be told apart from 0, while tradeTypeEdit stays nullable.
        /// </summary>
        public int tradeType { get; set; }
        public bool? tradeTypeEdit { get; set; }
        public int? realtyStatus { get; set; }
        public bool? realtyStatusEdit { get; set; }
        public string payType { get; set; }
        public bool? payTypeEdit { get; set; }
        public string strPayType { get; set; }
        public bool? strPayTypeEdit { get; set; }
        public string commissionType { get; set; }
        public bool? commissionTypeEdit { get; set; }
        public string strCommissionType { get; set; }
        public bool? strCommissionTypeEdit { get; set; }
        public string commissionNum { get; set; }
        public bool? commissionNumEdit { get; set; }
        public string viewType { get; set; }
        public bool? viewTypeEdit { get; set; }
        public string strViewType { get; set; }
        public bool? strViewTypeEdit { get; set; }
        public string keyNum { get; set; }
        public bool? keyNumEdit { get; set; }
        public string filingNum { get; set; }
        public bool? filingNumEdit { get; set; }
        public int? realtyType { get; set; }
        public bool? realtyTypeEdit { get; set; }
        public string faceOrientation { get; set; }
        public bool? faceOrientationEdit { get; set; }
        public string constructionType { get; set; }
        public string constructionName { get; set; }
        public bool? constructionTypeEdit { get; set; }
        public string decorationLevel { get; set; }
        public bool? decorationLevelEdit { get; set; }
        public int? useType { get; set; }
        public bool? useTypeEdit { get; set; }
        public string strUseType { get; set; }
        public bool? strUseTypeEdit { get; set; }
        public string certificationDate { get; set; }
        public bool? certificationDateEdit { get; set; }
        public string realtyLimitCommission { get; set; }
        public bool? realtyLimitCommissionEdit { get; set; }
        public string ShopTradeType { get; set; }
        public bool? ShopTradeTypeEdit { get; set; }
        public string ShopTradeName { get; set; }
        public bool? ShopTradeNameEdit { get; set; }
        public string ShopLocation { get; set; }
        public bool? ShopLocationEdit { get; set; }
        public string strShopLocation { get; set; }
        public bool? strShopLocationEdit { get; set; }
        public string OfficeClass { get; set; }
        public bool? OfficeClassEdit { get; set; }
        public string strOfficeClass { get; set; }
        public bool? strOfficeClassEdit { get; set; }
        public string OfficeType { get; set; }
        public bool? OfficeTypeEdit { get; set; }
        public string strOfficeType { get; set; }
        public bool? strOfficeTypeEdit { get; set; }
        public string AirConditionerType { get; set; }
        public bool? AirConditionerTypeEdit { get; set; }
        public string strAirConditionerType { get; set; }
        public bool? strAirConditionerTypeEdit { get; set; }
        public string strPropertyYears { get; set; }
        public bool? strPropertyYearsEdit { get; set; }
        /// <summary>
        /// Coordinates arrive as strings, so map code must parse them and handle null or empty
        /// text.
        /// </summary>
        public string Longitude { get; set; }
        public string Latitude { get; set; }
    }

    /// <summary>
    /// Access flags of mixed type: some are bool?, most are strings, and queryReadFollowup is an
    /// int?. Each must be read by its own type, and this class only carries them and enforces
    /// nothing.
    /// </summary>
    public class Permission
    {
        public bool? realtyModify { get; set; }
        public string modifyRealtyAddress { get; set; }
        public string modifyRealtyContactName { get; set; }
        public string modifyRealtyContactPhone { get; set; }
        public string modifyKeyNum { get; set; }
        public string modifyFilingNum { get; set; }
        public string modifyRentPrice { get; set; }
        public string modifySalePrice { get; set; }
        public string modifyTradeType { get; set; }
        public string modifyCommissionType { get; set; }
        public string modifyCommissionDate { get; set; }
        public bool? readSpecialRealtyContact { get; set; }
        public string modifySpecialRealtyContact { get; set; }
        public string setSpecialRealty { get; set; }
        public bool? readContact { get; set; }
        public string unActiveStatusTrans { get; set; }
        public string activeStatusTrans { get; set; }
        public string addContact { get; set; }
        public string unActiveContact { get; set; }
        public string lockRealty { get; set; }
        /// <summary>
        /// addImage, addFollowUp and the other bool? flags are null when omitted, so code must
        /// choose how to treat null.
        /// </summary>
        public bool? addImage { get; set; }
        public bool? readCustomerEncounter { get; set; }
        public bool? addFollowUp { get; set; }
        public string readDetailedAddress { get; set; }
        public string readSpecialDetailedAddress { get; set; }
        public string modifyCommissionNum { get; set; }
        public string readCustomerEncounterByOperator { get; set; }
        public int? queryReadFollowup { get; set; }
        public string addRentSaleTypeRent { get; set; }
        public string addRentSaleTypeSale { get; set; }
        public string addRentSaleTypeRentSale { get; set; }
        public bool? commissionTypeEdit { get; set; }
        public bool? hideRealtyContactPhone { get; set; }
        public bool? DeleteImage { get; set; }
    }

    /// <summary>
    /// Four nullable counts; null means a count was not sent, which a display must distinguish from
    /// 0.
    /// </summary>
    public class Record
    {
        public int? followUpDateCount { get; set; }
        public int? followUpNineDateCount { get; set; }
        public int? encounterDateCount { get; set; }
        public int? encounterNineDateCount { get; set; }
    }

    /// <summary>
    /// One entry of returnData. Any of its four parts may be null when the response omits it, so
    /// readers must check each one before use.
    /// </summary>
    public class ResultItem
    {
        public Field field { get; set; }
        public Permission permission { get; set; }
        public Record record { get; set; }
        /// <summary>
        /// tag uses TagDetailItem, not the TagItem of the list model, so the two tag types are not
        /// interchangeable.
        /// </summary>
        public List<TagDetailItem> tag { get; set; }
    }

    /// <summary>
    /// Unlike TagItem, its IDs are non-nullable ints, so missing values deserialize as 0.
    /// </summary>
    public class TagDetailItem
    {
        public int communityID { get; set; }
        public int tagKey { get; set; }
        public string tagText { get; set; }
    }

    public class SecondHandHouseDetailDto : BaseDto
    {
        /// <summary>
        /// returnData is a list of ResultItem; code reading a single house must handle a null or
        /// empty list before taking an entry.
        /// </summary>
        public List<ResultItem> returnData { get; set; }
        /// <summary>
        /// miniShopHouseId is nullable and sits outside returnData.
        /// </summary>
        public int? miniShopHouseId { get; set; }
    }
}
