/*
 * Drives a house-search page: it keeps a search history per trade type, sends keyword searches to
 * a result page, and opens a detail page from a scanned QR code. Init copies the caller's
 * SenderDataToSearchPGModel into _model, TradeTypeNumber and a scope label, then loads history
 * from SearchHouseSourceDataBase. ViewIsAppearing reloads that history and narrows
 * ShowHistoryLisDatas to the current trade type, while HistoryLisDatas holds the loaded entries
 * for every trade type. The switch command flips the trade type between 1 and 0 and refilters the
 * shown list from HistoryLisDatas. Search, HistorySearch and the database insert read _model, so
 * they depend on Init having run first.
 */
using System;
using FenviVex.Common;
using Xamarin.Forms;
using FreshMvvm;
using System.Collections.Generic;
using FenviVex.Services;
using System.Collections.ObjectModel;
using System.Linq;
using FenviVex.Models.HouseSourceModel;
using FenviVex.Pages.HouseSource;
using Search_HouseSourceItemsModel = FenviVex.Pages.HouseSource.SearchHouseSource.Search_HouseSourceItemsModel;
using FenviVex.Models;
using FenviVex.Pages;
using System.Net.Http;
using Newtonsoft.Json.Linq;

namespace FenviVex.PageModels.HouseSource
{
	/// <summary>
	/// 搜索
	/// </summary>
	public class SearchHouseSourcePageModel : BasePageModel
	{

		/// <summary>
		/// Commands, both history collections and the single member and memberDatabase objects are
		/// built here; InitDatasFunc later replaces both collections with database contents.
		/// </summary>
		public SearchHouseSourcePageModel (INewHouseService services)
		{
			_services = services;

			isHisSearchLab = true;

			CancelGerCommand = new Command (CancelGerCommandFunc);

			DoChaceTypeImgVGerCommand = new Command(DoChaceTypeImgVGerCommandFunc);

			ShowHistoryLisDatas = new ObservableCollection<Search_HouseSourceItemsModel> ();

			HistoryLisDatas = new ObservableCollection<Search_HouseSourceItemsModel> ();

			DoClearHisLabGerComm = new Command (DoClearHisLabGerCommFunc);

			ScannerImgVGerCommand = new Command (ScannerImgVGerCommandFunc);

			member = new Search_HouseSourceItemsModel ();

			memberDatabase = new SearchHouseSourceDataBase ();

		}

		private INewHouseService _services;
		/// <summary>
		/// Set only in Init from the page's init data; Search, HistorySearch and
		/// InsertDatasToDataBaseFunc read RelatyType and UserType from it.
		/// </summary>
		private SenderDataToSearchPGModel _model;
		private double _listVHeight;
		/// <summary>
		/// Every assignment uses the same formula, count × 45 + 44 + 10; for example, 3 entries
		/// give 189 and an empty list gives 54.
		/// </summary>
		public double ListVHeight {
			get{ return _listVHeight; }
			set { 
				if (_listVHeight == value) {
					return;
				}
					_listVHeight = value;
				RaisePropertyChanged("ListVHeight");
			}
		}

		/// <summary>
		///  显示具有历史纪录
		/// </summary>
		private ObservableCollection<Search_HouseSourceItemsModel> _showHistoryLisDatas;
		/// <summary>
		/// Entries for the current trade type; Search appends to it, and the switch command and
		/// ViewIsAppearing rebuild it from HistoryLisDatas.
		/// </summary>
		public ObservableCollection<Search_HouseSourceItemsModel> ShowHistoryLisDatas {
			get{ return _showHistoryLisDatas; }
			set {
				if (Equals (_showHistoryLisDatas, value))
					return;
				_showHistoryLisDatas = value;
				RaisePropertyChanged ("ShowHistoryLisDatas");
			}
		}

		/// <summary>
		///  具有历史纪录的集合
		/// </summary>
		private ObservableCollection<Search_HouseSourceItemsModel> _historyLisDatas;
		/// <summary>
		/// Loaded entries for all trade types, used as the source whenever the shown list is
		/// refiltered.
		/// </summary>
		public ObservableCollection<Search_HouseSourceItemsModel> HistoryLisDatas {
			get{ return _historyLisDatas; }
			set {
				if (Equals (_historyLisDatas, value))
					return;
				_historyLisDatas = value;
				RaisePropertyChanged ("HistoryLisDatas");
			}
		}

		private Command _doClearHisLabGerComm;
		public Command DoClearHisLabGerComm {
			get {
				return _doClearHisLabGerComm;
			}
			set {
				if (Equals (_doClearHisLabGerComm, value))
					return;
				_doClearHisLabGerComm = value;
				RaisePropertyChanged ("DoClearHisLabGerComm");
			}
		}

