/*
 * Runs a two-tab listing screen of properties for sale and for rent, each narrowed by four
 * dropdown filters (category, room type, price, area), a sort list and a custom price range.
 * SecondHanse and RentalHouse set second_rent, await GetSecondScreening or GetRentalScreening to
 * fetch filter definitions from IMyHouseService and rebuild the dropdown collections, then
 * recreate realty_Input and call GetSecondHouse or GetRentalHouse, which map each returned item
 * into a SecondHandHouse row. Each tap handler (ResidentialScreening, HouseTypeScreening,
 * TotalPriceScreening, AreaScreening) awaits a screening call that rebuilds one or all dropdowns,
 * turns the tapped label into bounds on realty_Input through price_list, area_list or
 * second_residential, and reloads the list from page index 0. second_rent, _residential and
 * realty_Input are shared by most methods, and realty_Input stays null until the first screening
 * await inside the constructor's SecondHanse call has returned.
 */
using System;
using FreshMvvm;
using System.Collections.Generic;
using FenviVex.Common;
using Xamarin.Forms;
using FenviVex.Pages.HouseSource;
using FenviVex.PageModels.HouseSource;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using FenviVex.Models;
using FenviVex.Services.MyHouseAndCustomers;
using FenviVex.Models.Comman;
using FenviVex.Models.HouseSourceModel;

namespace FenviVex.PageModels.HomePageMe
{
    /// <summary>
    /// Exposes each piece of page state as a bindable property whose setter raises PropertyChanged
    /// only when the value differs, so repeated assignments during tab switches and rebuilds don't
    /// notify the UI. Dropdown rows, list rows and command wiring all live on this one instance,
    /// and the commands are assigned only in the constructor.
    /// </summary>
    public class MeHousePageModel : BasePageModel
    {
        #region 顶部TAB切换
		Color secondlabelColor;
		/// <summary>
		/// Orange (#ffa509) here marks the sale tab as active. It moves in step with
		/// RentalHouseLabelColor: SecondHanse makes both orange and RentalHouse makes both white,
		/// while SecondHouseLabelColor and RentalLabelColor always take the opposite colour.
		/// </summary>
		public Color SecondLabelColor
		{
			get { return secondlabelColor;}
			set 
			{
				// Color compares its channel values, so assigning an equal colour raises nothing,
				// and bindings on LeftImage are then not told to re-read it either.
				if (secondlabelColor != value)
				{
					secondlabelColor = value;
                    RaisePropertyChanged("LeftImage");
                    RaisePropertyChanged("SecondLabelColor");
				}
			}
		}

        Color secondhouselabelColor;
        /// <summary>
        /// Part of the second colour pair: white after SecondHanse and orange after RentalHouse.
        /// </summary>
        public Color SecondHouseLabelColor
		{
            get { return secondhouselabelColor; }
			set
			{
                if (secondhouselabelColor != value)
				{
                    secondhouselabelColor = value;
                    RaisePropertyChanged("SecondHouseLabelColor");
				}
			}
		}

        Color rentallabelColor;
        /// <summary>
        /// Set together with SecondHouseLabelColor: white on the sale tab, orange on the rental
        /// tab.
        /// </summary>
        public Color RentalLabelColor
        {
            get { return rentallabelColor; }
            set
            {
                if (rentallabelColor != value)
                {
                    rentallabelColor = value;
                    RaisePropertyChanged("RentalLabelColor");
                }
            }
        }

        Color rentalhouselabelColor;
        /// <summary>
        /// Orange on the sale tab and white on the rental tab. Its setter also announces
        /// RightImage, the only notification that computed property gets.
        /// </summary>
        public Color RentalHouseLabelColor
		{
            get { return rentalhouselabelColor; }
			set
			{
                if (rentalhouselabelColor != value)
				{
                    rentalhouselabelColor = value;
                    RaisePropertyChanged("RightImage");
                    RaisePropertyChanged("RentalHouseLabelColor");
				}
			}
		}

		Command secondhandCommand;
		/// <summary>
		/// Bound to the sale tab header; it runs SecondHanse, which rebuilds filters and reloads
		/// the list even when the sale tab is already active.
		/// </summary>
		public Command SecondHandCommand
		{
            get { return secondhandCommand; }
			set
			{
                // object.Equals treats two nulls as equal and otherwise asks the stored instance,
                // so re-assigning the same command object raises nothing.
                if (Equals(secondhandCommand, value))
				{
					return;
				}

                secondhandCommand = value;
                RaisePropertyChanged("SecondHandCommand");
			}
		}

		Command rentalhouseCommand;
		/// <summary>
		/// Runs RentalHouse; like the sale command it resets every filter and reloads on each tap.
		/// </summary>
		public Command RentalHouseCommand
		{
            get { return rentalhouseCommand; }
			set
			{
                if (Equals(rentalhouseCommand, value))
				{
					return;
				}

                rentalhouseCommand = value;
                RaisePropertyChanged("RentalHouseCommand");
			}
		}

        Command goback;
		/// <summary>
		/// Runs Back, which pops this page non-modally with animation.
		/// </summary>
		public Command GoBack
		{
            get { return goback; }
			set
			{
                if (Equals(goback, value))
				{
					return;
				}

                goback = value;
                RaisePropertyChanged("GoBack");
			}
		}

        Command addnewhouseCommand;
        /// <summary>
        /// Opens the new-house flow through AddNewHouse; the filters and lists on this page stay as
        /// they are.
        /// </summary>
        public Command AddNewHouseCommand
        {
            get { return addnewhouseCommand; }
            set
            {
                if (Equals(addnewhouseCommand, value))
                {
                    return;
                }

                addnewhouseCommand = value;
                RaisePropertyChanged("AddNewHouseCommand");
            }
        }

        /// <summary>
        /// Derived from SecondLabelColor. That setter raises LeftImage, so this property must keep
        /// comparing against the same orange (#ffa509) that SecondHanse assigns.
        /// </summary>
        public ImageSource LeftImage
        {
            get
            {
                // A string return converts implicitly to a file-based ImageSource. Color.FromHex
                // builds a fresh value on each read and the comparison is by channel values, so
                // any other colour, including white, yields the unselected image.
                if (SecondLabelColor == Color.FromHex("#ffa509"))
                    return "topLeftSelected.png";
                else 
                    return "topLeftUnSelected.png";
            }
        }

		/// <summary>
		/// Derived from RentalHouseLabelColor, whose setter raises RightImage. Orange there means
		/// the sale tab is active, so the right image is unselected.
		/// </summary>
		public ImageSource RightImage
		{
            get
			{
                // Example: after RentalHouse this colour is white, the comparison fails, and
                // topRightSelected.png is returned.
                if (RentalHouseLabelColor == Color.FromHex("#ffa509"))
					return "topRightUnSelected.png";
				else 
					return "topRightSelected.png";      
			}
		}

        SenderDataToSearchPGModel sendDataToSeachModel;
        /// <summary>
        /// Created once in the constructor and written in place by TopSearchBar, so every push of
        /// the search page hands over this same object carrying the fields of the latest tap.
        /// </summary>
        public SenderDataToSearchPGModel SendDataToSeachModel
        {
            get { return sendDataToSeachModel; }
            set
            {
                if (Equals(sendDataToSeachModel, value))
                {
                    return;
                }

                sendDataToSeachModel = value;
                RaisePropertyChanged("SendDataToSeachModel");
            }
        }

        Command topSearchBarCommand;
        /// <summary>
        /// Runs TopSearchBar when the search bar is tapped.
        /// </summary>
        public Command TopSearchBarCommand
        {
            get { return topSearchBarCommand; }
            set
            {
                if (Equals(topSearchBarCommand, value))
                {
                    return;
                }

                topSearchBarCommand = value;
                RaisePropertyChanged("TopSearchBarCommand");
            }
        }

        /// <summary>
        /// 0 means the sale tab and 1 the rental tab. The screening, sorting and reload methods all
        /// branch on it.
        /// </summary>
        public int second_rent;
        #endregion

        #region 筛选控件
        ObservableCollection<PivotItemModel> _filtercontrollist;
        /// <summary>
        /// The four filter tabs. FilterControl replaces the whole collection on each tab switch,
        /// while ResidentialScreening and FilterSelect change the items' colours, images and titles
        /// in place by fixed position.
        /// </summary>
        public ObservableCollection<PivotItemModel> _FilterControlList
        {
            get { return _filtercontrollist; }
            set
            {
                if (Equals(_filtercontrollist, value))
                {
                    return;
                }

                _filtercontrollist = value;
                RaisePropertyChanged("_FilterControlList");
            }
        }

        /// <summary>
        /// Room-type entries of the first sale category, including the 不限 row inserted by
        /// GetSecondScreening. HouseTypeScreening resolves tapped labels against this list on both
        /// tabs.
        /// </summary>
        public List<HouseSKeyDto> second_residential 
        {
            get { return _second_residential; }
            set
            {
                if (Equals(_second_residential, value))
                {
                    return;
                }

                _second_residential = value;
                RaisePropertyChanged("second_residential");
            }
        }

        List<HouseSKeyDto> _second_residential;

        /// <summary>
        /// Room-type entries of the second sale category, refreshed together with
        /// second_residential on each successful sale screening load.
        /// </summary>
        public List<HouseSKeyDto> second_villa 
        {
            get { return _second_villa; }
            set
            {
                if (Equals(_second_villa, value))
                {
                    return;
                }

                _second_villa = value;
                RaisePropertyChanged("second_villa");
            }
        }
        List<HouseSKeyDto> _second_villa;

        /// <summary>
        /// Room-type entries of the first rental category exactly as the service returns them, with
        /// no 不限 row added.
        /// </summary>
        public List<HouseSKeyDto> rental_residential 
        {
            get { return _rental_residential; }
            set
            {
                if (Equals(_rental_residential, value))
                {
                    return;
                }

                _rental_residential = value;
                RaisePropertyChanged("rental_residential");
            }
        }
        List<HouseSKeyDto> _rental_residential;

        /// <summary>
        /// Room-type entries of the second rental category, set alongside rental_residential.
        /// </summary>
        public List<HouseSKeyDto> rental_villa 
        {
            get { return _rental_villa; }
            set
            {
                if (Equals(_rental_villa, value))
                {
                    return;
                }

                _rental_villa = value;
                RaisePropertyChanged("rental_villa");
            }
        }
        List<HouseSKeyDto> _rental_villa;

        #region 列表控件
        ObservableCollection<ResidentialListValue> residentiallist;
        /// <summary>
        /// Rows of the category dropdown. A screening call with index 0 replaces it with an empty
        /// collection, and ResidentialScreeningLoding then appends one row per server category.
        /// </summary>
        public ObservableCollection<ResidentialListValue> ResidentialList
        {
            get { return residentiallist; }
            set
            {
                if (Equals(residentiallist, value))
                {
                    return;
                }

                residentiallist = value;
                RaisePropertyChanged("ResidentialList");
            }
        }

        ObservableCollection<HouseTypeListValue> housetypelist;
        /// <summary>
        /// Rows of the room-type dropdown. Index 0 screening calls and HouseTypeScreening each
        /// start it empty before HouseTypeScreeningLoding appends rows, so rows don't accumulate
        /// across rebuilds.
        /// </summary>
        public ObservableCollection<HouseTypeListValue> HouseTypeList
        {
            get { return housetypelist; }
            set
            {
                if (Equals(housetypelist, value))
                {
                    return;
                }

                housetypelist = value;
                RaisePropertyChanged("HouseTypeList");
            }
        }

        ObservableCollection<TotalPriceListValue> totalpricelist;
        /// <summary>
        /// Displayed price rows, kept in step with price_list: TotalPriceScreeningLoding appends to
        /// both in the same call, so their positions and label texts match one to one.
        /// </summary>
        public ObservableCollection<TotalPriceListValue> TotalPriceList
        {
            get { return totalpricelist; }
            set
            {
                if (Equals(totalpricelist, value))
                {
                    return;
                }

                totalpricelist = value;
                RaisePropertyChanged("TotalPriceList");
            }
        }

        ObservableCollection<AreaListValue> arealist;
        /// <summary>
        /// Displayed area rows, one per entry of the server ConstructionArea list, with the
        /// inserted 不限 first.
        /// </summary>
        public ObservableCollection<AreaListValue> AreaList
        {
            get { return arealist; }
            set
            {
                if (Equals(arealist, value))
                {
                    return;
                }

                arealist = value;
                RaisePropertyChanged("AreaList");
            }
        }

        double residentialheight;
        /// <summary>
        /// Recomputed only after an index 0 rebuild; between rebuilds it keeps the last value even
        /// if the category rows are not shown.
        /// </summary>
        public double ResidentialHeight
        {
            get { return residentialheight; }
            set
            {
                if (residentialheight == value)
                    return;
                
                residentialheight = value;
                RaisePropertyChanged("ResidentialHeight");
            }
        }
       
        double housetypeheight;
        /// <summary>
        /// Room dropdown height, HouseTypeList.Count * 45 after each room rebuild; for example 6
        /// rows give 270. Shop and office category loads build no room rows and leave this value as
        /// it was.
        /// </summary>
        public double HouseTypeHeight
        {
            get { return housetypeheight; }
            set
            {
                if (housetypeheight == value)
                    return;
                
                housetypeheight = value;
                RaisePropertyChanged("HouseTypeHeight");
            }
        }

        double totalpriceheight;
        /// <summary>
        /// Price dropdown height, TotalPriceList.Count * 45; a category with five server price rows
        /// plus the inserted 不限 gives 6 * 45 = 270.
        /// </summary>
        public double TotalPriceHeight
        {
            get { return totalpriceheight; }
            set
            {
                if (totalpriceheight == value)
                    return;

                totalpriceheight = value;
                RaisePropertyChanged("TotalPriceHeight");
            }
        }

		double areaheight;
		/// <summary>
		/// Area dropdown height, AreaList.Count * 45, recomputed whenever the area rows are
		/// rebuilt.
		/// </summary>
		public double AreaHeight
        {
            get { return areaheight; }
            set
            {
                if (areaheight == value)
                    return;
                
                areaheight = value;
                RaisePropertyChanged("AreaHeight");
            }
        }

        ResidentialListValue residential;
        /// <summary>
        /// Scratch reference to the row last created by ResidentialScreeningLoding, not the user's
        /// choice; each append reassigns it and raises PropertyChanged.
        /// </summary>
        public ResidentialListValue _Residential
        {
            get { return residential; }
            set
            {
                if (Equals(residential, value))
                {
                    return;
                }

                residential = value;
                RaisePropertyChanged("_Residential");
            }
        }

        HouseTypeListValue housetype;
        /// <summary>
        /// Scratch reference to the room row last appended by HouseTypeScreeningLoding.
        /// </summary>
        public HouseTypeListValue _HouseType
        {
            get { return housetype; }
            set
            {
                if (Equals(housetype, value))
                {
                    return;
                }

                housetype = value;
                RaisePropertyChanged("_HouseType");
            }
        }

        TotalPriceListValue totalprice;
        /// <summary>
        /// Scratch reference to the most recent price row. The builders assign it before each
        /// TotalPriceScreeningLoding call, which assigns it again.
        /// </summary>
        public TotalPriceListValue _TotalPrice
        {
            get { return totalprice; }
            set
            {
                if (Equals(totalprice, value))
                {
                    return;
                }

                totalprice = value;
                RaisePropertyChanged("_TotalPrice");
            }
        }

        AreaListValue area;
        /// <summary>
        /// Scratch reference to the area row last appended by AreaScreeningLoding.
        /// </summary>
        public AreaListValue _Area
        {
            get { return area; }
            set
            {
                if (Equals(area, value))
                {
                    return;
                }

                area = value;
                RaisePropertyChanged("_Area");
            }
        }

        #region 点击筛选控件的时候展开的列表是否显示
        bool isresidential;
        /// <summary>
        /// Visibility of the category dropdown. FilterSelect opens at most one of the four
        /// dropdowns at a time, and each tap handler closes its own before reloading.
        /// </summary>
        public bool isResidential
        {
            get { return isresidential; }
            set
            {
                if (isresidential == value)
                {
                    return;
                }

                isresidential = value;
                RaisePropertyChanged("isResidential");
            }
        }

        bool ishousetype;
        public bool isHouseType
        {
            get { return ishousetype; }
            set
            {
                if (ishousetype == value)
                {
                    return;
                }

                ishousetype = value;
                RaisePropertyChanged("isHouseType");
            }
        }

        bool istotalprice;
        public bool isTotalPrice
        {
            get { return istotalprice; }
            set
            {
                if (istotalprice == value)
                {
                    return;
                }

                istotalprice = value;
                RaisePropertyChanged("isTotalPrice");
            }
        }

        bool isarea;
        public bool isArea
        {
            get { return isarea; }
            set
            {
                if (isarea == value)
                {
                    return;
                }

                isarea = value;
                RaisePropertyChanged("isArea");
            }
        }

