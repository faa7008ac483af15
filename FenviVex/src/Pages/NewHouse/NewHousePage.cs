/*
 * Builds, in code, a Xamarin.Forms page that lists new housing projects and lets the user narrow
 * the list with a filter bar, drop-down filter panels and a custom price range. Nearly all state
 * lives in the NewHousePageModel taken from BindingContext. The constructor wires controls to that
 * model's properties and commands by name, and the event handlers pass taps, focus changes and
 * list scrolling to its methods. InitControl must run before SetBindings. The list, an empty-state
 * panel, a dimming cover and the filter panels share one grid cell, so visibility bindings decide
 * which layer shows. Reaching the last row asks the model for another page when the row count is a
 * multiple of ten.
 */
using System;
using System.Linq;

using Xamarin.Forms;
using FenviVex.PageModels.NewHouse;
using FenviVex.Control;
using FenviVex.Models;
using FenviVex.Common;
using static FenviVex.Common.UIFactory;
using FenviVex.Services;

namespace FenviVex.Pages.NewHouse
{
    /// <summary>
    /// Overrides GetTitleCenterView and OnRightTextClick from BaseContentPage. It also uses members
    /// it does not declare here, such as titleLayout, RightText and the left and center tap
    /// gestures.
    /// </summary>
    public class NewHousePage : BaseContentPage
	{
        /// <summary>
        /// Backing fields for the empty-state views and the root layouts. Their properties below
        /// raise a change notification only when a different object is assigned.
        /// </summary>
        Image _nullListImage;
        Label _nullListLabel;
        Label _refreshBtn;
        StackLayout _refreshBtnLayout;
        StackLayout _nullLayout;
        StackLayout _mainStackL;
        AbsoluteLayout _rootAbsoL;

        /// <summary>
        /// Assigning the instance already held returns early, so no notification fires. A new
        /// instance is stored and then announced through OnPropertyChanged, which takes the calling
        /// property's name by default.
        /// </summary>
        public Image nullListImage
        {
            set
            {
                if (Equals(_nullListImage, value))
                {
                    return;
                }
                _nullListImage = value;
                OnPropertyChanged();
            }
            get
            {
                return _nullListImage;
            }
        }
        public Label nullListLabel
        {
            set
            {
                if (Equals(_nullListLabel, value))
                {
                    return;
                }
                _nullListLabel = value;
                OnPropertyChanged();
            }
            get
            {
                return _nullListLabel;
            }
        }
        public Label RefreshBtn
        {
            set
            {
                if (Equals(_refreshBtn, value))
                {
                    return;
                }
                _refreshBtn = value;
                OnPropertyChanged();
            }
            get
            {
                return _refreshBtn;
            }
        }
        public StackLayout RefreshBtnLayout
        {
            set
            {
                if (Equals(_refreshBtnLayout, value))
                {
                    return;
                }
                _refreshBtnLayout = value;
                OnPropertyChanged();
            }
            get
            {
                return _refreshBtnLayout;
            }
        }
        public StackLayout nullLayout
        {
            set
            {
                if (Equals(_nullLayout, value))
                {
                    return;
                }
                _nullLayout = value;
                OnPropertyChanged();
            }
            get
            {
                return _nullLayout;
            }
        }

        /// <summary>
        /// Controls created in the constructor or in InitControl and read later by the handlers or
        /// by SetBindings. _NewHouseLayout, _filterControl and _newHouseListView stay null until
        /// InitControl runs.
        /// </summary>
        Grid _navigation;
        Grid searchLayout;
        Entry highPrice;
        Entry lowPrice;
        Grid _NewHouseLayout;
        Image _closeImage;
        ListView _newHouseListView;
        FenviVex.Control.FilterControl _filterControl;
        GridLabelControl kpList;
        /// <summary>
        /// Returns null when BindingContext is not a NewHousePageModel. Every handler below
        /// dereferences it, so the context must be set before the user can interact.
        /// </summary>
        public NewHousePageModel ViewModel
        {
            get
            {
                return BindingContext as NewHousePageModel;
            }
        }
        /// <summary>
        /// Private, like RootAbsoL. The constructor assigns the platform-specific stack to it, and
        /// that raises a notification because it is a new object.
        /// </summary>
        StackLayout MainStackL
        {
            set
            {
                if (Equals(_mainStackL, value))
                {
                    return;
                }
                _mainStackL = value;
                OnPropertyChanged();
            }
            get
            {
                return _mainStackL;
            }
        }
        AbsoluteLayout RootAbsoL
        {
            set
            {
                if (Equals(_rootAbsoL, value))
                {
                    return;
                }
                _rootAbsoL = value;
                OnPropertyChanged();
            }
            get
            {
                return _rootAbsoL;
            }
        }

