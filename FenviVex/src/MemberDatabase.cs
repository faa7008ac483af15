/*
 * Keeps search-history entries in a local SQLite table reached through the platform ISQLite
 * service. The constructor opens the connection and creates the table, so every method depends on
 * it. Entries can be added, listed as detached copies, deleted by ID or by exact text, or cleared.
 */
using SQLite;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;
using FenviVex.Pages.NewHouse;
using FenviVex.Services;

namespace FenviVex 
{
	public class MemberDatabase
	{
		public SQLiteConnection conn { get; set; }

		public MemberDatabase()
		{
			conn = DependencyService.Get<ISQLite>().GetConnection();

			conn.CreateTable<SearchItemsModel>();
		}

		public string AddMember(SearchItemsModel member)
		{
			conn.Insert(member);
			return "success";
		}
		/// <summary>
		/// Copies carry the row ID and the search text.
		/// </summary>
		public ObservableCollection<SearchItemsModel> GetMembers()
		{
			var collection = new ObservableCollection<SearchItemsModel>();
			var expr = from mem in conn.Table<SearchItemsModel>() select mem;
			foreach(var mem in expr)
			{
				collection.Add(new SearchItemsModel() {
					ID = mem.ID,
					HisSearchItemSre = mem.HisSearchItemSre
				});
			}
			return collection;
		}
		public string DeleteMemberAt(int id)
		{
			conn.Delete<SearchItemsModel>(id);
			return "success";
		}

		public string DeleteAllMember()
		{
			conn.DeleteAll<SearchItemsModel>();
			return "success";
		}

		/// <summary>
		/// Each row whose search text equals text exactly is deleted, so duplicate entries all go;
		/// the result is "success" whether or not any matched.
		/// </summary>
		public string DeleteMemberByName(string text)
		{
			var expr = from mem in conn.Table<SearchItemsModel>() select mem;
			foreach (var mem in expr)
			{
				if (text == mem.HisSearchItemSre)
				{
					conn.Delete<SearchItemsModel>(mem.ID);
				}
			}
			return "success";
		}
	}

}
