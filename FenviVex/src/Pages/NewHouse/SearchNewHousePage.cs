/*
 * Builds a search screen for new-house listings. It has an orange top bar holding a search entry,
 * a search icon, a hidden scanner icon and a cancel label. Below the bar sit a gray caption bound
 * to BuildType, a history heading, and a history list whose footer is a clear-history label. The
 * constructor runs InitCtrls before SetLayoutsForCtrls because the layout places TopSearchBar and
 * ShowHistoryLisV, which only InitCtrls creates. Controls talk to SearchNewHousePageModel through
 * bindings and commands resolved by property name against BindingContext. Code-behind handlers
 * pass searches, history taps and grid taps to that model's Search, HistorySearch and SearchHot
 * methods.
 */
using System;
using Xamarin.Forms;
using FreshMvvm;
using FenviVex.PageModels.NewHouse;
using FenviVex.Control;
using FenviVex.PageModels;
using FenviVex.Common;
using FenviVex.Models;
using FenviVex.Services;

namespace FenviVex.Pages.NewHouse
{
    public class SearchNewHousePage : FreshBaseContentPage
    {
        /// <summary>
        /// Root vertical stack, assigned at the end of SetLayoutsForCtrls and then set as the page
        /// Content by the constructor; it is null before that.
        /// </summary>
        StackLayout RootStackL {

            get;
            set;
        }

        ScrollView RooScrollV
        {
            set;
            get;
        }

        public NoBottomLineEntry TopSearchBar
        {
            get;
            set;
        }
        public ListView ShowHistoryLisV
        {
            get;
            set;
        }
        public Label DoHotSearchItemLab
        {
            get;
            set;
        }
        public Label DoClearHisLab
        {
            get;
            set;
        }
        /// <summary>
        /// Created in SetCoustomNavBar rather than InitCtrls, so it stays null until the layout
        /// step has run.
        /// </summary>
        public Label _DoCancelLab;
        Image _DoChaceTypeImgV;//搜售or搜租切换
        Image _SerechImgV;//搜索icon
        Image _ScannerImgV;//扫描icon


        //build a model
        public SearchNewHousePageModel ViewModel
        {
            // Returns null when BindingContext is missing or of another type, so the handlers that
            // call ViewModel need the page model attached before the user interacts.
            get { return BindingContext as SearchNewHousePageModel; }
        }

        /// <summary>
        /// The order matters: InitCtrls creates the entry and list, SetLayoutsForCtrls puts them
        /// into RootStackL, and only then can Content take RootStackL.
        /// </summary>
        public SearchNewHousePage()
        {
            //back
            BackgroundColor = Color.White;

            //标题
            Title = "搜索新房";
            //不显示导航栏
            NavigationPage.SetHasNavigationBar(this, false);

            //初始化控件
            InitCtrls();

            //投邦
            SetBingsForCtrls();

            //排版
            SetLayoutsForCtrls();

            //Content
            Content = RootStackL;
        }

