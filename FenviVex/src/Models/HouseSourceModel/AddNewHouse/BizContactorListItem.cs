/*
 * Plain data holder for one contact of a house source: name, phone, email and birthday as strings,
 * and the other fields as nullable integers, with no logic or validation.
 */
using FenviVex.Models.HouseSourceModel.AddNewHouse;


namespace FenviVex.Models.HouseSourceModel.AddNewHouse
{
    public class BizContactorListItem
    {
        public int? sourceID { get; set; }
        public string contactorName { get; set; }
        public string contactorPhone { get; set; }
        public int? relation { get; set; }

        public int? appellation { get; set; }
        public int? fax { get; set; }
        public int? phoneType { get; set; }
        public string email { get; set; }
        public int? nativePlace { get; set; }
        public string birthday { get; set; }
    }
}
