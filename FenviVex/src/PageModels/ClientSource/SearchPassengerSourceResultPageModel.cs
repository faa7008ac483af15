/*
 * Drives the result page of a client search. It takes the search sent by the previous page, shows
 * either the buy-request list or the rent-request list, and lets the user narrow it with a
 * four-tab filter bar (status, property type, price, area) and a sort menu. Init copies the sent
 * data, builds the filter bar through ShowSearchAreaFunc, then calls SetThisPageInitData, which
 * builds _buyParm or _rentalParm, loads the filter options with GetFilter and loads the first
 * page. After that, each status, type, price, area or sort pick edits the query of the visible
 * list in place and reloads page 0 with IsClear set. BuyListVisible decides which list, query
 * object and service filter every handler touches, so the toggle command keeps it, TradeTypeNumber
 * and the static _tradeType in step.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using FreshMvvm;
using FenviVex.Common;
using FenviVex.Models;
using FenviVex.Models.ClientSource;
using FenviVex.Models.ClientSource.AddClient;
using FenviVex.Models.HouseSourceModel.AddNewHouse;
using FenviVex.Services;
using FenviVex.Services.ClientSource;
using FenviVex.Services.MyHouseAndCustomers;
using Xamarin.Forms;

namespace FenviVex.PageModels.ClientSource
{
    /// <summary>
    /// 客户资源查询结果属性集合
    /// </summary>
    public class SearchPassengerSourceResultPageModel : BasePageModel
    {
        #region 属性
        /// <summary>
        /// Init sets this to 0, and the first GetBuyClientSource or GetRentalClientSource call in
        /// the isMyCustomers 0 mode sets it to 1. While it is 0, that first fetch is built from
        /// SenderDataM and sent through GetMyCustomers. After that, fetches are built from _buyParm
        /// or _rentalParm and go through GetCustomers. One field serves both lists, so whichever
        /// list loads first uses up the SenderDataM-based query.
        /// </summary>
        private int isInit;


        /// <summary>
        /// 顶部输入框内容
        /// </summary>
        string topSearchBarText;
        /// <summary>
        /// 顶部输入框内容
        /// </summary>
        public string TopSearchBarText
        {
            get { return topSearchBarText; }
            set
            {
                // Ordinal comparison means any character difference, including case or a single
                // space, counts as a change and raises a notification, while equal text raises
                // nothing. The other properties here follow the same skip-if-equal pattern.
                if (string.Equals(topSearchBarText, value, StringComparison.Ordinal))
                    return;
                topSearchBarText = value;
                RaisePropertyChanged("TopSearchBarText");
            }
        }


        /// <summary>
        /// 顶部图片旋转角度
        /// </summary>
        double _imgVRotation;

        /// <summary>
        /// 图片
        /// </summary>
        public double ImgVRotation
        {
            get { return _imgVRotation; }
            set
            {
                // The comparison is exact on double. DoChaceTypeImgVGerCommandFunc adds 180 on
                // every toggle and never resets it, so the value runs 0, 180, 360 and upward.
                if (_imgVRotation == value)
                    return;
                _imgVRotation = value;
                RaisePropertyChanged("ImgVRotation");
            }
        }


        string _buildTypeStr;
        /// <summary>
        /// Banner text that only ShowSearchAreaFunc fills. For example, type 1302 with typeStr 求购
        /// gives "您当前搜索的范围是: 求购 —— 商铺".
        /// </summary>
        public string BuildTypeStr
        {
            get { return _buildTypeStr; }
            set
            {
                if (string.Equals(_buildTypeStr, value, StringComparison.Ordinal))
                    return;
                _buildTypeStr = value;
                RaisePropertyChanged("BuildTypeStr");
            }
        }

        public bool IsShoeBuildTypeView
        {
            get
            {
                // Derived, not stored: it is always the inverse of FilterIsVisible. The
                // FilterIsVisible setter also raises a notification under this name, so bindings
                // update when a filter panel opens or closes.
                return !FilterIsVisible;
            }
        }


        /// <summary>
        /// 客户搜索实体类
        /// </summary>
        ClientSearchInputDtoModel postSearchParmDataM;
        /// <summary>
        /// 客户搜索实体类
        /// </summary>
        ClientSearchInputDtoModel PostSearchParmDataM
        {
            get { return postSearchParmDataM; }
            set
            {
                // Init fills this from the sent search. Afterwards only its BizRealtyType changes,
                // set by GetRentalClientSource, which reads it back to format each rental row.
                if (Equals(postSearchParmDataM, value))
                    return;
                postSearchParmDataM = value;
                RaisePropertyChanged("PostSearchParmDataM");
            }
        }

        /// <summary>
        /// Records which way the next toggle goes. Init sets it true only when the page opens on
        /// the rental list (trade type 0). DoChaceTypeImgVGerCommandFunc switches to the buy list
        /// while it is true and to the rental list while it is false, then flips it.
        /// </summary>
        public bool isNeedsBuy
        {
            get
            {
                return _isNeedsBuy;
            }
            set
            {
                if (_isNeedsBuy == value)
                    return;
                _isNeedsBuy = value;
                RaisePropertyChanged("isNeedsBuy");
            }
        }

        private int _tradeTypeNumber;
        /// <summary>
        /// 0 marks the rental list and 1 the buy list, as Init and the toggle set it.
        /// ShowAndLockedFilterItem reads it to title the price tab 租价 or 总价, and the 客户管理 buy query
        /// uses it as its trade type.
        /// </summary>
        private int TradeTypeNumber
        {
            get { return _tradeTypeNumber; }
            set
            {
                if (_tradeTypeNumber == value)
                    return;
                _tradeTypeNumber = value;
                RaisePropertyChanged("TradeTypeNumber");
            }
        }

        /// <summary>
        /// Init sets this from SenderDataM.typeStr, and the toggle sets it to 求购 or 求租.
        /// </summary>
        private string _search_typeStr;
        /// <summary>
        /// 顶部搜索栏tradeType
        /// </summary>
        public string TopSearchTypeStr
        {
            get { return _search_typeStr; }
            set
            {
                if (string.Equals(_search_typeStr, value, StringComparison.Ordinal))
                    return;
                _search_typeStr = value;
                RaisePropertyChanged("TopSearchTypeStr");
            }
        }

        private Command _cleanImgVGerCommand;
        /// <summary>
        /// 顶部搜索栏清除内容按钮
        /// </summary>
        public Command CleanImgVGerCommand
        {
            get { return _cleanImgVGerCommand; }
            set
            {
                if (Equals(_cleanImgVGerCommand, value))
                    return;
                _cleanImgVGerCommand = value;
                RaisePropertyChanged("CleanImgVGerCommand");
            }
        }

        private Command _doChaceTypeImgVGerCommand;
        /// <summary>
        /// 求购求租互相转换按钮
        /// </summary>
        public Command DoChaceTypeImgVGerCommand
        {
            get { return _doChaceTypeImgVGerCommand; }
            set
            {
                if (Equals(_doChaceTypeImgVGerCommand, value))
                    return;
                _doChaceTypeImgVGerCommand = value;
                RaisePropertyChanged("DoChaceTypeImgVGerCommand");
            }
        }

        private Command _goBackImgVGerCommand;
        /// <summary>
        /// 返回按钮
        /// </summary>
        public Command goBackImgVGerCommand
        {
            get { return _goBackImgVGerCommand; }
            set
            {
                if (Equals(_goBackImgVGerCommand, value))
                    return;
                _goBackImgVGerCommand = value;
                RaisePropertyChanged("goBackImgVGerCommand");
            }
        }

        /// <summary>
        /// 顶部搜索按钮
        /// </summary>
        public Command SearchBarGerComm
        {
            get { return _searchBarGerComm; }
            set
            {
                if (Equals(_searchBarGerComm, value))
                    return;
                _searchBarGerComm = value;
                RaisePropertyChanged("SearchBarGerComm");
            }
        }

        public bool TopVisible
        {
            get { return _topVisible; }
            set
            {
                if (_topVisible == value)
                    return;
                _topVisible = value;
                RaisePropertyChanged("TopVisible");
            }
        }

        public bool SortListVisible
        {
            get { return _sortListVisible; }
            set
            {
                if (_sortListVisible == value)
                    return;
                _sortListVisible = value;
                RaisePropertyChanged("SortListVisible");
            }
        }

        public bool TipVisible
        {
            get { return _tipVisible; }
            set
            {
                if (_tipVisible == value)
                    return;
                _tipVisible = value;
                // SortButtonIsShow is derived as !TipVisible, so it is notified too: the sort
                // button hides whenever the empty-result tip shows.
                RaisePropertyChanged("SortButtonIsShow");
                RaisePropertyChanged("TipVisible");
            }
        }

        public bool SortButtonIsShow
        {
            get
            {
                return !TipVisible;
            }
        }

        public bool FilterIsVisible
        {
            get { return _filterIsVisible; }
            set
            {
                if (_filterIsVisible == value)
                    return;
                _filterIsVisible = value;
                RaisePropertyChanged("IsShoeBuildTypeView");
                RaisePropertyChanged("FilterIsVisible");
            }
        }

        /// <summary>
        /// Height of the open filter panel. FilterSelected sets it per tab and the keyboard
        /// handlers adjust it. Rows count as 45 units in FilterSelected and 46 in the keyboard
        /// handlers.
        /// </summary>
        public double FilterHeight
        {
            get { return _filterHeight; }
            set
            {
                if (_filterHeight == value)
                    return;
                _filterHeight = value;
                RaisePropertyChanged("FilterHeight");
            }
        }

        /// <summary>
        /// Status options, rebuilt by GetFilter from the service filter; the first entry starts
        /// highlighted.
        /// </summary>
        public ObservableCollection<PivotItemModel> StatuList
        {
            get { return _statuList; }
            set
            {
                if (Equals(_statuList, value))
                    return;
                _statuList = value;
                RaisePropertyChanged("StatuList");
            }
        }

        public bool StatuListVisible
        {
            get { return _statuListVisible; }
            set
            {
                if (_statuListVisible == value)
                    return;
                _statuListVisible = value;
                RaisePropertyChanged("StatuListVisible");
            }
        }

        /// <summary>
        /// Height of the preset price rows only (PriceFilterList.Count * 45), while FilterHeight
        /// adds 55 on top of it for the whole price panel.
        /// </summary>
        public int PriceHeight
        {
            get { return _priceHeight; }
            set
            {
                if (_priceHeight == value)
                    return;
                _priceHeight = value;
                RaisePropertyChanged("PriceHeight");
            }
        }

        public bool PriceFilterVisible
        {
            get { return _priceFilterVisible; }
            set
            {
                if (_priceFilterVisible == value)
                    return;
                _priceFilterVisible = value;
                RaisePropertyChanged("PriceFilterVisible");
            }
        }

        public Command CustomePriceCommand
        {
            get { return _customePriceCommand; }
            set
            {
                if (Equals(_customePriceCommand, value))
                    return;
                _customePriceCommand = value;
                RaisePropertyChanged("CustomePriceCommand");
            }
        }

        /// <summary>
        /// Raw text of the custom low-price box. CustomePriceFilter checks it as a digit string
        /// before parsing, and clears it when the low bound exceeds the high one.
        /// </summary>
        public string LowPrice
        {
            get { return _lowPrice; }
            set
            {
                if (string.Equals(_lowPrice, value, StringComparison.Ordinal))
                    return;
                _lowPrice = value;
                RaisePropertyChanged("LowPrice");
            }
        }

        public string HighPrice
        {
            get { return _highPrice; }
            set
            {
                if (string.Equals(_highPrice, value, StringComparison.Ordinal))
                    return;
                _highPrice = value;
                RaisePropertyChanged("HighPrice");
            }
        }

        public string Unit
        {
            get { return _unit; }
            set
            {
                if (string.Equals(_unit, value, StringComparison.Ordinal))
                    return;
                _unit = value;
                RaisePropertyChanged("Unit");
            }
        }

        /// <summary>
        /// Rebuilt by SetPriceAndMoreByHouse. Entry 0 is always 不限 with Id -1, which PriceFilter
        /// treats as removing the price range from the query.
        /// </summary>
        public ObservableCollection<PivotItemModel> PriceFilterList
        {
            get { return _priceFilterList; }
            set
            {
                if (Equals(_priceFilterList, value))
                    return;
                _priceFilterList = value;
                RaisePropertyChanged("PriceFilterList");
            }
        }

        /// <summary>
        /// Property-type options built by GetFilter, one per entry of the service filter list.
        /// GetFilter picks its default type from here, and HouseFilter recolours the entries after
        /// a pick.
        /// </summary>
        public ObservableCollection<PivotItemModel> BuildList
        {
            get { return _buildList; }
            set
            {
                if (Equals(_buildList, value))
                    return;
                _buildList = value;
                RaisePropertyChanged("BuildList");
            }
        }

        public bool BuildVisible
        {
            get { return _buildVisible; }
            set
            {
                if (_buildVisible == value)
                    return;
                _buildVisible = value;
                RaisePropertyChanged("BuildVisible");
            }
        }

        /// <summary>
        /// Area options rebuilt by SetMoreData. 不限 carries Index -1 and each range carries its
        /// position 0, 1, 2 and onward as Index, which DoHouerAreaFilterSelectedFunc matches on.
        /// </summary>
        public ObservableCollection<PivotItemModel> AreaList
        {
            get { return _areaList; }
            set
            {
                if (Equals(_areaList, value))
                    return;
                _areaList = value;
                RaisePropertyChanged("AreaList");
            }
        }

        public bool MoreVisible
        {
            get { return _moreVisible; }
            set
            {
                if (_moreVisible == value)
                    return;
                _moreVisible = value;
                RaisePropertyChanged("MoreVisible");
            }
        }

        public ObservableCollection<MoreFilter> SortList
        {
            get { return _sortList; }
            set
            {
                if (Equals(_sortList, value))
                    return;
                _sortList = value;
                // SortListLitVHeight is computed from this collection, so its notification goes
                // out when the collection is replaced.
                RaisePropertyChanged("SortListLitVHeight");
                RaisePropertyChanged("SortList");
            }
        }

        public double SortListLitVHeight
        {
            get
            {
                // 45 units per sort row. The four entries the constructor adds give 4 * 45 = 180.
                return SortList.Count * 45;
            }
        }

        /// <summary>
        /// Rows of the buy-request list. Both lists use the same BuyList row type and differ only
        /// in the detail command and in the price text.
        /// </summary>
        public ObservableCollection<BuyList> BuyList
        {
            get { return _buyList; }
            set
            {
                if (Equals(_buyList, value))
                    return;
                _buyList = value;
                RaisePropertyChanged("BuyList");
            }
        }

        public ObservableCollection<BuyList> RentalList
        {
            get { return _rentalList; }
            set
            {
                if (Equals(_rentalList, value))
                    return;
                _rentalList = value;
                RaisePropertyChanged("RentalList");
            }
        }

        /// <summary>
        /// Starts true from its field initializer. Most handlers read it to choose between the buy
        /// side (_buyParm, GetBuyClientSource) and the rental side (_rentalParm,
        /// GetRentalClientSource), so it must be settled before any of them runs.
        /// </summary>
        public bool BuyListVisible
        {
            get { return _buyListVisible; }
            set
            {
                if (_buyListVisible == value)
                    return;
                _buyListVisible = value;
                RaisePropertyChanged("BuyListVisible");
            }
        }

        public bool RentalListVisible
        {
            get { return _rentalListVisible; }
            set
            {
                if (_rentalListVisible == value)
                    return;
                _rentalListVisible = value;
                RaisePropertyChanged("RentalListVisible");
            }
        }

        public ObservableCollection<PivotItemModel> FilterList
        {
            get { return _filterList; }
            set
            {
                if (Equals(_filterList, value))
                    return;
                _filterList = value;
                RaisePropertyChanged("FilterList");
            }
        }

        /// <summary>
        /// Backdrop behind an open filter panel. Tapping it runs BgSelected through BgCommand,
        /// which hides every panel.
        /// </summary>
        public bool BgVisible
        {
            get { return _bgVisible; }
            set
            {
                if (_bgVisible == value)
                    return;
                _bgVisible = value;
                RaisePropertyChanged("BgVisible");
            }
        }

        public Command BgCommand
        {
            get { return _bgCommand; }
            set
            {
                if (Equals(_bgCommand, value))
                    return;
                _bgCommand = value;
                RaisePropertyChanged("BgCommand");
            }
        }

        /// <summary>
        /// Pull-to-refresh spinner of the buy list. GetBuyClientSource sets it true only for a
        /// clearing reload that is not the first load, and sets it false again on each way out.
        /// </summary>
        public bool BuyListIsRefresh
        {
            get { return _buyListIsRefresh; }
            set
            {
                if (_buyListIsRefresh == value)
                    return;
                _buyListIsRefresh = value;
                RaisePropertyChanged("BuyListIsRefresh");
            }
        }

        public bool RentalListIsRefresh
        {
            get { return _rentalListIsRefresh; }
            set
            {
                if (_rentalListIsRefresh == value)
                    return;
                _rentalListIsRefresh = value;
                RaisePropertyChanged("RentalListIsRefresh");
            }
        }

        /// <summary>
        /// Last reply for the buy list. GetBuyClientSource overwrites it on each fetch before
        /// turning its items into rows.
        /// </summary>
        public ClientSourceDto result
        {
            get { return _result; }
            set
            {
                if (Equals(_result, value))
                    return;
                _result = value;
                RaisePropertyChanged("result");
            }
        }

        /// <summary>
        /// Last reply for the rental list, overwritten by GetRentalClientSource on each fetch.
        /// </summary>
        public ClientSourceDto result_Rental
        {
            get { return _result_Rental; }
            set
            {
                if (Equals(_result_Rental, value))
                    return;
                _result_Rental = value;
                RaisePropertyChanged("result_Rental");
            }
        }

        private SearchSenderDataModel searchSenderDataModel;
        private Command _searchBarGerComm;
        private bool _topVisible;
        private bool _sortListVisible;
        private bool _tipVisible;
        private bool _filterIsVisible;
        private double _filterHeight;
        private bool _bgVisible;
        private ObservableCollection<PivotItemModel> _statuList;
        private bool _statuListVisible;
        private int _priceHeight;
        private bool _priceFilterVisible;
        private Command _customePriceCommand;
        private string _lowPrice;
        private string _highPrice;
        private string _unit = "元";
        private ObservableCollection<PivotItemModel> _priceFilterList;
        private ObservableCollection<PivotItemModel> _buildList;
        private bool _buildVisible;
        private ObservableCollection<PivotItemModel> _areaList;
        private bool _moreVisible;
        private ObservableCollection<MoreFilter> _sortList;
        private ObservableCollection<BuyList> _buyList;
        private ObservableCollection<BuyList> _rentalList;
        private bool _buyListVisible = true;
        private bool _rentalListVisible;
        /// <summary>
        /// Title of the property-type tab, chosen in SetThisPageInitData from bizRealtyType and
        /// useType. 1301 gives 住宅 for useType 0 and 别墅 otherwise, 1302 gives 商铺, 1303 gives 写字楼,
        /// and any other value gives 住宅.
        /// </summary>
        private string _defaultHouseTypeTitleStr;
        private IClientSourceServices _clientSourceService;
        private IMyCustomersService _myCustomersService;
        private ObservableCollection<PivotItemModel> _filterList;
        /// <summary>
        /// Query of the buy list, created in SetThisPageInitData and HouseFilter. The status,
        /// price, area and sort handlers edit it in place and then reload with it, so
        /// SetThisPageInitData must have built it before those handlers run.
        /// </summary>
        private ClientParam _buyParm;
        private ClientParam _rentalParm;
        /// <summary>
        /// Static, so one value is shared by every instance of this page model. It follows
        /// TradeTypeNumber, and ReverseInit and the two detail handlers read it.
        /// </summary>
        private static int _tradeType;
        /// <summary>
        /// Filter options last fetched by GetFilter for the visible list. SetPriceAndMoreByHouse
        /// and SetMoreData look up the chosen property type in its filter list and need a matching
        /// entry there.
        /// </summary>
        private CustomerFilterDto _currentFilter;
        private bool _IsRefresh;
        private Command _bgCommand;
        private bool _buyListIsRefresh;
        private bool _rentalListIsRefresh;
        private ClientSourceDto _result;
        private ClientSourceDto _result_Rental;
        /// <summary>
        /// 搜索页面返回来的实体类
        /// </summary>
        private SendParameterModel_ClientSour SenderDataM;


        /// <summary>
        /// 搜索点击事件
        /// </summary>
        public void SearchBarGerCommFunc()
        {
            // Pops this page and passes SenderDataM back to the previous page model as returned
            // data.
            CoreMethods.PopPageModel(SenderDataM, false, true);
        }

        /// <summary>
        /// 清除内容事件
        /// </summary>
        void DoCleanImgVGerCommandFunc()
        {
            // Writes a single space into the search bar, not empty text, then pops the page
            // without returning any data.
            TopSearchBarText = " ";
            CoreMethods.PopPageModel(false, true);
        }

        /// <summary>
        /// 类型互转事件
        /// </summary>
        async void DoChaceTypeImgVGerCommandFunc()
        {
            // The branch is chosen from isNeedsBuy before it flips. True means the rental list is
            // on screen, so this switches to the buy list. For example, opening on trade type 0
            // sets isNeedsBuy, and the first tap switches to 求购 with TradeTypeNumber 1.
            if (isNeedsBuy)
            {
                TopSearchTypeStr = "求购";
                TradeTypeNumber = 1;
                BuyListVisible = true;
                RentalListVisible = false;
                _tradeType = 1;
            }
            else
            {
                TopSearchTypeStr = "求租";
                TradeTypeNumber = 0;
                RentalListVisible = true;
                BuyListVisible = false;
                _tradeType = 0;
            }

            isNeedsBuy = !isNeedsBuy;
            // The arrow image turns half a turn on each tap.
            ImgVRotation += 180;
            // ShowSearchAreaFunc appends new tabs, so the bar is emptied first. Without this clear
            // the bar would gain four tabs per toggle and the old price tab title would stay in
            // front.
            FilterList.Clear();

            ShowSearchAreaFunc();
            // This reloads only if the newly shown list is empty. SetThisPageInitData skips a list
            // with Count > 0, so switching back to an already loaded list does not refetch it;
            // only its filter options are fetched again.
            SetThisPageInitData();
            if (BuyListVisible ? BuyList.Count > 0 : RentalList.Count > 0)
                await GetFilter();
        }

        /// <summary>
        /// 返回事件
        /// </summary>
        void GoBackImgVGerCommandFunc()
        {
            // Removes the SearchClientPageModel page from the navigation stack, then this page, so
            // going back does not land on the search page.
            CoreMethods.RemoveFromNavigation<SearchClientPageModel>(false);
            CoreMethods.RemoveFromNavigation();
        }


        private bool _isNeedsBuy;
        #endregion


        #region 构造函数

        /// <summary>
        /// 初始化属性
        /// </summary>
        /// <param name="service">客源查询服务</param>
        /// <param name="myCustomersService">我的客户服务</param>
        public SearchPassengerSourceResultPageModel(IClientSourceServices service, IMyCustomersService myCustomersService)
        {
            // Both services are stored before any loader can run. _clientSourceService supplies
            // filters, contact numbers and the 客户管理 list; _myCustomersService supplies the list in
            // the 客源查询 mode.
            _clientSourceService = service;
            _myCustomersService = myCustomersService;
            // SenderDataM starts as an empty instance. Init replaces it with the sent data, or
            // with null.
            SenderDataM = new SendParameterModel_ClientSour();
            PostSearchParmDataM = new ClientSearchInputDtoModel();
            //清除顶部搜索栏文字命令初始化 
            CleanImgVGerCommand = new Command(DoCleanImgVGerCommandFunc);
            //切换页面求租求购文字
            DoChaceTypeImgVGerCommand = new Command(DoChaceTypeImgVGerCommandFunc);
            //顶部页面返回事件
            goBackImgVGerCommand = new Command(GoBackImgVGerCommandFunc);
            //顶部搜索按钮事件
            SearchBarGerComm = new Command(SearchBarGerCommFunc);
            //顶部搜索类型初始化
            searchSenderDataModel = new SearchSenderDataModel { ClientTypeNum = 1, ClientStr = "求购" };
            BuyList = new ObservableCollection<BuyList>();
            RentalList = new ObservableCollection<BuyList>();
            PriceFilterList = new ObservableCollection<PivotItemModel>();
            FilterList = new ObservableCollection<PivotItemModel>();
            CustomePriceCommand = new Command(CustomePriceFilter);

            // Sort entries: Key is sent as ColumnName and is empty for the default order. SortFlag
            // is true for the two entries titled 倒序 and false for the one titled 顺序.
            SortList = new ObservableCollection<MoreFilter>();
            SortList.Add(new MoreFilter { Key = "", SortFlag = true, Title = "默认排序" });
            SortList.Add(new MoreFilter { Key = "LastEncounterDateTime", SortFlag = true, Title = "带看时间倒序" });
            SortList.Add(new MoreFilter { Key = "LastFollowupDateTime", SortFlag = true, Title = "跟进时间倒序" });
            SortList.Add(new MoreFilter { Key = "CustomerClass", SortFlag = false, Title = "客户级别顺序" });

            AreaList = new ObservableCollection<PivotItemModel>();
            // Buy stays the trade type until Init reads the sent one.
            _tradeType = 1;
            TopVisible = false;
            BgCommand = new Command(BgSelected);
        }

        #endregion


        #region 重写基类方法
        /// <summary>
        /// 当该页面创建时初始化
        /// </summary>
        /// <param name="initData">从搜索页面传过来的数据实体类</param>
        public override void Init(object initData)
        {
            base.Init(initData);



            // `as` gives null for a null or differently typed initData, and then nothing below
            // runs, so the page has no filter bar and no lists.
            SenderDataM = initData as SendParameterModel_ClientSour;
            if (SenderDataM == null)
                return;

            // TradeTypeNumber must be set here, before ShowSearchAreaFunc, because the price tab
            // title depends on it.
            TopSearchTypeStr = SenderDataM.typeStr;

            TradeTypeNumber = SenderDataM.typeNum;
            _tradeType = TradeTypeNumber;
            TopSearchBarText = SenderDataM.likeCondition;
            PostSearchParmDataM.LikeCondition = TopSearchBarText;
            PostSearchParmDataM.SortFlag = SenderDataM.sortFlag;
            PostSearchParmDataM.UseType = SenderDataM.useType;
            // The trade type list holds exactly the one sent trade type.
            PostSearchParmDataM.listTradeType = new List<int>
            {
                TradeTypeNumber
            };
            // Trade type 0 opens the rental list and sets isNeedsBuy, so the first toggle goes to
            // the buy list. Any other value opens the buy list.
            if (TradeTypeNumber == 0)
            {
                RentalListVisible = true;
                BuyListVisible = false;
                isNeedsBuy = true;
            }
            else
            {
                BuyListVisible = true;
                RentalListVisible = false;
            }

            // Order matters here. ShowSearchAreaFunc adds the tabs with Index 0 to 3, and
            // SetThisPageInitData then looks up the tabs with Index 0 and 1 to set their titles.
            ShowSearchAreaFunc();

            SetThisPageInitData();
            // Marks that the next list fetch in the 客源查询 mode is built from SenderDataM.
            isInit = 0;
        }

        /// <summary>
        /// 反向传值
        /// </summary>
        /// <param name="returnedData">返回的数据</param>
        public override async void ReverseInit(object returnedData)
        {
            // Runs when a page pushed from here pops back with data. It reloads page 0 of the list
            // chosen by the static _tradeType and clears the old rows. isFirst is false, so the
            // pull-to-refresh spinner shows during the load.
            base.ReverseInit(returnedData);
            if (_tradeType == 0)
            {
                await GetRentalClientSource(0, true, false);
            }
            else
            {
                await GetBuyClientSource(0, true, false);
            }
        }

        #endregion

        #region 方法

        /// <summary>
        /// 根据传递过来的房源类型显示搜索结果
        /// </summary>
        private void ShowSearchAreaFunc()
        {
            // Sets the banner and builds the filter bar for the sent property type. Only 1301 with
            // useType 0 or 1, 1302 and 1303 reach ShowAndLockedFilterItem; any other combination
            // leaves BuildTypeStr and FilterList unchanged.
            if (SenderDataM.bizRealtyType == 1301)
            {
                if (SenderDataM.useType == 0)
                {
                    BuildTypeStr = string.Format("您当前搜索的范围是: {0} —— 住宅", SenderDataM.typeStr); //住宅
                    ShowAndLockedFilterItem(1);
                }
                else if (SenderDataM.useType == 1)
                {
                    BuildTypeStr = string.Format("您当前搜索的范围是: {0} —— 别墅", SenderDataM.typeStr); //别墅
                    ShowAndLockedFilterItem(1);
                }
            }
            else if (SenderDataM.bizRealtyType == 1302)
            {
                BuildTypeStr = string.Format("您当前搜索的范围是: {0} —— 商铺", SenderDataM.typeStr); //商铺
                ShowAndLockedFilterItem(1);
            }
            else if (SenderDataM.bizRealtyType == 1303)
            {
                BuildTypeStr = string.Format("您当前搜索的范围是: {0} —— 写字楼", SenderDataM.typeStr); //写字楼
                ShowAndLockedFilterItem(1);
            }
        }

        /// <summary>
        /// 根据传递过来的数据初始化此页面的一些数据
        /// </summary>
        private async void SetThisPageInitData()
        {
            // The pattern accepts digit strings only. All-digit search text such as "12345" is
            // sent as Phone with LikeCondition null, and any other text such as "abc" is sent as
            // LikeCondition with Phone null.
            var NumberStr_Reg = new Regex(@"^[0-9]*$");
            if (SenderDataM != null)
            {
                // Both modes build the same kind of query. They differ only in the buy trade type
                // list, which is fixed to 1 in this branch and taken from TradeTypeNumber in the
                // 客户管理 branch.
                if (SenderDataM.isMyCustomers == 0) //客源查询
                {
                    if (BuyListVisible)
                    {
                        // Only an empty list is loaded. A list that already has rows keeps them,
                        // which is how the toggle switches back without refetching.
                        if (BuyList.Count == 0)
                        {
                            // Fresh buy query: status 0 selected, SortFlag true with no column,
                            // trade type 1, and the sent property type and use type.
                            _buyParm = new ClientParam
                            {
                                BizRealtyType = SenderDataM.bizRealtyType,

                                UseType = SenderDataM.useType,  //客源查询使用
                                listTradeType = new List<int?> { 1 },
                                listCustomerStatus = new List<int?> { 0 },
                                SortFlag = true,
                            };
                            if (NumberStr_Reg.Match(TopSearchBarText).Success)
                            {
                                _buyParm.Phone = TopSearchBarText;
                                _buyParm.LikeCondition = null;
                            }
                            else
                            {
                                _buyParm.Phone = null;
                                _buyParm.LikeCondition = TopSearchBarText;
                            }
                            switch (SenderDataM.bizRealtyType)
                            {
                                case 1301:
                                    if (SenderDataM.useType == 0)
                                    {
                                        _defaultHouseTypeTitleStr = "住宅";
                                    }
                                    else
                                    {
                                        _defaultHouseTypeTitleStr = "别墅";
                                    }
                                    break;
                                case 1302:
                                    _defaultHouseTypeTitleStr = "商铺";
                                    break;
                                case 1303:
                                    _defaultHouseTypeTitleStr = "写字楼";
                                    break;
                                default:
                                    _defaultHouseTypeTitleStr = "住宅";
                                    break;
                            }

                            // These lookups need the tabs that ShowAndLockedFilterItem added. The
                            // type tab was added with whatever title was held at that moment, so
                            // the newly chosen title is written here, and the status tab is reset
                            // to 流通.
                            FilterList.Where(x => x.Index == 1).FirstOrDefault().Title = _defaultHouseTypeTitleStr;
                            FilterList.Where(x => x.Index == 0).FirstOrDefault().Title = "流通";
                            //如果有网 获取筛选框数据
                            var check_flag = await CheckNetWork();
                            // With no network nothing is fetched and the list stays empty, so a
                            // later call of this method builds and loads it again.
                            if (check_flag)
                            {
                                // The busy indicator wraps the filter fetch and the first page,
                                // and it is marshalled to the main thread. GetFilter runs first so
                                // the status, type, price and area options exist. The first page
                                // passes isFirst true, so neither the refresh spinner nor the
                                // footer shows.
                                Device.BeginInvokeOnMainThread(() =>
                                {
                                    ShowBusyIndicator("加载中");
                                });
                                await GetFilter();
                                await GetBuyClientSource(0, true, true);
                                Device.BeginInvokeOnMainThread(() =>
                                {
                                    HideBusyIndicator();
                                });
                            }
                        }
                    }
                    else
                    {
                        if (RentalList.Count == 0)
                        {
                            // Fresh rental query. In both modes its trade type list is fixed to 0.
                            _rentalParm = new ClientParam
                            {
                                BizRealtyType = SenderDataM.bizRealtyType,
                                UseType = SenderDataM.useType,
                                listTradeType = new List<int?> { 0 },
                                listCustomerStatus = new List<int?> { 0 },
                                SortFlag = true,
                            };

                            if (NumberStr_Reg.Match(TopSearchBarText).Success)
                            {
                                _rentalParm.Phone = TopSearchBarText;
                                _rentalParm.LikeCondition = null;
                            }
                            else
                            {
                                _rentalParm.Phone = null;
                                _rentalParm.LikeCondition = TopSearchBarText;
                            }
                            switch (SenderDataM.bizRealtyType)
                            {
                                case 1301:
                                    if (SenderDataM.useType == 0)
                                    {
                                        _defaultHouseTypeTitleStr = "住宅";
                                    }
                                    else
                                    {
                                        _defaultHouseTypeTitleStr = "别墅";
                                    }
                                    break;
                                case 1302:
                                    _defaultHouseTypeTitleStr = "商铺";
                                    break;
                                case 1303:
                                    _defaultHouseTypeTitleStr = "写字楼";
                                    break;
                                default:
                                    _defaultHouseTypeTitleStr = "住宅";
                                    break;
                            }

                            FilterList.Where(x => x.Index == 1).FirstOrDefault().Title = _defaultHouseTypeTitleStr;
                            FilterList.Where(x => x.Index == 0).FirstOrDefault().Title = "流通";
                            //如果有网 获取筛选框数据
                            var check_flag = await CheckNetWork();
                            if (check_flag)
                            {
                                Device.BeginInvokeOnMainThread(() =>
                                {
                                    ShowBusyIndicator("加载中");
                                });
                                await GetFilter();
                                await GetRentalClientSource(0, true, true);
                                Device.BeginInvokeOnMainThread(() =>
                                {
                                    HideBusyIndicator();
                                });
                            }
                        }
                    }
                }
                else // 客户管理
                {
                    // 客户管理 mode. The tab titles and the load sequence are the same as in the 客源查询
                    // branch above.
                    if (BuyListVisible)
                    {
                        if (BuyList.Count == 0)
                        {
                            // Here the buy query takes TradeTypeNumber as its trade type instead
                            // of a fixed 1.
                            _buyParm = new ClientParam
                            {
                                BizRealtyType = SenderDataM.bizRealtyType,
                                UseType = SenderDataM.useType,
                                listTradeType = new List<int?> { TradeTypeNumber },
                                listCustomerStatus = new List<int?> { 0 },
                                SortFlag = true,
                            };
                            if (NumberStr_Reg.Match(TopSearchBarText).Success)
                            {
                                _buyParm.Phone = TopSearchBarText;
                                _buyParm.LikeCondition = null;
                            }
                            else
                            {
                                _buyParm.Phone = null;
                                _buyParm.LikeCondition = TopSearchBarText;
                            }
                            switch (SenderDataM.bizRealtyType)
                            {
                                case 1301:
                                    if (SenderDataM.useType == 0)
                                    {
                                        _defaultHouseTypeTitleStr = "住宅";
                                    }
                                    else
                                    {
                                        _defaultHouseTypeTitleStr = "别墅";
                                    }
                                    break;
                                case 1302:
                                    _defaultHouseTypeTitleStr = "商铺";
                                    break;
                                case 1303:
                                    _defaultHouseTypeTitleStr = "写字楼";
                                    break;
                                default:
                                    _defaultHouseTypeTitleStr = "住宅";
                                    break;
                            }

                            FilterList.Where(x => x.Index == 1).FirstOrDefault().Title = _defaultHouseTypeTitleStr;
                            FilterList.Where(x => x.Index == 0).FirstOrDefault().Title = "流通";
                            //如果有网 获取筛选框数据
                            var check_flag = await CheckNetWork();
                            if (check_flag)
                            {
                                Device.BeginInvokeOnMainThread(() =>
                                {
                                    ShowBusyIndicator("加载中");
                                });
                                await GetFilter();
                                await GetBuyClientSource(0, true, true);
                                Device.BeginInvokeOnMainThread(() =>
                                {
                                    HideBusyIndicator();
                                });
                            }
                        }
                    }
                    else
                    {
                        if (RentalList.Count == 0)
                        {
                            _rentalParm = new ClientParam
                            {
                                BizRealtyType = SenderDataM.bizRealtyType,
                                UseType = SenderDataM.useType,
                                listTradeType = new List<int?> { 0 },
                                listCustomerStatus = new List<int?> { 0 },
                                SortFlag = true,
                            };
                            if (NumberStr_Reg.Match(TopSearchBarText).Success)
                            {
                                _rentalParm.Phone = TopSearchBarText;
                                _rentalParm.LikeCondition = null;
                            }
                            else
                            {
                                _rentalParm.Phone = null;
                                _rentalParm.LikeCondition = TopSearchBarText;
                            }
                            switch (SenderDataM.bizRealtyType)
                            {
                                case 1301:
                                    if (SenderDataM.useType == 0)
                                    {
                                        _defaultHouseTypeTitleStr = "住宅";
                                    }
                                    else
                                    {
                                        _defaultHouseTypeTitleStr = "别墅";
                                    }
                                    break;
                                case 1302:
                                    _defaultHouseTypeTitleStr = "商铺";
                                    break;
                                case 1303:
                                    _defaultHouseTypeTitleStr = "写字楼";
                                    break;
                                default:
                                    _defaultHouseTypeTitleStr = "住宅";
                                    break;
                            }

                            FilterList.Where(x => x.Index == 1).FirstOrDefault().Title = _defaultHouseTypeTitleStr;
                            FilterList.Where(x => x.Index == 0).FirstOrDefault().Title = "流通";
                            //如果有网 获取筛选框数据
                            var check_flag = await CheckNetWork();
                            if (check_flag)
                            {
                                Device.BeginInvokeOnMainThread(() =>
                                {
                                    ShowBusyIndicator("加载中");
                                });
                                await GetFilter();
                                await GetRentalClientSource(0, true, true);
                                Device.BeginInvokeOnMainThread(() =>
                                {
                                    HideBusyIndicator();
                                });
                            }
                        }
                    }
                }

            }
        }

        /// <summary>
        /// 筛选bar选项变换
        /// </summary>
        private void ChangeFilterOffLockState(string titleStr, int index, string selectedImageName, Color selectedColor, Color selectedBackColor, bool isCanEnabled)
        {
            // Appends one tab to FilterList. Index is the key that FilterSelected switches on and
            // that ChangeOther compares, so each tab needs a distinct Index.
            var filteModel = new PivotItemModel { Title = titleStr, Index = index, SelectedImage = selectedImageName, SelectedColor = selectedColor, SelectedBackColor = selectedBackColor, IsCanEnabled = isCanEnabled };
            FilterList.Add(filteModel);
        }

        /// <summary>
        /// 控制筛选框是不是锁住以及显示
        /// </summary>
        /// <param name="LockLeave">锁定级别</param>
        private void ShowAndLockedFilterItem(int LockLeave)
        {
            // Level 1 leaves the status tab enabled and locks the property-type tab (grey RGB
            // 128,128,128, IsCanEnabled false). Level 2 locks both. In both levels the price tab
            // is titled 租价 when TradeTypeNumber is 0 and 总价 otherwise, and the area tab comes
            // last. Any other level adds nothing.
            switch (LockLeave)
            {
                case 1:
                    ChangeFilterOffLockState("流通", 0, "unselected.png", new Color(), Color.Transparent, true);
                    // _defaultHouseTypeTitleStr may still be unset on the first pass.
                    // SetThisPageInitData writes the real title into this tab afterwards.
                    ChangeFilterOffLockState(_defaultHouseTypeTitleStr, 1, "unselected.png", Color.FromRgb(128, 128, 128), Color.Transparent, false);
                    if (TradeTypeNumber == 0)
                        ChangeFilterOffLockState("租价", 2, "unselected.png", new Color(), Color.Transparent, true);
                    else
                        ChangeFilterOffLockState("总价", 2, "unselected.png", new Color(), Color.Transparent, true);
                    ChangeFilterOffLockState("面积", 3, "unselected.png", new Color(), Color.Transparent, true);
                    break;
                case 2:
                    ChangeFilterOffLockState("流通", 0, "unselected.png", Color.FromRgb(128, 128, 128), Color.Transparent, false);
                    ChangeFilterOffLockState(_defaultHouseTypeTitleStr, 1, "unselected.png", Color.FromRgb(128, 128, 128), Color.Transparent, false);
                    if (TradeTypeNumber == 0)
                        ChangeFilterOffLockState("租价", 2, "uselected.png", new Color(), Color.Transparent, true);
                    else
                        ChangeFilterOffLockState("总价", 2, "uselected.png", new Color(), Color.Transparent, true);
                    ChangeFilterOffLockState("面积", 3, "uselected.png", new Color(), Color.Transparent, true);
                    break;
            }
        }

        /// <summary>
        /// 点击背景关闭筛选菜单
        /// </summary>
        private void BgSelected(object obj)
        {
            // Closes every panel at once, including the sort list, and hides the backdrop.
            BgVisible = false;
            BuildVisible = false;
            PriceFilterVisible = false;
            StatuListVisible = false;
            FilterIsVisible = false;
            SortListVisible = false;
        }

        /// <summary>
        /// 获取筛选框数据
        /// </summary>
        private async Task GetFilter()
        {
            // Both option lists get new collections before the network check, so being offline or
            // getting a null reply leaves them empty rather than holding the previous options.
            StatuList = new ObservableCollection<PivotItemModel>();
            BuildList = new ObservableCollection<PivotItemModel>();

            var check_flag = await CheckNetWork();
            if (check_flag)
            {
                // The list on screen decides which service filter is fetched, so this must run
                // after BuyListVisible is settled.
                if (BuyListVisible)
                {
                    _currentFilter = await _clientSourceService.GetBuyFilter();
                }
                else
                {
                    _currentFilter = await _clientSourceService.GetRentalFilter();
                }
                if (_currentFilter != null)
                {
                    if (_currentFilter.customerStatus != null && _currentFilter.customerStatus.Count > 0)
                    {
                        for (var i = 0; i < _currentFilter.customerStatus.Count; i++)
                        {
                            var item = _currentFilter.customerStatus[i];
                            // The first status starts highlighted in orange on grey; the others
                            // are dark on white.
                            if (i == 0)
                            {
                                StatuList.Add(new PivotItemModel
                                {
                                    Title = item.value,
                                    Id = item.key,
                                    SelectedColor = Color.FromHex("#ffa509"),
                                    SelectedBackColor = Color.FromHex("#eeeeee")
                                });
                            }
                            else
                            {
                                StatuList.Add(new PivotItemModel
                                {
                                    Title = item.value,
                                    Id = item.key,
                                    SelectedColor = Color.FromHex("#333333"),
                                    SelectedBackColor = Color.White
                                });
                            }
                        }
                    }

                    if (_currentFilter.filter != null && _currentFilter.filter.Count > 0)
                    {
                        foreach (var houseType in _currentFilter.filter)
                        {
                            var item = new PivotItemModel
                            {
                                Title = houseType.name,
                                Id = houseType.id,
                                UseType = houseType.useType
                            };
                            // Only the type with id 1301 and useType 0 starts highlighted,
                            // whichever type was sent.
                            item.SelectedColor = houseType.id == 1301 && houseType.useType == 0 ? Color.FromHex("#ffa509") : Color.FromHex("#333333");
                            BuildList.Add(item);
                        }
                    }

                    // Builds the price and area panels for a default type: the second BuildList
                    // entry when the sent useType is 1, otherwise the first. This depends on the
                    // order of the service's filter list, and the useType 1 case needs at least
                    // two entries. A new PivotItemModel is passed, so the BuildList item itself is
                    // not handed on.
                    if (SenderDataM != null && SenderDataM.useType == 1)
                    {
                        SetPriceAndMoreByHouse(new PivotItemModel { Title = BuildList[1].Title, Id = BuildList[1].Id, UseType = BuildList[1].UseType });
                    }
                    else
                    {
                        SetPriceAndMoreByHouse(new PivotItemModel { Title = BuildList[0].Title, Id = BuildList[0].Id, UseType = BuildList[0].UseType });
                    }
                }
            }
        }

        /// <summary>
        /// 获取客源查询列表数据
        /// </summary>
        public async Task GetBuyClientSource(int pageIndex, bool IsClear, bool isFirst)
        {

            // Three modes. IsClear without isFirst is a pull-to-refresh and shows the list
            // spinner. Neither flag is a next-page load and shows the footer text. isFirst shows
            // neither, because SetThisPageInitData already shows the busy indicator.
            IsFooterShow = false;
            if (IsClear && !isFirst)
                BuyListIsRefresh = true;
            else if (!IsClear && !isFirst)
            {
                IsFooterShow = true;
                FooterLabel = "加载中...";
            }


            try
            {
                // With no network nothing is fetched, and control falls through to the common
                // reset at the end, which shows the tip if the list is empty.
                var check_flag = await CheckNetWork(false);
                if (check_flag)
                {
                    //客源查询
                    if (SenderDataM.isMyCustomers == 0)
                    {
                        Regex NumberStr_Reg = new Regex(@"^[0-9]*$");
                        // The first fetch in this mode is built from SenderDataM rather than from
                        // _buyParm and goes to GetMyCustomers. isInit is set first, so every later
                        // fetch takes the _buyParm path below.
                        if (isInit == 0)
                        {
                            isInit = 1;
                            result = new ClientSourceDto();
                            GetSearchInputDto customer_input = new GetSearchInputDto();
                            customer_input.BizRealtyType = SenderDataM.bizRealtyType;

                            // Same digits-only split as in SetThisPageInitData, applied to the
                            // sent likeCondition instead of the search bar text.
                            if (NumberStr_Reg.Match(SenderDataM.likeCondition).Success)
                            {
                                customer_input.Phone = SenderDataM.likeCondition;
                                customer_input.LikeCondition = null;
                            }
                            else
                            {
                                customer_input.Phone = null;
                                customer_input.LikeCondition = SenderDataM.likeCondition;
                            }


                            customer_input.listTradeType = SenderDataM.listTradeType;
                            customer_input.SortFlag = SenderDataM.sortFlag;
                            customer_input.UseType = SenderDataM.useType;
                            result = await _myCustomersService.GetMyCustomers(customer_input, pageIndex);
                            // A reply with items puts the buy list on screen, whichever list was
                            // visible before.
                            if (result.items != null)
                            {
                                RentalListVisible = false;
                                BuyListVisible = true;
                            }

                        }
                        else
                        {
                            // Copies each filter of _buyParm one field at a time into the request.
                            // A new filter added to ClientParam is sent only if it is also copied
                            // here.
                            GetMyCustomerInputDto customer_input = new GetMyCustomerInputDto();
                            customer_input.BizRealtyType = _buyParm.BizRealtyType;
                            customer_input.ColumnName = _buyParm.ColumnName;
                            customer_input.EndRentPrice = _buyParm.EndRentPrice;
                            customer_input.EndSalePrice = _buyParm.EndSalePrice;
                            customer_input.LikeCondition = _buyParm.LikeCondition;
                            customer_input.listCustomerStatus = _buyParm.listCustomerStatus;
                            customer_input.listTradeType = _buyParm.listTradeType;
                            customer_input.MaxAreaNums = _buyParm.MaxAreaNums;
                            customer_input.MaxRoomNums = _buyParm.MaxRoomNums;
                            customer_input.MinAreaNums = _buyParm.MinAreaNums;
                            customer_input.MinRoomNums = _buyParm.MinRoomNums;
                            customer_input.SortFlag = _buyParm.SortFlag;
                            customer_input.StartRentPrice = _buyParm.StartRentPrice;
                            customer_input.StartSalePrice = _buyParm.StartSalePrice;
                            customer_input.UseType = _buyParm.UseType;
                            customer_input.Phone = _buyParm.Phone;
                            result = await _myCustomersService.GetCustomers(customer_input, pageIndex);
                            if (result.items != null)
                            {
                                RentalListVisible = false;
                                BuyListVisible = true;
                            }
                        }
                    }
                    //客户管理
                    else
                    {
                        // In the 客户管理 mode the query object goes to the client source service as
                        // it is.
                        result = new ClientSourceDto();
                        result = await _clientSourceService.GetClientSource(_buyParm, pageIndex);
                    }

                    // Clearing only after the reply keeps the old rows visible while the request
                    // runs. With IsClear false the new page is appended to them.
                    if (IsClear)
                        BuyList.Clear();

                    // An empty reply ends the load here. The tip shows only if no rows remain, so
                    // a next page with no items keeps the existing rows and no tip.
                    if (result == null || result.items == null || result.items.Count == 0)
                    {
                        BuyListIsRefresh = false;
                        IsFooterShow = false;
                        TipVisible = BuyList.Count == 0;
                        return;
                    }

                    // A single item with returnState 6 is not turned into a row. The user is told
                    // to write a follow-up, and AddFollowUpPageModel is pushed with IsForce true,
                    // that customer, the query's first trade type and its property type. A list
                    // cleared by IsClear stays empty.
                    if (result.items.Count == 1 && result.items[0].returnState == 6)
                    {
                        BuyListIsRefresh = false;
                        if (result.items[0] != null)
                        {
                            await CoreMethods.DisplayAlert("", "您已经查看业主信息,但未填写跟进,请填写跟进信息", "确定");
                            var NewHouseInFo = new BuyDetailInfo
                            {
                                CustomerID = result.items[0].customerID,
                                TradeType = _buyParm.listTradeType.FirstOrDefault(),
                                strRealtyType = _buyParm.BizRealtyType.ToString(),
                                IsForce = true
                            };

                            await CoreMethods.PushPageModel<AddFollowUpPageModel>(NewHouseInFo, false, true);
                        }
                    }
                    else
                    {
                        foreach (var item in result.items)
                        {
                            var buyList = new BuyList
                            {
                                CustomerID = item.customerID,
                                ClientName = item.customerName,
                                CustomerCode = item.customerCode,
                                ClientLevel = string.IsNullOrEmpty(item.strCustomerClass) ? "无等级" : item.strCustomerClass
                            };
                            // Detail text depends on the property type of the query. For 1301 with
                            // salePrice 150, reqArea 90 and rooms 2 to 3 it reads "150万,90㎡,2-3居",
                            // or "150万,90㎡,2居" when only one room bound is present. 1302 appends
                            // the shop trade name when there is one, and 1303 shows price and area
                            // only. Other types leave Detail unset. BizRealtyType must have a
                            // value.
                            switch (_buyParm.BizRealtyType.Value)
                            {
                                case 1301:
                                    string roomStr = "";
                                    if (item.RoomNumStart != null && item.RoomNumEnd != null)
                                        roomStr = string.Format(",{0}-{1}居", item.RoomNumStart, item.RoomNumEnd);
                                    else if (item.RoomNumStart != null && item.RoomNumEnd == null)
                                        roomStr = string.Format(",{0}居", item.RoomNumStart);
                                    else if (item.RoomNumStart == null && item.RoomNumEnd != null)
                                        roomStr = string.Format(",{0}居", item.RoomNumEnd);
                                    buyList.Detail = string.Format("{0}万,{1}㎡{2}", item.salePrice, item.reqArea, roomStr);
                                    break;
                                case 1302:
                                    var shopType = string.IsNullOrEmpty(item.shopTradeName) ? "" : item.shopTradeName;
                                    if (string.IsNullOrEmpty(shopType))
                                    {
                                        buyList.Detail = string.Format("{0}万,{1}㎡", item.salePrice, item.reqArea);
                                    }
                                    else
                                    {
                                        buyList.Detail = string.Format("{0}万,{1}㎡,{2}", item.salePrice, item.reqArea, shopType);
                                    }

                                    break;
                                case 1303:
                                    buyList.Detail = string.Format("{0}万,{1}㎡", item.salePrice, item.reqArea);
                                    break;
                            }

                            buyList.Address = item.areaNames;
                            // An empty count and "0" both read 无带看; a count of "3" becomes 带看3次.
                            if (string.IsNullOrEmpty(item.encounterCount))
                            {
                                buyList.BringNumber = "无带看";
                            }
                            else
                            {
                                if (item.encounterCount == "0")
                                    buyList.BringNumber = "无带看";
                                else
                                    buyList.BringNumber = string.Format("带看{0}次", item.encounterCount);
                            }

                            // Each row gets its own command objects. Phone and GoBuyDetail cast
                            // their parameter back to BuyList, so the tapped row must be bound as
                            // the command parameter.
                            buyList.PhoneCommand = new Command(Phone);
                            buyList.DetailCommand = new Command(GoBuyDetail);
                            BuyList.Add(buyList);
                        }
                    }
                }

            }
            catch (Exception e)
            {
                // Any exception during the fetch or the row building stops the loop, stops the
                // spinner and shows the tip. Control then reaches the common reset below, which
                // recomputes the tip from the rows that exist.
                BuyListIsRefresh = false;
                TipVisible = true;
            }

            // Common exit after success, no network or an exception: spinner and footer off, and
            // the tip shown only for an empty list.
            BuyListIsRefresh = false;
            IsFooterShow = false;
            TipVisible = BuyList.Count == 0 ? true : false;


        }

        /// <summary>
        /// 获取客源查询列表数据
        /// </summary>
        public async Task GetRentalClientSource(int pageIndex, bool IsClear, bool isFirst)
        {
            // Unlike the buy loader, this one hides the tip before it starts.
            TipVisible = false;
            IsFooterShow = false;
            if (IsClear && !isFirst)
                RentalListIsRefresh = true;
            else if (!IsClear && !isFirst)
            {
                IsFooterShow = true;
                FooterLabel = "加载中...";

            }

            try
            {
                var check_flag = await CheckNetWork(false);
                if (check_flag)
                {

                    //客源查询
                    if (SenderDataM.isMyCustomers == 0)
                    {
                        Regex NumberStr_Reg = new Regex(@"^[0-9]*$");
                        // Same first-fetch rule as the buy loader: SenderDataM feeds
                        // GetMyCustomers once, then _rentalParm feeds GetCustomers.
                        if (isInit == 0)
                        {
                            isInit = 1;
                            result_Rental = new ClientSourceDto();
                            GetSearchInputDto customer_input = new GetSearchInputDto();
                            customer_input.BizRealtyType = SenderDataM.bizRealtyType;
                            if (NumberStr_Reg.Match(SenderDataM.likeCondition).Success)
                            {
                                customer_input.Phone = SenderDataM.likeCondition;
                                customer_input.LikeCondition = null;
                            }
                            else
                            {
                                customer_input.Phone = null;
                                customer_input.LikeCondition = SenderDataM.likeCondition;
                            }
                            customer_input.listTradeType = SenderDataM.listTradeType;
                            customer_input.SortFlag = SenderDataM.sortFlag;
                            customer_input.UseType = SenderDataM.useType;
                            result_Rental = await _myCustomersService.GetMyCustomers(customer_input, pageIndex);
                            if (result_Rental.items != null)
                            {
                                RentalListVisible = true;
                                BuyListVisible = false;
                            }

                            // PostSearchParmDataM.BizRealtyType is set on every fetch path, so the
                            // row formatting below uses the property type just queried.
                            PostSearchParmDataM.BizRealtyType = customer_input.BizRealtyType;
                        }
                        else
                        {
                            // Field-by-field copy of _rentalParm. A filter missing from this copy
                            // is not sent.
                            GetMyCustomerInputDto customer_input = new GetMyCustomerInputDto();
                            customer_input.BizRealtyType = _rentalParm.BizRealtyType;
                            customer_input.ColumnName = _rentalParm.ColumnName;
                            customer_input.EndRentPrice = _rentalParm.EndRentPrice;
                            customer_input.EndSalePrice = _rentalParm.EndSalePrice;
                            customer_input.LikeCondition = _rentalParm.LikeCondition;
                            customer_input.listCustomerStatus = _rentalParm.listCustomerStatus;
                            customer_input.listTradeType = _rentalParm.listTradeType;
                            customer_input.MaxAreaNums = _rentalParm.MaxAreaNums;
                            customer_input.MaxRoomNums = _rentalParm.MaxRoomNums;
                            customer_input.MinAreaNums = _rentalParm.MinAreaNums;
                            customer_input.MinRoomNums = _rentalParm.MinRoomNums;
                            customer_input.SortFlag = _rentalParm.SortFlag;
                            customer_input.StartRentPrice = _rentalParm.StartRentPrice;
                            customer_input.StartSalePrice = _rentalParm.StartSalePrice;
                            customer_input.UseType = _rentalParm.UseType;
                            customer_input.Phone = _rentalParm.Phone;
                            result_Rental = await _myCustomersService.GetCustomers(customer_input, pageIndex);
                            if (result_Rental.items != null)
                            {
                                RentalListVisible = true;
                                BuyListVisible = false;
                            }

                            PostSearchParmDataM.BizRealtyType = customer_input.BizRealtyType;
                        }



                    }
                    else
                    {

                        // In the 客户管理 mode _rentalParm goes to the client source service as it is.
                        result_Rental = new ClientSourceDto();
                        result_Rental = await _clientSourceService.GetClientSource(_rentalParm, pageIndex);
                        PostSearchParmDataM.BizRealtyType = _rentalParm.BizRealtyType;
                    }

                    if (IsClear)
                        RentalList.Clear();

                    // An empty reply ends the load here; the tip shows only if no rental rows
                    // remain.
                    if (result_Rental == null || result_Rental.items == null || result_Rental.items.Count == 0)
                    {
                        RentalListIsRefresh = false;
                        IsFooterShow = false;
                        TipVisible = RentalList.Count == 0;
                        return;
                    }

                    // Same returnState 6 rule as the buy list. The forced follow-up gets the
                    // rental query's first trade type and its property type.
                    if (result_Rental.items.Count == 1 && result_Rental.items[0].returnState == 6)
                    {
                        RentalListIsRefresh = false;
                        if (result_Rental.items[0] != null)
                        {
                            await CoreMethods.DisplayAlert("", "您已经查看业主信息,但未填写跟进,请填写跟进信息", "确定");
                            var NewHouseInFo = new BuyDetailInfo
                            {
                                CustomerID = result_Rental.items[0].customerID,
                                TradeType = _rentalParm.listTradeType.FirstOrDefault(),
                                strRealtyType = _rentalParm.BizRealtyType.ToString(),
                                IsForce = true
                            };

                            await CoreMethods.PushPageModel<AddFollowUpPageModel>(NewHouseInFo, false, true);
                        }
                    }
                    else
                    {
                        foreach (var item in result_Rental.items)
                        {
                            var rentalList = new BuyList
                            {
                                CustomerID = item.customerID,
                                ClientName = item.customerName,
                                ClientLevel =  string.IsNullOrEmpty(item.strCustomerClass)?"无等级":item.strCustomerClass
                            };
                            rentalList.CustomerCode = item.customerCode;

                            rentalList.Address = item.areaNames;

                            // Rental detail uses the monthly rent. For 1301 with rentPrice 3000,
                            // reqArea 90 and rooms 2 to 3 it reads "3000元/月,90㎡,2-3居". 1302 always
                            // adds a comma and the shop name, and 1303 shows rent and area only.
                            switch (PostSearchParmDataM.BizRealtyType)
                            {
                                case 1301:
                                    string houseRoom = "";
                                    if (item.RoomNumStart != null && item.RoomNumEnd != null)
                                        houseRoom = string.Format(",{0}-{1}居", item.RoomNumStart, item.RoomNumEnd);
                                    else if (item.RoomNumStart != null && item.RoomNumEnd == null)
                                        houseRoom = string.Format(",{0}居", item.RoomNumStart);
                                    else if (item.RoomNumStart == null && item.RoomNumEnd != null)
                                        houseRoom = string.Format(",{0}居", item.RoomNumEnd);
                                    rentalList.Detail = string.Format("{0}元/月,{1}㎡{2}", item.rentPrice, item.reqArea, houseRoom);
                                    break;
                                case 1302:
                                    var shopType = string.IsNullOrEmpty(item.shopTradeName) ? "" : item.shopTradeName;
                                    rentalList.Detail = string.Format("{0}元/月,{1}㎡,{2}", item.rentPrice, item.reqArea, shopType);
                                    break;
                                case 1303:
                                    rentalList.Detail = string.Format("{0}元/月,{1}㎡", item.rentPrice, item.reqArea);
                                    break;
                            }

                            if (string.IsNullOrEmpty(item.encounterCount))
                            {
                                rentalList.BringNumber = "无带看";
                            }
                            else
                            {
                                if (item.encounterCount == "0")
                                    rentalList.BringNumber = "无带看";
                                else
                                    rentalList.BringNumber = string.Format("带看{0}次", item.encounterCount);
                            }
                            // The row is passed back as the command parameter, as in the buy list.
                            // Details open through GoRental_DetailFunc.
                            rentalList.PhoneCommand = new Command(Phone);
                            rentalList.DetailCommand = new Command(GoRental_DetailFunc);
                            RentalList.Add(rentalList);
                        }
                    }

                }
            }
            catch (Exception e)
            {
                // This catch returns at once, so the reset below is skipped and the tip stays
                // shown whatever rows exist.
                RentalListIsRefresh = false;
                TipVisible = true;
                return;
            }

            // Normal exit: spinner and footer off, and the tip shown only for an empty rental
            // list.
            RentalListIsRefresh = false;
            IsFooterShow = false;


            TipVisible = RentalList.Count == 0 ? true : false;

        }

        /// <summary>
        /// 求购详情按钮点击
        /// </summary>
        private void GoBuyDetail(object obj)
        {
            // Builds the detail input from the tapped row and the current buy query. TradeType
            // comes from the static _tradeType, and the query's BizRealtyType must have a value
            // because .Value is read.
            var tappedItem = obj as BuyList;
            var inputVO = new DetailInput
            {
                CustomerId = tappedItem.CustomerID,
                RealtyType = _buyParm.BizRealtyType.Value,
                TradeType = _tradeType,
                UseType = _buyParm.UseType,
            };

            CoreMethods.PushPageModel<BuyDetailPageModel>(inputVO, false, Animate);
        }

        /// <summary>
        /// 求租详情按钮点击
        /// </summary>
        private void GoRental_DetailFunc(object obj)
        {
            // Same input as the buy detail, built from the rental query, and it opens the rental
            // detail page instead.
            var tappedItem = obj as BuyList;
            var inputVO = new DetailInput
            {
                CustomerId = tappedItem.CustomerID,
                RealtyType = _rentalParm.BizRealtyType.Value,
                TradeType = _tradeType,
                UseType = _rentalParm.UseType,
            };
            CoreMethods.PushPageModel<RentalDetailPageModel>(inputVO, false, Animate);
        }

        /// <summary>
        /// 电话点击
        /// </summary>
        private async void Phone(object obj)
        {
            // Asks for the contact number of the row's customer, using the property type of
            // whichever list is on screen. The using block closes the loading indicator before the
            // reply is handled.
            var item = obj as BuyList;
            ReturnResult result = new ReturnResult();
            using (ExtMethods.ShowLoading("加载中"))
            {
                //求购
                if (BuyListVisible)
                {
                    result = await _clientSourceService.GetHouseContanctNum(_buyParm.BizRealtyType.Value, null, item.CustomerID, item.CustomerCode);
                }
                else
                {
                    result = await _clientSourceService.GetHouseContanctNum(_rentalParm.BizRealtyType.Value, null, item.CustomerID, item.CustomerCode);
                }
            }
            if (result != null)
            {
                // The number is dialled only when returnState is 0, IsOK is set, ErrorMessage is
                // empty and returnData exists. returnState 0 with a failed check shows errorMsg as
                // a toast, and any other returnState shows 暂无数据. A null reply does nothing.
                if (result.returnState == 0)
                {
                    if (result.IsOK && string.IsNullOrEmpty(result.ErrorMessage))
                    {
                        if (result.returnData != null)
                            CallingFunc("", result.returnData.ToString());
                    }
                    else
                        ShowToactIndicator(result.errorMsg);
                }
                else
                    ShowToactIndicator("暂无数据");
            }
        }

        /// <summary>
        /// 设置物业类型的点选状态
        /// </summary>
        private void SetDefault(string title, string statu)
        {
            // Highlights the BuildList entry whose title equals title and the StatuList entry
            // whose title equals statu. Every other entry goes back to dark on white. Titles are
            // compared exactly.
            foreach (var item in BuildList)
            {
                if (item.Title == title)
                {
                    item.SelectedColor = Color.FromHex("#ffa509");
                    item.SelectedBackColor = Color.FromHex("#eeeeee");
                }
                else
                {
                    item.SelectedColor = Color.FromHex("#333333");
                    item.SelectedBackColor = Color.White;
                }
            }

            foreach (var item in StatuList)
            {
                if (item.Title == statu)
                {
                    item.SelectedColor = Color.FromHex("#ffa509");
                    item.SelectedBackColor = Color.FromHex("#eeeeee");
                }
                else
                {
                    item.SelectedColor = Color.FromHex("#333333");
                    item.SelectedBackColor = Color.White;
                }
            }

        }

        /// <summary>
        /// 筛选bar点选
        /// </summary>
        public void FilterSelected(PivotItemModel item)
        {
            // Each tab toggles its own panel, closes the other three, and sets FilterIsVisible and
            // the backdrop from whether its panel ended up open. BgVisible is set true first and
            // is only overwritten inside a case, so an Index outside 0 to 3 shows just the
            // backdrop.
            BgVisible = true;
            SortListVisible = false;
            switch (item.Index)
            {
                case 0:
                    if (StatuListVisible)
                    {
                        StatuListVisible = false;
                        // Change recolours only the tapped tab. When a panel opens, ChangeOther
                        // resets the other tabs, so at most one tab is highlighted.
                        Change(item, Color.FromHex("#333333"), "unselected.png");
                    }
                    else
                    {
                        StatuListVisible = true;
                        Change(item, Color.FromHex("#ffa509"), "selected.png");
                        ChangeOther(item);
                    }

                    BuildVisible = false;
                    MoreVisible = false;
                    PriceFilterVisible = false;
                    FilterIsVisible = StatuListVisible ? true : false;
                    BgVisible = FilterIsVisible;
                    // 45 units per status row; five statuses give 225.
                    FilterHeight = StatuList.Count * 45;
                    break;
                case 1:
                    // The height is set before the toggle, so it is recomputed on closing as well
                    // as on opening.
                    FilterHeight = BuildList.Count * 45;
                    if (BuildVisible)
                    {
                        BuildVisible = false;
                        Change(item, Color.FromHex("#333333"), "unselected.png");
                    }
                    else
                    {
                        BuildVisible = true;
                        Change(item, Color.FromHex("#ffa509"), "selected.png");
                        ChangeOther(item);
                    }

                    StatuListVisible = false;
                    MoreVisible = false;
                    FilterIsVisible = BuildVisible ? true : false;
                    PriceFilterVisible = false;
                    BgVisible = FilterIsVisible;

                    break;
                case 2:
                    // Preset rows plus 55 for the rest of the price panel. With 不限 and five
                    // ranges, 6 * 45 + 55 = 325, and PriceHeight gets 270.
                    FilterHeight = PriceFilterList.Count * 45 + 55;
                    PriceHeight = PriceFilterList.Count * 45;
                    if (PriceFilterVisible)
                    {
                        PriceFilterVisible = false;
                        Change(item, Color.FromHex("#333333"), "unselected.png");
                    }
                    else
                    {
                        PriceFilterVisible = true;
                        Change(item, Color.FromHex("#ffa509"), "selected.png");
                        ChangeOther(item);
                        // Opening the price panel also hides the empty-result tip.
                        TipVisible = false;
                    }

                    StatuListVisible = false;
                    BuildVisible = false;
                    MoreVisible = false;
                    FilterIsVisible = PriceFilterVisible ? true : false;
                    BgVisible = FilterIsVisible;
                    break;
                case 3:
                    BuildVisible = false;
                    StatuListVisible = false;
                    PriceFilterVisible = false;
                    if (MoreVisible)
                    {
                        MoreVisible = false;
                        Change(item, Color.FromHex("#333333"), "unselected.png");
                    }
                    else
                    {
                        MoreVisible = true;
                        Change(item, Color.FromHex("#ffa509"), "selected.png");
                        ChangeOther(item);

                    }

                    FilterIsVisible = MoreVisible ? true : false;
                    // 45 units per area row; 不限 plus six ranges gives 315.
                    FilterHeight = AreaList.Count * 45;
                    BgVisible = FilterIsVisible;
                    break;
            }
        }

        /// <summary>
        /// 当键盘弹出
        /// </summary>
        public void KeyBordInputting()
        {
            // The base height uses 46 per price row plus 55, so six rows give 331. On iOS, a fixed
            // height replaces it for the three device type strings checked below. Any other device
            // type, and any other platform, keeps the computed value.
            FilterHeight = PriceFilterList.Count * 46 + 55;
            if (Device.RuntimePlatform == "iOS")
            {
                // The device service is resolved from FreshIOC on each call rather than held in a
                // field.
                var device_service = FreshIOC.Container.Resolve<IDeviceTypServer>();
                var device_type = device_service.GetDeviceTypeStrFunc();
                if (device_type == "IPHONE_SIZE_4.0")
                {
                    FilterHeight = 190;
                }
                else if (device_type == "IPHONE_SIZE_4.7")
                {
                    FilterHeight = 300;
                }
                else if (device_type == "IPHONE_SIZE_5.5")
                {
                    FilterHeight = 340;
                }
            }

        }

        /// <summary>
        /// 隐藏键盘事件
        /// </summary>
        public void KeyBoardHidden()
        {
            // Restores the height with the same formula as the base case of KeyBordInputting, for
            // example 331 for six rows.
            FilterHeight = PriceFilterList.Count * 46 + 55;
        }

        /// <summary>
        /// 状态栏筛选
        /// </summary>
        public async void StatuSeleted(PivotItemModel item)
        {
            // The first FilterList entry is the status tab, Index 0, added first by
            // ShowAndLockedFilterItem. Its title changes from 流通 to the tapped status.
            FilterList.FirstOrDefault().Title = item.Title;
            BgVisible = false;
            StatuListVisible = false;
            FilterIsVisible = false;
            if (BuyListVisible)
            {
                // The status list is emptied and given the one tapped Id, so one status filters at
                // a time. The list is edited in place, and HouseFilter later carries this same
                // list into its new query.
                _buyParm.listCustomerStatus.Clear();
                _buyParm.listCustomerStatus.Add(item.Id);
                await GetBuyClientSource(0, true, false);
            }
            else
            {
                // The rental rows are cleared before the request here; the buy side relies on the
                // loader clearing them after the reply.
                RentalList.Clear();
                _rentalParm.listCustomerStatus.Clear();
                _rentalParm.listCustomerStatus.Add(item.Id);
                await GetRentalClientSource(0, true, false);
            }

            // Highlighting runs after the reload finishes and matches by title.
            foreach (var picM in StatuList)
            {
                if (picM.Title == item.Title)
                {
                    picM.SelectedColor = Color.FromHex("#ffa509");
                    picM.SelectedBackColor = Color.FromHex("#eeeeee");
                }
                else
                {
                    picM.SelectedColor = Color.FromHex("#333333");
                    picM.SelectedBackColor = Color.White;
                }
            }
        }

        /// <summary>
        /// 类型筛选
        /// </summary>
        public async Task HouseSeleted(PivotItemModel item)
        {
            // Awaitable entry point that forwards to HouseFilter.
            await HouseFilter(item);
        }

        /// <summary>
        /// 房源类型筛选
        /// </summary>
        private async Task HouseFilter(PivotItemModel item)
        {
            BgVisible = false;
            BuildVisible = false;
            FilterIsVisible = false;

            // Skip(1).Take(1) picks the second tab, the property-type tab, and writes the chosen
            // type's title into it.
            FilterList.Skip(1).Take(1).FirstOrDefault().Title = item.Title;
            if (BuyListVisible)
            {
                // When the property type changes, the buy parameters are rebuilt from scratch.
                // The selected status list and the search text or phone carry over. Price, area
                // and sort reset to defaults (SortFlag true, trade type 1).
                var customerStatuses = _buyParm.listCustomerStatus;

                _buyParm = new ClientParam
                {
                    SortFlag = true,
                    listTradeType = new List<int?> { 1 },
                    listCustomerStatus = customerStatuses,
                    LikeCondition = _buyParm.LikeCondition,
                    Phone = _buyParm.Phone
                };

                // UseType is kept only for 1301, where the filter data has entries with different
                // useType values. For any other type it is sent as null.
                _buyParm.BizRealtyType = item.Id;
                _buyParm.UseType = null;
                if (item.Id == 1301)
                {
                    _buyParm.UseType = item.UseType;
                }

                await GetBuyClientSource(0, true, false);
            }
            else
            {
                // Same rebuild for the rental side: status list, text and phone carry over, and
                // the trade type is fixed to 0.
                var customerStatuses = _rentalParm.listCustomerStatus;

                _rentalParm = new ClientParam
                {
                    SortFlag = true,
                    listTradeType = new List<int?> { 0 },
                    listCustomerStatus = customerStatuses,
                    LikeCondition = _rentalParm.LikeCondition,
                    Phone = _rentalParm.Phone
                };

                _rentalParm.BizRealtyType = item.Id;
                _rentalParm.UseType = null;
                if (item.Id == 1301)
                {
                    _rentalParm.UseType = item.UseType;
                }

                await GetRentalClientSource(0, true, false);

            }

            // Runs after the reload, so the price and area panels are rebuilt for the new type.
            // Price and area were reset in the query, which matches the rebuilt price list with 不限
            // highlighted.
            SetPriceAndMoreByHouse(item);

            foreach (var picM in BuildList)
            {
                if (picM.Title == item.Title)
                {
                    picM.SelectedColor = Color.FromHex("#ffa509");
                    picM.SelectedBackColor = Color.FromHex("#eeeeee");
                }
                else
                {
                    picM.SelectedColor = Color.FromHex("#333333");
                    picM.SelectedBackColor = Color.White;
                }
            }
        }

        /// <summary>
        /// 根据所选择的物业类型展示
        /// </summary>
        private void SetPriceAndMoreByHouse(PivotItemModel item)
        {
            // The price list always starts with 不限 (Id -1), highlighted. The presets of the chosen
            // type follow it.
            PriceFilterList.Clear();
            PriceFilterList.Add(new PivotItemModel
            {
                Title = "不限",
                Id = -1,
                SelectedColor = Color.FromHex("#ffa509"),
                SelectedBackColor = Color.FromHex("#eeeeee")
            });
            var allPrice = new List<PriceItem>();

            // For 1301 the entry must match both id and UseType (0, or any other value treated as
            // 1). Other types match on id alone. A matching entry must exist, because its price
            // list is read directly.
            if (item.Id == 1301)
            {
                if (item.UseType == 0)
                {
                    allPrice = _currentFilter.filter.Where(x => x.id == item.Id && x.useType == 0).FirstOrDefault().price;
                }
                else
                {
                    allPrice = _currentFilter.filter.Where(x => x.id == item.Id && x.useType == 1).FirstOrDefault().price;
                }
            }
            else
            {
                allPrice = _currentFilter.filter.Where(x => x.id == item.Id).FirstOrDefault().price;
            }

            // Buy prices are titled in 万 and rent prices in 元. low 0 with high 200 gives "200万以下".
            // high 999999999 marks an open top, so low 500 gives "500万以上". low 100 with high 200
            // gives "100-200万". Both bounds need values because .Value is read.
            foreach (var price in allPrice)
            {
                if (BuyListVisible)
                {
                    if (price.low == 0)
                    {
                        PriceFilterList.Add(new PivotItemModel { Title = string.Format("{0}万以下", price.high), Id = price.id, LowPrice = price.low.Value, HighPrice = price.high.Value });
                    }
                    else if (price.high == 999999999)
                    {
                        PriceFilterList.Add(new PivotItemModel { Title = string.Format("{0}万以上", price.low), Id = price.id, LowPrice = price.low.Value, HighPrice = price.high.Value });
                    }
                    else
                    {
                        PriceFilterList.Add(new PivotItemModel { Title = string.Format("{0}-{1}万", price.low, price.high), Id = price.id, LowPrice = price.low.Value, HighPrice = price.high.Value });
                    }
                }
                else
                {
                    if (price.low == 0)
                    {
                        PriceFilterList.Add(new PivotItemModel { Title = string.Format("{0}元以下", price.high), Id = price.id, LowPrice = price.low.Value, HighPrice = price.high.Value });
                    }
                    else if (price.high == 999999999)
                    {
                        PriceFilterList.Add(new PivotItemModel { Title = string.Format("{0}元以上", price.low), Id = price.id, LowPrice = price.low.Value, HighPrice = price.high.Value });
                    }
                    else
                    {
                        PriceFilterList.Add(new PivotItemModel { Title = string.Format("{0}-{1}元", price.low, price.high), Id = price.id, LowPrice = price.low.Value, HighPrice = price.high.Value });
                    }
                }

            }
            // The area options are rebuilt last, for the same type.
            SetMoreData(item);
        }

        /// <summary>
        /// 筛选bar面积点选
        /// </summary>
        public async void DoHouerAreaFilterSelectedFunc(object obj)
        {
            // Closes the panel, then highlights the tapped option by Index; 不限 has Index -1.
            MoreVisible = false;
            FilterIsVisible = false;
            BgVisible = false;
            var senderItem = obj as PivotItemModel;
            foreach (var item in AreaList)
            {
                if (item.Index == senderItem.Index)
                {
                    item.SelectedColor = Color.FromHex("#ffa509");
                    item.SelectedBackColor = Color.FromHex("#eeeeee");
                }
                else
                {
                    item.SelectedColor = Color.FromHex("#333333");
                    item.SelectedBackColor = Color.White;
                }
            }

            if (BuyListVisible)
            {
                // Bounds are chosen by exact title text. 不限 clears both, 50㎡以下 sends only a
                // maximum, 300㎡以上 only a minimum, and any other title both; for example low 50,
                // high 100 gives Min 50, Max 100. The (int) cast drops any fraction. The titles
                // come from the service's constructionArea values, so the two open-ended cases
                // apply only to exactly these texts.
                if (senderItem.Title == "不限")
                {
                    _buyParm.MinAreaNums = null;
                    _buyParm.MaxAreaNums = null;
                }
                else if (senderItem.Title == "50㎡以下")
                {
                    _buyParm.MinAreaNums = null;
                    _buyParm.MaxAreaNums = (int)senderItem.HighHouseArea.Value;
                }
                else if (senderItem.Title == "300㎡以上")
                {
                    _buyParm.MinAreaNums = (int)senderItem.LowHouseArea.Value;
                    _buyParm.MaxAreaNums = null;
                }
                else
                {
                    _buyParm.MinAreaNums = (int)senderItem.LowHouseArea.Value;
                    _buyParm.MaxAreaNums = (int)senderItem.HighHouseArea.Value;
                }

                await GetBuyClientSource(0, true, false);
            }
            else
            {
                if (senderItem.Title == "不限")
                {
                    _rentalParm.MinAreaNums = null;
                    _rentalParm.MaxAreaNums = null;
                }
                else if (senderItem.Title == "50㎡以下")
                {
                    _rentalParm.MinAreaNums = null;
                    _rentalParm.MaxAreaNums = (int)senderItem.HighHouseArea.Value;
                }
                else if (senderItem.Title == "300㎡以上")
                {
                    _rentalParm.MinAreaNums = (int)senderItem.LowHouseArea.Value;
                    _rentalParm.MaxAreaNums = null;
                }
                else
                {
                    _rentalParm.MinAreaNums = (int)senderItem.LowHouseArea.Value;
                    _rentalParm.MaxAreaNums = (int)senderItem.HighHouseArea.Value;
                }

                await GetRentalClientSource(0, true, false);

            }
        }

        /// <summary>
        /// 设置面积筛选数据
        /// </summary>
        private void SetMoreData(PivotItemModel item)
        {
            // Rebuilds the area list from the constructionArea list of the matching filter entry;
            // for 1301 the entry must also match UseType. 不限 comes first with Index -1, then each
            // range with its position as Index.
            AreaList.Clear();
            var priceFilter = new FilterItem();

            if (item.Id == 1301)
            {
                priceFilter = _currentFilter.filter.Where(x => x.id == item.Id && x.useType == item.UseType).FirstOrDefault();
            }
            else
            {
                priceFilter = _currentFilter.filter.Where(x => x.id == item.Id).FirstOrDefault();
            }

            // An empty or null constructionArea leaves AreaList empty, without even 不限. The
            // matching entry itself must exist, because its constructionArea is read here.
            if (priceFilter.constructionArea != null && priceFilter.constructionArea.Count > 0)
            {
                AreaList.Add(new PivotItemModel { Title = "不限", Index = -1, Id = -1 });
                for (var i = 0; i < priceFilter.constructionArea.Count; i++)
                {
                    var area = priceFilter.constructionArea[i];
                    AreaList.Add(new PivotItemModel { Title = area.value, Index = i, LowHouseArea = area.low, HighHouseArea = area.high });
                }
            }
        }

        /// <summary>
        /// 价格筛选点选
        /// </summary>
        public async void PriceFilter(PivotItemModel priceItem)
        {
            // Highlights by Id before the reload and again by Title after it.
            BgVisible = false;
            PriceFilterVisible = false;
            FilterIsVisible = false;
            foreach (var item in PriceFilterList)
            {
                if (item.Id == priceItem.Id)
                {
                    item.SelectedColor = Color.FromHex("#ffa509");
                    item.SelectedBackColor = Color.FromHex("#eeeeee");
                }
                else
                {
                    item.SelectedColor = Color.FromHex("#333333");
                    item.SelectedBackColor = Color.White;
                }
            }

            if (BuyListVisible)
            {
                // The preset's bounds are copied first, then 不限 (Id -1) overrides them with null,
                // which sends no price filter. The buy side sets sale prices; the other price pair
                // is left as it was.
                _buyParm.StartSalePrice = priceItem.LowPrice;
                _buyParm.EndSalePrice = priceItem.HighPrice;
                if (priceItem.Id == -1)
                {
                    _buyParm.StartSalePrice = null;
                    _buyParm.EndSalePrice = null;
                }
                await GetBuyClientSource(0, true, false);
            }
            else
            {
                // The rental side sets rent prices in the same way; its sale prices are not
                // touched.
                _rentalParm.StartRentPrice = priceItem.LowPrice;
                _rentalParm.EndRentPrice = priceItem.HighPrice;
                if (priceItem.Id == -1)
                {
                    _rentalParm.StartRentPrice = null;
                    _rentalParm.EndRentPrice = null;
                }
                await GetRentalClientSource(0, true, false);
            }

            foreach (var item in PriceFilterList)
            {
                if (item.Title == priceItem.Title)
                {
                    item.SelectedColor = Color.FromHex("#ffa509");
                    item.SelectedBackColor = Color.FromHex("#eeeeee");
                }
                else
                {
                    item.SelectedColor = Color.FromHex("#333333");
                    item.SelectedBackColor = Color.White;
                }
            }
        }

        /// <summary>
        /// 自定义价格
        /// </summary>
        public async void CustomePriceFilter()
        {
            // All presets are unhighlighted first, because a custom range replaces any preset
            // choice.
            BgVisible = false;
            foreach (var item in PriceFilterList)
            {
                item.SelectedColor = Color.FromHex("#333333");
                item.SelectedBackColor = Color.White;
            }

            // Four cases. Both empty asks for a price. Only low gives low up to the open top
            // 999999999, the same top the preset list reads as 以上. Only high gives 0 up to high.
            // Both give the typed range.
            if (string.IsNullOrEmpty(LowPrice) && string.IsNullOrEmpty(HighPrice))
            {
                await CoreMethods.DisplayAlert("", "请填写价格", "确认");
                return;
            }
            if (!string.IsNullOrEmpty(LowPrice) && string.IsNullOrEmpty(HighPrice))
            {
                // Only digits pass, so "1.5" or "-1" is rejected with 请输入正确的数字. For example,
                // LowPrice "100" alone becomes 100 to 999999999.
                Regex NumberStr_Reg = new Regex(@"^[0-9]*$");
                var match_response_low = NumberStr_Reg.Match(LowPrice);
                if (match_response_low.Success)
                {
                    PriceFilterVisible = false;
                    FilterIsVisible = false;
                    if (BuyListVisible)
                    {
                        _buyParm.StartSalePrice = int.Parse(LowPrice);
                        _buyParm.EndSalePrice = 999999999;
                        await GetBuyClientSource(0, true, false);
                    }
                    else
                    {
                        _rentalParm.StartRentPrice = int.Parse(LowPrice);
                        _rentalParm.EndRentPrice = 999999999;
                        await GetRentalClientSource(0, true, false);
                    }
                }
                else
                {
                    await CoreMethods.DisplayAlert("", "请输入正确的数字", "确认");
                    return;
                }
            }
            else if (string.IsNullOrEmpty(LowPrice) && !string.IsNullOrEmpty(HighPrice))
            {
                Regex NumberStr_Reg = new Regex(@"^[0-9]*$");
                // HighPrice "300" alone becomes 0 to 300; non-digit text gets the same alert as
                // the low box.
                var match_response_high = NumberStr_Reg.Match(HighPrice);
                if (match_response_high.Success)
                {
                    PriceFilterVisible = false;
                    FilterIsVisible = false;
                    if (BuyListVisible)
                    {
                        _buyParm.StartSalePrice = 0;
                        _buyParm.EndSalePrice = int.Parse(HighPrice);
                        await GetBuyClientSource(0, true, false);
                    }
                    else
                    {
                        _rentalParm.StartRentPrice = 0;
                        _rentalParm.EndRentPrice = int.Parse(HighPrice);
                        await GetRentalClientSource(0, true, false);
                    }
                }
                else
                {
                    await CoreMethods.DisplayAlert("", "请输入正确的数字", "确认");
                    return;
                }

            }
            else
            {
                Regex NumberStr_Reg = new Regex(@"^[0-9]*$");
                var match_response_low = NumberStr_Reg.Match(LowPrice);
                var match_response_high = NumberStr_Reg.Match(HighPrice);
                if (match_response_low.Success && match_response_high.Success)
                {
                    PriceFilterVisible = false;
                    FilterIsVisible = false;
                    // For example, low 500 with high 200 shows an alert and clears both boxes
                    // without reloading. The panel was already closed above.
                    if (int.Parse(LowPrice) > int.Parse(HighPrice))
                    {
                        await CoreMethods.DisplayAlert("", "自定义价格最小值不能大于最大值", "确认");
                        LowPrice = "";
                        HighPrice = "";
                        return;
                    }
                    if (BuyListVisible)
                    {
                        _buyParm.StartSalePrice = int.Parse(LowPrice);
                        _buyParm.EndSalePrice = int.Parse(HighPrice);
                        await GetBuyClientSource(0, true, false);
                    }
                    else
                    {
                        _rentalParm.StartRentPrice = int.Parse(LowPrice);
                        _rentalParm.EndRentPrice = int.Parse(HighPrice);
                        await GetRentalClientSource(0, true, false);
                    }

                }
                else
                {
                    await CoreMethods.DisplayAlert("", "请输入正确的数字", "确认");
                    return;
                }
            }
            // Reached only after a successful custom filter; each early return above leaves
            // FilterHeight as it was.
            KeyBoardHidden();
        }

        /// <summary>
        /// 改变其他未点击物业的状态
        /// </summary>
        private void ChangeOther(PivotItemModel item)
        {
            // Resets every tab except the tapped one. The property-type tab (Index 1) goes back to
            // grey RGB 128,128,128 because it is the locked tab; the others go back to #333333.
            foreach (var itemfilter in FilterList)
            {
                if (itemfilter.Index != item.Index)
                {
                    if (itemfilter.Index == 1)
                        Change(itemfilter, Color.FromRgb(128, 128, 128), "unselected.png");
                    else
                        Change(itemfilter, Color.FromHex("#333333"), "unselected.png");
                }

            }
        }

        /// <summary>
        /// 将点选样式变为未点击
        /// </summary>
        private static void Change(PivotItemModel item, Color color, string image)
        {
            // Sets only the text colour and the arrow image; the background colour is not changed.
            item.SelectedColor = color;
            item.SelectedImage = image;
        }

        /// <summary>
        /// 排序功能
        /// </summary>
        public async void Sort(MoreFilter item)
        {
            // Marks the tapped entry and clears the others by title, so two entries with the same
            // title would both stay marked.
            item.IsSelected = true;
            foreach (var sortItem in SortList.Where(x => x.Title != item.Title))
            {
                sortItem.IsSelected = false;
            }
            // Sends the entry's Key as ColumnName and its SortFlag in the query of the visible
            // list, then reloads page 0. The default entry sends an empty ColumnName with SortFlag
            // true.
            if (BuyListVisible)
            {
                _buyParm.ColumnName = item.Key;
                _buyParm.SortFlag = item.SortFlag;
                await GetBuyClientSource(0, true, false);
            }
            else
            {
                _rentalParm.ColumnName = item.Key;
                _rentalParm.SortFlag = item.SortFlag;
                await GetRentalClientSource(0, true, false);
            }
        }


        #endregion
    }


}
