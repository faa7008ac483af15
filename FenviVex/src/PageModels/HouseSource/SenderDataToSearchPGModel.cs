/*
 * Holds the search conditions chosen for a house listing query as a bindable object.
 * INotifyPropertyChanged is implemented by hand. Each setter compares the new value with the
 * stored one and raises PropertyChanged only when it differs.
 */
using System;
using FreshMvvm;
using FenviVex.Common;
using FenviVex.Models;
using FenviVex.Services;
using Xamarin.Forms;
using Plugin.Settings.Abstractions;
using Plugin.Settings;
using System.ComponentModel;

namespace FenviVex.PageModels.HouseSource
{
    /// <summary>
    /// 选择房源的查询条件
    /// </summary>
    public class SenderDataToSearchPGModel:INotifyPropertyChanged
    {
        //推荐房源/我的房源
        private int _isMyHource;
        //二手房/出租 1/2
        private int _typeNum;
        //二手房/租房
        private string _typeStr;
        private int relatyType;
        //房源类型:经纪人/个人
        private int? userType;
        //筛选汇总
        private string filterStr;

        /// <summary>
        /// 是不是我的房源
        /// </summary>
        public int isMyHource
        {
            get => _isMyHource;
            set
            {
                if (this._isMyHource == value) return;

                this._isMyHource = value;
                // Property names are passed as string literals, so renaming a property means
                // updating its string or bindings stop updating.
                OnPropertyChanged("isMyHource");
            }
        }
        /// <summary>
        /// 二手/租房
        /// </summary>
        public int typeNum
        {
            get => _typeNum;
            set
            {
                if (this._typeNum == value) return;

                this._typeNum = value;
                OnPropertyChanged("typeNum");
            }
        }
        /// <summary>
        /// 二手房/租房
        /// </summary>
        public string typeStr
        {
            get => _typeStr;
            set
            {
                // Compared with the current culture. Setting the same text, or null over null,
                // raises no event.
                if (string.Equals(this._typeStr, value, StringComparison.CurrentCulture)) return;

                this._typeStr = value;
                OnPropertyChanged("typeStr");
            }
        }
        /// <summary>
        /// 查询类别
        /// </summary>
        public int RelatyType
        {
            get => relatyType;
            set
            {
                if (this.relatyType == value) return;

                this.relatyType = value;
                OnPropertyChanged("RelatyType");
            }
        }
        /// <summary>
        /// 房源类型: 经纪人/个人
        /// </summary>
        public int? UserType
        {
            get => userType;
            set
            {
                // Nullable.Equals treats two nulls as equal and null against a number as
                // different. Clearing to null therefore raises the event once.
                if (Nullable.Equals(this.userType, value)) return;

                this.userType = value;
                OnPropertyChanged("UserType");
            }
        }
        /// <summary>
        /// 筛选汇总
        /// </summary>
        public string FilterStr
        {
            get => filterStr;
            set
            {
                if (string.Equals(this.filterStr, value, StringComparison.CurrentCulture)) return;

                this.filterStr = value;
                OnPropertyChanged("FilterStr");
            }
        }


        #region 绑定接口在正常传值的时候我们无法使用，这时候我们只能手动实现INotifyPropertyChanged接口。
        /// <summary>
        /// Applies NonSerialized to the event's backing field, so subscribers are not serialized
        /// along with the conditions.
        /// </summary>
        [field: NonSerialized()]
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The handler is copied to a local so the null check and the call use the same delegate,
        /// even if subscribers change in between. The method is virtual so subclasses can extend
        /// it.
        /// </summary>
        public virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            { handler(this, new PropertyChangedEventArgs(propertyName)); }
        }
        #endregion
    }
}
