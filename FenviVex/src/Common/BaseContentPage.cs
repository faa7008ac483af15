/*
 * Serves as a base Xamarin.Forms page that hides the native navigation bar, binds IsBusy to a
 * PageBusy property on the binding context, and resolves device-type, theme and analytics services
 * from the FreshIOC container. Subclasses set the public text, icon, visibility and margin fields
 * first, then call InitTitleLayout or InitTitleLayoutMargin. Those calls build the five title-bar
 * views from the field values and append the bar to baseLayout, so later field changes do not
 * reach views already built. Taps go through overridable gesture factories to virtual handlers.
 * The left icon and the hardware back button both pop the page model.
 */
using System;
using AsNum.XFControls;
using FreshMvvm;
using FenviVex.Services;
using Plugin.Settings;
using Xamarin.Forms;

namespace FenviVex.Common
{
    public class BaseContentPage : ContentPage
    {
        /// <summary>
        /// Image file names copied into the icons when GetLeftIcon and GetRightIcon run; assign
        /// them before InitTitleLayout, since changing them afterwards leaves the existing images
        /// as they are.
        /// </summary>
        public string LeftIcon = "return_new.png";
        public string RightIcon = "next.png";
        /// <summary>
        /// Zero converts implicitly to a uniform Thickness of 0. While it stays zero,
        /// GetTitleCenterView binds the title margin to TitleMargin on the binding context;
        /// InitTitleLayoutMargin replaces it with a fixed one-sided margin.
        /// </summary>
        public Thickness titleThickness = 0;
      
        /// <summary>
        /// Label texts, read only at the moment the label views are created.
        /// </summary>
        public string TitleName;
        public string LeftText;
        public string RightText;
        /// <summary>
        /// Hold the views from the latest Get* call; each call creates a new view and overwrites
        /// the field, so after a second InitTitleLayout these point at the newest bar.
        /// </summary>
        public Label labelTitle;
        public Image iconLeft;
        public Image iconRight;
        public Label labelLeft;
        public Label labelRight;
        /// <summary>
        /// Initial IsVisible values copied into the views: the title and left icon show by default,
        /// while the side labels stay hidden unless set to true before the bar is built.
        /// </summary>
        public bool TitleName_Visible = true;
        public bool LeftIcon_Visible = true;
        public bool LeftText_Visible;
        public bool RightIcon_Visible;
        public bool RightText_Visible;

        //主布局
        public StackLayout baseLayout = new StackLayout() { Orientation = StackOrientation.Vertical, Spacing = 0 };
        //标题布局
        public StackLayout titleLayout = new StackLayout();

        /// <summary>
        /// Hides Page.Title rather than overriding it, so code holding this page as a Page reads
        /// and writes the base property directly. The setter ignores equal strings, raises
        /// PropertyChanged named Title, and copies the value to the base Title only on iOS; on
        /// other platforms the base Title is left untouched.
        /// </summary>
        private string _title;
        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                if (string.Equals(_title, value))
                {
                    return;
                }

                _title = value;
                OnPropertyChanged();

