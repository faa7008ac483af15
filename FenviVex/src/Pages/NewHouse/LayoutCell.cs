/*
 * Builds a list row that shows an item's first image with a "多图" tag laid over its corner, with
 * the item's name and detail text beside it, all bound to a LayoutData binding context. The
 * constructor creates each control, binds it to a LayoutData member, nests them in a horizontal
 * StackLayout and sets that as the cell's view. A tap anywhere on the row runs the item's
 * CheckImageCommand with the item itself as the parameter.
 */
using Xamarin.Forms;
using System.Linq.Expressions;
using FFImageLoading.Transformations;
using FenviVex.Helpers;
using FenviVex.Models;

namespace FenviVex.Pages.NewHouse
{
    /// <summary>
    /// 列表cell
    /// </summary>
    public class LayoutCell : ViewCell
    {
        Grid _image_Grid;
        /// <summary>
        /// 图片容器的表格
        /// </summary>
        public Grid Image_Grid
        {
            get { return _image_Grid; }
            set
            {
                // Assigning the same instance again returns early, so no change notification is
                // raised.
                if (Equals(_image_Grid, value))
                    return;
                _image_Grid = value;
                OnPropertyChanged();
            }
        }

        Label _manyLable;
        /// <summary>
        /// 顶部有几图的标识
        /// </summary>
        public Label ManyLable
        {
            get { return _manyLable; }
            set
            {
                if (Equals(_manyLable, value))
                    return;
                _manyLable = value;
                OnPropertyChanged();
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
                VerticalTextAlignment = TextAlignment.Center,
            };
            // Visibility is bound by string path to the item's isManyLable member, so a renamed
            // member is not caught at compile time.
            this.ManyLable.SetBinding (VisualElement.IsVisibleProperty,"isManyLable");
            var image = new Image {
                WidthRequest = 100,
                HeightRequest = 75
            };
            // Only the first entry of imageUrls is shown; the other images are never bound here.
            image.SetBinding<LayoutData>(Image.SourceProperty, m => m.imageUrls[0]);
            Image_Grid = new Grid{
                RowSpacing=0,
                ColumnSpacing=0,
                Padding=new Thickness(0,0,0,0),
                ColumnDefinitions  = {new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) }},
                RowDefinitions  = {new RowDefinition { Height = GridLength.Auto }},
            };
            // Image and tag share column 0, row 1, so they overlap; the tag is added later and its
            // End options place it at the image's bottom-right corner.
            Image_Grid.Children.Add(image, 0, 1);
            Image_Grid.Children.Add(ManyLable, 0, 1);

            var nameLabel = new Label() {
                FontSize=12,
                TextColor = Color.FromHex("#333333"),
            };
            nameLabel.SetBinding<LayoutData>(Label.TextProperty, m => m.Name);
            var detailLabel = new Label(){
                FontSize=12,
                TextColor = Color.FromHex("#afafaf")
            };
            detailLabel.SetBinding<LayoutData>(Label.TextProperty, m => m.Detail);

            // This local named View hides the cell's View property; the assignment through
            // this.View below sets the property.
            var View = new StackLayout
            {
                Padding = new Thickness(15, 10, 15, 13),
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    Image_Grid,
                    new StackLayout()
                    {
                        Children =
                        {
                            nameLabel,
                            detailLabel,
                        }
                    }
                }
            };

            var tapGestureRecognizer = new TapGestureRecognizer();

            tapGestureRecognizer.SetBinding<LayoutData>(TapGestureRecognizer.CommandProperty, m => m.CheckImageCommand);
            // The "." path passes the whole binding context, the LayoutData item, as the command
            // parameter.
            tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
            // The recognizer sits on the outer StackLayout, so a tap on the image or the text both
            // trigger it.
            View.GestureRecognizers.Add(tapGestureRecognizer);
            this.View = View;
        }
    }
}
