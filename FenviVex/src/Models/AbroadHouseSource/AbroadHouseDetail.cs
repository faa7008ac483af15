/*
 * Holds the data for one listing's detail view as a bindable model. Each public property keeps its
 * value in a private backing field. Its setter returns early when the new value equals the stored
 * one; otherwise it stores the value and raises PropertyChanged through OnPropertyChanged. Several
 * read-only properties are computed from a stored value: a type color, formatted counts and fees,
 * and visibility flags. The setter of each source value also raises the derived property's name,
 * so a binding on the derived property refreshes too. Values enter only through the property
 * setters; no method here loads, parses or saves data.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using System.Runtime.CompilerServices;
using FenviVex.Services;
using FenviVex.Services.AbroadHouseSource;
using Xamarin.Forms;

namespace FenviVex.Models.AbroadHouseSource
{
    /// <summary>
    /// Change notification is synchronous: assigning a value runs every PropertyChanged handler on
    /// the assigning thread before the setter returns, so an assignment made off the UI thread
    /// reaches handlers on that same thread.
    /// </summary>
    public class AbroadHouseDetail : INotifyPropertyChanged
    {
        string _projectNationName;
        public string projectNationName
        {
            get { return _projectNationName; }
            set
            {
                // string.Equals is an ordinal, case-sensitive comparison that treats two nulls as
                // equal, so assigning the same text or null over null raises nothing, while "abc"
                // over "ABC" or "" over null does raise a change.
                if (string.Equals(_projectNationName, value))
                    return;

                _projectNationName = value;
                OnPropertyChanged();
            }
        }

        List<Services.AbroadHouseSource.ImagesItem> _BannerList;
        public List<Services.AbroadHouseSource.ImagesItem> BannerList
        {
            get { return _BannerList; }
            set
            {
                // Equals on two lists compares references, because List does not override Equals.
                // Reassigning the same instance is ignored, and adding or removing items in the
                // current list raises nothing. A bound view refreshes only when a new list object
                // is assigned, even one with identical contents.
                if (Equals(_BannerList, value))
                    return;

                _BannerList = value;
                OnPropertyChanged();
            }
        }

        string _RealEstateName;
        public string RealEstateName
        {
            get { return _RealEstateName; }
            set
            {
                if (string.Equals(_RealEstateName, value))
                    return;

                _RealEstateName = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// The price is held as text, so it is shown exactly as supplied, with no numeric check or
        /// arithmetic in this class.
        /// </summary>
        string _RealEstatePrice;
        public string RealEstatePrice
        {
            get { return _RealEstatePrice; }
            set
            {
                if (string.Equals(_RealEstatePrice, value))
                    return;

                _RealEstatePrice = value;
                OnPropertyChanged();
            }
        }

        string _Address;
        public string Address
        {
            get { return _Address; }
            set
            {
                if (string.Equals(_Address, value))
                    return;

                _Address = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// OpenDate, SettlementDate and StopDate are plain strings; this class does no date parsing
        /// or formatting, so any date text is displayed as given.
        /// </summary>
        string _OpenDate;
        public string OpenDate
        {
            get { return _OpenDate; }
            set
            {
                if (string.Equals(_OpenDate, value))
                    return;

                _OpenDate = value;
                OnPropertyChanged();
            }
        }

        string _SettlementDate;
        public string SettlementDate
        {
            get { return _SettlementDate; }
            set
            {
                if (string.Equals(_SettlementDate, value))
                    return;

                _SettlementDate = value;
                OnPropertyChanged();
            }
        }

        string _RealEstateType;
        public string RealEstateType
        {
            get { return _RealEstateType; }
            set
            {
                if (string.Equals(_RealEstateType, value))
                    return;

                _RealEstateType = value;
                // The derived name is raised before the property's own name and inside the
                // equality guard, so the color is re-read only when the type text really changes.
                // The string must match the property name exactly, or the color binding never
                // refreshes.
                OnPropertyChanged("RealEstateTypeColor");
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Computed on every read from RealEstateType, with no backing field or setter, so it
        /// changes only through the notification raised by the RealEstateType setter.
        /// </summary>
        public Xamarin.Forms.Color RealEstateTypeColor
        {
            get
            {
                var color = Color.FromHex("#eeeeee");
                // The match is exact and case-sensitive on the four listed texts. Any other value,
                // including null or text with a trailing space, falls to the default branch and
                // gets the same color as "商铺". For example, "住宅" gives #16d998, but "住宅 " gives
                // #ffa509.
                switch (RealEstateType)
                {
                    case "住宅":
                        color = Color.FromHex("#16d998");
                        break;
                    case "别墅":
                        color = Color.FromHex("#9f7be7");
                        break;
                    case "商铺":
                        color = Color.FromHex("#ffa509");
                        break;
                    case "写字楼":
                        color = Color.FromHex("#58c1fc");
                        break;
                    default:
                        color = Color.FromHex("#ffa509");
                        break;
                }
                return color;
            }
        }

        /// <summary>
        /// These plain int counts start at 0, so unlike the nullable Total, an unset count cannot
        /// be told apart from a real zero.
        /// </summary>
        private int _ClientOfIntention;
        public int ClientOfIntention
        {
            get
            {
                return _ClientOfIntention;
            }
            set
            {
                if (_ClientOfIntention == value)
                {
                    return;
                }
                _ClientOfIntention = value;
                OnPropertyChanged();
            }
        }

        private int _Scene;
        public int Scene
        {
            get
            {
                return _Scene;
            }
            set
            {
                if (_Scene == value)
                {
                    return;
                }
                _Scene = value;
                OnPropertyChanged();
            }
        }

        private int _MyClinet;
        public int MyClinet
        {
            get
            {
                return _MyClinet;
            }
            set
            {
                if (_MyClinet == value)
                {
                    return;
                }
                _MyClinet = value;
                OnPropertyChanged();
            }
        }

        string _LayoutType;
        public string LayoutType
        {
            get { return _LayoutType; }
            set
            {
                if (string.Equals(_LayoutType, value))
                    return;

                _LayoutType = value;
                OnPropertyChanged();
            }
        }

        string _Property;
        public string Property
        {
            get { return _Property; }
            set
            {
                if (string.Equals(_Property, value))
                    return;

                _Property = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Status is free text; no set of allowed values is checked here.
        /// </summary>
        string _Status;
        public string Status
        {
            get { return _Status; }
            set
            {
                if (string.Equals(_Status, value))
                    return;

                _Status = value;
                OnPropertyChanged();
            }
        }

        string _Money;
        public string Money
        {
            get { return _Money; }
            set
            {
                if (string.Equals(_Money, value))
                    return;

                _Money = value;
                OnPropertyChanged();
            }
        }

        string _StopDate;
        public string StopDate
        {
            get { return _StopDate; }
            set
            {
                if (string.Equals(_StopDate, value))
                    return;

                _StopDate = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// LayoutCount is stored on its own and is not derived from RoomList.Count, so the two stay
        /// consistent only if both are assigned.
        /// </summary>
        private int _LayoutCount;
        public int LayoutCount
        {
            get
            {
                return _LayoutCount;
            }
            set
            {
                if (_LayoutCount == value)
                {
                    return;
                }
                _LayoutCount = value;
                OnPropertyChanged();
            }
        }

        List<AbroadRoomTypesItem> _RoomList;
        public List<AbroadRoomTypesItem> RoomList
        {
            get { return _RoomList; }
            set
            {
                // Same reference comparison as BannerList: only a new list instance notifies the
                // view.
                if (Equals(_RoomList, value))
                    return;

                _RoomList = value;
                OnPropertyChanged();
            }
        }

        string _SaleadAddress;
        public string SaleadAddress
        {
            get { return _SaleadAddress; }
            set
            {
                if (string.Equals(_SaleadAddress, value))
                    return;

                _SaleadAddress = value;
                OnPropertyChanged();
            }
        }

        string _HuXingArea;
        public string HuXingArea
        {
            get { return _HuXingArea; }
            set
            {
                if (string.Equals(_HuXingArea, value))
                    return;

                _HuXingArea = value;
                OnPropertyChanged();
            }
        }

        string _BulidType;
        public string BulidType
        {
            get { return _BulidType; }
            set
            {
                if (string.Equals(_BulidType, value))
                    return;

                _BulidType = value;
                OnPropertyChanged();
            }
        }

        string _DecorationSituation;
        public string DecorationSituation
        {
            get { return _DecorationSituation; }
            set
            {
                if (string.Equals(_DecorationSituation, value))
                    return;

                _DecorationSituation = value;
                OnPropertyChanged();
            }
        }

        string _Developer;
        public string Developer
        {
            get { return _Developer; }
            set
            {
                if (string.Equals(_Developer, value))
                    return;

                _Developer = value;
                OnPropertyChanged();
            }
        }

        string _WuYeCompany;
        public string WuYeCompany
        {
            get { return _WuYeCompany; }
            set
            {
                if (string.Equals(_WuYeCompany, value))
                    return;

                _WuYeCompany = value;
                OnPropertyChanged();
            }
        }

        string _BulidArea;
        public string BulidArea
        {
            get { return _BulidArea; }
            set
            {
                if (string.Equals(_BulidArea, value))
                    return;

                _BulidArea = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Nullable, so an unknown total is kept apart from zero: TotalPeopleCount shows "--" only
        /// for null, and 0 shows as "0户".
        /// </summary>
        int? _Total;
        public int? Total
        {
            get { return _Total; }
            set
            {
                // Nullable.Equals treats two nulls as equal and otherwise compares the values, so
                // switching between null and 0 does raise a change.
                if (Nullable.Equals(_Total, value))
                    return;

                _Total = value;
                OnPropertyChanged("TotalPeopleCount");
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Example: Total = 120 gives "120户" and Total = null gives "--"; it is recomputed on each
        /// read.
        /// </summary>
        public string TotalPeopleCount
        {
            get
            {
                if (!Total.HasValue) {
                    return "--";
                }
                return string.Format("{0}户", Total.Value);
            }
        }

        /// <summary>
        /// Exposed only as the raw nullable number; this class supplies no formatted text for it,
        /// unlike LvHuaLv and WuYeFei.
        /// </summary>
        double? _RongJiLv;
        public double? RongJiLv
        {
            get { return _RongJiLv; }
            set
            {
                if (Nullable.Equals(_RongJiLv, value))
                    return;

                _RongJiLv = value;
                OnPropertyChanged();
            }
        }

        double? _LvHuaLv;
        public double? LvHuaLv
        {
            get
            {                
                return _LvHuaLv;
            }
            set
            {
                if (Nullable.Equals(_LvHuaLv, value))
                    return;

                _LvHuaLv = value;
                OnPropertyChanged("LvHuaLvDisplay");
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Null and exactly 0 both show "--". Any other value, negatives included, is formatted as
        /// stored with a percent sign appended, so 35.5 gives "35.5%". The value is not scaled, so
        /// a stored 0.355 shows as "0.355%". Formatting follows the current culture, so the decimal
        /// separator can be a comma.
        /// </summary>
        public string LvHuaLvDisplay
        {
            get
            {
                if (LvHuaLv.HasValue) {
                    if (LvHuaLv.Value == 0) {
                        return "--";
                    }
                    return string.Format("{0}%", LvHuaLv.Value);
                }
                return "--";
            }
        }

        /// <summary>
        /// CheWeiShu is a nullable number with no display property, while CheWeiBi beside it is
        /// kept as text.
        /// </summary>
        int? _CheWeiShu;
        public int? CheWeiShu
        {
            get { return _CheWeiShu; }
            set
            {
                if (Nullable.Equals(_CheWeiShu, value))
                    return;

                _CheWeiShu = value;
                OnPropertyChanged();
            }
        }

        string _CheWeiBi;
        public string CheWeiBi
        {
            get { return _CheWeiBi; }
            set
            {
                if (string.Equals(_CheWeiBi, value))
                    return;

                _CheWeiBi = value;
                OnPropertyChanged();
            }
        }

        double? _WuYeFei;
        public double? WuYeFei
        {
            get { return _WuYeFei; }
            set
            {
                if (Nullable.Equals(_WuYeFei, value))
                    return;

                _WuYeFei = value;
                OnPropertyChanged("WuYeFeiDisplay");
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Null and 0 both give "暂无价格". Otherwise the value's culture-dependent ToString text is
        /// placed before the unit, so 2.5 gives "2.5元/㎡/月".
        /// </summary>
        public string WuYeFeiDisplay
        {
            get {
                if (WuYeFei != null) {
                    // This lifted comparison is reached only after the null check, so it tests the
                    // stored value itself against zero.
                    if (WuYeFei == 0) {
                        return "暂无价格";
                    } else {
                        return string.Format("{0}元/㎡/月", WuYeFei.ToString());
                    }
                } else {
                    return "暂无价格";
                }
            }
        }

        string _SiteManager;
        public string SiteManager
        {
            get { return _SiteManager; }
            set
            {
                if (string.Equals(_SiteManager, value))
                    return;

                _SiteManager = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The phone number is plain text with no format check.
        /// </summary>
        string _SiteManagerPhone;
        public string SiteManagerPhone
        {
            get { return _SiteManagerPhone; }
            set
            {
                if (string.Equals(_SiteManagerPhone, value))
                    return;

                _SiteManagerPhone = value;
                OnPropertyChanged();
            }
        }

        string _DetailInfo;
        public string DetailInfo
        {
            get { return _DetailInfo; }
            set
            {
                if (string.Equals(_DetailInfo, value))
                    return;

                _DetailInfo = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 报备数
        /// </summary>
        private double _NumberOfInterestedClients;
        /// <summary>
        /// These three counts are doubles, not ints, so fractional values are accepted and kept;
        /// nothing here rounds them.
        /// </summary>
        public double NumberOfInterestedClients
        {
            get
            {
                return _NumberOfInterestedClients;
            }
            set
            {
                // The guard uses exact == comparison. NaN never equals itself, so assigning NaN
                // raises a change every time, while 0.0 and -0.0 count as equal and the second
                // assignment is ignored.
                if (_NumberOfInterestedClients == value)
                {
                    return;
                }
                _NumberOfInterestedClients = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 到访数
        /// </summary>
        private double _NumberOfVisitedClients;
        public double NumberOfVisitedClients
        {
            get
            {
                return _NumberOfVisitedClients;
            }
            set
            {
                if (_NumberOfVisitedClients == value)
                {
                    return;
                }
                _NumberOfVisitedClients = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 成交数
        /// </summary>
        private double _NumberOfMyClients;
        public double NumberOfMyClients
        {
            get
            {
                return _NumberOfMyClients;
            }
            set
            {
                if (_NumberOfMyClients == value)
                {
                    return;
                }
                _NumberOfMyClients = value;
                OnPropertyChanged();
            }
        }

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

        /// <summary>
        /// Nullable so that no business circle can be told apart from id 0; BusinessCircleName is a
        /// separate field and is not kept in step with it here.
        /// </summary>
        int? _BusinessCircleId;
        //商圈编号
        public int? BusinessCircleId
        {
            get { return _BusinessCircleId; }
            set
            {
                if (Nullable.Equals(_BusinessCircleId, value)) return;
                _BusinessCircleId = value;
                OnPropertyChanged();
            }
        }

        string _BusinessCircleName;
        //商圈名称
        public string BusinessCircleName
        {
            get { return _BusinessCircleName; }
            set
            {
                if (string.Equals(_BusinessCircleName, value)) return;
                _BusinessCircleName = value;
                OnPropertyChanged();
            }
        }

        string _SellingPoint;
        //卖点简介
        public string SellingPoint
        {
            get { return _SellingPoint; }
            set
            {
                if (string.Equals(_SellingPoint, value)) return;
                _SellingPoint = value;
                // Raising SellingPointVisible lets a bound view hide the section while the text is
                // null or empty. Whitespace-only text still counts as visible, since IsNullOrEmpty
                // does not trim.
                OnPropertyChanged("SellingPointVisible");
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Computed on each read from SellingPoint, so it only refreshes through the notification
        /// raised by that setter.
        /// </summary>
        public bool SellingPointVisible
        {
            get
            {
                if (string.IsNullOrEmpty(SellingPoint))
                {
                    return false;
                }
                return true;
            }
        }

        string _Traffic;
        //交通状况
        public string Traffic
        {
            get { return _Traffic; }
            set
            {
                if (string.Equals(_Traffic, value)) return;
                _Traffic = value;
                // Same pattern as SellingPoint: the visibility flag's name must be raised here for
                // a binding on it to update.
                OnPropertyChanged("TrafficVisible");
                OnPropertyChanged();
            }
        }
        public bool TrafficVisible
        {
            get
            {
                if (string.IsNullOrEmpty(Traffic))
                {
                    return false;
                }
                return true;
            }
        }
        string _Around;
        //周边配套
        public string Around
        {
            get { return _Around; }
            set
            {
                if (string.Equals(_Around, value)) return;
                _Around = value;
                // Around follows the same rule: its flag is false for null or "" and true for any
                // other text.
                OnPropertyChanged("AroundVisible");
                OnPropertyChanged();
            }
        }
        public bool AroundVisible
        {
            get
            {
                if (string.IsNullOrEmpty(Around))
                {
                    return false;
                }
                return true;
            }
        }
        #region INotifyPropertyChangedimplementation

        /// <summary>
        /// The field: target puts NonSerialized on the delegate field generated for the event, so
        /// serializers that honor it skip the subscriber list and a deserialized copy starts with
        /// no handlers.
        /// </summary>
        [field: NonSerializedAttribute()]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// when working with mvvm object UI is listening to PropertyChanged event
        /// and ui is getting updated based on it. 
        /// </summary>
        /// <param name="propertyName">Property name.</param>
        public virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // Copying the delegate to a local first means a handler removed on another thread
            // between the null check and the call cannot cause a NullReferenceException. With no
            // subscribers, nothing is raised. When no argument is given, CallerMemberName fills in
            // the calling property's name, so setters pass a string only for derived properties.
            var changedEvent = PropertyChanged;
            if (changedEvent != null)
                changedEvent(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
