/*
 * Builds a mortgage calculator form for two loans, a commercial one and a provident fund one,
 * entirely in code, and ties it to a page model through binding paths, commands and a few direct
 * calls. The constructor runs InitCtrls to create and bind the controls, then SetLayouts to stack
 * them in a ScrollView, then fills both term pickers. Term and rate-type handlers recompute each
 * loan's rate field from a model base rate times a multiplier text from Model.diction. The last
 * rate-type index is carried between them in br_rate_discount and pr_rate_discount. Text and focus
 * handlers rewrite entry text, which then flows back to the model.
 */
using System;
using System.Linq;
using Xamarin.Forms;

using FenviVex.Common;
using FenviVex.Control;

using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using FenviVex.PageModels.MortgageCalculation;

namespace FenviVex.Pages.MortgageCalculation
{
    /// <summary>
    /// Loan calculator page built in code. It holds a commercial loan and a provident fund loan,
    /// each with an amount, a term, a rate type and a rate. The handlers here keep each rate field
    /// in step with its term and rate type and limit what the user can type.
    /// </summary>
    public class LoanPortfolioPage : BaseContentPage
    {
        #region -- Private fields --

        /// <summary>
        /// Backing fields for the public properties below. Several locals in SetLayouts and in the
        /// rate-type handlers reuse these names, such as mortgageNumberAndBtn, calculationrResults
        /// and rateNumber. Those locals shadow the fields, so the fields are read and written only
        /// by their own accessors.
        /// </summary>
        private Label business;
        private NoBottomLineEntry totalPaymentGoodsNumber;
        private Label totalPaymentGoodsUnit;
        private Label mortgage;
        private Picker pickeryear;
        private Label rateType;
        private Picker pickerrate;
        private Label businessInterest;
        private NoBottomLineEntry rateNumber;
        private Label rateNumberPercentage;
        private StackLayout totalPaymentGoodsNumberAndUnitLayout;
        private StackLayout mortgageNumberAndBtn;
        private StackLayout secondRow;
        private StackLayout rateTypeNumberAndBtn;
        private StackLayout thirdRow;
        private StackLayout rateNumberLayout;
        private Label accumulationFund;
        private NoBottomLineEntry accumulationTotalNumber;
        private Label accumulationUnit;
        private Label accumulationMortgage;
        private Picker accumulationPickerYear;
        private Label accumulationRateType;
        private Picker accumulationPickerRate;
        private Label accumulationFundInterest;
        private NoBottomLineEntry accumlationRateNumber;
        private Label accumlationRatePercentage;
        private StackLayout accumulationLayout;
        private StackLayout accumulationSecondRow;
        private StackLayout accumulationYearPickerLayout;
        private StackLayout accumulationThirdRow;
        private StackLayout accumulationRatePickerLayout;
        private StackLayout accumulationRateNumberLayout;
        private Label benchmarkInterest;
        private Label commercialInterest;
        private Label providentFundInterest;
        private StackLayout benchmarkAndCommercialAndProvidentFund;
        private Label calculateBtn;
        private Image principalRadioBtn;
        private Label equalPrincipal;
        private Image interestRadioBtn;
        private Label equalInterest;
        private Label results;
        private Label details;
        private Label loanTotal;
        private Label loanTotalNumber;
        private Label reimbursementTotal;
        private Label reimbursementTotalNumber;
        private Label interestTotal;
        private Label interestTotalNumber;
        private Label reimbursementMonths;
        private Label reimbursementMonthsNumber;
        private Label averageMonthlyReimbursement;
        private Label averageMonthlyReimbursementNumber;
        private Label prompt;
        private StackLayout calculateBtnLayout;
        private StackLayout principalLayout;
        private StackLayout interestLayout;
        private StackLayout btnLayout;
        private StackLayout detailsLayout;
        private StackLayout resultsFirstRow;
        private StackLayout resultsSecondRow;
        private StackLayout resultsThirdRow;
        private StackLayout resultsFourthRow;
        private StackLayout resultsFifthRow;
        private StackLayout resultsSixthRow;
        private StackLayout promptLayout;
        private StackLayout resultsSeventhRow;
        private StackLayout calculationrResults;
        private StackLayout wholeLayout;
        private ScrollView showPage;
        /// <summary>
        /// Unlike the control fields, these two hold state that changes while the page runs. Each
        /// rate-type handler writes its picker's index here, and the matching term handler reads it
        /// back to pick the multiplier.
        /// </summary>
        private int prRateDiscount;
        private int brRateDiscount;

        #endregion

        #region -- Public properties --

        /// <summary>
        /// Every control is kept in a property that raises PropertyChanged only when a different
        /// instance is assigned. In this file each one is assigned once, by InitCtrls or
        /// SetLayouts.
        /// </summary>
        public Label Business
        {
            get => business;
            set
            {
                // object.Equals returns true for the same instance or for two nulls, and otherwise
                // defers to the instance's Equals. Re-assigning the current control, or null over
                // null, therefore raises no PropertyChanged.
                if (object.Equals(business, value))
                {
                    return;
                }
                business = value;
                OnPropertyChanged(nameof(Business));
            }
        }

        public NoBottomLineEntry TotalPaymentGoodsNumber
        {
            get => totalPaymentGoodsNumber;
            set
            {
                if (object.Equals(totalPaymentGoodsNumber, value))
                {
                    return;
                }
                totalPaymentGoodsNumber = value;
                OnPropertyChanged(nameof(TotalPaymentGoodsNumber));
            }
        }
        public Label TotalPaymentGoodsUnit
        {
            get => totalPaymentGoodsUnit;
            set
            {
                if (object.Equals(totalPaymentGoodsUnit, value))
                {
                    return;
                }
                totalPaymentGoodsUnit = value;
                OnPropertyChanged(nameof(TotalPaymentGoodsUnit));
            }
        }
        public Label Mortgage
        {
            get => mortgage;
            set
            {
                if (object.Equals(mortgage, value))
                {
                    return;
                }
                mortgage = value;
                OnPropertyChanged(nameof(Mortgage));
            }
        }
        /// <summary>
        /// The event raised here carries the lower-case name pickerYear, the same name the handlers
        /// use. The getter returns the CustomPicker created in InitCtrls, typed as Picker, so only
        /// Picker members are reachable through it.
        /// </summary>
        public Picker pickerYear
        {
            get => pickeryear;
            set
            {
                if (object.Equals(pickeryear, value))
                {
                    return;
                }
                pickeryear = value;
                OnPropertyChanged(nameof(pickerYear));
            }
        }
        public Label RateType
        {
            get => rateType;
            set
            {
                if (object.Equals(rateType, value))
                {
                    return;
                }
                rateType = value;
                OnPropertyChanged(nameof(RateType));
            }
        }
        /// <summary>
        /// Like pickerYear, this is typed as Picker. The handlers use only Items, SelectedIndex and
        /// SelectedItem on it.
        /// </summary>
        public Picker pickerRate
        {
            get => pickerrate;
            set
            {
                if (object.Equals(pickerrate, value))
                {
                    return;
                }
                pickerrate = value;
                OnPropertyChanged(nameof(pickerRate));
            }
        }

        public Label BusinessInterest
        {
            get => businessInterest;
            set
            {
                if (object.Equals(businessInterest, value))
                {
                    return;
                }
                businessInterest = value;
                OnPropertyChanged(nameof(BusinessInterest));
            }
        }
        public NoBottomLineEntry RateNumber
        {
            get => rateNumber;
            set
            {
                if (object.Equals(rateNumber, value))
                {
                    return;
                }
                rateNumber = value;
                OnPropertyChanged(nameof(RateNumber));
            }
        }
        public Label RateNumberPercentage
        {
            get => rateNumberPercentage;
            set
            {
                if (object.Equals(rateNumberPercentage, value))
                {
                    return;
                }
                rateNumberPercentage = value;
                OnPropertyChanged(nameof(RateNumberPercentage));
            }
        }
        public StackLayout TotalPaymentGoodsNumberAndUnitLayout
        {
            get => totalPaymentGoodsNumberAndUnitLayout;
            set
            {
                if (object.Equals(totalPaymentGoodsNumberAndUnitLayout, value))
                {
                    return;
                }
                totalPaymentGoodsNumberAndUnitLayout = value;
                OnPropertyChanged(nameof(TotalPaymentGoodsNumberAndUnitLayout));
            }
        }

        public StackLayout MortgageNumberAndBtn
        {
            get => mortgageNumberAndBtn;
            set
            {
                if (object.Equals(mortgageNumberAndBtn, value))
                {
                    return;
                }
                mortgageNumberAndBtn = value;
                OnPropertyChanged(nameof(MortgageNumberAndBtn));
            }
        }
        public StackLayout SecondRow
        {
            get => secondRow;
            set
            {
                if (object.Equals(secondRow, value))
                {
                    return;
                }
                secondRow = value;
                OnPropertyChanged(nameof(SecondRow));
            }
        }
        public StackLayout RateTypeNumberAndBtn
        {
            get => rateTypeNumberAndBtn;
            set
            {
                if (object.Equals(rateTypeNumberAndBtn, value))
                {
                    return;
                }
                rateTypeNumberAndBtn = value;
                OnPropertyChanged(nameof(RateTypeNumberAndBtn));
            }
        }
        public StackLayout ThirdRow
        {
            get => thirdRow;
            set
            {
                if (object.Equals(thirdRow, value))
                {
                    return;
                }
                thirdRow = value;
                OnPropertyChanged(nameof(ThirdRow));
            }
        }
        public StackLayout RateNumberLayout
        {
            get => rateNumberLayout;
            set
            {
                if (object.Equals(rateNumberLayout, value))
                {
                    return;
                }
                rateNumberLayout = value;
                OnPropertyChanged(nameof(RateNumberLayout));
            }
        }


