/*
 * Runs a new-house listing page. It loads filter options from INewHouseService, turns them into
 * bindable collections for four filter tabs (property type, business circle, price and a "more"
 * panel), and reloads the paged house list whenever a filter is applied. Every applied choice is
 * stored in the shared DefaultFilter object, which LoadNewHouseData sends to GetNewHouse; the
 * list, footer and empty-state flags are then set from the reply. Init must run first: it creates
 * FilterList and DefaultFilter, then LoadFilter fills _result, which SetDataByHouse reads to build
 * the price, area and floor options for the chosen property type. Each property setter raises a
 * change notification only when the new value differs from the stored one.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using FreshMvvm;
using FenviVex.Common;
using FenviVex.Models;
using FenviVex.Services;
using Xamarin.Forms;
namespace FenviVex.PageModels.NewHouse
{
    /// <summary>
    /// Page model whose bindable properties drive the filter bar, dropdown panels, list and
    /// empty-state views. The service passed to the constructor is kept and used for both the
    /// filter metadata request and every list request.
    /// </summary>
    public class NewHousePageModel : BasePageModel
    {
        #region property
        private int projectid;
        public int ProjectID
        {
            get { return projectid; }
            set
            {
                if (projectid == value)
                    return;
                projectid = value;
                RaisePropertyChanged("ProjectID");
            }
        }
        /// <summary>
        /// Bound to the dimmed background behind an open dropdown; it runs BgSelected, which closes
        /// the panels.
        /// </summary>
        private Command bgCommand;
        public Command BgCommand
        {
            get { return bgCommand; }
            set
            {
                if (object.Equals(bgCommand, value))
                    return;
                bgCommand = value;
                RaisePropertyChanged("BgCommand");
            }
        }
        private Command refreshCommand;
        public Command RefreshCommand
        {
            get { return refreshCommand; }
            set
            {
                if (object.Equals(refreshCommand, value))
                    return;
                refreshCommand = value;
                RaisePropertyChanged("RefreshCommand");
            }
        }
        /// <summary>
        /// Pull-to-refresh indicator flag. The constructor sets it true, a cleared non-first load
        /// sets it true again, and every LoadNewHouseData call ends by setting it false.
        /// </summary>
        private bool newhouserefreash;
        public bool NewHouseRefreash
        {
            get { return newhouserefreash; }
            set
            {
                if (newhouserefreash == value)
                    return;
                newhouserefreash = value;
                RaisePropertyChanged("NewHouseRefreash");
            }
        }

        private Command searchCommand;
        public Command SearchCommand
        {
            get { return searchCommand; }
            set
            {
                if (object.Equals(searchCommand, value))
                    return;
                searchCommand = value;
                RaisePropertyChanged("SearchCommand");

            }
        }



        private Command historyCommand;
        public Command HistoryCommand
        {
            get { return historyCommand; }
            set
            {
                if (object.Equals(historyCommand, value))
                    return;
                historyCommand = value;
                RaisePropertyChanged("HistoryCommand");
            }
        }

        private Command isNewCommand;
        public Command IsNewCommand
        {
            get { return isNewCommand; }
            set
            {
                if (object.Equals(isNewCommand, value))
                    return;
                isNewCommand = value;
                RaisePropertyChanged("IsNewCommand");
            }
        }

        private Command okCommand;
        public Command OKCommand
        {
            get { return okCommand; }
            set
            {
                if (object.Equals(okCommand, value))
                    return;
                okCommand = value;
                RaisePropertyChanged("OKCommand");
            }
        }
        private Command resetCommand;
        public Command ResetCommand
        {
            get { return resetCommand; }
            set
            {
                if (object.Equals(resetCommand, value))
                    return;
                resetCommand = value;
                RaisePropertyChanged("ResetCommand");
            }
        }
        private Command returnCommand;
        public Command ReturnCommand
        {
            get { return returnCommand; }
            set
            {
                if (object.Equals(returnCommand, value))
                    return;
                returnCommand = value;
                RaisePropertyChanged("ReturnCommand");
            }
        }

        private bool navigationVisible;
        public bool NavigationVisible
        {
            get { return navigationVisible; }
            set
            {
                if (navigationVisible == value)
                    return;

                this.navigationVisible = value;
                this.RaisePropertyChanged("NavigationVisible");
            }
        }

        private Thickness filterMargin;
        public Thickness FilterMargin
        {
            get { return filterMargin; }
            set
            {
                if (object.Equals(filterMargin, value))
                    return;
                filterMargin = value;
                RaisePropertyChanged("FilterMargin");
            }
        }
        /// <summary>
        /// The constructor sets this true, and Refresh sets it false before reloading.
        /// </summary>
        private bool newhousecountvisible;
        public bool NewHouseCountVisible
        {
            get { return newhousecountvisible; }
            set
            {
                if (newhousecountvisible == value)
                    return;
                newhousecountvisible = value;
                RaisePropertyChanged("NewHouseCountVisible");
            }
        }
        private int newhousecount;
        public int NewHouseCount
        {
            get { return newhousecount; }
            set
            {
                if (newhousecount == value)
                    return;
                newhousecount = value;
                RaisePropertyChanged("NewHouseCount");
            }
        }

        /// <summary>
        /// Created once in the constructor and then cleared and refilled in place by
        /// LoadNewHouseData, so the bound list receives Clear and Add notifications rather than a
        /// new collection instance.
        /// </summary>
        private ObservableCollection<NewHouseData> newhouseList;
        public ObservableCollection<NewHouseData> NewHouseList
        {
            get { return newhouseList; }
            set
            {
                if (object.Equals(newhouseList, value))
                    return;
                newhouseList = value;
                RaisePropertyChanged("NewHouseList");
            }
        }

        /// <summary>
        /// The four filter tab headers built in Init. Each Index from 0 to 3 selects the matching
        /// branch in FilterSelect, and ChangeOther walks this list to grey out the tabs that were
        /// not tapped.
        /// </summary>
        private ObservableCollection<PivotItemModel> filterList;
        public ObservableCollection<PivotItemModel> FilterList
        {
            get { return filterList; }

            set
            {
                if (object.Equals(filterList, value))
                    return;
                filterList = value;
                RaisePropertyChanged("FilterList");
            }
        }

        /// <summary>
        /// Height of the open dropdown. FilterSelect, KeyBordInputting and KeyBoardHidden derive it
        /// from the length of the shown option list.
        /// </summary>
        private double filterLayoutHeight;

        public double FilterLayoutHeight
        {
            get { return filterLayoutHeight; }
            set
            {
                if (filterLayoutHeight == value)
                    return;
                filterLayoutHeight = value;
                RaisePropertyChanged("FilterLayoutHeight");
            }
        }

        /// <summary>
        /// Mirrors whichever dropdown panel is open. FilterSelect copies it into BgVisible so the
        /// overlay appears and disappears with the panel.
        /// </summary>
        private bool filterIsVisible;
        public bool FilterIsVisible
        {
            get { return filterIsVisible; }
            set
            {
                if (filterIsVisible == value)
                    return;
                filterIsVisible = value;
                RaisePropertyChanged("FilterIsVisible");
            }
        }

        private bool bgVisible;
        public bool BgVisible
        {
            get { return bgVisible; }
            set
            {
                if (bgVisible == value)
                    return;

                this.bgVisible = value;
                this.RaisePropertyChanged("BgVisible");
            }
        }

        /// <summary>
        /// The query state sent with every GetNewHouse call. HouseTypeFilter replaces it with a
        /// fresh object; the business circle, price, custom price and "more" handlers change single
        /// fields on the existing object, so choices on other tabs are kept between requests.
        /// </summary>
        public Filter DefaultFilter;

        /// <summary>
        /// Filter metadata returned by GetHouseFilter. SetDataByHouse looks up property types in
        /// it, so it must be loaded before a property type is selected.
        /// </summary>
        private HouseFilter _result;



        private bool houseFilterVisible;
        public bool HouseFilterVisible
        {
            get { return houseFilterVisible; }
            set
            {
                if (houseFilterVisible == value)
                    return;
                houseFilterVisible = value;
                RaisePropertyChanged("HouseFilterVisible");
            }
        }

        /// <summary>
        /// Property-type options from LoadFilter. The first entry starts highlighted, and
        /// HouseTypeFilter moves the highlight to the chosen Id.
        /// </summary>
        private ObservableCollection<PivotItemModel> housefilterList;
        public ObservableCollection<PivotItemModel> HouseFilterList
        {
            get { return housefilterList; }
            set
            {
                if (object.Equals(housefilterList, value))
                    return;
                housefilterList = value;
                RaisePropertyChanged("HouseFilterList");
            }
        }
        private bool sqfilterVisible;

        public bool SQFilterVisible
        {
            get { return sqfilterVisible; }
            set
            {
                if (sqfilterVisible == value)
                    return;
                sqfilterVisible = value;
                RaisePropertyChanged("SQFilterVisible");
            }
        }

        /// <summary>
        /// Business-circle options. The constructor places one entry with Id -1 first, and
        /// LoadFilter appends the circles from the server after it.
        /// </summary>
        private ObservableCollection<PivotItemModel> sqfilterList;
        public ObservableCollection<PivotItemModel> SQFilterList
        {
            get { return sqfilterList; }
            set
            {
                if (object.Equals(sqfilterList, value))
                    return;
                sqfilterList = value;
                RaisePropertyChanged("SQFilterList");
            }
        }

        private bool priceFilterVisible;
        public bool PriceFilterVisible
        {
            get { return priceFilterVisible; }
            set
            {
                if (priceFilterVisible == value)
                    return;
                priceFilterVisible = value;
                RaisePropertyChanged("PriceFilterVisible");
            }
        }

        private Command customepriceCommand;
        public Command CustomePriceCommand
        {
            get { return customepriceCommand; }
            set
            {
                if (object.Equals(customepriceCommand, value))
                    return;
                customepriceCommand = value;
                RaisePropertyChanged("CustomePriceCommand");
            }
        }

        /// <summary>
        /// Raw text from the minimum-price entry. It is validated and parsed only when
        /// CustomePriceCommand runs.
        /// </summary>
        private string lowPrice;

        public string LowPrice
        {
            get { return lowPrice; }
            set
            {
                if (string.Equals(lowPrice, value))
                    return;

                this.lowPrice = value;
                this.RaisePropertyChanged("LowPrice");
            }
        }
        private string highPrice;

        public string HighPrice
        {
            get { return highPrice; }
            set
            {
                if (string.Equals(highPrice, value))
                    return;

                this.highPrice = value;
                this.RaisePropertyChanged("HighPrice");
            }
        }
        /// <summary>
        /// Preset price ranges for the current property type, rebuilt by SetDataByHouse. Its Count
        /// sets the price panel height.
        /// </summary>
        private ObservableCollection<PivotItemModel> pricefilterList;
        public ObservableCollection<PivotItemModel> PriceFilterList
        {
            get { return pricefilterList; }
            set
            {
                if (object.Equals(pricefilterList, value))
                    return;
                pricefilterList = value;
                RaisePropertyChanged("PriceFilterList");
            }
        }



        private bool morefilterVisible;
        public bool MoreFilterVisible
        {
            get { return morefilterVisible; }
            set
            {
                if (morefilterVisible == value)
                    return;
                morefilterVisible = value;
                RaisePropertyChanged("MoreFilterVisible");
            }
        }

        private Command tagselectedCommand;

        public Command TagSelectedCommand
        {
            get { return tagselectedCommand; }
            set
            {
                if (object.Equals(tagselectedCommand, value))
                    return;
                tagselectedCommand = value;
                RaisePropertyChanged("TagSelectedCommand");
            }
        }

        /// <summary>
        /// Multi-select tag options. Each MoreFilter carries an IsSelected flag that the view
        /// toggles; MoreFilterHouse reads the flags and Reset clears them.
        /// </summary>
        private ObservableCollection<MoreFilter> taglist;
        public ObservableCollection<MoreFilter> TagList
        {
            get { return taglist; }
            set
            {
                if (object.Equals(taglist, value))
                    return;
                taglist = value;
                RaisePropertyChanged("TagList");
            }
        }
        /// <summary>
        /// Room-type options. SetDataByHouse replaces its contents when the property type title
        /// matches one of two fixed titles.
        /// </summary>
        private ObservableCollection<MoreFilter> hxList;
        public ObservableCollection<MoreFilter> HXList
        {
            get { return hxList; }
            set
            {
                if (object.Equals(hxList, value))
                    return;
                hxList = value;
                RaisePropertyChanged("HXList");
            }
        }

        private ObservableCollection<MoreFilter> xzList;
        public ObservableCollection<MoreFilter> XZList
        {
            get { return xzList; }
            set
            {
                if (object.Equals(xzList, value))
                    return;
                xzList = value;
                RaisePropertyChanged("XZList");
            }
        }

        /// <summary>
        /// Days-to-opening buckets. Each entry carries a LowDate and HighDate range, and
        /// MoreFilterHouse uses only the first selected bucket.
        /// </summary>
        private ObservableCollection<MoreFilter> kpList;

        public ObservableCollection<MoreFilter> KPList
        {
            get { return kpList; }
            set
            {
                if (object.Equals(kpList, value))
                    return;
                kpList = value;
                RaisePropertyChanged("KPList");
            }
        }

        private ObservableCollection<MoreFilter> areaList;
        public ObservableCollection<MoreFilter> AreaList
        {
            get { return areaList; }
            set
            {
                if (object.Equals(areaList, value))
                    return;
                areaList = value;
                RaisePropertyChanged("AreaList");
            }
        }

        private ObservableCollection<MoreFilter> cqList;
        public ObservableCollection<MoreFilter> CQList
        {
            get { return cqList; }
            set
            {
                if (object.Equals(cqList, value))
                    return;
                cqList = value;
                RaisePropertyChanged("CQList");
            }
        }

        private ObservableCollection<MoreFilter> decorationsList;
        public ObservableCollection<MoreFilter> DecorationsList
        {
            get { return decorationsList; }
            set
            {
                if (object.Equals(decorationsList, value))
                    return;
                decorationsList = value;
                RaisePropertyChanged("DecorationsList");
            }
        }

        private ObservableCollection<MoreFilter> buildTypeList;
        public ObservableCollection<MoreFilter> BuildTypeList
        {
            get { return buildTypeList; }
            set
            {
                if (object.Equals(buildTypeList, value))
                    return;
                buildTypeList = value;
                RaisePropertyChanged("BuildTypeList");
            }
        }

        private Command refreshBtnCommand;
        public Command RefreshBtnCommand
        {
            get { return refreshBtnCommand; }
            set
            {
                if (object.Equals(refreshBtnCommand, value))
                    return;
                refreshBtnCommand = value;
                RaisePropertyChanged("RefreshBtnCommand");
            }
        }
        /// <summary>
        /// Shows the retry button. LoadNewHouseData sets it true only in the no-network state and
        /// false when the reply has no items.
        /// </summary>
        private bool isrefreshbtn;
        public bool isRefreshBtn
        {
            get { return isrefreshbtn; }
            set
            {
                if (isrefreshbtn == value)
                    return;
                isrefreshbtn = value;
                RaisePropertyChanged("isRefreshBtn");
            }
        }
        /// <summary>
        /// Shows the empty-state layout, using the image and text in nullListImageSource and
        /// nullListLabelText.
        /// </summary>
        private bool isnulllayout;
        public bool isNullLayout
        {
            get { return isnulllayout; }
            set
            {
                if (isnulllayout == value)
                    return;
                isnulllayout = value;
                RaisePropertyChanged("isNullLayout");
            }
        }
        private string nulllistlabeltext;
        public string nullListLabelText
        {
            get { return nulllistlabeltext; }
            set
            {
                if (string.Equals(nulllistlabeltext, value))
                    return;
                nulllistlabeltext = value;
                RaisePropertyChanged("nullListLabelText");
            }
        }
        /// <summary>
        /// Shows the list view. LoadNewHouseData sets it false whenever it switches to the
        /// empty-state layout.
        /// </summary>
        private bool isNewHouseListShow;
        public bool isNewHouseList
        {
            get { return isNewHouseListShow; }
            set
            {
                if (isNewHouseListShow == value)
                    return;
                isNewHouseListShow = value;
                RaisePropertyChanged("isNewHouseList");
            }
        }

        private ImageSource nullListimagesource;

        public ImageSource nullListImageSource
        {
            get { return nullListimagesource; }
            set
            {
                if (object.Equals(nullListimagesource, value))
                    return;
                nullListimagesource = value;
                RaisePropertyChanged("nullListImageSource");
            }
        }
        #endregion

        #region constructor

        /// <summary>
        /// Service used by LoadFilter for filter metadata and by LoadNewHouseData for list pages.
        /// </summary>
        private INewHouseService _newHouseService;
        /// <summary>
        /// Sets the starting view flags and creates every option collection empty, so that later
        /// Add, Clear and Reset calls never meet a null list. RefreshCommand, IsNewCommand and
        /// RefreshBtnCommand all run the same Refresh method.
        /// </summary>
        public NewHousePageModel(INewHouseService newHouseService)
            : base()
        {
            isNullLayout = false;
            NewHouseRefreash = true;
            NewHouseCountVisible = true;
            _newHouseService = newHouseService;

            ReturnCommand = new Command(Return);
            NavigationVisible = true;

            HouseFilterList = new ObservableCollection<PivotItemModel>();
            SQFilterList = new ObservableCollection<PivotItemModel>();
            PriceFilterList = new ObservableCollection<PivotItemModel>();
            CustomePriceCommand = new Command(CustomePriceFilter);



            TagList = new ObservableCollection<MoreFilter>();
            HXList = new ObservableCollection<MoreFilter>();
            XZList = new ObservableCollection<MoreFilter>();
            KPList = new ObservableCollection<MoreFilter>();
            AreaList = new ObservableCollection<MoreFilter>();
            CQList = new ObservableCollection<MoreFilter>();
            DecorationsList = new ObservableCollection<MoreFilter>();
            BuildTypeList = new ObservableCollection<MoreFilter>();

            BgCommand = new Command(BgSelected);
            BgVisible = false;
            ResetCommand = new Command(Reset);
            OKCommand = new Command(MoreFilterHouse);
            RefreshCommand = new Command(Refresh);
            IsNewCommand = new Command(Refresh);
            HistoryCommand = new Command(GoHistory);
            NewHouseList = new ObservableCollection<NewHouseData>();
            SearchCommand = new Command(SearchCommandFunction);
            // The Id -1 entry acts as the unrestricted choice: BusinessCircleFilter writes 0
            // instead of -1 to businessCircleId. It is added once here because LoadFilter only
            // appends.
            SQFilterList.Add(new PivotItemModel
            {
                Title = "不限",
                Id = -1
            });
            RefreshBtnCommand = new Command(Refresh);
        }

        /// <summary>
        /// Hides the overlay, the container, and the business-circle, price and "more" panels. It
        /// leaves filter values and tab highlights unchanged.
        /// </summary>
        private void BgSelected(object obj)
        {
            BgVisible = false;
            SQFilterVisible = false;
            PriceFilterVisible = false;
            MoreFilterVisible = false;
            FilterIsVisible = false;
        }

        /// <summary>
        /// Pops this page non-modally with animation and passes back a MiniShopReturn with Index 1
        /// as the returned data.
        /// </summary>
        private void Return(object obj)
        {
            var miniShopReturnIndex = new Models.MimShopModel.MiniShopReturn() { Index = 1 };
            CoreMethods.PopPageModel(miniShopReturnIndex, false, true);
        }
        #endregion
        /// <summary>
        /// An async void override. It builds the four tabs with tab 0 highlighted, sets the initial
        /// panel height to 184 and creates an all-zero DefaultFilter. It then shows the busy
        /// indicator, awaits LoadFilter and the first page load, and hides the indicator.
        /// LoadFilter must finish first because it sets propertyTypeId to the first server type
        /// before the first list request is sent.
        /// </summary>
        public override async void Init(object initData)
        {
            base.Init(initData);


            FilterList = new ObservableCollection<PivotItemModel>();
            FilterList.Add(new PivotItemModel() { Title = "住宅", Index = 0, SelectedImage = "selected.png", SelectedColor = Color.FromHex("#ffa509") });
            FilterList.Add(new PivotItemModel() { Title = "商圈", Index = 1, SelectedImage = "unselected.png" });
            FilterList.Add(new PivotItemModel() { Title = "均价", Index = 2, SelectedImage = "unselected.png" });
            FilterList.Add(new PivotItemModel() { Title = "更多", Index = 3, SelectedImage = "unselected.png" });
            FilterIsVisible = false;
            FilterLayoutHeight = 184;

            // Zero is the value the unrestricted choices write back, and each list holds a single
            // 0, so the first request carries no restriction in any dimension.
            DefaultFilter = new Filter
            {
                propertyTypeId = 0,
                businessCircleId = 0,
                priceRangeId = 0,
                tags = new List<int> { 0 },
                roomTypes = new List<int> { 0 },
                saleStatus = new List<int> { 0 },
                areaRanges = new List<int> { 0 },
                yearLimits = new List<int> { 0 },
                floorTypes = new List<int> { 0 },
                decorationTypes = new List<int> { 0 }

            };

            // The busy indicator is shown on the UI thread before the two loads start.
            Device.BeginInvokeOnMainThread(() =>
            {
                ShowBusyIndicator("加载中");
            });

            // LoadFilter catches its own exceptions, so a failed metadata request still lets the
            // house list load.
            await LoadFilter();

            // clear is true and IsFirst is true, so LoadNewHouseData shows neither the
            // pull-to-refresh spinner nor the paging footer; the busy indicator covers this first
            // load.
            await LoadNewHouseData(0, true, true);

            Device.BeginInvokeOnMainThread(() =>
            {
                HideBusyIndicator();
            });

        }

        /// <summary>
        /// Fetches the filter metadata once and fills the option lists. The first property type
        /// becomes the default, and its dependent price, area and floor lists are built. It returns
        /// early when CheckNetWork(true) reports no connection. Any exception is swallowed, which
        /// can leave lists partly filled.
        /// </summary>
        private async Task LoadFilter()
        {
            try
            {
                var lockResult = await CheckNetWork(true);
                if (!lockResult)
                {
                    return;
                }
                _result = new HouseFilter();
                _result = await _newHouseService.GetHouseFilter();
                ObservableCollection<PivotItemModel> housetypelist = new ObservableCollection<PivotItemModel>();
                if (_result.types != null && _result.types.items != null && _result.types.items.Count > 0)
                {
                    for (int i = 0; i < _result.types.items.Count; i++)
                    {
                        var item = _result.types.items[i];

                        // The first type is drawn orange and the others dark grey, matching the
                        // default selection made right after the loop.
                        if (i == 0)
                        {
                            housetypelist.Add(new PivotItemModel
                            {
                                Title = item.name,
                                Id = item.id,
                                SelectedColor = Color.FromHex("#ffa509")
                            });
                        }
                        else
                        {
                            housetypelist.Add(new PivotItemModel
                            {
                                Title = item.name,
                                Id = item.id,
                                SelectedColor = Color.FromHex("#333333")
                            });
                        }
                    }
                    HouseFilterList = housetypelist;
                    // Id is nullable, so .Value requires the first server type to carry an id;
                    // that id becomes the property type of the first list request.
                    DefaultFilter.propertyTypeId = HouseFilterList.FirstOrDefault().Id.Value;
                    // The fixed first-tab title is passed here rather than the server's type name,
                    // so SetDataByHouse chooses its room-type list from that title.
                    SetDataByHouse(new PivotItemModel { Title = "住宅", Index = 0, Id = HouseFilterList.FirstOrDefault().Id.Value });
                }

                // Circles are appended after the Id -1 entry the constructor added, so that entry
                // stays first.
                if (_result.businessCircles != null && _result.businessCircles.items != null && _result.businessCircles.items.Count > 0)
                {
                    foreach (var item in _result.businessCircles.items)
                    {
                        SQFilterList.Add(new PivotItemModel
                        {
                            Title = item.name,
                            Id = item.id
                        });
                    }
                }

                // Index records each option's position, and Id is what MoreFilterHouse later sends
                // as saleStatus.
                if (_result.status != null && _result.status.items != null && _result.status.items.Count > 0)
                {
                    for (int i = 0; i < _result.status.items.Count; i++)
                    {
                        var item = _result.status.items[i];
                        XZList.Add(new MoreFilter()
                        {
                            Title = item.name,
                            IsSelected = false,
                            Index = i,
                            Id = item.id
                        });
                    }
                }

                // Three fixed opening-date buckets share their boundaries. For example, choosing
                // the middle one sends daysToOpenLow 15 and daysToOpenHight 30 through
                // MoreFilterHouse.
                KPList.Add(new MoreFilter
                {
                    Title = "15天以内",
                    IsSelected = false,
                    Index = 0,
                    LowDate = 0,
                    HighDate = 15
                });

                KPList.Add(new MoreFilter
                {
                    Title = "15-30天",
                    IsSelected = false,
                    Index = 1,
                    LowDate = 15,
                    HighDate = 30
                });

                KPList.Add(new MoreFilter
                {
                    Title = "30天以上",
                    IsSelected = false,
                    Index = 2,
                    LowDate = 30,
                    HighDate = 9999
                });

                // Tag options take their title from item.value, while the other lists use
                // item.name.
                if (_result.tags != null && _result.tags.items != null)
                {
                    for (int i = 0; i < _result.tags.items.Count; i++)
                    {
                        var item = _result.tags.items[i];
                        TagList.Add(new MoreFilter
                        {
                            Title = item.value,
                            IsSelected = false,
                            Index = i,
                            Id = item.id
                        });
                    }
                }

                if (_result.decorations != null && _result.decorations.items != null)
                {
                    if (_result.decorations != null && _result.decorations.items != null)
                    {
                        for (int i = 0; i < _result.decorations.items.Count; i++)
                        {
                            var item = _result.decorations.items[i];
                            DecorationsList.Add(new MoreFilter
                            {
                                Title = item.name,
                                Id = item.id,
                                IsSelected = false,
                                Index = i
                            });
                        }
                    }
                }

                // Each build-year option's title is the year number followed by a fixed suffix.
                if (_result.years != null && _result.years.items != null)
                {
                    if (_result.years != null && _result.years.items != null)
                    {
                        for (int i = 0; i < _result.years.items.Count; i++)
                        {
                            var item = _result.years.items[i];
                            CQList.Add(new MoreFilter
                            {
                                Title = item.year + "年",
                                Id = item.id,
                                IsSelected = false,
                                Index = i
                            });
                        }
                    }
                }
            }
            catch (Exception)
            {
                // ignored
            }
        }

        /// <summary>
        /// Clears IsSelected on every option in the eight "more" lists. DefaultFilter is not
        /// touched, so filters already applied stay in effect until OKCommand runs MoreFilterHouse
        /// again. Only item properties change, so the lazy Where enumeration is not disturbed.
        /// </summary>
        private void Reset()
        {
            foreach (var t in TagList.Where(x => x.IsSelected))
            {
                t.IsSelected = false;
            }

            foreach (var t in HXList.Where(x => x.IsSelected))
            {
                t.IsSelected = false;
            }

            foreach (var t in XZList.Where(x => x.IsSelected))
            {
                t.IsSelected = false;
            }

            foreach (var t in KPList.Where(x => x.IsSelected))
            {
                t.IsSelected = false;
            }

            foreach (var t in AreaList.Where(x => x.IsSelected))
            {
                t.IsSelected = false;
            }

            foreach (var t in CQList.Where(x => x.IsSelected))
            {
                t.IsSelected = false;
            }

            foreach (var t in DecorationsList.Where(x => x.IsSelected))
            {
                t.IsSelected = false;
            }

            foreach (var t in BuildTypeList.Where(x => x.IsSelected))
            {
                t.IsSelected = false;
            }

            foreach (var t in KPList.Where(x => x.IsSelected))
            {
                t.IsSelected = false;
            }
        }

        /// <summary>
        /// Toggles the panel for the tapped tab. Opening a panel highlights its tab and greys the
        /// other three through ChangeOther; closing it greys only that tab. Each branch hides the
        /// other panels, so at most one panel stays visible, and FilterIsVisible and BgVisible
        /// follow it. Heights give each row 46 units: 5 business circles give 5*45+5 = 230, and 4
        /// price ranges give 4*45+4+55 = 239, the extra 55 leaving room for the custom price row.
        /// An Index outside 0 to 3 changes nothing.
        /// </summary>
        public void FilterSelect(PivotItemModel item)
        {
            switch (item.Index)
            {
                case 0:
                    if (HouseFilterVisible)
                    {
                        HouseFilterVisible = false;

                        Change(item, Color.FromHex("#333333"), "unselected.png");
                    }
                    else
                    {
                        HouseFilterVisible = true;
                        Change(item, Color.FromHex("#ffa509"), "selected.png");

                        ChangeOther(item);
                    }

                    SQFilterVisible = false;
                    PriceFilterVisible = false;
                    MoreFilterVisible = false;
                    FilterIsVisible = HouseFilterVisible;
                    BgVisible = FilterIsVisible;

                    FilterLayoutHeight = HouseFilterList.Count * 45 + HouseFilterList.Count;
                    break;
                case 1:
                    FilterLayoutHeight = SQFilterList.Count * 45 + SQFilterList.Count;
                    if (SQFilterVisible)
                    {
                        SQFilterVisible = false;

                        Change(item, Color.FromHex("#333333"), "unselected.png");
                    }
                    else
                    {
                        SQFilterVisible = true;
                        Change(item, Color.FromHex("#ffa509"), "selected.png");
                        ChangeOther(item);
                    }
                    HouseFilterVisible = false;
                    PriceFilterVisible = false;
                    MoreFilterVisible = false;
                    FilterIsVisible = SQFilterVisible;
                    BgVisible = FilterIsVisible;
                    break;
                case 2:
                    FilterLayoutHeight = PriceFilterList.Count * 45 + PriceFilterList.Count + 55;
                    if (PriceFilterVisible)
                    {
                        PriceFilterVisible = false;

                        Change(item, Color.FromHex("#333333"), "unselected.png");
                    }
                    else
                    {
                        PriceFilterVisible = true;
                        Change(item, Color.FromHex("#ffa509"), "selected.png");
                        ChangeOther(item);
                    }
                    HouseFilterVisible = false;
                    MoreFilterVisible = false;
                    SQFilterVisible = false;
                    FilterIsVisible = PriceFilterVisible;
                    BgVisible = FilterIsVisible;
                    break;
                case 3:
                    HouseFilterVisible = false;
                    SQFilterVisible = false;
                    PriceFilterVisible = false;
                    if (MoreFilterVisible)
                    {
                        MoreFilterVisible = false;

                        Change(item, Color.FromHex("#333333"), "unselected.png");
                    }
                    else
                    {
                        MoreFilterVisible = true;
                        Change(item, Color.FromHex("#ffa509"), "selected.png");
                        ChangeOther(item);
                    }
                    FilterIsVisible = MoreFilterVisible;
                    BgVisible = FilterIsVisible;

                    // The "more" panel uses the full height of the main page instead of a per-row
                    // height.
                    FilterLayoutHeight = Application.Current.MainPage.Height;
                    break;
            }
        }

        /// <summary>
        /// Greys every tab whose Index differs from the tapped one, leaving the tapped tab as the
        /// only highlighted header.
        /// </summary>
        private void ChangeOther(PivotItemModel item)
        {
            foreach (PivotItemModel i in FilterList)
            {
                if (i.Index != item.Index)
                {
                    Change(i, Color.FromHex("#333333"), "unselected.png");
                }
            }
        }
        /// <summary>
        /// Sets the tab text colour and indicator image together, so both always show the same
        /// state.
        /// </summary>
        private static void Change(PivotItemModel item, Color color, string image)
        {
            item.SelectedColor = color;
            item.SelectedImage = image;
        }

        /// <summary>
        /// Reloads page 0, replacing the list. IsFirst is false, so the pull-to-refresh indicator
        /// is set during the load. Three commands run this method.
        /// </summary>
        private async void Refresh()
        {
            NewHouseCountVisible = false;
            await LoadNewHouseData(0, true, false);
        }

        /// <summary>
        /// Called while the price panel's keyboard is showing. It first applies the normal
        /// price-panel height. On iOS it then switches to a fixed height for three recognised
        /// device type strings from IDeviceTypServer; any other string keeps the computed height.
        /// </summary>
        public void KeyBordInputting()
        {
            FilterLayoutHeight = PriceFilterList.Count * 45 + PriceFilterList.Count + 55;

            if (Device.RuntimePlatform == Device.iOS)
            {
                var deviceTypeServer = FreshIOC.Container.Resolve<IDeviceTypServer>();
                var deviceTypeStr = deviceTypeServer.GetDeviceTypeStrFunc();
                if (deviceTypeStr == "IPHONE_SIZE_4.0")
                {
                    FilterLayoutHeight = 205;
                }
                else if (deviceTypeStr == "IPHONE_SIZE_4.7")
                {
                    FilterLayoutHeight = 300;
                }
                else if (deviceTypeStr == "IPHONE_SIZE_5.5")
                {
                    FilterLayoutHeight = 355;
                }
            }
        }


        /// <summary>
        /// Restores the row-based price panel height, the same value FilterSelect uses for tab 2.
        /// </summary>
        public void KeyBoardHidden()
        {
            FilterLayoutHeight = PriceFilterList.Count * 45 + PriceFilterList.Count + 55;

        }
        /// <summary>
        /// Loads one page using DefaultFilter. clear with !IsFirst starts the pull-to-refresh
        /// spinner; !clear with !IsFirst shows the "loading" footer for paging; the IsFirst cases
        /// show neither. The old rows are cleared only after the reply arrives, so they stay on
        /// screen while the request runs. Each item becomes a NewHouseData row with its own
        /// commands. Afterwards the footer, spinner and empty-state flags are set from the result.
        /// </summary>
        public async Task LoadNewHouseData(int pageIndex, bool clear, bool IsFirst)
        {
            // Set only on the no-network path, so the final empty-list block keeps the no-network
            // message instead of replacing it.
            bool offline = false;
            try
            {
                isNullLayout = false;
                if (clear && !IsFirst)
                {
                    NewHouseRefreash = true;
                }
                else
                {
                    if (!clear && !IsFirst)
                    {
                        IsFooterShow = true;
                        FooterLabel = "加载中...";
                    }
                }
                var lockResult = await CheckNetWork(true);
                if (lockResult)
                {
                    RootnewHouse newhouseresult;
                    // The request always carries the current DefaultFilter, so every handler that
                    // changes the filter must do so before calling this method.
                    var tempresult = await _newHouseService.GetNewHouse(pageIndex, DefaultFilter);
                    newhouseresult = tempresult;
                    // Appending without clear is what lets later pages add to earlier ones.
                    if (clear)
                    {
                        NewHouseList.Clear();
                    }
                    if (newhouseresult.items != null)
                    {
                        // An empty items list skips this block; the empty-state block at the end
                        // of the method then handles it.
                        if (newhouseresult.items.Count > 0)
                        {
                            isNewHouseList = true;
                            isNullLayout = false;
                            foreach (var item in newhouseresult.items)
                            {
                                var housearea = "";
                                // item.areas must not be null. For example, [89, 120, 95] gives
                                // "89 - 120m²", [89] gives "89m²", and an empty list leaves the
                                // text empty.
                                if (item.areas.Count != 0)
                                {
                                    if (item.areas.Count == 1)
                                    {
                                        housearea = string.Format("{0}m²", item.areas[0]); ;
                                    }
                                    else
                                    {
                                        housearea = string.Format("{0} - {1}m²", item.areas.Min(), item.areas.Max());
                                    }
                                }

                                string detail = string.Format("{0}", housearea);
                                if (item.propertyType == "商铺" || item.propertyType == "写字楼")
                                {
                                    detail = housearea;
                                }

                                string tag1 = "";
                                string tag2 = "";
                                // tag1 keeps the first tag and tag2 ends up with the last one. For
                                // example, ["a", "b", "c"] gives tag1 "a" and tag2 "c"; a single
                                // tag leaves tag2 empty.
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
                                // Uses a bundled placeholder image when there is no URL. The
                                // business circle is appended to the name through GetBusnissName,
                                // so the name "A" with the circle "B" becomes "A-[B]".
                                var newhousedata = new NewHouseData
                                {
                                    HouseImage = string.IsNullOrEmpty(item.imageUrl) ? ImageSource.FromFile("placeholderImg.jpg") : ImageSource.FromUri(new Uri(item.imageUrl)),
                                    HouseName = string.IsNullOrEmpty(item.name) ? "未知" : item.name + GetBusnissName(item.businessCircle),
                                    Tag1 = tag1,
                                    Tag2 = tag2,
                                    HousePrice = string.IsNullOrEmpty(item.price) ? "暂无价格" : string.Format("{0}元/m²", item.price),
                                    HouseType = string.IsNullOrEmpty(item.propertyType) ? "未知" : item.propertyType,
                                    HouseDetail = string.IsNullOrEmpty(detail) ? "" : detail,
                                    HouseStatus = item.status,
                                    HouseId = item.id
                                };
                                // Replaces the price set in the initializer: a price of "0" shows
                                // the same no-price text as an empty one, and any other value is
                                // shown per square metre.
                                if (!string.IsNullOrEmpty(item.price))
                                {
                                    if (item.price == "0")
                                        newhousedata.HousePrice = "暂无价格";
                                    else
                                        newhousedata.HousePrice = string.Format("{0}元/m²", item.price);
                                }
                                else
                                {
                                    newhousedata.HousePrice = "暂无价格";
                                }
                                // Each row gets its own command instances. The view is expected to
                                // pass the row as the parameter, which GoReport and GoHouseDetail
                                // cast back to NewHouseData.
                                newhousedata.ReportCommand = new Command(GoReport);
                                newhousedata.HouseDetailCommand = new Command(GoHouseDetail);
                                NewHouseList.Add(newhousedata);
                            }

                            // Rows were just added, so this resolves to false. When appending, the
                            // count also includes rows from earlier pages.
                            isNullLayout = (NewHouseList.Count == 0) ? true : false;
                        }
                    }
                    else
                    {
                        // A reply without an items list shows the empty-house state with no retry
                        // button.
                        isNewHouseList = false;
                        nullListLabelText = "暂无新房信息!";
                        nullListImageSource = "houseNull.png";


                        isNullLayout = true;
                        isRefreshBtn = false;
                    }

                    // The footer is hidden after each successful request and shown with the
                    // no-data text when the server reports a total of zero.
                    IsFooterShow = false;
                    if (newhouseresult.totalCount == 0)
                    {
                        FooterLabel = "没有数据";
                        IsFooterShow = true;
                    }
                }
                else
                {
                    // No-network state with a retry button. The list is not cleared, so any rows
                    // already loaded remain in NewHouseList.
                    isNewHouseList = false;
                    offline = true;
                    nullListLabelText = "网络未连接,请检查网络设置!";
                    nullListImageSource = "nonetwork.png";


                    isNullLayout = true;
                    isRefreshBtn = true;
                }
            }
            catch (Exception)
            {
                // An exception stops the spinner. Execution then continues to the empty-state
                // check below.
                NewHouseRefreash = false;
            }
            NewHouseRefreash = false;
            // Whenever the list ends up empty, this replaces the texts set above, except after a
            // failed network check, whose no-network message stays.
            if (NewHouseList.Count == 0 && !offline)
            {
                isNewHouseList = false;
                nullListLabelText = "暂无新房信息!";
                nullListImageSource = "houseNull.png";


                isNullLayout = true;
            }
        }

        /// <summary>
        /// Returns "" for a null or empty name, otherwise the name in the form "-[name]" for
        /// appending to the house name.
        /// </summary>
        public string GetBusnissName(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return "";
            }
            else
            {
                return string.Format("-[{0}]", str);
            }
        }

        /// <summary>
        /// Applies a new property type. It closes the panel, empties the lists that depend on the
        /// type, and shows the chosen title on the first tab. It then replaces DefaultFilter, which
        /// drops the business-circle, price and "more" choices, sets only the new type and reloads.
        /// After the load it clears the business-circle highlights and "more" selections, rebuilds
        /// the option lists for the type, and highlights the chosen type by Id.
        /// </summary>
        public async Task HouseTypeFilter(PivotItemModel housetype)
        {
            BgVisible = false;
            HouseFilterVisible = false;
            FilterIsVisible = false;
            // SetDataByHouse only appends, so these lists must be emptied first or the old type's
            // options would stay alongside the new ones.
            PriceFilterList.Clear();
            AreaList.Clear();
            BuildTypeList.Clear();

            FilterList.FirstOrDefault().Title = housetype.Title;
            // A new object is created rather than changing the old one, so the custom price and
            // days-to-open fields return to their defaults as well.
            DefaultFilter = new Filter
            {
                propertyTypeId = 0,
                businessCircleId = 0,
                priceRangeId = 0,
                tags = new List<int> { 0 },
                roomTypes = new List<int> { 0 },
                saleStatus = new List<int> { 0 },
                areaRanges = new List<int> { 0 },
                yearLimits = new List<int> { 0 },
                floorTypes = new List<int> { 0 },
                decorationTypes = new List<int> { 0 }
            };
            DefaultFilter.propertyTypeId = housetype.Id.Value;

            // The dependent option lists are rebuilt only after this await, so the price, area and
            // floor panels are empty while the load runs.
            await LoadNewHouseData(0, true, false);

            foreach (var item in SQFilterList)
            {
                item.SelectedColor = Color.FromHex("#333333");
                item.SelectedBackColor = Color.White;
            }
            // Clears selections in the current room-type list before SetDataByHouse replaces it.
            // For titles outside the two handled ones, the previous room-type options stay in
            // place.
            Reset();
            SetDataByHouse(housetype);

            foreach (var item in HouseFilterList)
            {
                if (item.Id == housetype.Id)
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
        }

        /// <summary>
        /// Records an analytics event, then builds the price, area and floor options for the type
        /// in _result whose id equals housetype.Id; a match must exist. A range with low 0 takes
        /// the "below" title, for example high 8000 gives "8000元以下"; high 999999999 takes the
        /// "above" title; anything else shows "low-high". The room-type list is rebuilt only for
        /// two fixed titles.
        /// </summary>
        private void SetDataByHouse(PivotItemModel housetype)
        {
            UmengAnalytics.TrackEvent("新房列表-住宅");

            // The Id -1 entry is the unrestricted price choice; PriceFilter writes priceRangeId 0
            // for it.
            PriceFilterList.Add(new PivotItemModel
            {
                Title = "不限",
                Id = -1
            });
            var pricelist = _result.types.items.Where(x => x.id == housetype.Id).FirstOrDefault().priceRanges;
            foreach (var item in pricelist)
            {
                var lowprice = item.low;
                var highprice = item.high;
                if (lowprice == 0)
                {
                    PriceFilterList.Add(new PivotItemModel
                    {
                        Title = string.Format("{0}元以下", highprice),
                        Id = item.id
                    });
                }
                else if (highprice == 999999999)
                {
                    PriceFilterList.Add(new PivotItemModel
                    {
                        Title = string.Format("{0}元以上", lowprice),
                        Id = item.id
                    });
                }
                else
                {
                    PriceFilterList.Add(new PivotItemModel
                    {
                        Title = string.Format("{0}-{1}", lowprice, highprice),
                        Id = item.id
                    });
                }
            }

            // Area ranges use the same three title forms as prices, with a square-metre unit, and
            // Index records each one's position.
            var areaitem = _result.types.items.Where(x => x.id == housetype.Id).FirstOrDefault().areas;
            for (int i = 0; i < areaitem.items.Count; i++)
            {
                var item = areaitem.items[i];

                if (item.low == 0)
                {
                    AreaList.Add(new MoreFilter()
                    {
                        Title = string.Format("{0}m²以下", item.high),
                        Id = item.id,
                        IsSelected = false,
                        Index = i
                    });
                }
                else if (item.high == 999999999)
                {
                    AreaList.Add(new MoreFilter()
                    {
                        Title = string.Format("{0}m²以上", item.low),
                        Id = item.id,
                        IsSelected = false,
                        Index = i
                    });
                }
                else
                {
                    AreaList.Add(new MoreFilter()
                    {
                        Title = string.Format("{0}-{1}m²", item.low, item.high),
                        Id = item.id,
                        IsSelected = false,
                        Index = i
                    });
                }

            }

            // Floor-type options take the server names unchanged.
            var floortype = _result.types.items.Where(x => x.id == housetype.Id).FirstOrDefault().floors;
            for (int i = 0; i < floortype.items.Count; i++)
            {
                var item = floortype.items[i];
                BuildTypeList.Add(
                    new MoreFilter
                    {
                        Title = item.name,
                        Id = item.id,
                        IsSelected = false,
                        Index = i
                    });
            }

            // The Ids below are what MoreFilterHouse sends as roomTypes; for example, selecting
            // the second and fourth entries sends [2, 4].
            if (housetype.Title == "住宅")
            {
                HXList.Clear();

                HXList.Add(new MoreFilter()
                {
                    Title = "1居",
                    Id = 1,
                    IsSelected = false,
                    Index = 0
                });
                HXList.Add(new MoreFilter()
                {
                    Title = "2居",
                    Id = 2,
                    IsSelected = false,
                    Index = 1
                });
                HXList.Add(new MoreFilter()
                {
                    Title = "3居",
                    Id = 3,
                    IsSelected = false,
                    Index = 2
                });
                HXList.Add(new MoreFilter()
                {
                    Title = "4居",
                    Id = 4,
                    IsSelected = false,
                    Index = 3
                });
                HXList.Add(new MoreFilter()
                {
                    Title = "5居以上",
                    Id = 5,
                    IsSelected = false,
                    Index = 4
                });
            }
            else if (housetype.Title == "别墅")
            {
                // This title uses its own grouped room counts, with Ids 5, 8 and 9.
                HXList.Clear();
                HXList.Add(new MoreFilter()
                {
                    Title = "3-5居",
                    Id = 5,
                    IsSelected = false,
                    Index = 0
                });
                HXList.Add(new MoreFilter()
                {
                    Title = "6-8居",
                    Id = 8,
                    IsSelected = false,
                    Index = 1
                });
                HXList.Add(new MoreFilter()
                {
                    Title = "8居以上",
                    Id = 9,
                    IsSelected = false,
                    Index = 2
                });
            }

        }

        /// <summary>
        /// An async void handler. It closes the business-circle panel, highlights the entry with
        /// the chosen Id and greys the others, maps Id -1 to 0, and reloads page 0 with the list
        /// cleared. All other DefaultFilter fields are kept.
        /// </summary>
        public async void BusinessCircleFilter(PivotItemModel businessCircle)
        {
            UmengAnalytics.TrackEvent("新房列表-商圈");
            SQFilterVisible = false;
            FilterIsVisible = false;
            BgVisible = false;

            businessCircle.SelectedColor = Color.FromHex("#ffa509");
            businessCircle.SelectedBackColor = Color.FromHex("#eeeeee");

            foreach (var item in SQFilterList)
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

            if (businessCircle.Id == -1)
            {
                DefaultFilter.businessCircleId = 0;
            }
            else
            {
                DefaultFilter.businessCircleId = businessCircle.Id.Value;
            }
            await LoadNewHouseData(0, true, false);
        }

        /// <summary>
        /// Applies a preset price range. The custom bounds are set to 0 so only the range Id
        /// restricts price, and -1 is mapped to 0. The panel is then closed and page 0 is reloaded
        /// with the list cleared.
        /// </summary>
        public async void PriceFilter(PivotItemModel priceItem)
        {
            UmengAnalytics.TrackEvent("新房列表-均价");
            PriceFilterVisible = false;
            FilterIsVisible = false;
            BgVisible = false;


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

            if (priceItem.Id == -1)
            {
                DefaultFilter.priceRangeId = 0;
            }
            else
            {
                DefaultFilter.priceRangeId = priceItem.Id.Value;
            }
            DefaultFilter.customPriceLow = 0;
            DefaultFilter.customPriceHigh = 0;

            await LoadNewHouseData(0, true, false);
        }

        /// <summary>
        /// Applies typed price bounds. The ^[0-9]*$ pattern rejects signs, spaces and decimals, and
        /// int.TryParse rejects values beyond the int range. Only "3000" as the minimum sends 3000
        /// to 999999999; only "8000" as the maximum sends 0 to 8000; "8000" and "3000" together are
        /// rejected because the minimum must be below the maximum. Each alert path returns early,
        /// so KeyBoardHidden runs only after a successful load. The overlay and preset highlights
        /// are cleared even when validation fails.
        /// </summary>
        public async void CustomePriceFilter()
        {
            BgVisible = false;
            foreach (var item in PriceFilterList)
            {
                item.SelectedColor = Color.FromHex("#333333");
                item.SelectedBackColor = Color.White;
            }

            if (string.IsNullOrEmpty(LowPrice) && string.IsNullOrEmpty(HighPrice))
            {
                // The alert is not awaited, so the method returns while the dialog is still
                // showing.
                CoreMethods.DisplayAlert("", "请填写价格", "确认");
                return;
            }
            else if (!string.IsNullOrEmpty(LowPrice) && string.IsNullOrEmpty(HighPrice))
            {

                var regex = new System.Text.RegularExpressions.Regex("^[0-9]*$");

                var matchLow = regex.Match(LowPrice);

                int lowValue;
                if (matchLow.Success && int.TryParse(LowPrice, out lowValue))
                {
                    PriceFilterVisible = false;
                    FilterIsVisible = false;
                    // priceRangeId is set to 0 so the preset range does not also restrict the
                    // query.
                    DefaultFilter.priceRangeId = 0;
                    DefaultFilter.customPriceLow = lowValue;
                    DefaultFilter.customPriceHigh = 999999999;

                    await LoadNewHouseData(0, true, false);
                }
                else
                {
                    CoreMethods.DisplayAlert("", "请输入正确的数字", "确认");
                    return;
                }
            }
            else if (string.IsNullOrEmpty(LowPrice) && !string.IsNullOrEmpty(HighPrice))
            {

                var regex = new System.Text.RegularExpressions.Regex("^[0-9]*$");

                var matchHigh = regex.Match(HighPrice);
                int highValue;
                if (matchHigh.Success && int.TryParse(HighPrice, out highValue))
                {

                    PriceFilterVisible = false;
                    FilterIsVisible = false;
                    DefaultFilter.priceRangeId = 0;
                    DefaultFilter.customPriceLow = 0;
                    DefaultFilter.customPriceHigh = highValue;
                    await LoadNewHouseData(0, true, false);
                }
                else
                {
                    CoreMethods.DisplayAlert("", "请输入正确的数字", "确认");
                    return;
                }
            }
            else
            {
                var regex = new System.Text.RegularExpressions.Regex("^[0-9]*$");
                var matchLow = regex.Match(LowPrice);
                var matchHigh = regex.Match(HighPrice);
                int lowValue, highValue;
                if (matchLow.Success && matchHigh.Success && int.TryParse(LowPrice, out lowValue) && int.TryParse(HighPrice, out highValue))
                {
                    if (lowValue >= highValue)
                    {
                        CoreMethods.DisplayAlert("", "最小值必须小于最大值", "确认");
                        return;
                    }
                    PriceFilterVisible = false;
                    FilterIsVisible = false;
                    DefaultFilter.priceRangeId = 0;
                    DefaultFilter.customPriceLow = lowValue;
                    DefaultFilter.customPriceHigh = highValue;
                    await LoadNewHouseData(0, true, false);
                }
                else
                {
                    CoreMethods.DisplayAlert("", "请输入正确的数字", "确认");
                    return;
                }
            }

            KeyBoardHidden();
        }

        /// <summary>
        /// Copies the selected Ids of each "more" list into DefaultFilter. A non-empty selection
        /// replaces the field's list, and an empty one clears the list already there, which also
        /// removes the initial 0. floorTypes always receives the new selection list. Only the first
        /// selected opening bucket is used, and none selected sends 0 and 0. The panels are closed
        /// and the list is reloaded afterwards. Exceptions are swallowed, leaving the panel open.
        /// </summary>
        private async void MoreFilterHouse()
        {
            UmengAnalytics.TrackEvent("新房列表-更多");
            try
            {

                var tagsres = TagList.Where(x => x.IsSelected).Select(x => x.Id).ToList();
                if (tagsres.Count > 0)
                {
                    DefaultFilter.tags = tagsres;
                }
                else
                {
                    DefaultFilter.tags.Clear();
                }

                var roomtypesres = HXList.Where(x => x.IsSelected).Select(x => x.Id).ToList();
                if (roomtypesres.Count > 0)
                {
                    DefaultFilter.roomTypes = roomtypesres;
                }
                else
                {
                    DefaultFilter.roomTypes.Clear();
                }

                var saleStatusres = XZList.Where(x => x.IsSelected).Select(x => x.Id).ToList();
                if (saleStatusres.Count > 0)
                {
                    DefaultFilter.saleStatus = saleStatusres;
                }
                else
                {
                    DefaultFilter.saleStatus.Clear();
                }

                var areaRangesres = AreaList.Where(x => x.IsSelected).Select(x => x.Id).ToList();
                if (areaRangesres.Count > 0)
                {
                    DefaultFilter.areaRanges = areaRangesres;
                }
                else
                {
                    DefaultFilter.areaRanges.Clear();
                }

                var yearLimitsres = CQList.Where(x => x.IsSelected).Select(x => x.Id).ToList();
                if (yearLimitsres.Count > 0)
                {
                    DefaultFilter.yearLimits = yearLimitsres;
                }
                else
                {
                    DefaultFilter.yearLimits.Clear();
                }

                var decorationTypesres = DecorationsList.Where(x => x.IsSelected).Select(x => x.Id).ToList();
                if ((decorationTypesres.Count > 0))
                {
                    DefaultFilter.decorationTypes = decorationTypesres;
                }
                else
                {
                    DefaultFilter.decorationTypes.Clear();
                }

                var floorTypesres = BuildTypeList.Where(x => x.IsSelected).Select(x => x.Id).ToList();
                if (floorTypesres != null)
                {
                    DefaultFilter.floorTypes = floorTypesres;
                }
                else
                {
                    DefaultFilter.floorTypes.Clear();
                }

                var daysToOpen = KPList.Where(x => x.IsSelected).FirstOrDefault();
                if (daysToOpen != null)
                {
                    DefaultFilter.daysToOpenLow = daysToOpen.LowDate;
                    DefaultFilter.daysToOpenHight = daysToOpen.HighDate;
                }
                else
                {

                    DefaultFilter.daysToOpenLow = 0;
                    DefaultFilter.daysToOpenHight = 0;
                }

                BgVisible = false;
                MoreFilterVisible = false;
                FilterIsVisible = false;



                await LoadNewHouseData(0, true, false);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The command parameter is the row. Its HouseId is logged with the analytics event, and
        /// the same row is passed as init data to the report page.
        /// </summary>
        private void GoReport(object item)
        {

            var model = item as NewHouseData;
            var UmengDictionary = new Dictionary<string, string>();
            UmengDictionary.Add("新房编号", model.HouseId.ToString());
            UmengAnalytics.TrackEvent("新房列表-报备按钮", UmengDictionary);
            CoreMethods.PushPageModel<NewHouseReportPageModel>(item, false, Animate);
        }

        /// <summary>
        /// Opens the detail page through the shared PushPageModelUtil instance, passing this page
        /// model and the tapped row.
        /// </summary>
        private void GoHouseDetail(object item)
        {
            var model = item as NewHouseData;
            PushPageModelUtil.GetInstance().NewHouseDetailPageModel(this, model,false);
        }
        /// <summary>
        /// Logs an analytics event and then pushes the history page.
        /// </summary>
        public void GoHistory()
        {
            UmengAnalytics.TrackEvent("新房列表-历史报备");
            CoreMethods.PushPageModel<HistoryPageModel>(Animate);
        }
        /// <summary>
        /// Passes the property-type option whose Id matches the current propertyTypeId, or null
        /// when none matches, as init data to the search page.
        /// </summary>
        private void SearchCommandFunction()
        {
            UmengAnalytics.TrackEvent("新房列表-搜索框");
            var model = HouseFilterList.Where(x => x.Id == DefaultFilter.propertyTypeId).FirstOrDefault();
            CoreMethods.PushPageModel<SearchNewHousePageModel>(model, false, Animate);
        }

        /// <summary>
        /// Static, so a single lock object is shared by every instance of this page model.
        /// </summary>
        public static Object locker = new Object();
    }
}
