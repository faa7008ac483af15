/*
 * Builds a page where an overseas property listing is reported for a customer. A card at the top
 * shows the listing's image, status badge, name, info line, two tag borders and price. Below it is
 * a form with the customer's name and a contact-book button, a pair of gender radio buttons, a
 * phone number, a viewing date and a remarks editor, and a submit label sits at the bottom. The
 * constructor creates every control first, then binds each one to AbroadHouseReportPageModel by
 * property path, then arranges them in grids. The bindings take effect once BindingContext holds
 * that model. Date picks and the submit tap call the view model directly through ViewModel.
 */
using System;
using Xamarin.Forms;
using AsNum.XFControls;
using FenviVex.Control;
using FenviVex.Common;
using FreshMvvm;
using FenviVex.Services;
using FenviVex.PageModels.AbroadHouseSource;

namespace FenviVex.Pages.AbroadHouseSource
{
	/// <summary>
	/// 海外房源报备页面
	/// </summary>
	public class AbroadHouseReportPage : BaseContentPage
	{
		#region 控件
		/// <summary>
		/// The status badge is later placed in the same grid cell as houseImage and added after it,
		/// so it draws on top of the image at its top-left corner.
		/// </summary>
		Label houseStuatLab;//未保护
		Image houseImage;
		Label houseNameLab;//依莎小镇
		Label houseTypeLab;//独栋别墅
		Label houseInfoLab_center;//三层/3室1厅1卫/280m²
		/// <summary>
		/// These two tag borders get their visibility from IsVisibleBtn1 and IsVisibleBtn2, so
		/// either one can drop out of the price row independently.
		/// </summary>
		LabelBorder houseInfoBL_BottomItem1;
		LabelBorder houseInfoBL_BottomItem2;
		Label housePriceLab;

		Label customeLab;//客户姓名
		Entry coustomNamValueEntry;

		Button getContLab;//通讯录

		StackLayout radioChageGroup;
		Label telPhoneLab;//手机号码
		Entry telPhoneEntry;

		Label seeHouseTimeLab;//看房日期
		DatePaickerExtension seeHouseTimeEntry;

		Label otherMessageLab;//其他信息
		Label placLab;
		AbsoluteLayout otherMessageAnso;
		NumberEditor otherMessageEditor;


		/// <summary>
		/// 房源状态
		/// </summary>

		public Label HouseStuatLab
		{
			// Each control property in this region follows the same pattern. Assigning the
			// instance already held does nothing; any other value replaces the field and raises a
			// change notification carrying the property name. Nothing re-adds a control to its
			// layout, so replacing one after SetLayoutsForCtrls has run leaves the old instance on
			// screen.
			set
			{
				if (object.Equals(houseStuatLab, value))
					return;
				houseStuatLab = value;
				OnPropertyChanged("HouseStuatLab");
			}
			get
			{
				return houseStuatLab;
			}
		}

		/// <summary>
		/// 房源图片
		/// </summary>

		public Image HouseImage
		{
			set
			{
				if (object.Equals(houseImage, value))
					return;
				houseImage = value;
				OnPropertyChanged("HouseImage");
			}
			get
			{
				return houseImage;
			}
		}

		/// <summary>
		/// 楼盘名称
		/// </summary>
		/// <value>The house name lab.</value>
		public Label HouseNameLab
		{
			set
			{
				if (object.Equals(houseNameLab, value))
					return;
				houseNameLab = value;
				OnPropertyChanged("HouseNameLab");
			}
			get
			{
				return houseNameLab;
			}
		}


		/// <summary>
		/// 房屋类型
		/// </summary>
		/// <value>The house type lab.</value>
		public Label HouseTypeLab
		{
			set
			{
				if (object.Equals(houseTypeLab, value))
					return;
				houseTypeLab = value;
				OnPropertyChanged("HouseTypeLab");
			}
			get
			{
				return houseTypeLab;
			}
		}

		/// <summary>
		/// 楼盘信息输入
		/// </summary>
		/// <value>The house info lab centerod.</value>
		public Label HouseInfoLab_center
		{
			set
			{
				if (object.Equals(houseInfoLab_center, value))
					return;
				houseInfoLab_center = value;
				OnPropertyChanged("HouseInfoLab_center");
			}
			get
			{
				return houseInfoLab_center;
			}
		}

		/// <summary>
		/// 楼盘附属信息1
		/// </summary>
		/// <value>The house info bl bottom item1.</value>
		public LabelBorder HouseInfoBL_BottomItem1
		{
			set
			{
				if (object.Equals(houseInfoBL_BottomItem1, value))
					return;
				houseInfoBL_BottomItem1 = value;
				OnPropertyChanged("HouseInfoBL_BottomItem1");
			}
			get
			{
				return houseInfoBL_BottomItem1;
			}
		}

