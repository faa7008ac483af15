/*
 * Shows one apply record as a read-only form: a header, then a grid of caption and value rows
 * separated by horizontal lines. Each value label is bound by property name to the page's
 * BindingContext, and CurrentViewModel returns that context as a HouseApplyRecordDetailPageModel.
 * The constructor must run InitViews before it adds MainView to the stack, since MainView is only
 * assigned there. An arrow image on the house code row runs the context's ToHouseDetail command
 * when tapped.
 */
using Xamarin.Forms;
using FenviVex.Common;
using FenviVex.Control.HouseSourceCell;
using FenviVex.PageModels.HouseApply;
using FenviVex.Services;

namespace FenviVex.Pages.HouseApply
{
	public class HouseApplyRecordDetailPage:BaseContentPage
	{

		public Grid MainView 
		{
			get{ return mainView; }
			set 
			{
				// Reassigning the same grid instance raises no change notification.
				if (Equals(mainView, value))
					return;
				mainView = value;
				OnPropertyChanged (nameof (MainView));
			}
		}

		public HouseApplyRecordDetailPage ()
		{
			TitleName = "申请详情";

			InitTitleLayout ();

			// Must run before MainView is added below, or a null child would be added to the
			// stack.
			InitViews ();

			StackLayout stack = new StackLayout () { Spacing=0};

			stack.Children.Add (baseLayout);

			stack.Children.Add (MainView);

			Content = stack;
		}

