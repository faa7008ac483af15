/*
 * Builds a house-listing search results screen entirely in code: a custom orange navigation bar, a
 * filter tab strip, an optional build-type strip, and a single-cell grid that layers two result
 * lists, an empty-result tip, a dimming background, floating top and sort buttons, the drop-down
 * filter panel and a bottom sort list. Almost all state lives in the
 * SearchHouseSourceResultPageModel held in BindingContext. Event handlers here only flip its
 * visibility flags or call its methods, and bindings by property name redraw the views. The
 * constructor must run SetCoustomNavBar, InitControl, SetBinding and Filter before building the
 * grids, because the grids place fields those methods create. Scrolling drives paging: when the
 * last row of a list appears and the list holds a whole multiple of 10 rows, the next page is
 * requested.
 */
using FreshMvvm;
using FenviVex.PageModels.HouseSource.SearchHouseSource;
using FenviVex.Common;
using FenviVex.Control;
using FenviVex.Control.HouseSourceCell;
using FenviVex.Models;
using FenviVex.Models.HouseSourceModel;
using FenviVex.Services;
using System;
using System.Linq;
using Xamarin.Forms;

namespace FenviVex.Pages.HouseSource.SearchHouseSource
{
    public class SearchHouseSourceResultPage : BaseContentPage
    {
        /// <summary>
        /// Custom price range inputs, kept as fields so their TextChanged lambdas can pass the
        /// exact entry to EventArgsUtils.PriceTextChange.
        /// </summary>
        private Entry highPrice, lowPrice;
        /// <summary>
        /// Both lists sit in one vertical StackLayout; the SecondHandVisible and RentalHouseVisible
        /// bindings decide which one shows, and TopGesture_Tapped needs both references to scroll
        /// them.
        /// </summary>
        private ListView _secondHandHouse, _rentalHouse;
        /// <summary>
        /// Kept as a field so OnAppearing can set it visible again.
        /// </summary>
        private StackLayout _navigation;
        /// <summary>
        /// Tab strip above the results; its taps go to the view model's FilterSelect.
        /// </summary>
        private FilterControl _filterControl;

        //筛选框
        private StackLayout _transparentBg, _filterLayout;

        /// <summary>
        /// Evaluates to null until BindingContext holds a SearchHouseSourceResultPageModel. The
        /// nameof(_selfViewModel.X) uses in the constructor only produce property-name strings at
        /// compile time, so they work before any BindingContext exists.
        /// </summary>
        public SearchHouseSourceResultPageModel _selfViewModel => BindingContext as SearchHouseSourceResultPageModel;


        public SearchHouseSourceResultPage()
        {
            // The platform bar is hidden because SetCoustomNavBar supplies its own back button and
            // search box.
            NavigationPage.SetHasNavigationBar(this, false);

            _navigation = SetCoustomNavBar();
            // Creates _filterControl and both result lists; SetBinding on the next line
            // dereferences them, so this call must come first.
            InitControl();
            SetBinding();
            // Creates _transparentBg and _filterLayout, which the grid below places; running it
            // after the grid would insert null children.
            Filter();
            // Every child is placed in row 0, column 0, so they overlap and draw in add order:
            // lists, empty tip, dim background, top button, sort button, and the filter panel last
            // so it sits above the dim layer.
            var grid = new Grid()
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                ColumnSpacing = 0,
                RowSpacing = 0,
                Children = {
                        { new StackLayout{Spacing=0,Children={ _secondHandHouse,_rentalHouse}},0,0 },
                        {new StackLayout{IsVisible=false,VerticalOptions=LayoutOptions.CenterAndExpand,HorizontalOptions=LayoutOptions.Center,
            Children={new Image{HeightRequest=182,WidthRequest=205,Source ="houseNull.png",Aspect=Aspect.AspectFit},
                          new Label{VerticalTextAlignment=TextAlignment.Center,HorizontalTextAlignment=TextAlignment.Center,FontSize=14,Text="暂无可查询房源!",TextColor=Color.FromHex( "#afafaf"),Margin=new Thickness(0,30,0,0)}}}.SetBinding(IsVisibleProperty,nameof(_selfViewModel.TipVisible)),0,0},
                     { _transparentBg,0,0},

                         {new Image{WidthRequest=50,HeightRequest=50,Margin=new Thickness(0,0,15,90), Source="top.png",VerticalOptions=LayoutOptions.EndAndExpand,HorizontalOptions=LayoutOptions.EndAndExpand,
                             }.SetBinding(IsVisibleProperty,nameof(_selfViewModel.TopVisible)) .SetGesture_Tapped(TopGesture_Tapped),0,0 },

                           {new Image{WidthRequest=50,HeightRequest=50,Margin=new Thickness(0,0,15,20), Source="sort.png",VerticalOptions=LayoutOptions.EndAndExpand,HorizontalOptions=LayoutOptions.EndAndExpand,
                                   
                             }.SetBinding(IsVisibleProperty,nameof(_selfViewModel.SortImgIsVisible)).SetGesture_Tapped(SortGesture_Tapped),0,0 },
                             { _filterLayout,0,0},


                    }
            };

