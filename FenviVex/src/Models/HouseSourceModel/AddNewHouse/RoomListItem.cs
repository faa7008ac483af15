/*
 * Room entry inside a building's roomList, with the same fields as Room.
 */
namespace FenviVex.Models.HouseSourceModel.AddNewHouse
{
    public class RoomListItem
    {
      public int roomID { get; set; }
      public int buildingID { get; set; }
      public string roomName { get; set; }
      public string floorName { get; set; }
      public int? floorNum { get; set; }
      public int? totalFloor { get; set; }
      public string pinyin { get; set; }
      public int? roomNum { get; set; }
      public int? livingRoomNum { get; set; }
      public int? toiletNum { get; set; }
      /// <summary>
      /// balconyNum is a string here, unlike the int? balconyNum on Room and RoomItem, so copying
      /// it across needs parsing.
      /// </summary>
      public string balconyNum { get; set; }
      public string houseType { get; set; }
      public double? constructionArea { get; set; }
      public bool? isTypeLocked { get; set; }
      public bool? isAreaLocked { get; set; }
      public bool? isFloorLocked { get; set; }
    }
}
