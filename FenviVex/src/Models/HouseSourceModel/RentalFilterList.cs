/*
 * Holds the choices for the "more" filters on rental listings, with one model per property kind,
 * and RentalFilterList groups all four so a view can bind to them through one object. Every
 * property setter follows the same steps: it compares the incoming value with the stored one using
 * object.Equals, returns early if they match, and otherwise stores the value and raises
 * PropertyChanged with the property's name. Neither these filter classes nor ObservableCollection
 * override Equals, so the check is by reference: assigning the same instance again raises nothing,
 * but a new instance with identical contents still notifies. Changes made inside a list are
 * reported only by that list's own CollectionChanged event, not by PropertyChanged on the object
 * that owns it.
 */
using System;
using System.ComponentModel;
using System.Collections.ObjectModel;

namespace FenviVex.Models.HouseSourceModel
{
    /// <summary>
    /// Holds one filter per rental property kind and notifies only when a whole filter is replaced,
    /// so edits inside a filter object or its lists raise no PropertyChanged here.
    /// </summary>
    public class RentalFilterList : INotifyPropertyChanged
    {
        private RentalMoreZZFilter _ZZfilter;
        public RentalMoreZZFilter ZZFilter
        {
            get { return _ZZfilter; }
            set
            {
                // object.Equals treats two nulls as equal, so clearing a slot that is already null
                // raises nothing. Assigning null over a set filter does raise, and bound code must
                // then handle a null filter.
                if (object.Equals(_ZZfilter, value))
                    return;

                _ZZfilter = value;
                // The literal must match the property name exactly, because bindings match on that
                // name; renaming the property without updating this string silently stops UI
                // refreshes.
                OnPropertyChanged("ZZFilter");

            }
        }

        private RentalMoreBSFilter _BSfilter;
        public RentalMoreBSFilter BSFilter{
            get { return _BSfilter; }
            set
            {
                if (object.Equals(_BSfilter, value))
                    return;

                _BSfilter = value;
                OnPropertyChanged("BSFilter");

            }
        }

        private RentalMoreSPFilter _SPfilter;
        public RentalMoreSPFilter SPFilter{
            get { return _SPfilter; }
            set
            {
                if (object.Equals(_SPfilter, value))
                    return;

                _SPfilter = value;
                OnPropertyChanged("SPFilter");

            }
        }

        private RentalMoreWritingFilter _Writingfilter;
        public RentalMoreWritingFilter WritingFilter{
            get { return _Writingfilter; }
            set
            {
                if (object.Equals(_Writingfilter, value))
                    return;

                _Writingfilter = value;
                OnPropertyChanged("WritingFilter");

            }
        }

        


