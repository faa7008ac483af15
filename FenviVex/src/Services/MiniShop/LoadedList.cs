/*
 * Holds a total count and an observable list of ListInfo listings.
 */
using FenviVex.Models;
using System.Collections.ObjectModel;

namespace FenviVex.Services.MiniShop
{
	public class LoadedList : BaseDto
	{
		public int totalCount { get; set; }
		public ObservableCollection<ListInfo> items{ get; set; }
	}
}
