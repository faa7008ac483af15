/*
 * Builds a search screen with three parts: a top bar holding a back tap target and a search entry,
 * a gray notice strip, and a scrolling area where a history list and a results list share one grid
 * cell. The page holds no search logic. Lists, texts and visibility flags are bound to a
 * SearchPageModel used as BindingContext, and user actions (keyboard search, history tap,
 * clear-history tap, back tap) are forwarded to that model. The constructor builds the history
 * list first, then the scroll area, then the top bar, and only then assembles the page.
 */
using System;
using Xamarin.Forms;
using FenviVex.Control;
using FenviVex.Common;
using AsNum.XFControls;
using FenviVex.PageModels.HouseSource.AddNewHouseSource;


namespace FenviVex.Pages.HouseSource.AddNewHouseSource
{
	public class SearchPage : BaseContentPage
	{
		/// <summary>
		/// Holds the history heading and the history list; it is placed in the same grid cell as
		/// the results list, so bound visibility decides which one the user sees.
		/// </summary>
		StackLayout _RootStackL;
		private StackLayout RootStackL {
			get{ return _RootStackL; }
			set {
				if (Object.Equals (_RootStackL, value))
					return;
				_RootStackL = value;
				OnPropertyChanged ("RootStackL");
			}
		}
		ScrollView _RootScrollL;
		private ScrollView RooScrollV {
			get{ return _RootScrollL; }
			set {
				if (Object.Equals (_RootScrollL, value))
					return;
				_RootScrollL = value;
				OnPropertyChanged ("RooScrollV");
			}
		}
		/// <summary>
		/// Created in CreateNavigation and focused in OnAppearing, so the constructor must have
		/// built it before the page first appears.
		/// </summary>
		public EntryExt _search;
		ListView _ShowHistoryLisV;
		public ListView ShowHistoryLisV {
			get{ return _ShowHistoryLisV; }
			set {
				if (Object.Equals (_ShowHistoryLisV, value))
					return;
				_ShowHistoryLisV = value;
				OnPropertyChanged ("ShowHistoryLisV");
			}
		}

		Image _cancelImgV;
		/// <summary>
		/// Clear button inside the search field; the TextChanged handler shows it only while the
		/// entry holds text, and tapping it empties and refocuses the entry.
		/// </summary>
		public Image cancelImgV {
			get{ return _cancelImgV; }
			set {
				if (Object.Equals (_cancelImgV, value))
					return;
				_cancelImgV = value;
				OnPropertyChanged ("cancelImgV");
			}
		}

		Label _DoHotSearchItemLab;
		public Label DoHotSearchItemLab {
			get { return _DoHotSearchItemLab; }
			set {
				if (Object.Equals (_DoHotSearchItemLab, value))
					return;
				_DoHotSearchItemLab = value;
				OnPropertyChanged ("DoHotSearchItemLab");
			}
		}


		Label _DoClearHisLab;
		public Label DoClearHisLab {
			get{ return _DoClearHisLab; }
			set {
				if (Object.Equals (_DoClearHisLab, value))
					return;
				_DoClearHisLab = value;
				OnPropertyChanged ("DoClearHisLab");
			}
		}

		public Label _DoCancelLab;
		Image _DoChaceTypeImgV;
		ListView _resultList;
		Image _SerechImgV;
		Image _ScannerImgV;

		/// <summary>
		/// Returns null unless BindingContext is a SearchPageModel; the search handlers call
		/// through it unchecked, so the context must be set before the user can search.
		/// </summary>
		public SearchPageModel ViewModel {
			get {
				return BindingContext as SearchPageModel;
			}
		}

        #region 顶部条
        Grid _navigation;

        #endregion


        public SearchPage ()
		{
			BackgroundColor = Color.White;

			NavigationPage.SetHasNavigationBar (this, false);
			// Order matters: SetLayoutWithCtrls puts ShowHistoryLisV into RootStackL and creates
			// RooScrollV, and both must exist before AllV below is built from them.
			InitCtrlsForThisView ();
			SetLayoutWithCtrls ();
			var noticeLab = new Label{
				HorizontalOptions=LayoutOptions.CenterAndExpand,
				FontSize=12,
				TextColor=UIFactory.COLOR_GRAY_FONTSIZE,
				VerticalOptions=LayoutOptions.CenterAndExpand
			};
			StackLayout noticeV = new StackLayout () { 
				HorizontalOptions = LayoutOptions.Fill,
				BackgroundColor = Color.FromHex ("#eeeeee"),
				HeightRequest=35,
				Margin = new Thickness(0,0,0,10),
				Children = {
					noticeLab
				}
				};
			// Text comes from BuildType on the inherited BindingContext, so the strip stays empty
			// until the model supplies a value.
			noticeLab.SetBinding (Label.TextProperty, "BuildType");

			StackLayout AllV = new StackLayout () {
				Spacing=0,
				Children={
					CreateNavigation(),
					noticeV,
					RooScrollV,
				}
			};


			Content = AllV;

            
		}


