/*
 * Builds a client detail screen entirely in code. A scrolling list has a header that stacks
 * customer, requirement (house, shop or office), note, match-button and viewing-record sections,
 * and follow-up rows below it. A fixed three-button bar sits at the bottom, and a dimmed contact
 * popup is layered over the page. The constructor must call InitControl before SetBinding, because
 * SetBinding attaches bindings to the fields that InitControl creates. Every label, visibility
 * flag and tap command is bound by path to the page's BindingContext, read back through ViewModel,
 * so the page holds no record data of its own. An "IsEdit" message shows or hides the edit icon.
 */
using System;
using Xamarin.Forms;
using FenviVex.Common;
using FenviVex.Control;
using FenviVex.Control.ClientSource;

namespace FenviVex.Pages.ClientSource
{
    /// <summary>
    /// All layout is built once in the constructor. Apart from ContactVisible, which the popup
    /// handlers set, the page affects view-model state only through bound commands and
    /// GoEditCommandFunc.
    /// </summary>
    public class BuyDetailPage : BaseContentPage
    {       
        public FenviVex.PageModels.ClientSource.BuyDetailPageModel ViewModel
        {
            // The `as` cast yields null when no BindingContext is set or it is of another type, so
            // callers such as OnRightIconClick must check for null.
            get { return base.BindingContext as FenviVex.PageModels.ClientSource.BuyDetailPageModel; }
        }
        public BuyDetailPage()
        {

            // These base-class settings are assigned before InitTitleLayout is called, so they are
            // already in place when it runs.
            TitleName = "客源信息";
            titleThickness = new Thickness(0, 0, 40, 0);
            RightIcon = "editClient.png";
            InitTitleLayout();
            // Bound after InitTitleLayout, so the title label's margin follows the view model's
            // TitleMargin value.
            labelTitle.SetBinding(View.MarginProperty, "TitleMargin");
            // Bottom bar: row 0 (auto) holds the top divider and row 1 is 49 high. The five
            // columns are three equal star-sized button cells (0, 2, 4) separated by 1-wide
            // columns (1, 3) that hold the vertical dividers.
            Grid list_bott_grid = new Grid
            {
                ColumnSpacing = 0,
                RowSpacing = 0,
                RowDefinitions =
                {
                    new RowDefinition{ Height=GridLength.Auto},
                    new RowDefinition{ Height=49}
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition{ Width=new GridLength(1,GridUnitType.Star)},
                    new ColumnDefinition{ Width=1},
                    new ColumnDefinition{ Width=new GridLength(1,GridUnitType.Star)},
                    new ColumnDefinition{ Width=1},
                    new ColumnDefinition{ Width=new GridLength(1,GridUnitType.Star)}
                }
            };
            // The span overload takes exclusive right and bottom edges, so (0, 5, 0, 1) covers
            // columns 0 through 4 in row 0 only.
            list_bott_grid.Children.Add(UIFactory.CreateHorLine(), 0, 5, 0, 1);
            // This is a transparent box that is added to the same cell as the button label. It
            // fills the whole cell and catches taps anywhere in it, not just on the text.
            var phoneBoxView = new BoxView
            {
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Fill
            };
            list_bott_grid.Children.Add(UIFactory.CreateHorLabelUpdate("去联系"), 0, 1);
            // It is added after the label, so it is drawn above the label and receives the taps
            // first.
            list_bott_grid.Children.Add(phoneBoxView, 0, 1);
            var phoneNum_taped = new TapGestureRecognizer();
            // The command is resolved by name on the BindingContext, so tapping does nothing until
            // the view model exposes PhoneCommand.
            phoneNum_taped.SetBinding(TapGestureRecognizer.CommandProperty, "PhoneCommand");
            phoneBoxView.GestureRecognizers.Add(phoneNum_taped);
            list_bott_grid.Children.Add(UIFactory.CreateVertLine(), 1, 1);

            // Unlike columns 0 and 4, the recognizer for this cell sits on the stack itself.
            // Because the stack is CenterAndExpand, only the stack's own area is tappable.
            var lookStack = new StackLayout
            {
                BackgroundColor = Color.White,
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.Fill,
                Children = { UIFactory.CreateHorLabelUpdate("写跟进") }
            };
            var lookStack_tapped = new TapGestureRecognizer();
            lookStack_tapped.SetBinding(TapGestureRecognizer.CommandProperty, "GoFollowUpComm");
            lookStack.GestureRecognizers.Add(lookStack_tapped);
            list_bott_grid.Children.Add(lookStack, 2, 1);
            list_bott_grid.Children.Add(UIFactory.CreateVertLine(), 3, 1);
            var LookTapped = new TapGestureRecognizer();
            LookTapped.SetBinding(TapGestureRecognizer.CommandProperty, "TapLookCommand");
            // This box uses the same overlay approach as column 0. It is added after the label
            // stack in column 4 so that it lies on top.
            var LookBoxView = new BoxView
            {
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.Fill,
                BackgroundColor = Color.Transparent
            };

            LookBoxView.GestureRecognizers.Add(LookTapped);

            list_bott_grid.Children.Add(new StackLayout
                {
                    BackgroundColor = Color.White,
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Fill,
                    Children = { UIFactory.CreateHorLabelUpdate("录带看") }
                }, 4, 1);
            list_bott_grid.Children.Add(LookBoxView, 4, 1);
            // Order matters: InitControl creates every grid and label field, SetBinding binds
            // those fields, and mainStack below reads them. Swapping these calls would hit null
            // fields.
            InitControl();
            SetBinding();
            
            // The header sections stack in a fixed order. The house, shop and office grids share
            // one inner zero-spacing stack, so whichever one its visibility flag shows occupies
            // the same position.
            var mainStack = new StackLayout
            {
                Spacing = 0,
                Children = {
                    _customerGrid,
                    new StackLayout
                    {
                        Spacing=0,
                        Children={_houseGrid,_shopGrid,_officeGrid}
                    },
                   _noteGrid,
                   _matchGrid ,
                    LookUpLayout (),
                    new StackLayout
                    {
                        Spacing=0,
                        Margin=new Thickness(15,13,0,12),
                        Orientation=StackOrientation.Horizontal,
                        Children={
                            UIFactory.CreateLabel("跟进记录"),
                            new Label
                            {
                                Text="(30天内)",
                                FontSize=14,
                                VerticalOptions=LayoutOptions.CenterAndExpand,
                                HorizontalTextAlignment=TextAlignment.Center,
                                HorizontalOptions=LayoutOptions.Center,
                                TextColor=Color.FromHex("#afafaf")
                            }
                        }
                    }
                }
            };
            // Placing the detail sections in the list header makes them scroll together with the
            // follow-up rows instead of staying fixed.
            _list.Header = mainStack;
            // The base layout comes first. Below it, the list takes the star row, so it gets all
            // leftover height, and the button bar takes the auto row pinned at the bottom.
            var Frame = new StackLayout
            {
                Spacing = 0,
                Children = {
                    baseLayout,
                    (_list_bottom = new Grid
                    {
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        RowDefinitions =
                        {
                            new RowDefinition{ Height = new GridLength (1, GridUnitType.Star)},
                            new RowDefinition{ Height = GridLength.Auto}
                        },
                        Children =
                        {
                            {_list,0,0},
                            {list_bott_grid,0,1}
                        }
                    })
                }
            };
            // PageVisible hides the list and the bottom bar together, leaving only the base layout
            // visible.
            _list_bottom.SetBinding(VisualElement.IsVisibleProperty, "PageVisible");
            
            // The relative layout pins the frame at origin (0, 0) and sizes it to the parent's
            // full width and height.
            PopRootRel = new RelativeLayout();
            PopRootRel.Children.Add(Frame,
                  Constraint.RelativeToParent((layoutView) => { return 0; }),
                  Constraint.RelativeToParent((layoutView) => { return 0; }),
                  Constraint.RelativeToParent((layoutView) => { return layoutView.Width; }),
                  Constraint.RelativeToParent((layoutView) => { return layoutView.Height; })
            );
            _popWindowViewLay = GetPopWindowView();
            // The page content and the popup are both placed in column 0, row 1 of this grid.
            // Because the popup is added second, it is drawn over the page whenever ContactVisible
            // makes it visible.
            this.Content = new Grid
            {RowSpacing=0,
                ColumnSpacing=0,
                Padding=new Thickness(0,0,0,0),
				HorizontalOptions=LayoutOptions.FillAndExpand,
				VerticalOptions=LayoutOptions.FillAndExpand,
                ColumnDefinitions = 
                {
                            new ColumnDefinition{ Width = new GridLength (1, GridUnitType.Star)},
                            },

                RowDefinitions =
                {
                            new RowDefinition{ Height = GridLength.Auto},
                            },
                Children = { { PopRootRel, 0, 1 } ,{GetPopWindowView (),0,1} }
            };

            // The sender type is string, so the callback receives the string sent as the sender
            // and passes it to SetEdit.
            MessagingCenter.Subscribe<string>(this, "IsEdit", o => SetEdit(o));
        }

