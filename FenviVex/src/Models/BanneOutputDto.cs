using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace FenviVex.Models
{
   /// <summary>
   /// Inherits Error, ErrorMessage and IsOK from BaseDto, so a reply reports failure alongside its
   /// banner list.
   /// </summary>
   public class BanneOutputDto: BaseDto, INotifyPropertyChanged
    {
        private List<BannerDto> _items;
        public List<BannerDto> items
        {
            get { return _items; }
            set
            {
                // Lists compare by reference: changing the contents of the current list raises
                // nothing, and only assigning a different list notifies.
                if (object.Equals(_items, value)) return;
                _items = value;
                OnPropertyChanged("items");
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
            var eh = PropertyChanged;
            if (eh != null)
            {
                eh(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
