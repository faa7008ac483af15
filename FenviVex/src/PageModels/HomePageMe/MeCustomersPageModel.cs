using System;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using FreshMvvm;
using FenviVex.PageModels.ClientSource;
using Xamarin.Forms;
using FenviVex.Common;
using FenviVex.Services.MyHouseAndCustomers;
using FenviVex.Models;
using FenviVex.Models.ClientSource;
using FenviVex.Services.ClientSource;
using FenviVex.Models.ClientSource.AddClient;
using Plugin.Contacts;
using FenviVex.PageModels.ClientSource.AddClient;
using FenviVex.Models.HouseSourceModel.AddNewHouse;
using Newtonsoft.Json;
namespace FenviVex.PageModels.HomePageMe
{
	/// <summary>
	/// Every bindable property below has the same setter pattern: an equal value returns early, so
	/// the page is not sent a change notification for a value it already shows.
	/// </summary>
	public class MeCustomersPageModel:BasePageModel
	{
		Color leftLabelColor;
		/// <summary>
		/// Text color of the purchase tab label. The setter also raises "LeftImage", because
		/// LeftImage has no setter of its own and is computed from this color, so the tab icon only
		/// swaps when this notification fires.
		/// </summary>
		public Color PurchaseLabelColor
		{
			get
			{
				return leftLabelColor;
			}
			set
			{
				if (leftLabelColor == value) return;
				leftLabelColor = value;
				RaisePropertyChanged("LeftImage");
				RaisePropertyChanged("PurchaseLabelColor");
			}
		}

		Command purchaseCommand;
		public Command PurchaseCommand
		{
			get
			{
				return purchaseCommand;
			}
			set
			{
				if (purchaseCommand == value) return;
				purchaseCommand = value;
				RaisePropertyChanged("PurchaseCommand");
			}
		}

		/// <summary>
		/// Background of the purchase tab label. The tab handlers set it as the inverse of
		/// PurchaseLabelColor: the selected tab gets #ffa509 text on #ffffff, and the other tab
		/// gets the reverse.
		/// </summary>
		Color purchaseBgLabelColor;
		public Color PurchaseBgLabelColor
		{
			get
			{
				return purchaseBgLabelColor;
			}
			set
			{
				if (purchaseBgLabelColor == value) return;
				purchaseBgLabelColor = value;
				RaisePropertyChanged("PurchaseBgLabelColor");
			}
		}

		Color rentalLabelColor;
		/// <summary>
		/// Text color of the rent tab label. Like PurchaseLabelColor, it also raises "RightImage",
		/// which is derived from it.
		/// </summary>
		public Color RentalLabelColor
		{
			get
			{
				return rentalLabelColor;
			}
			set
			{
				if (rentalLabelColor == value) return;
				rentalLabelColor = value;
				RaisePropertyChanged("RightImage");
				RaisePropertyChanged("RentalLabelColor");
			}
		}

		Command rentalCommand;
		public Command RentalCommand
		{
			get
			{
				return rentalCommand;
			}
			set
			{
				if (rentalCommand == value) return;
				rentalCommand = value;
				RaisePropertyChanged("RentalCommand");
			}
		}

		Color rentalBgLabelColor;
		public Color RentalBgLabelColor
		{
			get
			{
				return rentalBgLabelColor;
			}
			set
			{
				if (rentalBgLabelColor == value) return;
				rentalBgLabelColor = value;
				RaisePropertyChanged("RentalBgLabelColor");
			}
		}

		/// <summary>
		/// Picks the left tab icon by comparing PurchaseLabelColor with #ffa509 exactly. The
		/// returned string is converted implicitly to a file ImageSource. If the tab handlers used
		/// any other color for the selected label, this would fall through to the unselected image.
		/// </summary>
		public ImageSource LeftImage
		{
			get
			{
				if (PurchaseLabelColor == Color.FromHex("#ffa509"))
				{
					return "topLeftSelected.png";
				}
				return "topLeftUnSelected.png";
			}
		}


		/// <summary>
		/// Mirror of LeftImage for the rent tab, keyed on RentalLabelColor.
		/// </summary>
		public ImageSource RightImage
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

		Command goBack;
		public Command GoBack
		{
			get
			{
				return goBack;
			}
			set
			{
				if (goBack == value) return;
				goBack = value;
				RaisePropertyChanged("GoBack");
			}
		}

		Command addCustomersCommand;
		public Command AddCustomersCommand
		{
			get
			{
				return addCustomersCommand;
			}
			set
			{
				if (addCustomersCommand == value) return;
				addCustomersCommand = value;
				RaisePropertyChanged("AddCustomersCommand");
			}
		}

		bool _IsAdd;
		public bool IsAdd
		{
			get
			{
				return _IsAdd;
			}
			set
			{
				if (_IsAdd == value) return;
				_IsAdd = value;
				RaisePropertyChanged("IsAdd");
			}
		}
		Command topSearchBarCommand;
		public Command TopSearchBarCommand
		{
			get
			{
				return topSearchBarCommand;
			}
			set
			{
				if (topSearchBarCommand == value) return;
				topSearchBarCommand = value;
				RaisePropertyChanged("TopSearchBarCommand");
			}
		}

		/// <summary>
		/// Cells of the filter strip, built by FilterControl. Positions 0 to 3 are the status,
		/// property-type, price and area columns, matching the cases in FilterSelect.
		/// CirculationScreening and ResidentialScreening rewrite the Title of cells 0 and 1 to show
		/// the current pick.
		/// </summary>
		ObservableCollection<PivotItemModel> _filterControlList;
		public ObservableCollection<PivotItemModel> _FilterControlList
		{
			get
			{
				return _filterControlList;
			}
			set
			{
				if (_filterControlList == value) return;
				_filterControlList = value;
				RaisePropertyChanged("_FilterControlList");
			}
		}

		/// <summary>
		/// Rows of the status dropdown. It is replaced with a new collection before each rebuild,
		/// so rows never accumulate across loads.
		/// </summary>
		ObservableCollection<CirculationListValue> circulationList;
		public ObservableCollection<CirculationListValue> CirculationList
		{
			get
			{
				return circulationList;
			}
			set
			{
				if (circulationList == value) return;
				circulationList = value;
				RaisePropertyChanged("CirculationList");
			}
		}

		/// <summary>
		/// Rows of the property-type dropdown. It is only created and filled on the index 0 path of
		/// a screening load.
		/// </summary>
		ObservableCollection<ResidentialListValue> residentialList;
		public ObservableCollection<ResidentialListValue> ResidentialList
		{
			get
			{
				return residentialList;
			}
			set
			{
				if (residentialList == value) return;
				residentialList = value;
				RaisePropertyChanged("ResidentialList");
			}
		}

		/// <summary>
		/// Rows of the price dropdown. It runs parallel to price_list, which holds the numeric
		/// bounds for each row.
		/// </summary>
		ObservableCollection<TotalPriceListValue> totalPriceList;
		public ObservableCollection<TotalPriceListValue> TotalPriceList
		{
			get
			{
				return totalPriceList;
			}
			set
			{
				if (totalPriceList == value) return;
				totalPriceList = value;
				RaisePropertyChanged("TotalPriceList");
			}
		}

		ObservableCollection<AreaListValue> areaList;
		public ObservableCollection<AreaListValue> AreaList
		{
			get
			{
				return areaList;
			}
			set
			{
				if (areaList == value) return;
				areaList = value;
				RaisePropertyChanged("AreaList");
			}
		}

		/// <summary>
		/// Height of the status dropdown, set to row count × 45 after each rebuild so the panel
		/// fits its rows. For example, 5 statuses give 225.
		/// </summary>
		double circulationHeight;
		public double CirculationHeight
		{
			get
			{
				return circulationHeight;
			}
			set
			{
				if (circulationHeight == value)
				{
					return;
				}
				circulationHeight = value;
				RaisePropertyChanged("CirculationHeight");
			}
		}

		double residentialHeight;
		public double ResidentialHeight
		{
			get
			{
				return residentialHeight;
			}
			set
			{
				if (residentialHeight == value)
				{
					return;
				}
				residentialHeight = value;
				RaisePropertyChanged("ResidentialHeight");
			}
		}

		double totalPriceHeight;
		public double TotalPriceHeight
		{
			get
			{
				return totalPriceHeight;
			}
			set
			{
				if (totalPriceHeight == value)
				{
					return;
				}
				totalPriceHeight = value;
				RaisePropertyChanged("TotalPriceHeight");
			}
		}

		double areaHeight;
		public double AreaHeight
		{
			get
			{
				return areaHeight;
			}
			set
			{
				if (areaHeight == value)
				{
					return;
				}
				areaHeight = value;
				RaisePropertyChanged("AreaHeight");
			}
		}

		/// <summary>
		/// Holds the row most recently built by CirculationScreeningLoding. Each builder assigns
		/// this property and then appends the same object to the panel's list.
		/// </summary>
		CirculationListValue _circulationItem;
		public CirculationListValue _Circulation
		{
			get
			{
				return _circulationItem;
			}
			set
			{
				if (_circulationItem == value) return;
				_circulationItem = value;
				RaisePropertyChanged("_Circulation");
			}
		}

		ResidentialListValue _residentialItem;
		public ResidentialListValue _Residential
		{
			get
			{
				return _residentialItem;
			}
			set
			{
				if (_residentialItem == value) return;
				_residentialItem = value;
				RaisePropertyChanged("_Residential");
			}
		}

		TotalPriceListValue _totalPriceItem;
		public TotalPriceListValue _TotalPrice
		{
			get
			{
				return _totalPriceItem;
			}
			set
			{
				if (_totalPriceItem == value) return;
				_totalPriceItem = value;
				RaisePropertyChanged("_TotalPrice");
			}
		}
		AreaListValue _areaItem;
		public AreaListValue _Area
		{
			get
			{
				return _areaItem;
			}
			set
			{
				if (_areaItem == value) return;
				_areaItem = value;
				RaisePropertyChanged("_Area");
			}
		}

		/// <summary>
		/// Visibility of the status panel. FilterSelect sets at most one of isCirculation,
		/// isResidential, isTotalPrice and isArea to true, and every close or pick handler sets the
		/// relevant ones back to false.
		/// </summary>
		bool _isCirculation;
		public bool isCirculation
		{
			get
			{
				return _isCirculation;
			}
			set
			{
				if (_isCirculation == value)
				{
					return;
				}
				_isCirculation = value;
				RaisePropertyChanged("isCirculation");
			}
		}

		bool _isResidential;
		public bool isResidential
		{
			get
			{
				return _isResidential;
			}
			set
			{
				if (_isResidential == value)
				{
					return;
				}
				_isResidential = value;
				RaisePropertyChanged("isResidential");
			}
		}

		bool _isTotalPrice;
		public bool isTotalPrice
		{
			get
			{
				return _isTotalPrice;
			}
			set
			{
				if (_isTotalPrice == value)
				{
					return;
				}
				_isTotalPrice = value;
				RaisePropertyChanged("isTotalPrice");
			}
		}

		bool _isArea;
		public bool isArea
		{
			get
			{
				return _isArea;
			}
			set
			{
				if (_isArea == value)
				{
					return;
				}
				_isArea = value;
				RaisePropertyChanged("isArea");
			}
		}

		/// <summary>
		/// Visibility of the whole dropdown area under the filter strip. The constructor sets it
		/// true, but Purchase sets it false before the first load, so it is next shown by
		/// FilterSelect.
		/// </summary>
		bool _isFilterLayout;
		public bool isFilterLayout
		{
			get
			{
				return _isFilterLayout;
			}
			set
			{
				if (_isFilterLayout == value)
				{
					return;
				}
				_isFilterLayout = value;
				RaisePropertyChanged("isFilterLayout");
			}
		}

		/// <summary>
		/// Shown instead of the list when a load returns nothing, or when the first row's
		/// returnState is not 0. GetPurchase and GetRent set it back to false once rows are mapped.
		/// </summary>
		bool _isHintLayout;
		public bool isHintLayout
		{
			get
			{
				return _isHintLayout;
			}
			set
			{
				if (_isHintLayout == value)
				{
					return;
				}
				_isHintLayout = value;
				RaisePropertyChanged("isHintLayout");
			}
		}

		/// <summary>
		/// Shows the custom price-range entry. Only the price case of FilterSelect turns it on, and
		/// every handler that closes the price panel turns it off.
		/// </summary>
		bool _isCustome;
		public bool isCustome
		{
			get
			{
				return _isCustome;
			}
			set
			{
				if (_isCustome == value)
				{
					return;
				}
				_isCustome = value;
				RaisePropertyChanged("isCustome");
			}
		}

		/// <summary>
		/// Unit suffix shown beside the custom price boxes: "万" on the purchase tab and "元" on the
		/// rent tab. These are the same suffixes the price-row builders append to their labels.
		/// </summary>
		string _unit_text;
		public string UnitText
		{
			get
			{
				return _unit_text;
			}
			set
			{
				if (string.Equals(_unit_text, value)) return;
				_unit_text = value;
				RaisePropertyChanged("UnitText");
			}
		}

		bool _isTransparentBg;
		/// <summary>
		/// Dimmed backdrop behind an open dropdown. FilterSelect shows it; TransparentBgCommand and
		/// the pick handlers hide it.
		/// </summary>
		public bool isTransparentBg
		{
			get
			{
				return _isTransparentBg;
			}
			set
			{
				if (_isTransparentBg == value)
				{
					return;
				}
				_isTransparentBg = value;
				RaisePropertyChanged("isTransparentBg");
			}
		}
		Command _TransparentBgCommand;
		public Command TransparentBgCommand
		{
			get
			{
				return _TransparentBgCommand;
			}
			set
			{
				if (_TransparentBgCommand == value) return;
				_TransparentBgCommand = value;
				RaisePropertyChanged("TransparentBgCommand");
			}
		}