            // Added to the outer grid after the inner one, so the sort list draws over the dim
            // background; EndAndExpand with HeightRequest 230 pins it as a 230-unit panel at the
            // bottom of the results area.
            var sortListView = UIFactory.BuildListView();
            sortListView.HeightRequest = 230;
            sortListView.BackgroundColor = Color.White;
            sortListView.ItemTemplate = new DataTemplate(typeof(SortFilterCell));
            sortListView.VerticalOptions = LayoutOptions.EndAndExpand;
            // The SetBinding extension returns the view, which lets the ItemsSource and IsVisible
            // bindings chain on one line.
            sortListView.SetBinding(ListView.ItemsSourceProperty, nameof(_selfViewModel.SortList)).SetBinding(IsVisibleProperty, nameof(_selfViewModel.SortListVisible));
            sortListView.ItemTapped += SortList_ItemTapped;

            // Outer single-cell grid whose only job is to stack the sort list above the whole
            // results grid.
            var gridLayout = new Grid()
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = 0,
                Children = {
                        { grid,0,0 },
                        
                        { sortListView,0,0}

                    }
            };
            // Page layout top to bottom: nav bar, filter tabs, a horizontal line, a grey
            // build-type strip shown only when IshowBuildTypeView is true, then the layered
            // results area filling the remaining height.
            Content = new StackLayout
            {
                Spacing = 0,
                Children = { _navigation, _filterControl, UIFactory.CreateHorLine(), new StackLayout
                {
                    Children={
                        new Label{ Margin=new Thickness(15,0,0,0),FontSize=12,TextColor=UIFactory.COLOR_GRAY_FONTSIZE,VerticalOptions=LayoutOptions.CenterAndExpand}.SetBinding(Label.TextProperty,nameof(_selfViewModel.BuildType))
                    }
                    ,HorizontalOptions=LayoutOptions.Fill,BackgroundColor=Color.FromHex("#eeeeee"),HeightRequest=35,Margin=new Thickness(0,0,0,10),
                }.SetBinding(IsVisibleProperty,nameof(_selfViewModel.IshowBuildTypeView)),gridLayout},
            };
        }

        /// <summary>
        /// Closes the dim background and the sort list before handing the chosen option to
        /// SortSearchHousrResultFunc; the item is cast to MoreFilter and becomes null for any other
        /// type.
        /// </summary>
        private void SortList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            _selfViewModel.TestLayoutIsVisible = false;
            _selfViewModel.SortListVisible = false;
            var temp = e.Item as MoreFilter;
            _selfViewModel.SortSearchHousrResultFunc(temp);

        }

        /// <summary>
        /// Opens the sort list with the dim background and closes the filter panel and its lists,
        /// so only one overlay is open at a time.
        /// </summary>
        private void SortGesture_Tapped(object sender, EventArgs e)
        {
            _selfViewModel.SortListVisible = true;
            _selfViewModel.TestLayoutIsVisible = true;

            _selfViewModel.FilterIsVisible = false;
            _selfViewModel.HouseFilterVisible = false;
            _selfViewModel.RoomTypeFilterVisible = false;
            _selfViewModel.PriceFilterVisible = false;
            _selfViewModel.RoomTypeFilterVisible = false;
        }

        /// <summary>
        /// Scrolls the visible list back to its first row with animation; SecondHandVisible picks
        /// the list, and an empty list gives no first item, so no scroll happens. TopVisible is
        /// cleared in both cases.
        /// </summary>
        private void TopGesture_Tapped(object sender, EventArgs e)
        {
            if (_selfViewModel.SecondHandVisible)
            {
                var temp = _selfViewModel.SecondHandHouseList.FirstOrDefault();
                if (temp != null)
                {
                    _secondHandHouse.ScrollTo( temp, ScrollToPosition.Start, true);

                }
            }
            else
            {
                var temp = _selfViewModel.RentalHouseList.FirstOrDefault();
                if (temp != null)
                {
                    _rentalHouse.ScrollTo( temp, ScrollToPosition.Start, true);
                }
            }
            _selfViewModel.TopVisible = false;
        }

        /// <summary>
        /// Tapped tabs arrive as PivotItemModel; the view model's FilterSelect decides which filter
        /// list and panel to open.
        /// </summary>
        private void _filterControl_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var item = e.Item as PivotItemModel;
            _selfViewModel.FilterSelect(item);
        }


        /// <summary>
        /// Builds the controls that SetBinding and the constructor's grid refer to. Both lists get
        /// the same setup and differ only in cell template and handlers.
        /// </summary>
        private void InitControl()
        {
            _filterControl = new FilterControl();
            _filterControl.ItemTapped += _filterControl_ItemTapped;
            //初始化ListView
            _secondHandHouse = UIFactory.BuildListView();

            // Pull-to-refresh is turned off; new rows come only from the ItemAppearing paging
            // below.
            _secondHandHouse.IsPullToRefreshEnabled = false;
            _secondHandHouse.Footer = UIFactory.SetFotter();
            _secondHandHouse.ItemTapped += _secondHandHouse_ItemTapped;

            // ItemAppearing fires for each row as it scrolls into view and drives both the top
            // button and paging.
            _secondHandHouse.ItemAppearing += _secondHandHouse_ItemAppearing;


            // Rows render as SecondHouseCell; the rental list below uses RentHouseCell.
            _secondHandHouse.ItemTemplate = new DataTemplate(typeof(SecondHouseCell));

            _rentalHouse = UIFactory.BuildListView();
            _rentalHouse.IsPullToRefreshEnabled = false;
            _rentalHouse.Footer = UIFactory.SetFotter();
            _rentalHouse.ItemTapped += _rentalHouse_ItemTapped;

            _rentalHouse.ItemAppearing += _rentalHouse_ItemAppearing;

            _rentalHouse.ItemTemplate = new DataTemplate(typeof(RentHouseCell));

        }

        private void TopSearchBar_Completed(object sender, EventArgs e)
        {

        }


        public void Search_Droid()
        {

        }



        /// <summary>
        /// Builds the orange bar: a back image, then a row framed by left.png and right.png caps
        /// around a white search box. The box holds the search-type label with its arrow, a
        /// divider, a search icon, the current query text and a delete icon.
        /// </summary>
        private StackLayout SetCoustomNavBar()
        {

            var textP = new EntryExt
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                IsEnabled = false,
                WidthRequest=120,
                FontSize=12,
                TextColor=Color.FromHex("#afafaf"),
                PlaceholderColor=Color.FromHex("#afafaf")
            }.SetBinding(Entry.TextProperty, nameof(_selfViewModel.TopSearchBarText));

            // The search event depends on the platform: Completed on iOS, EntryExt's SearchPressed
            // elsewhere.
            if (Device.RuntimePlatform == Device.iOS)
            {
                textP.Completed += TopSearchBar_Completed;
            }
            else
            {
                textP.SearchPressed += Search_Droid;
            }

            // Read-only display of TopSearchBarText, truncated at the tail when long; tapping it
            // runs the same SearchBarGerComm as the search icon.
            var filterText2 = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Fill,
                VerticalTextAlignment=TextAlignment.Center,
                FontSize=12,
                LineBreakMode= LineBreakMode.TailTruncation,
                TextColor=Color.FromHex("#afafaf")
            }.SetBinding(Label.TextProperty, nameof(_selfViewModel.TopSearchBarText));

            var left = new Image { Source = "left.png",HeightRequest=32, Aspect = Aspect.AspectFill };
            var right = new Image { Source = "right.png", HeightRequest = 32, Aspect = Aspect.AspectFill };
            
            // One recognizer instance is added to both the type label and its arrow image, so
            // tapping either runs DoChaceTypeImgVGerCommand.
            var tap = new TapGestureRecognizer()
            {
            }.SetBinding(TapGestureRecognizer.CommandProperty, nameof(_selfViewModel.DoChaceTypeImgVGerCommand));

            var searchTypeLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalTextAlignment = TextAlignment.Center,
                TextColor = Color.FromHex("#afafaf"),
                FontSize=13,

            }.SetBinding(Label.TextProperty, nameof(_selfViewModel.TopSearchTypeStr));

            searchTypeLabel.GestureRecognizers.Add(tap);

            // The arrow's rotation is bound to ImgVRotation, so the view model sets the angle it
            // points in.
            var right1 = new Image { Source = "pullImgV", WidthRequest = 15, HeightRequest = 15, Aspect = Aspect.AspectFit }.SetBinding(RotationProperty, nameof(_selfViewModel.ImgVRotation));

            right1.GestureRecognizers.Add(tap);

            var line = UIFactory.CreateVertLine();



            var right2 = new Image { Source = "topSearch", WidthRequest = 20, HeightRequest = 22, Aspect = Aspect.AspectFit };

            // The search icon and the query label get separate recognizers bound to the same
            // command.
            right2.GestureRecognizers.Add(new TapGestureRecognizer()
            {


            }.SetBinding(TapGestureRecognizer.CommandProperty, nameof(_selfViewModel.SearchBarGerComm)));
            filterText2.GestureRecognizers.Add(new TapGestureRecognizer()
            {


            }.SetBinding(TapGestureRecognizer.CommandProperty, nameof(_selfViewModel.SearchBarGerComm)));

            var rightt = new Image { Source = "deleteImage.png",WidthRequest=20,HeightRequest=22, Aspect = Aspect.AspectFit, HorizontalOptions = LayoutOptions.EndAndExpand, };
            // The delete icon runs CleanImgVGerCommand; EndAndExpand pushes it to the right end of
            // the white box.
            rightt.GestureRecognizers.Add(new TapGestureRecognizer()
            {
            }.SetBinding(TapGestureRecognizer.CommandProperty, nameof(_selfViewModel.CleanImgVGerCommand)));
            var layout1 = new StackLayout { Spacing = 3, Orientation = StackOrientation.Horizontal, Children = { searchTypeLabel, right1 } };

            // Child order fixes the left-to-right order inside the white box: type selector,
            // divider, search icon, query text, delete icon.
            var layout = new StackLayout { Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand, Spacing = 10, Padding = new Thickness(10, 5, 10, 5), Children = { layout1,line, right2, filterText2, rightt }, BackgroundColor = Color.White, HeightRequest = 30 };

                      // On iOS the spacing goes through UIFactory.SetOppositeValue(10). When the
                      // device service reports "IPHONE_SIZE_4.0", the horizontal padding also
                      // drops from 10 to 2.
                      if(Device.RuntimePlatform =="iOS")
                        {
                layout.Spacing=UIFactory.SetOppositeValue(10);

                var deviceTypServer = FreshIOC.Container.Resolve<IDeviceTypServer>();
                var deviceTypStr= deviceTypServer.GetDeviceTypeStrFunc();
                if(deviceTypStr == "IPHONE_SIZE_4.0")
                {
                    //如果是iPhone
                    layout.Padding =new Thickness(2,5,2,5);
                }
            }

            var leftR = new StackLayout { HeightRequest = 30, HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand, Orientation = StackOrientation.Horizontal, Spacing = 0, Children = { left, layout, right } };


            //返回图片
            var img = new Image
            {
                Source = "return_new.png",
                
            };


            img.GestureRecognizers.Add(new TapGestureRecognizer()
            {
            }.SetBinding(TapGestureRecognizer.CommandProperty, nameof(_selfViewModel.goBackImgVGerCommand)));

            // Top padding is 25 by default and 44 when the iOS device service reports
            // "IPHONE_SIZE_5.8"; this value is used only in the iOS branch below.
            var topPadding = 25;
            if (Device.RuntimePlatform == "iOS")
            {
                var deviceTypServer = FreshIOC.Container.Resolve<IDeviceTypServer>();
                var deviceTypStr = deviceTypServer.GetDeviceTypeStrFunc();
                if (deviceTypStr == "IPHONE_SIZE_5.8")
                {
                    topPadding = 44;
                }
            }

            var navBar = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HeightRequest=33,

                BackgroundColor = Color.FromHex("#ffa509"),
                Children = { img,leftR
                },
            };

            // iOS gets the device-dependent top padding, for example 44 on top and 15 on the other
            // sides; other platforms get 15 on every side.
            if (Device.RuntimePlatform == "iOS")
            {
                navBar.Padding = new Thickness(15, topPadding, 15, 15);
            }
            else
            {
                navBar.Padding = new Thickness(15, 15, 15, 15);
            }

            return navBar;
        }

        /// <summary>
        /// Bindings use property names only and resolve against whatever BindingContext is later
        /// assigned, so they can be set up in the constructor.
        /// </summary>
        private void SetBinding()
        {
            _secondHandHouse.SetBinding(IsVisibleProperty, nameof(_selfViewModel.SecondHandVisible));
            _secondHandHouse.SetBinding(ListView.ItemsSourceProperty, nameof(_selfViewModel.SecondHandHouseList));
            _secondHandHouse.SetBinding(ListView.IsRefreshingProperty, nameof(_selfViewModel.IsRefreshing_SecondHousesListV));
            _rentalHouse.SetBinding(IsVisibleProperty, nameof(_selfViewModel.RentalHouseVisible));
            _rentalHouse.SetBinding(ListView.ItemsSourceProperty, nameof(_selfViewModel.RentalHouseList));
            _rentalHouse.SetBinding(ListView.IsRefreshingProperty, nameof(_selfViewModel.IsRefreshing_RentalHouseListV));

            // The tab strip's items come from FilterList through FilterControl's own ItemsSource
            // property.
            _filterControl.SetBinding(FilterControl.ItemsSourceProperty, nameof(_selfViewModel.FilterList));

        }

        /// <summary>
        /// Rows past index 8 (the 10th onward) show the top button, and earlier rows hide it. When
        /// the appearing row's RealtyID matches the last row's, paging runs: with 20 rows, 20 % 10
        /// == 0 gives page 20 / 10 = 2 for GetRentalHouse, while 23 rows means a short last page,
        /// so the footer shows its no-more text instead.
        /// </summary>
        private async void _rentalHouse_ItemAppearing(object sender, ItemVisibilityEventArgs e)
        {

            // Rental rows are also cast to SecondHandHouse; only RealtyID and the list index are
            // used.
            var item = e.Item as SecondHandHouse;
            var temp = _selfViewModel.RentalHouseList.IndexOf(item);
            if (temp > 8)
            {
                if (!_selfViewModel.TopVisible)
                {
                    _selfViewModel.TopVisible = true;

                }
            }
            else
            {
                _selfViewModel.TopVisible = false;
            }
            // Paging is triggered by the last row coming into view, matched by RealtyID rather
            // than by index.
            if (item.RealtyID == _selfViewModel.RentalHouseList.LastOrDefault().RealtyID)
            {
                if (_selfViewModel.RentalHouseList.Count > 0 && _selfViewModel.RentalHouseList.Count % 10 == 0)
                {
                    var result = _selfViewModel.RentalHouseList.Count / 10;
                    await _selfViewModel.GetRentalHouse(result, false, false);
                }
                else
                {
                    _selfViewModel.IsFooterShow = true;
                    _selfViewModel.FooterLabel = "没有更多了";
                }
            }
        }

        /// <summary>
        /// Same logic as _rentalHouse_ItemAppearing, applied to SecondHandHouseList and
        /// GetSecondHouseSource. For example, 30 rows with the last one appearing request page 3.
        /// </summary>
        private async void _secondHandHouse_ItemAppearing(object sender, ItemVisibilityEventArgs e)
        {

            var item = e.Item as SecondHandHouse;
            var temp = _selfViewModel.SecondHandHouseList.IndexOf(item);
            if (temp > 8)
            {
                if (!_selfViewModel.TopVisible)
                {
                    _selfViewModel.TopVisible = true;

                }
            }
            else
            {
                _selfViewModel.TopVisible = false;

            }
            // Only the last row's appearance can start a page request or set the footer.
            if (item.RealtyID == _selfViewModel.SecondHandHouseList.LastOrDefault().RealtyID)
            {
                if (_selfViewModel.SecondHandHouseList.Count > 0 && _selfViewModel.SecondHandHouseList.Count % 10 == 0)
                {
                    var result = _selfViewModel.SecondHandHouseList.Count / 10;
                    await _selfViewModel.GetSecondHouseSource(result, false, false);
                }
                else
                {
                    _selfViewModel.IsFooterShow = true;
                    _selfViewModel.FooterLabel = "没有更多了";
                }
            }
        }

        /// <summary>
        /// Builds the two overlay layers placed in the constructor's grid. The dim background is a
        /// 50% opaque dark layer shown by TestLayoutIsVisible, and tapping it closes every overlay.
        /// _filterLayout stacks the house, room-type, price and area lists, each shown by its own
        /// flag, so the view model chooses which panel appears.
        /// </summary>
        private void Filter()
        {


            _transparentBg = new StackLayout
            {
                Opacity = 0.5,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.FromHex("#333333"),
            }
            .SetBinding(IsVisibleProperty, nameof(_selfViewModel.TestLayoutIsVisible));
            var transparentBgTap = new TapGestureRecognizer();
            transparentBgTap.Tapped += Gesture_Tapped;
            _transparentBg.GestureRecognizers.Add(transparentBgTap);
            // The panel's height follows FilterLayoutHeight, and FilterIsVisible shows or hides it
            // as a whole.
            _filterLayout = new StackLayout { VerticalOptions = LayoutOptions.Start, Spacing = 0, BackgroundColor = Color.White, IsVisible = true }
                .SetBinding(HeightRequestProperty,nameof(_selfViewModel.FilterLayoutHeight))
                .SetBinding(IsVisibleProperty, nameof(_selfViewModel.FilterIsVisible));

            // Shows HouseFilterList with HouseFilterVisible, and taps go to HouseTypeFilter,
            // whatever the variable name suggests.
            var roomTypeFilterLV = UIFactory.BuildListView();
            roomTypeFilterLV.ItemTapped += HouseFilter_ItemTapped;
            roomTypeFilterLV.IsPullToRefreshEnabled = false;
            roomTypeFilterLV.VerticalOptions = LayoutOptions.Start;
            roomTypeFilterLV.ItemTemplate = new DataTemplate(typeof(FilterCell));
            roomTypeFilterLV.SetBinding(HeightRequestProperty,nameof(_selfViewModel.FilterLayoutHeight))
            .SetBinding(ListView.ItemsSourceProperty, nameof(_selfViewModel.HouseFilterList))
            .SetBinding(IsVisibleProperty, nameof(_selfViewModel.HouseFilterVisible));

            _filterLayout.Children.Add(roomTypeFilterLV);
            // Room-type list: RoomTypeFilterList, shown by RoomTypeFilterVisible, with taps sent
            // to RoomTypeFilter.
            var roomTypeFilterLV1 = UIFactory.BuildListView();

            roomTypeFilterLV1.IsPullToRefreshEnabled = false;
            roomTypeFilterLV1.VerticalOptions = LayoutOptions.Start;
            roomTypeFilterLV1.ItemTemplate = new DataTemplate(typeof(FilterCell));
            roomTypeFilterLV1.SetBinding(ListView.ItemsSourceProperty, nameof(_selfViewModel.RoomTypeFilterList))
            .SetBinding(IsVisibleProperty, nameof(_selfViewModel.RoomTypeFilterVisible))
            .SetBinding(HeightRequestProperty, nameof(_selfViewModel.FilterLayoutHeight));
            roomTypeFilterLV1.ItemTapped += RoomTypeFilterLV_ItemTapped;
            _filterLayout.Children.Add(roomTypeFilterLV1);
            // Price list uses PriceFilterCell and its own PriceHeight, not FilterLayoutHeight,
            // leaving room for the custom range row under it.
            var roomTypeFilterLV2 = UIFactory.BuildListView();
            roomTypeFilterLV2.IsPullToRefreshEnabled = false;
            roomTypeFilterLV2.VerticalOptions = LayoutOptions.Start;
            roomTypeFilterLV2.ItemTemplate = new DataTemplate(typeof(PriceFilterCell));
            roomTypeFilterLV2.SetBinding(ListView.ItemsSourceProperty, nameof(_selfViewModel.PriceFilterList))

            .SetBinding(HeightRequestProperty, nameof(_selfViewModel.PriceHeight))
            .SetBinding(IsVisibleProperty, nameof(_selfViewModel.PriceFilterVisible));

            roomTypeFilterLV2.ItemTapped += PriceFilter_ItemTapped;
            // Numeric keyboard; Text is bound to LowPrice, and an Entry's Text binding is two-way
            // by default in Xamarin.Forms. Focus changes tell the view model that the keyboard is
            // showing or hidden.
            lowPrice = new Entry() { Keyboard = Keyboard.Numeric, FontSize = 12, Placeholder = "最低", PlaceholderColor = Color.FromHex("#afafaf"), VerticalOptions = LayoutOptions.CenterAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand, Margin = new Thickness(14, 0, 20, 0) }.SetBinding(Entry.TextProperty, nameof(_selfViewModel.LowPrice));
            lowPrice.Focused += LowPrice_Focused;
            lowPrice.Unfocused += LowPrice_Unfocused;

            // Each edit is passed to EventArgsUtils.PriceTextChange with the base page's
            // ViewModel, the entry and the old and new text.
            lowPrice.TextChanged += (sender, e) =>
             {
                 EventArgsUtils.PriceTextChange(ViewModel, lowPrice, e);
             };
            highPrice = new Entry() { Keyboard = Keyboard.Numeric, FontSize = 12, Placeholder = "最高", HorizontalOptions = LayoutOptions.FillAndExpand, PlaceholderColor = Color.FromHex("#afafaf"), VerticalOptions = LayoutOptions.CenterAndExpand, }.SetBinding(Entry.TextProperty, nameof(_selfViewModel.HighPrice));
            highPrice.Focused += HighPrice_Focused;
            highPrice.Unfocused += HighPrice_Unfocused;
            highPrice.TextChanged += (sender, e) =>
            {
                EventArgsUtils.PriceTextChange(ViewModel, highPrice, e);

            };
            // The literal text is replaced by the Unit binding once BindingContext is set.
            var movetL1 = new Label { FontSize = 14, TextColor = Color.FromHex("#333333"), Text = "元", VerticalOptions = LayoutOptions.CenterAndExpand, Margin = new Thickness(15, 0, 20, 0), }.SetBinding(Label.TextProperty, nameof(_selfViewModel.Unit));
            //这个是自定义的
            var priceStackLayout = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.FromHex("#eeeeee"),
                Spacing = 0,
                Padding = new Thickness(15, 0, 15, 0),
                Orientation = StackOrientation.Horizontal,
                HeightRequest = 55,
                Children = {
                    new Label{Text="自定义",FontSize=14,LineBreakMode=LineBreakMode.NoWrap,TextColor=Color.FromHex("#333333"),VerticalOptions=LayoutOptions.CenterAndExpand,
                },lowPrice,highPrice,movetL1

            },
            };

            // Orange confirm button at the end of the custom price row; tapping it runs
            // CustomePriceCommand, which works from the bound LowPrice and HighPrice.
            var layy = new StackLayout
            {
                HeightRequest = 32,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.FromHex("#ffa509"),
                Children = {
                        new Label { Text="确认",TextColor=Color.White,FontSize=12,VerticalOptions=LayoutOptions.CenterAndExpand,HorizontalOptions=LayoutOptions.CenterAndExpand}
                    },
                GestureRecognizers =
                {
                    new TapGestureRecognizer().SetBinding(TapGestureRecognizer.CommandProperty, nameof(_selfViewModel.CustomePriceCommand))
                }
            };

            // Added after the unit label so the confirm button ends up at the right end of the
            // row.
            priceStackLayout.Children.Add(layy);

            // Wraps the price list and the custom row so PriceFilterVisible hides both together.
            var layout = new StackLayout { Spacing = 0, Children = { roomTypeFilterLV2, priceStackLayout } }
                .SetBinding(IsVisibleProperty, nameof(_selfViewModel.PriceFilterVisible));
             _filterLayout.Children.Add(layout);

            // Area list: HouseAearFilterItemData, shown by HouseArearFilterVisible, with taps sent
            // to houseArearfilter; it also sets separator visibility to Default.
            var houseAearFilter = UIFactory.BuildListView();
            houseAearFilter.SeparatorVisibility = SeparatorVisibility.Default;
            houseAearFilter.ItemTapped += HouseAreaFilter_LV_ItemTapped;
            houseAearFilter.IsPullToRefreshEnabled = false;
            houseAearFilter.VerticalOptions = LayoutOptions.Start;
            houseAearFilter.ItemTemplate = new DataTemplate(typeof(FilterCell));
            houseAearFilter.SetBinding(ListView.ItemsSourceProperty, nameof(_selfViewModel.HouseAearFilterItemData))
            .SetBinding(IsVisibleProperty, nameof(_selfViewModel.HouseArearFilterVisible))
            .SetBinding(HeightRequestProperty, nameof(_selfViewModel.FilterLayoutHeight));

            _filterLayout.Children.Add(houseAearFilter);

            }

            private void HightPrice_TextChange(object sender, TextChangedEventArgs e)
            {
            EventArgsUtils.PriceTextChange(ViewModel, highPrice, e);
        }
        private void LowPrice_TextChange(object sender, TextChangedEventArgs e)
        {
            EventArgsUtils.PriceTextChange(ViewModel, lowPrice, e);
        }

        /// <summary>
        /// Focus handlers check _selfViewModel for null, so they do nothing before BindingContext
        /// is set.
        /// </summary>
        private void HighPrice_Unfocused(object sender, FocusEventArgs e)
        {
            if (_selfViewModel != null)
            {
                _selfViewModel.KeyBoardHidden();
            }
        }

        /// <summary>
        /// Called when the high price entry gains focus, so the view model knows input has started.
        /// </summary>
        private void HighPrice_Focused(object sender, FocusEventArgs e)
        {
            if (_selfViewModel != null)
            {
                _selfViewModel.KeyBordInputting();
            }
        }

        private void LowPrice_Unfocused(object sender, FocusEventArgs e)
        {
            if (_selfViewModel != null)
            {
                _selfViewModel.KeyBoardHidden();
            }
        }

        private void LowPrice_Focused(object sender, FocusEventArgs e)
        {
            if (_selfViewModel != null)
            {
                _selfViewModel.KeyBordInputting();
            }
        }

        /// <summary>
        /// Runs when the dim background is tapped and closes the filter panel, the dim layer, the
        /// sort list and the filter lists. HouseArearFilterVisible is left unchanged, but the area
        /// list hides anyway with its parent _filterLayout.
        /// </summary>
        private void Gesture_Tapped(object sender, EventArgs e)
        {
            _selfViewModel.FilterIsVisible = false;
            _selfViewModel.TestLayoutIsVisible = false;
            _selfViewModel.SortListVisible = false;
            _selfViewModel.HouseFilterVisible = false;
            _selfViewModel.RoomTypeFilterVisible = false;
            _selfViewModel.PriceFilterVisible = false;
            _selfViewModel.RoomTypeFilterVisible = false;
        }






        /// <summary>
        /// Each filter list passes the tapped row as PivotItemModel to its own view model method,
        /// which applies the choice.
        /// </summary>
        private void RoomTypeFilterLV_ItemTapped(object sender, ItemTappedEventArgs e)
        {

            var item = e.Item as PivotItemModel;

            _selfViewModel.RoomTypeFilter(item);



        }


        /// <summary>
        /// Price preset taps go to PriceFilter; custom ranges go through CustomePriceCommand
        /// instead.
        /// </summary>
        private void PriceFilter_ItemTapped(object sender, ItemTappedEventArgs e)
        {

            var item = e.Item as PivotItemModel;

            _selfViewModel.PriceFilter(item);

        }

        private void HouseFilter_ItemTapped(object sender, ItemTappedEventArgs e)
        {

            var item = e.Item as PivotItemModel;

            _selfViewModel.HouseTypeFilter(item);

        }

        private void HouseAreaFilter_LV_ItemTapped(object sender, ItemTappedEventArgs e)
        {

            var item = e.Item as PivotItemModel;

            _selfViewModel.houseArearfilter(item);

        }

        /// <summary>
        /// Passes the raw tapped item; the view model handles navigation to the detail page.
        /// </summary>
        void _rentalHouse_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            _selfViewModel.GoRentalDetail(e.Item);
        }

        void _secondHandHouse_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            _selfViewModel.GoSecondDetail(e.Item);
        }

        

        /// <summary>
        /// Sets the custom nav bar visible each time the page appears.
        /// </summary>
        protected override void OnAppearing()
        {
            _navigation.IsVisible = true;
        }

        /// <summary>
        /// Helper for a 14-point dark grey label with a top margin of 15 and a bottom margin of 4.
        /// </summary>
        public Label CreateLabel(string text) =>
        new Label { FontSize = 14, TextColor = Color.FromHex("#333333"), Text = text ,Margin=new Thickness(15,15,0,4)};


        void LowPriceText_Changed(object sender, TextChangedEventArgs e)
        {
            EventArgsUtils.PriceTextChange(ViewModel, lowPrice, e);
        }

        void HighPriceText_Changed(object sender, TextChangedEventArgs e)
        {
            EventArgsUtils.PriceTextChange(ViewModel, highPrice, e);
        }

    }
}
