/*
 * Backs a client search screen. It holds the search box text and a buy/rent switch, and shows
 * search history for the current trade type. The history comes from one of two SQLite-backed
 * tables, chosen by the caller's isMyCustomers flag. Init must run with a SearchSenderDataModel
 * before searching, clearing or history navigation, because those paths dereference _model.
 * ViewIsAppearing then loads the table and shows up to ten of the newest entries for the selected
 * type. A search saves the text, then pushes the result page with a SendParameterModel_ClientSour.
 * A QR scan parses key:value pairs and opens a rental or purchase detail page.
 */
using System;
using FreshMvvm;
using Acr.UserDialogs;
using System.Collections.Generic;
using Xamarin.Forms;
using System.Net.Http.Headers;
using System.Collections.ObjectModel;
using FenviVex.Common;
using FenviVex.Helpers;
using Newtonsoft.Json;
using System.Linq;
using FenviVex.Pages.ClientSource;
using FenviVex.Services;

namespace FenviVex.PageModels.ClientSource
{
    /// <summary>
    /// 客源搜索界面
    /// </summary>
    public class SearchClientPageModel: BasePageModel
    {
		/// <summary>
		/// Set true in the constructor so the bound search box asks for focus when the page opens.
		/// </summary>
		private bool _IsFocused;
		/// <summary>
        /// 搜索框的焦点
		/// </summary>
		public bool IsFocused { get { return _IsFocused; } set { if (this._IsFocused != value) { _IsFocused = value; RaisePropertyChanged("IsFocused"); } } }
        private Double _ListVHeight;
		/// <summary>
        /// 根据搜索历史的数量动态改变ListView的Height.
		/// </summary>
        public Double ListVHeight { get { return _ListVHeight; } set { if (this._ListVHeight != value) { _ListVHeight = value; RaisePropertyChanged("ListVHeight"); } } }
        private bool _HistoryVisible;
		/// <summary>
        /// 显示搜索历史的标准。
		/// </summary>
        public bool HistoryVisible { get { return _HistoryVisible; } set { if (this._HistoryVisible != value) { _HistoryVisible = value; RaisePropertyChanged("HistoryVisible");} } }

		/// <summary>
		/// 顶部的搜索栏为二手房租住时显示的数据词条类型（建筑类型的判断不需要根据此来判断）
		/// </summary>
		private string _BuildTypeStr;
		/// <summary>
		/// Only ShowBuildTypeDataFunc writes this, and it embeds TopSearchTypeStr, so
		/// TopSearchTypeStr must be updated first.
		/// </summary>
		public string BuildTypeStr { get { return _BuildTypeStr; } set { if (!string.Equals(this._BuildTypeStr, value)) { _BuildTypeStr = value; RaisePropertyChanged("BuildTypeStr");} } }

        /// <summary>
        /// The rows actually bound to the list. It holds a filtered, newest-first subset of
        /// HistoryLisDatas for the current TradeTypeNumber.
        /// </summary>
        private ObservableCollection<Search_ClietnItemsModel> _ShowHistoryLisDatas;
		/// <summary>
		/// Gets the show history lis datas. 
		/// </summary>
		/// <value>The show history lis datas.</value>
        public ObservableCollection<Search_ClietnItemsModel> ShowHistoryLisDatas { get { return _ShowHistoryLisDatas; } set { if (this._ShowHistoryLisDatas != value) { _ShowHistoryLisDatas = value; RaisePropertyChanged("ShowHistoryLisDatas"); } } }

        private ObservableCollection<Search_ClietnItemsModel> _RentHistoryList;
        /// <summary>
        /// 租房搜索历史数据
        /// </summary>
        /// <value>The rent history list.</value>
        public ObservableCollection<Search_ClietnItemsModel> RentHistoryList { get { return _RentHistoryList; } set{if(this._RentHistoryList!=value){ _RentHistoryList=value;RaisePropertyChanged("RentHistoryList");}} }

