/*
 * Builds a Xamarin.Forms page that shows one rental client's details and takes all of its data
 * from a RentalDetailPageModel set as the BindingContext. The page is a ListView of follow-up
 * records. Its header holds a customer-info grid, one of three requirement grids (house, shop or
 * office), a note grid, a match button and a viewing-history bar. A three-button footer and a
 * dimmed contacts popup sit around that list. The constructor must call InitControl before
 * SetBinding and before it assembles the header, because both use the fields that InitControl and
 * its helpers create. Taps reach the view model through bound commands, or through direct calls
 * from the event handlers and the right-icon override.
 */
using System;
using Xamarin.Forms;
using FenviVex.Common;
using FenviVex.Control;
using FenviVex.Control.ClientSource;
using FenviVex.Models;
using FenviVex.PageModels.ClientSource;
using Acr.UserDialogs;


namespace FenviVex.Pages.ClientSource
{
	/// <summary>
	/// Page that builds its whole view tree in code. It never sets text directly for bound fields;
	/// the view model supplies it through bindings.
	/// </summary>
	public class RentalDetailPage:BaseContentPage
	{
		/// <summary>
		/// Root relative layout that holds the page content. The popup is placed over it in the
		/// same grid cell of Content.
		/// </summary>
		RelativeLayout _popRootRel;
		RelativeLayout PopRootRel
		{
			get { return _popRootRel; }
			set
			{
				// Skips the assignment and the PropertyChanged notification when the same layout
				// is assigned again.
				if (Equals(_popRootRel, value))
					return;
				_popRootRel = value;
				OnPropertyChanged("PopRootRel");
			}
		}

		/// <summary>
		/// Returns null whenever BindingContext is unset or is not a RentalDetailPageModel, so
		/// callers must handle null.
		/// </summary>
		public RentalDetailPageModel ViewModel
		{
			get { return BindingContext as RentalDetailPageModel; }
		}

		/// <summary>
		/// Section containers. The house, shop and office grids are switched by the view model's
		/// visibility flags, so only the matching requirement block shows.
		/// </summary>
		Grid _customerGrid;
		Grid _houseGrid;
		Grid _shopGrid;
		Grid _officeGrid;
		Grid _noteGrid;
		Grid _matchGrid;

		/// <summary>
		/// Value labels for the customer section. Each one is created in CustomeControl and
		/// receives its text through SetBinding.
		/// </summary>
		Label _cilentName;
		Label _clientCode;
		Label _source;
		Label _statu;
		Label _delegateDate;
		Label _ciletnType;
		Label _clientDemand;

		Label _address;
		Label _note;
		LabelBorder _clientLevel;
		Label _layout;

		Label _housePrice;
		Label _houseArea;
		Label _houseDecotion;
		Label _houseToward;
		Label _houseUseType;
		Label _housePayType;

		Label _shopPrice;
		Label _shopArea;
		Label _shopUseType;
		Label _shopPayType;
		Label _shopTrade;

		Label _officePrice;
		Label _officeArea;
		Label _officeUseType;
		Label _officePayType;

		/// <summary>
		/// Main list of follow-up records. All other page sections ride inside its Header, so they
		/// scroll together with the records.
		/// </summary>
		ListView _list;

		/// <summary>
		/// Owner and contact labels and images. InitControl creates some of them and binds them to
		/// OwnerName, RealtionName and OwnerPhoneCommand.
		/// </summary>
		Label _ownerNameLab;
		Label _ownerTelLab;
		Label _otherNameLab;
		Label _showOtherTelLab;
		Label _relationshipLab;
		Label _remarkLab;
		Image _ownerMessageImgV;
		Image _ownerPhoneImgV;
		Image _otherMessageImgV;
		Image _otherPhoneImgV;
		/// <summary>
		/// _gryStackL is the dimmed tap-to-close area of the popup. Each call to GetPopWindowView
		/// replaces it.
		/// </summary>
		StackLayout _gryStackL;
		StackLayout _popWindowViewLay;


		/// <summary>
		/// Builds the page in a fixed order: title bar, footer buttons, controls, bindings, list
		/// header, body layout, and finally the popup overlay.
		/// </summary>
		public RentalDetailPage()
		{	
			TitleName = "客源信息";
			RightIcon = "editClient.png";
			titleThickness = new Thickness(0, 0, 40, 0);

			InitTitleLayout();
			// Lets the view model adjust the title label's margin at run time through TitleMargin.
			labelTitle.SetBinding(Xamarin.Forms.Label.MarginProperty, "TitleMargin");

			// Footer grid. Row 0 is a 1-unit divider line and row 1 is the 49-unit button row.
			// Five columns alternate three equal star cells with two 1-unit divider columns. For
			// example, a width of 361 leaves 359 after the dividers, so each button cell is about
			// 119.7 wide.
			Grid gridButton = new Grid()
			{
				VerticalOptions = LayoutOptions.EndAndExpand,
				RowSpacing = 0,
				ColumnSpacing = 0,
				RowDefinitions = {
					new RowDefinition { Height = new GridLength(1, GridUnitType.Absolute) },
					new RowDefinition { Height = new GridLength(49, GridUnitType.Absolute)}
				},
				ColumnDefinitions = {
					new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
					new ColumnDefinition { Width = new GridLength(1, GridUnitType.Absolute) },
					new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
					new ColumnDefinition { Width = new GridLength(1, GridUnitType.Absolute) },
					new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) }
				}
			};
			// The line spans column 0 through column 4 (right bound 5) in row 0, drawing the
			// divider across the full footer width.
			gridButton.Children.Add(UIFactory.CreateHorLine(), 0, 5, 0, 1);

