/*
 * Holds one selectable district row for a data-bound list: an ID, a name and a selection flag,
 * with text and background colors computed from that flag. Each setter compares the new value with
 * the stored one and returns early on a match, so PropertyChanged fires only on a real change. The
 * two colors have no backing fields, so setting IsSelected also raises change events for them,
 * which is what lets a bound row repaint when its selection is toggled.
 */
using System;
using System.ComponentModel;
using FenviVex.Common;
using Xamarin.Forms;

namespace FenviVex.Models.ClientSource.AddClient
{
    public class DistrictItem : INotifyPropertyChanged
    {
        int districtId;
        public int DistrictID
        {
            get
            {
                return districtId;
            }
            set
            {
                if (districtId == value)
                    return;

                districtId = value;
                OnPropertyChanged("DistrictID");
            }
        }

        string districtName;
        public string DistrictName
        {
            get
            {
                return districtName;
            }
            set
            {
                // Ordinal comparison is case-sensitive, so changing only the letter case still
                // notifies, while null replaced by null stays silent.
                if (string.Equals(districtName, value, StringComparison.Ordinal))
                    return;

                districtName = value;
                OnPropertyChanged("DistrictName");
            }
        }

        public Color TextColor
        {
            get
            {
                // Selected rows take their text color from UIFactory; other rows fall back to a
                // fixed hex color.
                if (IsSelected)
                {
                    return UIFactory.COLOR_PRIMARY_FONTSIZE;
                }
                return Color.FromHex("#333333");
            }
        }

        public Color BackColor
        {
            get
            {
                if (IsSelected)
                {
                    return Color.FromHex("#eeeeee");
                }
                return Color.White;
            }
        }

        bool IsSelectedNow;
        public bool IsSelected
        {
            get
            {
                return IsSelectedNow;
            }
            set
            {
                if (IsSelectedNow == value)
                    return;
                IsSelectedNow = value;
                OnPropertyChanged("TextColor");
                OnPropertyChanged("BackColor");
                OnPropertyChanged("IsSelected");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        public virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

    }
}
