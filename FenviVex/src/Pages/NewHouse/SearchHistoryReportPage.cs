/*
 * Builds a search page in code: an orange header holds a tap-to-search icon, a search entry, a
 * hidden scanner icon and a cancel label, and below it come a history heading and a list of past
 * searches with a clear-history footer. The constructor creates the entry and the list first, then
 * builds the header and root layout that embed them. Most behaviour is left to
 * SearchHistoryReportPageModel through bindings on the BindingContext. The search icon, the
 * keyboard search action and tapped history rows call its methods directly through ViewModel. Each
 * time the page appears, the entry takes focus.
 */
using System;
using System.ComponentModel;
using FFImageLoading.Forms;
using FreshMvvm;
using FenviVex.Common;
using FenviVex.Control;
using FenviVex.PageModels.NewHouse;
using FenviVex.Services;
using SQLite;
using Xamarin.Forms;

namespace FenviVex.Pages.NewHouse
{
    public class SearchHistoryReportPage : FreshBaseContentPage
    {
        private StackLayout _RootStackL;
        private EntryExt _TopSearchBar; //搜索框
        private ListView _ShowHistoryLisV;
        Label _DoHotSearchItemLab; //热搜项
        Label _DoClearHisLab;//清空历史

        public Label _DoCancelLab;// 取消
        Image _DoChaceTypeImgV;
        Image _SerechImgV;
        Image _ScannerImgV;
 
        #region UI属性定义


        /// <summary>
        /// The setter returns early when the value is unchanged, so PropertyChanged fires only on a
        /// real replacement; the other control properties below follow the same pattern.
        /// </summary>
        private StackLayout RootStackL 
        {
            get { return this._RootStackL; }
            set
            {
                if (object.Equals(this._RootStackL, value))
                    return;
                this._RootStackL = value;
                this.OnPropertyChanged("RootStackL"); 
            } 
        }
        public EntryExt TopSearchBar
        {
            get { return this._TopSearchBar; }
            set
            {
                if (object.Equals(this._TopSearchBar, value))
                    return;
                this._TopSearchBar = value;
                this.OnPropertyChanged("TopSearchBar");
            }
        }
        public ListView ShowHistoryLisV
        {
            get { return this._ShowHistoryLisV; }
            set
            {
                if (object.Equals(this._ShowHistoryLisV, value))
                    return;
                this._ShowHistoryLisV = value;
                this.OnPropertyChanged("ShowHistoryLisV");
            }
        }

        public Label DoHotSearchItemLab
        {
            get { return this._DoHotSearchItemLab; }
            set
            {
                if (object.Equals(this._DoHotSearchItemLab, value))
                    return;
                this._DoHotSearchItemLab = value;
                this.OnPropertyChanged("DoHotSearchItemLab");
            }
        }

        public Label DoClearHisLab
        {
            get { return this._DoClearHisLab; }
            set
            {
                if (object.Equals(this._DoClearHisLab, value))
                    return;
                this._DoClearHisLab = value;
                this.OnPropertyChanged("DoClearHisLab");
            }
        }
         

        #endregion
        /// <summary>
        /// Null whenever the BindingContext is not a SearchHistoryReportPageModel, and every
        /// handler below dereferences it without a check, so a page model must be attached before
        /// the user can search or tap a row.
        /// </summary>
        public SearchHistoryReportPageModel ViewModel { get { return BindingContext as SearchHistoryReportPageModel; } }
        #region 构造函数
        /// <summary>
        /// Order matters: InitCtrlsForThisView creates TopSearchBar and ShowHistoryLisV, and
        /// SetLayoutWithCtrls (through SetCoustomNavBar) places them, so swapping the two calls
        /// would add null children.
        /// </summary>
        public SearchHistoryReportPage()
        {
            BackgroundColor = Color.White;
            Title = "搜索历史报备";
            // The system bar is hidden because SetCoustomNavBar supplies its own header row
            // instead.
            NavigationPage.SetHasNavigationBar(this, false);
            InitCtrlsForThisView();
            SetBindingForThisCtrls();
            SetLayoutWithCtrls();
        }
        #endregion

