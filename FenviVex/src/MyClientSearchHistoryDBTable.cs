/*
 * Keeps client-search history in a local SQLite table reached through the Xamarin.Forms dependency
 * service. The constructor opens the connection and creates the table before any add, list or
 * delete call runs. Entries are listed in full as fresh copies. They can be removed by primary
 * key, by trade type, by exact search text, or all at once. Each method returns "success" no
 * matter how many rows it touched.
 */
using System.Linq;
using System.Collections.ObjectModel;
using SQLite;
using FenviVex.Services;
using FenviVex.Pages.ClientSource;
using Xamarin.Forms;

namespace FenviVex
{
    public class MyClientSearchHistoryDBTable
    {
        public SQLiteConnection conn { get; set; }

        public MyClientSearchHistoryDBTable()
        {
            conn = DependencyService.Get<ISQLite>().GetConnection();
            conn.CreateTable<My_Search_ClietnItemsModel>();
        }

        public string AddMember(My_Search_ClietnItemsModel member)
        {
            conn.Insert(member);
            return "success";
        }

        public ObservableCollection<My_Search_ClietnItemsModel> GetMembers()
        {

            var MembersList = new ObservableCollection<My_Search_ClietnItemsModel>();

            foreach (var mem in conn.Table<My_Search_ClietnItemsModel>().Select(mem => mem))
            {
                // No cap or reordering is applied here, and each copy carries only the text and
                // trade type, so its ID keeps its default value.
                MembersList.Add(new My_Search_ClietnItemsModel()
                {
					HisSearchItemSre = mem.HisSearchItemSre,
                    TradeType=mem.TradeType
                });
            }
            return MembersList;
        }

        public string DeleteMemberAt(int id)
        {
            conn.Delete<My_Search_ClietnItemsModel>(id);
            return "success";
        }
        public string DeleteAllMember()
        {
            conn.DeleteAll<My_Search_ClietnItemsModel>();
            return "success";
        }

        public string DeleteMemberByType(int type)
        {
            foreach (var mem in conn.Table<My_Search_ClietnItemsModel>().Select(mem => mem))
            {
                if (type == mem.TradeType)
                {
                    conn.Delete<My_Search_ClietnItemsModel>(mem.ID);
                }
            }
            return "success";
        }
		public string DeleteMember(string text)
		{
			// The exact string comparison removes every row whose text matches, duplicates
			// included.
			foreach (var mem in conn.Table<My_Search_ClietnItemsModel>().Select(mem => mem))
			{
				if (text == mem.HisSearchItemSre)
				{
					conn.Delete<My_Search_ClietnItemsModel>(mem.ID);
				}
			}
			return "success";
		}
    }
}
