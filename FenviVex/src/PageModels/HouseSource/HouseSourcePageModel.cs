/*
 * Holds the bindable state of a house-listing page model: visibility flags for the filter panels,
 * listing collections, filter models, label colors and command slots. Each public property stores
 * its value in a backing field and then raises a change notification carrying the property's own
 * name. Setters return early when the new value equals the stored one, so assigning the same value
 * again fires nothing. The two label-color setters also notify the read-only LeftImage and
 * RightImage properties, which choose an image file name by comparing the color with one fixed hex
 * value. The properties here do not call one another or the service field.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using FenviVex.Common;
using FenviVex.Models;
using Xamarin.Forms;
using FenviVex.Models.HouseSourceModel;
using FenviVex.Services;

namespace FenviVex.PageModels.HouseSource
{
    public partial class HouseSourcePageModel : BasePageModel
    {
        /// <summary>
        /// Backing field. Like every bool field in this class it starts as false, so an element
        /// bound to it stays hidden until something sets it to true.
        /// </summary>
        bool p_CurrentBuyTopVisible;
        public bool CurrentBuyTopVisible
        {
            get { return p_CurrentBuyTopVisible; }
            set
            {
                // Returning early on an equal value stops a redundant notification, and with it a
                // needless re-layout of the bound view. Every setter in this class uses the same
                // guard.
                if (p_CurrentBuyTopVisible == value)
                    return;

                p_CurrentBuyTopVisible = value;
                // The name is passed as a literal string, so renaming the property means changing
                // this string too. Otherwise listeners keyed on the old name stop updating.
                RaisePropertyChanged("CurrentBuyTopVisible");
            }
        }
        /// <summary>
        /// Separate flag with the same pattern as CurrentBuyTopVisible. Nothing in either setter
        /// changes the other, so both can be true at the same time.
        /// </summary>
        bool p_CurrentRentTopVisible;
        public bool CurrentRentTopVisible
        {
            get { return p_CurrentRentTopVisible; }
            set
            {
                if (p_CurrentRentTopVisible == value)
                    return;

                p_CurrentRentTopVisible = value;
                RaisePropertyChanged("CurrentRentTopVisible");
            }
        }

        bool p_TopVisible;
        public bool TopVisible
        {
            get { return p_TopVisible; }
            set
            {
                if (p_TopVisible == value)
                    return;

                p_TopVisible = value;
                RaisePropertyChanged("TopVisible");
            }
        }
        /// <summary>
        /// Controls the sort panel. It works independently of SortList, so the panel can be shown
        /// while SortList is still null.
        /// </summary>
        bool p_SortListVisible;
        public bool SortListVisible
        {
            get { return p_SortListVisible; }
            set
            {
                if (p_SortListVisible == value)
                    return;

                p_SortListVisible = value;
                RaisePropertyChanged("SortListVisible");
            }
        }
        ObservableCollection<MoreFilter> p_SortList;

        public ObservableCollection<MoreFilter> SortList
        {
            get { return p_SortList; }
            set
            {
                // ObservableCollection does not override Equals, so this is a reference check.
                // Assigning a new instance with identical items still notifies. Adding or removing
                // items in place never reaches this setter and relies on the collection's own
                // change events.
                if (Object.Equals(p_SortList, value))
                    return;

                p_SortList = value;
                RaisePropertyChanged("SortList");
            }
        }

        /// <summary>
        /// Its backing field, p_SendDataToSeachModel, is declared further down next to the service
        /// and filter fields. C# allows that because field order does not matter within a class.
        /// </summary>
        public SenderDataToSearchPGModel SendDataToSeachModel
        {
            get
            {
                return p_SendDataToSeachModel;
            }

            set
            {
                // Object.Equals handles a null on either side. Assigning null to a null field
                // returns early, while null replacing an object still notifies.
                if (Object.Equals(p_SendDataToSeachModel, value))
                    return;

                p_SendDataToSeachModel = value;
                RaisePropertyChanged("SendDataToSeachModel");
            }
        }

        /// <summary>
        /// A double, unlike the int PriceHeight below. Exact equality is used here, so 120.0
        /// followed by 120.0 notifies once, while 120.0 followed by 120.0000001 notifies again.
        /// </summary>
        double p_FilterLayoutHeight;
        public double FilterLayoutHeight
        {
            get { return p_FilterLayoutHeight; }
            set
            {
                // NaN never compares equal to itself. Assigning double.NaN twice in a row
                // therefore raises the notification both times.
                if (p_FilterLayoutHeight == value)
                    return;

                p_FilterLayoutHeight = value;
                RaisePropertyChanged("FilterLayoutHeight");
            }
        }
        /// <summary>
        /// Integer height, so fractional layout values must be rounded before being assigned.
        /// Assigning the same int twice notifies only once.
        /// </summary>
        int p_PriceHeight;
        public int PriceHeight
        {
            get { return p_PriceHeight; }
            set
            {
                if (p_PriceHeight == value)
                    return;

                p_PriceHeight = value;
                RaisePropertyChanged("PriceHeight");
            }
        }
        bool p_FilterIsVisible;
        public bool FilterIsVisible
        {
            get { return p_FilterIsVisible; }
            set
            {
                if (p_FilterIsVisible == value)
                    return;

                p_FilterIsVisible = value;
                RaisePropertyChanged("FilterIsVisible");
            }
        }
        /// <summary>
        /// Plain private field with no property and no notification. Changing it updates nothing
        /// bound to the view.
        /// </summary>
        int ChooseHouseTypeNum;
        string p_Unit;
        public string Unit
        {
            get
            {
                return p_Unit;
            }
            set
            {
                // Ordinal comparison is case-sensitive and culture-independent, so "m2" and "M2"
                // count as different and assigning one after the other notifies.
                if (String.Equals(p_Unit, value, StringComparison.Ordinal))
                    return;

                p_Unit = value;
                RaisePropertyChanged("Unit");
            }
        }
        /// <summary>
        /// Starts false. Like the other flags, it changes only through assignment and is not tied
        /// here to any filter panel's visibility.
        /// </summary>
        bool p_TransparentBgVisible;
        public bool TransparentBgVisible
        {
            get
            {
                return p_TransparentBgVisible;
            }
            set
            {
                if (p_TransparentBgVisible == value)
                {
                    return;
                }
                p_TransparentBgVisible = value;
                RaisePropertyChanged("TransparentBgVisible");
            }
        }

        /// <summary>
        /// Refresh flags for the two lists are kept apart, so setting SecondRefresh leaves
        /// RentalHouseRefresh untouched. Setting it to true a second time while it is already true
        /// raises nothing.
        /// </summary>
        bool p_SecondRefresh;
        public bool SecondRefresh
        {
            get
            {
                return p_SecondRefresh;
            }

            set
            {
                if (p_SecondRefresh == value)
                {
                    return;
                }
                p_SecondRefresh = value;
                RaisePropertyChanged("SecondRefresh");
            }
        }

        bool p_RentalHouseRefresh;
        public bool RentalHouseRefresh
        {
            get
            {
                return p_RentalHouseRefresh;
            }

            set
            {
                if (p_RentalHouseRefresh == value)
                {
                    return;
                }
                p_RentalHouseRefresh = value;
                RaisePropertyChanged("RentalHouseRefresh");
            }
        }

        /// <summary>
        /// Command slots start as null. Because the setter notifies, a view that bound before the
        /// command was assigned picks it up once one is stored.
        /// </summary>
        Command p_RentalCommand;
        public Command RentalCommand
        {
            get
            {
                return p_RentalCommand;
            }
            set
            {
                // Command comparison is by reference, so assigning a new Command with the same
                // delegate still notifies.
                if (Object.Equals(p_RentalCommand, value))
                    return;
                p_RentalCommand = value;
                RaisePropertyChanged("RentalCommand");
            }
        }

        Command p_SecondCommand;
        public Command SecondCommand
        {
            get
            {
                return p_SecondCommand;
            }
            set
            {
                if (Object.Equals(p_SecondCommand, value))
                    return;
                p_SecondCommand = value;
                RaisePropertyChanged("SecondCommand");
            }
        }

        /// <summary>
        /// Each filter panel has its own visibility flag and its own item list. Showing this one
        /// does not hide the business, price or more-filter panels in any of these setters.
        /// </summary>
        bool _houseFilterVisible;
        public bool HouseFilterVisible
        {
            get { return _houseFilterVisible; }
            set
            {
                if (_houseFilterVisible == value)
                    return;

                _houseFilterVisible = value;
                RaisePropertyChanged("HouseFilterVisible");
            }
        }
        /// <summary>
        /// Starts null until a collection is assigned. Bound list views see null until then, not an
        /// empty list.
        /// </summary>
        ObservableCollection<PivotItemModel> _houseFilterList;

        public ObservableCollection<PivotItemModel> HouseFilterList
        {
            get { return _houseFilterList; }
            set
            {
                if (Object.Equals(_houseFilterList, value))
                    return;

                _houseFilterList = value;
                RaisePropertyChanged("HouseFilterList");
            }
        }

        #region -  商圈、区域相关  -

        /// <summary>
        /// Visibility flag for the panel that holds both BusinessFilterList and AreaFilterList.
        /// AreaFilterList has no flag of its own in this class.
        /// </summary>
        bool _businessFilterVisible;

        public bool BusinessFilterVisible
        {
            get { return _businessFilterVisible; }
            set
            {
                if (_businessFilterVisible == value)
                    return;

                _businessFilterVisible = value;
                RaisePropertyChanged("BusinessFilterVisible");
            }
        }
        ObservableCollection<PivotItemModel> _businessFilterList;

        public ObservableCollection<PivotItemModel> BusinessFilterList
        {
            get { return _businessFilterList; }
            set
            {
                if (Object.Equals(_businessFilterList, value))
                    return;

                _businessFilterList = value;
                RaisePropertyChanged("BusinessFilterList");
            }
        }

        /// <summary>
        /// Same reference-equality pattern as the other collection properties. Swapping the area
        /// list for a new instance notifies even if BusinessFilterList is unchanged.
        /// </summary>
        ObservableCollection<PivotItemModel> _areaFilterList;

        public ObservableCollection<PivotItemModel> AreaFilterList
        {
            get { return _areaFilterList; }
            set
            {
                if (Object.Equals(_areaFilterList, value))
                    return;

                _areaFilterList = value;
                RaisePropertyChanged("AreaFilterList");
            }
        }
        #endregion

        #region  - 自定义价格  -
        /// <summary>
        /// Private list with no property or notification. Changes to it are invisible to bindings
        /// unless they are copied into a bound property.
        /// </summary>
        private List<CircleItem> _circle;

        bool _priceFilterVisible;

        public bool PriceFilterVisible
        {
            get { return _priceFilterVisible; }
            set
            {
                if (_priceFilterVisible == value)
                    return;

                _priceFilterVisible = value;
                RaisePropertyChanged("PriceFilterVisible");
            }
        }

        /// <summary>
        /// Settable command slot with the same reference-equality guard as the other commands.
        /// </summary>
        Command _customePriceCommand;

        public Command CustomePriceCommand
        {
            get { return _customePriceCommand; }
            set
            {
                if (Object.Equals(_customePriceCommand, value))
                    return;

                _customePriceCommand = value;
                RaisePropertyChanged("CustomePriceCommand");
            }
        }
        /// <summary>
        /// Price bounds are held as strings, not numbers. Any parsing or range check between
        /// LowPrice and HighPrice is outside these setters, so the low value may be empty or larger
        /// than the high one here.
        /// </summary>
        string _lowPrice;
        public string LowPrice
        {
            get { return _lowPrice; }
            set
            {
                // String == compares contents ordinally, so "100" assigned twice notifies once,
                // while "100" and "100.0" count as different.
                if (_lowPrice == value)
                    return;

                _lowPrice = value;
                RaisePropertyChanged("LowPrice");
            }
        }
        string _highPrice;
        public string HighPrice
        {
            get { return _highPrice; }
            set
            {
                if (_highPrice == value)
                    return;

                _highPrice = value;
                RaisePropertyChanged("HighPrice");
            }
        }

        /// <summary>
        /// Price options list. It starts null and notifies only when a different instance is
        /// assigned.
        /// </summary>
        ObservableCollection<PivotItemModel> _priceFilterList;
        public ObservableCollection<PivotItemModel> PriceFilterList
        {
            get { return _priceFilterList; }
            set
            {
                if (Object.Equals(_priceFilterList, value))
                    return;

                _priceFilterList = value;
                RaisePropertyChanged("PriceFilterList");
            }
        }
        #endregion
        #region  -  更多筛选(二手房)  -
        /// <summary>
        /// Outer flag for the more-filters panel. The SP, BS, Write, ZZ and SecondMore flags below
        /// are separate booleans, and none of these setters changes them together.
        /// </summary>
        bool _moreFilterVisible;

        public bool MoreFilterVisible
        {
            get { return _moreFilterVisible; }
            set
            {
                if (_moreFilterVisible == value)
                    return;

                _moreFilterVisible = value;
                RaisePropertyChanged("MoreFilterVisible");
            }
        }

        /// <summary>
        /// OKCommand and ResetCommand are shared by the more-filter panels here. Nothing in this
        /// class sets them to different commands per panel.
        /// </summary>
        Command _oKCommand;

        public Command OKCommand
        {
            get { return _oKCommand; }
            set
            {
                if (Object.Equals(_oKCommand, value))
                    return;

                _oKCommand = value;
                RaisePropertyChanged("OKCommand");
            }
        }
        Command _resetCommand;

        public Command ResetCommand
        {
            get { return _resetCommand; }
            set
            {
                if (Object.Equals(_resetCommand, value))
                    return;

                _resetCommand = value;
                RaisePropertyChanged("ResetCommand");
            }
        }

        /// <summary>
        /// The filter model for the panel. Reassigning a different instance notifies, but changing
        /// its members in place raises nothing from this setter.
        /// </summary>
        SecondFilterList _secondMore;

        public SecondFilterList SecondMore
        {
            get { return _secondMore; }
            set
            {
                if (Object.Equals(_secondMore, value))
                    return;

                _secondMore = value;
                RaisePropertyChanged("SecondMore");
            }
        }

        /// <summary>
        /// One of a set of sub-panel flags that starts false. Two or more of them can be true at
        /// once because nothing here enforces exclusivity.
        /// </summary>
        bool _SPFilterVisible;

        public bool SPFilterVisible
        {
            get { return _SPFilterVisible; }
            set
            {
                if (_SPFilterVisible == value)
                    return;

                _SPFilterVisible = value;
                RaisePropertyChanged("SPFilterVisible");
            }
        }
        bool _BSFilterVisible;

        public bool BSFilterVisible
        {
            get { return _BSFilterVisible; }
            set
            {
                if (_BSFilterVisible == value)
                    return;

                _BSFilterVisible = value;
                RaisePropertyChanged("BSFilterVisible");
            }
        }

        bool _writeFilterVisible;

        public bool WriteFilterVisible
        {
            get { return _writeFilterVisible; }
            set
            {
                if (_writeFilterVisible == value)
                    return;

                _writeFilterVisible = value;
                RaisePropertyChanged("WriteFilterVisible");
            }
        }
        bool _zZFilterVisible;

        public bool ZZFilterVisible
        {
            get { return _zZFilterVisible; }
            set
            {
                if (_zZFilterVisible == value)
                    return;

                _zZFilterVisible = value;
                RaisePropertyChanged("ZZFilterVisible");
            }
        }
        /// <summary>
        /// Shown or hidden on its own, separately from MoreFilterVisible. Hiding the outer panel
        /// does not reset this flag here.
        /// </summary>
        bool _secondMoreFilterVisible;

        public bool SecondMoreFilterVisible
        {
            get { return _secondMoreFilterVisible; }
            set
            {
                if (_secondMoreFilterVisible == value)
                    return;

                _secondMoreFilterVisible = value;
                RaisePropertyChanged("SecondMoreFilterVisible");
            }
        }

        /// <summary>
        /// Rental counterpart of SecondMore. It has its own model and its own group of
        /// Rental-prefixed flags, so rental and second-hand filter state do not overwrite each
        /// other.
        /// </summary>
        RentalFilterList _rentalMore;

        public RentalFilterList RentalMore
        {
            get { return _rentalMore; }
            set
            {
                if (Object.Equals(_rentalMore, value))
                    return;

                _rentalMore = value;
                RaisePropertyChanged("RentalMore");
            }
        }

        /// <summary>
        /// The Rental-prefixed flags mirror the second-hand set one for one. Each is independent,
        /// and all of them start false.
        /// </summary>
        bool _rentalMoreFilterVisible;

        public bool RentalMoreFilterVisible
        {
            get { return _rentalMoreFilterVisible; }
            set
            {
                if (_rentalMoreFilterVisible == value)
                    return;

                _rentalMoreFilterVisible = value;
                RaisePropertyChanged("RentalMoreFilterVisible");
            }
        }
        bool _rentalSPFilterVisible;

        public bool RentalSPFilterVisible
        {
            get { return _rentalSPFilterVisible; }
            set
            {
                if (_rentalSPFilterVisible == value)
                    return;

                _rentalSPFilterVisible = value;
                RaisePropertyChanged("RentalSPFilterVisible");
            }
        }
        bool _rentalBSFilterVisible;

        public bool RentalBSFilterVisible
        {
            get { return _rentalBSFilterVisible; }
            set
            {
                if (_rentalBSFilterVisible == value)
                    return;

                _rentalBSFilterVisible = value;
                RaisePropertyChanged("RentalBSFilterVisible");
            }
        }

        bool _rentalWriteFilterVisible;

        public bool RentalWriteFilterVisible
        {
            get { return _rentalWriteFilterVisible; }
            set
            {
                if (_rentalWriteFilterVisible == value)
                    return;

                _rentalWriteFilterVisible = value;
                RaisePropertyChanged("RentalWriteFilterVisible");
            }
        }
        bool _rentalZZFilterVisible;

        public bool RentalZZFilterVisible
        {
            get { return _rentalZZFilterVisible; }
            set
            {
                if (_rentalZZFilterVisible == value)
                    return;

                _rentalZZFilterVisible = value;
                RaisePropertyChanged("RentalZZFilterVisible");
            }
        }
        #endregion


        /// <summary>
        /// Service reference with no property. It is not assigned in any of the setters shown, so
        /// it stays null until something else sets it.
        /// </summary>
        IHouseSourceService _houseServices;
        /// <summary>
        /// Three separate SecondFilter slots named _result, _Rentalresult and _currentFilterResult.
        /// None is exposed or notified, so changes to them do not reach bindings directly.
        /// </summary>
        SecondFilter _result;
        SecondFilter _Rentalresult;
        SecondFilter _currentFilterResult;
        SenderDataToSearchPGModel p_SendDataToSeachModel;

        /// <summary>
        /// Second-hand and rental listings share the SecondHandHouse item type but sit in separate
        /// collections, so one list can be replaced without notifying the other.
        /// </summary>
        ObservableCollection<SecondHandHouse> p_SecondHandHouseList;

        public ObservableCollection<SecondHandHouse> SecondHandHouseList
        {
            get { return p_SecondHandHouseList; }
            set
            {
                if (Object.Equals(p_SecondHandHouseList, value))
                    return;

                p_SecondHandHouseList = value;
                RaisePropertyChanged("SecondHandHouseList");
            }
        }

        ObservableCollection<SecondHandHouse> p_RentalHouseList;

        public ObservableCollection<SecondHandHouse> RentalHouseList
        {
            get { return p_RentalHouseList; }
            set
            {
                if (Object.Equals(p_RentalHouseList, value))
                    return;

                p_RentalHouseList = value;
                RaisePropertyChanged("RentalHouseList");
            }
        }

        /// <summary>
        /// Starts false. Its setter changes no other property, so the label colors and list
        /// visibility must be updated separately to stay consistent with it.
        /// </summary>
        bool _IsSecond;
        public bool IsSecond
        {
            get { return _IsSecond; }
            set
            {
                if (_IsSecond == value)
                    return;

                _IsSecond = value;
                RaisePropertyChanged("IsSecond");
            }
        }

        /// <summary>
        /// General filter list alongside the panel-specific lists. It has its own notification and
        /// no link to them in these setters.
        /// </summary>
        ObservableCollection<PivotItemModel> p_FilterList;

        public ObservableCollection<PivotItemModel> FilterList
        {
            get { return p_FilterList; }
            set
            {
                if (Object.Equals(p_FilterList, value))
                    return;

                p_FilterList = value;
                RaisePropertyChanged("FilterList");
            }
        }

        Command p_SecondHandCommand;

        public Command SecondHandCommand
        {
            get { return p_SecondHandCommand; }
            set
            {
                if (Object.Equals(p_SecondHandCommand, value))
                    return;

                p_SecondHandCommand = value;
                RaisePropertyChanged("SecondHandCommand");
            }
        }
        bool p_SecondHandVisible;

        public bool SecondHandVisible
        {
            get { return p_SecondHandVisible; }
            set
            {
                if (p_SecondHandVisible == value)
                    return;

                p_SecondHandVisible = value;
                RaisePropertyChanged("SecondHandVisible");
            }
        }

        /// <summary>
        /// Color is a struct, so this field starts as the type's default value rather than null.
        /// </summary>
        Color p_SecondLabelColor;

        public Color SecondLabelColor
        {
            get { return p_SecondLabelColor; }
            set
            {
                // Color.Equals compares the stored component values, so two colors built
                // separately from the same hex string count as equal and cause no notification.
                if (p_SecondLabelColor.Equals(value))
                    return;

                p_SecondLabelColor = value;
                // LeftImage has no setter and is derived from this color. Without this extra
                // notification, a bound image would keep showing the old file after the color
                // changes.
                RaisePropertyChanged("LeftImage");
                RaisePropertyChanged("SecondLabelColor");
            }
        }

        Color p_RentalHouseLabelColor;

        public Color RentalHouseLabelColor
        {
            get { return p_RentalHouseLabelColor; }
            set
            {
                if (p_RentalHouseLabelColor.Equals(value))
                    return;

                p_RentalHouseLabelColor = value;
                // Same reasoning as for the left label. RightImage depends only on this color, so
                // it must be re-announced here.
                RaisePropertyChanged("RightImage");
                RaisePropertyChanged("RentalHouseLabelColor");
            }
        }

        Command p_RentalHouseCommand;

        public Command RentalHouseCommand
        {
            get { return p_RentalHouseCommand; }
            set
            {
                if (Object.Equals(p_RentalHouseCommand, value))
                    return;

                p_RentalHouseCommand = value;
                RaisePropertyChanged("RentalHouseCommand");
            }
        }
        bool p_RentalHouseVisible;

        public bool RentalHouseVisible
        {
            get { return p_RentalHouseVisible; }
            set
            {
                if (p_RentalHouseVisible == value)
                    return;

                p_RentalHouseVisible = value;
                RaisePropertyChanged("RentalHouseVisible");
            }
        }

        /// <summary>
        /// Derived on every read, with no backing field. For example, after SecondLabelColor is set
        /// to Color.FromHex("#ffa509") it returns topLeftSelected.png, and for the default color or
        /// any other value it returns topLeftUnSelected.png.
        /// </summary>
        public string LeftImage
        {
            get
            {
                // The hex color is rebuilt on each get and compared by value. Changing the
                // selected color means editing both this literal and whatever code assigns the
                // color, or the image never switches to the selected state.
                if (SecondLabelColor == Color.FromHex("#ffa509"))
                {
                    return "topLeftSelected.png";
                }
                else
                {
                    return "topLeftUnSelected.png";
                }
            }
        }
        /// <summary>
        /// Mirror of LeftImage for the rental label. It only ever returns one of two file names and
        /// never null.
        /// </summary>
        public string RightImage
        {
            get
            {
                if (RentalHouseLabelColor == Color.FromHex("#ffa509"))
                {
                    return "topRightSelected.png";
                }
                else
                {
                    return "topRightUnSelected.png";
                }
            }
        }

        /// <summary>
        /// Flag with the same guard and notification pattern as the others. It starts false.
        /// </summary>
        bool p_TipVisible;
        public bool TipVisible
        {
            get { return p_TipVisible; }
            set
            {
                if (p_TipVisible == value)
                    return;

                p_TipVisible = value;
                RaisePropertyChanged("TipVisible");
            }
        }

        Command p_GoSearchCommand;
        public Command GoSearchCommand
        {
            get
            {
                return p_GoSearchCommand;
            }
            set
            {
                if (Object.Equals(p_GoSearchCommand, value))
                    return;
                p_GoSearchCommand = value;
                RaisePropertyChanged("GoSearchCommand");
            }
        }

        /// <summary>
        /// Settable command slot. It stays null and does nothing when tapped until a Command is
        /// assigned.
        /// </summary>
        Command p_AddNewHouseCommand;
        public Command AddNewHouseCommand
        {
            get
            {
                return p_AddNewHouseCommand;
            }
            set
            {
                if (Object.Equals(p_AddNewHouseCommand, value))
                    return;
                p_AddNewHouseCommand = value;
                RaisePropertyChanged("AddNewHouseCommand");
            }
        }
        HouseListFilter p_SecondFilter;

        /// <summary>
        /// A public property whose name begins with an underscore. Bindings and notifications must
        /// use the literal "_secondFilter", including the leading underscore.
        /// </summary>
        public HouseListFilter _secondFilter
        {
            get
            {
                return p_SecondFilter;
            }

            set
            {
                if (Object.Equals(p_SecondFilter, value))
                    return;

                p_SecondFilter = value;
                // The raised name matches the property name exactly, underscore included. Dropping
                // the underscore here would stop bindings on this property from updating.
                RaisePropertyChanged("_secondFilter");
            }
        }
        HouseListFilter p_RentalFilter;

        /// <summary>
        /// Rental counterpart held in its own field, p_RentalFilter, so assigning one filter never
        /// notifies for the other. It starts null like p_SecondFilter.
        /// </summary>
        public HouseListFilter _rentalFilter
        {
            get
            {
                return p_RentalFilter;
            }

            set
            {
                if (Object.Equals(p_RentalFilter, value))
                    return;

                p_RentalFilter = value;
                RaisePropertyChanged("_rentalFilter");
            }
        }
    }
}
