/*
 * Holds the detail of one lease listing as a bindable Xamarin.Forms model. Each stored property
 * keeps a private backing field; its setter skips a value equal to the current one and otherwise
 * stores it and announces it through OnPropertyChanged, which comes from BaseHouse. Several
 * read-only properties are computed on every read from the stored ones: the price texts, the
 * property-type color, the tag visibility flags and the viewing-history sentences. Setters of
 * those source values also announce the computed property that depends on them, so a binding to
 * the computed text refreshes when its input changes. No call order is required, and each property
 * can be set on its own.
 */
using System;
using Xamarin.Forms;

namespace FenviVex.Models.HouseSourceModel
{
    /// <summary>
    /// Derives from BaseHouse, whose OnPropertyChanged every setter below calls. Computed getters
    /// such as TotalPriceDisplay keep no cache and re-read the stored fields each time, so they
    /// always reflect the latest assignment.
    /// </summary>
    public class LeaseHouseDatailModel : BaseHouse
    {
        /// <summary>
        /// 行政区ID
        /// </summary>
        public int? districtID
        {
            get
            {
                return _districtID;
            }
            set
            {
                // The static object.Equals boxes both nullable values, so two nulls count as equal
                // and null differs from 0. The same check guards every int?, double? and bool?
                // setter in this class, so re-assigning an unchanged id raises nothing.
                if (Equals(_districtID, value))
                {
                    return;
                }
                _districtID = value;
                // Raised only after the field is written, so a listener that reads districtID back
                // during the notification sees the new value.
                OnPropertyChanged(nameof(districtID));
            }
        }
        int? _districtID;
        /// <summary>
        /// 行政区名称
        /// </summary>
        public string districtName
        {
            get
            {
                return _districtName;
            }
            set
            {
                // Ordinal comparison is case-sensitive and treats null and empty as different, so
                // replacing null with "" still raises a notification. Every string setter in this
                // class uses this same test.
                if (string.Equals(_districtName, value, StringComparison.Ordinal))
                {
                    return;
                }
                _districtName = value;
                OnPropertyChanged(nameof(districtName));
            }
        }
        string _districtName;
        /// <summary>
        /// 房源ID
        /// </summary>
        public int? realtyID
        {
            get
            {
                return _realtyID;
            }
            set
            {
                if (Equals(_realtyID, value))
                {
                    return;
                }
                _realtyID = value;
                OnPropertyChanged(nameof(realtyID));
            }

        }
        int? _realtyID;
        /// <summary>
        /// 房源类型 1-整租 2-合租
        /// </summary>
        public int? realtyType
        {
            get
            {
                return _realtyType;
            }
            set
            {
                // Any integer or null is stored; the setter does not limit the value to the 1 or 2
                // listed in the summary.
                if (Equals(_realtyType, value))
                {
                    return;
                }
                _realtyType = value;
                OnPropertyChanged(nameof(realtyType));
            }
        }
        int? _realtyType;
        /// <summary>
        /// 片区ID
        /// </summary>
        public int? areaID
        {
            get
            {
                return _areaID;
            }
            set
            {
                if (Equals(_areaID, value))
                {
                    return;
                }
                _areaID = value;
                OnPropertyChanged(nameof(areaID));
            }
        }
        int? _areaID;
        /// <summary>
        /// 片区名称
        /// </summary>
        public string areaName
        {
            get
            {
                return _areaName;
            }
            set
            {
                if (string.Equals(_areaName, value, StringComparison.Ordinal))
                {
                    return;
                }
                _areaName = value;
                OnPropertyChanged(nameof(areaName));
            }
        }
        string _areaName;
        /// <summary>
        /// 小区ID(与newCommunityId共用标记)
        /// </summary>
        public int? communityID
        {
            get { return _communityID; }
            set
            {
                // Like the other ids, null and 0 are distinct here, so clearing a community id to
                // null after 0 still notifies.
                if (Equals(_communityID, value))
                {
                    return;
                }
                _communityID = value;
                OnPropertyChanged(nameof(communityID));
            }
        }
        int? _communityID;
        /// <summary>
        /// 项目名称(与newCommunityName共用标记)
        /// </summary>
        public string communityName
        {
            get
            {
                return _communityName;
            }
            set
            {
                if (string.Equals(_communityName,value,StringComparison.Ordinal))
                {
                    return;
                }
                _communityName = value;
                OnPropertyChanged(nameof(communityName));
            }
        }
        string _communityName;
        /// <summary>
        /// 楼栋ID
        /// </summary>
        public int? buildingID
        {
            get
            {
                return _buildingID;
            }
            set
            {
                if (Equals(_buildingID, value))
                {
                    return;
                }
                _buildingID = value;
                OnPropertyChanged(nameof(buildingID));
            }
        }
        int? _buildingID;
        /// <summary>
        /// 楼栋名称(如果没有门牌号,需要将楼栋名称进行拼接)
        /// </summary>
        public string buildingName
        {
            get
            {
                return _buildingName;
            }
            set
            {
                if (string.Equals(_buildingName,value,StringComparison.Ordinal))
                {
                    return;
                }
                _buildingName = value;
                OnPropertyChanged(nameof(buildingName));
            }
        }
        string _buildingName;
        /// <summary>
        /// 委托号
        /// </summary>
        public string commissionNum
        {
            get
            {
                return _commissionNum;
            }
            set
            {
                if (string.Equals(_commissionNum, value, StringComparison.Ordinal))
                {
                    return;
                }
                _commissionNum = value;
                OnPropertyChanged(nameof(commissionNum));
            }
        }
        string _commissionNum;
        /// <summary>
        /// 委托日期
        /// </summary>
        public string commissionDate
        {
            get
            {
                return _commissionDate;
            }
            set
            {
                // The date is kept as plain text; no parsing or date validation happens in this
                // setter, so any string is accepted.
                if (string.Equals(_commissionDate,value,StringComparison.Ordinal))
                {
                    return;
                }
                _commissionDate = value;
                OnPropertyChanged(nameof(commissionDate));
            }
        }
        string _commissionDate;
        /// <summary>
        ///（单价）租金信息 客户端固定 元/月格式
        /// </summary>
        public string unitofRentPrice
        {
            get
            {
                return _unitofRentPrice;
            }
            set
            {
                // Stored verbatim; this class appends no unit to it, unlike the *Dispiay
                // properties, which build their own unit text.
                if (string.Equals(_unitofRentPrice, value, StringComparison.Ordinal))
                {
                    return;
                }
                _unitofRentPrice = value;
                OnPropertyChanged(nameof(unitofRentPrice));
            }
        }
        string _unitofRentPrice;
        /// <summary>
        /// 房号ID
        /// </summary>
        public int? roomID
        {
            get
            {
                return _roomID;
            }
            set
            {
                if (Equals(_roomID, value))
                {
                    return;
                }
                _roomID = value;
                OnPropertyChanged(nameof(roomID));
            }
        }
        int? _roomID;
        /// <summary>
        /// 房号
        /// </summary>
        public string roomName
        {
            get
            {
                return _roomName;
            }
            set
            {
                if (string.Equals(_roomName,value,StringComparison.Ordinal))
                {
                    return;
                }
                _roomName = value;
                OnPropertyChanged(nameof(roomName));
            }
        }
        string _roomName;
        /// <summary>
        /// 房号修饰
        /// </summary>
        public string roomNameModify
        {
            get
            {
                return _roomNameModify;
            }
            set
            {
                if (string.Equals(_roomNameModify,value,StringComparison.Ordinal))
                {
                    return;
                }
                _roomNameModify = value;
                OnPropertyChanged(nameof(roomNameModify));
            }
        }
        string _roomNameModify;
        /// <summary>
        /// 楼栋名称修饰
        /// </summary>
        public string buildingNameModify
        {
            get
            {
                return _buildingNameModify;
            }
            set
            {
                if (string.Equals(_buildingNameModify,value,StringComparison.Ordinal))
                {
                    return;
                }
                _buildingNameModify = value;
                OnPropertyChanged(nameof(buildingNameModify));
            }
        }
        string _buildingNameModify;
        /// <summary>
        /// 交易类型1- 出售2- 出租3- 出售+出租
        /// </summary>
        public int tradeType
        {
            get
            {
                return _tradeType;
            }
            set
            {
                // Non-nullable, so plain == is enough here; an instance whose tradeType was never
                // set reads 0.
                if (_tradeType == value)
                {
                    return;
                }
                _tradeType = value;
                OnPropertyChanged(nameof(tradeType));
            }
        }
        int _tradeType;
        /// <summary>
        /// 交易状态 0 无状态 1 待发布 2 已发布 3 系统自动下架 4 手动下架 （其中：上架= 待发布 + 已发布；下架=  系统自动下架+手动下架）
        /// </summary>
        public int? tradeStatus
        {
            get
            {
                return _tradeStatus;
            }
            set
            {
                // Nullable, so null stays distinct from 0 (无状态), and moving between them raises a
                // notification.
                if (Equals(_tradeStatus, value))
                {
                    return;
                }
                _tradeStatus = value;
                OnPropertyChanged(nameof(tradeStatus));
            }
        }
        int? _tradeStatus;
        /// <summary>
        /// 房源限制条件 提示语(限佣多少·考核备案后可分配)
        /// </summary>
        public string RealtyLimitCommission
        {
            get
            {
                return _RealtyLimitCommission;
            }
            set
            {
                if (string.Equals(_RealtyLimitCommission,value,StringComparison.Ordinal))
                {
                    return;
                }
                _RealtyLimitCommission = value;
                OnPropertyChanged(nameof(RealtyLimitCommission));
            }
        }
        string _RealtyLimitCommission;
        /// <summary>
        /// 物业类型
        /// </summary>
        public string ProjectType
        {
            get
            {
                return _ProjectType;
            }
            set
            {
                // ProjectTypeColor is also announced below because it is derived from this field.
                if (string.Equals(_ProjectType,value,StringComparison.Ordinal))
                {
                    return;
                }
                _ProjectType = value;
                // ProjectTypeColor has no backing field and reads ProjectType, so it must be
                // announced here too. The field is already updated when either notification fires,
                // so a listener gets the new color whichever property it reads first.
                OnPropertyChanged(nameof(ProjectTypeColor));
                OnPropertyChanged(nameof(ProjectType));
            }
        }
        string _ProjectType;
        /// <summary>
        /// Chooses a hex color by exact, case-sensitive match on ProjectType. 商铺 and any unmatched
        /// value share the default branch's color. For example, "写字楼" takes its own case, while
        /// "商业" or null falls to the default.
        /// </summary>
        public Color ProjectTypeColor
        {
            get
            {
                Color color = Color.FromHex("#eeeeee");

                // A switch on a null string does not throw; it goes to the default branch, so an
                // unset ProjectType still yields a color.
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
                    default:
                        color = Color.FromHex("#ffa509");
                        break;
                }
                return color;
            }
        }
        /// <summary>
        /// 物业地址
        /// </summary>
        public string ProjectAddress
        {
            get
            {
                return _ProjectAddress;
            }
            set
            {
                // Kept apart from AddressStr further down; updating one leaves the other
                // unchanged.
                if (string.Equals(_ProjectAddress,value,StringComparison.Ordinal))
                {
                    return;
                }
                _ProjectAddress = value;
                OnPropertyChanged(nameof(ProjectAddress));
            }
        }
        string _ProjectAddress;
        /// <summary>
        /// 业信息标签组
        /// 标签条件 1 有所属公司- 工业 2 交易类型为- 出售
        /// 左起第一字段 xxx元每平米
        /// 左起第二字段 产权年限 xx年
        /// </summary>
        public string industryCPLabStr
        {
            get
            {
                return _industryCPLabStr;
            }
            set
            {
                if (string.Equals(_industryCPLabStr,value,StringComparison.Ordinal))
                {
                    return;
                }
                // Stored as one prepared string; this class neither builds it nor checks the tag
                // conditions in the summary, such as tradeType or the owning company.
                _industryCPLabStr = value;
                OnPropertyChanged(nameof(industryCPLabStr));
            }
        }
        string _industryCPLabStr;
        /// <summary>
        /// 物业信息标签组
        /// 标签条件 1 交易类型为- 出租
        /// 左起第一字段 xxx元每平米 天
        /// 左起第二字段 配文 元/月
        /// </summary>
        public string propertyCPLabStr
        {
            get
            {
                return _propertyCPLabStr;
            }
            set
            {
                if (string.Equals(_propertyCPLabStr,value,StringComparison.Ordinal))
                {
                    return;
                }
                // Also a prepared string; no property here splits it into the two fields the
                // summary describes.
                _propertyCPLabStr = value;
                OnPropertyChanged(nameof(propertyCPLabStr));
            }
        }
        string _propertyCPLabStr;
        /// <summary>
        /// 出售总价
        /// </summary>
        public string TotalPrice
        {
            get
            {
                return _TotalPrice;
            }
            set
            {
                if (string.Equals(_TotalPrice,value,StringComparison.Ordinal))
                {
                    return;
                }
                _TotalPrice = value;
                // TotalPriceDisplay is computed from TotalPrice, so it is announced alongside it.
                OnPropertyChanged(nameof(TotalPriceDisplay));
                OnPropertyChanged(nameof(TotalPrice));
            }
        }
        string _TotalPrice;
        public string TotalPriceDisplay
        {
            get
            {
                var TotalPriceString = "";
                // Null or empty prints 暂无价格 (no price). Otherwise the text is parsed with
                // double.Parse under the current culture and rounded to two places, so "1234.567"
                // gives " 1234.57元/月" with a leading space. Whitespace-only or non-numeric text
                // passes IsNullOrEmpty, and double.Parse then throws FormatException when a
                // binding reads this property.
                TotalPriceString = string.IsNullOrEmpty(TotalPrice) ? "暂无价格" : $" {Math.Round(Double.Parse(TotalPrice), 2)}元/月";

                return TotalPriceString;
            }
        }
        /// <summary>
        /// 商铺租金
        /// </summary>
        public double? ShopPrice
        {
            get
            {
                return _ShopPrice;
            }
            set
            {
                if (Equals(_ShopPrice, value))
                {
                    return;
                }
                _ShopPrice = value;
                // ShopPriceDispiay reads ShopPrice, so it is announced as well.
                OnPropertyChanged(nameof(ShopPriceDispiay));
                OnPropertyChanged(nameof(ShopPrice));
            }
        }
        double? _ShopPrice;
        public string ShopPriceDispiay
        {
            get
            {
                var ShopPriceString = "";
                if (ShopPrice != null)
                {
                    // Both null and exactly 0 print 暂无价格. Any other value, negatives included, is
                    // rounded to two places with Math.Round's default to-even midpoint rule, so
                    // 3500.456 shows " 3500.46元/月" and -5 shows " -5元/月".
                    ShopPriceString = ShopPrice.Value == 0 ? "暂无价格" : $" {Math.Round((double)ShopPrice.Value, 2)}元/月";
                }
                else
                {
                    ShopPriceString = "暂无价格";
                }
                return ShopPriceString;
            }
        }

