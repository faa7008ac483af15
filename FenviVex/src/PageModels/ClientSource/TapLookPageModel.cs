/*
 * Gathers one viewing record for a client, checks it, and posts it as a single CustomerEncounter
 * through the client service. Init stores the client model, derives the display text and maps the
 * realty type, then starts loading viewing types from the house service. ReverseInit stores the
 * chosen property in houseDate and _realtyID. Save combines those fields with Date, Time,
 * TapLookNum, LookType and its own content argument. Save stops with an alert until ReverseInit
 * has supplied a property, and after a successful post the page pops with an empty ReturnData.
 */
using System;
using FenviVex.Common;
using FenviVex.Services;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using FenviVex.Services.ClientSource;
using FenviVex.Models.HouseSourceModel;
using FenviVex.Models.ClientSource;
using FenviVex.PageModels.HouseSource;
using FenviVex.Models.HouseSourceModel.AddNewHouse;

namespace FenviVex.PageModels.ClientSource
{
    /// <summary>
    /// Records one viewing for the client passed to Init. The property is picked on
    /// SelectHousePageModel and comes back through ReverseInit.
    /// </summary>
    public class TapLookPageModel: BasePageModel
    {
        /// <summary>
        /// _clientService is used here only to post the encounter in Save, and _houseService only
        /// to fetch the viewing types in GetEncounterType.
        /// </summary>
        private IClientSourceServices _clientService;
        private IHouseSourceService _houseService;


        /// <summary>
        /// The constructor fills Date as yyyy.MM.dd text, and Save joins it with Time and parses
        /// the result, so any text placed here must stay parseable by Convert.ToDateTime in the
        /// current culture.
        /// </summary>
        private string date;
        /// <summary>
		/// 带看日期
		/// </summary>
		public string Date
        {
            get { return date; }
            set
            {
                if (String.Equals(date, value, StringComparison.Ordinal))
                    return;

                date = value;
                RaisePropertyChanged("Date");
            }
        }

        /// <summary>
        /// TimeSpan is compared by value, so setting the same hour and minute again raises no
        /// change notification.
        /// </summary>
        private TimeSpan time;

        /// <summary>
		/// 当前时间
		/// </summary>
		public TimeSpan Time
        {
            get { return time; }
            set
            {
                if (time == value)
                {
                    return;
                }

                time = value;
                RaisePropertyChanged("Time");
            }
        }

        /// <summary>
        /// Save checks and sends the string passed to it as a parameter, not this property.
        /// </summary>
        private string content;
        /// <summary>
		/// 带看结果
		/// </summary>
		public string Content
        {
            get { return content; }
            set
            {
                if (String.Equals(content, value, StringComparison.Ordinal))
                    return;

                content = value;
                RaisePropertyChanged("Content");
            }
        }

        /// <summary>
        /// Starts as the placeholder text and is replaced only by ReverseInit, which makes it two
        /// lines: the address, then the property number and trade type.
        /// </summary>
        private string sourceNum;
        /// <summary>
		/// 二手房楼盘
		/// </summary>
		public string SourceNum
        {
            get { return sourceNum; }
            set
            {
                if (String.Equals(sourceNum, value, StringComparison.Ordinal))
                    return;

                sourceNum = value;
                RaisePropertyChanged("SourceNum");
            }
        }

        ObservableCollection<string> dateList;
        public ObservableCollection<string> DateList
        {
            get { return dateList; }
            set
            {
                if (dateList == value)
                    return;

                dateList = value;
                RaisePropertyChanged("DateList");
            }
        }

        private int dateIndex;

        public int DateIndex
        {
            get { return dateIndex; }
            set
            {
                if (dateIndex == value)
                    return;

                dateIndex = value;
                RaisePropertyChanged("DateIndex");
            }
        }

        string address;
        public string Address
        {
            get { return address; }
            set
            {
                // String == in C# compares the characters, so this check works the same way as the
                // ordinal comparisons of the other string properties.
                if (address == value)
                    return;

                address = value;
                RaisePropertyChanged("Address");
            }
        }

        bool addressLabelVisible;
        /// <summary>
        /// 是否显示地址标签或栋座
        /// </summary>
        public bool AddressLabelVisible
        {
            get { return addressLabelVisible; }
            set
            {
                if (addressLabelVisible == value)
                    return;

                addressLabelVisible = value;
                RaisePropertyChanged("AddressLabelVisible");
            }
        }

