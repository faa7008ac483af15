/*
 * Builds a three-stage password-reset screen in code and drives it through data bindings rather
 * than page logic. The constructor first creates the controls in InitCtrls and then arranges them
 * in SetLayouts; that order is required because SetLayouts places controls that InitCtrls must
 * already have built. Each stage is a stack whose IsVisible is bound to its own flag
 * (IsVisibleFirstLayout, IsVisibleSecondLayout, IsVisibleThreeLayout). Taps on label "buttons" run
 * commands bound by name, so changing stage and acting on input both happen in whatever object
 * becomes the BindingContext. Two TextChanged handlers limit the verification code to six
 * characters and the phone number to eleven.
 */
using FenviVex.Common;
using FenviVex.PageModels.Me;
using System;
using System.Linq;
using Xamarin.Forms;
using RoundedBoxView.Forms.Plugin.Abstractions;
using FenviVex.Control;
using AsNum.XFControls;

namespace FenviVex.Pages.Me
{
    /// <summary>
    /// Exposes every control it builds as a public property, so they stay reachable after
    /// construction. Every binding path used below is resolved against the page's BindingContext,
    /// which ViewModel reads back.
    /// </summary>
    public class ForgetPwdPage : BaseContentPage
    {
        #region 依赖属性

        /// <summary>
        /// Every property in this region uses the same pattern. The setter returns early when
        /// object.Equals finds the new value equal to the stored one, so assigning the same control
        /// again raises no PropertyChanged. Otherwise it stores the field and raises
        /// PropertyChanged with the property name as a string literal, which has to be updated by
        /// hand if the property is renamed.
        /// </summary>
        public ScrollView RootSceollV
        {
            get
            {
                return rootSceollV;
            }
            set
            {
                if (object.Equals(rootSceollV, value))
                    return;
                rootSceollV = value;
                OnPropertyChanged("RootSceollV");
            }
        }

        public AbsoluteLayout MainBgAbsoluteLayout
        {
            get
            {
                return mainBgAbsoluteLayout;
            }
            set
            {
                if (object.Equals(mainBgAbsoluteLayout, value))
                    return;
                mainBgAbsoluteLayout = value;
                OnPropertyChanged("MainBgAbsoluteLayout");
            }
        }

        public StackLayout TextProgressLayout
        {
            get
            {
                return textProgressLayout;
            }
            set
            {
                if (object.Equals(textProgressLayout, value))
                    return;
                textProgressLayout = value;
                OnPropertyChanged("TextProgressLayout");
            }
        }

        public StackLayout CircleProgressLayout
        {
            get
            {
                return circleProgressLayout;
            }
            set
            {
                if (object.Equals(circleProgressLayout, value))
                    return;
                circleProgressLayout = value;
                OnPropertyChanged("CircleProgressLayout");
            }
        }

        public StackLayout CircleProgressIndicatorLayout
        {
            get
            {
                return circleProgressIndicatorLayout;
            }
            set
            {
                if (object.Equals(circleProgressIndicatorLayout, value))
                    return;
                circleProgressIndicatorLayout = value;
                OnPropertyChanged("CircleProgressIndicatorLayout");
            }
        }

        public StackLayout TextProgressIndicatorLayout
        {
            get
            {
                return textProgressIndicatorLayout;
            }
            set
            {
                if (object.Equals(textProgressIndicatorLayout, value))
                    return;
                textProgressIndicatorLayout = value;
                OnPropertyChanged("TextProgressIndicatorLayout");
            }
        }

        public StackLayout PhoneDisplayLayout
        {
            get
            {
                return phoneDisplayLayout;
            }
            set
            {
                if (object.Equals(phoneDisplayLayout, value))
                    return;
                phoneDisplayLayout = value;
                OnPropertyChanged("PhoneDisplayLayout");
            }
        }

        public StackLayout VerificationBtnLayout
        {
            get
            {
                return verificationBtnLayout;
            }
            set
            {
                if (object.Equals(verificationBtnLayout, value))
                    return;
                verificationBtnLayout = value;
                OnPropertyChanged("VerificationBtnLayout");
            }
        }

        public StackLayout VerificationTextAndBtnLayout
        {
            get
            {
                return verificationTextAndBtnLayout;
            }
            set
            {
                if (object.Equals(verificationTextAndBtnLayout, value))
                    return;
                verificationTextAndBtnLayout = value;
                OnPropertyChanged("VerificationTextAndBtnLayout");
            }
        }

        public StackLayout DoNextBtnLayout
        {
            get
            {
                return doNextBtnLayout;
            }
            set
            {
                if (object.Equals(doNextBtnLayout, value))
                    return;
                doNextBtnLayout = value;
                OnPropertyChanged("DoNextBtnLayout");
            }
        }

        public StackLayout PhoneNumberLayout
        {
            get
            {
                return phoneNumberLayout;
            }
            set
            {
                if (object.Equals(phoneNumberLayout, value))
                    return;
                phoneNumberLayout = value;
                OnPropertyChanged("PhoneNumberLayout");
            }
        }

