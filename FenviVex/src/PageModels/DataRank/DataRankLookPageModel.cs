/*
 * Drives a three-tab ranking screen whose tabs are named Declaration, TakeLook and
 * PhysicalActivity. Each tab handler recolours the tab headers, toggles layout visibility, then
 * starts an async loader. The loader checks the network, fetches a ranking from IDataRankService
 * and fills the shared header properties (prompt, slogan, own avatar, name, rank and data). It
 * then fills listValueModel for the first two tabs or movementListModel for PhysicalActivity. The
 * highlight colour on a tab's line colour is the only record of which tab is active, so Refresh
 * and the navigation commands compare the line colours with it to decide what to reload or open.
 */
using FenviVex.Common;
using FenviVex.Models;
using FenviVex.Services.DataRank;
using Plugin.Settings;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.PlatformConfiguration;
using FenviVex.PageModels.HouseSource;
using FenviVex.PageModels.NewHouse;
using FenviVex.PageModels.ClientSource;
using Acr.UserDialogs;
using FenviVex.PageModels.MiniShop;
using FenviVex.PageModels.News;
using FenviVex.Services.ClientSource;

namespace FenviVex.PageModels.DataRank
{
    /// <summary>
    /// Uses ShowBusyIndicator, HideBusyIndicator, CheckNetWork, CoreMethods, Animate and
    /// FooterLabel, none of which are defined in this class.
    /// </summary>
    public class DataRankLookPageModel : BasePageModel
    {
        /// <summary>
        /// Every bindable property below uses one pattern: the setter returns early when the new
        /// value equals the stored one, so bindings get PropertyChanged only on a real change.
        /// Commands and colours go through object.Equals, strings through ordinal comparison.
        /// </summary>
        Command _declarationcommand;
        public Command DeclarationCommand { get => _declarationcommand; set { if (Equals(_declarationcommand, value)) return; _declarationcommand = value; RaisePropertyChanged("DeclarationCommand"); } }

        Command _takelookCommand;
        public Command TakeLookCommand { get => _takelookCommand; set { if (Equals(_takelookCommand, value)) return; _takelookCommand = value; RaisePropertyChanged("TakeLookCommand"); } }

        Command _physicalactivityCommand;
        public Command PhysicalActivityCommand { get => _physicalactivityCommand; set { if (Equals(_physicalactivityCommand, value)) return; _physicalactivityCommand = value; RaisePropertyChanged("PhysicalActivityCommand"); } }

        /// <summary>
        /// The tab line colours double as tab state. A line colour equal to "#ffa509" marks its tab
        /// as active, and Refresh, Underst, FocusOn and FollowUp all test for that exact value.
        /// </summary>
        Color _declarationtxtcolor;
        public Color DeclarationTxtColor { get => _declarationtxtcolor; set { if (Equals(_declarationtxtcolor, value)) return; _declarationtxtcolor = value; RaisePropertyChanged("DeclarationTxtColor"); } }

        Color _declarationlinecolor;
        public Color DeclarationLineColor { get => _declarationlinecolor; set { if (Equals(_declarationlinecolor, value)) return; _declarationlinecolor = value; RaisePropertyChanged("DeclarationLineColor"); } }

        Color _taketxtcolor;
        public Color TakeLookTxtColor { get => _taketxtcolor; set { if (Equals(_taketxtcolor, value)) return; _taketxtcolor = value; RaisePropertyChanged("TakeLookTxtColor"); } }

        Color _takelinecolor;
        public Color TakeLookLineColor { get => _takelinecolor; set { if (Equals(_takelinecolor, value)) return; _takelinecolor = value; RaisePropertyChanged("TakeLookLineColor"); } }

        Color _physicaltxtcolor;
        public Color PhysicalActivityTxtColor { get => _physicaltxtcolor; set { if (Equals(_physicaltxtcolor, value)) return; _physicaltxtcolor = value; RaisePropertyChanged("PhysicalActivityTxtColor"); } }