			// A transparent full-cell overlay. It is added to cell (0,1) after the label, so it
			// sits above the label and catches taps anywhere in the cell, not just on the text.
			var boxline = new BoxView
			{
				BackgroundColor = Color.Transparent,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Fill

			};
			gridButton.Children.Add(UIFactory.CreateHorLabelUpdate("去联系"), 0, 1);

			TapGestureRecognizer NphoneGer = new TapGestureRecognizer();
			// Uses a string path, so the name must match the PhoneCommand property on the view
			// model exactly; a misspelling fails silently at run time.
			NphoneGer.SetBinding(TapGestureRecognizer.CommandProperty, "PhoneCommand");
			boxline.GestureRecognizers.Add(NphoneGer);
			gridButton.Children.Add(boxline, 0, 1);
			gridButton.Children.Add(UIFactory.CreateVertLine(), 1, 1);

			// Unlike the other two buttons, this one attaches its tap recognizer to the
			// horizontally centered StackLayout itself. Only the area around its text responds.
			var followUpButton = new StackLayout
			{
				BackgroundColor = Color.White,
				Orientation = StackOrientation.Horizontal,
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Fill,
				Children = { UIFactory.CreateHorLabelUpdate("写跟进") }
			};
			TapGestureRecognizer followUpGer = new TapGestureRecognizer();
			followUpGer.SetBinding<RentalDetailPageModel>(TapGestureRecognizer.CommandProperty, vm => vm.GoFollowUpComm);
			followUpButton.GestureRecognizers.Add(followUpGer);
			gridButton.Children.Add(followUpButton, 2, 1);
			gridButton.Children.Add(UIFactory.CreateVertLine(), 3, 1);

			// Same overlay pattern as the first button. The StackLayout added to cell (4,1) is
			// centered and narrow, so this transparent box is added afterwards to cover the whole
			// cell and forward taps to TapLookCommand.
			var tapLookOverlay = new BoxView
			{
				VerticalOptions = LayoutOptions.Fill,
				HorizontalOptions = LayoutOptions.Fill,
				BackgroundColor = Color.Transparent
			};
			gridButton.Children.Add(new StackLayout
			{
				BackgroundColor = Color.White,
				Orientation = StackOrientation.Horizontal,
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Fill,
				Children = { UIFactory.CreateHorLabelUpdate("录带看") }
			}, 4, 1);
			var tapLookGer = new TapGestureRecognizer();
			tapLookGer.SetBinding(TapGestureRecognizer.CommandProperty, "TapLookCommand");
			tapLookOverlay.GestureRecognizers.Add(tapLookGer);
			gridButton.Children.Add(tapLookOverlay, 4, 1);

			// Must stay before SetBinding and the header assembly. Both dereference fields that
			// InitControl fills, and running them earlier would throw NullReferenceException.
			InitControl();
			SetBinding();

			// Header content in display order: customer info, the requirement block for the active
			// property type, note, match button, viewing-history bar, then the caption above the
			// follow-up records.
			var contentStackL = new StackLayout
			{
				Spacing = 0,
				Children = {
					_customerGrid,
					new StackLayout
					{
						Spacing = 0,
						Children = { _houseGrid, _shopGrid, _officeGrid }
					},
					_noteGrid,
					_matchGrid,
					LookUpLayout(),
					new StackLayout
					{
						Margin=new Thickness(15,13,0,12),
						Orientation=StackOrientation.Horizontal,
						Children = {
							UIFactory.CreateLabel("跟进记录"),
							new Label(){ Text="(30天内)",FontSize=14,	
								HorizontalTextAlignment = TextAlignment.Center,TextColor=Color.FromHex("#afafaf"),VerticalOptions=LayoutOptions.CenterAndExpand,HorizontalOptions=LayoutOptions.Center },
						}
					}
				}
			};

			// Putting everything into ListView.Header lets a single scroll view host both the
			// detail sections and the record rows.
			_list.Header = contentStackL;

			// This local variable shadows the inherited baseLayout. It wraps the inherited layout
			// first and the list-plus-footer grid second.
			var baseLayout = new StackLayout
			{
				Spacing = 0
			};
			baseLayout.Children.Add(this.baseLayout);



