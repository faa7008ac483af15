/*
 * Builds, entirely in code, a full-screen page that shows a web view under a custom orange top
 * bar, plus a confirmation dialog that can be laid over it. The constructor reads the main page's
 * size, then InitCtrls creates and styles every control and stores each in a property, then
 * SetLayouts nests those controls into stacks and grids. Only after that does the outer grid
 * become the page content, so these steps must run in this order. Taps on the share icon and on
 * the dialog's two label buttons fire commands bound by name on the binding context, while the
 * back icon calls the page model's Return directly. Visibility of the dimming shadow and of the
 * dialog is bound to flags on the binding context, so the page model opens and closes the dialog
 * by changing those flags.
 */
using System;
using Xamarin.Forms;
using FreshMvvm;
using FenviVex.Common;
using FenviVex.PageModels.MiniShop;
using FenviVex.Control;

namespace FenviVex.Pages.MiniShop
{
    public class MiniShopHomePagePreviewPage : BaseContentPage
    {
        #region Public Property
		/// <summary>
		/// Every control property below follows one pattern: the setter compares with
		/// object.Equals, which for these views amounts to a reference check, and raises
		/// OnPropertyChanged only when a different instance is assigned.
		/// </summary>
		private Image _Return;
		public Image Return
		{
			get
			{
				return _Return;
			}
			set
			{
				if (object.Equals(_Return, value))
					return;

				this._Return = value;
				OnPropertyChanged();
			}
		}
		private Label _Title;
		public Label Title
		{
			get
			{
				return _Title;
			}
			set
			{
				if (object.Equals(_Title, value))
					return;

				this._Title = value;
				OnPropertyChanged();
			}
		}
		private Image _Background;
		public Image Background
		{
			get
			{
				return _Background;
			}
			set
			{
				if (object.Equals(_Background, value))
					return;

				this._Background = value;
				OnPropertyChanged();
			}
		}
		private Image _More;
		public Image More
		{
			get
			{
				return _More;
			}
			set
			{
				if (object.Equals(_More, value))
					return;

				this._More = value;
				OnPropertyChanged();
			}
		}
		private StackLayout _NavigationBar;
		public StackLayout NavigationBar
		{
			get
			{
				return _NavigationBar;
			}
			set
			{
				if (object.Equals(_NavigationBar, value))
					return;

				this._NavigationBar = value;
				OnPropertyChanged();
			}
		}
		/// <summary>
		/// Grid that SetLayouts fills with the background image and the navigation bar in a single
		/// cell, so the bar is drawn over the image.
		/// </summary>
		private Grid __navigation;
		public Grid _navigation
		{
			get
			{
				return __navigation;
			}
			set
			{
				if (object.Equals(this.__navigation, value))
					return;

				this.__navigation = value;
				OnPropertyChanged();
			}
		}

