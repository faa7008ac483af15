/*
 * Keeps house-source search history in a local SQLite table obtained through the platform ISQLite
 * service. The constructor opens the connection and creates the table, which the other methods
 * share. Each entry holds search text plus TradeType, RelatyType, UseType and CommunityId. Entries
 * can be added, listed as copies, or deleted by ID, by TradeType, by exact text or all at once.
 */
using System.Linq;
using System.Collections.ObjectModel;
using SQLite;
using FenviVex.Pages.HouseSource.SearchHouseSource;
using FenviVex.Services;
using Xamarin.Forms;

namespace FenviVex 
{
	public class SearchHouseSourceDataBase
	{
		public SQLiteConnection conn { get; set; }

		public SearchHouseSourceDataBase()
		{
			conn = DependencyService.Get<ISQLite>().GetConnection();
			conn.CreateTable<Search_HouseSourceItemsModel>();
		}

		public string AddMember(Search_HouseSourceItemsModel member)
		{
			conn.Insert(member);
			return "success";
		}
		public ObservableCollection<Search_HouseSourceItemsModel> GetMembers()
		{
			var collection = new ObservableCollection<Search_HouseSourceItemsModel>();
			var expr = from mem in conn.Table<Search_HouseSourceItemsModel>() select mem;
			foreach(var mem in expr)
			{
				// Only the six listed properties are copied into each new object returned.
				collection.Add(new Search_HouseSourceItemsModel() {
					HisSearchItemSre = mem.HisSearchItemSre,
					TradeType = mem.TradeType,
					RelatyType = mem.RelatyType,
					UseType = mem.UseType,
					CommunityId = mem.CommunityId,
					ID = mem.ID
				});
			}
			return collection;
		}
		public string DeleteMemberAt(int id)
		{
			conn.Delete<Search_HouseSourceItemsModel>(id);
			return "success";
		}

		public string DeleteAllMember()
		{
			conn.DeleteAll<Search_HouseSourceItemsModel>();
			return "success";
		}
		/// <summary>
		/// Deletes every row whose TradeType equals type; for example, type 1 removes all entries
		/// saved with TradeType 1 and leaves the other types in place.
		/// </summary>
		public string DeleteMemberByType(int type)
		{
			var expr = from mem in conn.Table<Search_HouseSourceItemsModel>() select mem;
			foreach (var mem in expr)
			{
				if (type == mem.TradeType)
				{
					conn.Delete<Search_HouseSourceItemsModel>(mem.ID);
				}
			}

			return "success";
		}
		public string DeleteMember(string text)
		{
			var expr = from mem in conn.Table<Search_HouseSourceItemsModel>() select mem;
			foreach (var mem in expr)
			{
				if (text == mem.HisSearchItemSre)
				{
					conn.Delete<Search_HouseSourceItemsModel>(mem.ID);
				}
			}
			return "success";
		}
	}
}
