/*
 * Builds a full-screen house search page from code: a custom orange navigation bar holding a
 * search entry, a gray strip showing the bound BuildType, and a scroll view that stacks an
 * empty-result tip above a grid where the history list and the result list share one cell. The
 * constructor must call InitCtrlsForThisView, then SetLayoutWithCtrls, then CreateNavigation,
 * because each step reads controls that the one before it assigned. A search starts from the
 * entry's Completed event on iOS and from EntryExt.SearchPressed on other platforms, and a tapped
 * history row starts one too. All three go to the HouseApplySearchPageModel found in
 * BindingContext, and data, sizes and visibility come from bindings to that model.
 */
using System;
using Xamarin.Forms;

using FenviVex.PageModels;
using FenviVex.Common;
using FenviVex.Control;
using FenviVex.PageModels.HouseApply;

namespace FenviVex.Pages.HouseApply {
    /// <summary>
    /// Has no XAML; every control is created and bound in code, so the binding paths used here must
    /// match property names on the page model.
    /// </summary>
    public class HouseApplySearchPage : BaseContentPage {

        Xamarin.Forms.StackLayout _RootStackL;
        /// <summary>
        /// This and the other wrapped properties below store the new control and raise
        /// OnPropertyChanged only when object.Equals says the value differs from the current one;
        /// assigning the same control again does nothing.
        /// </summary>
        private StackLayout RootStackL {
            get { return _RootStackL; }
            set {
                if (object.Equals(_RootStackL, value))
                    return;
                _RootStackL = value;
                OnPropertyChanged(nameof(RootStackL));
            }
        }
        Xamarin.Forms.ScrollView _RooScrollV;
        private ScrollView RooScrollV {
            get { return _RooScrollV; }
            set {
                if (object.Equals(_RooScrollV, value))
                    return;
                _RooScrollV = value;
                OnPropertyChanged(nameof(RooScrollV));
            }
        }
        /// <summary>
        /// Assigned in CreateNavigation during construction and focused again in OnAppearing, so it
        /// is null until the constructor reaches that call.
        /// </summary>
        public EntryExt _search;
        Xamarin.Forms.ListView _ShowHistoryLisV;
        public ListView ShowHistoryLisV {
            get { return _ShowHistoryLisV; }
            set {
                if (object.Equals(_ShowHistoryLisV, value))
                    return;
                _ShowHistoryLisV = value;
                OnPropertyChanged(nameof(ShowHistoryLisV));
            }
        }
        Xamarin.Forms.Image _cancelImgV;
        /// <summary>
        /// Assigned in CreateNavigation; the entry's TextChanged handler shows or hides it.
        /// </summary>
        public Image cancelImgV {
            get { return _cancelImgV; }
            set {
                if (object.Equals(_cancelImgV, value))
                    return;
                _cancelImgV = value;
                OnPropertyChanged(nameof(cancelImgV));
            }
        }
        Xamarin.Forms.Label _DoHotSearchItemLab;
        public Label DoHotSearchItemLab {
            get { return _DoHotSearchItemLab; }
            set {
                if (object.Equals(_DoHotSearchItemLab, value))
                    return;
                _DoHotSearchItemLab = value;
                OnPropertyChanged(nameof(DoHotSearchItemLab));
            }
        }
        
        public Label _DoCancelLab;
        Xamarin.Forms.Label _DoClearHisLab;
        public Label DoClearHisLab {
            get { return _DoClearHisLab; }
            set {
                if (object.Equals(_DoClearHisLab, value))
                    return;
                _DoClearHisLab = value;
                OnPropertyChanged(nameof(DoClearHisLab));
            }
        }
        private Image _DoChaceTypeImgV;
        private Image _SerechImgV;
        private Image _ScannerImgV;
        private ListView _resultList;
        private Grid _navigation;

