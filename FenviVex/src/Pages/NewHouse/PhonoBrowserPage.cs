/*
 * Builds a full-screen photo browser: a horizontal carousel of cached images bound to the page
 * model's CurrentList, an overlay bar with the current image name and a download button, and a
 * bottom bar with a category filter and a "current / total" counter. The page model supplies all
 * data and commands through bindings, while the two event handlers keep the model's position,
 * end-of-list flag and current category in step with swipes and category taps. Swiping updates the
 * counter and can switch the active category. Tapping a non-empty category asks the model to jump
 * to it.
 */
using System;
using CarouselView.FormsPlugin.Abstractions;
using FenviVex.Common;
using FenviVex.PageModels;
using FenviVex.PageModels.NewHouse;
using Xamarin.Forms;
using FFImageLoading.Forms;
using FenviVex.Models;
using FenviVex.Control;

namespace FenviVex.Pages.NewHouse
{
    public class PhonoBrowserPage : BaseContentPage
    {
        #region ViewModel
        /// <summary>
        /// Returns null until BindingContext is a PhonoBrowserPageModel, so both handlers check for
        /// null before touching it.
        /// </summary>
        public PhonoBrowserPageModel ViewModel
        {
            get { return BindingContext as PhonoBrowserPageModel; }
        }
        #endregion
        /// <summary>
        /// Shows the model's CurrentPostion, the one-based position within the current category
        /// rather than within the whole list.
        /// </summary>
        Label _label;
        /// <summary>
        /// Name of the image shown, read from listAllTpyes at CurrentAllPostion on each position
        /// change.
        /// </summary>
        Label _imageName;
        Label _total;
        CarouselViewControl _imageList;
        Image downLoadImg;
        public PhonoBrowserPage()
        {
            TitleName = "图片";
            titleThickness = new Thickness(0, 0, 40, 0);
            InitTitleLayout();
            BackgroundColor = Color.Black;
            // Carousel height is the page height minus the 58-unit bottom bar and further fixed
            // margins, e.g. a page 800 high gives 800 - 110 = 690, or 670 on iOS after the extra
            // 20 below.
            double ImageHeight = (Xamarin.Forms.Application.Current.MainPage.Height - 58 - 40 - 12);
            var width = Xamarin.Forms.Application.Current.MainPage.Width;
            if (Device.RuntimePlatform == Device.iOS)
            {
                ImageHeight = (Xamarin.Forms.Application.Current.MainPage.Height - 58 - 40 - 12 - 20);
            }
            try
            {
                // Starts at position 0 with indicators and transition animation off; ItemsSource
                // and Position are bound right after, so the model's values take over once a
                // BindingContext is set.
                _imageList = new CarouselViewControl
                {
                    Position = 0,
                    ShowIndicators = false,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Orientation = CarouselViewOrientation.Horizontal,
                    HeightRequest = ImageHeight,
                    IsSwipingEnabled = true,
                    AnimateTransition = false,
                    ItemTemplate = new DataTemplate(() =>
                    {

                        // Each item is a memory-cached image fitted inside the carousel height,
                        // showing the same placeholder while loading and on error.
                        var image1 = new CachedImage
                        {
                            Aspect = Aspect.AspectFit,
                            HorizontalOptions = LayoutOptions.Fill,
                            HeightRequest = ImageHeight,
                            ErrorPlaceholder = "defaultHouse.png",
                            DownsampleToViewSize = true,
                            CacheDuration = TimeSpan.FromMinutes(32),
                            CacheType = FFImageLoading.Cache.CacheType.Memory,
                            TransformPlaceholders=true,
                            LoadingPlaceholder = "defaultHouse.png",
                        };
                        image1.SetBinding(CachedImage.SourceProperty, (Banner m) => m.Image);
                        return image1;
                    }),
                };
                _imageList.SetBinding(CarouselViewControl.ItemsSourceProperty, (PhonoBrowserPageModel vm) => vm.CurrentList);
                // Position is bound to the model's CurrentAllPostion, the index across all
                // categories; the handler below derives the per-category counter from it.
                _imageList.SetBinding(CarouselViewControl.PositionProperty, (PhonoBrowserPageModel vm) => vm.CurrentAllPostion);
                _imageList.PositionSelected += _imageList_PositionSelected;

                _label = new Label { Text = "0", TextColor = Color.FromHex("#333333"), FontSize = 16, VerticalOptions = LayoutOptions.CenterAndExpand };
                _imageName = new Label { Margin = new Thickness(20, 5, 0, 5), Text = "ÎÔÊÒ", TextColor = Color.White, FontSize = 14, VerticalOptions = LayoutOptions.CenterAndExpand, HorizontalOptions = LayoutOptions.Start };
                _label.SetBinding(Label.TextProperty, (PhonoBrowserPageModel vm) => vm.CurrentPostion);
                _total = new Label { TextColor = Color.FromHex("#333333"), FontSize = 16, VerticalOptions = LayoutOptions.CenterAndExpand };
                _total.SetBinding(Label.TextProperty, (PhonoBrowserPageModel vm) => vm.Total);
                Grid bottomGride = new Grid
                {
                    BackgroundColor = Color.White,
                    VerticalOptions = LayoutOptions.End,
                    RowDefinitions = new RowDefinitionCollection
                    {
                        new RowDefinition{Height=58},
                    },
                };
                // Five equal star columns: the filter takes the first four and the counter the
                // last.
                for (int i = 0; i < 5; i++)
                {
                    bottomGride.ColumnDefinitions.Add(new ColumnDefinition
                    {
                        Width = new GridLength(1, GridUnitType.Star),
                    });
                }
                var Category = new PhotoFilterControl();
                Category.SetBinding(FenviVex.Control.PhotoFilterControl.ItemsSourceProperty, (PhonoBrowserPageModel vm) => vm.CategoryList);
                Category.SetBinding(FenviVex.Control.PhotoFilterControl.SelectCommandProperty, (PhonoBrowserPageModel vm) => vm.SelectedCommand);
                // Besides the bound SelectCommand, taps also run Category_ItemTapped, which moves
                // the carousel to the tapped category.
                Category.ItemTapped += Category_ItemTapped;
                // Left 0, right 4, top 0, bottom 1: spans columns 0 to 3 of the single row.
                bottomGride.Children.Add(Category, 0, 4, 0, 1);
                bottomGride.Children.Add(new StackLayout
                {
                    HeightRequest = 58,
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.Center,
                    Children = { _label, new Label { Text = "/", VerticalOptions = LayoutOptions.CenterAndExpand }, _total, }
                }, 4, 0);
                downLoadImg = new Image { HorizontalOptions = LayoutOptions.EndAndExpand, HeightRequest = 36, WidthRequest = 36, Margin = new Thickness(0, 5, 10, 5), Source = "downloadimg.png" };
                var tap = new TapGestureRecognizer();
                // The download icon has no handler of its own; tapping it runs whatever
                // DownloadImgCommand the model exposes.
                tap.SetBinding(TapGestureRecognizer.CommandProperty, (PhonoBrowserPageModel vm) => vm.DownloadImgCommand);
                downLoadImg.GestureRecognizers.Add(tap);
                var bottomImaglayout = new StackLayout
                {
                    VerticalOptions = LayoutOptions.EndAndExpand,
                    HeightRequest = 50,
                    BackgroundColor = Color.FromHex("#212121"),
                    Orientation = StackOrientation.Horizontal,
                    Children = { _imageName, downLoadImg }
                };
                // The absolute layout lets the 50-high name bar sit on top of the carousel instead
                // of below it.
                AbsoluteLayout CenterGride = new AbsoluteLayout
                {
                    WidthRequest = width,
                    HeightRequest = ImageHeight,
                    BackgroundColor = Color.Black,
                };
                CenterGride.Children.Add(_imageList, new Rectangle(0, 0, width, ImageHeight));
                // Placed at ImageHeight - 50, so it covers the bottom 50 units of the image area.
                CenterGride.Children.Add(bottomImaglayout, new Rectangle(0, ImageHeight - 50, width, 50));
                Content = new StackLayout
                {
                    Spacing=0,
                    Children = {
                    baseLayout,
                    CenterGride,
                     bottomGride,
                }
                };
            }
            catch (Exception)
            {
            }
        }