		private Grid CreateNavigation ()
		{
			_search = new EntryExt () { 
				Placeholder = "请输入楼盘名称进行搜索", 
				FontSize=11,
				VerticalOptions=LayoutOptions.CenterAndExpand,
				TextColor=Color.FromHex("#afafaf"),
				PlaceholderColor=Color.FromHex("#afafaf"),
			};
			// iOS runs the search on the keyboard's Completed event, other platforms on EntryExt's
			// SearchPressed event; both end in DoTopSearchBarCommdFunc.
			if (Device.OS == TargetPlatform.iOS) {
				_search.Completed += _search_Completed;

			} else {
				_search.SearchPressed += Search_Droid;
			}

			// Toggles the clear icon on every text change, including changes pushed by the
			// binding: typing "a" shows it, and emptying the field to "" hides it.
			_search.TextChanged += (sender, e) => {
				var entry = sender as Entry;
				if (!string.IsNullOrEmpty (entry.Text)) {
					cancelImgV.IsVisible=true;
				}
				else{
					cancelImgV.IsVisible=false;
				}
			};
			// Entry.Text binds two-way by default, so typed text reaches TopSearchBarText and text
			// set by the model appears in the box.
			_search.SetBinding<SearchPageModel> (Entry.TextProperty, vm=>vm.TopSearchBarText);

			// The bar grid comes from the base page; it is tinted orange and hidden whenever
			// NavigationVisible is false.
			_navigation = base.CreateNavigation ();
			_navigation.BackgroundColor = Color.FromHex ("#ffa509");
			_navigation.SetBinding<SearchPageModel> (Grid.IsVisibleProperty, vm => vm.NavigationVisible);

			var _DoChaceTypeImgV = new Image () { 

				Source = "returnPreviou.png",
				VerticalOptions=LayoutOptions.CenterAndExpand,
				Margin=new Thickness(15,0,15,0)
				};

			// Transparent 22×22 box that shares the back arrow's cell and carries the
			// ReturnCommand tap, so the tap area does not depend on the image.
			var MImgV = new BoxView {
					HeightRequest=22,
					WidthRequest=22,
					BackgroundColor=Color.Transparent
				};
			var tapReturn=new TapGestureRecognizer();
			tapReturn.SetBinding<SearchPageModel>(TapGestureRecognizer.CommandProperty,vm=>vm.ReturnCommand);
			MImgV.GestureRecognizers.Add(tapReturn);
			// Outer search capsule of fixed width 245: left cap image, a star column that takes
			// the remaining width for the white field, then a right cap image.
			var RLay = new Grid() {
				 WidthRequest=245, 
				VerticalOptions=LayoutOptions.CenterAndExpand ,
				ColumnSpacing=0,
				Margin=new Thickness(0,0,15,0),
				RowDefinitions={
				new RowDefinition(){Height=30}
				},
				ColumnDefinitions={
				new ColumnDefinition() { Width =GridLength.Auto },
				new ColumnDefinition() {
					Width = new GridLength(1, GridUnitType.Star)
				},
				new ColumnDefinition() { Width = GridLength.Auto }}, };

			RLay.Children.Add (new Image(){
				Source = "left.png",	
				HeightRequest=30,
				VerticalOptions = LayoutOptions.FillAndExpand, 
				HorizontalOptions = LayoutOptions.StartAndExpand
			},0,0);

			RLay.Children.Add (new Image(){
				Source = "right.png",	
				HeightRequest=30,
				VerticalOptions = LayoutOptions.FillAndExpand, 
				HorizontalOptions = LayoutOptions.StartAndExpand
			},2,0);

			// Inner white field: search icon in an auto column, the entry stretching in the star
			// column, the clear icon in the last auto column.
			var _searL = new Grid () {
				BackgroundColor = Color.White,
				VerticalOptions = LayoutOptions.FillAndExpand, 
				HorizontalOptions = LayoutOptions.FillAndExpand,
				ColumnSpacing=0,
				RowDefinitions={
				new RowDefinition(){Height=30}
				},
				ColumnDefinitions={
				new ColumnDefinition() { Width =GridLength.Auto },
				new ColumnDefinition() {
					Width = new GridLength(1, GridUnitType.Star)
				},
				new ColumnDefinition() { Width = GridLength.Auto }}, 
			};
			_searL.Children.Add (new Image{ 
				Source = "topSearch.png", 
				WidthRequest=22,
				HeightRequest=22,
				VerticalOptions = LayoutOptions.CenterAndExpand, 
				HorizontalOptions = LayoutOptions.StartAndExpand,
				Margin=new Thickness(11,0,10,0)},0,0);
			
			_searL.Children.Add (_search,1,0);

			cancelImgV=new Image{ 
				Source = "deleteImage.png",
				IsVisible=false,
				WidthRequest=17,
				HeightRequest=17,
				VerticalOptions = LayoutOptions.CenterAndExpand, 
				HorizontalOptions = LayoutOptions.EndAndExpand,
				Margin=new Thickness(0,0,5,0)};
			var tap=new TapGestureRecognizer();
			cancelImgV.GestureRecognizers.Add(tap);
			// Setting Text to "" fires TextChanged, which hides this icon again; Focus keeps the
			// keyboard up for the next query.
			tap.Tapped+=(object sender, EventArgs e) =>{
				_search.Text="";
				_search.Focus();
			}; 
			_searL.Children.Add (cancelImgV,2,0);
			RLay.Children.Add (_searL,1,0);

			// Controls go in row 1 of the base grid on iOS and row 0 elsewhere; the arrow and the
			// tap box share column 0 and the capsule takes column 1.
			if (Device.OS == TargetPlatform.iOS) {
				_navigation.Children.Add (_DoChaceTypeImgV, 0, 1);
				_navigation.Children.Add (MImgV, 0, 1);
				_navigation.Children.Add (RLay, 1, 1);
			} else {
				_navigation.Children.Add (MImgV, 0, 0);
				_navigation.Children.Add (_DoChaceTypeImgV, 0, 0);
				_navigation.Children.Add (RLay, 1, 0);
				
			}


			return _navigation;
		}


