/*
 * Builds the overseas listing search entry page: a custom orange navigation bar holding the search
 * box and a cancel label, then a history caption and a list of previous searches with a
 * clear-history footer. Data flows through bindings to Search_AbroadHousePageModel, and the page's
 * handlers only forward user actions to it: the search icon, Android's SearchPressed and iOS's
 * Completed all call Search, and tapping a history row calls HistorySearch with that row's text.
 * The search box takes focus each time the page appears and releases it when the page disappears.
 * Abroad_HistoryListCell renders one history row.
 */
using FenviVex.Control;
using FenviVex.PageModels.AbroadHouseSource;
using System;
using FreshMvvm;
using FenviVex.Common;
using FenviVex.Services;
using FenviVex.Services.AbroadHouseSource;
using Xamarin.Forms;

namespace FenviVex.Pages.AbroadHouseSource
{
    /// <summary>
    /// 海外房源搜索的主页面
    /// </summary>
    public class Search_AbroadHousePage : BaseContentPage
    {
        #region 变量定义
        ListView _showHistoryLisV;
        EntryExt _topSearchBar;
        #endregion
        #region 控件属性       
        /// <summary>
        /// ViewModel
        /// </summary>
        private Search_AbroadHousePageModel SelfViewModel => BindingContext as Search_AbroadHousePageModel;

        /// <summary>
        /// 展示搜索历史的ListView
        /// </summary>
        ListView ShowHistoryLisV
        {
            get { return _showHistoryLisV; }
            set
            {
                // The equality guard avoids raising PropertyChanged when the same list is
                // reassigned; TopSearchBar uses the same pattern.
                if (Equals(_showHistoryLisV, value))
                    return;
                _showHistoryLisV = value;
                OnPropertyChanged(nameof(ShowHistoryLisV));
            }
        }

