/*
 * Builds, in code, a two-step password change screen. A header shows two circles joined by a line,
 * with two captions below. Under it sits either an input section (old and new password rows, a
 * format hint and a confirm button) or a completion section (check image, success text and a
 * return button). The constructor creates the controls in InitCtrls and then arranges them in
 * SetLayouts, so the layouts can use controls that already exist. Image sources, caption color,
 * password text, masking flags, section visibility and the tap commands are all bound by property
 * name to the page's BindingContext, and the only logic the page runs itself is cutting either
 * password to its first 10 characters.
 */
using System;
using Xamarin.Forms;
using FreshMvvm;
using AsNum.XFControls;
namespace FenviVex.Pages.Me
{
    /// <summary>
    /// 修改密码页面
    /// </summary>
    public class EditPwdPage : Common.BaseContentPage
    {
        //旧密码输入框
        private Control.NoBottomLineEntry inputOldPwdEntry;
        /// <summary>
        /// Every control property on this page follows the same pattern: the setter stores the new
        /// instance and raises PropertyChanged with the property's name, so anything bound to the
        /// page sees a swapped control.
        /// </summary>
        public Control.NoBottomLineEntry InputOldPwdEntry
        {
            get { return inputOldPwdEntry; }
            set
            {
                // The static object.Equals returns true when both sides are null, are the same
                // object, or the instance Equals says so; in that case nothing is stored or
                // raised, so assigning the same control twice does nothing.
                if (object.Equals(inputOldPwdEntry, value))
                {
                    return;
                }

                inputOldPwdEntry = value;
                // The string must match the property name exactly, because binding paths refer to
                // the property name; if the property is renamed and the string is not, listeners
                // on the new name are never told.
                this.OnPropertyChanged("InputOldPwdEntry");
            }
        }

