/*
 * Holds the detail data of one listing as bindable properties for a Xamarin.Forms view. Each
 * setter compares the new value with the stored one and returns early when they are equal.
 * Otherwise it stores the value and calls OnPropertyChanged with the property's own name. A group
 * of read-only getters builds display text, colors and visibility flags from stored values: price
 * strings, a type color, tag flags and the follow-up and viewing history lines. The setter of each
 * source value also raises the name of every getter that depends on it, so bound views re-read the
 * derived value. The class has no required call order; properties can be set in any sequence.
 */
using System;
using Xamarin.Forms;

namespace FenviVex.Models.HouseSourceModel
{
    /// <summary>
    /// Inherits from BaseHouse, which is where OnPropertyChanged, called by each setter here, comes
    /// from. Nothing in this class loads, validates or saves values, so whatever fills an instance
    /// decides what the display getters receive.
    /// </summary>
    public class SecondHandHouseDetail : BaseHouse
    {
        #region private variable
        /// <summary>
        /// Backing fields, read and written only through the properties below. Writing a field
        /// directly would skip the change check and the notification, and bound views would keep
        /// showing the old value. Until set, strings and nullable numbers are null.
        /// </summary>
        private string _districtName;
        private string _communityName;
        private string _areaName;
        private string _roomName;
        private string _buildingName;
        private string _unitofRentPrice;
        /// <summary>
        /// The ids, counts and codes are int? so that "not set" (null) stays distinct from 0. The
        /// setters compare them with Nullable.Equals for that reason.
        /// </summary>
        private int? _floorsTotal;
        private int? _districtID;
        private int? _tradeStatus;
        private string _commissionNum;
        private string _commissionDate;
        private int? _tradeType;
        private int? _realtyType;
        private int? _areaID;
        private int? _communityID;
        private int? _buildingID;
        private int? _roomID;
        private int? _realtyID;
        private string _realtyLimitCommission;
        private string _roomNameModify;
        private string _buildingNameModify;
        private string _projectType;
        /// <summary>
        /// A plain bool, so it is false until something sets it.
        /// </summary>
        private bool _projectTypeVisible;
        private string _projectAddress;
        /// <summary>
        /// Kept as text and parsed to a number only when TotalPriceDisplay is read. The same holds
        /// for _unitPrice and UnitPriceDisplay.
        /// </summary>
        private string _totalPrice;
        /// <summary>
        /// Shop and office totals are numeric. Their display getters show 暂无价格 both for null and
        /// for 0.
        /// </summary>
        private double? _shopPrice;
        private double? _officePrice;
        private string _projectLayout;
        private string _projectArea;
        private string _industryCPLabStr;
        private string _propertyCPLabStr;
        /// <summary>
        /// Three states: null, true and false. The setter treats null as a value of its own, so
        /// moving between null and false raises a notification.
        /// </summary>
        private bool? _hideRealtyContactPhone;
        private string _shiNum;
        private string _tingNum;
        private string _weiNum;
        private string _unitPrice;
        private string _projectNumber;
        private string _delegate;
        private string _buildType;
        private string _floor;
        private string _yearLimit;
        private string _projectKey;
        private string _projectSource;
        private string _decoration;
        private string _toward;
        private string _statu;
        private string _strBusinessType;
        private string _nowStaueStr;
        private string _tag1;
        private string _tag2;
        private string _tag3;
        /// <summary>
        /// Holds an ImageSource object, not a name. The setter compares it with object.Equals
        /// rather than string comparison.
        /// </summary>
        private ImageSource _iconImgSource;
        private string _peopleName;
        private string _address;
        private string _peopleType;
        private string _peopleTelPhone;
        /// <summary>
        /// These four counters are the inputs of LeadHistotyStr and FollowHistotyStr further down.
        /// </summary>
        private int? _followUpDateCount;
        private int? _followUpNineDateCount;
        private int? _encounterDateCount;
        private int? _encounterNineDateCount;
        private string _ownerName;
        private string _showOwnerTel;
        private string _otherName;
        private string _showOtherTel;
        private string _relationship;
        private string _remark;
        #endregion

