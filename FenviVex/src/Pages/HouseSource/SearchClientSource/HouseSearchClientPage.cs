/*
 * Builds the client search page: an orange header with a search icon, a text entry and a cancel
 * label, then a gray strip showing a build type, a history heading, a list of past keywords and a
 * clear-history button. A search runs through the page model's Search method when the icon is
 * tapped, the keyboard action fires (Completed on iOS, SearchPressed elsewhere) or a history row
 * is tapped. Most state lives in the HouseSearchClientPageModel that is the BindingContext,
 * reached through bindings and the ViewModel property. The constructor must create the controls
 * before it lays them out, and the finished root layout becomes the page content.
 */
using System;
using Xamarin.Forms;
using FFImageLoading.Forms;
using FenviVex.Control;
using FenviVex.Services;
using FreshMvvm;
using FenviVex.Common;
using SQLite;
using FenviVex.PageModels.HouseSource.SearchClientSource;

namespace FenviVex.Pages.HouseSource.SearchClientSource
{
    /// <summary>
    /// 搜索客源Page视图
    /// </summary>
    public class HouseSearchClientPage : FenviVex.Common.BaseContentPage
    {
        #region 属性
        /// <summary>
        /// Backing fields for the properties below; each setter raises OnPropertyChanged only when
        /// object.Equals reports a different value.
        /// </summary>
        private StackLayout _rootStackL;
        private EntryExt _topSearchBar;
        private ListView _showHistoryLisV;
        private Label _doHotSearchItemLab;
        private Label _doClearHisLab;

        /// <summary>
        /// Assigned once by SetLayoutWithCtrls and then used as the page Content.
        /// </summary>
        private StackLayout RootStackL
        {
            get
            {
                return _rootStackL;
            }
            set
            {
                if (object.Equals(_rootStackL, value))
                    return;
                _rootStackL = value;
                OnPropertyChanged("RootStackL");
            }
        }
        public EntryExt TopSearchBar
        {
            get
            {
                return _topSearchBar;
            }
            set
            {
                if (object.Equals(_topSearchBar, value))
                    return;
                _topSearchBar = value;
                OnPropertyChanged("TopSearchBar");
            }
        }
        public ListView ShowHistoryLisV
        {
            get
            {
                return _showHistoryLisV;
            }
            set
            {
                if (object.Equals(_showHistoryLisV, value))
                    return;
                _showHistoryLisV = value;
                OnPropertyChanged("ShowHistoryLisV");
            }
        }
        public Label DoHotSearchItemLab
        {
            get
            {
                return _doHotSearchItemLab;
            }
            set
            {
                if (object.Equals(_doHotSearchItemLab, value))
                    return;
                _doHotSearchItemLab = value;
                OnPropertyChanged("DoHotSearchItemLab");
            }
        }
        public Label DoClearHisLab
        {

            get
            {
                return _doClearHisLab;
            }
            set
            {

                if (object.Equals(_doClearHisLab, value))
                    return;
                _doClearHisLab = value;
                OnPropertyChanged("DoClearHisLab");
            }
        }
        /// <summary>
        /// Created in SetCoustomNavBar; tapping it invokes the page model's CancelGerCommand.
        /// </summary>
        public Label _DoCancelLab;
        Image _SerechImgV;   //搜索搜索。
        Image _ScannerImgV;

        /// <summary>
        /// Null when the BindingContext is not a HouseSearchClientPageModel; of the handlers
        /// calling it, only ReturnTapGer_Tapped checks for null.
        /// </summary>
        public HouseSearchClientPageModel ViewModel
        {

            get
            {
                return this.BindingContext as HouseSearchClientPageModel;
            }
        }
        /// <summary>
        /// Its Command is bound to DoChaceTypeImgVGerCommand in the constructor.
        /// </summary>
        private TapGestureRecognizer DoChaceTypeImgVGer;


        #endregion
        #region 构造
        public HouseSearchClientPage()
        {
            // The built-in bar is hidden because SetCoustomNavBar supplies the header.
            NavigationPage.SetHasNavigationBar(this, false);
            DoChaceTypeImgVGer = new TapGestureRecognizer();
            DoChaceTypeImgVGer.SetBinding(TapGestureRecognizer.CommandProperty, (HouseSearchClientPageModel vm) => vm.DoChaceTypeImgVGerCommand);
            Title = "搜索客源";
            // Order matters: SetLayoutWithCtrls places TopSearchBar, ShowHistoryLisV and
            // DoClearHisLab, which would still be null if InitCtrlsForThisView had not run first.
            InitCtrlsForThisView();
            SetBindingForThisCtrls();
            SetLayoutWithCtrls();
            this.Content = RootStackL;
        }

