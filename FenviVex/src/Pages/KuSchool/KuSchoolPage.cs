/*
 * Hosts a web view whose source is bound to the page model's KuWebSource, with a thin progress bar
 * above it and a bottom toolbar for back, forward, refresh and stop. The constructor calls
 * InitCtrls to build and wire the controls, then SetLayouts to arrange them, and the order
 * matters: SetLayouts adds controls that InitCtrls creates, and the navigation handlers use
 * CloseGrid, which only SetLayouts creates. Navigation events swap the stop and refresh controls
 * and drive the bar, property changes on the web view recolor the back and forward icons, and the
 * header's left text and the hardware back key either step back in web history or pop the page
 * model.
 */
using System;
using Xamarin.Forms;
using FenviVex.Common;
using FenviVex.PageModels.KuSchool;
using FenviVex.Control;
using FenviVex.Helpers;
using System.ComponentModel;
namespace FenviVex.Pages.KuSchool
{
    /// <summary>
    /// Derives from BaseContentPage, whose header (baseLayout, TitleName, LeftText and the
    /// left-text click) becomes the top row of this page.
    /// </summary>
    public class KuSchoolPage : BaseContentPage
    {
        /// <summary>
        /// Each settable property below follows one pattern: the setter returns early when the same
        /// instance is assigned, and otherwise stores it and raises PropertyChanged under the
        /// property's name.
        /// </summary>
        Label _close;
        public Label Close
        {
            get { return _close; }
            set
            {
                if (Equals(_close, value)) return;
                _close = value; OnPropertyChanged();
            }
        }

        Label _kuTitle;
        public Label KuTitle
        {
            get { return _kuTitle; }
            set
            {
                if (Equals(_kuTitle, value)) return;
                _kuTitle = value; OnPropertyChanged();
            }
        }

        BoxView _fillRight;//透明填充
        public BoxView FillRight
        {
            get { return _fillRight; }
            set
            {
                if (Equals(_fillRight, value)) return;
                _fillRight = value; OnPropertyChanged();
            }
        }

        StackLayout _titleLayout;
        public StackLayout TitleLayout
        {
            get { return _titleLayout; }
            set
            {
                if (Equals(_titleLayout, value)) return;
                _titleLayout = value; OnPropertyChanged();
            }
        }
        Image _forward;//前进按钮
        public Image Forward
        {
            get { return _forward; }
            set
            {
                if (Equals(_forward, value)) return;
                _forward = value; OnPropertyChanged();
            }
        }
        /// <summary>
        /// A transparent box, 49 high, sits over the forward icon and takes its taps, so the hit
        /// area is far larger than the 22x22 image.
        /// </summary>
        BoxView _forwardBox;//前进按钮
        public BoxView ForwardBox
        {
            get { return _forwardBox; }
            set
            {
                if (Equals(_forwardBox, value)) return;
                _forwardBox = value; OnPropertyChanged();
            }
        }
        Image _back;// 后退按钮
        public Image Back
        {
            get { return _back; }
            set
            {
                if (Equals(_back, value)) return;
                _back = value; OnPropertyChanged();
            }
        }
        /// <summary>
        /// A transparent tap target over the back icon, like ForwardBox.
        /// </summary>
        BoxView _backBox;// 后退按钮
        public BoxView BackBox
        {
            get { return _backBox; }
            set
            {
                if (Equals(_backBox, value)) return;
                _backBox = value; OnPropertyChanged();
            }
        }
        Image _refresh;//刷新按钮
        public Image Refresh
        {
            get { return _refresh; }
            set
            {
                if (Equals(_refresh, value)) return;
                _refresh = value; OnPropertyChanged();
            }
        }
        Grid _refreshGrid;//刷新按钮layout
        public Grid RefreshGrid
        {
            get { return _refreshGrid; }
            set
            {
                if (Equals(_refreshGrid, value)) return;
                _refreshGrid = value; OnPropertyChanged();
            }
        }
        Image _closetrue;//关闭按钮
        public Image Closetrue
        {
            get { return _closetrue; }
            set
            {
                if (Equals(_closetrue, value)) return;
                _closetrue = value; OnPropertyChanged();
            }
        }
        /// <summary>
        /// A transparent 49x49 tap target laid over Closetrue inside CloseGrid.
        /// </summary>
        BoxView _closeBox;//关闭按钮
        public BoxView CloseBox
        {
            get { return _closeBox; }
            set
            {
                if (Equals(_closeBox, value)) return;
                _closeBox = value; OnPropertyChanged();
            }
        }
        /// <summary>
        /// Holds the stop icon and its tap box in one cell; it is hidden at rest and shown only
        /// while a page loads.
        /// </summary>
        Grid _closeGrid;//关闭按钮layout
        public Grid CloseGrid
        {
            get { return _closeGrid; }
            set
            {
                if (Equals(_closeGrid, value)) return;
                _closeGrid = value; OnPropertyChanged();
            }
        }
        /// <summary>
        /// Holds the visible back and forward icons; ForwardBox_BackBoxLayout holds their tap
        /// boxes.
        /// </summary>
        StackLayout _forward_BackLayout;//前进后退layout
        public StackLayout Forward_BackLayout
        {
            get { return _forward_BackLayout; }
            set
            {
                if (Equals(_forward_BackLayout, value)) return;
                _forward_BackLayout = value; OnPropertyChanged();
            }
        }