        bool addressVisible;
        /// <summary>
        /// 地址
        /// </summary>
        public bool AddressVisible
        {
            get { return addressVisible; }
            set
            {
                if (addressVisible == value)
                    return;

                addressVisible = value;
                RaisePropertyChanged("AddressVisible");
            }
        }

        /// <summary>
        /// Save requires this to be non-blank and at most 20 characters long before it builds the
        /// encounter.
        /// </summary>
        private string tapLookNum;
        /// <summary>
        /// 带看单号
        /// </summary>
        public string TapLookNum
        {
            get { return tapLookNum; }
            set
            {
                if (String.Equals(tapLookNum, value, StringComparison.Ordinal))
                    return;

                tapLookNum = value;
                RaisePropertyChanged("TapLookNum");
            }
        }
        /// <summary>
        /// GetEncounterType adds to LookNameList and LookTypeList in the same order, so the index
        /// of a name picked from LookNameList is the index that SelectLookType looks up in
        /// LookTypeList.
        /// </summary>
        ObservableCollection<string> _lookNameList;

        //带看类型 
        public ObservableCollection<string> LookNameList
        {
            get { return _lookNameList; }
            set
            {
                if (_lookNameList == value)
                    return;

                _lookNameList = value;
                RaisePropertyChanged("LookNameList");
            }
        }

        ObservableCollection<EncounterType> _lookTypeList;
        public ObservableCollection<EncounterType> LookTypeList
        {
            get { return _lookTypeList; }
            set
            {
                if (_lookTypeList == value)
                    return;

                _lookTypeList = value;
                RaisePropertyChanged("LookTypeList");
            }
        }

        /// <summary>
        /// Stays 0 unless the loaded types contain the entry "二手带看" or SelectLookType runs. Save
        /// sends it as encounterType.
        /// </summary>
        int _lookType;

        public int LookType
        {
            get { return _lookType; }
            private set
            {
                if (_lookType == value)
                    return;

                _lookType = value;
                RaisePropertyChanged("LookType");
            }
        }

        /// <summary>
        /// Only Init sets this, from the client name and code.
        /// </summary>
        string _customInfo;
      
        /// <summary>
        /// 客源信息
        /// </summary>
        public string customInfo {
            get {
                return _customInfo;
            }
            private set {
                if (String.Equals(_customInfo, value, StringComparison.Ordinal))
                    return;

                _customInfo = value;
                RaisePropertyChanged("customInfo");
            }
        }

        string _customLevel;
      
        /// <summary>
        /// 求购或求租
        /// </summary>
        public string customLevel
        {
            get { return _customLevel; }
            private set
            {
                if (String.Equals(_customLevel, value, StringComparison.Ordinal))
                    return;

                _customLevel = value;
                RaisePropertyChanged("customLevel");
            }
        }

        /// <summary>
        /// A fixed hex color that does not depend on customLevel.
        /// </summary>
        public string customLevelColor {
            get { return "#ffa509"; }
        }

        /// <summary>
        /// DateList holds the today/yesterday/day-before labels. DateIndex 0 matches Date being set
        /// to today. SourceNum shows a placeholder until a property is chosen.
        /// </summary>
        public TapLookPageModel(IClientSourceServices service,IHouseSourceService houseService) 
        {
            AddressVisible = false;

            _clientService = service;
            _houseService = houseService;
            DateList = new ObservableCollection<string>();
            DateList.Add("今天");
            DateList.Add("昨天");
            DateList.Add("前天");
            DateIndex = 0;
            Date = DateTime.Now.ToString("yyyy.MM.dd");
            // Seconds are dropped, so a current time of 14:37:52 becomes 14:37:00.
            Time = new TimeSpan(DateTime.Now.Hour, DateTime.Now.Minute, 0);

            SourceNum = "请选择";
            LookTypeList = new ObservableCollection<EncounterType>();
            LookNameList = new ObservableCollection<string>();
            LookType = 0;
        }


