/*
 * Builds a Xamarin.Forms page for filing a new-house customer report. The top section shows a
 * project header with an image, a status tag, the name, a type badge, two optional tags and a
 * price. Below it is a form for the customer name, a gender choice, phone number, viewing date and
 * free-text notes, and a submit label sits at the bottom. The constructor creates the controls,
 * attaches bindings and then places them in grids, so controls exist before anything references
 * them. Most data moves through bindings on the BindingContext, which is expected to be a
 * NewHouseReportPageModel. The date handler and the submit tap call that model directly.
 */
using System;

using Xamarin.Forms;
using FenviVex.Common;
using AsNum.XFControls;
using CheckBox = AsNum.XFControls.CheckBox;
using FenviVex.Control;
using FenviVex.PageModels.NewHouse;
using FenviVex.PageModels;
using FenviVex.Services;
using RoundedBoxView.Forms.Plugin.Abstractions;
using FreshMvvm;

namespace FenviVex.Pages.NewHouse
{
	/// <summary>
	/// Builds on BaseContentPage, which supplies TitleName, titleThickness, InitTitleLayout and the
	/// baseLayout view stacked above the form.
	/// </summary>
	public class NewHouseReportPage : BaseContentPage
	{
		#region control Define
		/// <summary>
		/// Each control below has a backing field and a property whose setter returns early when
		/// Equals finds the same reference. Only a real change raises OnPropertyChanged with the
		/// property's name.
		/// </summary>
		Label _HouseStuatLab;
		public Label HouseStuatLab { get { return _HouseStuatLab; } set { if (Equals(_HouseStuatLab, value)) return; _HouseStuatLab = value; OnPropertyChanged("HouseStuatLab"); } }
		Image _HouseImage;
		public Image HouseImage { get { return _HouseImage; } set { if (Equals(_HouseImage, value)) return; _HouseImage = value; OnPropertyChanged("HouseImage"); } }
		Label _HouseNameLab;
		public Label HouseNameLab { get { return _HouseNameLab; } set { if (Equals(_HouseNameLab, value)) return; _HouseNameLab = value; OnPropertyChanged("HouseNameLab"); } }
		LabelBorder _HouseType_BL;
		LabelBorder HouseType_BL { get { return _HouseType_BL; } set { if (Equals(_HouseType_BL, value)) return; _HouseType_BL = value; OnPropertyChanged("HouseType_BL"); } }

		Label _HouseTypeLab;
		public Label HouseTypeLab { get { return _HouseTypeLab; } set { if (Equals(_HouseTypeLab, value)) return; _HouseTypeLab = value; OnPropertyChanged("HouseTypeLab"); } }
		Label _HouseInfoLab_center;
		public Label HouseInfoLab_center { get { return _HouseInfoLab_center; } set { if (Equals(_HouseInfoLab_center, value)) return; _HouseInfoLab_center = value; OnPropertyChanged("HouseInfoLab_center"); } }
		LabelBorder _HouseInfoBL_BottomItem1;
		public LabelBorder HouseInfoBL_BottomItem1 { get { return _HouseInfoBL_BottomItem1; } set { if (Equals(_HouseInfoBL_BottomItem1, value)) return; _HouseInfoBL_BottomItem1 = value; OnPropertyChanged("HouseInfoBL_BottomItem1"); } }
		LabelBorder _HouseInfoBL_BottomItem2;
		public LabelBorder HouseInfoBL_BottomItem2 { get { return _HouseInfoBL_BottomItem2; } set { if (Equals(_HouseInfoBL_BottomItem2, value)) return; _HouseInfoBL_BottomItem2 = value; OnPropertyChanged("HouseInfoBL_BottomItem2"); } }
		Label _HousePriceLab;
		Label HousePriceLab { get { return _HousePriceLab; } set { if (Equals(_HousePriceLab, value)) return; _HousePriceLab = value; OnPropertyChanged("HousePriceLab"); } }

