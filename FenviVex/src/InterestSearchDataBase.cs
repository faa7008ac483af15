/*
 * Saves sets of business and public rates, each with a name and value, to a local SQLite table
 * opened through the platform ISQLite service. The constructor creates the table; rows can then be
 * inserted, read all at once into an ObservableCollection, or cleared.
 */
using System.Linq;
using System.Collections.ObjectModel;
using SQLite;
using FenviVex.Pages;
using FenviVex.Services;
using Xamarin.Forms;

namespace FenviVex 
{
	public class InterestSearchDataBase
	{
		public SQLiteConnection conn { get; set; }

		public InterestSearchDataBase()
		{
			conn = DependencyService.Get<ISQLite>().GetConnection();
			conn.CreateTable<InterestItemsModel>();
		}

		public string AddMember(InterestItemsModel member)
		{
			conn.Insert(member);
			return "success";
		}
		public ObservableCollection<InterestItemsModel> GetMembers()
		{
			var collection = new ObservableCollection<InterestItemsModel>();
			var expr = from mem in conn.Table<InterestItemsModel>() select mem;
			foreach(var mem in expr)
			{
				collection.Add(mem);
			}
			return collection;
		}
		public string DeleteAll()
		{

			conn.DeleteAll<InterestItemsModel>();
			return "success";
		}
	}


	public class InterestItemsModel
	{
		/// <summary>
		/// SQLite assigns Id on insert, so new models can leave it at zero.
		/// </summary>
		[PrimaryKey, AutoIncrement]
		public int Id { get; set; }

		public double businessRate { get; set; }
		public double publicRate { get; set; }

		public double businessRate_b { get; set; }
		public double publicRate_b { get; set; }

		public double businessRate_c { get; set; }

		public string name { get; set; }
		public string value { get; set; }
	}
}