        /// <summary>
        /// Nesting from outside in: an orange row holds [left.png, a white search box [search icon,
        /// entry], right.png] followed by the cancel label.
        /// </summary>
        private StackLayout SetCoustomNavBar()
        {
            Image leftImage = new Image
            {
                Source = "left.png",
                HeightRequest = 32,
                Aspect = Aspect.AspectFill
            };
            Image rightImage = new Image
            {
                Source = "right.png",
                HeightRequest = 32,
                Aspect = Aspect.AspectFill
            };
            _SerechImgV = new Image
            {
                Source = "topSearch",
                Aspect = Aspect.AspectFit,
                WidthRequest = 20,
                HeightRequest = 22
            };
            var SearchTapGer = new TapGestureRecognizer();
            // The icon uses a Tapped event instead of a command binding, so it calls Search
            // directly.
            SearchTapGer.Tapped += this.SearchTapGer_Tapped;
            _SerechImgV.GestureRecognizers.Add(SearchTapGer);
            var searchTxtLayout = new StackLayout
            {
                Children = {_SerechImgV,TopSearchBar},
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(10, 5, 10, 5),
                BackgroundColor = Color.White,
                HeightRequest = 30,
                Spacing = 10
            };

            // On iOS the spacing comes from UIFactory.SetOppositeValue(10), and for the device
            // string "IPHONE_SIZE_4.0" the search box's horizontal padding drops from 10 to 2
            // while the vertical padding stays 5.
            if (Device.RuntimePlatform == "iOS")
            {
                searchTxtLayout.Spacing = UIFactory.SetOppositeValue(10);

                var DeviceTypSer = FreshIOC.Container.Resolve<IDeviceTypServer>();
                string deviceTyptr = DeviceTypSer.GetDeviceTypeStrFunc();
                if (deviceTyptr == "IPHONE_SIZE_4.0")
                {
                    searchTxtLayout.Padding = new Thickness(2, 5, 2, 5);
                }
            }

            _DoCancelLab = new Label
            {
                Text = "取消",
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.End,
                TextColor = Color.FromHex("#ffffff"),
                FontSize = 13,
                LineBreakMode = LineBreakMode.NoWrap
            };
            // Tapping the cancel label runs the bound CancelGerCommand on the page model.
            var TapGestureRecognizer = new TapGestureRecognizer();
            TapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, (HouseSearchClientPageModel vm) => vm.CancelGerCommand);
            _DoCancelLab.GestureRecognizers.Add(TapGestureRecognizer);

            StackLayout _layoutStyle = new StackLayout
            {
                Children = {leftImage,searchTxtLayout,rightImage},
                HeightRequest = 30,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal,
                Spacing = 0
            };