		/// <summary>
		/// Holds every loaded history row of both trade types. The toggle and ViewIsAppearing
		/// filter it instead of querying the table again.
		/// </summary>
		private ObservableCollection<Search_ClietnItemsModel> _HistoryLisDatas;
        /// <summary>
		/// 存储Sqlite物理库中的搜索历史 
		/// </summary >
        public ObservableCollection<Search_ClietnItemsModel> HistoryLisDatas{get{return _HistoryLisDatas;}set{ if(this._HistoryLisDatas!=value){ _HistoryLisDatas= value; RaisePropertyChanged("HistoryLisDatas");}}}
        /// <summary>
        /// 清除搜索历史绑定的Command
		/// </summary>
		private Command _DoClearHisLab_GerComm;
        public Command DoClearHisLabGerComm { get { return _DoClearHisLab_GerComm; } set { if (this._DoClearHisLab_GerComm != value) { _DoClearHisLab_GerComm = value; RaisePropertyChanged("DoClearHisLabGerComm");} } }

        private string _TopSearchBarText;
		/// <summary>
		/// 搜索栏的文字
		/// </summary>
		public string TopSearchBarText { get { return _TopSearchBarText; } set { if (!string.Equals(_TopSearchBarText, value)) { _TopSearchBarText = value; RaisePropertyChanged("TopSearchBarText"); } } }

        private bool _IsShowCleanItem;
		/// <summary>
		/// 显示清楚历史记录按钮的判断
		/// </summary>
		/// <value><c>true</c> if this instance is show clean item; otherwise, <c>false</c>.</value>
        public bool IsShowCleanItem { get { return _IsShowCleanItem; } set { if (this._IsShowCleanItem != value) { _IsShowCleanItem = value; RaisePropertyChanged("IsShowCleanItem"); } } }

        private Command _CleanImgVGerCommand;
        /// <summary>
		/// 去除搜索栏中的文字
		/// </summary>
        public Command CleanImgVGerCommand { get { return _CleanImgVGerCommand; }set{if(this._CleanImgVGerCommand!=value){this._CleanImgVGerCommand=value;RaisePropertyChanged("CleanImgVGerCommand");}} }

        private  bool _IsShowCleanImgV;
		/// <summary>
        /// 显示是否存在搜索栏中的文字
		/// </summary>
        public bool IsShowCleanImgV { get { return _IsShowCleanImgV; }set{if(this._IsShowCleanImgV!=value){_IsShowCleanImgV=value;RaisePropertyChanged("IsShowCleanImgV");}} }

		/// <summary>
		/// 扫描二维码的按钮的Command
		/// </summary>
        private Command _ScannerImgVGerCommand;
        public Command ScannerImgVGerCommand { get { return _ScannerImgVGerCommand; } set { if (this._ScannerImgVGerCommand != value) { _ScannerImgVGerCommand = value; RaisePropertyChanged("ScannerImgVGerCommand");} } }

        /// <summary>
		/// 返回按钮的Command
        /// </summary>
        private Command _CancelGerCommand;
        public Command CancelGerCommand { get { return _CancelGerCommand; } set { if (this._CancelGerCommand != value) { _CancelGerCommand = value; RaisePropertyChanged("CancelGerCommand");} } }

        /// <summary>
        /// 更改求租求购的转换按钮
        /// </summary>
        private Command _DoChaceTypeImgVGerCommand;
        public Command DoChaceTypeImgVGerCommand { get { return _DoChaceTypeImgVGerCommand; } set { if (this._DoChaceTypeImgVGerCommand != value) { _DoChaceTypeImgVGerCommand = value; RaisePropertyChanged("DoChaceTypeImgVGerCommand");} } }

        /// <summary>
		/// “求购”还是“求租”的旋转角度
        /// </summary>
        private Double _ImgVRotation;
        public Double ImgVRotation { get { return _ImgVRotation; } set { if (this._ImgVRotation != value) { _ImgVRotation = value; RaisePropertyChanged("ImgVRotation");} } }
		/// <summary>
        /// 搜索框中的内容 如“求购”、“求租”。
		/// </summary>
        private string _TopSearchTypeStr;
        public string TopSearchTypeStr { get { return _TopSearchTypeStr; } set { if (!string.Equals(this._TopSearchTypeStr, value)) { _TopSearchTypeStr = value; RaisePropertyChanged("TopSearchTypeStr"); } } }

        /// <summary>
        /// Records which type the switch moves to next. True means the current type is rent, so the
        /// next toggle selects 求购 with type 1, and false means the reverse.
        /// </summary>
        private bool _isSecondHouse;
		/// <summary>
        /// 求租、求购的判断
		/// </summary>
        public bool isSecondHouse { get { return _isSecondHouse; } set { if (this._isSecondHouse != value) { _isSecondHouse = value; RaisePropertyChanged("isSecondHouse");} } }

