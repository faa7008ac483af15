/*
 * Drives the keyword search page for client sources. It keeps a search history stored through
 * HouseSearchClientHistoryDBTable and hands each accepted query to
 * HouseSearchClientResultPageModel. Init takes a SearchSenderDataModel that fixes the trade type
 * (0 for renting, anything else for buying) and the realty type used by every later search. Search
 * checks TopSearchBarText, records it in the history list and the database, then pushes the result
 * page with a SendParameterModel_ClientSour. InitDatasFunc reloads the history from the database
 * at construction and each time the view appears, and derives the list height and visibility flags
 * from the loaded count.
 */
using FenviVex.Common;
using FenviVex.Models.ClientSource;
using FenviVex.PageModels.ClientSource;
using FenviVex.Pages.HouseSource.SearchClientSource;
using FenviVex.Services;
using FenviVex.Services.ClientSource;
using Newtonsoft.Json;
using SQLite;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using Xamarin.Forms;

namespace FenviVex.PageModels.HouseSource.SearchClientSource
{
    /// <summary>
    /// Page model for the search screen; history entries are HouseSearchClietnItemsModel rows
    /// carrying the query text and the trade type that was active when it was searched.
    /// </summary>
    public class HouseSearchClientPageModel : BasePageModel
    {

        private bool _IsFocused;

        /// <summary>
        /// Set to true in the constructor, so the page starts with this flag on.
        /// </summary>
        public bool IsFocused
        {
            get { return _IsFocused; }
            set
            {
                if (_IsFocused == value)
                    return;
                _IsFocused = value;
                RaisePropertyChanged("IsFocused");
            }
        }
        private double _ListVHeight;

        /// <summary>
        /// Always derived from the shown history count at 45 units per row, e.g. 3 saved searches
        /// give 135; recomputed in InitDatasFunc and ViewIsAppearing.
        /// </summary>
        public double ListVHeight
        {
            get { return _ListVHeight; }
            set
            {
                if (_ListVHeight == value)
                    return;
                _ListVHeight = value;
                RaisePropertyChanged("ListVHeight");
            }
        }

        private bool _HistoryVisible;
        /// <summary>
        /// False exactly when ShowHistoryLisDatas is empty; set by InitDatasFunc and after clearing
        /// the history.
        /// </summary>
        public bool HistoryVisible
        {
            get { return _HistoryVisible; }
            set
            {
                if (_HistoryVisible == value)
                    return;
                _HistoryVisible = value;
                RaisePropertyChanged("HistoryVisible");
            }
        }

        private string _BuildTypeStr;
        /// <summary>
        /// Summary line built by ShowBuildTypeDataFunc from the trade label and the client type
        /// string passed into Init.
        /// </summary>
        public string BuildTypeStr
        {
            get { return _BuildTypeStr; }
            set
            {
                if (String.Equals(_BuildTypeStr, value, StringComparison.Ordinal))
                    return;
                _BuildTypeStr = value;
                RaisePropertyChanged("BuildTypeStr");
            }
        }
        private ObservableCollection<HouseSearchClietnItemsModel> _ShowHistoryLisDatas;
        /// <summary>
        /// History collection the view lists; after a new search or ViewIsAppearing it is the same
        /// instance as HistoryLisDatas, so a change to one shows in the other.
        /// </summary>
        public ObservableCollection<HouseSearchClietnItemsModel> ShowHistoryLisDatas
        {
            get { return _ShowHistoryLisDatas; }
            set
            {
                if (object.Equals(_ShowHistoryLisDatas, value))
                    return;
                _ShowHistoryLisDatas = value;
                RaisePropertyChanged("ShowHistoryLisDatas");
            }
        }
        private ObservableCollection<HouseSearchClietnItemsModel> _HistoryLisDatas;
        /// <summary>
        /// Second handle on the history, loaded from the database separately in InitDatasFunc and
        /// later assigned onto ShowHistoryLisDatas.
        /// </summary>
        public ObservableCollection<HouseSearchClietnItemsModel> HistoryLisDatas
        {
            get { return _HistoryLisDatas; }
            set
            {
                if (object.Equals(_HistoryLisDatas, value))
                    return;
                _HistoryLisDatas = value;
                RaisePropertyChanged("HistoryLisDatas");
            }
        }
        private Command _DoClearHisLabGerComm;