        //新密码输入框
        private Control.NoBottomLineEntry inputNewPwdEntry;
        public Control.NoBottomLineEntry InputNewPwdEntry
        {
            get { return inputNewPwdEntry; }
            set
            {
                if (object.Equals(inputNewPwdEntry, value))
                {
                    return;
                }

                inputNewPwdEntry = value;
                this.OnPropertyChanged("InputNewPwdEntry");
            }
        }
        //下一步按钮
        private Label doNextBtn;
        /// <summary>
        /// The confirm "button" is a Label, not a Button; it reacts to taps only through the
        /// recognizer attached in InitCtrls.
        /// </summary>
        public Label DoNextBtn
        {
            get { return doNextBtn; }
            set
            {
                if (object.Equals(doNextBtn, value))
                {
                    return;
                }

                doNextBtn = value;
                this.OnPropertyChanged("DoNextBtn");
            }
        }
        //密码格式提示
        private Label formatPrompt;
        /// <summary>
        /// The hint text states a 6 to 10 character range, but on this page only the upper end is
        /// applied, by the two TextChanged handlers.
        /// </summary>
        public Label FormatPrompt
        {
            get { return formatPrompt; }
            set
            {
                if (object.Equals(formatPrompt, value))
                {
                    return;
                }

                formatPrompt = value;
                this.OnPropertyChanged("FormatPrompt");
            }
        }
        //填写旧密码和新密码的进度提示
        private Label progressIndicatorOne;
        public Label ProgressIndicatorOne
        {
            get { return progressIndicatorOne; }
            set
            {
                if (object.Equals(progressIndicatorOne, value))
                {
                    return;
                }

                progressIndicatorOne = value;
                this.OnPropertyChanged("ProgressIndicatorOne");
            }
        }
        //完成修改
        private Label progressIndicatorTwo;
        public Label ProgressIndicatorTwo
        {
            get { return progressIndicatorTwo; }
            set
            {
                if (object.Equals(progressIndicatorTwo, value))
                {
                    return;
                }

                progressIndicatorTwo = value;
                this.OnPropertyChanged("ProgressIndicatorTwo");
            }
        }
        //线
        private BoxView line;
        /// <summary>
        /// A 1-high orange BoxView placed between the two circles; because CircleProgressLayout has
        /// zero spacing, it meets both circles directly.
        /// </summary>
        public BoxView Line
        {
            get { return line; }
            set
            {
                if (object.Equals(line, value))
                {
                    return;
                }

                line = value;
                this.OnPropertyChanged("Line");
            }
        }
        //旧密码视图
        private Image oldPwdImgV;
        public Image OldPwdImgV
        {
            get { return oldPwdImgV; }
            set
            {
                if (object.Equals(oldPwdImgV, value))
                {
                    return;
                }

                oldPwdImgV = value;
                this.OnPropertyChanged("OldPwdImgV");
            }
        }
        //新密码视图
        private Image newPwdImgV;
        public Image NewPwdImgV
        {
            get { return newPwdImgV; }
            set
            {
                if (object.Equals(newPwdImgV, value))
                {
                    return;
                }

                newPwdImgV = value;
                this.OnPropertyChanged("NewPwdImgV");
            }
        }
        //查看密码图标(旧密码)
        private Image isSeePwdImgVOne;
        /// <summary>
        /// The property name differs from its backing field (isSeePwdImgVOne); the notification
        /// uses the property name, which is what binding paths refer to.
        /// </summary>
        public Image OldIsSeePwdImgV
        {
            get { return isSeePwdImgVOne; }
            set
            {
                if (object.Equals(isSeePwdImgVOne, value))
                {
                    return;
                }

                isSeePwdImgVOne = value;
                this.OnPropertyChanged("OldIsSeePwdImgV");
            }
        }
        //查看密码图标(新密码)
        private Image isSeePwdImgVTwo;
        /// <summary>
        /// Same split as OldIsSeePwdImgV: the field is isSeePwdImgVTwo, but notifications use
        /// NewIsSeePwdImgV.
        /// </summary>
        public Image NewIsSeePwdImgV
        {
            get { return isSeePwdImgVTwo; }
            set
            {
                if (object.Equals(isSeePwdImgVTwo, value))
                {
                    return;
                }

                isSeePwdImgVTwo = value;
                this.OnPropertyChanged("NewIsSeePwdImgV");
            }
        }
        //成功修改标志
        private Image complete;
        public Image Complete
        {
            get { return complete; }
            set
            {
                if (object.Equals(complete, value))
                {
                    return;
                }

                complete = value;
                this.OnPropertyChanged("Complete");
            }
        }
        //成功修改文字
        private Label completeText;
        public Label CompleteText
        {
            get { return completeText; }
            set
            {
                if (object.Equals(completeText, value))
                {
                    return;
                }

                completeText = value;
                this.OnPropertyChanged("CompleteText");
            }
        }
        //返回登录按钮
        private Label returnBtn;
        /// <summary>
        /// Like DoNextBtn, this is a Label that acts only through a tap recognizer; it sits inside
        /// a rounded Border in ReturnBtnLayout.
        /// </summary>
        public Label ReturnBtn
        {
            get { return returnBtn; }
            set
            {
                if (object.Equals(returnBtn, value))
                {
                    return;
                }

                returnBtn = value;
                this.OnPropertyChanged("ReturnBtn");
            }
        }
        //第一个进度
        private Image circleOne;
        /// <summary>
        /// CircleOne has no fixed Source; its image comes only from the CircleOneSoure binding set
        /// in InitCtrls.
        /// </summary>
        public Image CircleOne
        {
            get { return circleOne; }
            set
            {
                if (object.Equals(circleOne, value))
                {
                    return;
                }

                circleOne = value;
                this.OnPropertyChanged("CircleOne");
            }
        }
        //第二个进度
        private Image circleTwo;
        public Image CircleTwo
        {
            get { return circleTwo; }
            set
            {
                if (object.Equals(circleTwo, value))
                {
                    return;
                }

                circleTwo = value;
                this.OnPropertyChanged("CircleTwo");
            }
        }
        //主界面绝对布局
        private AbsoluteLayout mainBgAbsoluteLayout;
        public AbsoluteLayout MainBgAbsoluteLayout
        {
            get { return mainBgAbsoluteLayout; }
            set
            {
                if (object.Equals(mainBgAbsoluteLayout, value))
                {
                    return;
                }

                mainBgAbsoluteLayout = value;
                this.OnPropertyChanged("MainBgAbsoluteLayout");
            }
        }

