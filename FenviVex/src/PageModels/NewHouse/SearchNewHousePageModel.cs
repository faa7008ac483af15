/*
 * Drives the new-house search entry page: it holds the search box text, a history list loaded from
 * a local MemberDatabase, and a scope label from the PivotItemModel passed to Init. Search
 * validates the box text, records it on screen and in the database, and pushes
 * SearchHouseResultPageModel with a SearchInput whose RelatyType comes from _model.Id when
 * present; SearchHot and HistorySearch push the same page without validation or recording.
 * InitDatasFunc rebuilds the shown history as up to ten entries, newest first, and sizes the list
 * from its count; it runs in the constructor and again each time the view appears. Clearing
 * empties both the list and the database.
 */
using System;
using Acr.UserDialogs;
using Xamarin.Forms;
using System.Linq;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using FenviVex.Services;
using FenviVex.Pages.NewHouse;
using FenviVex.Models.NewHouse;
using FenviVex.Common;
using FenviVex.Models;


namespace FenviVex.PageModels.NewHouse
{
    public class SearchNewHousePageModel : BasePageModel
    {
        /// <summary>
        /// Height for the history list, computed from its row count by InitDatasFunc and
        /// ViewIsAppearing.
        /// </summary>
        double _ListVHeight;

        /// <summary>
        /// The list vheight.
        /// </summary>
        public double ListVHeight
        {
            get
            {
                return _ListVHeight;
            }
            set
            {
                if (_ListVHeight == value)
                {
                    return;
                }
                _ListVHeight = (double)value;
                RaisePropertyChanged(nameof(ListVHeight));
            }
        }

        /// <summary>
        /// Holds the scope label text built in Init from the PivotItemModel title.
        /// </summary>
        String _BuildType;

        /// <summary>
        /// The build type.
        /// </summary>
        public string BuildType
        {
            get { return _BuildType; }
            set
            {
                if (string.Equals(_BuildType, value, StringComparison.Ordinal))
                {
                    return;
                }

                _BuildType = value;
                RaisePropertyChanged(nameof(BuildType));
            }
        }

        /// <summary>
        /// Replaced by InitDatasFunc with a new collection, so the setter raises PropertyChanged on
        /// each rebuild.
        /// </summary>
        ObservableCollection<SearchItemsModel> _ShowHistoryLisDatas;

        /// <summary>
        /// The show history lis datas.
        /// </summary>
        public ObservableCollection<SearchItemsModel> ShowHistoryLisDatas
        {
            get
            {
                return _ShowHistoryLisDatas;
            }
            set
            {
                if (Equals(_ShowHistoryLisDatas, value))
                {
                    return;
                }
                _ShowHistoryLisDatas = (ObservableCollection<SearchItemsModel>)value;
                RaisePropertyChanged(nameof(ShowHistoryLisDatas));
            }
        }



        Command _DoClearHisLabGerComm;

        /// <summary>
        /// The do clear his lab ger comm.
        /// </summary>
        public Command DoClearHisLabGerComm
        {
            get
            {
                return _DoClearHisLabGerComm;
            }
            set
            {
                if (Equals(_DoClearHisLabGerComm, value))
                {
                    return;
                }
                _DoClearHisLabGerComm = (Command)value;
                RaisePropertyChanged(nameof(DoClearHisLabGerComm));
            }
        }

        Command _TopSearchBarCommd;

        /// <summary>
        /// The top search bar commd.
        /// </summary>
        public Command TopSearchBarCommd
        {
            get
            {
                return _TopSearchBarCommd;
            }
            set
            {
                if (Equals(_TopSearchBarCommd, value))
                {
                    return;
                }
                _TopSearchBarCommd = (Command)value;
                RaisePropertyChanged(nameof(TopSearchBarCommd));
            }
        }

        String _TopSearchBarText;