		private string _topSearchBarText;
		public string TopSearchBarText {
			get{ return _topSearchBarText; }
			set {
				if (string.Equals (_topSearchBarText, value, StringComparison.Ordinal)) {
					return;
				}
					_topSearchBarText = value;
				RaisePropertyChanged ("TopSearchBarText");
			}
		}

		/// <summary>
		/// Set together with isHisSearchLab: both are true when the shown history has entries and
		/// false after clearing or when none match.
		/// </summary>
		private bool _isShowCleanItem;
		public bool IsShowCleanItem {
			get{ return _isShowCleanItem; }
			set {
				if (_isShowCleanItem == value) {
					return;
				}
				_isShowCleanItem = value;
				RaisePropertyChanged("IsShowCleanItem");
			}
		}
		private bool _isHisSearchLab;
		public bool isHisSearchLab {
			get{ return _isHisSearchLab; }
			set {
				if (_isHisSearchLab == value) {
					return;
				}
				_isHisSearchLab = value;
				RaisePropertyChanged("isHisSearchLab");
			}
		}

		private Command _scannerImgVGerCommand;
		public Command ScannerImgVGerCommand {
			get {
				return _scannerImgVGerCommand;
			}
			set {
				if (object.Equals (_scannerImgVGerCommand, value))
					return;
				_scannerImgVGerCommand = value;
				RaisePropertyChanged ("ScannerImgVGerCommand");
			}
		}

		private Command _cancelGerCommand;
		public Command CancelGerCommand {
			get {
				return _cancelGerCommand;
			}
			set {
				if (object.Equals (_cancelGerCommand, value))
					return;
				_cancelGerCommand = value;
				RaisePropertyChanged ("CancelGerCommand");
			}
		}

		private Command _doChaceTypeImgVGerCommand;
		public Command DoChaceTypeImgVGerCommand {
			get {
				return _doChaceTypeImgVGerCommand;
			}
			set {
				if (object.Equals (_doChaceTypeImgVGerCommand, value))
					return;
				_doChaceTypeImgVGerCommand = value;
				RaisePropertyChanged ("DoChaceTypeImgVGerCommand");
			}
		}

		private double _imgVRotation;
		public double ImgVRotation {
			get{ return _imgVRotation; }
			set {
				if (_imgVRotation == value) {
					return;
				}
				_imgVRotation = value;
				RaisePropertyChanged("ImgVRotation");
			}
		}

		private string _topSearchTypeStr;
		public string TopSearchTypeStr {
			get{ return _topSearchTypeStr; }
			set {
				if (string.Equals (_topSearchTypeStr, value, StringComparison.Ordinal)) {
					return;
				}
				_topSearchTypeStr = value;
				RaisePropertyChanged("TopSearchTypeStr");
			}
		}

		private bool _isSecondHouse;
		/// <summary>
		/// True while TradeTypeNumber is not 1; Init sets it that way and every switch keeps that
		/// pairing.
		/// </summary>
		public bool isSecondHouse {
			get{ return _isSecondHouse; }
			set {
				if (_isSecondHouse == value) {
					return;
				}
				_isSecondHouse = value;
				RaisePropertyChanged("isSecondHouse");
			}
		}

		private int _tradeTypeNumber;
		/// <summary>
		/// Tags and filters history entries; the switch command only sets 1 or 0, while Init copies
		/// whatever typeNum the caller sent.
		/// </summary>
		int TradeTypeNumber {
			get{ return _tradeTypeNumber; }
			set {
				if (_tradeTypeNumber == value) {
					return;
				}
				_tradeTypeNumber = value;
				RaisePropertyChanged("TradeTypeNumber");
			}
		}

		private string _buildType;
		public string BuildType {
			get{ return _buildType; }
			set {
				if (string.Equals (_buildType, value, StringComparison.Ordinal)) {
					return;
				}
				_buildType = value;
				RaisePropertyChanged("BuildType");
			}
		}