		Label _CustomeLab;
		Label CustomeLab { get { return _CustomeLab; } set { if (Equals(_CustomeLab, value)) return; _CustomeLab = value; OnPropertyChanged("CustomeLab"); } }
		Entry _CoustomNamValueEntry;
		public Entry CoustomNamValueEntry { get { return _CoustomNamValueEntry; } set { if (Equals(_CoustomNamValueEntry, value)) return; _CoustomNamValueEntry = value; OnPropertyChanged("CoustomNamValueEntry"); } }
		Button _GetContLab;
		Button GetContLab { get { return _GetContLab; } set { if (Equals(_GetContLab, value)) return; _GetContLab = value; OnPropertyChanged("GetContLab"); } }
		StackLayout _RadioChageGroup;
		public StackLayout RadioChageGroup { get { return _RadioChageGroup; } set { if (Equals(_RadioChageGroup, value)) return; _RadioChageGroup = value; OnPropertyChanged("RadioChageGroup"); } }


		Label _TelPhoneLab;
		Label TelPhoneLab { get { return _TelPhoneLab; } set { if (Equals(_TelPhoneLab, value)) return; _TelPhoneLab = value; OnPropertyChanged("TelPhoneLab"); } }
		Entry _TelPhoneEntry;
		public Entry TelPhoneEntry { get { return _TelPhoneEntry; } set { if (Equals(_TelPhoneEntry, value)) return; _TelPhoneEntry = value; OnPropertyChanged("TelPhoneEntry"); } }
		Label _SeeHouseTimeLab;
		Label SeeHouseTimeLab { get { return _SeeHouseTimeLab; } set { if (Equals(_SeeHouseTimeLab, value)) return; _SeeHouseTimeLab = value; OnPropertyChanged("SeeHouseTimeLab"); } }
		DatePaickerExtension _SeeHouseTimeEntry;
		public DatePaickerExtension SeeHouseTimeEntry { get { return _SeeHouseTimeEntry; } set { if (Equals(_SeeHouseTimeEntry, value)) return; _SeeHouseTimeEntry = value; OnPropertyChanged("SeeHouseTimeEntry"); } }
		Label _OtherMessageLab;
		Label OtherMessageLab { get { return _OtherMessageLab; } set { if (Equals(_OtherMessageLab, value)) return; _OtherMessageLab = value; OnPropertyChanged("OtherMessageLab"); } }
		Label _PlacLab;
		Label PlacLab { get { return _PlacLab; } set { if (Equals(_PlacLab, value)) return; _PlacLab = value; OnPropertyChanged("PlacLab"); } }
		AbsoluteLayout _OtherMessageAnso;
		AbsoluteLayout OtherMessageAnso { get { return _OtherMessageAnso; } set { if (Equals(_OtherMessageAnso, value)) return; _OtherMessageAnso = value; OnPropertyChanged("OtherMessageAnso"); } }
		NumberEditor _OtherMessageEditor;
		public NumberEditor OtherMessageEditor { get { return _OtherMessageEditor; } set { if (Equals(_OtherMessageEditor, value)) return; _OtherMessageEditor = value; OnPropertyChanged("OtherMessageEditor"); } }
		Label _DoCommitCoustomLab;
		internal Label DoCommitCoustomLab { get { return _DoCommitCoustomLab; } set { if (Equals(_DoCommitCoustomLab, value)) return; _DoCommitCoustomLab = value; OnPropertyChanged("DoCommitCoustomLab"); } }

		#endregion
		#region ViewModels
		/// <summary>
		/// Returns null when the BindingContext is unset or of another type. The submit and date
		/// handlers dereference it, so the page model must be attached before the user can tap or
		/// pick a date.
		/// </summary>
		public NewHouseReportPageModel ViewModel { get { return BindingContext as NewHouseReportPageModel; } }
		#endregion
		#region property
		StackLayout _RootStackLay;
		public StackLayout RootStackLay { get { return _RootStackLay; } set { if (Equals(_RootStackLay, value)) return; _RootStackLay = value; OnPropertyChanged("RootStackLay"); } }
		ScrollView _RootScrollV;
		public ScrollView RootScrollV { get { return _RootScrollV; } set { if (Equals(_RootScrollV, value)) return; _RootScrollV = value; OnPropertyChanged("RootScrollV"); } }

