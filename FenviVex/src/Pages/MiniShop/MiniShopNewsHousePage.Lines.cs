/*
 * Builds thin separator lines as BoxViews for this page: each call returns a new half-unit-high
 * view, because one view can only sit in one layout at a time.
 */
using Xamarin.Forms;

namespace FenviVex.Pages.MiniShop
{
	public partial class MiniShopNewsHousePage : Common.BaseContentPage
	{
		public static BoxView CreateLine()
		{
			var line = new BoxView
			{
				Margin = new Thickness(0, 0, 0, 0),
				HeightRequest = 0.5,
				BackgroundColor = Color.FromHex("#eeeeee"),
				HorizontalOptions = LayoutOptions.FillAndExpand,
			};
			return line;
		}

		public static BoxView CreateWhiteLine()
		{
			var line = new BoxView
			{
				Margin = new Thickness(10, 0, 0, 0),
				HeightRequest = 0.5,
				BackgroundColor = Color.White,
				HorizontalOptions = LayoutOptions.FillAndExpand,
			};
			return line;
		}
	}
}
