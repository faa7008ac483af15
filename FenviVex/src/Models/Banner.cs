/*
 * Bindable models for banner display. Each setter compares the new value with its backing field
 * and returns early on a match, so PropertyChanged fires only on a real change and carries the
 * property's own name. Strings compare ordinally and reference values through object.Equals. Each
 * class raises its event through its own virtual OnPropertyChanged. HouseTypeLargeImg applies the
 * same pattern to a single image Uri.
 */
using Newtonsoft.Json;
using System;
using Xamarin.Forms;
using System.ComponentModel;

namespace FenviVex.Models
{
    /// <summary>
    /// Holds a banner's links, image, type, image name and id, plus a Command that a view can bind
    /// for a tap action; nothing in this class sets or runs that command.
    /// </summary>
    public class Banner : INotifyPropertyChanged
    {
        private string _externalLink;
        public string ExternalLink
        {
            get { return _externalLink; }
            set
            {
                // Ordinal comparison is case-sensitive, so changing only the letter case still
                // counts as a change and notifies; setting null over null returns early.
                if (String.Equals(_externalLink, value, StringComparison.Ordinal)) return;
                _externalLink = value;
                OnPropertyChanged("ExternalLink");
            }
        }
        private string _id;
        public string Id
        {
            get { return _id; }
            set
            {
                // String == is also an ordinal value comparison, so this setter behaves the same
                // as the other string setters.
                if (_id == value) return;
                _id = value;
                OnPropertyChanged("Id");
            }
        }

        private Uri _imageUrl;
        public Uri ImageUrl
        {
            get { return _imageUrl; }
            set
            {
                // object.Equals treats two nulls as equal and a single null as unequal; otherwise
                // it defers to the value's own Equals.
                if (object.Equals(_imageUrl, value)) return;
                _imageUrl = value;
                OnPropertyChanged("ImageUrl");
            }
        }

        private string _type;
        public string Type
        {
            get { return _type; }
            set
            {
                if (String.Equals(_type, value, StringComparison.Ordinal)) return;
                _type = value;
                OnPropertyChanged("Type");
            }
        }

        private ImageSource _image;
        public ImageSource Image
        {
            get { return _image; }
            set
            {
                if (object.Equals(_image, value)) return;
                _image = value;
                OnPropertyChanged("Image");
            }
        }
        private string _internalLink;
        public string InternalLink
        {
            get { return _internalLink; }
            set
            {
                if (String.Equals(_internalLink, value, StringComparison.Ordinal)) return;
                _internalLink = value;
                OnPropertyChanged("InternalLink");
            }
        }

        private Command _browserCommand;
        public Command BrowserCommand
        {
            get { return _browserCommand; }
            set
            {
                if (object.Equals(_browserCommand, value)) return;
                _browserCommand = value;
                OnPropertyChanged("BrowserCommand");
            }
        }
        private string _imgname;
        public string ImgName
        {
            get { return _imgname; }
            set
            {
                if (String.Equals(_imgname, value, StringComparison.Ordinal)) return;
                _imgname = value;
                OnPropertyChanged("ImgName");
            }
        }
        /// <summary>
        /// The literal passed below must spell the property name ImageID, not the field name, or
        /// bindings listening for ImageID never refresh.
        /// </summary>
        private string _imgid;
        public string ImageID
        {
            get { return _imgid; }
            set
            {
                if (String.Equals(_imgid, value, StringComparison.Ordinal)) return;
                _imgid = value;
                OnPropertyChanged("ImageID");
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
            // Reading the event into a local first means that a handler removed on another thread
            // after the null check cannot cause a null invocation.
            var eh = PropertyChanged;
            if (eh != null)
            {
                eh(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>
    /// Wraps one image Uri so a view can bind to it and refresh when it is replaced.
    /// </summary>
    public class HouseTypeLargeImg : INotifyPropertyChanged
    {
        private Uri _imageUrl;
        public Uri ImageUrl
        {
            get { return _imageUrl; }
            set
            {
                if (object.Equals(_imageUrl, value)) return;
                _imageUrl = value;
                OnPropertyChanged("ImageUrl");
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
                // The sender is this instance, so a listener can tell which image wrapper changed.
                eh(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