        Color _physicallinecolor;
        public Color PhysicalActivityLineColor { get => _physicallinecolor; set { if (Equals(_physicallinecolor, value)) return; _physicallinecolor = value; RaisePropertyChanged("PhysicalActivityLineColor"); } }



        /// <summary>
        /// Rebuilt by each loader from the fetched rankInDays, so it always describes the tab
        /// loaded last.
        /// </summary>
        string _prompttext;
        public string PromptText { get => _prompttext; set { if (string.Equals(_prompttext, value, StringComparison.Ordinal)) return; _prompttext = value; RaisePropertyChanged("PromptText"); } }

        /// <summary>
        /// Unit suffix shown beside the user's own data value: "次" on the Declaration and TakeLook
        /// tabs, and the empty string on PhysicalActivity.
        /// </summary>
        string _ci;
        public string CiText { get => _ci; set { if (string.Equals(_ci, value, StringComparison.Ordinal)) return; _ci = value; RaisePropertyChanged("CiText"); } }

        /// <summary>
        /// Set by the tab handlers (true only on PhysicalActivity). It is a separate flag from
        /// IsVisibleNLineLayout, which the loaders set.
        /// </summary>
        bool _nlinelayoutisvisile;
        public bool NLineLayoutIsVisible { get => _nlinelayoutisvisile; set { if (_nlinelayoutisvisile == value) return; _nlinelayoutisvisile = value; RaisePropertyChanged("NLineLayoutIsVisible"); } }

        string _slogan;
        public string SloganText { get => _slogan; set { if (string.Equals(_slogan, value, StringComparison.Ordinal)) return; _slogan = value; RaisePropertyChanged("SloganText"); } }

        bool _fastisvisible;
        public bool FastIsVisible { get => _fastisvisible; set { if (_fastisvisible == value) return; _fastisvisible = value; RaisePropertyChanged("FastIsVisible"); } }

        bool _btngridisvisible;
        public bool BtnGridIsVisible { get => _btngridisvisible; set { if (_btngridisvisible == value) return; _btngridisvisible = value; RaisePropertyChanged("BtnGridIsVisible"); } }

        Command _gosetupcommand;
        public Command GoSetUpCommand { get => _gosetupcommand; set { if (Equals(_gosetupcommand, value)) return; _gosetupcommand = value; RaisePropertyChanged("GoSetUpCommand"); } }

        /// <summary>
        /// Written only on the iOS path of PhysicalActivityInfo; the other tabs leave it as that
        /// path left it.
        /// </summary>
        bool _isvisiblesloganlayout;
        public bool IsVisibleSloganLayout { get => _isvisiblesloganlayout; set { if (_isvisiblesloganlayout == value) return; _isvisiblesloganlayout = value; RaisePropertyChanged("IsVisibleSloganLayout"); } }

        /// <summary>
        /// Assigned either a Uri or a file-name string; both go through ImageSource's implicit
        /// conversions.
        /// </summary>
        ImageSource _cachedimagesource;
        public ImageSource CachedImageSource { get => _cachedimagesource; set { if (Equals(_cachedimagesource, value)) return; _cachedimagesource = value; RaisePropertyChanged("CachedImageSource"); } }

        string _name;
        public string NameText { get => _name; set { if (string.Equals(_name, value, StringComparison.Ordinal)) return; _name = value; RaisePropertyChanged("NameText"); } }

        string _number;
        public string NumberText { get => _number; set { if (string.Equals(_number, value, StringComparison.Ordinal)) return; _number = value; RaisePropertyChanged("NumberText"); } }

        string _datanuber;
        public string DataNumberText { get => _datanuber; set { if (string.Equals(_datanuber, value, StringComparison.Ordinal)) return; _datanuber = value; RaisePropertyChanged("DataNumberText"); } }

        Command _refreshcommand;
        public Command RefreshCommand { get => _refreshcommand; set { if (Equals(_refreshcommand, value)) return; _refreshcommand = value; RaisePropertyChanged("RefreshCommand"); } }

