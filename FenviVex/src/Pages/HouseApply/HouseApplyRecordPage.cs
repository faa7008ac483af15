/*
 * Lists the user's apply records under a header, with pull-to-refresh and an empty-state picture
 * and text above the list. The list's items, refresh command, refreshing flag and the empty-state
 * visibility are all bound by name to the BindingContext. A tapped row's item is handed to the
 * page model's GoDetail. InitCtrls must run before the bindings and the tap handler are attached,
 * since it creates the list.
 */
using Xamarin.Forms;
using FenviVex.Common;
using FenviVex.PageModels.HouseApply;
using FenviVex.Control;

namespace FenviVex.Pages.HouseApply
{
	public class HouseApplyRecordPage:BaseContentPage
	{
		public ListView HouseApplyRecordListView 
		{
			get{ return houseApplyRecordListView; }
			set 
			{
				if (Equals(houseApplyRecordListView, value))
					return;
				houseApplyRecordListView = value;
				OnPropertyChanged (nameof (HouseApplyRecordListView));
			}
		}

		public HouseApplyRecordPage()
		{

			TitleName = "申请记录";

			InitTitleLayout ();

			InitCtrls ();
				
			HouseApplyRecordListView.SetBinding (ListView.ItemsSourceProperty, "HouseApplyRecordListData");
			HouseApplyRecordListView.ItemTapped += HouseApplyRecordListView_ItemTapped;


			HouseApplyRecordListView.SetBinding (ListView.RefreshCommandProperty, "HouseApplyRecordListFreshCommand");
			HouseApplyRecordListView.SetBinding (ListView.IsRefreshingProperty, "IsRefreshing");


			Image imgTip = new Image
			{
				Source = "searchnull.png",
				Aspect = Aspect.AspectFit,
				HeightRequest=182,
				WidthRequest=205,
				Margin=new Thickness(0,120,0,0),
				VerticalOptions=LayoutOptions.Center
			};
			Label labTip = new Label
			{
				Text = "暂无相关申请记录",
				TextColor = UIFactory.COLOR_GRAY_FONTSIZE,
				FontSize = 12,
				HorizontalOptions =LayoutOptions.Center,
				Margin = new Thickness(0, 5, 0, 5)
			};

			StackLayout NoShowSysMassListStackLayout = new StackLayout 
			{
				VerticalOptions = LayoutOptions.CenterAndExpand, 
				HorizontalOptions = LayoutOptions.CenterAndExpand, 
				Children = 
				{ 
					imgTip,
					labTip
				}
			}; 

			// Label.IsVisibleProperty is the inherited visual element property, so binding it
			// works on this StackLayout. TipVisible toggles the whole picture and text block.
			NoShowSysMassListStackLayout.SetBinding (Label.IsVisibleProperty, "TipVisible");

			StackLayout stackView = new StackLayout () { Spacing=0};

			stackView.Children.Add (baseLayout);

			// The tip block and the list share one vertical stack, so each takes space in it while
			// visible.
			stackView.Children.Add (NoShowSysMassListStackLayout);

			stackView.Children.Add (HouseApplyRecordListView);

			stackView.HorizontalOptions = LayoutOptions.FillAndExpand;
			stackView.VerticalOptions = LayoutOptions.FillAndExpand;

		
			Content=stackView;

		}

		void HouseApplyRecordListView_ItemTapped (object sender, ItemTappedEventArgs e)
		{
			// The as cast gives null when the tapped item is of another type, and that null is
			// passed to GoDetail.
			var element = e.Item as FenviVex.Services.HouseApplyRecordItem;
		
			// CurrentViewModel is null when the BindingContext is not a HouseApplyRecordPageModel,
			// so this call needs that context to be set first.
			CurrentViewModel.GoDetail (element);
		
		}

		private async void ShowSysMassListV_ItemAppearing(object sender, ItemVisibilityEventArgs e)
		{
		}

		private void InitCtrls()
		{


			HouseApplyRecordListView = UIFactory.BuildListView ();
			HouseApplyRecordListView.HorizontalOptions = LayoutOptions.FillAndExpand;
			// Each record row is created as a new HouseApplyRecordViewCell.
			HouseApplyRecordListView.ItemTemplate=new DataTemplate (typeof(HouseApplyRecordViewCell));

		}

		public HouseApplyRecordPageModel CurrentViewModel{get{ return BindingContext as HouseApplyRecordPageModel;}}


		private ListView houseApplyRecordListView;
	
	}
}
