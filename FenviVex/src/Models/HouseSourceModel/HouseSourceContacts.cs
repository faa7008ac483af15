/*
 * Holds the contact models for a house listing's detail screen, the contact-list exchange and the
 * contact page. Most classes implement INotifyPropertyChanged. Each setter compares the new value
 * with the stored one and returns early when they match, so PropertyChanged fires only on a real
 * change and always carries the property's own name. RootContact groups ContactorItem entries into
 * one list. HouseSourceContacts also carries Xamarin.Forms Command objects, so a bound row can
 * hold its own phone and message actions. BizContactorListItem is a plain value holder and sends
 * no notifications.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Xamarin.Forms;

namespace FenviVex.Models.HouseSourceModel
{
    //进入房源详情页后获取房  联系人列表专用（界面没有显示字段 contactorID，修改字段，所有调用该model的地方都需要修改）
    public class HouseSourceContactsDto : INotifyPropertyChanged
    {
        #region

        /// <summary>
        /// The static string.Equals compares ordinally and handles null. Assigning null over null,
        /// or "A" over "A", returns before notifying. Going from null to an empty string counts as
        /// a change and raises the event.
        /// </summary>
        public string OwnerNameLabStr { get => ownerNameLabStr; set { if (string.Equals(ownerNameLabStr, value)) return; ownerNameLabStr = value; OnPropertyChanged("OwnerNameLabStr"); } }
        public string OwnerRealtionName { get => ownerRealtionName; set { if (string.Equals(ownerRealtionName, value)) return; ownerRealtionName = value; OnPropertyChanged("OwnerRealtionName"); } }
        public string OwnerPhone { get => ownerPhone; set { if (string.Equals(ownerPhone, value)) return; ownerPhone = value; OnPropertyChanged("OwnerPhone"); } }
        public string OtherNameLabStr { get => otherNameLabStr; set { if (string.Equals(otherNameLabStr, value)) return; otherNameLabStr = value; OnPropertyChanged("OtherNameLabStr"); } }
        public string ShowOtherTelLabStr { get => showOtherTelLabStr; set { if (string.Equals(showOtherTelLabStr, value)) return; showOtherTelLabStr = value; OnPropertyChanged("ShowOtherTelLabStr"); } }
        public string RelationshipLabStr { get => relationshipLabStr; set { if (string.Equals(relationshipLabStr, value)) return; relationshipLabStr = value; OnPropertyChanged("RelationshipLabStr"); } }
        public string RemarkLabStr { get => remarkLabStr; set { if (string.Equals(remarkLabStr, value)) return; remarkLabStr = value; OnPropertyChanged("RemarkLabStr"); } }
        /// <summary>
        /// The lowercase names phoneCode, isHidePhone and contactorID are also the strings passed
        /// to OnPropertyChanged. A binding path must match this exact casing.
        /// </summary>
        public string phoneCode { get => _phoneCode; set { if (string.Equals(_phoneCode, value)) return; _phoneCode = value; OnPropertyChanged("phoneCode"); } }
        /// <summary>
        /// Nullable.Equals treats null, true and false as three distinct states. Moving from null
        /// to false therefore raises the event, while null to null does not.
        /// </summary>
        public bool? isHidePhone { get => _isHidePhone; set { if (Nullable.Equals(_isHidePhone, value)) return; _isHidePhone = value; OnPropertyChanged("isHidePhone"); } }
        /// <summary>
        /// The value starts at 0 as an int default. Assigning 0 to a new instance sends no
        /// notification, so bindings keep whatever they read first.
        /// </summary>
        public int contactorID { get => _contactorID; set { if (_contactorID == value) return; _contactorID = value; OnPropertyChanged("contactorID"); } }
        #endregion
        #region
        /// <summary>
        /// Backing fields for the properties above. Writing a field directly skips the equality
        /// check and the notification, so bound views would not update.
        /// </summary>
        string ownerNameLabStr;
        string ownerRealtionName;
        string ownerPhone;
        string otherNameLabStr;
        string showOtherTelLabStr;
        string relationshipLabStr;
        string remarkLabStr;
        string _phoneCode;
        bool? _isHidePhone;
        int _contactorID;
        #endregion
        /// <summary>
        /// The field target puts NonSerialized on the delegate field behind the event. This keeps
        /// the subscriber list out of binary serialization of the object.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Public and virtual, so callers can raise a notification for any name and subclasses can
        /// add behaviour. The name is passed through unchecked, so a misspelled string fails
        /// silently in bindings.
        /// </summary>
        public virtual void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate to a local first means a handler removed between the null check
            // and the call cannot turn the invocation into a null dereference.
            PropertyChangedEventHandler propertyChangedEventHandler = PropertyChanged;
            if (propertyChangedEventHandler != null)
            {
                // Handlers run synchronously on the thread that called the setter. UI-bound
                // updates should therefore come from the main thread.
                propertyChangedEventHandler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }//多个联系人Model
     // 联系人界面 传参专用Modle
    public class HouseSourceContactsDto_SecondHouse : INotifyPropertyChanged
    {
        #region

        /// <summary>
        /// Has the same members, equality checks and notification names as HouseSourceContactsDto.
        /// Code that fills one can fill the other field by field.
        /// </summary>
        public string OwnerNameLabStr { get => ownerNameLabStr; set { if (string.Equals(ownerNameLabStr, value)) return; ownerNameLabStr = value; OnPropertyChanged("OwnerNameLabStr"); } }
        public string OwnerRealtionName { get => ownerRealtionName; set { if (string.Equals(ownerRealtionName, value)) return; ownerRealtionName = value; OnPropertyChanged("OwnerRealtionName"); } }
        public string OwnerPhone { get => ownerPhone; set { if (string.Equals(ownerPhone, value)) return; ownerPhone = value; OnPropertyChanged("OwnerPhone"); } }
        public string OtherNameLabStr { get => otherNameLabStr; set { if (string.Equals(otherNameLabStr, value)) return; otherNameLabStr = value; OnPropertyChanged("OtherNameLabStr"); } }
        public string ShowOtherTelLabStr { get => showOtherTelLabStr; set { if (string.Equals(showOtherTelLabStr, value)) return; showOtherTelLabStr = value; OnPropertyChanged("ShowOtherTelLabStr"); } }
        public string RelationshipLabStr { get => relationshipLabStr; set { if (string.Equals(relationshipLabStr, value)) return; relationshipLabStr = value; OnPropertyChanged("RelationshipLabStr"); } }
        public string RemarkLabStr { get => remarkLabStr; set { if (string.Equals(remarkLabStr, value)) return; remarkLabStr = value; OnPropertyChanged("RemarkLabStr"); } }
        public string phoneCode { get => _phoneCode; set { if (string.Equals(_phoneCode, value)) return; _phoneCode = value; OnPropertyChanged("phoneCode"); } }
        /// <summary>
        /// Null, true and false are distinct here. Only an actual transition raises isHidePhone.
        /// </summary>
        public bool? isHidePhone { get => _isHidePhone; set { if (Nullable.Equals(_isHidePhone, value)) return; _isHidePhone = value; OnPropertyChanged("isHidePhone"); } }
        /// <summary>
        /// Unlike ContactorItem, this ID is a non-nullable int. A missing ID reads as 0 and cannot
        /// be told apart from a real 0.
        /// </summary>
        public int contactorID { get => _contactorID; set { if (_contactorID == value) return; _contactorID = value; OnPropertyChanged("contactorID"); } }
        #endregion
        #region
        string ownerNameLabStr;
        string ownerRealtionName;
        string ownerPhone;
        string otherNameLabStr;
        string showOtherTelLabStr;
        string relationshipLabStr;
        string remarkLabStr;
        string _phoneCode;
        bool? _isHidePhone;
        int _contactorID;
        #endregion
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The handler is read once into a local so that a concurrent unsubscribe cannot null it
        /// between the test and the call.
        /// </summary>
        public virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler propertyChangedEventHandler = PropertyChanged;
            if (propertyChangedEventHandler != null)
            {
                propertyChangedEventHandler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
    #region 联系人替换API专用
    /// <summary>
    /// In this exchange model, contactorID, relation and isMain are nullable value types. A null
    /// can mark a value that was never set, separately from 0 or false.
    /// </summary>
    public class ContactorItem : INotifyPropertyChanged
    {
        #region
        int? _contactorID;
        string _contactorName;
        string _contactorPhone;
        string _phoneCode;
        bool? _isHidePhone;
        string _hidePrefixPhone;
        int? _relation;
        bool? _isMain;
        string _realtionName;

        /// <summary>
        /// Nullable.Equals makes null versus 0 a change. Assigning 0 over the initial null raises
        /// contactorID, but assigning null again does not.
        /// </summary>
        public int? contactorID { get => _contactorID; set { if (Nullable.Equals(_contactorID, value)) return; _contactorID = value; OnPropertyChanged("contactorID"); } }
        public string contactorName { get => _contactorName; set { if (string.Equals(_contactorName, value)) return; _contactorName = value; OnPropertyChanged("contactorName"); } }
        public string contactorPhone { get => _contactorPhone; set { if (string.Equals(_contactorPhone, value)) return; _contactorPhone = value; OnPropertyChanged("contactorPhone"); } }
        public string phoneCode { get => _phoneCode; set { if (string.Equals(_phoneCode, value)) return; _phoneCode = value; OnPropertyChanged("phoneCode"); } }
        public bool? isHidePhone { get => _isHidePhone; set { if (Nullable.Equals(_isHidePhone, value)) return; _isHidePhone = value; OnPropertyChanged("isHidePhone"); } }
        public string hidePrefixPhone { get => _hidePrefixPhone; set { if (string.Equals(_hidePrefixPhone, value)) return; _hidePrefixPhone = value; OnPropertyChanged("hidePrefixPhone"); } }
        /// <summary>
        /// Here relation is an int? and isMain is a bool?, while HouseSourceContacts stores both as
        /// strings. Moving data between the two classes needs an explicit conversion.
        /// </summary>
        public int? relation { get => _relation; set { if (Nullable.Equals(_relation, value)) return; _relation = value; OnPropertyChanged("relation"); } }
        public bool? isMain { get => _isMain; set { if (Nullable.Equals(_isMain, value)) return; _isMain = value; OnPropertyChanged("isMain"); } }
        public string realtionName { get => _realtionName; set { if (string.Equals(_realtionName, value)) return; _realtionName = value; OnPropertyChanged("realtionName"); } }
        #endregion
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Same notification pattern as the other models: the handler is snapshotted, checked for
        /// null, then invoked with this instance as sender.
        /// </summary>
        public virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler propertyChangedEventHandler = PropertyChanged;
            if (propertyChangedEventHandler != null)
            {
                propertyChangedEventHandler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>
    /// Wraps the list of contacts for the exchange. It has no change notification, so swapping the
    /// whole list is not seen by bindings.
    /// </summary>
    public class RootContact
    {
        /// <summary>
        /// Stays null until assigned. Callers must check for null before iterating.
        /// </summary>
        public List<ContactorItem> contactor { get; set; }
    }
    #endregion
    #region 注释中的共享房源
    /// <summary>
    /// A bindable row for one contact. It adds four Commands so each item in a list can expose its
    /// own actions alongside its contact data.
    /// </summary>
    public class HouseSourceContacts : INotifyPropertyChanged
    {
        #region
        int _contactorID;
        string _contactorName;
        string _contactorPhone;
        string _phoneCode;
        bool? _isHidePhone;
        /// <summary>
        /// Stored as strings here, unlike the int? and bool? types in ContactorItem.
        /// </summary>
        string _relation;
        string _isMain;
        string _realtionName;
        string _hidePrefixPhone;
        Command phoneImgVGerComm;
        Command otherMessageImgVGerComm;
        Command _otherPhoneImgVGerComm_LeasHouse;
        Command _otherMessageImgVGerComm_LeaseHouse;

        /// <summary>
        /// A non-nullable int that starts at 0, so assigning 0 first raises nothing.
        /// </summary>
        public int contactorID { get => _contactorID; set { if (_contactorID == value) return; _contactorID = value; OnPropertyChanged("contactorID"); } }
        public string contactorName { get => _contactorName; set { if (string.Equals(_contactorName, value)) return; _contactorName = value; OnPropertyChanged("contactorName"); } }
        public string contactorPhone { get => _contactorPhone; set { if (string.Equals(_contactorPhone, value)) return; _contactorPhone = value; OnPropertyChanged("contactorPhone"); } }
        public string phoneCode { get => _phoneCode; set { if (string.Equals(_phoneCode, value)) return; _phoneCode = value; OnPropertyChanged("phoneCode"); } }
        public bool? isHidePhone { get => _isHidePhone; set { if (Nullable.Equals(_isHidePhone, value)) return; _isHidePhone = value; OnPropertyChanged("isHidePhone"); } }
        public string relation { get => _relation; set { if (string.Equals(_relation, value)) return; _relation = value; OnPropertyChanged("relation"); } }
        public string isMain { get => _isMain; set { if (string.Equals(_isMain, value)) return; _isMain = value; OnPropertyChanged("isMain"); } }
        public string realtionName { get => _realtionName; set { if (string.Equals(_realtionName, value)) return; _realtionName = value; OnPropertyChanged("realtionName"); } }
        public string hidePrefixPhone { get => _hidePrefixPhone; set { if (string.Equals(_hidePrefixPhone, value)) return; _hidePrefixPhone = value; OnPropertyChanged("hidePrefixPhone"); } }
        /// <summary>
        /// The static object.Equals call means re-assigning the same Command instance returns
        /// early. A different instance, even one with the same action, raises PropertyChanged.
        /// </summary>
        public Command PhoneImgVGerComm { get => phoneImgVGerComm; set { if (Equals(phoneImgVGerComm, value)) return; phoneImgVGerComm = value; OnPropertyChanged("PhoneImgVGerComm"); } }
        public Command OtherMessageImgVGerComm { get => otherMessageImgVGerComm; set { if (Equals(otherMessageImgVGerComm, value)) return; otherMessageImgVGerComm = value; OnPropertyChanged("OtherMessageImgVGerComm"); } }
        /// <summary>
        /// The property and field spell LeasHouse, while the message command below spells
        /// LeaseHouse. Bindings must use each exact name.
        /// </summary>
        public Command OtherPhoneImgVGerComm_LeasHouse { get => _otherPhoneImgVGerComm_LeasHouse; set { if (Equals(_otherPhoneImgVGerComm_LeasHouse, value)) return; _otherPhoneImgVGerComm_LeasHouse = value; OnPropertyChanged("OtherPhoneImgVGerComm_LeasHouse"); } }

        public Command OtherMessageImgVGerComm_LeaseHouse { get => _otherMessageImgVGerComm_LeaseHouse; set { if (Equals(_otherMessageImgVGerComm_LeaseHouse, value)) return; _otherMessageImgVGerComm_LeaseHouse = value; OnPropertyChanged("OtherMessageImgVGerComm_LeaseHouse"); } }

        #endregion
        /// <summary>
        /// Keeps the event's delegate field out of binary serialization, as in the classes above.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged for the given name if any handler is attached. Without
        /// subscribers it does nothing.
        /// </summary>
        public virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler propertyChangedEventHandler = PropertyChanged;
            if (propertyChangedEventHandler != null)
            {
                propertyChangedEventHandler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }//多个联系人Model

    /// <summary>
    /// Declares no members, so an instance carries no data.
    /// </summary>
    public class PostEditHouseMasgModel
    {
    }
    #endregion

    //BizController/BizContactorList，参数有所变化
    public class BizContactorListItem
    {
        #region
        /// <summary>
        /// A plain auto-property. This class raises no change events, so values bound to a view are
        /// read only once.
        /// </summary>
        public int sourceID { get; set; }
        public string contactorName { get; set; }
        public string contactorPhone { get; set; }
        /// <summary>
        /// Carried as an int, whereas HouseSourceContacts stores relation as a string.
        /// </summary>
        public int relation { get; set; }
        //称谓
        public int appellation { get; set; }
        //传真
        public int fax { get; set; }
        //电话类型
        public int phoneType { get; set; }
        //电子邮箱
        public int email { get; set; }
        //省份
        public int nativePlace { get; set; }
        //联系人生日
        public string birthday { get; set; }
        #endregion

    }
}
