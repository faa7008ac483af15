/*
 * Builds the 记录信息 page: two tab labels side by side above two record lists, with the tabs' text
 * colours and tap commands and each list's items and visibility all bound to
 * RecordInformationPageModel properties. The constructor builds the controls in InitCtrls, places
 * them in SetLayouts, then stacks the base class's baseLayout above WholeLayout as the page
 * content. SetLayouts must run after InitCtrls, because its StackLayouts take FollowUp, Look and
 * both lists as children and would get nulls otherwise. The public properties expose each control
 * and raise a change notification only when a different instance is assigned.
 */
using System;
using Xamarin.Forms;
using FenviVex.Common;
using FenviVex.PageModels.HouseSource;

namespace FenviVex.Pages.HouseSource
{
    public class RecordInformationPage : BaseContentPage
    {
        private Label followUp;
        private Label look;
        private StackLayout titleLayout;
        private StackLayout titleLeftLayout;
        private StackLayout titleRightLayout;
        private StackLayout wholeLayout;
        private StackLayout contextListLayout;
        private ListView followUpContextList;
        private ListView lookContextList;

        #region 绑定属性
        /// <summary>
        /// 跟进文字
        /// </summary>
        /// <value>The follow up.</value>
        public Label FollowUp
        {
            get { return followUp; }
            set
            {
                // The static object.Equals compares references here and is null-safe, so assigning
                // the same instance again raises no notification.
                if (object.Equals(followUp, value))
                    return;
                followUp = value;
                OnPropertyChanged("FollowUp");
            }
        }

        /// <summary>
        /// 带看文字
        /// </summary>
        /// <value>The look.</value>
        public Label Look
        {
            get { return look; }
            set
            {
                if (object.Equals(look, value))
                    return;
                look = value;
                OnPropertyChanged("Look");
            }
        }

        /// <summary>
        /// 标题layout
        /// </summary>
        /// <value>The title layout.</value>
        public StackLayout TitleLayout
        {
            get { return titleLayout; }
            set
            {
                if (object.Equals(titleLayout, value))
                    return;
                titleLayout = value;
                OnPropertyChanged("TitleLayout");
            }
        }

        /// <summary>
        /// 标题left的layout
        /// </summary>
        /// <value>The title left layout.</value>
        public StackLayout TitleLeftLayout
        {
            get { return titleLeftLayout; }
            set
            {
                if (object.Equals(titleLeftLayout, value))
                    return;
                titleLeftLayout = value;
                OnPropertyChanged("TitleLeftLayout");
            }
        }

        /// <summary>
        /// 标题right的layout
        /// </summary>
        /// <value>The title right layout.</value>
        public StackLayout TitleRightLayout
        {
            get { return titleRightLayout; }
            set
            {
                if (object.Equals(titleRightLayout, value))
                    return;
                titleRightLayout = value;
                OnPropertyChanged("TitleRightLayout");
            }
        }

        /// <summary>
        /// 总的layout
        /// </summary>
        /// <value>The whole layout.</value>
        public StackLayout WholeLayout
        {
            get { return wholeLayout; }
            set
            {
                if (object.Equals(wholeLayout, value))
                    return;
                wholeLayout = value;
                OnPropertyChanged("WholeLayout");
            }
        }

        /// <summary>
        /// 列表layout
        /// </summary>
        /// <value>The context list layout.</value>
        public StackLayout ContextListLayout
        {
            get { return contextListLayout; }
            set
            {
                if (object.Equals(contextListLayout, value))
                    return;
                contextListLayout = value;
                OnPropertyChanged("ContextListLayout");
            }
        }

        /// <summary>
        /// 跟进记录的list
        /// </summary>
        /// <value>The follow up context list.</value>
        public ListView FollowUpContextList
        {
            get { return followUpContextList; }
            set
            {
                if (object.Equals(followUpContextList, value))
                    return;
                followUpContextList = value;
                OnPropertyChanged("FollowUpContextList");
            }
        }

