/*
 * Holds one room or layout entry as a bindable model, following the same setter pattern as
 * AbroadHouseDetail. Each setter ignores an equal value; otherwise it stores the value and raises
 * PropertyChanged with its own name. There are no derived properties, so each real change raises
 * exactly one notification.
 */
using System;
using System.ComponentModel;

using System.Runtime.CompilerServices;

namespace FenviVex.Models.AbroadHouseSource
{
    /// <summary>
    /// Areas and prices are kept as strings, so they appear exactly as supplied and are never
    /// parsed or converted here.
    /// </summary>
    public class AbroadRoomItem : INotifyPropertyChanged
    {
        string _Name;
        /// <summary>
        /// 名称
        /// </summary>
        /// <returns>The name.</returns>
        public string Name
        {
            get { return _Name; }
            set
            {
                if (string.Equals(_Name, value))
                    return;

                _Name = value;
                OnPropertyChanged();
            }
        }

        string _TotalArea;
        /// <summary>
        /// 总面积
        /// </summary>
        /// <returns>The total area.</returns>
        public string TotalArea
        {
            get { return _TotalArea; }
            set
            {
                if (string.Equals(_TotalArea, value))
                    return;

                _TotalArea = value;
                OnPropertyChanged();
            }
        }

        Uri _ImageUrl;
        /// <summary>
        /// 图片路径
        /// </summary>
        /// <returns>The image URL.</returns>
        public Uri ImageUrl
        {
            get { return _ImageUrl; }
            set
            {
                // Uri overrides Equals to compare the addresses themselves, so a new Uri instance
                // for the same address counts as equal and raises no change.
                if (Equals(_ImageUrl, value))
                    return;

                _ImageUrl = value;
                OnPropertyChanged();
            }
        }

        private int _Id;
        /// <summary>
        /// 户型Id
        /// </summary>
        public int Id
        {
            get
            {
                return _Id;
            }
            set
            {
                // Id defaults to 0 before it is set, so an unassigned entry cannot be told apart
                // from one whose id is 0.
                if (_Id == value)
                {
                    return;
                }
                _Id = value;
                OnPropertyChanged();
            }
        }

        string _PriceStr;
        /// <summary>
        /// 总价，单位元
        /// </summary>
        /// <returns>The price.</returns>
        public string PriceStr
        {
            get { return _PriceStr; }
            set
            {
                if (string.Equals(_PriceStr, value))
                    return;

                _PriceStr = value;
                OnPropertyChanged();
            }
        }

        string _Detail;
        /// <summary>
        /// 描述详情
        /// </summary>
        /// <returns>The detail.</returns>
        public string Detail
        {
            get { return _Detail; }
            set
            {
                if (string.Equals(_Detail, value))
                    return;

                _Detail = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Unlike ImageUrl, the two coordinate fields are plain strings with no format check.
        /// </summary>
        string _addressMapUrl;
        //地址坐标
        public string addressMapUrl
        {
            get { return _addressMapUrl; }
            set
            {
                if (string.Equals(_addressMapUrl, value)) return;
                _addressMapUrl = value;
                OnPropertyChanged();
            }
        }

        string _salesAddressMapUrl;
        //销售处坐标
        public string salesAddressMapUrl
        {
            get { return _salesAddressMapUrl; }
            set
            {
                if (string.Equals(_salesAddressMapUrl, value)) return;
                _salesAddressMapUrl = value;
                OnPropertyChanged();
            }
        }

        #region INotifyPropertyChangedimplementation

        [field: NonSerializedAttribute()]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// when working with mvvm object UI is listening to PropertyChanged event
        /// and ui is getting updated based on it. 
        /// </summary>
        /// <param name="propertyName">Property name.</param>
        public virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // The local copy keeps a handler that unsubscribes between the check and the call from
            // causing a NullReferenceException. Every setter in this class omits the name, so
            // CallerMemberName supplies it each time.
            var changedEvent = PropertyChanged;
            if (changedEvent != null)
                changedEvent(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

    }
}
