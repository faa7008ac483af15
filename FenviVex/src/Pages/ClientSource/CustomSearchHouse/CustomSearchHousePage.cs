/*
 * Builds a Xamarin.Forms page for searching by name, with search history shown until results
 * arrive. The constructor builds three stacked sections with no spacing between them: an orange
 * top bar with a search entry, a gray strip whose text is bound to BuildType, and a scroll view.
 * The scroll view holds an empty-result tip above a single grid cell in which the history list and
 * the result list overlap. Almost all state comes from bindings to CustomSearchHousePageModel
 * through the BindingContext. The page itself only forwards search submission and history taps to
 * the view model's DoTopSearchBarCommdFunc and HistorySearch methods.
 */
using FenviVex.Common;
using FenviVex.Control;
using FenviVex.PageModels.ClientSource.CustomSearchHouse;
using System;
using Xamarin.Forms;

namespace FenviVex.Pages.ClientSource.CustomSearchHouse
{
    /// <summary>
    /// Extends BaseContentPage and reuses its navigation grid through base.CreateNavigation,
    /// filling that grid with its own back button and search box.
    /// </summary>
    public class CustomSearchHousePage : BaseContentPage
    {
        /// <summary>
        /// 主布局页面
        /// </summary>
        StackLayout rootStackL;
        /// <summary>
        /// Holds the history section (heading plus history list), assigned once in
        /// SetLayoutWithCtrls and placed under the result list in the same grid cell.
        /// </summary>
        StackLayout RootStackL
        {
            get { return rootStackL; }
            set
            {
                // The equality check skips both the assignment and the change notification when
                // the same instance is set again; the notification uses the property name as a
                // string, so renaming the property means updating that string too.
                if (object.Equals(this.rootStackL, value))
                { return; }
                rootStackL = value;
                OnPropertyChanged("RootStackL");
            }
        }


        ScrollView rooScrollV;
        /// <summary>
        /// Set at the end of SetLayoutWithCtrls and read by the constructor when it builds the main
        /// layout, so SetLayoutWithCtrls must run before that layout is created or a null child
        /// would be added.
        /// </summary>
        ScrollView RooScrollV
        {
            get { return rooScrollV; }
            set
            {
                if (object.Equals(this.rooScrollV, value))
                { return; }
                rooScrollV = value;
                OnPropertyChanged("RooScrollV");
            }
        }


        /// <summary>
        /// 历史搜索
        /// </summary>
        ListView showHistoryLisV;
        /// <summary>
        /// History list created in InitCtrlsForThisView; its rows, height and footer are all
        /// configured there before SetLayoutWithCtrls places it.
        /// </summary>
        public ListView ShowHistoryLisV
        {
            get { return showHistoryLisV; }
            set
            {
                if (object.Equals(this.showHistoryLisV, value))
                { return; }
                showHistoryLisV = value;
                OnPropertyChanged("ShowHistoryLisV");
            }
        }



        //取消按钮
        Image _cancelImgV;
        /// <summary>
        /// Clear button inside the search box; created in CreateNavigation hidden, and shown by the
        /// entry's TextChanged handler only while the text is non-empty.
        /// </summary>
        public Image cancelImgV
        {
            get { return _cancelImgV; }
            set
            {
                if (object.Equals(this._cancelImgV, value))
                { return; }
                _cancelImgV = value;
                OnPropertyChanged("cancelImgV");
            }
        }

        // 重置搜索条件
        Label DoHotSearchItem;
        public Label DoHotSearchItemLab
        {
            get { return DoHotSearchItem; }
            set
            {
                if (object.Equals(this.DoHotSearchItem, value))
                { return; }
                DoHotSearchItem = value;
                OnPropertyChanged("DoHotSearchItemLab");
            }
        }

        // 清除搜索历史
        Label DoClearHis;
        /// <summary>
        /// Clear-history button, placed in the history list footer; its visibility follows
        /// IsShowCleanItem and its tap runs DoClearHisLabGerComm.
        /// </summary>
        public Label DoClearHisLab
        {
            get { return DoClearHis; }
            set
            {
                if (object.Equals(this.DoClearHis, value))
                { return; }
                DoClearHis = value;
                OnPropertyChanged("DoClearHisLab");
            }
        }