        /// <summary>
        /// 0 is stored for 求租 and 1 for 求购. It is both the filter for history rows and the trade
        /// type written with each saved search.
        /// </summary>
        private int _TradeTypeNumber;
        /// <summary>
        /// 物理库中的求租求购的判断类型
        /// </summary>
        /// <value>The type of the trade type number.</value>
        private int TradeTypeNumber { get { return _TradeTypeNumber; } set { if (this._TradeTypeNumber != value) { _TradeTypeNumber = value; RaisePropertyChanged("TradeTypeNumber"); } } }


		/// <summary>
		/// 物理库中搜索历史的原始数据
		/// </summary>
		public ClientSearchHistoryDBTable memberDatabase;

		/// <summary>
		/// One entity instance reused for every insert into memberDatabase. Its text and type are
		/// overwritten before each AddMember.
		/// </summary>
		public Search_ClietnItemsModel member;
		/// <summary>
		/// History table used when _model.isMyCustomers is 0. For any other value the code falls
		/// back to memberDatabase.
		/// </summary>
		public MyClientSearchHistoryDBTable myMemberDatabase;
		public My_Search_ClietnItemsModel myMember; 

		/// <summary>
		/// Injected service, stored here.
		/// </summary>
		private INewHouseService _services;
		/// <summary>
		/// Search context passed to Init. It supplies RealtyID, UseType, the initial trade type and
		/// isMyCustomers.
		/// </summary>
		private SearchSenderDataModel _model;

		/// <summary>
		/// Wires every command and creates the collections and both tables. InitDatasFunc runs here
		/// while _model is still null, so it loads nothing and ListVHeight becomes 0.
		/// </summary>
		public SearchClientPageModel(INewHouseService services)
        {
            // The default assumes type 0 (rent) until Init says otherwise.
            isSecondHouse = true;//点击二手房求租、求购切换按钮的标注。
            IsFocused = true;
            _services = services;
            CancelGerCommand = new Command(CancelGerCommandFunc);
            DoChaceTypeImgVGerCommand = new Command(DoChaceTypeImgVGerCommandFunc);
			ShowHistoryLisDatas = new ObservableCollection<Search_ClietnItemsModel>();
			HistoryLisDatas = new ObservableCollection<Search_ClietnItemsModel>();
            DoClearHisLabGerComm = new Command(DoClearHisLabGerCommFunc);
            ScannerImgVGerCommand = new Command(ScannerImgVGerCommandFunc);
            CleanImgVGerCommand = new Command(CleanImgVGerCommandFunc);
			member = new Search_ClietnItemsModel();
			memberDatabase = new ClientSearchHistoryDBTable();
			myMember = new My_Search_ClietnItemsModel();
			myMemberDatabase = new MyClientSearchHistoryDBTable();
            RentHistoryList = new ObservableCollection<Search_ClietnItemsModel>();
            InitDatasFunc();
        }

        public override void ReverseInit(object returnedData)
        {
            // Called when a pushed page returns. It restores the keyword the result page sent
            // back, so the box shows the last search.
            base.ReverseInit(returnedData);
            var d = returnedData as  SendParameterModel_ClientSour;
            TopSearchBarText = d.likeCondition;
        }
  
		/// <summary>
		/// A null initData leaves the defaults untouched, and later methods that read _model will
		/// then fail.
		/// </summary>
		public override void Init(object initData)
        {
            base.Init(initData);
            if (initData != null)
            {

                _model = initData as SearchSenderDataModel;
                TopSearchTypeStr = _model.ClientStr;
                TradeTypeNumber = _model.ClientTypeNum;
                // Called after TopSearchTypeStr is assigned, because the label text includes it.
                ShowBuildTypeDataFunc();
                // Trade types other than 0 or 1 keep the constructor's isSecondHouse value of
                // true.
                if (TradeTypeNumber == 1)
                {
					isSecondHouse = false;
                }
                else if (TradeTypeNumber == 0)
                {
                    isSecondHouse = true;
                }
            }
        }