		List<SKeyDto> _purchase_customerStatus;
		/// <summary>
		/// Status options from the most recent purchase screening load. CirculationScreening scans
		/// it to turn a picked label (Value) into the Key it puts into
		/// customer_input.listCustomerStatus.
		/// </summary>
		public List<SKeyDto> purchase_customerStatus
		{
			get
			{
				return _purchase_customerStatus;
			}
			set
			{
				if (_purchase_customerStatus == value) return;
				_purchase_customerStatus = value;
				RaisePropertyChanged("purchase_customerStatus");
			}
		}
		List<RentalSKeyDto> _rent_customerStatus;
		/// <summary>
		/// Rent-tab counterpart of purchase_customerStatus, filled by GetRentalScreening.
		/// </summary>
		public List<RentalSKeyDto> rent_customerStatus
		{
			get
			{
				return _rent_customerStatus;
			}
			set
			{
				if (_rent_customerStatus == value) return;
				_rent_customerStatus = value;
				RaisePropertyChanged("rent_customerStatus");
			}
		}

		List<CustomersPrice> _price_list;
		/// <summary>
		/// Numeric bounds behind each price row, rebuilt by BuySelectedItem or RentalSelectedItem.
		/// Each entry's StrPrice equals the label text of its row, so TotalPriceScreening can find
		/// the bounds for a tapped row by comparing strings.
		/// </summary>
		public List<CustomersPrice> price_list
		{
			get
			{
				return _price_list;
			}
			set
			{
				if (_price_list == value) return;
				_price_list = value;
				RaisePropertyChanged("price_list");
			}
		}
		CustomersPrice _customer_price;
		/// <summary>
		/// Holds the entry most recently built by TotalPriceScreeningLoding before it is added to
		/// price_list.
		/// </summary>
		public CustomersPrice _price
		{
			get
			{
				return _customer_price;
			}
			set
			{
				if (_customer_price == value) return;
				_customer_price = value;
				RaisePropertyChanged("_price");
			}
		}

		List<ConstructionAreaDto> _constructionArea_list;
		/// <summary>
		/// Refers to the ConstructionArea list of the current property type, including the "不限"
		/// entry inserted at its head. AreaScreening looks up the Low/High of a tapped area row
		/// here.
		/// </summary>
		public List<ConstructionAreaDto> _area_list
		{
			get
			{
				return _constructionArea_list;
			}
			set
			{
				if (_constructionArea_list == value) return;
				_constructionArea_list = value;
				RaisePropertyChanged("_area_list");
			}
		}

		Command customePriceCommand;
		public Command CustomePriceCommand
		{
			get
			{
				return customePriceCommand;
			}
			set
			{
				if (customePriceCommand == value) return;
				customePriceCommand = value;
				RaisePropertyChanged("CustomePriceCommand");
			}
		}
		string _low_price;
		/// <summary>
		/// Text of the custom lower price bound. Both tab handlers clear it, and CustomePrice
		/// parses it only when it is not blank.
		/// </summary>
		public string LowPriceText
		{
			get
			{
				return _low_price;
			}
			set
			{
				if (string.Equals(_low_price, value)) return;
				_low_price = value;
				RaisePropertyChanged("LowPriceText");
			}
		}
		string _high_price;
		/// <summary>
		/// Text of the custom upper price bound. It follows the same clearing and parsing rules as
		/// LowPriceText.
		/// </summary>
		public string HighPriceText
		{
			get
			{
				return _high_price;
			}
			set
			{
				if (string.Equals(_high_price, value)) return;
				_high_price = value;
				RaisePropertyChanged("HighPriceText");
			}
		}
		bool _purchaseIsRefresh;
		/// <summary>
		/// Purchase-list refresh spinner. It is set true by screening loads with isLoad ≠ 0 and by
		/// GetPurchase with Load 1, and GetPurchase clears it on every path that runs to its end.
		/// </summary>
		public bool PurchaseIsRefresh
		{
			get
			{
				return _purchaseIsRefresh;
			}
			set
			{
				if (_purchaseIsRefresh == value) return;
				_purchaseIsRefresh = value;
				RaisePropertyChanged("PurchaseIsRefresh");
			}
		}
		bool _rentIsRefresh;
		public bool RentIsRefresh
		{
			get
			{
				return _rentIsRefresh;
			}
			set
			{
				if (_rentIsRefresh == value) return;
				_rentIsRefresh = value;
				RaisePropertyChanged("RentIsRefresh");
			}
		}
		bool _isTopper;
		public bool isTopper
		{
			get
			{
				return _isTopper;
			}
			set
			{
				if (_isTopper == value) return;
				_isTopper = value;
				RaisePropertyChanged("isTopper");
			}
		}

		ObservableCollection<BuyList> _purchase_handHouseList;
		/// <summary>
		/// Row collection bound to the purchase list. GetPurchase clears and refills this same
		/// instance, so the binding keeps its reference; only Purchase assigns a new collection.
		/// </summary>
		public ObservableCollection<BuyList> PurchaseHandHouseList
		{
			get
			{
				return _purchase_handHouseList;
			}
			set
			{
				if (_purchase_handHouseList == value) return;
				_purchase_handHouseList = value;
				RaisePropertyChanged("PurchaseHandHouseList");
			}
		}

		ObservableCollection<BuyList> _rent_handHouseList;
		/// <summary>
		/// Row collection bound to the rent list. It is handled by GetRent in the same way, and
		/// replaced only by Rental.
		/// </summary>
		public ObservableCollection<BuyList> RentHandHouseList
		{
			get
			{
				return _rent_handHouseList;
			}
			set
			{
				if (_rent_handHouseList == value) return;
				_rent_handHouseList = value;
				RaisePropertyChanged("RentHandHouseList");
			}
		}
		bool _isPurchaseList;
		/// <summary>
		/// Which of the two lists is visible. Phone reads isPurchaseList to tell which tab a tapped
		/// row came from.
		/// </summary>
		public bool isPurchaseList
		{
			get
			{
				return _isPurchaseList;
			}
			set
			{
				if (_isPurchaseList == value) return;
				_isPurchaseList = value;
				RaisePropertyChanged("isPurchaseList");
			}
		}
		bool _isRentList;
		public bool isRentList
		{
			get
			{
				return _isRentList;
			}
			set
			{
				if (_isRentList == value) return;
				_isRentList = value;
				RaisePropertyChanged("isRentList");
			}
		}
		GetMyCustomerInputDto _customer_input;
		/// <summary>
		/// Query sent to GetCustomers. Each tab handler replaces it, and every filter and sort
		/// handler edits it in place, so a pick on one column keeps the bounds set by the others
		/// until a property-type change or a tab switch resets them.
		/// </summary>
		public GetMyCustomerInputDto customer_input
		{
			get
			{
				return _customer_input;
			}
			set
			{
				if (_customer_input == value) return;
				_customer_input = value;
				RaisePropertyChanged("customer_input");
			}
		}
		Command _sequenceCommand;
		public Command SequenceCommand
		{
			get
			{
				return _sequenceCommand;
			}
			set
			{
				if (_sequenceCommand == value) return;
				_sequenceCommand = value;
				RaisePropertyChanged("SequenceCommand");
			}
		}
		Command _sequenceBgCommand;
		public Command SequenceBgCommand
		{
			get
			{
				return _sequenceBgCommand;
			}
			set
			{
				if (_sequenceBgCommand == value) return;
				_sequenceBgCommand = value;
				RaisePropertyChanged("SequenceBgCommand");
			}
		}

		ObservableCollection<MoreFilter> _sortList;
		/// <summary>
		/// Options of the sort menu, built in the constructor. Only ResidentialScreening reads the
		/// selected entry into customer_input.ColumnName and SortFlag.
		/// </summary>
		public ObservableCollection<MoreFilter> SortList
		{
			get
			{
				return _sortList;
			}
			set
			{
				if (_sortList == value) return;
				_sortList = value;
				RaisePropertyChanged("SortList");
			}
		}

		bool _sortListVisible;
		/// <summary>
		/// Visibility of the sort menu. Sequence and SequenceBg always set it together with
		/// isSequenceBg and isSequenceBgLayout.
		/// </summary>
		public bool SortListVisible
		{
			get
			{
				return _sortListVisible;
			}
			set
			{
				if (_sortListVisible == value) return;
				_sortListVisible = value;
				RaisePropertyChanged("SortListVisible");
			}
		}

		bool _isSequenceBg;
		public bool isSequenceBg
		{
			get
			{
				return _isSequenceBg;
			}
			set
			{
				if (_isSequenceBg == value) return;
				_isSequenceBg = value;
				RaisePropertyChanged("isSequenceBg");
			}
		}
		bool _isSequenceBgLayout;
		public bool isSequenceBgLayout
		{
			get
			{
				return _isSequenceBgLayout;
			}
			set
			{
				if (_isSequenceBgLayout == value) return;
				_isSequenceBgLayout = value;
				RaisePropertyChanged("isSequenceBgLayout");
			}
		}

		/// <summary>
		/// Service used for the filter options and the customer pages. _clientSourceService is used
		/// only by Phone to fetch a contact number.
		/// </summary>
		IMyCustomersService _myCustomersService;
		IClientSourceServices _clientSourceService;
		/// <summary>
		/// Label of the current property type. It must equal one of "住宅", "别墅", "商铺" or "写字楼": the
		/// screening dispatch and the BizRealtyType mapping in ResidentialScreening compare against
		/// these literals, and any other value matches neither.
		/// </summary>
		public string _residential = "住宅";
		/// <summary>
		/// Sets the starting colors, sort options and flags, wires the commands, and then calls
		/// Purchase. Purchase is async void, so the constructor returns as soon as Purchase reaches
		/// its first await, and the page can be shown and tapped while customer_input is still
		/// null.
		/// </summary>
		public MeCustomersPageModel(IMyCustomersService myCustomersService, IClientSourceServices clientSourceService)
		{
			_myCustomersService = myCustomersService;
			_clientSourceService = clientSourceService;

			PurchaseLabelColor = Color.FromHex("#ffa509");
			PurchaseBgLabelColor = Color.FromHex("#ffffff");
			RentalLabelColor = Color.FromHex("#ffffff");
			RentalBgLabelColor = Color.FromHex("#ffa509");
			searchSenderDataModel = new SearchSenderDataModel();
			SortList = new ObservableCollection<MoreFilter>();
			// Key is passed through as the column name to sort by, and an empty Key means the
			// default order. SortFlag is copied into customer_input.SortFlag; the entries differ
			// only in that the last one sets it false.
			SortList.Add(new MoreFilter { Title = "默认排序", Key = "", SortFlag = true});
			SortList.Add(new MoreFilter { Title = "带看时间倒序", Key = "LastEncounterDateTime", SortFlag = true});
			SortList.Add(new MoreFilter { Title = "跟进时间倒序", Key = "LastFollowupDateTime", SortFlag = true });
			SortList.Add(new MoreFilter { Title = "客户级别顺序", Key = "CustomerClass", SortFlag = false});
			SortListVisible = false;
			isSequenceBg = false;
			isSequenceBgLayout = false;
			isFilterLayout = true;
			isHintLayout = false;
			SequenceBgCommand = new Command(SequenceBg);
			SequenceCommand = new Command(Sequence);
			PurchaseCommand = new Command(Purchase);
			RentalCommand = new Command(Rental);
			GoBack = new Command(Back);
			TransparentBgCommand = new Command(TransparentBg);
			CustomePriceCommand = new Command(CustomePrice);
			AddCustomersCommand = new Command(AddCustomers);
			TopSearchBarCommand = new Command(TopSearchBar);
			// Starts on the purchase tab. Purchase sets purchase_rent to 0 and requests page 0.
			Purchase();
		}

		/// <summary>
		/// A single search payload is reused across taps. Its fields are overwritten before each
		/// push, so nothing from the previous tab carries over.
		/// </summary>
		SearchSenderDataModel searchSenderDataModel;
		public void TopSearchBar()
		{
			// customer_input is assigned only after Purchase's first await, so a tap before that
			// load completes opens nothing.
			if (customer_input == null)
				return;
			// The purchase tab sends ClientTypeNum 1 and the rent tab sends 0. This is the same
			// 1/0 convention the tab handlers use for customer_input.listTradeType. The current
			// BizRealtyType and UseType go along so the search opens on the same property type.
			if (purchase_rent == 0)
			{
				searchSenderDataModel.ClientTypeNum = 1;
				searchSenderDataModel.ClientStr = "求购";
				searchSenderDataModel.RealtyID = customer_input.BizRealtyType;
				searchSenderDataModel.UseType = customer_input.UseType;
				searchSenderDataModel.isMyCustomers = 0;
				CoreMethods.PushPageModel<SearchClientPageModel>(searchSenderDataModel, false, true);
			}
			else {
				searchSenderDataModel.ClientTypeNum = 0;
				searchSenderDataModel.ClientStr = "求租";
				searchSenderDataModel.RealtyID = customer_input.BizRealtyType;
				searchSenderDataModel.UseType = customer_input.UseType;
				searchSenderDataModel.isMyCustomers = 0;
				CoreMethods.PushPageModel<SearchClientPageModel>(searchSenderDataModel, false, true);
			}
		}

		void AddCustomers(object obj)
		{
			// Uses the same convention as TopSearchBar: 1 on the purchase tab and 0 on the rent
			// tab. These match the listTradeType values in Purchase and Rental.
			int isRental = 0;
			if (purchase_rent == 0)
			{
				isRental = 1;//isRental  求购/租_TradeType
			}
			CoreMethods.PushPageModel<BuildingTypePageModel>(isRental, false, Animate);
		}

		/// <summary>
		/// Opens the sort menu. Its list, backdrop and layout flags always move together, and
		/// SequenceBg undoes all three.
		/// </summary>
		void Sequence(object obj)
		{
			SortListVisible = true;
			isSequenceBg = true;
			isSequenceBgLayout = true;
		}
		void SequenceBg(object obj)
		{
			SortListVisible = false;
			isSequenceBg = false;
			isSequenceBgLayout = false;
		}

		void Back(object obj)
		{
			CoreMethods.PopPageModel(false, true);
		}