        #region----Methods----
        /// <summary>
        /// Casts the BindingContext with "as", so it yields null when the context is not a
        /// CustomSearchHousePageModel; the search handlers below call it without a null check.
        /// </summary>
        public CustomSearchHousePageModel ViewModel
        {
            get { return BindingContext as CustomSearchHousePageModel; }
        }
        #endregion

        //页面构造初始化
        public CustomSearchHousePage()
            : base()
        {
            //背景颜色
            this.BackgroundColor = Color.White;
            // The stock navigation bar is hidden because CreateNavigation supplies the page's own
            // bar, including the back button.
            NavigationPage.SetHasNavigationBar(this, false);
            //初始化控件
            InitCtrlsForThisView();

            // Must come after InitCtrlsForThisView, because it puts the already configured
            // ShowHistoryLisV into the history stack and produces RooScrollV, which the main
            // layout below needs.
            SetLayoutWithCtrls();

            // Its text is bound to BuildType; the strip has no own BindingContext, so the path
            // resolves against the page's view model once one is set.
            var buildTypeLab = new Label
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                FontSize = 12,
                TextColor = UIFactory.COLOR_GRAY_FONTSIZE,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Margin = new Thickness(15, 0, 0, 0)
            };

            var footRecordLab = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Fill,
                BackgroundColor = Color.FromHex("#eeeeee"),
                HeightRequest = 35,
                Margin = new Thickness(0, 0, 0, 10),
                Children = 
                {
                     buildTypeLab
                }
            };
            buildTypeLab.SetBinding(Label.TextProperty, "BuildType");

            // Spacing 0 keeps the bar, the gray strip and the scroll view flush against each other
            // in that top-to-bottom order.
            var Mastlayout = new StackLayout() { Spacing=0,
                Children = 
                {
                    CreateNavigation(),
                    footRecordLab,
                    this.RooScrollV
                }
            };

