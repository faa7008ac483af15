/*
 * Backs a screen that lists report history records, filtered by status tabs. The constructor wires
 * the commands, builds the tab list from the service's status call and requests page 0 with status
 * -1. Each page that comes back is mapped into ReportHistory rows, and each row gets its own
 * commands for details, calls and project view. Selected changes the filter, clears the rows,
 * bumps _loadVersion and reloads, so a response that arrives after a tab change is dropped. When a
 * page comes back empty, the footer shows the end-of-list text; on page 0 an empty-state layout
 * with status-specific text replaces the list.
 */
using System;
using System.Collections.ObjectModel;
using Xamarin.Forms;

using FenviVex.Common;
using FenviVex.Services;
using FenviVex.Models;

namespace FenviVex.PageModels.NewHouse
{
	public class HistoryPageModel : BasePageModel
	{
		public HistoryPageModel (INewHouseService newHouseReport)
		{
			_newHouseReport = newHouseReport;
			ScannTapGerComm = new Command (ScannTapGerCommFunc);
			SearchBarStackLGerCommand = new Command (SearchBarStackLGerCommandFunc);
			RefreshCommand = new Command(Refresnh);
			GoSearchCommand = new Command (SearchBarStackLGerCommandFunc);
			goBackImgVLGerCommand = new Command (goBackImgVLGerCommandFunc);
			HistoryList = new ObservableCollection<ReportHistory>();
			CategoryList = new ObservableCollection<PivotItemModel>();
			// -1 matches the Id of the leading all-status tab that RefeshStateList adds, so the
			// first load is unfiltered.
			_StatusCode = -1;
			// Neither load is awaited, so the tab list and the first page fill in whenever their
			// service calls complete, in either order.
			LoadHistoryStatuAsync ();
			LoadAllHistory(0);
			DeclarationBtnCommand = new Command (Declaration);
		}

		#region 扫描
		private async void ScannTapGerCommFunc(){
			ITopScaning m_topScaning = DependencyService.Get<ITopScaning> ();
			// A null result shows no sheet; otherwise the scanned text is offered as the sheet's
			// single option.
			var result = await m_topScaning.DOTopScaningFunc ();
			if (result != null)
				await CoreMethods.DisplayActionSheet ("扫描结果：", "取消", result);
		}
		#endregion
		private void goBackImgVLGerCommandFunc(){
			CoreMethods.PopPageModel (false, true);
		}

		protected virtual void SearchBarStackLGerCommandFunc(){
			CoreMethods.PushPageModel <SearchHistoryReportPageModel> (Animate);
		}

		protected virtual async void LoadHistoryStatuAsync(){
            RootHistoryStatu result = await _newHouseReport.GetReportHistoryStatu();
            RefeshStateList(result);
		}

		/// <summary>
		/// The all-status tab always comes first with Index 0, Id -1 and the selected colours. Each
		/// status from the service follows with Index i + 1 and the unselected colours, so a null
		/// or empty result leaves only the first tab. Tabs are appended to whatever CategoryList
		/// already holds.
		/// </summary>
		protected void RefeshStateList (RootHistoryStatu result)
		{
			CategoryList.Add (new PivotItemModel ()
				{
					Title = "全部",
					Index = 0,
					Id = -1,
					SelectedBackColor = Color.FromHex("#ffa509"),
					SelectedColor = Color.FromHex("#ffa509")
				});
			
			if (result != null && result.items != null && result.items.Count > 0) {
				for (int i = 0; i < result.items.Count; i++) {
					CategoryList.Add (new PivotItemModel () {
						Title = result.items [i].name,
						Index = i + 1,
						Id = result.items [i].id,
						SelectedColor = Color.FromHex("#333333"),
						SelectedBackColor = Color.Transparent
					});
				}
			}
		}

		/// <summary>
		/// Reloads page 0 with the current status filter. IsRefresh is set back as soon as
		/// LoadAllHistory reaches its first await, since that call is not awaited here.
		/// </summary>
		void Refresnh ()
		{
			IsRefresh = true;
			HistoryList.Clear ();
			LoadAllHistory (0);
			IsRefresh = false;
		}

        /// <summary>
        /// Shows the loading footer, then fetches one page for _StatusCode. The version is captured
        /// before the await so the later comparison can tell whether Selected ran meanwhile; for
        /// example, a load started at version 2 is discarded if a tab tap raised the version to 3.
        /// </summary>
        public virtual async void LoadAllHistory(int pageIndex)
        {
            IsFooterShow = true;
            FooterLabel = "加载中...";
            int loadVersion = _loadVersion;
            RootHistory result = await _newHouseReport.GetReportHistory(_StatusCode,pageIndex);
            // A page requested before the status tab changed belongs to the old filter.
            if (loadVersion != _loadVersion)
                return;
            RefreshListDate(result, pageIndex);
		}

