/*
 * Builds a one-row form under the shared title bar. A caption sits in an auto-width column, an
 * entry for the code fills the star column, and a divider runs under the row. The grid's 15-point
 * left margin and its 15-point last column give the row equal padding on both sides.
 */
using Xamarin.Forms;
using FenviVex.Common;
using FenviVex.PageModels.HouseSource.AddNewHouseSource;

namespace FenviVex.Pages.HouseSource.AddNewHouseSource
{
	public class HouseCodePage:BaseContentPage
	{
		public HouseCodePage()
		{
			this.TitleName = "房屋核验码";
			this.titleThickness = new Thickness (0, 0, 40, 0);
			this.InitTitleLayout ();

			var content = new Grid {
				Margin = new Thickness(15,0,0,0),
				ColumnDefinitions = {
					new ColumnDefinition{ Width = GridLength.Auto },
					new ColumnDefinition{ Width = new GridLength(1, GridUnitType.Star) },
					new ColumnDefinition{ Width =15 }
				},
				RowDefinitions = { 
					new RowDefinition {Height = 45},
					new RowDefinition {Height = GridLength.Auto}
				}

			};

			content.Children.Add (UIFactory.CreateLabel("房屋核验码"),0,0);

			var txtcode = new Entry () {
				Placeholder="请输入房屋核验码",
				PlaceholderColor= UIFactory.COLOR_GRAY_FONTSIZE,
				HorizontalOptions = LayoutOptions.EndAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				FontSize = 14
			};

			content.Children.Add (txtcode, 1, 0);
			// Column 0 with a span of 3 covers every column of row 1, so the divider stretches
			// from the left margin to the right edge.
			content.Children.Add (UIFactory.CreateHorLine (), 0, 3, 1, 2);

			var stack = new StackLayout () {  };
			stack.Children.Add (this.baseLayout);
			stack.Children.Add (content);

			this.Content = stack;
		}
	}
}
