/*
 * Builds, entirely in code, a form page for editing one housing listing and leaves all data and
 * actions to whatever BindingContext the page is given. The constructor runs InitCtrls, which
 * creates each label and image, sets its literal text and binds value labels and tap recognizers
 * to named properties and commands. SetLayouts then groups those controls into rows, rows into
 * four padded blocks separated by grey bars, and places a navigation bar, a scroll view holding
 * the blocks, and a bottom save bar in a RelativeLayout. That RelativeLayout becomes the page
 * Content, so the three steps must run in that order.
 */
using FenviVex.Common;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FenviVex.Models;
using System.ComponentModel;
using FenviVex.Services;
using FFImageLoading.Forms;
using AsNum.XFControls;
using Xamarin.Forms.Internals;

namespace FenviVex.Pages.MiniShop
{
	/// <summary>
	/// Page whose controls are all public properties raising PropertyChanged; the class itself
	/// defines no data or commands, so every bound path (such as HousesLabelNameText or
	/// SaveEditCommand) must exist on the BindingContext for the page to show data or react to
	/// taps.
	/// </summary>
	public class MiniShopEditNewHousePage :BaseContentPage
	{
		//页面宽度
		double ScreenWidth = Xamarin.Forms.Application.Current.MainPage.Width;

		/// <summary>
		/// Root of the page; stays null until SetLayouts creates it, which is why the constructor
		/// assigns Content only after SetLayouts returns.
		/// </summary>
		private RelativeLayout rootRel;

		private Image _return;

		/// <summary>
		/// Every control property in this class follows this pattern: object.Equals returns early
		/// when the same instance is assigned again, so PropertyChanged is raised only when a
		/// different control is stored. InitCtrls or SetLayouts assigns each one once.
		/// </summary>
		public Image Return
		{
			get { return _return; }
			set
			{
				if (Equals(_return, value))
				{
					return;
				}
				_return = value;
				OnPropertyChanged(nameof(Return));
			}
		}

		private Label _title;

		/// <summary>
		/// Set in InitCtrls with FillAndExpand, so it takes the width left over between Return and
		/// Save in the navigation bar and centres its text within that space rather than across the
		/// whole screen.
		/// </summary>
		public Label Title
		{
			get { return _title; }
			set
			{
				if (Equals(_title, value))
				{
					return;
				}
				_title = value;
				OnPropertyChanged(nameof(Title));
			}
		}

		private Label _save;

		/// <summary>
		/// Rightmost child of NavigationBar; InitCtrls gives it styling only, with no text and no
		/// tap recognizer.
		/// </summary>
		public Label Save
		{
			get { return _save; }
			set
			{
				if (Equals(_save, value))
				{
					return;
				}
				_save = value;
				OnPropertyChanged(nameof(Save));
			}
		}
	
		private StackLayout _navigationBar;

		/// <summary>
		/// Its height comes from the topMargin constraint in SetLayouts, not from the HeightRequest
		/// of 44, because the RelativeLayout size constraint decides the final size.
		/// </summary>
		public StackLayout NavigationBar
		{
			get { return _navigationBar; }
			set
			{
				if (Equals(_navigationBar, value))
				{
					return;
				}
				_navigationBar = value;
				OnPropertyChanged(nameof(NavigationBar));
			}
		}	

		private Label _housesLabel;

		public Label HousesLabel
		{
			get { return _housesLabel; }
			set
			{
				if (Equals(_housesLabel, value))
				{
					return;
				}
				_housesLabel = value;
				OnPropertyChanged(nameof(HousesLabel));
			}
		}	

		private Label _housesLabelName;

		/// <summary>
		/// Width is ScreenWidth minus 110 with tail truncation, so a long name is cut with an
		/// ellipsis instead of pushing the row wider than the screen.
		/// </summary>
		public Label HousesLabelName
		{
			get { return _housesLabelName; }
			set
			{
				if (Equals(_housesLabelName, value))
				{
					return;
				}
				_housesLabelName = value;
				OnPropertyChanged(nameof(HousesLabelName));
			}
		}	

		private StackLayout _housesLayout;

		public StackLayout HousesLayout
		{
			get { return _housesLayout; }
			set
			{
				if (Equals(_housesLayout, value))
				{
					return;
				}
				_housesLayout = value;
				OnPropertyChanged(nameof(HousesLayout));
			}
		}

		private Label _residential_BuyingSelling;

		/// <summary>
		/// The only value in FirstBlock shown by itself, centred in a vertical row rather than as a
		/// label and value pair.
		/// </summary>
		public Label Residential_BuyingSelling
		{
			get { return _residential_BuyingSelling; }
			set
			{
				if (Equals(_residential_BuyingSelling, value))
				{
					return;
				}
				_residential_BuyingSelling = value;
				OnPropertyChanged(nameof(Residential_BuyingSelling));
			}
		}

		private StackLayout _residential_BuyingSellingLayout;

		public StackLayout Residential_BuyingSellingLayout
		{
			get { return _residential_BuyingSellingLayout; }
			set
			{
				if (Equals(_residential_BuyingSellingLayout, value))
				{
					return;
				}
				_residential_BuyingSellingLayout = value;
				OnPropertyChanged(nameof(Residential_BuyingSellingLayout));
			}
		}

		private Label _decorate;

		public Label Decorate
		{
			get { return _decorate; }
			set
			{
				if (Equals(_decorate, value))
				{
					return;
				}
				_decorate = value;
				OnPropertyChanged(nameof(Decorate));
			}
		}
	
		private Label _decorateName;

		public Label DecorateName
		{
			get { return _decorateName; }
			set
			{
				if (Equals(_decorateName, value))
				{
					return;
				}
				_decorateName = value;
				OnPropertyChanged(nameof(DecorateName));
			}
		}

		private StackLayout _decorateLayout;

