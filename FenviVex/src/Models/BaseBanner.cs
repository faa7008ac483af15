using System;
using System.ComponentModel;
using Xamarin.Forms;

namespace FenviVex.Models
{
  /// <summary>
  /// banners holds one string, not a list, and it notifies only when the new text differs
  /// ordinally.
  /// </summary>
  public  class BaseBanner : INotifyPropertyChanged
    {
        private string _banners;
        public string banners
        {
            get { return _banners; }
            set
            {
                if (String.Equals(_banners, value, StringComparison.Ordinal)) return;
                _banners = value;
                OnPropertyChanged("banners");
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
            // The local copy keeps the null check and the call on the same handler list.
            var eh = PropertyChanged;
            if (eh != null)
            {
                eh(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