        public StackLayout CompleteLayout
        {
            get
            {
                return completeLayout;
            }
            set
            {
                if (object.Equals(completeLayout, value))
                    return;
                completeLayout = value;
                OnPropertyChanged("CompleteLayout");
            }
        }

        public StackLayout CompleteTextLayout
        {
            get
            {
                return completeTextLayout;
            }
            set
            {
                if (object.Equals(completeTextLayout, value))
                    return;
                completeTextLayout = value;
                OnPropertyChanged("CompleteTextLayout");
            }
        }

        public StackLayout ReturnBtnLayout
        {
            get
            {
                return returnBtnLayout;
            }
            set
            {
                if (object.Equals(returnBtnLayout, value))
                    return;
                returnBtnLayout = value;
                OnPropertyChanged("ReturnBtnLayout");
            }
        }

        public BoxView Line
        {
            get
            {
                return line;
            }
            set
            {
                if (object.Equals(line, value))
                    return;
                line = value;
                OnPropertyChanged("Line");
            }
        }

        public BoxView LineTwo
        {
            get
            {
                return lineTwo;
            }
            set
            {
                if (object.Equals(lineTwo, value))
                    return;
                lineTwo = value;
                OnPropertyChanged("LineTwo");
            }
        }

        public Label ProgressIndicatorOne
        {
            get
            {
                return progressIndicatorOne;
            }
            set
            {
                if (object.Equals(progressIndicatorOne, value))
                    return;
                progressIndicatorOne = value;
                OnPropertyChanged("ProgressIndicatorOne");
            }
        }

        public Label ProgressIndicatorTwo
        {
            get
            {
                return progressIndicatorTwo;
            }
            set
            {
                if (object.Equals(progressIndicatorTwo, value))
                    return;
                progressIndicatorTwo = value;
                OnPropertyChanged("ProgressIndicatorTwo");
            }
        }

        public Label ProgressIndicatorThree
        {
            get
            {
                return progressIndicatorThree;
            }
            set
            {
                if (object.Equals(progressIndicatorThree, value))
                    return;
                progressIndicatorThree = value;
                OnPropertyChanged("ProgressIndicatorThree");
            }
        }

        public NoBottomLineEntry PhoneDisplay
        {
            get
            {
                return phoneDisplay;
            }
            set
            {
                if (object.Equals(phoneDisplay, value))
                    return;
                phoneDisplay = value;
                OnPropertyChanged("PhoneDisplay");
            }
        }

        public Label DoNextBtn
        {
            get
            {
                return doNextBtn;
            }
            set
            {
                if (object.Equals(doNextBtn, value))
                    return;
                doNextBtn = value;
                OnPropertyChanged("DoNextBtn");
            }
        }

        public Label VerificationBtn
        {
            get
            {
                return verificationBtn;
            }
            set
            {
                if (object.Equals(verificationBtn, value))
                    return;
                verificationBtn = value;
                OnPropertyChanged("VerificationBtn");
            }
        }

        public Label CompleteText
        {
            get
            {
                return completeText;
            }
            set
            {
                if (object.Equals(completeText, value))
                    return;
                completeText = value;
                OnPropertyChanged("CompleteText");
            }
        }

        public Label ReturnBtn
        {
            get
            {
                return returnBtn;
            }
            set
            {
                if (object.Equals(returnBtn, value))
                    return;
                returnBtn = value;
                OnPropertyChanged("ReturnBtn");
            }
        }

        public Image PhoneUser
        {
            get
            {
                return phoneUser;
            }
            set
            {
                if (object.Equals(phoneUser, value))
                    return;
                phoneUser = value;
                OnPropertyChanged("PhoneUser");
            }
        }

        public Image Complete
        {
            get
            {
                return complete;
            }
            set
            {
                if (object.Equals(complete, value))
                    return;
                complete = value;
                OnPropertyChanged("Complete");
            }
        }

        public Border VerificationBtnBorder
        {
            get
            {
                return verificationBtnBorder;
            }
            set
            {
                if (object.Equals(verificationBtnBorder, value))
                    return;
                verificationBtnBorder = value;
                OnPropertyChanged("VerificationBtnBorder");
            }
        }

        public Border DoNextBtnBorder
        {
            get
            {
                return doNextBtnBorder;
            }
            set
            {
                if (object.Equals(doNextBtnBorder, value))
                    return;
                doNextBtnBorder = value;
                OnPropertyChanged("DoNextBtnBorder");
            }
        }

        public NoBottomLineEntry VerificationEntry
        {
            get
            {
                return verificationEntry;
            }
            set
            {
                if (object.Equals(verificationEntry, value))
                    return;
                verificationEntry = value;
                OnPropertyChanged("VerificationEntry");
            }
        }

        public NoBottomLineEntry PhoneEntry
        {
            get
            {
                return phoneEntry;
            }
            set
            {
                if (object.Equals(phoneEntry, value))
                    return;
                phoneEntry = value;
                OnPropertyChanged("PhoneEntry");
            }
        }