            // The top padding of 21 pushes the header content below the top edge of the screen.
            StackLayout firstStacK = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children = { _layoutStyle,_DoCancelLab },
                Padding = new Thickness(15, 21, 15, 10),
                BackgroundColor = Color.FromHex("#ffa509"),
                HeightRequest = 33
            };
            return firstStacK;
        }
        /// <summary>
        /// Asks the page model to pop the page, doing nothing when no page model is bound.
        /// </summary>
        private void ReturnTapGer_Tapped(object sender, EventArgs e)
        {
            if (ViewModel != null)
                this.ViewModel.PopPageModel();
        }
        private void SearchTapGer_Tapped(object sender, EventArgs e)
        {
            this.ViewModel.Search();
        }
        private void InitCtrlsForThisView()
        {
            TopSearchBar = new EntryExt
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Placeholder = "请输入客户姓名或电话搜索",
                WidthRequest = 120,
                FontSize = 11,
                TextColor = Color.FromHex("#afafaf"),
                PlaceholderColor = Color.FromHex("#afafaf")
            };

            // iOS starts a search on Entry.Completed (the return key); other platforms use
            // EntryExt.SearchPressed, which takes the parameterless Search_Droid as its handler.
            if (Device.RuntimePlatform == "iOS")
            {
                TopSearchBar.Completed += TopSearchBar_Completed;
            }
            else
            {
                TopSearchBar.SearchPressed += Search_Droid;
            }

            // Entry.Text binds two-way by default, so both typed text and text set by a history
            // tap reach TopSearchBarText.
            TopSearchBar.SetBinding(Entry.TextProperty, (HouseSearchClientPageModel vm) => vm.TopSearchBarText);
            ShowHistoryLisV = UIFactory.BuildListView();
            ShowHistoryLisV.RowHeight = 45;
            ShowHistoryLisV.HasUnevenRows = false;
            ShowHistoryLisV.Margin = new Thickness(15, 0, 0, 0);
            ShowHistoryLisV.IsPullToRefreshEnabled = false;
            ShowHistoryLisV.VerticalOptions = LayoutOptions.Start;
            ShowHistoryLisV.SeparatorVisibility = SeparatorVisibility.None;
            // Each row is a ClientSearchSrceListCell showing the item's HisSearchItemSre.
            ShowHistoryLisV.ItemTemplate = new DataTemplate(typeof(ClientSearchSrceListCell));
            ShowHistoryLisV.SetBinding(ItemsView<Cell>.ItemsSourceProperty, (HouseSearchClientPageModel vm) => vm.ShowHistoryLisDatas);
            ShowHistoryLisV.ItemTapped += ShowHistoryLisV_ItemTapped;
            // Rows are a fixed 45 high, and the list's height comes from the page model's
            // ListVHeight instead of from its content.
            ShowHistoryLisV.SetBinding(VisualElement.HeightRequestProperty,
                (HouseSearchClientPageModel vm) =>
                    vm.ListVHeight, BindingMode.TwoWay);

            DoClearHisLab = new Label
            {
                WidthRequest = 168,
                HeightRequest = 35,
                Margin = new Thickness(0, 10, 0, 0),
                HorizontalOptions = LayoutOptions.Center,
                BackgroundColor = Color.FromHex("#ffa509"),
                TextColor = Color.FromHex("#ffffff"),
                FontSize = 14,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                Text = "清空历史记录"
            };
            var cleanHLGer = new TapGestureRecognizer();
            // Clearing runs DoClearHisLabGerComm, and the button shows only while IsShowCleanItem
            // is true.
            cleanHLGer.SetBinding(TapGestureRecognizer.CommandProperty, (HouseSearchClientPageModel vm) => vm.DoClearHisLabGerComm);
            DoClearHisLab.GestureRecognizers.Add(cleanHLGer);
            DoClearHisLab.SetBinding(VisualElement.IsVisibleProperty, (HouseSearchClientPageModel vm) => vm.IsShowCleanItem);
        }

        private void TopSearchBar_Completed(object sender, EventArgs e)
        {
            this.ViewModel.Search();
        }

        public void Search_Droid()
        {
            this.ViewModel.Search();
        }

        #endregion
        #region 绑定数据
        public void SetBindingForThisCtrls()
        {

        }
        #endregion
        #region 布局
        private void SetLayoutWithCtrls()
        {
            // A horizontal line stretched to 10 high, used as a gray gap.
            BoxView boxView = UIFactory.CreateHorLine();
            boxView.HeightRequest = 10;
            Label histoyLable = new Label
            {
                Text = "历史搜索",
                Margin = new Thickness(15, 10, 0, 0),
                TextColor = Color.FromHex("#333333"),
                FontSize = 14
            };
            // The string path is resolved by name against the page model when the binding is
            // applied.
            histoyLable.SetBinding(VisualElement.IsVisibleProperty, "HistoryVisible");
            // A gray strip 35 high holding one label whose text is bound to BuildTypeStr.
            StackLayout customFClient = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Fill,
                BackgroundColor = Color.FromHex("#eeeeee"),
                HeightRequest = 35,
                Margin = new Thickness(0, 0, 0, 0),
                Children = { }
            };


            //搜索条
            var lblBuildTyp = new Label
            {
                Margin = new Thickness(15, 0, 0, 0),
                FontSize = 12,
                TextColor = UIFactory.COLOR_GRAY_FONTSIZE,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            customFClient.Children.Add(lblBuildTyp);
            lblBuildTyp.SetBinding(Label.TextProperty, "BuildTypeStr");
            //上层的
            StackLayout rootLayout = new StackLayout
            {
                Spacing = 0,
                Children = {
                   this.SetCoustomNavBar(),customFClient,histoyLable,ShowHistoryLisV,DoClearHisLab
                }

            };
            // Stored here so the constructor can assign it to Content.
            RootStackL = rootLayout;
        }
        #endregion
        #region Click Event

        private void Control_ItemTapped(object sender, ItemTappedEventArgs e)
        {

        }

        /// <summary>
        /// 正常cell点击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ShowHistoryLisV_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // A tapped object that is not a HouseSearchClietnItemsModel leaves item null, and the
            // next line then throws.
            var item = e.Item as HouseSearchClietnItemsModel;
            // The keyword is written into the entry before Search runs, so the two-way binding has
            // already copied it to TopSearchBarText.
            TopSearchBar.Text = item.HisSearchItemSre;
            this.ViewModel.Search();
        }
        #endregion


        protected override void OnAppearing()
        {
            // Focus is set on every appearance, so the cursor is in the search entry each time the
            // page is shown.
            this.TopSearchBar.Focus();
        }
    }
}
