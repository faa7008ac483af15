/*
 * Drives the detail screen of a rented home, shop or office. On first appearance LoadData asks the
 * house source service whether a forced follow-up is owed and fetches the photos and the detail,
 * or takes the detail handed in through Init. GetDetail then copies the first record's field into
 * LeaseHouseDatail, picks labels by type and applies permissions through CheckPermission. The
 * bound commands push other page models with DetailBase, the shared dto or request objects, and a
 * page that pops back with data reloads everything through ReverseInit. Lease toggles the listing
 * in the mini shop.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using System.Collections.Concurrent;
using System.Collections.Generic;
using FenviVex.Models;
using FenviVex.Common;
using FenviVex.Models.HouseSourceModel;
using FenviVex.PageModels.MortgageCalculation;
using FenviVex.PageModels.NewHouse;
using FenviVex.Services;
using FenviVex.PageModels.HouseSource.EditHouseSource;
using Newtonsoft.Json;
using FenviVex.Services.MiniShop;

using FenviVex.Models.HouseSourceModel.AddNewHouse;
using FenviVex.Models.Comman;

using FenviVex.Common;
using FenviVex.Models.HouseSourceModel;
using System.Collections.Generic;
using Xamarin.Forms;
using FenviVex.Models;
using System.Linq;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using FenviVex.PageModels.MortgageCalculation;
using System.Collections.ObjectModel;
using FenviVex.Services;
using FenviVex.PageModels.HouseSource.EditHouseSource;

using FenviVex.PageModels.NewHouse;
using Newtonsoft.Json;
using FenviVex.Services.MiniShop;

namespace FenviVex.PageModels.HouseSource
{
    /// <summary>
    /// Detail page for a rental home, shop or office. It loads once on first appearance and reloads
    /// whenever a pushed page returns data.
    /// </summary>
    public class LeaseHouseDetailPageModel : BasePageModel
    {
        /// <summary>
        /// Backs PageVisible. It is false only while the first load runs, because LoadData hides
        /// the page only when _isFirst is true and shows it again at the end of its inner try.
        /// </summary>
        bool pageVisiable;
        /// <summary>
        /// The three label fields name the slots BuildingType, Decoration and Toward of
        /// LeaseHouseDatail. GetDetail sets all three together for realtyType 1201, 1202 or 1203.
        /// </summary>
        string houseLabel1;
        string houseLabel2;
        string houseLabel3;
        /// <summary>
        /// Backs IsShowUI. The constructor sets it false and the end of LoadData sets it true, even
        /// when the load threw.
        /// </summary>
        bool isshow;

        /// <summary>
        /// GetDetail makes exactly one of these three panel flags true for a known realtyType. All
        /// three stay false until then.
        /// </summary>
        bool houseVisible;
        bool shopVisible;
        bool officeVisible;
        /// <summary>
        /// Set to false before every page push from this screen. IsAddFollowUp exposes its negation
        /// and never raises a change notification.
        /// </summary>
        bool isAddFollowUp = true;

        /// <summary>
        /// Backs IsEdit. CheckPermission fills it from permission.realtyModify, and EditHouseInfo
        /// checks it before pushing the edit page.
        /// </summary>
        bool isEdit;
        /// <summary>
        /// Backs the edit menu toggle. It starts false and each call of GoEditCommandFunc flips it.
        /// </summary>
        private bool isEditAndDelete;
        /// <summary>
        /// Set only by CheckPermission and read by SeeContact as the gate for loading the owner
        /// contacts.
        /// </summary>
        bool seeContactPerssion;
        /// <summary>
        /// Gate for DoWriterFollowUpCommFunc, taken from permission.addFollowUp.
        /// </summary>
        bool addFollow;
        /// <summary>
        /// Gate for goLeadSeeHistotyGerCommFunc. Its value is also copied into the dto handed to
        /// RecordInformationPageModel by both record commands.
        /// </summary>
        bool readCustomerEncounter;
        /// <summary>
        /// Gate for EditHouseImg and doPushLabGerCommandFunc, taken from permission.addImage.
        /// </summary>
        bool addImage;
        /// <summary>
        /// True until the first ViewIsAppearing has awaited LoadData. ReverseInit also clears it,
        /// so a reload keeps the page visible instead of hiding it.
        /// </summary>
        bool _isFirst = true;
        //查看联系方式
        private Command _seeContactCommand;
        private bool _contactVisible;
        /// <summary>
        /// Holds the most recent contact-list reply. SeeContact writes it through the
        /// clientMagResult property and reads it back straight away.
        /// </summary>
        private ReturnResult _clientMagResult;
        /// <summary>
        /// Contact rows for the contacts panel. LoadData gives it a new collection on each load,
        /// and SeeContact clears and refills that same collection.
        /// </summary>
        private ObservableCollection<HouseSourceContacts> _showContactsLisVDataList;
        /// <summary>
        /// Photos for the carousel. LoadData replaces the whole bag rather than changing it in
        /// place, and DetailBase.ImageList points at the same bag.
        /// </summary>
        private ConcurrentBag<Banner> _bannerList;
        private int _bannerHeight;
        /// <summary>
        /// Flat, bindable copy of the listing. The constructor creates the instance, and GetDetail
        /// writes into it field by field instead of replacing it.
        /// </summary>
        private LeaseHouseDatailModel _leaseHouseDatail;
        /// <summary>
        /// Backs the item property and holds the first detail record's field after GetDetail.
        /// DetailBase.field receives it at the end of LoadData.
        /// </summary>
        private Field _field;
        /// <summary>
        /// Backs Total, the photo count shown with the carousel.
        /// </summary>
        private int total;
        /// <summary>
        /// Backs Height, the contacts panel height that SeeContact computes from the row count.
        /// </summary>
        private int height;

        private Command _goEditCommand;
        private Command _doWriterFollowUpComm;
        private Command _callPhoneImgVGerComm;
        private Command _doPushLabGerCommand;
        private Command _projectMapGerComm;
        private Command _gofollowSeeHistotyGerComm;
        private Command _goLeadSeeHistotyGerComm;
        private Command _houseRankCommand;
        /// <summary>
        /// Bundle handed to the edit and photo edit pages. LoadData stores the listing, the field,
        /// the permissions and the photos in it.
        /// </summary>
        private DetailBase _detailBase;
        private HouseSourceContacts _otherContactModel;
        private Command _ownerPhoneImgVGerComm;
        private Command _ownerMessageImgVGerComm;
        HouseParm _house;

        #region Property HouseParm house
        public HouseParm house
        {
            get { return _house; }
            set
            {
                if (Equals(_house, value))
                {
                    return;

                }
                _house = value;
                RaisePropertyChanged("house");
            }

        }
        #endregion


        private Command _leaseCommand;
        /// <summary>
        /// Backs model, the list entry passed in through Init. Its RealtyID keys the detail, photo
        /// and contact requests.
        /// </summary>
        SecondHandHouse _model;
        bool bannerVisible;
        /// <summary>
        /// Backs dto, the FollowUpDto shared by the two record commands and replaced by
        /// DoWriterFollowUpCommFunc.
        /// </summary>
        FollowUpDto _dto;
        /// <summary>
        /// Static, so one flag is shared by every instance of this page model. CheckNeedFollowUp
        /// clears it while its check runs and sets it back to true when the check finishes.
        /// </summary>
        public static bool CanExecute = true;//当前是否在操作做中
        /// <summary>
        /// Backs isoure, the file name of the mini shop icon bound by the view.
        /// </summary>
        string _isoure;
        IMiniShopMeService _miniShopServer;
        /// <summary>
        /// Backs community, which Lease fetches to fill the project part of the mini shop entry.
        /// </summary>
        CommunityInfoById _community;
        /// <summary>
        /// Backs isadd, the reply to the last add request sent by Lease.
        /// </summary>
        LeaseMiniShopAdd _isadd;
        /// <summary>
        /// Backs record_id, which Lease sets from a successful add reply.
        /// </summary>
        string _recordId;
        SecondHandHouseDetailDto _detailResult;


        #region Property bool BannerLayoutVisible
        /// <summary>
        /// Computed from PageVisible, so it is true exactly while the first load still hides the
        /// page.
        /// </summary>
        public bool BannerLayoutVisible
        {
            get
            {
                return !PageVisible;
            }
        }
        #endregion



        #region Property string currentText
        /// <summary>
        /// Forwarded to the photo viewer by GoLargeImagePage as the viewer's currentText.
        /// </summary>
        string _currentText;
        /// <summary>
        /// currentText
        /// </summary>
        public string currentText
        {
            get
            {
                return _currentText;
            }
            set
            {
                // The ordinal check skips the notification when the same text is assigned again,
                // so bindings do not refresh needlessly.
                if (string.Equals(_currentText, value,
               StringComparison.Ordinal))
                    return;

                _currentText = value;
                RaisePropertyChanged("currentText");
            }
        }
        #endregion


        private Command _taplookCommand;

        #region Property Command TaplookCommand
        /// <summary>
        /// The constructor binds this to ToTaplook.
        /// </summary>
        public Command TaplookCommand
        {
            get { return _taplookCommand; }
            set
            {
                if (object.Equals(_taplookCommand, value)) return;
                _taplookCommand = value;
                RaisePropertyChanged("TaplookCommand");
            }
        }
        #endregion

        #region Property UploadImageModel imageTypes
        UploadImageModel _imageTypes;
        /// <summary>
        /// Private, and filled by LoadData from the image dictionary request. GoLargeImagePage
        /// copies the value of each imageType entry from it.
        /// </summary>
        UploadImageModel imageTypes
        {
            get
            {
                return _imageTypes;
            }
            set
            {
                if (object.Equals(_imageTypes, value))
                {
                    return;
                }
                _imageTypes = value;
                RaisePropertyChanged("imageTypes");
            }
        }
        #endregion


        /// <summary>
        /// Stores the three services and builds the starting state. All the command handlers are
        /// wired here, so they can fire before any data arrives. Until GetDetail runs,
        /// LeaseHouseDatail is an empty model, and realtyID.ToString() on a nullable with no value
        /// yields an empty string in the analytics calls.
        /// </summary>
        public LeaseHouseDetailPageModel(IHouseSourceService service, IMiniShopMeService miniShopMeServer, IMeService meService)
        {
            _meService = meService;

            // The edit menu starts closed. Because isAddFollowUp starts true, IsAddFollowUp starts
            // as false.
            IsEditAndDelete = false;


            isAddFollowUp = true;

            _isFirst = true;

            // The whole UI stays hidden until the end of LoadData sets IsShowUI.
            IsShowUI = false;//UI显示
            ContactVisible = false;//是否显示联系方式
            // SeeContactCommand runs SeeContact, which loads contacts only when SeeContactPerssion
            // allows it.
            SeeContactCommand = new Command(SeeContact);



            // The banner starts visible, so UpImageVisible starts false and TipVisible true until
            // LoadData decides from the photo count.
            BannerVisible = true;
            // Assigned through the _miniShopMeServer property, which stores the service in
            // _miniShopServer.
            _miniShopMeServer = miniShopMeServer;
            // These instances are created once here and reused. LoadData and GetDetail fill
            // LeaseHouseDatail and DetailBase rather than replacing them.
            DetailBase = new DetailBase();
            _houseSourceService = service;
            LeaseHouseDatail = new LeaseHouseDatailModel();
            OtherContactModel = new HouseSourceContacts();

            // An empty bag keeps BannerList non-null before photos arrive.
            BannerList = new ConcurrentBag<Banner>();
            // GoLargeImagePage is not bound here, because LoadData attaches it to each banner as
            // its BrowserCommand.
            GoEditCommand = new Command(GoEditCommandFunc);
            DoWriterFollowUpComm = new Command(DoWriterFollowUpCommFunc);
            projectMapGerComm = new Command(projectMapGerCommFunc);
            doPushLabGerCommand = new Command(doPushLabGerCommandFunc);
            gofollowSeeHistotyGerComm = new Command(gofollowSeeHistotyGerCommFunc);
            goLeadSeeHistotyGerComm = new Command(goLeadSeeHistotyGerCommFunc);
            HouseRankCommand = new Command(HouseRank);
            LeaseCommand = new Command(Lease);

            callPhoneImgVGerComm = new Command(CallTelPhoneImgVGerCommFunc);


            TaplookCommand = new Command(ToTaplook);

            // An empty model until Init replaces it with the list entry passed from the previous
            // page.
            model = new SecondHandHouse();

            // The shared dto starts empty. The record commands set i, RealtyID and
            // readCustomerEncounter on it before each push.
            dto = new FollowUpDto();
            // weidian.png means the listing is not in the mini shop; Addshop.png marks it as
            // added.
            isoure = "weidian.png";
            // All type panels start hidden, and GetDetail shows the one that matches realtyType.
            HouseVisible = false;
            ShopVisible = false;
            OfficeVisible = false;
          


        }
        /// <summary>
        /// 跳转到录带看
        /// </summary>
        void ToTaplook()
        {
            // Analytics parameters are keyed by 房源编号 and carry the listing id as text, which is
            // empty before the detail is rendered.
            Dictionary<string, string> parm = new Dictionary<string, string>();
            parm.Add("房源编号", LeaseHouseDatail.realtyID.ToString());
            UmengAnalytics.TrackEvent("房源详情-录带看", parm);
            // The request carries the listing number, the id, a two-line summary and the type
            // fields to the viewing entry page.
            HouseTapLookRequest parameter = new HouseTapLookRequest();
            parameter.SourceNum = LeaseHouseDatail.ProjectNumber;
            parameter.RealtyID = LeaseHouseDatail.realtyID;
            // Example: community A苑, building 2栋, room 501 and number R100 give "A苑2栋501\nR100  "
            // followed by the trade type text.
            parameter.RealtyInfo = LeaseHouseDatail.communityName + LeaseHouseDatail.buildingName + LeaseHouseDatail.roomName + "\n" + LeaseHouseDatail.ProjectNumber + "  " + LeaseHouseDatail.StrBusinessType;
            // Trade type 0 matches the TradeType 0 that LoadData and Lease send when they fetch
            // this detail.
            parameter.TradeType = 0;
            // SubBizType is the raw realtyType, such as 1201, 1202 or 1203. CustomerInfo carries
            // ProjectType, which GetDetail sets to 住宅 or 别墅 for 1201 and to the server's
            // strRealtyType for shops and offices.
            parameter.SubBizType = LeaseHouseDatail.realtyType;
            parameter.CustomerInfo = LeaseHouseDatail.ProjectType;
            CoreMethods.PushPageModel<HouseTapLookPageModel>(parameter);
        }
        /// <summary>
        /// Dials the agent whose phone GetDetail stored from rentEmployeePhone. The command
        /// parameter is not read.
        /// </summary>
        async void CallTelPhoneImgVGerCommFunc(object obj)
        {
            Dictionary<string, string> parm = new Dictionary<string, string>();
            parm.Add("房源编号", LeaseHouseDatail.realtyID.ToString());
            UmengAnalytics.TrackEvent("房源详情-经纪人电话图标", parm);
            // A null or empty number shows an alert and places no call.
            if (!string.IsNullOrEmpty(LeaseHouseDatail.PeopleTelPhoneStr))
            {
                CallingFunc("", LeaseHouseDatail.PeopleTelPhoneStr);
            }
            else
            {
                await CoreMethods.DisplayAlert("", "暂无联系电话", "确定");
            }

        }


        /// <summary>
        /// Opens the mortgage calculator page without passing any listing data.
        /// </summary>
        void HouseRank(object obj)
        {
            isAddFollowUp = false;
            CoreMethods.PushPageModel<MortgagePageModel>(Animate);
        }

        /// <summary>
        /// The photo viewer opens only when the image-type dictionary has entries. Otherwise the
        /// tap is tracked and nothing else happens.
        /// </summary>
        void GoLargeImagePage(object obj)
        {
            UmengAnalytics.TrackEvent("房源详情-查看大图", null);
            isAddFollowUp = false;
            // The viewer receives the current banner bag itself, so it shows the photos from the
            // last completed load.
            LargeImage largeImage = new LargeImage();
            largeImage.BannerList = BannerList;
            largeImage.IsNew = false;
            largeImage.currentText = currentText;

            // Only the value of each dictionary entry is passed, in the dictionary's own order.
            largeImage.imageType = new List<string>();
            if (imageTypes != null && imageTypes.imageType != null && imageTypes.imageType.Count > 0)
            {
                for (int i = 0; i < imageTypes.imageType.Count; i++)
                {
                    largeImage.imageType.Add(imageTypes.imageType[i].value);
                }
                CoreMethods.PushPageModel<PhonoBrowserPageModel>(largeImage);
            }
        }


        /// <summary>
        /// Toggles the edit menu, tracking only when it opens. It reads
        /// DetailBase.HouseDetail_Lease, which LoadData assigns.
        /// </summary>
        public void GoEditCommandFunc()
        {
            IsEditAndDelete = !IsEditAndDelete;
            if (IsEditAndDelete)
            {
                Dictionary<string, string> parm = new Dictionary<string, string>();
                // After LoadData finishes, DetailBase.HouseDetail_Lease is the same object as
                // LeaseHouseDatail, so this reads the same id as the other handlers.
                parm.Add("房源编号", DetailBase.HouseDetail_Lease.realtyID.ToString());
                UmengAnalytics.TrackEvent("房源详情-出租房-右上角编辑图标", parm);
            }
        }

        //右上角编辑
        public async void EditHouseInfo()
        {
            // Tracked before the permission check, so a denied tap is counted too.
            Dictionary<string, string> parm = new Dictionary<string, string>();
            parm.Add("房源编号", DetailBase.HouseDetail_Lease.realtyID.ToString());
            UmengAnalytics.TrackEvent("房源详情-出租房-右上角编辑房源", parm);
            // IsEdit comes from permission.realtyModify through CheckPermission. It stays false if
            // the detail was never rendered.
            if (IsEdit)
            {
                isAddFollowUp = false;
                // The whole DetailBase goes to the edit page, including field, permission and
                // photos. If that page pops back with data, ReverseInit reloads this page.
                await CoreMethods.PushPageModel<EditLeaseHousePageModel>(DetailBase, false, Animate);
            }
            else
            {
                // Without edit rights only a toast is shown and nothing is pushed.
                await ShowToactIndicator("您无房源编辑权限!");
            }
        }

        //右上角编辑房源实勘
        public async void EditHouseImg()
        {
            Dictionary<string, string> parm = new Dictionary<string, string>();
            parm.Add("房源编号", DetailBase.HouseDetail_Lease.realtyID.ToString());
            UmengAnalytics.TrackEvent("房源详情-出租房-右上角上传实勘", parm);
            // AddImage comes from permission.addImage through CheckPermission and stays false if
            // the detail was never rendered.
            if (AddImage)
            {
                isAddFollowUp = false;
                // The same DetailBase is passed, so the photo edit page sees the ImageList from
                // the last load.
                CoreMethods.PushPageModel<EditHouseImgPageModel>(DetailBase, false, Animate);
            }
            else
            {
                await ShowToactIndicator("您无上传实勘权限!");
            }
        }


        /// <summary>
        /// _map is null until GetDetail has run.
        /// </summary>
        void projectMapGerCommFunc()
        {
            // The map page receives the addressMapUrl text that GetDetail copied into _map.
            isAddFollowUp = false;
            CoreMethods.PushPageModel<MapViewPageModel>(_map, false, Animate);
        }

        /// <summary>
        /// Reuses the shared dto. i = 2 goes with the viewing-record event, while
        /// gofollowSeeHistotyGerCommFunc sends i = 1 to the same page.
        /// </summary>
        void goLeadSeeHistotyGerCommFunc()
        {
            // The event is tracked even when the permission check below fails.
            UmengAnalytics.TrackEvent("房源详情-带看记录", null);
            if (ReadCustomerEncounter)
            {
                isAddFollowUp = false;
                // i is written on the shared dto before every push, because the other record
                // command may have left a different value there.
                dto.i = 2;
                // RealtyID comes from model, the list entry, not from LeaseHouseDatail.
                dto.RealtyID = model.RealtyID;
                dto.readCustomerEncounter = ReadCustomerEncounter;
                CoreMethods.PushPageModel<RecordInformationPageModel>(dto, false, Animate);
            }
            else
            {
                // The toast is not awaited, so the method returns at once.
                ShowToactIndicator("无查看带看记录权限");
            }

        }
        /// <summary>
        /// Unlike the viewing-record command, this one checks no permission itself. The
        /// readCustomerEncounter flag travels in the dto to the record page instead.
        /// </summary>
        void gofollowSeeHistotyGerCommFunc()
        {
            isAddFollowUp = false;
            dto.i = 1;
            dto.RealtyID = model.RealtyID;
            dto.readCustomerEncounter = ReadCustomerEncounter;
            CoreMethods.PushPageModel<RecordInformationPageModel>(dto, false, Animate);
        }

        /// <summary>
        /// realtyID.Value requires GetDetail to have filled the listing; realtyID is assigned
        /// nowhere else here.
        /// </summary>
        async void doPushLabGerCommandFunc()
        {
            Dictionary<string, string> parm = new Dictionary<string, string>();
            parm.Add("房源编号", LeaseHouseDatail.realtyID.ToString());
            UmengAnalytics.TrackEvent("房源详情-上传实勘", parm);
            if (AddImage)
            {
                isAddFollowUp = false;
                // Only HouseID is set on the upload request.
                AddImageInput imageinput = new AddImageInput();
                imageinput.HouseID = LeaseHouseDatail.realtyID.Value;

                CoreMethods.PushPageModel<UploadImagePageModel>(imageinput);
            }
            else
            {
                // Without photo rights only a toast is shown.
                await ShowToactIndicator("没有上传房源实勘的权限");
            }
        }

        //去联系 弹窗电话
        async void OtherPhoneImgVGerCommFunc(object obj)
        {
            // obj is the contact row whose PhoneImgVGerComm fired, a command that SeeContact
            // builds for each row. A null hideRealtyContactPhone dials nothing. True fetches the
            // number from the server for that contact, and false dials the stored contactorPhone
            // directly.
            UmengAnalytics.TrackEvent("房源-去联系弹窗电话",null);
            var item = obj as HouseSourceContacts;

            if (LeaseHouseDatail.hideRealtyContactPhone.HasValue)
            {

                if (LeaseHouseDatail.hideRealtyContactPhone.Value)
                {
                    ReturnResult result = new ReturnResult();
                    // The loading indicator is disposed when the using block ends, after the reply
                    // has been handled.
                    using (ExtMethods.ShowLoading("加载中"))
                    {

                        // realtyType.Value needs GetDetail to have set realtyType. The contact id,
                        // listing number and address identify the request.
                        result = await _houseSourceService.GwtHouseContanctNum(item.contactorID, LeaseHouseDatail.realtyType.Value, LeaseHouseDatail.ProjectNumber, LeaseHouseDatail.ProjectAddress);
                        if (result != null)
                        {
                            if (result.returnData != null && result.returnState == 0)
                            {


                                // This is the only place that sets isAddFollowUp to true. It
                                // happens after a number obtained from the server has been
                                // dialled.
                                isAddFollowUp = true;
                                CallingFunc("", result.returnData.ToString());
                            }
                            else
                            {
                                // A failed reply shows the server's errorMsg instead of dialling.
                                await ShowToactIndicator(result.errorMsg);
                            }
                        }
                    }
                }
                else
                {
                    // Dials the number already held in the row.
                    CallingFunc("", item.contactorPhone);
                }

            }

        }


        /// <summary>
        /// A null realtyType turns into an empty string, so businessType keeps its default; 1202
        /// becomes "1202" and then 1202. A fresh dto replaces the shared one, so the record pages
        /// later start from a new object.
        /// </summary>
        async void DoWriterFollowUpCommFunc()
        {

            Dictionary<string, string> parm = new Dictionary<string, string>();
            parm.Add("房源编号", LeaseHouseDatail.realtyID.ToString());
            UmengAnalytics.TrackEvent("房源详情-写跟进", parm);
            // AddFollow comes from permission.addFollowUp through CheckPermission.
            if (AddFollow)
            {
                dto = new FollowUpDto();
                // tradeType comes from the list entry handed to Init.
                dto.tradeType = model.tradeType;
                if (!string.IsNullOrEmpty(LeaseHouseDatail.realtyType.ToString()))
                {
                    dto.businessType = int.Parse(LeaseHouseDatail.realtyType.ToString());
                }
                // auditSourceID is this listing's own RealtyID, while the forced flows use the id
                // returned by the server.
                dto.auditSourceID = model.RealtyID;
                isAddFollowUp = false;
                // IsForce false marks a voluntary follow-up. The forced flows in LoadData,
                // SeeContact and CheckNeedFollowUp set it to true.
                dto.IsForce = false;
                await CoreMethods.PushPageModel<WriteFollowUpPageModel>(dto, false, Animate);
            }
            else
            {
                await ShowToactIndicator("没有写跟进的权限");
            }

        }


        /// <summary>
        /// Kept from Init for LoadData, which reads HasDetail and HouseDetail from it on every
        /// load.
        /// </summary>
        HouseDetailInput _listParameter;
        /// <summary>
        /// initData must be a HouseDetailInput. Its SimpleDetail supplies the RealtyID used by
        /// every later request.
        /// </summary>
        public override async void Init(object initData)
        {
            // base.Init runs first, then the banner height is reset to 0.
            base.Init(initData);
            BannerHeight = 0;
            if (initData != null)
            {
                // A null initData leaves _listParameter null and model as the empty one from the
                // constructor.
                _listParameter = initData as HouseDetailInput;
                model = _listParameter.SimpleDetail;
            }
        }


        /// <summary>
        /// Loads only on the first appearance; later refreshes come from ReverseInit. The contacts
        /// panel is hidden on every appearance.
        /// </summary>
        protected override async void ViewIsAppearing(object sender, EventArgs e)
        {
            // Hiding the contacts here means numbers that were open before a pushed page are not
            // on screen when this page returns.
            ContactVisible = false;

            if (_isFirst)
            {
                // _isFirst is cleared only after this first load has been awaited.
                await LoadData();
            }

            _isFirst = false;
        }



        /// <summary>
        /// 加载数据
        /// </summary>
        /// <returns></returns>
        public async Task LoadData()
        {
            try
            {
                // The new UploadImageModel is replaced by the awaited reply on the next line. If
                // that request throws, the empty model stays and the outer catch skips the rest of
                // the load.
                imageTypes = new UploadImageModel();
                imageTypes = await _houseSourceService.GetImageDictionary();

                // Replacing the collection notifies the view, and SeeContact later refills this
                // instance.
                this.ShowContactsLisVDataList = new ObservableCollection<HouseSourceContacts>();
                ObservableCollection<HouseSourceContactsDto> contactsLisVDataList = new ObservableCollection<HouseSourceContactsDto>();

                try
                {
                    var result = new List<ImageList>();
                    var detail = new SecondHandHouseDetailDto();
                    ReturnResult checkResult = new ReturnResult();
                    // PageVisible is hidden only on the first load, so a reload from ReverseInit
                    // keeps the page on screen.
                    if (_isFirst)
                    {
                        PageVisible = false;
                    }
                    // Queued to the main thread, so the indicator may appear only after the
                    // background work has started.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        ShowBusyIndicator("加载中");
                    });
 
                    // A failure inside this Task.Run does not reach the catch below. The
                    // ContinueWith runs either way and its task completes normally, so
                    // checkResult, result and detail keep the empty objects created above.
                    await Task.Run(async () =>
                    {
                        //是否需要弹窗
                        checkResult = await _houseSourceService.CheckIsNeedFollowup();
                        // Photos are requested for the RealtyID from Init, after the follow-up
                        // check has returned.
                        result = await this._houseSourceService.GetHouseDetailImage(new HouseParm
                        {
                            RealtyID = model.RealtyID
                        });
                        // _listParameter is set only in Init. When HasDetail is true, every later
                        // LoadData shows this same passed-in detail, including the one started
                        // from ReverseInit after an edit.
                        if (_listParameter.HasDetail)
                        {
                            detail = _listParameter.HouseDetail;
                        }
                        else
                        {
                            // Without a passed-in detail, the detail is fetched from the server
                            // with TradeType 0.
                            detail = await this._houseSourceService.GetHouseDetail(new HouseParm
                            {
                                RealtyID = model.RealtyID,
                               
                                TradeType = 0
                            });
                        }
                    }).ContinueWith(second =>
                    {
                        // Hides the indicator once the background work ends, whether or not it
                        // succeeded.
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            HideBusyIndicator();
                        });
                    });

                    // A returnState of 5 with data means an owner contact was viewed without a
                    // follow-up. The forced follow-up page is pushed and GetDetail is skipped for
                    // this load. A 5 with no data only shows the server message. Any state other
                    // than 0 or 5 renders nothing, yet the page is still made visible below.
                    if (checkResult.returnState == 5)
                    {
                        if (checkResult.returnData == null)
                        {
                            // The toast is not awaited, and nothing is rendered for this load.
                            ShowToactIndicator(checkResult.errorMsg);
                        }
                        else
                        {
                            // The alert is awaited, so the follow-up page opens only after it has
                            // been dismissed.
                            await CoreMethods.DisplayAlert("", "存在查看业主后未写跟进的操作，请先填写房源跟进", "确定");
                            isAddFollowUp = false;
                            FollowUpDto dto = new FollowUpDto();
                            dto.tradeType = model.tradeType;
                            // Here businessType comes from the list entry's RealtyType, while
                            // DoWriterFollowUpCommFunc parses it from LeaseHouseDatail.realtyType.
                            dto.businessType = model.RealtyType;
                            // returnData holds the id of the listing that owes a follow-up, and
                            // String2Int converts its text.
                            dto.auditSourceID = StringUtils.String2Int(checkResult.returnData.ToString());
                            dto.IsForce = true;
                            // After this push the method goes on to set PageVisible and the
                            // DetailBase fields, but GetDetail has not run for this load.
                            await CoreMethods.PushPageModel<WriteFollowUpPageModel>(dto, false, Animate);
                        }
                    }
                    else if (checkResult.returnState == 0)
                    {


                        // Banners are collected in a local bag so BannerList can be swapped in a
                        // single assignment.
                        var banner = new ConcurrentBag<Banner>();
                        if (result != null)
                        {
                            // This is queued to the main thread rather than run in place.
                            // GetDetail and the DetailBase assignments after it can run before
                            // BannerList is replaced, so they may still see the previous banner
                            // set.
                            Device.BeginInvokeOnMainThread(() =>
                           {
                               // Runs later on the main thread, once the queued action starts.
                               foreach (var item in result)
                               {
                                   if (!string.IsNullOrEmpty(item.url))
                                   {
                                       // Entries with an empty url are skipped, and every banner
                                       // gets Id "0".
                                       var banners = new Banner() { ImageUrl = new Uri(item.url), Type = item.imageClass, Id = "0", ImgName = item.imageName, ImageID = item.fileURIId, };
                                       // The image source is built from the same url as ImageUrl.
                                       banners.Image = ImageSource.FromUri(new Uri(item.url));
                                       // Each banner opens the photo viewer through
                                       // GoLargeImagePage.
                                       banners.BrowserCommand = new Command(GoLargeImagePage);
                                       banner.Add(banners);
                                   }
                               }
                               // ConcurrentBag does not keep insertion order, so the carousel
                               // order need not match the order of result.
                               BannerList = banner;
                               // DetailBase shares this bag, so the edit pages see the same
                               // photos.
                               DetailBase.ImageList = BannerList;
                               BannerVisible = BannerList.Count == 0 ? false : true;
                               // Total is never below 1. No images give 1 with the banner hidden,
                               // and four images give 4.
                               Total = BannerList.Count == 0 ? 1 : BannerList.Count;
                           });
                        }
                        else
                        {
                            // A null photo list clears and hides the carousel at once, without
                            // queueing to the main thread.
                            BannerList = new ConcurrentBag<Banner>();
                            BannerVisible = false;
                        }
                        // GetDetail runs only when returnState is 0.
                        GetDetail(detail);

                    }
                    // Reached for every returnState, so the page becomes visible even when nothing
                    // was rendered.
                    PageVisible = true;

                }
                catch (Exception ex)
                {

                }


            }
            catch (Exception ex)
            {
            }
            // Runs even when loading failed. HouseDetail_Lease is always the instance created in
            // the constructor, and _field stays null if no detail was rendered.
            DetailBase.HouseDetail_Lease = LeaseHouseDatail;
            // DetailBase.field is the same Field object that GetDetail put into item.
            DetailBase.field = _field;

            // Must follow GetDetail, which sets _miniShopHouseId.
            IsAddMinishop();
            // Set after IsAddMinishop, so the icon has already been chosen when the UI appears.
            IsShowUI = true;


        }
        SISBlobSettingsOutput _postInfoResult;

        /// <summary>
        ///获取详情
        /// </summary>
        /// <param name="detailResult"></param>
        void GetDetail(SecondHandHouseDetailDto detailResult)
        {
            // A null detail, an empty returnData or a reply that is not IsOK renders nothing and
            // leaves every earlier value in place.
            if (detailResult != null && detailResult.returnData.Count > 0 && detailResult.IsOK)
            {
                // item is the property whose backing field is _field. Everything below reads
                // _field, so this assignment must come first.
                item = detailResult.returnData.FirstOrDefault().field;
                // permission is read from the first record, the same one that supplies field and
                // tag.
                DetailBase.permission = detailResult.returnData.FirstOrDefault().permission;
                // A null realtyStatus renders nothing, the same as a failed reply.
                if (_field.realtyStatus.HasValue)
                {
                    // A status other than 0 shows the alert and pops the page without awaiting
                    // either call.
                    if (_field.realtyStatus.Value != 0)
                    {
                        CoreMethods.DisplayAlert("", "当前房源状态已变为非流通，请到sis系统中查看详情", "确定");
                        CoreMethods.PopPageModel();
                    }

                    if (_field.realtyStatus.Value == 0)
                    {
                        // CheckPermission takes the field as well as the permission because
                        // contact access depends on field.isSpecial.
                        CheckPermission(DetailBase.permission, _field);
                        // Copied after CheckPermission so DetailBase.permission carries it to the
                        // edit page.
                        DetailBase.permission.commissionTypeEdit = _field.commissionTypeEdit;

                        // Cached for IsAddMinishop, which LoadData calls after GetDetail. Lease
                        // refreshes it from the server before it acts.
                        _miniShopHouseId = detailResult.miniShopHouseId;
                        // OtherPhoneImgVGerCommFunc reads this flag to decide whether numbers are
                        // fetched from the server.
                        LeaseHouseDatail.hideRealtyContactPhone = DetailBase.permission.hideRealtyContactPhone;
                        // realtyID comes from the list entry, not from the field.
                        LeaseHouseDatail.realtyID = model.RealtyID;
                        LeaseHouseDatail.districtID = _field.districtID;
                        LeaseHouseDatail.districtName = _field.districtName;
                        LeaseHouseDatail.realtyType = _field.realtyType;
                        // areaID and communityID must be non-null here, as must useType for type
                        // 1201.
                        LeaseHouseDatail.areaID = _field.areaID.Value;
                        LeaseHouseDatail.areaName = _field.areaName;
                        LeaseHouseDatail.buildingID = _field.buildingID;
                        LeaseHouseDatail.buildingName = _field.buildingName;
                        LeaseHouseDatail.commissionNum = _field.commissionNum;
                        LeaseHouseDatail.commissionDate = _field.CommissionDate;
                        LeaseHouseDatail.communityID = _field.communityID.Value;
                        LeaseHouseDatail.communityName = _field.communityName;
                        LeaseHouseDatail.roomID = _field.roomID;
                        LeaseHouseDatail.roomName = _field.roomName;
                        LeaseHouseDatail.tradeType = _field.tradeType;
                        LeaseHouseDatail.tradeStatus = _field.tradeStatus;

                        // The raw floor number is kept only until the formatted text below
                        // replaces it.
                        LeaseHouseDatail.FloorNumber = _field.floorNum;
                        LeaseHouseDatail.floorsTotal = _field.floorsTotal;
                        // An empty community name shows "--", and Lease sends this value as the
                        // shop entry name.
                        LeaseHouseDatail.ProjectName = string.IsNullOrEmpty(_field.communityName) ? "--" : _field.communityName;
                        // Each known realtyType fills the same three slots (BuildingType,
                        // Decoration, Toward) with a different meaning. For 1202 they hold trade
                        // name, shop location and trade status. For 1203 they hold trade status,
                        // office type and air conditioning. Any other type leaves the previous
                        // labels, slots and panel visibility in place.
                        if (_field.realtyType == 1201)
                        {
                            ShopVisible = false;
                            HouseVisible = true;
                            OfficeVisible = false;
                            HouseLabel1 = "建筑类型:";
                            HouseLabel2 = "装修:";
                            HouseLabel3 = "朝向:";
                            // In every slot an empty text shows "--".
                            LeaseHouseDatail.BuildingType = string.IsNullOrEmpty(_field.constructionName) ? "--" : _field.constructionName;
                            LeaseHouseDatail.Decoration = string.IsNullOrEmpty(_field.strDecorationLevel) ? "--" : _field.strDecorationLevel;
                            LeaseHouseDatail.Toward = string.IsNullOrEmpty(_field.strFaceOrientation) ? "--" : _field.strFaceOrientation;
                            if (_field.rentPrice.HasValue)
                            {
                                // A rent of 0 shows as an empty price. Other values are rounded to
                                // two decimals, so 3500.456 shows as "3500.46".
                                LeaseHouseDatail.TotalPrice = _field.rentPrice.Value == 0 ? "" : Math.Round(_field.rentPrice.Value, 2).ToString();
                            }
                            else
                            {
                                // A null rent gives an empty price, the same as a rent of 0.
                                LeaseHouseDatail.TotalPrice = "";
                            }
                            // The strings 别墅 and 住宅 are compared by Lease when it builds the mini
                            // shop entry.
                            if (_field.useType.Value == 1)
                            {
                                // useType 1 gives 别墅, and any other value gives 住宅.
                                LeaseHouseDatail.ProjectType = "别墅";
                            }
                            else
                            {
                                LeaseHouseDatail.ProjectType = "住宅";
                            }
                        }
                        else if (_field.realtyType == 1202)//商铺
                        {
                            HouseLabel1 = "行业:";
                            HouseLabel2 = "位置:";
                            HouseLabel3 = "现状:";

                            LeaseHouseDatail.BuildingType = string.IsNullOrEmpty(_field.ShopTradeName) ? "--" : _field.ShopTradeName;
                            LeaseHouseDatail.Decoration = string.IsNullOrEmpty(_field.strShopLocation) ? "--" : _field.strShopLocation;
                            LeaseHouseDatail.Toward = string.IsNullOrEmpty(_field.strTradeStatus) ? "--" : _field.strTradeStatus;
                            // Shops and offices also keep the raw rent and unit rent in their own
                            // properties, besides the TotalPrice text.
                            LeaseHouseDatail.ShopPrice = _field.rentPrice;
                            LeaseHouseDatail.ShopDayPrice = _field.rentUnitPrice;
                            ShopVisible = true;
                            HouseVisible = false;
                            OfficeVisible = false;
                            // For shops and offices ProjectType is the server's strRealtyType
                            // text.
                            LeaseHouseDatail.ProjectType = _field.strRealtyType;
                            if (_field.rentPrice.HasValue)
                            {


                                LeaseHouseDatail.TotalPrice = _field.rentPrice.Value == 0 ? "" : Math.Round(_field.rentPrice.Value, 2).ToString();
                            }
                            else
                            {
                                LeaseHouseDatail.TotalPrice = "";
                            }
                        }
                        else if (_field.realtyType == 1203)
                        {

                            HouseLabel1 = "现状:";
                            HouseLabel2 = "类型:";
                            HouseLabel3 = "空调:";
                            LeaseHouseDatail.BuildingType = string.IsNullOrEmpty(_field.strTradeStatus) ? "--" : _field.strTradeStatus;
                            LeaseHouseDatail.Decoration = string.IsNullOrEmpty(_field.strOfficeType) ? "--" : _field.strOfficeType;
                            LeaseHouseDatail.Toward = string.IsNullOrEmpty(_field.strAirConditionerType) ? "--" : _field.strAirConditionerType;
                            LeaseHouseDatail.OfficePrice = _field.rentPrice;
                            LeaseHouseDatail.OfficeDayPrice = _field.rentUnitPrice;
                            ShopVisible = false;
                            HouseVisible = false;
                            OfficeVisible = true;
                            LeaseHouseDatail.ProjectType = _field.strRealtyType;
                            if (_field.rentPrice.HasValue)
                            {

                                LeaseHouseDatail.TotalPrice = _field.rentPrice.Value == 0 ? "" : Math.Round(_field.rentPrice.Value, 2).ToString();
                            }
                            else
                            {
                                LeaseHouseDatail.TotalPrice = "";
                            }
                        }
                        LeaseHouseDatail.ProjectAddress = string.IsNullOrEmpty(_field.address) ? "示例市示例区示例路1号院" : _field.address;
                        // A missing count shows as "--". For example, 3, null and 1 give
                        // "3室--厅1卫".
                        LeaseHouseDatail.shiNum = _field.roomNums == null ? "--" : _field.roomNums.ToString();
                        LeaseHouseDatail.tingNum = _field.livingRoomNums == null ? "--" : _field.livingRoomNums.ToString();
                        LeaseHouseDatail.weiNUm = _field.toiletNums == null ? "--" : _field.toiletNums.ToString();

                        var str = string.Format("{0}室{1}厅{2}卫", LeaseHouseDatail.shiNum, LeaseHouseDatail.tingNum, LeaseHouseDatail.weiNUm);
                        LeaseHouseDatail.ProjectLayout = str;
                        // Parses the area as a double in the current culture and rounds to a whole
                        // number with a leading space. For example, "89.6" becomes " 90m²", and
                        // "88.5" becomes " 88m²" because Math.Round rounds halves to even. Text
                        // that does not parse throws, and the catch in LoadData then leaves the
                        // remaining fields unset.
                        LeaseHouseDatail.ProjectArea = string.IsNullOrEmpty(_field.constructionArea) ? "--" : string.Format(" {0}m²", Math.Round(double.Parse(_field.constructionArea)).ToString());
                        // ProjectNumber is read by ToTaplook and by the contact number request in
                        // OtherPhoneImgVGerCommFunc.
                        LeaseHouseDatail.ProjectNumber = _field.realtyNum;
                        LeaseHouseDatail.Delegate = _field.strCommissionType;
                        LeaseHouseDatail.LeaseType = _field.realtyType;
                        // This replaces the raw floor set earlier. floorNum 5 with floorsTotal 18
                        // gives "5层,共18层".
                        LeaseHouseDatail.FloorNumber = string.Format("{0}层,共{1}层", _field.floorNum, _field.floorsTotal);
                        LeaseHouseDatail.ProjectKey = string.IsNullOrEmpty(_field.keyNum) ? "--" : _field.keyNum;
                        LeaseHouseDatail.ProjectSource = _field.strSourceType;
                        LeaseHouseDatail.Statu = string.IsNullOrEmpty(_field.strRealtyStatus) ? "--" : _field.strRealtyStatus;
                        // StrBusinessType ends the summary text that ToTaplook builds.
                        LeaseHouseDatail.StrBusinessType = string.IsNullOrEmpty(_field.strTradeType) ? "--" : _field.strTradeType;
                        LeaseHouseDatail.NowStaueStr = _field.strTradeStatus;
                        // These fixed texts are sent by Lease as Industry and Property.
                        LeaseHouseDatail.industryCPLabStr = "房产中介";
                        LeaseHouseDatail.propertyCPLabStr = "商品房项目";
                        LeaseHouseDatail.roomNameModify = _field.roomNameModify;
                        LeaseHouseDatail.buildingNameModify = _field.buildingNameModify;

                        // Tags come from the first record.
                        var tag = detailResult.returnData.FirstOrDefault().tag;
                        // Removes duplicate tag texts and keeps the first occurrence. For example,
                        // texts A, B, A, C become A, B, C. Only the first three survive into
                        // ItemStr1..3. When fewer than three remain, the unused slots keep what
                        // they held before.
                        var item = tag.Where((x, i) => tag.FindIndex(z => z.tagText == x.tagText) == i).ToList();
                        if (item != null)
                        {
                            for (int i = 0; i < item.Count; i++)
                            {
                                switch (i)
                                {
                                    case 0:
                                        LeaseHouseDatail.ItemStr1 = item[i].tagText;
                                        break;
                                    case 1:
                                        LeaseHouseDatail.ItemStr2 = item[i].tagText;
                                        break;
                                    case 2:
                                        LeaseHouseDatail.ItemStr3 = item[i].tagText;
                                        break;
                                }
                            }
                        }
                        else
                        {
                            LeaseHouseDatail.ItemStr1 = "";
                            LeaseHouseDatail.ItemStr2 = "";
                            LeaseHouseDatail.ItemStr3 = "";
                        }

                        //跟进历史
                        var record = detailResult.returnData.LastOrDefault().record;
                        // A null count shows as 0. For example, a null encounterDateCount with a
                        // followUpDateCount of 4 gives 0 and 4.
                        LeaseHouseDatail.encounterDateCount = record.encounterDateCount == null ? 0 : record.encounterDateCount.Value;
                        LeaseHouseDatail.encounterNineDateCount = record.encounterNineDateCount == null ? 0 : record.encounterNineDateCount.Value;
                        LeaseHouseDatail.followUpDateCount = record.followUpDateCount == null ? 0 : record.followUpDateCount.Value;
                        LeaseHouseDatail.followUpNineDateCount = record.followUpNineDateCount == null ? 0 : record.followUpNineDateCount.Value;


                        try
                        {
                            // new Uri throws on a malformed photo address, and the catch falls
                            // back to the default avatar.
                            LeaseHouseDatail.IconImgSourceStr = string.IsNullOrEmpty(_field.rentEmployeePhoto) ? ImageSource.FromFile("avatar.png") : ImageSource.FromUri(new Uri(_field.rentEmployeePhoto));
                        }
                        catch (Exception ex)
                        {
                            LeaseHouseDatail.IconImgSourceStr = ImageSource.FromFile("avatar.png");
                        }

                        // A missing agent name shows 暂无数据.
                        LeaseHouseDatail.PeopleNameStr = string.IsNullOrEmpty(_field.rentEmployeeName) ? "暂无数据" : _field.rentEmployeeName;
                        // CallTelPhoneImgVGerCommFunc dials this number, and an empty one makes it
                        // show an alert instead.
                        LeaseHouseDatail.PeopleTelPhoneStr = _field.rentEmployeePhone;
                        LeaseHouseDatail.AddressStr = _field.rentShopName;
                        // The role text is fixed for every listing.
                        LeaseHouseDatail.PeopleTyprStr = "角色: 权属人";

                        // _map feeds projectMapGerCommFunc.
                        _map = _field.addressMapUrl;




                        // Hides the busy indicator as soon as the detail has been rendered.
                        HideBusyIndicator();

                    }
                }
            }
        }


        /// <summary>
        /// Only switches the icon to the in-shop image. A null or 0 id leaves isoure unchanged.
        /// </summary>
        public void IsAddMinishop()
        {
            // Called at the end of every LoadData. Lease sets the icon itself after its own add or
            // delete.
            if (_miniShopHouseId.HasValue)
            {
                if (_miniShopHouseId != 0)
                {
                    isoure = "Addshop.png";
                }
            }
        }

        /// <summary>
        /// This toggles shop membership. The detail is fetched again so the decision uses the
        /// server's current miniShopHouseId rather than the value cached when the page loaded. A
        /// successful delete does not clear _miniShopHouseId here, and the next tap relies on this
        /// refetch.
        /// </summary>
        public async void Lease()
        {
            Dictionary<string, string> parm = new Dictionary<string, string>();
            parm.Add("房源编号", LeaseHouseDatail.realtyID.ToString());
            UmengAnalytics.TrackEvent("房源详情-加入微店", parm);
            // The indicator covers the whole toggle. The finally block hides it on every path,
            // including the paths that already hid it early.
            ShowBusyIndicator("加载中");
            try
            {
            if (LeaseHouseDatail != null)
            {
                // Community info is fetched on every tap, using the communityID that GetDetail
                // stored.
                community = await _miniShopMeServer.GetCommunityInfoById(LeaseHouseDatail.communityID);
            }
            // This is the same TradeType 0 request that LoadData uses.
            SecondHandHouseDetailDto result = await _houseSourceService.GetHouseDetail(new HouseParm()
            {
                RealtyID = model.RealtyID,

                TradeType = 0
            });
            if (result != null)
            {
                // A null reply keeps the id cached by the last GetDetail.
                _miniShopHouseId = result.miniShopHouseId;
            }
            // A non-null, non-zero id means the listing is already in the shop, so the tap removes
            // it. isoure switches back before the delete reply arrives.
            if (_miniShopHouseId.HasValue && _miniShopHouseId != 0)
            {
                isoure = "weidian.png";

                // DeleteList receives the nullable id as it is.
                IsSuccessfulDelete item = await _miniShopMeServer.DeleteList(_miniShopHouseId);
                // A null reply shows nothing, and the finally block still hides the indicator.
                if (item != null)
                {
                    if (item.isSuccessfulDelete)
                    {
                        HideBusyIndicator();
                        ShowToactIndicator("取消加入微店");
                    }
                    else
                    {
                        HideBusyIndicator();
                        // The alert is not awaited.
                        CoreMethods.DisplayAlert("", item.ErrorMessage, "确定");
                    }
                }

            }
            else
            {

                // The entry is built from what GetDetail left in LeaseHouseDatail. A tap before
                // the detail is rendered sends the constructor's empty values.
                MiniShopDataModel modelItem = new MiniShopDataModel();

                if (LeaseHouseDatail != null)
                {
                    modelItem.communityID = LeaseHouseDatail.communityID;



                    // sourceId is the realtyID as text, which is empty for a null id.
                    modelItem.sourceId = LeaseHouseDatail.realtyID.ToString();
                    modelItem.name = LeaseHouseDatail.ProjectName;
                    modelItem.propertyType = LeaseHouseDatail.ProjectType;
                    modelItem.businessCircle = LeaseHouseDatail.areaName;
                    modelItem.Industry = LeaseHouseDatail.industryCPLabStr;
                    modelItem.Property = LeaseHouseDatail.propertyCPLabStr;
                    // An empty TotalPrice leaves totalPrice at its default.
                    if (LeaseHouseDatail.TotalPrice != null && LeaseHouseDatail.TotalPrice != "")
                    {
                        modelItem.totalPrice = Convert.ToDouble(StringUtils.CheckIntlRule(LeaseHouseDatail.TotalPrice, false));
                    }

                    if (LeaseHouseDatail.ProjectArea != null && LeaseHouseDatail.ProjectArea != "")
                    {
                        // ProjectArea is the formatted area text, such as " 90m²". It passes
                        // through CheckDecimalsRule with 2 before conversion.
                        modelItem.totalArea = Convert.ToDouble(StringUtils.CheckDecimalsRule(LeaseHouseDatail.ProjectArea, 2));
                    }
                    // The mini shop fields are filled from the slot meanings set in GetDetail, so
                    // the mapping differs per type. For 商铺, toward gets the shop location and
                    // architectType gets the trade name. For 写字楼, decorationType gets the trade
                    // status and architectType gets the office type.
                    if (LeaseHouseDatail.ProjectType == "住宅")
                    {
                        // Both home kinds send the same four fields: layout, decoration,
                        // orientation and building type.
                        modelItem.roomType = LeaseHouseDatail.ProjectLayout;
                        modelItem.decorationType = LeaseHouseDatail.Decoration;
                        modelItem.toward = LeaseHouseDatail.Toward;
                        modelItem.architectType = LeaseHouseDatail.BuildingType;
                    }
                    if (LeaseHouseDatail.ProjectType == "别墅")
                    {
                        modelItem.roomType = LeaseHouseDatail.ProjectLayout;
                        modelItem.decorationType = LeaseHouseDatail.Decoration;
                        modelItem.toward = LeaseHouseDatail.Toward;
                        modelItem.architectType = LeaseHouseDatail.BuildingType;
                    }
                    // The 商铺 and 写字楼 cases match only when the server's strRealtyType text is
                    // exactly that string. GetDetail writes only 住宅 and 别墅 itself.
                    if (LeaseHouseDatail.ProjectType == "商铺")
                    {
                        // For shops, roomType carries the daily price text and decorationType the
                        // trade status text.
                        modelItem.roomType = LeaseHouseDatail.ShopDayPriceDispiay;
                        modelItem.decorationType = LeaseHouseDatail.NowStaueStr;
                        modelItem.toward = LeaseHouseDatail.Decoration;
                        modelItem.architectType = LeaseHouseDatail.BuildingType;
                    }
                    if (LeaseHouseDatail.ProjectType == "写字楼")
                    {
                        // For offices, roomType carries the daily price text.
                        modelItem.roomType = LeaseHouseDatail.OfficeDayPriceDispiay;
                        modelItem.decorationType = LeaseHouseDatail.BuildingType;
                        modelItem.toward = LeaseHouseDatail.Toward;
                        modelItem.architectType = LeaseHouseDatail.Decoration;
                    }

                    // floor is the formatted text, such as "5层,共18层".
                    modelItem.floor = LeaseHouseDatail.FloorNumber;
                    // saleStatus is the listing status text, or "--" when it is empty.
                    modelItem.saleStatus = LeaseHouseDatail.Statu;

                    modelItem.images = new List<ImagesUrlType>();


                    // Banners are read in the bag's enumeration order, so the image order can
                    // differ from the carousel.
                    if (BannerList != null)
                    {
                        foreach (var item in BannerList)
                        {
                            // Photos named 业主资料 or 其他 are left out of the shop listing.
                            if (item != null && item.ImageUrl != null && item.ImgName != "业主资料" && item.ImgName != "其他")
                            {
                                modelItem.images.Add(new ImagesUrlType() { imageUrl = item.ImageUrl.ToString(), type = item.Type });
                            }
                        }
                    }
                    // Always sends three tags, including empty ones.
                    modelItem.tags = new List<string>();
                    modelItem.tags.Add(LeaseHouseDatail.ItemStr1);
                    modelItem.tags.Add(LeaseHouseDatail.ItemStr2);
                    modelItem.tags.Add(LeaseHouseDatail.ItemStr3);

                    modelItem.houseFrom = LeaseHouseDatail.ProjectSource;
                    modelItem.houseDelegate = LeaseHouseDatail.Delegate;

                    // project is always sent, and stays empty when community info is missing.
                    modelItem.project = new ProjectContent();
                    if (_community != null)
                    {
                        modelItem.project.address = _community.returnData.address;
                        modelItem.project.housingTypeName = _community.returnData.housingTypeName;
                        modelItem.project.propertyType = _community.returnData.architecturalTypeName;
                        modelItem.project.vendor = _community.returnData.realtyDeveloper;
                        modelItem.project.propertyCompany = _community.returnData.propertyMgmtCompany;
                        modelItem.project.constructionArea = _community.returnData.constructionArea;
                        modelItem.project.totalNumber = _community.returnData.totalDoors;
                        modelItem.project.volumeRatio = _community.returnData.plotRatio;
                        modelItem.project.greenRatio = _community.returnData.afforestationRatio;
                        modelItem.project.parkingNumber = _community.returnData.totalParkingNum;
                        modelItem.project.parkingRates = _community.returnData.parkingRatio;
                        modelItem.project.propertyManagementFee = _community.returnData.managerialFee;
                        // Coordinates come from the first detail record and are set only when
                        // community info was returned.
                        if (result != null && result.returnData.Count > 0)
                        {
                            modelItem.project.Longitude = result.returnData[0].field.Longitude;
                            modelItem.project.Latitude = result.returnData[0].field.Latitude;
                        }

                    }
                    // Assigned through the isadd property. The checks below read the same value
                    // from _isadd.
                    isadd = await _houseSourceService.AddLeaseMiniShop(modelItem);
                    if (_isadd != null)
                    {
                        if (_isadd.isAdd)
                        {
                            isoure = "Addshop.png";
                            // The returned record id is kept in record_id.
                            record_id = _isadd.ReturnRecord;
                            HideBusyIndicator();
                            await ShowToactIndicator("成功加入微店");
                        }
                        else
                        {
                            HideBusyIndicator();
                            // When the add is refused, the icon keeps its previous image.
                            await CoreMethods.DisplayAlert("", _isadd.ErrorMessage, "确定");
                        }
                    }

                }
            }
            }
            finally
            {
                HideBusyIndicator();
            }
        }

        /// <summary>
        /// 检查按钮：增加 编辑 上传实勘
        /// </summary>
        /// <param name="permission"></param>
        void CheckPermission(Permission permission, Field field)
        {
            // A null realtyModify leaves IsEdit and TitleMargin as they were before this call.
            if (permission.realtyModify.HasValue)
            {
                if (permission.realtyModify.Value)
                {
                    IsEdit = true;
                    // The 0 converts to a Thickness of 0 on every side.
                    TitleMargin = 0;


                }
                else
                {
                    IsEdit = false;
                    // Without edit rights the title keeps a right margin of 40.
                    TitleMargin = new Thickness(0, 0, 40, 0);
                }
            }

            // A null addImage leaves AddImage unchanged.
            if (permission.addImage.HasValue)
            {
                if (permission.addImage.Value)
                {
                    AddImage = true;
                }
                else
                {
                    AddImage = false;
                }
            }

            // The top-right icon is shown when either editing or photo upload is allowed.
            if (IsEdit || AddImage)
            {

                RightIconVisible = true;
            }
            else if (!IsEdit && !AddImage)
            {

                // Reached only when neither right is granted. Together the two branches always set
                // RightIconVisible.
                RightIconVisible = false;

            }


            // A null flag leaves ReadCustomerEncounter unchanged, and the same holds for
            // addFollowUp below.
            if (permission.readCustomerEncounter.HasValue)
            {
                if (permission.readCustomerEncounter.Value)
                {
                    ReadCustomerEncounter = true;
                }
                else
                {
                    ReadCustomerEncounter = false;
                }
            }

            if (permission.addFollowUp.HasValue)
            {
                if (permission.addFollowUp.Value)
                {
                    AddFollow = true;
                }
                else
                {
                    AddFollow = false;
                }
            }


            // Contact access needs readContact. For a listing whose isSpecial is true, it also
            // needs readSpecialRealtyContact to be true. A null isSpecial counts as not special,
            // and a null readContact leaves SeeContactPerssion unchanged.
            if (permission.readContact.HasValue)//查看联系方式权限
            {
                if (permission.readContact.Value)
                {

                    if (field.isSpecial.HasValue)
                    {
                        if (field.isSpecial.Value)
                        {
                            // For example, readContact true, isSpecial true and
                            // readSpecialRealtyContact null give false. readContact true with
                            // isSpecial false gives true.
                            if (permission.readSpecialRealtyContact.HasValue)
                            {
                                if (permission.readSpecialRealtyContact.Value)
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
        /// Loads the owner contacts into the panel when SeeContactPerssion allows it. A returnState
        /// 5 reply forces the follow-up page first. An IsOK reply fills ShowContactsLisVDataList
        /// with a dial command per row. Any exception is caught and ends the method without a
        /// message.
        /// </summary>
        public async void SeeContact()
        {
            Dictionary<string, string> parm = new Dictionary<string, string>();
            parm.Add("房源编号", LeaseHouseDatail.realtyID.ToString());
            UmengAnalytics.TrackEvent("房源详情-去联系", parm);
            try
            {
                if (this.SeeContactPerssion)//查看联系方式权限
                {
                    // The loading overlay covers only the contact request.
                    using (ExtMethods.ShowLoading("加载中"))
                    {

                        this.clientMagResult = await _houseSourceService.GetHouseSourceContactLisDataFunc(model.RealtyID);
                    }

                    // A returnState of 5 means a follow-up is owed first. returnData then carries
                    // the listing id to follow up, parsed with int.Parse, and it can differ from
                    // this listing.
                    if (_clientMagResult.returnState == 5)//有未写跟进的客户
                    {
                        if (_clientMagResult.returnData == null)
                        {
                            await ShowToactIndicator(_clientMagResult.errorMsg);
                        }
                        else
                        {
                            await CoreMethods.DisplayAlert("", "存在查看业主后未写跟进的操作，请先填写房源跟进", "确定");
                            // tradeType and businessType come from the rendered listing, not from
                            // the list entry.
                            FollowUpDto dt = new FollowUpDto();
                            dt.tradeType = LeaseHouseDatail.tradeType;
                            dt.businessType = LeaseHouseDatail.realtyType;
                            // int.Parse throws on text that is not a whole number. The catch below
                            // then ends the method without pushing.
                            dt.auditSourceID = int.Parse(_clientMagResult.returnData.ToString());
                            dt.IsForce = true;
                            await CoreMethods.PushPageModel<WriteFollowUpPageModel>(dt, false, Animate);
                        }

                    }
                    else if (_clientMagResult.IsOK)
                    {
                        // The existing collection is cleared instead of replaced so the bound list
                        // keeps the same instance. If the reply holds no contactors, the panel is
                        // shown empty and Height keeps its previous value.
                        this.ShowContactsLisVDataList.Clear();//clear
                        // The panel becomes visible before the reply is parsed, so a parse failure
                        // leaves an empty visible panel.
                        ContactVisible = true;
                        // This local model hides the model property for the rest of the block.
                        // contactorID.Value requires every contactor to carry an id.
                        var model = JsonConvert.DeserializeObject<RootContact>(_clientMagResult.returnData.ToString());
                        // A reply without contactors returns here, and the panel stays visible and
                        // empty.
                        if (null == model.contactor || model.contactor.Count == 0)
                        {
                            return;
                        }
                        foreach (var item in model.contactor)
                        {
                            var item2 = new HouseSourceContacts()
                            {


                                contactorName = item.contactorName,
                                contactorPhone = item.contactorPhone,
                                contactorID = item.contactorID.Value,
                                realtionName = item.realtionName,
                            };

                            // Each row gets its own command bound to OtherPhoneImgVGerCommFunc,
                            // which receives the row as its parameter.
                            item2.PhoneImgVGerComm = new Command(OtherPhoneImgVGerCommFunc);
                            this.ShowContactsLisVDataList.Add(item2);
                        }
                        // Each contact row is given 60 units of height, capped at 180. Two
                        // contacts give 120, and five contacts give 180.
                        if (this.ShowContactsLisVDataList.Count > 3)
                        {
                            Height = 180;
                        }
                        else
                        {
                            Height = this.ShowContactsLisVDataList.Count * 60;
                        }

                    }
                }
                else
                {
                    // Without contact rights only a toast is shown.
                    await ShowToactIndicator("没有权限查看房源业主电话");
                }

            }
            catch (Exception ex)
            {
            }

        }

        /// <summary>
        /// 显示联系方式前是否需要弹窗写跟进
        /// </summary>
        public async void CheckNeedFollowUp()
        {
            // CanExecute is static, so a check running on one instance blocks the check on any
            // other instance until it ends. A blocked call only hides the contacts.
            if (CanExecute)
            {
                CanExecute = false;
                // model is a local here and hides the model property.
                var model = await this._houseSourceService.CheckIsNeedFollowup();
                if (model == null)
                {
                    // A null reply releases the flag and leaves ContactVisible as it was.
                    CanExecute = true;
                    return;
                }
                // The contacts are hidden before the reply is examined.
                ContactVisible = false;


                if (model.returnState == 5)//有未写跟进的客户
                {
                    if (model.returnData == null)
                    {
                        await ShowToactIndicator(model.errorMsg);
                    }
                    else
                    {
                        await CoreMethods.DisplayAlert("", "存在查看业主后未写跟进的操作，请先填写房源跟进", "确定");
                        // The flag is released before the push is awaited, so another check can
                        // start while the follow-up page opens.
                        CanExecute = true;
                        isAddFollowUp = false;
                        FollowUpDto dt = new FollowUpDto();
                        dt.tradeType = LeaseHouseDatail.tradeType;
                        dt.businessType = LeaseHouseDatail.realtyType;
                        dt.auditSourceID = StringUtils.String2Int(model.returnData.ToString());
                        dt.IsForce = true;
                        await CoreMethods.PushPageModel<WriteFollowUpPageModel>(dt, false, Animate);
                    }

                }
                // The flag is released again on every other path, including a returnState of 0.
                CanExecute = true;
            }
            else
            {
                ContactVisible = false;
            }

        }



        /// <summary>
        /// Every page popped back with data triggers a full reload. Setting _isFirst to false keeps
        /// the page visible while it reloads.
        /// </summary>
        public override async void ReverseInit(object returnedData)
        {
            // isAddFollowUp is cleared before the reload starts.
            isAddFollowUp = false;
            _isFirst = false;
            // The reload runs the follow-up check, the photo request and the detail step again.
            await LoadData();
        }


        #region Property bool PageVisible
        /// <summary>
        /// pageVisiable
        /// </summary>
        public bool PageVisible
        {
            get
            {
                return pageVisiable;
            }
            set
            {
                // An equal value returns early, so neither notification fires.
                if (pageVisiable == value) return;
                pageVisiable = value;
                // BannerLayoutVisible is computed from PageVisible, so it is notified here.
                RaisePropertyChanged("BannerLayoutVisible");
                RaisePropertyChanged("PageVisible");
            }
        }
        #endregion

        #region Property string HouseLabel1
        /// <summary>
        /// houseLabel1
        /// </summary>
        public string HouseLabel1
        {
            get
            {
                return houseLabel1;
            }
            set
            {
                if (string.Equals(houseLabel1, value,
               StringComparison.Ordinal))
                    return;

                houseLabel1 = value;
                RaisePropertyChanged("HouseLabel1");
            }
        }
        #endregion


        #region Property string HouseLabel2
        /// <summary>
        /// houseLabel2
        /// </summary>
        public string HouseLabel2
        {
            get
            {
                return houseLabel2;
            }
            set
            {
                if (string.Equals(houseLabel2, value,
               StringComparison.Ordinal))
                    return;

                houseLabel2 = value;
                RaisePropertyChanged("HouseLabel2");
            }
        }
        #endregion

        #region Property string HouseLabel3
        /// <summary>
        /// houseLabel3
        /// </summary>
        public string HouseLabel3
        {
            get
            {
                return houseLabel3;
            }
            set
            {
                if (string.Equals(houseLabel3, value,
               StringComparison.Ordinal))
                    return;

                houseLabel3 = value;
                RaisePropertyChanged("HouseLabel3");
            }
        }
        #endregion




        #region Property bool IsShowUI
        /// <summary>
        /// isshow
        /// </summary>
        public bool IsShowUI
        {
            get
            {
                return isshow;
            }
            set
            {
                if (isshow == value) return;
                isshow = value;
                RaisePropertyChanged("IsShowUI");
            }
        }
        #endregion



        #region Property bool HouseVisible
        /// <summary>
        /// houseVisible
        /// </summary>
        public bool HouseVisible
        {
            get
            {
                return houseVisible;
            }
            set
            {
                if (houseVisible == value) return;
                houseVisible = value;
                RaisePropertyChanged("HouseVisible");
            }
        }
        #endregion

        #region Property bool ShopVisible
        /// <summary>
        /// shopVisible
        /// </summary>
        public bool ShopVisible
        {
            get
            {
                return shopVisible;
            }
            set
            {
                if (shopVisible == value) return;
                shopVisible = value;
                RaisePropertyChanged("ShopVisible");
            }
        }
        #endregion


        #region Property bool OfficeVisible
        /// <summary>
        /// officeVisible
        /// </summary>
        public bool OfficeVisible
        {
            get
            {
                return officeVisible;
            }
            set
            {
                if (officeVisible == value) return;
                officeVisible = value;
                RaisePropertyChanged("OfficeVisible");
            }
        }
        #endregion


        #region Property bool IsAddFollowUp
        /// <summary>
        /// 是否走添加跟进的过程
        /// </summary>

        public bool IsAddFollowUp
        {
            get
            {
                // Reads true once a handler has cleared isAddFollowUp, and false again after
                // OtherPhoneImgVGerCommFunc dials a number fetched from the server.
                return !isAddFollowUp;
            }
        }
        #endregion


        #region Property bool IsEdit
        /// <summary>
        /// isEdit
        /// </summary>
        public bool IsEdit
        {
            get
            {
                return isEdit;
            }
            set
            {
                if (isEdit == value) return;
                isEdit = value;
                RaisePropertyChanged("IsEdit");
            }
        }
        #endregion



        #region Property bool IsEditAndDelete
        /// <summary>
        /// isEditAndDelete
        /// </summary>
        public bool IsEditAndDelete
        {
            get
            {
                return isEditAndDelete;
            }
            set
            {
                if (isEditAndDelete == value) return;
                isEditAndDelete = value;
                RaisePropertyChanged("IsEditAndDelete");
            }
        }
        #endregion





        #region Property bool SeeContactPerssion
        /// <summary>
        /// seeContactPerssion
        /// </summary>
        public bool SeeContactPerssion
        {
            get
            {
                return seeContactPerssion;
            }
            set
            {
                if (seeContactPerssion == value) return;
                seeContactPerssion = value;

                RaisePropertyChanged("SeeContactPerssion");
            }
        }
        #endregion



        #region Property bool AddFollow
        /// <summary>
        /// addFollow
        /// </summary>
        public bool AddFollow
        {
            get
            {
                return addFollow;
            }
            set
            {
                if (addFollow == value) return;
                addFollow = value;
                RaisePropertyChanged("AddFollow");
            }
        }
        #endregion

        #region Property bool ReadCustomerEncounter
        /// <summary>
        /// readCustomerEncounter
        /// </summary>
        public bool ReadCustomerEncounter
        {
            get
            {
                return readCustomerEncounter;
            }
            set
            {
                if (readCustomerEncounter == value) return;
                readCustomerEncounter = value;
                RaisePropertyChanged("ReadCustomerEncounter");
            }
        }
        #endregion



        #region Property bool AddImage
        /// <summary>
        /// addImage
        /// </summary>
        public bool AddImage
        {
            get
            {
                return addImage;
            }
            set
            {
                if (addImage == value) return;
                addImage = value;
                RaisePropertyChanged("AddImage");
            }
        }
        #endregion



        #region Property Command SeeContactCommand
        /// <summary>
        /// 查看联系方式command
        /// </summary>
        public Command SeeContactCommand
        {
            get { return _seeContactCommand; }
            set
            {
                if (object.Equals(_seeContactCommand, value)) return;
                _seeContactCommand = value;
                RaisePropertyChanged("SeeContactCommand");
            }
        }
        #endregion



        #region Property bool ContactVisible
        /// <summary>
        /// contactVisible
        /// </summary>
        public bool ContactVisible
        {
            get
            {
                return _contactVisible;
            }
            set
            {
                if (_contactVisible == value) return;
                _contactVisible = value;
                RaisePropertyChanged("ContactVisible");
            }
        }
        #endregion



        #region Property ReturnResult clientMagResult
        /// <summary>
        /// Private, yet it still raises a change notification when a new reply is stored.
        /// </summary>
        private ReturnResult clientMagResult
        {
            get
            {
                return _clientMagResult;
            }
            set
            {
                if (object.Equals(_clientMagResult, value))
                {
                    return;
                }
                _clientMagResult = value;
                RaisePropertyChanged("clientMagResult");
            }
        }
        #endregion



        #region Property ObservableCollection<HouseSourceContacts> ShowContactsLisVDataList
        public ObservableCollection<HouseSourceContacts> ShowContactsLisVDataList
        {
            get
            {
                return this._showContactsLisVDataList;
            }
            set
            {
                // Only a different collection instance raises this notification. Clear and Add on
                // the same instance rely on the collection's own change events.
                if (object.Equals(this._showContactsLisVDataList, value))
                {
                    return;
                }
                this._showContactsLisVDataList = value;
                base.RaisePropertyChanged("ShowContactsLisVDataList");
            }
        }
        #endregion


        #region Property ConcurrentBag<Banner> BannerList
        public ConcurrentBag<Banner> BannerList
        {
            get
            {
                return _bannerList;
            }
            set
            {
                // A new bag instance always notifies, even when it holds the same banners.
                if (Equals(_bannerList, value))
                {
                    return;
                }
                _bannerList = value;
                RaisePropertyChanged("BannerList");
            }
        }
        #endregion



        #region  Property int BannerHeight
        public int BannerHeight
        {
            get
            {
                return _bannerHeight;
            }
            set
            {
                if (_bannerHeight == value)
                {
                    return;
                }
                _bannerHeight = value;
                RaisePropertyChanged("BannerHeight");
            }
        }
        #endregion




        #region Property LeaseHouseDatailModel LeaseHouseDatail
        public LeaseHouseDatailModel LeaseHouseDatail
        {
            get
            {
                return _leaseHouseDatail;
            }
            set
            {
                if (object.Equals(_leaseHouseDatail, value))
                {
                    return;
                }
                _leaseHouseDatail = value;
                RaisePropertyChanged("LeaseHouseDatail");
            }
        }
        #endregion




        #region Property Field item
        /// <summary>
        /// GetDetail sets _field through this property, so the view is notified of the new field.
        /// </summary>
        public Field item
        {
            get
            {
                return _field;
            }
            set
            {
                if (object.Equals(_field, value))
                {
                    return;
                }
                _field = value;
                RaisePropertyChanged("item");
            }
        }
        #endregion



        #region Property int Total
        public int Total
        {
            get
            {
                return total;
            }
            set
            {
                if (total == value) return;
                total = value;
                RaisePropertyChanged("Total");
            }
        }

        #endregion

        #region Property int Height

        /// <summary>
        /// Only SeeContact sets it, in steps of 60 up to 180.
        /// </summary>
        public int Height
        {
            get
            {
                return height;
            }
            set
            {
                if (height == value) return;
                height = value;
                RaisePropertyChanged("Height");
            }
        }

        #endregion


        #region Property Command GoEditCommand
        public Command GoEditCommand
        {
            get { return _goEditCommand; }
            set
            {
                if (object.Equals(_goEditCommand, value)) return;
                _goEditCommand = value;
                RaisePropertyChanged("GoEditCommand");
            }
        }
        #endregion


        #region Property Command DoWriterFollowUpComm
        public Command DoWriterFollowUpComm
        {
            get { return _doWriterFollowUpComm; }
            set
            {
                if (object.Equals(_doWriterFollowUpComm, value)) return;
                _doWriterFollowUpComm = value;
                RaisePropertyChanged("DoWriterFollowUpComm");
            }
        }
        #endregion



        #region Property Command callPhoneImgVGerComm
        public Command callPhoneImgVGerComm
        {
            get { return _callPhoneImgVGerComm; }
            set
            {
                if (object.Equals(_callPhoneImgVGerComm, value)) return;
                _callPhoneImgVGerComm = value;
                RaisePropertyChanged("callPhoneImgVGerComm");
            }
        }
        #endregion



        #region Property Command doPushLabGerCommand
        public Command doPushLabGerCommand
        {
            get { return _doPushLabGerCommand; }
            set
            {
                if (object.Equals(_doPushLabGerCommand, value)) return;
                _doPushLabGerCommand = value;
                RaisePropertyChanged("doPushLabGerCommand");
            }
        }
        #endregion


        #region Property Command projectMapGerComm
        public Command projectMapGerComm
        {
            get { return _projectMapGerComm; }
            set
            {
                if (object.Equals(_projectMapGerComm, value)) return;
                _projectMapGerComm = value;
                RaisePropertyChanged("projectMapGerComm");
            }
        }
        #endregion



        #region Property Command gofollowSeeHistotyGerComm
        public Command gofollowSeeHistotyGerComm
        {
            get { return _gofollowSeeHistotyGerComm; }
            set
            {
                if (object.Equals(_gofollowSeeHistotyGerComm, value)) return;
                _gofollowSeeHistotyGerComm = value;
                RaisePropertyChanged("gofollowSeeHistotyGerComm");
            }
        }
        #endregion



        #region Property Command goLeadSeeHistotyGerComm
        public Command goLeadSeeHistotyGerComm
        {
            get { return _goLeadSeeHistotyGerComm; }
            set
            {
                if (object.Equals(_goLeadSeeHistotyGerComm, value)) return;
                _goLeadSeeHistotyGerComm = value;
                RaisePropertyChanged("goLeadSeeHistotyGerComm");
            }
        }
        #endregion

        #region Property Command HouseRankCommand
        public Command HouseRankCommand
        {
            get { return _houseRankCommand; }
            set
            {
                if (object.Equals(_houseRankCommand, value)) return;
                _houseRankCommand = value;
                RaisePropertyChanged("HouseRankCommand");
            }
        }
        #endregion

        #region Property DetailBase DetailBase
        public DetailBase DetailBase
        {
            get
            {
                return _detailBase;
            }
            set
            {
                if (object.Equals(_detailBase, value))
                {
                    return;
                }
                _detailBase = value;
                RaisePropertyChanged("DetailBase");
            }
        }
        #endregion


        #region Property HouseSourceContacts OtherContactModel
        public HouseSourceContacts OtherContactModel
        {
            get
            {
                return _otherContactModel;
            }
            set
            {
                if (object.Equals(_otherContactModel, value))
                {
                    return;
                }
                _otherContactModel = value;
                RaisePropertyChanged("OtherContactModel");
            }
        }
        #endregion



        #region Property Command OwnerPhoneImgVGerComm
        public Command OwnerPhoneImgVGerComm
        {
            get { return _ownerPhoneImgVGerComm; }
            set
            {
                if (object.Equals(_ownerPhoneImgVGerComm, value)) return;
                _ownerPhoneImgVGerComm = value;
                RaisePropertyChanged("OwnerPhoneImgVGerComm");
            }
        }
        #endregion


        #region Property Command OwnerMessageImgVGerComm
        public Command OwnerMessageImgVGerComm
        {
            get { return _ownerMessageImgVGerComm; }
            set
            {
                if (object.Equals(_ownerMessageImgVGerComm, value)) return;
                _ownerMessageImgVGerComm = value;
                RaisePropertyChanged("OwnerMessageImgVGerComm");
            }
        }
        #endregion

        #region Property Command LeaseCommand
        public Command LeaseCommand
        {
            get { return _leaseCommand; }
            set
            {
                if (object.Equals(_leaseCommand, value)) return;
                _leaseCommand = value;
                RaisePropertyChanged("LeaseCommand");
            }
        }
        #endregion


        #region Property SecondHandHouse model
        /// <summary>
        /// Holds the list entry from Init. Lease, LoadData and the record and follow-up commands
        /// read its RealtyID.
        /// </summary>
        public SecondHandHouse model
        {
            get
            {
                return _model;
            }
            set
            {
                if (object.Equals(_model, value))
                {
                    return;
                }
                _model = value;
                RaisePropertyChanged("model");
            }
        }
        #endregion



        #region Property bool BannerVisible
        public bool BannerVisible
        {
            get
            {
                return bannerVisible;
            }
            set
            {
                // An equal value returns early, so none of the three notifications fires.
                if (bannerVisible == value) return;
                bannerVisible = value;
                // UpImageVisible and TipVisible are computed from BannerVisible, and TipVisible
                // always equals it.
                RaisePropertyChanged("UpImageVisible");
                RaisePropertyChanged("TipVisible");
                RaisePropertyChanged("BannerVisible");
            }
        }
        #endregion


        #region Property bool UpImageVisible
        public bool UpImageVisible
        {
            get
            {
                // True when LoadData found no photos to show.
                return !BannerVisible;
            }
        }
        #endregion


        #region Property bool TipVisible
        public bool TipVisible
        {
            get
            {
                return !UpImageVisible;
            }
        }
        #endregion


        #region Property FollowUpDto dto
        public FollowUpDto dto
        {
            get
            {
                return _dto;
            }
            set
            {
                if (object.Equals(_dto, value))
                {
                    return;
                }
                _dto = value;
                RaisePropertyChanged("dto");
            }
        }
        #endregion

        #region Property string isoure
        /// <summary>
        /// Bound as the mini shop icon. The code assigns only weidian.png or Addshop.png to it.
        /// </summary>
        public string isoure
        {
            get
            {
                return _isoure;
            }
            set
            {
                if (string.Equals(_isoure, value,
               StringComparison.Ordinal))
                    return;

                _isoure = value;
                RaisePropertyChanged("isoure");
            }
        }
        #endregion


        #region Property IMiniShopMeService _miniShopMeServer
        /// <summary>
        /// This underscore-named property is backed by _miniShopServer, and the constructor assigns
        /// through it.
        /// </summary>
        public IMiniShopMeService _miniShopMeServer
        {
            get
            {
                return _miniShopServer;
            }
            set
            {
                if (Equals(_miniShopServer, value))
                {
                    return;
                }
                _miniShopServer = value;
                RaisePropertyChanged("_miniShopMeServer");
            }
        }
        #endregion


        #region Property Model community
        public CommunityInfoById community
        {
            get
            {
                return _community;
            }
            set
            {
                if (Equals(_community, value))
                {
                    return;
                }
                _community = value;
                RaisePropertyChanged("community");
            }
        }
        #endregion

        #region Property Model isadd
        public LeaseMiniShopAdd isadd
        {
            get
            {
                return _isadd;
            }
            set
            {
                if (Equals(_isadd, value))
                {
                    return;
                }
                _isadd = value;
                RaisePropertyChanged("isadd");
            }
        }
        #endregion


        #region Property string record_id
        public string record_id
        {
            get
            {
                return _recordId;
            }
            set
            {
                if (string.Equals(_recordId, value,
               StringComparison.Ordinal))
                    return;

                _recordId = value;
                RaisePropertyChanged("record_id");
            }
        }
        #endregion

        #region Property Model detailResult
        public SecondHandHouseDetailDto detailResult
        {
            get
            {
                return _detailResult;
            }
            set
            {
                if (Equals(_detailResult, value))
                {
                    return;
                }
                _detailResult = value;
                RaisePropertyChanged("detailResult");
            }
        }

        /// <summary>
        /// Set by GetDetail from addressMapUrl and passed to the map page.
        /// </summary>
        private string _map;
        /// <summary>
        /// The house source service from the constructor. It serves the follow-up checks, the photo
        /// and detail requests, the contact requests and the mini shop adds.
        /// </summary>
        private IHouseSourceService _houseSourceService;
        /// <summary>
        /// Cached mini shop id. IsAddMinishop and Lease both treat null or 0 as not in the shop.
        /// </summary>
        private int? _miniShopHouseId;
        private IMeService _meService;
        #endregion
    }
}
