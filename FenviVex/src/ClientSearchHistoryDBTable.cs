/*
 * Keeps client search-history entries in a local SQLite table obtained through the platform
 * ISQLite service. The constructor opens the connection and creates the table, and every other
 * method then uses it. Entries can be added, listed for binding, or removed by ID, by TradeType,
 * by exact text or all together.
 */
using System.Linq;
using System.Collections.ObjectModel;
using SQLite;
using FenviVex.Pages.ClientSource;
using FenviVex.Services;
using Xamarin.Forms;

namespace FenviVex 
{
	public class ClientSearchHistoryDBTable
	{
		public SQLiteConnection conn { get; set; }

		public ClientSearchHistoryDBTable()
		{
			conn = DependencyService.Get<ISQLite>().GetConnection();
			conn.CreateTable<Search_ClietnItemsModel>();
		}

		public string AddMember(Search_ClietnItemsModel member)
		{
			conn.Insert(member);
			return "success";
		}
		public ObservableCollection<Search_ClietnItemsModel> GetMembers()
		{
			var collection = new ObservableCollection<Search_ClietnItemsModel>();
			var expr = from mem in conn.Table<Search_ClietnItemsModel>() select mem;
			foreach(var mem in expr)
			{
				// Each row is copied into a new object that carries only the search text,
				// TradeType and ID.
				collection.Add(new Search_ClietnItemsModel() {
					HisSearchItemSre = mem.HisSearchItemSre,
					TradeType = mem.TradeType,
					ID = mem.ID
				});
			}
			return collection;
		}
		public string DeleteMemberAt(int id)
		{
			conn.Delete<Search_ClietnItemsModel>(id);
			return "success";
		}

		public string DeleteMemberByType(int type)
		{
			var expr = from mem in conn.Table<Search_ClietnItemsModel>() select mem;
			// Scans every row and deletes each one whose TradeType matches, so several rows may
			// go; the result is "success" even when none match.
			foreach (var mem in expr)
			{
				if (type == mem.TradeType)
				{
					conn.Delete<Search_ClietnItemsModel>(mem.ID);
				}
			}

			return "success";
		}
		public string DeleteMember(string text)
		{
			var expr = from mem in conn.Table<Search_ClietnItemsModel>() select mem;
			foreach (var mem in expr)
			{
				if (text == mem.HisSearchItemSre)
				{
					conn.Delete<Search_ClietnItemsModel>(mem.ID);
				}
			}
			return "success";
		}

		public string DeleteAllMember()
		{
			conn.DeleteAll<Search_ClietnItemsModel>();
			return "success";
		}
	}
}
