/*
 * Builds a house-source search screen: a custom orange top bar with a search-type selector, a
 * search entry, a clear icon and a cancel label, then a build-type strip, a history header, a
 * history list with a clear-history footer, and a community result list. Almost all state is held
 * by the SearchHouseSourcePageModel through bindings: visibility, item sources, list heights,
 * entry text, the type label and the arrow rotation. The page's own handlers turn taps and
 * search-key presses into calls on that model. The constructor must run InitCtrlsForThisView
 * before SetLayoutWithCtrls, because the layout places both list views and the layout step is what
 * builds the top bar.
 */
using System;

using Xamarin.Forms;
using FenviVex.PageModels.HouseSource.SearchHouseSource;
using FenviVex.Models;
using FenviVex.Common;
using FFImageLoading.Forms;
using FenviVex.Services;
using FreshMvvm;
using FenviVex.Control;

namespace FenviVex.Pages.HouseSource.SearchHouseSource
{
    /// <summary>
    /// Page whose controls are built in code; the fields hold the controls that handlers or
    /// bindings need to reach after construction.
    /// </summary>
    public class SearchHouseSourcePage : BaseContentPage
    {
        StackLayout rootStackL;
        EntryExt topSearchBar;
        Image _CleanImgV;
        ListView showHistoryLisV;
        ListView communityListV;
        Label doHotSearchItemLab;
        Label doClearHisLab;
        public Label _ShowSearchTypeLab;
        public Label _DoCancelLab;
        Image _DoChaceTypeImgV;
        Image _SerechImgV;
        Image _ScannerImgV;

        /// <summary>
        /// Each wrapper property skips notification when the same instance is assigned again, and
        /// raises OnPropertyChanged only on a real change.
        /// </summary>
        public EntryExt TopSearchBar
        {
            get { return topSearchBar; }
            set
            {
                if (object.Equals(topSearchBar, value)) return;
                topSearchBar = value;
                OnPropertyChanged("TopSearchBar");
            }
        }
        public ListView ShowHistoryLisV
        {
            get { return showHistoryLisV; }
            set
            {
                if (object.Equals(showHistoryLisV, value)) return;
                showHistoryLisV = value;
                OnPropertyChanged("ShowHistoryLisV");
            }
        }
        /// <summary>
        /// Private, like RootStackL, because only this page's own layout code uses it.
        /// </summary>
        ListView CommunityListV
        {
            get { return communityListV; }
            set
            {
                if (object.Equals(communityListV, value)) return;
                communityListV = value;
                OnPropertyChanged("CommunityListV");
            }
        }
        public Label DoHotSearchItemLab
        {
            get { return doHotSearchItemLab; }
            set
            {
                if (object.Equals(doHotSearchItemLab, value)) return;
                doHotSearchItemLab = value;
                OnPropertyChanged("DoHotSearchItemLab");
            }
        }
        public Label DoClearHisLab
        {
            get { return doClearHisLab; }
            set
            {
                if (object.Equals(doClearHisLab, value)) return;
                doClearHisLab = value;
                OnPropertyChanged("DoClearHisLab");
            }
        }
        StackLayout RootStackL
        {
            get { return rootStackL; }
            set
            {
                if (object.Equals(rootStackL, value)) return;
                rootStackL = value;
                OnPropertyChanged("RootStackL");
            }
        }

