/*
 * Copies the choices made in the "more" filter panels into the active filter object, then reloads
 * the listing. When _IsSecond is true, the SecondMore panels feed _secondFilter and
 * GetSecondHouseSource is awaited; otherwise RentalMore feeds _rentalFilter and GetRentalHouse is
 * awaited. On each side, RealtyType picks one of three blocks (1201, 1202, 1203). Inside the 1201
 * block, UseType 0 reads ZZFilter and any other value reads BSFilter. Each block reads the
 * IsSelected items of its option lists and rebuilds only its own filter fields, leaving fields
 * owned by the other blocks as they were. The popup visibility flags are cleared before the reload
 * is awaited.
 */
using FFImageLoading.Forms;
using FenviVex.Common;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net.Http;
using Xamarin.Forms;
using System.Linq;
using FenviVex.Models;
using Newtonsoft.Json;
using FreshMvvm;
using Xamarin.Forms.Xaml;
using FFImageLoading;

namespace FenviVex.PageModels.HouseSource
{
    public partial class HouseSourcePageModel : BasePageModel
    {
        /// <summary>
        /// 更多筛选点击事件
        /// </summary>
        private async void MoreTagFilter()
        {
            // Picks the side to update. True writes _secondFilter from SecondMore and reloads
            // through GetSecondHouseSource; false does the same with _rentalFilter, RentalMore and
            // GetRentalHouse. The two halves have the same shape, so a change made to one half
            // normally needs the same change in the other.
            if (_IsSecond)
            {
                //房源类型 住宅
                if (_secondFilter.RealtyType == 1201)
                {
                    // The empty list is only a placeholder; both branches below replace it with
                    // the query result.
                    List<int> taglist = new List<int>();

                    //用途=住宅 标签
                    if (_secondFilter.UseType == 0)
                    {
                        // UseType 0 reads the ZZFilter panel and any other value reads BSFilter.
                        // The same split is repeated for house type, area, decoration and
                        // orientation, so all five residential fields come from one panel per
                        // call.
                        taglist = SecondMore.ZZFilter.TagList.Where(x => x.IsSelected).Select(x => x.Id).ToList();
                    }
                    else
                    {
                        taglist = SecondMore.BSFilter.TagList.Where(x => x.IsSelected).Select(x => x.Id).ToList();
                    }

                    //写入房源筛选小区标签
                    _secondFilter.CommunityTags = new List<int?>();
                    // A new list replaces the old one on every call, so tags that were chosen
                    // earlier and are now unselected drop out. With zero selected tags the else
                    // branch leaves the fresh list empty, so the filter carries an empty list
                    // rather than null.
                    if (taglist.Count > 0)
                    {
                        foreach (int item in taglist)
                        {
                            // Each int Id is converted implicitly to int?, because the filter
                            // fields are List<int?>. Order follows the panel's list order.
                            _secondFilter.CommunityTags.Add(item);
                        }
                    }
                    else
                    {
                        _secondFilter.CommunityTags.Clear();
                    }

                    //户型
                    List<MoreFilter> huxingList = new List<MoreFilter>();
                    if (_secondFilter.UseType == 0)
                    {
                        // Whole MoreFilter items are kept here, not just their Ids, because the
                        // non-zero UseType path below matches on Title.
                        huxingList = SecondMore.ZZFilter.HXList.Where(x => x.IsSelected).ToList();
                    }
                    else
                    {
                        huxingList = SecondMore.BSFilter.HXList.Where(x => x.IsSelected).ToList();
                    }
                    // HouseTypes is rebuilt from scratch. One selected option can add several
                    // values, so its count can exceed the number of selections.
                    _secondFilter.HouseTypes = new List<int?>();
                    if (huxingList.Count > 0)
                    {
                        foreach (MoreFilter item in huxingList)
                        {
                            if (_secondFilter.UseType == 0)
                            {
                                // Under UseType 0 the option with Id 5 expands to the values 5
                                // through 9, and other Ids pass through unchanged. For example,
                                // selecting Ids 2 and 5 yields [2, 5, 6, 7, 8, 9].
                                if (item.Id == 5)//5居
                                {
                                    _secondFilter.HouseTypes.Add(5);
                                    _secondFilter.HouseTypes.Add(6);
                                    _secondFilter.HouseTypes.Add(7);
                                    _secondFilter.HouseTypes.Add(8);
                                    _secondFilter.HouseTypes.Add(9);
                                }
                                else
                                {
                                    _secondFilter.HouseTypes.Add(item.Id);
                                }
                            }
                            else
                            {
                                // Under any other UseType the match is on the option's Title text,
                                // not its Id. "3-5居" adds 3, 4, 5; "6-8居" adds 6, 7, 8; "8居以上"
                                // adds 9. Selecting "3-5居" and "8居以上" gives [3, 4, 5, 9].
                                switch (item.Title)
                                {
                                    case "3-5居":
                                        _secondFilter.HouseTypes.Add(3);
                                        _secondFilter.HouseTypes.Add(4);
                                        _secondFilter.HouseTypes.Add(5);
                                        break;
                                    case "6-8居":
                                        _secondFilter.HouseTypes.Add(6);
                                        _secondFilter.HouseTypes.Add(7);
                                        _secondFilter.HouseTypes.Add(8);
                                        break;
                                    case "8居以上":
                                        _secondFilter.HouseTypes.Add(9);
                                        break;
                                    // A title that matches none of the three strings contributes
                                    // no value, so a non-empty selection can still leave
                                    // HouseTypes empty.
                                    default:
                                        break;
                                }
                            }
                        }
                    }
                    else
                    {
                        _secondFilter.HouseTypes.Clear();
                    }

                    //面积
                    MoreFilter mianJi = new MoreFilter();
                    if (_secondFilter.UseType == 0)
                    {
                        // Only the first selected area option is taken, so area acts as a single
                        // choice. FirstOrDefault returns null when nothing is selected.
                        mianJi = SecondMore.ZZFilter.AreaList.Where(x => x.IsSelected).FirstOrDefault();
                    }
                    else
                    {
                        mianJi = SecondMore.BSFilter.AreaList.Where(x => x.IsSelected).FirstOrDefault();
                    }
                    if (mianJi != null)
                    {
                        // Both bounds are reset before being set, so a bound missing from the new
                        // option does not keep the value from a previous call. A null Low or High
                        // leaves that side open; for example, Low 100 and High null give Start 100
                        // and End null.
                        _secondFilter.ConstructionAreaStart = null;
                        if (mianJi.Low != null)
                        {
                            // The bound is converted through its string form. int.Parse throws
                            // FormatException if that text is not an integer, such as "80.5".
                            _secondFilter.ConstructionAreaStart = int.Parse(mianJi.Low.ToString());
                        }
                        _secondFilter.ConstructionAreaEnd = null;
                        if (mianJi.High != null)
                        {
                            _secondFilter.ConstructionAreaEnd = int.Parse(mianJi.High.ToString());
                        }
                    }
                    else
                    {
                        // With no area selected, both bounds are cleared, so the query carries no
                        // area limit.
                        _secondFilter.ConstructionAreaStart = null;
                        _secondFilter.ConstructionAreaEnd = null;
                    }

                    //装修
                    int? zhuangXiu = null;
                    if (_secondFilter.UseType == 0)
                    {
                        // The Any check guarantees that FirstOrDefault below finds an item, so
                        // reading .Id never meets a null. Only the first selected decoration Id is
                        // used.
                        if (SecondMore.ZZFilter.DecorationsList.Any(x => x.IsSelected))   //判断当前是否有选中的
                        {
                            zhuangXiu = SecondMore.ZZFilter.DecorationsList.Where(x => x.IsSelected).FirstOrDefault().Id;
                        }
                    }
                    else
                    {
                        if (SecondMore.BSFilter.DecorationsList.Any(x => x.IsSelected))   //判断当前是否有选中的
                        {
                            zhuangXiu = SecondMore.BSFilter.DecorationsList.Where(x => x.IsSelected).FirstOrDefault().Id;
                        }
                    }

                    // A null zhuangXiu means nothing was selected and clears DecorationLevel. Both
                    // branches amount to copying zhuangXiu across.
                    if (zhuangXiu != null)
                    {
                        _secondFilter.DecorationLevel = zhuangXiu;
                    }
                    else
                    {
                        _secondFilter.DecorationLevel = null;
                    }

                    //朝向  多选
                    List<int> chaoxiang = new List<int>();
                    if (_secondFilter.UseType == 0)
                    {
                        // Orientation is multi-select: every selected Id is kept, in list order.
                        chaoxiang = SecondMore.ZZFilter.TowardList.Where(x => x.IsSelected).Select(x => x.Id).ToList();
                    }
                    else
                    {
                        chaoxiang = SecondMore.BSFilter.TowardList.Where(x => x.IsSelected).Select(x => x.Id).ToList();
                    }

                    //写入房源朝向
                    _secondFilter.Orientations = new List<int?>();
                    if (chaoxiang != null)
                    {
                        // Every selected orientation is copied in; with no selection the fresh
                        // list stays empty.
                        foreach (int item in chaoxiang)
                        {
                            _secondFilter.Orientations.Add(item);
                        }
                    }
                    else
                    {
                        _secondFilter.Orientations.Clear();
                    }
                }
                else if (_secondFilter.RealtyType == 1202)//商铺
                {
                    //坐落
                    List<int> zuoluoList = SecondMore.SPFilter.ShopLocationList.Where(x => x.IsSelected).Select(x => x.Id).ToList();

                    //写入坐落
                    _secondFilter.Locations = new List<int?>();
                    // The shop block writes only Locations, TradeStatusList, TradeCodes and the
                    // area bounds. Residential fields such as CommunityTags or HouseTypes keep
                    // whatever an earlier call stored in _secondFilter.
                    if (zuoluoList.Count > 0)
                    {
                        foreach (int item in zuoluoList)
                        {
                            _secondFilter.Locations.Add(item);
                        }
                    }
                    else
                    {
                        _secondFilter.Locations.Clear();
                    }

                    //商铺状况  多选
                    List<int> situationList = SecondMore.SPFilter.SituationList.Where(x => x.IsSelected).Select(x => x.Id).ToList();

                    //写入产权状况
                    _secondFilter.TradeStatusList = new List<int?>();
                    // Shop situation selections go into TradeStatusList, the same field the office
                    // block fills from its own SituationList.
                    if (situationList.Count > 0)
                    {
                        foreach (int item in situationList)
                        {
                            _secondFilter.TradeStatusList.Add(item);
                        }
                    }
                    else
                    {
                        _secondFilter.TradeStatusList.Clear();
                    }

                    //交易方式
                    List<int> tradeList = SecondMore.SPFilter.TradeList.Where(x => x.IsSelected).Select(x => x.Id).ToList();

                    //写入交易方式
                    _secondFilter.TradeCodes = new List<int?>();
                    // Trade-method selections are copied as Ids into TradeCodes; no selection
                    // leaves an empty list.
                    if (tradeList.Count > 0)
                    {
                        foreach (int item in tradeList)
                        {
                            _secondFilter.TradeCodes.Add(item);
                        }
                    }
                    else
                    {
                        _secondFilter.TradeCodes.Clear();
                    }

                    //建筑面积
                    MoreFilter mianJi = new MoreFilter();
                    // The shop area comes only from SPFilter.AreaList, with no UseType split. It
                    // follows the same single-choice, open-bound rules as the residential area.
                    mianJi = SecondMore.SPFilter.AreaList.Where(x => x.IsSelected).FirstOrDefault();

                    if (mianJi != null)
                    {
                        _secondFilter.ConstructionAreaStart = null;
                        if (mianJi.Low != null)
                        {
                            _secondFilter.ConstructionAreaStart = int.Parse(mianJi.Low.ToString());
                        }
                        _secondFilter.ConstructionAreaEnd = null;
                        if (mianJi.High != null)
                        {
                            _secondFilter.ConstructionAreaEnd = int.Parse(mianJi.High.ToString());
                        }
                    }
                    else
                    {
                        _secondFilter.ConstructionAreaStart = null;
                        _secondFilter.ConstructionAreaEnd = null;
                    }
                }
                else if (_secondFilter.RealtyType == 1203)//写字楼 
                {
                    //类型
                    List<int> typeList = SecondMore.WritingFilter.OfficeTypeList.Where(x => x.IsSelected).Select(x => x.Id).ToList();

                    //写入
                    _secondFilter.OfficeTypes = new List<int?>();
                    // The office block writes OfficeTypes, TradeStatusList, AirConditionerTypes
                    // and the area bounds. Fields set by the residential or shop blocks are left
                    // as they were.
                    if (typeList.Count > 0)
                    {
                        foreach (int item in typeList)
                        {
                            _secondFilter.OfficeTypes.Add(item);
                        }
                    }
                    else
                    {
                        _secondFilter.OfficeTypes.Clear();
                    }

                    //写字楼状况  多选
                    List<int> situationList = SecondMore.WritingFilter.SituationList.Where(x => x.IsSelected).Select(x => x.Id).ToList();

                    //写入产权状况
                    _secondFilter.TradeStatusList = new List<int?>();
                    // Office situations share TradeStatusList with the shop block, so here the
                    // field is rebuilt from WritingFilter.SituationList alone.
                    if (situationList.Count > 0)
                    {
                        foreach (int item in situationList)
                        {
                            _secondFilter.TradeStatusList.Add(item);
                        }
                    }
                    else
                    {
                        _secondFilter.TradeStatusList.Clear();
                    }

                    //空调类型
                    List<int> airList = SecondMore.WritingFilter.AirList.Where(x => x.IsSelected).Select(x => x.Id).ToList();

                    //写入空调类型
                    _secondFilter.AirConditionerTypes = new List<int?>();
                    // Air-conditioner types are multi-select and are copied by Id in list order.
                    if (airList.Count > 0)
                    {
                        foreach (int item in airList)
                        {
                            _secondFilter.AirConditionerTypes.Add(item);
                        }
                    }
                    else
                    {
                        _secondFilter.AirConditionerTypes.Clear();
                    }

                    //建筑面积
                    MoreFilter mianJi = new MoreFilter();
                    // Office area uses WritingFilter.AreaList; the first selected option sets the
                    // bounds, and no selection clears both.
                    mianJi = SecondMore.WritingFilter.AreaList.Where(x => x.IsSelected).FirstOrDefault();

                    if (mianJi != null)
                    {
                        _secondFilter.ConstructionAreaStart = null;
                        if (mianJi.Low != null)
                        {
                            _secondFilter.ConstructionAreaStart = int.Parse(mianJi.Low.ToString());
                        }
                        _secondFilter.ConstructionAreaEnd = null;
                        if (mianJi.High != null)
                        {
                            _secondFilter.ConstructionAreaEnd = int.Parse(mianJi.High.ToString());
                        }
                    }
                    else
                    {
                        _secondFilter.ConstructionAreaStart = null;
                        _secondFilter.ConstructionAreaEnd = null;
                    }
                }

                // The panel, the filter bar and the transparent backdrop are hidden before the
                // await, so the popup closes at once rather than after the listing loads.
                MoreFilterVisible = false;
                FilterIsVisible = false;
                TransparentBgVisible = false;
                // This runs after whichever block applied, so the query sees the new filter
                // values; it is called with 0, true, false. Because MoreTagFilter is async void,
                // its caller cannot await this reload.
                await GetSecondHouseSource(0, true, false);
            }
            else
            {
                //房源类型 住宅
                if (_rentalFilter.RealtyType == 1201)
                {
                    List<int> taglist = new List<int>();

                    //用途=住宅 标签
                    if (_rentalFilter.UseType == 0)
                    {
                        // UseType 0 reads RentalMore.ZZFilter and any other value reads
                        // RentalMore.BSFilter, for all five residential fields.
                        taglist = RentalMore.ZZFilter.TagList.Where(x => x.IsSelected).Select(x => x.Id).ToList();
                    }
                    else
                    {
                        taglist = RentalMore.BSFilter.TagList.Where(x => x.IsSelected).Select(x => x.Id).ToList();
                    }

                    //写入房源筛选小区标签
                    _rentalFilter.CommunityTags = new List<int?>();
                    // Rebuilding CommunityTags on each call discards tags from the previous rental
                    // search.
                    if (taglist.Count > 0)
                    {
                        foreach (int item in taglist)
                        {
                            _rentalFilter.CommunityTags.Add(item);
                        }
                    }
                    else
                    {
                        _rentalFilter.CommunityTags.Clear();
                    }

                    //户型
                    List<MoreFilter> huxingList = new List<MoreFilter>();
                    if (_rentalFilter.UseType == 0)
                    {
                        huxingList = RentalMore.ZZFilter.HXList.Where(x => x.IsSelected).ToList();
                    }
                    else
                    {
                        huxingList = RentalMore.BSFilter.HXList.Where(x => x.IsSelected).ToList();
                    }
                    // Rental house types follow the same expansion rules as the second side, with
                    // a fresh list on every call.
                    _rentalFilter.HouseTypes = new List<int?>();
                    if (huxingList.Count > 0)
                    {
                        foreach (MoreFilter item in huxingList)
                        {
                            if (_rentalFilter.UseType == 0)
                            {
                                // Id 5 expands to 5 through 9; for example, a single selection of
                                // Id 5 sends [5, 6, 7, 8, 9].
                                if (item.Id == 5)//5居
                                {
                                    _rentalFilter.HouseTypes.Add(5);
                                    _rentalFilter.HouseTypes.Add(6);
                                    _rentalFilter.HouseTypes.Add(7);
                                    _rentalFilter.HouseTypes.Add(8);
                                    _rentalFilter.HouseTypes.Add(9);
                                }
                                else
                                {
                                    _rentalFilter.HouseTypes.Add(item.Id);
                                }
                            }
                            else
                            {
                                // Title matching again: "6-8居" alone gives [6, 7, 8], and a title
                                // outside the three cases adds nothing.
                                switch (item.Title)
                                {
                                    case "3-5居":
                                        _rentalFilter.HouseTypes.Add(3);
                                        _rentalFilter.HouseTypes.Add(4);
                                        _rentalFilter.HouseTypes.Add(5);
                                        break;
                                    case "6-8居":
                                        _rentalFilter.HouseTypes.Add(6);
                                        _rentalFilter.HouseTypes.Add(7);
                                        _rentalFilter.HouseTypes.Add(8);
                                        break;
                                    case "8居以上":
                                        _rentalFilter.HouseTypes.Add(9);
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                    }
                    else
                    {
                        _rentalFilter.HouseTypes.Clear();
                    }

                    //面积
                    MoreFilter mianJi = new MoreFilter();
                    if (_rentalFilter.UseType == 0)
                    {
                        // Only the first selected area option is used; the result is null when
                        // none is selected.
                        mianJi = RentalMore.ZZFilter.AreaList.Where(x => x.IsSelected).FirstOrDefault();
                    }
                    else
                    {
                        mianJi = RentalMore.BSFilter.AreaList.Where(x => x.IsSelected).FirstOrDefault();
                    }
                    if (mianJi != null)
                    {
                        // Start and End are nulled first, so an option with only one bound keeps
                        // no older value. For example, Low null and High 50 give Start null and
                        // End 50.
                        _rentalFilter.ConstructionAreaStart = null;
                        if (mianJi.Low != null)
                        {
                            _rentalFilter.ConstructionAreaStart = int.Parse(mianJi.Low.ToString());
                        }
                        _rentalFilter.ConstructionAreaEnd = null;
                        if (mianJi.High != null)
                        {
                            _rentalFilter.ConstructionAreaEnd = int.Parse(mianJi.High.ToString());
                        }
                    }
                    else
                    {
                        _rentalFilter.ConstructionAreaStart = null;
                        _rentalFilter.ConstructionAreaEnd = null;
                    }

                    //装修
                    int? zhuangXiu = null;
                    if (_rentalFilter.UseType == 0)
                    {
                        // This check ensures that FirstOrDefault().Id below always has a selected
                        // item to read.
                        if (RentalMore.ZZFilter.DecorationsList.Any(x => x.IsSelected))   //判断当前是否有选中的
                        {
                            zhuangXiu = RentalMore.ZZFilter.DecorationsList.Where(x => x.IsSelected).FirstOrDefault().Id;
                        }
                    }
                    else
                    {
                        if (RentalMore.BSFilter.DecorationsList.Any(x => x.IsSelected))   //判断当前是否有选中的
                        {
                            zhuangXiu = RentalMore.BSFilter.DecorationsList.Where(x => x.IsSelected).FirstOrDefault().Id;
                        }
                    }

                    // DecorationLevel ends up equal to zhuangXiu either way; null clears the
                    // decoration condition.
                    if (zhuangXiu != null)
                    {
                        _rentalFilter.DecorationLevel = zhuangXiu;
                    }
                    else
                    {
                        _rentalFilter.DecorationLevel = null;
                    }

                    //朝向  多选
                    List<int> chaoxiang = new List<int>();
                    if (_rentalFilter.UseType == 0)
                    {
                        // Multi-select orientation Ids for the rental filter, kept in panel order.
                        chaoxiang = RentalMore.ZZFilter.TowardList.Where(x => x.IsSelected).Select(x => x.Id).ToList();
                    }
                    else
                    {
                        chaoxiang = RentalMore.BSFilter.TowardList.Where(x => x.IsSelected).Select(x => x.Id).ToList();
                    }

                    //写入房源朝向
                    _rentalFilter.Orientations = new List<int?>();
                    if (chaoxiang != null)
                    {
                        foreach (int item in chaoxiang)
                        {
                            _rentalFilter.Orientations.Add(item);
                        }
                    }
                    else
                    {
                        _rentalFilter.Orientations.Clear();
                    }
                }
                else if (_rentalFilter.RealtyType == 1202)//商铺
                {
                    //坐落
                    List<int> zuoluoList = RentalMore.SPFilter.ShopLocationList.Where(x => x.IsSelected).Select(x => x.Id).ToList();

                    //写入坐落
                    _rentalFilter.Locations = new List<int?>();
                    // Rental shop block: the same fields and pattern as the second shop block,
                    // here read from RentalMore.SPFilter.
                    if (zuoluoList.Count > 0)
                    {
                        foreach (int item in zuoluoList)
                        {
                            _rentalFilter.Locations.Add(item);
                        }
                    }
                    else
                    {
                        _rentalFilter.Locations.Clear();
                    }

                    //商铺状况  多选
                    List<int> situationList = RentalMore.SPFilter.SituationList.Where(x => x.IsSelected).Select(x => x.Id).ToList();

                    //写入产权状况
                    _rentalFilter.TradeStatusList = new List<int?>();
                    // Rental shop situations fill TradeStatusList, which the rental office block
                    // also writes.
                    if (situationList.Count > 0)
                    {
                        foreach (int item in situationList)
                        {
                            _rentalFilter.TradeStatusList.Add(item);
                        }
                    }
                    else
                    {
                        _rentalFilter.TradeStatusList.Clear();
                    }

                    //交易方式
                    List<int> tradeList = RentalMore.SPFilter.TradeList.Where(x => x.IsSelected).Select(x => x.Id).ToList();

                    //写入交易方式
                    _rentalFilter.TradeCodes = new List<int?>();
                    // Rental trade methods fill TradeCodes; an empty selection leaves an empty
                    // list.
                    if (tradeList.Count > 0)
                    {
                        foreach (int item in tradeList)
                        {
                            _rentalFilter.TradeCodes.Add(item);
                        }
                    }
                    else
                    {
                        _rentalFilter.TradeCodes.Clear();
                    }

                    //建筑面积
                    MoreFilter mianJi = new MoreFilter();
                    // Rental shop area is a single choice taken from SPFilter.AreaList.
                    mianJi = RentalMore.SPFilter.AreaList.Where(x => x.IsSelected).FirstOrDefault();

                    if (mianJi != null)
                    {
                        _rentalFilter.ConstructionAreaStart = null;
                        if (mianJi.Low != null)
                        {
                            // This bound is parsed through ToString like the others, so text that
                            // is not an integer throws FormatException.
                            _rentalFilter.ConstructionAreaStart = int.Parse(mianJi.Low.ToString());
                        }
                        _rentalFilter.ConstructionAreaEnd = null;
                        if (mianJi.High != null)
                        {
                            _rentalFilter.ConstructionAreaEnd = int.Parse(mianJi.High.ToString());
                        }
                    }
                    else
                    {
                        _rentalFilter.ConstructionAreaStart = null;
                        _rentalFilter.ConstructionAreaEnd = null;
                    }
                }
                else if (_rentalFilter.RealtyType == 1203)//写字楼 
                {
                    //类型
                    List<int> typeList = RentalMore.WritingFilter.OfficeTypeList.Where(x => x.IsSelected).Select(x => x.Id).ToList();

                    //写入
                    _rentalFilter.OfficeTypes = new List<int?>();
                    // The rental office block writes OfficeTypes, TradeStatusList,
                    // AirConditionerTypes and the area bounds, leaving the other blocks' fields
                    // unchanged.
                    if (typeList.Count > 0)
                    {
                        foreach (int item in typeList)
                        {
                            _rentalFilter.OfficeTypes.Add(item);
                        }
                    }
                    else
                    {
                        _rentalFilter.OfficeTypes.Clear();
                    }

                    //写字楼状况  多选
                    List<int> situationList = RentalMore.WritingFilter.SituationList.Where(x => x.IsSelected).Select(x => x.Id).ToList();

                    //写入产权状况
                    _rentalFilter.TradeStatusList = new List<int?>();
                    if (situationList.Count > 0)
                    {
                        foreach (int item in situationList)
                        {
                            _rentalFilter.TradeStatusList.Add(item);
                        }
                    }
                    else
                    {
                        _rentalFilter.TradeStatusList.Clear();
                    }

                    //空调类型
                    List<int> airList = RentalMore.WritingFilter.AirList.Where(x => x.IsSelected).Select(x => x.Id).ToList();

                    //写入空调类型
                    _rentalFilter.AirConditionerTypes = new List<int?>();
                    // Air-conditioner Ids for the rental office filter, in list order.
                    if (airList.Count > 0)
                    {
                        foreach (int item in airList)
                        {
                            _rentalFilter.AirConditionerTypes.Add(item);
                        }
                    }
                    else
                    {
                        _rentalFilter.AirConditionerTypes.Clear();
                    }

                    //建筑面积
                    MoreFilter mianJi = new MoreFilter();
                    // Rental office area comes from WritingFilter.AreaList; only the first
                    // selected option counts.
                    mianJi = RentalMore.WritingFilter.AreaList.Where(x => x.IsSelected).FirstOrDefault();

                    if (mianJi != null)
                    {
                        _rentalFilter.ConstructionAreaStart = null;
                        if (mianJi.Low != null)
                        {
                            _rentalFilter.ConstructionAreaStart = int.Parse(mianJi.Low.ToString());
                        }
                        _rentalFilter.ConstructionAreaEnd = null;
                        if (mianJi.High != null)
                        {
                            _rentalFilter.ConstructionAreaEnd = int.Parse(mianJi.High.ToString());
                        }
                    }
                    else
                    {
                        _rentalFilter.ConstructionAreaStart = null;
                        _rentalFilter.ConstructionAreaEnd = null;
                    }
                }

                // The panels close before the rental reload is awaited, mirroring the second side.
                MoreFilterVisible = false;
                FilterIsVisible = false;
                TransparentBgVisible = false;

                //筛选
                await GetRentalHouse(0, true, false);
            }
        }
    }
}
