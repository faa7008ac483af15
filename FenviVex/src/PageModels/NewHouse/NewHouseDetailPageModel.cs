/*
 * Backs a new-house detail page. Init takes the listing passed in, fetches its detail on a
 * background task, and turns the raw response into a display model through LoadDetail. It then
 * spreads that model over bindable properties for room layouts, banners, map links and reward
 * visibility. HouseItem is shared state: Init overwrites its name, type, price and tags from the
 * fetched detail, and the report, analytics and mini-shop handlers read it afterwards. A stored
 * mini-shop id picks the shop icon and whether the shop command adds or deletes. AddMiniShop
 * fetches the detail again first, so it acts on the server's current id rather than the one seen
 * at load.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;
using Xamarin.Forms;
using Acr.UserDialogs;
using UserDialogs = Acr.UserDialogs.UserDialogs;

namespace FenviVex.PageModels.NewHouse {
    /// <summary>
    /// Every setter below returns early when the new value equals the old one, so repeated
    /// assignments raise no PropertyChanged event. Computed properties have no setter of their own
    /// and are notified from the setter they derive from.
    /// </summary>
    public class NewHouseDetailPageModel : FenviVex.Common.BasePageModel {
        bool isDefaultImageVisible;
        /// <summary>
        /// TipLabelVisible is computed from this value and has no setter, so this setter raises its
        /// change too. Without that, a binding to the tip label would keep its first value.
        /// </summary>
        public bool DefaultImageVisible {
            set {
                if (isDefaultImageVisible == value)
                    return;
                isDefaultImageVisible = value;
                RaisePropertyChanged("TipLabelVisible");
                RaisePropertyChanged("DefaultImageVisible");
            }
            get {
                return isDefaultImageVisible;
            }
        }
        public bool TipLabelVisible {
            get {
                return !DefaultImageVisible;
            }
        }
        /// <summary>
        /// Inverse of IsShowViews and notified from that setter. It is true while Init loads,
        /// because Init clears IsShowViews before the fetch and sets it again only after a detail
        /// has been applied.
        /// </summary>
        public bool BannerLayoutVisible {
            get {
                return !IsShowViews;
            }
        }
        bool isRewardVisible;
        /// <summary>
        /// Set inside LoadDetail from the award amount and the award due time. When a due time is
        /// present, that check runs last and decides the final value.
        /// </summary>
        public bool RewardVisible {
            set {
                if (isRewardVisible == value)
                    return;
                isRewardVisible = value;
                RaisePropertyChanged("RewardVisible");
            }
            get {
                return isRewardVisible;
            }
        }
        bool isLayoutVisible;
        /// <summary>
        /// Starts true from the constructor. Init sets it false when the fetched detail has no room
        /// types, whether the list is null or empty.
        /// </summary>
        public bool LayoutVisible {
            set {
                if (isLayoutVisible == value)
                    return;
                isLayoutVisible = value;
                RaisePropertyChanged("LayoutVisible");
            }
            get {
                return isLayoutVisible;
            }
        }
        bool _isfirstHX;
        /// <summary>
        /// Becomes true only when the first room type has two or more images. issecondHXLable
        /// follows the same rule for the second room type.
        /// </summary>
        public bool isfirstHXLable {
            get { return _isfirstHX; }
            set {
                if (_isfirstHX == value)
                    return;
                _isfirstHX = value;
                RaisePropertyChanged("isfirstHXLable");
            }
        }
        bool _issecondHX;
        public bool issecondHXLable {
            get { return _issecondHX; }
            set {
                if (_issecondHX == value)
                    return;
                _issecondHX = value;
                RaisePropertyChanged("issecondHXLable");
            }
        }
        System.Collections.ObjectModel.ObservableCollection<FenviVex.Models.HouseTypeLargeImg> currentList;
        /// <summary>
        /// Image list for the first room type, filled in place by Init. CurrentList3 is later set
        /// to this same instance, so both properties refer to one collection, and later additions
        /// show through either.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<FenviVex.Models.HouseTypeLargeImg> CurrentList {
            set {
                if (object.Equals(currentList, value))
                    return;
                currentList = value;
                RaisePropertyChanged("CurrentList");
            }
            get {
                return currentList;
            }
        }
        System.Collections.ObjectModel.ObservableCollection<FenviVex.Models.HouseTypeLargeImg> currentList2;
        public System.Collections.ObjectModel.ObservableCollection<FenviVex.Models.HouseTypeLargeImg> CurrentList2 {
            set {
                if (object.Equals(currentList2, value))
                    return;
                currentList2 = value;
                RaisePropertyChanged("CurrentList2");
            }
            get {
                return currentList2;
            }
        }
        System.Collections.ObjectModel.ObservableCollection<FenviVex.Models.HouseTypeLargeImg> currentList3;
        /// <summary>
        /// Null until Init reaches a room type, because the constructor creates only CurrentList
        /// and CurrentList2. CurrentList4 behaves the same way for the second room type.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<FenviVex.Models.HouseTypeLargeImg> CurrentList3 {
            set {
                if (object.Equals(currentList3, value))
                    return;
                currentList3 = value;
                RaisePropertyChanged("CurrentList3");
            }
            get {
                return currentList3;
            }
        }
        System.Collections.ObjectModel.ObservableCollection<FenviVex.Models.HouseTypeLargeImg> currentList4;
        public System.Collections.ObjectModel.ObservableCollection<FenviVex.Models.HouseTypeLargeImg> CurrentList4 {
            set {
                if (object.Equals(currentList4, value))
                    return;
                currentList4 = value;
                RaisePropertyChanged("CurrentList4");
            }
            get {
                return currentList4;
            }
        }
        Xamarin.Forms.Command addMiniShopCommand;

        public Xamarin.Forms.Command AddMiniShopCommand {
            get { return addMiniShopCommand; }
            set {
                if (object.Equals(addMiniShopCommand, value))
                    return;
                addMiniShopCommand = value;
                RaisePropertyChanged("AddMiniShopCommand");
            }
        }
        string _miniShopImageSoure;

        /// <summary>
        /// Holds the image file name for the mini-shop icon: "weidian.png" while the house is not
        /// in the mini shop, and "Addshop.png" once it is. The constructor, IsAddMinishop and
        /// AddMiniShop set it.
        /// </summary>
        public string miniShopImageSoure {
            get { return _miniShopImageSoure; }
            set {
                if (string.Equals(_miniShopImageSoure, value, StringComparison.Ordinal))
                    return;
                _miniShopImageSoure = value;
                RaisePropertyChanged("miniShopImageSoure");
            }
        }
        FenviVex.Models.HouseDetail m_HouseDetailItem;

        /// <summary>
        /// Display model built by LoadDetail and replaced as a whole in Init. Bindings to its
        /// members therefore refresh through this one notification.
        /// </summary>
        public FenviVex.Models.HouseDetail HouseDetailItem {
            get { return m_HouseDetailItem; }
            set {
                if (object.Equals(m_HouseDetailItem, value))
                    return;
                m_HouseDetailItem = value;
                RaisePropertyChanged("HouseDetailItem");
            }
        }
        FenviVex.Models.RoomItem _firstLayout;

        /// <summary>
        /// Init changes this object's members in place rather than replacing it, so this property
        /// raises nothing when those members change. The same holds for SecondLayout.
        /// </summary>
        public FenviVex.Models.RoomItem FirstLayout {
            get { return _firstLayout; }
            set {
                if (object.Equals(_firstLayout, value))
                    return;
                _firstLayout = value;
                RaisePropertyChanged("FirstLayout");
            }
        }
        Xamarin.Forms.Command _reportCommad;

        public Xamarin.Forms.Command ReportCommand {
            get { return _reportCommad; }
            set {
                if (object.Equals(_reportCommad, value))
                    return;
                _reportCommad = value;
                RaisePropertyChanged("ReportCommand");
            }
        }
        Xamarin.Forms.Command siteMangerCommand;

        public Xamarin.Forms.Command SiteMangerCommand {
            get { return siteMangerCommand; }
            set {
                if (object.Equals(siteMangerCommand, value))
                    return;
                siteMangerCommand = value;
                RaisePropertyChanged("SiteMangerCommand");
            }
        }
        FenviVex.Models.RoomItem _secondLayout;

        public FenviVex.Models.RoomItem SecondLayout {
            get { return _secondLayout; }
            set {
                if (object.Equals(_secondLayout, value))
                    return;
                _secondLayout = value;
                RaisePropertyChanged("SecondLayout");
            }
        }

        string _realEstateType;

        public string RealEstateType {
            get { return _realEstateType; }
            set {
                if (string.Equals(_realEstateType, value, StringComparison.Ordinal))
                    return;

                _realEstateType = value;
                RaisePropertyChanged("RealEstateType");
            }
        }

        string _firstDetail;

        /// <summary>
        /// Built by Init as the layout detail and the area joined by a comma. Example: 2 rooms, 1
        /// living room, 1 bath and 89 give "2室1厅1卫,89㎡". SecondDetail is built the same way from
        /// the second room type.
        /// </summary>
        public string FirstDetail {
            get { return _firstDetail; }
            set {
                if (string.Equals(_firstDetail, value, StringComparison.Ordinal))
                    return;

                _firstDetail = value;
                RaisePropertyChanged("FirstDetail");
            }
        }
        string _secondDetail;

        public string SecondDetail {
            get { return _secondDetail; }
            set {
                if (string.Equals(_secondDetail, value, StringComparison.Ordinal))
                    return;

                _secondDetail = value;
                RaisePropertyChanged("SecondDetail");
            }
        }
        string _firstToward;

        public string FirstToward {
            get { return _firstToward; }
            set {
                if (string.Equals(_firstToward, value, StringComparison.Ordinal))
                    return;

                _firstToward = value;
                RaisePropertyChanged("FirstToward");
            }
        }
        string _secondToward;

        public string SecondToward {
            get { return _secondToward; }
            set {
                if (string.Equals(_secondToward, value, StringComparison.Ordinal))
                    return;

                _secondToward = value;
                RaisePropertyChanged("SecondToward");
            }
        }
        int total;
        public int Total {
            set {
                if (total == value)
                    return;
                total = value;
                RaisePropertyChanged("Total");
            }
            get {
                return total;
            }
        }
        /// <summary>
        /// Id copied from the listing in Init. LoadDetail, AddMiniShop's refetch and the write-back
        /// to HouseItem all use this copy. It stays 0 when Init receives no data.
        /// </summary>
        public int _houseId;
        Services.NewHouseData houseItem;
        /// <summary>
        /// Raw detail from the most recent service call, written by both LoadDetail and
        /// AddMiniShop. AddMiniShop reads its limit years, status, images and tags when building
        /// the add request.
        /// </summary>
        Services.NewHouseDetailDto _result;

        /// <summary>
        /// Listing passed in as init data. Init rewrites most of its fields from the fetched
        /// detail, GoReport appends the business circle to its name, and the analytics events read
        /// its name and id.
        /// </summary>
        public Services.NewHouseData HouseItem {
            get { return houseItem; }
            set {
                if (object.Equals(houseItem, value))
                    return;
                houseItem = value;
                RaisePropertyChanged("HouseItem");
            }
        }
        Xamarin.Forms.Command _seeAllLayoutCommand;

        public Xamarin.Forms.Command SeeAllLayoutCommand {
            get { return _seeAllLayoutCommand; }
            set {
                if (object.Equals(_seeAllLayoutCommand, value))
                    return;
                _seeAllLayoutCommand = value;
                RaisePropertyChanged("SeeAllLayoutCommand");
            }
        }
        System.Collections.ObjectModel.ObservableCollection<FenviVex.Models.LayoutData> layoutList;

        public System.Collections.ObjectModel.ObservableCollection<FenviVex.Models.LayoutData> LayoutList {
            get { return layoutList; }
            set {
                if (object.Equals(layoutList, value))
                    return;
                layoutList = value;
                RaisePropertyChanged("LayoutList");
            }
        }
        System.Collections.Concurrent.ConcurrentBag<FenviVex.Models.Banner> bannerList;

        /// <summary>
        /// Replaced as a whole by Init only after the new bag is filled, so bindings see the
        /// finished set in one change. Each banner's command passes this bag to the image browser.
        /// </summary>
        public System.Collections.Concurrent.ConcurrentBag<FenviVex.Models.Banner> BannerList {
            get { return bannerList; }
            set {
                if (object.Equals(bannerList, value))
                    return;
                bannerList = value;
                RaisePropertyChanged("BannerList");
            }
        }
        FenviVex.Services.INewHouseService _newHouseService;
        FenviVex.Services.MiniShop.IMiniShopMeService _miniShopMeServer;

        /// <summary>
        /// The m mini shop me server.
        /// </summary>
        FenviVex.Services.MiniShop.IMiniShopMeService m_MiniShopMeServer {
            get { return _miniShopMeServer; }
            set {
                if (object.Equals(_miniShopMeServer, value))
                    return;
                _miniShopMeServer = value;
                RaisePropertyChanged("_miniShopMeServer");
            }
        }
        /// <summary>
        /// Last response from the add call. AddMiniShop reads isAdd and ErrorMessage on it to
        /// choose between the success toast and the error alert.
        /// </summary>
        FenviVex.Services.MiniShopAdd _isadd;
        public FenviVex.Services.MiniShopAdd isadd {
            get { return _isadd; }
            set {
                if (object.Equals(_isadd, value))
                    return;
                _isadd = value;
                RaisePropertyChanged("isadd");
            }
        }
        /// <summary>
        /// Mini-shop entry id from the server. Null or 0 means the house is not in the mini shop.
        /// Any other value marks it as added and is the id passed to DeleteList.
        /// </summary>
        int? _miniShopHouseId;
        string _addressMapUrl;
        /// <summary>
        /// Copied from the detail in Init and passed to the map page by MapImageVTapGerCommandFunc.
        /// If the load failed, Init returns before setting it, so it stays null.
        /// </summary>
        public string addressMapUrl {
            get { return _addressMapUrl; }
            set {
                if (string.Equals(_addressMapUrl, value, StringComparison.Ordinal))
                    return;
                _addressMapUrl = value;
                RaisePropertyChanged("addressMapUrl");
            }
        }
        Xamarin.Forms.Command mapImageVTapGerCommand;
        public Xamarin.Forms.Command MapImageVTapGerCommand {
            get { return mapImageVTapGerCommand; }
            set {
                if (object.Equals(mapImageVTapGerCommand, value))
                    return;
                mapImageVTapGerCommand = value;
                RaisePropertyChanged("MapImageVTapGerCommand");
            }

        }
        string _salesAddressMapUrl;
        public string salesAddressMapUrl {
            get { return _salesAddressMapUrl; }
            set {
                if (string.Equals(_salesAddressMapUrl, value, StringComparison.Ordinal))
                    return;
                _salesAddressMapUrl = value;
                RaisePropertyChanged("salesAddressMapUrl");
            }
        }
        Xamarin.Forms.Command mapSalesImageVTapGerCommand;
        public Xamarin.Forms.Command MapSalesImageVTapGerCommand {
            get { return mapSalesImageVTapGerCommand; }
            set {
                if (object.Equals(mapSalesImageVTapGerCommand, value))
                    return;
                mapSalesImageVTapGerCommand = value;
                RaisePropertyChanged("MapSalesImageVTapGerCommand");
            }
        }

        bool _isShowViews;
        /// <summary>
        /// False while loading and true once Init has applied a detail. Its setter also raises
        /// BannerLayoutVisible, which is computed as the inverse.
        /// </summary>
        public bool IsShowViews {
            get { return _isShowViews; }
            set {
                if (_isShowViews == value)
                    return;
                _isShowViews = value;
                RaisePropertyChanged("BannerLayoutVisible");
                RaisePropertyChanged("IsShowViews");
            }
        }
        bool _isShowBottom;
        /// <summary>
        /// True by default. Init sets it false when the listing arrived from the report flow.
        /// </summary>
        public bool IsShowBottom {
            get { return _isShowBottom; }
            set {
                if (_isShowBottom == value)
                    return;
                _isShowBottom = value;
                RaisePropertyChanged("IsShowBottom");
            }
        }
        string _currentText;
        public string currentText {
            get { return _currentText; }
            set {
                if (string.Equals(_currentText, value, StringComparison.Ordinal))
                    return;
                _currentText = value;
                RaisePropertyChanged("currentText");
            }
        }
        /// <summary>
        /// Puts the page in a known state before Init. It creates an empty listing, empty layouts
        /// and an empty detail so bindings have non-null targets, and wires each command to its
        /// handler. It sets the not-added shop icon and clears the multi-image flags. CurrentList3
        /// and CurrentList4 are left null.
        /// </summary>
        public NewHouseDetailPageModel(FenviVex.Services.INewHouseService newHouseService, FenviVex.Services.MiniShop.IMiniShopMeService miniShopMeServer) {
            DefaultImageVisible = false;
            LayoutVisible = true;
            RewardVisible = false;
            m_MiniShopMeServer = miniShopMeServer;
            HouseItem = new Services.NewHouseData();
            FirstLayout = new FenviVex.Models.RoomItem();
            SecondLayout = new FenviVex.Models.RoomItem();
            ReportCommand = new Xamarin.Forms.Command(GoReport);
            SiteMangerCommand = new Xamarin.Forms.Command(SiteManger);
            Total = 0;
            _newHouseService = newHouseService;
            HouseDetailItem = new FenviVex.Models.HouseDetail();
            BannerList = new System.Collections.Concurrent.ConcurrentBag<FenviVex.Models.Banner>();
            SeeAllLayoutCommand = new Xamarin.Forms.Command(GoAllLayout);
            MapImageVTapGerCommand = new Xamarin.Forms.Command(MapImageVTapGerCommandFunc);
            MapSalesImageVTapGerCommand = new Xamarin.Forms.Command(MapSalesImageVTapGerCommandFunc);
            CurrentList = new System.Collections.ObjectModel.ObservableCollection<FenviVex.Models.HouseTypeLargeImg>();
            CurrentList2 = new System.Collections.ObjectModel.ObservableCollection<FenviVex.Models.HouseTypeLargeImg>();
            AddMiniShopCommand = new Xamarin.Forms.Command(AddMiniShop);
            miniShopImageSoure = "weidian.png";
            isfirstHXLable = false;
            issecondHXLable = false;
            IsShowBottom = true;
        }
        /// <summary>
        /// Pushes the map page non-modally, with the project address URL as its init data.
        /// MapSalesImageVTapGerCommandFunc does the same with the sales address URL.
        /// </summary>
        void MapImageVTapGerCommandFunc() {
            CoreMethods.PushPageModel<FenviVex.PageModels.MapViewPageModel>(addressMapUrl, false, Animate);
        }
        void MapSalesImageVTapGerCommandFunc() {
            CoreMethods.PushPageModel<FenviVex.PageModels.MapViewPageModel>(salesAddressMapUrl, false, Animate);
        }
        /// <summary>
        /// Records the analytics event before checking the phone, so the tap is counted even when
        /// no number exists. A null or empty phone shows an alert and stops there. Otherwise a
        /// label built from the manager's name is passed with the number to CallingFunc.
        /// </summary>
        void SiteManger(object obj) {
            Dictionary<string, string> event_params = new Dictionary<string, string>();
            event_params.Add("楼盘名称", HouseItem.HouseName);
            event_params.Add("新房id", HouseItem.HouseId.ToString());
            UmengAnalytics.TrackEvent("新房详情-联系案场", event_params);
            if (string.IsNullOrEmpty(HouseDetailItem.SiteManagerPhone)) {
                CoreMethods.DisplayAlert("", "案场经理没有留下手机号码", "确认");
                return;
            }
            CallingFunc("案场经理:" + HouseDetailItem.SiteManager, HouseDetailItem.SiteManagerPhone);
        }
        /// <summary>
        /// Records the analytics event, then pushes the report page with the shared listing as its
        /// init data. Any exception in these steps shows a generic alert instead of navigating.
        /// </summary>
        void GoReport() {
            try {
                Dictionary<string, string> event_params = new Dictionary<string, string>();
                event_params.Add("楼盘名称", HouseItem.HouseName);
                event_params.Add("新房id", HouseItem.HouseId.ToString());
                UmengAnalytics.TrackEvent("新房详情-报备客户", event_params);
                // Mutates the shared HouseItem name before pushing it. A name that already ends with
                // the suffix is kept, so "A" with circle "B" becomes "A-[B]" on every tap. The
                // analytics event above records the name before this change.
                string circleSuffix = string.Format("-[{0}]", HouseItem.BusinessCircleName);
                if (HouseItem.HouseName == null || !HouseItem.HouseName.EndsWith(circleSuffix, StringComparison.Ordinal))
                    HouseItem.HouseName = string.Format("{0}-[{1}]", HouseItem.HouseName, HouseItem.BusinessCircleName);
                CoreMethods.PushPageModel<NewHouseReportPageModel>(HouseItem, false, Animate);
            } catch (Exception) {
                CoreMethods.DisplayAlert("", "发生异常", "OK");
            }
        }
        /// <summary>
        /// Every banner's BrowserCommand calls this. The browser page receives the whole banner bag
        /// and currentText, with IsNew set, as one LargeImage model.
        /// </summary>
        void GoLargeImagePage(object item) {
            FenviVex.Models.LargeImage model = new FenviVex.Models.LargeImage();
            model.BannerList = BannerList;
            model.IsNew = true;
            model.currentText = currentText;
            CoreMethods.PushPageModel<PhonoBrowserPageModel>(model, false, Animate);
        }
        /// <summary>
        /// Passes the raw room list from the detail. It is null when the server sent no room types.
        /// </summary>
        void GoAllLayout() {
            CoreMethods.PushPageModel<FenviVex.PageModels.NewHouse.AllLayoutPageModel>(HouseDetailItem.RoomList, false, Animate);
        }
        /// <summary>
        /// Runs in a fixed order. It first takes the listing and id, then clears IsShowViews and
        /// shows the busy indicator, then fetches off the UI thread, and applies the result only
        /// after that wait. Because the method is async void, callers cannot await it, and the page
        /// fills in later.
        /// </summary>
        public async override void Init(object initData) {
            base.Init(initData);
            // With null init data, HouseItem keeps the constructor's empty listing and _houseId
            // stays 0, so the detail request is made for id 0.
            if (initData != null) {
                HouseItem = initData as Services.NewHouseData;
                _houseId = HouseItem.HouseId;
                // Listings opened from the report flow hide the bottom bar.
                if (HouseItem.IsFromReport) {
                    IsShowBottom = false;
                }
            }
            FenviVex.Models.HouseDetail result = new FenviVex.Models.HouseDetail();
            IsShowViews = false;
            // The indicator is shown through the main-thread dispatcher and hidden the same way in
            // the continuation, because the continuation may run on a pool thread.
            Device.BeginInvokeOnMainThread(() => {
                ShowBusyIndicator("加载中");
            });
           // The continuation runs whether LoadDetail finishes or throws, and awaiting it never
           // rethrows. If the load fails, the busy indicator is still hidden, an alert is shown
           // and the page is not filled.
           bool loadFailed = false;
           await Task.Run(async () => {
                result = await LoadDetail(_houseId);
                return;
            }).ContinueWith(second => {
                loadFailed = second.IsFaulted;
                Device.BeginInvokeOnMainThread(() => {
                    HideBusyIndicator();
                });
            });
            if (loadFailed) {
                await CoreMethods.DisplayAlert("", "发生异常", "OK");
                return;
            }
            try {
                // LoadDetail always returns an object, so result is not null on this path. When
                // the service returned nothing, the page receives an empty HouseDetail, and both
                // the room and banner sections take their empty branches.
                HouseDetailItem = result;
                if (result != null) {
                    addressMapUrl = result.addressMapUrl;
                    salesAddressMapUrl = result.salesAddressMapUrl;
                }
                if (HouseDetailItem != null) {
                    RealEstateType = HouseDetailItem.RealEstateType;
                    if (HouseDetailItem.RoomList != null) {
                        if (HouseDetailItem.RoomList.Count > 0) {
                            // Only the first two room types are shown on this page. The remaining
                            // ones are reached through SeeAllLayoutCommand.
                            var layout = HouseDetailItem.RoomList [0];
                            FirstLayout.Name = layout.roomName + "户型";
                            FirstLayout.Id = layout.id;
                            // Example: roomTypeNum 2, living 1 and bath 1 give "2室1厅1卫". An area
                            // of 89 gives a TotalArea of "89㎡".
                            FirstLayout.Detail = string.Format("{0}室{1}厅{2}卫", layout.roomTypeNum, layout.living, layout.bath);
                            FirstLayout.TotalArea = layout.totalArea + "㎡";
                            if (layout.imageUrls != null) {
                                if (layout.imageUrls.Count > 0) {
                                    // The first URL becomes the cover, and every URL, the first
                                    // included, goes into the large-image list. new Uri throws on
                                    // a malformed URL, which lands in the catch below and skips
                                    // the rest of Init, including IsAddMinishop.
                                    FirstLayout.ImageUrl = new Uri(layout.imageUrls [0]);
                                    foreach (var str in layout.imageUrls) {
                                        CurrentList.Add(new FenviVex.Models.HouseTypeLargeImg() {
                                            ImageUrl = new Uri(str)
                                        });
                                    }
                                }
                            }
                            // The flag needs two or more images. A single image leaves it false.
                            if (CurrentList.Count > 1) {
                                isfirstHXLable = true;
                            }
                            //显示第一个户型
                            CurrentList3 = CurrentList;
                            FirstLayout.Status = layout.status;
                            FirstToward = layout.toward;
                            FirstDetail = string.Format("{0},{1}", FirstLayout.Detail, FirstLayout.TotalArea);
                            if (HouseDetailItem.RoomList.Count > 1) {
                                var layout2 = HouseDetailItem.RoomList [1];
                                SecondLayout.Name = layout2.roomName + "户型";
                                SecondLayout.Id = layout2.id;
                                SecondLayout.Detail = string.Format("{0}室{1}厅{2}卫", layout2.roomTypeNum, layout2.living, layout2.bath);
                                SecondLayout.TotalArea = layout2.totalArea + "㎡";
                                if (layout2.imageUrls != null) {
                                    if (layout2.imageUrls.Count > 0) {
                                        SecondLayout.ImageUrl = new Uri(layout2.imageUrls [0]);
                                        foreach (var str in layout2.imageUrls) {
                                            CurrentList2.Add(new FenviVex.Models.HouseTypeLargeImg() {
                                                ImageUrl = new Uri(str)
                                            });
                                        }
                                    }
                                }
                                if (CurrentList2.Count > 1) {
                                    issecondHXLable = true;
                                }
                                //显示第二个户型
                                CurrentList4 = CurrentList2;
                                SecondToward = layout2.toward;
                                SecondDetail = string.Format("{0},{1}", SecondLayout.Detail, SecondLayout.TotalArea);
                                SecondLayout.Status = layout2.status;
                            }
                        }
                        LayoutVisible = true;
                    }
                    // A list that is present but empty first sets LayoutVisible true above and
                    // then false here. The end state is false for both a null list and an empty
                    // one.
                    if (HouseDetailItem.RoomList == null || HouseDetailItem.RoomList.Count <= 0) {
                        LayoutVisible = false;
                    }
                    // Only entries with a non-empty image URL become banners, so Total can be
                    // smaller than the server's image count. DefaultImageVisible is decided from
                    // the server list itself, before this filtering.
                    var c_banner_list = new System.Collections.Concurrent.ConcurrentBag<FenviVex.Models.Banner>();
                    if (HouseDetailItem.BannerList != null)
                        HouseDetailItem.BannerList.Reverse();
                    if (HouseDetailItem.BannerList != null && HouseDetailItem.BannerList.Count != 0) {
                        foreach (var item in HouseDetailItem.BannerList) {
                            if (!string.IsNullOrEmpty(item.imageUrl)) {
                                FenviVex.Models.Banner banner = new FenviVex.Models.Banner() {
                                    ImageUrl = new Uri(item.imageUrl),
                                    Type = item.type,
                                    Id = item.id.ToString()
                                };
                                banner.BrowserCommand = new Xamarin.Forms.Command(GoLargeImagePage);
                                c_banner_list.Add(banner);
                            }
                        }
                    } else {
                        DefaultImageVisible = true;
                    }
                    Total = c_banner_list.Count;
                    BannerList = c_banner_list;
                    // HouseImage is taken from the first banner in the bag's enumeration order,
                    // and only when at least one banner exists.
                    if (BannerList.Count != 0) {
                        HouseItem.HouseImage = BannerList.ToList() [0].ImageUrl;
                    }
                    // These writes replace the fields the listing arrived with, so later report
                    // and mini-shop taps send the fetched name, type, price and tags. HouseName
                    // becomes the bare project name, which GoReport then extends.
                    HouseItem.HouseId = _houseId;
                    HouseItem.HouseStatus = HouseDetailItem.Status;
                    HouseItem.HouseName = HouseDetailItem.RealEstateName;
                    HouseItem.HouseType = HouseDetailItem.RealEstateType;
                    HouseItem.HouseDetail = HouseDetailItem.DetailInfo;
                    HouseItem.BusinessCircleName = HouseDetailItem.BusinessCircleName;
                    HouseItem.HousePrice = HouseDetailItem.RealEstatePrice;
                    HouseItem.Tag1 = string.IsNullOrEmpty(HouseDetailItem.Tag1) ? "" : HouseDetailItem.Tag1;
                    HouseItem.Tag2 = string.IsNullOrEmpty(HouseDetailItem.Tag2) ? "" : HouseDetailItem.Tag2;
                    IsShowViews = true;
                }
            } catch (Exception) {
                HideBusyIndicator();
                return;
            }
            // Runs last, so the icon reflects the id LoadDetail stored in _miniShopHouseId.
            IsAddMinishop();
        }
        /// <summary>
        /// Fetches the raw detail, keeps it in _result and its mini-shop id in _miniShopHouseId,
        /// and maps it into a new HouseDetail. Missing text fields become "--", and missing numbers
        /// become 0. When the service returns null, the empty HouseDetail is returned as it is.
        /// </summary>
        async Task<FenviVex.Models.HouseDetail> LoadDetail(int id) {
            _result = await _newHouseService.GetNewHouseDetail(id);
            FenviVex.Models.HouseDetail result = new FenviVex.Models.HouseDetail();
            if (_result != null) {
                _miniShopHouseId = _result.miniShopHouseId;
                result.BannerList = _result.images;
                result.RealEstateName = _result.name;
                result.RealEstateType = string.IsNullOrEmpty(_result.propertyType) ? "--" : _result.propertyType;
                if (!string.IsNullOrEmpty(_result.price)) {
                    // Example: a price of "5800" becomes "5800元/㎡". Both "0" and an empty price
                    // become the no-price text, which AddMiniShop compares against.
                    result.RealEstatePrice = _result.price == "0" ? "暂无价格" : (_result.price + "元/㎡");
                } else {
                    result.RealEstatePrice = "暂无价格";
                }
                result.Address = _result.address;
                result.SettlementDate = string.IsNullOrEmpty(_result.timeDelivery) ? "--" : FenviVex.Common.UIFactory.SetDatetime(_result.timeDelivery);
                result.OpenDate = string.IsNullOrEmpty(_result.timeOpen) ? "--" : FenviVex.Common.UIFactory.SetDatetime(_result.timeOpen);
                result.addressMapUrl = _result.addressMapUrl;
                // A count the server leaves null is shown as 0.
                result.NumberOfInterestedClients = _result.numberOfInterestedClients.GetValueOrDefault();
                result.NumberOfMyClients = _result.numberOfMyClients.GetValueOrDefault();
                result.NumberOfVisitedClients = _result.numberOfVisitedClients.GetValueOrDefault();
                string layout_type = "";
                if (_result.roomTypes != null && _result.roomTypes.Count > 0) {
                    result.LayoutCount = _result.roomTypes.Count;
                    result.RoomList = _result.roomTypes;
                    // Rooms are grouped by roomTypeNum in order of first appearance, and each
                    // group's areas are listed in ascending order, separated by "/". A comma
                    // follows each group's last area, except when the final group holds a single
                    // area. Example: rooms (2, 89), (2, 75), (3, 120) give "2居-75㎡/89㎡,3居-120㎡".
                    var groupLayout = result.RoomList.GroupBy(x => x.roomTypeNum).ToList();
                    for (int i = 0; i < groupLayout.Count(); i++) {
                        layout_type += string.Format("{0}居-", groupLayout [i].Key);
                        var grouplist = result.RoomList.OrderBy(x => x.totalArea).Where(x => x.roomTypeNum == groupLayout [i].Key).ToList();
                        for (int j = 0; j < grouplist.Count; j++) {
                            if (j == grouplist.Count - 1) {
                                if (j == 0) {
                                    if (i == groupLayout.Count - 1) {
                                        layout_type += string.Format("{0}㎡", grouplist [j].totalArea);
                                    } else {
                                        layout_type += string.Format("{0}㎡,",grouplist [j].totalArea);
                                    }
                                }else {
                                layout_type += string.Format("{0}㎡,",grouplist [j].totalArea);
                                }
                            } else {
                                layout_type += string.Format("{0}㎡/",grouplist [j].totalArea);
                            }
                        }
                    }
                }
                result.LayoutType = string.IsNullOrEmpty(layout_type) ? "--" : layout_type;
                string min_max_str = "";
                string minandmax = "";
                // RoomList is assigned only when the server sent at least one room type. A
                // non-null list here therefore always has an entry, and FirstOrDefault returns a
                // real item.
                if (result.RoomList != null) {
                    if (result.RoomList.Count >= 2) {
                        min_max_str = result.RoomList.FirstOrDefault().typeName + "-" + result.RoomList.LastOrDefault().typeName;
                    } else {
                        min_max_str = result.RoomList.FirstOrDefault().typeName;
                    }
                    if (result.RoomList.Count >= 2) {
                        // Example: areas of 75, 89 and 120 give "75-120㎡", and a single room of 89
                        // gives "89㎡".
                        minandmax = result.RoomList.Select(x => x.totalArea).Min() + "-" + result.RoomList.Select(x => x.totalArea).Max() + "㎡";
                    } else {
                        minandmax = result.RoomList.Select(x => x.totalArea).FirstOrDefault()+ "㎡";
                    }
                }
                result.DetailInfo = minandmax;
                if (result.RealEstateType == "商铺" || result.RealEstateType == "写字楼") {
                    result.DetailInfo = minandmax;
                }
                result.Status = string.IsNullOrEmpty(_result.status) ? "--" : _result.status;
                result.Property = string.IsNullOrEmpty(_result.limitYears) ? "--" : _result.limitYears + "年";
                // A null awardAmount gives just the unit suffix, because ToString on an empty
                // nullable returns an empty string.
                result.Money = _result.awardAmount.ToString() + "元";
                result.StopDate = string.IsNullOrEmpty(_result.timeAwardDue) ? "--" : FenviVex.Common.UIFactory.SetDatetime(_result.timeAwardDue);
                // A positive award turns the reward row on. When a due time exists, the block
                // below overrides that result either way.
                if (_result.awardAmount.HasValue && _result.awardAmount > 0) {
                    RewardVisible = true;
                }
                if (!string.IsNullOrEmpty(_result.timeAwardDue)) {
                    DateTime dt1 = DateTime.Parse(_result.timeAwardDue);
                    // Today is rebuilt from its short date string, which drops the time of day, so
                    // the comparison is made against midnight. Example: a due time at noon today
                    // is 0.5 days ahead and shows the reward, while a due time of midnight today
                    // gives 0 and hides it. A string that DateTime.Parse cannot read faults the
                    // load task.
                    DateTime dt2 = DateTime.Parse(DateTime.Now.ToShortDateString());
                    TimeSpan span = dt1.Subtract(dt2);
                    if (span.TotalDays > 0) {
                        RewardVisible = true;
                    } else {
                        RewardVisible = false;
                    }
                }
                // Only the first four tags are mapped. Any later tags are ignored.
                if (_result.tags != null) {
                    for (int i = 0; i < _result.tags.Count; i++) {
                        switch (i) {
                            case 0:
                                result.Tag1 = _result.tags [i].ToString();
                                break;
                            case 1:
                                result.Tag2 = _result.tags [i].ToString();
                                break;
                            case 2:
                                result.Tag3 = _result.tags [i].ToString();
                                break;
                            case 3:
                                result.Tag4 = _result.tags [i].ToString();
                                break;
                        }
                    }
                }
                result.SaleadAddress = string.IsNullOrEmpty(_result.salesAddress) ? "--" : _result.salesAddress;
                // Follows the same range rule as DetailInfo, but works from the raw room types.
                // One room gives "89㎡", several give the "min-max㎡" range, and none or null give
                // "--".
                if (_result.roomTypes != null) {
                    if (_result.roomTypes.Count == 1) {
                        result.HuXingArea = string.Format("{0}㎡", _result.roomTypes.FirstOrDefault().totalArea);
                    } else if (_result.roomTypes.Count >= 2) {
                        result.HuXingArea = string.Format("{0}-{1}㎡", _result.roomTypes.Select(x => x.totalArea).Min(), _result.roomTypes.Select(x => x.totalArea).Max());
                    } else if (_result.roomTypes.Count == 0) {
                        result.HuXingArea = "--";
                    }
                } else {
                    result.HuXingArea = "--";
                }
                result.BulidType = string.IsNullOrEmpty(_result.fLoorType) ? "--" : _result.fLoorType;
                result.DecorationSituation = string.IsNullOrEmpty(_result.decoration) ? "--" : _result.decoration;
                result.Developer = string.IsNullOrEmpty(_result.vendor) ? "--" : _result.vendor;
                result.WuYeCompany = string.IsNullOrEmpty(_result.propertyCompany) ? "--" : _result.propertyCompany;
                // Example: a construction area of 12345.678 becomes "12345.68㎡".
                result.BulidArea = _result.constructionArea.HasValue ? Math.Round(_result.constructionArea.Value,2) +"㎡":"--";
                result.Total = _result.totalNumber.GetValueOrDefault();
                result.RongJiLv = _result.volumeRatio.GetValueOrDefault();
                result.LvHuaLv = _result.greenRate.GetValueOrDefault();
                result.CheWeiShu = _result.parkingNumber.GetValueOrDefault();
                result.CheWeiBi = string.IsNullOrEmpty(_result.parkingRates) ? "--" : _result.parkingRates;
                result.WuYeFei = _result.propertyManagementFee;
                result.salesAddressMapUrl = _result.salesAddressMapUrl;
                result.SellingPoint = _result.SellingPoint;
                result.Traffic = _result.Traffic;
                result.Around = _result.Around;
                result.SiteManagerPhone = _result.siteManagerPhone;
                result.SiteManager = _result.siteManager;
                result.BusinessCircleId = _result.BusinessCircleId;
                result.BusinessCircleName = _result.BusinessCircleName;
            }
            return result;
        }

        /// <summary>
        /// Sets the added icon when the stored id is neither null nor 0. It never sets the default
        /// icon, so the not-added case relies on the constructor's value.
        /// </summary>
        public void IsAddMinishop() {
            if (_miniShopHouseId != null) {
                if (_miniShopHouseId != 0) {
                    miniShopImageSoure = "Addshop.png";
                }
            }
        }

        /// <summary>
        /// Toggles the house in the mini shop. It checks the network, records the tap, shows the
        /// busy indicator and fetches the detail again, so the decision uses the server's current
        /// id. If that fetch returns null, the id from the earlier load decides.
        /// </summary>
        private async void AddMiniShop()
        {

            if (await CheckNetWork(true) != true)
            {
                return;
            }
            // 友盟统计事件
            Dictionary<string, string> event_params = new Dictionary<string, string>();
            event_params.Add("楼盘名称", HouseItem.HouseName);
            event_params.Add("新房id", HouseItem.HouseId.ToString());
            UmengAnalytics.TrackEvent("新房详情-加入微店", event_params);
            ShowBusyIndicator("加载中");
            _result = await _newHouseService.GetNewHouseDetail(_houseId);
            if (_result != null)
            {
                _miniShopHouseId = _result.miniShopHouseId;
            }
            // Null or 0 means the house is not yet added, so the add payload is built. Any other
            // id leads to deletion.
            if (!(_miniShopHouseId != null && _miniShopHouseId != 0))
            {
                FenviVex.Models.MiniShopDataModel minishop_data = new FenviVex.Models.MiniShopDataModel();
                if (HouseItem != null)
                {
                    minishop_data.sourceId = HouseItem.HouseId.ToString();
                    minishop_data.name = HouseItem.HouseName;
                    minishop_data.businessCircle = HouseDetailItem.BusinessCircleName;
                    minishop_data.propertyType = HouseItem.HouseType;
                    if(HouseItem.HousePrice=="暂无价格")
                       minishop_data.unitPrice = 0.0;
                    minishop_data.unitPrice = FenviVex.Common.StringUtils.String2Double(HouseItem.HousePrice);
                    minishop_data.roomType = HouseDetailItem.HuXingArea;
                    minishop_data.tags = new List<string>();
                    // Year limit, sale status, images and tags come from the raw response in
                    // _result. Tags are copied inside the image check, so a response with no
                    // images sends no tags.
                    if (_result != null)
                    {
                        int parsedYearLimit;
                        if (_result.limitYears != null && _result.limitYears != "--" && Int32.TryParse(_result.limitYears, out parsedYearLimit))
                        {
                            // Parses the raw server value, not HouseDetailItem.Property, which
                            // carries the "年" suffix. A non-numeric value is skipped.
                            minishop_data.yearLimit = parsedYearLimit;
                        }
                        minishop_data.saleStatus = _result.status;
                        minishop_data.images = new List<FenviVex.Models.ImagesUrlType>();
                        if (_result.images != null && _result.images.Count > 0)
                        {
                            foreach (Services.ImagesItem item in _result.images)
                            {
                                // Null image entries and images without a URL are left out of the
                                // payload.
                                if (item != null && item.imageUrl != null)
                                {
                                    minishop_data.images.Add(new FenviVex.Models.ImagesUrlType() { imageUrl = item.imageUrl, type = item.type });
                                }
                            }
                            if (_result.tags != null)
                            foreach (string str in _result.tags)
                            {
                                minishop_data.tags.Add(str);
                            }
                        }
                    }
                    minishop_data.project = new FenviVex.Models.ProjectContent();
                    if (HouseDetailItem != null)
                    {
                        minishop_data.project.address = HouseDetailItem.SaleadAddress;
                        minishop_data.project.propertyType = HouseDetailItem.BulidType;
                        minishop_data.project.roomType = HouseDetailItem.HuXingArea;
                        minishop_data.project.propertyCompany = HouseDetailItem.WuYeCompany;
                        minishop_data.project.constructionArea = System.Convert.ToDouble(FenviVex.Common.StringUtils.String2Int(HouseDetailItem.BulidArea));
                        minishop_data.project.totalNumber = HouseDetailItem.Total;
                        minishop_data.project.parkingNumber = HouseDetailItem.CheWeiShu;
                        minishop_data.project.parkingRates = HouseDetailItem.CheWeiBi;
                        minishop_data.project.volumeRatio = HouseDetailItem.RongJiLv;
                        minishop_data.project.greenRatio = HouseDetailItem.LvHuaLv;
                        minishop_data.project.decorationType = HouseDetailItem.DecorationSituation;
                        minishop_data.project.propertyManagementFee = HouseDetailItem.WuYeFei;
                        minishop_data.project.vendor = HouseDetailItem.Developer;
                    }
                    // An empty tag list is sent as null rather than as an empty list.
                    if (minishop_data.tags.Count == 0)
                    {
                        minishop_data.tags = null;
                    }
                    // The network is checked again right before the request. If that check fails,
                    // no add request is made.
                    if (await CheckNetWork(true) == true)
                    {
                        isadd = await _newHouseService.AddMiniShop(minishop_data);
                    }
                    // On success the icon switches and the indicator is hidden before the toast.
                    // On a refusal the server's message appears in an alert. The HideBusyIndicator
                    // after this block covers both that path and the no-response path.
                    if (isadd != null)
                    {
                        if (isadd.isAdd)
                        {
                            miniShopImageSoure = "Addshop.png";
                            HideBusyIndicator();
                            await ShowToactIndicator("成功加入微店");
                        }
                        else
                        {
                            await CoreMethods.DisplayAlert("", isadd.ErrorMessage, "确定");
                        }
                    }
                }
                HideBusyIndicator();
            }
            else
            {
                // The icon is reset only after a successful delete. The id used
                // for deletion is the one just fetched, not the one from page load.
                var delete = await _miniShopMeServer.DeleteList(_miniShopHouseId);
                if (delete != null)
                {
                    if (delete.isSuccessfulDelete)
                    {
                        miniShopImageSoure = "weidian.png";
                        HideBusyIndicator();
                        await ShowToactIndicator("取消加入微店");
                    }
                    else
                    {
                        HideBusyIndicator();
                        await CoreMethods.DisplayAlert("", delete.ErrorMessage, "确定");
                    }
                }
                else
                {
                    HideBusyIndicator();
                }
            }

        }
    }
}