        #region public variable
        /// <summary>
        /// 区域
        /// </summary>
        public string districtName
        {
            get { return _districtName; }
            set
            {
                // This is the static string.Equals, which is ordinal, case-sensitive and
                // null-safe. Null to null counts as no change and returns early. Null to "" and
                // "a" to "A" count as changes and notify.
                if (string.Equals(_districtName, value))
                {
                    return;
                }

                _districtName = value;
                // The literal must match the property name exactly, because bindings find the
                // property by this text. Renaming the property without this string leaves bound
                // views stale.
                OnPropertyChanged("districtName");
            }
        }

        /// <summary>
        /// 板块
        /// </summary>
        public string communityName
        {
            get { return _communityName; }
            set
            {
                if (string.Equals(_communityName, value))
                {
                    return;
                }

                _communityName = value;
                OnPropertyChanged("communityName");
            }
        }

        /// <summary>
        /// 商圈
        /// </summary>
        public string areaName
        {
            get { return _areaName; }
            set
            {
                if (string.Equals(_areaName, value))
                {
                    return;
                }

                _areaName = value;
                OnPropertyChanged("areaName");
            }
        }

        /// <summary>
        /// 房号
        /// </summary>
        public string roomName
        {
            get { return _roomName; }
            set
            {
                if (string.Equals(_roomName, value))
                {
                    return;
                }

                _roomName = value;
                OnPropertyChanged("roomName");
            }
        }

        /// <summary>
        /// 楼栋号
        /// </summary>
        public string buildingName
        {
            get { return _buildingName; }
            set
            {
                if (string.Equals(_buildingName, value))
                {
                    return;
                }

                _buildingName = value;
                OnPropertyChanged("buildingName");
            }
        }

        /// <summary>
        /// 租金单位
        /// </summary>
        public string unitofRentPrice
        {
            get { return _unitofRentPrice; }
            set
            {
                if (string.Equals(_unitofRentPrice, value))
                {
                    return;
                }

                _unitofRentPrice = value;
                OnPropertyChanged("unitofRentPrice");
            }
        }

        /// <summary>
        /// 楼层总数
        /// </summary>
        public int? floorsTotal
        {
            get { return _floorsTotal; }
            set
            {
                // Nullable.Equals treats two nulls as equal and compares values otherwise. Going
                // from 0 to null, or from null to 0, is a change and notifies.
                if (Nullable.Equals(_floorsTotal, value))
                {
                    return;
                }

                _floorsTotal = value;
                OnPropertyChanged("floorsTotal");
            }
        }

        /// <summary>
        /// 行政区Id
        /// </summary>
        public int? districtID
        {
            get { return _districtID; }
            set
            {
                if (Nullable.Equals(_districtID, value))
                {
                    return;
                }

                _districtID = value;
                OnPropertyChanged("districtID");
            }
        }

        /// <summary>
        /// [condID=1012成交进度]1=成交,2=待签,3=认筹,4=流销,5=退订,6=空置
        /// </summary>
        public int? tradeStatus
        {
            // The setter accepts any int. It does not check the value against the codes listed in
            // the summary, so out-of-range values are stored as given.
            get { return _tradeStatus; }
            set
            {
                if (Nullable.Equals(_tradeStatus, value))
                {
                    return;
                }

                // tradeStatus and the text property Statu cover the same topic but live in
                // separate fields. Setting one never updates the other; they agree only if whoever
                // fills the object sets both.
                _tradeStatus = value;
                OnPropertyChanged("tradeStatus");
            }
        }

        /// <summary>
        /// 来访编号
        /// </summary>
        public string commissionNum
        {
            get { return _commissionNum; }
            set
            {
                if (string.Equals(_commissionNum, value))
                {
                    return;
                }

                _commissionNum = value;
                OnPropertyChanged("commissionNum");
            }
        }

        /// <summary>
        /// 来访日期
        /// </summary>
        public string commissionDate
        {
            get { return _commissionDate; }
            set
            {
                if (string.Equals(_commissionDate, value))
                {
                    return;
                }

                _commissionDate = value;
                OnPropertyChanged("commissionDate");
            }
        }

        /// <summary>
        /// [condID=1010业务类型]1=销售,2=租赁
        /// </summary>
        public int? tradeType
        {
            get { return _tradeType; }
            set
            {
                if (Nullable.Equals(_tradeType, value))
                {
                    return;
                }

                // tradeType does not update StrBusinessType, and StrBusinessType does not update
                // tradeType.
                _tradeType = value;
                OnPropertyChanged("tradeType");
            }
        }