        /// <summary>
        /// Yields null when BindingContext is unset or is not a HouseApplySearchPageModel, and the
        /// search handlers call through it.
        /// </summary>
        public HouseApplySearchPageModel ViewModel => base.BindingContext as HouseApplySearchPageModel;
        public HouseApplySearchPage(){
            this.BackgroundColor = Color.White;
            NavigationPage.SetHasNavigationBar(this,false);
            // Must come before SetLayoutWithCtrls, which adds ShowHistoryLisV to RootStackL; in
            // the other order that child would be null.
            InitCtrlsForThisView();

            SetLayoutWithCtrls();

            // A 35-unit-high gray strip below the navigation bar whose centered label text is
            // bound to BuildType.
            StackLayout stackLayout= new Xamarin.Forms.StackLayout { HorizontalOptions = LayoutOptions.Fill, BackgroundColor = Color.FromHex("#eeeeee"), HeightRequest = 35, Margin = new Thickness(0, 0, 0, 10) };
            Label marh11 = new Label { HorizontalOptions = LayoutOptions.CenterAndExpand, FontSize = 12, VerticalOptions = LayoutOptions.CenterAndExpand, TextColor = FenviVex.Common.UIFactory.COLOR_GRAY_FONTSIZE };
            marh11.SetBinding(Label.TextProperty, "BuildType");
            stackLayout.Children.Add(marh11);
            

            // The children stack in this order: navigation bar, BuildType strip, then the scroll
            // view that SetLayoutWithCtrls assigned to RooScrollV.
            var grid = new StackLayout() { Spacing = 0};
            grid.Children.Add(CreateNavigation());
            grid.Children.Add(stackLayout);
            grid.Children.Add(RooScrollV);
            this.Content = grid;
        } 
        /// <summary>
        /// Builds the entry and its wrappers, then takes the base page's navigation grid and places
        /// the back target and search box in it, using row 1 on iOS and row 0 on other platforms.
        /// </summary>
        private Xamarin.Forms.Grid CreateNavigation() {
            _search = new EntryExt() {
                Placeholder = "请输入小区或商圈名称搜索",
                FontSize = 11,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                TextColor = Color.FromHex("#afafaf"),
                PlaceholderColor = Color.FromHex("#afafaf")
            };
            // Both branches end in DoTopSearchBarCommdFunc; iOS reacts to the keyboard's Completed
            // event, and other platforms react to the EntryExt SearchPressed event.
            if (Device.RuntimePlatform == Device.iOS) {
                _search.Completed += _search_Completed;

            } else {
                _search.SearchPressed += Search_Droid;
            }
            // Keeps the clear button in step with the text: typing "abc" shows it, and an empty or
            // null text hides it.
            _search.TextChanged += (sender, e) => {
                var txt = sender as Xamarin.Forms.Entry;
                if (!string.IsNullOrEmpty(txt.Text)) {
                    cancelImgV.IsVisible = true;
                } else {
                     cancelImgV.IsVisible = false;
                }
            };
            // Entry.Text binds two-way by default, so TopSearchBarText on the model follows what
            // the user types, and model changes show in the entry.
            _search.SetBinding(Entry.TextProperty, "TopSearchBarText");
            _navigation = base.CreateNavigation();
            _navigation.BackgroundColor = Color.FromHex("#ffa509");
            _navigation.SetBinding(Grid.IsVisibleProperty, "NavigationVisible");

            Image backImg = new Image() { Source = "returnPreviou.png", VerticalOptions = LayoutOptions.CenterAndExpand, Margin = new Thickness(15, 0, 15, 0) };
            // A transparent 22x22 box that carries the ReturnCommand tap. It shares a cell with
            // the back arrow image, so the arrow area acts as the back button.
            var firstBoxv = new BoxView { HeightRequest = 22, WidthRequest = 22, BackgroundColor = Color.Transparent };
            TapGestureRecognizer gesture = new TapGestureRecognizer();
                gesture.SetBinding(TapGestureRecognizer.CommandProperty, "ReturnCommand");
            firstBoxv.GestureRecognizers.Add(gesture);

            //search temp
            Grid searchTempG = new Grid() { WidthRequest = 245, VerticalOptions = LayoutOptions.CenterAndExpand, ColumnSpacing = 0, Margin = new Thickness(0, 0, 15, 0) };
            // Three columns: the left cap image, a star column for the white search box, and the
            // right cap image, all in one 30-high row inside a fixed 245 width.
            searchTempG.RowDefinitions = new RowDefinitionCollection { new RowDefinition { Height = 30 } };
            searchTempG.ColumnDefinitions = new Xamarin.Forms.ColumnDefinitionCollection {
                new Xamarin.Forms.ColumnDefinition { Width = GridLength.Auto },
                new Xamarin.Forms.ColumnDefinition { Width = new GridLength(1,GridUnitType.Star) },
                new Xamarin.Forms.ColumnDefinition { Width = GridLength.Auto},
            };
            searchTempG.Children.Add(new Image() { Source = "left.png", HeightRequest = 30, VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.StartAndExpand }, 0, 0);
            searchTempG.Children.Add(new Image() { Source = "right.png", HeightRequest = 30, VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.StartAndExpand }, 2, 0);
            //search
            Grid searchG = new Grid() { BackgroundColor = Color.White, VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand, ColumnSpacing = 0 };
            searchG.RowDefinitions = new RowDefinitionCollection { new RowDefinition { Height = 30 } };
            // Columns hold the search icon, the entry (which takes the remaining width), and the
            // clear button.
            searchG.ColumnDefinitions = new Xamarin.Forms.ColumnDefinitionCollection {
                new Xamarin.Forms.ColumnDefinition { Width = GridLength.Auto },
                new Xamarin.Forms.ColumnDefinition { Width = new GridLength(1,GridUnitType.Star) },
                new Xamarin.Forms.ColumnDefinition { Width = GridLength.Auto},
            };
            searchG.Children.Add(new Image() { Source = "topSearch.png", WidthRequest = 22, HeightRequest = 22, VerticalOptions = LayoutOptions.CenterAndExpand, HorizontalOptions = LayoutOptions.StartAndExpand, Margin = new Thickness(11, 0, 10, 0) }, 0, 0);
            
            searchG.Children.Add(_search, 1, 0);

            cancelImgV = new Image() {
                IsVisible = false,
                Source = "deleteImage.png",
                WidthRequest = 17,
                HeightRequest = 17,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Margin = new Thickness(0, 0, 5, 0) };
            TapGestureRecognizer gestureCancel = new TapGestureRecognizer();
            cancelImgV.GestureRecognizers.Add(gestureCancel);
            // Setting the text to empty also fires TextChanged, which hides this button, and the
            // binding then pushes the empty text to TopSearchBarText; focus returns so the user
            // can type at once.
            gestureCancel.Tapped += delegate (object sender, EventArgs e) {
                _search.Text = "";
                _search.Focus();
            };
            searchG.Children.Add(cancelImgV, 2, 0);

            searchTempG.Children.Add(searchG, 1, 0);
            if (Device.RuntimePlatform == Device.iOS) {
                _navigation.Children.Add(backImg, 0, 1);
                _navigation.Children.Add(firstBoxv, 0, 1);
                _navigation.Children.Add(searchTempG, 1, 1);

            } else {
                _navigation.Children.Add(firstBoxv, 0, 0);
                _navigation.Children.Add(backImg,0  ,0);
                _navigation.Children.Add(searchTempG, 1, 0);
            }
            return _navigation;
        }
        void InitCtrlsForThisView() {
            // History list with fixed 45-high rows. Its items come from ShowHistoryLisDatas and
            // its height from LisVHeight, so the model decides how tall it is inside the scroll
            // view.
            ShowHistoryLisV = UIFactory.BuildListView();
            ShowHistoryLisV.RowHeight = 45;
            ShowHistoryLisV.HasUnevenRows = false;
            ShowHistoryLisV.Margin = new Thickness(15, 0, 0, 0);
            ShowHistoryLisV.IsPullToRefreshEnabled = false;
            ShowHistoryLisV.VerticalOptions = LayoutOptions.Start;
            ShowHistoryLisV.SeparatorVisibility = Xamarin.Forms.SeparatorVisibility.None;
            ShowHistoryLisV.ItemTemplate = new DataTemplate(typeof(AddHouseSourceListCell));
            ShowHistoryLisV.SetBinding(ListView.ItemsSourceProperty,"ShowHistoryLisDatas");
            ShowHistoryLisV.SetBinding(ListView.HeightRequestProperty, "LisVHeight");
            ShowHistoryLisV.ItemTapped += ShowHistoryLisV_ItemTapped;

            DoClearHisLab = new Label {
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
            TapGestureRecognizer gestureForImgVLab = new TapGestureRecognizer();
            gestureForImgVLab.SetBinding(TapGestureRecognizer.CommandProperty, "DoClearHisLabGerComm");
            DoClearHisLab.GestureRecognizers.Add(gestureForImgVLab);
            // The clear-history label sits in the list footer, and its tap runs
            // DoClearHisLabGerComm; IsShowCleanItem decides whether it shows.
            DoClearHisLab.SetBinding(Label.IsVisibleProperty,"IsShowCleanItem");

            ShowHistoryLisV.Footer = new Xamarin.Forms.StackLayout { Children = { DoClearHisLab }, HorizontalOptions=LayoutOptions.FillAndExpand, Padding =new Thickness(0,10,0,0)};
        }

        void SetLayoutWithCtrls() {

            #region **************** hisSearchArea ****************

            Xamarin.Forms.Grid grid = new Xamarin.Forms.Grid { BackgroundColor = Color.Aqua, ColumnSpacing=7, RowSpacing=15,Margin=new Thickness(15,10,15,13) };

            for (int col_ind = 0; col_ind < 4; col_ind++) {
                grid.ColumnDefinitions.Add (new ColumnDefinition { Width = GridLength.Auto });
            }
            for (int row_ind = 0; row_ind < 2; row_ind++) {
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto});
            }