		public void InitViews()
		{

			// Four columns: 10-unit margins at 0 and 3, captions in the auto-width column 1, and
			// the star column 2 taking the rest. Eighteen rows alternate: even rows (0 to 16) are
			// 35-unit content rows and odd rows (1 to 17) are auto-height separator rows.
			MainView = new Grid ()
			{
				HorizontalOptions=LayoutOptions.FillAndExpand,

				ColumnDefinitions = new ColumnDefinitionCollection
				{ 
					new ColumnDefinition { Width = 10 },
					new ColumnDefinition { Width = GridLength.Auto },
					new ColumnDefinition { Width = GridLength.Star },
					new ColumnDefinition { Width = 10 },
				},
				RowDefinitions = new RowDefinitionCollection {
					new RowDefinition { Height = 35},
					new RowDefinition { Height = GridLength.Auto},
					new RowDefinition { Height = 35},
					new RowDefinition { Height = GridLength.Auto},
					new RowDefinition { Height = 35},
					new RowDefinition { Height = GridLength.Auto},
					new RowDefinition { Height = 35},
					new RowDefinition { Height = GridLength.Auto},
					new RowDefinition { Height = 35},
					new RowDefinition { Height = GridLength.Auto},
					new RowDefinition { Height = 35},
					new RowDefinition { Height = GridLength.Auto},
					new RowDefinition { Height = 35},
					new RowDefinition { Height = GridLength.Auto},
					new RowDefinition { Height = 35},
					new RowDefinition { Height = GridLength.Auto},
					new RowDefinition { Height = 35},
					new RowDefinition { Height = GridLength.Auto}
				}
			
			};


			// The literal text is only the starting value; the binding on the next line sets the
			// shown value from the context.
			var codeLabel = UIFactory.CreateLabel ("sdsd ");
			codeLabel.SetBinding (Label.TextProperty, "HouseCodeStr");
			var codeLable = new StackLayout ()
			{
				Children =
				{
					UIFactory.CreateLabel("房源编号 :"),
					codeLabel
				},
				Orientation =StackOrientation.Horizontal,
				VerticalOptions=LayoutOptions.Center
			};
			var applyTimeLable = UIFactory.CreateLabel ("sdsd ");
			applyTimeLable.SetBinding (Label.TextProperty, "ApplyTimeStr");
			var applyTimeStack = new StackLayout ()
			{
				Children =
				{
					UIFactory.CreateLabel("申请日期 :"),
					applyTimeLable
				},
				Orientation =StackOrientation.Horizontal,
				VerticalOptions=LayoutOptions.Center
			};

			var actionTimeLabel = UIFactory.CreateLabel ("sdsd ");
			actionTimeLabel.SetBinding (Label.TextProperty, "ActionTimeStr");
			var actionTimeStack = new StackLayout ()
			{
				Children =
				{
					UIFactory.CreateLabel("执行日期 :"),
					actionTimeLabel
				},
				Orientation =StackOrientation.Horizontal,
			};
			var actionProstite = UIFactory.CreateLabel ("处理进度");
			actionProstite.SetBinding (Label.TextProperty, "ActionProgressStr");
			var actionPros = new StackLayout ()
			{
				Children =
				{
					UIFactory.CreateLabel("处理进度 :"),
					actionProstite
				},
				Orientation =StackOrientation.Horizontal,
			};

			var actionDemand = UIFactory.CreateLabel ("意见");
			actionDemand.SetBinding (Label.TextProperty, "ActionIdeaStr");
			var actionTextView = new StackLayout ()
			{
				Children =
				{
					UIFactory.CreateLabel("处理意见 :"),
					actionDemand
				},
				Orientation =StackOrientation.Horizontal,
			};
			var houseType = UIFactory.CreateLabel ("住宅");
			houseType.SetBinding (Label.TextProperty, "HouseTypeStr");
			var queryType = new StackLayout ()
			{
				Children =
				{
					UIFactory.CreateLabel("物业类型 :"),
					houseType
				},
				Orientation =StackOrientation.Horizontal
			};

			// The value here is fixed text with no binding, so it shows the same thing for every
			// record.
			var applyHouse = new StackLayout ()
			{
				Children =
				{
					UIFactory.CreateLabel("申请类型 :"),
					UIFactory.CreateLabel("房源")
				},
				Orientation =StackOrientation.Horizontal

			};
			var houseStatus = UIFactory.CreateLabel ("非流通");
			houseStatus.SetBinding (Label.TextProperty, "houseStatus");
			var queryStatus = new StackLayout ()
			{
				Children =
				{
					UIFactory.CreateLabel("流通状态 :"),
					houseStatus

				},
				Orientation =StackOrientation.Horizontal
			};

			// Unbound, so this text does not follow the record's bound status.
			var contant = UIFactory.CreateLabel ("将  非流通  变更为  流通");
			var updateDemand = new StackLayout ()
			{
				Children =
				{
					UIFactory.CreateLabel("申请内容 :"),
					contant
				},
				Orientation =StackOrientation.Horizontal
			};

			// Children.Add(view, column, row) places a view in one cell. Content rows go at even
			// indices: 0 apply type, 2 property type, 4 house code, 6 status, 8 content, 10 apply
			// time, 12 action time, 14 progress and 16 idea.
			MainView.Children.Add (applyHouse, 1, 0);
			// The five-argument form takes exclusive right and bottom bounds, so (0,3,1,2) spans
			// columns 0 to 2 of row 1 and leaves the right margin column empty. Each later line
			// fills the next odd row.
			MainView.Children.Add (UIFactory.CreateHorLine(), 0,3, 1,2);

			MainView.Children.Add (queryType, 1, 2);

			MainView.Children.Add (UIFactory.CreateHorLine(), 0,3, 3,4);


			MainView.Children.Add (codeLable, 1, 4);


			MainView.Children.Add (UIFactory.CreateHorLine(), 0,3, 5,6);


			MainView.Children.Add (UIFactory.CreateHorLine(), 0,3, 7,8);
			var image=UIFactory.CreateNextImage ();
			image.SetBinding (Image.IsVisibleProperty, "DetailShow");
			// Placed in column 2 of row 4, it sits at the right end of the house code row, and
			// DetailShow controls whether it is shown.
			MainView.Children.Add (image, 2, 4);

			MainView.Children.Add (queryStatus, 1, 6);

			MainView.Children.Add (UIFactory.CreateHorLine(), 0,3, 9,10);

			MainView.Children.Add (UIFactory.CreateHorLine(), 0,3, 11,12);

			MainView.Children.Add (updateDemand, 1, 8);

			MainView.Children.Add (UIFactory.CreateHorLine(), 0,3, 13,14);

			MainView.Children.Add (applyTimeStack, 1, 10);

			MainView.Children.Add (UIFactory.CreateHorLine(), 0,3, 15,16);

			MainView.Children.Add (actionTimeStack, 1, 12);

			MainView.Children.Add (UIFactory.CreateHorLine(), 0,3, 17,18);

			MainView.Children.Add (actionPros, 1, 14);

			MainView.Children.Add (actionTextView, 1, 16);

			var tap=new TapGestureRecognizer();
			// Only the image gets this recognizer, so only taps on the arrow run the command.
			tap.SetBinding(TapGestureRecognizer.CommandProperty,"ToHouseDetail");
			image.GestureRecognizers.Add(tap);

		
		}
		private Grid mainView;

		public HouseApplyRecordDetailPageModel CurrentViewModel{get{ return BindingContext as HouseApplyRecordDetailPageModel;}}
	}
}