		/// <summary>
		/// 楼盘附属信息2
		/// </summary>
		/// <value>The house info bl bottom item2.</value>
		public LabelBorder HouseInfoBL_BottomItem2 
		{
			set
			{
				if (object.Equals(houseInfoBL_BottomItem2, value))
					return;
				houseInfoBL_BottomItem2 = value;
				OnPropertyChanged("HouseInfoBL_BottomItem2");
			}
			get
			{
				return houseInfoBL_BottomItem2;
			}
		}

		/// <summary>
		/// 房价
		/// </summary>
		/// <value>The house price lab.</value>
		Label HousePriceLab
		{
			set
			{
				if (object.Equals(housePriceLab, value))
					return;
				housePriceLab = value;
				OnPropertyChanged("HousePriceLab");
			}
			get
			{
				return housePriceLab;
			}
		}

		//客户提交报备信息
		/// <summary>
		/// 客户姓名
		/// </summary>
		/// <value>The custome lab.</value>
		Label CustomeLab
		{
			set
			{
				if (object.Equals(customeLab, value))
					return;
				customeLab = value;
				OnPropertyChanged("CustomeLab");
			}
			get
			{
				return customeLab;
			}
		}

		/// <summary>
		/// 从通讯录获取名字的输入框
		/// </summary>
		/// <value>The coustom nam value entry.</value>
		public Entry CoustomNamValueEntry
		{
			set
			{
				if (object.Equals(coustomNamValueEntry, value))
					return;
				coustomNamValueEntry = value;
				OnPropertyChanged("CoustomNamValueEntry");
			}
			get
			{
				return coustomNamValueEntry;
			}
		}
		/// <summary>
		/// 点击从通讯录捡取的按钮控件
		/// </summary>
		/// <value>The get cont lab.</value>
		Button GetContLab
		{
			set
			{
				if (object.Equals(getContLab, value))
					return;
				getContLab = value;
				OnPropertyChanged("GetContLab");
			}
			get
			{
				return getContLab;
			}
		}

		/// <summary>
		/// 性别列表容器控件
		/// </summary>
		/// <value>The sex radio GRP.</value>
		public new StackLayout RadioChageGroup
		{
			set
			{
				if (object.Equals(radioChageGroup, value))
					return;
				radioChageGroup = value;
				OnPropertyChanged("RadioChageGroup");
			}
			get
			{
				return radioChageGroup;
			}
		}

		/// <summary>
		/// 手机号码
		/// </summary>
		/// <value>The tel phone lab.</value>
		Label TelPhoneLab
		{
			set
			{
				if (object.Equals(telPhoneLab, value))
					return;
				telPhoneLab = value;
				OnPropertyChanged("TelPhoneLab");
			}
			get
			{
				return telPhoneLab;
			}
		}

		/// <summary>
		/// 手机号码输入框
		/// </summary>
		/// <value>The tel phone entry.</value>
		public Entry TelPhoneEntry
		{
			set
			{
				if (object.Equals(telPhoneEntry, value))
					return;
				telPhoneEntry = value;
				OnPropertyChanged("TelPhoneEntry");
			}
			get
			{
				return telPhoneEntry;
			}
		}


		/// <summary>
		/// 看房日期
		/// </summary>
		/// <value>The see house time lab.</value>
		Label SeeHouseTimeLab
		{
			set
			{
				if (object.Equals(seeHouseTimeLab, value))
					return;
				seeHouseTimeLab = value;
				OnPropertyChanged("SeeHouseTimeLab");
			}
			get
			{
				return seeHouseTimeLab;
			}
		}

		/// <summary>
		/// 时间选择器
		/// </summary>
		/// <value>The see house time entry.</value>
		public  DatePaickerExtension SeeHouseTimeEntry
		{
			set
			{
				if (object.Equals(seeHouseTimeEntry, value))
					return;
				seeHouseTimeEntry = value;
				OnPropertyChanged("SeeHouseTimeEntry");
			}
			get
			{
				return seeHouseTimeEntry;
			}
		}

		/// <summary>
		/// 其他信息
		/// </summary>
		/// <value>The other message lab.</value>
		Label OtherMessageLab
		{
			set
			{
				if (object.Equals(otherMessageLab, value))
					return;
				otherMessageLab = value;
				OnPropertyChanged("OtherMessageLab");
			}
			get
			{
				return otherMessageLab;
			}
		}

		Label PlacLab
		{
			set
			{
				if (object.Equals(placLab, value))
					return;
				placLab = value;
				OnPropertyChanged("PlacLab");
			}
			get
			{
				return placLab;
			}
		}

