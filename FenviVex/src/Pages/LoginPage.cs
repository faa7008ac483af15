/*
 * Builds the login screen entirely in code and wires its controls to a LoginPageModel through data
 * bindings. The constructor calls InitCtrls to create the controls and bindings, then SetLayouts
 * to nest them into layouts. SetLayouts stacks three full-size layers in one AbsoluteLayout: a
 * background image, a scrollable login form, and an overlay whose visibility follows the model.
 * The controls are held in properties so the layout step can reach what the first step created.
 * User actions reach the model only through bound commands and two-way text bindings.
 */
using FenviVex.Common;
using Xamarin.Forms;
using FenviVex.Control;
using FenviVex.PageModels;
using AsNum.XFControls;
using CheckBox = AsNum.XFControls.CheckBox;

namespace FenviVex.Pages
{
	public class LoginPage : BaseContentPage
	{
		private ScrollView _rootSceollV;

		public ScrollView RootSceollV
		{
			get { return _rootSceollV; }
			set
			{
				// Assigning the same instance again returns early, so OnPropertyChanged fires only
				// on a real change. Every control property below follows this pattern.
				if (Equals(_rootSceollV, value))
					return;

				_rootSceollV = value;
				OnPropertyChanged();
			}
		}

		private AbsoluteLayout _mainBgAbsoluteLayout;

		public AbsoluteLayout MainBgAbsoluteLayout
		{
			get { return _mainBgAbsoluteLayout; }
			set
			{
				if (Equals(_mainBgAbsoluteLayout, value))
					return;

				_mainBgAbsoluteLayout = value;
				OnPropertyChanged();
			}
		}
		private StackLayout _rootStackLayout;

		public StackLayout RootStackLayout
		{
			get { return _rootStackLayout; }
			set
			{
				if (Equals(_rootStackLayout, value))
					return;

				_rootStackLayout = value;
				OnPropertyChanged();
			}
		}

		private StackLayout _iconStackLayout;

		public StackLayout IconStackLayout
		{
			get { return _iconStackLayout; }
			set
			{
				if (Equals(_iconStackLayout, value))
					return;

				_iconStackLayout = value;
				OnPropertyChanged();
			}
		}

		private StackLayout _ctrlSStacklayout;

		public StackLayout CtrlSStacklayout
		{
			get { return _ctrlSStacklayout; }
			set
			{
				if (Equals(_ctrlSStacklayout, value))
					return;

				_ctrlSStacklayout = value;
				OnPropertyChanged();
			}
		}

		private StackLayout _uIDAndPwdLayout;

		public StackLayout UIDAndPwdLayout
		{
			get { return _uIDAndPwdLayout; }
			set
			{
				if (Equals(_uIDAndPwdLayout, value))
					return;

				_uIDAndPwdLayout = value;
				OnPropertyChanged();
			}
		}

		private StackLayout _loginAndRrgistLayout;

		public StackLayout LoginAndRrgistLayout
		{
			get { return _loginAndRrgistLayout; }
			set
			{
				if (Equals(_loginAndRrgistLayout, value))
					return;

				_loginAndRrgistLayout = value;
				OnPropertyChanged();
			}
		}

		private StackLayout _inputUIDEntryStack;

		public StackLayout InputUIDEntryStack
		{
			get { return _inputUIDEntryStack; }
			set
			{
				if (Equals(_inputUIDEntryStack, value))
					return;

				_inputUIDEntryStack = value;
				OnPropertyChanged();
			}
		}

		private StackLayout _inputPWDEntryStack;

		public StackLayout InputPWDEntryStack
		{
			get { return _inputPWDEntryStack; }
			set
			{
				if (Equals(_inputPWDEntryStack, value))
					return;

				_inputPWDEntryStack = value;
				OnPropertyChanged();
			}
		}

		private Image _mainBGImg;

		public Image MainBGImg
		{
			get { return _mainBGImg; }
			set
			{
				if (Equals(_mainBGImg, value))
					return;

				_mainBGImg = value;
				OnPropertyChanged();
			}
		}