        /// <summary>
        /// The top search bar text.
        /// </summary>
        public string TopSearchBarText
        {
            get { return _TopSearchBarText; }
            set
            {
                if (string.Equals(_TopSearchBarText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _TopSearchBarText = value;
                RaisePropertyChanged(nameof(TopSearchBarText));
            }
        }


        /// <summary>
        /// Search, InitDatasFunc and DoClearHisLabGerCommFunc set this flag and isHisSearchLab to
        /// the same value.
        /// </summary>
        bool _IsShowCleanItem;

        /// <summary>
        /// The is show clean item.
        /// </summary>
        public bool IsShowCleanItem
        {
            get
            {
                return _IsShowCleanItem;
            }
            set
            {
                if (_IsShowCleanItem == value)
                {
                    return;
                }
                _IsShowCleanItem = (bool)value;
                RaisePropertyChanged(nameof(IsShowCleanItem));
            }
        }


        bool _isHisSearchLab;

        /// <summary>
        /// The is his search lab.
        /// </summary>
        public bool isHisSearchLab
        {
            get
            {
                return _isHisSearchLab;
            }
            set
            {
                if (_isHisSearchLab == value)
                {
                    return;
                }
                _isHisSearchLab = (bool)value;
                RaisePropertyChanged(nameof(isHisSearchLab));
            }
        }

        Command _CancelGerCommand;

        /// <summary>
        /// The cancel ger command.
        /// </summary>
        public Command CancelGerCommand
        {
            get
            {
                return _CancelGerCommand;
            }
            set
            {
                if (Equals(_CancelGerCommand, value))
                {
                    return;
                }
                _CancelGerCommand = (Command)value;
                RaisePropertyChanged(nameof(CancelGerCommand));
            }
        }

        Command _ScannerImgVGerCommand;

        /// <summary>
        /// The scanner image v ger command.
        /// </summary>
        public Command ScannerImgVGerCommand
        {
            get
            {
                return _ScannerImgVGerCommand;
            }
            set
            {
                if (Equals(_ScannerImgVGerCommand, value))
                {
                    return;
                }
                _ScannerImgVGerCommand = (Command)value;
                RaisePropertyChanged(nameof(ScannerImgVGerCommand));
            }
        }

        /// <summary>
        /// Local store of past searches; it is created in the constructor and read by
        /// InitDatasFunc.
        /// </summary>
        public MemberDatabase memberDatabase;

        /// <summary>
        /// One shared instance whose text is overwritten and passed to AddMember on every recorded
        /// search.
        /// </summary>
        public SearchItemsModel member;

        INewHouseService _services;

        public SearchNewHousePageModel(INewHouseService services)
        {
            _services = services;
            // InitDatasFunc at the end of the constructor overwrites this according to whether any
            // history is stored.
            isHisSearchLab = true;

            TopSearchBarCommd = new Command(Search);

            ShowHistoryLisDatas = new ObservableCollection<SearchItemsModel>();

            CancelGerCommand = new Command(CancelGerCommandFunc);

            ScannerImgVGerCommand = new Command(ScannerImgVGerCommandFunc);

            DoClearHisLabGerComm = new Command(DoClearHisLabGerCommFunc);

            member = new SearchItemsModel();

            // The database must exist before InitDatasFunc runs below, since that call reads from
            // it.
            memberDatabase = new MemberDatabase();

            InitDatasFunc();
        }

       async void LoadHotSearch()
        {
        }

        async void ScannerImgVGerCommandFunc()
        {
            // DependencyService returns the platform's ITopScaning implementation; a null scan
            // result shows nothing.
            var scaning = Xamarin.Forms.DependencyService.Get<ITopScaning>();

            string result = await scaning.DOTopScaningFunc();

            if (result != null)
            {
                await CoreMethods.DisplayActionSheet("扫描结果：", result, "取消");
            }
        }

        void CancelGerCommandFunc()
        {
            CoreMethods.PopPageModel(false, true);
        }

        public async void Search()
        {

            // Null or empty text only shows a toast; text of spaces such as "   " shows a toast
            // and clears the box; accepted text is recorded and searched; rejected text shows
            // "不能输入特殊字符" and clears the box.
            if (!string.IsNullOrEmpty(TopSearchBarText))
            {
                if (TopSearchBarText.Trim().Length == 0)
                {
                    await ShowToactIndicator("请输入搜索关键字");

                    TopSearchBarText = "";
                }
                else if (UIFactory.IsMatchSearchStr(TopSearchBarText.Trim()))
                {
                    // The trimmed text is appended at the end of the on-screen list; it moves to
                    // the top only when InitDatasFunc rebuilds the list as the view next appears.
                    ShowHistoryLisDatas.Add(new SearchItemsModel { HisSearchItemSre = TopSearchBarText.Trim() });

                    // This must run before the box is cleared below, because it reads
                    // TopSearchBarText; it stores the untrimmed text, while the list above got the
                    // trimmed form.
                    InsertDatasToDataBaseFunc();

                    IsShowCleanItem = true;
                    isHisSearchLab = true;

                    var input = new SearchInput();
                    input.Filter = TopSearchBarText.Trim();
                    // RelatyType is copied only when Init received a PivotItemModel with an Id;
                    // otherwise it keeps its default.
                    if (_model != null)
                    {
                        if (_model.Id.HasValue)
                        {
                            input.RelatyType = _model.Id.Value;
                        }
                    }
                    CoreMethods.PushPageModel<SearchHouseResultPageModel>(input, false, Animate);

                    TopSearchBarText = "";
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

        PivotItemModel _model;

        /// <summary>
        /// initData is expected to be a PivotItemModel; it sets the scope label here and later
        /// supplies RelatyType for every search.
        /// </summary>
        public override void Init(object initData)
        {
            base.Init(initData);

            if (initData != null)
            {
                _model = initData as PivotItemModel;
                BuildType = string.Format("您当前搜索的范围是:{0}",_model.Title);
            }
        }

        public void SearchHot(string keyword)
        {
            // Unlike Search, this neither checks the keyword nor records it in the history.
            var input = new SearchInput();
            input.Filter = keyword;
            if (_model != null)
            {
                if (_model.Id.HasValue)
                {
                    input.RelatyType = _model.Id.Value;
                }
            }
            CoreMethods.PushPageModel<SearchHouseResultPageModel>(input, false, Animate);
        }

        public void HistorySearch(string text)
        {
            var input = new SearchInput();
            input.Filter = text;
            if (_model != null)
            {
                if (_model.Id.HasValue)
                {
                    input.RelatyType = _model.Id.Value;
                }
            }
            CoreMethods.PushPageModel<SearchHouseResultPageModel>(input, false, Animate);
        }

        public ObservableCollection<SearchItemsModel> InitDatasFunc()
        {
            // The list comes from the database each time, so anything appended on screen is
            // replaced by the stored entries.
            if (memberDatabase != null)
            {
                ShowHistoryLisDatas = memberDatabase.GetMembers();
            }

            // History counts as present only when the loaded list and a second database read are
            // both non-empty; otherwise both flags are turned off.
            if (ShowHistoryLisDatas != null && ShowHistoryLisDatas.Count > 0 && memberDatabase.GetMembers().Count > 0)
            {
                IsShowCleanItem = true;
                isHisSearchLab = true;

                var list = new ObservableCollection<SearchItemsModel>();

                // Walks the stored entries from last to first and stops at ten, so 15 stored
                // entries show entries 15 down to 6.
                for (int i = ShowHistoryLisDatas.Count; i > 0; i--)
                {
                    list.Add(ShowHistoryLisDatas[i - 1]);
                    if (list.Count >= 10)
                    {
                        break;
                    }
                }

                ShowHistoryLisDatas = list;
            }
            else
            {
                IsShowCleanItem = false;
                isHisSearchLab = false;
            }

            // Each row adds 45 to a fixed 54, so ten rows give 504 and an empty list gives 54.
            ListVHeight = ShowHistoryLisDatas.Count * 45 + 44 + 10 ;

            return ShowHistoryLisDatas;
        }

        void DoClearHisLabGerCommFunc()
        {
            // Both the on-screen list and the database are emptied, so the history stays empty
            // when the view appears again.
            ShowHistoryLisDatas.Clear();

            memberDatabase.DeleteAllMember();

            IsShowCleanItem = false;

            isHisSearchLab = false;
        }

        protected override void ViewIsAppearing(object sender, EventArgs e)
        {
            base.ViewIsAppearing(sender, e);

            LoadHotSearch();

            // Reloading on each appearance picks up searches recorded before navigating to the
            // results page, now shown newest first.
            InitDatasFunc();

            ListVHeight = ShowHistoryLisDatas.Count * 45 + 44 + 10;
        }

        protected override void ViewIsDisappearing(object sender, EventArgs e)
        {
            base.ViewIsDisappearing(sender, e);

        }

        void InsertDatasToDataBaseFunc()
        {
            if (!string.IsNullOrEmpty(TopSearchBarText))
            {
                var _strItems = from p in ShowHistoryLisDatas
                                where p.HisSearchItemSre != TopSearchBarText
                                select p.HisSearchItemSre;

                if (!string.IsNullOrEmpty(_strItems.ToString()))
                {
                    // The shared member instance gets the untrimmed box text and is added after a
                    // delete by the same text.
                    memberDatabase.DeleteMemberByName(TopSearchBarText);

                    member.HisSearchItemSre = TopSearchBarText;
                    memberDatabase.AddMember(member);
                }
            }
        }
    }
}
