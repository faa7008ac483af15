/*
 * Builds a Xamarin.Forms page with three captioned text sections (core selling points, location,
 * surrounding facilities) that sit in a scroll view under the page's inherited title area, plus a
 * second page that fills itself with a custom web view. The constructor runs steps in a fixed
 * order: it reads the main page size, sets the title fields, calls InitTitleLayout, then InitCtrls
 * creates the labels, and SetLayouts nests them into per-section stacks. Caption labels carry
 * fixed text, while body text and most visibility come from data bindings resolved against
 * whatever BindingContext the page is given. Every view is held in a property whose setter raises
 * PropertyChanged only when a different instance is assigned.
 */
using FenviVex.Common;
using Xamarin.Forms;

namespace FenviVex.Pages.MiniShop
{
    //项目介绍
    public class ProjectIntroductionPage : BaseContentPage
    {
        //核心卖点
        Label keySellingPoint;
        /// <summary>
        /// The setter compares with Equals, so assigning the same Label again returns early and
        /// raises no change notification; the string passed to OnPropertyChanged must match the
        /// property name for binding listeners to react.
        /// </summary>
        public Label KeySellingPoint
        {
            get { return keySellingPoint; }
            set
            {
                if (Equals(keySellingPoint, value)) return;
                keySellingPoint = value;
                OnPropertyChanged("KeySellingPoint");
            }
        }
        //核心卖点内容
        Label keySellingPointContent;
        public Label KeySellingPointContent
        {
            get { return keySellingPointContent; }
            set
            {
                if (Equals(keySellingPointContent, value)) return;
                keySellingPointContent = value;
                OnPropertyChanged("KeySellingPointContent");
            }
        }
        //地理位置
        Label position;
        public Label Position
        {
            get { return position; }
            set
            {
                if (Equals(position, value)) return;
                position = value;
                OnPropertyChanged("Position");
            }
        }
        //地理位置内容
        Label positionContent;
        public Label PositionContent
        {
            get { return positionContent; }
            set
            {
                if (Equals(positionContent, value)) return;
                positionContent = value;
                OnPropertyChanged("PositionContent");
            }
        }
        //周边配套
        Label fittings;
        public Label Fittings
        {
            get { return fittings; }
            set
            {
                if (Equals(fittings, value)) return;
                fittings = value;
                OnPropertyChanged("Fittings");
            }
        }
        //周边配套内容
        Label fittingsContent;
        public Label FittingsContent
        {
            get { return fittingsContent; }
            set
            {
                if (Equals(fittingsContent, value)) return;
                fittingsContent = value;
                OnPropertyChanged("FittingsContent");
            }
        }

        public ProjectIntroductionPage()
        {
            // On iOS the page padding is forced to zero, replacing any padding set earlier, so the
            // title and scroll content start at the screen edge.
            if (Device.RuntimePlatform == "iOS")
            {
                Padding = new Thickness(0,0,0,0);
            }
            // Application.Current.MainPage must already be set when this page is built, or these
            // reads throw; before that page has been laid out, Height and Width still read -1.
            ScreenH = Application.Current.MainPage.Height;
            ScreenW = Application.Current.MainPage.Width;
            titleThickness = new Thickness(0, 0, 40, 0);
            TitleName = "项目介绍";
            // InitCtrls must run before SetLayouts, because SetLayouts puts the label properties
            // into section stacks and would otherwise add nulls; SetLayouts must in turn run
            // before WholeScroll is used just below.
            InitTitleLayout();
            InitCtrls();
            SetLayouts();
            // The inherited baseLayout stacks above WholeScroll with zero spacing, so only the
            // section content scrolls.
            StackLayout All = new StackLayout
            {
                Spacing = 0,
                Children = { baseLayout, WholeScroll },
            };
            Content = All;

        }

        //初始化控件
        void InitCtrls()
        {
            #region 核心卖点标题
            // This caption has no visibility binding, unlike the other two captions, so the core
            // selling point section is never hidden by data.
            KeySellingPoint = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start,
                Margin = new Thickness(0, 0, 0, 10),
                FontSize = 13,
                Text = "核心卖点:",
                TextColor = UIFactory.COLOR_BLACK_FONTSIZE,
            };
            #endregion

            #region 核心卖点文本
            KeySellingPointContent = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start,
                Margin = new Thickness(0, 0, 0, 15),
                FontSize = 13,
                TextColor = UIFactory.COLOR_GRAY_FONTSIZE,
            };
            // The text comes only from the KeySellingPointContentText path on the BindingContext;
            // with no matching source the label stays empty.
            KeySellingPointContent.SetBinding(Label.TextProperty, "KeySellingPointContentText");
            #endregion

