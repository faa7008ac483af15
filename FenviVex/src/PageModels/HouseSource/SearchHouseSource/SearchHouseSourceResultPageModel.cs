/*
 * Drives a house-listing results page that shows either sale listings (二手房, TradeTypeNumber 1) or
 * rental listings (出租房, TradeTypeNumber 0), each with four filter tabs (property type, layout,
 * price, area) and a sort list. Init reads the SendParameterModel from the previous page, sets the
 * visible side, styles and locks the tabs through ShouldLockedFilterItem, fills SortList and
 * starts InitHouseSercListVDataFunc. That method fetches both server filter sets, loads page 0
 * through GetRentalHouse or GetSecondHouseSource, and then builds the tab options through
 * GetFilter and SetDataByHouse. Each option handler writes its choice into _secondFilter or
 * _rentalFilter, chosen by _IsSecond, and reloads page 0 with the list cleared. The sale and rent
 * sides keep separate queries, lists and cached filter sets, and _IsSecond, ChooseHouseTypeNum and
 * the two visibility flags are all set whenever the side changes; FilterList must hold its tabs
 * before any load looks up tab 0.
 */
using System;
using Xamarin.Forms;
using System.Linq;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Threading.Tasks;
using FenviVex.Common;
using FenviVex.Models;
using FenviVex.Services;
using FenviVex.PageModels;
using System.Text.RegularExpressions;
using System.Collections.ObjectModel;
using FreshMvvm;
using Plugin.Contacts;
using Plugin.Contacts.Abstractions;
using FenviVex.Models.Comman;
using FenviVex.Models.HouseSourceModel;
using FenviVex.Services.MyHouseAndCustomers;
namespace FenviVex.PageModels.HouseSource.SearchHouseSource
{
    /// <summary>
    /// houseservice 公盘 通用  me.
    /// </summary>
    public class SearchHouseSourceResultPageModel : BasePageModel
    {
        /// <summary>
        /// Title for tab 0, chosen in InitHouseSercListVDataFunc from _model.ReleatyType and
        /// UseType: 住宅, 别墅, 商铺 or 写字楼, with 住宅 for any other type. ShouldLockedFilterItem also
        /// reads it when it styles the locked tab, so its value at that moment becomes the tab's
        /// title.
        /// </summary>
        string _defaultHouseTypeTitleStr = "";
        #region Properties
        private string _topSearchBarText;
        public string TopSearchBarText
        {
            get
            {
                return _topSearchBarText;
            }
            set
            {
                // Ordinal comparison, so assigning an identical string raises nothing and bindings
                // are not refreshed. Every settable property in this class follows this compare,
                // store, raise order; the raise comes after the store, so a handler that reads the
                // property sees the new value.
                if (string.Equals(_topSearchBarText, value, StringComparison.Ordinal))
                    return;
                _topSearchBarText = value;
                RaisePropertyChanged("TopSearchBarText");
            }
        }


        /// <summary>
        /// Rotation of the trade-type switch icon in degrees. It is never reset and only grows:
        /// after three toggles it is 540, which points the same way as 180.
        /// </summary>
        private double _imgVRotation;
        public double ImgVRotation
        {
            get
            {
                return _imgVRotation;
            }
            set
            {
                if (_imgVRotation == value)
                    return;
                _imgVRotation = value;
                RaisePropertyChanged("ImgVRotation");
            }
        }


        /// <summary>
        /// Banner text naming the searched scope, for example 您当前搜索的范围是: 二手房 —— 住宅. Init and the
        /// trade-type toggle write it, and it is shown only while IshowBuildTypeView is true.
        /// </summary>
        private string _buildType;
        public string BuildType
        {
            get
            {
                return _buildType;
            }
            set
            {
                if (string.Equals(_buildType, value, StringComparison.Ordinal))
                    return;
                _buildType = value;
                RaisePropertyChanged("BuildType");
            }
        }


        /// <summary>
        /// The build-type banner is hidden whenever a filter dropdown is open.
        /// </summary>
        public bool IshowBuildTypeView
        {
            get
            {
                return !FilterIsVisible;
            }
        }


        /// <summary>
        /// As Init sets it, this is true on the rent side (TradeTypeNumber 0) and false on the sale
        /// side. DoChaceTypeImgVGerCommandFunc reads it to pick the new side and then flips it.
        /// </summary>
        private bool _isSecondHouse;
        public bool isSecondHouse
        {
            get
            {
                return _isSecondHouse;
            }
            set
            {
                if (_isSecondHouse == value)
                    return;
                _isSecondHouse = value;
                RaisePropertyChanged("isSecondHouse");
            }
        }
        /// <summary>
        /// Kept in step with the visible side only by Init and DoChaceTypeImgVGerCommandFunc;
        /// SecondHandChoose and RentalChoose change the side without touching it.
        /// </summary>
        private int _tradeTypeNumber;
        public int TradeTypeNumber
        {
            get
            {
                return _tradeTypeNumber;
            }
            set
            {
                if (_tradeTypeNumber == value)
                    return;
                _tradeTypeNumber = value;
                RaisePropertyChanged("TradeTypeNumber");
            }
        }

        /// <summary>
        /// Heading text, 二手房 or 出租房. The toggle also copies it into _model.typeStr, so later
        /// banners and the parameters handed back by SearchBarGerCommFunc carry the new side.
        /// </summary>
        private string _topSearchTypeStr;
        public string TopSearchTypeStr
        {
            get
            {
                return _topSearchTypeStr;
            }
            set
            {
                if (string.Equals(_topSearchTypeStr, value, StringComparison.Ordinal))
                    return;
                _topSearchTypeStr = value;
                RaisePropertyChanged("TopSearchTypeStr");
            }
        }

        /// <summary>
        /// This and the other three navigation commands below are created once, in the injected
        /// constructor, and each wraps one of the navigation methods further down.
        /// </summary>
        private Command _cleanImgVGerCommand;
        public Command CleanImgVGerCommand
        {
            get
            {
                return _cleanImgVGerCommand;
            }
            set
            {
                if (object.Equals(_cleanImgVGerCommand, value))
                    return;
                _cleanImgVGerCommand = value;
                RaisePropertyChanged("CleanImgVGerCommand");
            }
        }


        private Command _doChaceTypeImgVGerCommand;
        public Command DoChaceTypeImgVGerCommand
        {
            get
            {
                return _doChaceTypeImgVGerCommand;
            }
            set
            {
                if (object.Equals(_doChaceTypeImgVGerCommand, value))
                    return;
                _doChaceTypeImgVGerCommand = value;
                RaisePropertyChanged("DoChaceTypeImgVGerCommand");
            }
        }

        private Command _goBackImgVGerCommand;
        public Command goBackImgVGerCommand
        {
            get
            {
                return _goBackImgVGerCommand;
            }
            set
            {
                if (object.Equals(_goBackImgVGerCommand, value))
                    return;
                _goBackImgVGerCommand = value;
                RaisePropertyChanged("goBackImgVGerCommand");
            }
        }

        private Command _searchBarGerComm;
        public Command SearchBarGerComm
        {
            get
            {
                return _searchBarGerComm;
            }
            set
            {
                if (object.Equals(_searchBarGerComm, value))
                    return;
                _searchBarGerComm = value;
                RaisePropertyChanged("SearchBarGerComm");
            }
        }

        /// <summary>
        /// 1 for sale and 0 for rent. It is set in the constructor, by each side's load
        /// (InitHouseSercListVDataFunc) and by the tab switches, and read by GoSearchCommandFunc.
        /// </summary>
        private int ChooseHouseTypeNum;

        /// <summary>
        /// Height of the dropdown panel. FilterSelect sets it from the row count of the tab being
        /// opened, and KeyBordInputting and KeyBoardHidden change it while the custom price inputs
        /// are in use.
        /// </summary>
        private double _filterLayoutHeight;
        public double FilterLayoutHeight
        {
            get
            {
                return _filterLayoutHeight;
            }
            set
            {
                if (_filterLayoutHeight == value)
                    return;
                _filterLayoutHeight = value;
                RaisePropertyChanged("FilterLayoutHeight");
            }
        }

        /// <summary>
        /// Set only by FilterSelect when the price tab is tapped, from the price row count alone,
        /// without the extra room added to FilterLayoutHeight for the custom inputs.
        /// </summary>
        private int _priceHeight;
        public int PriceHeight
        {
            get
            {
                return _priceHeight;
            }
            set
            {
                if (_priceHeight == value)
                    return;
                _priceHeight = value;
                RaisePropertyChanged("PriceHeight");
            }
        }
        /// <summary>
        /// True while any of the four filter dropdowns is open. FilterSelect sets it to match the
        /// dropdown it just toggled, and the option handlers and both tab-switch methods set it
        /// false.
        /// </summary>
        private bool _filterIsVisible;
        public bool FilterIsVisible
        {
            get
            {
                return _filterIsVisible;
            }
            set
            {
                if (_filterIsVisible == value)
                    return;
                _filterIsVisible = value;
                // IshowBuildTypeView is derived from FilterIsVisible, so it has to be raised here
                // as well.
                RaisePropertyChanged("IshowBuildTypeView");
                RaisePropertyChanged("FilterIsVisible");
            }
        }

        /// <summary>
        /// The default unit is the sale one. Each side's load (InitHouseSercListVDataFunc),
        /// SecondHandChoose and RentalChoose switch it with the trade type.
        /// </summary>
        private string _unit = "万/套";
        /// <summary>
        /// Price unit text shown with the list. The load sets 万/套 or 元/月 for its side, while
        /// SecondHandChoose sets just 万, so the sale text depends on which of the two ran last.
        /// </summary>
        public string Unit
        {
            get
            {
                return _unit;
            }
            set
            {
                if (string.Equals(_unit, value, StringComparison.Ordinal))
                    return;
                _unit = value;
                RaisePropertyChanged("Unit");
            }
        }

        /// <summary>
        /// Set to the same value as FilterIsVisible whenever FilterSelect toggles a dropdown, and
        /// cleared with it by the option handlers and the tab switches.
        /// </summary>
        private bool _testLayoutIsVisible;
        public bool TestLayoutIsVisible
        {
            get
            {
                return _testLayoutIsVisible;
            }
            set
            {
                if (_testLayoutIsVisible == value)
                    return;
                _testLayoutIsVisible = value;
                RaisePropertyChanged("TestLayoutIsVisible");
            }
        }


        /// <summary>
        /// Open state of the tab 0 dropdown that lists HouseFilterList; FilterSelect toggles it and
        /// HouseTypeFilter closes it.
        /// </summary>
        private bool _houseFilterVisible;
        public bool HouseFilterVisible
        {
            get
            {
                return _houseFilterVisible;
            }
            set
            {
                if (_houseFilterVisible == value)
                    return;
                _houseFilterVisible = value;
                RaisePropertyChanged("HouseFilterVisible");
            }
        }


        /// <summary>
        /// Property-type options for tab 0, rebuilt from _currentFilterResult by GetFilter. Their
        /// Id and UseType are what HouseTypeFilter writes into the query, and their Title is what
        /// SetDataByHouse matches against the server list.
        /// </summary>
        private ObservableCollection<PivotItemModel> _houseFilterList;
        public ObservableCollection<PivotItemModel> HouseFilterList
        {
            get
            {
                return _houseFilterList;
            }
            set
            {
                if (object.Equals(_houseFilterList, value))
                    return;
                _houseFilterList = value;
                RaisePropertyChanged("HouseFilterList");
            }
        }


        private bool _roomTypeFilterVisible;
        public bool RoomTypeFilterVisible
        {
            get
            {
                return _roomTypeFilterVisible;
            }
            set
            {
                if (_roomTypeFilterVisible == value)
                    return;
                _roomTypeFilterVisible = value;
                RaisePropertyChanged("RoomTypeFilterVisible");
            }
        }


        /// <summary>
        /// Layout options for tab 1, rebuilt by SetDataByHouse. Entry 0 is always 不限 with Id -1;
        /// the others carry the server's roomType key as Id, which RoomTypeFilter sends as a
        /// HouseTypes value for residences.
        /// </summary>
        private ObservableCollection<PivotItemModel> _roomTypeFilterList;
        public ObservableCollection<PivotItemModel> RoomTypeFilterList
        {
            get
            {
                return _roomTypeFilterList;
            }
            set
            {
                if (object.Equals(_roomTypeFilterList, value))
                    return;
                _roomTypeFilterList = value;
                RaisePropertyChanged("RoomTypeFilterList");
            }
        }

        private bool _priceFilterVisible;
        public bool PriceFilterVisible
        {
            get
            {
                return _priceFilterVisible;
            }
            set
            {
                if (_priceFilterVisible == value)
                    return;
                _priceFilterVisible = value;
                RaisePropertyChanged("PriceFilterVisible");
            }
        }

        private Command _customePriceCommand;
        public Command CustomePriceCommand
        {
            get
            {
                return _customePriceCommand;
            }
            set
            {
                if (object.Equals(_customePriceCommand, value))
                    return;
                _customePriceCommand = value;
                RaisePropertyChanged("CustomePriceCommand");
            }
        }

        /// <summary>
        /// Custom price inputs as typed. CustomePriceFilter accepts only digit strings that fit in
        /// an int; both tab-switch methods and a rejected low-above-high entry clear them.
        /// </summary>
        private string _lowPrice;
        public string LowPrice
        {
            get
            {
                return _lowPrice;
            }
            set
            {
                if (string.Equals(_lowPrice, value, StringComparison.Ordinal))
                    return;
                _lowPrice = value;
                RaisePropertyChanged("LowPrice");
            }
        }

        private string _highPrice;
        public string HighPrice
        {
            get
            {
                return _highPrice;
            }
            set
            {
                if (string.Equals(_highPrice, value, StringComparison.Ordinal))
                    return;
                _highPrice = value;
                RaisePropertyChanged("HighPrice");
            }
        }




        /// <summary>
        /// Preset price options for tab 2, rebuilt by SetDataByHouse. Each carries LowPrice and
        /// HighPrice from the server, with 999999999 marking an open upper end, and PriceFilter
        /// copies both bounds into the active query.
        /// </summary>
        private ObservableCollection<PivotItemModel> _priceFilterList;
        public ObservableCollection<PivotItemModel> PriceFilterList
        {
            get
            {
                return _priceFilterList;
            }
            set
            {
                if (object.Equals(_priceFilterList, value))
                    return;
                _priceFilterList = value;
                RaisePropertyChanged("PriceFilterList");
            }
        }