        /// <summary>
        /// [condID=1014物业类型]1=住宅,2=公寓
        /// </summary>
        public int? realtyType
        {
            get { return _realtyType; }
            set
            {
                if (Nullable.Equals(_realtyType, value))
                {
                    return;
                }

                // Like the other codes, realtyType is stored as given. Nothing in this class maps
                // it to text.
                _realtyType = value;
                OnPropertyChanged("realtyType");
            }
        }

        /// <summary>
        /// 商圈Id
        /// </summary>
        public int? areaID
        {
            get { return _areaID; }
            set
            {
                if (Nullable.Equals(_areaID, value))
                {
                    return;
                }

                _areaID = value;
                OnPropertyChanged("areaID");
            }
        }

        /// <summary>
        /// 板块Id
        /// </summary>
        public int? communityID
        {
            get { return _communityID; }
            set
            {
                if (Nullable.Equals(_communityID, value))
                {
                    return;
                }

                _communityID = value;
                OnPropertyChanged("communityID");
            }
        }

        /// <summary>
        /// 楼栋号Id
        /// </summary>
        public int? buildingID
        {
            get { return _buildingID; }
            set
            {
                if (Nullable.Equals(_buildingID, value))
                {
                    return;
                }

                _buildingID = value;
                OnPropertyChanged("buildingID");
            }
        }

        /// <summary>
        /// 房号Id
        /// </summary>
        public int? roomID
        {
            get { return _roomID; }
            set
            {
                if (Nullable.Equals(_roomID, value))
                {
                    return;
                }

                _roomID = value;
                OnPropertyChanged("roomID");
            }
        }

        /// <summary>
        /// RealtyID
        /// </summary>
        public int? realtyID
        {
            get { return _realtyID; }
            set
            {
                if (Nullable.Equals(_realtyID, value))
                {
                    return;
                }

                _realtyID = value;
                OnPropertyChanged("realtyID");
            }
        }

        /// <summary>
        /// 限佣
        /// </summary>
        public string RealtyLimitCommission
        {
            get { return _realtyLimitCommission; }
            set
            {
                if (string.Equals(_realtyLimitCommission, value))
                {
                    return;
                }

                _realtyLimitCommission = value;
                // The notification uses the capitalised name RealtyLimitCommission, because the
                // property is declared that way. Casing must match for bindings to pick it up.
                OnPropertyChanged("RealtyLimitCommission");
            }
        }

        /// <summary>
        /// 修改前房号
        /// </summary>
        public string roomNameModify
        {
            get { return _roomNameModify; }
            set
            {
                if (string.Equals(_roomNameModify, value))
                {
                    return;
                }

                // This field is independent of roomName; setting either leaves the other
                // untouched. The same holds for buildingNameModify and buildingName.
                _roomNameModify = value;
                OnPropertyChanged("roomNameModify");
            }
        }

        /// <summary>
        /// 修改前楼栋号
        /// </summary>
        public string buildingNameModify
        {
            get { return _buildingNameModify; }
            set
            {
                if (string.Equals(_buildingNameModify, value))
                {
                    return;
                }

                _buildingNameModify = value;
                OnPropertyChanged("buildingNameModify");
            }
        }

        /// <summary>
        /// 项目类型
        /// </summary>
        public string ProjectType
        {
            // The set accessor is written before the get here. Accessor order has no effect in C#.
            set
            {
                if (string.Equals(_projectType, value))
                {
                    return;
                }

                _projectType = value;
                // ProjectTypeColor is computed from ProjectType and has no setter of its own.
                // Raising its name here is the only way a bound color learns that the type
                // changed.
                OnPropertyChanged("ProjectTypeColor");
                OnPropertyChanged("ProjectType");
            }
            get { return _projectType; }
        }