        /// <summary>
        /// Builds the whole view tree in one pass. The bindings use nameof(ViewModel.X) only to get
        /// the property name, without evaluating ViewModel, so they can be set before
        /// BindingContext exists; they resolve once it is assigned.
        /// </summary>
        public NewHousePage()
		{
            BackgroundColor = Color.White;

            var NullHousePageReturn = new Label
            {
                Text = "历史报备",
                TextColor = Color.White,
                FontSize = 12,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Margin = new Thickness(0, 0, 15, 0)
            };
            var NullHousePageReturnImage = new Image
            {
                Source = "returnPreviou.png",
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Margin = new Thickness(15, 0, 15, 0),
                HeightRequest = 20,
                WidthRequest = 16,
                Aspect = Aspect.AspectFit
            };
            // A transparent 22 by 22 box shares a cell with the back arrow. The same tap
            // recognizer is attached to both, so tapping either one fires ReturnCommand.
            var returnLayout = new BoxView { BackgroundColor = Color.Transparent, WidthRequest = 22, HeightRequest = 22 };
            var returnTapGesture = new TapGestureRecognizer();
            returnTapGesture.SetBinding(TapGestureRecognizer.CommandProperty, nameof(ViewModel.ReturnCommand));
            returnLayout.GestureRecognizers.Add(returnTapGesture);

            NullHousePageReturnImage.GestureRecognizers.Add(returnTapGesture);

            // The navigation grid gets a fixed color. Its visibility follows NavigationVisible,
            // which OnAppearing sets back to true.
            _navigation = CreateNavigation();
            _navigation.BackgroundColor = Color.FromHex("#ffa509");
            _navigation.SetBinding(Grid.IsVisibleProperty, nameof(ViewModel.NavigationVisible));


            // Search row: a fixed 30-unit height, auto-width end images in columns 0 and 2, and a
            // stretching white search box in column 1.
            searchLayout = new Grid
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                RowDefinitions = { new RowDefinition { Height = 30 } },
                ColumnDefinitions = {
                   new ColumnDefinition { Width = GridLength.Auto },
                   new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                   new ColumnDefinition { Width = GridLength.Auto }
               },
                ColumnSpacing = 0
            };


            searchLayout.Children.Add(new Image { Source = "left.png", HeightRequest = 30, VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.StartAndExpand }, 0, 0);
            searchLayout.Children.Add(new Image { Source = "right.png", HeightRequest = 30, VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.StartAndExpand }, 2, 0);
            // The box shows a placeholder label, not an Entry, so the row cannot take text itself.
            // The scanner image inside it is created hidden.
            searchLayout.Children.Add(new StackLayout
            {
                BackgroundColor = Color.White,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal,
                Children =
                    {
                        new StackLayout
                        {
                            Orientation = StackOrientation.Horizontal,
                            Children =
                            {
                                new Image{Source = "topSearch.png", WidthRequest = 18, HeightRequest = 18, VerticalOptions=LayoutOptions.CenterAndExpand, HorizontalOptions = LayoutOptions.StartAndExpand,Margin=new Thickness(11, 0, 0, 0)},
                                new Label
                                {
                                    Text = "请输入楼盘名称...",
                                    FontSize = 10,
                                    TextColor = Color.FromHex("#afafaf"),
                                    VerticalOptions = LayoutOptions.CenterAndExpand
                                }
                            }
                        },
                        new Image
                        {
                            Source = "topScanner.png",
                            IsVisible = false,
                            WidthRequest = 22,
                            HeightRequest = 22,
                            VerticalOptions = LayoutOptions.CenterAndExpand,
                            HorizontalOptions = LayoutOptions.EndAndExpand,
                            Margin=new Thickness(0,0,11,0)
                        }
                    }
            }, 1, 0);
            // This box is added after the search box in the same cell, so it is drawn on top. It
            // catches every tap on column 1 and routes it to SearchCommand.
            var corBox = new BoxView { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand, BackgroundColor = Color.Transparent };
            searchLayout.Children.Add(corBox, 1, 0);
            var corgesture = new TapGestureRecognizer();
            corgesture.SetBinding(TapGestureRecognizer.CommandProperty, nameof(ViewModel.SearchCommand));
            corBox.GestureRecognizers.Add(corgesture);


