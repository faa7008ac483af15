/*
 * Builds a list row that shows a thumbnail with a small tag overlaid in its corner, then a name
 * and a detail line, with every value bound to the row's data item. Tapping the row runs a command
 * and passes that item along. The page subclass only swaps in its own search placeholder text.
 */
using Xamarin.Forms;
using FenviVex.Models;
using FenviVex.PageModels;
using FenviVex.PageModels.AbroadHouseSource;
using FenviVex.Pages.NewHouse;

namespace FenviVex.Pages.AbroadHouseSource
{
    public class LayoutCell : ViewCell
    {
        Grid image_Grid;
        public Grid Image_Grid
        {
            get { return image_Grid; }
            set
            {
                // Skips reassigning an identical value, so no redundant change notification is
                // raised.
                if (object.Equals(image_Grid, value))
                    return;
                image_Grid = value;
                OnPropertyChanged("Image_Grid");
            }
        }

        Label manyLable;
        public Label ManyLable
        {
            get { return manyLable; }
            set
            {
                if (object.Equals(manyLable, value))
                    return;
                manyLable = value;
                OnPropertyChanged("ManyLable");
            }
        }

        public LayoutCell()
        {
            ManyLable = new Label
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.End,
                HeightRequest = 17,
                WidthRequest = 35,
                BackgroundColor = Color.FromHex("#9f7be7"),
                TextColor = Color.White,
                FontSize = 12,
                Text = "多图",
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            // Binds to the row's binding context, so each item decides whether the tag is shown.
            ManyLable.SetBinding(Label.IsVisibleProperty, "isManyLable");

            var stackLayout = new StackLayout
            {
                Padding = new Thickness(15, 10, 15, 13),
                Orientation = StackOrientation.Horizontal
            };

            var image = new Image
            {
                WidthRequest = 100,
                HeightRequest = 75
            };
            // The thumbnail always comes from the first entry of the item's image list.
            image.SetBinding<LayoutData>(Image.SourceProperty, m => m.imageUrls[0]);

            Image_Grid = new Grid
            {
                RowSpacing = 0,
                ColumnSpacing = 0,
                Padding = new Thickness(0, 0, 0, 0),
            };
            // One star-sized column lets the grid fill its width; the auto row sizes itself to the
            // image.
            Image_Grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            Image_Grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            // The image and the tag are placed in the same cell, so the tag draws on top of the
            // image. Its End/End options push it to the bottom-right corner.
            Image_Grid.Children.Add(image, 0, 1);
            Image_Grid.Children.Add(ManyLable, 0, 1);

            stackLayout.Children.Add(Image_Grid);

            var nameLabel = new Label
            {
                FontSize = 12,
                TextColor = Color.FromHex("#333333")
            };
            var detailLabel = new Label
            {
                FontSize = 12,
                TextColor = Color.FromHex("#afafaf")
            };
            nameLabel.SetBinding<LayoutData>(Label.TextProperty, m => m.Name);
            detailLabel.SetBinding<LayoutData>(Label.TextProperty, m => m.Detail);

            stackLayout.Children.Add(new StackLayout
            {
                Children =
                {
                    nameLabel,
                    detailLabel
                }
            });
            var clickCommand = new TapGestureRecognizer();
            // The command name is resolved against the row's binding context, so the bound item
            // must expose it.
            clickCommand.SetBinding(TapGestureRecognizer.CommandProperty, "CheckImageCommand");
            // The "." path passes the whole bound item as the command parameter.
            clickCommand.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
            stackLayout.GestureRecognizers.Add(clickCommand);

            View = stackLayout;
        }
    }

    public class AbroadHistoryReportPage : NewHouse.HistoryPage
    {
        /// <summary>
        /// The as-cast yields null whenever BindingContext is a different type.
        /// </summary>
        public AbroadHistoryReportPageModel ViewModel => BindingContext as AbroadHistoryReportPageModel;

        protected override string GetSearchText()
        {
            // The base result is discarded; this page always returns its own fixed placeholder.
            base.GetSearchText();
            return "请输入项目名称或客户电话进行搜索";
        }
    }
}