        /// <summary>
        /// 项目类型颜色
        /// </summary>
        public Color ProjectTypeColor
        {
            get
            {
                var color = Color.FromHex("#eeeeee");

                // The switch matches the exact text of four type names, ordinal and
                // case-sensitive. Null or any other text falls through to default. For example
                // "别墅" gives #9f7be7, while "公寓" or null gives #ffa509.
                switch (ProjectType)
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
                    // The default branch uses the same orange as 商铺, so an unlisted type is drawn
                    // in the shop color.
                    default:
                        color = Color.FromHex("#ffa509");
                        break;
                }


                return color;
            }
        }

        /// <summary>
        /// 项目标签是否显示
        /// </summary>
        public bool ProjectTypeVisible
        {
            get { return _projectTypeVisible; }
            set
            {
                // A plain bool comparison: setting the same value again raises nothing.
                if (_projectTypeVisible == value)
                {
                    return;
                }

                _projectTypeVisible = value;
                OnPropertyChanged("ProjectTypeVisible");
            }
        }

        /// <summary>
        /// 项目地址
        /// </summary>
        public string ProjectAddress
        {
            get { return _projectAddress; }
            set
            {
                if (string.Equals(_projectAddress, value))
                {
                    return;
                }

                _projectAddress = value;
                OnPropertyChanged("ProjectAddress");
            }
        }

        /// <summary>
        /// 物业总价
        /// </summary>
        public string TotalPrice
        {
            set
            {
                if (string.Equals(_totalPrice, value))
                {
                    return;
                }

                _totalPrice = value;
                // TotalPriceDisplay is derived from TotalPrice, so both names are raised when the
                // raw text changes.
                OnPropertyChanged("TotalPriceDisplay");
                OnPropertyChanged("TotalPrice");
            }
            get { return _totalPrice; }
        }

        /// <summary>
        /// 商铺总价
        /// </summary>
        public double? ShopPrice
        {
            set
            {
                if (Nullable.Equals(_shopPrice, value))
                {
                    return;
                }

                _shopPrice = value;
                // The notified name is spelled ShopPriceDispiay, matching the getter below.
                // Correcting only one of the two would stop the display refreshing.
                OnPropertyChanged("ShopPriceDispiay");
                OnPropertyChanged("ShopPrice");
            }
            get { return _shopPrice; }
        }

        public string ShopPriceDispiay
        {
            get
            {
                string display = "";
                // Null and an exact 0 both end up as 暂无价格. The lifted comparison ShopPrice == 0
                // runs only after the null test, and is false for null in any case.
                if (ShopPrice != null)
                {
                    // Rounds to two places with the default Math.Round, which rounds exact
                    // midpoints to even. The text has a leading space and no space before 万. For
                    // example, 1234.567 becomes " 1234.57万" and 50 becomes " 50万". The decimal
                    // separator follows the current culture.
                    display = ShopPrice == 0 ? "暂无价格" : string.Format(" {0}万", Math.Round(ShopPrice.Value,2));
                }
                else
                {
                    display = "暂无价格";

                }

                return display;
            }
        }

        /// <summary>
        /// 总价（写字楼）
        /// </summary>
        public double? OfficePrice
        {
            set
            {
                if (Nullable.Equals(_officePrice, value))
                {
                    return;
                }

                _officePrice = value;
                // Mirrors the shop-price setter. The derived name OfficePriceDispiay is raised
                // together with OfficePrice.
                OnPropertyChanged("OfficePriceDispiay");
                OnPropertyChanged("OfficePrice");
            }
            get { return _officePrice; }
        }

        public string OfficePriceDispiay
        {
            get
            {
                string display = "";
                if (OfficePrice != null)
                {
                    // Same rule as ShopPriceDispiay, but reading OfficePrice. For example, 88.005
                    // may print as 88 or 88.01 depending on how the double stores that midpoint.
                    display = OfficePrice == 0 ? "暂无价格" : string.Format(" {0}万", Math.Round(OfficePrice.Value,2));
                }
                else
                {
                    display = "暂无价格";

                }

                return display;
            }

        }
        /// <summary>
        /// 总价显示文本
        /// </summary>
        public string TotalPriceDisplay
        {
            get
            {
                var display = "";

                // Null and "" both count as no price and are handled before any parsing.
                if (string.IsNullOrEmpty(TotalPrice))
                {
                    display = "暂无价格";
                }
                else if (TotalPrice == "0")
                {
                    display = "暂无价格";
                }
                else
                {
                    // double.Parse uses the current culture and throws FormatException on text
                    // that is not a number. The exception surfaces from this getter when a binding
                    // reads it. For example, "350.456" becomes "350.46 万", with a space before 万,
                    // unlike the shop format.
                    display = string.Format("{0} 万", Math.Round(double.Parse(TotalPrice),2));
                }
                return display;
            }
        }