		AbsoluteLayout OtherMessageAnso
		{
			set
			{
				if (object.Equals(otherMessageAnso, value))
					return;
				otherMessageAnso = value;
				OnPropertyChanged("OtherMessageAnso");
			}
			get
			{
				return otherMessageAnso;
			}
		}

		/// <summary>
		/// 其他信息输入
		/// </summary>
		/// <value>The other message editor.</value>
		public NumberEditor OtherMessageEditor
		{
			set
			{
				if (object.Equals(otherMessageEditor, value))
					return;
				otherMessageEditor = value;
				OnPropertyChanged("OtherMessageEditor");
			}
			get
			{
				return otherMessageEditor;
			}
		}
		/// <summary>
		/// This submit label sits outside the scroll view in the page's outer stack, so it stays
		/// visible while the form scrolls.
		/// </summary>
		Label doCommitCoustomLab;
		internal Label DoCommitCoustomLab
		{
			set
			{
				if (object.Equals(doCommitCoustomLab, value))
					return;
				doCommitCoustomLab = value;
				OnPropertyChanged("DoCommitCoustomLab");
			}
			get
			{
				return doCommitCoustomLab;
			}
		}

		#endregion

		#region 属性
		/// <summary>
		/// Gets the view model.
		/// </summary>
		/// <value>The view model.</value>
		public AbroadHouseReportPageModel ViewModel
		{
			// The cast uses 'as', so this returns null when BindingContext is unset or holds
			// another type. The tap and date handlers call through it without checking, so they
			// need the model to be in place before the user interacts.
			get { return (BindingContext as AbroadHouseReportPageModel); }
		}

		StackLayout rootStackLay;
		/// <summary>
		/// Gets or sets the root stack lay.
		/// </summary>
		/// <value>The root stack lay.</value>
		public StackLayout RootStackLay
		{
			set
			{
				if (object.Equals(rootStackLay, value))
					return;
				rootStackLay = value;
				OnPropertyChanged("RootStackLay");
			}
			get
			{
				return rootStackLay;
			}
		}

		/// <summary>
		/// Gets or sets the root scroll v.
		/// </summary>
		/// <value>The root scroll v.</value>
		ScrollView rootScrollV;
		/// <summary>
		/// The scroll view wraps RootStackLay; both are assigned only in SetLayoutsForCtrls.
		/// </summary>
		public new ScrollView RootScrollV
		{
			set
			{
				if (object.Equals(rootScrollV, value))
					return;
				rootScrollV = value;
				OnPropertyChanged("RootScrollV");
			}
			get
			{
				return rootScrollV;
			}
		}

		string datePickerStr;
		/// <summary>
		/// Gets or sets the date picker string.
		/// </summary>
		/// <value>The date picker string.</value>
		public string DatePickerStr
		{
			set
			{
				// The comparison is ordinal, so setting identical text raises no notification,
				// while text that differs only in case counts as a change.
				if (string.Equals(datePickerStr, value, StringComparison.Ordinal))
					return;
				datePickerStr = value;
				OnPropertyChanged("DatePickerStr");
			}
			get
			{
				return datePickerStr;
			}
		}
		#endregion

		/// <summary>
		/// Initializes a new instance of the <see cref="FenviVex.Pages.AbroadHouseSource.AbroadHouseReportPage"/> class.
		/// </summary>
		public AbroadHouseReportPage()
		{
			BackgroundColor = Color.White;
			// TitleName and titleThickness are assigned before InitTitleLayout is called.
			TitleName = "海外房产报备";
			titleThickness = new Thickness(0, 0, 40, 0);
			InitTitleLayout();
			// InitCtrls must run before the two calls that follow, because both dereference the
			// control properties it creates and would hit null references otherwise.
			InitCtrls();
			SetBindingsForCtrls();
			SetLayoutsForCtrls();
		}