        bool _refreshing;
        public bool IsRefreshing { get => _refreshing; set { if (_refreshing == value) return; _refreshing = value; RaisePropertyChanged("IsRefreshing"); } }


        /// <summary>
        /// Shared by the Declaration and TakeLook tabs; whichever loader ran last decides the rows
        /// it holds.
        /// </summary>
        ObservableCollection<ListValueModel> _listvaluemodel;
        public ObservableCollection<ListValueModel> listValueModel { get => _listvaluemodel; set { if (Equals(_listvaluemodel, value)) return; _listvaluemodel = value; RaisePropertyChanged("listValueModel"); } }

        /// <summary>
        /// Chooses between the list bound to listValueModel and the list bound to
        /// movementListModel. PhysicalActivity hides this one and lets PhysicalActivityInfo decide
        /// whether the movement list shows.
        /// </summary>
        bool _wholelistisvisible;
        public bool WholeListIsVisible { get => _wholelistisvisible; set { if (_wholelistisvisible == value) return; _wholelistisvisible = value; RaisePropertyChanged("WholeListIsVisible"); } }


        bool _movementlistisvisible;
        public bool MovementListIsVisible { get => _movementlistisvisible; set { if (_movementlistisvisible == value) return; _movementlistisvisible = value; RaisePropertyChanged("MovementListIsVisible"); } }

        ObservableCollection<MovementListModel> _movementlistmodel;
        public ObservableCollection<MovementListModel> movementListModel { get => _movementlistmodel; set { if (Equals(_movementlistmodel, value)) return; _movementlistmodel = value; RaisePropertyChanged("movementListModel"); } }

        bool _sharelayoutisvisile;
        public bool ShareLayoutIsVisible { get => _sharelayoutisvisile; set { if (_sharelayoutisvisile == value) return; _sharelayoutisvisile = value; RaisePropertyChanged("ShareLayoutIsVisible"); } }

        string _focuson;
        public string FocusOnLabelText { get => _focuson; set { if (string.Equals(_focuson, value, StringComparison.Ordinal)) return; _focuson = value; RaisePropertyChanged("FocusOnLabelText"); } }

        string _image;
        public string FollowUpSource { get => _image; set { if (string.Equals(_image, value, StringComparison.Ordinal)) return; _image = value; RaisePropertyChanged("FollowUpSource"); } }

        Command _understcommand;
        public Command UnderstCommand { get => _understcommand; set { if (Equals(_understcommand, value)) return; _understcommand = value; RaisePropertyChanged("UnderstCommand"); } }

        Command _focusoncommand;
        public Command FocusOnCommand { get => _focusoncommand; set { if (Equals(_focusoncommand, value)) return; _focusoncommand = value; RaisePropertyChanged("FocusOnCommand"); } }

        Command _followupcommand;
        public Command FollowUpCommand { get => _followupcommand; set { if (Equals(_followupcommand, value)) return; _followupcommand = value; RaisePropertyChanged("FollowUpCommand"); } }

        Command _sharecommand;
        public Command ShareCommand { get => _sharecommand; set { if (Equals(_sharecommand, value)) return; _sharecommand = value; RaisePropertyChanged("ShareCommand"); } }

        bool _coarsecreatelineisvisible;
        public bool CoarseCreateLineIsVisible { get => _coarsecreatelineisvisible; set { if (_coarsecreatelineisvisible == value) return; _coarsecreatelineisvisible = value; RaisePropertyChanged("CoarseCreateLineIsVisible"); } }

        bool _nameandnumberisvisible;
        public bool IsVisibleNameNumberLayout { get => _nameandnumberisvisible; set { if (_nameandnumberisvisible == value) return; _nameandnumberisvisible = value; RaisePropertyChanged("IsVisibleNameNumberLayout"); } }

        /// <summary>
        /// Set by the loaders; false on the two list tabs, and on PhysicalActivity true only when
        /// the iOS check finds a non-zero own value.
        /// </summary>
        bool _nlineisvisible;
        public bool IsVisibleNLineLayout { get => _nlineisvisible; set { if (_nlineisvisible == value) return; _nlineisvisible = value; RaisePropertyChanged("IsVisibleNLineLayout"); } }

