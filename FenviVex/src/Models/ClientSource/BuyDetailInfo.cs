/*
 * Keeps a customer's summary in backing fields that are exposed as properties. Every property
 * setter goes through SetValue. SetValue compares the new value with the old one and, only when
 * they differ, stores it and raises PropertyChanged with the property's own name. No other code
 * writes the fields, so each change made through a property is reported once, and a repeated value
 * is not reported at all.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace FenviVex.Models.ClientSource
{
    /// <summary>
    /// 客源概要: passed as initData between the customer pages and shown by the detail pages
    /// (bound as "DetailInfo.xxx", so every property notifies). Filled from ClientSource.ReturnData.
    /// </summary>
    public class BuyDetailInfo : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills propertyName with the calling setter's name, so each property
        /// raises its own event without spelling out the name. This holds only while SetValue is
        /// called directly from the property setter; a call from anywhere else would report the
        /// wrong name.
        /// </summary>
        void SetValue<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            // Equal values return early, so no event is raised: setting CustomerID from 5 to 5
            // does nothing, and 5 to null raises "CustomerID". Strings are compared ordinally by
            // the default comparer, and null equals null.
            if (EqualityComparer<T>.Default.Equals(field, value))
                return;
            // The field is stored before the event fires, so a handler that reads the property
            // back sees the new value.
            field = value;
            // With no subscribers the null-conditional skips the call. The delegate is read once,
            // so a handler removed at the same moment cannot cause a null call.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        string _strRealtyType;
        /// <summary>
        /// A property's name is also its event name and binding path, so renaming one, lower-case
        /// names included, changes what listeners receive.
        /// </summary>
        public string strRealtyType { get => _strRealtyType; set => SetValue(ref _strRealtyType, value); }
        int? _tradeType;
        /// <summary>
        /// TradeType is nullable, so null and 0 are distinct states, and moving between them raises
        /// the event.
        /// </summary>
        public int? TradeType { get => _tradeType; set => SetValue(ref _tradeType, value); }
        int? _customerID;
        public int? CustomerID { get => _customerID; set => SetValue(ref _customerID, value); }
        bool _isForce;
        /// <summary>
        /// IsForce is a plain bool that starts as false, so setting it to false on a new instance
        /// raises nothing.
        /// </summary>
        public bool IsForce { get => _isForce; set => SetValue(ref _isForce, value); }
        double? _reqAreaStart;
        /// <summary>
        /// The area bounds are nullable doubles, so either end can be left empty independently of
        /// the other.
        /// </summary>
        public double? ReqAreaStart { get => _reqAreaStart; set => SetValue(ref _reqAreaStart, value); }
        double? _reqAreaEnd;
        public double? ReqAreaEnd { get => _reqAreaEnd; set => SetValue(ref _reqAreaEnd, value); }
        string _customercode;
        public string customercode { get => _customercode; set => SetValue(ref _customercode, value); }
        string _layout;
        public string layout { get => _layout; set => SetValue(ref _layout, value); }
        double? _salePriceEnd;
        public double? SalePriceEnd { get => _salePriceEnd; set => SetValue(ref _salePriceEnd, value); }
        int? _useType;
        public int? UseType { get => _useType; set => SetValue(ref _useType, value); }
        int? _roomNumStart;
        /// <summary>
        /// The room, living-room and toilet counts come as nullable Start/End pairs. The plural
        /// string properties further down are kept separately from these pairs.
        /// </summary>
        public int? RoomNumStart { get => _roomNumStart; set => SetValue(ref _roomNumStart, value); }
        int? _livingRoomNumStart;
        public int? LivingRoomNumStart { get => _livingRoomNumStart; set => SetValue(ref _livingRoomNumStart, value); }
        int? _toiletNumStart;
        public int? ToiletNumStart { get => _toiletNumStart; set => SetValue(ref _toiletNumStart, value); }
        string _rentPrice;
        /// <summary>
        /// RentPrice is text, while RentPriceStart and RentPriceEnd are numbers. Setting one never
        /// changes the others.
        /// </summary>
        public string RentPrice { get => _rentPrice; set => SetValue(ref _rentPrice, value); }
        int? _roomNumEnd;
        public int? RoomNumEnd { get => _roomNumEnd; set => SetValue(ref _roomNumEnd, value); }
        int? _livingRoomNumEnd;
        public int? LivingRoomNumEnd { get => _livingRoomNumEnd; set => SetValue(ref _livingRoomNumEnd, value); }
        int? _toiletNumEnd;
        public int? ToiletNumEnd { get => _toiletNumEnd; set => SetValue(ref _toiletNumEnd, value); }
        string _strCustomerClass;
        public string strCustomerClass { get => _strCustomerClass; set => SetValue(ref _strCustomerClass, value); }
        string _strSourceType;
        public string StrSourceType { get => _strSourceType; set => SetValue(ref _strSourceType, value); }
        string _strCustomerStatus;
        public string strCustomerStatus { get => _strCustomerStatus; set => SetValue(ref _strCustomerStatus, value); }
        string _commissionDate;
        public string commissionDate { get => _commissionDate; set => SetValue(ref _commissionDate, value); }
        string _strPublicCustomerType;
        public string strPublicCustomerType { get => _strPublicCustomerType; set => SetValue(ref _strPublicCustomerType, value); }
        string _strFaceOrientation;
        public string strFaceOrientation { get => _strFaceOrientation; set => SetValue(ref _strFaceOrientation, value); }
        string _strUseType;
        public string strUseType { get => _strUseType; set => SetValue(ref _strUseType, value); }
        string _strPayType;
        public string strPayType { get => _strPayType; set => SetValue(ref _strPayType, value); }
        bool? _hideCustomerContactPhone;
        /// <summary>
        /// hideCustomerContactPhone has three states (null, true, false), and any change among them
        /// raises the event.
        /// </summary>
        public bool? hideCustomerContactPhone { get => _hideCustomerContactPhone; set => SetValue(ref _hideCustomerContactPhone, value); }
        string _areaIDs;
        public string AreaIDs { get => _areaIDs; set => SetValue(ref _areaIDs, value); }
        string _roomNums;
        public string RoomNums { get => _roomNums; set => SetValue(ref _roomNums, value); }
        string _livingRoomNums;
        public string LivingRoomNums { get => _livingRoomNums; set => SetValue(ref _livingRoomNums, value); }
        string _toiletNums;
        public string ToiletNums { get => _toiletNums; set => SetValue(ref _toiletNums, value); }
        double? _rentPriceStart;
        public double? RentPriceStart { get => _rentPriceStart; set => SetValue(ref _rentPriceStart, value); }
        double? _rentPriceEnd;
        public double? RentPriceEnd { get => _rentPriceEnd; set => SetValue(ref _rentPriceEnd, value); }
        double? _salePriceStart;
        public double? SalePriceStart { get => _salePriceStart; set => SetValue(ref _salePriceStart, value); }
        string _customerName;
        public string CustomerName { get => _customerName; set => SetValue(ref _customerName, value); }
        string _districtIDs;
        public string DistrictIDs { get => _districtIDs; set => SetValue(ref _districtIDs, value); }
        string _shopTradeName;
        public string ShopTradeName { get => _shopTradeName; set => SetValue(ref _shopTradeName, value); }
        string _strDecorationLevel;
        public string strDecorationLevel { get => _strDecorationLevel; set => SetValue(ref _strDecorationLevel, value); }
        string _memo;
        public string Memo { get => _memo; set => SetValue(ref _memo, value); }
        string _areaNames;
        public string AreaNames { get => _areaNames; set => SetValue(ref _areaNames, value); }
        string _addressStr;
        public string AddressStr { get => _addressStr; set => SetValue(ref _addressStr, value); }
        string _reqArea;
        public string ReqArea { get => _reqArea; set => SetValue(ref _reqArea, value); }
        string _districtNames;
        public string DistrictNames { get => _districtNames; set => SetValue(ref _districtNames, value); }
        string _salePrice;
        public string SalePrice { get => _salePrice; set => SetValue(ref _salePrice, value); }
        string _communityIDs;
        public string CommunityIDs { get => _communityIDs; set => SetValue(ref _communityIDs, value); }
        string _customerPhone;
        public string CustomerPhone { get => _customerPhone; set => SetValue(ref _customerPhone, value); }
        string _strTradeType;
        /// <summary>
        /// strTradeType is text kept apart from the numeric TradeType, and neither setter touches
        /// the other.
        /// </summary>
        public string strTradeType { get => _strTradeType; set => SetValue(ref _strTradeType, value); }
    }
}