		/// <summary>
		/// Inits the controls.
		/// </summary>
		public void InitCtrls()
		{
			// The badge is a fixed 30×15 box with white 12-point text; its text and background
			// colour arrive through bindings in SetBindingsForCtrls.
			HouseStuatLab = new Label
			{
				WidthRequest = 30,
				HeightRequest = 15,
				HorizontalTextAlignment = TextAlignment.Center,
				VerticalTextAlignment = TextAlignment.Center,
				VerticalOptions = LayoutOptions.Start,
				HorizontalOptions=LayoutOptions.Start,
				TextColor = Color.FromHex("#ffffff"),
				FontSize = 12
			};

			HouseImage = new Image { 
				WidthRequest = 100,
				HeightRequest = 75,
				VerticalOptions = LayoutOptions.Start,
				Aspect = Aspect.AspectFill,
			};

			// The image source is bound here rather than in SetBindingsForCtrls, so it resolves
			// from the view model's HouseImage like the other card fields.
			this.HouseImage.SetBinding<AbroadHouseReportPageModel>(Image.SourceProperty, vm => vm.HouseImage);
			// On iOS the 100×75 size is replaced by 110×80, passed through
			// UIFactory.SetOppositeValue, so the iOS card image uses different base numbers from
			// the other platforms.
			if (Device.RuntimePlatform == "iOS")
			{
				HouseImage.WidthRequest = UIFactory.SetOppositeValue(110);
				HouseImage.HeightRequest = UIFactory.SetOppositeValue(80);
			}

			HouseNameLab = new Label { 
				TextColor = Color.FromHex("#333333"),
				FontSize = 13,
				HorizontalTextAlignment = TextAlignment.Start,
				VerticalTextAlignment = TextAlignment.Center,
				LineBreakMode=LineBreakMode.TailTruncation
			};

			HouseInfoLab_center = new Label { 
				TextColor = Color.FromHex("#afafaf"),
				FontSize = 12,
				HorizontalOptions=LayoutOptions.FillAndExpand,
				VerticalOptions=LayoutOptions.FillAndExpand,
				Margin=new Thickness(0,0,0,3)
			};

			HouseInfoBL_BottomItem1 = new LabelBorder();
			this.HouseInfoBL_BottomItem1.SetBinding<AbroadHouseReportPageModel>(LabelBorder.IsVisibleProperty, vm => vm.IsVisibleBtn1);

			HouseInfoBL_BottomItem2 = new LabelBorder();
			this.HouseInfoBL_BottomItem2.SetBinding<AbroadHouseReportPageModel>(LabelBorder.IsVisibleProperty, vm => vm.IsVisibleBtn2);

			HousePriceLab = new Label{ 
				TextColor = Color.Red,
				FontSize = 15
			};


			//客户提交报备信息
			CustomeLab = GetGryLabel("客户姓名",TextAlignment.Center);

			CoustomNamValueEntry = new Entry
			{ 
				WidthRequest=190,
				TextColor = Color.FromHex("#333333"),
				FontSize=14,
				IsEnabled=true
			};
			// Device.OnPlatform takes the iOS, Android and Windows Phone values in that order.
			// Only iOS gets the scaled width; the others keep 190, and this line overrides the
			// width set in the initializer.
			CoustomNamValueEntry.WidthRequest = Device.OnPlatform(UIFactory.SetOppositeValue(190),190,190);

			GetContLab = new Button();
			GetContLab.WidthRequest = Device.OnPlatform(UIFactory.SetOppositeValue(75),75,75);
			GetContLab.FontSize = 14;
			GetContLab.HeightRequest = 32;
			GetContLab.Text = "通讯录";
			GetContLab.TextColor = Color.White;
			GetContLab.HorizontalOptions = LayoutOptions.End;
			GetContLab.BackgroundColor = UIFactory.COLOR_PRIMARY_FONTSIZE;
			// The command is bound by string path, so a misspelt name fails silently at runtime
			// instead of at compile time.
			this.GetContLab.SetBinding(Button.CommandProperty, "GetContLabGerCommand");


			// The two check boxes form the gender choice. The page adds no exclusion logic; each
			// box's checked state and change command are bound further down to separate view-model
			// members.
			AsNum.XFControls.CheckBox radioBtn_man = new AsNum.XFControls.CheckBox { 
				WidthRequest = 16,
				HeightRequest = 16,
				OffImg = "radioBtn.png",
				OnImg = "radioBtnClick.png",
				HorizontalOptions=LayoutOptions.Start,
				VerticalOptions=LayoutOptions.Center
			};
			AsNum.XFControls.CheckBox radioBtn_wom = new AsNum.XFControls.CheckBox
			{
				WidthRequest = 16,
				HeightRequest = 16,
				OffImg = "radioBtn.png",
				OnImg = "radioBtnClick.png",
				HorizontalOptions=LayoutOptions.Start,
				VerticalOptions=LayoutOptions.Center
			};

			Label radioLab_man = new Label { 
				TextColor = Color.FromHex("#333333"),
				FontSize = 14,
				Text = "先生",
				HorizontalTextAlignment = TextAlignment.End,
				VerticalOptions=LayoutOptions.Center
			};

			// Tapping the label text invokes OwnerManCommand, the same command the man check box
			// is bound to, so the text and the box lead to one command. The bound manLabelColor
			// replaces the initial grey-black once the binding resolves.
			TapGestureRecognizer height_man = new TapGestureRecognizer();
			radioLab_man.SetBinding(Label.TextColorProperty, "manLabelColor");
			height_man.SetBinding(TapGestureRecognizer.CommandProperty, "OwnerManCommand");
			radioLab_man.GestureRecognizers.Add(height_man);


			Label radioLab_woman = new Label { 
				Text = "女士",
				TextColor = Color.FromHex("#333333"),
				FontSize = 14,
				HorizontalTextAlignment = TextAlignment.End,
				VerticalOptions=LayoutOptions.Center
			};

			// This mirrors the man's label: a tap runs OwnerWomanCommand and its colour comes from
			// womanLabelColor.
			TapGestureRecognizer height_woman = new TapGestureRecognizer();
			radioLab_woman.SetBinding(Label.TextColorProperty, "womanLabelColor");
			height_woman.SetBinding(TapGestureRecognizer.CommandProperty, "OwnerWomanCommand");
			radioLab_woman.GestureRecognizers.Add(height_woman);

			// The outer spacing separates the two pairs (60 units, scaled on iOS), while each
			// inner pair keeps 20 units between its box and its text.
			RadioChageGroup = new StackLayout{
				Spacing = Device.OnPlatform(UIFactory.SetOppositeValue(60),60,60),
				HeightRequest=33,
				Orientation=StackOrientation.Horizontal,
				HorizontalOptions=LayoutOptions.FillAndExpand
			};

			RadioChageGroup.Children.Add(new StackLayout{
				Orientation = StackOrientation.Horizontal, 
				Spacing = 20,
				Children = {
					radioBtn_man,
					radioLab_man
				}
			});
			RadioChageGroup.Children.Add(new StackLayout{
				Orientation = StackOrientation.Horizontal, 
				Spacing = 20,
				Children = {
					radioBtn_wom,
					radioLab_woman
				}
			});

			radioBtn_man.SetBinding<AbroadHouseReportPageModel>(AsNum.XFControls.CheckBox.CheckedProperty, vm => vm.OwnerManChecked);
			radioBtn_man.SetBinding<AbroadHouseReportPageModel>(AsNum.XFControls.CheckBox.CheckChangedCmdProperty, vm => vm.OwnerManCommand);

			radioBtn_wom.SetBinding<AbroadHouseReportPageModel>(AsNum.XFControls.CheckBox.CheckedProperty, vm => vm.OwnerWomanChecked);
			radioBtn_wom.SetBinding<AbroadHouseReportPageModel>(AsNum.XFControls.CheckBox.CheckChangedCmdProperty, vm => vm.OwnerWomanCommand);

			TelPhoneLab = GetGryLabel("手机号码",TextAlignment.Center);

			TelPhoneEntry = new Entry
			{ 
				TextColor = Color.FromHex("#333333"),
				FontSize=14,
				Keyboard = Keyboard.Telephone
			};
			TelPhoneEntry.HorizontalOptions = LayoutOptions.FillAndExpand;
			TelPhoneEntry.TextColor = Color.FromHex("#333333");
			TelPhoneEntry.FontSize = 14;
			TelPhoneEntry.Keyboard = Keyboard.Telephone;
			TelPhoneEntry.TextChanged += TelPhoneEntry_TextChanged;

			SeeHouseTimeLab = GetGryLabel("看房日期",TextAlignment.Center);

			SeeHouseTimeEntry = new FenviVex.Control.DatePaickerExtension{
				TextColor = Color.FromHex("#333333"),
				Format = "yyyy-MM-dd",
				FontSize = 14
			};
			// Only DateSelected updates the view model; the picker's Date property itself is not
			// bound.
			SeeHouseTimeEntry.DateSelected += SeeHouseTimeEntry_DateSelected;

			OtherMessageLab = GetGryLabel("其他信息",TextAlignment.Start);

			OtherMessageEditor = new NumberEditor(200)
			{
				PlacString = "请输入备注信息 （可选）",
				ContNumbers = 200,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand
			};
			// The remarks editor is 200 units tall off iOS and scaled on iOS; it sits in the last
			// form row beside its label.
			OtherMessageEditor.HeightRequest = Device.OnPlatform(UIFactory.SetOppositeValue(200), 200, 200);

			// The remarks label is wrapped in an absolute layout so it can sit 12 units down from
			// the top of its cell instead of being centred. Its x of 0, y of 12 and height of 20
			// are absolute units. The WidthProportional flag makes its width 1.05 times the
			// container's width.
			OtherMessageAnso = new AbsoluteLayout();
			AbsoluteLayout.SetLayoutBounds(OtherMessageLab, new Rectangle(0, 12, 1.05, 20));
			AbsoluteLayout.SetLayoutFlags(OtherMessageLab, AbsoluteLayoutFlags.WidthProportional);
			OtherMessageAnso.Children.Add(OtherMessageLab);

			// This label acts as the submit button. It has no Command binding, and its tap is
			// handled in code through the recognizer below.
			DoCommitCoustomLab = new Label
			{ 
				Text = "提交客户",
				TextColor = Color.White,
				FontSize = 18,
				HeightRequest = 49,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				HorizontalTextAlignment = TextAlignment.Center,
				VerticalTextAlignment = TextAlignment.Center,
				BackgroundColor = Color.FromHex("#ffa509"),
				Margin = new Thickness(0, 0, 0, 0),
				VerticalOptions=LayoutOptions.EndAndExpand
			};
			var doCommitCoustomGer = new TapGestureRecognizer();
			doCommitCoustomGer.Tapped += DoCommitCoustomGer_Tapped;
			DoCommitCoustomLab.GestureRecognizers.Add(doCommitCoustomGer);
		}

