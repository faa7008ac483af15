/*
 * Builds a mortgage calculator screen in Xamarin.Forms code. InitCtrls creates the labels,
 * entries, pickers and tap targets and binds each to the page model by property name. SetLayouts
 * nests them into rows inside one StackLayout, which is wrapped in a ScrollView. The amount, term,
 * rate type and rate move both ways through bindings, while the calculate label, the two repayment
 * radios and the details link pass their taps to page model commands. Event handlers keep the
 * typed amount and rate to fixed formats, and when the term or the rate type changes they rewrite
 * the rate entry from a base rate and a discount found through the selected rate type's text.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using FenviVex.PageModels.MortgageCalculation;
using FenviVex.Control;
using FenviVex.PageModels;
using FenviVex.Common;

namespace FenviVex.Pages.MortgageCalculation
{
    /// <summary>
    /// Mortgage calculator page built entirely in code. Its controls bind by property name to the
    /// page model in BindingContext. A binding path that matches no property raises no error, so a
    /// rename on either side must be made on both.
    /// </summary>
    public class AccumulationFundLoanPage : BaseContentPage
    {
        #region 属性
        /// <summary>
        /// Backing field for the caption of the loan amount row. Like every control field in this
        /// region, it is null until InitCtrls assigns it, so code that runs before the constructor
        /// calls InitCtrls sees null here.
        /// </summary>
        private Label _TotalPaymentGoods;
        /// <summary>
        /// Each control property here raises PropertyChanged only when a different instance is
        /// assigned. The controls are created once in InitCtrls, and the containers below once in
        /// SetLayouts.
        /// </summary>
        public Label TotalPaymentGoods
        {
            get { return this._TotalPaymentGoods; }
            set
            {
                // object.Equals is true for the same instance and also for two nulls. So storing
                // the control already held, or null over null, returns here and sends no
                // notification.
                if (object.Equals(this._TotalPaymentGoods, value))
                {
                    return;
                }
                this._TotalPaymentGoods = value;
                // The name is passed as a literal string. Renaming the property without editing
                // this text makes listeners receive a name that matches no property, and every
                // setter below follows the same pattern.
                this.OnPropertyChanged("TotalPaymentGoods");
            }
        }
        /// <summary>
        /// Backing field for the loan amount entry, the only control in the first row that takes
        /// input. Its text is the value bound to TotalPaymentGoodsNumberText, and both
        /// TotalPaymentGoodsNumber_TextChanged and TotalPaymentGoodsNumber_Focused rewrite it.
        /// </summary>
        private NoBottomLineEntry _TotalPaymentGoodsNumber;
        public NoBottomLineEntry TotalPaymentGoodsNumber
        {
            get { return this._TotalPaymentGoodsNumber; }
            set
            {
                if (object.Equals(this._TotalPaymentGoodsNumber, value))
                {
                    return;
                }
                this._TotalPaymentGoodsNumber = value;
                this.OnPropertyChanged("TotalPaymentGoodsNumber");
            }
        }


        /// <summary>
        /// Fixed unit label shown to the right of the amount entry. The five-digit cap applied by
        /// TotalPaymentGoodsNumber_TextChanged counts digits in this unit, so the largest amount
        /// that can be typed is 99999 万元.
        /// </summary>
        private Label _TotalPaymentGoodsUnit;
        public Label TotalPaymentGoodsUnit
        {
            get { return this._TotalPaymentGoodsUnit; }
            set
            {
                if (object.Equals(this._TotalPaymentGoodsUnit, value))
                {
                    return;
                }
                this._TotalPaymentGoodsUnit = value;
                this.OnPropertyChanged("TotalPaymentGoodsUnit");
            }
        }
        /// <summary>
        /// Caption of the term row. The chosen term itself is held by PickerYear, whose items the
        /// constructor fills with terms of 1 to 30 years.
        /// </summary>
        private Label _Mortgage;
        public Label Mortgage
        {
            get { return this._Mortgage; }
            set
            {
                if (object.Equals(this._Mortgage, value))
                {
                    return;
                }
                this._Mortgage = value;
                this.OnPropertyChanged("Mortgage");
            }
        }


        /// <summary>
        /// Caption of the rate type row. The choice is held by PickerRate, and its index is copied
        /// into Pr_rate_discount whenever a valid item is selected.
        /// </summary>
        private Label _RateType;
        public Label RateType
        {
            get { return this._RateType; }
            set
            {
                if (object.Equals(this._RateType, value))
                {
                    return;
                }
                this._RateType = value;
                this.OnPropertyChanged("RateType");
            }
        }
        /// <summary>
        /// Caption of the rate row. Its text carries spaces between its two characters, so editing
        /// them changes the caption's width next to the four-character captions of the other input
        /// rows.
        /// </summary>
        private Label _Rate;
        public Label Rate
        {
            get { return this._Rate; }
            set
            {
                if (object.Equals(this._Rate, value))
                {
                    return;
                }
                this._Rate = value;
                this.OnPropertyChanged("Rate");
            }
        }
        /// <summary>
        /// Percent sign shown after the rate entry, so the figures in RateNumber, such as the 99.99
        /// cap, read as percentages.
        /// </summary>
        private Label _RateNumberPercentage;
        public Label RateNumberPercentage
        {
            get { return this._RateNumberPercentage; }
            set
            {
                if (object.Equals(this._RateNumberPercentage, value))
                {
                    return;
                }
                this._RateNumberPercentage = value;
                this.OnPropertyChanged("RateNumberPercentage");
            }
        }
        /// <summary>
        /// Backing field for the rate entry. The user writes to it, and so do
        /// PickerYear_SelectedIndexChanged, PickerRate_SelectedIndexChanged and RateNumber_Focused.
        /// Each write that changes the text runs RateNumber_TextChanged again.
        /// </summary>
        private NoBottomLineEntry _RateNumber;
        public NoBottomLineEntry RateNumber
        {
            get { return this._RateNumber; }
            set
            {
                if (object.Equals(this._RateNumber, value))
                {
                    return;
                }
                this._RateNumber = value;
                this.OnPropertyChanged("RateNumber");
            }
        }


        /// <summary>
        /// A Label styled as the orange calculate button, not a Button. Only its tap recognizer
        /// makes it react, by running CalculateCommand on the page model.
        /// </summary>
        private Label _CalculateBtn;
        public Label CalculateBtn
        {
            get { return this._CalculateBtn; }
            set
            {
                if (object.Equals(this._CalculateBtn, value))
                {
                    return;
                }
                this._CalculateBtn = value;
                this.OnPropertyChanged("CalculateBtn");
            }
        }
        /// <summary>
        /// Fixed orange caption that comes before the two bound rate labels in the note row under
        /// the rate input.
        /// </summary>
        private Label _BenchmarkInterest;
        public Label BenchmarkInterest
        {
            get { return this._BenchmarkInterest; }
            set
            {
                if (object.Equals(this._BenchmarkInterest, value))
                {
                    return;
                }
                this._BenchmarkInterest = value;
                this.OnPropertyChanged("BenchmarkInterest");
            }
        }


        /// <summary>
        /// Has no literal text, so it shows nothing until CommercialInterestText on the page model
        /// supplies some.
        /// </summary>
        private Label _CommercialInterest;
        public Label CommercialInterest
        {
            get { return this._CommercialInterest; }
            set
            {
                if (object.Equals(this._CommercialInterest, value))
                {
                    return;
                }
                this._CommercialInterest = value;
                this.OnPropertyChanged("CommercialInterest");
            }
        }
        /// <summary>
        /// Like CommercialInterest, it takes all of its text from its binding, here to
        /// ProvidentFundInterestText.
        /// </summary>
        private Label _ProvidentFundInterest;
        public Label ProvidentFundInterest
        {
            get { return this._ProvidentFundInterest; }
            set
            {
                if (object.Equals(this._ProvidentFundInterest, value))
                {
                    return;
                }
                this._ProvidentFundInterest = value;
                this.OnPropertyChanged("ProvidentFundInterest");
            }
        }
        /// <summary>
        /// Image that stands in for the equal-principal radio button. Its picture comes from
        /// radioBtnSource, and a tap on it or on EqualPrincipal runs the same command.
        /// </summary>
        private Image _PrincipalRadioBtn;
        public Image PrincipalRadioBtn
        {
            get { return this._PrincipalRadioBtn; }
            set
            {
                if (object.Equals(this._PrincipalRadioBtn, value))
                {
                    return;
                }
                this._PrincipalRadioBtn = value;
                this.OnPropertyChanged("PrincipalRadioBtn");
            }
        }
        /// <summary>
        /// Text beside PrincipalRadioBtn. Its colour is bound, so the page model sets the selected
        /// look together with the image.
        /// </summary>
        private Label _EqualPrincipal;
        public Label EqualPrincipal
        {
            get { return this._EqualPrincipal; }
            set
            {
                if (object.Equals(this._EqualPrincipal, value))
                {
                    return;
                }
                this._EqualPrincipal = value;
                this.OnPropertyChanged("EqualPrincipal");
            }
        }
        /// <summary>
        /// Image that stands in for the equal-instalment radio button, with its picture bound to
        /// radioBtnClickSource.
        /// </summary>
        private Image _InterestRadioBtn;
        public Image InterestRadioBtn
        {
            get { return this._InterestRadioBtn; }
            set
            {
                if (object.Equals(this._InterestRadioBtn, value))
                {
                    return;
                }
                this._InterestRadioBtn = value;
                this.OnPropertyChanged("InterestRadioBtn");
            }
        }
        /// <summary>
        /// Text beside InterestRadioBtn. It starts grey until EqualInterestTextColor is supplied.
        /// </summary>
        private Label _EqualInterest;
        public Label EqualInterest
        {
            get { return this._EqualInterest; }
            set
            {
                if (object.Equals(this._EqualInterest, value))
                {
                    return;
                }
                this._EqualInterest = value;
                this.OnPropertyChanged("EqualInterest");
            }
        }


        /// <summary>
        /// Heading at the left of the first results row, opposite the details link.
        /// </summary>
        private Label _Results;
        public Label Results
        {
            get { return this._Results; }
            set
            {
                if (object.Equals(this._Results, value))
                {
                    return;
                }
                this._Results = value;
                this.OnPropertyChanged("Results");
            }
        }
        /// <summary>
        /// The details link in the results panel. Tapping it runs DetailsCommand on the page model.
        /// </summary>
        private Label _Details;
        public Label Details
        {
            get { return this._Details; }
            set
            {
                if (object.Equals(this._Details, value))
                {
                    return;
                }
                this._Details = value;
                this.OnPropertyChanged("Details");
            }
        }
        /// <summary>
        /// Grey caption for the loan total result. The figure itself is in LoanTotalNumber.
        /// </summary>
        private Label _LoanTotal;
        public Label LoanTotal
        {
            get { return this._LoanTotal; }
            set
            {
                if (object.Equals(this._LoanTotal, value))
                {
                    return;
                }
                this._LoanTotal = value;
                this.OnPropertyChanged("LoanTotal");
            }
        }
        /// <summary>
        /// Unlike the other result figures, it gets no sample text, so it stays blank until
        /// LoanTotalNumberText is supplied.
        /// </summary>
        private Label _LoanTotalNumber;
        public Label LoanTotalNumber
        {
            get { return this._LoanTotalNumber; }
            set
            {
                if (object.Equals(this._LoanTotalNumber, value))
                {
                    return;
                }
                this._LoanTotalNumber = value;
                this.OnPropertyChanged("LoanTotalNumber");
            }
        }
        /// <summary>
        /// Grey caption for the total repayment result.
        /// </summary>
        private Label _ReimbursementTotal;
        public Label ReimbursementTotal
        {
            get { return this._ReimbursementTotal; }
            set
            {
                if (object.Equals(this._ReimbursementTotal, value))
                {
                    return;
                }
                this._ReimbursementTotal = value;
                this.OnPropertyChanged("ReimbursementTotal");
            }
        }
        /// <summary>
        /// Result figure bound to ReimbursementTotalNumberText, with sample text shown until the
        /// binding supplies a value.
        /// </summary>
        private Label _ReimbursementTotalNumber;
        public Label ReimbursementTotalNumber
        {
            get { return this._ReimbursementTotalNumber; }
            set
            {
                if (object.Equals(this._ReimbursementTotalNumber, value))
                {
                    return;
                }
                this._ReimbursementTotalNumber = value;
                this.OnPropertyChanged("ReimbursementTotalNumber");
            }
        }
        /// <summary>
        /// Grey caption for the total interest result.
        /// </summary>
        private Label _InterestTotal;
        public Label InterestTotal
        {
            get { return this._InterestTotal; }
            set
            {
                if (object.Equals(this._InterestTotal, value))
                {
                    return;
                }
                this._InterestTotal = value;
                this.OnPropertyChanged("InterestTotal");
            }
        }
        /// <summary>
        /// Result figure bound to InterestTotalNumberText.
        /// </summary>
        private Label _InterestTotalNumber;
        public Label InterestTotalNumber
        {
            get { return this._InterestTotalNumber; }
            set
            {
                if (object.Equals(this._InterestTotalNumber, value))
                {
                    return;
                }
                this._InterestTotalNumber = value;
                this.OnPropertyChanged("InterestTotalNumber");
            }
        }
        /// <summary>
        /// Grey caption for the number of repayment months.
        /// </summary>
        private Label _ReimbursementMonths;
        public Label ReimbursementMonths
        {
            get { return this._ReimbursementMonths; }
            set
            {
                if (object.Equals(this._ReimbursementMonths, value))
                {
                    return;
                }
                this._ReimbursementMonths = value;
                this.OnPropertyChanged("ReimbursementMonths");
            }
        }
        /// <summary>
        /// Result figure bound to ReimbursementMonthsNumberText. Its sample text matches the 240
        /// instalments listed for a 20-year term.
        /// </summary>
        private Label _ReimbursementMonthsNumber;
        public Label ReimbursementMonthsNumber
        {
            get { return this._ReimbursementMonthsNumber; }
            set
            {
                if (object.Equals(this._ReimbursementMonthsNumber, value))
                {
                    return;
                }
                this._ReimbursementMonthsNumber = value;
                this.OnPropertyChanged("ReimbursementMonthsNumber");
            }
        }
        /// <summary>
        /// Grey caption for the monthly payment result.
        /// </summary>
        private Label _AverageMonthlyReimbursement;
        public Label AverageMonthlyReimbursement
        {
            get { return this._AverageMonthlyReimbursement; }
            set
            {
                if (object.Equals(this._AverageMonthlyReimbursement, value))
                {
                    return;
                }
                this._AverageMonthlyReimbursement = value;
                this.OnPropertyChanged("AverageMonthlyReimbursement");
            }
        }
        /// <summary>
        /// Result figure bound to AverageMonthlyReimbursementNumberText.
        /// </summary>
        private Label _AverageMonthlyReimbursementNumber;
        public Label AverageMonthlyReimbursementNumber
        {
            get { return this._AverageMonthlyReimbursementNumber; }
            set
            {
                if (object.Equals(this._AverageMonthlyReimbursementNumber, value))
                {
                    return;
                }
                this._AverageMonthlyReimbursementNumber = value;
                this.OnPropertyChanged("AverageMonthlyReimbursementNumber");
            }
        }
        /// <summary>
        /// Fixed footnote at the foot of the results panel. Unlike the figures above it, no binding
        /// changes its text.
        /// </summary>
        private Label _Prompt;
        public Label Prompt
        {
            get { return this._Prompt; }
            set
            {
                if (object.Equals(this._Prompt, value))
                {
                    return;
                }
                this._Prompt = value;
                this.OnPropertyChanged("Prompt");
            }
        }
        #endregion


        /// <summary>
        /// This is static, so every instance of this page shares it, and each run of SetLayouts
        /// replaces it.
        /// </summary>
        public static StackLayout WholeLayout { get; set; }

        //贷款总额和金额见StackLayout
        private StackLayout _TotalPaymentGoodsNumberAndUnitLayout;
        /// <summary>
        /// Holds the amount entry and its unit side by side. The entry fills and expands, so it
        /// takes the width between the caption and the unit label.
        /// </summary>
        public StackLayout TotalPaymentGoodsNumberAndUnitLayout
        {
            get { return this._TotalPaymentGoodsNumberAndUnitLayout; }
            set
            {
                if (object.Equals(this._TotalPaymentGoodsNumberAndUnitLayout, value))
                {
                    return;
                }
                this._TotalPaymentGoodsNumberAndUnitLayout = value;
                this.OnPropertyChanged("TotalPaymentGoodsNumberAndUnitLayout");
            }
        }

        //根布局容器
        private StackLayout _FirstRow;
        /// <summary>
        /// First input row, for the loan amount. It is 45 high with 15 of side padding, like every
        /// input row.
        /// </summary>
        public StackLayout FirstRow
        {
            get { return this._FirstRow; }
            set
            {
                if (object.Equals(this._FirstRow, value))
                {
                    return;
                }
                this._FirstRow = value;
                this.OnPropertyChanged("FirstRow");
            }
        }

        //按揭年限和十二个月见StackLayout
        private StackLayout _MortgageNumberAndBtn;
        /// <summary>
        /// Wraps PickerYear so that EndAndExpand pushes the term picker to the right end of its
        /// row.
        /// </summary>
        public StackLayout MortgageNumberAndBtn
        {
            get { return this._MortgageNumberAndBtn; }
            set
            {
                if (object.Equals(this._MortgageNumberAndBtn, value))
                {
                    return;
                }
                this._MortgageNumberAndBtn = value;
                this.OnPropertyChanged("MortgageNumberAndBtn");
            }
        }

        //父布局容器
        private StackLayout _SecondRow;
        /// <summary>
        /// Second input row, for the mortgage term.
        /// </summary>
        public StackLayout SecondRow
        {
            get { return this._SecondRow; }
            set
            {
                if (object.Equals(this._SecondRow, value))
                {
                    return;
                }
                this._SecondRow = value;
                this.OnPropertyChanged("SecondRow");
            }
        }

        //利率类型和按钮见StackLayout
        private StackLayout _RateTypeNumberAndBtn;
        /// <summary>
        /// Wraps PickerRate so it sits at the right end of the rate type row.
        /// </summary>
        public StackLayout RateTypeNumberAndBtn
        {
            get { return this._RateTypeNumberAndBtn; }
            set
            {
                if (object.Equals(this._RateTypeNumberAndBtn, value))
                {
                    return;
                }
                this._RateTypeNumberAndBtn = value;
                this.OnPropertyChanged("RateTypeNumberAndBtn");
            }
        }

        //父布局容器
        private StackLayout _ThirdRow;
        /// <summary>
        /// Third input row, for the rate type.
        /// </summary>
        public StackLayout ThirdRow
        {
            get { return this._ThirdRow; }
            set
            {
                if (object.Equals(this._ThirdRow, value))
                {
                    return;
                }
                this._ThirdRow = value;
                this.OnPropertyChanged("ThirdRow");
            }
        }

        //利率数值和%见StackLayout
        private StackLayout _RateNumberLayout;
        /// <summary>
        /// Holds the rate entry and the percent sign, in the same way as the amount entry and its
        /// unit in the first row.
        /// </summary>
        public StackLayout RateNumberLayout
        {
            get { return this._RateNumberLayout; }
            set
            {
                if (object.Equals(this._RateNumberLayout, value))
                {
                    return;
                }
                this._RateNumberLayout = value;
                this.OnPropertyChanged("RateNumberLayout");
            }
        }

        //父布局容器
        private StackLayout _FourthRow;
        /// <summary>
        /// Fourth input row, for the rate itself.
        /// </summary>
        public StackLayout FourthRow
        {
            get { return this._FourthRow; }
            set
            {
                if (object.Equals(this._FourthRow, value))
                {
                    return;
                }
                this._FourthRow = value;
                this.OnPropertyChanged("FourthRow");
            }
        }

        //等额本金和单选框见StackLayout
        private StackLayout _PrincipalLayout;
        /// <summary>
        /// Pairs the equal-principal image and label so the two stay together inside BtnLayout.
        /// </summary>
        public StackLayout PrincipalLayout
        {
            get { return this._PrincipalLayout; }
            set
            {
                if (object.Equals(this._PrincipalLayout, value))
                {
                    return;
                }
                this._PrincipalLayout = value;
                this.OnPropertyChanged("PrincipalLayout");
            }
        }

        //本金和单选框见StackLayout
        private StackLayout _InterestLayout;
        /// <summary>
        /// Pairs the equal-instalment image and label, the left half of BtnLayout.
        /// </summary>
        public StackLayout InterestLayout
        {
            get { return this._InterestLayout; }
            set
            {
                if (object.Equals(this._InterestLayout, value))
                {
                    return;
                }
                this._InterestLayout = value;
                this.OnPropertyChanged("InterestLayout");
            }
        }

        //按钮容器
        private StackLayout _BenchmarkAndCommercialAndProvidentFund;
        /// <summary>
        /// Note row under the rate input. It holds the fixed caption and the two bound rate labels,
        /// and no separator follows it.
        /// </summary>
        public StackLayout BenchmarkAndCommercialAndProvidentFund
        {
            get { return this._BenchmarkAndCommercialAndProvidentFund; }
            set
            {
                if (object.Equals(this._BenchmarkAndCommercialAndProvidentFund, value))
                {
                    return;
                }
                this._BenchmarkAndCommercialAndProvidentFund = value;
                this.OnPropertyChanged("BenchmarkAndCommercialAndProvidentFund");
            }
        }

        //计算容器
        private StackLayout _CalculateBtnLayout;
        /// <summary>
        /// Centred row that holds the calculate label. Its 21 of top padding sets the gap below the
        /// note row.
        /// </summary>
        public StackLayout CalculateBtnLayout
        {
            get { return this._CalculateBtnLayout; }
            set
            {
                if (object.Equals(this._CalculateBtnLayout, value))
                {
                    return;
                }
                this._CalculateBtnLayout = value;
                this.OnPropertyChanged("CalculateBtnLayout");
            }
        }

        //父布局容器
        private StackLayout _BtnLayout;
        /// <summary>
        /// Row that holds both radio pairs. Each pair centres and expands, so the row's width is
        /// split between them.
        /// </summary>
        public StackLayout BtnLayout
        {
            get { return this._BtnLayout; }
            set
            {
                if (object.Equals(this._BtnLayout, value))
                {
                    return;
                }
                this._BtnLayout = value;
                this.OnPropertyChanged("BtnLayout");
            }
        }


        //计算结果父StackLayout容器
        private StackLayout _CalculationrResults;
        /// <summary>
        /// Results panel. SetLayouts creates it hidden and binds its visibility to the page model.
        /// </summary>
        public StackLayout CalculationrResults
        {
            get { return this._CalculationrResults; }
            set
            {
                if (object.Equals(this._CalculationrResults, value))
                {
                    return;
                }
                this._CalculationrResults = value;
                this.OnPropertyChanged("CalculationrResults");
            }
        }

        //计算结果并且查看详情的StackLayout容器
        private StackLayout _ResultsFirstRow;
        /// <summary>
        /// First results row, with the heading at the left and the details link pushed to the right
        /// by DetailsLayout.
        /// </summary>
        public StackLayout ResultsFirstRow
        {
            get { return this._ResultsFirstRow; }
            set
            {
                if (object.Equals(this._ResultsFirstRow, value))
                {
                    return;
                }
                this._ResultsFirstRow = value;
                this.OnPropertyChanged("ResultsFirstRow");
            }
        }

        //查看详情的StackLayout容器
        private StackLayout _DetailsLayout;
        /// <summary>
        /// Wraps the details link so that EndAndExpand moves it to the right end of the first
        /// results row.
        /// </summary>
        public StackLayout DetailsLayout
        {
            get { return this._DetailsLayout; }
            set
            {
                if (object.Equals(this._DetailsLayout, value))
                {
                    return;
                }
                this._DetailsLayout = value;
                this.OnPropertyChanged("DetailsLayout");
            }
        }


        //计算结果提醒的StackLayout容器
        private StackLayout _PromptLayout;
        /// <summary>
        /// Wraps the footnote so it sits at the right end of the last results row.
        /// </summary>
        public StackLayout PromptLayout
        {
            get { return this._PromptLayout; }
            set
            {
                if (object.Equals(this._PromptLayout, value))
                {
                    return;
                }
                this._PromptLayout = value;
                this.OnPropertyChanged("PromptLayout");
            }
        }

        //贷款总额的StackLayout容器
        private StackLayout _ResultsSecondRow;
        /// <summary>
        /// Results row for the loan total. Its 14 of top padding is one more than the rows that
        /// follow.
        /// </summary>
        public StackLayout ResultsSecondRow
        {
            get { return this._ResultsSecondRow; }
            set
            {
                if (object.Equals(this._ResultsSecondRow, value))
                {
                    return;
                }
                this._ResultsSecondRow = value;
                this.OnPropertyChanged("ResultsSecondRow");
            }
        }

        //还款总额的StackLayout容器
        private StackLayout _ResultsThirdRow;
        /// <summary>
        /// Results row for the total repayment.
        /// </summary>
        public StackLayout ResultsThirdRow
        {
            get { return this._ResultsThirdRow; }
            set
            {
                if (object.Equals(this._ResultsThirdRow, value))
                {
                    return;
                }
                this._ResultsThirdRow = value;
                this.OnPropertyChanged("ResultsThirdRow");
            }
        }


        //利息总额的StackLayout容器
        private StackLayout _ResultsFourthRow;
        /// <summary>
        /// Results row for the total interest.
        /// </summary>
        public StackLayout ResultsFourthRow
        {
            get { return this._ResultsFourthRow; }
            set
            {
                if (object.Equals(this._ResultsFourthRow, value))
                {
                    return;
                }
                this._ResultsFourthRow = value;
                this.OnPropertyChanged("ResultsFourthRow");
            }
        }

        //还款月数的StackLayout容器
        private StackLayout _ResultsFifthRow;
        /// <summary>
        /// Results row for the number of repayment months.
        /// </summary>
        public StackLayout ResultsFifthRow
        {
            get { return this._ResultsFifthRow; }
            set
            {
                if (object.Equals(this._ResultsFifthRow, value))
                {
                    return;
                }
                this._ResultsFifthRow = value;
                this.OnPropertyChanged("ResultsFifthRow");
            }
        }


        //平均月供还款的StackLayout容器
        private StackLayout _ResultsSixthRow;
        /// <summary>
        /// Results row for the monthly payment.
        /// </summary>
        public StackLayout ResultsSixthRow
        {
            get { return this._ResultsSixthRow; }
            set
            {
                if (object.Equals(this._ResultsSixthRow, value))
                {
                    return;
                }
                this._ResultsSixthRow = value;
                this.OnPropertyChanged("ResultsSixthRow");
            }
        }

        //计算结果提醒行的StackLayout容器
        private StackLayout _ResultsSeventhRow;
        /// <summary>
        /// Last results row, holding only the footnote wrapper.
        /// </summary>
        public StackLayout ResultsSeventhRow
        {
            get { return this._ResultsSeventhRow; }
            set
            {
                if (object.Equals(this._ResultsSeventhRow, value))
                {
                    return;
                }
                this._ResultsSeventhRow = value;
                this.OnPropertyChanged("ResultsSeventhRow");
            }
        }




        //根目录视图容器
        private ScrollView _ShowPage;
        /// <summary>
        /// Outermost view, which the constructor sets as Content. The scroll view lets the form and
        /// the results panel scroll when together they are taller than the page.
        /// </summary>
        public ScrollView ShowPage
        {
            get { return this._ShowPage; }
            set
            {
                if (object.Equals(this._ShowPage, value))
                {
                    return;
                }
                this._ShowPage = value;
                this.OnPropertyChanged("ShowPage");
            }
        }

        
        /// <summary>
        /// Backing field for the term picker. InitCtrls creates a CustomPicker, but it is stored
        /// under the Picker type, so only Picker members are used on it here.
        /// </summary>
        private Picker _PickerYear;

        public Picker PickerYear
        {
            get { return this._PickerYear; }
            set
            {
                if (object.Equals(this._PickerYear, value))
                {
                    return;
                }
                this._PickerYear = value;
                this.OnPropertyChanged("PickerYear");
            }
        }

        /// <summary>
        /// Backing field for the rate type picker, also a CustomPicker stored as Picker. Its Items
        /// come through the RateItemSource binding, and the term handler reads them by the index in
        /// Pr_rate_discount.
        /// </summary>
        private Picker _PickerRate;

        public Picker PickerRate
        {
            get { return this._PickerRate; }
            set
            {
                if (object.Equals(this._PickerRate, value))
                {
                    return;
                }
                this._PickerRate = value;
                this.OnPropertyChanged("PickerRate");
            }
        }
        /// <summary>
        /// Index of the selected item in PickerRate, kept so that PickerYear_SelectedIndexChanged
        /// can find the discount of the same rate type. Assigning the current value again raises no
        /// change notification.
        /// </summary>
        private int _Pr_rate_discount;
        /// <summary>
        /// 选择利率以及折扣的值
        /// </summary>
        /// <returns>The pr rate discount.</returns>
        public int Pr_rate_discount 
        {
            get { return _Pr_rate_discount; }

            set
            {
                if (_Pr_rate_discount == value)
                    return;
                this._Pr_rate_discount = value;
                OnPropertyChanged("Pr_rate_discount");
            }

        }

        //视图模型属性
        public AccumulationFundLoanPageModel PageModel
        {
            // The cast runs on every read, so each handler call sees whatever BindingContext is
            // current at that moment, and a context of another type reads as null.
            get
            {
                // Null until the BindingContext is an AccumulationFundLoanPageModel. The term
                // picker handler checks for that before using it.
                return this.BindingContext as AccumulationFundLoanPageModel;
            }
        }
        /// <summary>
        /// Builds the page in code. InitCtrls must run before SetLayouts, which places the controls
        /// InitCtrls creates. Content is set only after SetLayouts has created ShowPage. The year
        /// list is filled after InitCtrls because PickerYear does not exist before that.
        /// </summary>
        public AccumulationFundLoanPage()
        {
            this.Title = "房贷计算";
            // iOS gets zero padding set explicitly, and other platforms keep the default.
            if (Device.RuntimePlatform == "iOS")
            {
                this.Padding = new Thickness(0, 0, 0, 0);
            }
            // The white page background matches the white input rows, so only the 0.5-high grey
            // separators and the #f9f9f9 results rows stand apart from it.
            this.BackgroundColor = Color.White;
            InitCtrls();
            SetLayouts();
            this.Content = this.ShowPage;
            //按揭年限
            string[] item = { "1年 (12期)", "2年 (24期)", "3年 (36期)", "4年 (48期)", "5年 (60期)", "6年 (72期)", "7年 (84期)", "8年 (96期)", "9年 (108期)", "10年 (120期)", "11年 (132期)", "12年 (144期)", "13年 (156期)", "14年 (168期)", "15年 (180期)", "16年 (192期)", "17年 (204期)", "18年 (216期)", "19年 (228期)", "20年 (240期)", "21年 (252期)", "22年 (264期)", "23年 (276期)", "24年 (288期)", "25年 (300期)", "26年 (312期)", "27年 (324期)", "28年 (336期)", "29年 (348期)", "30年 (360期)" };
            // Each year N from 1 to 30 is listed with 12 × N instalments, for example "30年
            // (360期)". PickerYear_SelectedIndexChanged reads back only the number before "年".
            foreach (var str in item)
            {
                // The list index is the year count minus one: index 0 is 1 year and index 29 is 30
                // years.
                this.PickerYear.Items.Add(str);
            }
        }


        /// <summary>
        /// 初始化控件
        /// </summary>
        public void InitCtrls()
        {
            //贷款总额
            TotalPaymentGoods = new Label()
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = "贷款总额",
                FontSize = 14,
                TextColor = Color.FromHex("#333333"),
            };
            //金额
            TotalPaymentGoodsNumber = new NoBottomLineEntry()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Keyboard = Keyboard.Numeric,

                PlaceholderColor = Color.FromHex("#afafaf"),
                TextColor = Color.FromHex("#afafaf"),
                //右对齐
                HorizontalTextAlignment = TextAlignment.End,
                Margin = new Thickness(0, 0, 0, 2),
                FontSize = 14
            };
            // The path must name a string property of the page model. Under the default two-way
            // mode, edits here flow back to it.
            TotalPaymentGoodsNumber.SetBinding(Entry.TextProperty, "TotalPaymentGoodsNumberText");

            // TextChanged fires on any change of Text, including values pushed in through the
            // binding. So a model value such as "123456" is cut just as typed input would be.
            TotalPaymentGoodsNumber.TextChanged += TotalPaymentGoodsNumber_TextChanged;
            // Focus clears the entry every time, so tapping back into a filled amount discards it
            // instead of placing the cursor inside it.
            TotalPaymentGoodsNumber.Focused += TotalPaymentGoodsNumber_Focused;



            //万元
            TotalPaymentGoodsUnit = new Label()
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = "万元",
                FontSize = 14,
                TextColor = Color.FromHex("#333333"),
            };

           
            //按揭期限
            Mortgage = new Label()
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = "按揭年限",
                FontSize = 14,
                TextColor = Color.FromHex("#333333"),
            };



            //期限后的下拉菜单
            PickerYear = new CustomPicker
            {
                FontSize = 14.0,
                TextColor = Color.FromHex("#afafaf"),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                SelectedIndex = 0

            };

            //绑定选择的年限项
            PickerYear.SetBinding(Picker.SelectedItemProperty, "YearSelectedItem");
            //选择的年限项改变，实现时间联动
            PickerYear.SelectedIndexChanged += PickerYear_SelectedIndexChanged;



            //利率类型
            RateType = new Label()
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = "利率类型",
                FontSize = 14,
                TextColor = Color.FromHex("#333333"),
            };

            // The rate-type items come from RateItemSource on the page model, and their text is
            // also the key into PageModel.Diction for the discount.
            PickerRate = new CustomPicker
            {
                FontSize = 14.0,

                TextColor = Color.FromHex("#afafaf"),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                SelectedIndex = 0
            };

            //绑定利率类型项
            PickerRate.SetBinding(Picker.ItemsSourceProperty, "RateItemSource");
            // SelectedItem binds two-way, and the SelectedIndexChanged handler below reads the
            // same selection to compute the rate.
            PickerRate.SetBinding(Picker.SelectedItemProperty, "RateSelectedItem");
            // The handler runs when the user picks an item, when RateSelectedItem pushes a value
            // and when RateNumber_Focused sets SelectedItem, so any of these can overwrite the
            // rate entry.
            PickerRate.SelectedIndexChanged += PickerRate_SelectedIndexChanged;





            //利率
            Rate = new Label()
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = "利         率",
                FontSize = 14,
                TextColor = Color.FromHex("#333333"),
            };

            //利率数值
            RateNumber = new NoBottomLineEntry()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,

                Keyboard = Keyboard.Numeric,
                Margin = new Thickness(0, 0, 0, 2),
                TextColor = Color.FromHex("#afafaf"),
                //右对齐
                HorizontalTextAlignment = TextAlignment.End,
                FontSize = 14
            };
            // Under the default two-way mode, text flows back to RateNumberText, including text
            // the handlers set. So the model sees the trimmed or recomputed rate, not only what
            // was typed.
            RateNumber.SetBinding(Entry.TextProperty, "RateNumberText");


            // Attached after the binding, so later values arriving from RateNumberText are checked
            // by the same rules as typing.
            RateNumber.TextChanged += RateNumber_TextChanged;
            // Focus clears the field and moves the rate type to the custom entry, as
            // RateNumber_Focused describes.
            RateNumber.Focused += RateNumber_Focused;
            //百分号
            RateNumberPercentage = new Label()
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = "%",
                FontSize = 14,
                TextColor = Color.FromHex("#afafaf"),
            };

            //基准利率
            BenchmarkInterest = new Label()
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = "*基准利率：",
                FontSize = 11,
                TextColor = Color.Orange,
            };
            CommercialInterest = new Label()
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,

                FontSize = 11,
                TextColor = Color.Orange,
            };
            // Text comes only from the page model. The label sits between BenchmarkInterest and
            // ProvidentFundInterest in the note row.
            CommercialInterest.SetBinding(Label.TextProperty, "CommercialInterestText");
            ProvidentFundInterest = new Label()
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,

                FontSize = 11,
                TextColor = Color.Orange,
            };
            ProvidentFundInterest.SetBinding(Label.TextProperty, "ProvidentFundInterestText");






            //开始计算按钮
            CalculateBtn = new Label
            {
                HeightRequest = 35,
                WidthRequest = 168,
                BackgroundColor = Color.FromHex("#ffa509"),
                TextColor = Color.White,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                Text = "开始计算",
                FontSize = 14,
            };
            // The button is a Label with a tap recognizer. The Command binding resolves against
            // the page model, which the recognizer inherits through the label's BindingContext.
            var btnClick = new TapGestureRecognizer();
            // The command is bound, not assigned, so it follows whatever CalculateCommand the
            // current page model exposes.
            btnClick.SetBinding(TapGestureRecognizer.CommandProperty, "CalculateCommand");
            CalculateBtn.GestureRecognizers.Add(btnClick);



            //单选框
            PrincipalRadioBtn = new Image()
            {
                HeightRequest = 16,
                WidthRequest = 16,
                VerticalOptions = LayoutOptions.CenterAndExpand,

            };
            PrincipalRadioBtn.SetBinding(Image.SourceProperty, "radioBtnSource");

            // The image and the label beside it bind to the same command, so tapping either one
            // selects equal principal. The equal-instalment pair below works the same way.
            var radioBtn1Click = new TapGestureRecognizer();
            radioBtn1Click.SetBinding(TapGestureRecognizer.CommandProperty, "PrincipalRadioBtnGestureCommand");
            PrincipalRadioBtn.GestureRecognizers.Add(radioBtn1Click);

            // The HeightRequest of 40 with centred text makes the tap area taller than the
            // 14-point text alone.
            EqualPrincipal = new Label
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = "等额本金",
                FontSize = 14,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center,
                HeightRequest = 40
            };
            // No literal colour is set here, so the default text colour shows until
            // EqualPrincipalTextColor arrives, whereas EqualInterest starts grey.
            EqualPrincipal.SetBinding(Label.TextColorProperty, "EqualPrincipalTextColor");


            var EqualPrincipalClick = new TapGestureRecognizer();
            EqualPrincipalClick.SetBinding(TapGestureRecognizer.CommandProperty, "PrincipalRadioBtnGestureCommand");
            EqualPrincipal.GestureRecognizers.Add(EqualPrincipalClick);



            InterestRadioBtn = new Image()
            {
                HeightRequest = 16,
                WidthRequest = 16,
                VerticalOptions = LayoutOptions.CenterAndExpand,

            };
            // Each radio image takes its picture from the page model, so the checked state is
            // decided there and not in this page.
            InterestRadioBtn.SetBinding(Image.SourceProperty, "radioBtnClickSource");


            var radioBtnClick = new TapGestureRecognizer();
            radioBtnClick.SetBinding(TapGestureRecognizer.CommandProperty, "InterestRadioBtnGestureCommand");
            InterestRadioBtn.GestureRecognizers.Add(radioBtnClick);


            EqualInterest = new Label
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = "等额本息",
                FontSize = 14,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center,
                HeightRequest = 40,
                TextColor = Color.FromHex("#afafaf")
            };
            // This binding replaces the literal grey colour once the page model supplies
            // EqualInterestTextColor.
            EqualInterest.SetBinding(Label.TextColorProperty, "EqualInterestTextColor");


            var radioBtnClick2 = new TapGestureRecognizer();
            radioBtnClick2.SetBinding(TapGestureRecognizer.CommandProperty, "InterestRadioBtnGestureCommand");
            EqualInterest.GestureRecognizers.Add(radioBtnClick2);
           



            Results = new Label()
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = "计算结果",
                FontSize = 13,
                TextColor = Color.FromHex("#333333"),
            };

            // Grey bracketed text styled as a link. It reacts only through the recognizer added
            // below.
            Details = new Label()
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = "[查看详情]",
                FontSize = 12,
                TextColor = Color.FromHex("#afafaf"),
            };

            // The link is inside the results panel, so it can be tapped only while
            // IsVisibleCalculationrResults keeps that panel shown.
            var detailClick = new TapGestureRecognizer();
            detailClick.SetBinding(TapGestureRecognizer.CommandProperty, "DetailsCommand");

            Details.GestureRecognizers.Add(detailClick);
           

            //贷款总额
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

            //还款总额 
            ReimbursementTotal = new Label()
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = "还款总额:  ",
                FontSize = 13,
                TextColor = Color.FromHex("#afafaf"),
            };


            //417.76万元
            ReimbursementTotalNumber = new Label()
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = "417.76万元",
                FontSize = 13,
                TextColor = Color.FromHex("#333333"),
            };
            // The literal sample text shows only until the page model supplies
            // ReimbursementTotalNumberText, which then replaces it. The same holds for the result
            // rows below.
            ReimbursementTotalNumber.SetBinding(Label.TextProperty, "ReimbursementTotalNumberText");


            //利息总额
            InterestTotal = new Label()
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = "利息总额:  ",
                FontSize = 13,
                TextColor = Color.FromHex("#afafaf"),
            };

            //117.76万元
            InterestTotalNumber = new Label()
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = "117.76万元",
                FontSize = 13,
                TextColor = Color.FromHex("#333333"),
            };
            InterestTotalNumber.SetBinding(Label.TextProperty, "InterestTotalNumberText");

            //还款月数
            ReimbursementMonths = new Label()
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = "还款月数:  ",
                FontSize = 13,
                TextColor = Color.FromHex("#afafaf"),
            };


            //240个月
            ReimbursementMonthsNumber = new Label()
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = "240个月",
                FontSize = 13,
                TextColor = Color.FromHex("#333333"),
            };
            ReimbursementMonthsNumber.SetBinding(Label.TextProperty, "ReimbursementMonthsNumberText");

            //平均月供还款
            AverageMonthlyReimbursement = new Label()
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = "月供还款:  ",
                FontSize = 13,
                TextColor = Color.FromHex("#afafaf"),
            };

            //19633元
            AverageMonthlyReimbursementNumber = new Label()
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = "19633元",
                FontSize = 13,
                TextColor = Color.FromHex("#333333"),
            };
            AverageMonthlyReimbursementNumber.SetBinding(Label.TextProperty, "AverageMonthlyReimbursementNumberText");

            //计算结果提醒
            Prompt = new Label()
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = "*以上结果仅供参考",
                FontSize = 11,
                TextColor = Color.FromHex("#afafaf"),
            };
            


        }

        /// <summary>
        /// Recomputes the shown rate when the term changes. PageModel.PublicRateChange gives the
        /// base rate for that many years, and it is multiplied by the discount of the rate type
        /// stored in Pr_rate_discount. Example: base 4.9 and discount 1.1 give 5.390000000000001,
        /// shown as "5.39". Nothing changes when the page model is missing, the rate picker has no
        /// items, Diction is empty or the discount text is empty.
        /// </summary>
        void PickerYear_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The guard returns without change when the list is empty or nothing is selected
            // (index -1). This also covers the time before the constructor adds the year items.
            if (PickerYear != null && PickerYear.SelectedIndex > -1 && PickerYear.Items != null && PickerYear.Items.Count > 0)
            {
                // The shown text is read back instead of a stored number, so the year count comes
                // from parsing the item label.
                string str = PickerYear.Items[PickerYear.SelectedIndex];
                // Both factors start at 0, but they are used only after being set, so the rate
                // entry is written only when every lookup below succeeds.
                double baseRate = 0;
                double pr_number = 0;
                if (!string.IsNullOrEmpty(str))
                {
                    // Every item added in the constructor has the year count before "年", so "20年
                    // (240期)" yields 20. An item without "年" would make IndexOf return -1 and
                    // Substring throw.
                    str = str.Substring(0, str.IndexOf("年"));
                    // Example: "7年 (84期)" gives the substring "7" and intnum 7.
                    int intnum = int.Parse(str);
                    if (PageModel != null)
                    {
                        // The base rate depends only on the year count. The rate type enters
                        // afterwards, through the discount.
                        baseRate = PageModel.PublicRateChange(intnum);
                        // The index used is the one stored from the rate picker, not
                        // PickerRate.SelectedIndex. If the rate picker later has no selection, the
                        // previous type is still used, because Pr_rate_discount is not updated for
                        // index -1.
                        if (PickerRate != null && PickerRate.Items != null && PickerRate.Items.Count > 0)
                        {
                            // Pr_rate_discount is the rate picker's last selected index, so the
                            // chosen rate type is reused here. It starts at 0, the first item.
                            string enmu = PickerRate.Items[Pr_rate_discount];
                            // With an empty Diction the method stops here, and RateNumber keeps
                            // its text.
                            if (PageModel.Diction.Count > 0)
                            {
                                // The picker's display text is the key into Diction, so the rate
                                // items and Diction's keys must match exactly.
                                string discount = PageModel.Diction[enmu];
                                if (!string.IsNullOrEmpty(discount))
                                {
                                    // Example: discount "1" with base rate 3.25 gives the product
                                    // 3.25, shown as "3.25".
                                    pr_number = Convert.ToDouble(discount);
                                    // Rounded to two decimals with halves away from zero. This is
                                    // the same two-decimal form the rate entry allows for typed
                                    // input. Setting Text also runs RateNumber_TextChanged on the
                                    // result.
                                    RateNumber.Text = Math.Round(Convert.ToDouble(pr_number * baseRate), 2, MidpointRounding.AwayFromZero).ToString();
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 初始化布局视图
        /// </summary>
        public void SetLayouts()
        {
            //全视图布局
            WholeLayout = new StackLayout()
            {
                Spacing = 0,
                Padding = new Thickness(0, 0, 0, 0),
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill,

            };




            //成为线条
            Label line1 = new Label()
            {
                BackgroundColor = Color.White,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
            };
            Label line2 = new Label()
            {
                BackgroundColor = Color.FromHex("#ffa509"),
                HorizontalOptions = LayoutOptions.FillAndExpand,

                VerticalOptions = LayoutOptions.FillAndExpand,
            };
            Label line3 = new Label()
            {
                BackgroundColor = Color.White,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
            };
            // Three labels share the width, with the orange one between two white ones, forming a
            // strip 3 high with an orange centre.
            StackLayout layoutLine = new StackLayout()
            {
                Padding = new Thickness(0, 0, 0, 0),
                Spacing = 0,
                HeightRequest = 3,
                Orientation = StackOrientation.Horizontal,
                Children = { line1, line2, line3 },
                HorizontalOptions = LayoutOptions.FillAndExpand,
            };


            // Children go in top to bottom in screen order, and each input row is followed by a
            // separator from CreateLine.
            WholeLayout.Children.Add(CreateLine());

            // The separator goes in before the strip, so the page begins with a thin grey line and
            // then the 3-high coloured strip.
            WholeLayout.Children.Add(layoutLine);

            //==【贷款总额】== 小布局

            StackLayout TotalPaymentGoodsNumberAndUnitLayout = new StackLayout()
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal,
                Children = { TotalPaymentGoodsNumber, TotalPaymentGoodsUnit },
            };
            // The local variable of the same name hides the property, so this. is needed to store
            // it.
            this.TotalPaymentGoodsNumberAndUnitLayout = TotalPaymentGoodsNumberAndUnitLayout;


            //根布局容器 children 可以直接赋值
            StackLayout FirstRow = new StackLayout()
            {
                BackgroundColor = Color.White,
                Padding = new Thickness(15, 0, 15, 0),
                HeightRequest = 45,
                Orientation = StackOrientation.Horizontal,
                Children = { TotalPaymentGoods, TotalPaymentGoodsNumberAndUnitLayout }
            };
            // Each container is first built as a local with the property's name and then stored,
            // so each property setter runs once with the finished container.
            this.FirstRow = FirstRow;

            // this.FirstRow and the local are the same instance here, so either name adds the same
            // row.
            WholeLayout.Children.Add(this.FirstRow);
            // A separator follows each of the four input rows. The note row, the button row and
            // the radio row below get none.
            WholeLayout.Children.Add(CreateLine());

            //==【按揭年限】== 小布局

            StackLayout MortgageNumberAndBtn = new StackLayout
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Orientation = StackOrientation.Horizontal,
                Children = { PickerYear }
            };
            this.MortgageNumberAndBtn = MortgageNumberAndBtn;
            //根布局容器 children 可以直接赋值
            StackLayout SecondRow = new StackLayout()
            {
                BackgroundColor = Color.White,
                Padding = new Thickness(15, 0, 15, 0),
                HeightRequest = 45,
                Orientation = StackOrientation.Horizontal,
                Children = { Mortgage, MortgageNumberAndBtn }
            };
            this.SecondRow = SecondRow;

            WholeLayout.Children.Add(this.SecondRow);
            WholeLayout.Children.Add(CreateLine());

            //==【利率类型】== 小布局

            StackLayout RateTypeNumberAndBtn = new StackLayout
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Orientation = StackOrientation.Horizontal,
                Children = { PickerRate }
            };
            this.RateTypeNumberAndBtn = RateTypeNumberAndBtn;

            //根布局容器 children 可以直接赋值
            StackLayout ThirdRow = new StackLayout()
            {
                BackgroundColor = Color.White,
                Padding = new Thickness(15, 0, 15, 0),
                HeightRequest = 45,
                Orientation = StackOrientation.Horizontal,
                Children = { RateType, RateTypeNumberAndBtn }
            };
            this.ThirdRow = ThirdRow;

            WholeLayout.Children.Add(this.ThirdRow);
            WholeLayout.Children.Add(CreateLine());

            //==【利率】== 小布局

            StackLayout RateNumberLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(0, 0, 0, 0),
                Children = { RateNumber, RateNumberPercentage }
            };
            this.RateNumberLayout = RateNumberLayout;





            //根布局容器 children 可以直接赋值
            StackLayout FourthRow = new StackLayout()
            {
                BackgroundColor = Color.White,
                Padding = new Thickness(15, 0, 15, 0),
                HeightRequest = 45,

                Orientation = StackOrientation.Horizontal,
                Children = { Rate, RateNumberLayout }
            };
            this.FourthRow = FourthRow;

            WholeLayout.Children.Add(this.FourthRow);
            WholeLayout.Children.Add(CreateLine());


            // Unlike the input rows it has no HeightRequest, so the note row takes the height of
            // its 11-point labels plus its 11 of top padding.
            StackLayout BenchmarkAndCommercialAndProvidentFund = new StackLayout()
            {
                BackgroundColor = Color.White,
                Padding = new Thickness(15, 11, 15, 0),
                Orientation = StackOrientation.Horizontal,
                Children = { BenchmarkInterest, CommercialInterest, ProvidentFundInterest },
            };
            this.BenchmarkAndCommercialAndProvidentFund = BenchmarkAndCommercialAndProvidentFund;
            // Added straight after the fourth row's separator, so it sits under the rate input.
            WholeLayout.Children.Add(this.BenchmarkAndCommercialAndProvidentFund);




            //按钮容器只能放在这里
            StackLayout CalculateBtnLayout = new StackLayout()
            {
                BackgroundColor = Color.White,
                Padding = new Thickness(15, 21, 15, 0),
                Orientation = StackOrientation.Horizontal,

                HorizontalOptions = LayoutOptions.Center,
                Children = { CalculateBtn }
            };
            this.CalculateBtnLayout = CalculateBtnLayout;

            // Adds the local, which is the same instance just stored in CalculateBtnLayout.
            WholeLayout.Children.Add(CalculateBtnLayout);



            //成为单选框，相当于函数小布局

            StackLayout PrincipalLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Orientation = StackOrientation.Horizontal,
                Children = { PrincipalRadioBtn, EqualPrincipal }
            };
            this.PrincipalLayout = PrincipalLayout;



            StackLayout InterestLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Orientation = StackOrientation.Horizontal,
                Children = { InterestRadioBtn, EqualInterest }
            };
            this.InterestLayout = InterestLayout;


            //根布局容器

            StackLayout BtnLayout = new StackLayout
            {
                BackgroundColor = Color.White,
                Padding = new Thickness(0, 18, 0, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal,
                Children = { InterestLayout, PrincipalLayout }
            };
            // The children order puts equal instalments to the left of equal principal.
            this.BtnLayout = BtnLayout;

            // BtnLayout is the last child before the results panel, so the panel appears directly
            // under the radio choices.
            WholeLayout.Children.Add(BtnLayout);

            //成为计算结果的样子   

            //这里成为最右边文本

            StackLayout DetailsLayout = new StackLayout()
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Orientation = StackOrientation.Horizontal,
                Children = { Details }
            };
            this.DetailsLayout = DetailsLayout;

            //计算结果并且查看详情的StackLayout容器
            StackLayout ResultsFirstRow = new StackLayout()
            {
                BackgroundColor = Color.FromHex("#f9f9f9"),
                Padding = new Thickness(8, 10, 8, 0),
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
                Children = { Results, DetailsLayout }
            };
            // Every results row shares #f9f9f9 and zero spacing, so the panel shows as one grey
            // block inside its white container padded 15 at the sides.
            this.ResultsFirstRow = ResultsFirstRow;




            //贷款总额的StackLayout容器
            StackLayout ResultsSecondRow = new StackLayout()
            {
                BackgroundColor = Color.FromHex("#f9f9f9"),
                Padding = new Thickness(8, 14, 8, 0),
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
                Children = { LoanTotal, LoanTotalNumber }
            };
            // Spacing is 0, so the gaps between result lines come only from this top padding of 14
            // and the 13 of the next four rows.
            this.ResultsSecondRow = ResultsSecondRow;

            //还款总额的StackLayout容器
            StackLayout ResultsThirdRow = new StackLayout()
            {
                BackgroundColor = Color.FromHex("#f9f9f9"),
                Padding = new Thickness(8, 13, 8, 0),
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
                Children = { ReimbursementTotal, ReimbursementTotalNumber }
            };
            this.ResultsThirdRow = ResultsThirdRow;


            //利息总额的StackLayout容器
            StackLayout ResultsFourthRow = new StackLayout()
            {
                BackgroundColor = Color.FromHex("#f9f9f9"),
                Padding = new Thickness(8, 13, 8, 0),
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
                Children = { InterestTotal, InterestTotalNumber }
            };
            this.ResultsFourthRow = ResultsFourthRow;
            //还款月数的StackLayout容器
            StackLayout ResultsFifthRow = new StackLayout()
            {
                BackgroundColor = Color.FromHex("#f9f9f9"),
                Padding = new Thickness(8, 13, 8, 0),
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
                Children = { ReimbursementMonths, ReimbursementMonthsNumber }
            };
            this.ResultsFifthRow = ResultsFifthRow;

            //平均月供还款的StackLayout容器
            StackLayout ResultsSixthRow = new StackLayout()
            {
                BackgroundColor = Color.FromHex("#f9f9f9"),
                Padding = new Thickness(8, 13, 8, 0),
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
                Children = { AverageMonthlyReimbursement, AverageMonthlyReimbursementNumber }
            };
            this.ResultsSixthRow = ResultsSixthRow;

            StackLayout PromptLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Orientation = StackOrientation.Horizontal,
                Children = { Prompt }
            };
            this.PromptLayout = PromptLayout;

            //计算结果提醒行的StackLayout容器
            StackLayout ResultsSeventhRow = new StackLayout()
            {
                BackgroundColor = Color.FromHex("#f9f9f9"),
                Padding = new Thickness(8, 15, 8, 15),
                Orientation = StackOrientation.Horizontal,
                Children = { PromptLayout }
            };
            // Padding of 15 at both top and bottom makes this the only results row with bottom
            // padding, and it closes the grey block.
            this.ResultsSeventhRow = ResultsSeventhRow;



            //计算结果父StackLayout容器
            StackLayout CalculationrResults = new StackLayout()
            {
                BackgroundColor = Color.White,
                IsVisible = false,
                Spacing = 0,
                Padding = new Thickness(15, 25, 15, 0),
                Children = { ResultsFirstRow, ResultsSecondRow, ResultsThirdRow, ResultsFourthRow, ResultsFifthRow, ResultsSixthRow, ResultsSeventhRow }
            };
            this.CalculationrResults = CalculationrResults;

            // The results start hidden, and this binding shows them only when the page model's
            // IsVisibleCalculationrResults is true.
            CalculationrResults.SetBinding(VisualElement.IsVisibleProperty, "IsVisibleCalculationrResults");

            // Last child of WholeLayout, so when it is shown the results appear below the radio
            // row.
            WholeLayout.Children.Add(CalculationrResults);





            //父布局容器
            ScrollView ShowPage = new ScrollView()
            {
                Padding = new Thickness(0, 0, 0, 0),
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill,
                Content = WholeLayout
            };
            // Stored so the constructor can set it as Content.
            this.ShowPage = ShowPage;
        }

        /// <summary>
        /// Every focus discards the current amount and changes the grey placeholder colour to dark
        /// text. Entry.Text binds two-way by default, so the cleared value also reaches
        /// TotalPaymentGoodsNumberText.
        /// </summary>
        void TotalPaymentGoodsNumber_Focused(object sender, FocusEventArgs e)
        {
            // Clearing fires TotalPaymentGoodsNumber_TextChanged with an empty value, which that
            // handler leaves alone.
            TotalPaymentGoodsNumber.Text = "";
            // The colour stays dark after focus, since nothing in this code sets it back to grey.
            TotalPaymentGoodsNumber.TextColor = Color.FromHex("#333333");
        }

        /// <summary>
        /// Focusing the rate clears it and switches the rate type to "自定义". The text is cleared
        /// before the picker changes, so if "自定义" is among the items,
        /// PickerRate_SelectedIndexChanged runs afterwards and has the last word on
        /// RateNumber.Text.
        /// </summary>
        void RateNumber_Focused(object sender, FocusEventArgs e)
        {
            // Clearing first runs RateNumber_TextChanged with an empty value, which changes
            // nothing.
            RateNumber.Text = "";
            RateNumber.TextColor = Color.FromHex("#333333");
            if (PickerRate != null)
            {
                // If 自定义 is already the selected item, SelectedItem does not change and no
                // SelectedIndexChanged fires, so the field stays empty for typing.
                PickerRate.SelectedItem = "自定义";
            }
        }

        /// <summary>
        /// Keeps the loan amount, in 万元, to at most five digits with every dot removed. Setting
        /// Text here raises this handler again, and the second pass sees a dotless string of five
        /// characters or fewer, so it settles. Example: "1.23456" has six digits once the dot is
        /// gone, so it is cut to "1.234", and the next pass turns that into "1234". Null or empty
        /// text is left as it is.
        /// </summary>
        void TotalPaymentGoodsNumber_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Empty or null text, such as that left by a focus clearing the entry, passes through
            // untouched.
            if (e.NewTextValue != "" && e.NewTextValue != null)
            {
                // Dots are stripped before the length check, so a decimal amount such as "12.5"
                // becomes "125".
                string str = e.NewTextValue.Replace(".", "");
                // Example: "12.34" becomes "1234", which has length 4, so it goes to the else
                // branch.
                if (str.Length > 5)
                {
                    // The cut is taken from the original text with its dots, so the five
                    // characters may hold fewer than five digits until the re-raised pass removes
                    // the dots.
                    str = e.NewTextValue;
                    // Example: "123.456" is cut to "123.4". The next pass strips the dot to give
                    // "1234", and the pass after that sets the same "1234" again, which is no
                    // change and ends the chain.
                    str = str.Substring(0, 5);
                    TotalPaymentGoodsNumber.Text = str;
                }
                else
                {
                    // When the text had no dots, this assigns the same string, which is no change
                    // and raises no further event. When dots were removed, the new text raises one
                    // more pass.
                    TotalPaymentGoodsNumber.Text = str;
                }
            }
        }


        /// <summary>
        /// Limits the rate to one dot, a value above zero and at most 99.99, and two decimals. Each
        /// assignment to RateNumber.Text raises this handler again, so every correction is checked
        /// once more. For example "99.999" becomes "99.99", which passes unchanged on the next
        /// call.
        /// </summary>
        void RateNumber_TextChanged(object sender, TextChangedEventArgs e)
        {
            //判断小数点有几个
            string[] split = new string[0];
            // A null text leaves split empty with a count of 0, so the dot check below is skipped.
            if (e.NewTextValue != null)
            {
                // Splitting on '.' returns one more part than there are dots: "5.1" gives 2 parts
                // and "5.1." gives 3.
                split = e.NewTextValue.Split('.');
            }
            string NewTextValue = e.NewTextValue;
            // More than one dot means a second dot was typed. The last character is dropped on the
            // assumption that it was that dot, and the shortened text is checked below in this
            // same call.
            if (split.Count() > 2)
            {
                // Example: "5.1." loses its last character and becomes "5.1". Setting Text runs
                // this handler once more on "5.1" before this call carries on with the same value.
                NewTextValue = e.NewTextValue.Substring(0, (e.NewTextValue.Length - 1));
                RateNumber.Text = NewTextValue;
            }
            // A lone "." is skipped because it cannot be converted to a number yet. Other text that
            // cannot be converted, such as a lone "-", clears the field.
            double parsedRate;
            if (NewTextValue != "" && NewTextValue != null && NewTextValue != "." && !double.TryParse(NewTextValue, out parsedRate))
            {
                RateNumber.Text = "";
            }
            else if (NewTextValue != "" && NewTextValue != null && NewTextValue != ".")
            {
                // Example: "150" is above the cap, so the field becomes "99.99" and an alert is
                // shown. The re-raised pass on "99.99" keeps five characters and changes nothing.
                if (Convert.ToDouble(NewTextValue) > 99.99)
                {
                    RateNumber.Text = "99.99";
                    // DisplayAlert returns a task that is not awaited here, so the handler
                    // finishes before the user closes the alert.
                    DisplayAlert("", "最大利率为99.99", "确定");
                }
                else
                {
                    if (Convert.ToDouble(NewTextValue) > 0)
                    {
                        // Longer values are cut to two decimals according to how many digits come
                        // before the dot: "5.123" becomes "5.12" and "12.345" becomes "12.34".
                        // Text of four characters or fewer, such as "5.12", is left alone.
                        if (NewTextValue.Length > 4)
                        {
                            // Example: "0.001" is above zero and longer than four characters, so
                            // it becomes "0.00". The re-raised pass finds that this converts to 0
                            // and clears the field.
                            string str = NewTextValue;
                            string strfront = str.Substring(0, str.IndexOf("."));
                            // The dot plus two decimals adds 3 characters to the integer part, so
                            // two integer digits keep 2 + 3 = 5 characters and one digit keeps 1 +
                            // 3 = 4.
                            if (strfront.Length == 2)
                            {
                                str = str.Substring(0, 5);
                            }
                            if (strfront.Length == 1)
                            {
                                str = str.Substring(0, 4);
                            }
                            // Assigning an unchanged string raises nothing, while a shortened one
                            // runs this handler again.
                            RateNumber.Text = str;
                        }
                    }
                    else
                    {
                        // Text that converts to zero, such as "0" or "0.0", clears the field.
                        RateNumber.Text = "";
                    }
                }
            }
        }

        //选择利率以及折扣的值
        void PickerRate_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Runs when the rate type changes. It records the index for the term picker, then
            // shows PageModel.pr_number times the discount of this type. SelectedIndex is -1 when
            // nothing is selected, and also when SelectedItem is set to text that is not among the
            // items, so that case does nothing.
            if (PickerRate.SelectedIndex != -1)
            {
                // Stored before any lookup, so the term picker's handler uses this type even when
                // the rest of this method leaves the rate unchanged.
                Pr_rate_discount = PickerRate.SelectedIndex;
                string enmu = PickerRate.Items[PickerRate.SelectedIndex];
                // The same display text that the term handler uses as a key also indexes Diction
                // here.
                string discount = PageModel.Diction[enmu];
                if (!string.IsNullOrEmpty(discount))
                {
                    double pr_number = 0;
                    // pr_number is read only when mortage_list is set, so both must be filled on
                    // the page model before a rate appears.
                    if (PageModel != null && PageModel.mortage_list != null)
                    {
                        pr_number = PageModel.pr_number;
                    }
                    double doublediscount = Convert.ToDouble(discount);
                    string doubletemp = "";
                    // If no base rate is loaded, pr_number stays 0 and doubletemp stays empty, so
                    // the rate text is left as it was.
                    if (pr_number != 0)
                        doubletemp = (pr_number * doublediscount).ToString();
                    // Only products whose string is longer than four characters are rounded. For
                    // example 4.9 × 1.1 prints as "5.390000000000001" and becomes "5.39", while a
                    // short result such as "3.5" is shown as computed. The one-digit and two-digit
                    // branches round the same way, and a product with three integer digits is not
                    // rounded.
                    if (doubletemp.Length > 4)
                    {
                        // The integer part chooses the branch. Example: "12.3456" has "12" and
                        // rounds to "12.35", and "5.0000001" has "5" and rounds to 5, which prints
                        // as "5".
                        string strfront = doubletemp.Substring(0,doubletemp.IndexOf("."));
                        
                        if (strfront.Length == 2)
                        {
                            doubletemp = Math.Round(Convert.ToDouble(doubletemp), 2, MidpointRounding.AwayFromZero).ToString();
                        }
                        if (strfront.Length == 1)
                        {
                            doubletemp = Math.Round(Convert.ToDouble(doubletemp), 2, MidpointRounding.AwayFromZero).ToString();
                        }
                    }
                    if (!string.IsNullOrEmpty(doubletemp))
                    {
                        // A product of zero clears the field instead of showing "0".
                        if (Convert.ToDouble(doubletemp) == 0)
                        {
                            // Clearing runs RateNumber_TextChanged with an empty value, which
                            // leaves the field empty.
                            RateNumber.Text = "";
                        }
                        else
                        {
                            // The new text runs RateNumber_TextChanged, so a product above 99.99
                            // is capped there with the alert, while a result such as "5.39" passes
                            // unchanged.
                            RateNumber.Text = (doubletemp);
                        }
                    }
                }
            }


        }




        /// <summary>
        /// Returns a new separator 0.5 high on every call, because a view can have only one parent.
        /// The left margin of 15 lines it up with the rows' padding of 15.
        /// </summary>
        public static BoxView CreateLine()
        {
            var line = new BoxView
            {
                Margin = new Thickness(15, 0, 0, 0),
                HeightRequest = 0.5,
                BackgroundColor = Color.FromHex("#eeeeee"),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            return line;
        }
    }

}
