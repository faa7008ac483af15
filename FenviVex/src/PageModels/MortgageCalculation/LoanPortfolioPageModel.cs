/*
 * A FreshMvvm page model for a combined mortgage calculator, covering a commercial loan and a
 * provident-fund loan. At construction it loads rate tiers and discount options from
 * IMortgageServic. It then takes loan amounts in 万元, two term pickers and two typed percentage
 * rates. CalculateEvent checks the input and calls AndTake, which builds an equal-principal (bj)
 * and an equal-installment (bx) monthly schedule for each loan, adds each pair period by period
 * into the longer list and sums the interest. Whichever of the two text colors is Orange acts as
 * the mode flag: it picks the schedule shown in the result texts and the one that DetailsEvent
 * opens.
 */
using System;
using System.Collections.Generic;
using FreshMvvm;
using Xamarin.Forms;
using System.Collections.ObjectModel;
using SQLite;
using CarouselView.FormsPlugin.Abstractions;
using FenviVex.Common;
using System.Net.Http;

using Plugin.Connectivity;
using Acr.UserDialogs;

using System.Net.Http.Headers;
using Newtonsoft.Json.Linq;
using System.Security.Cryptography;
using Newtonsoft.Json;
using FenviVex.Services;
using System.Security.Policy;

namespace FenviVex.PageModels.MortgageCalculation
{
	/// <summary>
	/// 房贷计算-贷款组合界面
	/// </summary>
    public class LoanPortfolioPageModel : BasePageModel
    {
		private string _totalPaymentGoodsNumberText;
		private string _yearSelectedItem;
		private ObservableCollection<string> _rateItemSource;
		private string _rateSelectedItem;
		private string _rateNumberText;
		private string _accumulationTotalNumberText;
		private string _accumulationYearSelectedItem;
		private string _accumulationRateSelectedItem;
		private string _accumulationRateNumberText;
		private string _commercialInterestText;
		private string _providentFundInterestText;
		private Command _calculateCommand;
		/// <summary>
		/// The selected option's image is "radioBtnClick.png". radioBtnSource gets it in
		/// equal-principal mode and radioBtnClickSource gets it in equal-installment mode, and the
		/// two handlers swap the images together with the colors.
		/// </summary>
		private ImageSource _radioBtnSource;
		private Command _principalRadioBtnGestureCommand;
		private Command _interestRadioBtnGestureCommand;
		private Command _detailsCommand;
		private string _loanTotalNumberText;
		private string _reimbursementTotalNumberText;
		private string _interestTotalNumberText;
		private string _reimbursementMonthsNumberText;
		private string _averageMonthlyReimbursementNumberText;
		/// <summary>
		/// Only CalculateEvent sets this, to true, after AndTake returns. Nothing in this class
		/// sets it back to false.
		/// </summary>
		private bool _isVisibleCalculationrResults;
		private Color _equalPrincipalTextColor;
		private Color _equalInterestTextColor;
		private ImageSource _radioBtnClickSource;
        private string _strTerm;
        private Dictionary<string, string> _diction;

        /// <summary>
        /// Total interest of the merged equal-principal (bj) and equal-installment (bx) schedules,
        /// in yuan. AndTake fills these and the mode handlers read them. TotalReimbursement is the
        /// total for the current mode plus both principals.
        /// </summary>
        double TotalInterestbj;
        double TotalInterestbx;
        double TotalReimbursement;

		/// <summary>
		/// Per-month schedules for the commercial loan (valuebx, valuebj) and the provident-fund
		/// loan (acc_ prefix). After AndTake, the longer list of each pair holds the summed rows
		/// for the overlapping months; when both lists have the same length, the acc_ list holds
		/// them. A list is null if its builder threw.
		/// </summary>
		List<PageData> valuebx;
		List<PageData> valuebj;
		List<PageData> acc_valuebx;
		List<PageData> acc_valuebj;
        /// <summary>
        /// These two objects are created once and reused by every calculation. AndTake writes the
        /// commercial inputs (sRate, sAmount, term) into pData and the provident-fund inputs
        /// (gRate, gAmount, term) into acc_pData, and the mode handlers read their amounts and
        /// terms back.
        /// </summary>
        PageData pData = new PageData();
        PageData acc_pData = new PageData();

        //房贷利率
        double data;
        /// <summary>
        /// Like data, this holds the number parsed from diction for the selected provident-fund
        /// discount name. When a later selection is not a key, it keeps its previous value, which
        /// is 0 at first.
        /// </summary>
        double acc_date;
		/// <summary>
		/// Source of the rate tiers and discount options. Only InsertDatasToDataBaseFunc reads from
		/// it, once per page model.
		/// </summary>
		public IMortgageServic _servic;
		/// <summary>
		/// 商业贷款总额    【万元】
		/// </summary>
		public string TotalPaymentGoodsNumberText
		{
			get { return _totalPaymentGoodsNumberText; }
			set
			{
				// Every setter in this class returns early when the value is equal, so bound views
				// are notified only on a real change. string.Equals compares ordinally, so "300"
				// and "300.0" count as different values.
				if (string.Equals(_totalPaymentGoodsNumberText, value)) return;
				_totalPaymentGoodsNumberText = value;
				RaisePropertyChanged();
			}
		}

		/// <summary>
		/// 贷款年限
		/// </summary>
		public string YearSelectedItem
		{
			get { return _yearSelectedItem; }
			set
			{
				if (string.Equals(_yearSelectedItem, value)) return;
				_yearSelectedItem = value;
				RaisePropertyChanged();
			}
		}

		/// <summary>
		/// 优惠折扣（多个选项）商业贷款折扣
		/// </summary>
		public ObservableCollection<string> RateItemSource
		{
			get { return _rateItemSource; }
			set
			{
				if (Equals(_rateItemSource, value)) return;
				_rateItemSource = value;
				RaisePropertyChanged();
			}
		}

		/// <summary>
		/// 优惠折扣选中值  商业贷款折扣
		/// </summary>
		public string RateSelectedItem
		{
			get { return _rateSelectedItem; }
			set
			{
				if (string.Equals(_rateSelectedItem, value)) return;
				_rateSelectedItem = value;
				RaisePropertyChanged();
			}
		}