        private bool _houseArearFilterVisible;
        public bool HouseArearFilterVisible
        {
            get
            {
                return _houseArearFilterVisible;
            }
            set
            {
                if (_houseArearFilterVisible == value)
                    return;
                _houseArearFilterVisible = value;
                RaisePropertyChanged("HouseArearFilterVisible");
            }
        }
        /// <summary>
        /// Area options for tab 3, rebuilt by SetDataByHouse. Only the 不限 entry has an Id; the rest
        /// carry LowHouseArea and HighHouseArea, and houseArearfilter also reads their Title to
        /// decide which bound is open.
        /// </summary>
        private ObservableCollection<PivotItemModel> _houseAearFilterItemData;
        public ObservableCollection<PivotItemModel> HouseAearFilterItemData
        {
            get
            {
                return _houseAearFilterItemData;
            }
            set
            {
                if (object.Equals(_houseAearFilterItemData, value))
                    return;
                _houseAearFilterItemData = value;
                RaisePropertyChanged("HouseAearFilterItemData");
            }
        }

        private SecondFilterList _secondMore;
        public SecondFilterList SecondMore
        {
            get
            {
                return _secondMore;
            }
            set
            {
                if (object.Equals(_secondMore, value))
                    return;
                _secondMore = value;
                RaisePropertyChanged("SecondMore");
            }
        }


        private RentalFilterList _rentalMore;
        public RentalFilterList RentalMore
        {
            get
            {
                return _rentalMore;
            }
            set
            {
                if (object.Equals(_rentalMore, value))
                    return;
                _rentalMore = value;
                RaisePropertyChanged("RentalMore");
            }
        }


        /// <summary>
        /// Sale cards. An empty list is what marks the sale side as never loaded:
        /// InitHouseSercListVDataFunc, SecondHandChoose and the toggle all test its Count before
        /// deciding whether to fetch or only rebuild options.
        /// </summary>
        private ObservableCollection<SecondHandHouse> _secondHandHouseList;
        public ObservableCollection<SecondHandHouse> SecondHandHouseList
        {
            get
            {
                return _secondHandHouseList;
            }
            set
            {
                if (object.Equals(_secondHandHouseList, value))
                    return;
                _secondHandHouseList = value;
                RaisePropertyChanged("SecondHandHouseList");
            }
        }

        /// <summary>
        /// Raised around each option-triggered sale reload so the list shows its refresh state; the
        /// sort handler and the custom price handler reload without raising it.
        /// </summary>
        private bool _isRefreshing_SecondHousesListV;
        public bool IsRefreshing_SecondHousesListV
        {
            get
            {
                return _isRefreshing_SecondHousesListV;
            }
            set
            {
                if (_isRefreshing_SecondHousesListV == value)
                    return;
                _isRefreshing_SecondHousesListV = value;
                RaisePropertyChanged("IsRefreshing_SecondHousesListV");
            }
        }

        /// <summary>
        /// Rental cards, built from the same SecondHandHouse type as sale cards; its Count plays
        /// the same never-loaded role for the rent side.
        /// </summary>
        private ObservableCollection<SecondHandHouse> _rentalHouseList;
        public ObservableCollection<SecondHandHouse> RentalHouseList
        {
            get
            {
                return _rentalHouseList;
            }
            set
            {
                if (object.Equals(_rentalHouseList, value))
                    return;
                _rentalHouseList = value;
                RaisePropertyChanged("RentalHouseList");
            }
        }

        private bool _isRefreshing_RentalHouseListV;
        public bool IsRefreshing_RentalHouseListV
        {
            get
            {
                return _isRefreshing_RentalHouseListV;
            }
            set
            {
                if (_isRefreshing_RentalHouseListV == value)
                    return;
                _isRefreshing_RentalHouseListV = value;
                RaisePropertyChanged("IsRefreshing_RentalHouseListV");
            }
        }

        /// <summary>
        /// The four filter tabs, found by Index 0 to 3 rather than by position. They are created
        /// only through ChangeFilterOffLockState, and many lines take a tab with FirstOrDefault and
        /// use it at once, so every such lookup depends on ShouldLockedFilterItem having run.
        /// </summary>
        private ObservableCollection<PivotItemModel> _filterList;
        public ObservableCollection<PivotItemModel> FilterList
        {
            get
            {
                return _filterList;
            }
            set
            {
                if (object.Equals(_filterList, value))
                    return;
                _filterList = value;
                RaisePropertyChanged("FilterList");
            }
        }


        /// <summary>
        /// Starts true so the sale list shows before Init; Init, the toggle and both tab-switch
        /// methods always set it and RentalHouseVisible to opposite values.
        /// </summary>
        private bool _secondHandVisible = true;
        public bool SecondHandVisible
        {
            get
            {
                return _secondHandVisible;
            }
            set
            {
                if (_secondHandVisible == value)
                    return;
                _secondHandVisible = value;
                RaisePropertyChanged("SecondHandVisible");
            }
        }

        /// <summary>
        /// Heading colours of the two sides: #ffa509 for the active side and white for the other,
        /// swapped by SecondHandChoose and RentalChoose and set for the sale side by the
        /// constructor.
        /// </summary>
        private Color _secondLabelColor;
        public Color SecondLabelColor
        {
            get
            {
                return _secondLabelColor;
            }
            set
            {
                if (EqualityComparer<Color>.Default.Equals(_secondLabelColor, value))
                    return;
                _secondLabelColor = value;
                RaisePropertyChanged("SecondLabelColor");
            }
        }


        private Color _rentalHouseLabelColor;
        public Color RentalHouseLabelColor
        {
            get
            {
                return _rentalHouseLabelColor;
            }
            set
            {
                if (EqualityComparer<Color>.Default.Equals(_rentalHouseLabelColor, value))
                    return;
                _rentalHouseLabelColor = value;
                RaisePropertyChanged("RentalHouseLabelColor");
            }
        }

        private bool _rentalHouseVisible;
        public bool RentalHouseVisible
        {
            get
            {
                return _rentalHouseVisible;
            }
            set
            {
                if (_rentalHouseVisible == value)
                    return;
                _rentalHouseVisible = value;
                RaisePropertyChanged("RentalHouseVisible");
            }
        }


        /// <summary>
        /// Empty-result tip. It becomes true when page 0 returns nothing or fails, and false when a
        /// page renders or a tab switch runs.
        /// </summary>
        private bool _tipVisible;
        public bool TipVisible
        {
            get
            {
                return _tipVisible;
            }
            set
            {
                if (_tipVisible == value)
                    return;
                _tipVisible = value;
                // SortImgIsVisible is the inverse of TipVisible and is raised with it.
                RaisePropertyChanged("SortImgIsVisible");
                RaisePropertyChanged("TipVisible");

            }
        }

        /// <summary>
        /// Derived only, with no backing field; the TipVisible setter raises its change.
        /// </summary>
        public bool SortImgIsVisible
        {
            get
            {
                return !TipVisible;
            }
        }

        private bool _topVisible;
        public bool TopVisible
        {
            get
            {
                return _topVisible;
            }
            set
            {
                if (_topVisible == value)
                    return;
                _topVisible = value;
                RaisePropertyChanged("TopVisible");
            }
        }

        /// <summary>
        /// Closed by FilterSelect whenever a filter tab is tapped.
        /// </summary>
        private bool _sortListVisible;
        public bool SortListVisible
        {
            get
            {
                return _sortListVisible;
            }
            set
            {
                if (_sortListVisible == value)
                    return;
                _sortListVisible = value;
                RaisePropertyChanged("SortListVisible");
            }
        }


        /// <summary>
        /// Sort choices for the visible side. SortSearchHousrResultFunc copies the tapped entry's
        /// Key into the query's ColumnName and its SortFlag into the query's SortFlag. The list is
        /// rebuilt on Init and on each toggle, which drops the previous selection.
        /// </summary>
        private ObservableCollection<MoreFilter> _sortList;
        public ObservableCollection<MoreFilter> SortList
        {
            get
            {
                return _sortList;
            }
            set
            {
                if (object.Equals(_sortList, value))
                    return;
                _sortList = value;
                RaisePropertyChanged("SortList");
            }
        }

        /// <summary>
        /// Opens the search page for the side given by ChooseHouseTypeNum; see GoSearchCommandFunc.
        /// </summary>
        private Command _goSearchCommand;
        public Command GoSearchCommand
        {
            get
            {
                return _goSearchCommand;
            }
            set
            {
                if (object.Equals(_goSearchCommand, value))
                    return;
                _goSearchCommand = value;
                RaisePropertyChanged("GoSearchCommand");
            }
        }
        #endregion


        #region Data property

        /// <summary>
        /// Shared-pool service: supplies both filter sets and, when _model.isMyHource is 1, the
        /// listing pages.
        /// </summary>
        private IHouseSourceService _houseServices;

        /// <summary>
        /// Payload for SearchHouseSourcePageModel. GoSearchCommandFunc fills its type and property
        /// fields just before pushing; SecondHandChoose also sets typeNum and typeStr.
        /// </summary>
        private SenderDataToSearchPGModel _sendDataToSeachModel;
        public SenderDataToSearchPGModel SendDataToSeachModel
        {
            get
            {
                return _sendDataToSeachModel;
            }
            set
            {
                if (object.Equals(_sendDataToSeachModel, value))
                    return;
                _sendDataToSeachModel = value;
                RaisePropertyChanged("SendDataToSeachModel");
            }
        }


        /// <summary>
        /// Sale filter set from GetSecondFilter. The injected constructor does not create it, so it
        /// stays null until a load fetches it, which is why SecondHandChoose checks for null after
        /// copying it.
        /// </summary>
        private SecondFilter _result;
        /// <summary>
        /// Rent filter set from GetRentalFilter. It starts as an empty object from the constructor
        /// and is replaced by each first load of either side.
        /// </summary>
        private SecondFilter _Rentalresult;
        /// <summary>
        /// The filter set currently used to build the property, layout, area and price options,
        /// either _result or _Rentalresult.
        /// </summary>
        private SecondFilter _currentFilterResult;
        /// <summary>
        /// Chooses between the sale and rent filter in every selection handler. It is kept separate
        /// from the visibility flags.
        /// </summary>
        private bool _IsSecond;

        public void SearchBarGerCommFunc()
        {
            // Returns to the previous page and hands back the current search parameters.
            CoreMethods.PopPageModel(_model, false, true);
        }

        private void DoCleanImgVGerCommandFunc()
        {
            // Blanks the search text with a space before popping.
            TopSearchBarText = " ";
            // Unlike SearchBarGerCommFunc, nothing is passed back to the previous page.
            CoreMethods.PopPageModel(false, true);
        }
        /// <summary>
        /// The new trade type is chosen from isSecondHouse before it is flipped, so a sale screen
        /// switches to rent (0) and a rent screen to sale (1).
        /// </summary>
        private async void DoChaceTypeImgVGerCommandFunc()
        {
            // Trace from a rent start: Init left TradeTypeNumber 0 and isSecondHouse true, so this
            // branch sets 1, the flip below makes isSecondHouse false, and the sale list becomes
            // visible.
            if (isSecondHouse)
            {

                TopSearchTypeStr = "二手房";
                _model.typeStr = TopSearchTypeStr;
                TradeTypeNumber = 1;

            }
            else
            {
                TopSearchTypeStr = "出租房";
                _model.typeStr = TopSearchTypeStr;
                TradeTypeNumber = 0;
            }
            isSecondHouse = !isSecondHouse;
            // The switch icon turns another 180 degrees on each toggle, so it alternates between
            // two orientations.
            ImgVRotation += 180;


            // The toggle does not set _IsSecond, ChooseHouseTypeNum or Unit itself;
            // InitHouseSercListVDataFunc sets those further down from the visibility chosen here.
            // Unlike SecondHandChoose and RentalChoose, it also leaves LowPrice, HighPrice and the
            // heading colours as they were.
            if (TradeTypeNumber == 0)
            {
                RentalHouseVisible = true;
                SecondHandVisible = false;
            }
            else
            {
                SecondHandVisible = true;
                RentalHouseVisible = false;
            }

            //清空选项

            foreach (var item in HouseAearFilterItemData)
            {
                // Only the IsSelected flags of the old options are cleared. Their highlight
                // colours and any bounds already written into _secondFilter or _rentalFilter stay
                // as they were.
                if (item.IsSelected)
                    item.IsSelected = false;
            }
            foreach (var item in PriceFilterList)
            {
                if (item.IsSelected) item.IsSelected = false;
            }
            foreach (var item in RoomTypeFilterList)
            {
                if (item.IsSelected) item.IsSelected = false;
            }
            // Same banner and lock mapping as Init, repeated for the new side's wording. A
            // residence whose UseType is neither residence nor villa matches no branch and leaves
            // BuildType and the tabs as they were.
            if (_model.ReleatyType == (int)RealtyType.Residence)
            {
                if (_model.UseType == (int)UseType.Residence)
                {
                    BuildType = string.Format("您当前搜索的范围是: {0} —— 住宅", _model.typeStr);
                    ShouldLockedFilterItem(1);

                }
                else if (_model.UseType == (int)UseType.BieShu)
                {
                    BuildType = string.Format("您当前搜索的范围是: {0} —— 别墅", _model.typeStr);
                    ShouldLockedFilterItem(1);
                }

            }
            else if (_model.ReleatyType == (int)RealtyType.Store)
            {
                BuildType = string.Format("您当前搜索的范围是: {0} —— 商铺", _model.typeStr);
                ShouldLockedFilterItem(2);
            }
            else if (_model.ReleatyType == (int)RealtyType.Office)
            {
                BuildType = string.Format("您当前搜索的范围是: {0} —— 写字楼", _model.typeStr);
                ShouldLockedFilterItem(2);
            }

            // The price sorts use SalePrice on the sale side and RentPrice on the rent side; the
            // newest, area and has-image keys are the same on both.
            if (TradeTypeNumber == 1)
            {
                SortList = new ObservableCollection<MoreFilter>();
                // An empty Key means newest first. The two price entries use the same column and
                // differ only in SortFlag, with true descending and false ascending.
                SortList.Add(new MoreFilter() { Title = "最新发布", Key = "", SortFlag = true });
                SortList.Add(new MoreFilter() { Title = "总价由高到低", Key = "SalePrice", SortFlag = true });
                SortList.Add(new MoreFilter() { Title = "总价由低到高", Key = "SalePrice", SortFlag = false });
                SortList.Add(new MoreFilter() { Title = "面积由大到小", Key = "ConstructionArea", SortFlag = true });
                SortList.Add(new MoreFilter() { Title = "有图优先", Key = "IsHavingImage", SortFlag = true });
            }
            else
            {
                SortList = new ObservableCollection<MoreFilter>();
                SortList.Add(new MoreFilter() { Title = "最新发布", Key = "", SortFlag = true });
                SortList.Add(new MoreFilter() { Title = "总价由高到低", Key = "RentPrice", SortFlag = true });
                SortList.Add(new MoreFilter() { Title = "总价由低到高", Key = "RentPrice", SortFlag = false });
                SortList.Add(new MoreFilter() { Title = "面积由大到小", Key = "ConstructionArea", SortFlag = true });
                SortList.Add(new MoreFilter() { Title = "有图优先", Key = "IsHavingImage", SortFlag = true });
            }

            // The list load runs only when the target list is empty, so a list already loaded is
            // shown again without a request. Its side's filter options are rebuilt, though, as the
            // other side's are still shown.
            InitHouseSercListVDataFunc();
            // InitHouseSercListVDataFunc is async void and is not awaited, so this check runs
            // without waiting for its load to finish.
            if (RentalHouseVisible ? RentalHouseList.Count > 0 : SecondHandHouseList.Count > 0)
            {
                _currentFilterResult = RentalHouseVisible ? _Rentalresult : _result;
                await GetFilter();
            }
        }
        private void GoBackImgVGerCommandFunc()
        {
            // Removes the search page underneath first and then this page, so back returns past
            // both.
            CoreMethods.RemoveFromNavigation<SearchHouseSourcePageModel>(false);
            CoreMethods.RemoveFromNavigation();
        }

