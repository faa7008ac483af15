/*
 * Flat input record for adding a house listing. It holds location IDs with their matching names,
 * trade and price details, layout, shop and office attributes, and a contactor list. Most numeric
 * fields are nullable, so an unset value stays null rather than becoming zero. Only isLock and
 * decorationLevel are plain value types, so they default to false and 0. Dates such as
 * propertyStartDate and rentEndDate are carried as strings and are not parsed here.
 * AddHouseSourceModel holds one instance as AddHouseModel.
 */
using System.Collections.Generic;
namespace FenviVex.Models.HouseSourceModel.AddNewHouse
{
    public class AddHouse
    {
        /// <summary>
        /// Each location level, from district down to room, carries both an ID and a name. The IDs
        /// are nullable so a level can be left unset.
        /// </summary>
        public int? districtID { get; set; }

        public string districtName { get; set; }

        public int? areaID { get; set; }

        public string areaName { get; set; }

        public int? communityID { get; set; }

        public string communityName { get; set; }

        public int? buildingID { get; set; }

        public string buildingName { get; set; }

        public int? roomID { get; set; }

        public string roomName { get; set; }

        public int? floorsTotal { get; set; }

        /// <summary>
        /// Floor number is a string here, while Room and RoomItem hold floorNum as int?, so moving
        /// the value between them needs a conversion.
        /// </summary>
        public string floorNum { get; set; }

        public string floorName { get; set; }

        public int? sourceType { get; set; }

        public int? tradeStatus { get; set; }

        public int? propertyType { get; set; }

        public string propertyStartDate { get; set; }

        public string propertyEndDate { get; set; }

        /// <summary>
        /// isSpecial is a string while isLock is a bool, so the two flags are carried in different
        /// forms.
        /// </summary>
        public string isSpecial { get; set; }

        /// <summary>
        /// Non-nullable, so a lock flag that is never set reads as false, not null.
        /// </summary>
        public bool isLock { get; set; }

        public int? tradeType { get; set; }

        public int? realtyStatus { get; set; }

        public string rentEndDate { get; set; }

        /// <summary>
        /// Prices and area are nullable doubles. The rent price's unit travels separately as a
        /// string in unitofRentPrice.
        /// </summary>
        public double? salePrice { get; set; }

        public double? rentPrice { get; set; }

        public string unitofRentPrice { get; set; }

        public double? constructionArea { get; set; }

        public string realtyLimitCommission { get; set; }

        public int? payType { get; set; }

        public int? commissionType { get; set; }

        public string commissionNum { get; set; }

        public string propertyNum { get; set; }

        public int? viewType { get; set; }

        public string keyNum { get; set; }

        public string filingNum { get; set; }

        public int? realtyType { get; set; }

        public string memo { get; set; }


        public string facilities { get; set; }

        public int? roomNums { get; set; }

        public int? livingRoomNums { get; set; }

        public int? toiletNums { get; set; }

        public int? balconyNums { get; set; }

        public int? faceOrientation { get; set; }

        public int? constructionType { get; set; }

        /// <summary>
        /// Unlike the layout counts around it, this is a plain int, so an omitted value becomes 0
        /// instead of null.
        /// </summary>
        public int decorationLevel { get; set; }

        public int? useType { get; set; }

        public int? certificationYears { get; set; }

        public string familyUnique { get; set; }

        public int? transferFee { get; set; }

        /// <summary>
        /// 商铺特性
        /// </summary>
        public int? shopType { get; set; }

        /// <summary>
        /// 商铺位置
        /// </summary>
        public int? shopLocation { get; set; }

        public string shopTradeName { get; set; }

        public int? shopTradeType { get; set; }

        /// <summary>
        /// 门面进深
        /// </summary>
        public int? roomDepth { get; set; }

        /// <summary>
        /// 门面宽度
        /// </summary>
        public int? roomWidth { get; set; }

        public int? officeType { get; set; }

        public int? officeClass { get; set; }

        public int? separatedNum { get; set; }

        /// <summary>
        /// Fee amounts are nullable ints, with each unit kept as a separate string;
        /// airConditioningFee and airConditioningFeeUnit below follow the same pairing.
        /// </summary>
        public string overtimeAirConditioningFeeUnit { get; set; }

        public int? overtimeAirConditioningFee { get; set; }

        public int? usageArea { get; set; }

        public int? roomHeight { get; set; }

        public int? airConditioningFee { get; set; }

        public string airConditioningFeeUnit { get; set; }

        public int? airConditionerType { get; set; }

        public int? toiletType { get; set; }

        public int? realtyFloors { get; set; }

        /// <summary>
        /// Contact entries for the listing; the property has no initializer, so it is null until
        /// assigned.
        /// </summary>
        public List<BizContactorListItem> bizContactorList { get; set; }
    }
}