		void DoCommitCoustomGer_Tapped(object sender, EventArgs e)
		{
			// The remarks are passed as the editor's ContentTextStr at the moment of the tap. The
			// other form fields reach the view model only through their bindings.
			ViewModel.DoCommitCoustomLabGerCommandFunc(OtherMessageEditor.ContentTextStr);
		}

		/// <summary>
		/// Tels the phone entry text changed.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">E.</param>
		void TelPhoneEntry_TextChanged(object sender, TextChangedEventArgs e)
		{
		}

		/// <summary>
		/// Sees the house time entry date selected.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">E.</param>
		void SeeHouseTimeEntry_DateSelected(object sender, DateChangedEventArgs e)
		{
			var newDate = e.NewDate;
			var oldDate = e.OldDate;
			var dateTimeNow = DateTime.Today;
			if (dateTimeNow == oldDate)
			{
				// Whichever way the branch goes, SeeHouseTimeStr ends up holding the new date. The
				// text comes from DateTime.ToString() in the current culture, which includes a
				// time part, not from the picker's yyyy-MM-dd format.
				ViewModel.SeeHouseTimeStr = dateTimeNow.ToString();
			}

			ViewModel.SeeHouseTimeStr = e.NewDate.ToString();
		}

		/// <summary>
		/// Sets the layouts for ctrls.
		/// </summary>
		public void SetLayoutsForCtrls()
		{
			#region 能看到全局的布局

			// The card grid has an auto-width image column and a star-width info column that takes
			// the rest. Its second row is a fixed 0.5 units high, below the auto-height content
			// row.
			Grid rootOutLay = new Grid
			{
				Padding = new Thickness(15, 15, 15, 15),
				ColumnDefinitions = 
				{
					new ColumnDefinition{Width=GridLength.Auto},
					new ColumnDefinition{Width=new GridLength(1,GridUnitType.Star), }
				},
				RowDefinitions = {
					new RowDefinition{ Height=new GridLength(1,GridUnitType.Auto)},
					new RowDefinition{ Height=0.5}
				}
			};
			// On iOS the 15-unit padding on every side goes through the same scaling helper as the
			// other iOS sizes.
			if (Device.RuntimePlatform == "iOS")
			{
				rootOutLay.Padding = new Thickness(UIFactory.SetOppositeValue(15), UIFactory.SetOppositeValue(15), UIFactory.SetOppositeValue(15), UIFactory.SetOppositeValue(15));
			}
						
			Grid templayout_0 = new Grid
			{
				VerticalOptions = LayoutOptions.CenterAndExpand,
				ColumnDefinitions={ new ColumnDefinition{Width=GridLength.Auto}},
				RowDefinitions = { new RowDefinition{ Height=new GridLength(1,GridUnitType.Auto)}}
			};

			templayout_0.Children.Add(HouseImage, 0, 0);
			// The badge is added to cell (0,0) after the image, so it is drawn above it. Its Start
			// options pin it to the image's top-left corner.
			templayout_0.Children.Add(HouseStuatLab, 0, 0);


			#region
			rootOutLay.Children.Add(templayout_0, 0, 0);

			// The info column stacks three rows: the name, the gray info line, and a horizontal
			// row holding both tag borders and the price.
			rootOutLay.Children.Add(new StackLayout
			{

				HorizontalOptions = LayoutOptions.FillAndExpand,
				Padding = new Thickness(10, 10, 10, 10),
				Children = {

					new StackLayout{
						Orientation = StackOrientation.Horizontal,
						Children = {
							HouseNameLab
						}
					},

					HouseInfoLab_center,

					new StackLayout{
						Orientation = StackOrientation.Horizontal,
						Children = {
							HouseInfoBL_BottomItem1,
							HouseInfoBL_BottomItem2,
							HousePriceLab
						}
					}
				}

			}, 1, 0);


			#endregion

			#endregion

			#region 布局1

			// The form grid uses six auto-height rows and four auto-width columns. Row 0 holds the
			// card across all four columns. Rows 1–5 hold the name, the gender pair, the phone,
			// the date and the remarks. Labels go in column 0 and inputs span the columns to their
			// right.
			Grid layout_1 = new Grid
			{
				ColumnSpacing = Device.OnPlatform(UIFactory.SetOppositeValue(10), 10, 10),
				RowSpacing = Device.OnPlatform(UIFactory.SetOppositeValue(15),15,15),
				Margin=new Thickness(15,10,15,0)
			};
			for (int i = 0; i < 6; i++)
			{
				layout_1.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			}

			// Every column is auto width, so column widths come from content. The name entry's
			// WidthRequest and the contact button's width decide how wide the row-1 columns are.
			for (int i = 0; i < 4; i++)
			{
				layout_1.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
			}

			Grid.SetColumn(rootOutLay, 0);
			Grid.SetRow(rootOutLay, 0);
			Grid.SetColumnSpan(rootOutLay, 4);
			layout_1.Children.Add(rootOutLay);



			Grid.SetColumn(CustomeLab, 0);
			Grid.SetRow(CustomeLab, 1);
			layout_1.Children.Add(CustomeLab);

			Grid.SetColumn(CoustomNamValueEntry, 1);
			Grid.SetRow(CoustomNamValueEntry, 1);
			// The name entry spans columns 1–2, leaving column 3 for the contact-book button on
			// the same row.
			Grid.SetColumnSpan(CoustomNamValueEntry, 2);
			layout_1.Children.Add(CoustomNamValueEntry);

			Grid.SetColumn(GetContLab, 3);
			Grid.SetRow(GetContLab, 1);
			layout_1.Children.Add(GetContLab);

			// Row 2 has nothing in column 0, so the gender pair lines up under the inputs, not the
			// labels.
			Grid.SetColumn(RadioChageGroup, 1);
			Grid.SetRow(RadioChageGroup, 2);
			Grid.SetColumnSpan(RadioChageGroup, 3);
			layout_1.Children.Add(RadioChageGroup);

			Grid.SetColumn(TelPhoneLab, 0);
			Grid.SetRow(TelPhoneLab, 3);
			layout_1.Children.Add(TelPhoneLab);

			Grid.SetColumn(TelPhoneEntry, 1);
			Grid.SetRow(TelPhoneEntry, 3);
			Grid.SetColumnSpan(TelPhoneEntry, 3);
			layout_1.Children.Add(TelPhoneEntry);

			Grid.SetColumn(SeeHouseTimeLab, 0);
			Grid.SetRow(SeeHouseTimeLab, 4);
			layout_1.Children.Add(SeeHouseTimeLab);

			Grid.SetColumn(SeeHouseTimeEntry, 1);
			Grid.SetRow(SeeHouseTimeEntry, 4);
			Grid.SetColumnSpan(SeeHouseTimeEntry, 3);
			layout_1.Children.Add(SeeHouseTimeEntry);

			// Column 0 of the last row holds the absolute-layout wrapper, not the label itself, so
			// the label's 12-unit top offset applies there.
			Grid.SetColumn(OtherMessageAnso, 0);
			Grid.SetRow(OtherMessageAnso, 5);
			layout_1.Children.Add(OtherMessageAnso);

			Grid.SetColumn(OtherMessageEditor, 1);
			Grid.SetRow(OtherMessageEditor, 5);
			Grid.SetColumnSpan(OtherMessageEditor, 3);
			layout_1.Children.Add(OtherMessageEditor);
            #endregion

            #region
            // A horizontal rule with a 15-unit left inset separates the title area from the
            // scrolling form.
            BoxView line_4 = UIFactory.CreateHorLine();
			line_4.Margin = new Thickness(15, 0, 0, 5);

            StackLayout stackLayout = new StackLayout
            {
                Children = {
                        line_4,
                        layout_1
                },
                Spacing=0,
            };

            RootStackLay =stackLayout;
			this.RootScrollV = new ScrollView()
			{
				Content = this.RootStackLay
			};
			// The page's outer stack holds, in order, the inherited baseLayout, the scrolling form
			// and the submit label. Zero spacing keeps them flush against each other.
			StackLayout totalStackLay = new StackLayout
			{
				Spacing = 0,
				Children = {
					baseLayout,
					this.RootScrollV,
					this.DoCommitCoustomLab
				}
			};
			// Assigning Content here replaces whatever the base page had set as content with this
			// whole stack.
			base.Content = totalStackLay;
			#endregion
        }

