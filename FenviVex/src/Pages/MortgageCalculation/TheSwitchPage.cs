/*
 * Hosts three loan calculators (commercial, provident fund and combined) on one page, under a
 * strip of three tappable labels that acts as a tab bar. The constructor creates the three
 * Commands first, then builds the labels and wires each tap to its command, then builds the
 * scrolling layout that holds the strip and the three hidden or shown content views. Each sub-page
 * is used only for its Content view and is never shown as a page on its own. Tapping a label shows
 * one content view, hides the other two and gives that sub-page a new page model built from the
 * shared service and this page's CoreMethods. The commercial view gets its first model on a layout
 * pass, because this page's own model is not available in the constructor.
 */
using FenviVex.Common;
using FenviVex.Services;
using System;
using Xamarin.Forms;

namespace FenviVex.Pages.MortgageCalculation
{
    public class TheSwitchPage : BaseContentPage
    {
        /// <summary>
        /// The public properties that follow share one pattern: assigning the value already held
        /// does nothing, and any other value is stored and then raises OnPropertyChanged with the
        /// property's name.
        /// </summary>
        StackLayout _WholeLayout;
        public StackLayout WholeLayout
        {
            get { return _WholeLayout; }
            set
            {
                if (Equals(_WholeLayout, value))
                    return;

                _WholeLayout = value;
                this.OnPropertyChanged(nameof(WholeLayout));
            }
        }
        ScrollView _ShowPage;
        public ScrollView ShowPage
        {
            get { return _ShowPage; }
            set
            {
                if (Equals(_ShowPage, value))
                    return;

                _ShowPage = value;
                this.OnPropertyChanged(nameof(ShowPage));
            }
        }
        Grid _SlideOptions;
        public Grid SlideOptions
        {
            get { return _SlideOptions; }
            set
            {
                if (Equals(_SlideOptions, value))
                    return;

                _SlideOptions = value;
                this.OnPropertyChanged(nameof(SlideOptions));
            }
        }
        StackLayout _SlideOptionsLayout;
        public StackLayout SlideOptionsLayout
        {
            get { return _SlideOptionsLayout; }
            set
            {
                if (Equals(_SlideOptionsLayout, value))
                    return;

                _SlideOptionsLayout = value;
                this.OnPropertyChanged(nameof(SlideOptionsLayout));
            }
        }

        StackLayout _mortgageLayout;
        public StackLayout mortgageLayout
        {
            get { return _mortgageLayout; }
            set
            {
                if (Equals(_mortgageLayout, value))
                    return;

                _mortgageLayout = value;
                this.OnPropertyChanged(nameof(mortgageLayout));
            }
        }
        StackLayout _accumulationLayout;
        public StackLayout accumulationLayout
        {
            get { return _accumulationLayout; }
            set
            {
                if (Equals(_accumulationLayout, value))
                    return;

                _accumulationLayout = value;
                this.OnPropertyChanged(nameof(accumulationLayout));
            }
        }
        StackLayout _portfolioLayout;
        public StackLayout portfolioLayout
        {
            get { return _portfolioLayout; }
            set
            {
                if (Equals(_portfolioLayout, value))
                    return;

                _portfolioLayout = value;
                this.OnPropertyChanged(nameof(portfolioLayout));
            }
        }

        #region 控件命令
        /// <summary>
        /// 商业贷款切换命令
        /// </summary>
        Command _BusinessCommand;
        public Command BusinessCommand
        {
            get { return _BusinessCommand; }
            set
            {
                if (Equals(_BusinessCommand, value))
                    return;

                _BusinessCommand = value;
                this.OnPropertyChanged(nameof(BusinessCommand));
            }
        }
        /// <summary>
        /// 公积金贷款切换命令
        /// </summary>
        Command _AccumulationFundCommand;
        public Command AccumulationFundCommand
        {
            get { return _AccumulationFundCommand; }
            set
            {
                if (Equals(_AccumulationFundCommand, value))
                    return;

                _AccumulationFundCommand = value;
                this.OnPropertyChanged(nameof(AccumulationFundCommand));
            }
        }
        /// <summary>
        /// 组合贷款切换命令
        /// </summary>
        Command _PortfolioCommand;
        public Command PortfolioCommand
        {
            get { return _PortfolioCommand; }
            set
            {
                if (Equals(_PortfolioCommand, value))
                    return;

                _PortfolioCommand = value;
                this.OnPropertyChanged(nameof(PortfolioCommand));
            }
        }
        #endregion

