/*
 * Builds a grid row for a list. The row has a tappable detail line with a next arrow that runs the
 * item's ToHouseDetail command, then a divider, a second text line, a history list fed from the
 * item's list property, and a grey spacer whose visibility the item controls.
 */
using Xamarin.Forms;
using FenviVex.Common;

namespace FenviVex.Control.ClientSource
{
    public class TapLookHistoryCell : ViewCell
    {
        public TapLookHistoryCell()
        {
            // Five rows (45, 1, 45, Auto, Auto) and four columns: the 15-unit outer columns act as
            // side padding, column 1 takes the remaining width, and column 2 sizes to its content.
            var grid = new Grid
            {
                RowSpacing = 0,
                RowDefinitions = new RowDefinitionCollection
                {
                    new RowDefinition{Height = 45,},
                    new RowDefinition{Height = 1},
                    new RowDefinition{Height = 45},
                    new RowDefinition{Height = GridLength.Auto},
                    new RowDefinition{Height = GridLength.Auto}
                },
                ColumnDefinitions = new ColumnDefinitionCollection
                {
                    new ColumnDefinition{Width=15,},
                    new ColumnDefinition{Width=new GridLength(1,GridUnitType.Star)},
                    new ColumnDefinition{Width=GridLength.Auto},
                    new ColumnDefinition{Width=15},
                }
            };

            var detail = new Label
            {
                FontSize = 13,
                TextColor = UIFactory.COLOR_BLACK_FONTSIZE,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Margin = new Thickness(0, 0, 5, 0),
            };

            // The label and arrow share one horizontal stack, so the tap recognizer on it covers
            // both; binding CommandParameter to "." passes the row item to ToHouseDetail.
            var nextImage = new StackLayout { Spacing = 0, Orientation = StackOrientation.Horizontal, Children = { detail, UIFactory.CreateNextImage() } };
            var nextImageGestureRecognizer = new TapGestureRecognizer();
            nextImageGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, "ToHouseDetail");
            nextImageGestureRecognizer.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
            nextImage.GestureRecognizers.Add(nextImageGestureRecognizer);

            grid.Children.Add(nextImage, 1, 0);
            // Right and bottom are exclusive bounds, so (0, 4, 1, 2) fills columns 0 to 3 of the
            // 1-unit row 1 and the line runs edge to edge.
            grid.Children.Add(UIFactory.CreateHorLine(), 0, 4, 1, 2);
            // Binding paths are case-sensitive, so the item needs lower-case detail, tapLook and
            // list properties for these bindings to resolve.
            detail.SetBinding(Label.TextProperty, "detail");

            var tapLabel = new Label
            {
                FontSize = 13,
                TextColor = UIFactory.COLOR_BLACK_FONTSIZE,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };

            grid.Children.Add(tapLabel, 1, 2);
            // Spanning columns 1 and 2 lets the text use both the star and the Auto column.
            Grid.SetColumnSpan(tapLabel, 2);
            tapLabel.SetBinding(Label.TextProperty, "tapLook");

            var historyListControl = new HistoryListControl();
            historyListControl.SetBinding(HistoryListControl.ItemsSourceProperty, "list");
            grid.Children.Add(historyListControl, 1, 3);
            Grid.SetColumnSpan(historyListControl, 2);


            // Row 4 is Auto, so this spacer's 10-unit height request sets the gap below each item;
            // the span (0, 4, 4, 5) stretches it across all four columns.
            var bxView = new BoxView { HeightRequest = 10, BackgroundColor = Color.FromHex("#eeeeee"), VerticalOptions = LayoutOptions.Fill };

            bxView.SetBinding(BoxView.IsVisibleProperty, "IsVisible");


            grid.Children.Add(bxView, 0, 4, 4, 5);


            View = grid;



        }
    }
}