		/// <summary>
		/// Sets the bindings for ctrls.
		/// </summary>
		public void SetBindingsForCtrls()
		{
			// The badge text and its background colour both come from the view model, so the model
			// controls how the status looks.
			HouseStuatLab.SetBinding<AbroadHouseReportPageModel>(Label.TextProperty, vm=>vm.HouseStuatLabStr);
			HouseStuatLab.SetBinding<AbroadHouseReportPageModel>(Label.BackgroundColorProperty, m=>m.HouseTypeColor);

			HouseNameLab.SetBinding<AbroadHouseReportPageModel>(Label.TextProperty, vm => vm.HouseNameLabStr);

			this.HouseInfoLab_center.SetBinding<AbroadHouseReportPageModel>(Label.TextProperty, vm => vm.HouseInfoLab_centerStr);

			// Both the price text and its font size are bound, so the model can shrink or enlarge
			// the price.
			this.HousePriceLab.SetBinding<AbroadHouseReportPageModel>(Label.TextProperty, vm => vm.HousePrice);
			this.HousePriceLab.SetBinding<AbroadHouseReportPageModel>(Label.FontSizeProperty, vm=>vm.HousePriceSize);


			this.HouseInfoBL_BottomItem1.SetBinding<AbroadHouseReportPageModel>(LabelBorder.LabelTextProperty, vm => vm.HouseInfoLab_BottomItem1Str);
			this.HouseInfoBL_BottomItem1.SetBinding<AbroadHouseReportPageModel>(LabelBorder.TintColorProperty, vm => vm.HouseInfoLab_BottomItem1Color);


			this.HouseInfoBL_BottomItem2.SetBinding<AbroadHouseReportPageModel>(LabelBorder.LabelTextProperty, vm => vm.HouseInfoLab_BottomItem2Str);
			this.HouseInfoBL_BottomItem2.SetBinding<AbroadHouseReportPageModel>(LabelBorder.TintColorProperty, vm => vm.HouseInfoLab_BottomItem2Color);
			// Entry.Text binds two-way by default, so typed names, and any name the contact
			// command writes into ContactNameLabStr, flow both ways.
			this.CoustomNamValueEntry.SetBinding<AbroadHouseReportPageModel>(Entry.TextProperty, vm=>vm.ContactNameLabStr);

			// This binding is built by string path with a "{0}" format, unlike the typed lambda
			// bindings around it.
			this.TelPhoneEntry.SetBinding(Entry.TextProperty, new Binding("TelPhoneEntryStr",stringFormat:"{0}"));

			// The remarks editor's text is bound to OthermassEditStr, while submission passes
			// ContentTextStr directly.
			this.OtherMessageEditor.SetBinding<AbroadHouseReportPageModel>(Editor.TextProperty, vm=>vm.OthermassEditStr);
		}

