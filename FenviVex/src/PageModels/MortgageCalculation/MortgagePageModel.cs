/*
 * Backs a mortgage calculator page. On creation it loads rate tiers and named discounts from the
 * mortgage service. A calculation turns the amount (in units of 10,000 yuan), the annual
 * percentage typed as the rate and the month count from the term picker into two schedules: equal
 * instalments and equal principal. The selected mode is stored only as which text colour is
 * orange, and the radio commands swap it. AndTake writes the shared pData, both schedules and
 * their interest totals; the radio and details handlers only read them, so a calculation must run
 * first.
 */
using System;
using System.Collections.Generic;
using FreshMvvm;
using FenviVex.Common;
using Newtonsoft.Json;
using Xamarin.Forms;
using System.Collections.ObjectModel;
using FenviVex.Services;
namespace FenviVex.PageModels.MortgageCalculation
{
    public class MortgagePageModel :BasePageModel
    {
        #region 字段属性
        string totalPaymentGoodsNumberText;
        string yearSelectedItem;
        ObservableCollection<string> rateItemSource;
        string rateSelectedItem;
        string rateNumberText;
        string commercialInterestText;
        string providentFundInterestText;
        Command calculateCommand;
        Command principalRadioBtnGestureCommand;
        Command interestRadioBtnGestureCommand;
        Command detailsCommand;
        string loanTotalNumberText;
        string reimbursementTotalNumberText;
        string interestTotalNumberText;
        string reimbursementMonthsNumberText;
        string averageMonthlyReimbursementNumberText;
        Color equalPrincipalTextColor;
        Color equalInterestTextColor;
        bool isVisibleCalculationrResults;
        ImageSource _radioBtnClickSource;
        ImageSource _radioBtnSource;
        Dictionary<string, string> _diction;
        /// <summary>
        /// These hold the interest totals of the last calculation for each schedule, in whole yuan,
        /// plus the last shown total repayment. Keeping both totals lets a mode switch redisplay
        /// without recomputing.
        /// </summary>
        double TotalInterestbj = 0;
        double TotalInterestbx = 0;
        double TotalReimbursement = 0;
        /// <summary>
        /// These are the schedules from the last AndTake, one entry per month. They are null until
        /// a calculation has run.
        /// </summary>
        List<PageData> valuebx = null;
        List<PageData> valuebj = null;

        /// <summary>
        /// Every public setter here returns early on an equal value, comparing strings ordinally,
        /// so PropertyChanged is raised only on a real change.
        /// </summary>
        public string TotalPaymentGoodsNumberText
        {
            get { return totalPaymentGoodsNumberText; }
            set
            {
                if (string.Equals(totalPaymentGoodsNumberText, value, StringComparison.Ordinal))
                    return;
                totalPaymentGoodsNumberText = value;
                RaisePropertyChanged(nameof(TotalPaymentGoodsNumberText));
            }
        }
        public string YearSelectedItem
        {
            get { return yearSelectedItem; }
            set
            {
                if (string.Equals(yearSelectedItem, value, StringComparison.Ordinal))
                    return;
                yearSelectedItem = value;
                RaisePropertyChanged(nameof(YearSelectedItem));
            }
        }

        public ObservableCollection<string> RateItemSource
        {
            get { return rateItemSource; }
            set
            {
                if (Equals(rateItemSource, value))
                    return;

                rateItemSource = value;

                RaisePropertyChanged(nameof(RateItemSource));
            }
        }
        public string RateSelectedItem
        {
            get { return rateSelectedItem; }
            set
            {
                if (string.Equals(rateSelectedItem, value, StringComparison.Ordinal))
                    return;
                rateSelectedItem = value;
                RaisePropertyChanged(nameof(RateSelectedItem));
            }
        }
        public string RateNumberText
        {
            get { return rateNumberText; }
            set
            {
                if (string.Equals(rateNumberText, value, StringComparison.Ordinal))
                    return;
                rateNumberText = value;
                RaisePropertyChanged(nameof(RateNumberText));
            }
        }
        public string CommercialInterestText
        {
            get { return commercialInterestText; }
            set
            {
                if (string.Equals(commercialInterestText, value, StringComparison.Ordinal))
                    return;
                commercialInterestText = value;
                RaisePropertyChanged(nameof(CommercialInterestText));
            }
        }
        public string ProvidentFundInterestText
        {
            get { return providentFundInterestText; }
            set
            {
                if (string.Equals(providentFundInterestText, value, StringComparison.Ordinal))
                    return;
                providentFundInterestText = value;
                RaisePropertyChanged(nameof(ProvidentFundInterestText));
            }
        }