		/// <summary>
		/// Backdrop tap: closes whichever filter panel is open, along with the custom price entry
		/// and the dropdown area. The sort menu flags are left alone.
		/// </summary>
		void TransparentBg(object obj)
		{
			isCirculation = false;
			isResidential = false;
			isTotalPrice = false;
			isArea = false;
			isCustome = false;
			isTransparentBg = false;
			isFilterLayout = false;
		}

		/// <summary>
		/// Current tab: 0 for purchase, 1 for rent. Every handler branches on it, and the Purchase
		/// and Rental handlers set it before their first await, so a later tap already sees the new
		/// tab.
		/// </summary>
		public int purchase_rent = 0;
		/// <summary>
		/// Switches to the purchase tab. It first resets all the UI flags and the custom price text
		/// synchronously, then loads the filter options, and only after that builds the query and
		/// fetches rows.
		/// </summary>
		async void Purchase()
		{
			PurchaseLabelColor = Color.FromHex("#ffa509");
			PurchaseBgLabelColor = Color.FromHex("#ffffff");
			RentalLabelColor = Color.FromHex("#ffffff");
			RentalBgLabelColor = Color.FromHex("#ffa509");
			SortListVisible = false;
			isSequenceBg = false;
			isSequenceBgLayout = false;
			isCirculation = false;
			isResidential = false;
			isTotalPrice = false;
			isArea = false;
			isCustome = false;
			isTransparentBg = false;
			// IsFooterShow is set false here, and it is also set false before every reload, so the
			// footer is hidden while a fresh page 0 is being requested.
			IsFooterShow = false;
			isFilterLayout = false;
			UnitText = "万";
			HighPriceText = "";
			LowPriceText = "";
			// This must be reset before the screening load, because GetPurchaseScreening uses
			// _residential to pick which filter entry fills the price and area panels.
			_residential = "住宅";

			purchase_rent = 0;
			// The third column is titled "总价" on this tab and "租价" on the rent tab. The other
			// three titles are fixed.
			FilterControl("总价");
			// Called with index 0 to rebuild the type, price and area panels, isFirst 0 to also
			// rebuild the status panel, and isLoad 0 to show the busy indicator rather than the
			// refresh spinner. The status row labelled "流通" is the one highlighted.
			await GetPurchaseScreening("流通", 0,0,0);
			// The status list filled by the screening load is replaced here with an empty one.
			// CirculationScreening reruns the screening load, which refills it, before it scans
			// for a key.
			purchase_customerStatus = new List<SKeyDto>();
			rent_customerStatus = new List<RentalSKeyDto>();
			PurchaseHandHouseList = new ObservableCollection<Models.ClientSource.BuyList>();
			isPurchaseList = true;
			isRentList = false;
			// BizRealtyType 1301 with UseType 0 are the values that ResidentialScreening maps to
			// "住宅", which matches the _residential reset above. listTradeType {1} marks the
			// purchase tab, and status {0} is the starting status filter.
			customer_input = new GetMyCustomerInputDto()
			{
				BizRealtyType = 1301,
				UseType = 0,
				SortFlag = true,
				listCustomerStatus = new List<int?>() { 0 },
				listTradeType = new List<int?>() { 1 }
			};
			// Not awaited. Load 0 means neither the refresh spinner nor the footer text is touched
			// before the fetch; pageIndex 0 requests the first page.
			GetPurchase(0,0);
		}
		/// <summary>
		/// Switches to the rent tab. It does the same reset as Purchase, except that UnitText is
		/// "元", purchase_rent is 1, the price column is "租价", and listTradeType is {0}. It does not
		/// clear the purchase or rent status lists.
		/// </summary>
		async void Rental(object obj)
		{
			PurchaseLabelColor = Color.FromHex("#ffffff");
			PurchaseBgLabelColor = Color.FromHex("#ffa509");
			RentalLabelColor = Color.FromHex("#ffa509");
			RentalBgLabelColor = Color.FromHex("#ffffff");
			SortListVisible = false;
			isSequenceBg = false;
			isSequenceBgLayout = false;
			isCirculation = false;
			isResidential = false;
			isTotalPrice = false;
			isArea = false;
			isCustome = false;
			isTransparentBg = false;
			IsFooterShow = false;
			isFilterLayout = false;
			UnitText = "元";
			HighPriceText = "";
			LowPriceText = "";
			_residential = "住宅";

			purchase_rent = 1;
			FilterControl("租价");
			await GetRentalScreening("流通", 0, 0, 0);
			RentHandHouseList = new ObservableCollection<Models.ClientSource.BuyList>();
			isPurchaseList = false;
			isRentList = true;
			// The query is replaced as a whole, so filters picked on the other tab do not carry
			// over. Only the trade type differs from the purchase default.
			customer_input = new GetMyCustomerInputDto()
			{
				BizRealtyType = 1301,
				UseType = 0,
				SortFlag = true,
				listCustomerStatus = new List<int?>() { 0 },
				listTradeType = new List<int?>() { 0 }
			};
			GetRent(0,0);
		}

		/// <summary>
		/// Rebuilds the four filter cells with cell 0 highlighted in #ffa509 and the rest in
		/// #333333. The caller supplies the price column's title.
		/// </summary>
		public void FilterControl(string title)
		{
			// Filled through the field and raised once full: the strip builds its cells from the
			// list it is handed and does not follow later Adds.
			_filterControlList = new ObservableCollection<PivotItemModel>();
			_FilterControlList.Add(new PivotItemModel
			{
				Title = "流通",
				Index = 0,
				SelectedImage = "selected.png",
				SelectedColor = Color.FromHex("#ffa509")
			});
			_FilterControlList.Add(new PivotItemModel
			{
				Title = "住宅",
				Index = 1,
				SelectedImage = "unselected.png",
				SelectedColor = Color.FromHex("#333333")
			});
			_FilterControlList.Add(new PivotItemModel
			{
				Title = title,
				Index = 2,
				SelectedImage = "unselected.png",
				SelectedColor = Color.FromHex("#333333")
			});
			_FilterControlList.Add(new PivotItemModel
			{
				Title = "面积",
				Index = 3,
				SelectedImage = "unselected.png",
				SelectedColor = Color.FromHex("#333333")
			});
			RaisePropertyChanged("_FilterControlList");
		}

