/*
 * Keeps report search-history entries in a local SQLite table reached through the platform ISQLite
 * service; the constructor opens the connection and creates the table before any add, list or
 * delete call uses it.
 */
using System.Linq;
using System.Collections.ObjectModel;
using SQLite;
using FenviVex.Pages.NewHouse;
using FenviVex.Services;
using Xamarin.Forms;

namespace FenviVex 
{
	public class HistoryReportSearchDataBase
	{
		public SQLiteConnection conn { get; set; }

		public HistoryReportSearchDataBase()
		{
			conn = DependencyService.Get<ISQLite>().GetConnection();

			conn.CreateTable<SearchReportItemsModel>();
		}

		public string AddMember(SearchReportItemsModel member)
		{
			conn.Insert(member);
			return "success";
		}
		public ObservableCollection<SearchReportItemsModel> GetMembers()
		{
			var collection = new ObservableCollection<SearchReportItemsModel>();
			var expr = from mem in conn.Table<SearchReportItemsModel>() select mem;
			foreach(var mem in expr)
			{
				// Unlike the other history stores, the row objects read from the table are added
				// as they are, with every mapped column.
				collection.Add(mem);
			}
			return collection;
		}
		public string DeleteMemberAt(int id)
		{
			conn.Delete<SearchReportItemsModel>(id);
			return "success";
		}
		public string DeleteMemberByName(string name)
		{
			var expr = from mem in conn.Table<SearchReportItemsModel>() select mem;
			foreach (var mem in expr)
			{
				// This is an exact, case-sensitive string match, and every matching row is
				// deleted.
				if (name == mem.HisSearchItemSre)
				{
					conn.Delete<SearchReportItemsModel>(mem.ID);
				}
			}
			return "success";
		}
		public string DeleteAllMember()
		{
			conn.DeleteAll<SearchReportItemsModel>();
			return "success";
		}
	}
}