        StackLayout _forwardBox_BackBoxLayout;//前进后退layout
        public StackLayout ForwardBox_BackBoxLayout
        {
            get { return _forwardBox_BackBoxLayout; }
            set
            {
                if (Equals(_forwardBox_BackBoxLayout, value)) return;
                _forwardBox_BackBoxLayout = value; OnPropertyChanged();
            }
        }

        /// <summary>
        /// A single-cell grid that stacks the icon row and the tap-box row in the same cell, so the
        /// boxes lie over the icons.
        /// </summary>
        Grid _forward_BackGrid;
        public Grid Forward_BackGrid
        {
            get { return _forward_BackGrid; }
            set
            {
                if (Equals(_forward_BackGrid, value)) return;
                _forward_BackGrid = value; OnPropertyChanged();
            }
        }
        StackLayout _bottomLayout;//底部layout
        public StackLayout BottomLayout
        {
            get { return _bottomLayout; }
            set
            {
                if (Equals(_bottomLayout, value)) return;
                _bottomLayout = value; OnPropertyChanged();
            }
        }
        StackLayout _refreshLayout;
        public StackLayout RefreshLayout
        {
            get { return _refreshLayout; }
            set
            {
                if (Equals(_refreshLayout, value)) return;
                _refreshLayout = value; OnPropertyChanged();
            }
        }
        CustomWebView2 _kuWeb;
        public CustomWebView2 KuWeb
        {
            get { return _kuWeb; }
            set
            {
                if (Equals(_kuWeb, value)) return;
                _kuWeb = value; OnPropertyChanged();
            }
        }
        StackLayout _wholeLayout;
        public StackLayout WholeLayout
        {
            get { return _wholeLayout; }
            set
            {
                if (Equals(_wholeLayout, value)) return;
                _wholeLayout = value; OnPropertyChanged();
            }
        }
        CustomProgressBar _webPg;//进度条
        public CustomProgressBar WebPg
        {
            get { return _webPg; }
            set
            {
                if (Equals(_webPg, value)) return;
                _webPg = value; OnPropertyChanged();
            }
        }
        /// <summary>
        /// Set to the web view's source when a navigation starts.
        /// </summary>
        WebViewSource _loding;
        public WebViewSource loding
        {
            get { return _loding; }
            set
            {
                if (Equals(_loding, value)) return;
                _loding = value; OnPropertyChanged();
            }
        }
        /// <summary>
        /// Set to the web view's source when a navigation finishes.
        /// </summary>
        WebViewSource _end;
        public WebViewSource end
        {
            get { return _end; }
            set
            {
                if (Equals(_end, value)) return;
                _end = value; OnPropertyChanged();
            }
        }
        /// <summary>
        /// Casts the binding context; this is null when no context is set or when it is of another
        /// type.
        /// </summary>
        public KuSchoolPageModel PageModel
        {
            get { return this.BindingContext as KuSchoolPageModel; }
        }
        public KuSchoolPage()
        {
            // Hides the navigation bar, because the base page's own header row stands in for it.
            this.SetValue(NavigationPage.HasNavigationBarProperty, false);
            if (Device.RuntimePlatform == "iOS")
            {
                this.Padding = new Thickness(0, 0.0, 0, 0);
            }
            this.BackgroundColor = Color.White;
            // InitCtrls must run before SetLayouts, which adds the controls that InitCtrls
            // creates; Content is set last, once WholeLayout exists.
            InitCtrls();
            SetLayouts();
            this.Content = WholeLayout;
        }