        /// <summary>
        /// 绑定的数据模型
        /// </summary>
        public FenviVex.PageModels.MortgageCalculation.TheSwitchPageModel PageModel
        {
            // The `as` cast gives null whenever BindingContext is unset or holds another type. The
            // tab handlers and the layout handler read CoreMethods through it, so they expect this
            // model to be in place by the time they run.
            get { return this.BindingContext as FenviVex.PageModels.MortgageCalculation.TheSwitchPageModel; }
        }
        #region 页面控件
        Label _SwitchBusiness;
        public Label SwitchBusiness
        {
            get { return _SwitchBusiness; }
            set
            {
                if (Equals(_SwitchBusiness, value))
                    return;

                _SwitchBusiness = value;
                this.OnPropertyChanged(nameof(SwitchBusiness));
            }
        }
        Label _SwitchAccumulationFund;
        public Label SwitchAccumulationFund
        {
            get { return _SwitchAccumulationFund; }
            set
            {
                if (Equals(_SwitchAccumulationFund, value))
                    return;

                _SwitchAccumulationFund = value;
                this.OnPropertyChanged(nameof(SwitchAccumulationFund));
            }
        }
        Label _SwitchPortfolio;
        public Label SwitchPortfolio
        {
            get { return _SwitchPortfolio; }
            set
            {
                if (Equals(_SwitchPortfolio, value))
                    return;

                _SwitchPortfolio = value;
                this.OnPropertyChanged(nameof(SwitchPortfolio));
            }
        }
        /// <summary>
        /// 商业贷款页面
        /// </summary>
        MortgagePage mortgage = new MortgagePage();
        /// <summary>
        /// 公积金贷款页面
        /// </summary>
        AccumulationFundLoanPage accumulation = new AccumulationFundLoanPage();
        /// <summary>
        /// 组合贷款页面
        /// </summary>
        LoanPortfolioPage portfolio = new LoanPortfolioPage();

        #endregion

