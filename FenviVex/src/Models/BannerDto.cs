/*
 * Bindable banner record with a string image URL and an integer id, used as the item type of
 * BanneOutputDto.items. Each setter raises PropertyChanged under the same camel-case name as its
 * property, and only when the value really changes.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel;

namespace FenviVex.Models
{
   public class BannerDto : INotifyPropertyChanged
    {
        private string _imageurl;
        public string imageUrl
        {
            get { return _imageurl; }
            set
            {
                // The comparison is ordinal, so a URL that differs only in letter case counts as
                // new and notifies.
                if (String.Equals(_imageurl, value, StringComparison.Ordinal)) return;
                _imageurl = value;
                OnPropertyChanged("imageUrl");
            }
        }
        private string _externalLink;
        public string externalLink
        {
            get { return _externalLink; }
            set
            {
                if (String.Equals(_externalLink, value, StringComparison.Ordinal)) return;
                _externalLink = value;
                OnPropertyChanged("externalLink");
            }
        }
        private string _internalLink;

        public string internalLink
        {
            get { return _internalLink; }
            set
            {
                if (String.Equals(_internalLink, value, StringComparison.Ordinal)) return;
                _internalLink = value;
                OnPropertyChanged("internalLink");
            }
        }

        /// <summary>
        /// Defaults to 0, so assigning 0 to a fresh instance raises no notification.
        /// </summary>
        private int _id;
        public int id
        {
            get { return _id; }
            set
            {
                // Plain int equality; assigning the same id again does nothing.
                if (_id == value) return;
                _id = value;
                OnPropertyChanged("id");
            }
        }


        /// <summary>
        /// Multicast event for property change notifications.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Notifies listeners that a property value has changed.
        /// </summary>
        /// <param name="propertyName">Name of the property used to notify listeners.</param>
        public virtual void OnPropertyChanged(string propertyName)
        {
            // The local copy stops the handler list from becoming null between the check and the
            // call.
            var eh = PropertyChanged;
            if (eh != null)
            {
                eh(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