		/// <summary>
		/// Called for every mapped row before it is added; the base version marks the row as not
		/// abroad, and subclasses can override it to adjust rows.
		/// </summary>
		public virtual void HistoryDetail (ReportHistory item)
		{
			item.IsAbroadHouse = false;
		}

        /// <summary>
        /// Rows are appended to HistoryList, so each page adds to the rows from earlier pages;
        /// Refresnh and Selected clear the list before they load page 0.
        /// </summary>
        protected virtual void RefreshListDate(RootHistory result, int pageIndex)
        {
            if (result != null && result.items != null && result.items.Count > 0)
            {
                isHistoryList = true;
                isNullLayout = false;
                foreach (var p in result.items)
                {
                    var model = new ReportHistory();
                    model.ProjectId = p.projectId;
                    model.StatusValue = p.statusValue;
                    model.PublishDate = string.IsNullOrEmpty(p.SubmissionTime) ? "--" : UIFactory.SetDatetime(p.SubmissionTime);
                    model.ClientName = string.IsNullOrEmpty(p.ClientName) ? "--" : p.ClientName;
                    // A missing client phone becomes "0" rather than "--", so ClientPhone never
                    // passes an empty string to CallingFunc.
                    model.ClientPhone = string.IsNullOrEmpty(p.clientPhone) ? "0" : p.clientPhone; ;
                    model.ReportStatu = string.IsNullOrEmpty(p.StatusName) ? "--" : p.StatusName;
                    // Names are cut to their first six characters: a 10-character name keeps
                    // characters 0 to 5, and a 6-character name stays whole.
                    model.ProjectName = string.IsNullOrEmpty(p.ProjectName) ? "--" : p.ProjectName.Length >= 6 ? p.ProjectName.Substring(0, 6) : p.ProjectName;
                    model.DateOfProtection = p.protectPeriod;
                    model.CaseManager = string.IsNullOrEmpty(p.SiteManager) ? "--" : p.SiteManager;
                    model.SiteManagerPhone = p.siteManagerPhone;
                    // Uses StatusName as is, so a missing status leaves only the prefix rather
                    // than "--".
                    model.ReportResult = string.Format("已{0}", p.StatusName);
                    model.HouseType = string.IsNullOrEmpty(p.ProjectType) ? "--" : p.ProjectType;
                    model.ID = p.id;
                    HistoryDetail(model);
                    model.ReportDetailCommand = new Command(GoHistoryDetail);
                    model.ClientPhoneCommand = new Command(ClientPhone);
                    model.SiteManagerPhoneCommand = new Command(SiteManagerPhone);
                    model.CheckHouseSouseTapGerCommand = new Command(CheckHouseSouseTapGerCommandFunc);
                    HistoryList.Add(model);
                }

                IsFooterShow = false;
            }
            else
            {
                // A null or empty page always shows the end-of-list footer. The empty-state layout
                // is only set on page 0, so running out of rows on a later page keeps the loaded
                // list visible.
                IsFooterShow = true;
                FooterLabel = "没有更多";
				// Status -1 and status 1 each get their own text with no second line. Statuses 2
				// to 6 share one message split over two labels. Any other status code sets no
				// empty-state fields.
				if (_StatusCode == -1 && pageIndex == 0) {
					isHistoryList = false;
					isNullLayout = true;
					nullListLabelText = "您暂无任何报备,加油哦!";
					isnullListLabelTText = false;
					DeclarationBtnText = "立即报备";
				}
				if (_StatusCode == 1 && pageIndex == 0) {
					isHistoryList = false;
					isNullLayout = true;
					nullListLabelText = "您还没有相关订单! 报备多多,奖励多多哦!";
					isnullListLabelTText = false;
					DeclarationBtnText = "去看看";
				}
				if (_StatusCode == 2 && pageIndex == 0) {
					isHistoryList = false;
					isNullLayout = true;
					nullListLabelText = "您还没有相关报备内容~带看成";
					isnullListLabelTText = true;
					nullListLabelTText = "功,会有丰厚的佣金奖励哟~";
					DeclarationBtnText = "去看看";
				}
				if (_StatusCode == 3 && pageIndex == 0) {
					isHistoryList = false;
					isNullLayout = true;
					nullListLabelText = "您还没有相关报备内容~带看成";
					isnullListLabelTText = true;
					nullListLabelTText = "功,会有丰厚的佣金奖励哟~";
					DeclarationBtnText = "去看看";
				}
				if (_StatusCode == 4 && pageIndex == 0) {
					isHistoryList = false;
					isNullLayout = true;
					nullListLabelText = "您还没有相关报备内容~带看成";
					isnullListLabelTText = true;
					nullListLabelTText = "功,会有丰厚的佣金奖励哟~";
					DeclarationBtnText = "去看看";
				}
				if (_StatusCode == 5 && pageIndex == 0) {
					isHistoryList = false;
					isNullLayout = true;
					nullListLabelText = "您还没有相关报备内容~带看成";
					isnullListLabelTText = true;
					nullListLabelTText = "功,会有丰厚的佣金奖励哟~";
					DeclarationBtnText = "去看看";
				}
				if (_StatusCode == 6 && pageIndex == 0) {
					isHistoryList = false;
					isNullLayout = true;
					nullListLabelText = "您还没有相关报备内容~带看成";
					isnullListLabelTText = true;
					nullListLabelTText = "功,会有丰厚的佣金奖励哟~";
					DeclarationBtnText = "去看看";
				}
            }
        }

