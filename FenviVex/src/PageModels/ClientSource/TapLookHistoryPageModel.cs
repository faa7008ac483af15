/*
 * Shows a customer's property-viewing history on a page, grouped by property, and offers a sort
 * option picked from a drop-down list that the server supplies. Init reads the customer and trade
 * type from a BuyDetailInfo, loads the history through GetHistory and fills DateList with the sort
 * options. GetHistory turns each returned record into a TapLookHistory item with a display string
 * and its own navigation command. ClickeFilter opens the drop-down and its backdrop, and BoxClick
 * closes both. Filter reloads the history with the chosen option and closes the drop-down.
 * ToHouseDetail opens the lease or second-hand detail page, depending on the trade type that Init
 * stored.
 */
using FenviVex.Common;
using FenviVex.Models.ClientSource;
using FenviVex.Models.HouseSourceModel;
using FenviVex.PageModels.HouseSource;
using FenviVex.Services;
using FenviVex.Services.ClientSource;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace FenviVex.PageModels.ClientSource
{
    /// <summary>
    /// Every bindable property raises RaisePropertyChanged only when the new value differs from the
    /// current one, so setting the same value again does not notify the view.
    /// </summary>
    public class TapLookHistoryPageModel:BasePageModel
    {
        private IClientSourceServices _clientService;

        /// <summary>
        /// Set by Init and sent with every GetHistory request, so GetHistory relies on Init having
        /// run first with non-null data.
        /// </summary>
        private int _customerID;


        private Command filterCommand;
        //筛选命令
        public Command FilterCommand
        {
            get { return filterCommand; }
            set
            {
                if (filterCommand == value)
                    return;

                filterCommand = value;
                RaisePropertyChanged("FilterCommand");
            }
        }

        private Command boxCommand;
        /// <summary>
        /// 空白处命令
        /// </summary>
        public Command BoxCommand
        {
            get { return boxCommand; }
            set
            {
                if (boxCommand == value)
                    return;

                boxCommand = value;
                RaisePropertyChanged("BoxCommand");
            }
        }

        /// <summary>
        /// BoxVisible and DateVisible are always set together by ClickeFilter and BoxClick, and
        /// Filter also clears BoxVisible.
        /// </summary>
        bool boxVisible;
        public bool BoxVisible
        {
            get { return boxVisible; }
            set
            {
                if (boxVisible == value)
                    return;

                boxVisible = value;
                RaisePropertyChanged("BoxVisible");
            }
        }

        bool budingVisible;
        /// <summary>
        ///  是否显示绑定房源
        /// </summary>
        public bool BudingVisible
        {
            get { return budingVisible; }
            set
            {
                if (budingVisible == value)
                    return;

                budingVisible = value;
                RaisePropertyChanged("BudingVisible");
            }
        }

        /// <summary>
        /// Holds the sort options built in Init, where each server key/value pair becomes a
        /// FilterItem with ID and Title.
        /// </summary>
        ObservableCollection<FilterItem> dateList;
        public ObservableCollection<FilterItem> DateList
        {
            get { return dateList; }
            set
            {
                if (dateList == value)
                    return;

                dateList = value;
                RaisePropertyChanged("DateList");
            }
        }

        bool dateVisible;
        //升序时间筛选View是否显示
        public bool DateVisible
        {
            get { return dateVisible; }
            set
            {
                if (dateVisible == value)
                    return;

                dateVisible = value;
                RaisePropertyChanged("DateVisible");
            }
        }

        private Command dateCommand;
        public Command DateCommand
        {
            get { return dateCommand; }
            set
            {
                if (dateCommand == value)
                    return;

                dateCommand = value;
                RaisePropertyChanged("DateCommand");
            }
        }
        /// <summary>
        /// Set in Init to 46 per option, so the drop-down is exactly tall enough for all of its
        /// rows.
        /// </summary>
        private int dateHeight;
        public int DateHeight
        {
            get { return dateHeight; }
            set
            {
                if (dateHeight == value)
                    return;
                dateHeight = value;
                RaisePropertyChanged("DateHeight");
            }
        }

        ObservableCollection<TapLookHistory> sourceList;
        /// <summary>
        /// 客源列表
        /// </summary>
        public ObservableCollection<TapLookHistory> SourceList
        {
            get { return sourceList; }
            set
            {
                if (sourceList == value)
                    return;

                sourceList = value;
                RaisePropertyChanged("SourceList");
            }
        }
        /// <summary>
        /// Holds the ID of the last option chosen in Filter and starts at 0, which is also the sort
        /// value Init uses for the first load.
        /// </summary>
        private int _tyoe;
        public int tyoe
        {
            get { return _tyoe; }
            set
            {
                if (_tyoe == value)
                    return;

                _tyoe = value;
                RaisePropertyChanged("tyoe");
            }
        }

        private bool issourcelist;
        public bool IsSourceList
        {
            get { return issourcelist; }
            set
            {
                if (issourcelist == value)
                    return;

                issourcelist = value;
                RaisePropertyChanged("IsSourceList");
            }
        }

        public TapLookHistoryPageModel(IClientSourceServices service) 
        {
            _clientService = service;
            SourceList = new ObservableCollection<TapLookHistory>();
            BoxVisible = false;
            DateList = new ObservableCollection<FilterItem>();
            // Only FilterCommand and BoxCommand are wired here; each history item gets its own
            // navigation command later, in GetHistory.
            FilterCommand = new Command(ClickeFilter);
            BoxCommand = new Command(BoxClick);
            DateVisible = false;

            tyoe = 0;
            IsSourceList = false;
        }
        /// <summary>
        /// 箱子点击事件
        /// </summary>
        /// <param name="obj"></param>
        private void BoxClick(object obj)
        {
            DateVisible = false;
            BoxVisible = false;
        }

        /// <summary>
        /// 显示筛选菜单
        /// </summary>
        public void ClickeFilter() {

            DateVisible = true;
            BoxVisible = true;
        }
        

        /// <summary>
        /// This is async void, so its exceptions are not returned to the caller. The filter options
        /// are loaded even when initData is null, and each call appends to DateList rather than
        /// replacing it.
        /// </summary>
        public override async void Init(object initData)
        {
            base.Init(initData);
            if (initData != null)
            {
              var  model = initData as BuyDetailInfo;
                // The values are converted through ToString and int.Parse, so a value that is not
                // numeric throws here.
                _customerID = int.Parse(model.CustomerID.ToString());
                _tradeType = int.Parse(model.TradeType.ToString());
                await GetHistory(0);
            }
            var resultList =await _clientService.GetTapLookHistoryFilter();
            foreach (var item in resultList.output)
            {
                DateList.Add(new FilterItem() { Title = item.value,ID=item.key });
            }
            // For example, 3 options give DateHeight = 46 * 3 = 138.
            DateHeight = 46 * DateList.Count;//界面上一行46
            
        }

        private int _tradeType;
        /// <summary>
        /// sort is passed straight to the service; Init passes 0 and Filter passes the ID of the
        /// chosen FilterItem.
        /// </summary>
        public async Task GetHistory(int sort)
        {
            SourceList.Clear(); 
            TapLookHistoryDto history = new TapLookHistoryDto();
            // The busy indicator is shown on the main thread, and the ContinueWith below hides it
            // whether or not the fetch ran.
            Device.BeginInvokeOnMainThread(() => ShowBusyIndicator("加载中"));

            await Task.Run(async () => {
                
                // With no network the lambda returns early, history stays the empty DTO created
                // above, and the list is left empty.
                if (!await CheckNetWork())
                    return;

                history = await  _clientService.GetTapLookHistory(_customerID, sort);


            }).ContinueWith(delegate (Task second)
            {
                Device.BeginInvokeOnMainThread(() => HideBusyIndicator());
            });
            // The list is cleared again after the await, so the new results replace whatever was
            // in it before.
            SourceList.Clear();

            if (history != null && history.returnData != null && history.returnData.Count>0) {
                for (int i = 0; i < history.returnData.Count; i++)
                {
                    var m = history.returnData[i];
                    TapLookHistory item = new TapLookHistory();
                    item.realtyId = m.realtyId;
                    item.realtyName = m.realtyName;
                    item.realtyNum = m.realtyNum;
                    item.totalItem = m.totalItem;
                    // The label prefixes are stripped from the name. For example, realtyNum "R1"
                    // with name "物业名称：X栋座位置：Y房号：Z" gives "房源: R1-X-Y-Z".
                    item.detail = string.Format("房源: {0}-{1}", m.realtyNum, m.realtyName.Trim().Replace("物业名称：", "").Replace("栋座位置：", "-").Replace("房号：", "-"));

                    // IsVisible is false only for the last property; for a single-entry result
                    // that entry gets false.
                    item.IsVisible = i == (history.returnData.Count - 1) ? false : true;
                    item.list = new List<ListItem>();
                    // Each viewing note gets its position as Index. As with the outer loop, only
                    // the last note has IsVisible false.
                    for (int j = 0; j < m.list.Count; j++)
                    {
                        ListItem l = new ListItem();
                        l.content = string.Format("带看反馈:{0}",m.list[j].content);
                        l.dateTime = m.list[j].dateTime;
                        l.Index = j;
                        if (j == (m.list.Count - 1))
                        {
                            l.IsVisible = false;
                        }
                        else
                        {
                            l.IsVisible = true;
                        }
                        item.list.Add(l);
                    }
                    
                    // Each item binds its own command; ToHouseDetail receives the item through the
                    // command parameter.
                    item.ToHouseDetail = new Command(ToHouseDetail);
                    SourceList.Add(item);
                }
            }
           
        }

        private void ToHouseDetail(object obj)
        {
            var m = obj as TapLookHistory;
            HouseDetailInput input = new HouseDetailInput();
            input.HasDetail = false;
            // A realtyId that is null or "0" means there is no property to open, so a toast is
            // shown instead of navigating.
            if (m.realtyId != null && m.realtyId!="0")
            {
                input.SimpleDetail = new SecondHandHouse() { RealtyID = int.Parse(m.realtyId) };
                // A _tradeType of 0 opens the lease detail page; any other value opens the
                // second-hand detail page.
                if (_tradeType ==0)
                {
                    CoreMethods.PushPageModel<LeaseHouseDetailPageModel>(input);
                }
                else
                {
                    CoreMethods.PushPageModel<SecondHandDetailPageModel>(input);
                }
               
            }
            else
            {
                ShowToactIndicator("查无此房");
            }
        }

        /// <summary>
        /// 筛选查询
        /// </summary>
        /// <param name="item"></param>
        public async void Filter(object item)
        {
            // A null item skips the reload, and only toggles the drop-down and hides the backdrop.
            if (item != null)
            {
                
                var it = item as FilterItem;
                tyoe = it.ID;
                await GetHistory(it.ID);
            }
            // This toggles rather than clears, so if the drop-down was closed when Filter ran, it
            // opens again.
            DateVisible = !DateVisible;
            BoxVisible = false;

        }

        /// <summary>
        /// Pairs the text shown in the sort drop-down with the server key, which Filter sends as
        /// the sort value.
        /// </summary>
        public class FilterItem
        {
            public string  Title { get; set; }
            public int ID { get; set; }
        }
    }
}