		public StackLayout DecorateLayout
		{
			get { return _decorateLayout; }
			set
			{
				if (Equals(_decorateLayout, value))
				{
					return;
				}
				_decorateLayout = value;
				OnPropertyChanged(nameof(DecorateLayout));
			}
		}	

		private Label _toward;

		public Label Toward
		{
			get { return _toward; }
			set
			{
				if (Equals(_toward, value))
				{
					return;
				}
				_toward = value;
				OnPropertyChanged(nameof(Toward));
			}
		}
	
		private Label _towardName;

		public Label TowardName
		{
			get { return _towardName; }
			set
			{
				if (Equals(_towardName, value))
				{
					return;
				}
				_towardName = value;
				OnPropertyChanged(nameof(TowardName));
			}
		}

		private StackLayout _towardLayout;

		public StackLayout TowardLayout
		{
			get { return _towardLayout; }
			set
			{
				if (Equals(_towardLayout, value))
				{
					return;
				}
				_towardLayout = value;
				OnPropertyChanged(nameof(TowardLayout));
			}
		}

		private Label _area;

		public Label Area
		{
			get { return _area; }
			set
			{
				if (Equals(_area, value))
				{
					return;
				}
				_area = value;
				OnPropertyChanged(nameof(Area));
			}
		}

		private Label _areaNumber;

		/// <summary>
		/// Shown between Area and AreaUnit; its text comes from the AreaNumberText binding.
		/// </summary>
		public Label AreaNumber
		{
			get { return _areaNumber; }
			set
			{
				if (Equals(_areaNumber, value))
				{
					return;
				}
				_areaNumber = value;
				OnPropertyChanged(nameof(AreaNumber));
			}
		}

		/// <summary>
		/// Carries a left margin of 32 on top of its row's spacing of 32, so it sits further from
		/// the number than the number sits from its caption.
		/// </summary>
		private Label _areaUnit;

		public Label AreaUnit
		{
			get { return _areaUnit; }
			set
			{
				if (Equals(_areaUnit, value))
				{
					return;
				}
				_areaUnit = value;
				OnPropertyChanged(nameof(AreaUnit));
			}
		}

		private StackLayout _areaLayout;

		public StackLayout AreaLayout
		{
			get { return _areaLayout; }
			set
			{
				if (Equals(_areaLayout, value))
				{
					return;
				}
				_areaLayout = value;
				OnPropertyChanged(nameof(AreaLayout));
			}
		}	

		private Label _price;

		public Label Price
		{
			get { return _price; }
			set
			{
				if (Equals(_price, value))
				{
					return;
				}
				_price = value;
				OnPropertyChanged(nameof(Price));
			}
		}

		private Label _priceNumber;

		public Label PriceNumber
		{
			get { return _priceNumber; }
			set
			{
				if (Equals(_priceNumber, value))
				{
					return;
				}
				_priceNumber = value;
				OnPropertyChanged(nameof(PriceNumber));
			}
		}

		private Label _priceUnit;

		public Label PriceUnit
		{
			get { return _priceUnit; }
			set
			{
				if (Equals(_priceUnit, value))
				{
					return;
				}
				_priceUnit = value;
				OnPropertyChanged(nameof(PriceUnit));
			}
		}

		private StackLayout _priceLayout;

		public StackLayout PriceLayout
		{
			get { return _priceLayout; }
			set
			{
				if (Equals(_priceLayout, value))
				{
					return;
				}
				_priceLayout = value;
				OnPropertyChanged(nameof(PriceLayout));
			}
		}		

		private Label _doorModel;

		public Label DoorModel
		{
			get { return _doorModel; }
			set
			{
				if (Equals(_doorModel, value))
				{
					return;
				}
				_doorModel = value;
				OnPropertyChanged(nameof(DoorModel));
			}
		}

		private Label _doorModelRoom;

		public Label DoorModelRoom
		{
			get { return _doorModelRoom; }
			set
			{
				if (Equals(_doorModelRoom, value))
				{
					return;
				}
				_doorModelRoom = value;
				OnPropertyChanged(nameof(DoorModelRoom));
			}
		}

		private Label _doorModelHall;

		public Label DoorModelHall
		{
			get { return _doorModelHall; }
			set
			{
				if (Equals(_doorModelHall, value))
				{
					return;
				}
				_doorModelHall = value;
				OnPropertyChanged(nameof(DoorModelHall));
			}
		}

		/// <summary>
		/// Third part of the layout row, after room and hall, each bound to its own property so the
		/// three counts update independently.
		/// </summary>
		private Label _doorModelWho;

		public Label DoorModelWho
		{
			get { return _doorModelWho; }
			set
			{
				if (Equals(_doorModelWho, value))
				{
					return;
				}
				_doorModelWho = value;
				OnPropertyChanged(nameof(DoorModelWho));
			}
		}

		private StackLayout _doorModelLayout;

		public StackLayout DoorModelLayout
		{
			get { return _doorModelLayout; }
			set
			{
				if (Equals(_doorModelLayout, value))
				{
					return;
				}
				_doorModelLayout = value;
				OnPropertyChanged(nameof(DoorModelLayout));
			}
		}

		private Label _state;

		public Label State
		{
			get { return _state; }
			set
			{
				if (Equals(_state, value))
				{
					return;
				}
				_state = value;
				OnPropertyChanged(nameof(State));
			}
		}

		private Label _stateName;

		public Label StateName
		{
			get { return _stateName; }
			set
			{
				if (Equals(_stateName, value))
				{
					return;
				}
				_stateName = value;
				OnPropertyChanged(nameof(StateName));
			}
		}

		private StackLayout _stateLayout;

		public StackLayout StateLayout
		{
			get { return _stateLayout; }
			set
			{
				if (Equals(_stateLayout, value))
				{
					return;
				}
				_stateLayout = value;
				OnPropertyChanged(nameof(StateLayout));
			}
		}

