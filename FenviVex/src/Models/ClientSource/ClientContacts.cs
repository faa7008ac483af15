/*
 * ContactorItem, ReturnContactData and ContactDto nest a contact-list reply, with the list reached
 * through ContactDto.returnData.contactor. ClientContacts is a separate, bindable contact: each
 * setter returns early when the new value equals the stored one, and otherwise stores it and calls
 * OnPropertyChanged with the property's name, which raises PropertyChanged for subscribers such as
 * bindings. Its isMain and isHidePhone are strings while ContactorItem uses bool?, so copying
 * between the two types needs a conversion.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Xamarin.Forms;

namespace FenviVex.Models.ClientSource
{
    public class ContactorItem
    {
        public int? contactorID { get; set; }
        public string contactorName { get; set; }
        public string contactorPhone { get; set; }
        public string phoneCode { get; set; }
        public string relation { get; set; }
        public bool? isMain { get; set; }
        public string relationName { get; set; }
        public bool? isHidePhone { get; set; }
        public string hidePrefixPhone { get; set; }
    }

    public class ReturnContactData : BaseDto
    {
        public List<ContactorItem> contactor { get; set; }
    }

    public class ContactDto : BaseDto
    {
        public ReturnContactData returnData { get; set; }
    }

    public class ClientContacts : INotifyPropertyChanged
    {


        /// <summary>
        /// Backing fields for the notifying properties below; the ID defaults to 0, so assigning 0
        /// to a fresh instance raises no change.
        /// </summary>
        int _contactorID;        //联系人编号
        string _contactorName;   //联系人姓名
        string _contactorPhone;  //固定电话
        string _phoneCode;       //电话区号
        string _isHidePhone;     //是否隐藏号码
        string _relation;        //称谓
        string _isMain;          //是否主要联系人
        string _realtionName;      //称谓
        Command _PhoneCommand;
        Command _MessageCommand;

        public int contactorID
        {
            set
            {
                if (_contactorID == value)
                {
                    return;
                }
                _contactorID = value;
                OnPropertyChanged("contactorID");
            }
            get
            {
                return _contactorID;
            }
        }

        public string contactorName
        {
            set
            {
                // Ordinal case-insensitive match: changing "li" to "LI" keeps the old text and
                // raises nothing, while null and the empty string count as different, so going
                // from null to "" does notify.
                if (String.Equals(_contactorName, value, StringComparison.OrdinalIgnoreCase))
                {
                    return;
                }
                _contactorName = value;
                OnPropertyChanged("contactorName");
            }
            get
            {
                return _contactorName;
            }
        }

        public string contactorPhone
        {
            set
            {
                if (string.Equals(_contactorPhone, value, StringComparison.OrdinalIgnoreCase))
                {
                    return;
                }
                _contactorPhone = value;
                OnPropertyChanged("contactorPhone");
            }
            get
            {
                return _contactorPhone;
            }
        }

        public string phoneCode
        {
            set
            {
                if (string.Equals(_phoneCode, value, StringComparison.OrdinalIgnoreCase))
                {
                    return;
                }
                _phoneCode = value;
                OnPropertyChanged("phoneCode");
            }
            get
            {
                return _phoneCode;
            }
        }

        /// <summary>
        /// Holds the hide flag as text, unlike the bool? in ContactorItem; the comparison ignores
        /// case, so "True" and "true" count as the same value.
        /// </summary>
        public string isHidePhone
        {
            set
            {
                if (string.Equals(_isHidePhone, value, StringComparison.OrdinalIgnoreCase))
                {
                    return;
                }
                _isHidePhone = value;
                OnPropertyChanged("isHidePhone");
            }
            get
            {
                return _isHidePhone;
            }
        }


        public string relation
        {
            set
            {
                if (string.Equals(_relation, value, StringComparison.OrdinalIgnoreCase))
                {
                    return;
                }
                _relation = value;
                OnPropertyChanged("relation");
            }
            get
            {
                return _relation;
            }
        }


        public string isMain
        {
            set
            {
                if (string.Equals(_isMain, value, StringComparison.OrdinalIgnoreCase))
                {
                    return;
                }
                _isMain = value;
                OnPropertyChanged("isMain");
            }
            get
            {
                return _isMain;
            }
        }
        /// <summary>
        /// The name passed to OnPropertyChanged must match this property's spelling exactly, or
        /// bound views will not refresh.
        /// </summary>
        public string realtionName
        {
            set
            {
                if (string.Equals(_realtionName, value, StringComparison.OrdinalIgnoreCase))
                {
                    return;
                }
                _realtionName = value;
                OnPropertyChanged("realtionName");
            }
            get
            {
                return _realtionName;
            }
        }

        public Command PhoneCommand
        {
            set
            {
                // Commands are compared with Object.Equals, so assigning the same instance again
                // does nothing.
                if (Object.Equals(_PhoneCommand, value))
                {
                    return;
                }
                _PhoneCommand = value;
                OnPropertyChanged("PhoneCommand");
            }
            get
            {
                return _PhoneCommand;
            }
        }

        public Command MessageCommand
        {
            set
            {
                if (Object.Equals(_MessageCommand, value))
                {
                    return;
                }
                _MessageCommand = value;
                OnPropertyChanged("MessageCommand");
            }
            get
            {
                return _MessageCommand;
            }
        }
        /// <summary>
        /// The attribute targets the compiler-generated delegate field behind the event, so
        /// serializers that honor NonSerialized skip the subscriber list.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Virtual so a subclass can change how notifications are raised; every setter in this
        /// class goes through it.
        /// </summary>
        public virtual void OnPropertyChanged(string propertyName)
        {
            // Copies the delegate to a local first so that a subscriber removed by another thread
            // between the null check and the call cannot cause a null invocation.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
