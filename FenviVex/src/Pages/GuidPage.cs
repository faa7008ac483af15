/*
 * Shows an image carousel with no navigation bar, each slide's image bound from the ImgSour of an
 * item in SourModellist. A transparent BoxView over the middle third of the screen stays hidden
 * until the carousel reaches position 3. While it is visible, tapping it runs the model's
 * GoLoginCommand.
 */
using Xamarin.Forms;
using FenviVex.Common;
using FenviVex.Models;
using FenviVex.Control;
using FenviVex.PageModels;

namespace FenviVex.Pages
{
    public class GuidPage : ContentPage
    {
        /// <summary>
        /// 滑动窗口
        /// </summary>
        Xamarin.Forms.CarouselView GuidView;
        /// <summary>
        /// 蒙版
        /// </summary>
        BoxView boxview;
        /// <summary>
        /// 获取数据模型
        /// </summary>
        GuidPageModel ViewModel
        {
            get
            {
                return BindingContext as GuidPageModel;
            }
        }
        /// <summary>
        /// 初始化
        /// </summary>
        public GuidPage()
        {
            NavigationPage.SetHasNavigationBar(this, false);
            GuidView = new Xamarin.Forms.CarouselView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                ItemTemplate = new DataTemplate(() =>
                {
                    Image img = new Image
                    {
                        Aspect = Aspect.Fill
                    };
                    img.SetBinding(Image.SourceProperty, "ImgSour");
                    return img;
                })
            };
            GuidView.SetBinding(Xamarin.Forms.ItemsView.ItemsSourceProperty,"SourModellist");
            GuidView.CurrentItemChanged += GuidView_ItemSelected;
            GuidView.PositionChanged += GuidView_PositionSelected;
            // Being transparent, the mask catches taps without hiding the slide underneath it.
            boxview = new BoxView
            {
                IsVisible = false,
                BackgroundColor = Color.Transparent,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
            };
            TapGestureRecognizer tap = new TapGestureRecognizer();
            boxview.GestureRecognizers.Add(tap);
            tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("GoLoginCommand"));
            Grid bigger = new Grid()
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition(){Width=new GridLength(1,GridUnitType.Star)},
                    new ColumnDefinition(){Width=new GridLength(1,GridUnitType.Star)},
                    new ColumnDefinition(){Width=new GridLength(1,GridUnitType.Star)
                    }
                }
            };
            // The carousel spans all three columns of row 0, while the mask takes only column 1.
            // It is added second, so it lies on top of the carousel.
            bigger.Children.Add(GuidView, 0, 3, 0, 1);
            bigger.Children.Add(boxview, 1, 0);
            Content = bigger;
        }
        /// <summary>
        /// 滑动条索引发生变化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GuidView_PositionSelected(object sender, PositionChangedEventArgs e)
        {
            // Position is zero-based, so the tap area shows only on the fourth slide and hides
            // again once the user swipes to any other slide.
            if(GuidView.Position==3)
            {
                boxview.IsVisible = true;
            }
            else
            {
                boxview.IsVisible = false;
            }
        }
        /// <summary>
        /// 滑动发生变化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GuidView_ItemSelected(object sender, CurrentItemChangedEventArgs e)
        {
        }
        protected override bool OnBackButtonPressed()
        {
            // Returning false leaves the back press to the platform's default handling.
            return false;
        }
    }
}