        /// <summary>
        /// Empty-state layout. Only PhysicalActivityInfo turns it on, and the two other loaders
        /// turn it off again on entry.
        /// </summary>
        bool _nulldatalayoutisvisible;
        public bool NullDataLayoutIsVisible { get => _nulldatalayoutisvisible; set { if (_nulldatalayoutisvisible == value) return; _nulldatalayoutisvisible = value; RaisePropertyChanged("NullDataLayoutIsVisible"); } }

        /// <summary>
        /// Source of all three rankings: GetDeclaration, GetLook and GetStepDown.
        /// </summary>
        IDataRankService _dataRankService;
        IClientSourceServices _clientService;
        /// <summary>
        /// Starts the page on the Declaration tab with its highlight colours, text and first load
        /// already under way.
        /// </summary>
        public DataRankLookPageModel(IDataRankService dataRankService, IClientSourceServices clientService)
        {
            UmengAnalytics.TrackEvent("数据排行-报单默认");
            ShowBusyIndicator("加载中");
            _dataRankService = dataRankService;
            _clientService = clientService;
            // Both collections must exist before DeclarationInfo runs, because the loaders call
            // Clear and Add on them and never replace them.
            listValueModel = new ObservableCollection<ListValueModel>();
            movementListModel = new ObservableCollection<MovementListModel>();
            WholeListIsVisible = true;
            MovementListIsVisible = false;
            // DeclarationInfo is async void and not awaited. It runs up to its first await (the
            // network check), then the rest of the constructor continues while loading proceeds.
            DeclarationInfo();
            // Only the Declaration colours are set here. The TakeLook and PhysicalActivity colours
            // keep their initial value until a tab handler sets them, which is why Refresh and the
            // commands see Declaration as the active tab.
            DeclarationTxtColor = Color.FromHex("#ffa509");
            DeclarationLineColor = Color.FromHex("#ffa509");
            DeclarationCommand = new Command(Declaration);
            TakeLookCommand = new Command(TakeLook);
            PhysicalActivityCommand = new Command(PhysicalActivity);
            NLineLayoutIsVisible = false;
            BtnGridIsVisible = true;
            FastIsVisible = true;
            RefreshCommand = new Command(Refresh);
            GoSetUpCommand = new Command(GoSetUp);
            UnderstCommand = new Command(Underst);
            FocusOnCommand = new Command(FocusOn);
            FollowUpCommand = new Command(FollowUp);
            ShareCommand = new Command(Share);
            ShareLayoutIsVisible = true;
            FocusOnLabelText = "关注房源";
            FollowUpSource = "KangAddCustomer.png";
        }

        /// <summary>
        /// Switches to the Declaration tab. It restores the share layout, button grid and label
        /// text that TakeLook and PhysicalActivity change, then highlights only the Declaration
        /// header.
        /// </summary>
        void Declaration()
        {
            UmengAnalytics.TrackEvent("数据排行-报单");
            WholeListIsVisible = true;
            MovementListIsVisible = false;
            ShowBusyIndicator("加载中");
            FocusOnLabelText = "关注房源";
            FollowUpSource = "KangAddCustomer.png";
            ShareLayoutIsVisible = true;
            NLineLayoutIsVisible = false;
            BtnGridIsVisible = true;
            FastIsVisible = true;
            // The selected tab gets the highlight on both text and line; the others get dark text
            // and a white line, which the line-colour checks read as inactive.
            DeclarationTxtColor = Color.FromHex("#ffa509");
            DeclarationLineColor = Color.FromHex("#ffa509");
            TakeLookTxtColor = Color.FromHex("#333333");
            TakeLookLineColor = Color.White;
            PhysicalActivityTxtColor = Color.FromHex("#333333");
            PhysicalActivityLineColor = Color.White;
            // DeclarationInfo is not awaited, so HideBusyIndicator runs as soon as DeclarationInfo
            // reaches its first await.
            DeclarationInfo();
            HideBusyIndicator();
        }

