/*
 * Shows the user's viewing records as a paged, filterable list. SysOfAnouncementListData fetches a
 * page from IMeService.GetMyTapLook. It flattens each result item's nested list into MeFollowModel
 * rows: the house name comes from the outer item, and the time, customer, content and ids come
 * from each inner entry. Each row carries two commands. One opens a lease or second-hand house
 * page by tradeType. The other fetches the customer's details and opens a rental or buy customer
 * page. Filter options come from GetTapLookHistoryFilter into DateList; choosing one stores its
 * key in sort, which pull-to-refresh reuses when reloading page 0.
 */
using FreshMvvm;
using FenviVex.Common;
using FenviVex.Models;
using FenviVex.Models.ClientSource;
using FenviVex.Models.HomePageMe;
using FenviVex.Services;
using FenviVex.Services.ClientSource;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using System.Linq;
using System.Threading.Tasks;
using FenviVex.Models.ClientSource.AddClient;
using FenviVex.Models.HouseSourceModel;
using FenviVex.PageModels.HouseSource;
using FenviVex.PageModels.ClientSource;
namespace FenviVex.PageModels.Me
{
	/// <summary>
	/// 我的带看
	/// </summary>
	public class MeLookUpPageModel : BasePageModel
	{
        /// <summary>
        /// Bound to pull-to-refresh; runs SysOfAnouncementListFreshFunc with the current sort key.
        /// </summary>
        private Command _SysOfAnouncementListFreshCommand;

        public Command SysOfAnouncementListFreshCommand
        {
            get { return _SysOfAnouncementListFreshCommand; }
            set
            {
                if (Equals(_SysOfAnouncementListFreshCommand, value))
                    return;
                _SysOfAnouncementListFreshCommand = value;
                RaisePropertyChanged("SysOfAnouncementListFreshCommand");
            }
        }

		/// <summary>
		/// Flattened rows, one for each inner entry of each result item; cleared on refresh and
		/// appended to otherwise.
		/// </summary>
		private ObservableCollection<MeFollowModel> _MeFollowData;

		public ObservableCollection<MeFollowModel> MeFollowData
		{
			get { return _MeFollowData; }
			set
			{
				if (Equals(_MeFollowData, value))
					return;
				_MeFollowData = value;
				RaisePropertyChanged("MeFollowData");
			}
		}


        private string _SystemAnnoMasgstr;

        private string SystemAnnoMasgstr
        {
            get { return _SystemAnnoMasgstr; }
            set
            {
                if (string.Equals(_SystemAnnoMasgstr, value, StringComparison.Ordinal))
                    return;
                _SystemAnnoMasgstr = value;
                RaisePropertyChanged("SystemAnnoMasgstr");
            }
        }

        /// <summary>
        /// Hidden at the start of each load and shown only when page 0 leaves fewer than 20 rows.
        /// </summary>
        private bool _IsFooterShow;

        public bool IsFooterShow
        {
            get { return _IsFooterShow; }
            set
            {
                if (_IsFooterShow == value)
                    return;
                _IsFooterShow = value;
                RaisePropertyChanged("IsFooterShow");
            }
        }

        private string _FooterLabel;

        public string FooterLabel
        {
            get { return _FooterLabel; }
            set
            {
                if (string.Equals(_FooterLabel, value, StringComparison.Ordinal))
                    return;
                _FooterLabel = value;
                RaisePropertyChanged("FooterLabel");
            }
        }

        private bool _IsRefreshing;


        public bool IsRefreshing
        {
            get { return _IsRefreshing; }
            set
            {
                if (_IsRefreshing == value)
                    return;
                _IsRefreshing = value;
                RaisePropertyChanged("IsRefreshing");
            }
        }

        /// <summary>
        /// Filter options as key/value pairs copied from GetTapLookHistoryFilter.
        /// </summary>
        private ObservableCollection<EncounterType> _DateList;

        public ObservableCollection<EncounterType> DateList
        {
            get { return _DateList; }
            set
            {
                if (Equals(_DateList, value))
                    return;
                _DateList = value;
                RaisePropertyChanged("DateList");
            }
        }

        /// <summary>
        /// Dropdown height of 46 per option; 4 options give 184, and no options give 0.
        /// </summary>
        private int _DateHeight;

        public int DateHeight
        {
            get { return _DateHeight; }
            set
            {
                if (_DateHeight == value)
                    return;
                _DateHeight = value;
                RaisePropertyChanged("DateHeight");
            }
        }

