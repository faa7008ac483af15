/*
 * Builds a housing-listing screen in code. It has a custom header with a toggle between a
 * second-hand list and a rental list, a filter bar, a drop-down filter panel, a bottom sort sheet,
 * and floating back-to-top and sort buttons. Nearly all visible state lives on
 * HouseSourcePageModel and reaches the controls through bindings by property name: which list
 * shows, which panel is open, list contents, refresh flags and footer text. The page's handlers
 * mostly flip those flags or pass tapped items to model methods. Scrolling past the ninth row
 * shows the top button, and reaching the last row of a full page asks the model for the next page
 * of ten. While the page is showing, an "AddFllowUp" message refreshes whichever list is visible.
 */
using System;
using System.Linq;
using FenviVex.Common;
using FenviVex.Control;
using FenviVex.Control.HouseSourceCell;
using FenviVex.Models;
using FenviVex.Models.HouseSourceModel;
using FenviVex.PageModels.HouseSource;
using FenviVex.Pages.HouseSource.MoreControl;
using Xamarin.Forms;

namespace FenviVex.Pages.HouseSource
{
    public class HouseSourcePage : BaseContentPage
    {
        /// <summary>
        /// The as-cast yields null until a HouseSourcePageModel is set as BindingContext. Only
        /// OnDisappearing guards this with ?., so every other handler needs the model in place
        /// before the user can interact.
        /// </summary>
        public HouseSourcePageModel ViewModel => BindingContext as HouseSourcePageModel;
        /// <summary>
        /// Fields so the focus and text-change handlers can reach the custom price entries that
        /// Filter creates.
        /// </summary>
        private Entry highPrice,lowPrice;
        /// <summary>
        /// InitControl creates both result lists, SetBinding binds them, and the top-button,
        /// house-filter and appearing handlers scroll or page them. Which one shows is decided by
        /// the SecondHandVisible and RentalHouseVisible bindings.
        /// </summary>
        private ListView _secondHandHouse, _rentalHouse;
        /// <summary>
        /// Kept as a field so OnAppearing can make the header visible again each time the page
        /// returns.
        /// </summary>
        private Grid _navigation;
        /// <summary>
        /// Horizontal filter bar under the header. InitControl creates it, and its taps go to
        /// FilterSelect.
        /// </summary>
        private FilterControl _filterControl;
        /// <summary>
        /// _transparentBg dims the lists behind an open panel and closes every panel when tapped.
        /// _filterLayout holds the drop-down sections. Both are built in Filter and stacked above
        /// the lists in listGrid.
        /// </summary>
        private StackLayout _transparentBg, _filterLayout;
        public HouseSourcePage()
        {
            // CreateNavigation is not declared in this class. The header grid it returns receives
            // the search icon, toggle and add icon below.
            _navigation = CreateNavigation();
            _navigation.BackgroundColor = Color.FromHex("#ffa509");

            // Label bound to SecondHandCommand. The literal TextColor only shows until the
            // SecondLabelColor binding takes over from the model.
            var rightBut = new Label
            {
                BackgroundColor = Color.Transparent,
                Text = "二手房",
                FontSize = 16,
                TextColor = Color.FromHex("#ffa509"),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };
            rightBut.SetBinding(Label.TextColorProperty, new Binding("SecondLabelColor"));
            var SecondTap = new TapGestureRecognizer();
            SecondTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("SecondHandCommand"));
            // The background follows RentalHouseLabelColor, the same model property that drives
            // the rental label's text color.
            rightBut.SetBinding(BackgroundColorProperty, new Binding("RentalHouseLabelColor"));


            rightBut.GestureRecognizers.Add(SecondTap);

            // Label bound to RentalHouseCommand. Its white text is replaced by the
            // RentalHouseLabelColor binding once the context is set.
            var left = new Label
            {
                BackgroundColor = Color.Transparent,
                Text = "出租房",
                FontSize = 16,
                TextColor = Color.White,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };

            left.SetBinding(Label.TextColorProperty, new Binding("RentalHouseLabelColor"));

            var RentalTap = new TapGestureRecognizer();
            RentalTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("RentalHouseCommand"));

