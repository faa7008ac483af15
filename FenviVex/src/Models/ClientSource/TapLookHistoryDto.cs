/*
 * Models for a property-showing history. TapLookHistoryDto wraps a server reply with a state, an
 * error message and a list of ReturnDataItemDto groups, each holding plain ListItemDto records.
 * The screen-side counterparts are TapLookHistory, which adds a visibility flag, a detail text, a
 * command and a formatted count, and ListItem. ListItem mirrors ListItemDto field for field, adds
 * Index and IsVisible, and raises change notifications. No code in this file converts between the
 * DTOs and the screen models.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Xamarin.Forms;

namespace FenviVex.Models.ClientSource
{
    /// <summary>
    /// Bindable form of ListItemDto. Each property has a private backing field and raises
    /// PropertyChanged only when its value changes.
    /// </summary>
    public class ListItem : INotifyPropertyChanged
    {
        #region 字段模型
        /// <summary>
        /// Backing fields, named like the DTO fields so values can be copied one to one. Until set,
        /// they hold the defaults 0, false or null.
        /// </summary>
        private int _Index;
        private bool _IsVisible;
        private int _encounterID;
        private int _employeeID;
        private string _employeeName;
        private int _departmentID;
        private string _departmentName;
        /// <summary>
        /// Realty and customer IDs are strings here, while the encounter, employee and department
        /// IDs are ints. Copying code must keep these types as they are.
        /// </summary>
        private string _realtyID;
        private string _customerID;
        private string _sourceNum;
        private string _customerSourceNum;
        private string _encounterCode;
        private string _content;
        private string _dateTime;
        private string _customerInfo;
        private string _realtyInfo;
        private int _tradeType;
        private int _encounterType;
        private int _encounterRecord;
        private int _encounterRecordSum;
        private int _totalItems;
        #endregion
        #region 绑定数据字段
        /// <summary>
        /// Index has no DTO counterpart, and neither does IsVisible. Code filling a ListItem from a
        /// ListItemDto must set these two itself.
        /// </summary>
        public int Index
        {
            get { return _Index; }
            set
            {
                // Value types compare with !=. Setting Index from 3 to 3 raises nothing, while
                // setting it from 3 to 4 raises "Index" once.
                if (_Index != value)
                {
                    _Index = value;
                    // The string passed must exactly match the property name, or bindings to that
                    // property will not refresh. Renaming any property here means changing its
                    // literal too.
                    OnPropertyChanged("Index");   //属性值改变时Post出更改通知
                }
            }
        }
        public bool IsVisible
        {
            get { return _IsVisible; }
            set
            {
                if (_IsVisible != value)
                {
                    _IsVisible = value;
                    OnPropertyChanged("IsVisible");   //属性值改变时Post出更改通知
                }
            }
        }
        public int encounterID
        {
            get { return _encounterID; }
            set
            {
                if (_encounterID != value)
                {
                    _encounterID = value;
                    OnPropertyChanged("encounterID");   //属性值改变时Post出更改通知
                }
            }
        }
        public int employeeID
        {
            get { return _employeeID; }
            set
            {
                if (_employeeID != value)
                {
                    _employeeID = value;
                    OnPropertyChanged("employeeID");   //属性值改变时Post出更改通知
                }
            }
        }
        public string employeeName
        {
            get { return _employeeName; }
            set
            {
                // Ordinal comparison is case-sensitive and treats null as differing from an empty
                // string. So "a" to "A", or null to "", raises a notification.
                if (!string.Equals(_employeeName, value, StringComparison.Ordinal))
                {
                    _employeeName = value;
                    OnPropertyChanged("employeeName");   //属性值改变时Post出更改通知
                }
            }
        }
        public int departmentID
        {
            get { return _departmentID; }
            set
            {
                if (_departmentID != value)
                {
                    _departmentID = value;
                    OnPropertyChanged("departmentID");   //属性值改变时Post出更改通知
                }
            }
        }
        public string departmentName
        {
            get { return _departmentName; }
            set
            {
                if (!string.Equals(_departmentName, value, StringComparison.Ordinal))
                {
                    _departmentName = value;
                    OnPropertyChanged("departmentName");   //属性值改变时Post出更改通知
                }
            }
        }
        /// <summary>
        /// The realty ID is compared as text, so "01" and "1" count as different values and both
        /// raise a change.
        /// </summary>
        public string realtyID
        {
            get { return _realtyID; }
            set
            {
                if (!string.Equals(_realtyID, value, StringComparison.Ordinal))
                {
                    _realtyID = value;
                    OnPropertyChanged("realtyID");   //属性值改变时Post出更改通知
                }
            }
        }
        public string customerID
        {
            get { return _customerID; }
            set
            {
                if (!string.Equals(_customerID, value, StringComparison.Ordinal))
                {
                    _customerID = value;
                    OnPropertyChanged("customerID");   //属性值改变时Post出更改通知
                }
            }
        }
        public string sourceNum
        {
            get { return _sourceNum; }
            set
            {
                if (!string.Equals(_sourceNum, value, StringComparison.Ordinal))
                {
                    _sourceNum = value;
                    OnPropertyChanged("sourceNum");   //属性值改变时Post出更改通知
                }
            }
        }
        public string customerSourceNum
        {
            get { return _customerSourceNum; }
            set
            {
                if (!string.Equals(_customerSourceNum, value, StringComparison.Ordinal))
                {
                    _customerSourceNum = value;
                    OnPropertyChanged("customerSourceNum");   //属性值改变时Post出更改通知
                }
            }
        }
        public string encounterCode
        {
            get { return _encounterCode; }
            set
            {
                if (!string.Equals(_encounterCode, value, StringComparison.Ordinal))
                {
                    _encounterCode = value;
                    OnPropertyChanged("encounterCode");   //属性值改变时Post出更改通知
                }
            }
        }
        public string content
        {
            get { return _content; }
            set
            {
                if (!string.Equals(_content, value, StringComparison.Ordinal))
                {
                    _content = value;
                    OnPropertyChanged("content");   //属性值改变时Post出更改通知
                }
            }
        }

        /// <summary>
        /// The time is stored as a string with no parsing, so it keeps whatever format was
        /// assigned. Sorting or comparing by it is textual.
        /// </summary>
        public string dateTime
        {
            get { return _dateTime; }
            set
            {
                if (!string.Equals(_dateTime, value, StringComparison.Ordinal))
                {
                    _dateTime = value;
                    OnPropertyChanged("dateTime");   //属性值改变时Post出更改通知
                }
            }
        }
        public string customerInfo
        {
            get { return _customerInfo; }
            set
            {
                if (!string.Equals(_customerInfo, value, StringComparison.Ordinal))
                {
                    _customerInfo = value;
                    OnPropertyChanged("customerInfo");   //属性值改变时Post出更改通知
                }
            }
        }
        public string realtyInfo
        {
            get { return _realtyInfo; }
            set
            {
                if (!string.Equals(_realtyInfo, value, StringComparison.Ordinal))
                {
                    _realtyInfo = value;
                    OnPropertyChanged("realtyInfo");   //属性值改变时Post出更改通知
                }
            }
        }
        /// <summary>
        /// Trade and encounter types are plain codes. This class gives no meaning to their numbers.
        /// </summary>
        public int tradeType
        {
            get { return _tradeType; }
            set
            {
                if (_tradeType != value)
                {
                    _tradeType = value;
                    OnPropertyChanged("tradeType");   //属性值改变时Post出更改通知
                }
            }
        }
        public int encounterType
        {
            get { return _encounterType; }
            set
            {
                if (_encounterType != value)
                {
                    _encounterType = value;
                    OnPropertyChanged("encounterType");   //属性值改变时Post出更改通知
                }
            }
        }
        /// <summary>
        /// A plain int pair, set and notified like the other fields. This class adds no rule
        /// linking encounterRecord to encounterRecordSum.
        /// </summary>
        public int encounterRecord
        {
            get { return _encounterRecord; }
            set
            {
                if (_encounterRecord != value)
                {
                    _encounterRecord = value;
                    OnPropertyChanged("encounterRecord");   //属性值改变时Post出更改通知
                }
            }
        }
        public int encounterRecordSum
        {
            get { return _encounterRecordSum; }
            set
            {
                if (_encounterRecordSum != value)
                {
                    _encounterRecordSum = value;
                    OnPropertyChanged("encounterRecordSum");   //属性值改变时Post出更改通知
                }
            }
        }

        /// <summary>
        /// The overall count is stored on each row. Nothing here keeps it equal across the rows of
        /// one list.
        /// </summary>
        public int totalItems
        {
            get { return _totalItems; }
            set
            {
                if (_totalItems != value)
                {
                    _totalItems = value;
                    OnPropertyChanged("totalItems");   //属性值改变时Post出更改通知
                }
            }
        }
        #endregion


        /// <summary>
        /// Marks the handler field to be skipped by serializers that honor this attribute, so
        /// subscribers are not saved with the item.
        /// </summary>
        [NonSerialized]
        private PropertyChangedEventHandler _PropertyChanged;
        /// <summary>
        /// Custom add and remove accessors update the private delegate field with a
        /// compare-and-swap loop, instead of using a field-like event.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
             add
            {
                // Subscribe loop: read the current list, combine it with the new handler, then
                // store the result only if the field still holds what was read. If another thread
                // changed the field first, CompareExchange returns that newer value, the test
                // fails and the loop retries with it.
                PropertyChangedEventHandler original, combined;
                do
                {
                    original = _PropertyChanged;
                    combined = (PropertyChangedEventHandler)Delegate.Combine(original, value);
                } while (original != System.Threading.Interlocked.CompareExchange(ref _PropertyChanged, combined, original));
            }
            // Same loop for unsubscribing. Removing a handler that was never added leaves the list
            // unchanged, and removing the last one sets the field to null.
            remove
            {
                PropertyChangedEventHandler original, reduced;
                do
                {
                    original = _PropertyChanged;
                    reduced = (PropertyChangedEventHandler)Delegate.Remove(original, value);
                } while (original != System.Threading.Interlocked.CompareExchange(ref _PropertyChanged, reduced, original));
            }
        }

        /// <summary>
        /// Called by each setter after its field changes. It does nothing when no one has
        /// subscribed; otherwise it calls the handlers synchronously with this item as sender.
        /// </summary>
        public virtual void OnPropertyChanged(string propertyName)
        {
            if (_PropertyChanged != null)
            {
                _PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
    /// <summary>
    /// 历史带看
    /// </summary>
    public class TapLookHistory
    {
        /// <summary>
        /// 控制是否隐藏
        /// </summary>
        public bool IsVisible { get; set; }
        /// <summary>
        /// 房源标题
        /// </summary>
        public string realtyId { get; set; }
        /// <summary>
        /// 编号
        /// </summary>
        public string realtyNum { get; set; }
        /// <summary>
        /// 房名
        /// </summary>
        public string realtyName { get; set; }

        /// <summary>
        /// 带看次数
        /// </summary>
        public string totalItem { get; set; }
        /// <summary>
        /// 所有带看信息
        /// </summary>
        public List<ListItem> list { get; set; }
        /// <summary>
        /// 最终显示带看信息
        /// </summary>
        public string tapLook { get { return string.Format("带看次数({0}次)", totalItem); } }

        /// <summary>
        /// 内容
        /// </summary>
        public string detail { get; set; }

        /// <summary>
        /// This class never sets this command. It stays null until a caller assigns one, and until
        /// then a bound control has nothing to run.
        /// </summary>
        public Command ToHouseDetail { get; set; }
    }
    /// <summary>
    /// Plain transport record for one history entry, with no change notification. Its fields map by
    /// name onto ListItem, which adds Index and IsVisible.
    /// </summary>
    public class ListItemDto
    {
        /// <summary>
        /// 带看ID
        /// </summary>
        public int encounterID { get; set; }
        /// <summary>
        /// 员工ID
        /// </summary>
        public int employeeID { get; set; }
        /// <summary>
        /// 带看人
        /// </summary>
        public string employeeName { get; set; }
        /// <summary>
        /// 部门ID
        /// </summary>
        public int departmentID { get; set; }
        /// <summary>
        /// 部门名称
        /// </summary>
        public string departmentName { get; set; }

        /// <summary>
        /// 房源标题
        /// </summary>
        public string realtyID { get; set; }
        /// <summary>
        /// 客源标题
        /// </summary>
        public string customerID { get; set; }
        /// <summary>
        /// 源编号
        /// </summary>
        public string sourceNum { get; set; }
        /// <summary>
        /// 客编号
        /// </summary>
        public string customerSourceNum { get; set; }
        /// <summary>
        /// 带看编号
        /// </summary>
        public string encounterCode { get; set; }
        /// <summary>
        /// 带看内容
        /// </summary>
        public string content { get; set; }
        /// <summary>
        /// 带看时间
        /// </summary>
        public string dateTime { get; set; }
        /// <summary>
        /// 客源信息
        /// </summary>
        public string customerInfo { get; set; }

        /// <summary>
        /// 房源信息
        /// </summary>
        public string realtyInfo { get; set; }
        /// <summary>
        /// 交易类型
        /// </summary>
        public int tradeType { get; set; }
        /// <summary>
        /// 带看类型
        /// </summary>
        public int encounterType { get; set; }
        /// <summary>
        /// Two counts carried through unchanged. This class gives them no further meaning.
        /// </summary>
        public int encounterRecord { get; set; }
        public int encounterRecordSum { get; set; }
        /// <summary>
        ///总记录数
        /// </summary>
        public int totalItems { get; set; }
    }
    /// <summary>
    /// One group of entries per realty. totalItem is a string, so the count is shown exactly as
    /// received. The list may be null or empty when no entries come back.
    /// </summary>
    public class ReturnDataItemDto
    {
        /// <summary>
        /// 房源标题
        /// </summary>
        public string realtyId { get; set; }
        /// <summary>
        /// 编号
        /// </summary>
        public string realtyNum { get; set; }
        /// <summary>
        /// 房名
        /// </summary>
        public string realtyName { get; set; }
        /// <summary>
        /// 带看次数
        /// </summary>
        public string totalItem { get; set; }
        /// <summary>
        /// 所有带看信息
        /// </summary>
        public List<ListItemDto> list { get; set; }
    }
    /// <summary>
    /// Top-level reply. returnData holds one ReturnDataItemDto per realty, and errorMsg goes with
    /// returnState. The values of returnState are not defined in this class.
    /// </summary>
    public class TapLookHistoryDto : BaseDto
    {
        /// <summary>
        /// 返回状态
        /// </summary>
        public int returnState { get; set; }
        /// <summary>
        /// 返回的数据
        /// </summary>
        public List<ReturnDataItemDto> returnData { get; set; }
        /// <summary>
        /// 错误消息
        /// </summary>
        public string errorMsg { get; set; }
    }
}
