/*
 * Display-ready strings, a Xamarin.Forms tint color and an integer ID for one house row; every
 * text is stored preformatted, with nothing computed or validated here.
 */
using Xamarin.Forms;

namespace FenviVex.Models
{
	public class OffHouseResModel
	{
		public string HouseNameLabStr { get; set; }
		public string HouseTypeBtnTittleStr { get; set; }

		public Color HouseTypeBtnTintColocr { get; set; }

		public string TimeLabelStr { get; set; }
		public string CenterDetailLabStr { get; set; }
		public string BottomDetailLabStr { get; set; }
		public string BottomPriceLabStr { get; set; }
		public string BottmLineLabStr { get; set; }

		public int ID { get; set; }
	}
}