		/// <summary>
		/// 优惠折扣选中值百分比  自己输入
		/// </summary>
		public string RateNumberText
		{
			get { return _rateNumberText; }
			set
			{
				if (string.Equals(_rateNumberText, value)) return;
				_rateNumberText = value;
				RaisePropertyChanged();
			}
		}

		/// <summary>
		/// 公积金贷款总额    【万元】
		/// </summary>
		public string AccumulationTotalNumberText
		{
			get { return _accumulationTotalNumberText; }
			set
			{
				if (string.Equals(_accumulationTotalNumberText, value)) return;
				_accumulationTotalNumberText = value;
				RaisePropertyChanged();
			}
		}

		/// <summary>
		/// 贷款年限
		/// </summary>
		public string AccumulationYearSelectedItem
		{
			get { return _accumulationYearSelectedItem; }
			set
			{
				if (string.Equals(_accumulationYearSelectedItem, value)) return;
				_accumulationYearSelectedItem = value;
				RaisePropertyChanged();
			}
		}
		/// <summary>
		/// 优惠折扣选中值  公积金贷款折扣
		/// </summary>
		public string AccumulationRateSelectedItem
		{
			get { return _accumulationRateSelectedItem; }
			set
			{
				if (string.Equals(_accumulationRateSelectedItem, value)) return;
				_accumulationRateSelectedItem = value;
				RaisePropertyChanged();
			}
		}

		/// <summary>
		/// 优惠折扣选中值百分比  自己输入
		/// </summary>
		public string AccumulationRateNumberText
		{
			get { return _accumulationRateNumberText; }
			set
			{
				if (string.Equals(_accumulationRateNumberText, value)) return;
				_accumulationRateNumberText = value;
				RaisePropertyChanged();
			}
		}

		/// <summary>
		/// 商业利率文本
		/// </summary>
		public string CommercialInterestText
		{
			get { return _commercialInterestText; }
			set
			{
				if (string.Equals(_commercialInterestText, value)) return;
				_commercialInterestText = value;
				RaisePropertyChanged();
			}
		}

		/// <summary>
		/// 公积金利率文本
		/// </summary>
		public string ProvidentFundInterestText
		{
			get { return _providentFundInterestText; }
			set
			{
				if (string.Equals(_providentFundInterestText, value)) return;
				_providentFundInterestText = value;
				RaisePropertyChanged();
			}
		}
		/// <summary>
		/// 计算
		/// </summary>
		public Command CalculateCommand
		{
			get { return _calculateCommand; }
			set
			{
				if (Equals(_calculateCommand, value)) return;
				_calculateCommand = value;
				RaisePropertyChanged();
			}
		}

		/// <summary>
		/// 每月还款的选中图片路径
		/// </summary>
		public ImageSource radioBtnSource
		{
			get { return _radioBtnSource; }
			set
			{
				if (Equals(_radioBtnSource, value)) return;
				_radioBtnSource = value;
				RaisePropertyChanged();
			}
		}

		/// <summary>
		/// 等额本金单击事件
		/// </summary>
		public Command PrincipalRadioBtnGestureCommand
		{
			get { return _principalRadioBtnGestureCommand; }
			set
			{
				if (Equals(_principalRadioBtnGestureCommand, value)) return;
				_principalRadioBtnGestureCommand = value;
				RaisePropertyChanged();
			}
		}

		/// <summary>
		/// 等额本息单击事件
		/// </summary>
		public Command InterestRadioBtnGestureCommand
		{
			get { return _interestRadioBtnGestureCommand; }
			set
			{
				if (Equals(_interestRadioBtnGestureCommand, value)) return;
				_interestRadioBtnGestureCommand = value;
				RaisePropertyChanged();
			}
		}

		/// <summary>
		/// 还款详情
		/// </summary>
		public Command DetailsCommand
		{
			get { return _detailsCommand; }
			set
			{
				if (Equals(_detailsCommand, value)) return;
				_detailsCommand = value;
				RaisePropertyChanged();
			}
		}

		/// <summary>
		/// 贷款总额
		/// </summary>
		public string LoanTotalNumberText
		{
			get { return _loanTotalNumberText; }
			set
			{
				if (string.Equals(_loanTotalNumberText, value)) return;
				_loanTotalNumberText = value;
				RaisePropertyChanged();
			}
		}

		/// <summary>
		/// 还款总额
		/// </summary>
		public string ReimbursementTotalNumberText
		{
			get { return _reimbursementTotalNumberText; }
			set
			{
				if (string.Equals(_reimbursementTotalNumberText, value)) return;
				_reimbursementTotalNumberText = value;
				RaisePropertyChanged();
			}
		}

		/// <summary>
		/// 支付利息
		/// </summary>
		public string InterestTotalNumberText
		{
			get { return _interestTotalNumberText; }
			set
			{
				if (string.Equals(_interestTotalNumberText, value)) return;
				_interestTotalNumberText = value;
				RaisePropertyChanged();
			}
		}

		/// <summary>
		/// 还款月数
		/// </summary>
		public string ReimbursementMonthsNumberText
		{
			get { return _reimbursementMonthsNumberText; }
			set
			{
				if (string.Equals(_reimbursementMonthsNumberText, value)) return;
				_reimbursementMonthsNumberText = value;
				RaisePropertyChanged();
			}
		}

		/// <summary>
		/// 每月还款
		/// </summary>
		public string AverageMonthlyReimbursementNumberText
		{
			get { return _averageMonthlyReimbursementNumberText; }
			set
			{
				if (string.Equals(_averageMonthlyReimbursementNumberText, value)) return;
				_averageMonthlyReimbursementNumberText = value;
				RaisePropertyChanged();
			}
		}

		/// <summary>
		/// 是否显示“计算结果”
		/// </summary>
		public bool IsVisibleCalculationrResults
		{
			get { return _isVisibleCalculationrResults; }
			set
			{
				if (_isVisibleCalculationrResults == value) return;
				_isVisibleCalculationrResults = value;
				RaisePropertyChanged();
			}
		}


