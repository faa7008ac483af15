/*
 * Builds, entirely in code, a result page for a customer search. Buy and rental results sit in two
 * list views that share one grid cell, and page-model flags decide which one shows. A filter bar
 * opens drop-down panels for status, building type, price and area, a sort list, and a dimmed
 * backdrop that closes them. Every tap, focus and scroll event goes to the page model reached
 * through `SelfViewModel`, which sets the bound visibility flags and loads data. Paging is done in
 * the ItemAppearing handlers, which work out the next page number from the list count in steps of
 * ten.
 */
using System;
using System.Linq;
using AsNum.XFControls;
using FreshMvvm;
using FenviVex.Common;
using FenviVex.Control;
using FenviVex.Control.ClientSource;
using FenviVex.Control.HouseSourceCell;
using FenviVex.Models;
using FenviVex.Models.ClientSource;
using FenviVex.PageModels.ClientSource;
using FenviVex.Services;
using Xamarin.Forms;
using EntryExt = FenviVex.Control.EntryExt;

namespace FenviVex.Pages.ClientSource
{
    /// <summary>
    /// 客源搜索结果页面
    /// </summary>
    public class SearchPassengerSourceResultPage : BaseContentPage
    {
        #region Field

        /// <summary>
        /// Buy-side result list; it shares grid cell (0,0) with `_rentalList`, and the bound
        /// BuyListVisible/RentalListVisible flags decide which one is shown.
        /// </summary>
        private ListView _buyList;
        private ListView _rentalList;
        /// <summary>
        /// Created first in the constructor so its ItemsSource binding and tap handler are in place
        /// before the layout that holds it is built.
        /// </summary>
        private readonly FilterControl _filterControl;
        /// <summary>
        /// One-row grid that stacks every drop-down filter panel in the same cell; it is created by
        /// InitFilterControl, which must run before the constructor adds it to the page grid.
        /// </summary>
        private Grid _filterLayout;
        private ListView _statuList;
        private ListView _builtypeList;
        private ListView _houseTypeFilerItemListV;
        /// <summary>
        /// Kept as fields so the TextChanged lambdas in InitFilterControl can pass the Entry itself
        /// to EventArgsUtils.PriceTextChange.
        /// </summary>
        private Entry highPrice;
        private Entry lowPrice;
        /// <summary>
        /// An `as` cast, so it is null whenever BindingContext is not a
        /// SearchPassengerSourceResultPageModel; every handler below dereferences it directly and
        /// so relies on the context being set first.
        /// </summary>
        protected SearchPassengerSourceResultPageModel SelfViewModel => BindingContext as SearchPassengerSourceResultPageModel;

        #endregion

        /// <summary>
        /// The steps run in a fixed order: create the controls, bind them, and only then place them
        /// in grids, because grid.Children.Add needs non-null views.
        /// </summary>
        public SearchPassengerSourceResultPage()
        {
            _filterControl = new FilterControl();
            // The binding resolves "FilterList" against the page's BindingContext, so the items
            // only appear once the page model is attached.
            _filterControl.SetBinding(FilterControl.ItemsSourceProperty, "FilterList");
            _filterControl.ItemTapped += _filterControl_ItemTapped;
            // InitControl must come before SetBinding, because SetBinding calls methods on
            // `_buyList` and `_rentalList`, which InitControl creates.
            InitControl();
            SetBinding();
            var grid = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = 0,
                ColumnSpacing = 0
            };
            // Both result lists go into the same cell, so they overlap completely and are switched
            // only through their bound IsVisible.
            grid.Children.Add(_buyList, 0, 0);
            grid.Children.Add(_rentalList, 0, 0);
            // Builds `_filterLayout` and its panels; it is called here so the field is non-null
            // when it is added to the grid further down.
            InitFilterControl();

            var bgBox = new BoxView
            {
                BackgroundColor = Color.FromRgba(0, 0, 0, 0.5),
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.Fill
            };
            // The 50%-alpha black box dims the results while a panel or the sort list is open, and
            // BgVisible is the flag the gesture handlers toggle.
            bgBox.SetBinding(IsVisibleProperty, "BgVisible");

