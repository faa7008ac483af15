/*
 * Room shapes at two strictness levels. RoomItem, the entry type of RoomDto.returnData, has
 * non-nullable roomID, buildingID and lock flags. Room makes all of these nullable and adds
 * floorName. AddHouseSourceModel carries a Room, so values from a RoomItem fit it directly, but
 * copying back needs a default for each null.
 */
using System.Collections.Generic;

namespace FenviVex.Models.HouseSourceModel.AddNewHouse
{
    public class RoomItem
    {
        public int roomID { get; set; }
        public int buildingID { get; set; }
        public string roomName { get; set; }
        public int? floorNum { get; set; }
        public int? totalFloor { get; set; }
        public string pinyin { get; set; }
        public int? roomNum { get; set; }
        public int? livingRoomNum { get; set; }
        public int? toiletNum { get; set; }
        public int? balconyNum { get; set; }
        public string houseType { get; set; }
        public double? constructionArea { get; set; }
        /// <summary>
        /// Lock flags are plain bools here, so a flag absent from the data reads as false.
        /// </summary>
        public bool isTypeLocked { get; set; }
        public bool isAreaLocked { get; set; }
        public bool isFloorLocked { get; set; }
    }

    public class Room
    {
        public int? roomID { get; set; }
        public int? buildingID { get; set; }
        public string roomName { get; set; }
        public int? floorNum { get; set; }
        /// <summary>
        /// floorName exists only on Room, not on RoomItem.
        /// </summary>
        public string floorName { get; set; }
        public int? totalFloor { get; set; }
        public string pinyin { get; set; }
        public int? roomNum { get; set; }
        public int? livingRoomNum { get; set; }
        public int? toiletNum { get; set; }
        public int? balconyNum { get; set; }
        public string houseType { get; set; }
        public double? constructionArea { get; set; }
        public bool? isTypeLocked { get; set; }
        public bool? isAreaLocked { get; set; }
        public bool? isFloorLocked { get; set; }
    }

    public class RoomDto : BaseDto
    {
        /// <summary>
        /// 数据
        /// </summary>
        public List<RoomItem> returnData { get; set; }
    }
}
