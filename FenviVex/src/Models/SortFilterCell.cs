/*
 * Builds a list cell: a 45-unit row holds a label over a filling box, and an auto-height row holds
 * a horizontal line. Label text and colour, and box colour, come from binding-context properties.
 */
using Xamarin.Forms;

using FenviVex.Common;
using FenviVex.Models.HomePageMe;

namespace FenviVex.Models
{
	public class SortFilterCell : ViewCell
	{
		public SortFilterCell()
		{
			var content = new Grid
			{
				RowSpacing = 0,
				ColumnSpacing = 0,
				RowDefinitions = new RowDefinitionCollection {
					new RowDefinition { Height = 45 },
					new RowDefinition { Height = GridLength.Auto }
				}
			};

			var title = new Label
			{
				FontSize = 14,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				HorizontalOptions = LayoutOptions.CenterAndExpand
			};
			title.SetBinding(Label.TextProperty, "Title");
			title.SetBinding(Label.TextColorProperty, "SelectedSortTextColor");

			var background = new BoxView
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
			};
			background.SetBinding(BoxView.BackgroundColorProperty, "SelectedSortBackColor");

			// Added before the title so the label is drawn over the box sharing cell 0,0.
			content.Children.Add(background, 0, 0);
			content.Children.Add(title, 0, 0);
			content.Children.Add(UIFactory.CreateHorLine(), 0, 1);

			View = content;
		}
	}
}