		private Label _BouncedTitle;
		public Label BouncedTitle
		{
			get
			{
				return _BouncedTitle;
			}
			set
			{
				if (object.Equals(_BouncedTitle, value))
					return;

				this._BouncedTitle = value;
				OnPropertyChanged();
			}
		}
		private StackLayout _BouncedTitleLayout;
		public StackLayout BouncedTitleLayout
		{
			get
			{
				return _BouncedTitleLayout;
			}
			set
			{
				if (object.Equals(_BouncedTitleLayout, value))
					return;

				this._BouncedTitleLayout = value;
				OnPropertyChanged();
			}
		}
		private Label _MessageOne;
		public Label MessageOne
		{
			get
			{
				return _MessageOne;
			}
			set
			{
				if (object.Equals(_MessageOne, value))
					return;

				this._MessageOne = value;
				OnPropertyChanged();
			}
		}
		private Label _MessageTwo;
		public Label MessageTwo
		{
			get
			{
				return _MessageTwo;
			}
			set
			{
				if (object.Equals(_MessageTwo, value))
					return;

				this._MessageTwo = value;
				OnPropertyChanged();
			}
		}
		private Label _MessageThree;
		public Label MessageThree
		{
			get
			{
				return _MessageThree;
			}
			set
			{
				if (object.Equals(_MessageThree, value))
					return;

				this._MessageThree = value;
				OnPropertyChanged();
			}
		}
		private Label _ConfirmBtn;
		public Label ConfirmBtn
		{
			get
			{
				return _ConfirmBtn;
			}
			set
			{
				if (object.Equals(_ConfirmBtn, value))
					return;

				this._ConfirmBtn = value;
				OnPropertyChanged();
			}
		}
		private Label _CancelBtn;
		public Label CancelBtn
		{
			get
			{
				return _CancelBtn;
			}
			set
			{
				if (object.Equals(_CancelBtn, value))
					return;

				this._CancelBtn = value;
				OnPropertyChanged();
			}
		}
		private StackLayout _BtnLayout;
		public StackLayout BtnLayout
		{
			get
			{
				return _BtnLayout;
			}
			set
			{
				if (object.Equals(_BtnLayout, value))
					return;

				this._BtnLayout = value;
				OnPropertyChanged();
			}
		}
		private StackLayout _BouncedLayout;
		public StackLayout BouncedLayout
		{
			get
			{
				return _BouncedLayout;
			}
			set
			{
				if (object.Equals(_BouncedLayout, value))
					return;

				this._BouncedLayout = value;
				OnPropertyChanged();
			}
		}
		private StackLayout _AshesShadow;
		public StackLayout AshesShadow
		{
			get
			{
				return _AshesShadow;
			}
			set
			{
				if (object.Equals(_AshesShadow, value))
					return;

				this._AshesShadow = value;
				OnPropertyChanged();
			}
		}
		/// <summary>
		/// Main page height and width, captured once in the constructor; SetLayouts derives the
		/// dialog width from ScreenW, so a later resize or rotation is not reflected.
		/// </summary>
		private double _ScreenH;
		public double ScreenH
		{
			get
			{
				return _ScreenH;
			}
			set
			{
				if (_ScreenH == value)
					return;

				this._ScreenH = value;
				OnPropertyChanged();
			}
		}
		private double _ScreenW;
		public double ScreenW
		{
			get
			{
				return _ScreenW;
			}
			set
			{
				if (_ScreenW == value)
					return;

				this._ScreenW = value;
				OnPropertyChanged();
			}
		}
		private Grid _WholeGrid;
		public Grid WholeGrid
		{
			get
			{
				return _WholeGrid;
			}
			set
			{
				if (object.Equals(_WholeGrid, value))
					return;

				this._WholeGrid = value;
				OnPropertyChanged();
			}
		}
		private WebView _MiniShopH;
		public WebView MiniShopH
		{
			get
			{
				return _MiniShopH;
			}
			set
			{
				if (object.Equals(_MiniShopH, value))
					return;

				this._MiniShopH = value;
				OnPropertyChanged();
			}
		}
		private StackLayout _WholeLayout;
		public StackLayout WholeLayout
		{
			get
			{
				return _WholeLayout;
			}
			set
			{
				if (object.Equals(_WholeLayout, value))
					return;

				this._WholeLayout = value;
				OnPropertyChanged();
			}
		}

        /// <summary>
        /// Yields null when BindingContext is unset or of another type; Gesture_Tapped calls
        /// through it without a check, so a back tap needs the page model attached first.
        /// </summary>
        public MiniShopHomePagePreviewPageModel viewModel
        {
            get
            {
                return this.BindingContext as MiniShopHomePagePreviewPageModel;
            }
        }
        #endregion

        public MiniShopHomePagePreviewPage()
        {
            // The platform bar is hidden because SetLayouts places its own orange bar at the top
            // of the content.
            NavigationPage.SetHasNavigationBar(this, false);
			if (Device.RuntimePlatform == "iOS") {
				Padding = new Thickness (0, 0, 0, 0);
			}
            // Requires Application.Current.MainPage to exist when this page is constructed; the
            // values are never refreshed afterwards.
            ScreenH = Application.Current.MainPage.Height;
            ScreenW = Application.Current.MainPage.Width;
            BackgroundColor = Color.White;
            // InitCtrls must run before SetLayouts, because SetLayouts reads the control
            // properties it fills; a property still null at that point would be added to a layout
            // as null.
            InitCtrls();
            SetLayouts();
            Content = WholeGrid;
        }