            left.GestureRecognizers.Add(RentalTap);
            //寻租切换
            var centerButtonCollection = new Grid
            {
                ColumnSpacing = 0,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                ColumnDefinitions =
                {
                    new ColumnDefinition {Width = GridLength.Auto},
                    new ColumnDefinition {Width = GridLength.Auto}
                }
            };
            // The two 70x30 halves draw the selected look from the LeftImage and RightImage
            // properties. A 1-unit margin on each outer edge lets the 142x32 background show as a
            // border around them.
            var switchLeft = new Image
            {
                HeightRequest = 30,
                WidthRequest = 70,
                Margin = new Thickness(1,1,0,1)
            };
            switchLeft.SetBinding(Image.SourceProperty, new Binding("LeftImage"));
            var switchRight = new Image
            {
                HeightRequest = 30,
                WidthRequest = 70,
                Margin = new Thickness(0,1,1,1)
            };
            switchRight.SetBinding(Image.SourceProperty, new Binding("RightImage"));
            //中间切换背景
            centerButtonCollection.Children.Add(new Image
            {
                WidthRequest = 142,
                HeightRequest = 32,
                Source = "topBg.png",
                Aspect = Aspect.Fill
            },0,2,0,1);
            // The background image goes in first and spans columns 0 to 2, so it sits beneath
            // everything. The images come next and the labels last, which puts each label's text
            // on top of its image.
            centerButtonCollection.Children.Add(switchLeft, 0, 0);
            centerButtonCollection.Children.Add(switchRight, 1, 0);
            // rightBut (second-hand command) lands in column 0 and left (rental command) in column
            // 1, the reverse of what their names suggest.
            centerButtonCollection.Children.Add(rightBut, 0, 0);
            centerButtonCollection.Children.Add(left, 1, 0);

            // All three header pieces share one grid cell. StartAndExpand and EndAndExpand push
            // the two icons to the edges, and the toggle stays centred between them.
            var searchIcon = new Image
            {
                IsVisible = true,
                WidthRequest = 22.0,
                HeightRequest = 22.0,
                Source = "searchHouse.png",
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Margin = new Thickness(15,0,0,0),
            };

