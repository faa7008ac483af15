/*
 * Holds the display text for the basic-information part of a second-hand house entry form as
 * seventeen string properties, each backed by a private field. Every setter compares the new value
 * ordinally with the stored one, returns early when they are equal, and otherwise stores it and
 * calls OnPropertyChanged with the property's name. OnPropertyChanged invokes whatever handlers
 * are attached through the PropertyChanged event. The event's add and remove accessors update the
 * shared delegate field with a compare-exchange loop, so concurrent subscriptions are not lost.
 */
using System;
using System.ComponentModel;
using System.Threading;

namespace FenviVex.Models.HouseSourceModel
{
	/// <summary>
	/// 新增二手房-房源基本信息相关的界面资料模型
	/// </summary>
    public class EditSecondHouseSourMsgModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Each field starts null, so a bound view sees null until the matching property is first
        /// assigned.
        /// </summary>
        private string _showHouseNameLabStr;// 小区信息显示Lab
        private string _HouseAear;//面积
        private string _HousePrice;//总价
        private string _editYearLimmitLabStr;//权证类型
        private string _decorationLabStr;//装修
        private string _oratationLabStr;//朝向
        private string _houseTypeLabStr;//房源类型
        private string _industryCPLabStr;//行业用途
        private string _propertyCPLabStr;//物业用途
        private string _shiNum;//居室数量 =》室
        private string _tingNum;//居室数量 =》厅
        private string _weiNum;//居室数量 =》卫
        private string _showYearLimmitLabStr;//年限Lab
        private string _showStaueLabStr;//售卖状态Lab
        private string _showNowStaueLabStr;//现房期房
        private string _showSourceLabStr;//房源来源
        private string _showDelegateLabStr;//委托类型

        /// <summary>
        /// The property is spelled "showHousNameLabStr" while its field is "_showHouseNameLabStr".
        /// The string passed to OnPropertyChanged must match the property name, or bindings to it
        /// will not refresh.
        /// </summary>
        public string showHousNameLabStr {
            get {
                return _showHouseNameLabStr;
            } set {
                // The ordinal comparison is case-sensitive and culture-blind, so changing "A" to
                // "a" raises a notification. Assigning null over null returns early, but null to
                // "" counts as a change and raises.
                if (string.Equals(_showHouseNameLabStr, value, StringComparison.Ordinal)) {
                    return;
                }
                _showHouseNameLabStr = value;
                this.OnPropertyChanged("showHousNameLabStr");
            }
        }
        /// <summary>
        /// Area and price are kept as raw strings and are not parsed or range-checked here; "89.5"
        /// or "abc" are stored alike.
        /// </summary>
        public string HouseAear
        {
			get
			{
				return _HouseAear;
			}
            set {
                if (string.Equals(_HouseAear, value, StringComparison.Ordinal)) {
                    return;
                }
                _HouseAear = value;
                this.OnPropertyChanged("HouseAear");
            }

            
        }
        public string HousePrice
        {
            get
            {
                return _HousePrice;
            }
            set {
                if (string.Equals(_HousePrice, value, StringComparison.Ordinal)) {
                    return;
                }
                _HousePrice = value;
                this.OnPropertyChanged("HousePrice");
            }
        }
        public string editYearLimmitLabStr {
            get {
                return _editYearLimmitLabStr;
            }
            set {
                if (string.Equals(_editYearLimmitLabStr, value, StringComparison.Ordinal)) {
                    return;
                }
                _editYearLimmitLabStr = value;
                this.OnPropertyChanged("editYearLimmitLabStr");
            }
        }
        public string decorationLabStr {
            get {
                return _decorationLabStr;
            }
            set {
                if (string.Equals(_decorationLabStr, value, StringComparison.Ordinal)) {
                    return;
                }
                _decorationLabStr = value;
                this.OnPropertyChanged("decorationLabStr");
            }
        }
        public string oratationLabStr {
            get {
                return _oratationLabStr;
            }
            set {
                if (string.Equals(_oratationLabStr, value, StringComparison.Ordinal)) {
                    return;
                }
                _oratationLabStr = value;
                this.OnPropertyChanged("oratationLabStr");
            }
        }
        public string houseTypeLabStr {
            get {
                return _houseTypeLabStr;
            }
            set {
                if (string.Equals(_houseTypeLabStr, value, StringComparison.Ordinal)) {
                    return;
                }
                _houseTypeLabStr = value;
                this.OnPropertyChanged("houseTypeLabStr");
            }
        }
        public string industryCPLabStr {
            get {
                return _industryCPLabStr;
            }
            set {
                if (string.Equals(_industryCPLabStr, value, StringComparison.Ordinal)) {
                    return;
                }
                _industryCPLabStr = value;
                this.OnPropertyChanged("industryCPLabStr");
            }
        }
        public string propertyCPLabStr {
            get {
                return _propertyCPLabStr;
            }
            set {
                if (string.Equals(_propertyCPLabStr, value, StringComparison.Ordinal)) {
                    return;
                }
                _propertyCPLabStr = value;
                this.OnPropertyChanged("propertyCPLabStr");
            }
        }
        /// <summary>
        /// The room, hall and bathroom counts are three independent text properties, and each one
        /// raises only its own notification.
        /// </summary>
        public string shiNum {
            get {
                return _shiNum;
            }
            set {
                if (string.Equals(_shiNum, value, StringComparison.Ordinal)) {
                    return;
                }
                _shiNum = value;
                this.OnPropertyChanged("shiNum");
            }
        }
        public string tingNum {
            get {
                return _tingNum;
            }
            set {
                if (string.Equals(_tingNum, value, StringComparison.Ordinal)) {
                    return;
                }
                _tingNum = value;
                this.OnPropertyChanged("tingNum");
            }
        }
        public string weiNum {
            get {
                return _weiNum;
            }
            set {
                if (string.Equals(_weiNum, value, StringComparison.Ordinal)) {
                    return;
                }
                _weiNum = value;
                this.OnPropertyChanged("weiNum");
            }
        }
        public string showYearLimmitLabStr {
            get {
                return _showYearLimmitLabStr;
            }
            set {
                if (string.Equals(_showYearLimmitLabStr, value, StringComparison.Ordinal)) {
                    return;
                }
                _showYearLimmitLabStr = value;
                this.OnPropertyChanged("showYearLimmitLabStr");
            }
        }
        public string showStaueLabStr {
            get {
                return _showStaueLabStr;
            }
            set {
                if (string.Equals(_showStaueLabStr, value, StringComparison.Ordinal)) {
                    return;
                }
                _showStaueLabStr = value;
                this.OnPropertyChanged("showStaueLabStr");
            }
        }
        public string showNowStaueLabStr {
            get {
                return _showNowStaueLabStr;
            }
            set {
                if (string.Equals(_showNowStaueLabStr, value, StringComparison.Ordinal)) {
                    return;
                }
                _showNowStaueLabStr = value;
                this.OnPropertyChanged("showNowStaueLabStr");
            }
        }
        public string showSourceLabStr {
            get {
                return _showSourceLabStr;
            }
            set {
                if (string.Equals(_showSourceLabStr, value, StringComparison.Ordinal)) {
                    return;
                }
                _showSourceLabStr = value;
                this.OnPropertyChanged("showSourceLabStr");
            }
        }
        public string showDelegateLabStr {
            get {
                return _showDelegateLabStr;
            }
            set {
                if (string.Equals(_showDelegateLabStr, value, StringComparison.Ordinal)) {
                    return;
                }
                _showDelegateLabStr = value;
                this.OnPropertyChanged("showDelegateLabStr");
            }
        }