        /// <summary>
        /// 商铺租金
        /// </summary>
        public double? ShopDayPrice
        {
            get
            {
                return _ShopDayPrice;
            }
            set
            {
                if (Equals(_ShopDayPrice, value))
                {
                    return;
                }
                _ShopDayPrice = value;
                // ShopDayPriceDispiay divides this value, so it is announced before ShopDayPrice
                // itself.
                OnPropertyChanged(nameof(ShopDayPriceDispiay));
                OnPropertyChanged(nameof(ShopDayPrice));
            }
        }
        double? _ShopDayPrice;
        public string ShopDayPriceDispiay
        {
            get
            {
                var ShopPriceString = "";
                if (ShopDayPrice != null)
                {
                    // Zero is handled before the division, so 0 shows 暂无价格 rather than "0元/㎡·天".
                    if (ShopDayPrice.Value == 0)
                    {
                        ShopPriceString = "暂无价格";
                    }
                    else
                    {
                        // Converting to decimal makes the division by 30 and the rounding exact
                        // decimal arithmetic. For 100 this gives 3.333…, shown as "3.33元/㎡·天"; for
                        // 90 it gives "3元/㎡·天". Unlike the monthly texts, no leading space is
                        // added. A value beyond decimal's range, such as 1e30, makes
                        // Convert.ToDecimal throw OverflowException.
                        var tempNum = System.Convert.ToDecimal(ShopDayPrice);
                        ShopPriceString = $"{Math.Round(tempNum / 30, 2)}元/㎡·天";

                    }
                }
                else
                {
                    ShopPriceString = "暂无价格";
                }
                return ShopPriceString;
            }
        }
        /// <summary>
        /// 写字楼租金
        /// </summary>
        public double? OfficePrice
        {
            get
            {
                return _OfficePrice;
            }
            set
            {
                if (Equals(_OfficePrice, value))
                {
                    return;
                }
                _OfficePrice = value;
                // OfficePriceDispiay is computed from this value, so both names are announced.
                OnPropertyChanged(nameof(OfficePriceDispiay));
                OnPropertyChanged(nameof(OfficePrice));
            }
        }
        double? _OfficePrice;
        /// <summary>
        /// 写字楼租金
        /// </summary>
        public double? OfficeDayPrice
        {
            get
            {
                return _OfficeDayPrice;
            }
            set
            {
                if (Equals(_OfficeDayPrice, value))
                {
                    return;
                }
                _OfficeDayPrice = value;
                // OfficeDayPriceDispiay depends on this value and is announced first.
                OnPropertyChanged(nameof(OfficeDayPriceDispiay));
                OnPropertyChanged(nameof(OfficeDayPrice));
            }
        }
        double? _OfficeDayPrice;
        public string OfficePriceDispiay
        {
            get
            {
                var ShopPriceString = "";
                if (OfficePrice != null)
                {
                    // Same rule as ShopPriceDispiay: null or 0 gives 暂无价格; otherwise the value is
                    // rounded to two places behind a leading space and followed by 元/月.
                    ShopPriceString = OfficePrice.Value == 0 ? "暂无价格" : $" {Math.Round((double)OfficePrice.Value, 2)}元/月";
                }
                else
                {
                    ShopPriceString = "暂无价格";
                }
                return ShopPriceString;
            }
        }
        public string OfficeDayPriceDispiay
        {
            get
            {
                var ShopPriceString = "";
                if (OfficeDayPrice != null)
                {
                    if (OfficeDayPrice.Value == 0)
                    {
                        ShopPriceString = "暂无价格";
                    }
                    else
                    {
                        // Same 30-way split as ShopDayPriceDispiay: OfficeDayPrice 60 yields
                        // "2元/㎡·天", and 61 yields 2.0333…, shown as "2.03元/㎡·天".
                        var tempNum = System.Convert.ToDecimal(OfficeDayPrice);
                        ShopPriceString = $"{Math.Round(tempNum / 30, 2)}元/㎡·天";

                    }
                }
                else
                {
                    ShopPriceString = "暂无价格";
                }
                return ShopPriceString;
            }
        }
        /// <summary>
        /// 户型
        /// </summary>
        public string ProjectLayout
        {
            get
            {
                return _ProjectLayout;
            }
            set
            {
                if (string.Equals(_ProjectLayout,value,StringComparison.Ordinal))
                {
                    return;
                }
                _ProjectLayout = value;
                // ProjectLayout is set independently; assigning shiNum, tingNum or weiNUm neither
                // changes nor announces it.
                OnPropertyChanged(nameof(ProjectLayout));
            }
        }
        string _ProjectLayout;
        /// <summary>
        /// 室
        /// </summary>
        public string shiNum
        {
            get
            {
                return _shiNum;
            }
            set
            {
                if (string.Equals(_shiNum,value,StringComparison.Ordinal))
                {
                    return;
                }
                _shiNum = value;
                OnPropertyChanged(nameof(shiNum));
            }
        }
        string _shiNum;
        /// <summary>
        /// 厅
        /// </summary>
        public string tingNum
        {
            get
            {
                return _tingNum;
            }
            set
            {
                if (string.Equals(_tingNum, value, StringComparison.Ordinal))
                {
                    return;
                }
                _tingNum = value;
                OnPropertyChanged(nameof(tingNum));
            }
        }
        string _tingNum;
        /// <summary>
        /// 卫
        /// </summary>
        public string weiNUm
        {
            get
            {
                return _weiNUm;
            }
            set
            {
                if (string.Equals(_weiNUm, value, StringComparison.Ordinal))
                {
                    return;
                }
                _weiNUm = value;
                OnPropertyChanged(nameof(weiNUm));
            }
        }
        string _weiNUm;
        /// <summary>
        /// 面积
        /// </summary>
        public string ProjectArea
        {
            get
            {
                return _ProjectArea;
            }
            set
            {
                if (string.Equals(_ProjectArea, value, StringComparison.Ordinal))
                {
                    return;
                }
                _ProjectArea = value;
                // The area is held as text with no unit or number check, so any string a caller
                // supplies is shown as-is.
                OnPropertyChanged(nameof(ProjectArea));
            }
        }
        string _ProjectArea;
        /// <summary>
        /// 楼栋号
        /// </summary>
        public string ProjectNumber
        {
            get
            {
                return _ProjectNumber;
            }
            set
            {
                if (string.Equals(_ProjectNumber, value, StringComparison.Ordinal))
                {
                    return;
                }
                _ProjectNumber = value;
                OnPropertyChanged(nameof(ProjectNumber));
            }
        }
        string _ProjectNumber;
        /// <summary>
        /// 委托号
        /// </summary>
        public string Delegate
        {
            get
            {
                return _Delegate;
            }
            set
            {
                if (string.Equals(_Delegate, value, StringComparison.Ordinal))
                {
                    return;
                }
                _Delegate = value;
                // Held separately from commissionNum even though both carry the 委托号 summary;
                // setting one does not update the other.
                OnPropertyChanged(nameof(Delegate));
            }
        }
        string _Delegate;
        public int? LeaseType
        {
            get
            {
                return _LeaseType;
            }
            set
            {
                // Independent of realtyType and tradeType; nothing in this class keeps these
                // values in step.
                if (Equals(_LeaseType, value))
                {
                    return;
                }
                _LeaseType = value;
                OnPropertyChanged(nameof(LeaseType));
            }
        }
        int? _LeaseType;
        /// <summary>
        /// 楼层
        /// </summary>
        public string FloorNumber
        {
            get
            {
                return _FloorNumber;
            }
            set
            {
                if (string.Equals(_FloorNumber, value, StringComparison.Ordinal))
                {
                    return;
                }
                _FloorNumber = value;
                OnPropertyChanged(nameof(FloorNumber));
            }
        }
        string _FloorNumber;
        /// <summary>
        /// 总层数
        /// </summary>
        public int? floorsTotal
        {
            get
            {
                return _floorsTotal;
            }
            set
            {
                // floorsTotal is numeric while FloorNumber is text, and nothing here compares
                // them, so any pair of values is accepted.
                if (Equals(_floorsTotal, value))
                {
                    return;
                }
                _floorsTotal = value;
                OnPropertyChanged(nameof(floorsTotal));
            }
        }
        int? _floorsTotal;
        /// <summary>
        /// 朝向
        /// </summary>
        public string Toward
        {
            get
            {
                return _Toward;
            }
            set
            {
                if (string.Equals(_Toward, value, StringComparison.Ordinal))
                {
                    return;
                }
                _Toward = value;
                OnPropertyChanged(nameof(Toward));
            }
        }
        string _Toward;
        /// <summary>
        /// 钥匙
        /// </summary>
        public string ProjectKey
        {
            get
            {
                return _ProjectKey;
            }
            set
            {
                if (string.Equals(_ProjectKey, value, StringComparison.Ordinal))
                {
                    return;
                }
                _ProjectKey = value;
                OnPropertyChanged(nameof(ProjectKey));
            }
        }
        string _ProjectKey;
        /// <summary>
        /// 来源
        /// </summary>
        public string ProjectSource
        {
            get
            {
                return _ProjectSource;
            }
            set
            {
                if (string.Equals(_ProjectSource, value, StringComparison.Ordinal))
                {
                    return;
                }
                _ProjectSource = value;
                OnPropertyChanged(nameof(ProjectSource));
            }
        }
        string _ProjectSource;
        /// <summary>
        /// 装修
        /// </summary>
        public string Decoration
        {
            get
            {
                return _Decoration;
            }
            set
            {
                if (string.Equals(_Decoration, value, StringComparison.Ordinal))
                {
                    return;
                }
                _Decoration = value;
                OnPropertyChanged(nameof(Decoration));
            }
        }
        string _Decoration;
        /// <summary>
        /// 楼型
        /// </summary>
        public string BuildingType
        {
            get
            {
                return _BuildingType;
            }
            set
            {
                if (string.Equals(_BuildingType, value, StringComparison.Ordinal))
                {
                    return;
                }
                _BuildingType = value;
                OnPropertyChanged(nameof(BuildingType));
            }
        }
        string _BuildingType;
        /// <summary>
        /// 状态
        /// </summary>
        public string Statu
        {
            get
            {
                return _Statu;
            }
            set
            {
                if (string.Equals(_Statu, value, StringComparison.Ordinal))
                {
                    return;
                }
                _Statu = value;
                OnPropertyChanged(nameof(Statu));
            }
        }
        string _Statu;
        // =》是否可以一次赋值的值（无需修改变更版面 出售+出租出现的那个文字）
        public string StrBusinessType
        {
            get
            {
                return _StrBusinessType;
            }
            set
            {
                if (string.Equals(_StrBusinessType, value, StringComparison.Ordinal))
                {
                    return;
                }
                // Not derived from tradeType: a caller sets this text itself, and changing
                // tradeType later leaves it unchanged.
                _StrBusinessType = value;
                OnPropertyChanged(nameof(StrBusinessType));
            }
        }
        string _StrBusinessType;
        /// <summary>
        /// 合作类型
        /// </summary>
        public string NowStaueStr
        {
            get
            {
                return _NowStaueStr;
            }
            set
            {
                if (string.Equals(_NowStaueStr,value,StringComparison.Ordinal))
                {
                    return;
                }
                // Stored as display text only; no other property here reads it.
                _NowStaueStr = value;
                OnPropertyChanged(nameof(NowStaueStr));
            }
        }
        string _NowStaueStr;
        public string ItemStr1
        {
            get
            {
                return _ItemStr1;
            }
            set
            {
                if (string.Equals(_ItemStr1, value, StringComparison.Ordinal))
                {
                    return;
                }
                _ItemStr1 = value;
                // Item1Visible is computed from this text, so it is announced before ItemStr1.
                // ItemStr2 and ItemStr3 follow the same pairing with their own flags.
                OnPropertyChanged(nameof(Item1Visible));
                OnPropertyChanged(nameof(ItemStr1));
            }
        }
        string _ItemStr1;
        public string ItemStr2
        {
            get
            {
                return _ItemStr2;
            }
            set
            {
                if (string.Equals(_ItemStr2, value, StringComparison.Ordinal))
                {
                    return;
                }
                _ItemStr2 = value;
                OnPropertyChanged(nameof(Item2Visible));
                OnPropertyChanged(nameof(ItemStr2));
            }
        }
        string _ItemStr2;
        public string ItemStr3
        {
            get
            {
                return _ItemStr3;
            }
            set
            {
                if (string.Equals(_ItemStr3, value, StringComparison.Ordinal))
                {
                    return;
                }
                _ItemStr3 = value;
                OnPropertyChanged(nameof(Item3Visible));
                OnPropertyChanged(nameof(ItemStr3));
            }
        }
        string _ItemStr3;
        public bool Item1Visible
        {
            get
            {
                // Null or empty hides the tag, but a whitespace-only string such as " " still
                // counts as visible.
                return !string.IsNullOrEmpty(ItemStr1);
            }
        }
        public bool Item2Visible
        {
            get
            {
                return !string.IsNullOrEmpty(ItemStr2);
            }
        }
        public bool Item3Visible
        {
            get
            {
                return !string.IsNullOrEmpty(ItemStr3);
            }
        }
        public Color Item1Color
        {
            get
            {
                // The three tag colors are constants with no setter, so they never change and
                // never raise notifications.
                return Color.FromHex("9f7be2");
            }
        }
        public Color Item2Color
        {
            get
            {
                return Color.FromHex("50b241");
            }
        }
        public Color Item3Color
        {
            get
            {
                return Color.FromHex("ffa509");
            }
        }
        //房东信息
        /// <summary>
        /// 图片
        /// </summary>
        public ImageSource IconImgSourceStr
        {
            get
            {
                return _IconImgSourceStr;
            }
            set
            {
                // ImageSource values are compared through Equals, so assigning the same instance
                // again is skipped.
                if (Equals(_IconImgSourceStr, value))
                {
                    return;
                }
                _IconImgSourceStr = value;
                OnPropertyChanged(nameof(IconImgSourceStr));
            }
        }
        ImageSource _IconImgSourceStr;
        /// <summary>
        /// 房东名称
        /// </summary>
        public string PeopleNameStr
        {
            get
            {
                return _PeopleNameStr;
            }
            set
            {
                if (string.Equals(_PeopleNameStr,value,StringComparison.Ordinal))
                {
                    return;
                }
                _PeopleNameStr = value;
                OnPropertyChanged(nameof(PeopleNameStr));
            }
        }
        string _PeopleNameStr;
        /// <summary>
        /// 地址
        /// </summary>
        public string AddressStr
        {
            get
            {
                return _AddressStr;
            }
            set
            {
                if (string.Equals(_AddressStr, value, StringComparison.Ordinal))
                {
                    return;
                }
                // Separate from ProjectAddress; each is set and announced on its own.
                _AddressStr = value;
                OnPropertyChanged(nameof(AddressStr));
            }
        }
        string _AddressStr;
        /// <summary>
        /// 联系人
        /// </summary>
        public string PeopleTyprStr
        {
            get
            {
                return _PeopleTyprStr;
            }
            set
            {
                if (string.Equals(_PeopleTyprStr, value, StringComparison.Ordinal))
                {
                    return;
                }
                _PeopleTyprStr = value;
                OnPropertyChanged(nameof(PeopleTyprStr));
            }
        }
        string _PeopleTyprStr;
        /// <summary>
        /// 联系人电话
        /// </summary>
        public string PeopleTelPhoneStr
        {
            get
            {
                return _PeopleTelPhoneStr;
            }
            set
            {
                if (string.Equals(_PeopleTelPhoneStr, value, StringComparison.Ordinal))
                {
                    return;
                }
                // Stored and announced as given; this property does not read
                // hideRealtyContactPhone.
                _PeopleTelPhoneStr = value;
                OnPropertyChanged(nameof(PeopleTelPhoneStr));
            }
        }
        string _PeopleTelPhoneStr;
        /// <summary>
        /// 近7天看房量
        /// </summary>
        public int followUpDateCount
        {
            get
            {
                return _followUpDateCount;
            }
            set
            {
                if (_followUpDateCount == value)
                {
                    return;
                }
                _followUpDateCount = value;
                // FollowHistotyStr embeds this count, so it is announced too.
                OnPropertyChanged(nameof(FollowHistotyStr));
                OnPropertyChanged(nameof(followUpDateCount));
            }
        }
        /// <summary>
        /// Both follow-up counts start at 0, so before any assignment FollowHistotyStr reads
        /// 近7天0条，共0条.
        /// </summary>
        int _followUpDateCount = 0;
        /// <summary>
        /// 共 看房量
        /// </summary>
        public int followUpNineDateCount
        {
            get
            {
                return _followUpNineDateCount;
            }
            set
            {
                if (_followUpNineDateCount == value)
                {
                    return;
                }
                _followUpNineDateCount = value;
                // The total count also feeds FollowHistotyStr, so either count change refreshes
                // that sentence.
                OnPropertyChanged(nameof(FollowHistotyStr));
                OnPropertyChanged(nameof(followUpNineDateCount));
            }
        }
        int _followUpNineDateCount = 0;
        /// <summary>
        /// 近7天 带看量
        /// </summary>
        public int encounterDateCount
        {
            get
            {
                return _encounterDateCount;
            }
            set
            {
                if (_encounterDateCount == value)
                {
                    return;
                }
                _encounterDateCount = value;
                // LeadHistotyStr embeds this count and is announced with it.
                OnPropertyChanged(nameof(LeadHistotyStr));
                OnPropertyChanged(nameof(encounterDateCount));
            }
        }
        int _encounterDateCount = 0;
        /// <summary>
        /// 共 带看量
        /// </summary>
        public int encounterNineDateCount
        {
            get
            {
                return _encounterNineDateCount;
            }
            set
            {
                if (_encounterNineDateCount == value)
                {
                    return;
                }
                _encounterNineDateCount = value;
                // The total encounter count is the second number in LeadHistotyStr, so that text
                // is announced here as well.
                OnPropertyChanged(nameof(LeadHistotyStr));
                OnPropertyChanged(nameof(encounterNineDateCount));
            }
        }
        int _encounterNineDateCount = 0;

