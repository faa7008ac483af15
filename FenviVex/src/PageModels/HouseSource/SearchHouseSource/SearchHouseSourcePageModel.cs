/*
 * Runs a house-listing search page. It holds a keyword, a trade type and a range label, asks a
 * service for matching communities, and keeps a local search history in one of two stores chosen
 * by the init model's isMyHource value. Init must run first, because the _model it sets is read by
 * the label, search and history methods. A search either shows the returned community list or,
 * when none come back, opens the result page and records the keyword. History reads keep only
 * entries of the current trade type, newest ten first, and a scanner path parses scanned text to
 * open a detail page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using FreshMvvm;
using FenviVex.Models.HouseSourceModel.SearchHouse;
using FenviVex.Common;
using FenviVex.Services;
using System.Collections.ObjectModel;
using FenviVex.Pages.HouseSource.SearchHouseSource;
using FenviVex.Models.HouseSourceModel;

namespace FenviVex.PageModels.HouseSource.SearchHouseSource
{
    /// <summary>
    /// Page model whose bound flags choose between two views: the history list and the community
    /// result list. Every setter below raises PropertyChanged only when the value really changes,
    /// so assigning an equal value causes no view update.
    /// </summary>
    public class SearchHouseSourcePageModel: BasePageModel
    {
        /// <summary>
        /// Backing flag for the history list's visibility. It is turned on and off together with
        /// the community list flag, so normally only one of the two views shows.
        /// </summary>
        private bool _isShowHistoryLisV_Visible;
        public bool IsShowHistoryLisV_IsVisible
        {
            get { return _isShowHistoryLisV_Visible; }
            set
            {
                if (_isShowHistoryLisV_Visible == value)
                    return;
                _isShowHistoryLisV_Visible = value;
                RaisePropertyChanged("IsShowHistoryLisV_IsVisible");
            }
        }

        private bool _isCommunityList_Visible;
        public bool IsCommunityListV_IsVisible
        {
            get { return _isCommunityList_Visible; }
            set
            {
                if (_isCommunityList_Visible == value)
                    return;
                _isCommunityList_Visible = value;
                RaisePropertyChanged("IsCommunityListV_IsVisible");
            }
        }

        /// <summary>
        /// Holds the latest service response. It is reset to a new empty instance before each query
        /// and then replaced by the returned value, which may be null.
        /// </summary>
        private CommunityListCellDataModel _communityListDataModel;

        public CommunityListCellDataModel CommunityListDataModel
        {
            get { return _communityListDataModel; }
            set
            {
                if (Equals(_communityListDataModel, value))
                    return;
                _communityListDataModel = value;
                RaisePropertyChanged("CommunityListDataModel");
            }
        }

        /// <summary>
        /// Rows bound to the community list. Each search replaces this reference with the service's
        /// ReturnData list rather than filling the existing one.
        /// </summary>
        private List<CommunityOutputDto> _communityListVDataSource;

        public List<CommunityOutputDto> CommunityListVDataSource
        {
            get { return _communityListVDataSource; }
            set
            {
                if (Equals(_communityListVDataSource, value))
                    return;

                _communityListVDataSource = value;
                RaisePropertyChanged("CommunityListVDataSource");
            }
        }

        /// <summary>
        /// Holds the service result list, which the community list source is then pointed at.
        /// </summary>
        private List<CommunityOutputDto> _resultCommunotyDataList;
        private List<CommunityOutputDto> ResultCommunotyDataList
        {
            get { return _resultCommunotyDataList; }
            set
            {
                if (Equals(_resultCommunotyDataList, value))
                    return;

                _resultCommunotyDataList = value;
                RaisePropertyChanged("ResultCommunotyDataList");
            }
        }

        /// <summary>
        /// Community list height, set to 45 per row, so 4 rows give 180.
        /// </summary>
        private double _communityListV_Height;
        public double CommunityListV_Height
        {
            get { return _communityListV_Height; }
            set
            {
                if (_communityListV_Height == value)
                    return;

                _communityListV_Height = value;
                RaisePropertyChanged("CommunityListV_Height");
            }
        }

        /// <summary>
        /// History list height: 45 per row plus 44 plus 10. For example, 3 rows give 3*45+44+10 =
        /// 189.
        /// </summary>
        private double _listVHeight;
        public double ListVHeight
        {
            get { return _listVHeight; }
            set
            {
                if (_listVHeight == value)
                    return;

                _listVHeight = value;
                RaisePropertyChanged("ListVHeight");
            }
        }

        /// <summary>
        /// Entries actually shown in the history list: a filtered copy of HistoryLisDatas limited
        /// to the current trade type and at most ten items.
        /// </summary>
        private ObservableCollection<Search_HouseSourceItemsModel> _showHistoryLisDatas;

        public ObservableCollection<Search_HouseSourceItemsModel> ShowHistoryLisDatas
        {
            get { return _showHistoryLisDatas; }
            set
            {
                if (Equals(_showHistoryLisDatas, value))
                    return;
                _showHistoryLisDatas = value;
                RaisePropertyChanged("ShowHistoryLisDatas");
            }
        }
        /// <summary>
        /// Full history loaded from the active store for all trade types. It is used for duplicate
        /// checks and as the source for the shown list.
        /// </summary>
        private ObservableCollection<Search_HouseSourceItemsModel> _historyLisDatas;
        public ObservableCollection<Search_HouseSourceItemsModel> HistoryLisDatas
        {
            get { return _historyLisDatas; }
            set
            {
                if (Equals(_historyLisDatas, value))
                    return;
                _historyLisDatas = value;
                RaisePropertyChanged("HistoryLisDatas");
            }
        }
        private Command _doClearHisLabGerComm;
        public Command DoClearHisLabGerComm
        {
            get { return _doClearHisLabGerComm; }
            set
            {
                if (Equals(_doClearHisLabGerComm, value))
                    return;

                _doClearHisLabGerComm = value;
                RaisePropertyChanged("DoClearHisLabGerComm");
            }
        }

        /// <summary>
        /// Keyword bound to the search bar. Comparison is ordinal, so a change in case alone still
        /// counts as a change.
        /// </summary>
        private string _topSearchBarText;
        public string TopSearchBarText
        {
            get { return _topSearchBarText; }
            set
            {
                if (string.Equals(_topSearchBarText, value, StringComparison.Ordinal))
                    return;

                _topSearchBarText = value;
                RaisePropertyChanged("TopSearchBarText");
            }
        }

        /// <summary>
        /// Shows the clear-history item. It is set together with isHisSearchLab, and both are true
        /// only while shown history entries exist.
        /// </summary>
        private bool _isShowCleanItem;
        public bool IsShowCleanItem
        {
            get { return _isShowCleanItem; }
            set
            {
                if (_isShowCleanItem == value)
                    return;

                _isShowCleanItem = value;
                RaisePropertyChanged("IsShowCleanItem");
            }
        }
        private bool _isHisSearchLab;
        public bool isHisSearchLab
        {
            get { return _isHisSearchLab; }
            set
            {
                if (_isHisSearchLab == value)
                    return;
                _isHisSearchLab = value;
                RaisePropertyChanged("isHisSearchLab");
            }
        }

        private Command _cleanImgVGerCommand;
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

        private bool _isShowCleanImgV;
        public bool IsShowCleanImgV
        {
            get { return _isShowCleanImgV; }
            set
            {
                if (_isShowCleanImgV == value)
                    return;

                _isShowCleanImgV = value;
                RaisePropertyChanged("IsShowCleanImgV");
            }
        }

        private Command _scannerImgVGerCommand;
        public Command ScannerImgVGerCommand
        {
            get { return _scannerImgVGerCommand; }
            set
            {
                if (Equals(_scannerImgVGerCommand, value))
                    return;

                _scannerImgVGerCommand = value;
                RaisePropertyChanged("ScannerImgVGerCommand");
            }
        }

        private Command _cancelGerCommand;
        public Command CancelGerCommand
        {
            get { return _cancelGerCommand; }
            set
            {
                if (Equals(_cancelGerCommand, value))
                    return;

                _cancelGerCommand = value;
                RaisePropertyChanged("CancelGerCommand");
            }
        }

        private Command _doChaceTypeImgVGerCommand;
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

        /// <summary>
        /// Rotation of the type-switch icon. Each switch adds 180, so the value keeps growing (0,
        /// 180, 360, ...) instead of wrapping.
        /// </summary>
        private double _imgVRotation;
        public double ImgVRotation
        {
            get { return _imgVRotation; }
            set
            {
                if (_imgVRotation == value)
                    return;

                _imgVRotation = value;
                RaisePropertyChanged("ImgVRotation");
            }
        }


        private string _topSearchTypeStr;
        public string TopSearchTypeStr
        {
            get { return _topSearchTypeStr; }
            set
            {
                if (string.Equals(_topSearchTypeStr, value, StringComparison.Ordinal))
                    return;

                _topSearchTypeStr = value;
                RaisePropertyChanged("TopSearchTypeStr");
            }
        }

        /// <summary>
        /// True when the page currently shows any trade type other than 1. A tap on the switch uses
        /// this flag to pick the other type and then inverts it.
        /// </summary>
        private bool _isSecondHouse;
        public bool isSecondHouse
        {
            get { return _isSecondHouse; }
            set
            {
                if (_isSecondHouse == value)
                    return;

                _isSecondHouse = value;
                RaisePropertyChanged("isSecondHouse");
            }
        }
        /// <summary>
        /// Current trade type. It filters history entries, is stored with new entries, and decides
        /// which entries a history clear deletes.
        /// </summary>
        private int _tradeTypeNumber;
        public int TradeTypeNumber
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
        /// Store for history when isMyHource is 1. member holds the last entry written to it.
        /// </summary>
        public SearchHouseSourceDataBase memberDatabase;
        public Search_HouseSourceItemsModel member;


        /// <summary>
        /// Store for history when isMyHource is 0. Its entries are copied into
        /// Search_HouseSourceItemsModel objects so both modes share one list type.
        /// </summary>
        public SearchMyHouseSourceDataBase my_memberDatabase;
        public Search_My_HouseSourceItemsModel my_member;

        /// <summary>
        /// Starts on the history view with empty lists and collections, and wires each command to
        /// its handler. Both stores are created here so the history methods can use them right
        /// after Init.
        /// </summary>
        public SearchHouseSourcePageModel(INewHouseService services, IHouseSourceService houseSourceServices)
        {
            _services = services;
            _houseSourceServices = houseSourceServices;

            IsShowHistoryLisV_IsVisible = true;
            IsCommunityListV_IsVisible = false;
            ResultCommunotyDataList = new List<CommunityOutputDto>();
            CommunityListVDataSource = new List<CommunityOutputDto>();
            CancelGerCommand = new Command(CancelGerCommandFunc);
            DoChaceTypeImgVGerCommand = new Command(DoChaceTypeImgVGerCommandFunc);

            ShowHistoryLisDatas = new ObservableCollection<Search_HouseSourceItemsModel>();
            HistoryLisDatas = new ObservableCollection<Search_HouseSourceItemsModel>();
            DoClearHisLabGerComm = new Command(DoClearHisLabGerCommFunc);

            ScannerImgVGerCommand = new Command(ScannerImgVGerCommandFunc);
            CleanImgVGerCommand = new Command(CleanImgVGerCommandFunc);

            member = new Search_HouseSourceItemsModel();
            memberDatabase = new SearchHouseSourceDataBase();

            my_member = new Search_My_HouseSourceItemsModel();
            my_memberDatabase = new SearchMyHouseSourceDataBase();

        }

        INewHouseService _services;
        IHouseSourceService _houseSourceServices;

        /// <summary>
        /// Context set by Init: its RelatyType, UserType and isMyHource values are read by the
        /// label, search and history code, which would fail on a null here.
        /// </summary>
        public SenderDataToSearchPGModel _model;

        private string _buildType;
        public string BuildType
        {
            get { return _buildType; }
            set
            {
                if (String.Equals(_buildType, value, StringComparison.Ordinal))
                    return;

                _buildType = value;
                RaisePropertyChanged("BuildType");
            }
        }

        /// <summary>
        /// Builds the range label from TopSearchTypeStr and the property type. RelatyType 1201
        /// picks its wording by UserType 0 or 1, while 1202 and 1203 have their own wording. Any
        /// other combination, such as 1201 with UserType 2, leaves BuildType unchanged.
        /// </summary>
        void ShowBuildTypeDataFunc()
        {
            if (_model.RelatyType == 1201)
            {
                if (_model.UserType == 0)
                {
                    // This wording starts with a space; the others do not.
                    BuildType = string.Format(" 您当前搜索的范围是: {0} —— 住宅", TopSearchTypeStr);
                }
                else if (_model.UserType == 1)
                {
                    BuildType = string.Format("您当前搜索的范围是: {0} —— 别墅", TopSearchTypeStr);
                }
            }
            else if (_model.RelatyType == 1202)
            {
                BuildType = string.Format("您当前搜索的范围是: {0} —— 商铺", TopSearchTypeStr);
            }
            else if (_model.RelatyType == 1203)
            {
                BuildType = string.Format("您当前搜索的范围是: {0} —— 写字楼", TopSearchTypeStr);
            }
        }

        /// <summary>
        /// Needs initData to be a SenderDataToSearchPGModel. With any other value the as-cast
        /// yields null and the next line throws.
        /// </summary>
        public override void Init(object initData)
        {
            base.Init(initData);
            _model = initData as SenderDataToSearchPGModel;
            TopSearchTypeStr = _model.typeStr;

            TradeTypeNumber = _model.typeNum;
            // Runs after TopSearchTypeStr is set, because the label embeds it.
            ShowBuildTypeDataFunc();
            // Any typeNum other than 1 sets isSecondHouse, so a first tap on the switch moves the
            // page to type 1.
            isSecondHouse = TradeTypeNumber == 1 ? false : true;
        }

        /// <summary>
        /// Takes a SendParameterModel back from a later page and restores its keyword and type
        /// label. TradeTypeNumber is not touched here.
        /// </summary>
        public override void ReverseInit(object returnedData)
        {
            base.ReverseInit(returnedData);

            var temp = returnedData as SendParameterModel;
            TopSearchBarText = temp.filterStr;
            TopSearchTypeStr = temp.typeStr;
        }

        /// <summary>
        /// Empties the keyword and shows the history view again. The community list data itself is
        /// kept.
        /// </summary>
        void CleanImgVGerCommandFunc()
        {
            TopSearchBarText = "";
            IsShowHistoryLisV_IsVisible = true;
            IsCommunityListV_IsVisible = false;
        }

        /// <summary>
        /// Does nothing when the network check fails or the scan returns null or only spaces. Any
        /// exception raised while scanning or parsing ends in the same alert from the catch block.
        /// </summary>
        async void ScannerImgVGerCommandFunc()
        {
            var netWorkSucc = await CheckNetWork(true);
            if (netWorkSucc)
            {
                try
                {
                    var scanner = DependencyService.Get<ITopScaning>();
                    string scanningResult;
                    scanningResult = await scanner.DOTopScaningFunc();
                    if (scanningResult != null && scanningResult.Trim() != "")
                    {
                        // A result with no '&' makes IndexOf return -1, so this Substring throws
                        // and the catch shows its alert.
                        var startIndex = scanningResult.Substring(0, scanningResult.IndexOf("&"));
                        var endIndex = scanningResult.Substring(scanningResult.IndexOf("&") + 1);
                        var secondIndex = endIndex.IndexOf("&") >= 0 ? endIndex.Substring(0, endIndex.IndexOf("&")) : endIndex;
                        // Only the text after the last '&' is parsed. Braces, double quotes and
                        // the Msg= prefix are removed, leaving comma-separated key:value pairs.
                        var stringStr = scanningResult.Substring(scanningResult.LastIndexOf("&") + 1);
                        stringStr = stringStr.Replace("{", "");
                        stringStr = stringStr.Replace("}", "");
                        stringStr = stringStr.Replace("\"", "");
                        stringStr = stringStr.Replace("Msg=", "");

                        // Example: a tail of {"T":"买卖","I":"12"} becomes T:买卖,I:12 and yields T→买卖
                        // and I→12. Each pair is split at its first colon, and a repeated key or a
                        // pair with no colon throws.
                        string[] temp = stringStr.Split(',');
                        Dictionary<string, string> measger = new Dictionary<string, string>();

                        for (int i = 0; i < temp.Count(); i++)
                        {
                            measger.Add(temp[i].Substring(0, temp[i].IndexOf(":")), temp[i].Substring(temp[i].IndexOf(":") + 1));
                        }

                        if (measger["T"] == "租售")
                        {
                            SecondHandHouse item = new SecondHandHouse();
                            if (measger["I"] != null && measger["I"] != "")
                            {
                                item.RealtyID = int.Parse(measger["I"]);
                            }
                            HouseDetailInput input = new HouseDetailInput();
                            input.HasDetail = false;
                            input.SimpleDetail = item;
                            await CoreMethods.PushPageModel<LeaseHouseDetailPageModel>(input);
                            return;
                        }
                        else if (measger["T"] == "租赁")
                        {
                            SecondHandHouse item = new SecondHandHouse();
                            if (measger["I"] != null && measger["I"] != "")
                            {
                                item.RealtyID = int.Parse(measger["I"]);
                            }
                            HouseDetailInput input = new HouseDetailInput();
                            input.HasDetail = false;
                            input.SimpleDetail = item;
                            CoreMethods.PushPageModel<LeaseHouseDetailPageModel>(input);
                            return;
                        }
                        else if (measger["T"] == "买卖")
                        {
                            SecondHandHouse item = new SecondHandHouse();
                            if (measger["I"] != null && measger["I"] != "")
                            {
                                item.RealtyID = int.Parse(measger["I"]);
                            }
                            HouseDetailInput input = new HouseDetailInput();
                            input.HasDetail = false;
                            input.SimpleDetail = item;
                            await  CoreMethods.PushPageModel<LeaseHouseDetailPageModel>(input);
                            return;
                        }
                        else
                        {
                            CoreMethods.DisplayAlert("", "无效二维码!", "确定");
                            return;
                        }
                    }
                }
                catch
                {
                    CoreMethods.DisplayAlert("", "无法识别二维码!", "确定");
                }
            }
        }

        async void LoadHotSearch()
        {
            var temp = await _services.GetHotSearch();
        }

        /// <summary>
        /// Switches between trade types 1 and 0 based on isSecondHouse, then inverts the flag and
        /// rebuilds the label. For example, starting at type 0 with isSecondHouse true, a tap gives
        /// type 1 and sets the flag to false.
        /// </summary>
        void DoChaceTypeImgVGerCommandFunc()
        {
            if (isSecondHouse == true)
            {
                TopSearchTypeStr = "二手房";
                TradeTypeNumber = 1;
            }
            else
            {
                TopSearchTypeStr = "出租房";
                TradeTypeNumber = 0;
            }
            isSecondHouse = !isSecondHouse;
            ShowBuildTypeDataFunc();

            ImgVRotation = ImgVRotation + 180;

            // Reloads history for the new trade type before the visibility and clear-item flags
            // are chosen from the result.
            ReadDataBaseDataForShowHistoryListV();
            if (CommunityListVDataSource.Count > 0)
            {
                IsShowHistoryLisV_IsVisible = false;
                IsCommunityListV_IsVisible = true;
            }
            else
            {
                IsShowHistoryLisV_IsVisible = true;
                IsCommunityListV_IsVisible = false;

                if (ShowHistoryLisDatas.Count > 0)
                {
                    IsShowCleanItem = true;
                    isHisSearchLab = true;
                }
                else
                {
                    IsShowCleanItem = false;
                    isHisSearchLab = false;
                }
            }
            // Recomputed here because the number of shown entries may change with the trade type.
            ListVHeight = ShowHistoryLisDatas.Count * 45 + 44 + 10;
        }

        /// <summary>
        /// Pops this page without a modal pop and with animation.
        /// </summary>
        void CancelGerCommandFunc()
        {
            CoreMethods.PopPageModel(false, true);
        }

        /// <summary>
        /// Re-runs a history entry. The entry's model is filled with this page's property type, use
        /// type and isMyHource, then the result page opens; history is not changed.
        /// </summary>
        public void HistorySearch(SendParameterModel sendermodel)
        {
            sendermodel.ReleatyType = _model.RelatyType;
            sendermodel.UseType = _model.UserType;
            sendermodel.isMyHource = _model.isMyHource;
            CoreMethods.PushPageModel<SearchHouseSourceResultPageModel>(sendermodel);
        }

        /// <summary>
        /// Opens the result page for a chosen community and then records the keyword in the store
        /// chosen by isMyHource. The push is not awaited, so the history write runs while
        /// navigation is still in progress.
        /// </summary>
        public void GoSearchHouseSourceDetail(SendParameterModel sendermodel)
        {
            sendermodel.isMyHource = _model.isMyHource;
            CoreMethods.PushPageModel<SearchHouseSourceResultPageModel>(sendermodel);

            Search_HouseSourceItemsModel data = new Search_HouseSourceItemsModel()
            {
                CommunityId = sendermodel.CommunityID,
                HisSearchItemSre = sendermodel.filterStr,
                RelatyType = sendermodel.ReleatyType,
                TradeType = sendermodel.TradeTypeNumber,
                UseType = sendermodel.UseType
            };
            Search_My_HouseSourceItemsModel my_data = new Search_My_HouseSourceItemsModel()
            {
                CommunityId = sendermodel.CommunityID,
                HisSearchItemSre = sendermodel.filterStr,
                RelatyType = sendermodel.ReleatyType,
                TradeType = sendermodel.TradeTypeNumber,
                UseType = sendermodel.UseType
            };
            // An entry counts as a duplicate when it has the same trimmed keyword and the same
            // trade type. A duplicate is deleted by keyword and added again, which gives it a
            // fresh entry in the store.
            bool flag = HistoryLisDatas.Any(p => p.HisSearchItemSre == sendermodel.filterStr.Trim() && p.TradeType == sendermodel.TradeTypeNumber);
            if (!flag || HistoryLisDatas.Count == 0)
            {
                // Only isMyHource values 0 and 1 write history; any other value records nothing.
                switch (_model.isMyHource)
                {                 
                    case 0:
                        my_member = my_data;
                        my_memberDatabase.AddMember(my_member);
                        break;
                    case 1:
                        member = data;
                        memberDatabase.AddMember(member);
                        break;
                }     
            }
            else
            {
                switch (_model.isMyHource)
                {                
                    case 0:
                        my_memberDatabase.DeleteMember(sendermodel.filterStr);
                        my_member = my_data;
                        my_memberDatabase.AddMember(my_member);
                        break;
                    case 1:
                        memberDatabase.DeleteMember(sendermodel.filterStr);
                        member = data;
                        memberDatabase.AddMember(member);
                        break;
                }
            }
        }

        /// <summary>
        /// Null or empty text shows a prompt. Text of only spaces shows the prompt and resets the
        /// bar to empty. Otherwise the search runs only when UIFactory.IsMatchSearchStr accepts the
        /// trimmed text; when it does not, nothing happens.
        /// </summary>
        public async void Search()
        {
            if (!string.IsNullOrEmpty(TopSearchBarText))
            {
                if (TopSearchBarText.Trim().Length == 0)
                {
                    await ShowToactIndicator("请输入搜索关键字");
                    TopSearchBarText = "";
                }
                else if (UIFactory.IsMatchSearchStr(TopSearchBarText.Trim()))
                {
                    await DoFirstlySearchTableVFunc();
                }
            }
            else
            {
                await ShowToactIndicator("请输入搜索关键字");
            }

        }

        /// <summary>
        /// Queries communities matching the raw keyword for the current property type. A non-empty
        /// result is shown in the community list; an empty result opens the result page directly
        /// and records the keyword in history.
        /// </summary>
        async Task DoFirstlySearchTableVFunc()
        {
            CommunityListDataModel = new CommunityListCellDataModel();

            // The busy indicator is hidden before the null check, so an early return does not
            // leave it showing.
            ShowBusyIndicator("加载中");
            CommunityListDataModel = await _houseSourceServices.GetCommunityOutputListDataFunc(_model.RelatyType, TopSearchBarText);
            HideBusyIndicator();

            // A null response or null ReturnData leaves the lists and visibility flags as they
            // were.
            if (CommunityListDataModel == null || CommunityListDataModel.ReturnData == null)
            {
                return;
            }
            ResultCommunotyDataList = CommunityListDataModel.ReturnData;

            // Empties the previously bound list in place before the reference is replaced.
            CommunityListVDataSource.Clear();
            CommunityListVDataSource = _resultCommunotyDataList;

            CommunityListV_Height = CommunityListVDataSource.Count * 45;

            if (CommunityListVDataSource == null || CommunityListVDataSource.Count == 0)
            {
                // The result page receives the trimmed keyword with the current trade type, label
                // and context. CommunityID is not set, so the recorded entry carries the model's
                // default for it.
                SendParameterModel model = new SendParameterModel();
                model.filterStr = TopSearchBarText.Trim();
                model.TradeTypeNumber = TradeTypeNumber;
                model.typeStr = TopSearchTypeStr;
                model.ReleatyType = _model.RelatyType;
                model.UseType = _model.UserType;
                model.isMyHource = _model.isMyHource;
                await CoreMethods.PushPageModel<SearchHouseSourceResultPageModel>(model);

                Search_HouseSourceItemsModel data = new Search_HouseSourceItemsModel()
                {
                     CommunityId = model.CommunityID,
                     HisSearchItemSre = model.filterStr,
                     RelatyType = model.ReleatyType,
                     TradeType = model.TradeTypeNumber,
                     UseType = model.UseType
                }; 
                Search_My_HouseSourceItemsModel my_data = new Search_My_HouseSourceItemsModel()
                {
                    CommunityId = model.CommunityID,
                    HisSearchItemSre = model.filterStr,
                    RelatyType = model.ReleatyType,
                    TradeType = model.TradeTypeNumber,
                    UseType = model.UseType
                };
                // Uses the same duplicate rule as GoSearchHouseSourceDetail: same trimmed keyword
                // and trade type means delete and add again.
                bool flag = HistoryLisDatas.Any(p => p.HisSearchItemSre == model.filterStr.Trim() && p.TradeType == model.TradeTypeNumber);
                if (!flag || HistoryLisDatas.Count == 0)
                {              
                    switch (_model.isMyHource)
                    {
                        case 0:
                            my_member = my_data;
                            my_memberDatabase.AddMember(my_member);
                            break;
                        case 1:
                            member = data;
                            memberDatabase.AddMember(member);
                            break;
                    } 
                }
                else
                {
                    switch (_model.isMyHource)
                    {
                        case 0:
                            my_memberDatabase.DeleteMember(model.filterStr);
                            my_member = my_data;
                            my_memberDatabase.AddMember(my_member);
                            break;
                        case 1:
                            memberDatabase.DeleteMember(model.filterStr);
                            member = data;
                            memberDatabase.AddMember(member);
                            break;
                    }
                }
            }
            // Shows the community list only when rows came back. Otherwise the history view stays
            // visible.
            if (CommunityListVDataSource.Count > 0)
            {
                IsShowHistoryLisV_IsVisible = false;
                IsCommunityListV_IsVisible = true;
                isHisSearchLab = false;
            }
            else
            {
                IsShowHistoryLisV_IsVisible = true;
                IsCommunityListV_IsVisible = false;
            }

        }

        public void SearchHot(string keyword)
        {

        }

        /// <summary>
        /// Reloads both history collections from the store that matches isMyHource and returns the
        /// shown collection. In mode 0, each converted entry object is added to both collections,
        /// so the two share instances. Modes other than 0 or 1 leave both collections as they were.
        /// </summary>
        public ObservableCollection<Search_HouseSourceItemsModel> InitDatasFunc()
        {
            if (_model.isMyHource == 0)
            {
                if (my_memberDatabase != null)
                {
                    ObservableCollection<Search_My_HouseSourceItemsModel> my_temData = my_memberDatabase.GetMembers();
                    ShowHistoryLisDatas = new ObservableCollection<Search_HouseSourceItemsModel>();
                    HistoryLisDatas = new ObservableCollection<Search_HouseSourceItemsModel>();
                    foreach (var item in my_temData)
                    {
                        Search_HouseSourceItemsModel tem_model = new Search_HouseSourceItemsModel();
                        tem_model.ID = item.ID;
                        tem_model.HisSearchItemSre = item.HisSearchItemSre;
                        tem_model.TradeType = item.TradeType;
                        tem_model.RelatyType = item.RelatyType;
                        tem_model.UseType = item.UseType;
                        tem_model.CommunityId = item.CommunityId;

                        ShowHistoryLisDatas.Add(tem_model);
                        HistoryLisDatas.Add(tem_model);
                    }

                    ShowHistoryLisDatas.Reverse();
                    HistoryLisDatas.Reverse();
                }
            }
            if (_model.isMyHource == 1)
            {
                if (memberDatabase != null)
                {
                    ShowHistoryLisDatas = memberDatabase.GetMembers();
                    ShowHistoryLisDatas.Reverse();

                    HistoryLisDatas = memberDatabase.GetMembers();
                    HistoryLisDatas.Reverse();
                }
            }
            return ShowHistoryLisDatas;          
        }

        /// <summary>
        /// Deletes the history of the current trade type only, from the active store, then reloads.
        /// The shown list is emptied at the end, while HistoryLisDatas still holds entries of other
        /// trade types.
        /// </summary>
        void DoClearHisLabGerCommFunc()
        {
            if (_model.isMyHource == 0)
            {
                my_memberDatabase.DeleteMemberByType(TradeTypeNumber);
            }
            if (_model.isMyHource == 1)
            {
                memberDatabase.DeleteMemberByType(TradeTypeNumber);
            }
            IsShowCleanItem = false;
            isHisSearchLab = false;
            InitDatasFunc();
            ShowHistoryLisDatas.Clear();
        }

        /// <summary>
        /// Reloads history every time the page appears, so entries written by searches made from
        /// here show up on return.
        /// </summary>
        protected override void ViewIsAppearing(object sender, EventArgs e)
        {
            ReadDataBaseDataForShowHistoryListV();
        }

        /// <summary>
        /// Reloads the store, keeps entries of the current trade type, sorts them by ID from
        /// highest to lowest and takes ten. For example, IDs 1 to 15 give 15 down to 6. Copies of
        /// these replace the shown list's contents, so the shown items are not the same objects as
        /// those in HistoryLisDatas.
        /// </summary>
        private void ReadDataBaseDataForShowHistoryListV()
        {
            InitDatasFunc();
            var temp = HistoryLisDatas
                .ToList()
                .Where(x=>x.TradeType == TradeTypeNumber)
                .OrderBy(x => x.ID)
                .Reverse()
                .Take(10)
                .ToList();
            ShowHistoryLisDatas.Clear();
            foreach (var item in temp)
            {
                ShowHistoryLisDatas.Add(new Search_HouseSourceItemsModel() { TradeType = item.TradeType, ID = item.ID, HisSearchItemSre = item.HisSearchItemSre, CommunityId = item.CommunityId,UseType = item.UseType,RelatyType = item.RelatyType });
            }
            ShowHistoryLisDatas.Reverse();

            var lenY = ShowHistoryLisDatas.Where(x => x.TradeType == TradeTypeNumber).Count();
            // The community source is reset to an empty list here. That makes the condition depend
            // only on whether shown history entries exist, and it empties the community view for
            // the else branch.
            CommunityListVDataSource = new List<CommunityOutputDto>();
            if ((lenY > 0) && (ShowHistoryLisDatas.Count > 0) && CommunityListVDataSource.Count() <= 0)
            {
                 // Height follows the shown entries: for example, 10 entries give 10*45+44+10 =
                 // 504.
                 ListVHeight = ShowHistoryLisDatas.Count * 45 + 44 + 10;

                isHisSearchLab = true;
                IsShowHistoryLisV_IsVisible = true;
                IsCommunityListV_IsVisible = false;
                IsShowCleanItem = true;
            }
            else
            {
                // With no history for this trade type, the history view and clear item are hidden
                // and the now-empty community list is shown instead.
                isHisSearchLab = false;
                IsShowHistoryLisV_IsVisible = false;
                IsCommunityListV_IsVisible = true;
                IsShowCleanItem = false;
            }
        }
    }
}