		/// <summary>
		/// Gets the gry label.
		/// </summary>
		/// <returns>The gry label.</returns>
		/// <param name="text">Text.</param>
		Label GetGryLabel(string text,TextAlignment VertText)
		{
			// Form captions share one gray 14-point style and fill their grid cell. VertText lets
			// the name, phone and date captions centre vertically while the remarks caption stays
			// at the top.
			return new Label{ 
				HorizontalTextAlignment = TextAlignment.Start,
				VerticalTextAlignment = VertText,
				FontSize = 14,
				TextColor = Color.FromHex("#afafaf"),
				Text = text,
				HorizontalOptions=LayoutOptions.FillAndExpand,
				VerticalOptions=LayoutOptions.FillAndExpand
			};
		}

		/// <summary>
		/// 页面出现时间
		/// </summary>
		protected override void OnAppearing()
		{
			// This check runs on every appearance, and only on iOS.
			if (Device.OS == TargetPlatform.iOS)
			{
				// The device-type service is resolved from FreshIOC each time the page appears; it
				// must be registered there or Resolve fails.
				IDeviceTypServer deviceTypServer = FreshIOC.Container.Resolve<IDeviceTypServer>();
				var deviceType = deviceTypServer.GetDeviceTypeStrFunc();
				// For the device type string "IPHONE_SIZE_4.0", the contact button is narrowed to
				// 60 and the name entry to 157, replacing the scaled widths set in InitCtrls.
				// Other device types keep those widths.
				if (deviceType == "IPHONE_SIZE_4.0")
				{
					GetContLab.WidthRequest = 60;
					CoustomNamValueEntry.WidthRequest = 157;
				}
			}
		}
	}
}