        public Command CalculateCommand
        {
            get { return calculateCommand; }
            set
            {
                if (Equals(calculateCommand, value))
                    return;
                calculateCommand = value;
                RaisePropertyChanged(nameof(CalculateCommand));
            }
        }
        public Command PrincipalRadioBtnGestureCommand
        {
            get { return principalRadioBtnGestureCommand; }
            set
            {
                if (Equals(principalRadioBtnGestureCommand, value))
                    return;

                principalRadioBtnGestureCommand = value;
                RaisePropertyChanged(nameof(PrincipalRadioBtnGestureCommand));
            }
        }
        public Command InterestRadioBtnGestureCommand
        {
            get { return interestRadioBtnGestureCommand; }
            set
            {
                if (Equals(interestRadioBtnGestureCommand, value))
                    return;

                interestRadioBtnGestureCommand = value;
                RaisePropertyChanged(nameof(InterestRadioBtnGestureCommand));
            }
        }
        public Command DetailsCommand
        {
            get { return detailsCommand; }
            set
            {
                if (Equals(detailsCommand, value))
                    return;
                detailsCommand = value;
                RaisePropertyChanged(nameof(DetailsCommand));
            }
        }

        public string LoanTotalNumberText
        {
            get { return loanTotalNumberText; }
            set
            {
                if (string.Equals(loanTotalNumberText, value, StringComparison.Ordinal))
                    return;
                loanTotalNumberText = value;
                RaisePropertyChanged(nameof(LoanTotalNumberText));
            }
        }
        public string ReimbursementTotalNumberText
        {
            get { return reimbursementTotalNumberText; }
            set
            {
                if (string.Equals(reimbursementTotalNumberText, value, StringComparison.Ordinal))
                    return;
                reimbursementTotalNumberText = value;
                RaisePropertyChanged(nameof(ReimbursementTotalNumberText));
            }
        }
        public string InterestTotalNumberText
        {
            get { return interestTotalNumberText; }
            set
            {
                if (string.Equals(interestTotalNumberText, value, StringComparison.Ordinal))
                    return;
                interestTotalNumberText = value;
                RaisePropertyChanged(nameof(InterestTotalNumberText));
            }
        }
        public string ReimbursementMonthsNumberText
        {
            get { return reimbursementMonthsNumberText; }
            set
            {
                if (string.Equals(reimbursementMonthsNumberText, value, StringComparison.Ordinal))
                    return;
                reimbursementMonthsNumberText = value;
                RaisePropertyChanged(nameof(ReimbursementMonthsNumberText));
            }
        }
        public string AverageMonthlyReimbursementNumberText
        {
            get { return averageMonthlyReimbursementNumberText; }
            set
            {
                if (string.Equals(averageMonthlyReimbursementNumberText, value, StringComparison.Ordinal))
                    return;
                averageMonthlyReimbursementNumberText = value;
                RaisePropertyChanged(nameof(AverageMonthlyReimbursementNumberText));
            }
        }
        /// <summary>
        /// Whichever of the two colours is Color.Orange is the mode switch read by AndTake and
        /// DetailsEvent. Orange on EqualInterestTextColor means equal instalments
        /// (CreatePayPlan_debx); orange on EqualPrincipalTextColor means equal principal
        /// (CreatePayPlan_debj).
        /// </summary>
        public Color EqualPrincipalTextColor
        {
            get { return equalPrincipalTextColor; }
            set
            {
                if (EqualityComparer<Color>.Default.Equals(equalPrincipalTextColor, value))
                    return;

                equalPrincipalTextColor = value;
                RaisePropertyChanged(nameof(EqualPrincipalTextColor));
            }
        }
        public Color EqualInterestTextColor
        {
            get { return equalInterestTextColor; }
            set
            {
                if (EqualityComparer<Color>.Default.Equals(equalInterestTextColor, value))
                    return;
                equalInterestTextColor = value;
                RaisePropertyChanged(nameof(EqualInterestTextColor));
            }
        }
        public bool IsVisibleCalculationrResults
        {
            get { return isVisibleCalculationrResults; }
            set
            {
                if (isVisibleCalculationrResults == value)
                    return;
                isVisibleCalculationrResults = value;
                RaisePropertyChanged(nameof(IsVisibleCalculationrResults));
            }
        }
        /// <summary>
        /// The mode handlers swap "radioBtn.png" and "radioBtnClick.png" between this pair of
        /// sources.
        /// </summary>
        public ImageSource radioBtnClickSource
        {
            get { return _radioBtnClickSource; }
            set
            {
                if (Equals(_radioBtnClickSource, value))
                    return;
                _radioBtnClickSource = value;
                RaisePropertyChanged(nameof(radioBtnClickSource));
            }
        }
        public ImageSource radioBtnSource
        {
            get { return _radioBtnSource; }
            set
            {
                if (Equals(_radioBtnSource, value))
                    return;
                _radioBtnSource = value;
                RaisePropertyChanged(nameof(radioBtnSource));
            }
        }

