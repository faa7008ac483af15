/*
 * This page model drives a listing page that switches between second-hand sale listings and rental
 * listings. Init picks a branch from RentalHouseVisible and, if that list is empty, builds a
 * default residential filter (realty type 1201, status 0). It then fetches both filter catalogs
 * and loads the first results and the filter options. SecondHandChoose does the same when the user
 * switches to sale mode. GetFilter turns the active catalog in _currentFilterResult into type
 * tabs, and SetDataByHouse fills the district and price options for one type. HouseTypeFilter
 * rebuilds _secondFilter or _rentalFilter on a type pick and reloads. _IsSecond and
 * ChooseHouseTypeNum record the active mode for the search and detail methods.
 */
using FreshMvvm;
using Xamarin.Forms;
using FenviVex.Pages.HouseSource;
using System;
using FenviVex.Models.HouseSourceModel;
using FenviVex.Services;
using FenviVex.Pages.HouseSource.SearchHouseSource;
using FenviVex.PageModels.HouseSource.SearchHouseSource;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Plugin.Settings;
using Plugin.Connectivity;
using Acr.UserDialogs;

using FenviVex.Common;
using System.Diagnostics.Contracts;
using FenviVex.Models;

namespace FenviVex.PageModels.HouseSource
{
    /// <summary>
    /// 此类是房源页面的控制器，控制二手房页面和出租房页面
    /// </summary>
    public partial class HouseSourcePageModel:BasePageModel
    {
        #region 二手房页面相关部分
        /// <summary>
        /// Switches the page to sale mode. It resets the sort and filter panels, points
        /// _currentFilterResult at the cached sale catalog and rebuilds the type tabs. If no sale
        /// listings exist yet, it loads them with a default residential filter.
        /// </summary>
        private async void SecondHandChoose()
        {
            TopVisible = CurrentBuyTopVisible;
            // Both total-price sort entries get the SalePrice key in sale mode. FirstOrDefault
            // yields null when a title is absent, so SortList must contain both titles.
            SortList.Where(x => x.Title == "总价由高到低").FirstOrDefault().Key = "SalePrice";
            SortList.Where(x => x.Title == "总价由低到高").FirstOrDefault().Key = "SalePrice";
            // Clears any sort picked in the other mode, so HouseTypeFilter later finds no selected
            // entry and keeps SortFlag true with no ColumnName.
            foreach (var item in SortList.Where(x => x.IsSelected))
            {
                item.IsSelected = false;
            }
            SortListVisible = false;
            SecondMoreFilterVisible = true;
            RentalMoreFilterVisible = false;
            BusinessFilterVisible = false;
            PriceFilterVisible = false;
            MoreFilterVisible = false;
            FilterIsVisible = false;
            TransparentBgVisible = false;
            TipVisible = false;
            // Typed price bounds are cleared because sale prices are shown in 万 (set below) while
            // rental labels use 元.
            LowPrice = "";
            HighPrice = "";

            UmengAnalytics.TrackEvent("房源列表-二手房");
            ChooseHouseTypeNum = 1; 
            // _result holds the sale catalog fetched in Init. If Init never got that far (for
            // example with no network), it is null and is requested below before GetFilter reads
            // it.
            _currentFilterResult = _result;
            // The shared search input is switched to sale mode here, matching ChooseHouseTypeNum
            // 1, so a later search opens in the right mode.
            SendDataToSeachModel.typeNum = 1;
            SendDataToSeachModel.typeStr = "二手房";
            Unit = "万";
            ChangeListStatu();
            RentalHouseLabelColor = Color.White;
            _IsSecond = true;
            SecondLabelColor = Color.FromHex("#ffa509");
            SecondHandVisible = true;
            RentalHouseVisible = false;
            // The busy indicator is shown and later hidden through the main-thread dispatcher,
            // bracketing the catalog request and the list reload.
            Device.BeginInvokeOnMainThread(() => {
                ShowBusyIndicator("加载中");
            });
            if (_currentFilterResult == null)
                _currentFilterResult = await _houseServices.GetSecondFilter();
            await GetFilter();
            // When sale listings already exist, the first tab's title is restored from
            // _secondFilter. Realty type 1201 shows 住宅 for UseType 0 and 别墅 for any other use
            // type, while 1202 and 1203 show their commented labels. Other codes leave the title
            // as GetFilter set it, and SetDefault receives the same label.
            if (SecondHandHouseList.Count != 0)
            {
                if (_secondFilter.RealtyType != null)
                {
                    switch ((int)_secondFilter.RealtyType)
                    {
                        case 1201: //住宅
                            if (_secondFilter.UseType == 0)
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
                        case 1202: //商铺
                            FilterList.Where(x => x.Index == 0).FirstOrDefault().Title = "商铺";
                            SetDefault("商铺");
                            break;
                        case 1203: //写字楼
                            FilterList.Where(x => x.Index == 0).FirstOrDefault().Title = "写字楼";
                            SetDefault("写字楼");
                            break;
                    }
                }
            }
            // In sale mode the tab at index 2 is titled for total price.
            FilterList.Where(x => x.Index == 2).FirstOrDefault().Title = "总价";
            //如果是界面第一加载的时候列表请求接口，如果不成功就加载默认的列表
            if (SecondHandHouseList.Count == 0)
            {
                // Same defaults as Init: TradeType 1, residential 1201 with UseType 0, status list
                // {0}, no communities or districts, and not hot-only.
                _secondFilter = new HouseListFilter
                {
                    TradeType = 1,
                    UseType = 0,
                    SortFlag = true,
                    RealtyType = 1201,
                    RealtyStatus = new List<int> { 0 },
                    CommunityIndexIDs = new List<int?>(),
                    HotRealty = false,
                    DistrictIDs = new List<int?>()
                };
                FilterList.Where(x => x.Index == 0).FirstOrDefault().Title = "住宅";
                await GetSecondHouseSource(0, true, true);
            }
            Device.BeginInvokeOnMainThread(() => {
                HideBusyIndicator();
            });
        }

        
        #endregion

       