            //手势隐藏筛选列表
            var tapBox = new TapGestureRecognizer();
            tapBox.SetBinding(TapGestureRecognizer.CommandProperty, "BgCommand");
            bgBox.GestureRecognizers.Add(tapBox);

            var tip = new StackLayout()
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.Center,
                Children =
                {
                    new Image()
                    {
                        HeightRequest = 182,WidthRequest = 205,
                        Source = ImageSource.FromFile("clientNull.png"),
                        Aspect = Aspect.AspectFit,
                    },
                    new Label
                    {
                        VerticalTextAlignment = TextAlignment.Center,
                        HorizontalTextAlignment = TextAlignment.Center,
                        FontSize = 14,
                        Text = "没有找到相关客户信息!",
                        TextColor = Color.FromHex("#afafaf"),
                        Margin = new Thickness(0,30,0,0)
                    }
                }
            };
            // The empty-result picture and message are driven by TipVisible, so the page model
            // controls when "no customers found" shows.
            tip.SetBinding(IsVisibleProperty, "TipVisible");

            var toTopImg = new Image()
            {
                Source = ImageSource.FromFile("top.png"),
                WidthRequest = 50,
                HeightRequest = 50,
                VerticalOptions = LayoutOptions.EndAndExpand,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Margin = new Thickness(0, 0, 15, 90),
            };
            // TopVisible is turned on by the ItemAppearing handlers once an item past index 12
            // scrolls into view, and turned off again by TopGesture_Tapped.
            toTopImg.SetBinding(IsVisibleProperty, "TopVisible");
            var toTopGesture = new TapGestureRecognizer();
            toTopGesture.Tapped += TopGesture_Tapped;
            toTopImg.GestureRecognizers.Add(toTopGesture);

            var sortImg = new Image()
            {
                Source = ImageSource.FromFile("sort.png"),
                WidthRequest = 50,
                HeightRequest = 50,
                VerticalOptions = LayoutOptions.EndAndExpand,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Margin = new Thickness(0, 0, 15, 20)
            };
            // The sort button sits 20 units from the bottom and the back-to-top button 90, so the
            // two stack vertically in the lower right corner.
            sortImg.SetBinding(IsVisibleProperty, "SortButtonIsShow");
            var gesture = new TapGestureRecognizer();
            gesture.Tapped += SortGesture_Tapped;
            sortImg.GestureRecognizers.Add(gesture);

            // The sort options list takes its height from SortListLitVHeight and, with
            // EndAndExpand, is anchored to the bottom of its container.
            var sortList = UIFactory.BuildListView();
            sortList.BackgroundColor = Color.White;
            sortList.ItemTemplate = new DataTemplate(typeof(SortFilterCell));
            sortList.VerticalOptions = LayoutOptions.EndAndExpand;
            sortList.SetBinding(ItemsView<Cell>.ItemsSourceProperty, "SortList");
            sortList.SetBinding(IsVisibleProperty, "SortListVisible");
            sortList.ItemTapped += SortList_ItemTapped1;
            sortList.SetBinding(HeightRequestProperty, "SortListLitVHeight");