        /// <summary>
        /// Maps each discount name shown in RateItemSource to its value, kept as a string. It is
        /// filled by InsertDatasToDataBaseFunc.
        /// </summary>
        public Dictionary<string, string> diction
        {
            get { return _diction; }
            set
            {
                if (Equals(_diction, value))
                    return;
                _diction = value;
                RaisePropertyChanged(nameof(diction));
            }
        }
        public IMortgageServic _servic;
        /// <summary>
        /// Ends up holding the name and value of the last discount item loaded, because each item
        /// overwrites it in turn.
        /// </summary>
        public InterestItemsModel Interest;
        /// <summary>
        /// Holds the value of the last selected discount that was found in diction. It keeps its
        /// previous value when the current selection has no entry.
        /// </summary>
        double data = 0;
        string _strTerm;
        int _term;
        /// <summary>
        /// These are the last matched tier rates as percentages. They keep their previous values
        /// when no tier contains the queried number.
        /// </summary>
        public double br_number = 0;
        public double pr_number = 0;
        /// <summary>
        /// A single input record reused by every calculation. AndTake overwrites sRate, sAmount and
        /// term; gRate and gAmount are not set in this class, so the provident-fund parts of both
        /// schedules use whatever values it starts with.
        /// </summary>
        PageData pData = new PageData();
        /// <summary>
        /// Rate tiers from the service. Each tier has an inclusive low..high range with business
        /// and public rates stored as fractions.
        /// </summary>
        List<MortageList> _mortage_list;