		private void InitCtrlsForThisView ()
		{
			// Rows are fixed at 45 and the list height is bound to LisVHeight, so the model, not
			// the row count, sets how tall the history block is.
			ShowHistoryLisV = UIFactory.BuildListView (); 
			ShowHistoryLisV.RowHeight = 45;
			ShowHistoryLisV.HasUnevenRows = false;
			ShowHistoryLisV.Margin =new Thickness(15,0,0,0);
			ShowHistoryLisV.IsPullToRefreshEnabled = false;
			ShowHistoryLisV.VerticalOptions = LayoutOptions.Start; 
			ShowHistoryLisV.SeparatorVisibility = SeparatorVisibility.None; 
			ShowHistoryLisV.ItemTemplate = new DataTemplate (typeof(AddHouseSourceListCell));
			ShowHistoryLisV.SetBinding<SearchPageModel> (ItemsView<Cell>.ItemsSourceProperty, vm => vm.ShowHistoryLisDatas);
			ShowHistoryLisV.SetBinding (VisualElement.HeightRequestProperty, "LisVHeight");
			// Tapping a history row reruns that search through ShowHistoryLisV_ItemTapped.
			ShowHistoryLisV.ItemTapped += ShowHistoryLisV_ItemTapped;
			//foot
			DoClearHisLab=new Label(){
				WidthRequest=168,
				HeightRequest=35,
				HorizontalOptions=LayoutOptions.Center,
				VerticalOptions=LayoutOptions.FillAndExpand,
				BackgroundColor=Color.FromHex("#ffa509"),
				TextColor=Color.FromHex("#ffffff"),
				FontSize=14,
				HorizontalTextAlignment=TextAlignment.Center,
				VerticalTextAlignment=TextAlignment.Center,
				Text="清空历史记录"};
				
			// The label acts as a button through a tap gesture bound to DoClearHisLabGerComm; it
			// sits in the list footer below the last history row and shows only while
			// IsShowCleanItem is true.
			var tap = new TapGestureRecognizer(); 
			tap.SetBinding<SearchPageModel> (TapGestureRecognizer.CommandProperty, vm => vm.DoClearHisLabGerComm);
			DoClearHisLab.GestureRecognizers.Add (tap);
			DoClearHisLab.SetBinding<SearchPageModel>(Label.IsVisibleProperty,vm => vm.IsShowCleanItem);
			ShowHistoryLisV.Footer=new StackLayout(){
			HorizontalOptions=LayoutOptions.FillAndExpand,
			Padding=new Thickness(0,10,0,0),
				Children={
					DoClearHisLab
				}
			};
		}


