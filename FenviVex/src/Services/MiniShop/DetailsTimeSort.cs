/*
 * Holds a total count and an observable list of visit records, each giving a title, name, visit
 * count, last visit time and id.
 */
using FenviVex.Models;
using System.Collections.ObjectModel;

namespace FenviVex.Services.MiniShop
{
	public class DetailsTimeSort : BaseDto
	{
		public int totalCount { get; set; }
		public ObservableCollection<DetailsTimeSortItem> items{ get; set; }
	}
	public class DetailsTimeSortItem
	{
		public string title { get; set; }
		public string name { get; set; }
		public int totalVisited { get; set; }
		public string lastVisitedTime { get; set; }
		public int id { get; set; }
	}
}
