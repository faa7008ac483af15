/*
 * View model for the detail page of one second-hand listing. Init stores the listing passed in,
 * ViewIsAppearing runs LoadData on the first appearance, and ReverseInit reloads after a pushed
 * page returns. LoadData asks the house service whether a follow-up is owed, fetches the images
 * and the detail record, builds the banner bag and hands the detail to GetDetail. GetDetail copies
 * server fields into Detail, picks labels by realty type and applies the permission flags through
 * CheckPermission. Those flags gate the commands, most of which log an analytics event, set
 * _isAddFollowUp and push another page model with Detail, DetailBase or a FollowUpDto.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using FenviVex.Models;
using FenviVex.Models.HouseSourceModel;
using FenviVex.Models.HouseSourceModel.AddNewHouse;
using FenviVex.Models.Comman;
using Newtonsoft.Json;
using FenviVex.Services;
using FenviVex.Services.MiniShop;
using FenviVex.PageModels.MortgageCalculation;
using FenviVex.Common;
using FenviVex.PageModels.HouseSource.EditHouseSource;
using FenviVex.PageModels.NewHouse;

namespace FenviVex.PageModels.HouseSource
{
    /// <summary>
    /// 二手房房源详情界面VM
    /// </summary>
    public class SecondHandDetailPageModel : BasePageModel
    {
        #region Fileds

        bool _canExecute;
        bool _pageVisible;
        string _houseLabel1;
        string _houseLabel2;
        string _houseLabel3;
        bool _houseVisible;
        bool _shopVisible;
        bool _officeVisible;
        bool _isHasBannerPhoto;
        Command _doWriterFollowUpComm;
        ConcurrentBag<Banner> _bannerList;
        SecondHandHouseDetail _detail;
        Field _item;

        IHouseSourceService _houseSourceService;
        /// <summary>
        /// Map URL copied from the detail's addressMapUrl in GetDetail; it stays null until a
        /// detail has loaded, and Map passes it on as it is.
        /// </summary>
        string _map;
        string _editText;
        DetailBase _detailBase;

        HouseSourceContacts _otherContactModel;
        ObservableCollection<HouseSourceContacts> _showContactsLisVDataList;
        int _height;
        bool _bannerVisible;

        int _total;
        Command _houseRankCommand;
        Command _mapCommand;
        Command _goLeadSeeHistotyGerComm;
        Command _lookCommand;
        Command _callTelPhoneImgVGerComm;
        Command _ownerPhoneImgVGerComm;
        Command _ownerMessageImgVGerComm;
        bool _seeContactPerssion;
        bool _addFollow;
        bool _readCustomerEncounter;
        bool _followUp;
        bool _addImage;
        bool _isEdit;
        bool _isEditAndDelete;
        Command _seeContactCommand;
        bool _contactVisible;
        Command _doPushLabGerCommand;

        SecondHandHouse _model;
        ReturnResult _clientMagResult;

        Command _addMiniShopCommand;
        CommunityInfoById _community;
        string _isoure;

        SecondMiniShopAdd _isadd;
        IMiniShopMeService _miniShopMeServerField;
        /// <summary>
        /// Mini shop entry id from the last detail response; null or 0 means the listing is not in
        /// the shop, which IsAddMinishop and MiniShop both test.
        /// </summary>
        int? _miniShopHouseId;

        /// <summary>
        /// Set by the constructor and Init, and cleared after the first ViewIsAppearing and by
        /// ReverseInit; ViewIsAppearing loads only while it is true, and LoadData sets PageVisible
        /// only while it is true.
        /// </summary>
        private bool _isFirst;
        /// <summary>
        /// Set true just before a phone call starts, and false before navigating to other pages, in
        /// LoadData's forced follow-up and in ReverseInit.
        /// </summary>
        private bool _isAddFollowUp;
        Command _taplookCommand;

        /// <summary>
        /// Shared FollowUpDto; some commands replace it with a fresh instance while goLook edits
        /// the existing one in place.
        /// </summary>
        FollowUpDto _dto;
        private string _currentText;

        UploadImageModel _imageTypes;
        /// <summary>
        /// Navigation input kept from Init; LoadData reads HasDetail and HouseDetail from it to
        /// skip the detail request when the caller already holds the record.
        /// </summary>
        HouseDetailInput _listParameter;
        IMeService _meService;
        SISBlobSettingsOutput _postInfoResult;

        #endregion

        #region PublicFileds

        public bool CanExecute
        {
            get => _canExecute;
            set
            {
                if (_canExecute == value)
                {
                    return;
                }
                _canExecute = value;
                RaisePropertyChanged(nameof(CanExecute));
            }
        }

        /// <summary>
        /// Also raises BannerLayoutVisible, because that property is computed as the negation of
        /// this one; false until the first load finishes.
        /// </summary>
        public bool PageVisible
        {
            get => _pageVisible;
            set
            {
                if (_pageVisible == value)
                {
                    return;
                }
                _pageVisible = value;
                RaisePropertyChanged(nameof(BannerLayoutVisible));
                RaisePropertyChanged(nameof(PageVisible));
            }
        }

        public string HouseLabel1
        {
            get => _houseLabel1;
            set
            {
                if (string.Equals(_houseLabel1, value, StringComparison.Ordinal))
                {
                    return;
                }
                _houseLabel1 = value;
                RaisePropertyChanged(nameof(HouseLabel1));
            }
        }

        public string HouseLabel2
        {
            get => _houseLabel2;
            set
            {
                if (string.Equals(_houseLabel2, value, StringComparison.Ordinal))
                {
                    return;
                }
                _houseLabel2 = value;
                RaisePropertyChanged(nameof(HouseLabel2));
            }
        }

        public string HouseLabel3
        {
            get => _houseLabel3;
            set
            {
                if (string.Equals(_houseLabel3, value, StringComparison.Ordinal))
                {
                    return;
                }
                _houseLabel3 = value;
                RaisePropertyChanged(nameof(HouseLabel3));
            }
        }

        public bool HouseVisible
        {
            get => _houseVisible;
            set
            {
                if (_houseVisible == value)
                {
                    return;
                }
                _houseVisible = value;
                RaisePropertyChanged(nameof(HouseVisible));
            }
        }

        public bool ShopVisible
        {
            get => _shopVisible;
            set
            {
                if (_shopVisible == value)
                {
                    return;
                }
                _shopVisible = value;
                RaisePropertyChanged(nameof(ShopVisible));
            }
        }

        public bool OfficeVisible
        {
            get => _officeVisible;
            set
            {
                if (_officeVisible == value)
                {
                    return;
                }
                _officeVisible = value;
                RaisePropertyChanged(nameof(OfficeVisible));
            }
        }

        public bool isHasBannerPhoto
        {
            get => _isHasBannerPhoto;
            set
            {
                if (_isHasBannerPhoto == value)
                {
                    return;
                }
                _isHasBannerPhoto = value;
                RaisePropertyChanged(nameof(isHasBannerPhoto));
            }
        }

        public Command DoWriterFollowUpComm
        {
            get { return _doWriterFollowUpComm; }
            set
            {
                if (Equals(_doWriterFollowUpComm, value))
                {
                    return;
                }
                _doWriterFollowUpComm = value;
                RaisePropertyChanged(nameof(DoWriterFollowUpComm));
            }
        }

        /// <summary>
        /// LoadData assigns a whole new bag on each load rather than changing this one, so the
        /// setter's notification is what refreshes bindings; DetailBase.ImageList and LargeImage
        /// receive the same instance.
        /// </summary>
        public ConcurrentBag<Banner> BannerList
        {
            get => _bannerList;
            set
            {
                if (Equals(_bannerList, value))
                {
                    return;
                }
                _bannerList = value;
                RaisePropertyChanged(nameof(BannerList));
            }
        }

        /// <summary>
        /// Created once in the constructor and then filled member by member by GetDetail, not
        /// replaced by a new object.
        /// </summary>
        public SecondHandHouseDetail Detail
        {
            get => _detail;
            set
            {
                if (Equals(_detail, value))
                {
                    return;
                }
                _detail = value;
                RaisePropertyChanged(nameof(Detail));
            }
        }

        /// <summary>
        /// Field block of the first returnData entry of the last detail; CheckPermission, the
        /// realty-type branches and LoadData's copy into DetailBase.field all read it.
        /// </summary>
        public Field item
        {
            get => _item;
            set
            {
                if (Equals(_item, value))
                {
                    return;
                }
                _item = value;
                RaisePropertyChanged(nameof(item));
            }
        }

        public string EditText
        {
            get => _editText;
            set
            {
                if (string.Equals(_editText, value, StringComparison.Ordinal))
                {
                    return;
                }
                _editText = value;
                RaisePropertyChanged(nameof(EditText));
            }
        }

        /// <summary>
        /// Created empty in LoadData, then cleared and refilled by SeeContact, which also derives
        /// Height from its count.
        /// </summary>
        public ObservableCollection<HouseSourceContacts> ShowContactsLisVDataList
        {
            get => _showContactsLisVDataList;
            set
            {
                if (Equals(_showContactsLisVDataList, value))
                {
                    return;
                }
                _showContactsLisVDataList = value;
                RaisePropertyChanged(nameof(ShowContactsLisVDataList));
            }
        }

        /// <summary>
        /// Height of the contact list as set by SeeContact: 60 per contact for up to three
        /// contacts, capped at 180.
        /// </summary>
        public int Height
        {
            get => _height;
            set
            {
                if (_height == value)
                {
                    return;
                }
                _height = value;
                RaisePropertyChanged(nameof(Height));
            }
        }

        /// <summary>
        /// Also raises UpImageVisible and TipVisible, since both are computed from this value.
        /// </summary>
        public bool BannerVisible
        {
            get => _bannerVisible;
            set
            {
                if (_bannerVisible == value)
                {
                    return;
                }
                _bannerVisible = value;
                RaisePropertyChanged(nameof(UpImageVisible));
                RaisePropertyChanged(nameof(TipVisible));
                RaisePropertyChanged(nameof(BannerVisible));
            }
        }
        /// <summary>
        /// UpImageVisible negates BannerVisible and TipVisible negates that again, so TipVisible
        /// always equals BannerVisible; with no images BannerVisible is false, UpImageVisible true
        /// and TipVisible false.
        /// </summary>
        public bool UpImageVisible => !BannerVisible;
        public bool TipVisible => !UpImageVisible;
        

        /// <summary>
        /// Banner count shown by the pager; LoadData never sets it below 1, so an empty gallery
        /// still reports 1.
        /// </summary>
        public int Total
        {
            get => _total;
            set
            {
                if (_total == value)
                {
                    return;
                }
                _total = value;
                RaisePropertyChanged(nameof(Total));
            }
        }

        public Command HouseRankCommand
        {
            get { return _houseRankCommand; }
            set
            {
                if (Equals(_houseRankCommand, value))
                {
                    return;
                }
                _houseRankCommand = value;
                RaisePropertyChanged(nameof(HouseRankCommand));
            }
        }

        public Command MapCommand
        {
            get { return _mapCommand; }
            set
            {
                if (Equals(_mapCommand, value))
                {
                    return;
                }
                _mapCommand = value;
                RaisePropertyChanged(nameof(MapCommand));
            }
        }

        public Command goLeadSeeHistotyGerComm
        {
            get { return _goLeadSeeHistotyGerComm; }
            set
            {
                if (Equals(_goLeadSeeHistotyGerComm, value))
                {
                    return;
                }
                _goLeadSeeHistotyGerComm = value;
                RaisePropertyChanged(nameof(goLeadSeeHistotyGerComm));
            }
        }

        public Command LookCommand
        {
            get { return _lookCommand; }
            set
            {
                if (Equals(_lookCommand, value))
                {
                    return;
                }
                _lookCommand = value;
                RaisePropertyChanged(nameof(LookCommand));
            }
        }

        public Command CallTelPhoneImgVGerComm
        {
            get { return _callTelPhoneImgVGerComm; }
            set
            {
                if (Equals(_callTelPhoneImgVGerComm, value))
                {
                    return;
                }
                _callTelPhoneImgVGerComm = value;
                RaisePropertyChanged(nameof(CallTelPhoneImgVGerComm));
            }
        }

        /// <summary>
        /// Bundle handed to the edit pages: LoadData sets its ImageList, HouseDetail_Second and
        /// field, and GetDetail sets its permission.
        /// </summary>
        public DetailBase DetailBase
        {
            get => _detailBase;
            set
            {
                if (Equals(_detailBase, value))
                {
                    return;
                }
                _detailBase = value;
                RaisePropertyChanged(nameof(DetailBase));
            }
        }

        //列表使用
        public HouseSourceContacts OtherContactModel
        {
            get => _otherContactModel;
            set
            {
                if (Equals(_otherContactModel, value))
                {
                    return;
                }
                _otherContactModel = value;
                RaisePropertyChanged(nameof(OtherContactModel));
            }
        }

        public Command OwnerPhoneImgVGerComm
        {
            get { return _ownerPhoneImgVGerComm; }
            set
            {
                if (Equals(_ownerPhoneImgVGerComm, value))
                {
                    return;
                }
                _ownerPhoneImgVGerComm = value;
                RaisePropertyChanged(nameof(OwnerPhoneImgVGerComm));
            }
        }

        public Command OwnerMessageImgVGerComm
        {
            get { return _ownerMessageImgVGerComm; }
            set
            {
                if (Equals(_ownerMessageImgVGerComm, value))
                {
                    return;
                }
                _ownerMessageImgVGerComm = value;
                RaisePropertyChanged(nameof(OwnerMessageImgVGerComm));
            }
        }

        /// <summary>
        /// Computed by CheckPermission from readContact, isSpecial and readSpecialRealtyContact;
        /// SeeContact refuses to load owners while it is false.
        /// </summary>
        public bool SeeContactPerssion
        {
            get => _seeContactPerssion;
            set
            {
                if (_seeContactPerssion == value)
                {
                    return;
                }
                _seeContactPerssion = value;
                RaisePropertyChanged(nameof(SeeContactPerssion));
            }
        }

        public bool AddFollow
        {
            get => _addFollow;
            set
            {
                if (_addFollow == value)
                {
                    return;
                }
                _addFollow = value;
                RaisePropertyChanged(nameof(AddFollow));
            }
        }

        /// <summary>
        /// 带看记录
        /// </summary>
        public bool ReadCustomerEncounter
        {
            get => _readCustomerEncounter;
            set
            {
                if (_readCustomerEncounter == value)
                {
                    return;
                }
                _readCustomerEncounter = value;
                RaisePropertyChanged(nameof(ReadCustomerEncounter));
            }
        }

        /// <summary>
        /// 跟进记录
        /// </summary>
        public bool FollowUp
        {
            get => _followUp;
            set
            {
                if (_followUp == value)
                {
                    return;
                }
                _followUp = value;
                RaisePropertyChanged(nameof(FollowUp));
            }
        }

        public bool AddImage
        {
            get => _addImage;
            set
            {
                if (_addImage == value)
                {
                    return;
                }
                _addImage = value;
                RaisePropertyChanged(nameof(AddImage));
            }
        }

        public bool IsEdit
        {
            get => _isEdit;
            set
            {
                if (_isEdit == value)
                {
                    return;
                }
                _isEdit = value;
                RaisePropertyChanged(nameof(IsEdit));
            }
        }

        public bool IsEditAndDelete
        {
            get => _isEditAndDelete;
            set
            {
                if (_isEditAndDelete == value)
                {
                    return;
                }
                _isEditAndDelete = value;
                RaisePropertyChanged(nameof(IsEditAndDelete));
            }
        }

        public Command SeeContactCommand
        {
            get { return _seeContactCommand; }
            set
            {
                if (Equals(_seeContactCommand, value))
                {
                    return;
                }
                _seeContactCommand = value;
                RaisePropertyChanged(nameof(SeeContactCommand));
            }
        }

        /// <summary>
        /// Shown by SeeContact after a successful load; hidden on every appearance and by
        /// CheckNeedFollowUp.
        /// </summary>
        public bool ContactVisible
        {
            get => _contactVisible;
            set
            {
                if (_contactVisible == value)
                {
                    return;
                }
                _contactVisible = value;
                RaisePropertyChanged(nameof(ContactVisible));
            }
        }

        public Command doPushLabGerCommand
        {
            get { return _doPushLabGerCommand; }
            set
            {
                if (Equals(_doPushLabGerCommand, value))
                {
                    return;
                }
                _doPushLabGerCommand = value;
                RaisePropertyChanged(nameof(doPushLabGerCommand));
            }
        }

        public SecondHandHouse model
        {
            get => _model;
            set
            {
                if (Equals(_model, value))
                {
                    return;
                }
                _model = value;
                RaisePropertyChanged(nameof(model));
            }
        }

        /// <summary>
        /// Last owner-contact response from SeeContact; it is private but still raises a change
        /// notification.
        /// </summary>
        private ReturnResult clientMagResult
        {
            get => _clientMagResult;
            set
            {
                if (Equals(_clientMagResult, value))
                {
                    return;
                }
                _clientMagResult = value;
                RaisePropertyChanged(nameof(clientMagResult));
            }
        }

        public Command AddMiniShopCommand
        {
            get { return _addMiniShopCommand; }
            set
            {
                if (Equals(_addMiniShopCommand, value))
                {
                    return;
                }
                _addMiniShopCommand = value;
                RaisePropertyChanged(nameof(AddMiniShopCommand));
            }
        }

        public CommunityInfoById community
        {
            get { return _community; }
            set
            {
                if (Equals(_community, value))
                {
                    return;
                }
                _community = value;
                RaisePropertyChanged(nameof(community));
            }
        }

        /// <summary>
        /// Mini shop icon file name: weidian.png at start, Addshop.png once the listing is in the
        /// shop (IsAddMinishop or a successful add), and weidian.png again when MiniShop removes
        /// it.
        /// </summary>
        public string isoure
        {
            get => _isoure;
            set
            {
                if (string.Equals(_isoure, value, StringComparison.Ordinal))
                {
                    return;
                }
                _isoure = value;
                RaisePropertyChanged(nameof(isoure));
            }
        }

        public SecondMiniShopAdd isadd
        {
            get => _isadd;
            set
            {
                if (Equals(_isadd, value))
                {
                    return;
                }
                _isadd = value;
                RaisePropertyChanged(nameof(isadd));
            }
        }

        /// <summary>
        /// Public property over _miniShopMeServerField, set from the constructor's
        /// IMiniShopMeService; MiniShop uses it for the community lookup and for deleting the
        /// entry.
        /// </summary>
        public IMiniShopMeService _miniShopMeServer
        {
            get => _miniShopMeServerField;
            set
            {
                if (Equals(_miniShopMeServerField, value))
                {
                    return;
                }
                _miniShopMeServerField = value;
                RaisePropertyChanged(nameof(_miniShopMeServer));
            }
        }

        public Command TaplookCommand
        {
            get { return _taplookCommand; }
            set
            {
                if (Equals(_taplookCommand, value))
                {
                    return;
                }
                _taplookCommand = value;
                RaisePropertyChanged(nameof(TaplookCommand));
            }
        }

        /// <summary>
        /// Read-only with no backing field; its changes are announced by the PageVisible setter.
        /// </summary>
        public bool BannerLayoutVisible
        {
            get => !PageVisible;
        }

        public FollowUpDto dto
        {
            get => _dto;
            set
            {
                if (Equals(_dto, value))
                {
                    return;
                }
                _dto = value;
                RaisePropertyChanged(nameof(dto));
            }
        }

        public string currentText
        {
            get => _currentText;
            set
            {
                if (string.Equals(_currentText, value, StringComparison.Ordinal))
                {
                    return;
                }
                _currentText = value;
                RaisePropertyChanged(nameof(currentText));
            }
        }

        /// <summary>
        /// Image type dictionary from GetImageDictionary; GoLargeImagePage copies its values and
        /// opens the browser only when it holds at least one entry.
        /// </summary>
        private UploadImageModel imageTypes
        {
            get => _imageTypes;
            set
            {
                if (Equals(_imageTypes, value))
                {
                    return;
                }
                _imageTypes = value;
                RaisePropertyChanged(nameof(imageTypes));
            }
        }

        #endregion

        #region constructor
        /// <summary>
        /// Sets up default state so that commands can read Detail, DetailBase and BannerList before
        /// any data arrives; the services are kept for LoadData, MiniShop and the contact calls.
        /// </summary>
        public SecondHandDetailPageModel(IHouseSourceService houseSourceService, IMiniShopMeService miniShopMeServer, IMeService meService)
        {
            _meService = meService;

            //默认编辑不可见
            IsEditAndDelete = false;
            CanExecute = true;
            _isAddFollowUp = true;
            // _isFirst has just been set, so PageVisible is always false here and
            // BannerLayoutVisible stays true until LoadData finishes the first time.
            _isFirst = true;
            if (_isFirst)
            {
                PageVisible = false;
            }

            ContactVisible = false;

            SeeContactCommand = new Command(SeeContact);

            // BannerVisible starts true, and LoadData turns it off when no images come back.
            BannerVisible = true;

            _houseSourceService = houseSourceService;
            _miniShopMeServer = miniShopMeServer;

            DetailBase = new DetailBase();
            Detail = new SecondHandHouseDetail();
            OtherContactModel = new HouseSourceContacts();
            BannerList = new ConcurrentBag<Banner>();
            isHasBannerPhoto = true;

            HouseRankCommand = new Command(HouseRank);
            MapCommand = new Command(Map);
            goLeadSeeHistotyGerComm = new Command(goLeadSeeHistotyGerCommFunc);
            LookCommand = new Command(goLook);
            DoWriterFollowUpComm = new Command(GoDoWriterFollowUpComm);
            CallTelPhoneImgVGerComm = new Command(CallTelPhoneImgVGerCommFunc);
            // doPushLabGerCommand runs UpLoadHouseImage.
            doPushLabGerCommand = new Command(UpLoadHouseImage);

            AddMiniShopCommand = new Command(MiniShop);
            TaplookCommand = new Command(ToTaplook);

            dto = new FollowUpDto();
            // Default mini shop icon; IsAddMinishop swaps it after the first load if the listing
            // is already in the shop.
            isoure = "weidian.png";

            // All three type layouts stay hidden until GetDetail picks one from realtyType.
            HouseVisible = false;
            ShopVisible = false;
            OfficeVisible = false;
        }

        #endregion

        /// <summary>
        /// Opens HouseTapLookPageModel prefilled from Detail, so it relies on GetDetail having run;
        /// any exception while building the request or pushing the page is swallowed and the tap
        /// then does nothing.
        /// </summary>
        void ToTaplook() //录带看
        {
            try
            {
                Dictionary<string, string> dict = new Dictionary<string, string>();
                dict.Add("房源编号", Detail.realtyID.ToString());
                UmengAnalytics.TrackEvent("房源详情-录带看", dict);

                HouseTapLookRequest request = new HouseTapLookRequest();
                request.SourceNum = Detail.ProjectNumber;
                request.RealtyID = Detail.realtyID;
                // Community, building and room names joined together, a line break, then the
                // listing number, two spaces and the business type; for example Park, B2, 301, N1
                // and Sale give "ParkB2301\nN1  Sale".
                request.RealtyInfo = Detail.communityName + Detail.buildingName + Detail.roomName + "\n" + Detail.ProjectNumber
                                     + "  " + Detail.StrBusinessType;
                // TradeType is fixed at 1, the same value that LoadData and MiniShop send when
                // they request the detail.
                request.TradeType = 1;
                request.SubBizType = Detail.realtyType;
                request.CustomerInfo = Detail.ProjectType;
                CoreMethods.PushPageModel<HouseSource.HouseTapLookPageModel>(request);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Bound to each contact row built by SeeContact and expects that row's HouseSourceContacts
        /// as its parameter. If HideRealtyContactPhone is true it asks the service for a number to
        /// dial instead of using the stored one; if false it dials contactorPhone directly; if null
        /// nothing happens.
        /// </summary>
        private async void
            OtherPhoneImgVGerCommFunc(object obj)
        {
            //去联系弹窗-打电话
            UmengAnalytics.TrackEvent("房源-去联系弹窗电话");
            HouseSourceContacts contact = obj as HouseSourceContacts;
            if (Detail.HideRealtyContactPhone != null)
            {
                if ((bool)Detail.HideRealtyContactPhone)
                {
                    //获取待看跟进信息
                    ReturnResult result;
                    using (ExtMethods.ShowLoading($"加载中"))
                    {
                        // The request carries the contact id and the listing's realty type, number
                        // and address; the loading overlay closes when the using block ends,
                        // before the result is examined.
                        var contract = await _houseSourceService.GwtHouseContanctNum(contact.contactorID, (int)Detail.realtyType, Detail.ProjectNumber,
                            Detail.ProjectAddress);
                        result = contract;
                    }

                    if (result != null)
                    {
                        // Dials only on returnState 0 with data; any other state shows errorMsg,
                        // and a null result shows nothing.
                        if (result.returnData != null && result.returnState == 0)
                        {
                            //记录游离呼叫方id,判断是否添加跟进
                            _isAddFollowUp = true;
                            CallingFunc("", result.returnData.ToString());
                        }
                        else
                        {
                            ShowToactIndicator(result.errorMsg);
                        }
                    }
                }
                else
                {
                    CallingFunc("", contact.contactorPhone);
                }
            }
        }
        /// <summary>
        /// 打经纪人电话
        /// </summary>
        private async void CallTelPhoneImgVGerCommFunc()
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();
            dict.Add("房源编号", Detail.realtyID.ToString());
            UmengAnalytics.TrackEvent("房源详情-经纪人电话图标", dict);
            if (!String.IsNullOrEmpty(Detail.PeopleTelPhoneStr))
            {
                //记录游离呼叫方id,判断是否添加跟进
                _isAddFollowUp = true;
                CallingFunc("", Detail.PeopleTelPhoneStr);
            }
            else
            {
                await CoreMethods.DisplayAlert("", "暂无联系电话", "确定");
            }
        }

        /// <summary>
        /// Toggles the edit/delete menu; the analytics event is sent only when the menu opens, not
        /// when it closes.
        /// </summary>
        public void GoSecondEdit()
        {
            IsEditAndDelete = !IsEditAndDelete;
            if (IsEditAndDelete)
            {
                Dictionary<string, string> dict = new Dictionary<string, string>();
                dict.Add("房源编号", Detail.realtyID.ToString());
                UmengAnalytics.TrackEvent("房源详情-二手房-右上角编辑图标", dict);
            }
        }

        /// <summary>
        /// Requires IsEdit from CheckPermission; passes DetailBase, which LoadData and GetDetail
        /// fill with Detail, item and permission, to the edit page.
        /// </summary>
        public void EditHouseInfo()
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();
            dict.Add("房源编号", Detail.realtyID.ToString());
            UmengAnalytics.TrackEvent("房源详情-二手房-右上角编辑房源", dict);
            if (IsEdit == true)
            {
                //记录是否添加跟进
                _isAddFollowUp = false;

                CoreMethods.PushPageModel<EditSecondHouseSourMsgPageModel>(DetailBase, false, Animate);
            }
            else
            {
                ShowToactIndicator("您无房源编辑权限!");
            }
        }

        /// <summary>
        /// 上传图片
        /// </summary>
        public void EditHouseImg()
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();
            dict.Add("房源编号", Detail.realtyID.ToString());
            UmengAnalytics.TrackEvent("房源详情-二手房-右上角上传实勘", dict);
            if (AddImage == true)
            {
                //记录是否添加跟进
                _isAddFollowUp = false;
                CoreMethods.PushPageModel<EditHouseImgPageModel>(DetailBase, false, Animate);
            }
            else
            {
                ShowToactIndicator("您无上传实勘权限!");
            }
        }

        /// <summary>
        ///写跟进
        /// </summary>
        /// <param name="obj"></param>
        private void GoDoWriterFollowUpComm(object obj)
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();
            dict.Add("房源编号", Detail.realtyID.ToString());
            UmengAnalytics.TrackEvent("房源详情-写跟进", dict);
            if (AddFollow == true)
            {
                //记录是否添加跟进
                _isAddFollowUp = false;

                dto = new FollowUpDto();
                dto.tradeType = model.tradeType;
                dto.businessType = (int)Detail.realtyType;
                dto.auditSourceID = model.RealtyID;
                dto.IsForce = false;
                CoreMethods.PushPageModel<WriteFollowUpPageModel>(dto, false, Animate);
            }
            else
            {
                ShowToactIndicator("无写跟进权限");
            }
        }

        /// <summary>
        /// 带看记录
        /// </summary>
        private void goLeadSeeHistotyGerCommFunc()
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();
            dict.Add("房源编号", Detail.realtyID.ToString());
            UmengAnalytics.TrackEvent("房源详情-带看记录", dict);
            if (ReadCustomerEncounter == true)
            {
                //记录是否添加跟进
                _isAddFollowUp = false;

                dto = new FollowUpDto();
                dto.RealtyID = model.RealtyID;
                dto.i = 2;
                dto.readCustomerEncounter = ReadCustomerEncounter;
                CoreMethods.PushPageModel<RecordInformationPageModel>(dto, false, Animate);
            }
            else
            {
                ShowToactIndicator("无查看带看记录权限");
            }
        }

        /// <summary>
        /// Has no permission check and reuses the shared dto instead of creating one, so any
        /// members not set here keep the values left by earlier actions such as a written
        /// follow-up.
        /// </summary>
        private void goLook()
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();
            dict.Add("房源编号", Detail.realtyID.ToString());
            UmengAnalytics.TrackEvent("房源详情-跟进记录", dict);
            //记录是否添加跟进
            _isAddFollowUp = false;
            dto.RealtyID = model.RealtyID;
            dto.i = 1;
            dto.readCustomerEncounter = ReadCustomerEncounter;
            CoreMethods.PushPageModel<RecordInformationPageModel>(dto, false, Animate);
        }

        /// <summary>
        /// 跳转地图界面
        /// </summary>
        /// <param name="obj"></param>
        private void Map(object obj)
        {
            //记录是否添加跟进
            _isAddFollowUp = false;
            CoreMethods.PushPageModel<MapViewPageModel>(_map, false, Animate);
        }

        /// <summary>
        /// 房贷计算界面
        /// </summary>
        /// <param name="obj"></param>
        private void HouseRank(object obj)
        {
            //记录是否添加跟进
            _isAddFollowUp = false;
            UmengAnalytics.TrackEvent("工作台-房贷计算");
            CoreMethods.PushPageModel<TheSwitchPageModel>(Animate);
        }

        /// <summary>
        /// 大图界面
        /// </summary>
        private void GoLargeImagePage(object obj)
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();
            dict.Add("房源编号", Detail.realtyID.ToString());
            UmengAnalytics.TrackEvent("房源详情-查看大图", dict);
            //记录是否添加跟进
            _isAddFollowUp = false;
            LargeImage largeImage = new LargeImage();
            largeImage.BannerList = _bannerList;
            largeImage.IsNew = false;
            largeImage.currentText = currentText;
            largeImage.imageType = new List<string>();

            if (imageTypes != null && imageTypes.imageType != null && imageTypes.imageType.Count > 0)
            {
                for (int i = 0; i < imageTypes.imageType.Count; i++)
                {
                    largeImage.imageType.Add(imageTypes.imageType[i].value);
                }

                CoreMethods.PushPageModel<PhonoBrowserPageModel>(largeImage, false, Animate);
            }

        }

        /// <summary>
        /// 房源实勘
        /// </summary>
        private void UpLoadHouseImage()
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();
            dict.Add("房源编号", Detail.realtyID.ToString());
            UmengAnalytics.TrackEvent("房源详情-上传实勘", dict);
            if (AddImage == true)
            {
                //记录是否添加跟进
                _isAddFollowUp = false;
                AddImageInput model = new AddImageInput();
                model.HouseID = (int)Detail.realtyID;
                CoreMethods.PushPageModel<UploadImagePageModel>(model, false, Animate);
            }
            else
            {
                ShowToactIndicator("无上传房源实勘权限");
            }
        }

        /// <summary>
        /// Expects a HouseDetailInput. Its SimpleDetail becomes model, whose RealtyID keys every
        /// later request, and _isFirst is set again so the next appearance loads. A null initData
        /// leaves everything unchanged.
        /// </summary>
        public override async void Init(object initData)
        {
            if (initData != null)
            {
                _listParameter = initData as HouseDetailInput;
                model = _listParameter.SimpleDetail;
                _isFirst = true;
            }

        }

        /// <summary>
        /// Hides the contact list on every appearance but loads only on the first one; _isFirst is
        /// cleared after the await, so LoadData still sees it as true and sets PageVisible.
        /// </summary>
        protected override async void ViewIsAppearing(object sender, EventArgs e)
        {
            ContactVisible = false;
            if (_isFirst == true)
            {
                await LoadData();
            }

            _isFirst = false;
        }

        /// <summary>
        /// 加载数据
        /// </summary>
        async Task LoadData()
        {
            try
            {
                // The dictionary from the service replaces the instance made on the line above;
                // GoLargeImagePage reads it later.
                imageTypes = new UploadImageModel();
                imageTypes = await _houseSourceService.GetImageDictionary();

                ShowContactsLisVDataList = new ObservableCollection<HouseSourceContacts>();

                ObservableCollection<HouseSourceContactsDto> contactResult = new ObservableCollection<HouseSourceContactsDto>();

                try
                {
                    List<ImageList> result = new List<ImageList>();
                    ReturnResult checkResult = new ReturnResult();
                    SecondHandHouseDetailDto detail = new SecondHandHouseDetailDto();
                    // The busy indicator is shown through the UI thread; the continuation hides it
                    // whether the background work succeeded or threw.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        ShowBusyIndicator("加载中");
                    });

                    // Task.Run unwraps the async lambda, and awaiting the ContinueWith task waits
                    // for both, so checkResult, result and detail are final below. An exception in
                    // the lambda does not reach this await because the continuation completes
                    // normally; the locals then keep whatever was assigned before the throw,
                    // starting from the empty objects made above.
                    await Task.Run(async () =>
                    {
                        checkResult = await _houseSourceService.CheckIsNeedFollowup();
                        result = await _houseSourceService.GetHouseDetailImage(new HouseParm() { RealtyID = model.RealtyID });

                        // A caller that already holds the full detail sets HasDetail, which saves
                        // one request; otherwise the detail is fetched with TradeType 1.
                        if (_listParameter.HasDetail)
                        {
                            detail = _listParameter.HouseDetail;
                        }
                        else
                        {
                            detail = await _houseSourceService.GetHouseDetail(new HouseParm() { RealtyID = model.RealtyID, TradeType = 1 });
                        }
                    }).ContinueWith(second =>
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            HideBusyIndicator();
                        });
                    });

                    // State 5 with data forces a follow-up first: the id in returnData becomes
                    // auditSourceID and the page is pushed with IsForce true. Banners and
                    // GetDetail are skipped in that case, as they are for every state other than
                    // 0.
                    if (checkResult.returnState == 5)
                    {
                        if (checkResult.returnData == null)
                        {
                            ShowToactIndicator(checkResult.errorMsg);
                        }
                        else
                        {
                            // This forced path takes businessType from model.RealtyType, while the
                            // forced paths in SeeContact and CheckNeedFollowUp take it from
                            // Detail.realtyType.
                            await CoreMethods.DisplayAlert("", "存在查看业主后未写跟进的操作，请先填写房源跟进", "确定");
                            _isAddFollowUp = false;
                            FollowUpDto dto = new FollowUpDto();
                            dto.tradeType = model.tradeType;
                            dto.businessType = model.RealtyType;
                            dto.auditSourceID = StringUtils.String2Int(checkResult.returnData.ToString());
                            dto.IsForce = true;
                            await CoreMethods.PushPageModel<WriteFollowUpPageModel>(dto, false, Animate);
                        }
                    }
                    else if (checkResult.returnState == 0)
                    {
                        // Built in a fresh bag that is swapped in whole, so the old gallery stays
                        // bound until the new one is ready.
                        var banner = new ConcurrentBag<Banner>();

                        if (result != null)
                        {
                            foreach (var item in result)
                            {
                                // Entries without a URL are skipped; a malformed URL makes new Uri
                                // throw, and the inner catch then abandons the rest of the try
                                // block, GetDetail included.
                                if (!String.IsNullOrEmpty(item.url))
                                {
                                    var banners = new Banner
                                    {
                                        ImageUrl = new Uri(item.url),
                                        Type = item.imageClass,
                                        Id = "0",
                                        ImgName = item.imageName,
                                        ImageID = item.fileURIId,
                                    };

                                    banners.Image = ImageSource.FromUri(new Uri(item.url));
                                    banners.BrowserCommand = new Command(GoLargeImagePage);
                                    banner.Add(banners);
                                }
                            }


                            // Queued to the UI thread, so it may run after GetDetail below. Total
                            // is never 0: 0 images give Total 1 and BannerVisible false, and 5
                            // images give Total 5 and BannerVisible true.
                            Device.BeginInvokeOnMainThread(() =>
                            {
                                BannerList = banner;

                                DetailBase.ImageList = BannerList;
                                Total = BannerList.Count == 0 ? 1 : BannerList.Count;
                                BannerVisible = BannerList.Count == 0 ? false : true;
                            });

                        }
                        else
                        {
                            // A null image list clears the gallery directly, without going through
                            // the UI-thread queue.
                            BannerList = new ConcurrentBag<Banner>();
                            BannerVisible = false;
                        }

                        // Reached only on state 0, using the detail from the background step.
                        GetDetail(detail);
                    }

                    // Happens only on the first load; a reload from ReverseInit has _isFirst false
                    // and leaves PageVisible as it is.
                    if (_isFirst == true)
                    {
                        PageVisible = true;
                    }
                }
                catch (Exception)
                {
                }
            }
            catch (Exception)
            {
            }

            // Runs even after a swallowed exception, so DetailBase always points at the current
            // Detail and item for the edit pages.
            DetailBase.HouseDetail_Second = Detail;
            DetailBase.field = item;

            IsAddMinishop();
        }
        /// <summary>
        /// 获取二手房详情
        /// </summary>
        /// <param name="detailResult"></param>
        private void GetDetail(SecondHandHouseDetailDto detailResult)
        {
            _miniShopHouseId = detailResult.miniShopHouseId;
            if (detailResult != null && detailResult.returnData != null && detailResult.returnData.Count > 0)
            {
                item = detailResult.returnData.FirstOrDefault().field;

                if (Detail.IsOK)
                {
                    if (Detail != null)
                    {
                        if (item.realtyStatus == null)
                        {
                            return;
                        }

                        // A non-zero status ends the display: the busy indicator is hidden, an
                        // alert is shown without being awaited, and the page is popped.
                        if (item.realtyStatus != null && item.realtyStatus != 0)
                        {
                            HideBusyIndicator();
                            CoreMethods.DisplayAlert("", "当前房源状态已变为非流通，请到sis系统中查看详情", "确定");
                            CoreMethods.PopPageModel(false, true);
                            return;
                        }

                        // The permission object comes from the first entry; hideRealtyContactPhone
                        // is copied to Detail for OtherPhoneImgVGerCommFunc to read.
                        DetailBase.permission = detailResult.returnData.FirstOrDefault().permission;
                        Detail.HideRealtyContactPhone = DetailBase.permission.hideRealtyContactPhone;
                        CheckPermission(DetailBase.permission, item);

                        // commissionTypeEdit is taken from the field and stored on the permission
                        // object, which travels on through DetailBase.
                        DetailBase.permission.commissionTypeEdit = item.commissionTypeEdit;

                        Detail.realtyType = item.realtyType;

                        Detail.districtID = item.districtID;
                        Detail.districtName = item.districtName;

                        Detail.areaID = item.areaID;

                        Detail.areaName = item.areaName;

                        Detail.buildingID = item.buildingID;
                        Detail.buildingName = item.buildingName;

                        Detail.communityID = item.communityID;
                        Detail.communityName = item.communityName;

                        Detail.roomID = item.roomID;
                        Detail.roomName = item.roomName;

                        Detail.tradeType = item.tradeType;
                        Detail.tradeStatus = item.tradeStatus;

                        Detail.commissionNum = item.commissionNum;

                        Detail.commissionDate = item.CommissionDate;

                        // The id comes from the navigation model, not from the response.
                        Detail.realtyID = model.RealtyID;
                        Detail.unitofRentPrice = item.unitofRentPrice;
                        Detail.floorsTotal = item.floorsTotal;

                        Detail.ProjectName = item.communityName;

                        Detail.tradeType = item.tradeType;
                        Detail.realtyType = item.realtyType;

                        // realtyType picks one of three layouts and fills the generic slots
                        // BuildType, Decoration and Toward with type-specific values under
                        // matching labels; any other type leaves visibility and labels as they
                        // were. Prices are rounded to two places, so 123.456 becomes 123.46.
                        if (item.realtyType == 1201)
                        {
                            ShopVisible = false;
                            HouseVisible = true;
                            OfficeVisible = false;
                            Detail.TotalPrice = item.salePrice == null ? "" : Math.Round((double)item.salePrice, 2).ToString();

                            HouseLabel1 = "建筑类型:";
                            HouseLabel2 = "装修:";
                            HouseLabel3 = "朝向:";

                            Detail.BuildType = string.IsNullOrEmpty(item.constructionName) ? "--" : item.constructionName;
                            Detail.Decoration = string.IsNullOrEmpty(item.strDecorationLevel) ? "--" : item.strDecorationLevel;
                            Detail.Toward = string.IsNullOrEmpty(item.strFaceOrientation) ? "--" : item.strFaceOrientation;
                            // useType 1 shows as a villa and anything else as residential;
                            // MiniShop later compares ProjectType with exactly these two texts.
                            if ((int)item.useType == 1)
                            {
                                Detail.ProjectType = "别墅";
                            }
                            else
                            {
                                Detail.ProjectType = "住宅";
                            }

                        }
                        else if (item.realtyType == 1202)
                        {
                            HouseLabel1 = "行业:";
                            HouseLabel2 = "位置:";
                            HouseLabel3 = "现状:";

                            // For this type and the next, ProjectType is the server's
                            // strRealtyType text, so MiniShop's per-type mapping applies only when
                            // that text matches its literals.
                            Detail.BuildType = string.IsNullOrEmpty(item.ShopTradeName) ? "-" : item.ShopTradeName;
                            Detail.Decoration = string.IsNullOrEmpty(item.strShopLocation) ? "--" : item.strShopLocation;
                            Detail.Toward = string.IsNullOrEmpty(item.strTradeStatus) ? "--" : item.strTradeStatus;
                            Detail.ShopPrice = item.salePrice;
                            Detail.TotalPrice = item.salePrice == null ? "" : Math.Round((double)item.salePrice, 2).ToString();
                            ShopVisible = true;
                            HouseVisible = false;
                            OfficeVisible = false;
                            Detail.ProjectType = item.strRealtyType;
                        }
                        else if (item.realtyType == 1203)
                        {
                            HouseLabel1 = "类型:";
                            HouseLabel2 = "空调:";
                            HouseLabel3 = "现状:";

                            Detail.BuildType = string.IsNullOrEmpty(item.strOfficeType) ? "-" : item.strOfficeType;
                            Detail.Decoration = string.IsNullOrEmpty(item.strAirConditionerType) ? "--" : item.strAirConditionerType;
                            Detail.Toward = string.IsNullOrEmpty(item.strTradeStatus) ? "--" : item.strTradeStatus;
                            Detail.OfficePrice = item.salePrice;
                            Detail.TotalPrice = item.salePrice == null ? "" : Math.Round((double)item.salePrice, 2).ToString();
                            ShopVisible = false;
                            HouseVisible = false;
                            OfficeVisible = true;
                            Detail.ProjectType = item.strRealtyType;

                        }

                        Detail.ProjectAddress = item.address;
                        Detail.UnitPrice = string.IsNullOrEmpty(item.saleUnitPrice) ? "" : Math.Round(double.Parse(item.saleUnitPrice), 2).ToString();
                        Detail.ProjectArea = string.IsNullOrEmpty(item.constructionArea) ? "--" : string.Format(" {0}m²", Math.Round(double.Parse(item.constructionArea), 2).ToString());
                        Detail.shiNum = item.roomNums == null ? "--" : item.roomNums.ToString();
                        Detail.tingNum = item.livingRoomNums == null ? "--" : item.livingRoomNums.ToString();
                        Detail.weiNUm = item.toiletNums == null ? "--" : item.toiletNums.ToString();
                        // For example 3 rooms, 2 living rooms and 1 toilet give "3室2厅1卫"; a null
                        // count shows as "--".
                        Detail.ProjectLayout = string.Format("{0}室{1}厅{2}卫", Detail.shiNum, Detail.tingNum, Detail.weiNUm);
                        Detail.ProjectNumber = item.realtyNum;
                        Detail.Delegate = item.strCommissionType;

                        // Floor 5 of 18 gives "5层,共18层".
                        Detail.Floor = string.Format("{0}层,共{1}层", item.floorNum, item.floorsTotal);

                        Detail.YearLimit = string.IsNullOrEmpty(item.strPropertyYears) ? "--" : item.strPropertyYears;
                        Detail.ProjectKey = string.IsNullOrEmpty(item.keyNum) ? "--" : item.keyNum;
                        Detail.ProjectSource = item.strSourceType;
                        Detail.StrBusinessType = string.IsNullOrEmpty(item.strTradeType) ? "--" : item.strTradeType;
                        Detail.Statu = string.IsNullOrEmpty(item.strRealtyStatus) ? "--" : item.strRealtyStatus;
                        Detail.NowStaueStr = string.IsNullOrEmpty(item.strTradeStatus) ? "--" : item.strTradeStatus;
                        // The industry and property texts are fixed values, later sent unchanged
                        // to the mini shop.
                        Detail.industryCPLabStr = "餐饮美食";
                        Detail.propertyCPLabStr = "已购商品房";
                        Detail.roomNameModify = item.roomNameModify;
                        Detail.buildingNameModify = item.buildingNameModify;
                        var tagItemList = detailResult.returnData.FirstOrDefault().tag;

                        // Keeps the first occurrence of each tagText: an element survives only if
                        // its index is the first index with that text, so [A, B, A, C] becomes [A,
                        // B, C]. Only the first three reach Tag1 to Tag3, and tags from an earlier
                        // load stay when fewer arrive.
                        var tagDetailItems = tagItemList.Where((x, i) => tagItemList.FindIndex(z => z.tagText == x.tagText) == i).ToList();
                        if (tagDetailItems != null)
                        {
                            for (int i = 0; i < tagDetailItems.Count; i++)
                            {
                                if (i == 0)
                                {
                                    Detail.Tag1 = tagDetailItems[i].tagText;
                                }
                                else if (i == 1)
                                {
                                    Detail.Tag2 = tagDetailItems[i].tagText;

                                }
                                else if (i == 2)
                                {
                                    Detail.Tag3 = tagDetailItems[i].tagText;
                                }
                            }
                        }
                        else
                        {
                            Detail.Tag1 = "";
                            Detail.Tag2 = "";
                            Detail.Tag3 = "";
                        }


                        // Record counts come from the last entry, while field, permission and tag
                        // come from the first; with a single entry they are the same.
                        var recordItem = detailResult.returnData.LastOrDefault().record;
                        Detail.encounterDateCount = recordItem.encounterDateCount;
                        Detail.encounterNineDateCount = recordItem.encounterNineDateCount;
                        Detail.followUpDateCount = recordItem.followUpDateCount;
                        Detail.followUpNineDateCount = recordItem.followUpNineDateCount;

                        _map = item.addressMapUrl;

                        // A malformed photo URL makes new Uri throw, so the default avatar is used
                        // in that case as well as when the URL is empty.
                        try
                        {
                            Detail.IconImgSourceStr = string.IsNullOrEmpty(item.saleEmployeePhoto) ? ImageSource.FromFile("avatar.png") : ImageSource.FromUri(new Uri(item.saleEmployeePhoto));
                        }
                        catch (Exception)
                        {
                            Detail.IconImgSourceStr = ImageSource.FromFile("avatar.png");
                        }


                        Detail.PeopleNameStr = string.IsNullOrEmpty(item.saleEmployeeName) ? "暂无数据" : item.saleEmployeeName;
                        Detail.PeopleTelPhoneStr = item.saleEmployeePhone;
                        Detail.AddressStr = string.IsNullOrEmpty(item.saleShopName) ? "--" : item.saleShopName;
                        Detail.PeopleTyprStr = "角色: 权属人";
                    }
                }
            }
        }
        /// <summary>
        /// 权限控制
        /// </summary>
        /// <param name="permission"></param>
        private void CheckPermission(Permission permission, Field field)
        {
            if (permission.realtyModify != null)
            {
                if ((bool)permission.realtyModify)
                {
                    EditText = "编辑";
                    IsEdit = true;
                    // The title margin follows edit rights: 0 when editable, and 40 on the right
                    // otherwise.
                    TitleMargin = new Thickness(0,0,0,0);
                }
                else
                {
                    EditText = "";
                    IsEdit = false;
                    TitleMargin = new Thickness(0, 0, 40, 0);
                }
            }

            if (permission.addImage != null)
            {
                if ((bool)permission.addImage)
                {
                    AddImage = true;
                   
                }
                else
                {
                    AddImage = false;
                }
            }

            // The else-if condition is the exact complement of the if, so RightIconVisible is set
            // on every call.
            if (IsEdit == true || AddImage == true)
            {
                RightIconVisible = true;
            }
            else if (IsEdit != true && AddImage != true)
            {
                RightIconVisible = false;
            }

            if (permission.readCustomerEncounter != null)
            {
                if ((bool)permission.readCustomerEncounter)
                {
                    ReadCustomerEncounter = true;
                }
                else
                {
                    ReadCustomerEncounter = false;
                }
            }

            //用来控制添加跟进权限
            if (permission.addFollowUp != null)
            {
                if ((bool)permission.addFollowUp)
                {
                    AddFollow = true;
                }
                else
                {
                    AddFollow = false;
                }
            }

            // Contact access: readContact false gives false. readContact true gives true for
            // listings not marked special (isSpecial false or null); a special listing also needs
            // readSpecialRealtyContact true, and a null value there counts as false.
            if (permission.readContact != null)
            {
                if ((bool)permission.readContact)
                {

                    if (field.isSpecial != null)
                    {
                        if ((bool)field.isSpecial)
                        {
                            if (permission.readSpecialRealtyContact != null)
                            {
                                if ((bool)permission.readSpecialRealtyContact)
                                {
                                    SeeContactPerssion = true;
                                }
                                else
                                {
                                    SeeContactPerssion = false;
                                }
                            }
                            else
                            {
                                SeeContactPerssion = false;
                            }
                        }
                        else
                        {
                            SeeContactPerssion = true;
                        }
                    }
                    else
                    {
                        SeeContactPerssion = true;
                    }

                }
                else
                {
                    SeeContactPerssion = false;
                }
            }
        }


        /// <summary>
        /// Only switches the icon to the added state and never resets it; MiniShop resets it when
        /// it removes the entry.
        /// </summary>
        public void IsAddMinishop()
        {
            if (_miniShopHouseId != null && _miniShopHouseId != 0)
            {
                isoure = "Addshop.png";
            }
        }

        /// <summary>
        /// Toggles the listing's mini shop entry. It loads the community info, fetches the detail
        /// again to read the current miniShopHouseId, then deletes the entry when that id is
        /// non-zero or builds and posts a MiniShopDataModel when it is zero. If the response has no
        /// miniShopHouseId or no entries, nothing further happens.
        /// </summary>
        public async void MiniShop()
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();
            dict.Add("房源编号", Detail.realtyID.ToString());
            UmengAnalytics.TrackEvent("房源详情-加入微店", dict);
            ShowBusyIndicator("加载中");
            if (Detail != null)
            {
                // The community info fills the project block of the add request below; it is
                // fetched even when the toggle turns out to be a removal.
                var isCheckNetWork1 = await CheckNetWork(true);
                if (isCheckNetWork1)
                {
                    community = await _miniShopMeServer.GetCommunityInfoById(Detail.communityID);
                }
                else
                {
                    return;
                }
            }

            // The toggle direction comes from this fresh response, not from the value saved by
            // GetDetail.
            SecondHandHouseDetailDto detailResult = new SecondHandHouseDetailDto();
            var isCheckNetWork = await CheckNetWork(true);
            if (isCheckNetWork)
            {
                detailResult = await _houseSourceService.GetHouseDetail(new HouseParm() { RealtyID = model.RealtyID, TradeType = 1 });
            }
            else
            {
                return;
            }
            if (detailResult != null)
            {
                if (detailResult.miniShopHouseId != null && detailResult.returnData != null && detailResult.returnData.Count > 0)
                {
                    _miniShopHouseId = detailResult.miniShopHouseId;
                    // A non-zero id means removal; the icon is reset before the delete result is
                    // known.
                    if (_miniShopHouseId != null && _miniShopHouseId != 0)
                    {
                        isoure = "weidian.png";
                        IsSuccessfulDelete delete = await _miniShopMeServer.DeleteList(_miniShopHouseId);
                        if (delete != null)
                        {
                            if (delete.isSuccessfulDelete)
                            {
                                HideBusyIndicator();
                                await ShowToactIndicator("取消加入微店");
                            }
                            else
                            {
                                HideBusyIndicator();
                                await CoreMethods.DisplayAlert("", delete.ErrorMessage, "确定");
                            }
                        }
                    }
                    else
                    {
                        // A zero id means adding: the request is built from the values GetDetail
                        // stored in Detail, and the local model hides the property with that name.
                        MiniShopDataModel model = new MiniShopDataModel();
                        if (Detail != null)
                        {
                            model.communityID = Detail.communityID;
                            model.sourceId = Detail.realtyID.ToString();
                            model.name = Detail.ProjectName;
                            model.propertyType = Detail.ProjectType;
                            model.businessCircle = Detail.areaName;
                            model.Industry = Detail.industryCPLabStr;
                            model.Property = Detail.propertyCPLabStr;
                            // A null or empty string becomes 0; GetDetail stores an empty string
                            // when the server sends no price.
                            if (Detail.UnitPrice != null && Detail.UnitPrice != "")
                            {
                                model.unitPrice = StringUtils.String2Double(Detail.UnitPrice);
                            }
                            else
                            {
                                model.unitPrice = 0;
                            }

                            // The total price falls back to the office price, then the shop price,
                            // then 0.
                            if (Detail.TotalPrice != null && Detail.TotalPrice != "")
                            {
                                model.totalPrice = StringUtils.String2Double(Detail.TotalPrice);
                            }
                            else if (Detail.OfficePrice != null)
                            {
                                model.totalPrice = StringUtils.String2Double(Detail.OfficePrice.ToString());
                            }
                            else if (Detail.ShopPrice != null)
                            {
                                model.totalPrice = StringUtils.String2Double(Detail.ShopPrice.ToString());
                            }
                            else
                            {
                                model.totalPrice = 0;
                            }
                            model.roomType = Detail.ProjectLayout;

                            if (Detail.ProjectArea != null && Detail.ProjectArea != "")
                            {
                                // "--" or an area with no number gives 0; otherwise " 89.46m²"
                                // becomes 89.46.
                                if (Detail.ProjectArea.Replace("m²", "") == "" || Detail.ProjectArea == "--")
                                {
                                    model.totalArea = 0;
                                }
                                else
                                {
                                    var area = Detail.ProjectArea.Replace("m²", "");
                                    model.totalArea = Convert.ToDouble(area);
                                }
                            }

                            if (Detail.YearLimit != null && Detail.YearLimit != "")
                            {
                                try
                                {
                                    // "70年" parses to 70; "--" or any other text fails to parse
                                    // and gives 0.
                                    model.yearLimit = int.Parse(Detail.YearLimit.Replace("年", ""));
                                }
                                catch
                                {
                                    model.yearLimit = 0;
                                }

                            }


                            // Maps the generic slots to mini shop fields by type text. Residential
                            // and villa use them directly; shops send the status as decoration and
                            // the location as toward; offices send the status as decoration, the
                            // office type as toward and the air conditioning as architecture. Any
                            // other text leaves these three fields unset.
                            if (Detail.ProjectType == "住宅")
                            {
                                model.decorationType = Detail.Decoration;
                                model.toward = Detail.Toward;
                                model.architectType = Detail.BuildType;
                            }
                            if (Detail.ProjectType == "别墅")
                            {
                                model.decorationType = Detail.Decoration;
                                model.toward = Detail.Toward;
                                model.architectType = Detail.BuildType;
                            }
                            if (Detail.ProjectType == "商铺")
                            {
                                model.decorationType = Detail.NowStaueStr;
                                model.toward = Detail.Decoration;
                                model.architectType = Detail.BuildType;
                            }
                            if (Detail.ProjectType == "写字楼")
                            {
                                model.decorationType = Detail.Toward;
                                model.toward = Detail.BuildType;
                                model.architectType = Detail.Decoration;
                            }
                            model.floor = Detail.Floor;
                            model.saleStatus = Detail.Statu;

                            model.images = new List<ImagesUrlType>();
                            if (BannerList != null)
                            {
                                foreach (var item in BannerList)
                                {
                                    if (item != null)
                                    {
                                        // Banners without a URL and those in the two named groups
                                        // are left out of the shop images.
                                        if (item.ImageUrl != null && item.ImgName != "业主资料" && item.ImgName != "其他")
                                        {
                                            model.images.Add(new ImagesUrlType()
                                            {
                                                imageUrl = item.ImageUrl.ToString(),
                                                type = item.Type
                                            });
                                        }
                                    }

                                }
                            }

                            // Always three tags, including empty or null ones when fewer were set.
                            model.tags = new List<string>();
                            model.tags.Add(Detail.Tag1);
                            model.tags.Add(Detail.Tag2);
                            model.tags.Add(Detail.Tag3);
                            model.houseFrom = Detail.ProjectSource;
                            model.houseDelegate = Detail.Delegate;
                            //项目信息
                            model.project = new ProjectContent();
                            // Project details are filled only when community info came back; the
                            // coordinates come from the fresh detail response.
                            if (community != null && community.returnData != null)
                            {
                                model.project.address = community.returnData.address;
                                model.project.housingTypeName = community.returnData.housingTypeName;//房屋类型
                                model.project.propertyType = community.returnData.architecturalTypeName;//建筑类别
                                model.project.vendor = community.returnData.realtyDeveloper;//开发商
                                model.project.propertyCompany = community.returnData.propertyMgmtCompany;//物业公司
                                model.project.constructionArea = community.returnData.constructionArea;//建筑面积
                                model.project.totalNumber = community.returnData.totalDoors;//总户数
                                model.project.volumeRatio = community.returnData.plotRatio;//容积率
                                model.project.greenRatio = community.returnData.afforestationRatio;//绿化率
                                model.project.parkingNumber = community.returnData.totalParkingNum;//停车位数量
                                model.project.parkingRates = community.returnData.parkingRatio;//车位配比
                                model.project.propertyManagementFee = community.returnData.managerialFee;//物业管理费
                                if (detailResult.returnData.Count > 0)
                                {
                                    model.project.Longitude = detailResult.returnData[0].field.Longitude;
                                    model.project.Latitude = detailResult.returnData[0].field.Latitude;
                                }
                            }
                            // Success switches the icon to the added state; a failure shows the
                            // server's message in an alert.
                            isadd = await _houseSourceService.AddSecondMiniShop(model) ;
                            if (isadd != null)
                            {
                                if (isadd.isAdd)
                                {
                                    isoure = "Addshop.png";
                                    HideBusyIndicator();
                                    await ShowToactIndicator("成功加入微店");
                                }
                                else
                                {
                                    HideBusyIndicator();
                                    await CoreMethods.DisplayAlert("", isadd.ErrorMessage, "确定");
                                }
                            }
                        }
                    }

                }
            }

        }
        /// <summary>
        /// 查看业主
        /// </summary>
        public async void SeeContact()
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();
            dict.Add("房源编号", Detail.realtyID.ToString());
            UmengAnalytics.TrackEvent("房源详情-去联系", dict);

                try
            {
                if (SeeContactPerssion == true)
                {
                    using (ExtMethods.ShowLoading($"加载中"))
                    {
                        clientMagResult = await _houseSourceService.GetHouseSourceContactLisDataFunc(model.RealtyID);
                    }


                    // With data, the forced follow-up uses tradeType and realtyType from Detail
                    // and int.Parse on the returned id; without data the error message is shown
                    // and the method stops.
                    if (clientMagResult.returnState == 5)
                    {
                        if (clientMagResult.returnData == null)
                        {
                            ShowBusyIndicator(clientMagResult.errorMsg);
                            return;
                        }
                        await CoreMethods.DisplayAlert("", "存在查看业主后未写跟进的操作，请先填写房源跟进", "确定");
                        var dto = new FollowUpDto();
                        dto.tradeType = (int)Detail.tradeType;
                        dto.businessType = (int)Detail.realtyType;
                        dto.auditSourceID = int.Parse(clientMagResult.returnData.ToString());
                        dto.IsForce = true;
                        await CoreMethods.PushPageModel<WriteFollowUpPageModel>(dto, false, Animate);
                        return;

                    }

                    if (clientMagResult.IsOK == true)
                    {
                        ShowContactsLisVDataList.Clear();

                        ContactVisible = true;
                        // returnData is turned into text and parsed as RootContact; each contactor
                        // becomes a row whose phone button runs OtherPhoneImgVGerCommFunc.
                        var result = JsonConvert.DeserializeObject<RootContact>(clientMagResult.returnData.ToString());
                        foreach (var e in result.contactor)
                        {
                            HouseSourceContacts item = new HouseSourceContacts()
                            {
                                contactorName = e.contactorName,
                                contactorPhone = e.contactorPhone,
                                realtionName = e.realtionName,
                                contactorID = (int)e.contactorID
                            };
                            item.PhoneImgVGerComm = new Command(OtherPhoneImgVGerCommFunc);
                            ShowContactsLisVDataList.Add(item);
                        }

                        // 60 per row for up to three rows: 2 contacts give 120, 0 give 0, and 4 or
                        // more give 180.
                        if (ShowContactsLisVDataList.Count > 3)
                        {
                            Height = 180;
                        }
                        else
                        {
                            Height = ShowContactsLisVDataList.Count * 60;
                        }
                    }
                }
                else
                {
                    ShowToactIndicator("没有权限查看房源业主电话");
                }
            }
            catch (Exception)
            {
            }

        }
        ///<summary>
        /// 检测是否需要写跟进
        /// </summary>
        /// <returns></returns>
        public async void CheckNeedFollowUp()
        {
            // CanExecute blocks re-entry while the check runs and is set back to true once it has
            // finished, so only overlapping calls just hide the contact list.
            if (CanExecute == true)
            {
                CanExecute = false;
                var checkResult = await _houseSourceService.CheckIsNeedFollowup();
                ContactVisible = false;
                // Only state 5 leads anywhere; every other result simply lets the check run again.
                if (checkResult.returnState == 5)
                {
                    if (checkResult.returnData == null)
                    {
                        ShowToactIndicator(checkResult.errorMsg);
                    }
                    else
                    {
                        await CoreMethods.DisplayAlert("", "存在查看业主后未写跟进的操作，请先填写房源跟进", "确定");
                        CanExecute = true;
                        _isAddFollowUp = false;
                        FollowUpDto dto = new FollowUpDto();
                        dto.tradeType = (int)Detail.tradeType;
                        dto.businessType = (int)Detail.realtyType;
                        // Like LoadData, this uses the ID returned by the check, not the shown
                        // listing's ID.
                        dto.auditSourceID = StringUtils.String2Int(checkResult.returnData.ToString());
                        dto.IsForce = true;
                        await CoreMethods.PushPageModel<WriteFollowUpPageModel>(dto, false, Animate);
                    }
                }
                CanExecute = true;
            }
            else
            {
                ContactVisible = false;
            }
        }

        /// <summary>
        /// Called when a pushed page returns. The page code picks the success toast, and any other
        /// code shows nothing. The data is then reloaded with _isFirst false, so PageVisible is
        /// left alone, and because LoadData is not awaited this returns before the refresh ends.
        /// </summary>
        public override void ReverseInit(object returnedData)
        {
            var returnpageCode = StringUtils.GetPageCode(returnedData);

            if (returnpageCode == "1")
            {
                ShowToactIndicator("带看录入成功");
            }
            else if (returnpageCode == "2")
            {
                ShowToactIndicator("跟进录入成功");
            }
            else if (returnpageCode == "3")
            {
                ShowToactIndicator("编辑房源成功");
            }
            //记录是否添加跟进
            _isAddFollowUp = false;
            _isFirst = false;
            LoadData();
        }


    }
}
