/*
 * One search-history row stored with SQLite: auto-numbered ID, IsAbroad flag and searched text.
 */
using SQLite;
using Xamarin.Forms;

namespace  FenviVex.Pages.NewHouse
{
    public class SearchReportItemsModel
    { 
        [PrimaryKey,AutoIncrement]
        public int ID { get; set; }
        public bool IsAbroad { get; set; }
        public string HisSearchItemSre { get; set; } // 搜索项
    }
}
