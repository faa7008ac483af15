/*
 * Builds a Xamarin.Forms page that shows a list of access details under a custom orange title bar,
 * with a sort menu that can be laid over the list. The constructor calls InitCtrls before
 * SetLayouts because SetLayouts arranges the controls that InitCtrls creates, and the resulting
 * grid then becomes the page content. Taps, list items, refresh state and footer text are bound by
 * property name to the BindingContext, which pageModel reads as MiniShopAccessDetailsPageModel.
 * When the last loaded row scrolls into view, the page either asks the model for the next block of
 * 50 rows or shows an end-of-list footer.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using FenviVex;
using FenviVex.Common;
using FenviVex.PageModels.MiniShop;

namespace FenviVex.Pages.MiniShop
{
	public class MiniShopAccessDetailsPage : ContentPage
	{
		/// <summary>
		/// Backing fields for the control properties below; each field is filled once by InitCtrls
		/// or SetLayouts.
		/// </summary>
		Image returnImage, sortImage;
		Label accessDetails, sorting, timeSort, visitSort;
		StackLayout navigationBar, timeSortLayout, visitSortLayout, timeSort_visitSort_Layout;
		BoxView transparentBoxViewTop;
		StackLayout timeSort_visitSort_Layouts;
		ListView accessDetailsLite;
		StackLayout wholeLayout;
		Grid wholeGrid;

		/// <summary>
		/// Every control property follows this pattern: assigning the same instance does nothing,
		/// and any other value is stored and then raises PropertyChanged under the property's name.
		/// </summary>
		public Image Return 
		{
			get { return returnImage; }
			set 
			{
				if(Object.Equals(returnImage,value))
					return;
				returnImage = value;
				OnPropertyChanged("Return");
			} 
		}

		public Label AccessDetails 
		{
			get { return accessDetails; }
			set 
			{
				if(Object.Equals(accessDetails,value))
					return;
				accessDetails = value;
				OnPropertyChanged("AccessDetails");
			}
		}

		public Label Sorting 
		{ 
			get { return sorting; } 
			set 
			{ 
				if(Object.Equals(sorting,value))
					return;
				sorting = value;
				OnPropertyChanged("Sorting");
			}
		}

		public StackLayout NavigationBar 
		{ 
			get { return navigationBar; }
			set
			{ 
				if(Object.Equals(navigationBar,value))
					return;
				navigationBar = value;
				OnPropertyChanged("NavigationBar");
			}
		}

		public Image SortImage 
		{ 
			get { return sortImage; } 
			set 
			{ 
				if(Object.Equals(sortImage,value))
					return;
				sortImage = value;
				OnPropertyChanged("SortImage");
			}
		}

		public Label TimeSort 
		{ 
			get { return timeSort; }
			set
			{ 
				if(Object.Equals(timeSort,value))
					return;
				timeSort = value;
				OnPropertyChanged("TimeSort");
			}
		}

		public StackLayout TimeSortLayout 
		{ 
			get { return timeSortLayout; } 
			set
			{ 
				if(Object.Equals(timeSortLayout,value))
					return;
				timeSortLayout = value;
				OnPropertyChanged("TimeSortLayout");
			}
		}

		public Label VisitSort 
		{ 
			get { return visitSort; }
			set
			{ 
				if(Object.Equals(visitSort,value))
					return;
				visitSort = value;
				OnPropertyChanged("VisitSort");
			}
		}

		public StackLayout VisitSortLayout 
		{ 
			get { return visitSortLayout; }
			set 
			{ 
				if(Object.Equals(visitSortLayout,value))
					return;
				visitSortLayout = value;
				OnPropertyChanged("VisitSortLayout");
			}
		}

		public StackLayout TimeSort_VisitSort_Layout 
		{ 
			get { return timeSort_visitSort_Layout; } 
			set 
			{ 
				if(Object.Equals(timeSort_visitSort_Layout,value))
					return;
				timeSort_visitSort_Layout = value;
				OnPropertyChanged("TimeSort_VisitSort_Layout");
			}
		}

		public BoxView TransparentBoxViewTop 
		{ 
			get { return transparentBoxViewTop; }
			set 
			{ 
				if(Object.Equals(transparentBoxViewTop,value))
					return;
				transparentBoxViewTop = value;
				OnPropertyChanged("TransparentBoxViewTop");
			} 
		}

		public StackLayout TimeSort_VisitSort_Layouts 
		{ 
			get { return timeSort_visitSort_Layouts; } 
			set 
			{
				if(Object.Equals(timeSort_visitSort_Layouts,value))
					return;
				timeSort_visitSort_Layouts = value;
				OnPropertyChanged("TimeSort_VisitSort_Layouts");
			}
		}

		public ListView AccessDetailsLite 
		{ 
			get { return accessDetailsLite; } 
			set 
			{ 
				if(Object.Equals(accessDetailsLite,value))
					return;
				accessDetailsLite = value;
				OnPropertyChanged("AccessDetailsLite");
			}
		}

		public StackLayout WholeLayout 
		{ 
			get { return wholeLayout; } 
			set 
			{ 
				if(Object.Equals(wholeLayout,value))
					return;
				wholeLayout = value;
				OnPropertyChanged("WholeLayout");
			}
		}

		public Grid WholeGrid { 
			get { return wholeGrid; }
			set 
			{ 
				if(Object.Equals(wholeGrid,value))
					return;
				wholeGrid = value;
				OnPropertyChanged("WholeGrid");
			}
		}

		/// <summary>
		/// Returns null when the BindingContext is not a MiniShopAccessDetailsPageModel, so the
		/// context must be set before list items appear, because the ItemAppearing handler
		/// dereferences this value.
		/// </summary>
		public MiniShopAccessDetailsPageModel pageModel
		{
			get { return BindingContext as MiniShopAccessDetailsPageModel;}
		}

		public MiniShopAccessDetailsPage()
		{
			// The system navigation bar is hidden because NavigationBar, built in SetLayouts,
			// takes its place at the top of the page.
			NavigationPage.SetHasNavigationBar (this, false);
			if (Device.OS == TargetPlatform.iOS)
			{
				Padding = new Thickness (0, 0, 0, 0);
			}
			BackgroundColor = Color.White;
			InitCtrls ();
			SetLayouts ();
			// Content is assigned last because WholeGrid is still null until SetLayouts has run.
			Content = WholeGrid;
		}

		public void InitCtrls()
		{
			Return = new Image () { Aspect = Aspect.AspectFit, HeightRequest = 22.0, WidthRequest = 22.0, Source = "returnPreviou.png", HorizontalOptions = LayoutOptions.Start, VerticalOptions = LayoutOptions.Center };
			TapGestureRecognizer ret = new TapGestureRecognizer ();
			// The command is looked up on the binding context by name, so a tap does nothing if
			// the model has no ReturnCommand.
			ret.SetBinding (TapGestureRecognizer.CommandProperty, "ReturnCommand");
			Return.GestureRecognizers.Add (ret);

			AccessDetails = new Label () { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.Center, FontSize = 18.0, Text = "访问详情", TextColor = Color.White, HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center };

			Sorting = new Label () { HorizontalOptions = LayoutOptions.End, VerticalOptions = LayoutOptions.Center, FontSize = 14.0, Text = "排序", TextColor = Color.White, HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center};
			TapGestureRecognizer sortirng = new TapGestureRecognizer ();
			sortirng.SetBinding (TapGestureRecognizer.CommandProperty, "SortingCommand");
			Sorting.GestureRecognizers.Add (sortirng);

			SortImage = new Image () { Aspect = Aspect.Fill, WidthRequest = 115.5, HeightRequest = 113.5, Source = "sorting.png", HorizontalOptions = LayoutOptions.End, VerticalOptions = LayoutOptions.Start};
			// This binds the same model property as TimeSort_VisitSort_Layouts, so the sort
			// background image and the menu on top of it are shown and hidden together.
			SortImage.SetBinding (VisualElement.IsVisibleProperty, "TimeSort_VisitSort_IsVisible");

			TimeSort = new Label () { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.Center, HorizontalTextAlignment = TextAlignment.Center, Text = "按时间排序", FontSize = 13.0, TextColor = Color.White };
			TapGestureRecognizer timeSort = new TapGestureRecognizer ();
			timeSort.SetBinding (TapGestureRecognizer.CommandProperty, "TimeSortCommand");
			TimeSort.GestureRecognizers.Add (timeSort);

			VisitSort = new Label () { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.Center, HorizontalTextAlignment = TextAlignment.Center, Text = "按访问量排序", FontSize = 13.0, TextColor = Color.White };
			TapGestureRecognizer visitSort = new TapGestureRecognizer ();
			visitSort.SetBinding (TapGestureRecognizer.CommandProperty, "VisitSortCommand");
			VisitSort.GestureRecognizers.Add (visitSort);

			// The transparent box fills the space above the menu, and tapping it runs
			// TransparentBoxViewCommand; the height set here is replaced by the platform branch
			// below.
			TransparentBoxViewTop = new BoxView () { HeightRequest = 65.0, HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.Start, BackgroundColor = Color.Transparent };
			TapGestureRecognizer tranparentboxViewTop = new TapGestureRecognizer ();
			tranparentboxViewTop.SetBinding (TapGestureRecognizer.CommandProperty, "TransparentBoxViewCommand");
			TransparentBoxViewTop.GestureRecognizers.Add (tranparentboxViewTop);

			// On both platforms the sort image's top margin is 15 less than the box height (65 and
			// 50 on iOS, 50 and 35 elsewhere), so the image stays at the same offset relative to
			// the menu.
			if(Device.RuntimePlatform=="iOS")
			{
				TransparentBoxViewTop.HeightRequest = 65.0;
				SortImage.Margin=new Thickness(0, 50, 0, 0);
			}
			else
			{
				TransparentBoxViewTop.HeightRequest = 50.0;
				SortImage.Margin=new Thickness(0, 35, 0, 0);
			}


			// Rows come from the model's DetalisValue collection, and each row is drawn by a
			// ListViewCellAccessDetails cell; pull-to-refresh runs RefreshCommand, and
			// IsRefreshing shows or clears the spinner.
			AccessDetailsLite = UIFactory.BuildListView ();
			AccessDetailsLite.HorizontalOptions = LayoutOptions.FillAndExpand;
			AccessDetailsLite.VerticalOptions = LayoutOptions.FillAndExpand;
			AccessDetailsLite.SetBinding(ListView.ItemsSourceProperty, "DetalisValue");
			AccessDetailsLite.ItemTemplate = new DataTemplate (typeof(ListViewCellAccessDetails));

			AccessDetailsLite.ItemAppearing += AccessDetailsLite_ItemAppearing;

			AccessDetailsLite.SetBinding (ListView.RefreshCommandProperty, "RefreshCommand");
			AccessDetailsLite.SetBinding (ListView.IsRefreshingProperty, "IsRefreshing");
			AccessDetailsLite.Footer = SetFooter ();
		}

		/// <summary>
		/// Acts only when the row that appears is the last loaded row, compared by Id. For example,
		/// with 100 rows loaded, 100 % 50 is 0, so a full block may follow and the next block is
		/// requested with index 100 / 50 = 2. With 73 rows, the list ended on a short block, so no
		/// request is made and the footer shows its end text instead.
		/// </summary>
		void AccessDetailsLite_ItemAppearing (object sender, ItemVisibilityEventArgs e)
		{
			var item = e.Item as DetalisListValue;
			if (item.Id == pageModel.DetalisValue.LastOrDefault().Id) {
				if (pageModel.DetalisValue.Count > 0 && pageModel.DetalisValue.Count % 50 == 0) {
					
					// judge chooses the query: 1 reloads by time and 2 by visit count; any other
					// value sends no request and leaves the footer unchanged.
					if (pageModel.judge == 1) {
						pageModel.GetInfoTime (pageModel.DetalisValue.Count / 50);
					} 
					if(pageModel.judge==2) {
						pageModel.GetInfoVisit (pageModel.DetalisValue.Count / 50);
					}

				} else {
					// Sets the footer to visible with the text "没有更多" ("no more") through the
					// model properties that SetFooter binds.
					pageModel.IsFooterShow = true;
					pageModel.FooterLabel = "没有更多";
				}

			}
		}

		/// <summary>
		/// Builds the list footer: a small grey label that reads "加载中..." ("loading") until the
		/// bound FooterLabel replaces it, inside a stack whose visibility follows IsFooterShow.
		/// </summary>
		public static StackLayout SetFooter()
		{
			var footerlabel = new Label { FontSize = 12, 
				TextColor = Color.FromHex( "#afafaf" ),
				Text = "加载中...",HorizontalOptions=LayoutOptions.Center, Margin = new Thickness( 0, 5, 0, 5 ) };
			var stacklayout = new StackLayout { Children = { footerlabel } };
			footerlabel.SetBinding( Label.TextProperty, "FooterLabel" );
			stacklayout.SetBinding( VisualElement.IsVisibleProperty, "IsFooterShow" );
			return stacklayout;
		}

		/// <summary>
		/// Places the list layer, the sort image and the menu in the same grid cell; later children
		/// are drawn on top, so the menu lies above the image and both lie above the list.
		/// </summary>
		public void SetLayouts()
		{
			WholeGrid = new Grid () { RowSpacing = 0, ColumnSpacing = 0, Padding = new Thickness (0, 0, 0, 0), HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand };
			WholeGrid.ColumnDefinitions.Add (new ColumnDefinition () { Width = new GridLength (1, GridUnitType.Star) });
			WholeGrid.RowDefinitions.Add (new RowDefinition () { Height = GridLength.Auto });


			// A tap anywhere on the title bar or the list area runs WholeCommand.
			WholeLayout = new StackLayout () { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand, Padding = new Thickness (0, 0, 0, 0), Spacing = 0 };
			TapGestureRecognizer wholelayout = new TapGestureRecognizer ();
			wholelayout.SetBinding (TapGestureRecognizer.CommandProperty, "WholeCommand");
			WholeLayout.GestureRecognizers.Add (wholelayout);

			// The title label uses FillAndExpand, so it takes all the width between the back icon
			// on the left and the sort label on the right, and its text stays centred.
			NavigationBar = new StackLayout (){ BackgroundColor = Color.FromHex("#ffa509"),HorizontalOptions = LayoutOptions.FillAndExpand, HeightRequest = 44, Padding = new Thickness (15, 20, 15, 0), Spacing = 0, Orientation = StackOrientation.Horizontal, Children = { Return, AccessDetails, Sorting } };

			// iOS keeps 20 units of top padding to clear the status bar; other platforms drop the
			// top padding and add 5 at the bottom.
			if (Device.RuntimePlatform == "iOS") 
			{				
				NavigationBar.Padding= new Thickness (15, 20, 15, 0);
			}
			else
			{
				NavigationBar.Padding= new Thickness (15, 0, 15, 5);
			}

			// Each menu row is a 40-unit-high strip that holds one tappable label.
			TimeSortLayout = new StackLayout () { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.CenterAndExpand, Padding = new Thickness (10, 0, 10, 0), Spacing = 0, HeightRequest = 40, Orientation = StackOrientation.Horizontal, Children = { TimeSort } };
			VisitSortLayout = new StackLayout () { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.CenterAndExpand, Padding = new Thickness (10, 0, 10, 0), Spacing = 0, HeightRequest = 40, Orientation = StackOrientation.Horizontal, Children = { VisitSort } };
			// The menu is 90 high and 100.5 wide: two 40-unit rows around a 1-unit divider (81
			// units in all). It is aligned right, with 6 units of right padding, so it sits over
			// the 115.5-wide sort image.
			TimeSort_VisitSort_Layout = new StackLayout () { HorizontalOptions = LayoutOptions.End, VerticalOptions = LayoutOptions.Start, Padding = new Thickness (0, 0, 6, 0), Spacing = 0, HeightRequest = 90, WidthRequest = 100.5, Children = { TimeSortLayout, CreateWhiteLine (), VisitSortLayout } };
			// Stacking the transparent box above the menu pushes the menu down below the title
			// bar, and the visibility binding hides the box and the menu together.
			TimeSort_VisitSort_Layouts = new StackLayout () { HorizontalOptions = LayoutOptions.End, VerticalOptions = LayoutOptions.Start, BackgroundColor = Color.Transparent, Padding = new Thickness (0, 0, 0, 0), Spacing = 0, Children = { TransparentBoxViewTop, TimeSort_VisitSort_Layout } };
			TimeSort_VisitSort_Layouts.SetBinding (VisualElement.IsVisibleProperty, "TimeSort_VisitSort_IsVisible");
			WholeLayout.Children.Add (NavigationBar);
			WholeLayout.Children.Add (AccessDetailsLite);

			WholeGrid.Children.Add (WholeLayout, 0, 1);
			WholeGrid.Children.Add (SortImage, 0, 1);
			WholeGrid.Children.Add (TimeSort_VisitSort_Layouts, 0, 1);
		}

		/// <summary>
		/// Returns a new 1-unit white divider indented 10 units from the left; each call makes a
		/// separate view, because a view can have only one parent.
		/// </summary>
		public static BoxView CreateWhiteLine( )
		{
			return new BoxView {
				Margin = new Thickness( 10.0, 0, 0.0, 0 ), 
				HeightRequest = 1, BackgroundColor = Color.White, 
				HorizontalOptions = LayoutOptions.FillAndExpand };
		}
	}
}