        public Command DoClearHisLabGerComm
        {
            get { return _DoClearHisLabGerComm; }
            set
            {
                if (object.Equals(_DoClearHisLabGerComm, value))
                    return;
                _DoClearHisLabGerComm = value;
                RaisePropertyChanged("DoClearHisLabGerComm");
            }
        }
        private string _TopSearchBarText;

        /// <summary>
        /// Raw search box text; Search reads it untrimmed for history matching and the query, and
        /// clears it after every outcome except the null-or-empty case.
        /// </summary>
        public string TopSearchBarText
        {
            get { return _TopSearchBarText; }
            set
            {
                if (String.Equals(_TopSearchBarText, value, StringComparison.Ordinal))
                    return;
                _TopSearchBarText = value;
                RaisePropertyChanged("TopSearchBarText");
            }
        }
        private bool _IsShowCleanItem;
        /// <summary>
        /// Turned on only when there is history to clear, and off after DoClearHisLabGerCommFunc
        /// empties it.
        /// </summary>
        public bool IsShowCleanItem
        {
            get { return _IsShowCleanItem; }
            set
            {
                if (_IsShowCleanItem == value)
                    return;
                _IsShowCleanItem = value;
                RaisePropertyChanged("IsShowCleanItem");
            }
        }

        private Command _CancelGerCommand;

        public Command CancelGerCommand
        {
            get { return _CancelGerCommand; }
            set
            {
                if (object.Equals(_CancelGerCommand, value))
                    return;
                _CancelGerCommand = value;
                RaisePropertyChanged("CancelGerCommand");
            }
        }
        private Command _DoChaceTypeImgVGerCommand;

        public Command DoChaceTypeImgVGerCommand
        {
            get { return _DoChaceTypeImgVGerCommand; }
            set
            {
                if (object.Equals(_DoChaceTypeImgVGerCommand, value))
                    return;
                _DoChaceTypeImgVGerCommand = value;
                RaisePropertyChanged("DoChaceTypeImgVGerCommand");
            }
        }
        private double _ImgVRotation;
        public double ImgVRotation
        {
            get { return _ImgVRotation; }
            set
            {
                if (_ImgVRotation == value)
                    return;
                _ImgVRotation = value;
                RaisePropertyChanged("ImgVRotation");
            }
        }
        private string _TopSearchTypeStr;

        public string TopSearchTypeStr
        {
            get { return _TopSearchTypeStr; }
            set
            {
                if (String.Equals(_TopSearchTypeStr, value, StringComparison.Ordinal))
                    return;
                _TopSearchTypeStr = value;
                RaisePropertyChanged("TopSearchTypeStr");
            }
        }
        private int _TradeTypeNumber;
        /// <summary>
        /// Trade type copied from the init data: 0 selects the rent label and anything else the buy
        /// label; also stored on each history entry and sent as the only trade type in the result
        /// query.
        /// </summary>
        private int TradeTypeNumber
        {
            get { return _TradeTypeNumber; }
            set
            {
                if (_TradeTypeNumber == value)
                    return;
                _TradeTypeNumber = value;
                RaisePropertyChanged("TradeTypeNumber");
            }
        }

        /// <summary>
        /// Database wrapper for the history table; every insert, delete and reload in this class
        /// goes through it.
        /// </summary>
        public HouseSearchClientHistoryDBTable memberDatabase;

        /// <summary>
        /// One shared instance reused by InsertDatasToDataBaseFunc: each insert overwrites its text
        /// and trade type before passing it to AddMember.
        /// </summary>
        public HouseSearchClietnItemsModel member;

