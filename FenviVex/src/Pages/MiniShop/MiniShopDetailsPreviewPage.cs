/*
 * Builds a Xamarin.Forms page entirely in code: a custom orange navigation bar with back and share
 * icons and a title, a WebView below it, and a privacy-warning dialog drawn over a dimmed
 * backdrop. The constructor reads the main page's size first. InitCtrls then creates the controls,
 * and SetLayouts nests them, so that order matters: the layouts add the controls as children.
 * Taps, the title text, the web content and the visibility of the backdrop and dialog all come
 * through bindings, so they depend on whatever object becomes the page's BindingContext. Each
 * control is also exposed as a public property that raises change notification.
 */
using FenviVex.Common;
using System;
using Xamarin.Forms;

namespace FenviVex.Pages.MiniShop
{
    public class MiniShopDetailsPreviewPage : BaseContentPage
    {
        #region 参数
        /// <summary>
        /// Backing fields for the public properties below. The constructor fills them through those
        /// properties, so each assignment also raises OnPropertyChanged once.
        /// </summary>
        private Image returnImage;
        private Label title;
        private Image background;
        private Image more;
        private StackLayout navigationBar;
        private Grid navigation;
        private Label bouncedTitle;
        private StackLayout bouncedTitleLayout;
        private Label messageOne;
        private Label messageTwo;
        private Label messageThree;
        private Label confirmBtn;
        private Label cancelBtn;
        private StackLayout btnLayout;
        private StackLayout bouncedLayout;
        private StackLayout ashesShadow;
        /// <summary>
        /// The main page's height and width, captured once in the constructor. ScreenW feeds the
        /// dialog width only when SetLayouts runs, so assigning it later does not resize the
        /// dialog.
        /// </summary>
        private double screenH;
        private double screenW;
        /// <summary>
        /// Web view whose Source is bound to MiniShopHSource in InitCtrls; nothing in this class
        /// sets a source directly.
        /// </summary>
        private WebView miniShopH;
        private Grid wholeGrid;
        private StackLayout wholeLayout;

        /// <summary>
        /// Every reference-typed property here follows this pattern. Reading returns the field.
        /// Writing returns early when the new value equals the stored one, so OnPropertyChanged
        /// fires only on a real change. The string passed must match the property name exactly for
        /// a binding on that property to update.
        /// </summary>
        public Image Return
        {
            get
            {
                return returnImage;
            }
            set
            {
                // object.Equals treats two nulls as equal, so assigning null to a property that is
                // already null raises no notification. For these control types equality is
                // reference identity unless the type overrides it.
                if (object.Equals(returnImage, value))
                {
                    return;
                }

                returnImage = value;
                this.OnPropertyChanged("Return");
            }
        }
        public Label Title
        {
            get
            {
                return title;
            }
            set
            {
                if (object.Equals(title, value))
                {
                    return;
                }

                title = value;
                this.OnPropertyChanged("Title");
            }
        }
        public Image Background
        {
            get
            {
                return background;
            }
            set
            {
                if (object.Equals(background, value))
                {
                    return;
                }

                background = value;
                this.OnPropertyChanged("Background");
            }
        }
        public Image More
        {
            get
            {
                return more;
            }
            set
            {
                if (object.Equals(more, value))
                {
                    return;
                }

                more = value;
                this.OnPropertyChanged("More");
            }
        }

        public StackLayout NavigationBar
        {
            get
            {
                return navigationBar;
            }
            set
            {
                if (object.Equals(navigationBar, value))
                {
                    return;
                }

                navigationBar = value;
                this.OnPropertyChanged("NavigationBar");
            }
        }
        /// <summary>
        /// The property name starts with an underscore, and the same underscored name is what gets
        /// raised, so a binding must use "_navigation" to observe it.
        /// </summary>
        public Grid _navigation
        {
            get
            {
                return navigation;
            }
            set
            {
                if (object.Equals(navigation, value))
                {
                    return;
                }

                navigation = value;
                this.OnPropertyChanged("_navigation");
            }
        }