        /// <summary>
        /// 项目户型
        /// </summary>
        public string ProjectLayout
        {
            get { return _projectLayout; }
            set
            {
                if (string.Equals(_projectLayout, value))
                {
                    return;
                }

                _projectLayout = value;
                OnPropertyChanged("ProjectLayout");
            }
        }

        /// <summary>
        /// 项目面积
        /// </summary>
        public string ProjectArea
        {
            get { return _projectArea; }
            set
            {
                if (string.Equals(_projectArea, value))
                {
                    return;
                }

                _projectArea = value;
                OnPropertyChanged("ProjectArea");
            }
        }

        /// <summary>
        /// A plain notified string with no derived dependents. The same holds for propertyCPLabStr
        /// below.
        /// </summary>
        public string industryCPLabStr
        {
            set
            {
                if (string.Equals(_industryCPLabStr, value))
                {
                    return;
                }

                _industryCPLabStr = value;
                OnPropertyChanged("industryCPLabStr");
            }
            get { return _industryCPLabStr; }
        }

        public string propertyCPLabStr
        {
            set
            {
                if (string.Equals(_propertyCPLabStr, value))
                {
                    return;
                }

                _propertyCPLabStr = value;
                OnPropertyChanged("propertyCPLabStr");
            }
            get { return _propertyCPLabStr; }
        }

        /// <summary>
        /// 是否可见
        /// </summary>
        public bool? HideRealtyContactPhone
        {
            get { return _hideRealtyContactPhone; }
            set
            {
                if (Nullable.Equals(_hideRealtyContactPhone, value))
                {
                    return;
                }

                // Stored as given; no derived getter in this class depends on it.
                _hideRealtyContactPhone = value;
                OnPropertyChanged("HideRealtyContactPhone");
            }
        }

        /// <summary>
        /// 室数
        /// </summary>
        public string shiNum
        {
            get { return _shiNum; }
            set
            {
                if (string.Equals(_shiNum, value))
                {
                    return;
                }

                _shiNum = value;
                OnPropertyChanged("shiNum");
            }
        }

        /// <summary>
        /// 厅数
        /// </summary>
        public string tingNum
        {
            get { return _tingNum; }
            set
            {
                if (string.Equals(_tingNum, value))
                {
                    return;
                }

                _tingNum = value;
                OnPropertyChanged("tingNum");
            }
        }

        /// <summary>
        /// 卫数
        /// </summary>
        public string weiNUm
        {
            // The property is named weiNUm while its field is _weiNum. The notification below uses
            // the property's spelling, which is what bindings look for.
            get { return _weiNum; }
            set
            {
                if (string.Equals(_weiNum, value))
                {
                    return;
                }

                _weiNum = value;
                OnPropertyChanged("weiNUm");
            }
        }

        /// <summary>
        /// 找房平均单价
        /// </summary>
        public string UnitPrice
        {
            set
            {
                if (string.Equals(_unitPrice, value))
                {
                    return;
                }

                _unitPrice = value;
                // UnitPriceDisplay reads UnitPrice, so it is raised whenever the raw text changes.
                OnPropertyChanged("UnitPriceDisplay");
                OnPropertyChanged("UnitPrice");
            }
            get { return _unitPrice; }
        }

        /// <summary>
        /// 单价显示文本
        /// </summary>
        public string UnitPriceDisplay
        {
            get
            {
                var display = "";
                if (!string.IsNullOrEmpty(UnitPrice))
                {
                    // "0" gives 暂无价格. Other text is parsed with double.Parse, which throws
                    // FormatException when the text is not a number. For example, "25678.9" gives
                    // "25678.9 元/平" and "12000.456" gives "12000.46 元/平".
                    display = UnitPrice == "0" ? "暂无价格" : string.Format("{0} 元/平", Math.Round(double.Parse(UnitPrice),2));
                }
                else
                {
                    // Null and "" take this branch without parsing.
                    display = "暂无价格";

                }

                return display;
            }
        }