        private INewHouseService _services;
        private SearchSenderDataModel _model;
        /// <summary>
        /// Commands and both collections are created before InitDatasFunc runs, because
        /// InitDatasFunc reads memberDatabase and the Count of ShowHistoryLisDatas.
        /// </summary>
        public HouseSearchClientPageModel(INewHouseService services)
        {
            IsFocused = true;
            _services = services;
            CancelGerCommand = new Command(CancelGerCommandFunc);
            ShowHistoryLisDatas = new ObservableCollection<HouseSearchClietnItemsModel>();
            HistoryLisDatas = new ObservableCollection<HouseSearchClietnItemsModel>();
            DoClearHisLabGerComm = new Command(DoClearHisLabGerCommFunc);
            member = new HouseSearchClietnItemsModel();
            memberDatabase = new HouseSearchClientHistoryDBTable();
            InitDatasFunc();

        }
        /// <summary>
        /// Expects a SearchSenderDataModel; with null initData no labels are set and _model stays
        /// null, so Search would fail on _model.RealtyID.
        /// </summary>
        public override void Init(object initData)
        {
            base.Init(initData);
            if (initData != null)
            {
                _model = initData as SearchSenderDataModel;
                // A non-SearchSenderDataModel argument makes the cast yield null, and this line
                // then throws.
                TradeTypeNumber = _model.ClientTypeNum;
                if (TradeTypeNumber == 0)
                {
                    TopSearchTypeStr = "求租";
                }
                else
                {
                    TopSearchTypeStr = "求购";
                }
                // Must follow the label choice above, since the summary embeds TopSearchTypeStr.
                ShowBuildTypeDataFunc();
            }
        }
        private void ShowBuildTypeDataFunc()
        {
            // For example, with trade type 0 and ClientStr "住宅" the line reads "您当前搜索的范围是:
            // 求租——住宅".
            BuildTypeStr = String.Format("您当前搜索的范围是: {0}——{1}", TopSearchTypeStr, _model.ClientStr);
        }
        private void CancelGerCommandFunc()
        {
            CoreMethods.PopPageModel();
        }
        /// <summary>
        /// Null or empty text only shows a toast; whitespace-only and rejected text also show a
        /// toast and clear the box; accepted text updates history and opens the result page.
        /// </summary>
        public void Search()
        {
            if (!String.IsNullOrEmpty(TopSearchBarText))
            {
                // Text such as "   " passes the null-or-empty test but trims to nothing, so it is
                // rejected here.
                if (TopSearchBarText.Trim().Length == 0)
                {
                    ShowToactIndicator("请输入搜索关键字");
                    TopSearchBarText = "";
                    return;
                }
                // UIFactory.IsMatchSearchStr judges the trimmed text; anything it rejects goes to
                // the special-character toast below.
                if (UIFactory.IsMatchSearchStr(TopSearchBarText.Trim()))
                {
                    var model = new HouseSearchClietnItemsModel
                    {
                        HisSearchItemSre = TopSearchBarText,
                        TradeType = TradeTypeNumber
                    };
                    // Duplicates are found by exact, untrimmed text comparison, so "abc" and "abc
                    // " count as different entries.
                    if (ShowHistoryLisDatas.Any(x => x.HisSearchItemSre == TopSearchBarText) == false)
                    {
                        ShowHistoryLisDatas.Add(model);
                        // Points HistoryLisDatas at the same collection, so both properties share
                        // the new entry.
                        HistoryLisDatas = ShowHistoryLisDatas;
                        InsertDatasToDataBaseFunc();
                    }
                    else
                    {
                        // A repeated query is deleted and inserted again in the database instead
                        // of being added to the list a second time.
                        RefreshDatasToDataBaseFunc(model);
                    }
                    IsShowCleanItem = true;

                    // Carries the query to the result page: realty type, the untrimmed keyword,
                    // the single trade type, and the labels needed there.
                    var dto = new SendParameterModel_ClientSour
                    {
                        bizRealtyType = _model.RealtyID.Value,
                        likeCondition = TopSearchBarText,
                        listTradeType = new List<int?> { TradeTypeNumber },
                        sortFlag = true,
                        useType = _model.RealtyID.Value == 1301 ?  (_model.ClientStr == "住宅"?(int?)0 : (int?)1) : null,
                        typeStr = TopSearchTypeStr,
                        typeNum = TradeTypeNumber,
                    };
                    CoreMethods.PushPageModel<HouseSearchClientResultPageModel>(dto,false, Animate);
                    // Cleared only after the push and after the history insert, because
                    // InsertDatasToDataBaseFunc reads TopSearchBarText.
                    TopSearchBarText = "";
                }
                else
                {
                    ShowToactIndicator("不能输入特殊字符");
                    TopSearchBarText = "";
                    return;
                }

            }
            else
            {
                ShowToactIndicator("请输入搜索关键字");
            }
        }