        void _imageList_PositionSelected(object sender, int e)
        {
            if (ViewModel == null)
            {
                return;
            }
            // The first selection after binding only sets the image name and clears isFirst,
            // leaving the counter, end flag and category unchanged.
            if (ViewModel.isFirst)
            {
                ViewModel.isFirst = false;
                if (ViewModel.listAllTpyes.Count > 0)
                {
                    _imageName.Text = ViewModel.listAllTpyes[ViewModel.CurrentAllPostion].ImgName;
                }
                return;
            }
            else
            {
                if (ViewModel.CurrentList.Count == 0)
                {
                    ViewModel.CurrentPostion = 0;
                }
                else
                {
                    // Walks categories from last to first and stops at the first i whose start,
                    // GetListsIndexCount(i - 1), is at or before the carousel position. E.g. with
                    // two categories, GetListsIndexCount(0) = 5 and Position = 7, i = 1 matches
                    // and the counter becomes 7 + 1 - 5 = 3. If none matches, i = 0 sets Position
                    // + 1.
                    for (int i = ViewModel.lists.Count - 1; i >= 0; i--)
                    {
                        if (i == 0)
                        {
                            ViewModel.CurrentPostion = _imageList.Position + 1;
                        }
                        else if (_imageList.Position >= ViewModel.GetListsIndexCount(i - 1))
                        {
                            ViewModel.CurrentPostion = _imageList.Position + 1 - ViewModel.GetListsIndexCount(i - 1);
                            break;
                        }
                    }
                }
            }
            // Landing on the last item twice in a row (the flag was set by the previous selection)
            // wraps the carousel back to the first item.
            if (_imageList.Position == ViewModel.GetListsCount() - 1 && ViewModel.IsEndPositon)
            {
                _imageList.Position = 0;
            }
            // Evaluated after any wrap above, so after resetting to 0 the flag is cleared unless
            // the list has a single item.
            if (_imageList.Position == ViewModel.GetListsCount() - 1)
            {
                ViewModel.IsEndPositon = true;
            }
            else
            {
                ViewModel.IsEndPositon = false;
            }
            if (ViewModel.listAllTpyes.Count > 0)
            {
                _imageName.Text = ViewModel.listAllTpyes[ViewModel.CurrentAllPostion].ImgName;
            }
            // Finds the first category whose GetListsIndexCount exceeds CurrentAllPostion. It
            // calls GetCurrentType only when that differs from CurrentTpye, passing false, unlike
            // the tap handler's true.
            for (int i = 0; i < ViewModel.lists.Count; i++)
            {
                if (ViewModel.CurrentAllPostion < ViewModel.GetListsIndexCount(i))
                {
                    if (i == ViewModel.CurrentTpye)
                    {
                        return;
                    }
                    else
                    {
                        ViewModel.GetCurrentType(i, false);
                        return;
                    }
                }
            }

        }

        void Category_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            if (ViewModel != null)
            {
                // The filter's items are expected to be PivotItemModel; Index selects the matching
                // entry in the model's lists.
                var model = e.Item as PivotItemModel;

                // Empty categories are ignored, so tapping one leaves the carousel and selection
                // where they are.
                if (ViewModel.lists[model.Index].Count == 0)
                {
                    return;
                }
                else
                {

                    ViewModel.GetCurrentType(model.Index, true);
                }
            }
        }
    }
}
