/*
 * Builds the personal settings screen in code as one vertical StackLayout. From top to bottom it
 * holds the base class's title area, iOS-only notification status rows, hidden sound and vibration
 * switch rows, tappable rows for changing the password and phone number, and a log-out button.
 * Every dynamic value and every tap goes through a data binding to a property or command of
 * SettingPageModel, so the page keeps no state or logic of its own. These bindings resolve against
 * whatever object becomes the page's BindingContext, which nothing here assigns. CreateLine
 * supplies a fresh hairline separator wherever one is placed.
 */
using FenviVex.PageModels.Me;
using Xamarin.Forms;
namespace FenviVex.Pages.Me
{
    /// <summary>
    /// Uses TitleName, titleThickness, InitTitleLayout and baseLayout from BaseContentPage, in that
    /// order, inside the constructor.
    /// </summary>
    public class SettingPage : Common.BaseContentPage
    {
        public SettingPage()
        {
            // TitleName and titleThickness are assigned before InitTitleLayout is called, so both
            // are already set when it runs.
            TitleName = "个人设置";
            titleThickness = new Thickness(0, 0, 40, 0);
            InitTitleLayout();
            BackgroundColor = Color.White;

            // EndAndExpand pushes the switch to the right end of its horizontal row, opposite the
            // caption label.
            var soundSwitch = new Xamarin.Forms.Switch
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.EndAndExpand
            };
            // The expression overload only supplies the property name IsSound. The value is read
            // from the runtime BindingContext, and IsToggled binds two-way by default, so flipping
            // the switch writes back to the model.
            soundSwitch.SetBinding<SettingPageModel>(Switch.IsToggledProperty, m => m.IsSound);

            var shockSwitch = new Xamarin.Forms.Switch
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.EndAndExpand
            };
            shockSwitch.SetBinding<SettingPageModel>(Switch.IsToggledProperty, m => m.IsShock);

            // Spacing 0 lets the rows sit flush, so visible gaps come only from margins, padding
            // and CreateLine separators. baseLayout is added first so the title area stays at the
            // top.
            var stackLayout = new StackLayout { Spacing = 0 };
            stackLayout.Children.Add(baseLayout);

            ////通知
            if (Device.OS == TargetPlatform.iOS)
            {
                // These rows are built only when Device.OS reports iOS. On other platforms the
                // stack goes straight from the title area to the hidden sound row. This label
                // shows the model's Notification text at the right of the row.
                var ioslabel = new Label
                {
                    FontSize = 14,
                    TextColor = Color.FromHex("#afafaf"),
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.EndAndExpand
                };
                ioslabel.SetBinding<SettingPageModel>(Label.TextProperty, vm => vm.Notification);
                stackLayout.Children.Add(new StackLayout
                {
                    HeightRequest = 45,
                    Orientation = StackOrientation.Horizontal,
                    Padding = new Thickness(15, 0, 15, 0),
                    Children = {
                        new Label{Text="后台消息通知",FontSize=14,TextColor=Color.FromHex("#333333"),VerticalTextAlignment=TextAlignment.Center,VerticalOptions=LayoutOptions.CenterAndExpand},
                        ioslabel
                    }
                });
                var iostip = new Label { FontSize = 12, TextColor = Color.FromHex("#afafaf"), VerticalOptions = LayoutOptions.CenterAndExpand };
                // Unlike the other bindings, this one names its property by string. Renaming
                // IOSTip on the model would therefore not fail to compile; the label would just
                // show nothing.
                iostip.SetBinding(Label.TextProperty, "IOSTip");
                stackLayout.Children.Add(
                    new StackLayout
                    {
                        BackgroundColor = Color.FromHex("#eeeeee"),
                        Padding = new Thickness(15, 0, 15, 0),
                        Margin = new Thickness(0, 10),
                        Children =
                        {
					        new Label
                              {
                                    // The grey panel pairs a fixed hint, which points the user to
                                    // the iPhone notification settings, with the model-supplied
                                    // IOSTip text placed after it.
                                    FontSize = 12,
                                    TextColor = Color.FromHex("#afafaf"),
                                    VerticalOptions = LayoutOptions.CenterAndExpand,
                                    Text = "请在iPhone'设置-通知中心'中进行修改"
                              },
                            iostip
                        }
                    }
                );

            }