        #endregion


        //搜索条件
        private HouseListFilter _secondHouseFilter;
        /// <summary>
        /// Query for the sale list. It is built by InitHouseSercListVDataFunc, by SecondHandChoose
        /// while the sale list is empty, or by HouseTypeFilter, and then edited in place by the
        /// sort, layout, area and price handlers, so earlier choices stay until the property type
        /// changes.
        /// </summary>
        public HouseListFilter _secondFilter
        {
            get
            {
                return _secondHouseFilter;
            }
            set
            {
                if (object.Equals(_secondHouseFilter, value))
                    return;
                _secondHouseFilter = value;
                RaisePropertyChanged("_secondFilter");
            }
        }

        private HouseListFilter _rentalHouseFilter;
        /// <summary>
        /// Query for the rental list, built and edited the same way as _secondFilter on the rent
        /// side.
        /// </summary>
        public HouseListFilter _rentalFilter
        {
            get
            {
                return _rentalHouseFilter;
            }
            set
            {
                if (object.Equals(_rentalHouseFilter, value))
                    return;
                _rentalHouseFilter = value;
                RaisePropertyChanged("_rentalFilter");
            }
        }

        private SendParameterModel _parameterModel;
        /// <summary>
        /// Parameters from the previous page. The fields read here are typeStr, TradeTypeNumber,
        /// filterStr, ReleatyType, UseType, CommunityID and isMyHource; the constructor's empty
        /// instance is replaced by Init.
        /// </summary>
        public SendParameterModel _model
        {
            get
            {
                return _parameterModel;
            }
            set
            {
                if (object.Equals(_parameterModel, value))
                    return;
                _parameterModel = value;
                RaisePropertyChanged("_model");
            }
        }

        /// <summary>
        /// Used in place of _houseServices when _model.isMyHource is 0.
        /// </summary>
        private IMyHouseService _myHouseService;
        private IMeService _meService;
        private SISBlobSettingsOutput _postInfoResult;

        /// <summary>
        /// This constructor leaves every collection and service null. The page relies on the
        /// injected constructor.
        /// </summary>
        public SearchHouseSourceResultPageModel()
        { }
        /// <summary>
        /// Sets everything the page reads before Init: empty option and card lists, the commands,
        /// the sale side as start side with its heading coloured #ffa509, and empty rent and
        /// current filter sets. _result and the two HouseListFilter queries stay null until a load
        /// creates them.
        /// </summary>
        public SearchHouseSourceResultPageModel(IHouseSourceService houseSourceService, IMyHouseService myHouseService,IMeService meservice)
        {
            _meService = meservice;
            TipVisible = false;
            _houseServices = houseSourceService;
            _myHouseService = myHouseService;
            // A placeholder until Init replaces it with the page's parameters.
            _model = new SendParameterModel();
            CleanImgVGerCommand = new Command(DoCleanImgVGerCommandFunc);
            DoChaceTypeImgVGerCommand = new Command(DoChaceTypeImgVGerCommandFunc);
            goBackImgVGerCommand = new Command(GoBackImgVGerCommandFunc);
            SearchBarGerComm = new Command(SearchBarGerCommFunc);
            // Empty objects rather than null, so the null checks in RentalChoose and GetFilter see
            // a value before any load.
            _Rentalresult = new SecondFilter();
            _currentFilterResult = new SecondFilter();
            SendDataToSeachModel = new SenderDataToSearchPGModel();
            // Starts on the sale side, matching SecondHandVisible's initial value of true.
            ChooseHouseTypeNum = 1;
            HouseFilterList = new ObservableCollection<PivotItemModel>();
            RoomTypeFilterList = new ObservableCollection<PivotItemModel>();
            PriceFilterList = new ObservableCollection<PivotItemModel>();
            HouseAearFilterItemData = new ObservableCollection<PivotItemModel>();
            CustomePriceCommand = new Command(CustomePriceFilter);
            RentalHouseLabelColor = Color.White;
            SecondLabelColor = Color.FromHex("#ffa509");
            SecondHandHouseList = new ObservableCollection<SecondHandHouse>();
            RentalHouseList = new ObservableCollection<SecondHandHouse>();
            FilterList = new ObservableCollection<PivotItemModel>();
            GoSearchCommand = new Command(GoSearchCommandFunc);
        }


        /// <summary>
        /// Init expects a SendParameterModel. Any other initData leaves _model null, and the next
        /// line then fails.
        /// </summary>
        public override async void Init(object initData)
        {
            base.Init(initData);
            _model = initData as SendParameterModel;
            // typeStr becomes the heading and is also the {0} in the banner texts below.
            TopSearchTypeStr = _model.typeStr;
            // TradeTypeNumber 0 means rent and 1 means sale throughout this page.
            TradeTypeNumber = _model.TradeTypeNumber;
            isSecondHouse = TradeTypeNumber == 0;
            // filterStr is shown in the search bar and, when no CommunityID was chosen, is sent as
            // the free-text LikeCondition by the first load.
            TopSearchBarText = _model.filterStr;

            // Visibility has to be set before ShouldLockedFilterItem runs, because it reads
            // RentalHouseVisible to label tab 2 as 租价 or 总价.
            if (TradeTypeNumber == 0)
            {
                RentalHouseVisible = true;
                SecondHandVisible = false;
            }
            else
            {
                SecondHandVisible = true;
                RentalHouseVisible = false; 
            }

            // Residences use lock level 1, shops and offices level 2. Any other ReleatyType adds
            // no tabs to FilterList and sets no banner.
            if (_model.ReleatyType == (int)RealtyType.Residence)
            {
                if (_model.UseType == (int)UseType.Residence)
                {
                    BuildType = string.Format("您当前搜索的范围是: {0} —— 住宅", _model.typeStr);
                    ShouldLockedFilterItem(1);
                }
                else if (_model.UseType == (int)UseType.BieShu)
                {
                    BuildType = string.Format("您当前搜索的范围是: {0} —— 别墅", _model.typeStr);
                    ShouldLockedFilterItem(1);
                }
            }
            else if (_model.ReleatyType == (int)RealtyType.Store)
            {
                BuildType = string.Format("您当前搜索的范围是: {0} —— 商铺", _model.typeStr);
                ShouldLockedFilterItem(2);
            }
            else if (_model.ReleatyType == (int)RealtyType.Office)
            {
                BuildType = string.Format("您当前搜索的范围是: {0} —— 写字楼", _model.typeStr);
                ShouldLockedFilterItem(2);
            }

            // Reads _model.TradeTypeNumber, which equals the TradeTypeNumber set above; the
            // entries are the same as the toggle builds for that side.
            if (_model.TradeTypeNumber == 1)
            {
                SortList = new ObservableCollection<MoreFilter>();
                SortList.Add(new MoreFilter() { Title = "最新发布", Key = "", SortFlag = true });
                SortList.Add(new MoreFilter() { Title = "总价由高到低", Key = "SalePrice", SortFlag = true });
                SortList.Add(new MoreFilter() { Title = "总价由低到高", Key = "SalePrice", SortFlag = false });
                SortList.Add(new MoreFilter() { Title = "面积由大到小", Key = "ConstructionArea", SortFlag = true });
                SortList.Add(new MoreFilter() { Title = "有图优先", Key = "IsHavingImage", SortFlag = true });
            }
            else
            {
                SortList = new ObservableCollection<MoreFilter>();
                SortList.Add(new MoreFilter() { Title = "最新发布", Key = "", SortFlag = true });
                SortList.Add(new MoreFilter() { Title = "总价由高到低", Key = "RentPrice", SortFlag = true });
                SortList.Add(new MoreFilter() { Title = "总价由低到高", Key = "RentPrice", SortFlag = false });
                SortList.Add(new MoreFilter() { Title = "面积由大到小", Key = "ConstructionArea", SortFlag = true });
                SortList.Add(new MoreFilter() { Title = "有图优先", Key = "IsHavingImage", SortFlag = true });
            }

            // Started last, after the tabs and sort list exist. It is async void, so Init returns
            // while the load is still running.
            InitHouseSercListVDataFunc();
        }

