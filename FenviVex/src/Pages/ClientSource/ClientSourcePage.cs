/*
 * Builds a client-listing page in code, with a buy list and a rental list that share one screen
 * area, a row of filter tabs, drop-down filter panels, a sort list, and floating scroll-to-top and
 * sort buttons. Almost every view is bound by property name to ClientSourcePageModel, so the view
 * model's visibility flags decide which list, panel or overlay shows, and its commands handle taps
 * on the background, the price confirm button, reset, OK and the header icons. The page's own
 * handlers scroll the lists, set single selection in the filter grids, track how far the user has
 * scrolled and ask the view model for the next page of ten when the last loaded row appears. The
 * constructor must run InitControl before SetBinding and InitFilterControl before the filter panel
 * is placed, because each later step uses fields the earlier one creates. While the page is shown
 * it listens for an "AddFllowUp" message and refreshes the visible list when one arrives.
 */
using System;
using System.Linq;

using Xamarin.Forms;
using FenviVex.Common;
using FenviVex.Models;
using FenviVex.Control;
using FenviVex.Services;
using FenviVex.Control.ClientSource;
using FenviVex.Models.ClientSource;
using FenviVex.PageModels.ClientSource;
using FenviVex.Control.HouseSourceCell;
using Acr.UserDialogs;

namespace FenviVex.Pages.ClientSource
{
    /// <summary>
    /// Handlers reach the view model through ViewModel and assume the binding context has been set
    /// to a ClientSourcePageModel before any user event fires.
    /// </summary>
    public class ClientSourcePage : BaseContentPage
    {
        /// <summary>
        /// The price entries are fields because their TextChanged lambdas pass the entry itself to
        /// EventArgsUtils.PriceTextChange.
        /// </summary>
        private Entry highPrice;
        private Entry lowPrice;
        /// <summary>
        /// The buy and rental lists sit in the same grid cell; only their bound visibility flags
        /// decide which one the user sees.
        /// </summary>
        private ListView _buyList;
        private ListView _rentalList;
        /// <summary>
        /// Tab strip under the header; its ItemsSource is bound to the view model's FilterList.
        /// </summary>
        private FilterControl _filterControl;
        /// <summary>
        /// Container for every drop-down filter panel, laid over the lists; created in
        /// InitFilterControl and added to the root grid last so it draws above them.
        /// </summary>
        private Grid _filterLayout;
        private ListView _statuList;
        private ListView _builtypeList;

        /// <summary>
        /// Yields null when the binding context is unset or of another type, so OnDisappearing
        /// checks it before use.
        /// </summary>
        public ClientSourcePageModel ViewModel
        {
            get
            {
                return BindingContext as ClientSourcePageModel;
            }
        }