        public void InitCtrls()
        {
            // Header settings from the base page: the left side shows text instead of an icon, and
            // the 60-unit right margin offsets the title.
            this.TitleName = "酷学堂";
            this.LeftText_Visible = true;
            this.LeftIcon_Visible = false;
            this.LeftText =  "关闭";
            titleThickness = new Thickness(0, 0, 60, 0);
            InitTitleLayout();
            KuWeb = new CustomWebView2()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
            };
            // The page shows whatever URL or HTML the binding context exposes as KuWebSource.
            KuWeb.SetBinding(WebView.SourceProperty, "KuWebSource");
            // The bar starts at 0.02 so a sliver shows before the first navigation event.
            WebPg = new CustomProgressBar()
            {
                BackgroundColor = Color.Transparent,
                VerticalOptions = LayoutOptions.Fill,
                Margin = new Thickness(0, 0, 0, 0),
                Progress = 0.02,
            };
            if (Device.RuntimePlatform == "Android")
            {
                // On Android the bar is pinned to a height of 4.
                WebPg.HeightRequest = 4;
            }
                //   设置属性监听 ,网页不是加载完成，属性仍然可以变化！
                 ((INotifyPropertyChanged)KuWeb).PropertyChanged+= KuWeb_PropertyChanged;
            //加载中
            KuWeb.Navigating += KuWeb_Navigating;
            //加载完成
            KuWeb.Navigated += KuWeb_Navigated;
            // Binds the web view's refresh and stop command properties to the page model's Refresh
            // and StopLoding members.
            KuWeb.SetBinding(CustomWebView2.RefreshCommandProperty, "Refresh");
            KuWeb.SetBinding(CustomWebView2.StopLodingCommandProperty, "StopLoding");
            //下一个
            Forward = new Image()
            {
                Aspect = Aspect.AspectFit,
                HeightRequest=22,
                WidthRequest=22,
                Source = "forwardfalse.png",
                Margin = new Thickness(0, 0, 30, 0),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
            };
            // FillAndExpand lets the box share the 136-wide strip with BackBox.
            ForwardBox = new BoxView()
            {
                HeightRequest = 49,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.Transparent,
            };
            // A tap on this box calls GoForward on the web view.
            var forwardGesture = new TapGestureRecognizer();
            forwardGesture.Tapped += ForwardGesture_Tapped;
            ForwardBox.GestureRecognizers.Add(forwardGesture);

            //上一个
            Back = new Image()
            {
                Aspect = Aspect.AspectFit,
                HeightRequest = 22,
                WidthRequest=22,
                Margin = new Thickness(22, 0, 40, 0),
                Source = "backfalse.png",
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
            };
            // The back icon's tap target; together with ForwardBox it fills
            // ForwardBox_BackBoxLayout.
            BackBox = new BoxView()
            {
                HeightRequest = 49,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.Transparent,
            };
            // A tap on this box calls GoBack on the web view.
            var backGesture = new TapGestureRecognizer();
            backGesture.Tapped += BackGesture_Tapped;
            BackBox.GestureRecognizers.Add(backGesture);
            //刷新
            Refresh = new Image()
            {
                Aspect = Aspect.AspectFit,
                HeightRequest = 22,
                WidthRequest = 22,
                Margin = new Thickness(0, 0,22, 0),
                Source = "refresh.png",
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions =LayoutOptions.CenterAndExpand,
            };
            // The refresh icon takes taps on itself, with no separate box over it.
            var RefreshGesture = new TapGestureRecognizer();
            RefreshGesture.Tapped += Refreshgesture_Tapped;
            Refresh.GestureRecognizers.Add(RefreshGesture);
            Refresh.IsVisible = true;