		private Label _source;

		public Label Source
		{
			get { return _source; }
			set
			{
				if (Equals(_source, value))
				{
					return;
				}
				_source = value;
				OnPropertyChanged(nameof(Source));
			}
		}

		private Label _sourceName;

		public Label SourceName
		{
			get { return _sourceName; }
			set
			{
				if (Equals(_sourceName, value))
				{
					return;
				}
				_sourceName = value;
				OnPropertyChanged(nameof(SourceName));
			}
		}

		private StackLayout _sourceLayout;

		public StackLayout SourceLayout
		{
			get { return _sourceLayout; }
			set
			{
				if (Equals(_sourceLayout, value))
				{
					return;
				}
				_sourceLayout = value;
				OnPropertyChanged(nameof(SourceLayout));
			}
		}

		private Label _entrust;

		public Label Entrust
		{
			get { return _entrust; }
			set
			{
				if (Equals(_entrust, value))
				{
					return;
				}
				_entrust = value;
				OnPropertyChanged(nameof(Entrust));
			}
		}

		private Label _entrustName;

		public Label EntrustName
		{
			get { return _entrustName; }
			set
			{
				if (Equals(_entrustName, value))
				{
					return;
				}
				_entrustName = value;
				OnPropertyChanged(nameof(EntrustName));
			}
		}

		private StackLayout _entrustLayout;

		public StackLayout EntrustLayout
		{
			get { return _entrustLayout; }
			set
			{
				if (Equals(_entrustLayout, value))
				{
					return;
				}
				_entrustLayout = value;
				OnPropertyChanged(nameof(EntrustLayout));
			}
		}		

		private Label _editTitle;

		public Label EditTitle
		{
			get { return _editTitle; }
			set
			{
				if (Equals(_editTitle, value))
				{
					return;
				}
				_editTitle = value;
				OnPropertyChanged(nameof(EditTitle));
			}
		}

		private Label _editTitleName;

		public Label EditTitleName
		{
			get { return _editTitleName; }
			set
			{
				if (Equals(_editTitleName, value))
				{
					return;
				}
				_editTitleName = value;
				OnPropertyChanged(nameof(EditTitleName));
			}
		}

		/// <summary>
		/// Arrow image at the end of the title row; taps on it run the same bound command as taps
		/// on the caption and value.
		/// </summary>
		private Image _editTitleJump;

		public Image EditTitleJump
		{
			get { return _editTitleJump; }
			set
			{
				if (Equals(_editTitleJump, value))
				{
					return;
				}
				_editTitleJump = value;
				OnPropertyChanged(nameof(EditTitleJump));
			}
		}

		private StackLayout _editTitleLayout;

		public StackLayout EditTitleLayout
		{
			get { return _editTitleLayout; }
			set
			{
				if (Equals(_editTitleLayout, value))
				{
					return;
				}
				_editTitleLayout = value;
				OnPropertyChanged(nameof(EditTitleLayout));
			}
		}

		private Label _editDescribe;

		public Label EditDescribe
		{
			get { return _editDescribe; }
			set
			{
				if (Equals(_editDescribe, value))
				{
					return;
				}
				_editDescribe = value;
				OnPropertyChanged(nameof(EditDescribe));
			}
		}

		private Label _editDescribeName;

		public Label EditDescribeName
		{
			get { return _editDescribeName; }
			set
			{
				if (Equals(_editDescribeName, value))
				{
					return;
				}
				_editDescribeName = value;
				OnPropertyChanged(nameof(EditDescribeName));
			}
		}

		private Image _editDescribeJump;

		public Image EditDescribeJump
		{
			get { return _editDescribeJump; }
			set
			{
				if (Equals(_editDescribeJump, value))
				{
					return;
				}
				_editDescribeJump = value;
				OnPropertyChanged(nameof(EditDescribeJump));
			}
		}

		private StackLayout _editDescribeLayout;

		public StackLayout EditDescribeLayout
		{
			get { return _editDescribeLayout; }
			set
			{
				if (Equals(_editDescribeLayout, value))
				{
					return;
				}
				_editDescribeLayout = value;
				OnPropertyChanged(nameof(EditDescribeLayout));
			}
		}

		private Label _saveEdit;

		public Label SaveEdit
		{
			get { return _saveEdit; }
			set
			{
				if (Equals(_saveEdit, value))
				{
					return;
				}
				_saveEdit = value;
				OnPropertyChanged(nameof(SaveEdit));
			}
		}

		private StackLayout _saveEditLayout;

		/// <summary>
		/// Wrapper that holds SaveEdit and carries the save tap recognizer; SetLayouts pins it to
		/// the bottom of rootRel.
		/// </summary>
		public StackLayout SaveEditLayout
		{
			get { return _saveEditLayout; }
			set
			{
				if (Equals(_saveEditLayout, value))
				{
					return;
				}
				_saveEditLayout = value;
				OnPropertyChanged(nameof(SaveEditLayout));
			}
		}

		/// <summary>
		/// First of four padded vertical blocks; each block adds a thin line after every row, and
		/// the first three are followed by a coarse grey bar in WholeLayout.
		/// </summary>
		private StackLayout _firstBlock;

		public StackLayout FirstBlock
		{
			get { return _firstBlock; }
			set
			{
				if (Equals(_firstBlock, value))
				{
					return;
				}
				_firstBlock = value;
				OnPropertyChanged(nameof(FirstBlock));
			}
		}	

		private StackLayout _secondBlock;

		public StackLayout SecondBlock
		{
			get { return _secondBlock; }
			set
			{
				if (Equals(_secondBlock, value))
				{
					return;
				}
				_secondBlock = value;
				OnPropertyChanged(nameof(SecondBlock));
			}
		}