        /// <summary>
        /// 项目编号
        /// </summary>
        public string ProjectNumber
        {
            get { return _projectNumber; }
            set
            {
                if (string.Equals(_projectNumber, value))
                {
                    return;
                }

                _projectNumber = value;
                OnPropertyChanged("ProjectNumber");
            }
        }

        /// <summary>
        /// 委托方
        /// </summary>
        public string Delegate
        {
            get { return _delegate; }
            set
            {
                if (string.Equals(_delegate, value))
                {
                    return;
                }

                _delegate = value;
                OnPropertyChanged("Delegate");
            }
        }

        /// <summary>
        /// 建筑类别
        /// </summary>
        public string BuildType
        {
            get { return _buildType; }
            set
            {
                if (string.Equals(_buildType, value))
                {
                    return;
                }

                _buildType = value;
                OnPropertyChanged("BuildType");
            }
        }

        /// <summary>
        /// 楼层
        /// </summary>
        public string Floor
        {
            get { return _floor; }
            set
            {
                if (string.Equals(_floor, value))
                {
                    return;
                }

                _floor = value;
                OnPropertyChanged("Floor");
            }
        }

        /// <summary>
        /// 产权年限
        /// </summary>
        public string YearLimit
        {
            get { return _yearLimit; }
            set
            {
                if (string.Equals(_yearLimit, value))
                {
                    return;
                }

                _yearLimit = value;
                OnPropertyChanged("YearLimit");
            }
        }

        /// <summary>
        /// 项目钥匙
        /// </summary>
        public string ProjectKey
        {
            get { return _projectKey; }
            set
            {
                if (string.Equals(_projectKey, value))
                {
                    return;
                }

                _projectKey = value;
                OnPropertyChanged("ProjectKey");
            }
        }

        /// <summary>
        /// 项目出处
        /// </summary>
        public string ProjectSource
        {
            get { return _projectSource; }
            set
            {
                if (string.Equals(_projectSource, value))
                {
                    return;
                }

                _projectSource = value;
                OnPropertyChanged("ProjectSource");
            }
        }

        /// <summary>
        /// 房屋装修
        /// </summary>
        public string Decoration
        {
            get { return _decoration; }
            set
            {
                if (string.Equals(_decoration, value))
                {
                    return;
                }

                _decoration = value;
                OnPropertyChanged("Decoration");
            }
        }

        /// <summary>
        /// 朝向
        /// </summary>
        public string Toward
        {
            get { return _toward; }
            set
            {
                if (string.Equals(_toward, value))
                {
                    return;
                }

                _toward = value;
                OnPropertyChanged("Toward");
            }
        }

        /// <summary>
        /// 成交进度
        /// </summary>
        public string Statu
        {
            get { return _statu; }
            set
            {
                if (string.Equals(_statu, value))
                {
                    return;
                }

                _statu = value;
                OnPropertyChanged("Statu");
            }
        }

        /// <summary>
        /// 业务类型
        /// </summary>
        public string StrBusinessType
        {
            get { return _strBusinessType; }
            set
            {
                if (string.Equals(_strBusinessType, value))
                {
                    return;
                }

                _strBusinessType = value;
                OnPropertyChanged("StrBusinessType");
            }
        }

        /// <summary>
        /// 委托状态
        /// </summary>
        public string NowStaueStr
        {
            get { return _nowStaueStr; }
            set
            {
                if (string.Equals(_nowStaueStr, value))
                {
                    return;
                }

                _nowStaueStr = value;
                OnPropertyChanged("NowStaueStr");
            }
        }

        /// <summary>
        /// 项目标签1
        /// </summary>
        public string Tag1
        {
            get { return _tag1; }
            set
            {
                if (string.Equals(_tag1, value))
                {
                    return;
                }

                _tag1 = value;
                // Tag1Visible depends only on Tag1, so it is raised whenever the tag text changes.
                // Tag2 and Tag3 follow the same pattern.
                OnPropertyChanged("Tag1Visible");
                OnPropertyChanged("Tag1");
            }
        }

