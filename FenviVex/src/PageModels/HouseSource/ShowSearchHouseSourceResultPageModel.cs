/*
 * Shows the results of a house-source search, either sale listings or rentals, and lets the user
 * pull to refresh and open a listing's detail page. Init copies the incoming search parameters
 * into postModelData and picks the visible list by trade type. GetHouseList then queries
 * IHouseSourceService with those parameters and a page index, turns each returned item into a
 * display SecondHandHouse and adds it to the active collection. Init, ReverseInit and the
 * pull-to-refresh command all reload page 0 and replace the list. A call with refresh false
 * appends instead. An empty result raises two visibility flags, and a single follow-up marker in
 * the result redirects to the follow-up page.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

using Xamarin.Forms;
using FreshMvvm;
using FenviVex.Services;
using FenviVex.Common;

using FenviVex.Models;
using FenviVex.Models.HouseSourceModel;


namespace FenviVex.PageModels.HouseSource
{
    public class ShowSearchHouseSourceResultPageModel : BasePageModel
    {
        private bool _tipVisible;
        //二手房房源列表
        private ObservableCollection<SecondHandHouse> _secondHouseList;
        //出租房房源列表
        private ObservableCollection<SecondHandHouse> _renthouseList;
        //刷新数据用的Command
        private Command _refreshCommand;
        private bool _secondListIsVisible;

        private bool _rentListIsVisible;
        private bool _nullContextImageIsVisible;
        //搜索参数
        private SearchParameterModel postModelData;
        /// <summary>
        /// Trade type from the search input: 1 selects the sale list and SecondHandDetailPageModel,
        /// and 0 selects the rental list and LeaseHouseDetailPageModel; any other value uses the
        /// rental list but opens no detail page.
        /// </summary>
        private int _tradeType;
        /// <summary>
        /// Supplied through the constructor; GetHouseList calls it on every page load.
        /// </summary>
        private IHouseSourceService _services;
        /// <summary>
        /// Bound flag raised together with NullContextImageIsVisible whenever a load leaves the
        /// active list empty; Init and ReverseInit reset it to false before loading.
        /// </summary>
        public bool TipVisible
        {
            get
            {
                return _tipVisible;
            }
            set
            {
                if (_tipVisible == value)
                    return;

                _tipVisible = value;
                RaisePropertyChanged("TipVisible");
            }
        }
        //二手房列表显示源
        public ObservableCollection<FenviVex.Models.HouseSourceModel.SecondHandHouse> SecondHouseList
        {
            get { return _secondHouseList; }
            set
            {
                // Object.Equals on these collections compares references, so assigning a different
                // collection always notifies the view, even when it holds the same items.
                if (Object.Equals(_secondHouseList, value))
                    return;
                _secondHouseList = value;
                RaisePropertyChanged("SecondHouseList");
            }
        }
        //出租房列表显示源
        public ObservableCollection<FenviVex.Models.HouseSourceModel.SecondHandHouse> RentHouseList
        {
            get { return _renthouseList; }
            set
            {
                if (Object.Equals(_renthouseList, value))
                    return;

                _renthouseList = value;
                RaisePropertyChanged("RentHouseList");
            }
        }
        //下拉刷新响应Command
        public Command RefreshCommand
        {
            get
            {
                return _refreshCommand;
            }
            set
            {
                if (Object.Equals(_refreshCommand, value))
                    return;
                _refreshCommand = value;
                RaisePropertyChanged("RefreshCommand");
            }
        }
        /// <summary>
        /// SecondListVisible and RentListVisible are set only in Init, as an opposite pair, so
        /// exactly one list view shows for a given trade type.
        /// </summary>
        public bool SecondListVisible
        {
            get
            {
                return _secondListIsVisible;
            }
            set
            {
                if (_secondListIsVisible == value)
                    return;
                _secondListIsVisible = value;
                RaisePropertyChanged("SecondListVisible");
            }
        }
        public bool RentListVisible
        {
            get
            {
                return _rentListIsVisible;
            }
            set
            {
                if (_rentListIsVisible == value)
                    return;
                _rentListIsVisible = value;
                RaisePropertyChanged("RentListVisible");
            }
        }
        public bool NullContextImageIsVisible
        {
            get
            {
                return _nullContextImageIsVisible;
            }
            set
            {
                if (_nullContextImageIsVisible == value)
                    return;
                _nullContextImageIsVisible = value;
                RaisePropertyChanged("NullContextImageIsVisible");
            }
        }
        //构造函数初始化数据
        public ShowSearchHouseSourceResultPageModel(IHouseSourceService services)
        {
            // Only RentHouseList exists after construction; SecondHouseList is created in Init, so
            // the sale path of GetHouseList needs Init to have run first. Until then _tradeType is
            // 0 and loads go to the rental list.
            TipVisible = false;
            _services = services;
            postModelData = new SearchParameterModel();
            this.RentHouseList = new ObservableCollection<FenviVex.Models.HouseSourceModel.SecondHandHouse>();
            // The pull-to-refresh command reloads page 0 through ListRefresh, replacing the
            // current list contents.
            this.RefreshCommand = new Command(this.ListRefresh);
        }
        private void ListRefresh(Object obj)
        {
            // The returned task is not awaited, so the command returns at once and GetHouseList
            // turns the refresh indicator off itself.
            GetHouseList(0, true);
        }
        public override async void Init(Object initData)
        {
            base.Init(initData);
            // initData is expected to be a SendParameterModel; its fields are copied into
            // postModelData, which every later GetHouseList call reuses. The filter is trimmed, so
            // "  Garden " is sent as "Garden".
            SendParameterModel searchData = initData as SendParameterModel;
            _tradeType = searchData.TradeTypeNumber;
            postModelData.filter = searchData.filterStr.Trim();
            postModelData.tradeType = searchData.TradeTypeNumber;
            postModelData.realtyType = searchData.ReleatyType;
            postModelData.useType = searchData.UseType;
            // Trade type 1 shows the sale list and every other value shows the rental list,
            // matching the branches in GetHouseList.
            if (_tradeType == 1)
            {
                SecondListVisible = true;
                RentListVisible = false;
            }
            else
            {
                SecondListVisible = false;
                RentListVisible = true;
            }
            // Both empty-result flags start hidden, so no empty-state image shows while the first
            // page loads.
            TipVisible = false;
            NullContextImageIsVisible = false;
            HouseSourcePageModel houseModel = new HouseSourcePageModel(_services);
            //初始化数据
            this.SecondHouseList = new ObservableCollection<FenviVex.Models.HouseSourceModel.SecondHandHouse>();
            await GetHouseList(0, true);
        }

        /// <summary>
        /// Loads one page for postModelData. With refresh true it shows the pull-to-refresh
        /// indicator and replaces the active list; with refresh false it shows the footer loading
        /// label and appends. Both indicators are turned off on every exit: normal completion, the
        /// follow-up redirect and any exception.
        /// </summary>
        public async Task GetHouseList(int pageIndex, bool refresh)
        {
            try
            {
                if (refresh)
                {
                    IsRefresh = true;

                }
                else
                {
                    IsFooterShow = true;
                    FooterLabel = "加载中...";
                }

                var result = await _services.GetSearchSecondHouseResultFunc(postModelData, pageIndex);
                // The active list is cleared only after the service call returns, so the old items
                // stay visible during the request.
                if (_tradeType == 1)
                {
                    if (refresh)
                    {
                        SecondHouseList.Clear();
                    }
                }
                else
                {
                    if (refresh)
                    {
                        RentHouseList.Clear();
                    }
                }
                if (result != null && result.items != null)
                {
                    //如果存在跟进提示，跳转至跟进页面
                    if (result.totalCount == 0 && result.items.Count == 1 && result.items[0].returnState == 6)
                    {
                        // A response with totalCount 0 and a single item whose returnState is 6 is
                        // treated as a pending follow-up. After the alert, the follow-up page
                        // opens for that item, and no entries are added; on a refresh the list
                        // stays cleared.
                        await CoreMethods.DisplayAlert("", "存在查看业主后未写跟进的操作，请先填写房源跟进", "确定");
                        IsRefresh = false;
                        // The follow-up input carries the search's trade and realty type together
                        // with the flagged item's realtyID.
                        var followInfo = new FollowUpDto();
                        followInfo.tradeType = postModelData.tradeType;
                        followInfo.businessType = postModelData.realtyType.Value;
                        followInfo.auditSourceID = result.items[0].realtyID;
                        await CoreMethods.PushPageModel<WriteFollowUpPageModel>(followInfo);
                        IsRefresh = false;
                        IsFooterShow = false;
                        return;
                    }
                    if (_tradeType == 1)
                    {
                        // Only items with returnState 0 become list entries; items in any other
                        // state are skipped.
                        foreach (var item in result.items)
                        {
                            if (item.returnState == 0)
                            {
                                string room = "";
                                // Room text stays empty when roomNums is empty or "0"; otherwise
                                // roomNums "3", livingRoomNums 2 and toiletNums 1 give "3室2厅1卫".
                                if (!string.IsNullOrEmpty(item.roomNums))
                                {
                                    if (item.roomNums == "0")
                                    {
                                        room = "";
                                    }
                                    else
                                    { room = $"{item.roomNums}室{ item.livingRoomNums}厅{ item.toiletNums}卫"; }
                                    
                                }
                                // The total price uses the custom format "####.#": 85.26 becomes
                                // "85.3万", 120 becomes "120万", and 0 formats as an empty string,
                                // giving just "万". A missing lastUpdateDate falls back to the
                                // current UTC time, and a missing url falls back to the bundled
                                // placeholder image.
                                SecondHandHouse houseItem = new SecondHandHouse { RealtyID = item.realtyID, IsHot = false, ProjectName = $"{item.communityName}-[{item.areaName}]", ProjectSecondName = $"{item.communityName}-{item.buildingName}", PublishDate = !string.IsNullOrEmpty(item.lastUpdateDate)?$"发布时间:{UIFactory.SetDatetime(item.lastUpdateDate)}": $"发布时间:{UIFactory.SetDatetime(DateTime.Now.ToUniversalTime().ToString())}", ProjectImage = string.IsNullOrEmpty(item.url) ? ImageSource.FromFile("placeholderImg.jpg") : ImageSource.FromUri(new System.Uri(item.url)), TotalPrice = item.salePrice.HasValue ? $"{ string.Format("{0:####.#}", item.salePrice)}万" : "暂无价格" };
                                // Overrides the ProjectSecondName set in the initializer: without
                                // a building name it is just the community name.
                                if (string.IsNullOrEmpty(item.buildingName))
                                {
                                    houseItem.ProjectSecondName = $"{item.communityName}";
                                }
                                else
                                {
                                    houseItem.ProjectSecondName = $"{item.communityName}-{item.buildingName}";
                                }
                                // Uses the same format, so 23456.78 becomes "23456.8元/m²"; a
                                // missing value leaves it empty.
                                houseItem.UintPrice = !item.saleUnitPrice.HasValue ? "" : $"{ string.Format("{0:####.#}", item.saleUnitPrice)}元/m²";
                                // useType 0 builds room, area and floor text, useType 1 builds
                                // room and area, and any other value builds area and floor,
                                // labelled with the item's own strRealtyType. For example, useType
                                // 0 with room "3室2厅1卫", area 89.5 and floor 5 of 18 gives
                                // "3室2厅1卫,89.5m²,5/18层". A trailing comma is added when a unit
                                // price exists.
                                if (postModelData.useType == 0)
                                {
                                    houseItem.ProjectType = "住宅";
                                    houseItem.Detail = $"{room},{ string.Format("{0:####.#}", item.constructionArea)}m²,{item.floorNum}/{item.floorsTotal}层";
                                    if (!string.IsNullOrEmpty(houseItem.UintPrice))
                                    {
                                        houseItem.Detail = $"{houseItem.Detail},";
                                    }
                                }
                                else if (postModelData.useType == 1)
                                {
                                    houseItem.ProjectType = "别墅";
                                    houseItem.Detail = $"{room},{string.Format("{0:####.#}", item.constructionArea)}m²";
                                    if (!string.IsNullOrEmpty(houseItem.UintPrice))
                                    {
                                        houseItem.Detail = $"{houseItem.Detail},";
                                    }
                                }
                                else//"使用类型其他路径"
                                {
                                    houseItem.ProjectType = item.strRealtyType;
                                    houseItem.Detail = $"{ string.Format("{0:####.#}", item.constructionArea)}m²,{item.floorNum}/{item.floorsTotal}层";
                                    if (!string.IsNullOrEmpty(houseItem.UintPrice))
                                    {
                                        houseItem.Detail = $"{houseItem.Detail},";
                                    }
                                }
                                // TagList keeps every tag, while Tag1 to Tag3 take the text of the
                                // first three; tags beyond the third appear only in TagList.
                                if (item.tags != null)
                                {
                                    houseItem.TagList = item.tags;
                                    for (int i = 0; i < item.tags.Count; i++)
                                    {
                                        switch (i)
                                        {
                                            case 0:
                                                houseItem.Tag1 = item.tags[i].tagText;
                                                break;
                                            case 1:
                                                houseItem.Tag2 = item.tags[i].tagText;
                                                break;
                                            case 2:
                                                houseItem.Tag3 = item.tags[i].tagText;
                                                break;
                                        }
                                    }
                                }
                                else
                                {
                                    houseItem.Tag1 = "";
                                    houseItem.Tag2 = "";
                                    houseItem.Tag1 = "";
                                }
                                this.SecondHouseList.Add(houseItem);
                            }
                        }
                        // The flags follow the list after appending, so a load-more that adds
                        // nothing still leaves them off while earlier pages are present.
                        TipVisible = SecondHouseList.Count==0?true:false;
                        NullContextImageIsVisible = SecondHouseList.Count==0?true:false;
                    }
                    else
                    {
                        // Rental items follow the sale mapping with three differences: the price
                        // shown is the monthly rent, the project type label is always made
                        // visible, and other use types show a per-day unit price.
                        foreach (var item in result.items)
                        {
                            if (item.returnState == 0)
                            {
                                string room = "";
                                if (!string.IsNullOrEmpty(item.roomNums))
                                {
                                    if (item.roomNums == "0")
                                    {
                                        room = "";
                                    }
                                    else
                                    { room = $"{item.roomNums}室{ item.livingRoomNums}厅{item.toiletNums}卫"; }
                                  
                                }

                                // For rentals UintPrice holds the monthly rent, so rentPrice 3500
                                // gives "3500元/月"; ProjectSecondName is set below rather than in
                                // the initializer.
                                SecondHandHouse houseitem = new SecondHandHouse { RealtyID = item.realtyID, IsHot = false, ProjectName = $"{item.communityName}-[{item.areaName}]", PublishDate = !string.IsNullOrEmpty(item.lastUpdateDate) ? $"发布时间:{UIFactory.SetDatetime(item.lastUpdateDate)}" : $"发布时间:{UIFactory.SetDatetime(DateTime.Now.ToUniversalTime().ToString())}", ProjectImage = string.IsNullOrEmpty(item.url) ? ImageSource.FromFile("placeholderImg.jpg") : new System.Uri(item.url), UintPrice = item.rentPrice.HasValue ? $"{item.rentPrice}元/月" : "暂无价格", };//添加Model
                                if (string.IsNullOrEmpty(item.buildingName))
                                {
                                    houseitem.ProjectSecondName = $"{item.communityName}";
                                }
                                else
                                {
                                    houseitem.ProjectSecondName = $"{item.communityName}-{item.buildingName}";
                                }
                                houseitem.ProjectTypeVisible = true;
                                // useType 0 shows area and floor, and useType 1 shows area only;
                                // each is prefixed with the room text when there is one.
                                if (postModelData.useType == 0)
                                {
                                    houseitem.ProjectType = "住宅";
                                    houseitem.Detail = $"{ string.Format("{0:####.#}", item.constructionArea)}m²,{item.floorNum}/{item.floorsTotal}层";
                                  
                                    if (!string.IsNullOrEmpty(room))
                                    {
                                        houseitem.Detail = $"{room},{ string.Format("{0:####.#}", item.constructionArea)}m²,{item.floorNum}/{item.floorsTotal}层";
                                    }
                                    if (item.rentUnitPrice!=null)
                                    { houseitem.Detail = $"{room},{ string.Format("{0:####.#}", item.constructionArea)}m²,{item.floorNum}/{item.floorsTotal}层"; }
                                }
                                else if (postModelData.useType == 1)
                                {
                                    houseitem.ProjectType = "别墅";
                                    houseitem.Detail = $"{ string.Format("{0:####.#}", item.constructionArea)}m²";
                                    if (!string.IsNullOrEmpty(room))
                                    {
                                        houseitem.Detail = $"{room},{ string.Format("{0:####.#}", item.constructionArea)}m²";
                                    }
                                }
                                else//"使用类型其他路径"
                                {
                                    // For other use types the monthly unit price is divided by 30
                                    // and rounded to two decimals, replacing the monthly rent: 100
                                    // becomes "3.33元/㎡·天" and 90 becomes "3元/㎡·天". Without a unit
                                    // price the monthly rent stays.
                                    if (item.rentUnitPrice.HasValue)
                                        houseitem.UintPrice = $"{Math.Round( (double)item.rentUnitPrice.Value/30,2)}元/㎡·天";
                                    houseitem.ProjectType = item.strRealtyType;
                                    houseitem.Detail = $"{ string.Format("{0:####.#}", item.constructionArea)}m²,{item.floorNum}/{item.floorsTotal}层";
                                }
                                if (item.tags != null)
                                {
                                    houseitem.TagList = item.tags;
                                    for (int i = 0; i < item.tags.Count; i++)
                                    {
                                        switch (i)
                                        {
                                            case 0:
                                                houseitem.Tag1 = item.tags[i].tagText;
                                                break;
                                            case 1:
                                                houseitem.Tag2 = item.tags[i].tagText;
                                                break;
                                            case 2:
                                                houseitem.Tag3 = item.tags[i].tagText;
                                                break;
                                        }
                                    }
                                }
                                else
                                {
                                    houseitem.Tag1 = "";
                                    houseitem.Tag2 = "";
                                    houseitem.Tag1 = "";
                                }
                                this.RentHouseList.Add(houseitem);
                            }
                        }
                        TipVisible = RentHouseList.Count == 0 ? true : false;
                        NullContextImageIsVisible = RentHouseList.Count == 0 ? true : false;
                    }
                }else
                {
                    // With no result or no items, nothing is added. After a refresh the list has
                    // just been cleared, so both flags turn on; after a load-more any earlier
                    // pages remain and the flags stay off.
                    if (_tradeType == 1)
                    {
                        TipVisible = SecondHouseList.Count == 0 ? true : false;
                        NullContextImageIsVisible = SecondHouseList.Count == 0 ? true : false;
                    }
                    else
                    {
                        TipVisible = RentHouseList.Count == 0 ? true : false;
                        NullContextImageIsVisible = RentHouseList.Count == 0 ? true : false;
                    }
                }

                this.IsRefresh = false;
                IsFooterShow = false;
            }
            catch (System.Exception ex)
            {

                // Any exception from the service call or the mapping ends here. Only the
                // indicators are reset; the list and the empty-state flags keep whatever state
                // they had reached.
                this.IsRefresh = false;
                IsFooterShow = false;
            }
        }
        //查看跳转
        public void GoSecondDetail(Object obj)
        {
            // obj is expected to be a SecondHandHouse from one of the lists. It receives the
            // search's realtyType and is passed as a summary-only HouseDetailInput with HasDetail
            // false. Trade type 0 opens the lease detail, 1 opens the sale detail, and any other
            // value opens nothing.
            SecondHandHouse data = obj as SecondHandHouse;
            data.RealtyType = postModelData.realtyType;
            HouseDetailInput input = new HouseDetailInput();
            input.HasDetail = false;
            input.SimpleDetail = data;
            if (_tradeType == 0)
            {
                this.CoreMethods.PushPageModel<LeaseHouseDetailPageModel>(input);
            }
            else if (_tradeType == 1)
            {
                this.CoreMethods.PushPageModel<SecondHandDetailPageModel>(input);
            }

        }


        /// <summary>
        /// FreshMvvm calls ReverseInit when a page pushed from here pops back with data. The list
        /// is then reloaded from page 0 with the same search parameters.
        /// </summary>
        public async override void ReverseInit(object returnedData)
        {
            TipVisible = false;

            await GetHouseList(0, true);
        }
    }
}