        public Label BouncedTitle
        {
            get
            {
                return bouncedTitle;
            }
            set
            {
                if (object.Equals(bouncedTitle, value))
                {
                    return;
                }

                bouncedTitle = value;
                this.OnPropertyChanged("BouncedTitle");
            }
        }
        public StackLayout BouncedTitleLayout
        {
            get
            {
                return bouncedTitleLayout;
            }
            set
            {
                if (object.Equals(bouncedTitleLayout, value))
                {
                    return;
                }

                bouncedTitleLayout = value;
                this.OnPropertyChanged("BouncedTitleLayout");
            }
        }

        public Label MessageOne
        {
            get
            {
                return messageOne;
            }
            set
            {
                if (object.Equals(messageOne, value))
                {
                    return;
                }

                messageOne = value;
                this.OnPropertyChanged("MessageOne");
            }
        }
        public Label MessageTwo
        {
            get
            {
                return messageTwo;
            }
            set
            {
                if (object.Equals(messageTwo, value))
                {
                    return;
                }

                messageTwo = value;
                this.OnPropertyChanged("MessageTwo");
            }
        }
        public Label MessageThree
        {
            get
            {
                return messageThree;
            }
            set
            {
                if (object.Equals(messageThree, value))
                {
                    return;
                }

                messageThree = value;
                this.OnPropertyChanged("MessageThree");
            }
        }

        public Label ConfirmBtn
        {
            get
            {
                return confirmBtn;
            }
            set
            {
                if (object.Equals(confirmBtn, value))
                {
                    return;
                }

                confirmBtn = value;
                this.OnPropertyChanged("ConfirmBtn");
            }
        }
        public Label CancelBtn
        {
            get
            {
                return cancelBtn;
            }
            set
            {
                if (object.Equals(cancelBtn, value))
                {
                    return;
                }

                cancelBtn = value;
                this.OnPropertyChanged("CancelBtn");
            }
        }
        public StackLayout BtnLayout
        {
            get
            {
                return btnLayout;
            }
            set
            {
                if (object.Equals(btnLayout, value))
                {
                    return;
                }

                btnLayout = value;
                this.OnPropertyChanged("BtnLayout");
            }
        }

        public StackLayout BouncedLayout
        {
            get
            {
                return bouncedLayout;
            }
            set
            {
                if (object.Equals(bouncedLayout, value))
                {
                    return;
                }

                bouncedLayout = value;
                this.OnPropertyChanged("BouncedLayout");
            }
        }
        public StackLayout AshesShadow
        {
            get
            {
                return ashesShadow;
            }
            set
            {
                if (object.Equals(ashesShadow, value))
                {
                    return;
                }

                ashesShadow = value;
                this.OnPropertyChanged("AshesShadow");
            }
        }

        public double ScreenH
        {
            get
            {
                return screenH;
            }
            set
            {
                // Plain double comparison. Because NaN never equals itself, assigning NaN raises
                // ScreenH every time, even when it already holds NaN.
                if (screenH == value)
                {
                    return;
                }

                screenH = value;
                this.OnPropertyChanged("ScreenH");
            }
        }
        public double ScreenW
        {
            get
            {
                return screenW;
            }
            set
            {
                if (screenW == value)
                {
                    return;
                }

                screenW = value;
                this.OnPropertyChanged("ScreenW");
            }
        }
        public WebView MiniShopH
        {
            get
            {
                return miniShopH;
            }
            set
            {
                if (object.Equals(miniShopH, value))
                {
                    return;
                }

                miniShopH = value;
                this.OnPropertyChanged("MiniShopH");
            }
        }

        public Grid WholeGrid
        {
            get
            {
                return wholeGrid;
            }
            set
            {
                if (object.Equals(wholeGrid, value))
                {
                    return;
                }

                wholeGrid = value;
                this.OnPropertyChanged("WholeGrid");
            }
        }
        public StackLayout WholeLayout
        {
            get
            {
                return wholeLayout;
            }
            set
            {
                if (object.Equals(wholeLayout, value))
                {
                    return;
                }

                wholeLayout = value;
                this.OnPropertyChanged("WholeLayout");
            }
        }
        #endregion