		string _DatePickerStr;
		/// <summary>
		/// Uses an ordinal comparison, so a change that differs only in letter case still counts as
		/// a change and raises a notification.
		/// </summary>
		public string DatePickerStr { get { return _DatePickerStr; } set { if (string.Equals(_DatePickerStr, value, StringComparison.Ordinal)) return; _DatePickerStr = value; OnPropertyChanged("DatePickerStr"); } }
		#endregion

		/// <summary>
		/// The call order in this constructor matters. InitCtrls must run before
		/// SetBindingsForCtrls and SetLayoutsForCtrls, because both call members on the controls it
		/// creates and would hit null references otherwise.
		/// </summary>
		public NewHouseReportPage()
		{
			BackgroundColor = Color.White;
			// The title fields are assigned before InitTitleLayout runs.
			TitleName = "新房报备";
			titleThickness = new Thickness(0, 0, 40, 0);
			InitTitleLayout();
			InitCtrls();
			SetBindingsForCtrls();
			SetLayoutsForCtrls();
		}
		#region InitCtrls
		/// <summary>
		/// 本方法定义了每个页面上需要操作和显示的项目
		/// </summary>
		public void InitCtrls()
		{
			// Small status tag set to End on both axes. It shares a grid cell with the image and
			// is added after it, so it draws over the image's bottom-right corner.
			HouseStuatLab = new Label { WidthRequest = 30, HeightRequest = 15, HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center, VerticalOptions = LayoutOptions.End, HorizontalOptions = LayoutOptions.End, TextColor = Color.FromHex("#ffffff"), FontSize = 12 };
			// The source binds to the model's "HouseImage" path. It resolves against the
			// BindingContext, not against this page's own HouseImage property of the same name.
			HouseImage = new Image { WidthRequest = 100, HeightRequest = 75, VerticalOptions = LayoutOptions.Start, Aspect = Aspect.AspectFill }; HouseImage.SetBinding(Image.SourceProperty, new Binding("HouseImage"));
			// On iOS the image size goes through UIFactory.SetOppositeValue. Other platforms keep
			// the fixed 100 by 75 request.
			if (Device.RuntimePlatform == Device.iOS)
			{
				HouseImage.WidthRequest = UIFactory.SetOppositeValue(110);
				HouseImage.HeightRequest = UIFactory.SetOppositeValue(80);
			}
			HouseNameLab = new Label { TextColor = Color.FromHex("#333333"), FontSize = 13, HorizontalTextAlignment = TextAlignment.Start, VerticalTextAlignment = TextAlignment.Center, LineBreakMode = LineBreakMode.TailTruncation };
			HouseType_BL = new LabelBorder();
			HouseInfoLab_center = new Label { TextColor = Color.FromHex("#afafaf"), FontSize = 12, HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand };
			// Each bottom tag's visibility is bound separately, so the model can hide either tag
			// independently.
			HouseInfoBL_BottomItem1 = new LabelBorder(); HouseInfoBL_BottomItem1.SetBinding(LabelBorder.IsVisibleProperty, new Binding("IsVisibleBtn1"));
			HouseInfoBL_BottomItem2 = new LabelBorder(); HouseInfoBL_BottomItem2.SetBinding(LabelBorder.IsVisibleProperty, new Binding("IsVisibleBtn2"));
			HousePriceLab = new Label { TextColor = Color.Red, FontSize = 13, HorizontalOptions = LayoutOptions.EndAndExpand };
			// GetGryLabel gives every form caption the same gray 14-point look. The second
			// argument sets only its vertical text alignment.
			CustomeLab = GetGryLabel("客户姓名", TextAlignment.Center);
			CoustomNamValueEntry =
				#region cs
				new Entry
				{
					WidthRequest = 190,
					TextColor = Color.FromHex("#333333"),
					FontSize = 14,
					IsEnabled = true
				};
			// Device.OnPlatform takes its arguments in iOS, Android, WinPhone order. Only iOS gets
			// the scaled width, which replaces the 190 set in the initializer; OnAppearing may
			// shrink it further.
			CoustomNamValueEntry.WidthRequest = Device.OnPlatform(UIFactory.SetOppositeValue(190), 190, 190);
			#endregion
			#region 通讯录 Btn
			// The width follows the same iOS-only scaling as the name entry. The command comes
			// from the model's GetContLabGerCommand.
			GetContLab = new Button { WidthRequest =Device.OnPlatform(UIFactory.SetOppositeValue(75),75,75 ), FontSize = 14, HeightRequest = 32, Text = "通讯录", TextColor = Color.White, HorizontalOptions = LayoutOptions.End, BackgroundColor = UIFactory.COLOR_PRIMARY_FONTSIZE };
			GetContLab.SetBinding(Button.CommandProperty, "GetContLabGerCommand");
			#endregion
			#region Radios
			// Two image check boxes act as a pair, but nothing here links them. Each Checked value
			// is bound to its own model property, so keeping only one checked is up to the page
			// model.
			var Onecheck = new CheckBox { WidthRequest = 16, HeightRequest = 16, OffImg = "radioBtn.png", OnImg = "radioBtnClick.png", HorizontalOptions = LayoutOptions.Start, VerticalOptions = LayoutOptions.Center };
			var TwoCheck = new CheckBox { WidthRequest = 16, HeightRequest = 16, OffImg = "radioBtn.png", OnImg = "radioBtnClick.png", HorizontalOptions = LayoutOptions.Start, VerticalOptions = LayoutOptions.Center };
			var manLabel = new Label { TextColor = Color.FromHex("#333333"), FontSize = 14, Text = "先生", HorizontalTextAlignment = TextAlignment.End, VerticalOptions = LayoutOptions.Center };
			var OwnerManGestureRecognizer = new TapGestureRecognizer();
			// Tapping the caption fires the same OwnerManCommand that the check box raises through
			// CheckChangedCmd, so the text and the box trigger one model action.
			OwnerManGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, "OwnerManCommand");
			manLabel.GestureRecognizers.Add(OwnerManGestureRecognizer);
			// The caption color is bound to the model, so the model can highlight the selected
			// side.
			manLabel.SetBinding(Label.TextColorProperty, "manLabelColor");
			var WomanLabel = new Label { Text = "女士", TextColor = Color.FromHex("#333333"), FontSize = 14, HorizontalTextAlignment = TextAlignment.End, VerticalOptions = LayoutOptions.Center };
			var OwnerWomanGestureRecognizer = new TapGestureRecognizer();
			OwnerWomanGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, "OwnerWomanCommand");
			WomanLabel.GestureRecognizers.Add(OwnerWomanGestureRecognizer);
			WomanLabel.SetBinding(Label.TextColorProperty, "womanLabelColor");
			// Holds the two check-box-and-caption pairs side by side. The 60-unit gap between
			// pairs is scaled only on iOS.
			var StatsW = new StackLayout { HeightRequest = 33, Spacing = Xamarin.Forms.Device.OnPlatform(UIFactory.SetOppositeValue(60), 60, 60), Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.FillAndExpand };
			StatsW.Children.Add(new StackLayout { Spacing = 20, Orientation = StackOrientation.Horizontal, 
				Children = { Onecheck, manLabel } });
			StatsW.Children.Add(new StackLayout { Spacing = 20, Orientation = StackOrientation.Horizontal, Children = { TwoCheck, WomanLabel } });
			RadioChageGroup = StatsW;
			Onecheck.SetBinding(CheckBox.CheckedProperty, "OwnerManChecked");
			Onecheck.SetBinding(CheckBox.CheckChangedCmdProperty, "OwnerManCommand");
			TwoCheck.SetBinding(CheckBox.CheckedProperty, "OwnerWomanChecked");
			TwoCheck.SetBinding(CheckBox.CheckChangedCmdProperty, "OwnerWomanCommand");
			#endregion
			TelPhoneLab = GetGryLabel("手机号码", TextAlignment.Center);
			// Keyboard.Telephone shows a phone keypad, which limits the input the user is offered.
			TelPhoneEntry = new Entry { HorizontalOptions = LayoutOptions.FillAndExpand, TextColor = Color.FromHex("#333333"), FontSize = 14, Keyboard = Keyboard.Telephone };
			TelPhoneEntry.TextChanged += TelPhoneEntry_TextChanged;
			SeeHouseTimeLab = GetGryLabel("看房日期", TextAlignment.Center);
			// The picker shows dates as yyyy-MM-dd. The value the model receives is produced
			// separately by the DateSelected handler.
			SeeHouseTimeEntry = new DatePaickerExtension { TextColor = Color.FromHex("#333333"), Format = "yyyy-MM-dd", FontSize = 14 };
			SeeHouseTimeEntry.DateSelected += SeeHouseTimeEntry_DateSelected;
			#region "其他信息"
			OtherMessageLab = GetGryLabel("其他信息", TextAlignment.Start);
			// When the user submits, the submit handler reads this editor's ContentTextStr and
			// passes it to the model.
			OtherMessageEditor = new NumberEditor(200) { PlacString = "请输入备注信息 （可选）", ContNumbers = 200, HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand };
			OtherMessageEditor.HeightRequest = Device.OnPlatform(UIFactory.SetOppositeValue(200), 200, 200);
			OtherMessageAnso = new AbsoluteLayout();
			// WidthProportional makes only the width relative; x, y and height stay absolute. For
			// an 80-unit-wide layout the label gets 1.05 × 80 = 84 units of width, 20 of height,
			// and starts 12 units down.
			AbsoluteLayout.SetLayoutBounds(OtherMessageLab, new Rectangle(0f, 12f, 1.05, 20f));
			AbsoluteLayout.SetLayoutFlags(OtherMessageLab, AbsoluteLayoutFlags.WidthProportional);
			OtherMessageAnso.Children.Add(OtherMessageLab);
			#endregion
			// Submit is a Label with a tap recognizer rather than a Button. EndAndExpand pushes it
			// to the bottom of the outer stack.
			DoCommitCoustomLab = new Label { HorizontalOptions = LayoutOptions.FillAndExpand, HeightRequest = 49, BackgroundColor = Color.FromHex("#ffa509"), TextColor = Color.FromHex("#ffffff"), FontSize = 18, HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center, VerticalOptions = LayoutOptions.EndAndExpand, Text = "提交客户", Margin = new Thickness(0, 0, 0, 0) };
			var DoCommitCoustomLabGer = new TapGestureRecognizer();
			DoCommitCoustomLabGer.Tapped += DoCommitCoustomGer_Tapped;
			DoCommitCoustomLab.GestureRecognizers.Add(DoCommitCoustomLabGer);
		}

		/// <summary>
		/// The notes text is read from the editor when the tap happens and passed as an argument.
		/// The rest of the submission logic lives in the page model.
		/// </summary>
		private void DoCommitCoustomGer_Tapped(object sender, EventArgs e)
		{
			//提交客户
			ViewModel.DoCommitCoustomLabGerCommandFunc(OtherMessageEditor.ContentTextStr);
		}

		void TelPhoneEntry_TextChanged(object sender, TextChangedEventArgs e)
		{
		}

		/// <summary>
		/// Receives both the previous and the newly selected date from the picker event.
		/// </summary>
		void SeeHouseTimeEntry_DateSelected(object sender, DateChangedEventArgs e)
		{
			var NewDate = e.NewDate;//新选择的时间
			var OldDate = e.OldDate;//原始显示的时间
			var NowDate = DateTime.Today;
			if (NowDate == OldDate)
			{
				ViewModel.SeeHouseTimeStr = NowDate.ToString();
			}
			// ToString() with no format uses the current culture's general date-and-time pattern,
			// time part included. The model therefore does not receive the picker's yyyy-MM-dd
			// display format.
			ViewModel.SeeHouseTimeStr = e.NewDate.ToString();
		}
		#endregion

		#region Layout for ctrl

		/// <summary>
		/// Builds the visual tree. A header grid goes into row 0 of a six-row form grid, and the
		/// form is wrapped in a ScrollView. The page content stacks baseLayout, the scroll view and
		/// the submit label, so submit stays outside the scrolling area.
		/// </summary>
		public void SetLayoutsForCtrls()
		{
			// Column 0 is sized to the image and column 1 takes the remaining width. The second
			// row is a fixed 0.5-unit row, and nothing is placed in it here.
			Grid MainGrid = new Grid
			{
				Padding = new Thickness(15, 15, 15, 15),
				ColumnDefinitions = {
													new ColumnDefinition{Width=GridLength.Auto},new ColumnDefinition{Width=new GridLength (1,GridUnitType.Star)}
												 },
				RowDefinitions = {
													new RowDefinition{Height=GridLength.Auto},
													new RowDefinition{Height=0.5}
												 }
			};
			// A single auto-sized cell, so the image and the status tag overlap in the same spot.
			Grid MainHeaderGrid = new Grid
			{
				VerticalOptions = LayoutOptions.CenterAndExpand,
				ColumnDefinitions = {
													new ColumnDefinition{Width=GridLength.Auto},
												 },
				RowDefinitions = {
													new RowDefinition{Height=GridLength.Auto}
												 }
			};
			if (Device.RuntimePlatform == Device.iOS)
			{
				MainGrid.Padding = new Thickness(UIFactory.SetOppositeValue(15), UIFactory.SetOppositeValue(15), UIFactory.SetOppositeValue(15), UIFactory.SetOppositeValue(15));

			}
			// Children added later draw on top, so the image must be added before the status tag
			// or the tag would be hidden.
			MainHeaderGrid.Children.Add(HouseImage, 0, 0);
			MainHeaderGrid.Children.Add(HouseStuatLab, 0, 0);
			MainGrid.Children.Add(MainHeaderGrid, 0, 0);
			// The right-hand column stacks three parts: the name with its type badge, the info
			// line, and the two tags followed by the price. The price's EndAndExpand pushes it to
			// the right edge.
			MainGrid.Children.Add(new StackLayout
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Padding = new Thickness(10, 10, 10, 10),
				Children = {
                                        new StackLayout{
                                            Orientation=StackOrientation.Horizontal,
                                            Children={
                                                HouseNameLab,
                                                HouseType_BL
                                            }
                                        },
                                        HouseInfoLab_center,
                                        new StackLayout{
                                            Orientation=StackOrientation.Horizontal,
                                            Children={
                                                HouseInfoBL_BottomItem1,
                                                HouseInfoBL_BottomItem2,
                                                HousePriceLab
                                            }
                                        }
				}
			}, 1, 0
			);
			//第二部分
			Grid TowSubBoxGrid = new Grid
			{
				ColumnSpacing = Device.OnPlatform(UIFactory.SetOppositeValue(10), 10, 10),
				RowSpacing = Device.OnPlatform(UIFactory.SetOppositeValue(15), 15, 15),
				Margin = new Thickness(15, 10, 15, 0)
			};
			// Six rows: 0 header, 1 name and contacts button, 2 gender, 3 phone, 4 viewing date, 5
			// notes.
			for (int i = 0; i < 6; i++)
			{
				TowSubBoxGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			}
			// All four columns are Auto, so widths come from content. Column 0 holds captions, and
			// inputs span columns 1 to 3. In row 1 the name entry takes columns 1 to 2 and the
			// contacts button column 3, so their WidthRequest values set those column widths.
			for (int i = 0; i < 4; i++)
			{
				TowSubBoxGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
			}
			// The attached row, column and span values are set before Children.Add, which then
			// keeps them. The header spans all four columns.
			Grid.SetColumn(MainGrid, 0);
			Grid.SetRow(MainGrid, 0);
			Grid.SetColumnSpan(MainGrid, 4);
			TowSubBoxGrid.Children.Add(MainGrid);
			Grid.SetColumn(CustomeLab, 0);
			Grid.SetRow(CustomeLab, 1);
			TowSubBoxGrid.Children.Add(CustomeLab);
			Grid.SetColumn(CoustomNamValueEntry, 1);
			Grid.SetRow(CoustomNamValueEntry, 1);
			Grid.SetColumnSpan(CoustomNamValueEntry, 2);
			TowSubBoxGrid.Children.Add(CoustomNamValueEntry);
			Grid.SetColumn(GetContLab, 3);
			Grid.SetRow(GetContLab, 1);
			TowSubBoxGrid.Children.Add(GetContLab);
			// The gender row starts at column 1 and has no caption in column 0, so it lines up
			// under the inputs.
			Grid.SetColumn(RadioChageGroup, 1);
			Grid.SetRow(RadioChageGroup, 2);
			Grid.SetColumnSpan(RadioChageGroup, 3);
			TowSubBoxGrid.Children.Add(RadioChageGroup);
			Grid.SetColumn(TelPhoneLab, 0);
			Grid.SetRow(TelPhoneLab, 3);
			TowSubBoxGrid.Children.Add(TelPhoneLab);
			Grid.SetColumn(TelPhoneEntry, 1);
			Grid.SetRow(TelPhoneEntry, 3);
			Grid.SetColumnSpan(TelPhoneEntry, 3);
			TowSubBoxGrid.Children.Add(TelPhoneEntry);
			Grid.SetColumn(SeeHouseTimeLab, 0);
			Grid.SetRow(SeeHouseTimeLab, 4);
			TowSubBoxGrid.Children.Add(SeeHouseTimeLab);
			Grid.SetColumn(SeeHouseTimeEntry, 1);
			Grid.SetRow(SeeHouseTimeEntry, 4);
			Grid.SetColumnSpan(SeeHouseTimeEntry, 3);
			TowSubBoxGrid.Children.Add(SeeHouseTimeEntry);
			// The notes caption sits inside its AbsoluteLayout at the 12-unit offset set in
			// InitCtrls, beside the editor in columns 1 to 3.
			Grid.SetColumn(OtherMessageAnso, 0);
			Grid.SetRow(OtherMessageAnso, 5);
			TowSubBoxGrid.Children.Add(OtherMessageAnso);
			Grid.SetColumn(OtherMessageEditor, 1);
			Grid.SetRow(OtherMessageEditor, 5);
			Grid.SetColumnSpan(OtherMessageEditor, 3);
			TowSubBoxGrid.Children.Add(OtherMessageEditor);
			// The divider is inset 15 units on the left and keeps 5 units of space below it.
			BoxView TowLineView = UIFactory.CreateHorLine();
			TowLineView.Margin = new Thickness(15, 0, 0, 5);
			// The line sits above the form, whose row 0 holds the project header.
			var MainLayout = new StackLayout { Spacing = 0, Children = { TowLineView, TowSubBoxGrid } };
			RootStackLay = MainLayout;
			// Only the header and form scroll. The title area and the submit label sit outside the
			// ScrollView and stay in place.
			RootScrollV = new ScrollView { Content = RootStackLay };
			var MainContLayout = new StackLayout
			{
				Spacing = 0,
				Children = {
                            baseLayout,
                            RootScrollV,
                            DoCommitCoustomLab
                        }
			};
			// Replaces the page content, including anything InitTitleLayout may have assigned.
			// baseLayout keeps the title by being the first child.
			this.Content = MainContLayout;
		}
		#endregion
		#region SetBindingsForCtrls
		/// <summary>
		/// Most bindings here are one-way display values. Entry.Text defaults to two-way binding,
		/// so edits to the name and phone entries flow back to the model.
		/// </summary>
		public void SetBindingsForCtrls()
		{
			#region 第一部分
			HouseStuatLab.SetBinding(Label.TextProperty, new Binding("HouseStuatLabStr"));
			HouseStuatLab.SetBinding(Label.BackgroundColorProperty, new Binding("HouseStuatLabColor"));
			HouseNameLab.SetBinding(Label.TextProperty, new Binding("HouseNameLabStr"));
			HouseInfoLab_center.SetBinding(Label.TextProperty, new Binding("HouseInfoLab_centerStr"));
			HousePriceLab.SetBinding(Label.TextProperty, new Binding("HousePrice"));
			HouseType_BL.SetBinding(LabelBorder.LabelTextProperty, new Binding("HouseTypeLabStr"));
			HouseType_BL.SetBinding(LabelBorder.TintColorProperty, new Binding("HouseTypeColor"));
			HouseInfoBL_BottomItem1.SetBinding(LabelBorder.LabelTextProperty, new Binding("HouseInfoLab_BottomItem1Str"));
			HouseInfoBL_BottomItem1.SetBinding(LabelBorder.TintColorProperty, new Binding("HouseInfoLab_BottomItem1Color"));
			HouseInfoBL_BottomItem2.SetBinding(LabelBorder.LabelTextProperty, new Binding("HouseInfoLab_BottomItem2Str"));
			HouseInfoBL_BottomItem2.SetBinding(LabelBorder.TintColorProperty, new Binding("HouseInfoLab_BottomItem2Color"));
			#endregion
			#region 第二部分
			this.CoustomNamValueEntry.SetBinding(Entry.TextProperty, new Binding("ContactNameLabStr"));
			// The "{0}" format renders the source value as its plain string form.
			TelPhoneEntry.SetBinding(Entry.TextProperty, new Binding(path: "TelPhoneEntryStr", stringFormat: "{0}"));
			OtherMessageEditor.SetBinding(Editor.TextProperty, new Binding("OthermassEditStr"));
			#endregion
		}
		/// <summary>
		/// Fill-and-expand on both axes lets the caption take its whole grid cell. Callers pass
		/// Center for single-line rows and Start for the notes caption.
		/// </summary>
		private Label GetGryLabel(string text, TextAlignment VertText)
		{
			var lable = new Label
			{
				HorizontalTextAlignment = TextAlignment.Start,
				VerticalTextAlignment = VertText,
				FontSize = 14,
				TextColor = Color.FromHex("#afafaf"),
				VerticalOptions = LayoutOptions.FillAndExpand,
				Text = text,
				HorizontalOptions = LayoutOptions.FillAndExpand
			};
			return lable;
		}
		#endregion

		/// <summary>
		/// Runs on every appearance. Because it assigns fixed values, running it again changes
		/// nothing further.
		/// </summary>
		protected override void OnAppearing()
		{
			{
				if (Device.OS == TargetPlatform.iOS)
				{
					// Device-size detection is resolved from the FreshMvvm IoC container, so an
					// IDeviceTypServer must be registered for iOS.
					IDeviceTypServer _iDeviceTypServer = FreshIOC.Container.Resolve<IDeviceTypServer>();
					var DeviceType = _iDeviceTypServer.GetDeviceTypeStrFunc();
					// An exact, case-sensitive string match. Any other size string keeps the
					// widths chosen in InitCtrls.
					if (DeviceType == "IPHONE_SIZE_4.0")
					{
						// Fixed narrower widths replace the scaled values. The button's 60 and the
						// entry's 157 then drive the Auto columns in form row 1.
						GetContLab.WidthRequest = 60;
						CoustomNamValueEntry.WidthRequest = 157;
					}
				}
			}
		}
	}
}