        /// <summary>
        /// _realtyID stays 0 until ReverseInit sets it, and Save treats 0 as no property chosen.
        /// _model stays null if Init got null, and then Save's reads of _model throw and end in the
        /// catch alert.
        /// </summary>
        private int _realtyID;
        private BuyDetailInfo _model;
        private Models.ClientSource.ReturnDataItem houseDate;
        /// <summary>
        /// initData is expected to be a BuyDetailInfo. customInfo reads "name-code". TradeType 1
        /// shows 求购, and any other value, including null, shows 求租. Viewing types are loaded even
        /// without initData.
        /// </summary>
        public override void Init(object initData)
        {
            base.Init(initData);
            if (initData != null)
            {
                // The as cast gives null for any other type, and the next line would then throw a
                // NullReferenceException.
                _model = initData as BuyDetailInfo;
              
                customInfo = this._model.CustomerName +"-"+ this._model.customercode;
                customLevel = this._model.TradeType == 1 ? "求购" : "求租";
                // Maps strRealtyType 1301/1302/1303 to 1201/1202/1203. Any other value leaves
                // _realtyType unchanged.
                if (this._model.strRealtyType == "1301")
                {
                    _realtyType = 1201;
                }
                else if (this._model.strRealtyType == "1302")
                {
                    _realtyType = 1202;
                }
                else if (this._model.strRealtyType == "1303")
                {
                    _realtyType = 1203;
                }
            }
            // Runs without being awaited, so Init returns before the viewing type lists are
            // filled.
            GetEncounterType();
        }

        private int _realtyType;
        /// <summary>
        /// 带看类型
        /// </summary>
        private async void GetEncounterType() {
            // If the service returns null or an empty list, both lists are left untouched and
            // LookType keeps its current value.
            var list = await _houseService.GetEncounterType();
            if (list != null && list.Count > 0)
            {
                LookNameList.Clear();
                foreach (var item in list)
                {
                    // If more than one entry has this value, the last one sets LookType.
                    if (item.value.Equals("二手带看"))
                    {
                        LookType = item.key;
                    }
                    LookTypeList.Add(item);
                    LookNameList.Add(item.value);
                }
            }
        }

        /// <summary>
        /// 选择带看类型
        /// </summary>
        /// <param name="index">Index.</param>
        public void SelectLookType(int index)
        {
            // The index must be within LookTypeList, or the indexer throws
            // ArgumentOutOfRangeException. For example, index 1 takes the key of the second loaded
            // type.
            LookType = LookTypeList[index].key;
        }

        /// <summary>
        /// 搜索附近房源
        /// </summary>
        public async void SearchHouse() {

            // The client model goes to the selector. The chosen property returns through
            // ReverseInit.
            CoreMethods.PushPageModel<CustomSearchHouse.SelectHousePageModel>(_model);
        }