        public NoBottomLineEntry PhoneEditEntry
        {
            get
            {
                return phoneEditEntry;
            }
            set
            {
                if (object.Equals(phoneEditEntry, value))
                    return;
                phoneEditEntry = value;
                OnPropertyChanged("PhoneEditEntry");
            }
        }

        public RoundedBoxView.Forms.Plugin.Abstractions.RoundedBoxView circle
        {
            get
            {
                return _circle;
            }
            set
            {
                if (object.Equals(_circle, value))
                    return;
                _circle = value;
                OnPropertyChanged("circle");
            }
        }

        public Image CircleOne
        {
            get
            {
                return circleOne;
            }
            set
            {
                if (object.Equals(circleOne, value))
                    return;
                circleOne = value;
                OnPropertyChanged("CircleOne");
            }
        }

        public Image CircleTwo
        {
            get
            {
                return circleTwo;
            }
            set
            {
                if (object.Equals(circleTwo, value))
                    return;
                circleTwo = value;
                OnPropertyChanged("CircleTwo");
            }
        }

        public Image CircleThree
        {
            get
            {
                return circleThree;
            }
            set
            {
                if (object.Equals(circleThree, value))
                    return;
                circleThree = value;
                OnPropertyChanged("CircleThree");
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
                    return;
                wholeGrid = value;
                OnPropertyChanged("WholeGrid");
            }
        }

        public BoxView Mongolia
        {
            get
            {
                return mongolia;
            }
            set
            {
                if (object.Equals(mongolia, value))
                    return;
                mongolia = value;
                OnPropertyChanged("Mongolia");
            }
        }

        /// <summary>
        /// Uses an as-cast, so this yields null instead of throwing when BindingContext is unset or
        /// of another type; check for null before using it.
        /// </summary>
        public ForgetPwdPageModel ViewModel
        {
            get
            {
                return (BindingContext as ForgetPwdPageModel);
            }
        }

        /// <summary>
        /// From here on the setters are private, so only this page can replace these controls. For
        /// all of these properties the setter only stores the reference; layouts already built in
        /// SetLayouts keep holding the previous control.
        /// </summary>
        public Image IsSeePwdImgV
        {
            get
            {
                return isSeePwdImgV;
            }
            private set
            {
                if (object.Equals(isSeePwdImgV, value))
                    return;
                isSeePwdImgV = value;
                OnPropertyChanged("IsSeePwdImgV");
            }
        }

        public NoBottomLineEntry InputPWDEntry
        {
            get
            {
                return inputPWDEntry;
            }
            private set
            {
                if (object.Equals(inputPWDEntry, value))
                    return;
                inputPWDEntry = value;
                OnPropertyChanged("InputPWDEntry");
            }
        }

        public Image PWDImgV
        {
            get
            {
                return pWDImgV;
            }
            private set
            {
                if (object.Equals(pWDImgV, value))
                    return;
                pWDImgV = value;
                OnPropertyChanged("PWDImgV");
            }
        }

        public StackLayout InputPWDEntryStack
        {
            get
            {
                return inputPWDEntryStack;
            }
            private set
            {
                if (object.Equals(inputPWDEntryStack, value))
                    return;
                inputPWDEntryStack = value;
                OnPropertyChanged("InputPWDEntryStack");
            }
        }

        public Border CommitBtnBorder
        {
            get
            {
                return commitBtnBorder;
            }
            private set
            {
                if (object.Equals(commitBtnBorder, value))
                    return;
                commitBtnBorder = value;
                OnPropertyChanged("CommitBtnBorder");
            }
        }

        public Border BackBtnBorder
        {
            get
            {
                return backBtnBorder;
            }
            private set
            {
                if (object.Equals(backBtnBorder, value))
                    return;
                backBtnBorder = value;
                OnPropertyChanged("BackBtnBorder");
            }
        }

        public Label CommitBtn
        {
            get
            {
                return commitBtn;
            }
            private set
            {
                if (object.Equals(commitBtn, value))
                    return;
                commitBtn = value;
                OnPropertyChanged("CommitBtn");
            }
        }

