/*
 * A progress message row for display. extraColor derives a tag color from the extra1 text, and
 * DoDetailLabCommand is assigned by whoever creates the row.
 */
using Xamarin.Forms;

namespace FenviVex.Models
{
	public class ProgressReportModel
	{
		public string title { get; set; }
		public string content { get; set; }
		public string time { get; set; }
		public string extra1 { get; set; }

		public Color extraColor
		{
			get{
				// Matching is exact on the Chinese type labels. Null or any other text falls to
				// default, which returns the same orange as the first case.
				switch (extra1)
				{
					case "商铺":
						return Color.FromHex("#ffa509");
					case "写字楼":
						return Color.FromHex("#58c1fc");
					case "别墅":
						return Color.FromHex("#9f7be7");
					case "住宅":
						return Color.FromHex("#16d998");
					default:
						return Color.FromHex("#ffa509");
				}
			}
		}

		public string externalUrl { get; set; }
		public string internalUrl { get; set; }
		public int id { get; set; }


		public Command<string> DoDetailLabCommand { get; set; }
	}
}