        #region 顶部自定义搜索框以及事件、布局的实现

        /// <summary>
        /// 顶部自定义Nav
        /// </summary>
        /// <returns></returns>
        private StackLayout SetCoustomNavBar()
        {
            // Tapping this icon runs the same search as the keyboard action, through
            // SearchTapGer_Tapped.
            _SerechImgV = new Image
            {
                Source = "topSearch",
                Aspect = Aspect.AspectFit,
                WidthRequest = 20,
                HeightRequest = 22
            };
            var _SearchTapGer = new TapGestureRecognizer();
            _SearchTapGer.Tapped += SearchTapGer_Tapped;
            _SerechImgV.GestureRecognizers.Add(_SearchTapGer);
            // The scanner icon starts hidden, so its ScannerImgVGerCommand binding only matters
            // once something sets IsVisible to true.
            _ScannerImgV = new Image
            {
                IsVisible = false,
                Source = "topScanner",
                Aspect = Aspect.AspectFit,
                WidthRequest = 20,
                HeightRequest = 22
            };

            var tapges = new TapGestureRecognizer();
            tapges.SetBinding<SearchHistoryReportPageModel>(TapGestureRecognizer.CommandProperty, (vm) => vm.ScannerImgVGerCommand);
            _ScannerImgV.GestureRecognizers.Add(tapges);

            var _DoLeftImgV = new Image { Source = "left.png", HeightRequest = 32, Aspect = Aspect.AspectFit };
            var _DoRightImgV = new Image { Source = "right.png", HeightRequest = 32, Aspect = Aspect.AspectFit };

            // The white inner row holds the icon, the entry and the scanner, and it sits between
            // the left and right edge images in _childrenStaL.
            var _SerechStaL = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Spacing = 10,
                Padding = new Thickness(15, 5, 15, 5),
                Children =
			    {
				     _SerechImgV,
                    TopSearchBar,
				     _ScannerImgV,
			    },
                BackgroundColor = Color.White,
                HeightRequest = 30
            };
            // On iOS the spacing goes through UIFactory.SetOppositeValue, and on the device type
            // string "IPHONE_SIZE_4.0" the side padding drops from 15 to 2.
            if (Device.RuntimePlatform == Device.iOS)
            {
                _SerechStaL.Spacing = UIFactory.SetOppositeValue(10);
                var _DeviceTypServ = FreshIOC.Container.Resolve<IDeviceTypServer>();
                var DeviceStrVar = _DeviceTypServ.GetDeviceTypeStrFunc();
                if (DeviceStrVar == "IPHONE_SIZE_4.0")
                {
                    _SerechStaL.Padding = new Thickness(2, 5, 2, 5);
                } 
            }

            // This public field is assigned only here, so it stays null until the constructor has
            // built the header; its tap is bound to CancelGerCommand.
            _DoCancelLab = new Label
            {
                Text = "取消",
                VerticalOptions = LayoutOptions.Fill,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.End,
                TextColor = Color.FromHex("#ffffff"),
                FontSize = 13,
                LineBreakMode = LineBreakMode.WordWrap

            };
            var _DoCanceldGerS = new TapGestureRecognizer();
            _DoCanceldGerS.SetBinding<SearchHistoryReportPageModel>(TapGestureRecognizer.CommandProperty, (vm) => vm.CancelGerCommand);
            _DoCancelLab.GestureRecognizers.Add(_DoCanceldGerS);
            var _childrenStaL = new StackLayout
            {
                HeightRequest = 30,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal,
                Spacing = 0,
                Children =
                {
                    _DoLeftImgV,
                     _SerechStaL,
                    _DoRightImgV,
                },
            };
            // The header's top padding is 21 by default and becomes 44 on iOS when the device type
            // string is "IPHONE_SIZE_5.8"; the bottom padding stays 10.
            var _headheight = 21;
            if (Device.RuntimePlatform == Device.iOS)
            {
                var _DeviceTypServ = FreshIOC.Container.Resolve<IDeviceTypServer>();
                var DeviceStrVar = _DeviceTypServ.GetDeviceTypeStrFunc();
                if (DeviceStrVar == "IPHONE_SIZE_5.8")
                {
                    _headheight = 44;
                }
            }
            // The outer orange row holds the search row, which fills and expands, and then the
            // cancel label, which is placed at the end.
            return new StackLayout
            {
                Children = {
                   _childrenStaL,
                    _DoCancelLab,
            
                },
                Spacing = 10,
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(15, _headheight, 15, 10),
                BackgroundColor = Color.FromHex("#ffa509"),
                HeightRequest = 33
            };
        }

