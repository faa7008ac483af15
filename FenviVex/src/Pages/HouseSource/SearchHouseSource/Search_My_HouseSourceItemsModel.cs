/*
 * Same history-entry shape for a second search list; sqlite-net maps it to its own table because
 * the table is named after the class.
 */
using SQLite;

namespace FenviVex.Pages.HouseSource.SearchHouseSource
{
    public class Search_My_HouseSourceItemsModel
    {
        /// <summary>
        /// SQLite assigns ID on insert.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int ID { get; set; }
        public string HisSearchItemSre { get; set; }

        public int TradeType { get; set; }
        public int RelatyType { get; set; }
        /// <summary>
        /// Nullable columns hold NULL when unset.
        /// </summary>
        public int? UseType { get; set; }
        public int? CommunityId { get; set; }

        public Search_My_HouseSourceItemsModel()
        {

        }

        public override string ToString()
        {
            // A null HisSearchItemSre makes this throw.
            return HisSearchItemSre.ToString();
        }
    }
}
