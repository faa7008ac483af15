/*
 * Runs a client-source list screen with two tabs, buy and rent. Each tab has its own ClientParam
 * query, its own ObservableCollection of rows and its own refresh flag. Init or a tab command
 * builds a default param. GetFilter then fetches that tab's filter metadata into the status, type,
 * price and "more" option lists, and GetBuyClientSource or GetRentalClientSource loads rows from
 * the service into the bound collection. Every filter, sort and refresh handler edits the active
 * param and reloads page 0. BuyListVisible picks which param and list each handler touches, and
 * _currentFilter must be loaded by GetFilter before the price and "more" panels can be rebuilt.
 */
using System;
using FenviVex.Common;
using Xamarin.Forms;
using System.Collections.ObjectModel;
using FenviVex.Models;
using FenviVex.Services;
using FenviVex.Services.ClientSource;
using FenviVex.Models.ClientSource;
using System.Collections.Generic;
using Plugin.Settings;
using FenviVex.Models.ClientSource.AddClient;
using System.Linq;
using FenviVex.Models.HouseSourceModel.AddNewHouse;
using Plugin.Media.Abstractions;
using Plugin.Media;


using FreshMvvm;

namespace FenviVex.PageModels.ClientSource
{
    /// <summary>
    /// Page model for the client list. Most members are bindable properties that raise
    /// PropertyChanged through the base class. The behaviour lives in the commands and in the
    /// public handlers the page calls directly: FilterSelected, StatuSeleted, HouseSeleted,
    /// PriceFilter, CustomePriceFilter, Sort, Close and the keyboard hooks.
    /// </summary>
    public class ClientSourcePageModel : BasePageModel
    {
        /// <summary>
        /// Backing value for the buy tab's top-area visibility; it is never written in this class.
        /// </summary>
        private bool _currentBuyTopVisible;

        /// <summary>
        /// BuyChoose copies this into TopVisible, so the top area can be visible on one tab and
        /// hidden on the other.
        /// </summary>
        public bool CurrentBuyTopVisible
        {
            get
            {
                return _currentBuyTopVisible;
            }
            set
            {
                // Setters raise PropertyChanged only on an actual change, so assigning the same
                // value again does not notify bindings.
                if (_currentBuyTopVisible == value)
                {
                    return;
                }
                _currentBuyTopVisible = value;
                RaisePropertyChanged("CurrentBuyTopVisible");
            }
        }
        private bool _currentRentTopVisible;

        /// <summary>
        /// RentalChoose copies this into TopVisible on every switch to the rent tab, mirroring
        /// CurrentBuyTopVisible.
        /// </summary>
        public bool CurrentRentTopVisible
        {
            get
            {
                return _currentRentTopVisible;
            }
            set
            {
                if (_currentRentTopVisible == value)
                {
                    return;
                }
                _currentRentTopVisible = value;
                RaisePropertyChanged("CurrentRentTopVisible");
            }
        }
        private bool _topVisible;
        /// <summary>
        /// Set to false in the constructor and otherwise only assigned from CurrentBuyTopVisible or
        /// CurrentRentTopVisible when the tab changes.
        /// </summary>
        public bool TopVisible
        {
            get
            {
                return _topVisible;
            }
            set
            {
                if (_topVisible == value)
                {
                    return;
                }
                _topVisible = value;
                RaisePropertyChanged("TopVisible");
            }
        }
        private bool _sortListVisible;
        /// <summary>
        /// Every assignment in this class sets it to false, so any tab switch, backdrop tap, filter
        /// tab tap or Close hides the sort menu.
        /// </summary>
        public bool SortListVisible
        {
            get
            {
                return _sortListVisible;
            }
            set
            {
                if (_sortListVisible == value)
                {
                    return;
                }
                _sortListVisible = value;
                RaisePropertyChanged("SortListVisible");
            }
        }

        /// <summary>
        /// A single instance is created in the constructor and reused for every push to the search
        /// page. The tab switches update ClientTypeNum and ClientStr, and GoSearchCommandFunc fills
        /// RealtyID, UseType and isMyCustomers just before each push.
        /// </summary>
        private SearchSenderDataModel searchSenderDataModel;

        private bool _tipVisible;
        /// <summary>
        /// Shows the empty-list tip. Both loaders recompute it from the active list's count at the
        /// end. It is cleared on a tab switch and when the price panel opens.
        /// </summary>
        public bool TipVisible
        {
            get
            {
                return _tipVisible;
            }
            set
            {
                if (_tipVisible == value)
                {
                    return;
                }
                _tipVisible = value;
                RaisePropertyChanged("TipVisible");
            }
        }

        private bool _filterIsVisible;
        /// <summary>
        /// True while any of the status, type, price or "more" panels is open. FilterSelected sets
        /// BgVisible to the same value so the backdrop follows the panel.
        /// </summary>
        public bool FilterIsVisible
        {
            get
            {
                return _filterIsVisible;
            }
            set
            {
                if (_filterIsVisible == value)
                {
                    return;
                }
                _filterIsVisible = value;
                RaisePropertyChanged("FilterIsVisible");
            }
        }

        private double _filterHeight;
        /// <summary>
        /// Height of the open dropdown in layout units. Each FilterSelected case sets it from the
        /// row count, and the keyboard hooks override it for the price panel.
        /// </summary>
        public double FilterHeight
        {
            get
            {
                return _filterHeight;
            }
            set
            {
                if (_filterHeight == value)
                {
                    return;
                }
                _filterHeight = value;
                RaisePropertyChanged("FilterHeight");
            }
        }

        private int _priceHeight;
        /// <summary>
        /// Height of the price rows only: PriceFilterList.Count * 46, without the 55 extra units
        /// that FilterHeight adds for the custom price inputs.
        /// </summary>
        public int PriceHeight
        {
            get
            {
                return _priceHeight;
            }
            set
            {
                if (_priceHeight == value)
                {
                    return;
                }
                _priceHeight = value;
                RaisePropertyChanged("PriceHeight");
            }
        }

        private ObservableCollection<PivotItemModel> _statuList;
        /// <summary>
        /// Status options for tab 0. GetFilter replaces this with a new collection on each call, so
        /// code holding an older reference sees stale items. Each item's Id is the status key that
        /// StatuSeleted writes into listCustomerStatus.
        /// </summary>
        public ObservableCollection<PivotItemModel> StatuList
        {
            get
            {
                return _statuList;
            }
            set
            {
                if (Equals(_statuList, value))
                {
                    return;
                }
                _statuList = value;
                RaisePropertyChanged("StatuList");
            }
        }

        private bool _statuListVisible;
        /// <summary>
        /// Visibility of the status dropdown. FilterSelected toggles it, and it is forced off when
        /// another panel opens or a status is chosen.
        /// </summary>
        public bool StatuListVisible
        {
            get
            {
                return _statuListVisible;
            }
            set
            {
                if (_statuListVisible == value)
                {
                    return;
                }
                _statuListVisible = value;
                RaisePropertyChanged("StatuListVisible");
            }
        }

        private ObservableCollection<PivotItemModel> _buildList;
        /// <summary>
        /// Property-type options for tab 1, replaced by GetFilter like StatuList. Id is the realty
        /// type and UseType separates the two 1301 entries. HouseFilter copies both into the active
        /// param.
        /// </summary>
        public ObservableCollection<PivotItemModel> BuildList
        {
            get
            {
                return _buildList;
            }
            set
            {
                if (Equals(_buildList, value))
                {
                    return;
                }
                _buildList = value;
                RaisePropertyChanged("BuildList");
            }
        }

        private bool _buildVisible;
        /// <summary>
        /// Visibility of the property-type dropdown, toggled by FilterSelected case 1.
        /// </summary>
        public bool BuildVisible
        {
            get
            {
                return _buildVisible;
            }
            set
            {
                if (_buildVisible == value)
                {
                    return;
                }
                _buildVisible = value;
                RaisePropertyChanged("BuildVisible");
            }
        }

        private bool _priceFilterVisible;
        /// <summary>
        /// Visibility of the price dropdown, toggled by FilterSelected case 2. PriceFilter and a
        /// valid custom price close it.
        /// </summary>
        public bool PriceFilterVisible
        {
            get
            {
                return _priceFilterVisible;
            }
            set
            {
                if (_priceFilterVisible == value)
                {
                    return;
                }
                _priceFilterVisible = value;
                RaisePropertyChanged("PriceFilterVisible");
            }
        }

        private Command _customePriceCommand;
        /// <summary>
        /// Bound to CustomePriceFilter, which reads LowPrice and HighPrice.
        /// </summary>
        public Command CustomePriceCommand
        {
            get
            {
                return _customePriceCommand;
            }
            set
            {
                if (Equals(_customePriceCommand, value))
                {
                    return;
                }
                _customePriceCommand = value;
                RaisePropertyChanged("CustomePriceCommand");
            }
        }

        private string _lowPrice;
        /// <summary>
        /// Raw text of the custom lower-price input. CustomePriceFilter validates it against
        /// ^[0-9]*$ before parsing. It is cleared only when the lower bound is greater than the
        /// upper bound.
        /// </summary>
        public string LowPrice
        {
            get
            {
                return _lowPrice;
            }
            set
            {
                if (string.Equals(_lowPrice, value, StringComparison.Ordinal))
                {
                    return;
                }
                _lowPrice = value;
                RaisePropertyChanged("LowPrice");
            }
        }

        private string _highPrice;
        /// <summary>
        /// Raw text of the custom upper-price input, validated and parsed the same way as LowPrice.
        /// </summary>
        public string HighPrice
        {
            get
            {
                return _highPrice;
            }
            set
            {
                if (string.Equals(_highPrice, value, StringComparison.Ordinal))
                {
                    return;
                }
                _highPrice = value;
                RaisePropertyChanged("HighPrice");
            }
        }

