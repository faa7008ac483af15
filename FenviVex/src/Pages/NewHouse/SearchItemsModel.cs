namespace FenviVex.Pages.NewHouse
{
    public class SearchItemsModel
    {
        /// <summary>
        /// SQLite assigns ID on insert; leave it zero for new rows.
        /// </summary>
        [SQLite.PrimaryKey, SQLite.AutoIncrement]
        public int ID { get; set; }

        public string HisSearchItemSre { get; set; }
    }
}