		private StackLayout _thirdBlock;

		public StackLayout ThirdBlock
		{
			get { return _thirdBlock; }
			set
			{
				if (Equals(_thirdBlock, value))
				{
					return;
				}
				_thirdBlock = value;
				OnPropertyChanged(nameof(ThirdBlock));
			}
		}	

		private StackLayout _fourthBlock;

		public StackLayout FourthBlock
		{
			get { return _fourthBlock; }
			set
			{
				if (Equals(_fourthBlock, value))
				{
					return;
				}
				_fourthBlock = value;
				OnPropertyChanged(nameof(FourthBlock));
			}
		}

		private StackLayout _fifthBlock;

		public StackLayout FifthBlock
		{
			get { return _fifthBlock; }
			set
			{
				if (Equals(_fifthBlock, value))
				{
					return;
				}
				_fifthBlock = value;
				OnPropertyChanged(nameof(FifthBlock));
			}
		}

		private ScrollView _scorllWholeLayout;

		/// <summary>
		/// Created in SetLayouts; its initializer is also where WholeLayout gets created.
		/// </summary>
		public ScrollView ScorllWholeLayout
		{
			get { return _scorllWholeLayout; }
			set
			{
				if (Equals(_scorllWholeLayout, value))
				{
					return;
				}
				_scorllWholeLayout = value;
				OnPropertyChanged(nameof(ScorllWholeLayout));
			}
		}

		private StackLayout _wholeLayout;

		/// <summary>
		/// Vertical stack that receives the four blocks and the separator bars; SetLayouts sets it
		/// as the content of the scroll view placed in rootRel.
		/// </summary>
		public StackLayout WholeLayout
		{
			get { return _wholeLayout; }
			set
			{
				if (Equals(_wholeLayout, value))
				{
					return;
				}
				_wholeLayout = value;
				OnPropertyChanged(nameof(WholeLayout));
			}
		}

		private StackLayout _mainStackL;

		public StackLayout mainStackL
		{
			get { return _mainStackL; }
			set
			{
				if (Equals(_mainStackL, value))
				{
					return;
				}
				_mainStackL = value;
				OnPropertyChanged(nameof(mainStackL));
			}
		}

		/// <summary>
		/// Hides the navigation bar of the containing NavigationPage, because this page draws its
		/// own bar at the top of rootRel.
		/// </summary>
		public MiniShopEditNewHousePage ()
		{
			NavigationPage.SetHasNavigationBar (this, false);

			// On iOS the page padding is zeroed, so the bar's own top padding of 20 set in
			// SetLayouts is the only gap at the top.
			if (Device.RuntimePlatform == "iOS")
			{
				Padding = new Thickness (0,0,0,0);
			}

			this.BackgroundColor = Color.White;

			// InitCtrls must run first because SetLayouts places the controls it creates; Content
			// is assigned last because rootRel exists only after SetLayouts.
			InitCtrls ();
			SetLayouts ();
			Content = rootRel;
		}

		/// <summary>
		/// Creates every control and attaches bindings but arranges nothing. Value labels get their
		/// Text bound to a property name, and tappable controls get a TapGestureRecognizer whose
		/// Command is bound by name, so both resolve against the page's BindingContext whenever it
		/// is set.
		/// </summary>
		public void InitCtrls()
		{
			Return = new Image()
			{
				Aspect = Aspect.AspectFit,
				HeightRequest = 22,
				WidthRequest = 22,
				Source = "returnPreviou.png",
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Center
			};

			// The recognizer's Command is bound to the path ReturnCommand on the BindingContext,
			// so the back arrow does nothing unless that property supplies a command.
			TapGestureRecognizer tapReturn = new TapGestureRecognizer();
			tapReturn.SetBinding(TapGestureRecognizer.CommandProperty, "ReturnCommand");
			Return.GestureRecognizers.Add(tapReturn);

			Title = new Label()
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
				FontSize = 18,
				Text = "修改房源信息",
				TextColor = Color.White,	
				HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Center,
				VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center
			};

			Save = new Label()
			{
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Center,
				FontSize = 14,
				TextColor = Color.White,
				HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Center,
				VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center
			};

			HousesLabel = new Label()
			{
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Center,
				HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Start,
				FontSize = 14,
				Text = "楼盘：",
				TextColor = Color.FromHex("#333333")//333333
			};

			// With a screen width of 375, WidthRequest is 375 - 110 = 265; the 110 leaves room for
			// the caption, the row spacing of 32 and the block padding of 15 on each side.
			HousesLabelName = new Label()
			{
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Center,
				HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Start,
				LineBreakMode = LineBreakMode.TailTruncation,
				WidthRequest = ScreenWidth - 110,
				FontSize = 14,
				Text = "远洋山水一区",
				TextColor = Color.FromHex("#afafaf")//afafaf
			};
			// Text is bound to HousesLabelNameText, so the value comes from the BindingContext
			// instead of the literal set above.
			HousesLabelName.SetBinding(Label.TextProperty, "HousesLabelNameText");

			Residential_BuyingSelling = new Label()
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Center,
				VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center,
				FontSize = 11,
				Text = "住宅 —— 买卖",
				TextColor = Color.FromHex("#333333")//333333
			};
			// Bound to Residential_BuyingSellingText; the literal text uses the same size and
			// colour as the captions, unlike the grey values in other rows.
			Residential_BuyingSelling.SetBinding(Label.TextProperty, "Residential_BuyingSellingText");