            //打叉
            Closetrue = new Image()
            {
                Aspect = Aspect.AspectFit,
                HeightRequest = 22,
                WidthRequest = 22,
                Margin = new Thickness(0, 0, 22, 0),
                Source = "closetrue.png",
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
            };
            CloseBox = new BoxView()
            {
                HeightRequest = 49,
                WidthRequest = 49,
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.FillAndExpand,
            };
            var CloseGesture = new TapGestureRecognizer();
            // Unlike the other buttons, the stop tap has no handler in this class; it runs the
            // StopCommand that the binding context provides.
            CloseGesture.SetBinding(TapGestureRecognizer.CommandProperty, "StopCommand");
            CloseBox.GestureRecognizers.Add(CloseGesture);
        }

        /// <summary>
        /// Shows the loading state first, so the bar moves at once, then asks the page model to
        /// reload.
        /// </summary>
        void Refreshgesture_Tapped(object sender, EventArgs e)
        {
            Navigating();
            //关键代码  刷新页面
            PageModel.Refresh();
        }

        /// <summary>
        /// Fills the bar, turns it orange and puts refresh back in place of stop, undoing what
        /// Navigating did.
        /// </summary>
        private void KuWeb_Navigated(object sender, WebNavigatedEventArgs e)
        {
            end = KuWeb.Source;
            WebPg.Progress = 1;
            WebPg.BackgroundColor = Color.FromHex("#ffa509");
            CloseGrid.IsVisible = false;
            Refresh.IsVisible = true;
        }

        void KuWeb_Navigating(object sender, WebNavigatingEventArgs e)
        {
            Navigating();
        }
        /// <summary>
        /// Resets the bar to a white 0.01, shows stop and hides refresh, then animates linearly
        /// toward 0.9 over 3000 ms. Halfway through, at 1500 ms, the bar stands near 0.01 + 0.89 ×
        /// 0.5 = 0.455. The bar reaches 1 only when KuWeb_Navigated sets it.
        /// </summary>
        public void Navigating()
        {
            //进度条
            WebPg.BackgroundColor = Color.FromHex("#ffffff");
            WebPg.Progress = 0.01;
            CloseGrid.IsVisible = true;
            Refresh.IsVisible = false;
            // Records the source at the start of loading, alongside end, which KuWeb_Navigated
            // sets.
            loding = KuWeb.Source;
            WebPg.ProgressTo(0.9, 3000, Easing.Linear);
        }

