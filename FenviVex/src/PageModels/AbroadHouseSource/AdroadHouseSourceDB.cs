/*
 * Keeps search-history entries in a local SQLite table through sqlite-net, using a connection
 * obtained from the platform's ISQLite service. Every write method returns "success" once the call
 * returns, whatever number of rows it affected; exceptions from SQLite are not caught.
 */
using System.Collections.ObjectModel;
using System.Linq;
using FenviVex.Services;
using Xamarin.Forms;

namespace FenviVex.PageModels.AbroadHouseSource
{
    public class AdroadHouseSourceDB
    {
        public SQLite.SQLiteConnection SQLConn { get; set; }
        public AdroadHouseSourceDB()
        {
            SQLConn = DependencyService.Get<ISQLite>().GetConnection();
            // CreateTable creates the table when it is absent, so any instance can be used right
            // after construction.
            SQLConn.CreateTable<Abroad_SearchItemsModel>();
        }
        public string AddMember(Abroad_SearchItemsModel member)
        {
            SQLConn.Insert(member);
            return "success";
        }

        /// <summary>
        /// Returns copies that carry the key and HisSearchItemSre.
        /// </summary>
        public ObservableCollection<Abroad_SearchItemsModel> GetMembers()
        {
            var result = new ObservableCollection<Abroad_SearchItemsModel>();
            // The identity Select reads every row of the table.
            var his = SQLConn.Table<Abroad_SearchItemsModel>().Select(mem => mem);
            foreach (var h in his)
            {
                result.Add(new Abroad_SearchItemsModel() {ID = h.ID, HisSearchItemSre = h.HisSearchItemSre});
            }
            return result;
        }

        public string DeleteMemberAt(int id)
        {
            // Deletes by primary key; an id with no row deletes nothing, and the count sqlite-net
            // returns is ignored.
            SQLConn.Delete<Abroad_SearchItemsModel>(id);
            return "success";
        }
        public string DeleteAllMember()
        {
            SQLConn.DeleteAll<Abroad_SearchItemsModel>();
            return "success";
        }
    }
}