			// Row 0 takes all remaining height for the list. Row 1 sizes to the footer, so the
			// buttons stay pinned at the bottom while the list scrolls.
			Grid saveGrid= new Grid()
			{
				VerticalOptions=LayoutOptions.FillAndExpand,
				RowDefinitions =
				{
					new RowDefinition { Height = new GridLength(1, GridUnitType.Star) },
					new RowDefinition { Height = GridLength.Auto }
				}
			};
			saveGrid.Children.Add(_list, 0, 0);
			saveGrid.Children.Add(gridButton,0,1);
			baseLayout.Children.Add(saveGrid);
			// One binding hides or shows the list and the footer together through PageVisible.
			saveGrid.SetBinding(IsVisibleProperty,"PageVisible");
			PopRootRel = new RelativeLayout();
			// All four constraints pin the body to the parent's origin and size, so it always
			// fills the relative layout.
			PopRootRel.Children.Add(baseLayout,
				Constraint.RelativeToParent((layoutView) => { return 0; }),
				Constraint.RelativeToParent((layoutView) => {return 0;}),
				Constraint.RelativeToParent((layoutView) => { return layoutView.Width; }),
			  Constraint.RelativeToParent((layoutView) =>{return layoutView.Height; })
				);
			// Keeps one popup instance in a field. The popup placed into Content below comes from
			// a second call, so _gryStackL ends up referring to that second instance.
			_popWindowViewLay = GetPopWindowView();
			// Both children use column 0, row 1, so they share one cell. The popup, added second,
			// draws over the page body, and its visibility is driven by ContactVisible.
			Content = new Grid()
			{
				Padding=new Thickness(0,0,0,0),
				RowSpacing = 0,
				ColumnSpacing = 0,
				HorizontalOptions=LayoutOptions.FillAndExpand,
				VerticalOptions=LayoutOptions.FillAndExpand,
				ColumnDefinitions =
				{
					new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) }
				},
				RowDefinitions =
				{
					new RowDefinition { Height = GridLength.Auto }
				},
				Children ={	{PopRootRel,0,1 }	,{GetPopWindowView(),0,1}}
			};
		}

		/// <summary>
		/// Builds the 45-high viewing-history bar, framed by a line above and below. Tapping the
		/// inner row runs LookHistoryCommand on the view model.
		/// </summary>
		protected View LookUpLayout()
		{
			var timesLab = new Label()
			{
				Text = "8 条  ",
				FontSize = FontSizeManager.FONT_TEXT,
				VerticalOptions = LayoutOptions.Center,
				TextColor = UIFactory.COLOR_PRIMARY_FONTSIZE,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				HorizontalTextAlignment = TextAlignment.End,
			};
			var nextImage = UIFactory.CreateNextImage();
			// The literal count text shows only until the ClientRecord binding supplies a value.
			timesLab.SetBinding(Label.TextProperty, "ClientRecord");
			var topStack = new StackLayout
			{
				Padding = new Thickness(15, 3, 15, 3),
				Orientation = StackOrientation.Horizontal,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				Spacing = 0,
				Children =
				{
					UIFactory.CreateLabel("带看记录(30天内)"),
					timesLab,
					nextImage
				}
			};
			var stackL = new StackLayout
			{
				Spacing = 0,
				HeightRequest = 45,
				Children ={
					UIFactory.CreateLine(),
					topStack,
					UIFactory.CreateLine()
				}
			};

			TapGestureRecognizer tapGer = new TapGestureRecognizer();
			// The recognizer sits on topStack, not on the outer stack, so the framing lines do not
			// respond to taps.
			tapGer.SetBinding(TapGestureRecognizer.CommandProperty, "LookHistoryCommand");

			topStack.GestureRecognizers.Add(tapGer);

			return stackL;
		}
		/// <summary>
		/// Mixes typed lambda bindings and string-path bindings, and both resolve against the
		/// current BindingContext. Nested paths such as DetailInfo.RentPrice read from whatever
		/// DetailInfo object the view model holds at binding time or after its change notification.
		/// </summary>
		void SetBinding()
		{

			// The note section appears only when the view model sets NoteVisible.
			_noteGrid.SetBinding(IsVisibleProperty, "NoteVisible");
			_cilentName.SetBinding<RentalDetailPageModel>(Label.TextProperty, vm => vm.DetailInfo.CustomerName);
			_clientLevel.SetBinding<RentalDetailPageModel>(LabelBorder.LabelTextProperty, vm => vm.DetailInfo.strCustomerClass);
			_clientLevel.SetBinding<RentalDetailPageModel>(LabelBorder.TintColorProperty, vm => vm.ClientColor);
			_source.SetBinding<RentalDetailPageModel>(Label.TextProperty, vm => vm.DetailInfo.StrSourceType);
			_statu.SetBinding<RentalDetailPageModel>(Label.TextProperty, vm => vm.DetailInfo.strCustomerStatus);
			_delegateDate.SetBinding<RentalDetailPageModel>(Label.TextProperty, vm => vm.DetailInfo.commissionDate);
			_ciletnType.SetBinding<RentalDetailPageModel>(Label.TextProperty, vm => vm.DetailInfo.strPublicCustomerType);
			// This path uses lower-case customercode and must match the model's member name
			// exactly, since string paths are not checked at compile time.
			_clientCode.SetBinding(Label.TextProperty,"DetailInfo.customercode");
			_clientDemand.SetBinding(Label.TextProperty, "ClientDemand");
			_address.SetBinding<RentalDetailPageModel>(Label.TextProperty, vm => vm.DetailInfo.AddressStr);
			_layout.SetBinding(Label.TextProperty,"DetailInfo.layout");
			// The house, shop and office grids bind to the same DetailInfo fields: RentPrice,
			// ReqArea, strUseType and strPayType. The visibility flags below decide which grid's
			// copy appears.
			_housePrice.SetBinding<RentalDetailPageModel>(Label.TextProperty, vm => vm.DetailInfo.RentPrice);
			_houseArea.SetBinding<RentalDetailPageModel>(Label.TextProperty, vm => vm.DetailInfo.ReqArea);
			_houseDecotion.SetBinding(Label.TextProperty,"DetailInfo.strDecorationLevel");
			_houseToward.SetBinding<RentalDetailPageModel>(Label.TextProperty, vm => vm.DetailInfo.strFaceOrientation);
			_houseUseType.SetBinding<RentalDetailPageModel>(Label.TextProperty, vm => vm.DetailInfo.strUseType);
			_housePayType.SetBinding<RentalDetailPageModel>(Label.TextProperty, vm => vm.DetailInfo.strPayType);
			_shopPayType.SetBinding(Label.TextProperty, "DetailInfo.strPayType");
			_shopPrice.SetBinding(Label.TextProperty, "DetailInfo.RentPrice");
			_shopArea.SetBinding(Label.TextProperty,"DetailInfo.ReqArea");
			_shopUseType.SetBinding(Label.TextProperty,"DetailInfo.strUseType");
			_shopTrade.SetBinding(Label.TextProperty, "DetailInfo.ShopTradeName");
			_officePrice.SetBinding(Label.TextProperty, "DetailInfo.RentPrice");
			_officeArea.SetBinding(Label.TextProperty, "DetailInfo.ReqArea");
			_officeUseType.SetBinding(Label.TextProperty, "DetailInfo.strUseType");
			_officePayType.SetBinding(Label.TextProperty, "DetailInfo.strPayType");
			_note.SetBinding<RentalDetailPageModel>(Label.TextProperty, vm => vm.DetailInfo.Memo);
			// Supplies the follow-up records. Each item is rendered by the DetailListCell template
			// set in InitControl.
			_list.SetBinding(ListView.ItemsSourceProperty, "ListData");
			// The shop and office grids start hidden and the house grid starts visible. These
			// bindings then replace those initial states with the view model's flags.
			_shopGrid.SetBinding(IsVisibleProperty, "ShopVisible");
			_houseGrid.SetBinding(IsVisibleProperty, "HouseVisible");
			_officeGrid.SetBinding(IsVisibleProperty, "OfficeVisible");
		}

		/// <summary>
		/// Creates the list and every section grid, and stores them in fields for SetBinding and
		/// the constructor to use.
		/// </summary>
		void InitControl()
		{
			_list = UIFactory.BuildListView();

			_list.ItemTemplate = new Xamarin.Forms.DataTemplate(typeof(DetailListCell));
			_list.VerticalOptions = LayoutOptions.FillAndExpand;
			// Pull-to-refresh is turned off, yet the refresh command and the refreshing flag are
			// still bound to view model members whose names start with an underscore.
			_list.IsPullToRefreshEnabled = false;

			_list.SetBinding<RentalDetailPageModel>(Xamarin.Forms.ListView.RefreshCommandProperty, vm => vm._listRefreshComm);
			_list.SetBinding<RentalDetailPageModel>(Xamarin.Forms.ListView.IsRefreshingProperty, vm => vm._IslistRefresh);
			// Each builder assigns its own grid fields. All of them must finish before the
			// constructor calls SetBinding.
			CustomeControl();

			HouseControl();

			CreateMatchGrid();

			CreatShopGrid();

			CreateOfficeGrid();

			// GetBlackLab gives both labels the dark text style before they are bound to the owner
			// name and RealtionName.
			_ownerNameLab = GetBlackLab();
			_ownerTelLab = GetBlackLab();
			_ownerNameLab.SetBinding(Label.TextProperty, "OwnerName");
			_ownerTelLab.SetBinding(Label.TextProperty, "RealtionName");
			// A 44x44 phone image aligned to the bottom-right of its slot. Tapping it runs
			// OwnerPhoneCommand.
			_ownerPhoneImgV = new Image()
			{
				WidthRequest = 44,
				HeightRequest = 44,
				HorizontalOptions = LayoutOptions.End,
				VerticalOptions = LayoutOptions.End,
				Source = "phone.png"

			};
			TapGestureRecognizer ownerPhoneGer = new TapGestureRecognizer();
			ownerPhoneGer.SetBinding(TapGestureRecognizer.CommandProperty, "OwnerPhoneCommand");
			_ownerPhoneImgV.GestureRecognizers.Add(ownerPhoneGer);
			_relationshipLab = new Label()
			{
				TextColor = Color.FromHex("#333333"),
				FontSize = FontSizeManager.FONT_TEXT
			};
			_remarkLab = new Label()
			{
				FontSize = FontSizeManager.FONT_TEXT,
				TextColor = Color.FromHex("#afafaf"),
				HorizontalTextAlignment = TextAlignment.Start
			};

		}
		/// <summary>
		/// Forwards the right-icon click to the view model's edit action. If no
		/// RentalDetailPageModel is bound, it does nothing.
		/// </summary>
		public override void OnRightIconClick(object obj, EventArgs args)
		{
			if (ViewModel != null)
			{
				ViewModel.GoEditCommandFunc();
			}
		}
		/// <summary>
		/// Office requirement grid, hidden at first. Its columns are a 15-unit left inset, an auto
		/// column, a star column and a 15-unit right inset. Three auto rows are defined; price/area
		/// fill row 0 and use/payment fill row 1.
		/// </summary>
		void CreateOfficeGrid()
		{
			_officeGrid = new Grid()
			{
				IsVisible = false,
				RowSpacing = 10,
				Margin = new Thickness(0, 10, 0, 0),
				ColumnDefinitions =
						{
							new ColumnDefinition { Width = new GridLength(15, GridUnitType.Absolute) },
							new ColumnDefinition { Width = GridLength.Auto },
							new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star)  },
							new ColumnDefinition { Width = new GridLength(15, GridUnitType.Absolute) }
						}
			};
			for (int i = 0; i < 3; i++)
			{
				_officeGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			}
			_officePrice = new Label()
			{
				FontSize = FontSizeManager.FONT_TITLE,
				VerticalOptions = LayoutOptions.Center,
				TextColor = UIFactory.COLOR_BLACK_FONTSIZE
			};
			_officeArea = new Label()
			{

				FontSize = FontSizeManager.FONT_TITLE,
				VerticalOptions = LayoutOptions.Center,
				TextColor = UIFactory.COLOR_BLACK_FONTSIZE
			};
			_officeGrid.Children.Add(new StackLayout
			{
				Spacing = 0,
				Orientation = StackOrientation.Horizontal,
				Children =
						{
							UIFactory.CreateLabel("租价:"),
							_officePrice
						}
			}, 1, 0);
			// EndAndExpand pushes the area pair to the right edge of the star column.
			_officeGrid.Children.Add(new StackLayout
			{
				Spacing = 0,
				Orientation = StackOrientation.Horizontal,
				HorizontalOptions = LayoutOptions.EndAndExpand,
				Children =
						{
							UIFactory.CreateLabel("面积:") ,
							_officeArea
						}
			}, 2, 0);
			// Unlike its neighbours, this label sets no FontSize, so it takes the platform default
			// size.
			_officeUseType = new Label
			{
				VerticalOptions = LayoutOptions.Center,
				TextColor = UIFactory.COLOR_BLACK_FONTSIZE
			};
			_officePayType = new Label()
			{
				FontSize = FontSizeManager.FONT_TITLE,
				VerticalOptions = LayoutOptions.Center,
				TextColor = UIFactory.COLOR_BLACK_FONTSIZE
			};
			_officeGrid.Children.Add(new StackLayout
			{
				Spacing = 0,
				Orientation = StackOrientation.Horizontal,
				Children =
						{
							UIFactory.CreateLabel("用途:"),
							_officeUseType
						}
			}, 1, 1);
			_officeGrid.Children.Add(new StackLayout
			{
				Spacing = 0,
				Orientation = StackOrientation.Horizontal,
				HorizontalOptions = LayoutOptions.EndAndExpand,
				Children =
						{
							UIFactory.CreateLabel("付款方式:") ,
							_officePayType
						}
			}, 2, 1);
		}

		/// <summary>
		/// Shop requirement grid, hidden at first, with the same column layout as the office grid.
		/// The literal Text values show only until SetBinding's bindings deliver values. Row 2
		/// holds the trade field.
		/// </summary>
		void CreatShopGrid()
		{
			_shopGrid = new Grid()
			{
				IsVisible = false,
				Margin = new Thickness(0, 10, 0, 0),
				RowSpacing = 10,
				ColumnDefinitions =
						{
							new ColumnDefinition { Width = new GridLength(15, GridUnitType.Absolute) },
							new ColumnDefinition { Width = GridLength.Auto },
							new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star)  },
							new ColumnDefinition { Width = new GridLength(15, GridUnitType.Absolute) }
						}
			};
			for (int i = 0; i < 3; i++)
			{
				_shopGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			}
			_shopPrice = new Label()
			{
				Text = "700-900万",
				FontSize = FontSizeManager.FONT_TITLE,
				VerticalOptions = LayoutOptions.Center,
				TextColor = UIFactory.COLOR_BLACK_FONTSIZE
			};
			_shopArea = new Label()
			{
				Text = "200-300㎡",
				FontSize = FontSizeManager.FONT_TITLE,
				VerticalOptions = LayoutOptions.Center,
				TextColor = UIFactory.COLOR_BLACK_FONTSIZE
			};
			_shopGrid.Children.Add(new StackLayout
			{
				Spacing = 0,
				Orientation = StackOrientation.Horizontal,
				Children =
						{
							UIFactory.CreateLabel("租金:"),
							_shopPrice
						}
			}, 1, 0);
			_shopGrid.Children.Add(new StackLayout
			{
				Orientation = StackOrientation.Horizontal,
				HorizontalOptions = LayoutOptions.EndAndExpand,
				Spacing = 0,
				Children =
						{
							UIFactory.CreateLabel("面积:") ,
							_shopArea
						}
			}, 2, 0);
			_shopUseType = new Label()
			{
				Text = "自助",
				FontSize = FontSizeManager.FONT_TITLE,
				VerticalOptions = LayoutOptions.Center,
				TextColor = UIFactory.COLOR_BLACK_FONTSIZE
			};
			_shopPayType = new Label()
			{
				Text = "全款",
				FontSize = FontSizeManager.FONT_TITLE,
				VerticalOptions = LayoutOptions.Center,
				TextColor = UIFactory.COLOR_BLACK_FONTSIZE
			};
			_shopGrid.Children.Add(new StackLayout
			{
				Spacing = 0,
				Orientation = StackOrientation.Horizontal,
				Children =
						{
							UIFactory.CreateLabel("用途:"),
							_shopUseType
						}
			}, 1, 1);
			_shopGrid.Children.Add(new StackLayout
			{
				Spacing = 0,
				Orientation = StackOrientation.Horizontal,
				HorizontalOptions = LayoutOptions.EndAndExpand,
				Children =
						{
							UIFactory.CreateLabel("付款方式:") ,
							_shopPayType
						}
			}, 2, 1);
			_shopTrade = new Label()
			{
				Text = "餐饮美食",
				FontSize = FontSizeManager.FONT_TITLE,
				VerticalOptions = LayoutOptions.Center,
				TextColor = UIFactory.COLOR_BLACK_FONTSIZE
			};
			// The trade pair occupies column 1 of row 2. Column 2 in that row stays empty.
			_shopGrid.Children.Add(new StackLayout
			{
				Spacing = 0,
				Orientation = StackOrientation.Horizontal,
				Children =
						{
							UIFactory.CreateLabel("行业:"),
							_shopTrade
						}
			}, 1, 2);


		}
		/// <summary>
		/// One 37-high row holding a full-width orange label. The label's 15-unit margins add to
		/// the grid's 15-unit margins, giving a 30-unit inset on each side. Tapping it runs
		/// GoLeaseHouseListComm.
		/// </summary>
		void CreateMatchGrid()
		{
			_matchGrid = new Grid()
			{
				Margin = new Thickness(15, 20, 15, 20),
				ColumnDefinitions =
						{
							new ColumnDefinition {Width= new GridLength(1,GridUnitType.Star)}
						},
				RowDefinitions = { new RowDefinition { Height = new GridLength(37, GridUnitType.Absolute) } }
			};
			var matchLab = new Label()
			{
				Margin = new Thickness(15, 0, 15, 0),
				Text = "匹配出租房",
				TextColor = Color.White,
				BackgroundColor = Color.FromHex("#ffa509"),
				HorizontalTextAlignment = TextAlignment.Center,
				VerticalTextAlignment = TextAlignment.Center,
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand,
			};
			TapGestureRecognizer matchGer = new TapGestureRecognizer();
			matchGer.SetBinding<RentalDetailPageModel>(TapGestureRecognizer.CommandProperty, vm => vm.GoLeaseHouseListComm);
			matchLab.GestureRecognizers.Add(matchGer);
			_matchGrid.Children.Add(matchLab, 0, 0);
		}
		/// <summary>
		/// House requirement grid with four auto rows. Here the star column is column 1 and column
		/// 2 is auto, so the right-hand pairs take only the width they need. Row 0 holds the layout
		/// field across both columns; rows 1 to 3 hold rent/area, decoration/orientation and
		/// use/payment.
		/// </summary>
		void HouseControl()
		{
			_houseGrid = new Grid()
			{
				Margin = new Thickness(0, 10, 0, 0),
				RowSpacing = 10,
				ColumnDefinitions =
						{
							new ColumnDefinition { Width = new GridLength(15, GridUnitType.Absolute) },
							new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star)  },
							new ColumnDefinition { Width = GridLength.Auto },
							new ColumnDefinition { Width = new GridLength(15, GridUnitType.Absolute) }
						}
			};
			for (int i = 0; i < 4; i++)
			{
				_houseGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			}
			_layout = new Label()
			{
				Margin = new Thickness(5, 0, 0, 0),
				FontSize = FontSizeManager.FONT_TITLE,
				VerticalOptions = LayoutOptions.Center,
				TextColor = UIFactory.COLOR_BLACK_FONTSIZE
			};
			var stack = new StackLayout
			{
				Spacing = 0,
				Orientation = StackOrientation.Horizontal,
				HorizontalOptions = LayoutOptions.StartAndExpand,
				Children =
						{
							UIFactory.CreateLabel("户型:"),
							_layout
						}
			};
			// The attached Grid properties are set before Add so the stack spans columns 1 and 2
			// of row 0. A single pair then gets the full inner width.
			Grid.SetColumn(stack, 1);
			Grid.SetRow(stack, 0);
			Grid.SetColumnSpan(stack, 2);
			this._houseGrid.Children.Add(stack);
			_housePrice = new Label()
			{
				FontSize = FontSizeManager.FONT_TITLE,
				VerticalOptions = LayoutOptions.Center,
				TextColor = UIFactory.COLOR_BLACK_FONTSIZE
			};
			_houseArea = new Label()
			{
				FontSize = FontSizeManager.FONT_TITLE,
				VerticalOptions = LayoutOptions.Center,
				TextColor = UIFactory.COLOR_BLACK_FONTSIZE
			};
			_houseGrid.Children.Add(new StackLayout
			{
				Spacing = 0,
				Orientation = StackOrientation.Horizontal,
				Children =
						{
							UIFactory.CreateLabel("租金:"),
							_housePrice
						}
			}, 1, 1);

			_houseGrid.Children.Add(new StackLayout
			{
				Spacing = 0,
				HorizontalOptions = LayoutOptions.StartAndExpand,
				Orientation = StackOrientation.Horizontal,
				Children =
						{
							UIFactory.CreateLabel("面积:") ,
							_houseArea
						}
			}, 2, 1);
			_houseDecotion = new Label()
			{
				FontSize = FontSizeManager.FONT_TITLE,
				VerticalOptions = LayoutOptions.Center,
				TextColor = UIFactory.COLOR_BLACK_FONTSIZE
			};
			_houseToward = new Label()
			{
				FontSize = FontSizeManager.FONT_TITLE,
				VerticalOptions = LayoutOptions.Center,
				TextColor = UIFactory.COLOR_BLACK_FONTSIZE
			};
			_houseGrid.Children.Add(new StackLayout
			{
				Spacing = 0,
				Orientation = StackOrientation.Horizontal,
				Children =
						{
							UIFactory.CreateLabel("装修:"),
							_houseDecotion
						}
			}, 1, 2);
			_houseGrid.Children.Add(new StackLayout
			{
				Spacing = 0,
				HorizontalOptions = LayoutOptions.StartAndExpand,
				Orientation = StackOrientation.Horizontal,
				Children =
						{
							UIFactory.CreateLabel("朝向:") ,
							_houseToward
						}
			}, 2, 2);
			_houseUseType = new Label()
			{
				FontSize = FontSizeManager.FONT_TITLE,
				VerticalOptions = LayoutOptions.Center,
				TextColor = UIFactory.COLOR_BLACK_FONTSIZE
			};
			_housePayType = new Label
			{
				FontSize = FontSizeManager.FONT_TITLE,
				VerticalOptions = LayoutOptions.Center,
				TextColor = UIFactory.COLOR_BLACK_FONTSIZE
			};
			_houseGrid.Children.Add(new StackLayout
			{
				Spacing = 0,
				Orientation = StackOrientation.Horizontal,
				Children =
						{
							UIFactory.CreateLabel("用途:"),
							_houseUseType
						}
			}, 1, 3);
			_houseGrid.Children.Add(new StackLayout
			{
				HorizontalOptions = LayoutOptions.StartAndExpand,
				Spacing = 0,
				Orientation = StackOrientation.Horizontal,
				Children =
						{
							UIFactory.CreateLabel("付款方式:"),
							_housePayType
						}
			}, 2, 3);
		}

		/// <summary>
		/// Customer grid with seven auto rows. Rows 0 to 2 hold paired fields. Row 3 is left empty.
		/// Row 4 holds a full-width divider, row 5 the client demand and row 6 the area block. The
		/// method also builds the separate note grid that the constructor adds later.
		/// </summary>
		void CustomeControl() {
			_customerGrid = new Grid()
			{
				Margin = new Thickness(0, 13, 0, 0),
				RowSpacing = 10,
				ColumnDefinitions =
						{
							new ColumnDefinition { Width = new GridLength(15, GridUnitType.Absolute) },
							new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star)  },
							new ColumnDefinition { Width = GridLength.Auto },
							new ColumnDefinition { Width = new GridLength(15, GridUnitType.Absolute) }
						}
			};
			for (int i = 0; i < 7; i++)
			{
				_customerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			}
			_cilentName = new Label()
			{
				Text = "李女士",
				FontSize = FontSizeManager.FONT_TITLE,
				VerticalOptions = LayoutOptions.Center,
				TextColor = UIFactory.COLOR_BLACK_FONTSIZE,
				Margin = new Thickness(0, 0, 5, 0)
			};

			_clientLevel = new LabelBorder()
			{
				VerticalOptions = LayoutOptions.Center,
				TextColor = UIFactory.COLOR_PRIMARY_FONTSIZE
			};
			_source = new Label()
			{
				FontSize = FontSizeManager.FONT_TITLE,
				VerticalOptions = LayoutOptions.Center,
				TextColor = UIFactory.COLOR_BLACK_FONTSIZE
			};
			_statu = new Label()
			{
				FontSize = FontSizeManager.FONT_TITLE,
				VerticalOptions = LayoutOptions.Center,
				TextColor = UIFactory.COLOR_BLACK_FONTSIZE
			};
			// Name and level badge sit side by side in cell (1,0). The name's 5-unit right margin
			// separates them.
			_customerGrid.Children.Add(
				new StackLayout
				{
					Orientation = StackOrientation.Horizontal,
					Spacing = 0,
					Children = { _cilentName, _clientLevel }
				}, 1, 0);


			_clientCode = new Label()
			{
				FontSize = FontSizeManager.FONT_TITLE,
				VerticalOptions = LayoutOptions.Center,
				TextColor = UIFactory.COLOR_BLACK_FONTSIZE
			};
			_customerGrid.Children.Add(
				new StackLayout
				{
					Orientation = StackOrientation.Horizontal,
					Spacing = 0,
					Children = { UIFactory.CreateLabel("编号:"), _clientCode }
				}, 2, 0);
			_customerGrid.Children.Add(
				new StackLayout
				{
					Orientation = StackOrientation.Horizontal,
					Spacing = 0,
					Children = { UIFactory.CreateLabel("来源:"), _source }
				}, 2, 1);
			_customerGrid.Children.Add(
				new StackLayout
				{
					Orientation = StackOrientation.Horizontal,
					HorizontalOptions = LayoutOptions.StartAndExpand,
					Spacing = 0,
					Children = { UIFactory.CreateLabel("状态:"), _statu }
				}, 1, 1);

			_delegateDate = new Label()
			{
				FontSize = FontSizeManager.FONT_TITLE,
				VerticalOptions = LayoutOptions.Center,
				TextColor = UIFactory.COLOR_BLACK_FONTSIZE
			};
			_ciletnType = new Label()
			{
				FontSize = FontSizeManager.FONT_TITLE,
				VerticalOptions = LayoutOptions.Center,
				TextColor = UIFactory.COLOR_BLACK_FONTSIZE
			};
			_customerGrid.Children.Add(
				new StackLayout
				{
					Orientation = StackOrientation.Horizontal,
					Spacing = 0,
					Children = { UIFactory.CreateLabel("委托日期:"), _delegateDate }
				}, 2, 2);
			_customerGrid.Children.Add(
				new StackLayout
				{
					Orientation = StackOrientation.Horizontal,
					HorizontalOptions = LayoutOptions.StartAndExpand,
					Spacing = 0,
					Children = { UIFactory.CreateLabel("公客类型:"), _ciletnType }
				}, 1, 2);


			// Arguments are left 0, right 4, top 4, bottom 5. The divider covers all four columns,
			// including both 15-unit insets, in row 4.
			_customerGrid.Children.Add(UIFactory.CreateHorLine(), 0, 4, 4, 5);
			// The 16-unit left margin offsets the demand value from its caption. It uses the
			// primary colour rather than black.
			_clientDemand = new Label()
			{
				Margin = new Thickness(16, 0, 0, 0),
				FontSize = FontSizeManager.FONT_TITLE,
				VerticalOptions = LayoutOptions.Center,
				TextColor = UIFactory.COLOR_PRIMARY_FONTSIZE
			};
			_customerGrid.Children.Add(
				new StackLayout
				{
					Orientation = StackOrientation.Horizontal,
					HorizontalOptions = LayoutOptions.StartAndExpand,
					Spacing = 0,
					Children = { UIFactory.CreateLabel("客户需求:"), _clientDemand }
				}, 1, 5);

			_address = new Label()
			{
				Margin = new Thickness(5, 0, 0, 0),
				FontSize = FontSizeManager.FONT_TITLE,
				VerticalOptions = LayoutOptions.Center,
				TextColor = UIFactory.COLOR_BLACK_FONTSIZE
			};
			var areaTitle = new Label()
			{
				Text = "片区:",
				FontSize = FontSizeManager.FONT_TITLE,
				TextColor = Color.FromHex("#333333"),
				VerticalOptions = LayoutOptions.StartAndExpand,
			};
			// A nested grid with an auto caption column and a star value column. A long address
			// then wraps inside the remaining width instead of pushing past the screen.
			var areaGrid = new Grid()
			{
				ColumnSpacing = 0,
				RowDefinitions =
						{
							new RowDefinition { Height = GridLength.Auto }
						},
				ColumnDefinitions =
						{
							new ColumnDefinition { Width = GridLength.Auto },
							new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star)  }
						}
			};
			// The caption uses StartAndExpand vertically, so it stays on the first line when the
			// address wraps to several lines.
			areaGrid.Children.Add(areaTitle, 0, 0);
			areaGrid.Children.Add(_address, 1, 0);

			// Attached properties place the area block in row 6, spanning columns 1 and 2. That
			// gives it the full width between the insets.
			Grid.SetColumn(areaGrid, 1);
			Grid.SetRow(areaGrid, 6);
			Grid.SetColumnSpan(areaGrid, 2);
			_customerGrid.Children.Add(areaGrid);

			_note = new Label()
			{
				FontSize = FontSizeManager.FONT_TITLE,
				VerticalOptions = LayoutOptions.Center,
				TextColor = UIFactory.COLOR_BLACK_FONTSIZE,
				Margin = new Thickness(0, 0, 15, 0)
			};
			// Note grid with the same inset columns. The caption is auto-sized and the note text
			// takes the star column. Zero column spacing plus the caption's 6-unit margin control
			// the gap.
			_noteGrid = new Grid()
			{
				Margin = new Thickness(0, 10, 0, 10),
				ColumnSpacing = 0,
				ColumnDefinitions =
						{
							new ColumnDefinition { Width = new GridLength(15, GridUnitType.Absolute) },
							new ColumnDefinition { Width = GridLength.Auto },
							new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
							new ColumnDefinition { Width = new GridLength(15, GridUnitType.Absolute) }
						},
				RowDefinitions = { new RowDefinition { Height = GridLength.Auto } },
			};
			var noteStr = UIFactory.CreateLabel("备注:");
			noteStr.Margin = new Thickness(6, 0, 0, 0);
			// Top alignment keeps the caption level with the note's first line when the note
			// wraps.
			noteStr.VerticalOptions = LayoutOptions.Start;
			this._noteGrid.Children.Add(noteStr, 1, 0);
			this._noteGrid.Children.Add(_note, 2, 0);

		}
		/// <summary>
		/// Removes this page's subscription to "IsEdit" messages whose sender type is string, each
		/// time the page disappears.
		/// </summary>
		protected override void OnDisappearing()
		{
			MessagingCenter.Unsubscribe<string>(this, "IsEdit");
		}
		/// <summary>
		/// Opens the contacts popup by setting ContactVisible, which the popup's IsVisible binding
		/// follows. Like the next handler, it assumes ViewModel is not null.
		/// </summary>
		void ReportGesture_Tapped(object sender, EventArgs e)
		{
			ViewModel.ContactVisible = true;
		}

		/// <summary>
		/// Tapping the dimmed area closes the popup first, then asks the view model whether a
		/// follow-up is needed.
		/// </summary>
		void PopViewGer_Tapped(object sender, EventArgs e)
		{
			ViewModel.ContactVisible = false;
			ViewModel.CheckNeedFollowUp();
		}

		/// <summary>
		/// Builds the contacts popup: a 60%-opaque black area that fills the free space above a
		/// grey panel holding the contacts list. The 49-unit bottom margin equals the footer's
		/// button-row height, which leaves the buttons uncovered.
		/// </summary>
		private StackLayout GetPopWindowView()
		{
			this._gryStackL = new StackLayout()
			{
				BackgroundColor = Color.FromRgba(0, 0, 0, 0.6),
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand
			};
			var _popViewGer = new TapGestureRecognizer();
			// The handler is attached in code rather than through a command binding, so closing
			// the popup runs PopViewGer_Tapped directly on this page.
			_popViewGer.Tapped += PopViewGer_Tapped;

			this._gryStackL.GestureRecognizers.Add(_popViewGer);

			var listView = UIFactory.BuildListView();
			listView.Margin = new Thickness(0, 0, 0, 0);
			listView.BackgroundColor = Color.FromHex("#eeeeee");
			listView.IsPullToRefreshEnabled = false;

			// Each contact row uses the Client_RentalOtherContactsCell template, with items taken
			// from ContactsList.
			listView.ItemTemplate = new Xamarin.Forms.DataTemplate(typeof(Client_RentalOtherContactsCell));

			listView.SetBinding(Xamarin.Forms.ListView.ItemsSourceProperty, "ContactsList");
			// Both the list and its panel bind HeightRequest to RentalHeight, so the view model
			// sets how tall the bottom panel appears.
			listView.SetBinding(Xamarin.Forms.ListView.HeightRequestProperty, "RentalHeight");



			var whiteBgStack = new StackLayout
			{
				Padding = new Thickness(15, 15, 15, 10),
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.End,
				BackgroundColor = Color.FromHex("#eeeeee"),
				Spacing = 0,
				Children = {
						listView
						}
			};
			whiteBgStack.SetBinding(StackLayout.HeightRequestProperty, "RentalHeight");
			var popViewStack = new StackLayout
			{
				Spacing = 0,
				Margin = new Thickness(0, 0, 0,49),
				Children = { this._gryStackL, whiteBgStack }
			};
			// A single flag shows or hides the dim layer and the panel together.
			popViewStack.SetBinding(StackLayout.IsVisibleProperty, "ContactVisible");
			return popViewStack;
		}
		/// <summary>
		/// Helper for secondary grey labels with the text-size font and start alignment.
		/// </summary>
		private Label GetGryLab(string textStr)
		{
			var cateLab = new Label()
			{
				Text = textStr,
				TextColor = Color.FromHex("#afafaf"),
				FontSize = FontSizeManager.FONT_TEXT,
				HorizontalTextAlignment = TextAlignment.Start
			};
			return cateLab;
		}
		/// <summary>
		/// Helper for dark text labels with no initial text. InitControl uses it for the owner name
		/// and relation labels before binding them.
		/// </summary>
		private Label GetBlackLab()
		{
			var cateLab = new Label()
			{
				FontSize = FontSizeManager.FONT_TEXT,
				TextColor = Color.FromHex("#333333"),
				HorizontalTextAlignment = TextAlignment.Start
			};
			return cateLab;
		}
	}
}
