/*
 * Same shape as DetailsTimeSort: a total count plus an observable list of items with title, name,
 * visit count, last visit time and id.
 */
using FenviVex.Models;
using System.Collections.ObjectModel;

namespace FenviVex.Services.MiniShop
{
	public class DetailsVisitSort : BaseDto
	{
		public int totalCount { get; set; }
		public ObservableCollection<DetailsVisitSortItem> items{ get; set; }
	}
	public class DetailsVisitSortItem
	{
		public string title { get; set; }
		public string name { get; set; }
		public int totalVisited { get; set; }
		public string lastVisitedTime { get; set; }
		public int id { get; set; }
	}
}
