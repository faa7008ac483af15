/*
 * Defines four view-model classes. Each holds several ObservableCollection<MoreFilter> option
 * lists and raises INotifyPropertyChanged when a whole list is replaced. MoreZZFilter and
 * MoreBSFilter expose the same seven lists, while MoreSPFilter and MoreWritingFilter expose five
 * each; AreaList and TowardList appear in all four. Every setter follows one pattern: compare the
 * incoming collection with the stored one through object.Equals, store it, then call
 * OnPropertyChanged with the property's name as a string literal. There is no static or shared
 * state, and every list field stays null until a caller assigns it.
 */
using System;
using System.Collections.ObjectModel;

namespace FenviVex.Models.HouseSourceModel
{
    #region *Android*自定义筛选配置信息类（仅android使用，实际上IOS也可以使用，仅仅作为一种分类而已）
    /// <summary>
    /// 住宅筛选信息配置Model
    /// </summary>
    public class MoreZZFilter : System.ComponentModel.INotifyPropertyChanged
    {

        /// <summary>
        /// 特色标签类型
        /// </summary>
        private ObservableCollection<MoreFilter> _TagList;
        /// <summary>
        /// The getter returns the stored collection as is, which is null on a fresh instance, so
        /// binding or iterating code must allow for null.
        /// </summary>
        public ObservableCollection<MoreFilter> TagList
        {
            get { return this._TagList; }
            set
            {
                // object.Equals returns true for the same reference or for null against null, and
                // ObservableCollection does not override Equals. Re-assigning the same instance is
                // therefore silently ignored, but a different collection holding identical items
                // still raises the event.
                if (object.Equals(this._TagList, value)) return;
                this._TagList = value;
                // PropertyChangedEventArgs carries only this string, so it must match the property
                // name exactly; renaming the property without this literal leaves listeners
                // waiting on a name that never fires. Adding or removing items inside the
                // collection never reaches this setter and is reported only through the
                // collection's own CollectionChanged event.
                this.OnPropertyChanged("TagList");
            }
        }



        /// <summary>
        /// 户型类型
        /// </summary>
        private ObservableCollection<MoreFilter> _HXList;
        /// <summary>
        /// Same replace-and-notify rule as TagList: only swapping the whole collection raises
        /// PropertyChanged here.
        /// </summary>
        public ObservableCollection<MoreFilter> HXList
        {
            get { return this._HXList; }
            set
            {
                if (object.Equals(this._HXList, value)) return;
                this._HXList = value;
                this.OnPropertyChanged("HXList");
            }
        }




        /// <summary>
        /// 建造类型
        /// </summary>
        private ObservableCollection<MoreFilter> _BuildTypeList;
        public ObservableCollection<MoreFilter> BuildTypeList
        {
            get { return this._BuildTypeList; }
            set
            {
                if (object.Equals(this._BuildTypeList, value)) return;
                this._BuildTypeList = value;
                this.OnPropertyChanged("BuildTypeList");
            }
        }


        /// <summary>
        /// 朝向类型
        /// </summary>
        private ObservableCollection<MoreFilter> _TowardList;
        public ObservableCollection<MoreFilter> TowardList
        {
            get { return this._TowardList; }
            set
            {
                if (object.Equals(this._TowardList, value)) return;
                this._TowardList = value;
                this.OnPropertyChanged("TowardList");
            }
        }




        /// <summary>
        /// 面积类型
        /// </summary>
        private ObservableCollection<MoreFilter> _AreaList;
        public ObservableCollection<MoreFilter> AreaList
        {
            get { return this._AreaList; }
            set
            {
                if (object.Equals(this._AreaList, value)) return;
                this._AreaList = value;
                this.OnPropertyChanged("AreaList");
            }
        }


        /// <summary>
        /// 产权年限类型
        /// </summary>
        private ObservableCollection<MoreFilter> _CQList;
        /// <summary>
        /// Same pattern again; the literal passed below must stay in step with the property name
        /// CQList.
        /// </summary>
        public ObservableCollection<MoreFilter> CQList
        {
            get { return this._CQList; }
            set
            {
                if (object.Equals(this._CQList, value)) return;
                this._CQList = value;
                this.OnPropertyChanged("CQList");
            }
        }


        /// <summary>
        /// 装修类型类型
        /// </summary>
        private ObservableCollection<MoreFilter> _DecorationsList;
        public ObservableCollection<MoreFilter> DecorationsList
        {
            get { return this._DecorationsList; }
            set
            {
                if (object.Equals(this._DecorationsList, value)) return;
                this._DecorationsList = value;
                this.OnPropertyChanged("DecorationsList");
            }
        }