        public ClientSourcePage()
        {
            NavigationPage.SetHasNavigationBar(this, false);
            _filterControl = new FilterControl();
            // Binding by property name means the items appear only once BindingContext is
            // assigned; before that the control stays empty.
            _filterControl.SetBinding(FilterControl.ItemsSourceProperty, "FilterList");
            _filterControl.ItemTapped += _filterControl_ItemTapped;
            // Must come before SetBinding, which binds properties on _buyList and _rentalList and
            // would fail on null fields.
            InitControl();
            SetBinding();
            Grid rootGrid = new Grid()
            {
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            // Every child of rootGrid goes into cell (0,0), so they overlay each other; the order
            // of Add calls sets the drawing order, with later children on top.
            rootGrid.Children.Add(_buyList, 0, 0);
            rootGrid.Children.Add(_rentalList, 0, 0);
            // Creates _filterLayout, which is only added to rootGrid further down, so this call
            // must stay before that Add.
            InitFilterControl();
            // Half-transparent dimming layer shown behind open drop-downs; tapping it runs
            // BgCommand, which lets the view model close whatever is open.
            BoxView box = new BoxView()
            {
                BackgroundColor = Color.FromRgba(0, 0, 0, 0.5),
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.Fill
            };
            box.SetBinding(IsVisibleProperty, "BgVisible");
            TapGestureRecognizer boxGesture = new TapGestureRecognizer();
            boxGesture.SetBinding(TapGestureRecognizer.CommandProperty, "BgCommand");
            box.GestureRecognizers.Add(boxGesture);

            // Empty-state image and message, shown when the view model sets TipVisible.
            StackLayout noConent = new StackLayout()
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.Center,
                Children =
                {
                    new Image()
                    {
                        HeightRequest = 182,
                        WidthRequest = 205,
                        Source = "clientNull.png",
                        Aspect = Aspect.AspectFit
                    },
                    new Label()
                    {
                        VerticalTextAlignment = TextAlignment.Center,
                        HorizontalTextAlignment = TextAlignment.Center,
                        FontSize = 14,
                        Text = "没有找到相关客户信息!",
                        Margin = new Thickness(0, 30, 0, 0),
                        TextColor = Color.FromHex("#afafaf")
                    }
                }
            };
            noConent.SetBinding(IsVisibleProperty, "TipVisible");
            // Scroll-to-top button; its bottom margin of 76 puts it above the sort button (bottom
            // margin 20, height 41), leaving a 15-unit gap between them.
            Image top = new Image()
            {
                WidthRequest = 41,
                HeightRequest = 41,
                Source = "top.png",
                VerticalOptions = LayoutOptions.EndAndExpand,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Margin = new Thickness(0, 0, 17, 76)
            };
            // TopVisible is set by the ItemAppearing handlers once a row past index 8 comes into
            // view.
            top.SetBinding(IsVisibleProperty, "TopVisible");
            TapGestureRecognizer topGesture = new TapGestureRecognizer();
            topGesture.Tapped += TopGesture_Tapped;
            top.GestureRecognizers.Add(topGesture);
            Image sort = new Image()
            {
                WidthRequest = 41,
                HeightRequest = 41,
                Source = "sort.png",
                VerticalOptions = LayoutOptions.EndAndExpand,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Margin = new Thickness(0, 0, 17, 20)
            };
            TapGestureRecognizer sortGesture = new TapGestureRecognizer();
            sortGesture.Tapped += SortGesture_Tapped;
            sort.GestureRecognizers.Add(sortGesture);

            // Sort options panel, 184 units tall and aligned to the bottom edge because of
            // EndAndExpand inside the outer grid.
            ListView sortList = UIFactory.BuildListView();
            sortList.HeightRequest = 184;
            sortList.BackgroundColor = Color.White;
            sortList.IsPullToRefreshEnabled = false;
            sortList.ItemTemplate = new DataTemplate(typeof(SortFilterCell));
            sortList.VerticalOptions = LayoutOptions.EndAndExpand;
            sortList.SetBinding(ListView.ItemsSourceProperty, "SortList");
            sortList.SetBinding(IsVisibleProperty, "SortListVisible");
            sortList.ItemTapped += SortList_ItemTapped1;
            // Added after the two lists so the empty-state view, dim layer, floating buttons and
            // filter panel are drawn over them in that order.
            rootGrid.Children.Add(noConent, 0, 0);
            rootGrid.Children.Add(box, 0, 0);
            rootGrid.Children.Add(top, 0, 0);
            rootGrid.Children.Add(sort, 0, 0);
            rootGrid.Children.Add(_filterLayout, 0, 0);
            // Outer grid holding rootGrid and, on top of it in the same cell, the sort list, so
            // the sort panel covers even the filter drop-downs and the dim layer.
            Grid layout = new Grid()
            {
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            layout.Children.Add(rootGrid, 0, 0);
            layout.Children.Add(sortList, 0, 0);
            StackLayout main = new StackLayout()
            {
                Spacing = 0
            };
            // Vertical order: header from SetTop, filter tabs, a divider line, then the overlaid
            // content grid that takes the remaining height.
            main.Children.Add(SetTop());
            main.Children.Add(_filterControl);
            main.Children.Add(UIFactory.CreateHorLine());
            main.Children.Add(layout);
            Content = main;
        }

        /// <summary>
        /// Closes the sort panel and its dim layer before handing the tapped MoreFilter to
        /// ViewModel.Sort.
        /// </summary>
        private void SortList_ItemTapped1(object sender, ItemTappedEventArgs e)
        {
            ViewModel.BgVisible = false;
            ViewModel.SortListVisible = false;
            MoreFilter more = e.Item as MoreFilter;
            ViewModel.Sort(more);
        }

        /// <summary>
        /// Opens the sort panel over the dim layer and hides every filter drop-down, so only one
        /// overlay is open at a time.
        /// </summary>
        private void SortGesture_Tapped(object sender, EventArgs e)
        {
            ViewModel.SortListVisible = true;
            ViewModel.BgVisible = true;
            ViewModel.FilterIsVisible = false;
            ViewModel.StatuListVisible = false;
            ViewModel.BuildVisible = false;
            ViewModel.PriceFilterVisible = false;
        }

        /// <summary>
        /// Scrolls whichever list is showing back to its first row without animation, records an
        /// analytics event named for that list, then hides the button.
        /// </summary>
        private void TopGesture_Tapped(object sender, EventArgs e)
        {
            if (ViewModel.RentalListVisible)
            {
                // Skipped on an empty list because there is no first item to scroll to; the event
                // is still tracked and the button still hidden.
                if (ViewModel.RentalList.Count > 0)
                {
                    BuyList first = ViewModel.RentalList[0];
                    _rentalList.ScrollTo(first, ScrollToPosition.Start, false);
                }
                AnalyticsService.TrackEvent("客源求租-顶部图标");
            }
            else
            {
                if (ViewModel.BuyList.Count > 0)
                {
                    BuyList first = ViewModel.BuyList[0];
                    _buyList.ScrollTo(first, ScrollToPosition.Start, false);
                }
                AnalyticsService.TrackEvent("客源求购-顶部图标");
            }
            
            // Hidden right away; ItemAppearing shows it again once a row with index above 8
            // appears.
            ViewModel.TopVisible = false;

        }

        /// <summary>
        /// Builds the drop-down area: status list, building-type list, price panel and the "more"
        /// panel, all in the single row of _filterLayout so they overlay, with each panel shown by
        /// its own view model flag.
        /// </summary>
        void InitFilterControl()
        {

          
            _filterLayout = new Grid
            {
                VerticalOptions = LayoutOptions.Start,
                BackgroundColor = Color.White,
                IsVisible = true,
                RowDefinitions =
                    {
                        new RowDefinition { Height = GridLength.Star}
                    }
            };
            // FilterHeight sizes both the container and the status and building-type lists, so the
            // view model controls how far the drop-down reaches.
            _filterLayout.SetBinding(IsVisibleProperty, "FilterIsVisible");
            _filterLayout.SetBinding(HeightRequestProperty, "FilterHeight");

            _statuList = UIFactory.BuildListView();
            _statuList.RowHeight = 44;
            _statuList.ItemTemplate = new DataTemplate(typeof(CustomerFilterCell));
            // On iOS the row separators are set explicitly to the default style and a light grey
            // colour.
            if (Device.RuntimePlatform == Device.iOS)
            {
                _statuList.SeparatorVisibility = SeparatorVisibility.Default;
                _statuList.SeparatorColor = Color.FromHex("eeeeee");
            }
            // Tapping a status scrolls the visible list to its top before the view model applies
            // the status.
            _statuList.ItemTapped += _statuList_ItemTapped;
            _statuList.SetBinding(ListView.ItemsSourceProperty, "StatuList");
            _statuList.SetBinding(IsVisibleProperty, "StatuListVisible");
            _statuList.SetBinding(HeightRequestProperty, "FilterHeight");
            _filterLayout.Children.Add(_statuList, 0, 0);

            // Same construction as the status list, bound to BuildList and BuildVisible instead.
            _builtypeList = UIFactory.BuildListView();
            _builtypeList.RowHeight = 44;
            if (Device.RuntimePlatform == Device.iOS)
            {
                _builtypeList.SeparatorVisibility = SeparatorVisibility.Default;
                _builtypeList.SeparatorColor = Color.FromHex("eeeeee");
            }
            _builtypeList.ItemTapped += _builtypeList_ItemTapped;
            _builtypeList.ItemTemplate = new DataTemplate(typeof(CustomerFilterCell));
            _builtypeList.SetBinding(ListView.ItemsSourceProperty, "BuildList");
            _builtypeList.SetBinding(IsVisibleProperty, "BuildVisible");
            _builtypeList.SetBinding(HeightRequestProperty, "FilterHeight");
            _filterLayout.Children.Add(_builtypeList, 0, 0);

            // Preset price ranges; its height comes from PriceHeight, so the view model sizes it
            // to fit however many rows it provides.
            ListView priceFilter = UIFactory.BuildListView();
            priceFilter.IsPullToRefreshEnabled = false;
            priceFilter.VerticalOptions = LayoutOptions.Start;
            priceFilter.ItemTemplate = new DataTemplate(typeof(PriceFilterCell));
            priceFilter.SetBinding(ListView.ItemsSourceProperty, "PriceFilterList");
            priceFilter.SetBinding(HeightRequestProperty, "PriceHeight");
            priceFilter.ItemTapped += PriceFilter_ItemTapped;

            // Custom range row under the presets: a caption, minimum entry, maximum entry, unit
            // label and confirm button laid out left to right.
            StackLayout customSelect = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.FromHex("#eeeeee"),
                Spacing = 10,
                Padding = new Thickness(15, 0, 15, 0),
                Orientation = StackOrientation.Horizontal,
                HeightRequest = 55
            };

            Grid priceSet = new Grid()
            {
                BackgroundColor = Color.FromHex("#eeeeee"),
                RowSpacing = 0,
                ColumnSpacing = 0,
                Padding = new Thickness(15, 0, 15, 0),
                RowDefinitions =
                {
                    new RowDefinition(){Height=55}
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition(){Width=new GridLength(1,GridUnitType.Star)},
                    new ColumnDefinition(){Width=new GridLength(1,GridUnitType.Star)},
                    new ColumnDefinition(){Width=new GridLength(1,GridUnitType.Star)},
                    new ColumnDefinition(){Width=GridLength.Auto},
                    new ColumnDefinition(){Width=new GridLength(1,GridUnitType.Star)}
                }
            };
            customSelect.Children.Add(new Label()
            {
                Text = "自定义",
                FontSize = 13,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                TextColor = Color.FromHex("#333333"),
                LineBreakMode = LineBreakMode.NoWrap,
                HorizontalTextAlignment = TextAlignment.Start
            });

            // Numeric keyboard for the lower bound; text is two-way bound to LowPrice and every
            // edit goes through EventArgsUtils.PriceTextChange.
            lowPrice = new Entry()
            {
                Keyboard = Keyboard.Numeric,
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = 12,
                Placeholder = "最低",
                PlaceholderColor = Color.FromHex("#afafaf"),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            lowPrice.SetBinding(Entry.TextProperty, "LowPrice");
            // Focus and unfocus tell the view model the keyboard is opening or closing.
            lowPrice.Focused += LowPrice_Focused;
            lowPrice.Unfocused += LowPrice_Unfocused;
            lowPrice.TextChanged += (sender, e) =>
            {
                EventArgsUtils.PriceTextChange(ViewModel, lowPrice, e);
            };

            customSelect.Children.Add(lowPrice);

            highPrice = new Entry()
            {
                Keyboard = Keyboard.Numeric,
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = 12,
                Placeholder = "最高",
                PlaceholderColor = Color.FromHex("#afafaf"),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            highPrice.Focused += HighPrice_Focused;
            highPrice.Unfocused += HighPrice_Unfocused;
            highPrice.TextChanged += (sender, e) =>
            {
                EventArgsUtils.PriceTextChange(ViewModel, highPrice, e);
            };
            // Bound after its event handlers are attached, unlike lowPrice, whose binding is set
            // before them.
            highPrice.SetBinding(Entry.TextProperty, "HighPrice");

            Label unitLable = new Label()
            {
                FontSize = 14,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                TextColor = Color.FromHex("#333333"),
                Text = "元"
            };
            // The bound Unit value replaces the initial text once the binding context supplies it.
            unitLable.SetBinding(Label.TextProperty, "Unit");
            customSelect.Children.Add(highPrice);
            customSelect.Children.Add(unitLable);

            // Confirm button made of a background image with a centred label over it in the same
            // cell; the tap on the grid runs CustomePriceCommand.
            Grid sure = new Grid()
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                ColumnDefinitions = new ColumnDefinitionCollection(),
                RowDefinitions =
                {
                    new RowDefinition(){Height=30}
                }
            };
            sure.Children.Add(new Image()
            {
                Source = "buttonBg.png",
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.Fill
            }, 0, 0);
            sure.Children.Add(new Label()
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.Fill,
                Text = "确认",
                TextColor = Color.White,
                HorizontalTextAlignment=TextAlignment.Center,
                FontSize = 12,
            });
            TapGestureRecognizer sureGesture = new TapGestureRecognizer();
            
            sureGesture.SetBinding(TapGestureRecognizer.CommandProperty, "CustomePriceCommand");
            sure.GestureRecognizers.Add(sureGesture);
            customSelect.Children.Add(sure);

            // The preset list and the custom row are shown or hidden together through
            // PriceFilterVisible.
            StackLayout priceFilterLayout = new StackLayout { Spacing = 0 };
            priceFilterLayout.Children.Add(priceFilter);
            priceFilterLayout.Children.Add(customSelect);
            priceFilterLayout.SetBinding(IsVisibleProperty, "PriceFilterVisible");
            // Added without a row or column, so Grid places it at (0,0), overlaying the other
            // panels.
            _filterLayout.Children.Add(priceFilterLayout);

            // Scrollable body of the "more" panel: titled grids for the public-client type,
            // layout, area and trade filters.
            StackLayout Layout = new StackLayout
            {
                 Spacing = 0,
                 BackgroundColor=Color.White,
                 VerticalOptions=LayoutOptions.FillAndExpand
            };
           
            GridLabelControl publicClass = new GridLabelControl();
            publicClass.SetBinding(GridLabelControl.ItemsSourceProperty, "PublicClassTypeList");
            // Each grid's tap handler below keeps at most one item selected in its own list.
            publicClass.ItemTapped += HxList_ItemTapped;
            Layout.Children.Add(CreateLabel("公客类型"));
            Layout.Children.Add(publicClass);
            GridLabelControl huxing = new GridLabelControl();
            huxing.SetBinding(GridLabelControl.ItemsSourceProperty, "LayoutList");
            // The layout grid and its caption share the LayoutListVisible flag so they appear and
            // disappear together.
            huxing.SetBinding(IsVisibleProperty, "LayoutListVisible");
            huxing.ItemTapped += LayoutList_ItemTapped;
            Label hxLabel = CreateLabel("户型");
            Layout.Children.Add(hxLabel);
            hxLabel.SetBinding(IsVisibleProperty, "LayoutListVisible");
            Layout.Children.Add(huxing);
            GridLabelControl area = new GridLabelControl();
            area.SetBinding(GridLabelControl.ItemsSourceProperty, "AreaList");
            area.ItemTapped += AreaList_ItemTapped;
            // Built inline with the same font, colour and margin that CreateLabel would give.
            Layout.Children.Add(new Label()
            {
                FontSize = 14,
                TextColor = Color.FromHex("#333333"),
                Text = "面积",
                Margin = new Thickness(15, 15, 0, 4)
            });
            Layout.Children.Add(area);
            GridLabelControl trade = new GridLabelControl();
            trade.SetBinding(GridLabelControl.ItemsSourceProperty, "TradeTypeList");
            // The trade grid and its caption share TradeTypeVisible in the same way.
            trade.SetBinding(IsVisibleProperty, "TradeTypeVisible");
            trade.ItemTapped += TradeList_ItemTapped;
            Label tradeLabel = CreateLabel("行业");
            tradeLabel.SetBinding(IsVisibleProperty, "TradeTypeVisible");
            Layout.Children.Add(tradeLabel);
            Layout.Children.Add(trade);
            // Fixed bar under the scrolling filters: a full-width divider in row 0, then reset, a
            // vertical divider and OK in a 48-unit row 1.
            Grid more = new Grid()
            {
                BackgroundColor = Color.White,
                RowSpacing = 0,
                VerticalOptions = LayoutOptions.End,
                ColumnDefinitions =
                {
                    new ColumnDefinition(){Width=new GridLength(1,GridUnitType.Star)},
                    new ColumnDefinition(){Width=GridLength.Auto},
                    new ColumnDefinition(){Width=new GridLength(1,GridUnitType.Star)}
                },
                RowDefinitions =
                {
                    new RowDefinition(){Height=GridLength.Auto},
                    new RowDefinition(){Height=48}
                }
            };
            // Spans columns 0 to 3 and row 0 to 1, so the line covers the full width above the
            // buttons.
            more.Children.Add(UIFactory.CreateHorLine(), 0, 3, 0, 1);
            Label reset = new Label()
            {
                Text = "重置",
                FontSize = 18,
                TextColor = Color.FromHex("#333333"),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            Label okLabel = new Label()
            {
                Text = "确认",
                FontSize = 18,
                TextColor = Color.FromHex("#333333"),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            TapGestureRecognizer resetGesture = new TapGestureRecognizer();
            resetGesture.SetBinding(TapGestureRecognizer.CommandProperty, "ResetCommand");
            more.Children.Add(reset, 0, 1);
            // Transparent box laid over the reset label so the whole left cell, not only the text,
            // takes the tap that runs ResetCommand.
            BoxView resetBox = new BoxView()
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill,
                BackgroundColor = Color.Transparent
            };
            more.Children.Add(resetBox, 0, 1);
            resetBox.GestureRecognizers.Add(resetGesture);
            more.Children.Add(UIFactory.CreateVertLine(), 1, 1);
            more.Children.Add(okLabel, 2, 1);
            TapGestureRecognizer okGesture = new TapGestureRecognizer();
            okGesture.SetBinding(TapGestureRecognizer.CommandProperty, "OkCommand");
            // Same transparent tap target for the right cell, running OkCommand.
            BoxView okBox = new BoxView()
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill,
                BackgroundColor = Color.Transparent
            };
            more.Children.Add(okBox, 2, 1);
            okBox.GestureRecognizers.Add(okGesture);
            ScrollView moreView = new ScrollView()
            {
                Content = Layout,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            // The scroll view takes the free height and the button bar stays below it, so the
            // buttons stay in place while the filters scroll.
            StackLayout moreBg = new StackLayout()
            {
                VerticalOptions = LayoutOptions.Fill,
                Spacing = 0,
                BackgroundColor = Color.White,
                Children =
                {
                    moreView,
                    more
                }
            };

            moreBg.SetBinding(IsVisibleProperty, "MoreVisible");
            _filterLayout.Children.Add(moreBg);
        }

        /// <summary>
        /// Same forwarding as the lambda attached in InitFilterControl, for the high-price entry.
        /// </summary>
        private void HighPrice_TextChanged(object sender, TextChangedEventArgs e)
        {
            EventArgsUtils.PriceTextChange(ViewModel, highPrice, e);
        }
        private void LowPrice_TextChanged(object sender, TextChangedEventArgs e)
        {
            EventArgsUtils.PriceTextChange(ViewModel, lowPrice, e);
        }
        /// <summary>
        /// Both entries report the keyboard state through the same two view model calls.
        /// </summary>
        private void HighPrice_Unfocused(object sender, FocusEventArgs e)
        {
            ViewModel.KeyBoardHidden();
        }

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
        /// Toggles the tapped trade item and clears every other one, so tapping a selected item
        /// deselects it and the list ends with zero or one selected; e.g. tapping B while A is
        /// selected leaves only B selected.
        /// </summary>
        private void TradeList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            MoreFilter filter = e.Item as MoreFilter;
            filter.IsSelected = !filter.IsSelected;
            foreach (MoreFilter more in ViewModel.TradeTypeList)
            {
                // Matching is by Title, not by reference, so other items whose Title equals the
                // tapped one's keep their state.
                if (more.Title != filter.Title)
                {
                    more.IsSelected = false;
                }
            }
        }