        /// <summary>
        /// Loads the Declaration ranking into the header properties and listValueModel. It does
        /// nothing beyond the layout reset and busy indicator when CheckNetWork returns false.
        /// </summary>
        public async void DeclarationInfo()
        {
            // Undoes any empty-state layout left by PhysicalActivityInfo before loading.
            CoarseCreateLineIsVisible = true;
            IsVisibleNameNumberLayout = true;
            IsVisibleNLineLayout = false;
            NullDataLayoutIsVisible = false;
            ShowBusyIndicator("加载中");
            var netWorkLink = await CheckNetWork();
            if (netWorkLink)
            {
                var declarationInfo = await _dataRankService.GetDeclaration();
                if (declarationInfo != null)
                {
                    // The day count is inserted as returned. For example, rankInDays 7 puts 7 into
                    // the prompt, and 0 puts 0, unlike TakeLookInfo.
                    PromptText = "注：页面展示近" + declarationInfo.rankInDays + "天数据(新房),每日凌晨3:00刷新排行";
                    SloganText = "相信是成功的起点,坚持是成功的终点。";
                    CiText = "次";
                    // When myRank is null, the name, rank, data and avatar keep whatever the
                    // previous tab or load put there.
                    if (declarationInfo.myRank != null)
                    {
                        if (declarationInfo.myRank.avatarUrl != null)
                        {
                            // new Uri throws UriFormatException for a relative or malformed URL
                            // string. An empty-string check is not made, only null.
                            CachedImageSource = new Uri(declarationInfo.myRank.avatarUrl);
                        }
                        else
                        {
                            // Declaration's fallback header image is a different file from the
                            // "avatar.png" fallback used everywhere else.
                            CachedImageSource = "defultHead.png";
                        }
                        NameText = declarationInfo.myRank.name;
                        NumberText = declarationInfo.myRank.rank.ToString();
                        DataNumberText = declarationInfo.myRank.data.ToString();
                    }
                    // When topList is null, the list is not cleared, so rows from the previously
                    // shown tab stay visible.
                    if (declarationInfo.topList != null)
                    {
                        // Cleared only after a non-null topList arrives, so a failed fetch leaves
                        // the old rows in place.
                        listValueModel.Clear();
                        foreach (var item in declarationInfo.topList)
                        {
                            var listmodel = new ListValueModel();
                            // Rank and data are turned into strings here because the row model
                            // takes text; the rank number itself is not reordered, rows keep the
                            // server's order.
                            listmodel.LevelNumber = item.rank.ToString();
                            if (item.avatarUrl != null)
                            {
                                listmodel.Cached = new Uri(item.avatarUrl);
                            }
                            else
                            {
                                listmodel.Cached = "avatar.png";
                            }
                            listmodel.Name = item.name;
                            listmodel.Shop = item.shop;
                            listmodel.DataNumber = item.data.ToString();
                            listmodel.Ci = "次";
                            listValueModel.Add(listmodel);
                        }
                    }
                }
                // Inside the network branch, so it runs only after a successful network check.
                HideBusyIndicator();
            }
        }

        /// <summary>
        /// Switches to the TakeLook tab. It hides the share layout and changes the FocusOn label
        /// and FollowUp image, which Declaration later restores.
        /// </summary>
        void TakeLook()
        {
            UmengAnalytics.TrackEvent("数据排行-带看");
            CiText = "次";
            ShareLayoutIsVisible = false;
            FocusOnLabelText = "分享微店";
            FollowUpSource = "KangAddSupermarket.png";
            NLineLayoutIsVisible = false;
            BtnGridIsVisible = true;
            FastIsVisible = true;
            DeclarationTxtColor = Color.FromHex("#333333");
            DeclarationLineColor = Color.White;
            TakeLookTxtColor = Color.FromHex("#ffa509");
            TakeLookLineColor = Color.FromHex("#ffa509");
            PhysicalActivityTxtColor = Color.FromHex("#333333");
            PhysicalActivityLineColor = Color.White;
            WholeListIsVisible = true;
            MovementListIsVisible = false;
            // Fire-and-forget like DeclarationInfo; the tab colours are already switched before
            // any data arrives.
            TakeLookInfo();
        }