		private void SetLayoutWithCtrls ()
		{

			
			var tagView = new Grid () {
			BackgroundColor=Color.Aqua,
				ColumnSpacing=7,
				RowSpacing=15,
				Margin=new Thickness(15,10,15,13),
			}; 

			for(int i=0;i<4;i++){
				tagView.ColumnDefinitions.Add(new ColumnDefinition(){ 
				Width = GridLength.Auto
				
				});
			}
			for(int i=0;i<2;i++){
				tagView.RowDefinitions.Add(new RowDefinition(){ 
				Height = GridLength.Auto
				});
				
			}




			var horLine = UIFactory.CreateHorLine ();
			horLine.HeightRequest=10;
			var lab=new Label { 
			Text = "历史搜索" ,
				Margin=new Thickness(15,10,0,10),
				TextColor=Color.FromHex("#333333"),
				FontSize=14};
			// The "历史搜索" heading is shown or hidden by IsSeeHistoryLab, separately from the list
			// itself.
			lab.SetBinding (VisualElement.IsVisibleProperty, "IsSeeHistoryLab");
			tagView.Children.Add(new Label());
			var footerLab = new Label() { 
				Text = "", 
				FontSize=14,
				HorizontalOptions=LayoutOptions.Center,
				TextColor=UIFactory.COLOR_GRAY_FONTSIZE
			};

			footerLab.SetBinding(Label.TextProperty, "FooterLabel");
			RootStackL=new StackLayout {
				Spacing=10,
				Children = {
				lab,
				ShowHistoryLisV
				}
			};
			// Both children go into cell 0,0; the results list is added second and so draws over
			// the history block whenever SearchHouseListVisible is true.
			Grid searlab = new Grid ();
			_resultList = UIFactory.BuildListView ();
			_resultList.ItemTemplate = new DataTemplate (typeof(ResultListCell));
			_resultList.SetBinding (ItemsView<Cell>.ItemsSourceProperty, "SearchHouseList");
			_resultList.SetBinding (VisualElement.BackgroundColorProperty, "SearchHouseBgColor");
			_resultList.SetBinding (VisualElement.IsVisibleProperty, "SearchHouseListVisible");
			// Pull-to-refresh is off, but the refresh spinner still follows IsBusy, so it serves
			// as a loading indicator during searches.
			_resultList.SetBinding (ListView.IsRefreshingProperty, "IsBusy");
			_resultList.IsPullToRefreshEnabled = false;
			searlab.Children.Add (RootStackL, 0, 0);
			searlab.Children.Add (_resultList, 0, 0);

			var loadingLayout = UIFactory.CreateLoadDialog ("加载中");


			var tipImgV = new Image () { 
				Aspect=Aspect.AspectFit,
				HeightRequest=182,
				WidthRequest=205,
				Margin=new Thickness(0,120,0,0),
				VerticalOptions=LayoutOptions.Center,
				Source="searchnull.png"


				};
			var tipLab=new Label{ 
				Text="没有找到相关房源,换个搜索条件试试",
				TextColor=UIFactory.COLOR_GRAY_FONTSIZE,
				FontSize=12,
				HorizontalOptions=LayoutOptions.Center,
				Margin=new Thickness(0,5,0,5)
				
			};
			// Empty-result image and message, shown by TipVisible and stacked above the list area
			// inside the scroll view.
			var tipVLayout = new StackLayout () {
				VerticalOptions=LayoutOptions.CenterAndExpand,
				HorizontalOptions=LayoutOptions.CenterAndExpand,
				Children = {
					tipImgV,
					tipLab
				}
			};
			tipVLayout.SetBinding(VisualElement.IsVisibleProperty, "TipVisible");
			// Assigned here and read by the constructor when it assembles AllV.
			RooScrollV=new ScrollView();
			RooScrollV.Content=new StackLayout {
				Spacing = 0,
				Children = {
					tipVLayout,
					searlab
				}
			};
		}

		/// <summary>
		/// iOS path: pressing return on the keyboard runs the model's search with the current bound
		/// text.
		/// </summary>
		void _search_Completed (object sender, EventArgs e)
		{

			ViewModel.DoTopSearchBarCommdFunc ();
		}

		//Droid会搜
		public void Search_Droid(){
			ViewModel.DoTopSearchBarCommdFunc ();
		}


		/// <summary>
		/// Passes the tapped item's HisSearchItemSre to HistorySearch on the model.
		/// </summary>
		void ShowHistoryLisV_ItemTapped (object sender, ItemTappedEventArgs e)
		{
			var item = e.Item as Search_AddHouseSourceItemsModel;
			var vm = BindingContext as SearchPageModel;
			vm.HistorySearch (item.HisSearchItemSre);
		}


		protected override void OnAppearing ()
		{
            // Focuses the entry each time the page appears, so the keyboard opens ready for
            // typing.
            _search.Focus();
		}
	}
}
