/*
 * Builds a filter row bound to a PivotItemModel. The grid has a 45-unit row with the centred Title
 * over a full-width BoxView. Below it is an Auto row holding a separator line from UIFactory. The
 * row's background and text colours come from the model's SelectedBackColor and SelectedColor, so
 * selection changes show through bindings without code in the cell.
 */
using Xamarin.Forms;
using FenviVex.Common;
using FenviVex.Models;

namespace FenviVex.Control.HouseSourceCell
{
    public class FilterCell : ViewCell
    {
        public FilterCell()
        {
            Grid grid = new Grid { RowSpacing = 0, ColumnSpacing = 0 };

            grid.RowDefinitions = new RowDefinitionCollection
            {
                new RowDefinition { Height = 45 },
                new RowDefinition { Height = GridLength.Auto },
            };

            // Two 15-unit gutters flank a star column. The label sits in the middle column, so it
            // is inset 15 on each side.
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
            // The BoxView is added before the label, so the label draws on top of it. Spanning all
            // three columns lets the highlight reach both edges.
            backView.SetBinding(VisualElement.BackgroundColorProperty, (PivotItemModel m) => m.SelectedBackColor);
            Grid.SetRow(backView, 0);
            Grid.SetColumn(backView, 0);
            Grid.SetColumnSpan(backView, 3);
            grid.Children.Add(backView);

            var label = new Label { VerticalOptions = LayoutOptions.CenterAndExpand, HorizontalOptions = LayoutOptions.CenterAndExpand, FontSize = 14 };
            label.SetBinding(Label.TextProperty, (PivotItemModel m) => m.Title);
            label.SetBinding(Label.TextColorProperty, (PivotItemModel m) => m.SelectedColor);

            var stackLayout = new StackLayout { Spacing = 0, Children = { label } };
            // This Add overload takes column then row, placing the label stack at column 1, row 0.
            grid.Children.Add(stackLayout, 1, 0);

            var horline = UIFactory.CreateHorLine();
            Grid.SetRow(horline, 1);
            Grid.SetColumn(horline, 1);
            Grid.SetColumnSpan(horline, 2);
            grid.Children.Add(horline);

            View = grid;
        }
    }
}
