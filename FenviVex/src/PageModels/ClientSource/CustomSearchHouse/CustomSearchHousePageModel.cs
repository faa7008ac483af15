/*
 * Backs a search page that finds communities by keyword and keeps a local history of past search
 * terms. The constructor loads the saved history from a local database table and wires the
 * commands. `Init` then reads a `BuyDetailInfo` to set `RealtyType` and the scope label. A typed
 * search is checked, added to the history list and the database when it is new, and sent with
 * `RealtyType` to `IHouseSourceService`. Each result gets a command that pops the page with that
 * community. `ShowHistoryLisDatas` and `memberDatabase` are updated together on add and clear.
 */
using FenviVex.Common;
using FenviVex.Models;
using FenviVex.Models.ClientSource;
using FenviVex.Models.HouseSourceModel.SearchHouse;
using FenviVex.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace FenviVex.PageModels.ClientSource.CustomSearchHouse
{
  public  class CustomSearchHousePageModel:BasePageModel
    {
        bool _isSeeHistoryLab;

        /// <summary>
        /// Like every bindable property here, the setter returns early on an equal value, so
        /// `PropertyChanged` only fires on a real change; this one shows or hides the history
        /// heading.
        /// </summary>
        public bool IsSeeHistoryLab
        {
            get { return _isSeeHistoryLab; }
            set
            {
                if (_isSeeHistoryLab == value)
                {
                    return;
                }
                _isSeeHistoryLab = value;
                RaisePropertyChanged("IsSeeHistoryLab");
            }
        }
        /// <summary>
        /// Height for the history list view, computed in `InitDatasFunc` from the number of saved
        /// entries.
        /// </summary>
        double _lisVHeight;

        public double LisVHeight
        {
            get { return _lisVHeight; }
            set
            {
                if (_lisVHeight == value)
                {
                    return;
                }
                _lisVHeight = value;
                RaisePropertyChanged("LisVHeight");
            }
        }
        string _topSearchBarText;

        public string TopSearchBarText
        {
            get { return _topSearchBarText; }
            set
            {
                if (string.Equals(_topSearchBarText, value, StringComparison.CurrentCulture))
                {
                    return;
                }
                _topSearchBarText = value;
                RaisePropertyChanged("TopSearchBarText");
            }
        }

        /// <summary>
        /// In-memory history entries shown on the page; search adds to it and clear empties it
        /// alongside the database table.
        /// </summary>
        ObservableCollection<CustomSearchHouseItemsModel> _showHistoryLisDatas;

        public ObservableCollection<CustomSearchHouseItemsModel> ShowHistoryLisDatas
        {
            get { return _showHistoryLisDatas; }
            set
            {
                if (Equals(_showHistoryLisDatas, value))
                {
                    return;
                }
                _showHistoryLisDatas = value;
                RaisePropertyChanged("ShowHistoryLisDatas");
            }
        }
        Command _doClearHisLabGerComm;

        public Command DoClearHisLabGerComm
        {
            get { return _doClearHisLabGerComm; }
            set
            {
                if (Equals(_doClearHisLabGerComm, value))
                {
                    return;
                }
                _doClearHisLabGerComm = value;
                RaisePropertyChanged("DoClearHisLabGerComm");
            }
        }
        Command _topSearchBarCommd;

        public Command TopSearchBarCommd
        {
            get { return _topSearchBarCommd; }
            set
            {
                if (Equals(_topSearchBarCommd, value))
                {
                    return;
                }
                _topSearchBarCommd = value;
                RaisePropertyChanged("TopSearchBarCommd");
            }
        }
        /// <summary>
        /// Drives visibility of the clear-history item; it is set and reset together with
        /// `IsSeeHistoryLab`.
        /// </summary>
        bool _isShowCleanItem;

        public bool IsShowCleanItem
        {
            get { return _isShowCleanItem; }
            set
            {
                if (_isShowCleanItem == value)
                {
                    return;
                }
                _isShowCleanItem = value;
                RaisePropertyChanged("IsShowCleanItem");
            }
        }
        Command _cancelGerCommand;

        public Command CancelGerCommand
        {
            get { return _cancelGerCommand; }
            set
            {
                if (Equals(_cancelGerCommand, value))
                {
                    return;
                }
                _cancelGerCommand = value;
                RaisePropertyChanged("CancelGerCommand");
            }
        }
        Command _scannerImgVGerCommand;

        public Command ScannerImgVGerCommand
        {
            get { return _scannerImgVGerCommand; }
            set
            {
                if (Equals(_scannerImgVGerCommand, value))
                {
                    return;
                }
                _scannerImgVGerCommand = value;
                RaisePropertyChanged("ScannerImgVGerCommand");
            }
        }

        /// <summary>
        /// Shown when a finished search returned no communities.
        /// </summary>
        bool _tipVisible;

        public bool TipVisible
        {
            get { return _tipVisible; }
            set
            {
                if (_tipVisible == value)
                {
                    return;
                }
                _tipVisible = value;
                RaisePropertyChanged("TipVisible");
            }
        }

        string _footerLabel;

        public string FooterLabel
        {
            get { return _footerLabel; }
            set
            {
                if (string.Equals(_footerLabel, value, StringComparison.CurrentCulture))
                {
                    return;
                }
                _footerLabel = value;
                RaisePropertyChanged("FooterLabel");
            }
        }

        bool _navigationVisible;

        public bool NavigationVisible
        {
            get { return _navigationVisible; }
            set
            {
                if (_navigationVisible == value)
                {
                    return;
                }
                _navigationVisible = value;
                RaisePropertyChanged("NavigationVisible");
            }
        }

        Command _returnCommand;

        public Command ReturnCommand
        {
            get { return _returnCommand; }
            set
            {
                if (Equals(_returnCommand, value))
                {
                    return;
                }
                _returnCommand = value;
                RaisePropertyChanged("ReturnCommand");
            }
        }

        /// <summary>
        /// Backing field for the private `_model` property, holding the `BuyDetailInfo` passed to
        /// `Init`.
        /// </summary>
        BuyDetailInfo _buyDetailInfo;

        /// <summary>
        /// Realty code passed to the community search; it is a plain field with no change
        /// notification, and it stays 0 until `Init` maps one of the known codes.
        /// </summary>
        public int RealtyType;

        //用于保存模糊搜索返回的数据
        ObservableCollection<CommunityOutputDto> _searchHouseList;
        //用于搜索房源 
        private IHouseSourceService _houseSourceServices;
        //用于保存整体搜索数据
        private CommunityListCellDataModel _communityListDataModel;

        /// <summary>
        /// Private property, but it still raises `PropertyChanged` with the name "_model" when a
        /// different object is assigned.
        /// </summary>
        private BuyDetailInfo _model
        {
            get { return _buyDetailInfo; }
            set
            {
                if (object.Equals(_buyDetailInfo, value))
                {
                    return;
                }
                _buyDetailInfo = value;
                RaisePropertyChanged("_model");
            }
        }
        /// <summary>
        /// Busy flag for the community search; `GetSearchResult` sets it before the service call
        /// and clears it on every exit path, including the catch.
        /// </summary>
        bool _isBusy;

        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                if (_isBusy == value)
                {
                    return;
                }
                _isBusy = value;
                RaisePropertyChanged("IsBusy");
            }
        }


        String _buildType;

        public String BuildType
        {
            get { return _buildType; }
            set
            {
                if (string.Equals(_buildType, value, StringComparison.CurrentCulture))
                {
                    return;
                }
                _buildType = value;
                RaisePropertyChanged("BuildType");
            }
        }
        //用于保存模糊搜索返回的数据
        public ObservableCollection<CommunityOutputDto> SearchHouseList
        {
            get { return _searchHouseList; }
            set
            {
                if (Equals(_searchHouseList, value))
                {
                    return;
                }
                _searchHouseList = value;
                RaisePropertyChanged("SearchHouseList");
            }
        }
        /// <summary>
        /// Starts transparent and turns white once the first search runs, together with
        /// `SearchHouseListVisible`.
        /// </summary>
        Color _searchHouseBgColor;

        public Color SearchHouseBgColor
        {
            get { return _searchHouseBgColor; }
            set
            {
                if (EqualityComparer<Color>.Default.Equals(_searchHouseBgColor, value))
                {
                    return;
                }
                _searchHouseBgColor = value;
                RaisePropertyChanged("SearchHouseBgColor");
            }
        }


        bool _searchHouseListVisible;

        public bool SearchHouseListVisible
        {
            get { return _searchHouseListVisible; }
            set
            {
                if (_searchHouseListVisible == value)
                {
                    return;
                }
                _searchHouseListVisible = value;
                RaisePropertyChanged("SearchHouseListVisible");
            }
        }

        public CommunityListCellDataModel CommunityListDataModel
        {
            get { return _communityListDataModel; }
            set
            {
                if (Equals(_communityListDataModel, value))
                {
                    return;
                }
                _communityListDataModel = value;
                RaisePropertyChanged("CommunityListDataModel");
            }
        }
        CommunityOutputDto _communityResult;

        public CommunityOutputDto CommunityResult
        {
            get { return _communityResult; }
            set
            {
                if (Equals(_communityResult, value))
                {
                    return;
                }
                _communityResult = value;
                RaisePropertyChanged("CommunityResult");
            }
        }
        /// <summary>
        /// 初始化
        /// </summary>
        public CustomSearchHousePageModel(IHouseSourceService houseServices)
        {
            TipVisible = false;
            IsSeeHistoryLab = false;
            SearchHouseListVisible = false;
            NavigationVisible = true;
            // The service is stored before any command can run, since `GetSearchResult` depends on
            // it.
            _houseSourceServices = houseServices;

            ReturnCommand = new Command(Return);
            SearchHouseList = new ObservableCollection<CommunityOutputDto>();
            SearchHouseBgColor = Color.Transparent;
            // One shared `member` object is reused for every database insert;
            // `InsertDatasToDataBaseFunc` overwrites its text each time.
            member = new CustomSearchHouseItemsModel();
            memberDatabase = new CustomSearchHouseDBTable();
            ShowHistoryLisDatas = new ObservableCollection<CustomSearchHouseItemsModel>();

            TopSearchBarCommd = new Command(DoTopSearchBarCommdFunc);
            CancelGerCommand = new Command(CancelGerCommandFunc);
            ScannerImgVGerCommand = new Command(ScannerImgVGerCommandFunc);
            DoClearHisLabGerComm = new Command(DoClearHisLabGerCommFunc);
            // Runs last because it reads `memberDatabase`, which must already be constructed; it
            // replaces the empty history collection created above with the stored rows.
            InitDatasFunc();
        }
        public override void Init(Object initData)
        {
            base.Init(initData);

            // `initData` is expected to be a `BuyDetailInfo`; the code below reads its fields
            // directly.
            if (initData != null)
            {
                this._model = initData as BuyDetailInfo;
                string tradetyp = "";
                // TradeType 1 gives "二手房" (second-hand); any other value gives "出租房" (rental).
                if (_model.TradeType == 1)
                {
                    tradetyp = "二手房";
                }
                else
                {
                    tradetyp = "出租房";
                }

                string realtytype = "";
                // Maps the incoming code to the search code: "1301"→1201, "1302"→1202,
                // "1303"→1203. For "1301", `UseType` 0 or 1 picks the label, and any other
                // `UseType` leaves the label empty.
                if (_model.strRealtyType == "1301")//0:住宅;1:别墅
                {
                    RealtyType = 1201;
                    if (_model.UseType == 0)
                    {
                        realtytype = "住宅";
                    }
                    else if (_model.UseType == 1)
                    {
                        realtytype = "别墅";
                    }

                }
                else if (_model.strRealtyType == "1302")
                {
                    RealtyType = 1202;
                    realtytype = "商铺";

                }
                else if (_model.strRealtyType == "1303")
                {
                    RealtyType = 1203;
                    realtytype = "写字楼";

                }
                // Example: TradeType 1 and strRealtyType "1302" give "您当前搜索的范围是:二手房-商铺" with
                // RealtyType 1202. An unmatched code leaves the label part empty, so the text ends
                // in "-".
                BuildType = "您当前搜索的范围是:" + tradetyp + "-" + realtytype;

            }
        }
        private void Return(object obj)
        {
            // Leaves the page without passing any result back.
            CoreMethods.PopPageModel();
        }
        protected override void ViewIsAppearing(object sender, EventArgs e)
        {
            // Shows the navigation bar again every time the view appears.
            NavigationVisible = true;
        }


        #region 历史地数据加载和存储
        public CustomSearchHouseDBTable memberDatabase;
        public CustomSearchHouseItemsModel member;
        /// <summary>
        /// 加载本地数据库数据
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<CustomSearchHouseItemsModel> InitDatasFunc()
        {
            // Loads all stored history rows into the bound collection.
            if (memberDatabase != null)
            {
                ShowHistoryLisDatas = memberDatabase.GetMembers();
                // Each row takes 45 units, plus 44 and 10 of fixed space; for example, 3 rows give
                // 3*45+44+10 = 189.
                LisVHeight = ShowHistoryLisDatas.Count * 45 + 44 + 10;
            }
            // Both history labels are shown only when there is at least one stored row, and hidden
            // otherwise.
            if (ShowHistoryLisDatas.Count > 0 && memberDatabase.GetMembers().Count > 0)
            {
                IsShowCleanItem = true;
                IsSeeHistoryLab = true;
            }
            else
            {
                IsShowCleanItem = false;
                IsSeeHistoryLab = false;
            }
            var item = ShowHistoryLisDatas.Reverse();
            return ShowHistoryLisDatas;
        }
        #endregion
        #region 点击搜索地事件
        /// <summary>
        /// 点击搜索地事件
        /// </summary>
        public async void DoTopSearchBarCommdFunc()
        {
            // Three outcomes: null or empty text only shows a toast; whitespace-only or rejected
            // text shows a toast and empties the bar; accepted text is recorded in the history and
            // searched.
            if (!string.IsNullOrEmpty(TopSearchBarText))
            {
                // Text such as "   " passes the empty check above but trims to length 0, so it is
                // rejected here.
                if (TopSearchBarText.Trim().Length == 0)
                {
                    ShowToactIndicator("请输入搜索关键字");
                    TopSearchBarText = "";
                }
                else if (UIFactory.IsMatchSearchStr(TopSearchBarText.Trim()))
                {

                    // The term is added to the history only when no entry already has exactly this
                    // text, which keeps repeated searches from duplicating rows.
                    bool itemIsExit = ShowHistoryLisDatas.Any(x => x.HisSearchItemSre == TopSearchBarText);
                    if (!itemIsExit)
                    {
                        // The list entry stores the trimmed text.
                        ShowHistoryLisDatas.Add(new CustomSearchHouseItemsModel()
                        {
                            HisSearchItemSre = TopSearchBarText.Trim()
                        });
                        // Writes the new term to the database right after adding it to the list,
                        // so both hold it.
                        InsertDatasToDataBaseFunc();
                    }
                    // A search always leaves the history labels visible, even when the term was
                    // already present.
                    IsShowCleanItem = true;
                    IsSeeHistoryLab = true;
                    // The trimmed text is searched using the `RealtyType` set in `Init`.
                    await GetSearchResult(TopSearchBarText.Trim());

                }
                else
                {
                    ShowToactIndicator("不能输入特殊字符");
                    TopSearchBarText = "";
                }
            }
            else
            {
                // Reached for null or empty text; unlike the other rejections, the bar text is
                // left as it is.
                ShowToactIndicator("请输入搜索关键字");
            }
        }
        #endregion
        #region 扫描二维码搜索地址
        /// <summary>
        /// 扫描二维码搜索地址
        /// </summary>
        private async void ScannerImgVGerCommandFunc()
        {
            // Gets the platform scanner through `DependencyService` and awaits its result string.
            var TopScaning = DependencyService.Get<ITopScaning>();
            string results;
            string datacall = await TopScaning.DOTopScaningFunc();
            // Only a non-null, non-empty scan result is shown.
            if ((results = datacall) != null && results != "")
            {
                // The result appears as the one option of an action sheet with "取消" as cancel; the
                // chosen option is not used further.
                await CoreMethods.DisplayActionSheet("扫描结果：", "取消", results);
            }

        }
        #endregion
        #region 取消按钮地点击事件
        /// <summary>
        /// 取消按钮地点击事件
        /// </summary>
        private void CancelGerCommandFunc()
        {
            // Same effect as `ReturnCommand`: it pops the page with no result.
            CoreMethods.PopPageModel();
        }
        #endregion
        #region 清除按钮地事件
        private void DoClearHisLabGerCommFunc()
        {
            // Clears both the bound list and the database table, so the next load of the history
            // is empty too.
            ShowHistoryLisDatas.Clear();
            memberDatabase.DeleteAllMember();
            IsShowCleanItem = false;
            IsSeeHistoryLab = false;
        }
        private void InsertDatasToDataBaseFunc()
        {
            if (!string.IsNullOrEmpty(TopSearchBarText))
            {
                // The text written below is `TopSearchBarText` as typed, not the trimmed value.
                var itemIsExit = (from p in ShowHistoryLisDatas where p.HisSearchItemSre != TopSearchBarText select p.HisSearchItemSre);
                if (!string.IsNullOrEmpty(itemIsExit.ToString()))
                {
                    // Overwrites the shared `member` object and hands it to `AddMember`.
                    member.HisSearchItemSre = TopSearchBarText;
                    memberDatabase.AddMember(member);
                }
            }

        }

        #endregion
        #region 搜索历史记录事件
        /// <summary>
        /// 历史记录搜索
        /// </summary>
        /// <param name="text"></param>
        public async void HistorySearch(string text)
        {
            // Puts the history term into the search bar, then runs the search; history entries are
            // not re-added or re-checked here.
            TopSearchBarText = text;
            await GetSearchResult(text);
        }
        #endregion

        #region 根据关键字搜索小区地函数
        /// <summary>
        /// 搜索houseList
        /// </summary>
        /// <param name="text"></param>
        private async Task GetSearchResult(string text)
        {
            try
            {
                // Shows the busy state and the white, visible result area before the service call,
                // so the area is on screen while results load.
                IsBusy = true;
                SearchHouseBgColor = Color.White;
                SearchHouseListVisible = true;
                #region 搜索小区

                // The result model is stored in `CommunityListDataModel` and is read below for
                // `IsOK`, `ReturnData` and `ErrorMessage`.
                CommunityListDataModel = await _houseSourceServices.GetCommunityOutputListDataFunc(RealtyType, text);

                // Earlier results are removed only after the call returns, so old rows stay
                // visible while waiting.
                SearchHouseList.Clear();
                if (CommunityListDataModel != null && CommunityListDataModel.IsOK)
                {
                    foreach (var item in CommunityListDataModel.ReturnData)
                    {
                        // Copies only the ID and name into a new DTO for each returned community.
                        var resultModel = new CommunityOutputDto()
                        {
                            CommunityID = item.CommunityID,
                            CommunityName = item.CommunityName,
                        };
                        // Tapping a result runs `GoNextPage` with the item passed as the command
                        // parameter.
                        resultModel.SelectedCommand = new Command(GoNextPage);
                        SearchHouseList.Add(resultModel);
                    }
                }
                else
                {
                    // On a failed response, the service's error text is shown in an alert and the
                    // result list stays empty.
                    await CoreMethods.DisplayAlert("", CommunityListDataModel.ErrorMessage, "确定");
                    IsBusy = false;
                }
                
              
                #endregion
                IsBusy = false;
                // Example: zero results make `TipVisible` true; one or more make it false.
                TipVisible = SearchHouseList.Count == 0 ? true : false;
            }
            catch (Exception)
            {
                // Any exception in the search only clears the busy flag; the page is left showing
                // whatever the list held.
                IsBusy = false;
            }
        }
        /// <summary>
        /// 跳轉到下一頁
        /// </summary>
        /// <param name="obj"></param>
        private void GoNextPage(object obj)
        {
            // The command parameter is cast to the selected community.
            var dto = obj as CommunityOutputDto;
            // Closes this page and passes the chosen community to `PopPageModel`.
            CoreMethods.PopPageModel(dto);
        }
        #endregion

     
    }
}