        public string strTerm
        {
            get { return _strTerm; }
            set
            {
                if (string.Equals(_strTerm, value, StringComparison.Ordinal))
                    return;
                _strTerm = value;
                RaisePropertyChanged(nameof(strTerm));
            }
        }
        public int term
        {
            get { return _term; }
            set
            {
                if (_term == value)
                    return;
                _term = value;
                RaisePropertyChanged(nameof(term));
            }
        }
		public List<MortageList> mortage_list
		{
			get { return _mortage_list; }
			set
			{
				if (Equals(_mortage_list, value))
						return;
                    
				_mortage_list = value;
				RaisePropertyChanged(nameof(mortage_list));
			}
		}
        #endregion
        public MortgagePageModel(IMortgageServic servic)
        {
            _servic = servic;
            Interest = new InterestItemsModel();

            // Each radio command is wired to the handler that selects its own mode. The principal
            // command runs InterestRadioBtnGestureEvent, which makes EqualPrincipalTextColor
            // orange. The interest command runs PrincipalRadioBtnGestureEvent, which makes
            // EqualInterestTextColor orange.
            CalculateCommand = new Command(CalculateEvent);
            PrincipalRadioBtnGestureCommand = new Command(InterestRadioBtnGestureEvent);
            InterestRadioBtnGestureCommand = new Command(PrincipalRadioBtnGestureEvent);
            DetailsCommand = new Command(DetailsEvent);

            // The strings convert implicitly to file image sources. This starting pair matches
            // what PrincipalRadioBtnGestureEvent sets, the equal-instalment mode that the orange
            // EqualInterestTextColor below also selects.
            radioBtnClickSource = "radioBtnClick.png";
            radioBtnSource = "radioBtn.png";

            EqualPrincipalTextColor = Color.FromHex("#afafaf");
            EqualInterestTextColor = Color.Orange;


            //设置下拉框数据源
            RateItemSource = new ObservableCollection<string>();
            diction = new Dictionary<string, string>();
            // This async void call is not awaited, so the service data can arrive after the
            // constructor has returned. The picker, diction and rate texts fill in later than the
            // defaults set below.
            InsertDatasToDataBaseFunc();
            // Default term. CalculateEvent reads the month count between "(" and "期)", here 360.
            YearSelectedItem = "30年 (360期)";
            // Default amount in units of 10,000 yuan, so 300 means 3,000,000 yuan.
            TotalPaymentGoodsNumberText = "300";
        }
        /// <summary>
        /// Inserts the datas to data base func.添加数据
        /// </summary>
        async void InsertDatasToDataBaseFunc()
        {
            // When the network check fails, nothing is loaded and the discount picker stays empty.
            bool result = await CheckNetWork(false);
            if (result)
            {
                RootMortgage rootMortgage;
                RootMortgage rootMortgageResult = await _servic.GetMortgage();
                rootMortgage = rootMortgageResult;
                if (rootMortgage != null && rootMortgage.IsOK)
                {
					if (rootMortgage.mortageList != null)
					{
						mortage_list = rootMortgage.mortageList;
					}
                    // Shows the rates for the tier whose range contains 30, before 基准利率 is
                    // preselected below, so that the preselection fills the rate field from them.
                    // With no tiers loaded the rate texts stay untouched.
                    BusinessRateChange(30);
                    PublicRateChange(30);
                    if (rootMortgage.discounts != null && rootMortgage.discounts.items.Count > 0)
                    {
                        // Each discount becomes a picker entry and a diction entry. Dictionary.Add
                        // throws on a name already present, so the names must be unique.
                        for (int i = 0; i < rootMortgage.discounts.items.Count; i++)
                        {
                            Interest.name = rootMortgage.discounts.items[i].name;

                            RateItemSource.Add(rootMortgage.discounts.items[i].name);
                            diction.Add(rootMortgage.discounts.items[i].name, rootMortgage.discounts.items[i].value);
                            Interest.value = rootMortgage.discounts.items[i].value;
                        }
                        // Selects 基准利率 when it is present. Otherwise RateSelectedItem stays as it
                        // was, which is null on first load.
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
                    // Reached for a null response or one not marked IsOK. The service's
                    // ErrorMessage is shown when available, otherwise the fixed text.
                    await CoreMethods.DisplayAlert("", rootMortgage?.ErrorMessage ?? "获取数据失败", "确定");
                }
            }
        }
        /// <summary>
        /// Business the rate change.计算商业贷款的利率区间
        /// </summary>
        public double BusinessRateChange(double br)
        {
			// Scans the tiers in order and takes the first whose inclusive low..high range
			// contains br. The fractional businessRate becomes a percentage, so 0.05 gives
			// br_number 5 and the text 商业利率5%. With no match or no tiers, br_number and the text
			// keep their old values, and the old number is returned.
			if (mortage_list != null)
			{
				for (int i = 0; i < mortage_list.Count;i++ )
				{
					if(br>=mortage_list[i].low&&br<=mortage_list[i].high)
					{
						br_number = mortage_list[i].businessRate * 100;
                        CommercialInterestText = "商业利率" + br_number + "%";
                        break;
					}
				}
			}
			return br_number;
        }
        /// <summary>
        /// Publics the rate change.计算公积金贷款利率
        /// </summary>
        public double PublicRateChange(double pr)
        {
            // Uses the same first-match scan over the same tiers as BusinessRateChange, but takes
            // publicRate for the provident-fund rate text.
            if (mortage_list != null)
            {
                for (int i = 0; i < mortage_list.Count; i++)
                {
                    if (pr >= mortage_list[i].low && pr <= mortage_list[i].high)
                    {
                        pr_number = mortage_list[i].publicRate * 100;
                        ProvidentFundInterestText = "公积金利率" + pr_number + "%";
                        break;
                    }
                }
            }
            return pr_number;
        }
        /// <summary>
        /// Calculates the event.等额计算事件
        /// </summary>
        void CalculateEvent()
        {
            //判断文本框中是否为空
            if (TotalPaymentGoodsNumberText == null)
            {
                // A null amount falls back to the default 300 (万元); an empty string, or text that
                // is not a number such as a lone "-", gets the alert below instead.
                TotalPaymentGoodsNumberText = "300";
            }
            if (double.TryParse(TotalPaymentGoodsNumberText, out _))
            {
                //得到点击时利息率
                if (RateSelectedItem != null && RateSelectedItem != "")
                {
                    if (diction.ContainsKey(RateSelectedItem))
                    {
                        // A name that is not a loaded discount, such as the "自定义" that focusing
                        // the rate field selects, is skipped; the values are stored as strings and
                        // parsed here.
                        data = Convert.ToDouble(diction[RateSelectedItem]);
                    }
                }
                // An empty term selection skips the calculation without any alert, leaving earlier
                // results as they were.
                if (YearSelectedItem != null && YearSelectedItem != "")
                {
                    strTerm = YearSelectedItem;
                    // For "30年 (360期)": Substring after "(" gives "360期)", and Replace leaves
                    // "360", so term is 360 months. Text not in this shape makes int.Parse throw.
                    strTerm = strTerm.Substring(strTerm.IndexOf("(") + 1);
                    strTerm = strTerm.Replace("期)", "");
                    term = int.Parse(strTerm);
                    AndTake(term,data);
                    // Nothing in this class sets this back to false, so once shown the results
                    // stay visible.
                    IsVisibleCalculationrResults = true;
                }
            }
            else
            {
                // The alert is not awaited. Nothing is recalculated, and earlier results stay
                // shown.
                CoreMethods.DisplayAlert("", "请输入贷款总额", "确定");
            }


        }
        /// <summary>
        /// Principal radio btn gesture event.本息平均事件
        /// </summary>
        void PrincipalRadioBtnGestureEvent()
        {
            //设置点击时字体颜色
            EqualPrincipalTextColor = Color.FromHex("#afafaf");
            // Orange on EqualInterestTextColor marks equal instalments as the mode read by AndTake
            // and DetailsEvent.
            EqualInterestTextColor = Color.Orange;

            radioBtnSource = "radioBtn.png";
            radioBtnClickSource = "radioBtnClick.png";


            // A mode switch only redisplays figures from the last AndTake call; the amount, rate
            // and term are not read again. Edits made since then appear only after calculating
            // again.
            TotalReimbursement = TotalInterestbx + (int)pData.sAmount;
            ReimbursementTotalNumberText = Math.Round(TotalReimbursement / 10000, 2).ToString()+"万元";
            InterestTotalNumberText = Math.Round(TotalInterestbx / 10000, 2).ToString() + "万元";
            ReimbursementMonthsNumberText = pData.term+"个月";
            if(valuebx!=null&&valuebx.Count>0)
            {
                // With equal instalments every month but the last pays the same amount, so the
                // first payment stands for the monthly figure.
                AverageMonthlyReimbursementNumberText = valuebx[0].payment + "元";
            }
        }
        /// <summary>
        /// Interest radio btn gesture event.本金平均事件
        /// </summary>
        void InterestRadioBtnGestureEvent()
        {
            //设置点击时字体颜色
            EqualPrincipalTextColor = Color.Orange;
            // Orange on EqualPrincipalTextColor selects equal principal for AndTake and
            // DetailsEvent.
            EqualInterestTextColor = Color.FromHex("#afafaf");
            radioBtnSource = "radioBtnClick.png";
            radioBtnClickSource = "radioBtn.png";

            // Same redisplay as PrincipalRadioBtnGestureEvent, but from the equal-principal totals
            // of the last calculation.
            TotalReimbursement = TotalInterestbj + (int)pData.sAmount;
            ReimbursementTotalNumberText = Math.Round(TotalReimbursement/10000,2).ToString()+"万元";
            InterestTotalNumberText = Math.Round(TotalInterestbj / 10000, 2).ToString() + "万元";
            ReimbursementMonthsNumberText = pData.term + "个月";
            if(valuebj!=null&&valuebj.Count>0)
            {
                // Payments fall each month, and the shown drop is the first payment minus the
                // second, so this needs a schedule of at least two months. For 3,000,000 yuan at
                // 4.9% over 360 months, the first two payments are 20583 and 20549, shown as
                // 20583元 每月递减34元.
                AverageMonthlyReimbursementNumberText = valuebj[0].payment+"元  每月递减"+(valuebj[0].payment - valuebj[1].payment) +"元";
            }
        }
        /// <summary>
        /// Call the specified command.点击明细计算界面
        /// </summary>
        void DetailsEvent()
        {
            // The orange colour picks the schedule. The current amount and interest texts are
            // copied onto its first entry, and the whole list goes to the details page model. A
            // calculation must have run first, since the lists are null until then.
            if (EqualInterestTextColor == Color.Orange)
            {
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
        /// <summary>
        /// Ands the take.利息计算逻辑.
        /// </summary>
        /// <param name="termNumber">Term number.</param>
        void AndTake(int termNumber, double discount)
        {
            //获得文本框的值并且转成double类型
            double value = 0;

            if(RateNumberText!=null&&RateNumberText!=""&&RateNumberText!=null&&RateNumberText!=".")
            {
                value = Convert.ToDouble(RateNumberText) / 100;
            }
            //月利息
            pData.sRate = value/ 12;

            LoanTotalNumberText = TotalPaymentGoodsNumberText + "万元".Trim();
            //还款总额
            if (TotalPaymentGoodsNumberText != null && TotalPaymentGoodsNumberText.Trim() != "")
            {
                // Amounts are entered in 万 (10,000 yuan), so "300" makes sAmount 3,000,000.
                pData.sAmount = Convert.ToDouble(TotalPaymentGoodsNumberText) * 10000;
            }
            //贷款年数
            pData.term = termNumber;
            //计算利息
            TotalInterestbx = 0;
            // Both totals are reset because the loops below add to them. Both schedules are built
            // on every calculation, so either mode can later be shown without recalculating.
            TotalInterestbj = 0;
            valuebj = CreatePayPlan_debj(pData);
            valuebx = CreatePayPlan_debx(pData);
            // Each total is the sum of the monthly interest as already rounded to whole yuan, so
            // it can differ slightly from an unrounded total.
            for (int i = 0; i < pData.term; i++)
            {
                PageData data = CreatePayPlan_debx(pData)[i];
                TotalInterestbx += data.instrest;
            }
            for (int i = 0; i < pData.term; i++)
            {
                PageData data = CreatePayPlan_debj(pData)[i];
                TotalInterestbj += data.instrest;
            }

            //判断那种利息计算
            if (EqualInterestTextColor == Color.Orange)
            {
                // Displays the same way as the mode handlers, with the schedule chosen by which
                // colour is orange. Casting sAmount to int drops any fraction of a yuan.
                TotalReimbursement = TotalInterestbx + (int)pData.sAmount;
                ReimbursementTotalNumberText = Math.Round(TotalReimbursement / 10000, 2).ToString() + "万元";
                InterestTotalNumberText = Math.Round(TotalInterestbx/ 10000, 2).ToString() + "万元";
                ReimbursementMonthsNumberText = pData.term + "个月";
                if (valuebx != null && valuebx.Count > 0)
                {
                    AverageMonthlyReimbursementNumberText = valuebx[0].payment + "元";
                }
            }
            else if (EqualPrincipalTextColor == Color.Orange)
            {
                TotalReimbursement = TotalInterestbj + (int)pData.sAmount;
                ReimbursementTotalNumberText = Math.Round(TotalReimbursement / 10000, 2).ToString() + "万元";
                InterestTotalNumberText = Math.Round(TotalInterestbj / 10000, 2).ToString() + "万元";
                ReimbursementMonthsNumberText = pData.term + "个月";
                if (valuebj != null && valuebj.Count > 0)
                {
                    AverageMonthlyReimbursementNumberText = valuebj[0].payment + "元  每月递减" + (valuebj[0].payment - valuebj[1].payment) + "元";
                }
            }
        }

        /// <summary>
        /// Creates the pay plan debx 等额本息
        /// </summary>
        /// <returns>The pay plan debx.</returns>
        /// <param name="pd">Pd.</param>
        static List<PageData> CreatePayPlan_debx(PageData pd)
        {
            // Builds an equal-instalment schedule. Each month, interest is charged on the
            // remaining balance and the rest of the fixed payment repays principal. The commercial
            // (s) and provident-fund (g) parts run side by side and are added month by month. Any
            // exception gives null instead of a list.
            try
            {
                List<PageData> list = new List<PageData>();
                double sRate = pd.sRate;
                double gRate = pd.gRate;
                double Samount = pd.sAmount;
                double Gamount = pd.gAmount;
                int term = pd.term;
                double pay_every_month = 0;
                // At a zero monthly rate the formula would divide by zero, so the instalment is
                // then the principal split evenly over the term.
                if (sRate > 0)
                {
                    // This is the annuity formula P·r·(1+r)^n / ((1+r)^n − 1). For 3,000,000 yuan
                    // with r = 0.049/12 and n = 360, it gives about 15921.8. The result is left
                    // unrounded here, while the provident-fund instalment below is rounded.
                    pay_every_month = Samount * sRate * Math.Pow(1 + sRate, term) / (Math.Pow(1 + sRate, term) - 1);
                }
                else
                {
                    // For example, 3,000,000 over 360 months is 8333.33, so each month repays 8333
                    // and the last month repays 8453.
                    pay_every_month = Samount / term;
                }
                double pay_gjj_every_month = 0;
                // With gRate at zero the provident-fund instalment stays 0, so its principal is 0
                // in every month except the last, which repays the whole remaining balance.
                if (gRate > 0)
                {
                    pay_gjj_every_month = GetDouble0(Gamount * gRate * Math.Pow(1 + gRate, term) / (Math.Pow(1 + gRate, term) - 1));
                }
                double principal_s = 0;//每月本金
                double principal_g = 0;//每月本金
                double balance_s = Samount;//商贷剩余金额
                double balance_g = Gamount;//公积金剩余金额
                double int_s = 0;//商业贷款每月利息
                double int_g = 0;//公积金每月利息
                double total = 0;
                double total_s = 0;
                double total_g = 0;
                double total_f = 0;
                for (int cs = 1; cs <= term; cs++)
                {
                    PageData pdd = new PageData();

                    // Interest is rounded to whole yuan on the balance before this month's
                    // repayment. In month 1 of the example, 0.049/12 × 3,000,000 = 12250, leaving
                    // a principal of round(15921.8 − 12250) = 3672.
                    int_s = GetDouble0(sRate * balance_s);
                    int_g = GetDouble0(gRate * balance_g);
                    if (cs == term)
                    {
                        //最后一个月特殊处理
                        principal_s = GetDouble0(balance_s);
                        // The last month repays whatever balance is left. This absorbs the
                        // rounding drift of the earlier months and brings the balance to zero, so
                        // its payment can differ from the others.
                        principal_g = GetDouble0(balance_g);
                        pay_every_month = GetDouble0(int_s + principal_s);
                        pay_gjj_every_month = GetDouble0(int_g + principal_g);
                    }
                    else
                    {
                        principal_s = GetDouble0(pay_every_month - int_s);
                        principal_g = GetDouble0(pay_gjj_every_month - int_g);
                    }
                    total_s += int_s;
                    total_g += int_g;
                    balance_s = GetDouble0(balance_s - principal_s);
                    balance_g = GetDouble0(balance_g - principal_g);
                    // The stored figures are whole yuan: each is rounded, then cast to int.
                    pdd.payment = (int)GetDouble0(pay_every_month + pay_gjj_every_month); //一个月月供
                    pdd.principal = (int)GetDouble0(principal_s + principal_g); //本月本金
                    pdd.balPrincipal = (int)GetDouble0(balance_s + balance_g); //本月余额
                    pdd.instrest = (int)GetDouble0(int_s + int_g); //本月利息
                    pdd.period = cs;
                    list.Add(pdd);
                }

                total_f = total_s + total_g + Samount + Gamount;
                return list;
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// Rounds to whole yuan with halves going away from zero, so 2.5 becomes 3 and −2.5 becomes
        /// −3. Math.Round's default banker's rounding would give 2 and −2.
        /// </summary>
        static double GetDouble0(double d)
        {
            return Math.Round(d, 0, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Creates the pay plan debj 等额本金
        /// </summary>
        /// <returns>The pay plan debj.</returns>
        /// <param name="pd">Pd.</param>
        static List<PageData> CreatePayPlan_debj(PageData pd)
        {
            // Builds an equal-principal schedule. A fixed principal share is repaid each month,
            // and interest is charged on the balance before that repayment, so payments fall month
            // by month. The s and g parts are summed per month, as in CreatePayPlan_debx. Any
            // exception gives null.
            try
            {
                List<PageData> list = new List<PageData>();
                double sRate = pd.sRate;
                double gRate = pd.gRate;
                double Samount = pd.sAmount;
                double Gamount = pd.gAmount;
                int term = pd.term;
                // 3,000,000 / 360 = 8333.33, rounded to 8333 a month. The 120 yuan this leaves
                // unpaid over 360 months is made up in the last month.
                double per_payment = GetDouble0(Samount / term); //每月本金金额
                double per_gpayment = GetDouble0(Gamount / term); //每月公积金本金
                double balance_s = Samount;
                double balance_g = Gamount;
                double int_s = 0;
                double int_g = 0;
                double total_s = 0;
                double total_g = 0;
                double total_f = 0;
                for (int cs = 1; cs <= term; cs++)
                {
                    PageData pdd = new PageData();

                    // This override must come before the balance update below. That way the last
                    // month repays exactly what remains (8453 in the example) and the balance ends
                    // at zero.
                    if (cs == term)
                    {
                        //最后一个月特殊处理
                        per_payment = GetDouble0(balance_s);
                        per_gpayment = GetDouble0(balance_g);
                    }
                    // In month 1 of the example, interest of 12250 plus 8333 principal gives
                    // 20583. Month 2 charges interest on 2,991,667, about 12216, giving 20549.
                    int_s = GetDouble0(sRate * balance_s);
                    int_g = GetDouble0(gRate * balance_g);
                    total_s += int_s;
                    total_g += int_g;
                    balance_s = GetDouble0(balance_s - per_payment);
                    balance_g = GetDouble0(balance_g - per_gpayment);
                    pdd.payment = (int)GetDouble0(int_s + int_g + per_payment + per_gpayment); //一个月月供=利息+本金+公积金利息+公积金本金
                    pdd.principal = (int)GetDouble0(per_payment + per_gpayment); //每月本金
                    pdd.balPrincipal = (int)GetDouble0(balance_s + balance_g); //剩余金额
                    pdd.instrest = (int)GetDouble0(int_s + int_g); //每月利息
                    pdd.period = cs;
                    list.Add(pdd);
                }

                total_f = total_s + total_g + Samount + Gamount;
                // Writes the total repayment, interest plus both principals, to the console.
                Console.WriteLine(total_f);
                return list;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