        /// <summary>
        /// From here the properties hold the provident fund controls. They mirror the commercial
        /// set: an amount entry with its 万元 unit, a term picker, a rate-type picker, and a rate
        /// entry with its percent label.
        /// </summary>
        public Label AccumulationFund
        {
            get => accumulationFund;
            set
            {
                if (object.Equals(accumulationFund, value))
                {
                    return;
                }
                accumulationFund = value;
                OnPropertyChanged(nameof(AccumulationFund));
            }
        }
        public NoBottomLineEntry AccumulationTotalNumber
        {
            get => accumulationTotalNumber;
            set
            {
                if (object.Equals(accumulationTotalNumber, value))
                {
                    return;
                }
                accumulationTotalNumber = value;
                OnPropertyChanged(nameof(AccumulationTotalNumber));
            }
        }
        public Label AccumulationUnit
        {
            get => accumulationUnit;
            set
            {
                if (object.Equals(accumulationUnit, value))
                {
                    return;
                }
                accumulationUnit = value;
                OnPropertyChanged(nameof(AccumulationUnit));
            }
        }
        public Label AccumulationMortgage
        {
            get => accumulationMortgage;
            set
            {
                if (object.Equals(accumulationMortgage, value))
                {
                    return;
                }
                accumulationMortgage = value;
                OnPropertyChanged(nameof(AccumulationMortgage));
            }
        }
        public Picker AccumulationPickerYear
        {
            get => accumulationPickerYear;
            set
            {
                if (object.Equals(accumulationPickerYear, value))
                {
                    return;
                }
                accumulationPickerYear = value;
                OnPropertyChanged(nameof(AccumulationPickerYear));
            }
        }
        public Label AccumulationRateType
        {
            get => accumulationRateType;
            set
            {
                if (object.Equals(accumulationRateType, value))
                {
                    return;
                }
                accumulationRateType = value;
                OnPropertyChanged(nameof(AccumulationRateType));
            }
        }
        public Picker AccumulationPickerRate
        {
            get => accumulationPickerRate;
            set
            {
                if (object.Equals(accumulationPickerRate, value))
                {
                    return;
                }
                accumulationPickerRate = value;
                OnPropertyChanged(nameof(AccumulationPickerRate));
            }
        }
        public Label AccumulationFundInterest
        {
            get => accumulationFundInterest;
            set
            {
                if (object.Equals(accumulationFundInterest, value))
                {
                    return;
                }
                accumulationFundInterest = value;
                OnPropertyChanged(nameof(AccumulationFundInterest));
            }
        }
        public NoBottomLineEntry AccumlationRateNumber
        {
            get => accumlationRateNumber;
            set
            {
                if (object.Equals(accumlationRateNumber, value))
                {
                    return;
                }
                accumlationRateNumber = value;
                OnPropertyChanged(nameof(AccumlationRateNumber));
            }
        }
        public Label AccumlationRatePercentage
        {
            get => accumlationRatePercentage;
            set
            {
                if (object.Equals(accumlationRatePercentage, value))
                {
                    return;
                }
                accumlationRatePercentage = value;
                OnPropertyChanged(nameof(AccumlationRatePercentage));
            }
        }
        public StackLayout AccumulationLayout
        {
            get => accumulationLayout;
            set
            {
                if (object.Equals(accumulationLayout, value))
                {
                    return;
                }
                accumulationLayout = value;
                OnPropertyChanged(nameof(AccumulationLayout));
            }
        }
        public StackLayout AccumulationSecondRow
        {
            get => accumulationSecondRow;
            set
            {
                if (object.Equals(accumulationSecondRow, value))
                {
                    return;
                }
                accumulationSecondRow = value;
                OnPropertyChanged(nameof(AccumulationSecondRow));
            }
        }
        public StackLayout AccumulationYearPickerLayout
        {
            get => accumulationYearPickerLayout;
            set
            {
                if (object.Equals(accumulationYearPickerLayout, value))
                {
                    return;
                }
                accumulationYearPickerLayout = value;
                OnPropertyChanged(nameof(AccumulationYearPickerLayout));
            }
        }
        public StackLayout AccumulationThirdRow
        {
            get => accumulationThirdRow;
            set
            {
                if (object.Equals(accumulationThirdRow, value))
                {
                    return;
                }
                accumulationThirdRow = value;
                OnPropertyChanged(nameof(AccumulationThirdRow));
            }
        }
        public StackLayout AccumulationRatePickerLayout
        {
            get => accumulationRatePickerLayout;
            set
            {
                if (object.Equals(accumulationRatePickerLayout, value))
                {
                    return;
                }
                accumulationRatePickerLayout = value;
                OnPropertyChanged(nameof(AccumulationRatePickerLayout));
            }
        }
        public StackLayout AccumulationRateNumberLayout
        {
            get => accumulationRateNumberLayout;
            set 
            {
                if (object.Equals(accumulationRateNumberLayout, value))
                {
                    return;
                }
                accumulationRateNumberLayout = value;
                OnPropertyChanged(nameof(AccumulationRateNumberLayout));
            }
        }

        /// <summary>
        /// Labels for the orange base-rate note under the two loan sections. Only the two value
        /// labels are bound. The first one has fixed text.
        /// </summary>
        public Label BenchmarkInterest
        {
            get => benchmarkInterest;
            set 
            {
                if (object.Equals(benchmarkInterest, value))
                {
                    return;
                }
                benchmarkInterest = value;
                OnPropertyChanged(nameof(BenchmarkInterest));
            }
        }

        public Label CommercialInterest
        {
            get => commercialInterest;
            set 
            {
                if (object.Equals(commercialInterest, value))
                {
                    return;
                }
                commercialInterest = value;
                OnPropertyChanged(nameof(CommercialInterest));
            }
        }

        public Label ProvidentFundInterest
        {
            get => providentFundInterest;
            set
            {
                if (object.Equals(providentFundInterest, value))
                {
                    return;
                }
                providentFundInterest = value;
                OnPropertyChanged(nameof(ProvidentFundInterest));
            }
        }
        public StackLayout BenchmarkAndCommercialAndProvidentFund
        {
            get => benchmarkAndCommercialAndProvidentFund;
            set
            {
                if (object.Equals(benchmarkAndCommercialAndProvidentFund, value))
                {
                    return;
                }
                benchmarkAndCommercialAndProvidentFund = value;
                OnPropertyChanged(nameof(BenchmarkAndCommercialAndProvidentFund));
            }
        }

        /// <summary>
        /// Typed as Label, so there is no Clicked event to raise from code. The calculation is
        /// reachable only through the tap recognizer, which runs the model's CalculateCommand.
        /// </summary>
        public Label CalculateBtn
        {
            get => calculateBtn;
            set
            {
                if (object.Equals(calculateBtn, value))
                {
                    return;
                }
                calculateBtn = value;
                OnPropertyChanged(nameof(CalculateBtn));
            }
        }
        
        /// <summary>
        /// The two radio controls are plain Images whose source comes from the model. Being images,
        /// they hold no checked state of their own.
        /// </summary>
        public Image PrincipalRadioBtn
        {
            get => principalRadioBtn;
            set 
            {
                if (object.Equals(principalRadioBtn, value))
                {
                    return;
                }
                principalRadioBtn = value;
                OnPropertyChanged(nameof(PrincipalRadioBtn));
            }
        }
        public Label EqualPrincipal 
        {
            get => equalPrincipal;
            set { 
                if (object.Equals(equalPrincipal, value)) 
                { 
                    return; 
                } 
                equalPrincipal = value; 
                OnPropertyChanged(nameof(EqualPrincipal));
            } 
        }

        public Image InterestRadioBtn
        {
            get => interestRadioBtn;
            set
            {
                if (object.Equals(interestRadioBtn, value))
                {
                    return;
                }
                interestRadioBtn = value;
                OnPropertyChanged(nameof(InterestRadioBtn));
            }
        }
        public Label EqualInterest 
        {
            get => equalInterest;
            set { 
                if (object.Equals(equalInterest, value)) 
                { 
                    return; 
                } 
                equalInterest = value; 
                OnPropertyChanged(nameof(EqualInterest));
            } 
        }
        /// <summary>
        /// Results through Prompt make up the results panel. The caption labels have fixed text,
        /// and each matching Number label takes its text from the model.
        /// </summary>
        public Label Results
        {
            get => results;
            set
            {
                if (object.Equals(results, value))
                {
                    return;
                }
                results = value;
                OnPropertyChanged(nameof(Results));
            }
        }
        public Label Details
        {
            get => details;
            set
            {
                if (object.Equals(details, value))
                {
                    return;
                }
                details = value;
                OnPropertyChanged(nameof(Details));
            }
        }
        public Label LoanTotal
        {
            get => loanTotal;
            set
            {
                if (object.Equals(loanTotal, value))
                {
                    return;
                }
                loanTotal = value;
                OnPropertyChanged(nameof(LoanTotal));
            }
        }
        public Label LoanTotalNumber
        {
            get => loanTotalNumber;
            set
            {
                if (object.Equals(loanTotalNumber, value))
                {
                    return;
                }
                loanTotalNumber = value;
                OnPropertyChanged(nameof(LoanTotalNumber));
            }
        }
        public Label ReimbursementTotal
        {
            get => reimbursementTotal;
            set
            {
                if (object.Equals(reimbursementTotal, value))
                {
                    return;
                }
                reimbursementTotal = value;
                OnPropertyChanged(nameof(ReimbursementTotal));
            }
        }
        public Label ReimbursementTotalNumber
        {
            get => reimbursementTotalNumber;
            set
            {
                if (object.Equals(reimbursementTotalNumber, value))
                {
                    return;
                }
                reimbursementTotalNumber = value;
                OnPropertyChanged(nameof(ReimbursementTotalNumber));
            }
        }
        public Label InterestTotal
        {
            get => interestTotal;
            set
            {
                if (object.Equals(interestTotal, value))
                {
                    return;
                }
                interestTotal = value;
                OnPropertyChanged(nameof(InterestTotal));
            }
        }
        public Label InterestTotalNumber
        {
            get => interestTotalNumber;
            set
            {
                if (object.Equals(interestTotalNumber, value))
                {
                    return;
                }
                interestTotalNumber = value;
                OnPropertyChanged(nameof(InterestTotalNumber));
            }
        }
        public Label ReimbursementMonths
        {
            get => reimbursementMonths;
            set
            {
                if (object.Equals(reimbursementMonths, value))
                {
                    return;
                }
                reimbursementMonths = value;
                OnPropertyChanged(nameof(ReimbursementMonths));
            }
        }
        public Label ReimbursementMonthsNumber
        {
            get => reimbursementMonthsNumber;
            set
            {
                if (object.Equals(reimbursementMonthsNumber, value))
                {
                    return;
                }
                reimbursementMonthsNumber = value;
                OnPropertyChanged(nameof(ReimbursementMonthsNumber));
            }
        }
        public Label AverageMonthlyReimbursement
        {
            get => averageMonthlyReimbursement;
            set
            {
                if (object.Equals(averageMonthlyReimbursement, value))
                {
                    return;
                }
                averageMonthlyReimbursement = value;
                OnPropertyChanged(nameof(AverageMonthlyReimbursement));
            }
        }
        public Label AverageMonthlyReimbursementNumber
        {
            get => averageMonthlyReimbursementNumber;
            set
            {
                if (object.Equals(averageMonthlyReimbursementNumber, value))
                {
                    return;
                }
                averageMonthlyReimbursementNumber = value;
                OnPropertyChanged(nameof(AverageMonthlyReimbursementNumber));
            }
        }
        public Label Prompt
        {
            get => prompt;
            set
            {
                if (object.Equals(prompt, value))
                {
                    return;
                }
                prompt = value;
                OnPropertyChanged(nameof(Prompt));
            }
        }

