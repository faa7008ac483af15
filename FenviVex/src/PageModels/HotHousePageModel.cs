/*
 * Loads hot second-hand listings from IHouseSourceService and turns each returned item into a
 * SecondHandHouse display row bound to the page. Both Init and HotCommand call GetHotHouseSource
 * with page 0 and clearing on, always using the one filter built in the constructor.
 * GetHotHouseSource sets the HotRefresh and footer flags around the service await and builds the
 * price, unit price, layout and tag text. It also gives each row a command that opens the detail
 * page through GoDetail.
 */
using FenviVex.Common;
using FenviVex.Models;
using FenviVex.Models.HouseSourceModel;
using FenviVex.PageModels.HouseSource;
using FenviVex.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace FenviVex.PageModels
{
    public class HotHousePageModel : BasePageModel
    {

        /// <summary>
        /// Rows are added to and cleared from this same instance, so bound views see each Add and
        /// Clear without the collection being replaced.
        /// </summary>
        private ObservableCollection<SecondHandHouse> _hotHouseList;

        public ObservableCollection<SecondHandHouse> HotHouseList
        {
            get { return _hotHouseList; }
            set
            {
                if (Equals(_hotHouseList, value)) return;
                _hotHouseList = value;
                RaisePropertyChanged("HotHouseList");
            }
        }

        /// <summary>
        /// Built once in the constructor and passed unchanged on every request. Its UseType is not
        /// set here, yet it selects which Detail format GetHotHouseSource builds.
        /// </summary>
        private HouseListFilter _secondFilter;

        /// <summary>
        /// 是否刷新
        /// </summary>
        private bool _hotRefresh;
        /// <summary>
        /// Set true when a clearing load starts and set back to false when any load ends, including
        /// the early return on a failed response.
        /// </summary>
        public bool HotRefresh
        {
            get
            {
                return _hotRefresh;
            }
            set
            {
                if (_hotRefresh == value)
                    return;
                _hotRefresh = value;
                RaisePropertyChanged("HotRefresh");
            }
        }

        private IHouseSourceService _houseServices;
        private Command _hotCommand;

        public Command HotCommand
        {
            get { return _hotCommand; }
            set
            {
                if (Equals(_hotCommand, value)) return;
                _hotCommand = value;
                RaisePropertyChanged("HotCommand");
            }
        }

        public HotHousePageModel(IHouseSourceService houseServices)
        {
            _houseServices = houseServices;
            _secondFilter = new HouseListFilter() { TradeType = 1, HotRealty = true, RealtyType = 1201,   RealtyStatus = new List<int> { 0 }, CommunityIndexIDs = new List<int?>() };
            HotHouseList = new ObservableCollection<SecondHandHouse>();

            // Refresh hides the footer and then reloads page 0 with clearing, the same load Init
            // performs.
            HotCommand = new Command(Refresh);
        }

        private async void Refresh(object obj)
        {
            IsFooterShow = false;
            await GetHotHouseSource(0, true);
        }

        public override async void Init(object initData)
        {
            await GetHotHouseSource(0, true);
        }
        /// <summary>
        /// 获取热门楼盘信息
        /// </summary>
        public async Task GetHotHouseSource(int pageIndex, bool IsClear)
        {
            // When clearing, the list is emptied before the request, so a refresh replaces rows
            // instead of appending. Otherwise existing rows stay and the loading footer is shown,
            // as for paging.
            if (IsClear)
            {
                HotRefresh = true;
                HotHouseList.Clear();
            }
            else
            {
                IsFooterShow = true;
                FooterLabel = "加载中...";
            }
            var data = await _houseServices.GetHotHouse(pageIndex, _secondFilter);
            // On a null response, an error message or null items, the flags are reset and the list
            // is left as it stands, which is empty if IsClear already cleared it.
            if (data == null || !string.IsNullOrEmpty(data.ErrorMessage) || data.items == null)
            {
                HideBusyIndicator();
                IsFooterShow = false;
                HotRefresh = false;
                return;
            }
            // Only the first item's ReturnState is checked. An empty list or a nonzero state adds
            // no rows and just hides the footer.
            if (data.items.Count != 0 && data.items[0].ReturnState == 0)
            {
                foreach (var item in data.items)
                {
                    string housetyedetail = "";
                    // Layout text stays empty when roomNums is empty or "0". For example, roomNums
                    // "3", livingRoomNums "2" and toiletNums "1" give "3室2厅1卫".
                    if (!string.IsNullOrEmpty(item.roomNums))
                    {
                        if (item.roomNums == "0")
                        {
                            housetyedetail = "";
                        }
                        else
                        {
                            housetyedetail = string.Format("{0}室{1}厅{2}卫", item.roomNums, item.livingRoomNums, item.toiletNums);
                        }
                    }

                    // PublishDate falls back to the current UTC time when lastUpdateDate is empty.
                    // A missing url uses the local placeholder image instead of a remote one.
                    var house = new SecondHandHouse
                    {
                        RealtyID = item.realtyID,
                        IsHot = true,
                        ProjectName = string.Format("{0}-[{1}]", item.communityName, item.areaName),
                        PublishDate = string.Format("发布时间:{0}", !string.IsNullOrEmpty(item.lastUpdateDate) ? UIFactory.SetDatetime(item.lastUpdateDate) : UIFactory.SetDatetime(DateTime.Now.ToUniversalTime().ToString())),
                        ProjectImage = string.IsNullOrEmpty(item.url) ? ImageSource.FromFile("placeholderImg.jpg") : new Uri(item.url),

                    };
                    if (string.IsNullOrEmpty(item.buildingName))
                    {
                        house.ProjectSecondName = string.Format("{0}", item.communityName);
                    }
                    else
                    {
                        house.ProjectSecondName = string.Format("{0}-{1}", item.communityName, item.buildingName);
                    }
                    if (item.salePrice != null)
                    {
                        // The "####.#" format keeps at most one decimal, so 125 gives "125万" and
                        // 98.56 gives "98.6万". Both null and zero show 暂无价格.
                        house.TotalPrice = item.salePrice.Value == 0 ? "暂无价格" : string.Format("{0}万", string.Format("{0:####.#}", item.salePrice));
                    }
                    else
                    {
                        house.TotalPrice = "暂无价格";
                    }

                    if (item.saleUnitPrice != null)
                    {
                        // An empty unit price, from null or zero, also decides below whether
                        // Detail gets a trailing comma.
                        house.UintPrice = item.saleUnitPrice.Value == 0 ? "" : string.Format("{0}元/m²", string.Format("{0:####.#}", item.saleUnitPrice));
                    }
                    else
                    {
                        house.UintPrice = "";
                    }
                    // UseType 0 yields layout, area and floor/total, such as
                    // "3室2厅1卫,89.5m²,5/18层". UseType 1 yields only layout and area. Any other
                    // value shows strRealtyType with area and floors. Each branch appends a comma
                    // only when a unit price exists.
                    if (_secondFilter.UseType == 0)
                    {
                        house.ProjectType = "住宅";
                        house.Detail = string.Format("{0},{1}m²,{2}/{3}层", housetyedetail, string.Format("{0:####.#}", item.constructionArea), item.floorNum, item.floorsTotal);
                        if (!string.IsNullOrEmpty(house.UintPrice))
                        {
                            house.Detail = house.Detail + ",";
                        }
                    }
                    else if (_secondFilter.UseType == 1)
                    {
                        house.ProjectType = "别墅";
                        house.Detail = string.Format("{0},{1}m²", housetyedetail, string.Format("{0:####.#}", item.constructionArea));
                        if (!string.IsNullOrEmpty(house.UintPrice))
                        {
                            house.Detail = house.Detail + ",";
                        }

                    }
                    else
                    {
                        house.ProjectType = item.strRealtyType;
                        house.Detail = string.Format("{0}m²,{1}/{2}层", string.Format("{0:####.#}", item.constructionArea), item.floorNum, item.floorsTotal);
                        if (!string.IsNullOrEmpty(house.UintPrice))
                        {
                            house.Detail = house.Detail + ",";
                        }
                    }
                    house.ProjectTypeVisible = true;
                    if (item.communityTag != null)
                    {
                        house.TagList = item.communityTag;
                        // The full list goes to TagList, but only the first three tags are copied
                        // into Tag1 to Tag3. With fewer tags, the remaining TagN fields are not
                        // assigned here.
                        for (int i = 0; i < item.communityTag.Count; i++)
                        {
                            switch (i)
                            {
                                case 0:
                                    house.Tag1 = item.communityTag[i].tagText;
                                    break;
                                case 1:
                                    house.Tag2 = item.communityTag[i].tagText;
                                    break;
                                case 2:
                                    house.Tag3 = item.communityTag[i].tagText;
                                    break;
                            }
                        }
                    }
                    else
                    {
                        house.Tag1 = "";
                        house.Tag2 = "";
                        house.Tag3 = "";
                    }
                    // Each row gets its own Command, and GoDetail expects the SecondHandHouse as
                    // its parameter.
                    house.DetailCommand = new Command(GoDetail);
                    HotHouseList.Add(house);
                }
            }
            else
            {
                IsFooterShow = false;
            }
            // On the success path too, the busy indicator is hidden and HotRefresh is cleared once
            // all rows are added.
            HideBusyIndicator();
            HotRefresh = false;

        }

        public void GoDetail(object obj)
        {
            // The parameter is cast to SecondHandHouse and given RealtyType 1201, the same value
            // as the filter. The row is then passed as init data to SecondHandDetailPageModel.
            var model = obj as SecondHandHouse;

            model.RealtyType = 1201;

            CoreMethods.PushPageModel<SecondHandDetailPageModel>(model);
        }
    }
}