            BoxView HeadLineBoxv = UIFactory.CreateHorLine();
            HeadLineBoxv.HeightRequest = 10;

            Label HisSerchAreaLab = new Label { Text = "历史搜索",Margin = new Thickness(15,10,0,10), TextColor = Color.FromHex("#333333"),FontSize = 14 };
            HisSerchAreaLab.SetBinding(Label.IsVisibleProperty, "IsSeeHistoryLab");
            grid.Children.Add(new Label());

            Label RenovationLab = new Label { Text = ""+700 / 700 + " KM", FontSize = 14 ,TextColor = UIFactory.COLOR_GRAY_FONTSIZE, HorizontalOptions= LayoutOptions.Center };
            RenovationLab.SetBinding(Label.TextProperty, "FooterLabel");

            // History section: the "history search" heading, shown per IsSeeHistoryLab, above the
            // history list.
            RootStackL= new Xamarin.Forms.StackLayout { Spacing = 10, Children = { HisSerchAreaLab, ShowHistoryLisV } };
            #endregion

            #region ************ resultList *************

            Xamarin.Forms.Grid searchHouseG = new Xamarin.Forms.Grid();
            _resultList = UIFactory.BuildListView();
            _resultList.ItemTemplate = new DataTemplate(typeof(ResultListCell));
            _resultList.SetBinding(ListView.ItemsSourceProperty, "SearchHouseList");
            _resultList.SetBinding(ListView.BackgroundColorProperty, "SearchHouseBgColor");
            _resultList.SetBinding(ListView.IsVisibleProperty, "SearchHouseListVisible");
            // Pull-to-refresh is off, so the refresh spinner appears only when the model sets
            // IsBusy.
            _resultList.SetBinding(ListView.IsRefreshingProperty, "IsBusy");
            _resultList.IsPullToRefreshEnabled = false;
            // RootStackL and _resultList both go in cell (0,0); the result list, added second,
            // draws on top, and SearchHouseListVisible decides whether it covers the history
            // section.
            searchHouseG.Children.Add(RootStackL, 0, 0);
            searchHouseG.Children.Add(_resultList, 0, 0);

