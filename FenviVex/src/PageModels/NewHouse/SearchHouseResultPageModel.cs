/*
 * Runs a new-house search from a SearchInput and lists the results as cards. Init keeps the
 * SearchInput in _model and calls InitDataFunc with page 0 and its Filter; InitDataFunc also reads
 * _model.RelatyType, so _model must be set before it runs. Each service item becomes a
 * NewHouseData card with area text, up to two tags, price text and commands for reporting and the
 * detail page, and is appended to SearchLisvData. TipVisible turns on when the list ends up empty.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using FenviVex.Common;
using FenviVex.Models;
using FenviVex.Models.Common;
using FenviVex.Models.NewHouse;
using FenviVex.Services;
using Xamarin.Forms;
using FreshMvvm;


namespace FenviVex.PageModels.NewHouse
{
    public class SearchHouseResultPageModel : BasePageModel
    {
        bool _TipVisible;

        /// <summary>
        /// The tip visible.
        /// </summary>
        public bool TipVisible
        {
            get
            {
                return _TipVisible;
            }
            set
            {
                if (_TipVisible == value)
                {
                    return;
                }
                _TipVisible = (bool)value;
                RaisePropertyChanged(nameof(TipVisible));
            }
        }

        /// <summary>
        /// Set in Init and read again by InitDataFunc for RelatyType.
        /// </summary>
        SearchInput _model;

        ObservableCollection<NewHouseData> _SearchLisvData;

        /// <summary>
        /// The search lisv data.
        /// </summary>
        public ObservableCollection<NewHouseData> SearchLisvData
        {
            get
            {
                return _SearchLisvData;
            }
            set
            {
                if (Equals(_SearchLisvData, value))
                {
                    return;
                }
                _SearchLisvData = (ObservableCollection<NewHouseData>)value;
                RaisePropertyChanged(nameof(SearchLisvData));
            }
        }

        string _SearchText;

        /// <summary>
        /// The search text.
        /// </summary>
        public string SearchText
        {
            get { return _SearchText; }
            set
            {
                if (string.Equals(_SearchText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _SearchText = value;
                RaisePropertyChanged(nameof(SearchText));
            }
        }

        INewHouseService _INewHouseService;

        public SearchHouseResultPageModel(INewHouseService newHouseService)
        {
            TipVisible = false;
            // The list is created here and only appended to afterwards, so the same instance stays
            // bound.
            SearchLisvData = new ObservableCollection<NewHouseData>();

            _INewHouseService = newHouseService;
        }

        public override async void Init(object initData)
        {
            base.Init(initData);

            // A null argument starts no search, so the list stays empty and TipVisible stays
            // false.
            if (initData != null)
            {
                // initData is expected to be a SearchInput; as yields null for any other type.
                _model = initData as SearchInput;
                SearchText = _model.Filter;

                await InitDataFunc(0, SearchText);
            }
        }

        public async Task InitDataFunc(int pageIndex, string searchText)
        {
            ShowBusyIndicator("搜索中...");

            // Any exception from the service call or from mapping is caught and dropped, so cards
            // added before the failure remain, the busy indicator is still hidden and the tip
            // reflects what was added.
            try
            {
                RootnewHouse resData = null;
                var respData = await _INewHouseService.GetSearchNewHouseFunc(pageIndex, searchText, _model.RelatyType);
                resData = respData;

                // A null result or null items list adds nothing, which leaves the tip to be shown
                // below if the list is empty.
                if (resData != null && resData.items != null)
                {
                    foreach (var models in resData.items)
                    {
                        var strTmp = "";
                        // One area gives a single value and several give the range from Min to
                        // Max: areas [90] gives "90㎡", and [60, 120, 90] gives "60 - 120㎡"; no
                        // areas leave the text empty, which becomes "未知" below.
                        if (models.areas.Count != 0)
                        {
                            if (models.areas.Count == 1)
                            {
                                strTmp = string.Format("{0}㎡", models.areas[0]);
                            }
                            else
                            {
                                strTmp = string.Format("{0} - {1}㎡", models.areas.Min(), models.areas.Max());
                            }
                        }
                        var _str = string.Format("{0}", strTmp);
                        if (models.propertyType == "商铺" || models.propertyType == "写字楼")
                        {
                            _str = strTmp;
                        }

                        var _strTag1 = "";
                        var _strTag2 = "";
                        // The first tag goes to Tag1 and each later tag overwrites Tag2, so tags
                        // [a, b, c] give Tag1 a and Tag2 c.
                        if (models.tags.Count != 0)
                        {
                            for (var i = 0; i < models.tags.Count; i++)
                            {
                                if (i == 0)
                                {
                                    _strTag1 = models.tags[i];
                                }
                                else
                                {
                                    _strTag2 = models.tags[i];
                                }
                            }
                        }

                        // An empty image URL uses the placeholder file; a non-empty one must be an
                        // absolute URI or new Uri throws into the catch above. HouseName appends
                        // the business circle only when a name exists: name "A" with circle "B"
                        // gives "A-[B]".
                        var _newHouseItem = new NewHouseData
                        {
                            HouseImage = string.IsNullOrEmpty(models.imageUrl) ? ImageSource.FromFile("placeholderImg.jpg") : ImageSource.FromUri(new Uri(models.imageUrl)),
                            HouseName = string.IsNullOrEmpty(models.name) ? "未知" : models.name + string.Format("-[{0}]", models.businessCircle),
                            Tag1 = _strTag1,
                            Tag2 = _strTag2,
                            HousePrice = string.IsNullOrEmpty(models.price) ? "" : string.Format("{0}元/㎡", models.price),
                            HouseType = string.IsNullOrEmpty(models.propertyType) ? "未知" :  models.propertyType,
                            HouseDetail = string.IsNullOrEmpty(_str) ? "未知" : _str,
                            HouseStatus = models.status,
                            HouseId = models.id,
                        };
                        // This replaces the price set in the initializer: an empty price or "0"
                        // becomes "暂无价格", and "12000" becomes "12000元/㎡".
                        if (!string.IsNullOrEmpty(models.price))
                        {
                            _newHouseItem.HousePrice = models.price == "0" ? "暂无价格" : string.Format("{0}元/㎡", models.price);
                        }
                        else
                        {
                            _newHouseItem.HousePrice = "暂无价格";
                        }
                                
                        // Both commands receive the tapped card and cast it back to NewHouseData.
                        _newHouseItem.ReportCommand = new Command<object>(GoReport); 
                        _newHouseItem.HouseDetailCommand = new Command<object>(GoHouseDetail);

                        SearchLisvData.Add(_newHouseItem); 
                    }

                }
            }
            catch (Exception)
            {

            }
                  
            HideBusyIndicator();

            // The tip is based on the list count after the load, including on failure.
            TipVisible = SearchLisvData.Count == 0 ? true : false;   
        }

        void GoReport(object obj)
        {
            var item = obj as NewHouseData;
            // The card is handed to the report page as its init data.
            CoreMethods.PushPageModel<NewHouseReportPageModel>(item, false, Animate);
        }

        void GoHouseDetail(object obj)
        {
            var item = obj as NewHouseData;
            // The card itself is passed to the shared detail-page helper.
            PushPageModelUtil.GetInstance().NewHouseDetailPageModel(this, item, false);
        }
    }
}
