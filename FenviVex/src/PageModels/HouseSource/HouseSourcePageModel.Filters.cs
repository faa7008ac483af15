/*
 * Handles the filter menus of the house listing page model: clearing the "more" filter selections,
 * applying a preset price, a two-step district then community picker, and a typed price range.
 * Each handler recolors the tapped PivotItemModel against its list and writes into _secondFilter
 * or _rentalFilter, depending on _IsSecond. Most handlers then hide the dropdown overlays and
 * await GetSecondHouseSource or GetRentalHouse to reload. BusinessCircleFilter only records the
 * district and rebuilds AreaFilterList from _circle. The reload for that choice happens when
 * AreaCircleFilter is later tapped. An item Id of -1 means no restriction for that criterion.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenviVex.Common;
using FenviVex.Models;
using Xamarin.Forms;
using FreshMvvm;
using FenviVex.Models.HouseSourceModel;
using System.Text.RegularExpressions;

namespace FenviVex.PageModels.HouseSource
{
    /// <summary>
    /// 房源PageModel
    /// </summary>
    public partial class HouseSourcePageModel : BasePageModel
    {

        /// <summary>
        /// 点击更多筛选的时候清空之前的输入
        /// </summary>
        private void ClearMoreFilter()
        {
            // Empties every multi-select list of the four second-hand groups: ZZFilter, BSFilter,
            // SPFilter and WritingFilter.
            SecondMore.ZZFilter.TagList.Clear();
            SecondMore.ZZFilter.AreaList.Clear();
            SecondMore.ZZFilter.BuildTypeList.Clear();
            SecondMore.ZZFilter.HXList.Clear();
            SecondMore.ZZFilter.CQList.Clear();
            SecondMore.ZZFilter.TowardList.Clear();
            SecondMore.ZZFilter.DecorationsList.Clear();

            SecondMore.BSFilter.TagList.Clear();
            SecondMore.BSFilter.AreaList.Clear();
            SecondMore.BSFilter.BuildTypeList.Clear();
            SecondMore.BSFilter.HXList.Clear();
            SecondMore.BSFilter.CQList.Clear();
            SecondMore.BSFilter.TowardList.Clear();
            SecondMore.BSFilter.DecorationsList.Clear();

            SecondMore.SPFilter.ShopLocationList.Clear();
            SecondMore.SPFilter.TradeList.Clear();
            SecondMore.SPFilter.SituationList.Clear();
            SecondMore.SPFilter.AreaList.Clear();
            SecondMore.SPFilter.TowardList.Clear();

            SecondMore.WritingFilter.AirList.Clear();
            SecondMore.WritingFilter.AreaList.Clear();
            SecondMore.WritingFilter.SituationList.Clear();
            SecondMore.WritingFilter.OfficeTypeList.Clear();
            SecondMore.WritingFilter.TowardList.Clear();


            // The rental groups clear a smaller set than the second-hand ones. Rental ZZFilter has
            // no BuildTypeList or CQList clear, and rental BSFilter has no CQList clear.
            RentalMore.ZZFilter.TagList.Clear();
            RentalMore.ZZFilter.AreaList.Clear();
            RentalMore.ZZFilter.HXList.Clear();
            RentalMore.ZZFilter.TowardList.Clear();
            RentalMore.ZZFilter.DecorationsList.Clear();

            RentalMore.BSFilter.TagList.Clear();
            RentalMore.BSFilter.AreaList.Clear();
            RentalMore.BSFilter.BuildTypeList.Clear();
            RentalMore.BSFilter.HXList.Clear();
            RentalMore.BSFilter.TowardList.Clear();
            RentalMore.BSFilter.DecorationsList.Clear();

            RentalMore.SPFilter.ShopLocationList.Clear();
            RentalMore.SPFilter.TradeList.Clear();
            RentalMore.SPFilter.SituationList.Clear();
            RentalMore.SPFilter.AreaList.Clear();
            RentalMore.SPFilter.TowardList.Clear();

            RentalMore.WritingFilter.AirList.Clear();
            RentalMore.WritingFilter.AreaList.Clear();
            RentalMore.WritingFilter.SituationList.Clear();
            RentalMore.WritingFilter.OfficeTypeList.Clear();
            RentalMore.WritingFilter.TowardList.Clear();
        }

        /// <summary>
        /// 价格筛选菜单
        /// </summary>
        /// <param name="priceItem"></param>
        public async void PriceFilter(PivotItemModel priceItem)
        {
            // The overlays are hidden before the await, so the dropdown closes at once while the
            // listing reloads.
            PriceFilterVisible = false;
            FilterIsVisible = false;
            TransparentBgVisible = false;

            // Only items whose Id equals the tapped item's Id get the orange text on grey
            // background. Every other item is reset to dark text on white, so a previous selection
            // never stays lit.
            foreach (var item in PriceFilterList)
            {
                if (item.Id == priceItem.Id)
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

            // _IsSecond picks which filter object is written and which fetch runs. The other
            // filter keeps whatever values it already had.
            if (_IsSecond)
            {
                // The preset's bounds are copied first, then overwritten with null for the Id -1
                // entry. For example, a preset with Id 3 sends its LowPrice and HighPrice, while
                // Id -1 sends no price bound at all.
                _secondFilter.StartSaleSumPrice = priceItem.LowPrice;
                _secondFilter.EndSaleSumPrice = priceItem.HighPrice;
                if (priceItem.Id == -1)
                {
                    _secondFilter.StartSaleSumPrice = null;
                    _secondFilter.EndSaleSumPrice = null;
                }
                await GetSecondHouseSource();
            }
            else
            {
                _rentalFilter.StartRentSumPrice = priceItem.LowPrice;
                _rentalFilter.EndRentSumPrice = priceItem.HighPrice;
                if (priceItem.Id == -1)
                {
                    _rentalFilter.StartRentSumPrice = null;
                    _rentalFilter.EndRentSumPrice = null;
                }

                await GetRentalHouse();
            }

        }

        /// <summary>
        /// 商圈筛选菜单的点击item的选中处理
        /// </summary>
        /// <param name="businessCircle"></param>
        public async void BusinessCircleFilter(PivotItemModel businessCircle)
        {
            // The tapped object is colored directly as well as in the loop. This way it shows as
            // selected even when that instance is not one held in BusinessFilterList.
            businessCircle.SelectedColor = Color.FromHex("#ffa509");
            businessCircle.SelectedBackColor = Color.FromHex("#eeeeee");
            foreach (var item in BusinessFilterList)
            {
                if (item.Id == businessCircle.Id)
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

            // The community list is rebuilt on every district tap and always starts with the Id -1
            // entry. A district with no communities therefore still offers that entry.
            AreaFilterList.Clear();
            AreaFilterList.Add(new PivotItemModel { Title = "不限", Id = -1 });

            List<CommuIndexNodeItem> list = new List<CommuIndexNodeItem>();
            if (businessCircle.Id != -1)
            {
                if (_IsSecond)
                {
                    // RealtyType 1201 reads the commuIndexNode list of the first _circle entry
                    // whose districtID matches. Any other type reads shopCommuIndexNode instead.
                    if (_secondFilter.RealtyType == 1201)
                    {
                        list = _circle.Where(x => x.districtID == businessCircle.Id).FirstOrDefault().commuIndexNode;
                    }
                    else
                    {
                        list = _circle.Where(x => x.districtID == businessCircle.Id).FirstOrDefault().shopCommuIndexNode;
                    }

                    // A null node list leaves AreaFilterList holding only the Id -1 entry.
                    if (list != null)
                    {
                        foreach (var item in list)
                        {
                            AreaFilterList.Add(new PivotItemModel { Title = item.areaName, Id = item.areaID });
                        }
                    }
                }
                else
                {
                    if (_rentalFilter.RealtyType == 1201)
                    {
                        list = _circle.Where(x => x.districtID == businessCircle.Id).FirstOrDefault().commuIndexNode;
                    }
                    else
                    {
                        list = _circle.Where(x => x.districtID == businessCircle.Id).FirstOrDefault().shopCommuIndexNode;
                    }

                    if (list != null)
                    {
                        foreach (var item in list)
                        {
                            AreaFilterList.Add(new PivotItemModel { Title = item.areaName, Id = item.areaID });
                        }
                    }
                }
            }


            // DistrictIDs is cleared before adding, so it holds at most one district, and none for
            // Id -1. No fetch happens here; the new district takes effect on the next reload,
            // normally triggered from AreaCircleFilter.
            if (_IsSecond)
            {
                _secondFilter.DistrictIDs.Clear();
                if (businessCircle.Id != -1)
                {
                    _secondFilter.DistrictIDs.Add(businessCircle.Id);
                }
            }
            else
            {
                _rentalFilter.DistrictIDs.Clear();
                if (businessCircle.Id != -1)
                {
                    _rentalFilter.DistrictIDs.Add(businessCircle.Id);
                }
            }
        }

        /// <summary>
        /// 区域筛选菜单的点击item的选中处理
        /// </summary>
        /// <param name="areaCircle"></param>
        public async void AreaCircleFilter(PivotItemModel areaCircle)
        {
            // Picking a community completes the two-step choice, so this handler closes the
            // business-circle dropdown that BusinessCircleFilter left open.
            BusinessFilterVisible = false;
            FilterIsVisible = false;
            TransparentBgVisible = false;

            areaCircle.SelectedColor = Color.FromHex("#ffa509");
            areaCircle.SelectedBackColor = Color.FromHex("#eeeeee");
            foreach (var item in AreaFilterList)
            {
                if (item.Id == areaCircle.Id)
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

            // CommunityIndexIDs follows the same rule: at most one id, and empty for Id -1. The
            // reload then uses it together with the DistrictIDs stored by the earlier district
            // tap.
            if (_IsSecond)
            {
                _secondFilter.CommunityIndexIDs.Clear();
                if (areaCircle.Id != -1)
                {
                    _secondFilter.CommunityIndexIDs.Add(areaCircle.Id);
                }
                await GetSecondHouseSource();
            }
            else
            {
                _rentalFilter.CommunityIndexIDs.Clear();
                if (areaCircle.Id != -1)
                {
                    _rentalFilter.CommunityIndexIDs.Add(areaCircle.Id);
                }
                await GetRentalHouse();
            }
        }

        /// <summary>
        /// 价格点击确认菜单的时候
        /// </summary>
        public async void CustomePriceFilter()
        {
            // A typed range replaces any preset, so all preset highlights are cleared up front,
            // even when validation below then fails.
            foreach (var item in PriceFilterList)
            {
                item.SelectedColor = Color.FromHex("#333333");
                item.SelectedBackColor = Color.White;
            }

            // The branch is chosen by which of LowPrice and HighPrice are filled: neither, only
            // the maximum, only the minimum, or both. Empty means null or "".
            if (string.IsNullOrEmpty(LowPrice) && string.IsNullOrEmpty(HighPrice))
            {
                await CoreMethods.DisplayAlert("", "请填写价格", "确认");
                return;
            }
            else if (string.IsNullOrEmpty(LowPrice) && !string.IsNullOrEmpty(HighPrice))
            {
                // The pattern accepts only ASCII digits, which rules out signs, decimals and
                // spaces. TryParse additionally rejects digit strings beyond int range:
                // "99999999999" matches the pattern but fails to parse, so the alert is shown.
                Regex regex = new Regex("^[0-9]*$");
                var match = regex.Match(HighPrice);
                if (match.Success && int.TryParse(HighPrice, out _))
                {
                    PriceFilterVisible = false;
                    FilterIsVisible = false;
                    TransparentBgVisible = false;
                    if (_IsSecond)
                    {
                        // With only a maximum given, the lower bound is 0. For example, HighPrice
                        // "500" searches 0 to 500.
                        _secondFilter.StartSaleSumPrice = 0;
                        _secondFilter.EndSaleSumPrice = int.Parse(HighPrice);
                        await GetSecondHouseSource();
                    }
                    else
                    {
                        _rentalFilter.StartRentSumPrice = 0;
                        _rentalFilter.EndRentSumPrice = int.Parse(HighPrice);
                        await GetRentalHouse();
                    }
                }
                else
                {
                    await CoreMethods.DisplayAlert("", "请输入正确的数字", "确认");
                    return;
                }
            }
            else if (!string.IsNullOrEmpty(LowPrice) && string.IsNullOrEmpty(HighPrice))
            {

                Regex regex = new Regex("^[0-9]*$");
                var match = regex.Match(LowPrice);
                if (match.Success && int.TryParse(LowPrice, out _))
                {
                    PriceFilterVisible = false;
                    FilterIsVisible = false;
                    TransparentBgVisible = false;
                    if (_IsSecond)
                    {
                        // With only a minimum given, the upper bound is fixed at 999999999. For
                        // example, LowPrice "200" searches 200 to 999999999.
                        _secondFilter.StartSaleSumPrice = int.Parse(LowPrice);
                        _secondFilter.EndSaleSumPrice = 999999999;
                        await GetSecondHouseSource();
                    }
                    else
                    {
                        _rentalFilter.StartRentSumPrice = int.Parse(LowPrice);
                        _rentalFilter.EndRentSumPrice = 999999999;
                        await GetRentalHouse();
                    }
                }
                else
                {
                    await CoreMethods.DisplayAlert("", "请输入正确的数字", "确认");
                    return;
                }
            }
            else
            {

                Regex regex = new Regex("^[0-9]*$");
                var match = regex.Match(LowPrice);
                var match1 = regex.Match(HighPrice);
                // Both strings must pass the digit pattern and parse as int before either is used.
                if (match.Success && match1.Success && int.TryParse(LowPrice, out _) && int.TryParse(HighPrice, out _))
                {
                    // The overlays are hidden before the order check, so when the minimum exceeds
                    // the maximum the dropdown is already closed as the alert appears.
                    PriceFilterVisible = false;
                    FilterIsVisible = false;
                    TransparentBgVisible = false;
                    // An inverted range is rejected and both boxes are emptied without a fetch.
                    // For example, 800 and 300 shows the alert and clears both inputs. Equal
                    // values such as 300 and 300 pass.
                    if (int.Parse(LowPrice) > int.Parse(HighPrice))
                    {
                        await CoreMethods.DisplayAlert("", "自定义价格最小值不能大于最大值", "确认");
                        LowPrice = "";
                        HighPrice = "";
                        return;
                    }
                    if (_IsSecond)
                    {
                        _secondFilter.StartSaleSumPrice = int.Parse(LowPrice);
                        _secondFilter.EndSaleSumPrice = int.Parse(HighPrice);
                        await GetSecondHouseSource();
                    }
                    else
                    {
                        _rentalFilter.StartRentSumPrice = int.Parse(LowPrice);
                        _rentalFilter.EndRentSumPrice = int.Parse(HighPrice);
                        await GetRentalHouse();
                    }
                }
                else
                {
                    await CoreMethods.DisplayAlert("", "请输入正确的数字", "确认");
                    return;
                }
            }
            // The keyboard is dismissed only on the paths that applied a range and reloaded. Every
            // alert branch returns before reaching this call.
            KeyBoardHidden();
        }
    }
}