        private StackLayout oldPwdAndNewPwdLayout;
        /// <summary>
        /// Holds the vertical stack of both outlined password rows, the format hint and the confirm
        /// button; SetLayouts assigns it once and wraps it in UnderSectionLayout.
        /// </summary>
        public StackLayout OldPwdAndNewPwdLayout
        {
            get { return oldPwdAndNewPwdLayout; }
            set
            {
                if (object.Equals(oldPwdAndNewPwdLayout, value))
                {
                    return;
                }

                oldPwdAndNewPwdLayout = value;
                this.OnPropertyChanged("OldPwdAndNewPwdLayout");
            }
        }

        //确认密码和原密码的2个进度标志(lay)
        private StackLayout circleProgressLayout;
        public StackLayout CircleProgressLayout
        {
            get { return circleProgressLayout; }
            set
            {
                if (object.Equals(circleProgressLayout, value))
                {
                    return;
                }

                circleProgressLayout = value;
                this.OnPropertyChanged("CircleProgressLayout");
            }
        }

        //旧密码输入框lay
        private StackLayout inputOldPwdEntryStack;
        public StackLayout InputOldPwdEntryStack
        {
            get { return inputOldPwdEntryStack; }
            set
            {
                if (object.Equals(inputOldPwdEntryStack, value))
                {
                    return;
                }

                inputOldPwdEntryStack = value;
                this.OnPropertyChanged("InputOldPwdEntryStack");
            }
        }


        //新密码输入框lay
        private StackLayout inputNewPwdEntryStack;
        public StackLayout InputNewPwdEntryStack
        {
            get { return inputNewPwdEntryStack; }
            set
            {
                if (object.Equals(inputNewPwdEntryStack, value))
                {
                    return;
                }

                inputNewPwdEntryStack = value;
                this.OnPropertyChanged("InputNewPwdEntryStack");
            }
        }

        //2个提示文字(lay)
        private StackLayout textProgressLayout;
        public StackLayout TextProgressLayout
        {
            get { return textProgressLayout; }
            set
            {
                if (object.Equals(textProgressLayout, value))
                {
                    return;
                }

                textProgressLayout = value;
                this.OnPropertyChanged("TextProgressLayout");
            }
        }

        //2个提示文字(lay)
        private StackLayout textProgressIndicatorLayout;
        /// <summary>
        /// Adds only padding (19 left and right, 16 top) around TextProgressLayout, which holds the
        /// two captions side by side.
        /// </summary>
        public StackLayout TextProgressIndicatorLayout
        {
            get { return textProgressIndicatorLayout; }
            set
            {
                if (object.Equals(textProgressIndicatorLayout, value))
                {
                    return;
                }

                textProgressIndicatorLayout = value;
                this.OnPropertyChanged("TextProgressIndicatorLayout");
            }
        }

        //密码区域
        private StackLayout underSectionLayout;
        /// <summary>
        /// Wraps the input section with 45 side padding and 45 top padding; its visibility alone
        /// decides whether the password fields appear.
        /// </summary>
        public StackLayout UnderSectionLayout
        {
            get { return underSectionLayout; }
            set
            {
                if (object.Equals(underSectionLayout, value))
                {
                    return;
                }

                underSectionLayout = value;
                this.OnPropertyChanged("UnderSectionLayout");
            }
        }

        //成功修改
        private StackLayout completeLayout;
        /// <summary>
        /// The success image row; its visibility is bound separately from the success text and
        /// return button rows, so each of the three completion rows follows its own property.
        /// </summary>
        public StackLayout CompleteLayout
        {
            get { return completeLayout; }
            set
            {
                if (object.Equals(completeLayout, value))
                {
                    return;
                }

                completeLayout = value;
                this.OnPropertyChanged("CompleteLayout");
            }
        }

        //成功修改文字
        private StackLayout completeTextLayout;
        public StackLayout CompleteTextLayout
        {
            get { return completeTextLayout; }
            set
            {
                if (object.Equals(completeTextLayout, value))
                {
                    return;
                }

                completeTextLayout = value;
                this.OnPropertyChanged("CompleteTextLayout");
            }
        }

        //返回按钮(lay)
        private StackLayout returnBtnLayout;
        public StackLayout ReturnBtnLayout
        {
            get { return returnBtnLayout; }
            set
            {
                if (object.Equals(returnBtnLayout, value))
                {
                    return;
                }

                returnBtnLayout = value;
                this.OnPropertyChanged("ReturnBtnLayout");
            }
        }