        /// <summary>
        /// The attribute is placed on the delegate field because it can only apply to fields.
        /// Formatters that honor it leave subscriber delegates out of serialized output.
        /// </summary>
        [NonSerialized]
		private PropertyChangedEventHandler _propertyChanged;

		/// <summary>
		/// The accessors are written by hand instead of using a field-like event, so the add and
		/// remove logic below controls how the shared field is updated.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged
		{
			add
			{
				// The current list is read once. Each retry then reuses the value that
				// CompareExchange returned, rather than reading the field again.
				var exchangeValue = this._propertyChanged;
				PropertyChangedEventHandler compareValue;
				do {
					compareValue = exchangeValue;
					var newValue = (PropertyChangedEventHandler)Delegate.Combine(compareValue, value);
					// The swap succeeds only if the field still holds compareValue. For example,
					// thread A reads null, then thread B installs h1. A's exchange then returns
					// h1, which differs from null, so A loops and combines its handler with h1.
					exchangeValue = Interlocked.CompareExchange(ref this._propertyChanged, newValue, compareValue);
				} while (!ReferenceEquals(exchangeValue, compareValue));
			}

			remove
			{
				var exchangeValue = this._propertyChanged;
				PropertyChangedEventHandler compareValue;
				do {
					compareValue = exchangeValue;
					// Delegate.Remove drops the last occurrence of value. If value is not in the
					// list, the same delegate comes back, the swap stores it unchanged, and the
					// loop exits. Removing the only handler leaves the field null.
					var newValue = (PropertyChangedEventHandler)Delegate.Remove(compareValue, value);
					exchangeValue = Interlocked.CompareExchange(ref this._propertyChanged, newValue, compareValue);
				} while (!ReferenceEquals(exchangeValue, compareValue));
			}
		}

		/// <summary>
		/// The method is virtual, so a subclass can change how notifications are raised. Setters
		/// always route through it.
		/// </summary>
		public virtual void OnPropertyChanged(string propertyName)
		{
			// Copying the field to a local first means a concurrent remove that sets the field to
			// null between the check and the call cannot cause a null invocation. The handlers run
			// synchronously on the thread that performed the set.
			var handler = this._propertyChanged;
			if (handler != null) {
				handler(this, new PropertyChangedEventArgs(propertyName));
			}
		}
    }
}
