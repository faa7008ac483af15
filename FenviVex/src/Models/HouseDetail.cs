/*
 * Holds a set of values, mostly strings, for data binding, and tells bound views when any of them
 * changes. Each settable property keeps its value in a private field. When a new value equals the
 * stored one, the setter returns without doing anything; otherwise it stores the value and calls
 * OnPropertyChanged with a name, which raises PropertyChanged. Several read-only properties are
 * computed from other properties on every read: a type color, visibility flags and formatted
 * count, rate and fee texts. For those, the setter of the source property also raises the computed
 * property's name. Bindings find properties by these names, so each string passed to
 * OnPropertyChanged must match a property name exactly, spelling and case included.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using FenviVex.Services;
using Xamarin.Forms;

namespace FenviVex.Models
{
    /// <summary>
    /// The properties do no validation: any string, including null or empty, is stored as given,
    /// and the only side effects are PropertyChanged notifications raised on the thread that runs
    /// the setter.
    /// </summary>
    public class HouseDetail : INotifyPropertyChanged
    {
        /// <summary>
        /// The setter stores the caller's list object itself. Items added to or removed from that
        /// list later change BannerList without raising any event.
        /// </summary>
        List<ImagesItem> _banneritem;

        public List<ImagesItem> BannerList
        {
            get { return _banneritem; }
            set
            {
                // List does not override Equals, so this compares references. A different list
                // with identical items still raises a change. Assigning the same instance again
                // after changing its contents raises nothing, so a view is only refreshed by
                // assigning a new list.
                if (Equals(_banneritem, value))
                {
                    return;
                }

                _banneritem = value;
                OnPropertyChanged("BannerList");
            }
        }

        string _RealEstateName;
        public string RealEstateName
        {
            get { return _RealEstateName; }
            set
            {
                // The ordinal comparison is case-sensitive and treats two nulls as equal. Changing
                // from null to an empty string, or the reverse, counts as a change and raises the
                // event.
                if (string.Equals(_RealEstateName, value, StringComparison.Ordinal))
                {
                    return;
                }
                _RealEstateName = value;
                OnPropertyChanged("RealEstateName");
            }
        }

        string _RealEstatePrice;
        public string RealEstatePrice
        {
            get { return _RealEstatePrice; }
            set
            {

                // This uses the same ordinal early exit as the other string setters. Price is kept
                // as display text and is never parsed, so any format passes through unchanged.
                if (string.Equals(_RealEstatePrice, value, StringComparison.Ordinal))
                {
                    return;
                }
                _RealEstatePrice = value;
                OnPropertyChanged("RealEstatePrice");
            }
        }

        string _Address;
        public string Address
        {
            get { return _Address; }
            set
            {

                if (string.Equals(_Address, value, StringComparison.Ordinal))
                {
                    return;
                }
                _Address = value;
                OnPropertyChanged("Address");

            }
        }

        string _OpenDate;
        public string OpenDate
        {
            get { return _OpenDate; }
            set
            {
                // Dates are plain strings here. Two texts that mean the same date but are written
                // differently count as a change.
                if (string.Equals(_OpenDate, value, StringComparison.Ordinal))
                {
                    return;
                }
                _OpenDate = value;
                OnPropertyChanged("OpenDate");
            }
        }

        string _SettlementDate;
        public string SettlementDate
        {

            get { return _SettlementDate; }
            set
            {

                if (string.Equals(_SettlementDate, value, StringComparison.Ordinal))
                {
                    return;
                }
                _SettlementDate = value;
                OnPropertyChanged("SettlementDate");

            }
        }

        string _RealEstateType;
        public string RealEstateType
        {
            get
            {
                return _RealEstateType;
            }
            // RealEstateTypeColor has no setter of its own; this setter is what refreshes it.
            set
            { 
                if (string.Equals(_RealEstateType, value, StringComparison.Ordinal))
                {
                    return;
                }
                _RealEstateType = value;
                // The color is derived from RealEstateType. Without this extra notification a
                // bound view would keep showing the color of the previous type after the type
                // changes.
                OnPropertyChanged("RealEstateTypeColor");
                OnPropertyChanged("RealEstateType");
            }
        }

        /// <summary>
        /// 物业类型颜色显示
        /// </summary>
        public Color RealEstateTypeColor
        {
            // The color is recomputed on every read from the current RealEstateType, so it cannot
            // drift out of step with the stored type.
            get
            {
                Color _RealEstateTypeColor = Color.FromHex("#eeeeee");
                // A switch on a string matches exact, case-sensitive text. A null RealEstateType
                // matches no case and falls through to default.
                switch (RealEstateType)
                {
                    // For example, setting RealEstateType to "住宅" makes this getter return the
                    // color from "#16d998".
                    case "住宅":
                        _RealEstateTypeColor = Color.FromHex("#16d998");
                        break;
                    case "别墅":
                        _RealEstateTypeColor = Color.FromHex("#9f7be7");
                        break;
                    case "商铺":
                        _RealEstateTypeColor = Color.FromHex("#ffa509");
                        break;
                    case "写字楼":
                        _RealEstateTypeColor = Color.FromHex("#58c1fc");
                        break;
                    default:
                        // Any value not listed above, including null or an empty string, gets the
                        // same color as the "商铺" case.
                        _RealEstateTypeColor = Color.FromHex("#ffa509");
                        break;
                }
                return _RealEstateTypeColor;
            }
        }

        int _ClientOfIntention;
        public int ClientOfIntention
        {
            get
            {
                return _ClientOfIntention;
            }
            set
            {
                // Integer fields use a plain value comparison, so assigning the current number
                // again raises nothing.
                if (_ClientOfIntention == value)
                {
                    return;
                }
                _ClientOfIntention = value;
                OnPropertyChanged("ClientOfIntention");
            }
        }

        int _Scene;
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
                OnPropertyChanged("Scene");
            }
        }

        int _MyClinet;
        /// <summary>
        /// The notification name below keeps this exact spelling, so bindings must use "MyClinet"
        /// as well.
        /// </summary>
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
                OnPropertyChanged("MyClinet");
            }
        }

        /// <summary>
        /// LayoutType is independent of LayoutCount: setting one never raises the other's name.
        /// </summary>
        string _LayoutType;
        public string LayoutType
        {
            get { return _LayoutType; }
            set
            {
                if (string.Equals(_LayoutType, value, StringComparison.Ordinal))
                {
                    return;
                }
                _LayoutType = value;

                OnPropertyChanged("LayoutType");
            }
        }

        string _Property;
        public string Property
        {
            get { return _Property; }
            set
            {
                if (string.Equals(_Property, value, StringComparison.Ordinal))
                {
                    return;
                }
                _Property = value;
                OnPropertyChanged("Property");

            }
        }

		/// <summary>
		/// The summary below lists the expected texts, but the setter accepts any string and no
		/// other property is computed from Status.
		/// </summary>
		string _Status;
		/// <summary>
		/// 在售、预售、新房、待售、尾盘、售完、今日开盘
		/// </summary>
		/// <value>The status.</value>
		public string Status
        {
            get { return _Status; }

            set
            {
                if (string.Equals(_Status, value, StringComparison.Ordinal))
                {
                    return;
                }
                _Status = value;
                OnPropertyChanged("Status");
            }
        }

        string _Money;
        /// <summary>
        /// 楼盘推广金额
        /// </summary>
        /// <value>The money.</value>
        public string Money
        {
            get
            {
                return _Money;
            }
            set
            {
                // Money is stored as text, so "100" and "100.0" count as different values and the
                // change raises the event.
                if (string.Equals(_Money, value, StringComparison.Ordinal))
                {
                    return;
                }
                _Money = value;
                OnPropertyChanged("Money");
            }
        }

        string _StopDate;
        /// <summary>
        /// 推广结束日期
        /// </summary>
        /// <value>The stop date.</value>
        public string StopDate
        {
            get
            {
                return _StopDate;
            }
            set
            {
                if (string.Equals(_StopDate, value, StringComparison.Ordinal))
                {
                    return;
                }
                _StopDate = value;
                OnPropertyChanged("StopDate");
            }
        }

        /// <summary>
        /// Each of the four tags is shown through three properties: its text, a fixed color and a
        /// visibility flag computed from the text.
        /// </summary>
        string _Tag1;
        /// <summary>
        /// 标签显示 多个用“、” 顿号隔开就
        /// </summary>
        /// <value>The tag1.</value>
        public string Tag1
        {
            get
            {
                return _Tag1;
            }
            set
            {
                if (string.Equals(_Tag1, value, StringComparison.Ordinal))
                {
                    return;
                }
                _Tag1 = value;

                // Tag1Visible depends on Tag1. Raising it here lets a bound view show or hide the
                // tag as soon as the text arrives or is cleared.
                OnPropertyChanged("Tag1Visible");
                OnPropertyChanged("Tag1");
            }
        }

        string _Tag2;
        public string Tag2
        {
            get
            {
                return _Tag2;
            }
            set
            {
                if (string.Equals(_Tag2, value, StringComparison.Ordinal))
                {
                    return;
                }
                _Tag2 = value;
                OnPropertyChanged("Tag2Visible");
                OnPropertyChanged("Tag2");
            }
        }

        string _Tag3;
        public string Tag3
        {
            get
            {
                return _Tag3;
            }
            set
            {
                if (string.Equals(_Tag3, value, StringComparison.Ordinal))
                {
                    return;
                }
                _Tag3 = value;
                OnPropertyChanged("Tag3Visible");
                OnPropertyChanged("Tag3");
            }
        }

        string _Tag4;
        public string Tag4
        {
            get
            {
                return _Tag4;
            }
            set
            {
                if (string.Equals(_Tag4, value, StringComparison.Ordinal))
                {
                    return;
                }
                _Tag4 = value;
                OnPropertyChanged("Tag4Visible");
                OnPropertyChanged("Tag4");
            }
        }

        /// <summary>
        /// The tag colors are constants built on each read. Their values never change, so no setter
        /// raises their names.
        /// </summary>
        public Color Tag1Color
        {
            get { return Color.FromHex("#ffa509"); }
        }

        public Color Tag2Color
        {
            get { return Color.FromHex("#7ed255"); }
        }

        public Color Tag3Color
        {
            get { return Color.FromHex("#a0a3f4"); }
        }

        public Color Tag4Color
        {
            get { return Color.FromHex("#58c1fc"); }
        }

        /// <summary>
        /// Only null or empty text hides the tag. A tag that contains only spaces still counts as
        /// visible.
        /// </summary>
        public bool Tag1Visible
        {
            get
            {
                if (!string.IsNullOrEmpty(Tag1))
                {
                    return true;
                }
                return false;
            }
        }

        public bool Tag2Visible
        {
            get
            {
                if (!string.IsNullOrEmpty(Tag2))
                {
                    return true;
                }
                return false;
            }
        }

        public bool Tag3Visible
        {
            get
            {
                if (!string.IsNullOrEmpty(Tag3))
                {
                    return true;
                }
                return false;
            }
        }

        public bool Tag4Visible
        {
            get
            {
                if (!string.IsNullOrEmpty(Tag4))
                {
                    return true;
                }
                return false;
            }
        }


        int _LayoutCount;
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
                OnPropertyChanged("LayoutCount");
            }
        }

        /// <summary>
        /// RoomList follows the same reference rule as BannerList: changing items inside the stored
        /// list raises nothing.
        /// </summary>
        List<RoomTypesItem> _RoomList;

        public List<RoomTypesItem> RoomList
        {
            get { return _RoomList; }
            set
            {
                if (Equals(_RoomList, value))
                {
                    return;
                }

                _RoomList = value;
                OnPropertyChanged("RoomList");
            }
        }

        //地图
        string _SaleadAddress;
        /// <summary>
        /// 售楼处的地址
        /// </summary>
        /// <value>The saleadaddress.</value>
        public string SaleadAddress
        {
            get
            {
                return _SaleadAddress;
            }
            set
            {
                if (string.Equals(_SaleadAddress, value, StringComparison.Ordinal))
                {
                    return;
                }
                _SaleadAddress = value;
                OnPropertyChanged("SaleadAddress");
            }
        }

        string _HuXingArea;
        public string HuXingArea
        {
            get
            {
                return _HuXingArea;
            }
            set
            {
                if (string.Equals(_HuXingArea, value, StringComparison.Ordinal))
                {
                    return;
                }
                _HuXingArea = value;
                OnPropertyChanged("HuXingArea");
            }
        }

        string _BulidType;
        public string BulidType
        {
            get
            {
                return _BulidType;
            }
            set
            {
                if (string.Equals(_BulidType, value, StringComparison.Ordinal))
                {
                    return;
                }
                _BulidType = value;
                OnPropertyChanged("BulidType");
            }
        }

        string _DecorationSituation;
        public string DecorationSituation
        {
            get
            {
                return _DecorationSituation;
            }
            set
            {
                if (string.Equals(_DecorationSituation, value, StringComparison.Ordinal))
                {
                    return;
                }
                _DecorationSituation = value;
                OnPropertyChanged("DecorationSituation");
            }
        }

        string _Developer;
        public string Developer
        {
            get
            {
                return _Developer;
            }
            set
            {
                if (string.Equals(_Developer, value, StringComparison.Ordinal))
                {
                    return;
                }
                _Developer = value;
                OnPropertyChanged("Developer");
            }
        }

        string _WuYeCompany;
        public string WuYeCompany
        {
            get
            {
                return _WuYeCompany;
            }
            set
            {
                if (string.Equals(_WuYeCompany, value, StringComparison.Ordinal))
                {
                    return;
                }
                _WuYeCompany = value;
                OnPropertyChanged("WuYeCompany");
            }
        }

        string _BulidArea;
        public string BulidArea
        {
            get
            {
                return _BulidArea;
            }
            set
            {
                if (string.Equals(_BulidArea, value, StringComparison.Ordinal))
                {
                    return;
                }
                _BulidArea = value;
                OnPropertyChanged("BulidArea");
            }
        }



        /// <summary>
        /// The count is nullable so that a missing value can be told apart from zero.
        /// TotalPeopleCount relies on that difference.
        /// </summary>
        int? _Total;
        public int? Total
        {
            get
            {
                return _Total;
            }
            set
            {
                // Equals(object, object) boxes both nullables. Two nulls are equal, and two equal
                // numbers such as 5 and 5 are equal, so neither case raises an event.
                if (Equals(_Total, value))
                {
                    return;
                }
                _Total = value;
                // TotalPeopleCount is computed from Total, so it is raised alongside Total. A
                // Total of 0 is a real value and shows as "0户", not "--".
                OnPropertyChanged("TotalPeopleCount");
                OnPropertyChanged("Total");
            }
        }

        public string TotalPeopleCount
        {
            get
            {
                // Only a null Total gives the placeholder.
                if (!this.Total.HasValue)
                {
                    return "--";
                }
                // For example, a Total of 120 gives "120户".
                return string.Format("{0}户", this.Total.Value);
            }
        }

        double? _RongJiLv;
        /// <summary>
        /// Unlike LvHuaLv and WuYeFei, this value has no formatted counterpart, so only its own
        /// name is raised.
        /// </summary>
        public double? RongJiLv
        {
            get
            {
                return _RongJiLv;
            }
            set
            {
                if (Equals(_RongJiLv, value))
                {
                    return;
                }
                _RongJiLv = value;
                OnPropertyChanged("RongJiLv");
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
                if (Equals(_LvHuaLv, value))
                {
                    return;
                }
                _LvHuaLv = value;

                // LvHuaLvDisplay is computed from LvHuaLv, so both names are raised whenever
                // LvHuaLv changes.
                OnPropertyChanged("LvHuaLvDisplay");
                OnPropertyChanged("LvHuaLv");
            }
        }

        public string LvHuaLvDisplay
        {
            get
            {
                if (!LvHuaLv.HasValue)
                {
                    return "--";
                }
                // The number is formatted with the current culture and no rounding. For example,
                // 35.5 gives "35.5%" where the decimal separator is a period; under a culture that
                // uses a comma it gives "35,5%".
                return string.Format("{0}%", LvHuaLv.Value);
            }
        }

        int? _CheWeiShu;
        public int? CheWeiShu
        {
            get
            {
                return _CheWeiShu;
            }
            set
            {
                // For a nullable int, Equals compares values, and null only equals null, so
                // changing from null to 0 raises the event.
                if (Equals(_CheWeiShu, value))
                {
                    return;
                }
                _CheWeiShu = value;
                OnPropertyChanged("CheWeiShu");
            }
        }

        string _CheWeiBi;
        public string CheWeiBi
        {
            get
            {
                return _CheWeiBi;
            }
            set
            {
                if (string.Equals(_CheWeiBi, value, StringComparison.Ordinal))
                {
                    return;
                }
                _CheWeiBi = value;
                OnPropertyChanged("CheWeiBi");
            }
        }

        double? _WuYeFei;
        public double? WuYeFei
        {
            get
            {
                return _WuYeFei;
            }
            set
            {
                if (Equals(_WuYeFei, value))
                {
                    return;
                }
                _WuYeFei = value;
                // WuYeFeiDisplay is computed from WuYeFei, so both names are raised whenever
                // WuYeFei changes.
                OnPropertyChanged("WuYeFeiDisplay");
                OnPropertyChanged("WuYeFei");
            }
        }

        public string WuYeFeiDisplay
        {
            get
            {
                // A fee of zero is shown the same way as a missing fee, so the view cannot tell
                // the two apart.
                if (WuYeFei.HasValue)
                {
                    if (WuYeFei == 0)
                        return "暂无价格";
                    // ToString on the nullable gives the number's current-culture text. For
                    // example, 2.5 gives "2.5元/㎡/月".
                    return string.Format("{0}元/㎡/月", WuYeFei.ToString());

                }
                else
                {
                    // Null gives the same text as zero above.
                    return "暂无价格";
                }
            }
        }

        string _SiteManager;
        public string SiteManager
        {
            get
            {
                return _SiteManager;
            }
            set
            {
                if (string.Equals(_SiteManager, value, StringComparison.Ordinal))
                {
                    return;
                }
                _SiteManager = value;
                OnPropertyChanged("SiteManager");
            }
        }

        string _SiteManagerPhone;
        public string SiteManagerPhone
        {
            get
            {
                return _SiteManagerPhone;
            }
            set
            {
                if (string.Equals(_SiteManagerPhone, value, StringComparison.Ordinal))
                {
                    return;
                }
                _SiteManagerPhone = value;
                OnPropertyChanged("SiteManagerPhone");
            }
        }

        string _DetailInfo;
        public string DetailInfo
        {
            get
            {
                return _DetailInfo;
            }
            set
            {
                if (string.Equals(_DetailInfo, value, StringComparison.Ordinal))
                {
                    return;
                }
                _DetailInfo = value;
                OnPropertyChanged("DetailInfo");

            }
        }

        /// <summary>
        /// These counts are doubles even though they are counts. Fractional values are stored as
        /// given.
        /// </summary>
        double _NumberOfInterestedClients;

        public double NumberOfInterestedClients
        {
            get { return _NumberOfInterestedClients; }
            set
            {
                // With ==, NaN never equals NaN. Assigning NaN while the field already holds NaN
                // therefore still raises the event, unlike the nullable double setters above,
                // which use Equals.
                if (this._NumberOfInterestedClients == value)
                {
                    return;
                }
                _NumberOfInterestedClients = value;

                OnPropertyChanged("NumberOfInterestedClients");
            }
        }

        double _NumberOfVisitedClients;

        public double NumberOfVisitedClients
        {
            get { return _NumberOfVisitedClients; }
            set
            {
                if (this._NumberOfVisitedClients == value)
                {
                    return;
                }
                _NumberOfVisitedClients = value;

                OnPropertyChanged("NumberOfVisitedClients");
            }
        }

        double _NumberOfMyClients;

        public double NumberOfMyClients
        {
            get { return _NumberOfMyClients; }
            set
            {
                if (this._NumberOfMyClients == value)
                {
                    return;
                }
                _NumberOfMyClients = value;

                OnPropertyChanged("NumberOfMyClients");
            }
        }

        /// <summary>
        /// The property name starts with a lowercase letter, and the name raised below matches it,
        /// so bindings must use the same lowercase form.
        /// </summary>
        string _addressMapUrl;
        public string addressMapUrl
        {
            get
            {
                return _addressMapUrl;
            }
            set
            {
                if (string.Equals(_addressMapUrl, value, StringComparison.Ordinal))
                {
                    return;
                }
                _addressMapUrl = value;
                OnPropertyChanged("addressMapUrl");

            }
        }

        /// <summary>
        /// This map value and addressMapUrl are stored and raised separately. Setting one never
        /// updates the other.
        /// </summary>
        string _salesAddressMapUrl;
        /// <summary>
        /// 开老板的时候有区分
        /// </summary>
        /// <value>The sales address map URL.</value>
        public string salesAddressMapUrl
        {
            get
            {
                return _salesAddressMapUrl;
            }
            set
            {
                if (string.Equals(_salesAddressMapUrl, value, StringComparison.Ordinal))
                {
                    return;
                }
                _salesAddressMapUrl = value;
                OnPropertyChanged("salesAddressMapUrl");
            }
        }

        int? _BusinessCircleId;
        public int? BusinessCircleId
        {
            get
            {
                return _BusinessCircleId;
            }
            set
            {
                // The id and BusinessCircleName are set separately, and nothing keeps them
                // consistent with each other.
                if (Equals(_BusinessCircleId, value))
                {
                    return;
                }
                _BusinessCircleId = value;
                OnPropertyChanged("BusinessCircleId");
            }
        }

        string _BusinessCircleName;
        public string BusinessCircleName
        {
            get
            {
                return _BusinessCircleName;
            }
            set
            {
                if (string.Equals(_BusinessCircleName, value, StringComparison.Ordinal))
                {
                    return;
                }
                _BusinessCircleName = value;
                OnPropertyChanged("BusinessCircleName");
            }
        }

        string _SellingPoint;
        /// <summary>
        /// 楼盘商圈使用 多个商圈用“、”顿号拼接一起
        /// </summary>
        /// <value>The selling point.</value>
        public string SellingPoint
        {
            get
            {
                return _SellingPoint;
            }
            set
            {
                if (string.Equals(_SellingPoint, value, StringComparison.Ordinal))
                {
                    return;
                }
                _SellingPoint = value;
                // SellingPointVisible is computed from SellingPoint, so it is raised here as well.
                OnPropertyChanged("SellingPointVisible");
                OnPropertyChanged("SellingPoint");
            }
        }

        /// <summary>
        /// This reads the field directly instead of the property. The result is the same, because
        /// the getter adds nothing to the field.
        /// </summary>
        public bool SellingPointVisible
        {
            get
            {
                // An empty or null selling point hides the section, but whitespace does not.
                if (string.IsNullOrEmpty(_SellingPoint))
                {
                    return false;
                }
                return true;
            }
        }

        string _Traffic;
        public string Traffic
        {
            get
            {
                return _Traffic;
            }
            set
            {
                if (string.Equals(_Traffic, value, StringComparison.Ordinal))
                {
                    return;
                }
                _Traffic = value;
                // TrafficVisible is computed from Traffic, so both names are raised on each
                // change.
                OnPropertyChanged("TrafficVisible");
                OnPropertyChanged("Traffic");
            }
        }

        public bool TrafficVisible
        {
            get
            {
                if (string.IsNullOrEmpty(_Traffic))
                {
                    return false;
                }
                return true;
            }
        }

        string _Around;
        public string Around
        {
            get
            {
                return _Around;
            }
            set
            {
                if (string.Equals(_Around, value, StringComparison.Ordinal))
                {
                    return;
                }
                _Around = value;

                // AroundVisible is computed from Around and is raised first so that a bound view
                // updates its visibility along with the text.
                OnPropertyChanged("AroundVisible");
                OnPropertyChanged("Around");
            }
        }

        public bool AroundVisible
        {
            get
            {
                if (string.IsNullOrEmpty(_Around))
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Subscribers, normally the Xamarin.Forms binding engine, receive only the property name
        /// and read the new value back through the getter.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// This is virtual, so a subclass can override it and add behavior to every notification.
        /// An override that does not call this version stops PropertyChanged from being raised.
        /// </summary>
        public virtual void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate to a local means another thread that unsubscribes between the
            // null check and the call cannot leave a null handler to invoke.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                // Handlers run synchronously inside the setter that triggered them, so the setter
                // returns only after every bound view has handled the change.
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