        bool isfilterlayout;
        /// <summary>
        /// Visibility of the container around the dropdowns; FilterSelect opens it with any
        /// dropdown, and TransparentBg, SequenceBg, CustomePrice, the tab switches and the tap
        /// handlers close it.
        /// </summary>
        public bool isFilterLayout
        {
            get { return isfilterlayout; }
            set
            {
                if (isfilterlayout == value)
                {
                    return;
                }

                isfilterlayout = value;
                RaisePropertyChanged("isFilterLayout");
            }
        }
        #endregion
        #endregion
        #endregion

        #region Command
        Command transparentbgCommand;
        /// <summary>
        /// Runs TransparentBg when the dim backdrop behind an open dropdown is tapped.
        /// </summary>
        public Command TransparentBgCommand
        {
            get { return transparentbgCommand; }
            set
            {
                if (Equals(transparentbgCommand, value))
                {
                    return;
                }

                transparentbgCommand = value;
                RaisePropertyChanged("TransparentBgCommand");
            }
        }
        #endregion

        #region Control control
        bool istransparentbg;
        /// <summary>
        /// Visibility of the backdrop under the filter dropdowns; FilterSelect shows it with each
        /// dropdown, and every closing path hides it.
        /// </summary>
        public bool isTransparentBg
        {
            get { return istransparentbg; }
            set
            {
                if (istransparentbg == value)
                {
                    return;
                }
                
                istransparentbg = value;
                RaisePropertyChanged("isTransparentBg");
            }
        }

        bool iscustome;
        /// <summary>
        /// Visibility of the custom low/high price entry; only the price tab branch of FilterSelect
        /// turns it on.
        /// </summary>
        public bool isCustome
        {
            get { return iscustome; }
            set
            {
                if (iscustome == value)
                {
                    return;
                }

                iscustome = value;
                RaisePropertyChanged("isCustome");
            }
        }

        string unittext;
        /// <summary>
        /// Unit shown beside the custom price entries: 万 on the sale tab and 元 on the rental tab,
        /// the same units the price row labels use.
        /// </summary>
        public string UnitText
        {
            get { return unittext; }
            set
			{
                if (string.Equals(unittext, value, StringComparison.Ordinal))
				{
					return;
				}

                unittext = value;
                RaisePropertyChanged("UnitText");
			}
		}

        string _clickable;
        /// <summary>
        /// Category label currently chosen. FilterSelect compares it to decide whether the
        /// room-type tab may open, and each tab switch resets it to 住宅.
        /// </summary>
        public string clickable
        {
            get { return _clickable; }
            set
            {
                if (string.Equals(_clickable, value, StringComparison.Ordinal))
                {
                    return;
                }

                _clickable = value;
                RaisePropertyChanged("clickable");
            }
        }
        #endregion

		#region Filter condition
        /// <summary>
        /// The category name currently selected. It must match a server filter Name exactly (住宅,
        /// 别墅, 商铺 or 写字楼) for the sub-lists to be rebuilt.
        /// </summary>
        public string _residential = "住宅";

        List<HousePrice> pricelist;
        /// <summary>
        /// Numeric side of the price dropdown: each entry pairs the exact label text (StrPrice)
        /// with Low/High bounds. SecondSelectedItem and RentalSelectedItem replace it on every
        /// call, so it describes the rows built last.
        /// </summary>
        public List<HousePrice> price_list
        {
            get { return pricelist; }
            set
            {
                if (Equals(pricelist, value))
                {
                    return;
                }

                pricelist = value;
                RaisePropertyChanged("price_list");
            }
        }

        HousePrice price;
        /// <summary>
        /// Scratch reference to the HousePrice last added to price_list by
        /// TotalPriceScreeningLoding.
        /// </summary>
        public HousePrice _price
        {
            get { return price; }
            set
            {
                if (Equals(price, value))
                {
                    return;
                }

                price = value;
                RaisePropertyChanged("_price");
            }
        }

        Command customepriceCommand;
        /// <summary>
        /// Runs CustomePrice when the custom price range is confirmed.
        /// </summary>
        public Command CustomePriceCommand
        {
            get { return customepriceCommand; }
            set
            {
                if (Equals(customepriceCommand, value))
                {
                    return;
                }

                customepriceCommand = value;
                RaisePropertyChanged("CustomePriceCommand");
            }
        }

        string lowprice;
        /// <summary>
        /// Lower bound typed in the custom price entry, kept as text; CustomePrice parses it with
        /// int.Parse, and tab switches reset it to an empty string.
        /// </summary>
        public string LowPriceText
        {
            get { return lowprice; }
            set
            {
                if (string.Equals(lowprice, value, StringComparison.Ordinal))
                {
                    return;
                }

                lowprice = value;
                RaisePropertyChanged("LowPriceText");
            }
        }

        string highprice;
        /// <summary>
        /// Upper bound typed in the custom price entry; parsed and cleared the same way as
        /// LowPriceText.
        /// </summary>
        public string HighPriceText
        {
            get { return highprice; }
            set
            {
                if (string.Equals(highprice, value, StringComparison.Ordinal))
                {
                    return;
                }

                highprice = value;
                RaisePropertyChanged("HighPriceText");
            }
        }

        List<HouseConstructionAreaDto> _arealist;
        /// <summary>
        /// Area entries of the current category. Each SecondSelectedItem or RentalSelectedItem call
        /// first replaces it with an empty list and points it at the server list only when area
        /// rows are built, so after a room-only or price-only rebuild it is empty.
        /// </summary>
        public List<HouseConstructionAreaDto> area_list 
        {
            get { return _arealist; }
            set
            {
                if (Equals(_arealist, value))
                {
                    return;
                }

                _arealist = value;
                RaisePropertyChanged("area_list");
            }
        }
		#endregion

		#region SecondHouseData
        ObservableCollection<SecondHandHouse> secondhandhouselist;
        /// <summary>
        /// Rows of the sale list; GetSecondHouse clears it for Load 0 and 1 and appends to it for
        /// Load 2.
        /// </summary>
        public ObservableCollection<SecondHandHouse> SecondHandHouseList
        {
            get { return secondhandhouselist; }
            set
            {
                if (Equals(secondhandhouselist, value))
                {
                    return;
                }

                secondhandhouselist = value;
                RaisePropertyChanged("SecondHandHouseList");
            }
        }

        SecondHandHouse secondhandhouse;
        public SecondHandHouse _SecondHandHouse
        {
            get { return secondhandhouse; }
            set
            {
                if (Equals(secondhandhouse, value))
                {
                    return;
                }

                secondhandhouse = value;
                RaisePropertyChanged("_SecondHandHouse");
            }
        }

        bool issecondlist;
        /// <summary>
        /// Visibility of the sale list: true on the sale tab, false while the hint layout replaces
        /// it or the rental tab is active.
        /// </summary>
        public bool isSecondList
        {
            get { return issecondlist; }
            set
            {
                if (issecondlist == value)
                {
                    return;
                }

                issecondlist = value;
                RaisePropertyChanged("isSecondList");
            }
        }      

        bool secondisrefresh;
        /// <summary>
        /// Pull-to-refresh spinner of the sale list. GetSecondHouse turns it on for Load 1 and off
        /// at the end, and GetSecondScreening turns it on when isLoad is not 0.
        /// </summary>
        public bool SecondIsRefresh 
		{ 
			get { return secondisrefresh;}
			set
			{
				if(secondisrefresh == value)
				{
					return;
				}
				
				secondisrefresh = value;
				RaisePropertyChanged("SecondIsRefresh");
			}
		}

        
        #endregion

        #region RentalData
		bool rentalisrefresh;
		/// <summary>
		/// Pull-to-refresh spinner of the rental list, driven by GetRentalHouse and
		/// GetRentalScreening the same way SecondIsRefresh is on the sale side.
		/// </summary>
		public bool RentIsRefresh 
		{ 
			get { return rentalisrefresh;}
			set
			{
				if(rentalisrefresh == value)
				{
					return;
				}
				
				rentalisrefresh = value;
				
				RaisePropertyChanged("RentIsRefresh");
			}
		}
        
        ObservableCollection<SecondHandHouse> renthandhouselist;
        /// <summary>
        /// Rows of the rental list. It reuses the SecondHandHouse row type, and GetRentalHouse
        /// clears it for Load 0 and 1 and appends for Load 2.
        /// </summary>
        public ObservableCollection<SecondHandHouse> RentHandHouseList
        {
            get { return renthandhouselist; }
            set
            {
                if (Equals(renthandhouselist, value))
                {
                    return;
                }

                renthandhouselist = value;
                RaisePropertyChanged("RentHandHouseList");
            }
        }

        SecondHandHouse renthandhouse;
        public SecondHandHouse _RentHandHouse
        {
            get { return renthandhouse; }
            set
            {
                if (Equals(renthandhouse, value))
                {
                    return;
                }

                renthandhouse = value;
                RaisePropertyChanged("_RentHandHouse");
            }
        }

        bool isrentlist;
        /// <summary>
        /// Visibility of the rental list, the counterpart of isSecondList; the two tab switches set
        /// exactly one of them true.
        /// </summary>
        public bool isRentList
        {
            get { return isrentlist; }
            set
            {
                if (isrentlist == value)
                {
                    return;
                }

                isrentlist = value;
                RaisePropertyChanged("isRentList");
            }
        }
        #endregion

        bool ishintlayout;
        /// <summary>
        /// Visibility of the hint shown instead of a list when the first returned item's
        /// ReturnState isn't 0; a later load whose first item has ReturnState 0 hides it again.
        /// </summary>
        public bool isHintLayout
        {
            get { return ishintlayout; }
            set
            {
                if (ishintlayout == value)
                {
                    return;
                }

                ishintlayout = value;
                RaisePropertyChanged("isHintLayout");
            }
        }

        #region 排序
        bool istopper;
        public bool isTopper
        {
            get { return istopper; }
            set
            {
                if (istopper == value)
                {
                    return;
                }

                istopper = value;
                RaisePropertyChanged("isTopper");
            }
        }

        Command sequencecommand;
        /// <summary>
        /// Runs Sequence, which shows the sort list and its backdrop.
        /// </summary>
        public Command SequenceCommand
        {
            get { return sequencecommand; }
            set
            {
                if (Equals(sequencecommand, value))
                {
                    return;
                }

                sequencecommand = value;
                RaisePropertyChanged("SequenceCommand");
            }
        }

        Command sequencebgCommand;
        /// <summary>
        /// Runs SequenceBg when the backdrop behind the sort list is tapped.
        /// </summary>
        public Command SequenceBgCommand
        {
            get { return sequencebgCommand; }
            set
            {
                if (Equals(sequencebgCommand, value))
                {
                    return;
                }

                sequencebgCommand = value;
                RaisePropertyChanged("SequenceBgCommand");
            }
        }

        ObservableCollection<MoreFilter> sortList;
        /// <summary>
        /// Sort choices for the current tab. SequenceList replaces the collection with new
        /// MoreFilter objects on each tab switch, so a selection flag set on the old items doesn't
        /// carry over.
        /// </summary>
        public ObservableCollection<MoreFilter> SortList
        {
            get { return sortList; }
            set
            {
                if (Equals(sortList, value))
                {
                    return;
                }

                sortList = value;
                RaisePropertyChanged("SortList");
            }
        }

        bool sortlistVisible;
        /// <summary>
        /// Visibility of the sort list itself. Sequence opens it and SequenceBg or a tab switch
        /// closes it, always together with isSequenceBg and isSequenceBgLayout.
        /// </summary>
        public bool SortListVisible
        {
            get { return sortlistVisible; }
            set
            {
                if (sortlistVisible == value)
                {
                    return;
                }

                sortlistVisible = value;
                RaisePropertyChanged("SortListVisible");
            }
        }

        bool issequencebg;
        /// <summary>
        /// Visibility of the sort backdrop, toggled in the same steps as SortListVisible.
        /// </summary>
        public bool isSequenceBg
        {
            get { return issequencebg; }
            set
            {
                if (issequencebg == value)
                {
                    return;
                }

                issequencebg = value;

                RaisePropertyChanged("isSequenceBg");
            }
        }

        bool issequencebglayout;
        /// <summary>
        /// Visibility of the layout holding the sort backdrop, toggled with the other two sort
        /// flags.
        /// </summary>
        public bool isSequenceBgLayout
        {
            get { return issequencebglayout; }
            set
            {
                if (issequencebglayout == value)
                {
                    return;
                }

                issequencebglayout = value;
                RaisePropertyChanged("isSequenceBgLayout");
            }
        }
        #endregion

        /// <summary>
        /// Query sent to GetHousing for both tabs. SecondHanse and RentalHouse create a fresh
        /// instance after their screening await, and the filter handlers change that instance's
        /// fields in place, so filter edits raise no PropertyChanged for realty_Input.
        /// </summary>
        public MyRealtyInputDtord realty_Input
        {
            get { return _myrealtyinput; }
            set
            {
				if (Equals(_myrealtyinput, value))
				{
					return ;
				}

                _myrealtyinput = value;
                RaisePropertyChanged("realty_Input");
            }
        }

        #region Methods of entering the private, use this field starts to read this field with underline
        /// <summary>
        /// Source of filter definitions (GetSecondScreening, GetRentalScreening) and listing pages
        /// (GetHousing), supplied through the constructor.
        /// </summary>
        IMyHouseService _myHouseService;

        /// <summary>
        /// Backing field of realty_Input; null from construction until SecondHanse's screening
        /// await has completed.
        /// </summary>
        MyRealtyInputDtord _myrealtyinput;
    
        SISBlobSettingsOutput _postInfoResult;
        #endregion

        /// <summary>
        /// Wires every command and selects the sale tab. SecondHanse runs as async void, so the
        /// constructor returns before the first filter and list load has finished.
        /// </summary>
        public MeHousePageModel(IMyHouseService myHouseService)
		{
            // Stored first because SecondHanse, called at the end of the constructor, reaches the
            // service right away.
            _myHouseService = myHouseService;

            // Back takes an object parameter, so this uses the Command(Action<object>) overload.
            GoBack = new Command(Back);

            #region 设置TAB切换
            // These values equal what SecondHanse assigns, so when it repeats them the setters see
            // no change and raise nothing.
            SecondLabelColor = Color.FromHex("#ffa509");
            SecondHouseLabelColor = Color.FromHex("#ffffff");

            RentalLabelColor = Color.FromHex("#ffffff");
            RentalHouseLabelColor = Color.FromHex("#ffa509");

            // SecondHanse takes no parameter and RentalHouse takes an object, so the two commands
            // use different Command constructor overloads.
            SecondHandCommand = new Command(SecondHanse);
            RentalHouseCommand = new Command(RentalHouse);
            #endregion

            // 排序
            SequenceList();

            // Must exist before TopSearchBar runs, since that method writes into it without a null
            // check.
            SendDataToSeachModel = new SenderDataToSearchPGModel();

            // The sort overlay starts closed; SecondHanse closes it again, so these assignments
            // are repeated without effect.
            SortListVisible = false;
            isSequenceBg = false;
            isSequenceBgLayout = false;

            // Commands are wired before SecondHanse starts so that bound controls have handlers
            // even while the first load is running.
            SequenceCommand = new Command(Sequence);
            SequenceBgCommand = new Command(SequenceBg);
            TransparentBgCommand = new Command(TransparentBg);
            CustomePriceCommand = new Command(CustomePrice);

            AddNewHouseCommand = new Command(AddNewHouse);
            TopSearchBarCommand = new Command(TopSearchBar);
            // Filter container and hint start hidden; GetSecondHouse shows the hint only when the
            // first returned item's ReturnState isn't 0.
            this.isFilterLayout = false;
            this.isHintLayout = false;
            // 初始化
            SecondHanse();
        }

        #region 事件Method
        /// <summary>
        /// Passes initData straight to the base; nothing on this page is taken from it, because all
        /// state is built by the constructor.
        /// </summary>
        public override async void Init(object initData)
		{
			base.Init(initData);
		}

