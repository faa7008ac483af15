/*
 * Shows the results of a client search as bindable rows and lets the user open a detail page, call
 * or text each client. Init copies the search criteria into postModelData and loads page 0;
 * pull-to-refresh and ReverseInit reload with the same criteria. LoadSearchList asks
 * IClientSourceServices for matches. It then either redirects to the follow-up page or turns each
 * item into a BuyList row, whose Detail, Address and BringNumber text depends on _tradeType and
 * bizRealtyType. Each row gets commands wired to Phone, Info and GoSecondDetail, which read the
 * postModelData and _tradeType set in Init, so Init must run first.
 */
using Acr.UserDialogs;
using FenviVex.Common;
using FenviVex.Models.ClientSource;
using FenviVex.Models.ClientSource.AddClient;
using FenviVex.Models.HouseSourceModel.AddNewHouse;
using FenviVex.PageModels.HouseSource;
using FenviVex.Services.ClientSource;
using Newtonsoft.Json;
using Plugin.Messaging;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace FenviVex.PageModels.ClientSource
{
    public class SearchClientResultPageModel : BasePageModel
    {

        private ObservableCollection<BuyList> _searchReultList;

        /// <summary>
        /// Like the other setters here, this raises PropertyChanged only when the value differs.
        /// Loads change this same collection in place with Clear and Add, so the view relies on
        /// ObservableCollection's own change events, not on this setter.
        /// </summary>
        public ObservableCollection<BuyList> SearchReultList
        {
            get { return _searchReultList; }
            set
            {
                if (Equals(_searchReultList, value))
                    return;
                _searchReultList = value;
                RaisePropertyChanged();
            }
        }

        private Command _refreshCommand;

        public Command RefreshCommand
        {
            get { return _refreshCommand; }
            set
            {
                if (Equals(_refreshCommand, value))
                    return;
                _refreshCommand = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Search criteria filled once in Init and reused by every reload, by GoSecondDetail and by
        /// Phone; the instance is never replaced after construction.
        /// </summary>
        SeachInputModel postModelData;

        /// <summary>
        /// Trade type taken from the first incoming entry. A value of 1 gives sale prices in 万 and
        /// the buy detail page, and 0 gives rent prices and the rental detail page. Any other value
        /// gets rent prices and opens no detail page.
        /// </summary>
        int _tradeType;

        private IClientSourceServices _services;

        private ClientSourceItem _senderModelData;

        /// <summary>
        /// Its customerID is overwritten for every row LoadSearchList builds, so after a load it
        /// holds the last row's customer id.
        /// </summary>
        public ClientSourceItem SenderModelData
        {
            get { return _senderModelData; }
            set
            {
                if (Equals(_senderModelData, value))
                    return;
                _senderModelData = value;
                RaisePropertyChanged();
            }
        }

        private bool _tipVisible;

        /// <summary>
        /// Set together with NullContextImageIsVisible at the end of each load; both are true
        /// exactly when SearchReultList is empty.
        /// </summary>
        public bool TipVisible
        {
            get { return _tipVisible; }
            set
            {
                if (_tipVisible == value)
                    return;
                _tipVisible = value;
                RaisePropertyChanged();
            }
        }

        private bool _nullContextImageIsVisible;

        public bool NullContextImageIsVisible
        {
            get { return _nullContextImageIsVisible; }
            set
            {
                if (_nullContextImageIsVisible == value)
                    return;
                _nullContextImageIsVisible = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Creates postModelData and the collections first, because Init writes into postModelData
        /// and LoadSearchList calls Clear and Add on SearchReultList without null checks.
        /// </summary>
        public SearchClientResultPageModel(IClientSourceServices services)
        {
            _services = services;
            TipVisible = false;
            NullContextImageIsVisible = false;
            postModelData = new SeachInputModel();
            SearchReultList = new ObservableCollection<BuyList>();
            SenderModelData = new ClientSourceItem();
            RefreshCommand = new Command(ListRefresh);
        }
        /// <summary>
        /// Pull-to-refresh handler that starts a reload of page 0 without awaiting it; the load
        /// clears IsRefresh itself when it ends.
        /// </summary>
        private void ListRefresh(object obj)
        {
            LoadSearchList(0, true);
        }
        /// <summary>
        /// initData must be a SendParameterModel_ClientSour with non-null listTradeType and
        /// likeCondition; otherwise md or one of its members is null and the method throws before
        /// any load.
        /// </summary>
        public async override void Init(object initData)
        {
            base.Init(initData);
            var md = initData as SendParameterModel_ClientSour;
            // An empty list or a null first element yields 0, the rental value; for example, a
            // list of 1 then 0 gives 1.
            _tradeType = md.listTradeType.FirstOrDefault() ?? 0;
            postModelData.bizRealtyType = md.bizRealtyType;
            postModelData.likeCondition = md.likeCondition.Trim();
            postModelData.sortFlag = md.sortFlag;
            postModelData.useType = md.useType;
            // Only the trade type picked above is sent, so the results match the pricing and
            // detail page chosen by _tradeType.
            postModelData.listTradeType = new List<int>() { _tradeType };
            await LoadSearchList(0, true);
        }


        /// <summary>
        /// Fetches one page of matches and turns them into rows. With refresh true it shows the
        /// pull indicator and replaces the list; with false it shows the footer loading label and
        /// appends. Exceptions only reset the indicators, and the empty-state flags are updated at
        /// the end either way.
        /// </summary>
        public async Task LoadSearchList(int pageIndex, bool refresh)
        {
            try
            {
                if (refresh)
                {
                    IsRefresh = true;
                }
                else
                {
                    IsFooterShow = true;
                    FooterLabel = "加载中...";
                }

                var list = await _services.SrachClientFunc(new ClientSearchInputDtoModel { BizRealtyType = postModelData.bizRealtyType, LikeCondition = postModelData.likeCondition, listTradeType = postModelData.listTradeType, UseType = postModelData.useType, SortFlag = postModelData.sortFlag }, pageIndex);
                if (refresh)
                {
                    // Cleared only after the response arrives, so old rows stay visible during the
                    // request; an exception from the service skips the clear and leaves them in
                    // place.
                    SearchReultList.Clear();
                }
                if (list != null && list.items != null)
                {
                    //已经查过,无填写跟进 走的搜索客源后的返回
                    if (list.items.Count == 1 && list.items[0].returnState == 6)
                    {
                        // No row is added on this path. The user is sent to the follow-up page
                        // with the customer id, the trade type and the realty type as text. After
                        // a refresh the list ends empty, so the empty-state tip shows.
                        await CoreMethods.DisplayAlert("", "您已经查看业主信息,但未填写跟进,请填写跟进信息", "确定");
                        await CoreMethods.PushPageModel<AddFollowUpPageModel>(new BuyDetailInfo()
                        {
                            CustomerID = list.items[0].customerID,
                            TradeType = postModelData.listTradeType.FirstOrDefault(),
                            strRealtyType = postModelData.bizRealtyType.ToString(),
                        }, false, Animate);
                    }
                    else
                    {
                        BuyList bl;
                        foreach (var item in list.items)
                        {
                            // A missing or empty class falls back to the label A级.
                            bl = new BuyList()
                            {
                                CustomerID = item.customerID,
                                ClientName = item.customerName,
                                ClientLevel = string.IsNullOrEmpty(item.strCustomerClass) ? "A级" : item.strCustomerClass,
                            };
                            // A realty type other than 1301, 1302 or 1303 leaves Detail unset in
                            // both branches.
                            if (_tradeType == 1)
                            {
                                switch (postModelData.bizRealtyType)
                                {
                                    case 1301:
                                        string houseRoomDetailStr = "";
                                        // The room suffix is built from whichever bounds exist:
                                        // start 2 and end 3 give ,2-3居; only one bound gives ,2居;
                                        // neither gives an empty suffix.
                                        if (item.RoomNumStart != null && item.RoomNumEnd != null)
                                        {
                                            houseRoomDetailStr = string.Format(",{0}-{1}居", item.RoomNumStart, item.RoomNumEnd);
                                        }
                                        else if (item.RoomNumStart != null && item.RoomNumEnd == null)
                                        {
                                            houseRoomDetailStr = string.Format(",{0}居", item.RoomNumStart);
                                        }
                                        else if (item.RoomNumStart == null && item.RoomNumEnd != null)
                                        {
                                            houseRoomDetailStr = string.Format(",{0}居", item.RoomNumEnd);
                                        }

                                        // Example: salePrice 300, reqArea 90 and rooms 2 to 3 give
                                        // 300万,90㎡,2-3居.
                                        bl.Detail = string.Format("{0}万,{1}㎡{2}", item.salePrice, item.reqArea, houseRoomDetailStr);
                                        break;
                                    case 1302:
                                        string useTypeTradeName = string.IsNullOrEmpty(item.shopTradeName) ? "" : item.shopTradeName;
                                        // The trade name is added only when present: without one
                                        // the text is 300万,90㎡; with one it gains a third
                                        // comma-separated part.
                                        if (string.IsNullOrEmpty(useTypeTradeName))
                                        {
                                            bl.Detail = string.Format("{0}万,{1}㎡", item.salePrice, item.reqArea);
                                        }
                                        else
                                        {
                                            bl.Detail = string.Format("{0}万,{1}㎡,{2}", item.salePrice, item.reqArea, useTypeTradeName);
                                        }

                                        break;
                                    case 1303:
                                        bl.Detail = string.Format("{0}万,{1}㎡", item.salePrice, item.reqArea);
                                        break;
                                    default:
                                        break;
                                }
                            }
                            else
                            {
                                // Rent branch, taken for every trade type other than 1; the layout
                                // matches the sale branch but uses rentPrice in 元/月.
                                switch (postModelData.bizRealtyType)
                                {
                                    case 1301:
                                        string houseRoomDetailStr = "";
                                        if (item.RoomNumStart != null && item.RoomNumEnd != null)
                                        {
                                            houseRoomDetailStr = string.Format(",{0}-{1}居", item.RoomNumStart, item.RoomNumEnd);
                                        }
                                        else if (item.RoomNumStart != null && item.RoomNumEnd == null)
                                        {
                                            houseRoomDetailStr = string.Format(",{0}居", item.RoomNumStart);
                                        }
                                        else if (item.RoomNumStart == null && item.RoomNumEnd != null)
                                        {
                                            houseRoomDetailStr = string.Format(",{0}居", item.RoomNumEnd);
                                        }

                                        // Example: rentPrice 5000, reqArea 80 and only room start
                                        // 2 give 5000元/月,80㎡,2居.
                                        bl.Detail = string.Format("{0}元/月,{1}㎡{2}", item.rentPrice, item.reqArea, houseRoomDetailStr);
                                        break;
                                    case 1302:
                                        string useTypeTradeName = string.IsNullOrEmpty(item.shopTradeName) ? "" : item.shopTradeName;
                                        bl.Detail = string.Format("{0}元/月,{1}㎡,{2}", item.rentPrice, item.reqArea, useTypeTradeName);
                                        break;
                                    case 1303:
                                        bl.Detail = string.Format("{0}元/月,{1}㎡", item.rentPrice, item.reqArea);
                                        break;
                                    default:
                                        break;
                                }
                            }
                            // Up to five comma-separated area names are shown whole; longer lists
                            // are cut to the first four plus an ellipsis. For example, A,B,C,D,E,F
                            // becomes A,B,C,D..., while A,B,C,D,E stays as it is.
                            if (item.areaNames.Split(',').Count() <= 5)
                            {
                                bl.Address = string.Format("{0}", item.areaNames);
                            }
                            else
                            {
                                string[] adrr = item.areaNames.Split(',');
                                // Address starts null, and string concatenation treats null as
                                // empty, so nothing is prefixed. Parts 0 to 2 get a trailing
                                // comma, part 3 gets none, and the loop stops at index 4.
                                for (int i = 0; i < adrr.Count(); i++)
                                {
                                    if (i == 4)
                                    {
                                        break;
                                    }
                                    if (i == 3)
                                    {
                                        bl.Address += adrr[i];
                                    }
                                    else
                                    {
                                        bl.Address = bl.Address + adrr[i] + ",";
                                    }
                                }
                                bl.Address += "...";
                            }
                            // encounterCount is a string: null, empty or 0 shows the no-viewings
                            // label, and any other value is shown as the count.
                            if (string.IsNullOrEmpty(item.encounterCount))
                            {
                                bl.BringNumber = "无带看";
                            }
                            else if (item.encounterCount == "0")
                            {
                                bl.BringNumber = "无带看";
                            }
                            else
                            {
                                bl.BringNumber = string.Format("带看{0}次", item.encounterCount);
                            }
                            // Each handler casts its parameter back to BuyList, so the row view
                            // must bind the row itself as CommandParameter.
                            bl.PhoneCommand = new Command(Phone);
                            bl.InfoCommand = new Command(Info);
                            bl.DetailCommand = new Command(GoSecondDetail);
                            SearchReultList.Add(bl);
                            // Called once per row; the call after the loop also covers empty and
                            // failed loads.
                            HideBusyIndicator();
                            SenderModelData.customerID = item.customerID;
                        }
                    }
                }
                IsRefresh = false;
                IsFooterShow = false;
            }
            catch (Exception e)
            {
                // Reached on any exception from the service call or from row building, such as a
                // null areaNames. Rows added so far stay, the loading indicators clear, and the
                // visibility update below still runs.
                IsRefresh = false;
                IsFooterShow = false;
            }
            // This runs after success and failure alike, so a failed first load also shows the
            // empty state.
            TipVisible = SearchReultList.Count != 0 ? false : true;
            NullContextImageIsVisible = SearchReultList.Count != 0 ? false : true;
            HideBusyIndicator();
        }

        /// <summary>
        /// Opens the detail page for a tapped row. The DetailInput kept in input carries the row's
        /// customer plus the trade, realty and use types from Init. Trade type 0 goes to the rental
        /// page, 1 to the buy page, and other values navigate nowhere. The push is not awaited.
        /// </summary>
        public void GoSecondDetail(object obj)
        {
            var item = obj as BuyList;
            input = new DetailInput()
            {
                TradeType = _tradeType,
                CustomerId = item.CustomerID,
                RealtyType = postModelData.bizRealtyType,
                UseType = postModelData.useType
            };
            if (_tradeType == 0)
            {
                this.CoreMethods.PushPageModel<RentalDetailPageModel>(input, false, this.Animate);
            }
            else if (_tradeType == 1)
            {
                this.CoreMethods.PushPageModel<BuyDetailPageModel>(input, false, this.Animate);
            }
        }

        /// <summary>
        /// Looks up the row's contact and dials it. returnState 5 redirects to the follow-up page,
        /// and returnState 0 with an OK result parses the contact JSON into item.ClientPhone.
        /// ClientPhone then decides the outcome: the sis marker shows an alert, a non-empty number
        /// is dialed, and an empty value shows a toast.
        /// </summary>
        private async void Phone(object obj)
        {
            BuyList item = obj as BuyList;
            var contact = await _services.GetClientContact(item.CustomerID);
            // A null result or null returnData ends in a no-data toast and nothing else.
            if (contact != null && contact.returnData != null)
            {
                // In this state returnData holds the customer id as text, which int.Parse turns
                // back into a number. After the push, control still falls through to the
                // ClientPhone checks below using whatever value the row already held.
                if (contact.returnState == 5)
                {
                    await CoreMethods.DisplayAlert("", "您已经查看业主信息,但未填写跟进,请填写跟进信息", "确定");
                    if (_tradeType == 1)
                    {
                        await CoreMethods.PushPageModel<AddFollowUpPageModel>(new BuyDetailInfo()
                        {
                            CustomerID = int.Parse(contact.returnData.ToString()),
                            TradeType = _tradeType,
                            strRealtyType = postModelData.bizRealtyType.ToString(),
                        }, false, Animate);
                    }
                    else
                    {
                        await CoreMethods.PushPageModel<AddFollowUpPageModel>(new BuyDetailInfo()
                        {
                            CustomerID = int.Parse(contact.returnData.ToString()),
                            TradeType = _tradeType,
                            strRealtyType = postModelData.bizRealtyType.ToString(),
                        }, false, Animate);
                    }
                }
                else if (contact.returnState == 0)
                {
                    // The contact is parsed only when the result is OK and has no error message;
                    // otherwise ClientPhone keeps its old value.
                    if (contact.IsOK && string.IsNullOrEmpty(contact.ErrorMessage))
                    {
                        // The string form of returnData is deserialized, so it must hold
                        // ReturnContactData JSON.
                        ReturnContactData contactData = JsonConvert.DeserializeObject<ReturnContactData>(contact.returnData.ToString());
                        if (contactData != null)
                        {
                            if (contactData.contactor != null)
                            {
                                if (contactData.contactor.Any(x => x.isMain == true))
                                {
                                    // The first contact flagged isMain is used and the others are
                                    // ignored.
                                    var mainContact = contactData.contactor.Where(x => x.isMain == true).FirstOrDefault();
                                    // With isHidePhone false the real number is used; otherwise
                                    // the number is built from a hidden prefix and a phone code.
                                    if (mainContact.isHidePhone == false)
                                    {
                                        item.ClientPhone = mainContact.contactorPhone;
                                    }
                                    else
                                    {
                                        if (string.IsNullOrEmpty(mainContact.hidePrefixPhone) || string.IsNullOrEmpty(mainContact.phoneCode))
                                        {
                                            // sis is a marker value, checked below to show the
                                            // get-a-code alert instead of dialing; it is set when
                                            // either hidden part is missing.
                                            item.ClientPhone = "sis";
                                        }
                                        else if (!string.IsNullOrEmpty(mainContact.phoneCode) && !string.IsNullOrEmpty(mainContact.hidePrefixPhone))
                                        {
                                            // Both parts are joined with a comma, e.g. prefix 400
                                            // and code 12 give 400,12, which CallingFunc receives
                                            // as is.
                                            item.ClientPhone = string.Format("{0},{1}", mainContact.hidePrefixPhone, mainContact.phoneCode);
                                        }
                                    }
                                }
                                else
                                {
                                    // Contacts exist but none is main, so the empty value leads to
                                    // the main-contact-not-set toast; a null contactor list leaves
                                    // ClientPhone unchanged instead.
                                    item.ClientPhone = "";
                                }
                            }
                        }
                    }
                }
                if (item.ClientPhone == "sis")
                {
                    await CoreMethods.DisplayAlert("", "您尚未获取电话编码,请先到sis后台获取编码", "好的");
                }
                else if (!string.IsNullOrEmpty(item.ClientPhone))
                {
                    CallingFunc("", item.ClientPhone);
                }
                else
                {
                    ShowToactIndicator("主联系人未设定");
                }
            }
            else
            {
                ShowToactIndicator("暂无数据");
            }
        }
        /// <summary>
        /// Opens the SMS composer for the row's ClientPhone with an empty body, and does nothing
        /// when the device cannot send SMS. ClientPhone is set only by Phone in this class, so
        /// texting before a call uses whatever value the row already held.
        /// </summary>
        private void Info(object obj)
        {
            BuyList item = obj as BuyList;
            ISmsTask Msg = MessagingPlugin.SmsMessenger;
            if (Msg.CanSendSms)
            {
                Msg.SendSms(item.ClientPhone, "");
            }
        }

        /// <summary>
        /// Ignores the returned data and reloads page 0 with the unchanged criteria; the tip is
        /// hidden first and set again by the load.
        /// </summary>
        public override async void ReverseInit(object returnedData)
        {
            TipVisible = false;
            await LoadSearchList(0, true);
        }

        private DetailInput _input;

        /// <summary>
        /// Holds the last DetailInput built by GoSecondDetail; it is replaced on each tap and not
        /// read elsewhere in this class.
        /// </summary>
        public DetailInput input
        {
            get { return _input; }
            set
            {
                if (Equals(_input, value))
                    return;
                _input = value;
                RaisePropertyChanged();
            }
        }
    }
}