		/// <summary>
		/// 显示搜索框附近宅的类型。
		/// </summary>
        private void ShowBuildTypeDataFunc()
        { 
            // Only the listed RealtyID and UseType combinations set a label. Any other combination
            // keeps whatever BuildTypeStr held before.
            if (_model.RealtyID == 1301)
            { 
				if (_model.UseType == 0)
				{
					BuildTypeStr = string.Format("您当前搜索的范围是: {0}——住宅", TopSearchTypeStr);
				}
				else if (_model.UseType == 1)
				{
					BuildTypeStr = string.Format("您当前搜索的范围是: {0}——别墅", TopSearchTypeStr);
				}
			}
			else if (_model.RealtyID == 1302)
			{
				BuildTypeStr = string.Format("您当前搜索的范围是: {0}——商铺", TopSearchTypeStr);
			}
			else if (_model.RealtyID == 1303)
			{
				BuildTypeStr = string.Format("您当前搜索的范围是: {0}——写字楼", TopSearchTypeStr);
			}
        }

		#region 点击Cancel清除搜索栏的文字
		private void CleanImgVGerCommandFunc()
        {
            this.TopSearchBarText = "";
        }
		#endregion

		#region 二维码扫描事件
		private async void ScannerImgVGerCommandFunc()
        {
            // Scanning is offered only when CheckNetWork(true) reports a connection.
            var isNetWork = await CheckNetWork(true);
			if (isNetWork)
			{
				// Every parsing step below can throw, for example on missing '&' or ':'
				// separators, a missing key, a duplicate key or a non-numeric number. All such
				// cases end in the catch alert.
				try
				{
					var scaning = DependencyService.Get<ITopScaning>();
					var result = await scaning.DOTopScaningFunc();
					// An empty scan result just returns without any message.
					if (result.Trim() != "" && result != null)
					{
						var uri = result.Substring(0, result.IndexOf("&"));
						var substrUri = result.Substring(result.IndexOf("&") + 1);
						var cR = substrUri.IndexOf("&") >= 0 ? substrUri.Substring(0, substrUri.IndexOf("&")) : substrUri;

						// Only the text after the last '&' is parsed. For example,
						// Msg={"T":"求购","I":"7","Ct":"2"} is stripped of braces, quotes and the
						// Msg= prefix to give T:求购,I:7,Ct:2.
						var substrCR = result.Substring(result.LastIndexOf("&") + 1);

						substrCR = substrCR.Replace("{", "");
						substrCR = substrCR.Replace("}", "");
						substrCR = substrCR.Replace("\"", "");
						substrCR = substrCR.Replace("Msg=", "");
						// Comma-separated pairs, each split at its first colon, so a value may
						// itself contain further colons.
						var arrayCr = substrCR.Split(',');

						Dictionary<string, string> DMsg = new Dictionary<string, string>();
						for (var i = 0; i < arrayCr.Count(); i++)
						{
							DMsg.Add(arrayCr[i].Substring(0, arrayCr[i].IndexOf(":")), arrayCr[i].Substring(arrayCr[i].IndexOf(":") + 1));
						}
						if (DMsg["T"] == "求租" || DMsg["T"] == "求购")
						{
							// 求租 opens RentalDetailPageModel with TradeType 0, and 求购 opens
							// BuyDetailPageModel with TradeType 1. Both set UseType 0.
							if (DMsg["T"] == "求租")
							{
								var rowinputdata = new Models.ClientSource.AddClient.DetailInput();
								if (DMsg["I"] != null && DMsg["I"] != "")
								{
									rowinputdata.CustomerId = int.Parse(DMsg["I"]);
								}
								if (DMsg["Ct"] != null && DMsg["Ct"] != "")
								{
									rowinputdata.RealtyType = int.Parse(DMsg["Ct"]);
								}
								rowinputdata.TradeType = 0;
								rowinputdata.UseType = 0;
								await CoreMethods.PushPageModel<RentalDetailPageModel>(rowinputdata, false, Animate);
							}
							else if (DMsg["T"] == "求购")
							{
								var rowinputdata = new Models.ClientSource.AddClient.DetailInput();
								if (DMsg["I"] != null && DMsg["I"] != "")
								{
									rowinputdata.CustomerId = int.Parse(DMsg["I"]);
								}
								if (DMsg["Ct"] != null && DMsg["Ct"] != "")
								{
									rowinputdata.RealtyType = int.Parse(DMsg["Ct"]);
								}
								rowinputdata.TradeType = 1;
								rowinputdata.UseType = 0;
								await CoreMethods.PushPageModel<BuyDetailPageModel>(rowinputdata, false, Animate);
							}
						}
						else
						{
							// A readable code whose T is neither 求租 nor 求购 gets this alert rather
							// than the unreadable one.
							await CoreMethods.DisplayAlert("", "无效二维码!", "确定");
						}
					}

				}
				catch
				{
					await CoreMethods.DisplayAlert("", "无法识别二维码!", "确定");
				}
			}
        }
		#endregion