        /// <summary>
        /// Builds the custom top bar that replaces the hidden navigation bar; it embeds
        /// TopSearchBar, so it must run after InitCtrls.
        /// </summary>
        StackLayout SetCoustomNavBar()
        {
            //add search icon
            _SerechImgV = new Image
            {
                Source = "topSearch",
                Aspect = Aspect.AspectFit,
                WidthRequest = 20,
                HeightRequest = 22,
            };

            // The search icon uses a code-behind Tapped handler that calls ViewModel.Search. The
            // scanner icon and cancel label below bind commands instead.
            var searchTapGer = new TapGestureRecognizer();
            searchTapGer.Tapped += SearchTapGer_Tapped;
            _SerechImgV.GestureRecognizers.Add(searchTapGer);


            //add scanner icon
            _ScannerImgV = new Image
            {
                Source = "topScanner",
                Aspect = Aspect.AspectFit,
                WidthRequest = 20,
                HeightRequest = 22,
                IsVisible = false //现暂时不增加扫楼牌功能
            };

            var scannerTapGer = new TapGestureRecognizer();
            // nameof only supplies the path string "ScannerImgVGerCommand", which is looked up on
            // the BindingContext when it is set.
            scannerTapGer.SetBinding(TapGestureRecognizer.CommandProperty, new Binding($"{nameof(SearchNewHousePageModel.ScannerImgVGerCommand)}"));
            _ScannerImgV.GestureRecognizers.Add(scannerTapGer);


            var CancelTapGer = new TapGestureRecognizer();
            CancelTapGer.SetBinding(TapGestureRecognizer.CommandProperty, new Binding($"{nameof(SearchNewHousePageModel.CancelGerCommand)}"));
            _DoCancelLab = new Label
            {

                Text = "取消",
                VerticalOptions = LayoutOptions.Fill,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.End,
                TextColor = Color.FromHex("#ffffff"),
                FontSize = 13
            };
            _DoCancelLab.GestureRecognizers.Add(CancelTapGer);

            // Left cap image, white search box and right cap image sit side by side with Spacing
            // 0, so the two caps join the box edges.
            var fatherTopRootStackL = new StackLayout
            {
                Children = {
                    new Image
                    {
                        Source="left.png",
                        HeightRequest=32,
                        Aspect=Aspect.AspectFill
                    },//new captionLeft
                    new StackLayout //this is old edit stackLayout for searchbar
                    {
                        Orientation=StackOrientation.Horizontal,
                        HorizontalOptions=LayoutOptions.FillAndExpand,
                        VerticalOptions=LayoutOptions.FillAndExpand,
                        Spacing=10,
                        Padding= new Thickness(15,5,15,5),
                        Children={
                        _SerechImgV,
                        TopSearchBar,
                        _ScannerImgV
                        },
                        BackgroundColor=Color.White,                       
                        HeightRequest=30
                    },
                    new Image
                    {
                        Source="right.png",
                        Aspect=Aspect.AspectFill,
                        HeightRequest=32
                    }, //new caption Right
                },
                HeightRequest=30,
                HorizontalOptions=LayoutOptions.FillAndExpand,
                VerticalOptions=LayoutOptions.FillAndExpand,
                Orientation=StackOrientation.Horizontal,
                Spacing=0
            };

            // Top padding of the bar: 21 by default, and 44 on iOS only when the device service
            // returns "IPHONE_SIZE_5.8". For example, on such a device Thickness(15, 21, 15, 10)
            // becomes Thickness(15, 44, 15, 10).
            var fixHeight = 21;
            if (Device.RuntimePlatform == "iOS")
            {
                // The resolve happens only on iOS, so an IDeviceTypServer registration in the
                // FreshIOC container is needed on that platform alone.
                var x = FreshIOC.Container.Resolve<IDeviceTypServer>();
                var deviceTypeString = x.GetDeviceTypeStrFunc();
                if (deviceTypeString == "IPHONE_SIZE_5.8")
                {
                    fixHeight = 44;
                }
            }
            var rootStackL = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(15, fixHeight, 15, 10),
                BackgroundColor = Color.FromHex("#ffa509"),
                HeightRequest = 33

            };
            // The search row fills the width and the cancel label is added last, so it sits at the
            // right end of the bar.
            rootStackL.Children.Add(fatherTopRootStackL);
            rootStackL.Children.Add(_DoCancelLab);
            return rootStackL;
        }

        /// <summary>
        /// 触发该事件则表示search进行search查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SearchTapGer_Tapped(object sender, EventArgs e)
        {
            // Same action as pressing return in TopSearchBar; the query text reaches the model
            // through the TopSearchBarText binding, not through this call.
            ViewModel.Search();
        }

        /// <summary>
        /// 初始化相关控件
        /// </summary>
        void InitCtrls()
        {
            //search entry
            TopSearchBar = new NoBottomLineEntry { Placeholder = "请输入楼盘名称...", HorizontalTextAlignment = TextAlignment.Start, HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.CenterAndExpand, FontSize = 11, TextColor = Color.FromHex("#afafaf"), PlaceholderColor = Color.FromHex("#afafaf") };
            // Completed fires when the user confirms input from the keyboard, giving a second
            // route into ViewModel.Search.
            TopSearchBar.Completed += TopSearchBar_Completed;
            // Entry.Text binds two-way by default, so TopSearchBarText already holds the typed
            // text when Search runs.
            TopSearchBar.SetBinding(Entry.TextProperty, new Binding($"{nameof(SearchNewHousePageModel.TopSearchBarText)}"));

            //历史记录listview
            ShowHistoryLisV = UIFactory.BuildListView();
            // A fixed 45-unit row height with uneven rows turned off gives every history row the
            // same height.
            ShowHistoryLisV.RowHeight = 45;
            ShowHistoryLisV.HasUnevenRows = false;
            ShowHistoryLisV.Margin = new Thickness(15, 0, 0, 0);
            ShowHistoryLisV.IsPullToRefreshEnabled = false; ShowHistoryLisV.VerticalOptions = LayoutOptions.Start;
            ShowHistoryLisV.SeparatorVisibility = SeparatorVisibility.None;
            ShowHistoryLisV.ItemTemplate = new DataTemplate(typeof(HistoryListCell));
            ShowHistoryLisV.SetBinding(ListView.ItemsSourceProperty, new Binding($"{nameof(SearchNewHousePageModel.ShowHistoryLisDatas)}"));
            ShowHistoryLisV.ItemTapped += ShowHistoryLisV_ItemTapped;
            // Height is bound two-way to ListVHeight, so the page model sets the list height.
            ShowHistoryLisV.SetBinding(VisualElement.HeightRequestProperty, new Binding($"{nameof(SearchNewHousePageModel.ListVHeight)}", BindingMode.TwoWay));


            //清楚数据Label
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
                Text = "清空历史记录"
            };

