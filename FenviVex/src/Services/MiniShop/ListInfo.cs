/*
 * Summarises one listing: name, title, property and room type, floor, area, unit and total price,
 * an image url, sale status, a tag list, business circle and id.
 */
using System.Collections.Generic;

namespace FenviVex.Services.MiniShop
{
	public class ListInfo
	{
		public string name { get; set; }
		public string title { get; set; }
		public string propertyType { get; set; }
		public string roomType { get; set; }
		public double totalArea { get; set; }
		public string floor { get; set; }
		public double unitPrice { get; set; }
		public double totalPrice { get; set; }
		public string imageUrl { get; set; }
		public string saleStatus { get; set; }
		public List<string> tags { get; set; }
		public int id { get; set; }
		public string businessCircle { get; set; }
	}
}