        #region 构造函数
        /// <summary>
        /// Steps run in a fixed order: hide the platform bar, read the screen size, create
        /// controls, build layouts, then show the root grid. The size must be read before
        /// SetLayouts, which uses ScreenW for the dialog width.
        /// </summary>
        public MiniShopDetailsPreviewPage() : base()
        {
            // Hides the navigation bar of an enclosing NavigationPage, so the custom orange bar
            // built in SetLayouts is the only bar shown.
            NavigationPage.SetHasNavigationBar(this, false);

            #region iOS
            // On iOS the page padding is forced to zero. The iOS top gap is instead handled by the
            // 20-unit top padding given to the custom bar in SetLayouts.
            if (Device.RuntimePlatform == Device.iOS)
            {
                this.Padding = new Thickness(0, 0, 0, 0);
            }
            #endregion

            // Requires Application.Current.MainPage to be set, or this line throws. If the main
            // page has not been laid out yet its size is not meaningful. A width of zero or below
            // makes the Math.Max in SetLayouts fall back to the 350-unit button row.
            ScreenH = Application.Current.MainPage.Height;
            ScreenW = Application.Current.MainPage.Width;

            BackgroundColor = Color.White;
            // InitCtrls must come first: SetLayouts places Return, Title, More, the dialog labels
            // and MiniShopH into layouts, and they would still be null otherwise.
            InitCtrls();
            SetLayouts();
            // WholeGrid is the page's single root. Every other layout reaches the screen only if
            // it is nested somewhere under it.
            Content = WholeGrid;
        }
        #endregion

        #region PART B 加载好所有控件
        /// <summary>
        /// 加载好所有控件
        /// </summary>
        public void InitCtrls()
        {
            // No binding in this method names a source, so each one resolves against the page's
            // BindingContext, which this class does not assign. Until something sets it, the taps
            // run no command and the web view has no source.
            Return = new Image()
            {
                Aspect = Aspect.AspectFit,
                HeightRequest = 22,
                WidthRequest = 22,
                Source = "returnPreviou.png",
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center
            };
            // Images have no click event, so a tap recognizer carries the action. Its Command
            // comes from ReturnCommand on the binding context.
            var boardTapGestureRecognizer = new TapGestureRecognizer();
            boardTapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, "ReturnCommand");
            Return.GestureRecognizers.Add(boardTapGestureRecognizer);

            Title = new Label()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(20, 0, 20, 0),
                FontSize = 18,
                Text = "星河房源",
                TextColor = Color.White,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                LineBreakMode = LineBreakMode.TailTruncation
            };
            // The literal text above is only the starting value. The binding to TitleNameText
            // replaces it once a binding context supplies that property.
            Title.SetBinding(Label.TextProperty, "TitleNameText");