        /// <summary>
        /// These are the section grids created by CustomeControl, HouseControl, CreatShopGrid and
        /// CreateOfficeGrid, and they are composed into the list header in the constructor.
        /// </summary>
        private Grid _customerGrid,_houseGrid,_shopGrid,_officeGrid;
		private RelativeLayout _popRootRel;
		private RelativeLayout PopRootRel
		{
			get { return _popRootRel; }
			set
			{
				// Returning early on an equal value avoids raising a property-changed notification
				// when nothing changed.
				if (object.Equals(_popRootRel, value))
				{
					return;
				}
				_popRootRel = value;
				OnPropertyChanged("PopRootRel");
			}
		}
        private Grid _noteGrid;
        private Grid _matchGrid;
        private Grid _list_bottom;
        private ListView _list;

        /// <summary>
        /// Only the exact string "1" shows the edit icon. Any other value, including null or "0",
        /// hides it.
        /// </summary>
        void SetEdit(string obj) 
        {
            if (obj == "1")
            {
                RightIcon_Visible = true;
            }
            else 
            {                
                RightIcon_Visible = false;
            }
        }
        /// <summary>
        /// Paths under DetailInfo read from a nested object on the view model. The house, shop and
        /// office labels bind to the same SalePrice, ReqArea, strUseType and strPayType paths, so
        /// whichever requirement grid is visible shows the same values.
        /// </summary>
        void SetBinding()
        {
            _clientDemand.SetBinding(Label.TextProperty, "ClientDemand");
         _cilentName.SetBinding(Label.TextProperty, "DetailInfo.CustomerName");
         _source.SetBinding(Label.TextProperty, "DetailInfo.StrSourceType");
         _statu.SetBinding(Label.TextProperty, "DetailInfo.strCustomerStatus");
         _delegateDate.SetBinding(Label.TextProperty, "DetailInfo.commissionDate");
         _clientType.SetBinding(Label.TextProperty, "DetailInfo.strPublicCustomerType");
         _address.SetBinding(Label.TextProperty, "DetailInfo.AddressStr");
         // The level badge takes its text from the record and its tint from a separate ClientColor
         // property, so both have to be supplied to render it fully.
         _clientLevel.SetBinding(LabelBorder.LabelTextProperty, "DetailInfo.strCustomerClass");
         _clientLevel.SetBinding(LabelBorder.TintColorProperty, "ClientColor");

         _layout.SetBinding(Label.TextProperty, "DetailInfo.layout");
         _houseArea.SetBinding(Label.TextProperty, "DetailInfo.ReqArea");
         _houseToward.SetBinding(Label.TextProperty, "DetailInfo.strFaceOrientation");
         _houseUseType.SetBinding(Label.TextProperty, "DetailInfo.strUseType");
         _housePayType.SetBinding(Label.TextProperty, "DetailInfo.strPayType");
         _houseDecotion.SetBinding(Label.TextProperty, "DetailInfo.strDecorationLevel");
         _housePrice.SetBinding(Label.TextProperty, "DetailInfo.SalePrice");

            // The note section can be hidden as a whole, which collapses it out of the header
            // stack.
            _noteGrid.SetBinding(VisualElement.IsVisibleProperty,"NoteVisible");
         _clientCode.SetBinding(Label.TextProperty, "DetailInfo.customercode");
         _note.SetBinding(Label.TextProperty, "DetailInfo.Memo");
         // Each item in ListData becomes a row built from the DetailListCell template set in
         // InitControl.
         _list.SetBinding(ItemsView<Cell>.ItemsSourceProperty, "ListData");

         _shopPayType.SetBinding(Label.TextProperty, "DetailInfo.strPayType");
         _shopPrice.SetBinding(Label.TextProperty, "DetailInfo.SalePrice");
         _shopArea.SetBinding(Label.TextProperty, "DetailInfo.ReqArea");
         _shopUseType.SetBinding(Label.TextProperty, "DetailInfo.strUseType");
         _shopTrade.SetBinding(Label.TextProperty, "DetailInfo.ShopTradeName");

         _officePrice.SetBinding(Label.TextProperty, "DetailInfo.SalePrice");
         _officeArea.SetBinding(Label.TextProperty, "DetailInfo.ReqArea");
         _officeUseType.SetBinding(Label.TextProperty, "DetailInfo.strUseType");
         _officePayType.SetBinding(Label.TextProperty, "DetailInfo.strPayType");

         // These bindings replace the initial IsVisible values once the binding applies. For
         // example, the shop grid starts hidden and appears only when ShopVisible is true.
         _shopGrid.SetBinding(VisualElement.IsVisibleProperty, "ShopVisible");
         _houseGrid.SetBinding(VisualElement.IsVisibleProperty, "HouseVisible");
         _officeGrid.SetBinding(VisualElement.IsVisibleProperty, "OfficeVisible");
        }
        /// <summary>
        /// This method creates the list and every header section. CustomeControl also creates
        /// _noteGrid and _note, so it must run before SetBinding touches those fields.
        /// </summary>
        void InitControl()
        {

            // UIFactory builds the base list, and the template, refresh setting and expansion are
            // then set on top of it.
            _list = UIFactory.BuildListView();


            _list.ItemTemplate = new DataTemplate(typeof(Control.ClientSource.DetailListCell));

            _list.IsPullToRefreshEnabled = false;
            _list.VerticalOptions = LayoutOptions.FillAndExpand;
            
            CustomeControl();
            HouseControl();
            CreateMatchGrid();
            CreatShopGrid();
            CreateOfficeGrid();

           
            _ownerNameLab = GetBlackLab();
            _ownerTelLab = GetBlackLab();
            _ownerNameLab.SetBinding(Label.TextProperty, "OwnerName");
            _ownerTelLab.SetBinding(Label.TextProperty, "RealtionName");
            _relationshipLab = new Label
            {
                TextColor = Color.FromHex("#333333"),
                FontSize = 12
            };
            _remarkLab = new Label
            {
                FontSize = 12,
                TextColor = Color.FromHex("#afafaf"),
                HorizontalTextAlignment = TextAlignment.Start
            };
            _ownerMessageImgV = new Image
            {
                Source = "textMessage.png",
                WidthRequest = 37,
                HeightRequest = 37,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.End,
            };
            var ownerMessageTap = new TapGestureRecognizer();
            ownerMessageTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("OwnerMessageCommand"));
            _ownerMessageImgV.GestureRecognizers.Add(ownerMessageTap);
            _ownerPhoneImgV = new Image
            {
                Source = "phone.png",
                WidthRequest = 44,
                HeightRequest = 44,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.End
            };         
            var ownerPhoneTap = new TapGestureRecognizer();
            ownerPhoneTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("OwnerPhoneCommand"));
            _ownerPhoneImgV.GestureRecognizers.Add(ownerPhoneTap);            
        }
        /// <summary>
        /// These are the value labels for each section. Their text comes only from SetBinding, and
        /// the caption beside each one is a separate UIFactory label.
        /// </summary>
        private Label _cilentName, _clientCode, _source, _statu, _delegateDate, _clientType, _clientDemand, _address, _note;
        private LabelBorder _clientLevel;
        private Label _layout, _housePrice, _houseArea, _houseDecotion, _houseToward, _houseUseType, _housePayType;
        private Label _shopPrice, _shopArea, _shopUseType, _shopPayType, _shopTrade;
        private Label _officePrice, _officeArea, _officeUseType, _officePayType;
        /// <summary>
        /// This grid uses the same four-column scheme as the house and shop grids: two 15-wide
        /// gutters, a star column for left items and an auto column for right items. It starts
        /// hidden until OfficeVisible shows it.
        /// </summary>
        void CreateOfficeGrid() 
        {
            _officeGrid = new Grid { IsVisible = false, Margin = new Thickness(0, 13, 0, 0),RowSpacing=10,
                ColumnDefinitions={
                     new ColumnDefinition{Width=15},
                     new ColumnDefinition{Width=new GridLength (1,GridUnitType.Star)},
                     new ColumnDefinition{Width=GridLength.Auto},
                     new ColumnDefinition{Width=15}
                } };
            // Three auto rows are defined. This method fills the first two, with price and area in
            // one row and use and payment in the next.
            for (int i = 0; i < 3; i++)
            {
                _officeGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            }
            _officePrice = new Label { VerticalOptions = LayoutOptions.Center, FontSize = 14,TextColor=UIFactory.COLOR_BLACK_FONTSIZE };
            _officeArea = new Label { VerticalOptions = LayoutOptions.Center, FontSize = 14 ,TextColor=UIFactory.COLOR_BLACK_FONTSIZE};
            _officeGrid.Children.Add(new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 0, Children = { UIFactory.CreateLabel("总价:"), _officePrice } }, 1, 0);
            // The right-hand cell uses StartAndExpand so its caption and value line up at the
            // start of the auto column.
            _officeGrid.Children.Add(new StackLayout { Orientation = StackOrientation.Horizontal,HorizontalOptions=LayoutOptions.StartAndExpand, Spacing = 0, Children = { UIFactory.CreateLabel("面积:"), _officeArea } }, 2, 0);
            _officeUseType = new Label {VerticalOptions=LayoutOptions.Center, FontSize = 14,TextColor=UIFactory.COLOR_BLACK_FONTSIZE };
            _officePayType = new Label { VerticalOptions = LayoutOptions.Center, FontSize = 14 ,TextColor=UIFactory.COLOR_BLACK_FONTSIZE};
            _officeGrid.Children.Add(new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 0, Children = { UIFactory.CreateLabel("用途:"), _officeUseType } }, 1, 1);
            _officeGrid.Children.Add(new StackLayout { Orientation = StackOrientation.Horizontal, HorizontalOptions=LayoutOptions.StartAndExpand,Spacing = 0, Children = { UIFactory.CreateLabel("付款方式:"), _officePayType } }, 2, 1);


        }
        /// <summary>
        /// This grid has the same column layout as the office grid, with a third row that holds
        /// only the trade value in the left column. It starts hidden until ShopVisible shows it.
        /// </summary>
        void CreatShopGrid()
        {
            _shopGrid = new Grid { IsVisible = false, Margin = new Thickness(0, 13, 0, 0),RowSpacing=10,
                ColumnDefinitions={
                     new ColumnDefinition{Width=15},
                     new ColumnDefinition{Width=new GridLength (1,GridUnitType.Star)},
                     new ColumnDefinition{Width=GridLength.Auto},
                     new ColumnDefinition{Width=15}
                } };
            for (int i = 0; i < 3; i++)
            {
                _shopGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            }
            _shopPrice = new Label { VerticalOptions = LayoutOptions.Center, FontSize = 14 ,TextColor=UIFactory.COLOR_BLACK_FONTSIZE};
            _shopArea = new Label { VerticalOptions = LayoutOptions.Center, FontSize = 14 ,TextColor=UIFactory.COLOR_BLACK_FONTSIZE};
            _shopGrid.Children.Add(new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 0, Children = { UIFactory.CreateLabel("总价:"), _shopPrice } }, 1, 0);
            _shopGrid.Children.Add(new StackLayout { Orientation = StackOrientation.Horizontal,HorizontalOptions=LayoutOptions.StartAndExpand, Spacing = 0, Children = { UIFactory.CreateLabel("面积:"), _shopArea } }, 2, 0);
            _shopUseType = new Label { VerticalOptions=LayoutOptions.Center, FontSize = 14 ,TextColor=UIFactory.COLOR_BLACK_FONTSIZE};
            _shopPayType = new Label { VerticalOptions = LayoutOptions.Center, FontSize = 14 ,TextColor=UIFactory.COLOR_BLACK_FONTSIZE};
            _shopGrid.Children.Add(new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 0, Children = { UIFactory.CreateLabel("用途:"), _shopUseType } }, 1, 1);
            _shopGrid.Children.Add(new StackLayout { Orientation = StackOrientation.Horizontal,HorizontalOptions=LayoutOptions.StartAndExpand, Spacing = 0, Children = { UIFactory.CreateLabel("付款方式:"), _shopPayType } }, 2, 1);
            _shopTrade = new Label { VerticalOptions=LayoutOptions.Center, FontSize = 14,TextColor=UIFactory.COLOR_BLACK_FONTSIZE };
            _shopGrid.Children.Add(new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 0, Children = { UIFactory.CreateLabel("行业:"), _shopTrade } }, 1, 2);
        }
        /// <summary>
        /// This builds a single 37-high row with two star columns between 10-wide edges, inside a
        /// 15/20 margin, to hold two fixed-size match buttons.
        /// </summary>
        void CreateMatchGrid()
        {
            _matchGrid = new Grid
            {
                Margin = new Thickness(15, 20, 15, 20),
                ColumnDefinitions = { 
                    new ColumnDefinition{Width=10},
                new ColumnDefinition{Width=new GridLength(1,GridUnitType.Star)},
                new ColumnDefinition{Width=new GridLength(1,GridUnitType.Star)},
                new ColumnDefinition{Width=10},
                
                },
                RowDefinitions = {
                 new RowDefinition{Height=37},
                
                }
            };
            // Each button is 142 by 37. The first is centred in column 1 and the second is aligned
            // to the end of column 2, and their taps run MatchNewHouseCommand and
            // MatchGestureCommand respectively.
            var newMatchStack = new StackLayout { BackgroundColor = Color.FromHex("#ffb70a"), HorizontalOptions = LayoutOptions.Center, WidthRequest = 142, HeightRequest = 37 };
            var newTapGe = new TapGestureRecognizer();
            newTapGe.SetBinding(TapGestureRecognizer.CommandProperty, "MatchNewHouseCommand");
            newMatchStack.GestureRecognizers.Add(newTapGe);
            newMatchStack.Children.Add(
                new Label { Text = "匹配新房源", TextColor = Color.White, VerticalOptions = LayoutOptions.CenterAndExpand, HorizontalOptions = LayoutOptions.CenterAndExpand });
            var oldHouseStack = new StackLayout { BackgroundColor = Color.FromHex("#ffa509"), HorizontalOptions = LayoutOptions.End, WidthRequest = 142, HeightRequest = 37 };
            var oldTapGe = new TapGestureRecognizer();
            oldTapGe.SetBinding(TapGestureRecognizer.CommandProperty, "MatchGestureCommand");
            oldHouseStack.GestureRecognizers.Add(oldTapGe);
            oldHouseStack.Children.Add(
                new Label { Text = "匹配二手房源", TextColor = Color.White, VerticalOptions = LayoutOptions.CenterAndExpand, HorizontalOptions = LayoutOptions.CenterAndExpand });
            _matchGrid.Children.Add(newMatchStack, 1, 0);
            _matchGrid.Children.Add(oldHouseStack, 2, 0);


        }
        /// <summary>
        /// This grid has four auto rows: layout in row 0, then price and area, decoration and
        /// orientation, and use and payment as left and right pairs. Its visibility comes only from
        /// the HouseVisible binding.
        /// </summary>
        void HouseControl()
        {
            _houseGrid = new Grid
            {
                Margin = new Thickness(0, 13, 0, 0),
                RowSpacing = 10,
                ColumnDefinitions = {
                     new ColumnDefinition{Width=15},
                     new ColumnDefinition{Width=new GridLength (1,GridUnitType.Star)},
                     new ColumnDefinition{Width=GridLength.Auto},
                     new ColumnDefinition{Width=15}
                }
            };
            for (int i = 0; i < 4; i++)
            {
                _houseGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            }
            _layout = new Label { VerticalOptions = LayoutOptions.Center, FontSize = 14 , Margin = new Thickness(5, 0, 0, 0),TextColor=UIFactory.COLOR_BLACK_FONTSIZE};
            var _layoutStack = new StackLayout { Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.StartAndExpand, Spacing = 0, Children = { UIFactory.CreateLabel("户型:"), _layout } };
            // The span (1, 3, 0, 1) lets the layout value run across both content columns in row
            // 0, so it is not squeezed by the auto-sized right column.
            _houseGrid.Children.Add(_layoutStack, 1, 3, 0, 1);
            _housePrice = new Label { VerticalOptions = LayoutOptions.Center, FontSize = 14 ,TextColor=UIFactory.COLOR_BLACK_FONTSIZE };
            _houseArea = new Label { VerticalOptions = LayoutOptions.Center, FontSize = 14 ,TextColor=UIFactory.COLOR_BLACK_FONTSIZE};
            _houseGrid.Children.Add(new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 0, Children = { UIFactory.CreateLabel("总价:"), _housePrice } }, 1, 1);
            _houseGrid.Children.Add(new StackLayout { Orientation = StackOrientation.Horizontal,HorizontalOptions=LayoutOptions.StartAndExpand ,Spacing = 0, Children = { UIFactory.CreateLabel("面积:"), _houseArea } }, 2, 1);
            _houseDecotion = new Label {VerticalOptions=LayoutOptions.Center,FontSize=14,TextColor=UIFactory.COLOR_BLACK_FONTSIZE };
            _houseToward = new Label { VerticalOptions = LayoutOptions.Center, FontSize = 14 ,TextColor=UIFactory.COLOR_BLACK_FONTSIZE};
            _houseGrid.Children.Add(new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 0, Children = { UIFactory.CreateLabel("装修:"), _houseDecotion } }, 1, 2);
            _houseGrid.Children.Add(new StackLayout { Orientation = StackOrientation.Horizontal, HorizontalOptions=LayoutOptions.StartAndExpand,Spacing = 0, Children = { UIFactory.CreateLabel("朝向:"), _houseToward } }, 2, 2);
            _houseUseType = new Label { VerticalOptions=LayoutOptions.Center, FontSize = 14 ,TextColor=UIFactory.COLOR_BLACK_FONTSIZE};
            _housePayType = new Label { VerticalOptions = LayoutOptions.Center, FontSize = 14 ,TextColor=UIFactory.COLOR_BLACK_FONTSIZE};
            _houseGrid.Children.Add(new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 0, Children = { UIFactory.CreateLabel("用途:"), _houseUseType } }, 1, 3);
            _houseGrid.Children.Add(new StackLayout { Orientation = StackOrientation.Horizontal,HorizontalOptions=LayoutOptions.StartAndExpand, Spacing = 0, Children = { UIFactory.CreateLabel("付款方式:"), _housePayType } }, 2, 3);

        }

        /// <summary>
        /// This builds the customer section with seven auto rows. Row 0 holds the name with the
        /// level badge and the code; row 1 holds status and source; row 2 holds the public type and
        /// commission date. Row 4 holds a divider, row 5 the demand, and row 6 the address.
        /// </summary>
        void CustomeControl()
        {
            _customerGrid = new Grid
            {
                Margin = new Thickness(0, 13, 0, 0),
                RowSpacing = 10,
                ColumnDefinitions = { 
                     new ColumnDefinition{Width=15} ,
                     new ColumnDefinition{Width=new GridLength(1,GridUnitType.Star)},
                     new ColumnDefinition{Width=GridLength.Auto},
                     new ColumnDefinition{Width=15}
                }
            };
            // The row count must cover the highest row index used below (6). Children placed past
            // the defined rows would fall into extra rows that the grid adds on its own.
            for (int i = 0; i < 7; i++)
            {
                _customerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            }
            _cilentName = new Label
            {
                FontSize = 14,
                VerticalOptions = LayoutOptions.Center,
                TextColor = UIFactory.COLOR_BLACK_FONTSIZE,                
                Margin = new Thickness(0,0,5,0)
                    
            };
            _clientLevel = new LabelBorder
            {
                VerticalOptions = LayoutOptions.Center,
                TextColor = UIFactory.COLOR_PRIMARY_FONTSIZE
            };
            // The name and the level badge share one horizontal stack, so the badge follows
            // directly after the name text, offset by the name's 5-unit right margin.
            _customerGrid.Children.Add(
                new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Spacing = 0,
                    Children = { _cilentName, _clientLevel }
                }, 1, 0);
            _clientCode = new Label { FontSize = 14, VerticalOptions = LayoutOptions.Center ,TextColor=UIFactory.COLOR_BLACK_FONTSIZE};
            _customerGrid.Children.Add(new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 0, Children = { UIFactory.CreateLabel("编号:"), _clientCode } }, 2, 0);
            _source = new Label { FontSize = 14, VerticalOptions = LayoutOptions.Center ,TextColor=UIFactory.COLOR_BLACK_FONTSIZE};
            _statu = new Label { FontSize = 14, VerticalOptions = LayoutOptions.Center ,TextColor=UIFactory.COLOR_BLACK_FONTSIZE};
            // Source is added to column 2 and status to column 1 of row 1, so on screen status
            // appears on the left even though it is added second.
            _customerGrid.Children.Add(new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 0, Children = { UIFactory.CreateLabel("来源:"), _source } }, 2, 1);
            _customerGrid.Children.Add(new StackLayout { Orientation = StackOrientation.Horizontal,HorizontalOptions=LayoutOptions.StartAndExpand, Spacing = 0, Children = { UIFactory.CreateLabel("状态:"), _statu } }, 1, 1);
            _delegateDate = new Label { FontSize = 14,VerticalOptions=LayoutOptions.Center ,TextColor=UIFactory.COLOR_BLACK_FONTSIZE};
            _clientType = new Label { FontSize = 14, VerticalOptions = LayoutOptions.Center ,TextColor=UIFactory.COLOR_BLACK_FONTSIZE};
            _customerGrid.Children.Add(new StackLayout { Orientation = StackOrientation.Horizontal,  Spacing = 0, Children = { UIFactory.CreateLabel("委托日期:"), _delegateDate } }, 2, 2);
            _customerGrid.Children.Add(new StackLayout { Orientation = StackOrientation.Horizontal, HorizontalOptions=LayoutOptions.StartAndExpand,Spacing = 0, Children = { UIFactory.CreateLabel("公客类型:"), _clientType } }, 1, 2);
            // With exclusive edges, (0, 4, 4, 5) stretches the divider across all four columns,
            // gutters included, in row 4.
            _customerGrid.Children.Add(UIFactory.CreateHorLine(), 0, 4, 4, 5);
            _clientDemand = new Label { FontSize = 14, VerticalOptions = LayoutOptions.Center,TextColor=UIFactory.COLOR_PRIMARY_FONTSIZE,Margin=new Thickness(16,0,0,0) };
            _customerGrid.Children.Add(new StackLayout { Orientation = StackOrientation.Horizontal,HorizontalOptions=LayoutOptions.StartAndExpand, Spacing = 0, Children = { UIFactory.CreateLabel("客户需求:"), _clientDemand } }, 1, 5);
            _address = new Label { FontSize = 14, VerticalOptions = LayoutOptions.StartAndExpand ,TextColor=UIFactory.COLOR_BLACK_FONTSIZE,Margin=new Thickness(0,0,0,0)};
            // The address sits in a nested grid spanning columns 1–2 of row 6. Its caption gets an
            // auto column and the address gets the star column, so a long address wraps to the
            // right of the caption.
            _customerGrid.Children.Add(new Grid
            {
                ColumnSpacing = 0,
                RowDefinitions = {
               new RowDefinition{ Height=GridLength.Auto}
              },
                ColumnDefinitions = {
               new ColumnDefinition{ Width=GridLength.Auto},
               new ColumnDefinition{ Width=new GridLength (1,GridUnitType.Star)}
              },
                Children = {
                {new Label { Text = "片区:", FontSize =14, VerticalOptions = LayoutOptions.StartAndExpand,TextColor=Color.FromHex("#333333") },0,0},
                { _address,1,0}}
            }, 1, 3, 6, 7);
            _note = new Label { Text = "进地铁,打算五月中旬入住 进地铁,打算五月中旬入住 进地铁,打算五月中旬入住 进地铁,打算五月中旬入住", FontSize = 14, VerticalOptions = LayoutOptions.Center ,TextColor=UIFactory.COLOR_BLACK_FONTSIZE,Margin=new Thickness(0,0,15,0)};
            // The note caption sits in an auto column and the memo in a star column, so long memo
            // text wraps within the remaining width. The 15-wide gutters match the other sections.
            _noteGrid = new Grid
            {
                Margin = new Thickness(0, 13, 0, 0),
                ColumnSpacing = 0,
                ColumnDefinitions = {
                     new ColumnDefinition{Width=15} ,
                     new ColumnDefinition{Width=GridLength.Auto},
                     new ColumnDefinition{Width=new GridLength(1,GridUnitType.Star)},
                     new ColumnDefinition{Width=15}
                },
                RowDefinitions = {
                new RowDefinition{ Height=GridLength.Auto}
                    }

            };
            var noteLabel = UIFactory.CreateLabel("备注:");
            noteLabel.Margin = new Thickness (6,0,0,0);
            _noteGrid.Children.Add(noteLabel,1,0);
            _noteGrid.Children.Add(_note,2,0);
        }
        /// <summary>
        /// This builds a 45-high row framed by a line above and below. It shows a caption, a record
        /// count and a next arrow, and tapping the row runs LookHistoryCommand.
        /// </summary>
        protected Xamarin.Forms.View LookUpLayout()
        {
            // The label expands and right-aligns its text, which pushes the count against the
            // arrow at the right edge.
            var moreLab = new Label
            {
                Text = "8 条  ",
                FontSize = 12,
                VerticalOptions = LayoutOptions.Center,
                TextColor = UIFactory.COLOR_PRIMARY_FONTSIZE,
                HorizontalOptions = LayoutOptions.FillAndExpand ,
                HorizontalTextAlignment = TextAlignment.End,
            };

            var nextImage = UIFactory.CreateNextImage();
            // The count text comes from ClientRecord, which replaces the initial text set above.
            moreLab.SetBinding(Label.TextProperty, "ClientRecord");
            var infoLay = new StackLayout
            {
                Padding = new Thickness(15, 3, 15, 3),
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Spacing = 0,
                Children = { 
                    UIFactory.CreateLabel("带看记录(30天内)"),
                  moreLab,
                  nextImage }
            };
            var layout = new StackLayout
            {
                Spacing = 0,
                HeightRequest = 45,
                Children =
                {
                    UIFactory.CreateLine(),
                    infoLay,
                    UIFactory.CreateLine(),
                }
            };
            var infolayTap = new TapGestureRecognizer();
            infolayTap.SetBinding(TapGestureRecognizer.CommandProperty, "LookHistoryCommand");
            // The recognizer is attached to the inner row, so taps on the framing lines do not
            // trigger it.
            infoLay.GestureRecognizers.Add(infolayTap);

            return layout;
        }

        protected override void OnDisappearing()
        {
           


        }

		void ReportGesture_Tapped(object sender, EventArgs e)
		{
			ViewModel.ContactVisible = true;

		}
		/// <summary>
		/// Closing first clears ContactVisible, which hides the popup, and then asks the view model
		/// to run CheckNeedFollowUp.
		/// </summary>
		void PopViewGer_Tapped(object sender, EventArgs e)
		{
			ViewModel.ContactVisible = false;
			ViewModel.CheckNeedFollowUp ();
		}
		StackLayout _popWindowViewLay,_gryStackL;
		/// <summary>
		/// Each call builds a fresh overlay and reassigns _gryStackL. The overlay is a dim layer
		/// stacked above a contact list, and its visibility is driven by ContactVisible.
		/// </summary>
		StackLayout GetPopWindowView()
		{		
			// The layer is black at 0.6 alpha. It fills whatever height the contact list leaves
			// free.
			_gryStackL = new StackLayout 
			{
				BackgroundColor = Color.FromRgba(0,0,0,0.6),
				VerticalOptions=LayoutOptions.FillAndExpand,
				HorizontalOptions=LayoutOptions.FillAndExpand,
			};
			var popViewGer = new TapGestureRecognizer();
			// Tapping anywhere on the dim area closes the popup through PopViewGer_Tapped.
			popViewGer.Tapped += PopViewGer_Tapped;
			_gryStackL.GestureRecognizers.Add(popViewGer);
			var contactList = UIFactory.BuildListView();
            contactList.Margin = new Thickness(0,0,0,0);
            contactList.BackgroundColor = Color.FromHex("#eeeeee");

			contactList.IsPullToRefreshEnabled = false;

			// Each entry in ContactsList is rendered with Client_OtherContactsCell on a light grey
			// background.
			contactList.ItemTemplate = new DataTemplate(typeof(Client_OtherContactsCell));

			contactList.SetBinding(ItemsView<Cell>.ItemsSourceProperty, "ContactsList");

			StackLayout other_listview = new StackLayout
			{
                BackgroundColor = Color.FromHex("#eeeeee"),
                Spacing=0,
				Children =
				{
					contactList
				}
			};
			// BuyHeight sets the list panel's height. For example, with a larger BuyHeight, the
			// list grows upward and the dim area above it shrinks by the same amount.
			other_listview.SetBinding(VisualElement.HeightRequestProperty, "BuyHeight");
			// The 49-unit bottom margin equals the height of the bottom bar's button row, so the
			// popup stops just above the bar and leaves the bar uncovered.
			var contactListStack = new StackLayout
			{				
				Spacing = 0,				 
				Margin=new Thickness(0,0,0,49),
				Children = {
					_gryStackL,
					other_listview
				}
			};
			 contactListStack.SetBinding(VisualElement.IsVisibleProperty, "ContactVisible");
			return contactListStack;
		}
        Label  _relationshipLab, _remarkLab,_ownerNameLab,_ownerTelLab,_otherNameLab,_showOtherTelLab;
        Image  _ownerMessageImgV,_ownerPhoneImgV,_otherMessageImgV,_otherPhoneImgV;
        Label GetGryLab(string textStr)
        {           
            Label   gryLab = new Label
            { 
            Text=textStr,
                TextColor = Color.FromHex("#afafaf"),
                FontSize = 12,
                HorizontalTextAlignment = TextAlignment.Start
            };
            return gryLab;        
        }
        /// <summary>
        /// This returns a text-less 12-point, #333333, start-aligned label, and callers bind its
        /// text afterwards.
        /// </summary>
        Label GetBlackLab()
        {
            Label blackLab = new Label
            {
                FontSize = 12,
                TextColor = Color.FromHex("#333333"),
                HorizontalTextAlignment = TextAlignment.Start
            };
            return blackLab;
        }


        public override void OnRightIconClick(object obj, EventArgs args)
        {
            // With no view model of the expected type, tapping the edit icon does nothing instead
            // of throwing.
            if (ViewModel != null)
            {
                ViewModel.GoEditCommandFunc();
            }
        }




    }
}
