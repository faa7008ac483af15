/*
 * Turns the server's filter description for the chosen house category into the option lists and
 * panel flags of the more-filters screen, as one part of the partial HouseSourcePageModel. Data
 * flows from _currentFilterResult.filter, a list of FilterItem entries matched by category id and,
 * for 1201, by use type, into MoreFilter objects appended to lists held by SecondMore or
 * RentalMore. The method reads state it does not set: _IsSecond, the UseType of _secondFilter or
 * _rentalFilter, and the filter result, so all of these must be in place before it is called.
 * Visibility flags are always written before any option is added, so the panel switch happens even
 * when no options follow.
 */
using FreshMvvm;
using FenviVex.Common;
using FenviVex.Models;
using FenviVex.Models.HouseSourceModel;
using FenviVex.PageModels.HouseSource;
using Plugin.Settings;
using Plugin.Settings.Abstractions;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using Plugin.Messaging;
using Newtonsoft.Json.Linq;
using Acr.UserDialogs;

namespace FenviVex.PageModels.HouseSource
{
    public partial class HouseSourcePageModel : BasePageModel
    {
        //二手房更多条件筛选      
        //设置更多条件的显示
        private void SetMoreFilterData(PivotItemModel housetype)
        {
            // Fills the "more filters" panel for the selected pivot and makes it the only visible
            // one. _IsSecond chooses between two separate sets: SecondMore with the plain
            // visibility flags, or RentalMore with the Rental* flags. Each set is switched on its
            // own, so filling one leaves the other set's flags as they were. A pivot Id other than
            // 1201, 1202 or 1203 changes no flag and adds no option.
            if (_IsSecond)
            {
                // Both guards return before any visibility flag is touched, so the panels stay as
                // they were when no filter result has arrived.
                if (_currentFilterResult == null) return;
                // A filter list that is present but empty passes this guard; the 1201 case then
                // matches no entry and returns once its flags are set.
                if (_currentFilterResult.filter == null) return;
                //houseType=1201 为住宅
                IEnumerable<FilterItem> typeFilter = _currentFilterResult.filter.Where(x => x.id == housetype.Id);
                // Only the 1201 branch uses typeFilter. The shop and office-building branches
                // search the whole filter list again by Id alone.
                if (housetype.Id == 1201)
                {
                    //隐藏其他筛选Grid
                    SPFilterVisible = false;
                    // Hiding the shop and office panels first leaves only ZZ and BS to choose
                    // between, so a shop or office panel from an earlier pivot does not stay
                    // visible beside the residential one.
                    WriteFilterVisible = false;
                    // UseType 0 shows ZZFilter, and any other value shows BSFilter. Each list
                    // below follows the same split, filling only the panel that is visible.
                    if (_secondFilter.UseType == 0)
                    {
                        // For example, with _secondFilter.UseType 0 this sets ZZFilterVisible true
                        // and BSFilterVisible false, and every list loop below then writes into
                        // SecondMore.ZZFilter.
                        ZZFilterVisible = true;
                        BSFilterVisible = false;
                    }
                    else
                    {
                        // Any nonzero UseType lands here, not only 1; a UseType of 2 would
                        // likewise show BSFilter and fill the BS lists.
                        BSFilterVisible = true;
                        ZZFilterVisible = false;
                    }
                    // Id 1201 can have several entries that differ only in useType. The entry is
                    // matched on the pivot's UseType, but the panel above is chosen from
                    // _secondFilter.UseType. Both must hold the same value, or the options of one
                    // use type land in the other's panel. If several entries match, the first one
                    // wins.
                    FilterItem item = typeFilter.Where(x => x.useType == housetype.UseType).FirstOrDefault();
                    // The visibility flags are already set here. With no matching entry, the
                    // chosen panel is shown holding whatever its lists already contain.
                    if (item == null) return;

                    //处理标签
                    if (item.tags != null && item.tags.Count > 0)
                    {
                        // The UseType test is repeated inside each list's block instead of being
                        // made once. All seven blocks must keep the same condition as the flag
                        // choice above, or one entry's options would be split between the two
                        // panels.
                        if (_secondFilter.UseType == 0)
                        {
                            //住宅
                            for (int i = 0; i < item.tags.Count; i++)
                            {
                                // The tag's value becomes the shown Title and its key becomes the
                                // option's Id.
                                TagsItem tag = item.tags[i];
                                // Every option list in this method is only appended to and is
                                // never cleared first. Running it twice for the same pivot lists
                                // each option twice. Index is the option's position in the
                                // server's list, counting from 0 separately for each list. Every
                                // option starts unselected.
                                SecondMore.ZZFilter.TagList.Add(new MoreFilter { Title = tag.value, Id = tag.key, IsSelected = false, Index = i });
                            }
                        }
                        else
                        {
                            //办公
                            for (int i = 0; i < item.tags.Count; i++)
                            {
                                // Same mapping as the residential tags, but into BSFilter.TagList.
                                // The loop counter restarts at 0 here, so Index values in the two
                                // panels overlap.
                                TagsItem tag = item.tags[i];
                                SecondMore.BSFilter.TagList.Add(new MoreFilter { Title = tag.value, Id = tag.key, IsSelected = false, Index = i });
                            }
                        }
                    }
                    //处理户型

                    if (item.roomType != null && item.roomType.Count > 0)
                    {
                        // The room-type block follows the tags block's split. The Count > 0 check
                        // adds nothing beyond the null check, since an empty list just runs the
                        // loop zero times.
                        if (_secondFilter.UseType == 0)
                        {
                            //住宅
                            for (int i = 0; i < item.roomType.Count; i++)
                            {
                                // Room types fill HXList and are mapped like the tags: value as
                                // Title, key as Id.
                                RoomTypeItem room = item.roomType[i];
                                SecondMore.ZZFilter.HXList.Add(new MoreFilter { Title = room.value, Id = room.key, IsSelected = false, Index = i });
                            }

                        }
                        else
                        {
                            //办公
                            for (int i = 0; i < item.roomType.Count; i++)
                            {
                                // Office-side room types go to BSFilter.HXList with their own
                                // Index sequence starting at 0.
                                RoomTypeItem room = item.roomType[i];
                                SecondMore.BSFilter.HXList.Add(new MoreFilter { Title = room.value, Id = room.key, IsSelected = false, Index = i });
                            }
                        }
                    }
                    //处理面积

                    if (item.constructionArea != null && item.constructionArea.Count > 0)
                    {
                        // Area entries take the same UseType split; only the shape of each option
                        // differs from the other lists.
                        if (_secondFilter.UseType == 0)
                        {
                            //住宅
                            for (int i = 0; i < item.constructionArea.Count; i++)
                            {
                                ConstructionAreaItem area = item.constructionArea[i];
                                // Area options are the one kind built from the low and high bounds
                                // instead of a key, so Id keeps its default. For example, an entry
                                // with low 50 and high 90 becomes an option carrying Low 50 and
                                // High 90, with its value text as the title.
                                SecondMore.ZZFilter.AreaList.Add(new MoreFilter { Title = area.value, Low = area.low, High = area.high, IsSelected = false, Index = i });
                            }
                        }
                        else
                        {
                            //办公
                            for (int i = 0; i < item.constructionArea.Count; i++)
                            {
                                // The BS area options carry the same Low and High bounds. With two
                                // server entries, for example, they get Index 0 and 1 and keep the
                                // server's order.
                                ConstructionAreaItem area = item.constructionArea[i];
                                SecondMore.BSFilter.AreaList.Add(new MoreFilter { Title = area.value, Low = area.low, High = area.high, IsSelected = false, Index = i });
                            }
                        }
                    }
                    //处理产权
                    if (item.propertyYear != null && item.propertyYear.Count > 0)
                    {
                        // Property-year entries are CustomeItem objects, the same item type as
                        // building types, and fill the CQList of the chosen panel.
                        if (_secondFilter.UseType == 0)
                        {
                            //住宅
                            for (int i = 0; i < item.propertyYear.Count; i++)
                            {
                                // Each year option takes the entry's value as Title and its key as
                                // Id.
                                CustomeItem year = item.propertyYear[i];
                                SecondMore.ZZFilter.CQList.Add(new MoreFilter { Title = year.value, Id = year.key, IsSelected = false, Index = i });
                            }
                        }
                        else
                        {
                            //办公
                            for (int i = 0; i < item.propertyYear.Count; i++)
                            {
                                // The BS side gets an identical CQList built from the same
                                // entries.
                                CustomeItem year = item.propertyYear[i];
                                SecondMore.BSFilter.CQList.Add(new MoreFilter { Title = year.value, Id = year.key, IsSelected = false, Index = i });
                            }
                        }
                    }
                    //处理建筑类型
                    if (item.buildingType != null && item.buildingType.Count > 0)
                    {
                        // In this sale case building types go to whichever panel is visible, ZZ or
                        // BS. The rental case below fills them only for the BS panel.
                        if (_secondFilter.UseType == 0)
                        {
                            //住宅
                            for (int i = 0; i < item.buildingType.Count; i++)
                            {
                                CustomeItem building = item.buildingType[i];
                                SecondMore.ZZFilter.BuildTypeList.Add(new MoreFilter { Title = building.value, Id = building.key, IsSelected = false, Index = i });
                            }
                        }
                        else
                        {
                            //办公
                            for (int i = 0; i < item.buildingType.Count; i++)
                            {
                                CustomeItem building = item.buildingType[i];
                                SecondMore.BSFilter.BuildTypeList.Add(new MoreFilter { Title = building.value, Id = building.key, IsSelected = false, Index = i });
                            }
                        }
                    }
                    //处理装修
                    if (item.decorationLevel != null && item.decorationLevel.Count > 0)
                    {
                        // Decoration levels arrive as DecorationLevel items but are turned into
                        // MoreFilter options the same way as the keyed lists above.
                        if (_secondFilter.UseType == 0)
                        {
                            //住宅
                            for (int i = 0; i < item.decorationLevel.Count; i++)
                            {
                                DecorationLevel decorate = item.decorationLevel[i];
                                SecondMore.ZZFilter.DecorationsList.Add(new MoreFilter { Title = decorate.value, Id = decorate.key, IsSelected = false, Index = i });
                            }
                        }
                        else
                        {
                            //办公
                            for (int i = 0; i < item.decorationLevel.Count; i++)
                            {
                                // Office-side decoration options go to BSFilter.DecorationsList.
                                DecorationLevel decorate = item.decorationLevel[i];
                                SecondMore.BSFilter.DecorationsList.Add(new MoreFilter { Title = decorate.value, Id = decorate.key, IsSelected = false, Index = i });
                            }
                        }
                    }
                    //处理朝向
                    if (item.faceOrientation != null && item.faceOrientation.Count > 0)
                    {
                        // Orientation and area are the two lists filled in every branch of this
                        // method, sale and rental alike. Here orientation is the last list for
                        // 1201.
                        if (_secondFilter.UseType == 0)
                        {
                            //住宅
                            for (int i = 0; i < item.faceOrientation.Count; i++)
                            {
                                FaceOrientation toward = item.faceOrientation[i];
                                SecondMore.ZZFilter.TowardList.Add(new MoreFilter { Title = toward.value, Id = toward.key, IsSelected = false, Index = i });
                            }
                        }
                        else
                        {
                            //办公
                            for (int i = 0; i < item.faceOrientation.Count; i++)
                            {
                                // The BS orientation list is filled from the same FaceOrientation
                                // items, with Index starting at 0.
                                FaceOrientation toward = item.faceOrientation[i];
                                SecondMore.BSFilter.TowardList.Add(new MoreFilter { Title = toward.value, Id = toward.key, IsSelected = false, Index = i });
                            }
                        }
                    }

                }
                else if (housetype.Id == 1202)
                {
                    //商铺
                    WriteFilterVisible = false;
                    // Exactly one of the four sale panels is visible after each branch. All four
                    // flags are set every time so a panel left over from the previous pivot is
                    // hidden.
                    SPFilterVisible = true;
                    // ZZ and BS are both cleared here whatever _secondFilter.UseType holds, since
                    // the shop case never reads it.
                    ZZFilterVisible = false;
                    BSFilterVisible = false;
                    //处理展示数据
                    FilterItem item = _currentFilterResult.filter.Where(x => x.id == housetype.Id).FirstOrDefault();
                    //处理商铺位置
                    if (item.shopLocation != null)
                    {
                        // The shop case checks each list for null only, so an empty list adds
                        // nothing. No useType takes part in picking the entry here: the first
                        // entry with Id 1202 is used.
                        for (int i = 0; i < item.shopLocation.Count; i++)
                        {
                            // Shop location options use value as Title and key as Id, in the
                            // server's order.
                            CustomeItem Location = item.shopLocation[i];
                            SecondMore.SPFilter.ShopLocationList.Add(new MoreFilter { Title = Location.value, Id = Location.key, IsSelected = false, Index = i });
                        }
                    }
                    //处理面积
                    if (item.constructionArea != null)
                    {
                        // Shop areas keep the Low and High range, the same as the residential and
                        // office areas.
                        for (int i = 0; i < item.constructionArea.Count; i++)
                        {
                            ConstructionAreaItem area = item.constructionArea[i];
                            SecondMore.SPFilter.AreaList.Add(new MoreFilter { Title = area.value, Low = area.low, High = area.high, IsSelected = false, Index = i });
                        }
                    }
                    //处理商铺情况
                    if (item.tradeStatus != null)
                    {
                        for (int i = 0; i < item.tradeStatus.Count; i++)
                        {
                            CustomeItem Situation = item.tradeStatus[i];
                            // The shop situation list and the office-building situation list both
                            // read tradeStatus. Shop trade types come from the separate
                            // shopTradeType list.
                            SecondMore.SPFilter.SituationList.Add(new MoreFilter { Title = Situation.value, Id = Situation.key, IsSelected = false, Index = i });
                        }
                    }

                    //处理买卖类型
                    if (item.shopTradeType != null)
                    {
                        // TradeList is filled only in the shop cases, sale and rental; no other
                        // panel gets trade types.
                        for (int i = 0; i < item.shopTradeType.Count; i++)
                        {
                            CustomeItem Type = item.shopTradeType[i];
                            SecondMore.SPFilter.TradeList.Add(new MoreFilter { Title = Type.value, Id = Type.key, IsSelected = false, Index = i });
                        }
                    }

                    //处理朝向
                    if (item.faceOrientation != null)
                    {
                        // Orientation closes this branch. No tag, layout, decoration or
                        // building-type list is filled for shops.
                        for (int i = 0; i < item.faceOrientation.Count; i++)
                        {
                            FaceOrientation toward = item.faceOrientation[i];
                            SecondMore.SPFilter.TowardList.Add(new MoreFilter { Title = toward.value, Id = toward.key, IsSelected = false, Index = i });
                        }
                    }
                }
                else if (housetype.Id == 1203)
                {
                    // Only the office-building panel gets office types and air-conditioner types.
                    // It has no tag, layout, tenure or decoration lists.
                    WriteFilterVisible = true;
                    SPFilterVisible = false;
                    ZZFilterVisible = false;
                    BSFilterVisible = false;
                    //写字楼
                    FilterItem item = _currentFilterResult.filter.Where(x => x.id == housetype.Id).FirstOrDefault();
                    //处理写字楼类型
                    if (item.officeType != null)
                    {
                        // As in the shop case, the office entry is the first one with Id 1203,
                        // with no useType match, and each list is checked for null only.
                        for (int i = 0; i < item.officeType.Count; i++)
                        {
                            CustomeItem officeType = item.officeType[i];
                            SecondMore.WritingFilter.OfficeTypeList.Add(new MoreFilter { Title = officeType.value, Id = officeType.key, IsSelected = false, Index = i });
                        }
                    }
                    //处理写字楼情况
                    if (item.tradeStatus != null)
                    {
                        for (int i = 0; i < item.tradeStatus.Count; i++)
                        {
                            CustomeItem Situation = item.tradeStatus[i];
                            SecondMore.WritingFilter.SituationList.Add(new MoreFilter { Title = Situation.value, Id = Situation.key, IsSelected = false, Index = i });
                        }
                    }
                    //处理面积
                    if (item.constructionArea != null)
                    {
                        // An office area entry with low 100 and high 200, for example, gives an
                        // option with Low 100, High 200 and Index equal to its position in the
                        // server's list.
                        for (int i = 0; i < item.constructionArea.Count; i++)
                        {
                            ConstructionAreaItem area = item.constructionArea[i];
                            SecondMore.WritingFilter.AreaList.Add(new MoreFilter { Title = area.value, Low = area.low, High = area.high, IsSelected = false, Index = i });
                        }
                    }
                    //处理朝向
                    if (item.faceOrientation != null)
                    {
                        for (int i = 0; i < item.faceOrientation.Count; i++)
                        {
                            FaceOrientation toward = item.faceOrientation[i];
                            SecondMore.WritingFilter.TowardList.Add(new MoreFilter { Title = toward.value, Id = toward.key, IsSelected = false, Index = i });
                        }
                    }
                    //处理空调类型
                    if (item.airConditionerType != null)
                    {
                        for (int i = 0; i < item.airConditionerType.Count; i++)
                        {
                            CustomeItem airCo = item.airConditionerType[i];
                            SecondMore.WritingFilter.AirList.Add(new MoreFilter { Title = airCo.value, Id = airCo.key, IsSelected = false, Index = i });
                        }
                    }
                }
            }
            else
            {
                // Unlike the sale branch, nothing here checks _currentFilterResult or its filter
                // list first. Both must be set before a rental pivot reaches this method.
                IEnumerable<FilterItem> typeFilter = _currentFilterResult.filter.Where(x => x.id == housetype.Id);
                // The typeFilter query above is used only by this branch; the 1202 and 1203
                // branches query the filter list again by Id.
                if (housetype.Id == 1201)
                {
                    //隐藏其他筛选Grid
                    RentalSPFilterVisible = false;
                    // All four rental flags are set here, so exactly one rental panel stays
                    // visible after this branch.
                    RentalWriteFilterVisible = false;
                    // Same split as the sale case, driven by _rentalFilter.UseType: 0 shows
                    // RentalZZFilterVisible, and any other value shows the BS panel.
                    if (_rentalFilter.UseType == 0)
                    {
                        // With _rentalFilter.UseType 0, for example, RentalZZFilterVisible becomes
                        // true and every list loop below writes into RentalMore.ZZFilter.
                        RentalZZFilterVisible = true;
                        RentalBSFilterVisible = false;
                    }
                    else
                    {
                        // Any nonzero UseType shows the BS panel, though building types below are
                        // added only when it is exactly 1.
                        RentalBSFilterVisible = true;
                        RentalZZFilterVisible = false;
                    }
                    // Same matching rule as the sale case: the entry follows the pivot's UseType,
                    // and the panel follows _rentalFilter.UseType, so the two must agree.
                    FilterItem item = typeFilter.Where(x => x.useType == housetype.UseType).FirstOrDefault();
                    // Returning here skips every list, orientation included, and the rental flags
                    // set above stay as they are.
                    if (item == null) return;
                    //处理标签
                    if (item.tags != null)
                    {
                        // The rental blocks check only for null, not Count. An empty list runs
                        // zero iterations, so the result is the same as in the sale case.
                        if (_rentalFilter.UseType == 0)
                        {
                            //住宅
                            for (int i = 0; i < item.tags.Count; i++)
                            {
                                // Rental tags use the same value-to-Title and key-to-Id mapping as
                                // the sale tags.
                                TagsItem tag = item.tags[i];
                                RentalMore.ZZFilter.TagList.Add(new MoreFilter { Title = tag.value, Id = tag.key, IsSelected = false, Index = i });
                            }
                        }
                        else
                        {
                            //办公
                            for (int i = 0; i < item.tags.Count; i++)
                            {
                                TagsItem tag = item.tags[i];
                                RentalMore.BSFilter.TagList.Add(new MoreFilter { Title = tag.value, Id = tag.key, IsSelected = false, Index = i });
                            }
                        }

                    }
                    //处理户型
                    if (item.roomType != null)
                    {
                        // Room types go to the HXList of the panel chosen by
                        // _rentalFilter.UseType.
                        if (_rentalFilter.UseType == 0)
                        {
                            //住宅
                            for (int i = 0; i < item.roomType.Count; i++)
                            {
                                RoomTypeItem room = item.roomType[i];
                                RentalMore.ZZFilter.HXList.Add(new MoreFilter { Title = room.value, Id = room.key, IsSelected = false, Index = i });
                            }

                        }
                        else
                        {
                            //办公
                            for (int i = 0; i < item.roomType.Count; i++)
                            {
                                RoomTypeItem room = item.roomType[i];
                                RentalMore.BSFilter.HXList.Add(new MoreFilter { Title = room.value, Id = room.key, IsSelected = false, Index = i });
                            }
                        }

                    }
                    //处理面积
                    if (item.constructionArea != null)
                    {
                        if (_rentalFilter.UseType == 0)
                        {
                            //住宅
                            for (int i = 0; i < item.constructionArea.Count; i++)
                            {
                                ConstructionAreaItem area = item.constructionArea[i];
                                // Rental area options carry low and high bounds just like the sale
                                // ones, with Id left at its default.
                                RentalMore.ZZFilter.AreaList.Add(new MoreFilter { Title = area.value, Low = area.low, High = area.high, IsSelected = false, Index = i });
                            }
                        }
                        else
                        {
                            //办公
                            for (int i = 0; i < item.constructionArea.Count; i++)
                            {
                                // On the BS side, two server area entries give options with Index
                                // 0 and 1 in RentalMore.BSFilter.AreaList.
                                ConstructionAreaItem area = item.constructionArea[i];
                                RentalMore.BSFilter.AreaList.Add(new MoreFilter { Title = area.value, Low = area.low, High = area.high, IsSelected = false, Index = i });
                            }
                        }
                    }

                    //处理装修
                    if (item.decorationLevel != null)
                    {
                        // The rental 1201 case has no property-year block, so neither rental panel
                        // gets CQList options; decoration follows area directly.
                        if (_rentalFilter.UseType == 0)
                        {
                            //住宅
                            for (int i = 0; i < item.decorationLevel.Count; i++)
                            {
                                DecorationLevel decorate = item.decorationLevel[i];
                                RentalMore.ZZFilter.DecorationsList.Add(new MoreFilter { Title = decorate.value, Id = decorate.key, IsSelected = false, Index = i });
                            }
                        }
                        else
                        {
                            //办公
                            for (int i = 0; i < item.decorationLevel.Count; i++)
                            {
                                DecorationLevel decorate = item.decorationLevel[i];
                                RentalMore.BSFilter.DecorationsList.Add(new MoreFilter { Title = decorate.value, Id = decorate.key, IsSelected = false, Index = i });
                            }
                        }
                    }
                    //处理建筑类型
                    if (_rentalFilter.UseType == 1 && item.buildingType != null)
                    {
                        //办公
                        for (int i = 0; i < item.buildingType.Count; i++)
                        {
                            // Unlike the other rental lists, this one is filled only when
                            // _rentalFilter.UseType is exactly 1, not for any nonzero value. The
                            // residential rental panel never gets building types, and a UseType of
                            // 2 would show the BS panel without them.
                            CustomeItem building = item.buildingType[i];
                            RentalMore.BSFilter.BuildTypeList.Add(new MoreFilter { Title = building.value, Id = building.key, IsSelected = false, Index = i });
                        }
                    }
                    //处理朝向
                    if (item.faceOrientation != null)
                    {
                        // Rental orientation follows the usual UseType split, including the BS
                        // panel for values other than 0 and 1.
                        if (_rentalFilter.UseType == 0)
                        {
                            //住宅
                            for (int i = 0; i < item.faceOrientation.Count; i++)
                            {
                                FaceOrientation toward = item.faceOrientation[i];
                                RentalMore.ZZFilter.TowardList.Add(new MoreFilter { Title = toward.value, Id = toward.key, IsSelected = false, Index = i });
                            }
                        }
                        else
                        {
                            //办公
                            for (int i = 0; i < item.faceOrientation.Count; i++)
                            {
                                FaceOrientation toward = item.faceOrientation[i];
                                RentalMore.BSFilter.TowardList.Add(new MoreFilter { Title = toward.value, Id = toward.key, IsSelected = false, Index = i });
                            }
                        }
                    }

                }
                else if (housetype.Id == 1202)
                {
                    //商铺
                    RentalWriteFilterVisible = false;
                    // Mirrors the sale shop case but fills RentalMore and sets the Rental* flags,
                    // leaving the sale panels untouched.
                    RentalSPFilterVisible = true;
                    // _rentalFilter.UseType is not read in the rental shop case, so both rental
                    // 1201 panels are hidden.
                    RentalZZFilterVisible = false;
                    RentalBSFilterVisible = false;
                    //处理展示数据
                    FilterItem item = _currentFilterResult.filter.Where(x => x.id == housetype.Id).FirstOrDefault();
                    //处理商铺位置
                    if (item.shopLocation != null)
                    {
                        // As in the sale shop case, the entry is the first with Id 1202, and each
                        // list is checked for null only.
                        for (int i = 0; i < item.shopLocation.Count; i++)
                        {
                            CustomeItem Location = item.shopLocation[i];
                            RentalMore.SPFilter.ShopLocationList.Add(new MoreFilter { Title = Location.value, Id = Location.key, IsSelected = false, Index = i });
                        }
                    }
                    //处理面积
                    if (item.constructionArea != null)
                    {
                        for (int i = 0; i < item.constructionArea.Count; i++)
                        {
                            ConstructionAreaItem area = item.constructionArea[i];
                            RentalMore.SPFilter.AreaList.Add(new MoreFilter { Title = area.value, Low = area.low, High = area.high, IsSelected = false, Index = i });
                        }
                    }
                    //处理商铺情况
                    if (item.tradeStatus != null)
                    {
                        // Rental shop situations come from tradeStatus, the same source as the
                        // office situation lists.
                        for (int i = 0; i < item.tradeStatus.Count; i++)
                        {
                            CustomeItem Situation = item.tradeStatus[i];
                            RentalMore.SPFilter.SituationList.Add(new MoreFilter { Title = Situation.value, Id = Situation.key, IsSelected = false, Index = i });
                        }
                    }

                    //处理买卖类型
                    if (item.shopTradeType != null)
                    {
                        // Rental shop trade types come from shopTradeType and fill TradeList.
                        for (int i = 0; i < item.shopTradeType.Count; i++)
                        {
                            CustomeItem Type = item.shopTradeType[i];
                            RentalMore.SPFilter.TradeList.Add(new MoreFilter { Title = Type.value, Id = Type.key, IsSelected = false, Index = i });
                        }
                    }

                    //处理朝向
                    if (item.faceOrientation != null)
                    {
                        // Orientation ends the rental shop branch; its five lists match the sale
                        // shop branch one for one.
                        for (int i = 0; i < item.faceOrientation.Count; i++)
                        {
                            FaceOrientation toward = item.faceOrientation[i];
                            RentalMore.SPFilter.TowardList.Add(new MoreFilter { Title = toward.value, Id = toward.key, IsSelected = false, Index = i });
                        }
                    }
                }
                else if (housetype.Id == 1203)
                {
                    // Mirrors the sale office-building case on the rental set. The lists filled
                    // here are the same five, in the same order.
                    RentalWriteFilterVisible = true;
                    RentalSPFilterVisible = false;
                    RentalZZFilterVisible = false;
                    RentalBSFilterVisible = false;
                    //写字楼
                    FilterItem item = _currentFilterResult.filter.Where(x => x.id == housetype.Id).FirstOrDefault();
                    //处理写字楼类型
                    if (item.officeType != null)
                    {
                        // The office entry is looked up by Id 1203 alone, with no useType check,
                        // and the first match wins.
                        for (int i = 0; i < item.officeType.Count; i++)
                        {
                            CustomeItem officeType = item.officeType[i];
                            RentalMore.WritingFilter.OfficeTypeList.Add(new MoreFilter { Title = officeType.value, Id = officeType.key, IsSelected = false, Index = i });
                        }
                    }
                    //处理写字楼情况
                    if (item.tradeStatus != null)
                    {
                        for (int i = 0; i < item.tradeStatus.Count; i++)
                        {
                            CustomeItem Situation = item.tradeStatus[i];
                            RentalMore.WritingFilter.SituationList.Add(new MoreFilter { Title = Situation.value, Id = Situation.key, IsSelected = false, Index = i });
                        }
                    }
                    //处理面积
                    if (item.constructionArea != null)
                    {
                
                        // Rental office areas carry the low and high bounds, with Index starting
                        // at 0.
                        for (int i = 0; i < item.constructionArea.Count; i++)
                        {
                            ConstructionAreaItem area = item.constructionArea[i];
                            RentalMore.WritingFilter.AreaList.Add(new MoreFilter { Title = area.value, Low = area.low, High = area.high, IsSelected = false, Index = i });
                        }
                    }
                    //处理朝向
                    if (item.faceOrientation != null)
                    {
                        for (int i = 0; i < item.faceOrientation.Count; i++)
                        {
                            FaceOrientation toward = item.faceOrientation[i];
                            RentalMore.WritingFilter.TowardList.Add(new MoreFilter { Title = toward.value, Id = toward.key, IsSelected = false, Index = i });
                        }
                    }
                    //处理空调类型
                    if (item.airConditionerType != null)
                    {
                        // Air-conditioner options are the last list filled, and the method ends
                        // after this loop.
                        for (int i = 0; i < item.airConditionerType.Count; i++)
                        {
                            CustomeItem airCo = item.airConditionerType[i];
                            RentalMore.WritingFilter.AirList.Add(new MoreFilter { Title = airCo.value, Id = airCo.key, IsSelected = false, Index = i });
                        }
                    }
                }
            }
        }
       
    }
}