        /// <summary>
        /// Loads the TakeLook ranking into the same header properties and listValueModel that
        /// DeclarationInfo uses.
        /// </summary>
        public async void TakeLookInfo()
        {
            CoarseCreateLineIsVisible = true;
            IsVisibleNameNumberLayout = true;
            IsVisibleNLineLayout = false;
            NullDataLayoutIsVisible = false;
            ShowBusyIndicator("加载中");
            var netWorkLink = await CheckNetWork();
            if (netWorkLink)
            {
                // Cleared before the fetch, so if GetLook returns null the list is left empty
                // rather than showing the Declaration rows.
                listValueModel.Clear();                
                var lookInfo = await _dataRankService.GetLook();

                if (lookInfo != null)
                {
                    int number = lookInfo.rankInDays;
                    // A zero day count is shown as 30: rankInDays 0 gives a 30-day prompt, while
                    // rankInDays 14 stays 14.
                    if (number == 0)
                    {
                        number = 30;
                    }

                    PromptText = "注：页面展示近" + number + "天数据(二手房,出租房),每日凌晨3:00刷新排行";
                    SloganText = "不要皱眉,即使在伤心时刻。";
                    CiText = "次";
                    // Missing myRank leaves the header from the previous load, as in
                    // DeclarationInfo.
                    if (lookInfo.myRank != null)
                    {
                        if (lookInfo.myRank.avatarUrl != null)
                        {
                            CachedImageSource = new Uri(lookInfo.myRank.avatarUrl);
                        }
                        else
                        {
                            CachedImageSource = "avatar.png";
                        }
                        NameText = lookInfo.myRank.name;
                        NumberText = lookInfo.myRank.rank.ToString();
                        DataNumberText = lookInfo.myRank.data.ToString();
                    }
                    if (lookInfo.topList != null)
                    {
                        // Second clear of the same list; it has no effect beyond the one before
                        // the fetch unless rows were added in between.
                        listValueModel.Clear();
                        foreach (var item in lookInfo.topList)
                        {
                            var listmodel = new ListValueModel();
                            listmodel.LevelNumber = item.rank.ToString();
                            if (item.avatarUrl != null)
                            {
                                listmodel.Cached = new Uri(item.avatarUrl);
                            }
                            else
                            {
                                listmodel.Cached = "avatar.png";
                            }
                            listmodel.Name = item.name;
                            listmodel.Shop = item.shop;
                            listmodel.DataNumber = item.data.ToString();
                            listmodel.Ci = "次";
                            listValueModel.Add(listmodel);
                        }
                    }
                }
            }
            // Outside the network check, so the busy indicator shown above is hidden on both the
            // online and offline paths.
            HideBusyIndicator();
        }

        /// <summary>
        /// Switches to the PhysicalActivity tab. It records no analytics event and leaves
        /// ShareLayoutIsVisible, FocusOnLabelText and FollowUpSource as the previous tab set them.
        /// </summary>
        private void PhysicalActivity()
        {
            NLineLayoutIsVisible = true;
            BtnGridIsVisible = false;
            FastIsVisible = false;
            DeclarationTxtColor = Color.FromHex("#333333");
            DeclarationLineColor = Color.White;
            TakeLookTxtColor = Color.FromHex("#333333");
            TakeLookLineColor = Color.White;
            PhysicalActivityTxtColor = Color.FromHex("#ffa509");
            PhysicalActivityLineColor = Color.FromHex("#ffa509");
            // Hides the shared list; whether the movement list appears is decided per platform in
            // PhysicalActivityInfo.
            WholeListIsVisible = false;
            PhysicalActivityInfo();
        }

