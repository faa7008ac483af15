/*
 * Builds two near-identical floor-plan popups on the detail page and handles closing them.
 * FirstFloat and SecondFloat each create a hidden dark StackLayout, place it in the page's
 * AbsoluteLayout `layout`, and fill it with a grid. Each grid holds a close label, a horizontal
 * image carousel and four data-bound text labels. The first popup reads CurrentList3, FirstLayout,
 * FirstDetail and FirstToward from NewHouseDetailPageModel; the second reads the matching
 * "4"/"Second" members. Both builders need `layout` to exist before they run, and the close
 * handlers assume `s1`/`s2` and `_pageLayout` are already assigned.
 */
using System;
using FFImageLoading;
using FFImageLoading.Cache;
using FenviVex.Models;
using FenviVex.PageModels.NewHouse;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Xamarin.Forms;
using String = System.String;
using FenviVex.Common;
using NewHouseDetailPageModel = FenviVex.PageModels.NewHouse.NewHouseDetailPageModel;

namespace FenviVex.Pages.NewHouse
{
    public partial class NewHouseDetailPage : BaseContentPage
    {
        /// <summary>
        /// Creates popup `s1` hidden; it only appears when something sets IsVisible to true.
        /// Calling this twice would add a second panel to `layout` and leave the first one
        /// unreachable through `s1`.
        /// </summary>
        private void FirstFloat()
        {
            s1 = new StackLayout()
            {
                IsVisible = false,
                BackgroundColor = Color.FromHex("#333333"),
                Margin = new Thickness(15, 0, 15, 0)
            };

            // The panel has not been laid out yet, so its Width and Height are still -1.
            // AbsoluteLayout treats -1 as AutoSize, so the panel sizes to its grid. With
            // PositionProportional, (.5, .6) centres it horizontally and puts it 60% of the way
            // down.
            AbsoluteLayout.SetLayoutBounds(this.s1, new Rectangle(.5, .6, s1.Width, s1.Height));
            AbsoluteLayout.SetLayoutFlags(this.s1, AbsoluteLayoutFlags.PositionProportional);
            // The panel is attached to `layout` before its contents exist; the grid added at the
            // end still shows because the panel is already in the tree.
            layout.Children.Add(this.s1);

            Label closeLabel = new Label()
            {
                Text = "关闭",
                FontSize = 14,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                TextColor = Color.FromHex("#ffa509")
            };

            var closeGesture = new TapGestureRecognizer();
            // Tapping the label toggles `s1` and `_pageLayout` together, via CloseGesture_Tapped.
            closeGesture.Tapped += CloseGesture_Tapped;
            closeLabel.GestureRecognizers.Add(closeGesture);

            // Each carousel item is its own ContentView wrapping a CachedImage. ShowIndicators is
            // false, so the two indicator colours have no visible effect while that setting stays.
            _flip = new CarouselView.FormsPlugin.Abstractions.CarouselViewControl
            {
                Position = 0,
                InterPageSpacing = 0,
                ShowIndicators = false,
                HeightRequest = 420,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                CurrentPageIndicatorTintColor = Color.FromHex("#ffa509"),
                IndicatorsTintColor = Color.AntiqueWhite,
                Orientation = CarouselView.FormsPlugin.Abstractions.CarouselViewOrientation.Horizontal,
                ItemTemplate = new DataTemplate(() =>
                {
                    // The image binds to ImageUrl on each item of the carousel's source list, not
                    // on the page model. CacheType.Memory keeps decoded images in memory only.
                    // AspectFit letterboxes a plan inside the 420-high area instead of cropping
                    // it.
                    var bg = new FFImageLoading.Forms.CachedImage
                    {
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        CacheType = CacheType.Memory,
                        Aspect = Aspect.AspectFit,
                    }; bg.SetBinding(FFImageLoading.Forms.CachedImage.SourceProperty, "ImageUrl");

                    return new ContentView()
                    {
                        HorizontalOptions = LayoutOptions.Fill,
                        VerticalOptions = LayoutOptions.Fill,
                        Content = bg
                    };
                })
            };

            // The string path "CurrentList3" resolves against the carousel's inherited
            // BindingContext. If that list is null or empty, the carousel shows no pages.
            _flip.SetBinding(CarouselView.FormsPlugin.Abstractions.CarouselViewControl.ItemsSourceProperty, "CurrentList3");

            var name = new Label
            {
                FontSize = 12,
                TextColor = Color.FromHex("#afafaf"),
            };
            // These typed lambda bindings walk vm.FirstLayout. While FirstLayout is null, the name
            // and status labels stay empty.
            name.SetBinding(Label.TextProperty, (NewHouseDetailPageModel vm) => vm.FirstLayout.Name);
            var maijia = new Label
            {
                FontSize = 12,
                TextColor = Color.FromHex("#ff1a09")
            };
            maijia.SetBinding(Label.TextProperty, (NewHouseDetailPageModel vm) => vm.FirstLayout.Status);
            var hexing = new Label
            {
                FontSize = 12,
                TextColor = Color.FromHex("#afafaf")
            };
            hexing.SetBinding(Label.TextProperty, (NewHouseDetailPageModel vm) => vm.FirstDetail);

            var mianji = new Label
            {
                FontSize = 12,
                TextColor = Color.FromHex("#afafaf")
            };
            mianji.SetBinding(Label.TextProperty, (NewHouseDetailPageModel vm) => vm.FirstToward);
            // Row 0 holds the close label, row 1 takes all leftover height for the carousel, and
            // rows 2 and 3 hold two labels each. The two columns split the width equally.
            Grid grid = new Grid
            {
                BackgroundColor = Color.White,
                Padding = 10,
                RowDefinitions =
                            {
                                new RowDefinition { Height = GridLength.Auto },
                                new RowDefinition { Height = new GridLength(1, GridUnitType.Star) },
                                new RowDefinition { Height = GridLength.Auto},
                                new RowDefinition { Height = GridLength.Auto}
                            },
                ColumnDefinitions =
                            {
                                new ColumnDefinition { Width = GridLength.Star },
                                new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) }
                            }
            };
            grid.Children.Add(closeLabel, 1, 0);
            // The arguments are (left, right, top, bottom). So (0, 2, 1, 2) spans columns 0–1 in
            // row 1, stretching the carousel across the full width.
            grid.Children.Add(_flip, 0, 2, 1, 2);
            // The (view, column, row) overload: name and maijia share row 2, hexing and mianji
            // share row 3, left and right.
            grid.Children.Add(name, 0, 2);
            grid.Children.Add(maijia, 1, 2);
            grid.Children.Add(hexing, 0, 3);
            grid.Children.Add(mianji, 1, 3);
            s1.Children.Add(grid);
        }

        /// <summary>
        /// Same construction as FirstFloat for popup `s2`. It binds to CurrentList4 and the Second*
        /// members and closes through CloseGesture2_Tapped. A layout change made to one popup has
        /// to be repeated here to keep them matching.
        /// </summary>
        private void SecondFloat()
        {
            s2 = new StackLayout()
            {
                IsVisible = false,
                BackgroundColor = Color.FromHex("#333333"),
                Margin = new Thickness(15, 0, 15, 0)
            };

            // As with `s1`, the -1 size means AutoSize, centred at 60% of the height.
            AbsoluteLayout.SetLayoutBounds(this.s2, new Rectangle(.5, .6, s2.Width, s2.Height));
            AbsoluteLayout.SetLayoutFlags(this.s2, AbsoluteLayoutFlags.PositionProportional);
            layout.Children.Add(this.s2);


            Label closeLabel = new Label()
            {
                Text = "关闭",
                FontSize = 14,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                TextColor = Color.FromHex("#ffa509")
            };

            var closeGesture = new TapGestureRecognizer();
            closeGesture.Tapped += CloseGesture2_Tapped;
            closeLabel.GestureRecognizers.Add(closeGesture);

            _flip2 = new CarouselView.FormsPlugin.Abstractions.CarouselViewControl
            {
                Position = 0,
                InterPageSpacing = 0,
                ShowIndicators = false,
                HeightRequest = 420,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                CurrentPageIndicatorTintColor = Color.FromHex("#ffa509"),
                IndicatorsTintColor = Color.AntiqueWhite,
                Orientation = CarouselView.FormsPlugin.Abstractions.CarouselViewOrientation.Horizontal,
                ItemTemplate = new DataTemplate(() =>
                {
                    var bg = new FFImageLoading.Forms.CachedImage
                    {
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        CacheType = CacheType.Memory,
                        Aspect = Aspect.AspectFit,
                    }; bg.SetBinding(FFImageLoading.Forms.CachedImage.SourceProperty, "ImageUrl");
                    return new ContentView()
                    {
                        HorizontalOptions = LayoutOptions.Fill,
                        VerticalOptions = LayoutOptions.Fill,
                        Content = bg
                    };
                })
            };

            // This carousel's pages come from CurrentList4, each item again supplying ImageUrl.
            _flip2.SetBinding(CarouselView.FormsPlugin.Abstractions.CarouselViewControl.ItemsSourceProperty, "CurrentList4");

            var name = new Label
            {
                FontSize = 12,
                TextColor = Color.FromHex("#afafaf"),
            };
            // Labels stay empty while SecondLayout is null.
            name.SetBinding(Label.TextProperty, (NewHouseDetailPageModel vm) => vm.SecondLayout.Name);
            var maijia = new Label
            {
                FontSize = 12,
                TextColor = Color.FromHex("#ff1a09")
            };
            maijia.SetBinding(Label.TextProperty, (NewHouseDetailPageModel vm) => vm.SecondLayout.Status);
            var hexing = new Label
            {
                FontSize = 12,
                TextColor = Color.FromHex("#afafaf")
            };
            hexing.SetBinding(Label.TextProperty, (NewHouseDetailPageModel vm) => vm.SecondDetail);

            var mianji = new Label
            {
                FontSize = 12,
                TextColor = Color.FromHex("#afafaf")
            };
            mianji.SetBinding(Label.TextProperty, (NewHouseDetailPageModel vm) => vm.SecondToward);

            // Unlike the first popup's grid, this one also sets Fill-and-expand options. Rows and
            // columns are otherwise identical.
            Grid grid = new Grid
            {
                BackgroundColor = Color.White,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = 10,
                RowDefinitions =
                            {
                                new RowDefinition { Height = GridLength.Auto },
                                new RowDefinition { Height = new GridLength(1, GridUnitType.Star) },
                                new RowDefinition { Height = GridLength.Auto},
                                new RowDefinition { Height = GridLength.Auto}
                            },
                ColumnDefinitions =
                            {
                                new ColumnDefinition { Width = GridLength.Star },
                                new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) }
                            }
            };
            grid.Children.Add(closeLabel, 1, 0);
            // The carousel spans both columns in the star-sized row 1.
            grid.Children.Add(_flip2, 0, 2, 1, 2);
            grid.Children.Add(name, 0, 2);
            grid.Children.Add(maijia, 1, 2);
            grid.Children.Add(hexing, 0, 3);
            grid.Children.Add(mianji, 1, 3);

            s2.Children.Add(grid);
        }

        /// <summary>
        /// Toggles instead of simply hiding. The label is only tappable while `s2` is visible, so a
        /// tap sets it to false. `_pageLayout` then copies that value, so it is hidden along with
        /// the popup.
        /// </summary>
        private void CloseGesture2_Tapped(object sender, EventArgs e)
        {
            this.s2.IsVisible = !this.s2.IsVisible;
            // `_pageLayout` follows the popup state. Its visibility is tied to whichever popup was
            // toggled last, not to whether either popup is open.
            this._pageLayout.IsVisible = this.s2.IsVisible;
        }

        /// <summary>
        /// Mirror of CloseGesture2_Tapped for `s1`. A visible popup becomes hidden and
        /// `_pageLayout` is hidden with it.
        /// </summary>
        private void CloseGesture_Tapped(object sender, EventArgs e)
        {
            this.s1.IsVisible = !this.s1.IsVisible;
            this._pageLayout.IsVisible = this.s1.IsVisible;
        }
    }
}