        /// <summary>
        /// 导航条上的搜索bar
        /// </summary>
        EntryExt TopSearchBar
        {
            get { return _topSearchBar; }
            set
            {
                if (Equals(_topSearchBar, value))
                    return;
                _topSearchBar = value;
                OnPropertyChanged(nameof(TopSearchBar));
            }
        }
        #endregion
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public Search_AbroadHousePage()
        {
            BackgroundColor = Color.White;
            Title = "";
            // The system bar is hidden because SetCoustomNavBar draws its own bar, with the search
            // box, at the top of the content.
            NavigationPage.SetHasNavigationBar(this, false);

            // Order matters: InitCtrls creates ShowHistoryLisV, which SetLayoutsForCtrls then
            // places in the layout; TopSearchBar is created during SetLayoutsForCtrls, so both
            // must finish before OnAppearing touches it.
            InitCtrls();
            SetLayoutsForCtrls();
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Focusing on every appearance puts the cursor in the search box at once, including
            // when the user comes back from another page.
            TopSearchBar.Focus();
        }
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Releasing focus on leaving keeps the entry from holding focus while another page is
            // shown.
            TopSearchBar.Unfocus();
        }
        /// <summary>
        /// 定义控件
        /// </summary>
        private void InitCtrls()
        {
            ///展示搜索历史的ListV
            ShowHistoryLisV = UIFactory.BuildListView();
            // Rows are fixed at 45 units with uneven rows off, so the list's total height is a
            // plain multiple of its row count.
            ShowHistoryLisV.RowHeight = 45;
            ShowHistoryLisV.HasUnevenRows = false;
            ShowHistoryLisV.Margin = new Thickness(15, 0, 0, 0);
            ShowHistoryLisV.IsPullToRefreshEnabled = false;
            ShowHistoryLisV.VerticalOptions = LayoutOptions.Start;
            ShowHistoryLisV.SeparatorVisibility = SeparatorVisibility.None;
            ShowHistoryLisV.ItemTemplate = new DataTemplate(typeof(Abroad_HistoryListCell));
            ShowHistoryLisV.SetBinding(ListView.ItemsSourceProperty, "ShowHistoryLisDatas");
            ShowHistoryLisV.ItemTapped += ShowHistoryLisV_ItemTapped;
            // Height is bound two-way to ListVHeight, so the list can be sized to its rows instead
            // of filling the page, which keeps the footer right under the last entry.
            ShowHistoryLisV.SetBinding(ListView.HeightRequestProperty, "ListVHeight", BindingMode.TwoWay);
            ///清空历史记录的Lab
            var clearBtn = new Label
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
                Text = "清空历史记录"
            };
            var clearSearchHis = new TapGestureRecognizer();
            // The tap goes to the page model's DoClearHisLabGerComm command; the page holds no
            // clearing logic of its own.
            clearSearchHis.SetBinding(TapGestureRecognizer.CommandProperty, "DoClearHisLabGerComm");
            clearBtn.GestureRecognizers.Add(clearSearchHis);
            // Visibility follows IsShowCleanItem on the page model.
            clearBtn.SetBinding(Label.IsVisibleProperty, "IsShowCleanItem");
            // Placing the button in the list footer makes it scroll with the history rows and sit
            // right after the last one.
            ShowHistoryLisV.Footer = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0, 10, 0, 0),
                Children = { clearBtn }
            };
        }
        /// <summary>
        /// 为控件设置Layout布局
        /// </summary>
        private void SetLayoutsForCtrls()
        {
            var firstNoLine = UIFactory.CreateTenPXHorLine();
            ///历史搜索的lab
            var searchHisLab = new Label
            {
                Text = "历史搜索",
                Margin = new Thickness(15, 10, 0, 10),
                TextColor = Color.FromHex("#333333"),
                FontSize = 14
            };
            // Bound to isHisSearchLab; binding paths are case-sensitive, so the page model
            // property must use this exact lower-case spelling.
            searchHisLab.SetBinding(Label.IsVisibleProperty, "isHisSearchLab");
            //设置最终的布局
            var OutsideLay = new StackLayout
            {
                Spacing = 0,
                Children =
                {
                    SetCoustomNavBar(),
                    searchHisLab,
                    ShowHistoryLisV
                }
            };
            this.Content = OutsideLay;
        }
        /// <summary>
        /// 设置自定义导航栏
        /// </summary>
        /// <returns>The coustom nav bar.</returns>
        private StackLayout SetCoustomNavBar()
        {
            var topSearchImg = new Image
            {
                Source = "topSearch",
                Aspect = Aspect.AspectFit,
                WidthRequest = 20,
                HeightRequest = 22,
            };
            var topSearchTapG = new TapGestureRecognizer();
            // Tapping the magnifier image runs the same search as the keyboard's submit key.
            topSearchTapG.Tapped += SearchTapGer_Tapped;
            topSearchImg.GestureRecognizers.Add(topSearchTapG);
            TopSearchBar = new EntryExt
            {
                Placeholder = "请输入国家名或楼盘名称进行搜索...",
                HorizontalTextAlignment = TextAlignment.Start,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                FontSize = 11,
                TextColor = Color.FromHex("#afafaf"),
                PlaceholderColor = Color.FromHex("#afafaf")
            };
            // Submit wiring differs by platform: Android uses the EntryExt SearchPressed event and
            // iOS the standard Completed event, so on any other platform only the icon tap starts
            // a search.
            if (Device.RuntimePlatform == Device.Android)
            {
                TopSearchBar.SearchPressed += SearchPressedForDroidFunc;
            }
            if (Device.RuntimePlatform == Device.iOS)
            {
                TopSearchBar.Completed += TopSearchBar_Completed;
            }
            // The search handlers pass no text, so what the user types reaches the page model only
            // through this binding to TopSearchBarText.
            TopSearchBar.SetBinding(Entry.TextProperty, "TopSearchBarText");
            //左右两侧的边框图片
            var searchBaseBarC_left = new Image
            {
                Source = "left.png",
                HeightRequest = 32,
                Aspect = Aspect.AspectFill
            };
            var searchBaseBarC_right = new Image
            {
                Source = "right.png",
                HeightRequest = 32,
                Aspect = Aspect.AspectFill
            };
            //搜索框的StackLayout
            var topSearchCore = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Spacing = 10,
                Padding = new Thickness(15, 5, 15, 5),
                Children =
                 {
                       topSearchImg,
                       TopSearchBar
                 },
                BackgroundColor = Color.White,
                HeightRequest = 30
            };
            //取消按钮
            var cancelSearchLab = new Label
            {
                Text = "取消",
                VerticalOptions = LayoutOptions.Fill,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.End,
                TextColor = Color.FromHex("#ffffff"),
                FontSize = 13
            };
            var cancelGer = new TapGestureRecognizer();
            // Cancel behaviour lives in the page model's CancelGerCommand.
            cancelGer.SetBinding(TapGestureRecognizer.CommandProperty, "CancelGerCommand");
            cancelSearchLab.GestureRecognizers.Add(cancelGer);
            //最终的搜索层
            var endSearchLay = new StackLayout
            {
                HeightRequest = 30,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal,
                Spacing = 0,
                Children =
                 {
                       searchBaseBarC_left,
                       topSearchCore,
                       searchBaseBarC_right
                 }
            };
            ///再加自定义导航条的高度
            var topSpace = 21;
            // The bar's top padding starts at 21 and becomes 44 on iOS when the device service
            // reports the type string IPHONE_SIZE_5.8; every other device keeps 21.
            if (Device.RuntimePlatform == Device.iOS)
            {
                //设备类型
                var deviceTypServer = FreshIOC.Container.Resolve<IDeviceTypServer>();
                var deviceType = deviceTypServer.GetDeviceTypeStrFunc();
                if (deviceType == "IPHONE_SIZE_5.8")
                {
                    topSpace = 44;
                }
            }
            // The orange bar is a horizontal row of the search field group and the cancel label,
            // with the computed top padding.
            var topLay = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(15, topSpace, 15, 10),
                BackgroundColor = Color.FromHex("#ffa509"),
                HeightRequest = 33,
                Children = { endSearchLay, cancelSearchLab }
            };
            return topLay;
        }
        private void SearchPressedForDroidFunc()
        {
            // All three submit paths end in the parameterless Search call, so changes to search
            // behaviour belong in the page model.
            SelfViewModel.Search();
        }
        private void TopSearchBar_Completed(object sender, EventArgs e)
        {
            SelfViewModel.Search();
        }
        private void SearchTapGer_Tapped(object sender, EventArgs e)
        {
            SelfViewModel.Search();
        }
        private void ShowHistoryLisV_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Each row's item is an Abroad_SearchItemsModel; its HisSearchItemSre text, the same
            // property the cell displays, is passed to HistorySearch.
            var obj = e.Item as Abroad_SearchItemsModel;
            SelfViewModel.HistorySearch(obj.HisSearchItemSre);
        }
        #endregion             
    }
    /// <summary>
    /// 搜索历史项ViewCell
    /// </summary>
    public class Abroad_HistoryListCell : ViewCell
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public Abroad_HistoryListCell()
        {
            // A single grey label for one history entry, followed by a thin horizontal divider
            // from UIFactory.
            var contenet = new Label
            {
                FontSize = 14,
                TextColor = Color.FromHex("#afafaf"),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center
            };
            View = new StackLayout
            {
                Children =
                 {
                     contenet,
                      UIFactory.CreateHorLine()
                 }
            };
            // The row text comes from HisSearchItemSre, the same property the tap handler passes
            // on for a repeat search.
            contenet.SetBinding(Label.TextProperty, "HisSearchItemSre");
        }
    }
}