        /// <summary>
        /// The field: target applies NonSerialized to the delegate field generated behind the
        /// event, so binary serialization of this model skips its subscribers rather than trying to
        /// serialize them.
        /// </summary>
        [field: NonSerialized]
        #pragma warning disable 0067
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        #pragma warning restore 0067
        /// <summary>
        /// Every setter in this class routes through here, and it is virtual, so a derived class
        /// can add work around each notification.
        /// </summary>
        public virtual void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate to a local before the null test means an unsubscribe on another
            // thread, between the test and the call, cannot leave a null delegate to be invoked.
            System.ComponentModel.PropertyChangedEventHandler handler = PropertyChanged;
            // With no subscribers nothing happens; otherwise each subscriber receives this
            // instance as sender and a new args object holding the name.
            if (handler != null) handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// Carries the same seven lists, setters and notification code as MoreZZFilter with no shared
    /// base class, so a change made to one must be repeated in the other by hand.
    /// </summary>
    public class MoreBSFilter : System.ComponentModel.INotifyPropertyChanged
    {

        /// <summary>
        /// 特色标签类型
        /// </summary>
        private ObservableCollection<MoreFilter> _TagList;
        public ObservableCollection<MoreFilter> TagList
        {
            get { return this._TagList; }
            set
            {
                if (object.Equals(this._TagList, value)) return;
                this._TagList = value;
                this.OnPropertyChanged("TagList");
            }
        }



        /// <summary>
        /// 户型类型
        /// </summary>
        private ObservableCollection<MoreFilter> _HXList;
        public ObservableCollection<MoreFilter> HXList
        {
            get { return this._HXList; }
            set
            {
                if (object.Equals(this._HXList, value)) return;
                this._HXList = value;
                this.OnPropertyChanged("HXList");
            }
        }




        /// <summary>
        /// 建造类型
        /// </summary>
        private ObservableCollection<MoreFilter> _BuildTypeList;
        public ObservableCollection<MoreFilter> BuildTypeList
        {
            get { return this._BuildTypeList; }
            set
            {
                if (object.Equals(this._BuildTypeList, value)) return;
                this._BuildTypeList = value;
                this.OnPropertyChanged("BuildTypeList");
            }
        }


        /// <summary>
        /// 朝向类型
        /// </summary>
        private ObservableCollection<MoreFilter> _TowardList;
        public ObservableCollection<MoreFilter> TowardList
        {
            get { return this._TowardList; }
            set
            {
                if (object.Equals(this._TowardList, value)) return;
                this._TowardList = value;
                this.OnPropertyChanged("TowardList");
            }
        }




        /// <summary>
        /// 面积类型
        /// </summary>
        private ObservableCollection<MoreFilter> _AreaList;
        public ObservableCollection<MoreFilter> AreaList
        {
            get { return this._AreaList; }
            set
            {
                if (object.Equals(this._AreaList, value)) return;
                this._AreaList = value;
                this.OnPropertyChanged("AreaList");
            }
        }


        /// <summary>
        /// 产权年限类型
        /// </summary>
        private ObservableCollection<MoreFilter> _CQList;
        public ObservableCollection<MoreFilter> CQList
        {
            get { return this._CQList; }
            set
            {
                if (object.Equals(this._CQList, value)) return;
                this._CQList = value;
                this.OnPropertyChanged("CQList");
            }
        }


        /// <summary>
        /// 装修类型类型
        /// </summary>
        private ObservableCollection<MoreFilter> _DecorationsList;
        public ObservableCollection<MoreFilter> DecorationsList
        {
            get { return this._DecorationsList; }
            set
            {
                if (object.Equals(this._DecorationsList, value)) return;
                this._DecorationsList = value;
                this.OnPropertyChanged("DecorationsList");
            }
        }


        /// <summary>
        /// As in MoreZZFilter, this keeps the generated event field out of binary serialization.
        /// </summary>
        [field: NonSerialized]
        #pragma warning disable 0067
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        #pragma warning restore 0067
        public virtual void OnPropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }


    /// <summary>
    /// 商铺筛选信息配置Model
    /// </summary>
    public class MoreSPFilter : System.ComponentModel.INotifyPropertyChanged
    {


        /// <summary>
        /// 位置类型
        /// </summary>
        private ObservableCollection<MoreFilter> _ShopLocationList;
        /// <summary>
        /// This class drops TagList, HXList, BuildTypeList, CQList and DecorationsList and adds
        /// ShopLocationList, SituationList and TradeList. AreaList and TowardList keep the same
        /// names as in the classes above, but no common interface links them beyond
        /// INotifyPropertyChanged.
        /// </summary>
        public ObservableCollection<MoreFilter> ShopLocationList
        {
            get { return this._ShopLocationList; }
            set
            {
                if (object.Equals(this._ShopLocationList, value)) return;
                this._ShopLocationList = value;
                this.OnPropertyChanged("ShopLocationList");
            }
        }


