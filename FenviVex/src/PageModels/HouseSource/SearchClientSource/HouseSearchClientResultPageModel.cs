/*
 * Shows the paged client-source results for a query handed over by the search page and lets the
 * user pick one. Init stores the incoming SendParameterModel_ClientSour, copies its likeCondition
 * into SearchText and loads page 0; pull-to-refresh reloads page 0 the same way.
 * SysOfAnouncementListData builds a ClientParam, sends all-digit text as a phone number and other
 * text as a fuzzy condition, and wraps each returned ClientSourceItem in a HouseCustomItem with a
 * one-line Detail summary. Choosing an item closes both this page and the search page and
 * broadcasts the item through MessagingCenter under "HouseSearchClient".
 */
using FenviVex.Common;
using FenviVex.Models.ClientSource;
using FenviVex.PageModels.ClientSource;
using FenviVex.Services.ClientSource;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace FenviVex.PageModels.HouseSource.SearchClientSource
{
    public class HouseSearchClientResultPageModel : BasePageModel
    {
        /// <summary>
        /// Row model for the result list: keeps the original ClientSourceItem for the message sent
        /// on selection, plus the display fields derived from it.
        /// </summary>
        public class HouseCustomItem
        {
            public ClientSourceItem item { get; set; }
            public int id { get; set; }
            public string Detail { get; set; }
            public string customerName { get; set; }
            public string ClientLevel { get; set; }
            /// <summary>
            /// Every row uses UIFactory.COLOR_PRIMARY_FONTSIZE, whatever its level.
            /// </summary>
            public Color ClientLevelColor
            {
                get { return UIFactory.COLOR_PRIMARY_FONTSIZE; }
            }
            /// <summary>
            /// Set to Close for every row; the row itself must arrive as the command parameter,
            /// because Close casts its argument to HouseCustomItem.
            /// </summary>
            public Command DetailCommand { get; set; }
        }
        private Command _SysOfAnouncementListFreshCommand;

        /// <summary>
        /// Pull-to-refresh command; it always reloads from page 0 and clears the current rows.
        /// </summary>
        public Command SysOfAnouncementListFreshCommand
        {
            get { return _SysOfAnouncementListFreshCommand; }
            set
            {
                if (object.Equals(_SysOfAnouncementListFreshCommand, value))
                    return;
                _SysOfAnouncementListFreshCommand = value;
                RaisePropertyChanged("SysOfAnouncementListFreshCommand");
            }
        }

        private ObservableCollection<HouseCustomItem> _CustomList;
        /// <summary>
        /// Rows bound to the list; cleared on refresh and appended to otherwise, so further pages
        /// add to the existing rows.
        /// </summary>
        public ObservableCollection<HouseCustomItem> CustomList
        {
            get { return _CustomList; }
            set
            {
                if (object.Equals(_CustomList, value))
                    return;
                _CustomList = value;
                RaisePropertyChanged("CustomList");
            }
        }


        private string _SystemAnnoMasgstr;

        private string SystemAnnoMasgstr
        {
            get { return _SystemAnnoMasgstr; }
            set
            {
                if (String.Equals(_SystemAnnoMasgstr, value, StringComparison.Ordinal))
                    return;
                _SystemAnnoMasgstr = value;
                RaisePropertyChanged("SystemAnnoMasgstr");
            }
        }

        private bool _IsFooterShow;

        /// <summary>
        /// Kept false while loading and after a successful load.
        /// </summary>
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
                if (String.Equals(_FooterLabel, value, StringComparison.Ordinal))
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
        IClientSourceServices _clientSourceService;
        private SendParameterModel_ClientSour __model;

        /// <summary>
        /// Query received from the search page; its bizRealtyType, first listTradeType entry and
        /// useType feed every request, so Init must set it before any load.
        /// </summary>
        public SendParameterModel_ClientSour _model
        {
            get { return __model; }
            set
            {
                if (object.Equals(__model, value))
                    return;
                __model = value;
                RaisePropertyChanged("_model");
            }
        }
        private bool _TipVisible;
        private bool _ListviewVisible;

        /// <summary>
        /// TipVisible and ListviewVisible are always set as a pair: the tip shows only when a load
        /// returns no items.
        /// </summary>
        public bool TipVisible
        {
            get { return _TipVisible; }
            set
            {
                if (_TipVisible == value)
                    return;
                _TipVisible = value;
                RaisePropertyChanged("TipVisible");
            }
        }

        public bool ListviewVisible
        {
            get { return _ListviewVisible; }
            set
            {
                if (_ListviewVisible == value)
                    return;
                _ListviewVisible = value;
                RaisePropertyChanged("ListviewVisible");
            }
        }
        private string _SearchText;

        /// <summary>
        /// Set from the incoming likeCondition and decides whether the request searches by phone or
        /// by keyword.
        /// </summary>
        public string SearchText
        {
            get { return _SearchText; }
            set
            {
                if (String.Equals(_SearchText, value, StringComparison.Ordinal))
                    return;
                _SearchText = value;
                RaisePropertyChanged("SearchText");
            }
        }

        public HouseSearchClientResultPageModel(IClientSourceServices clientSourceService)
        {
            _clientSourceService = clientSourceService;
            CustomList = new ObservableCollection<HouseCustomItem>();

            SysOfAnouncementListFreshCommand = new Command(SysOfAnouncementListFreshFunc);
            TipVisible = false;
            ListviewVisible = true;
            SearchText = "";
        }

        /// <summary>
        /// Loads one page from IClientSourceServices.GetClientSource: it clears rows first when
        /// IsRefresh is true, appends one HouseCustomItem per returned client, and shows the empty
        /// tip when the reply is null or has no items.
        /// </summary>
        public async Task SysOfAnouncementListData(int pageindex, bool IsRefresh, string condition)
        {
            // Matches strings made only of digits, including the empty string; for example "12345"
            // is sent as Phone and "abc12" as LikeCondition.
            Regex reg = new Regex("^[0-9]*$");
            if (IsRefresh)
            {
                CustomList.Clear();
            }
            
            IsFooterShow = false;
            FooterLabel = "加载中...";
            // Customer status is fixed to 0, and only the first trade type from the incoming query
            // is used.
            var _buyParm = new ClientParam
            {
                BizRealtyType = _model.bizRealtyType,
                listCustomerStatus = new List<int?> { 0 },
                listTradeType = new List<int?> { _model.listTradeType[0] },
                UseType = _model.useType,
                SortFlag = true,
            };
            // Hidden again at the end of both the success and the empty branches.
            ShowBusyIndicator("加载中");
            if (reg.Match(SearchText).Success)
            {
                _buyParm.Phone = SearchText;
            }
            else
            {
                _buyParm.LikeCondition = SearchText;
            }
            var dto = await _clientSourceService.GetClientSource(_buyParm, pageindex);
            if (dto != null && dto.items != null && dto.items.Count > 0)
            {
                TipVisible = false;
                ListviewVisible = true;
                foreach (var item in dto.items)
                {
                    var model = new HouseCustomItem
                    {
                        item = item,
                    };
                    // customerID must be present: Value on a null customerID throws and stops the
                    // loop.
                    model.id = item.customerID.Value;
                    model.customerName = item.customerName;
                    // A missing class string shows as "无等级".
                    model.ClientLevel = string.IsNullOrEmpty(item.strCustomerClass) ? "无等级" : item.strCustomerClass;
                    switch (_buyParm.BizRealtyType)
                    {
                        // Builds a room range suffix: both bounds 2 and 3 give ",2-3居", and a
                        // single known bound n gives ",n居"; with neither bound the suffix is
                        // empty.
                        case 1301:
                            string roomstr = "";
                            if (item.RoomNumStart != null && item.RoomNumEnd != null)
                            {
                                roomstr = String.Format(",{0}-{1}居", item.RoomNumStart, item.RoomNumEnd);
                            }
                            else if (item.RoomNumStart != null && item.RoomNumEnd == null)
                            {
                                roomstr = String.Format(",{0}居", item.RoomNumStart);
                            }
                            else if (item.RoomNumStart == null && item.RoomNumEnd != null)
                            {
                                roomstr = String.Format(",{0}居", item.RoomNumEnd);
                            }
                            // Trade type 0 shows rent price and unit; any other value shows the
                            // sale price in 万, e.g. salePrice 200, reqArea 90 and only
                            // RoomNumStart 2 give "200万,90㎡,2居".
                            if (_buyParm.listTradeType[0] == 0)
                            {
                                model.Detail = String.Format("{0}{1},{2}㎡{3}", item.rentPrice, item.rentUnit, item.reqArea,roomstr);
                            }
                            else
                            {
                                model.Detail = String.Format("{0}万,{1}㎡{2}", item.salePrice, item.reqArea,roomstr);
                            }
 
                            break;
                        case 1302://商铺
                            // The shop trade name, when present, is appended after a comma in
                            // place of the room range.
                            string strshoptype = String.IsNullOrEmpty(item.shopTradeName) ? "" : "," +item.shopTradeName;
                            if (_buyParm.listTradeType[0] == 0)
                            {
                                model.Detail = String.Format("{0}{1},{2}㎡{3}", item.rentPrice, item.rentUnit, item.reqArea, strshoptype);
                            }
                            else
                            {
                                model.Detail = String.Format("{0}万,{1}㎡{2}", item.salePrice, item.reqArea, strshoptype);
                            }
                            break;
                        case 1303://店面
                            if (_buyParm.listTradeType[0] == 0)
                            {
                                model.Detail = String.Format("{0}{1},{2}㎡", item.rentPrice, item.rentUnit, item.reqArea);
                            }
                            else
                            {
                                model.Detail = String.Format("{0}万,{1}㎡", item.salePrice, item.reqArea);
                            }
                            break;
                        // Other realty types leave Detail null.
                        default:
                            break;
                    }
                    model.DetailCommand = new Command(Close);
                    CustomList.Add(model);
                }
                IsFooterShow = false;
            }
            else
            {
                TipVisible = true;
                ListviewVisible = false;
            }
            HideBusyIndicator();
        }
        /// <summary>
        /// A null or non-matching initData leaves _model null, and the load below then throws on
        /// _model.bizRealtyType.
        /// </summary>
        public async override void Init(object initData)
        {
            base.Init(initData);

            if (initData != null)
            {
                _model = initData as SendParameterModel_ClientSour;
                SearchText = _model.likeCondition;
            }
            // Always starts from page 0 with a cleared list, and is started without waiting for it
            // to finish.
            SysOfAnouncementListData(0, true, "");
        }
        private void SysOfAnouncementListFreshFunc()
        {
            SysOfAnouncementListData(0, true, "");
            // Reset once the reload has been started, without waiting for the reply.
            IsRefreshing = false;
        }
        /// <summary>
        /// Removes the search page from navigation, pops this page, then sends the chosen
        /// ClientSourceItem with message key "HouseSearchClient", so a subscriber on the page left
        /// on screen receives it.
        /// </summary>
        public void Close(object obj)
        {
            var model = obj as HouseCustomItem;
            CoreMethods.RemoveFromNavigation<HouseSearchClientPageModel>(true);
            CoreMethods.PopPageModel();
            Xamarin.Forms.MessagingCenter.Send(model.item, "HouseSearchClient");
        }
    }
}