        /// <summary>
        /// 手机号码
        /// </summary>
        string textPhone = "";
        private ScrollView rootSceollV;
        private AbsoluteLayout mainBgAbsoluteLayout;
        private StackLayout textProgressLayout;
        private StackLayout circleProgressLayout;
        private StackLayout circleProgressIndicatorLayout;
        private StackLayout textProgressIndicatorLayout;
        private StackLayout phoneDisplayLayout;
        private StackLayout verificationBtnLayout;
        private StackLayout verificationTextAndBtnLayout;
        private StackLayout doNextBtnLayout;
        private StackLayout phoneNumberLayout;
        private StackLayout completeLayout;
        private StackLayout completeTextLayout;
        private StackLayout returnBtnLayout;
        private BoxView line;
        private BoxView lineTwo;
        private Label progressIndicatorOne;
        private Label progressIndicatorTwo;
        private Label progressIndicatorThree;
        private NoBottomLineEntry phoneDisplay;
        private Label doNextBtn;
        private Label verificationBtn;
        private Label completeText;
        private Label returnBtn;
        private Image phoneUser;
        private Image complete;
        private Border verificationBtnBorder;
        private Border doNextBtnBorder;
        private NoBottomLineEntry verificationEntry;
        private NoBottomLineEntry phoneEntry;
        private NoBottomLineEntry phoneEditEntry;
        private RoundedBoxView.Forms.Plugin.Abstractions.RoundedBoxView _circle;
        private Image circleOne;
        private Image circleTwo;
        private Image circleThree;
        private Grid wholeGrid;
        private BoxView mongolia;
        private Image isSeePwdImgV;
        private NoBottomLineEntry inputPWDEntry;
        private Image pWDImgV;
        private StackLayout inputPWDEntryStack;
        private Border commitBtnBorder;
        private Border backBtnBorder;
        private Label commitBtn;

        #endregion

        /// <summary>
        /// Construction order matters: the title values are assigned before InitTitleLayout runs,
        /// controls are created before they are laid out, and the final stack is assembled last.
        /// </summary>
        public ForgetPwdPage()
        {
            TitleName = "设置密码";
            titleThickness = new Thickness(0, 0, 40, 0);
            InitTitleLayout();
            BackgroundColor = Color.White;
            // InitCtrls must come before SetLayouts. SetLayouts puts the controls created there
            // into its stacks, and any control not yet created would still be null at that point.
            InitCtrls();
            SetLayouts();
            // A zero-spacing vertical stack places the inherited baseLayout directly above the
            // grid with no gap between them.
            StackLayout pageStackLayout = new StackLayout()
            {
                Spacing = 0
            };
            pageStackLayout.Children.Add(baseLayout);
            pageStackLayout.Children.Add(WholeGrid);
            // Assigning Content makes this stack the page's whole visual tree.
            this.Content = pageStackLayout;
        }

        /// <summary>
        /// Creates the controls and wires up their bindings and tap commands, but does not place
        /// any of them; SetLayouts does the placement. Values that differ between stages (images,
        /// colors, captions, visibility) are bound by property name, while fixed styling is set
        /// inline.
        /// </summary>
        public void InitCtrls()
        {
            #region 布局一

            //圆形一
            CircleOne = new Image()
            {
                Aspect = Aspect.Fill,
                HeightRequest = 15,
                WidthRequest = 15,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
            };
            // The three step circles take their Source from CircleOneSoure, CircleTwoSoure and
            // CircleThreeSoure. The markers therefore change when the bound object swaps images.
            // The path strings must match those property names exactly, including their spelling,
            // or the images stay empty.
            CircleOne.SetBinding(Image.SourceProperty, new Binding("CircleOneSoure"));

            //圆形二
            CircleTwo = new Image()
            {
                Aspect = Aspect.Fill,
                HeightRequest = 15,
                WidthRequest = 15,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
            };
            CircleTwo.SetBinding(Image.SourceProperty, new Binding("CircleTwoSoure"));

            //圆形三
            CircleThree = new Image()
            {
                Aspect = Aspect.Fill,
                HeightRequest = 15,
                WidthRequest = 15,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
            };
            CircleThree.SetBinding(Image.SourceProperty, new Binding("CircleThreeSoure"));

            //线一
            Line = new BoxView
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 1,
                BackgroundColor = Color.FromHex("#ffa509"),
            };

            //线二
            LineTwo = new BoxView
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 1,
            };
            // The first connector line keeps a fixed accent color. This second line takes its
            // color from LineColor, so only the segment leading to the third circle can change
            // color through binding.
            LineTwo.SetBinding(VisualElement.BackgroundColorProperty, new Binding("LineColor"));

