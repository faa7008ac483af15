/*
 * A SQLite table row that stores one search history string and a trade type, keyed by an
 * auto-incremented ID.
 */
using SQLite;

using Xamarin.Forms;
using FreshMvvm;
using FenviVex;

namespace FenviVex.Pages.ClientSource
{
    public class Search_ClietnItemsModel
    {
        [PrimaryKey, AutoIncrement]
        public int ID { get; set; }
        public string HisSearchItemSre { get; set; }

        public int TradeType { get; set; }

        public override string ToString()
        {
            // Returns the stored search text, so a null HisSearchItemSre throws a
            // NullReferenceException here.
            return HisSearchItemSre.ToString();
        }
    }
}
