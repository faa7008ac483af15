/*
 * Turns a buyer's BuyDetailInfo into a MatchNewHouse filter, deriving per-area price bounds from
 * the top sale price and the area range, then loads matching new-house projects into HouseList.
 * Only Init triggers a load, which fetches page 0 once and appends to the list without clearing
 * it. Each row carries its own commands to open a report page or a detail page. TagVisible shows
 * when the list is still empty after loading.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

using FreshMvvm;
using Xamarin.Forms;

using FenviVex.Models;
using FenviVex.PageModels;
using FenviVex.Services;
using FenviVex.Common;
using FenviVex.Models.ClientSource;

namespace FenviVex.PageModels.ClientSource
{
    public class MatchNewHousePageModel : BasePageModel
    {

        ObservableCollection<NewHouseData> _HouseList;
        public ObservableCollection<NewHouseData> HouseList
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

        MatchNewHouse _filterValue;
        /// <summary>
        /// Set in Init and read only by LoadNewHouse.
        /// </summary>
        public MatchNewHouse _filter
        {
            get { return _filterValue; }
            set
            {
                if (Equals(_filterValue, value))
                    return;
                _filterValue = value;
                this.RaisePropertyChanged("_filter");
            }
        }

        bool _tagVisible;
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

        INewHouseService _houseServices;
        /// <summary>
        /// Starts with an empty list, so a failed or empty load leaves zero rows.
        /// </summary>
        public MatchNewHousePageModel(INewHouseService service)
        {
            _houseServices = service;
            TagVisible = false;
            //初始化房源列表
            HouseList = new ObservableCollection<NewHouseData>();
        }

        
        public async override void Init(object initData)
        {
            base.Init(initData);
            // A null or non-BuyDetailInfo argument leaves _filter unset, and no load runs.
            if (initData != null)
            {
                var data = initData as BuyDetailInfo;
                if (data == null)
                    return;




                _filter = new MatchNewHouse
                {
                   
                };
                ////大于
                if (data.SalePriceEnd != null && data.ReqAreaEnd != null)
                {
                    // An area of 0 becomes 1 before dividing; this write changes the caller's
                    // BuyDetailInfo object.
                    if(data.ReqAreaEnd == 0)
                    {
                        data.ReqAreaEnd = 1;
                    }
                    // The larger area gives the lower per-area price, so it sets priceStart: e.g.
                    // SalePriceEnd 300 and ReqAreaEnd 100 give 300*10000/100 = 30000.
                    var parice = Math.Round((((decimal)data.SalePriceEnd * 10000) / (decimal)data.ReqAreaEnd));
                    _filter.priceStart = int.Parse( parice.ToString());
                }

            //    小于
                if (data.SalePriceEnd != null && data.ReqAreaStart != null)
                {
                    if (data.ReqAreaStart == 0)
                    {
                        data.ReqAreaStart = 1;
                    }
                    // Dividing by the smaller area gives the upper bound, e.g. 300 and 60 give
                    // 50000.
                    var parice = Math.Round(((decimal)data.SalePriceEnd * 10000) / (decimal)data.ReqAreaStart);
                    _filter.priceEnd = StringUtils.String2Int(parice.ToString());
                }
                if (data.ReqAreaStart != null)
                {
                    // Math.Round with 0 digits rounds halves to even, e.g. 89.5 gives 90 but 88.5
                    // gives 88.
                    var area = Math.Round((double)data.ReqAreaStart, 0);
                    string s = area.ToString();
                    _filter.constructionAreaStart = int.Parse(s);
                }
                if (data.ReqAreaEnd != null)
                {
                    var area = Math.Round((double)data.ReqAreaEnd, 0);
                    string s = area.ToString();
                    _filter.constructionAreaEnd = int.Parse(s);

                }
                //房屋类型
                if ((!String.IsNullOrEmpty(data.strRealtyType) && data.strRealtyType == "1301"))
                {
                    _filter.propertyTypeId = 1201;
                }
                await LoadNewHouse();
            }
        }


        /// <summary>
        /// 加载数据
        /// </summary>
        /// <returns>The new house.</returns>
        private async Task LoadNewHouse()
        {
            try
            {
                bool haveNetwork = await CheckNetWork(true);
                if (!haveNetwork)
                {
                    return;
                }
                ShowBusyIndicator("加载中");
                // Always requests page 0 with the filter built in Init.
                RootnewHouse houses = await _houseServices.MatchNewHouse(0, _filter);
                // A null items list adds no rows; new rows are appended to any already present.
                if (houses.items != null)
                {

                    foreach (var item in houses.items)
                    {
                        //面积
                        string houseArea = "";
                        // One area gives e.g. "89㎡", while several give the range, e.g.
                        // [70,120,90] gives "70 - 120㎡"; an empty list leaves it "".
                        if (item.areas.Count != 0)
                        {
                            if (item.areas.Count == 1)
                            {
                                houseArea = string.Format("{0}㎡", item.areas[0]);
                            }
                            else
                            {
                                houseArea = string.Format("{0} - {1}㎡", item.areas.Min(), item.areas.Max());
                            }
                        }
                        string houseDetail = string.Format("{0}", houseArea);
                        if (item.propertyType == "商铺" || item.propertyType == "写字楼")
                        {
                            houseDetail = houseArea;
                        }
                        string tag1 = "";
                        string tag2 = "";

                        // tag1 gets the first tag and each later tag overwrites tag2, so [a,b,c]
                        // gives tag1 a and tag2 c.
                        if (item.tags.Count != 0)
                        {
                            for (int i = 0; i < item.tags.Count; i++)
                            {
                                if (i == 0)
                                {
                                    tag1 = item.tags[i];
                                }
                                else
                                {
                                    tag2 = item.tags[i];
                                }
                                    
                            }          
                        }


                        // An empty name gives an empty HouseName, otherwise it is suffixed with
                        // "-[businessCircle]"; an empty price shows "暂无价格".
                        NewHouseData houseData = new NewHouseData
                        {
                            HouseImage = string.IsNullOrEmpty(item.imageUrl) ? new Uri("http://i1.piimg.com/1949/e8d20ca875653681.jpg") : new Uri(item.imageUrl),
                            HouseName = string.IsNullOrEmpty(item.name) ? "" : item.name + string.Format("-[{0}]", item.businessCircle),
                            Tag1 = tag1,
                            Tag2 = tag2,
                        
                            HousePrice = string.IsNullOrEmpty(item.price) ? "暂无价格" : string.Format("{0}元/㎡", item.price),
                            HouseType = string.IsNullOrEmpty(item.propertyType) ? "" : item.propertyType,
                            HouseDetail = string.IsNullOrEmpty(houseDetail) ? "" : houseDetail,
                            HouseStatus= item.status,
                            HouseId=item.id,
                         
                        };
                        // Both handlers receive the command parameter and cast or forward it.
                        houseData.ReportCommand = new Command(GoReport);
                        houseData.HouseDetailCommand = new Command(GoHouseDetail);
                        HouseList.Add(houseData);

                    }


                }


                // Set only on success; a caught exception leaves TagVisible as it was.
                TagVisible = HouseList.Count == 0 ? true : false;
            }
            catch (Exception)
            {
                // Any failure, including one from the service call, only hides the indicator.
                HideBusyIndicator();
                return;
            }


            HideBusyIndicator();

        }

        void GoHouseDetail(object item)
        {
            var house = item as NewHouseData;
            // Hands the row and this page model to PushPageModelUtil for navigation.
            PushPageModelUtil.GetInstance().NewHouseDetailPageModel(this, house, false);
        }

        void GoReport(object item)
        {
           
            // The command parameter is forwarded unchanged as the report page's init data.
            CoreMethods.PushPageModel<NewHouse.NewHouseReportPageModel>(item, false, Animate);
        }

       

    }
}