            // Second icon in the bar. HorizontalOptions Start keeps it at its 22-unit size, and
            // the title expanding between the two icons pushes it to the right edge.
            More = new Image()
            {
                Aspect = Aspect.AspectFit,
                HeightRequest = 22,
                WidthRequest = 22,
                Source = "share.png",
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center
            };
            // Same pattern as the back icon, bound to MoreCommand.
            var settingTapGestureRecognizer = new TapGestureRecognizer();
            settingTapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, "MoreCommand");
            More.GestureRecognizers.Add(settingTapGestureRecognizer);

            // Stretched backdrop image. It is placed only in the _navigation grid in SetLayouts,
            // not in the bar that WholeLayout shows.
            Background = new Image()
            {
                Aspect = Aspect.Fill,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Fill,
                Source = "timg.png"
            };

            // Dialog heading, white on the orange header strip built in SetLayouts. FillAndExpand
            // vertically lets it take the header's 45-unit height so the text centers in it.
            BouncedTitle = new Label()
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Text = "隐私泄露风险提示",
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 18,
                TextColor = Color.FromHex("#ffffff"),
            };

            // The run of leading spaces in each message indents its first line like a paragraph.
            // Trimming the text would remove that indent.
            MessageOne = new Label()
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(10, 30, 10, 0),
                Text = "         您正在使用分享功能,请确认您分享的房源的图片中不包括业主资料等重要信息;",
                FontSize = 15,
                TextColor = UIFactory.COLOR_BLACK_FONTSIZE
            };
            MessageTwo = new Label()
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(10, 0, 10, 0),
                Text = "         如有请在SIS内将此类资料图片移入【业主资料】中,方可分享;",
                FontSize = 15,
                TextColor = UIFactory.COLOR_BLACK_FONTSIZE
            };
            // The 30-unit bottom margin here and the 30-unit top margin on the first message frame
            // the three messages as one block between the header and the buttons.
            MessageThree = new Label()
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(10, 0, 10, 30),
                Text = "         根据《中华人民共和国刑法》,泄露公民个人信息将被追究刑事责任!",
                FontSize = 15,
                TextColor = UIFactory.COLOR_BLACK_FONTSIZE
            };

            // Labels with tap recognizers act as the dialog buttons. The button row needs
            // 150+10+10+150 = 320 units plus 15+15 padding = 350. Changing these widths or margins
            // changes the smallest dialog width, which is the larger of this row and ScreenW - 40.
            ConfirmBtn = new Label()
            {
                HorizontalOptions = LayoutOptions.Start,
                HeightRequest = 35,
                WidthRequest = 150,
                Text = "我已确认",
                TextColor = Color.FromHex("#ffffff"),
                Margin = new Thickness(0, 0, 10, 0),
                BackgroundColor = Color.FromHex("#ffa509"),
                FontSize = 16,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            // Tapping the confirm label runs ConfirmCommand from the binding context. Any hiding
            // of the dialog has to happen through isBouncedLayout there.
            var confirmTapGestureRecognizer = new TapGestureRecognizer();
            confirmTapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, "ConfirmCommand");
            ConfirmBtn.GestureRecognizers.Add(confirmTapGestureRecognizer);

            CancelBtn = new Label()
            {
                HorizontalOptions = LayoutOptions.End,
                HeightRequest = 35,
                WidthRequest = 150,
                Text = "返回检查",
                Margin = new Thickness(10, 0, 0, 0),
                BackgroundColor = Color.FromHex("#ffa509"),
                FontSize = 16,
                TextColor = Color.FromHex("#ffffff"),
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            // The cancel label is wired the same way, to CancelCommand.
            var cancelTapGestureRecognizer = new TapGestureRecognizer();
            cancelTapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, "CancelCommand");
            CancelBtn.GestureRecognizers.Add(cancelTapGestureRecognizer);

            // FillAndExpand lets the web view claim the height left under the bar inside
            // WholeLayout.
            MiniShopH = new WebView()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            // Source comes only from MiniShopHSource, so the page shows nothing until the binding
            // context provides it.
            MiniShopH.SetBinding(WebView.SourceProperty, "MiniShopHSource");
        }
        #endregion

        #region PART C 加载好所有布局
        /// <summary>
        /// 加载好所有布局
        /// </summary>
        public void SetLayouts()
        {
            // Root grid with one star column spanning the full width. Its children all share one
            // cell, so they overlap instead of stacking.
            WholeGrid = new Grid()
            {
                RowSpacing = 0,
                ColumnSpacing = 0,
                Padding = new Thickness(0, 0, 0, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            this.WholeGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            this.WholeGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            // Vertical stack for the normal page content: the bar on top, then the web view.
            WholeLayout = new StackLayout
            {
                Spacing = 0,
                Padding = new Thickness(0, 0, 0, 0),
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill
            };

            // Children run left to right: back icon, title, share icon. Only the title expands, so
            // it absorbs the free width and stays centered between the icons.
            NavigationBar = new StackLayout()
            {
                BackgroundColor = Color.FromHex("#ffa509"),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start,
                HeightRequest = 44,
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
                Children =
                    {
                        Return,
                        Title,
                        More
                    }
            };
            // Padding sits inside the 44-unit height request. On iOS the 20-unit top padding
            // leaves 24 units for the 22-unit icons. On other platforms, 5 units at the bottom
            // leave 39.
            if (Device.RuntimePlatform == Device.iOS)
            {
                NavigationBar.Padding = new Thickness(15, 20, 15, 0);
            }
            else
            {
                NavigationBar.Padding = new Thickness(15, 0, 15, 5);
            }

            // Grid that overlays the stretched background image with the bar in one cell.
            // Background is added first, so the bar draws on top of it.
            _navigation = new Grid()
            {
                RowSpacing = 0,
                ColumnSpacing = 0,
                Padding = new Thickness(0, 0, 0, 0),
                HeightRequest = 44,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start,
            };
            this._navigation.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            this._navigation.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            this._navigation.Children.Add(Background, 0, 1);
            this._navigation.Children.Add(NavigationBar, 0, 1);

            // Orange 45-unit header strip at the top of the dialog, holding only the heading
            // label.
            BouncedTitleLayout = new StackLayout()
            {
                HeightRequest = 45,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                BackgroundColor = Color.FromHex("#ffa509"),
                Children =
                {
                    BouncedTitle
                }
            };

            // Half-transparent dark layer that fills the grid cell and dims the page beneath the
            // dialog. Its visibility is bound separately from the dialog's.
            AshesShadow = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.FromHex("#333333"),
                Opacity = 0.5
            };
            // Visibility comes from isAshesShadow. The backdrop and the dialog show together only
            // if the binding context keeps isAshesShadow and isBouncedLayout in step.
            AshesShadow.SetBinding(StackLayout.IsVisibleProperty, "isAshesShadow");

            // Horizontal row holding both button labels, centered. Its side padding is counted in
            // the dialog's minimum width below.
            BtnLayout = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.Center,
                Padding = new Thickness(15, 0, 15, 20),
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    ConfirmBtn,
                    CancelBtn

                }
            };

            // Centered with ScreenW - 40, which leaves 20 units on each side, but never narrower than
            // the button row. For example, ScreenW 375 gives a dialog 335 wide.
            BouncedLayout = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                BackgroundColor = Color.FromHex("#ffffff"),
                WidthRequest = Math.Max(ScreenW - 40,
                    ConfirmBtn.WidthRequest + ConfirmBtn.Margin.HorizontalThickness
                    + CancelBtn.WidthRequest + CancelBtn.Margin.HorizontalThickness
                    + BtnLayout.Padding.HorizontalThickness),
            };
            // The order of these adds sets the dialog's top-to-bottom order: header, the three
            // messages, then the button row.
            BouncedLayout.Children.Add(BouncedTitleLayout);
            BouncedLayout.Children.Add(MessageOne);
            BouncedLayout.Children.Add(MessageTwo);
            BouncedLayout.Children.Add(MessageThree);
            BouncedLayout.Children.Add(BtnLayout);
            // Dialog visibility is driven by isBouncedLayout on the binding context; nothing in
            // this class toggles it.
            BouncedLayout.SetBinding(StackLayout.IsVisibleProperty, "isBouncedLayout");

            // The bar and web view are stacked inside WholeLayout, so the web view starts directly
            // below the bar.
            WholeLayout.Children.Add(NavigationBar);
            WholeLayout.Children.Add(MiniShopH);

            // All three go into the same cell of the root grid, and later children draw above
            // earlier ones. The page content is at the bottom, the dimming layer covers it, and
            // the dialog sits on top, centered by its Center options.
            this.WholeGrid.Children.Add(WholeLayout, 0, 1);
            this.WholeGrid.Children.Add(AshesShadow, 0, 1);
            this.WholeGrid.Children.Add(BouncedLayout, 0, 1);
        }
        #endregion
    }
}
