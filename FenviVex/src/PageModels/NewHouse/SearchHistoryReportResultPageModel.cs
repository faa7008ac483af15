/*
 * Lists report-history results for one search text. Init turns the navigation argument into the
 * search text and calls LoadAllHistory for page 0, which asks INewHouseService for results and
 * uses the abroad endpoint when the public IsAbroad field is true. Each returned item is mapped
 * into a ReportHistory row whose commands are bound to this page model's handlers for the detail
 * page, phone calls and the project link. Rows are only ever appended to HistoryList, so a reload
 * must clear it first, as Refresnh does. HistoryListVisible and TipVisible are then set as
 * opposites from the final row count.
 */
using System;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using FreshMvvm;
using FenviVex.Services;
using FenviVex.Common;
using FenviVex.Models;
using FenviVex.Models.Common;
using FenviVex.PageModels.NewHouse;
using FenviVex.Services.AbroadHouseSource;

namespace FenviVex.PageModels.NewHouse
{
    public class SearchHistoryReportResultPageModel : BasePageModel
    {
        /// <summary>
        /// Backing list for the rows; it is created once in the constructor and then filled and
        /// cleared in place, so bindings keep the same instance.
        /// </summary>
        ObservableCollection<ReportHistory> _HistoryList;

        /// <summary>
        /// The history list.
        /// </summary>
        public ObservableCollection<ReportHistory> HistoryList
        {
            get
            {
                return _HistoryList;
            }
            set
            {
                // Equals on a collection compares references, so assigning the same instance
                // raises nothing, while a new collection with equal items still raises
                // PropertyChanged.
                if (Equals(_HistoryList, value))
                {
                    return;
                }
                _HistoryList = (ObservableCollection<ReportHistory>)value;
                RaisePropertyChanged(nameof(HistoryList));
            }
        }

        bool _HistoryListVisible;

        /// <summary>
        /// The history list visible.
        /// </summary>
        public bool HistoryListVisible
        {
            get
            {
                return _HistoryListVisible;
            }
            set
            {
                if (_HistoryListVisible == value)
                {
                    return;
                }
                _HistoryListVisible = (bool)value;
                RaisePropertyChanged(nameof(HistoryListVisible));
            }
        }

        Command _SelectedCommand;

        /// <summary>
        /// The selected command.
        /// </summary>
        public Command SelectedCommand
        {
            get
            {
                return _SelectedCommand;
            }
            set
            {
                if (Equals(_SelectedCommand, value))
                {
                    return;
                }
                _SelectedCommand = (Command)value;
                RaisePropertyChanged(nameof(SelectedCommand));
            }
        }

        Command _RefreshCommand;

        /// <summary>
        /// The refresh command.
        /// </summary>
        public Command RefreshCommand
        {
            get
            {
                return _RefreshCommand;
            }
            set
            {
                if (Equals(_RefreshCommand, value))
                {
                    return;
                }
                _RefreshCommand = (Command)value;
                RaisePropertyChanged(nameof(RefreshCommand));
            }
        }

        Command _GoSearchCommand;

        /// <summary>
        /// The go search command.
        /// </summary>
        public Command GoSearchCommand
        {
            get
            {
                return _GoSearchCommand;
            }
            set
            {
                if (Equals(_GoSearchCommand, value))
                {
                    return;
                }
                _GoSearchCommand = (Command)value;
                RaisePropertyChanged(nameof(GoSearchCommand));
            }
        }

        int _StatusCode;

        INewHouseService _newHouseReport;

        bool _TipVisible;

        /// <summary>
        /// The tip visible.
        /// </summary>
        public bool TipVisible
        {
            get
            {
                return _TipVisible;
            }
            set
            {
                if (_TipVisible == value)
                {
                    return;
                }
                _TipVisible = (bool)value;
                RaisePropertyChanged(nameof(TipVisible));
            }
        }

        string _TopSearchBarTextStr;

        /// <summary>
        /// The top search bar text.
        /// </summary>
        public string TopSearchBarTextStr
        {
            get { return _TopSearchBarTextStr; }
            set
            {
                if (string.Equals(_TopSearchBarTextStr, value, StringComparison.Ordinal))
                {
                    return;
                }

                _TopSearchBarTextStr = value;
                RaisePropertyChanged(nameof(TopSearchBarTextStr));
            }
        }

        public SearchHistoryReportResultPageModel(INewHouseService newHouseReport)
        {
            _newHouseReport = newHouseReport;
            RefreshCommand = new Command(Refresnh);
            GoSearchCommand = new Command(GoSearchCommandFunc);
            // HistoryList must exist before Init runs, because LoadAllHistory adds to it without a
            // null check.
            HistoryList = new ObservableCollection<ReportHistory>();
            _StatusCode = -1;
            // IsAbroad starts false; a caller that wants the abroad endpoint must set it after
            // construction and before Init, since Init starts the first load.
            IsAbroad = false;
        }

        public override async void Init(object initData)
        {
            base.Init(initData);
            // initData must not be null; it is turned into the search text through ToString, so a
            // string argument passes through unchanged.
            TopSearchBarTextStr = initData.ToString();

            // The first load is always page 0, and it uses the search text assigned just above.
            await LoadAllHistory(0);
        }

        void GoSearchCommandFunc()
        {
            CoreMethods.PushPageModel<SearchHistoryReportPageModel>(Animate);
        }

        void Refresnh()
        {
            // The list is cleared before reloading because LoadAllHistory only appends rows.
            IsRefresh = true;

            HistoryList.Clear();
            LoadAllHistory(0);

            IsRefresh = false;
        }

        public bool IsAbroad;