        /// <summary>
        /// The StackLayout properties from here to CalculationrResults hold row containers built in
        /// SetLayouts. Each is also a child of WholeLayout or of another row, so replacing a
        /// property does not remove the old row from the page.
        /// </summary>
        public StackLayout CalculateBtnLayout
        {
            get => calculateBtnLayout;
            set
            {
                if (object.Equals(calculateBtnLayout, value))
                {
                    return;
                }
                calculateBtnLayout = value;
                OnPropertyChanged(nameof(CalculateBtnLayout));
            }
        }
        public StackLayout PrincipalLayout
        {
            get => principalLayout;
            set
            {
                if (object.Equals(principalLayout, value))
                {
                    return;
                }
                principalLayout = value;
                OnPropertyChanged(nameof(PrincipalLayout));
            }
        }

        public StackLayout InterestLayout
        {
            get => interestLayout;
            set
            {
                if (object.Equals(interestLayout, value))
                {
                    return;
                }
                interestLayout = value;
                OnPropertyChanged(nameof(InterestLayout));
            }
        }
        public StackLayout BtnLayout
        {
            get => btnLayout;
            set
            {
                if (object.Equals(btnLayout, value))
                {
                    return;
                }
                btnLayout = value;
                OnPropertyChanged(nameof(BtnLayout));
            }
        }
        public StackLayout DetailsLayout
        {
            get => detailsLayout;
            set
            {
                if (object.Equals(detailsLayout, value))
                {
                    return;
                }
                detailsLayout = value;
                OnPropertyChanged(nameof(DetailsLayout));
            }
        }
        public StackLayout ResultsFirstRow
        {
            get => resultsFirstRow;
            set
            {
                if (object.Equals(resultsFirstRow, value))
                {
                    return;
                }
                resultsFirstRow = value;
                OnPropertyChanged(nameof(ResultsFirstRow));
            }
        }
        public StackLayout ResultsSecondRow
        {
            get => resultsSecondRow;
            set
            {
                if (object.Equals(resultsSecondRow, value))
                {
                    return;
                }
                resultsSecondRow = value;
                OnPropertyChanged(nameof(ResultsSecondRow));
            }
        }
        public StackLayout ResultsThirdRow
        {
            get => resultsThirdRow;
            set
            {
                if (object.Equals(resultsThirdRow, value))
                {
                    return;
                }
                resultsThirdRow = value;
                OnPropertyChanged(nameof(ResultsThirdRow));
            }
        }
        public StackLayout ResultsFourthRow
        {
            get => resultsFourthRow;
            set
            {
                if (object.Equals(resultsFourthRow, value))
                {
                    return;
                }
                resultsFourthRow = value;
                OnPropertyChanged(nameof(ResultsFourthRow));
            }
        }
        public StackLayout ResultsFifthRow
        {
            get => resultsFifthRow;
            set
            {
                if (object.Equals(resultsFifthRow, value))
                {
                    return;
                }
                resultsFifthRow = value;
                OnPropertyChanged(nameof(ResultsFifthRow));
            }
        }
        public StackLayout ResultsSixthRow
        {
            get => resultsSixthRow;
            set
            {
                if (object.Equals(resultsSixthRow, value))
                {
                    return;
                }
                resultsSixthRow = value;
                OnPropertyChanged(nameof(ResultsSixthRow));
            }
        }
        public StackLayout PromptLayout
        {
            get => promptLayout;
            set
            {
                if (object.Equals(promptLayout, value))
                {
                    return;
                }
                promptLayout = value;
                OnPropertyChanged(nameof(PromptLayout));
            }
        }
        public StackLayout ResultsSeventhRow
        {
            get => resultsSeventhRow;
            set
            {
                if (object.Equals(resultsSeventhRow, value))
                {
                    return;
                }
                resultsSeventhRow = value;
                OnPropertyChanged(nameof(ResultsSeventhRow));
            }
        }
        public StackLayout CalculationrResults
        {
            get => calculationrResults;
            set
            {
                if (object.Equals(calculationrResults, value))
                {
                    return;
                }
                calculationrResults = value;
                OnPropertyChanged(nameof(CalculationrResults));
            }
        }
        /// <summary>
        /// The root stack of the form. SetLayouts appends every row and divider here in display
        /// order, and the stack then becomes the ScrollView's content.
        /// </summary>
        public StackLayout WholeLayout
        {
            get => wholeLayout;
            set
            {
                if (object.Equals(wholeLayout, value))
                {
                    return;
                }
                wholeLayout = value;
                OnPropertyChanged(nameof(WholeLayout));
            }
        }
        /// <summary>
        /// The ScrollView that the constructor assigns to Content. It wraps WholeLayout and nothing
        /// else.
        /// </summary>
        public ScrollView ShowPage
        {
            get => showPage;
            set
            {
                if (object.Equals(showPage, value))
                {
                    return;
                }
                showPage = value;
                OnPropertyChanged(nameof(ShowPage));
            }
        }

        /// <summary>
        /// Index of the rate type last chosen for the provident fund loan. The term handler reads
        /// the multiplier of this item, and the value starts at 0, the first rate type.
        /// </summary>
        public int pr_rate_discount
        {
            get => prRateDiscount;
            set
            {
                // An equal value is ignored and raises no PropertyChanged. The rate handlers still
                // run on a repeated pick, because they listen to the picker, not to this property.
                if (prRateDiscount == value)
                {
                    return;
                }
                prRateDiscount = value;
                OnPropertyChanged(nameof(pr_rate_discount));
            }
        }
        /// <summary>
        /// Index of the rate type last chosen for the commercial loan, used the same way by
        /// PickerYear_SelectedIndexChanged.
        /// </summary>
        public int br_rate_discount
        {
            get => brRateDiscount;
            set
            {
                if (brRateDiscount == value)
                {
                    return;
                }
                brRateDiscount = value;
                OnPropertyChanged(nameof(br_rate_discount));
            }
        }
        /// <summary>
        /// Null until a LoanPortfolioPageModel is the BindingContext, and null whenever another
        /// type is set.
        /// </summary>
        public LoanPortfolioPageModel Model => BindingContext as LoanPortfolioPageModel;
        #endregion

        /// <summary>
        /// Order matters. InitCtrls creates the controls, SetLayouts places them and creates
        /// ShowPage, and only then can ShowPage become Content. The term items are added last, once
        /// both year pickers exist.
        /// </summary>
        public LoanPortfolioPage()
        {
            Title = "房贷计算";
            // Only iOS gets an explicit zero padding. Other platforms keep whatever padding
            // BaseContentPage gives.
            if(Device.RuntimePlatform == "iOS")
            {
                this.Padding = new Thickness(0, 0, 0, 0);
            }
            // White page background. The rows that set a background also use white, while the
            // results rows use a light grey.
            this.BackgroundColor = Color.White;
            
            this.InitCtrls();
            this.SetLayouts();
            this.Content = this.ShowPage;
            // Terms run from 1 to 30 years, each shown with its number of monthly instalments,
            // which is years × 12: "20年" is "240期". The year handlers parse the number before "年",
            // so new entries must keep that form.
            string[] yearItemsStr = { "1年 (12期)", "2年 (24期)", "3年 (36期)", "4年 (48期)", "5年 (60期)", "6年 (72期)"
                                         , "7年 (84期)" , "8年 (96期)" ,"9年 (108期)","10年 (120期)","11年 (132期)","12年 (144期)"
                                         , "13年 (156期)" , "14年 (168期)" ,"15年 (180期)","16年 (192期)","17年 (204期)","18年 (216期)"
                                         , "19年 (228期)" , "20年 (240期)" ,"21年 (252期)","22年 (264期)","23年 (276期)","24年 (288期)"
                                         , "25年 (300期)" , "26年 (312期)" ,"27年 (324期)","28年 (336期)","29年 (348期)","30年 (360期)"};
            foreach (string items in yearItemsStr)
            {
                // Items.Add writes straight into the picker's own list. The year pickers have no
                // ItemsSource binding, unlike the rate pickers, so this loop is their only source
                // of terms.
                pickerYear.Items.Add(items);
            }
            // Both loans get the same term list, so an index means the same term in either picker.
            foreach (string items in yearItemsStr)
            {
                AccumulationPickerYear.Items.Add(items);
            }
            
        }


        /// <summary>
        /// Creates every control and wires it to the page model by binding path. The paths are
        /// property names on the BindingContext, resolved at run time, so a misspelt path gives no
        /// compile error.
        /// </summary>
        public void InitCtrls()
        {
            // The row captions share font size 14 and the dark grey #333333. The value entries
            // start in the light grey #afafaf, and their focus handlers switch them to the dark
            // grey.
            Business = new Label
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Text = "商业贷款总额",
                FontSize = 14,
                TextColor = Color.FromHex("#333333"),
            };


            //用于接受数据
            TotalPaymentGoodsNumber = new NoBottomLineEntry
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Keyboard = Keyboard.Numeric,
                PlaceholderColor = Color.FromHex("#afafaf"),
                TextColor = Color.FromHex("#afafaf"),
                HorizontalTextAlignment = TextAlignment.End,
                Margin = new Thickness(0, 0, 0, 2),
                FontSize = 14,


            };
            // Entry.Text binds two-way by default, so the rewrites made by the TextChanged and
            // Focused handlers flow back to the model's TotalPaymentGoodsNumberText.
            TotalPaymentGoodsNumber.SetBinding(Entry.TextProperty, "TotalPaymentGoodsNumberText");
            // The handler runs on every change of Text. Amounts pushed in from the model through
            // the binding are therefore filtered the same way as typed ones.
            TotalPaymentGoodsNumber.TextChanged += TotalPaymentGoodsNumber_TextChanged;
            // The focus handler empties the entry, and through the binding the empty text also
            // reaches TotalPaymentGoodsNumberText in the model.
            TotalPaymentGoodsNumber.Focused += TotalPaymentGoodsNumber_Focused;

