/*
 * Collects a showing record for one house listing and submits it. Init takes a HouseTapLookRequest
 * as _model, and GetEncounterType then fills the type pickers. The user picks a customer on
 * HouseSearchClientPageModel, and the choice comes back through ReverseInit or the
 * "HouseSearchClient" message. Both paths write the customer onto _model and into the bound
 * display properties. Save checks the inputs, copies them into that same _model and posts it to
 * AddHouseEncounter. SearchCustomAsync, ReverseInit, CustomInfo and Save all dereference _model,
 * so they need Init to have received a request first.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using FenviVex.Common;
using FenviVex.Services.ClientSource;
using FenviVex.PageModels.ClientSource;
using FenviVex.Models.ClientSource;
using FenviVex.PageModels.HouseSource.SearchClientSource;
using FenviVex.Services;
using FenviVex.Models.HouseSourceModel;
using FenviVex.Models.HouseSourceModel.AddNewHouse;
using FreshMvvm;
using Xamarin.Forms;

namespace FenviVex.PageModels.HouseSource
{
	public class HouseTapLookPageModel : BasePageModel
	{
		IClientSourceServices _clientService;
		IHouseSourceService _houseService;
		private ObservableCollection<string> dateList;
		public ObservableCollection<string> DateList {
			get {
				return dateList;
			}
			set {
				if (Object.Equals (dateList, value)) {
					return;
				}

				dateList = value;
				RaisePropertyChanged ("DateList");
			}
		}
		private int dateIndex;
		public int DateIndex {
			get {
				return dateIndex;
			}
			set {
				if (dateIndex == value) {
					return;
				}
				dateIndex = value;
				RaisePropertyChanged ("DateIndex");
			}
		}
		/// <summary>
		/// Encounter type key sent by Save. GetEncounterType sets it by matching a name, and
		/// SelectLookType overrides it. It stays 0 if neither has run.
		/// </summary>
		public int LookType;

		private string tapLookNum;
		public string TapLookNum {
			get {
				return tapLookNum;
			}
			set {
				if (String.Equals (tapLookNum, value, System.StringComparison.Ordinal)) {
					return;
				}

				tapLookNum = value;
				RaisePropertyChanged ("TapLookNum");
			}
		}
		/// <summary>
		/// The request passed to Init. It is changed in place by the customer callbacks and by
		/// Save, then sent as is.
		/// </summary>
		public HouseTapLookRequest _model;
		/// <summary>
		/// Filled in the same loop as LookTypeList, so index i names the entry LookTypeList holds
		/// at i, which SelectLookType relies on.
		/// </summary>
		private ObservableCollection<string> lookNameList;
		public ObservableCollection<string> LookNameList {
			get {
				return lookNameList;
			}
			set {
				if (Object.Equals (lookNameList, value)) {
					return;
				}

				lookNameList = value;
				RaisePropertyChanged ("LookNameList");
			}
		}
		private ObservableCollection<EncounterType> lookTypeList;
		public ObservableCollection<EncounterType> LookTypeList {
			get {
				return lookTypeList;
			}
			set {
				if (Object.Equals (lookTypeList, value)) {
					return;
				}

				lookTypeList = value;
				RaisePropertyChanged ("LookTypeList");
			}
		}
		private string realtyInfo;
		public string RealtyInfo {
			get {
				return realtyInfo;
			}
			set {
				if (String.Equals (realtyInfo, value, System.StringComparison.Ordinal)) {
					return;
				}

				realtyInfo = value;
				RaisePropertyChanged ("RealtyInfo");
			}
		}
		private string customerInfo;
		public string CustomerInfo {
			get {
				return customerInfo;
			}
			set {
				if (String.Equals (customerInfo, value, System.StringComparison.Ordinal)) {
					return;
				}

				customerInfo = value;
				RaisePropertyChanged ("CustomerInfo");
			}
		}
		private string customNum;
		public string CustomNum {
			get {
				return customNum;
			}
			set {
				if (String.Equals (customNum, value, System.StringComparison.Ordinal)) {
					return;
				}

				customNum = value;
				RaisePropertyChanged ("CustomNum");
			}
		}
		private DateTime customDate;
		public DateTime CustomDate {
			get {
				return customDate;
			}
			set {
				if (EqualityComparer<DateTime>.Default.Equals (customDate, value)) {
					return;
				}

				customDate = value;
				RaisePropertyChanged ("CustomDate");
			}
		}
		private bool customerInfoVisible;
		public bool CustomerInfoVisible {
			get {
				return customerInfoVisible;
			}
			set {
				if (customerInfoVisible == value) {
					return;
				}

				customerInfoVisible = value;
				RaisePropertyChanged ("CustomerInfoVisible");
			}
		}
		private bool searchCustoming;
		public bool SearchCustoming {
			get {
				return searchCustoming;
			}
			set {
				if (searchCustoming == value) {
					return;
				}

				searchCustoming = value;
				RaisePropertyChanged ("SearchCustoming");
			}
		}
		private TimeSpan customTime;
		public TimeSpan CustomTime {
			get {
				return customTime;
			}
			set {
				if (EqualityComparer<TimeSpan>.Default.Equals (customTime, value)) {
					return;
				}

				customTime = value;
				RaisePropertyChanged ("CustomTime");
			}
		}

		/// <summary>
		/// CustomNum starts as the placeholder that Save treats as no customer chosen. CustomTime
		/// drops seconds, so 14:37:52 becomes 14:37:00.
		/// </summary>
		public HouseTapLookPageModel (IClientSourceServices service, IHouseSourceService houseservice)
		{
			_clientService = service;
			_houseService = houseservice;
			DateList = new ObservableCollection<string> ();
			DateList.Add ("今天");
			DateList.Add ("昨天");
			DateList.Add ("前天");
			DateIndex = 0;
			CustomDate = DateTime.Now;
			CustomNum = "请选择";
			CustomerInfoVisible = false;
			CustomerInfo = "";
			CustomTime = new TimeSpan (DateTime.Now.Hour, DateTime.Now.Minute, 0);
			LookTypeList = new ObservableCollection<EncounterType> ();
			LookNameList = new ObservableCollection<string> ();
		}

		/// <summary>
		/// RealtyInfo has every asterisk removed, so "A*B*" shows as "AB".
		/// </summary>
		public async override void Init (object initData)
		{
			base.Init (initData);
			if (initData != null) {
				_model = initData as HouseTapLookRequest;
				RealtyInfo = _model.RealtyInfo.Replace ("*", "");
			}
			await GetEncounterType ();
		}

		/// <summary>
		/// A null or empty reply leaves both lists and LookType unchanged. If several entries carry
		/// the matched name, the last one wins.
		/// </summary>
		async Task GetEncounterType ()
		{
			List<EncounterType> data = await _houseService.GetEncounterType ();
			if (data != null && data.Count > 0) {
				LookNameList.Clear ();
				foreach (var item in data) {
					if (item.value.Equals ("二手带看")) {
						LookType = item.key;
					}
					LookTypeList.Add (item);
					LookNameList.Add (item.value);
				}
			}
		}

		/// <summary>
		/// index must be a valid position in LookTypeList, or the indexer throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		public void SelectLookType (int index)
		{
			LookType = LookTypeList [index].key;
		}

		/// <summary>
		/// Checks run in a fixed order: customer chosen, code non-blank, code length, then content
		/// non-blank. Only the first failure is shown. Any exception is swallowed after hiding the
		/// busy indicator.
		/// </summary>
		public async void Save (string content)
		{
			try {
				if (CustomNum == null || CustomNum.Trim () == "" || CustomNum.Trim () == "请选择") {
					await ShowToactIndicator ("请选择客源!");
				} else if (TapLookNum != null && TapLookNum.Trim () != "") {
					// The limit counts the untrimmed text, so leading or trailing spaces use up
					// part of the 20 characters.
					if (TapLookNum.Length > 20) {
						await ShowToactIndicator ("带看单号最多20位 , 请重新输入");
					} else if (content != null && content.Trim () != "") {
						ShowBusyIndicator ("保存中");
						List<HouseTapLookRequest> requestList = new List<HouseTapLookRequest> ();
						// _model is changed in place. CustomerInfo already holds the request's own
						// customer text, so it replaces the model's text rather than prefixing it.
						_model.CustomerInfo = CustomerInfo;
						var model = _model;
						string typeName = _model.TradeType == 0 ? "求租" : "求购";
						// Joins the date as yyyy.MM.dd with the TimeSpan text hh:mm:ss, e.g. "…
						// 14:37:00". The result is parsed back with the current culture, so date
						// and time picked separately become one value.
						model.DateTime =Convert.ToDateTime( string.Format ("{0} {1}", CustomDate.ToString("yyyy.MM.dd"), CustomTime));
						model.EncounterCode = TapLookNum;
						model.Content = content;
						model.EncounterType = LookType;
						// The service takes a list, but only this single record is ever added.
						requestList.Add (model);
						var result = await _clientService.AddHouseEncounter (requestList);
						if (result != null) {
							// A returnState of 0 counts as success. The event is tagged with
							// RealtyID, and the page pops, handing "1" and the result to the
							// previous page model.
							if (result.returnState == 0) {
								UmengAnalytics.TrackEvent("房源-录带看成功",new Dictionary<String, String> { { "房源编号", _model.RealtyID.ToString() } });
								HideBusyIndicator ();
								PopPageModelUtil.GetInstance().PopPageModel(this, "1",result);
							} else {
								HideBusyIndicator ();
								await CoreMethods.DisplayAlert ("", result.errorMsg.ToString (), "确定");
							}
						}
						// Also reached after both branches above and when result is null, so the
						// indicator is hidden on every completed call.
						HideBusyIndicator ();
					} else {
						await ShowToactIndicator ("请输入带看结果!");
					}
				} else {
					await ShowToactIndicator ("请输入带看编号!");
				}
			} catch (Exception) {
				HideBusyIndicator ();
			}
		}

		/// <summary>
		/// 查找客源
		/// </summary>
		public async void SearchCustomAsync ()
		{
            // SubBizType plus 100 goes into the RealtyID field. TradeType.Value throws
            // InvalidOperationException if TradeType is null. The page is pushed non-modal with
            // animation.
            SearchSenderDataModel data = new SearchSenderDataModel{
                RealtyID = _model.SubBizType + 100, 
                ClientTypeNum = _model.TradeType.Value, 
                ClientStr = _model.CustomerInfo
            };

			CoreMethods.PushPageModel<HouseSearchClientPageModel>(data, false, true);

		}
		/// <summary>
		/// Runs when the search page pops with a chosen ClientSourceItem. With tradeType 0 and name
		/// "N", CustomerInfo becomes "N :" plus the rent label and "-", followed by
		/// _model.CustomerInfo. CustomNum becomes "N-" plus the customer code.
		/// </summary>
		public override void ReverseInit (object returnedData)
		{
			if (returnedData != null) {
				var searchCustom = returnedData as ClientSourceItem;
				string typeName = searchCustom.tradeType == 0 ? "求租" : "求购";

				var rentPrice = string.Format ("求租价:{0}元/㎡", searchCustom.rentPrice);
				var saPrice = string.Format ("求购价:{0}万", searchCustom.salePrice);
				var price = _model.TradeType == 0 ? rentPrice : saPrice;
				CustomerInfo = string.Format ("{0} :{1}-", searchCustom.customerName, typeName) + _model.CustomerInfo;
				CustomNum = searchCustom.customerName + "-" + searchCustom.customerCode;
				// These two ids are what Save sends to identify the chosen customer.
				_model.CustomerID = searchCustom.customerID;
				_model.CustomerSourceNum = searchCustom.customerCode;
			}
		}


		/// <summary>
		/// Does the same as ReverseInit for a ClientSourceItem delivered by MessagingCenter. It
		/// then unsubscribes, so further messages are ignored until ViewIsAppearing subscribes
		/// again.
		/// </summary>
		void CustomInfo (ClientSourceItem custom)
		{
			string typeName = custom.tradeType == 0 ? "求租" : "求购";
			var rentPrice = string.Format ("求租价:{0}元/㎡", custom.rentPrice);
			var saPrice = string.Format ("求购价:{0}万", custom.salePrice);
			var price = _model.TradeType == 0 ? rentPrice : saPrice;
			CustomerInfo = string.Format ("{0} :{1}-", custom.customerName, typeName) + _model.CustomerInfo;
			CustomNum = custom.customerName + "-" + custom.customerCode;
			_model.CustomerID = custom.customerID;
			_model.CustomerSourceNum = custom.customerCode;
			MessagingCenter.Unsubscribe<ClientSourceItem> (this, "HouseSearchClient");
		}

		protected override void ViewIsAppearing (object sender, System.EventArgs e)
		{
			base.ViewIsAppearing (sender, e);
			// Subscribes again on each appearance, because CustomInfo removes the subscription
			// after one message.
			MessagingCenter.Subscribe<ClientSourceItem> (this, "HouseSearchClient", CustomInfo);
		}


		/// <summary>
		/// Only calls the base. The message subscription is removed in CustomInfo, not here.
		/// </summary>
		protected override void ViewIsDisappearing (object sender, System.EventArgs e)
		{
			base.ViewIsDisappearing (sender, e);
		}
	}
}