        // 初始化构造函数
        public EditPwdPage()
        {
            // TitleName and titleThickness are assigned before InitTitleLayout is called, so that
            // call sees these values; the 40 right inset is used as given.
            TitleName = "修改密码";
            titleThickness = new Thickness(0, 0, 40d, 0);
            InitTitleLayout();
            // On iOS the page padding is reset to zero on all four sides; other platforms keep
            // whatever Padding they already had.
            if (Device.RuntimePlatform == Device.iOS)
                Padding = new Thickness(0, 0, 0, 0);
            BackgroundColor = Color.White;
            // InitCtrls must run before SetLayouts, because SetLayouts places the control
            // properties into its stacks and those are still null until InitCtrls creates them.
            InitCtrls();
            SetLayouts();
            //绑定绝对布局
            var absoluteLayout = new StackLayout { Spacing = 0 };
            absoluteLayout.Children.Add(baseLayout);
            // MainBgAbsoluteLayout is non-null here only because SetLayouts ran on the line above.
            absoluteLayout.Children.Add(MainBgAbsoluteLayout);
            Content = absoluteLayout;
        }

        // 初始化控件
        public void InitCtrls()
        {
            #region 进度标志

            //第一个进度
            CircleOne = new Image
            {
                Aspect = Aspect.AspectFit,
                HeightRequest = 15,
                WidthRequest = 15,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
            };
            // The image source comes from the context's CircleOneSoure property, spelled exactly
            // as in the binding path; with no Source in the initializer, the circle shows nothing
            // until the context supplies one.
            CircleOne.SetBinding(Image.SourceProperty, "CircleOneSoure");

            //第二个进度
            CircleTwo = new Image
            {
                Aspect = Aspect.AspectFit,
                HeightRequest = 15,
                WidthRequest = 15,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
            };
            // CircleTwo takes its source from CircleTwoSoure in the same way, so changing how the
            // second step looks is done entirely by changing that property.
            CircleTwo.SetBinding(Image.SourceProperty, "CircleTwoSoure");

            //进度标识
            Line = new BoxView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 1,
                BackgroundColor = Color.FromHex("#ffa509"),
                VerticalOptions = LayoutOptions.Center,
            };

            //填写旧密码和新密码的进度提示
            ProgressIndicatorOne = new Label
            {
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                TextColor = Color.FromHex("#333333"),
                Text = "输入密码",
                FontSize = 13,
                BackgroundColor = Color.White,
                HorizontalTextAlignment= TextAlignment.Start,
            };

            //完成修改
            ProgressIndicatorTwo = new Label
            {
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Text = "修改成功",
                FontSize = 13,
                BackgroundColor = Color.White,
                HorizontalTextAlignment = TextAlignment.End,
            };
            // This caption gets no TextColor in its initializer; its color comes only from
            // TwoTextColor. This lets the second caption change color while the first stays fixed
            // at #333333.
            ProgressIndicatorTwo.SetBinding(Label.TextColorProperty, "TwoTextColor");
            #endregion


            //成功修改标志
            Complete = new Image
            {
                Aspect = Aspect.AspectFit,
                HeightRequest = 50,
                WidthRequest = 50,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Source = "complete.png",
            };


            //成功修改文字
            CompleteText = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.FillAndExpand,
                TextColor = Color.FromHex("#ffa509"),
                Text = "修改成功",
                FontSize = 18,
                BackgroundColor = Color.FromRgba(0, 0, 0, 0)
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
                FontSize = 18
            };
            // Tapping the label runs whatever command the context exposes as ReturnCommand; the
            // page adds no handler of its own, and with no CommandParameter set the command
            // receives null.
            TapGestureRecognizer returnTap = new TapGestureRecognizer();
            returnTap.SetBinding(TapGestureRecognizer.CommandProperty, "ReturnCommand");
            ReturnBtn.GestureRecognizers.Add(returnTap);

            //旧密码图标(密码)
            OldPwdImgV = new Image
            {
                Aspect = Aspect.AspectFit,
                HeightRequest = 22,
                WidthRequest = 22,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                Source = "pwd.png",
            };