            // On iOS the items go into row 1 of the navigation grid, elsewhere into row 0. In the
            // non-iOS branch the tap box is added before the arrow image, so the image lies above
            // it; both carry the same gesture either way.
            if (Device.RuntimePlatform == Device.iOS)
            {
                _navigation.Children.Add(NullHousePageReturnImage, 0, 1);
                _navigation.Children.Add(returnLayout, 0, 1);
                _navigation.Children.Add(searchLayout, 1, 1);
                _navigation.Children.Add(NullHousePageReturn, 2, 1);
            }
            else
            {
                _navigation.Children.Add(returnLayout, 0, 0);
                _navigation.Children.Add(NullHousePageReturnImage, 0, 0);
                _navigation.Children.Add(searchLayout, 1, 0);
                _navigation.Children.Add(NullHousePageReturn, 2, 0);
            }
            // The right-hand title text is shown. OnRightTextClick, overridden below, reacts by
            // calling GoHistory.
            RightText_Visible = true;
            RightText = "历史报备";
            // The left icon and center tap gestures come from the base page. They get the same
            // ReturnCommand and SearchCommand as the navigation grid.
            var leftTap = GetLeftIconClickGesture();
            var centerTap = GetCenterClickGesture();
            leftTap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(ViewModel.ReturnCommand));
            centerTap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(ViewModel.SearchCommand));

            // InitControl creates _newHouseListView, _NewHouseLayout and _filterControl, and
            // SetBindings binds all three. Swapping these two calls would make SetBindings
            // dereference null fields.
            InitTitleLayout();
            InitControl();
            SetBindings();

            // Empty-state panel: an image, a message bound to nullListLabelText, and a retry
            // button. On iOS the image sits 120 units from the top instead of 100.
            nullListImage = new Image { HeightRequest = 182, WidthRequest = 205, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Start, Source = "houseNull.png", Aspect = Aspect.AspectFit };
            if (Device.RuntimePlatform == Device.iOS)
            {
                nullListImage.Margin = new Thickness(0, 120, 0, 30);
            }
            else
            {
                nullListImage.Margin = new Thickness(0, 100, 0, 30);
            }
            // The literal Text is only a starting value. The binding on the next line replaces it
            // once the model supplies nullListLabelText.
            nullListLabel = new Label { HorizontalOptions = LayoutOptions.FillAndExpand, FontSize = 14, Text = "暂无新房信息", Margin = new Thickness(0, 0, 0, 14), TextColor = Color.FromHex("#afafaf"), HorizontalTextAlignment = TextAlignment.Center, VerticalOptions = LayoutOptions.Start };
            nullListLabel.SetBinding(Label.TextProperty, nameof(ViewModel.nullListLabelText));
            RefreshBtn = new Label { HorizontalOptions = LayoutOptions.Center, WidthRequest = 125, HeightRequest = 35, FontSize = 14, Text = "刷新重试", TextColor = Color.FromHex("#ffa509"), BackgroundColor = Color.White, HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center };
            // The orange wrapper has 1-unit padding around the white label, so a thin orange edge
            // shows around it and the pair looks like an outlined button.
            RefreshBtnLayout = new StackLayout { WidthRequest = 125, HeightRequest = 35, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Start, Padding = new Thickness(1, 1, 1, 1), BackgroundColor = Color.FromHex("#ffa509"), Children = { RefreshBtn } };
            var refreshTap = new TapGestureRecognizer();
            // The tap recognizer is on the wrapper, so taps on both the edge and the label fire
            // RefreshBtnCommand. The button is shown only while isRefreshBtn is true.
            refreshTap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(ViewModel.RefreshBtnCommand));
            RefreshBtnLayout.GestureRecognizers.Add(refreshTap);
            RefreshBtnLayout.SetBinding(StackLayout.IsVisibleProperty, nameof(ViewModel.isRefreshBtn));
            nullLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Padding = new Thickness(0, 0, 0, 0),
                Children = { nullListImage, nullListLabel, RefreshBtnLayout },
            };
            // The whole empty-state panel is shown only while isNullLayout is true. It lies above
            // the house list in the same grid cell.
            nullLayout.SetBinding(StackLayout.IsVisibleProperty, nameof(ViewModel.isNullLayout));

            // A half-transparent black cover shown while BgVisible is true. Tapping it fires
            // BgCommand.
            StackLayout BgCover = new StackLayout
            {
                BackgroundColor = Color.FromRgba(0, 0, 0, 0.5),
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.Fill,
            }.Apply(e =>
            {
                e.SetBinding(StackLayout.IsVisibleProperty, nameof(ViewModel.BgVisible));
                var gesture = new TapGestureRecognizer();
                gesture.SetBinding(TapGestureRecognizer.CommandProperty, nameof(ViewModel.BgCommand));
                e.GestureRecognizers.Add(gesture);
            });

            // 筛选控件Layout
            var FilterLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.Start,
                Spacing = 0,
                BackgroundColor = Color.White,
                IsVisible = true,
            }.Apply(e =>
            {
                // The panel's height follows FilterLayoutHeight from the model, not its own
                // content, so the model decides how tall the open drop-down is.
                e.SetBinding(StackLayout.HeightRequestProperty, nameof(ViewModel.FilterLayoutHeight));
                e.SetBinding(StackLayout.IsVisibleProperty, nameof(ViewModel.FilterIsVisible));
            });
            // 楼盘列表
            var HouseFilter = BuildListView().Apply(e =>
            {
                // Each filter list turns off pull-to-refresh and aligns to the top. Its tapped
                // items are cast to PivotItemModel and passed to the model by the handlers below.
                e.IsPullToRefreshEnabled = false;
                e.VerticalOptions = LayoutOptions.Start;
                e.ItemTemplate = new DataTemplate(typeof(FilterCell));
                e.SetBinding(ItemsView<Cell>.ItemsSourceProperty, nameof(ViewModel.HouseFilterList));
                e.SetBinding(ListView.IsVisibleProperty, nameof(ViewModel.HouseFilterVisible));
                e.ItemTapped += HouseFilter_ItemTapped;
            });
            FilterLayout.Children.Add(HouseFilter);
            // 商圈列表
            var SQFilter = BuildListView().Apply(e =>
            {
                e.IsPullToRefreshEnabled = false;
                e.VerticalOptions = LayoutOptions.Start;
                e.ItemTemplate = new DataTemplate(typeof(FilterCell));
                e.SetBinding(ItemsView<Cell>.ItemsSourceProperty, nameof(ViewModel.SQFilterList));
                e.SetBinding(ListView.IsVisibleProperty, nameof(ViewModel.SQFilterVisible));
                e.ItemTapped += SQFilter_ItemTapped;
            });
            FilterLayout.Children.Add(SQFilter);
            // 价格列表
            var PriceFilter = BuildListView().Apply(e =>
            {
                e.IsPullToRefreshEnabled = false;
                e.VerticalOptions = LayoutOptions.Start;
                // Unlike the two lists above, PriceFilter has no IsVisible binding of its own.
                // PriceFilterLayout, which also holds the custom price row, shows and hides it.
                e.ItemTemplate = new DataTemplate(typeof(PriceFilterCell));
                e.SetBinding(ItemsView<Cell>.ItemsSourceProperty, nameof(ViewModel.PriceFilterList));
                e.ItemTapped += PriceFilter_ItemTapped;
            });
            // 自定义价格布局
            var PriceLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.FromHex("#eeeeee"),
                Spacing = 0,
                Padding = Device.OnPlatform(new Thickness(SetOppositeValue(15), 0, SetOppositeValue(15), 0), new Thickness(15, 0, 15, 0), new Thickness(15, 0, 15, 0)),
                Orientation = StackOrientation.Horizontal,
                HeightRequest = 55
            };

            // Custom price row, 55 units high: a caption, numeric Entries for the low and high
            // bound, a unit label, and a confirm button.
            PriceLayout.Children.Add(new Label
            {
                Text = "自定义",
                FontSize = 14,
                TextColor = Color.FromHex("#333333"),
                VerticalOptions = LayoutOptions.CenterAndExpand
            });
            // On iOS the margins go through SetOppositeValue; Android and Windows use the literal
            // 15 and 20 through Device.OnPlatform. PriceLayout's padding follows the same pattern.
            lowPrice = new Entry
            {
                Keyboard = Keyboard.Numeric,
                WidthRequest = 70,
                FontSize = 12,
                Placeholder = "最低",
                PlaceholderColor = Color.FromHex("#afafaf"),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Margin = Device.OnPlatform(new Thickness(SetOppositeValue(15), 0, SetOppositeValue(20), 0), new Thickness(15, 0, 20, 0), new Thickness(15, 0, 20, 0))
            }.Apply(e =>
            {
                // Text is bound to LowPrice. Focus and unfocus report the keyboard state to the
                // model.
                e.SetBinding(Entry.TextProperty, nameof(ViewModel.LowPrice));
                e.Focused += LowPrice_Focused;
                e.Unfocused += LowPrice_Unfocused;
                // Each edit is also passed, together with this Entry, to
                // EventArgsUtils.PriceTextChange. The lambda reads the lowPrice field only when
                // the event fires, and by then the assignment from Apply has completed, so it is
                // not null.
                e.TextChanged += (sender, args) => EventArgsUtils.PriceTextChange(this.ViewModel, lowPrice, args);
            });

            PriceLayout.Children.Add(lowPrice);
            highPrice = new Entry
            {
                Keyboard = Keyboard.Numeric,
                WidthRequest = 70,
                FontSize = 12,
                Placeholder = "最高",
                PlaceholderColor = Color.FromHex("#afafaf"),
                VerticalOptions = LayoutOptions.CenterAndExpand,
            }.Apply(e =>
            {
                // Same wiring as lowPrice, but bound to HighPrice. highPrice sets no margin of its
                // own.
                e.SetBinding(Entry.TextProperty, nameof(ViewModel.HighPrice));
                e.Focused += HighPrice_Focused;
                e.Unfocused += HighPrice_Unfocused;
                e.TextChanged += (sender, args) => EventArgsUtils.PriceTextChange(this.ViewModel, highPrice, args);
            });

            PriceLayout.Children.Add(highPrice);
            PriceLayout.Children.Add(new Label
            {
                FontSize = 14,
                TextColor = Color.FromHex("#333333"),
                Text = "元",
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Margin = Device.OnPlatform(new Thickness(SetOppositeValue(15), 0, SetOppositeValue(20), 0), new Thickness(15, 0, 20, 0), new Thickness(15, 0, 20, 0))
            });
            // A one-cell grid 30 units high. The background image and the centered label share
            // cell 0,0, with the label drawn on top, and taps anywhere on the grid fire
            // CustomePriceCommand.
            var alterPrice = new Grid
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                ColumnDefinitions = new ColumnDefinitionCollection(),
                RowDefinitions = { new RowDefinition { Height = 30 } }
            };
            alterPrice.Children.Add(new Image { Source = "buttonBg.png", VerticalOptions = LayoutOptions.Fill, HorizontalOptions = LayoutOptions.Fill }, 0, 0);
            alterPrice.Children.Add(new Label { Text = "确认", TextColor = Color.White, FontSize = 12, VerticalOptions = LayoutOptions.CenterAndExpand, HorizontalOptions = LayoutOptions.Fill, HorizontalTextAlignment = TextAlignment.Center }, 0, 0);

            var alterPriceGesture = new TapGestureRecognizer();
            alterPriceGesture.SetBinding(TapGestureRecognizer.CommandProperty, nameof(ViewModel.CustomePriceCommand));
            alterPrice.GestureRecognizers.Add(alterPriceGesture);
            PriceLayout.Children.Add(alterPrice);


            // PriceFilter and the custom price row are shown together while PriceFilterVisible is
            // true.
            var PriceFilterLayout = new StackLayout { Spacing = 0, Children = { PriceFilter, PriceLayout } }.Apply(e =>
            {
                e.SetBinding(StackLayout.IsVisibleProperty, nameof(ViewModel.PriceFilterVisible));
            });
            FilterLayout.Children.Add(PriceFilterLayout);


            // 更多布局
            var MoreFilterLayout = new StackLayout
            {
                BackgroundColor = Color.White,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            // Each GridLabelControl below follows a caption from CreateLabel and binds its
            // ItemsSource to one model list. Its tap handler flips MoreFilter.IsSelected.
            var TagList = new GridLabelControl().Apply(e =>
            {
                e.SetBinding(GridLabelControl.ItemsSourceProperty, nameof(ViewModel.TagList));
                e.ItemTapped += TagList_ItemSelected;
            });
            MoreFilterLayout.Children.Add(CreateLabel("标签"));
            MoreFilterLayout.Children.Add(TagList);
            var HxList = new GridLabelControl().Apply(e =>
            {
                e.SetBinding(GridLabelControl.ItemsSourceProperty, nameof(ViewModel.HXList));
                e.ItemTapped += HxList_ItemTapped;
            });
            MoreFilterLayout.Children.Add(CreateLabel("户型"));
            MoreFilterLayout.Children.Add(HxList);

            var XzList = new GridLabelControl().Apply(e =>
            {
                e.SetBinding(GridLabelControl.ItemsSourceProperty, nameof(ViewModel.XZList));
                e.ItemTapped += XzList_ItemTapped;
            });
            MoreFilterLayout.Children.Add(CreateLabel("性质"));
            MoreFilterLayout.Children.Add(XzList);

            // kpList is kept in a field, while the other tag grids stay local variables.
            kpList = new GridLabelControl().Apply(e =>
            {
                e.SetBinding(GridLabelControl.ItemsSourceProperty, nameof(ViewModel.KPList));
                e.ItemTapped += KpList_ItemTapped;
            });
            MoreFilterLayout.Children.Add(CreateLabel("开盘时间"));
            MoreFilterLayout.Children.Add(kpList);


            var AreaList = new GridLabelControl().Apply(e =>
            {
                e.SetBinding(GridLabelControl.ItemsSourceProperty, nameof(ViewModel.AreaList));
                e.ItemTapped += AreaList_ItemTapped;
            });
            MoreFilterLayout.Children.Add(CreateLabel("面积"));
            MoreFilterLayout.Children.Add(AreaList);


            var CQList = new GridLabelControl().Apply(e =>
            {
                e.SetBinding(GridLabelControl.ItemsSourceProperty, nameof(ViewModel.CQList));
                e.ItemTapped += CqList_ItemTapped;
            });
            MoreFilterLayout.Children.Add(CreateLabel("产权年限"));
            MoreFilterLayout.Children.Add(CQList);

            var ZXList = new GridLabelControl().Apply(e =>
            {
                e.SetBinding(GridLabelControl.ItemsSourceProperty, nameof(ViewModel.DecorationsList));
                e.ItemTapped += ZxList_ItemTapped;
            });
            MoreFilterLayout.Children.Add(CreateLabel("装修"));
            MoreFilterLayout.Children.Add(ZXList);

            var BuildTypeList = new GridLabelControl().Apply(e =>
            {
                e.SetBinding(GridLabelControl.ItemsSourceProperty, nameof(ViewModel.BuildTypeList));
                e.ItemTapped += BuildTypeList_ItemTapped;
            });
            MoreFilterLayout.Children.Add(CreateLabel("建筑类型"));
            MoreFilterLayout.Children.Add(BuildTypeList);
            // Footer of the more-filters panel. The star, auto, star columns put the divider in
            // the narrow middle column and give reset and confirm equal halves. Row 0 holds a
            // line, and row 1 is 48 units high.
            var bottomLayout = new Grid
            {
                RowSpacing = 0,
                VerticalOptions = LayoutOptions.EndAndExpand,
                ColumnDefinitions = {
                   new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                   new ColumnDefinition { Width = GridLength.Auto },
                   new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
               },
                RowDefinitions =
                {
                   new RowDefinition { Height=GridLength.Auto},
                   new RowDefinition { Height = 48 },
               }
            };
            // Children.Add(view, left, right, top, bottom) treats right and bottom as exclusive.
            // So 0,3,0,1 spans all three columns of row 0.
            bottomLayout.Children.Add(CreateHorLine(),0,3,0,1);
            var resetLabel = new Label { Text = "重置", FontSize = 18, TextColor = Color.FromHex("#333333"),
                VerticalOptions = LayoutOptions.CenterAndExpand, HorizontalOptions = LayoutOptions.CenterAndExpand };
           
            var okLabel = new Label { Text = "确认", FontSize = 18, TextColor = Color.FromHex("#333333"),
                VerticalOptions = LayoutOptions.CenterAndExpand, HorizontalOptions = LayoutOptions.CenterAndExpand };

            var resetLabelGesture = new TapGestureRecognizer();
            resetLabelGesture.SetBinding(TapGestureRecognizer.CommandProperty, nameof(ViewModel.ResetCommand));
            var okLabelGesture = new TapGestureRecognizer();
            okLabelGesture.SetBinding(TapGestureRecognizer.CommandProperty, nameof(ViewModel.OKCommand));

            bottomLayout.Children.Add(resetLabel, 0, 1);
            // A transparent BoxView over the label's cell takes the tap, so the whole half-width
            // cell fires ResetCommand, not only the text. okLayout does the same for OKCommand.
            var resetLayout = new BoxView { HorizontalOptions = LayoutOptions.Fill, VerticalOptions = LayoutOptions.Fill, BackgroundColor = Color.Transparent };
            resetLayout.GestureRecognizers.Add(resetLabelGesture);
            bottomLayout.Children.Add(resetLayout, 0, 1);
            bottomLayout.Children.Add(CreateVertLine(), 1, 1);
            bottomLayout.Children.Add(okLabel, 2, 1);
            var okLayout = new BoxView { HorizontalOptions = LayoutOptions.Fill, VerticalOptions = LayoutOptions.Fill, BackgroundColor = Color.Transparent };
            okLayout.GestureRecognizers.Add(okLabelGesture);
            bottomLayout.Children.Add(okLayout, 2, 1);

            // Only the tag grids scroll. bottomLayout sits outside the ScrollView, so reset and
            // confirm stay in view.
            var subScroll = new ScrollView
            {
                Content = MoreFilterLayout
            };


            var RootMoreFilterLayout = new StackLayout { Spacing = 0, Children = { subScroll, bottomLayout } };
            RootMoreFilterLayout.SetBinding(StackLayout.IsVisibleProperty, nameof(ViewModel.MoreFilterVisible));
            FilterLayout.Children.Add(RootMoreFilterLayout);


            // Single-cell grid: children added later to cell 0,0 are drawn over earlier ones.
            var MainGrid = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            RootAbsoL = new AbsoluteLayout();
            MainStackL = new StackLayout();//主布局
                                           //主StackLayout添加公共控件


            if (Device.RuntimePlatform == Device.iOS)
            {
                // iOS order, top to bottom: title bar, filter control, a divider, then MainGrid,
                // with zero spacing.
                StackLayout stackLayoutiOS = new StackLayout();
                stackLayoutiOS.Spacing = 0;
                stackLayoutiOS.Children.Add(titleLayout);            //添加顶部栏
                stackLayoutiOS.Children.Add(_filterControl);         //添加筛选
                stackLayoutiOS.Children.Add(CreateHorLine());        //添加分割线
                stackLayoutiOS.Children.Add(MainGrid);               //添加刷新界面

                // Layers from bottom to top: house list, empty-state panel, dimming cover, filter
                // panels. The cover dims the list but not the open filter panel above it, and taps
                // on the uncovered part reach BgCommand.
                MainGrid.Children.Add(_newHouseListView, 0, 0);//添加listview

                MainGrid.Children.Add(nullLayout, 0, 0);

                MainGrid.Children.Add(BgCover, 0, 0);
                //添加遮罩层
                MainGrid.Children.Add(FilterLayout, 0, 0);//添加筛选控件


                MainStackL = stackLayoutiOS;


            }
            else
            {
                // Same layer order as the iOS branch. Only the order of building the grid and the
                // stack differs.
                MainGrid.Children.Add(_newHouseListView, 0, 0);
                MainGrid.Children.Add(nullLayout, 0, 0);
                MainGrid.Children.Add(BgCover, 0, 0);//添加遮罩层

                MainGrid.Children.Add(FilterLayout, 0, 0);//添加筛选控件

                StackLayout stackLayoutAnd = new StackLayout();
                stackLayoutAnd.Spacing = 0;
                stackLayoutAnd.Children.Add(titleLayout);             //添加公共顶部
                stackLayoutAnd.Children.Add(_filterControl);          //添加筛选
                stackLayoutAnd.Children.Add(CreateHorLine());        //添加分割线
                stackLayoutAnd.Children.Add(MainGrid);                //添加刷新界面


                MainStackL = stackLayoutAnd;

            }

            RootAbsoL = new AbsoluteLayout();
            RootAbsoL.Children.Add(MainStackL);

            // Proportional bounds of 0,0,1,1 with AbsoluteLayoutFlags.All make MainStackL fill the
            // whole AbsoluteLayout at any size.
            AbsoluteLayout.SetLayoutBounds(MainStackL, new Rectangle(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(MainStackL, AbsoluteLayoutFlags.All);
            Content = RootAbsoL;

            

        }

        /// <summary>
        /// Returns searchLayout when the base page asks for its title center view.
        /// </summary>
        public override View GetTitleCenterView()
        {
            return searchLayout;
        }
        /// <summary>
        /// Focus leaving either price Entry calls KeyBoardHidden, and focus entering calls
        /// KeyBordInputting. Both Entries use this same pair of behaviors.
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
        /// Runs each time the page appears and sets NavigationVisible to true, which shows the
        /// navigation grid bound to it.
        /// </summary>
        protected override void OnAppearing()
        {
            ViewModel.NavigationVisible = true;
        }

        /// <summary>
        /// Items are cast with as, so an item that is not a PivotItemModel reaches the model as
        /// null.
        /// </summary>
        private void PriceFilter_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var pivotItemModel = e.Item as PivotItemModel;
            ViewModel.PriceFilter(pivotItemModel);
        }

        private void SQFilter_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var pivotItemModel = e.Item as PivotItemModel;
            ViewModel.BusinessCircleFilter(pivotItemModel);
        }

        /// <summary>
        /// async void so the handler can await HouseTypeFilter; the ItemTapped event does not wait
        /// for it to finish.
        /// </summary>
        private async void HouseFilter_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var pivotItemModel = e.Item as PivotItemModel;
            await ViewModel.HouseTypeFilter(pivotItemModel);
        }
        /// <summary>
        /// The BuildTypeList, ZxList, CqList, XzList and TagList handlers only flip IsSelected on
        /// the tapped item. Other items keep their state, so several can be selected at once.
        /// </summary>
        private void BuildTypeList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var dataItem = e.Item as MoreFilter;
            dataItem.IsSelected = !dataItem.IsSelected;
        }

        private void ZxList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var dataItem = e.Item as MoreFilter;
            dataItem.IsSelected = !dataItem.IsSelected;
        }

        private void CqList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var dataItem = e.Item as MoreFilter;
            dataItem.IsSelected = !dataItem.IsSelected;
        }

        /// <summary>
        /// Single-select: flip the tapped item, then clear every item whose Index differs. Example:
        /// with item 1 selected, tapping item 3 selects 3 and clears 1; tapping 3 again clears it,
        /// leaving none selected.
        /// </summary>
        private void AreaList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var dataItem = e.Item as MoreFilter;
            dataItem.IsSelected = !dataItem.IsSelected;
            foreach (var item in ViewModel.AreaList)
            {
                if (dataItem.Index != item.Index)
                {
                    item.IsSelected = false;
                }
            }
        }

        /// <summary>
        /// Same single-select rule as AreaList, applied to KPList.
        /// </summary>
        private void KpList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var dataItem = e.Item as MoreFilter;
            dataItem.IsSelected = !dataItem.IsSelected;
            foreach (var item in ViewModel.KPList)
            {
                if (dataItem.Index != item.Index)
                {
                    item.IsSelected = false;
                }
            }
        }

        private void XzList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var dataItem = e.Item as MoreFilter;
            dataItem.IsSelected = !dataItem.IsSelected;
        }

        /// <summary>
        /// Same single-select rule, applied to HXList. Items that share the tapped Index are left
        /// as they are.
        /// </summary>
        private void HxList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var dataItem = e.Item as MoreFilter;
            dataItem.IsSelected = !dataItem.IsSelected;
            foreach (var item in ViewModel.HXList)
            {
                if (dataItem.Index != item.Index)
                {
                    item.IsSelected = false;
                }
            }
        }

        private void TagList_ItemSelected(object sender, ItemTappedEventArgs e)
        {
            var dataItem = e.Item as MoreFilter;
            dataItem.IsSelected = !dataItem.IsSelected;
        }


        /// <summary>
        /// Binds the house list's items, refresh state and refresh command, the count banner's
        /// visibility, and the filter bar's items. It needs InitControl to have created these
        /// controls first.
        /// </summary>
        void SetBindings()
        {
            _newHouseListView.SetBinding(ItemsView<Cell>.ItemsSourceProperty, nameof(ViewModel.NewHouseList));
            // IsRefreshing follows NewHouseRefreash, so the model ends the pull-to-refresh spinner
            // by setting that property to false.
            _newHouseListView.SetBinding(ListView.IsRefreshingProperty, nameof(ViewModel.NewHouseRefreash));
            _newHouseListView.SetBinding(ListView.RefreshCommandProperty, nameof(ViewModel.RefreshCommand));
            _newHouseListView.SetBinding(ListView.IsVisibleProperty, nameof(ViewModel.isNewHouseList));
            _NewHouseLayout.SetBinding(Grid.IsVisibleProperty, nameof(ViewModel.NewHouseCountVisible));
            _filterControl.SetBinding(FilterControl.ItemsSourceProperty, nameof(ViewModel.FilterList));
        }
        /// <summary>
        /// Creates the filter bar, the count banner of new listings with its close image, and the
        /// house ListView.
        /// </summary>
        void InitControl()
        {

            _filterControl = new FilterControl();
            _filterControl.ItemTapped += _filterControl_ItemTapped;

            _closeImage = new Image { Source = "close.png", VerticalOptions = LayoutOptions.CenterAndExpand, HorizontalOptions = LayoutOptions.EndAndExpand, Margin = new Thickness(0, 0, 15, 0) };
            var ImageGestureRecognizer = new TapGestureRecognizer();
            ImageGestureRecognizer.Tapped += ImageGesture_Tapped;
            _closeImage.GestureRecognizers.Add(ImageGestureRecognizer);

            // Banner grid in one 30-unit row: fixed 100-unit side columns, a star middle column
            // holding the count text, and the close image in column 2.
            _NewHouseLayout = new Grid { BackgroundColor = Color.FromHex("#efefef"), RowSpacing = 0, ColumnDefinitions = { new ColumnDefinition { Width = 100 }, new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) }, new ColumnDefinition { Width = 100 } }, RowDefinitions = { new RowDefinition { Height = 30 } } };
            _NewHouseLayout.Children.Add(FenviVex.Common.UIFactory.CreateHorLine(), 0, 3, 0, 1);
            var _newHouseCount = new Label { Text = "", VerticalOptions = LayoutOptions.CenterAndExpand, FontSize = 12, TextColor = FenviVex.Common.UIFactory.COLOR_PRIMARY_FONTSIZE };
            // The count label starts empty and takes its text from NewHouseCount. It sits between
            // two fixed labels.
            _newHouseCount.SetBinding(Label.TextProperty, nameof(ViewModel.NewHouseCount));
            _NewHouseLayout.Children.Add(new StackLayout
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    new Label{Text="您有",VerticalOptions=LayoutOptions.CenterAndExpand,FontSize=12,TextColor=Color.FromHex("#333333") },
                    _newHouseCount,
                    new Label{Text="条最新房源",VerticalOptions=LayoutOptions.CenterAndExpand,FontSize=12,TextColor=Color.FromHex("#ffa509") }
                }
            }, 1, 0);
            _NewHouseLayout.Children.Add(_closeImage, 2, 0);

            var stackLayout = new StackLayout();
            stackLayout.Children.Add(titleLayout);
            stackLayout.Children.Add(_filterControl);
            stackLayout.Children.Add(CreateHorLine());

            // Fixed 100-unit rows with no separators. ItemAppearing drives paging, and the footer
            // shows the loading or end text.
            _newHouseListView = new ListView { RowHeight = 100, IsPullToRefreshEnabled = true, SeparatorVisibility = SeparatorVisibility.None, SeparatorColor = Color.Transparent };
            _newHouseListView.VerticalOptions = LayoutOptions.FillAndExpand;
            _newHouseListView.ItemAppearing += _newHouseListView_ItemAppearing;
            _newHouseListView.Footer = SetFooter();
            _newHouseListView.ItemTemplate = new DataTemplate(typeof(NewHouseCell));
            _newHouseListView.IsRefreshing = false;
        }

        /// <summary>
        /// Passes the tapped filter bar item to FilterSelect as a PivotItemModel, or as null if the
        /// cast fails.
        /// </summary>
        private void _filterControl_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var pivotItem = e.Item as PivotItemModel;
            ViewModel.FilterSelect(pivotItem);
        }

        /// <summary>
        /// Static, so it binds only by property name. The label text follows FooterLabel and the
        /// stack's visibility follows IsFooterShow, both resolved against whatever binding context
        /// the footer gets.
        /// </summary>
        public static StackLayout SetFooter()
        {
            var loadingLabel = new Label { Text = "加载中...", FontSize = 12, TextColor = Color.FromHex("#afafaf"), HorizontalOptions = LayoutOptions.Center, Margin = new Thickness(0, 5, 0, 5) };

            var stack1 = new StackLayout
            {
                Children =
                {
                   loadingLabel
                },

            };
            loadingLabel.SetBinding(Label.TextProperty, nameof(NewHousePageModel.FooterLabel));
            stack1.SetBinding(StackLayout.IsVisibleProperty, nameof(NewHousePageModel.IsFooterShow));
            return stack1;
        }

        /// <summary>
        /// Paging trigger. When the appearing row has the same HouseId as the list's last item, a
        /// row count that is a positive multiple of ten loads page Count / 10; otherwise the footer
        /// shows the end text. Example: 20 rows loads page 2, while 23 rows shows the footer.
        /// </summary>
        private void _newHouseListView_ItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            // Any exception in this block is caught and discarded, for example when LastOrDefault
            // returns null on an empty list. So this handler does not let exceptions escape while
            // scrolling.
            try
            {
                var item = e.Item as NewHouseData;
                if (item.HouseId == ViewModel.NewHouseList.LastOrDefault().HouseId)
                {
                    if (ViewModel.NewHouseList.Count > 0 && ViewModel.NewHouseList.Count % 10 == 0)
                    {
                        ViewModel.LoadNewHouseData(ViewModel.NewHouseList.Count / 10, false, false);
                    }
                    else
                    {
                        // Both model properties are set, so the footer bound to them becomes
                        // visible with the end-of-list text.
                        ViewModel.IsFooterShow = true;
                        ViewModel.FooterLabel = "没有更多";
                    }
                }
            }
            catch (Exception )
            {
            }
        }

        /// <summary>
        /// Hides the count banner by setting IsVisible directly, without going through
        /// NewHouseCountVisible in the model.
        /// </summary>
        private void ImageGesture_Tapped(object sender, EventArgs e)
        {
            this._NewHouseLayout.IsVisible = false;
        }

        /// <summary>
        /// Caption above each tag grid, indented 15 units, with 15 units above and 8 below.
        /// </summary>
        public Label CreateLabel(string text)
        {
            return new Label { FontSize = 14, TextColor = Color.FromHex("#333333"), Text = text, Margin = new Thickness(15, 15, 0, 8) };
        }
        /// <summary>
        /// The right title text opens the history view through the model's GoHistory.
        /// </summary>
        public override void OnRightTextClick(object obj, EventArgs args)
        {
            ViewModel.GoHistory();
        }
    }
}