        public virtual async Task LoadAllHistory(int pageIndex)
        {
			// The footer shows its loading label until rows arrive; it is hidden only in the
			// non-empty branch below, so on an empty result it stays shown.
			IsFooterShow = true;
			FooterLabel = "加载中...";

			ShowBusyIndicator("搜索中...");

			// Both branches replace this placeholder with the service result, which may be null;
			// the check below treats null, a null items list and an empty list alike by adding
			// nothing.
			RootHistory resData = new RootHistory();
			// IsAbroad picks the endpoint; both calls take the same page index and search text.
			if (IsAbroad)
			{
				RootHistory abroadResdata = await _newHouseReport.GetAbroadSearcHistoryReportFunc(pageIndex, TopSearchBarTextStr);

				resData = abroadResdata;
			}
			else
			{
				RootHistory respData = await _newHouseReport.GetSearcHistoryReportFunc(pageIndex, TopSearchBarTextStr);

				resData = respData;
			}

            if (resData != null && resData.items != null && resData.items.Count > 0)
            {
                // Each item becomes one row appended after any existing ones; for example, three
                // items on a list that already holds two leaves five rows.
                foreach (var model in resData.items)
                {
                    // Empty text fields become "未知", and a missing client phone becomes "0".
                    // SiteManagerPhone is kept raw so its handler can detect an empty number.
                    // ReportResult uses the raw
                    // StatusName, so an empty status gives "已" alone. IsAbroadHouse captures
                    // IsAbroad per row, so the project link keeps the source the row was loaded
                    // from.
                    var r = new ReportHistory()
                    {
                        ProjectId = model.projectId,
                        StatusValue = model.statusValue,
                        PublishDate = string.IsNullOrEmpty(model.SubmissionTime) ? "未知" : model.SubmissionTime,
                        ClientName = string.IsNullOrEmpty(model.ClientName) ? "未知" : model.ClientName,
                        ClientPhone = string.IsNullOrEmpty(model.clientPhone) ? "0" : model.clientPhone,
                        ReportStatu = string.IsNullOrEmpty(model.StatusName) ? "未知" : model.StatusName,
                        ProjectName = string.IsNullOrEmpty(model.ProjectName) ? "未知" : model.ProjectName,
                        DateOfProtection = model.protectPeriod,
                        SiteManagerPhone = model.siteManagerPhone,
                        CaseManager = string.IsNullOrEmpty(model.SiteManager) ? "未知" : model.SiteManager,
                        ReportResult = string.Format("已{0}", model.StatusName),
                        IsAbroadHouse = IsAbroad,
						HouseType = string.IsNullOrEmpty(model.ProjectType) ? "未知" : model.ProjectType,
						ID = model.id,
                    };

                    // Each handler receives the tapped row as the command parameter and casts it
                    // back with as, so the parameter must be a ReportHistory.
                    r.ReportDetailCommand = new Command<object>(GoHistoryDetail);
                    r.ClientPhoneCommand = new Command<object>(ClientPhone);
                    r.SiteManagerPhoneCommand = new Command<object>(SiteManagerPhone);
                    r.CheckHouseSouseTapGerCommand = new Command<object>(CheckHouseSouseTapGerCommandFunc);

                    HistoryList.Add(r);
                }

				IsFooterShow = false;
            }

            // The busy indicator is hidden whether or not any rows were added.
            HideBusyIndicator();

			// Visibility follows the total row count, not just this page: zero rows hide the list
			// and show the tip, and any rows do the reverse.
			HistoryListVisible = HistoryList.Count == 0 ? false : true;
			TipVisible = HistoryList.Count == 0 ? true : false;
        }

        /// <summary>
        /// 案场经理： 点击跳转拨打电话
        /// </summary>
        /// <param name="obj">Object.</param>
        void SiteManagerPhone(object obj)
        {
            var item = obj as ReportHistory;

            // SiteManagerPhone is not defaulted during mapping, so an empty number is caught here
            // and an alert is shown instead of a call.
            if (string.IsNullOrEmpty(item.SiteManagerPhone))
            {
                CoreMethods.DisplayAlert("", "案场经理没有留下手机号码", "确认");
            }
            else
            {
                CallingFunc("案场经理:" + item.CaseManager, item.SiteManagerPhone);
            }
        }

        /// <summary>
        /// 客户 点击跳转拨打电话
        /// </summary>
        /// <param name="obj">Object.</param>
        void ClientPhone(object obj)
        {
            var item = obj as ReportHistory;
            // No empty check is needed because mapping replaced an empty client phone with "0", so
            // CallingFunc receives "0" in that case, labelled with the client name.
            CallingFunc("客户" + item.ClientName, item.ClientPhone);
        }

        void GoHistoryDetail(object item)
        {
            var reportHistory = item as ReportHistory;
            // The whole row is passed as the detail page's init data.
            CoreMethods.PushPageModel<ReportDetailPageModel>(reportHistory);
        }

        void CheckHouseSouseTapGerCommandFunc(object obj)
        {
            var item = obj as ReportHistory;
            // IsAbroadHouse was copied from IsAbroad when the row was built, so the detail page
            // matches the endpoint the row came from; ProjectId is used as the house id in both
            // branches.
            if (item.IsAbroadHouse)
            {
                var data = new AbroadHouseData { HouseId = item.ProjectId };
                PushPageModelUtil.GetInstance().AbroadHouseDetailPageModel(this, data, true);
            }
            else
            {
                PushPageModelUtil.GetInstance().NewHouseDetailPageModel(this, new NewHouseData(item.ProjectId), true);
            }
        }
    }
}