		protected virtual void Declaration(){
			CoreMethods.PopPageModel (false, true);
		}

        #region 打电话
        private void SiteManagerPhone(object obj)
        {
            var model = obj as ReportHistory;
            // Rows without a site manager number get an alert instead of a call.
            if (string.IsNullOrEmpty(model.SiteManagerPhone))
            {
                CoreMethods.DisplayAlert("", "案场经理没有留下手机号码", "确认");
                return;
            }
            CallingFunc("", model.SiteManagerPhone);
        }

        private void ClientPhone(object obj)
        {
            var model = obj as ReportHistory;
            CallingFunc("", model.ClientPhone);
        }

        protected virtual void GoHistoryDetail(object item)
        {
            var model = item as ReportHistory;
            // Passes the row itself as init data to the detail page.
            CoreMethods.PushPageModel<ReportDetailPageModel>(model, false, Animate);
        }

        protected virtual void CheckHouseSouseTapGerCommandFunc(object obj)
        {
			var model = obj as ReportHistory;
            // Opens the project's detail page by ProjectId through the shared navigation helper.
            PushPageModelUtil.GetInstance().NewHouseDetailPageModel(this, new NewHouseData(model.ProjectId),true);
        }
        #endregion

        /// <summary>
        /// 报备流程下面选项卡
        /// </summary>
        public void Selected (PivotItemModel item)
        {
            // The tapped tab is highlighted first. The loop then resets every tab with a different
            // Id, so only the tapped one keeps the selected colours.
            item.SelectedColor = Color.FromHex ("#ffa509");
            item.SelectedBackColor = Color.FromHex ("#ffa509");
            foreach (var p in CategoryList) {
				if (item.Id != p.Id) {
					p.SelectedColor = Color.FromHex ("#333333");
					p.SelectedBackColor = Color.Transparent;
				}
            }
            // Clearing before the reload keeps rows of the old filter from mixing with the new
            // one.
            HistoryList.Clear ();
			// Incremented before the new load starts, so any load still running for the previous
			// status is discarded when it returns.
			_loadVersion++;
			// Throws InvalidOperationException if the tab's Id is null; every tab built by
			// RefeshStateList sets one.
			_StatusCode = item.Id.Value;
            LoadAllHistory(0);
        }

		protected INewHouseService _newHouseReport;
		/// <summary>
		/// -1 means all statuses; otherwise it holds a status id taken from a tab. It selects both
		/// the service query and the empty-state text.
		/// </summary>
		protected int _StatusCode;
		/// <summary>
		/// Counts tab changes; only Selected increments it, and LoadAllHistory compares against it.
		/// </summary>
		protected int _loadVersion;

		#region 声明
		/// <summary>
		/// 声明报备
		/// </summary>
		private string _nullListLabelText;
		public string nullListLabelText {
			get { return _nullListLabelText; }
			set {
				// The ordinal comparison skips the change notification when the text is the same.
				if (string.Equals (_nullListLabelText, value, StringComparison.Ordinal))
					return;
				_nullListLabelText = value;
				RaisePropertyChanged ("nullListLabelText");
			}
		}

		private string _nullListLabelTText;
		public string nullListLabelTText {
			get { return _nullListLabelTText; }
			set {
				if (string.Equals (_nullListLabelTText, value, StringComparison.Ordinal))
					return;
				_nullListLabelTText = value;
				RaisePropertyChanged ("nullListLabelTText");
			}
		}

