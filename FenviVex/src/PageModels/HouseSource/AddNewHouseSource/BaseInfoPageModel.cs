/*
 * View model for the basic-information step of entering a new property listing. Init receives a
 * shared AddHouseSourceModel draft and sets the page up from it. It decides which price rows and
 * pickers show from the trade type and the listing type, and it locks the area and room-type
 * fields when the room says so. It then fills pairs of parallel lists from the HousePropertyModel
 * lookups: one list of display strings and one of key/label Property objects. The view reports
 * picker positions through the Choose methods, which copy the matching key into AddHouseModel.
 * NextCommand runs GoOwnerPage, which validates the text fields, parses them into the draft and
 * pushes OwnerPageModel with the same draft; all of this needs Init to have run first.
 */
using FreshMvvm;
using FenviVex.Common;
using FenviVex.Models.HouseSourceModel.AddNewHouse;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;

namespace FenviVex.PageModels.HouseSource.AddNewHouseSource
{
    public class BaseInfoPageModel: BasePageModel
    {
        /// <summary>
        /// Holds the commission-type display name last passed to ChooseDelegate. GoOwnerPage
        /// compares it with fixed names to decide whether DelegateNumber is a commission number, a
        /// key number or not needed at all. It stays null until a choice is made, so then no branch
        /// matches and no number is checked or stored.
        /// </summary>
        private string _delegateType;
        private string _date;
        /// <summary>
        /// Expiry date text for the time-limited exclusive commission. GoOwnerPage fills it with
        /// today's short date when it is empty and parses it with DateTime.Parse under the current
        /// culture, so the text must be in a form that culture accepts. Like every property here,
        /// the setter returns early on an equal value, so a change notification is raised only on a
        /// real change.
        /// </summary>
        public string Date
        {
            get
            {
                return _date;
            }
            set
            {
                if (_date == value)
                {
                    return;
                }
                _date = value;
                RaisePropertyChanged(() => Date);
            }
        }
        /// <summary>
        /// 是否显示第二条线
        /// </summary>
        private bool _lineVisible;
        /// <summary>
        /// True only when the listing is both for sale and for rent, which Init decides from
        /// tradeType. Init sets it together with SalePriceVisible and RentPriceVisible so that the
        /// two price rows can be separated.
        /// </summary>
        public bool LineVisible
        {
            get
            {
                return _lineVisible;
            }
            set
            {
                if (_lineVisible == value)
                {
                    return;
                }
                _lineVisible = value;
                RaisePropertyChanged(() => LineVisible);
            }
        }
        /// <summary>
        /// 售价是否显示
        /// </summary>
        private bool _salePriceVisible;
        /// <summary>
        /// Init sets it for tradeType 1 and for the combined case. The same tradeType test in Check
        /// and GoOwnerPage decides whether SalePrice must be filled and parsed, so what is visible
        /// and what is validated stay in step.
        /// </summary>
        public bool SalePriceVisible
        {
            get
            {
                return _salePriceVisible;
            }
            set
            {
                if (_salePriceVisible == value)
                {
                    return;
                }
                _salePriceVisible = value;
                RaisePropertyChanged(() => SalePriceVisible);
            }
        }
        /// <summary>
        /// 租价是否显示
        /// </summary>
        private bool _rentPriceVisible;
        /// <summary>
        /// Counterpart of SalePriceVisible for rent: it is shown for tradeType 0 and for the
        /// combined case, matching the cases in which GoOwnerPage parses RentPrice.
        /// </summary>
        public bool RentPriceVisible
        {
            get
            {
                return _rentPriceVisible;
            }
            set
            {
                if (_rentPriceVisible == value)
                {
                    return;
                }
                _rentPriceVisible = value;
                RaisePropertyChanged(() => RentPriceVisible);
            }
        }
        private string _footerLabel;
        public string FooterLabel
        {
            get
            {
                return _footerLabel;
            }
            set
            {
                if (_footerLabel == value)
                {
                    return;
                }
                _footerLabel = value;
                RaisePropertyChanged(() => FooterLabel);
            }
        }
        private bool _roomLivingVisible;
        /// <summary>
        /// Shown only for residential listings (1201). Check requires the three room-type indexes
        /// only for that type, and GoOwnerPage copies room, living-room and toilet counts into the
        /// draft only then.
        /// </summary>
        public bool RoomLivingVisible
        {
            get
            {
                return _roomLivingVisible;
            }
            set
            {
                if (_roomLivingVisible == value)
                {
                    return;
                }
                _roomLivingVisible = value;
                RaisePropertyChanged(() => RoomLivingVisible);
            }
        }
        //委托数据
        private ObservableCollection<string> _delegateList;
        /// <summary>
        /// Display names of the commission types, filled by Init in the same order as Delegate so
        /// that a picker position selects the matching key. The setter also raises
        /// DelegateSelected, because that value is read from this list.
        /// </summary>
        public ObservableCollection<string> DelegateList
        {
            get
            {
                return _delegateList;
            }
            set
            {
                if (_delegateList == value)
                {
                    return;
                }
                _delegateList = value;
                RaisePropertyChanged("DelegateSelected");
                RaisePropertyChanged(() => DelegateList);
            }
        }
        private ObservableCollection<Property> _delegate;
        /// <summary>
        /// Key/label pairs for the commission types. ChooseDelegate reads the Id at the picker
        /// position and writes it to the draft's commissionType.
        /// </summary>
        public ObservableCollection<Property> Delegate
        {
            get
            {
                return _delegate;
            }
            set
            {
                if (_delegate == value)
                {
                    return;
                }
                _delegate = value;
                RaisePropertyChanged(() => Delegate);
            }
        }
        /// <summary>
        /// Read-only and derived: it is always the first entry of DelegateList, not the user's
        /// choice, which lives in _delegateType and the draft. The list must hold at least one
        /// entry when this is read, because the list indexer throws on an empty list.
        /// </summary>
        public string DelegateSelected
        {
            get
            {
                return DelegateList[0];
            }
        }
        //房源状态
        private ObservableCollection<string> _realtyStatusList;
        /// <summary>
        /// Listing-status names for the status picker, kept parallel by position to RealtyStatus.
        /// </summary>
        public ObservableCollection<string> RealtyStatusList
        {
            get
            {
                return _realtyStatusList;
            }
            set
            {
                if (_realtyStatusList == value)
                {
                    return;
                }
                _realtyStatusList = value;
                RaisePropertyChanged(() => RealtyStatusList);
            }
        }
        private ObservableCollection<Property> _realtyStatus;
        /// <summary>
        /// ChooseStatu maps a picker position through this list to a realtyStatus key. GoOwnerPage
        /// asks for confirmation whenever that key is not 0.
        /// </summary>
        public ObservableCollection<Property> RealtyStatus
        {
            get
            {
                return _realtyStatus;
            }
            set
            {
                if (_realtyStatus == value)
                {
                    return;
                }
                _realtyStatus = value;
                RaisePropertyChanged(() => RealtyStatus);
            }
        }
        private string _realtyStatusSelected;
        /// <summary>
        /// Display text only. Init sets it to the first status name, while the draft's realtyStatus
        /// changes only through ChooseStatu.
        /// </summary>
        public string RealtyStatusSelected
        {
            get
            {
                return _realtyStatusSelected;
            }
            set
            {
                if (_realtyStatusSelected == value)
                {
                    return;
                }
                _realtyStatusSelected = value;
                RaisePropertyChanged(() => RealtyStatusSelected);
            }
        }
        //来源
        private ObservableCollection<string> _sourceList;
        /// <summary>
        /// Source names for the source picker, kept parallel to Source. The setter also raises
        /// SourceSelected, because that value is taken from this list.
        /// </summary>
        public ObservableCollection<string> SourceList
        {
            get
            {
                return _sourceList;
            }
            set
            {
                if (_sourceList == value)
                {
                    return;
                }
                _sourceList = value;
                RaisePropertyChanged("SourceSelected");
                RaisePropertyChanged(() => SourceList);
            }
        }
        private ObservableCollection<Property> _source;
        /// <summary>
        /// ChooseSource maps the picker position through this list to the draft's sourceType.
        /// </summary>
        public ObservableCollection<Property> Source
        {
            get
            {
                return _source;
            }
            set
            {
                if (_source == value)
                {
                    return;
                }
                _source = value;
                RaisePropertyChanged(() => Source);
            }
        }
        /// <summary>
        /// Always the first source name, whatever the picker shows. It needs SourceList to hold an
        /// entry, since the indexer throws on an empty list.
        /// </summary>
        public string SourceSelected
        {
            get
            {
                return SourceList[0];
            }
        }
        //装修/２级行业
        private ObservableCollection<string> _customerList;
        /// <summary>
        /// Shared by two meanings: Init fills it with decoration levels for residential listings
        /// and with shop trade types for shops, so what an entry means depends on the listing type.
        /// It is kept parallel to CustomeStatu.
        /// </summary>
        public ObservableCollection<string> CustomerList
        {
            get
            {
                return _customerList;
            }
            set
            {
                if (_customerList == value)
                {
                    return;
                }
                _customerList = value;
                RaisePropertyChanged(() => CustomerList);
            }
        }
        private ObservableCollection<Property> _customeStatu;
        /// <summary>
        /// Key/label pairs matching CustomerList by position. ChooseDecoration writes the Id at the
        /// chosen position to decorationLevel or to shopTradeType, depending on the listing type.
        /// </summary>
        public ObservableCollection<Property> CustomeStatu
        {
            get
            {
                return _customeStatu;
            }
            set
            {
                if (_customeStatu == value)
                {
                    return;
                }
                _customeStatu = value;
                RaisePropertyChanged(() => CustomeStatu);
            }
        }
        private string _customeSelected;
        /// <summary>
        /// Label of the entry whose key equals the draft's current decorationLevel or
        /// shopTradeType. Init looks it up so the picker opens on the value already stored.
        /// </summary>
        public string CustomeSelected
        {
            get
            {
                return _customeSelected;
            }
            set
            {
                if (_customeSelected == value)
                {
                    return;
                }
                _customeSelected = value;
                RaisePropertyChanged(() => CustomeSelected);
            }
        }
        //朝向/产权
        private ObservableCollection<string> _towardOrPropertyList;
        /// <summary>
        /// Holds orientations for residential listings and property-right types for shops. It is
        /// kept parallel to TowardOrProperty.
        /// </summary>
        public ObservableCollection<string> TowardOrPropertyList
        {
            get
            {
                return _towardOrPropertyList;
            }
            set
            {
                if (_towardOrPropertyList == value)
                {
                    return;
                }
                _towardOrPropertyList = value;
                RaisePropertyChanged(() => TowardOrPropertyList);
            }
        }
        private ObservableCollection<Property> _towardOrProperty;
        /// <summary>
        /// Choosetoward writes the Id at the chosen position to faceOrientation (1201) or to
        /// propertyType (1202). Office listings use OfficeProperty instead.
        /// </summary>
        public ObservableCollection<Property> TowardOrProperty
        {
            get
            {
                return _towardOrProperty;
            }
            set
            {
                if (_towardOrProperty == value)
                {
                    return;
                }
                _towardOrProperty = value;
                RaisePropertyChanged(() => TowardOrProperty);
            }
        }
        private string _towardOrPropertySelected;
        /// <summary>
        /// Label whose key equals the draft's stored faceOrientation or propertyType, set once in
        /// Init.
        /// </summary>
        public string TowardOrPropertySelected
        {
            get
            {
                return _towardOrPropertySelected;
            }
            set
            {
                if (_towardOrPropertySelected == value)
                {
                    return;
                }
                _towardOrPropertySelected = value;
                RaisePropertyChanged(() => TowardOrPropertySelected);
            }
        }
        //房间选择数据
        private ObservableCollection<int?> _roomList;
        /// <summary>
        /// Room counts 1 to 9, built by the constructor, so a picker position is one less than the
        /// count: position 2 means 3 rooms. The element type is nullable so Init can look up Room's
        /// nullable counts with IndexOf.
        /// </summary>
        public ObservableCollection<int?> RoomList
        {
            get
            {
                return _roomList;
            }
            set
            {
                if (_roomList == value)
                {
                    return;
                }
                _roomList = value;
                RaisePropertyChanged(() => RoomList);
            }
        }
        private ObservableCollection<int?> _livingList;
        /// <summary>
        /// Living-room counts 0 to 9, so here the position equals the count.
        /// </summary>
        public ObservableCollection<int?> LivingList
        {
            get
            {
                return _livingList;
            }
            set
            {
                if (_livingList == value)
                {
                    return;
                }
                _livingList = value;
                RaisePropertyChanged(() => LivingList);
            }
        }
        private ObservableCollection<int?> _toiletList;
        /// <summary>
        /// Toilet counts 0 to 9, filled in the same loop as LivingList, so the position equals the
        /// count.
        /// </summary>
        public ObservableCollection<int?> ToiletList
        {
            get
            {
                return _toiletList;
            }
            set
            {
                if (_toiletList == value)
                {
                    return;
                }
                _toiletList = value;
                RaisePropertyChanged(() => ToiletList);
            }
        }
        private ObservableCollection<string> _nowStatuList;
        /// <summary>
        /// Current trade-status names, filled only for shops and office listings and kept parallel
        /// to NowStatu.
        /// </summary>
        public ObservableCollection<string> NowStatuList
        {
            get
            {
                return _nowStatuList;
            }
            set
            {
                if (_nowStatuList == value)
                {
                    return;
                }
                _nowStatuList = value;
                RaisePropertyChanged(() => NowStatuList);
            }
        }
        private ObservableCollection<Property> _nowStatu;
        /// <summary>
        /// ChooseNowStatu maps the picker position through this list to the draft's tradeStatus.
        /// </summary>
        public ObservableCollection<Property> NowStatu
        {
            get
            {
                return _nowStatu;
            }
            set
            {
                if (_nowStatu == value)
                {
                    return;
                }
                _nowStatu = value;
                RaisePropertyChanged(() => NowStatu);
            }
        }
        private string _statuSelected;
        /// <summary>
        /// Init sets it to the first status name. It is display text only; the draft changes
        /// through ChooseNowStatu.
        /// </summary>
        public string StatuSelected
        {
            get
            {
                return _statuSelected;
            }
            set
            {
                if (_statuSelected == value)
                {
                    return;
                }
                _statuSelected = value;
                RaisePropertyChanged(() => StatuSelected);
            }
        }
        //写字楼类型
        private ObservableCollection<string> _officeTypeList;
        /// <summary>
        /// Office type names, filled only for office listings (1203) and kept parallel to
        /// OfficeType.
        /// </summary>
        public ObservableCollection<string> OfficeTypeList
        {
            get
            {
                return _officeTypeList;
            }
            set
            {
                if (_officeTypeList == value)
                {
                    return;
                }
                _officeTypeList = value;
                RaisePropertyChanged(() => OfficeTypeList);
            }
        }
        private ObservableCollection<Property> _officeType;
        /// <summary>
        /// ChooseOfficeType writes the Id at the picker position to the draft's officeType.
        /// </summary>
        public ObservableCollection<Property> OfficeType
        {
            get
            {
                return _officeType;
            }
            set
            {
                if (_officeType == value)
                {
                    return;
                }
                _officeType = value;
                RaisePropertyChanged(() => OfficeType);
            }
        }
        private string _officeTypeSelected;
        /// <summary>
        /// Set by Init to the first office type name; display text only.
        /// </summary>
        public string OfficeTypeSelected
        {
            get
            {
                return _officeTypeSelected;
            }
            set
            {
                if (_officeTypeSelected == value)
                {
                    return;
                }
                _officeTypeSelected = value;
                RaisePropertyChanged(() => OfficeTypeSelected);
            }
        }
        //写字楼产权类型
        private ObservableCollection<string> _officePropertyTypeList;
        /// <summary>
        /// Property-right names for office listings. They come from the same propertyType lookup
        /// that fills TowardOrPropertyList for shops.
        /// </summary>
        public ObservableCollection<string> OfficePropertyTypeList
        {
            get
            {
                return _officePropertyTypeList;
            }
            set
            {
                if (_officePropertyTypeList == value)
                {
                    return;
                }
                _officePropertyTypeList = value;
                RaisePropertyChanged(() => OfficePropertyTypeList);
            }
        }
        private ObservableCollection<Property> _officeProperty;
        /// <summary>
        /// ChooseOfficePropertyType writes the Id at the picker position to the draft's
        /// propertyType.
        /// </summary>
        public ObservableCollection<Property> OfficeProperty
        {
            get
            {
                return _officeProperty;
            }
            set
            {
                if (_officeProperty == value)
                {
                    return;
                }
                _officeProperty = value;
                RaisePropertyChanged(() => OfficeProperty);
            }
        }
        private string _officePropertySelected;
        /// <summary>
        /// Label whose key equals the draft's current propertyType, set in Init.
        /// </summary>
        public string OfficePropertySelected
        {
            get
            {
                return _officePropertySelected;
            }
            set
            {
                if (_officePropertySelected == value)
                {
                    return;
                }
                _officePropertySelected = value;
                RaisePropertyChanged(() => OfficePropertySelected);
            }
        }
        private int _roomIndex;
        /// <summary>
        /// Selected position in RoomList, or -1 for no choice. Check rejects -1 for residential
        /// listings, and GoOwnerPage then indexes RoomList with it, so a valid value lies from 0 to
        /// 8.
        /// </summary>
        public int RoomIndex
        {
            get
            {
                return _roomIndex;
            }
            set
            {
                if (_roomIndex == value)
                {
                    return;
                }
                _roomIndex = value;
                RaisePropertyChanged(() => RoomIndex);
            }
        }
        private bool _roomEnabled;
        /// <summary>
        /// False when Init finds the room type locked. The three counts are then preset from Room
        /// and all three pickers are disabled together.
        /// </summary>
        public bool RoomEnabled
        {
            get
            {
                return _roomEnabled;
            }
            set
            {
                if (_roomEnabled == value)
                {
                    return;
                }
                _roomEnabled = value;
                RaisePropertyChanged(() => RoomEnabled);
            }
        }
        private int _livingIndex;
        /// <summary>
        /// Position in LivingList, or -1. Because that list starts at 0, position 2 means 2 living
        /// rooms.
        /// </summary>
        public int LivingIndex
        {
            get
            {
                return _livingIndex;
            }
            set
            {
                if (_livingIndex == value)
                {
                    return;
                }
                _livingIndex = value;
                RaisePropertyChanged(() => LivingIndex);
            }
        }
        private bool _livingEnabled;
        /// <summary>
        /// Locked and unlocked together with RoomEnabled and ToiletEnabled by the same isTypeLocked
        /// test.
        /// </summary>
        public bool LivingEnabled
        {
            get
            {
                return _livingEnabled;
            }
            set
            {
                if (_livingEnabled == value)
                {
                    return;
                }
                _livingEnabled = value;
                RaisePropertyChanged(() => LivingEnabled);
            }
        }
        private int _toiletIndex;
        /// <summary>
        /// Position in ToiletList, or -1. When it is set it equals the toilet count.
        /// </summary>
        public int ToiletIndex
        {
            get
            {
                return _toiletIndex;
            }
            set
            {
                if (_toiletIndex == value)
                {
                    return;
                }
                _toiletIndex = value;
                RaisePropertyChanged(() => ToiletIndex);
            }
        }
        private bool _toiletEnabled;
        public bool ToiletEnabled
        {
            get
            {
                return _toiletEnabled;
            }
            set
            {
                if (_toiletEnabled == value)
                {
                    return;
                }
                _toiletEnabled = value;
                RaisePropertyChanged(() => ToiletEnabled);
            }
        }
        //住宅的顶层楼层
        private bool _topVisible;
        /// <summary>
        /// Each branch of Init that handles a known listing type sets it to false.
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
                RaisePropertyChanged(() => TopVisible);
            }
        }
        //写字楼的顶层楼层
        private bool _officeTopVisible;
        /// <summary>
        /// Like TopVisible, each known listing-type branch of Init sets it to false.
        /// </summary>
        public bool OfficeTopVisible
        {
            get
            {
                return _officeTopVisible;
            }
            set
            {
                if (_officeTopVisible == value)
                {
                    return;
                }
                _officeTopVisible = value;
                RaisePropertyChanged(() => OfficeTopVisible);
            }
        }
        private string _decorationOrShopTradeLabel; // 装修或者行业
        /// <summary>
        /// Caption for the CustomerList picker: the decoration caption for residential listings and
        /// the trade caption for shops. Init leaves it unchanged for office listings.
        /// </summary>
        public string DecorationOrShopTradeLabel
        {
            get
            {
                return _decorationOrShopTradeLabel;
            }
            set
            {
                if (_decorationOrShopTradeLabel == value)
                {
                    return;
                }
                _decorationOrShopTradeLabel = value;
                RaisePropertyChanged(() => DecorationOrShopTradeLabel);
            }
        }
        private string _towardOrPeopertyLabel; // 朝向或者产权
        /// <summary>
        /// Caption for the TowardOrPropertyList picker: orientation for residential listings and
        /// property right for shops. It is not set for office listings.
        /// </summary>
        public string TowardOrPeopertyLabel
        {
            get
            {
                return _towardOrPeopertyLabel;
            }
            set
            {
                if (_towardOrPeopertyLabel == value)
                {
                    return;
                }
                _towardOrPeopertyLabel = value;
                RaisePropertyChanged(() => TowardOrPeopertyLabel);
            }
        }
        private string _delegateNumber;
        /// <summary>
        /// Free text that holds either a commission number or a key number. GoOwnerPage uses
        /// _delegateType to decide which draft field receives the trimmed text.
        /// </summary>
        public string DelegateNumber
        {
            get
            {
                return _delegateNumber;
            }
            set
            {
                if (_delegateNumber == value)
                {
                    return;
                }
                _delegateNumber = value;
                RaisePropertyChanged(() => DelegateNumber);
            }
        }
        private string _projectName;
        /// <summary>
        /// Community name copied from the draft by Init for display.
        /// </summary>
        public string ProjectName
        {
            get
            {
                return _projectName;
            }
            set
            {
                if (_projectName == value)
                {
                    return;
                }
                _projectName = value;
                RaisePropertyChanged(() => ProjectName);
            }
        }
        private string _projectType;
        /// <summary>
        /// Built by Init as "listing-type label-trade label" from the two lookups. For example,
        /// realtyType 1201 with tradeType 1 gives the label keyed 1201, a hyphen, then the label
        /// keyed 1.
        /// </summary>
        public string ProjectType
        {
            get
            {
                return _projectType;
            }
            set
            {
                if (_projectType == value)
                {
                    return;
                }
                _projectType = value;
                RaisePropertyChanged(() => ProjectType);
            }
        }
        private string _officeProjectType;
        public string OfficeProjectType
        {
            get
            {
                return _officeProjectType;
            }
            set
            {
                if (_officeProjectType == value)
                {
                    return;
                }
                _officeProjectType = value;
                RaisePropertyChanged(() => OfficeProjectType);
            }
        }
        private string _area;
        /// <summary>
        /// Area as typed. When the room's area is locked, Init fills it from constructionArea and
        /// disables editing. GoOwnerPage parses it with double.TryParse.
        /// </summary>
        public string Area
        {
            get
            {
                return _area;
            }
            set
            {
                if (_area == value)
                {
                    return;
                }
                _area = value;
                RaisePropertyChanged(() => Area);
            }
        }
        private bool _areaEnabled;
        /// <summary>
        /// False only when Room.isAreaLocked is true; then Area holds the room's stored
        /// construction area.
        /// </summary>
        public bool AreaEnabled
        {
            get
            {
                return _areaEnabled;
            }
            set
            {
                if (_areaEnabled == value)
                {
                    return;
                }
                _areaEnabled = value;
                RaisePropertyChanged(() => AreaEnabled);
            }
        }
        private string _salePrice;
        /// <summary>
        /// Sale price as typed. Check rejects empty text and the exact text "0", and GoOwnerPage
        /// parses it only when the trade type includes sale.
        /// </summary>
        public string SalePrice
        {
            get
            {
                return _salePrice;
            }
            set
            {
                if (_salePrice == value)
                {
                    return;
                }
                _salePrice = value;
                RaisePropertyChanged(() => SalePrice);
            }
        }
        private string _rentPrice;
        /// <summary>
        /// Rent price as typed; it is checked and parsed only when the trade type includes rent.
        /// </summary>
        public string RentPrice
        {
            get
            {
                return _rentPrice;
            }
            set
            {
                if (_rentPrice == value)
                {
                    return;
                }
                _rentPrice = value;
                RaisePropertyChanged(() => RentPrice);
            }
        }

        private Command _nextCommand;//下一步的命令
        /// <summary>
        /// Created in the constructor to run GoOwnerPage. The command passes its parameter through,
        /// and GoOwnerPage does not use it.
        /// </summary>
        public Command NextCommand
        {
            get
            {
                return _nextCommand;
            }
            set
            {
                if (_nextCommand == value)
                {
                    return;
                }
                _nextCommand = value;
                RaisePropertyChanged(() => NextCommand);
            }
        }

        private bool _nowstatuVisible;//当前状态
        /// <summary>
        /// True for shops and office listings, which get the current-status picker, and false for
        /// residential listings.
        /// </summary>
        public bool NowStatuVisible
        {
            get
            {
                return _nowstatuVisible;
            }
            set
            {
                if (_nowstatuVisible == value)
                {
                    return;
                }
                _nowstatuVisible = value;
                RaisePropertyChanged(() => NowStatuVisible);
            }
        }
        private bool _officeTypeVisible;//写字楼类型
        /// <summary>
        /// True only for office listings, whose type picker is filled from the officeType lookup.
        /// </summary>
        public bool officeTypeVisible
        {
            get
            {
                return _officeTypeVisible;
            }
            set
            {
                if (_officeTypeVisible == value)
                {
                    return;
                }
                _officeTypeVisible = value;
                RaisePropertyChanged(() => officeTypeVisible);
            }
        }
        private int _releatyType;//房源类型（1201：住宅 1202：商铺 1203：写字楼）
        /// <summary>
        /// Copied from the draft's realtyType in Init so the view can branch on the listing type.
        /// The logic in this class reads the draft's realtyType directly instead.
        /// </summary>
        public int ReleatyType
        {
            get
            {
                return _releatyType;
            }
            set
            {
                if (_releatyType == value)
                {
                    return;
                }
                _releatyType = value;
                RaisePropertyChanged(() => ReleatyType);
            }
        }
        /// <summary>
        /// Creates every collection empty, so bindings have non-null sources before Init fills
        /// them, and builds the fixed room-type ranges. Init only appends to these collections, so
        /// they must still be empty when it runs.
        /// </summary>
        public BaseInfoPageModel()
        {
            DelegateList = new ObservableCollection<string>();
            Delegate = new ObservableCollection<Property>();
            CustomerList = new ObservableCollection<string>();
            CustomeStatu = new ObservableCollection<Property>();
            TowardOrProperty = new ObservableCollection<Property>();
            TowardOrPropertyList = new ObservableCollection<string>();
            RealtyStatusList = new ObservableCollection<string>();
            RealtyStatus = new ObservableCollection<Property>();
            SourceList = new ObservableCollection<string>();
            Source = new ObservableCollection<Property>();

            NextCommand = new Command(GoOwnerPage);

            NowStatuList = new ObservableCollection<string>();
            NowStatu = new ObservableCollection<Property>();
            OfficeTypeList = new ObservableCollection<string>();
            OfficeType = new ObservableCollection<Property>();
            OfficePropertyTypeList = new ObservableCollection<string>();
            OfficeProperty = new ObservableCollection<Property>();

            RoomList = new ObservableCollection<int?>();
            LivingList = new ObservableCollection<int?>();
            ToiletList = new ObservableCollection<int?>();

            // Rooms start at 1 while living rooms and toilets start at 0, which is why position
            // and count differ by one only for rooms.
            for (int i = 1; i < 10; i++)
            {
	            RoomList.Add(i);
            }
            for (int i = 0; i < 10; i++)
	        {
	            LivingList.Add(i);
	            ToiletList.Add(i);
	        }
            // Without these lines the index fields would start at 0, and the first entry of each
            // list would look chosen. -1 means no choice, and it is the value Check looks for.
            RoomIndex = -1;
            LivingIndex = -1;
            ToiletIndex = -1;
        }
        /// <summary>
        /// The shared listing draft passed in by Init and handed on unchanged to OwnerPageModel.
        /// Every Choose method and GoOwnerPage write into its AddHouseModel, so they work only
        /// after Init has set it.
        /// </summary>
        private AddHouseSourceModel _houseSource;
        /// <summary>
        /// Sets up the page from the draft in this order: price rows from tradeType; visibility and
        /// captions from realtyType; editability from the room's locks; the picker lists from the
        /// HousePropertyModel lookups. A null initData leaves everything at the constructor
        /// defaults.
        /// </summary>
        public override void Init(object initData)
        {
            base.Init(initData);
            if (initData != null)
            {
                _houseSource = initData as AddHouseSourceModel;
                // tradeType 1 is sale and 0 is rent. Any other value, for example 2, is treated as
                // both and shows both price rows with the separating line.
                if (_houseSource.AddHouseModel.tradeType == 1)//售
                {
                    SalePriceVisible = true;
                    RentPriceVisible = false;
                    LineVisible = false;
                }
                else if (_houseSource.AddHouseModel.tradeType == 0)//租
                {
                    SalePriceVisible = false;
                    RentPriceVisible = true;
                    LineVisible = false;
                }
                else //售租
                {
                    SalePriceVisible = true;
                    RentPriceVisible = true;
                    LineVisible = true;
                }
                // realtyType is nullable, and .Value requires it to hold a value at this point.
                this.ReleatyType = _houseSource.AddHouseModel.realtyType.Value;
                if (_houseSource.AddHouseModel.realtyType == 1201)
                {
                    DecorationOrShopTradeLabel = "装修";
                    TowardOrPeopertyLabel = "朝向";

                    NowStatuVisible = false;
                    officeTypeVisible = false;
                    RoomLivingVisible = true;
                    TopVisible = false;
                    OfficeTopVisible = false;
                }
                else if (_houseSource.AddHouseModel.realtyType == 1202)
                {
                    DecorationOrShopTradeLabel = "行业";
                    TowardOrPeopertyLabel = "产权";

                    NowStatuVisible = true;
                    officeTypeVisible = false;
                    RoomLivingVisible = false;
                    TopVisible = false;
                    OfficeTopVisible = false;
                }
                else if (_houseSource.AddHouseModel.realtyType == 1203)
                {

                    RoomLivingVisible = false;
                    TopVisible = false;
                    NowStatuVisible = true;
                    officeTypeVisible = true;
                    OfficeTopVisible = false;
                }
                // Comparing with true treats a null lock flag the same as unlocked.
                if (_houseSource.Room.isAreaLocked==true)
                {
                    AreaEnabled = false;
                    // The locked area is shown as its ToString text under the current culture, for
                    // example 89.5 becomes "89.5".
                    Area = _houseSource.Room.constructionArea.ToString();
                }
                else
                {
                    AreaEnabled = true;
                }
                // When the type is locked, the indexes come from Room. A roomNum of 3 gives
                // position 2 in RoomList, a null count gives -1, and a count missing from the list
                // also gives -1 from IndexOf.
                if (_houseSource.Room.isTypeLocked==true)
                {
                    RoomEnabled =false;
                    LivingEnabled =false;
                    ToiletEnabled =false;
                    RoomIndex = _houseSource.Room.roomNum == null ? -1 : RoomList.IndexOf(_houseSource.Room.roomNum);
                    LivingIndex = _houseSource.Room.livingRoomNum == null ? -1 : LivingList.IndexOf(_houseSource.Room.livingRoomNum);
                    ToiletIndex = _houseSource.Room.toiletNum == null ? -1 : ToiletList.IndexOf(_houseSource.Room.toiletNum);
                }
                else
                {
                    RoomEnabled =true;
                    LivingEnabled =true;
                    ToiletEnabled = true;
                }
                ProjectName = _houseSource.AddHouseModel.communityName;
                // For each half, FirstOrDefault takes the first lookup entry whose key equals the
                // draft's code.
                ProjectType = string.Format("{0}-{1}", _houseSource.HousePropertyModel.constructionType.Where(x => x.key == _houseSource.AddHouseModel.realtyType).FirstOrDefault().value
     , _houseSource.HousePropertyModel.tradeType.Where(x => x.key == _houseSource.AddHouseModel.tradeType).FirstOrDefault().value);



                // Each lookup entry is added to the string list and to the Property list in one
                // pass. This keeps their positions aligned, so a picker position maps to the right
                // key.
                foreach (var x in _houseSource.HousePropertyModel.commissionType)
                {
                    DelegateList.Add(x.value);
                    Delegate.Add(new Property
                    {
                        Type = x.value,
                        Id = x.key
                    });
                }
                // The listing type decides which lookups fill the shared CustomerList and
                // TowardOrPropertyList; office listings fill their own pair of lists instead.
                if (_houseSource.AddHouseModel.realtyType == 1201)
                {
                    foreach (var x in _houseSource.HousePropertyModel.decorationLevel)//装修
                    {
                        CustomerList.Add(x.value);
                        CustomeStatu.Add(new Property { Type = x.value, Id = x.key });
                    }
                    // Preselects the label of the draft's current decoration level.
                    CustomeSelected = CustomeStatu.Where(x => x.Id == _houseSource.AddHouseModel.decorationLevel).FirstOrDefault().Type;
                    foreach (var x in _houseSource.HousePropertyModel.faceOrientation)
                    {
                        TowardOrPropertyList.Add(x.value);
                        TowardOrProperty.Add(new Property { Type = x.value, Id = x.key });
                    }

                    // Preselects the label of the draft's current orientation.
                    TowardOrPropertySelected = TowardOrProperty.Where(x => x.Id == _houseSource.AddHouseModel.faceOrientation).FirstOrDefault().Type;
                }
                else if (_houseSource.AddHouseModel.realtyType == 1202)
                {
                    foreach (var x in _houseSource.HousePropertyModel.tradeStatus)
                    {
                        NowStatuList.Add(x.value);
                        NowStatu.Add(new Property { Type = x.value, Id = x.key });
                    }
                    // The current-status label defaults to the first entry. The draft's
                    // tradeStatus is not changed here.
                    StatuSelected = NowStatuList[0];
                    foreach (var x in _houseSource.HousePropertyModel.shopTradeType)
                    {
                        CustomerList.Add(x.value);
                        CustomeStatu.Add(new Property { Type = x.value, Id = x.key });
                    }
                    // Preselects the shop trade label that matches the draft's shopTradeType.
                    CustomeSelected = CustomeStatu.Where(x => x.Id == _houseSource.AddHouseModel.shopTradeType).FirstOrDefault().Type;
                    foreach (var x in _houseSource.HousePropertyModel.propertyType)
                    {
                        TowardOrPropertyList.Add(x.value);
                        TowardOrProperty.Add(new Property { Type = x.value, Id = x.key });
                    }

                    TowardOrPropertySelected = TowardOrProperty.Where(x => x.Id == _houseSource.AddHouseModel.propertyType).FirstOrDefault().Type;
                }
                else if (_houseSource.AddHouseModel.realtyType == 1203)
                {
                    foreach (var x in _houseSource.HousePropertyModel.tradeStatus)
                    {
                        NowStatuList.Add(x.value);
                        NowStatu.Add(new Property { Type = x.value, Id = x.key });
                    }
                    StatuSelected = NowStatuList[0];
                    foreach (var x in _houseSource.HousePropertyModel.officeType)
                    {
                        OfficeTypeList.Add(x.value);
                        OfficeType.Add(new Property { Type = x.value, Id = x.key });
                    }
                    // The first office type label is shown, while the draft's officeType stays as
                    // it was.
                    OfficeTypeSelected = OfficeTypeList[0];
                    foreach (var x in _houseSource.HousePropertyModel.propertyType)
                    {
                        OfficePropertyTypeList.Add(x.value);
                        OfficeProperty.Add(new Property { Type = x.value, Id = x.key });
                    }
                    OfficePropertySelected = OfficeProperty.Where(x => x.Id == _houseSource.AddHouseModel.propertyType).FirstOrDefault().Type;
                }
                // The listing-status and source lists are filled for every listing type.
                foreach (var x in _houseSource.HousePropertyModel.realtyStatus)
                {
                    RealtyStatusList.Add(x.value);
                    RealtyStatus.Add(new Property { Type = x.value, Id = x.key });
                }
                // Only the display text is set. The draft's realtyStatus keeps its value until
                // ChooseStatu runs.
                RealtyStatusSelected = RealtyStatusList[0];
                foreach (var x in _houseSource.HousePropertyModel.sourceType)
                {
                    SourceList.Add(x.value);
                    Source.Add(new Property { Type = x.value, Id = x.key });
                }
            }
        }
        /// <summary>
        /// Runs on NextCommand. It validates and copies the inputs into the draft in a fixed order:
        /// required text, area, commission or key number, prices, room counts, rent unit, then the
        /// required-field rules. It stops at the first failure with an alert. Values already
        /// written stay in the draft when a later step fails. On success it pushes OwnerPageModel
        /// with the same draft, after a confirmation when the listing status is not 0.
        /// </summary>
        private async void GoOwnerPage(object obj)
        {
            // Check runs first, so empty or "0" inputs get their own messages before any parsing.
            var flag = Check();
            if (!flag)
            {
                return;
            }
            // Check only rejects empty text and the exact text "0", so "0.0" or "00" reach
            // double.TryParse and store 0. The parse uses the current culture's decimal separator.
            double area;
            if (!double.TryParse(Area, out area))
            {
                await CoreMethods.DisplayAlert("", "面积请输入数字", "确认");
                return;
            }
            // The area is written to the draft before the later checks, so it stays there even if
            // a later step stops the method.
            _houseSource.AddHouseModel.constructionArea = area;
            // These three commission types each need a number, stored as commissionNum.
            if (_delegateType == "独家委托" || _delegateType == "业主委托" || _delegateType == "租赁代理")
            {
                if (string.IsNullOrEmpty(DelegateNumber))
                {
                    await CoreMethods.DisplayAlert("", "请输入委托编号", "确认");
                    return;
                }
                // The trimmed text must pass IsMatchPassword; the alert asks for letters or
                // digits.
                if (!DelegateNumber.Trim().IsMatchPassword())
                {
                    await CoreMethods.DisplayAlert("", "委托编号请输入英文或数字", "确认");
                    return;
                }
                _houseSource.AddHouseModel.commissionNum = DelegateNumber.Trim();
            }
            else if (_delegateType == "钥匙委托")
            {
                // For the key commission, the same text is a key number and is stored as keyNum
                // instead.
                if (string.IsNullOrEmpty(DelegateNumber))
                {
                    await CoreMethods.DisplayAlert("", "请输入钥匙编号", "确认");
                    return;
                }
                if (!DelegateNumber.Trim().IsMatchPassword())
                {
                    await CoreMethods.DisplayAlert("", "钥匙编号请输入英文或数字", "确认");
                    return;
                }
                _houseSource.AddHouseModel.keyNum = DelegateNumber.Trim();
            }
            else if (_delegateType == "限时独家")
            {
                // The time-limited exclusive commission needs both a commission number and an
                // expiry date later than today.
                if (string.IsNullOrEmpty(DelegateNumber))
                {
                    await CoreMethods.DisplayAlert("", "请输入委托编号", "确认");
                    return;
                }
                if (!DelegateNumber.Trim().IsMatchPassword())
                {
                    await CoreMethods.DisplayAlert("", "委托编号请输入英文或数字", "确认");
                    return;
                }
                _houseSource.AddHouseModel.commissionNum = DelegateNumber.Trim();
                // An empty date becomes today's date text, which always fails the next check
                // because today is not later than today. The alert is shown, and Date now displays
                // today.
                if (string.IsNullOrEmpty(Date))
                {
                    var date = DateTime.Now;
                    Date = date.ToShortDateString();
                }
                // Date is parsed under the current culture, and Compare >= 0 rejects today and
                // every earlier day; a date one day ahead is the earliest one accepted.
                if (DateTime.Compare(DateTime.Today, DateTime.Parse(Date)) >= 0)
                {
                    await CoreMethods.DisplayAlert("", "限时到期不可选择当前日期及之前的日期", "确认");
                    return;
                }
                // The expiry is stored as the text held in Date, not as a DateTime.
                _houseSource.AddHouseModel.realtyLimitCommission = Date;
            }

            // Price parsing follows the same tradeType split used by Init and Check.
            if (_houseSource.AddHouseModel.tradeType == 1)//售
            {
                double salePrice;
                if (!double.TryParse(SalePrice, out salePrice))
                {
                    await CoreMethods.DisplayAlert("", "价格请输入数字", "确认");
                    return;
                }
                _houseSource.AddHouseModel.salePrice = salePrice;
            }
            else if (_houseSource.AddHouseModel.tradeType == 0)//租
            {
                double rentPrice;
                if (!double.TryParse(RentPrice, out rentPrice))
                {
                    await CoreMethods.DisplayAlert("", "价格请输入数字", "确认");
                    return;
                }
                _houseSource.AddHouseModel.rentPrice = rentPrice;
            }
            else //售租
            {
                double salePrice;
                double rentPrice;
                // In the combined case either failure gives the one message, and neither price is
                // stored unless both parse.
                if (!double.TryParse(SalePrice, out salePrice) || !double.TryParse(RentPrice, out rentPrice))
                {
                    await CoreMethods.DisplayAlert("", "价格请输入数字", "确认");
                    return;
                }
                _houseSource.AddHouseModel.salePrice = salePrice;
                _houseSource.AddHouseModel.rentPrice = rentPrice;
            }
            if (_houseSource.AddHouseModel.realtyType == 1201)
            {
                // Check has already rejected -1, so the positions are in range here. The nullable
                // value goes through ToString and int.Parse to become an int: RoomIndex 2 gives
                // RoomList[2], which is 3.
                _houseSource.AddHouseModel.roomNums = int.Parse(RoomList[RoomIndex].ToString());
                _houseSource.AddHouseModel.livingRoomNums = int.Parse(LivingList[LivingIndex].ToString());
                _houseSource.AddHouseModel.toiletNums = int.Parse(ToiletList[ToiletIndex].ToString());
            }
            // The rent unit text is set for every trade type, sale only included.
            _houseSource.AddHouseModel.unitofRentPrice = "元/月";
            // CheckAdd applies the draft's required-field rules after the numbers have been
            // written to the draft.
            var flag2 = CheckAdd();
            if (!flag2)
            {
                return;
            }
            else
            {
                // A nonzero listing status needs confirmation; the message says such a listing
                // will not be shown in the app. Choosing cancel leaves the user on this page with
                // the draft as already filled.
                if (_houseSource.AddHouseModel.realtyStatus!=0)
                {
                    var isOk = await CoreMethods.DisplayAlert("", "房源状态为非流通状态，录入后该房源无法在app中展示。您确认执行此项操作吗？", "确定", "取消");

                    if (isOk)
                    {
                        // The same draft object is passed on, so the owner step keeps filling the
                        // same model.
                        CoreMethods.PushPageModel<OwnerPageModel>(_houseSource, false, Animate);
                    }
                }
                else
                {
                    CoreMethods.PushPageModel<OwnerPageModel>(_houseSource,false , Animate);
                }
            }
        }
        /// <summary>
        /// 判断面积价格 户型
        /// </summary>
        /// <returns></returns>
        public bool Check()
        {
            // Checks the raw text before any parsing and stops at the first problem, showing its
            // alert and returning false. The order is area, then the prices that the trade type
            // needs, then the room-type picks for residential listings.
            if (string.IsNullOrEmpty(Area))
            {
                CoreMethods.DisplayAlert("", "面积是必填项", "确认");
                return false;
            }
            if (Area == "0")
            {
                CoreMethods.DisplayAlert("", "建筑面积不能为0", "确认");
                return false;
            }
            if (_houseSource.AddHouseModel.tradeType == 1)
            {
                if (string.IsNullOrEmpty(SalePrice))
                {
                    CoreMethods.DisplayAlert("", "售价是必填项", "确认");
                    return false;
                }
                if (SalePrice == "0")
                {
                    CoreMethods.DisplayAlert("", "售价不能为0", "确认");
                    return false;
                }
            }
            else if (_houseSource.AddHouseModel.tradeType == 0)
            {
                if (string.IsNullOrEmpty(RentPrice))
                {
                    CoreMethods.DisplayAlert("", "租价是必填项", "确认");
                    return false;
                }
                if (RentPrice == "0")
                {
                    CoreMethods.DisplayAlert("", "租价不能为0", "确认");
                    return false;
                }
            }
            else
            {
                if (string.IsNullOrEmpty(SalePrice) || string.IsNullOrEmpty(RentPrice))
                {
                    CoreMethods.DisplayAlert("", "售价和租价是必填项", "确认");
                    return false;
                }
                if (SalePrice == "0" || RentPrice == "0")
                {
                    CoreMethods.DisplayAlert("", "售价和租价不能为0", "确认");
                    return false;
                }
            }
            // Room-type picks matter only for residential listings, and -1 is the constructor's
            // value for no choice.
            if (_houseSource.AddHouseModel.realtyType == 1201)
            {
                if (RoomIndex == -1)
                {
                    CoreMethods.DisplayAlert("", "请输入户型 -- 室", "确认");
                    return false;
                }
                if (LivingIndex == -1)
                {
                    CoreMethods.DisplayAlert("", "请输入户型 -- 厅", "确认");
                    return false;
                }
                if (ToiletIndex == -1)
                {
                    CoreMethods.DisplayAlert("", "请输入户型 -- 卫", "确认");
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// 这个方法 判断必填项 如果数据为空则 默认显示 数据全为空
        /// </summary>
        /// <returns></returns>
        private bool CheckAdd()
        {
            // Reads the draft and the required-field flags from CheckFiled.returnData. When those
            // flags are null, every case passes.
            AddHouse addHouse = _houseSource.AddHouseModel;
            ReturnData data = _houseSource.CheckFiled.returnData;
            if (data != null)
            {
                // Only one rule is checked per call. When the area is required, its result decides
                // and prices are not examined. Otherwise the rent or sale price is checked if
                // tradeType is 0 or 1 and that price is required. The combined trade type has no
                // price rule here.
                if (data.constructionArea.isRequired == true)
                {
                    if (addHouse.constructionArea == null)
                    {
                        CoreMethods.DisplayAlert("", "面积是必填项", "确定");
                        return false;
                    }
                    return true;
                }
                else
                {
                    if (_houseSource.AddHouseModel.tradeType == 0 && data.rentPrice.isRequired == true)
                    {
                        if (addHouse.rentPrice == null)
                        {
                            CoreMethods.DisplayAlert("", "价格是必填项", "确定");
                            return false;
                        }
                        return true;
                    }
                    else if (_houseSource.AddHouseModel.tradeType == 1 && data.salePrice.isRequired == true)
                    {
                        if (addHouse.salePrice == null)
                        {
                            CoreMethods.DisplayAlert("", "价格是必填项", "确定");
                            return false;
                        }
                        return true;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// 获取委托类型
        /// </summary>
        /// <param name="index"></param>
        public void ChooseDelegate(int index, string name)
        {
            // The index must fall within Delegate. The name is kept for GoOwnerPage's branch
            // choice, so it must equal one of the names compared there for a number to be checked
            // and stored.
            _houseSource.AddHouseModel.commissionType = Delegate[index].Id;
            _delegateType = name;
        }
        /// <summary>
        /// 装修２级行业
        /// </summary>
        /// <param name="index"></param>
        public void ChooseDecoration(int index)
        {
            // The index refers to CustomeStatu, whose meaning depends on the listing type. For
            // types other than 1201 and 1202 nothing is written.
            if (_houseSource.AddHouseModel.realtyType == 1201)
            {
                _houseSource.AddHouseModel.decorationLevel = CustomeStatu[index].Id;
            }
            else if (_houseSource.AddHouseModel.realtyType == 1202)
            {
                _houseSource.AddHouseModel.shopTradeType = CustomeStatu[index].Id;
            }
        }
        /// <summary>
        /// 朝向和产权
        /// </summary>
        /// <param name="index"></param>
        public void Choosetoward(int index)
        {
            // Office listings are not handled here; their property right goes through
            // ChooseOfficePropertyType.
            if (_houseSource.AddHouseModel.realtyType == 1201)
            {
                _houseSource.AddHouseModel.faceOrientation = TowardOrProperty[index].Id;
            }
            else if (_houseSource.AddHouseModel.realtyType == 1202)
            {
                _houseSource.AddHouseModel.propertyType = TowardOrProperty[index].Id;
            }
        }
        /// <summary>
        /// 房源状态
        /// </summary>
        /// <param name="index"></param>
        public void ChooseStatu(int index)
        {
            // The index must be within RealtyStatus. A key other than 0 later triggers the
            // confirmation prompt in GoOwnerPage.
            _houseSource.AddHouseModel.realtyStatus = RealtyStatus[index].Id;
        }
        /// <summary>
        /// 来源
        /// </summary>
        /// <param name="index"></param>
        public void ChooseSource(int index)
        {
            // The index must be within Source, which Init fills for every listing type.
            _houseSource.AddHouseModel.sourceType = Source[index].Id;
        }
        /// <summary>
        /// 当前状态
        /// </summary>
        /// <param name="index"></param>
        public void ChooseNowStatu(int index)
        {
            // NowStatu is filled only for shops and office listings, so only those give this
            // method a valid index.
            _houseSource.AddHouseModel.tradeStatus = NowStatu[index].Id;
        }
        /// <summary>
        /// Meaningful only for office listings, where Init fills OfficeType.
        /// </summary>
        public void ChooseOfficeType(int index)
        {
            _houseSource.AddHouseModel.officeType = OfficeType[index].Id;
        }
        /// <summary>
        /// Writes the same propertyType field that Choosetoward sets for shops, here taken from the
        /// office list.
        /// </summary>
        public void ChooseOfficePropertyType(int index)
        {
            _houseSource.AddHouseModel.propertyType = OfficeProperty[index].Id;
        }
    }
}