        /// <summary>
        /// Opens search with the current tab's type and realty codes. typeNum is 1 for sale and 0
        /// for rent, and isMyHource is always 0 here.
        /// </summary>
        public void TopSearchBar()//搜索框的点击事件
        {
            // Every filter dropdown and the custom price entry are closed before leaving, so none
            // of them is open when the search page is popped.
            this.isTransparentBg = false;
            this.isResidential = false;
            this.isHouseType = false;
            this.isTotalPrice = false;
            this.isArea = false;
            this.isCustome = false;

            // realty_Input is assigned only after SecondHanse's first await, so a tap before that
            // load completes opens nothing.
            if (this.realty_Input == null)
                return;

            // second_rent 0 is the sale tab; a value other than 0 or 1 pushes nothing.
            if (second_rent == 0)
            {
                SendDataToSeachModel.typeNum = 1;
                SendDataToSeachModel.typeStr = "二手房";
                // The cast reads the nullable RealtyType, which each tab switch sets to 1201 and
                // category taps may change to 1202 or 1203.
                SendDataToSeachModel.RelatyType = (int)this.realty_Input.RealtyType;
                SendDataToSeachModel.UserType = this.realty_Input.UseType;
                SendDataToSeachModel.isMyHource = 0;
                // Pushes the search page non-modally with animation, handing over
                // SendDataToSeachModel as its init data.
                CoreMethods.PushPageModel<PageModels.HouseSource.SearchHouseSource.SearchHouseSourcePageModel>(SendDataToSeachModel, false, true);
            }
            else if (second_rent == 1)
            {
                // Same fields as the sale branch, with the rental type number and label.
                SendDataToSeachModel.typeNum = 0;
                SendDataToSeachModel.RelatyType = (int)this.realty_Input.RealtyType;
                SendDataToSeachModel.UserType = this.realty_Input.UseType;
                SendDataToSeachModel.typeStr = "出租房";
                SendDataToSeachModel.isMyHource = 0;
                CoreMethods.PushPageModel<PageModels.HouseSource.SearchHouseSource.SearchHouseSourcePageModel>(SendDataToSeachModel, false, true);
            }       
        }

		private void AddNewHouse(object obj)
		{
            // No data from this page is handed on; the new-house flow starts from its own state.
            CoreMethods.PushPageModel<PageModels.HouseSource.AddNewHouseSource.RealEstateInfoPageModel>(Animate);
        }

        /// <summary>
        /// Sort options depend on the tab: the price keys are SalePrice for sale and RentPrice for
        /// rent. SortFlag true means descending, which pairs "高到低" with true.
        /// </summary>
        public void SequenceList()
        {
            // The constructor calls this while second_rent still has its default 0, so the sale
            // keys are built first; each tab switch rebuilds the list after setting second_rent.
            if (this.second_rent == 0)
            {
                // The first entry carries an empty Key, which ResidentialScreening copies into
                // ColumnName like any other key when that entry is the selected sort.
                this.SortList = new ObservableCollection<MoreFilter>()
                {
                    new MoreFilter { Title = "默认排序", Key = "", SortFlag = true },
                    new MoreFilter { Title = "总价由高到低", Key = "SalePrice", SortFlag = true },
                    new MoreFilter { Title = "总价由低到高", Key = "SalePrice", SortFlag = false },
                    new MoreFilter { Title = "面积由大到小", Key = "ConstructionArea", SortFlag = true },
                    new MoreFilter { Title = "有图优先", Key = "IsHavingImage", SortFlag = true }
                };
            }
            else
            {
                // Only the price key differs from the sale list; titles and the area and image
                // keys are the same.
                this.SortList = new ObservableCollection<MoreFilter>()
                {
                    new MoreFilter { Title = "默认排序", Key = "", SortFlag = true },
                    new MoreFilter { Title = "总价由高到低", Key = "RentPrice", SortFlag = true },
                    new MoreFilter { Title = "总价由低到高", Key = "RentPrice", SortFlag = false },
                    new MoreFilter { Title = "面积由大到小", Key = "ConstructionArea", SortFlag = true },
                    new MoreFilter { Title = "有图优先", Key = "IsHavingImage", SortFlag = true }
                };
            }
        }

        /// <summary>
        /// Tapping the sort backdrop closes the sort list and its backdrop. It also closes the
        /// filter layout.
        /// </summary>
        private void SequenceBg(object obj)
        {
            // The individual dropdown flags such as isResidential are left as they are, so only
            // the hidden container keeps them off screen.
            this.SortListVisible = false;
            this.isSequenceBg = false;
            this.isSequenceBgLayout = false;
            this.isFilterLayout = false;
        }

        private void Sequence(object obj)
        {
            // Opens the sort list without touching the filter dropdown flags.
            this.SortListVisible = true;
            this.isSequenceBg = true;
            this.isSequenceBgLayout = true;
        }

        private void CustomePrice()
        {
            // The overlays close first, so the entry panel is dismissed even when the range is
            // rejected below, and the user has to reopen the price tab to correct it.
            this.IsFooterShow = false;
            this.isTotalPrice = false;
            this.isCustome = false;
            this.isTransparentBg = false;
            this.isFilterLayout = false;

            // second_rent 0 writes the sale bounds; any other value falls through to the rental
            // bounds below.
            if (second_rent == 0)
            {
                // The page's TextChanged handlers keep the text whole digits of at most nine, so
                // int.Parse gets a number. Empty, blank or null text leaves the previous bound in
                // place rather than clearing it.
                if (!string.IsNullOrWhiteSpace(this.LowPriceText))
                    this.realty_Input.StartSaleSumPrice = int.Parse(this.LowPriceText); 
                if (!string.IsNullOrWhiteSpace(this.HighPriceText))
                    this.realty_Input.EndSaleSumPrice = int.Parse(this.HighPriceText);

                // Nullable comparison: when either bound is null the '>' is false, so the alert
                // fires only when both bounds are set and the lower one exceeds the upper one. A
                // bound left blank keeps whatever value realty_Input already held.
                if (this.realty_Input.StartSaleSumPrice > this.realty_Input.EndSaleSumPrice && this.realty_Input.StartSaleSumPrice != null && this.realty_Input.EndSaleSumPrice != null)
                {
                    this.CoreMethods.DisplayAlert("", "自定义价格最小值不能大于最大值", "确定");
                    return;
                }
                // Load 1 shows the refresh spinner, and page index 0 requests the first page with
                // the new bounds.
                GetSecondHouse(1, 0);
                return;
            }

            // Rental bounds follow the same rules in 元: for example, LowPriceText "2000" and
            // HighPriceText "5000" give StartRentSumPrice 2000 and EndRentSumPrice 5000.
            if (!string.IsNullOrWhiteSpace(this.LowPriceText))
                this.realty_Input.StartRentSumPrice = int.Parse(this.LowPriceText);
            if (!string.IsNullOrWhiteSpace(this.HighPriceText))
                this.realty_Input.EndRentSumPrice = int.Parse(this.HighPriceText);

            // Null checks and ordering match the sale branch; an inverted rental range shows the
            // same alert and skips the reload.
            if (this.realty_Input.StartRentSumPrice > this.realty_Input.EndRentSumPrice && this.realty_Input.StartRentSumPrice != null && this.realty_Input.EndRentSumPrice != null)
            {
                this.CoreMethods.DisplayAlert("", "自定义价格最小值不能大于最大值", "确定");
                return;
            }
            GetRentalHouse(1, 0);
        }

        /// <summary>
        /// Tapping the filter backdrop closes every dropdown and the custom price entry without
        /// changing any criteria.
        /// </summary>
        private void TransparentBg(object obj)
        {
            // Only visibility changes here; realty_Input keeps every filter and no reload runs.
            this.isTransparentBg = false;
            this.isResidential = false;
            this.isHouseType = false;
            this.isTotalPrice = false;
            this.isArea = false;
            this.isCustome = false;
            this.isFilterLayout = false;
        }

