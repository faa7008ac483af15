/*
 * Runs the abroad house search page, keeping the recent search terms in a SQLite table through
 * AdroadHouseSourceDB. Each time the view appears, the ten newest stored terms are reloaded into
 * ShowHistoryLisDatas, and the list height is derived from that count. Search checks the typed
 * text, records a new term in both the list and the database, then pushes the result page with the
 * trimmed text as the filter. Tapping a history entry goes through HistorySearch, which pushes the
 * same result page without recording anything. The clear command empties both the on-screen
 * history and the table.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;
using FenviVex.Common;
using SQLite;
using FenviVex.Services;
using FenviVex.Models.NewHouse;
namespace FenviVex.PageModels.AbroadHouseSource
{
	/// <summary>
	/// SQLite row for one saved search term; the auto-incremented ID is what the history list sorts
	/// by to find the newest terms.
	/// </summary>
	public class Abroad_SearchItemsModel
	{
		[PrimaryKey,AutoIncrement]
		public int ID { get; set; }
		public string HisSearchItemSre { get; set; }

		public Abroad_SearchItemsModel()
		{
		}
	}

	public class Search_AbroadHousePageModel:BasePageModel
	{
		Command cancelGerCommand;
		public Command CancelGerCommand {
			get { return cancelGerCommand; }
			set {
				if (Equals(cancelGerCommand,value))
					return;
				cancelGerCommand = value;
				RaisePropertyChanged (nameof (CancelGerCommand));
			}
		}

		string topSearchBarText;
		public string TopSearchBarText{
			get{ return topSearchBarText; }
			set {
				if(string.Equals(topSearchBarText,value))
					return;
				topSearchBarText = value;
				RaisePropertyChanged ();
			}
		}

		double listVHeight;
		public double ListVHeight{
			get{ return listVHeight; }
			set {
				if(listVHeight==value)
					return;
				listVHeight = value;
				RaisePropertyChanged ();
			}
		}
		private ObservableCollection<Abroad_SearchItemsModel> clickHisItemLists;
		public ObservableCollection<Abroad_SearchItemsModel> ShowHistoryLisDatas {
			get {
				return clickHisItemLists;
			}
			set {
				if (Equals (clickHisItemLists, value))
					return;
				clickHisItemLists = value;
				RaisePropertyChanged (nameof (ShowHistoryLisDatas));
			}
		}
		Command doClearHisLabGerComm;
		public Command DoClearHisLabGerComm {
			get {
				return doClearHisLabGerComm;
			}
			set {
				if (Equals (doClearHisLabGerComm, value))
					return;
				doClearHisLabGerComm = value;
				RaisePropertyChanged () ;
			}
		}
		bool isShowCleanItem;
		public bool IsShowCleanItem
		{
			get{ return isShowCleanItem; }
			set
			{
				if(isShowCleanItem==value)
					return;
				isShowCleanItem = value;
				RaisePropertyChanged ();
			}
		}
		bool isHisSearchLabText;
		public bool isHisSearchLab{
			get{ return isHisSearchLabText; }
			set
			{
				if(isHisSearchLabText == value)
					return;
				isHisSearchLabText = value;
				RaisePropertyChanged ();
			}
		}
		public Search_AbroadHousePageModel ()
		{
			CancelGerCommand = new Command (CancelGerCommandFunc);
			DoClearHisLabGerComm = new Command (DoClearHisLabGerCommFunc);
			member = new Abroad_SearchItemsModel ();
			memberDatabase = new AdroadHouseSourceDB ();

		}

		/// <summary>
		/// Created once in the constructor and reused for every load, insert and delete on this
		/// page.
		/// </summary>
		public AdroadHouseSourceDB memberDatabase;
		/// <summary>
		/// A single row object that InsertDatasToDataBaseFunc fills with the current text before
		/// each AddMember call.
		/// </summary>
		public Abroad_SearchItemsModel member;
		public override void Init (object initData)
		{
			base.Init (initData);
		}
		/// <summary>
		/// History is reloaded on every appearance, so terms saved on other visits show up when the
		/// user returns to this page.
		/// </summary>
		protected override void ViewIsAppearing (object sender, System.EventArgs e)
		{
			base.ViewIsAppearing (sender, e);
			InitDatasFunc ();
			// Worked example: with 3 history items the height is 3 * 45 + 44 + 10 = 189.
			ListVHeight=ShowHistoryLisDatas.Count * 45 +44+10;
		}
		/// <summary>
		/// Builds a fresh collection rather than clearing the old one, so the setter raises a
		/// change for the bound list.
		/// </summary>
		public ObservableCollection<Abroad_SearchItemsModel> InitDatasFunc(){
			ShowHistoryLisDatas = new ObservableCollection<Abroad_SearchItemsModel> ();
			if (memberDatabase != null) {
				var members =memberDatabase.GetMembers ();
				// Sorting by ascending ID and then reversing gives the highest IDs first, so IDs 1
				// to 15 yield 15 down to 6.
				var dataList = members.OrderBy (x => x.ID).Reverse ()
					.Take (10).ToList ();
				foreach (var item in dataList) {
					ShowHistoryLisDatas.Add (new Abroad_SearchItemsModel 
						{ HisSearchItemSre = item.HisSearchItemSre,
							ID=item.ID
						});
				}
			}
			// The clear button and the history label are both shown only when there is history to
			// display.
			if (ShowHistoryLisDatas.Count > 0&&memberDatabase.GetMembers().Count>0) {
				IsShowCleanItem = true;
				isHisSearchLab = true;
			} else {
				IsShowCleanItem = false;
				isHisSearchLab = false;
			}
			ListVHeight=ShowHistoryLisDatas.Count * 45 +44+10;
			return ShowHistoryLisDatas;
		}
		public void HistorySearch(string text)
		{
			SearchInput data=new SearchInput();
			data.Filter = text;
			CoreMethods.PushPageModel<SearchResult_AbroadHousePageModel> (data, false,Animate);
		}


		/// <summary>
		/// Empty or null text and text that trims to nothing both show a toast. Text that fails
		/// UIFactory.IsMatchSearchStr also shows a toast, and the box is cleared in the non-null
		/// cases.
		/// </summary>
		public async void Search()
		{
			if (!string.IsNullOrEmpty (TopSearchBarText)) {
				if (TopSearchBarText.Trim ().Length == 0) {
					await ShowToactIndicator ("请输入搜索关键字");
					TopSearchBarText = "";
				} else if (UIFactory.IsMatchSearchStr (TopSearchBarText.Trim ())) 
				{
					// Duplicates are only checked against the terms now in the list, which holds
					// at most the ten loaded rows plus terms added during this visit.
					if (!ShowHistoryLisDatas.Any (x => x.HisSearchItemSre == TopSearchBarText.Trim ())) {
						ShowHistoryLisDatas.Add (new Abroad_SearchItemsModel {
							HisSearchItemSre = TopSearchBarText.Trim ()
						});
						// Must run before TopSearchBarText is cleared below, because the insert
						// reads the text from that property.
						InsertDatasToDataBaseFunc ();
					}
					IsShowCleanItem = true;
					isHisSearchLab = true;
					SearchInput model=new SearchInput();
					model.Filter = TopSearchBarText.Trim ();
					await CoreMethods.PushPageModel<SearchResult_AbroadHousePageModel> (model,false,Animate);
					TopSearchBarText = "";
				} else
				{
					await ShowToactIndicator("不能输入特殊字符");
					TopSearchBarText = "";
				}

			} else 
			{
				await ShowToactIndicator("请输入搜索关键字");
			}
		}
		private void InsertDatasToDataBaseFunc(){
			if (!string.IsNullOrEmpty (TopSearchBarText)) {
				var result = from p in ShowHistoryLisDatas
				             where p.HisSearchItemSre != TopSearchBarText
						select p.HisSearchItemSre;
				if (!string.IsNullOrEmpty (result.ToString ())) {
					// Stores TopSearchBarText as typed, while the list entry and the search filter
					// use the trimmed text.
					member.HisSearchItemSre = TopSearchBarText;
					memberDatabase.AddMember (member);
				}
			}
		}
		/// <summary>
		/// Clears the in-memory list and the table together so the history does not return on the
		/// next appearance.
		/// </summary>
		private void DoClearHisLabGerCommFunc()
		{
			ShowHistoryLisDatas.Clear ();
			memberDatabase.DeleteAllMember ();
			IsShowCleanItem = false;
			isHisSearchLab = false;
		}
		public void CancelGerCommandFunc(){
			CoreMethods.PopPageModel (false,true);
		}
	}
}