        /// <summary>
        /// Runs when the page model is initialised. RentalHouseVisible chooses the rental or the
        /// sale branch. Each branch loads only when its list is empty, so existing listings and
        /// filters are kept when the page is initialised again.
        /// </summary>
        public override async void Init(object initData)
        {
            base.Init(initData);
            #region 出租房调用
            if (RentalHouseVisible == true)
            {
                
                UmengAnalytics.TrackEvent("房源列表-出租房");
                _IsSecond = false;
                // Default filter for rentals; TradeType 0 here versus 1 in the sale branch is the
                // only difference in defaults.
                if (RentalHouseList.Count <= 0)
                {
                    FilterList.Where(x => x.Index == 0).FirstOrDefault().Title = "住宅";
                    _rentalFilter = new HouseListFilter
                    {
                        TradeType = 0,
                        SortFlag = true,
                        UseType = 0,
                        RealtyType = 1201,
                        RealtyStatus = new List<int> { 0 },
                        CommunityIndexIDs = new List<int?>(),
                        HotRealty = false,
                        DistrictIDs = new List<int?>()
                    };
                    // If CheckNetWork returns false, nothing is fetched or shown. The catalogs
                    // stay null and the list stays empty until a later mode switch or reload.
                    bool res = await CheckNetWork();
                    if (res == true)
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            ShowBusyIndicator("加载中");
                        });
                        // Both catalogs are fetched up front so SecondHandChoose can reuse _result
                        // without another request. _currentFilterResult then points at the one for
                        // the visible mode.
                        _result = await _houseServices.GetSecondFilter();
                        _Rentalresult = await _houseServices.GetRentalFilter();
                        if (RentalHouseVisible)
                        {
                            _currentFilterResult = _Rentalresult;
                        }
                        else
                        {
                            _currentFilterResult = _result;
                        }
                        // The listing loads before GetFilter. GetFilter ends by calling
                        // SetDataByHouse for the first catalog type, which resets the district and
                        // price options.
                        await GetRentalHouse(0, true, true);
                        await GetFilter();
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            HideBusyIndicator();
                        });

                    }
                }
            }
            #endregion
            #region  调用二手房
            else
            {
                // Mirrors the rental branch with the sale filter and GetSecondHouseSource.
                UmengAnalytics.TrackEvent("房源列表-二手房默认");
                _IsSecond = true;
                if (SecondHandHouseList.Count <= 0)
                {
                    FilterList.Where(x => x.Index == 0).FirstOrDefault().Title = "住宅";
                    _secondFilter = new HouseListFilter
                    {
                        TradeType = 1,
                        UseType = 0,
                        SortFlag = true,
                        RealtyType = 1201,
                        RealtyStatus = new List<int> { 0 },
                        CommunityIndexIDs = new List<int?>(),
                        HotRealty = false,
                        DistrictIDs = new List<int?>()
                    };

                    bool res = await CheckNetWork();
                    if (res == true)
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            ShowBusyIndicator("加载中");
                        });
                        _result = await _houseServices.GetSecondFilter();
                        _Rentalresult = await _houseServices.GetRentalFilter();
                        if (RentalHouseVisible)
                        {
                            _currentFilterResult = _Rentalresult;
                        }
                        else
                        {
                            _currentFilterResult = _result;
                        }
                        await GetSecondHouseSource(0, true, true);
                        await GetFilter();
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            HideBusyIndicator();
                        });
                    }
                }
            }
            #endregion
        }


        /// <summary>
        /// Sends the active mode's realty type and use type into SendDataToSeachModel and pushes
        /// the search page. Nothing happens if that model or the mode's filter is null, or if
        /// ChooseHouseTypeNum is neither 0 nor 1.
        /// </summary>
        private void GoSearchCommandFunc()
        {
            UmengAnalytics.TrackEvent("房源搜索");
            if (ChooseHouseTypeNum == 1)
            {
                if (SendDataToSeachModel != null && _secondFilter != null)
                {
                    SendDataToSeachModel.typeNum = 1;
                    SendDataToSeachModel.typeStr = "二手房";
                    //字段情况处理 1201 住宅
                    _secondFilter.RealtyType = _secondFilter.RealtyType == null ? 1201 : _secondFilter.RealtyType;
                    SendDataToSeachModel.RelatyType = (int)_secondFilter.RealtyType;
                    SendDataToSeachModel.UserType = _secondFilter.UseType;
                    SendDataToSeachModel.isMyHource = 1; //进入二手房搜索的界面
                    CoreMethods.PushPageModel<SearchHouseSourcePageModel>(SendDataToSeachModel);  
                }
            }
            else if (ChooseHouseTypeNum == 0)
            {
                if (SendDataToSeachModel != null && _rentalFilter != null)
                {
                    SendDataToSeachModel.typeNum = 0;
                    // Same null-to-1201 default as the sale branch, applied to the rental filter.
                    _rentalFilter.RealtyType = _rentalFilter.RealtyType == null ? 1201 : _rentalFilter.RealtyType;
                    SendDataToSeachModel.RelatyType = (int)_rentalFilter.RealtyType;
                    SendDataToSeachModel.UserType = _rentalFilter.UseType;
                    SendDataToSeachModel.typeStr = "出租房";
                    SendDataToSeachModel.isMyHource = 1; //进入出租房搜索的界面
                    CoreMethods.PushPageModel<SearchHouseSourcePageModel>(SendDataToSeachModel);
                }
            }
        }

        /// <summary>
        /// 进入二手房详情
        /// </summary>
        public void GoSecondDetail(object obj)
        {
            // obj must be a SecondHandHouse; the as cast gives null otherwise. The item is tagged
            // with the current filter's realty type, and HasDetail false with SimpleDetail holding
            // the list item forms the detail page input.
            SecondHandHouse item = obj as SecondHandHouse;
            item.RealtyType = _secondFilter.RealtyType;
            //二手房调用的小房源数据
            HouseDetailInput input = new HouseDetailInput();
            input.HasDetail = false;
            input.SimpleDetail = item;
            CoreMethods.PushPageModel<SecondHandDetailPageModel>(input);
        }


        /// <summary>
        /// 进入出租房详情
        /// </summary>
        public void GoRentalDetail(object obj)
        {
            // Rental items use the same SecondHandHouse type but take their realty type from
            // _rentalFilter and open the lease detail page.
            SecondHandHouse item = obj as SecondHandHouse;
            item.RealtyType = _rentalFilter.RealtyType;
            HouseDetailInput input = new HouseDetailInput();
            input.HasDetail = false;
            input.SimpleDetail = item;
            CoreMethods.PushPageModel<LeaseHouseDetailPageModel>(input);
        }

        /// <summary>
        /// Rebuilds the type tabs from _currentFilterResult, one per catalog entry in order,
        /// colouring the first #ffa509 and the rest #333333. It then loads district and price
        /// options for the first entry. A failed or empty result shows ErrorMessage in an alert,
        /// and a null result just leaves the tabs empty.
        /// </summary>
        private async Task GetFilter()
        {
            HouseFilterList.Clear();
            if (_currentFilterResult != null)
            {
                if (_currentFilterResult.IsOK && _currentFilterResult.filter!=null && _currentFilterResult.filter.Count>0)
                {
                    for (int i = 0; i < _currentFilterResult.filter.Count; i++)
                    {
                        var fItem = _currentFilterResult.filter[i];
                        if (i==0)
                        {
                            HouseFilterList.Add(new PivotItemModel
                            {
                                UseType = fItem.useType,
                                Title = fItem.name,
                                Id = fItem.id,
                                SelectedColor = Color.FromHex("#ffa509")
                            });
                        }
                        else
                        {
                            HouseFilterList.Add(new PivotItemModel
                            {
                                UseType = fItem.useType,
                                Title = fItem.name,
                                Id = fItem.id,
                                SelectedColor = Color.FromHex("#333333")
                            });
                        }
                    }
                    //默认选项设置
                    SetDataByHouse(new PivotItemModel
                    {
                        UseType = HouseFilterList[0].UseType,
                        Title = HouseFilterList[0].Title,
                        Id = HouseFilterList[0].Id
                    });
                }
                else
                {
                    // The alert has an empty title and shows the service's error text.
                    await CoreMethods.DisplayAlert("", _currentFilterResult.ErrorMessage, "确定");
                }
            }
        }

        #region 选项切换区域
        /// <summary>
        /// 房型过滤
        /// </summary>
        /// <param name="housetype"></param>
        public async void HouseTypeFilter(PivotItemModel housetype)
        {
            // Handles a pick in the type panel: closes the panel, retitles the first tab,
            // highlights the pick, rebuilds the mode's filter and reloads. Any exception ends the
            // method silently, leaving whatever state was reached.
            try
            {
                HouseFilterVisible = false;
                FilterIsVisible = false;
                TransparentBgVisible = false;
                FilterList.FirstOrDefault().Title = housetype.Title;
                // Matching is by Title, so every entry with the picked name is highlighted and all
                // others reset.
                foreach (PivotItemModel item in HouseFilterList)
                {
                    if (item.Title == housetype.Title)
                    {
                        item.SelectedColor = Color.FromHex("#ffa509");
                        item.SelectedBackColor = Color.FromHex("#eeeeee");
                    }
                    else
                    {
                        item.SelectedColor = Color.FromHex("#333333");
                        item.SelectedBackColor = Color.White;
                    }
                }
                // _IsSecond chooses which filter is replaced. The new filter drops earlier
                // district, community and price choices, keeping only the sort.
                if (_IsSecond)
                {
                    //二手房请求接口
                    _secondFilter = new HouseListFilter
                    {
                        CommunityIndexIDs = new List<int?>(),
                        DistrictIDs = new List<int?>(),
                        SortFlag = true
                    };
                    // Only the first selected sort entry is carried over. With none selected,
                    // SortFlag stays true and ColumnName is unset.
                    var for_item = SortList.Where(x => x.IsSelected).FirstOrDefault();
                    if (for_item != null)
                    {
                        _secondFilter.ColumnName = for_item.Key;
                        _secondFilter.SortFlag = for_item.SortFlag;
                    }
                    _secondFilter.RealtyStatus = new List<int> { 0 };
                    _secondFilter.UseType = null;
                    // Use type is sent only for residential (1201), whose catalog entries are
                    // split by use type. Other types keep UseType null.
                    if (housetype.Id == 1201)
                    {
                        _secondFilter.UseType = housetype.UseType;
                    }
                    _secondFilter.RealtyType = housetype.Id;
                    _secondFilter.HotRealty = false;
                    await GetSecondHouseSource(0, true);
                }
                else
                {
                    //加载出租房信息
                    _rentalFilter = new HouseListFilter
                    {
                        SortFlag = true,
                        CommunityIndexIDs = new List<int?>(),
                        UseType = null,
                        RealtyStatus = new List<int> { 0 },
                        HotRealty = false,
                        DistrictIDs = new List<int?>()
                    };
                    // Same sort carry-over as the sale branch. The rental filter already has null
                    // UseType and status {0} from its initialiser.
                    var for_item = SortList.Where(x => x.IsSelected).FirstOrDefault();
                    if (for_item != null)
                    {
                        _rentalFilter.ColumnName = for_item.Key;
                        _rentalFilter.SortFlag = for_item.SortFlag;
                    }
                    if (housetype.Id == 1201)
                    {
                        _rentalFilter.UseType = housetype.UseType;
                    }
                    _rentalFilter.RealtyType = housetype.Id;
                    await GetRentalHouse(0, true);
                }
                // Runs after the reload so the district and price options follow the newly picked
                // type.
                SetDataByHouse(housetype);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Fills the district and price options for one type. The district list always starts with
        /// 不限 (Id -1). If the catalog or its entries are null, the method returns after that,
        /// leaving the price list unchanged. Otherwise it ends by rebuilding the extra filters.
        /// </summary>
        private void SetDataByHouse(PivotItemModel housetype)
        {
            BusinessFilterList.Clear();
            AreaFilterList.Clear();
            BusinessFilterList.Add(new PivotItemModel
            {
                Title = "不限",
                Id = -1
            });
            if(_currentFilterResult==null)
            {
                return;
            }
            if(_currentFilterResult.filter==null)
            {
                return;
            }
            // The catalog must contain an entry whose name equals housetype.Title. Its districts
            // are also kept in _circle for later use.
            var circle = _currentFilterResult.filter.Where(x => x.name == (housetype.Title).ToString()).FirstOrDefault().circle;
            _circle = circle;
            foreach (CircleItem item in circle)
            {
                BusinessFilterList.Add(new PivotItemModel
                {
                    Title = item.districtName,
                    Id = item.districtID
                });
            }
            PriceFilterList.Clear();
            // 不限 (Id -1) heads the price list and is pre-highlighted.
            PriceFilterList.Add(new PivotItemModel
            {
                Title = "不限",
                Id = -1,
                SelectedColor = Color.FromHex("#ffa509"),
                SelectedBackColor = Color.FromHex("#eeeeee")
            });
            List<PriceItem> price = new List<PriceItem>();
            // Residential entries are told apart by useType, and other types by id alone. Example:
            // Id 1201 with UseType 0 picks the entry with id 1201 and useType 0; any other
            // UseType, such as 2, falls to the useType 1 entry.
            if (housetype.Id == 1201)
            {
                if (housetype.UseType == 0)
                {
                    price = _currentFilterResult.filter.Where(x => x.id == housetype.Id && x.useType == 0).FirstOrDefault().price;
                }
                else
                {
                    price = _currentFilterResult.filter.Where(x => x.id == housetype.Id && x.useType == 1).FirstOrDefault().price;
                }
            }
            else
            {
                price = _currentFilterResult.filter.Where(x => x.id == housetype.Id).FirstOrDefault().price;
            }

            foreach (PriceItem item in price)
            {
                // Sale labels use 万 and rental labels use 元. low 0 gives "{high}以下", high
                // 999999999 gives "{low}以上", anything else gives a range. Example: low 0 and high
                // 100 give "100万以下", and low 100 and high 200 give "100-200万". low is checked
                // first, so low 0 with high 999999999 becomes "999999999万以下".
                if (_IsSecond)
                {
                    int low = item.low;
                    int high = item.high;
                    if (low == 0)
                    {
                        PriceFilterList.Add(new PivotItemModel
                        {
                            Title = $"{high}万以下",
                            Id = item.id,
                            LowPrice = low,
                            HighPrice = high
                        });
                    }
                    else if (high == 999999999)
                    {
                        PriceFilterList.Add(new PivotItemModel
                        {
                            Title = $"{low}万以上",
                            Id = item.id,
                            LowPrice = low,
                            HighPrice = high
                        });
                    }
                    else
                    {
                        PriceFilterList.Add(new PivotItemModel
                        {
                            Title = $"{low}-{high}万",
                            Id = item.id,
                            LowPrice = low,
                            HighPrice = high
                        });
                    }
                }
                else
                {
                    // Same three label cases as the sale branch, read straight from the price item
                    // and suffixed with 元.
                    if (item.low == 0)
                    {
                        PriceFilterList.Add(new PivotItemModel
                        {
                            Title = $"{item.high}元以下",
                            Id = item.id,
                            LowPrice =item.low,
                            HighPrice =item.high
                        });
                    }
                    else if (item.high == 999999999)
                    {
                        PriceFilterList.Add(new PivotItemModel
                        {
                            Title = $"{item.low}元以上",
                            Id = item.id,
                            LowPrice = item.low,
                            HighPrice = item.high
                        });
                    }
                    else
                    {
                        PriceFilterList.Add(new PivotItemModel
                        {
                            Title = $"{item.low}-{item.high}元",
                            Id = item.id,
                            LowPrice = item.low,
                            HighPrice = item.high
                        });
                    }
                }
            }
            // The extra filter panel is cleared, then refilled for the new type, so options from
            // the previous type do not remain.
            ClearMoreFilter();
            SetMoreFilterData(housetype);
        }
        #endregion
    }
}