        /// <summary>
        /// Closes both the dropdown and the overlay through BoxClick.
        /// </summary>
        private Command _BoxCommand;
        public Command BoxCommand
        {
            get { return _BoxCommand; }
            set
            {
                if (Equals(_BoxCommand, value))
                    return;
                _BoxCommand = value;
                RaisePropertyChanged("BoxCommand");
            }
        }

        /// <summary>
        /// Overlay flag, opened by ClickeFilter and closed by BoxClick and Filter.
        /// </summary>
        private bool _BoxVisible;

        public bool BoxVisible
        {
            get { return _BoxVisible; }
            set
            {
                if (_BoxVisible == value)
                    return;
                _BoxVisible = value;
                RaisePropertyChanged("BoxVisible");
            }
        }

        /// <summary>
        /// Dropdown flag: ClickeFilter opens it, BoxClick closes it and Filter toggles it.
        /// </summary>
        private bool _DateVisible;

        public bool DateVisible
        {
            get { return _DateVisible; }
            set
            {
                if (_DateVisible == value)
                    return;
                _DateVisible = value;
                RaisePropertyChanged("DateVisible");
            }
        }

        /// <summary>
        /// Active filter key, 0 at first; kept so a refresh reloads with the same filter.
        /// </summary>
        private int _sort;

        public int sort
        {
            get { return _sort; }
            set
            {
                if (_sort == value)
                    return;
                _sort = value;
                RaisePropertyChanged("sort");
            }
        }

        private IMeService _meService;
	    private IClientSourceServices _clientService;
	    private IHouseSourceService _houseSourceService;
	    /// <summary>
	    /// Running row id, reset to 0 on refresh and continued across later pages.
	    /// </summary>
	    private int itemId;
	    /// <summary>
	    /// Collections are created here so the loaders can Clear and Add without null checks.
	    /// </summary>
	    public MeLookUpPageModel(IMeService meService, IClientSourceServices clientService, IHouseSourceService houseSourceService)
		{
			_meService = meService;
            _clientService = clientService;
            _houseSourceService=houseSourceService;
            MeFollowData = new ObservableCollection<MeFollowModel>();
            SysOfAnouncementListFreshCommand = new Command(SysOfAnouncementListFreshFunc);
            BoxCommand = new Command(BoxClick);
            DateList=new ObservableCollection<EncounterType>();
            sort = 0;
		}
        /// <summary>
        /// Runs only when CheckNetWork succeeds; condition is the filter key sent with pageindex to
        /// GetMyTapLook.
        /// </summary>
        public async Task SysOfAnouncementListData(int condition, bool IsRefresh, int pageindex)
        {
            var checkResult = await CheckNetWork();
            if (checkResult)
            {
                if (IsRefresh)
                {
                    MeFollowData.Clear();
                    itemId = 0;
                }

                IsFooterShow = false;
                ShowBusyIndicator("加载中");
                MyTapLookResult result = await _meService.GetMyTapLook(condition, pageindex);
                if (result != null && result.items != null && result.items.Count > 0)
                {
                    // Two result items with inner lists of 3 and 1 entries give 4 rows with ids 0
                    // to 3, so the 20-row footer check below counts rows, not result items.
                    foreach (var taplook in result.items)
                    {
                        foreach (var tapdatail in taplook.list)
                        {
                            MeFollowModel data = new MeFollowModel();
                            data.id = itemId++;
                            data.time = tapdatail.dateTime;
                            // Removes three fixed label prefixes from realtyName wherever they
                            // appear; a null name becomes an empty string.
                            data.housename = taplook.realtyName == null ? "" : (taplook.realtyName.Replace("物业名称:", "").Replace("栋座位置:", "").Replace("房号:", ""));
                            data.housestate = tapdatail.customerSourceNum;
                            data.housecontent = tapdatail.content;
                            data.houseId = tapdatail.realtyID;
                            data.customId = tapdatail.customerID;
                            data.tradeType = tapdatail.tradeType;
                            // Both handlers cast their parameter to MeFollowModel to read this
                            // row's ids and tradeType.
                            data.ToCustomDetail = new Command(ToCustomDetail);
                            data.ToHouseDetail = new Command(ToHouseDetail);
                            MeFollowData.Add(data);
                        }
                       
                    }

                }

                // Uses the total row count after appending, so on page 0 a list of 15 rows shows
                // the footer.
                if (pageindex == 0 && MeFollowData.Count < 20)
                {
                    IsFooterShow = true;
                    FooterLabel = "没有更多了";
                }
                HideBusyIndicator();
            }
        }