        /// <summary>
        /// Loads whichever side is visible. The filters are built only after the first page of
        /// results, so the default property type can be applied to the loaded data.
        /// </summary>
        private async void InitHouseSercListVDataFunc()
        {
            if (RentalHouseVisible)
            {

                // These side flags are set on every call, even when the list below is already
                // loaded and nothing else happens.
                _IsSecond = false;
                ChooseHouseTypeNum = 0;
                Unit = "元/月";
                #region 初始化 公盘数据 租房

                // A list that already has rows skips the whole block, including the option
                // rebuild; the toggle does that rebuild itself. A null list also skips it.
                if (RentalHouseList != null && RentalHouseList.Count <= 0)
                {

                    // Example: ReleatyType residence with UseType villa gives 别墅; a type matching
                    // no case gives 住宅.
                    switch (_model.ReleatyType)
                    {
                        case (int)RealtyType.Residence:
                            if (_model.UseType == (int)UseType.Residence)
                            {
                                _defaultHouseTypeTitleStr = "住宅";
                            }
                            else
                            {
                                _defaultHouseTypeTitleStr = "别墅";
                            }
                            break;
                        case (int)RealtyType.Store:
                            _defaultHouseTypeTitleStr = "商铺";
                            break;
                        case (int)RealtyType.Office:
                            _defaultHouseTypeTitleStr = "写字楼";
                            break;
                        default:
                            _defaultHouseTypeTitleStr = "住宅";
                            break;
                    }

                    // FilterList must already hold the index-0 tab here. Init fills it through
                    // ShouldLockedFilterItem before calling this method. Reversing that order
                    // makes FirstOrDefault return null.
                    FilterList
                        .Where(x => x.Index == 0).FirstOrDefault().Title = _defaultHouseTypeTitleStr;//默认房
                    // Unlike the rent queries built in RentalChoose and HouseTypeFilter, this one
                    // uses CommunityIDs rather than CommunityIndexIDs and sets no DistrictIDs.
                    _rentalFilter = new HouseListFilter()
                    {
                        TradeType = 0,//租房
                        RealtyStatus = new List<int> { 0 },//全正常
                        UseType = _model.UseType,
                        RealtyType = _model.ReleatyType,//默认住宅
                        SortFlag = true,
                        CommunityIDs = new List<int?>() { _model.CommunityID },
                        HotRealty = false,//非重点
                    };
                    // Without a community id the search falls back to the free-text keyword. The
                    // community list is emptied rather than left holding a single null.
                    if (_model.CommunityID == null)
                    {
                        _rentalFilter.LikeCondition = _model.filterStr;
                        _rentalFilter.CommunityIDs = new List<int?>() { };
                    }
                    // With no network nothing is fetched, no busy indicator is shown and the list
                    // stays empty.
                    bool result = await CheckNetWork(true);
                    if (result)
                    {
                        // The indicator is shown and hidden through the main thread here, while
                        // the fetch methods call HideBusyIndicator directly.
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            ShowBusyIndicator("加载中");
                        });
                        try
                        {
                            // Both filter sets are fetched again on the first load of either side,
                            // replacing whatever was cached before.
                            _result = await _houseServices.GetSecondFilter();
                            _Rentalresult = await _houseServices.GetRentalFilter();
                            // Both the sale and rent filter sets are fetched up front. A later tab
                            // switch reuses the cached one (for example, RentalChoose takes
                            // _Rentalresult) instead of asking again.
                            if (RentalHouseVisible)
                            {
                                _currentFilterResult = _Rentalresult;
                            }
                            else
                            {
                                _currentFilterResult = _result;
                            }
                            // Page 0 with IsClear and IsFirst both true, so GetRentalHouse clears
                            // the list and shows no loading footer.
                            await GetRentalHouse(0, true, true);
                            await GetFilter();
                        }
                        catch (Exception)
                        { }
                        // Any exception from the fetches is swallowed by the empty catch above,
                        // and the indicator is hidden here either way.
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            HideBusyIndicator();
                        });
                    }
                }

                #endregion
            }
            else
            {
                // Sale counterpart of the rent setup above: the same flags, set to the sale
                // values.
                _IsSecond = true;
                ChooseHouseTypeNum = 1;
                Unit = "万/套";

            #region 初始化 公盘数据 二手房
            // Same never-loaded test as the rent side, on the sale list.
            if (SecondHandHouseList != null && SecondHandHouseList.Count <= 0)
            {

                switch (_model.ReleatyType)
                {
                    case (int)RealtyType.Residence:
                        if (_model.UseType == (int)UseType.Residence)
                        {
                            _defaultHouseTypeTitleStr = "住宅";
                        }
                        else
                        {
                            _defaultHouseTypeTitleStr = "别墅";
                        }
                        break;
                    case (int)RealtyType.Store:
                        _defaultHouseTypeTitleStr = "商铺";
                        break;
                    case (int)RealtyType.Office:
                        _defaultHouseTypeTitleStr = "写字楼";
                        break;
                    default:
                        _defaultHouseTypeTitleStr = "住宅";
                        break;
                }

                FilterList
                    .Where(x => x.Index == 0).FirstOrDefault().Title = _defaultHouseTypeTitleStr;//默认房
                // Same shape as the rent query above, with TradeType 1, SortFlag true and no
                // ColumnName.
                _secondFilter = new HouseListFilter()
                {
                    TradeType = 1,//售房
                    RealtyStatus = new List<int> { 0 },//全正常
                    UseType = _model.UseType,
                    SortFlag = true,
                    RealtyType = _model.ReleatyType,//默认住宅
                    CommunityIDs = new List<int?>() { _model.CommunityID },
                    HotRealty = false,//非重点
                };
                if (_model.CommunityID == null)
                {
                    _secondFilter.LikeCondition = _model.filterStr;
                    _secondFilter.CommunityIDs = new List<int?>() { };
                }
                bool result = await CheckNetWork(true);
                if (result)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        ShowBusyIndicator("加载中");
                    });
                    try
                    {
                        _result = await _houseServices.GetSecondFilter();
                        _Rentalresult = await _houseServices.GetRentalFilter();
                        // The sale path stops here unless both filter sets came back non-empty.
                        // Neither the list nor the filters are loaded in that case.
                        if (_Rentalresult.filter == null || _Rentalresult.filter.Count == 0 || _result.filter == null || _result.filter.Count == 0)
                        {
                            // Hidden directly here, because the return skips the main-thread hide
                            // further down.
                            HideBusyIndicator();
                            return;
                        }
                        if (RentalHouseVisible)
                        {
                            _currentFilterResult = _Rentalresult;
                        }
                        else
                        {
                            _currentFilterResult = _result;
                        }
                        // Same order as the rent path: the list request first, then GetFilter.
                        await GetSecondHouseSource(0, true, true);
                        await GetFilter();
                    }
                    catch (Exception)
                    { }
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        HideBusyIndicator();
                    });
                }
            }
            #endregion
            }
        }

        /// <summary>
        /// Sets the tab with this index, appending it only while FilterList has none, so a trade-type
        /// toggle restyles the four shown tabs instead of adding four more.
        /// </summary>
        private void ChangeFilterOffLockState(string titleStr, int index, string selectedImageName, Color selectedColor, Color selectedBackColor, bool isCanEnabled)
        {
            var tab = FilterList.FirstOrDefault(x => x.Index == index);
            if (tab == null)
                FilterList.Add(tab = new PivotItemModel() { Index = index }); // 房型索引
            // All five style fields are overwritten on every call, so whichever
            // ShouldLockedFilterItem call ran last decides how each tab looks and whether it is
            // enabled.
            tab.Title = titleStr;
            tab.SelectedImage = selectedImageName;
            tab.SelectedColor = selectedColor;
            tab.SelectedBackColor = selectedBackColor;
            tab.IsCanEnabled = isCanEnabled;
        }

        /// <summary>
        /// Level 1 greys out and disables only the property-type tab. Level 2 also locks the layout
        /// tab, which is used for shops and offices. Price and area always stay enabled.
        /// </summary>
        private void ShouldLockedFilterItem(int LockLeave)
        {

            switch (LockLeave)
            {

                case 1:
                    // The tab title comes from _defaultHouseTypeTitleStr, which may still be empty
                    // at this point. InitHouseSercListVDataFunc overwrites the title once the type
                    // is resolved.
                    ChangeFilterOffLockState(_defaultHouseTypeTitleStr, 0, "unselected.png", Color.FromRgb(128, 128, 128), Color.Transparent, false);
                    // Enabled tabs pass default(Color), so no explicit text colour is set; only
                    // locked tabs get the 128 grey.
                    ChangeFilterOffLockState("户型", 1, "unselected.png", default(Color), Color.Transparent, true);
                    if (RentalHouseVisible)
                    {
                        ChangeFilterOffLockState("租价", 2, "unselected.png", default(Color), Color.Transparent, true);
                    }
                    else
                    {
                        ChangeFilterOffLockState("总价", 2, "unselected.png", default(Color), Color.Transparent, true);
                    }
                    ChangeFilterOffLockState("面积", 3, "unselected.png", default(Color), Color.Transparent, true);
                    break;
                case 2:

                    ChangeFilterOffLockState(_defaultHouseTypeTitleStr, 0, "unselected.png", Color.FromRgb(128, 128, 128), Color.Transparent, false);
                    // Level 2 differs from level 1 only here: the layout tab is greyed and
                    // disabled as well.
                    ChangeFilterOffLockState("户型", 1, "unselected.png", Color.FromRgb(128, 128, 128), Color.Transparent, false);
                    if (RentalHouseVisible)
                    {
                        ChangeFilterOffLockState("租价", 2, "unselected.png", default(Color), Color.Transparent, true);
                    }
                    else
                    {
                        ChangeFilterOffLockState("总价", 2, "unselected.png", default(Color), Color.Transparent, true);
                    }
                    ChangeFilterOffLockState("面积", 3, "unselected.png", default(Color), Color.Transparent, true);
                    break;

            }

        }

        #region 排序点击
        /// <summary>
        /// Applies the tapped sort to the visible trade type's filter and reloads from page 0.
        /// </summary>
        public async void SortSearchHousrResultFunc(MoreFilter item)
        {
            item.IsSelected = true;
            // Other entries are deselected by Title rather than Key, because two sort entries
            // share the same key and differ only in SortFlag.
            foreach (var it in SortList.Where(x => x.Title != item.Title))
            {
                it.IsSelected = false;
            }
            // The side comes from SecondHandVisible here, whereas the option handlers use
            // _IsSecond; the load and the tab switches set both whenever the side changes.
            if (SecondHandVisible)
            {
                _secondFilter.ColumnName = item.Key;
                _secondFilter.SortFlag = item.SortFlag;
                // IsClear true resets the list to page 0 under the new order; with IsClear set,
                // IsFirst false has no effect on the footer.
                await GetSecondHouseSource(0, true, false);
            }
            else
            {
                _rentalFilter.ColumnName = item.Key;
                _rentalFilter.SortFlag = item.SortFlag;
                await GetRentalHouse(0, true, false);
            }
        }
        #endregion

        //设置默认 房型改变
        private void SetDefault(string title)
        {
            // Matched by Title, so the highlighted entry is the one whose name equals the given
            // text; if none matches, every entry gets the plain style.
            foreach (var item in HouseFilterList)
            {
                if (item.Title == title)
                {
                    item.SelectedColor = Color.FromHex("#ffa509");
                    item.SelectedBackColor = Color.FromHex("#eeeeee"); ;
                }
                else
                {
                    item.SelectedColor = Color.FromHex("#333333");
                    item.SelectedBackColor = Color.White; ;
                }
            }
        }


        #region 租房页面 获取房源数据
        /// <summary>
        /// 获取 出租 
        /// </summary>
        /// <param name="pageIndex"></param>
        /// <param name="IsClear"></param>
        /// <param name="IsFirst"></param>
        public async Task GetRentalHouse(int pageIndex, bool IsClear, bool IsFirst)
        {
            // Every step of the rental load sits inside this one try, so an exception anywhere,
            // including new Uri on a malformed image url, ends the page and goes to the catch;
            // cards already added stay in the list.
            try
            {
                bool result = await CheckNetWork(true);
                if (!result)
                {
                    return;
                }
                // The "加载中..." footer is shown only for load-more calls, that is, when the list is
                // neither cleared nor loading for the first time.
                IsFooterShow = false;
                // TradeType is forced to 0 before every request, so a query rebuilt without it, as
                // in HouseTypeFilter, still asks for rentals.
                _rentalFilter.TradeType = 0;//出租
                if (!IsClear && !IsFirst)
                {
                    IsFooterShow = true;
                    FooterLabel = "加载中...";
                }

                // The list is cleared before the request. A failed or empty reload therefore
                // leaves it empty rather than showing stale results.
                if (IsClear)
                {
                    RentalHouseList.Clear();
                }

                var dataResult = new SeondHandHouseDto();
                // isMyHource 0 queries the agent's own listings through IMyHouseService. Its input
                // type is separate, so every filter field is copied across one by one. A field
                // added to HouseListFilter is not sent on this path unless it is also copied here.
                if (_model.isMyHource == 0)
                {
                    MyRealtyInputDtord newinput = new MyRealtyInputDtord();
                    newinput.ColumnName = _rentalFilter.ColumnName;
                    newinput.CommunityIDs = _rentalFilter.CommunityIDs;
                    newinput.LikeCondition = _rentalFilter.LikeCondition;
                    newinput.ConstructionAreaEnd = _rentalFilter.ConstructionAreaEnd;
                    newinput.ConstructionAreaStart = _rentalFilter.ConstructionAreaStart;
                    newinput.EndRentSumPrice = _rentalFilter.EndRentSumPrice;
                    newinput.EndSaleSumPrice = _rentalFilter.EndSaleSumPrice;
                    newinput.HouseTypes = _rentalFilter.HouseTypes;
                    newinput.RealtyStatus = _rentalFilter.RealtyStatus;
                    newinput.RealtyType = _rentalFilter.RealtyType;
                    newinput.SortFlag = _rentalFilter.SortFlag;
                    newinput.StartRentSumPrice = _rentalFilter.StartRentSumPrice;
                    newinput.StartSaleSumPrice = _rentalFilter.StartSaleSumPrice;
                    newinput.TradeType = _rentalFilter.TradeType;
                    newinput.UseType = _rentalFilter.UseType;
                    // pageIndex is passed through unchanged; every call in this class passes 0.
                    dataResult = await _myHouseService.GetHousing(newinput, pageIndex);
                }

                // isMyHource 1 queries the shared pool with the filter object as is. Any other
                // value leaves dataResult as the freshly constructed DTO.
                if (_model.isMyHource == 1)
                {
                    dataResult = await _houseServices.GetHouse(pageIndex, _rentalFilter);
                }
                // Null, missing or empty items all count as "no more". On page 0 this also shows
                // the empty-result tip and returns early, so the footer reset at the end of the
                // method is skipped.
                if (dataResult == null || dataResult.items == null || dataResult.items.Count == 0)
                {
                    FooterLabel = "没有更多了";
                    if (pageIndex == 0)
                    {
                        TipVisible = true;
                        return;
                    }
                }
                else
                {
                    // The server marks a pending follow-up by returning one item whose ReturnState
                    // is NeedWriteFollowUpState, instead of a page of listings. The agent gets an
                    // alert and is then pushed to a forced follow-up page (IsForce = true). This
                    // must happen before anything can be listed.
                    if (dataResult.totalCount == 1 && dataResult.items.Count == 1 && dataResult.items[0].ReturnState == (int)CheckFollowDataState.NeedWriteFollowUpState)
                    {
                        if (dataResult.items[0] != null)
                        {
                            // The alert is awaited before the push, so the follow-up page opens
                            // only after the agent confirms it.
                            await CoreMethods.DisplayAlert("", "存在查看业主后未写跟进的操作，请先填写房源跟进", "确定");
                            HideBusyIndicator();
                            // tradeType and businessType come from the rent query that produced
                            // the result; RealtyType.Value throws if that query carries no
                            // property type.
                            await CoreMethods.PushPageModel<WriteFollowUpPageModel>(
                                new FollowUpDto()
                                {
                                    tradeType = _rentalFilter.TradeType,
                                    businessType = _rentalFilter.RealtyType.Value,
                                    auditSourceID = dataResult.items[0].realtyID,
                                    IsForce = true
                                }, false, true);
                        }
                    }
                    // The first item's ReturnState decides for the whole page. Listings are built
                    // only when that state is none of the follow-up state, 3 or 1. A page whose
                    // first item carries one of those adds nothing to RentalHouseList.
                    if (dataResult.items[0].ReturnState != (int)CheckFollowDataState.NeedWriteFollowUpState && dataResult.items[0].ReturnState != 3 && dataResult.items[0].ReturnState != 1)
                    {
                        TipVisible = false;
                        foreach (var item in dataResult.items)
                        {

                            string roomstr = "";
                            // A roomNums of "0" produces no layout text. Otherwise it reads, for
                            // example, 3室2厅1卫.
                            if (!string.IsNullOrEmpty(item.roomNums))
                            {
                                if (item.roomNums == "0")
                                {
                                    roomstr = "";
                                }
                                else
                                {
                                    roomstr = string.Format("{0}室{1}厅{2}卫", item.roomNums, item.livingRoomNums, item.toiletNums);
                                }
                            }


                            // Example card: communityName and areaName give ProjectName as
                            // community-[area]; the second line is community-building when a
                            // buildingName exists, else the community alone. An empty url gets the
                            // bundled placeholder image, and an empty lastUpdateDate falls back to
                            // the current UTC time.
                            SecondHandHouse need = new SecondHandHouse()
                            {
                                RealtyID = item.realtyID,
                                IsHot = false,
                                ProjectName = string.Format("{0}-[{1}]", item.communityName, item.areaName),
                                PublishDate = string.Format("发布时间:{0}",
                                    !string.IsNullOrEmpty(item.lastUpdateDate) ? UIFactory.SetDatetime(item.lastUpdateDate) : UIFactory.SetDatetime(DateTime.Now.ToUniversalTime().ToString())),
                                ProjectImage = string.IsNullOrEmpty(item.url) ? ImageSource.FromFile("placeholderImg.jpg") : ImageSource.FromUri(new Uri(item.url)),
                                ProjectSecondName = string.IsNullOrEmpty(item.buildingName) ? string.Format("{0}", item.communityName) : string.Format("{0}-{1}", item.communityName, item.buildingName),
                                UintPrice = item.rentPrice != null ? string.Format("{0}元/月", item.rentPrice) : "暂无价格"
                            };
                            // A rent of 0 is shown as 暂无价格, the same as a missing rent.
                            if (item.rentPrice != null)
                            {
                                need.UintPrice = item.rentPrice == 0 ? "暂无价格" : string.Format("{0}元/月", item.rentPrice);
                            }
                            //住宅
                            if (_rentalFilter.UseType == (int)UseType.Residence)
                            {
                                // Residence rental detail: without a layout it reads like
                                // 89.5m²,3/18层, and with one like 2室1厅1卫,89.5m²,3/18层.
                                need.ProjectType = "住宅";
                                // "{0:####.#}" keeps at most one decimal and drops leading and
                                // trailing zeros. For example, 120.46 gives "120.5", 0.4 gives
                                // ".4" and 0 gives an empty string.
                                need.Detail = string.Format("{0}m²,{1}/{2}层",
                                    string.Format("{0:####.#}", item.constructionArea),
                                    item.floorNum,
                                    item.floorsTotal);
                                if (!string.IsNullOrEmpty(roomstr))
                                {
                                    need.Detail = string.Format("{0},{1}m²,{2}/{3}层",
                                        roomstr,
                                        string.Format("{0:####.#}", item.constructionArea),
                                        item.floorNum,
                                        item.floorsTotal);
                                }
                                if (item.rentUnitPrice != null)
                                {
                                    need.Detail = string.Format("{0},{1}m²,{2}/{3}层",
                                        roomstr,
                                        string.Format("{0:####.#}", item.constructionArea),
                                        item.floorNum,
                                        item.floorsTotal);
                                }

                            }

                            else if (_rentalFilter.UseType == (int)UseType.BieShu)
                            {
                                // Villa rental detail has no floors: the area alone, or the layout
                                // followed by the area when roomstr is not empty.
                                need.ProjectType = "别墅";
                                need.Detail = string.Format("{0}m²",
                                    string.Format("{0:####.#}", item.constructionArea));
                                if (!string.IsNullOrEmpty(roomstr))
                                {

                                    need.Detail = string.Format("{0},{1}m²",
                                        roomstr,
                                         string.Format("{0:####.#}", item.constructionArea));
                                }

                            }
                            else
                            {
                                if (item.rentUnitPrice != null)
                                {
                                    // The monthly unit rent is spread over 30 days and rounded to
                                    // 2 places. For example, 90 becomes 3 元/㎡·天 and 100 becomes
                                    // 3.33 元/㎡·天.
                                    need.UintPrice = string.Format("{0}元/㎡·天", Math.Round(item.rentUnitPrice.Value / 30, 2));
                                }
                                // Shops and offices show the monthly rent as TotalPrice and the
                                // per-day unit rent as UintPrice, and take ProjectType from the
                                // server's strRealtyType.
                                need.TotalPrice = item.rentPrice != null ? string.Format("{0}元/月", item.rentPrice) : "";
                                need.ProjectType = item.strRealtyType;
                                need.Detail = string.Format("{0}m²,{1}/{2}层",
                                    string.Format("{0:####.#}", item.constructionArea),
                                    item.floorNum,
                                    item.floorsTotal);
                                // A comma is appended to the detail when a monthly rent exists,
                                // giving for example 120m²,3/18层, with the trailing comma.
                                if (item.rentPrice != null)
                                {
                                    need.Detail = need.Detail + ",";
                                }
                            }
                            // Only the first three community tags fill Tag1 to Tag3. The full list
                            // is kept in TagList.
                            if (item.communityTag != null)
                            {
                                need.TagList = item.communityTag;
                                for (int i = 0; i < item.communityTag.Count; i++)
                                {
                                    switch (i)
                                    {
                                        case 0:
                                            need.Tag1 = item.communityTag[i].tagText;
                                            break;
                                        case 1:
                                            need.Tag2 = item.communityTag[i].tagText;
                                            break;
                                        case 2:
                                            need.Tag3 = item.communityTag[i].tagText;
                                            break;
                                    }
                                }
                            }
                            else
                            {
                                need.Tag1 = "";
                                need.Tag2 = "";
                                need.Tag1 = "";
                            }
                            RentalHouseList.Add(need);
                        }
                        // On this path the indicator is hidden only after a page renders or after
                        // the follow-up alert is confirmed.
                        HideBusyIndicator();

                    }
                }
            }
            catch (Exception e1)
            {
                // A failure on the first page shows the empty-result tip instead of the list.
                if (pageIndex == 0)
                {
                    TipVisible = true;
                    return;
                }
                // On a later page a failure only hides the indicator and falls through to the
                // footer reset.
                HideBusyIndicator();
            }
            // Reached after a rendered page, an empty later page or a failed later page; it hides
            // the footer, so 没有更多了 set above does not stay on screen through this path.
            IsFooterShow = false;
        }



        #endregion

        #region 二手房 页面 获取数据
        /// <summary>
        /// 获取 二手 售房
        /// </summary>
        /// <param name="pageIndex"></param>
        /// <param name="IsClear"></param>
        /// <param name="IsFirst"></param>
        public async Task GetSecondHouseSource(int pageIndex, bool IsClear, bool IsFirst)
        {
            // With no network the sale path shows the empty-result tip. The rental path only
            // returns.
            bool result = await CheckNetWork(true);
            if (!result)
            {
                TipVisible = true;
                return;
            }
            IsFooterShow = false;
            // TradeType is forced to 1 before every request, since HouseTypeFilter builds the sale
            // query without one.
            _secondFilter.TradeType = 1;//售房
            if (!IsClear && !IsFirst)
            {
                IsFooterShow = true;
                FooterLabel = "加载中...";
            }
            // Cleared before the try, so a request that then fails still leaves the list empty.
            if (IsClear)
            {
                SecondHandHouseList.Clear();
            }

            try
            {
                var dataResult = new SeondHandHouseDto();
                if (_model.isMyHource == 0)
                {
                    MyRealtyInputDtord newinput = new MyRealtyInputDtord();
                    newinput.ColumnName = _secondFilter.ColumnName;
                    newinput.CommunityIDs = _secondFilter.CommunityIDs;
                    newinput.LikeCondition = _secondFilter.LikeCondition;
                    newinput.ConstructionAreaEnd = _secondFilter.ConstructionAreaEnd;
                    newinput.ConstructionAreaStart = _secondFilter.ConstructionAreaStart;
                    newinput.EndRentSumPrice = _secondFilter.EndRentSumPrice;
                    newinput.EndSaleSumPrice = _secondFilter.EndSaleSumPrice;
                    newinput.HouseTypes = _secondFilter.HouseTypes;
                    newinput.RealtyStatus = _secondFilter.RealtyStatus;
                    newinput.RealtyType = _secondFilter.RealtyType;
                    newinput.SortFlag = _secondFilter.SortFlag;
                    newinput.StartRentSumPrice = _secondFilter.StartRentSumPrice;
                    newinput.StartSaleSumPrice = _secondFilter.StartSaleSumPrice;
                    newinput.TradeType = _secondFilter.TradeType;
                    newinput.UseType = _secondFilter.UseType;
                    dataResult = await _myHouseService.GetHousing(newinput, pageIndex);
                }

                if (_model.isMyHource == 1)
                {
                    dataResult = await _houseServices.GetHouse(pageIndex, _secondFilter);
                }
                // Unlike the rent path, an empty page 0 does not return early; it falls through to
                // the final HideBusyIndicator.
                if (dataResult == null || dataResult.items == null || dataResult.items.Count == 0)
                {
                    // The footer text is set for every empty page; page 0 also shows the tip.
                    FooterLabel = "没有更多了";
                    HideBusyIndicator();
                    if (pageIndex == 0)
                    {
                        TipVisible = true;
                    }
                }
                else
                {
                    if (dataResult.totalCount == 1 && dataResult.items.Count == 1 && dataResult.items[0].ReturnState == (int)CheckFollowDataState.NeedWriteFollowUpState)
                    {
                        if (dataResult.items[0] != null)
                        {
                            await CoreMethods.DisplayAlert("", "存在查看业主后未写跟进的操作，请先填写房源跟进", "确定");
                            HideBusyIndicator();

                            await CoreMethods.PushPageModel<WriteFollowUpPageModel>(new FollowUpDto()
                            {
                                tradeType = _secondFilter.TradeType,
                                businessType = _secondFilter.RealtyType.Value,
                                auditSourceID = dataResult.items[0].realtyID,
                                IsForce = true
                            },false,true); ;
                        }
                    }
                    // On the sale side, the page is rendered only when the first item reports
                    // RentSaleReturnState.Normal. Any other state on the first item leaves
                    // SecondHandHouseList as it was, cleared or not.
                    if (dataResult.items[0].ReturnState == (int)RentSaleReturnState.Normal)
                    {
                        // TipVisible is cleared only when a page renders.
                        TipVisible = false;

                        foreach (var item in dataResult.items)
                        {
                            string roomstr = "";
                            if (!string.IsNullOrEmpty(item.roomNums))
                            {
                                if (item.roomNums == "0")
                                {
                                    roomstr = "";
                                }
                                else
                                {
                                    roomstr = string.Format("{0}室{1}厅{2}卫", item.roomNums, item.livingRoomNums, item.toiletNums);
                                }
                            }


                            // Built like a rental card, but the sale prices are set after the
                            // initializer: TotalPrice in 万 and UintPrice in 元/m².
                            SecondHandHouse need = new SecondHandHouse()
                            {
                                RealtyID = item.realtyID,
                                IsHot = false,
                                ProjectName = string.Format("{0}-[{1}]", item.communityName, item.areaName),
                                PublishDate = string.Format("发布时间:{0}",
                                !string.IsNullOrEmpty(item.lastUpdateDate) ? UIFactory.SetDatetime(item.lastUpdateDate) : UIFactory.SetDatetime(DateTime.Now.ToUniversalTime().ToString()))
                            };
                            // Overwritten a few lines below in both cases, so the value set here
                            // is never the one shown.
                            need.TotalPrice = item.salePrice != null ? string.Format("{0}万", string.Format("{0:####.#}", item.salePrice)) : "暂无价格";

                            need.ProjectImage = string.IsNullOrEmpty(item.url) ? ImageSource.FromFile("placeholderImg.jpg") : ImageSource.FromUri(new Uri(item.url));
                            if (item.salePrice != null)
                            {
                                // A sale price of 0 is shown as 暂无价格. Otherwise it is shown in 万
                                // with at most one decimal, for example 235.0 gives "235万".
                                need.TotalPrice = item.salePrice.Value == 0 ? "暂无价格" : string.Format("{0}万", string.Format("{0:####.#}", item.salePrice));
                            }
                            else
                            {
                                need.TotalPrice = String.Format("暂无价格");
                            }
                            need.ProjectSecondName = string.IsNullOrEmpty(item.buildingName) ? string.Format("{0}", item.communityName) : string.Format("{0}-{1}", item.communityName, item.buildingName);

                            if (item.saleUnitPrice != null)
                            {
                                // A unit price of 0 or none leaves UintPrice empty. The Detail
                                // branches below add a trailing comma only when a unit price
                                // exists.
                                need.UintPrice = item.saleUnitPrice.Value == 0 ? "" : string.Format("{0}元/m²", string.Format("{0:####.#}", item.saleUnitPrice));
                            }
                            else
                            {
                                need.UintPrice = "";
                            }


                            // Residence sale detail always starts with the layout text, for
                            // example 3室2厅1卫,89.5m²,3/18层, with a comma appended when UintPrice is
                            // not empty.
                            if (_secondFilter.UseType == (int)UseType.Residence)
                            {
                                need.ProjectType = "住宅";
                                need.Detail = string.Format("{0},{1}m²,{2}/{3}层",
                                    roomstr,
                                    string.Format("{0:####.#}", item.constructionArea),
                                    item.floorNum,
                                    item.floorsTotal);
                                if (!string.IsNullOrEmpty(need.UintPrice)) {
                                    need.Detail = need.Detail + ",";
                                }
                            }

                            else if (_secondFilter.UseType == (int)UseType.BieShu)
                            {
                                need.ProjectType = "别墅";
                                need.Detail = string.Format("{0},{1}m²",
                                    roomstr,
                                   string.Format("{0:####.#}", item.constructionArea));
                                if (!string.IsNullOrEmpty(need.UintPrice))
                                {
                                    need.Detail = need.Detail + ",";
                                }
                            }
                            else
                            {
                                // Shops and offices take ProjectType from strRealtyType and have
                                // no layout in the detail.
                                need.ProjectType = item.strRealtyType;
                                need.Detail = string.Format("{0}m²,{1}/{2}层",
                                    string.Format("{0:####.#}", item.constructionArea),
                                    item.floorNum,
                                    item.floorsTotal);
                                if (!string.IsNullOrEmpty(need.UintPrice))
                                {
                                    need.Detail = need.Detail + ",";
                                }
                            }
                            // The property-type label is hidden on every sale card, even though
                            // ProjectType is filled in.
                            need.ProjectTypeVisible = false;
                            if (item.communityTag != null)
                            {
                                need.TagList = item.communityTag;
                                for (int i = 0; i < item.communityTag.Count; i++)
                                {
                                    switch (i)
                                    {
                                        case 0:
                                            need.Tag1 = item.communityTag[i].tagText;
                                            break;
                                        case 1:
                                            need.Tag2 = item.communityTag[i].tagText;
                                            break;
                                        case 2:
                                            need.Tag3 = item.communityTag[i].tagText;
                                            break;
                                    }
                                }
                            }
                            else
                            {
                                need.Tag1 = "";
                                need.Tag2 = "";
                                need.Tag1 = "";
                            }
                            SecondHandHouseList.Add(need);
                        }
                        HideBusyIndicator();
                    }
                }
            }
            catch (Exception e1)
            {
                // On any failure the indicator is hidden and the tip shows only for page 0; on a
                // later page IsClear is false, so the earlier rows stay.
                HideBusyIndicator();
                if (pageIndex == 0)
                {
                    TipVisible = true;
                }
                return;
            }
            // Reached after every outcome that did not throw, including an empty page and the
            // follow-up path.
            HideBusyIndicator();
        }

        #endregion

        /// <summary>
        /// Switches the page to the sale side: closes the dropdowns, clears the custom price inputs
        /// and the tip, sets the sale flags and heading colours, rebuilds the options from _result,
        /// and loads the sale list only if it has never been loaded. Choices already made on the
        /// sale side survive a trip to the rent side.
        /// </summary>
        private async void SecondHandChoose()
        {

            RoomTypeFilterVisible = false;
            PriceFilterVisible = false;

            FilterIsVisible = false;
            TestLayoutIsVisible = false;
            TipVisible = false;
            LowPrice = "";
            HighPrice = "";
            ChooseHouseTypeNum = 1;
            _currentFilterResult = _result;
            SendDataToSeachModel.typeNum = 1;
            SendDataToSeachModel.typeStr = "二手房";
            Unit = "万";
            // Tab styles are reset before the side changes, so tab 0 is highlighted and the rest
            // plain whichever tab was open.
            ChangeListStatu();
            RentalHouseLabelColor = Color.White;
            _IsSecond = true;
            SecondLabelColor = Color.FromHex("#ffa509");
            SecondHandVisible = true;
            RentalHouseVisible = false;
            Device.BeginInvokeOnMainThread(() =>
            {
                ShowBusyIndicator("加载中");
            });
            // Fetched only when no load has cached _result yet.
            if (_currentFilterResult == null)
            {
                _currentFilterResult = await _houseServices.GetSecondFilter();
            }
            // GetFilter builds the options for the server's first (or, for villas, second)
            // property type; when the sale list already has rows, the switch below retitles tab 0
            // and highlights the property type held by _secondFilter.
            await GetFilter();
            if (SecondHandHouseList.Count != 0)
            {
                switch (_secondFilter.RealtyType)
                {
                    case (int)RealtyType.Residence:
                        if (_secondFilter.UseType == (int)UseType.Residence)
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
                    case (int)RealtyType.Store:

                        FilterList.Where(x => x.Index == 0).FirstOrDefault().Title = "商铺";
                        SetDefault("商铺");
                        break;
                    case (int)RealtyType.Office:
                        FilterList.Where(x => x.Index == 0).FirstOrDefault().Title = "写字楼";
                        SetDefault("写字楼");
                        break;
                }
            }
            // Tab 2 is retitled on every switch because the same tab serves as 总价 for sale and 租价
            // for rent.
            FilterList.Where(x => x.Index == 2).FirstOrDefault().Title = "总价";
            // A sale list that has never loaded gets a fresh filter. Otherwise the previous sale
            // filter and results are kept when switching back.
            if (SecondHandHouseList.Count == 0)
            {
                // This query uses CommunityIndexIDs and DistrictIDs [0] and always sets
                // LikeCondition, unlike the one built by the first load.
                _secondFilter = new HouseListFilter()
                {
                    TradeType = 1,//售房
                    RealtyStatus = new List<int> { 0 },//全正常
                    CommunityIndexIDs = new List<int?> { _model.CommunityID }, //小区ID
                    UseType = _model.UseType,
                    LikeCondition = _model.filterStr,
                    DistrictIDs = new List<int?>() { 0 },
                    RealtyType = _model.ReleatyType,//默认住宅
                    HotRealty = false,//非重点
                };
                FilterList
                    .Where(x => x.Index == 0).FirstOrDefault().Title = "住宅";
                await GetSecondHouseSource(0, true, true);
            }
            Device.BeginInvokeOnMainThread(() =>
            {
                HideBusyIndicator();
            });
        }

        /// <summary>
        /// Rent counterpart of SecondHandChoose. It differs in order: when the rental list is empty
        /// it builds a fresh query and loads page 0 before calling GetFilter, and it marks tab 0 as
        /// selected.
        /// </summary>
        private async void RentalChoose()
        {
            // The cached rent filter set is taken first. It is fetched only when it is still null.
            _currentFilterResult = _Rentalresult;

            TipVisible = false;
            LowPrice = "";
            HighPrice = "";
            RoomTypeFilterVisible = false;
            PriceFilterVisible = false;

            FilterIsVisible = false;
            TestLayoutIsVisible = false;
            ChooseHouseTypeNum = 0;
            Unit = "元/月";
            SecondHandVisible = false;
            RentalHouseVisible = true;
            _IsSecond = false;
            RentalHouseLabelColor = Color.FromHex("#ffa509");
            SecondLabelColor = Color.White;
            // Called after the side flags here, the reverse of SecondHandChoose; ChangeListStatu
            // reads none of those flags, so the order does not change its result.
            ChangeListStatu();
            Device.BeginInvokeOnMainThread(() =>
            {
                ShowBusyIndicator("加载中");
            });
            // The rental list is built only the first time. Afterwards, switching back keeps the
            // earlier rental filter and results.
            if (RentalHouseList.Count == 0)
            {
                // Built without LikeCondition, unlike the sale query in SecondHandChoose, so this
                // rent query filters by community index, status and property type.
                _rentalFilter = new HouseListFilter()
                {
                    TradeType = 0,//租房
                    RealtyStatus = new List<int> { 0 },//全正常
                    CommunityIndexIDs = new List<int?> { _model.CommunityID }, //小区ID
                    DistrictIDs = new List<int?> { 0 },
                    HotRealty = false,//非重点
                    UseType = _model.UseType,
                    SortFlag = true,
                    RealtyType = _model.ReleatyType,
                };
                FilterList
                        .Where(x => x.Index == 0).FirstOrDefault().Title = "住宅";
                FilterList
                        .Where(x => x.Index == 0).FirstOrDefault().IsSelected = true;
                await GetRentalHouse(0, true, true);
            }
            if (_currentFilterResult == null)
            {
                _currentFilterResult = await _houseServices.GetRentalFilter();
            }
            await GetFilter();
            // Same realignment of tab 0 and the property-type highlight as in SecondHandChoose,
            // read from _rentalFilter.
            if (RentalHouseList.Count != 0)
            {
                switch (_rentalFilter.RealtyType)
                {
                    case (int)RealtyType.Residence:
                        if (_rentalFilter.UseType == (int)UseType.Residence)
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
                    case (int)RealtyType.Store:
                        FilterList.Where(x => x.Index == 0).FirstOrDefault().Title = "商铺";
                        SetDefault("商铺");
                        break;
                    case (int)RealtyType.Office:
                        FilterList.Where(x => x.Index == 0).FirstOrDefault().Title = "写字楼";
                        SetDefault("写字楼");
                        break;
                }
            }
            FilterList.Where(x => x.Index == 2).FirstOrDefault().Title = "租价";
            Device.BeginInvokeOnMainThread(() =>
            {
                HideBusyIndicator();
            });
        }
        /// <summary>
        /// ChooseHouseTypeNum is 1 for sale and 0 for rent. It is set by InitHouseSercListVDataFunc,
        /// SecondHandChoose and RentalChoose, and decides which filter's type is passed to the
        /// search page.
        /// </summary>
        private void GoSearchCommandFunc()
        {
            if (ChooseHouseTypeNum == 1)
            {
                SendDataToSeachModel.typeNum = 1;
                SendDataToSeachModel.typeStr = "二手房";
                // RealtyType.Value requires the current filter to have a property type.
                SendDataToSeachModel.RelatyType = _secondFilter.RealtyType.Value;
                SendDataToSeachModel.UserType = _secondFilter.UseType;
                // The push is not awaited; the method returns as soon as navigation starts.
                CoreMethods.PushPageModel<SearchHouseSourcePageModel>(this.SendDataToSeachModel, false, true);
            }
            else if (ChooseHouseTypeNum == 0)
            {
                SendDataToSeachModel.typeNum = 0;
                SendDataToSeachModel.RelatyType = _rentalFilter.RealtyType.Value;
                SendDataToSeachModel.UserType = _rentalFilter.UseType;
                SendDataToSeachModel.typeStr = "出租房";
                CoreMethods.PushPageModel<SearchHouseSourcePageModel>(this.SendDataToSeachModel, false, true);
            }
        }

        /// <summary>
        /// The card gets the current sale filter's property type, because the detail page needs it
        /// and the list item does not carry it.
        /// </summary>
        public void GoSecondDetail(object obj)
        {
            var house = obj as SecondHandHouse;
            // SecondHandHouse is a class, so this changes the card object held in the list itself.
            house.RealtyType = _secondFilter.RealtyType;
            HouseDetailInput input = new HouseDetailInput()
            {
                HasDetail = false,
                SimpleDetail = house
            };
            CoreMethods.PushPageModel<SecondHandDetailPageModel>(input, false, true);
        }

        public void GoRentalDetail(object obj)
        {
            var house = obj as SecondHandHouse;
            // The card gets the current rent filter's property type before the lease detail page
            // opens.
            house.RealtyType = _rentalFilter.RealtyType;
            HouseDetailInput input = new HouseDetailInput()
            {
                HasDetail = false,
                SimpleDetail = house
            };
            CoreMethods.PushPageModel<LeaseHouseDetailPageModel>(input, false, true);
        }

        /// <summary>
        /// 获取物业类型 房型 价格等筛选条件
        /// </summary>
        /// <returns></returns>
        private async Task GetFilter()
        {
            // The property-type list is rebuilt on every call, with the first entry highlighted by
            // default.
            HouseFilterList.Clear();

            // With no filter set, only HouseFilterList is emptied; the layout, area and price
            // lists keep their old options.
            if (_currentFilterResult != null)
            {
                if (_currentFilterResult.IsOK && _currentFilterResult.filter != null && _currentFilterResult.filter.Count > 0)
                {
                    // Entry order follows the server list; only index 0 gets the #ffa509
                    // highlight, and the rest get #333333.
                    for (int i = 0; i < _currentFilterResult.filter.Count; i++)
                    {
                        var housetype2 = _currentFilterResult.filter[i];
                        if (i == 0)
                        {
                            HouseFilterList.Add(new PivotItemModel()
                            {
                                UseType = housetype2.useType,
                                Title = housetype2.name,
                                Id = housetype2.id,
                                SelectedColor = Color.FromHex("#ffa509")
                            });
                        }
                        else
                        {
                            HouseFilterList.Add(new PivotItemModel()
                            {
                                UseType = housetype2.useType,
                                Title = housetype2.name,
                                Id = housetype2.id,
                                SelectedColor = Color.FromHex("#333333")
                            });
                        }
                    }
                    // For villas, the second entry of the filter list is taken as the default
                    // property type. This relies on the server list having at least two entries
                    // with the villa at index 1.
                    if (_model.UseType == (int)UseType.BieShu)
                    {
                        SetDataByHouse(new PivotItemModel()
                        {
                            UseType = HouseFilterList[1].UseType,
                            Title = HouseFilterList[1].Title,
                            Id = HouseFilterList[1].Id

                        });

                    }
                    else
                    {
                        // Default case: the first server entry becomes the property type whose
                        // layout, area and price options are built.
                        SetDataByHouse(new PivotItemModel()
                        {
                            UseType = HouseFilterList[0].UseType,
                            Title = HouseFilterList[0].Title,
                            Id = HouseFilterList[0].Id
                        });

                    }


                }
                else
                {

                    // A failed or empty filter response shows the server's error message and
                    // leaves the sub-filter lists as they were.
                    await CoreMethods.DisplayAlert("", _currentFilterResult.ErrorMessage, "确定");
                    return;
                }
            }
        }


        /// <summary>
        /// 根据 公盘物业类型 获取相应的 房型 面积 价格 筛选
        /// </summary>
        /// <param name="housetype"></param>
        private void SetDataByHouse(PivotItemModel housetype)
        {
            // Each of the three option lists is cleared and refilled in place rather than
            // replaced, so the bound collection objects stay the same.
            RoomTypeFilterList.Clear();
            // Every sub-filter list starts with "不限" and Id -1. The selection handlers treat Id -1
            // as "clear this bound".
            RoomTypeFilterList.Add(new PivotItemModel() { Title = "不限", Id = -1 });
            List<RoomTypeItem> roomtype = new List<RoomTypeItem>();
            // The branch depends on the page's original _model.ReleatyType, not on the property
            // type being applied.
            if (_model.ReleatyType == (int)RealtyType.Residence)
            {
                // For residences, name alone is not enough, because residence and villa entries
                // are told apart by useType. Both must match.
                roomtype = _currentFilterResult.filter.Where(x =>
                {
                    if (x.name == housetype.Title.ToString())
                    {
                        if (x.useType == housetype.UseType)
                            return true;
                        else
                        {
                            return false;
                        }
                    }
                    else
                        return false;
                }).FirstOrDefault().roomType;
            }
            else
            {
                // Other page types match on name alone, taking the first entry with that name.
                roomtype = _currentFilterResult.filter.Where(x => x.name == housetype.Title.ToString()).FirstOrDefault().roomType;
            }

            // Each roomType key becomes the option Id: an entry with key 2 becomes an option with
            // Id 2, which RoomTypeFilter sends as HouseTypes [2] for residences.
            foreach (var item in roomtype)
            {
                RoomTypeFilterList.Add(new PivotItemModel()
                {
                    Title = item.value,
                    Id = item.key
                });
            }

            HouseAearFilterItemData.Clear();

            // Only this entry gets Id -1; the area options added below set no Id.
            HouseAearFilterItemData.Add(new PivotItemModel() { Title = "不限", Id = -1 });

            List<ConstructionAreaItem> houseAearItemList = new List<ConstructionAreaItem>();
            // Area and price options are looked up by id. For the residence id, useType 0 or 1
            // picks between the two entries that share that id.
            if (housetype.Id == (int)RealtyType.Residence)
            {
                if (housetype.UseType == (int)UseType.Residence)
                {
                    houseAearItemList = _currentFilterResult.filter.Where(x => x.id == housetype.Id && x.useType == 0).FirstOrDefault().constructionArea;
                }
                else
                {
                    houseAearItemList = _currentFilterResult.filter.Where(x => x.id == housetype.Id && x.useType == 1).FirstOrDefault().constructionArea;
                }
            }
            else
            {
                // Other ids are matched by id alone, taking the first entry.
                houseAearItemList = _currentFilterResult.filter.Where(x => x.id == housetype.Id).FirstOrDefault().constructionArea;
            }

            // Each server range keeps its own low and high, which houseArearfilter later turns
            // into ConstructionAreaStart and ConstructionAreaEnd.
            foreach (var item in houseAearItemList)
            {
                HouseAearFilterItemData.Add(new PivotItemModel()
                {
                    Title = item.value,
                    LowHouseArea = item.low,
                    HighHouseArea = item.high
                });
            }

            PriceFilterList.Clear();

            PriceFilterList.Add(new PivotItemModel() { Title = "不限", Id = -1 });

            // Price options come from the entry that matches the chosen property type, selected by
            // the same id and useType rule as the area options above.
            List<PriceItem> priceItems = new List<PriceItem>();
            if (housetype.Id == (int)RealtyType.Residence)
            {
                if (housetype.UseType == (int)UseType.Residence)
                {
                    priceItems = _currentFilterResult.filter.Where(x => x.id == housetype.Id && x.useType == 0).FirstOrDefault().price;
                }
                else
                {
                    priceItems = _currentFilterResult.filter.Where(x => x.id == housetype.Id && x.useType == 1).FirstOrDefault().price;
                }
            }
            else
            {
                priceItems = _currentFilterResult.filter.Where(x => x.id == housetype.Id).FirstOrDefault().price;
            }
            foreach (var item in priceItems)
            {

                // _IsSecond picks the price wording. Sale prices are shown in 万 and rent prices in
                // 元, while the numbers passed on are the same fields.
                if (_IsSecond)
                {
                    var lowPrice = item.low;
                    var hightPrice = item.high;
                    // A low of 0 is shown as "below high". For example, low 0 and high 100 on the
                    // sale side read "100万以下".
                    if (lowPrice == 0)
                    {
                        PriceFilterList.Add(new PivotItemModel()
                        {
                            Title = string.Format("{0}万以下", hightPrice),
                            Id = item.id,
                            LowPrice = lowPrice,
                            HighPrice = hightPrice
                        });
                    }
                    else if (hightPrice == 999999999)
                    {
                        PriceFilterList.Add(new PivotItemModel()
                        {
                            Title = string.Format("{0}万以上", lowPrice),
                            Id = item.id,
                            LowPrice = lowPrice,
                            HighPrice = hightPrice
                        });
                    }
                    else
                    {
                        // Closed range: low 100 and high 200 read 100-200万.
                        PriceFilterList.Add(new PivotItemModel()
                        {
                            Title = string.Format("{0}-{1}万", lowPrice, hightPrice),
                            Id = item.id,
                            LowPrice = lowPrice,
                            HighPrice = hightPrice
                        });
                    }
                }
                else
                {
                    // Rent wording uses 元: low 0 and high 3000 read 3000元以下, and low 2000 with the
                    // open upper end reads 2000元以上. The low-of-0 test comes first on both sides,
                    // so it wins over the open-end test.
                    if (item.low == 0)
                    {
                        PriceFilterList.Add(new PivotItemModel()
                        {
                            Title = string.Format("{0}元以下", item.high),
                            Id = item.id,
                            LowPrice = item.low,
                            HighPrice = item.high
                        });
                    }
                    else if (item.high == 999999999)
                    {
                        PriceFilterList.Add(new PivotItemModel()
                        {
                            Title = string.Format("{0}元以上", item.low),
                            Id = item.id,
                            LowPrice = item.low,
                            HighPrice = item.high
                        });
                    }
                    else
                    {
                        PriceFilterList.Add(new PivotItemModel()
                        {
                            Title = string.Format("{0}-{1}元", item.low, item.high),
                            Id = item.id,
                            LowPrice = item.low,
                            HighPrice = item.high
                        });
                    }

                }


            }

        }


        #region 创建筛选条件


        //面积筛选
        public async void houseArearfilter(PivotItemModel houseArearItem)
        {
            // Applies the tapped area option to the active side's query and reloads page 0; all
            // dropdowns close first.
            HouseArearFilterVisible = false;
            FilterIsVisible = false;
            TestLayoutIsVisible = false;

            // The highlight is matched by Title, the same field the bound rules below test.
            foreach (var item in HouseAearFilterItemData)
            {
                if (item.Title == houseArearItem.Title)
                {
                    item.SelectedColor = Color.FromHex("#ffa509");
                    item.SelectedBackColor = Color.FromHex("#eeeeee"); ;
                }
                else
                {
                    item.SelectedColor = Color.FromHex("#333333");
                    item.SelectedBackColor = Color.White; ;
                }

            }

            if (_IsSecond)
            {
                if (houseArearItem.Id == -1)
                {
                    // Both area bounds set to null means no area constraint.
                    _secondFilter.ConstructionAreaStart = null;
                    _secondFilter.ConstructionAreaEnd = null;
                }
                else if (houseArearItem.Title == "50㎡以下" || houseArearItem.Title == "200㎡以下")
                {
                    // 50㎡以下 and 200㎡以下 are open below: ConstructionAreaStart is null and only
                    // HighHouseArea is sent as the end.
                    _secondFilter.ConstructionAreaStart = null;
                    _secondFilter.ConstructionAreaEnd = (int)houseArearItem.HighHouseArea.Value;
                }
                else if (houseArearItem.Title == "300㎡以上" || houseArearItem.Title == "500㎡以上")
                {
                    // 300㎡以上 and 500㎡以上 are open above: only LowHouseArea is sent, as the start.
                    _secondFilter.ConstructionAreaStart = (int)houseArearItem.LowHouseArea.Value;
                    _secondFilter.ConstructionAreaEnd = null;
                }
                else
                {
                    // Any other range sends both bounds; the (int) cast drops any fractional part
                    // of a bound.
                    _secondFilter.ConstructionAreaStart = (int)houseArearItem.LowHouseArea.Value;
                    _secondFilter.ConstructionAreaEnd = (int)houseArearItem.HighHouseArea.Value;
                }
                // The refreshing flag brackets the reload so the list's pull-to-refresh spinner
                // shows while the filter applies.
                IsRefreshing_SecondHousesListV = true;
                await GetSecondHouseSource(0, true, false);
                IsRefreshing_SecondHousesListV = false;
            }
            else
            {
                // The rent side applies the same title rules to _rentalFilter.
                if (houseArearItem.Id == -1)
                {
                    _rentalFilter.ConstructionAreaStart = null;
                    _rentalFilter.ConstructionAreaEnd = null;
                }
                else if (houseArearItem.Title == "50㎡以下" || houseArearItem.Title == "200㎡以下")
                {
                    _rentalFilter.ConstructionAreaStart = null;
                    _rentalFilter.ConstructionAreaEnd = (int)houseArearItem.HighHouseArea.Value;
                }
                else if (houseArearItem.Title == "300㎡以上" || houseArearItem.Title == "500㎡以上")
                {
                    _rentalFilter.ConstructionAreaStart = (int)houseArearItem.LowHouseArea.Value;
                    _rentalFilter.ConstructionAreaEnd = null;
                }
                else
                {
                    _rentalFilter.ConstructionAreaStart = (int)houseArearItem.LowHouseArea.Value;
                    _rentalFilter.ConstructionAreaEnd = (int)houseArearItem.HighHouseArea.Value;
                }
                IsRefreshing_RentalHouseListV = true;
                await GetRentalHouse(0, true, false);
                IsRefreshing_RentalHouseListV = false;
            }

        }

        //房间数量筛选
        public async void RoomTypeFilter(PivotItemModel roomTypeItem)
        {

            // Applies the tapped layout option and reloads page 0 of the active side; all
            // dropdowns close first.
            RoomTypeFilterVisible = false;
            FilterIsVisible = false;
            TestLayoutIsVisible = false;
            // The highlight is matched by Id, while the selected entry below is looked up by
            // Title.
            foreach (var item in RoomTypeFilterList)
            {
                if (item.Id == roomTypeItem.Id)
                {
                    item.SelectedColor = Color.FromHex("#ffa509");
                    item.SelectedBackColor = Color.FromHex("#eeeeee"); ;
                }
                else
                {
                    item.SelectedColor = Color.FromHex("#333333");
                    item.SelectedBackColor = Color.White; ;
                }
            }

            if (_IsSecond)
            {
                switch (_secondFilter.RealtyType)
                {
                    case (int)RealtyType.Residence:
                        // HouseTypes is replaced by a new empty list on each tap, so only the
                        // latest layout choice is sent.
                        _secondFilter.HouseTypes = new List<int?> { };

                        // The tapped item is looked up again by Title in the current list, so the
                        // Id used below is the one held in RoomTypeFilterList.
                        var selectedItem = RoomTypeFilterList.Where(x => x.Title == roomTypeItem.Title).FirstOrDefault();

                        //不限
                        if (selectedItem.Title == "不限")
                        {
                            _secondFilter.HouseTypes = null;
                            break;
                        }

                        if (_secondFilter.UseType == (int)UseType.Residence)
                        {
                            // "5居及以上" expands to layout ids 5 through 9. The villa ranges below
                            // expand in the same way, for example "3-5居" to 3, 4 and 5.
                            if (selectedItem.Title == "5居及以上")
                            {
                                _secondFilter.HouseTypes.Add(5);
                                _secondFilter.HouseTypes.Add(6);
                                _secondFilter.HouseTypes.Add(7);
                                _secondFilter.HouseTypes.Add(8);
                                _secondFilter.HouseTypes.Add(9);
                                break;
                            }
                            // Any other residence layout is sent by its own Id, for example the
                            // option with Id 2 sends [2].
                            _secondFilter.HouseTypes.Add(selectedItem.Id);

                        }
                        else
                        {
                            // Villas map grouped titles to layout ids; a title not among the three
                            // cases leaves HouseTypes empty rather than null.
                            switch (selectedItem.Title)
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
                            }
                        }

                        break;
                    // Shops and offices always send an empty list, whatever was tapped.
                    case (int)RealtyType.Store:
                        _secondFilter.HouseTypes = new List<int?> { };
                        break;
                    case (int)RealtyType.Office:
                        _secondFilter.HouseTypes = new List<int?> { };
                        break;
                }
                IsRefreshing_SecondHousesListV = true;
                await GetSecondHouseSource(0, true, false);
                IsRefreshing_SecondHousesListV = false;
            }
            else
            {

                // Rent side, same mapping applied to _rentalFilter.
                switch (_rentalFilter.RealtyType)
                {
                    case (int)RealtyType.Residence:
                        _rentalFilter.HouseTypes = new List<int?> { };

                        var selectedItem = RoomTypeFilterList.Where(x => x.Title == roomTypeItem.Title).FirstOrDefault();

                        //不限
                        if (selectedItem.Title == "不限")
                        {
                            _rentalFilter.HouseTypes = null;
                            break;
                        }

                        if (_rentalFilter.UseType == (int)UseType.Residence)
                        {
                            if (selectedItem.Title == "5居及以上")
                            {
                                _rentalFilter.HouseTypes.Add(5);
                                _rentalFilter.HouseTypes.Add(6);
                                _rentalFilter.HouseTypes.Add(7);
                                _rentalFilter.HouseTypes.Add(8);
                                _rentalFilter.HouseTypes.Add(9);
                                break;
                            }
                            _rentalFilter.HouseTypes.Add(selectedItem.Id);

                        }
                        else
                        {
                            switch (selectedItem.Title)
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
                            }
                        }

                        break;
                    case (int)RealtyType.Store:
                        _rentalFilter.HouseTypes = new List<int?> { };
                        break;
                    case (int)RealtyType.Office:
                        _rentalFilter.HouseTypes = new List<int?> { };
                        break;
                }
                IsRefreshing_RentalHouseListV = true;
                await GetRentalHouse(0, true, false);
                IsRefreshing_RentalHouseListV = false;
            }

        }

        //物業 筛选
        public async void HouseTypeFilter(PivotItemModel housetypeItem)
        {
            // Applies a new property type: retitles tab 0, highlights the choice, replaces the
            // active side's query and reloads page 0, then rebuilds the dependent options.
            HouseFilterVisible = false;
            FilterIsVisible = false;
            TestLayoutIsVisible = false;
            // FirstOrDefault takes the first tab in list order, which is the Index 0 tab because
            // ShouldLockedFilterItem adds it first.
            FilterList.FirstOrDefault().Title = housetypeItem.Title;
            foreach (var item in HouseFilterList)
            {
                if (item.Title == housetypeItem.Title)
                {
                    item.SelectedColor = Color.FromHex("#ffa509");
                    item.SelectedBackColor = Color.FromHex("#eeeeee"); ;
                }
                else
                {
                    item.SelectedColor = Color.FromHex("#333333");
                    item.SelectedBackColor = Color.White; ;
                }
            }
            if (_IsSecond)
            {
                // Changing the property type rebuilds the filter from scratch. Price, area, layout
                // and sort choices made earlier are dropped, and the new type starts unfiltered.
                _secondFilter = new HouseListFilter()
                {
                    RealtyStatus = new List<int> { 0 },//全正常
                    CommunityIndexIDs = new List<int?> { _model.CommunityID }, //小区ID
                    DistrictIDs = new List<int?> { 0 },
                    UseType = null,
                    LikeCondition = _model.filterStr,
                    HotRealty = false,//非重点
                };
                _secondFilter.RealtyStatus = new List<int> { 0 };
                _secondFilter.UseType = null;
                // UseType is sent only for the residence type, because residence and villa share
                // that id and differ only by UseType. Other types send null.
                if (housetypeItem.Id == (int)RealtyType.Residence)
                {
                    _secondFilter.UseType = housetypeItem.UseType;
                }
                // RealtyType takes the option's Id, so a later GoSearchCommandFunc passes this
                // type, not the page's original one, to the search page.
                _secondFilter.RealtyType = housetypeItem.Id;
                _secondFilter.HotRealty = false;
                IsRefreshing_SecondHousesListV = true;
                await GetSecondHouseSource(0, true, false);
                IsRefreshing_SecondHousesListV = false;
            }
            else
            {
                // The rent query is rebuilt the same way, without TradeType or SortFlag;
                // GetRentalHouse sets TradeType 0 before the request.
                _rentalFilter = new HouseListFilter()
                {
                    CommunityIndexIDs = new List<int?> { _model.CommunityID }, //小区ID
                    LikeCondition = _model.filterStr,
                    HotRealty = false,//非重点
                    DistrictIDs = new List<int?> { 0 },
                };
                _rentalFilter.UseType = null;
                _rentalFilter.RealtyStatus = new List<int> { 0 };
                if (housetypeItem.Id == 1201)
                {
                    _rentalFilter.UseType = housetypeItem.UseType;
                }
                _rentalFilter.RealtyType = housetypeItem.Id;
                IsRefreshing_RentalHouseListV = true;
                await GetRentalHouse(0, true, false);
                IsRefreshing_RentalHouseListV = false;
            }
            // The layout, area and price options depend on the property type, so they are rebuilt
            // for the new type after the list reloads.
            SetDataByHouse(housetypeItem);

        }

        //租金筛选
        public async void PriceFilter(PivotItemModel priceItem)
        {
            // Applies a preset price option to the active side and reloads page 0; dropdowns close
            // first.
            PriceFilterVisible = false;
            FilterIsVisible = false;
            TestLayoutIsVisible = false;

            // The highlight is matched by Id, so the 不限 entry (Id -1) is highlighted like any
            // other.
            foreach (var item in PriceFilterList)
            {
                if (item.Id == priceItem.Id)
                {
                    item.SelectedColor = Color.FromHex("#ffa509");
                    item.SelectedBackColor = Color.FromHex("#eeeeee"); ;
                }
                else
                {
                    item.SelectedColor = Color.FromHex("#333333");
                    item.SelectedBackColor = Color.White; ;
                }

            }

            if (_IsSecond)
            {
                // Sale presets fill the sale-price bounds; an option with LowPrice 100 and
                // HighPrice 200 sends 100 to 200.
                _secondFilter.StartSaleSumPrice = priceItem.LowPrice;
                _secondFilter.EndSaleSumPrice = priceItem.HighPrice;
                // "不限" (Id -1) clears both price bounds. The values copied from the item just
                // above are overwritten.
                if (priceItem.Id == -1)
                {
                    _secondFilter.StartSaleSumPrice = null;
                    _secondFilter.EndSaleSumPrice = null;
                }
                IsRefreshing_SecondHousesListV = true;
                await GetSecondHouseSource(0, true, false);
                IsRefreshing_SecondHousesListV = false;

            }
            else
            {
                // Rent presets fill the rent-price bounds instead; the sale-price bounds on
                // _rentalFilter are left as they are.
                _rentalFilter.StartRentSumPrice = priceItem.LowPrice;
                _rentalFilter.EndRentSumPrice = priceItem.HighPrice;
                if (priceItem.Id == -1)
                {
                    _rentalFilter.StartRentSumPrice = null;
                    _rentalFilter.EndRentSumPrice = null;
                }
                IsRefreshing_RentalHouseListV = true;
                await GetRentalHouse(0, true, false);
                IsRefreshing_RentalHouseListV = false;

            }
        }



        //售价筛选 自定义
        public async void CustomePriceFilter()
        {
            // The preset highlights are cleared before the input is checked, so even a rejected
            // entry leaves no preset highlighted.
            foreach (var item in PriceFilterList)
            {
                item.SelectedColor = Color.FromHex("#333333");
                item.SelectedBackColor = Color.White; ;
            }

            // At least one bound is required. A single given bound gets the other side filled with
            // 0 or with the 999999999 open bound.
            if (string.IsNullOrEmpty(LowPrice) && string.IsNullOrEmpty(HighPrice))
            {
                await CoreMethods.DisplayAlert("", "请填写价格", "确认");
                return;
            }
            // 不输入 最低价格时
            if (string.IsNullOrEmpty(LowPrice) && !string.IsNullOrEmpty(HighPrice))
            {
                // 检测  最高价 是不是 数字  确认 后 再调用 接口
                Regex r = new Regex("^[0-9]*$");
                // ^[0-9]*$ allows only digits, and TryParse then refuses values too large for an
                // int, so 99999999999 is rejected while 007 is accepted as 7.
                Match ml = r.Match(HighPrice);
                if (ml.Success && int.TryParse(HighPrice, out _))// 只能输入 数字
                {
                    PriceFilterVisible = false;
                    FilterIsVisible = false;
                    TestLayoutIsVisible = false;
                    if (_IsSecond)
                    {
                        // A missing minimum becomes 0, so a maximum of 300 sends 0 to 300. No
                        // refreshing flag is raised around these reloads, unlike PriceFilter.
                        _secondFilter.StartSaleSumPrice = 0;
                        _secondFilter.EndSaleSumPrice = int.Parse(HighPrice);
                        await GetSecondHouseSource(0, true, false);
                    }
                    else
                    {
                        _rentalFilter.StartRentSumPrice = 0;
                        _rentalFilter.EndRentSumPrice = int.Parse(HighPrice);
                        await GetRentalHouse(0, true, false);
                    }

                }
                else
                {
                    await CoreMethods.DisplayAlert("", "请输入正确的数字", "确认");
                    return;
                }
            }
            // 不输入 最高板价格时
            else if (!string.IsNullOrEmpty(LowPrice) && string.IsNullOrEmpty(HighPrice))
            {
                Regex r = new Regex("^[0-9]*$");
                Match ml = r.Match(LowPrice);
                if (ml.Success && int.TryParse(LowPrice, out _))// 只能输入 数字
                {
                    PriceFilterVisible = false;
                    FilterIsVisible = false;
                    TestLayoutIsVisible = false;
                    if (_IsSecond)
                    {
                        _secondFilter.StartSaleSumPrice = int.Parse(LowPrice);
                        // A missing maximum becomes the 999999999 open bound, so a minimum of 300
                        // sends 300 to 999999999.
                        _secondFilter.EndSaleSumPrice = 999999999;
                        await GetSecondHouseSource(0, true, false);
                    }
                    else
                    {
                        _rentalFilter.StartRentSumPrice = int.Parse(LowPrice);
                        _rentalFilter.EndRentSumPrice = 999999999;
                        await GetRentalHouse(0, true, false);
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

                // With both bounds given, both must pass the same digit and int checks.
                Regex r = new Regex("^[0-9]*$");
                Match ml = r.Match(LowPrice);
                Match mh = r.Match(HighPrice);
                if (ml.Success && mh.Success && int.TryParse(LowPrice, out _) && int.TryParse(HighPrice, out _))// 只能输入 数字
                {
                    PriceFilterVisible = false;
                    FilterIsVisible = false;
                    TestLayoutIsVisible = false;
                    // Low above high is rejected, and both inputs are cleared before returning.
                    // Equal values are allowed.
                    if (int.Parse(LowPrice) > int.Parse(HighPrice))
                    {
                        await CoreMethods.DisplayAlert("", "自定义价格最小值不能大于最大值", "确认");
                        LowPrice = "";
                        HighPrice = "";
                        return;
                    }
                    // Equal bounds pass, so 200 and 200 sends exactly 200 to 200.
                    if (_IsSecond)
                    {
                        _secondFilter.StartSaleSumPrice = int.Parse(LowPrice);
                        _secondFilter.EndSaleSumPrice = int.Parse(HighPrice);
                        await GetSecondHouseSource(0, true, false);
                    }
                    else
                    {
                        _rentalFilter.StartRentSumPrice = int.Parse(LowPrice);
                        _rentalFilter.EndRentSumPrice = int.Parse(HighPrice);
                        await GetRentalHouse(0, true, false);
                    }

                }
                else
                {
                    await CoreMethods.DisplayAlert("", "请输入正确的数字", "确认");
                    return;
                }
            }
            // Restores the panel height that KeyBordInputting changed, once a custom price has
            // been applied.
            KeyBoardHidden();
        }

        //筛选条件
        public void FilterSelect(PivotItemModel item)
        {
            // Opening any tab closes the sort list. The first branches also close the other
            // dropdowns, so at most one is open.
            SortListVisible = false;
            TestLayoutIsVisible = false;
            // item.Index picks the dropdown: 0 property type, 1 layout, 2 price, 3 area.
            switch (item.Index)
            {
                case 0:
                    RoomTypeFilterVisible = false;
                    PriceFilterVisible = false;
                    HouseArearFilterVisible = false;
                    // Each row of the dropdown is 46 units tall. For example, 5 property types
                    // give a height of 230.
                    FilterLayoutHeight = HouseFilterList.Count * 46;
                    if (HouseFilterVisible)
                    {
                        HouseFilterVisible = false;
                        // Closing the open tab restores only its own style; the other tabs keep
                        // theirs.
                        Change(item, Color.FromHex("#333333"), "unselected.png");
                    }
                    else
                    {
                        HouseFilterVisible = true;
                        Change(item, Color.FromHex("#ffa509"), "selected.png");
                        // Opening a tab highlights it and resets the other tabs through
                        // ChangeOther, which keeps locked tabs grey.
                        ChangeOther(item);
                    }
                    // FilterIsVisible follows the dropdown that was just toggled, so tapping an
                    // open tab a second time closes the overlay.
                    FilterIsVisible = HouseFilterVisible ? true : false;
                    TestLayoutIsVisible = FilterIsVisible;
                    break;
                case 1:
                    HouseFilterVisible = false;
                    PriceFilterVisible = false;
                    HouseArearFilterVisible = false;
                    // 46 units per row as for tab 0: 不限 plus four layouts gives 230.
                    FilterLayoutHeight = RoomTypeFilterList.Count * 46;
                    if (RoomTypeFilterVisible)
                    {
                        RoomTypeFilterVisible = false;
                        Change(item, Color.FromHex("#333333"), "unselected.png");
                    }
                    else
                    {
                        RoomTypeFilterVisible = true;
                        Change(item, Color.FromHex("#ffa509"), "selected.png");
                        ChangeOther(item);
                    }
                    FilterIsVisible = RoomTypeFilterVisible ? true : false;
                    TestLayoutIsVisible = FilterIsVisible;
                    break;
                case 2:
                    // Each price row is 45 units tall plus a 1-unit separator, with 55 more for
                    // the custom price inputs. For 6 rows the height is 6*45 + 6 + 55 = 331.
                    FilterLayoutHeight = PriceFilterList.Count *45 + PriceFilterList.Count + 55;
                    // PriceHeight is the list part only, without the 55 for the inputs. For 6 rows
                    // it is 276.
                    PriceHeight = PriceFilterList.Count *45 + PriceFilterList.Count;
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
                    // For the price tab the other dropdowns are closed after the toggle rather
                    // than before it; the outcome is the same, since none of them is
                    // PriceFilterVisible.
                    HouseFilterVisible = false;
                    HouseArearFilterVisible = false;
                    RoomTypeFilterVisible = false;
                    FilterIsVisible = PriceFilterVisible ? true : false;
                    TestLayoutIsVisible = FilterIsVisible;
                    break;
                case 3:
                    HouseFilterVisible = false;
                    RoomTypeFilterVisible = false;
                    PriceFilterVisible = false;

                    // Area rows are also 46 units each: 不限 plus five ranges gives 276.
                    FilterLayoutHeight = HouseAearFilterItemData.Count * 46;
                    if (HouseArearFilterVisible)
                    {
                        HouseArearFilterVisible = false;
                        Change(item, Color.FromHex("#333333"), "unselected.png");
                    }
                    else
                    {
                        HouseArearFilterVisible = true;
                        Change(item, Color.FromHex("#ffa509"), "selected.png");
                        ChangeOther(item);
                    }
                    FilterIsVisible = HouseArearFilterVisible ? true : false;
                    TestLayoutIsVisible = FilterIsVisible;
                    break;
            }
        }

        /// <summary>
        /// Called while the custom-price keyboard is up.
        /// </summary>
        public void KeyBordInputting()
        {
            // This height is used while the custom-price keyboard is up: 46 per row plus 55 for
            // the inputs. On iOS the known screen-size strings replace it with a fixed height.
            // Unknown sizes keep the computed value.
            FilterLayoutHeight = PriceFilterList.Count * 46 + 55;
            // Only iOS is special-cased; other platforms keep the computed value.
            if (Device.RuntimePlatform == "iOS")
            {
                // The device-type service is resolved from the FreshIOC container on each call
                // rather than injected through the constructor.
                var device = FreshIOC.Container.Resolve<IDeviceTypServer>();
                string deviceType = device.GetDeviceTypeStrFunc();
                switch (deviceType)
                {
                    case "IPHONE_SIZE_4.0":
                        FilterLayoutHeight = 190;
                        break;
                    case "IPHONE_SIZE_4.7":
                        FilterLayoutHeight = 300;
                        break;
                    case "IPHONE_SIZE_5.5":
                        FilterLayoutHeight = 340;
                        break;
                }
            }
        }
        public void KeyBoardHidden()
        {
            // Restores the keyboard-less price panel height. It uses the same 46-per-row plus 55
            // rule as KeyBordInputting.
            FilterLayoutHeight = PriceFilterList.Count * 46 + 55;
        }

        /// <summary>
        /// Tabs that are not the tapped one are reset. Locked tabs get the same 128-grey as in
        /// ShouldLockedFilterItem, so they keep looking disabled: tab 0 for residences, and tabs 0
        /// and 1 for shops and offices.
        /// </summary>
        private void ChangeOther(PivotItemModel item)
        {
            foreach (var it in FilterList)
            {
                if (it.Index != item.Index)
                {
                    // The lock pattern follows _model.ReleatyType, the page's original type, even
                    // after HouseTypeFilter switches the query to another type.
                    if (_model.ReleatyType == (int)RealtyType.Residence)
                    {
                        if (it.Index == 0)
                        {
                            Change(it, Color.FromRgb(128, 128, 128), "unselected.png");
                        }
                        else
                        {
                            Change(it, Color.FromHex("#333333"), "unselected.png");
                        }
                    }
                    else if (_model.ReleatyType == (int)RealtyType.Store || _model.ReleatyType == (int)RealtyType.Office)
                    {
                        // Shops and offices keep tabs 0 and 1 grey; a ReleatyType matching neither
                        // branch leaves the other tabs unchanged.
                        if (it.Index == 0 || it.Index == 1)
                        {
                            Change(it, Color.FromRgb(128, 128, 128), "unselected.png");
                        }
                        else
                        {
                            Change(it, Color.FromHex("#333333"), "unselected.png");
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Used on a trade-type switch to reset tab styling to the default: tab 0 highlighted and
        /// the rest plain, with the layout and price options unselected.
        /// </summary>
        public void ChangeListStatu()
        {
            // Tab 0 gets orange and the selected icon even when it is a locked tab, until
            // ChangeOther greys it again on the next tab open.
            foreach (var item in FilterList)
            {
                if (item.Index == 0)
                    Change(item, Color.FromHex("#ffa509"), "selected.png");
                else
                    Change(item, Color.FromHex("#333333"), "unselected.png");
            }

            // Only colours are reset; the area and property-type options and the queries
            // themselves are left as they are.
            foreach (var item in RoomTypeFilterList)
            {
                item.SelectedColor = Color.FromHex("#333333");
                item.SelectedBackColor = Color.White; ;
            }
            foreach (var item in PriceFilterList)
            {
                item.SelectedColor = Color.FromHex("#333333");
                item.SelectedBackColor = Color.White; ;
            }
        }

        /// <summary>
        /// Sets only colour and icon. The background colour and enabled state are left unchanged.
        /// </summary>
        private static void Change(PivotItemModel item, Color color, string image)
        {
            item.SelectedColor = color;
            item.SelectedImage = image;
        }

        #endregion
        /// <summary>
        /// Reloads page 0 of the visible list whenever a pushed page returns, for example the
        /// forced follow-up page, so its results are current.
        /// </summary>
        public override async void ReverseInit(object returnedData)
        {

            // The side is decided by RentalHouseVisible, and the other side's list is not
            // refreshed.
            if (RentalHouseVisible)
            {
                await GetRentalHouse(0, true, false);
            }
            else
            {
                await GetSecondHouseSource(0, true, false);
            }

        }
    }
}
