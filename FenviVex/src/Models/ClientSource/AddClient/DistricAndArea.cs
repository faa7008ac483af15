/*
 * Groups selectable areas under their district for a pick list. DistricAndArea is a plain holder.
 * Each AreaListItem raises property-change notifications, so bound views refresh when its ID, name
 * or selection changes. ImageVisible and TextColor have no backing field; they are computed from
 * IsSelected on each read, so the IsSelected setter announces them too.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Xamarin.Forms;

namespace FenviVex.Models.ClientSource.AddClient
{
    /// <summary>
    /// 区县和商圈或者片区集合
    /// </summary>
    public class DistricAndArea
    {
        /// <summary>
        /// 区县ID
        /// </summary>
        public int DistrictID { get; set; }
        /// <summary>
        /// 区县名称
        /// </summary>
        public string DistrictName { get; set; }

        /// <summary>
        /// 商圈和片区对象集合
        /// </summary>
        public List<AreaListItem> AreaItem { get; set; }
    }
  /// <summary>
  /// Bindable area entry. Each setter raises an event only when the value actually changes, so
  /// assigning the same value again is silent.
  /// </summary>
  public class AreaListItem : INotifyPropertyChanged
    {
        private int _AreaID;
        private string _AreaName ;
        private bool _IsSelected;
      
        public int AreaID
        {
            get { return _AreaID; }
            set
            {
                if (_AreaID != value)
                {
                    _AreaID = value;
                    OnPropertyChanged("AreaID");   //属性值改变时Post出更改通知
                }
            }
        }
        public string AreaName
        {
            get { return _AreaName; }
            set
            {
                // Ordinal comparison is case-sensitive and treats null and an empty string as
                // different. So a change from null to "" does raise "AreaName".
                if (!string.Equals(_AreaName, value, StringComparison.Ordinal))
                {
                    _AreaName = value;
                    OnPropertyChanged("AreaName");   //属性值改变时Post出更改通知
                }
            }
        }

        public bool ImageVisible
        {
            get
            {
                if (IsSelected == true)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Selected items use the shared primary color. All others use a fixed dark gray, so
        /// switching IsSelected flips the text between these two colors.
        /// </summary>
        public Color TextColor
        {
            get
            {
                if (IsSelected == true)
                {
                    return FenviVex.Common.UIFactory.COLOR_PRIMARY_FONTSIZE;
                }
                else
                {
                    return Color.FromHex("#333333");
                }
            }
        }
        public bool IsSelected
        {
            get { return _IsSelected; }
            set
            {
                if (_IsSelected != value)
                {
                    _IsSelected = value;
                    // ImageVisible and TextColor have no setters, so only these calls tell the
                    // view to re-read them. Without them, the check mark and color would keep
                    // their old state. All three are raised after the field is updated, so
                    // handlers read the new selection.
                    OnPropertyChanged("ImageVisible");
                    OnPropertyChanged("TextColor");
                    OnPropertyChanged("IsSelected");   //属性值改变时Post出更改通知
                }
            }
        }


        #region 实现INotifyPropertyChanged接口
        /// <summary>
        /// Marks the handler field to be skipped by serializers that honor this attribute, so
        /// subscribers are not saved with the item.
        /// </summary>
        [NonSerialized]
        private PropertyChangedEventHandler _PropertyChanged;
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                // Lock-free subscribe. The loop reads the current list, builds a combined
                // delegate, and stores it only if the field still holds what was read. If another
                // thread swapped the field first, CompareExchange returns the newer value, the
                // test fails and the loop retries.
                PropertyChangedEventHandler original, combined;
                do
                {
                    original = _PropertyChanged;
                    combined = (PropertyChangedEventHandler)Delegate.Combine(original, value);
                } while (original != System.Threading.Interlocked.CompareExchange(ref _PropertyChanged, combined, original));
            }
            remove
            {
                // Same retry loop for unsubscribing. Delegate.Remove leaves the list unchanged for
                // a handler that was never added, and gives null when the last handler is removed.
                PropertyChangedEventHandler original, reduced;
                do
                {
                    original = _PropertyChanged;
                    reduced = (PropertyChangedEventHandler)Delegate.Remove(original, value);
                } while (original != System.Threading.Interlocked.CompareExchange(ref _PropertyChanged, reduced, original));
            }
        }

        /// <summary>
        /// Raises PropertyChanged synchronously on the calling thread, with this item as sender. It
        /// does nothing when no one has subscribed. Subclasses may override it.
        /// </summary>
        public virtual void OnPropertyChanged(string propertyName)
        {
            if (_PropertyChanged != null)
            {
                _PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion



    }
}
