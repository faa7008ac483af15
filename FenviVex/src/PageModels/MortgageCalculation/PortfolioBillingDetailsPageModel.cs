/*
 * Builds a repayment schedule for a combined loan from a list of PageData rows passed in as
 * navigation data. Init reads the headline totals from the first row. It then converts each row
 * into a Values of display strings in listValue, and after every twelfth row it bundles the latest
 * twelve into an AllValues group titled with the year number. listAllValue holds these year
 * groups, and each group's Content returns the group itself.
 */
using System;
using System.Collections.Generic;
using FenviVex.Common;
using Xamarin.Forms;

namespace FenviVex.PageModels.MortgageCalculation
{
    public class PortfolioBillingDetailsPageModel : BasePageModel
    {
        private string _LoanTotalText;
        public string LoanTotalText
        {
            set
            {
                if (!string.Equals(_LoanTotalText, value, StringComparison.Ordinal))
                {
                    _LoanTotalText = value;
                    this.RaisePropertyChanged("LoanTotalText");
                }
            }

            get { return _LoanTotalText; }

        }

        private string _InterestText;
        public string InterestText
        {
            set
            {
                if (!string.Equals(_InterestText, value, StringComparison.Ordinal))
                {
                    _InterestText = value;
                    this.RaisePropertyChanged("InterestText");
                }
            }

            get { return _InterestText; }
        }

        /// <summary>
        /// Raw rows kept from Init; because this is a public field, assigning it raises no change
        /// notification.
        /// </summary>
        public List<PageData> DetailsValue;
        private List<Values> _listValue;
        public List<Values> listValue
        {
            set
            {
                if (!Equals(_listValue, value))
                {
                    _listValue = value;
                    this.RaisePropertyChanged("listValue");
                }
            }

            get { return _listValue; }
        }

        private List<AllValues> _listAllValue;

        public List<AllValues> listAllValue
        {
            set
            {
                if (!Equals(_listAllValue, value))
                {
                    _listAllValue = value;
                    this.RaisePropertyChanged("listAllValue");
                }
            }

            get { return _listAllValue; }
        }

        private Values _value;

        /// <summary>
        /// Holds the row most recently built by Init; each new row assigned inside the loop raises
        /// a notification.
        /// </summary>
        public Values value
        {
            set
            {
                if (!Equals(_value, value))
                {
                    _value = value;
                    this.RaisePropertyChanged("value");
                }
            }

            get { return _value; }
        }
        public PortfolioBillingDetailsPageModel()
        {
            listValue = new List<Values>();
            listAllValue = new List<AllValues>();
        }

        /// <summary>
        /// initData must be a non-empty List&lt;PageData&gt;, because index 0 is read before the
        /// loop. Null or an empty list throws.
        /// </summary>
        public override void Init(object initData)
        {
            base.Init(initData);
            DetailsValue = initData as List<PageData>;
            // Both totals are taken only from the first row; the loan total gets a unit suffix and
            // the interest is shown as given.
            LoanTotalText = DetailsValue[0].TotalPaymentGoodsNumberText + "万元";
            InterestText = DetailsValue[0].InterestTotalNumberText;
            // i counts periods from 1, so row i-1 is period i. Trace for 30 rows: all 30 land in
            // listValue, and at i=12 and i=24 the groups for year 1 and year 2 are built from
            // entries 0–11 and 12–23. Rows 25–30 stay ungrouped because no later multiple of 12 is
            // reached.
            for (int i = 1; i < DetailsValue.Count + 1; i++)
            {
                if (i % 12 == 0 && i != 1)
                {
                    if (i / 12 > 0)
                    {
                        AllValues alal = new AllValues();
                        int Years = i / 12;
                        if (Years == 1)
                        {
                            alal.Title = "第" + Years + "年";
                            alal.Prompt = "*以下结果仅供参考";
                        }
                        else
                        {
                            alal.Title = "第" + Years + "年";
                            // Only the year 1 group carries the disclaimer, and its PromptSize
                            // stays at the int default of 0; later groups leave Prompt null and
                            // set PromptSize to 10.
                            alal.PromptSize = 10;
                        }
                        value = new Values();
                        value.Period = DetailsValue[i -1].period.ToString();
                        value.Principal = DetailsValue[i - 1].principal.ToString();
                        value.Instrest = DetailsValue[i - 1].instrest.ToString();
                        value.Payment = DetailsValue[i - 1].payment.ToString();
                        listValue.Add(value);
                        // A group is built right after the twelfth row of a year is added, so the
                        // last twelve entries of listValue are exactly that year's rows. upnumber
                        // is 0 at i=12 and 12 at i=24.
                        int upnumber = listValue.Count - 12;
                        for (int list = upnumber; list < listValue.Count; list++)
                        {
                            alal.Add(listValue[list]);
                        }
                        listAllValue.Add(alal);
                    }
                }
                else
                {
                    if (i == 1)
                    {
                        value = new Values();
                        value.Period = DetailsValue[0].period.ToString();
                        value.Principal = DetailsValue[0].principal.ToString();
                        value.Instrest = DetailsValue[0].instrest.ToString();
                        value.Payment = DetailsValue[0].payment.ToString();
                        listValue.Add(value);
                    }
                    else
                    {
                        value = new Values();
                        value.Period = DetailsValue[i - 1].period.ToString();
                        value.Principal = DetailsValue[i - 1].principal.ToString();
                        value.Instrest = DetailsValue[i - 1].instrest.ToString();
                        value.Payment = DetailsValue[i - 1].payment.ToString();
                        listValue.Add(value);
                    }
                }
            }
        }
        public class Values
        {
            public string Period { get; set; }
            public string Principal { get; set; }
            public string Instrest { get; set; }
            public string Payment { get; set; }
        }

        /// <summary>
        /// Rows for one year; the group is itself a list of Values, and Content returns this same
        /// instance rather than a copy.
        /// </summary>
        public class AllValues : List<Values>
        {
            public string Title { get; set; }
            public string Prompt { get; set; }
            public int PromptSize { get; set; }
            public List<Values> Content
            {
                get { return this; }
            }
        }
    }
}