            // A tap on the icon runs the model's GoSearchCommand.
            var searchGesture = new TapGestureRecognizer();
            searchGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("GoSearchCommand", BindingMode.TwoWay));

            searchIcon.GestureRecognizers.Add(searchGesture);

            var addNewHouse = new Image
            {
                IsVisible = true,
                WidthRequest = 22.0,
                HeightRequest = 22.0,
                Source = "topAdd.png",
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Margin = new Thickness(0, 0,15, 0),
            };

            var addNewGesture = new TapGestureRecognizer();
            // A tap on the add icon runs the model's AddNewHouseCommand.
            addNewGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("AddNewHouseCommand"));

            addNewHouse.GestureRecognizers.Add(addNewGesture);


            // On iOS the controls go into row 1 of the header grid and elsewhere into row 0.
            // Column 1 is used on both platforms.
            if (Device.RuntimePlatform == Device.iOS)
            {
                _navigation.Children.Add(searchIcon, 1, 1);
                _navigation.Children.Add(centerButtonCollection, 1, 1);
                _navigation.Children.Add(addNewHouse, 1, 1);
            }
            else
            { 
                _navigation.Children.Add(searchIcon, 1, 0);
                _navigation.Children.Add(centerButtonCollection, 1, 0);
                _navigation.Children.Add(addNewHouse, 1, 0);
            }

            // Hides the platform navigation bar so the custom header is the only bar shown.
            NavigationPage.SetHasNavigationBar(this, false);

            // Order matters. InitControl creates _filterControl and both lists, which SetBinding
            // then binds. Filter creates _transparentBg and _filterLayout, which listGrid adds
            // further down. Any other order would use fields that are still null.
            InitControl();
            SetBinding();
            Filter();
            // A single-cell overlay grid. Later children draw above earlier ones: the lists first,
            // then the empty message, the dim layer, the two floating buttons, and the filter
            // panel on top.
            var listGrid = new Grid()
            {
                VerticalOptions = LayoutOptions.FillAndExpand,

            };
            // Empty-result message centred over the lists, shown while the model's TipVisible is
            // true.
            var msgLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.Center,
                Children =
                {
                   new Image
                   {
                       HeightRequest = 182,
                       WidthRequest = 205,
                       Source = "houseNull.png",
                       Aspect = Aspect.AspectFit
                   },
                   new Label
                   {
                       VerticalTextAlignment = TextAlignment.Center,
                       HorizontalTextAlignment = TextAlignment.Center,
                       FontSize = 14,
                       Text = "暂无可查询房源!",
                       TextColor = Color.FromHex("#afafaf"),
                       Margin = new Thickness(0,30,0,0)
                   }
                }
            };
            msgLayout.SetBinding(IsVisibleProperty, "TipVisible");

            // The bottom margin is 76 and the sort button below uses 20. With both buttons 41
            // high, 20 + 41 = 61, which leaves a 15-unit gap between them.
            var returnTop = new Image
            {
                WidthRequest = 41,
                HeightRequest = 41,
                Source = "top.png",
                VerticalOptions = LayoutOptions.EndAndExpand,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Margin = new Thickness(0,0,17,76)
            };
            returnTop.SetBinding(IsVisibleProperty, "TopVisible");
            // The tap is handled in code rather than by a command because it has to call ScrollTo
            // on the list views.
            var top = new TapGestureRecognizer();
            top.Tapped += TopGesture_Tapped;
            returnTop.GestureRecognizers.Add(top);

            // The sort button opens the sort sheet through SortGesture_Tapped.
            var sort = new Image
            {
                WidthRequest = 41,
                HeightRequest = 41,
                Source = "sort.png",
                VerticalOptions = LayoutOptions.EndAndExpand,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Margin = new Thickness(0, 0, 17, 20)
            };
            var sortTap = new TapGestureRecognizer();
            sortTap.Tapped += SortGesture_Tapped;
            sort.GestureRecognizers.Add(sortTap);

            #region Sort

            // A 230-high sort sheet anchored to the bottom. Its rows come from SortList and its
            // visibility from SortListVisible.
            var sortCollection = UIFactory.BuildListView();
            sortCollection.HeightRequest = 230;
            sortCollection.BackgroundColor = Color.White;
            sortCollection.ItemTemplate = new DataTemplate(typeof(SortFilterCell));
            sortCollection.IsPullToRefreshEnabled = false;
            sortCollection.VerticalOptions = LayoutOptions.EndAndExpand;
            sortCollection.SetBinding(ItemsView<Cell>.ItemsSourceProperty, "SortList");
            sortCollection.SetBinding(IsVisibleProperty, "SortListVisible");
            sortCollection.ItemTapped += SortList_ItemTapped;
            #endregion

            // Both lists share one vertical stack. Only the one whose visibility flag is true
            // takes space, so it fills the cell.
            listGrid.Children.Add(new StackLayout
            {
                Spacing = 0,
                Children =
                {
                    _secondHandHouse,
                    _rentalHouse
                }
            }, 0, 0);
            listGrid.Children.Add(msgLayout, 0,0);
            listGrid.Children.Add(_transparentBg, 0, 0);
            listGrid.Children.Add(returnTop, 0, 0);
            listGrid.Children.Add(sort, 0, 0);
            listGrid.Children.Add(_filterLayout, 0, 0);
            // The outer grid places sortCollection over listGrid, so the sort sheet draws above
            // the dim layer and the filter panel.
            var gridCollection = new Grid
            {
                 VerticalOptions = LayoutOptions.FillAndExpand,

            };

            gridCollection.Children.Add(listGrid, 0,0);

            gridCollection.Children.Add(sortCollection, 0,0);

            // From top to bottom: custom header, filter bar, separator line, then the overlay grid
            // that fills the remaining height.
            Content = new StackLayout
            {
                Spacing = 0,
                Children =
                {
                    _navigation,
                    _filterControl,
                    UIFactory.CreateHorLine(),
                    gridCollection
                }
            };
        }

        /// <summary>
        /// Closes the sheet and dim layer before sorting. An item that is not a MoreFilter reaches
        /// Sort as null.
        /// </summary>
        private void SortList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ViewModel.TransparentBgVisible = false;
            ViewModel.SortListVisible = false;
            var obj = e.Item as MoreFilter;
            ViewModel.Sort(obj);

        }

        /// <summary>
        /// Opens the sort sheet with the dim layer and clears the filter panel and each filter
        /// section flag, so only one overlay is open at a time.
        /// </summary>
        private void SortGesture_Tapped(object sender, EventArgs e)
        {
            ViewModel.SortListVisible = true;
            ViewModel.TransparentBgVisible = true;
            ViewModel.FilterIsVisible = false;
            ViewModel.HouseFilterVisible = false;
            ViewModel.BusinessFilterVisible = false;
            ViewModel.PriceFilterVisible = false;
            ViewModel.MoreFilterVisible = false;
        }

        /// <summary>
        /// Jumps the visible list to its first row without animation. On an empty list nothing
        /// scrolls, but the analytics event is still recorded and the button is still hidden.
        /// </summary>
        private void TopGesture_Tapped(object sender, EventArgs e)
        {
            if (ViewModel.SecondHandVisible)
            {
                if (ViewModel.SecondHandHouseList.Count > 0)
                {
                    var first = ViewModel.SecondHandHouseList[0];

                    _secondHandHouse.ScrollTo(first, ScrollToPosition.Start, false);
                }
                AnalyticsService.TrackEvent("房源二手房-顶部图标", null);
            }
            else
            {
                if (ViewModel.RentalHouseList.Count > 0)
                {
                    var first = ViewModel.RentalHouseList[0];

                    _rentalHouse.ScrollTo(first, ScrollToPosition.Start, false);
                }
                AnalyticsService.TrackEvent("房源出租房-顶部图标", null);
            }
            ViewModel.TopVisible = false;
        }

        /// <summary>
        /// Pull-to-refresh for each list binds IsRefreshing and RefreshCommand to the model. The
        /// model's commands run the refresh and its flags end the spinner.
        /// </summary>
        private void SetBinding()
        {
            _secondHandHouse.SetBinding(ItemsView<Cell>.ItemsSourceProperty, "SecondHandHouseList");
            _secondHandHouse.SetBinding(IsVisibleProperty, "SecondHandVisible");
            _secondHandHouse.SetBinding(ListView.IsRefreshingProperty, "SecondRefresh");
            _secondHandHouse.SetBinding(ListView.RefreshCommandProperty, "SecondCommand");


            // Same binding set as the second-hand list but with the rental property names. The
            // explicit Binding objects behave the same as the string paths above.
            _rentalHouse.SetBinding(ItemsView<Cell>.ItemsSourceProperty, "RentalHouseList");
            _rentalHouse.SetBinding(IsVisibleProperty, new Binding("RentalHouseVisible"));
            _rentalHouse.SetBinding(ListView.IsRefreshingProperty,
                new Binding("RentalHouseRefresh"));
            _rentalHouse.SetBinding(ListView.RefreshCommandProperty, "RentalCommand");

            // The filter bar's entries come from the model's FilterList.
            _filterControl.SetBinding(FilterControl.ItemsSourceProperty,"FilterList");
        }

        /// <summary>
        /// Both lists come from the shared BuildListView with a SetFotter footer. They differ only
        /// in cell template and handlers. This must run before SetBinding and before the
        /// constructor composes the layout.
        /// </summary>
        private void InitControl()
        {
            _filterControl = new FilterControl();
            _filterControl.ItemTapped += _filterControl_ItemTapped;

            _secondHandHouse = UIFactory.BuildListView();
            _secondHandHouse.Footer = UIFactory.SetFotter();
            _secondHandHouse.ItemTapped += _secondHandHouse_ItemTapped;
            _secondHandHouse.ItemAppearing += _secondHandHouse_ItemAppearing;
            _secondHandHouse.ItemTemplate = new DataTemplate(typeof(SecondHouseCell));

            _rentalHouse = UIFactory.BuildListView();
            _rentalHouse.Footer = UIFactory.SetFotter();
            _rentalHouse.ItemTapped += _rentalHouse_ItemTapped;
            _rentalHouse.ItemAppearing += _rentalHouse_ItemAppearing;
            _rentalHouse.ItemTemplate = new DataTemplate(typeof(RentHouseCell));
        }

        /// <summary>
        /// Runs for each rental row that scrolls into view. A row index above 8 (the tenth row or
        /// later) shows the top button, and earlier rows hide it. IndexOf returns -1 for a row not
        /// in the list, which also hides it. The result is copied to CurrentRentTopVisible.
        /// </summary>
        private async void _rentalHouse_ItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            var model = e.Item as SecondHandHouse;
            var index = ViewModel.RentalHouseList.IndexOf(model);
            if (index > 8)
            {
                if (!ViewModel.TopVisible)
                {
                    ViewModel.TopVisible = true;
                }
            }
            else
            {
                ViewModel.TopVisible = false;
            }
            ViewModel.CurrentRentTopVisible = ViewModel.TopVisible;
            // The last row is recognised by RealtyID. A loaded count that is a multiple of ten
            // means a full page arrived and more may exist, so the next page number is Count / 10.
            // For example, 20 rows requests page 2. Otherwise the footer shows the end-of-list
            // text.
            if (model.RealtyID == ViewModel.RentalHouseList.LastOrDefault().RealtyID)
            {
                if (ViewModel.RentalHouseList.Count > 0 && ViewModel.RentalHouseList.Count % 10 == 0)
                {
                    var i = ViewModel.RentalHouseList.Count / 10;
                    // This call is awaited, so the handler resumes only after the model's
                    // GetRentalHouse completes.
                    await ViewModel.GetRentalHouse(i, false, false);
                }
                else
                {
                    ViewModel.IsFooterShow = true;
                    ViewModel.FooterLabel = "没有更多了";
                }
            }
        }

        /// <summary>
        /// Mirrors the rental handler for the second-hand list. The top-button state is stored in
        /// CurrentBuyTopVisible instead.
        /// </summary>
        private void _secondHandHouse_ItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            var model = e.Item as SecondHandHouse;
            var index = ViewModel.SecondHandHouseList.IndexOf(model);
            if (index > 8)
            {
                if (!ViewModel.TopVisible)
                {
                    ViewModel.TopVisible = true;
                }
            }
            else
            {
                ViewModel.TopVisible = false;
            }
            ViewModel.CurrentBuyTopVisible = ViewModel.TopVisible;
            if (model.RealtyID == ViewModel.SecondHandHouseList.LastOrDefault().RealtyID)
            {
                if (ViewModel.SecondHandHouseList.Count > 0 && ViewModel.SecondHandHouseList.Count % 10 == 0)
                {
                    var i = ViewModel.SecondHandHouseList.Count / 10;
                    // This call is not awaited, so the handler returns while the next page is
                    // still loading. For example, 30 loaded rows requests page 3.
                    ViewModel.GetSecondHouseSource(i, false, false);
                }
                else
                {
                    ViewModel.IsFooterShow = true;
                    ViewModel.FooterLabel = "没有更多了";
                }
            }
        }

        /// <summary>
        /// Builds the dim layer and the drop-down filter panel. The panel stacks a house-type list,
        /// business-circle and area lists side by side, a price list with a custom range row, and a
        /// more-filters section. Each section's visibility is bound to its own model flag, so the
        /// model decides which shows. The panel's height comes from FilterLayoutHeight.
        /// </summary>
        private void Filter()
        {
            _transparentBg = new StackLayout()
            {
                Opacity = .5,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.FromHex("#333333")
            };
            // Tapping outside an open panel hits the dim layer, and Gesture_Tapped closes every
            // overlay.
            var tap = new TapGestureRecognizer();
            tap.Tapped += Gesture_Tapped;
            _transparentBg.GestureRecognizers.Add(tap);
            _transparentBg.SetBinding(IsVisibleProperty, new Binding("TransparentBgVisible"));
            _filterLayout = new StackLayout()
            {
                VerticalOptions = LayoutOptions.Start,
                Spacing = 0,
                BackgroundColor = Color.White,
                IsVisible =  true,
            };
            _filterLayout.SetBinding(VisualElement.HeightRequestProperty, new Binding("FilterLayoutHeight"));
            _filterLayout.SetBinding(IsVisibleProperty, new Binding("FilterIsVisible"));
            // House-type options come from HouseFilterList. A tap scrolls the list to the top and
            // applies the filter through HouseFilter_ItemTapped.
            var _houseFilter = UIFactory.BuildListView();
            _houseFilter.IsPullToRefreshEnabled = false;
            _houseFilter.VerticalOptions = LayoutOptions.Start;
            _houseFilter.ItemTemplate = new DataTemplate(typeof(FilterCell));
            _houseFilter.SetBinding(ItemsView<Cell>.ItemsSourceProperty, new Binding("HouseFilterList"));
            _houseFilter.SetBinding(IsVisibleProperty, new Binding("HouseFilterVisible"));
            _houseFilter.ItemTapped += HouseFilter_ItemTapped;


            _filterLayout.Children.Add(_houseFilter);
            // Built directly with RecycleElement caching and no separators rather than through
            // BuildListView. The initializer's pull-to-refresh setting is overridden to false on
            // the next line.
            var _sqFilter = new ListView(ListViewCachingStrategy.RecycleElement)
            {
                HasUnevenRows = false,
                IsPullToRefreshEnabled = true,
                SeparatorVisibility = SeparatorVisibility.None,
                SeparatorColor = Color.Transparent
            };
            _sqFilter.IsPullToRefreshEnabled = false;
            _sqFilter.VerticalOptions = LayoutOptions.Start;
            _sqFilter.ItemTemplate = new DataTemplate(typeof(FilterCell));
            _sqFilter.SetBinding(ItemsView<Cell>.ItemsSourceProperty, new Binding("BusinessFilterList"));
            _sqFilter.SetBinding(IsVisibleProperty, new Binding("BusinessFilterVisible"));
            _sqFilter.ItemTapped += SQFilter_ItemTapped;

            var _areaFilter = UIFactory.BuildListView();
            _areaFilter.IsPullToRefreshEnabled = false;
            _areaFilter.VerticalOptions = LayoutOptions.Start;
            _areaFilter.ItemTemplate = new DataTemplate(typeof(FilterCell));
            _areaFilter.SetBinding(ItemsView<Cell>.ItemsSourceProperty, new Binding("AreaFilterList"));
            // The area list binds to BusinessFilterVisible, the same flag as the business-circle
            // list and their shared row, so both columns show and hide together.
            _areaFilter.SetBinding(IsVisibleProperty, new Binding("BusinessFilterVisible"));
            _areaFilter.ItemTapped += AreaFilter_ItemTapped;

            var filterCollection = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children = { _sqFilter, _areaFilter }
            };
            filterCollection.SetBinding(IsVisibleProperty, "BusinessFilterVisible");
            _filterLayout.Children.Add(filterCollection);

            // Price options come from PriceFilterList. PriceHeight sets the list height so the
            // 55-high custom row sits directly below it.
            var _priceFilter = UIFactory.BuildListView();
            _priceFilter.IsPullToRefreshEnabled = false;
            _priceFilter.VerticalOptions = LayoutOptions.Start;
            _priceFilter.ItemTemplate = new DataTemplate(typeof(PriceFilterCell));
            _priceFilter.SetBinding(ItemsView<Cell>.ItemsSourceProperty, new Binding("PriceFilterList"));
            _priceFilter.SetBinding(VisualElement.HeightRequestProperty, new Binding("PriceHeight"));
            _priceFilter.ItemTapped += PriceFilter_ItemTapped;

            var customerPrice = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.FromHex("#eeeeee"),
                Spacing = 0,
                Padding = new Thickness(15, 0, 15, 0),
                Orientation = StackOrientation.Horizontal,
                HeightRequest = 55
            };

            customerPrice.Children.Add(new Label
            {
                Text = "自定义",
                FontSize = 14,
                LineBreakMode = LineBreakMode.NoWrap,
                TextColor = Color.FromHex("#333333"),
                VerticalOptions = LayoutOptions.CenterAndExpand,
            });
            // A numeric entry for the lower bound, two-way bound to LowPrice. Focus changes tell
            // the model when the keyboard is up, and each edit goes to the shared PriceTextChange
            // helper with the model and this entry.
            lowPrice = new Entry
            {
                Keyboard = Keyboard.Numeric,
                FontSize = 12,
                Placeholder = "最低",
                PlaceholderColor = Color.FromHex("#afafaf"),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(14, 0, 20, 0)
            };
            lowPrice.SetBinding(Entry.TextProperty, "LowPrice");
            lowPrice.Focused += LowPrice_Focused;
            lowPrice.Unfocused += LowPrice_Unfocused;
            lowPrice.TextChanged += (sender, e) => EventArgsUtils.PriceTextChange(ViewModel,lowPrice, e);
            customerPrice.Children.Add(lowPrice);

            // Upper-bound entry, wired the same way as the lower one but bound to HighPrice.
            highPrice = new Entry
            {
                Keyboard = Keyboard.Numeric,
                FontSize = 12,
                Placeholder = "最高",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                PlaceholderColor = Color.FromHex("#afafaf"),
                VerticalOptions = LayoutOptions.CenterAndExpand,
            };
            highPrice.SetBinding(Entry.TextProperty, "HighPrice");
            highPrice.Focused += HighPrice_Focused;
            highPrice.Unfocused += HighPrice_Unfocused;
            highPrice.TextChanged += (sender, e) => EventArgsUtils.PriceTextChange(ViewModel,highPrice, e);

            var unit = new Label
            {
                FontSize = 14,
                TextColor = Color.FromHex("#333333"),
                Text = "元",
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Margin = new Thickness(15, 0, 20, 0),
            };
            // The literal unit text only shows until the model's Unit value arrives through the
            // binding.
            unit.SetBinding(Label.TextProperty, "Unit");
            customerPrice.Children.Add(highPrice);
            customerPrice.Children.Add(unit);

            var customerPriceSetting = new StackLayout
            {
                HeightRequest = 32,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions =  LayoutOptions.FillAndExpand,
                BackgroundColor = Color.FromHex("#ffa509"),
                Children =
                {
                    new Label
                    {
                        Text = "确认",
                        TextColor = Color.White,
                        FontSize = 12,
                        VerticalOptions = LayoutOptions.CenterAndExpand,
                        HorizontalOptions = LayoutOptions.CenterAndExpand,
                    }
                }
            };
            // The confirm block runs CustomePriceCommand. The typed bounds have already reached
            // the model through the LowPrice and HighPrice bindings.
            var customerFilterTap = new TapGestureRecognizer();
            customerFilterTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("CustomePriceCommand"));
            customerPriceSetting.GestureRecognizers.Add(customerFilterTap);
            customerPrice.Children.Add(customerPriceSetting);

            // The price options and the custom row show and hide together under
            // PriceFilterVisible.
            var _priceStack = new StackLayout()
            {
                Spacing = 0,
                Children =
                {
                    _priceFilter,
                    customerPrice
                }
            };
            _priceStack.SetBinding(IsVisibleProperty, "PriceFilterVisible");
            _filterLayout.Children.Add(_priceStack);

            #region more filter
            // The more-filters section holds four group views for second-hand listings and four
            // for rentals, each with its own visibility flag. The parent stacks switch the whole
            // set by listing type.
            var zz = SecondFilterView.SecondZZView();
            var sp = SecondFilterView.SecondSPView();
            var bs = SecondFilterView.SecondBSView();
            var writing = SecondFilterView.SecondWritingView();

            zz.SetBinding(IsVisibleProperty, new Binding("ZZFilterVisible"));
            sp.SetBinding(IsVisibleProperty, new Binding("SPFilterVisible"));
            bs.SetBinding(IsVisibleProperty, new Binding("BSFilterVisible"));
            writing.SetBinding(IsVisibleProperty, new Binding("WriteFilterVisible"));


            var rentalZz = RentalFilterView.RentalZZView();
            var rentalSp = RentalFilterView.RentalSPView();
            var rentalBs = RentalFilterView.RentalBSView();
            var rentalWriting = RentalFilterView.RentalWritingView();

            rentalZz.SetBinding(IsVisibleProperty, new Binding("RentalZZFilterVisible"));
            rentalSp.SetBinding(IsVisibleProperty, new Binding("RentalSPFilterVisible"));
            rentalBs.SetBinding(IsVisibleProperty, new Binding("RentalBSFilterVisible"));
            rentalWriting.SetBinding(IsVisibleProperty, new Binding("RentalWriteFilterVisible"));

            // The bottom bar has an auto-height row 0 for a separator spanning all three columns.
            // Row 1 is 48 high, with reset in column 0, a vertical line in the auto-width column
            // 1, and confirm in column 2. The two star columns split the leftover width evenly.
            Grid bottomButtonCollection = new Grid
            {
                RowSpacing = 0,
                BackgroundColor = Color.White,
                VerticalOptions = LayoutOptions.EndAndExpand,
                ColumnDefinitions =
                {
                    new ColumnDefinition(){ Width = new GridLength(1,GridUnitType.Star)},
                    new ColumnDefinition{Width = GridLength.Auto},
                    new ColumnDefinition(){ Width = new GridLength(1,GridUnitType.Star)}
                },
                RowDefinitions =
                {
                    new RowDefinition(){Height = GridLength.Auto},
                    new RowDefinition{Height = 48}
                }
            };
            bottomButtonCollection.Children.Add(UIFactory.CreateHorLine(), 0, 3, 0, 1);
            //重置按钮
            var resetButton = new Label
            {
                Text = "重置",
                FontSize = 18,
                TextColor = Color.FromHex("#333333"),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            //确认按钮
            var confirLable = new Label
            {
                Text = "确认",
                FontSize = 18,
                TextColor = Color.FromHex("#333333"),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            // Transparent BoxViews fill the reset and confirm cells above the labels, so a tap
            // anywhere in either half reaches the command, not only a tap on the text.
            var restContainer = new BoxView
            {
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.Fill,
                BackgroundColor = Color.Transparent
            };
            var confirContainer = new BoxView
            {
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.Fill,
                BackgroundColor = Color.Transparent
            };

            var restTap = new TapGestureRecognizer();
            restTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("ResetCommand"));
            restContainer.GestureRecognizers.Add(restTap);

            var okTap = new TapGestureRecognizer();
            okTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("OKCommand"));
            confirContainer.GestureRecognizers.Add(okTap);

            bottomButtonCollection.Children.Add(resetButton,0,1);
            bottomButtonCollection.Children.Add(restContainer,0,1);
            bottomButtonCollection.Children.Add(UIFactory.CreateVertLine(),1,1);
            bottomButtonCollection.Children.Add(confirLable,2,1);
            bottomButtonCollection.Children.Add(confirContainer,2,1);
            var stackSecond = new StackLayout
            {
                Children =
                {
                   zz,sp,bs,writing
                }
            };
            // Shown only while the model's SecondMoreFilterVisible is true.
            stackSecond.SetBinding(IsVisibleProperty, "SecondMoreFilterVisible");

            var stackRental = new StackLayout
            {
                BackgroundColor = Color.Red,
                Children =
                {
                   rentalZz,rentalSp,rentalBs,rentalWriting
                }
            };
            // Shown only while the model's RentalMoreFilterVisible is true.
            stackRental.SetBinding(IsVisibleProperty, "RentalMoreFilterVisible");

            // The group views scroll inside this view while the reset and confirm bar stays pinned
            // beneath them in the outer stack.
            var contain = new ScrollView
            {
                Content = new StackLayout
                {
                    Children =
                {
                   stackSecond,stackRental
                }
                }
            };

            var stack = new StackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Children =
                {
                    contain,bottomButtonCollection
                }

            };
            // MoreFilterVisible shows or hides the entire more-filters section, including its
            // button bar.
            stack.SetBinding(IsVisibleProperty, "MoreFilterVisible");
            _filterLayout.Children.Add(stack);
            #endregion
        }

        /// <summary>
        /// Sends a high-price edit to the shared helper, the same call the lambda attached in
        /// Filter makes.
        /// </summary>
        private void HightPrice_TextChange(object sender, TextChangedEventArgs e)
        {
            EventArgsUtils.PriceTextChange(ViewModel, highPrice, e);

        }

        /// <summary>
        /// Sends a low-price edit to the shared helper, the same call the lambda attached in Filter
        /// makes.
        /// </summary>
        private void LowPrice_TextChange(object sender, TextChangedEventArgs e)
        {
            EventArgsUtils.PriceTextChange(ViewModel, lowPrice, e);

        }

        /// <summary>
        /// When the entry loses focus, the model is told the keyboard is gone.
        /// </summary>
        private void HighPrice_Unfocused(object sender, FocusEventArgs e)
        {
            ViewModel.KeyBoardHidden();
        }

        /// <summary>
        /// When the entry gains focus, the model is told the keyboard is up and input is in
        /// progress.
        /// </summary>
        private void HighPrice_Focused(object sender, FocusEventArgs e)
        {
            ViewModel.KeyBordInputting();
        }

        private void LowPrice_Unfocused(object sender, FocusEventArgs e)
        {
            ViewModel.KeyBoardHidden();

        }

        private void LowPrice_Focused(object sender, FocusEventArgs e)
        {
            ViewModel.KeyBordInputting();
        }

        /// <summary>
        /// Passes the tapped area as a PivotItemModel. Any other item type becomes null.
        /// </summary>
        private void AreaFilter_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var item = e.Item as PivotItemModel;
            ViewModel.AreaCircleFilter(item);
        }
        /// <summary>
        /// Closes the dim layer, sort sheet, filter panel and every section flag in one step.
        /// </summary>
        private void Gesture_Tapped(object sender, EventArgs e)
        {
            ViewModel.FilterIsVisible = false;
            ViewModel.TransparentBgVisible = false;
            ViewModel.SortListVisible = false;
            ViewModel.HouseFilterVisible = false;
            ViewModel.BusinessFilterVisible = false;
            ViewModel.PriceFilterVisible = false;
            ViewModel.MoreFilterVisible = false;
        }
        /// <summary>
        /// Passes the tapped price option to the model's PriceFilter.
        /// </summary>
        private void PriceFilter_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var item = e.Item as PivotItemModel;
            ViewModel.PriceFilter(item);
        }

        /// <summary>
        /// Passes the tapped business-circle option to the model's BusinessCircleFilter.
        /// </summary>
        private void SQFilter_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var item = e.Item as PivotItemModel;
            ViewModel.BusinessCircleFilter(item);
        }

        /// <summary>
        /// Scrolls the visible list back to its first row with animation and hides the top button,
        /// then applies the house-type filter. An empty list skips the scroll but still filters.
        /// </summary>
        private void HouseFilter_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            if (ViewModel.SecondHandVisible)
            {
                if (ViewModel.SecondHandHouseList.Count > 0)
                {
                    var first = ViewModel.SecondHandHouseList[0];

                    _secondHandHouse.ScrollTo(first, ScrollToPosition.Start, true);
                }
            }
            else
            {
                if (ViewModel.RentalHouseList.Count > 0)
                {
                    var first = ViewModel.RentalHouseList[0];

                    _rentalHouse.ScrollTo(first, ScrollToPosition.Start, true);
                }
            }
            ViewModel.TopVisible = false;
            var item = e.Item as PivotItemModel;
            ViewModel.HouseTypeFilter(item);
        }


        /// <summary>
        /// Sends the raw tapped item to the model to open the rental detail.
        /// </summary>
        private void _rentalHouse_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ViewModel.GoRentalDetail(e.Item);
        }

        /// <summary>
        /// Passes the tapped filter-bar entry to FilterSelect, which decides which panel section
        /// opens.
        /// </summary>
        private void _filterControl_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var item = e.Item as PivotItemModel;
            ViewModel.FilterSelect(item);
        }

        /// <summary>
        /// Sends the raw tapped item to the model to open the second-hand detail.
        /// </summary>
        private void _secondHandHouse_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ViewModel.GoSecondDetail(e.Item);
        }

        /// <summary>
        /// Subscribes each time the page appears, and OnDisappearing removes the subscription. This
        /// pairing keeps at most one active subscription for this page.
        /// </summary>
        protected override void OnAppearing()
        {
            _navigation.IsVisible = true;
            MessagingCenter.Subscribe<string>(this, "AddFllowUp", GetPageList);
        }

        /// <summary>
        /// Lets the model release its resources, with a null check in case no context was set, then
        /// stops listening for the message.
        /// </summary>
        protected override void OnDisappearing()
        {
            ViewModel?.Close();
            MessagingCenter.Unsubscribe<string>(this, "AddFllowUp");
        }

        /// <summary>
        /// The message payload is ignored. Only the currently visible list is refreshed.
        /// </summary>
        private void GetPageList(string obj)
        {
            if (ViewModel.SecondHandVisible)
            {
                ViewModel.SecondHouseRefresh();
            }
            else
            {
                ViewModel.RentalRefresh();
            }
        }

        /// <summary>
        /// Builds a 14-size dark grey section label with 15-unit left and top margins and a 4-unit
        /// bottom margin.
        /// </summary>
        public Label CreateLabel(string text)
        {

            Label lab = new Label
            {
                FontSize = 14,
                TextColor = Color.FromHex("#333333"),
                Text = text,
                Margin = new Thickness(15, 15, 0, 4)
            };
            return lab;
        }
    }
}
