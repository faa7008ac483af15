/*
 * Builds a list row in a four-column grid: a label bound to TitleDisplay and an image from
 * UIFactory.CreateNextImage share a 45-unit top row, with a horizontal line below.
 */
using FenviVex.Common;

using Xamarin.Forms;

namespace FenviVex.Pages.HouseSource {
    public class ListViewCell : ViewCell {

        public ListViewCell() {

            var grid = new Grid { RowSpacing = 0, ColumnSpacing = 0 };
            // The label column sizes to its text, and the star column takes all remaining width
            // for the image.
            grid.ColumnDefinitions = new ColumnDefinitionCollection()
            {
                new ColumnDefinition{Width = 15},
                new ColumnDefinition{Width = GridLength.Auto},
                new ColumnDefinition{Width = new GridLength(1, GridUnitType.Star)},
                 new ColumnDefinition{Width = 15}
            };

            grid.RowDefinitions = new RowDefinitionCollection()
            {
                new RowDefinition{Height = 45},
                new RowDefinition{Height = GridLength.Auto} // hr line
            };

            var label = UIFactory.CreateLabel("");
            // Resolved against the cell's BindingContext, so each item needs a TitleDisplay
            // property.
            label.SetBinding(Label.TextProperty, "TitleDisplay");
            grid.Children.Add(label, 1, 0);

            grid.Children.Add(UIFactory.CreateNextImage(), 2, 0);

            var box = UIFactory.CreateHorLine();

            Grid.SetColumn(box, 1);
            Grid.SetRow(box, 1);
            // Columns 1 to 3: the line starts at the label's left edge and runs through the right
            // margin column.
            Grid.SetColumnSpan(box, 3);

            grid.Children.Add(box);

            View = grid;
        }


    }
}
