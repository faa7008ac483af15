/*
 * Shows second-hand listings that match a buyer's requirement. Init turns the received
 * BuyDetailInfo into a HouseListFilter, and GetSecondHouseSource sends that filter to
 * IHouseSourceService.GetHouse and turns each returned item into a display-ready SecondHandHouse
 * in HouseList. The refresh command and ReverseInit both rerun the same query through the shared
 * _filter, so Init must run before either of them. A server reply that asks for an overdue
 * follow-up sends the agent to WriteFollowUpPageModel instead of showing listings. GoSecondDetail
 * opens the detail page for a chosen row.
 */
using System;
using FreshMvvm;
using System.Threading.Tasks;
using FenviVex.Models;
using FenviVex.Services;
using Xamarin.Forms;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using FenviVex.Models.ClientSource;
using FenviVex.Models.HouseSourceModel;
using FenviVex.PageModels.HouseSource;
using FenviVex.Common;

namespace FenviVex.PageModels.ClientSource
{
    public class MatchSecondPageModel:BasePageModel
    {
        /// <summary>
        /// Bound list of display rows; it is assigned only in the constructor, and after that
        /// GetSecondHouseSource clears and refills the same instance.
        /// </summary>
        private ObservableCollection<SecondHandHouse> _houseList;

        public ObservableCollection<SecondHandHouse> HouseList
        {
            get { return _houseList; }
            set
            {
                if (Equals(_houseList, value)) return;
                _houseList = value;
                this.RaisePropertyChanged("HouseList");
            }
        }

        private Command _refreshCommand;
        public Command RefreshCommand
        {
            get { return _refreshCommand; }
            set
            {
                if (Equals(_refreshCommand, value)) return;
                _refreshCommand = value;
                this.RaisePropertyChanged("RefreshCommand");
            }
        }

        /// <summary>
        /// Query built once in Init from the buyer's requirement and reused unchanged by every
        /// later reload; its UseType also picks the Detail layout in GetSecondHouseSource.
        /// </summary>
        private HouseListFilter __filter;

        public HouseListFilter _filter
        {
            get { return __filter; }
            set
            {
                if (Equals(__filter, value)) return;
                __filter = value;
                this.RaisePropertyChanged("_filter");
            }
        }

        private IHouseSourceService _houseServices;

        /// <summary>
        /// True exactly when the last completed load left HouseList empty.
        /// </summary>
        private bool _tagVisible;

        public bool TagVisible
        {
            get { return _tagVisible; }
            set
            {
                if (_tagVisible == value) return;
                _tagVisible = value;
                RaisePropertyChanged("TagVisible");
            }
        }

        /// <summary>
        /// Starts with an empty list and the tag hidden; nothing loads until Init runs.
        /// </summary>
        public MatchSecondPageModel(IHouseSourceService service)
        {
            //房源服务
            _houseServices = service;
            TagVisible = false;
            HouseList = new ObservableCollection<SecondHandHouse>();

            //刷新命令
            RefreshCommand = new Command(ListRefresh);
        }

        /// <summary>
        /// Async void so the Command can call it; it always reloads from page 0 and replaces the
        /// list.
        /// </summary>
        private async void ListRefresh(object obj)
        {
            await GetSecondHouseSource(0, true);
        }

        private BuyDetailInfo _model;

        /// <summary>
        /// 接收客户匹配传过来的数据
        /// </summary>
        /// <param name="initData"></param>
        public override async void Init(object initData)
        {
            base.Init(initData);
            if (initData != null)
            {
                // The argument must be a BuyDetailInfo, because the code below dereferences _model
                // without a null check.
                _model = initData as BuyDetailInfo;
             
                // Fixed filter fields are set here, and the buyer's area, price, size and realty
                // type narrow the filter below; CommunityIndexIDs starts empty so the split IDs
                // can be appended.
                _filter = new HouseListFilter()
                {
                 TradeType = 1,
                 RealtyStatus = new List<int>() { 0 },
                 UseType = _model.UseType,
                 HotRealty = false,
                 SortFlag = true,
                CommunityIndexIDs = new List<int?>() { }
                };
              
                //共用区域
             string  areaIds = _model.AreaIDs;
                if (!string.IsNullOrEmpty(areaIds))
                {
                    // AreaIDs is a comma-separated list of integers, e.g. "3,7" adds 3 and 7 to
                    // CommunityIndexIDs; each part must parse as an int.
                    string[] areaIdParts = areaIds.Split(new char[] { ',' });
                    foreach (var item in areaIdParts)
                    {
                        _filter.CommunityIndexIDs.Add(int.Parse(item));
                    }
                }

                //接收售价
                    if (_model.SalePriceStart!=null)
                    {
                        // Each bound is copied only when the buyer gave it, so a range with only a
                        // maximum leaves the start field unset on the new filter.
                        _filter.StartSaleSumPrice = Convert.ToInt32(_model.SalePriceStart);
                    }
                    if (_model.SalePriceEnd != null)
                    {
                        _filter.EndSaleSumPrice = Convert.ToInt32(_model.SalePriceEnd);
                    }

                //需求面积
                if (_model.ReqAreaStart != null)
                {
                    _filter.ConstructionAreaStart = Convert.ToInt32(_model.ReqAreaStart);
                }

                if (_model.ReqAreaEnd!=null)
                {
                    _filter.ConstructionAreaEnd = Convert.ToInt32(_model.ReqAreaEnd);
                }

                //需求物业类型
                switch (_model.strRealtyType)
                {
                    // The requirement's realty type code is mapped to a different filter code:
                    // 1301 to 1201, 1302 to 1202, 1303 to 1203; any other value leaves RealtyType
                    // unset.
                    case "1301": //住宅
                        _filter.RealtyType = 1201;
                        break;
                    case "1302":
                        _filter.RealtyType = 1202;
                        break;
                    case "1303":
                       _filter.RealtyType = 1203;
                        break;
                    default:
                        break;
                }
                  
            }

           // First load, from page 0 with the list replaced.
           await GetSecondHouseSource(0, true);
           
        }

