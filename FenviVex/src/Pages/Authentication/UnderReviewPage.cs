/*
 * Builds a scrolling screen telling the user that identity verification is under review. It shows
 * a status mark and a message, then two labelled photos. The constructor sets the title, then
 * InitCtrls creates each control, then SetLayouts stacks them into a content stack. That stack is
 * wrapped in a ScrollView beneath the inherited baseLayout, and WholeLayout finally becomes the
 * page content. The two images bind their sources to PromptImageSource and PromptImageTwoSource on
 * the binding context.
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

namespace FenviVex.Pages.Authentication
{
    /// <summary>
    /// 审核中页面
    /// </summary>
    public class UnderReviewPage : BaseContentPage
    {
        //冒号标记
        Image mark;
        /// <summary>
        /// Gets or sets the mark.
        /// </summary>
        public Image Mark
        {
            get { return mark; }
            set
            {
                // Every control property here follows the same pattern. Assigning the instance
                // already held returns early, so PropertyChanged is raised only for a new
                // reference. OnPropertyChanged takes the property name from the caller through
                // CallerMemberName.
                if (object.Equals(mark, value))
                    return;
                mark = value;
                OnPropertyChanged();
            }
        }

        //冒号标记旁边的字
        Label markText;
        /// <summary>
        /// Gets or sets the mark text.
        /// </summary>
        public Label MarkText
        {
            get { return markText; }
            set
            {
                if (object.Equals(markText, value))
                    return;
                markText = value;
                OnPropertyChanged();
            }
        }

        //证件照提示
        Label promptText;
        /// <summary>
        /// Gets or sets the prompt text.
        /// </summary>
        public Label PromptText
        {
            get { return promptText; }
            set
            {
                if (object.Equals(promptText, value))
                    return;
                promptText = value;
                OnPropertyChanged();
            }
        }

        //模拟手持证件照
        CachedImage promptImage;
        /// <summary>
        /// Gets or sets the prompt image.
        /// </summary>
        public CachedImage PromptImage
        {
            get { return promptImage; }
            set
            {
                if (object.Equals(promptImage, value))
                    return;
                promptImage = value;
                OnPropertyChanged();
            }
        }

        //证件照提示2
        Label promptTextTwo;
        /// <summary>
        /// Gets or sets the prompt text two.
        /// </summary>
        public Label PromptTextTwo
        {
            get { return promptTextTwo; }
            set
            {
                if (object.Equals(promptTextTwo, value))
                    return;
                promptTextTwo = value;
                OnPropertyChanged();
            }
        }

        //模拟身份证人像照
        CachedImage promptImageTwo;
        /// <summary>
        /// Gets or sets the prompt image two.
        /// </summary>
        public CachedImage PromptImageTwo
        {
            get { return promptImageTwo; }
            set
            {
                if (object.Equals(promptImageTwo, value))
                    return;
                promptImageTwo = value;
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

        //内容布局
        StackLayout contentLayout;
        public StackLayout ContentLayout
        {
            get { return contentLayout; }
            set
            {
                if (object.Equals(contentLayout, value))
                    return;
                contentLayout = value;
                OnPropertyChanged();
            }
        }

        //ScrollView
        ScrollView contentScroll;

        public ScrollView ContentScroll
        {
            get { return contentScroll; }
            set
            {
                if (object.Equals(contentScroll, value))
                    return;
                contentScroll = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 构造函数.
        /// </summary>
        public UnderReviewPage()
        {
            // The title text and titleThickness are set before InitTitleLayout runs, so that call
            // can use them.
            this.TitleName = "实名认证";
            titleThickness = new Thickness(0, 0, 40, 0);
            InitTitleLayout();

            // On iOS the page padding is reset to zero; other platforms keep whatever padding the
            // page already has.
            if (Device.RuntimePlatform == Device.iOS)
                this.Padding = new Thickness(0, 0, 0, 0);
            this.BackgroundColor = Color.White;
            // InitCtrls must run before SetLayouts, because SetLayouts adds the controls InitCtrls
            // creates; in the other order it would add null references. Content is assigned last
            // because WholeLayout stays null until SetLayouts builds it.
            InitCtrls();
            SetLayouts();
            Content = WholeLayout;
        }

        /// <summary>
        /// 初始化控件.
        /// </summary>
        public void InitCtrls()
        {
            // CenterAndExpand lets the mark take spare space in the stack and stay centred in it.
            // WidthRequest and HeightRequest are requests that the layout may not meet exactly.
            Mark = new Image
            {
                Source = "mark.png",
                WidthRequest = 109,
                HeightRequest = 119,
                Margin = new Thickness(0, 9, 0, 0),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
            };

            MarkText = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(0, 14, 0, 18),
                TextColor = UIFactory.COLOR_BLACK_FONTSIZE,
                FontSize = 18,
                Text = "实名认证审核中，请耐心等候!",
            };

            PromptText = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(0, 13, 0, 0),
                TextColor = UIFactory.COLOR_BLACK_FONTSIZE,
                FontSize = 14,
                Text = "手持证件照片",
            };

            PromptImage = new CachedImage
            {
                Source = "Portrait.png",
                WidthRequest = 200,
                HeightRequest = 150,
                Margin = new Thickness(0, 15, 0, 0),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
            };
            // The binding resolves PromptImageSource against the page's BindingContext. When the
            // context supplies a value, it replaces the file name set in the initializer.
            PromptImage.SetBinding(CachedImage.SourceProperty, "PromptImageSource");

            PromptTextTwo = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(0, 15, 0, 0),
                TextColor = UIFactory.COLOR_BLACK_FONTSIZE,
                FontSize = 14,
                Text = "身份证人像面照片",
            };

            PromptImageTwo = new CachedImage
            {
                Source = "Identification.png",
                WidthRequest = 200,
                HeightRequest = 150,
                Margin = new Thickness(0, 15, 0, 0),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
            };
            // Same pattern as the first image, bound instead to PromptImageTwoSource.
            PromptImageTwo.SetBinding(CachedImage.SourceProperty, "PromptImageTwoSource");
        }

        /// <summary>
        /// 设置布局.
        /// </summary>
        public void SetLayouts()
        {
            // Both stacks use zero spacing, so the gaps between children come only from each
            // control's Margin. For example, the first prompt label sits 13 units below the line
            // above it, and its image sits 15 units below the label.
            WholeLayout = new StackLayout
            {
                Spacing = 0,
                Padding = new Thickness(0, 0, 0, 0),
            };

            ContentLayout = new StackLayout
            {
                Spacing = 0,
                Padding = new Thickness(0, 0, 0, 0),
            };

            // The inherited baseLayout is added first, so it stays fixed above the ScrollView
            // instead of scrolling with the content.
            WholeLayout.Children.Add(baseLayout);
            ContentLayout.Children.Add(Mark);
            ContentLayout.Children.Add(MarkText);
            // The order of these adds is the top-to-bottom order on screen: mark, message, the
            // line from UIFactory.CreateTenPXHorLine, then each prompt label directly above its
            // image.
            ContentLayout.Children.Add(UIFactory.CreateTenPXHorLine());
            ContentLayout.Children.Add(PromptText);
            ContentLayout.Children.Add(PromptImage);
            ContentLayout.Children.Add(PromptTextTwo);
            ContentLayout.Children.Add(PromptImageTwo);

            // Only ContentLayout scrolls. The 15-unit bottom padding keeps the last image off the
            // bottom edge when the view is scrolled to the end.
            ContentScroll = new ScrollView
            {
                Padding = new Thickness(0, 0, 0, 15),
                Content = ContentLayout,
            };
            WholeLayout.Children.Add(ContentScroll);
        }
    }
}
