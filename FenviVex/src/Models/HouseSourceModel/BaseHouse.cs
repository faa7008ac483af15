/*
 * Base for house models that adds a ProjectName property with change notification. Derived classes
 * raise their own property names through the same virtual OnPropertyChanged, and the setter stays
 * silent when the new name matches ordinally.
 */
using System.ComponentModel;
using Xamarin.Forms;
using System;

namespace FenviVex.Models.HouseSourceModel
{
    public class BaseHouse : BaseDto, INotifyPropertyChanged
    {
        string projectName;
        public string ProjectName
        {
            get
            {
                return projectName;
            }
            set
            {
                if (string.Equals(projectName, value, StringComparison.Ordinal))
                    return;

                projectName = value;
                OnPropertyChanged("ProjectName");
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
