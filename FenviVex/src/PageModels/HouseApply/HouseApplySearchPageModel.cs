/*
 * View model for a community search page used while filling in a house application. Search history
 * lives in the memberDatabase table and is mirrored in ShowHistoryLisDatas, which InitDatasFunc
 * reloads at construction and which later searches extend. Submitting a keyword validates it,
 * records it in history if new, then queries IHouseSourceService with the realtyType of the
 * HouseApplyModel passed to Init, so Init must run before any search. Each result carries a
 * SelectedCommand; tapping one writes the chosen community into that shared HouseApplyModel and
 * pops back with it.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using FreshMvvm;
using FenviVex.Common;
using FenviVex.Models;
using FenviVex.Models.HouseSourceModel.SearchHouse;
using FenviVex.Services;
using Xamarin.Forms;

namespace FenviVex.PageModels.HouseApply
{
    public class HouseApplySearchPageModel : BasePageModel
    {
        #region Properties

        /// <summary>
        /// Set together with IsShowCleanItem: both are true only while there is history to show,
        /// and both go false when it is cleared.
        /// </summary>
        private bool isSeeHistoryLab = false;

        public bool IsSeeHistoryLab
        {
            get { return isSeeHistoryLab; }
            set
            {
                if (isSeeHistoryLab == value)
                {
                    return;
                }

                isSeeHistoryLab = value;
                RaisePropertyChanged("IsSeeHistoryLab");
            }
        }

        /// <summary>
        /// Height given to the history list, derived from its item count in InitDatasFunc.
        /// </summary>
        private Double lisVHeight;

        public Double LisVHeight
        {
            get { return lisVHeight; }
            set
            {
                if (lisVHeight == value)
                {
                    return;
                }

                lisVHeight = value;
                RaisePropertyChanged("LisVHeight");
            }
        }


        //搜索框text
        private string topSearchBarText;

        public string TopSearchBarText
        {
            get { return topSearchBarText; }
            set
            {
                if (string.Equals(topSearchBarText, value, StringComparison.Ordinal))
                {
                    return;
                }

                topSearchBarText = value;
                RaisePropertyChanged("TopSearchBarText");
            }
        }


        //显示的历史记录集合
        private ObservableCollection<Search_AddHouseSourceItemsModel> _showHistoryLisDatas;

        /// <summary>
        /// Replaced with a new instance by InitDatasFunc; otherwise grown by searches and emptied
        /// by the clear command.
        /// </summary>
        public ObservableCollection<Search_AddHouseSourceItemsModel> ShowHistoryLisDatas
        {
            get { return _showHistoryLisDatas; }
            set
            {
                if (ReferenceEquals(_showHistoryLisDatas, value))
                {
                    return;
                }

                _showHistoryLisDatas = value;
                RaisePropertyChanged("ShowHistoryLisDatas");
            }
        }

        //保存的历史记录集合(10条)
        private ObservableCollection<Search_AddHouseSourceItemsModel> _historyLisDatas;

        public ObservableCollection<Search_AddHouseSourceItemsModel> HistoryLisDatas
        {
            get { return _historyLisDatas; }
            set
            {
                if (ReferenceEquals(_historyLisDatas, value))
                {
                    return;
                }

                _historyLisDatas = value;
                RaisePropertyChanged("HistoryLisDatas");
            }
        }

        //清除历史记录
        private Command _doClearHisLabGerComm;

        public Command DoClearHisLabGerComm
        {
            get { return _doClearHisLabGerComm; }
            set
            {
                if (ReferenceEquals(_doClearHisLabGerComm, value))
                {
                    return;
                }

                _doClearHisLabGerComm = value;
                RaisePropertyChanged("DoClearHisLabGerComm");
            }
        }

        //搜索
        private Command _topSearchBarCommd;

        public Command TopSearchBarCommd
        {
            get { return _topSearchBarCommd; }
            set
            {
                if (ReferenceEquals(_topSearchBarCommd, value))
                {
                    return;
                }

                _topSearchBarCommd = value;
                RaisePropertyChanged("TopSearchBarCommd");
            }
        }

        /// <summary>
        /// Always assigned alongside IsSeeHistoryLab in this class, so the two flags stay equal.
        /// </summary>
        private bool isShowCleanItem = false;

        public bool IsShowCleanItem
        {
            get { return isShowCleanItem; }
            set
            {
                if (isShowCleanItem == value)
                {
                    return;
                }

                isShowCleanItem = value;
                RaisePropertyChanged("IsShowCleanItem");
            }
        }

        //取消
        private Command _cancelGerCommand;

        public Command CancelGerCommand
        {
            get { return _cancelGerCommand; }
            set
            {
                if (ReferenceEquals(_cancelGerCommand, value))
                {
                    return;
                }

                _cancelGerCommand = value;
                RaisePropertyChanged("CancelGerCommand");
            }
        }

        //扫描
        private Command _scannerImgVGerCommand;

        public Command ScannerImgVGerCommand
        {
            get { return _scannerImgVGerCommand; }
            set
            {
                if (ReferenceEquals(_scannerImgVGerCommand, value))
                {
                    return;
                }

                _scannerImgVGerCommand = value;
                RaisePropertyChanged("ScannerImgVGerCommand");
            }
        }

        /// <summary>
        /// True after a search that yielded no communities.
        /// </summary>
        private bool tipVisible = false;

        public bool TipVisible
        {
            get { return tipVisible; }
            set
            {
                if (tipVisible == value)
                {
                    return;
                }

                tipVisible = value;
                RaisePropertyChanged("TipVisible");
            }
        }

        private string footerLabel;

        public string FooterLabel
        {
            get { return footerLabel; }
            set
            {
                if (string.Equals(footerLabel, value, StringComparison.Ordinal))
                {
                    return;
                }

                footerLabel = value;
                RaisePropertyChanged("FooterLabel");
            }
        }

        //需要存储到数据库
        public AddHouseSourceDataBaseTab memberDatabase;

        //实体类
        public Search_AddHouseSourceItemsModel member;

        #endregion

        private bool navigationVisible = false;

        public bool NavigationVisible
        {
            get { return navigationVisible; }
            set
            {
                if (navigationVisible == value)
                {
                    return;
                }

                navigationVisible = value;
                RaisePropertyChanged("NavigationVisible");
            }
        }


        private Command _returnCommand;

        public Command ReturnCommand
        {
            get { return _returnCommand; }
            set
            {
                if (ReferenceEquals(_returnCommand, value))
                {
                    return;
                }

                _returnCommand = value;
                RaisePropertyChanged("ReturnCommand");
            }
        }

        /// <summary>
        /// Application being edited, received in Init; searches read its realtyType and GoNextPage
        /// writes the chosen community into it.
        /// </summary>
        HouseApplyModel _houseSource = null;

        IHouseSourceService _houseSourceServices;


        private bool isBusy;

        public bool IsBusy
        {
            get { return isBusy; }
            set
            {
                if (isBusy == value)
                {
                    return;
                }

                isBusy = value;
                RaisePropertyChanged("IsBusy");
            }
        }

        private string buildType;

        public string BuildType
        {
            get { return buildType; }
            set
            {
                if (string.Equals(buildType, value, StringComparison.Ordinal))
                {
                    return;
                }

                buildType = value;
                RaisePropertyChanged("BuildType");
            }
        }

        private CommunityListCellDataModel communityListDataModel;

        public CommunityListCellDataModel CommunityListDataModel
        {
            get { return this.communityListDataModel; }
            set
            {
                if (object.Equals(this.communityListDataModel, value))
                {
                    return;
                }

                this.communityListDataModel = value;
                this.RaisePropertyChanged("CommunityListDataModel");
            }
        }

        /// <summary>
        /// Created once in the constructor and then only cleared and refilled, so the bound list
        /// keeps the same collection instance.
        /// </summary>
        private ObservableCollection<CommunityOutputDto> searchHouseList;

        public ObservableCollection<CommunityOutputDto> SearchHouseList
        {
            get { return this.searchHouseList; }
            set
            {
                if (ReferenceEquals(this.searchHouseList, value))
                {
                    return;
                }

                this.searchHouseList = value;
                this.RaisePropertyChanged("SearchHouseList");
            }
        }

        private Color searchHouseBgColor;

        public Color SearchHouseBgColor
        {
            get { return this.searchHouseBgColor; }
            set
            {
                if (this.searchHouseBgColor == value)
                {
                    return;
                }

                this.searchHouseBgColor = value;
                this.RaisePropertyChanged("SearchHouseBgColor");
            }
        }

        private bool searchHouseListVisible = false;

        public bool SearchHouseListVisible
        {
            get { return this.searchHouseListVisible; }
            set
            {
                if (this.searchHouseListVisible == value)
                {
                    return;
                }

                this.searchHouseListVisible = value;
                this.RaisePropertyChanged("SearchHouseListVisible");
            }
        }

        /// <summary>
        /// Order matters: memberDatabase and the collections are created before InitDatasFunc loads
        /// the stored history into them.
        /// </summary>
        public HouseApplySearchPageModel(IHouseSourceService houseServices)
        {
            TipVisible = false;
            IsSeeHistoryLab = false;
            SearchHouseListVisible = false;
            NavigationVisible = true;
            _houseSourceServices = houseServices;
            ReturnCommand = new Command(Return);

            SearchHouseList = new ObservableCollection<CommunityOutputDto>();
            SearchHouseBgColor = Color.Transparent;

            //实体类
            member = new Search_AddHouseSourceItemsModel();
            memberDatabase = new AddHouseSourceDataBaseTab();

            //搜索页面(历史记录集合)
            ShowHistoryLisDatas = new ObservableCollection<Search_AddHouseSourceItemsModel>();
            HistoryLisDatas = new ObservableCollection<Search_AddHouseSourceItemsModel>();

            TopSearchBarCommd = new Command(DoTopSearchBarCommdFunc);
            CancelGerCommand = new Command(CancelGerCommandFunc);
            ScannerImgVGerCommand = new Command(ScannerImgVGerCommandFunc);
            DoClearHisLabGerComm = new Command(DoClearHisLabGerCommFunc);

            InitDatasFunc();
        }

        /// <summary>
        /// When initData is a HouseApplyModel it becomes _houseSource and chooses the BuildType
        /// scope label: realtyType 1201 picks a label by useType 0 or 1, while 1202 and 1203 each
        /// have their own label; any other combination leaves BuildType unchanged.
        /// </summary>
        public override void Init(object initData)
        {
            base.Init(initData);
            if (initData != null)
            {
                HouseApplyModel houseApply = initData as HouseApplyModel;
                _houseSource = houseApply;
                if (_houseSource.AddHouseModel.realtyType == 1201)
                {
                    if (_houseSource.AddHouseModel.useType == 0)
                    {
                        BuildType = "您当前搜索的范围是:住宅";
                    }
                    else if (_houseSource.AddHouseModel.useType == 1)
                    {
                        BuildType = "您当前搜索的范围是:别墅";
                    }
                }
                else if (_houseSource.AddHouseModel.realtyType == 1202)
                {
                    BuildType = "您当前搜索的范围是:商铺";
                }
                else if (_houseSource.AddHouseModel.realtyType == 1203)
                {
                    BuildType = "您当前搜索的范围是:写字楼";
                }
            }
        }

        /// <summary>
        /// Non-modal, animated pop back to the previous page.
        /// </summary>
        private void Return(object obj)
        {
            CoreMethods.PopPageModel(false, true);
        }

        /// <summary>
        /// Shows the navigation bar again each time the page appears.
        /// </summary>
        protected override void ViewIsAppearing(object sender, EventArgs e)
        {
            NavigationVisible = true;
        }

        /// <summary>
        /// Rebuilds the displayed history from the database and returns it, resizing the list and
        /// setting the history flags to match.
        /// </summary>
        public ObservableCollection<Search_AddHouseSourceItemsModel> InitDatasFunc()
        {
            if (memberDatabase != null)
            {
                ShowHistoryLisDatas = new ObservableCollection<Search_AddHouseSourceItemsModel>();
                HistoryLisDatas = new ObservableCollection<Search_AddHouseSourceItemsModel>();

                var members = memberDatabase.GetMembers();
                // Walks the stored rows from last to first, copying each ID and text into a new
                // model, so the displayed list holds them in reverse of GetMembers order.
                for (int i = members.Count - 1; i >= 0; i--)
                {
                    Search_AddHouseSourceItemsModel search = new Search_AddHouseSourceItemsModel();
                    search.ID = members[i].ID;
                    search.HisSearchItemSre = members[i].HisSearchItemSre;
                    ShowHistoryLisDatas.Add(search);
                }


                ShowHistoryLisDatas.Reverse();
                // Fixed row height plus header and padding; for 3 entries, 3 * 45 + 44 + 10 = 189.
                LisVHeight = ShowHistoryLisDatas.Count * 45 + 44 + 10; //45item高度 44header高度 10 有时由字体导致的中间差
            }

            // The clear button and history label are shown only when both the displayed list and
            // the table have entries.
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


            return ShowHistoryLisDatas;
        }


        //搜索功能(topbar搜索按钮点击事件)
        public async void DoTopSearchBarCommdFunc()
        {
            if (!string.IsNullOrEmpty(TopSearchBarText))
            {
                if (TopSearchBarText.Trim().Length == 0)
                {
                    ShowToactIndicator("请输入搜索关键字");
                    TopSearchBarText = "";
                }
                else
                {
                    if (UIFactory.IsMatchSearchStr(TopSearchBarText.Trim()))
                    {
                        // A keyword already present in the displayed history is neither added nor
                        // stored again, but the search still runs.
                        var keyIsGetStr = ShowHistoryLisDatas.Any(x => x.HisSearchItemSre == TopSearchBarText);
                        if (!keyIsGetStr)
                        {
                            // The displayed entry holds the trimmed text, while
                            // InsertDatasToDataBaseFunc stores TopSearchBarText as it stands.
                            ShowHistoryLisDatas.Add(new Search_AddHouseSourceItemsModel
                                { HisSearchItemSre = TopSearchBarText.Trim() });
                            InsertDatasToDataBaseFunc();
                        }

                        IsShowCleanItem = true;
                        IsSeeHistoryLab = true;

                        await GetSearchResult(TopSearchBarText.Trim());
                    }
                    else
                    {
                        ShowToactIndicator("不能输入特殊字符");
                        TopSearchBarText = "";
                    }
                }
            }
            else
            {
                ShowToactIndicator("请输入搜索关键字");
            }
        }

        /// <summary>
        /// Runs the platform scanner resolved through DependencyService; a null or empty result is
        /// ignored, and any other result is shown in an action sheet with a single cancel button.
        /// </summary>
        private async void ScannerImgVGerCommandFunc()
        {
            //引用全局dependicyservice
            ITopScaning sc = DependencyService.Get<ITopScaning>();
            var scannerStr = await sc.DOTopScaningFunc();
            switch (scannerStr)
            {
                case null:
                    break;
                case "":
                    break;
                default:
                    await CoreMethods.DisplayActionSheet("扫描结果：", "取消", scannerStr);
                    break;
            }
        }

        private void CancelGerCommandFunc()
        {
            CoreMethods.PopPageModel(false, true);
        }

        //清除按钮点击事件
        private void DoClearHisLabGerCommFunc()
        {
            ShowHistoryLisDatas.Clear();
            memberDatabase.DeleteAllMember();
            IsShowCleanItem = false;
            IsSeeHistoryLab = false;
        }

        /// <summary>
        /// Stores the current search box text as a new history row through the shared member
        /// instance; DoTopSearchBarCommdFunc calls it only for a keyword not yet in the displayed
        /// history.
        /// </summary>
        private void InsertDatasToDataBaseFunc()
        {
            if (!String.IsNullOrEmpty(TopSearchBarText))
            {
                var isEquealLis = from p in ShowHistoryLisDatas
                    where p.HisSearchItemSre != TopSearchBarText
                    select p.HisSearchItemSre;

                if (!string.IsNullOrEmpty(isEquealLis.ToString()))
                {
                    member.HisSearchItemSre = TopSearchBarText;
                    memberDatabase.AddMember(member);
                }
            }
        }

        /// <summary>
        /// Re-runs a search for a history entry: fills the search box and queries without touching
        /// the stored history.
        /// </summary>
        public async void HistorySearch(string text)
        {
            TopSearchBarText = text;
            await GetSearchResult(text);
        }

        /// <summary>
        /// Marks the page busy, shows the result area on white, and asks the service for
        /// communities matching text within the current realtyType; the old results stay in the
        /// list until the response arrives.
        /// </summary>
        private async Task GetSearchResult(string text)
        {
            try
            {
                IsBusy = true;
                SearchHouseBgColor = Color.White;
                SearchHouseListVisible = true;
                // realtyType is read through .Value, so _houseSource from Init must be set with a
                // realtyType; otherwise the failure lands in the catch below.
                var model = await _houseSourceServices.GetCommunityOutputListDataFunc(
                    _houseSource.AddHouseModel.realtyType.Value, text);
                CommunityListDataModel = model;

                SearchHouseList.Clear();
                if (CommunityListDataModel != null && CommunityListDataModel.IsOK)
                {
                    foreach (var item in CommunityListDataModel.ReturnData)
                    {
                        // Each result is copied into a new DTO whose SelectedCommand points at
                        // GoNextPage, so a tap passes that DTO to it.
                        CommunityOutputDto comItem = new CommunityOutputDto()
                        {
                            CommunityID = item.CommunityID,
                            CommunityName = item.CommunityName,
                            IsLockDictionary = item.IsLockDictionary,
                            AreaID = item.AreaID,
                            AreaName = item.AreaName,
                            DistrictID = item.DistrictID,
                            DistrictName = item.DistrictName,
                            Address = item.Address
                        };
                        comItem.SelectedCommand = new Command(GoNextPage);
                        SearchHouseList.Add(comItem);
                    }
                }
                else
                {
                    // A response that is not OK leaves the list empty and shows the service's
                    // ErrorMessage.
                    await CoreMethods.DisplayAlert("", CommunityListDataModel.ErrorMessage, "确定");
                    IsBusy = false;
                }

                IsBusy = false;
                // With zero results, for example after an error response, the empty-result tip is
                // shown.
                TipVisible = SearchHouseList.Count == 0 ? true : false;
            }
            catch (Exception ex)
            {
                // On any exception only IsBusy is reset; the result area stays visible and
                // TipVisible keeps its previous value.
                IsBusy = false;
            }
        }

        /// <summary>
        /// obj is the tapped CommunityOutputDto; its district, community, area, lock flag and
        /// address are copied onto _houseSource, then the page pops and hands that same
        /// HouseApplyModel back to the previous page model. IsLockDictionary must have a value,
        /// since .Value is read.
        /// </summary>
        private void GoNextPage(object obj)
        {
            CommunityOutputDto communityDto = obj as CommunityOutputDto;
            _houseSource.AddHouseModel.districtID = communityDto.DistrictID;
            _houseSource.AddHouseModel.districtName = communityDto.DistrictName;
            _houseSource.AddHouseModel.communityName = communityDto.CommunityName;
            _houseSource.AddHouseModel.communityID = communityDto.CommunityID;
            _houseSource.AddHouseModel.areaName = communityDto.AreaName;
            _houseSource.AddHouseModel.isLock = communityDto.IsLockDictionary.Value;
            _houseSource.AddHouseModel.areaID = communityDto.AreaID;
            _houseSource.Address = communityDto.Address;

            CoreMethods.PopPageModel(_houseSource, false, true);
        }
    }
}