		#region 求租求购的切换事件
		/// <summary>
		/// true 求购   false 求租
		/// </summary>
		private void DoChaceTypeImgVGerCommandFunc()
        {
			
            // Branches on the state before the flip, then inverts it below. Starting from rent,
            // the first tap sets 求购/1 and the next sets 求租/0.
            if (isSecondHouse)
            { 
				TopSearchTypeStr = "求购";
                TradeTypeNumber = 1;//此处是建筑类型的"求购"
            } 
            else 
            { 
				TopSearchTypeStr = "求租";
                TradeTypeNumber = 0;
            }
            // Adds 180 on each tap and never wraps, so the icon turns half a turn per switch: 0,
            // 180, 360 and so on.
            ImgVRotation += 180;
           
            // Rebuilds the scope label with the new TopSearchTypeStr.
            ShowBuildTypeDataFunc();
            isSecondHouse = !isSecondHouse;
			ShowHistoryLisDatas.Clear();
            // Keeps rows of the new trade type and sorts by ID descending, so the ten highest IDs
            // are shown, newest first.
            var lisData = HistoryLisDatas.Where(x => x.TradeType == TradeTypeNumber).ToList().OrderBy(x=>x.ID).Reverse().Take(10);
			foreach (var lis in lisData)
			{
				if (lis.TradeType == 1)
				{
					ShowHistoryLisDatas.Add(new Search_ClietnItemsModel { ID = lis.ID, TradeType = lis.TradeType, HisSearchItemSre = lis.HisSearchItemSre });
				}
				if (lis.TradeType == 0)
				{
					ShowHistoryLisDatas.Add(new Search_ClietnItemsModel { ID = lis.ID, TradeType = lis.TradeType, HisSearchItemSre = lis.HisSearchItemSre });
				}
			}
			ShowHistoryLisDatas.Reverse();
			if(ShowHistoryLisDatas.Count>0){
				IsShowCleanItem = true;
			}
			else{
				IsShowCleanItem = false;
			}
            // An empty filtered list hides both the history block and the clear button.
            HistoryVisible=ShowHistoryLisDatas.Count==0?false:true;
            // Each row takes 45 units of height. For example, ten rows give 450 and no rows give
            // 0, collapsing the list.
            ListVHeight = ShowHistoryLisDatas.Count * 45;
        }

		/// <summary>
        /// Cancel键返回上级菜单 
		/// </summary>
        private void CancelGerCommandFunc()
        {
            CoreMethods.PopPageModel();
        }
		#endregion

		#region 将搜索语句存入SQlite中，跳转至搜索结果界面。
		/// <summary>
        /// 此方法为根据搜索语句做相关的数据判断和接口查询。
		/// </summary>
        public async void Search()
        {
            // Null or empty text only shows the prompt. Whitespace-only text passes this check and
            // is caught just below, where the box is also cleared.
            if (!string.IsNullOrEmpty(TopSearchBarText))
            {
                if (TopSearchBarText.Trim().Length==0)
                {
					await ShowToactIndicator("请输入搜索关键字");
					TopSearchBarText = "";
                    return;
                }
                // UIFactory.IsMatchSearchStr decides which characters are allowed. Rejected text
                // is cleared from the box.
                if (!UIFactory.IsMatchSearchStr(TopSearchBarText.Trim()))
                {
                    await ShowToactIndicator("不能输入特殊字符");
                    TopSearchBarText = "";
                    return;
                }
                // 将搜索存入数据库中
                var newItemData = new Search_ClietnItemsModel { HisSearchItemSre = TopSearchBarText, TradeType = TradeTypeNumber };
                // The duplicate check looks only at the displayed rows of the current type, using
                // the untrimmed text. A new term is added and stored, while a repeated one goes
                // through RereshDataBase.
                if (!ShowHistoryLisDatas.Any(x => x.HisSearchItemSre == TopSearchBarText))
                {
                    ShowHistoryLisDatas.Add(newItemData);
                    InsertDatasToDataBaseFunc();
                }
                else
                {
                    RereshDataBase(TopSearchBarText);
                }
                IsShowCleanItem = true;
                // _model.RealtyID.Value throws if Init was never given a model or if RealtyID is
                // null.
                SendParameterModel_ClientSour sendData = new SendParameterModel_ClientSour
                {
                    bizRealtyType = _model.RealtyID.Value,
                    listTradeType = new List<int?> { TradeTypeNumber },
                    likeCondition = TopSearchBarText,
                    sortFlag = true
                };
                if (_model.RealtyID.Value == 1301)
                {
                    sendData.useType = _model.UseType;
                }
                sendData.useType = _model.UseType;
                sendData.typeStr = TopSearchTypeStr;
                sendData.typeNum = TradeTypeNumber;
                sendData.isMyCustomers = this._model.isMyCustomers;
                
                // The box is cleared only after the push completes, so ReverseInit can later
                // refill it from the returned parameters.
                await CoreMethods.PushPageModel<SearchPassengerSourceResultPageModel>(sendData, false, Animate);
                this.TopSearchBarText = "";
            } 
            else
            {  
                await ShowToactIndicator("请输入搜索关键字");
            } 
        }

