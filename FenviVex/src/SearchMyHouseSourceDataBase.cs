/*
 * Keeps a search history of house-source queries in a local SQLite table. The constructor gets the
 * connection from the platform service and sets up the table, so every method can use it. Entries
 * are added one at a time, read back as fresh copies for binding, and deleted by key, by trade
 * type, by text or all together. Each method that changes rows returns the fixed string "success".
 */
using System.Linq;
using FenviVex.Pages.HouseSource.SearchHouseSource;
using FenviVex.Services;
using Xamarin.Forms;
using System.Collections.ObjectModel;

namespace FenviVex
{
    public class SearchMyHouseSourceDataBase
    {
        public SQLite.SQLiteConnection conn { get; set; }

        public SearchMyHouseSourceDataBase()
        {
            // The connection comes from whatever ISQLite implementation the platform has
            // registered with DependencyService. CreateTable leaves an existing table in place, so
            // making many instances is harmless.
            this.conn = Xamarin.Forms.DependencyService.Get<ISQLite>().GetConnection();
            conn.CreateTable<Search_My_HouseSourceItemsModel>();
        }

        public string AddMember(Search_My_HouseSourceItemsModel member)
        {
            conn.Insert(member);

            return "success";
        }

        public ObservableCollection<Search_My_HouseSourceItemsModel> GetMembers()
        {
            ObservableCollection<Search_My_HouseSourceItemsModel> lists = new ObservableCollection<Search_My_HouseSourceItemsModel>();

            var items = conn.Table<Search_My_HouseSourceItemsModel>().Select(mem => mem);
            foreach (var mem in items)
            {
                // Only these five fields are copied into new objects. The ID is not among them.
                lists.Add(new Search_My_HouseSourceItemsModel()
                {
                    HisSearchItemSre = mem.HisSearchItemSre,
                    TradeType = mem.TradeType,
                    RelatyType = mem.RelatyType,
                    UseType = mem.UseType,
                    CommunityId = mem.CommunityId,
                });
            }
            return lists;
        }

        public string DeleteMemberAt(int id)
        {
            // Removes the row whose primary key equals id. If no row has that key, nothing is
            // deleted.
            conn.Delete<Search_My_HouseSourceItemsModel>(id);
            return "success";
        }
        public string DeleteAllMember()
        {
            conn.DeleteAll<Search_My_HouseSourceItemsModel>();
            return "success";
        }

        public string DeleteMemberByType(int type)
        {
            var items = conn.Table<Search_My_HouseSourceItemsModel>().Select(mem => mem);
            foreach (var mem in items)
            {
                // The matching is done in C# over every row. For example, type 1 deletes each
                // entry whose TradeType is 1.
                if (type == mem.TradeType)
                {
                    conn.Delete<Search_My_HouseSourceItemsModel>(mem.ID);
                }
            }
            return "success";
        }

        public string DeleteMember(string text)
        {
            var items = conn.Table<Search_My_HouseSourceItemsModel>().Select(mem => mem);
            foreach (var mem in items)
            {
                // This is an exact, case-sensitive comparison. Every row with the same text is
                // removed, not just the first.
                if (text == mem.HisSearchItemSre)
                {
                    conn.Delete<Search_My_HouseSourceItemsModel>(mem.ID);
                }
            }
            return "success";
        }
    }
}