        /// <summary>
        /// Same single-select toggle as the trade list, over AreaList.
        /// </summary>
        private void AreaList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            MoreFilter filter = e.Item as MoreFilter;
            filter.IsSelected = !filter.IsSelected;
            foreach (MoreFilter more in ViewModel.AreaList)
            {
                if (more.Title != filter.Title)
                {
                    more.IsSelected = false;
                }
            }
        }

        /// <summary>
        /// Same single-select toggle, over LayoutList.
        /// </summary>
        private void LayoutList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            MoreFilter filter = e.Item as MoreFilter;
            filter.IsSelected = !filter.IsSelected;
            foreach (MoreFilter more in ViewModel.LayoutList)
            {
                if (more.Title != filter.Title)
                {
                    more.IsSelected = false;
                }
            }
        }
        /// <summary>
        /// Same single-select toggle, over PublicClassTypeList.
        /// </summary>
        private void HxList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            MoreFilter filter = e.Item as MoreFilter;
            filter.IsSelected = !filter.IsSelected;
            foreach (MoreFilter more in ViewModel.PublicClassTypeList)
            {
                if (more.Title != filter.Title)
                {
                    more.IsSelected = false;
                }
            }
        }

        /// <summary>
        /// Passes the tapped preset range to the view model, which applies it.
        /// </summary>
        private void PriceFilter_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            PivotItemModel selectedFilter = e.Item as PivotItemModel;
            ViewModel.PriceFilter(selectedFilter);
        }

        /// <summary>
        /// Scrolls the visible list to its first row with animation, hides the scroll-to-top
        /// button, then awaits the view model's handling of the building type; async void, so the
        /// tap event does not wait for it.
        /// </summary>
        private async void _builtypeList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Chooses the list by BuyListVisible, while TopGesture_Tapped tests RentalListVisible;
            // both give the same choice as long as exactly one of the two flags is set.
            if (ViewModel.BuyListVisible)
            {
                if (ViewModel.BuyList.Count > 0)
                {
                    BuyList first = ViewModel.BuyList[0];
                    _buyList.ScrollTo(first, ScrollToPosition.Start, true);
                }
            }
            else
            {
                if (ViewModel.RentalList.Count > 0)
                {
                    BuyList first = ViewModel.RentalList[0];
                    _rentalList.ScrollTo(first, ScrollToPosition.Start, true);
                }
            }
            ViewModel.TopVisible = false;
            PivotItemModel selected = e.Item as PivotItemModel;
            await ViewModel.HouseSeleted(selected);
        }

        /// <summary>
        /// Same scroll-to-top and hide steps as the building-type handler, then a synchronous
        /// StatuSeleted call.
        /// </summary>
        private void _statuList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            PivotItemModel selected = e.Item as PivotItemModel;
            if (ViewModel.BuyListVisible)
            {
                if (ViewModel.BuyList.Count > 0)
                {
                    BuyList first = ViewModel.BuyList[0];
                    _buyList.ScrollTo(first, ScrollToPosition.Start, true);
                }
            }
            else
            {
                if (ViewModel.RentalList.Count > 0)
                {
                    BuyList first = ViewModel.RentalList[0];
                    _rentalList.ScrollTo(first, ScrollToPosition.Start, true);
                }
            }
            ViewModel.TopVisible = false;
            ViewModel.StatuSeleted(selected);
        }

        /// <summary>
        /// Forwards the tapped tab to the view model, which decides which drop-down to open.
        /// </summary>
        private void _filterControl_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            PivotItemModel selectedFilter = e.Item as PivotItemModel;
            ViewModel.FilterSelected(selectedFilter);
        }

        /// <summary>
        /// Binds both lists to their data, visibility, pull-to-refresh state and refresh command;
        /// InitControl must already have created them.
        /// </summary>
        private void SetBinding()
        {
            _buyList.SetBinding(ListView.ItemsSourceProperty, "BuyList");
            _buyList.SetBinding(IsVisibleProperty, "BuyListVisible");
            _buyList.SetBinding(ListView.IsRefreshingProperty, "BuyListIsRefresh");
            _buyList.SetBinding(ListView.RefreshCommandProperty, "BuyListRefresh");
            _rentalList.SetBinding(IsVisibleProperty, "RentalListVisible");
            _rentalList.SetBinding(ListView.ItemsSourceProperty, "RentalList");
            _rentalList.SetBinding(ListView.IsRefreshingProperty, "RentalListIsRefresh");
            _rentalList.SetBinding(ListView.RefreshCommandProperty, "RentalListRefresh");

        }
        /// <summary>
        /// Both lists use the shared BuyCell template and their own footer; their ItemAppearing
        /// handlers drive paging and the scroll-to-top button.
        /// </summary>
        void InitControl()
        {
            _buyList = UIFactory.BuildListView();
            _buyList.Footer = UIFactory.SetFotter();
            _buyList.VerticalOptions = LayoutOptions.FillAndExpand;
            _buyList.ItemTemplate = new DataTemplate(typeof(BuyCell));
            _buyList.ItemAppearing += _buyList_ItemAppearing;
            _buyList.IsRefreshing = false;

            _rentalList = UIFactory.BuildListView();
            _rentalList.Footer = UIFactory.SetFotter();
            _rentalList.VerticalOptions = LayoutOptions.FillAndExpand;
            _rentalList.ItemTemplate = new DataTemplate(typeof(BuyCell));
            _rentalList.ItemAppearing += _rentalList_ItemAppearing;
            _rentalList.IsRefreshing = false;
        }

        /// <summary>
        /// Runs each time a rental row comes into view: updates the scroll-to-top flag from the
        /// row's index, then loads the next page if the row is the last one loaded.
        /// </summary>
        private async void _rentalList_ItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            BuyList entity = e.Item as BuyList;
            int currentIndex = ViewModel.RentalList.IndexOf(entity);
            // The button shows once a row at index 9 or above, the tenth row, appears, and hides
            // again when a row at index 0 to 8 appears on the way back up.
            if (currentIndex > 8)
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
            // Stores the rental list's own flag so the view model can restore it when switching
            // between the buy and rental lists.
            ViewModel.CurrentRentTopVisible = ViewModel.TopVisible;
            // The last row is found by CustomerID, so any earlier row with the same CustomerID as
            // the last one also triggers this branch.
            if (entity.CustomerID == ViewModel.RentalList.LastOrDefault().CustomerID)
            {
                // A count that is a multiple of ten means the last page came back full, so more
                // may exist; e.g. 20 rows gives index 2 as the next page to request, while 23 rows
                // shows the footer instead.
                if (ViewModel.RentalList.Count > 0 && ViewModel.RentalList.Count % 10 == 0)
                {
                    int index = ViewModel.RentalList.Count / 10;
                    await ViewModel.GetRentalClientSource(index, false, false);
                }
                else
                {
                    ViewModel.IsFooterShow = true;
                    ViewModel.FooterLabel = "没有更多了";
                }
            }
        }

        /// <summary>
        /// Buy-list version of the rental handler, with the same paging rule and an index threshold
        /// of 8.
        /// </summary>
        private async void _buyList_ItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            BuyList entity = e.Item as BuyList;
            int currentIndex = ViewModel.BuyList.IndexOf(entity);
            if (currentIndex > 8)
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

            // Saved per list so switching back to the buy list can restore its own button state.
            ViewModel.CurrentBuyTopVisible = ViewModel.TopVisible;

            if (entity.CustomerID == ViewModel.BuyList.LastOrDefault().CustomerID)
            {
                // Example: 30 rows requests page 3; 0 rows fails the first check and shows the
                // end-of-list footer.
                if (ViewModel.BuyList.Count > 0 && ViewModel.BuyList.Count % 10 == 0)
                {

                    int index = ViewModel.BuyList.Count / 10;
                    await ViewModel.GetBuyClientSource(index, false, false);
                }
                else
                {
                    ViewModel.IsFooterShow = true;
                    ViewModel.FooterLabel = "没有更多了";
                }
            }
        }
        /// <summary>
        /// Builds the header: the orange navigation grid with a search icon, a two-segment
        /// buy/rental switch in the middle and an add icon, each wired to a view model command. It
        /// also sets the page's own background to white.
        /// </summary>
        Grid SetTop()
        {
            BackgroundColor = Color.White;
            Grid top = CreateNavigation();
            top.BackgroundColor = Color.FromHex("#ffa509");
            Label buying = new Label()
            {
                BackgroundColor = Color.Transparent,
                Text = "求购",
                FontSize = 16,
                TextColor = Color.FromHex("#ffa509"),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };
            // Text colours of both segments come from the view model, so switching between buy and
            // rental restyles them without code here.
            buying.SetBinding(Label.TextColorProperty, "BuyLabelColor");
            TapGestureRecognizer buyGesture = new TapGestureRecognizer();
            buyGesture.SetBinding(TapGestureRecognizer.CommandProperty, "BuyCommand");
            buying.SetBinding(Label.BackgroundColorProperty, "RentalLabelColor");
            buying.GestureRecognizers.Add(buyGesture);
            Label rental = new Label()
            {
                BackgroundColor = Color.Transparent,
                Text = "求租",
                FontSize = 16,
                TextColor = Color.White,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };
            rental.SetBinding(Label.TextColorProperty, "RentalLabelColor");
            TapGestureRecognizer rentalGesture = new TapGestureRecognizer();
            rentalGesture.SetBinding(TapGestureRecognizer.CommandProperty, "RentalCommand");
            rental.GestureRecognizers.Add(rentalGesture);
            // Segment switch: a background image spanning both columns, then per-column images
            // from LeftImage and RightImage, then the two labels on top.
            Grid layout = new Grid()
            {
                ColumnSpacing = 0,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                ColumnDefinitions =
                {
                    new ColumnDefinition(){Width=GridLength.Auto},
                    new ColumnDefinition(){Width=GridLength.Auto},
                }
            };
            Image left = new Image()
            {
                HeightRequest = 30,
                WidthRequest = 70,
                Margin = new Thickness(1, 1, 0, 1)
            };
            left.SetBinding(Image.SourceProperty, "LeftImage");
            Image right = new Image()
            {
                HeightRequest = 30,
                WidthRequest = 70,
                Margin = new Thickness(0, 1, 1, 1)
            };
            right.SetBinding(Image.SourceProperty, "RightImage");
            layout.Children.Add(new Image()
            {
                WidthRequest = 142,
                HeightRequest = 32,
                Source = "topBg.png",
                Aspect = Aspect.Fill
            }, 0, 2, 0, 1);
            layout.Children.Add(left, 0, 0);
            layout.Children.Add(right, 1, 0);
            layout.Children.Add(buying, 0, 0);
            layout.Children.Add(rental, 1, 0);
            Image search = new Image()
            {
                WidthRequest = 22,
                HeightRequest = 22,
                Source = "searchHouse.png",
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Margin = new Thickness(15, 0, 0, 0)
            };
            TapGestureRecognizer gesture = new TapGestureRecognizer();
            gesture.SetBinding(TapGestureRecognizer.CommandProperty, "GoSearchCommand");
            search.GestureRecognizers.Add(gesture);
            Image add = new Image()
            {
                WidthRequest = 22,
                HeightRequest = 22,
                Source = "topAdd.png",
                Aspect = Aspect.AspectFill,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Margin = new Thickness(0, 0, 15, 0)
            };
            TapGestureRecognizer addGesture = new TapGestureRecognizer();
            addGesture.SetBinding(TapGestureRecognizer.CommandProperty, "AddNewHouseCommand");
            add.GestureRecognizers.Add(addGesture);
            // Same test as Device.iOS; the header controls go into row 1 of the navigation grid on
            // iOS and row 0 on other platforms, sharing one cell and kept apart by their start,
            // centre and end alignment.
            if (Device.RuntimePlatform == "iOS")
            {
                top.Children.Add(search, 1, 1);
                top.Children.Add(layout, 1, 1);
                top.Children.Add(add, 1, 1);
            }
            else
            {
                top.Children.Add(search, 1, 0);
                top.Children.Add(layout, 1, 0);
                top.Children.Add(add, 1, 0);
            }

            return top;
        }

        /// <summary>
        /// Section caption used in the "more" panel; its 15-unit left margin lines up with the
        /// grids below it.
        /// </summary>
        public Label CreateLabel(string text)
        {
            Label label = new Label()
            {
                FontSize = 14,
                TextColor = Color.FromHex("#333333"),
                Text = text,
                Margin = new Thickness(15, 15, 0, 4)

            };
            return label;
        }
        /// <summary>
        /// Subscribes on every appearance and unsubscribes on every disappearance, so there is at
        /// most one live subscription; a null source accepts the message from any sender.
        /// </summary>
        protected override void OnAppearing()
        {
            MessagingCenter.Subscribe<string>(this, "AddFllowUp", GetPageList, null);
        }
        /// <summary>
        /// Lets the view model close its state and drops the subscription, so messages that arrive
        /// while the page is hidden trigger no refresh.
        /// </summary>
        protected override void OnDisappearing()
        {
            if (ViewModel != null)
            {
                ViewModel.Close();
            }
            MessagingCenter.Unsubscribe<string>(this, "AddFllowUp");
        }
        /// <summary>
        /// Refreshes whichever list is showing when another part of the app sends "AddFllowUp"; the
        /// new object is only an argument for the refresh methods, and this page never reads it.
        /// </summary>
        private void GetPageList(string text)
        {
            if (ViewModel.BuyListVisible)
            {
                object test = new object();
                ViewModel.BuyRefresh(test);
            }
            else
            {
                object test = new object();
                ViewModel.RentalRefresh(test);
            }
        }

    }
}
