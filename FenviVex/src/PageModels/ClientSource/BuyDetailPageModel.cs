/*
 * Backs a customer demand detail screen for buying or renting. Init stores a DetailInput and calls
 * LoadDetail, which checks whether a follow-up is owed and fetches the customer detail and
 * follow-up list off the UI thread; GetDeatilDataFunc then copies the detail into DetailInfo and
 * sets the flags the view binds to. Commands load contacts, place calls and SMS, and push edit,
 * follow-up, viewing, matching and history pages, most of them passing the shared DetailInfo. The
 * _isFirst flag starts true and is cleared before navigation and in ReverseInit; LoadDetail reads
 * it to decide whether to hide the page and whether to reuse a preloaded detail. Four handlers
 * push a forced follow-up page when a call returns returnState 5 with a customer ID.
 */
using FreshMvvm;
using FenviVex.Common;
using static FenviVex.Control.ClientSource.DetailListCell;
using FenviVex.Models.ClientSource;
using FenviVex.Models.ClientSource.AddClient;
using FenviVex.Models.HouseSourceModel.AddNewHouse;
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
    public class BuyDetailPageModel : BasePageModel
    {
        bool _canExecute;
        /// <summary>
        /// Every settable property here has the same setter shape: it returns early when the new
        /// value equals the stored one, so PropertyChanged is raised only on a real change.
        /// Assigning an equal value therefore never refreshes bindings.
        /// </summary>
        public bool CanExecute
        {
            get
            {
                return _canExecute;
            }
            set
            {
                if (_canExecute == value)
                {
                    return;
                }
                _canExecute = value;
                RaisePropertyChanged(() => CanExecute);
            }
        }
        Thickness _titleMargin;
        public Thickness TitleMargin
        {
            get
            {
                return _titleMargin;
            }
            set
            {
                if (EqualityComparer<Thickness>.Default.Equals(_titleMargin, value))
                {
                    return;
                }
                _titleMargin = value;
                RaisePropertyChanged(() => TitleMargin);
            }
        }
        /// <summary>
        /// Read-only and fixed: it returns the shared colour constant from UIFactory and never
        /// raises a change notification.
        /// </summary>
        public Color ClientColor
        {
            get
            {
                return UIFactory.COLOR_PRIMARY_FONTSIZE;
            }
        }
        private bool _contactVisible;
        public bool ContactVisible
        {
            get
            {
                return _contactVisible;
            }
            set
            {
                if (_contactVisible == value)
                {
                    return;
                }
                _contactVisible = value;
                RaisePropertyChanged(() => ContactVisible);
            }
        }
        private string _ownerName;
        public string OwnerName
        {
            get
            {
                return _ownerName;
            }
            set
            {
                if (string.Equals(_ownerName, value, StringComparison.Ordinal))
                {
                    return;
                }
                _ownerName = value;
                RaisePropertyChanged(() => OwnerName);
            }
        }
        private string _ownerPhone;
        public string OwnerPhone
        {
            get
            {
                return _ownerPhone;
            }
            set
            {
                if (string.Equals(_ownerPhone, value, StringComparison.Ordinal))
                {
                    return;
                }
                _ownerPhone = value;
                RaisePropertyChanged(() => OwnerPhone);
            }
        }
        private string _realtionName;
        public string RealtionName
        {
            get
            {
                return _realtionName;
            }
            set
            {
                if (string.Equals(_realtionName, value, StringComparison.Ordinal))
                {
                    return;
                }
                _realtionName = value;
                RaisePropertyChanged(() => RealtionName);
            }
        }
        private bool _pageVisible;
        public bool PageVisible
        {
            get
            {
                return _pageVisible;
            }
            set
            {
                if (_pageVisible == value)
                {
                    return;
                }
                _pageVisible = value;
                RaisePropertyChanged(() => PageVisible);
            }
        }
        /// <summary>
        /// True only until the first navigation away or the first ReverseInit. While it is true,
        /// LoadDetail hides the page during loading and may use the detail carried in the
        /// DetailInput instead of asking the service.
        /// </summary>
        private bool _isFirst;
        private int _buyHeight;
        /// <summary>
        /// Height of the contacts area, computed in CallPhone as 60 per contact and capped at 180.
        /// </summary>
        public int BuyHeight
        {
            get
            {
                return _buyHeight;
            }
            set
            {
                if (_buyHeight == value)
                {
                    return;
                }
                _buyHeight = value;
                RaisePropertyChanged(() => BuyHeight);
            }
        }
        /// <summary>
        /// Refilled by CallPhone on each request. Each entry gets its own PhoneCommand that calls
        /// OtherPhoneCall with that entry as the parameter.
        /// </summary>
        private ObservableCollection<ClientContacts> _contactsList;
        public ObservableCollection<ClientContacts> ContactsList
        {
            get
            {
                return _contactsList;
            }
            set
            {
                if (Equals(_contactsList, value))
                {
                    return;
                }
                _contactsList = value;
                RaisePropertyChanged(() => ContactsList);
            }
        }
        private Command _goEditCommand;
        public Command GoEditCommand
        {
            get
            {
                return _goEditCommand;
            }
            set
            {
                if (Equals(_goEditCommand, value))
                {
                    return;
                }
                _goEditCommand = value;
                RaisePropertyChanged(() => GoEditCommand);
            }
        }
        private BuyDetailInfo _detailInfo;
        public BuyDetailInfo DetailInfo
        {
            get
            {
                return _detailInfo;
            }
            set
            {
                if (Equals(_detailInfo, value))
                {
                    return;
                }
                _detailInfo = value;
                RaisePropertyChanged(() => DetailInfo);
            }
        }
        private string _clientDemand;
        public string ClientDemand
        {
            get
            {
                return _clientDemand;
            }
            set
            {
                if (string.Equals(_clientDemand, value))
                {
                    return;
                }
                _clientDemand = value;
                RaisePropertyChanged(() => ClientDemand);
            }
        }
        private bool _noteVisible;
        public bool NoteVisible
        {
            get
            {
                return _noteVisible;
            }
            set
            {
                if (_noteVisible == value)
                {
                    return;
                }
                _noteVisible = value;
                RaisePropertyChanged(() => NoteVisible);
            }
        }
        private string _clientRecord;
        public string ClientRecord
        {
            get
            {
                return _clientRecord;
            }
            set
            {
                if (string.Equals(_clientRecord, value))
                {
                    return;
                }
                _clientRecord = value;
                RaisePropertyChanged(() => ClientRecord);
            }
        }
        private bool _recordVisible;
        public bool RecordVisible
        {
            get
            {
                return _recordVisible;
            }
            set
            {
                if (_recordVisible == value)
                {
                    return;
                }
                _recordVisible = value;
                RaisePropertyChanged(() => RecordVisible);
            }
        }
        private Command _ownerMessageCommand;
        public Command OwnerMessageCommand
        {
            get
            {
                return _ownerMessageCommand;
            }
            set
            {
                if (Equals(_ownerMessageCommand, value))
                {
                    return;
                }
                _ownerMessageCommand = value;
                RaisePropertyChanged(() => OwnerMessageCommand);
            }
        }
        private Command _ownerPhoneCommand;
        public Command OwnerPhoneCommand
        {
            get
            {
                return _ownerPhoneCommand;
            }
            set
            {
                if (Equals(_ownerPhoneCommand, value))
                {
                    return;
                }
                _ownerPhoneCommand = value;
                RaisePropertyChanged(() => OwnerPhoneCommand);
            }
        }
        private Command _tapLookCommand;
        public Command TapLookCommand
        {
            get
            {
                return _tapLookCommand;
            }
            set
            {
                if (Equals(_tapLookCommand, value))
                {
                    return;
                }
                _tapLookCommand = value;
                RaisePropertyChanged(() => TapLookCommand);
            }
        }
        private Command _lookHistoryCommand;
        public Command LookHistoryCommand
        {
            get
            {
                return _lookHistoryCommand;
            }
            set
            {
                if (Equals(_lookHistoryCommand, value))
                {
                    return;
                }
                _lookHistoryCommand = value;
                RaisePropertyChanged(() => LookHistoryCommand);
            }
        }
        private Command _goFollowUpComm;
        public Command GoFollowUpComm
        {
            get
            {
                return _goFollowUpComm;
            }
            set
            {
                if (Equals(_goFollowUpComm, value))
                {
                    return;
                }
                _goFollowUpComm = value;
                RaisePropertyChanged(() => GoFollowUpComm);
            }
        }
        private Command _phoneCommand;
        public Command PhoneCommand
        {
            get
            {
                return _phoneCommand;
            }
            set
            {
                if (Equals(_phoneCommand, value))
                {
                    return;
                }
                _phoneCommand = value;
                RaisePropertyChanged(() => PhoneCommand);
            }
        }
        private Command _infoCommand;
        public Command InfoCommand
        {
            get
            {
                return _infoCommand;
            }
            set
            {
                if (Equals(_infoCommand, value))
                {
                    return;
                }
                _infoCommand = value;
                RaisePropertyChanged(() => InfoCommand);
            }
        }
        /// <summary>
        /// Follow-up rows built by LoadDetail from the service list, cleared and refilled on each
        /// successful load.
        /// </summary>
        private ObservableCollection<ShowFollowUpModel> _ListData;
        public ObservableCollection<ShowFollowUpModel> ListData
        {
            get
            {
                return _ListData;
            }
            set
            {
                if (Equals(_ListData, value))
                {
                    return;
                }
                _ListData = value;
                RaisePropertyChanged(() => ListData);
            }
        }

        /// <summary>
        /// Injected through the constructor; every network request in this page model goes through
        /// it.
        /// </summary>
        IClientSourceServices _clientService;

        private bool _shopVisible;
        public bool ShopVisible
        {
            get
            {
                return _shopVisible;
            }
            set
            {
                if (_shopVisible == value)
                {
                    return;
                }
                _shopVisible = value;
                RaisePropertyChanged(() => ShopVisible);
            }
        }
        private bool _houseVisible;
        public bool HouseVisible
        {
            get
            {
                return _houseVisible;
            }
            set
            {
                if (_houseVisible == value)
                {
                    return;
                }
                _houseVisible = value;
                RaisePropertyChanged(() => HouseVisible);
            }
        }
        private bool _officeVisible;
        public bool OfficeVisible
        {
            get
            {
                return _officeVisible;
            }
            set
            {
                if (_officeVisible == value)
                {
                    return;
                }
                _officeVisible = value;
                RaisePropertyChanged(() => OfficeVisible);
            }
        }
        private Command _matchGestureCommand;
        public Command MatchGestureCommand
        {
            get
            {
                return _matchGestureCommand;
            }
            set
            {
                if (Equals(_matchGestureCommand, value))
                {
                    return;
                }
                _matchGestureCommand = value;
                RaisePropertyChanged(() => MatchGestureCommand);
            }
        }
        private Command _matchNewHouseCommand;
        public Command MatchNewHouseCommand
        {
            get
            {
                return _matchNewHouseCommand;
            }
            set
            {
                if (Equals(_matchNewHouseCommand, value))
                {
                    return;
                }
                _matchNewHouseCommand = value;
                RaisePropertyChanged(() => MatchNewHouseCommand);
            }
        }
        /// <summary>
        /// Set only in Init, then partly updated by ReverseInit. Handlers that read TradeType or
        /// RealtyType from it depend on Init having assigned a DetailInput.
        /// </summary>
        private DetailInput _input;

        private bool _isEdit;
        public bool IsEdit
        {
            get
            {
                return _isEdit;
            }
            set
            {
                if (_isEdit == value)
                {
                    return;
                }
                _isEdit = value;
                RaisePropertyChanged(() => IsEdit);
            }
        }
        /// <summary>
        /// Permission flag from the detail response; GoAddFolllowUpFunc opens the follow-up page
        /// only when it is true.
        /// </summary>
        private bool _addFollowUp;
        public bool AddFollowUp
        {
            get
            {
                return _addFollowUp;
            }
            set
            {
                if (_addFollowUp == value)
                {
                    return;
                }
                _addFollowUp = value;
                RaisePropertyChanged(() => AddFollowUp);
            }
        }
        /// <summary>
        /// Permission flag from the detail response; GoTapLookHistiry opens the history page only
        /// when this and RecordVisible are both true.
        /// </summary>
        private bool _readCustomerEncounter;
        public bool ReadCustomerEncounter
        {
            get
            {
                return _readCustomerEncounter;
            }
            set
            {
                if (_readCustomerEncounter == value)
                {
                    return;
                }
                _readCustomerEncounter = value;
                RaisePropertyChanged(() => ReadCustomerEncounter);
            }
        }
        /// <summary>
        /// CanExecute starts true so that the first CheckNeedFollowUp call runs. DetailInfo and
        /// both collections are created here so bindings and commands have objects before any load
        /// finishes; _input stays unset until Init.
        /// </summary>
        public BuyDetailPageModel(IClientSourceServices service)
        {
            CanExecute = true;
            _isFirst = true;
            ContactVisible = false;
            ShopVisible = false;
            OfficeVisible = false;
            HouseVisible = false;
            _clientService = service;
            DetailInfo = new BuyDetailInfo();
            ContactsList = new ObservableCollection<ClientContacts>();
            LookHistoryCommand = new Command(GoTapLookHistiry);
            TapLookCommand = new Command(GoTapLookPage);
            ListData = new ObservableCollection<ShowFollowUpModel>();
            GoFollowUpComm = new Command(GoAddFolllowUpFunc);
            GoEditCommand = new Command(GoEditCommandFunc);
            PhoneCommand = new Command(CallPhone);
            MatchGestureCommand = new Command(MatchSecondHouse);
            MatchNewHouseCommand = new Command(MatchNewHouse);
            OwnerMessageCommand = new Command(OwnerMessage);
            OwnerPhoneCommand = new Command(OwnerPhoneCall);
        }
        /// <summary>
        /// Loads the customer's contacts on demand and shows them in the contacts area. A failed
        /// network check ends the method before any request or analytics event.
        /// </summary>
        private async void CallPhone(object obj)
        {
            bool info = await CheckNetWork(true);
            if (!info)
            {
                return;
            }
            // Records an analytics event keyed by the customer code before the request is made.
            var dictionary = new Dictionary<string, string>();
            dictionary.Add("客源编号", DetailInfo.customercode);
            UmengAnalytics.TrackEvent("客源详情-去联系", dictionary);
            ReturnResult contact = new ReturnResult();
            // The list is cleared before the request, so earlier contacts disappear even if the
            // request then fails.
            ContactsList.Clear();
            // The loading overlay is disposed as soon as the await completes, before the result is
            // inspected.
            using (ExtMethods.ShowLoading("加载中"))
            {
                contact = await _clientService.GetClientContact(DetailInfo.CustomerID.Value);
            }
            // A null result ends the method silently, with no message.
            if (contact != null)
            {
                // returnState 5 is handled apart from the success path. Without data it only shows
                // the error message; with data, the data is a customer ID that needs a follow-up
                // first.
                if (contact.returnState == 5)
                {
                    if (contact.returnData == null)
                    {
                        await ShowToactIndicator(contact.errorMsg);
                    }
                    else
                    {
                        await CoreMethods.DisplayAlert("", "存在查看业主后未写跟进的操作，请先填写客源跟进", "确定");
                        // int.Parse throws if returnData's text is not an integer. The forced page
                        // is built from _input's trade and realty type, not from DetailInfo.
                        BuyDetailInfo buyInfo = new BuyDetailInfo()
                        {
                            CustomerID = int.Parse(contact.returnData.ToString()),
                            TradeType = _input.TradeType,
                            strRealtyType = _input.RealtyType.ToString(),
                            IsForce = true
                        };

                        await CoreMethods.PushPageModel<AddFollowUpPageModel>(buyInfo, false, Animate);
                    }
                }
                else
                {
                    // Success needs all three conditions: IsOK, an empty ErrorMessage and non-null
                    // returnData.
                    if (contact.IsOK && string.IsNullOrEmpty(contact.ErrorMessage) && contact.returnData != null)
                    {
                        // returnData is turned back into JSON text through ToString and then
                        // deserialized, so it must be a JSON string or an object whose ToString
                        // yields JSON.
                        ReturnContactData contactInfo = JsonConvert.DeserializeObject<ReturnContactData>(contact.returnData.ToString());
                        // The contacts area is shown even when contactor is null; in that case the
                        // list stays empty and BuyHeight keeps its previous value.
                        ContactVisible = true;
                        if (contactInfo.contactor != null)
                        {
                            foreach (ContactorItem item in contactInfo.contactor)
                            {
                                ClientContacts cd = new ClientContacts()
                                {
                                    contactorName = item.contactorName,
                                    contactorPhone = item.contactorPhone,
                                    realtionName = item.relationName,
                                    contactorID = item.contactorID.Value
                                };
                                cd.PhoneCommand = new Command(OtherPhoneCall);
                                ContactsList.Add(cd);
                            }
                            // Each row takes 60 units and at most three rows are shown at full
                            // height. For example, 2 contacts give 120, while 5 contacts give 180.
                            if (ContactsList.Count > 3)
                            {
                                BuyHeight = 180;
                            }
                            else
                            {
                                BuyHeight = ContactsList.Count * 60;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Opens the SMS composer for OwnerPhone with an empty body, but only when the device
        /// reports it can send SMS. Otherwise nothing happens.
        /// </summary>
        private void OwnerMessage()
        {
            var smsMessager = CrossMessaging.Current.SmsMessenger;
            if (smsMessager.CanSendSms)
            {
                smsMessager.SendSms(OwnerPhone, "");
            }
        }
        /// <summary>
        /// Dials OwnerPhone when it has a value. When it is null or empty, an alert is shown and no
        /// call is attempted.
        /// </summary>
        private async void OwnerPhoneCall()
        {
            if (!string.IsNullOrEmpty(OwnerPhone))
            {
                CallingFunc("", OwnerPhone);
            }
            else
            {
                await CoreMethods.DisplayAlert("", "您尚未获取电话编码,请先到sis后台获取编码", "好的");
            }

        }
        /// <summary>
        /// Command target for each contact row; obj is expected to be the ClientContacts that owns
        /// the command. The hideCustomerContactPhone permission decides whether the stored number
        /// is dialled or a number is fetched from the service.
        /// </summary>
        private async void OtherPhoneCall(object obj)
        {
            bool info = await CheckNetWork(true);
            if (!info)
            {
                return;
            }
            ClientContacts item = obj as ClientContacts;
            // When the permission is null, for example before the detail has loaded, the tap does
            // nothing.
            if (DetailInfo.hideCustomerContactPhone.HasValue)
            {
                if (DetailInfo.hideCustomerContactPhone.Value)
                {
                    ReturnResult result = new ReturnResult();
                    using (ExtMethods.ShowLoading("加载中"))
                    {
                        // The number is requested by realty type, contact ID and customer code,
                        // with the third argument passed as null.
                        result = await _clientService.GetHouseContanctNum(_input.RealtyType, item.contactorID, null, DetailInfo.customercode);
                    }
                    // Only returnState 0 with data dials; returnData's text is used as the number
                    // to call.
                    if (result.returnData != null && result.returnState == 0)
                    {

                        CallingFunc("", result.returnData.ToString());

                    }
                    else if (result.returnState == 5)
                    {
                        // Same returnState 5 handling as in CallPhone: without data only the error
                        // is shown, and with data a forced follow-up page opens for the parsed
                        // customer ID.
                        if (result.returnData == null)
                        {
                            await ShowToactIndicator(result.errorMsg);
                        }
                        else
                        {
                            await CoreMethods.DisplayAlert("", "存在查看业主后未写跟进的操作，请先填写客源跟进", "确定");
                            BuyDetailInfo buyInfo = new BuyDetailInfo()
                            {
                                CustomerID = int.Parse(result.returnData.ToString()),
                                TradeType = _input.TradeType,
                                strRealtyType = _input.RealtyType.ToString(),
                                IsForce = true
                            };

                            await CoreMethods.PushPageModel<AddFollowUpPageModel>(buyInfo, false, Animate);
                        }
                    }
                    else
                    {
                        // Any other state or a missing number ends with the error message.
                        await ShowToactIndicator(result.errorMsg);
                    }
                }
                else
                {
                    // With hiding turned off, the number already loaded with the contact is
                    // dialled directly.
                    CallingFunc("", item.contactorPhone);
                }
            }
        }
        /// <summary>
        /// Stamps the trade type from _input onto DetailInfo before passing it to the edit page.
        /// Clearing _isFirst makes the reload in ReverseInit fetch fresh detail and keep the page
        /// visible.
        /// </summary>
        public void GoEditCommandFunc()
        {
            DetailInfo.TradeType = _input.TradeType;
            _isFirst = false;
            CoreMethods.PushPageModel<EditRentalDetailPageModel>(DetailInfo, false, Animate);
        }
        /// <summary>
        /// Entry point of the page model. Any exception thrown while checking the network or
        /// loading is caught and ends Init with nothing shown.
        /// </summary>
        public async override void Init(object initData)
        {
            base.Init(initData);
            try
            {
                bool checkNet = await CheckNetWork(true);
                if (checkNet)
                {
                    // When the network check fails, _input is never assigned and LoadDetail is not
                    // called.
                    _input = new DetailInput();
                    if (initData != null)
                    {
                        // initData is expected to be a DetailInput. Because of the `as` cast, any
                        // other type leaves _input null.
                        DetailInput inputdata = initData as DetailInput;
                        _input = inputdata;
                        await LoadDetail();
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Copies a detail response into DetailInfo and the page's flags. A null result or null
        /// returnData hides the busy indicator, shows a toast and returns before any other flag is
        /// set. A result that is not IsOK skips the copying but still runs the realty-type switch
        /// and the edit-icon update.
        /// </summary>
        private void GetDeatilDataFunc(RootRentalDatailMsgInforModel result)
        {
            // TradeType 1 selects the first prefix and any other value selects the second. The
            // price branch below tests for 0 instead, so values other than 0 and 1 get the second
            // prefix together with the sale price.
            string tradeStr = _input.TradeType == 1 ? "求购-" : "求租-";
            if (result == null || result.returnData == null)
            {
                HideBusyIndicator();
                ShowToactIndicator("服务器错误，请重试");
                return;
            }
            if (result.IsOK)
            {
                Models.ClientSource.ReturnData item = result.returnData;
                DetailInfo.customercode = item.customercode;
                DetailInfo.hideCustomerContactPhone = item.customerAccessPermission.hideCustomerContactPhone;
                // The title margin tracks the edit permission: 0 when editing is allowed and 40 on
                // the right when it is not. The right icon below is shown under the same
                // condition.
                IsEdit = item.customerAccessPermission.modifyCustomer;
                if (IsEdit)
                {
                    TitleMargin = new Thickness(0, 0, 0, 0);
                }
                else
                {
                    TitleMargin = new Thickness(0, 0, 40, 0);
                }
                AddFollowUp = item.customerAccessPermission.addFollowUp;
                ReadCustomerEncounter = item.customerAccessPermission.readCustomerEncounter;

                DetailInfo.commissionDate = string.IsNullOrEmpty(item.commissionDate) ? "--" : string.Format("{0}-{1}", item.commissionDate, item.commissionDate);
                DetailInfo.CustomerName = item.customerName;
                DetailInfo.strCustomerClass = string.IsNullOrEmpty(item.strCustomerClass) ? "无等级" : item.strCustomerClass;
                DetailInfo.CustomerID = item.customerID;
                DetailInfo.StrSourceType = item.strSourceType;
                DetailInfo.DistrictIDs = item.districtIDs;
                DetailInfo.DistrictNames = item.districtNames;
                DetailInfo.strRealtyType = _input.RealtyType.ToString();
                DetailInfo.ShopTradeName = item.ShopTradeName;
                DetailInfo.CommunityIDs = item.communityIDs;
                DetailInfo.AreaIDs = item.areaIDs;
                DetailInfo.AreaNames = item.areaNames;
                DetailInfo.strCustomerStatus = item.strCustomerStatus;
                // This assignment replaces the value set a few lines above, so the displayed date
                // is whatever UIFactory.SetDatetime returns for the raw commissionDate.
                DetailInfo.commissionDate = UIFactory.SetDatetime(item.commissionDate);
                DetailInfo.strPublicCustomerType = string.IsNullOrEmpty(item.strPublicCustomerType) ? "--" : item.strPublicCustomerType;
                DetailInfo.AddressStr = string.Format("{0}", item.areaNames);
                DetailInfo.ReqArea = string.Format("{0}㎡", item.reqArea);
                DetailInfo.ReqAreaStart = item.reqAreaStart;
                DetailInfo.ReqAreaEnd = item.reqAreaEnd;
                DetailInfo.CustomerPhone = item.customerPhone;
                DetailInfo.strFaceOrientation = string.IsNullOrEmpty(item.strFaceOrientation) ? "--" : item.strFaceOrientation;
                DetailInfo.RoomNums = item.roomNums;
                DetailInfo.LivingRoomNums = item.livingRoomNums;
                DetailInfo.UseType = item.useType;
                DetailInfo.ToiletNums = item.ToiletNums;
                // The layout text is rebuilt from empty on every load. Each part is added only
                // when its combined string is non-empty. When the range start equals the end, the
                // start value is used; otherwise the combined string is used. For example, equal
                // ranges of 3 rooms, 2 living rooms and 1 toilet give "3 室 2 厅 1 卫".
                DetailInfo.layout = "";
                DetailInfo.RoomNumStart = item.roomNumStart;
                DetailInfo.RoomNumEnd = item.roomNumEnd;
                DetailInfo.LivingRoomNumStart = item.livingRoomNumStart;
                DetailInfo.LivingRoomNumEnd = item.livingRoomNumEnd;
                DetailInfo.ToiletNumStart = item.ToiletNumStart;
                DetailInfo.ToiletNumEnd = item.ToiletNumEnd;
                if (!string.IsNullOrEmpty(DetailInfo.RoomNums))
                {
                    if (DetailInfo.RoomNumStart == DetailInfo.RoomNumEnd)
                    {
                        DetailInfo.layout = string.Format("{0} 室 ", DetailInfo.RoomNumStart);
                    }
                    else
                    {
                        DetailInfo.layout = string.Format("{0} 室 ", DetailInfo.RoomNums);
                    }
                }
                if (!string.IsNullOrEmpty(DetailInfo.LivingRoomNums))
                {
                    if (DetailInfo.LivingRoomNumStart == DetailInfo.LivingRoomNumEnd)
                    {
                        DetailInfo.layout += string.Format("{0} 厅 ", DetailInfo.LivingRoomNumStart);
                    }
                    else
                    {
                        DetailInfo.layout += string.Format("{0} 厅 ", DetailInfo.LivingRoomNums);
                    }
                }
                if (!string.IsNullOrEmpty(DetailInfo.ToiletNums))
                {
                    if (DetailInfo.ToiletNumStart == DetailInfo.ToiletNumEnd)
                    {

                        DetailInfo.layout += string.Format("{0} 卫", DetailInfo.ToiletNumStart);
                    }
                    else
                    {
                        DetailInfo.layout += string.Format("{0} 卫", DetailInfo.ToiletNums);
                    }
                }
                DetailInfo.strUseType = string.IsNullOrEmpty(item.strLiveStatus) ? "--" : item.strLiveStatus;
                DetailInfo.strPayType = string.IsNullOrEmpty(item.strPayType) ? "--" : item.strPayType;
                DetailInfo.strDecorationLevel = string.IsNullOrEmpty(item.strDecorationLevel) ? "--" : item.strDecorationLevel;
                // Trade type 0 fills SalePrice from the rent price with a monthly suffix and
                // stores the rent range. Every other value uses the sale price and sale range. In
                // both cases an empty price shows "--".
                if (_input.TradeType == 0)
                {
                    DetailInfo.SalePrice = string.IsNullOrEmpty(item.rentPrice) ? "--" : string.Format("{0}元/月", item.rentPrice);
                    DetailInfo.RentPriceStart = item.rentPriceStart;
                    DetailInfo.RentPriceEnd = item.rentPriceEnd;
                }
                else
                {
                    DetailInfo.SalePrice = string.IsNullOrEmpty(item.salePrice) ? "--" : string.Format("{0} 万", item.salePrice);
                    DetailInfo.SalePriceStart = item.salePriceStart;
                    DetailInfo.SalePriceEnd = item.salePriceEnd;
                }
                DetailInfo.TradeType = _input.TradeType;
                DetailInfo.strRealtyType = _input.RealtyType.ToString();
                DetailInfo.Memo = item.memo;
                DetailInfo.strTradeType = item.strTradeType;
                // The notes section appears only when memo is non-empty. The encounter count
                // drives both the record text, which is "无" when empty and otherwise the count
                // plus a suffix, and whether the history row is tappable.
                NoteVisible = string.IsNullOrEmpty(item.memo) ? false : true;
                ClientRecord = string.IsNullOrEmpty(item.encounterTotal) ? "无" : item.encounterTotal + " 条 ";
                RecordVisible = string.IsNullOrEmpty(item.encounterTotal) ? false : true;
            }
            // Only the three realty codes handled here set the section flags and ClientDemand. Any
            // other code leaves both as they were.
            switch (_input.RealtyType)
            {
                case 1301:
                    ShopVisible = false;
                    OfficeVisible = false;
                    HouseVisible = true;
                    // UseType must have a value when the realty type is 1301, because .Value is
                    // read without a check. A value of 0 picks the first label and any other value
                    // picks the second.
                    if (_input.UseType.Value == 0)
                    {
                        ClientDemand = string.Format("{0}住宅", tradeStr);
                    }
                    else
                    {
                        ClientDemand = string.Format("{0}别墅", tradeStr);
                    }
                    break;
                case 1302:
                    ShopVisible = true;
                    OfficeVisible = false;
                    HouseVisible = false;
                    ClientDemand = string.Format("{0}商铺", tradeStr);
                    break;
                case 1303:
                    ShopVisible = false;
                    OfficeVisible = true;
                    HouseVisible = false;
                    ClientDemand = string.Format("{0}写字楼", tradeStr);
                    break;
            }
            if (IsEdit)
            {
                RightIconVisible = true;
            }
            else
            {
                RightIconVisible = false;
            }
        }
        /// <summary>
        /// Opens the encounter history page only when records exist and ReadCustomerEncounter
        /// allows it. With no records the tap is ignored; with records but no permission a toast is
        /// shown.
        /// </summary>
        private void GoTapLookHistiry(object obj)
        {
            if (RecordVisible)
            {
                if (ReadCustomerEncounter)
                {
                    _isFirst = false;
                    PushPageModelUtil.GetInstance().TapLookHistoryPageModel(this, DetailInfo.CustomerID, 1);
                }
                else
                {
                    ShowToactIndicator("很抱歉，您暂无权限访问~");
                }
            }
        }
        /// <summary>
        /// Loads everything the page shows. The follow-up check, detail and follow-up list are
        /// fetched inside Task.Run, and the results are applied on the awaiting context only when
        /// the check returns returnState 0.
        /// </summary>
        async Task LoadDetail()
        {
            // On the first load the page stays hidden until the data has been applied. Later loads
            // keep the current content visible while refreshing.
            if (_isFirst)
            {
                PageVisible = false;
            }
            // The busy indicator is shown and later hidden through the main thread, because the
            // loading itself runs inside Task.Run.
            Device.BeginInvokeOnMainThread(() =>
            {
                ShowBusyIndicator("加载中");
            });
            RootRentalDatailMsgInforModel result = new RootRentalDatailMsgInforModel();
            FollowUpModelCSRoot followUpListData = new FollowUpModelCSRoot();
            ReturnResult checkResult = new ReturnResult();
            bool checkNet = false;
            checkNet = await CheckNetWork(true);
            // The continuation posts HideBusyIndicator to the main thread once the async work has
            // finished, so the indicator is hidden whether or not the network check passed.
            await Task.Run(async () =>
            {
                if (checkNet)
                {
                    checkResult = await _clientService.CheckIsNeedFollowup();
                    // A detail passed in through DetailInput is reused on the first load instead of
                    // fetched again. The check and the follow-up list are always fetched.
                    if (_input.HasDetail && _isFirst)
                    {
                        result = _input.CustomerDetail;
                    }
                    else
                    {
                        result = await _clientService.GetCustomerDetailFunc(_input.CustomerId, _input.RealtyType);
                    }
                    followUpListData = await _clientService.GetCustomerDetailFollowUpListDataFunc(_input.CustomerId, 0);
                }
            }).ContinueWith((second) =>
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    HideBusyIndicator();
                });
            });
            // The follow-up check decides what happens next. State 5 redirects to the follow-up
            // page and leaves the detail unapplied; state 0 applies the detail and list. With any
            // other state, nothing is applied, and on a first load the page stays hidden.
            if (checkResult != null && checkResult.returnData != null)
            {
                if (checkResult.returnState == 5)
                {
                    if (checkResult.returnState == 5)
                    {
                        if (checkResult.returnData == null)
                        {
                            await ShowToactIndicator(checkResult.errorMsg);
                        }
                        else
                        {
                            await CoreMethods.DisplayAlert("", "存在查看业主后未写跟进的操作，请先填写客源跟进", "确定");
                            BuyDetailInfo buyInfo = new BuyDetailInfo()
                            {
                                CustomerID = int.Parse(checkResult.returnData.ToString()),
                                TradeType = _input.TradeType,
                                strRealtyType = _input.RealtyType.ToString(),
                                IsForce = true
                            };

                            await CoreMethods.PushPageModel<AddFollowUpPageModel>(buyInfo, false, Animate);
                            // Clearing the flag makes the reload that follows the return from the
                            // follow-up page fetch fresh detail and leave the page visible.
                            _isFirst = false;
                        }
                    }
                }
                else if (checkResult.returnState == 0)
                {
                    // checkNet is tested again because result and followUpListData keep their
                    // empty defaults when the network check failed.
                    if (checkNet)
                    {
                        GetDeatilDataFunc(result);
                        ListData.Clear();
                        if (followUpListData != null && followUpListData.items != null)
                        {
                            // Rows are ordered descending by createDateTime, so the latest entry
                            // comes first.
                            var data = followUpListData.items.OrderByDescending(x => x.createDateTime);
                            if (data != null)
                            {
                                foreach (FollowUpModelCS item in data)
                                {
                                    ShowFollowUpModel model = new ShowFollowUpModel()
                                    {
                                        TimeStr = item.createDateTime
                                    };
                                    // Line breaks and slashes are removed from the content, so
                                    // "a\nb/c" becomes "abc".
                                    string contextStr = item.content.Replace("\n", "").Replace("/", "");
                                    model.ContentTextStr = contextStr;
                                    ListData.Add(model);
                                }
                            }
                        }
                        // The page is made visible only here, after a successful check and data
                        // load.
                        PageVisible = true;
                    }
                }
            }
        }
        /// <summary>
        /// Opens the viewing-record page. DetailInfo.TradeType is set to 1 here and stays 1 until
        /// LoadDetail or GoEditCommandFunc assigns it again from _input.
        /// </summary>
        private void GoTapLookPage(object obj)
        {
            _isFirst = false;
            var dictionary = new Dictionary<string, string>();
            dictionary.Add("客源编号", DetailInfo.customercode);
            UmengAnalytics.TrackEvent("客源详情-录带看", dictionary);
            DetailInfo.TradeType = 1;
            CoreMethods.PushPageModel<TapLookPageModel>(DetailInfo, false, Animate);
        }
        /// <summary>
        /// Opens a voluntary follow-up page for the current customer when permitted, otherwise
        /// shows a toast. IsForce is set to false on DetailInfo, which separates this path from the
        /// forced pages built from returnState 5.
        /// </summary>
        private void GoAddFolllowUpFunc(object obj)
        {
            if (AddFollowUp)
            {
                _isFirst = false;
                var dictionary = new Dictionary<string, string>();
                dictionary.Add("客源编号", DetailInfo.customercode);
                UmengAnalytics.TrackEvent("客源详情-写跟进", dictionary);
                DetailInfo.IsForce = false;
                CoreMethods.PushPageModel<AddFollowUpPageModel>(DetailInfo, false, Animate);
            }
            else
            {
                ShowToactIndicator("很抱歉，您暂无权限访问~");
            }
        }
        /// <summary>
        /// Passes DetailInfo to the second-hand matching page. The analytics event carries no
        /// properties.
        /// </summary>
        private void MatchSecondHouse()
        {
            _isFirst = false;
            UmengAnalytics.TrackEvent("客源详情-匹配二手房源", null);
            CoreMethods.PushPageModel<MatchSecondPageModel>(DetailInfo, false, Animate);
        }
        /// <summary>
        /// Passes DetailInfo to the new-house matching page. Clearing _isFirst means the reload
        /// after returning fetches fresh detail.
        /// </summary>
        private void MatchNewHouse()
        {
            _isFirst = false;
            UmengAnalytics.TrackEvent("客源详情-匹配新房源", null);
            CoreMethods.PushPageModel<MatchNewHousePageModel>(DetailInfo, false, Animate);
        }
        /// <summary>
        /// Re-checks for an owed follow-up and collapses the contacts list. CanExecute is set back
        /// to true once the check has finished, so only overlapping calls return at once.
        /// </summary>
        public async void CheckNeedFollowUp()
        {
            // A failed network check skips the request but still falls through to reset
            // CanExecute.
            if (CanExecute)
            {
                CanExecute = false;
                bool netWork = await CheckNetWork(true);
                if (netWork)
                {
                    ReturnResult checkResult = await _clientService.CheckIsNeedFollowup();
                    // The contacts area is collapsed whatever the check returns, so contact
                    // numbers are hidden again after each check.
                    ContactVisible = false;
                    if (checkResult.returnState == 5)
                    {
                        if (checkResult.returnData == null)
                        {
                            ShowToactIndicator(checkResult.errorMsg);
                        }
                        else
                        {
                            await CoreMethods.DisplayAlert("", "存在查看业主后未写跟进的操作，请先填写客源跟进", "确定");
                            CanExecute = true;
                            // Here the follow-up page is opened for the customer ID in returnData.
                            BuyDetailInfo buyInfo = new BuyDetailInfo()
                            {
                                CustomerID = int.Parse(checkResult.returnData.ToString()),
                                TradeType = _input.TradeType,
                                strRealtyType = _input.RealtyType.ToString(),
                                IsForce = true
                            };

                            await CoreMethods.PushPageModel<AddFollowUpPageModel>(buyInfo, false, Animate);
                        }
                    }
                }
                CanExecute = true;
            }
        }
        /// <summary>
        /// Runs when a pushed page returns. It clears _isFirst, so the following LoadDetail fetches
        /// fresh detail and keeps the page visible.
        /// </summary>
        public async override void ReverseInit(object returnedData)
        {
            _isFirst = false;
            // Only a ReturnData that carries a tradeType changes _input.TradeType. Other return
            // values, including null, reload with the current trade type.
            Models.ClientSource.ReturnData data = returnedData as Models.ClientSource.ReturnData;
            if (data != null && data.tradeType.HasValue)
            {
                _input.TradeType = data.tradeType.Value;
            }
            await LoadDetail();
        }
        /// <summary>
        /// Each time the page appears, the contacts area is collapsed, so numbers loaded by
        /// CallPhone are hidden again when the user returns.
        /// </summary>
        protected override void ViewIsAppearing(object sender, EventArgs e)
        {
            ContactVisible = false;
        }
    }
}
