/*
 * Holds one listing entry (name, area, image, id, status, detail and two map addresses) and
 * notifies bound views when any of them changes. Each setter compares the new value with the
 * stored one, returns early when equal, and otherwise stores it and raises PropertyChanged with
 * the property's exact name.
 */
using System;
using System.ComponentModel;

namespace FenviVex.Models
{
   /// <summary>
   /// 移动客上下架信息
   /// </summary>
    public class RoomItem : INotifyPropertyChanged
    {
        private string _name;
        public string Name
        {
            get { return this._name; }
            set
            {
                // Ordinal, case-sensitive comparison in which null matches null, so clearing an
                // already null name raises nothing.
                if (String.Equals(this._name, value, StringComparison.Ordinal))
                {
                    return;
                }
                this._name = value;
                this.OnPropertyChanged("Name");
            }
        }

        private string _totalArea;
        public string TotalArea
        {
            get { return this._totalArea; }
            set
            {
                if (String.Equals(this._totalArea, value, StringComparison.Ordinal))
                {
                    return;
                }
                this._totalArea = value;
                this.OnPropertyChanged("TotalArea");
            }
        }

        private Uri _imageUrl;
        public Uri ImageUrl
        {
            get { return this._imageUrl; }
            set
            {
                // Uri overrides Equals, so a new Uri instance for the same address counts as equal
                // here and raises no event.
                if (Equals(this._imageUrl, value))
                {
                    return;
                }
                this._imageUrl = value;
                this.OnPropertyChanged("ImageUrl");
            }
        }

        private int _id;
        public int Id
        {
            get { return this._id; }
            set
            {
                // Id compares with ==, so assigning the same id again raises nothing; its default
                // is 0.
                if (this._id == value)
                {
                    return;
                }
                this._id = value;
                this.OnPropertyChanged("Id");
            }
        }

        private string _status;
        public string Status
        {
            get { return this._status; }
            set
            {
                if (String.Equals(this._status, value, StringComparison.Ordinal))
                {
                    return;
                }
                this._status = value;
                this.OnPropertyChanged("Status");
            }
        }

        private string _detail;
        public string Detail
        {
            get { return this._detail; }
            set
            {
                if (String.Equals(this._detail, value, StringComparison.Ordinal))
                {
                    return;
                }
                this._detail = value;
                this.OnPropertyChanged("Detail");
            }
        }

        private string _addressMapUrl;
        /// <summary>
        /// These two properties keep lower-case names and the raised names match them exactly, so
        /// bindings have to use addressMapUrl and salesAddressMapUrl as written.
        /// </summary>
        public string addressMapUrl
        {
            get { return this._addressMapUrl; }
            set
            {
                if (String.Equals(this._addressMapUrl, value, StringComparison.Ordinal))
                {
                    return;
                }
                this._addressMapUrl = value;
                this.OnPropertyChanged("addressMapUrl");
            }
        }

        private string _salesAddressMapUrl;
        public string salesAddressMapUrl
        {
            get { return this._salesAddressMapUrl; }
            set
            {
                if (String.Equals(this._salesAddressMapUrl, value, StringComparison.Ordinal))
                {
                    return;
                }
                this._salesAddressMapUrl = value;
                this.OnPropertyChanged("salesAddressMapUrl");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public virtual void OnPropertyChanged(string propertyName)
        {
            // Copies PropertyChanged to a local before the null check, so a handler removed on
            // another thread between check and call cannot cause a null invocation.
            var eventHandler = this.PropertyChanged;
            if (eventHandler != null)
            {
                eventHandler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