            #region 地理位置
            Position = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start,
                Margin = new Thickness(0, 0, 0, 10),
                FontSize = 14,
                Text = "地理位置:",
                TextColor = UIFactory.COLOR_BLACK_FONTSIZE,
            };
            // Caption and body text of each optional section bind to separate visibility paths
            // (isPosition and isPositionContent here), so either one can be hidden without the
            // other.
            Position.SetBinding(VisualElement.IsVisibleProperty, "isPosition");
            #endregion

            #region 地理位置内容
            PositionContent = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start,
                Margin = new Thickness(0, 0, 0, 15),
                FontSize = 13,
                TextColor = UIFactory.COLOR_GRAY_FONTSIZE,
            };
            PositionContent.SetBinding(Label.TextProperty, "PositionContentText");
            PositionContent.SetBinding(VisualElement.IsVisibleProperty, "isPositionContent");
            #endregion

            #region 周边配套
            Fittings = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start,
                Margin = new Thickness(0, 0, 0, 10),
                FontSize = 14,
                Text = "周边配套:",
                TextColor = UIFactory.COLOR_BLACK_FONTSIZE,
            };
            Fittings.SetBinding(VisualElement.IsVisibleProperty, "isFittings");
            #endregion

            #region 周边配套文本
            // Unlike the other content labels this one has no bottom margin; being the last
            // section, its spacing below comes only from FittingsLayout's 15 bottom padding.
            FittingsContent = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start,
                FontSize = 13,
                TextColor = UIFactory.COLOR_GRAY_FONTSIZE,
            };
            FittingsContent.SetBinding(Label.TextProperty, "FittingsContentText");
            FittingsContent.SetBinding(VisualElement.IsVisibleProperty, "isFittingsContent");
            #endregion
        }

        //设置布局
        void SetLayouts()
        {
            // WholeLayout uses zero spacing, so every gap between sections comes from padding and
            // margins set on the sections themselves.
            WholeLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
            };
            // WholeLayout is the scroll view's only content, so all three sections scroll together
            // as one column.
            WholeScroll = new ScrollView
            {
                Content = WholeLayout,
            };

            //核心卖点
            KeySellingPointLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(15, 15, 15, 15),
                Spacing = 0,
                Children = {KeySellingPoint, KeySellingPointContent, }
            };
            // Sections are added in a fixed order that sets their on-screen order: selling points,
            // location, facilities.
            WholeLayout.Children.Add(KeySellingPointLayout);

            //地理位置
            PositionLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(15, 0, 15, 15),
                Spacing = 0,
                Children = {Position, PositionContent, }
            };
            // Only the first section gets 15 top padding; this one has 0 because the section above
            // already ends with 15 padding after a 15 margin. Worked out: a content label's 15
            // bottom margin plus its stack's 15 bottom padding leaves a 30 gap before the next
            // caption.
            WholeLayout.Children.Add(PositionLayout);

            //周边配套
            FittingsLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(15, 0, 15, 15),
                Spacing = 0,
                Children = {Fittings, FittingsContent, }
            };
            WholeLayout.Children.Add(FittingsLayout);
        }

        //核心卖点、地理位置、周边配套
        StackLayout keySellingPointLayout;

        /// <summary>
        /// These section stacks are exposed as properties so each whole block can be reached after
        /// construction, for example to change its children or visibility.
        /// </summary>
        public StackLayout KeySellingPointLayout
        {
            get { return keySellingPointLayout; }
            set
            {
                if (Equals(keySellingPointLayout, value)) return;
                keySellingPointLayout = value;
                OnPropertyChanged("KeySellingPointLayout");
            }
        }
        StackLayout positionLayout;

        public StackLayout PositionLayout
        {
            get { return positionLayout; }
            set
            {
                if (Equals(positionLayout, value)) return;
                positionLayout = value;
                OnPropertyChanged("PositionLayout");
            }
        }
        StackLayout fittingsLayout;

        public StackLayout FittingsLayout
        {
            get { return fittingsLayout; }
            set
            {
                if (Equals(fittingsLayout, value)) return;
                fittingsLayout = value;
                OnPropertyChanged("FittingsLayout");
            }
        }

        //布局
        StackLayout wholeLayout;

        public StackLayout WholeLayout
        {
            get { return wholeLayout; }
            set
            {
                if (Equals(wholeLayout, value)) return;
                wholeLayout = value;
                OnPropertyChanged("WholeLayout");
            }
        }
        ScrollView wholeScroll;

        public ScrollView WholeScroll
        {
            get { return wholeScroll; }
            set
            {
                if (Equals(wholeScroll, value)) return;
                wholeScroll = value;
                OnPropertyChanged("WholeScroll");
            }
        }

        double screenH;

        /// <summary>
        /// Holds the main page height captured in the constructor; the setter uses an exact ==
        /// comparison, so only a value that differs raises a notification.
        /// </summary>
        public double ScreenH
        {
            get { return screenH; }
            set
            {
                if (screenH == value)
                    return;

                screenH = value;
                OnPropertyChanged("ScreenH");
            }
        }

        double screenW;

        /// <summary>
        /// Holds the main page width captured in the constructor, with the same change check as
        /// ScreenH.
        /// </summary>
        public double ScreenW
        {
            get { return screenW; }
            set
            {
                if (screenW == value)
                    return;

                screenW = value;
                OnPropertyChanged("ScreenW");
            }
        }
    }

    /// <summary>
    /// A page whose whole content is one custom web view stretched to fill it, with a green
    /// background that shows wherever the web content does not cover.
    /// </summary>
    public class WebViewTestPage : BaseContentPage
    {
        public WebViewTestPage()
        {
            // CustomWebView is assigned to a WebView-typed property, so it must derive from
            // Xamarin.Forms.WebView.
            view = new Control.CustomWebView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.Green
            };
            Content = view;

        }

        Xamarin.Forms.WebView webView;

        /// <summary>
        /// The property name is lowercase "view" and the notification string matches it exactly,
        /// which bindings on this name depend on; assigning the same instance again raises nothing.
        /// </summary>
        public Xamarin.Forms.WebView view
        {
            get { return webView; }
            set
            {
                if (Equals(webView, value))
                    return;
                webView = value;
                OnPropertyChanged("view");
            }
        }
    }
}