        /// <summary>
        /// Runs on every property change of the web view, not only on navigation, and reads
        /// CanGoBack and CanGoForward afresh each time, so the icons follow the history even when
        /// other properties are what changed.
        /// </summary>
        void KuWeb_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The "true" and "false" image pairs mark whether that history step is possible.
            if (KuWeb.CanGoBack)
            {
                Back.Source = "backtrue.png";
            }
            else
            {
                Back.Source = "backfalse.png";
            }
            if (KuWeb.CanGoForward)
            {
                Forward.Source = "forwardtrue.png";
            }
            else
            {
                Forward.Source = "forwardfalse.png";
            }
        }
        void BackGesture_Tapped(object sender, EventArgs e)
        {
            // Runs on every tap, whatever icon the back button is showing.
            KuWeb.GoBack();
        }
        void ForwardGesture_Tapped(object sender, EventArgs e)
        {
            KuWeb.GoForward();
        }
        /// <summary>
        /// Builds the page as a vertical stack with no spacing: base header, progress bar, web
        /// view, then the 49-high bottom bar.
        /// </summary>
        public void SetLayouts()
        {
            /// 主布局
            WholeLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Padding = new Thickness(0, 0, 0, 0),
            };
            // baseLayout is the header row that the base page provides.
            WholeLayout.Children.Add(this.baseLayout);
            WholeLayout.Children.Add(WebPg);
            WholeLayout.Children.Add(KuWeb);
          
            // Built with the refresh icon but not added to WholeLayout here; the bottom bar adds
            // Refresh itself.
            RefreshLayout = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HeightRequest =49,
                Spacing = 0,
                BackgroundColor=Color.Red,
            };
            RefreshLayout.Children.Add(Refresh);
            
            Forward_BackGrid = new Grid()
            {
                RowSpacing = 0,
                ColumnSpacing = 0,
                Padding = new Thickness(0, 0, 0, 0),

            };
            // One star row and one star column give the grid a single cell that fills it.
            Forward_BackGrid.RowDefinitions.Add((new RowDefinition { Height = new GridLength(1, GridUnitType.Star) }));
            Forward_BackGrid.ColumnDefinitions.Add((new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) }));
            
            // 136 wide, so the two tap boxes each take about 68 when they expand equally.
            ForwardBox_BackBoxLayout = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.Start,
                HeightRequest = 49,
                WidthRequest=136,
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
            };
            ForwardBox_BackBoxLayout.Children.Add(BackBox);
            ForwardBox_BackBoxLayout.Children.Add(ForwardBox);
            Forward_BackLayout = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.Start,
                HeightRequest = 49,
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
            };
            Forward_BackLayout.Children.Add(Back);
            Forward_BackLayout.Children.Add(Forward);
            // The icons and the boxes share cell 0,0; the boxes are added second, so they lie on
            // top and take the taps.
            Forward_BackGrid.Children.Add(Forward_BackLayout,0,0);
            Forward_BackGrid.Children.Add(ForwardBox_BackBoxLayout,0,0);
            
           
            CloseGrid = new Grid()
            {
                RowSpacing = 0,
                ColumnSpacing = 0,
                Padding = new Thickness(0, 0, 0, 0),
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
            };
            CloseGrid.RowDefinitions.Add((new RowDefinition { Height = new GridLength(1, GridUnitType.Star) }));
            CloseGrid.ColumnDefinitions.Add((new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) }));
            CloseGrid.Children.Add(Closetrue, 0, 0);
            CloseGrid.Children.Add(CloseBox, 0, 0);
            // Hidden until Navigating shows it, so at rest the toolbar shows refresh rather than
            // stop.
            CloseGrid.IsVisible = false;
            
            BottomLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.End,
                HeightRequest =49,
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
                BackgroundColor = Color.FromHex("#f9f9f9"),
            };
            // Left to right: back and forward, refresh, stop; refresh and stop both expand toward
            // the end.
            BottomLayout.Children.Add(Forward_BackGrid);
            BottomLayout.Children.Add(Refresh);
            BottomLayout.Children.Add(CloseGrid);
            WholeLayout.Children.Add(BottomLayout);
        }
        /// <summary>
        /// Closing steps back once, clears the source so the page stops showing content, pops the
        /// page model if one is set, and then runs the base handling.
        /// </summary>
        public override void OnLeftTextClick(object obj, EventArgs args)
        {
            KuWeb.GoBack();
            KuWeb.Source = "";
            if (ViewModel != null)
            {
                ViewModel.PopPageModel();
            }
             base.OnLeftTextClick(obj, args);
        }
        /// <summary>
        /// Returning true always consumes the key: it first walks back through web history, and
        /// only leaves the page through the page model once no history is left. When no history
        /// remains and no ViewModel is set, the key does nothing.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            if (KuWeb.CanGoBack)
            {
                KuWeb.GoBack();
            }
            else if (ViewModel != null)
            {
                ViewModel.PopPageModel();
            }
            return true;
        }
    }
}
