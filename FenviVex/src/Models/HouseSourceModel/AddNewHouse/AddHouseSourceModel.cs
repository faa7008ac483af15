/*
 * Bundles the add-house input with the property option lists, the chosen Room, the field-check
 * result, and the house number, ID and address.
 */
namespace FenviVex.Models.HouseSourceModel.AddNewHouse
{
    public class AddHouseSourceModel
    {
        public AddHouse AddHouseModel { get; set; }
        public HousePropertyDto HousePropertyModel { get; set; }
        public Room Room { get; set; }

        public string HouseNumber { get; set; }

        public int HouseID { get; set; }

        public string Address { get; set; }

        public CheckFiledDto CheckFiled { get; set; }
    }
}