                if (Device.RuntimePlatform == Device.iOS)
                {
                    base.Title = _title;
                }
            }
        }

        /// <summary>
        /// Set in the constructor from the container; if resolution throws it stays null, and the
        /// catch blocks in OnAppearing and OnDisappearing absorb the resulting exception.
        /// </summary>
        private IAnalyticsService _analyticsService;
        public IAnalyticsService AnalyticsService
        {
            get
            {
                return _analyticsService;
            }

            set
            {
                if (Equals(_analyticsService, value))
                {
                    return;
                }

                _analyticsService = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Null when no BindingContext is set or it is not a BasePageModel; both back paths check
        /// this before popping.
        /// </summary>
        public BasePageModel ViewModel
        { 
            get
            { 
                return BindingContext as BasePageModel;
            }
        }


        /// <summary>
        /// The iOS device check runs outside the try block, so a failure resolving IDeviceTypServer
        /// escapes the constructor, whereas failures resolving the theme or analytics service are
        /// swallowed and leave AnalyticsService null.
        /// </summary>
        public BaseContentPage()
        {
            BackgroundColor = Color.White;

            if (Device.RuntimePlatform == Device.iOS) 
            {
                var deviceType = FreshIOC.Container.Resolve<IDeviceTypServer>();
                var deviceTypeStr = deviceType.GetDeviceTypeStrFunc();
                // Only this exact device string adds 34 units of bottom padding; any other value,
                // null included, keeps the default padding.
                if (deviceTypeStr == "IPHONE_SIZE_5.8") 
                {
                    Padding = new Thickness(0, 0, 0, 34);
                }
            }

            // With the native bar hidden, the custom title bar or the CreateNavigation grid takes
            // its place; the IsBusy binding resolves against whatever BindingContext is assigned
            // later.
            NavigationPage.SetHasNavigationBar(this, false);
            this.SetBinding(Page.IsBusyProperty, "PageBusy");

            BackgroundColor = Color.FromHex("#ffa509");
            try
            {
                BackgroundColor = Color.White;

                // Status bar theming runs on every platform except iOS; the null-conditional call
                // skips it if the container returns null.
                if (Device.RuntimePlatform != Device.iOS)
                {
                    var themeservice = FreshIOC.Container.Resolve<IThemeService>();
                    themeservice?.ApplyThemeStatusBar();
                }

                // 统计页面
                AnalyticsService = FreshIOC.Container.Resolve<IAnalyticsService>();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns an empty orange grid that the caller must fill and place. Row heights: on iOS
        /// with the 5.8 device string the rows are 40 and 44 (84 total), on other iOS devices 20
        /// and 44, and on other platforms a single 56 row. Columns are auto, star, auto, so the
        /// middle column takes whatever width the two sides leave.
        /// </summary>
        public Grid CreateNavigation()
        {
            var rootGrid = new Grid() 
            {
                RowSpacing = 0,
                ColumnSpacing = 0,
                BackgroundColor = Color.FromHex("#ffa509")
            };

            int paddingTop = 20;
            if (Device.RuntimePlatform == Device.iOS) 
            {
                var deviceType = FreshIOC.Container.Resolve<IDeviceTypServer>();
                var deviceTypeStr = deviceType.GetDeviceTypeStrFunc();
                if (deviceTypeStr == "IPHONE_SIZE_5.8") 
                {
                    paddingTop = 40;
                }

                rootGrid.RowDefinitions = new RowDefinitionCollection()
                {
                    new RowDefinition(){ Height = paddingTop },
                    new RowDefinition() { Height = 44 }
                };
            }
            else
            {
                rootGrid.RowDefinitions = new RowDefinitionCollection()
                {
                    new RowDefinition() { Height = 56 }
                };
            }
           
            rootGrid.ColumnDefinitions = new ColumnDefinitionCollection()
            {
                new ColumnDefinition(){ Width = GridLength.Auto },
                new ColumnDefinition(){ Width = new GridLength(1, GridUnitType.Star)  },
                new ColumnDefinition(){ Width = GridLength.Auto }
            };
            return rootGrid;
        }

        protected override void OnAppearing()
        {
            try
            {
                // GetType().Name reports the concrete subclass name, not BaseContentPage. Any
                // exception, including one from a null AnalyticsService, is swallowed before
                // base.OnAppearing runs.
                AnalyticsService.TrackAppearing(GetType().Name);
            }
            catch (Exception)
            {

            }

            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            try
            {
              // Same tracking as OnAppearing, with any exception swallowed.
              AnalyticsService.TrackDisAppearing(GetType().Name);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 初始化标题布局
        /// </summary>
        public void InitTitleLayout()
        {
            // Each call builds a fresh bar and appends it to baseLayout, so calling it twice
            // stacks two bars; baseLayout itself is not placed on the page here. Top padding is 10
            // off iOS, 20 on iOS and 40 on the 5.8 device string.
            titleLayout = new StackLayout()
            {
                BackgroundColor = Color.FromHex("#ffa509"),
                HeightRequest = 40,
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(10, 10, 10, 6),
                Orientation = StackOrientation.Horizontal
            };

            baseLayout.Children.Add(titleLayout);
            int paddingTop = 20;
            if (Device.RuntimePlatform == Device.iOS)
            {
                var deviceType = FreshIOC.Container.Resolve<IDeviceTypServer>();
                var deviceTypeStr = deviceType.GetDeviceTypeStrFunc();
                if (deviceTypeStr == "IPHONE_SIZE_5.8") 
                {
                    paddingTop = 40;
                }
                titleLayout.Padding = new Thickness(10, paddingTop, 10, 6);
            }
            // Children are added left to right in this order. GetTitleCenterView is the only
            // virtual builder, so a subclass can swap the center view and keep the side controls.
            titleLayout.Children.Add(GetLeftIcon());
            titleLayout.Children.Add(GetLeftLabel());
            titleLayout.Children.Add(GetTitleCenterView());
            titleLayout.Children.Add(GetRightLabel());
            titleLayout.Children.Add(GetRightIcon());
        }

        public void InitTitleLayoutMargin(string ori, int marin)
        {
            // Only the exact string right puts the margin on the right; any other value, null
            // included, puts it on the left. For example, ("right", 30) gives Thickness(0, 0, 30,
            // 0). Passing 0 leaves titleThickness equal to zero, so the title falls back to the
            // TitleMargin binding.
            if (ori == "right")
            {
                titleThickness = new Thickness(0, 0, marin,0);
            }
            else {
                titleThickness = new Thickness(marin,0, 0, 0);
            }

            InitTitleLayout();
        }

        /// <summary>
        /// 标题布局 中间View
        /// </summary>
        /// <returns></returns>
        public virtual View GetTitleCenterView()
        {
            // Text, visibility and margin are read from the fields now. The tap recognizer comes
            // from GetCenterClickGesture, so overriding that factory or OnCenterClick changes what
            // a center tap does.
            labelTitle = new Label();
            labelTitle.Text = TitleName;
            labelTitle.IsVisible = TitleName_Visible;
            labelTitle.TextColor = Color.FromHex("#ffffff");
            labelTitle.HorizontalTextAlignment = TextAlignment.Center;
            labelTitle.HorizontalOptions = LayoutOptions.CenterAndExpand;
            labelTitle.VerticalOptions = LayoutOptions.Center;
            labelTitle.FontSize = 18;
            labelTitle.Margin = titleThickness;
            labelTitle.GestureRecognizers.Add(GetCenterClickGesture());

            // This binding replaces the zero margin assigned above with the TitleMargin value from
            // the binding context.
            if (titleThickness == 0)
            {
                labelTitle.SetBinding(View.MarginProperty,"TitleMargin");
            }
            return labelTitle;
        }

        /// <summary>
        /// 标题布局 左侧Icon
        /// </summary>
        /// <returns></returns>
        public View GetLeftIcon()
        {
            // The left icon is 36 by 24 with Aspect.Fill, so the image stretches to that box. Its
            // tap goes through GetLeftIconClickGesture, which by default calls OnBackClick.
            iconLeft = new Image()
            {
                Aspect = Aspect.Fill
            };

            iconLeft.HorizontalOptions = LayoutOptions.Start;
            iconLeft.VerticalOptions = LayoutOptions.Center;
            iconLeft.Source = LeftIcon ;
            iconLeft.HeightRequest = 24;
            iconLeft.WidthRequest = 36;
            iconLeft.IsVisible = LeftIcon_Visible;

            iconLeft.GestureRecognizers.Add(GetLeftIconClickGesture());

            return iconLeft;
        }

        /// <summary>
        /// 标题布局 右侧Icon
        /// </summary>
        /// <returns></returns>
        public View GetRightIcon()
        {
            iconRight = new Image()
            {
                Aspect = Aspect.Fill,
                HeightRequest = 18,
                WidthRequest = 18
            };

            iconRight.HorizontalOptions = LayoutOptions.End;
            iconRight.VerticalOptions = LayoutOptions.Center;
            iconRight.Source = RightIcon;
            // These size requests replace the 18 set in the initializer, so the icon ends at 20 by
            // 20.
            iconRight.HeightRequest = 20;
            iconRight.WidthRequest = 20;
            // Visibility comes from a RightIconVisible property on the binding context, not from
            // the boolean fields.
            iconRight.SetBinding(View.IsVisibleProperty, "RightIconVisible");


            iconRight.GestureRecognizers.Add(GetRightIconClickGesture());

            return iconRight;
        }

        /// <summary>
        /// 标题布局 左侧文字
        /// </summary>
        /// <returns></returns>
        public View GetLeftLabel()
        {
            // Text and visibility are copied from LeftText and LeftText_Visible, in a fixed 60 by
            // 20 box at size 14.
            labelLeft = new Label();
            labelLeft.Text = LeftText;
            labelLeft.IsVisible = LeftText_Visible;
            labelLeft.TextColor = Color.FromHex("#ffffff");
            labelLeft.HorizontalTextAlignment = TextAlignment.Start;
            labelLeft.HorizontalOptions = LayoutOptions.Start;
            labelLeft.VerticalOptions = LayoutOptions.Center;
            labelLeft.FontSize = 14;
            labelLeft.HeightRequest = 20;
            labelLeft.WidthRequest = 60; 
            labelLeft.GestureRecognizers.Add(GetLeftTextClickGesture());


            return labelLeft;
        }

        /// <summary>
        /// 标题布局 右侧文字
        /// </summary>
        /// <returns></returns>
        public View GetRightLabel()
        {
            // Mirror of GetLeftLabel, aligned to the end and fed from RightText and
            // RightText_Visible.
            labelRight = new Label();
            labelRight.Text = RightText;
            labelRight.IsVisible = RightText_Visible;
            labelRight.TextColor = Color.FromHex("#ffffff");
            labelRight.HorizontalTextAlignment = TextAlignment.End;
            labelRight.HorizontalOptions = LayoutOptions.End;
            labelRight.VerticalOptions = LayoutOptions.Center;
            labelRight.FontSize = 14;
            labelRight.HeightRequest = 20;
            labelRight.WidthRequest = 60;
            labelRight.GestureRecognizers.Add(GetRightTextClickGesture());

            return labelRight;
        }

        /// <summary>
        /// Default handler for the left icon: it pops the current page model when one is bound and
        /// otherwise does nothing; override it to intercept back taps from the title bar.
        /// </summary>
        public virtual void OnBackClick(object obj, EventArgs args)
        {
            if (ViewModel != null)
            {
                ViewModel.PopPageModel();
            }
        }

        /// <summary>
        /// Empty hooks for the other bar taps. The recognizers are already wired to them, so a
        /// subclass overrides only the hook it needs.
        /// </summary>
        public virtual void OnLeftTextClick(object obj, EventArgs args)
        {
        }

        public virtual void OnRightIconClick(object obj, EventArgs args)
        {
        }

        public virtual void OnRightTextClick(object obj, EventArgs args)
        {
        }

        public virtual void OnCenterClick(object obj, EventArgs args)
        {
        }

        /// <summary>
        /// 右侧文字点击事件
        /// </summary>
        /// <returns></returns>
        public virtual TapGestureRecognizer GetRightTextClickGesture()
        {
            // Each factory call returns a new recognizer, so every view built gets its own.
            // Because the handler is virtual, the subclass override runs through this wiring.
            var tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += OnRightTextClick;

            return tapGestureRecognizer;
        }

        /// <summary>
        /// 右侧Icon点击事件
        /// </summary>
        /// <returns></returns>
        public virtual TapGestureRecognizer GetRightIconClickGesture()
        {
            var tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += OnRightIconClick;

            return tapGestureRecognizer;
        }

        /// <summary>
        /// 左侧Icon点击事件
        /// </summary>
        /// <returns></returns>
        public virtual TapGestureRecognizer GetLeftIconClickGesture()
        {
            var tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += OnBackClick;

            return tapGestureRecognizer;
        }

        /// <summary>
        /// 左侧文字点击事件
        /// </summary>
        /// <returns></returns>
        public virtual TapGestureRecognizer GetLeftTextClickGesture()
        {
            var tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += OnLeftTextClick;

            return tapGestureRecognizer;
        }

        /// <summary>
        /// 标题布局中间View点击事件
        /// </summary>
        /// <returns></returns>
        public virtual TapGestureRecognizer GetCenterClickGesture()
        {
            var tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += OnCenterClick;

            return tapGestureRecognizer;
        }

        /// <summary>
        /// Always returns true, which tells Xamarin.Forms the back press is handled, so default
        /// platform back navigation never runs. The page leaves only through PopPageModel, and with
        /// no ViewModel the press does nothing.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            if (ViewModel != null)
            {
                ViewModel.PopPageModel();
            }
            return true;
        }
    }
}
