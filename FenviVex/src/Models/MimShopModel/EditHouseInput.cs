/*
 * Property-only shapes with no logic: a house key for editing, a mini-shop detail query, and share
 * content.
 */
namespace FenviVex.Models.MimShopModel
{
    /// <summary>
    /// No access modifier, so this class is internal to its assembly.
    /// </summary>
    class EditHouseInput
    {
        public int HouseID
        {
            get;set;
        }

        public int HouseType
        {
            get;set;
        }
    }
    public class MiniShopDetailInput
    {
        public int HouseID { get; set; }
        public int HouseType { get; set; }
        public string RealtyType { get; set; }
    }
    public class ShareInput
    {
        public string Title { get; set; }
        public string Url { get; set; }
        public string Description { get; set; }
    }
}
