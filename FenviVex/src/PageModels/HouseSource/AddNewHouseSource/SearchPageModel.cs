/*
 * Drives the keyword search page used while adding a house source: it keeps a locally stored
 * history of searched keywords, sends keywords to IHouseSourceService and lists the matching
 * communities. The constructor wires every command and loads the stored history through
 * InitDatasFunc. Init then receives the AddHouseSourceModel whose realtyType picks the scope label
 * and is sent with every search, so Init must run before any search. A typed keyword is validated,
 * added to the history and stored through memberDatabase, then GetSearchResult fills
 * SearchHouseList. Choosing a result copies its district, area and community fields into the
 * shared AddHouseSourceModel and pops back with it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using FreshMvvm;

using Xamarin.Forms;
using FenviVex.Services;
using FenviVex.Common;
using System.Runtime.CompilerServices;
using FenviVex.Models.HouseSourceModel.AddNewHouse;
using System.Collections.ObjectModel;
using Plugin.DeviceInfo;

namespace FenviVex.PageModels.HouseSource.AddNewHouseSource
{
    /// <summary>
    /// 储存已搜索过的记录
    /// </summary>
    public class SearchPageModel : BasePageModel
    {
        /// <summary>
        /// Every bindable property here follows one pattern: the setter returns early when the new
        /// value equals the stored one, so RaisePropertyChanged fires only on a real change.
        /// </summary>
        public bool IsSeeHistoryLab
        {
            set
            {
                if (isSeeHistoryLab==value)
                {
                    return;
                }
                isSeeHistoryLab = value;
                RaisePropertyChanged();
            }
            get
            {
                return isSeeHistoryLab;
            }

        }

        /// <summary>
        /// Height for the history list, recomputed by InitDatasFunc from the number of stored
        /// keywords.
        /// </summary>
        public double LisVHeight
        {
            set
            {
                if (lisVHeight == value)
                {
                    return;
                }
                lisVHeight = value;
                RaisePropertyChanged();
            }
            get
            {
                return lisVHeight;
            }

        }

        /// <summary>
        /// Text bound to the search bar; the ordinal comparison means a change of letter case alone
        /// still raises a notification.
        /// </summary>
        public string TopSearchBarText
        {
            set
            {
                
                if (String.Equals(topSearchBarText, value, StringComparison.Ordinal))
                {
                    return;
                }
                topSearchBarText = value;
                RaisePropertyChanged();
            }
            get
            {
                return topSearchBarText;
            }

        }

        public ObservableCollection<Search_AddHouseSourceItemsModel> ShowHistoryLisDatas
        {
            set
            {
                if (Equals(showHistoryLisDatas, value))
                {
                    return;
                }
                showHistoryLisDatas = value;
                RaisePropertyChanged();
            }
            get
            {
                return showHistoryLisDatas;
            }

        }

        public Command DoClearHisLabGerComm
        {
            set
            {
                if (Equals(doClearHisLabGerComm, value))
                {
                    return;
                }
                doClearHisLabGerComm = value;
                RaisePropertyChanged();
            }
            get
            {
                return doClearHisLabGerComm;
            }

        }


        public Command TopSearchBarCommd
        {
            set
            {
                if (Equals(topSearchBarCommd, value))
                {
                    return;
                }
                topSearchBarCommd = value;
                RaisePropertyChanged();
            }
            get
            {
                return topSearchBarCommd;
            }

        }

        /// <summary>
        /// Every method in this class sets IsShowCleanItem and IsSeeHistoryLab to the same value,
        /// so the clear button and the history label appear and hide together.
        /// </summary>
        public bool IsShowCleanItem
        {
            set
            {
                if (isShowCleanItem == value)
                {
                    return;
                }
                isShowCleanItem = value;
                RaisePropertyChanged();
            }
            get
            {
                return isShowCleanItem;
            }

        }

        public Command CancelGerCommand
        {
            set
            {
                if (Equals(cancelGerCommand, value))
                {
                    return;
                }
                cancelGerCommand = value;
                RaisePropertyChanged();
            }
            get
            {
                return cancelGerCommand;
            }

        }
        public Command ScannerImgVGerCommand
        {
            set
            {
                if (Equals(scannerImgVGerCommand, value))
                {
                    return;
                }
                scannerImgVGerCommand = value;
                RaisePropertyChanged();
            }
            get
            {
                return scannerImgVGerCommand;
            }

        }

        /// <summary>
        /// Starts false; after each search that does not throw it becomes true when SearchHouseList
        /// ended empty.
        /// </summary>
        public bool TipVisible
        {
            get
            {
                return tipVisible;
            }
            set
            {
                if (tipVisible == value)
                {
                    return;
                }
                tipVisible = value;
                RaisePropertyChanged();
            }
        }


        private bool isSeeHistoryLab;
        private double lisVHeight;
        private string topSearchBarText;
        private ObservableCollection<Search_AddHouseSourceItemsModel> showHistoryLisDatas;

        private Command doClearHisLabGerComm;

        private Command topSearchBarCommd;

        private bool isShowCleanItem;

        private Command cancelGerCommand;

        private Command scannerImgVGerCommand;
        private string footerLabel;
        /// <summary>
        /// History storage: InitDatasFunc reads it, InsertDatasToDataBaseFunc adds to it and
        /// DoClearHisLabGerCommFunc empties it.
        /// </summary>
        public AddHouseSourceDataBaseTab memberDatabase;
        //数据库操作对象

        public Search_AddHouseSourceItemsModel member;
        private bool tipVisible;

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
                RaisePropertyChanged();
            }
        }

        private bool navigationVisible;
        private Command returnCommand;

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
                RaisePropertyChanged();
            }
        }

        public Command ReturnCommand
        {
            get { return returnCommand; }
            set
            {
                if (Equals(returnCommand, value))
                {
                    return;
                }

                returnCommand = value;
                RaisePropertyChanged();
            }
        }
        private bool isBusy;
        private string buildType;
        /// <summary>
        /// Model shared with the previous page: Init stores it, GetSearchResult reads its
        /// realtyType and GoNextPage writes the chosen location into it.
        /// </summary>
        private FenviVex.Models.HouseSourceModel.AddNewHouse.AddHouseSourceModel _houseSource;
        private IHouseSourceService _houseSourceServices;

        public bool IsBusy
        {
            get
            {
                return isBusy;
            }
            set
            {
                if (isBusy == value)
                {
                    return;
                }
                isBusy = value;
                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// Scope label for the user; Init sets it only for the realtyType and useType pairs it
        /// recognizes, otherwise it keeps its initial null.
        /// </summary>
        public string BuildType
        {


            get
            {
                return buildType;
            }
            set
            {

                if (string.Equals(buildType, value, StringComparison.Ordinal))
                {
                    return;
                }
                buildType = value;
                RaisePropertyChanged();
            }
        }

        private ObservableCollection<SearchHouseResult> searchHouseList;
        private Color searchHouseBgColor;
        private bool searchHouseListVisible;

        public ObservableCollection<SearchHouseResult> SearchHouseList
        {
            get
            {
                return searchHouseList;
            }
            set
            {
                if (Equals(searchHouseList, value))
                {
                    return;
                }
                searchHouseList = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Transparent from the constructor until the first search, then white for as long as the
        /// page lives.
        /// </summary>
        public Color SearchHouseBgColor
        {
            get
            {
                return searchHouseBgColor;
            }
            set
            {
                if (EqualityComparer<Color>.Default.Equals(searchHouseBgColor, value))
                {
                    return;
                }
                searchHouseBgColor = value;
                RaisePropertyChanged();
            }
        }

        public bool SearchHouseListVisible
        {
            get
            {
                return searchHouseListVisible;
            }
            set
            {
                if (searchHouseListVisible == value)
                {
                    return;
                }
                searchHouseListVisible = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// InitDatasFunc runs last because it replaces ShowHistoryLisDatas with the stored history
        /// and sets the history flags from it.
        /// </summary>
        public SearchPageModel(IHouseSourceService houseServices)
        {

            TipVisible = false;
            IsSeeHistoryLab = false;
            SearchHouseListVisible = false;
            NavigationVisible = true;
            _houseSourceServices = houseServices;

            ReturnCommand = new Command(Return);
            SearchHouseList = new ObservableCollection<SearchHouseResult>();

            SearchHouseBgColor = Color.Transparent;

            member = new Search_AddHouseSourceItemsModel();
            memberDatabase = new AddHouseSourceDataBaseTab();
            ShowHistoryLisDatas = new ObservableCollection<Search_AddHouseSourceItemsModel>();

            TopSearchBarCommd = new Command(DoTopSearchBarCommdFunc);

            CancelGerCommand = new Command(CancelGerCommandFunc);

            //扫描图标 功能
            ScannerImgVGerCommand = new Command(ScannerImgVGerCommandFunc);

            DoClearHisLabGerComm = new Command(DoClearHisLabGerCommFunc);


            //初始化历史搜索数据
            InitDatasFunc();
        }

        /// <summary>
        /// initData is expected to be an AddHouseSourceModel. realtyType 1201 picks the residential
        /// or villa label for useType 0 or 1, 1202 the shop label and 1203 the office label; any
        /// other value leaves BuildType unchanged.
        /// </summary>
        public override void Init(object initData)
        {
            base.Init(initData);
            if (initData != null)
            {
                var _param = initData as AddHouseSourceModel;
                _houseSource = _param;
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
        /// Return and CancelGerCommandFunc both pop this page non-modally and animated, through
        /// FreshMvvm's PopPageModel(modal, animate) parameters.
        /// </summary>
        private void Return(object obj)
        {
            CoreMethods.PopPageModel(false, true);
        }

        /// <summary>
        /// Shows the navigation bar again every time the page appears.
        /// </summary>
        protected override void ViewIsAppearing(object sender, EventArgs e)
        {
            NavigationVisible = true;
        }

        //初始化历史搜索数据
        public ObservableCollection<Search_AddHouseSourceItemsModel> InitDatasFunc()
        {
            if (memberDatabase != null)
            {
                ShowHistoryLisDatas = memberDatabase.GetMembers();
                // Each row counts 45 and a fixed 54 is added, so 3 stored keywords give 3 * 45 +
                // 44 + 10 = 189.
                LisVHeight = (ShowHistoryLisDatas.Count) * 45 + 44 + 10;

            }

            // The clear button and the history label appear only when the shown list and a fresh
            // read of the database are both non-empty.
            if (ShowHistoryLisDatas.Count > 0 && memberDatabase.GetMembers().Count>0)
            {
                IsShowCleanItem = true;
                IsSeeHistoryLab = true;
            }
            else
            {
                IsShowCleanItem = false;
                IsSeeHistoryLab = false;
            }

            ShowHistoryLisDatas.Reverse();


            return ShowHistoryLisDatas;
        }

        public async void DoTopSearchBarCommdFunc()
        {       //处理searchbar搜索事件
            // Four outcomes: null or empty text only shows the keyword prompt; whitespace-only
            // text shows the same prompt and clears the box; text that passes
            // UIFactory.IsMatchSearchStr is recorded and searched; anything else shows the
            // special-character message and clears the box.
            if (!String.IsNullOrEmpty(TopSearchBarText))
            {
                if (TopSearchBarText.Trim().Length == 0)
                {
                    ShowToactIndicator("请输入搜索关键字");
                    TopSearchBarText = "";
                }
                else if (UIFactory.IsMatchSearchStr(TopSearchBarText.Trim()))//正则表达式判断输入字符是是否是正常字符
                {
                    //如果历史记录中没有存在，插入搜索关键字
                    bool isHasExistSearchKey = ShowHistoryLisDatas.Any(x => x.HisSearchItemSre == TopSearchBarText);
                    // The trimmed keyword is appended to the in-memory list and stored only when
                    // no history entry equals the text; the search runs either way.
                    if (!isHasExistSearchKey)
                    {
                        ShowHistoryLisDatas.Add(new Search_AddHouseSourceItemsModel
                        {
                            HisSearchItemSre = TopSearchBarText.Trim()
                        });
                        InsertDatasToDataBaseFunc();
                    }


                    IsShowCleanItem = true;
                    IsSeeHistoryLab = true;
                    // The trimmed text is sent, so "  abc " searches for "abc".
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
                ShowToactIndicator("请输入搜索关键字");
            }
        }
        /// <summary>
        /// Gets the platform ITopScaning implementation from DependencyService and awaits its scan.
        /// A null or empty result is ignored, and any other text is shown in an action sheet with a
        /// cancel button.
        /// </summary>
        private async void ScannerImgVGerCommandFunc()
        {
            //扫描图标 功能

            var scanObj = DependencyService.Get<ITopScaning>();


            var result = await scanObj.DOTopScaningFunc();


            switch (result)
            {
                case null:
                case "":
                    break;
                default:
                    await CoreMethods.DisplayActionSheet("扫描结果：", "取消", result);
                    break;
            }

        }
        private void CancelGerCommandFunc()
        {
            CoreMethods.PopPageModel(false, true);
        }
        /// <summary>
        /// Empties both the visible history and the stored history, then hides the clear button and
        /// the history label.
        /// </summary>
        private void DoClearHisLabGerCommFunc()
        {
            ShowHistoryLisDatas.Clear();
            memberDatabase.DeleteAllMember();
            IsShowCleanItem = false;
            IsSeeHistoryLab = false;
        }//清除按钮功能




        /// <summary>
        /// Stores the current search text through the single shared member instance, so
        /// HisSearchItemSre is overwritten before each AddMember call. Nothing is written when the
        /// text is null or empty.
        /// </summary>
        private void InsertDatasToDataBaseFunc()
        {
            if (!String.IsNullOrEmpty(TopSearchBarText))
            {
                //查询是否有相同的搜索记录未插入进数据池
                var datas = from p in ShowHistoryLisDatas
                            where p.HisSearchItemSre != (TopSearchBarText)
                            select p.HisSearchItemSre;

                if (!String.IsNullOrEmpty(datas.ToString()))
                {
                    member.HisSearchItemSre = TopSearchBarText;


                    memberDatabase.AddMember(member);
                }
            }
        }




        /// <summary>
        /// Reruns a search for a history keyword. The text is placed in the search bar and searched
        /// as given, without being validated or added to the history again.
        /// </summary>
        public async void HistorySearch(string text)   //搜索历史
        {
            TopSearchBarText = text;
            await GetSearchResult(text);
        }

        /// <summary>
        /// Marks the page busy and shows the white results panel, then awaits the service with the
        /// current realtyType. _houseSource must already have been set by Init.
        /// </summary>
        private async Task GetSearchResult(string text)
        {
            try
            {
                this.IsBusy = true;
                SearchHouseBgColor = Color.White;
                SearchHouseListVisible = true;
                var data =
                await _houseSourceServices.GetSearchHouseResult(false, true, _houseSource.AddHouseModel.realtyType,
                    text);

                // Old results are cleared only after the response arrives, so they stay visible
                // while the request runs.
                SearchHouseList.Clear();
                if (data != null && data.IsOK)
                {

                    foreach (var item in data.returnData)
                    {
                        var searchItemModel = new SearchHouseResult()
                        {
                            communityID = item.communityID,
                            areaID = item.areaID,
                            districtID = item.districtID,

                            districtName = item.districtName,
                            areaName = item.areaName,
                            communityName = item.communityName,
                            address = item.address,
                            isLockDictionary = item.isLockDictionary,
                            namePinyin=item.namePinyin
                        };
                        // Each row gets its own command. GoNextPage expects the command parameter
                        // to be a SearchHouseResult.
                        searchItemModel.SelectedCommand = new Command(GoNextPage);
                        SearchHouseList.Add(searchItemModel);
                    }


                }
                else
                {
                    // A null response also ends up here, and the alert text is then null because
                    // of the null-conditional access.
                    await CoreMethods.DisplayAlert("", data?.ErrorMessage, "确定");
                }
                this.IsBusy = false;

                // Also true after a failed response, because the list was already cleared.
                TipVisible = SearchHouseList.Count == 0;
            }
            catch (Exception ex)
            {
                // Any exception only resets IsBusy: no message appears, TipVisible keeps its
                // previous value and the results panel stays visible.
                this.IsBusy = false;

            }
        }

        /// <summary>
        /// Copies the chosen community's location into the shared model and pops back. The
        /// PopPageModel(data, modal, animate) overload hands _houseSource to the previous page
        /// model.
        /// </summary>
        private void GoNextPage(object obj)
        {
            var item = obj as SearchHouseResult;
            _houseSource.AddHouseModel.districtID = item.districtID;
            _houseSource.AddHouseModel.districtName = item.districtName;
            _houseSource.AddHouseModel.communityName = item.communityName;
            _houseSource.AddHouseModel.communityID = item.communityID;
            _houseSource.AddHouseModel.areaName = item.areaName;
            
            // isLockDictionary is text; bool.Parse accepts "true" or "false" in any letter case
            // and throws on anything else.
            _houseSource.AddHouseModel.isLock = bool.Parse(item.isLockDictionary);
            _houseSource.AddHouseModel.areaID = item.areaID;
            _houseSource.Address = item.address;


             CoreMethods.PopPageModel(_houseSource, false, true);

        }
    }
}