            //万元
            TotalPaymentGoodsUnit = new Label
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = "万元",
                FontSize = 14,
                TextColor = Color.FromHex("#333333"),

            };

            Mortgage = new Label
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = "按揭年限",
                FontSize = 14,
                TextColor = Color.FromHex("#333333"),

            };
            // SelectedIndex is set while the picker has no items. The terms are added afterwards
            // in the constructor.
            pickerYear = new CustomPicker
            {
                FontSize = 14,
                TextColor = Color.FromHex("#afafaf"),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                SelectedIndex = 0,
            };
            // The model receives the selected term as the item string, such as "1年 (12期)", not as
            // a number.
            pickerYear.SetBinding(Picker.SelectedItemProperty, "YearSelectedItem");
            // The handler is attached after the binding is set. From then on any index change,
            // whether made by the user or by the model changing YearSelectedItem, recomputes
            // RateNumber.
            pickerYear.SelectedIndexChanged += PickerYear_SelectedIndexChanged;

            RateType = new Label
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = "利率类型",
                FontSize = 14,
                TextColor = Color.FromHex("#333333"),
            };
            pickerRate = new CustomPicker
            {
                FontSize = 14,
                TextColor = Color.FromHex("#afafaf"),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                SelectedIndex = 0,

            };
            // Both rate pickers bind to the same RateItemSource. br_rate_discount and
            // pr_rate_discount therefore index the same list, and Model.diction needs one
            // multiplier per item.
            pickerRate.SetBinding(Picker.ItemsSourceProperty, "RateItemSource");
            // With ItemsSource bound, Items holds the display text of each RateItemSource element.
            // The handlers use that text as the key into Model.diction, so the display text and
            // the keys must match exactly.
            pickerRate.SetBinding(Picker.SelectedItemProperty, "RateSelectedItem");
            // The handler writes the chosen index to br_rate_discount and recomputes RateNumber
            // from Model.br_number.
            pickerRate.SelectedIndexChanged += PickerRate_SelectedIndexChanged;
            BusinessInterest = new Label
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Text = "商业利率",
                FontSize = 14,
                TextColor = Color.FromHex("#333333")
            };

            //用于接受后期编辑的
            RateNumber = new NoBottomLineEntry
            {

                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Keyboard = Keyboard.Numeric,
                PlaceholderColor = Color.FromHex("#afafaf"),
                TextColor = Color.FromHex("#afafaf"),
                Margin = new Thickness(0, 0, 0, 2),
                HorizontalTextAlignment = TextAlignment.End,
                FontSize = 14,
            };
            // The rate text binds to the model, so values computed by the picker handlers and
            // values typed by the user both end up in RateNumberText.
            RateNumber.SetBinding(Entry.TextProperty, "RateNumberText");
            // Because this filter also sees computed values, a base rate times multiplier above
            // 99.99 becomes "99.99", and the maximum-rate alert is shown just as for typed input.
            RateNumber.TextChanged += RateNumber_TextChanged;
            RateNumber.Focused += RateNumber_Focused;

            //%
            RateNumberPercentage = new Label
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = "%",
                FontSize = 14,
                TextColor = Color.FromHex("#afafaf"),
            };

            AccumulationFund = new Label
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = "公积金贷款总额",
                FontSize = 14,
                TextColor = Color.FromHex("#333333"),
            };
            // The same settings as the commercial amount entry, apart from a bottom margin of 3
            // instead of 2.
            AccumulationTotalNumber = new NoBottomLineEntry
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Keyboard = Keyboard.Numeric,
                PlaceholderColor = Color.FromHex("#afafaf"),
                TextColor = Color.FromHex("#afafaf"),
                Margin = new Thickness(0, 0, 0, 3),
                HorizontalTextAlignment = TextAlignment.End,
                FontSize = 14,




            };
            // The provident fund amount binds to its own model property,
            // AccumulationTotalNumberText, and its handlers apply the same five-digit,
            // whole-number rule as the commercial amount.
            AccumulationTotalNumber.SetBinding(Entry.TextProperty, "AccumulationTotalNumberText");
            AccumulationTotalNumber.TextChanged += AccumulationTotalNumber_TextChanged;
            AccumulationTotalNumber.Focused += AccumulationTotalNumber_Focused;
            AccumulationUnit = new Label
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = "万元",
                FontSize = 14,
                TextColor = Color.FromHex("#333333"),
            };
            AccumulationMortgage = new Label
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = "按揭年限",
                FontSize = 14,
                TextColor = Color.FromHex("#333333"),
            };
            // No handler reads this picker's SelectedItem.
            // AccumulationPickerYear_SelectedIndexChanged works only from SelectedIndex and Items.
            AccumulationPickerYear = new CustomPicker
            {
                FontSize = 14,
                TextColor = Color.FromHex("#afafaf"),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                SelectedItem = 0,
                SelectedIndex = 0,

            };
            // The provident fund term goes to its own model property, independent of the
            // commercial one.
            AccumulationPickerYear.SetBinding(Picker.SelectedItemProperty, "AccumulationYearSelectedItem");
            // Runs the provident fund recompute, which writes AccumlationRateNumber from
            // Model.PublicRateChange and the multiplier at pr_rate_discount.
            AccumulationPickerYear.SelectedIndexChanged += AccumulationPickerYear_SelectedIndexChanged;

            AccumulationRateType = new Label
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = "利率类型",
                FontSize = 14,
                TextColor = Color.FromHex("#333333"),
            };
            // Shares the rate-type list with pickerRate, but not its selection, which goes to its
            // own model property below.
            AccumulationPickerRate = new CustomPicker
            {
                FontSize = 14,
                TextColor = Color.FromHex("#afafaf"),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                SelectedIndex = 0,
            };
            AccumulationPickerRate.SetBinding(Picker.ItemsSourceProperty, "RateItemSource");
            // AccumulationRateSelectedItem is separate from RateSelectedItem, so the two loans can
            // carry different rate types at the same time.
            AccumulationPickerRate.SetBinding(Picker.SelectedItemProperty, "AccumulationRateSelectedItem");
            // The handler stores the index in pr_rate_discount and recomputes
            // AccumlationRateNumber from Model.pr_number.
            AccumulationPickerRate.SelectedIndexChanged += AccumulationPickerRate_SelectedIndexChanged;

            AccumulationFundInterest = new Label
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Text = "公积金利率",
                FontSize = 14,
                TextColor = Color.FromHex("#333333")
            };

            AccumlationRateNumber = new NoBottomLineEntry
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Keyboard = Keyboard.Numeric,
                PlaceholderColor = Color.FromHex("#afafaf"),
                TextColor = Color.FromHex("#afafaf"),
                Margin = new Thickness(0, 0, 0, 2),
                HorizontalTextAlignment = TextAlignment.End,
                FontSize = 14,


            };
            // Computed and typed provident fund rates both end up in AccumulationRateNumberText,
            // kept apart from the commercial RateNumberText.
            AccumlationRateNumber.SetBinding(Entry.TextProperty, "AccumulationRateNumberText");
            AccumlationRateNumber.TextChanged += AccumlationRateNumber_TextChanged;
            AccumlationRateNumber.Focused += AccumlationRateNumber_Focused;

            AccumlationRatePercentage = new Label
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = "%",
                FontSize = 14,
                TextColor = Color.FromHex("#afafaf"),
            };


            // The fixed prefix of the base-rate note. The two bound labels after it supply the
            // commercial and provident fund values in the same row.
            BenchmarkInterest = new Label
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = "*基准利率：",
                FontSize = 11,
                TextColor = Color.Orange,
            };
            CommercialInterest = new Label
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                FontSize = 11,
                TextColor = Color.Orange,
            };
            // The base-rate note for each loan comes from the model, not from the rate fields on
            // this page.
            CommercialInterest.SetBinding(Label.TextProperty, "CommercialInterestText");
            ProvidentFundInterest = new Label
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                FontSize = 11,
                TextColor = Color.Orange,
            };
            // Empty until the model supplies ProvidentFundInterestText, so the note shows only the
            // prefix and the commercial value before then.
            ProvidentFundInterest.SetBinding(Label.TextProperty, "ProvidentFundInterestText");
            // A fixed 168 by 35 orange block with centred white text, standing in for a button.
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
            // The calculate button is a Label with a tap gesture, and the tap runs the model's
            // CalculateCommand.
            var CalculateBtnTap = new TapGestureRecognizer();
            // The recognizer takes its binding context from the label it is attached to, which
            // inherits the page's. Until the model is set, the command is null and a tap does
            // nothing.
            CalculateBtnTap.SetBinding(TapGestureRecognizer.CommandProperty, "CalculateCommand");
            CalculateBtn.GestureRecognizers.Add(CalculateBtnTap);

            // The radio images are fixed at 16 by 16 and get no source here. The image comes
            // entirely from the binding below.
            PrincipalRadioBtn = new Image
            {
                HeightRequest = 16,
                WidthRequest = 16,
                VerticalOptions = LayoutOptions.CenterAndExpand,
            };
            // The model supplies each radio image and, further down, each label colour, so it
            // decides which repayment method looks selected.
            PrincipalRadioBtn.SetBinding(Image.SourceProperty, "radioBtnSource");
            // The radio image and its label bind to the same command, so a tap on either selects
            // equal principal.
            var principalRadioGesture = new TapGestureRecognizer();
            principalRadioGesture.SetBinding(TapGestureRecognizer.CommandProperty, "PrincipalRadioBtnGestureCommand");
            PrincipalRadioBtn.GestureRecognizers.Add(principalRadioGesture);
            // EqualPrincipal sets no TextColor in its initializer, so its colour comes only from
            // EqualPrincipalTextColor in the model.
            EqualPrincipal = new Label
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = "等额本金",
                FontSize = 14,
                HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Start,
                VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center,
                HeightRequest = 40

            };
            EqualPrincipal.SetBinding(Label.TextColorProperty, "EqualPrincipalTextColor");
            var equalPrincipalGesture = new TapGestureRecognizer();
            equalPrincipalGesture.SetBinding(TapGestureRecognizer.CommandProperty, "PrincipalRadioBtnGestureCommand");
            EqualPrincipal.GestureRecognizers.Add(equalPrincipalGesture);

            //利息前面实心的选项框
            InterestRadioBtn = new Image
            {
                HeightRequest = 16,
                WidthRequest = 16,
                VerticalOptions = LayoutOptions.CenterAndExpand,
            };
            // This image binds to its own property, radioBtnClickSource, so the model can show one
            // option filled and the other empty at the same time.
            InterestRadioBtn.SetBinding(Image.SourceProperty, "radioBtnClickSource");
            // Likewise, image and label share InterestRadioBtnGestureCommand for equal instalment.
            var interestRadioBtnGesture = new TapGestureRecognizer();
            interestRadioBtnGesture.SetBinding(TapGestureRecognizer.CommandProperty, "InterestRadioBtnGestureCommand");
            InterestRadioBtn.GestureRecognizers.Add(interestRadioBtnGesture);
            EqualInterest = new Label
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = "等额本息",
                FontSize = 14,
                TextColor = Color.FromHex("#afafaf"),
                HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Start,
                VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center,
                HeightRequest = 40
            };
            // The fixed light grey set above shows only until EqualInterestTextColor arrives from
            // the model.
            EqualInterest.SetBinding(Label.TextColorProperty, "EqualInterestTextColor");
            var equalInterestGesture = new TapGestureRecognizer();
            equalInterestGesture.SetBinding(TapGestureRecognizer.CommandProperty, "InterestRadioBtnGestureCommand");
            EqualInterest.GestureRecognizers.Add(equalInterestGesture);
            // The caption row of the results panel. The details link sits at the right end of the
            // same row.
            Results = new Label
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = "计算结果",
                FontSize = 13,
                TextColor = Color.FromHex("#333333"),
            };
            Details = new Label
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = "[查看详情]",
                FontSize = 12,
                TextColor = Color.FromHex("#afafaf"),
            };

            // A tap on 查看详情 runs the model's DetailsCommand. Nothing on this page handles the tap
            // directly.
            var detailsTap = new TapGestureRecognizer();
            detailsTap.SetBinding(TapGestureRecognizer.CommandProperty, "DetailsCommand");
            Details.GestureRecognizers.Add(detailsTap);
            // Each caption ends in a colon and two spaces. These spaces are the only gap before
            // the value, because the results rows set Spacing to 0.
            LoanTotal = new Label
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = "贷款总额:  ",
                FontSize = 13,
                TextColor = Color.FromHex("#afafaf"),
            };
            LoanTotalNumber = new Label
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                FontSize = 13,
                TextColor = Color.FromHex("#333333"),
            };
            // Each result value label is bound one to one to a model text property and has no
            // fixed text, unlike the monthly payment label further down.
            LoanTotalNumber.SetBinding(Label.TextProperty, "LoanTotalNumberText");
            ReimbursementTotal = new Label
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = "还款总额:  ",
                FontSize = 13,
                TextColor = Color.FromHex("#afafaf"),
            };
            ReimbursementTotalNumber = new Label
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                FontSize = 13,
                TextColor = Color.FromHex("#333333"),
            };
            ReimbursementTotalNumber.SetBinding(Label.TextProperty, "ReimbursementTotalNumberText");
            InterestTotal = new Label
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = "利息总额:  ",
                FontSize = 13,
                TextColor = Color.FromHex("#afafaf"),
            };
            InterestTotalNumber = new Label
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                FontSize = 13,
                TextColor = Color.FromHex("#333333"),
            };
            InterestTotalNumber.SetBinding(Label.TextProperty, "InterestTotalNumberText");
            ReimbursementMonths = new Label
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = "还款月数:  ",
                FontSize = 13,
                TextColor = Color.FromHex("#afafaf"),
            };
            ReimbursementMonthsNumber = new Label
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                FontSize = 13,
                TextColor = Color.FromHex("#333333"),
            };
            // The number of months comes from the model, not from the term pickers on this page.
            ReimbursementMonthsNumber.SetBinding(Label.TextProperty, "ReimbursementMonthsNumberText");
            AverageMonthlyReimbursement = new Label
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = "月供还款:  ",
                FontSize = 13,
                TextColor = Color.FromHex("#afafaf"),
            };
            // The fixed text shows only until the binding below takes its value from the model.
            AverageMonthlyReimbursementNumber = new Label
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = "19633元",
                FontSize = 13,
                TextColor = Color.FromHex("#333333"),
            };
            AverageMonthlyReimbursementNumber.SetBinding(Label.TextProperty, "AverageMonthlyReimbursementNumberText");
            // Fixed disclaimer text, right-aligned in the last results row by PromptLayout.
            Prompt = new Label
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = "*以上结果仅供参考",
                FontSize = 11,
                TextColor = Color.FromHex("#afafaf"),
            };
        }
        /// <summary>
        /// Same as PickerYear_SelectedIndexChanged for the provident fund loan. The base rate comes
        /// from Model.PublicRateChange, the multiplier from the item at pr_rate_discount, and the
        /// result goes to AccumlationRateNumber.
        /// </summary>
        void AccumulationPickerYear_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // An index of -1 means no term is selected, and the handler then leaves the rate field
            // alone.
            if(AccumulationPickerYear.SelectedIndex > -1)
            {
                // The term text is read from Items by the selected index. Only -1 is ruled out
                // above, so the index must otherwise lie within Items.
                string selectedItem = AccumulationPickerYear.Items[AccumulationPickerYear.SelectedIndex];
                // Both values start at 0 and are used only inside the branch that writes the
                // field. A missing model, rate list or multiplier leaves AccumlationRateNumber as
                // it was.
                double rate = 0;
                double pr_number = 0;
                if (selectedItem != null && selectedItem != "")
                {
                    // For "25年 (300期)", IndexOf gives 2, so the substring is "25" and the parse
                    // below gives 25.
                    selectedItem = selectedItem.Substring(0, selectedItem.IndexOf("年"));
                    // Parsed as a whole number of years, 1 to 30 for the terms the constructor
                    // adds.
                    var selectedItemVal = Int32.Parse(selectedItem);
                    if (Model != null)
                    {
                        // The model maps the term in years to the provident fund base rate. That
                        // mapping is not on this page.
                        rate = Model.PublicRateChange(selectedItemVal);
                        // The rate-type items come through the RateItemSource binding, so until
                        // the model supplies them the list is empty and no rate is written.
                        if(AccumulationPickerRate.Items.Count> 0)
                        {
                            // pr_rate_discount starts at 0, so until a rate type is picked the
                            // first item's multiplier is used.
                            string typeItem = AccumulationPickerRate.Items[pr_rate_discount];
                            if(Model.diction.Count > 0)
                            {
                                // The key is the display text of the stored rate-type item, and
                                // the value is the multiplier as text.
                                string discountRate = Model.diction[typeItem];
                                if(discountRate != null && discountRate != "")
                                {
                                    pr_number = Convert.ToDouble(discountRate);
                                    // A base rate of 3.25 with a multiplier of 1.2 rounds to 3.9
                                    // and is shown as "3.9", because ToString drops trailing
                                    // zeros. The assignment runs
                                    // AccumlationRateNumber_TextChanged, which keeps a value like
                                    // this unchanged.
                                    AccumlationRateNumber.Text = Math.Round(Convert.ToDouble(pr_number * rate), 2, MidpointRounding.AwayFromZero).ToString();
                                }
                            }

                        }
                    }
                    
                }
            }
        }


        //当年限的选择发生变化的时候好去自动变化添加对应的利率
        void PickerYear_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Recomputes the commercial rate when the term changes. It multiplies the base rate
            // for the term by the multiplier of the rate type last picked, then rounds to two
            // decimals away from zero.
            if (pickerYear.SelectedIndex > -1)
            {
                // The term is read from Items by index. SelectedItem is bound to the model and is
                // not used here.
                string selectedItem = pickerYear.Items[pickerYear.SelectedIndex];//根据选择器的选项来获取对应的值
                // rate and br_number stay 0 unless every lookup below succeeds, and in that case
                // the field is not written at all.
                double rate = 0;
                double br_number = 0;
                if (selectedItem != null && selectedItem != "")
                {
                    // Items look like "15年 (180期)", and the text before "年" is the term in years,
                    // here 15. Every item must start with a whole number followed by "年", or the
                    // parse fails.
                    selectedItem = selectedItem.Substring(0, selectedItem.IndexOf("年"));
                    // At index 19 the item is "20年 (240期)", which gives 20.
                    var selectedItemVal = Int32.Parse(selectedItem);
                    // Model is null until a LoanPortfolioPageModel is the BindingContext. Before
                    // that, a term change leaves the rate field alone.
                    if (Model != null)
                    {
                        // BusinessRateChange maps the term in years to the commercial base rate.
                        // The mapping is not on this page.
                        rate = Model.BusinessRateChange(selectedItemVal);
                        // The rate-type items arrive through the RateItemSource binding, so before
                        // the model supplies them this check skips the update.
                        if(pickerRate.Items.Count > 0)
                        {
                            // br_rate_discount is the index last chosen in pickerRate. It is 0
                            // until one is chosen, so the first rate type is assumed, and it must
                            // be a valid index into the current items.
                            string typeItem = pickerRate.Items[br_rate_discount];
                            // With an empty Model.diction, or an empty multiplier string, the rate
                            // field keeps its old text.
                            if (Model.diction.Count > 0)
                            {
                                // The lookup key is the item's display text, so it matches only if
                                // Model.diction uses the same strings as RateItemSource.
                                string discountRate = Model.diction[typeItem];
                                if (discountRate != null && discountRate != "")
                                {
                                    br_number = Convert.ToDouble(discountRate);
                                    // Example: a base of 4.9 with a multiplier of 1.1 gives 5.39.
                                    // Writing the text runs RateNumber_TextChanged, which keeps
                                    // two-decimal values as they are and clamps anything over
                                    // 99.99.
                                    RateNumber.Text = Math.Round(Convert.ToDouble(br_number * rate), 2, MidpointRounding.AwayFromZero).ToString();
                                }
                            }
                            
                        }
                        
                    }
                }
            }
        }

        /// <summary>
        /// Builds the page top to bottom inside one ScrollView. First comes an accent strip, then
        /// the commercial rows, a wide separator and the provident fund rows. After those come the
        /// base-rate note, the calculate button, the repayment choice and the hidden results block.
        /// </summary>
        public void SetLayouts()
        {
            // This local hides the WholeLayout property. After the next line both point to the
            // same layout, so either name adds to the page.
            StackLayout WholeLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill,
                Spacing = 0,
                Padding = new Thickness(0, 0, 0, 0)
              };
            this.WholeLayout = WholeLayout;
            Label leftEdge = new Label
            {
                BackgroundColor = Color.White,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
            };
            Label centeredge = new Label
            {
                BackgroundColor = Color.White,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
            };

            Label right = new Label()
            {
                BackgroundColor = Color.FromHex("#ffa509"),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
            };
            // A 3-unit strip split into three parts that all expand, with only the right one
            // orange.
            StackLayout widthPhoneStackLayout = new StackLayout
            {
                Padding = new Thickness(0, 0, 0, 0),
                Spacing = 0,
                HeightRequest = 3,
                Orientation = StackOrientation.Horizontal,
                 Children = { leftEdge, centeredge,right  },
                 HorizontalOptions=LayoutOptions.FillAndExpand,
            };
            // The stack opens with a hairline above the accent strip, so the order is divider,
            // strip, then the first commercial row.
            this.WholeLayout.Children.Add(CreateLine());
            this.WholeLayout.Children.Add(widthPhoneStackLayout);


            // Business uses StartAndExpand and the entry FillAndExpand, so the entry takes the
            // width left between the caption and the 万元 unit, with its text right-aligned next to
            // the unit.
            StackLayout businessLoanTotalLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 45,
                Padding = new Thickness(15, 0, 15, 0),
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    Business,
                    TotalPaymentGoodsNumber,
                    TotalPaymentGoodsUnit,
                },

            };

            // The local row is stored through the property so that it stays reachable after
            // construction, and then added to the page.
            TotalPaymentGoodsNumberAndUnitLayout = businessLoanTotalLayout;
            this.WholeLayout.Children.Add(TotalPaymentGoodsNumberAndUnitLayout);
            // Every input row is followed by a CreateLine divider, except the commercial rate row,
            // which is followed by the wide band instead.
            this.WholeLayout.Children.Add(CreateLine());
            // EndAndExpand pushes the term picker to the right end of its row, opposite its label.
            StackLayout mortgageNumberAndBtn = new StackLayout
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Orientation = StackOrientation.Horizontal,
                Children = { pickerYear }
            };
            // The wrapper is stored in MortgageNumberAndBtn before StackRow2 is built, because the
            // row's Children initializer reads it through that property.
            MortgageNumberAndBtn = mortgageNumberAndBtn;

            ///////我是第二行
            StackLayout StackRow2 = new StackLayout
            {
                Padding = new Thickness(15, 0, 15, 0),
                HeightRequest = 45,
                BackgroundColor = Color.White,
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    Mortgage,
                    MortgageNumberAndBtn,
                }
            };
            // The picker rows set a white background and no layout options, while the entry rows
            // set layout options and no background. All of them share height 45 and side padding
            // 15.
            SecondRow = StackRow2;
            this.WholeLayout.Children.Add(SecondRow);
            this.WholeLayout.Children.Add(CreateLine());
            StackLayout rateTypeNumberAndBtn = new StackLayout
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Orientation = StackOrientation.Horizontal,
                Children = { pickerRate}
            };
            // The same order as the term row: the picker's wrapper goes into its property first,
            // then the row that reads it is built.
            RateTypeNumberAndBtn = rateTypeNumberAndBtn;
            ///////我是第三行
            StackLayout StackRow3 = new StackLayout
            {
                Padding = new Thickness(15, 0, 15, 0),
                HeightRequest = 45,
                BackgroundColor=Color.White,
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    RateType,
                    RateTypeNumberAndBtn
                }

            };
            // The rate-type row is the third commercial row, below the amount and term rows.
            ThirdRow = StackRow3;
            this.WholeLayout.Children.Add(ThirdRow);
            WholeLayout.Children.Add(CreateLine());
            // The caption uses StartAndExpand and the entry FillAndExpand, so the typed or
            // computed rate sits right-aligned just before the percent sign.
            StackLayout rateNumberLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(15, 0, 15, 0),
                HeightRequest = 45,
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    BusinessInterest,
                    RateNumber,
                    RateNumberPercentage,
                }
            };
            RateNumberLayout = rateNumberLayout;
            this.WholeLayout.Children.Add(RateNumberLayout);
            // The thicker full-width band separates the commercial loan rows from the provident
            // fund rows.
            this.WholeLayout.Children.Add(CreateWidthLine());
            // The first provident fund row, built like the commercial amount row with the
            // provident fund caption, entry and 万元 unit.
            StackLayout accumulationLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 45,
                Padding = new Thickness(15, 0, 15, 0),
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    AccumulationFund,
                    AccumulationTotalNumber,
                    AccumulationUnit,
                }
            };
            AccumulationLayout = accumulationLayout;
            this.WholeLayout.Children.Add(AccumulationLayout);

            this.WholeLayout.Children.Add(CreateLine());
            StackLayout accumulationYearPickerLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Orientation = StackOrientation.Horizontal,
                Children = { AccumulationPickerYear }
            };
            // The provident term picker gets the same right-pushing wrapper as the commercial one,
            // stored before its row is built.
            AccumulationYearPickerLayout = accumulationYearPickerLayout;

            StackLayout accumulationSecondRow = new StackLayout
            {
                Padding = new Thickness(15, 0, 15, 0),
                BackgroundColor = Color.White,
                HeightRequest = 45,
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                   AccumulationMortgage,
                   AccumulationYearPickerLayout,
                }
            };
            // The provident term row, added with a divider after it.
            AccumulationSecondRow = accumulationSecondRow;
            this.WholeLayout.Children.Add(AccumulationSecondRow);
            this.WholeLayout.Children.Add(CreateLine());
            StackLayout accumulationRatePickerLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Orientation = StackOrientation.Horizontal,
                Children = { AccumulationPickerRate }
            };
            // The provident rate-type picker's wrapper, stored before the third provident row
            // reads it.
            AccumulationRatePickerLayout = accumulationRatePickerLayout;

            StackLayout accumulationThirdRow = new StackLayout
            {
                Padding = new Thickness(15, 0, 15, 0),
                BackgroundColor = Color.White,
                HeightRequest = 45,
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                   AccumulationRateType,
                   AccumulationRatePickerLayout
                }
            };
            // The provident rate-type row, followed by a divider.
            AccumulationThirdRow = accumulationThirdRow;
            this.WholeLayout.Children.Add(AccumulationThirdRow);
            this.WholeLayout.Children.Add(CreateLine());
            StackLayout accumulationRateNumberLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(15, 0, 15, 0),
                HeightRequest = 45,
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    AccumulationFundInterest,
                    AccumlationRateNumber,
                    AccumlationRatePercentage,
                }
            };
            // The last input row, the provident rate with its percent sign, is followed by an
            // ordinary divider rather than the wide band.
            AccumulationRateNumberLayout = accumulationRateNumberLayout;
            this.WholeLayout.Children.Add(AccumulationRateNumberLayout);
            this.WholeLayout.Children.Add(CreateLine());
            // The base-rate note row has a top padding of 11 and no height request, so it sizes to
            // its three small labels.
            StackLayout benchmarkAndCommercialAndProvidentFund = new StackLayout
            {
                Padding=new Thickness(15,11,15,0),
                BackgroundColor = Color.White,
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    BenchmarkInterest,
                    CommercialInterest,
                    ProvidentFundInterest,
                }
            };
            BenchmarkAndCommercialAndProvidentFund = benchmarkAndCommercialAndProvidentFund;
            this.WholeLayout.Children.Add(BenchmarkAndCommercialAndProvidentFund);

            // The calculate button row is centred as a whole, with 21 units above it separating it
            // from the note.
            StackLayout calculateBtnLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Center,
                Padding = new Thickness(15,21,15,0),
                BackgroundColor=Color.White,
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    CalculateBtn,
                }

            };
            CalculateBtnLayout = calculateBtnLayout;
            this.WholeLayout.Children.Add(CalculateBtnLayout);
            // Each repayment option pairs its radio image with its caption in one horizontal
            // stack, and each of the two carries its own tap recognizer.
            StackLayout principalLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Orientation = StackOrientation.Horizontal,
                Children = { PrincipalRadioBtn, EqualPrincipal }
            };
            PrincipalLayout = principalLayout;
            StackLayout interestLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Orientation = StackOrientation.Horizontal,
                Children = { InterestRadioBtn, EqualInterest }
            };
            InterestLayout = interestLayout;
            // InterestLayout comes first, so 等额本息 is on the left and 等额本金 on the right. Both use
            // CenterAndExpand and share the row width evenly.
            StackLayout btnLayout = new StackLayout
            {
                BackgroundColor = Color.White,
                Padding = new Thickness(0, 18, 0, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal,
                Children =  { InterestLayout,PrincipalLayout },
            };
            BtnLayout = btnLayout;
            this.WholeLayout.Children.Add(BtnLayout);
            StackLayout detailsLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    Details,
                }
            };
            DetailsLayout = detailsLayout;
            // The results rows share the background #f9f9f9 and side padding 8. In this first row,
            // DetailsLayout uses EndAndExpand to push the details link to the right end.
            StackLayout resultsFirstRow = new StackLayout
            {
                BackgroundColor = Color.FromHex("#f9f9f9"),
                Padding = new Thickness(8, 10, 8, 0),
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    Results,
                    DetailsLayout,
                }
            };
            ResultsFirstRow = resultsFirstRow;
            // Rows two to six each pair a grey caption with a dark value label. Only their top
            // padding differs: 14 for this row and 13 for the rest.
            StackLayout resultsSecondRow = new StackLayout
            {
                BackgroundColor = Color.FromHex("#f9f9f9"),
                Padding = new Thickness(8, 14, 8, 0),
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                   LoanTotal,
                   LoanTotalNumber,
                }
            };
            ResultsSecondRow = resultsSecondRow;
            StackLayout resultsThirdRow = new StackLayout
            {
                BackgroundColor = Color.FromHex("#f9f9f9"),
                Padding = new Thickness(8, 13, 8, 0),
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                   ReimbursementTotal,
                   ReimbursementTotalNumber,
                }
            };
            ResultsThirdRow = resultsThirdRow;
            StackLayout resultsFourthRow = new StackLayout
            {
                BackgroundColor = Color.FromHex("#f9f9f9"),
                Padding = new Thickness(8, 13, 8, 0),
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                   InterestTotal,
                   InterestTotalNumber,
                }
            };
            ResultsFourthRow = resultsFourthRow;
            StackLayout resultsFifthRow = new StackLayout
            {
                BackgroundColor = Color.FromHex("#f9f9f9"),
                Padding = new Thickness(8, 13, 8, 0),
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                   ReimbursementMonths,
                   ReimbursementMonthsNumber,
                }
            };
            ResultsFifthRow = resultsFifthRow;
            StackLayout resultsSixthRow = new StackLayout
            {
                BackgroundColor = Color.FromHex("#f9f9f9"),
                Padding = new Thickness(8, 13, 8, 0),
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                   AverageMonthlyReimbursement,
                   AverageMonthlyReimbursementNumber,
                }
            };
            ResultsSixthRow = resultsSixthRow;
            // EndAndExpand puts the disclaimer at the right end of the last results row.
            StackLayout promptLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    Prompt,
                }
            };
            PromptLayout = promptLayout;
            // The last row has 15 units of padding above and below, which closes the panel.
            StackLayout resultsSeventhRow = new StackLayout
            {
                Padding = new Thickness(8, 15, 8, 15),
                BackgroundColor = Color.FromHex("#f9f9f9"),
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    PromptLayout,
                }
            };
            ResultsSeventhRow = resultsSeventhRow;
            // The results block starts hidden, and the model's IsVisibleCalculationrResults
            // decides when it shows.
            StackLayout calculationrResults = new StackLayout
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
                    ResultsSeventhRow,
                }
            };
            CalculationrResults = calculationrResults;
            // Label.IsVisibleProperty is the IsVisibleProperty inherited from VisualElement, so it
            // applies to this StackLayout as well. Whenever the model changes
            // IsVisibleCalculationrResults, the IsVisible = false set above is replaced.
            CalculationrResults.SetBinding(Label.IsVisibleProperty, "IsVisibleCalculationrResults");

            // The results block is the last child, placed below the repayment choice.
            this.WholeLayout.Children.Add(CalculationrResults);

            // The ScrollView lets the form scroll once the results block appears below the inputs.
            ScrollView showPage = new ScrollView
            {
                
                Padding = new Thickness(0, 0, 0,0),
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill,
                Content = WholeLayout,
            };
            // Only stored here. The constructor assigns it to Content after SetLayouts returns.
            ShowPage = showPage;
        }

        

        //当文本框中文字获焦后进行的操作无论是什么
        void AccumlationRateNumber_Focused(object sender, FocusEventArgs e)
        {
            // Clearing raises AccumlationRateNumber_TextChanged with empty text, which that
            // handler leaves as it is. The empty text also reaches AccumulationRateNumberText in
            // the model.
            AccumlationRateNumber.Text = "";
            // Nothing in this file sets the light grey back, so after the first focus the field
            // stays dark, including for computed values written later.
            AccumlationRateNumber.TextColor = Color.FromHex("#333333");
            // If "自定义" is among the picker items and was not already selected, this moves the
            // index and runs AccumulationPickerRate_SelectedIndexChanged. That handler looks up
            // "自定义" in Model.diction, so the key must be there. The text is cleared first, so that
            // handler sees an empty field.
            AccumulationPickerRate.SelectedItem = "自定义";
        }
        void RateNumber_Focused(object sender, FocusEventArgs e)
        {
            // The computed commercial rate is discarded on every focus, and the empty text flows
            // back to RateNumberText.
            RateNumber.Text = "";
            // The field stays in this dark colour for the rest of the page's life, since no code
            // restores the grey.
            RateNumber.TextColor = Color.FromHex("#333333");
            // Same switch for the commercial picker. It runs PickerRate_SelectedIndexChanged with
            // the field already empty, and a zero multiplier keeps it empty for typing.
            pickerRate.SelectedItem = "自定义";
        }
        void AccumulationTotalNumber_Focused(object sender, FocusEventArgs e)
        {
            // Each focus discards the amount typed before. The empty text is skipped by the
            // TextChanged handler, and the dark colour marks the value as typed by the user.
            AccumulationTotalNumber.Text = "";
            AccumulationTotalNumber.TextColor = Color.FromHex("#333333");
        }
        void TotalPaymentGoodsNumber_Focused(object sender, FocusEventArgs e)
        {
            // Same as the provident fund amount: focus wipes the previous commercial amount.
            TotalPaymentGoodsNumber.Text = "";
            TotalPaymentGoodsNumber.TextColor = Color.FromHex("#333333");
        }
        /// <summary>
        /// Same five-digit, whole-number rule as TotalPaymentGoodsNumber_TextChanged, for the
        /// provident fund amount: "123456" becomes "12345".
        /// </summary>
        void AccumulationTotalNumber_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (e.NewTextValue != "" && e.NewTextValue != null)
            {
                // For "1.2.3", removing the points gives "123". That is three characters, so the
                // branch below writes "123" back.
                string TotalPaymentNumberStr = e.NewTextValue.Replace(".", "");
                if (TotalPaymentNumberStr.Length > 5)
                {
                    // The cut is taken from the raw text, so points can leave fewer than five
                    // digits. "12.3456" gives "12.34", and on the next pass that is stripped to
                    // "1234".
                    TotalPaymentNumberStr = e.NewTextValue;
                    TotalPaymentNumberStr = TotalPaymentNumberStr.Substring(0, 5);
                    // The write raises this handler again with the cut text, which is then
                    // stripped of points in the else branch.
                    this.AccumulationTotalNumber.Text = TotalPaymentNumberStr;
                }
                else
                {
                    // Writing text equal to the current value raises no further event, so a plain
                    // "12345" stops here.
                    this.AccumulationTotalNumber.Text = TotalPaymentNumberStr;
                }
            }

        }
        /// <summary>
        /// Keeps the commercial loan amount to at most five digits, so up to 99999 in units of 万元.
        /// Any "." is stripped, so the amount stays a whole number: "12.5" becomes "125".
        /// </summary>
        void TotalPaymentGoodsNumber_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Empty or null text is left alone, so clearing the field on focus passes through
            // without a rewrite.
            if (e.NewTextValue != "" && e.NewTextValue != null)
            {
                string TotalPaymentNumberStr = e.NewTextValue.Replace(".", "");
                // When stripping leaves more than five digits, the first five characters of the
                // raw text are kept instead, and these can still end in a point. For example,
                // "1234.56" gives "1234.", and the rewrite raises this handler again, which strips
                // it to "1234".
                if (TotalPaymentNumberStr.Length > 5)
                {
                    // Substring(0, 5) cannot run past the end here, because the raw text is at
                    // least as long as the stripped text, which is longer than five.
                    TotalPaymentNumberStr = e.NewTextValue;
                    TotalPaymentNumberStr = TotalPaymentNumberStr.Substring(0, 5);
                    // The write re-enters this handler before the current call returns. The
                    // current call does nothing more after it.
                    this.TotalPaymentGoodsNumber.Text = TotalPaymentNumberStr;
                }
                else
                {
                    // The dot-free text is written back even when nothing changed. Assigning an
                    // equal value raises no further TextChanged, so this does not loop.
                    this.TotalPaymentGoodsNumber.Text = TotalPaymentNumberStr;
                }
            }
        }
        
        //商业利率
        void PickerRate_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Applies the chosen rate type's multiplier to the commercial base rate and shows the
            // result in RateNumber. The index is stored in br_rate_discount first, so a later term
            // change reuses this rate type.
            if(pickerRate.SelectedIndex != -1)
            {
                br_rate_discount = pickerRate.SelectedIndex;
              string key = pickerRate.Items[pickerRate.SelectedIndex];
                // Every item in the picker must be a key in Model.diction. The value is the
                // multiplier stored as text and is parsed below.
                string value = Model.diction[key];
                // A null or empty multiplier skips the whole update and leaves RateNumber as it
                // was, but the index has already been stored above.
                if (value != null && value != "")
                {
                    // The commercial base rate is read from Model.br_number. It is not derived
                    // here from the selected term.
                    double businessRate = 0;
                    // If Model.mortage_list is null, businessRate stays 0. Every product below is
                    // then 0, and the field ends up empty.
                    if (Model != null && Model.mortage_list != null)
                    {
                        //如果商业款有值则取商业款的
                        //在选择年数的时候就已经给它赋值了
                      //商业
                        businessRate = Model.br_number;
                    }
                    // The multiplier text is parsed with the current culture.
                    double rateNumber = Convert.ToDouble(value);
                    // It stays empty unless one of the two branches below fills it, and an empty
                    // string skips the final write.
                    string rateNumberStr = "";
                    //这个主要是针对于用户输入的
                    if (RateNumber.Text == "" && rateNumber == 0)
                    {
                        // Reached only with a zero multiplier and an empty field. The product is 0
                        // and prints as "0", which the final check turns back into an empty field.
                        rateNumberStr = (businessRate * rateNumber).ToString();
                    }
                    // These two ifs are independent. With a zero multiplier and a non-empty field,
                    // rateNumberStr stays empty and only the else branch acts.
                    if (rateNumber != 0)
                    {
                        // A base of 4 with a multiplier of 1.15 prints as "4.6". At three
                        // characters that skips the rounding below and is shown as it is.
                        rateNumberStr = (businessRate * rateNumber).ToString();
                    }
                    else
                    {
                        // A zero multiplier clears the field even when it held a computed or typed
                        // rate.
                        RateNumber.Text = "";
                    }
                    // Long products are rounded to two decimals, away from zero. For example, a
                    // product printing as "3.14159" is shown as "3.14" and one printing as
                    // "12.3456" as "12.35". Products with three or more digits before the point
                    // are left unrounded.
                    if (rateNumberStr.Length > 4)
                    {
                        // The printed product is expected to contain a point here. tempVal is its
                        // integer part.
                        string tempVal = rateNumberStr.Substring(0, rateNumberStr.IndexOf("."));
                        // Both branches apply the same rounding to two decimals. Only the length
                        // of the integer part decides whether it runs.
                        if (tempVal.Length == 2)
                        {
                            rateNumberStr = Math.Round(Convert.ToDouble(rateNumberStr), 2, MidpointRounding.AwayFromZero).ToString();

                        }
                        if (tempVal.Length == 1)
                        {
                            rateNumberStr = Math.Round(Convert.ToDouble(rateNumberStr), 2, MidpointRounding.AwayFromZero).ToString();
                        }
                    }
                    if (rateNumberStr != null && rateNumberStr != "")
                    {
                        // A zero result leaves the field empty instead of showing "0". Assigning
                        // RateNumber.Text runs RateNumber_TextChanged, so values over 99.99 are
                        // clamped there.
                        if(Convert.ToDouble(rateNumberStr) == 0)
                        {
                            RateNumber.Text = "";
                        }
                        else
                        {
                            // The value written is the product as printed by ToString, so trailing
                            // zeros are dropped and 5.10 shows as "5.1".
                            RateNumber.Text = rateNumberStr;
                        }
                        
                    }
                }
            }


        }


        //自选公积金利率
        void AccumulationPickerRate_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Same steps as PickerRate_SelectedIndexChanged for the provident fund loan. The index
            // goes to pr_rate_discount and the base rate comes from Model.pr_number. A zero
            // multiplier or a missing Model.mortage_list leaves AccumlationRateNumber empty.
            if (AccumulationPickerRate.SelectedIndex != -1)
            {
                // Stored before the multiplier lookup, so the term handler reuses this choice even
                // when the lookup then finds no usable multiplier.
                pr_rate_discount = AccumulationPickerRate.SelectedIndex;
                string selectionPicker = AccumulationPickerRate.Items[AccumulationPickerRate.SelectedIndex];
                string value = Model.diction[selectionPicker];   
                // An empty multiplier leaves AccumlationRateNumber untouched.
                if (value != null && value != "")
                {
                    double accumulation = 0;
                    // Model.mortage_list only gates the read. The value taken is Model.pr_number,
                    // not anything from the list.
                    if (Model != null && Model.mortage_list != null)
                    {
                        //在选择年数的时候就已经给它赋值了
                      
                        accumulation = Model.pr_number;

                    }
                    // The multiplier text is parsed with the current culture, as for the
                    // commercial loan.
                    double rateNumber = Convert.ToDouble(value);
                    string rateNumberStr = "";
                    //这个主要是针对于用户输入的
                    if (AccumlationRateNumber.Text == "" && rateNumber == 0)
                    {
                        // With a zero multiplier and an empty field this yields "0", which the
                        // final check turns into an empty field.
                        rateNumberStr = (accumulation * rateNumber).ToString();
                    }
                    if (rateNumber != 0)
                    {
                        rateNumberStr = (accumulation * rateNumber).ToString();
                    }
                    else
                    {
                        // A zero multiplier always empties the provident rate field, whatever it
                        // held before.
                        AccumlationRateNumber.Text = "";
                    }
                    // Rounds to two decimals away from zero when one or two digits stand before
                    // the point: "4.2875" becomes "4.29".
                    if (rateNumberStr.Length > 4)
                    {
                        string tempVal = rateNumberStr.Substring(0, rateNumberStr.IndexOf("."));
                        if (tempVal.Length == 2)
                        {
                            rateNumberStr = Math.Round(Convert.ToDouble(rateNumberStr), 2, MidpointRounding.AwayFromZero).ToString();

                        }
                        if (tempVal.Length == 1)
                        {
                            rateNumberStr = Math.Round(Convert.ToDouble(rateNumberStr), 2, MidpointRounding.AwayFromZero).ToString();
                        }
                    }
                    if (rateNumberStr != null && rateNumberStr != "")
                    {
                        if(Convert.ToDouble(rateNumberStr) == 0)
                        {
                            AccumlationRateNumber.Text = "";
                        }
                        else
                        {
                            // Rounded products lose trailing zeros, so 4.20 is written as "4.2".
                            AccumlationRateNumber.Text = rateNumberStr;
                        }
                        
                    }
                 }
            }


        }
        //手动输入 商业利率的
        void RateNumber_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Keeps the typed commercial rate in range. It drops a second decimal point, caps the
            // value at 99.99, cuts it to two decimals and empties it at zero or below. Each
            // rewrite of RateNumber.Text raises this handler again. The rewritten values come back
            // unchanged, and assigning an equal value raises no further TextChanged, so the cycle
            // stops after one extra pass.
            string[] rateArray = {};
            // Null text leaves the array empty, so the check for an extra point is skipped, and
            // the later checks skip null as well.
            if (e.NewTextValue != null)
            {
                rateArray = e.NewTextValue.Split('.');
            }
            // rateChangeStr starts as the raw text and is replaced only in the extra-point case
            // below.
            string rateChangeStr = e.NewTextValue;
            // Three or more parts means a second "." was typed. Only the last character is
            // removed, so "4.9." becomes "4.9". This expects the extra point to be the character
            // just entered at the end.
            if(rateArray.Count()> 2)
            {
                rateChangeStr = e.NewTextValue.Substring(0, e.NewTextValue.Length-1);
                // This assignment re-enters the handler with the shortened text before this call
                // goes on. The outer call then checks the same shortened text, so both passes
                // reach the same result.
                RateNumber.Text = rateChangeStr;
            }
            // A lone "." is skipped because it does not parse as a number. Parsing uses the
            // current culture, so the "." handling here expects "." to be the decimal separator.
            // Other text that does not parse, such as a lone "-", clears the field.
            double parsedRate;
            if (rateChangeStr != "" && rateChangeStr != null && rateChangeStr != "." && !double.TryParse(rateChangeStr, out parsedRate))
            {
                // Clearing re-enters the handler with empty text, which passes through untouched.
                RateNumber.Text = "";
            }
            else if (rateChangeStr != "" && rateChangeStr != null && rateChangeStr != ".")
            {
              // Anything above 99.99 is replaced by "99.99" and the user is told the maximum. The
              // alert is not awaited, so the handler carries on while it shows.
              if (Convert.ToDouble(rateChangeStr) > 99.99)
                {
                    // On re-entry "99.99" is not above the cap. At five characters with a
                    // two-digit integer part it is cut to itself, so the text settles at "99.99".
                    RateNumber.Text = "99.99";
                    // The alert appears each time a value over the cap arrives, including values
                    // computed by the picker handlers.
                    DisplayAlert("", "最大利率为99.99", "确定");
                }
                else if (Convert.ToDouble(rateChangeStr) > 0)
                {
                    // Digits past the second decimal are cut off, not rounded: "4.905" becomes
                    // "4.90" and "12.345" becomes "12.34". The cut keeps 4 characters when one
                    // digit stands before the point and 5 when two do. Integer parts of any other
                    // length are left uncut.
                    if (rateChangeStr.Length > 4)
                    {
                        string businessRate = rateChangeStr;
                        // tempVal is the text before the point, for example "12" for "12.345",
                        // which then keeps five characters and becomes "12.34".
                        string tempVal = businessRate.Substring(0, businessRate.IndexOf("."));
                        if (tempVal.Length == 2)
                        {
                            businessRate = businessRate.Substring(0, 5); //三位数
                        }
                        if (tempVal.Length == 1)
                        {
                            businessRate = businessRate.Substring(0, 4);
                        }
                        // When the cut leaves the text unchanged, as for "12.34", this assignment
                        // raises no further event.
                        RateNumber.Text = businessRate;
                    }
                }
                else
                {
                    // Zero or below empties the field. Typing "0" or "0." alone therefore clears
                    // it, while ".5" is kept as 0.5.
                    RateNumber.Text = "";
                }

            }

         }

        //手动输入公积金部分利率
        void AccumlationRateNumber_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Same rules as RateNumber_TextChanged, applied to the provident fund rate field. The
            // cap is 99.99 and digits past two decimals are cut, not rounded.
            string[] rateArray = { };
            if (e.NewTextValue != null)
            {
                rateArray = e.NewTextValue.Split('.');
            }
            string rateChangeStr = e.NewTextValue;
            // For example, "3.2." splits into three parts, and removing its last character gives
            // "3.2".
            if (rateArray.Count() > 2)
            {
                rateChangeStr = e.NewTextValue.Substring(0, e.NewTextValue.Length - 1);
                // Like the commercial handler, this write re-enters the handler with the shortened
                // text before the checks below run on it.
                AccumlationRateNumber.Text = rateChangeStr;
            }
            double parsedRate;
            if (rateChangeStr != "" && rateChangeStr != null && rateChangeStr != "." && !double.TryParse(rateChangeStr, out parsedRate))
            {
                // Text that fails to parse, such as "1-2", is cleared outright rather than
                // trimmed.
                AccumlationRateNumber.Text = "";
            }
            else if (rateChangeStr != "" && rateChangeStr != null && rateChangeStr != ".")
            {
                if (Convert.ToDouble(rateChangeStr) > 99.99)
                {
                    // On re-entry "99.99" passes every check unchanged, so the field settles
                    // there.
                    AccumlationRateNumber.Text = "99.99";
                    // The same maximum-rate alert as for the commercial loan, also shown when a
                    // computed provident rate exceeds the cap.
                    DisplayAlert("", "最大利率为99.99", "确定");
                }
                else if (Convert.ToDouble(rateChangeStr) > 0)
                {
                    // "3.14" has four characters and is kept, while "3.145" has five and is cut to
                    // "3.14".
                    if (rateChangeStr.Length > 4)
                    {
                        string AccumlationRateNumberStr = rateChangeStr;
                        string tempVal = AccumlationRateNumberStr.Substring(0, AccumlationRateNumberStr.IndexOf("."));
                        if (tempVal.Length == 2)
                        {
                            AccumlationRateNumberStr = AccumlationRateNumberStr.Substring(0, 5); //三位数
                        }
                        if (tempVal.Length == 1)
                        {
                            AccumlationRateNumberStr = AccumlationRateNumberStr.Substring(0, 4);
                        }
                        AccumlationRateNumber.Text = AccumlationRateNumberStr;
                    }
                }
                else
                {
                    // Clearing from "0" re-enters with empty text, which this handler then leaves
                    // alone.
                    AccumlationRateNumber.Text = "";
                }
            }
        }

        /// <summary>
        /// Hairline divider between rows. The left margin of 15 matches the rows' padding of 15, so
        /// it starts under the labels.
        /// </summary>
        public static BoxView CreateLine()
        {
            // A fresh BoxView is returned on every call, because the page adds a separate divider
            // after many rows and one view can sit in only one layout.
            BoxView box = new BoxView
            {
                Margin = new Thickness( 15,  0, 0, 0),
                HeightRequest = 0.5,
                BackgroundColor = Color.FromHex("#eeeeee"),
                HorizontalOptions = LayoutOptions.FillAndExpand,
            };
            return box;
        }
        /// <summary>
        /// Full-width band, 10 units high, used between the two loan sections.
        /// </summary>
        public static BoxView CreateWidthLine()
        {
            // Returns a new instance on each call. SetLayouts uses it only once, between the
            // commercial rate row and the provident fund amount row.
            BoxView box = new BoxView
            {
                Margin = new Thickness(0, 0, 0, 0),
                HeightRequest = 10,
                BackgroundColor = Color.FromHex("#eeeeee"),
                HorizontalOptions = LayoutOptions.FillAndExpand,
            };
            return box;
        }
    }
}