        /// <summary>
        /// 项目标签2
        /// </summary>
        public string Tag2
        {
            get { return _tag2; }
            set
            {
                if (string.Equals(_tag2, value))
                {
                    return;
                }

                _tag2 = value;
                OnPropertyChanged("Tag2Visible");
                OnPropertyChanged("Tag2");
            }
        }

        /// <summary>
        /// 项目标签3
        /// </summary>
        public string Tag3
        {
            get { return _tag3; }
            set
            {
                if (string.Equals(_tag3, value))
                {
                    return;
                }

                _tag3 = value;
                OnPropertyChanged("Tag3Visible");
                OnPropertyChanged("Tag3");
            }
        }

        //是否可见
        //=========================================================//
        /// <summary>
        /// 标签1可见
        /// </summary>
        public bool Tag1Visible
        {
            // Uses IsNullOrEmpty, not IsNullOrWhiteSpace, so a tag of " " counts as visible.
            get { return !string.IsNullOrEmpty(Tag1); }
        }

        /// <summary>
        /// 标签2可见
        /// </summary>
        public bool Tag2Visible
        {
            get { return !string.IsNullOrEmpty(Tag2); }
        }

        /// <summary>
        /// 标签3可见
        /// </summary>
        public bool Tag3Visible
        {
            get
            {
                return !string.IsNullOrEmpty(Tag3);
            }
        }

        //颜色设置
        //=========================================================//
        public Color Tag1Color
        {
            // These colors are constant and never change, so no setter raises their names.
            get { return Color.FromHex("9f7be7"); }
        }
        public Color Tag2Color
        {
            get { return Color.FromHex("50b241"); }
        }
        public Color Tag3Color
        {
            get { return Color.FromHex("#ffa509"); }
        }

        /// <summary>
        /// 跟进类型图片名称 
        /// </summary>
        public ImageSource IconImgSourceStr
        {
            get { return _iconImgSource; }
            set
            {
                // The static object.Equals returns true when both are null and false when only one
                // is. Otherwise the result depends on ImageSource's own Equals, so a new instance
                // for the same image may still count as a change.
                if (object.Equals(_iconImgSource, value))
                {
                    return;
                }

                _iconImgSource = value;
                OnPropertyChanged("IconImgSourceStr");
            }
        }

        /// <summary>
        /// 联系人姓名
        /// </summary>
        public string PeopleNameStr
        {
            // The contact properties from here down are plain pass-through text. Each is stored
            // and returned as given, and only its own name is raised.
            set
            {
                if (string.Equals(_peopleName, value))
                {
                    return;
                }

                _peopleName = value;
                OnPropertyChanged("PeopleNameStr");
            }
            get { return _peopleName; }
        }

        /// <summary>
        /// 联系地址
        /// </summary>
        public string AddressStr
        {
            set
            {
                if (string.Equals(_address, value))
                {
                    return;
                }

                _address = value;
                OnPropertyChanged("AddressStr");
            }
            get { return _address; }
        }

        /// <summary>
        /// 联系人身份
        /// </summary>
        public string PeopleTyprStr
        {
            set
            {
                if (string.Equals(_peopleType, value))
                {
                    return;
                }

                _peopleType = value;
                // The notified name keeps the property's spelling, PeopleTyprStr.
                OnPropertyChanged("PeopleTyprStr");
            }
            get { return _peopleType; }
        }

        /// <summary>
        /// 电话
        /// </summary>
        public string PeopleTelPhoneStr
        {
            set
            {
                if (string.Equals(_peopleTelPhone, value))
                {
                    return;
                }

                _peopleTelPhone = value;
                OnPropertyChanged("PeopleTelPhoneStr");
            }
            get { return _peopleTelPhone; }
        }

        /// <summary>
        /// 近7天跟进
        /// </summary>
        public int? followUpDateCount
        {
            get { return _followUpDateCount; }
            set
            {
                if (Nullable.Equals(_followUpDateCount, value))
                {
                    return;
                }

                _followUpDateCount = value;
                // FollowHistotyStr includes this count, so both names are raised.
                // followUpNineDateCount does the same for the second figure.
                OnPropertyChanged("FollowHistotyStr");
                OnPropertyChanged("followUpDateCount");
            }
        }