        void SearchTapGer_Tapped(object sender, EventArgs e)
        {
            ViewModel.DoTopSearchBarCommdFunc();
        }
       

        /// <summary>
        /// Virtual, so a derived page can change the placeholder text without rebuilding the entry.
        /// </summary>
        protected virtual string GetSearchText()
        {
            return "请输入楼盘名称或客户电话进行搜索";
        }
        #endregion

        #region Method
        private void InitCtrlsForThisView()
        {
            TopSearchBar = new EntryExt
            {
                Placeholder = GetSearchText(),
                HorizontalTextAlignment = TextAlignment.Start,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                FontSize = 11,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                TextColor = Color.FromHex("#afafaf"),
                PlaceholderColor = Color.FromHex("#afafaf"),

            };
            // On iOS the search runs on Completed (the return key) and elsewhere on
            // EntryExt.SearchPressed, so each platform fires the search once per submit; both
            // paths call DoTopSearchBarCommdFunc.
            if (Device.OS == TargetPlatform.iOS)
            {
                TopSearchBar.Completed += TopSearchBar_Completed; //不知道为什么UITextField搜索命令不会响应
            }
            
            else
                TopSearchBar.SearchPressed += Search_Droid;
            // Entry.Text binds two-way by default in Xamarin.Forms, so TopSearchBarText follows
            // what the user types and can also set the entry's text from the page model.
            TopSearchBar.SetBinding<SearchHistoryReportPageModel>(Entry.TextProperty, (vm) => vm.TopSearchBarText);

            // Rows have a fixed height of 45 with uneven rows turned off. Height is bound to
            // ListVHeight, so the page model sets how tall the list is, and VerticalOptions Start
            // keeps it from stretching to fill the page.
            ShowHistoryLisV = UIFactory.BuildListView();
            ShowHistoryLisV.RowHeight = 45;
            ShowHistoryLisV.HasUnevenRows = false;
            ShowHistoryLisV.Margin = new Thickness(15,0,0,0);
            ShowHistoryLisV.IsPullToRefreshEnabled = false;
            ShowHistoryLisV.VerticalOptions = LayoutOptions.Start;
            ShowHistoryLisV.SeparatorVisibility = SeparatorVisibility.None;
            // Each history item is drawn by HistoryListCell.
            ShowHistoryLisV.ItemTemplate = new DataTemplate(typeof(HistoryListCell));
            // ShowHistoryLisDatas items must be SearchReportItemsModel, because the tap handler
            // casts them to that type.
            ShowHistoryLisV.SetBinding<SearchHistoryReportPageModel>(ItemsView<Cell>.ItemsSourceProperty, (vm) => vm.ShowHistoryLisDatas);
            ShowHistoryLisV.ItemTapped += ShowHistoryLisV_ItemTapped;
            ShowHistoryLisV.SetBinding<SearchHistoryReportPageModel>(ListView.HeightRequestProperty, (vm) => vm.ListVHeight);
           
            // The clear-history label goes in the list footer, so it sits right after the last
            // row. Its visibility is bound to IsShowCleanItem, and its tap is bound to
            // DoClearHisLabGerComm.
            DoClearHisLab = new Label
            {
                WidthRequest = 168,
                HeightRequest = 35,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.FromHex("#ffa509"),
                TextColor = Color.FromHex("#ffffff"),
                FontSize = 14,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                Text = "清空历史记录",
                
            };
            var _ClearHisPageTapGer = new TapGestureRecognizer();
            _ClearHisPageTapGer.SetBinding<SearchHistoryReportPageModel>(TapGestureRecognizer.CommandProperty, (vm) => vm.DoClearHisLabGerComm);
            DoClearHisLab.GestureRecognizers.Add(_ClearHisPageTapGer);
            DoClearHisLab.SetBinding<SearchHistoryReportPageModel>(Label.IsVisibleProperty, ( vm) => vm.IsShowCleanItem);
            var _ShowHisLisV = ShowHistoryLisV;
            var _footerStackL = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                 
                Padding = new Thickness(0,10,0,0),
                Children = { DoClearHisLab }
            };
            _ShowHisLisV.Footer = _footerStackL;
            
        }

        private void TopSearchBar_Completed(object sender, EventArgs e)
        {
            ViewModel.DoTopSearchBarCommdFunc();
        }
        /// <summary>
        /// Handler for EntryExt.SearchPressed on platforms other than iOS.
        /// </summary>
        public void Search_Droid()
        {
            ViewModel.DoTopSearchBarCommdFunc();
        }
        #endregion
        /// <summary>
        /// The tapped row's stored search text is passed to HistorySearch. Any item that is not a
        /// SearchReportItemsModel becomes null in the cast and throws on the next line.
        /// </summary>
        private void ShowHistoryLisV_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var HistoryDataItems = e.Item as SearchReportItemsModel;
            ViewModel.HistorySearch(HistoryDataItems.HisSearchItemSre);
           
        }

        #region Binding
        /// <summary>
        /// Left empty; each control gets its bindings where it is created.
        /// </summary>
        public void SetBindingForThisCtrls() {    
         
        }
        #endregion

        #region layout
        private void SetLayoutWithCtrls()
        {
            var ShowHisLab = UIFactory.BuildLable("历史搜索", 14, "#333333");
            ShowHisLab.Margin = new Thickness(15, 10, 0, 10);
            // The heading is shown only while isHisSearchLab is true, so it can be hidden together
            // with an empty history.
            ShowHisLab.SetBinding<SearchHistoryReportPageModel>(Label.IsVisibleProperty, (vm) => vm.isHisSearchLab);

            var HotGrd = new Grid 
            {
                BackgroundColor = Color.Aqua,
                ColumnSpacing = 7,
                RowSpacing = 15,
                Margin = new Thickness(15,10,15,13)
            };
            for (int i = 0; i < 4; i++)
            {
                HotGrd.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            }
            for (int i = 0; i < 2; i++)
            {
                HotGrd.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            }
            var _CriteHorBoxView = UIFactory.CreateHorLine();
            _CriteHorBoxView.HeightRequest = 10;

            HotGrd.Children.Add(new Label()); //防止不出现第一个元素

            // The root column stacks the custom header, the history heading and the list, 10 units
            // apart.
            var childredRightStackL = new StackLayout
            {
                Spacing = 10,
                Children ={
                    SetCoustomNavBar(),
                    ShowHisLab,
                    ShowHistoryLisV
                }
            };
            RootStackL = childredRightStackL;
            Content = RootStackL;
        }
        #endregion

        #region comp
        /// <summary>
        /// Focuses the entry on every appearance, which typically raises the keyboard straight
        /// away; base.OnAppearing is not called.
        /// </summary>
        protected override void OnAppearing()
        {
            TopSearchBar.Focus();
        }
        #endregion

    }
}