		private Image _iconImgV;

		public Image IconImgV
		{
			get { return _iconImgV; }
			set
			{
				if (Equals(_iconImgV, value))
					return;

				_iconImgV = value;
				OnPropertyChanged();
			}
		}
		private NoBottomLineEntry _inputUIDEntry;

		public NoBottomLineEntry InputUIDEntry
		{
			get { return _inputUIDEntry; }
			set
			{
				if (Equals(_inputUIDEntry, value))
					return;

				_inputUIDEntry = value;
				OnPropertyChanged();
			}
		}

		private NoBottomLineEntry _inputPWDEntry;

		public NoBottomLineEntry InputPWDEntry
		{
			get { return _inputPWDEntry; }
			set
			{
				if (Equals(_inputPWDEntry, value))
					return;

				_inputPWDEntry = value;
				OnPropertyChanged();
			}
		}

		private Label _doLoginBtn;

		public Label DoLoginBtn
		{
			get { return _doLoginBtn; }
			set
			{
				if (Equals(_doLoginBtn, value))
					return;

				_doLoginBtn = value;
				OnPropertyChanged();
			}
		}

		private Label _doForgetPwdBtn;

		public Label DoForgetPwdBtn
		{
			get { return _doForgetPwdBtn; }
			set
			{
				if (Equals(_doForgetPwdBtn, value))
					return;

				_doForgetPwdBtn = value;
				OnPropertyChanged();
			}
		}

		private StackLayout _rememberPWDStack;

		/// <summary>
		/// Unlike the other control properties, this one is private, so it can only be set and read
		/// from inside the page.
		/// </summary>
		private StackLayout RememberPWDStack
		{
			get { return _rememberPWDStack; }
			set
			{
				if (Equals(_rememberPWDStack, value))
					return;

				_rememberPWDStack = value;
				OnPropertyChanged();
			}
		}
		private Image _uIDImgV;

		public Image UIDImgV
		{
			get { return _uIDImgV; }
			set
			{
				if (Equals(_uIDImgV, value))
					return;

				_uIDImgV = value;
				OnPropertyChanged();
			}
		}

		private Image _pWDImgV;

		public Image PWDImgV
		{
			get { return _pWDImgV; }
			set
			{
				if (Equals(_pWDImgV, value))
					return;

				_pWDImgV = value;
				OnPropertyChanged();
			}
		}
		private Image _isSeePwdImgV;

		public Image IsSeePwdImgV
		{
			get { return _isSeePwdImgV; }
			set
			{
				if (Equals(_isSeePwdImgV, value))
					return;

				_isSeePwdImgV = value;
				OnPropertyChanged();
			}
		}
		private Image _adWV;

		public Image AdWV
		{
			get { return _adWV; }
			set
			{
				if (Equals(_adWV, value))
					return;

				_adWV = value;
				OnPropertyChanged();
			}
		}

		private Label _goMianPGLab;

		public Label GoMianPGLab
		{
			get { return _goMianPGLab; }
			set
			{
				if (Equals(_goMianPGLab, value))
					return;

				_goMianPGLab = value;
				OnPropertyChanged();
			}
		}
		/// <summary>
		/// Yields null whenever the BindingContext is not a LoginPageModel.
		/// </summary>
		LoginPageModel ViewModel => BindingContext as LoginPageModel;

		public LoginPage()
		{
			// Hides the navigation bar so the background image can reach the top of the screen
			// when the page is pushed inside a NavigationPage.
			NavigationPage.SetHasNavigationBar(this, false);

			if (Device.RuntimePlatform == Device.iOS)
				this.Padding = new Thickness(0, 0, 0, 0);

			BackgroundColor = Color.White;

			// InitCtrls must run before SetLayouts, because SetLayouts places the controls it
			// creates. Reversing the two calls would add null children.
			InitCtrls();

			SetLayouts();
			// MainBgAbsoluteLayout exists only after SetLayouts has run.
			Content = MainBgAbsoluteLayout;
		}

