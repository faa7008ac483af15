/*
 * Small request shapes. CheckAdd pairs a sub-business type with a community ID, and CheckHouse
 * identifies a building and room by nullable ID or by name, along with a realty type.
 */
namespace FenviVex.Models.HouseSourceModel.AddNewHouse
{
    public class CheckAdd
    {
        public int subBizType { get; set; }
        public int communityID { get; set; }
    }

    public class CheckHouse
    {
        public int? realtyType { get; set; }

        public int? buildingID { get; set; }

        public int? roomID { get; set; }

        public string buildingName { get; set; }

        public string roomName { get; set; }
    }


}