        /// <summary>
        /// 隐藏业主电话
        /// </summary>
        public bool? hideRealtyContactPhone
        {
            get
            {
                return _hideRealtyContactPhone;
            }
            set
            {
                if (Equals(_hideRealtyContactPhone, value))
                {
                    return;
                }
                // Tri-state: null, false and true are all distinct, so moving from null to false
                // still raises a notification.
                _hideRealtyContactPhone = value;
                OnPropertyChanged(nameof(hideRealtyContactPhone));
            }
        }
        bool? _hideRealtyContactPhone;
        /// <summary>
        /// 用于将数据源拼合 带看量
        /// </summary>
        /// <value>The lead histoty string.</value>
        public string LeadHistotyStr
        {
            get
            {
                // Built fresh on each read from the two encounter counts: 3 and 12 give
                // "近7天3条，共12条". Negative counts are printed unchanged, since nothing here checks
                // their range.
                return $"近7天{encounterDateCount}条，共{encounterNineDateCount}条";
            }
        }
        /// <summary>
        /// 用于将数据源拼合 看房量
        /// </summary>
        /// <value>The follow histoty string.</value>
        public string FollowHistotyStr
        {
            get
            {
                // Same shape for the follow-up counts: 0 and 5 give "近7天0条，共5条".
                return $"近7天{followUpDateCount}条，共{followUpNineDateCount}条";
            }
        }

        //图片浏览控制
        public bool isHasBannerPhoto
        {
            get
            {
                return _isHasBannerPhoto;

            }
            set
            {
                // Starts false, so setting false on a fresh instance returns early and raises
                // nothing.
                if (_isHasBannerPhoto == value) return;
                _isHasBannerPhoto = value;
                OnPropertyChanged(nameof(isHasBannerPhoto));
            }
        }

        bool _isHasBannerPhoto = false;
    }
}