			Decorate = new Label()
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
				HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Start,
				VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center,
				FontSize = 14,
				Text = "开盘时间",
				TextColor = Color.FromHex("#333333")//333333
			};

			DecorateName = new Label()
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
				HorizontalTextAlignment = Xamarin.Forms.TextAlignment.End,
				VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center,
				FontSize = 14,
				Text = "简单装修",
				TextColor = Color.FromHex("#afafaf")//afafaf
			};
			// Each value label from here on binds Text to a separately named property of the
			// BindingContext, one per row.
			DecorateName.SetBinding(Label.TextProperty, "DecorateNameText");

			Toward = new Label()
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
				HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Start,
				VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center,
				FontSize = 14,
				Text = "交房时间",
				TextColor = Color.FromHex("#333333")//333333
			};

			TowardName = new Label()
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
				HorizontalTextAlignment = Xamarin.Forms.TextAlignment.End,
				VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center,
				FontSize = 14,
				Text = "东南",
				TextColor = Color.FromHex("#afafaf")
			};
			TowardName.SetBinding(Label.TextProperty, "TowardNameText");

			Area = new Label()
			{
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Center,
				HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Start,
				FontSize = 14,
				Text = "面积",
				TextColor = Color.FromHex("#333333")//"#333333"
			};

			// AreaNumber uses the grey value colour while its caption and unit stay dark, which
			// marks it as the bound part of the row.
			AreaNumber = new Label()
			{
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Center,
				HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Start,
				FontSize = 14,
				Text = "128.7",
				TextColor = Color.FromHex("#afafaf")
			};
			AreaNumber.SetBinding(Label.TextProperty, "AreaNumberText");

			// Example: with the row spacing of 32 plus this left margin of 32, the unit starts 64
			// units after the end of AreaNumber.
			AreaUnit = new Label()
			{
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Center,
				HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Start,
				FontSize = 14,
				Text = "m²",
				TextColor = Color.FromHex("#333333"),
				Margin = new Thickness(32,0,0,0)
			};

			Price = new Label()
			{
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Center,
				HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Start,
				FontSize = 14,
				Text = "均价",
				TextColor = Color.FromHex("#333333")
			};

			PriceNumber = new Label()
			{
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Center,
				HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Start,
				FontSize = 14,
				Text = "550",
				TextColor = Color.FromHex("#afafaf")
			};
			PriceNumber.SetBinding(Label.TextProperty, "PriceNumberText");

			// Same margin as AreaUnit, so the price unit lines up with the area unit as long as
			// AreaNumber and PriceNumber are equally wide.
			PriceUnit = new Label()
			{
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Center,
				HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Start,
				FontSize = 14,
				Text = "元/m²",
				TextColor = Color.FromHex("#333333"),//333333
				Margin = new Thickness(32,0,0,0)
			};

			DoorModel = new Label()
			{
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Center,
				HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Start,
				FontSize = 14,
				Text = "户型",
				TextColor = Color.FromHex("#333333")//333333
			};

			DoorModelRoom = new Label()
			{
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Center,
				HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Start,
				FontSize = 14,
				Text = "3室",
				TextColor = Color.FromHex("#afafaf")
			};	
			DoorModelRoom.SetBinding(Label.TextProperty, "DoorModelRoomText");

			// Hall count, bound to DoorModelHallText; placed between the room and the third count
			// in DoorModelLayout.
			DoorModelHall = new Label()
			{
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Center,
				HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Start,
				FontSize = 14,
				Text = "1厅",
				TextColor = Color.FromHex("#afafaf")
			};
			DoorModelHall.SetBinding(Label.TextProperty, "DoorModelHallText");

			DoorModelWho = new Label()
			{
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Center,
				HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Start,
				FontSize = 14,
				Text = "1卫",
				TextColor = Color.FromHex("#afafaf")
			};
			DoorModelWho.SetBinding(Label.TextProperty, "DoorModelWhoText");

			// Rows from here on pair a left-aligned caption with a right-aligned value, both
			// FillAndExpand, so each takes half of the spare width and the value sits against the
			// right padding.
			State = new Label()
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
				HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Start,
				VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center,
				FontSize = 14,
				Text = "状态",
				TextColor = Color.FromHex("#333333")//333333
			};

			StateName = new Label()
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
				HorizontalTextAlignment = Xamarin.Forms.TextAlignment.End,
				VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center,
				FontSize = 14,
				Text = "流通",
				TextColor = Color.FromHex("#afafaf")
			};
			StateName.SetBinding(Label.TextProperty, "StateNameText");

			Source = new Label()
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
				HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Start,
				VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center,
				FontSize = 14,
				Text = "性质",
				TextColor = Color.FromHex("#333333")//333333
			};

			SourceName = new Label()
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
				HorizontalTextAlignment = Xamarin.Forms.TextAlignment.End,
				VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center,
				FontSize = 14,
				Text = "其他",
				TextColor = Color.FromHex("#afafaf")
			};
			SourceName.SetBinding(Label.TextProperty, "SourceNameText");

			Entrust = new Label()
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
				HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Start,
				VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center,
				FontSize = 14,
				Text = "产权年限",
				TextColor = Color.FromHex("#333333")//333333
			};

			EntrustName = new Label()
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
				HorizontalTextAlignment = Xamarin.Forms.TextAlignment.End,
				VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center,
				FontSize = 14,
				Text = "限时独家",
				TextColor = Color.FromHex("#afafaf")
			};
			EntrustName.SetBinding(Label.TextProperty, "EntrustNameText");

			EditTitle = new Label()
			{
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Center,
				HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Start,
				VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center,
				FontSize = 14,
				Text = "标题",
				TextColor = Color.FromHex("#333333")
			};
			// The title row has three recognizers, on the caption, the value and the arrow, each
			// bound to EditTitleCommand, so a tap anywhere on those three views runs the same
			// command.
			TapGestureRecognizer tapEditTitle = new TapGestureRecognizer();
			tapEditTitle.SetBinding(TapGestureRecognizer.CommandProperty, "EditTitleCommand");
			EditTitle.GestureRecognizers.Add(tapEditTitle);

			// Right-aligned and truncated at ScreenWidth minus 110; the 20 left margin keeps it
			// clear of the caption and the 5 right margin separates it from the arrow.
			EditTitleName = new Label()
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
				HorizontalTextAlignment = Xamarin.Forms.TextAlignment.End,
				VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center,
				WidthRequest = ScreenWidth - 110,
				Margin = new Thickness(20,0,5,0),
				LineBreakMode = LineBreakMode.TailTruncation,
				FontSize = 14,
				Text = "请输入房源标题",
				TextColor = Color.FromHex("#afafaf")
			};
			// Bound to TitleNameText, not to a name that follows EditTitleName, so the view model
			// property must carry that exact name.
			EditTitleName.SetBinding(Label.TextProperty, "TitleNameText");
			TapGestureRecognizer tapEditTitleName = new TapGestureRecognizer();
			tapEditTitleName.SetBinding(TapGestureRecognizer.CommandProperty, "EditTitleCommand");
			EditTitleName.GestureRecognizers.Add(tapEditTitleName);

			EditTitleJump = new Image()
			{
				Aspect = Aspect.AspectFit,
				HeightRequest = 22,
				WidthRequest = 22,
				HorizontalOptions = LayoutOptions.End,
				VerticalOptions = LayoutOptions.Center,
				Source = "nextPage.png"
			};
			TapGestureRecognizer TapGestureRecognizerEditTitleJump = new TapGestureRecognizer();
			TapGestureRecognizerEditTitleJump.SetBinding(TapGestureRecognizer.CommandProperty, "EditTitleCommand");
			EditTitleJump.GestureRecognizers.Add(TapGestureRecognizerEditTitleJump);

			// The description row repeats the title row's pattern: caption, truncated value and
			// arrow, all bound to EditDescribeCommand.
			EditDescribe = new Label()
			{
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Center,
				HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Start,
				VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center,
				FontSize = 14,
				Text = "描述",
				TextColor = Color.FromHex("#333333")
			};
			TapGestureRecognizer tapEditDescribe = new TapGestureRecognizer();
			tapEditDescribe.SetBinding(TapGestureRecognizer.CommandProperty, "EditDescribeCommand");
			EditDescribe.GestureRecognizers.Add(tapEditDescribe);

			EditDescribeName = new Label()
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
				HorizontalTextAlignment = Xamarin.Forms.TextAlignment.End,
				VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center,
				FontSize = 14,
				Margin = new Thickness(20,0,5,0),
				LineBreakMode = LineBreakMode.TailTruncation,
				WidthRequest = ScreenWidth - 110,
				Text = "请输入房源描述",
				TextColor = Color.FromHex("#afafaf")
			};
			// Bound to DescribeNameText; like the title value, the literal text is replaced once
			// the binding resolves.
			EditDescribeName.SetBinding(Label.TextProperty, "DescribeNameText");
			TapGestureRecognizer tapEditDescribeName = new TapGestureRecognizer();
			tapEditDescribeName.SetBinding(TapGestureRecognizer.CommandProperty, "EditDescribeCommand");
			EditDescribeName.GestureRecognizers.Add(tapEditDescribeName);

			EditDescribeJump = new Image()
			{
				Aspect = Aspect.AspectFit,
				HeightRequest = 22,
				WidthRequest = 22,
				HorizontalOptions = LayoutOptions.End,
				VerticalOptions = LayoutOptions.Center,
				Source = "nextPage.png"
			};
			TapGestureRecognizer TapGestureRecognizerEditDescribeJump = new TapGestureRecognizer();
			TapGestureRecognizerEditDescribeJump.SetBinding(TapGestureRecognizer.CommandProperty, "EditDescribeCommand");
			EditDescribeJump.GestureRecognizers.Add(TapGestureRecognizerEditDescribeJump);

			// HeightRequest 49 matches the 49 reserved for the save bar in the rootRel
			// constraints, so the orange label fills that strip.
			SaveEdit = new Label()
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.End,
				HeightRequest = 49,
				BackgroundColor = Color.FromHex("#ffa509"),
				HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Center,
				VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center,
				FontSize = 18,
				Text = "保存",
				TextColor = Color.White
			};
		}

		/// <summary>
		/// Arranges the controls from InitCtrls into nested StackLayouts and places the three
		/// top-level parts in rootRel with constraints worked out from the parent size. It reads
		/// every control property, so InitCtrls must have run; it also replaces rootRel, so calling
		/// it again builds a fresh tree that becomes visible only after Content is reassigned.
		/// </summary>
		public void SetLayouts()
		{
			// The assignment inside the initializer creates WholeLayout here, before any block is
			// added to it below.
			ScorllWholeLayout = new ScrollView
			{
				Padding = new Thickness (0, 0, 0, 0),
				Content = WholeLayout = new StackLayout()
				{
					HorizontalOptions = LayoutOptions.FillAndExpand,
					VerticalOptions = LayoutOptions.FillAndExpand,
					Spacing = 0,
					Padding = new Thickness (0, 0, 0, 0),
				}
			};

			// Children are placed left to right in the order Return, Title, Save, with no spacing,
			// so the padding alone sets the distance from the screen edges.
			NavigationBar = new StackLayout()
			{
				BackgroundColor = Color.FromHex("#ffa509"),
				HorizontalOptions = LayoutOptions.FillAndExpand,
				HeightRequest = 44,
				Spacing = 0,
				Orientation = StackOrientation.Horizontal,
				Children = 
				{
					Return,Title,Save
				},
			};
			// Example: on iOS with topMargin 64, a top padding of 20 leaves 44 units for the bar's
			// content; elsewhere the content gets 64 minus 5 = 59 units, with the controls centred
			// vertically.
			if (Device.RuntimePlatform == "iOS")
			{
				NavigationBar.Padding = new Thickness(15,20,15,0);
			}
			else
			{
				NavigationBar.Padding = new Thickness(15,0,15,5);
			}

			// Horizontal padding of 15 indents both the rows and their thin divider lines from the
			// screen edges.
			FirstBlock = new StackLayout()
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Spacing = 0,
				Padding = new Thickness (15, 0, 15, 0),
			};

			// Spacing 32 separates the caption from the value; with a 45 height, each row in this
			// layout is the same height as the rows in the other blocks.
			HousesLayout = new StackLayout()
			{
				BackgroundColor = Color.White,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Padding = new Thickness (0, 0, 0, 0),
				Spacing = 32,
				HeightRequest = 45,
				Orientation = StackOrientation.Horizontal,
				Children = 
				{
					HousesLabel,HousesLabelName
				},
			};

			// Each call to CreateLine returns a new BoxView, so every row gets its own divider
			// instance.
			FirstBlock.Children.Add(HousesLayout);
			FirstBlock.Children.Add(CreateLine());

			Residential_BuyingSellingLayout = new StackLayout()
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
				HeightRequest = 45,
				Spacing = 0,
				Padding = new Thickness (0, 0, 0, 0),
				Children = 
				{
					Residential_BuyingSelling
				}
			};


			FirstBlock.Children.Add(Residential_BuyingSellingLayout);
			FirstBlock.Children.Add(CreateLine());

			DecorateLayout = new StackLayout()
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
				HeightRequest = 45,
				Spacing = 0,
				Orientation = StackOrientation.Horizontal,
				Padding = new Thickness (0, 0, 0, 0),
				Children = 
				{
					Decorate,DecorateName
				}
			};

			FirstBlock.Children.Add(DecorateLayout);
			FirstBlock.Children.Add(CreateLine());

			TowardLayout = new StackLayout()
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
				HeightRequest = 45,
				Spacing = 0,
				Orientation = StackOrientation.Horizontal,
				Padding = new Thickness (0, 0, 0, 0),
				Children = 
				{
					Toward,TowardName
				}
			};
			FirstBlock.Children.Add(TowardLayout);
			FirstBlock.Children.Add(CreateLine());

			// The coarse bar is added to WholeLayout rather than to FirstBlock, so it spans the
			// full width without the block's 15 padding.
			WholeLayout.Children.Add (FirstBlock);
			WholeLayout.Children.Add (CoarseCreateLine());

			SecondBlock = new StackLayout()
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Spacing = 0,
				Padding = new Thickness (15, 0, 15, 0),
			};

			// Three-part row: caption, bound number and fixed unit, spaced 32 apart.
			AreaLayout = new StackLayout()
			{
				BackgroundColor = Color.White,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Padding = new Thickness (0, 0, 0, 0),
				Spacing = 32,
				HeightRequest = 45,
				Orientation = StackOrientation.Horizontal,
				Children = 
				{
					Area,AreaNumber,AreaUnit
				},
			};
			SecondBlock.Children.Add(AreaLayout);
			SecondBlock.Children.Add(CreateLine());

			PriceLayout = new StackLayout()
			{
				BackgroundColor = Color.White,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Padding = new Thickness (0, 0, 0, 0),
				Spacing = 32,
				HeightRequest = 45,
				Orientation = StackOrientation.Horizontal,
				Children = 
				{
					Price,PriceNumber,PriceUnit
				},
			};
			SecondBlock.Children.Add(PriceLayout);
			SecondBlock.Children.Add(CreateLine());

			// Four children spaced 32 apart; long bound texts widen the row, because these labels
			// set no width or truncation.
			DoorModelLayout = new StackLayout()
			{
				BackgroundColor = Color.White,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Padding = new Thickness (0, 0, 0, 0),
				Spacing = 32,
				HeightRequest = 45,
				Orientation = StackOrientation.Horizontal,
				Children = 
				{
					DoorModel,DoorModelRoom,DoorModelHall,DoorModelWho
				},
			};
			SecondBlock.Children.Add(DoorModelLayout);
			SecondBlock.Children.Add(CreateLine());

			WholeLayout.Children.Add (SecondBlock);
			WholeLayout.Children.Add(CoarseCreateLine());

			// Holds the status, nature and term rows, each a caption paired with a right-aligned
			// bound value.
			ThirdBlock = new StackLayout()
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Spacing = 0,
				Padding = new Thickness (15, 0, 15, 0),
			};

			StateLayout = new StackLayout()
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
				HeightRequest = 45,
				Spacing = 0,
				Orientation = StackOrientation.Horizontal,
				Padding = new Thickness (0, 0, 0, 0),
				Children = 
				{
					State,StateName
				}
			};
			ThirdBlock.Children.Add(StateLayout);
			ThirdBlock.Children.Add(CreateLine());

			SourceLayout = new StackLayout()
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
				HeightRequest = 45,
				Spacing = 0,
				Orientation = StackOrientation.Horizontal,
				Padding = new Thickness (0, 0, 0, 0),
				Children = 
				{
					Source,SourceName
				}
			};
			ThirdBlock.Children.Add(SourceLayout);
			ThirdBlock.Children.Add(CreateLine());

			EntrustLayout = new StackLayout()
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
				HeightRequest = 45,
				Spacing = 0,
				Orientation = StackOrientation.Horizontal,
				Padding = new Thickness (0, 0, 0, 0),
				Children = 
				{
					Entrust,EntrustName
				}
			};
			ThirdBlock.Children.Add(EntrustLayout);
			ThirdBlock.Children.Add (CreateLine ());

			WholeLayout.Children.Add (ThirdBlock);
			WholeLayout.Children.Add(CoarseCreateLine());

			FourthBlock = new StackLayout()
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Spacing = 0,
				Padding = new Thickness (15, 0, 15, 0),
			};

			// Caption, value and arrow in one horizontal row; the value's FillAndExpand pushes the
			// arrow to the right edge.
			EditTitleLayout = new StackLayout()
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
				HeightRequest = 45,
				Spacing = 0,
				Orientation = StackOrientation.Horizontal,
				Padding = new Thickness (0, 0, 0, 0),
				Children = 
				{
					EditTitle,EditTitleName,EditTitleJump
				}
			};
			FourthBlock.Children.Add (EditTitleLayout);
			FourthBlock.Children.Add (CreateLine ());	

			EditDescribeLayout = new StackLayout()
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
				HeightRequest = 45,
				Spacing = 0,
				Orientation = StackOrientation.Horizontal,
				Padding = new Thickness (0, 0, 0, 0),
				Children = 
				{
					EditDescribe,EditDescribeName,EditDescribeJump
				}
			};
			FourthBlock.Children.Add (EditDescribeLayout);
			FourthBlock.Children.Add (CreateLine ());	
			// No coarse bar follows FourthBlock, so the scroll content ends with the description
			// row's thin line.
			WholeLayout.Children.Add (FourthBlock);

			// Not added to WholeLayout; it is placed directly in rootRel so it stays visible while
			// the form scrolls.
			SaveEditLayout = new StackLayout()
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.EndAndExpand,
				Spacing = 0,
				Padding = new Thickness (0, 0, 0, 0),
				Children = 
				{
					SaveEdit
				}
			};
			// The recognizer is attached to the wrapper and bound to SaveEditCommand on the
			// BindingContext.
			TapGestureRecognizer tapSaveEdit = new TapGestureRecognizer();
			tapSaveEdit.SetBinding(TapGestureRecognizer.CommandProperty, "SaveEditCommand");
			SaveEditLayout.GestureRecognizers.Add(tapSaveEdit);

			// This scroll view, not ScorllWholeLayout, is the one placed in rootRel, with
			// WholeLayout as its content.
			ScrollView scrollView = new ScrollView()
			{
				VerticalOptions = LayoutOptions.FillAndExpand,
				Content = WholeLayout
			};
			// Defaults reserve 64 units for the top bar and nothing below the save bar; the iOS
			// check below can raise both.
			int topMargin = 64, bottomMargin = 0;
			if (Device.RuntimePlatform == "iOS") 
			{
				// Resolves the device-type service from the FreshMvvm container, so an
				// IDeviceTypServer must be registered before this page is built on iOS.
				IDeviceTypServer deviceTypServer = FreshMvvm.FreshIOC.Container.Resolve<IDeviceTypServer>();
				var deviceTypeStr = deviceTypServer.GetDeviceTypeStrFunc();
				// Only this exact string changes the margins, to 84 at the top and 34 at the
				// bottom; any other value keeps 64 and 0.
				if (deviceTypeStr == "IPHONE_SIZE_5.8")
				{
					topMargin = 84; bottomMargin = 34;
				}
			}

			// The constraint lambdas capture the locals topMargin and bottomMargin, which are
			// fixed by this point, and run again at each layout pass, so the parts resize with the
			// page.
			rootRel = new RelativeLayout();
			// The three children split the parent's height exactly: topMargin for the bar, the remainder
			// for the scroll view, and 49 plus bottomMargin for the save bar. For example, with a
			// height of 640 and bottomMargin 0, the scroll view spans 64 to 591 (527 tall) and the
			// save bar spans 591 to 640.
			rootRel.Children.Add(NavigationBar,
					xConstraint: Constraint.RelativeToParent(layoutView => 0),
					yConstraint: Constraint.RelativeToParent(layoutView => 0),
					widthConstraint: Constraint.RelativeToParent(layoutView => layoutView.Width),
					heightConstraint: Constraint.RelativeToParent(layoutView => topMargin));

			rootRel.Children.Add(scrollView,
					xConstraint: Constraint.RelativeToParent(layoutView => 0),
					yConstraint: Constraint.RelativeToParent(layoutView => topMargin),
					widthConstraint: Constraint.RelativeToParent(layoutView => layoutView.Width),
					heightConstraint: Constraint.RelativeToParent(layoutView => layoutView.Height - topMargin - 49 - bottomMargin));

			// Example with a height of 812 and margins 84 and 34: the scroll view spans 84 to 729
			// (645 tall), the save bar spans 729 to 778, and the bottom 34 units stay empty.
			rootRel.Children.Add(SaveEditLayout,
					xConstraint: Constraint.RelativeToParent(layoutView => 0),
					yConstraint: Constraint.RelativeToParent(layoutView => layoutView.Height - 49 - bottomMargin),
					widthConstraint: Constraint.RelativeToParent(layoutView => layoutView.Width),
					heightConstraint: Constraint.RelativeToParent(layoutView => 49));
		}

		/// <summary>
		/// Returns a new 0.5-high light grey BoxView on each call; a view can have only one parent,
		/// so rows cannot share one instance.
		/// </summary>
		public static BoxView CreateLine()
		{
			BoxView baLine = new BoxView()
			{
				Margin=new Thickness(0,0,0,0),
				HeightRequest=0.5,
				BackgroundColor=Color.FromHex("#eeeeee"),
				HorizontalOptions=LayoutOptions.FillAndExpand,
			};
			return baLine;
		}

		/// <summary>
		/// Same as CreateLine but 10 high, used between blocks as a grey band rather than a
		/// hairline.
		/// </summary>
		public static BoxView CoarseCreateLine()
		{
			BoxView baLine = new BoxView()
			{
				Margin=new Thickness(0,0,0,0),
				HeightRequest=10,
				BackgroundColor=Color.FromHex("#eeeeee"),
				HorizontalOptions=LayoutOptions.FillAndExpand,
			};
			return baLine;
		}
	}
}
