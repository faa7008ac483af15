/*
 * Stores and reads back search history entries in a local SQLite table, using a connection
 * obtained from the platform's ISQLite service. The constructor must run first, because it opens
 * the connection and makes sure the table exists. The other methods then insert rows, list them,
 * or delete them either by ID or all at once.
 */
using System.Linq;
using FenviVex.Services;
using SQLite;
using Xamarin.Forms;

namespace FenviVex
{
    public class AddHouseSourceDataBaseTab 
    {
        public SQLiteConnection conn { get; set; }
        public AddHouseSourceDataBaseTab()
        {
            // CreateTable leaves an existing table and its rows in place, so each new instance can
            // call it without losing stored history.
            conn = DependencyService.Get<ISQLite>().GetConnection();
            conn.CreateTable<Search_AddHouseSourceItemsModel>();
        }

        public string AddMember(Search_AddHouseSourceItemsModel member)
        {
            // Any SQLite error from Insert propagates to the caller, so "success" is returned only
            // when the insert completes.
            conn.Insert(member);
            return "success";
        }

        public System.Collections.ObjectModel.ObservableCollection<Search_AddHouseSourceItemsModel> GetMembers()
        {
            System.Collections.ObjectModel.ObservableCollection<Search_AddHouseSourceItemsModel> list = new System.Collections.ObjectModel.ObservableCollection<Search_AddHouseSourceItemsModel>();
            var tablequery = conn.Table<Search_AddHouseSourceItemsModel>().Select(mem => mem);
            foreach (var item in tablequery)
            {
                // The copies carry the row ID and the search text.
                list.Add(new Search_AddHouseSourceItemsModel() { ID = item.ID, HisSearchItemSre = item.HisSearchItemSre });
            }
            return list;
        }

        /// <summary>
        /// The id is matched against the AutoIncrement primary key, and an id with no matching row
        /// deletes nothing.
        /// </summary>
        public string DeleteMemberAt(int id)
        {
            conn.Delete<Search_AddHouseSourceItemsModel>(id);
            return "success";
        }
        public string DeleteAllMember()
        {
            conn.DeleteAll<Search_AddHouseSourceItemsModel>();
            return "success";
        }
    }

    public class Search_AddHouseSourceItemsModel
    {
        [PrimaryKey, AutoIncrement]
        public int ID { get; set; }
        public string HisSearchItemSre { get; set; }
        public override string ToString()
        {
            return HisSearchItemSre.ToString();
        }
    }
}