        /// <summary>
        /// 保存
        /// </summary>
        public async void Save(string content)
        {
            try {

                // With no network the method returns here and shows nothing itself, before any
                // indicator is shown.
                var net = await CheckNetWork();
                if (!net)
                    return;

                // The checks run in this order: property, viewing number, its length, then the
                // result text. Each failure returns before the busy indicator appears, so none of
                // those paths has to hide it.
                if (_realtyID == 0)
                {
                    await CoreMethods.DisplayAlert("", "请选择带看房源", "确定");

                    return;
                }
                if (TapLookNum != null && TapLookNum.Trim() != "")
                {
                    // Length counts the untrimmed text, so "  ABC" counts as 5.
                    if (TapLookNum.Length > 20) {

                        await ShowToactIndicator("带看单号最多20位 , 请重新输入");
                        return; 
                    }

                    if (content != null && content.Trim() != "")
                    {
                        // Every path from here hides this indicator again: success, an error
                        // state, a null result, and the catch block.
                        ShowBusyIndicator("保存中");
                        // Joins the Date text and Time with a space, and Time prints as hh:mm:ss,
                        // e.g. 14:37:00. Convert.ToDateTime parses this string using the current
                        // culture.
                        var s = string.Format("{0} {1}", Date, Time);
                        // The service takes a list, but this method always sends exactly one
                        // encounter.
                        List<CustomerEncounter> modelList = new List<CustomerEncounter>();
                        // _model.CustomerID and TradeType must hold values, and strRealtyType must
                        // parse as int. houseDate must already be set by ReverseInit.
                        var item = new CustomerEncounter()
                        {

                            sourceNum = houseDate.realtyNum,
                            customerSourceNum = _model.customercode,
                            customerID = _model.CustomerID.Value,
                            DateTime = Convert.ToDateTime(s),
                            encounterCode = TapLookNum,
                            realtyID = _realtyID,
                            content = string.IsNullOrEmpty(content) ? "" : content,
                            encounterType = LookType,
                            subBizType= int.Parse(_model.strRealtyType),
                            tradeType =_model.TradeType.Value,
                            customerInfo =
                                            string.Format("联系人:{0} 租购:{1} 片区名:{2} {3}", _model.CustomerName,
                                            _model.TradeType == 0 ? "求租" : "求购",
                                          _model.AreaNames,
                                          _model.TradeType == 1 ? string.Format("求购价:{0}", _model.SalePrice) : string.Format("求租价:{0}", _model.RentPrice))
                        };

                        // Parts are joined without separators, so community "A", building "B" and
                        // room "101" give "AB101". realtyInfo is filled only when errorMsg is
                        // empty.
                        if (houseDate != null && string.IsNullOrEmpty(houseDate.errorMsg))
                        {
                            item.realtyInfo = !string.IsNullOrEmpty(houseDate.communityName) ? string.Format("{0}", houseDate.communityName) : "";
                            item.realtyInfo += !string.IsNullOrEmpty(houseDate.buildingName) ? string.Format("{0}", houseDate.buildingName) : "";
                            item.realtyInfo += !string.IsNullOrEmpty(houseDate.roomName) ? string.Format("{0}", houseDate.roomName) : "";
                        }

                        modelList.Add(item);

                        var taplookResult = await _clientService.AddCustomerEncounter(modelList);
                        if (taplookResult != null)
                        {
                            // returnState 0 is treated as success. Any other value shows errorMsg,
                            // which must not be null. A null result only hides the indicator.
                            if (taplookResult.returnState == 0)
                            {
                                // The analytics event is tagged with the client code only after
                                // the service reports success.
                                var dic = new Dictionary<string, string>();
                                dic.Add("客源编号", _model.customercode);

                                UmengAnalytics.TrackEvent("客源-录带看成功", dic);
                                await ShowToactIndicator("带看录入成功");
                                HideBusyIndicator();
                                var mydic = new Dictionary<string, string>();
                                mydic.Add("realtyInfo", item.realtyInfo);
                                // The ReturnData has no fields set here.
                                var returnModel = new Models.ClientSource.ReturnData();

                                // Hands an empty ReturnData to the previous page model's
                                // ReverseInit.
                                await CoreMethods.PopPageModel(returnModel, false, true);
                            }
                            else
                            {
                                HideBusyIndicator();
                                await CoreMethods.DisplayAlert("", taplookResult.errorMsg.ToString(), "确定");
                            }
                        }
                        else
                        {
                            HideBusyIndicator();
                        }
                        
                       

                    }
                    else
                    {
                        await ShowToactIndicator("请输入带看结果!");
                        return;
                    }

                }
                else
                {
                    await ShowToactIndicator("请输入带看编号!");
                }
            }
            catch (Exception e) {
                // Reached by parse failures, by a null nullable .Value, or by a failed service
                // call. Hiding the indicator here is harmless even when it was never shown.
                HideBusyIndicator();
                await CoreMethods.DisplayAlert("", "保存失败", "确定");
            }
        }

        /// <summary>
        /// Expects the ReturnDataItem from the selector, whose realtyID must hold a value. Setting
        /// _realtyID to a nonzero value is what lets Save pass its property check. SourceNum shows
        /// the address on one line and "realtyNum  strTradeType" on the next.
        /// </summary>
        public override void ReverseInit(object returnedData)
        {
            if (returnedData != null)
            {
                // A value of any other type becomes null here, and the next line then throws.
                houseDate = returnedData as Models.ClientSource.ReturnDataItem;
                SourceNum = houseDate.communityName + houseDate.buildingName + houseDate.roomName 
                            +"\n" +houseDate.realtyNum + "  " + houseDate.strTradeType;
                _realtyID = houseDate.realtyID.Value;
            }
        }
    }
}