            //修改密码1
            ProgressIndicatorOne = new Label()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                TextColor = Color.FromHex("#333333"),
                Text = "验证手机号",
                FontSize = 13,
                BackgroundColor = Color.White,
                HorizontalTextAlignment = TextAlignment.Start,
            };

            //修改密码2
            ProgressIndicatorTwo = new Label()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Text = "重置密码",
                FontSize = 13,
                BackgroundColor = Color.White,
                HorizontalTextAlignment = TextAlignment.Center,
            };
            // The first step label has a fixed dark color. The second and third labels take
            // TwoTextColor and ThreeTextColor from the binding, matching the bound circle images
            // above.
            ProgressIndicatorTwo.SetBinding(Label.TextColorProperty, new Binding("TwoTextColor"));

            //修改密码3
            ProgressIndicatorThree = new Label()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Text = "设置成功",
                FontSize = 13,
                BackgroundColor = Color.White,
                HorizontalTextAlignment = TextAlignment.End,
            };
            ProgressIndicatorThree.SetBinding(Label.TextColorProperty, new Binding("ThreeTextColor"));

            //手机号
            PhoneDisplay = new NoBottomLineEntry()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Placeholder = "请输入手机号",
                Keyboard = Keyboard.Numeric,
                PlaceholderColor = Color.FromHex("#afafaf"),
                TextColor = Color.Black,
                FontSize = 12,
            };
            // This stage-one phone field is shown or hidden through IsVisibleText, and its text
            // comes from PhoneNumber. SetLayouts places it beside the phone icon in
            // PhoneDisplayLayout.
            PhoneDisplay.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsVisibleText"));
            // The string overload of SetBinding is shorthand for passing a new Binding with this
            // path.
            PhoneDisplay.SetBinding(Entry.TextProperty, "PhoneNumber");
            #endregion

            #region 布局二

            //密码输入框图片
            PWDImgV = new Image()
            {
                Aspect = Aspect.Fill,
                HeightRequest = 20,
                WidthRequest = 20,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                Source = "pwd.png",
            };

            // Toggle image that sits at the end of the password row. Its picture comes from the
            // bound path named Image, and tapping it runs the command bound at ISeeImgVGer.
            IsSeePwdImgV = new Image()
            {
                Aspect = Aspect.Fill,
                Scale = 0.8,
                HeightRequest = 25,
                WidthRequest = 30,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
            };
            IsSeePwdImgV.SetBinding(Image.SourceProperty, new Binding("Image"));
            TapGestureRecognizer isSeeImgVGer = new TapGestureRecognizer();
            // The command is bound rather than set, so a tap does nothing until a BindingContext
            // supplies a command under that name.
            isSeeImgVGer.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("ISeeImgVGer"));
            IsSeePwdImgV.GestureRecognizers.Add(isSeeImgVGer);

            //密码输入框
            InputPWDEntry = new NoBottomLineEntry()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Placeholder = "请输入密码",
                IsPassword = true,
                PlaceholderColor = Color.Gray,
                TextColor = Color.Black,
                FontSize = 14,
            };
            // The initializer sets IsPassword to true, but this binding to ISSeePwd takes over
            // once a value arrives. From then on the bound object decides whether the text is
            // masked, typically by flipping the value from the toggle image's command.
            InputPWDEntry.SetBinding(Entry.IsPasswordProperty, new Binding("ISSeePwd"));
            // TwoWay is stated explicitly so that text typed here is written back to the bound
            // Password property.
            InputPWDEntry.SetBinding(Entry.TextProperty, new Binding("Password", BindingMode.TwoWay));

            //手机号
            PhoneEntry = new NoBottomLineEntry()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Placeholder = "请输入手机号",
                Keyboard = Keyboard.Numeric,
                PlaceholderColor = Color.FromHex("#afafaf"),
                TextColor = Color.Black,
                FontSize = 12,
            };
            // The handler is attached here, so any later text change, whether typed or pushed from
            // PhoneText, passes through the eleven-character check in PhoneEntry_TextChanged.
            PhoneEntry.TextChanged += PhoneEntry_TextChanged;
            PhoneEntry.SetBinding(Entry.TextProperty, new Binding("PhoneText"));
            #endregion

            #region 布局三

            //完成图片
            Complete = new Image()
            {
                Aspect = Aspect.Fill,
                HeightRequest = 50,
                WidthRequest = 50,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Source = "complete.png",
            };

            //完成文字
            CompleteText = new Label()
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.FillAndExpand,
                TextColor = Color.FromHex("#ffa509"),
                Text = "设置成功",
                FontSize = 18,
                BackgroundColor = Color.Transparent,
            };

            //返回登录按钮
            ReturnBtn = new Label
            {
                HeightRequest = 45,
                BackgroundColor = Color.FromHex("#ffa509"),
                TextColor = Color.White,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                Text = "返回登录",
                FontSize = 18,
            };
            // ReturnBtn is a Label rather than a Button, so a gesture recognizer handles the tap,
            // with its Command bound to ReturnCommand. The verification, next and commit labels
            // below use the same pattern.
            TapGestureRecognizer ReturnBtnTapGesture = new TapGestureRecognizer();
            ReturnBtnTapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("ReturnCommand"));
            ReturnBtn.GestureRecognizers.Add(ReturnBtnTapGesture);
            #endregion

            #region 布局四
            //验证码
            VerificationEntry = new NoBottomLineEntry()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Placeholder = "请输入短信验证码",
                PlaceholderColor = Color.FromHex("#afafaf"),
                TextColor = Color.Black,
                FontSize = 12,
                IsEnabled = true,
            };
            // The code entry's text is bound to VerificationText, and
            // VerificationEntry_TextChanged cuts anything beyond six characters.
            VerificationEntry.SetBinding(Entry.TextProperty, new Binding("VerificationText"));
            VerificationEntry.TextChanged += VerificationEntry_TextChanged;

            //获取验证码
            VerificationBtn = new Label()
            {
                HeightRequest = 40,
                WidthRequest = 120,
                BackgroundColor = Color.FromHex("#ffa509"),
                TextColor = Color.White,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                Text = "获取验证码",
                FontSize = 13,
            };
            // Text is bound to VerificationBtnText, which replaces the initial literal caption
            // once the binding resolves. This lets the bound object change what the button says.
            VerificationBtn.SetBinding(Label.TextProperty, new Binding("VerificationBtnText"));
            TapGestureRecognizer VerifivationBtnTapGesture = new TapGestureRecognizer();
            // The command path keeps the VerifivationBtnCommand spelling; it must match the bound
            // property name exactly.
            VerifivationBtnTapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("VerifivationBtnCommand"));
            VerificationBtn.GestureRecognizers.Add(VerifivationBtnTapGesture);

            // The size is read from the application's main page only once, while the controls are
            // built, so the overlay does not follow later size changes. For a 360 by 640 page, the
            // overlay requests 180 wide and 320 high.
            double height = Application.Current.MainPage.Height;
            double width = Application.Current.MainPage.Width;
            // Transparent box anchored to the top-right. SetLayouts adds it to the same grid cell
            // as the main content, after that content, so it lies above that region. Because it is
            // not InputTransparent, it can take taps meant for the controls underneath while it is
            // visible.
            Mongolia = new BoxView()
            {
                HeightRequest = height / 2,
                WidthRequest = width / 2,
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Start,                
            };
            // Visibility comes from MongoliaIsVisible, so the bound object decides when that
            // corner is covered.
            Mongolia.SetBinding(BoxView.IsVisibleProperty, "MongoliaIsVisible");
            #endregion
            //下一步
            DoNextBtn = new Label
            {
                HeightRequest = 40,
                BackgroundColor = Color.FromHex("#ffa509"),
                TextColor = Color.White,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                Text = "下一步",
                FontSize = 18,
            };
            // Tapping the next label runs NextCommand from the binding. Nothing in this page
            // switches stages by itself; only the bound visibility flags do.
            TapGestureRecognizer gesture1 = new TapGestureRecognizer();
            gesture1.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("NextCommand"));
            DoNextBtn.GestureRecognizers.Add(gesture1);

            //确认提交
            CommitBtn = new Label
            {
                HeightRequest = 40,
                BackgroundColor = Color.FromHex("#ffa509"),
                TextColor = Color.White,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                Text = "确认提交",
                FontSize = 18,
            };

            // The commit label on the password stage runs CommitBtnCommand when tapped.
            TapGestureRecognizer gesture2 = new TapGestureRecognizer();
            gesture2.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("CommitBtnCommand"));
            CommitBtn.GestureRecognizers.Add(gesture2);
        }

        /// <summary>
        /// 检测验证码
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void VerificationEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            // For null text, the comparison with "" is true, and the null test then fails before
            // Length is read; empty text fails the first test. Only text longer than six
            // characters is cut, so pasting 12345678 leaves 123456.
            if (e.NewTextValue != "" && e.NewTextValue != null && e.NewTextValue.Length > 6)
            {
                var oldStr = e.NewTextValue;

                // Keeps the first six characters and drops everything typed or pasted after them.
                var newStr = oldStr.Substring(0, 6);
                // Assigning Text raises TextChanged again with exactly six characters. That value
                // no longer passes the length test, so the handler stops after one extra call.
                VerificationEntry.Text = newStr;
            }
        }
        //监听输入为11位时不能再继续输入
        public void PhoneEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (e.NewTextValue == null)
                return;//如果不在输入框赋值，而采用data bind去entry.text绑定属性时，导致列表数据进入entry.text时这里获取值是null，所以if防止空数据
            var str = e.NewTextValue;
            // Each time the text reaches exactly eleven characters, it is saved in textPhone as
            // the last accepted number. Shorter text is left alone and does not touch the saved
            // value.
            if (str.Length == 11)
            {
                textPhone = str;
            }
            else if (str.Length > 11)
            {
                // Longer text is replaced by the saved value, so typing a twelfth digit after
                // 12345678901 reverts to 12345678901. If the text jumps past eleven without ever
                // being exactly eleven, such as pasting twelve digits into an empty box, the entry
                // shows whatever textPhone holds: its initial empty string or an older number. The
                // reassignment re-enters this handler with eleven characters, which only stores
                // the same value again.
                PhoneEntry.Text = textPhone;//防止一直不键入就一直累加
            }
        }

        /// <summary>
        /// 总界面
        /// </summary>
        public void SetLayouts()
        {
            // Assigns the field directly rather than the WholeGrid property, so no PropertyChanged
            // is raised. The constructor reads WholeGrid afterwards and gets this grid.
            wholeGrid = new Grid()
            {
                RowSpacing = 0,
                ColumnSpacing = 0,
                Padding = new Thickness(0, 0, 0, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
            };
            // A single star column takes the full width; the only row definition is Auto-sized.
            wholeGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            wholeGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            // This absolute layout hosts the stacked stage content and is placed in the grid at
            // the end of this method.
            MainBgAbsoluteLayout = new AbsoluteLayout()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
            };
            #region 布局1
            //圆圈一布局
            CircleProgressLayout = new StackLayout()
            {
                BackgroundColor = Color.White,
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(40, 45, 40, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Children = {
                        CircleOne,
                        Line,
                        CircleTwo,
                        LineTwo,
                        CircleThree},
                Spacing = 0
            };

            //文字布局一
            TextProgressLayout = new StackLayout()
            {
                BackgroundColor = Color.White,
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(19, 15, 19, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Children =
                {
                        ProgressIndicatorOne,
                        ProgressIndicatorTwo,
                        ProgressIndicatorThree,
                }
            };

            //布局一
            PhoneNumberLayout = new StackLayout()
            {
                BackgroundColor = Color.White,
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 40,
                Padding = new Thickness(5, 0, 5, 0),
                Children =
                {
                        PWDImgV,
                        InputPWDEntry,
                        IsSeePwdImgV
                }
            };
            //第边框布局一（底色）
            InputPWDEntryStack = new StackLayout()
            {
                BackgroundColor = Color.White,
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 40,
                Padding = new Thickness(5, 0, 5, 0),
                Children =
                {
                     PhoneNumberLayout
                }
            };
            //边框布局一
            StackLayout pNumberLayout = new StackLayout()
            {
                Padding = new Thickness(1, 1, 1, 1),
                BackgroundColor = Color.FromHex("#ffa509"),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(45, 45, 45, 0),

                Children =
                {
                        InputPWDEntryStack
                },
            };
            // pNumberLayout uses a one-unit padding on an orange background around a white inner
            // stack, which draws a thin orange outline around the password row. Note that
            // PhoneNumberLayout holds the password icon, entry and toggle, not a phone field.
            // pNumberLayout and its parent layoutOne are both bound to IsVisibleSecondLayout, so
            // they always show or hide together.
            pNumberLayout.SetBinding(VisualElement.IsVisibleProperty, "IsVisibleSecondLayout");

            //**布局成功界面
            CompleteLayout = new StackLayout()
            {
                BackgroundColor = Color.White,
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(0, 15, 0, 0),
                Margin = new Thickness(0, 20, 0, 0),
                HorizontalOptions = LayoutOptions.Center,
                Children =
                {
                        Complete
                },
            };
            // The success image, success text and return button each have their own flag
            // (IsVisibleFigure, IsVisibleSuccessfulText, IsVisibleBtn). Their parent is also bound
            // to IsVisibleThreeLayout, so a flag and the parent's flag must both be true for that
            // piece to show.
            CompleteLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsVisibleFigure"));

            //布局成功文字
            CompleteTextLayout = new StackLayout()
            {
                BackgroundColor = Color.White,
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(0, 10, 0, 0),
                HorizontalOptions = LayoutOptions.Center,
                Children =
                {
                        CompleteText
                }
            };
            CompleteTextLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsVisibleSuccessfulText"));

            //布局成功后界面
            Border backBtnBorder = new Border()
            {
                IsClippedToBorder = true,
                IsClippedToBounds = true,
                CornerRadius = 10,
                Padding = new Thickness(1, 1, 1, 1),
                BackgroundColor = Color.FromHex("#ffa509"),
                Content = ReturnBtn
            };
            // The local backBtnBorder declared just above hides the field of the same name. As a
            // result, the BackBtnBorder property is not assigned in this method and keeps its
            // default value.
            ReturnBtnLayout = new StackLayout()
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(45, 35, 45, 0),
                Children =
                {
                    backBtnBorder,
                },
            };
            // Hiding this stack also hides the rounded border and the ReturnBtn label it wraps.
            ReturnBtnLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsVisibleBtn"));

            #endregion

            #region 布局2

            //手机号码 图片
            Image PhoneDisplayImgV = new Image()
            {
                Aspect = Aspect.Fill,
                HeightRequest = 22,
                WidthRequest = 22,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                Source = "phoneNumber.png",
            };
            //手机号码

            PhoneDisplayLayout = new StackLayout()
            {
                BackgroundColor = Color.White,
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 40,
                Padding = new Thickness(5, 0, 5, 0),
                Children =
                {
                       PhoneDisplayImgV,
                       PhoneDisplay
                }
            };
            //手机号码布局边框布局二
            StackLayout phoneDisplayLayout = new StackLayout()
            {
                Padding = new Thickness(1, 1, 1, 1),
                BackgroundColor = Color.FromHex("#ffa509"),
                Margin = new Thickness(44, 45, 44, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Children =
                {
                        PhoneDisplayLayout
                },
            };

            // A rounded border with 10-unit corners clips the verification label and pushes it to
            // the right end of its row. VerificationBtn's 120-unit WidthRequest fixes the button
            // width, while the code box beside it expands to fill the rest.
            VerificationBtnBorder = new Border()
            {
                IsClippedToBorder = true,
                IsClippedToBounds = true,
                HorizontalOptions=LayoutOptions.End,
                CornerRadius = 10,
                BackgroundColor = Color.FromHex("#ffa509"),
                Content = VerificationBtn,
            };

            //验证码布局二
            StackLayout verificationBtnLayout = new StackLayout()
            {
                BackgroundColor = Color.White,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 40,
                Padding = new Thickness(5, 0, 5, 0),
                Children =
                {
                        VerificationEntry
                }
            };
            //验证码布局边框布局二
            StackLayout verificationLayout = new StackLayout()
            {
                Padding = new Thickness(1, 1, 1, 1),
                BackgroundColor = Color.FromHex("#ffa509"),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Children =
                {
                        verificationBtnLayout
                },
            };

            //验证码和按钮布局二
            VerificationTextAndBtnLayout = new StackLayout()
            {
                BackgroundColor = Color.White,
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(45, 15, 45, 0),
                Spacing = 20,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Children =
                {
                        verificationLayout,
                        VerificationBtnBorder
                }
            };
            //下一步按钮布局二
            DoNextBtnBorder = new Border()
            {
                IsClippedToBorder = true,
                IsClippedToBounds = true,
                CornerRadius = 5,
                HeightRequest = 40,
                Padding = new Thickness(1, 1, 1, 1),
                BackgroundColor = Color.FromHex("#ffa509"),
                Content = DoNextBtn
            };
            // The next button sits 78 units below the verification row and is inset 45 units on
            // each side, matching the horizontal margins of the fields above.
            DoNextBtnLayout = new StackLayout()
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(45, 78, 45, 0),
                Children =
                {
                    DoNextBtnBorder,
                },
            };

            //确认提交按钮布局二
            CommitBtnBorder = new Border()
            {
                IsClippedToBorder = true,
                IsClippedToBounds = true,
                CornerRadius = 5,
                HeightRequest = 40,
                Padding = new Thickness(1, 1, 1, 1),
                BackgroundColor = Color.FromHex("#ffa509"),
                Content = CommitBtn
            };
            // The commit row uses the same padding as the next button row, so the main button
            // appears at the same place on both stages.
            StackLayout commitBtnLayout = new StackLayout()
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(45, 78, 45, 0),
                Children =
                {
                    CommitBtnBorder,
                },
            };

            //布局二
            StackLayout backgoundLayout = new StackLayout()
            {
                Spacing = 0,
                Children =
                {
                    phoneDisplayLayout,
                    VerificationTextAndBtnLayout,
                    DoNextBtnLayout
                }
            };
            // phoneDisplayLayout and verificationBtnLayout used here are locals that hide fields
            // of the same name. PhoneDisplayLayout holds the inner white stack, while the outlined
            // wrapper around it exists only as a local; VerificationBtnLayout is not assigned in
            // this method.
            backgoundLayout.SetBinding(VisualElement.IsVisibleProperty, "IsVisibleFirstLayout");
            #endregion
            // The password stage holds the outlined password row and the commit button.
            StackLayout layoutOne = new StackLayout()
            {
                Spacing = 0,
                Children =
                {
                pNumberLayout,
                commitBtnLayout,
                }
            };
            layoutOne.SetBinding(VisualElement.IsVisibleProperty, "IsVisibleSecondLayout");
            // The success stage holds the image, the text and the return button, stacked with no
            // spacing.
            StackLayout layoutTwo = new StackLayout()
            {
                Spacing = 0,
                Children =
                {
                CompleteLayout,
                CompleteTextLayout,
                ReturnBtnLayout,
                }
            };
            layoutTwo.SetBinding(VisualElement.IsVisibleProperty, "IsVisibleThreeLayout");

            // All three stages sit below the progress circles and labels in one vertical stack.
            // The bound flags decide which stages are shown. If more than one flag is true, the
            // stages appear one after another rather than replacing each other.
            TextProgressIndicatorLayout = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Children =
                {
                        CircleProgressLayout,
                        TextProgressLayout,
                        backgoundLayout,
                        layoutOne,
                        layoutTwo
                }
            };

            //布局一（动态图片，文字）
            AbsoluteLayout.SetLayoutBounds(TextProgressIndicatorLayout, new Rectangle(0, 0, 1, 1.1));
            // With AbsoluteLayoutFlags.All, every value in the bounds is proportional. The x and y
            // values of 0 place the stack at the top-left, width 1 spans the full width, and
            // height 1.1 asks for 110 percent of the absolute layout's height. For a 600-unit
            // layout that is 660, so the stack extends past the bottom edge.
            AbsoluteLayout.SetLayoutFlags(TextProgressIndicatorLayout, AbsoluteLayoutFlags.All);
            MainBgAbsoluteLayout.Children.Add(TextProgressIndicatorLayout);


            // Children.Add(view, left, top) puts both views in column 0, row 1. Mongolia is added
            // second, so it is drawn above MainBgAbsoluteLayout in that cell; swapping these two
            // lines would put it underneath.
            wholeGrid.Children.Add(MainBgAbsoluteLayout, 0, 1);
            wholeGrid.Children.Add(Mongolia, 0, 1);
        }
    }
}