	    /// <summary>
	    /// Parses the row's houseId string into the realty id and passes HasDetail false; tradeType
	    /// 0 opens the lease page, any other value the second-hand page.
	    /// </summary>
	    private async void ToHouseDetail(object obj)
	    {
            MeFollowModel item = obj as MeFollowModel;

            HouseDetailInput input = new HouseDetailInput { HasDetail = false };
            input.SimpleDetail = new SecondHandHouse { RealtyID = int.Parse(item.houseId) };
            if (item.tradeType==0)
            {
                CoreMethods.PushPageModel<LeaseHouseDetailPageModel>(input,false,true);
            }
            else
            {
                CoreMethods.PushPageModel<SecondHandDetailPageModel>(input, false, true);
            }
	    }

	    /// <summary>
	    /// Shows the busy indicator before the network check and hides it at the end on every path.
	    /// When the network check passes, a customer page is pushed even if no detail came back; in
	    /// that case it gets a DetailInput whose fields were not set here.
	    /// </summary>
	    private async void ToCustomDetail(object obj)
	    {
            var item = obj as MeFollowModel;
            var custom = new DetailInput();
            ShowBusyIndicator("加载中");
            var actionResult = await CheckNetWork();
            if (actionResult)
            {
                var customerResult = await _clientService.GetCustomerDetailById(int.Parse(item.customId));
                if(customerResult!=null&&customerResult.returnData!=null)
                {
                    custom.HasDetail = true;
                    custom.CustomerDetail = customerResult;
                    // BizRealtyType is read only when it has a value; otherwise RealtyType keeps its default.
                    if (customerResult.returnData.BizRealtyType.HasValue) custom.RealtyType = customerResult.returnData.BizRealtyType.Value;
                    custom.CustomerId = customerResult.returnData.customerID;
                    custom.UseType = customerResult.returnData.useType;
                    // TradeType comes from the tapped row, not from the customer detail.
                    custom.TradeType = item.tradeType;
                }

                // tradeType 0 opens the rental customer page, any other value the buy customer
                // page.
                if (item.tradeType==0)
                {
                    CoreMethods.PushPageModel<RentalDetailPageModel>(custom, false, true);
                }
                else
                {
                    CoreMethods.PushPageModel<BuyDetailPageModel>(custom, false, true);
                }
            }
            HideBusyIndicator();
	    }
	    /// <summary>
	    /// The first page load is awaited, so the filter options are requested only after that load
	    /// returns or its network check fails.
	    /// </summary>
	    public override async void Init(object initData)
        {
            base.Init(initData);
            await SysOfAnouncementListData(sort, true, 0);   

            //获取客源类型
            GetEncounterType();
        }

        /// <summary>
        /// Clears DateList and refills it on a good network check; a non-null but empty output sets
        /// DateHeight to 0.
        /// </summary>
        private async void GetEncounterType()
        {
            var actionResult = await CheckNetWork();
            if (actionResult)
            {
                //获取客源类型
                var result = await _clientService.GetTapLookHistoryFilter();
                DateList.Clear();
                if (result != null && result.output != null)
                {
                    foreach (var item in result.output)
                    {
                        DateList.Add(new EncounterType { value = item.value, key = item.key });
                    }
                    DateHeight = 46 * DateList.Count;
                }
            }
        }
        ///字典查询
        public async void Filter(object item)
        {
            DateVisible = !DateVisible;
            BoxVisible = false;
            if (item != null)
            {
                EncounterType bind = item as EncounterType;
                sort = bind.key;
                await SysOfAnouncementListData(bind.key, true, 0);
            }
        }

        /// <summary>
        /// 盒子点击
        /// </summary>
        /// <param name="obj"></param>
        private void BoxClick(object obj)
        {
            DateVisible = false;
            BoxVisible = false;
        }

        /// <summary>
        /// Opens the dropdown and the overlay together.
        /// </summary>
        public void ClickeFilter()
        {
            DateVisible = true;
            BoxVisible = true;
        }

        /// <summary>
        /// 下拉刷新
        /// </summary>
        private void SysOfAnouncementListFreshFunc()
        {
            SysOfAnouncementListData(sort, true, 0);
            IsRefreshing = false;
        }

        /// <summary>
        /// One page of viewing records from GetMyTapLook; each item has its own inner list that the
        /// loader flattens, and totalCount is not read here.
        /// </summary>
        public class MyTapLookResult : BaseDto
        {
            public List<TapLookHistory> items { get; set; }
            public int totalCount { get; set; }
        }
	}
}