        /// <summary>
        /// Delete followed by insert re-adds the same query text with the current trade type.
        /// </summary>
        private void RefreshDatasToDataBaseFunc(HouseSearchClietnItemsModel model)
        {
            memberDatabase.DeleteMember(model);
            InsertDatasToDataBaseFunc();
        }
        /// <summary>
        /// Fills both history collections from separate GetMembers calls, then derives the clean
        /// flag, height and visibility from ShowHistoryLisDatas; the returned collection is the one
        /// just assigned to ShowHistoryLisDatas.
        /// </summary>
        public ObservableCollection<HouseSearchClietnItemsModel> InitDatasFunc()
        {
            if (memberDatabase != null)
            {
                ShowHistoryLisDatas = memberDatabase.GetMembers();
                ShowHistoryLisDatas.Reverse();
                HistoryLisDatas = memberDatabase.GetMembers();
                HistoryLisDatas.Reverse();
            }
            // Requires both the loaded list and a fresh database read to be non-empty before the
            // clean item is shown.
            if (ShowHistoryLisDatas.Count > 0 && memberDatabase.GetMembers().Count > 0)
            {
                IsShowCleanItem = true;
            }
            else
            {
                IsShowCleanItem = false;
            }
            ListVHeight = ShowHistoryLisDatas.Count * 45;
            HistoryVisible = ShowHistoryLisDatas.Count == 0 ? false : true;
            return ShowHistoryLisDatas;
        }

        /// <summary>
        /// The on-screen list is cleared before the table, and HistoryVisible is recomputed right
        /// away, which gives false.
        /// </summary>
        private void DoClearHisLabGerCommFunc()
        {
            ShowHistoryLisDatas.Clear();
            HistoryVisible = ShowHistoryLisDatas.Count == 0 ? false : true;
            memberDatabase.DeleteAllMember();
            IsShowCleanItem = false;
        }
        /// <summary>
        /// Reloads history each time the page shows, so entries added by Search appear when
        /// returning from the result page.
        /// </summary>
        protected override void ViewIsAppearing(object sender, EventArgs e)
        {
            InitDatasFunc();
            // After this both properties refer to the HistoryLisDatas instance, and the height is
            // recomputed from it.
            ShowHistoryLisDatas = HistoryLisDatas;
            ShowHistoryLisDatas.Reverse();
            ListVHeight = ShowHistoryLisDatas.Count * 45;
        }

        /// <summary>
        /// Does nothing when TopSearchBarText is null or empty; otherwise writes the current text
        /// and trade type through the shared member instance.
        /// </summary>
        private void InsertDatasToDataBaseFunc()
        {
            if (!string.IsNullOrEmpty(TopSearchBarText))
            {
                var exitModel = (from p in ShowHistoryLisDatas where p.HisSearchItemSre != TopSearchBarText select p.HisSearchItemSre);
                if (!string.IsNullOrEmpty(exitModel.ToString()))
                {
                    member.HisSearchItemSre = TopSearchBarText;
                    member.TradeType = TradeTypeNumber;
                    memberDatabase.AddMember(member);
                }
            }
        }
        /// <summary>
        /// When a page pushed from here returns data, this page pops itself and passes that data,
        /// cast to ClientSourceItem, on to the page below.
        /// </summary>
        public override void ReverseInit(object returnedData)
        {
            if (returnedData != null)
            {
                var ModelContext = returnedData as ClientSourceItem;
                CoreMethods.PopPageModel(ModelContext);

            }
        }
    }
}