		public void InitCtrls()
		{
			// 背景
			MainBGImg = new Image {
				Source = "BgImg.png",
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
Aspect = Aspect.Fill,
				Scale = 1.2
			};
			// The 20x20 icons sit at the start of their horizontal rows, leaving the rest of each
			// row to the entry.
			UIDImgV = new Image {
				WidthRequest = 20,
				HeightRequest = 20,
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Center,
				Source = "phoneNumber.png"
			};
			
			PWDImgV = new Image {
				WidthRequest = 20,
				HeightRequest = 20,
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Center,
				Source = "pwd.png"
			};

			IconImgV = new Image {
				WidthRequest = 80,
				HeightRequest = 80,
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.Center,
				Source = "Logo.png"
			};

			InputUIDEntry = new NoBottomLineEntry {
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				Placeholder = "请输入统一编码",
				PlaceholderColor = Color.Gray,
				TextColor = Color.Black,
FontSize=14
			};
			// TwoWay pushes typed text into the model's Account and shows model changes in the
			// field. Every typed binding here resolves against whatever BindingContext the page
			// receives, and leaves control defaults until that context is a LoginPageModel.
			InputUIDEntry.SetBinding<LoginPageModel>(NoBottomLineEntry.TextProperty, x => x.Account, BindingMode.TwoWay);

			IsSeePwdImgV = new Image {
				WidthRequest = 30,
				HeightRequest = 25,
HorizontalOptions=LayoutOptions.End,
				VerticalOptions=LayoutOptions.Center,
Scale=.8,
				Aspect = Aspect.AspectFit,
			};
			// The eye icon has no fixed Source. Its image comes entirely from the model's Image
			// property, so it stays blank without a model.
			IsSeePwdImgV.SetBinding<LoginPageModel>(Image.SourceProperty, x => x.Image);
var tapGR = new TapGestureRecognizer();
			// Tapping the icon runs the model's ISeeImgVGer command. The icon does not toggle the
			// password mask itself.
			tapGR.SetBinding<LoginPageModel>(TapGestureRecognizer.CommandProperty, x => x.ISeeImgVGer);
			IsSeePwdImgV.GestureRecognizers.Add(tapGR);

			InputPWDEntry = new NoBottomLineEntry {
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				Placeholder = "请输入密码",
				IsPassword = true,
				PlaceholderColor = Color.Gray,
				TextColor = Color.Black,FontSize=14
			};
			// Once a model is bound, this OneWay binding replaces the initial IsPassword = true.
			// Masking then follows ISSeePwd, which the eye icon's command can change.
			InputPWDEntry.SetBinding<LoginPageModel>(NoBottomLineEntry.IsPasswordProperty, x => x.ISSeePwd);
			InputPWDEntry.SetBinding<LoginPageModel>(NoBottomLineEntry.TextProperty, x => x.Password, BindingMode.TwoWay);

			// 登录按钮
			DoLoginBtn = new Label {
				HeightRequest = 45,
				BackgroundColor = Color.Orange,
				TextColor = Color.White,
				HorizontalTextAlignment = TextAlignment.Center,
				VerticalTextAlignment = TextAlignment.Center,
				Text = "登录",
				FontSize=16
			};
var tapLoginBtnGR = new TapGestureRecognizer();
			// The tap runs DOShowLoginADViewComm, not LoginCommand. LoginCommand is bound only to
			// the skip label in the overlay built by GetLoginADViewFunc.
			tapLoginBtnGR.SetBinding<LoginPageModel>(TapGestureRecognizer.CommandProperty, x => x.DOShowLoginADViewComm);
			DoLoginBtn.GestureRecognizers.Add(tapLoginBtnGR);

			// 忘记密码
			DoForgetPwdBtn = new Label {
				IsVisible = false,
				HorizontalOptions = LayoutOptions.End,
				VerticalOptions = LayoutOptions.Center,
				TextColor = Color.White,
				Text = " 忘记密码?",
				FontSize = 13,
				BackgroundColor = Color.FromRgba(0, 0, 0, 0),
			};
			var rememberCB = new CheckBox {
				OffImg = "PwdCheck_Off.png",
				OnImg = "PwdCheck_On.png",
				WidthRequest = 16,
				HeightRequest = 16
			};
			// These two bindings use string paths rather than lambdas, so renaming IsChecked or
			// CheckedChengeComm in the model breaks them silently at run time instead of at
			// compile time.
			rememberCB.SetBinding(CheckBox.CheckedProperty, "IsChecked");
			rememberCB.SetBinding(CheckBox.CheckChangedCmdProperty, "CheckedChengeComm");

			var rememberLab = new Label {
				FontSize = 13,
				Text = "记住密码",
				TextColor = Color.White
			};
			RememberPWDStack = new StackLayout {
				HorizontalOptions = LayoutOptions.StartAndExpand,
				Orientation = StackOrientation.Horizontal,
				Children = { rememberCB, rememberLab}
			};
		}