        /// <summary>
        /// Resolves to null whenever the BindingContext is not a SearchHouseSourcePageModel; every
        /// binding and handler in the page works against this model.
        /// </summary>
        public SearchHouseSourcePageModel _ViewModel => BindingContext as SearchHouseSourcePageModel;
        public SearchHouseSourcePage()
        {
            // The system navigation bar is hidden because SetCoustomNavBar draws the page's own
            // bar, including the cancel action.
            NavigationPage.SetHasNavigationBar(this, false);
            this.Title = "搜索房源";
            InitCtrlsForThisView();
            SetLayoutWithCtrls();
            // Content can only be assigned after both build steps, since RootStackL is created in
            // SetLayoutWithCtrls.
            this.Content = RootStackL;
        }
        /// <summary>
        /// 设置自定义NavBar
        /// </summary>
        private StackLayout SetCoustomNavBar()
        {
            // The entry is kept in TopSearchBar so the search handlers and OnAppearing can focus
            // or unfocus it later.
            TopSearchBar = new EntryExt()
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill,
                Placeholder = "sis智能搜索",
                FontSize = 11,
                TextColor = Color.FromHex("#afafaf"),
                PlaceholderColor = Color.FromHex("#afafaf")
            };
            // Wrapping the entry in a ScrollView with a 120 width request keeps long input inside
            // the search box instead of widening the bar.
            var scrollView = new ScrollView
            {
                WidthRequest = 120,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Content = TopSearchBar
            };
            // iOS starts a search on Completed and other platforms on SearchPressed; both paths
            // unfocus the entry first and then call Search.
            if (Device.RuntimePlatform == Device.iOS)
                TopSearchBar.Completed += TopSearchBar_Completed;
            else
                TopSearchBar.SearchPressed += Search_Droid;
            // The binding path is a string literal rather than nameof, so renaming
            // TopSearchBarText on the model will not show up as a compile error.
            TopSearchBar.SetBinding(Entry.TextProperty, "TopSearchBarText", BindingMode.TwoWay);
            // Keeps the clear icon in step with the text; see TopSearchBar_TextChanged.
            TopSearchBar.TextChanged += TopSearchBar_TextChanged;
            var deleteImage = new Image { Source = "left.png", HeightRequest = 32, Aspect = Aspect.AspectFill };
            var rightImg = new Image { Source = "right.png", HeightRequest = 32, Aspect = Aspect.AspectFill };
            // One recognizer is shared by the type label and the arrow image, so tapping either
            // one runs DoChaceTypeImgVGerCommand.
            TapGestureRecognizer dotypeSel = new TapGestureRecognizer();
            dotypeSel.SetBinding(TapGestureRecognizer.CommandProperty, nameof(SearchHouseSourcePageModel.DoChaceTypeImgVGerCommand));
            _ShowSearchTypeLab = new Label()
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalTextAlignment = TextAlignment.Center,
                TextColor = Color.FromHex("#afafaf"),
                FontSize = 13
            };
            _ShowSearchTypeLab.SetBinding(Label.TextProperty, nameof(SearchHouseSourcePageModel.TopSearchTypeStr));
            _ShowSearchTypeLab.GestureRecognizers.Add(dotypeSel);
            _DoChaceTypeImgV = new Image
            {
                Source = "pullImgV",
                WidthRequest = 15,
                HeightRequest = 15,
                Aspect = Aspect.AspectFit
            };
            // Rotation is bound to ImgVRotation, which lets the model turn the arrow when the type
            // picker opens or closes.
            _DoChaceTypeImgV.SetBinding(Xamarin.Forms.Image.RotationProperty, nameof(SearchHouseSourcePageModel.ImgVRotation));
            _DoChaceTypeImgV.GestureRecognizers.Add(dotypeSel);
            BoxView vertLagLine = UIFactory.CreateVertLine();
            _SerechImgV = new Image
            {
                Source = "topSearch",
                WidthRequest = 20,
                HeightRequest = 22,
                Aspect = Aspect.AspectFit
            };
            // Tapping the magnifier calls Search directly without unfocusing the entry, unlike the
            // keyboard paths.
            var topSearchTapGer = new TapGestureRecognizer();
            topSearchTapGer.Tapped += SearchTapGer_Tapped;
            _SerechImgV.GestureRecognizers.Add(topSearchTapGer);
              _CleanImgV = new Image
            {
                Source = "deleteImage.png",
                WidthRequest = 20,
                HeightRequest = 20,
                Aspect = Aspect.AspectFit,
                HorizontalOptions = LayoutOptions.End
            };
            var cleanImgVGer = new TapGestureRecognizer();
            // The clear icon runs CleanImgVGerCommand, and its visibility follows IsShowCleanImgV,
            // which the TextChanged handler sets.
            cleanImgVGer.SetBinding(TapGestureRecognizer.CommandProperty, nameof(SearchHouseSourcePageModel.CleanImgVGerCommand));
            _CleanImgV.GestureRecognizers.Add(cleanImgVGer);
            _CleanImgV.SetBinding(IsVisibleProperty, nameof(SearchHouseSourcePageModel.IsShowCleanImgV));

