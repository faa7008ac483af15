/*
 * Shows the user's follow-up records as a paged list that can be filtered and refreshed.
 * SysOfAnouncementListData fetches a page from IMeService.GetMyFollowup for a filter key and
 * appends the records to MeFollowData. Before that, it loads the follow-up type names from
 * IRecordService.GetPickerData once into FollowUpTypes, so each record's label can be built. The
 * filter options come from IClientSourceServices.GetTapLookHistoryFilter into DateList. Choosing
 * one stores its key in sort, and both pull-to-refresh and filtering reload from page 0 with that
 * key. The shared itemId counter numbers records across pages and restarts whenever the list is
 * cleared.
 */
using FreshMvvm;
using FenviVex.Common;
using FenviVex.Models;
using FenviVex.Models.HouseSourceModel;
using FenviVex.PageModels.HouseSource;
using FenviVex.Services;
using FenviVex.Services.ClientSource;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
namespace FenviVex.PageModels.Me
{
	/// <summary>
	/// 我的跟进
	/// </summary>
	public class MeFollowUpPageModel : BasePageModel
	{
        /// <summary>
        /// Bound to pull-to-refresh; runs SysOfAnouncementListFreshFunc, which reloads page 0 with
        /// the current sort key.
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
        /// Cleared on a refresh load and appended to on every load, so earlier pages stay visible
        /// when a later page is requested without refresh.
        /// </summary>
        private ObservableCollection<Services.Record> _MeFollowData;

        public ObservableCollection<Services.Record> MeFollowData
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
        /// Set false at the start of each load and true only when page 0 ends with fewer than 20
        /// records.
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
        /// Filter options built from GetTapLookHistoryFilter, one EncounterType per returned
        /// key/value pair.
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
        /// Dropdown height of 46 per filter option, for example 3 options give 138.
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
        /// Overlay flag: ClickeFilter sets it true, and BoxClick and Filter set it false.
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
        /// Key of the active filter, 0 until a filter is chosen; reused by pull-to-refresh so the
        /// filter survives a reload.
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

        /// <summary>
        /// Follow-up type key/value pairs, fetched once and then used by GetFollowType to name each
        /// record's type.
        /// </summary>
        private ObservableCollection<Follow> _FollowUpTypes;

        public ObservableCollection<Follow> FollowUpTypes
        {
            get { return _FollowUpTypes; }
            set
            {
                if (Equals(_FollowUpTypes, value))
                    return;
                _FollowUpTypes = value;
                RaisePropertyChanged("FollowUpTypes");
            }
        }

        private IMeService _meService;
        public IRecordService _service;
        private IClientSourceServices _clientService;
        /// <summary>
        /// Running id given to each loaded record; reset to 0 on refresh and continued by later
        /// pages.
        /// </summary>
        private int itemId;
        /// <summary>
        /// Every collection is created here, so loading code can call Add and Clear without null
        /// checks.
        /// </summary>
        public MeFollowUpPageModel(IMeService meService, IClientSourceServices clientService, IRecordService service)
        {
            _meService = meService;
            _clientService = clientService;
            _service = service;
            MeFollowData = new ObservableCollection<Services.Record>();
            SysOfAnouncementListFreshCommand = new Command(SysOfAnouncementListFreshFunc);
            BoxCommand = new Command(BoxClick);
            DateList = new ObservableCollection<EncounterType>();
            FollowUpTypes = new ObservableCollection<Follow>();
            sort = 0;
        }
        /// <summary>
        /// Does nothing unless CheckNetWork succeeds; condition is the filter key and pageindex the
        /// page passed to GetMyFollowup.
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
                ShowBusyIndicator("加载中");
                IsFooterShow = false;

                // Type names are fetched before the records so GetFollowType can resolve them in
                // the loop below; skipping this once the list is filled avoids a new request for
                // each page.
                if (FollowUpTypes == null || (FollowUpTypes != null && FollowUpTypes.Count <= 0))
                {
                    var datas = await _service.GetPickerData();
                    if (datas != null && datas.followRegisterType != null)
                    {
                        foreach (var item in datas.followRegisterType)
                        {
                            FollowUpTypes.Add(item);
                        }
                    }

                }
                MyFollowUpResult result = await _meService.GetMyFollowup(condition, pageindex);
                if (result != null && result.items != null && result.items.Count > 0)
                {
                    foreach (var item in result.items)
                    {
                        // After a refresh, a first page of 3 records gets Ids 0, 1, 2; the next
                        // page without refresh continues at 3.
                        item.Id = itemId++;
                        item.ToHouseDetail = new Command(ToHouseDetail);
                        // Overwrites the record's own fields for display; realtyNum "A1" and
                        // communityName "X" become "A1-X".
                        item.communityName = item.realtyNum + "-" + item.communityName;
                        // Appends the type name from FollowUpTypes, or the fallback label when the
                        // key is not found.
                        item.realtyValidityName = item.realtyValidityName + "-" + GetFollowType(item.followRegisterType);
                        MeFollowData.Add(item);
                    }

                }

                // Counts all records now in the list, after appending: 12 records on page 0 show
                // the footer, while 20 do not.
                if (pageindex == 0 && MeFollowData.Count < 20)
                {
                    IsFooterShow = true;
                    FooterLabel = "没有更多了";
                }
                HideBusyIndicator();
            }
        }

        /// <summary>
        /// Returns the value of the first FollowUpTypes entry whose key equals the given key. It
        /// returns the fixed fallback label when the list is null or no entry matches, including a
        /// null key.
        /// </summary>
        private string GetFollowType(int? key)
        {
            if (FollowUpTypes != null)
            {
                foreach (var item in FollowUpTypes.Where(x => x.key == key))
                {
                    return item.value;
                }

            }
            return "客户洽谈";
        }

        /// <summary>
        /// Opens a house detail page for a tapped record, passing only its realty id with HasDetail
        /// false; tradeType 0 selects the lease page, any other value the second-hand page.
        /// </summary>
        private void ToHouseDetail(object obj)
        {
            Services.Record item = obj as Services.Record;
            ShowBusyIndicator("加载中");

            HouseDetailInput input = new HouseDetailInput { HasDetail = false };
            input.SimpleDetail = new SecondHandHouse { RealtyID = item.realtyID };
            if (item.tradeType == 0)
            {
                CoreMethods.PushPageModel<LeaseHouseDetailPageModel>(input, false, true);
            }
            else
            {
                CoreMethods.PushPageModel<SecondHandDetailPageModel>(input, false, true);
            }

            HideBusyIndicator();
        }

        /// <summary>
        /// Starts page 0 with the current filter and then requests the filter options; the list
        /// load is not awaited, so both requests run together.
        /// </summary>
        public override async void Init(object initData)
        {
            base.Init(initData);
            SysOfAnouncementListData(sort, true, 0);

            //获取客源类型
            GetEncounterType();
        }

        /// <summary>
        /// Fills DateList only when the network check passes; DateList is cleared first, and when
        /// no options come back it stays empty while DateHeight keeps its last value.
        /// </summary>
        private async void GetEncounterType()
        {
            var actionResult = await CheckNetWork();
            if (actionResult)
            {
                //获取客源类型
                var result = await _clientService.GetTapLookHistoryFilter();
                DateList.Clear();
                if (result != null && result.output != null && result.output.Count > 0)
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
        /// One page of follow-up records as returned by GetMyFollowup; totalCount is not read here.
        /// </summary>
        public class MyFollowUpResult : BaseDto
        {
            public List<Services.Record> items { get; set; }
            public int totalCount { get; set; }
        }
    }
}
