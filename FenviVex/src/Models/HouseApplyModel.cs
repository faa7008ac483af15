/*
 * Plain container that groups form data for applying for a house: nested house, property, room and
 * checked-field objects plus a house number, an ID and an address, with no logic.
 */
using FenviVex.Models.HouseSourceModel.AddNewHouse;

namespace FenviVex.Models
{
    public class HouseApplyModel
    {
        public AddHouse AddHouseModel { get; set; }

        public HousePropertyDto HousePropertyModel { get; set; }
        public Room Room { get; set; }

        /// <summary>
        /// 房号
        /// </summary>
        public string HouseNumber { get; set; }

        public int HouseID { get; set; }

        /// <summary>
        /// 地址
        /// </summary>
        public string Address { get; set; }

		public CheckFiledDto CheckFiled { get; set; }
    }
}