        /// <summary>
        /// Works in two phases. The first phase is platform specific: on iOS it picks between the
        /// data layout and the empty state; on Android it just shows the movement list. The second
        /// phase, on every platform, fills the header and movementListModel.
        /// </summary>
        public async void PhysicalActivityInfo()
        {
            if (Device.RuntimePlatform == Device.iOS)
            {
                // On iOS GetStepDown is requested once here only to choose the layout, and again
                // below to fill the data.
                var netWorkLink = await CheckNetWork();
                if (netWorkLink)
                {
                    var stepDownNull = await _dataRankService.GetStepDown();
                    if (stepDownNull != null)
                    {
                        if (stepDownNull.myRank != null)
                        {
                            // Own data of zero is treated like no data: the header, rank line and
                            // slogan are hidden and the empty-state layout shown, even though
                            // topList may still be filled below.
                            if (stepDownNull.myRank.data == 0)
                            {
                                CoarseCreateLineIsVisible = false;
                                IsVisibleNameNumberLayout = false;
                                IsVisibleNLineLayout = false;
                                IsVisibleSloganLayout = false;
                                NullDataLayoutIsVisible = true;
                                MovementListIsVisible = false;
                            }
                            else
                            {
                                CoarseCreateLineIsVisible = true;
                                IsVisibleNameNumberLayout = true;
                                IsVisibleNLineLayout = true;
                                IsVisibleSloganLayout = true;
                                NullDataLayoutIsVisible = false;
                                MovementListIsVisible = true;
                            }
                        }
                        else
                        {
                            // Null myRank gets the same empty state as a zero value.
                            CoarseCreateLineIsVisible = false;
                            IsVisibleNameNumberLayout = false;
                            IsVisibleNLineLayout = false;
                            IsVisibleSloganLayout = false;
                            NullDataLayoutIsVisible = true;
                            MovementListIsVisible = false;
                        }
                    }
                    else
                    {
                        // A null result gives the same empty state. When the network check fails,
                        // none of the flags are touched and the previous tab's layout remains.
                        CoarseCreateLineIsVisible = false;
                        IsVisibleNameNumberLayout = false;
                        IsVisibleNLineLayout = false;
                        IsVisibleSloganLayout = false;
                        NullDataLayoutIsVisible = true;
                        MovementListIsVisible = false;
                    }
                }     
            }
            else if (Device.RuntimePlatform == Device.Android)
            {
                // Android shows the movement list without checking the data. On any other
                // platform, neither branch runs, so the visibility flags keep their earlier
                // values.
                MovementListIsVisible = true;
            }
           
            // This phase runs after the iOS phase finishes, because the iOS phase is awaited in
            // the same method.
            ShowBusyIndicator("加载中");
            var netWorkLinkData = await CheckNetWork();
            if (netWorkLinkData)
            {
                var physicalInfo = await _dataRankService.GetStepDown();
                if (physicalInfo != null)
                {
                    PromptText = "注：页面展示近" + physicalInfo.rankInDays + "天运动量平均数据,每日实时刷新。";
                    SloganText = "健康是最好的天赋";
                    // Empty, so no unit suffix follows the user's own value on this tab.
                    CiText = "";
                    if (physicalInfo.myRank != null)
                    {
                        if (physicalInfo.myRank.avatarUrl != null)
                        {
                            CachedImageSource = new Uri(physicalInfo.myRank.avatarUrl);
                        }
                        else
                        {
                            CachedImageSource = "avatar.png";
                        }
                        NameText = physicalInfo.myRank.name;
                        NumberText = physicalInfo.myRank.rank.ToString();
                        DataNumberText = physicalInfo.myRank.data.ToString();
                    }
                    if (physicalInfo.topList != null)
                    {
                        // Cleared only when topList is non-null; otherwise the previous movement
                        // rows remain.
                        movementListModel.Clear();
                        foreach (var item in physicalInfo.topList)
                        {
                            var listmokdel = new MovementListModel();
                            listmokdel.LevelNumber = item.rank.ToString();
                            if (item.avatarUrl != null)
                            {
                                listmokdel.Cached = new Uri(item.avatarUrl);
                            }
                            else
                            {
                                listmokdel.Cached = "avatar.png";
                            }
                            listmokdel.Name = item.name;
                            listmokdel.Shop = item.shop;
                            // Unlike the list-tab rows, these rows get no unit text.
                            listmokdel.DataNumber = item.data.ToString();
                            movementListModel.Add(listmokdel);
                        }
                    }
                }
                
            }
            HideBusyIndicator();
        }

