/*
 * Backs the app's main workbench page. It offers commands that push other page models, a banner
 * carousel, a short list of popular overseas listings, QR-code routing, a press-twice-to-exit
 * gesture and a server-driven forced-update prompt. The constructor stores the services, builds
 * the house, client and "me" child page models, creates the commands, runs one update check and
 * enables a repeating 175-second timer. Each time the page appears, the timer's Elapsed handler is
 * attached once and the update check runs again. Banner and hot-listing loads build a new
 * collection and assign it to the bound property rather than editing the existing one.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using FreshMvvm;
using Xamarin.Forms;
using FenviVex;
using FenviVex.Services;
using FenviVex.PageModels;
using FenviVex.Models;
using FenviVex.Services.AbroadHouseSource;
using FenviVex.Services.ClientSource;
using FenviVex.Common;
using FenviVex.PageModels.HouseApply;
using FenviVex.PageModels.DataRank;
using FenviVex.PageModels.AbroadHouseSource;
using FenviVex.PageModels.MiniShop;
using FenviVex.PageModels.News;
using FenviVex.PageModels.NewHouse;
using FenviVex.PageModels.MortgageCalculation;
using FenviVex.PageModels.Me;
using FenviVex.Models.MimShopModel;
using FenviVex.PageModels.KuSchool;
using FenviVex.PageModels.HouseSource;
using FenviVex.PageModels.HouseSource.SearchHouseSource;
using FenviVex.PageModels.ClientSource;
using FenviVex.PageModels.ClientSource.AddClient;
using FenviVex.Models.ClientSource.AddClient;
using FenviVex.Models.HouseSourceModel;

namespace FenviVex.PageModels
{
    /// <summary>
    /// Navigation goes through the base class's FreshMvvm CoreMethods or through the shared
    /// PushPageModelUtil instance, and most entry points record an analytics event before
    /// navigating.
    /// </summary>
    public class MainPageModel : BasePageModel
    {
        #region 自动刷新热门房源

        /// <summary>
        /// 刷新海外房源定时器
        /// </summary>
        System.Timers.Timer _loadeHotHouseSrcTimer;
        #endregion

        #region 服务
        /// <summary>
        /// Handed to the HouseSourcePageModel child built in the constructor.
        /// </summary>
        private IHouseSourceService _houseServices;
        private IAbroadHouseService _abroadHouseService;
        /// <summary>
        /// The constructor takes two IClientSourceServices parameters; this field is filled from
        /// the one passed to ClientSourcePageModel.
        /// </summary>
        private IClientSourceServices _clientServices;
        private ILoginService _loginService;
        private IClientSourceServices _ClientSrevice;
        private ICheckUpdateAndDownload _UpdateServer;
        /// <summary>
        /// Holds the last server reply that StrongUpdateFunc accepted, meaning one with both a
        /// release version and a release link.
        /// </summary>
        private CheckUpdateModel UpdateModel;
        /// <summary>
        /// Static, so one value is shared by all instances; each constructor resets it to false.
        /// </summary>
        private static bool _IsStrongUpdate;
        #endregion

        #region fresh页面绑定命令

        /// <summary>
        /// 排行
        /// </summary>
        private Command _paihangCommand;
        /// <summary>
        /// Every bindable property in this class follows the same setter pattern: it returns early
        /// when object.Equals reports no change, so PropertyChanged fires only for a real
        /// replacement.
        /// </summary>
        public Command paihangCommand
        {
            get { return _paihangCommand; }
            set
            {
                if (object.Equals(_paihangCommand, value))
                    return;
                _paihangCommand = value;
                RaisePropertyChanged("paihangCommand");
            }
        }

        /// <summary>
        /// 扫一扫
        /// </summary>
        private Command _scanConnand;
        public Command ScanConnand
        {
            get { return _scanConnand; }
            set
            {
                if (object.Equals(_scanConnand, value))
                    return;
                _scanConnand = value;
                RaisePropertyChanged("ScanConnand");
            }
        }

        /// <summary>
        /// 酷学堂
        /// </summary>
        private Command _kuSchoolCommandHome;
        public Command KuSchoolCommandHome
        {
            get { return _kuSchoolCommandHome; }
            set
            {
                if (object.Equals(_kuSchoolCommandHome, value))
                    return;
                _kuSchoolCommandHome = value;
                RaisePropertyChanged("KuSchoolCommandHome");
            }
        }

        /// <summary>
        /// 消息
        /// </summary>
        private Command _messageCommand;
        public Command MessageCommand
        {
            get { return _messageCommand; }
            set
            {
                if (object.Equals(_messageCommand, value))
                    return;
                _messageCommand = value;
                RaisePropertyChanged("MessageCommand");
            }
        }
        #endregion

        #region 页面绑定model
        /// <summary>
        /// 房源绑定数据源
        /// </summary>
        private HouseSourcePageModel houseSourceModel;
        /// <summary>
        /// Child page model for the house-source area, created once in the constructor from the
        /// house service.
        /// </summary>
        public HouseSourcePageModel HouseSourceModel
        {
            get { return houseSourceModel; }
            set
            {
                if (object.Equals(houseSourceModel, value))
                    return;
                houseSourceModel = value;
                RaisePropertyChanged("HouseSourceModel");
            }
        }

        /// <summary>
        /// 客源绑定model
        /// </summary>
        private ClientSourcePageModel clientSourceModel;
        /// <summary>
        /// Child page model for the client-source area, created once in the constructor from the
        /// client service.
        /// </summary>
        public ClientSourcePageModel ClientSourceModel
        {
            get { return clientSourceModel; }
            set
            {
                if (object.Equals(clientSourceModel, value))
                    return;
                clientSourceModel = value;
                RaisePropertyChanged("ClientSourceModel");
            }
        }

        /// <summary>
        /// 我的绑定model
        /// </summary>
        private MePageModel meModel;
        /// <summary>
        /// Child page model for the "me" area; it shares the same me, main and platform services as
        /// this class.
        /// </summary>
        public MePageModel MeModel
        {
            get { return meModel; }
            set
            {
                if (object.Equals(meModel, value))
                    return;
                meModel = value;
                RaisePropertyChanged("MeModel");
            }
        }
        #endregion

        #region 工作台绑定命令

        private Command _goMimShopComand;
        /// <summary>
        /// Opens the mini-shop web view page.
        /// </summary>
        public Command GoMimShopComand
        {
            get { return _goMimShopComand; }
            set
            {
                if (object.Equals(_goMimShopComand, value))
                    return;
                _goMimShopComand = value;
                RaisePropertyChanged("GoMimShopComand");
            }
        }

        /// <summary>
        /// 查看热门房源，更多
        /// </summary>
        private Command _HotMoreComand;
        /// <summary>
        /// Opens the full overseas listing page.
        /// </summary>
        public Command HotMoreCommand
        {
            get { return _HotMoreComand; }
            set
            {
                if (object.Equals(_HotMoreComand, value))
                    return;
                _HotMoreComand = value;
                RaisePropertyChanged("HotMoreCommand");
            }
        }

        /// <summary>
        /// 行业咨询
        /// </summary>
        private Command _goNewsCommand;
        public Command GoNewsCommand
        {
            get { return _goNewsCommand; }
            set
            {
                if (object.Equals(_goNewsCommand, value))
                    return;
                _goNewsCommand = value;
                RaisePropertyChanged("GoNewsCommand");
            }
        }

        /// <summary>
        /// 房源报备
        /// </summary>
        private Command _newHouseReportCommand;
        /// <summary>
        /// Opens the new-house report page.
        /// </summary>
        public Command NewHouseReportCommand
        {
            get { return _newHouseReportCommand; }
            set
            {
                if (object.Equals(_newHouseReportCommand, value))
                    return;
                _newHouseReportCommand = value;
                RaisePropertyChanged("NewHouseReportCommand");
            }
        }

        /// <summary>
        /// 房贷计算
        /// </summary>
        private Command _mortgageCommand;
        public Command MortgageCommand
        {
            get { return _mortgageCommand; }
            set
            {
                if (object.Equals(_mortgageCommand, value))
                    return;
                _mortgageCommand = value;
                RaisePropertyChanged("MortgageCommand");
            }
        }

        /// <summary>
        ///工作台任务管理
        /// </summary>
        private Command _taskCommand;
        /// <summary>
        /// Despite its name, this command opens the house-application page.
        /// </summary>
        public Command TaskCommand
        {
            get { return _taskCommand; }
            set
            {
                if (object.Equals(_taskCommand, value))
                    return;
                _taskCommand = value;
                RaisePropertyChanged("TaskCommand");
            }
        }

        /// <summary>
        /// 数据统计
        /// </summary>
        private Command _businessDataCommand;
        /// <summary>
        /// Shows only a placeholder toast; it does not navigate.
        /// </summary>
        public Command BusinessDataCommand
        {
            get { return _businessDataCommand; }
            set
            {
                if (object.Equals(_businessDataCommand, value))
                    return;
                _businessDataCommand = value;
                RaisePropertyChanged("BusinessDataCommand");
            }
        }
        #endregion


        #region banner 绑定数据
        /// <summary>
        /// banner绑定数据列表
        /// </summary>
        private ObservableCollection<Banner> bannerList;
        /// <summary>
        /// GetHomePageBannerSourFunc replaces this collection as a whole, and OpenUrl indexes into
        /// it, so the index it receives must match the order of the current collection.
        /// </summary>
        public ObservableCollection<Banner> BannerList
        {
            get { return bannerList; }
            set
            {
                if (Object.Equals(bannerList, value))
                    return;
                bannerList = value;
                RaisePropertyChanged("BannerList");
            }
        }

        private IMainService _mainServiceField;
        /// <summary>
        /// Exposed as a notifying property even though it holds a service; it supplies GetBanner
        /// and is also passed to MePageModel.
        /// </summary>
        public IMainService _mainService
        {
            get { return _mainServiceField; }
            set
            {
                if (object.Equals(_mainServiceField, value))
                    return;
                _mainServiceField = value;
                RaisePropertyChanged("_mainService");
            }
        }

        private IMeService _meServiceField;
        /// <summary>
        /// Supplies GoUpdateAndDownload for the update check, and is also passed to MePageModel.
        /// </summary>
        public IMeService _meService
        {
            get { return _meServiceField; }
            set
            {
                if (object.Equals(_meServiceField, value))
                    return;
                _meServiceField = value;
                RaisePropertyChanged("_meService");
            }
        }

        private IPlatformService _platformServiceField;
        /// <summary>
        /// Supplies the installed version string and ExitApp.
        /// </summary>
        public IPlatformService _platformService
        {
            get { return _platformServiceField; }
            set
            {
                if (object.Equals(_platformServiceField, value))
                    return;
                _platformServiceField = value;
                RaisePropertyChanged("_platformService");
            }
        }
        #endregion

        #region 绑定热门海外房源

        private ObservableCollection<AbroadHouseData> hotHouseList;
        /// <summary>
        /// Holds at most five entries, because GetHotHouseSource takes only the first five items
        /// returned by the service.
        /// </summary>
        public ObservableCollection<AbroadHouseData> HotHouseList
        {
            get { return hotHouseList; }
            set
            {
                if (Object.Equals(hotHouseList, value))
                    return;
                hotHouseList = value;
                RaisePropertyChanged("HotHouseList");
            }
        }

        private int hotHouseHeight;
        /// <summary>
        /// Row height for the hot-listing list, derived as 105 per item: five items give 525, and
        /// an empty list gives 0.
        /// </summary>
        public int HotHouseHeight
        {
            get
            {
                return hotHouseHeight;
            }

            set
            {
                if (hotHouseHeight == value)
                {
                    return;
                }

                hotHouseHeight = value;
                RaisePropertyChanged("HotHouseHeight");
            }
        }

        #endregion

        /// <summary>
        /// The services are stored before the child page models are built, because those models
        /// take the services as constructor arguments.
        /// </summary>
        public MainPageModel(ICheckUpdateAndDownload updateServer, IMainService mainService, IPlatformService platformService,
            IClientSourceServices ClientService,
            IMeService meService, HouseSourceService houseService,
            IClientSourceServices clientService,
            IAbroadHouseService abroadHouseService, ILoginService loginService)
        {
            // Clears the shared static flag for each new main page model.
            _IsStrongUpdate = false;
            _loginService = loginService;
            // 海外房源 服务器
            _abroadHouseService = abroadHouseService;

            // 房源服务器
            _houseServices = houseService;
            // 客源 service
            _clientServices = clientService;

            // The second client-source parameter is kept separately from _clientServices.
            _ClientSrevice = ClientService;
            //banner绑定 service
            _mainService = mainService;
            // Assigning through the notifying properties rather than the backing fields raises
            // PropertyChanged for each service.
            _meService = meService;
            _platformService = platformService;
            // 升级 server
            _UpdateServer = updateServer;

            // 房源绑定 model
            HouseSourceModel = new HouseSourcePageModel(_houseServices);

            // 客源绑定 model
            ClientSourceModel = new ClientSourcePageModel(_clientServices);

            // 我的绑定 model
            MeModel = new MePageModel(meService, _mainService, _platformService);

            // 数据排行
            paihangCommand = new Command(GoRenk);

            // banner 列表
            BannerList = new ObservableCollection<Banner>();

            // 海外房源列表
            HotHouseList = new ObservableCollection<AbroadHouseData>();

            // mim转到mim商店
            GoMimShopComand = new Command(GoMimShopComandFunc);

            // 行业资讯
            GoNewsCommand = new Command(GoNews);

            // 新房报备
            NewHouseReportCommand = new Command(GoNewHouseReport);

            // 房贷计算
            MortgageCommand = new Command(GoMortgage);

            // The handlers take either no parameter or an object parameter, matching the Command
            // constructor overload used for each.
            TaskCommand = new Command(TaskManagment);

            BusinessDataCommand = new Command(BusinessData);

            // Opens the school page.
            KuSchoolCommandHome = new Command(GoKuSchool);

            // 查看消息
            MessageCommand = new Command(GoMessage);

            // 查看更多热门海外房源
            HotMoreCommand = new Command(GoHotMore);

            // 扫描二维码
            ScanConnand = new Command(ScanConnandFunc);

            //升级方法
            StrongUpdateFunc();

            // 热门海外房源数据绑定定时器
            _loadeHotHouseSrcTimer = new System.Timers.Timer();

            // 定时器 , 每 175 秒刷新一次热门海外房源
            _loadeHotHouseSrcTimer.Interval = 175000d;

            //设定是否重复执行(每隔Interval时长执行)
            _loadeHotHouseSrcTimer.AutoReset = true;

            //是否执行System.Timers.Timer.Elapsed事件
            _loadeHotHouseSrcTimer.Enabled = true;

            // The new instance is not stored, so any effect comes only from constructing it.
            new LoginWithSettings(_loginService);
        }

        /// <summary>
        /// Runs each time the page comes on screen, not only the first time.
        /// </summary>
        protected override void ViewIsAppearing(object sender, EventArgs e)
        {
            // The timer wiring is marshalled onto the main thread through
            // Device.BeginInvokeOnMainThread.
            Device.BeginInvokeOnMainThread(() =>
            {
                // Removing before adding keeps exactly one subscription across repeated
                // appearances. A delegate with the same target and method matches the one already
                // attached, and removing a handler that is not attached does nothing.
                _loadeHotHouseSrcTimer.Elapsed -= new System.Timers.ElapsedEventHandler(this._loadeHotHouseSrcTimer_Elapsed);
                _loadeHotHouseSrcTimer.Elapsed += new System.Timers.ElapsedEventHandler(this._loadeHotHouseSrcTimer_Elapsed);
                // Start is harmless when the timer is already enabled; the interval set in the
                // constructor still applies.
                _loadeHotHouseSrcTimer.Start();
            });

            // The update check runs on every appearance as well as once in the constructor, so a
            // forced-update prompt can show again each time.
            StrongUpdateFunc();

            //统计事件
            UmengAnalytics.TrackEvent("启动页logo图标");
        }

        #region 获取首页热门海外房源方法
        /// <summary>
        /// With no SynchronizingObject set, System.Timers.Timer raises Elapsed on a thread-pool
        /// thread. Because the handler is async void, the timer never sees its result or any
        /// exception.
        /// </summary>
        async void _loadeHotHouseSrcTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            bool b = await CheckNetWork(true);
            if (b == true)
            {
                // GetHotHouseSource checks the network again itself before it calls the service.
                await GetHotHouseSource();
            }
            else
            {
                return;
            }
        }

        /// <summary>
        /// 获取首页热门海外房源数据 , 取返回数据的前五条
        /// 因为返回的数据已经按照点击量排序
        /// </summary>
        /// <returns></returns>
        public async Task GetHotHouseSource()
        {
            ObservableCollection<AbroadHouseData> currentList = new ObservableCollection<AbroadHouseData>();
            bool b = await CheckNetWork(true);
            if (b == true)
            {
                try
                {
                    List<Services.AbroadHouseSource.ItemsItem> list = await _abroadHouseService.GetAbroad_HotHouse();

                    if (list == null)
                    {
                        return;
                    }
                    // Keeps the first five items, relying on the service's own ordering.
                    var houseSource = list.Skip(0).Take(5);

                    if (houseSource.Count() != 0)
                    {
                        foreach (var item in houseSource)
                        {
                            string result = "--";

                            // Area text cases: no areas gives "--"; one area of 90 gives "90m²";
                            // areas 80 and 120 give "80m² - 120m²", because the minimum is
                            // formatted with its unit and the maximum is followed by the unit in
                            // the pattern.
                            if (item.areas.Count != 0)
                            {
                                if (item.areas.Count == 1)
                                {
                                    result = String.Format("{0}m²", item.areas[0]);
                                }
                                else
                                {
                                    result = String.Format("{0} - {1}m²", item.areas.Min() + "m²", item.areas.Max());
                                }
                            }

                            // The area text is joined with the nation name; for example "80m² -
                            // 120m², " followed by the name.
                            string detailStr = String.Format("{0}, {1}", result, item.nationName);

                            // An empty image URL falls back to a fixed default Uri. A non-empty
                            // value that is not an absolute URI makes the Uri constructor throw,
                            // which ends the loop through the catch below.
                            AbroadHouseData data = new AbroadHouseData
                            {
                                HouseImage = string.IsNullOrEmpty(item.imageUrl)
                                ? new Uri("http://i1.piimg.com/1949/e8d20ca875653681.jpg")
                                : new Uri(item.imageUrl),
                                HouseName = string.IsNullOrEmpty(item.name) ? "未知" : item.name,
                                HouseType = string.IsNullOrEmpty(item.propertyType)
                                ? "未知"
                                : item.propertyType,
                                HouseDetail = string.IsNullOrEmpty(detailStr) ? "" : detailStr,

                                HouseId = item.id
                            };
                            // A missing price and a price of zero both show the same no-price
                            // text; any other value is shown as a plain number with no unit.
                            if (item.minPrice == null)
                            {
                                data.HousePrice = "暂无价格";
                            }
                            else
                            {
                                data.HousePrice = item.minPrice == 0d ? "暂无价格" : String.Format("{0}", item.minPrice);
                            }
                            // Each item gets its own commands bound to this page model; the view
                            // is expected to pass the item back as the command parameter.
                            data.ReportCommand = new Command(GoReport);
                            data.HouseDetailCommand = new Command(GoAbroadHouseDetail);
                            currentList.Add(data);
                        }
                    }
                }
                catch (Exception ex)
                {


                }

            }

            // Assigned only after the loop, so the view is notified once with the finished list.
            HotHouseList = currentList;
            HotHouseHeight = HotHouseList.Count == 0 ? 0 : HotHouseList.Count * 105;

        }


        /// <summary>
        /// 为海外房源报备做准备
        /// </summary>
        /// <param name="item"></param>
        private void GoReport(object item)
        {
            UmengAnalytics.TrackEvent("工作台-海外房源-报备");
            AbroadHouseData currentForm = item as AbroadHouseData;
            currentForm.FromType = AbroadHouseReportPageModel.HomeList;

            // Passes the item as navigation data, not modal, animated. The call is not awaited, so
            // this method returns before the push completes.
            CoreMethods.PushPageModel<AbroadHouseReportPageModel>(currentForm, false, true);
        }

        /// <summary>
        /// 进入海外房源详情
        /// </summary>
        /// <param name="obj"></param>
        public void GoAbroadHouseDetail(object obj)
        {
            AbroadHouseData act = obj as AbroadHouseData;
            act.FromType = AbroadHouseReportPageModel.HomeList;
            // Navigation is delegated to the shared PushPageModelUtil instance, with this page
            // model as the source.
            PushPageModelUtil.GetInstance().AbroadHouseDetailPageModel(this, act, false);
        }
        #endregion

        #region 轮播图
        /// <summary>
        /// 获取首页轮播图数据
        /// </summary>
        public async Task GetHomePageBannerSourFunc()
        {
            var flag = await CheckNetWork(true);
            if (!flag)
            {
                return;
            }
            var banner = new ObservableCollection<Banner>();
            // Starts as an empty DTO, so if GetBanner throws, the continuation still sees this
            // initial object rather than null.
            BanneOutputDto bannerAPIOutPutScer = new BanneOutputDto();
            await Task.Run(async () =>
            {
                bannerAPIOutPutScer = await _mainService.GetBanner();
            })
            .ContinueWith((second) =>
            {
                // Only a non-empty result replaces BannerList; a null or empty response leaves the
                // current banners bound.
                if (bannerAPIOutPutScer != null && bannerAPIOutPutScer.items != null && bannerAPIOutPutScer.items.Count > 0)
                {
                    foreach (var item in bannerAPIOutPutScer.items)
                    {
                        Banner c = new Banner
                        {
                            Id = item.id.ToString(),
                            ImageUrl = new Uri(item.imageUrl),
                            Image = string.IsNullOrEmpty(item.imageUrl) ? Device.OnPlatform(
                             "defaultDetail.png", "defaultDetail.png", null)
                             : item.imageUrl,
                            ExternalLink = item.externalLink,
                            InternalLink = item.internalLink
                        };
                        banner.Add(c);
                    }
                    BannerList = banner;
                    return;
                }

                return;
            });
        }

        /// <summary>
        /// 轮播图点击进入详情   
        /// </summary>
        /// <param name="index"></param>
        public void OpenUrl(int index)
        {
            UmengAnalytics.TrackEvent("工作台-BANNER图");
            if (0 > index || index > this.BannerList.Count - 1)
            {
                return;
            }
            var currentItem =this.BannerList[index];
            if (!string.IsNullOrEmpty(currentItem.ExternalLink))
            {
                Uri uri = new Uri(currentItem.ExternalLink);
                Device.OpenUri(uri);
            }
            else
            {
                if (!string.IsNullOrEmpty(currentItem.InternalLink))
                {
                    // Internal links are tested by substring in a fixed order (news, new house,
                    // second-hand sale, rental, overseas), and the first match wins. A link
                    // containing "new" anywhere therefore goes to news before the later tests run.
                    if (currentItem.InternalLink.Contains("new"))
                    {
                        // The id is the last slash-separated segment; for example ".../1hand/123"
                        // yields "123". Int32.Parse throws if that segment is not numeric or the
                        // link ends with a slash.
                        var nums = currentItem.InternalLink.Split('/');
                        var lastNums=nums.LastOrDefault();
                        NewsItem item = new NewsItem
                        {
                            Id = Int32.Parse(lastNums)
                        };
                         CoreMethods.PushPageModel<NewsDetailsPageModel>(item,false,true);
                        return;
                    }

                    if (currentItem.InternalLink.Contains("1hand"))
                    {
                        var nums = currentItem.InternalLink.Split('/');
                       var lastNums=nums.LastOrDefault();
                          // New-house links open the detail page through PushPageModelUtil, with a
                          // NewHouseData built from the parsed id.
                          PushPageModelUtil.GetInstance().NewHouseDetailPageModel(this,new NewHouseData(Int32.Parse(lastNums)),false);
                        return;
                    }

                    if (currentItem.InternalLink.Contains("2hand"))
                    {
                        var nums = currentItem.InternalLink.Split('/');
                       var lastNums=nums.LastOrDefault();
                        // Only the realty id is filled in, and HasDetail is false, so the detail
                        // page receives just the id.
                        SecondHandHouse house = new SecondHandHouse();
                        house.RealtyID = Int32.Parse(lastNums);
                        HouseDetailInput detail = new HouseDetailInput();
                        detail.HasDetail = false;
                        detail.SimpleDetail = house;
                        CoreMethods.PushPageModel<SecondHandDetailPageModel>(detail, false, true);
                        return;
                    }

                    if (currentItem.InternalLink.Contains("rent"))
                    {
                        var nums = currentItem.InternalLink.Split('/');
                       var lastNums=nums.LastOrDefault();
                        SecondHandHouse house = new SecondHandHouse();
                        house.RealtyID = Int32.Parse(lastNums);
                        HouseDetailInput detail = new HouseDetailInput();
                        detail.HasDetail = false;
                        detail.SimpleDetail = house;
                        // Rental links go to the lease detail page with the same id-only input as
                        // the second-hand branch.
                        CoreMethods.PushPageModel<LeaseHouseDetailPageModel>(detail, false, true);
                        return;
                    }

                    if (currentItem.InternalLink.Contains("abroad"))
                    {
                        var nums = currentItem.InternalLink.Split('/');
                        var lastNums=nums.LastOrDefault();
                        AbroadHouseData originData = new AbroadHouseData();
                        // Unlike the other branches, the overseas id is converted with
                        // StringUtils.String2Int instead of Int32.Parse.
                        originData.HouseId = StringUtils.String2Int(lastNums);
                        PushPageModelUtil.GetInstance().AbroadHouseDetailPageModel(this, originData, false);
                    }
                }
            }
        }
        #endregion

        #region 更多热门房源

        private void GoHotMore(object obj)
        {
            UmengAnalytics.TrackEvent("工作台-海外房源-更多");
            // Uses the boolean overload, so true here is the animate flag, not navigation data.
            CoreMethods.PushPageModel<AbroadHouseSourcePageModel>(true);
        }

        #endregion

        #region mim商店

        private void GoMimShopComandFunc()
        {
            UmengAnalytics.TrackEvent("工作台-我的微店");
            // Animate comes from the base page model and sets whether the push is animated.
            CoreMethods.PushPageModel<MiniShopWebViewPageModel>(Animate);
        }
        #endregion

        #region 行业资讯
        private void GoNews()
        {
            UmengAnalytics.TrackEvent("工作台-行业资讯");
            // Opens the news web page.
            CoreMethods.PushPageModel<NewsWebPageModel>(Animate);
        }
        #endregion

        #region 酷学堂
        private void GoKuSchool()
        {
            UmengAnalytics.TrackEvent("工作台-酷学堂");
            CoreMethods.PushPageModel<KuSchoolPageModel>(Animate);
        }
        #endregion

        #region 新房报备
        private void GoNewHouseReport()
        {
            UmengAnalytics.TrackEvent("工作台-新房报备");
            // Opens the new-house page.
            CoreMethods.PushPageModel<NewHousePageModel>(Animate);
        }
        #endregion

        #region 房贷计算
        private void GoMortgage()
        {
            UmengAnalytics.TrackEvent("工作台-房贷计算");
            // The mortgage entry opens TheSwitchPageModel.
            CoreMethods.PushPageModel<TheSwitchPageModel>(Animate);

        }
        #endregion

        #region 工作台任务管理
        private void TaskManagment(object obj)
        {
            UmengAnalytics.TrackEvent("工作台-房源申请");
            // The analytics event names house applications, matching the page that is pushed.
            CoreMethods.PushPageModel<HouseApplyPageModel>(Animate);
        }

        private async void StepDown()
        {
            var userType = (Device.RuntimePlatform == Device.iOS) ? (0) : ((Device.RuntimePlatform == Device.Android) ? (1) : (3));


        }
        #endregion

        #region 数据排行

        private void GoRenk(object obj)
        {
            UmengAnalytics.TrackEvent("工作台-数据排行");
            // Opens the data-ranking page.
            CoreMethods.PushPageModel<DataRankLookPageModel>(Animate);
        }

        #endregion

        #region 数据统计
        private async void BusinessData(object obj)
        {
            // Awaits the placeholder toast; no navigation or analytics event follows.
            await ShowToactIndicator("程序小伙伴正在努力开发中,敬请期待~");
        }
        #endregion

        #region 查看消息
        private void GoMessage()
        {
            UmengAnalytics.TrackEvent("我的消息");
            // Opens the message page.
            CoreMethods.PushPageModel<MyMassagePageModel>(Animate);
        }
        #endregion
        #region 扫一扫
        /// <summary>
        /// Scanning starts only when the network check passes. The scanner is the platform
        /// implementation of ITopScaning resolved through DependencyService.
        /// </summary>
        private async void ScanConnandFunc()
        {
                bool b = await CheckNetWork(true);
            if (b == true)
            {
                ITopScaning topScan = DependencyService.Get<ITopScaning>();
                string scanResult = await topScan.DOTopScaningFunc();
            }
        }

        #region 房源识别二维码
        /// <summary>
        /// Expects text of the form type&amp;permission&amp;{...}. The part after the last '&amp;'
        /// loses its braces, quotes and any "Msg=" text, is split on commas, and each piece is
        /// split at its first colon. For example x&amp;y&amp;{"T":"…","I":"42"} yields T plus I=42.
        /// Any failure in this block shows the alert in the catch.
        /// </summary>
        public void HousingQr(string scanResult)
        {
            try
            {
                if (scanResult != null & scanResult.Trim() != "")
                {
                    // The first segment and the permission segment are extracted but not used in
                    // routing; only the key/value block decides where to go.
                    string Msg = scanResult.Substring(0, scanResult.IndexOf("&"));//二维码类型
                    string Member = scanResult.Substring(scanResult.IndexOf("&") + 1);
                    string Permission = Member.Substring(0, Member.IndexOf("&"));
                    string MyData = scanResult.Substring(scanResult.LastIndexOf("&") + 1);

                    MyData = MyData.Replace("{", "");
                    MyData = MyData.Replace("}", "");
                    MyData = MyData.Replace("\"", "");
                    MyData = MyData.Replace("Msg=", "");

                    // A value that itself contains a comma is split apart. A piece without a colon
                    // makes Substring(0, -1) throw, and a repeated key makes Dictionary.Add throw;
                    // both lead to the alert.
                    string[] data = MyData.Split(',');
                    Dictionary<string, string> keyValues = new Dictionary<string, string>();
                    for (int i = 0; i < data.Count(); i++)
                    {
                        keyValues.Add(data[i].Substring(0, data[i].IndexOf(":")), data[i].Substring(data[i].IndexOf(":") + 1));
                    }

                    //房源识别二维码
                    if (keyValues["T"] == "租售")
                    {
                        SecondHandHouse houseID = new SecondHandHouse();
                        if (keyValues["I"] != null && keyValues["I"]!= "")
                        {
                            // An empty "I" leaves RealtyID at its default; a non-numeric value
                            // throws and shows the alert.
                            houseID.RealtyID = Int32.Parse(keyValues["I"]);
                        }
                        // This house type opens the house search page and passes the
                        // SecondHandHouse itself as data, not a HouseDetailInput.
                        CoreMethods.PushPageModel<PageModels.HouseSource.SearchHouseSource.SearchHouseSourcePageModel>(houseID, false, true);
                    }
                    else if (keyValues["T"] == "租赁" )
                    {
                        SecondHandHouse houseID = new SecondHandHouse();
                        if (keyValues["I"] != null && keyValues["I"] != "")
                        {
                            houseID.RealtyID = Int32.Parse(keyValues["I"]);
                        }
                        HouseDetailInput info = new HouseDetailInput();
                        info.HasDetail = false;
                        info.SimpleDetail = houseID;
                        CoreMethods.PushPageModel<LeaseHouseDetailPageModel>(info, false, true);
                    }
                    else if (keyValues["T"] == "买卖")
                    {
                        // This type opens the same lease detail page, with the same id-only input,
                        // as the branch above.
                        SecondHandHouse houseID = new SecondHandHouse();
                        if (keyValues["I"] != null && keyValues["I"] != "")
                        {
                            houseID.RealtyID = Int32.Parse(keyValues["I"]);
                        }
                        HouseDetailInput info = new HouseDetailInput();
                        info.HasDetail = false;
                        info.SimpleDetail = houseID;
                        CoreMethods.PushPageModel<LeaseHouseDetailPageModel>(info, false, true);


                    }

                    //房源客户二维码
                    if (keyValues["T"] == "求租" || keyValues["T"] == "求购")
                    {
                        if (keyValues["T"] == "求租")
                        {
                            DetailInput detailInput = new DetailInput();
                            if (keyValues["I"] != null && keyValues["I"] != "")
                            {
                                detailInput.CustomerId = Int32.Parse(keyValues["I"]);
                            }
                            if (keyValues["Ct"] != null && keyValues["Ct"] != "")
                            {
                                // Ct is parsed as the realty type. Like I, it is optional in value
                                // but must exist as a key.
                                detailInput.RealtyType = (Int32.Parse(keyValues["Ct"]));
                            }
                            // Rental requests set the rental trade type and open the rental detail
                            // page; purchase requests below set the buy type and open the buy
                            // detail page. Both use UseType 0.
                            detailInput.TradeType = (int)EnumActionType.Rental;
                            detailInput.UseType = (0);
                            CoreMethods.PushPageModel<RentalDetailPageModel>(detailInput, false, true);

                        }
                        else if (keyValues["T"] == "求购")
                        {
                            

                            DetailInput detailInput = new DetailInput();
                            if (keyValues["I"] != null && keyValues["I"] != "" )
                            {
                                detailInput.CustomerId = Int32.Parse(keyValues["I"]);
                            }
                            if (keyValues["Ct"] != null && keyValues["Ct"] != "")
                            {
                                detailInput.RealtyType = (Int32.Parse(keyValues["Ct"]));
                            }
                            detailInput.TradeType = (int)EnumActionType.Buy;
                            detailInput.UseType = (0);
                            CoreMethods.PushPageModel<BuyDetailPageModel>(detailInput, false, true);

                        }
                    }
                }
            }
            catch
            {
                //弹框提示
                CoreMethods.DisplayAlert("", "无法识别二维码!", "确定");
            }



            
        }
        #endregion

        #region 客源二维码识别
        /// <summary>
        /// Uses the same parsing as HousingQr but has no try/catch, so a malformed payload or a
        /// missing key throws to the caller. Null or blank input, and any T value other than the
        /// two customer types, does nothing.
        /// </summary>
        public void CustomersQr(string scanResult)
        {
            if (scanResult != null && scanResult.Trim() != "")
            {
                string Msg = scanResult.Substring(0, scanResult.IndexOf("&"));//二维码类型
                string Member = scanResult.Substring(scanResult.IndexOf("&") + 1);
                string Permission = Member.Substring(0, Member.IndexOf("&"));
                string MyData = scanResult.Substring(scanResult.LastIndexOf("&") + 1);

                MyData = MyData.Replace("{", "");
                MyData = MyData.Replace("}", "");
                MyData = MyData.Replace("\"", "");
                MyData = MyData.Replace("Msg=", "");

                string[] data = MyData.Split(',');
                Dictionary<string, string> keyValues = new Dictionary<string, string>();
                for (int i = 0; i < data.Count(); i++)
                {
                    // Each pair is split at its first colon, so a value may contain further
                    // colons.
                    keyValues.Add(data[i].Substring(0, data[i].IndexOf(":")), data[i].Substring(data[i].IndexOf(":") + 1));
                }
                if (keyValues["T"] == "求租" || keyValues["T"] == "求购")
                {
                    if (keyValues["T"] == "求租")
                    {
                        DetailInput detailInput = new DetailInput();
                        if (keyValues["I"] != null && keyValues["I"] != "")
                        {
                            // An empty "I" leaves CustomerId at its default.
                            detailInput.CustomerId = Int32.Parse(keyValues["I"]);
                        }
                        if (keyValues["Ct"] != null && keyValues["Ct"] != "")
                        {
                            detailInput.RealtyType = (Int32.Parse(keyValues["Ct"]));
                        }
                        detailInput.TradeType = (int)EnumActionType.Rental;
                        detailInput.UseType = (0);
                        CoreMethods.PushPageModel<RentalDetailPageModel>(detailInput, false, true);

                    }
                    else if (keyValues["T"] == "求购")
                    {

                        DetailInput detailInput = new DetailInput();
                        if (keyValues["I"] != null && keyValues["I"] != "")
                        {
                            detailInput.CustomerId = Int32.Parse(keyValues["I"]);
                        }
                        if (keyValues["Ct"] != null && keyValues["Ct"] != "")
                        {
                            detailInput.RealtyType = (Int32.Parse(keyValues["Ct"]));
                        }
                        // Purchase requests use the buy trade type and the buy detail page.
                        detailInput.TradeType = (int)EnumActionType.Buy;
                        detailInput.UseType = (0);
                        CoreMethods.PushPageModel<BuyDetailPageModel>(detailInput, false, true);
                    }
                }
            }
            else
            {
                return;
            }
        }
        #endregion
        #endregion
        #region
        /// <summary>
        /// 我的页面点击跳转方法集合
        /// </summary>
        /// <param name="index"></param>
        public void MyWorkBreak(int index)
        {
            switch (index)
            {
                case 0:
                    {
                        UmengAnalytics.TrackEvent("工作台-我的房源");
                        CoreMethods.PushPageModel<HomePageMe.MeHousePageModel>(true);
                        break;
                    }
                case 1:
                    {
                        UmengAnalytics.TrackEvent("工作台-我的客源");
                        CoreMethods.PushPageModel<HomePageMe.MeCustomersPageModel>(true);
                        break;
                    }
                case 2:
                    {
                        UmengAnalytics.TrackEvent("工作台-我的跟进");
                        CoreMethods.PushPageModel<MeFollowUpPageModel>(true);
                        break;
                    }
                case 3:
                    {
                        UmengAnalytics.TrackEvent("工作台-我的带看");
                        CoreMethods.PushPageModel<MeLookUpPageModel>(true);
                        break;
                    }

            }
        }
        #endregion

        #region 退出软件方法

        /// <summary>
        /// Implements press-twice-to-exit. StartTime starts at DateTime's default value, so the
        /// first press always shows the toast. A second press within 2000 ms exits; for example,
        /// presses 1.5 s apart exit, while presses 3 s apart show the toast again and restart the
        /// window.
        /// </summary>
        public async void ExitMainPage()
        {
            // Duration() takes the absolute value, so a clock that moves backwards is still
            // measured by the size of the gap.
            TimeSpan tsSpan = DateTime.Now.Subtract(StartTime).Duration();
            if (tsSpan.TotalMilliseconds > 2000)
            {
               await this.ShowToactIndicator("再按一次退出程序!");
                StartTime = DateTime.Now;
            }
            else
            {
                // Blocks the calling thread for half a second before asking the platform service
                // to exit.
                System.Threading.Thread.Sleep(500);
                _platformService.ExitApp();
            }
        }
        #endregion

        /// <summary>
        /// 计时开始的
        /// </summary>
        private DateTime StartTime;

        #region 检查更新
        /// <summary>
        /// Called from the constructor and from every ViewIsAppearing. Because it is async void,
        /// callers cannot await it, and its exceptions do not reach them.
        /// </summary>
        public async void StrongUpdateFunc()
        {
            var flag = await CheckNetWork(true);
            if (flag)
            {
                UpdateModel = new CheckUpdateModel();
                // Starts at 1 and is overwritten for iOS and Android; any other platform sends 1.
                int applicationType = 1;
                if (Device.RuntimePlatform == Device.iOS)
                {
                    applicationType = (int)EnumActionApplicationType.IOS;
                }
                else if (Device.RuntimePlatform == Device.Android)
                {
                    applicationType = (int)EnumActionApplicationType.Android;
                }

                string version = _platformService.GetVersion();
                //判断是否需要强制升级
                CheckUpdateModel newUpdateModel = await _meService.GoUpdateAndDownload(applicationType, version);
                if (newUpdateModel != null)
                {
                    // A reply missing either the release version or the download link is ignored,
                    // and UpdateModel keeps the fresh empty model created above.
                    if (newUpdateModel.releaseVersion != null && newUpdateModel.releaseLink != null)
                    {
                        UpdateModel = newUpdateModel;
                        // Reads the installed version again rather than reusing the local version
                        // variable.
                        if (_platformService.GetVersion() == null || UpdateModel.releaseVersion == null)
                        {
                            return;
                        }
                        // Versions are compared segment by segment as integers, e.g. "2.1.10" is
                        // newer than "2.1.9". A segment other than digits makes int.Parse throw.
                        // This method is async void, so the caller never observes that exception.
                        bool forceUpdateNeeded = UpdateModel.forceUpdateNeeded;
                        // The prompt appears only when the server flags a forced update and the
                        // release version is newer than the installed one.
                        if (forceUpdateNeeded == true && AboutMePageModel.CompareVersions(UpdateModel.releaseVersion, _platformService.GetVersion()) > 0)
                        {
                            // A single-button alert, so the await finishes when the user dismisses
                            // it, and the download always starts afterwards.
                            await base.CoreMethods.DisplayAlert("发现新版本！", UpdateModel.releaseNote, "立即更新");
                            string url = UpdateModel.releaseLink;
                            // The release link from the server is handed to the update service,
                            // which performs the download.
                            _UpdateServer.DoCheckUpdateAndDownloadFunc(url);
                        }
                    }
                }
            }
        }

        #endregion
    }

}