		/// <summary>
		/// 等额本金 文本
		/// </summary>
		public Color EqualPrincipalTextColor
		{
			get { return _equalPrincipalTextColor; }
			set
			{
				if (_equalPrincipalTextColor == value) return;
				_equalPrincipalTextColor = value;
				RaisePropertyChanged();
			}
		}
		
		/// <summary>
		/// 等额本息 文本
		/// </summary>
		public Color EqualInterestTextColor
		{
			get { return _equalInterestTextColor; }
			set
			{
				if (_equalInterestTextColor == value) return;
				_equalInterestTextColor = value;
				RaisePropertyChanged();
			}
		}

        
		/// <summary>
		/// 等额本息单击事件选中条件图片路径
		/// </summary>
		public ImageSource radioBtnClickSource
		{
			get { return _radioBtnClickSource; }
			set
			{
				if (Equals(_radioBtnClickSource, value)) return;
				_radioBtnClickSource = value;
				RaisePropertyChanged();
			}
		}

        /// <summary>
        /// 贷款期数
        /// </summary>
        public string strTerm
        {
            get { return _strTerm; }
            set
            {
                if (string.Equals(_strTerm, value)) return;
                _strTerm = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// 方案对比列表
        /// </summary>
        public static ObservableCollection<InterestItemsModel> ShowLisDatas { get; set; }


        /// <summary>
        /// 利率字典
        /// </summary>
        public Dictionary<string, string> diction
        {
            get { return _diction; }
            set
            {
                if (Equals(_diction, value)) return;
                _diction = value;
                RaisePropertyChanged();
            }
        }

        private int _intTerm;

        /// <summary>
        /// Commercial term in months as parsed by CalculateEvent, e.g. 360 for "30年 (360期)".
        /// </summary>
        public int term
        {
            get { return _intTerm; }
            set
            {
                if (_intTerm == value) return;
                _intTerm = value;
                RaisePropertyChanged();
            }
        }

		/// <summary>
		/// Each rate tier has an inclusive low–high range and businessRate/publicRate fractions.
		/// BusinessRateChange and PublicRateChange turn those fractions into percent.
		/// </summary>
		private List<MortageList> _mortage_list;

		/// <summary>
		///  标准lpr信息
		/// </summary>
		public List<MortageList> mortage_list
		{
			get { return _mortage_list; }
			set
			{
				if (Equals(_mortage_list, value)) return;
				_mortage_list = value;
				RaisePropertyChanged();
			}
		}

		/// <summary>
		/// 公积金标准利率
		/// </summary>
		public double br_number = 0;

		/// <summary>
		/// 商业贷款标准利率
		/// </summary>
		public double pr_number = 0;
		/// <summary>
		/// 贷款组合界面构造方法
		/// </summary>
        public LoanPortfolioPageModel(IMortgageServic servic)
        {
			_servic = servic;
            // ShowLisDatas is static, so this line replaces the one collection shared by every
            // instance with an empty one.
            ShowLisDatas = new ObservableCollection<InterestItemsModel>();
            CalculateCommand = new Command(CalculateEvent);
            // PrincipalRadioBtnGestureCommand runs InterestRadioBtnGestureEvent, which selects
            // equal-principal (bj) mode. InterestRadioBtnGestureCommand runs
            // PrincipalRadioBtnGestureEvent, which selects equal-installment (bx) mode.
            PrincipalRadioBtnGestureCommand = new Command(InterestRadioBtnGestureEvent);
            InterestRadioBtnGestureCommand = new Command(PrincipalRadioBtnGestureEvent);
            DetailsCommand = new Command(DetailsEvent);
            // strTerm is still null at this point, so the months text starts as just "个月" until a
            // calculation writes the real count.
            ReimbursementMonthsNumberText = strTerm + "个月";
            radioBtnClickSource = "radioBtnClick.png";
            radioBtnSource = "radioBtn.png";
            // These colors double as the repayment-mode flag. Exactly one of the two is
            // Color.Orange at any time, and equal-installment (EqualInterestTextColor) is the mode
            // selected at start.
            EqualPrincipalTextColor = Color.FromHex("#afafaf");
            EqualInterestTextColor = Color.Orange; 
            // The method is async void, so the constructor does not wait for the rates. The
            // defaults below are set while the request may still be running.
            InsertDatasToDataBaseFunc();
            RateItemSource = new ObservableCollection<string>();
            diction = new Dictionary<string, string>();
            // The picker texts must keep the "(N期)" form, because CalculateEvent reads the month
            // count from between "(" and "期)".
            YearSelectedItem = "30年 (360期)";
            AccumulationYearSelectedItem = "30年 (360期)";
            // Amounts are in 万元: AndTake multiplies by 10000, so 300 and 100 become 3,000,000 and
            // 1,000,000 yuan.
            TotalPaymentGoodsNumberText = "300";
            AccumulationTotalNumberText = "100";
        }
        /// <summary>
        /// 获取银行贷款利率数据
        /// </summary>
        private async void InsertDatasToDataBaseFunc()
        {
            // When no connection is reported, nothing is loaded. The tiers stay null and the
            // discount picker stays empty.
            bool b = await CheckNetWork(false);
            if (b == true)
            {
				RootMortgage result = await _servic.GetMortgage();           
                if (result != null && result.IsOK)
                {
					if (result.mortageList != null)
					{
						// A null tier list in the response leaves any tiers already loaded in
						// place.
						mortage_list = result.mortageList;
					}
					// Shows the rates for the tier whose range contains 30, before 基准利率 is
					// preselected below, so that the preselection fills the rate fields from them.
					// With no tiers loaded the rate texts stay untouched.
					BusinessRateChange(Convert.ToDouble(30));
					PublicRateChange(Convert.ToDouble(30));
					if (result.discounts != null)
					{
						if (result.discounts.items.Count > 0)
						{
							if (result.discounts.items.Count > 0)
							{
								// Names go to the picker, and name→value pairs go to diction, in
								// the order the service sends them. A name repeated in the
								// response makes Dictionary.Add throw.
								for (int i = 0; i < result.discounts.items.Count; i++)
								{
									RateItemSource.Add(result.discounts.items[i].name);
									diction.Add(result.discounts.items[i].name, result.discounts.items[i].value);
								}

								// Both pickers preselect "基准利率" when it is in the list. If it is
								// absent, both stay unselected, and CalculateEvent then keeps data
								// and acc_date at their previous values.
								for (int i = 0; i < RateItemSource.Count; i++)
								{
									if (RateItemSource[i] == "基准利率")
									{
										RateSelectedItem = RateItemSource[i];
										AccumulationRateSelectedItem = RateItemSource[i];
									}
								}
							}
						}
					}

				}
                else
                {
                    // This branch is also reached for a null result. In that case
                    // result?.ErrorMessage passes null as the alert message.
                    await CoreMethods.DisplayAlert("", result?.ErrorMessage, "确定");
                }
            }
        }

        /// <summary>
        /// 商业贷款标准利率
        /// </summary>
        /// <param name="br"></param>
        /// <returns></returns>
        public  double BusinessRateChange(double br)
		{
			// Takes the first tier, in list order, whose inclusive [low, high] range contains br.
			// For example, a tier 5–30 with businessRate 0.049 matches br = 30, giving br_number
			// 4.9 (up to floating-point rounding) and the text 商业利率4.9%. With no list or no match,
			// br_number and the text keep their previous values, and that br_number, 0 at first,
			// is returned.
			if (mortage_list!=null)
			{
				for (int i = 0; i < mortage_list.Count; i++)
				{
					if (br >= mortage_list[i].low && br <= mortage_list[i].high)
					{
						br_number = mortage_list[i].businessRate*100;
						CommercialInterestText = "商业利率" + br_number + "%";
						break;
					}
				}
			}
			return br_number;
		}
		/// <summary>
		/// 公积金标准利率
		/// </summary>
		/// <param name="pr"></param>
		/// <returns></returns>
        public double PublicRateChange(double pr)
        {
			// Same first-match tier search as BusinessRateChange, but it scales publicRate into
			// pr_number and ProvidentFundInterestText. Without a match it returns the previous
			// pr_number.
			if (mortage_list != null)
			{
				for (int i = 0; i < mortage_list.Count; i++)
				{
					if (pr >= mortage_list[i].low && pr <= mortage_list[i].high)
					{
						pr_number = mortage_list[i].publicRate*100;
						ProvidentFundInterestText = "公积金利率" + pr_number + "%";
						break;
					}
				}
			}
			return pr_number;
		}

        /// <summary>
        /// 计算
        /// </summary>
        private void CalculateEvent()
        {
			// The analytics event is logged on every press, before any input check.
			UmengAnalytics.TrackEvent("房贷计算-开始计算");
            // A null amount falls back to the default, while an empty string, or text that is not
            // a number such as a lone "-", shows a prompt and stops the calculation.
            if (TotalPaymentGoodsNumberText == null)
            {
                // Only null is replaced by the default. Because the setter raises PropertyChanged,
                // the restored value also appears in the bound entry.
                TotalPaymentGoodsNumberText = "300";
            }
            if (AccumulationTotalNumberText == null)
            {
                AccumulationTotalNumberText = "100";
            }
            if (!double.TryParse(TotalPaymentGoodsNumberText, out _))
            {
                 CoreMethods.DisplayAlert("", "请输入商业贷款总额", "确定");
            }
            else
            {
                if (!double.TryParse(AccumulationTotalNumberText, out _))
                {
                    CoreMethods.DisplayAlert("", "请输入公积金贷款总额", "确定");
                }
                else
                {
                    // A selected name that is no key of diction, such as the "自定义" that focusing
                    // a rate field selects, is skipped. Its value string must parse as a number.
                    if (RateSelectedItem != null && RateSelectedItem != "" && diction.ContainsKey(RateSelectedItem))
                    {
                        data = Convert.ToDouble(diction[RateSelectedItem]);
                    }
                    if (AccumulationRateSelectedItem != null && AccumulationRateSelectedItem != "" && diction.ContainsKey(AccumulationRateSelectedItem))
                    {
                        acc_date = Convert.ToDouble(diction[AccumulationRateSelectedItem]);
                    }

                    // If either year picker is empty, nothing is computed and the result panel
                    // keeps its previous state.
                    if (YearSelectedItem != null && YearSelectedItem != "" &&
                        AccumulationYearSelectedItem != null && AccumulationYearSelectedItem != "")
                    {
                        string strYearSelectedItem = YearSelectedItem;
                        string strAccumulationYearSelectedItem = AccumulationYearSelectedItem;
                        // Trace for "30年 (360期)": the Substring gives "360期)", the Replace gives
                        // "360", and Convert gives 360. A text without "(" makes IndexOf return
                        // -1, so Substring(0) keeps the whole text, and Convert.ToInt32 then
                        // throws unless that text is a plain number.
                        strYearSelectedItem = strYearSelectedItem.Substring(strYearSelectedItem.IndexOf("(") + 1);
                        strYearSelectedItem = strYearSelectedItem.Replace("期)", "");
                        term = Convert.ToInt32(strYearSelectedItem);
                        strAccumulationYearSelectedItem = strAccumulationYearSelectedItem.Substring(strAccumulationYearSelectedItem.IndexOf("(") + 1);
                        strAccumulationYearSelectedItem = strAccumulationYearSelectedItem.Replace("期)", "");
                        int acc_termNumber = Convert.ToInt32(strAccumulationYearSelectedItem);
                        // strTerm takes the longer term, e.g. 360 and 240 give "360". On a tie the
                        // provident-fund term is used, which is the same number.
                        if (term > acc_termNumber)
                        {
                            strTerm = term.ToString();
                        }
                        else
                        {
                            strTerm = acc_termNumber.ToString();
                        }
                        // AndTake reads the rates from RateNumberText and
                        // AccumulationRateNumberText itself and fills all result texts. The panel
                        // is made visible only after it returns.
                        AndTake(term, acc_termNumber, data, acc_date);
                        IsVisibleCalculationrResults = true;
                    }   
                }
            }
        }
        /// <summary>
        /// 等额本息单击事件 事件
        /// </summary>
        private void PrincipalRadioBtnGestureEvent()
        {
            // Switches to equal-installment mode and redraws the result texts from the bx values
            // kept by the last AndTake. The schedules are not recomputed, and the texts match what
            // AndTake itself shows in this mode.
            EqualPrincipalTextColor = Color.FromHex("#afafaf");
            EqualInterestTextColor = Color.Orange;
            radioBtnSource = "radioBtn.png";
            radioBtnClickSource = "radioBtnClick.png";

            // Total repayment is the combined bx interest plus both principals, with the casts
            // cutting the principals to whole yuan. For example, 1,800,000 + 3,000,000 + 1,000,000
            // = 5,800,000, which shows as 580万元 after dividing by 10000 and rounding to two
            // decimals.
            TotalReimbursement = TotalInterestbx + (int)pData.sAmount + (int)acc_pData.gAmount;

            ReimbursementTotalNumberText = Math.Round((TotalReimbursement) / 10000, 2).ToString() + "万元";
            InterestTotalNumberText = Math.Round((TotalInterestbx) / 10000, 2).ToString() + "万元";


            // The months text shows the longer of the two terms and uses acc_pData on a tie, e.g.
            // 360 and 240 give "360个月".
            if (pData != null && acc_pData != null)
            {
                if (pData.term > acc_pData.term)
                {
                    ReimbursementMonthsNumberText = pData.term.ToString() + "个月";
                }
                else
                {
                    ReimbursementMonthsNumberText = acc_pData.term.ToString() + "个月";
                }
            }
            // Before the first calculation the lists are null and the monthly text is left
            // unchanged. Otherwise the longer list's first row holds the summed first-month
            // payment of both loans, because AndTake added the shorter schedule into it. On a tie
            // the acc_ list holds the sum.
            if (valuebx != null && acc_valuebx != null)
            {
                if (valuebx.Count > 0 && acc_valuebx.Count > 0)
                {
                    if (valuebx.Count > acc_valuebx.Count)
                    {
                        AverageMonthlyReimbursementNumberText = valuebx[0].payment.ToString() + "元";
                    }
                    else
                    {
                        AverageMonthlyReimbursementNumberText = acc_valuebx[0].payment.ToString() + "元";
                    }
                }
            }

        }
        /// <summary>
        /// 等额本金单击事件 事件
        /// </summary>
        private void InterestRadioBtnGestureEvent()
        {
            // Switches to equal-principal mode. It mirrors PrincipalRadioBtnGestureEvent, using
            // the bj schedules and TotalInterestbj from the last AndTake.
            EqualPrincipalTextColor = Color.Orange;
            EqualInterestTextColor = Color.FromHex("#afafaf");
            radioBtnSource = "radioBtnClick.png";
            radioBtnClickSource = "radioBtn.png";

            TotalReimbursement = TotalInterestbj + (int)pData.sAmount + (int)acc_pData.gAmount;

            ReimbursementTotalNumberText = Math.Round((TotalReimbursement) / 10000, 2).ToString() + "万元";
            InterestTotalNumberText = Math.Round((TotalInterestbj) / 10000, 2).ToString() + "万元";


            if (pData != null && acc_pData != null)
            {
                if (pData.term > acc_pData.term)
                {
                    ReimbursementMonthsNumberText = pData.term.ToString() + "个月";
                }
                else
                {
                    ReimbursementMonthsNumberText = acc_pData.term.ToString() + "个月";
                }
            }
            if (valuebj != null && acc_valuebj != null)
            {
                if (valuebj.Count > 0 && acc_valuebj.Count > 0)
                {
                    if (valuebj.Count > acc_valuebj.Count)
                    {
                        // The monthly decrease is the first payment minus the second, roughly the
                        // monthly principal times the monthly rate: 8,333 × 0.004 ≈ 33 yuan for
                        // 3,000,000 over 360 months. The longer list needs at least two rows for
                        // the [1] index.
                        AverageMonthlyReimbursementNumberText = valuebj[0].payment.ToString() + "元" + "  每月递减" + (valuebj[0].payment - valuebj[1].payment) + "元";
                    }
                    else
                    {
                        
                        AverageMonthlyReimbursementNumberText = acc_valuebj[0].payment.ToString() + "元" + "  每月递减" + (acc_valuebj[0].payment - acc_valuebj[1].payment) + "元";
                    }
                }
            }
        }
        /// <summary>
        /// 还款详情事件
        /// </summary>
        private void DetailsEvent()
        {
            // Opens PortfolioBillingDetailsPageModel with the longer list for the current mode, or
            // the acc_ list on a tie. The lists are indexed directly, so a calculation must have
            // run first. Before the push, the first row of both lists gets the combined amount and
            // the interest text.
            if (EqualInterestTextColor == Color.Orange)
            {


                if (TotalPaymentGoodsNumberText != null && TotalPaymentGoodsNumberText.Trim() != "" &&
                                AccumulationTotalNumberText != null && AccumulationTotalNumberText.Trim() != "")
                {
                    // The amount is the commercial plus provident-fund 万元 input, e.g. "300" and
                    // "100" give "400". It is read from the current inputs, so an edit made since
                    // the last calculation shows here but not in the schedule rows.
                    valuebx[0].TotalPaymentGoodsNumberText =Convert.ToString( Convert.ToDouble(TotalPaymentGoodsNumberText) + Convert.ToDouble(AccumulationTotalNumberText));
                    acc_valuebx[0].TotalPaymentGoodsNumberText = Convert.ToString((Convert.ToDouble(TotalPaymentGoodsNumberText) + Convert.ToDouble(AccumulationTotalNumberText)));
                }
                // Both lists get the stamp, so the list that is pushed has it whichever of the two
                // is longer.
                valuebx[0].InterestTotalNumberText = InterestTotalNumberText;
                acc_valuebx[0].InterestTotalNumberText = InterestTotalNumberText;
                if (valuebx.Count > acc_valuebx.Count)
                {
                    CoreMethods.PushPageModel<PortfolioBillingDetailsPageModel>(valuebx);
                }
                else
                {
                    CoreMethods.PushPageModel<PortfolioBillingDetailsPageModel>(acc_valuebx);
                }
            }
            else if (EqualPrincipalTextColor == Color.Orange)
            {
                // Same stamping and list choice as the branch above, for the equal-principal
                // schedules.
                if (TotalPaymentGoodsNumberText != null && TotalPaymentGoodsNumberText.Trim() != "" &&
                                AccumulationTotalNumberText != null && AccumulationTotalNumberText.Trim() != "")
                {
                    valuebj[0].TotalPaymentGoodsNumberText = Convert.ToString(Convert.ToDouble(TotalPaymentGoodsNumberText) + Convert.ToDouble(AccumulationTotalNumberText));
                    acc_valuebj[0].TotalPaymentGoodsNumberText = Convert.ToString(Convert.ToDouble(TotalPaymentGoodsNumberText) + Convert.ToDouble(AccumulationTotalNumberText));
                }
                valuebj[0].InterestTotalNumberText = InterestTotalNumberText;
                acc_valuebj[0].InterestTotalNumberText = InterestTotalNumberText;
                if (valuebj.Count > acc_valuebj.Count)
                {
                    CoreMethods.PushPageModel<PortfolioBillingDetailsPageModel>(valuebj);
                }
                else
                {
                    CoreMethods.PushPageModel<PortfolioBillingDetailsPageModel>(acc_valuebj);
                }
               
            }
        }


        /// <summary>
        /// Builds both schedules for both loans from the current inputs, merges each pair by month,
        /// sums the interest and fills the result texts for the current mode. Rates come from the
        /// typed percentages, e.g. RateNumberText "4.9" gives 0.049 a year, or about 0.004083 a
        /// month.
        /// </summary>
        private void AndTake(int termNumber, int acc_termNumber, double discount, double acc_discount)
        {
            double businessPushYear;//优惠后商业房贷利率
            double accumulationPushYear;//优惠后公积金房贷利率
            businessPushYear = 0;
            accumulationPushYear = 0;

            if (RateNumberText != null && RateNumberText != "" && RateNumberText!=null&&RateNumberText!=".")
            {
                businessPushYear = Convert.ToDouble(RateNumberText) / 100;
            }
            if (AccumulationRateNumberText != null && AccumulationRateNumberText != "" && AccumulationRateNumberText != null && AccumulationRateNumberText != ".")
            {
                accumulationPushYear = Convert.ToDouble(AccumulationRateNumberText) / 100;
            }

            if (TotalPaymentGoodsNumberText != null && TotalPaymentGoodsNumberText.Trim() != "" &&
                AccumulationTotalNumberText != null && AccumulationTotalNumberText.Trim() != "")
            {
                // Sums the two 万元 inputs for the loan total, e.g. 300 + 100 gives "400万元". The
                // Trim applies only to the unit literal.
                LoanTotalNumberText = (Convert.ToDouble(TotalPaymentGoodsNumberText) + Convert.ToDouble(AccumulationTotalNumberText))+"万元".Trim();
            }


            // The monthly rate is the annual rate divided by 12. Each builder call takes one of
            // these two objects, so valuebj and valuebx come from pData and the acc_ lists come
            // from acc_pData.
            pData.sRate = businessPushYear / 12; //房贷利率
			if (TotalPaymentGoodsNumberText != null && TotalPaymentGoodsNumberText.Trim() != "")
			{
				// Converts 万元 to yuan, e.g. 300 gives 3,000,000.
				pData.sAmount = Convert.ToDouble(TotalPaymentGoodsNumberText) * 10000; //商业贷款总额
			}			
            pData.term = termNumber; //还款期数
            // Each list has one row per month, so for a positive term its Count equals the term it
            // was built with.
            valuebj = CreatePayPlan_debj(pData);
            valuebx = CreatePayPlan_debx(pData);
            acc_pData.gRate = accumulationPushYear / 12; //房贷利率
			if (AccumulationTotalNumberText != null && AccumulationTotalNumberText.Trim() != "")
			{
				acc_pData.gAmount = Convert.ToDouble(AccumulationTotalNumberText) * 10000; //公积金贷款总额
			}
            acc_pData.term = acc_termNumber; //还款期数
            acc_valuebj = CreatePayPlan_debj(acc_pData);
            acc_valuebx = CreatePayPlan_debx(acc_pData);
            // Adds the shorter schedule into the longer one month by month, so rows past the
            // shorter term hold only one loan. For example, 360 commercial months and 240
            // provident-fund months give combined rows 1–240 and commercial-only rows 241–360 in
            // valuebj. On a tie the acc_ list receives the sum. balPrincipal is not merged.
            if (valuebj != null && acc_valuebj != null)
            {
                if (valuebj.Count > acc_valuebj.Count)
                {
                    for (int i = 0; i < acc_valuebj.Count; i++)
                    {
                        valuebj[i].payment = valuebj[i].payment + acc_valuebj[i].payment;
                        valuebj[i].principal = valuebj[i].principal + acc_valuebj[i].principal;
                        valuebj[i].instrest = valuebj[i].instrest + acc_valuebj[i].instrest;
                    }
                }
                else
                {
                    for (int i = 0; i < valuebj.Count; i++)
                    {
                        acc_valuebj[i].payment = acc_valuebj[i].payment + valuebj[i].payment;
                        acc_valuebj[i].principal = acc_valuebj[i].principal + valuebj[i].principal;
                        acc_valuebj[i].instrest = acc_valuebj[i].instrest + valuebj[i].instrest;
                    }
                }
            }


            // Same merge as above, for the equal-installment pair.
            if (valuebx != null && acc_valuebx != null)
            {
                if (valuebx.Count > acc_valuebx.Count)
                {
                    for (int i = 0; i < acc_valuebx.Count; i++)
                    {
                        valuebx[i].payment = valuebx[i].payment + acc_valuebx[i].payment;
                        valuebx[i].principal = valuebx[i].principal + acc_valuebx[i].principal;
                        valuebx[i].instrest = valuebx[i].instrest + acc_valuebx[i].instrest;
                    }
                }
                else
                {
                    for (int i = 0; i < valuebx.Count; i++)
                    {
                        acc_valuebx[i].payment = acc_valuebx[i].payment + valuebx[i].payment;
                        acc_valuebx[i].principal = acc_valuebx[i].principal + valuebx[i].principal;
                        acc_valuebx[i].instrest = acc_valuebx[i].instrest + valuebx[i].instrest;
                    }
                }
            }
            // The totals are fields kept between calculations, so they must start from zero each
            // time.
            TotalInterestbx = 0;
            TotalInterestbj = 0;

            // Sums the interest of the merged, longer list over its own term, which covers both
            // loans. The loop bound equals that list's Count because the plans have one row per
            // month. If either list is empty, the total stays 0.
            if (valuebj.Count > 0 && acc_valuebj.Count > 0)
            {
                if (valuebj.Count <= acc_valuebj.Count)
                {
                    for (int i = 0; i < acc_pData.term; i++)
                    {
                        TotalInterestbj += acc_valuebj[i].instrest;
                    }
                }
                else
                {
                    for (int i = 0; i < pData.term; i++)
                    {
                        TotalInterestbj += valuebj[i].instrest;
                    }
                }

            }

            if (valuebx.Count > 0 && acc_valuebx.Count > 0)
            {
                if (valuebx.Count <= acc_valuebx.Count)
                {
                    for (int i = 0; i < acc_pData.term; i++)
                    {
                        TotalInterestbx += acc_valuebx[i].instrest;
                    }
                }
                else
                {
                    for (int i = 0; i < pData.term; i++)
                    {
                        TotalInterestbx += valuebx[i].instrest;
                    }
                }

            }

            // Fills the same texts as the gesture handlers, so a new calculation shows results for
            // whichever mode is already selected.
            if (EqualInterestTextColor == Color.Orange)
            {
                TotalReimbursement = TotalInterestbx + (int)(pData.sAmount) + (int)(acc_pData.gAmount);

                ReimbursementTotalNumberText = Math.Round((TotalReimbursement) / 10000, 2).ToString() + "万元";
                InterestTotalNumberText = Math.Round((TotalInterestbx) / 10000, 2).ToString() + "万元";


                if (pData != null && acc_pData != null)
                {
                    if (pData.term > acc_pData.term)
                    {
                        ReimbursementMonthsNumberText = pData.term.ToString() + "个月";
                    }
                    else
                    {
                        ReimbursementMonthsNumberText = acc_pData.term.ToString() + "个月";
                    }
                }
                if (valuebx.Count > 0 && acc_valuebx.Count > 0)
                {
                    if (valuebx.Count > acc_valuebx.Count)
                    {
                        AverageMonthlyReimbursementNumberText = valuebx[0].payment.ToString() + "元";
                    }
                    else
                    {
                        AverageMonthlyReimbursementNumberText = acc_valuebx[0].payment.ToString() + "元";
                    }
                }
            }
            else if (EqualPrincipalTextColor == Color.Orange)
            {
                TotalReimbursement = TotalInterestbj + (int)(pData.sAmount) + (int)(acc_pData.gAmount);

                ReimbursementTotalNumberText = Math.Round((TotalReimbursement) / 10000, 2).ToString() + "万元";
                InterestTotalNumberText = Math.Round((TotalInterestbj) / 10000, 2).ToString() + "万元";


                if (pData != null && acc_pData != null)
                {
                    if (pData.term > acc_pData.term)
                    {
                        ReimbursementMonthsNumberText = pData.term.ToString() + "个月";
                    }
                    else
                    {
                        ReimbursementMonthsNumberText = acc_pData.term.ToString() + "个月";
                    }
                }
                if (valuebj != null && acc_valuebj != null)
                {
                    if (valuebj.Count > 0 && acc_valuebj.Count > 0)
                    {
                        if (valuebj.Count > acc_valuebj.Count)
                        {
                            AverageMonthlyReimbursementNumberText = valuebj[0].payment.ToString() + "元" + "  每月递减" + (valuebj[0].payment - valuebj[1].payment) + "元";
                        }
                        else
                        {
                            AverageMonthlyReimbursementNumberText = acc_valuebj[0].payment.ToString() + "元" + "  每月递减" + (acc_valuebj[0].payment - acc_valuebj[1].payment) + "元";
                        }
                    }
                }
            }
           
        }




        /// <summary>
        /// 按照等额本息计算
        /// </summary>
        /// <param name="pd"></param>
        /// <returns></returns>
        private static List<PageData> CreatePayPlan_debx(PageData pd)
        {
            // Equal-installment plan for the s and g halves of pd together. Each month, interest
            // is the monthly rate times the remaining balance, rounded to whole yuan, and
            // principal is the fixed payment minus that interest. Any exception gives null instead
            // of a list.
            try
            {
                List<PageData> listDatas = new List<PageData>();
                double sRate = pd.sRate;//商业贷款利率
                double gRate = pd.gRate;//公积金贷款利率
                double sAmount = pd.sAmount;//商业贷款数额
                double gAmount = pd.gAmount;//公积金贷款数额
                int term = pd.term;//贷款期限
                double totalMonth;//月还款总额
                totalMonth = 0;
                // Annuity payment M = P·r·(1+r)^n / ((1+r)^n − 1). For example, P = 1,000,000, r =
                // 0.004 and n = 360 give (1.004)^360 ≈ 4.209 and M ≈ 5,246.5 yuan a month. With r
                // = 0 the principal is split evenly over the term.
                if (sRate > 0)
                {
                    totalMonth = sAmount * sRate * Math.Pow(1 + sRate, term) / (Math.Pow(1 + sRate, term) - 1);
                }
                else
                {
                    totalMonth = sAmount / term;
                }
                double ptotalMonth;//月还款总额
                ptotalMonth = 0;
                if (gRate > 0)
                {
                    ptotalMonth = GetDouble0(gAmount * gRate * Math.Pow(1 + gRate, term) / (Math.Pow(1 + gRate, term) - 1));

                }
                else
                {
                    ptotalMonth = GetDouble0(gAmount / term);
                }
                double currentPrincipal;//月还款本金
                currentPrincipal = 0;
                double pcumulallPrincipal;//月还款本金
                pcumulallPrincipal = 0;
                double balPrincipal;//余额本金
                double pbalPrincipal;//余额本金
                balPrincipal = sAmount;
                pbalPrincipal = gAmount;


                double TotalInterest;
                double PTotalInterest;

                double TotalP;
                double PTotalP;
                TotalInterest = 0;
                PTotalInterest = 0;

                TotalP = 0;
                PTotalP = 0;

                // Trace for P = 1,000,000 and r = 0.004: month 1 interest is 4,000 and principal
                // about 1,247 (payment minus interest, rounded away from zero). The balance then
                // falls to about 998,753, and month 2 interest falls to about 3,995.
                for (int i = 1; i <= term; i++)
                {
                    PageData clsData = new PageData();//房贷计算
                    TotalInterest = GetDouble0(sRate * balPrincipal);//计算月利息


                    PTotalInterest = GetDouble0(gRate * pbalPrincipal);//计算月利息

                    if (i == term)//这里是计算最后一次，因为最后一次可能会出现四舍五入的情况
                    {
                        // The last month repays whatever balance rounding has left, so the balance
                        // ends at 0. That month's payment is recomputed as its interest plus that
                        // balance.
                        currentPrincipal = GetDouble0(balPrincipal);//计算月本金

                        pcumulallPrincipal = GetDouble0(pbalPrincipal);//计算月本金

                        totalMonth = GetDouble0(TotalInterest + currentPrincipal);//月还款总额

                        ptotalMonth = GetDouble0(PTotalInterest + pcumulallPrincipal);//月还款总额
                    }
                    else
                    {
                        currentPrincipal = GetDouble0(totalMonth - TotalInterest);//计算月本金

                        pcumulallPrincipal = GetDouble0(ptotalMonth - PTotalInterest);//计算月本金
                    }
                    TotalP += TotalInterest;
                    PTotalP += PTotalInterest;
                    balPrincipal = GetDouble0(balPrincipal - currentPrincipal);//计算余额本金

                    pbalPrincipal = GetDouble0(pbalPrincipal - pcumulallPrincipal);//计算余额本金



                    // Each row stores whole-yuan ints for both halves combined: payment,
                    // principal, remaining balance and interest. period counts from 1.
                    double mothPayDouble = GetDouble0((totalMonth + ptotalMonth));
                    clsData.payment = (int)(Math.Round(mothPayDouble, MidpointRounding.AwayFromZero));
                    clsData.principal = (int)GetDouble0(currentPrincipal + pcumulallPrincipal);
                    clsData.balPrincipal = (int)GetDouble0(balPrincipal + pbalPrincipal);
                    clsData.instrest = (int)GetDouble0(TotalInterest + PTotalInterest);
                    clsData.period = i;
                    listDatas.Add(clsData);
                }

                double financingsum = TotalP + PTotalP + sAmount + gAmount;//总还款额


                return listDatas;

            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Rounds to whole yuan with halves going away from zero: 2.5 gives 3 and −2.5 gives −3,
        /// where Math.Round's default would give 2 and −2.
        /// </summary>
        private static double GetDouble0(double d)
        {
            return Math.Round(d, 0, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// 按照等额本金计算
        /// </summary>
        /// <param name="pd"></param>
        /// <returns></returns>
        private static List<PageData> CreatePayPlan_debj(PageData pd)
        {
            // Equal-principal plan: a fixed principal of amount/term, rounded to whole yuan, plus
            // interest on the balance before each payment, so the payments fall month by month.
            // Any exception gives null instead of a list.
            try
            {
                List<PageData> listDatas = new List<PageData>();
                double sRate = pd.sRate;//商业贷款利率
                double gRate = pd.gRate;//公积金贷款利率
                double sAmount = pd.sAmount;//商业贷款数额
                double gAmount = pd.gAmount;//公积金贷款数额
                int term = pd.term;//贷款期限
                double principalMonth = GetDouble0((double)sAmount / term);//月还款本金
                double pprincipalMonth = GetDouble0((double)gAmount / term);//月还款本金
                double balPrincipal = sAmount;//余额本金
                double pbalPrincipal = gAmount;//余额本金
                double currentInterest;//月还款利息
                double pcurrentInterest;
                currentInterest = 0;
                pcurrentInterest = 0;
                double cumulallInterest;//累计还款利息
                double pcumulallInterest;
                cumulallInterest = 0;
                pcumulallInterest = 0;
                for (int i = 1; i <= term; i++)
                {
                    PageData clsData = new PageData();//还款计划成员的变量定义
                    // The last month takes the leftover balance. For 1,000,000 over 360 months,
                    // the monthly principal is 2,778 and 359 × 2,778 = 997,302, so month 360
                    // repays 2,698.
                    if (i == term)
                    {
                        principalMonth = GetDouble0(balPrincipal);
                        pprincipalMonth = GetDouble0(pbalPrincipal);
                    }
                    // Interest is charged on the balance before this month's principal comes off,
                    // e.g. month 1 on 1,000,000 at 0.004 is 4,000.
                    currentInterest = GetDouble0(sRate * balPrincipal);//月利息
                    pcurrentInterest = GetDouble0(gRate * pbalPrincipal);//月利息
                    cumulallInterest += currentInterest;//累计利息
                    pcumulallInterest += pcurrentInterest;//累计利息
                    balPrincipal = GetDouble0(balPrincipal - principalMonth);//余额本金
                    pbalPrincipal = GetDouble0(pbalPrincipal - pprincipalMonth);//余额本金

                    double mothPayDouble = GetDouble0(currentInterest + pcurrentInterest + principalMonth + pprincipalMonth);//月本金+月利息

                    clsData.payment = (int)(Math.Round(mothPayDouble, MidpointRounding.AwayFromZero));
                    clsData.principal = (int)GetDouble0(principalMonth + pprincipalMonth);
                    clsData.balPrincipal = (int)GetDouble0(balPrincipal + pbalPrincipal);
                    clsData.instrest = (int)GetDouble0(currentInterest + pcurrentInterest);
                    clsData.period = i;
                    listDatas.Add(clsData);

                }
                // Writes the total repayment, meaning the interest of both halves plus both
                // principals, to the console. The returned list does not carry this total.
                double financingsums = cumulallInterest + pcumulallInterest + sAmount + gAmount;//总还款额
                Console.WriteLine(financingsums);

                return listDatas;
            }
            catch (Exception)
            {
                return null;
            }
        }

        
    }
}