		public override void Init (object initData)
		{
			_model = initData as SenderDataToSearchPGModel;
			TopSearchTypeStr = _model.typeStr;
			// Must be set before InitDatasFunc runs, because InitDatasFunc filters by it.
			TradeTypeNumber = _model.typeNum;
			InitDatasFunc ();

			// RelatyType 1201 chooses between two labels by UserType 0 or 1; 1202 and 1203 each
			// have their own label. Any other value leaves BuildType unchanged.
			if (_model.RelatyType == 1201) {
				if (_model.UserType == 0) {
					BuildType = "您当前搜索的范围是:住宅";
				} else if (_model.UserType == 1) {
					BuildType = "您当前搜索的范围是:别墅";
				}
			} else if(_model.RelatyType == 1202) {
				BuildType = "您当前搜索的范围是:商铺";
			} else if (_model.RelatyType == 1203) {
				BuildType = "您当前搜索的范围是:写字楼";
			}

			if (TradeTypeNumber == 1) {
				isSecondHouse = false;
			} else {
				isSecondHouse = true;
			}
		}



		//扫一扫二维码
		async void ScannerImgVGerCommandFunc ()
		{

			// Without network, the scanner is never started.
			var hasNetwork = await CheckNetWork (true);
			if (!hasNetwork)
				return;


			try{
				var str = await (DependencyService.Get<ITopScaning>(DependencyFetchTarget.GlobalInstance)).DOTopScaningFunc();
			// A null or blank scan result ends quietly, with no alert.
			if (str == null || str.Trim () == "") {
				return;
			}

			// The scanned text must hold at least one '&'. Only the part after the last '&' is
			// read as data. With braces, quotes and "Msg=" stripped, it splits on ',' into
			// key:value pairs; e.g. "a&b&{T:租赁,I:12}" gives T=租赁 and I=12.
			var firstNum = str.Substring (0, str.IndexOf ("&"));
			var secSubStr = str.Substring (str.IndexOf ("&") + 1);
			var thrNum = secSubStr.IndexOf ("&") >= 0 ? secSubStr.Substring (0, secSubStr.IndexOf ("&")) : secSubStr;
			var laststr = str.Substring (str.LastIndexOf ("&") + 1);
			var qrCodestr = laststr.Replace ("{", "").Replace ("}", "").Replace ("\"", "").Replace ("Msg=", "");
			var qrCodeStrArry = qrCodestr.Split (new char[] { ',' });


			Dictionary<string, string> disQrCodeStr = new Dictionary<string, string> ();

			for (int j = 0; j < qrCodeStrArry.Count (); j++) {

				// Each piece is split at its first ':'. A piece without ':' makes Substring throw,
				// and a repeated key makes Add throw; both land in the catch below.
				disQrCodeStr.Add (qrCodeStrArry [j].Substring (0, qrCodeStrArry [j].IndexOf (":")), qrCodeStrArry [j].Substring (qrCodeStrArry [j].IndexOf (":") + 1));
			}

			// A missing "T" or "I" key, or an "I" value that Int32.Parse rejects, also throws into
			// the catch.
			if (disQrCodeStr ["T"] == "租售") {

				// All three recognised type values build the same input: a SecondHandHouse
				// carrying only RealtyID, with HasDetail false, pushed to
				// LeaseHouseDetailPageModel.
				SecondHandHouse hsData = new SecondHandHouse ();
				if (disQrCodeStr ["I"] != null && disQrCodeStr ["I"] != "") {
					hsData.RealtyID = Int32.Parse(disQrCodeStr ["I"]);
				}
				HouseDetailInput input = new HouseDetailInput ();
				input.HasDetail = false;
				input.SimpleDetail = hsData;
				CoreMethods.PushPageModel<LeaseHouseDetailPageModel>(input,false,true);
			} 
			else if (disQrCodeStr ["T"] == "租赁") {
				SecondHandHouse hsData = new SecondHandHouse ();
				if (disQrCodeStr ["I"] != null && disQrCodeStr ["I"] != "") {
					hsData.RealtyID = Int32.Parse(disQrCodeStr ["I"]);
				}
				HouseDetailInput input = new HouseDetailInput ();
				input.HasDetail = false;
				input.SimpleDetail = hsData;
				CoreMethods.PushPageModel<LeaseHouseDetailPageModel>(input,false,true);
			} else if (disQrCodeStr ["T"] == "买卖") {
				SecondHandHouse hsData = new SecondHandHouse ();
				if (disQrCodeStr ["I"] != null && disQrCodeStr ["I"] != "") {
					hsData.RealtyID = Int32.Parse(disQrCodeStr ["I"]);
				}
				HouseDetailInput input = new HouseDetailInput ();
				input.HasDetail = false;
				input.SimpleDetail = hsData;
				CoreMethods.PushPageModel<LeaseHouseDetailPageModel>(input,false,true);
			} else {
				//提示
				CoreMethods.DisplayAlert ("", "无效二维码!", "确定");
			}


			}catch{
				// Any exception from parsing or navigation ends here with a single generic alert.
				CoreMethods.DisplayAlert ("", "无法识别二维码!", "确定");
			}




		}


