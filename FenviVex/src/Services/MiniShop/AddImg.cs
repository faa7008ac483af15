/*
 * Holds one flag for an image-add result, and a house id paired with a list of image urls and
 * types.
 */
using FenviVex.Models;
using System.Collections.Generic;

namespace FenviVex.Services.MiniShop
{
	public class AddImg : BaseDto
	{
		public bool isAddImg { get; set; }
	}
	public class MiniHouseImg
	{
		public int miniShopHouseId { get; set; }
		public List<Images> images { get; set; }
	}
	public class Images
	{
		public string imageUrl { get; set; }
		public string type { get; set; }
	}
}