        private void GoSetUp()
        {
        }

        /// <summary>
        /// Reloads whichever tab's line colour holds the highlight. For example, after TakeLook
        /// only TakeLookLineColor matches, so only TakeLookInfo runs. Right after construction only
        /// DeclarationLineColor matches.
        /// </summary>
        void Refresh()
        {
            if (DeclarationLineColor == Color.FromHex("#ffa509"))
            {
                DeclarationInfo();
            }
            if (TakeLookLineColor == Color.FromHex("#ffa509"))
            {
                TakeLookInfo();
            }
            if (PhysicalActivityLineColor == Color.FromHex("#ffa509"))
            {
                PhysicalActivityInfo();
            }
            // All loaders are async void and not awaited, so IsRefreshing goes true and back to
            // false within this call, before any data returns.
            IsRefreshing = true;
            FooterLabel = "没有更多";
            IsRefreshing = false;
        }

        /// <summary>
        /// Opens the NewsMainPageModel page. The else branch covers both TakeLook and
        /// PhysicalActivity, so both record the TakeLook event.
        /// </summary>
        private void Underst()
        {
            if (DeclarationLineColor == Color.FromHex("#ffa509"))
            {
                UmengAnalytics.TrackEvent("数据排行-报单-了解资讯");
            }
            else
            {
                UmengAnalytics.TrackEvent("数据排行-带看-了解资讯");
            }
            // Recorded on every tab, in addition to the tab-specific event above.
            UmengAnalytics.TrackEvent("工作台-行业资讯");
            CoreMethods.PushPageModel<NewsMainPageModel>(Animate);
        }

        /// <summary>
        /// Acts by active tab: Declaration opens NewHousePageModel, TakeLook opens
        /// MiniShopWebViewPageModel, and on PhysicalActivity neither line colour matches, so
        /// nothing happens.
        /// </summary>
        private void FocusOn()
        {
            if (DeclarationLineColor == Color.FromHex("#ffa509"))
            {
                FocusOnNew();
                UmengAnalytics.TrackEvent("数据排行-报单-关注房源");
            }
            if (TakeLookLineColor == Color.FromHex("#ffa509"))
            {
                CoreMethods.PushPageModel<MiniShopWebViewPageModel>(Animate);
                UmengAnalytics.TrackEvent("数据排行-带看-分享微店");
            }
        }

        private void FocusOnNew()
        {
            CoreMethods.PushPageModel<NewHousePageModel>(Animate);
        }

        private void FollowUpSecond()
        {
            CoreMethods.PushPageModel<HouseSourcePageModel>(Animate);
        }

        /// <summary>
        /// Records a tab-specific event, then always records the Declaration share event as well,
        /// so on the Declaration tab that event is recorded twice. It then opens
        /// ClientSourcePageModel whatever the tab.
        /// </summary>
        private void FollowUp()
        {
            if (DeclarationLineColor == Color.FromHex("#ffa509"))
            {
                UmengAnalytics.TrackEvent("数据排行-报单-分享微店");
            }
            else
            {
                UmengAnalytics.TrackEvent("数据排行-带看-分享微店");
            }
            UmengAnalytics.TrackEvent("数据排行-报单-分享微店");
            CoreMethods.PushPageModel<ClientSourcePageModel>(Animate);
        }

        /// <summary>
        /// Opens MiniShopWebViewPageModel with no analytics and no tab check.
        /// </summary>
        private void Share()
        {
            CoreMethods.PushPageModel<MiniShopWebViewPageModel>(Animate);
        }
    }
}