            ////声音
            var soundLayout = new StackLayout
            {
                HeightRequest = 45,
                Padding = new Thickness(15, 0, 15, 0),
                Orientation = StackOrientation.Horizontal,
                IsVisible = false,
                Children = {
					new Xamarin.Forms.Label{Text="声音提醒",FontSize=14,TextColor=Color.FromHex("#333333"),VerticalTextAlignment=TextAlignment.Center,VerticalOptions=LayoutOptions.CenterAndExpand},
                   soundSwitch
				}
            };
            // soundLayout is added with IsVisible false, so it takes no space, but the switch and
            // its IsSound binding still exist. Setting IsVisible to true is enough to show the
            // row.
            stackLayout.Children.Add(soundLayout);

            ////震动
            var shockLayout = new StackLayout
            {
                HeightRequest = 45,
                Padding = new Thickness(15, 0, 15, 0),
                Orientation = StackOrientation.Horizontal,
                IsVisible = false,
                Children = {
					new Xamarin.Forms.Label{Text="震动提醒",FontSize=14,TextColor=Color.FromHex("#333333"),VerticalTextAlignment=TextAlignment.Center,VerticalOptions=LayoutOptions.CenterAndExpand},
                   shockSwitch
				}
            };

            // The vibration row follows the same pattern as the sound row, hidden but bound to
            // IsShock. The separator added next stays visible.
            stackLayout.Children.Add(shockLayout);
            stackLayout.Children.Add(CreateLine());
            // This hint panel explains the sound and vibration alerts, and it is hidden along with
            // the two switch rows it describes.
            stackLayout.Children.Add(new StackLayout
            {
                IsVisible = false,
                BackgroundColor = Color.FromHex("#eeeeee"),
                HeightRequest = 35,
                Padding = new Thickness(15, 0, 15, 0),
                Children = {
					new Label{Text="启动应用时,收到新消息,有声音或者震动提醒",FontSize=12,TextColor=Color.FromHex("#afafaf"),VerticalOptions=LayoutOptions.CenterAndExpand}
				}
            });

            var cacheNumberLabel = new Label { Text = "12M", FontSize = 12, TextColor = Color.FromHex("#afafaf"), VerticalOptions = LayoutOptions.CenterAndExpand };
            cacheNumberLabel.SetBinding<SettingPageModel>(Label.TextProperty, vm => vm.CacheNumber);

            var cacheLayout = new StackLayout
            {
                IsVisible = false,
                HeightRequest = 45,
                Padding = new Thickness(15, 0, 15, 0),
                Orientation = StackOrientation.Horizontal,
                Children =
                 {
					 new Label{Text="清除缓存",FontSize=14,TextColor=Color.FromHex("#333333"),VerticalTextAlignment=TextAlignment.Center,VerticalOptions=LayoutOptions.CenterAndExpand},
                     new StackLayout{VerticalOptions = LayoutOptions.CenterAndExpand,HorizontalOptions = LayoutOptions.EndAndExpand,Orientation = StackOrientation.Horizontal,Children=
                                   {
                                       cacheNumberLabel
                                   }
                                   }
				 
				 }
            };
            var clearTap = new TapGestureRecognizer();
            clearTap.SetBinding<SettingPageModel>(TapGestureRecognizer.CommandProperty, vm => vm.ClearCommand);
            cacheLayout.GestureRecognizers.Add(clearTap);