        /// <summary>
        /// 共跟进
        /// </summary>
        public int? followUpNineDateCount
        {
            get { return _followUpNineDateCount; }
            set
            {
                if (Nullable.Equals(_followUpNineDateCount, value))
                {
                    return;
                }

                _followUpNineDateCount = value;
                OnPropertyChanged("FollowHistotyStr");
                OnPropertyChanged("followUpNineDateCount");
            }
        }

        /// <summary>
        /// 近7天带看
        /// </summary>
        public int? encounterDateCount
        {
            get { return _encounterDateCount; }
            set
            {
                if (Nullable.Equals(_encounterDateCount, value))
                {
                    return;
                }

                _encounterDateCount = value;
                // LeadHistotyStr embeds this count, so it is raised together with the counter's
                // own name.
                OnPropertyChanged("LeadHistotyStr");
                OnPropertyChanged("encounterDateCount");
            }
        }

        /// <summary>
        /// 共带看
        /// </summary>
        public int? encounterNineDateCount
        {
            get { return _encounterNineDateCount; }
            set
            {
                if (Nullable.Equals(_encounterNineDateCount, value))
                {
                    return;
                }

                _encounterNineDateCount = value;
                // Either viewing counter raises LeadHistotyStr, so the line refreshes whichever of
                // the two changes.
                OnPropertyChanged("LeadHistotyStr");
                OnPropertyChanged("encounterNineDateCount");
            }
        }

        /// <summary>
        /// 带看历史
        /// </summary>
        public string LeadHistotyStr
        {
            get
            {
                // The counts are placed into the text as is, and a null count becomes empty. For
                // example, 3 and 12 give "近7天3条，共12条", while null and 12 give "近7天条，共12条". The
                // comma is the full-width "，".
                return $"近7天{encounterDateCount}条，共{encounterNineDateCount}条";
            }
        }

        /// <summary>
        /// 跟进历史
        /// </summary>
        public string FollowHistotyStr
        {
            // Same shape as LeadHistotyStr, built from the two follow-up counters. Both of their
            // setters raise this name.
            get { return $"近7天{followUpDateCount}条，共{followUpNineDateCount}条"; }
        }

        /// <summary>
        /// 业主信息 - 姓名
        /// </summary>
        public string OwnerNameLabStr
        {
            get { return _ownerName; }
            set
            {
                if (string.Equals(_ownerName, value))
                {
                    return;
                }

                _ownerName = value;
                OnPropertyChanged("OwnerNameLabStr");
            }
        }

        /// <summary>
        /// 业主信息 - 电话
        /// </summary>
        public string ShowOwnerTelLabStr
        {
            get { return _showOwnerTel; }
            set
            {
                if (string.Equals(_showOwnerTel, value))
                {
                    return;
                }

                // The telephone text is returned exactly as set; no masking or formatting happens
                // in this class.
                _showOwnerTel = value;
                OnPropertyChanged("ShowOwnerTelLabStr");
            }
        }

        /// <summary>
        /// 其他联系人 - 姓名
        /// </summary>
        public string OtherNameLabStr
        {
            get { return _otherName; }
            set
            {
                if (string.Equals(_otherName, value))
                {
                    return;
                }

                _otherName = value;
                OnPropertyChanged("OtherNameLabStr");
            }
        }

        /// <summary>
        /// 其他联系人 - 电话
        /// </summary>
        public string ShowOtherTelLabStr
        {
            get { return _showOtherTel; }
            set
            {
                if (string.Equals(_showOtherTel, value))
                {
                    return;
                }

                _showOtherTel = value;
                OnPropertyChanged("ShowOtherTelLabStr");
            }
        }

        /// <summary>
        /// 其他联系人 - 关系
        /// </summary>
        public string RelationshipLabStr
        {
            get { return _relationship; }
            set
            {
                if (string.Equals(_relationship, value))
                {
                    return;
                }

                _relationship = value;
                OnPropertyChanged("RelationshipLabStr");
            }
        }

        /// <summary>
        /// 其他联系人 - 备注
        /// </summary>
        public string RemarkLabStr
        {
            get { return _remark; }
            set
            {
                if (string.Equals(_remark, value))
                {
                    return;
                }

                // Last of the pass-through contact fields. Like the others, it notifies under its
                // own name only.
                _remark = value;
                OnPropertyChanged("RemarkLabStr");
            }
        }
        #endregion
    }
}
