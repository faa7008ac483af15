/*
 * Holds a detail flag plus a short and a full house record for data binding, raising
 * PropertyChanged only when a setter receives a value that differs from the stored one.
 */
namespace FenviVex.Models.HouseSourceModel
{
    using System;
    using System.ComponentModel;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    public  class HouseDetailInput : INotifyPropertyChanged
    {
        #region Fields
        /// <summary>
        /// Starts false, so setting HasDetail to false before any true assignment raises no event.
        /// </summary>
        private bool hasDetail = false;
        private SecondHandHouse simpleDetail;
        private SecondHandHouseDetailDto houseDetail;
        #endregion

        public bool HasDetail
        {
            get { return hasDetail; }
            set
            {
                if (hasDetail == value)
                    return;
                hasDetail = value;
                // The string must match the property name exactly, or bound views will not
                // refresh.
                OnPropertyChanged("HasDetail");
            }
        }

        public SecondHandHouse SimpleDetail
        {
            get { return simpleDetail; }
            set
            {
                // object.Equals treats two nulls as equal and otherwise uses the value's own
                // Equals, so assigning an equal instance raises no event.
                if (object.Equals(simpleDetail, value))
                    return;
                simpleDetail = value;
                OnPropertyChanged("SimpleDetail");
            }
        }

        public SecondHandHouseDetailDto HouseDetail
        {
            get { return houseDetail; }
            set
            {
                if (object.Equals(houseDetail, value))
                    return;
                houseDetail = value;
                OnPropertyChanged("HouseDetail");
            }
        }

        #region Events
        /// <summary>
        /// Applies to the event's backing field, so subscribers are left out of serialization.
        /// </summary>
        [field: NonSerializedAttribute()]
        public event PropertyChangedEventHandler PropertyChanged;

        public virtual void OnPropertyChanged(string propertyName)
        {
            // Copying to a local keeps a handler removed on another thread from causing a null
            // call between the check and the call.
            PropertyChangedEventHandler temp = PropertyChanged;
            if (temp != null)
            {
                temp(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
}
