/*
 * Builds the same two-row, three-column filter row as FilterCell, bound to PivotItemModel for
 * title and colours. There is one difference: the label has no horizontal centring, so the title
 * sits at the start of the middle column. ColumnSpacing is left at the Grid default.
 */
using Xamarin.Forms;
using FenviVex.Common;
using FenviVex.Models;

namespace FenviVex.Control.HouseSourceCell
{
    public class PriceFilterCell : ViewCell
    {
        public PriceFilterCell()
        {
			Grid grid = new Grid { RowSpacing = 0 };

			grid.RowDefinitions = new RowDefinitionCollection
			{
				new RowDefinition { Height = 45 },
				new RowDefinition { Height = GridLength.Auto },
			};

			grid.ColumnDefinitions = new ColumnDefinitionCollection {
				new ColumnDefinition { Width = 15 },
				new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
				new ColumnDefinition { Width = 15 },
			};

			var backView = new BoxView
			{
				VerticalOptions = LayoutOptions.Fill,
				HorizontalOptions = LayoutOptions.FillAndExpand,
			};
            // The background is added first so later children draw above it, and it spans all
            // three columns.
            backView.SetBinding(VisualElement.BackgroundColorProperty, (PivotItemModel m) => m.SelectedBackColor);
			Grid.SetRow(backView, 0);
			Grid.SetColumn(backView, 0);
			Grid.SetColumnSpan(backView, 3);
			grid.Children.Add(backView);

			// The fixed #333333 shows only until the SelectedColor binding supplies a value.
			var label = new Label { VerticalOptions = LayoutOptions.CenterAndExpand, FontSize = 14 ,TextColor=Color.FromHex("#333333")};
			label.SetBinding(Label.TextProperty, (PivotItemModel m) => m.Title);
            label.SetBinding(Label.TextColorProperty, (PivotItemModel m) => m.SelectedColor);

			var stackLayout = new StackLayout { Spacing = 0, Children = { label } };
			grid.Children.Add(stackLayout, 1, 0);

			// The separator begins at column 1, so it is inset on the left and reaches the right
			// edge.
			var horline = UIFactory.CreateHorLine();
			Grid.SetRow(horline, 1);
			Grid.SetColumn(horline, 1);
			Grid.SetColumnSpan(horline, 2);
			grid.Children.Add(horline);

			View = grid;
        }
    }
}