		#endregion

		#region 热门搜索进入结果页面
		/// <summary>
		/// 搜索热词
		/// </summary>
		/// <param name="keyword">Keyword.</param>
        public void SearchHot(string keyword)
        {
           
        }
		#endregion

		#region  历史搜索
		/// <summary>
		/// 历史搜索
		/// </summary>
        /// <param name="sendermodel">Sendermodel.</param>
        public void HistorySearch(SendParameterModel_ClientSour sendermodel)
        {
            // The caller supplies the keyword and trade fields. This fills the realty type, sets
            // useType only for RealtyID 1301, and sets the customer scope. The push is not awaited
            // and is not animated.
            sendermodel.bizRealtyType = _model.RealtyID.Value;
            if (_model.RealtyID.Value == 1301)
            {
                sendermodel.useType = _model.UseType;
            }
            sendermodel.isMyCustomers=this._model.isMyCustomers; 
            CoreMethods.PushPageModel<SearchPassengerSourceResultPageModel>(sendermodel, false, false);

		}

		#endregion
			 
		#region 初始化数据库中的搜索
		/// <summary>
        /// 初始化时，将数据库中的搜索历史进行排序展示，辅助方法。
		/// </summary>
		/// <value>The history lis datas.</value>
		public ObservableCollection<Search_ClietnItemsModel> InitDatasFunc() 
		{ 
			// With no model, as during construction, both collections stay as they were.
			if (_model != null)
			{
				// isMyCustomers 0 reads the personal table and copies each row into a
				// Search_ClietnItemsModel. The same instance is added to both the displayed and
				// the full collection.
				if (_model.isMyCustomers == 0)
				{
					if (myMemberDatabase != null)
					{ 
						// Both collections are replaced with new instances rather than cleared,
						// which raises property changes so the bindings pick up the new lists.
						ShowHistoryLisDatas = new ObservableCollection<Search_ClietnItemsModel>();
						HistoryLisDatas = new ObservableCollection<Search_ClietnItemsModel>();
						var Members = myMemberDatabase.GetMembers(); 
						foreach (var myMember in Members)
						{
							var searchItemModel = new Search_ClietnItemsModel();
							searchItemModel.ID = myMember.ID;
							searchItemModel.HisSearchItemSre = myMember.HisSearchItemSre;
							searchItemModel.TradeType = myMember.TradeType;
							ShowHistoryLisDatas.Add(searchItemModel);
							HistoryLisDatas.Add(searchItemModel);
						}
						ShowHistoryLisDatas.Reverse();
						HistoryLisDatas.Reverse();
					}
				}
				else
				{
					if (memberDatabase != null)
					{
						// GetMembers is called twice, once for the displayed list and once for the
						// full list.
						ShowHistoryLisDatas = memberDatabase.GetMembers();
						ShowHistoryLisDatas.Reverse();
						HistoryLisDatas = memberDatabase.GetMembers();
						HistoryLisDatas.Reverse(); 
					} 
				}
			}
           

            // The height here counts every loaded row of both types. ViewIsAppearing and the
            // toggle recompute it after filtering.
            ListVHeight = ShowHistoryLisDatas.Count * 45;
            return ShowHistoryLisDatas;
        }
		#endregion