            // Same icon, size and alignment as OldPwdImgV, so the two password rows line up.
            NewPwdImgV = new Image
            {
                Aspect = Aspect.AspectFit,
                HeightRequest = 22,
                WidthRequest = 22,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                Source = "pwd.png"
            };
            #region 旧密码一套
            //输入旧密码控件
            InputOldPwdEntry = new Control.NoBottomLineEntry
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Placeholder = "请输入旧密码",
                IsPassword = true,
                PlaceholderColor = Color.FromHex("#afafaf"),
                TextColor = Color.Black,
                FontSize = 12
            };
            // IsPassword is bound to OldSeePwd, so the source's value replaces the initializer's
            // true; changing that value switches the field between masked and plain text.
            InputOldPwdEntry.SetBinding(Entry.IsPasswordProperty, "OldSeePwd");
            // Entry.Text binds two-way by default, so typed text flows into OldPassword, and the
            // 10-character cut made in the handler flows back to it as well.
            InputOldPwdEntry.SetBinding(Entry.TextProperty, "OldPassword");
            // The handler runs on every Text change, whether the text was typed or pushed in
            // through the OldPassword binding.
            InputOldPwdEntry.TextChanged += InputOldPwdEntry_TextChanged;

            //查看旧密码按钮
            OldIsSeePwdImgV = new Image
            {
                Aspect = Aspect.AspectFit,
                Scale = 0.8,
                HeightRequest = 25,
                WidthRequest = 35,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
            };
            // The eye icon's image comes from OldImage, and a tap runs OldPwdCommand. The page
            // does not connect the icon to the OldSeePwd masking flag itself; both change only
            // through the context's properties.
            OldIsSeePwdImgV.SetBinding(Image.SourceProperty, "OldImage");
            TapGestureRecognizer oldPwdCommandTap = new TapGestureRecognizer();
            oldPwdCommandTap.SetBinding(TapGestureRecognizer.CommandProperty, "OldPwdCommand");
            OldIsSeePwdImgV.GestureRecognizers.Add(oldPwdCommandTap);
            #endregion
            #region 新密码一套
            //查看新密码按钮
            NewIsSeePwdImgV = new Image
            {
                Aspect = Aspect.AspectFit,
                Scale = 0.8,
                HeightRequest = 25,
                WidthRequest = 35,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center
            };
            // Mirrors the old-password eye icon: the image comes from NewImage, a tap runs
            // NewPwdCommand, and nothing is handled on the page.
            NewIsSeePwdImgV.SetBinding(Image.SourceProperty, "NewImage");
            TapGestureRecognizer newPwdCommandTap = new TapGestureRecognizer();
            newPwdCommandTap.SetBinding(TapGestureRecognizer.CommandProperty, "NewPwdCommand");
            NewIsSeePwdImgV.GestureRecognizers.Add(newPwdCommandTap);

            //输入新密码控件
            InputNewPwdEntry = new Control.NoBottomLineEntry
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Placeholder = "请输入新密码",
                IsPassword = true,
                PlaceholderColor = Color.FromHex("#afafaf"),
                TextColor = Color.Black,
                FontSize = 12
            };
            // Works like the old-password field: masking comes from NewSeePwd, the text binds
            // two-way to NewPassword, and the same 10-character cap is applied in
            // InputNewPwdEntry_TextChanged.
            InputNewPwdEntry.SetBinding(Entry.IsPasswordProperty, "NewSeePwd");
            InputNewPwdEntry.SetBinding(Entry.TextProperty, "NewPassword");
            InputNewPwdEntry.TextChanged += InputNewPwdEntry_TextChanged;
            #endregion

            //确认修改按钮
            DoNextBtn = new Label
            {
                HeightRequest = 45,
                BackgroundColor = Color.FromHex("#ffa509"),
                TextColor = Color.White,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                Text = "确认修改",
                FontSize = 16
            };
            // The confirm label runs NextCommand on tap. The page does no checks of its own before
            // the command runs, not even the 6-character minimum from the hint, and the command
            // gets a null parameter.
            TapGestureRecognizer nextCommandTap = new TapGestureRecognizer();
            nextCommandTap.SetBinding(TapGestureRecognizer.CommandProperty, "NextCommand");
            DoNextBtn.GestureRecognizers.Add(nextCommandTap);

            //密码格式提示
            FormatPrompt = new Label
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.FillAndExpand,
                TextColor = Color.FromHex("#afafaf"),
                Text = " 密码由6~10位数字/英文组成",
                FontSize = 13,
                BackgroundColor = Color.FromRgba(0, 0, 0, 0)
            };
        }

        /// <summary>
        /// Caps the new password at 10 characters by writing a shortened value back into the entry
        /// whenever the text grows longer.
        /// </summary>
        private void InputNewPwdEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The null test comes before Length, so && never reads Length on null; empty text
            // fails the first test. Only text longer than 10 UTF-16 code units is changed: pasting
            // "abcdefghijkl" (12) gives Substring(0, 10) = "abcdefghij".
            if (e.NewTextValue != "" && e.NewTextValue != null&&e.NewTextValue.Length>10)
            {
                var originStr = e.NewTextValue;
                originStr = originStr.Substring(0, 10);
                // Setting Text raises TextChanged again, now with exactly 10 characters, which
                // fails the Length > 10 test, so the handler re-enters once and stops.
                InputNewPwdEntry.Text = originStr;
            }
        }

        /// <summary>
        /// Applies the same 10-character cap to the old-password entry, with the same single
        /// re-entry when the shortened text is written back.
        /// </summary>
        private void InputOldPwdEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (e.NewTextValue != "" && e.NewTextValue != null && e.NewTextValue.Length > 10)
            {
                // Substring(0, 10) keeps indexes 0 through 9, so an 11-character input loses only
                // its last character, and a longer paste loses everything after the tenth.
                var originStr = e.NewTextValue;
                originStr = originStr.Substring(0, 10);
                // Because Text is bound two-way, this shortened value is also what OldPassword
                // ends up holding.
                InputOldPwdEntry.Text = originStr;
            }
        }

        //布局排版
        public void SetLayouts()
        {
            //主布局
            MainBgAbsoluteLayout=new AbsoluteLayout{
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
            };

            //成功修改标志layout
            CompleteLayout = new StackLayout
            {
                BackgroundColor=Color.White,
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(0, 5d, 0, 0),
                HorizontalOptions = LayoutOptions.Center,
                Children =
                            {
                                Complete
                            }
            };
            // The success image row is shown or hidden through IsVisibleFigure; its 5 top padding
            // separates it from the header.
            CompleteLayout.SetBinding(IsVisibleProperty, "IsVisibleFigure");

            //成功修改文字layout
            CompleteTextLayout = new StackLayout
            {
                BackgroundColor = Color.White,
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(0, 10d, 0, 0),
                HorizontalOptions = LayoutOptions.Center,
                Children =
                            {
                                CompleteText
                            }
            };
            // The success text row follows IsVisibleText; its 10 top padding places it just below
            // the image.
            CompleteTextLayout.SetBinding(IsVisibleProperty, "IsVisibleText");

            //返回按钮layout
            Border returnBtnBorder = new Border
            {
                IsClippedToBorder = true,
                CornerRadius = (Xamarin.Forms.CornerRadius)(10),
                Padding = new Thickness(1, 1, 1, 1d),
                BackgroundColor = Color.FromHex("#ffa509"),
                Content = ReturnBtn
            };
            // The 45 side padding insets the return button from the screen edges, and the 35 top
            // padding pushes it below the success text; the Border and label fill the remaining
            // width.
            ReturnBtnLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(45, 35d, 45, 0),
                Children =
                            {
                                returnBtnBorder
                            }
            };
            // Together with IsVisibleFigure, IsVisibleText and IsFirst further down, this is one
            // of four properties that decide what shows. The page does not tie them together; each
            // row follows only its own property.
            ReturnBtnLayout.SetBinding(IsVisibleProperty, "IsVisibleBtn");

            //确认密码和原密码的2个进度标志(lay)
            CircleProgressLayout = new StackLayout
            {
                Spacing = 0d,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(40, 45d, 40, 0),
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    CircleOne,
                    Line,
                    CircleTwo
                }
            };

            //2个提示文字(lay)
            TextProgressLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Children =
                            {
                                ProgressIndicatorOne,
                                ProgressIndicatorTwo
                            }
            };
            //2个提示文字(lay)
            TextProgressIndicatorLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(19, 16.0, 19, 0),
                Children =
                    {
                        TextProgressLayout
                    }
            };

            #region 单个密码输入框lay
            //旧密码输入框lay
            InputOldPwdEntryStack = new StackLayout
            {
                BackgroundColor = Color.White,
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 40,
                Padding = new Thickness(5, 0, 5, 0),
                Children =
                            {
                                OldPwdImgV,
                                InputOldPwdEntry,
                                OldIsSeePwdImgV,
                            }
            };

            //新密码输入框lay
            InputNewPwdEntryStack = new StackLayout
            {
                BackgroundColor = Color.White,
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 40,
                Padding = new Thickness(5, 0, 5, 0),
                Children =
                            {
                                NewPwdImgV,
                                InputNewPwdEntry,
                                NewIsSeePwdImgV,
                            }
            };
            #endregion

            #region 输入框边界线样式设定
            // A 1-unit padding on an orange stack around the white row leaves a 1-unit orange
            // outline. With the row's 40 height request and 1 of padding above and below, each
            // outlined field is about 42 high.
            StackLayout slContainerOne = new StackLayout
            {
                Padding = new Thickness(1, 1, 1, 1),
                BackgroundColor = Color.FromHex("#ffa509"),
                HorizontalOptions = LayoutOptions.FillAndExpand,

                Children =
								{
                                    InputOldPwdEntryStack,
								}
            };
            // Builds the same 1-unit orange outline around the new-password row.
            StackLayout slContainerTwo = new StackLayout
            {
                Padding = new Thickness(1, 1, 1, 1),
                BackgroundColor = Color.FromHex("#ffa509"),
                HorizontalOptions = LayoutOptions.FillAndExpand,

                Children =
                                {
                                    InputNewPwdEntryStack,
                                }
            };
            #endregion

            //底部完成按钮layout
            Border nextStepBtnBorder = new Border
            {
                IsClippedToBorder = true,
                IsClippedToBounds = true,
                CornerRadius = (Xamarin.Forms.CornerRadius)(10),
                Padding = new Thickness(1, 1, 1, 1d),
                BackgroundColor = Color.FromHex("#ffa509"),
                Content = DoNextBtn
            };
            // This local has the same name as CompleteLayout's backing field and hides that field
            // inside this method. It holds the confirm button; the field, already set above
            // through the property, is not changed.
            StackLayout completeLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0, 7d, 0, 0),
                Children =
                {
                    nextStepBtnBorder
                }
            };

            //密码输入框lay
            OldPwdAndNewPwdLayout = new StackLayout
            {
                Spacing = 23,
                HorizontalOptions = LayoutOptions.FillAndExpand,

                Children =
                            {
                                slContainerOne,
                                slContainerTwo,
                                FormatPrompt,
                                completeLayout
                            }
            };

            //密码区域
            UnderSectionLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(45, 45d, 45, 0),
                Children =
                            {
                                OldPwdAndNewPwdLayout
                            }
            };
            // The whole input section is shown or hidden through IsFirst; the header above it has
            // no visibility binding and stays on screen in both phases.
            UnderSectionLayout.SetBinding(IsVisibleProperty, "IsFirst");

            // Rows run top to bottom: circles and line, captions, input section, then the three
            // completion rows. StackLayout gives no space to hidden children, so when IsFirst
            // hides the input section, the completion rows move up into its place.
            var sl = new StackLayout
            {
                Children ={
                                    CircleProgressLayout,
                                    TextProgressIndicatorLayout,
                                    UnderSectionLayout,
                                    CompleteLayout,
                                    CompleteTextLayout,
                                    ReturnBtnLayout,
                            }
            };
            // With AbsoluteLayoutFlags.All, all four values are proportions. x and y of 0 pin the
            // stack to the top-left, width 1 is the full width, and height 1.1 is 110%, so on a
            // 600-high layout the stack gets 660 and reaches 60 below the bottom edge.
            AbsoluteLayout.SetLayoutBounds(sl, new Rectangle(0, 0, 1, 1.1));
            // The flags are what make the bounds above count as proportions; without them, 1 and
            // 1.1 would be read as absolute device-independent units.
            AbsoluteLayout.SetLayoutFlags(sl, AbsoluteLayoutFlags.All);
            //控件添加到绝对布局中
            MainBgAbsoluteLayout.Children.Add(sl);
        }
    }
}
