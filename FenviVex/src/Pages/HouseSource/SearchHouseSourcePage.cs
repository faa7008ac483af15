/*
 * Builds a house-source search page entirely in code, with a custom top bar (search-type label,
 * rotating arrow, search image, text entry, hidden scanner image, cancel label), a grey strip, a
 * history caption and a history list whose footer holds a clear-history label. The constructor
 * first creates the entry and list, then assembles the layout around them and shows it as the page
 * content. Almost every value and command comes through bindings to SearchHouseSourcePageModel,
 * resolved against whatever BindingContext the page receives. Searches start from the search
 * image, the entry's platform-specific submit event or a history row, and each route calls into
 * the view model.
 */
using System;
using FreshMvvm;
using Xamarin.Forms;
using FenviVex.Common;
using FenviVex.Control;
using FenviVex.Services;
using Xamarin.Forms.Xaml;
using FenviVex.Models;
using FenviVex.PageModels;
using FenviVex.PageModels.HouseSource;


namespace FenviVex.Pages.HouseSource
{
    public class SearchHouseSourcePage : BaseContentPage
    {
        /// <summary>
        /// Backing fields for the properties below; each setter raises OnPropertyChanged only when
        /// the new value differs from the stored one according to Equals.
        /// </summary>
        private StackLayout _RootStackL;
        private ScrollView _RooScrollV;

        /// <summary>
        /// Created in InitCtrlsForThisView and later placed inside the top bar, so it must exist
        /// before SetCoustomNavBar runs.
        /// </summary>
        private EntryExt _TopSearchBar;          //搜索框

        private StackLayout _showSearchType;
        private ListView _showHistoryLisV;

        private Label _doHotSearchItemLab;
        private Label _doClearHisLab;

        /// <summary>
        /// Public so the view model can reach them. Both are assigned only inside SetCoustomNavBar,
        /// so they stay null until the layout has been built.
        /// </summary>
        public Label _ShowSearchTypeLab;        //上方左边显示label
        public Label _DoCancelLab;              //右方取消label
        private Image _DoChaceTypeImgV;         //旋转下方符号
        private Image _SerechImgV;              //刷子图片
        private Image _ScannerImgV;             //扫描图片


        /// <summary>
        /// Assigning the same instance again is a no-op, so no duplicate change notification is
        /// raised.
        /// </summary>
        private StackLayout RootStackL
        {
            set
            {
                if (Equals(_RootStackL, value)) return;
                _RootStackL = value;
                OnPropertyChanged("RootStackL");
            }
            get { return _RootStackL; }
        }

        private ScrollView RooScrollV
        {
            set
            {
                if (Equals(_RooScrollV, value)) return;
                _RooScrollV = value;
                OnPropertyChanged("RooScrollV");
            }
            get { return _RooScrollV; }
        }

        public EntryExt TopSearchBar
        {
            set
            {
                if (Equals(_TopSearchBar, value)) return;
                _TopSearchBar = value;
                OnPropertyChanged("TopSearchBar");
            }
            get { return _TopSearchBar; }
        }


        public ListView ShowHistoryLisV
        {
            set
            {
                if (Equals(_showHistoryLisV, value)) return;
                _showHistoryLisV = value;
                OnPropertyChanged("ShowHistoryLisV");
            }
            get { return _showHistoryLisV; }

        }

        public Label DoHotSearchItemLab  //搜索热门项目事件
        {
            set
            {
                if (Equals(_doHotSearchItemLab, value)) return;
                _doHotSearchItemLab = value;
                OnPropertyChanged("DoHotSearchItemLab");
            }
            get { return _doHotSearchItemLab; }
        }

        public Label DoClearHisLab               //搜索清除历史事件
        {
            set
            {
                if (Equals(_doClearHisLab, value)) return;
                _doClearHisLab = value;
                OnPropertyChanged("DoClearHisLab");
            }
            get { return _doClearHisLab; }

        }

