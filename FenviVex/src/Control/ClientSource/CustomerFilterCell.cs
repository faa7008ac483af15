/*
 * Builds a single filter-option row as a grid: a bound background box fills the top row and a
 * bound title is centred over it. On Android only, a thin divider fills the second row. The
 * selection look comes entirely from the item's SelectedColor and SelectedBackColor properties, so
 * highlighting an option only means changing those values on the item.
 */
using Xamarin.Forms;
using FenviVex.Common;

namespace FenviVex.Control.ClientSource
{
    public class CustomerFilterCell:ViewCell
    {
        public CustomerFilterCell()
        {
            var mainLayout = new Grid() { RowSpacing = 0, ColumnSpacing = 0 };
            // Row 0 holds the 45-unit-high content and row 1 the 1-unit divider; on other
            // platforms row 1 is still reserved but stays empty.
            mainLayout.RowDefinitions = new RowDefinitionCollection
            {
                new RowDefinition() { Height = 45 },
                new RowDefinition() { Height = 1 }
                };
            // The outer 15-unit columns act as side insets for the title and the divider.
            mainLayout.ColumnDefinitions = new ColumnDefinitionCollection
            {
                new ColumnDefinition(){Width = 15 },
                new ColumnDefinition(){Width = GridLength.Star },
                new ColumnDefinition(){Width = 15 }

                };

            var titleLabel = new Label() { FontSize = 14, VerticalOptions = LayoutOptions.CenterAndExpand, HorizontalOptions = LayoutOptions.CenterAndExpand };
            titleLabel.SetBinding(Label.TextProperty, "Title");
            titleLabel.SetBinding(Label.TextColorProperty, "SelectedColor");
            var selectBox = new BoxView() { VerticalOptions = LayoutOptions.Fill, HorizontalOptions = LayoutOptions.FillAndExpand };
            selectBox.SetBinding(VisualElement.BackgroundColorProperty, "SelectedBackColor");
            Grid.SetRow(selectBox, 0);
            Grid.SetColumn(selectBox, 0);
            // Spanning all three columns lets the highlight cover the full width, insets included.
            Grid.SetColumnSpan(selectBox, 3);
            mainLayout.Children.Add(selectBox);
            var textLayout = new StackLayout();
            textLayout.Spacing = 0;

            textLayout.Children.Add(titleLabel);
            // Added after the box, so the title is drawn on top of the highlight.
            mainLayout.Children.Add(textLayout, 1, 0);
            if (Device.RuntimePlatform == "Android")
            {
                var line1 = UIFactory.CreateHorLine();
                Grid.SetRow(line1, 1);
                Grid.SetColumn(line1, 1);
                // Starting at column 1 and spanning 2 columns insets the divider 15 units on the
                // left and runs it to the right edge.
                Grid.SetColumnSpan(line1, 2);
                mainLayout.Children.Add(line1);
            }

            this.View = mainLayout;
        }
    }
}