        /// <summary>
        /// 带看记录的list
        /// </summary>
        /// <value>The look context list.</value>
        public ListView LookContextList
        {
            get { return lookContextList; }
            set
            {
                if (object.Equals(lookContextList, value))
                    return;
                lookContextList = value;
                OnPropertyChanged("LookContextList");
            }
        }
        #endregion
        public RecordInformationPage()
        {
            this.TitleName = "记录信息";
            // titleThickness is a base-class field and is set before InitTitleLayout is called.
            this.titleThickness = new Thickness(0, 0, 40, 0);
            // Called before baseLayout is placed into the content below.
            InitTitleLayout();
            // Only on iOS is the padding reset to zero; other platforms keep their existing
            // padding.
            if (Device.OS == TargetPlatform.iOS)
            {
                Padding = new Thickness(0, 0, 0, 0);
            }
            BackgroundColor = Color.White;
            InitCtrls();
            SetLayouts();
            // Spacing 0 makes the base title area and WholeLayout touch with no gap.
            var maillayout = new StackLayout { Spacing = 0 };
            maillayout.Children.Add(baseLayout);
            maillayout.Children.Add(WholeLayout);
            maillayout.HorizontalOptions = LayoutOptions.FillAndExpand;
            maillayout.VerticalOptions = LayoutOptions.FillAndExpand;
            Content = maillayout;
        }
        /// <summary>
        /// 初始化控件
        /// </summary>
        public void InitCtrls()
        {
            // The hard-coded #333333 colour only holds until the binding below supplies
            // FollowUpColor from the model.
            FollowUp = new Label { HorizontalOptions = LayoutOptions.FillAndExpand, HeightRequest = 45, HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center, BackgroundColor = Color.White, Text = "跟进", FontSize = 14, TextColor = Color.FromHex("#333333") };
            FollowUp.SetBinding(Label.TextColorProperty, (RecordInformationPageModel vm) => vm.FollowUpColor);
            var followUpCommand = new TapGestureRecognizer();
            // Tapping the label runs the model's FollowUpCommand; with no parameter bound, the
            // command receives null.
            followUpCommand.SetBinding(TapGestureRecognizer.CommandProperty, (RecordInformationPageModel vm) => vm.FollowUpCommand);
            FollowUp.GestureRecognizers.Add(followUpCommand);
            Look = new Label { HorizontalOptions = LayoutOptions.FillAndExpand, HeightRequest = 45, HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center, BackgroundColor = Color.White, Text = "带看", FontSize = 14, TextColor = Color.FromHex("#333333") };
            Look.SetBinding(Label.TextColorProperty, (RecordInformationPageModel vm) => vm.LookColor);
            var lookCommand = new TapGestureRecognizer();
            lookCommand.SetBinding(TapGestureRecognizer.CommandProperty, (RecordInformationPageModel vm) => vm.LookCommand);
            Look.GestureRecognizers.Add(lookCommand);
            // UIFactory supplies the base list, and the settings below override its defaults.
            FollowUpContextList = UIFactory.BuildListView();
            FollowUpContextList.IsPullToRefreshEnabled = false;
            FollowUpContextList.HorizontalOptions = LayoutOptions.FillAndExpand;
            FollowUpContextList.VerticalOptions = LayoutOptions.FillAndExpand;
            FollowUpContextList.IsPullToRefreshEnabled = false;
            // Items come from the model's Followupallvalue; each is shown by a new
            // FollowUpDetailsCell whose BindingContext is that item.
            FollowUpContextList.SetBinding(ListView.ItemsSourceProperty, (RecordInformationPageModel vm) => vm.Followupallvalue);
            FollowUpContextList.ItemTemplate = new DataTemplate(typeof(FollowUpDetailsCell));
            // FollowUpIsVisble on the model decides whether this list is shown; if both lists are
            // visible they share the row's width.
            FollowUpContextList.SetBinding(ListView.IsVisibleProperty, (RecordInformationPageModel vm) => vm.FollowUpIsVisble);
            LookContextList = UIFactory.BuildListView();
            LookContextList.IsPullToRefreshEnabled = false;
            LookContextList.HorizontalOptions = LayoutOptions.FillAndExpand;
            LookContextList.VerticalOptions = LayoutOptions.FillAndExpand;
            LookContextList.IsPullToRefreshEnabled = false;
            // Built the same way as the follow-up list, but fed by Lookallvalue and shown with
            // LookDetailsCell.
            LookContextList.SetBinding(ListView.ItemsSourceProperty, (RecordInformationPageModel vm) => vm.Lookallvalue);
            LookContextList.ItemTemplate = new DataTemplate(typeof(LookDetailsCell));
            LookContextList.SetBinding(ListView.IsVisibleProperty, (RecordInformationPageModel vm) => vm.LookIsVisble);
        }
        /// <summary>
        /// 设置Layouts
        /// </summary>
        public void SetLayouts()
        {
            // WholeLayout is the single container that the constructor adds to the page after
            // baseLayout.
            WholeLayout = new StackLayout
            {
                Padding = new Thickness(0, 0, 0, 0),
                Spacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
            };
            // The grey #eeeeee background shows through the 1-unit spacing and 1-unit bottom
            // padding, drawing a thin divider between the two white tab labels and a line under
            // them.
            TitleLayout = new StackLayout
            {
                Padding = new Thickness(0, 0, 0, 1),
                Spacing = 1,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Fill,
                BackgroundColor = Color.FromHex("#eeeeee"),
                Orientation = StackOrientation.Horizontal,
                Children = { FollowUp, Look },

            };
            WholeLayout.Children.Add(TitleLayout);
            // The horizontal orientation puts the two lists side by side, and the 8-unit top
            // padding separates them from the tab strip.
            ContextListLayout = new StackLayout
            {
                Padding = new Thickness(0, 8, 0, 0),
                Spacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal,
                Children = { FollowUpContextList, LookContextList },
            };
            WholeLayout.Children.Add(ContextListLayout);
        }
    }
}
