/*
 * Builds a rent listing filter from a BuyDetailInfo passed to Init, then fills HouseList with
 * display-ready SecondHandHouse rows fetched through IHouseSourceService. Init sets _model and
 * _rentalFilter and must run before any load, because loadDataSourceFunc reads both.
 * RefreshCommand and ReverseInit reload page 0 and replace the list. A single response item with
 * ReturnState 6 diverts to a follow-up page instead of listing rows. TagVisible is set true
 * whenever a load leaves the list empty.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

using FreshMvvm;
using Xamarin.Forms;

using FenviVex.Models;
using FenviVex.PageModels;
using FenviVex.Services;
using FenviVex.Common;
using FenviVex.Models.ClientSource;
using FenviVex.Models.HouseSourceModel;
using FenviVex.PageModels.HouseSource;

namespace FenviVex.PageModels.ClientSource
{
    public class MarrayedHouseListPageModel : BasePageModel
    {
     
        //房源Service
        private IHouseSourceService _houseServices;

        ObservableCollection<SecondHandHouse> _HouseList;
        public ObservableCollection<SecondHandHouse> HouseList
        {
            get { return _HouseList; }
            set
            {
                if (Equals(_HouseList, value))
                    return;
                _HouseList = value;
                this.RaisePropertyChanged("HouseList");
            }
        }

        Command _refreshCommand;
        public Command RefreshCommand
        {
            get { return _refreshCommand; }
            set
            {
                if (Equals(_refreshCommand, value))
                    return;
                _refreshCommand = value;
                this.RaisePropertyChanged("RefreshCommand");
            }
        }

        HouseListFilter _rentalFilterValue;
        /// <summary>
        /// Built once in Init and sent unchanged with every GetHouse call; its UseType also picks
        /// which row layout loadDataSourceFunc uses.
        /// </summary>
        public HouseListFilter _rentalFilter
        {
            get { return _rentalFilterValue; }
            set
            {
                if (Equals(_rentalFilterValue, value))
                    return;
                _rentalFilterValue = value;
                this.RaisePropertyChanged("_rentalFilter");
            }
        }


        bool _tagVisible;
        /// <summary>
        /// Bound to the empty-list marker; after each load it becomes true exactly when HouseList
        /// has no rows.
        /// </summary>
        public bool TagVisible
        {
            get { return _tagVisible; }
            set
            {
                if (_tagVisible == value)
                    return;
                _tagVisible = value;
                RaisePropertyChanged("TagVisible");
            }
        }
        //入参实体
        BuyDetailInfo _model;
        /// <summary>
        /// The list is created here so that loadDataSourceFunc can Clear and Add on it from the
        /// first load onward.
        /// </summary>
        public MarrayedHouseListPageModel(IHouseSourceService houseSourceService)
        {
            _houseServices = houseSourceService;
            TagVisible = false;
            //初始化房源列表
            HouseList = new ObservableCollection<SecondHandHouse>();
            //刷新
            RefreshCommand =
              new Command(ListRefresh);
        }

        /// <summary>
        /// 下拉刷新
        /// </summary>
        /// <param name="obj"></param>
        private void ListRefresh(object obj)
        {
            // Reloads page 0 with refresh set, so the rows are replaced rather than appended; the
            // task is not awaited, so the command returns before loading ends.
            loadDataSourceFunc(0, true);
        }

        //页面入参
        public async override void Init(object initData)
        {
            base.Init(initData);
            // Init expects a BuyDetailInfo, because the filter below reads _model's members
            // directly.
            _model = initData as BuyDetailInfo;

            //实体赋值
            _rentalFilter = new HouseListFilter
            {
                TradeType = 0,
                UseType = _model.UseType,
                RealtyStatus = new List<int> { 0 },
                HotRealty = false,
                SortFlag = true,
                CommunityIndexIDs = new List<int?>()
            };
            // Maps the input type code to the filter's code, e.g. "1302" gives RealtyType 1202;
            // any other string leaves RealtyType unset.
            switch (_model.strRealtyType)
            {
                case "1301":
                    _rentalFilter.RealtyType = 1201;
                    break;
                case "1302":
                    _rentalFilter.RealtyType = 1202;
                    break;
                case "1303":
                    _rentalFilter.RealtyType = 1203;
                    break;
            }
            if (_model.RentPriceStart != null)
            {
                // Each bound goes through ToString and int.Parse, so its printed form must be a
                // whole number, e.g. 3000 passes through as 3000.
                _rentalFilter.StartRentSumPrice = int.Parse(_model.RentPriceStart.ToString());
            }
            if (_model.RentPriceEnd != null)
            {
                _rentalFilter.EndRentSumPrice = int.Parse(_model.RentPriceEnd.ToString());
            }
            if (_model.ReqAreaStart != null)
            {
                _rentalFilter.ConstructionAreaStart = int.Parse(_model.ReqAreaStart.ToString());
            }
            if (_model.ReqAreaEnd != null)
            {
                _rentalFilter.ConstructionAreaEnd = int.Parse(_model.ReqAreaEnd.ToString());
            }
            var AreaIDStr = _model.AreaIDs;
            if (!string.IsNullOrEmpty(AreaIDStr))
            {
                // AreaIDs is comma-separated, e.g. "12,15" appends 12 and 15 to CommunityIndexIDs;
                // every piece must parse as an int.
                string[] arrId = AreaIDStr.Split(',');
                foreach (var item in arrId)
                {
                    _rentalFilter.CommunityIndexIDs.Add(int.Parse(item));
                }
            }
            // The first load runs only after every filter field above has been set.
            await loadDataSourceFunc(0, true);
        }

        /// <summary>
        /// 加载房源
        /// </summary>
        /// <returns>The data source func.</returns>
        /// <param name="pageIndex">Page index.</param>
        /// <param name="refresh">If set to <c>true</c> refresh.</param>
        public async Task loadDataSourceFunc(int pageIndex, bool refresh)
        {
            // With no network the method returns at once and leaves the list and indicators as
            // they were.
            bool haveNetwork = await CheckNetWork(true);
            if (!haveNetwork)
            {
                return;
            }
            try
            {

                // A refresh shows the pull-down spinner, while a paged load shows the footer label
                // instead.
                if (refresh)
                {
                    IsRefresh = true;
                }
                else
                {
                    FooterLabel = "加载中...";
                    IsFooterShow = true;
                }
                SeondHandHouseDto housedto = await _houseServices.GetHouse(pageIndex, _rentalFilter);
                // The old rows are cleared only after the response arrives, so they stay visible
                // during the request.
                if (refresh)
                {
                    //清空数据
                    HouseList.Clear();
                }
                // Ends the load when items is null, or when the first item's ReturnState is
                // nonzero, unless the list is exactly one item with state 6. For example
                // [{ReturnState=2}] stops here, while [{ReturnState=6}] goes on to the next block;
                // an empty non-null list fails on items[0] and lands in the catch.
                if (housedto.items == null || (housedto.items[0].ReturnState != 0 && !(housedto.items.Count == 1 && housedto.items[0].ReturnState == 6)))
                {
                    HideBusyIndicator();
                    TagVisible = true;
                    IsRefresh = false;
                    IsFooterShow = false;
                    // This overrides the line two above, so the marker shows only when no rows
                    // remain.
                    TagVisible = HouseList.Count > 0 ? false : true;
                    return;
                }
                // The follow-up page gets a FollowUpDto whose businessType is the parsed
                // strRealtyType and whose auditSourceID is the returned item's realtyID.
                if (housedto.items.Count == 1 && housedto.items[0].ReturnState == 6)
                {
                    await CoreMethods.DisplayAlert("", "存在查看业主后未写跟进的操作，请先填写房源跟进", "确定");
                    IsRefresh = false;
                    FollowUpDto model = new FollowUpDto { tradeType = 0, businessType = int.Parse(_model.strRealtyType), auditSourceID = housedto.items[0].realtyID };

                    await CoreMethods.PushPageModel<WriteFollowUpPageModel>(model, false, Animate);
                    IsFooterShow = false;
                    TagVisible = HouseList.Count > 0 ? false : true;
                    return;
                }
                foreach (var c in housedto.items)
                {
                    string roomdetail = "";
                    // The braceless if governs the whole if/else below it: roomdetail stays empty
                    // for empty or "0" roomNums, otherwise e.g. 3, 2, 1 gives "3室2厅1卫".
                    if (!string.IsNullOrEmpty(c.roomNums))

                        if (c.roomNums == "0")
                        {
                            roomdetail = "";
                        }
                        else
                        {
                            roomdetail = string.Format("{0}室{1}厅{2}卫", c.roomNums, c.livingRoomNums, c.toiletNums);
                        }
                    // When lastUpdateDate is empty, PublishDate falls back to the current UTC
                    // time, and an empty url uses the local placeholder image.
                    SecondHandHouse house = new SecondHandHouse
                    {
                        RealtyID = c.realtyID,
                        IsHot = false,
                        ProjectName = string.Format("{0}-[{1}]", c.communityName, c.areaName), //项目
                        PublishDate = string.IsNullOrEmpty(c.lastUpdateDate) ? string.Format("发布时间:{0}", UIFactory.SetDatetime(DateTime.Now.ToUniversalTime().ToString())) : string.Format("发布时间:{0}", UIFactory.SetDatetime(c.lastUpdateDate)),

                        ProjectImage = string.IsNullOrEmpty(c.url) ? ImageSource.FromFile("placeholderImg.jpg") : new Uri(c.url),
                    };
                    // Gives "community" alone, or "community-building" when a building name
                    // exists.
                    if (string.IsNullOrEmpty(c.buildingName))
                    {
                        house.ProjectSecondName = string.Format("{0}", c.communityName);
                    }
                    else
                    {
                        house.ProjectSecondName = string.Format("{0}-{1}", c.communityName, c.buildingName);
                    }
                    house.UintPrice = c.rentPrice != null ? string.Format("{0}元/月", c.rentPrice) : "暂无价格";
                    if (c.rentPrice != null)
                    {
                        // This refines the line above: a null or 0 rent both give "暂无价格",
                        // otherwise e.g. 2500 gives "2500元/月".
                        house.UintPrice = (c.rentPrice == 0.00) ? "暂无价格" : string.Format("{0}元/月", c.rentPrice);
                    }
                    // UseType 0 and 1 get fixed ProjectType text; every other value takes the
                    // item's own strRealtyType and shows a per-area price.
                    if (_rentalFilter.UseType == 0)
                    {
                        house.ProjectType = "住宅";
                        // "{0:####.#}" keeps at most one decimal and drops zeros, e.g. 89.56 gives
                        // "89.6" and 90.0 gives "90"; an area of 0 prints as an empty string.
                        house.Detail = string.Format("{0}m²,{1}/{2}层", string.Format("{0:####.#}", c.constructionArea), c.floorNum, c.floorsTotal);

                        if (!string.IsNullOrEmpty(roomdetail))
                        {
                            house.Detail = string.Format("{0},{1}m²,{2}/{3}层", roomdetail, string.Format("{0:####.#}", c.constructionArea), c.floorNum, c.floorsTotal);
                        }

                        if (c.rentUnitPrice != null)
                        {
                            // When rentUnitPrice is set, this rebuilds Detail with the room prefix
                            // even if roomdetail is empty, which gives text like ",90m²,3/18层".
                            house.Detail = string.Format("{0},{1}m²,{2}/{3}层", roomdetail, string.Format("{0:####.#}", c.constructionArea), c.floorNum, c.floorsTotal);
                        }
                    }
                    else if (_rentalFilter.UseType == 1)
                    {
                        house.ProjectType = "别墅";
                        house.Detail = string.Format("{0}m²", string.Format("{0:####.#}", c.constructionArea));

                        if (!string.IsNullOrEmpty(roomdetail))
                        {
                            house.Detail = string.Format("{0},{1}m²", roomdetail, string.Format("{0:####.#}", c.constructionArea));
                        }
                    }
                    else
                    {
                        if (c.rentUnitPrice != null)
                        {
                            // The unit price is divided by 30 and rounded to two places, e.g. 100
                            // gives "3.33元/㎡·天".
                            house.UintPrice = string.Format("{0}元/㎡·天", Math.Round((double)(c.rentUnitPrice / 30), 2));
                        }
                        house.TotalPrice = (c.rentPrice != null) ? string.Format("{0}元/月", c.rentPrice) : "";
                        house.ProjectType = c.strRealtyType;
                        house.Detail = string.Format("{0}m²,{1}/{2}层", string.Format("{0:####.#}", c.constructionArea), c.floorNum, c.floorsTotal);
                        if (c.rentPrice != null)
                        {
                            house.Detail += ",";
                        }

                    }

                    if (c.communityTag != null)
                    {
                        //小区标签
                        house.TagList = c.communityTag;
                        // Only the first three tags go into Tag1 to Tag3, while the full list
                        // stays in TagList; continue inside the switch just moves on to the next
                        // index.
                        for (int i = 0; i < c.communityTag.Count; i++)
                        {
                            switch (i)
                            {
                                case 0:
                                    house.Tag1 = c.communityTag[i].tagText;
                                    continue;
                                case 1:
                                    house.Tag2 = c.communityTag[i].tagText;
                                    continue;
                                case 2:
                                    house.Tag3 = c.communityTag[i].tagText;
                                    continue;
                            }
                        }
                    }
                    else
                    {
                        // With no community tags, the tag text is cleared.
                        house.Tag1 = "";
                        house.Tag2 = "";
                        house.Tag1 = "";
                    }
                    HouseList.Add(house);
                }

                IsRefresh = false;
                IsFooterShow = false;
            }

            catch
            {
                // Any exception is swallowed and only the indicators are reset; rows added before
                // the failure stay in the list.
                IsRefresh = false;
                IsFooterShow = false;
            }
            
            // Runs after both a completed loop and a caught exception, but not after the early
            // returns inside the try.
            IsFooterShow = false;
            TagVisible = HouseList.Count > 0 ? false : true;
        }

        /// <summary>
        /// Passes the tapped row as SimpleDetail with HasDetail false to LeaseHouseDetailPageModel;
        /// the push is not awaited.
        /// </summary>
        public void GoDetail(object obj)
        {
            SecondHandHouse houseItem = obj as SecondHandHouse;
            HouseDetailInput newModel = new HouseDetailInput();
            newModel.HasDetail = false;
            newModel.SimpleDetail = houseItem;
            CoreMethods.PushPageModel<LeaseHouseDetailPageModel>(newModel, false, Animate);
        }

        /// <summary>
        /// 反向传值
        /// </summary>
        /// <param name="returnedData"></param>
        public async override void ReverseInit(object returnedData)
        {
            // Runs when a pushed page, such as the follow-up page, returns. It hides the marker
            // first, then reloads page 0 with the same filter.
            TagVisible = false;
           await loadDataSourceFunc(0, true);
        }



    }
}
