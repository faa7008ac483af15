/*
 * SQLite row holding a search text and three type codes; ID is assigned by the database on insert.
 */
using SQLite;

namespace FenviVex.Pages.HouseSource
{
    public class Search_HouseSourceItemsModel
    {
        [PrimaryKey, AutoIncrement]
        public int ID { get; set; }
        public string HisSearchItemSre { get; set; }
        public int TradeType { get; set; }
        public int RelatyType { get; set; }
        public int? UseType { get; set; }

        public Search_HouseSourceItemsModel()
        {

        }

        /// <summary>
        /// Returns the stored text so that lists showing this row display it.
        /// </summary>
        public override string ToString()
        {
            return HisSearchItemSre.ToString();
        }
    }
}
