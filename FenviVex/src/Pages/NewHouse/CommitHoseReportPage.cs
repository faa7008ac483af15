/*
 * Builds the screen shown once a report has been submitted: a check image, a status line, two
 * labels bound to the page model's PostId and PostName, two tappable buttons bound to page-model
 * commands, and a tappable bottom image bound to AdImage and ADLink. The constructor runs
 * InitTitleLayout, then InitCtrls, then SetLayoutsForCtrls, because the layout step arranges
 * controls that InitCtrls has just created. The result is a StackLayout with baseLayout above
 * RootScrollV. Bindings resolve against whichever CommitHoseReportPageModel becomes the
 * BindingContext, and nothing here sets it. Each property setter raises PropertyChanged only when
 * the new value differs from the stored one.
 */
using Xamarin.Forms;
using FenviVex.PageModels.NewHouse;
using FenviVex.PageModels;
using System;

namespace FenviVex.Pages.NewHouse
{
    /// <summary>
    /// Description客户报备完成提交页面.
    /// </summary>
    public class CommitHoseReportPage : FenviVex.Common.BaseContentPage
    {
        /// <summary>
        /// The steps must run in this order: InitCtrls assigns the control properties, and
        /// SetLayoutsForCtrls reads them to fill the stacks. If the order were reversed, the
        /// layouts would be built from controls that had not been assigned yet.
        /// </summary>
        public CommitHoseReportPage()
        {
            #region 当前页面设定的基本属性, 如: BackgroundColor, Title

            this.BackgroundColor = Color.White;
            TitleName = "报备完成";
            this.titleThickness = new Thickness(0, 0, 40, 0);


            #endregion

            #region 初始化各个控件及布局方法

            this.InitTitleLayout();
            InitCtrls();
            SetLayoutsForCtrls();
            // With Spacing 0 there is no gap between baseLayout and the scroll area below it.
            var mainL = new StackLayout
            {
                Spacing = 0,
                Children = { baseLayout, RootScrollV },
            };

            #endregion

            #region 设置内容元素(Content)

            this.Content = mainL;



            #endregion
        }
        /// <summary>
        /// Creates every control and wires its bindings by property path. Those bindings stay
        /// inactive until a CommitHoseReportPageModel is set as BindingContext, so this method can
        /// run before a model exists.
        /// </summary>
        public void InitCtrls()
        {
            CheckImgV = new Image
            {
                Source = "complete.png",
                WidthRequest = 50,
                HeightRequest = 34,
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(0,0,0,25),
            };
            FinshedRepotrLab = new Label {
                HorizontalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                FontSize = 18,
                TextColor = Color.FromHex("#ffa509"),
                Text = "报备完成 等待审核",
            };
            ReportNumberLab = new Label {
                HorizontalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                FontSize = 12,
                TextColor = Color.FromHex("#afafaf"),
                Margin = new Thickness(0,10,0,0),
            };
            // The label text follows the model's PostId and stays empty until a model supplying it
            // is bound.
            ReportNumberLab.SetBinding(Label.TextProperty, (CommitHoseReportPageModel vm) => vm.PostId);
            ReportPeopleLab = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                FontSize = 12,
                TextColor = Color.FromHex("#afafaf"),
                Margin = new Thickness(0, 10, 0, 46),
            };
            // The bottom margin of 46 is the gap between this label and the row of two buttons
            // below it.
            ReportPeopleLab.SetBinding(Label.TextProperty, (CommitHoseReportPageModel vm) => vm.PostName);
            // Labels stand in for buttons here. The right margin of 49 keeps this one apart from
            // the second label in the horizontal row.
            GoBackToHistoryRreportLab = new Label
            {

                BackgroundColor = Color.FromHex("#ffa509"),
                TextColor = Color.FromHex("#ffffff"),
                WidthRequest = 122,
                HeightRequest = 37,
                FontSize = 14,
                Margin = new Thickness(0, 0,49,0),
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                Text = "查看历史报备",
                HorizontalOptions = LayoutOptions.CenterAndExpand,
            };
            // A Label has no click event, so tapping reaches the page model through this
            // recognizer's Command, bound to GoBackToHistoryRreportComm. If the model leaves that
            // command null, a tap does nothing.
            var GoBackToHistoryRreportTap = new TapGestureRecognizer();
            GoBackToHistoryRreportTap.SetBinding(TapGestureRecognizer.CommandProperty, (CommitHoseReportPageModel vm) => vm.GoBackToHistoryRreportComm);
            GoBackToHistoryRreportLab.GestureRecognizers.Add(GoBackToHistoryRreportTap);
            // Text comes from the virtual ReturnLabelStr during construction. A subclass override
            // therefore runs before the subclass constructor body, so it must not rely on fields
            // that constructor sets.
            GoBackToNewHouseListLab = new Label
            {

                BackgroundColor = Color.FromHex("#ffa509"),
                TextColor = Color.FromHex("#ffffff"),
                WidthRequest = 122,
                HeightRequest = 37,
                FontSize = 14,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                Text = ReturnLabelStr(),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
            };
            var GoBackToNewHouseListTap = new TapGestureRecognizer();
            // The tap command is bound to GoBackToNewHouseListComm on the page model.
            GoBackToNewHouseListTap.SetBinding(TapGestureRecognizer.CommandProperty, (CommitHoseReportPageModel vm) => vm.GoBackToNewHouseListComm);
            GoBackToNewHouseListLab.GestureRecognizers.Add(GoBackToNewHouseListTap);
            // EndAndExpand pushes the image to the bottom of RootStack when there is spare height.
            // AspectFill scales the image to cover the full 125-unit height and crops whatever
            // overflows.
            BottomImgV = new Image
            {
                Aspect = Aspect.AspectFill,
                VerticalOptions = LayoutOptions.EndAndExpand,
                HeightRequest = 125,
            };
            // The image source follows the model's AdImage, and ADLink supplies the command run on
            // tap.
            BottomImgV.SetBinding(Image.SourceProperty, (CommitHoseReportPageModel m) => m.AdImage);
            var BottomImgVTap = new TapGestureRecognizer();
            BottomImgVTap.SetBinding(TapGestureRecognizer.CommandProperty, (CommitHoseReportPageModel vm) => vm.ADLink);
            BottomImgV.GestureRecognizers.Add(BottomImgVTap);
        }
        /// <summary>
        /// Supplies the second button's caption. Subclasses can override it to reuse this page with
        /// a different return target label.
        /// </summary>
        public virtual string ReturnLabelStr() {
            return "返回新房列表";
        }
        /// <summary>
        /// Arranges the controls made by InitCtrls and must run after it. The two button labels sit
        /// side by side in DoGoBackSomePageLayout. RootStack stacks everything from the check image
        /// down to the bottom image, and RootScrollV wraps it with 78 units of top padding and 15
        /// on the other sides.
        /// </summary>
        public void SetLayoutsForCtrls()
        {
            DoGoBackSomePageLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Orientation = StackOrientation.Horizontal,
                Spacing = 0,
                Children = { GoBackToHistoryRreportLab, GoBackToNewHouseListLab },
            };
            RootStack = new StackLayout
            {
                Spacing = 0,
                Children = { CheckImgV,FinshedRepotrLab,ReportNumberLab,ReportPeopleLab,DoGoBackSomePageLayout,BottomImgV },
            };
            RootScrollV = new ScrollView
            {
                Padding = new Thickness(15, 78, 15, 15),
                VerticalOptions = LayoutOptions.FillAndExpand,
                Content = RootStack,
            };
        }
        /// <summary>
        /// Private holder for the scroll view. Like the other control properties, its setter
        /// compares with Equals(object, object), so assigning the same instance again raises no
        /// PropertyChanged.
        /// </summary>
        ScrollView RootScrollV
        {
            set
            {
                if (Equals(rootScrollV, value))
                {
                    return;
                }
                rootScrollV = value;
                OnPropertyChanged("RootScrollV");
            }
            get { return rootScrollV; }
        }
        StackLayout RootStack
        {
            set
            {
                if (Equals(rootStack, value))
                {
                    return;
                }
                rootStack = value;
                OnPropertyChanged("RootStack");
            }
            get { return rootStack; }
        }
        /// <summary>
        /// The public control properties let subclasses or other code reach individual controls
        /// after construction, for example to change text or styling.
        /// </summary>
        public Image CheckImgV
        {
            set
            {
                if (Equals(checkImgV, value))
                {
                    return;
                }
                checkImgV = value;
                OnPropertyChanged("CheckImgV");
            }
            get { return checkImgV; }
        }
        public Label FinshedRepotrLab
        {
            set
            {
                if (Equals(finshedRepotrLab, value))
                {
                    return;
                }
                finshedRepotrLab = value;
                OnPropertyChanged("FinshedRepotrLab");
            }
            get { return finshedRepotrLab; }
        }
        public Label ReportNumberLab
        {
            set
            {
                if (Equals(reportNumberLab, value))
                {
                    return;
                }
                reportNumberLab = value;
                OnPropertyChanged("ReportNumberLab");
            }
            get { return reportNumberLab; }
        }
        public Label ReportPeopleLab
        {
            set
            {
                if (Equals(reportPeopleLab, value))
                {
                    return;
                }
                reportPeopleLab = value;
                OnPropertyChanged("ReportPeopleLab");
            }
            get { return reportPeopleLab; }
        }
        StackLayout DoGoBackSomePageLayout
        {
            set
            {
                if (Equals(doGoBackSomePageLayout, value))
                {
                    return;
                }
                doGoBackSomePageLayout = value;
                OnPropertyChanged("DoGoBackSomePageLayout");
            }
            get { return doGoBackSomePageLayout; }
        }
        public Label GoBackToHistoryRreportLab
        {
            set
            {
                if (Equals(goBackToHistoryRreportLab, value))
                {
                    return;
                }
                goBackToHistoryRreportLab = value;
                OnPropertyChanged("GoBackToHistoryRreportLab");
            }
            get { return goBackToHistoryRreportLab; }
        }
        public Label GoBackToNewHouseListLab
        {
            set
            {
                if (Equals(goBackToNewHouseListLab, value))
                {
                    return;
                }
                goBackToNewHouseListLab = value;
                OnPropertyChanged("GoBackToNewHouseListLab");
            }
            get { return goBackToNewHouseListLab; }
        }
        public Image BottomImgV
        {
            set
            {
                if (Equals(bottomImgV, value))
                {
                    return;
                }
                bottomImgV = value;
                OnPropertyChanged("BottomImgV");
            }
            get { return bottomImgV; }
        }
        /// <summary>
        /// Holds an ImageSource with change notification. The bottom image in this page takes its
        /// source from the model's AdImage binding, not from this property.
        /// </summary>
        public ImageSource BottomImgVSrce
        {
            set
            {
                if (Equals(bottomImgVSrce, value))
                {
                    return;
                }
                bottomImgVSrce = value;
                OnPropertyChanged("BottomImgVSrce");
            }
            get { return bottomImgVSrce; }
        }
        /// <summary>
        /// The comparison is ordinal, so it is case-sensitive and culture-independent. Two nulls
        /// count as equal, which means setting null when the value is already null raises nothing.
        /// </summary>
        public string ReportNumberStr
        {
            set
            {
                if (String.Equals(reportNumberStr, value, StringComparison.Ordinal))
                {
                    return;
                }
                reportNumberStr = value;
                OnPropertyChanged("ReportNumberStr");
            }
            get { return this.reportNumberStr; }
        }
        /// <summary>
        /// Works the same way as ReportNumberStr: the notification fires only when the new string
        /// differs ordinally from the stored one.
        /// </summary>
        public string ReportPeopleStr
        {
            set
            {
                if (String.Equals(reportPeopleStr, value, StringComparison.Ordinal))
                {
                    return;
                }
                reportPeopleStr = value;
                OnPropertyChanged("ReportPeopleStr");
            }
            get { return this.reportPeopleStr; }
        }
        /// <summary>
        /// Backing fields for the notifying properties above. They stay null until InitCtrls and
        /// SetLayoutsForCtrls assign them during construction.
        /// </summary>
        ScrollView rootScrollV;
        StackLayout rootStack;
        Image checkImgV;
        Label finshedRepotrLab, reportNumberLab, reportPeopleLab;
        StackLayout doGoBackSomePageLayout;
        Label goBackToHistoryRreportLab, goBackToNewHouseListLab;
        Image bottomImgV;
        ImageSource bottomImgVSrce;

        string reportNumberStr, reportPeopleStr;
    }
}