        /// <summary>
        /// Yields null while BindingContext is unset or holds another type, and the event handlers
        /// that call ViewModel.Search assume it is set.
        /// </summary>
        public SearchHouseSourcePageModel ViewModel
        {
            get { return BindingContext as SearchHouseSourcePageModel; }
        }


        /// <summary>
        /// The order of the three steps matters: SetLayoutWithCtrls places TopSearchBar,
        /// ShowHistoryLisV and DoClearHisLab, which InitCtrlsForThisView must have created first,
        /// and Content can only be set once RootStackL exists.
        /// </summary>
        public SearchHouseSourcePage()
        {
            NavigationPage.SetHasNavigationBar(this, false);
            this.Title = "搜索房源";

            //控件创建，包括事件，属性
            InitCtrlsForThisView();

            //所有创建的控件 和对应的ViewModel之间的绑定
            SetBindingForThisCtrls();

            //布局控件
            SetLayoutWithCtrls();
            Content = RootStackL;

        }

        /// <summary>
        /// Returns the orange header row. It also assigns _ShowSearchTypeLab, _DoChaceTypeImgV,
        /// _SerechImgV, _ScannerImgV and _DoCancelLab as side effects, so those fields are filled
        /// only after this method runs.
        /// </summary>
        private StackLayout SetCoustomNavBar()
        {
            Image _leftArrowImg = new Image()
            {
                Source = "left.png",
                HeightRequest = 32,
                Aspect = Aspect.AspectFit,//保持比例
            };
            Image __rightArrowImg = new Image()
            {
                Source = "right.png",
                HeightRequest = 32,
                Aspect = Aspect.AspectFit,//保持比例
            };

            // A single recognizer is added to both the type label and the arrow image, so tapping
            // either one runs DoChaceTypeImgVGerCommand.
            var _LeftArrowTapG = new TapGestureRecognizer();   //向左箭头Ges
            // Typed expression bindings are resolved at runtime against the page's BindingContext,
            // so the command stays unset until that context is a SearchHouseSourcePageModel.
            _LeftArrowTapG.SetBinding<SearchHouseSourcePageModel>(TapGestureRecognizer.CommandProperty, vm => vm.DoChaceTypeImgVGerCommand);  //向左箭头Commd bind

            _ShowSearchTypeLab = new Label()   //顶部显示搜索栏Type Label 
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalTextAlignment = TextAlignment.Center,
                TextColor = Color.FromHex("#afafaf"),
                FontSize = 13,
            };
            _ShowSearchTypeLab.SetBinding<SearchHouseSourcePageModel>(Label.TextProperty, vm => vm.TopSearchTypeStr);
            _ShowSearchTypeLab.GestureRecognizers.Add(_LeftArrowTapG);

            _DoChaceTypeImgV = new Image()   //向左箭头图片
            {
                Source = "pullImgV",
                Aspect = Aspect.AspectFit,
                WidthRequest = 15,
                HeightRequest = 15
            };
            // The arrow's Rotation follows ImgVRotation, so the view model turns the arrow by
            // changing that value rather than by touching the image.
            _DoChaceTypeImgV.SetBinding<SearchHouseSourcePageModel>(VisualElement.RotationProperty, vm => vm.ImgVRotation);
            _DoChaceTypeImgV.GestureRecognizers.Add(_LeftArrowTapG);

            StackLayout _showll = new StackLayout()    //向左箭头Action所在的Layout
            {
                Spacing = 3,
                Orientation = StackOrientation.Horizontal,
                Children = { _ShowSearchTypeLab, _DoChaceTypeImgV }
            };
            var _vertLine = UIFactory.CreateVertLine();//垂直短线