            // Each navigation row is a horizontal StackLayout with its tap recognizer on the whole
            // row. A tap anywhere in the 45-unit strip, not just on the label or arrow image,
            // invokes the bound command.
            var editPwdLayout = new StackLayout
            {
                Padding = new Thickness(15, 0, 15, 0),
                HeightRequest = 45,
                Orientation = StackOrientation.Horizontal
            };
            var editPwdTap = new TapGestureRecognizer();
            // EditPwdCommand is looked up on the binding context. If it cannot be resolved, the
            // recognizer has no command and the tap does nothing.
            editPwdTap.SetBinding<SettingPageModel>(TapGestureRecognizer.CommandProperty, vm => vm.EditPwdCommand);
            editPwdLayout.GestureRecognizers.Add(editPwdTap);
            editPwdLayout.Children.Add(new Label { Text = "修改密码", FontSize = 14, TextColor = Color.FromHex("#333333"), VerticalTextAlignment = TextAlignment.Center, VerticalOptions = LayoutOptions.CenterAndExpand });
            editPwdLayout.Children.Add(new Image { Source = "nextPage.png", HorizontalOptions = LayoutOptions.EndAndExpand });
            stackLayout.Children.Add(editPwdLayout);
            // SettingPage.CreateLine() and CreateLine() are the same static method. Each call
            // returns a new BoxView, which matters because a view can belong to only one parent
            // layout.
            stackLayout.Children.Add(SettingPage.CreateLine());

            var editPhoneLayout = new StackLayout
            {
                HeightRequest = 45,
                Padding = new Thickness(15, 0, 15, 0),
                Orientation = StackOrientation.Horizontal
            };
            var editPhoneTap = new TapGestureRecognizer();
            // Mirrors the password row, with the tap bound to EditPhoneCommand instead.
            editPhoneTap.SetBinding<SettingPageModel>(TapGestureRecognizer.CommandProperty, vm => vm.EditPhoneCommand);
            editPhoneLayout.GestureRecognizers.Add(editPhoneTap);
            editPhoneLayout.Children.Add(new Label { Text = "修改手机号", FontSize = 14, TextColor = Color.FromHex("#333333"), VerticalTextAlignment = TextAlignment.Center, VerticalOptions = LayoutOptions.CenterAndExpand });
            editPhoneLayout.Children.Add(new Image { Source = "nextPage.png", HorizontalOptions = LayoutOptions.EndAndExpand });
            stackLayout.Children.Add(editPhoneLayout);
            stackLayout.Children.Add(SettingPage.CreateLine());

            // A fixed 270-wide button centred by HorizontalOptions.Center. Its 45 top margin
            // separates it from the separator above.
            var logOutLayout = new StackLayout
            {
                WidthRequest = 270,
                HeightRequest = 45,
                BackgroundColor = Color.FromHex("#ffa509"),
                Margin = new Thickness(0, 45, 0, 0),
                HorizontalOptions = LayoutOptions.Center,
                Children =
                     {
					    new Label
			            {
				             Text="退出当前账号",
				             TextColor=Color.White,
				             VerticalOptions=LayoutOptions.CenterAndExpand,
				             HorizontalOptions = LayoutOptions.CenterAndExpand,
				             FontSize=18
			            }
				   }
            };
            var logOutTap = new TapGestureRecognizer();
            // Like the navigation rows, the whole orange block is the tap target for
            // LogOutCommand, not only its label.
            logOutTap.SetBinding<SettingPageModel>(TapGestureRecognizer.CommandProperty, vm => vm.LogOutCommand);
            logOutLayout.GestureRecognizers.Add(logOutTap);
            stackLayout.Children.Add(logOutLayout);

            // Content is assigned only after the whole tree, including all bindings and
            // recognizers, has been assembled.
            Content = stackLayout;
        }

        /// <summary>
        /// Returns a new separator 0.5 high. Its 15 left margin matches the 15 left padding of the
        /// rows, so the line starts under the row captions and runs to the right edge.
        /// </summary>
        public static BoxView CreateLine()
        {
            return new BoxView
            {

                Margin = new Thickness(15, 0, 0, 0),
                HeightRequest = 0.5,
                BackgroundColor = Color.FromHex("#eeeeee"),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };


        }

    }
}