		#region 清除搜索记录
		private void DoClearHisLabGerCommFunc()
        { 
			ShowHistoryLisDatas.Clear(); 
            HistoryVisible = ShowHistoryLisDatas.Count == 0 ? false : true;
			// Deletes only rows of the current trade type from the table that matches the customer
			// scope. History of the other type survives.
			if (_model.isMyCustomers == 0)
			{
				myMemberDatabase.DeleteMemberByType(TradeTypeNumber);
			}
			else
			{
				memberDatabase.DeleteMemberByType(TradeTypeNumber);
			} 
            IsShowCleanItem = false; 
			// Reloads the remaining rows into HistoryLisDatas, so switching type still shows the
			// other history. The visible list is then emptied again.
			InitDatasFunc();
			ShowHistoryLisDatas.Clear();
        }
		#endregion

		#region 根据之前的状态初始化搜索历史的数据源
		/// <summary>
        /// 根据之前的状态初始化，辅助方法。
		/// </summary>
        /// <param name="sender">Sender.</param>
		/// <param name="e">E.</param>
		protected override void ViewIsAppearing(object sender, EventArgs e)
		{ 
            // Reloads from the table each time the page shows, so entries saved before navigating
            // to the results page appear on return.
            InitDatasFunc();
			// Same filter as the toggle: current trade type, highest ten IDs. Distinct uses the
			// row type's default equality.
			var lisData = HistoryLisDatas.Where(x => x.TradeType == TradeTypeNumber).ToList().OrderBy(x => x.ID).Reverse().Take(10).Distinct().ToList();
           
			if (lisData.Count>0)
			{
				IsShowCleanItem = true;
				HistoryVisible = true;
			}
			else
			{
				IsShowCleanItem = false;
				HistoryVisible = false;
			} 
			ShowHistoryLisDatas.Clear();
			foreach (var lis in lisData)
			{
				// Shows new copies of the rows rather than the instances held in HistoryLisDatas.
				ShowHistoryLisDatas.Add(new Search_ClietnItemsModel { TradeType = lis.TradeType, ID = lis.ID, HisSearchItemSre = lis.HisSearchItemSre });
			}
			ShowHistoryLisDatas.Reverse(); 
			ListVHeight = ShowHistoryLisDatas.Count * 45;
		}
		#endregion

		#region 将搜索历史的词条中输入SQlite数据库

		private void InsertDatasToDataBaseFunc()
        {
            // Saves the current TopSearchTypeStr text under TradeTypeNumber. The table is chosen
            // by isMyCustomers, with 0 meaning the personal table.
            if (!string.IsNullOrEmpty(TopSearchBarText))
            {
                var IsEqualisDiag = from p in ShowHistoryLisDatas where p.HisSearchItemSre != TopSearchBarText select p.HisSearchItemSre;
                if (!string.IsNullOrEmpty(IsEqualisDiag.ToString()))
                {
					if (_model.isMyCustomers == 0)
					{
						myMember.HisSearchItemSre = TopSearchBarText;
						myMember.TradeType = TradeTypeNumber;
						myMemberDatabase.AddMember(myMember);
					}
					else 
					{
						member.HisSearchItemSre = TopSearchBarText;
						member.TradeType = TradeTypeNumber;
						memberDatabase.AddMember(member);
					} 
				}
            }
               
        }
		#endregion

		#region 重置历史搜素的原始数据库
		/// <summary>
        /// 重置数据库，辅助方法，将原来存储的数据排除掉，按照之前的逻辑增加相关内容。
        /// 同时意味着不用再单一的增加搜素历史数据，进而简化方法内容。
		/// </summary>
		/// <param name="searchtext">Searchtext.</param>
		private void RereshDataBase(string searchtext)
        {
			// Deletes every stored row with this exact text, then inserts it again, so a repeated
			// search becomes a fresh entry. For isMyCustomers values other than 0 or 1 nothing is
			// deleted, yet the insert still goes to memberDatabase.
			if (_model.isMyCustomers == 0)
			{
				myMemberDatabase.DeleteMember(searchtext);
			}
			else if (_model.isMyCustomers == 1)
			{ 
				memberDatabase.DeleteMember(searchtext);
			}
            InsertDatasToDataBaseFunc();
        }
		#endregion
    }
}