            var tapGestureRecognizer = new TapGestureRecognizer();
            // Clearing history is a bound command, so the page model carries out the clearing; the
            // page only forwards the tap.
            tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, new Binding($"{nameof(SearchNewHousePageModel.DoClearHisLabGerComm)}"));
            DoClearHisLab.GestureRecognizers.Add(tapGestureRecognizer);
            // Visibility follows IsShowCleanItem, so the footer stack stays in the list while the
            // label inside it can be hidden.
            DoClearHisLab.SetBinding(Label.IsVisibleProperty, new Binding($"{ nameof(SearchNewHousePageModel.IsShowCleanItem)}"));


            // Placing the clear label in the list footer keeps it directly after the last history
            // row.
            ShowHistoryLisV.Footer = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,

                Padding = new Thickness(0, 10, 0, 0),
                Children = { DoClearHisLab }


            };
        }


        /// <summary>
        /// 触发该方法则表示搜索查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TopSearchBar_Completed(object sender, EventArgs e)
        {
            ViewModel.Search();
        }

        /// <summary>
        /// 当点击list的选项则把它作为搜索条件放回search item查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ShowHistoryLisV_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // The tapped item is cast with as, so the list items must be SearchItemsModel; its
            // HisSearchItemSre becomes the new query passed to HistorySearch.
            var showItem = e.Item as SearchItemsModel;
            var pageModel = BindingContext as SearchNewHousePageModel;
            pageModel.HistorySearch(showItem.HisSearchItemSre);

        }


        void SetLayoutsForCtrls()
        {

            var z = new Grid { BackgroundColor = Color.Aqua, ColumnSpacing = 7, RowSpacing = 15, Margin = new Thickness(15, 10, 15, 13) };
            for (int i = 0; i < 4; i++)
            {
                z.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            }
            for (int i = 0; i < 2; i++)
            {
                z.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            }
           
            var corustomNavbar = SetCoustomNavBar();

            var bl = UIFactory.CreateHorLine();
            var historyTitleLabel = new Label
            {
                Text = "历史搜索",
                TextColor = Color.FromHex("#333333"),
                FontSize = 14,
                Margin = new Thickness(15, 10, 0, 10),
            };
            // nameof only yields the path "isHisSearchLab"; it is resolved against the page's
            // BindingContext, whatever type that is at runtime.
            historyTitleLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding($"{ nameof(SearchHistoryReportPageModel.isHisSearchLab)}"));
            bl.HeightRequest = 10;

            var grid = new GridLabelControl();
            // A tap on a GridLabelControl item goes to Control_ItemTapped, which starts a hot
            // search.
            grid.ItemTapped += Control_ItemTapped;

            z.Children.Add(new Label());

            var caption = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Fill,
                BackgroundColor = Color.FromHex("#eeeeee"),
                HeightRequest = 35,
                Margin = new Thickness(0, 0, 0, 10),
              
            };

            var lablab = new Label
            {
                FontSize = 12,
                Margin = new Thickness(15, 0, 0, 0),
                TextColor = UIFactory.COLOR_BLACK_FONTSIZE,
                VerticalOptions = LayoutOptions.CenterAndExpand,
            };
            // The caption text comes from the BuildType property of the BindingContext.
            lablab.SetBinding(Label.TextProperty, "BuildType");
            caption.Children.Add(lablab); 

            // Spacing 0 stacks the nav bar, the caption, the history heading and the history list
            // top to bottom with no gaps; this order sets the visual order.
            var massage = new StackLayout { Spacing = 0 };
            massage.Children.Add(corustomNavbar);
            massage.Children.Add(caption);//add
            massage.Children.Add(historyTitleLabel); //add
            massage.Children.Add(ShowHistoryLisV);

            RootStackL = massage;


            RooScrollV = new ScrollView { Content = RootStackL, };
        }
        private void Control_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // The item must be a MoreFilter; its Title is sent to SearchHot as the search term.
            var all = e.Item as MoreFilter;
           
            ViewModel.SearchHot(all.Title);

        }
        void SetBingsForCtrls()
        {
        }

        protected override void OnAppearing()
        {
            // Focusing the entry each time the page appears brings up the keyboard, so the user
            // can type at once.
            TopSearchBar.Focus();
        }
    }
}