		private bool _isnullListLabelTText;
		/// <summary>
		/// Shows the second empty-state line; only status codes 2 to 6 turn it on.
		/// </summary>
		public bool isnullListLabelTText {
			get { return _isnullListLabelTText; }
			set {
				if (_isnullListLabelTText == value)
					return;
				_isnullListLabelTText = value;
				RaisePropertyChanged ("isnullListLabelTText");
			}
		}
		/// <summary>
		/// 声明报备
		/// </summary>
		private string _declarationBtnText;
		public string DeclarationBtnText {
			get { return _declarationBtnText; }
			set {
				if (string.Equals (_declarationBtnText, value, StringComparison.Ordinal))
					return;
				_declarationBtnText = value;
				RaisePropertyChanged ("DeclarationBtnText");
			}
		}
			

		private Command _declarationBtnCommand;
		public Command DeclarationBtnCommand {
			get { return _declarationBtnCommand; }
			set {
				if (object.Equals (_declarationBtnCommand, value))
					return;
				_declarationBtnCommand = value;
				RaisePropertyChanged ("DeclarationBtnCommand");
			}
		}
		#endregion

		#region 无数据点击
		private bool _isNullLayout;
		/// <summary>
		/// RefreshListDate always sets isNullLayout and isHistoryList as opposites.
		/// </summary>
		public bool isNullLayout {
			get { return _isNullLayout; }
			set {
				if (_isNullLayout == value)
					return;
				_isNullLayout = value;

				RaisePropertyChanged ("isNullLayout");
			}
		}

		private bool _isHistoryList;
		public bool isHistoryList {
			get { return _isHistoryList; }
			set {
				if (_isHistoryList == value)
					return;
				_isHistoryList = value;

				RaisePropertyChanged ("isHistoryList");
			}
		}
			
		#endregion

		ObservableCollection<ReportHistory> _HistoryList;

		/// <summary>
		/// The list is changed in place with Add and Clear rather than replaced, so this setter
		/// only notifies on the constructor's assignment.
		/// </summary>
		public ObservableCollection<ReportHistory> HistoryList {
			get { return _HistoryList; }
			set {
				if (object.Equals (_HistoryList, value))
					return;
				_HistoryList = value;
				RaisePropertyChanged ("HistoryList");
			}
		}

		ObservableCollection<PivotItemModel> _CategoryList;

		public ObservableCollection<PivotItemModel> CategoryList {
			get { return _CategoryList; }
			set {
				if (object.Equals (_CategoryList, value))
					return;
				_CategoryList = value;
				RaisePropertyChanged ("CategoryList");
			}
		}

		#region 初始化点击箭头添加点击操作
		private Command _selectedCommand;
		public Command SelectedCommand {
			get { return _selectedCommand; }
			set {
				if (object.Equals (_selectedCommand, value))
					return;
				_selectedCommand = value;
				RaisePropertyChanged ("SelectedCommand");
			}
		}

		#endregion

		#region 刷新
		private Command _refreshCommand;
		public Command RefreshCommand {
			get { return _refreshCommand; }
			set {
				if (object.Equals (_refreshCommand, value))
					return;
				_refreshCommand = value;
				RaisePropertyChanged ("RefreshCommand");
			}
		}
		#endregion

		#region 搜索

		private Command _goSearchCommand;

		public Command GoSearchCommand {
			get { return _goSearchCommand; }
			set {
				if (object.Equals (_goSearchCommand, value))
					return;
				_goSearchCommand = value;
				RaisePropertyChanged ("GoSearchCommand");
			}
		}

		private Command _goBackImgVLGerCommand;

		public Command goBackImgVLGerCommand {
			get { return _goBackImgVLGerCommand; }
			set {
				if (object.Equals (_goBackImgVLGerCommand, value))
					return;
				_goBackImgVLGerCommand = value;
				RaisePropertyChanged ("goBackImgVLGerCommand");
			}
		}

		private Command _scannTapGerComm;

		public Command ScannTapGerComm {
			get { return _scannTapGerComm; }
			set {
				if (object.Equals (_scannTapGerComm, value))
					return;
				_scannTapGerComm = value;
				RaisePropertyChanged ("ScannTapGerComm");
			}
		}

		private Command _searchBarStackLGerCommand;

		public Command SearchBarStackLGerCommand {
			get { return _searchBarStackLGerCommand; }
			set {
				if (object.Equals (_searchBarStackLGerCommand, value))
					return;
				_searchBarStackLGerCommand = value;
				RaisePropertyChanged ("SearchBarStackLGerCommand");
			}
		}
		#endregion
	}
}