    /// <summary>
    /// 获取二手房盘源
    /// </summary>
    /// <returns></returns>
    public async Task GetSecondHouseSource(int pageIndex, bool refresh)
    {
        try
        {
            // When CheckNetWork(true) gives false, the method returns before any busy indicator is
            // set and leaves TagVisible as it was.
            if (!await CheckNetWork(true))
                return;

            //提示
        
            if (refresh)
            {
                // A refresh shows the pull-to-refresh indicator, and a next-page load shows the
                // footer text instead; every call within this class passes page 0 with refresh
                // true.
                IsRefresh = true;
            }
            else
            {
                FooterLabel = "加载中...";
                IsFooterShow = true;
            }
           
            var result = await _houseServices.GetHouse(pageIndex, _filter);

            if (refresh)
            {
                // The list is cleared only after the reply arrives, so the old rows stay visible
                // while loading; without refresh, new rows are appended.
                HouseList.Clear();
            }

            if (result != null)
            {
                // The server marks an overdue owner follow-up by returning exactly one item whose
                // ReturnState is 6. The agent is alerted and sent to write the follow-up before any
                // listing is shown.
                if (result.items.Count==1)
                {
                    if (result.items[0].ReturnState==6)
                    {
                        IsRefresh = false;
                        await CoreMethods.DisplayAlert("", "存在查看业主后未写跟进的操作，请先填写房源跟进", "确定");

                        FollowUpDto followUpModel = new FollowUpDto();
                        followUpModel.tradeType = 1;
                        // businessType reuses the requirement's strRealtyType code, which must be
                        // numeric here, and the follow-up targets the realty ID the server
                        // returned.
                        followUpModel.businessType = int.Parse(_model.strRealtyType);//住宅。。。。。

                        followUpModel.auditSourceID = result.items[0].realtyID;
                        // If that page pops back with data, FreshMvvm calls ReverseInit, which
                        // reloads this list.
                        await CoreMethods.PushPageModel<WriteFollowUpPageModel>(followUpModel, false, Animate);
                    }
                }
             
                if (result.items.Count != 0)
                {
                    // Rows are built only when the first item's ReturnState is 0; any other state,
                    // including the single-item 6 reply handled above, adds nothing.
                    if (result.items[0].ReturnState == 0)
                    {
                        IsRefresh = false;
                        foreach (var item in result.items)
                        {
                         
                            string type = "";
                            // Layout text, e.g. roomNums "3", livingRoomNums "2", toiletNums "1"
                            // gives "3室2厅1卫"; empty or "0" rooms give an empty string.
                            if (!string.IsNullOrEmpty(item.roomNums))
                            {
                                if (item.roomNums=="0")
                                {
                                    type = "";
                                }
                                else
                                {
                                    type = string.Format("{0}室{1}厅{2}卫", item.roomNums, item.livingRoomNums, item.toiletNums); 
                                }
                            }
                                
                            // Without lastUpdateDate the publish time falls back to the current
                            // UTC time as text; without an image URL a bundled placeholder image
                            // is used.
                            var model = new SecondHandHouse
                            {
                                RealtyID = item.realtyID,
                                IsHot = false,
                                ProjectName = string.Format("{0}-[{1}]", item.communityName,item.areaName), //小区名字
                                PublishDate = !string.IsNullOrEmpty(item.lastUpdateDate) ? string.Format("发布时间:{0}", UIFactory.SetDatetime(item.lastUpdateDate)) :string.Format("发布时间:{0}", UIFactory.SetDatetime(DateTime.Now.ToUniversalTime().ToString())),
                                ProjectImage = string.IsNullOrEmpty(item.url) ? ImageSource.FromFile("placeholderImg.jpg"): ImageSource.FromUri(new Uri(item.url)),
                                TotalPrice = item.salePrice != null ? string.Format("{0}万", String.Format("{0:####.#}", item.salePrice)) : "暂无价格",
                            };
                            // Replaces the initializer's TotalPrice so that a zero price also
                            // reads 暂无价格; "####.#" keeps at most one decimal, e.g. 125.5 gives
                            // "125.5万" and 120 gives "120万".
                            model.TotalPrice = item.salePrice != null ? (item.salePrice.Value==0? "暂无价格":string.Format("{0}万", String.Format("{0:####.#}", item.salePrice))) : "暂无价格";
                            if (string.IsNullOrEmpty(item.buildingName))
                            {
                                model.ProjectSecondName = string.Format("{0}", item.communityName);
                            }
                            else
                            {
                                model.ProjectSecondName = string.Format("{0}-{1}", item.communityName,item.buildingName);
                            }

                            // Blank when the unit price is missing or zero, otherwise e.g. 23456
                            // gives "23456元/m²".
                            model.UintPrice = item.saleUnitPrice != null ? (item.saleUnitPrice.Value == 0 ? "" : string.Format("{0}元/m²", String.Format("{0:####.#}", item.saleUnitPrice))) : "";
                            // UseType 0 gives e.g. "3室2厅1卫,89.5m²,5/18层", UseType 1 drops the
                            // floors, and other types drop the layout and show the item's own type
                            // name; each Detail ends with a comma only when a unit price text
                            // exists.
                            if (_filter.UseType==0)
                            {
                                model.ProjectType = "住宅";
                                model.Detail = string.Format("{0},{1}m²,{2}/{3}层", type, string.Format("{0:####.#}", item.constructionArea), item.floorNum, item.floorsTotal);
                        
                                if (!string.IsNullOrEmpty(model.UintPrice))
                                {
                                    model.Detail +=",";
                                }
                            }
                            else if (_filter.UseType == 1)
                            {
                                model.ProjectType = "别墅";
                                model.Detail = string.Format("{0},{1}m²", type, string.Format("{0:####.#}", item.constructionArea));
                             
                                if (!string.IsNullOrEmpty(model.UintPrice))
                                {
                                    model.Detail += ",";
                                }
                            }
                            else
                            {
                                model.ProjectType = item.strRealtyType;
                                model.Detail = string.Format("{0}m²,{1}/{2}层", string.Format("{0:####.#}", item.constructionArea), item.floorNum, item.floorsTotal);
                             
                                if (!string.IsNullOrEmpty(model.UintPrice))
                                {
                                    model.Detail += ",";
                                }
                            }
                            model.ProjectTypeVisible = false;
                            if (item.communityTag != null)
                            {
                                // TagList keeps every tag, while Tag1 to Tag3 take the texts of
                                // the first three tags; any further tags appear only in TagList.
                                model.TagList = item.communityTag;
                                for (int i = 0; i < item.communityTag.Count; i++)
                                    {
                                        switch (i)
                                        {
                                        case 0:
                                            model.Tag1 = item.communityTag[i].tagText;
                                            break;
                                        case 1:
                                            model.Tag2 = item.communityTag[i].tagText;
                                            break;
                                        case 2:
                                            model.Tag3 = item.communityTag[i].tagText;
                                            break;
                                        default:
                                            break;
                                        }
                                    }
                            }
                            else
                            {
                                model.Tag1 = "";
                                model.Tag2 = "";
                                model.Tag1 = "";
                            }
                         
                            HouseList.Add(model);
                        }
                        IsRefresh = false;
                        IsFooterShow = false;
                    }
                }
            }else
            {
                IsRefresh = false;
            }
        }

        catch (Exception e)
        {
            // An exception ends the load with both indicators off; rows already added stay in the
            // list.
            IsFooterShow = false;
            IsRefresh = false;
        }

        IsRefresh = false;
            
        // Shown only when the list ended empty.
        TagVisible = HouseList.Count != 0 ? false : true;
    }

    public void GoSecondDetail(object obj)
    {
       // Hands the row itself to the detail page with HasDetail false, so that page starts from
       // this summary, including its RealtyID.
       SecondHandHouse model = obj as SecondHandHouse;

        //自传简略信息，和realtyid
        HouseDetailInput datadetail = new HouseDetailInput();
        datadetail.HasDetail = false;
        datadetail.SimpleDetail = model;
        CoreMethods.PushPageModel<SecondHandDetailPageModel>(datadetail,false, Animate);
    }

     public override async void ReverseInit(object returnedData)
        {
            // Hides the tag before reloading; the reload sets it again from the final list size.
            TagVisible = false;
            await GetSecondHouseSource(0, true);
        }
  
    }
}