            var topSearch = new StackLayout()
            {
                Spacing = 3,
                Orientation = StackOrientation.Horizontal,
                Children = { _ShowSearchTypeLab, _DoChaceTypeImgV }
            };
            // Left to right, the white box holds the type selector, a vertical divider, the
            // magnifier, the scrolling entry and the clear icon.
            var searchBox = new StackLayout()
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = Xamarin.Forms.LayoutOptions.FillAndExpand,//水平方向
                VerticalOptions = Xamarin.Forms.LayoutOptions.FillAndExpand,//垂直方向
                Spacing = 10,
                Padding = new Thickness(10, 5, 10, 5),
                Children = { topSearch, vertLagLine, _SerechImgV, scrollView, _CleanImgV },
                BackgroundColor = Color.White,
                HeightRequest = 30
            };
            // On iOS the spacing goes through UIFactory.SetOppositeValue, and when the device type
            // string is "IPHONE_SIZE_4.0" the side padding shrinks from 10 to 2 to fit a narrower
            // screen.
            if (Device.RuntimePlatform == Device.iOS)
            {
                searchBox.Spacing = UIFactory.SetOppositeValue(10d);
                var deviceServer = FreshIOC.Container.Resolve<IDeviceTypServer>();
                var deviceTypeStr = deviceServer.GetDeviceTypeStrFunc();
                if (deviceTypeStr == "IPHONE_SIZE_4.0")
                    searchBox.Padding = new Thickness(2, 5, 2, 5);
            }
            _DoCancelLab = new Label()
            {
                Text = "取消",
                VerticalOptions = LayoutOptions.Fill,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.End,
                TextColor = Color.FromHex("#ffffff"),
                FontSize = 13,
                LineBreakMode = LineBreakMode.NoWrap
            };
            TapGestureRecognizer doCancelGer = new TapGestureRecognizer();
            doCancelGer.SetBinding(TapGestureRecognizer.CommandProperty, nameof(SearchHouseSourcePageModel.CancelGerCommand));
            _DoCancelLab.GestureRecognizers.Add(doCancelGer);
            // The white box sits between left.png and right.png at 32 height with zero spacing, so
            // the three pieces join into one continuous shape.
            var TopSearch = new StackLayout
            {
                HeightRequest = 30,
                HorizontalOptions = Xamarin.Forms.LayoutOptions.FillAndExpand,//水平方向
                VerticalOptions = Xamarin.Forms.LayoutOptions.FillAndExpand,//垂直方向
                Orientation = StackOrientation.Horizontal,
                Spacing = 0,
                Children = { deleteImage, searchBox, rightImg }
            };
         // This becomes the bar's top padding. It is 21 by default and 44 on iOS when the device
         // type string is "IPHONE_SIZE_5.8", which pushes the bar further down on that device.
         var deviceSize = 21;
            if(  Device.RuntimePlatform == Device.iOS)
            {
                var deviceServer = FreshIOC.Container.Resolve<IDeviceTypServer>();
                var deviceTypeStr = deviceServer.GetDeviceTypeStrFunc();
                if (deviceTypeStr == "IPHONE_SIZE_5.8")
                    deviceSize = 44;

            }
            // The orange bar puts the search row and the cancel label side by side; the cancel
            // label runs CancelGerCommand.
            var barStackL = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(15, deviceSize, 15, 10),
                BackgroundColor= Color.FromHex("#ffa509"),
                Children = { TopSearch, _DoCancelLab}
            };

            return barStackL;
        }

        private void SearchTapGer_Tapped(object sender, EventArgs e)
        {
            // Hands the search off to the model, which reads the entry text through the two-way
            // TopSearchBarText binding.
            _ViewModel.Search();
        }

        /// <summary>
        /// 初始化所有控件
        /// </summary>
        void InitCtrlsForThisView()
        {
            #region 社区列表Header
            // The community list shows search results; the model controls its visibility, items
            // and height through bindings.
            CommunityListV = SetSearchDataListView();
            CommunityListV.SetBinding(IsVisibleProperty, nameof(SearchHouseSourcePageModel.IsCommunityListV_IsVisible));
            CommunityListV.ItemTemplate = new DataTemplate(typeof(CommunityListCell));
            CommunityListV.ItemTapped += CommunityListV_ItemTapped;
            CommunityListV.SetBinding(ItemsView<Cell>.ItemsSourceProperty, nameof(SearchHouseSourcePageModel.CommunityListVDataSource));
            // HeightRequest is bound two-way by a string literal to CommunityListV_Height, so the
            // model sizes the list instead of the list measuring its rows.
            CommunityListV.SetBinding(HeightRequestProperty, "CommunityListV_Height", BindingMode.TwoWay);
            #endregion

            #region 历史搜索lis
            // The history list uses the same base setup as the community list, with its height
            // bound to ListVHeight.
            ShowHistoryLisV = SetSearchDataListView();
            ShowHistoryLisV.SetBinding(IsVisibleProperty, nameof(SearchHouseSourcePageModel.IsShowHistoryLisV_IsVisible));
            ShowHistoryLisV.ItemTemplate = new DataTemplate(typeof(SearHoueSrceListCell));
            ShowHistoryLisV.SetBinding(ItemsView<Cell>.ItemsSourceProperty, nameof(SearchHouseSourcePageModel.ShowHistoryLisDatas));
            ShowHistoryLisV.ItemTapped += ShowHistoryLisV_ItemTapped;
            ShowHistoryLisV.SetBinding(HeightRequestProperty, nameof(SearchHouseSourcePageModel.ListVHeight), BindingMode.TwoWay);
            DoClearHisLab = new Label()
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
            TapGestureRecognizer doClear = new TapGestureRecognizer();
            doClear.SetBinding(TapGestureRecognizer.CommandProperty, nameof(SearchHouseSourcePageModel.DoClearHisLabGerComm));
            DoClearHisLab.GestureRecognizers.Add(doClear);
            // The clear-history label sits in the list footer, so it scrolls below the last
            // history row; IsShowCleanItem controls whether it shows.
            DoClearHisLab.SetBinding(IsVisibleProperty, nameof(SearchHouseSourcePageModel.IsShowCleanItem));
            var footerStack = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0, 10, 0, 0),
                Children = { DoClearHisLab }
            };
            ShowHistoryLisV.Footer = footerStack;

            #endregion
        }

        /// <summary>
        /// Returns early if no model is bound yet. Only the exact empty string hides the clear
        /// icon, so whitespace-only text such as " " leaves it visible.
        /// </summary>
        private void TopSearchBar_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (_ViewModel == null) return;
            var search = e.NewTextValue;
            if(search== "")
            {
                _ViewModel.IsShowCleanImgV = false;
                return;
            }
            _ViewModel.IsShowCleanImgV = true;
        }

        private void CommunityListV_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // The tapped community is turned into a SendParameterModel for the house list page.
            // The community name becomes filterStr, and TradeTypeNumber fills both typeNum and
            // TradeTypeNumber.
            var item = e.Item as Models.HouseSourceModel.SearchHouse.CommunityOutputDto;
            ///做两件事 （1）拼去房源筛选的参数（2）去房源列表页面
            SendParameterModel model = new SendParameterModel();
            model.CommunityID = item.CommunityID;
            model.filterStr = item.CommunityName;
            model.typeNum = _ViewModel.TradeTypeNumber;
            model.TradeTypeNumber = _ViewModel.TradeTypeNumber;
            // The related type and use type come from the model's _model rather than from the
            // tapped row.
            model.ReleatyType = _ViewModel._model.RelatyType;
            model.typeStr = _ViewModel.TopSearchTypeStr;
            model.UseType = _ViewModel._model.UserType;
            _ViewModel.GoSearchHouseSourceDetail(model);
        }

       

        /// <summary>
        /// Replays a past search. Text and community come from the history row, while the type
        /// label and typeNum come from the current model state.
        /// </summary>
        private void ShowHistoryLisV_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var model = e.Item as Search_HouseSourceItemsModel;
            // This local shadows the _ViewModel property with the same cast of BindingContext.
            var _ViewModel = base.BindingContext as SearchHouseSourcePageModel;
            SendParameterModel para = new SendParameterModel();
            para.filterStr = model.HisSearchItemSre;
            para.CommunityID = model.CommunityId;
            // Unlike the community tap, the trade type here comes from the stored history item, so
            // a replay keeps the trade type it was saved with.
            para.TradeTypeNumber = model.TradeType;
            para.typeStr = _ViewModel.TopSearchTypeStr;
            para.typeNum = _ViewModel._model.typeNum;
            _ViewModel.HistorySearch(para);
        }

      

        /// <summary>
        /// 点击完成-搜索
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TopSearchBar_Completed(object sender, EventArgs e)
        {
            // Unfocusing before Search closes the keyboard, so it does not cover the results.
            TopSearchBar.Unfocus();
            _ViewModel.Search();
        }

        /// <summary>
        /// 点击完成-搜索
        /// </summary>
        public void Search_Droid()
        {
            // Android counterpart of TopSearchBar_Completed, attached to SearchPressed; it does
            // the same unfocus and search.
            TopSearchBar.Unfocus();
            _ViewModel.Search();
        }

        /// <summary>
        /// Passes the Title of the tapped MoreFilter to SearchHot as the search term.
        /// </summary>
        private void Control_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var item = e.Item as FenviVex.Models.MoreFilter;
            _ViewModel.SearchHot(item.Title);
        }

        private void SetLayoutWithCtrls()
        {
            BoxView lineBox = UIFactory.CreateHorLine();
            lineBox.HeightRequest = 10;
            Label hisSearchLab = new Label { Text = "历史搜索" };
            hisSearchLab.Margin = new Thickness(15, 10, 0, 0);
            hisSearchLab.TextColor = Color.FromHex("#333333");
            hisSearchLab.FontSize = 14;
            // The history header's visibility is bound two-way to isHisSearchLab, so the model can
            // show it only when there is history to list.
            hisSearchLab.SetBinding(IsVisibleProperty, nameof(SearchHouseSourcePageModel.isHisSearchLab), BindingMode.TwoWay);

            var buildTypeLab = new Label { Margin = new Thickness(15, 0, 0, 0), FontSize = 12, TextColor = UIFactory.COLOR_GRAY_FONTSIZE, VerticalOptions = LayoutOptions.CenterAndExpand };
            // A gray 35-high strip with a 10 bottom margin that shows the model's BuildType text.
            StackLayout HisSearCh_StackL = new StackLayout
            {
                BackgroundColor = Color.FromHex("#eeeeee"),
                Children = { buildTypeLab },
                HorizontalOptions = LayoutOptions.Fill,
                HeightRequest = 35,
                Margin = new Thickness(0, 0, 0, 10)
            };
            // This label binds BuildType against the page's BindingContext, which is a
            // SearchHouseSourcePageModel. nameof only supplies the property
            // name string.
            buildTypeLab.SetBinding(Label.TextProperty, nameof(SearchHouseSourcePageModel.BuildType));

            // The children are stacked top to bottom: top bar, build-type strip, history header,
            // history list, community list. Both lists sit in the same column, and their bound
            // visibility decides which one appears.
            RootStackL = new StackLayout
            {
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.Fill,
                Spacing = 0,
                Children = { SetCoustomNavBar(), HisSearCh_StackL, hisSearchLab, ShowHistoryLisV, CommunityListV }
            };

        }

        /// <summary>
        /// Focusing the entry each time the page appears opens the keyboard right away;
        /// TopSearchBar already exists because the constructor built it.
        /// </summary>
        protected override void OnAppearing()
        {
            TopSearchBar.Focus();
        }
        /// <summary>
        /// 设置搜索社区listView基本数据
        /// </summary>
        /// <returns></returns>
        ListView SetSearchDataListView()
        {
            // Both lists share these settings: 45-high rows with uneven rows off, a 15 left
            // margin, no pull-to-refresh and no separators.
            var retListV = UIFactory.BuildListView();
            retListV.RowHeight = 45;
            retListV.HasUnevenRows = false;
            retListV.Margin = new Thickness(15, 0, 0, 0);
            retListV.IsPullToRefreshEnabled = false;
            retListV.SeparatorVisibility = SeparatorVisibility.None;

            return retListV;
        }
    }
}
