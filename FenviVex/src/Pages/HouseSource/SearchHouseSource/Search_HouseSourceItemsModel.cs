/*
 * SQLite row for one house-source search-history entry, pairing the typed text with the trade,
 * relaty, use-type and community filters saved beside it.
 */
using SQLite;

namespace FenviVex.Pages.HouseSource.SearchHouseSource
{
    public class Search_HouseSourceItemsModel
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
        /// Nullable columns store NULL when no use type or community was set.
        /// </summary>
        public int? UseType { get; set; }
        public int? CommunityId { get; set; }

        public Search_HouseSourceItemsModel()
        {

        }

        public override string ToString()
        {
            // A null search string makes this throw.
            return HisSearchItemSre.ToString();
        }
    }
}