            this.Content = Mastlayout;
        }

        /// <summary>
        /// Controls shared between CreateNavigation, SetLayoutWithCtrls and the event handlers;
        /// _search is focused on appearing and unfocused before every search.
        /// </summary>
        Grid _navigation;
        public EntryExt _search;
        public Label _DoCancelLab;
        Image _DoChaceTypeImgV, _SerechImgV, _ScannerImgV;
        ListView _resultList;

        /// <summary>
        /// 创建导航
        /// </summary>
        /// <returns></returns>
        Grid CreateNavigation()
        {

            // On iOS the search is triggered by the entry's Completed event (return key); on other
            // platforms by EntryExt's own SearchPressed event. Both handlers unfocus the entry and
            // call DoTopSearchBarCommdFunc.
            if (Device.OS == TargetPlatform.iOS)
            {
                _search = new EntryExt
                {
                    Placeholder = "请输入楼盘名称进行搜索",
                    FontSize = 11,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    TextColor = Color.FromHex("#afafaf"),
                    PlaceholderColor = Color.FromHex("#afafaf")

                };
                _search.Completed += _search_Completed;
            }
            else
            {
                _search = new EntryExt()
                {
                    Placeholder = "请输入楼盘名称进行搜索",
                    FontSize = 11,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    TextColor = Color.FromHex("#afafaf"),
                    PlaceholderColor = Color.FromHex("#afafaf")
                };

                _search.SearchPressed += Search_Droid;
            }

            // Shows the clear button whenever there is text and hides it when the text becomes
            // empty, including after the clear button itself sets the text to "".
            _search.TextChanged += (sender, e) =>
            {
                Entry send = sender as Entry;
                if (!string.IsNullOrEmpty(send.Text))
                {
                    this.cancelImgV.IsVisible = true;
                }
                else
                {
                    this.cancelImgV.IsVisible = false;
                }
            };
            //内容框
            this._search.SetBinding(Entry.TextProperty, (CustomSearchHousePageModel vm) => vm.TopSearchBarText);
            // The base class supplies the bar grid with its rows and columns; this method colors
            // it, binds its visibility and fills column 0 with the back button and column 1 with
            // the search box.
            _navigation = base.CreateNavigation();

            _navigation.BackgroundColor = Color.FromHex("#ffa509");
            // NavigationVisible on the view model can hide the whole top bar.
            _navigation.SetBinding<CustomSearchHousePageModel>(VisualElement.IsVisibleProperty, vm => vm.NavigationVisible);
            //返回按键
            Image backi = new Image
            {
                Source = "returnPreviou.png",
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Margin = new Thickness(15, 0, 15, 0)
            };
            // A transparent 22x22 BoxView serves as the tap target for the back action; its tap
            // gesture is bound to ReturnCommand, while the image next to it only draws the arrow.
            BoxView back = new BoxView
            {
                HeightRequest = 22,
                WidthRequest = 22,
                BackgroundColor = Color.Transparent,
            };
            var searchTapGesture = new TapGestureRecognizer();
            searchTapGesture.SetBinding(TapGestureRecognizer.CommandProperty, (CustomSearchHousePageModel vm) => vm.ReturnCommand);
            back.GestureRecognizers.Add(searchTapGesture);
            // Three columns: the two end images sit in auto-width columns, and the search grid
            // takes the star column, that is, all width left out of the requested 245.
            Grid retunContentLayout = new Grid
            {
                WidthRequest = 245,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                ColumnSpacing = 0,
                Margin = new Thickness(0, 0, 15, 0),
                RowDefinitions =
                {
                    new RowDefinition{Height=30}
                },
                ColumnDefinitions =
                    {
                        new ColumnDefinition{Width=GridLength.Auto},
                        new ColumnDefinition{Width=new GridLength(1, GridUnitType.Star)},
                        new ColumnDefinition{Width=GridLength.Auto}
                    }

            };

            retunContentLayout.Children.Add(new Image
            {
                Source = "left.png",
                HeightRequest = 30,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.StartAndExpand,
            }, 0, 0);

            retunContentLayout.Children.Add(new Image
            {
                Source = "right.png",
                HeightRequest = 30,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.StartAndExpand,
            }, 2, 0);

            // Inner search box, laid out left to right: search icon (auto), entry (star,
            // stretches), clear button (auto).
            Grid _seachLayout = new Grid
            {
                BackgroundColor = Color.White,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                ColumnSpacing = 0,
                RowDefinitions =
                {
                    new RowDefinition{Height=30}
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition{Width=GridLength.Auto},
                    new ColumnDefinition{Width=new GridLength(1, GridUnitType.Star)},
                    new ColumnDefinition{Width=GridLength.Auto}
                },
            };

            _seachLayout.Children.Add(new Image
            {
                Source = "topSearch.png",
                WidthRequest = 22,
                HeightRequest = 22,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Margin = new Thickness(11, 0, 10, 0)
            }, 0, 0);

            _seachLayout.Children.Add(this._search, 1, 0);

            this.cancelImgV = new Image()
            {
                IsVisible = false,
                Source = "deleteImage.png",
                WidthRequest = 17,
                HeightRequest = 17,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Margin = new Thickness(0, 0, 5, 0),
            };
            var cancelGesture = new TapGestureRecognizer();
            this.cancelImgV.GestureRecognizers.Add(cancelGesture);
            // Clearing the text also hides the clear button through the TextChanged handler, and
            // refocusing keeps the keyboard open for a new term.
            cancelGesture.Tapped += (sender, e) =>
            {
                _search.Text = "";

                _search.Focus();
            };

            _seachLayout.Children.Add(this.cancelImgV, 2, 0);

            retunContentLayout.Children.Add(_seachLayout, 1, 0);

            // The platforms use different rows of the base grid: row 1 on iOS, row 0 elsewhere.
            // The add order also differs: in a shared cell a later child is drawn above an earlier
            // one, so on iOS the tap BoxView lies over the back image, and elsewhere the image
            // lies over the BoxView.
            if (Device.OS == TargetPlatform.iOS)
            {
                _navigation.Children.Add(backi, 0, 1);
                _navigation.Children.Add(back, 0, 1);
                _navigation.Children.Add(retunContentLayout, 1, 1);
            }
            else
            {
                _navigation.Children.Add(back, 0, 0);
                _navigation.Children.Add(backi, 0, 0);
                _navigation.Children.Add(retunContentLayout, 1, 0);
            }
            return _navigation;
        }

        /// <summary>
        /// 创建页面控件
        /// </summary>
        void InitCtrlsForThisView()
        {
            // History list: fixed 45-unit rows, no separators and no pull-to-refresh. Items come
            // from ShowHistoryLisDatas and the height from LisVHeight, so the view model sets the
            // list's size.
            ShowHistoryLisV = UIFactory.BuildListView();
            ShowHistoryLisV.RowHeight = 45;
            ShowHistoryLisV.HasUnevenRows = false;
            ShowHistoryLisV.Margin = new Thickness(15, 0, 0, 0);
            ShowHistoryLisV.IsPullToRefreshEnabled = false;
            ShowHistoryLisV.VerticalOptions = LayoutOptions.StartAndExpand;
            ShowHistoryLisV.SeparatorVisibility = SeparatorVisibility.None;
            // Each history entry is rendered with AddHouseSourceListCell; a tap is handled by
            // ShowHistoryLisV_ItemTapped, which expects CustomSearchHouseItemsModel items.
            ShowHistoryLisV.ItemTemplate = new DataTemplate(typeof(AddHouseSourceListCell));
            ShowHistoryLisV.SetBinding<CustomSearchHousePageModel>(ListView.ItemsSourceProperty, vm => vm.ShowHistoryLisDatas);
            ShowHistoryLisV.SetBinding(ListView.HeightRequestProperty, "LisVHeight");
            ShowHistoryLisV.ItemTapped += ShowHistoryLisV_ItemTapped;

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

            // A tap on the label runs DoClearHisLabGerComm from the view model; the label is never
            // given a command or handler directly.
            var ClearHisTapcGesture = new TapGestureRecognizer();
            ClearHisTapcGesture.SetBinding(TapGestureRecognizer.CommandProperty, (CustomSearchHousePageModel vm) => vm.DoClearHisLabGerComm);
            DoClearHisLab.GestureRecognizers.Add(ClearHisTapcGesture);

            DoClearHisLab.SetBinding<CustomSearchHousePageModel>(VisualElement.IsVisibleProperty, vm => vm.IsShowCleanItem);

            //底部布局
            ShowHistoryLisV.Footer = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0, 10, 0, 0),
                Children =
                {
                    DoClearHisLab,
                }
            };


        }

        /// <summary>
        /// 布局界面
        /// </summary>
        void SetLayoutWithCtrls()
        {
            var topContentLayout = new Grid
            {
                BackgroundColor = Color.Aqua,
                ColumnSpacing = 7,
                RowSpacing = 15,
                Margin = new Thickness(15, 10, 15, 13),
            };

            // define grid columns
            for (int i = 0; i < 4; i++)
                topContentLayout.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            // define grid rows
            for (int i = 0; i < 2; i++)
                topContentLayout.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            BoxView topLine = UIFactory.CreateHorLine();

            topLine.HeightRequest = 10;

            Label HisSearchLbl = new Label { };
            HisSearchLbl.Text = "历史搜索";

            HisSearchLbl.Margin = new Thickness(15, 10, 0, 10);
            HisSearchLbl.TextColor = Color.FromHex("#333333");
            HisSearchLbl.FontSize = 14;
            // The heading is shown or hidden separately from the list by the IsSeeHistoryLab
            // binding.
            HisSearchLbl.SetBinding(VisualElement.IsVisibleProperty, "IsSeeHistoryLab");

            topContentLayout.Children.Add(new Label());

            var footlayout = new Label { Text = "", FontSize = 14, TextColor = UIFactory.COLOR_GRAY_FONTSIZE, HorizontalOptions = LayoutOptions.Center };
            footlayout.SetBinding(Label.TextProperty, "FooterLabel");
            StackLayout HisAndlayout = new StackLayout { Spacing = 10 };
            HisAndlayout.Children.Add(HisSearchLbl);
            HisAndlayout.Children.Add(this.ShowHistoryLisV);

            // Stored so that it can be placed into the bottom grid below, in the same cell as the
            // result list.
            RootStackL = HisAndlayout;

            Grid bottomContentLayout = new Grid();
            this._resultList = UIFactory.BuildListView();

            this._resultList.ItemTemplate = new DataTemplate(typeof(ResultListCell));
            // Result list: items, background, visibility and refresh spinner all come from the
            // view model. With pull-to-refresh disabled, IsRefreshing bound to IsBusy only shows
            // progress while a search runs.
            this._resultList.SetBinding<CustomSearchHousePageModel>(ListView.ItemsSourceProperty, vm => vm.SearchHouseList);
            this._resultList.SetBinding<CustomSearchHousePageModel>(ListView.BackgroundColorProperty, vm => vm.SearchHouseBgColor);
            this._resultList.SetBinding<CustomSearchHousePageModel>(ListView.IsVisibleProperty, vm => vm.SearchHouseListVisible);
            this._resultList.SetBinding<CustomSearchHousePageModel>(ListView.IsRefreshingProperty, vm => vm.IsBusy);
            this._resultList.IsPullToRefreshEnabled = false;
            // Both lists go into cell (0,0), so they overlap; the result list is added second and
            // drawn on top, and SearchHouseListVisible decides whether it covers the history
            // section.
            bottomContentLayout.Children.Add(RootStackL, 0, 0);
            bottomContentLayout.Children.Add(this._resultList, 0, 0);



            var loadDialog = UIFactory.CreateLoadDialog("加载中");

            var defaultImage = new Image
            {
                Aspect = Aspect.AspectFit,
                HeightRequest = 182,
                WidthRequest = 205,
                Margin = new Thickness(0, 120, 0, 0),
                VerticalOptions = LayoutOptions.Center,
                Source = "searchnull.png"
            };

            // Shown with the image above when a search finds nothing; the whole group appears only
            // while TipVisible is true.
            var SearchNoTipLab = new Label
            {
                Text = "没有找到相关房源,换个搜索条件试试",
                TextColor = UIFactory.COLOR_GRAY_FONTSIZE,
                FontSize = 12,
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(0, 5, 0, 5),
            };

            var SearchNoTipSL = new StackLayout
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Children =
                {
                    defaultImage,
                    SearchNoTipLab,
                }
            };
            SearchNoTipSL.SetBinding(StackLayout.IsVisibleProperty, "TipVisible");


            // The tip sits above the overlapping lists inside one scrollable stack; RooScrollV is
            // how the constructor picks this up.
            var scrollView = new ScrollView()
            {
                Content = new StackLayout { Spacing = 0, Children = { SearchNoTipSL, bottomContentLayout } }
            };
            this.RooScrollV = scrollView;
        }

        void _search_Completed(object sender, EventArgs e)
        {
            // Unfocusing first dismisses the keyboard before the view model runs the search with
            // the text bound to TopSearchBarText.
            _search.Unfocus();
            ViewModel.DoTopSearchBarCommdFunc();
        }

        //安卓搜索事件
        public void Search_Droid()
        {
            // Same sequence as the iOS Completed handler: hide the keyboard, then ask the view
            // model to search for the current TopSearchBarText.
            _search.Unfocus();

            ViewModel.DoTopSearchBarCommdFunc();
        }

        //历史搜索
        void ShowHistoryLisV_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Both casts use "as", so a tapped item of another type or a missing view model gives
            // null; the stored history term HisSearchItemSre is passed on to HistorySearch.
            var send = e.Item as CustomSearchHouseItemsModel;
            var vmModel = BindingContext as CustomSearchHousePageModel;

            // Dropping focus before HistorySearch dismisses the keyboard while the view model runs
            // the search for the chosen history term.
            _search.Unfocus();
            vmModel.HistorySearch(send.HisSearchItemSre);
        }

        protected override void OnAppearing()
        {
            // Focusing the entry each time the page appears brings up the keyboard so the user can
            // type a search at once.
            this._search.Focus();
        }
    }
}