		/// <summary>
		/// 求购筛选
		/// </summary>
		public async Task GetPurchaseScreening(string name_value,int index,int isFirst,int isLoad)
		{
			// name_value is the label the user picked, and it marks the matching row as
			// highlighted. index tells which column triggered the load: 0 rebuilds the type, price
			// and area panels, 1 the status panel, 2 price, 3 area. isFirst 0 forces a status
			// rebuild whatever the index is. isLoad 0 shows the busy indicator, and anything else
			// shows the refresh spinner.
			try
			{
				// Without network nothing is rebuilt and no indicator is shown. The caller still
				// goes on with its own steps.
				var hasNetwork = await CheckNetWork(true);
				if (hasNetwork)
				{
					if (isLoad == 0)
					{
						// On success the busy indicator stays up here; the GetPurchase call that
						// every caller makes next hides it at its end.
						ShowBusyIndicator("加载中");
					}
					else {
						PurchaseIsRefresh = true;
					}
					var item = await _myCustomersService.GetPurchaseScreening();
					GetMyBuyFilterDto _filter = item;
					// This one object with High 0 is inserted at the head of all four price lists.
					// The row builders only emit the "不限" row for position 0 when its High is 0,
					// so this insert is what supplies that row.
					var customPrice = new CustomersHandHouseSalesPriceDto() { High = 0 };

					// The four lookups assume the response carries at least four filter entries.
					// An index out of range throws into the catch below, which only clears the
					// indicators, so none of the panels is rebuilt.
					_filter.filter[0].Price.Insert(0, customPrice);
					_filter.filter[1].Price.Insert(0, customPrice);
					_filter.filter[2].Price.Insert(0, customPrice);
					_filter.filter[3].Price.Insert(0, customPrice);

					// The "不限" area entry has null Low and High. When it is picked, AreaScreening
					// copies those nulls into MinAreaNums and MaxAreaNums, which removes the area
					// bound.
					var customArea = new ConstructionAreaDto() { High = null, Low = null, Value = "不限" };
					_filter.filter[0].ConstructionArea.Insert(0, customArea);
					_filter.filter[1].ConstructionArea.Insert(0, customArea);
					_filter.filter[2].ConstructionArea.Insert(0, customArea);
					_filter.filter[3].ConstructionArea.Insert(0, customArea);
					// The full rebuild replaces the three lower panels here. For index 2 and 3 the
					// calling handler has already replaced the one panel it needs before awaiting,
					// since the builders only append.
					if (index == 0)
					{
						ResidentialList = new ObservableCollection<ResidentialListValue>();
						TotalPriceList = new ObservableCollection<TotalPriceListValue>();
						AreaList = new ObservableCollection<AreaListValue>();
					}
					if (_filter != null)
					{

						// Kept so that CirculationScreening can map a picked status label to its
						// key.
						purchase_customerStatus = _filter.CustomerStatus;
						if (_filter.CustomerStatus != null && _filter.CustomerStatus.Count > 0)
						{
							// On the first load the status panel is rebuilt whatever index is.
							// After that it is rebuilt only when the status column itself was
							// picked, so price, area and type picks leave its rows and highlight
							// as they were.
							if (isFirst == 0)
							{
								CirculationList = new ObservableCollection<CirculationListValue>();
								foreach (var item_cs in _filter.CustomerStatus)
								{
									// A row is highlighted only on exact string equality with
									// name_value: #ffa509 text on #eeeeee. Every other row gets
									// the factory's black text on a transparent background.
									if (name_value == item_cs.Value)
									{
										CirculationScreeningLoding(item_cs.Value, Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
									}
									else
									{
										CirculationScreeningLoding(item_cs.Value, UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
									}
								}
								if (CirculationList != null)
								{
									// Example: 6 statuses → 6 × 45 = 270 for the panel height.
									CirculationHeight = CirculationList.Count * 45;
								}
							}
							else {
								if (index == 1)
								{
									CirculationList = new ObservableCollection<CirculationListValue>();
									foreach (var item_cs in _filter.CustomerStatus)
									{
										if (name_value == item_cs.Value)
										{
											CirculationScreeningLoding(item_cs.Value, Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
										}
										else
										{
											CirculationScreeningLoding(item_cs.Value, UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
										}
									}
									if (CirculationList != null)
									{
										CirculationHeight = CirculationList.Count * 45;
									}
								}
							}

						}
						// The type panel and the price and area panels are built only when there
						// are exactly four filter entries. Any other count leaves them as they
						// were last built, or empty after an index 0 reset.
						if (_filter.filter.Count == 4)
						{
							// Only a full rebuild refills the type panel. In ResidentialScreening,
							// name_value is the picked type, so that row comes back highlighted.
							if (index == 0)
							{
								foreach (var item_f in _filter.filter)
								{
									if (name_value == item_f.Name)
									{
										ResidentialScreeningLoding(item_f.Name, Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
									}
									else
									{
										ResidentialScreeningLoding(item_f.Name, UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
									}
								}
								if (ResidentialList != null)
								{
									ResidentialHeight = ResidentialList.Count * 45;
								}
							}
							// filter[0] to filter[3] are taken to be in the order 住宅, 别墅, 商铺, 写字楼.
							// BuySelectedItem checks item.Name against the same labels again, so
							// an entry in another position builds no price or area rows.
							if (_residential == "住宅")
							{
								BuySelectedItem(_filter.filter[0],name_value,index);
							}
							if (_residential == "别墅")
							{
								BuySelectedItem(_filter.filter[1], name_value,index);
							}
							if (_residential == "商铺")
							{
								BuySelectedItem(_filter.filter[2], name_value, index);
							}
							if (_residential == "写字楼")
							{
								BuySelectedItem(_filter.filter[3], name_value,index);
							}
						}
					}
				}
			}
			catch (Exception)
			{
				PurchaseIsRefresh = false;
				HideBusyIndicator();
			}
		}

		/// <summary>
		/// 求租筛选
		/// </summary>
		public async Task GetRentalScreening(string name_value,int index, int isFirst, int isLoad)
		{
			// Same contract and steps as GetPurchaseScreening, using the rent filter DTOs. It
			// stores statuses in rent_customerStatus and dispatches to RentalSelectedItem, which
			// builds "元" labels.
			try
			{
				var hasNetwork = await CheckNetWork(true);
				if (hasNetwork)
				{
					if (isLoad == 0)
					{
						ShowBusyIndicator("加载中");
					}
					else {
						RentIsRefresh = true;
					}
					var item = await _myCustomersService.GetRentalScreening();
					GetMyRentalFilterDto _filter = item;
					// Rent-side sentinel with High 0. It plays the same role as in the purchase
					// load and supplies the "不限" price row at position 0.
					var customPrice = new CustomersRentalHouseSalesPriceDto() { High = 0 };

					_filter.filter[0].Price.Insert(0, customPrice);
					_filter.filter[1].Price.Insert(0, customPrice);
					_filter.filter[2].Price.Insert(0, customPrice);
					_filter.filter[3].Price.Insert(0, customPrice);

					var customArea = new ConstructionAreaDto() { High = null, Low = null, Value = "不限" };
					_filter.filter[0].ConstructionArea.Insert(0, customArea);
					_filter.filter[1].ConstructionArea.Insert(0, customArea);
					_filter.filter[2].ConstructionArea.Insert(0, customArea);
					_filter.filter[3].ConstructionArea.Insert(0, customArea);
					if (index == 0)
					{
						ResidentialList = new ObservableCollection<ResidentialListValue>();
						TotalPriceList = new ObservableCollection<TotalPriceListValue>();
						AreaList = new ObservableCollection<AreaListValue>();
					}
					if (_filter != null)
					{

						rent_customerStatus = _filter.CustomerStatus;
						if (_filter.CustomerStatus != null && _filter.CustomerStatus.Count > 0)
						{
							if (isFirst == 0)
							{
								CirculationList = new ObservableCollection<CirculationListValue>();
								foreach (var item_cs in _filter.CustomerStatus)
								{
									if (name_value == item_cs.Value)
									{
										CirculationScreeningLoding(item_cs.Value, Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
									}
									else
									{
										CirculationScreeningLoding(item_cs.Value, UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
									}
								}
								if (CirculationList != null)
								{
									// Example: 4 statuses → 4 × 45 = 180 for the panel height.
									CirculationHeight = CirculationList.Count * 45;
								}
							}
							else {
								if (index == 1)
								{
									CirculationList = new ObservableCollection<CirculationListValue>();
									foreach (var item_cs in _filter.CustomerStatus)
									{
										if (name_value == item_cs.Value)
										{
											CirculationScreeningLoding(item_cs.Value, Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
										}
										else
										{
											CirculationScreeningLoding(item_cs.Value, UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
										}
									}
									if (CirculationList != null)
									{
										CirculationHeight = CirculationList.Count * 45;
									}
								}
							}

						}
						if (_filter.filter.Count == 4)
						{
							if (index == 0)
							{
								foreach (var item_f in _filter.filter)
								{
									if (name_value == item_f.Name)
									{
										ResidentialScreeningLoding(item_f.Name, Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
									}
									else
									{
										ResidentialScreeningLoding(item_f.Name, UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
									}
								}
								if (ResidentialList != null)
								{
									ResidentialHeight = ResidentialList.Count * 45;
								}
							}
							// Same positional dispatch as on the purchase side: _residential
							// selects which of the four rent filter entries feeds the price and
							// area panels.
							if (_residential == "住宅")
							{
								RentalSelectedItem(_filter.filter[0], name_value,index);
							}
							if (_residential == "别墅")
							{
								RentalSelectedItem(_filter.filter[1], name_value, index);
							}
							if (_residential == "商铺")
							{
								RentalSelectedItem(_filter.filter[2], name_value, index);
							}
							if (_residential == "写字楼")
							{
								RentalSelectedItem(_filter.filter[3], name_value, index);
							}
						}
					}
				}
			}
			catch (Exception)
			{
				HideBusyIndicator();
				RentIsRefresh = false;
			}
		}

		/// <summary>
		/// Builds one status row and appends it. CirculationList must already be a collection; the
		/// screening loads create it just before they call this.
		/// </summary>
		public void CirculationScreeningLoding(string name, Color text_color, Color background_color)
		{
			_Circulation = new CirculationListValue();

			_Circulation.CirculationLabelText = name;
			_Circulation.CirculationLabelTextColor = text_color;
			_Circulation.CirculationBankgroundColor = background_color;
			CirculationList.Add(_Circulation);
		}
		/// <summary>
		/// Builds one type row. ResidentialList exists only after the index 0 reset, which is the
		/// only path that calls this.
		/// </summary>
		public void ResidentialScreeningLoding(string name, Color text_color, Color background_color)
		{
			_Residential = new ResidentialListValue();

			_Residential.ResidentialLabelText = name;
			_Residential.ResidentialLabelTextColor = text_color;
			_Residential.ResidentialBankgroundColor = background_color;
			ResidentialList.Add(_Residential);
		}

		/// <summary>
		/// Builds one price row and its bounds entry, choosing the label by the row's position.
		/// Position 0 gives "不限". Position 1 gives price_low + "以下", e.g. "100万以下". Higher
		/// positions give "low-high", e.g. "100万-200万", or "low以上" when price_high is "999999999万"
		/// or "999999999元", e.g. "500万以上".
		/// </summary>
		public void TotalPriceScreeningLoding(long? low,long? high, int index,string price_low,string price_high, Color text_color, Color background_color)
		{
			_TotalPrice = new TotalPriceListValue();
			_price = new CustomersPrice();
			// The "不限" entry stores null bounds. TotalPriceScreening turns those into cleared
			// price filters.
			if (index == 0)
			{
				_TotalPrice.TotalPriceLabelText = "不限";
				_TotalPrice.TotalPriceLabelTextColor = text_color;
				_TotalPrice.TotalPriceBankgroundColor = background_color;
				TotalPriceList.Add(_TotalPrice);
				_price.StrPrice = "不限";
				_price.Low = null;
				_price.High = null;
				price_list.Add(_price);
			}
			// The callers pass low as 0 here. So picking "100万以下" later yields StartSalePrice 0
			// and EndSalePrice 100.
			if (index == 1)
			{
				_TotalPrice.TotalPriceLabelText = price_low + "以下";
				_TotalPrice.TotalPriceLabelTextColor = text_color;
				_TotalPrice.TotalPriceBankgroundColor = background_color;
				TotalPriceList.Add(_TotalPrice);
				_price.StrPrice = price_low+ "以下";
				_price.Low = low;
				_price.High = high;
				price_list.Add(_price);
			}
			if (index > 1)
			{
				// The bound check runs against the label text, unit included, so it covers both
				// the "万" labels of the purchase tab and the "元" labels of the rent tab. The
				// stored High is still the raw value.
				if (price_high == "999999999万" || price_high == "999999999元")
				{
					_TotalPrice.TotalPriceLabelText = price_low + "以上";
					_price.StrPrice = price_low + "以上";
				}
				else {
					_TotalPrice.TotalPriceLabelText = price_low + "-" + price_high;
					_price.StrPrice = price_low + "-" + price_high;
				}
				_TotalPrice.TotalPriceLabelTextColor = text_color;
				_TotalPrice.TotalPriceBankgroundColor = background_color;
				TotalPriceList.Add(_TotalPrice);
				_price.Low = low;
				_price.High = high;
				price_list.Add(_price);
			}
		}

		/// <summary>
		/// Builds one area row from the entry's Value text. AreaList must already exist;
		/// AreaScreening or the index 0 reset creates it.
		/// </summary>
		public void AreaScreeningLoding(string value, Color text_color, Color background_color)
		{
			_Area = new AreaListValue();

			_Area.AreaLabelText = value;
			_Area.AreaLabelTextColor = text_color;
			_Area.AreaBankgroundColor = background_color;
			AreaList.Add(_Area);
		}

		/// <summary>
		/// Rebuilds the price and/or area panel for one purchase property type. price_list and
		/// _area_list are reset first. index 0 refills both, 2 only price, 3 only area, and 1
		/// neither, which leaves both lookup lists empty until the next price or area load refills
		/// them.
		/// </summary>
		void BuySelectedItem(MyFilterDto item,string name_value,int index)
		{
			price_list = new List<CustomersPrice>();
			_area_list = new List<ConstructionAreaDto>();
			if (item.Name == "住宅")
			{
				if (index == 0)
				{
					// Position decides the row kind: 0 is the inserted sentinel, 1 is the "below"
					// row using only High, and 2 onward are ranges using Low and High.
					for (int i = 0; i < item.Price.Count; i++)
					{
						if (i == 0)
						{
							// Only emitted when the head entry has High 0, which is true of the
							// sentinel the screening load inserts.
							if (item.Price[i].High == 0)
							{
								TotalPriceScreeningLoding(0, item.Price[i].High, i, "不限", "",
								UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
							}
						}
						else if (i == 1)
						{
							// On a full rebuild, name_value is compared with High + "万". The label
							// this row gets is High + "万以下", the form the index 2 path below
							// compares against.
							if (name_value == item.Price[i].High.ToString() + "万")
							{
								TotalPriceScreeningLoding(0, item.Price[i].High, i, item.Price[i].High.ToString() + "万", "",
									Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
							}
							else
							{
								TotalPriceScreeningLoding(0, item.Price[i].High, i, item.Price[i].High.ToString() + "万", "",
									UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
							}
						}
						else
						{
							// Example: Low 100, High 200 → compared with "100万-200万", the label
							// this call produces.
							if (name_value == item.Price[i].Low.ToString() + "万-" + item.Price[i].High.ToString() + "万")
							{
								TotalPriceScreeningLoding(item.Price[i].Low, item.Price[i].High, i, item.Price[i].Low.ToString() + "万", item.Price[i].High.ToString() + "万",
									Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
							}
							else
							{
								TotalPriceScreeningLoding(item.Price[i].Low, item.Price[i].High, i, item.Price[i].Low.ToString() + "万", item.Price[i].High.ToString() + "万",
									UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
							}
						}
					}
					// Example: sentinel plus 5 ranges = 6 rows → 270 for the panel height.
					if (TotalPriceList != null)
					{
						TotalPriceHeight = TotalPriceList.Count * 45;
					}
					// Refers to the server's list, with "不限" at its head, so AreaScreening can map
					// a tapped label back to its bounds.
					_area_list = item.ConstructionArea;
					foreach (var item_a in item.ConstructionArea)
					{
						// An area row is highlighted when its Value equals name_value exactly,
						// e.g. "不限" after the user picked it.
						if (name_value == item_a.Value)
						{
							AreaScreeningLoding(item_a.Value, Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
						}
						else
						{
							AreaScreeningLoding(item_a.Value, UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
						}

					}
					if (AreaList != null)
					{
						AreaHeight = AreaList.Count * 45;
					}
				}
				else {
					if (index == 2)
					{
						// Price-only rebuild after a price pick. name_value is the tapped row's
						// label, so each position is compared against the same label text
						// TotalPriceScreeningLoding builds for it.
						for (int i = 0; i < item.Price.Count; i++)
						{
							if (i == 0)
							{
								// "不限" is highlighted only when it is the label that was picked.
								// Otherwise it is still emitted, in normal colors.
								if (name_value == "不限")
								{
									if (item.Price[i].High == 0)
									{
										TotalPriceScreeningLoding(0, item.Price[i].High, i, "不限", "",
									Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
									}
								}
								else
								{
									if (item.Price[i].High == 0)
									{
										TotalPriceScreeningLoding(0, item.Price[i].High, i, "不限", "",
									UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
									}
								}

							}
							else if (i == 1)
							{
								// The comparison includes the "以下" suffix here, e.g. "100万以下",
								// matching the label text of this row.
								if (name_value == item.Price[i].High.ToString() + "万以下")
								{
									TotalPriceScreeningLoding(0, item.Price[i].High, i, item.Price[i].High.ToString() + "万", "",
								Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
								}
								else
								{
									TotalPriceScreeningLoding(0, item.Price[i].High, i, item.Price[i].High.ToString() + "万", "",
									UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
								}

							}
							else
							{
								if (name_value == item.Price[i].Low.ToString() + "万-" + item.Price[i].High.ToString() + "万")
								{
									TotalPriceScreeningLoding(item.Price[i].Low, item.Price[i].High, i, item.Price[i].Low.ToString() + "万", item.Price[i].High.ToString() + "万",
								Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
								}
								else
								{
									TotalPriceScreeningLoding(item.Price[i].Low, item.Price[i].High, i, item.Price[i].Low.ToString() + "万", item.Price[i].High.ToString() + "万",
									UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
								}

							}
						}
						if (TotalPriceList != null)
						{
							TotalPriceHeight = TotalPriceList.Count * 45;
						}
					}
					if (index == 3)
					{
						// Area-only rebuild after an area pick. It repoints _area_list at this
						// type's list and highlights the row whose Value was picked.
						_area_list = item.ConstructionArea;
						foreach (var item_a in item.ConstructionArea)
						{
							if (name_value == item_a.Value)
							{
								AreaScreeningLoding(item_a.Value, Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
							}
							else
							{
								AreaScreeningLoding(item_a.Value, UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
							}

						}
						if (AreaList != null)
						{
							AreaHeight = AreaList.Count * 45;
						}
					}
				}
			}
			// Same row rules as the "住宅" branch, for the second filter entry. Example range: Low
			// 500, High 800 → "500万-800万".
			if (item.Name == "别墅")
			{
				if (index == 0)
				{
					for (int i = 0; i < item.Price.Count; i++)
					{
						_TotalPrice = new TotalPriceListValue();
						if (i == 0)
						{
							if (item.Price[i].High == 0)
							{
								TotalPriceScreeningLoding(0, item.Price[i].High, i, "不限", "",
								UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
							}
						}
						else if (i == 1)
						{
							if (name_value == item.Price[i].High.ToString() + "万")
							{
								TotalPriceScreeningLoding(0, item.Price[i].High, i, item.Price[i].High.ToString() + "万", "",
									Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
							}
							else
							{
								TotalPriceScreeningLoding(0, item.Price[i].High, i, item.Price[i].High.ToString() + "万", "",
									UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
							}
						}
						else
						{
							if (name_value == item.Price[i].Low.ToString() + "万-" + item.Price[i].High.ToString() + "万")
							{
								TotalPriceScreeningLoding(item.Price[i].Low, item.Price[i].High, i, item.Price[i].Low.ToString() + "万", item.Price[i].High.ToString() + "万",
									Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
							}
							else
							{
								TotalPriceScreeningLoding(item.Price[i].Low, item.Price[i].High, i, item.Price[i].Low.ToString() + "万", item.Price[i].High.ToString() + "万",
									UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
							}
						}
					}

					if (TotalPriceList != null)
					{
						TotalPriceHeight = TotalPriceList.Count * 45;
					}
					_area_list = item.ConstructionArea;
					foreach (var item_a in item.ConstructionArea)
					{
						if (name_value == item_a.Value)
						{
							AreaScreeningLoding(item_a.Value, Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
						}
						else
						{
							AreaScreeningLoding(item_a.Value, UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
						}

					}
					if (AreaList != null)
					{
						AreaHeight = AreaList.Count * 45;
					}
				}
				else
				{
					// Price-only rebuild for this type. It uses the same comparisons as the "住宅"
					// branch, with the "以下" form at position 1.
					if (index == 2)
					{
						for (int i = 0; i < item.Price.Count; i++)
						{
							_TotalPrice = new TotalPriceListValue();
							if (i == 0)
							{
								if (name_value == "不限")
								{
									if (item.Price[i].High == 0)
									{
										TotalPriceScreeningLoding(0, item.Price[i].High, i, "不限", "",
									Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
									}
								}
								else
								{
									if (item.Price[i].High == 0)
									{
										TotalPriceScreeningLoding(0, item.Price[i].High, i, "不限", "",
									UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
									}
								}

							}
							else if (i == 1)
							{
								if (name_value == item.Price[i].High.ToString() + "万以下")
								{
									TotalPriceScreeningLoding(0, item.Price[i].High, i, item.Price[i].High.ToString() + "万", "",
								Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
								}
								else
								{
									TotalPriceScreeningLoding(0, item.Price[i].High, i, item.Price[i].High.ToString() + "万", "",
									UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
								}

							}
							else
							{
								if (name_value == item.Price[i].Low.ToString() + "万-" + item.Price[i].High.ToString() + "万")
								{
									TotalPriceScreeningLoding(item.Price[i].Low, item.Price[i].High, i, item.Price[i].Low.ToString() + "万", item.Price[i].High.ToString() + "万",
								Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
								}
								else
								{
									TotalPriceScreeningLoding(item.Price[i].Low, item.Price[i].High, i, item.Price[i].Low.ToString() + "万", item.Price[i].High.ToString() + "万",
									UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
								}

							}
						}
						if (TotalPriceList != null)
						{
							TotalPriceHeight = TotalPriceList.Count * 45;
						}
					}
					// Area-only rebuild for this type. It sets _area_list to this entry's
					// ConstructionArea before appending rows.
					if (index == 3)
					{
						_area_list = item.ConstructionArea;
						foreach (var item_a in item.ConstructionArea)
						{
							if (name_value == item_a.Value)
							{
								AreaScreeningLoding(item_a.Value, Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
							}
							else
							{
								AreaScreeningLoding(item_a.Value, UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
							}

						}
						if (AreaList != null)
						{
							AreaHeight = AreaList.Count * 45;
						}
					}
				}
			}
			// Same row rules for the third filter entry. A shop entry whose upper bound is
			// 999999999 gets an "以上" label instead of a range.
			if (item.Name == "商铺")
			{
				if (index == 0)
				{
					for (int i = 0; i < item.Price.Count; i++)
					{
						_TotalPrice = new TotalPriceListValue();
						if (i == 0)
						{
							if (item.Price[i].High == 0)
							{
								TotalPriceScreeningLoding(0, item.Price[i].High, i, "不限", "",
								UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
							}
						}
						else if (i == 1)
						{
							if (name_value == item.Price[i].High.ToString() + "万")
							{
								TotalPriceScreeningLoding(0, item.Price[i].High, i, item.Price[i].High.ToString() + "万", "",
									Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
							}
							else
							{
								TotalPriceScreeningLoding(0, item.Price[i].High, i, item.Price[i].High.ToString() + "万", "",
									UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
							}
						}
						else
						{
							if (name_value == item.Price[i].Low.ToString() + "万-" + item.Price[i].High.ToString() + "万")
							{
								TotalPriceScreeningLoding(item.Price[i].Low, item.Price[i].High, i, item.Price[i].Low.ToString() + "万", item.Price[i].High.ToString() + "万",
									Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
							}
							else
							{
								TotalPriceScreeningLoding(item.Price[i].Low, item.Price[i].High, i, item.Price[i].Low.ToString() + "万", item.Price[i].High.ToString() + "万",
									UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
							}
						}
					}

					if (TotalPriceList != null)
					{
						TotalPriceHeight = TotalPriceList.Count * 45;
					}
					_area_list = item.ConstructionArea;
					foreach (var item_a in item.ConstructionArea)
					{
						if (name_value == item_a.Value)
						{
							AreaScreeningLoding(item_a.Value, Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
						}
						else
						{
							AreaScreeningLoding(item_a.Value, UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
						}

					}
					if (AreaList != null)
					{
						AreaHeight = AreaList.Count * 45;
					}
				}
				else
				{
					// Price-only rebuild after a price pick on this type. Highlight is by full
					// label text, "不限" included.
					if (index == 2)
					{
						for (int i = 0; i < item.Price.Count; i++)
						{
							_TotalPrice = new TotalPriceListValue();
							if (i == 0)
							{
								if (name_value == "不限")
								{
									if (item.Price[i].High == 0)
									{
										TotalPriceScreeningLoding(0, item.Price[i].High, i, "不限", "",
									Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
									}
								}
								else
								{
									if (item.Price[i].High == 0)
									{
										TotalPriceScreeningLoding(0, item.Price[i].High, i, "不限", "",
									UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
									}
								}

							}
							else if (i == 1)
							{
								if (name_value == item.Price[i].High.ToString() + "万以下")
								{
									TotalPriceScreeningLoding(0, item.Price[i].High, i, item.Price[i].High.ToString() + "万", "",
								Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
								}
								else
								{
									TotalPriceScreeningLoding(0, item.Price[i].High, i, item.Price[i].High.ToString() + "万", "",
									UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
								}

							}
							else
							{
								if (name_value == item.Price[i].Low.ToString() + "万-" + item.Price[i].High.ToString() + "万")
								{
									TotalPriceScreeningLoding(item.Price[i].Low, item.Price[i].High, i, item.Price[i].Low.ToString() + "万", item.Price[i].High.ToString() + "万",
								Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
								}
								else
								{
									TotalPriceScreeningLoding(item.Price[i].Low, item.Price[i].High, i, item.Price[i].Low.ToString() + "万", item.Price[i].High.ToString() + "万",
									UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
								}

							}
						}
						if (TotalPriceList != null)
						{
							TotalPriceHeight = TotalPriceList.Count * 45;
						}
					}
					// Area-only rebuild for this type, with a height of row count × 45, e.g. 7
					// rows → 315.
					if (index == 3)
					{
						_area_list = item.ConstructionArea;
						foreach (var item_a in item.ConstructionArea)
						{
							if (name_value == item_a.Value)
							{
								AreaScreeningLoding(item_a.Value, Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
							}
							else
							{
								AreaScreeningLoding(item_a.Value, UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
							}

						}
						if (AreaList != null)
						{
							AreaHeight = AreaList.Count * 45;
						}
					}
				}
			}
			// Same row rules for the fourth filter entry. Each branch compares item.Name, so at
			// most one branch runs for a given entry.
			if (item.Name == "写字楼")
			{
				if (index == 0)
				{
					for (int i = 0; i < item.Price.Count; i++)
					{
						_TotalPrice = new TotalPriceListValue();
						if (i == 0)
						{
							if (item.Price[i].High == 0)
							{
								TotalPriceScreeningLoding(0, item.Price[i].High, i, "不限", "",
								UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
							}
						}
						else if (i == 1)
						{
							if (name_value == item.Price[i].High.ToString() + "万")
							{
								TotalPriceScreeningLoding(0, item.Price[i].High, i, item.Price[i].High.ToString() + "万", "",
									Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
							}
							else
							{
								TotalPriceScreeningLoding(0, item.Price[i].High, i, item.Price[i].High.ToString() + "万", "",
									UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
							}
						}
						else
						{
							if (name_value == item.Price[i].Low.ToString() + "万-" + item.Price[i].High.ToString() + "万")
							{
								TotalPriceScreeningLoding(item.Price[i].Low, item.Price[i].High, i, item.Price[i].Low.ToString() + "万", item.Price[i].High.ToString() + "万",
									Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
							}
							else
							{
								TotalPriceScreeningLoding(item.Price[i].Low, item.Price[i].High, i, item.Price[i].Low.ToString() + "万", item.Price[i].High.ToString() + "万",
									UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
							}
						}
					}

					if (TotalPriceList != null)
					{
						TotalPriceHeight = TotalPriceList.Count * 45;
					}
					_area_list = item.ConstructionArea;
					foreach (var item_a in item.ConstructionArea)
					{
						if (name_value == item_a.Value)
						{
							AreaScreeningLoding(item_a.Value, Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
						}
						else
						{
							AreaScreeningLoding(item_a.Value, UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
						}

					}
					if (AreaList != null)
					{
						AreaHeight = AreaList.Count * 45;
					}
				}
				else
				{
					// Price-only rebuild for this type. TotalPriceHeight is recomputed from the
					// rows just appended.
					if (index == 2)
					{
						for (int i = 0; i < item.Price.Count; i++)
						{
							_TotalPrice = new TotalPriceListValue();
							if (i == 0)
							{
								if (name_value == "不限")
								{
									if (item.Price[i].High == 0)
									{
										TotalPriceScreeningLoding(0, item.Price[i].High, i, "不限", "",
									Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
									}
								}
								else
								{
									if (item.Price[i].High == 0)
									{
										TotalPriceScreeningLoding(0, item.Price[i].High, i, "不限", "",
									UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
									}
								}

							}
							else if (i == 1)
							{
								if (name_value == item.Price[i].High.ToString() + "万以下")
								{
									TotalPriceScreeningLoding(0, item.Price[i].High, i, item.Price[i].High.ToString() + "万", "",
								Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
								}
								else
								{
									TotalPriceScreeningLoding(0, item.Price[i].High, i, item.Price[i].High.ToString() + "万", "",
									UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
								}

							}
							else
							{
								if (name_value == item.Price[i].Low.ToString() + "万-" + item.Price[i].High.ToString() + "万")
								{
									TotalPriceScreeningLoding(item.Price[i].Low, item.Price[i].High, i, item.Price[i].Low.ToString() + "万", item.Price[i].High.ToString() + "万",
								Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
								}
								else
								{
									TotalPriceScreeningLoding(item.Price[i].Low, item.Price[i].High, i, item.Price[i].Low.ToString() + "万", item.Price[i].High.ToString() + "万",
									UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
								}

							}
						}
						if (TotalPriceList != null)
						{
							TotalPriceHeight = TotalPriceList.Count * 45;
						}
					}
					// Area-only rebuild for this type. Rows are appended to the AreaList that
					// AreaScreening created before the load.
					if (index == 3)
					{
						_area_list = item.ConstructionArea;
						foreach (var item_a in item.ConstructionArea)
						{
							if (name_value == item_a.Value)
							{
								AreaScreeningLoding(item_a.Value, Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
							}
							else
							{
								AreaScreeningLoding(item_a.Value, UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
							}

						}
						if (AreaList != null)
						{
							AreaHeight = AreaList.Count * 45;
						}
					}
				}
			}
		}

		/// <summary>
		/// Rent-tab counterpart of BuySelectedItem with the same index meanings and the same resets
		/// at the top. Labels use "元" instead of "万", e.g. High 2000 → "2000元以下" and Low 2000, High
		/// 3000 → "2000元-3000元".
		/// </summary>
		void RentalSelectedItem(CustomerMyRentelFiltarDto item, string name_value, int index)
		{
			price_list = new List<CustomersPrice>();
			_area_list = new List<ConstructionAreaDto>();
			if (item.Name == "住宅")
			{
				if (index == 0)
				{
					for (int i = 0; i < item.Price.Count; i++)
					{
						_TotalPrice = new TotalPriceListValue();
						if (i == 0)
						{
							if (item.Price[i].High == 0)
							{
								TotalPriceScreeningLoding(0, item.Price[i].High, i, "不限", "",
								UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
							}
						}
						else if (i == 1)
						{
							// As on the purchase side, a full rebuild compares position 1 with
							// High + "元", while its label reads High + "元以下".
							if (name_value == item.Price[i].High.ToString() + "元")
							{
								TotalPriceScreeningLoding(0, item.Price[i].High, i, item.Price[i].High.ToString() + "元", "",
									Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
							}
							else
							{
								TotalPriceScreeningLoding(0, item.Price[i].High, i, item.Price[i].High.ToString() + "元", "",
									UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
							}
						}
						else
						{
							// A range row is highlighted only when name_value equals the exact
							// "Low元-High元" text, e.g. "3000元-5000元".
							if (name_value == item.Price[i].Low.ToString() + "元-" + item.Price[i].High.ToString() + "元")
							{
								TotalPriceScreeningLoding(item.Price[i].Low, item.Price[i].High, i, item.Price[i].Low.ToString() + "元", item.Price[i].High.ToString() + "元",
									Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
							}
							else
							{
								TotalPriceScreeningLoding(item.Price[i].Low, item.Price[i].High, i, item.Price[i].Low.ToString() + "元", item.Price[i].High.ToString() + "元",
									UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
							}
						}
					}

					if (TotalPriceList != null)
					{
						TotalPriceHeight = TotalPriceList.Count * 45;
					}
					_area_list = item.ConstructionArea;
					foreach (var item_a in item.ConstructionArea)
					{
						if (name_value == item_a.Value)
						{
							AreaScreeningLoding(item_a.Value, Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
						}
						else
						{
							AreaScreeningLoding(item_a.Value, UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
						}

					}
					if (AreaList != null)
					{
						AreaHeight = AreaList.Count * 45;
					}
				}
				else
				{
					if (index == 2)
					{
						// Price-only rebuild after a rent price pick. It compares against the same
						// labels TotalPriceScreeningLoding produces.
						for (int i = 0; i < item.Price.Count; i++)
						{
							_TotalPrice = new TotalPriceListValue();
							if (i == 0)
							{
								if (name_value == "不限")
								{
									if (item.Price[i].High == 0)
									{
										TotalPriceScreeningLoding(0, item.Price[i].High, i, "不限", "",
									Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
									}
								}
								else
								{
									if (item.Price[i].High == 0)
									{
										TotalPriceScreeningLoding(0, item.Price[i].High, i, "不限", "",
									UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
									}
								}

							}
							else if (i == 1)
							{
								// Compared with the full "以下" label, e.g. "1500元以下", which is what
								// the tapped row carries.
								if (name_value == item.Price[i].High.ToString() + "元以下")
								{
									TotalPriceScreeningLoding(0, item.Price[i].High, i, item.Price[i].High.ToString() + "元", "",
								Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
								}
								else
								{
									TotalPriceScreeningLoding(0, item.Price[i].High, i, item.Price[i].High.ToString() + "元", "",
									UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
								}

							}
							else
							{
								if (name_value == item.Price[i].Low.ToString() + "元-" + item.Price[i].High.ToString() + "元")
								{
									TotalPriceScreeningLoding(item.Price[i].Low, item.Price[i].High, i, item.Price[i].Low.ToString() + "元", item.Price[i].High.ToString() + "元",
								Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
								}
								else
								{
									TotalPriceScreeningLoding(item.Price[i].Low, item.Price[i].High, i, item.Price[i].Low.ToString() + "元", item.Price[i].High.ToString() + "元",
									UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
								}

							}
						}
						if (TotalPriceList != null)
						{
							TotalPriceHeight = TotalPriceList.Count * 45;
						}
					}
					// Area-only rebuild for the rent "住宅" entry. It sets _area_list for
					// AreaScreening's lookup.
					if (index == 3)
					{
						_area_list = item.ConstructionArea;
						foreach (var item_a in item.ConstructionArea)
						{
							if (name_value == item_a.Value)
							{
								AreaScreeningLoding(item_a.Value, Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
							}
							else
							{
								AreaScreeningLoding(item_a.Value, UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
							}

						}
						if (AreaList != null)
						{
							AreaHeight = AreaList.Count * 45;
						}
					}
				}
			}
			// Same rent row rules for the second filter entry.
			if (item.Name == "别墅")
			{
				if (index == 0)
				{
					for (int i = 0; i < item.Price.Count; i++)
					{
						_TotalPrice = new TotalPriceListValue();
						if (i == 0)
						{
							if (item.Price[i].High == 0)
							{
								TotalPriceScreeningLoding(0, item.Price[i].High, i, "不限", "",
								UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
							}
						}
						else if (i == 1)
						{
							if (name_value == item.Price[i].High.ToString() + "元")
							{
								TotalPriceScreeningLoding(0, item.Price[i].High, i, item.Price[i].High.ToString() + "元", "",
									Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
							}
							else
							{
								TotalPriceScreeningLoding(0, item.Price[i].High, i, item.Price[i].High.ToString() + "元", "",
									UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
							}
						}
						else
						{
							if (name_value == item.Price[i].Low.ToString() + "元-" + item.Price[i].High.ToString() + "元")
							{
								TotalPriceScreeningLoding(item.Price[i].Low, item.Price[i].High, i, item.Price[i].Low.ToString() + "元", item.Price[i].High.ToString() + "元",
									Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
							}
							else
							{
								TotalPriceScreeningLoding(item.Price[i].Low, item.Price[i].High, i, item.Price[i].Low.ToString() + "元", item.Price[i].High.ToString() + "元",
									UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
							}
						}
					}

					if (TotalPriceList != null)
					{
						TotalPriceHeight = TotalPriceList.Count * 45;
					}
					_area_list = item.ConstructionArea;
					foreach (var item_a in item.ConstructionArea)
					{
						if (name_value == item_a.Value)
						{
							AreaScreeningLoding(item_a.Value, Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
						}
						else
						{
							AreaScreeningLoding(item_a.Value, UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
						}

					}
					if (AreaList != null)
					{
						AreaHeight = AreaList.Count * 45;
					}
				}
				else
				{
					// Price-only rebuild for this rent type, with highlight by exact label.
					if (index == 2)
					{
						for (int i = 0; i < item.Price.Count; i++)
						{
							_TotalPrice = new TotalPriceListValue();
							if (i == 0)
							{
								if (name_value == "不限")
								{
									if (item.Price[i].High == 0)
									{
										TotalPriceScreeningLoding(0, item.Price[i].High, i, "不限", "",
									Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
									}
								}
								else
								{
									if (item.Price[i].High == 0)
									{
										TotalPriceScreeningLoding(0, item.Price[i].High, i, "不限", "",
									UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
									}
								}

							}
							else if (i == 1)
							{
								if (name_value == item.Price[i].High.ToString() + "元以下")
								{
									TotalPriceScreeningLoding(0, item.Price[i].High, i, item.Price[i].High.ToString() + "元", "",
								Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
								}
								else
								{
									TotalPriceScreeningLoding(0, item.Price[i].High, i, item.Price[i].High.ToString() + "元", "",
									UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
								}

							}
							else
							{
								if (name_value == item.Price[i].Low.ToString() + "元-" + item.Price[i].High.ToString() + "元")
								{
									TotalPriceScreeningLoding(item.Price[i].Low, item.Price[i].High, i, item.Price[i].Low.ToString() + "元", item.Price[i].High.ToString() + "元",
								Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
								}
								else
								{
									TotalPriceScreeningLoding(item.Price[i].Low, item.Price[i].High, i, item.Price[i].Low.ToString() + "元", item.Price[i].High.ToString() + "元",
									UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
								}

							}
						}
						if (TotalPriceList != null)
						{
							TotalPriceHeight = TotalPriceList.Count * 45;
						}
					}
					if (index == 3)
					{
						_area_list = item.ConstructionArea;
						foreach (var item_a in item.ConstructionArea)
						{
							if (name_value == item_a.Value)
							{
								AreaScreeningLoding(item_a.Value, Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
							}
							else
							{
								AreaScreeningLoding(item_a.Value, UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
							}

						}
						if (AreaList != null)
						{
							AreaHeight = AreaList.Count * 45;
						}
					}
				}
			}
			// Same rent row rules for the third filter entry.
			if (item.Name == "商铺")
			{
				if (index == 0)
				{
					for (int i = 0; i < item.Price.Count; i++)
					{
						_TotalPrice = new TotalPriceListValue();
						if (i == 0)
						{
							if (item.Price[i].High == 0)
							{
								TotalPriceScreeningLoding(0, item.Price[i].High, i, "不限", "",
								UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
							}
						}
						else if (i == 1)
						{
							if (name_value == item.Price[i].High.ToString() + "元")
							{
								TotalPriceScreeningLoding(0, item.Price[i].High, i, item.Price[i].High.ToString() + "元", "",
									Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
							}
							else
							{
								TotalPriceScreeningLoding(0, item.Price[i].High, i, item.Price[i].High.ToString() + "元", "",
									UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
							}
						}
						else
						{
							if (name_value == item.Price[i].Low.ToString() + "元-" + item.Price[i].High.ToString() + "元")
							{
								TotalPriceScreeningLoding(item.Price[i].Low, item.Price[i].High, i, item.Price[i].Low.ToString() + "元", item.Price[i].High.ToString() + "元",
									Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
							}
							else
							{
								TotalPriceScreeningLoding(item.Price[i].Low, item.Price[i].High, i, item.Price[i].Low.ToString() + "元", item.Price[i].High.ToString() + "元",
									UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
							}
						}
					}

					if (TotalPriceList != null)
					{
						TotalPriceHeight = TotalPriceList.Count * 45;
					}
					_area_list = item.ConstructionArea;
					foreach (var item_a in item.ConstructionArea)
					{
						if (name_value == item_a.Value)
						{
							AreaScreeningLoding(item_a.Value, Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
						}
						else
						{
							AreaScreeningLoding(item_a.Value, UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
						}

					}
					if (AreaList != null)
					{
						AreaHeight = AreaList.Count * 45;
					}
				}
				else
				{
					// Price-only rebuild for this rent type. The "不限" row still requires its head
					// entry to have High 0.
					if (index == 2)
					{
						for (int i = 0; i < item.Price.Count; i++)
						{
							_TotalPrice = new TotalPriceListValue();
							if (i == 0)
							{
								if (name_value == "不限")
								{
									if (item.Price[i].High == 0)
									{
										TotalPriceScreeningLoding(0, item.Price[i].High, i, "不限", "",
									Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
									}
								}
								else
								{
									if (item.Price[i].High == 0)
									{
										TotalPriceScreeningLoding(0, item.Price[i].High, i, "不限", "",
									UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
									}
								}

							}
							else if (i == 1)
							{
								if (name_value == item.Price[i].High.ToString() + "元以下")
								{
									TotalPriceScreeningLoding(0, item.Price[i].High, i, item.Price[i].High.ToString() + "元", "",
								Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
								}
								else
								{
									TotalPriceScreeningLoding(0, item.Price[i].High, i, item.Price[i].High.ToString() + "元", "",
									UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
								}

							}
							else
							{
								if (name_value == item.Price[i].Low.ToString() + "元-" + item.Price[i].High.ToString() + "元")
								{
									TotalPriceScreeningLoding(item.Price[i].Low, item.Price[i].High, i, item.Price[i].Low.ToString() + "元", item.Price[i].High.ToString() + "元",
								Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
								}
								else
								{
									TotalPriceScreeningLoding(item.Price[i].Low, item.Price[i].High, i, item.Price[i].Low.ToString() + "元", item.Price[i].High.ToString() + "元",
									UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
								}

							}
						}
						if (TotalPriceList != null)
						{
							TotalPriceHeight = TotalPriceList.Count * 45;
						}
					}
					if (index == 3)
					{
						_area_list = item.ConstructionArea;
						foreach (var item_a in item.ConstructionArea)
						{
							if (name_value == item_a.Value)
							{
								AreaScreeningLoding(item_a.Value, Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
							}
							else
							{
								AreaScreeningLoding(item_a.Value, UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
							}

						}
						if (AreaList != null)
						{
							AreaHeight = AreaList.Count * 45;
						}
					}
				}
			}
			// Same rent row rules for the fourth filter entry.
			if (item.Name == "写字楼")
			{
				if (index == 0)
				{
					for (int i = 0; i < item.Price.Count; i++)
					{
						_TotalPrice = new TotalPriceListValue();
						if (i == 0)
						{
							if (item.Price[i].High == 0)
							{
								TotalPriceScreeningLoding(0, item.Price[i].High, i, "不限", "",
								UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
							}
						}
						else if (i == 1)
						{
							if (name_value == item.Price[i].High.ToString() + "元")
							{
								TotalPriceScreeningLoding(0, item.Price[i].High, i, item.Price[i].High.ToString() + "元", "",
									Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
							}
							else
							{
								TotalPriceScreeningLoding(0, item.Price[i].High, i, item.Price[i].High.ToString() + "元", "",
									UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
							}
						}
						else
						{
							if (name_value == item.Price[i].Low.ToString() + "元-" + item.Price[i].High.ToString() + "元")
							{
								TotalPriceScreeningLoding(item.Price[i].Low, item.Price[i].High, i, item.Price[i].Low.ToString() + "元", item.Price[i].High.ToString() + "元",
									Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
							}
							else
							{
								TotalPriceScreeningLoding(item.Price[i].Low, item.Price[i].High, i, item.Price[i].Low.ToString() + "元", item.Price[i].High.ToString() + "元",
									UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
							}
						}
					}

					if (TotalPriceList != null)
					{
						TotalPriceHeight = TotalPriceList.Count * 45;
					}
					_area_list = item.ConstructionArea;
					foreach (var item_a in item.ConstructionArea)
					{
						if (name_value == item_a.Value)
						{
							AreaScreeningLoding(item_a.Value, Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
						}
						else
						{
							AreaScreeningLoding(item_a.Value, UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
						}

					}
					if (AreaList != null)
					{
						AreaHeight = AreaList.Count * 45;
					}
				}
				else
				{
					// Price-only rebuild for this rent type.
					if (index == 2)
					{
						for (int i = 0; i < item.Price.Count; i++)
						{
							_TotalPrice = new TotalPriceListValue();
							if (i == 0)
							{
								if (name_value == "不限")
								{
									if (item.Price[i].High == 0)
									{
										TotalPriceScreeningLoding(0, item.Price[i].High, i, "不限", "",
									Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
									}
								}
								else
								{
									if (item.Price[i].High == 0)
									{
										TotalPriceScreeningLoding(0, item.Price[i].High, i, "不限", "",
									UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
									}
								}

							}
							else if (i == 1)
							{
								if (name_value == item.Price[i].High.ToString() + "元以下")
								{
									TotalPriceScreeningLoding(0, item.Price[i].High, i, item.Price[i].High.ToString() + "元", "",
								Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
								}
								else
								{
									TotalPriceScreeningLoding(0, item.Price[i].High, i, item.Price[i].High.ToString() + "元", "",
									UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
								}

							}
							else
							{
								if (name_value == item.Price[i].Low.ToString() + "元-" + item.Price[i].High.ToString() + "元")
								{
									TotalPriceScreeningLoding(item.Price[i].Low, item.Price[i].High, i, item.Price[i].Low.ToString() + "元", item.Price[i].High.ToString() + "元",
								Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
								}
								else
								{
									TotalPriceScreeningLoding(item.Price[i].Low, item.Price[i].High, i, item.Price[i].Low.ToString() + "元", item.Price[i].High.ToString() + "元",
									UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
								}

							}
						}
						if (TotalPriceList != null)
						{
							TotalPriceHeight = TotalPriceList.Count * 45;
						}
					}
					// Area-only rebuild for this rent type. Example height: 5 rows → 225.
					if (index == 3)
					{
						_area_list = item.ConstructionArea;
						foreach (var item_a in item.ConstructionArea)
						{
							if (name_value == item_a.Value)
							{
								AreaScreeningLoding(item_a.Value, Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
							}
							else
							{
								AreaScreeningLoding(item_a.Value, UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
							}

						}
						if (AreaList != null)
						{
							AreaHeight = AreaList.Count * 45;
						}
					}
				}
			}
		}

		/// <summary>
		/// Handles a tap on a filter cell. It highlights that cell, opens the matching panel, and
		/// shows the backdrop so that a tap outside closes it through TransparentBg. Indexes
		/// outside 0 to 3 change nothing.
		/// </summary>
		public void FilterSelect(PivotItemModel item)
		{
			switch (item.Index)
			{
				case 0:
					// The cells are addressed as positions 0 to 3. FilterControl builds four
					// cells, so the guard passes whenever the strip has been built.
					if (_FilterControlList != null && _FilterControlList.Count > 2)
					{

						_FilterControlList[0].SelectedImage = "selected.png";
						_FilterControlList[0].SelectedColor = Color.FromHex("#ffa509");
						_FilterControlList[1].SelectedImage = "unselected.png";
						_FilterControlList[1].SelectedColor = Color.FromHex("#333333");
						_FilterControlList[2].SelectedImage = "unselected.png";
						_FilterControlList[2].SelectedColor = Color.FromHex("#333333");
						_FilterControlList[3].SelectedImage = "unselected.png";
						_FilterControlList[3].SelectedColor = Color.FromHex("#333333");


					}

					isFilterLayout = true;
					isCustome = false;
					isCirculation = true;
					isResidential = false;
					isTotalPrice = false;
					isArea = false;
					isTransparentBg = true;
					break;
				case 1:
					if (_FilterControlList != null && _FilterControlList.Count > 0)
					{
						_FilterControlList[0].SelectedImage = "unselected.png";
						_FilterControlList[0].SelectedColor = Color.FromHex("#333333");
						_FilterControlList[1].SelectedImage = "selected.png";
						_FilterControlList[1].SelectedColor = Color.FromHex("#ffa509");
						_FilterControlList[2].SelectedImage = "unselected.png";
						_FilterControlList[2].SelectedColor = Color.FromHex("#333333");
						_FilterControlList[3].SelectedImage = "unselected.png";
						_FilterControlList[3].SelectedColor = Color.FromHex("#333333");

					}
					isFilterLayout = true;
					isCirculation = false;
					isResidential = true;
					isTotalPrice = false;
					isArea = false;
					isTransparentBg = true;
					isCustome = false;
					break;
				case 2:
					if (_FilterControlList != null && _FilterControlList.Count > 0)
					{
						_FilterControlList[0].SelectedImage = "unselected.png";
						_FilterControlList[0].SelectedColor = Color.FromHex("#333333");
						_FilterControlList[1].SelectedImage = "unselected.png";
						_FilterControlList[1].SelectedColor = Color.FromHex("#333333");
						_FilterControlList[2].SelectedImage = "selected.png";
						_FilterControlList[2].SelectedColor = Color.FromHex("#ffa509");
						_FilterControlList[3].SelectedImage = "unselected.png";
						_FilterControlList[3].SelectedColor = Color.FromHex("#333333");
					}
					isFilterLayout = true;
					isCirculation = false;
					isResidential = false;
					isTotalPrice = true;
					isArea = false;
					// The price column is the only one that also shows the custom range entry.
					isCustome = true;
					isTransparentBg = true;
					break;
				case 3:
					if (_FilterControlList != null && _FilterControlList.Count > 0)
					{


						_FilterControlList[0].SelectedImage = "unselected.png";
						_FilterControlList[0].SelectedColor = Color.FromHex("#333333");
						_FilterControlList[1].SelectedImage = "unselected.png";
						_FilterControlList[1].SelectedColor = Color.FromHex("#333333");
						_FilterControlList[2].SelectedImage = "unselected.png";
						_FilterControlList[2].SelectedColor = Color.FromHex("#333333");
						_FilterControlList[3].SelectedImage = "selected.png";
						_FilterControlList[3].SelectedColor = Color.FromHex("#ffa509");
					}
					isFilterLayout = true;
					isCirculation = false;
					isResidential = false;
					isTotalPrice = false;
					isArea = true;
					isCustome = false;
					isTransparentBg = true;
					break;
			}
		}

		/// <summary>
		/// Applies a status pick. It closes the panel, rewrites the status cell's title, reloads
		/// the status panel with this row highlighted, replaces the status filter with the picked
		/// key, and refreshes from page 0.
		/// </summary>
		public async void CirculationScreening(CirculationListValue value)
		{
			IsFooterShow= false;
			isCirculation = false;
			isTransparentBg = false;
			isFilterLayout = false;
			if (value != null)
			{
				// The panel is emptied now and refilled by the screening load below, since that
				// load only rebuilds it when it gets past the network check.
				CirculationList = new ObservableCollection<CirculationListValue>();
				_FilterControlList[0].Title = value.CirculationLabelText;
				if (purchase_rent == 0)
				{
					// index 1 and isFirst 1 rebuild only the status panel, and isLoad 1 uses the
					// refresh spinner. The load also refills purchase_customerStatus, which the
					// loop below needs.
					await GetPurchaseScreening(value.CirculationLabelText, 1, 1, 1);
					// The label is mapped back to its key by Value. If several entries match, the
					// last one wins; if none matches, the previous status filter stays.
					foreach (var item in purchase_customerStatus)
					{
						if (item.Value == value.CirculationLabelText)
						{
							customer_input.listCustomerStatus.Clear();
							customer_input.listCustomerStatus.Add(item.Key);
						}
					}
					// Load 1 shows the refresh spinner, and page 0 restarts the list under the new
					// filter.
					GetPurchase(1,0);
				}
				else {
					await GetRentalScreening(value.CirculationLabelText, 1, 1, 1);
					foreach (var item in rent_customerStatus)
					{
						if (item.Value == value.CirculationLabelText)
						{
							customer_input.listCustomerStatus.Clear();
							customer_input.listCustomerStatus.Add(item.Key);
						}
					}
					GetRent(1,0);
				}
            

			}
		}

		/// <summary>
		/// Applies a property-type pick. It sets _residential first, so the screening load (index
		/// 0) rebuilds the type, price and area panels for the new type. It then clears the price
		/// and area bounds, applies the selected sort, maps the type to BizRealtyType/UseType, and
		/// reloads.
		/// </summary>
		public async void ResidentialScreening(ResidentialListValue value)
		{
			IsFooterShow = false;
			isResidential = false;
			isTransparentBg = false;
			isFilterLayout = false;
			if (value != null)
			{
				// This must come before the await: the screening dispatch reads _residential to
				// choose the filter entry.
				_residential = value.ResidentialLabelText;
            if (purchase_rent == 0)
            {
                    await GetPurchaseScreening(value.ResidentialLabelText,0, 1, 1);
            }
            else {
					await GetRentalScreening(value.ResidentialLabelText,0, 1,1);
            }
				if (_FilterControlList != null && _FilterControlList.Count > 2)
				{

					_FilterControlList[1].Title = value.ResidentialLabelText;
				}
				// These are cleared because the price and area panels now belong to the new type,
				// so bounds from the old type's rows no longer apply.
				customer_input.StartSalePrice = null;
				customer_input.EndSalePrice = null;
				customer_input.StartRentPrice = null;
				customer_input.EndRentPrice = null;
				customer_input.MinAreaNums = null;
				customer_input.MaxAreaNums = null;
				// Only the first entry with IsSelected set is used. With none selected, ColumnName
				// and SortFlag keep their current values.
				var sort = SortList.Where(x => x.IsSelected).FirstOrDefault();
				if (sort != null)
				{
					customer_input.ColumnName = sort.Key;
					customer_input.SortFlag = sort.SortFlag;
				}
				// Mapping from label to query: 住宅 → 1301/UseType 0, 别墅 → 1301/UseType 1, 商铺 → 1302
				// with no UseType, 写字楼 → 1303 with no UseType.
				if (_residential == "住宅")
				{
					customer_input.BizRealtyType = 1301;
					customer_input.UseType = 0;
				}
				if (_residential == "别墅")
				{
					customer_input.BizRealtyType = 1301;
					customer_input.UseType = 1;
				}
				if (_residential == "商铺")
				{
					customer_input.BizRealtyType = 1302;
					customer_input.UseType = null;
				}
				if (_residential == "写字楼")
				{
					customer_input.BizRealtyType = 1303;
					customer_input.UseType = null;
				}

			}
			// This reload runs even when value is null, in which case it repeats the current query
			// unchanged.
			if (purchase_rent == 0)
			{
				GetPurchase(1,0);
			}
			if (purchase_rent == 1)
			{
				GetRent(1,0);
			}
		}

		/// <summary>
		/// Applies a price-row pick. It rebuilds the price panel with the row highlighted, then
		/// sets the sale or rent bounds from the matching price_list entry and reloads.
		/// </summary>
		public async void TotalPriceScreening(TotalPriceListValue value)
		{
			IsFooterShow = false;
			isTotalPrice = false;
			isCustome = false;
			isTransparentBg = false;
			isFilterLayout = false;
			if (value != null)
			{
				// Created before the await, because the index 2 load only appends to
				// TotalPriceList.
				TotalPriceList = new ObservableCollection<TotalPriceListValue>();
				if (purchase_rent == 0)
				{
					await GetPurchaseScreening(value.TotalPriceLabelText,2, 1, 1);
					// Trace for a pick of "100万-200万" over ["不限", "100万以下", "100万-200万"]: the
					// first entry nulls both bounds, and the third sets Start 100 and End 200. A
					// pick of "不限" only hits the first branch.
					foreach (var item in price_list)
					{
						if (item.StrPrice == "不限")
						{
							customer_input.StartSalePrice = null;
							customer_input.EndSalePrice = null;
						}
						else if (value.TotalPriceLabelText == item.StrPrice)
						{
							// Both bounds are read through .Value and cast to int. The entries
							// come from the rebuild just awaited, so they hold the bounds of the
							// current type.
							customer_input.StartSalePrice = (int)item.Low.Value;
							customer_input.EndSalePrice = (int)item.High.Value;
						}
					}
					GetPurchase(1,0);
				}
				else {
					// Rent-tab path: the same lookup fills StartRentPrice and EndRentPrice instead
					// of the sale bounds.
					await GetRentalScreening(value.TotalPriceLabelText,2, 1, 1);
					foreach (var item in price_list)
					{
						if (item.StrPrice == "不限")
						{
							customer_input.StartRentPrice = null;
							customer_input.EndRentPrice = null;
						}
						else if (value.TotalPriceLabelText == item.StrPrice)
						{
						
							customer_input.StartRentPrice = (int)item.Low.Value;
							customer_input.EndRentPrice = (int)item.High.Value;
						}
					}
					GetRent(1,0);
				}
			}
		}
		/// <summary>
		/// Applies the typed custom price range. The page's TextChanged handlers keep the text whole
		/// digits; a box that is empty or only spaces sets no bound.
		/// </summary>
		void CustomePrice(object obj)
		{
			IsFooterShow = false;
			isTotalPrice = false;
			isCustome = false;
			isTransparentBg = false;
			isFilterLayout = false;
			// Purchase tab: the typed values go into the sale bounds; on the rent tab below they
			// go into the rent bounds.
			if (purchase_rent == 0)
			{
				// An empty or blank box leaves the earlier bound in place instead of clearing it.
				if (!string.IsNullOrWhiteSpace(LowPriceText))
				{
					customer_input.StartSalePrice = int.Parse(LowPriceText);
				}
				if (!string.IsNullOrWhiteSpace(HighPriceText))
				{
					customer_input.EndSalePrice = int.Parse(HighPriceText);
				}
				// A comparison with a null bound is false, so a single bound never triggers the
				// alert. Example: Low "50" with High "30" → alert, and no query. The parsed 50 and
				// 30 remain in customer_input.
				if (customer_input.StartSalePrice > customer_input.EndSalePrice
				   && customer_input.StartSalePrice != null && customer_input.EndSalePrice != null)
				{
					CoreMethods.DisplayAlert("", "自定义价格最小值不能大于最大值", "确定");
				}
				else
				{
					GetPurchase(1,0);
				}
			}
			else {
				if (!string.IsNullOrWhiteSpace(LowPriceText))
				{
					customer_input.StartRentPrice = int.Parse(LowPriceText);
				}
				if (!string.IsNullOrWhiteSpace(HighPriceText))
				{
					customer_input.EndRentPrice = int.Parse(HighPriceText);
				}
				if (customer_input.StartRentPrice > customer_input.EndRentPrice
					&& customer_input.StartRentPrice != null && customer_input.EndRentPrice != null) {
					CoreMethods.DisplayAlert("", "自定义价格最小值不能大于最大值", "确定");
				}
				else
				{
					GetRent(1,0);
				}
			}
		}

		/// <summary>
		/// Applies an area-row pick. It rebuilds the area panel with the row highlighted, copies
		/// the matching entry's Low/High into MinAreaNums/MaxAreaNums, and reloads.
		/// </summary>
		public async void AreaScreening(AreaListValue value)
		{
			IsFooterShow = false;
			isArea = false;
			isTransparentBg = false;
			isFilterLayout = false;
			if (value != null)
			{
				// Created before the await, because the index 3 load only appends to AreaList.
				AreaList = new ObservableCollection<AreaListValue>();
				if (purchase_rent == 0)
				{
					await GetPurchaseScreening(value.AreaLabelText,3, 1,1);
					// _area_list was just repointed by the index 3 rebuild, so the lookup searches
					// the current type's entries. Picking "不限" copies its null bounds.
					foreach (var item in _area_list)
					{
						if (item.Value == value.AreaLabelText)
						{
							customer_input.MinAreaNums = item.Low;
							customer_input.MaxAreaNums = item.High;
						}
					}
                    GetPurchase(1,0);
				}
				else {
					await GetRentalScreening(value.AreaLabelText,3, 1,1);
					foreach (var item in _area_list)
					{
						if (item.Value == value.AreaLabelText)
						{
							customer_input.MinAreaNums = item.Low;
							customer_input.MaxAreaNums = item.High;
						}
					}
                    GetRent(1,0);
				}
			}
		}

		/// <summary>
		/// Fetches one page of purchase customers with customer_input and maps them to rows. Load 0
		/// is the initial load, Load 1 a pull refresh that shows the spinner, and Load 2 an append
		/// that keeps the existing rows and sets the footer to loading.
		/// </summary>
		public async void GetPurchase(int Load, int pageIndex)
		{
			try
            {
                // The list can be null here before Purchase assigns it, so it is created on demand
                // to keep the later Clear and Add calls valid.
                if (PurchaseHandHouseList == null)
                {
                    PurchaseHandHouseList = new ObservableCollection<BuyList>();
                }
                if (Load == 1)
                {
					PurchaseIsRefresh = true;
					IsFooterShow = false;
                }
                if (Load == 2)
                {
                    FooterLabel = "加载中...";
                }
				// With no network the indicators are cleared and the method returns without
				// touching the rows.
				var hasNetwork = await CheckNetWork(true);
				if (!hasNetwork)
				{
					HideBusyIndicator();
					PurchaseIsRefresh = false;
					IsFooterShow = false;
					return;
				}
				// pageIndex is passed through as the page number. The filter handlers always ask
				// for 0, and a later page is requested with Load 2.
				ClientSourceDto _customers = await _myCustomersService.GetCustomers(customer_input, pageIndex);
                
				// An empty or missing result clears the list, except on an append (Load 2), which
				// keeps the rows shown. On page 0 it also hides the list so the hint layout shows,
				// and the footer reports there is nothing more.
				if (_customers == null || _customers.items == null || _customers.items.Count == 0)
				{
					if (Load != 2)
						PurchaseHandHouseList.Clear();
					HideBusyIndicator();

					PurchaseIsRefresh = false;
					if (pageIndex == 0)
					{
						isPurchaseList = false;
					}

					isHintLayout = true;
					FooterLabel = "没有更多了";
				}
                else
                {

					// A single result with returnState 6 is not shown as a row. Instead the user
					// is told to fill in a follow-up and is pushed to AddFollowUpPageModel with
					// IsForce set, for that customer and the current trade and realty type.
					if (_customers.totalCount == 1 && _customers.items.Count == 1 && _customers.items[0].returnState == 6)
                    {
                        isPurchaseList = false;

                        if (_customers.items[0] != null)
                        {
							await CoreMethods.DisplayAlert("", "您已经查看业主信息,但未填写跟进,请填写跟进信息", "确定");
							await CoreMethods.PushPageModel<AddFollowUpPageModel>(new BuyDetailInfo() { CustomerID = _customers.items[0].customerID, TradeType = customer_input.listTradeType.FirstOrDefault(), strRealtyType = customer_input.BizRealtyType.ToString(), IsForce = true }, false, Animate);

                        }
                    }
					else
					{
						// Replacing rather than appending clears the old rows first. An append
						// (Load 2) skips this.
						if (Load != 2)
						{
							if (PurchaseHandHouseList != null)
							{
								PurchaseHandHouseList.Clear();
							}

						}
						// Only the first item's returnState is checked. Any value other than 0
						// hides the list and shows the hint layout without mapping any rows.
						if (_customers.items[0].returnState == 0)
						{
							isHintLayout = false;
							isPurchaseList = true;
							foreach (var item in _customers.items)
							{
								BuyList buyList = new BuyList();
								buyList.CustomerID = item.customerID;
								buyList.ClientName = item.customerName;
								// A row whose class text is empty shows "无等级".
								buyList.ClientLevel = string.IsNullOrEmpty(item.strCustomerClass) ? "无等级" : item.strCustomerClass;
                                buyList.CustomerCode = item.customerCode;
								// The detail line depends on BizRealtyType. A value other than
								// 1301, 1302 or 1303 leaves Detail unset, and .Value throws if
								// BizRealtyType is null.
								switch (customer_input.BizRealtyType.Value)
								{
									case 1301:
										string detail1 = "";
										// Room text: start 2 and end 3 → ",2-3居"; start 2 only →
										// ",2居"; end 3 only → ",3居"; neither → nothing is
										// appended.
										if (item.RoomNumStart != null && item.RoomNumEnd != null)
										{
											detail1 = string.Format(",{0}-{1}居", item.RoomNumStart, item.RoomNumEnd);
										}
										if (item.RoomNumStart != null && item.RoomNumEnd == null)
										{
											detail1 = string.Format(",{0}居", item.RoomNumStart);
										}
										if (item.RoomNumStart == null && item.RoomNumEnd != null)
										{
											detail1 = string.Format(",{0}居", item.RoomNumEnd);
										}
										// Example: salePrice 300, reqArea 90, rooms 2 to 3 →
										// "300万,90㎡,2-3居".
										buyList.Detail = string.Format("{0}万,{1}㎡{2}", item.salePrice, item.reqArea, detail1);
										break;
									case 1302:
										// The shop trade name is appended only when present, so an
										// empty one does not leave a trailing comma.
										string shop = string.IsNullOrEmpty(item.shopTradeName) ? "" : item.shopTradeName;
										if (string.IsNullOrEmpty(shop))
										{
											buyList.Detail = string.Format("{0}万,{1}㎡", item.salePrice, item.reqArea);
										}
										else {
											buyList.Detail = string.Format("{0}万,{1}㎡,{2}", item.salePrice, item.reqArea, shop);
										}
                                        
										break;
									case 1303:
										buyList.Detail = string.Format("{0}万,{1}㎡", item.salePrice, item.reqArea);
										break;
								}
								buyList.Address = item.areaNames;
								// An empty count and "0" both read "无带看". Otherwise, e.g. "3" →
								// "带看3次".
								if (string.IsNullOrEmpty(item.encounterCount))
								{
									buyList.BringNumber = "无带看";
								}
                                else if (item.encounterCount == "0")
                                {
                                    buyList.BringNumber = "无带看";
                                }
								else
								{
									buyList.BringNumber = string.Format("带看{0}次", item.encounterCount);
								}
                                // Each row gets its own commands. Phone and GoBuyDetail cast their
                                // parameter to BuyList, so the row's binding must pass the row
                                // itself.
                                buyList.PhoneCommand = new Command(Phone);
                                buyList.DetailCommand = new Command(GoBuyDetail);
								PurchaseHandHouseList.Add(buyList);
							}
						}
						else {
							isPurchaseList = false;
							isHintLayout = true;
						}
					}
                }

			}
			catch (Exception)
			{
				PurchaseIsRefresh = false;
				HideBusyIndicator();
			}

			// This runs after both the success path and the catch, so the spinner and busy
			// indicator are cleared on every path except the early no-network return, which clears
			// them itself.
			PurchaseIsRefresh = false;
			HideBusyIndicator();

		}

		/// <summary>
		/// Rent-tab counterpart of GetPurchase, with the same Load modes and the same
		/// clear-or-append rule. Details show rentPrice in "元/月", and rows open
		/// RentalDetailPageModel.
		/// </summary>
		public async void GetRent(int Load, int pageIndex)
		{
			try
			{
				if (RentHandHouseList == null)
				{
					RentHandHouseList = new ObservableCollection<BuyList>();
				}
				if (Load == 1)
				{
					RentIsRefresh = true;
					IsFooterShow = false;
				}
                if (Load == 2)
                {
                    FooterLabel = "加载中...";
                }
				var hasNetwork = await CheckNetWork(true);
				if (!hasNetwork)
				{
					HideBusyIndicator();
					RentIsRefresh = false;
					IsFooterShow = false;
					return;
				}
				ClientSourceDto _customers = await _myCustomersService.GetCustomers(customer_input, pageIndex);

				if (_customers == null || _customers.items == null || _customers.items.Count == 0)
				{
					if (Load != 2)
						RentHandHouseList.Clear();
					HideBusyIndicator();
					RentIsRefresh = false;
					if (pageIndex == 0)
					{
						isRentList = false;
					}

					isHintLayout = true;
					FooterLabel = "没有更多了";
				}
				else
				{
					// Unlike GetPurchase, the follow-up redirect here depends only on there being
					// a single item with returnState 6; totalCount is not checked.
					if (_customers.items.Count == 1 && _customers.items[0].returnState == 6)
					{
                        isRentList = false;

						if (_customers.items[0] != null)
						{
							await CoreMethods.DisplayAlert("", "您已经查看业主信息,但未填写跟进,请填写跟进信息", "确定");
							await CoreMethods.PushPageModel<AddFollowUpPageModel>(new BuyDetailInfo() { CustomerID = _customers.items[0].customerID, TradeType = customer_input.listTradeType.FirstOrDefault(), strRealtyType = customer_input.BizRealtyType.ToString(), IsForce = true }, false, true);
						}
					}
					else
					{
						if (Load != 2)
						{
							if (RentHandHouseList != null)
							{
								RentHandHouseList.Clear();
							}
						}
						if (_customers.items[0].returnState == 0)
						{
							isHintLayout = false;
							isRentList = true;
							foreach (var item in _customers.items)
							{
								BuyList buyList = new BuyList();
								buyList.CustomerID = item.customerID;
								buyList.ClientName = item.customerName;
								buyList.ClientLevel = string.IsNullOrEmpty(item.strCustomerClass) ? "无等级" : item.strCustomerClass;
								buyList.Address = item.areaNames;
                                buyList.CustomerCode = item.customerCode;
								// Example for 1301: rentPrice 4500, reqArea 80, 2 rooms →
								// "4500元/月,80㎡,2居".
								switch (customer_input.BizRealtyType.Value)
								{
									case 1301:
										string detail1 = "";
										if (item.RoomNumStart != null && item.RoomNumEnd != null)
										{
											detail1 = string.Format(",{0}-{1}居", item.RoomNumStart, item.RoomNumEnd);
										}
										if (item.RoomNumStart != null && item.RoomNumEnd == null)
										{
											detail1 = string.Format(",{0}居", item.RoomNumStart);
										}
										if (item.RoomNumStart == null && item.RoomNumEnd != null)
										{
											detail1 = string.Format(",{0}居", item.RoomNumEnd);
										}
										buyList.Detail = string.Format("{0}元/月,{1}㎡{2}", item.rentPrice, item.reqArea, detail1);
										break;
									case 1302:
										string shop = string.IsNullOrEmpty(item.shopTradeName) ? "" : item.shopTradeName;
										// For shops the name slot is always written, so an empty
										// name leaves the line ending in ",".
										buyList.Detail = string.Format("{0}元/月,{1}㎡,{2}",item.rentPrice, item.reqArea, shop);

										break;
									case 1303:
										buyList.Detail = string.Format("{0}元/月,{1}㎡",item.rentPrice, item.reqArea);
										break;
								}
								// Same wording as on the purchase tab: an empty count or "0" gives
								// "无带看", and any other count gives "带看N次".
								if (string.IsNullOrEmpty(item.encounterCount)||item.encounterCount == "0")
								{
									buyList.BringNumber = "无带看";
								}
								else
								{
									buyList.BringNumber = string.Format("带看{0}次", item.encounterCount);
								}
                                buyList.PhoneCommand = new Command(Phone);
                                buyList.DetailCommand = new Command(GoRental_DetailFunc);
								RentHandHouseList.Add(buyList);
							}
						}
						else
						{
							isRentList = false;
							isHintLayout = true;
						}
					}

				}
			}
			catch (Exception)
			{
				RentIsRefresh = false;
				HideBusyIndicator();
			}

			RentIsRefresh = false;
			HideBusyIndicator();
		}
		/// <summary>
		/// Fetches the contact number for a tapped row. Depending on returnState it forces a
		/// follow-up, places the call, or shows the service's message.
		/// </summary>
		async void Phone(object obj)
		{
			var listItem = obj as Models.ClientSource.BuyList;
			ReturnResult contact = new ReturnResult();
			// The loading overlay is disposed as soon as the fetch returns, before any alert or
			// navigation.
			using (ExtMethods.ShowLoading("加载中"))
			{
				if (isPurchaseList)
				{
					contact = await _clientSourceService.GetHouseContanctNum(customer_input.BizRealtyType.Value, null, listItem.CustomerID,listItem.CustomerCode);
                    
				}
				else
				{
                    contact = await _clientSourceService.GetHouseContanctNum(customer_input.BizRealtyType.Value, null, listItem.CustomerID,listItem.CustomerCode);

				}
			}

			if (contact != null)
			{
				// State 5 sends the user to a forced follow-up. The customer id is parsed from
				// returnData's text, and int.Parse throws if that text is not a whole number.
				if (contact.returnState == 5)
				{
					await CoreMethods.DisplayAlert("", "您已经查看业主信息,但未填写跟进,请填写跟进信息", "确定");
					if (isPurchaseList)
					{
                        await CoreMethods.PushPageModel<AddFollowUpPageModel>(new BuyDetailInfo() { CustomerID = int.Parse(contact.returnData.ToString()), TradeType = customer_input.listTradeType.FirstOrDefault(), strRealtyType = customer_input.BizRealtyType.ToString(), IsForce = true }, false, true);
					}
					else
					{
                        await CoreMethods.PushPageModel<AddFollowUpPageModel>(new BuyDetailInfo() { CustomerID = int.Parse(contact.returnData.ToString()), TradeType = customer_input.listTradeType.FirstOrDefault(), strRealtyType = customer_input.BizRealtyType.ToString(), IsForce = true }, false, true);
					}
				}
				else if(contact.returnState ==0)
				{
					// The call is placed only when the result is OK, carries no error message, and
					// has data. Otherwise state 0 does nothing visible.
					if (contact.IsOK && string.IsNullOrEmpty(contact.ErrorMessage) && contact.returnData !=null)
					{
						CallingFunc("", contact.returnData.ToString());
					}
				}
                else
                {
                    // Any other state shows errorMsg as a toast. A null result shows "暂无数据"
                    // instead.
                    ShowToactIndicator(contact.errorMsg);
                }
			}
			else {
				ShowToactIndicator("暂无数据");
			}
		}
		/// <summary>
		/// Opens the purchase detail page. TradeType follows the same 1/0 tab convention as
		/// listTradeType, and the realty and use types come from the current query.
		/// </summary>
		void GoBuyDetail(object obj)
		{
			int type = 0;
			if (purchase_rent == 0)
			{
				type = 1;
			}
			else {
				type = 0;
			}
			var listItem = obj as Models.ClientSource.BuyList;
			DetailInput detail = new DetailInput()
			{
				CustomerId = listItem.CustomerID,
				RealtyType = (int)customer_input.BizRealtyType,
				TradeType = type,
                UseType = customer_input.UseType
			};
			CoreMethods.PushPageModel<BuyDetailPageModel>(detail, false, Animate);
		}
		/// <summary>
		/// Builds the same DetailInput as GoBuyDetail but pushes RentalDetailPageModel. It is wired
		/// to rows built by GetRent.
		/// </summary>
		void GoRental_DetailFunc(object obj)
		{
			int type = 0;
			if (purchase_rent == 0)
			{
				type = 1;
			}
			else {
				type = 0;
			}
			var listItem = obj as Models.ClientSource.BuyList;
			DetailInput detail = new DetailInput()
			{
				CustomerId = listItem.CustomerID,
				RealtyType = (int)customer_input.BizRealtyType,
				TradeType = type,
                UseType = customer_input.UseType
			};
			CoreMethods.PushPageModel<RentalDetailPageModel>(detail, false, Animate);

		}
	}
}