        #region Init Ctrl
        /// <summary>
        /// Creates each control, styles it and stores it in its property without placing it
        /// anywhere; placement is left entirely to SetLayouts.
        /// </summary>
        public void InitCtrls()
        {
			Image ReturnImg = new Image{ Aspect=Aspect.AspectFit};
			ReturnImg.HeightRequest = 22;
			ReturnImg.WidthRequest = 22;
			ReturnImg.Source="returnPreviou.png";
			ReturnImg.HorizontalOptions=LayoutOptions.Start;
			ReturnImg.VerticalOptions = LayoutOptions.Center;
			Return = ReturnImg;
			// The back icon uses a plain event handler that calls the page model, whereas the
			// other tappable controls bind their recognizer's Command by name.
			var return_gesture = new TapGestureRecognizer();
			return_gesture.Tapped += new EventHandler (Gesture_Tapped);
			Return.GestureRecognizers.Add (return_gesture);
			Label MiniShopName = new Label ();
			MiniShopName.HorizontalOptions = LayoutOptions.FillAndExpand;
			MiniShopName.VerticalOptions = LayoutOptions.Center;
			MiniShopName.Margin = new Thickness (20, 0, 20, 0);
			MiniShopName.FontSize = 18;
			MiniShopName.Text = "示例房源";
			MiniShopName.TextColor = Color.White;

			MiniShopName.HorizontalTextAlignment = TextAlignment.Center;
			MiniShopName.VerticalTextAlignment = TextAlignment.Center;
			MiniShopName.LineBreakMode = LineBreakMode.TailTruncation;
			Title = MiniShopName;
			// The binding to TitleNameText replaces the literal text once the binding context
			// supplies that property; until then the literal stays visible.
			Title.SetBinding (Label.TextProperty, "TitleNameText");

			Image ShareImg = new Image{ Aspect=Aspect.AspectFit};
			ShareImg.HeightRequest = 22;
			ShareImg.WidthRequest = 22;
			ShareImg.Source="share.png";
			ShareImg.HorizontalOptions=LayoutOptions.Start;
			ShareImg.VerticalOptions = LayoutOptions.Center;
			More = ShareImg;
			var More_gesture = new TapGestureRecognizer ();
			// The path is resolved against the binding context the recognizer inherits from its
			// view; if the context has no MoreCommand, the binding yields no command and tapping
			// does nothing.
			More_gesture.SetBinding (TapGestureRecognizer.CommandProperty, "MoreCommand");
			More.GestureRecognizers.Add (More_gesture);

            // Aspect.Fill stretches the image to its bounds without keeping its ratio.
            Image BackgroundImg = new Image 
			{
                Aspect = Aspect.Fill,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Fill,
                Source = "timg.png"
			};
            Background = BackgroundImg;

            Label MiniShopBouncedTitle = new Label();
            MiniShopBouncedTitle.HorizontalOptions = LayoutOptions.Center;
            MiniShopBouncedTitle.VerticalOptions = LayoutOptions.FillAndExpand;
            MiniShopBouncedTitle.Text = "隐私泄露风险提示";
            MiniShopBouncedTitle.HorizontalTextAlignment = TextAlignment.Center;
            MiniShopBouncedTitle.VerticalTextAlignment = TextAlignment.Center;
            MiniShopBouncedTitle.FontSize = 18;
            MiniShopBouncedTitle.TextColor = Color.White;
            BouncedTitle = MiniShopBouncedTitle;

            // The leading spaces in each message string indent its first line; the first message's
            // top margin of 30 and the third's bottom margin of 30 space the block from the title
            // and the buttons.
            Label MiniShopMessageOne = new Label();
            MiniShopMessageOne.HorizontalOptions = LayoutOptions.Center;
            MiniShopMessageOne.VerticalOptions = LayoutOptions.Center;
            MiniShopMessageOne.Margin = new Thickness(10, 30, 10, 0);
            MiniShopMessageOne.Text = "         您正在使用分享功能,请确认您分享的房源的图片中不包括业主资料等重要信息;";
            MiniShopMessageOne.FontSize = 15;
            MiniShopMessageOne.TextColor = UIFactory.COLOR_BLACK_FONTSIZE;
            MessageOne = MiniShopMessageOne;

            Label MiniShopMessageTwo = new Label();
            MiniShopMessageTwo.HorizontalOptions = LayoutOptions.Center;
            MiniShopMessageTwo.VerticalOptions = LayoutOptions.Center;
            MiniShopMessageTwo.Margin = new Thickness(10, 0, 10, 0);
            MiniShopMessageTwo.Text = "         如有请在SIS内将此类资料图片移入【业主资料】中,方可分享;";
            MiniShopMessageTwo.FontSize = 15;
            MiniShopMessageTwo.TextColor = UIFactory.COLOR_BLACK_FONTSIZE;
            MessageTwo = MiniShopMessageTwo;

            Label MiniShopMessageThree= new Label();
            MiniShopMessageThree.HorizontalOptions = LayoutOptions.Center;
            MiniShopMessageThree.VerticalOptions = LayoutOptions.Center;
            MiniShopMessageThree.Margin = new Thickness(10, 0, 10, 30);
            MiniShopMessageThree.Text = "         根据《中华人民共和国刑法》,泄露公民个人信息将被追究刑事责任!";
            MiniShopMessageThree.FontSize = 15;
            MiniShopMessageThree.TextColor = UIFactory.COLOR_BLACK_FONTSIZE;
            MessageThree = MiniShopMessageThree;

            // Labels serve as buttons here: each gets a fixed 150 by 35 size, and a tap recognizer
            // bound to a command gives it its action.
            Label MiniShopConfirmBtn = new Label();
            MiniShopConfirmBtn.HorizontalOptions = LayoutOptions.Start;
            MiniShopConfirmBtn.HeightRequest = 35;
			MiniShopConfirmBtn.WidthRequest = 150;
            MiniShopConfirmBtn.Text = "我已确认";
            MiniShopConfirmBtn.TextColor = Color.FromHex("#ffffff");
            MiniShopConfirmBtn.Margin = new Thickness(0, 0, 10, 0);
            MiniShopConfirmBtn.BackgroundColor = Color.FromHex("#ffa509");
            MiniShopConfirmBtn.FontSize = 16;
            MiniShopConfirmBtn.HorizontalTextAlignment = TextAlignment.Center;
            MiniShopConfirmBtn.VerticalTextAlignment = TextAlignment.Center;
            ConfirmBtn = MiniShopConfirmBtn;
            var Confirm_gesture = new TapGestureRecognizer();
			Confirm_gesture.SetBinding(TapGestureRecognizer.CommandProperty,"ConfirmCommand");
            ConfirmBtn.GestureRecognizers.Add(Confirm_gesture);

            Label MiniShopCancelBtn = new Label();
            MiniShopCancelBtn.HorizontalOptions = LayoutOptions.End;
            MiniShopCancelBtn.HeightRequest = 35;
			MiniShopCancelBtn.WidthRequest = 150;
            MiniShopCancelBtn.Text = "返回检查";
            MiniShopCancelBtn.Margin = new Thickness(10, 0, 0, 0);
            MiniShopCancelBtn.BackgroundColor = Color.FromHex("#ffa509");
            MiniShopCancelBtn.FontSize = 16;
            MiniShopCancelBtn.TextColor = Color.FromHex("#ffffff");
            MiniShopCancelBtn.HorizontalTextAlignment = TextAlignment.Center;
            MiniShopCancelBtn.VerticalTextAlignment = TextAlignment.Center;
            CancelBtn = MiniShopCancelBtn;
			var Cancel_gesture = new TapGestureRecognizer ();
			Cancel_gesture.SetBinding (TapGestureRecognizer.CommandProperty, "CancelCommand");
			CancelBtn.GestureRecognizers.Add (Cancel_gesture);
            // The web view is created as CustomWebView but stored through the WebView-typed
            // property; its page comes from the MiniShopHSource binding.
            MiniShopH = new CustomWebView { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand };
			MiniShopH.SetBinding (WebView.SourceProperty, "MiniShopHSource");
		}
        #endregion
        /// <summary>
        /// Forwards a tap on the back icon to the page model's Return method.
        /// </summary>
        void Gesture_Tapped(object sender, EventArgs e)
        {
            viewModel.Return();
        }
		#region layouts
        /// <summary>
        /// Assembles the tree: a vertical stack of bar and web view, a dimming layer and the
        /// dialog, all placed in one grid cell so that each later child is drawn over the earlier
        /// ones.
        /// </summary>
        public void SetLayouts()
        {
            Grid NewGrid = new Grid { RowSpacing = 0, ColumnSpacing = 0, Padding = new Thickness(0, 0, 0, 0) };
            NewGrid.HorizontalOptions = LayoutOptions.FillAndExpand;
            NewGrid.VerticalOptions = LayoutOptions.FillAndExpand;
            WholeGrid = NewGrid;

            WholeGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            WholeGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            StackLayout WholeStackLayout = new StackLayout { Padding = new Thickness(0, 0, 0, 0), Spacing = 0 };
			WholeStackLayout.HorizontalOptions = LayoutOptions.Fill;
			WholeStackLayout.VerticalOptions = LayoutOptions.Fill;
			WholeLayout = WholeStackLayout;
			// This local hides the field of the same name inside this method, so the field is set
			// only by the NavigationBar assignment below.
			StackLayout _NavigationBar = new StackLayout{ };
			_NavigationBar.BackgroundColor = Color.FromHex ("#ffa509");
			_NavigationBar.HorizontalOptions = LayoutOptions.FillAndExpand;
			_NavigationBar.HeightRequest = 44;
			_NavigationBar.Spacing = 0;
			_NavigationBar.Orientation =StackOrientation.Horizontal;
			// Horizontal order is back icon, title, share icon; the title's FillAndExpand takes
			// the free width between the two 22-unit icons.
			_NavigationBar.Children.Add (Return);
			_NavigationBar.Children.Add (Title);
			_NavigationBar.Children.Add (More);
			NavigationBar = _NavigationBar;
			// iOS gets 20 units of top padding and none at the bottom, while other platforms get 5
			// at the bottom instead; both keep 15 on each side.
			if(Device.RuntimePlatform == "iOS")
			{
				NavigationBar.Padding = new Thickness (15, 20, 15, 0);
			}
			else
			{
				NavigationBar.Padding = new Thickness (15, 0, 15, 5);
			}
			Grid _navigationgrid = new Grid { RowSpacing = 0, ColumnSpacing = 0, Padding = new Thickness(0, 0, 0, 0) };
            _navigationgrid.HeightRequest = 44;
			_navigationgrid.HorizontalOptions = LayoutOptions.FillAndExpand;
			_navigationgrid.VerticalOptions = LayoutOptions.Start;
			_navigation = _navigationgrid;
			_navigation.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
			_navigation.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });


			// Both children go into the same cell, and the later one, the bar, is drawn over the
			// background image.
			_navigation.Children.Add(Background, 0, 1);
			_navigation.Children.Add(NavigationBar, 0, 1);
            // A local named like the _BouncedTitle field hides it here; this stack becomes the
            // dialog's orange 45-unit title strip.
            StackLayout _BouncedTitle = new StackLayout { HeightRequest = 45, HorizontalOptions = LayoutOptions.FillAndExpand, Spacing = 0, BackgroundColor = Color.FromHex("#ffa509") };
            _BouncedTitle.Children.Add(BouncedTitle);
            BouncedTitleLayout = _BouncedTitle;

            StackLayout _AshesShadow = new StackLayout { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand };
            _AshesShadow.BackgroundColor = Color.FromHex("#333333");
            // Half opacity over #333333 dims the page behind instead of hiding it.
            _AshesShadow.Opacity = 0.5;
            AshesShadow = _AshesShadow;
            // The dimming layer and the dialog have separate visibility flags, so the page model
            // is expected to switch isAshesShadow and isBouncedLayout together.
            AshesShadow.SetBinding(StackLayout.IsVisibleProperty, "isAshesShadow");


            // Across this row, two 150-unit buttons, the 10-unit margins at the join and 15 units
            // of padding on each side add up to 150 + 10 + 10 + 150 + 30 = 350 units.
            StackLayout _BtnLayout = new StackLayout { HorizontalOptions = LayoutOptions.Center, Padding = new Thickness(15,0,15,20), Spacing = 0, Orientation = StackOrientation.Horizontal };
            _BtnLayout.Children.Add(ConfirmBtn);
            _BtnLayout.Children.Add(CancelBtn);
            BtnLayout = _BtnLayout;