		public void SetLayouts()
		{
			MainBgAbsoluteLayout = new AbsoluteLayout {
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand
			};
// With AbsoluteLayoutFlags.All, the rectangle (0, 0, 1, 1) is proportional, so the background
// fills the whole layout. The 1.2 scale then enlarges it about its center, pushing its edges past
// the layout bounds.
AbsoluteLayout.SetLayoutBounds(MainBGImg, new Rectangle(0, 0, 1, 1));
			AbsoluteLayout.SetLayoutFlags(MainBGImg, AbsoluteLayoutFlags.All);
			MainBgAbsoluteLayout.Children.Add(MainBGImg);

			// The fixed 80 height matches the logo's 80x80 request.
			IconStackLayout = new StackLayout {
				HorizontalOptions = LayoutOptions.FillAndExpand,
				HeightRequest = 80,
				Children = { IconImgV }
			};
			InputUIDEntryStack = new StackLayout {
				BackgroundColor = Color.White,
				Orientation = StackOrientation.Horizontal,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				HeightRequest = 40,
				Padding = new Thickness(5, 0, 5, 0),
				Children = { UIDImgV, InputUIDEntry }
			};
			// Inside this horizontal row, the password entry expands and pushes the eye icon to
			// the end.
			InputPWDEntryStack = new StackLayout {
				BackgroundColor = Color.White,
				Orientation = StackOrientation.Horizontal,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				HeightRequest = 40,
				Padding = new Thickness(5, 0, 5, 0),
				Children = { PWDImgV, InputPWDEntry, IsSeePwdImgV }
			};
			// Five children share a 230 height request with 20 spacing between them.
			UIDAndPwdLayout = new StackLayout {
				Spacing = 20,
				HeightRequest = 230,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Children =
				{
					new Border{
						// A corner radius of 10 with IsClippedToBorder rounds each row by clipping
						// its content to the border shape.
						HorizontalOptions=LayoutOptions.FillAndExpand,
						VerticalOptions=LayoutOptions.FillAndExpand,
						CornerRadius=10,
						IsClippedToBorder=true,
						Content=InputUIDEntryStack
					},
					new Border{
						HorizontalOptions=LayoutOptions.FillAndExpand,
						VerticalOptions=LayoutOptions.FillAndExpand,
						CornerRadius=10,
						IsClippedToBorder=true,
						Content=InputPWDEntryStack
					},
					new Border{
						HorizontalOptions=LayoutOptions.FillAndExpand,
						CornerRadius=10,
						IsClippedToBorder=true,
						Content=DoLoginBtn
					},

					new StackLayout{
						HorizontalOptions= LayoutOptions.FillAndExpand,
						Orientation = StackOrientation.Horizontal,
						Children=
						{
							RememberPWDStack,DoForgetPwdBtn

						}
					},
					new Label{ Text="用户编码与密码请联系当地区域运营" ,TextColor=Color.White,FontSize=12}
				}
			};

			CtrlSStacklayout = new StackLayout {
				Spacing = 10,
				Children = { UIDAndPwdLayout }
			};

			// A padding of 45 on each side and 110 on top, plus 90 spacing between the logo block
			// and the form, sets where the form sits.
			RootStackLayout = new StackLayout {
				Spacing = 90,
Padding=new Thickness (45,110,45,0),
				Children = { IconStackLayout, CtrlSStacklayout }
			};

			RootSceollV = new ScrollView {
				Content = RootStackLayout,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand
			};
			// A proportional height of 1.1 makes the scroll view 110% of the layout height. On a
			// 640-high layout it is 704 high, so part of it extends below the screen.
			AbsoluteLayout.SetLayoutBounds(RootSceollV, new Rectangle(0, 0, 1, 1.1));
			AbsoluteLayout.SetLayoutFlags(RootSceollV, AbsoluteLayoutFlags.All);
			// Children added later draw above earlier ones. The background stays at the bottom,
			// with the form above it.
			MainBgAbsoluteLayout.Children.Add(RootSceollV);

			var loginADView = GetLoginADViewFunc();
			AbsoluteLayout.SetLayoutBounds(loginADView, new Rectangle(0, 0, 1, 1.1));
			AbsoluteLayout.SetLayoutFlags(loginADView, AbsoluteLayoutFlags.All);
			// The overlay is added last, so when it is visible it covers and hides the login form.
			MainBgAbsoluteLayout.Children.Add(loginADView);
		}
		/// <summary>
		/// Builds the overlay: a full-size image with a text label and a skip label pinned to the
		/// top right. Calling it also assigns AdWV and GoMianPGLab.
		/// </summary>
		AbsoluteLayout GetLoginADViewFunc()
		{
			AdWV = new Image {
				VerticalOptions = LayoutOptions.FillAndExpand,
				Source = "Default@2x.png",
				Aspect = Aspect.AspectFill
			};
GoMianPGLab = new Label { HorizontalOptions = LayoutOptions.FillAndExpand, Text = "跳过", FontSize = 14, TextColor = Color.FromHex("#afafaf") };
			var goMainTapGR = new TapGestureRecognizer();
			// The skip label is the only control bound to LoginCommand.
			goMainTapGR.SetBinding<LoginPageModel>(TapGestureRecognizer.CommandProperty, vm => vm.LoginCommand);
			GoMianPGLab.GestureRecognizers.Add(goMainTapGR);
			var autoVerticationTitle = new Label {
				HorizontalOptions = LayoutOptions.FillAndExpand,
				HorizontalTextAlignment = TextAlignment.Center,
				FontSize = 14,
				TextColor = Color.FromHex("#afafaf")
			};
			// The label has no fixed text. It shows the model's VerificationBtnText.
			autoVerticationTitle.SetBinding<LoginPageModel>(Label.TextProperty, x => x.VerificationBtnText);
			var autoVerificationStack = new StackLayout {
				Orientation = StackOrientation.Horizontal,
				Children = { autoVerticationTitle, GoMianPGLab }
			};

			var result = new AbsoluteLayout {
				BackgroundColor = Color.White
			};
			// TwoWay binding keeps IsShowLoginADView and the overlay's IsVisible in step in both
			// directions.
			result.SetBinding<LoginPageModel>(AbsoluteLayout.IsVisibleProperty, x => x.IsShowLoginADView, BindingMode.TwoWay);
AbsoluteLayout.SetLayoutBounds(AdWV, new Rectangle(0, 0, 1, 1));
			AbsoluteLayout.SetLayoutFlags(AdWV, AbsoluteLayoutFlags.All);
			result.Children.Add(AdWV);
			// Only X is proportional. Y of 20, width 80 and height 20 stay in device units.
			// Proportional X places the child at (parent width - 80) * 1, so on a 360-wide overlay
			// the stack spans from 280 to 360, flush with the right edge.
			AbsoluteLayout.SetLayoutBounds(autoVerificationStack, new Rectangle(1, 20, 80, 20));
			AbsoluteLayout.SetLayoutFlags(autoVerificationStack, AbsoluteLayoutFlags.XProportional);
			result.Children.Add(autoVerificationStack);

			return result;
		}
	}
}
