/*
 * Backs a provident-fund mortgage calculator page. On creation it loads rate tiers and discount
 * options from the mortgage service. On the calculate command it turns the loan amount (in 万元),
 * the chosen term label and the typed annual rate into two monthly repayment schedules,
 * equal-installment and equal-principal. Static helpers build both schedules from the shared pData
 * inputs and cache them in valuebx and valuebj, with their interest totals. Which schedule is
 * shown is tracked only by which of EqualInterestTextColor and EqualPrincipalTextColor is orange;
 * the two radio gestures swap those colors and refill the texts from the cached results without
 * recomputing.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using FreshMvvm;
using FenviVex.Common;
using FenviVex.Services;
using Xamarin.Forms;

namespace FenviVex.PageModels.MortgageCalculation
{
    /// <summary>
    /// 公积金贷款计算器
    /// </summary>
    public class AccumulationFundLoanPageModel : BasePageModel
    {
        /// <summary>
        /// Sets up the commands and the default display state, then starts loading the rate data.
        /// </summary>
        public AccumulationFundLoanPageModel(IMortgageServic servic)
        {
            _servic = servic;

            Interest = new InterestItemsModel();

            CalculateCommand = new Command(CalculateEvent);

            // PrincipalRadioBtnGestureCommand runs InterestRadioBtnGestureEvent, which shows the
            // equal-principal schedule, and InterestRadioBtnGestureCommand runs
            // PrincipalRadioBtnGestureEvent, which shows equal installments.
            PrincipalRadioBtnGestureCommand = new Command(InterestRadioBtnGestureEvent);

            InterestRadioBtnGestureCommand = new Command(PrincipalRadioBtnGestureEvent);

            DetailsCommand = new Command(DetailsEvent);

            // File names become ImageSource through the implicit string conversion; the two
            // gesture events swap these two file names between the properties.
            radioBtnClickSource = "radioBtnClick.png";

            radioBtnSource = "radioBtn.png";

            // These starting colors select the equal-installment mode, because AndTake and
            // DetailsEvent pick the schedule whose text color is orange.
            EqualPrincipalTextColor = Color.FromHex("#afafaf");

            EqualInterestTextColor = Color.Orange;

            // InsertDatasToDataBaseFunc is async void and is not awaited, so the constructor does
            // not wait for the rates; they reach the page later through property change
            // notifications.
            InsertDatasToDataBaseFunc();

            RateItemSource = new ObservableCollection<string>();
            Diction = new Dictionary<string, string>();
            // The term label must keep the "N年 (M期)" shape, because CalculateEvent reads the
            // number between "(" and "期)", here 360 months. The amount is in 万元, so "300" means
            // 3,000,000 yuan in AndTake.
            YearSelectedItem = "30年 (360期)";
            TotalPaymentGoodsNumberText = "300";
        }
        /// <summary>
        /// 总价格数量
        /// </summary>
        string totalPaymentGoodsNumberText;
        /// <summary>
        /// 总价格数量的属性访问器
        /// </summary>
        public string TotalPaymentGoodsNumberText
        {
            get { return totalPaymentGoodsNumberText; }
            // Like the other setters in this class, an equal value returns early and raises no
            // change notification; strings are compared ordinally, so any difference in characters
            // counts as a change.
            set
            {
                if (string.Equals(totalPaymentGoodsNumberText, value, StringComparison.Ordinal))
                    return;
                totalPaymentGoodsNumberText = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// 选中商业贷款年数
        /// </summary>
        string yearSelectedItem;
        /// <summary>
        /// 选中商业贷款年数属性访问器
        /// </summary>
        public string YearSelectedItem
        {
            get
            {
                return yearSelectedItem;
            }
            set
            {
                if (string.Equals(yearSelectedItem, value, StringComparison.Ordinal))
                {
                    return;
                };
                yearSelectedItem = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// 公积金贷款利列表集合
        /// </summary>
        ObservableCollection<string> rateItemSource;
        /// <summary>
        /// 公积金贷款利列表集合属性访问器
        /// </summary>
        public ObservableCollection<string> RateItemSource
        {
            get
            {
                // InsertDatasToDataBaseFunc adds items to this collection in place, so the view
                // learns of them through the collection's own notifications rather than through
                // this setter.
                return rateItemSource;
            }
            set
            {
                if (Object.Equals(rateItemSource, value))
                    return;
                rateItemSource = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// 选择公积金贷款利集合中的一项
        /// </summary>
        string rateSelectedItem;
        /// <summary>
        /// 选取商业贷款利属性访问器
        /// </summary>
        public string RateSelectedItem
        {
            // After loading it is set to "基准利率" when an option has that name; CalculateEvent uses
            // it only when it is a key of Diction.
            get { return rateSelectedItem; }
            set
            {
                if (string.Equals(rateSelectedItem, value, StringComparison.Ordinal))
                    return;
                rateSelectedItem = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// 输入的年利率
        /// </summary>
        string rateNumberText;
        /// <summary>
        /// 输入的年利率属性访问器
        /// </summary>
        public string RateNumberText
        {
            // AndTake reads this as an annual percentage, so "4.9" becomes 0.049 a year and about
            // 0.0040833 a month; null, empty or "." counts as a zero rate.
            get { return rateNumberText; }
            set
            {
                if (string.Equals(rateNumberText, value, StringComparison.Ordinal))
                    return;
                rateNumberText = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// 商业贷款利率
        /// </summary>
        string commercialInterestText;
        /// <summary>
        /// 商业贷款利率属性访问器
        /// </summary>
        public string CommercialInterestText
        {
            // BusinessRateChange fills this with the matched tier's rate;
            // ProvidentFundInterestText below is filled the same way by PublicRateChange.
            get { return commercialInterestText; }
            set
            {
                if (string.Equals(commercialInterestText, value, StringComparison.Ordinal))
                    return;
                commercialInterestText = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// 公积金利率
        /// </summary>
        string providentFundInterestText;
        /// <summary>
        /// 公积金利率属性访问器
        /// </summary>
        public string ProvidentFundInterestText
        {
            get { return providentFundInterestText; }
            set
            {
                if (string.Equals(providentFundInterestText, value, StringComparison.Ordinal))
                    return;
                providentFundInterestText = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// 计算命令
        /// </summary>
        Command calculateCommand;
        /// <summary>
        /// 计算命令属性访问器
        /// </summary>
        public Command CalculateCommand
        {
            get { return calculateCommand; }
            set
            {
                if (Object.Equals(calculateCommand, value))
                    return;
                calculateCommand = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// 本金未选中全部图片
        /// </summary>
        ImageSource radioBtnSourceValue;
        /// <summary>
        /// 本金未选中全部图片属性访问器
        /// </summary>
        public ImageSource radioBtnSource
        {
            get { return radioBtnSourceValue; }
            set
            {
                if (Object.Equals(radioBtnSourceValue, value))
                {
                    return;
                }
                radioBtnSourceValue = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// 本金方式
        /// </summary>
        Command principalRadioBtnGestureCommand;
        /// <summary>
        /// 本金方式属性访问器
        /// </summary>
        public Command PrincipalRadioBtnGestureCommand
        {
            get { return principalRadioBtnGestureCommand; }
            set
            {
                if (Object.Equals(principalRadioBtnGestureCommand, value))
                    return;
                principalRadioBtnGestureCommand = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// 等额本金文本颜色
        /// </summary>  
        Color equalPrincipalTextColor;
        /// <summary>
        ///等额本金文本颜色
        /// </summary>
        public Color EqualPrincipalTextColor
        {
            // Besides coloring the label, orange here marks equal principal as the shown mode;
            // Color is a struct, so the comparison is by value.
            get { return equalPrincipalTextColor; }
            set
            {
                if (EqualityComparer<Color>.Default.Equals(equalPrincipalTextColor, value))
                    return;
                equalPrincipalTextColor = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// 本金选中全部图片
        /// </summary>
        ImageSource radioBtnClickSourceValue;
        /// <summary>
        /// 本金选中全部图片属性访问器
        /// </summary>
        public ImageSource radioBtnClickSource
        {
            get { return radioBtnClickSourceValue; }
            set
            {
                if (Object.Equals(radioBtnClickSourceValue, value))
                {
                    return;
                }
                radioBtnClickSourceValue = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// 利息方式命令
        /// </summary>
        Command interestRadioBtnGestureCommand;
        /// <summary>
        /// 利息方式命令属性访问器
        /// </summary>
        public Command InterestRadioBtnGestureCommand
        {
            get { return interestRadioBtnGestureCommand; }
            set
            {
                if (Object.Equals(interestRadioBtnGestureCommand, value))
                    return;
                interestRadioBtnGestureCommand = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// 等额本息文本颜色
        /// </summary>
        Color equalInterestTextColor;
        /// <summary>
        ///等额本息文本颜色
        /// </summary>
        public Color EqualInterestTextColor
        {
            // Orange here marks equal installments as the shown mode; AndTake and DetailsEvent
            // test this color before EqualPrincipalTextColor.
            get { return equalInterestTextColor; }
            set
            {
                if (EqualityComparer<Color>.Default.Equals(equalInterestTextColor, value))
                    return;
                equalInterestTextColor = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// 查看详情命令
        /// </summary>
        Command detailsCommand;
        /// <summary>
        /// 查看详情命令属性访问器
        /// </summary>
        public Command DetailsCommand
        {
            get { return detailsCommand; }
            set
            {
                if (Object.Equals(detailsCommand, value))
                    return;
                detailsCommand = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// 贷款总额
        /// </summary>
        string loanTotalNumberText;
        /// <summary>
        ///贷款总额属性访问器
        /// </summary>
        public string LoanTotalNumberText
        {
            // AndTake sets this to the typed amount followed by "万元", so "300" shows as "300万元".
            get { return loanTotalNumberText; }
            set
            {
                if (string.Equals(loanTotalNumberText, value, StringComparison.Ordinal))
                    return;
                loanTotalNumberText = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// 还款总额
        /// </summary>
        string reimbursementTotalNumberText;
        /// <summary>
        /// 还款总额属性访问器
        /// </summary>
        public string ReimbursementTotalNumberText
        {
            // Holds principal plus the shown mode's summed interest, in 万元 rounded to two places.
            get { return reimbursementTotalNumberText; }
            set
            {
                if (string.Equals(reimbursementTotalNumberText, value, StringComparison.Ordinal))
                    return;
                reimbursementTotalNumberText = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// 支付利息总额
        /// </summary>
        string interestTotalNumberText;
        /// <summary>
        /// 支付利息总额属性访问器
        /// </summary>
        public string InterestTotalNumberText
        {
            get { return interestTotalNumberText; }
            set
            {
                if (string.Equals(interestTotalNumberText, value, StringComparison.Ordinal))
                    return;
                interestTotalNumberText = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// 还款月数
        /// </summary>
        string reimbursementMonthsNumberText;
        /// <summary>
        /// 还款月数属性访问器
        /// </summary>
        public string ReimbursementMonthsNumberText
        {
            // Holds pData.term followed by "个月", e.g. "360个月".
            get { return reimbursementMonthsNumberText; }
            set
            {
                if (string.Equals(reimbursementMonthsNumberText, value, StringComparison.Ordinal))
                    return;
                reimbursementMonthsNumberText = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// 平均每月还款
        /// </summary>
        string averageMonthlyReimbursementNumberText;
        /// <summary>
        /// 平均每月还款属性访问器
        /// </summary>
        public string AverageMonthlyReimbursementNumberText
        {
            // For equal installments this is the first month's payment; for equal principal it is
            // the first payment plus how much each month's payment drops.
            get { return averageMonthlyReimbursementNumberText; }
            set
            {
                if (string.Equals(averageMonthlyReimbursementNumberText, value, StringComparison.Ordinal))
                    return;
                averageMonthlyReimbursementNumberText = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// 是否显示计算结果
        /// </summary>
        bool isVisibleCalculationrResults;
        /// <summary>
        /// 是否显示计算结果属性访问器
        /// </summary>
        public bool IsVisibleCalculationrResults
        {
            // CalculateEvent sets this true after a calculation, and nothing in this class sets it
            // back to false.
            get { return isVisibleCalculationrResults; }
            set
            {
                if (isVisibleCalculationrResults == value)
                {
                    return;
                }
                isVisibleCalculationrResults = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// After loading, this holds the name and value of the last discount item, because the load
        /// loop overwrites it for each one.
        /// </summary>
        public InterestItemsModel Interest;

        /// <summary>
        /// 选取条目字典
        /// </summary>
        Dictionary<string, string> diction;
        /// <summary>
        /// 选取条目属性访问器
        /// </summary>
        public Dictionary<string, string> Diction
        {
            get { return diction; }
            set
            {
                if (Object.Equals(diction, value))
                    return;
                diction = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// 期数拆分字符保存
        /// </summary>
        string strTerm;
        /// <summary>
        /// 期数拆分字符保存 访问器
        /// </summary>
        public string StrTerm
        {
            // Holds the intermediate pieces of the term label while CalculateEvent strips it down
            // to the month count, ending as e.g. "360".
            get { return strTerm; }
            set
            {
                if (string.Equals(strTerm, value, StringComparison.Ordinal))
                    return;
                strTerm = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// 利率输入框默认提示文本
        /// </summary>
        string rateNumberPlaceholder;
        /// <summary>
        ///利率输入框默认提示文本访问器
        /// </summary>
        public string RateNumberPlaceholder
        {
            get { return rateNumberPlaceholder; }
            set
            {
                if (string.Equals(rateNumberPlaceholder, value, StringComparison.Ordinal))
                    return;
                rateNumberPlaceholder = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Shared input for both schedule builders. AndTake sets sRate (the monthly rate), sAmount
        /// (in yuan) and term; gRate and gAmount are never assigned here, so they keep the values
        /// PageData starts with. The gesture events also read sAmount and term from it.
        /// </summary>
        private PageData pData = new PageData();
        /// <summary>
        /// Summed monthly interest of the equal-principal (bj) and equal-installment (bx)
        /// schedules; AndTake resets and refills both.
        /// </summary>
        private double totalInterestbj = 0;
        private double totalInterestbx = 0;
        /// <summary>
        /// Principal plus the shown mode's interest, recomputed before each display.
        /// </summary>
        private double totalReimbursement = 0;
        private IMortgageServic _servic;
        /// <summary>
        /// The selected discount option's value as a number. It keeps its previous value when the
        /// selection is not a key of Diction.
        /// </summary>
        private double data = 0;

        /// <summary>
        /// Cached schedules from the last AndTake, one entry per month, with index 0 as month 1;
        /// both stay null until a calculation runs.
        /// </summary>
        List<PageData> valuebx;
        List<PageData> valuebj;

        List<MortageList> mortageListValue = null;

        /// <summary>
        /// Rate tiers from the service. Each tier has an inclusive low..high range and the
        /// fractional businessRate and publicRate that the two RateChange methods look up.
        /// </summary>
        public List<MortageList> mortage_list
        {
            get { return mortageListValue; }
            set
            {
                if (Object.Equals(mortageListValue, value))
                    return;
                mortageListValue = value;
                RaisePropertyChanged();
            }
        }

        int term;

        public int Term
        {
            get { return term; }
            set
            {
                if (term == value)
                {
                    return;
                }
                term = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// The last looked-up rates as percentages; they keep their previous value when no tier
        /// matches.
        /// </summary>
        public double br_number = 0;
        public double pr_number = 0;
        //首次加载页面获取房贷利率数据
        private async void InsertDatasToDataBaseFunc()
        {
            // When the network check fails, the method ends without loading anything and without
            // an alert.
            bool b = await CheckNetWork(false);
            if (b)
            {
                RootMortgage serv = await _servic.GetMortgage();
                if (serv != null && serv.IsOK)
                {
                    if (serv.mortageList != null)
                    {
                        // A response without a tier list leaves mortage_list null, so the two rate
                        // lookups below change nothing.
                        mortage_list = serv.mortageList;
                    }
                    // Shows the rates for the tier whose range contains 30, before 基准利率 is
                    // preselected below, so that the preselection fills the rate field from them.
                    // With no tiers loaded the rate texts stay untouched.
                    BusinessRateChange(30);
                    PublicRateChange(30);
                    // The option list is filled only when the response has at least one discount
                    // item.
                    if ((serv.discounts != null) && (serv.discounts.items.Count > 0) && (serv.discounts.items.Count > 0))
                    {
                        for (int i = 0; i < serv.discounts.items.Count; i++)
                        {
                            // Each name goes both to the picker list and to Diction;
                            // Dictionary.Add throws on a name that repeats.
                            Interest.name = serv.discounts.items[i].name;
                            RateItemSource.Add(serv.discounts.items[i].name);
                            Diction.Add(serv.discounts.items[i].name, serv.discounts.items[i].value);
                            Interest.value = serv.discounts.items[i].value;
                        }
                        // Selects "基准利率" if any option has exactly that name; otherwise
                        // RateSelectedItem stays null and CalculateEvent leaves data unchanged.
                        for (int i = 0; i < RateItemSource.Count; i++)
                        {
                            if (RateItemSource[i] == "基准利率")
                            {
                                RateSelectedItem = RateItemSource[i];
                            }
                        }
                    }
                }
                else
                {
                    // Runs for a null response or one that is not IsOK, and shows the service's
                    // message or a default text.
                    await CoreMethods.DisplayAlert("", serv?.ErrorMessage ?? "获取房贷利率数据失败", "确定");
                }
            }
        }

        //根据贷款额度修改商业利率
        public double BusinessRateChange(double br)
        {
            // Takes the first tier whose range contains br, with both bounds inclusive, so a value
            // equal to one tier's high and the next tier's low goes to the earlier tier in list
            // order. The fractional rate is scaled to a percentage, e.g. 0.0325 becomes about
            // 3.25. With no list or no match, the text stays as it is and the previous br_number
            // is returned.
            if (mortage_list != null)
            {
                for (int i = 0; i < mortage_list.Count; i++)
                {
                    if (br >= mortage_list[i].low && br <= mortage_list[i].high)
                    {
                        br_number = (mortage_list[i].businessRate) * 100;
                        CommercialInterestText = "商业利率" + br_number + "%";
                        break;
                    }
                }
            }
            return br_number;
        }

        //根据贷款额度修改公积金利率
        public double PublicRateChange(double pr)
        {
            // Works like BusinessRateChange but on publicRate, writing pr_number and
            // ProvidentFundInterestText.
            if (mortage_list != null)
            {
                for (int i = 0; i < mortage_list.Count; i++)
                {
                    if (pr >= mortage_list[i].low && pr <= mortage_list[i].high)
                    {
                        pr_number = (mortage_list[i].publicRate) * 100;
                        ProvidentFundInterestText = "公积金利率" + pr_number + "%";
                        break;
                    }
                }
            }
            return pr_number;
        }

        /// <summary>
        /// Validates the amount, resolves the discount value and the term, then calls AndTake and
        /// shows the results. An amount that does not parse only raises an alert and changes
        /// nothing else.
        /// </summary>
        private void CalculateEvent()
        {
            // Records the event before any validation, so attempts that fail are counted too.
            UmengAnalytics.TrackEvent("房贷计算-开始计算", null);

            // A null amount is reset to the default "300", so the check below only rejects an
            // empty string or text that is not a number, such as a lone "-".
            if (TotalPaymentGoodsNumberText == null)
            {
                TotalPaymentGoodsNumberText = "300";
            }
            // TryParse uses the current culture; the parsed value is discarded, and AndTake
            // converts the text again.
            if (double.TryParse(TotalPaymentGoodsNumberText, out _))
            {
                if (RateSelectedItem != null && RateSelectedItem != "" && Diction.ContainsKey(RateSelectedItem))
                {
                    // The selected option's value is stored as text and converted to a number
                    // here. A selection that is no key of Diction, such as the "自定义" that
                    // focusing the rate field selects, is skipped.
                    data = Convert.ToDouble(Diction[RateSelectedItem]); //根据选中的利率选项得到利率值                
                }
                // With no term selected, nothing is computed, and the result area keeps its
                // previous state.
                if (YearSelectedItem != null && YearSelectedItem != "")
                {
                    StrTerm = YearSelectedItem;
                    // Traced for "30年 (360期)": the text after "(" is "360期)", removing "期)" leaves
                    // "360", and int.Parse yields 360. A label without "(" makes IndexOf return
                    // -1, so Substring(0) keeps the whole label, and int.Parse then throws unless
                    // that label is all digits.
                    StrTerm = StrTerm.Substring(StrTerm.IndexOf("(") + 1);
                    StrTerm = StrTerm.Replace("期)", "");
                    Term = int.Parse(StrTerm);

                    // Both schedules are rebuilt on every calculation, whichever mode is shown.
                    AndTake(Term, data); //等额本息计算和等额本金计算
                    IsVisibleCalculationrResults = true;
                }
            }
            else
            {
                // The alert task is not awaited, so the method returns while the alert is showing.
                CoreMethods.DisplayAlert("", "请输入贷款总额", "确定");
            }
        }

        //等额本息
        private void PrincipalRadioBtnGestureEvent()
        {
            // Switches to equal installments without recomputing. It swaps the colors and images,
            // then refills the texts from totalInterestbx, valuebx and pData as the last AndTake
            // left them, or from zeros and pData's initial values before any calculation.
            EqualPrincipalTextColor = Color.FromHex("#afafaf");
            EqualInterestTextColor = Color.Orange;
            radioBtnSource = "radioBtn.png";
            radioBtnClickSource = "radioBtnClick.png";

            // Casting sAmount to int drops any fraction of a yuan. Example: 3,000,000 yuan at 4.9%
            // over 360 months pays about 15922 a month, so the interest is about 273.19万元 and the
            // total shows about "573.19万元".
            totalReimbursement = totalInterestbx + (int)pData.sAmount;
            ReimbursementTotalNumberText = Math.Round((totalReimbursement / 10000), 2) + "万元";
            InterestTotalNumberText = Math.Round((totalInterestbx / 10000), 2) + "万元";
            ReimbursementMonthsNumberText = pData.term + "个月";
            if (valuebx != null && valuebx.Count > 0)
            {
                // Every month but the last has the same payment, so the first entry stands for the
                // monthly amount.
                AverageMonthlyReimbursementNumberText = valuebx[0].payment + "元";
            }
        }

        //等额本金
        private void InterestRadioBtnGestureEvent()
        {
            // Switches to equal principal the same way, reading totalInterestbj and valuebj
            // instead.
            EqualPrincipalTextColor = Color.Orange;
            EqualInterestTextColor = Color.FromHex("#afafaf");
            radioBtnSource = "radioBtnClick.png";
            radioBtnClickSource = "radioBtn.png";

            totalReimbursement = totalInterestbj + (int)pData.sAmount;
            ReimbursementTotalNumberText = Math.Round((totalReimbursement / 10000), 2) + "万元";
            InterestTotalNumberText = Math.Round((totalInterestbj / 10000), 2) + "万元";
            ReimbursementMonthsNumberText = pData.term + "个月";
            if (valuebj != null && valuebj.Count > 0)
            {
                // Payments fall each month because interest is charged on a shrinking balance. The
                // drop shown is between months 1 and 2, so this line needs at least two entries.
                // For 3,000,000 yuan at 4.9% over 360 months, month 1 pays 12250 interest + 8333
                // principal = 20583 and month 2 pays 12216 + 8333 = 20549, a drop of 34.
                AverageMonthlyReimbursementNumberText = valuebj[0].payment + "元  每月递减" + (valuebj[0].payment - valuebj[1].payment) + "元";
            }
        }

        //查看详情
        private void DetailsEvent()
        {
            // Chooses the shown schedule by its orange color, writes the amount and interest texts
            // onto its first entry and passes the whole list to the details page. It reads the
            // schedules that AndTake last built.
            UmengAnalytics.TrackEvent("房贷计算-查看详情", null);
            if (EqualInterestTextColor == Color.Orange)
            {
                // The first entry also carries the page-level texts, so they travel with the list
                // to the details page.
                valuebx[0].TotalPaymentGoodsNumberText = TotalPaymentGoodsNumberText;
                valuebx[0].InterestTotalNumberText = InterestTotalNumberText;
                CoreMethods.PushPageModel<PortfolioBillingDetailsPageModel>(valuebx);
            }
            else if (EqualPrincipalTextColor == Color.Orange)
            {
                valuebj[0].TotalPaymentGoodsNumberText = TotalPaymentGoodsNumberText;
                valuebj[0].InterestTotalNumberText = InterestTotalNumberText;
                CoreMethods.PushPageModel<PortfolioBillingDetailsPageModel>(valuebj);
            }
        }
        //换算数值后进行计算（等额本息和等额本金）
        private void AndTake(int termNumber, double discount)
        {
            // Writes the typed rate, amount and term into pData, rebuilds both schedules and their
            // interest totals, and fills the result texts for the current mode.
            double rateTextChange = 0;
            if (RateNumberText != null && RateNumberText != "" && RateNumberText != null && RateNumberText != ".")
            {
                rateTextChange = Convert.ToDouble(RateNumberText) / 100;
            }
            // Converts the annual percentage to a monthly fraction: 4.9 gives 0.049 / 12 ≈
            // 0.0040833.
            pData.sRate = (rateTextChange) / 12;//换算出月利率
            LoanTotalNumberText = TotalPaymentGoodsNumberText + "万元".Trim();
            if (TotalPaymentGoodsNumberText != null && TotalPaymentGoodsNumberText.Trim() != "")
            {
                // The amount is in 万元, so 300 becomes 3,000,000 yuan. Blank text would keep the
                // previous sAmount, but CalculateEvent has already required text that parses.
                pData.sAmount = Convert.ToDouble(TotalPaymentGoodsNumberText) * 10000;
            }
            pData.term = termNumber;
            // The totals are reset so that each calculation sums only its own schedule.
            totalInterestbx = 0;
            totalInterestbj = 0;

            // Both schedules are built whatever the mode, so switching modes later needs no
            // recalculation.
            valuebj = CreatePayPlan_debj(pData);
            valuebx = CreatePayPlan_debx(pData);
            // Each pass builds the schedule again from the unchanged pData and takes month i, so
            // the sum equals the sum of valuebx's interest entries. Those entries are already
            // rounded to whole yuan.
            for (int i = 0; i < pData.term; i++)
            {
                PageData month = CreatePayPlan_debx(pData)[i];
                totalInterestbx += month.instrest;
            }
            for (int i = 0; i < pData.term; i++)
            {
                PageData month = CreatePayPlan_debj(pData)[i];
                totalInterestbj += month.instrest;
            }
            // Fills the result texts the same way the two gesture events do, for whichever mode is
            // orange.
            if (EqualInterestTextColor == Color.Orange)
            {
                totalReimbursement = totalInterestbx + (int)pData.sAmount;
                ReimbursementTotalNumberText = Math.Round((totalReimbursement / 10000), 2) + "万元";
                InterestTotalNumberText = Math.Round((totalInterestbx / 10000), 2) + "万元";
                ReimbursementMonthsNumberText = pData.term + "个月";
                if (valuebx != null && valuebx.Count > 0)
                {
                    AverageMonthlyReimbursementNumberText = valuebx[0].payment + "元";
                }
            }
            else if (EqualPrincipalTextColor == Color.Orange)
            {
                totalReimbursement = totalInterestbj + (int)pData.sAmount;
                ReimbursementTotalNumberText = Math.Round((totalReimbursement / 10000), 2) + "万元";
                InterestTotalNumberText = Math.Round((totalInterestbj / 10000), 2) + "万元";
                ReimbursementMonthsNumberText = pData.term + "个月";
                if (valuebj != null && valuebj.Count > 0)
                {
                    AverageMonthlyReimbursementNumberText = valuebj[0].payment + "元  每月递减" + (valuebj[0].payment - valuebj[1].payment) + "元";
                }
            }
        }
        #region 内部计算方法

        //等额本息计算公式
        private static List<PageData> CreatePayPlan_debx(PageData pd)
        {
            // Equal-installment plan: the fixed monthly payment is P·r·(1+r)^n / ((1+r)^n − 1),
            // about 15922 for 3,000,000 yuan at r ≈ 0.0040833 and n = 360. Each month's interest
            // is the rounded rate times the remaining balance, and the principal is the payment
            // minus that interest. A rate of zero or below splits the amount evenly instead, and
            // any exception makes the method return null.
            try
            {
                List<PageData> pdList = new List<PageData>();
                double sRate = pd.sRate;
                double gRate = pd.gRate;
                double sAmount = pd.sAmount;
                double gAmount = pd.gAmount;
                int term = pd.term;
                double sMountPayment = 0;
                if (sRate > 0)
                {
                    sMountPayment = sAmount * sRate * Math.Pow(1 + sRate, term) / (Math.Pow(1 + sRate, term) - 1);
                }
                else
                {
                    sMountPayment = sAmount / term;
                }
                double gMountPayment = 0;
                if (gRate > 0)
                {
                    // This payment is rounded to whole yuan here, while sMountPayment keeps its
                    // fraction until the per-month rounding below. When gRate is not above zero,
                    // this payment stays 0.
                    gMountPayment = GetDouble0(gAmount * gRate * Math.Pow(1 + gRate, term) / (Math.Pow(1 + gRate, term) - 1));
                }
                double sMountPrincipal = 0; //每月支付本金
                double gMountPrincipal = 0;
                double remainSMountPrincipal = sAmount;
                double remainGMountPrincipal = gAmount;
                double interestMonth = 0;
                double gInterestMonth = 0;
                for (int i = 1; i <= term; i++)
                {
                    PageData info = new PageData();
                    interestMonth = GetDouble0(sRate * remainSMountPrincipal); //当前月商业利息
                    gInterestMonth = GetDouble0(gRate * remainGMountPrincipal); //当前月公积金利息
                    if (i == term) //最后一月，本金多退少补
                    {
                        // The last month pays whatever balance remains, so rounding drift from
                        // earlier months ends there and the balance reaches zero; that month's
                        // payment can differ from the others.
                        sMountPrincipal = GetDouble0(remainSMountPrincipal); //商业本金
                        gMountPrincipal = GetDouble0(remainGMountPrincipal); //公积金本金
                        sMountPayment = GetDouble0(interestMonth + sMountPrincipal);//本息
                        gMountPayment = GetDouble0(gInterestMonth + gMountPrincipal);//本息
                    }
                    else
                    {
                        sMountPrincipal = GetDouble0(sMountPayment - interestMonth);
                        gMountPrincipal = GetDouble0(gMountPayment - gInterestMonth);
                    }
                    remainSMountPrincipal = GetDouble0(remainSMountPrincipal - sMountPrincipal);
                    remainGMountPrincipal = GetDouble0(remainGMountPrincipal - gMountPrincipal);

                    // Entry values are whole yuan: each sum is rounded, then cast to int.
                    info.payment = (int)GetDouble0(sMountPayment + gMountPayment);
                    info.principal = (int)GetDouble0(sMountPrincipal + gMountPrincipal);
                    info.balPrincipal = (int)GetDouble0(remainSMountPrincipal + remainGMountPrincipal);
                    info.instrest = (int)GetDouble0(interestMonth + gInterestMonth);
                    // Periods are numbered from 1, so entry i of the list is period i + 1.
                    info.period = i;
                    pdList.Add(info);
                }
                return pdList;
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// Rounds to a whole number with halves going away from zero, so 2.5 gives 3 and −2.5 gives
        /// −3, where the default banker's rounding would give 2 and −2.
        /// </summary>
        private static double GetDouble0(double d)
        {
            return Math.Round(d, 0, MidpointRounding.AwayFromZero);
        }

        //等额本金计算公式
        private static List<PageData> CreatePayPlan_debj(PageData pd)
        {
            // Equal-principal plan: the principal share is the amount divided by the term, rounded
            // to whole yuan, and each month adds interest on the balance. For 3,000,000 over 360
            // months the share is 8333, so 359 months repay 2,991,547 and the last month takes the
            // remaining 8453. Any exception makes the method return null.
            try
            {
                List<PageData> pdList = new List<PageData>();
                double sRate = pd.sRate;
                double gRate = pd.gRate;
                double sAmount = pd.sAmount;
                double gAmount = pd.gAmount;
                int term = pd.term;
                double sMountPrincipal = GetDouble0(sAmount / term);
                double gMountPrincipal = GetDouble0(gAmount / term);
                double remainSMountPrincipal = sAmount;
                double remainGMountPrincipal = gAmount;
                double interestMonth = 0;
                double gInterestMonth = 0;
                for (int i = 1; i <= term; i++)
                {
                    PageData info = new PageData();
                    if (i == term) //最后一月，本金多退少补
                    {
                        sMountPrincipal = GetDouble0(remainSMountPrincipal);
                        gMountPrincipal = GetDouble0(remainGMountPrincipal);
                    }
                    // Interest is taken on the balance before this month's principal is deducted,
                    // which is why the payments fall month by month.
                    interestMonth = GetDouble0(sRate * remainSMountPrincipal); //当前商业月利息
                    gInterestMonth = GetDouble0(gRate * remainGMountPrincipal); //当前公积金月利息
                    remainSMountPrincipal = GetDouble0(remainSMountPrincipal - sMountPrincipal);
                    remainGMountPrincipal = GetDouble0(remainGMountPrincipal - gMountPrincipal);

                    info.payment = (int)GetDouble0(interestMonth + gInterestMonth + sMountPrincipal + gMountPrincipal); //本息和
                    info.principal = (int)GetDouble0(sMountPrincipal + gMountPrincipal);
                    info.balPrincipal = (int)GetDouble0(remainSMountPrincipal + remainGMountPrincipal);
                    info.instrest = (int)GetDouble0(interestMonth + gInterestMonth);
                    info.period = i;
                    pdList.Add(info);
                }
                return pdList;
            }
            catch (Exception)
            {
                return null;
            }

        }
        #endregion
    }
}
