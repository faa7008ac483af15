/*
 * Holds the bindable state of one pivot item: a title, selection state and colours, an image, and
 * numeric fields such as an index, ids and a price range. Each property setter first compares the
 * stored value with the incoming one and returns early when they are equal. Otherwise it stores
 * the value and calls OnPropertyChanged with the property's name, so Xamarin.Forms bindings
 * refresh only on real changes. No setter checks a value against any other property.
 */
using System;
using System.ComponentModel;
using Xamarin.Forms;

namespace FenviVex.Models
{
    public class CanAshPivotItemModel : INotifyPropertyChanged
    {
        /// <summary>
        /// The field target puts NonSerialized on the event's backing field, so binary
        /// serialization of an item leaves out the subscribed handlers.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        public CanAshPivotItemModel()

        {
           
        }

        private string _title;

        /// <summary>
        /// The delegate is copied to a local before the null check, so a handler removed between
        /// the check and the call cannot cause a null invocation. The name passed in must exactly
        /// match a property name for bindings to react.
        /// </summary>
        public virtual void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null) {
                handler (this, new PropertyChangedEventArgs (propertyName));
            }
        }

        public string Title
        {
            get { return _title; }
            set
            {
                // The comparison is ordinal and case-sensitive: changing "Tab" to "tab" raises the
                // event, while setting null over null does not.
                if (string.Equals(_title, value, StringComparison.Ordinal))
                    return;
                _title = value;
                OnPropertyChanged("Title");
            }
        }

        private bool _isSelected;

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (_isSelected == value)
                    return;
                _isSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }

        private Color _selectedColor;

        public Color SelectedColor
        {
            get { return _selectedColor; }
            set
            {
                // Color is a struct, and static object.Equals compares the boxed values, so
                // assigning an equal colour raises no event.
                if (Equals(_selectedColor, value))
                    return;
                _selectedColor = value;
                OnPropertyChanged("SelectedColor");
            }
        }

        private Color _selectedBackColor;

        public Color SelectedBackColor
        {
            get { return _selectedBackColor; }
            set
            {
                if (Equals(_selectedBackColor, value))
                    return;
                _selectedBackColor = value;
                OnPropertyChanged("SelectedBackColor");

            }
        }

        private Color _backgroudColor;
        public Color BackgroudColor
        {
            get { return _backgroudColor; }
            set
            {
                if (Equals(_backgroudColor, value))
                    return;
                _backgroudColor = value;
                // The event string must stay spelled exactly as the property, "BackgroudColor", or
                // bound views will not update.
                OnPropertyChanged("BackgroudColor");

            }
        }

        private ImageSource _selectedImage;

        public ImageSource SelectedImage
        {
            get { return _selectedImage; }
            set
            {
                // Static object.Equals also accepts a null old or new image, so clearing the image
                // does not throw here.
                if (Equals(_selectedImage, value))
                    return;
                _selectedImage = value;
                OnPropertyChanged("SelectedImage");
            }
        }

        private bool _isTop;

        public bool IsTop
        {
            get { return _isTop; }
            set
            {
                if (_isTop == value)
                    return;
                _isTop = value;
                OnPropertyChanged("IsTop");
            }
        }

        private int? _useType;

        public int? UseType
        {
            get { return _useType; }
            set
            {
                // For nullable ints, null equals null but differs from 0, so going from 0 to null
                // raises the event.
                if (Equals(_useType, value))
                    return;
                _useType = value;
                OnPropertyChanged("UseType");
            }
        }

        private int _index;

        public int Index
        {
            get { return _index; }
            set
            {
                if (_index == value)
                    return;
                _index = value;
                OnPropertyChanged("Index");
            }
        }

        private int? _id;

        public int? Id
        {
            get { return _id; }
            set
            {
                if (Equals(_id, value))
                    return;
                _id = value;
                OnPropertyChanged("Id");
            }
        }

        private int _lowPrice;

        public int LowPrice
        {
            get { return _lowPrice; }
            set
            {
                if (_lowPrice == value)
                    return;
                _lowPrice = value;
                OnPropertyChanged("LowPrice");
            }
        }

        private int _highPrice;

        public int HighPrice
        {
            get { return _highPrice; }
            set
            {
                if (_highPrice == value)
                    return;
                _highPrice = value;
                OnPropertyChanged("HighPrice");
            }
        }
    }
}
