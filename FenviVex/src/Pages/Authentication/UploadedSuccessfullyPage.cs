/*
 * Shows a confirmation screen after verification details are submitted: a completion image, a
 * message, and a label acting as a button, stacked below the inherited baseLayout. The constructor
 * creates the controls in InitCtrls and arranges them in SetLayouts before setting Content.
 * Tapping the label runs BlackBtnCommand from the binding context. The back action is overridden
 * so that the AuthenticationPageModel page is dropped from the navigation stack before this page
 * is popped, both through FreshMvvm CoreMethods on the page model.
 */
using System;
using System.Runtime.CompilerServices;
using FreshMvvm;
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using Xamarin.Forms;
using RoundedBoxView.Forms.Plugin.Abstractions;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using FenviVex.Common;
using FenviVex.PageModels.Authentication;

namespace FenviVex.Pages.Authentication
{
    /// <summary>
    /// 提交成功页面
    /// </summary>
    public class UploadedSuccessfullyPage : BaseContentPage
    {
        //完成图片显示
        Image succeed;
        /// <summary>
        /// Gets or sets the succeed image.
        /// </summary>
        public Image Succeed
        {
            get { return succeed; }
            set
            {
                // Same setter pattern as the other controls: an identical reference returns early,
                // so PropertyChanged fires only on a real change.
                if (object.Equals(succeed, value))
                    return;
                succeed = value;
                OnPropertyChanged();
            }
        }

        //完成图片下方的字
        Label succeedText;
        /// <summary>
        /// Gets or sets the succeed text.
        /// </summary>
        public Label SucceedText
        {
            get { return succeedText; }
            set
            {
                if (object.Equals(succeedText, value))
                    return;
                succeedText = value;
                OnPropertyChanged();
            }
        }

        //返回按钮
        Label blackBtn;
        /// <summary>
        /// Gets or sets the back button.
        /// </summary>
        public Label BlackBtn
        {
            get { return blackBtn; }
            set
            {
                if (object.Equals(blackBtn, value))
                    return;
                blackBtn = value;
                OnPropertyChanged();
            }
        }

        //布局
        //整体布局
        Xamarin.Forms.StackLayout wholeLayout;

        public Xamarin.Forms.StackLayout WholeLayout
        {
            get { return wholeLayout; }
            set
            {
                if (object.Equals(wholeLayout, value))
                    return;

                wholeLayout = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Reads the binding context on each access. It is null unless BindingContext is an
        /// UploadedSuccessfullyPageModel, and OnBackClick depends on it being set.
        /// </summary>
        public UploadedSuccessfullyPageModel pageModel => BindingContext as UploadedSuccessfullyPageModel;

        /// <summary>
        /// 构造函数.
        /// </summary>
        public UploadedSuccessfullyPage()
        {
            this.TitleName = "提交成功";
            titleThickness = new Thickness(0, 0, 40, 0);
            InitTitleLayout();

            // On iOS the page padding is forced to zero; other platforms keep their existing
            // padding.
            if (Device.RuntimePlatform == Device.iOS)
                this.Padding = new Thickness(0, 0, 0, 0);
            this.BackgroundColor = Color.White;
            // Controls must exist before SetLayouts adds them, and WholeLayout must exist before
            // it becomes Content, hence this order.
            InitCtrls();
            SetLayouts();
            Content = WholeLayout;
        }

        /// <summary>
        /// 初始化控件.
        /// </summary>
        public void InitCtrls()
        {
            // The stack has zero spacing and no child expands vertically, so this 100-unit top
            // margin alone sets how far the group sits below baseLayout.
            Succeed = new Image
            {
                WidthRequest = 49,
                HeightRequest = 34,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Margin = new Thickness(0, 100, 0, 0),
                Source = "complete.png",
            };

            SucceedText = new Label
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Margin = new Thickness(0, 25, 0, 0),
                TextColor = UIFactory.COLOR_PRIMARY_FONTSIZE,
                FontSize = 18,
                Text = "信息提交成功，等待审核",
            };

            // A Label with a fixed 151 by 38 size, a fill colour and centred text serves as the
            // button. A Label has no click event, so a tap gesture is attached below.
            BlackBtn = new Label
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Center,
                VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center,
                Margin = new Thickness(0, 58, 0, 0),
                FontSize = 14,
                HeightRequest = 38,
                WidthRequest = 151,
                BackgroundColor = UIFactory.COLOR_PRIMARY_FONTSIZE,
                TextColor = Color.FromHex("#ffffff"),
                Text = "返回“我的”页面",
            };
            var tgrTwo = new TapGestureRecognizer();
            // The command is bound by name, so BlackBtnCommand is looked up on whatever binding
            // context the page receives.
            tgrTwo.SetBinding(TapGestureRecognizer.CommandProperty, "BlackBtnCommand");
            BlackBtn.GestureRecognizers.Add(tgrTwo);
        }

        /// <summary>
        /// 设置布局.
        /// </summary>
        public void SetLayouts()
        {
            WholeLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
            };

            // Children stack in this order, with baseLayout on top and the button last.
            WholeLayout.Children.Add(baseLayout);
            WholeLayout.Children.Add(Succeed);
            WholeLayout.Children.Add(SucceedText);
            WholeLayout.Children.Add(BlackBtn);
        }

        public override void OnBackClick(object obj, EventArgs args)
        {
            // First removes an AuthenticationPageModel page from the stack, with false limiting
            // removal to one such page, so the pop that follows does not land back on that page.
            pageModel.CoreMethods.RemoveFromNavigation<AuthenticationPageModel>(false);
            // Then pops this page non-modally, with animation.
            pageModel.CoreMethods.PopPageModel(false,true);
        }
    }
}