        /// <summary>
        /// The service is passed to every sub-page model that this page creates.
        /// </summary>
        public IMortgageServic _servic;
        public TheSwitchPage(IMortgageServic servic)
        {
            _servic = servic;
            //初始化Command
            BusinessCommand = new Command(GoBusiness);
            AccumulationFundCommand = new Command(GoAccumulationFund);
            PortfolioCommand = new Command(GoPortfolio);

            #region 标题配置
            this.TitleName = "房贷计算";
            this.titleThickness = new Thickness(0, 0, 40, 0);
            this.InitTitleLayout();
            // Padding is cleared only on iOS; other platforms keep their existing Padding.
            if (Device.RuntimePlatform == Device.iOS)
            {
                this.Padding = new Thickness(0, 0, 0, 0);
            }
            #endregion
            this.BackgroundColor = Color.White;
            //初始化控件
            this.InitCtrls();
            //设置布局
            this.SetLayouts();
            StackLayout mainLayout = new StackLayout
            {
                Spacing = 0
            };
            // The title area from the base page sits above the scroll view, so it stays fixed
            // while the loan content scrolls.
            mainLayout.Children.Add(this.baseLayout);//添加标题控件
            mainLayout.Children.Add(this.ShowPage);//标题之下的内容区域的控件
            this.Content = mainLayout;


            // The handler stays subscribed for the page's lifetime and runs on every layout pass.
            // It relies on the type check inside it to act only once.
            this.LayoutChanged += TheSwitchPage_LayoutChanged;
        }
        /// <summary>
        /// Runs on every layout pass, but only gives the commercial tab a model the first time;
        /// later passes keep the existing model and its inputs. The model
        /// is built here rather than in the constructor because PageModel is only available once a
        /// BindingContext has been set.
        /// </summary>
        private void TheSwitchPage_LayoutChanged(object sender, EventArgs e)
        {
            // Any MortgagePageModel counts here, including one already set by GoBusiness. A tap on
            // the commercial tab before the first layout pass therefore stops this handler from
            // replacing that model.
            if (mortgage.BindingContext is FenviVex.PageModels.MortgageCalculation.MortgagePageModel)
                return;
            mortgage.BindingContext =
                new FenviVex.PageModels.MortgageCalculation.MortgagePageModel(_servic) { CoreMethods = this.PageModel.CoreMethods };
        }
        /// <summary>
        /// 初始化页面的控件
        /// </summary>
        public void InitCtrls()
        {
            #region 商业贷款
            // Each of the three labels is 45 high and fills its grid cell. The whole cell is the
            // tap target, and the text is centred in it.
            Label lblSwitchBusiness = new Label()
            {
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                Text = "商业贷款",
                HeightRequest = 45,
                FontSize = 14,
                TextColor = Color.FromHex("#333333")
            };
            // Tapping the label runs BusinessCommand, which calls GoBusiness.
            TapGestureRecognizer SwitchBusinessCommand = new TapGestureRecognizer();
            SwitchBusinessCommand.Command = this.BusinessCommand;
            SwitchBusiness = lblSwitchBusiness;
            SwitchBusiness.GestureRecognizers.Add(SwitchBusinessCommand);
            #endregion

            #region 公积金贷款
            Label lblSwitchAccumulationFund = new Label()
            {
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                HeightRequest = 45,
                Text = "公积金贷款",
                FontSize = 14,
                TextColor = Color.FromHex("#333333")
            };
            TapGestureRecognizer SwitchAccumulationFundCommand = new TapGestureRecognizer();
            SwitchAccumulationFundCommand.Command = this.AccumulationFundCommand;
            SwitchAccumulationFund = lblSwitchAccumulationFund;
            SwitchAccumulationFund.GestureRecognizers.Add(SwitchAccumulationFundCommand);
            #endregion

            #region 组合贷款
            Label lblSwitchPortfolio = new Label
            {
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                HeightRequest = 45,
                Text = "组合贷款",
                FontSize = 14,
                TextColor = Color.FromHex("#333333")
            };
            TapGestureRecognizer SwitchPortfolioCommand = new TapGestureRecognizer();
            SwitchPortfolioCommand.Command = this.PortfolioCommand;
            SwitchPortfolio = lblSwitchPortfolio;
            SwitchPortfolio.GestureRecognizers.Add(SwitchPortfolioCommand);
            #endregion
        }
        /// <summary>
        /// 设置布局
        /// </summary>
        public void SetLayouts()
        {
            #region 切换区域
            StackLayout wholeLayout = new StackLayout
            {
                Spacing = 0,
                Padding = new Thickness(0, 0, 0, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            WholeLayout = wholeLayout;
            Grid gridLayout = new Grid
            {
                Padding = new Thickness(0, 0, 0, 0),
                RowSpacing = 0
            };
            SlideOptions = gridLayout;
            // Three star-sized columns split the width equally, one for each tab label.
            for (int i = 0; i < 3; i++)
            {
                SlideOptions.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            }

            SlideOptions.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            // The labels go into columns 0, 1 and 2 in left-to-right order: commercial, provident
            // fund, combined.
            SlideOptions.Children.Add(this.SwitchBusiness, 0, 1);
            SlideOptions.Children.Add(this.SwitchAccumulationFund, 1, 1);
            SlideOptions.Children.Add(this.SwitchPortfolio, 2, 1);

            StackLayout layout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Fill,
                Spacing = 0,
                Padding = new Thickness(0, 0, 0, 0)
            };
            layout.Children.Add(SlideOptions);
            SlideOptionsLayout = layout;
            // The tab strip is the first child of WholeLayout. Because WholeLayout becomes the
            // ScrollView's content, the strip scrolls together with the calculator below it rather
            // than staying pinned.
            WholeLayout.Children.Add(SlideOptionsLayout);

            #endregion

            #region 商业贷款页面
            StackLayout mortgageContentLayout = new StackLayout
            {
                Spacing = 0,
                Padding = new Thickness(0, 0, 0, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Fill
            };
            // The sub-page's Content view is moved into this layout, and the page object itself is
            // not shown. The same holds for the provident fund and combined views below.
            mortgageContentLayout.Children.Add(mortgage.Content);
            mortgageLayout = mortgageContentLayout;
            #endregion
            #region 公积金贷款页面
            StackLayout accumulationContentLayout = new StackLayout
            {
                Spacing = 0,
                Padding = new Thickness(0, 0, 0, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Fill
            };
            accumulationContentLayout.Children.Add(accumulation.Content);
            accumulationLayout = accumulationContentLayout;
            #endregion
            #region 组合贷款页面
            StackLayout portfolioContentLayout = new StackLayout
            {
                Spacing = 0,
                Padding = new Thickness(0, 0, 0, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Fill
            };
            portfolioContentLayout.Children.Add(portfolio.Content);
            portfolioLayout = portfolioContentLayout;
            #endregion

            // The commercial view is the one shown first, matching the model that the layout
            // handler attaches to it.
            mortgageLayout.IsVisible = true;
            accumulationLayout.IsVisible = false;
            portfolioLayout.IsVisible = false;
            // All three views stay in the tree at all times, and switching tabs only toggles
            // IsVisible. Views are therefore never rebuilt, but each switch still replaces the
            // model they are bound to.
            WholeLayout.Children.Add(mortgageLayout);
            WholeLayout.Children.Add(accumulationLayout);
            WholeLayout.Children.Add(portfolioLayout);
            // The scroll view wraps the tab strip and whichever calculator view is visible.
            ScrollView showPage = new ScrollView
            {
                Padding = new Thickness(0, 0, 0, 0),
                HorizontalOptions=LayoutOptions.Fill,
                VerticalOptions=LayoutOptions.Fill,
                Content = WholeLayout
            };
            ShowPage = showPage;
        }
        #region 事件
        /// <summary>
        /// 进入商业贷款
        /// </summary>
        void GoBusiness()
        {
            // Exactly one of the three views is visible after each handler runs. The other two
            // handlers repeat this pattern for their own view.
            mortgageLayout.IsVisible = true;
            accumulationLayout.IsVisible = false;
            portfolioLayout.IsVisible = false;
            // A new model is created on every tap, even when this tab is already showing, so the
            // commercial inputs start over. The layout handler then leaves this model alone,
            // because it sees a MortgagePageModel already set.
            mortgage.BindingContext =
                new FenviVex.PageModels.MortgageCalculation.MortgagePageModel(_servic) { CoreMethods = this.PageModel.CoreMethods };
        }
        /// <summary>
        /// 进入公积金贷款
        /// </summary>
        void GoAccumulationFund()
        {
            mortgageLayout.IsVisible = false;
            accumulationLayout.IsVisible = true;
            portfolioLayout.IsVisible = false;
            // Unlike the commercial view, the provident fund view has no model until its tab is
            // first tapped. Each later tap replaces that model with a fresh one.
            accumulation.BindingContext =
                new FenviVex.PageModels.MortgageCalculation.AccumulationFundLoanPageModel(_servic) { CoreMethods = this.PageModel.CoreMethods };
        }
        /// <summary>
        /// 进入组合贷款
        /// </summary>
        void GoPortfolio()
        {
            mortgageLayout.IsVisible = false;
            accumulationLayout.IsVisible = false;
            portfolioLayout.IsVisible = true;
            // As with the other tabs, the combined view gets a fresh model built from the shared
            // service and this page's CoreMethods each time its tab is tapped. It has no model
            // before the first tap.
            portfolio.BindingContext =
                new FenviVex.PageModels.MortgageCalculation.LoanPortfolioPageModel(_servic) { CoreMethods = this.PageModel.CoreMethods };
        }
        #endregion
    }
}