		async void LoadHotSearch() {

			var hotSearch = await _services.GetHotSearch ();
		}


		void DoChaceTypeImgVGerCommandFunc() {

			// Example: with isSecondHouse true, the type becomes 1 and isSecondHouse turns false;
			// the next tap sets type 0 and true again.
			if (isSecondHouse) {
				TopSearchTypeStr = "二手房";
				TradeTypeNumber = 1;
			} else {
				TopSearchTypeStr = "出租房";
				TradeTypeNumber = 0;
			}
				
			isSecondHouse = !isSecondHouse;

			// Grows by 180 on every tap (0, 180, 360…), so the image turns a half-turn each time.
			ImgVRotation += 180;
			//根据显示的界面传递值进行搜索
			//搜索历史
			List<Search_HouseSourceItemsModel> seachLisData = HistoryLisDatas.Where (x => x.TradeType == TradeTypeNumber).ToList ();
			//清空原有的搜搜历史数据
			ShowHistoryLisDatas.Clear ();

			//将搜搜的历史数据重新排序
			foreach (var lisDate in seachLisData) {
				// Only TradeType, ID and HisSearchItemSre are copied into the new entries.
				ShowHistoryLisDatas.Add (new Search_HouseSourceItemsModel () {
					TradeType = lisDate.TradeType,
					ID = lisDate.ID,
					HisSearchItemSre= lisDate.HisSearchItemSre
				});
			}

			//集合数量是否大于0
			if (ShowHistoryLisDatas.Count > 0) {
				// Both flags follow whether any entry matches the new trade type.
				IsShowCleanItem = true;
				isHisSearchLab = true;
			} else {
				IsShowCleanItem = false;
				isHisSearchLab = false;
			}

			// Computed from the filtered count, so it matches the entries on screen.
			ListVHeight = ShowHistoryLisDatas.Count * (45) + 44 + 10;
		}


		void CancelGerCommandFunc () {
			// Pops this page, the only step for cancel.
			CoreMethods.PopPageModel (false, true);
		}


		/// <summary>
		/// Runs the keyword search. Blank input, whitespace-only input and input rejected by
		/// UIFactory.IsMatchSearchStr each show a toast, and the last two also clear the text box.
		/// Any other input is recorded in the history and sent to the result page.
		/// </summary>
		public void Search() {

			//搜索关键字
			if (!string.IsNullOrEmpty (TopSearchBarText)) {

				if (TopSearchBarText.Trim ().Length == 0) {
					ShowToactIndicator ("请输入搜索关键字");
					//搜索字符串为空   
					TopSearchBarText = "";
					return;
				}

				if (UIFactory.IsMatchSearchStr (TopSearchBarText.Trim ())) {

					//判断集合中是否包含与搜索词一致的数据
					bool hasSameSearch = ShowHistoryLisDatas.Any (x => x.TradeType == TradeTypeNumber && x.HisSearchItemSre==TopSearchBarText.Trim ());

					// Duplicates are checked only within the shown list, by trimmed text and trade
					// type; HistoryLisDatas is not updated here.
					if (hasSameSearch == false) {

						ShowHistoryLisDatas.Add (new Search_HouseSourceItemsModel () {
							HisSearchItemSre = TopSearchBarText.Trim (),
							TradeType = TradeTypeNumber
						});
						// Reads TopSearchBarText, so it has to run before the text is cleared
						// further down.
						InsertDatasToDataBaseFunc ();
					}



					IsShowCleanItem = true;
					isHisSearchLab = true;

					// The result page gets the trimmed keyword, the current trade type and
					// _model's RelatyType and UserType.
					SendParameterModel sendermodel = new SendParameterModel ();
					sendermodel.filterStr = TopSearchBarText.Trim ();
					sendermodel.TradeTypeNumber = TradeTypeNumber;

					sendermodel.ReleatyType = _model.RelatyType;
					sendermodel.UseType = _model.UserType;

					CoreMethods.PushPageModel<ShowSearchHouseSourceResultPageModel> (sendermodel,false,true);

					// Cleared after the push, so the box is empty when the user comes back.
					TopSearchBarText = "";

				} else {
					ShowToactIndicator ("不能输入特殊字符");
					TopSearchBarText = "";
					return;
				}


			} else {
				//显示Toat信息
				ShowToactIndicator ("请输入搜索关键字");
			}
		}

		public void SearchHot(string keyword) {
		}