            // A Grid draws later children on top, so this order layers results, then the empty
            // tip, then the dim box, then the two floating buttons, and finally the filter panels
            // above all of them.
            grid.Children.Add(tip, 0, 0);
            grid.Children.Add(bgBox, 0, 0);
            grid.Children.Add(toTopImg, 0, 0);
            grid.Children.Add(sortImg, 0, 0);
            grid.Children.Add(_filterLayout, 0, 0);
            var content = new Grid()
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                ColumnSpacing = 0,
                RowSpacing = 0
            };
            // The sort list goes into an outer grid after the content grid, so it is drawn over
            // everything, including the dim box and the filter panels.
            content.Children.Add(grid, 0, 0);
            content.Children.Add(sortList, 0, 0);

            var viewStack = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.Fill,
                BackgroundColor = Color.FromHex("#eeeeee"),
                HeightRequest = 35,
                Margin = new Thickness(0,0,0,10),
                Children =
                                   {
                                       new Label {FontSize=12,TextColor=UIFactory.COLOR_GRAY_FONTSIZE,
                                           Margin=new Thickness(15,0,0,0),
                                           VerticalOptions=LayoutOptions.CenterAndExpand}
                                           .SetBinding(Label.TextProperty,"BuildTypeStr")
                                   }
            };
            // "IsShoeBuildTypeView" is bound by name exactly as spelled; it shows the gray strip
            // that holds the BuildTypeStr text.
            viewStack.SetBinding(IsVisibleProperty, "IsShoeBuildTypeView");


            // Stacks the custom navigation bar, the filter bar, a divider, the build-type strip
            // and the result area top to bottom with no spacing.
            var viewStack1 = new StackLayout
            {
                Children =
                {
                    SetCoustomNavBar(),_filterControl,UIFactory.CreateHorLine(),
                    viewStack,
                    content
                },
                Spacing = 0
            };
            Content = viewStack1;
        }



        #region Gesture
        /// <summary>
        /// Hides the sort list and the backdrop first, then hands the tapped item to Sort; the `as`
        /// cast yields null if the item is not a MoreFilter.
        /// </summary>
        private void SortList_ItemTapped1(object sender, ItemTappedEventArgs e)
        {
            SelfViewModel.BgVisible = false;
            SelfViewModel.SortListVisible = false;
            MoreFilter requestModel = e.Item as MoreFilter;

            SelfViewModel.Sort(requestModel);
        }
        /// <summary>
        /// Opens the sort list with the backdrop and clears the filter, status, build and price
        /// panel flags, so the sort list is not drawn together with those panels.
        /// </summary>
        private void SortGesture_Tapped(object sender, EventArgs e)
        {
            SelfViewModel.SortListVisible = true;
            SelfViewModel.BgVisible = true;
            SelfViewModel.FilterIsVisible = false;
            SelfViewModel.StatuListVisible = false;
            SelfViewModel.BuildVisible = false;
            SelfViewModel.PriceFilterVisible = false;
        }
        /// <summary>
        /// Scrolls whichever list is currently visible back to its first item with animation,
        /// chosen by RentalListVisible; an empty list is left alone, but the button is hidden
        /// either way.
        /// </summary>
        private void TopGesture_Tapped(object sender, EventArgs e)
        {
            if (SelfViewModel.RentalListVisible)
            {
                var model = SelfViewModel.RentalList.FirstOrDefault();
                if (model != null)
                {
                    _rentalList.ScrollTo(model, ScrollToPosition.Start, true);
                }
            }
            else
            {
                var model = SelfViewModel.BuyList.FirstOrDefault();
                if (model != null)
                {
                    _buyList.ScrollTo(model, ScrollToPosition.Start, true);
                }
            }
            SelfViewModel.TopVisible = false;
        }
        #endregion

        #region Init

        /// <summary>
        /// Fills `_filterLayout` with four panels (status, building type, price, more/area), each
        /// bound to its own visibility flag so the page model can show one at a time in the shared
        /// cell.
        /// </summary>
        private void InitFilterControl()
        {
            _filterLayout = new Grid()
            {
                VerticalOptions = LayoutOptions.Start,
                BackgroundColor = Color.White,
                IsVisible = true,
                RowDefinitions =
                 {
                     new RowDefinition{Height=GridLength.Star}
                 }
            };
            _filterLayout.SetBinding(IsVisibleProperty, "FilterIsVisible");
            // The panel height is not fixed here but bound to FilterHeight, so the page model
            // sizes the drop-down for whichever panel is open.
            _filterLayout.SetBinding(HeightRequestProperty, "FilterHeight");
            //状态
            _statuList = UIFactory.BuildListView();
            _statuList.RowHeight = 44;
            _statuList.IsPullToRefreshEnabled = false;
            // Only on iOS are the separator color and visibility set explicitly; other platforms
            // keep what UIFactory.BuildListView sets.
            if (Device.RuntimePlatform == "iOS")
            {
                _statuList.SeparatorColor = Color.FromHex("eeeeee");
                _statuList.SeparatorVisibility = SeparatorVisibility.Default;
            }
            _statuList.ItemTemplate = new DataTemplate(typeof(CustomerFilterCell));
            _statuList.ItemTapped += _statuList_ItemTapped;
            _statuList.SetBinding(ItemsView<Cell>.ItemsSourceProperty, "StatuList");
            _statuList.SetBinding(IsVisibleProperty, "StatuListVisible");
            _filterLayout.Children.Add(_statuList, 0, 0);
            //建筑
            _builtypeList = UIFactory.BuildListView();
            _builtypeList.RowHeight = 44;
            _builtypeList.IsPullToRefreshEnabled = false;
            _builtypeList.ItemTapped += _builtypeList_ItemTapped;
            _builtypeList.ItemTemplate = new DataTemplate(typeof(CustomerFilterCell));
            _builtypeList.SetBinding(ItemsView<Cell>.ItemsSourceProperty, "BuildList");
            _builtypeList.SetBinding(IsVisibleProperty, "BuildVisible");
            _filterLayout.Children.Add(_builtypeList, 0, 0);

            //价格筛选
            var pricefilterList = UIFactory.BuildListView();
            pricefilterList.IsPullToRefreshEnabled = false;
            pricefilterList.VerticalOptions = LayoutOptions.Start;
            pricefilterList.ItemTemplate = new DataTemplate(typeof(PriceFilterCell));
            pricefilterList.SetBinding(ItemsView<Cell>.ItemsSourceProperty, "PriceFilterList");
            pricefilterList.SetBinding(HeightRequestProperty, "PriceHeight");
            pricefilterList.ItemTapped += PriceFilter_ItemTapped;
            // The custom price row holds a label, minimum and maximum numeric entries, a unit
            // label bound to Unit, and a confirm button whose tap runs CustomePriceCommand.
            var views = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.FromHex("#eeeeee"),
                Spacing = 10,
                Padding = new Thickness(15, 0, 15, 0),
                Orientation = StackOrientation.Horizontal,
                HeightRequest = 55,
                Children = {
                            new Label{Text="自定义",
                                FontSize=13,
                                 TextColor=Color.FromHex("#333333"),
                                VerticalOptions=LayoutOptions.CenterAndExpand,
                                LineBreakMode=LineBreakMode.NoWrap,
                                HorizontalTextAlignment=TextAlignment.Start},
                                 (lowPrice=new Entry{Keyboard=Keyboard.Numeric,HorizontalTextAlignment=TextAlignment.Center,FontSize=12, Placeholder="最低",PlaceholderColor=Color.FromHex("#afafaf"),
                                VerticalOptions=LayoutOptions.CenterAndExpand,HorizontalOptions=LayoutOptions.FillAndExpand,
                            }.SetBinding(Entry.TextProperty,"LowPrice")
                                   .OnFocused(LowPrice_Focused)
                                   .OnUnfocused(LowPrice_Unfocused)
                                .OnTextChanged((sender, e) =>
                                {
                                    // Each keystroke in the minimum field goes to
                                    // EventArgsUtils.PriceTextChange together with the Entry, so
                                    // it can act on the field's text.
                                    EventArgsUtils.PriceTextChange(SelfViewModel, lowPrice, e);
                                })),
                                 (highPrice=new Entry{Keyboard=Keyboard.Numeric,HorizontalTextAlignment=TextAlignment.Center,FontSize=12, Placeholder="最高",PlaceholderColor=Color.FromHex("#afafaf")
                                ,VerticalOptions=LayoutOptions.CenterAndExpand,HorizontalOptions=LayoutOptions.FillAndExpand}
                                .OnFocused(HighPrice_Focused)
                                .OnUnfocused(HighPrice_Unfocused)
                                .OnTextChanged((sender, e) =>
                                {
                                     EventArgsUtils.PriceTextChange(ViewModel, highPrice, e);
                                })
                                .SetBinding(Entry.TextProperty,"HighPrice")),
                                new Label{ FontSize =14, TextColor = Color.FromHex("#333333"), Text = "元",VerticalOptions=LayoutOptions.CenterAndExpand }.SetBinding(Label.TextProperty, "Unit"),
                                //确认
                                new Grid
                                {
                                    VerticalOptions=LayoutOptions.CenterAndExpand,
                                    HorizontalOptions=LayoutOptions.FillAndExpand,
                                    ColumnDefinitions=new ColumnDefinitionCollection { },
                                    RowDefinitions=new RowDefinitionCollection{
                                         new RowDefinition{Height=30},
                                    },
                                    Children=
                                    {
                                        new Image{Source="buttonBg.png",VerticalOptions=LayoutOptions.Fill,HorizontalOptions=LayoutOptions.Fill},
                                        new Label { Text = "确认",TextColor=Color.White, FontSize = 12, VerticalOptions = LayoutOptions.CenterAndExpand ,
                                         HorizontalOptions=LayoutOptions.Fill,
                                        HorizontalTextAlignment=TextAlignment.Center}
                                    },
                                    GestureRecognizers =
                                    {
                                          new TapGestureRecognizer().SetBinding(TapGestureRecognizer.CommandProperty, "CustomePriceCommand")
                                    }
                                }
              }
            };
            // The preset list and the custom row are wrapped together so PriceFilterVisible shows
            // or hides both as one unit.
            var priceStackLayout = new StackLayout()
            {
                Spacing = 0,
                Children = {
                    pricefilterList,
                    views
                }
            };
            priceStackLayout.SetBinding(IsVisibleProperty, "PriceFilterVisible");
            // Added without coordinates, so the panel lands in row 0, column 0, the same cell as
            // the other panels.
            _filterLayout.Children.Add(priceStackLayout);

            //更多
            _houseTypeFilerItemListV = UIFactory.BuildListView();
            _houseTypeFilerItemListV.RowHeight = 44;
            _houseTypeFilerItemListV.IsPullToRefreshEnabled = false;
            if (Device.RuntimePlatform == "iOS")
            {
                _houseTypeFilerItemListV.SeparatorColor = Color.FromHex("eeeeee");
                _houseTypeFilerItemListV.SeparatorVisibility = SeparatorVisibility.Default;
            }

            _houseTypeFilerItemListV.ItemTemplate = new DataTemplate(typeof(CustomerFilterCell));
            _houseTypeFilerItemListV.ItemTapped += _houseTypeFilerItemListV_ItemTapped;

            _houseTypeFilerItemListV.SetBinding(ItemsView<Cell>.ItemsSourceProperty, "AreaList");
            _houseTypeFilerItemListV.SetBinding(IsVisibleProperty, "MoreVisible");
            _filterLayout.Children.Add(_houseTypeFilerItemListV, 0, 0);
        }

        /// <summary>
        /// Passes the tapped area item to DoHouerAreaFilterSelectedFunc; the `as` cast gives null
        /// for any other item type.
        /// </summary>
        private void _houseTypeFilerItemListV_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var item = e.Item as PivotItemModel;
            SelfViewModel.DoHouerAreaFilterSelectedFunc(item);
        }
        #region 客源价格筛选

        private void HighPrice_TextChanged(object sender, TextChangedEventArgs e)
        {
            EventArgsUtils.PriceTextChange(SelfViewModel, highPrice, e);
        }

        private void LowPrice_TextChanged(object sender, TextChangedEventArgs e)
        {
            EventArgsUtils.PriceTextChange(SelfViewModel, lowPrice, e);
        }

        /// <summary>
        /// Both price entries share this pair of focus handlers: gaining focus calls
        /// KeyBordInputting and losing it calls KeyBoardHidden, so the page model can react to the
        /// keyboard.
        /// </summary>
        private void HighPrice_Unfocused(object sender, FocusEventArgs e)
        {
            SelfViewModel.KeyBoardHidden();
        }

        private void HighPrice_Focused(object sender, FocusEventArgs e)
        {
            SelfViewModel.KeyBordInputting();
        }

        private void LowPrice_Unfocused(object sender, FocusEventArgs e)
        {
            SelfViewModel.KeyBoardHidden();
        }

        private void LowPrice_Focused(object sender, FocusEventArgs e)
        {
            SelfViewModel.KeyBordInputting();
        }

        /// <summary>
        /// Sends the tapped preset price range to PriceFilter.
        /// </summary>
        private void PriceFilter_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            PivotItemModel requestModel = e.Item as PivotItemModel;
            SelfViewModel.PriceFilter(requestModel);
        }
        #endregion
        /// <summary>
        /// The `async void` event handler awaits HouseSeleted, so the page model's building-type
        /// selection finishes inside the tap event.
        /// </summary>
        private async void _builtypeList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            PivotItemModel requestModel = e.Item as PivotItemModel;
            await SelfViewModel.HouseSeleted(requestModel);
        }

        /// <summary>
        /// Sends the tapped status item to StatuSeleted.
        /// </summary>
        private void _statuList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            PivotItemModel requestModel = e.Item as PivotItemModel;
            SelfViewModel.StatuSeleted(requestModel);
        }

        private void _filterControl_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            PivotItemModel requestModel = e.Item as PivotItemModel;
            // 处理下拉框的按钮选择
            SelfViewModel.FilterSelected(requestModel);
        }

        /// <summary>
        /// Each list binds its items, its visibility and its refresh spinner to its own page-model
        /// properties, and these properties are the only link between page and data.
        /// </summary>
        private void SetBinding()
        {
            _buyList.SetBinding(ItemsView<Cell>.ItemsSourceProperty, "BuyList");
            _buyList.SetBinding(IsVisibleProperty, "BuyListVisible");
            _buyList.SetBinding(ListView.IsRefreshingProperty, "BuyListIsRefresh");
            _rentalList.SetBinding(IsVisibleProperty, "RentalListVisible");
            _rentalList.SetBinding(ItemsView<Cell>.ItemsSourceProperty, "RentalList");
            _rentalList.SetBinding(ListView.IsRefreshingProperty, "RentalListIsRefresh");
        }

        /// <summary>
        /// Both lists use the BuyCell template and a footer from UIFactory.SetFotter;
        /// pull-to-refresh is off, so IsRefreshing changes only through the bindings.
        /// </summary>
        private void InitControl()
        {
            _buyList = UIFactory.BuildListView();
            _buyList.Footer = UIFactory.SetFotter();
            _buyList.VerticalOptions = LayoutOptions.FillAndExpand;
            _buyList.ItemTemplate = new DataTemplate(typeof(BuyCell));
            _buyList.ItemAppearing += _buyList_ItemAppearing;

            _buyList.IsRefreshing = false;
            _buyList.IsPullToRefreshEnabled = false;
            _rentalList = UIFactory.BuildListView();
            _rentalList.Footer = UIFactory.SetFotter();
            _rentalList.VerticalOptions = LayoutOptions.FillAndExpand;
            _rentalList.ItemTemplate = new DataTemplate(typeof(BuyCell));
            _rentalList.ItemAppearing += _rentalList_ItemAppearing;
            _rentalList.IsRefreshing = false;
            _rentalList.IsPullToRefreshEnabled = false;
        }



        //自定义导航条
        private StackLayout SetCoustomNavBar()
        {
            // The search entry is built disabled, with its text bound two-way to TopSearchBarText,
            // and the submit event is chosen per platform below.
            EntryExt TopSearchBar = new EntryExt()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                IsEnabled = false,
                WidthRequest = 120,
                FontSize = 12,
                TextColor = Color.FromHex("#afafaf"),
                PlaceholderColor = Color.FromHex("#afafaf")
            }.SetBinding(Entry.TextProperty, "TopSearchBarText", BindingMode.TwoWay);

            if (Device.RuntimePlatform == "iOS")
            {
                TopSearchBar.Completed += TopSearchBar_Completed;
            }
            else
            {
                TopSearchBar.SearchPressed += Search_Droid;//IOS 使用  Completed  Android 使用 SearchPressed
            }


            // Shows the same TopSearchBarText as the entry, and is the text element placed in the
            // visible search strip.
            var lab = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Fill,
                VerticalTextAlignment = TextAlignment.Center,
                WidthRequest = 120,
                FontSize = 12,
                TextColor = Color.FromHex("#afafaf")
            }.SetBinding(Label.TextProperty, "TopSearchBarText", BindingMode.TwoWay);

            Image leftImg = new Image { Source = ImageSource.FromFile("left.png"), HeightRequest = 32, Aspect = Aspect.AspectFill };
            Image rightImg = new Image { Source = ImageSource.FromFile("right.png"), HeightRequest = 32, Aspect = Aspect.AspectFill };

            // One recognizer is shared by the search-type label and its arrow image, so a tap on
            // either counts as the same gesture.
            var gerCommImg = new TapGestureRecognizer();

            var gerCommTypelbl = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalTextAlignment = TextAlignment.Center,
                TextColor = Color.FromHex("#afafaf"),
                FontSize = 13,
            }.SetBinding(Label.TextProperty, "TopSearchTypeStr").AddGesture(gerCommImg);

            // The arrow's rotation is bound to ImgVRotation, so the page model can flip it when
            // the type picker opens or closes.
            var gerCommTypeImgV = new Image { Source = ImageSource.FromFile("pullImgV"), Aspect = Aspect.AspectFit, WidthRequest = 15, HeightRequest = 15 }
           .SetBinding(VisualElement.RotationProperty, "ImgVRotation").AddGesture(gerCommImg);

            var vertLine = UIFactory.CreateVertLine();

            var gerCommImgV = new Image { Source = ImageSource.FromFile("topSearch"), Aspect = Aspect.AspectFit, WidthRequest = 20, HeightRequest = 22 }
              .AddGesture(new TapGestureRecognizer().SetBinding(TapGestureRecognizer.CommandProperty, "SearchBarGerComm"));
            // FirstOrDefault picks up the recognizer attached just above, the one bound to
            // SearchBarGerComm, so the label and the icon run the same command.
            lab.GestureRecognizers.Add(gerCommImgV.GestureRecognizers.FirstOrDefault());//点击搜索文字同样触发搜索

            var cleanImg = new Image { Source = ImageSource.FromFile("deleteImage.png"), Aspect = Aspect.AspectFit, WidthRequest = 20, HeightRequest = 22, HorizontalOptions = LayoutOptions.End }
                     .AddGesture(new TapGestureRecognizer().SetBinding(TapGestureRecognizer.CommandProperty, "CleanImgVGerCommand"));


            var gerCommTypeStack = new StackLayout { Spacing = 3, Orientation = StackOrientation.Horizontal, Children = { gerCommTypelbl, gerCommTypeImgV } };
            var gerCommstackEntry = new StackLayout { Orientation = StackOrientation.Horizontal, Children = { gerCommTypeStack, vertLine, gerCommImgV, lab, cleanImg }, HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand, Spacing = 10, Padding = new Thickness(10, 5, 10, 5), BackgroundColor = Color.White, HeightRequest = 30 };

            // On iOS the strip spacing comes from UIFactory.SetOppositeValue(10), and on the
            // "IPHONE_SIZE_4.0" device type the horizontal padding drops from 10 to 2.
            if (Device.RuntimePlatform == "iOS")
            {
                gerCommstackEntry.Spacing = UIFactory.SetOppositeValue(10);
                IDeviceTypServer dInfo = FreshIOC.Container.Resolve<IDeviceTypServer>();
                var deviceType = dInfo.GetDeviceTypeStrFunc();
                if (deviceType == "IPHONE_SIZE_4.0")//IPhone4缩小间距
                {
                    gerCommstackEntry.Padding = new Thickness(2, 5, 2, 5);
                }
            }

            var serachStack = new StackLayout
            {
                HeightRequest = 30,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal,
                Spacing = 0,
                Children = { leftImg, gerCommstackEntry, rightImg }
            };

            var returnImg = new Image { Source = ImageSource.FromFile("return_new.png") }.AddGesture(new TapGestureRecognizer().SetBinding(TapGestureRecognizer.CommandProperty, "goBackImgVGerCommand"));

            // The top padding defaults to 21 and becomes 44 when IDeviceTypServer reports
            // "IPHONE_SIZE_5.8" on iOS; other platforms keep 21.
            var distanceToTop = 21;

            if (Device.RuntimePlatform == "iOS")
            {
                IDeviceTypServer dInfo = FreshIOC.Container.Resolve<IDeviceTypServer>();
                var deviceType = dInfo.GetDeviceTypeStrFunc();
                if (deviceType == "IPHONE_SIZE_5.8")//IPhone X屏幕大小
                {
                    distanceToTop = 44;
                }
            }

            // The bar holds the back image (bound to goBackImgVGerCommand) and the search row on
            // an orange background.
            var TopLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(15, distanceToTop, 15, 15),
                BackgroundColor = Color.FromHex("#ffa509"),
                Children = { returnImg, serachStack },
                HeightRequest = 33
            };
            return TopLayout;
        }


        /// <summary>
        /// 下拉加载更多方法单列model
        /// </summary>
        private async void _rentalList_ItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            // Shows the back-to-top button once an item after index 12 appears and hides it
            // otherwise; an item missing from the list gives index -1 and hides it. When the last
            // item appears, a count that is a multiple of ten is taken as a full page, so 30 items
            // request page 3, while 25 items show the "没有更多了" footer instead.
            BuyList requestModel = e.Item as BuyList;
            int index = SelfViewModel.RentalList.IndexOf(requestModel);
            if (index > 12)
            {
                if (!SelfViewModel.TopVisible)
                {
                    SelfViewModel.TopVisible = true;
                }
            }
            else
            {
                SelfViewModel.TopVisible = false;
            }
            // 到达最后一行
            if (requestModel.CustomerID == SelfViewModel.RentalList.LastOrDefault().CustomerID)
            {
                if (SelfViewModel.RentalList.Count > 0 && SelfViewModel.RentalList.Count % 10 == 0)
                {
                    int pageNum = SelfViewModel.RentalList.Count / 10;
                    await SelfViewModel.GetRentalClientSource(pageNum, false, false);
                }
                else
                {
                    SelfViewModel.IsFooterShow = true;
                    SelfViewModel.FooterLabel = "没有更多了";
                }
            }
        }
        /// <summary>
        /// 下拉加载更多方法单列model
        /// </summary>
        private async void _buyList_ItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            // Same paging as the rental handler, but on BuyList and GetBuyClientSource; for
            // example, 20 loaded rows give pageNum 2 when the last row appears, and an empty list
            // never reaches the last-row check because nothing appears.
            BuyList requestModel = e.Item as BuyList;
            int index = SelfViewModel.BuyList.IndexOf(requestModel);
            if (index > 12)
            {
                if (!SelfViewModel.TopVisible)
                {
                    SelfViewModel.TopVisible = true;
                }
            }
            else
            {
                SelfViewModel.TopVisible = false;
            }
            // 到达最后一行
            if (requestModel.CustomerID == SelfViewModel.BuyList.LastOrDefault().CustomerID)
            {
                if (SelfViewModel.BuyList.Count > 0 && SelfViewModel.BuyList.Count % 10 == 0)
                {
                    int pageNum = SelfViewModel.BuyList.Count / 10;
                    await SelfViewModel.GetBuyClientSource(pageNum, false, false);
                }
                else
                {
                    SelfViewModel.IsFooterShow = true;
                    SelfViewModel.FooterLabel = "没有更多了";
                }
            }
        }
        /// <summary>
        /// iOS submit path: the entry's Completed event runs the same search as the icon tap.
        /// </summary>
        private void TopSearchBar_Completed(object sender, EventArgs e)
        {
            SelfViewModel.SearchBarGerCommFunc();
        }
        /// <summary>
        /// Android submit path, wired to the entry's SearchPressed event, runs the same search
        /// function.
        /// </summary>
        private void Search_Droid()
        {
            SelfViewModel.SearchBarGerCommFunc();
        }
        #endregion

        /// <summary>
        /// Builds a 14pt dark-gray label with a 15-unit left margin for the given text.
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

        /// <summary>
        /// Listens for "AddFllowUp" string messages only while the page is visible, and passes each
        /// message text to GetPageList.
        /// </summary>
        protected override void OnAppearing()
        {
            MessagingCenter.Subscribe<string>(this, "AddFllowUp", (text) => GetPageList(text));
        }

        /// <summary>
        /// Unsubscribes on disappearing so a hidden page no longer receives "AddFllowUp" messages,
        /// and so OnAppearing does not stack duplicate subscriptions.
        /// </summary>
        protected override void OnDisappearing()
        {
            MessagingCenter.Unsubscribe<string>(this, "AddFllowUp");
        }
        /// <summary>
        /// Receives the message text; when the buy list is showing, it returns at once.
        /// </summary>
        private void GetPageList(string text)
        {
            if (SelfViewModel.BuyListVisible)
            {
                return;
            }
        }

    }
}