        /// <summary>
        /// Loads the sale filter definitions and rebuilds the dropdowns. name_value is the label to
        /// highlight, index chooses what is rebuilt (0 every list, 1 room, 2 price, 3 area), and
        /// isLoad 0 shows the busy indicator while any other value shows the refresh spinner. On
        /// success neither indicator is stopped here; the GetSecondHouse call each caller makes
        /// next stops them. Any exception is swallowed after stopping both.
        /// </summary>
        public async Task GetSecondScreening(string name_value, int index, int isLoad)
        {
            try
            {
                // Offline, nothing is shown or rebuilt: lists the caller did not clear keep their
                // previous rows.
                bool isConnected = await CheckNetWork();
                if (isConnected)
                {
                    if (isLoad == 0)
                        ShowBusyIndicator("加载中");
                    else
                        this.SecondIsRefresh = true;

                    // The definitions are requested again on every call, including price-only and
                    // area-only rebuilds.
                    var Screening = await this._myHouseService.GetSecondScreening();

                    GetMySecondHandHouseFilterDto house_dto = Screening;

                    // One instance is inserted into all four Price lists; only its High is set,
                    // and Low keeps its default.
                    SecondHandHouseSalesPriceDto price = new SecondHandHouseSalesPriceDto();

                    // High = 0 is the marker the builders check at i == 0 before emitting the "不限"
                    // row. Any other value there suppresses that row.
                    price.High = 0;

                    // The price rows are positional. A placeholder with High = 0 is inserted at
                    // index 0 of every category so that row 0 becomes "不限". SecondSelectedItem and
                    // RentalSelectedItem then treat index 1 as "below X" and index 2 onward as
                    // "Low-High". Removing this insert would shift every label by one row.
                    house_dto.filter[0].Price.Insert(0, price);
                    house_dto.filter[1].Price.Insert(0, price);
                    house_dto.filter[2].Price.Insert(0, price);
                    // Indexes 0 to 3 are dereferenced before the later 'filter.Count == 4' check.
                    // A response with fewer categories throws here, and the catch below swallows
                    // it.
                    house_dto.filter[3].Price.Insert(0, price);

                    HouseConstructionAreaDto area = new HouseConstructionAreaDto();
                    area.Value = "不限";
                    // The same "不限" object is inserted into all four ConstructionArea lists.
                    // AreaScreening matches this Value text and then clears both area bounds.
                    house_dto.filter[0].ConstructionArea.Insert(0, area);
                    house_dto.filter[1].ConstructionArea.Insert(0, area);
                    house_dto.filter[2].ConstructionArea.Insert(0, area);
                    house_dto.filter[3].ConstructionArea.Insert(0, area);

                    // The room placeholder keeps its default Key; HouseTypeScreening skips 不限
                    // during its key lookup, so that Key never reaches realty_Input.
                    HouseSKeyDto husekey = new HouseSKeyDto();

                    husekey.Value = "不限";
                    // Only the first two categories get a "不限" room row. The third and fourth are
                    // never given a room-type list in this method's own branching.
                    house_dto.filter[0].RoomType.Insert(0, husekey);
                    house_dto.filter[1].RoomType.Insert(0, husekey);

                    // index 0 means a category change, so every dropdown is rebuilt from scratch.
                    // Other indexes rebuild only the one list that the caller cleared beforehand.
                    if (index == 0)
                    {
                        // Replacing the collections, rather than clearing them, raises
                        // PropertyChanged, so bound dropdowns pick up the new instances before
                        // rows are appended.
                        this.ResidentialList = new ObservableCollection<ResidentialListValue>();
                        this.HouseTypeList = new ObservableCollection<HouseTypeListValue>();
                        this.TotalPriceList = new ObservableCollection<TotalPriceListValue>();
                        this.AreaList = new ObservableCollection<AreaListValue>();
                    }

                    // Only a response with exactly four categories is applied; any other count
                    // leaves the collections as they stand.
                    if (house_dto != null && house_dto.filter.Count == 4)
                    {
                        // Refreshed on every successful call so that HouseTypeScreening, which
                        // continues right after this await, resolves labels against the latest
                        // keys.
                        second_residential = house_dto.filter[0].RoomType;
                        second_villa = house_dto.filter[1].RoomType;

                        if (index == 0)
                        {
                            foreach (var item in house_dto.filter)
                            {
                                // On a category change name_value is the tapped category, so that
                                // row is drawn orange on grey; SecondHanse passes 住宅, so that row
                                // starts highlighted.
                                if (name_value == item.Name)
                                {
                                    ResidentialScreeningLoding(item.Name, Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
                                }
                                else
                                {
                                    ResidentialScreeningLoding(item.Name, UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
                                }
                            }

                            if (this.ResidentialList != null)
                            {
                                // Each dropdown row is laid out at 45 units, so the height is
                                // Count * 45. For example, 4 categories give 180.
                                this.ResidentialHeight = this.ResidentialList.Count * 45;
                            }
                        }

                        // _residential holds the category label chosen last. It must equal one of
                        // the four names exactly, otherwise no sub-list is rebuilt.
                        if (_residential == "住宅")
                        {
                            // Categories are paired with response positions here (住宅 0, 别墅 1, 商铺
                            // 2, 写字楼 3), while SecondSelectedItem picks its branch from item.Name,
                            // so the rows built are those of whichever category sits at that
                            // position.
                            SecondSelectedItem(house_dto.filter[0], name_value, index);
                        }

                        if (_residential == "别墅")
                        {
                            SecondSelectedItem(house_dto.filter[1], name_value, index);
                        }

                        if (_residential == "商铺")
                        {
                            SecondSelectedItem(house_dto.filter[2], name_value, index);
                        }

                        if (_residential == "写字楼")
                        {
                            SecondSelectedItem(house_dto.filter[3], name_value, index);
                        }
                    }
                }
            }
            catch
            {
                // Both indicators stop; the dropdowns keep whatever rows were appended before the
                // exception.
                this.SecondIsRefresh = false;
                HideBusyIndicator();
            }
        }

		/// <summary>
		/// Rental counterpart of GetSecondScreening: same parameters, the same 不限 price and area
		/// placeholders, the same indicator handling and swallowing of failures, with
		/// RentalSelectedItem building the rows.
		/// </summary>
		public async Task GetRentalScreening(string name_value, int index, int isLoad)
		{
			try
			{
				bool isConnected = await CheckNetWork();
				if (isConnected)
				{
					if (isLoad == 0)
						ShowBusyIndicator("加载中");
					else
						this.RentIsRefresh = true;
					// Rental definitions come from their own service call, so the sale and rental
					// price rows are built from separate lists.
					var Screening = await this._myHouseService.GetRentalScreening();

					GetMyRentalHouseFilterDto house_dto = Screening;

					// Rental price rows use their own DTO type, but the High = 0 placeholder plays
					// the same role at row 0.
					RentalHouseSalesPriceDto price = new RentalHouseSalesPriceDto();

					price.High = 0;

                    house_dto.filter[0].Price.Insert(0, price);
                    house_dto.filter[1].Price.Insert(0, price);
                    house_dto.filter[2].Price.Insert(0, price);
                    house_dto.filter[3].Price.Insert(0, price);

					// The area placeholder is one object shared by all four rental categories and
					// is matched by its 不限 text in AreaScreening.
					HouseConstructionAreaDto area = new HouseConstructionAreaDto();
					area.Value = "不限";

                    house_dto.filter[0].ConstructionArea.Insert(0, area);
                    house_dto.filter[1].ConstructionArea.Insert(0, area);
                    house_dto.filter[2].ConstructionArea.Insert(0, area);
                    house_dto.filter[3].ConstructionArea.Insert(0, area);


                    // The rental path mirrors GetSecondScreening, except that no "不限" room row is
                    // inserted. The rental RoomType lists are used exactly as the service returns
                    // them.
                    if (index == 0)
                    {
                        // As on the sale side, a category change starts all four dropdowns from
                        // new empty collections.
                        this.ResidentialList = new ObservableCollection<ResidentialListValue>();
                        this.HouseTypeList = new ObservableCollection<HouseTypeListValue>();
                        this.TotalPriceList = new ObservableCollection<TotalPriceListValue>();
                        this.AreaList = new ObservableCollection<AreaListValue>();
                    }

                    if (house_dto != null && house_dto.filter.Count == 4)
                    {
                        // The rental room lists are kept, but HouseTypeScreening only looks up
                        // room keys in second_residential.
                        rental_residential = house_dto.filter[0].RoomType;
                        rental_villa = house_dto.filter[1].RoomType;

                        if (index == 0)
                        {
                            // Highlights the tapped category, or 住宅 on the initial RentalHouse
                            // load.
                            foreach (var item in house_dto.filter)
							{
								if (name_value == item.Name)
								{
                                    ResidentialScreeningLoding(item.Name, Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
								}
								else
								{
                                    ResidentialScreeningLoding(item.Name, UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
								}
							}

                            if (this.ResidentialList != null)
                            {
                                // Category dropdown height, recomputed only when the categories
                                // themselves are rebuilt.
                                this.ResidentialHeight = this.ResidentialList.Count * 45;
                            }
						}

                        if (_residential == "住宅")
                        {
                            // The same position-to-name pairing as the sale side, handing the
                            // category at each position to RentalSelectedItem.
                            RentalSelectedItem(house_dto.filter[0], name_value, index);
                        }

                        if (_residential == "别墅")
                        {
                            RentalSelectedItem(house_dto.filter[1], name_value, index);
                        }

                        if (_residential == "商铺")
                        {
                            RentalSelectedItem(house_dto.filter[2], name_value, index);
                        }

                        if (_residential == "写字楼")
                        {
                            RentalSelectedItem(house_dto.filter[3], name_value, index);
                        }
					}
				}
			
			}
			catch 
			{
                // Both rental indicators stop; each caller still goes on to its GetRentalHouse
                // call afterwards, since the exception doesn't reach it.
                this.RentIsRefresh = false;
				HideBusyIndicator();
			}
		}

		/// <summary>
		/// This method rebuilds the dropdown contents for one sale category. index 0 fills room,
		/// price and area together. Indexes 1, 2 and 3 refill only room, price or area
		/// respectively. name_value is the label to highlight, shown in orange on grey.
		/// </summary>
		private void SecondSelectedItem(MyHouseFilterDto item, string name_value, int index)
		{
            // price_list and area_list are replaced on every call. The screening handlers read
            // them right after the await to map the tapped label back to numeric bounds.
            price_list = new List<HousePrice>();
            area_list = new List<HouseConstructionAreaDto>();

			// Each category name has its own block, so a name other than the four listed builds no
			// rows and leaves price_list and area_list empty.
			if (item.Name == "住宅")
			{
                // index 0 follows a category change and builds room, price and area rows in one
                // pass; the caller has already replaced all four collections.
                if (index == 0)
				{
					// Room rows are built in server order with the inserted 不限 first. On a
					// category change name_value is the category label, so unless a room label
					// equals it, every room row is drawn black on transparent.
					foreach (var home in item.RoomType)
					{
						if (name_value == home.Value)
						{
                            HouseTypeScreeningLoding(home.Value, Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
						}
						else
						{
                            HouseTypeScreeningLoding(home.Value, UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
						}
					}

                    if (this.HouseTypeList != null)
                    {
                        // Recomputed right after the rows are appended, so the dropdown opens at
                        // the height of the new rows.
                        this.HouseTypeHeight = this.HouseTypeList.Count * 45;
                    }
		
					// Rows are emitted by position: 0 is the placeholder, 1 the lowest band and 2
					// onward the ranged bands.
					for (int i = 0;i < item.Price.Count;i++)
					{
						// This assignment is overwritten inside TotalPriceScreeningLoding. Only
						// the instance created there is added to the list.
						_TotalPrice = new TotalPriceListValue();
						if (i == 0)
						{
							// Row 0 is drawn only when its High is 0, which the inserted
							// placeholder provides; its label and null bounds come from
							// TotalPriceScreeningLoding, not from this row's values.
							if (item.Price[i].High == 0)
							{
                                TotalPriceScreeningLoding(0, item.Price[i].High, i, "不限", "",UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
							}
						}
						else if (i == 1)
						{
							// Row 1 of a residential sale is matched against "<High>万以下". The
							// villa, shop and office branches compare against "<High>万" instead.
							// Given the labels that TotalPriceScreeningLoding builds ("…以下"), only
							// this form can ever match a tapped row.
							if (name_value == item.Price[i].High + "万以下")
							{
                                // Example: High 100 gives the row text 100万以下 and a price_list
                                // entry with Low 0 and High 100, so tapping it later sets the sale
                                // range 0 to 100.
                                TotalPriceScreeningLoding(0, item.Price[i].High, i, item.Price[i].High + "万", "", Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
							}
							else
							{
                                TotalPriceScreeningLoding(0, item.Price[i].High, i, item.Price[i].High + "万", "",  UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
							}
						}
						else
						{
							// Ranged rows highlight when name_value equals "<Low>万-<High>万". For
							// example, Low 100 and High 200 give "100万-200万".
							if (name_value == item.Price[i].Low + "万-" + item.Price[i].High + "万")
							{
                                // Example: Low 300 and High 500 give the row text 300万-500万 with
                                // those bounds; a High of 999999999 is shown as Low万以上 instead.
                                TotalPriceScreeningLoding(item.Price[i].Low, item.Price[i].High, i, item.Price[i].Low + "万", item.Price[i].High + "万", Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
							}
							else
							{
                                TotalPriceScreeningLoding(item.Price[i].Low, item.Price[i].High, i, item.Price[i].Low + "万", item.Price[i].High + "万", UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
							}
						}
					}

                    if (this.TotalPriceList != null)
                    {
                        // The height follows the rows actually appended; if row 0 has a High other
                        // than 0 it is skipped and the list is one row shorter.
                        this.TotalPriceHeight = this.TotalPriceList.Count * 45;
                    }

                    // area_list keeps a reference to the server list, which already has "不限" at
                    // its head, so AreaScreening can read the Low/High of the tapped entry.
                    area_list = item.ConstructionArea;

					// Area rows show the server Value text unchanged, so AreaScreening can match a
					// tapped row back to its entry by that same text.
					foreach (var five in item.ConstructionArea)
					{
						if (name_value == five.Value)
						{
                            AreaScreeningLoding(five.Value, Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
						}
						else
						{
                            AreaScreeningLoding(five.Value, UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
						}
					}	

					if (this.AreaList != null)
                    {
                        this.AreaHeight = this.AreaList.Count * 45;
                    }
				}
				else
				{
					// Indexes 1 to 3 rebuild a single list; the handler cleared that collection
					// before awaiting, and the other dropdowns keep their rows and highlights.
					if (index == 1)
					{
						foreach (var six in item.RoomType)
						{
							if (name_value == six.Value)
							{
                                HouseTypeScreeningLoding(six.Value, Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
							}
							else
							{
                                HouseTypeScreeningLoding(six.Value, UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
							}
						}

                        if (this.HouseTypeList != null)
                        {
                            this.HouseTypeHeight = this.HouseTypeList.Count * 45;
                        }
					}

					// Price-only rebuild after a price tap. name_value is the tapped label, so the
					// matching band is highlighted, and price_list is refilled here before
					// TotalPriceScreening reads it.
					if (index == 2)
					{
						for (int i = 0; i < item.Price.Count; i++)
						{
							_TotalPrice = new TotalPriceListValue();
							if (i == 0)
							{
								// When only the price list is rebuilt, "不限" has to be highlighted
								// explicitly. With index 0 it is always drawn unselected.
								if (name_value == "不限")
								{
									if (item.Price[i].High == 0)
									{
                                        TotalPriceScreeningLoding(0, item.Price[i].High, i, "不限", "", Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
									}	
								}
								else
								{
									if (item.Price[i].High == 0)
									{
                                        TotalPriceScreeningLoding(0, item.Price[i].High, i, "不限", "",  UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
									}	
								}
							}
							else if (i == 1)
							{
                                // Tapped lowest-band labels read X万以下, for example 100万以下, which
                                // is the text compared here.
                                if (name_value == item.Price[i].High + "万以下")
								{
                                    TotalPriceScreeningLoding(0, item.Price[i].High, i, item.Price[i].High + "万", "", Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
								}
								else
								{
                                    TotalPriceScreeningLoding(0, item.Price[i].High, i, item.Price[i].High + "万", "", UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
								}
							}
							else
							{
								// Example: a tap on 300万-500万 highlights the row with Low 300 and
								// High 500.
								if (name_value == item.Price[i].Low + "万-" + item.Price[i].High + "万")
								{
                                    TotalPriceScreeningLoding(item.Price[i].Low, item.Price[i].High, i, item.Price[i].Low + "万", item.Price[i].High + "万", Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
								}
								else
								{
                                    TotalPriceScreeningLoding(item.Price[i].Low, item.Price[i].High, i, item.Price[i].Low + "万", item.Price[i].High + "万", UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
								}
							}
						}

                        if (this.TotalPriceList != null)
                        {
                            this.TotalPriceHeight = this.TotalPriceList.Count * 45;
                        }
					}

					// Area-only rebuild: area_list is pointed at the server list again because the
					// start of this method replaced it with an empty one.
					if (index == 3)
					{
                        area_list = item.ConstructionArea;
						foreach (var five in item.ConstructionArea)
						{
							if (name_value == five.Value)
							{
                                AreaScreeningLoding(five.Value, Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
							}
							else
							{
                                AreaScreeningLoding(five.Value, UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
							}
						}

                        if (this.AreaList != null)
                        {
                            this.AreaHeight = this.AreaList.Count * 45;
                        }
					}
				}
			}

            // Villas build room, price and area rows the same way as 住宅 apart from the lowest-band
            // comparison.
            if (item.Name == "别墅")
			{
                if (index == 0)
				{
					// Villa room rows also start with the inserted 不限, since GetSecondScreening
					// prepends it to the second category as well.
					foreach (var home in item.RoomType)
					{
						if (name_value == home.Value)
						{
                            HouseTypeScreeningLoding(home.Value, Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
						}
						else
						{
                            HouseTypeScreeningLoding(home.Value, UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
						}
					}

                    if (this.HouseTypeList != null)
                    {
                        this.HouseTypeHeight = this.HouseTypeList.Count * 45;
                    }

					for (int i = 0;i < item.Price.Count;i++)
					{
						_TotalPrice = new TotalPriceListValue();
						if (i == 0)
						{
							if (item.Price[i].High == 0)
							{
                                TotalPriceScreeningLoding(0, item.Price[i].High, i, "不限", "", UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
							}
						}
						else if (i == 1)
						{
							if (name_value == item.Price[i].High + "万")
							{
                                TotalPriceScreeningLoding(0, item.Price[i].High, i, item.Price[i].High + "万", "", Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
							}
							else
							{
                                TotalPriceScreeningLoding(0, item.Price[i].High, i, item.Price[i].High + "万", "",  UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
							}
						}
						else
						{
							if (name_value == item.Price[i].Low + "万-" + item.Price[i].High + "万")
							{
                                TotalPriceScreeningLoding(item.Price[i].Low, item.Price[i].High, i, item.Price[i].Low + "万", item.Price[i].High + "万", Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
							}
							else
							{
                                TotalPriceScreeningLoding(item.Price[i].Low, item.Price[i].High, i, item.Price[i].Low + "万", item.Price[i].High + "万", UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
							}
						}
					}

                    if (this.TotalPriceList != null)
                    {
                        this.TotalPriceHeight = this.TotalPriceList.Count * 45;
                    }

                    // area_list now refers to the villa ConstructionArea list for AreaScreening's
                    // lookup.
                    area_list = item.ConstructionArea;
					foreach (var five in item.ConstructionArea)
					{
						if (name_value == five.Value)
						{
                            AreaScreeningLoding(five.Value, Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
						}
						else
						{
                            AreaScreeningLoding(five.Value, UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
						}
					}

                    if (this.AreaList != null)
                    {
                        this.AreaHeight = this.AreaList.Count * 45;
                    }

				}
				else
				{
					if (index == 1)
					{
						foreach (var six in item.RoomType)
						{
							if (name_value == six.Value)
							{
                                HouseTypeScreeningLoding(six.Value, Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
							}
							else
							{
                                HouseTypeScreeningLoding(six.Value, UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
							}
						}

						if (this.HouseTypeList != null)
                        {
                            this.HouseTypeHeight = this.HouseTypeList.Count * 45;
                        }
					}

					// Price-only rebuild for villas, with the explicit 不限 highlight and the X万
					// form for row 1.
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
                                        TotalPriceScreeningLoding(0, item.Price[i].High, i, "不限", "", Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
									}	
								}
								else
								{
									if (item.Price[i].High == 0)
									{
                                        TotalPriceScreeningLoding(0, item.Price[i].High, i, "不限", "", UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
									}	
								}
							}
							else if (i == 1)
							{
                                if (name_value == item.Price[i].High + "万")
								{
                                    TotalPriceScreeningLoding(0, item.Price[i].High, i, item.Price[i].High + "万", "", Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
								}
								else
								{
                                    TotalPriceScreeningLoding(0, item.Price[i].High, i, item.Price[i].High + "万", "", UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
								}
							}
							else
							{
								if (name_value == item.Price[i].Low + "万-" + item.Price[i].High + "万")
								{
                                    TotalPriceScreeningLoding(item.Price[i].Low, item.Price[i].High, i, item.Price[i].Low + "万", item.Price[i].High + "万", Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
								}
								else
								{
                                    TotalPriceScreeningLoding(item.Price[i].Low, item.Price[i].High, i, item.Price[i].Low + "万", item.Price[i].High + "万", UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
								}
							}
						}

                        if (this.TotalPriceList != null)
                        {
                            this.TotalPriceHeight = this.TotalPriceList.Count * 45;
                        }
					}
					// Area-only rebuild for villas, refreshing area_list first.
					if (index == 3)
					{
                        area_list = item.ConstructionArea;
						foreach (var five in item.ConstructionArea)
						{
							if (name_value == five.Value)
							{
                                AreaScreeningLoding(five.Value, Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
							}
							else
							{
                                AreaScreeningLoding(five.Value, UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
							}
						}
						
                        if (this.AreaList != null)
                        {
                            this.AreaHeight = this.AreaList.Count * 45;
                        }
					}
				}
			}

            // Shops and offices have no room-type filter on a category change, so index 0 builds
            // only price and area. The index 1 branch below still iterates RoomType if it is
            // reached.
            if (item.Name == "商铺")
			{
                // The room dropdown stays the empty collection created by GetSecondScreening, and
                // HouseTypeHeight keeps its previous value; FilterSelect doesn't open the room tab
                // for this category.
                if (index == 0)
				{
					for (int i = 0;i < item.Price.Count;i++)
					{
						_TotalPrice = new TotalPriceListValue();
						if (i == 0)
						{
							if (item.Price[i].High == 0)
							{
                                TotalPriceScreeningLoding(0, item.Price[i].High, i, "不限", "", UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
							}
						}
						else if (i == 1)
						{
							if (name_value == item.Price[i].High + "万")
							{
                                TotalPriceScreeningLoding(0, item.Price[i].High, i, item.Price[i].High + "万", "", Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
							}
							else
							{
                                TotalPriceScreeningLoding(0, item.Price[i].High, i, item.Price[i].High + "万", "", UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
							}
						}
						else
						{
							if (name_value == item.Price[i].Low + "万-" + item.Price[i].High + "万")
							{
                                TotalPriceScreeningLoding(item.Price[i].Low, item.Price[i].High, i, item.Price[i].Low + "万", item.Price[i].High + "万", Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
							}
							else
							{
                                TotalPriceScreeningLoding(item.Price[i].Low, item.Price[i].High, i, item.Price[i].Low + "万", item.Price[i].High + "万", UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
							}
						}
					}

                    if (this.TotalPriceList != null)
                    {
                        this.TotalPriceHeight = this.TotalPriceList.Count * 45;
                    }

					// Shop area rows are built and referenced the same way as for the other
					// categories.
					area_list = item.ConstructionArea;
					foreach (var five in item.ConstructionArea)
					{
						if (name_value == five.Value)
						{
                            AreaScreeningLoding(five.Value, Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
						}
						else
						{
                            AreaScreeningLoding(five.Value, UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
						}
					}
					if (this.AreaList != null)
                    {
                        this.AreaHeight = this.AreaList.Count * 45;
                    }
				}
				else
				{
					if (index == 1)
					{
						foreach (var six in item.RoomType)
						{
							if (name_value == six.Value)
							{
                                HouseTypeScreeningLoding(six.Value, Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
							}
							else
							{
                                HouseTypeScreeningLoding(six.Value, UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
							}
						}

						if (this.HouseTypeList != null)
                        {
                            this.HouseTypeHeight = this.HouseTypeList.Count * 45;
                        }
					}

					// Price-only rebuild for shops, with the same row rules as the index 0 pass
					// plus the explicit 不限 highlight.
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
                                        TotalPriceScreeningLoding(0, item.Price[i].High, i, "不限", "", Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
									}	
								}
								else
								{
									if (item.Price[i].High == 0)
									{
                                        TotalPriceScreeningLoding(0, item.Price[i].High, i, "不限", "", UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
									}	
								}
							}
							else if (i == 1)
							{
                                if (name_value == item.Price[i].High + "万")
								{
                                    TotalPriceScreeningLoding(0, item.Price[i].High, i, item.Price[i].High + "万", "", Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
								}
								else
								{
                                    TotalPriceScreeningLoding(0, item.Price[i].High, i, item.Price[i].High + "万", "",  UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
								}
							}
							else
							{
								if (name_value == item.Price[i].Low + "万-" + item.Price[i].High + "万")
								{
                                    TotalPriceScreeningLoding(item.Price[i].Low, item.Price[i].High, i, item.Price[i].Low + "万", item.Price[i].High + "万", Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
								}
								else
								{
                                    TotalPriceScreeningLoding(item.Price[i].Low, item.Price[i].High, i, item.Price[i].Low + "万", item.Price[i].High + "万", UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
								}
							}
						}

                        if (this.TotalPriceList != null)
                        {
                            this.TotalPriceHeight = this.TotalPriceList.Count * 45;
                        }
					}
					if (index == 3)
					{
                        area_list = item.ConstructionArea;
						foreach (var five in item.ConstructionArea)
						{
							if (name_value == five.Value)
							{
                                AreaScreeningLoding(five.Value, Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
							}
							else
							{
                                AreaScreeningLoding(five.Value, UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
							}
						}
							
                        if (this.AreaList != null)
                        {
                            this.AreaHeight = this.AreaList.Count * 45;
                        }
					}
				}
			}

            if (item.Name == "写字楼")
			{
                // Offices mirror shops: price and area rows only, with the room dropdown left
                // empty.
                if (index == 0)
				{
					for (int i = 0;i < item.Price.Count;i++)
					{
						_TotalPrice = new TotalPriceListValue();
						if (i == 0)
						{
							if (item.Price[i].High == 0)
							{
                                TotalPriceScreeningLoding(0, item.Price[i].High, i, "不限", "", UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
							}
						}
						else if (i == 1)
						{
							if (name_value == item.Price[i].High +"万")
							{
                                TotalPriceScreeningLoding(0, item.Price[i].High, i, item.Price[i].High + "万", "", Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
							}
							else
							{
                                TotalPriceScreeningLoding(0, item.Price[i].High, i, item.Price[i].High + "万", "",  UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
							}
						}
						else
						{
							if (name_value == item.Price[i].Low +  "万-"  + item.Price[i].High + "万")
							{
                                TotalPriceScreeningLoding(item.Price[i].Low, item.Price[i].High, i, item.Price[i].Low + "万", item.Price[i].High + "万", Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
							}
							else
							{
                                TotalPriceScreeningLoding(item.Price[i].Low, item.Price[i].High, i, item.Price[i].Low + "万", item.Price[i].High + "万", UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
							}
						}
					}

                    if (this.TotalPriceList != null)
                    {
                        this.TotalPriceHeight = this.TotalPriceList.Count * 45;
                    }
					// area_list refers to the office ConstructionArea list afterwards.
					area_list = item.ConstructionArea;
					foreach (var five in item.ConstructionArea)
					{
						if (name_value == five.Value)
						{
                            AreaScreeningLoding(five.Value, Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
						}
						else
						{
                            AreaScreeningLoding(five.Value, UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
						}
					}

                    if (this.AreaList != null)
                    {
                        this.AreaHeight = this.AreaList.Count * 45;
                    }
				}
				else
				{
					if (index == 1)
					{
						foreach (var six in item.RoomType)
						{
							if (name_value == six.Value)
							{
                                HouseTypeScreeningLoding(six.Value, Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
							}
							else
							{
                                HouseTypeScreeningLoding(six.Value, UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
							}
						}

						if (this.HouseTypeList != null)
                        {
                            this.HouseTypeHeight = this.HouseTypeList.Count * 45;
                        }
					}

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
                                        TotalPriceScreeningLoding(0, item.Price[i].High, i, "不限", "", Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
									}	
								}
								else
								{
									if (item.Price[i].High == 0)
									{
                                        TotalPriceScreeningLoding(0, item.Price[i].High, i, "不限", "", UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
									}	
								}
							}
							else if (i == 1)
							{
								if (name_value == item.Price[i].High + "万")
								{
                                    TotalPriceScreeningLoding(0, item.Price[i].High, i, item.Price[i].High + "万", "", Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
								}
								else
								{
                                    TotalPriceScreeningLoding(0, item.Price[i].High, i, item.Price[i].High + "万", "", UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
								}
							}
							else
							{
								if (name_value == item.Price[i].Low + "万-" + item.Price[i].High + "万")
								{
                                    TotalPriceScreeningLoding(item.Price[i].Low, item.Price[i].High, i, item.Price[i].Low + "万", item.Price[i].High + "万", Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
								}
								else
								{
                                    TotalPriceScreeningLoding(item.Price[i].Low, item.Price[i].High, i, item.Price[i].Low + "万", item.Price[i].High + "万", UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
								}
							}
						}

                        if (this.TotalPriceList != null)
                        {
                            this.TotalPriceHeight = this.TotalPriceList.Count * 45;
                        }
					}

					// Area-only rebuild for offices, refreshing area_list first.
					if (index == 3)
					{
                        area_list = item.ConstructionArea;
						foreach (var five in item.ConstructionArea)
						{
							if (name_value == five.Value)
							{
                                AreaScreeningLoding(five.Value, Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
							}
							else
							{
                                AreaScreeningLoding(five.Value, UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
							}
						}

                        if (this.AreaList != null)
                        {
                            this.AreaHeight = this.AreaList.Count * 45;
                        }
					}
				}
			}
		}

		/// <summary>
		/// This is the rental counterpart of SecondSelectedItem. Labels use 元 instead of 万, and row
		/// 1 is matched against "&lt;High&gt;元以下" in every category.
		/// </summary>
		private void RentalSelectedItem(MyRentalFilterDto item, string name_value, int index)
		{
            // Both numeric lists start empty for this call, as in SecondSelectedItem.
            price_list = new List<HousePrice>();

            area_list = new List<HouseConstructionAreaDto>();

			// Rental 住宅 builds room, price and area rows in one pass on index 0; its room rows are
			// the server's own, without a 不限 entry.
			if (item.Name == "住宅")
			{
                if (index == 0)
				{
					foreach (var home in item.RoomType)
					{
						if (name_value == home.Value)
						{
                            HouseTypeScreeningLoding(home.Value, Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
						}
						else
						{
                            HouseTypeScreeningLoding(home.Value, UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
						}
					}

                    if (this.HouseTypeList != null)
                    {
                        this.HouseTypeHeight = this.HouseTypeList.Count * 45;
                    }

					for (int i = 0;i < item.Price.Count;i++)
					{
						_TotalPrice = new TotalPriceListValue();
						if (i == 0)
						{
							// Row 0 is drawn from the inserted rental placeholder with High 0,
							// labelled 不限 with null bounds.
							if (item.Price[i].High == 0)
							{
                                TotalPriceScreeningLoding(0, item.Price[i].High, i, "不限", "", UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
							}
						}
						else if (i == 1)
						{
							// Concatenating with "" turns the nullable High into text. A null High
							// becomes an empty string, giving "元以下".
							string price = item.Price[i].High + "";
							if (name_value == price + "元以下")
							{
                                TotalPriceScreeningLoding(0, item.Price[i].High, i, item.Price[i].High + "元", "", Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
							}
							else
							{
                                TotalPriceScreeningLoding(0, item.Price[i].High, i, item.Price[i].High + "元", "",  UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
							}
						}
						else
						{
							// Example: Low 1000 and High 2000 give the row 1000元-2000元 and
							// price_list bounds 1000 and 2000.
							if (name_value == item.Price[i].Low + "元-" + item.Price[i].High + "元")
							{
                                TotalPriceScreeningLoding(item.Price[i].Low, item.Price[i].High, i, item.Price[i].Low + "元", item.Price[i].High + "元", Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
							}
							else
							{
                                TotalPriceScreeningLoding(item.Price[i].Low, item.Price[i].High, i, item.Price[i].Low + "元", item.Price[i].High + "元", UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
							}
						}
					}

                    if (this.TotalPriceList != null)
                    {
                        this.TotalPriceHeight = this.TotalPriceList.Count * 45;
                    }
					// area_list refers to the rental ConstructionArea list, whose first entry is
					// the shared 不限 placeholder.
					area_list = item.ConstructionArea;
					foreach (var five in item.ConstructionArea)
					{
						if (name_value == five.Value)
						{
                            AreaScreeningLoding(five.Value, Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
						}
						else
						{
                            AreaScreeningLoding(five.Value, UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
						}
					}

                    if (this.AreaList != null)
                    {
                        this.AreaHeight = this.AreaList.Count * 45;
                    }
				}
				else
				{
					if (index == 1)
					{
						foreach (var six in item.RoomType)
						{
							if (name_value == six.Value)
							{
                                HouseTypeScreeningLoding(six.Value, Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
							}
							else
							{
                                HouseTypeScreeningLoding(six.Value, UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
							}
						}

                        if (this.HouseTypeList != null)
                        {
                            this.HouseTypeHeight = this.HouseTypeList.Count * 45;
                        }
					}

					// Price-only rental rebuild after a price tap; TotalPriceScreening reads the
					// refreshed price_list once this returns.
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
                                        TotalPriceScreeningLoding(0, item.Price[i].High, i, "不限", "", Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
									}	
								}
								else
								{
									if (item.Price[i].High == 0)
									{
                                        TotalPriceScreeningLoding(0, item.Price[i].High, i, "不限", "", UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
									}	
								}
							}
							else if (i == 1)
							{
								string price = item.Price[i].High+"";
								if (name_value == price + "元以下")
								{
                                    TotalPriceScreeningLoding(0, item.Price[i].High, i, item.Price[i].High + "元", "", Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
								}
								else
								{
                                    TotalPriceScreeningLoding(0, item.Price[i].High, i, item.Price[i].High + "元", "",  UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
								}
							}
							else
							{
								if (name_value == item.Price[i].Low + "元-" + item.Price[i].High + "元")
								{
                                    TotalPriceScreeningLoding(item.Price[i].Low, item.Price[i].High, i, item.Price[i].Low + "元", item.Price[i].High + "元", Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
								}
								else
								{
                                    TotalPriceScreeningLoding(item.Price[i].Low, item.Price[i].High, i, item.Price[i].Low + "元", item.Price[i].High + "元", UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
								}
							}
						}

                        if (this.TotalPriceList != null)
                        {
                            this.TotalPriceHeight = this.TotalPriceList.Count * 45;
                        }
					}

					if (index == 3)
					{
                        area_list = item.ConstructionArea;
						foreach (var five in item.ConstructionArea)
						{
							if (name_value == five.Value)
							{
                                AreaScreeningLoding(five.Value, Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
							}
							else
							{
                                AreaScreeningLoding(five.Value, UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
							}
						}

                        if (this.AreaList != null)
                        {
                            this.AreaHeight = this.AreaList.Count * 45;
                        }
					}
				}
			}

            // Rental villas follow the rental 住宅 rules, including the X元以下 comparison for row 1.
            if (item.Name == "别墅")
			{
                if (index == 0)
				{
					foreach (var home in item.RoomType)
					{
						if (name_value == home.Value)
						{
                            HouseTypeScreeningLoding(home.Value, Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
						}
						else
						{
                            HouseTypeScreeningLoding(home.Value, UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
						}
					}

                    if (this.HouseTypeList != null)
                    {
                        this.HouseTypeHeight = this.HouseTypeList.Count * 45;
                    }

					for (int i = 0;i < item.Price.Count;i++)
					{
						_TotalPrice = new TotalPriceListValue();
						if (i == 0)
						{
							if (item.Price[i].High == 0)
							{
                                TotalPriceScreeningLoding(0, item.Price[i].High, i, "不限", "",  UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
							}
						}
						else if (i == 1)
						{
							// Example: High 3000 gives the row 3000元以下; tapping it later sets the
							// rental range 0 to 3000.
							if (name_value == item.Price[i].High + "元以下")
							{
                                TotalPriceScreeningLoding(0, item.Price[i].High, i, item.Price[i].High + "元", "", Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
							}
							else
							{
                                TotalPriceScreeningLoding(0, item.Price[i].High, i, item.Price[i].High + "元", "",  UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
							}
						}
						else
						{
							if (name_value == item.Price[i].Low + "元-" + item.Price[i].High + "元")
							{
                                TotalPriceScreeningLoding(item.Price[i].Low, item.Price[i].High, i, item.Price[i].Low + "元", item.Price[i].High + "元", Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
							}
							else
							{
                                TotalPriceScreeningLoding(item.Price[i].Low, item.Price[i].High, i, item.Price[i].Low + "元", item.Price[i].High + "元", UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
							}
						}
					}

                    if (this.TotalPriceList != null)
                    {
                        this.TotalPriceHeight = this.TotalPriceList.Count * 45;
                    }

					area_list = item.ConstructionArea;
					foreach (var five in item.ConstructionArea)
					{
						if (name_value == five.Value)
						{
                            AreaScreeningLoding(five.Value, Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
						}
						else
						{
                            AreaScreeningLoding(five.Value, UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
						}
					}

                    if (this.AreaList != null)
                    {
                        this.AreaHeight = this.AreaList.Count * 45;
                    }
				}
				else
				{
					if (index == 1)
					{
						foreach (var six in item.RoomType)
						{
							if (name_value == six.Value)
							{
                                HouseTypeScreeningLoding(six.Value, Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
							}
							else
							{
                                HouseTypeScreeningLoding(six.Value, UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
							}
						}

                        if (this.HouseTypeList != null)
                        {
                            this.HouseTypeHeight = this.HouseTypeList.Count * 45;
                        }
					}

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
                                        TotalPriceScreeningLoding(0, item.Price[i].High, i, "不限", "", Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
									}	
								}
								else
								{
									if (item.Price[i].High == 0)
									{
                                        TotalPriceScreeningLoding(0, item.Price[i].High, i, "不限", "", UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
									}	
								}
							}
							else if (i == 1)
							{
								if (name_value == item.Price[i].High + "元以下")
								{
                                    TotalPriceScreeningLoding(0, item.Price[i].High, i, item.Price[i].High + "元", "", Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
								}
								else
								{
                                    TotalPriceScreeningLoding(0, item.Price[i].High, i, item.Price[i].High + "元", "", UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
								}
							}
							else
							{
								if (name_value == item.Price[i].Low + "元-" + item.Price[i].High + "元")
								{
                                    TotalPriceScreeningLoding(item.Price[i].Low, item.Price[i].High, i, item.Price[i].Low + "元", item.Price[i].High + "元", Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
								}
								else
								{
                                    TotalPriceScreeningLoding(item.Price[i].Low, item.Price[i].High, i, item.Price[i].Low + "元", item.Price[i].High + "元", UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
								}
							}
						}

                        if (this.TotalPriceList != null)
                        {
                            this.TotalPriceHeight = this.TotalPriceList.Count * 45;
                        }
					}

					if (index == 3)
					{
                        area_list = item.ConstructionArea;
						foreach (var five in item.ConstructionArea)
						{
							if (name_value == five.Value)
							{
                                AreaScreeningLoding(five.Value, Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
							}
							else
							{
                                AreaScreeningLoding(five.Value, UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
							}
						}

                        if (this.AreaList != null)
                        {
                            this.AreaHeight = this.AreaList.Count * 45;
                        }
					}
				}
			}

            // Rental shops build only price and area rows on a category change; the room dropdown
            // stays empty.
            if (item.Name == "商铺")
			{
                if (index == 0)
				{
					for (int i = 0;i < item.Price.Count;i++)
					{
						_TotalPrice = new TotalPriceListValue();
						if (i == 0)
						{
							if (item.Price[i].High == 0)
							{
                                TotalPriceScreeningLoding(0, item.Price[i].High, i, "不限", "", UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
							}
						}
						else if (i == 1)
						{
							if (name_value == item.Price[i].High +"元以下")
							{
                                TotalPriceScreeningLoding(0, item.Price[i].High, i, item.Price[i].High + "元", "", Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
							}
							else
							{
                                TotalPriceScreeningLoding(0, item.Price[i].High, i, item.Price[i].High + "元", "",  UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
							}
						}
						else
						{
							if (name_value == item.Price[i].Low + "元-" + item.Price[i].High + "元")
							{
                                TotalPriceScreeningLoding(item.Price[i].Low, item.Price[i].High, i, item.Price[i].Low + "元", item.Price[i].High + "元", Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
							}
							else
							{
                                TotalPriceScreeningLoding(item.Price[i].Low, item.Price[i].High, i, item.Price[i].Low + "元", item.Price[i].High + "元", UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
							}
						}
					}

                    if (this.TotalPriceList != null)
                    {
                        this.TotalPriceHeight = this.TotalPriceList.Count * 45;
                    }

					// area_list refers to the shop ConstructionArea list.
					area_list = item.ConstructionArea;
					foreach (var five in item.ConstructionArea)
					{
						if (name_value == five.Value)
						{
                            AreaScreeningLoding(five.Value, Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
						}
						else
						{
                            AreaScreeningLoding(five.Value, UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
						}
					}

                    if (this.AreaList != null)
                    {
                        this.AreaHeight = this.AreaList.Count * 45;
                    }
				}
				else
				{
					if (index == 1)
					{
						foreach (var six in item.RoomType)
						{
							if (name_value == six.Value)
							{
                                HouseTypeScreeningLoding(six.Value, Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
							}
							else
							{
                                HouseTypeScreeningLoding(six.Value, UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
							}
						}

                        if (this.HouseTypeList != null)
                        {
                            this.HouseTypeHeight = this.HouseTypeList.Count * 45;
                        }
					}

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
                                        TotalPriceScreeningLoding(0, item.Price[i].High, i, "不限", "", Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
									}	
								}
								else
								{
									if (item.Price[i].High == 0)
									{
                                        TotalPriceScreeningLoding(0, item.Price[i].High, i, "不限", "", UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
									}	
								}
							}
							else if (i == 1)
							{
								if (name_value == item.Price[i].High +"元以下")
								{
                                    TotalPriceScreeningLoding(0, item.Price[i].High, i, item.Price[i].High + "元", "", Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
								}
								else
								{
                                    TotalPriceScreeningLoding(0, item.Price[i].High, i, item.Price[i].High + "元", "",  UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
								}
							}
							else
							{
								if (name_value == item.Price[i].Low + "元-" + item.Price[i].High + "元")
								{
                                    TotalPriceScreeningLoding(item.Price[i].Low, item.Price[i].High, i, item.Price[i].Low + "元", item.Price[i].High + "元", Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
								}
								else
								{
                                    TotalPriceScreeningLoding(item.Price[i].Low, item.Price[i].High, i, item.Price[i].Low + "元", item.Price[i].High + "元", UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
								}
							}
						}

                        if (this.TotalPriceList != null)
                        {
                            this.TotalPriceHeight = this.TotalPriceList.Count * 45;
                        }
					}

					if (index == 3)
					{
                        area_list = item.ConstructionArea;
						foreach (var five in item.ConstructionArea)
						{
							if (name_value == five.Value)
							{
                                AreaScreeningLoding(five.Value, Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
							}
							else
							{
                                AreaScreeningLoding(five.Value, UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
							}
						}

                        if (this.AreaList != null)
                        {
                            this.AreaHeight = this.AreaList.Count * 45;
                        }
					}
				}
			}

            // Rental offices mirror rental shops: price and area rows only.
            if (item.Name == "写字楼")
			{
                if (index == 0)
				{
					for (int i = 0;i < item.Price.Count;i++)
					{
						_TotalPrice = new TotalPriceListValue();
						if (i == 0)
						{
							if (item.Price[i].High == 0)
							{
                                TotalPriceScreeningLoding(0, item.Price[i].High, i, "不限", "", UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
							}
						}
						else if (i == 1)
						{
							if (name_value == item.Price[i].High + "元以下")
							{
                                TotalPriceScreeningLoding(0, item.Price[i].High, i, item.Price[i].High + "元", "", Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
							}
							else
							{
                                TotalPriceScreeningLoding(0, item.Price[i].High, i, item.Price[i].High + "元", "", UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
							}
						}
						else
						{
							// Ranged office rows use the X元-Y元 label form; a High of 999999999
							// turns the label into X元以上.
							if (name_value == item.Price[i].Low + "元-" + item.Price[i].High + "元")
							{
                                TotalPriceScreeningLoding(item.Price[i].Low, item.Price[i].High, i, item.Price[i].Low + "元", item.Price[i].High + "元", Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
							}
							else
							{
                                TotalPriceScreeningLoding(item.Price[i].Low, item.Price[i].High, i, item.Price[i].Low + "元", item.Price[i].High + "元", UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);

							}
						}
					}

                    if (this.TotalPriceList != null)
                    {
                        this.TotalPriceHeight = this.TotalPriceList.Count * 45;
                    }
					area_list = item.ConstructionArea;
					foreach (var five in item.ConstructionArea)
					{
						if (name_value == five.Value)
						{
                            AreaScreeningLoding(five.Value, Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
						}
						else
						{
                            AreaScreeningLoding(five.Value, UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
						}
					}

                    if (this.AreaList != null)
                    {
                        this.AreaHeight = this.AreaList.Count * 45;
                    }
				}
				else
				{
					if (index == 1)
					{
						foreach (var six in item.RoomType)
						{
							if (name_value == six.Value)
							{
                                HouseTypeScreeningLoding(six.Value, Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
							}
							else
							{
                                HouseTypeScreeningLoding(six.Value, UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
							}
						}

                        if (this.HouseTypeList != null)
                        {
                            this.HouseTypeHeight = this.HouseTypeList.Count * 45;
                        }
					}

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
                                        TotalPriceScreeningLoding(0, item.Price[i].High, i, "不限", "", Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
									}	
								}
								else
								{
									if (item.Price[i].High == 0)
									{
                                        TotalPriceScreeningLoding(0, item.Price[i].High, i, "不限", "", UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
									}	
								}
							}
							else if (i == 1)
							{
								if (name_value == item.Price[i].High + "元以下")
								{
                                    TotalPriceScreeningLoding(0, item.Price[i].High, i, item.Price[i].High + "元", "", Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
								}
								else
								{
                                    TotalPriceScreeningLoding(0, item.Price[i].High, i, item.Price[i].High + "元", "", UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
								}
							}
							else
							{
								if (name_value == item.Price[i].Low + "元-" + item.Price[i].High + "元")
								{
                                    TotalPriceScreeningLoding(item.Price[i].Low, item.Price[i].High, i, item.Price[i].Low + "元", item.Price[i].High + "元", Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
								}
								else
								{
                                    TotalPriceScreeningLoding(item.Price[i].Low, item.Price[i].High, i, item.Price[i].Low + "元", item.Price[i].High + "元", UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
								}
							}
						}

                        if (this.TotalPriceList != null)
                        {
                            this.TotalPriceHeight = this.TotalPriceList.Count * 45;
                        }
					}

					// Area-only rental office rebuild, refreshing area_list first.
					if (index == 3)
					{
                        area_list = item.ConstructionArea;
						foreach (var five in item.ConstructionArea)
						{
							if (name_value == five.Value)
							{
                                AreaScreeningLoding(five.Value, Color.FromHex("#ffa509"), Color.FromHex("#eeeeee"));
							}
							else
							{
                                AreaScreeningLoding(five.Value, UIFactory.COLOR_BLACK_FONTSIZE, Color.Transparent);
							}
						}

                        if (this.AreaList != null)
                        {
                            this.AreaHeight = this.AreaList.Count * 45;
                        }
					}
				}
			}
		}

		/// <summary>
		/// Appends one category row to ResidentialList. The list must already exist, so callers
		/// create it first, when index is 0.
		/// </summary>
		public void ResidentialScreeningLoding(string name, Color text_color, Color background_color)
		{
			// Each row is a new object assigned through _Residential, which raises PropertyChanged
			// per row; afterwards _Residential points at the last category appended.
			_Residential = new ResidentialListValue();
            _Residential.ResidentialLabelText = name;
			_Residential.ResidentialLabelTextColor = text_color;
			_Residential.ResidentialBankgroundColor = background_color;
            ResidentialList.Add(_Residential);
		}

		/// <summary>
		/// Appends one room row. HouseTypeList must already exist: GetSecondScreening or
		/// GetRentalScreening creates it for index 0, and HouseTypeScreening creates it before an
		/// index 1 rebuild.
		/// </summary>
		public void HouseTypeScreeningLoding(string value, Color text_color, Color background_color)
		{
			_HouseType = new HouseTypeListValue();
            _HouseType.HouseTypeLabelText = value ;
			_HouseType.HouseTypeLabelTextColor = text_color;
			_HouseType.HouseTypeBankgroundColor = background_color ;
            HouseTypeList.Add(_HouseType);
		}

        /// <summary>
        /// Adds one price row to both TotalPriceList (the displayed label) and price_list (the
        /// label plus numeric bounds). index selects the label form: 0 gives "不限" with null bounds,
        /// 1 gives "X以下", and 2 or more gives "X-Y". The StrPrice text must stay identical to the
        /// displayed label, because TotalPriceScreening pairs them by string equality.
        /// </summary>
        public void TotalPriceScreeningLoding(long? low, long? high, int index, string price_low, string price_high, Color text_color, Color background_color)
		{
			// New row objects on every call, so no two price_list entries share an instance.
			_TotalPrice = new TotalPriceListValue();
            _price = new HousePrice();
            // Row 0 ignores low, high and the passed labels and records 不限 with null bounds, which
            // TotalPriceScreening reads as clearing the range.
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

            // price_low already carries its unit, for example 50万, giving 50万以下; price_high is not
            // used by this branch.
            if (index == 1)
			{
				_TotalPrice.TotalPriceLabelText = price_low + "以下";
				_TotalPrice.TotalPriceLabelTextColor = text_color;
				_TotalPrice.TotalPriceBankgroundColor = background_color;
                TotalPriceList.Add(_TotalPrice);

                _price.StrPrice = price_low + "以下";
                // low is 0 for this row in every caller, so the stored range runs from 0 to high.
                _price.Low = low;
                _price.High = high;
                price_list.Add(_price);
			}

            // The sentinel check compares the unit-suffixed text, so it covers both 万 and 元 rows.
            if (index > 1)
			{
                // An upper bound of 999999999 is shown as open-ended. For example, Low 500 becomes
                // "500万以上", not "500万-999999999万".
                if (price_high == "999999999万" || price_high == "999999999元" )
                {
                    _TotalPrice.TotalPriceLabelText = price_low + "以上";
                    _price.StrPrice = price_low + "以上";
                }
                else
                {
                    _TotalPrice.TotalPriceLabelText = price_low + "-" + price_high;
                    _price.StrPrice = price_low + "-" + price_high;
                }
				
				_TotalPrice.TotalPriceLabelTextColor = text_color;
				_TotalPrice.TotalPriceBankgroundColor = background_color;
                TotalPriceList.Add(_TotalPrice);

                // Numeric bounds are stored for both label forms; an X以上 row keeps 999999999 as
                // its High.
                _price.Low = low;
                _price.High = high;
                price_list.Add(_price);
			}
        }

		/// <summary>
		/// Appends one area row with the server's Value text; AreaList must already exist, created
		/// by an index 0 screening call or by AreaScreening.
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
        /// Runs when a category is tapped. It closes the overlays, reloads the filter lists for the
        /// new category, resets the room/price/area criteria, keeps the current sort, sets
        /// RealtyType/UseType and reloads page 1.
        /// </summary>
        public async void ResidentialScreening(ResidentialListValue value)
		{
            // The dropdown closes before any await, so it disappears at once while the filter
            // definitions load.
            this.IsFooterShow = false;
            this.isResidential = false;
            this.isTransparentBg = false;
            this.isFilterLayout = false;

			if (value != null)
			{
                // _residential is updated before the await because the screening call chooses the
                // category to rebuild from it.
                this._residential = value.ResidentialLabelText;
				if (second_rent == 0)
				{
                    // Awaited so that the rebuilt lists exist before the filter header below is
                    // updated.
                    await GetSecondScreening(value.ResidentialLabelText, 0, 1);
				}
                else
                {
                    await GetRentalScreening(value.ResidentialLabelText, 0, 1);
                }

				if (value.ResidentialLabelText == "写字楼" || value.ResidentialLabelText == "商铺")
				{
                    this.clickable = value.ResidentialLabelText;
                    // Shops and offices grey out the room-type tab, and FilterSelect ignores taps
                    // on that tab unless clickable is 住宅 or 别墅.
                    this._FilterControlList[1].SelectedBackColor = Color.FromRgba(156, 156, 156, 0.8);
				}
                else
                {
                    // Other categories restore the room tab to a transparent background, undoing
                    // the grey left by an earlier shop or office choice.
                    this.clickable = value.ResidentialLabelText;
                    this._FilterControlList[1].SelectedBackColor = Color.Transparent;
                    
                }

				// _FilterControlList[1] was already indexed above without this check, so this
				// guard only protects the title update.
				if (_FilterControlList != null && _FilterControlList.Count > 2)
				{
                    // The category tab title follows the tapped label, so the header names the
                    // current category.
                    this._FilterControlList[0].Title = value.ResidentialLabelText;
				}
                // The sub-filters of the previous category can hold values that don't exist in the
                // new one, so all of them are cleared.
                realty_Input.ConstructionAreaEnd = null;
                realty_Input.ConstructionAreaStart = null;
                realty_Input.HouseTypes = null;
                realty_Input.StartSaleSumPrice = null;
                realty_Input.EndSaleSumPrice = null;
                realty_Input.StartRentSumPrice = null;
                realty_Input.EndRentSumPrice = null;

                // The sort currently flagged in SortList survives the category change; with none
                // flagged, ColumnName and SortFlag keep their earlier values.
                var customer = SortList.Where(x => x.IsSelected == true).FirstOrDefault();

                if (customer != null)
                {
                    realty_Input.ColumnName = customer.Key;
                    realty_Input.SortFlag = customer.SortFlag;
                }

                if (_residential == "住宅")
                {
                    // RealtyType and UseType codes per category: 住宅 = 1201/0, 别墅 = 1201/1, 商铺 =
                    // 1202, 写字楼 = 1203. UseType is null for the last two. Detail-line formatting
                    // in GetSecondHouse and GetRentalHouse branches on UseType.
                    realty_Input.RealtyType = 1201;
                    realty_Input.UseType = 0;
                }

                if (_residential == "别墅")
                {
                    realty_Input.RealtyType = 1201;
                    realty_Input.UseType = 1;
                }

                if (_residential == "商铺")
                {
                    realty_Input.RealtyType = 1202;
                    realty_Input.UseType = null;
                }

                if (_residential == "写字楼")
                {
                    realty_Input.RealtyType = 1203;
                    realty_Input.UseType = null;
                }


			}

            // The reload also runs when value is null, with the criteria left unchanged.
            if (this.second_rent == 0)
            {
                // Load 1 with page index 0 reloads the first page under the refresh spinner.
                GetSecondHouse(1, 0);
			}

            if (this.second_rent == 1)
            {
                GetRentalHouse(1, 0);
            }


		}

        /// <summary>
        /// Handles a room-type tap. It rebuilds the room list with the tapped row highlighted, then
        /// converts the label into realty_Input.HouseTypes and reloads page 1.
        /// </summary>
        public async void HouseTypeScreening(HouseTypeListValue value)
		{
            // Closes the room dropdown before the await, as the other handlers do for theirs.
            this.IsFooterShow = false;
            this.isHouseType = false;
            this.isTransparentBg = false;
            this.isFilterLayout = false;

            if (value != null)
			{
                // The list is recreated empty because GetSecondScreening with index 1 only appends
                // to it.
                this.HouseTypeList = new ObservableCollection<HouseTypeListValue>();
                if (second_rent == 0)
				{
                    await GetSecondScreening(value.HouseTypeLabelText, 1, 1);
				}
                else
                {
                    await GetRentalScreening(value.HouseTypeLabelText, 1, 1);
                }

				// 不限 clears the room filter, and the later checks leave it null because none of
				// them matches 不限.
				if (value.HouseTypeLabelText == "不限")
				{
					realty_Input.HouseTypes = null;
				}
                
				if (value.HouseTypeLabelText == "5居及以上")
				{
                    // These fixed labels map to room-count key lists. For example, "3-5居" becomes
                    // {3, 4, 5}.
                    realty_Input.HouseTypes = new List<int?> { 5, 6, 7, 8, 9 };
				}
                
				if (value.HouseTypeLabelText == "3-5居")
				{
                    realty_Input.HouseTypes = new List<int?> { 3, 4, 5 };
				}
              
				if (value.HouseTypeLabelText == "6-8居")
				{
                    realty_Input.HouseTypes = new List<int?> { 6, 7, 8 };
				}
               
				// This if/else chain is tied only to "8居以上". For any other label, including the
				// fixed ones above, the lookup below also runs. It only assigns when a
				// second_residential entry has the same text, so a fixed label that isn't in that
				// list keeps its assigned range.
				if (value.HouseTypeLabelText == "8居以上")
				{
                    realty_Input.HouseTypes = new List<int?> { 8, 9};
                }
                else if(second_residential != null)
                {
					// Any other label is resolved to its single key from the sale residential
					// list, even on the rental tab.
					foreach (var item in second_residential)
					{
						// The inserted 不限 entry carries a default Key, and this guard keeps it
						// from overwriting the null set above.
						if (value.HouseTypeLabelText != "不限" )
						{
							if (item.Value == value.HouseTypeLabelText)
							{
								// Example: a label equal to an entry's Value sets HouseTypes to a
								// one-element list holding that entry's Key; a later entry with
								// the same Value would replace it.
								realty_Input.HouseTypes = new List<int?> { item.Key };
							}
						}
					}
                }
			}

            // The reload runs even for a null value, with the room filter unchanged.
            if (this.second_rent == 0)
            {
                this.GetSecondHouse(1, 0);
            }

			if (this.second_rent == 1)
            {
                this.GetRentalHouse(1, 0);
            }

        }

        /// <summary>
        /// Handles a price tap. It rebuilds the price list, then finds the price_list entry whose
        /// StrPrice equals the tapped label and copies its bounds into the sale or rent range
        /// before reloading. Nothing reloads when value is null.
        /// </summary>
        public async void TotalPriceScreening(TotalPriceListValue value)
		{ 
            this.IsFooterShow = false;
            this.isTotalPrice = false;
            this.isCustome = false;
            this.isTransparentBg = false;
            this.isFilterLayout = false;

            if (value != null)
			{
                // Recreated empty because the screening call with index 2 only appends price rows.
                this.TotalPriceList = new ObservableCollection<TotalPriceListValue>();
                if (second_rent == 0)
				{
                    // Awaited so price_list has been refilled for the current category before the
                    // loop reads it.
                    await GetSecondScreening(value.TotalPriceLabelText, 2, 1);
                    // Example: tapping 100万以下 matches the entry with Low 0 and High 100, so the
                    // sale range becomes 0 to 100; tapping 不限 matches no later entry and leaves
                    // both bounds null.
                    foreach(var item in price_list)
                    {  
					    // The "不限" entry is always first, so the range is cleared first and then
					    // overwritten by a matching entry later in the list.
					    if (item.StrPrice == "不限")
					    {
						    realty_Input.StartSaleSumPrice = null;
						    realty_Input.EndSaleSumPrice = null;
					    }
					    else if (value.TotalPriceLabelText == item.StrPrice)
					    {
						    // The long bounds are narrowed to int. Values beyond int range wrap in
						    // the default unchecked context. For example, the 999999999 sentinel
						    // fits, since int.MaxValue is 2147483647.
						    realty_Input.StartSaleSumPrice = (int)item.Low.Value;
						    realty_Input.EndSaleSumPrice = (int)item.High.Value;
					    }
                    }
                    // Reloads the first page under the refresh spinner with the new sale range.
                    this.GetSecondHouse(1, 0);
				}
                else
                {
                    await GetRentalScreening(value.TotalPriceLabelText, 2, 1);
                    // Rental matching works the same way: 3000元以下 sets StartRentSumPrice 0 and
                    // EndRentSumPrice 3000.
                    foreach(var item in price_list)
                    {
                        if (item.StrPrice == "不限")
                        {
                            realty_Input.StartRentSumPrice = null;
                            realty_Input.EndRentSumPrice = null;
                        }
                        else if (value.TotalPriceLabelText == item.StrPrice)
                        {
                            realty_Input.StartRentSumPrice = (int)item.Low.Value;
                            realty_Input.EndRentSumPrice = (int)item.High.Value;
                        }
                    }
                    this.GetRentalHouse(1, 0);
                }

            }
        }

        /// <summary>
        /// Handles an area tap. It looks up the tapped label in area_list and copies whichever of
        /// Low/High is present. A missing bound keeps its earlier value unless "不限" was reset first
        /// in the same loop.
        /// </summary>
        public async void AreaScreening(AreaListValue value)
		{
            this.IsFooterShow = false;
            this.isArea = false;
            this.isTransparentBg = false;
            this.isFilterLayout = false;

            if (value != null)
			{
                // Recreated empty because the screening call with index 3 only appends area rows.
                this.AreaList = new ObservableCollection<AreaListValue>();
                if (second_rent == 0)
				{
                    // Awaited so area_list refers to the current category's ConstructionArea
                    // entries before the lookup.
                    await GetSecondScreening(value.AreaLabelText, 3, 1);
                    // area_list is the server ConstructionArea list with "不限" at index 0, so both
                    // bounds are cleared before a match is applied.
                    foreach (var item in area_list)
                    {
                         if (item.Value == "不限" )
                        {
                            realty_Input.ConstructionAreaStart = null;
                            realty_Input.ConstructionAreaEnd = null;
                        }
                        else if (value.AreaLabelText == item.Value)
                        {
                            // Example: an entry with Low 120 and no High sets
                            // ConstructionAreaStart 120 and leaves ConstructionAreaEnd null from
                            // the 不限 reset earlier in the loop.
                            if (item.Low != null)
                            {
                                realty_Input.ConstructionAreaStart = item.Low.Value;
                            }
                            if (item.High != null)
                            {
                                realty_Input.ConstructionAreaEnd = item.High.Value;
                            }
                        }
                    }
                    // Reloads the first page under the refresh spinner with the new area bounds.
                    this.GetSecondHouse(1, 0);
				}
                else
                {
                    await GetRentalScreening(value.AreaLabelText, 3, 1);
                    // The rental lookup writes the same ConstructionAreaStart and
                    // ConstructionAreaEnd fields as the sale lookup.
                    foreach (var item in area_list)
                    {
                        if (item.Value == "不限")
                        {
                            realty_Input.ConstructionAreaStart = null;
                            realty_Input.ConstructionAreaEnd = null;
                        }
                        else if (value.AreaLabelText == item.Value)
                        {
                            if (item.Low != null)
                            {
                                realty_Input.ConstructionAreaStart = item.Low.Value;
                            }
                            if (item.High != null)
                            {
                                realty_Input.ConstructionAreaEnd = item.High.Value;
                            }
                        }
                    }
                    this.GetRentalHouse(1, 0);
                }
            }

        }

        private void Back(object obj)
        {
            // Pops this page non-modally with animation; no filter state is handed back.
            CoreMethods.PopPageModel(false, true);
        }

        /// <summary>
        /// Switches to the for-sale tab. It resets every overlay and the custom-price text,
        /// rebuilds the filters for 住宅, and starts a fresh query (TradeType 1, status {0},
        /// descending default sort) from page 0.
        /// </summary>
        private async void SecondHanse()
        {
            // Orange marks the sale side; LeftImage and RightImage follow from the first and last
            // of these four.
            SecondLabelColor = Color.FromHex("#ffa509");
            SecondHouseLabelColor = Color.FromHex("#ffffff");
            RentalLabelColor = Color.FromHex("#ffffff");
            RentalHouseLabelColor = Color.FromHex("#ffa509");

            // Every overlay is closed so no dropdown or sort list from the other tab stays open.
            this.SortListVisible = false;
            this.isSequenceBg = false;
            this.isSequenceBgLayout = false;
            this.isResidential = false;
            this.isHouseType = false;
            this.isTotalPrice = false;
            this.isArea = false;
            this.isTransparentBg = false;
            this.isCustome = false;
            this.IsFooterShow = false;
            this.isFilterLayout = false;
            // The custom price text is cleared because its unit differs between tabs.
            this.LowPriceText = "";
            this.HighPriceText = "";
            this.UnitText = "万";
            // second_rent must be set before the screening call and SequenceList, because both
            // branch on it. 0 means for sale and 1 means for rent.
            this.second_rent = 0;
            // Category resets to 住宅, the one GetSecondScreening highlights and SecondSelectedItem
            // builds rows for.
            this._residential = "住宅";

            // Awaited so that the filter lists and price_list exist before the list query. isLoad
            // 0 shows the busy indicator instead of the pull-to-refresh spinner.
            await GetSecondScreening("住宅", 0, 0);
            // FilterControl runs after the screening await, so the header gets fresh tabs even
            // when that call failed; this also resets the room tab colour and the category title.
            FilterControl("总价");
            // clickable matches the 住宅 category, so the room tab can be opened again.
            this.clickable = "住宅";
            SequenceList();

            // List visibility switches to the sale list.
            this.isRentList = false;
            this.isSecondList = true;
            // A new collection drops the rows of any earlier load.
            this.SecondHandHouseList = new ObservableCollection<SecondHandHouse>();

            // realty_Input is recreated here, so every filter from the other tab is discarded. Any
            // command that reads realty_Input before this first assignment would hit null.
            this.realty_Input = new MyRealtyInputDtord();
            // RealtyStatus {0} with RealtyType 1201 and UseType 0 describe the sale 住宅 query; no
            // price, area or room bounds are set.
            this.realty_Input.RealtyStatus = new List<int> { 0 };
            this.realty_Input.SortFlag = true;
            this.realty_Input.TradeType = 1;
            this.realty_Input.RealtyType = 1201;
            this.realty_Input.UseType = 0;
            // Load 0 shows no refresh spinner; the busy indicator started by the screening call
            // stays up until this load finishes.
            GetSecondHouse(0, 0);
        }

        /// <summary>
        /// Rental mirror of SecondHanse: unit 元, price tab titled 租价, TradeType 0, and the rental
        /// list is shown.
        /// </summary>
        private async void RentalHouse(object obj)
        {
            // Colours mirror SecondHanse, so RightImage turns selected and LeftImage unselected.
            SecondLabelColor = Color.FromHex("#ffffff");
            SecondHouseLabelColor = Color.FromHex("#ffa509");
            RentalLabelColor = Color.FromHex("#ffa509");
            RentalHouseLabelColor = Color.FromHex("#ffffff");

            this.SortListVisible = false;
            this.isSequenceBg = false;
            this.isSequenceBgLayout = false;
            this.isResidential = false;
            this.isHouseType = false;
            this.isTotalPrice = false;
            this.isArea = false;
            this.isTransparentBg = false;
            this.isCustome = false;
            this.IsFooterShow = false;
            this.isFilterLayout = false;
            this.LowPriceText = "";
            this.HighPriceText = "";
            // Rental prices are in 元.
            this.UnitText = "元";
            // Set before the screening call and SequenceList, which both branch on it.
            this.second_rent = 1;
            this._residential = "住宅";

            // Awaited so the rental dropdowns and price_list exist before the first list query.
            await GetRentalScreening("住宅", 0, 0);
            // The price tab is titled 租价 on this tab.
            FilterControl("租价");
            this.clickable = "住宅";
            SequenceList();

            // Shows the rental list in place of the sale list.
            this.isRentList = true;
            this.isSecondList = false;
            this.RentHandHouseList = new ObservableCollection<SecondHandHouse>();

            // A fresh query drops every sale filter; TradeType 0 is the rental trade type.
            this.realty_Input = new MyRealtyInputDtord();
            this.realty_Input.RealtyStatus = new List<int> { 0 };
            this.realty_Input.SortFlag = true;
            this.realty_Input.TradeType = 0;
            this.realty_Input.RealtyType = 1201;
            this.realty_Input.UseType = 0;
            // Load 0 from page index 0; the busy indicator from the screening call is stopped when
            // this finishes.
            GetRentalHouse(0, 0);
        }

        /// <summary>
        /// Builds the four filter tabs. Their positions are fixed at 0 = category, 1 = room type, 2
        /// = price and 3 = area, and code elsewhere indexes them by those numbers.
        /// </summary>
        public void FilterControl(string title)
        {
            // New PivotItemModel objects each time, so titles, images, colours and any grey
            // room-tab background from before are reset; only tab 2's title varies (总价 or 租价).
            this._FilterControlList = new ObservableCollection<PivotItemModel>()
            {
                new PivotItemModel{Title = "住宅", Index = 0 ,SelectedImage = "selected.png", SelectedColor = Color.FromHex("#ffa509") },
                new PivotItemModel{Title = "户型", Index = 1,SelectedImage = "unselected.png", SelectedColor = Color.FromHex("#333333")},
                new PivotItemModel{Title = title, Index = 2 ,SelectedImage = "unselected.png", SelectedColor = Color.FromHex("#333333")},
                new PivotItemModel{Title = "面积", Index = 3, SelectedImage = "unselected.png", SelectedColor = Color.FromHex("#333333")}
            };
        }

        /// <summary>
        /// Opens the dropdown for the tapped tab and highlights that tab alone. Only the price tab
        /// also shows the custom low/high entry (isCustome).
        /// </summary>
        public void FilterSelect(PivotItemModel item)
        {
            // item.Index is the fixed tab position set in FilterControl; other values match no
            // case and change nothing.
            switch (item.Index)
            {
                case 0:

                    // Highlights the category tab and resets the other three to the unselected
                    // image and dark grey.
                    if (_FilterControlList != null && _FilterControlList.Count > 2)
                    {
                        this._FilterControlList[0].SelectedImage = "selected.png";
                        this._FilterControlList[0].SelectedColor = Color.FromHex("#ffa509");
                        this._FilterControlList[1].SelectedImage = "unselected.png";
                        this._FilterControlList[1].SelectedColor = Color.FromHex("#333333");
                        this._FilterControlList[2].SelectedImage = "unselected.png";
                        this._FilterControlList[2].SelectedColor = Color.FromHex("#333333");
                        this._FilterControlList[3].SelectedImage = "unselected.png";
                        this._FilterControlList[3].SelectedColor = Color.FromHex("#333333");
                    }

                    this.isCustome = false;
                    // Opens the category dropdown and the backdrop, closing the other three
                    // dropdowns and the custom price entry.
                    this.isResidential = true;
                    this.isHouseType = false;
                    this.isTotalPrice = false;
                    this.isArea = false;
                    this.isTransparentBg = true;
                    this.isFilterLayout = true;

                    break;

                case 1:

                    // The room-type tab opens only for 住宅 or 别墅. For other categories the tap just
                    // hides the custom price entry.
                    if (clickable == "住宅" || clickable == "别墅")
                    {
                        // This checks Count > 0 but writes indexes up to 3. It relies on
                        // FilterControl always creating four tabs.
                        if (_FilterControlList != null && _FilterControlList.Count > 0)
                        {
                            this._FilterControlList[0].SelectedImage = "unselected.png";
                            this._FilterControlList[0].SelectedColor = Color.FromHex("#333333");
                            this._FilterControlList[1].SelectedImage = "selected.png";
                            this._FilterControlList[1].SelectedColor = Color.FromHex("#ffa509");
                            this._FilterControlList[2].SelectedImage = "unselected.png";
                            this._FilterControlList[2].SelectedColor = Color.FromHex("#333333");
                            this._FilterControlList[3].SelectedImage = "unselected.png";
                            this._FilterControlList[3].SelectedColor = Color.FromHex("#333333");
                        }

                        this.isResidential = false;
                        this.isHouseType = true;
                        this.isTotalPrice = false;
                        this.isArea = false;
                        this.isTransparentBg = true;
                        this.isFilterLayout = true;
                    }
                    // The custom price entry closes even when the room tab refuses to open.
                    this.isCustome = false;

                    break;

                case 2:

                    if (_FilterControlList != null && _FilterControlList.Count > 0)
                    {
                        this._FilterControlList[0].SelectedImage = "unselected.png";
                        this._FilterControlList[0].SelectedColor = Color.FromHex("#333333");
                        this._FilterControlList[1].SelectedImage = "unselected.png";
                        this._FilterControlList[1].SelectedColor = Color.FromHex("#333333");
                        this._FilterControlList[2].SelectedImage = "selected.png";
                        this._FilterControlList[2].SelectedColor = Color.FromHex("#ffa509");
                        this._FilterControlList[3].SelectedImage = "unselected.png";
                        this._FilterControlList[3].SelectedColor = Color.FromHex("#333333");
                    }

                    this.isResidential = false;
                    this.isHouseType = false;
                    this.isTotalPrice = true;
                    this.isArea = false;
                    // The price tab alone opens the custom price entry alongside its dropdown.
                    this.isCustome = true;
                    this.isTransparentBg = true;
                    this.isFilterLayout = true;

                    break;

                case 3:

                    if (_FilterControlList != null && _FilterControlList.Count > 0)
                    {
                        this._FilterControlList[0].SelectedImage = "unselected.png";
                        this._FilterControlList[0].SelectedColor = Color.FromHex("#333333");
                        this._FilterControlList[1].SelectedImage = "unselected.png";
                        this._FilterControlList[1].SelectedColor = Color.FromHex("#333333");
                        this._FilterControlList[2].SelectedImage = "unselected.png";
                        this._FilterControlList[2].SelectedColor = Color.FromHex("#333333");
                        this._FilterControlList[3].SelectedImage = "selected.png";
                        this._FilterControlList[3].SelectedColor = Color.FromHex("#ffa509");
                    }

                    // Opens the area dropdown and the backdrop.
                    this.isFilterLayout = true;
                    this.isResidential = false;
                    this.isHouseType = false;
                    this.isTotalPrice = false;
                    this.isArea = true;
                    this.isCustome = false;
                    this.isTransparentBg = true;

                    break;
            }
        }
        #endregion

        // 二手房列表
        #region GetSecondData
        public async void GetSecondHouse(int Load, int pageindex)
		{
            // Load 0 is a first load with no spinner of its own, 1 a reload under the refresh
            // spinner and 2 a further page appended under a 加载中 footer. pageindex goes to
            // GetHousing unchanged.
            try
            {
                // Recreated if missing so the clear and append steps below have a collection to
                // work on.
                if (this.SecondHandHouseList == null)
                {
                    this.SecondHandHouseList = new ObservableCollection<SecondHandHouse>();
                }
                if (Load == 1)
                {
                    this.SecondIsRefresh = true;
                }

                if (Load == 2)
                {
                    this.FooterLabel = "加载中...";
                }

                // Offline, both indicators stop and the current rows stay on screen.
                bool isConnected = await CheckNetWork();
                if (!isConnected)
                {
                    this.HideBusyIndicator();
                    this.SecondIsRefresh = false;
                    return;
                }

                // The whole realty_Input goes to the service, so every filter set on this tab is
                // applied together.
                var house = await _myHouseService.GetHousing(realty_Input, pageindex);
                if (house != null)
                {
                    // A single result with ReturnState 6 signals an overdue follow-up. The user is
                    // alerted and pushed to the follow-up page with IsForce set, and no listings
                    // are shown.
                    if (house.totalCount == 1 && house.items.Count == 1)
                    {
                        if (house.items[0].ReturnState == 6)
                        {
                            // house.items[0] was already dereferenced on the line above, so this
                            // null check cannot stop that access.
                            if (house.items[0] == null)
                                return;

                            // The alert is awaited so navigation starts only after it is
                            // dismissed.
                            await this.CoreMethods.DisplayAlert("", "存在查看业主后未写跟进的操作，请先填写房源跟进", "确定");
                            this.SecondIsRefresh = false;
                            this.HideBusyIndicator();

                            // The follow-up page receives the trade type and realty type of the
                            // current query and the flagged item's realtyID, with IsForce true.
                            await this.CoreMethods.PushPageModel<PageModels.HouseSource.WriteFollowUpPageModel>(new FollowUpDto
                            {
                                tradeType = realty_Input.TradeType,
                                businessType = realty_Input.RealtyType.Value,
                                auditSourceID = house.items[0].realtyID,
                                IsForce = true,
                            }, false, true);

                            return;
                        }
                    }

                    // Rows are cleared only after the response arrives, so the previous rows stay
                    // visible during the request; Load 2 keeps them and appends.
                    if (Load != 2 && this.SecondHandHouseList != null)
                    {
                        this.SecondHandHouseList.Clear();
                    }

                    // A null or empty items list ends paging with the footer text, leaving the
                    // rows as the step above left them.
                    if (house.items != null)
                    {
                        if (house.items.Count > 0)
                        {
                            // Only the first item's ReturnState decides whether the page is shown.
                            // Any value other than 0 hides the list and shows the hint layout.
                            if (house.items[0].ReturnState == 0)
                            {
                                isHintLayout = false;
                                this.isSecondList = true;
                                // Each service item becomes one SecondHandHouse row; fields not
                                // set below keep their defaults.
                                foreach (var item in house.items)
                                {
                                    string detailroom = "";
                                    if (item.roomNums == "0")
                                    {
                                        detailroom = "";
                                    }
                                    else
                                    {
                                        // roomNums "0" means there is no room breakdown. Otherwise
                                        // the text reads "<rooms>室<living>厅<toilets>卫".
                                        detailroom = string.Format("{0}室{1}厅{2}卫", item.roomNums, item.livingRoomNums, item.toiletNums);
                                    }
                                    // Example: community A in area B gives ProjectName A-[B]; an
                                    // empty commissionDate gives 发布时间:----.
                                    SecondHandHouse house_item = new SecondHandHouse()
                                    {
                                        RealtyID = item.realtyID,
                                        IsHot = false,
                                        ProjectName = string.Format("{0}-[{1}]", item.communityName, item.areaName),
                                        PublishDate = string.IsNullOrEmpty(item.commissionDate) ? "发布时间:----" : string.Format("发布时间:{0}", UIFactory.SetDatetime(item.commissionDate)),
                                        TotalPrice = item.salePrice != null ? string.Format("{0}万", string.Format("{0:####.#}", item.salePrice)) : "暂无价格"

                                    };

                                    // An empty url falls back to the bundled placeholder image; a
                                    // non-empty but malformed url makes new Uri throw, which
                                    // leaves the loop through the catch with the rows added so
                                    // far.
                                    if (string.IsNullOrEmpty(item.url))
                                        house_item.ProjectImage = ImageSource.FromFile("placeholderImg.jpg");
                                    else
                                        house_item.ProjectImage = ImageSource.FromUri(new Uri(item.url));

                                    // A null or zero price shows "暂无价格". This overrides the value
                                    // set in the initializer.
                                    if (item.salePrice != null)
                                        house_item.TotalPrice = item.salePrice.Value == 0 ? "暂无价格" : string.Format("{0}万", string.Format("{0:####.#}", item.salePrice));
                                    else
                                        house_item.TotalPrice = "暂无价格";

                                    // Example: with a building name the second line reads
                                    // community-building; without one, the community name alone.
                                    if (string.IsNullOrEmpty(item.buildingName))
                                        house_item.ProjectSecondName = string.Format("{0}", item.communityName);
                                    else
                                        house_item.ProjectSecondName = string.Format("{0}-{1}", item.communityName, item.buildingName);

                                    // A zero or missing unit price yields an empty string, which
                                    // also suppresses the trailing comma in Detail below.
                                    if (item.saleUnitPrice != null)
                                        house_item.UintPrice = item.saleUnitPrice.Value == 0 ? "" : string.Format("{0}元/m²", string.Format("{0:####.#}", item.saleUnitPrice));
                                    else
                                        house_item.UintPrice = "";

                                    // Example for 住宅: roomNums 3, 2 living rooms, 1 toilet, area
                                    // 89.5, floor 5 of 18 gives 3室2厅1卫,89.5m²,5/18层. With roomNums
                                    // 0 the line starts with a bare comma.
                                    if (realty_Input.UseType == 0)
                                    {
                                        house_item.ProjectType = "住宅";
                                        house_item.Detail = string.Format("{0},{1}m²,{2}/{3}层", detailroom, string.Format("{0:####.#}", item.constructionArea), item.floorNum, item.floorsTotal);
                                        // A trailing comma is added only when a unit price follows
                                        // in the layout.
                                        if (!string.IsNullOrEmpty(house_item.UintPrice)) {

                                        house_item.Detail +=",";
                                        }
                                    }
                                    else if (realty_Input.UseType == 1)
                                    {
                                        // Villas show rooms and area only, for example
                                        // 4室2厅3卫,260m², before any trailing comma.
                                        house_item.ProjectType = "别墅";
                                        house_item.Detail = string.Format("{0},{1}m²", detailroom, string.Format("{0:####.#}", item.constructionArea));
                                        if (!string.IsNullOrEmpty(house_item.UintPrice)) {

                                            house_item.Detail +=",";
                                        }
                                    }
                                    else
                                    {
                                        // Other uses take their type label from strRealtyType and
                                        // show area and floors without rooms.
                                        house_item.ProjectType = item.strRealtyType;
                                        house_item.Detail = string.Format("{0}m²,{1}/{2}层", string.Format("{0:####.#}", item.constructionArea), item.floorNum, item.floorsTotal);
                                        if (!string.IsNullOrEmpty(house_item.UintPrice)) {

                                            house_item.Detail +=",";
                                        }     
                                    }

                                    // The type label is kept on the row but hidden.
                                    house_item.ProjectTypeVisible = false;
                                    if (item.communityTag != null)
                                    {
                                        house_item.TagList = item.communityTag;
                                        // Only the first three tags reach Tag1 to Tag3. The full
                                        // list stays in TagList.
                                        for (int i = 0; i < item.communityTag.Count; i++)
                                        {
                                            // Tags beyond the third stay only in TagList.
                                            switch (i)
                                            {
                                                case 0:
                                                    house_item.Tag1 = item.communityTag[i].tagText;
                                                    break;
                                                case 1:
                                                    house_item.Tag2 = item.communityTag[i].tagText;
                                                    break;
                                                case 2:
                                                    house_item.Tag3 = item.communityTag[i].tagText;
                                                    break;
                                                default:
                                                    break;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Without tags, Tag1 and Tag2 are set to empty strings.
                                        house_item.Tag1 = "";
                                        house_item.Tag2 = "";
                                        house_item.Tag1 = "";
                                    }
                                    this.SecondHandHouseList.Add(house_item);
                                }
                            }
                            else
                            {
                                // A non-zero ReturnState on the first item hides the list and
                                // shows the hint, and no rows are added from this response.
                                this.isSecondList = false;
                                this.isHintLayout = true;
                            }
                        }
                        else
                        {

                            // An empty page ends paging with "没有更多了".
                            this.FooterLabel = "没有更多了";
                        }

                    }
                    else
                    {
                        // A null items list is treated like an empty page.
                        this.FooterLabel = "没有更多了";
                    }

                }

            }
            catch (Exception  e)
            {
                // The exception is dropped; the shared lines after the catch stop the indicators
                // again.
                this.HideBusyIndicator();
                this.SecondIsRefresh = false;
            }
            // Runs after both success and failure, so the spinners always stop. An early return
            // (offline, follow-up redirect) leaves the method before this line.
            HideBusyIndicator();          
			this.SecondIsRefresh = false;
			
		}
        #endregion
		
		// 出租房列表
		#region GetRentalData
        public async void GetRentalHouse(int Load, int pageindex)
		{

			// Rental counterpart of GetSecondHouse with the same Load values; it clears rows
			// before the follow-up check and builds rental price texts.
			try
			{

				if (this.RentHandHouseList == null)
				{
                    this.RentHandHouseList = new ObservableCollection<SecondHandHouse>();
				}
				if (Load == 1)
				{
                    this.RentIsRefresh = true;
				}

                if (Load == 2)
                {
                    this.FooterLabel = "加载中...";
                }

				bool isConnected = await CheckNetWork();
				if (!isConnected) { 
					this.HideBusyIndicator();
					this.RentIsRefresh = false;
					return;
				}

                var house = await _myHouseService.GetHousing(realty_Input, pageindex);
				if (house != null)
				{
					// Rows are cleared before the follow-up check here, so a follow-up redirect
					// leaves the rental list empty.
					if (Load != 2 && this.RentHandHouseList != null)
					{
                        this.RentHandHouseList.Clear();
					}

					// Both empty and null results land in the else branch, so the footer reads
					// "没有更多了".
					if (house != null && house.items != null && house.items.Count > 0)
                    {
                        // A single flagged result with ReturnState 6 triggers the same forced
                        // follow-up flow as on the sale side.
                        if (house.totalCount == 1 && house.items.Count == 1)
                        {
                            if (house.items[0].ReturnState == 6)
                            {
                                if (house.items[0] == null)
                                    return;

                                await this.CoreMethods.DisplayAlert("", "存在查看业主后未写跟进的操作，请先填写房源跟进", "确定");
                                this.RentIsRefresh = false;
                                this.HideBusyIndicator();

                                await this.CoreMethods.PushPageModel<PageModels.HouseSource.WriteFollowUpPageModel>(new FollowUpDto
                                {
                                    tradeType = realty_Input.TradeType,
                                    businessType = realty_Input.RealtyType.Value,
                                    auditSourceID = house.items[0].realtyID,
                                    IsForce = true
                                }, false, true);

                                return;
                            }
                        }

                        if (house.items != null && house.items.Count > 0)
						{
                            // Only the first item's ReturnState decides between the list and the
                            // hint, as on the sale tab.
                            if (house.items[0].ReturnState == 0)
							{
                                isHintLayout = false;
                                this.isRentList = true;
								foreach (var item in house.items)
								{
									string detailroom ="";
									if (item.roomNums == "0")
									{
										detailroom = "";
									}
									else
									{
										detailroom = string.Format("{0}室{1}厅{2}卫", item.roomNums, item.livingRoomNums, item.toiletNums);
									}
									// Non-empty dates use the 跟新时间 prefix here, while the empty
									// case keeps 发布时间:----.
									SecondHandHouse house_item = new SecondHandHouse()
									{
										RealtyID = item.realtyID,
										IsHot = false,
										ProjectName = string.Format("{0}-[{1}]", item.communityName, item.areaName),
										PublishDate = string.IsNullOrEmpty(item.commissionDate) ? "发布时间:----" : string.Format("跟新时间:{0}", UIFactory.SetDatetime(item.commissionDate)),
									};
									
									if (string.IsNullOrEmpty(item.url))
										house_item.ProjectImage = ImageSource.FromFile("placeholderImg.jpg");
									else
										house_item.ProjectImage = ImageSource.FromUri(new Uri(item.url));

									if (string.IsNullOrEmpty(item.buildingName))
										house_item.ProjectSecondName = string.Format("{0}", item.communityName);
									else
                                        house_item.ProjectSecondName = string.Format("{0}-{1}", item.communityName, item.buildingName);

                                    // item.rentPrice.ToString() on a null nullable returns "", so
                                    // a missing price falls back to "暂无价格". The next check then
                                    // handles zero.
                                    house_item.UintPrice = string.IsNullOrEmpty(item.rentPrice.ToString()) ? "暂无价格":  string.Format("{0}元/月", item.rentPrice);

                                    // Example: a rentPrice of 0 gives 暂无价格 here even though the
                                    // line above formatted it as 0元/月.
                                    if (item.rentPrice != null)
                                        house_item.UintPrice = (item.rentPrice == 0 ? "暂无价格" : string.Format("{0}元/月", item.rentPrice));

									// 住宅 rows start from area and floors, and room text goes in
									// front when it exists, for example 2室1厅1卫,65m²,3/6层.
									if (realty_Input.UseType == 0)
									{
										house_item.ProjectType = "住宅";
											house_item.Detail = string.Format("{0}m²,{1}/{2}层", string.Format("{0:####.#}", item.constructionArea),
                                                item.floorNum,
                                                item.floorsTotal);
										if (!string.IsNullOrEmpty(detailroom))
                                            house_item.Detail = string.Format("{0},{1}m²,{2}/{3}层", detailroom, 
                                                string.Format("{0:####.#}", item.constructionArea),
                                                item.floorNum,
                                                item.floorsTotal);
										// For residential items the Detail line carries the room
										// text whenever rentUnitPrice is present, even when that
										// text is empty.
										if (item.rentUnitPrice != null)
                                            house_item.Detail = string.Format("{0},{1}m²,{2}/{3}层", detailroom, 
                                                string.Format("{0:####.#}", item.constructionArea),
                                                item.floorNum,
                                                item.floorsTotal);
									}
									else if (realty_Input.UseType == 1)
									{
										house_item.ProjectType = "别墅";
                                        // Villa rows show area, with the room text in front when
                                        // present; floors aren't shown.
                                        house_item.Detail = string.Format("{0}m²", string.Format("{0:####.#}",item.constructionArea));
										if (!string.IsNullOrEmpty(detailroom))
                                            house_item.Detail = string.Format("{0},{1}m²", detailroom, string.Format("{0:####.#}",item.constructionArea));
									}
									else
									{
										// Other uses divide rentUnitPrice by 30 and round to 2
										// decimals, so 90 becomes 3, shown per ㎡ per day. Without
										// rentUnitPrice, UintPrice keeps the monthly text set
										// above, and TotalPrice takes the monthly rent.
										if (item.rentUnitPrice != null)
                                            house_item.UintPrice = string.Format("{0}元/㎡·天", Math.Round(item.rentUnitPrice.Value/30,2));
                                        house_item.TotalPrice = item.rentPrice != null ? string.Format("{0}元/月",  item.rentPrice):"";
										house_item.ProjectType = item.strRealtyType;
                                        house_item.Detail = string.Format("{0}m²,{1}/{2}层", string.Format("{0:####.#}", item.constructionArea), item.floorNum, item.floorsTotal);
                                        // A comma follows Detail whenever rentPrice exists.
                                        if (item.rentPrice != null)
                                        {
                                            house_item.Detail += ",";
                                        }
									}

									// Tags go to TagList and the first three to Tag1 to Tag3, as
									// in the sale list.
									if (item.communityTag != null)
									{
										house_item.TagList = item.communityTag;
										for (int i = 0; i<item.communityTag.Count;i++)
										{
											switch(i)
											{
												case 0:
                                                    house_item.Tag1 = item.communityTag[i].tagText;
													break;
												case 1:
                                                    house_item.Tag2 = item.communityTag[i].tagText;
													break;
												case 2:
                                                    house_item.Tag3 = item.communityTag[i].tagText;
													break;
												default:
													break;
											}
										}
									}
									else
									{
										house_item.Tag1 = "";
										house_item.Tag2 = "";
                                        house_item.Tag1 = "";
									}
									this.RentHandHouseList.Add(house_item);
								}

							}
                            else
							{
                                // A non-zero first ReturnState swaps the rental list for the hint.
                                this.isRentList = false;
								this.isHintLayout = true;
							}

						}

					}
					else
					{
                        // An empty or missing page ends paging with the footer text.
                        this.FooterLabel = "没有更多了";
					}

				}
			
			}
			catch
			{
                // Failures are dropped after stopping the indicators; the lines after the catch
                // stop them again.
                this.RentIsRefresh = false;
				HideBusyIndicator();
			}
			this.RentIsRefresh = false;
			HideBusyIndicator();

		}
		#endregion

        /// <summary>
        /// Opens the sale detail page from a tapped row. The row is passed as SimpleDetail with
        /// HasDetail false, stamped with the current RealtyType. A non-SecondHandHouse argument
        /// gives null and throws on the next line.
        /// </summary>
        public void GoSecondDetail(object obj)
        {
            var house = obj as SecondHandHouse;

            // The tapped row object itself is stamped, so the row in SecondHandHouseList carries
            // this RealtyType from then on.
            house.RealtyType = this.realty_Input.RealtyType;

			var inputModel = new HouseDetailInput {
				HasDetail = false,
				SimpleDetail = house
			};

            // Pushed non-modally with animation.
            this.CoreMethods.PushPageModel<PageModels.HouseSource.SecondHandDetailPageModel>(inputModel, false, true);
        }

        /// <summary>
        /// Opens the rental detail page from a tapped row, the same way GoSecondDetail does.
        /// </summary>
        public void GoRentalDetail(object obj)
        {
            var house = obj as SecondHandHouse;
            // Stamps the current RealtyType onto the rental row before handing it over; a
            // non-SecondHandHouse argument gives null here too.
            house.RealtyType = this.realty_Input.RealtyType;

			var inputModel = new HouseDetailInput{
				HasDetail = false,
				SimpleDetail = house
			};

            // Pushes the lease detail page non-modally with animation.
            this.CoreMethods.PushPageModel<PageModels.HouseSource.LeaseHouseDetailPageModel>(inputModel, false, true);

        }
    }
}
