/*
 * Stores house-search history entries in a local SQLite table, reached through the Xamarin.Forms
 * dependency service, and reads them back with the last-yielded rows first. The constructor opens
 * the connection and creates the table, so every other method relies on it having run first.
 * Entries are added one at a time, listed as a capped and reversed copy, and removed either by
 * matching search text or all at once.
 */
using System.Linq;
using System.Collections.ObjectModel;
using SQLite;
using FenviVex.Services;
using FenviVex.Pages.HouseSource.SearchClientSource;
using Xamarin.Forms;

namespace FenviVex
{
    public class HouseSearchClientHistoryDBTable
    {
        public SQLiteConnection conn { get; set; }

        public HouseSearchClientHistoryDBTable()
        {
            conn = DependencyService.Get<ISQLite>().GetConnection();
            conn.CreateTable<HouseSearchClietnItemsModel>();
        }

        public string AddMember(HouseSearchClietnItemsModel member)
        {
            conn.Insert(member);
            return "success";
        }

        public ObservableCollection<HouseSearchClietnItemsModel> GetMembers()
        {

            var MembersList = new ObservableCollection<HouseSearchClietnItemsModel>();

            foreach (var mem in conn.Table<HouseSearchClietnItemsModel>().Select(mem => mem))
            {
                // Only the search text and trade type are copied into each new object, so the ID
                // of each returned item keeps its default value.
                MembersList.Add(new HouseSearchClietnItemsModel()
                {
					HisSearchItemSre = mem.HisSearchItemSre,
					TradeType=mem.TradeType
                });
            }
            var reversedObj = new ObservableCollection<HouseSearchClietnItemsModel>();

            if (MembersList.Count > 0)
            {
                // The loop walks backwards from the last row and returns as soon as ten items are
                // collected; with 15 rows, it returns rows 15 down to 6.
                for (int i = MembersList.Count - 1; i >= 0; i--)
                {
                    if (reversedObj.Count >=10)
                    {
                        return reversedObj;
                    }
					reversedObj.Add(MembersList[i]);
                }
            }
            return reversedObj;
        }
        public string DeleteMember(HouseSearchClietnItemsModel model)
        {


            foreach (var mem in conn.Table<HouseSearchClietnItemsModel>().Select(mem => mem))
            {
				// Rows are matched on search text alone, so every duplicate entry with the same
				// text is removed, not just the first one.
				if (model.HisSearchItemSre == mem.HisSearchItemSre)
                {
                    conn.Delete<HouseSearchClietnItemsModel>(mem.ID);
                }
            }
            return "success";
        }
        public string DeleteAllMember()
        {
            conn.DeleteAll<HouseSearchClietnItemsModel>();
            return "success";
        }

    }
}