        /// <summary>
        /// 现状类型
        /// </summary>
        private ObservableCollection<MoreFilter> _SituationList;
        public ObservableCollection<MoreFilter> SituationList
        {
            get { return this._SituationList; }
            set
            {
                if (object.Equals(this._SituationList, value)) return;
                this._SituationList = value;
                this.OnPropertyChanged("SituationList");
            }
        }




        /// <summary>
        /// 面积类型
        /// </summary>
        private ObservableCollection<MoreFilter> _AreaList;
        public ObservableCollection<MoreFilter> AreaList
        {
            get { return this._AreaList; }
            set
            {
                if (object.Equals(this._AreaList, value)) return;
                this._AreaList = value;
                this.OnPropertyChanged("AreaList");
            }
        }



        /// <summary>
        /// 行业类型
        /// </summary>
        private ObservableCollection<MoreFilter> _TradeList;
        public ObservableCollection<MoreFilter> TradeList
        {
            get { return this._TradeList; }
            set
            {
                if (object.Equals(this._TradeList, value)) return;
                this._TradeList = value;
                this.OnPropertyChanged("TradeList");
            }
        }


        /// <summary>
        /// 朝向类型
        /// </summary>
        private ObservableCollection<MoreFilter> _TowardList;
        public ObservableCollection<MoreFilter> TowardList
        {
            get { return this._TowardList; }
            set
            {
                if (object.Equals(this._TowardList, value)) return;
                this._TowardList = value;
                this.OnPropertyChanged("TowardList");
            }
        }


        [field: NonSerialized]
        #pragma warning disable 0067
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        #pragma warning restore 0067
        /// <summary>
        /// Same snapshot-then-invoke notification as the classes above.
        /// </summary>
        public virtual void OnPropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }


    /// <summary>
    /// 写字楼筛选信息配置Model
    /// </summary>
    public class MoreWritingFilter : System.ComponentModel.INotifyPropertyChanged
    {

        /// <summary>
        /// 办公类型
        /// </summary>
        private ObservableCollection<MoreFilter> _OfficeTypeList;
        /// <summary>
        /// Shares SituationList, AreaList and TowardList with MoreSPFilter by name, and adds
        /// OfficeTypeList here and AirList below.
        /// </summary>
        public ObservableCollection<MoreFilter> OfficeTypeList
        {
            get { return this._OfficeTypeList; }
            set
            {
                if (object.Equals(this._OfficeTypeList, value)) return;
                this._OfficeTypeList = value;
                this.OnPropertyChanged("OfficeTypeList");
            }
        }

        /// <summary>
        /// 现状类型
        /// </summary>
        private ObservableCollection<MoreFilter> _SituationList;
        public ObservableCollection<MoreFilter> SituationList
        {
            get { return this._SituationList; }
            set
            {
                if (object.Equals(this._SituationList, value)) return;
                this._SituationList = value;
                this.OnPropertyChanged("SituationList");
            }
        }








        /// <summary>
        /// 面积类型
        /// </summary>
        private ObservableCollection<MoreFilter> _AreaList;
        public ObservableCollection<MoreFilter> AreaList
        {
            get { return this._AreaList; }
            set
            {
                if (object.Equals(this._AreaList, value)) return;
                this._AreaList = value;
                this.OnPropertyChanged("AreaList");
            }
        }

        /// <summary>
        /// 朝向类型
        /// </summary>
        private ObservableCollection<MoreFilter> _TowardList;
        public ObservableCollection<MoreFilter> TowardList
        {
            get { return this._TowardList; }
            set
            {
                if (object.Equals(this._TowardList, value)) return;
                this._TowardList = value;
                this.OnPropertyChanged("TowardList");
            }
        }


        /// <summary>
        /// 空调类型
        /// </summary>
        private ObservableCollection<MoreFilter> _AirList;
        public ObservableCollection<MoreFilter> AirList
        {
            get { return this._AirList; }
            set
            {
                if (object.Equals(this._AirList, value)) return;
                this._AirList = value;
                // The literal must match AirList exactly, or bound listeners never see the
                // replacement.
                this.OnPropertyChanged("AirList");
            }
        }


        [field: NonSerialized]
        #pragma warning disable 0067
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        #pragma warning restore 0067
        /// <summary>
        /// Last copy of the shared notification code; each class carries its own, so changes must
        /// be applied to all four.
        /// </summary>
        public virtual void OnPropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }

    #endregion

}