            StackLayout _BouncedLayout = new StackLayout { HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center };
            _BouncedLayout.BackgroundColor = Color.FromHex("#ffffff");
            // The dialog is 40 units narrower than the screen, 20 on each side when centred; for
            // example, a ScreenW of 375 gives a width of 335.
            _BouncedLayout.WidthRequest = ScreenW-40;
            BouncedLayout = _BouncedLayout;
            // Children stack top to bottom: title strip, the three messages, then the button row.
            BouncedLayout.Children.Add(BouncedTitleLayout);
            BouncedLayout.Children.Add(MessageOne);
            BouncedLayout.Children.Add(MessageTwo);
            BouncedLayout.Children.Add(MessageThree);
            BouncedLayout.Children.Add(BtnLayout);
            BouncedLayout.SetBinding(StackLayout.IsVisibleProperty, "isBouncedLayout");

			// The bar sits above the web view in a vertical stack with no spacing between them.
			WholeLayout.Children.Add(NavigationBar);
			WholeLayout.Children.Add(MiniShopH);
			// Insertion order sets the drawing order in the shared cell: page content at the
			// bottom, the dimming layer over it and the dialog on top.
			WholeGrid.Children.Add(WholeLayout, 0, 1);
            WholeGrid.Children.Add(AshesShadow, 0, 1);
            WholeGrid.Children.Add(BouncedLayout, 0, 1);
		}
		#endregion
    }
}