            #endregion

            Grid TipSaL = UIFactory.CreateLoadDialog("加载中");

            var tipImg = new Image() { Source = "searchnull.png", Aspect = Aspect.AspectFit ,HeightRequest=182,WidthRequest=205, Margin = new Thickness(0,120,0,0), VerticalOptions = LayoutOptions.Center };
            var tipLab = new Label() { Text = "没有找到相关房源,换个搜索条件试试", TextColor = UIFactory.COLOR_GRAY_FONTSIZE, FontSize = 12, HorizontalOptions = LayoutOptions.Center, Margin = new Thickness(0,5,0,5) };
            var tipLoadSaL = new StackLayout { VerticalOptions = LayoutOptions.CenterAndExpand, HorizontalOptions = LayoutOptions.CenterAndExpand };
            tipLoadSaL.Children.Add(tipImg);
            tipLoadSaL.Children.Add(tipLab);
            // The "no matching listings" image and text show only while TipVisible is true.
            tipLoadSaL.SetBinding(StackLayout.IsVisibleProperty, "TipVisible");

            // The tip sits above the history/result grid inside one scroll view; the constructor
            // adds this view last to the page.
            RooScrollV = new ScrollView {
                Content = new StackLayout {
                    Spacing = 0,
                    Children = {
                                tipLoadSaL,
                                searchHouseG
                                } }};

           
        }
        void _search_Completed(object sender, EventArgs e) {
            ViewModel.DoTopSearchBarCommdFunc();
        }
        /// <summary>
        /// Public with no parameters; it is attached to EntryExt.SearchPressed on non-iOS platforms
        /// and runs the same model search as the iOS Completed handler.
        /// </summary>
        public void Search_Droid() {
            ViewModel.DoTopSearchBarCommdFunc();
        }

        /// <summary>
        /// The tapped item is cast to Search_AddHouseSourceItemsModel, and its HisSearchItemSre
        /// value is passed to HistorySearch on the model to run that past search again.
        /// </summary>
        void ShowHistoryLisV_ItemTapped(object sender, ItemTappedEventArgs e) {
            var searchModel = e.Item as Search_AddHouseSourceItemsModel;
            var vm = base.BindingContext as HouseApplySearchPageModel;
            vm.HistorySearch(searchModel.HisSearchItemSre);
        }

        /// <summary>
        /// Focuses the search entry each time the page appears, so the keyboard is ready without a
        /// tap.
        /// </summary>
        protected override void OnAppearing() {
            _search.Focus();
        }
    }
}
