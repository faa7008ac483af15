/*
 * Keeps a local history of report searches and lets the user start a new search from it. Each time
 * the view appears, InitDatasFunc loads the stored entries from HistoryReportSearchDataBase. It
 * keeps at most ten whose IsAbroad matches the page's IsAbroad field, taking them from the end of
 * the stored list backward, and sizes the list view from the count. The search command validates
 * the typed text, saves it and pushes either the abroad or the domestic result page with the
 * trimmed text. Tapping a history entry pushes the same page without saving, and the clear command
 * wipes both the shown list and the store.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;
using FenviVex.Common;
using FenviVex.Models;
using FenviVex.Services;
using FenviVex.Pages.NewHouse;

namespace FenviVex.PageModels.NewHouse
{
    public class SearchHistoryReportPageModel : BasePageModel
    {
		/// <summary>
		/// The height of the history list view, derived as count * 45 + 44 + 10. For 3 entries that
		/// is 135 + 54 = 189.
		/// </summary>
		private double _ListVHeight;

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

		private string _TopSearchBarText;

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

		private ObservableCollection<SearchReportItemsModel> _ShowHistoryLisDatas;
        /// <summary>
        /// 搜索清单
        /// </summary>
        /// <value>The show history lis datas.</value>
		public ObservableCollection<SearchReportItemsModel> ShowHistoryLisDatas
		{
			get { return _ShowHistoryLisDatas; }
			set
			{
				if (Object.Equals(_ShowHistoryLisDatas, value))
					return;
				_ShowHistoryLisDatas = value;
				RaisePropertyChanged("ShowHistoryLisDatas");
			}
		}

		private ObservableCollection<SearchReportItemsModel> _DefaultHistoryLisDatas;
        /// <summary>
        /// 默认搜素
        /// </summary>
        /// <value>The default history lis datas.</value>
		public ObservableCollection<SearchReportItemsModel> DefaultHistoryLisDatas
		{
			get { return _DefaultHistoryLisDatas; }
			set
			{
				if (Object.Equals(_DefaultHistoryLisDatas, value))
					return;
				_DefaultHistoryLisDatas = value;
				RaisePropertyChanged("DefaultHistoryLisDatas");
			}
		}

        private Command _DoClearHisLabGerComm;

        /// <summary>
        /// 清空
        /// </summary>
        public Command DoClearHisLabGerComm
        {
            get
            {
                return _DoClearHisLabGerComm;
            }
            set
            {
                if (Object.Equals(_DoClearHisLabGerComm, value))
                    return;
                _DoClearHisLabGerComm = value;
                RaisePropertyChanged("DoClearHisLabGerComm");
            }
        }

        private Command _TopSearchBarCommd;

        /// <summary>
        /// 搜索
        /// </summary>
        public Command TopSearchBarCommd
        {
            get
            {
                return _TopSearchBarCommd;
            }
            set
            {
                if (Object.Equals(_TopSearchBarCommd, value))
                    return;
                _TopSearchBarCommd = value;
                RaisePropertyChanged("TopSearchBarCommd");
            }
        }

        /// <summary>
        /// InitDatasFunc, the search command and the clear command always set this together with
        /// isHisSearchLab.
        /// </summary>
        private bool _IsShowCleanItem;
        /// <summary>
        /// 是否显示清除按钮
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
                    return;
                _IsShowCleanItem = value;
                RaisePropertyChanged("IsShowCleanItem");
            }
        }

        private bool _isHisSearchLab;

        /// <summary>
        /// icon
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
                    return;
                _isHisSearchLab = value;
                RaisePropertyChanged("isHisSearchLab");
            }
        }

        private Command _CancelGerCommand;

        public Command CancelGerCommand
        {
            get
            {
                return _CancelGerCommand;
                
            }
            set
            {
                if (Object.Equals(_CancelGerCommand, value))
                    return;
                _CancelGerCommand = value;
                RaisePropertyChanged("CancelGerCommand");
            }
        }

        private Command _ScannerImgVGerCommand;

        public Command ScannerImgVGerCommand
        {
            get
            {
                return _ScannerImgVGerCommand;
                
            }
            set
            {
                if (Object.Equals(_ScannerImgVGerCommand, value))
                    return;
                _ScannerImgVGerCommand = value;
                RaisePropertyChanged("ScannerImgVGerCommand");
            }
        }

        /// <summary>
        /// The store for search history entries. It is created once per page model and read on
        /// every appearance.
        /// </summary>
        public HistoryReportSearchDataBase memberDatabase;//清单对象


        /// <summary>
        /// A single entry object reused for every save. Its text and IsAbroad are overwritten
        /// before each AddMember call.
        /// </summary>
        public SearchReportItemsModel member;

		//是否为国外
		public bool IsAbroad;

        /// <summary>
        /// Initializes a new instance of the SearchHistoryReportPageModel class.
        /// </summary>
        public SearchHistoryReportPageModel()
        {
            //默认显示
			isHisSearchLab = true;
            // Defaults to domestic. This flag decides which stored entries are listed and which
            // result page a search opens.
            IsAbroad = false;
            member = new SearchReportItemsModel();
            memberDatabase = new HistoryReportSearchDataBase(); 

            ShowHistoryLisDatas = new ObservableCollection<SearchReportItemsModel>();
            DefaultHistoryLisDatas = new ObservableCollection<SearchReportItemsModel>();

            TopSearchBarCommd = new Command(DoTopSearchBarCommdFunc); 
            CancelGerCommand = new Command(CancelGerCommandFunc);
            ScannerImgVGerCommand = new Command(ScannerImgVGerCommandFunc);
            DoClearHisLabGerComm = new Command(DoClearHisLabGerCommFunc);
        }




        /// <summary>
        /// Rebuilds the shown list and returns it. The filter step runs only when the store has
        /// entries; otherwise the loaded list is shown as it is.
        /// </summary>
        public ObservableCollection<SearchReportItemsModel> InitDatasFunc()
        {
            if (memberDatabase != null)
            {
                //加载数据
                ShowHistoryLisDatas = memberDatabase.GetMembers();
            }
            // Calls GetMembers a second time to confirm that the store itself is not empty.
            if (ShowHistoryLisDatas.Count > 0 && memberDatabase.GetMembers().Count > 0 &&
                ShowHistoryLisDatas != null && ShowHistoryLisDatas.Count > 0)
            {
                
                DefaultHistoryLisDatas.Clear();

                // Walks the loaded list from its last element to its first, so stored a, b, c that
                // all match become c, b, a. Entries for the other region are skipped, and the walk
                // stops once ten have been collected.
                for (int i = ShowHistoryLisDatas.Count; i > 0 ; i--)
                {
					if (ShowHistoryLisDatas[i - 1].IsAbroad == IsAbroad)
					{
						DefaultHistoryLisDatas.Add(ShowHistoryLisDatas[i - 1]);
						if (DefaultHistoryLisDatas.Count >= 10)
						{
							break;
						}
					}
                }

				// After this assignment ShowHistoryLisDatas and DefaultHistoryLisDatas are the
				// same collection object, so clearing one, as the clear command does, empties
				// both.
				ShowHistoryLisDatas.Clear();
                ShowHistoryLisDatas = DefaultHistoryLisDatas;
            }

            // Both flags follow whether anything remains to show.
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
			ShowHistoryLisDatas.Reverse();
            //重新设定
            ListVHeight = ShowHistoryLisDatas.Count * 45 + 44 + 10;
            return ShowHistoryLisDatas;
        }

        /// <summary>
        /// Runs on every appearance, so a search saved before the result page was pushed shows up
        /// in the list when the user comes back.
        /// </summary>
        protected override void ViewIsAppearing(object sender, EventArgs e)
        {
            base.ViewIsAppearing(sender, e);
            InitDatasFunc();
            ListVHeight = ShowHistoryLisDatas.Count * 45 + 44 + 10;
        }

        /// <summary>
        /// Checks in order for null or empty text, whitespace-only text, and then
        /// UIFactory.IsMatchSearchStr on the trimmed text. Each failure shows a toast, and the last
        /// two also clear the bar.
        /// </summary>
        public void DoTopSearchBarCommdFunc()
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
                    var IsSearchStr = UIFactory.IsMatchSearchStr(TopSearchBarText.Trim());
                    if (IsSearchStr)
                    {
                        // The list is refreshed before the new entry is saved, so the entry
                        // appears only at the next refresh, for example when the page reappears.
                        InitDatasFunc();
                        // Must run before the bar is cleared below, because it reads
                        // TopSearchBarText.
                        InsertDatasToDataBaseFunc();
                        //默认显示
                        IsShowCleanItem = true;
                        isHisSearchLab = true;
						if (IsAbroad)
						{
							// Both result pages receive the trimmed query and are pushed non-modal
							// and animated.
							CoreMethods.PushPageModel<AbroadHouseSource.Report.AbroadReportSearchResultPageModel>(TopSearchBarText.Trim(), false, true);
						}
						else
						{
							CoreMethods.PushPageModel<SearchHistoryReportResultPageModel>(TopSearchBarText.Trim(), false, true);
						}
                        TopSearchBarText = "";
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
        /// Scans through the platform ITopScaning service and shows any non-null result as the
        /// action sheet's single button. A null result shows nothing.
        /// </summary>
        private async void ScannerImgVGerCommandFunc()
        {
            var sa = DependencyService.Get<ITopScaning>();
            string result = await sa.DOTopScaningFunc();
            if (result != null)
            {
                await CoreMethods.DisplayActionSheet("扫描结果：", "取消", result);
            }
        }

        private void CancelGerCommandFunc()
        {
            // Leaves the page with a non-modal, animated pop.
            CoreMethods.PopPageModel(false, true);
        }

        /// <summary>
        /// Empties the shown collection, which after a load is shared with DefaultHistoryLisDatas,
        /// and asks the store to delete all members. It then hides the clear button and the history
        /// label.
        /// </summary>
        private void DoClearHisLabGerCommFunc()
        {
            ShowHistoryLisDatas.Clear();
            memberDatabase.DeleteAllMember();
            IsShowCleanItem = false;
            isHisSearchLab = false;
        }

        /// <summary>
        /// 插入首次
        /// </summary>
        private void InsertDatasToDataBaseFunc()
        {
            // Calls DeleteMemberByName with the current text and then adds the shared member
            // object, carrying that text and the current region.
            if (!string.IsNullOrEmpty(TopSearchBarText))
            {
                var SameQuery = ShowHistoryLisDatas.Where(p => p.HisSearchItemSre != TopSearchBarText).Select(p => p.HisSearchItemSre);
                if (!string.IsNullOrEmpty(SameQuery.ToString()))
                {
                    //先删除
                    memberDatabase.DeleteMemberByName(TopSearchBarText);
                    //再添加
                    member.HisSearchItemSre = TopSearchBarText;
					member.IsAbroad = IsAbroad;
                    memberDatabase.AddMember(member);
                }
            }
        }

        /// <summary>
        /// 热门搜索集合点击 
        /// </summary>
        /// <param name="text">Text.</param>
        public void HistorySearch(string text)
        {
			// Called with the text of a tapped history entry. Unlike the search command, it
			// neither validates nor saves the text.
			if (IsAbroad)
			{
				CoreMethods.PushPageModel<AbroadHouseSource.Report.AbroadReportSearchResultPageModel>(text, false, true);
			}
			else
			{
				CoreMethods.PushPageModel<SearchHistoryReportResultPageModel>(text, false, true);
			}
        }
    }
}