        private string _unit;
        /// <summary>
        /// Set to 万 in the constructor and by BuyChoose, and to 元 by RentalChoose.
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
                {
                    return;
                }
                _unit = value;
                RaisePropertyChanged("Unit");
            }
        }

        private ObservableCollection<PivotItemModel> _priceFilterList;
        /// <summary>
        /// Price options for the active type. The same instance is kept for the page's lifetime.
        /// SetPriceAndMoreByHouse clears and refills it in place, so bindings see item changes
        /// rather than a new collection.
        /// </summary>
        public ObservableCollection<PivotItemModel> PriceFilterList
        {
            get
            {
                return _priceFilterList;
            }
            set
            {
                if (Equals(_priceFilterList, value))
                {
                    return;
                }
                _priceFilterList = value;
                RaisePropertyChanged("PriceFilterList");
            }
        }

        private Command _resetCommand;
        /// <summary>
        /// Bound to MoreFilterReset, which only clears selections in the "more" lists.
        /// </summary>
        public Command ResetCommand
        {
            get
            {
                return _resetCommand;
            }
            set
            {
                if (Equals(_resetCommand, value))
                {
                    return;
                }
                _resetCommand = value;
                RaisePropertyChanged("ResetCommand");
            }
        }

        private Command _okCommand;
        /// <summary>
        /// Bound to MoreFilterSelected, which applies the "more" selections and reloads.
        /// </summary>
        public Command OkCommand
        {
            get
            {
                return _okCommand;
            }
            set
            {
                if (Equals(_okCommand, value))
                {
                    return;
                }
                _okCommand = value;
                RaisePropertyChanged("OkCommand");
            }
        }

        private bool _moreVisible;
        /// <summary>
        /// Visibility of the full-height "more" panel, toggled by FilterSelected case 3.
        /// </summary>
        public bool MoreVisible
        {
            get
            {
                return _moreVisible;
            }
            set
            {
                if (_moreVisible == value)
                {
                    return;
                }
                _moreVisible = value;
                RaisePropertyChanged("MoreVisible");
            }
        }

        private ObservableCollection<MoreFilter> _layoutList;
        /// <summary>
        /// Room-count options, filled by SetMoreData from the filter entry's roomType.
        /// MoreFilterSelected reads them only when the active type is 1301.
        /// </summary>
        public ObservableCollection<MoreFilter> LayoutList
        {
            get
            {
                return _layoutList;
            }
            set
            {
                if (Equals(_layoutList, value))
                {
                    return;
                }
                _layoutList = value;
                RaisePropertyChanged("LayoutList");
            }
        }

        private bool _layoutListVisible;
        /// <summary>
        /// Shows the layout section of the "more" panel. SetMoreData sets it true for 1301 and
        /// false for 1302.
        /// </summary>
        public bool LayoutListVisible
        {
            get
            {
                return _layoutListVisible;
            }
            set
            {
                if (_layoutListVisible == value)
                {
                    return;
                }
                _layoutListVisible = value;
                RaisePropertyChanged("LayoutListVisible");
            }
        }

        private ObservableCollection<MoreFilter> _tradeTypeList;
        /// <summary>
        /// Trade-type options, filled from shopTradeType. MoreFilterSelected copies the selected Id
        /// into Industry only for type 1302.
        /// </summary>
        public ObservableCollection<MoreFilter> TradeTypeList
        {
            get
            {
                return _tradeTypeList;
            }
            set
            {
                if (Equals(_tradeTypeList, value))
                {
                    return;
                }
                _tradeTypeList = value;
                RaisePropertyChanged("TradeTypeList");
            }
        }

        private bool _tradeTypeVisible;
        /// <summary>
        /// Shows the trade-type section of the "more" panel. SetMoreData sets it true only for
        /// 1302.
        /// </summary>
        public bool TradeTypeVisible
        {
            get
            {
                return _tradeTypeVisible;
            }
            set
            {
                if (_tradeTypeVisible == value)
                {
                    return;
                }
                _tradeTypeVisible = value;
                RaisePropertyChanged("TradeTypeVisible");
            }
        }

        private ObservableCollection<MoreFilter> _areaList;
        /// <summary>
        /// Area options. Low and High go into MinAreaNums and MaxAreaNums for every realty type.
        /// </summary>
        public ObservableCollection<MoreFilter> AreaList
        {
            get
            {
                return _areaList;
            }
            set
            {
                if (Equals(_areaList, value))
                {
                    return;
                }
                _areaList = value;
                RaisePropertyChanged("AreaList");
            }
        }

        private ObservableCollection<MoreFilter> _sortList;
        /// <summary>
        /// The four fixed sort options built in the constructor. Sort and HouseFilter read the
        /// selected entry's Key and SortFlag.
        /// </summary>
        public ObservableCollection<MoreFilter> SortList
        {
            get
            {
                return _sortList;
            }
            set
            {
                if (Equals(_sortList, value))
                {
                    return;
                }
                _sortList = value;
                RaisePropertyChanged("SortList");
            }
        }

        private ObservableCollection<MoreFilter> _publicClassTypeList;
        /// <summary>
        /// Public/private customer-type options. The selected item's Id goes to PublicCustomerType
        /// for every realty type.
        /// </summary>
        public ObservableCollection<MoreFilter> PublicClassTypeList
        {
            get
            {
                return _publicClassTypeList;
            }
            set
            {
                if (Equals(_publicClassTypeList, value))
                {
                    return;
                }
                _publicClassTypeList = value;
                RaisePropertyChanged("PublicClassTypeList");
            }
        }

        private Color _buyLabelColor;
        public Color BuyLabelColor
        {
            get
            {
                return _buyLabelColor;
            }
            set
            {
                if (EqualityComparer<Color>.Default.Equals(_buyLabelColor, value))
                {
                    return;
                }
                _buyLabelColor = value;
                // LeftImage has no setter and is computed from this colour, so its change is
                // raised here for the image binding.
                RaisePropertyChanged("LeftImage");
                RaisePropertyChanged("BuyLabelColor");
            }
        }

        private Command _buyCommand;
        /// <summary>
        /// Bound to BuyChoose, the buy tab header.
        /// </summary>
        public Command BuyCommand
        {
            get
            {
                return _buyCommand;
            }
            set
            {
                if (Equals(_buyCommand, value))
                {
                    return;
                }
                _buyCommand = value;
                RaisePropertyChanged("BuyCommand");
            }
        }

        private Color _rentalLabelColor;
        /// <summary>
        /// Set to the highlight colour when the rent tab is active and to white otherwise.
        /// </summary>
        public Color RentalLabelColor
        {
            get
            {
                return _rentalLabelColor;
            }
            set
            {
                if (EqualityComparer<Color>.Default.Equals(_rentalLabelColor, value))
                {
                    return;
                }
                _rentalLabelColor = value;
                // RightImage is computed from this colour and is raised here for the same reason.
                RaisePropertyChanged("RightImage");
                RaisePropertyChanged("RentalLabelColor");
            }
        }

        /// <summary>
        /// Derived from BuyLabelColor: the selected image is used only while that colour equals
        /// #ffa509.
        /// </summary>
        public string LeftImage
        {
            get
            {
                if (BuyLabelColor == Color.FromHex("#ffa509"))
                {
                    return "topLeftSelected.png";
                }
                return "topLeftUnSelected.png";
            }
        }

        /// <summary>
        /// BuyChoose and RentalChoose set the two label colours opposite to each other, so after a
        /// switch exactly one of LeftImage and RightImage uses its selected image.
        /// </summary>
        public string RightImage
        {
            get
            {
                if (RentalLabelColor == Color.FromHex("#ffa509"))
                {
                    return "topRightSelected.png";
                }
                return "topRightUnSelected.png";
            }
        }

        private Command _rentalCommand;
        /// <summary>
        /// Bound to RentalChoose, the rent tab header.
        /// </summary>
        public Command RentalCommand
        {
            get
            {
                return _rentalCommand;
            }
            set
            {
                if (Equals(_rentalCommand, value))
                {
                    return;
                }
                _rentalCommand = value;
                RaisePropertyChanged("RentalCommand");
            }
        }

        private Command _goSearchCommand;
        /// <summary>
        /// Bound to GoSearchCommandFunc.
        /// </summary>
        public Command GoSearchCommand
        {
            get
            {
                return _goSearchCommand;
            }
            set
            {
                if (Equals(_goSearchCommand, value))
                {
                    return;
                }
                _goSearchCommand = value;
                RaisePropertyChanged("GoSearchCommand");
            }
        }

        private Command _addNewHouseCommand;
        /// <summary>
        /// Bound to AddClient, which opens the new-client flow for the active trade type.
        /// </summary>
        public Command AddNewHouseCommand
        {
            get
            {
                return _addNewHouseCommand;
            }
            set
            {
                if (Equals(_addNewHouseCommand, value))
                {
                    return;
                }
                _addNewHouseCommand = value;
                RaisePropertyChanged("AddNewHouseCommand");
            }
        }

        private ObservableCollection<Models.ClientSource.BuyList> _buyList;
        /// <summary>
        /// Rows of the buy tab. This instance is created once in the constructor and then only
        /// cleared and appended to, never replaced.
        /// </summary>
        public ObservableCollection<Models.ClientSource.BuyList> BuyList
        {
            get
            {
                return _buyList;
            }
            set
            {
                if (Equals(_buyList, value))
                {
                    return;
                }
                _buyList = value;
                RaisePropertyChanged("BuyList");
            }
        }

        private ObservableCollection<Models.ClientSource.BuyList> _rentalList;
        /// <summary>
        /// Rows of the rent tab. They use the same row model as the buy tab but get
        /// GoRental_DetailFunc as their detail command.
        /// </summary>
        public ObservableCollection<Models.ClientSource.BuyList> RentalList
        {
            get
            {
                return _rentalList;
            }
            set
            {
                if (Equals(_rentalList, value))
                {
                    return;
                }
                _rentalList = value;
                RaisePropertyChanged("RentalList");
            }
        }

        private bool _buyListVisible;
        /// <summary>
        /// The tab switch that nearly every handler branches on to pick _buyParm or _rentalParm,
        /// BuyList or RentalList, and the buy or rent loader.
        /// </summary>
        public bool BuyListVisible
        {
            get
            {
                return _buyListVisible;
            }
            set
            {
                if (_buyListVisible == value)
                {
                    return;
                }
                _buyListVisible = value;
                RaisePropertyChanged("BuyListVisible");
            }
        }

        private bool _rentalListVisible;
        /// <summary>
        /// Always the opposite of BuyListVisible after a tab command. Only BuyListVisible is read
        /// to choose the active tab.
        /// </summary>
        public bool RentalListVisible
        {
            get
            {
                return _rentalListVisible;
            }
            set
            {
                if (_rentalListVisible == value)
                {
                    return;
                }
                _rentalListVisible = value;
                RaisePropertyChanged("RentalListVisible");
            }
        }

        /// <summary>
        /// Service supplied through the constructor. It provides the two filter payloads, the paged
        /// client list and the contact-number lookup.
        /// </summary>
        private IClientSourceServices _clientSourceService;

        private ObservableCollection<PivotItemModel> _filterList;
        public ObservableCollection<PivotItemModel> FilterList
        {
            get
            {
                return _filterList;
            }
            set
            {
                if (Equals(_filterList, value))
                {
                    return;
                }
                _filterList = value;
                RaisePropertyChanged("FilterList");
            }
        }

        private DetailInput senderModel;
        /// <summary>
        /// Query for the buy tab. It is null until Init or BuyChoose builds it, and handlers such
        /// as PriceFilter, Sort and MoreFilterSelected dereference it without a check. HouseFilter
        /// replaces it with a new object.
        /// </summary>
        private ClientParam _buyParm;
        /// <summary>
        /// Query for the rent tab, with the same lifecycle as _buyParm. Its listTradeType holds 0.
        /// </summary>
        private ClientParam _rentalParm;
        private int _tradeType;
        /// <summary>
        /// Last filter payload fetched by GetFilter for the active tab. SetPriceAndMoreByHouse and
        /// SetMoreData search its filter list, so it must come from the same tab as the param being
        /// edited.
        /// </summary>
        private CustomerFilterDto _currentFilter;

        private bool _bgVisible;
        /// <summary>
        /// Visibility of the dimmed backdrop behind an open dropdown. Tapping it runs BgCommand.
        /// </summary>
        public bool BgVisible
        {
            get
            {
                return _bgVisible;
            }
            set
            {
                if (_bgVisible == value)
                {
                    return;
                }
                _bgVisible = value;
                RaisePropertyChanged("BgVisible");
            }
        }

        private Command _bgCommand;
        /// <summary>
        /// Bound to BgSelected.
        /// </summary>
        public Command BgCommand
        {
            get
            {
                return _bgCommand;
            }
            set
            {
                if (Equals(_bgCommand, value))
                {
                    return;
                }
                _bgCommand = value;
                RaisePropertyChanged("BgCommand");
            }
        }

        private Command _buyListRefresh;
        /// <summary>
        /// Pull-to-refresh command for the buy list.
        /// </summary>
        public Command BuyListRefresh
        {
            get
            {
                return _buyListRefresh;
            }
            set
            {
                if (Equals(_buyListRefresh, value))
                {
                    return;
                }
                _buyListRefresh = value;
                RaisePropertyChanged("BuyListRefresh");
            }
        }

        private Command _rentalListRefresh;
        /// <summary>
        /// Pull-to-refresh command for the rent list.
        /// </summary>
        public Command RentalListRefresh
        {
            get
            {
                return _rentalListRefresh;
            }
            set
            {
                if (Equals(_rentalListRefresh, value))
                {
                    return;
                }
                _rentalListRefresh = value;
                RaisePropertyChanged("RentalListRefresh");
            }
        }

        private bool _buyListIsRefresh;
        /// <summary>
        /// Drives the buy list's pull-to-refresh spinner. GetBuyClientSource sets it true for a
        /// refresh and false on every exit path.
        /// </summary>
        public bool BuyListIsRefresh
        {
            get
            {
                return _buyListIsRefresh;
            }
            set
            {
                if (_buyListIsRefresh == value)
                {
                    return;
                }
                _buyListIsRefresh = value;
                RaisePropertyChanged("BuyListIsRefresh");
            }
        }

        private bool _rentalListIsRefresh;
        /// <summary>
        /// Drives the rent list's pull-to-refresh spinner, managed by GetRentalClientSource the
        /// same way.
        /// </summary>
        public bool RentalListIsRefresh
        {
            get
            {
                return _rentalListIsRefresh;
            }
            set
            {
                if (_rentalListIsRefresh == value)
                {
                    return;
                }
                _rentalListIsRefresh = value;
                RaisePropertyChanged("RentalListIsRefresh");
            }
        }

        /// <summary>
        /// Puts the page in its buy-tab starting state. It builds the fixed tab and sort lists and
        /// wires every command. It makes no network call and builds no ClientParam; Init does that.
        /// </summary>
        public ClientSourcePageModel(IClientSourceServices service)
        {
            TopVisible = false;
            SortListVisible = false;
            // Index 0 to 3 is the tab id that FilterSelected switches on. StatuSeleted and
            // HouseFilter also find tabs 0 and 1 by position, so list order must match Index.
            FilterList = new ObservableCollection<PivotItemModel>()
            {
                new PivotItemModel() {Title = "流通", Index = 0,SelectedImage="selected.png",SelectedColor=Color.FromHex("#ffa509")},
                new PivotItemModel() {Title = "住宅", Index = 1,SelectedImage = "unselected.png"},
                new PivotItemModel() { Title = "总价", Index = 2,SelectedImage = "unselected.png" },
                new PivotItemModel() { Title = "更多", Index = 3,SelectedImage = "unselected.png" }
            };
            // The custom price inputs start labelled in 万 because the buy tab is shown first.
            Unit = "万";
            TipVisible = false;
            searchSenderDataModel = new SearchSenderDataModel();
            // ClientTypeNum 1 and "求购" match the buy tab, which is shown first. RentalChoose
            // switches them to 0 and "求租".
            searchSenderDataModel.ClientTypeNum = 1;
            searchSenderDataModel.ClientStr = "求购";
            BuyListRefresh = new Command(BuyRefresh);
            RentalListRefresh = new Command(RentalRefresh);
            // The service is stored before any command can run, since every loader and filter
            // handler goes through it.
            _clientSourceService = service;

            // The colours go through the setters so LeftImage and RightImage are notified. The buy
            // colour is set last, leaving the buy image selected.
            RentalLabelColor = Color.White;
            BuyLabelColor = Color.FromHex("#ffa509");
            BuyListVisible = true;
            RentalListVisible = false;
            RentalListIsRefresh = false;
            BuyListIsRefresh = false;
            BgVisible = false;
            // Both row collections exist before Init runs. Init's empty-count check therefore sees
            // 0 on first entry and triggers the initial load.
            BuyList = new ObservableCollection<Models.ClientSource.BuyList>();
            RentalList = new ObservableCollection<Models.ClientSource.BuyList>();
            // Starts empty; SetPriceAndMoreByHouse fills it once GetFilter has a payload.
            PriceFilterList = new ObservableCollection<PivotItemModel>();
            RentalCommand = new Command(RentalChoose);
            BuyCommand = new Command(BuyChoose);
            GoSearchCommand = new Command(GoSearchCommandFunc);
            CustomePriceCommand = new Command(CustomePriceFilter);
            AddNewHouseCommand = new Command(AddClient);

            // SortFlag is true for the two entries titled 倒序 and false for the 顺序 entry.
            // HouseFilter copies ColumnName and SortFlag from the selected entry when it rebuilds
            // the param, so the sort survives a type change.
            SortList = new ObservableCollection<MoreFilter>()
            {
                new MoreFilter(){Title="默认排序",Key="",SortFlag=true},
                new MoreFilter(){Title="带看时间倒序",Key="LastEncounterDateTime",SortFlag=true},
                new MoreFilter(){Title="跟进时间倒序",Key="LastFollowupDateTime",SortFlag=true},
                new MoreFilter(){Title="客户级别顺序",Key="CustomerClass",SortFlag=false}
            };
            // The four "more" lists start empty and are filled by SetMoreData. They are never
            // replaced, so the panel's bindings stay attached.
            PublicClassTypeList = new ObservableCollection<MoreFilter>();
            AreaList = new ObservableCollection<MoreFilter>();
            TradeTypeList = new ObservableCollection<MoreFilter>();
            LayoutList = new ObservableCollection<MoreFilter>();
            TradeTypeVisible = false;
            LayoutListVisible = false;
            OkCommand = new Command(MoreFilterSelected);
            ResetCommand = new Command(MoreFilterReset);
            // _tradeType is 1 for buying and 0 for renting, matching listTradeType in the params.
            // It goes to the detail pages and AddClient and picks the analytics event names.
            _tradeType = 1;
            senderModel = new DetailInput();
            // Tapping the backdrop only closes panels through BgSelected and leaves the params
            // unchanged.
            BgCommand = new Command(BgSelected);

        }

        #region 更多筛选
        /// <summary>
        /// Deselects every "more" option without reloading. The params change only when OkCommand
        /// runs MoreFilterSelected.
        /// </summary>
        private void MoreFilterReset(object obj)
        {
            // PublicClassTypeList and AreaList are iterated without null checks; the constructor
            // has already created them.
            foreach (MoreFilter item in PublicClassTypeList)
            {
                if (item.IsSelected)
                {
                    item.IsSelected = false;
                }
            }
            foreach (MoreFilter item in AreaList)
            {
                if (item.IsSelected)
                {
                    item.IsSelected = false;
                }
            }
            // A null LayoutList ends the reset here, so TradeTypeList keeps its selections in that
            // case.
            if (LayoutList != null)
            {
                foreach (MoreFilter item in LayoutList)
                {
                    if (item.IsSelected)
                    {
                        item.IsSelected = false;
                    }
                }
            }
            else
            {
                return;
            }
            if (TradeTypeList != null)
            {
                foreach (MoreFilter item in TradeTypeList)
                {
                    if (item.IsSelected)
                    {
                        item.IsSelected = false;
                    }
                }
            }
            else
            {
                return;
            }
        }

        /// <summary>
        /// Applies the "more" panel to the active list's param and reloads page 0. Only the first
        /// selected item in each list is used. Layout applies only to 1301 and trade type
        /// (Industry) only to 1302; 1303 uses neither. Any exception, including one from int.Parse,
        /// is swallowed and the list is not reloaded.
        /// </summary>
        async void MoreFilterSelected(object obj)
        {
            // The panel and backdrop are closed before the param is touched, so they stay closed
            // even if a parse below throws and the catch swallows it.
            MoreVisible = false;
            FilterIsVisible = false;
            BgVisible = false;
            try
            {
                if (BuyListVisible)
                {
                    if (PublicClassTypeList.Any(x => x.IsSelected))
                    {
                        // With several items selected, only the first in list order counts. An
                        // unselected list sets PublicCustomerType to null, removing that filter.
                        var parm = PublicClassTypeList.Where(x => x.IsSelected).FirstOrDefault();
                        // _buyParm must already exist, set by Init or BuyChoose, before the panel
                        // is confirmed.
                        _buyParm.PublicCustomerType = parm.Id;
                    }
                    else
                    {
                        _buyParm.PublicCustomerType = null;
                    }
                    // An area option with only a lower bound, for example Low 100 and High null,
                    // sends MinAreaNums 100 and MaxAreaNums null.
                    if (AreaList.Any(x => x.IsSelected))
                    {
                        var parm = AreaList.Where(x => x.IsSelected).FirstOrDefault();
                        if (parm.Low.HasValue)
                        {
                            // Low and High are nullable doubles turned into text and parsed as
                            // int. A whole value such as 50 gives "50" and parses; a fraction such
                            // as 50.5 throws.
                            _buyParm.MinAreaNums = int.Parse(parm.Low.ToString());
                        }
                        else
                        {
                            _buyParm.MinAreaNums = null;
                        }
                        if (parm.High.HasValue)
                        {
                            _buyParm.MaxAreaNums = int.Parse(parm.High.ToString());
                        }
                        else
                        {
                            _buyParm.MaxAreaNums = null;
                        }
                    }
                    else
                    {
                        // No area selection clears both bounds, so a filter applied earlier is
                        // removed on this confirm.
                        _buyParm.MinAreaNums = null;
                        _buyParm.MaxAreaNums = null;
                    }
                    // The switch keys on the param's current BizRealtyType, which HouseFilter sets
                    // when the type changes. The visible layout or trade section in SetMoreData
                    // follows the same value.
                    switch (_buyParm.BizRealtyType)
                    {
                        case 1301:
                            if (LayoutList.Any(x => x.IsSelected))
                            {
                                var parm = LayoutList.Where(x => x.IsSelected).FirstOrDefault();
                                // Low is parsed without a HasValue check, so every layout option
                                // needs a lower bound. A missing High leaves the room count
                                // open-ended as null.
                                _buyParm.MinRoomNums = int.Parse(parm.Low.ToString());
                                if (parm.High.HasValue)
                                {
                                    _buyParm.MaxRoomNums = int.Parse(parm.High.ToString());
                                }
                                else
                                {
                                    _buyParm.MaxRoomNums = null;
                                }
                            }
                            else
                            {
                                _buyParm.MinRoomNums = null;
                                _buyParm.MaxRoomNums = null;
                            }
                            break;
                        case 1302:
                            if (TradeTypeList.Any(x => x.IsSelected))
                            {
                                var parm = TradeTypeList.Where(x => x.IsSelected).FirstOrDefault();
                                _buyParm.Industry = parm.Id;
                            }
                            else
                            {
                                _buyParm.Industry = null;
                            }
                            break;
                    }
                    // Reloads page 0 with IsClear true and isFirst false, so the pull-to-refresh
                    // spinner shows while the new query runs.
                    await GetBuyClientSource(0, true, false);
                }
                else
                {
                    // The rent branch applies the same rules to _rentalParm and reloads the rent
                    // list.
                    if (PublicClassTypeList.Any(x => x.IsSelected))
                    {
                        var parm = PublicClassTypeList.Where(x => x.IsSelected).FirstOrDefault();
                        _rentalParm.PublicCustomerType = parm.Id;
                    }
                    else
                    {
                        _rentalParm.PublicCustomerType = null;
                    }
                    if (AreaList.Any(x => x.IsSelected))
                    {
                        var parm = AreaList.Where(x => x.IsSelected).FirstOrDefault();
                        if (parm.Low.HasValue)
                        {
                            _rentalParm.MinAreaNums = int.Parse(parm.Low.ToString());
                        }
                        else
                        {
                            _rentalParm.MinAreaNums = null;
                        }
                        if (parm.High.HasValue)
                        {
                            _rentalParm.MaxAreaNums = int.Parse(parm.High.ToString());
                        }
                        else
                        {
                            _rentalParm.MaxAreaNums = null;
                        }
                    }
                    else
                    {
                        _rentalParm.MinAreaNums = null;
                        _rentalParm.MaxAreaNums = null;
                    }
                    // Same type switch as the buy branch. A type other than 1301 or 1302 leaves
                    // room and industry values unchanged.
                    switch (_rentalParm.BizRealtyType)
                    {
                        case 1301:
                            if (LayoutList.Any(x => x.IsSelected))
                            {
                                var parm = LayoutList.Where(x => x.IsSelected).FirstOrDefault();
                                _rentalParm.MinRoomNums = int.Parse(parm.Low.ToString());
                                if (parm.High.HasValue)
                                {
                                    _rentalParm.MaxRoomNums = int.Parse(parm.High.ToString());
                                }
                                else
                                {
                                    _rentalParm.MaxRoomNums = null;
                                }
                            }
                            else
                            {
                                _rentalParm.MinRoomNums = null;
                                _rentalParm.MaxRoomNums = null;
                            }
                            break;
                        case 1302:
                            if (TradeTypeList.Any(x => x.IsSelected))
                            {
                                var parm = TradeTypeList.Where(x => x.IsSelected).FirstOrDefault();
                                _rentalParm.Industry = parm.Id;
                            }
                            else
                            {
                                _rentalParm.Industry = null;
                            }
                            break;
                    }
                    // Reloads page 0 of the rent list with the updated param.
                    await GetRentalClientSource(0, true, false);
                }
            }
            catch (Exception)
            {

            }

        }
        #endregion

        /// <summary>
        /// The refresh flag is reset first. The IsClear reload then sets it back to true for the
        /// duration of the load and clears it at the end.
        /// </summary>
        public async void RentalRefresh(object obj)
        {
            RentalListIsRefresh = false;
            await GetRentalClientSource(0, true, false);
        }
        /// <summary>
        /// Bound to BuyListRefresh. It follows the same pattern as RentalRefresh against the buy
        /// param and list.
        /// </summary>
        public async void BuyRefresh(object obj)
        {
            BuyListIsRefresh = false;
            await GetBuyClientSource(0, true, false);
        }
        /// <summary>
        /// Tapping the backdrop closes the status, type, price and sort dropdowns without changing
        /// any param.
        /// </summary>
        private void BgSelected(object obj)
        {
            BgVisible = false;
            BuildVisible = false;
            PriceFilterVisible = false;
            StatuListVisible = false;
            FilterIsVisible = false;
            SortListVisible = false;
        }
        /// <summary>
        /// Loads only when the visible list is empty, so coming back to an already loaded page does
        /// not refetch. The default param is type 1301 with UseType 0, customer status 0 and
        /// SortFlag true.
        /// </summary>
        public override async void Init(object initData)
        {

            // The base Init runs first, before the tab check and the load.
            base.Init(initData);

            // Only the tab that is visible when the page opens is loaded. The other tab gets its
            // param the first time its tab command runs.
            if (BuyListVisible)
            {
                if (BuyList != null && BuyList.Count == 0)
                {
                    UmengAnalytics.TrackEvent("客源列表-求购默认");
                    // The default buy query: type 1301 with UseType 0, trade type 1, first status
                    // key 0, and SortFlag true with no ColumnName.
                    _buyParm = new ClientParam() { BizRealtyType = 1301, UseType = 0, SortFlag = true, listTradeType = new List<int?>() { 1 }, listCustomerStatus = new List<int?>() { 0 } };
                    // Both tab titles are reset because a fresh default param is being built. The
                    // status title is the fixed text 流通 until a status is chosen.
                    FilterList.Where(x => x.Index == 1).FirstOrDefault().Title = "住宅";
                    FilterList.Where(x => x.Index == 0).FirstOrDefault().Title = "流通";
                    bool isvalid = await CheckNetWork(true);
                    if (isvalid)
                    {
                        // The busy indicator is shown and hidden on the main thread. Both calls
                        // sit inside the network check, so offline neither runs.
                        Device.BeginInvokeOnMainThread(() => { ShowBusyIndicator("加载中"); });
                        // GetFilter runs after _buyParm is built because it passes that param's
                        // type and UseType to SetPriceAndMoreByHouse. Running it earlier would
                        // dereference a null param.
                        await GetFilter();
                        // isFirst true suppresses the spinner and footer, since the busy indicator
                        // shown just above already covers this load.
                        await GetBuyClientSource(0, true, true);
                        Device.BeginInvokeOnMainThread(() => { HideBusyIndicator(); });
                    }

                }
            }
            else
            {
                // The rent branch reads RentalList.Count directly, unlike the buy branch's null
                // check. The constructor has already created the collection.
                if (RentalList.Count == 0)
                {
                    UmengAnalytics.TrackEvent("客源列表-求租默认");
                    // The default rent query, identical to the buy default except that
                    // listTradeType holds 0.
                    _rentalParm = new ClientParam() { BizRealtyType = 1301, UseType = 0, SortFlag = true, listTradeType = new List<int?>() { 0 }, listCustomerStatus = new List<int?>() { 0 } };
                    FilterList.Where(x => x.Index == 1).FirstOrDefault().Title = "住宅";
                    FilterList.Where(x => x.Index == 0).FirstOrDefault().Title = "流通";
                    bool isvalid = await CheckNetWork(true);
                    if (isvalid)
                    {
                        Device.BeginInvokeOnMainThread(() => { ShowBusyIndicator("加载中"); });
                        await GetFilter();
                        await GetRentalClientSource(0, true, true);
                        Device.BeginInvokeOnMainThread(() => { HideBusyIndicator(); });
                    }
                }
            }

        }

        /// <summary>
        /// StatuList and BuildList are replaced with new instances before the network check, so
        /// offline both end up empty. The buy or rent filter is chosen by BuyListVisible, and the
        /// panels follow that tab's param, so the tab flags and the param must be set before this
        /// is called.
        /// </summary>
        private async System.Threading.Tasks.Task GetFilter()
        {
            // New collections are assigned through the setters, so the page rebinds to empty lists
            // at once. Items from the previous tab or type cannot stay visible.
            StatuList = new ObservableCollection<PivotItemModel>();
            BuildList = new ObservableCollection<PivotItemModel>();

            // Offline, the method returns here and leaves _currentFilter holding the previous
            // payload.
            bool isvalid = await CheckNetWork(true);
            if (isvalid)
            {
                if (BuyListVisible)
                {
                    // The buy and rent payloads are fetched separately because their options and
                    // price presets differ. _currentFilter always holds the one for the visible
                    // tab at fetch time.
                    _currentFilter = await _clientSourceService.GetBuyFilter();
                }
                else
                {
                    _currentFilter = await _clientSourceService.GetRentalFilter();
                }
                // A null payload leaves both option lists empty and the price and "more" panels
                // untouched.
                if (_currentFilter != null)
                {
                    if (_currentFilter.customerStatus != null && _currentFilter.customerStatus.Count > 0)
                    {
                        for (int i = 0; i < _currentFilter.customerStatus.Count; i++)
                        {
                            CustomerStatusItem item = _currentFilter.customerStatus[i];
                            // The first status returned by the server starts highlighted.
                            if (i == 0)
                            {
                                StatuList.Add(new PivotItemModel()
                                {
                                    Title = item.value,
                                    Id = item.key,
                                    SelectedColor = Color.FromHex("#ffa509"),
                                    SelectedBackColor = Color.FromHex("#eeeeee")
                                });
                            }
                            else
                            {
                                StatuList.Add(new PivotItemModel()
                                {
                                    Title = item.value,
                                    Id = item.key,
                                    SelectedColor = Color.FromHex("#333333"),
                                    SelectedBackColor = Color.White
                                });
                            }
                        }
                    }
                    // Each server filter entry becomes one property-type option, carrying its
                    // name, id and useType.
                    if (_currentFilter.filter != null && _currentFilter.filter.Count > 0)
                    {
                        foreach (FilterItem item in _currentFilter.filter)
                        {
                            PivotItemModel pi = new PivotItemModel()
                            {
                                Title = item.name,
                                Id = item.id,
                                UseType = item.useType
                            };
                            // Only the 1301/useType 0 type starts highlighted, matching the
                            // default param built in Init.
                            if (item.id == 1301 && item.useType == 0)
                            {
                                pi.SelectedColor = Color.FromHex("#ffa509");
                            }
                            else
                            {
                                pi.SelectedColor = Color.FromHex("#333333");
                            }
                            BuildList.Add(pi);
                        }
                    }
                    // The price and "more" panels are rebuilt only when at least one type option
                    // was returned.
                    if (BuildList != null && BuildList.Count > 0)
                    {
                        // A copy carrying only the active param's type and UseType is passed, so the
                        // price and "more" panels are built for the type the list is filtered by.
                        ClientParam parm = BuyListVisible ? _buyParm : _rentalParm;
                        SetPriceAndMoreByHouse(new PivotItemModel() { Id = parm.BizRealtyType, UseType = parm.UseType });
                    }
                }
            }
        }

        /// <summary>
        /// Loads one page of buy-side clients for _buyParm into BuyList. With IsClear true it
        /// replaces the rows; otherwise it appends them. Every call in this class passes page 0
        /// with IsClear true. The footer flags come from the base page model. Unlike
        /// GetRentalClientSource, it does not hide the empty tip at the start.
        /// </summary>
        public async System.Threading.Tasks.Task GetBuyClientSource(int pageIndex, bool IsClear, bool isFirst)
        {
            // The footer is hidden first so a refresh or first load never shows it. Only the
            // next-page case turns it back on.
            IsFooterShow = false;
            // isFirst turns off both the pull-to-refresh spinner and the footer, since first loads
            // are covered by the caller's busy indicator. IsClear without isFirst is a
            // pull-to-refresh. Neither flag means a next-page load, which shows the "加载中..."
            // footer.
            if (IsClear && !isFirst)
            {
                BuyListIsRefresh = true;
            }
            else if (!IsClear && !isFirst)
            {
                IsFooterShow = true;
                FooterLabel = "加载中...";
            }
            try
            {
                // The network check is inside the try, so an exception from it is swallowed like
                // one from the service call.
                bool isvalid = await CheckNetWork(true);
                if (isvalid)
                {
                    // The whole _buyParm is sent, so every filter, price and sort value set by the
                    // handlers goes to the server together.
                    ClientSourceDto result = await _clientSourceService.GetClientSource(_buyParm, pageIndex);
                    if (IsClear)
                    {
                        // The list is cleared only after the request returns, so the old rows stay
                        // visible while waiting. When the network check fails, nothing is cleared.
                        BuyList.Clear();
                    }
                    // A missing or empty result stops the spinner and returns. The empty tip is
                    // shown only if no rows remain, so a later page with no items keeps the rows
                    // already loaded.
                    if (result == null || result.items == null || result.items.Count == 0)
                    {
                        BuyListIsRefresh = false;
                        IsFooterShow = false;
                        if (BuyList != null && BuyList.Count == 0)
                        {
                            TipVisible = true;
                        }
                        return;
                    }
                    // The single-item check needs both counts to be 1. A page with one item where
                    // totalCount is larger is rendered as a normal row.
                    if (result.totalCount == 1 && result.items.Count == 1)
                    {
                        // A single item whose returnState is 6 is not shown as a list row. Instead
                        // the agent sees the alert and is sent to AddFollowUpPageModel with
                        // IsForce set, using this customer's id and the current trade and realty
                        // type. The check only applies when both totalCount and items.Count are 1;
                        // otherwise the rows are built normally below.
                        if (result.items[0].returnState != null && result.items[0].returnState.Value == 6)
                        {
                            BuyListIsRefresh = false;
                            if (result.items[0] != null)
                            {
                                await this.CoreMethods.DisplayAlert("", "您已经查看业主信息,但未填写跟进,请填写跟进信息", "确定");

                                BuyDetailInfo info = new BuyDetailInfo();
                                info.CustomerID = result.items[0].customerID;
                                // listTradeType holds 1 for the buy param, so TradeType is 1 here.
                                info.TradeType = _buyParm.listTradeType.FirstOrDefault();
                                info.strRealtyType = _buyParm.BizRealtyType.ToString();
                                info.IsForce = true;
                                // The follow-up page is pushed with the page model's Animate
                                // setting. The row is not added, so BuyList stays as cleared
                                // above.
                                await this.CoreMethods.PushPageModel<AddFollowUpPageModel>(info, false, Animate);
                            }
                        }
                        else
                        {
                            // A single item whose returnState is not 6 is rendered like any other
                            // row, with the same formatting as the multi-item loop below.
                            foreach (ClientSourceItem item in result.items)
                            {
                                Models.ClientSource.BuyList newitem = new Models.ClientSource.BuyList();
                                newitem.CustomerID = item.customerID;
                                newitem.ClientName = item.customerName;
                                newitem.CustomerCode = item.customerCode;
                                // An empty strCustomerClass is shown as "无等级".
                                newitem.ClientLevel = string.IsNullOrEmpty(item.strCustomerClass) ? "无等级" : item.strCustomerClass;
                                // The Detail format depends on the realty type. For 1301 with
                                // salePrice 300, reqArea 90 and rooms 2 to 3, it is
                                // "300万,90㎡,2-3居". With only one room bound, that single value is
                                // shown, e.g. ",2居"; with none, the room part is omitted. A type
                                // other than 1301, 1302 or 1303 leaves Detail unset.
                                switch (_buyParm.BizRealtyType.Value)
                                {
                                    case 1301:
                                        string roomnums = "";
                                        if (item.RoomNumStart != null && item.RoomNumEnd != null)
                                        {
                                            roomnums = string.Format(",{0}-{1}居", item.RoomNumStart, item.RoomNumEnd);
                                        }
                                        else if (item.RoomNumStart != null && item.RoomNumEnd == null)
                                        {
                                            roomnums = string.Format(",{0}居", item.RoomNumStart);
                                        }
                                        else if (item.RoomNumStart == null && item.RoomNumEnd != null)
                                        {
                                            roomnums = string.Format(",{0}居", item.RoomNumEnd);
                                        }
                                        newitem.Detail = string.Format("{0}万,{1}㎡{2}", item.salePrice, item.reqArea, roomnums);
                                        break;
                                    case 1302:
                                        // For 1302 the shop trade name is appended only when
                                        // present; for example, "300万,90㎡" gains ",<trade name>".
                                        string shoptype = string.IsNullOrEmpty(item.shopTradeName) ? "" : (item.shopTradeName);
                                        if (string.IsNullOrEmpty(shoptype))
                                        {
                                            newitem.Detail = string.Format("{0}万,{1}㎡", item.salePrice, item.reqArea);
                                        }
                                        else
                                        {
                                            newitem.Detail = string.Format("{0}万,{1}㎡,{2}", item.salePrice, item.reqArea, shoptype);
                                        }
                                        break;
                                    case 1303:
                                        newitem.Detail = string.Format("{0}万,{1}㎡", item.salePrice, item.reqArea);
                                        break;
                                }

                                newitem.Address = item.areaNames;
                                // A missing or "0" encounter count shows "无带看"; otherwise a count
                                // such as "3" becomes "带看3次".
                                if (string.IsNullOrEmpty(item.encounterCount))
                                {
                                    newitem.BringNumber = "无带看";
                                }
                                else if (item.encounterCount == "0")
                                {
                                    newitem.BringNumber = "无带看";
                                }
                                else
                                {
                                    newitem.BringNumber = string.Format("带看{0}次", item.encounterCount);
                                }
                                // Each row gets its own command instances. The row itself arrives
                                // as the command parameter in Phone and GoBuyDetail.
                                newitem.PhoneCommand = new Command(Phone);
                                newitem.DetailCommand = new Command(GoBuyDetail);
                                BuyList.Add(newitem);
                            }
                        }
                    }
                    else
                    {
                        // The normal path for pages with more than one item: one row per item, in
                        // server order.
                        foreach (ClientSourceItem item in result.items)
                        {
                            Models.ClientSource.BuyList newitem = new Models.ClientSource.BuyList();
                            newitem.CustomerID = item.customerID;
                            newitem.ClientName = item.customerName;
                            newitem.CustomerCode = item.customerCode;
                            newitem.ClientLevel = string.IsNullOrEmpty(item.strCustomerClass) ? "无等级" : item.strCustomerClass;
                            // BizRealtyType.Value throws if the param has no type. Every param
                            // built in this class sets one.
                            switch (_buyParm.BizRealtyType.Value)
                            {
                                // Room text example: RoomNumStart 2 and RoomNumEnd 3 give ",2-3居";
                                // RoomNumStart 2 alone gives ",2居".
                                case 1301:
                                    string roomnums = "";
                                    if (item.RoomNumStart != null && item.RoomNumEnd != null)
                                    {
                                        roomnums = string.Format(",{0}-{1}居", item.RoomNumStart, item.RoomNumEnd);
                                    }
                                    else if (item.RoomNumStart != null && item.RoomNumEnd == null)
                                    {
                                        roomnums = string.Format(",{0}居", item.RoomNumStart);
                                    }
                                    else if (item.RoomNumStart == null && item.RoomNumEnd != null)
                                    {
                                        roomnums = string.Format(",{0}居", item.RoomNumEnd);
                                    }
                                    newitem.Detail = string.Format("{0}万,{1}㎡{2}", item.salePrice, item.reqArea, roomnums);
                                    break;
                                // With an empty shopTradeName, a 1302 row reads like 1303, for
                                // example "300万,90㎡".
                                case 1302:
                                    string shoptype = string.IsNullOrEmpty(item.shopTradeName) ? "" : (item.shopTradeName);
                                    if (string.IsNullOrEmpty(shoptype))
                                    {
                                        newitem.Detail = string.Format("{0}万,{1}㎡", item.salePrice, item.reqArea);
                                    }
                                    else
                                    {
                                        newitem.Detail = string.Format("{0}万,{1}㎡,{2}", item.salePrice, item.reqArea, shoptype);
                                    }
                                    break;
                                case 1303:
                                    newitem.Detail = string.Format("{0}万,{1}㎡", item.salePrice, item.reqArea);
                                    break;
                            }

                            newitem.Address = item.areaNames;
                            if (string.IsNullOrEmpty(item.encounterCount))
                            {
                                newitem.BringNumber = "无带看";
                            }
                            else if (item.encounterCount == "0")
                            {
                                newitem.BringNumber = "无带看";
                            }
                            else
                            {
                                newitem.BringNumber = string.Format("带看{0}次", item.encounterCount);
                            }
                            // Buy rows open the buy detail page, and the phone command shares the
                            // Phone handler with rent rows.
                            newitem.PhoneCommand = new Command(Phone);
                            newitem.DetailCommand = new Command(GoBuyDetail);
                            BuyList.Add(newitem);


                        }
                    }

                }
            }
            catch (Exception)
            {
                // Any exception from the network check or the service call is swallowed. The lines
                // after the catch still stop the spinner, hide the footer and recompute the empty
                // tip.
                BuyListIsRefresh = false;
            }
            // These run after both a normal finish and a caught exception. A failed request
            // therefore leaves the spinner off and the empty tip computed from whatever rows
            // remain.
            BuyListIsRefresh = false;
            IsFooterShow = false;
            // With 0 rows the tip shows; with any rows it hides, whatever the last page returned.
            TipVisible = BuyList.Count == 0 ? true : false;
        }
        /// <summary>
        /// Opens the client search page for the active tab. The shared search model carries the
        /// tab's trade label from the last tab switch, plus the realty type and UseType read here.
        /// </summary>
        private void GoSearchCommandFunc()
        {
            // Search uses the active tab's realty type and UseType, so that tab's param must
            // already exist.
            if (BuyListVisible)
            {
                searchSenderDataModel.RealtyID = _buyParm.BizRealtyType;
                searchSenderDataModel.UseType = _buyParm.UseType;
            }
            else
            {
                searchSenderDataModel.RealtyID = _rentalParm.BizRealtyType;
                searchSenderDataModel.UseType = _rentalParm.UseType;
            }
            // isMyCustomers is set to 1 on every push.
            searchSenderDataModel.isMyCustomers = 1;
            UmengAnalytics.TrackEvent("客源搜索");
            // The same searchSenderDataModel instance is passed each time, so the search page
            // receives the values just written.
            this.CoreMethods.PushPageModel<SearchClientPageModel>(searchSenderDataModel, false, true);
        }
        /// <summary>
        /// obj is the tapped row, passed as the command parameter. TradeType is the current
        /// _tradeType.
        /// </summary>
        private void GoBuyDetail(object obj)
        {
            // A parameter that is not a row gives null, and reading CustomerID then throws.
            var item = obj as Models.ClientSource.BuyList;
            // The detail page gets the buy param's current realty type and UseType, so it opens
            // under the same type filter as the list.
            DetailInput input = new DetailInput()
            {
                CustomerId = item.CustomerID,
                RealtyType = _buyParm.BizRealtyType.Value,
                TradeType = _tradeType,
                UseType = _buyParm.UseType
            };
            this.CoreMethods.PushPageModel<BuyDetailPageModel>(input, false, Animate);
        }

        /// <summary>
        /// Detail command for rent rows. It builds the same input from _rentalParm and opens the
        /// rental detail page.
        /// </summary>
        private void GoRental_DetailFunc(object obj)
        {
            var item = obj as Models.ClientSource.BuyList;
            DetailInput input = new DetailInput()
            {
                CustomerId = item.CustomerID,
                RealtyType = _rentalParm.BizRealtyType.Value,
                TradeType = _tradeType,
                UseType = _rentalParm.UseType
            };
            this.CoreMethods.PushPageModel<RentalDetailPageModel>(input, false, Animate);
        }
        /// <summary>
        /// _tradeType is passed as init data, so the new client follows the active tab.
        /// </summary>
        private void AddClient(object obj)
        {
            // The analytics event is sent before navigation, with a single name for both tabs.
            UmengAnalytics.TrackEvent("客源新增");
            this.CoreMethods.PushPageModel<FenviVex.PageModels.ClientSource.AddClient.BuildingTypePageModel>(_tradeType, false, Animate);
        }
        /// <summary>
        /// Fetches the contact number for the tapped row and either dials it, forces a follow-up
        /// entry, or shows a message. The row is the command parameter, and the realty type comes
        /// from the visible tab's param.
        /// </summary>
        private async void Phone(object obj)
        {
            // The analytics event follows _tradeType. The contact request uses the realty type of
            // the visible list.
            if (_tradeType == 1)
            {
                UmengAnalytics.TrackEvent("客源求购-电话");
            }
            else
            {
                UmengAnalytics.TrackEvent("客源求租-电话");
            }
            var item = obj as Models.ClientSource.BuyList;
            // This placeholder is replaced by the service result inside the using block.
            ReturnResult contact = new ReturnResult();
            // The loading indicator covers only the request; it is disposed before any alert,
            // navigation or call.
            using (var h = ExtMethods.ShowLoading("加载中"))
            {
                if (BuyListVisible)
                {
                    // The second argument is passed as null, and the row's CustomerID and
                    // CustomerCode identify the client.
                    contact = await _clientSourceService.GetHouseContanctNum(
                    _buyParm.BizRealtyType.Value, null, item.CustomerID, item.CustomerCode);
                }
                else
                {
                    contact = await _clientSourceService.GetHouseContanctNum(
                        _rentalParm.BizRealtyType.Value, null, item.CustomerID, item.CustomerCode);
                }
            }
            if (contact != null && contact.returnState != null)
            {
                // returnState 5 shows the follow-up alert and pushes a forced
                // AddFollowUpPageModel. The customer id comes from returnData, which must be an
                // integer string: the buy branch converts it with StringUtils.String2Int, and the
                // rental branch uses int.Parse, which throws on anything else.
                if (contact.returnState == 5)
                {
                    await this.CoreMethods.DisplayAlert("", "您已经查看业主信息,但未填写跟进,请填写跟进信息", "确定");
                    if (BuyListVisible)
                    {
                        BuyDetailInfo info = new BuyDetailInfo();
                        info.CustomerID = StringUtils.String2Int(contact.returnData.ToString());
                        // The forced follow-up uses the first trade type of the visible tab's
                        // param: 1 on the buy side, 0 on the rent side.
                        info.TradeType = _buyParm.listTradeType.FirstOrDefault();
                        info.strRealtyType = _buyParm.BizRealtyType.ToString();
                        info.IsForce = true;
                        await this.CoreMethods.PushPageModel<AddFollowUpPageModel>(info, false, true);
                    }
                    else
                    {
                        BuyDetailInfo info = new BuyDetailInfo();
                        info.CustomerID = int.Parse(contact.returnData.ToString());
                        info.TradeType = _rentalParm.listTradeType.FirstOrDefault();
                        info.strRealtyType = _rentalParm.BizRealtyType.ToString();
                        info.IsForce = true;
                        await this.CoreMethods.PushPageModel<AddFollowUpPageModel>(info, false, true);
                    }
                }
                else if (contact.returnState == 0)
                {
                    // returnState 0 dials only when IsOK is set, ErrorMessage is empty and
                    // returnData is non-null. returnData is the number that is called.
                    if (contact.IsOK && string.IsNullOrEmpty(contact.ErrorMessage) && contact.returnData != null)
                    {
                        // CallingFunc gets an empty first argument and the returned number as
                        // text.
                        CallingFunc("", contact.returnData.ToString());
                    }
                }
                else
                {
                    // Any other non-null returnState shows the server's errorMsg as a toast and
                    // does not call.
                    ShowToactIndicator(contact.errorMsg);
                }
            }
            else
            {
                // A null result or null returnState shows "暂无数据".
                ShowToactIndicator("暂无数据");
            }

        }
        /// <summary>
        /// Switches to the buy tab. It resets the sort selection and every dropdown, sets the buy
        /// visuals and search labels, then loads the list if it is empty. It then rebuilds the
        /// filters and retitles the tabs to match _buyParm.
        /// </summary>
        private async void BuyChoose(object obj)
        {
            // TopVisible is set first, from the value kept for the buy tab.
            TopVisible = CurrentBuyTopVisible;
            // The sort menu selection is cleared on every switch to this tab.
            foreach (MoreFilter item in SortList.Where(x => x.IsSelected))
            {
                item.IsSelected = false;
            }
            SortListVisible = false;
            TipVisible = false;
            UmengAnalytics.TrackEvent("客源列表-求购");
            // Set before any await, so analytics and detail navigation use the buy trade type even
            // when the network check fails below.
            _tradeType = 1;
            BuildVisible = false;
            MoreVisible = false;
            PriceFilterVisible = false;
            FilterIsVisible = false;
            StatuListVisible = false;
            BgVisible = false;
            // Unit labels the custom price inputs: 万 for buying, 元 for renting. The typed number
            // is sent as it is, in that unit.
            Unit = "万";
            RentalListVisible = false;
            // BuyListVisible is true before GetFilter runs, so GetFilter fetches the buy filter
            // and rebuilds the panels from _buyParm.
            BuyListVisible = true;
            RentalLabelColor = Color.White;
            BuyLabelColor = Color.FromHex("#ffa509");
            // The search page sees the buy values from here on, even if this method returns early
            // offline.
            searchSenderDataModel.ClientTypeNum = 1;
            searchSenderDataModel.ClientStr = "求购";
            // When offline, the method returns after the tab state has switched, before any busy
            // indicator or filter rebuild.
            bool isvalid = await CheckNetWork(true);
            if (!isvalid)
            {
                return;
            }
            Device.BeginInvokeOnMainThread(() => { ShowBusyIndicator("加载中"); });
            // The default param is rebuilt only when the list is empty. A list already loaded
            // keeps its filters and sort when the agent switches back to this tab.
            if (BuyList != null && BuyList.Count == 0)
            {
                _buyParm = new ClientParam() { BizRealtyType = 1301, UseType = 0, SortFlag = true, listTradeType = new List<int?>() { 1 }, listCustomerStatus = new List<int?>() { 0 } };
                // A first load of an empty list runs under the busy indicator, with isFirst true
                // so no spinner or footer appears.
                await GetBuyClientSource(0, true, true);
            }
            // GetFilter runs after the list load because the switch below reads StatuList and
            // BuildList, which GetFilter replaces with fresh instances.
            await GetFilter();
            // The tab titles are rebuilt from the kept param, so returning to a filtered list
            // shows its type and status. SetDefault then highlights the matching rows in the
            // freshly built option lists.
            switch (_buyParm.BizRealtyType)
            {
                case 1301:
                    // The stored status id must be present in StatuList, which GetFilter has just
                    // rebuilt. If it is missing, FirstOrDefault returns null and reading Title
                    // throws.
                    int id = _buyParm.listCustomerStatus.FirstOrDefault().Value;
                    if (_buyParm.UseType == 0)
                    {
                        // UseType 0 is shown as 住宅 and any other 1301 UseType as 别墅. SetDefault
                        // matches these fixed titles against BuildList titles from the server.
                        FilterList.Where(x => x.Index == 1).FirstOrDefault().Title = "住宅";
                        FilterList.Where(x => x.Index == 0).FirstOrDefault().Title = StatuList.Where(x => x.Id == id).FirstOrDefault().Title;
                        SetDefault("住宅", FilterList.Where(x => x.Index == 0).FirstOrDefault().Title);

                    }
                    else
                    {
                        FilterList.Where(x => x.Index == 1).FirstOrDefault().Title = "别墅";
                        FilterList.Where(x => x.Index == 0).FirstOrDefault().Title = StatuList.Where(x => x.Id == id).FirstOrDefault().Title;
                        SetDefault("别墅", FilterList.Where(x => x.Index == 0).FirstOrDefault().Title);
                    }
                    break;
                case 1302:
                    FilterList.Where(x => x.Index == 1).FirstOrDefault().Title = "商铺";
                    // As in the 1301 case, the first stored status key must exist in the rebuilt
                    // StatuList, or reading Title throws.
                    FilterList.Where(x => x.Index == 0).FirstOrDefault().Title = StatuList.Where(x => x.Id == _buyParm.listCustomerStatus.FirstOrDefault().Value).FirstOrDefault().Title;
                    SetDefault("商铺", FilterList.Where(x => x.Index == 0).FirstOrDefault().Title);
                    break;
                case 1303:
                    FilterList.Where(x => x.Index == 1).FirstOrDefault().Title = "写字楼";
                    FilterList.Where(x => x.Index == 0).FirstOrDefault().Title = StatuList.Where(x => x.Id == _buyParm.listCustomerStatus.FirstOrDefault().Value).FirstOrDefault().Title;
                    SetDefault("写字楼", FilterList.Where(x => x.Index == 0).FirstOrDefault().Title);
                    break;
            }
            // The price tab title is restored to 总价, undoing the 租价 that RentalChoose sets.
            FilterList.Where(x => x.Index == 2).FirstOrDefault().Title = "总价";
            // The busy indicator is hidden only on this path. An exception above would leave it
            // showing.
            Device.BeginInvokeOnMainThread(() => { HideBusyIndicator(); });
        }
        /// <summary>
        /// The mirror of BuyChoose for the rent tab. It uses _rentalParm, trade type 0, the 元 unit,
        /// rent search labels and the 租价 price tab title.
        /// </summary>
        private async void RentalChoose(object obj)
        {
            TopVisible = CurrentRentTopVisible;
            SortListVisible = false;
            foreach (MoreFilter item in SortList.Where(x => x.IsSelected))
            {
                item.IsSelected = false;
            }
            TipVisible = false;
            UmengAnalytics.TrackEvent("客源列表-求租");
            // Set before any await, so Phone and FilterSelected send rent-side analytics events
            // from this point.
            _tradeType = 0;
            RentalListVisible = true;
            BuyListVisible = false;
            BuildVisible = false;
            MoreVisible = false;
            PriceFilterVisible = false;
            FilterIsVisible = false;
            StatuListVisible = false;
            BgVisible = false;
            Unit = "元";
            RentalLabelColor = Color.FromHex("#ffa509");
            BuyLabelColor = Color.White;
            searchSenderDataModel.ClientTypeNum = 0;
            searchSenderDataModel.ClientStr = "求租";

            // When offline, the method returns after the tab state has switched, before any busy
            // indicator or filter rebuild.
            bool isvalid = await CheckNetWork(true);
            if (!isvalid)
            {
                return;
            }
            Device.BeginInvokeOnMainThread(() => { ShowBusyIndicator("加载中"); });
            if (RentalList.Count == 0)
            {
                // The default rent param, rebuilt only when RentalList is empty, as on the buy
                // side.
                _rentalParm = new ClientParam() { BizRealtyType = 1301, UseType = 0, SortFlag = true, listTradeType = new List<int?>() { 0 }, listCustomerStatus = new List<int?>() { 0 } };
                await GetRentalClientSource(0, true, true);
            }
            // GetFilter fetches the rental payload because BuyListVisible is already false.
            await GetFilter();
            // The same title rules as BuyChoose, reading the status key from _rentalParm.
            switch (_rentalParm.BizRealtyType)
            {
                case 1301:
                    if (_rentalParm.UseType == 0)
                    {
                        FilterList.Where(x => x.Index == 1).FirstOrDefault().Title = "住宅";
                        FilterList.Where(x => x.Index == 0).FirstOrDefault().Title = StatuList.Where(x => x.Id == _rentalParm.listCustomerStatus.FirstOrDefault().Value).FirstOrDefault().Title;
                        SetDefault("住宅", FilterList.Where(x => x.Index == 0).FirstOrDefault().Title);

                    }
                    else
                    {
                        FilterList.Where(x => x.Index == 1).FirstOrDefault().Title = "别墅";
                        FilterList.Where(x => x.Index == 0).FirstOrDefault().Title = StatuList.Where(x => x.Id == _rentalParm.listCustomerStatus.FirstOrDefault().Value).FirstOrDefault().Title;
                        SetDefault("别墅", FilterList.Where(x => x.Index == 0).FirstOrDefault().Title);
                    }
                    break;
                case 1302:
                    FilterList.Where(x => x.Index == 1).FirstOrDefault().Title = "商铺";
                    FilterList.Where(x => x.Index == 0).FirstOrDefault().Title = StatuList.Where(x => x.Id == _rentalParm.listCustomerStatus.FirstOrDefault().Value).FirstOrDefault().Title;
                    SetDefault("商铺", FilterList.Where(x => x.Index == 0).FirstOrDefault().Title);
                    break;
                case 1303:
                    FilterList.Where(x => x.Index == 1).FirstOrDefault().Title = "写字楼";
                    FilterList.Where(x => x.Index == 0).FirstOrDefault().Title = StatuList.Where(x => x.Id == _rentalParm.listCustomerStatus.FirstOrDefault().Value).FirstOrDefault().Title;
                    SetDefault("写字楼", FilterList.Where(x => x.Index == 0).FirstOrDefault().Title);
                    break;
            }
            // The price tab is titled "租价" for renting and "总价" for buying.
            FilterList.Where(x => x.Index == 2).FirstOrDefault().Title = "租价";
            Device.BeginInvokeOnMainThread(() => { HideBusyIndicator(); });
        }

        /// <summary>
        /// Highlights the type option whose Title equals title and the status option whose Title
        /// equals statu, and resets all others. Matching is by text. For example, BuyChoose with
        /// UseType 0 highlights the BuildList entry named 住宅; if no server name matches, no type
        /// row stays highlighted.
        /// </summary>
        private void SetDefault(string title, string statu)
        {
            foreach (PivotItemModel item in BuildList)
            {
                if (item.Title == title)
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
            foreach (PivotItemModel item in StatuList)
            {
                if (item.Title == statu)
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
        /// Uses the same flag rules as GetBuyClientSource. The empty tip is hidden at the start and
        /// recomputed from RentalList at the end.
        /// </summary>
        public async System.Threading.Tasks.Task GetRentalClientSource(int pageIndex, bool IsClear, bool isFirst)
        {
            // The tip is hidden at the start, so it stays off while a reload is in flight.
            TipVisible = false;
            IsFooterShow = false;
            if (IsClear && !isFirst)
            {
                RentalListIsRefresh = true;
            }
            else if (!IsClear && !isFirst)
            {
                IsFooterShow = true;
                FooterLabel = "加载中...";
            }
            try
            {
                bool isvalid = await CheckNetWork(true);
                if (isvalid)
                {
                    // pageIndex and the whole _rentalParm are sent; every call in this class
                    // passes page 0.
                    ClientSourceDto result_Rental = await _clientSourceService.GetClientSource(_rentalParm, pageIndex);
                    if (IsClear)
                    {
                        // As on the buy side, the list is cleared only after the response arrives.
                        RentalList.Clear();
                    }
                    if (result_Rental == null || result_Rental.items == null || result_Rental.items.Count == 0)
                    {
                        RentalListIsRefresh = false;
                        IsFooterShow = false;
                        if (RentalList.Count == 0)
                        {
                            TipVisible = true;
                        }
                        return;
                    }
                    if (result_Rental.items.Count == 1)
                    {
                        // On the rental side, any page with exactly one item is checked for
                        // returnState 6, whatever totalCount says. A match pushes the forced
                        // follow-up page and adds nothing to RentalList.
                        if (result_Rental.items[0].returnState != null && result_Rental.items[0].returnState.Value == 6)
                        {
                            RentalListIsRefresh = false;
                            if (result_Rental.items[0] != null)
                            {
                                await this.CoreMethods.DisplayAlert("", "您已经查看业主信息,但未填写跟进,请填写跟进信息", "确定");
                                BuyDetailInfo info = new BuyDetailInfo();
                                info.CustomerID = result_Rental.items[0].customerID;
                                // listTradeType holds 0 for the rent param, so the forced
                                // follow-up gets TradeType 0.
                                info.TradeType = _rentalParm.listTradeType.FirstOrDefault();
                                info.strRealtyType = _rentalParm.BizRealtyType.ToString();
                                info.IsForce = true;
                                await this.CoreMethods.PushPageModel<AddFollowUpPageModel>(info, false, true);
                            }
                        }
                        else
                        {
                            // One item without returnState 6 is rendered as a normal row.
                            foreach (ClientSourceItem item in result_Rental.items)
                            {
                                Models.ClientSource.BuyList newitem = new Models.ClientSource.BuyList()
                                {
                                    CustomerID = item.customerID,
                                    ClientName = item.customerName,
                                    ClientLevel = string.IsNullOrEmpty(item.strCustomerClass) ? "无等级" : item.strCustomerClass
                                };
                                newitem.Address = item.areaNames;
                                newitem.CustomerCode = item.customerCode;
                                switch (_rentalParm.BizRealtyType.Value)
                                {
                                    case 1301:
                                        string roomnums = "";
                                        if (item.RoomNumStart != null && item.RoomNumEnd != null)
                                        {
                                            roomnums = string.Format(",{0}-{1}居", item.RoomNumStart, item.RoomNumEnd);
                                        }
                                        else if (item.RoomNumStart != null && item.RoomNumEnd == null)
                                        {
                                            roomnums = string.Format(",{0}居", item.RoomNumStart);
                                        }
                                        else if (item.RoomNumStart == null && item.RoomNumEnd != null)
                                        {
                                            roomnums = string.Format(",{0}居", item.RoomNumEnd);
                                        }
                                        // For 1301 rentals, rentPrice 3000, reqArea 60 and one
                                        // room give "3000元/月,60㎡,1居". Type 1303 is priced per
                                        // square metre per day: rentPrice 5 and reqArea 200 give
                                        // "5元/㎡·天,200㎡".
                                        newitem.Detail = string.Format("{0}元/月,{1}㎡{2}", item.rentPrice, item.reqArea, roomnums);
                                        break;
                                    case 1302:
                                        string shoptype = string.IsNullOrEmpty(item.shopTradeName) ? "" : (item.shopTradeName);
                                        newitem.Detail = string.Format("{0}元/月,{1}㎡,{2}", item.rentPrice, item.reqArea, shoptype);
                                        break;
                                    case 1303:
                                        newitem.Detail = string.Format("{0}元/㎡·天,{1}㎡", item.rentPrice, item.reqArea);
                                        break;
                                }
                                // An empty or "0" encounter count shows "无带看"; otherwise a count
                                // such as "2" becomes "带看2次".
                                if (string.IsNullOrEmpty(item.encounterCount) || item.encounterCount == "0")
                                {
                                    newitem.BringNumber = "无带看";
                                }
                                else
                                {
                                    newitem.BringNumber = string.Format("带看{0}次", item.encounterCount);
                                }
                                newitem.PhoneCommand = new Command(Phone);
                                // Rent rows open the rental detail page but share the Phone
                                // handler with buy rows.
                                newitem.DetailCommand = new Command(GoRental_DetailFunc);
                                RentalList.Add(newitem);
                            }
                        }
                    }
                    else
                    {
                        // Multi-item pages are rendered one row per item in server order, with the
                        // same rules as the single-item path.
                        foreach (ClientSourceItem item in result_Rental.items)
                        {

                            Models.ClientSource.BuyList newitem = new Models.ClientSource.BuyList()
                            {
                                CustomerID = item.customerID,
                                ClientName = item.customerName,
                                ClientLevel = string.IsNullOrEmpty(item.strCustomerClass) ? "无等级" : item.strCustomerClass
                            };
                            newitem.Address = item.areaNames;
                            newitem.CustomerCode = item.customerCode;
                            switch (_rentalParm.BizRealtyType.Value)
                            {
                                case 1301:
                                    string roomnums = "";
                                    if (item.RoomNumStart != null && item.RoomNumEnd != null)
                                    {
                                        roomnums = string.Format(",{0}-{1}居", item.RoomNumStart, item.RoomNumEnd);
                                    }
                                    else if (item.RoomNumStart != null && item.RoomNumEnd == null)
                                    {
                                        roomnums = string.Format(",{0}居", item.RoomNumStart);
                                    }
                                    else if (item.RoomNumStart == null && item.RoomNumEnd != null)
                                    {
                                        roomnums = string.Format(",{0}居", item.RoomNumEnd);
                                    }
                                    newitem.Detail = string.Format("{0}元/月,{1}㎡{2}", item.rentPrice, item.reqArea, roomnums);
                                    break;
                                case 1302:
                                    string shoptype = string.IsNullOrEmpty(item.shopTradeName) ? "" : (item.shopTradeName);
                                    newitem.Detail = string.Format("{0}元/月,{1}㎡,{2}", item.rentPrice, item.reqArea, shoptype);
                                    break;
                                case 1303:
                                    newitem.Detail = string.Format("{0}元/㎡·天,{1}㎡", item.rentPrice, item.reqArea);
                                    break;
                            }
                            if (string.IsNullOrEmpty(item.encounterCount) || item.encounterCount == "0")
                            {
                                newitem.BringNumber = "无带看";
                            }
                            else
                            {
                                newitem.BringNumber = string.Format("带看{0}次", item.encounterCount);
                            }
                            newitem.PhoneCommand = new Command(Phone);
                            newitem.DetailCommand = new Command(GoRental_DetailFunc);
                            RentalList.Add(newitem);
                        }

                    }

                }
            }
            catch (Exception)
            {
                // Exceptions are swallowed here as on the buy side. The lines after the catch
                // still stop the spinner, hide the footer and recompute the empty tip.
                RentalListIsRefresh = false;
            }
            // These run after success and after a caught exception, so the spinner and footer are
            // always cleared and the tip reflects the rows still present.
            RentalListIsRefresh = false;
            IsFooterShow = false;
            TipVisible = RentalList.Count == 0 ? true : false;
        }


        /// <summary>
        /// 筛选选择
        /// </summary>
        /// <param name="item"></param>
        public void FilterSelected(PivotItemModel item)
        {
            // Each tab toggles its own dropdown and closes the others. FilterIsVisible and the
            // backdrop follow whichever panel ends up open.
            BgVisible = true;
            SortListVisible = false;
            // item.Index matches the fixed tab indices built in the constructor: 0 status, 1 type,
            // 2 price, 3 more.
            switch (item.Index)
            {
                case 0:
                    if (_tradeType == 1)
                    {
                        UmengAnalytics.TrackEvent("客源求购-流通");
                    }
                    else
                    {
                        UmengAnalytics.TrackEvent("客源求租-流通");
                    }

                    // A second tap on the same tab closes its panel and greys the tab. A tap on a
                    // closed tab opens it, highlights it and greys the other tabs.
                    if (StatuListVisible)
                    {
                        StatuListVisible = false;
                        Change(item, Color.FromHex("#333333"), "unselected.png");
                    }
                    else
                    {
                        StatuListVisible = true;
                        Change(item, Color.FromHex("#ffa509"), "selected.png");
                        ChangeOther(item);
                    }
                    // The other three panels are forced closed, so at most one dropdown is open at
                    // a time.
                    BuildVisible = false;
                    MoreVisible = false;
                    PriceFilterVisible = false;
                    FilterIsVisible = StatuListVisible ? true : false;
                    // The backdrop copies FilterIsVisible, overriding the true set at the start
                    // when the tap closed the panel.
                    BgVisible = FilterIsVisible;

                    if (StatuList != null)
                    {
                        // Each status row is 45 units tall, so 4 statuses give a height of 180.
                        FilterHeight = StatuList.Count * 45;
                    }
                    break;
                case 1:
                    if (_tradeType == 1)
                    {
                        UmengAnalytics.TrackEvent("客源求购-住宅");
                    }
                    else
                    {
                        UmengAnalytics.TrackEvent("客源求租-住宅");
                    }
                    if (BuildList != null)
                    {
                        // Each type row is 45 units tall, as for status rows. For example, 3 types
                        // give 135.
                        FilterHeight = BuildList.Count * 45;
                    }
                    if (BuildVisible)
                    {
                        BuildVisible = false;
                        Change(item, Color.FromHex("#333333"), "unselected.png");
                    }
                    else
                    {
                        BuildVisible = true;
                        Change(item, Color.FromHex("#ffa509"), "selected.png");
                        ChangeOther(item);
                    }
                    StatuListVisible = false;
                    MoreVisible = false;
                    FilterIsVisible = BuildVisible ? true : false;
                    PriceFilterVisible = false;
                    BgVisible = FilterIsVisible;
                    break;
                case 2:
                    if (_tradeType == 1)
                    {
                        UmengAnalytics.TrackEvent("客源求购-总价");
                    }
                    else
                    {
                        UmengAnalytics.TrackEvent("客源求租-总价");
                    }
                    if (PriceFilterList != null)
                    {
                        // The price panel height adds 55 units below the rows. For "不限" plus 4
                        // presets (5 rows), FilterHeight is 5*46+55 = 285 and PriceHeight is 230
                        // for the list alone.
                        FilterHeight = (PriceFilterList.Count) * 46 + 55;
                        // PriceHeight is the row area alone, e.g. 230 for five rows, while
                        // FilterHeight adds room for the custom price inputs.
                        PriceHeight = PriceFilterList.Count * 46;
                    }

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
                        // Opening the price panel hides the empty tip so it does not overlap the
                        // panel.
                        TipVisible = false;
                    }

                    StatuListVisible = false;
                    BuildVisible = false;
                    MoreVisible = false;
                    FilterIsVisible = PriceFilterVisible ? true : false;
                    BgVisible = FilterIsVisible;
                    break;
                case 3:
                    if (_tradeType == 1)
                    {
                        UmengAnalytics.TrackEvent("客源求购-更多");
                    }
                    else
                    {
                        UmengAnalytics.TrackEvent("客源求租-更多");
                    }
                    // Other panels are closed before the toggle here, but the effect matches the
                    // other cases.
                    BuildVisible = false;
                    StatuListVisible = false;
                    PriceFilterVisible = false;
                    if (MoreVisible)
                    {
                        MoreVisible = false;
                        Change(item, Color.FromHex("#333333"), "unselected.png");
                    }
                    else
                    {
                        MoreVisible = true;
                        Change(item, Color.FromHex("#ffa509"), "selected.png");
                        ChangeOther(item);
                    }
                    FilterIsVisible = MoreVisible ? true : false;
                    // The "more" panel takes the full page height.
                    FilterHeight = Application.Current.MainPage.Height;
                    BgVisible = FilterIsVisible;
                    break;
            }
        }
        public void KeyBordInputting()
        {
            // This uses the same formula as the price panel in FilterSelected. On iOS the three
            // listed device-size strings replace it with fixed heights while the keyboard is up;
            // any other string keeps the computed value.
            FilterHeight = PriceFilterList.Count * 46 + 55;
            if (Device.RuntimePlatform == "iOS")
            {
                // The device-type service is resolved from the FreshMvvm container on each call.
                var deviceservice = FreshIOC.Container.Resolve<IDeviceTypServer>();
                var currentDeviceType = deviceservice.GetDeviceTypeStrFunc();
                if (currentDeviceType == "IPHONE_SIZE_4.0")
                {
                    FilterHeight = 190;
                }
                else if (currentDeviceType == "IPHONE_SIZE_4.7")
                {
                    FilterHeight = 300;
                }
                else if (currentDeviceType == "IPHONE_SIZE_5.5")
                {
                    FilterHeight = 340;
                }
            }

        }
        public void KeyBoardHidden()
        {
            // Restores the price panel height after the keyboard closes, e.g. 285 for five price
            // rows.
            FilterHeight = PriceFilterList.Count * 46 + 55;
        }
        /// <summary>
        /// Applies the chosen customer status to the active param and reloads page 0. It then
        /// highlights the chosen status by Title.
        /// </summary>
        public async void StatuSeleted(PivotItemModel item)
        {
            // FirstOrDefault picks the status tab because it is first in FilterList. Reordering
            // FilterList would retitle a different tab.
            FilterList.FirstOrDefault().Title = item.Title;
            // The dropdown and backdrop close before the reload, so the list refresh is visible.
            BgVisible = false;
            StatuListVisible = false;
            FilterIsVisible = false;
            if (BuyListVisible)
            {
                // Status is single-select: the list is emptied and refilled with the chosen id.
                // HouseFilter reuses this same list instance, so the status choice survives a type
                // change.
                _buyParm.listCustomerStatus.Clear();
                _buyParm.listCustomerStatus.Add(item.Id);
                // Other filters in _buyParm stay as they were; only the status key changes.
                await GetBuyClientSource(0, true, false);
            }
            else
            {
                // The rental list is emptied before the request, so it shows blank while loading.
                RentalList.Clear();
                _rentalParm.listCustomerStatus.Clear();
                _rentalParm.listCustomerStatus.Add(item.Id);
                await GetRentalClientSource(0, true, false);
            }

            // The status highlight is applied after the reload, matched by Title.
            foreach (PivotItemModel i in StatuList)
            {
                if (i.Title == item.Title)
                {
                    i.SelectedColor = Color.FromHex("#ffa509");
                    i.SelectedBackColor = Color.FromHex("#eeeeee");
                }
                else
                {
                    i.SelectedColor = Color.FromHex("#333333");
                    i.SelectedBackColor = Color.White;
                }
            }

        }
        /// <summary>
        /// Public entry point for a type choice from the page; it awaits HouseFilter.
        /// </summary>
        public async System.Threading.Tasks.Task HouseSeleted(PivotItemModel item)
        {
            await HouseFilter(item);
        }

        private async System.Threading.Tasks.Task HouseFilter(PivotItemModel item)
        {
            // The panel and backdrop close first, before the param is rebuilt.
            BgVisible = false;
            BuildVisible = false;
            FilterIsVisible = false;
            // Skip(1).Take(1) picks the second FilterList entry, the property-type tab (Index 1).
            // This relies on FilterList keeping the order built in the constructor.
            FilterList.Skip(1).Take(1).FirstOrDefault().Title = item.Title;
            if (BuyListVisible)
            {
                var l = _buyParm.listCustomerStatus;
                // The param is rebuilt from scratch, so price, area, layout, industry and
                // public-type choices made for the previous property type are dropped. Only the
                // customer-status list (the same list instance) and the selected sort carry over.
                _buyParm = new ClientParam() { listTradeType = new List<int?>() { 1 }, SortFlag = true, listCustomerStatus = l };
                // item.Id is the tapped option's realty type. It also selects which price and
                // "more" options SetPriceAndMoreByHouse builds below.
                _buyParm.BizRealtyType = item.Id;
                // UseType is cleared for every type and restored only for 1301, whose filter
                // entries are split by useType 0 and 1.
                _buyParm.UseType = null;
                // The sort selection carries over because the new param copies ColumnName and
                // SortFlag from the selected SortList entry. With no selection, the param keeps
                // SortFlag true and no ColumnName.
                var temp = SortList.Where(x => x.IsSelected).FirstOrDefault();
                if (temp != null)
                {
                    _buyParm.ColumnName = temp.Key;
                    _buyParm.SortFlag = temp.SortFlag;
                }
                if (item.Id == 1301)
                {
                    _buyParm.UseType = item.UseType;
                }
                // Reloads page 0 with the rebuilt param, under the pull-to-refresh spinner.
                await GetBuyClientSource(0, true, false);
            }
            else
            {

                var l = _rentalParm.listCustomerStatus;
                // The rent branch rebuilds _rentalParm the same way, with trade type 0 and the
                // same status list instance.
                _rentalParm = new ClientParam() { listTradeType = new List<int?>() { 0 }, SortFlag = true, listCustomerStatus = l };
                _rentalParm.BizRealtyType = item.Id;
                _rentalParm.UseType = null;
                var temp = SortList.Where(x => x.IsSelected).FirstOrDefault();
                if (temp != null)
                {
                    _rentalParm.ColumnName = temp.Key;
                    _rentalParm.SortFlag = temp.SortFlag;
                }
                if (item.Id == 1301)
                {
                    _rentalParm.UseType = item.UseType;
                }
                await GetRentalClientSource(0, true, false);

            }
            // This must run after the param is replaced above, because SetMoreData reads the
            // active param's BizRealtyType to decide which "more" sections are visible.
            SetPriceAndMoreByHouse(item);
            // The type highlight is applied by Title after the reload, so the tapped option stays
            // highlighted even though the list was not rebuilt.
            foreach (PivotItemModel i in BuildList)
            {
                if (i.Title == item.Title)
                {
                    i.SelectedColor = Color.FromHex("#ffa509");
                    i.SelectedBackColor = Color.FromHex("#eeeeee");
                }
                else
                {
                    i.SelectedColor = Color.FromHex("#333333");
                    i.SelectedBackColor = Color.White;
                }
            }
        }

        /// <summary>
        /// Rebuilds the price presets for the given type and then the "more" panel. item needs Id
        /// and, for 1301, UseType; GetFilter passes a copy made from the active param, and
        /// HouseFilter passes the tapped option. _currentFilter must already hold the active tab's
        /// payload.
        /// </summary>
        private void SetPriceAndMoreByHouse(PivotItemModel item)
        {
            // The collection is cleared in place, so the page's binding to PriceFilterList stays
            // intact.
            PriceFilterList.Clear();
            // "不限" is always the first price option. It starts highlighted and has Id -1, which
            // PriceFilter treats as clearing both price bounds.
            PriceFilterList.Add(new PivotItemModel() { Title = "不限", Id = -1, SelectedColor = Color.FromHex("#ffa509"), SelectedBackColor = Color.FromHex("#eeeeee") });
            List<PriceItem> pricelist = new List<PriceItem>();
            // Type 1301 has one filter entry per useType, so the lookup matches useType as well as
            // id; other types match on id alone. A matching entry must exist in
            // _currentFilter.filter, otherwise FirstOrDefault returns null and reading price
            // throws.
            if (item.Id == 1301 && item.UseType == 0)
            {
                pricelist = _currentFilter.filter.Where(x => x.id == item.Id && x.useType == 0).FirstOrDefault().price;
            }
            else if (item.Id == 1301)
            {
                pricelist = _currentFilter.filter.Where(x => x.id == item.Id && x.useType == 1).FirstOrDefault().price;
            }
            else
            {
                pricelist = _currentFilter.filter.Where(x => x.id == item.Id).FirstOrDefault().price;
            }
            // A matching entry whose price list is null throws here, and no presets beyond 不限 are
            // added.
            foreach (PriceItem i in pricelist)
            {
                //求购
                if (BuyListVisible)
                {
                    // On the buy side the bounds are copied into locals; the rent branch reads
                    // i.low and i.high directly. The labels use 万 on this side and 元 on the rent
                    // side.
                    int? low = i.low;
                    int? high = i.high;
                    // A low of 0 labels the option as "below high", a high of 999999999 labels it
                    // "above low", and anything else becomes a range. Buy examples: low 0 and high
                    // 100 give "100万以下"; low 300 and high 999999999 give "300万以上"; low 100 and
                    // high 200 give "100-200万".
                    if (low == 0 && low != null)
                    {
                        // low.Value and high.Value need both bounds present for every preset; a
                        // null bound throws InvalidOperationException here.
                        PriceFilterList.Add(new PivotItemModel() { Title = string.Format("{0}万以下", high), Id = i.id, LowPrice = low.Value, HighPrice = high.Value });
                    }
                    else if (high == 999999999 && high != null)
                    {
                        PriceFilterList.Add(new PivotItemModel() { Title = string.Format("{0}万以上", low), Id = i.id, LowPrice = low.Value, HighPrice = high.Value });
                    }
                    else
                    {
                        PriceFilterList.Add(new PivotItemModel() { Title = string.Format("{0}-{1}万", low, high), Id = i.id, LowPrice = low.Value, HighPrice = high.Value });
                    }
                }
                else
                {
                    // Rent labels follow the same three cases with 元: low 0 and high 2000 give
                    // "2000元以下", and low 1000 and high 2000 give "1000-2000元".
                    if (i.low == 0 && i.low != null)
                    {
                        PriceFilterList.Add(new PivotItemModel() { Title = string.Format("{0}元以下", i.high), Id = i.id, LowPrice = i.low.Value, HighPrice = i.high.Value });
                    }
                    else if (i.high == 999999999 && i.high != null)
                    {
                        PriceFilterList.Add(new PivotItemModel() { Title = string.Format("{0}元以上", i.low), Id = i.id, LowPrice = i.low.Value, HighPrice = i.high.Value });
                    }
                    else
                    {
                        PriceFilterList.Add(new PivotItemModel() { Title = string.Format("{0}-{1}元", i.low, i.high), Id = i.id, LowPrice = i.low.Value, HighPrice = i.high.Value });
                    }
                }
            }
            // SetMoreData runs last and reads the same item, so the price and "more" panels always
            // describe the same type.
            SetMoreData(item);
        }

        /// <summary>
        /// All four lists are cleared first, so switching type does not pile up options. 1301 shows
        /// the layout section, 1302 shows the trade-type section, and other types show neither.
        /// </summary>
        private void SetMoreData(PivotItemModel item)
        {
            // Items are removed from the existing collections rather than replaced, so the "more"
            // panel bindings stay attached.
            PublicClassTypeList.Clear();
            AreaList.Clear();
            TradeTypeList.Clear();
            LayoutList.Clear();

            // The section flags follow the active param's type, not item.Id. HouseFilter updates
            // the param first, so both agree there.
            if (BuyListVisible)
            {
                // The buy switch has no default. A type other than 1301, 1302 or 1303 leaves both
                // section flags as they were, whereas the rent switch hides both.
                switch (_buyParm.BizRealtyType)
                {
                    case 1301:
                        TradeTypeVisible = false;
                        LayoutListVisible = true;
                        break;
                    case 1302:
                        LayoutListVisible = false;
                        TradeTypeVisible = true;
                        break;
                    case 1303:
                        LayoutListVisible = false;
                        TradeTypeVisible = false;
                        break;
                }
            }
            else
            {
                switch (_rentalParm.BizRealtyType)
                {
                    case 1301:
                        TradeTypeVisible = false;
                        LayoutListVisible = true;
                        break;
                    case 1302:
                        LayoutListVisible = false;
                        TradeTypeVisible = true;
                        break;
                    default:
                        LayoutListVisible = false;
                        TradeTypeVisible = false;
                        break;
                }
            }

            // This placeholder is replaced by the lookup below, which returns null when nothing
            // matches.
            FilterItem fitem = new FilterItem();
            if (item.Id == 1301)
            {
                // For 1301 the filter entry must also match the item's UseType. fitem is read
                // without a null check, so a matching entry is required.
                fitem = _currentFilter.filter.Where(x => x.id == item.Id && x.useType == item.UseType).FirstOrDefault();
            }
            else
            {
                fitem = _currentFilter.filter.Where(x => x.id == item.Id).FirstOrDefault();
            }
            //公客私客类型
            if (fitem.publicType != null && fitem.publicType.Count > 0)
            {
                for (int i = 0; i < fitem.publicType.Count; i++)
                {
                    PublicTypeItem p = fitem.publicType[i];
                    PublicClassTypeList.Add(new MoreFilter() { Title = p.value, IsSelected = false, Index = i, Id = p.key });
                }
            }
            //户型要求
            if (fitem.roomType != null && fitem.roomType.Count > 0)
            {
                for (int i = 0; i < fitem.roomType.Count; i++)
                {
                    RoomTypeItem r = fitem.roomType[i] as RoomTypeItem;
                    // Low and High are copied as nullable doubles, and null bounds stay null.
                    // MoreFilterSelected reads a null High as open-ended.
                    LayoutList.Add(new MoreFilter() { Title = r.name, IsSelected = false, Index = i, Low = r.low == null ? (double?)null : r.low, High = r.high == null ? (double?)null : r.high });
                }
            }
            //面积要求
            if (fitem.constructionArea != null && fitem.constructionArea.Count > 0)
            {
                for (int i = 0; i < fitem.constructionArea.Count; i++)
                {
                    ConstructionAreaItem c = fitem.constructionArea[i] as ConstructionAreaItem;
                    // Area options use the server's value text as the title, and their bounds
                    // become MinAreaNums and MaxAreaNums.
                    AreaList.Add(new MoreFilter() { Title = c.value, IsSelected = false, Index = i, Low = c.low == null ? (double?)null : c.low, High = c.high == null ? (double?)null : c.high });
                }
            }
            //租铺商圈类型
            if (fitem.shopTradeType != null && fitem.shopTradeType.Count >= 0)
            {
                for (int i = 0; i < fitem.shopTradeType.Count; i++)
                {
                    PublicTypeItem p = fitem.shopTradeType[i];
                    // Trade-type options keep the server key as Id. MoreFilterSelected sends it as
                    // Industry for 1302.
                    TradeTypeList.Add(new MoreFilter() { Title = p.value, IsSelected = false, Index = i, Id = p.key });
                }
            }
        }
        /// <summary>
        /// 价格筛选
        /// </summary>
        /// <param name="priceItem"></param>
        public async void PriceFilter(PivotItemModel priceItem)
        {
            // Applies a preset price to the active param and reloads page 0. For Id -1 ("不限"), the
            // bounds copied from the item are replaced with null, so no price filter is sent.
            BgVisible = false;
            PriceFilterVisible = false;
            FilterIsVisible = false;

            // The highlight is matched by Id before the reload, so the tapped preset is
            // highlighted while the list loads.
            foreach (PivotItemModel item in PriceFilterList)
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
            if (BuyListVisible)
            {
                // A preset's LowPrice and HighPrice go straight into the sale price bounds. For
                // example, 100-200万 sends 100 and 200.
                _buyParm.StartSalePrice = priceItem.LowPrice;
                _buyParm.EndSalePrice = priceItem.HighPrice;
                if (priceItem.Id == -1)
                {
                    _buyParm.StartSalePrice = null;
                    _buyParm.EndSalePrice = null;
                }
                await GetBuyClientSource(0, true, false);
            }
            else
            {
                // On the rent tab the preset goes into the rent price fields instead, and the sale
                // price fields are left as they were.
                _rentalParm.StartRentPrice = priceItem.LowPrice;
                _rentalParm.EndRentPrice = priceItem.HighPrice;
                if (priceItem.Id == -1)
                {
                    _rentalParm.StartRentPrice = null;
                    _rentalParm.EndRentPrice = null;
                }
                await GetRentalClientSource(0, true, false);

            }
            // After the reload, the highlight is applied again, this time matched by Title.
            foreach (PivotItemModel item in PriceFilterList)
            {
                if (item.Title == priceItem.Title)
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
        /// 自定义价格筛选
        /// </summary>
        public async void CustomePriceFilter()
        {
            // The backdrop closes at once. The price panel stays open until the input passes
            // validation.
            BgVisible = false;
            // A custom price un-highlights every preset, including "不限", whether or not the input
            // turns out valid.
            foreach (PivotItemModel item in PriceFilterList)
            {
                item.SelectedColor = Color.FromHex("#333333");
                item.SelectedBackColor = Color.White;
            }
            // Both inputs empty shows an alert and keeps the panel open. If only one side is
            // filled, the other side becomes 0 or 999999999. Input must match ^[0-9]*$, so signs,
            // decimals and spaces are rejected. Digits beyond the int range still pass the
            // pattern, but then int.Parse throws OverflowException.
            if (string.IsNullOrEmpty(LowPrice) && string.IsNullOrEmpty(HighPrice))
            {
                // With both inputs empty, the alert shows and nothing changes, and the keyboard
                // height set while typing is kept.
                await this.CoreMethods.DisplayAlert("", "请填写价格", "确认");
                return;
            }
            else if (!string.IsNullOrEmpty(LowPrice) && string.IsNullOrEmpty(HighPrice))
            {
                System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(@"^[0-9]*$");
                System.Text.RegularExpressions.Match match = reg.Match(LowPrice);
                if (match.Success)
                {
                    // The panel closes only after the pattern check passes, so an invalid entry
                    // leaves it open for correction.
                    PriceFilterVisible = false;
                    FilterIsVisible = false;
                    if (BuyListVisible)
                    {
                        // Low-only input example: LowPrice "300" sends StartSalePrice 300 and
                        // EndSalePrice 999999999, the same as a 300万以上 preset.
                        _buyParm.StartSalePrice = int.Parse(LowPrice);
                        // An open upper bound is sent as 999999999, the same value the preset list
                        // labels as 以上.
                        _buyParm.EndSalePrice = 999999999;
                        await GetBuyClientSource(0, true, false);
                    }
                    else
                    {
                        _rentalParm.StartRentPrice = int.Parse(LowPrice);
                        _rentalParm.EndRentPrice = 999999999;
                        await GetRentalClientSource(0, true, false);
                    }
                }
                else
                {
                    await this.CoreMethods.DisplayAlert("", "请输入正确的数字", "确认");
                    return;
                }
            }
            else if (string.IsNullOrEmpty(LowPrice) && !string.IsNullOrEmpty(HighPrice))
            {
                System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(@"^[0-9]*$");
                System.Text.RegularExpressions.Match match = reg.Match(HighPrice);
                if (match.Success)
                {
                    PriceFilterVisible = false;
                    FilterIsVisible = false;
                    if (BuyListVisible)
                    {
                        // An open lower bound is sent as 0, the same value the preset list labels
                        // as 以下.
                        _buyParm.StartSalePrice = 0;
                        // High-only input example: HighPrice "200" sends StartSalePrice 0 and
                        // EndSalePrice 200, the same as a 200万以下 preset.
                        _buyParm.EndSalePrice = int.Parse(HighPrice);
                        await GetBuyClientSource(0, true, false);
                    }
                    else
                    {
                        _rentalParm.StartRentPrice = 0;
                        _rentalParm.EndRentPrice = int.Parse(HighPrice);
                        await GetRentalClientSource(0, true, false);
                    }
                }
                else
                {
                    await this.CoreMethods.DisplayAlert("", "请输入正确的数字", "确认");
                    return;
                }
            }
            else
            {
                System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(@"^[0-9]*$");
                System.Text.RegularExpressions.Match match1 = reg.Match(LowPrice);
                System.Text.RegularExpressions.Match match2 = reg.Match(HighPrice);
                // Both inputs must pass the pattern. If either fails, the alert shows and neither
                // bound is applied.
                if (match1.Success && match2.Success)
                {
                    PriceFilterVisible = false;
                    FilterIsVisible = false;
                    // The panel is already closed when this check fails. Both inputs are cleared
                    // so the agent starts the custom price again.
                    if (int.Parse(LowPrice) > int.Parse(HighPrice))
                    {
                        await this.CoreMethods.DisplayAlert("", "自定义价格最小值不能大于最大值", "确认");
                        LowPrice = "";
                        HighPrice = "";
                        return;
                    }
                    if (BuyListVisible)
                    {
                        // Both bounds are parsed again here after the comparison. For example,
                        // "100" and "200" send 100 and 200. Equal values such as "150" and "150"
                        // pass the check.
                        _buyParm.StartSalePrice = int.Parse(LowPrice);
                        _buyParm.EndSalePrice = int.Parse(HighPrice);
                        await GetBuyClientSource(0, true, false);
                    }
                    else
                    {
                        _rentalParm.StartRentPrice = int.Parse(LowPrice);
                        _rentalParm.EndRentPrice = int.Parse(HighPrice);
                        await GetRentalClientSource(0, true, false);
                    }
                }
                else
                {
                    await this.CoreMethods.DisplayAlert("", "请输入正确的数字", "确认");
                    return;
                }
            }
            // This is reached only after a valid custom price is applied; every rejection path
            // returns before it.
            KeyBoardHidden();
        }


        /// <summary>
        /// Greys every tab except the tapped one, matched by Index, so only the tab whose panel
        /// just opened stays highlighted.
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
        /// Resets the tab visuals so only the status tab is highlighted, and un-highlights every
        /// price option. Params are not changed.
        /// </summary>
        public void ChangeListStatu()
        {
            // Only tab 0 is matched by Index, so the status tab is highlighted whatever the other
            // tabs held before.
            foreach (PivotItemModel item in FilterList)
            {
                if (item.Index == 0)
                {
                    Change(item, Color.FromHex("#ffa509"), "selected.png");
                }
                else
                {
                    Change(item, Color.FromHex("#333333"), "unselected.png");
                }
            }
            foreach (PivotItemModel item in PriceFilterList)
            {
                item.SelectedColor = Color.FromHex("#333333");
                item.SelectedBackColor = Color.White;
            }
        }

        /// <summary>
        /// Changes only the tab's text colour and arrow image. The panel's visibility flag is set
        /// separately by the caller.
        /// </summary>
        private static void Change(PivotItemModel item, Color color, string image)
        {
            item.SelectedColor = color;
            item.SelectedImage = image;
        }

        /// <summary>
        /// Sorting is single-select: the tapped entry is selected and every entry with a different
        /// Title is deselected. Key goes to ColumnName, and an empty Key is the default order.
        /// </summary>
        public async void Sort(MoreFilter item)
        {
            // The tapped entry is marked before the others are cleared. Entries are compared by
            // Title, and all four titles are distinct.
            item.IsSelected = true;
            foreach (MoreFilter i in SortList.Where(x => x.Title != item.Title))
            {
                i.IsSelected = false;
            }
            //3种排序：带看时间倒顺，跟进时间倒序，客户级别顺序
            if (BuyListVisible)
            {
                // An empty Key, from 默认排序, is sent as an empty ColumnName with SortFlag true.
                _buyParm.ColumnName = item.Key;
                _buyParm.SortFlag = item.SortFlag;
                UmengAnalytics.TrackEvent("客源求购-排序图标");
                await GetBuyClientSource(0, true, false);
            }
            else
            {
                _rentalParm.ColumnName = item.Key;
                _rentalParm.SortFlag = item.SortFlag;
                UmengAnalytics.TrackEvent("客源求租-排序图标");
                await GetRentalClientSource(0, true, false);
            }

        }
        /// <summary>
        /// Hides the status, type, price and sort dropdowns and the backdrop without touching the
        /// params.
        /// </summary>
        public void Close()
        {
            // Unlike BgSelected, this can be called directly by the page. The "more" panel's
            // MoreVisible is not touched here.
            SortListVisible = false;
            BgVisible = false;
            FilterIsVisible = false;
            StatuListVisible = false;
            BuildVisible = false;
            PriceFilterVisible = false;
        }
    }
}
