/*
 * Exposes three calculator page models, one for each loan type, as bindable properties on a single
 * switching page. Each setter raises a notification only when Equals reports a different value.
 * Nothing shown here creates them, so they stay null until assigned.
 */
using FenviVex.Common;
namespace FenviVex.PageModels.MortgageCalculation
{
    public class TheSwitchPageModel :BasePageModel
    {
        private MortgagePageModel _MortagePageModel;

        /// <summary>
        /// Bindings must use the property name as spelled here, which is also the name raised in
        /// the notification.
        /// </summary>
        public MortgagePageModel MortagePageModel
        {
            set
            {
                if (!Equals(_MortagePageModel, value))
                {
                    _MortagePageModel = value;
                    this.RaisePropertyChanged("MortagePageModel");
                }
            }

            get { return _MortagePageModel; }
        }



        private AccumulationFundLoanPageModel _AccumulationFundLoanPageModel;
        public AccumulationFundLoanPageModel AccumulationFundLoanPageModel
        {
            set
            {
                if (!Equals(_AccumulationFundLoanPageModel, value))
                {
                    _AccumulationFundLoanPageModel = value;
                    this.RaisePropertyChanged("AccumulationFundLoanPageModel");
                }
            }

            get { return _AccumulationFundLoanPageModel; }
        }


        private LoanPortfolioPageModel _LoanPortfolioPageModel;

        public LoanPortfolioPageModel LoanPortfolioPageModel
        {
            set
            {
                if (!Equals(_LoanPortfolioPageModel, value))
                {
                    _LoanPortfolioPageModel = value;
                    this.RaisePropertyChanged("LoanPortfolioPageModel");
                }
            }

            get { return _LoanPortfolioPageModel; }
        }
    }
}