        /// <summary>
        /// The field target puts the attribute on the compiler-generated delegate field behind the
        /// event, so a serializer that honors NonSerialized leaves subscribers out of the saved
        /// state.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Public and virtual, so callers can force a refresh of any property by name and
        /// subclasses can change how notifications are sent.
        /// </summary>
        public virtual void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate to a local first means a subscriber removed on another thread,
            // between the null check and the call, cannot cause a null reference.
            var handler = PropertyChanged;
            if (handler != null)
            {
                // The sender is always this instance and the args carry only the name, so
                // listeners must read the new value back from the property.
                handler(this, new PropertyChangedEventArgs(propertyName));
            }

        }


    }

    // 租赁-住宅-更多
    public class RentalMoreZZFilter : INotifyPropertyChanged
    {
        //  标签
        private ObservableCollection<MoreFilter> _TagList;
        /// <summary>
        /// Replacing the whole list raises TagList; adding or removing tags in the existing list
        /// bypasses this setter and only fires the list's CollectionChanged.
        /// </summary>
        public ObservableCollection<MoreFilter> TagList {
            get { return _TagList; }
            set
            {
                if (object.Equals(_TagList, value))
                    return;

                _TagList = value;
                OnPropertyChanged("TagList");
            }
        }

        //  户型
        private ObservableCollection<MoreFilter> _HXList;
        public ObservableCollection<MoreFilter> HXList {
            get { return _HXList; }
            set
            {
                if (object.Equals(_HXList, value))
                    return;

                _HXList = value;
                OnPropertyChanged("HXList");
            }
        }

        // 朝向
        private ObservableCollection<MoreFilter> _TowardList;
        public ObservableCollection<MoreFilter> TowardList{
            get { return _TowardList; }
            set
            {
                if (object.Equals(_TowardList, value))
                    return;

                _TowardList = value;
                OnPropertyChanged("TowardList");
            }
        }

        // 面积
        private ObservableCollection<MoreFilter> _AreaList;
        public ObservableCollection<MoreFilter> AreaList{
            get { return _AreaList; }
            set
            {
                if (object.Equals(_AreaList, value))
                    return;

                _AreaList = value;
                OnPropertyChanged("AreaList");
            }
        }

        // 装修
        private ObservableCollection<MoreFilter> _DecorationsList;
        public ObservableCollection<MoreFilter> DecorationsList{
            get { return _DecorationsList; }
            set
            {
                if (object.Equals(_DecorationsList, value))
                    return;

                _DecorationsList = value;
                OnPropertyChanged("DecorationsList");
            }
        }

        /// <summary>
        /// Each filter class has its own event, so a listener on RentalFilterList hears when a
        /// filter is swapped but not when its lists change, unless it also subscribes here.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The event is null when no one has subscribed, and in that case this call does nothing.
        /// </summary>
        public virtual void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }

        }

    }

    //租赁-别墅-更多

    public class RentalMoreBSFilter : INotifyPropertyChanged
    {
        //  标签
        private ObservableCollection<MoreFilter> _TagList;
        /// <summary>
        /// Property names such as TagList repeat across the filter classes, but each event fires
        /// only on its own instance, so listeners on different filters do not see each other's
        /// changes.
        /// </summary>
        public ObservableCollection<MoreFilter> TagList
        {
            get { return _TagList; }
            set
            {
                if (object.Equals(_TagList, value))
                    return;

                _TagList = value;
                OnPropertyChanged("TagList");
            }
        }

        //  户型
        private ObservableCollection<MoreFilter> _HXList;
        public ObservableCollection<MoreFilter> HXList
        {
            get { return _HXList; }
            set
            {
                if (object.Equals(_HXList, value))
                    return;

                _HXList = value;
                OnPropertyChanged("HXList");
            }
        }

        //建筑类型
        private ObservableCollection<MoreFilter> _BuildTypeList;
        public ObservableCollection<MoreFilter> BuildTypeList
        {
            get { return _BuildTypeList; }
            set
            {
                if (object.Equals(_BuildTypeList, value))
                    return;

                _BuildTypeList = value;
                OnPropertyChanged("BuildTypeList");
            }
        }

        // 朝向
        private ObservableCollection<MoreFilter> _TowardList;
        public ObservableCollection<MoreFilter> TowardList
        {
            get { return _TowardList; }
            set
            {
                if (object.Equals(_TowardList, value))
                    return;

                _TowardList = value;
                OnPropertyChanged("TowardList");
            }
        }

        // 面积
        private ObservableCollection<MoreFilter> _AreaList;
        public ObservableCollection<MoreFilter> AreaList
        {
            get { return _AreaList; }
            set
            {
                if (object.Equals(_AreaList, value))
                    return;

                _AreaList = value;
                OnPropertyChanged("AreaList");
            }
        }

        //  产权
        private ObservableCollection<MoreFilter> _CQList;
        public ObservableCollection<MoreFilter> CQList
        {
            get { return _CQList; }
            set
            {
                if (object.Equals(_CQList, value))
                    return;

                _CQList = value;
                OnPropertyChanged("CQList");
            }
        }

        // 装修
        private ObservableCollection<MoreFilter> _DecorationsList;
        public ObservableCollection<MoreFilter> DecorationsList
        {
            get { return _DecorationsList; }
            set
            {
                if (object.Equals(_DecorationsList, value))
                    return;

                _DecorationsList = value;
                OnPropertyChanged("DecorationsList");
            }
        }

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        public virtual void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }

        }

    }

    //租赁-商铺-更多
    public class RentalMoreSPFilter : INotifyPropertyChanged
    {
        // 商铺位置
        private ObservableCollection<MoreFilter> _ShopLocationList;
        /// <summary>
        /// The shop filter has no tag or layout lists. It begins with location and keeps area and
        /// orientation lists that share names with the residential filters.
        /// </summary>
        public ObservableCollection<MoreFilter> ShopLocationList
        {
            get { return _ShopLocationList; }
            set
            {
                if (object.Equals(_ShopLocationList, value))
                    return;

                _ShopLocationList = value;
                OnPropertyChanged("ShopLocationList");
            }
        }

        // 业态
        private ObservableCollection<MoreFilter> _SituationList;
        /// <summary>
        /// Here this list holds business types, while RentalMoreWritingFilter uses the same
        /// property name for office condition, so code that reads SituationList must know which
        /// filter it holds.
        /// </summary>
        public ObservableCollection<MoreFilter> SituationList{
            get { return _SituationList; }
            set
            {
                if (object.Equals(_SituationList, value))
                    return;

                _SituationList = value;
                OnPropertyChanged("SituationList");
            }

        }

        //  面积
        private ObservableCollection<MoreFilter> _AreaList;
        public ObservableCollection<MoreFilter> AreaList{
            get { return _AreaList; }
            set
            {
                if (object.Equals(_AreaList, value))
                    return;

                _AreaList = value;
                OnPropertyChanged("AreaList");
            }
        }

        //  交易情况
        private ObservableCollection<MoreFilter> _TradeList;
        public ObservableCollection<MoreFilter> TradeList {
            get { return _TradeList; }
            set
            {
                if (object.Equals(_TradeList, value))
                    return;

                _TradeList = value;
                OnPropertyChanged("TradeList");
            }
        }

        // 朝向
        private ObservableCollection<MoreFilter> _TowardList;
        public ObservableCollection<MoreFilter> TowardList{
            get { return _TowardList; }
            set
            {
                if (object.Equals(_TowardList, value))
                    return;

                _TowardList = value;
                OnPropertyChanged("TowardList");
            }
        }

        /// <summary>
        /// As in the other filter classes, subscribers are kept out of serialized state by a
        /// serializer that honors the attribute.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        public virtual void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }

        }
    }

    //租赁-写字楼-更多
    public class RentalMoreWritingFilter : INotifyPropertyChanged
    {
        // 写字楼类型
        private ObservableCollection<MoreFilter> _OfficeTypeList;
        /// <summary>
        /// The office filter holds type, condition, area, orientation and air-conditioning fee
        /// lists, and each one is replaced only as a whole.
        /// </summary>
        public ObservableCollection<MoreFilter> OfficeTypeList
        {
            get { return _OfficeTypeList; }
            set
            {
                if (object.Equals(_OfficeTypeList, value))
                    return;

                _OfficeTypeList = value;
                OnPropertyChanged("OfficeTypeList");
            }
        }

        //写字楼状况
        private ObservableCollection<MoreFilter> _SituationList;
        public ObservableCollection<MoreFilter> SituationList {
            get { return _SituationList; }
            set
            {
                if (object.Equals(_SituationList, value))
                    return;

                _SituationList = value;
                OnPropertyChanged("SituationList");
            }
        }

        // 面积
        private ObservableCollection<MoreFilter> _AreaList;
        public ObservableCollection<MoreFilter> AreaList{
            get { return _AreaList; }
            set
            {
                if (object.Equals(_AreaList, value))
                    return;

                _AreaList = value;
                OnPropertyChanged("AreaList");
            }
        }

        // 朝向
        private ObservableCollection<MoreFilter> _TowardList;
        public ObservableCollection<MoreFilter> TowardList{
            get { return _TowardList; }
            set
            {
                if (object.Equals(_TowardList, value))
                    return;

                _TowardList = value;
                OnPropertyChanged("TowardList");
            }
        }

        //  空调费
        private ObservableCollection<MoreFilter> _AirList;
        /// <summary>
        /// Assigning the same reference is ignored, but assigning a fresh empty collection still
        /// raises AirList, so bound controls pick up the cleared list.
        /// </summary>
        public ObservableCollection<MoreFilter> AirList{
            get { return _AirList; }
            set
            {
                if (object.Equals(_AirList, value))
                    return;

                _AirList = value;
                OnPropertyChanged("AirList");
            }
        }

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// This raises only for this office filter and does not notify the owning RentalFilterList,
        /// so a view bound through WritingFilter depends on this instance's event for changes to
        /// these lists.
        /// </summary>
        public virtual void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }

        }

    }
}
