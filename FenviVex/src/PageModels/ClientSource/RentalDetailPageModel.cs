/*
 * Backs a customer-demand detail page. Init reads a DetailInput, sets the trade prefix, the
 * realty-type section flags and the demand text, then calls LoadDetail. LoadDetail runs the
 * follow-up check, the customer detail fetch and the follow-up list fetch on a worker thread, then
 * either pushes a forced follow-up page or fills DetailInfo through LoadDetailMsgInfoFunc and
 * rebuilds ListData. The shared _isFirst flag starts true: while it is set, the first load may
 * reuse a detail carried by the input and the page stays hidden until loaded. The navigation
 * handlers clear it, which makes ViewIsAppearing rerun the check and lets ReverseInit always
 * refetch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using FenviVex.Common;
using static FenviVex.Control.ClientSource.DetailListCell;
using FenviVex.Models.ClientSource;
using FenviVex.Models.ClientSource.AddClient;
using FenviVex.Models.HouseSourceModel.AddNewHouse;
using FenviVex.Services.ClientSource;
using Newtonsoft.Json;
using Plugin.Messaging;
using Xamarin.Forms;
using System.Collections.ObjectModel;
using Acr.UserDialogs;

namespace FenviVex.PageModels.ClientSource
{
	public class RentalDetailPageModel:BasePageModel
	{
		/// <summary>
		/// Sets _isFirst so the first LoadDetail may reuse the input's detail, and starts with the
		/// realty sections and contact list hidden until Init and CallPhone decide. DetailInfo is
		/// created once here and later filled field by field rather than replaced.
		/// </summary>
		public RentalDetailPageModel(IClientSourceServices service)
		{
			CanExecute = true;
			_isFirst = true;
			ShopVisible = false;
			OfficeVisible = false;
			HouseVisible = false;
			ContactsList = new ObservableCollection<ClientContacts>();
			ContactVisible = false;
			_clientSourceServices = service;
			DetailInfo = new BuyDetailInfo();

			DetailMsgInfoModel = new RootRentalDatailMsgInforModel();

			LookHistoryCommand = new Command(GoTapLookHistiry);
			TapLookCommand = new Command(GoTapLookPage);
			GoLeaseHouseListComm = new Command(GoLeaseHouseListCommFunc);
			GoFollowUpComm = new Command(GoAddFolllowUpFunc);
			GoEditCommand = new Command(GoEditCommandFunc);
			PhoneCommand = new Command(CallPhone);
			ListData = new ObservableCollection<ShowFollowUpModel>();
		}

		IClientSourceServices _clientSourceServices;

		bool _canExecute;
		/// <summary>
		/// Guards CheckNeedFollowUp against overlapping runs: it is cleared while that method
		/// awaits the server and set back to true afterwards.
		/// </summary>
		public bool CanExecute
		{
			get { return _canExecute; }
			set
			{
				if (_canExecute != value)
				{
					_canExecute = value;
					RaisePropertyChanged("CanExecute");
				}
			}
		}

		bool _pageVisible;
		/// <summary>
		/// Set false on the first load and set true only in LoadDetail's state-0 branch, so a first
		/// load that ends in any other state keeps the page hidden.
		/// </summary>
		public bool PageVisible
		{
			get { return _pageVisible; }
			set
			{
				if (_pageVisible != value)
				{
					_pageVisible = value;
					RaisePropertyChanged("PageVisible");
				}
			}
		}

		public Color ClientColor
		{
			get { return UIFactory.COLOR_PRIMARY_FONTSIZE; }
		}

		bool _contactVisible;
		/// <summary>
		/// Turned on by CallPhone once a contact reply is parsed, and turned off again by
		/// CheckNeedFollowUp and each time the view appears.
		/// </summary>
		public bool ContactVisible
		{
			get { return _contactVisible; }
			set
			{
				if (_contactVisible != value)
				{
					_contactVisible = value;
					RaisePropertyChanged("ContactVisible");
				}
			}
		}

		/// <summary>
		/// While true, LoadDetail hides the page and may skip the detail fetch, and IsAddFollowUp
		/// reads false; the navigation handlers, ReverseInit and the state-5 branch of LoadDetail
		/// clear it.
		/// </summary>
		bool _isFirst;
		string _ownerName;
		public string OwnerName
		{
			get { return _ownerName; }
			set
			{
				if (string.Equals(_ownerName, value))
				{
					return;
				}

				_ownerName = value;
				RaisePropertyChanged("OwnerName");
			}
		}


		string _ownerPhone;
		public string OwnerPhone
		{
			get { return _ownerPhone; }
			set
			{
				if (string.Equals(_ownerPhone, value))
				{
					return;
				}

				_ownerPhone = value;
				RaisePropertyChanged("OwnerPhone");
			}
		}


		string _realtionName;
		public string RealtionName
		{
			get { return _realtionName; }
			set
			{
				if (string.Equals(_realtionName, value))
				{
					return;
				}

				_realtionName = value;
				RaisePropertyChanged("RealtionName");
			}
		}

		int _rentalHeight;
		/// <summary>
		/// Height of the contact list, set by CallPhone at 60 per contact and capped at 180.
		/// </summary>
		public int RentalHeight {
			get { return _rentalHeight; }
			set {
				if (_rentalHeight != value) {
					_rentalHeight = value;
					RaisePropertyChanged ("RentalHeight");
				}
			}
		}

		ObservableCollection<ClientContacts> _contactsList;
		public ObservableCollection<ClientContacts> ContactsList
		{
			get { return _contactsList; }
			set
			{
				if (Equals(_contactsList, value))
				{
					return;
				}

				_contactsList = value;
				RaisePropertyChanged("ContactsList");
			}
		}

		string _clientRecord;
		public string ClientRecord {
			get { return _clientRecord; }
			set {
				if (_clientRecord != value) {
					_clientRecord = value;
					RaisePropertyChanged ("ClientRecord");
				}
			}
		}

		bool _recordVisible;
		public bool RecordVisible {
			get { return _recordVisible; }
			set {
				if (_recordVisible != value) {
					_recordVisible = value;
					RaisePropertyChanged ("RecordVisible");
				}
			}
		}

		string _clientDemand;
		public string ClientDemand {
			get { return _clientDemand; }
			set {
				if (_clientDemand != value) {
					_clientDemand = value;
					RaisePropertyChanged ("ClientDemand");
				}
			}
		}

		bool _shopVisible;
		public bool ShopVisible {
			get {
				return _shopVisible;
			}
			set {
				if (_shopVisible != value) {
					_shopVisible = value;
					RaisePropertyChanged ("ShopVisible");
				}
			}
		}

		bool _houseVisible;
		public bool HouseVisible {
			get {
				return _houseVisible;
			}
			set {
				if (_houseVisible != value) {
					_houseVisible = value;
					RaisePropertyChanged ("HouseVisible");
				}
			}
		}

		bool _officeVisible;
		public bool OfficeVisible {
			get {
				return _officeVisible;
			}
			set {
				if (_officeVisible != value) {
					_officeVisible = value;
					RaisePropertyChanged ("OfficeVisible");
				}
			}
		}

		bool _noteVisible;
		public bool NoteVisible {
			get { return _noteVisible; }
			set {
				if (_noteVisible != value) {
					_noteVisible = value;
					RaisePropertyChanged ("NoteVisible");
					}
			}
		}

		BuyDetailInfo _detailInfo;
		public BuyDetailInfo DetailInfo
		{
			get { return _detailInfo; }
			set
			{
				if (Equals(_detailInfo, value))
				{
					return;
				}

				_detailInfo = value;
				RaisePropertyChanged("DetailInfo");
			}
		}

		Command _tapLookCommand;
		public Command TapLookCommand
		{
			get { return _tapLookCommand; }
			set
			{
				if (Equals(_tapLookCommand, value))
				{
					return;
				}

				_tapLookCommand = value;
				RaisePropertyChanged("TapLookCommand");
			}
		}

		Command _listRefreshCommand;
		public Command _listRefreshComm
		{
			get { return _listRefreshCommand; }
			set
			{
				if (Equals(_listRefreshCommand, value))
				{
					return;
				}

				_listRefreshCommand = value;
				RaisePropertyChanged("_listRefreshComm");
			}
		}

		bool _isListRefresh;
		public bool _IslistRefresh
		{
			get { return _isListRefresh; }
			set
			{
				if (_isListRefresh != value)
				{
					_isListRefresh = value;
					RaisePropertyChanged("_IslistRefresh");
				}
			}
		}

		Command _lookHistoryCommand;
		public Command LookHistoryCommand {
			get {
				return _lookHistoryCommand;
			}
			set {
				if (Equals (_lookHistoryCommand, value)) {
					return;
				}
				_lookHistoryCommand = value;
				RaisePropertyChanged ("LookHistoryCommand");
			}
		}

		ObservableCollection<ShowFollowUpModel> _listData;
		public ObservableCollection<ShowFollowUpModel> ListData {
			get {
				return _listData;
			}
			set {
				if (Equals (_listData, value)) {
					return;
				}
				_listData = value;
				RaisePropertyChanged ("ListData");
			}
		}

		/// <summary>
		/// Computed from _isFirst on each read with no change notification; ViewIsAppearing uses it
		/// so the follow-up check runs only after the page has been left and shown again.
		/// </summary>
		public bool IsAddFollowUp {
			get {
				return !_isFirst;
			}
		}


		Command _goLeaseHouseListComm;
		public Command GoLeaseHouseListComm {
			get {
				return _goLeaseHouseListComm;
			}
			set {
				if (Equals (_goLeaseHouseListComm, value)) {
					return;
				}
				_goLeaseHouseListComm = value;
				RaisePropertyChanged ("GoLeaseHouseListComm");
			}
		}

		Command _goFollowUpComm;
		public Command GoFollowUpComm {
			get {
				return _goFollowUpComm;
			}
			set {
				if (Equals (_goFollowUpComm, value)) {
					return;
				}
				_goFollowUpComm = value;
				RaisePropertyChanged ("GoFollowUpComm");
			}
		}


		Command _goEditCommand;
		public Command GoEditCommand
		{
			get { return _goEditCommand; }
			set
			{
				if (Equals(_goEditCommand, value))
				{
					return;
				}

				_goEditCommand = value;
				RaisePropertyChanged("GoEditCommand");
			}
		}

		int? _customerID;
		/// <summary>
		/// Copied from the input in Init and passed to the detail and follow-up list service calls.
		/// </summary>
		public int? CustomerID
		{
			get { return _customerID; }
			set
			{
				if (Equals(_customerID, value))
				{
					return;
				}

				_customerID = value;
				RaisePropertyChanged("CustomerID");
			}
		}

		int _realtyType;
		public int RealtyType
		{
			get { return _realtyType; }
			set
			{
				if (_realtyType != value)
				{
					_realtyType = value;
					RaisePropertyChanged("RealtyType");
				}
			}
		}


		Command _phoneCommand;
		public Command PhoneCommand
		{
			get { return _phoneCommand; }
			set
			{
				if (Equals(_phoneCommand, value))
				{
					return;
				}

				_phoneCommand = value;
				RaisePropertyChanged("PhoneCommand");
			}
		}


		/// <summary>
		/// Does nothing without input or without a working network. The flags and ClientDemand set
		/// here are set again by LoadDetailMsgInfoFunc from the same input once the detail arrives.
		/// </summary>
		public override async void Init(object initData)
		{
			base.Init(initData);
			if (initData != null)
			{
				var netWorkBool = await CheckNetWork(true);
				if (netWorkBool)
				{
					_input = initData as DetailInput;
					CustomerID = _input.CustomerId;
					RealtyType = _input.RealtyType;
					if (initData != null) {
						var input = initData as DetailInput;
						_input = input;
						// TradeType 1 selects the purchase prefix; any other value, 0 included,
						// selects the rental prefix.
						var trade = input.TradeType == 1 ? "求购-" : "求租-";
						DetailInfo.TradeType = input.TradeType;
						DetailInfo.strRealtyType = input.RealtyType.ToString ();
						DetailInfo.UseType = input.UseType;
						// 1301 shows the house section and picks the second word by UseType, 0
						// versus any other value; 1302 shows the shop section and 1303 the office
						// section. For example, TradeType 0 with RealtyType 1302 gives the rental
						// prefix followed by the shop word. Any other type leaves the flags as the
						// constructor set them and ClientDemand unset.
						switch (input.RealtyType) {
						case 1301:
							ShopVisible = false;
							OfficeVisible = false;
							HouseVisible = true;
							if (input.UseType.Value == 0) {
								ClientDemand = string.Format ("{0}住宅", trade);
							} else {
								ClientDemand = string.Format ("{0}别墅", trade);
							}
							break;
						case 1302:
							ShopVisible = true;
							OfficeVisible = false;
							HouseVisible = false;
							ClientDemand = string.Format ("{0}商铺", trade);
							break;
						case 1303:
							ShopVisible = false;
							OfficeVisible = true;
							HouseVisible = false;
							ClientDemand = string.Format ("{0}写字楼", trade);
							break;
						}
					} 
					await LoadDetail();
				}
			}
		}


		Thickness _titleMargin;
		/// <summary>
		/// Zero when the edit icon is shown and 40 on the right otherwise; both are set at the end
		/// of LoadDetailMsgInfoFunc.
		/// </summary>
		public Thickness TitleMargin {
			get { return _titleMargin; }
			set {
				if (EqualityComparer<Thickness>.Default.Equals (_titleMargin, value)) {
					return;
				}
				_titleMargin = value;
				RaisePropertyChanged ("TitleMargin");
			}
		}


		bool _isEdit;
		/// <summary>
		/// Copied from the detail's access permissions; it decides the right-hand icon and the
		/// title margin.
		/// </summary>
		public bool IsEdit {
			get { return _isEdit; }
			set {
				if (_isEdit != value) {
					_isEdit = value;
					RaisePropertyChanged ("IsEdit");
				}
			}
		}


		bool _addFollowUp;
		/// <summary>
		/// Access permission checked by GoAddFolllowUpFunc before it opens the follow-up page.
		/// </summary>
		public bool AddFollowUp {
			get { return _addFollowUp; }
			set {
				if (_addFollowUp != value) {
					_addFollowUp = value;
					RaisePropertyChanged ("AddFollowUp");
				}
			}
		}

		bool _readCustomerEncounter;
		/// <summary>
		/// Access permission checked by GoTapLookHistiry before it opens the visit history.
		/// </summary>
		public bool ReadCustomerEncounter {
			get { return _readCustomerEncounter; }
			set {
				if (_readCustomerEncounter != value) {
					_readCustomerEncounter = value;
					RaisePropertyChanged ("ReadCustomerEncounter");
				}
			}
		}

		RootRentalDatailMsgInforModel _detailMsgInfoModel;
		RootRentalDatailMsgInforModel DetailMsgInfoModel
		{
			get { return _detailMsgInfoModel; }
			set
			{
				if (Equals(_detailMsgInfoModel, value))
				{
					return;
				}

				_detailMsgInfoModel = value;
				RaisePropertyChanged("DetailMsgInfoModel");
			}
		}

		/// <summary>
		/// Copies one detail response into DetailInfo and the page flags, in place. Any exception
		/// while copying is caught and only hides the busy indicator, so the fields assigned before
		/// the throw stay and the remaining fields keep their earlier values.
		/// </summary>
		void LoadDetailMsgInfoFunc(RootRentalDatailMsgInforModel result)
		{
			try
			{
				// Computed before the null check because the realty switch further down needs it.
				var trade = _input.TradeType == 1 ? "求购-" : "求租-";
				// A null response or payload shows a server error toast and changes nothing on the
				// page.
				if (result == null || result.returnData == null)
				{
					HideBusyIndicator();
					ShowToactIndicator("服务器错误，请重试");
					return;
				}
			
				if (result != null && result.returnData != null)
				{
					var obj = result.returnData;
					IsEdit = obj.customerAccessPermission.modifyCustomer;
					AddFollowUp = obj.customerAccessPermission.addFollowUp;
					ReadCustomerEncounter = obj.customerAccessPermission.readCustomerEncounter;
					DetailInfo.hideCustomerContactPhone = obj.customerAccessPermission.hideCustomerContactPhone;
					DetailInfo.AreaIDs = obj.areaIDs;
					DetailInfo.AreaNames = obj.areaNames;
					DetailInfo.DistrictIDs = obj.districtIDs;
					DetailInfo.DistrictNames = obj.districtNames;
					DetailInfo.commissionDate =string.IsNullOrEmpty(obj.commissionDate)?"--":string.Format("{0}-{1}",obj.commissionDate,obj.commissionDate);
					DetailInfo.CustomerName = obj.customerName;
					DetailInfo.strCustomerClass = string.IsNullOrEmpty(obj.strCustomerClass)?"无等级":obj.strCustomerClass;
					DetailInfo.CustomerID = obj.customerID;
					DetailInfo.ShopTradeName = obj.ShopTradeName;
					DetailInfo.StrSourceType = obj.strSourceType;
					DetailInfo.strCustomerStatus = obj.strCustomerStatus;
					// Overwrites the commission date assigned a few lines earlier from the same
					// source field, so DetailInfo keeps the UIFactory.SetDatetime result.
					DetailInfo.commissionDate = UIFactory.SetDatetime(obj.commissionDate);
					DetailInfo.strPublicCustomerType = string.IsNullOrEmpty(obj.strPublicCustomerType)?"--":obj.strPublicCustomerType;
					DetailInfo.AddressStr = string.Format("{0}",obj.areaNames);
					DetailInfo.ReqArea = string.Format("{0}㎡",obj.reqArea);
					DetailInfo.ReqAreaStart = obj.reqAreaStart;
					DetailInfo.ReqAreaEnd = obj.reqAreaEnd;
					DetailInfo.customercode = obj.customercode;
					DetailInfo.strFaceOrientation = string.IsNullOrEmpty(obj.strFaceOrientation)?"--":obj.strFaceOrientation;
					DetailInfo.strUseType = string.IsNullOrEmpty(obj.strLiveStatus)?"--":obj.strLiveStatus;
					DetailInfo.strPayType = string.IsNullOrEmpty(obj.strPayType)?"--":obj.strPayType;
					DetailInfo.strDecorationLevel = string.IsNullOrEmpty(obj.strDecorationLevel)?"--":obj.strDecorationLevel;
					// TradeType 0 shows rent with a unit chosen by realty type: 1301 and 1302 use
					// a per-month unit, and 1303 uses a per-square-metre-per-day unit. For
					// example, rentPrice 3000 with 1303 shows 3000 with the daily area unit, and
					// an unknown type leaves RentPrice as it was. Any other TradeType shows
					// salePrice with the ten-thousand unit, or "--" when it is empty.
					if ( _input.TradeType == 0)
					{
						if(string.IsNullOrEmpty (obj.rentPrice))
						{
							DetailInfo.RentPrice ="--";
						}
						else if(_input.RealtyType == 1301)
						{
							DetailInfo.RentPrice =string.Format("{0}元/月", obj.rentPrice);
						}
						else if(_input.RealtyType == 1302)
						{
							DetailInfo.RentPrice =string.Format("{0}元/月", obj.rentPrice);
						}
						else if(_input.RealtyType == 1303)
						{
							DetailInfo.RentPrice =string.Format("{0}元/㎡·天", obj.rentPrice);
						}
						DetailInfo.RentPriceStart = obj.rentPriceStart;
						DetailInfo.RentPriceEnd = obj.rentPriceEnd;
					}
					else
					{
						DetailInfo.RentPrice =  string.IsNullOrEmpty (obj.salePrice) ? "--" : string.Format("{0} 万", obj.salePrice);
						DetailInfo.SalePriceStart =  obj.salePriceStart;
						DetailInfo.SalePriceEnd = obj.salePriceEnd ;
					}
					DetailInfo.Memo = obj.memo;
					DetailInfo.RoomNums = obj.roomNums;
					DetailInfo.LivingRoomNums = obj.livingRoomNums;
					DetailInfo.ToiletNums = obj.ToiletNums;
					DetailInfo.RoomNumStart = obj.roomNumStart;
					DetailInfo.RoomNumEnd = obj.roomNumEnd;
					DetailInfo.LivingRoomNumStart = obj.livingRoomNumStart;
					DetailInfo.LivingRoomNumEnd = obj.livingRoomNumEnd;
					DetailInfo.ToiletNumStart = obj.ToiletNumStart;
					DetailInfo.ToiletNumEnd = obj.ToiletNumEnd;
					// Builds the layout text as rooms, then living rooms, then toilets. Equal
					// start and end values print the start value alone, e.g. start 2 and end 2
					// give "2 室 ". Different values print the Nums text as sent. Only the room
					// step assigns layout; the other steps append, so if RoomNums is empty they
					// append to whatever layout already held.
					if (!string.IsNullOrEmpty(DetailInfo.RoomNums))
					{
						if (DetailInfo.RoomNumStart == DetailInfo.RoomNumEnd)
						{
							DetailInfo.layout = string.Format("{0} 室 ", DetailInfo.RoomNumStart);
						}
						else
						{
							DetailInfo.layout = string.Format("{0} 室 ", DetailInfo.RoomNums);
						}
					}

					if (!string.IsNullOrEmpty(DetailInfo.LivingRoomNums))
					{
						if (DetailInfo.LivingRoomNumStart == DetailInfo.LivingRoomNumEnd)
						{
							DetailInfo.layout += string.Format("{0} 厅 ",DetailInfo.LivingRoomNumStart);
						}
						else
						{
							DetailInfo.layout += string.Format("{0} 厅 ", DetailInfo.LivingRoomNums);
						}
					}

					if (!string.IsNullOrEmpty(DetailInfo.ToiletNums))
					{
						if (DetailInfo.ToiletNumStart == DetailInfo.ToiletNumEnd)
						{
							DetailInfo.layout += string.Format("{0} 卫", DetailInfo.ToiletNumStart);
						}
						else
						{
							DetailInfo.layout += string.Format("{0} 卫", DetailInfo.ToiletNums);
						}
					}

					// An empty encounterTotal shows the "none" text and hides the record row,
					// which makes GoTapLookHistiry do nothing; "4" is shown as "4 条 ".
					NoteVisible = string.IsNullOrEmpty (obj.memo) ? false : true;
					ClientRecord = string.IsNullOrEmpty (obj.encounterTotal) ? "无" : obj.encounterTotal + " 条 ";
					RecordVisible = string.IsNullOrEmpty (obj.encounterTotal) ? false : true;
				}

				// Repeats Init's mapping from the current _input, so after ReverseInit changes the
				// trade type the demand prefix follows it.
				switch (_input.RealtyType) {
				case 1301:
					ShopVisible = false;
					OfficeVisible = false;
					HouseVisible = true;
					if (_input.UseType.Value == 0) {
						ClientDemand = string.Format ("{0}住宅", trade);
					} else {
						ClientDemand = string.Format ("{0}别墅", trade);
					}
						
					break;
				case 1302:
					ShopVisible = true;
					OfficeVisible = false;
					HouseVisible = false;
					ClientDemand = string.Format ("{0}商铺", trade);
					break;
				case 1303:
					ShopVisible = false;
					OfficeVisible = true;
					HouseVisible = false;
					ClientDemand = string.Format ("{0}写字楼", trade);
					break;
				}

				// Edit permission shows the right-hand icon; without it, a 40-unit right margin is
				// applied to the title.
				if (IsEdit) {
					RightIconVisible = true;
					TitleMargin = new Thickness (0, 0, 0, 0);

				} else {
					RightIconVisible = false;
					TitleMargin = new Thickness (0, 0, 40, 0);
				}
			}
			catch(Exception)
			{
				HideBusyIndicator();
			}
		}


		/// <summary>
		/// Fetches the page data and then acts on the follow-up check. State 5 with data sends the
		/// user to a forced follow-up, and state 0 with data fills the page. The detail and the
		/// follow-up list are applied only in the state-0 case.
		/// </summary>
		async Task LoadDetail()
		{
			if (_isFirst) {
				PageVisible = false;
			}
			Device.BeginInvokeOnMainThread(() => {
				ShowBusyIndicator("加载中");
			});
			// Start as empty objects so the checks after the worker block can read them even when
			// the network check fails and no call is made.
			var result = new RootRentalDatailMsgInforModel ();
			var followUpListData = new FollowUpModelCSRoot();
			var checkResult = new ReturnResult ();
			bool checkNet = await CheckNetWork(true);

			// The continuation runs whether the calls succeed or fault, and it only hides the
			// indicator and shows a toast on fault. Awaiting it does not rethrow, so after a fault
			// the code below sees whatever values were assigned before the failure.
			await Task.Run(async () =>
			{
				if (checkNet)
				{
					checkResult = await _clientSourceServices.CheckIsNeedFollowup();
					// A detail passed in by the previous page is reused on the first load instead
					// of fetching it again.
					if (_input.HasDetail && _isFirst)
					{
						result = _input.CustomerDetail;
					}
					else
					{
						result = await _clientSourceServices.GetCustomerDetailFunc(CustomerID, RealtyType);
					}
					followUpListData = await _clientSourceServices.GetCustomerDetailFollowUpListDataFunc(CustomerID, 0);
				}
			}).ContinueWith(second =>
			{
				Device.BeginInvokeOnMainThread(() =>
				{
					HideBusyIndicator();
					if (second.IsFaulted)
					{
						ShowToactIndicator("服务器错误，请重试");
					}
				});
			});


			// State 5 with data alerts the user and pushes the forced follow-up page for the
			// customer ID in returnData, parsed with int.Parse; the fetched detail is not shown in
			// that case.
			if (checkResult != null && checkResult.returnData != null && checkResult.returnState == 5)
			{
				if (checkResult.returnData == null)
				{
					ShowToactIndicator(checkResult.errorMsg);
				}
				else
				{
					// Cleared before the push so that, on return, IsAddFollowUp is true and
					// ViewIsAppearing reruns the check.
					_isFirst = false;
					await CoreMethods.DisplayAlert("", "存在查看业主后未写跟进的操作，请先填写客源跟进", "确定");
					var detailinfo = new BuyDetailInfo();
					detailinfo.CustomerID = int.Parse(checkResult.returnData.ToString());
					detailinfo.TradeType = _input.TradeType;
					detailinfo.strRealtyType = _input.RealtyType.ToString();
					detailinfo.IsForce = true;
					await CoreMethods.PushPageModel<AddFollowUpPageModel>(detailinfo, false, Animate);
				}
			}
			else if (checkResult != null && checkResult.returnData != null && checkResult.returnState == 0 && checkNet)
			{
				// Runs only for state 0 with data and a working network; ListData is cleared and
				// rebuilt on every such load, so reloads do not duplicate entries.
				LoadDetailMsgInfoFunc(result);
				ListData.Clear();
				if (followUpListData != null && followUpListData.items != null)
				{
					// Newest entries come first by createDateTime, and each content has newlines
					// and backslashes stripped, e.g. "a\nb" becomes "ab".
					var items = from x in followUpListData.items
					            orderby x.createDateTime descending
					            select x;
					if (items != null)
					{
						foreach (var item in items)
						{
							var model = new ShowFollowUpModel { TimeStr = item.createDateTime };
							var newStr= item.content.Replace("\n", "").Replace("\\", "");
							model.ContentTextStr = newStr;
							ListData.Add(model);
						}
					}
				}
				PageVisible = true;
			}

		}


		/// <summary>
		/// Set by Init. LoadDetail reads its HasDetail and CustomerDetail, the detail mapping reads
		/// its trade and realty types, and the forced follow-up pushes copy them; ReverseInit may
		/// replace its TradeType.
		/// </summary>
		DetailInput _input;

		#region 意向面积，租金点击查看
		/// <summary>
		/// Clears _isFirst before pushing so the return is handled as a revisit; the pushed page
		/// receives DetailInfo as its init data.
		/// </summary>
		void GoLeaseHouseListCommFunc(object obj)
		{
			_isFirst = false;
			CoreMethods.PushPageModel<MarrayedHouseListPageModel>(DetailInfo, false, Animate);
		}



		/// <summary>
		/// Does nothing when the record row is hidden; without read permission it shows the
		/// no-permission toast instead of navigating.
		/// </summary>
		void GoTapLookHistiry(object obj)
		{
			if (RecordVisible)
			{
				if (ReadCustomerEncounter)
				{
					_isFirst = false;
					PushPageModelUtil.GetInstance().TapLookHistoryPageModel(this,DetailInfo.CustomerID,0);
				}
				else
				{
					ShowToactIndicator ("很抱歉，您暂无权限访问~");
				}

			}
		}

		/// <summary>
		/// Logs an analytics event keyed by the customer code, then sets DetailInfo.TradeType to 0
		/// before pushing; GoEditCommandFunc sets it back from the input.
		/// </summary>
		void GoTapLookPage(object obj)
		{
			_isFirst = false;
			var eventParams = new Dictionary<string, string>();
			eventParams.Add("客源编号", DetailInfo.customercode);
			UmengAnalytics.TrackEvent("客源详情-录带看", eventParams);
			DetailInfo.TradeType = 0;
			CoreMethods.PushPageModel<TapLookPageModel>(DetailInfo, false, Animate);
		}


		/// <summary>
		/// Opens the follow-up page only with AddFollowUp permission. IsForce is cleared here,
		/// unlike the forced pushes elsewhere, which build a new BuyDetailInfo with IsForce set.
		/// </summary>
		void GoAddFolllowUpFunc(object obj)
		{
			if (AddFollowUp) {
				_isFirst = false;
				var eventParams = new Dictionary<string, string> ();
				eventParams.Add ("客源编号", DetailInfo.customercode);
				UmengAnalytics.TrackEvent ("客源详情-写跟进", eventParams);
				DetailInfo.IsForce = false;
				CoreMethods.PushPageModel<AddFollowUpPageModel> (DetailInfo, false, Animate);
			}
			else {
				ShowToactIndicator ("很抱歉，您暂无权限访问~");
			}
		}

		/// <summary>
		/// Restores DetailInfo.TradeType from the input, since GoTapLookPage may have set it to 0,
		/// before pushing the edit page.
		/// </summary>
		public void GoEditCommandFunc()
		{
			_isFirst = false;
			DetailInfo.TradeType = _input.TradeType;
			CoreMethods.PushPageModel<EditRentalDetailPageModel>(DetailInfo, false, Animate);
		}
		#endregion


		/// <summary>
		/// Loads the customer's contacts after a network check. ContactsList is cleared first, so a
		/// repeated tap does not duplicate entries. A state-5 reply leads to the forced follow-up
		/// instead, and any reply that is not OK, carries an error message or has no data leaves
		/// the list empty.
		/// </summary>
		async void CallPhone(object obj)
		{
			var netbool = await CheckNetWork(true);
			if (!netbool)
				return;

			var eventParams = new Dictionary<string, string>();
			eventParams.Add("客源编号", DetailInfo.customercode);
			UmengAnalytics.TrackEvent("客源详情-去联系", eventParams);
			ReturnResult contact = new ReturnResult();
			ContactsList.Clear();

			// The loading indicator is disposed when the using block ends, before the reply is
			// handled.
			using (ExtMethods.ShowLoading("加载中"))
			{
				contact = await _clientSourceServices.GetClientContact(DetailInfo.CustomerID.Value);
			}
			if (contact != null)
			{
				if (contact.returnState == 5)
				{
					if (contact.returnData == null)
					{
						await ShowToactIndicator(contact.errorMsg);
					}
					else
					{
						await CoreMethods.DisplayAlert("", "存在查看业主后未写跟进的操作，请先填写客源跟进", "确定");
						var detailinfo = new BuyDetailInfo();
						detailinfo.CustomerID = int.Parse(contact.returnData.ToString());
						detailinfo.TradeType = _input.TradeType;
						detailinfo.strRealtyType = _input.RealtyType.ToString();
						detailinfo.IsForce = true;
						await CoreMethods.PushPageModel<AddFollowUpPageModel>(detailinfo, false, Animate);
					}
				}
				else if (contact.IsOK && string.IsNullOrEmpty(contact.ErrorMessage) && contact.returnData != null)
				{
					// returnData is turned back into text and parsed as ReturnContactData. Each
					// contactor becomes a ClientContacts whose PhoneCommand calls OtherPhoneCall,
					// which receives that contact as its parameter.
					var item = JsonConvert.DeserializeObject<ReturnContactData>(contact.returnData.ToString());
					ContactVisible = true;
					if (item.contactor != null)
					{
						foreach (var contactor in item.contactor)
						{
							var cd = new ClientContacts
							{
								contactorName = contactor.contactorName,
								contactorPhone = contactor.contactorPhone,
								realtionName = contactor.relationName,
								contactorID = contactor.contactorID.Value,
								PhoneCommand = new Command(OtherPhoneCall)
							};


							ContactsList.Add(cd);
						}
						// Two contacts give 120 and three give 180; five are capped at 180.
						if (ContactsList.Count > 3)
						{
							RentalHeight = 180;
						}
						else
						{
							RentalHeight = ContactsList.Count * 60;
						}
					}


				}

			}
		}

		/// <summary>
		/// Opens the SMS composer for the contact's phone with an empty body, only when the device
		/// reports that it can send SMS.
		/// </summary>
		void OtherMessageSend(object obj)
		{
			ClientContacts item = obj as ClientContacts;
			ISmsTask smsTask = CrossMessaging.Current.SmsMessenger;
			if (smsTask.CanSendSms)
			{
				smsTask.SendSms(item.contactorPhone, "");
			}
		}

        /// <summary>
        /// Dials one contact, using the hideCustomerContactPhone flag from the last detail load. A
        /// null flag does nothing, and false dials the stored phone. True asks the server for the
        /// number by realty type, contact ID and customer code: state 0 with data dials the
        /// returned number, state 5 forces a follow-up, and any other state shows the error text.
        /// </summary>
        async void OtherPhoneCall(object obj)
        {
            ClientContacts item = obj as ClientContacts;

            if (DetailInfo.hideCustomerContactPhone != null)
            {
                if (DetailInfo.hideCustomerContactPhone.Value)
                {
                    ReturnResult result = new ReturnResult();
                    using (ExtMethods.ShowLoading("加载中"))
                    {
                        result = await _clientSourceServices.GetHouseContanctNum(_input.RealtyType, item.contactorID, null, DetailInfo.customercode);
                    }
                    if (result != null)
                    {
                        if (result.returnData != null && result.returnState == 0)
                        {
                            CallingFunc("", result.returnData.ToString());
                            return;
                        }

                        if (result.returnState == 5)
                        {
                            if (result.returnData == null)
                            {
                                ShowToactIndicator(result.errorMsg);
                            }
                            else
                            {
                                await CoreMethods.DisplayAlert("", "存在查看业主后未写跟进的操作，请先填写客源跟进", "确定");
                                var detailinfo = new BuyDetailInfo();
                                detailinfo.CustomerID = int.Parse(result.returnData.ToString());
                                detailinfo.TradeType = _input.TradeType;
                                detailinfo.strRealtyType = _input.RealtyType.ToString();
                                detailinfo.IsForce = true;
                                await CoreMethods.PushPageModel<AddFollowUpPageModel>(detailinfo, false, Animate);
                            }

                        }
                        else
                        {
                            ShowToactIndicator(result.errorMsg);

                        }
                    }
                }
                else
                {
                    CallingFunc("", item.contactorPhone);

                }
            }
        }


		#region 检查客源是否有查看过业主但未写客源跟进
		/// <summary>
		/// CanExecute blocks a second run while the server check is pending, and it is reset once
		/// the check finishes. In the state-5 case it is reset right after the alert, before the
		/// forced page is pushed, and set again at the end.
		/// </summary>
		public async void CheckNeedFollowUp()
		{
			if (CanExecute)
			{
				CanExecute = false;
				ReturnResult checkResult = new ReturnResult();
				checkResult = await _clientSourceServices.CheckIsNeedFollowup();
				ContactVisible = false;
				// This branch pushes the forced page for the customer ID in returnData.
				if (checkResult.returnState == 5)
				{
					if (checkResult.returnData == null)
					{
						ShowToactIndicator(checkResult.errorMsg);
					}
					else
					{
						await CoreMethods.DisplayAlert("", "存在查看业主后未写跟进的操作，请先填写客源跟进", "确定");
						CanExecute = true;
						var detailinfo = new BuyDetailInfo();
						detailinfo.CustomerID = int.Parse(checkResult.returnData.ToString());
						detailinfo.TradeType = _input.TradeType;
						detailinfo.strRealtyType = _input.RealtyType.ToString();
						detailinfo.IsForce = true;
						await CoreMethods.PushPageModel<AddFollowUpPageModel>(detailinfo, false, Animate);
					}
				}
				CanExecute = true;
			}
		}

		#endregion

		/// <summary>
		/// Sets _isFirst to false before reloading, so LoadDetail always fetches the detail again
		/// instead of reusing the input's copy. A non-null tradeType from the returned data
		/// replaces the input's trade type, and the demand prefix and price fields follow it.
		/// </summary>
		public override async void ReverseInit(object returnedData)
		{
			_isFirst = false;
			Models.ClientSource.ReturnData t = returnedData as Models.ClientSource.ReturnData;
            if (t.tradeType != null)
            {
                _input.TradeType = (int)t.tradeType;
            }
            await LoadDetail();

		}

		/// <summary>
		/// Hides the contact list every time the view appears. Once the page has been left, it
		/// reruns the follow-up check, so a still-pending follow-up is pushed again as a forced
		/// page.
		/// </summary>
		protected override async void ViewIsAppearing(object sender, EventArgs e)
		{
			ContactVisible = false;
			if (IsAddFollowUp)
			{
				ReturnResult checkResult = new ReturnResult();
				checkResult = await _clientSourceServices.CheckIsNeedFollowup();
				ContactVisible = false;
				if (checkResult.returnState == 5)
				{
					if (checkResult.returnData == null)
					{
						ShowToactIndicator(checkResult.errorMsg);
					}
					else
					{
						await CoreMethods.DisplayAlert("", "存在查看业主后未写跟进的操作，请先填写客源跟进", "确定");
						var detailinfo = new BuyDetailInfo();
						detailinfo.CustomerID = int.Parse(checkResult.returnData.ToString());
						detailinfo.TradeType = _input.TradeType;
						detailinfo.strRealtyType = _input.RealtyType.ToString();
						detailinfo.IsForce = true;;
						await CoreMethods.PushPageModel<AddFollowUpPageModel>(detailinfo, false, Animate);
					}
				}
			}

		}

	}
}