		public void HistorySearch(SendParameterModel sendermodel) {

			// The caller supplies the keyword and trade type; only the scope fields come from
			// _model.
			sendermodel.ReleatyType = _model.RelatyType;
			sendermodel.UseType = _model.UserType;

			CoreMethods.PushPageModel<ShowSearchHouseSourceResultPageModel>(sendermodel,false,true);
		}

		public SearchHouseSourceDataBase memberDatabase;
		public Search_HouseSourceItemsModel member;
		/// <summary>
		/// Reloads both collections from the database and sets the flags and height. It returns the
		/// shown collection.
		/// </summary>
		public ObservableCollection<Search_HouseSourceItemsModel> InitDatasFunc() {
		
			//查询数据库历史纪录

			if (memberDatabase != null) {
				ShowHistoryLisDatas = memberDatabase.GetMembers ();
				ShowHistoryLisDatas.Reverse ();
				HistoryLisDatas = memberDatabase.GetMembers ();
				HistoryLisDatas.Reverse ();
			}

			// Both flags are set only if an entry of the current trade type exists and a fresh
			// GetMembers call is non-empty.
			if (ShowHistoryLisDatas.Where (x => x.TradeType == TradeTypeNumber).Count () > 0 && memberDatabase.GetMembers().Count>0) {
				IsShowCleanItem = true;
				isHisSearchLab = true;
			} else {
				IsShowCleanItem = false;
				isHisSearchLab = false;
			}

			// Here the height counts every loaded entry; ViewIsAppearing recomputes it after
			// filtering.
			ListVHeight = ShowHistoryLisDatas.Count * (45) + 44 + 10;

			return ShowHistoryLisDatas;
		}


		//清空历史记录
		void DoClearHisLabGerCommFunc() {

			// Walks backwards so that RemoveAt does not shift indices that have not been visited
			// yet.
			for (int i = HistoryLisDatas.Count - 1; i >= 0; i--) {
				if (HistoryLisDatas [i].TradeType == TradeTypeNumber) {
					HistoryLisDatas.RemoveAt (i);
				}
			}

			ShowHistoryLisDatas.Clear ();

			// The database is cleared through DeleteAllMember, which takes no trade type, while
			// HistoryLisDatas loses only entries of the current trade type.
			memberDatabase.DeleteAllMember ();

			IsShowCleanItem = false;
			isHisSearchLab = false;
		}


		protected override void ViewIsAppearing(object sender, EventArgs e)
		{
			// Runs on every appearance, including the return from the result page, so entries
			// added by Search are reloaded from the database.
			InitDatasFunc ();
			//根据显示的界面传递值进行搜索
			//缓存历史
			List<Search_HouseSourceItemsModel> seachLisData = HistoryLisDatas.Where (x => x.TradeType == TradeTypeNumber).ToList ();
			//清空原有的搜索历史数据
			ShowHistoryLisDatas.Clear ();
			//将搜索的历史数据重新排序
			foreach (var lisDate in seachLisData) {
				ShowHistoryLisDatas.Add (new Search_HouseSourceItemsModel () {
					TradeType = lisDate.TradeType,
					ID = lisDate.ID,
					HisSearchItemSre = lisDate.HisSearchItemSre
				});
			}

			ShowHistoryLisDatas.Reverse ();

			// Uses the filtered count, overriding the unfiltered height set in InitDatasFunc.
			ListVHeight = ShowHistoryLisDatas.Count * (45) + 44 + 10;
		}

	
		/// <summary>
		///  插入数据到数据库
		/// </summary>
		private void InsertDatasToDataBaseFunc () {
			if (!string.IsNullOrEmpty (TopSearchBarText)) {

				if (!string.IsNullOrEmpty(ShowHistoryLisDatas.Where(p=>p.HisSearchItemSre!=TopSearchBarText).Select(p=>p.HisSearchItemSre).ToString())) {

					// The same member object, created once in the constructor, is refilled for
					// every insert before being passed to AddMember.
					member.HisSearchItemSre = TopSearchBarText.Trim ();
					member.TradeType = TradeTypeNumber;

					member.RelatyType = _model.RelatyType;
					member.UseType = _model.UserType;

					memberDatabase.AddMember (member);
				}
			}
		}
	}

	/// <summary>
	///  获取从上个界面传递过来的值
	/// </summary>
	public class SendParameterModel {
		/// <summary>
		/// Filled by Search, or by the caller of HistorySearch, and pushed as init data to
		/// ShowSearchHouseSourceResultPageModel.
		/// </summary>
		public string filterStr {
			get;
			set;
		}
		public int TradeTypeNumber {
			get;
			set;
		}

		public int ReleatyType {
			get;
			set;
		}

		public int? UseType {
			get;
			set;
		}

	}
}