            _SerechImgV = new Image()         //刷子图片
            {
                Source = "topSearch",
                Aspect = Aspect.AspectFit,
                WidthRequest = 20,
                HeightRequest = 22,

            };
            // Uses a plain Tapped handler rather than a command binding, so a tap goes through
            // SearchTapGer_Tapped and ViewModel.Search.
            TapGestureRecognizer _topSearchTap = new TapGestureRecognizer();
            _topSearchTap.Tapped += SearchTapGer_Tapped;
            _SerechImgV.GestureRecognizers.Add(_topSearchTap);

            // Hidden from the start; its command binding below is still attached, but an invisible
            // view cannot be tapped.
            _ScannerImgV = new Image()        //顶部扫描图片  暂时隐藏
            {
                Source = "topScanner",
                Aspect = Aspect.AspectFit,
                WidthRequest = 20,
                HeightRequest = 22,
                HorizontalOptions = LayoutOptions.End,
                IsVisible = false
            };

            TapGestureRecognizer _ScannerTapGer = new TapGestureRecognizer();
            _ScannerTapGer.SetBinding<SearchHouseSourcePageModel>(TapGestureRecognizer.CommandProperty, vm => vm.ScannerImgVGerCommand);
            _ScannerImgV.GestureRecognizers.Add(_ScannerTapGer);

            // Child order sets the left-to-right order: type label with arrow, divider, search
            // image, the expanding entry, then the scanner image.
            StackLayout _topSearchbarstackL = new StackLayout()
            {
                Children = 
                {        //顶部搜搜栏包括_ShowSearchTypeLab(筛选条件显示)到按钮Img箭头  输入框 "而顶部扫描可能没有"
                    _showll,_vertLine,_SerechImgV,
                    TopSearchBar,
                    _ScannerImgV,
                },

                Orientation = StackOrientation.Horizontal,
                BackgroundColor = Color.White,
                Spacing = 10,
                Padding = new Thickness(10, 5, 10, 5),
                HeightRequest = 30,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
            };

            // On iOS the spacing of 10 is replaced by whatever UIFactory.SetOppositeValue(10)
            // returns. Only the exact device string "IPHONE_SIZE_4.0" narrows the horizontal
            // padding from 10 to 2, while the vertical padding stays at 5.
            if (Device.RuntimePlatform == Device.iOS)
            {
                _topSearchbarstackL.Spacing = UIFactory.SetOppositeValue(10);
                // The device-type service is resolved from the FreshIOC container each time the
                // header is built; if it has not been registered, the resolve fails here.
                var t = FreshIOC.Container.Resolve<IDeviceTypServer>().GetDeviceTypeStrFunc();
                if (t == "IPHONE_SIZE_4.0")
                {
                    _topSearchbarstackL.Padding = new Thickness(2, 5, 2, 5);
                }
            }
            _DoCancelLab = new Label       //取消房源搜索Label
            {
                Text = "取消",
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.End,
                TextColor = Color.FromHex("#ffffff"),
                FontSize = 13,
                LineBreakMode = LineBreakMode.NoWrap
            };

            var _DoCancelTapGer = new TapGestureRecognizer();
            _DoCancelTapGer.SetBinding<SearchHouseSourcePageModel>(TapGestureRecognizer.CommandProperty, vm => vm.CancelGerCommand);
            _DoCancelLab.GestureRecognizers.Add(_DoCancelTapGer);

            // Wraps the search bar between the left and right arrow images with no spacing; only
            // the cancel label sits outside this group in the outer row.
            var _mainLayout = new StackLayout   //包括左中右左对应上文中_leftArrowImg
            {                                          //中_topSearchbarstackL
                Children = { _leftArrowImg, _topSearchbarstackL, __rightArrowImg },
                Orientation = StackOrientation.Horizontal,
                Spacing = 0,
                HeightRequest = 30,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };


            return new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(15, 21, 15, 10),
                BackgroundColor = Color.FromHex("#ffa509"),
                HeightRequest = 33,
                Children = { _mainLayout, _DoCancelLab }

            };

        }

        /// <summary>
        /// Calls Search directly; text typed into the entry reaches the view model through the
        /// TopSearchBarText binding.
        /// </summary>
        private void SearchTapGer_Tapped(object sender, EventArgs e)
        {
            ViewModel.Search();

        }

        void InitCtrlsForThisView()
        {
            //搜索输入区域
            TopSearchBar = new EntryExt()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Placeholder = "sis智能搜索...",
                WidthRequest = 120,
                FontSize = 11,
                TextColor = Color.FromHex("#afafaf"),
                PlaceholderColor = Color.FromHex("#afafaf")
            };
            // Exactly one submit handler is attached: on iOS the entry's Completed event (return
            // key), on other platforms EntryExt's SearchPressed, whose handler takes no arguments.
            if (Device.OS == TargetPlatform.iOS)    //计较搜索做出判断
            {                                         //当搜索按键按下之后会自动判断是否有匹配的textSourc
                TopSearchBar.Completed += TopSearchBar_Completed;
            }
            else
            {
                TopSearchBar.SearchPressed += Search_Droid;
            }

            // Entry.Text binds two-way by default, so TopSearchBarText already holds the typed
            // text when any of the search handlers runs.
            TopSearchBar.SetBinding<SearchHouseSourcePageModel>(Entry.TextProperty, vm => vm.TopSearchBarText);

            #region 下方搜索控件初始化
            // Rows have a fixed height of 45 because HasUnevenRows is false, and pull-to-refresh
            // is turned off, so the list only shows whatever ShowHistoryLisDatas holds.
            ShowHistoryLisV = UIFactory.BuildListView();
            ShowHistoryLisV.RowHeight = 45;
            ShowHistoryLisV.HasUnevenRows = false;
            ShowHistoryLisV.Margin = new Thickness(15, 0, 0, 0);
            ShowHistoryLisV.IsPullToRefreshEnabled = false;
            ShowHistoryLisV.VerticalOptions = LayoutOptions.Start;
            ShowHistoryLisV.SeparatorVisibility = SeparatorVisibility.None;
            ShowHistoryLisV.ItemTemplate = new DataTemplate(typeof(SearchHouseSource.SearHoueSrceListCell));
            ShowHistoryLisV.SetBinding<SearchHouseSourcePageModel>(ListView.ItemsSourceProperty, vm => vm.ShowHistoryLisDatas);
            ShowHistoryLisV.ItemTapped += ShowHistoryLisV_ItemTapped;
            // HeightRequest is bound two-way to ListVHeight, so the view model sets the list
            // height, and any change made to HeightRequest on the view is written back.
            ShowHistoryLisV.SetBinding<SearchHouseSourcePageModel>(VisualElement.HeightRequestProperty, vm => vm.ListVHeight, BindingMode.TwoWay);

            // Placed in the list footer below, so it always renders after the last history row,
            // and its visibility follows IsShowCleanItem.
            DoClearHisLab = new Label
            {
                Text = "清空历史记录",
                WidthRequest = 168,
                HeightRequest = 35,
                FontSize = 14,
                BackgroundColor = Color.FromHex("#ffa509"),
                TextColor = Color.FromHex("#ffffff"),
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.FillAndExpand,
            };

            var _clearHisTapGer = new TapGestureRecognizer();
            // Tapping the label runs DoClearHisLabGerComm; the page itself does not change the
            // list, so any update has to come through ShowHistoryLisDatas.
            _clearHisTapGer.SetBinding<SearchHouseSourcePageModel>(TapGestureRecognizer.CommandProperty, vm => vm.DoClearHisLabGerComm);
            DoClearHisLab.GestureRecognizers.Add(_clearHisTapGer);

            DoClearHisLab.SetBinding<SearchHouseSourcePageModel>(VisualElement.IsVisibleProperty, vm => vm.IsShowCleanItem);
            ShowHistoryLisV.Footer = new StackLayout { HorizontalOptions = LayoutOptions.FillAndExpand, Padding = new Thickness(0, 10, 0, 0), Children = { DoClearHisLab } };
            #endregion
        }

        /// <summary>
        /// Attached only on iOS; it fires when editing is completed, typically with the return key.
        /// </summary>
        private void TopSearchBar_Completed(object sender, EventArgs e)
        {
            ViewModel.Search();
        }

        /// <summary>
        /// Attached to SearchPressed only on platforms other than iOS.
        /// </summary>
        public void Search_Droid()
        {
            ViewModel.Search();

        }

        /// <summary>
        /// Empty; every binding is set at the point where its control is created.
        /// </summary>
        public void SetBindingForThisCtrls()
        {
        }

        void SetLayoutWithCtrls()
        {
            #region 搜索页面最右搜索TopBar
            var _HorLine = UIFactory.CreateHorLine();
            _HorLine.HeightRequest = 10;
            var _searchHistory = new Label
            {
                Text = "历史搜索",
                Margin = new Thickness(15, 10, 0, 0),
                TextColor = Color.FromHex("#333333"),
                FontSize = 14
            };
            // The "history search" caption is shown or hidden by the view model through
            // isHisSearchLab.
            _searchHistory.SetBinding<SearchHouseSourcePageModel>(VisualElement.IsVisibleProperty, vm => vm.isHisSearchLab);

            var _buildTypeLab = new Label
            {
                Margin = new Thickness(15, 0, 0, 0),
                FontSize = 12,
                TextColor = UIFactory.COLOR_GRAY_FONTSIZE,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            // A string-path binding, so "BuildType" is looked up by name on the BindingContext at
            // runtime and a misspelled or missing property just leaves the label blank.
            _buildTypeLab.SetBinding(Label.TextProperty, "BuildType");

            var _topStackL = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Fill,
                BackgroundColor = Color.FromHex("#eeeeee"),
                HeightRequest = 35,
                Margin = new Thickness(0, 0, 0, 10),
                Children =
                {
                    _buildTypeLab
                }
            };
            #endregion


            // With Spacing 0, the header, grey strip, caption and list sit directly on top of each
            // other.
            RootStackL = new StackLayout()
            {
                Spacing = 0,
                Children =
                    {
                        SetCoustomNavBar(),//Search下方搜索框搜索时右方显示按键View
                        _topStackL,
                        _searchHistory,
                        ShowHistoryLisV,
                    }
            };
            RooScrollV = new ScrollView { Content = RootStackL };
        }

        /// <summary>
        /// Looks up the tapped item as MoreFilter and passes its Title to SearchHot; an item of any
        /// other type makes the cast yield null, and reading Title then throws.
        /// </summary>
        void Control_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var item = e.Item as MoreFilter;
            ViewModel.SearchHot(item.Title);
        }

        /// <summary>
        /// Copies four fields of the tapped history row into a new SendParameterModel and passes it
        /// to HistorySearch. For example, a row whose HisSearchItemSre is "abc" is searched again
        /// with filterStr "abc" and that row's TradeType, RelatyType and UseType.
        /// </summary>
        void ShowHistoryLisV_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // The as cast yields null for an item of another type, and the property reads below
            // would then throw.
            var item = e.Item as SearchHouseSource.Search_HouseSourceItemsModel;
            var vm = BindingContext as SearchHouseSourcePageModel;

            var sendP = new SendParameterModel();
            sendP.filterStr = item.HisSearchItemSre;
            sendP.TradeTypeNumber = item.TradeType;
            sendP.ReleatyType = item.RelatyType;
            sendP.UseType = item.UseType;
            vm.HistorySearch(sendP);
        }


        /// <summary>
        /// Focuses the entry every time the page appears, so typing can begin immediately on each
        /// visit.
        /// </summary>
        protected override void OnAppearing()
        {
            TopSearchBar.Focus();
        }

    }
}
