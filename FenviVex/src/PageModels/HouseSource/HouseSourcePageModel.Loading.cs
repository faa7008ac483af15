/*
 * Loads and renders the rental and sale house listings for the house-source page model.
 * RentalChoose puts the shared page state (sort keys, filter panels, colours, price unit) into
 * rental mode. On first entry it also builds a default rental filter, then loads through
 * GetRentalHouse and GetFilter, and SetDefault highlights the matching entry in HouseFilterList.
 * GetRentalHouse and GetSecondHouseSource each send their own filter (_rentalFilter or
 * _secondFilter) with a page index to _houseServices.GetHouse. Each returned item becomes a
 * SecondHandHouse row with formatted price, detail and tag strings, and the rows are added to
 * RentalHouseList or SecondHandHouseList on the main thread. Both loaders stop and push a forced
 * follow-up page when the service answers with a single item in the 不通过有跟进 return state.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using FenviVex.Services;
using FenviVex.Common;
using FenviVex.Models;
using FenviVex.Models.HouseSourceModel;
using System.Timers;
using Plugin.Settings;
using FFImageLoading.Forms;
using Plugin.Messaging;
using FFImageLoading.Transformations;
using CarouselView.FormsPlugin.Abstractions;
using Acr.UserDialogs;
using Newtonsoft.Json;


namespace FenviVex.PageModels.HouseSource
{
    public partial class HouseSourcePageModel : BasePageModel
    {
        #region 方法
        /// <summary>
        /// 租房筛选选择
        /// </summary>
        /// <param name="obj"></param>
        private async void RentalChoose(object obj)
        {
            // The view state is switched to rental mode before the network check. If the device is
            // offline, the page still shows rental mode even though no list is loaded.
            TopVisible = CurrentRentTopVisible;
            UmengAnalytics.TrackEvent("房源列表-出租房", null);
            SortListVisible = false;
            // Both price sorts key on RentPrice in rental mode. Each lookup needs an entry with
            // exactly this title, because FirstOrDefault yields null otherwise and setting Key on
            // null throws.
            SortList.Where(x => x.Title == "总价由高到低").FirstOrDefault().Key = "RentPrice";
            SortList.Where(x => x.Title == "总价由低到高").FirstOrDefault().Key = "RentPrice";
            // Clears any chosen sort, so no sort option is marked as selected after the switch.
            foreach (var item in SortList.Where(x=>x.IsSelected))
            {
                item.IsSelected = false;
            }
            // Cached rental filter data. When this is null, it is fetched from the service further
            // down.
            _currentFilterResult = _Rentalresult;
            TipVisible = false;
            // Empty strings clear the custom low and high price inputs.
            LowPrice = "";
            HighPrice = "";
            BusinessFilterVisible = false;
            PriceFilterVisible = false;
            MoreFilterVisible = false;
            FilterIsVisible = false;
            TransparentBgVisible = false;
            SecondMoreFilterVisible = false;
            RentalMoreFilterVisible = true;
            ChooseHouseTypeNum = 0;
            Unit = "元/月";
            SecondHandVisible = false;
            RentalHouseVisible = true;
            // _IsSecond false records that rental, not sale, listings are active.
            _IsSecond = false;
            RentalHouseLabelColor = Color.FromHex("#ffa509");
            SecondLabelColor = Color.White;
            ChangeListStatu();
            // When offline, the method stops here, before the busy indicator is shown, so there is
            // nothing to hide again.
            var CheckNetState1= await CheckNetWork(true);
            if (!CheckNetState1)
                return;
            Device.BeginInvokeOnMainThread(() =>
            {
                ShowBusyIndicator("加载中");
            });
            // Only a visit with an empty list builds a fresh default filter. Later visits keep
            // _rentalFilter as the user last left it, so switching back to rental repeats the
            // previous search.
            if (RentalHouseList.Count == 0)
            {
                // Default search: residential rentals with RealtyType 1201, RealtyStatus 0,
                // HotRealty false, and empty district and community ID lists.
                _rentalFilter = new HouseListFilter
                {
                    TradeType = (int)TradeType.租赁,
                    UseType = (int)UseType.住宅,
                    SortFlag = true,
                    RealtyType = 1201,
                    RealtyStatus = new List<int> { 0 },
                    HotRealty = false,
                    DistrictIDs = new List<int?>(),
                    CommunityIndexIDs = new List<int?>()
                };
                FilterList.Where(x => x.Index == 0).FirstOrDefault().Title= "住宅";
                FilterList.Where(x => x.Index == 0).FirstOrDefault().IsSelected=true;
                // filterFromHousePage true stops GetRentalHouse from also showing the
                // pull-to-refresh spinner or the loading footer while the busy indicator is up.
                await GetRentalHouse(0, true,true);
            }            
            if (_currentFilterResult == null)
            {
                // Falls back to the service's rental filter options when nothing was cached.
                _currentFilterResult = await _houseServices.GetRentalFilter();
            }
            await GetFilter();
            // Restores the first filter header's title and its highlighted option from the kept
            // _rentalFilter, so the header matches the search that produced the list.
            if (RentalHouseList.Count != 0)
            {
                if (_rentalFilter.RealtyType.HasValue)
                {
                    switch (_rentalFilter.RealtyType.Value)
                    {
                        case (int)RentalRealtyType.住宅:
                            // A null UseType fails the equality test, so it lands in the 别墅
                            // branch.
                            if (_rentalFilter.UseType == (int)UseType.住宅 && _rentalFilter.UseType.HasValue)
                            {
                                FilterList.Where(x => x.Index == 0).FirstOrDefault().Title = "住宅";
                                SetDefault("住宅");
                            }
                            else
                            {
                                FilterList.Where(x => x.Index == 0).FirstOrDefault().Title = "别墅";
                                SetDefault("别墅");
                            }
                            break;
                        case (int)RentalRealtyType.店铺:
                            FilterList.Where(x => x.Index == 0).FirstOrDefault().Title = "商铺";
                            SetDefault("商铺");
                            break;
                        case (int)RentalRealtyType.写字楼:
                            FilterList.Where(x => x.Index == 0).FirstOrDefault().Title = "写字楼";
                            SetDefault("写字楼");
                            break;
                    }
                }
            }
            // The price header reads 租价 in rental mode.
            FilterList.Where(x => x.Index == 2).FirstOrDefault().Title = "租价";
            Device.BeginInvokeOnMainThread(() =>
            {
                HideBusyIndicator();
            });
        }

        private void SetDefault(string title)
        {
            // Each item gets exactly one style. A matching Title gets orange text on grey and
            // every other item gets dark text on white, so each call moves the highlight. Items
            // sharing a title would all be highlighted.
            foreach(var item in HouseFilterList)
            {
                if (item.Title==title)
                {
                    item.SelectedColor= Color.FromHex("#ffa509");
                    item.SelectedBackColor= Color.FromHex("#eeeeee");
                }
                else
                {
                    item.SelectedColor = Color.FromHex("#333333");
                    item.SelectedBackColor = Color.White;
                }
            }
        }

        /// <summary>
        /// pageIndex goes straight to the service. isRefresh replaces the list instead of appending.
        /// When filterFromHousePage is false, isRefresh shows the pull-to-refresh spinner and !isRefresh shows the
        /// "加载中..." footer. When offline, it returns before any flag changes.
        /// </summary>
        public async Task GetRentalHouse(int pageIndex = 0, bool isRefresh = true, bool filterFromHousePage = false)
        {
            try
            {
                var CheckNetState = await CheckNetWork(true);
                if (!CheckNetState)
                    return;
                // The footer starts hidden each call.
                IsFooterShow = false;
                if (isRefresh&&!filterFromHousePage)
                {
                    RentalHouseRefresh = true;
                }
                else if(!isRefresh&&!filterFromHousePage)
                {
                    IsFooterShow = true;
                    FooterLabel = "加载中...";
                }
                
                // TradeType is forced to 租赁 on every call, so the request always asks for rentals
                // whatever the filter held before.
                _rentalFilter.TradeType = (int)TradeType.租赁;
                var result = await _houseServices.GetHouse(pageIndex,_rentalFilter);
                // The clear is posted only after the service has replied, so the old rows stay
                // visible while the request runs.
                if(isRefresh)
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        RentalHouseList.Clear();
                    });
               
                // This return skips the final block. TipVisible keeps its previous value and
                // IsFooterShow is not reset by it.
                if (result == null || result.items == null)
                {                    
                    RentalHouseRefresh = false;
                    return;
                }
                // The service signals an unfinished follow-up by answering with exactly one item
                // in the 不通过有跟进 state. The user is then alerted and sent to a forced follow-up
                // page built from that item's realtyID and the filter's trade and realty types. A
                // null RealtyType makes .Value throw, which the catch below absorbs.
                if (result.totalCount == 1 && result.items.Count == 1 && result.items[0].ReturnState == (int)RealtyReturnStatus.不通过有跟进)
                {
                    if (result.items[0] != null)
                    {
                        await CoreMethods.DisplayAlert("", "存在查看业主后未写跟进的操作，请先填写房源跟进", "确定");
                        SecondRefresh = false;
                        HideBusyIndicator();
                        await CoreMethods.PushPageModel<WriteFollowUpPageModel>(new FollowUpDto
                        {
                            tradeType = _rentalFilter.TradeType,
                            businessType = _rentalFilter.RealtyType.Value,
                            auditSourceID = result.items[0].realtyID,
                            IsForce = true
                        }, false, true);
                    }
                }
                else if (result.items.Count != 0)
                {
                    // The whole page is judged by its first item. When that item is in any of
                    // these three review states, no rows are added.
                    if (result.items[0].ReturnState != (int)RealtyReturnStatus.不通过有跟进 && result.items[0].ReturnState != (int)RealtyReturnStatus.外网待审 && result.items[0].ReturnState != (int)RealtyReturnStatus.内部待审)
                    {
                        foreach (var item in result.items)
                        {
                            // Example: roomNums "3", livingRoomNums 2 and toiletNums 1 give
                            // "3室2厅1卫". An empty roomNums or "0" leaves the layout text empty.
                            var room = "";
                            if (!string.IsNullOrEmpty(item.roomNums))
                            {
                                if (item.roomNums == "0")
                                {
                                    room = "";
                                }
                                else
                                {
                                    room = $"{item.roomNums}室{item.livingRoomNums}厅{item.toiletNums}卫";
                                }
                            }
                            var houseItem = new SecondHandHouse()
                            {
                                RealtyID = item.realtyID,
                                IsHot = false,
                                ProjectName = $"{item.communityName}-[{item.areaName}]",
                                PublishDate = string.IsNullOrEmpty(item.commissionDate) ? "发布时间:----" : $"发布时间:{UIFactory.SetDatetime(item.commissionDate)}"
                            };
                            // A missing url uses the bundled placeholder image. A url the Uri
                            // constructor rejects throws, and the catch below ends the load.
                            if (string.IsNullOrEmpty(item.url))
                            {
                                houseItem.ProjectImage = ImageSource.FromFile("placeholderImg.jpg");
                            }
                            else
                            {
                                houseItem.ProjectImage = ImageSource.FromUri(new Uri(item.url));
                            }

                            if (string.IsNullOrEmpty(item.buildingName))
                            {
                                houseItem.ProjectSecondName = $"{item.communityName}";
                            }
                            else
                            {
                                houseItem.ProjectSecondName = $"{item.communityName}-{item.buildingName}";
                            }
                            // Price text: null or 0 gives 暂无价格, and 2500 gives 2500元/月. The second
                            // assignment covers the zero case that the first one lets through.
                            houseItem.UintPrice = (item.rentPrice != null) ? $"{item.rentPrice}元/月" : "暂无价格";
                            if (item.rentPrice != null)
                            {
                                houseItem.UintPrice = (item.rentPrice==0) ? "暂无价格" : $"{item.rentPrice}元/月";
                            }
                            if (_rentalFilter.UseType == (int)UseType.住宅)
                            {
                                houseItem.ProjectType = "住宅";
                                // The {0:####.#} format keeps at most one decimal: 89.56 becomes
                                // 89.6, 90.0 becomes 90, and 0 becomes an empty string. Example
                                // detail with a room: 3室2厅1卫,89.6m²,5/18层.
                                houseItem.Detail = $"{string.Format("{0:####.#}", item.constructionArea)}m²,{item.floorNum}/{item.floorsTotal}层";
                                if (!string.IsNullOrEmpty(room))
                                {
                                    houseItem.Detail = $"{room},{string.Format("{0:####.#}", item.constructionArea)}m²,{item.floorNum}/{item.floorsTotal}层";
                                }
                                if (item.rentUnitPrice!=null)
                                {
                                    houseItem.Detail = $"{room},{string.Format("{0:####.#}", item.constructionArea)}m²,{item.floorNum}/{item.floorsTotal}层";
                                }
                            }
                            else if (_rentalFilter.UseType == (int)UseType.别墅)
                            {
                                houseItem.ProjectType = "别墅";
                                // Villas show area only, with no floor numbers.
                                houseItem.Detail = $"{string.Format("{0:####.#}", item.constructionArea)}m²";
                                if (!string.IsNullOrEmpty(room))
                                {
                                    houseItem.Detail = $"{room},{string.Format("{0:####.#}", item.constructionArea)}m²";
                                }
                            }
                            else
                            {
                                // Other use types show a daily price per square meter:
                                // rentUnitPrice / 30 rounded to two places, so 90 gives 3元/㎡·天 and
                                // 100 gives 3.33元/㎡·天. The monthly rent moves to TotalPrice. With
                                // a null rentUnitPrice, UintPrice keeps the monthly text set
                                // above.
                                if (item.rentUnitPrice != null)
                                {
                                    houseItem.UintPrice = $"{Math.Round((double)item.rentUnitPrice/30, 2)}元/㎡·天";
                                }
                                houseItem.TotalPrice = (item.rentPrice != null) ? $"{item.rentPrice}元/月" : "";
                                houseItem.ProjectType = item.strRealtyType;
                                houseItem.Detail = $"{string.Format("{0:####.#}", item.constructionArea)}m²,{item.floorNum}/{item.floorsTotal}层";
                                // A trailing comma is added to Detail only when a rent price
                                // exists.
                                if (item.rentPrice != null)
                                {
                                    houseItem.Detail += ",";
                                }
                            }
                            // Only the first three tag texts are copied into Tag1 to Tag3, and any
                            // further tags are ignored there. TagList keeps the whole list.
                            if (item.communityTag != null)
                            {
                                houseItem.TagList = item.communityTag;
                                for (int i = 0; i < item.communityTag.Count; i++)
                                {
                                    switch (i)
                                    {
                                        case 0:
                                            houseItem.Tag1 = item.communityTag[i].tagText;
                                            break;
                                        case 1:
                                            houseItem.Tag2 = item.communityTag[i].tagText;
                                            break;
                                        case 2:
                                            houseItem.Tag3 = item.communityTag[i].tagText;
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
                            // Each row is added by its own action posted to the main thread,
                            // rather than by changing the collection from this method directly.
                            Device.BeginInvokeOnMainThread(() =>
                            {
                                RentalHouseList.Add(houseItem);
                            });
                        }
                        RentalHouseRefresh = false;
                    }
                }
                else
                {
                    // An empty page sets the end-of-list text on the footer.
                    IsFooterShow = true;
                    FooterLabel = "没有更多了";
                }
            }
            catch (Exception ex)
            {
                // Any failure in the service call, alert, navigation or row building is swallowed.
                // Only the refresh spinner is stopped, and execution continues to the final block.
                RentalHouseRefresh = false;
            }

            Device.BeginInvokeOnMainThread(() =>
            {
                // The empty-list tip shows when RentalHouseList has no rows at the moment this
                // posted action runs.
                TipVisible = RentalHouseList.Count != 0?false:true;
            });
            // Both flags are cleared on every path that reaches here, including the end-of-list
            // case above.
            RentalHouseRefresh = false;
            IsFooterShow = false;
        }
        /// <summary>
        /// Sale counterpart of GetRentalHouse with the same parameter meanings, using _secondFilter
        /// and SecondHandHouseList. Unlike the rental loader, a null reply still reaches the final
        /// block, and rows are built only when the page's first item is 审核通过.
        /// </summary>
        public async Task GetSecondHouseSource(int pageIndex = 0, bool isRefresh = true, bool filterFromHousePage = false)
        {            
            try
            {
                var CheckNetState = await CheckNetWork(true);
                if (!CheckNetState)
                    return;               
                IsFooterShow = false;
               
                // Forced to 转让 on every call, so the request always asks for sale listings.
                _secondFilter.TradeType = (int)TradeType.转让;
                if (isRefresh && !filterFromHousePage)
                {
                    SecondRefresh = true;
                }
                else if (!isRefresh && !filterFromHousePage)
                {
                    IsFooterShow = true;
                    FooterLabel = "加载中...";
                }
                var result = await _houseServices.GetHouse(pageIndex,_secondFilter);
                if (isRefresh)
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        SecondHandHouseList.Clear();
                    });
                // A null reply does not return here, so the empty-list tip and the flags are still
                // updated at the end.
                if (result == null || result.items == null)
                {
                    SecondRefresh = false;
                    HideBusyIndicator();
                }
                else if (result.totalCount == 1 && result.items.Count == 1 && result.items[0].ReturnState == (int)RealtyReturnStatus.不通过有跟进)
                {
                    if (result.items[0] != null)
                    {
                        await CoreMethods.DisplayAlert("", "存在查看业主后未写跟进的操作，请先填写房源跟进", "确定");
                        SecondRefresh = false;
                        HideBusyIndicator();
                        await CoreMethods.PushPageModel<WriteFollowUpPageModel>(new FollowUpDto { tradeType = _secondFilter.TradeType,businessType=_secondFilter.RealtyType.Value,auditSourceID=result.items[0].realtyID,IsForce=true}, false, true);
                    }
                }
                else if (result.items.Count != 0)
                {
                    // This is stricter than the rental check: rows are built only when the first
                    // item is 审核通过. Any other state adds nothing, so a refresh leaves the list
                    // cleared.
                    if(result.items[0].ReturnState == (int)RealtyReturnStatus.审核通过)
                    {
                        foreach (var item in result.items)
                        {
                            var room = "";
                            if (!string.IsNullOrEmpty(item.roomNums))
                            {
                                if (item.roomNums == "0")
                                {
                                    room = "";
                                }
                                else
                                {
                                    room = $"{item.roomNums}室{item.livingRoomNums}厅{item.toiletNums}卫";
                                }
                            }
                            var houseItem = new SecondHandHouse()
                            {
                                RealtyID=item.realtyID,
                                IsHot = false,
                                ProjectName = $"{item.communityName}-[{item.areaName}]",
                                TotalPrice = (item.salePrice != null) ? $"{string.Format("{0:####.#}", item.salePrice)}万" : "暂无价格",
                                PublishDate = string.IsNullOrEmpty(item.commissionDate) ? "发布时间:----": $"发布时间:{UIFactory.SetDatetime(item.commissionDate)}"

                            };
                            if (string.IsNullOrEmpty(item.url))
                            {
                                houseItem.ProjectImage = ImageSource.FromFile("placeholderImg.jpg");
                            }
                            else
                            {
                                houseItem.ProjectImage = ImageSource.FromUri(new Uri(item.url));
                            }
                            // Sale price is in 万: 125.5 gives 125.5万 and 300 gives 300万. A null or
                            // 0 price gives 暂无价格, replacing the initializer's text.
                            if (item.salePrice != null)
                            {
                                houseItem.TotalPrice = (item.salePrice==0) ? "暂无价格" : $"{string.Format("{0:####.#}", item.salePrice)}万";
                            }
                            else
                            {
                                houseItem.TotalPrice = "暂无价格";
                            }
                            if (string.IsNullOrEmpty(item.buildingName))
                            {
                                houseItem.ProjectSecondName = $"{item.communityName}";
                            }
                            else
                            {
                                houseItem.ProjectSecondName = $"{item.communityName}-{item.buildingName}";
                            }
                            // Unit price per m² uses the same ####.# format, so 14023.72 gives
                            // 14023.7元/m². A null or 0 unit price leaves it empty.
                            if (item.saleUnitPrice != null)
                            {
                                houseItem.UintPrice = (item.saleUnitPrice==0) ? "" : $"{string.Format("{0:####.#}", item.saleUnitPrice)}元/m²";
                            }
                            else
                            {
                                houseItem.UintPrice = "";
                            }
                            // In each branch, a comma is appended to Detail only when UintPrice is
                            // non-empty. Residential example: 3室2厅1卫,89.6m²,5/18层, followed by a
                            // comma when a unit price exists.
                            if (_secondFilter.UseType == (int)UseType.住宅)
                            {
                                houseItem.ProjectType = "住宅";
                                houseItem.Detail = $"{room},{string.Format("{0:####.#}", item.constructionArea)}m²,{item.floorNum}/{item.floorsTotal}层";
                                if(!string.IsNullOrEmpty(houseItem.UintPrice))
                                {
                                    houseItem.Detail += ",";
                                }                            
                            }
                            else if (_secondFilter.UseType == (int)UseType.别墅)
                            {
                                houseItem.ProjectType = "别墅";
                                houseItem.Detail = $"{room},{string.Format("{0:####.#}", item.constructionArea)}m²";
                                if (!string.IsNullOrEmpty(houseItem.UintPrice))
                                {
                                    houseItem.Detail += ",";
                                }
                            }
                            else
                            {
                                houseItem.ProjectType = item.strRealtyType;
                                houseItem.Detail = $"{string.Format("{0:####.#}", item.constructionArea)}m²,{item.floorNum}/{item.floorsTotal}层";
                                if (!string.IsNullOrEmpty(houseItem.UintPrice))
                                {
                                    houseItem.Detail += ",";
                                }
                            }
                            // Sale rows always turn ProjectTypeVisible off. The rental loader
                            // never sets it.
                            houseItem.ProjectTypeVisible = false;
                            //标签
                            if (item.communityTag != null)
                            {
                                houseItem.TagList = item.communityTag;
                                for (int i = 0; i < item.communityTag.Count; i++)
                                {
                                    switch (i)
                                    {
                                        case 0:
                                            houseItem.Tag1 = item.communityTag[i].tagText;
                                            break;
                                        case 1:
                                            houseItem.Tag2 = item.communityTag[i].tagText;
                                            break;
                                        case 2:
                                            houseItem.Tag3 = item.communityTag[i].tagText;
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
                            Device.BeginInvokeOnMainThread(() =>
                            {
                                SecondHandHouseList.Add(houseItem);
                            });
                        }
                        // HideBusyIndicator is called on each branch and again at the end, so the
                        // indicator is off whichever path runs.
                        HideBusyIndicator();
                        SecondRefresh = false;
                    }
                }
                else
                {
                    IsFooterShow = true;
                    FooterLabel = "没有更多了";                                       
                }
            }
            catch (Exception ex)
            {
                // Errors are swallowed here. The indicator and spinner are turned off, and control
                // falls through to the final block.
                HideBusyIndicator();
                SecondRefresh = false;
            }
            Device.BeginInvokeOnMainThread(() => {
                // The empty-list tip shows when SecondHandHouseList has no rows at the moment this
                // posted action runs.
                TipVisible = SecondHandHouseList.Count != 0 ? false : true;
            });
            HideBusyIndicator();
            SecondRefresh = false;
        }
        #endregion
    }
}
