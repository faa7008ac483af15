using System.Collections.Generic;
namespace FenviVex.Models.HouseSourceModel.AddNewHouse
{
    /// <summary>
    /// One building in a BuildingDto reply, with its rooms nested under roomList. totalFloors is
    /// not nullable and reads 0 when absent.
    /// </summary>
    public class ReturnBuding
    {
       /// <summary>
       /// 社区ID
       /// </summary>
        public int communityID { get; set; }
        /// <summary>
        /// 楼栋Id
        /// </summary>
        public int buildingID { get; set; }
        /// <summary>
        /// 楼栋名称
        /// </summary>
        public string buildingName { get; set; }
        /// <summary>
        /// 总楼层
        /// </summary>
        public int totalFloors { get; set; }
        /// <summary>
        /// 非核子楼栋标记
        /// </summary>
        public bool lockSubListFlag { get; set; }
        /// <summary>
        /// 名称拼音
        /// </summary>
        public string pinyin { get; set; }

        public List<RoomListItem> roomList { get; set; }

    }
}
