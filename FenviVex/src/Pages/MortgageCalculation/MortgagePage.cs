/*
 * Builds a mortgage calculator screen in code, with input rows for the loan amount in units of ten
 * thousand yuan, the term, the rate type and the rate, then a line of reference rates, a calculate
 * button, a choice of repayment method and a results panel. The constructor calls InitCtrls to
 * create and bind each control, then SetLayouts to nest them in stack layouts under a scroll view,
 * and only after that fills the term picker. Commands, result texts, colours and the results
 * panel's visibility come from bindings resolved against the page's binding context. The event
 * handlers rewrite the amount text, the rate text and the term-derived rate directly. The two
 * picker handlers share br_rate_discount and PageModel.diction, so a term change reuses the factor
 * of the last rate type chosen.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using FenviVex.PageModels.MortgageCalculation;
using FenviVex.Common;
using FenviVex.Control;

namespace FenviVex.Pages.MortgageCalculation
{
    /// <summary>
    /// Calculator page built in code. Each control is exposed as a notifying property. Values flow
    /// through bindings to MortgagePageModel by property name. The handlers below also rewrite
    /// entry text directly, and those writes go back through the same bindings.
    /// </summary>
    public class MortgagePage : BaseContentPage
    {
        /// <summary>
        /// Backing field for TotalPaymentGoods; within this class only the setter below writes it.
        /// </summary>
        Label _totalPaymentGoods;
        /// <summary>
        /// Each setter skips the notification when the same instance is assigned again. These
        /// properties are set once while the page is built.
        /// </summary>
        public Label TotalPaymentGoods
        {
            get { return _totalPaymentGoods; }
            set
            {
                if (Equals(_totalPaymentGoods, value))
                    return;

                _totalPaymentGoods = value;
                // The string passed here must match the property name exactly, or anything
                // listening for "TotalPaymentGoods" is not notified.
                OnPropertyChanged("TotalPaymentGoods");
            }
        }

        /// <summary>
        /// Entry for the loan amount. Its text is bound to TotalPaymentGoodsNumberText, and
        /// TotalPaymentGoodsNumber_TextChanged reshapes every value into at most five characters
        /// with no periods.
        /// </summary>
        NoBottomLineEntry _totalPaymentGoodsNumber;
        public NoBottomLineEntry TotalPaymentGoodsNumber
        {
            get { return _totalPaymentGoodsNumber; }
            set
            {
                if (Equals(_totalPaymentGoodsNumber, value))
                    return;

                _totalPaymentGoodsNumber = value;
                OnPropertyChanged("TotalPaymentGoodsNumber");
            }
        }

        /// <summary>
        /// Unit label placed after the amount entry; its text "万元" gives the amount in
        /// ten-thousands of yuan.
        /// </summary>
        Label _totalPaymentGoodsUnit;
        public Label TotalPaymentGoodsUnit
        {
            get { return _totalPaymentGoodsUnit; }
            set
            {
                if (Equals(_totalPaymentGoodsUnit, value))
                    return;

                _totalPaymentGoodsUnit = value;
                OnPropertyChanged("TotalPaymentGoodsUnit");
            }
        }

        Label _mortgage;
        public Label Mortgage
        {
            get { return _mortgage; }
            set
            {
                if (Equals(_mortgage, value))
                    return;

                _mortgage = value;
                OnPropertyChanged("Mortgage");
            }
        }

        Label _rateType;
        public Label RateType
        {
            get { return _rateType; }
            set
            {
                if (Equals(_rateType, value))
                    return;

                _rateType = value;
                OnPropertyChanged("RateType");
            }
        }

        Label _rate;
        public Label Rate
        {
            get { return _rate; }
            set
            {
                if (Equals(_rate, value))
                    return;

                _rate = value;
                OnPropertyChanged("Rate");
            }
        }

        Label _rateNumberPercentage;
        public Label RateNumberPercentage
        {
            get { return _rateNumberPercentage; }
            set
            {
                if (Equals(_rateNumberPercentage, value))
                    return;

                _rateNumberPercentage = value;
                OnPropertyChanged("RateNumberPercentage");
            }
        }

        /// <summary>
        /// Entry for the rate, followed in its row by a "%" label. Both picker handlers write it,
        /// and its own TextChanged handler then caps and trims those writes as well as typed text.
        /// </summary>
        NoBottomLineEntry _rateNumber;
        public NoBottomLineEntry RateNumber
        {
            get { return _rateNumber; }
            set
            {
                if (Equals(_rateNumber, value))
                    return;

                _rateNumber = value;
                OnPropertyChanged("RateNumber");
            }
        }

        /// <summary>
        /// A Label used as a button; it responds to taps only through the TapGestureRecognizer that
        /// InitCtrls adds to it.
        /// </summary>
        Label _calculateBtn;
        public Label CalculateBtn
        {
            get { return _calculateBtn; }
            set
            {
                if (Equals(_calculateBtn, value))
                    return;

                _calculateBtn = value;
                OnPropertyChanged("CalculateBtn");
            }
        }

        Label _benchmarkInterest;
        public Label BenchmarkInterest
        {
            get { return _benchmarkInterest; }
            set
            {
                if (Equals(_benchmarkInterest, value))
                    return;

                _benchmarkInterest = value;
                OnPropertyChanged("BenchmarkInterest");
            }
        }

        /// <summary>
        /// Has no text of its own; whatever it shows comes from CommercialInterestText on the
        /// binding context, and ProvidentFundInterest works the same way with its own property.
        /// </summary>
        Label _commercialInterest;
        public Label CommercialInterest
        {
            get { return _commercialInterest; }
            set
            {
                if (Equals(_commercialInterest, value))
                    return;

                _commercialInterest = value;
                OnPropertyChanged("CommercialInterest");
            }
        }

        Label _providentFundInterest;
        public Label ProvidentFundInterest
        {
            get { return _providentFundInterest; }
            set
            {
                if (Equals(_providentFundInterest, value))
                    return;

                _providentFundInterest = value;
                OnPropertyChanged("ProvidentFundInterest");
            }
        }

        /// <summary>
        /// Which picture this image shows depends entirely on the bound radioBtnSource value.
        /// </summary>
        Image _principalRadioBtn;
        public Image PrincipalRadioBtn
        {
            get { return _principalRadioBtn; }
            set
            {
                if (Equals(_principalRadioBtn, value))
                    return;

                _principalRadioBtn = value;
                OnPropertyChanged("PrincipalRadioBtn");
            }
        }

        /// <summary>
        /// Caption for the equal-principal method. Tapping it runs the same command as
        /// PrincipalRadioBtn, and its colour is bound.
        /// </summary>
        Label _equalPrincipal;
        public Label EqualPrincipal
        {
            get { return _equalPrincipal; }
            set
            {
                if (Equals(_equalPrincipal, value))
                    return;

                _equalPrincipal = value;
                OnPropertyChanged("EqualPrincipal");
            }
        }

        /// <summary>
        /// Bound to radioBtnClickSource rather than radioBtnSource, so the two radio images take
        /// their pictures from separate properties of the context.
        /// </summary>
        Image _interestRadioBtn;
        public Image InterestRadioBtn
        {
            get { return _interestRadioBtn; }
            set
            {
                if (Equals(_interestRadioBtn, value))
                    return;

                _interestRadioBtn = value;
                OnPropertyChanged("InterestRadioBtn");
            }
        }

        Label _equalInterest;
        public Label EqualInterest
        {
            get { return _equalInterest; }
            set
            {
                if (Equals(_equalInterest, value))
                    return;

                _equalInterest = value;
                OnPropertyChanged("EqualInterest");
            }
        }

        Label _results;
        public Label Results
        {
            get { return _results; }
            set
            {
                if (Equals(_results, value))
                    return;

                _results = value;
                OnPropertyChanged("Results");
            }
        }

        /// <summary>
        /// Tappable "[查看详情]" (view details) label; the tap runs DetailsCommand from the binding
        /// context.
        /// </summary>
        Label _details;
        public Label Details
        {
            get { return _details; }
            set
            {
                if (Equals(_details, value))
                    return;

                _details = value;
                OnPropertyChanged("Details");
            }
        }

        Label _loanTotal;
        public Label LoanTotal
        {
            get { return _loanTotal; }
            set
            {
                if (Equals(_loanTotal, value))
                    return;

                _loanTotal = value;
                OnPropertyChanged("LoanTotal");
            }
        }

        /// <summary>
        /// The value labels in the results panel, this one and the other ...Number labels below,
        /// take their text from bindings. The caption labels beside them have fixed text.
        /// </summary>
        Label _loanTotalNumber;
        public Label LoanTotalNumber
        {
            get { return _loanTotalNumber; }
            set
            {
                if (Equals(_loanTotalNumber, value))
                    return;

                _loanTotalNumber = value;
                OnPropertyChanged("LoanTotalNumber");
            }
        }

        Label _reimbursementTotal;
        public Label ReimbursementTotal
        {
            get { return _reimbursementTotal; }
            set
            {
                if (Equals(_reimbursementTotal, value))
                    return;

                _reimbursementTotal = value;
                OnPropertyChanged("ReimbursementTotal");
            }
        }

        Label _reimbursementTotalNumber;
        public Label ReimbursementTotalNumber
        {
            get { return _reimbursementTotalNumber; }
            set
            {
                if (Equals(_reimbursementTotalNumber, value))
                    return;

                _reimbursementTotalNumber = value;
                OnPropertyChanged("ReimbursementTotalNumber");
            }
        }

        Label _interestTotal;
        public Label InterestTotal
        {
            get { return _interestTotal; }
            set
            {
                if (Equals(_interestTotal, value))
                    return;

                _interestTotal = value;
                OnPropertyChanged("InterestTotal");
            }
        }

        Label _interestTotalNumber;
        public Label InterestTotalNumber
        {
            get { return _interestTotalNumber; }
            set
            {
                if (Equals(_interestTotalNumber, value))
                    return;

                _interestTotalNumber = value;
                OnPropertyChanged("InterestTotalNumber");
            }
        }

        Label _reimbursementMonths;
        public Label ReimbursementMonths
        {
            get { return _reimbursementMonths; }
            set
            {
                if (Equals(_reimbursementMonths, value))
                    return;

                _reimbursementMonths = value;
                OnPropertyChanged("ReimbursementMonths");
            }
        }

        Label _reimbursementMonthsNumber;
        public Label ReimbursementMonthsNumber
        {
            get { return _reimbursementMonthsNumber; }
            set
            {
                if (Equals(_reimbursementMonthsNumber, value))
                    return;

                _reimbursementMonthsNumber = value;
                OnPropertyChanged("ReimbursementMonthsNumber");
            }
        }

        Label _averageMonthlyReimbursement;
        public Label AverageMonthlyReimbursement
        {
            get { return _averageMonthlyReimbursement; }
            set
            {
                if (Equals(_averageMonthlyReimbursement, value))
                    return;

                _averageMonthlyReimbursement = value;
                OnPropertyChanged("AverageMonthlyReimbursement");
            }
        }

        Label _averageMonthlyReimbursementNumber;
        public Label AverageMonthlyReimbursementNumber
        {
            get { return _averageMonthlyReimbursementNumber; }
            set
            {
                if (Equals(_averageMonthlyReimbursementNumber, value))
                    return;

                _averageMonthlyReimbursementNumber = value;
                OnPropertyChanged("AverageMonthlyReimbursementNumber");
            }
        }

        Label _prompt;
        public Label Prompt
        {
            get { return _prompt; }
            set
            {
                if (Equals(_prompt, value))
                    return;

                _prompt = value;
                OnPropertyChanged("Prompt");
            }
        }

        /// <summary>
        /// Vertical stack holding every row in display order. It becomes the content of ShowPage,
        /// not of the page itself.
        /// </summary>
        StackLayout _wholeLayout;
        public StackLayout WholeLayout
        {
            get { return _wholeLayout; }
            set
            {
                if (Equals(_wholeLayout, value))
                    return;

                _wholeLayout = value;
                OnPropertyChanged("WholeLayout");
            }
        }

        StackLayout _totalPaymentGoodsNumberAndUnitLayout;
        public StackLayout TotalPaymentGoodsNumberAndUnitLayout
        {
            get { return _totalPaymentGoodsNumberAndUnitLayout; }
            set
            {
                if (Equals(_totalPaymentGoodsNumberAndUnitLayout, value))
                    return;

                _totalPaymentGoodsNumberAndUnitLayout = value;
                OnPropertyChanged("TotalPaymentGoodsNumberAndUnitLayout");
            }
        }

        /// <summary>
        /// FirstRow to FourthRow are the four input rows, each 45 high, in the order amount, term,
        /// rate type, rate.
        /// </summary>
        StackLayout _firstRow;
        public StackLayout FirstRow
        {
            get { return _firstRow; }
            set
            {
                if (Equals(_firstRow, value))
                    return;

                _firstRow = value;
                OnPropertyChanged("FirstRow");
            }
        }

        /// <summary>
        /// Single-child stack that right-aligns pickerYear inside SecondRow; RateTypeNumberAndBtn
        /// does the same for pickerRate inside ThirdRow.
        /// </summary>
        StackLayout _mortgageNumberAndBtn;
        public StackLayout MortgageNumberAndBtn
        {
            get { return _mortgageNumberAndBtn; }
            set
            {
                if (Equals(_mortgageNumberAndBtn, value))
                    return;

                _mortgageNumberAndBtn = value;
                OnPropertyChanged("MortgageNumberAndBtn");
            }
        }

        StackLayout _secondRow;
        public StackLayout SecondRow
        {
            get { return _secondRow; }
            set
            {
                if (Equals(_secondRow, value))
                    return;

                _secondRow = value;
                OnPropertyChanged("SecondRow");
            }
        }

        StackLayout _rateTypeNumberAndBtn;
        public StackLayout RateTypeNumberAndBtn
        {
            get { return _rateTypeNumberAndBtn; }
            set
            {
                if (Equals(_rateTypeNumberAndBtn, value))
                    return;

                _rateTypeNumberAndBtn = value;
                OnPropertyChanged("RateTypeNumberAndBtn");
            }
        }

        StackLayout _thirdRow;
        public StackLayout ThirdRow
        {
            get { return _thirdRow; }
            set
            {
                if (Equals(_thirdRow, value))
                    return;

                _thirdRow = value;
                OnPropertyChanged("ThirdRow");
            }
        }

        /// <summary>
        /// Pairs RateNumber with its "%" label so the two sit together in FourthRow.
        /// </summary>
        StackLayout _rateNumberLayout;
        public StackLayout RateNumberLayout
        {
            get { return _rateNumberLayout; }
            set
            {
                if (Equals(_rateNumberLayout, value))
                    return;

                _rateNumberLayout = value;
                OnPropertyChanged("RateNumberLayout");
            }
        }

        StackLayout _fourthRow;
        public StackLayout FourthRow
        {
            get { return _fourthRow; }
            set
            {
                if (Equals(_fourthRow, value))
                    return;

                _fourthRow = value;
                OnPropertyChanged("FourthRow");
            }
        }

        StackLayout _principalLayout;
        public StackLayout PrincipalLayout
        {
            get { return _principalLayout; }
            set
            {
                if (Equals(_principalLayout, value))
                    return;

                _principalLayout = value;
                OnPropertyChanged("PrincipalLayout");
            }
        }

        StackLayout _interestLayout;
        public StackLayout InterestLayout
        {
            get { return _interestLayout; }
            set
            {
                if (Equals(_interestLayout, value))
                    return;

                _interestLayout = value;
                OnPropertyChanged("InterestLayout");
            }
        }

        StackLayout _benchmarkAndCommercialAndProvidentFund;
        public StackLayout BenchmarkAndCommercialAndProvidentFund
        {
            get { return _benchmarkAndCommercialAndProvidentFund; }
            set
            {
                if (Equals(_benchmarkAndCommercialAndProvidentFund, value))
                    return;

                _benchmarkAndCommercialAndProvidentFund = value;
                OnPropertyChanged("BenchmarkAndCommercialAndProvidentFund");
            }
        }

        StackLayout _calculateBtnLayout;
        public StackLayout CalculateBtnLayout
        {
            get { return _calculateBtnLayout; }
            set
            {
                if (Equals(_calculateBtnLayout, value))
                    return;

                _calculateBtnLayout = value;
                OnPropertyChanged("CalculateBtnLayout");
            }
        }

        /// <summary>
        /// Row holding both repayment-method pairs side by side.
        /// </summary>
        StackLayout _btnLayout;
        public StackLayout BtnLayout
        {
            get { return _btnLayout; }
            set
            {
                if (Equals(_btnLayout, value))
                    return;

                _btnLayout = value;
                OnPropertyChanged("BtnLayout");
            }
        }

        /// <summary>
        /// Container for the seven results rows. SetLayouts binds its visibility to
        /// IsVisibleCalculationrResults.
        /// </summary>
        StackLayout _calculationrResults;
        public StackLayout CalculationrResults
        {
            get { return _calculationrResults; }
            set
            {
                if (Equals(_calculationrResults, value))
                    return;

                _calculationrResults = value;
                OnPropertyChanged("CalculationrResults");
            }
        }

        StackLayout _resultsFirstRow;
        public StackLayout ResultsFirstRow
        {
            get { return _resultsFirstRow; }
            set
            {
                if (Equals(_resultsFirstRow, value))
                    return;

                _resultsFirstRow = value;
                OnPropertyChanged("ResultsFirstRow");
            }
        }

        StackLayout _detailsLayout;
        public StackLayout DetailsLayout
        {
            get { return _detailsLayout; }
            set
            {
                if (Equals(_detailsLayout, value))
                    return;

                _detailsLayout = value;
                OnPropertyChanged("DetailsLayout");
            }
        }

        StackLayout _promptLayout;
        public StackLayout PromptLayout
        {
            get { return _promptLayout; }
            set
            {
                if (Equals(_promptLayout, value))
                    return;

                _promptLayout = value;
                OnPropertyChanged("PromptLayout");
            }
        }

        StackLayout _resultsSecondRow;
        public StackLayout ResultsSecondRow
        {
            get { return _resultsSecondRow; }
            set
            {
                if (Equals(_resultsSecondRow, value))
                    return;

                _resultsSecondRow = value;
                OnPropertyChanged("ResultsSecondRow");
            }
        }

        StackLayout _resultsThirdRow;
        public StackLayout ResultsThirdRow
        {
            get { return _resultsThirdRow; }
            set
            {
                if (Equals(_resultsThirdRow, value))
                    return;

                _resultsThirdRow = value;
                OnPropertyChanged("ResultsThirdRow");
            }
        }

        StackLayout _resultsFourthRow;
        public StackLayout ResultsFourthRow
        {
            get { return _resultsFourthRow; }
            set
            {
                if (Equals(_resultsFourthRow, value))
                    return;

                _resultsFourthRow = value;
                OnPropertyChanged("ResultsFourthRow");
            }
        }

        StackLayout _resultsFifthRow;
        public StackLayout ResultsFifthRow
        {
            get { return _resultsFifthRow; }
            set
            {
                if (Equals(_resultsFifthRow, value))
                    return;

                _resultsFifthRow = value;
                OnPropertyChanged("ResultsFifthRow");
            }
        }

        StackLayout _resultsSixthRow;
        public StackLayout ResultsSixthRow
        {
            get { return _resultsSixthRow; }
            set
            {
                if (Equals(_resultsSixthRow, value))
                    return;

                _resultsSixthRow = value;
                OnPropertyChanged("ResultsSixthRow");
            }
        }

        StackLayout _resultsSeventhRow;
        public StackLayout ResultsSeventhRow
        {
            get { return _resultsSeventhRow; }
            set
            {
                if (Equals(_resultsSeventhRow, value))
                    return;

                _resultsSeventhRow = value;
                OnPropertyChanged("ResultsSeventhRow");
            }
        }

        /// <summary>
        /// Scroll view that the constructor assigns to Content, so the whole form scrolls when it
        /// is taller than the screen.
        /// </summary>
        ScrollView _showPage;
        public ScrollView ShowPage
        {
            get { return _showPage; }
            set
            {
                if (Equals(_showPage, value))
                    return;

                _showPage = value;
                OnPropertyChanged("ShowPage");
            }
        }

        /// <summary>
        /// Term picker. Its items are the 30 strings the constructor adds in order, so index i
        /// stands for i + 1 years.
        /// </summary>
        Picker _pickerYear;
        public Picker pickerYear
        {
            get { return _pickerYear; }
            set
            {
                if (Equals(_pickerYear, value))
                    return;

                _pickerYear = value;
                OnPropertyChanged("pickerYear");
            }
        }

        /// <summary>
        /// Rate-type picker whose items come only from the bound RateItemSource. Its selected index
        /// is copied into br_rate_discount.
        /// </summary>
        Picker _pickerRate;
        public Picker pickerRate
        {
            get { return _pickerRate; }
            set
            {
                if (Equals(_pickerRate, value))
                    return;

                _pickerRate = value;
                OnPropertyChanged("pickerRate");
            }
        }

        /// <summary>
        /// Index into pickerRate.Items of the last rate type chosen. It is 0 until
        /// PickerRate_SelectedIndexChanged runs.
        /// </summary>
        int _br_rate_discount;
        /// <summary>
        /// An int compares by value here, so assigning the index that is already stored raises no
        /// notification.
        /// </summary>
        public int br_rate_discount
        {
            get { return _br_rate_discount; }
            set
            {
                if (_br_rate_discount == value)
                    return;

                _br_rate_discount = value;
                OnPropertyChanged("br_rate_discount");
            }
        }
        /// <summary>
        /// Null whenever BindingContext is not a MortgagePageModel.
        /// </summary>
        public MortgagePageModel PageModel
        {
            get { return BindingContext as MortgagePageModel; }
        }

        /// <summary>
        /// Nothing here sets BindingContext. The bindings made in InitCtrls take effect against
        /// whatever context is later assigned to the page, and child views inherit that context.
        /// </summary>
        public MortgagePage()
        {
            // The title "房贷计算" means mortgage calculation.
            Title = "房贷计算";

            // Device.RuntimePlatform is compared with the literal "iOS"; other platforms keep the
            // padding they already have.
            if (Device.RuntimePlatform == "iOS")
            {
                //整个页面靠边
                this.Padding = new Thickness(0, 0, 0, 0);
            }
            this.BackgroundColor = Color.White;

            // InitCtrls must run first because SetLayouts places the controls it creates, and
            // ShowPage exists only after SetLayouts.
            InitCtrls();
            SetLayouts();

            // ShowPage is the ScrollView built in SetLayouts that wraps WholeLayout.
            Content = ShowPage;

            // Each item starts with the number of years followed by "年", and
            // PickerYear_SelectedIndexChanged parses that prefix. The count in parentheses is
            // years × 12, as in "20年 (240期)", and is only shown, never read.
            string[] year = { "1年 (12期)", "2年 (24期)", "3年 (36期)", "4年 (48期)", "5年 (60期)",
            "6年 (72期)", "7年 (84期)", "8年 (96期)", "9年 (108期)", "10年 (120期)",
            "11年 (132期)", "12年 (144期)", "13年 (156期)", "14年 (168期)", "15年 (180期)",
            "16年 (192期)", "17年 (204期)", "18年 (216期)", "19年 (228期)", "20年 (240期)",
            "21年 (252期)", "22年 (264期)", "23年 (276期)", "24年 (288期)", "25年 (300期)",
            "26年 (312期)", "27年 (324期)", "28年 (336期)", "29年 (348期)", "30年 (360期)"};
            // Items are appended in order, so index 0 is 1 year and index 29 is 30 years.
            // PickerYear_SelectedIndexChanged reads the year count from the text, not from the
            // index.
            foreach (string i in year)
            {
                pickerYear.Items.Add(i);
            }
        }



        /// <summary>
        /// Creates every control, sets its look, and wires bindings by property name along with the
        /// event handlers. It lays nothing out; SetLayouts places these controls afterwards, so it
        /// depends on every property assigned here.
        /// </summary>
        public void InitCtrls()
        {
            TotalPaymentGoods = new Label()
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = "贷款总额",
                FontSize = 14,
                TextColor = Color.FromHex("#333333")
            };

            // The numeric keyboard and end alignment put the amount flush right against the "万元"
            // label that follows it in the same row.
            TotalPaymentGoodsNumber = new NoBottomLineEntry()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                PlaceholderColor = Color.FromHex("#afafaf"),
                TextColor = Color.FromHex("#afafaf"),
                HorizontalTextAlignment = TextAlignment.End,
                Keyboard = Keyboard.Numeric,
                Margin = new Thickness(0, 0, 0, 2),
                FontSize = 14
            };
            // Entry.Text binds two-way by default, so text rewritten by the handlers below also
            // reaches TotalPaymentGoodsNumberText.
            TotalPaymentGoodsNumber.SetBinding(NoBottomLineEntry.TextProperty, "TotalPaymentGoodsNumberText");
            TotalPaymentGoodsNumber.TextChanged += TotalPaymentGoodsNumber_TextChanged;
            // Focusing empties the field, which raises TextChanged with "". The TextChanged
            // handler ignores empty text, so the two handlers do not trigger each other in a loop.
            TotalPaymentGoodsNumber.Focused += TotalPaymentGoodsNumber_Focused;

            TotalPaymentGoodsUnit = new Label()
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = "万元",
                FontSize = 14,
                TextColor = Color.FromHex("#333333")
            };

            Mortgage = new Label()
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = "按揭年限",
                FontSize = 14,
                TextColor = Color.FromHex("#333333")
            };

            // SelectedIndex 0 is set while Items is still empty; the year strings are added only
            // later, at the end of the constructor.
            pickerYear = new CustomPicker()
            {
                FontSize = 14,
                TextColor = Color.FromHex("#afafaf"),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                SelectedIndex = 0
            };
            // Changing the term through the picker runs PickerYear_SelectedIndexChanged, which
            // recomputes the rate shown in RateNumber.
            pickerYear.SetBinding(Picker.SelectedItemProperty, "YearSelectedItem");
            pickerYear.SelectedIndexChanged += PickerYear_SelectedIndexChanged;

            RateType = new Label()
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = "利率类型",
                FontSize = 14,
                TextColor = Color.FromHex("#333333")
            };

            pickerRate = new CustomPicker()
            {
                FontSize = 14,
                TextColor = Color.FromHex("#afafaf"),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                SelectedIndex = 0
            };

            // Items come from RateItemSource. The handlers use each item's text as a key into
            // PageModel.diction, so the two must stay in step.
            pickerRate.SetBinding(Picker.ItemsSourceProperty, "RateItemSource");
            // SelectedItem is bound, so selections made by the model or by RateNumber_Focused also
            // run PickerRate_SelectedIndexChanged.
            pickerRate.SetBinding(Picker.SelectedItemProperty, "RateSelectedItem");
            pickerRate.SelectedIndexChanged += PickerRate_SelectedIndexChanged;


            Rate = new Label()
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = "利         率",
                FontSize = 14,
                TextColor = Color.FromHex("#333333")
            };

            RateNumber = new NoBottomLineEntry()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                PlaceholderColor = Color.FromHex("#afafaf"),
                TextColor = Color.FromHex("#afafaf"),
                HorizontalTextAlignment = TextAlignment.End,
                Margin = new Thickness(0, 0, 0, 2),
                FontSize = 14,
                Keyboard = Keyboard.Numeric
            };

            // Entry.Text is two-way, as with the amount entry, so every trimming write by
            // RateNumber_TextChanged and every rate set by the picker handlers also reaches
            // RateNumberText.
            RateNumber.SetBinding(NoBottomLineEntry.TextProperty, "RateNumberText");
            RateNumber.TextChanged += RateNumber_TextChanged;
            // Focusing clears the rate and selects the "自定义" (custom) item when RateItemSource
            // contains it, so entering a rate by hand moves the rate-type picker to that entry.
            RateNumber.Focused += RateNumber_Focused;

            RateNumberPercentage = new Label()
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = "%",
                FontSize = 14,
                TextColor = Color.FromHex("#afafaf")
            };

            // Caption "*基准利率：" (benchmark rate) for the reference-rate line. The two orange labels
            // after it take their text from bindings.
            BenchmarkInterest = new Label()
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = "*基准利率：",
                FontSize = 11,
                TextColor = Color.Orange
            };

            CommercialInterest = new Label()
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                FontSize = 11,
                TextColor = Color.Orange
            };
            CommercialInterest.SetBinding(Label.TextProperty, "CommercialInterestText");

            ProvidentFundInterest = new Label()
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                FontSize = 11,
                TextColor = Color.Orange
            };
            ProvidentFundInterest.SetBinding(Label.TextProperty, "ProvidentFundInterestText");
            CalculateBtn = new Label()
            {
                HeightRequest = 35,
                WidthRequest = 168,
                BackgroundColor = Color.FromHex("#ffa509"),
                TextColor = Color.White,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                Text = "开始计算",
                FontSize = 14
            };

            var calculateBtnCommand = new TapGestureRecognizer();
            // This label acts as the calculate button. The tap recognizer takes the label's
            // binding context, so CalculateCommand resolves against the page model.
            calculateBtnCommand.SetBinding(TapGestureRecognizer.CommandProperty, "CalculateCommand");
            CalculateBtn.GestureRecognizers.Add(calculateBtnCommand);

            // Requests 16×16, so both radio images ask for the same size whatever picture the
            // binding supplies.
            PrincipalRadioBtn = new Image()
            {
                HeightRequest = 16,
                WidthRequest = 16,
                VerticalOptions = LayoutOptions.CenterAndExpand,
            };
            PrincipalRadioBtn.SetBinding(Image.SourceProperty, "radioBtnSource");
            var principalRadioBtnTapGestureRecognizer = new TapGestureRecognizer();
            // The image and the label beside it share one command, so tapping either one selects
            // equal principal.
            principalRadioBtnTapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, "PrincipalRadioBtnGestureCommand");
            PrincipalRadioBtn.GestureRecognizers.Add(principalRadioBtnTapGestureRecognizer);

            // A HeightRequest of 40 makes this label's tappable area taller than the 16-high image
            // beside it.
            EqualPrincipal = new Label()
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = "等额本金",
                FontSize = 14,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center,
                HeightRequest = 40,
            };
            // This label's colour comes only from EqualPrincipalTextColor, with no fixed fallback.
            // EqualInterest below starts grey instead.
            EqualPrincipal.SetBinding(Label.TextColorProperty, "EqualPrincipalTextColor");
            var equalPrincipalTapGestureRecognizer = new TapGestureRecognizer();
            equalPrincipalTapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, "PrincipalRadioBtnGestureCommand");
            EqualPrincipal.GestureRecognizers.Add(equalPrincipalTapGestureRecognizer);

            InterestRadioBtn = new Image()
            {
                HeightRequest = 16,
                WidthRequest = 16,
                VerticalOptions = LayoutOptions.CenterAndExpand,
            };
            InterestRadioBtn.SetBinding(Image.SourceProperty, "radioBtnClickSource");
            var interestRadioBtnTapGestureRecognizer = new TapGestureRecognizer();
            // As with the principal pair, the image and its label both bind
            // InterestRadioBtnGestureCommand.
            interestRadioBtnTapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, "InterestRadioBtnGestureCommand");
            InterestRadioBtn.GestureRecognizers.Add(interestRadioBtnTapGestureRecognizer);

            EqualInterest = new Label()
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = "等额本息",
                FontSize = 14,
                HeightRequest = 40,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center,
                TextColor = Color.FromHex("#afafaf")

            };
            // Once the context supplies EqualInterestTextColor, this binding replaces the grey set
            // above.
            EqualInterest.SetBinding(Label.TextColorProperty, "EqualInterestTextColor");
            var equalInterestTapGestureRecognizer = new TapGestureRecognizer();
            equalInterestTapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, "InterestRadioBtnGestureCommand");
            EqualInterest.GestureRecognizers.Add(equalInterestTapGestureRecognizer);

            Results = new Label()
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = "计算结果",
                FontSize = 13,
                TextColor = Color.FromHex("#333333"),
                Margin = new Thickness(0, 0, 5, 0)
            };

            Details = new Label()
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = "[查看详情]",
                FontSize = 12,
                TextColor = Color.FromHex("#afafaf")
            };
            var detailsTapGestureRecognizer = new TapGestureRecognizer();
            detailsTapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, "DetailsCommand");
            Details.GestureRecognizers.Add(detailsTapGestureRecognizer);

            // The caption labels carry trailing spaces in their text. The result rows use Spacing
            // 0, so those spaces are the only gap between a caption and its bound value.
            LoanTotal = new Label()
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = "贷款总额:  ",
                FontSize = 13,
                TextColor = Color.FromHex("#afafaf"),
            };

            LoanTotalNumber = new Label()
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                FontSize = 13,
                TextColor = Color.FromHex("#333333"),
            };
            LoanTotalNumber.SetBinding(Label.TextProperty, "LoanTotalNumberText");

            ReimbursementTotal = new Label()
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = "还款总额:  ",
                FontSize = 13,
                TextColor = Color.FromHex("#afafaf"),
            };

            // Unlike LoanTotalNumber, this and the next three value labels start with literal
            // text. That text is replaced once the bound ...Text property yields a value, and the
            // panel stays hidden until IsVisibleCalculationrResults turns it on.
            ReimbursementTotalNumber = new Label()
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = "417.76万元",
                FontSize = 13,
                TextColor = Color.FromHex("#333333"),
            };
            ReimbursementTotalNumber.SetBinding(Label.TextProperty, "ReimbursementTotalNumberText");

            InterestTotal = new Label()
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = "利息总额:  ",
                FontSize = 13,
                TextColor = Color.FromHex("#afafaf"),
            };

            InterestTotalNumber = new Label()
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = "117.76万元",
                FontSize = 13,
                TextColor = Color.FromHex("#333333"),
            };
            InterestTotalNumber.SetBinding(Label.TextProperty, "InterestTotalNumberText");

            ReimbursementMonths = new Label()
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = "还款月数:  ",
                FontSize = 13,
                TextColor = Color.FromHex("#afafaf"),
            };

            ReimbursementMonthsNumber = new Label()
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = "240个月",
                FontSize = 13,
                TextColor = Color.FromHex("#333333"),
            };
            ReimbursementMonthsNumber.SetBinding(Label.TextProperty, "ReimbursementMonthsNumberText");

            AverageMonthlyReimbursement = new Label()
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = "月供还款:  ",
                FontSize = 13,
                TextColor = Color.FromHex("#afafaf"),
            };

            AverageMonthlyReimbursementNumber = new Label()
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = "19633元",
                FontSize = 13,
                TextColor = Color.FromHex("#333333"),
            };
            AverageMonthlyReimbursementNumber.SetBinding(Label.TextProperty, "AverageMonthlyReimbursementNumberText");

            // Fixed disclaimer meaning "results above are for reference only", with no binding; it
            // closes the results panel.
            Prompt = new Label()
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = "*以上结果仅供参考",
                FontSize = 11,
                TextColor = Color.FromHex("#afafaf")
            };

        }

        /// <summary>
        /// Nests the controls from InitCtrls into rows, appends rows and dividers to WholeLayout
        /// from top to bottom, and wraps WholeLayout in ShowPage at the end. The order of the
        /// Children.Add calls is the order on screen, so moving a row means moving its Add call.
        /// </summary>
        public void SetLayouts()
        {
            // Spacing 0 lets rows and dividers touch, so every gap on the form comes from a row's
            // own padding.
            WholeLayout = new StackLayout
            {
                Padding = new Thickness(0,0,0,0),
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill,
                Spacing = 0
            };

            // Three equally expanding labels in one horizontal strip split its width evenly: the
            // first is orange and the other two are white.
            var order1 = new Label()
            {
                BackgroundColor = Color.FromHex("#ffa509"),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,

            };

            var redPoint = new Label()
            {
                BackgroundColor = Color.White,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            var received = new Label()
            {
                BackgroundColor = Color.White,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            // Three units high with no spacing, so the strip draws as a thin bar under the top
            // line.
            var titles = new StackLayout()
            {
                Padding = new Thickness(0, 0, 0, 0),
                Spacing = 0,
                HeightRequest = 3,
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Children = {
                          order1,
                           redPoint,
                           received
                                 }
            };
            // The divider above the strip is a separate CreateLine instance, as is each divider
            // after a row.
            WholeLayout.Children.Add(CreateLine());
            WholeLayout.Children.Add(titles);

            // FillAndExpand lets the entry take the row width left after the caption, which pushes
            // the unit label to the right edge.
            TotalPaymentGoodsNumberAndUnitLayout = new StackLayout()
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal,
                Children =
                    {
                        TotalPaymentGoodsNumber,
                        TotalPaymentGoodsUnit
                    }
            };

            // Rows are 45 high with 15 of side padding. That padding matches the left margin of
            // CreateLine, so the dividers start under the row text.
            FirstRow = new StackLayout()
            {
                BackgroundColor = Color.White,
                Padding = new Thickness(15, 0, 15, 0),
                HeightRequest = 45,
                Orientation = StackOrientation.Horizontal,
                Children =
                   {
                        TotalPaymentGoods,
                        TotalPaymentGoodsNumberAndUnitLayout
                   },
            };

            WholeLayout.Children.Add(FirstRow);
            WholeLayout.Children.Add(CreateLine());

            MortgageNumberAndBtn = new StackLayout
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Orientation = StackOrientation.Horizontal,
                Children =
                       {
                              pickerYear,
                        },
            };
            SecondRow = new StackLayout()
            {
                BackgroundColor = Color.White,
                Padding = new Thickness(15, 0, 15, 0),
                HeightRequest = 45,
                Orientation = StackOrientation.Horizontal,
                Children =
                   {
                        Mortgage,
                        MortgageNumberAndBtn
                   }
            };

            WholeLayout.Children.Add(SecondRow);
            WholeLayout.Children.Add(CreateLine());

            RateTypeNumberAndBtn = new StackLayout
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Orientation = StackOrientation.Horizontal,
                Children =
                       {
                              pickerRate,
                        },
            };

            ThirdRow = new StackLayout()
            {
                BackgroundColor = Color.White,
                Padding = new Thickness(15, 0, 15, 0),
                HeightRequest = 45,
                Orientation = StackOrientation.Horizontal,
                Children =
                   {
                        RateType,
                        RateTypeNumberAndBtn
                   }
            };

            WholeLayout.Children.Add(ThirdRow);
            WholeLayout.Children.Add(CreateLine());

            // Same arrangement as the amount row: the entry expands and the "%" label follows it.
            RateNumberLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal,
                Padding= new Thickness(0,0,0,0),
                Children =
                       {
                              RateNumber,
                              RateNumberPercentage
                        },
            };
            FourthRow = new StackLayout()
            {
                BackgroundColor = Color.White,
                Padding = new Thickness(15, 0, 15, 0),
                HeightRequest = 45,
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    Rate,
                    RateNumberLayout
                }
            };
            WholeLayout.Children.Add(FourthRow);
            WholeLayout.Children.Add(CreateLine());

            // Unlike the four input rows, this row has no divider after it. Its top padding of 11
            // spaces it from the last divider.
            BenchmarkAndCommercialAndProvidentFund = new StackLayout()
            {
                BackgroundColor = Color.White,
                Padding = new Thickness(15, 11, 15, 0),
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    BenchmarkInterest,
                    CommercialInterest,
                    ProvidentFundInterest
                }
            };
            WholeLayout.Children.Add(BenchmarkAndCommercialAndProvidentFund);

            // Center on this layout centres the fixed-width calculate label across the page.
            CalculateBtnLayout = new StackLayout()
            {
                BackgroundColor = Color.White,
                Padding = new Thickness(15, 21, 15, 0),
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.Center,
                Children =
                {
                    CalculateBtn
                }
            };
            WholeLayout.Children.Add(CalculateBtnLayout);

            // Both radio pairs use CenterAndExpand, so inside the horizontal BtnLayout they share
            // the width and each sits centred in its half.
            PrincipalLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Orientation = StackOrientation.Horizontal,
                Children =
                       {
                              PrincipalRadioBtn,
                              EqualPrincipal
                        },
            };

            InterestLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Orientation = StackOrientation.Horizontal,
                Children =
                       {
                              InterestRadioBtn,
                              EqualInterest
                        },
            };

            // InterestLayout is added first, so equal instalment appears on the left even though
            // the principal controls are created first.
            BtnLayout = new StackLayout()
            {
                BackgroundColor = Color.White,
                Padding = new Thickness(0, 18, 0, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    InterestLayout,
                    PrincipalLayout
                }
            };

            WholeLayout.Children.Add(BtnLayout);


            // EndAndExpand pushes the details link to the right edge of the results header.
            DetailsLayout = new StackLayout()
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    Details
                }
            };

            // The results rows share the #f9f9f9 background and a side padding of 8, and only the
            // top padding differs: 10 above the header, 14 above the first figure and 13 between
            // the later figures.
            ResultsFirstRow = new StackLayout()
            {
                BackgroundColor = Color.FromHex("#f9f9f9"),
                Padding = new Thickness(8, 10, 8, 0),
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    Results,
                    DetailsLayout
                }
            };

            ResultsSecondRow = new StackLayout()
            {
                BackgroundColor = Color.FromHex("#f9f9f9"),
                Padding = new Thickness(8, 14, 8, 0),
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    LoanTotal,
                    LoanTotalNumber
                }
            };

            ResultsThirdRow = new StackLayout()
            {
                BackgroundColor = Color.FromHex("#f9f9f9"),
                Padding = new Thickness(8, 13, 8, 0),
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    ReimbursementTotal,
                    ReimbursementTotalNumber
                }
            };

            ResultsFourthRow = new StackLayout()
            {
                BackgroundColor = Color.FromHex("#f9f9f9"),
                Padding = new Thickness(8, 13, 8, 0),
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    InterestTotal,
                    InterestTotalNumber
                }
            };

            ResultsFifthRow = new StackLayout()
            {
                BackgroundColor = Color.FromHex("#f9f9f9"),
                Padding = new Thickness(8, 13, 8, 0),
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    ReimbursementMonths,
                    ReimbursementMonthsNumber
                }
            };

            ResultsSixthRow = new StackLayout()
            {
                BackgroundColor = Color.FromHex("#f9f9f9"),
                Padding = new Thickness(8, 13, 8, 0),
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    AverageMonthlyReimbursement,
                    AverageMonthlyReimbursementNumber
                }
            };

            // Keeps the note right-aligned under the results.
            PromptLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    Prompt
                }
            };

            // This is the only results row with bottom padding; its 15 closes the grey block below
            // the disclaimer.
            ResultsSeventhRow = new StackLayout()
            {
                BackgroundColor = Color.FromHex("#f9f9f9"),
                Padding = new Thickness(8, 15, 8, 15),
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    PromptLayout
                }
            };

            // Hidden until the model sets IsVisibleCalculationrResults, so no totals show before a
            // calculation.
            CalculationrResults = new StackLayout()
            {
                BackgroundColor = Color.White,
                IsVisible = false,
                Spacing = 0,
                Padding = new Thickness(15, 25, 15, 0),
                Children =
                {
                    ResultsFirstRow,
                    ResultsSecondRow,
                    ResultsThirdRow,
                    ResultsFourthRow,
                    ResultsFifthRow,
                    ResultsSixthRow,
                    ResultsSeventhRow
                }
            };
            // The binding takes over from the IsVisible value set above.
            CalculationrResults.SetBinding(StackLayout.IsVisibleProperty, "IsVisibleCalculationrResults");
            WholeLayout.Children.Add(CalculationrResults);

            // Created last, after WholeLayout holds all its rows. The constructor reads ShowPage
            // as soon as this method returns.
            ShowPage = new ScrollView
            {
                Padding = new Thickness(0,0,0,0),
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill,
                Content = WholeLayout
            };
        }

        //年数选择器。根据年数改变利率
        void PickerYear_SelectedIndexChanged(object sender, EventArgs e)
        {
            // An index of -1 means no selection, and then nothing is recomputed.
            if (pickerYear.SelectedIndex > -1)
            {
                // The text is one of the strings the constructor added, such as "20年 (240期)".
                string selectedItem = pickerYear.Items[pickerYear.SelectedIndex];
                // Both stay 0.0 unless a factor is found, and they are used only inside the branch
                // that sets RateNumber.
                double businessrate = 0.0;
                double businessratechange = 0.0;
                if (selectedItem != null && selectedItem != "")
                {
                    // Keeps the part before "年": "20年 (240期)" gives "20", so timelimit is 20. An
                    // item without "年" makes IndexOf return -1 and Substring throw.
                    selectedItem = selectedItem.Substring(0, selectedItem.IndexOf("年"));
                    // Int32.Parse uses the current culture; the prefix is plain digits, so "1" to
                    // "30" parse to 1 to 30.
                    int timelimit = Int32.Parse(selectedItem);
                    if (PageModel != null)
                    {
                        // The value returned for the term is the base that the factor below
                        // multiplies.
                        businessrate = PageModel.BusinessRateChange(timelimit);
                        // pickerRate has no items until RateItemSource is bound and filled; until
                        // then the current rate stays.
                        if (pickerRate.Items.Count > 0)
                        {
                            // br_rate_discount is the index of the last rate type chosen in
                            // pickerRate, and stays 0 until one is picked. The item's text is the
                            // key into PageModel.diction.
                            var text = pickerRate.Items[br_rate_discount];
                            // With an empty diction, the rate field keeps its current text.
                            if (PageModel.diction.Count > 0)
                            {
                                string l = PageModel.diction[text];
                                // An empty factor leaves the current rate in place.
                                if (l != null && l != "")
                                {
                                    businessratechange = Convert.ToDouble(l);
                                    // The shown rate is the term rate times the factor stored for
                                    // the selected rate type, rounded to two decimals with
                                    // midpoints away from zero. For example, 4.9 × 1.1 gives 5.39.
                                    // Assigning Text also runs RateNumber_TextChanged.
                                    RateNumber.Text = Math.Round(Convert.ToDouble(businessratechange * businessrate), 2, MidpointRounding.AwayFromZero).ToString();
                                }
                            }
                        }
                    }
                }
            }
        }

        //期限利率获取焦点事件
        void RateNumber_Focused(object sender, FocusEventArgs e)
        {
            // Clearing raises RateNumber_TextChanged with an empty value, which that handler
            // leaves alone.
            RateNumber.Text = "";
            // Typed text turns dark. Rates filled in by the picker handlers keep whatever colour
            // is current.
            RateNumber.TextColor = Color.FromHex("#333333");
            // When this changes the selected index, PickerRate_SelectedIndexChanged runs. It
            // writes RateNumber.Text again if diction holds a non-empty value for this item, so
            // the text cleared above stays empty only while that value is empty.
            pickerRate.SelectedItem = "自定义";
        }

        //贷款总额
        void TotalPaymentGoodsNumber_Focused(object sender, FocusEventArgs e)
        {
            // The colour is set before Text is cleared. The order does not matter to
            // TotalPaymentGoodsNumber_TextChanged, which ignores empty text.
            TotalPaymentGoodsNumber.TextColor = Color.FromHex("#333333");
            // Every focus discards the previous amount. The dark text colour sets typed text apart
            // from the grey used before.
            TotalPaymentGoodsNumber.Text = "";
        }
        /// <summary>
        /// Runs on every edit and on every programmatic write, including its own. Empty or null
        /// text is left alone. Any other text ends up without periods and at most five characters
        /// long. Only periods are removed; other characters pass through unchanged.
        /// </summary>
        void TotalPaymentGoodsNumber_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (e.NewTextValue != "" && e.NewTextValue != null)
            {
                // Every period is stripped, so the amount becomes digits only: "12.5" becomes
                // "125". When more than five digits remain, the first five characters of the typed
                // text are kept instead, so "123456" becomes "12345".
                string tpg = e.NewTextValue.Replace(".", "");
                if (tpg.Length > 5)
                {
                    tpg = e.NewTextValue;
                    tpg = tpg.Substring(0, 5);
                    // Assigning Text raises this handler again with the shorter value. A value
                    // already free of periods and at most five characters long is written back
                    // unchanged, which raises no further TextChanged, so the recursion stops. For
                    // example, "12.3456" becomes "12.34" here and then "1234" on the next pass.
                    TotalPaymentGoodsNumber.Text = tpg;
                }
                else
                {
                    // This branch also runs on the nested pass for the shortened value written in
                    // the branch above.
                    TotalPaymentGoodsNumber.Text = tpg;
                }
            }
        }

        //利率类型Picker监听事件
        void PickerRate_SelectedIndexChanged(object sender, EventArgs e)
        {
            // -1 means nothing is selected, for example while there are no items; br_rate_discount
            // then keeps its last value.
            if (pickerRate.SelectedIndex != -1)
            {
                // Stored before the lookup so that PickerYear_SelectedIndexChanged recomputes the
                // rate with this type when the term changes.
                br_rate_discount = pickerRate.SelectedIndex;
                var text = pickerRate.Items[pickerRate.SelectedIndex];
                // The item text is the key into PageModel.diction, so every entry of
                // RateItemSource needs a matching key.
                string str = PageModel.diction[text];
                // An empty or null factor leaves RateNumber as it is, though br_rate_discount has
                // already been updated above.
                if (str != null && str != "")
                {
                    double bh = 0;
                    if ((PageModel != null)
                        && (PageModel.mortage_list != null))
                    {
                        // bh stays 0 unless mortage_list is set, which leads to the zero case
                        // below.
                        bh = PageModel.br_number;
                    }
                    double db = Convert.ToDouble(str);
                    // ToString on the raw product of two doubles can carry many decimals; the
                    // block below rounds only the cases it recognises.
                    string br = (bh * db).ToString();
                    // Only strings longer than four characters are rounded, and only when the
                    // integer part has one or two digits. For example, 4.9 × 1.17 gives "5.733",
                    // which is rounded to 5.73. Shorter strings such as "5.39", and integer parts
                    // of three or more digits, pass unchanged.
                    if (br.Length > 4)
                    {
                        // The string must contain a period here; otherwise IndexOf returns -1 and
                        // Substring throws.
                        string ps = br.Substring(0, br.IndexOf("."));
                        // The two-digit and one-digit branches round the same way; together they
                        // cover integer parts one or two characters long.
                        if (ps.Length == 2)
                        {
                            br = Math.Round(Convert.ToDouble(br), 2, MidpointRounding.AwayFromZero).ToString();
                        }
                        if (ps.Length == 1)
                        {
                            br = Math.Round(Convert.ToDouble(br), 2, MidpointRounding.AwayFromZero).ToString();
                        }
                    }
                    if (br != null && br != "")
                    {
                        // A product of zero clears the field instead of showing "0". This happens
                        // when mortage_list is null and bh stays 0.
                        if (Convert.ToDouble(br) == 0)
                        {
                            RateNumber.Text = "";
                            return;
                        }
                        // Assigning Text runs RateNumber_TextChanged, which caps the value at
                        // 99.99 and cuts it to two decimals.
                        RateNumber.Text = br;
                    }
                }
            }

        }

        //利率
        void RateNumber_TextChanged(object sender, TextChangedEventArgs e)
        {

            // Starts empty so null text yields no parts and skips the second-period check.
            string[] arr = new string[] { };
            // Split gives one part more than the number of periods: "3.5" gives 2 parts and "3.5."
            // gives 3.
            if (e.NewTextValue != null)
            {
                arr = e.NewTextValue.Split('.');
            }
            string old = e.NewTextValue;
            // More than two parts means the text holds a second period. The last character is
            // dropped, so "3.5." becomes "3.5"; assigning Text runs this handler again on the
            // shorter text.
            if (arr.Count() > 2)
            {
                old = e.NewTextValue.Substring(0, e.NewTextValue.Length - 1);
                // The nested call checks the shortened text as well, and this call then carries on
                // below with the same value in old.
                RateNumber.Text = old;
            }

            // A lone "." is let through so a rate can be typed starting with the period. Empty and
            // null text are left as they are. Other text that cannot be converted, such as a lone
            // "-", clears the field.
            double parsedRate;
            // double.TryParse uses the current culture, so what it accepts as a decimal separator
            // follows the device settings, while the split above always uses '.'.
            if (old != "" && old != null && old != "." && !double.TryParse(old, out parsedRate))
            {
                RateNumber.Text = "";
            }
            else if (old != "" && old != null && old != ".")
            {
                // Values above 99.99 are replaced by 99.99 and the alert is shown each time this
                // happens. The return skips the two-decimal cut, which "99.99" does not need.
                if(Convert.ToDouble(old) > 99.99)
                {
                    // Setting "99.99" runs this handler again. That pass finds the value in range
                    // and five characters long with a two-digit integer part, so it keeps "99.99".
                    RateNumber.Text = "99.99";
                    // DisplayAlert returns a Task that is not awaited here, so the handler returns
                    // while the alert is still open. The button reads "确定" (OK) and the message
                    // says the maximum rate is 99.99.
                    DisplayAlert("", "最大利率为99.99", "确定");
                    return;
                }
                // Negative values such as "-2" also reach the else branch and clear the field. A
                // lone "0" is cleared at once, so a rate below one can only be typed starting from
                // ".", as in ".5", which parses to 0.5.
                if (Convert.ToDouble(old) > 0)
                {
                    // Cuts to two decimals without rounding: "12.345" becomes "12.34" and "3.1415"
                    // becomes "3.14". The text must contain a period for IndexOf to give a usable
                    // length.
                    if (old.Length > 4)
                    {
                        string all = old;
                        // ps is the integer part: "0.123" gives "0", so four characters are kept
                        // and the result is "0.12". Text that starts with the period, such as
                        // ".123", gives an empty ps, matches neither branch and is written back
                        // unchanged.
                        string ps = all.Substring(0, all.IndexOf("."));
                        if (ps.Length == 2)
                        {
                            all = all.Substring(0, 5);
                        }
                        if (ps.Length == 1)
                        {
                            all = all.Substring(0, 4);
                        }
                        // When the text is already cut, as with "12.34", writing it back raises no
                        // TextChanged, so the recursion stops here.
                        RateNumber.Text = all;
                    }
                }
                else
                {
                    // A zero value such as "0" or "0.00" empties the field.
                    RateNumber.Text = "";
                }
            }
        }

        /// <summary>
        /// Builds a divider 0.5 high, inset 15 on the left to line up with the row padding. Each
        /// call returns a new view, because a view can sit in only one layout.
        /// </summary>
        public static BoxView CreateLine()
        {
            // Static, so it uses no page state and can be called from SetLayouts as often as
            // needed.
            return new BoxView()
            {
                Margin = new Thickness(15, 0, 0, 0),
                HeightRequest = 0.5,
                BackgroundColor = Color.FromHex("#eeeeee"),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
        }
    }
}
