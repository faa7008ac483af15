/*
 * Holds an observable list of ImageInfo entries with url, type and id.
 */
using System.Collections.ObjectModel;
using FenviVex.Models;

namespace FenviVex.Services.MiniShop
{
	public class MiniShopImageList :BaseDto
	{
		public ObservableCollection<ImageInfo> imageinfo { get; set; }
	}
}
