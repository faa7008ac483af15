/*
 * Edits an existing client's buy or rent requirement. Init copies a BuyDetailInfo into bindable
 * properties, awaits GetClientDictionary, fills the picker lists in dictionary order and then
 * calls SetDefault to turn the detail's display texts into picker indexes. One overlay with
 * LeftList and RightList serves the room, living-room and toilet ranges, and _selectedIndex tells
 * OK which pair to write. ReverseInit takes back the note and district choices from the pages that
 * GoAddNote and GoLoaction push with the shared _clientModel. SaveDataToPost validates, fills
 * _clientModel.ClientSource_edit, calls EditCustomer and picks its navigation by comparing the
 * saved trade type with the one captured in Init.
 */
using System;
using FenviVex.Services.ClientSource;
using FenviVex.Models.ClientSource.AddClient;
using FenviVex.Common;
using System.Collections.ObjectModel;
using FenviVex.Models.ClientSource;
using System.Collections.Generic;
using System.Linq;
using FenviVex.Models;
using FenviVex.Models.HouseSourceModel.AddNewHouse;
using FenviVex.PageModels.ClientSource.AddClient;

namespace FenviVex.PageModels.ClientSource
{
    /// <summary>
    /// View model behind the edit page. Its state lives in two places: bindable properties the view
    /// edits, and _clientModel, which is handed by reference to the note and district pages and
    /// holds the request object sent on save.
    /// </summary>
    public class EditRentalDetailPageModel : BasePageModel
    {
        #region 进入页面静态数据
        /// <summary>
        /// Backing field for the memo text. The setter only raises change notification; Init and
        /// ReverseInit also copy the value into _clientModel.ClientSource_edit.Memo, because save
        /// sends that copy and never reads Note itself.
        /// </summary>
        private string _note;
        public string Note
        {
            get { return _note; }
            set
            {
                if (_note == value)
                {
                    return;
                }
                _note = value;
                RaisePropertyChanged(() => Note);
            }
        }

        /// <summary>
        /// Display texts from StaueStr through DecorationLevelStr are set once in Init from the
        /// detail's string fields. Nothing in this class reads them back; the values that get saved
        /// come from the picker indexes instead.
        /// </summary>
        private string _staueStr;
        public string StaueStr
        {
            get { return _staueStr; }
            set
            {
                if (_staueStr == value)
                {
                    return;
                }
                _staueStr = value;
                RaisePropertyChanged(() => StaueStr);
            }
        }

        private string _typeStr;
        public string TypeStr
        {
            get { return _typeStr; }
            set
            {
                if (_typeStr == value)
                {
                    return;
                }
                _typeStr = value;
                RaisePropertyChanged(() => TypeStr);
            }
        }

        private string _coustomLeaveStr;
        public string CoustomLeaveStr
        {
            get { return _coustomLeaveStr; }
            set
            {
                if (_coustomLeaveStr == value)
                {
                    return;
                }
                _coustomLeaveStr = value;
                RaisePropertyChanged(() => CoustomLeaveStr);
            }
        }

        private string _sourceStr;
        public string SourceStr
        {
            get { return _sourceStr; }
            set
            {
                if (_sourceStr == value)
                {
                    return;
                }
                _sourceStr = value;
                RaisePropertyChanged(() => SourceStr);
            }
        }

        private string _payTypeStr;
        public string PayTypeStr
        {
            get { return _payTypeStr; }
            set
            {
                if (_payTypeStr == value)
                {
                    return;
                }
                _payTypeStr = value;
                RaisePropertyChanged(() => PayTypeStr);
            }
        }

        private string _usreTypeStr;
        public string UsreTypeStr
        {
            get { return _usreTypeStr; }
            set
            {
                if (_usreTypeStr == value)
                {
                    return;
                }
                _usreTypeStr = value;
                RaisePropertyChanged(() => UsreTypeStr);
            }
        }

        private string _shopTradeNameStr;
        public string ShopTradeNameStr
        {
            get { return _shopTradeNameStr; }
            set
            {
                if (_shopTradeNameStr == value)
                {
                    return;
                }
                _shopTradeNameStr = value;
                RaisePropertyChanged(() => ShopTradeNameStr);
            }
        }

        private string _faceOrientationStr;
        public string FaceOrientationStr
        {
            get { return _faceOrientationStr; }
            set
            {
                if (_faceOrientationStr == value)
                {
                    return;
                }
                _faceOrientationStr = value;
                RaisePropertyChanged(() => FaceOrientationStr);
            }
        }

        private string _decorationLevelStr;
        public string DecorationLevelStr
        {
            get { return _decorationLevelStr; }
            set
            {
                if (_decorationLevelStr == value)
                {
                    return;
                }
                _decorationLevelStr = value;
                RaisePropertyChanged(() => DecorationLevelStr);
            }
        }

        /// <summary>
        /// Realty type code parsed from senderModel.strRealtyType near the end of Init's
        /// synchronous part. Other methods compare BizRealtyType.ToString() with "1301" or "1302".
        /// A null value formats as an empty string, so it matches neither branch and the house and
        /// shop fields are left out.
        /// </summary>
        private int? _bizRealtyType;
        public int? BizRealtyType
        {
            get { return _bizRealtyType; }
            set
            {
                if (_bizRealtyType == value)
                {
                    return;
                }
                _bizRealtyType = value;
                RaisePropertyChanged(() => BizRealtyType);
            }
        }

        /// <summary>
        /// Trade type currently selected on the page: 1 for buy, 0 for rent, as the inline note in
        /// SaveDataToPost states. It starts as the detail's value and changes only when a checkbox
        /// command is confirmed. Its value on save chooses which price pair to fill and which
        /// detail page to open next.
        /// </summary>
        private int? _tradeTypeValue;
        public int? TradeType
        {
            get { return _tradeTypeValue; }
            set
            {
                if (_tradeTypeValue == value)
                {
                    return;
                }
                _tradeTypeValue = value;
                RaisePropertyChanged(() => TradeType);
            }
        }

        /// <summary>
        /// Trade type as it was when the page opened, copied from senderModel.TradeType.Value in
        /// Init. SaveDataToPost compares the saved TradeType against it. If they are equal, the
        /// page just pops; if they differ, a different detail page is pushed.
        /// </summary>
        private int _tradeType;

        /// <summary>
        /// Every assignment in this class sets IsBuyBoxChecked and IsRentBoxChecked as an opposite
        /// pair, so exactly one box shows as checked after each full step.
        /// </summary>
        private bool _isBuyBoxChecked;
        public bool IsBuyBoxChecked
        {
            get { return _isBuyBoxChecked; }
            set
            {
                if (_isBuyBoxChecked == value)
                {
                    return;
                }
                _isBuyBoxChecked = value;

                RaisePropertyChanged(() => IsBuyBoxChecked);

            }
        }

        private bool _isRentBoxChecked;
        public bool IsRentBoxChecked
        {
            get { return _isRentBoxChecked; }
            set
            {
                if (_isRentBoxChecked == value)
                {
                    return;
                }
                _isRentBoxChecked = value;

                RaisePropertyChanged(() => IsRentBoxChecked);

            }
        }


        /// <summary>
        /// Bound to the buy checkbox. It runs BuyChangedCommFunc, which asks for confirmation
        /// before switching the page to buy mode.
        /// </summary>
        private Xamarin.Forms.Command _buyChangedComm;
        public Xamarin.Forms.Command BuyChangedComm
        {
            get { return _buyChangedComm; }
            set
            {
                if (Equals(_buyChangedComm, value))
                {
                    return;
                }
                _buyChangedComm = value;
                RaisePropertyChanged(() => BuyChangedComm);
            }
        }


        /// <summary>
        /// Bound to the rent checkbox. It runs RentChangedCommFunc, the mirror of the buy command.
        /// </summary>
        private Xamarin.Forms.Command _rentChangedComm;
        public Xamarin.Forms.Command RentChangedComm
        {
            get { return _rentChangedComm; }
            set
            {
                if (Equals(_rentChangedComm, value))
                {
                    return;
                }
                _rentChangedComm = value;
                RaisePropertyChanged(() => RentChangedComm);
            }
        }

        /// <summary>
        /// Price unit label: "万" in buy mode and "元/月" in rent mode. It is kept in step with
        /// TradeType by the constructor, Init and both checkbox commands.
        /// </summary>
        private string _priceTypeLabStr;
        public string PriceTypeLabStr
        {
            get { return _priceTypeLabStr; }
            set
            {
                if (_priceTypeLabStr == value)
                {
                    return;
                }
                _priceTypeLabStr = value;
                RaisePropertyChanged(() => PriceTypeLabStr);
            }
        }

        /// <summary>
        /// Caption in front of the price inputs. It switches between "总价:" and "租价:" together with
        /// PriceTypeLabStr.
        /// </summary>
        private string _priceAllOrRentalLabStr;
        public string PriceAllOrRentalLabStr
        {
            get { return _priceAllOrRentalLabStr; }
            set
            {
                if (_priceAllOrRentalLabStr == value)
                {
                    return;
                }
                _priceAllOrRentalLabStr = value;
                RaisePropertyChanged(() => PriceAllOrRentalLabStr);
            }
        }
        #endregion 

        #region 静态数据命令

        /// <summary>
        /// Opens AddNotePageModel with _clientModel. The edited note comes back through
        /// ReverseInit.
        /// </summary>
        private Xamarin.Forms.Command _goAddNoteCommand;
        public Xamarin.Forms.Command GoAddNoteCommand
        {
            get { return _goAddNoteCommand; }
            set
            {
                if (Equals(_goAddNoteCommand, value))
                {
                    return;
                }
                _goAddNoteCommand = value;
                RaisePropertyChanged(() => GoAddNoteCommand);
            }
        }

        /// <summary>
        /// Opens ChanceDistrictPageModel with _clientModel. The chosen districts come back through
        /// ReverseInit as DistricAndArea entries.
        /// </summary>
        private Xamarin.Forms.Command _goLoacation;
        public Xamarin.Forms.Command GoLoacation
        {
            get { return _goLoacation; }
            set
            {
                if (Equals(_goLoacation, value))
                {
                    return;
                }
                _goLoacation = value;
                RaisePropertyChanged(() => GoLoacation);
            }
        }

        /// <summary>
        /// Runs SaveDataToPost, which does nothing further when the network check fails.
        /// </summary>
        private Xamarin.Forms.Command _saveCommand;
        public Xamarin.Forms.Command SaveCommand
        {
            get { return _saveCommand; }
            set
            {
                if (Equals(_saveCommand, value))
                {
                    return;
                }
                _saveCommand = value;
                RaisePropertyChanged(() => SaveCommand);
            }
        }
        #endregion

        #region 添加片区

        /// <summary>
        /// Holds either the placeholder "最多选择六个片区" or the built district text. The constructor,
        /// CheckValuesIsHasDone and ReverseInit all compare against that exact literal, so changing
        /// the placeholder means changing it in all three places.
        /// </summary>
        private string _location;
        /// <summary>
        /// /片区
        /// </summary>
        public string Location
        {
            get { return _location; }
            set
            {
                if (_location == value)
                {
                    return;
                }
                _location = value;
                RaisePropertyChanged(() => Location);
            }
        }

        /// <summary>
        /// Each picker list from Decoration through Trade holds only the value texts of one
        /// ClientDictionary list, added in that list's order. Because of this, a picker index can
        /// be used directly as an index into the dictionary list when SaveDataToPost reads the key.
        /// </summary>
        private ObservableCollection<string> _decoration;
        /// <summary>
        /// 装修程度与状态
        /// </summary>
        public ObservableCollection<string> Decoration
        {
            get { return _decoration; }
            set
            {
                if (Equals(_decoration, value))
                {
                    return;
                }
                _decoration = value;
                RaisePropertyChanged(() => Decoration);
            }

        }
        /// <summary>
        /// Selected decoration index, 0 on a new instance. SetDefault can set it to -1 when the
        /// detail text is not in the list, and save then skips DecorationLevel.
        /// </summary>
        int _decorationIndex;
        public int DecorationIndex
        {
            get
            {
                return _decorationIndex;
            }
            set
            {
                if (_decorationIndex == value)
                    return;
                _decorationIndex = value;
                RaisePropertyChanged(() => DecorationIndex);
            }
        }

        private ObservableCollection<string> _toward;
        /// <summary>
        /// 朝向
        /// </summary>
        public ObservableCollection<string> Toward
        {
            get { return _toward; }
            set
            {
                if (Equals(_toward, value))
                {
                    return;
                }
                _toward = value;
                RaisePropertyChanged(() => Toward);
            }

        }
        /// <summary>
        /// Selected orientation index. As with DecorationIndex, the value -1 makes save skip
        /// FaceOrientation.
        /// </summary>
        int _towardIndex;
        public int TowardIndex
        {
            get
            {
                return _towardIndex;
            }
            set
            {
                if (_towardIndex == value)
                    return;
                _towardIndex = value;
                RaisePropertyChanged(() => TowardIndex);
            }
        }

        private ObservableCollection<string> _statu;
        /// <summary>
        /// 状态
        /// </summary>
        public ObservableCollection<string> Statu
        {
            get { return _statu; }
            set
            {
                if (Equals(_statu, value))
                {
                    return;
                }
                _statu = value;
                RaisePropertyChanged(() => Statu);
            }

        }
        /// <summary>
        /// Selected customer status index. SetDefault sets it from strCustomerStatus, and save uses
        /// it to look up customerStatus without checking for -1.
        /// </summary>
        int _statuIndex;
        public int StatuIndex
        {
            get
            {
                return _statuIndex;
            }
            set
            {
                if (_statuIndex == value)
                    return;
                _statuIndex = value;
                RaisePropertyChanged(() => StatuIndex);
            }
        }

        private ObservableCollection<string> _publicCustomer;
        /// <summary>
        /// 公私盘
        /// </summary>
        public ObservableCollection<string> PublicCustomer
        {
            get { return _publicCustomer; }
            set
            {
                if (Equals(_publicCustomer, value))
                {
                    return;
                }
                _publicCustomer = value;
                RaisePropertyChanged(() => PublicCustomer);
            }

        }
        /// <summary>
        /// Index into publicCustomerType. It is set by SetDefault and read by save in the same way
        /// as StatuIndex.
        /// </summary>
        int _publicCustomerIndex;
        public int PublicCustomerIndex
        {
            get
            {
                return _publicCustomerIndex;
            }
            set
            {
                if (_publicCustomerIndex == value)
                    return;
                _publicCustomerIndex = value;
                RaisePropertyChanged(() => PublicCustomerIndex);
            }
        }

        private ObservableCollection<string> _clientLevel;
        /// <summary>
        /// 客户级别
        /// </summary>
        public ObservableCollection<string> ClientLevel
        {
            get { return _clientLevel; }
            set
            {
                if (Equals(_clientLevel, value))
                {
                    return;
                }
                _clientLevel = value;
                RaisePropertyChanged(() => ClientLevel);
            }

        }
        /// <summary>
        /// Index into customerClass. It is set from strCustomerClass in SetDefault.
        /// </summary>
        int _clientLevelIndex;
        public int ClientLevelIndex
        {
            get
            {
                return _clientLevelIndex;
            }
            set
            {
                if (_clientLevelIndex == value)
                    return;
                _clientLevelIndex = value;
                RaisePropertyChanged(() => ClientLevelIndex);
            }
        }


        private ObservableCollection<string> _source;
        /// <summary>
        /// 来源
        /// </summary>
        public ObservableCollection<string> Source
        {
            get { return _source; }
            set
            {
                if (Equals(_source, value))
                {
                    return;
                }
                _source = value;
                RaisePropertyChanged(() => Source);
            }

        }
        /// <summary>
        /// Index into sourceType. It is set from StrSourceType in SetDefault.
        /// </summary>
        int _sourceIndex;
        public int SourceIndex
        {
            get
            {
                return _sourceIndex;
            }
            set
            {
                if (_sourceIndex == value)
                    return;
                _sourceIndex = value;
                RaisePropertyChanged(() => SourceIndex);
            }
        }

        private ObservableCollection<string> _payType;
        /// <summary>
        /// 支付方式
        /// </summary>
        public ObservableCollection<string> PayType
        {
            get { return _payType; }
            set
            {
                if (Equals(_payType, value))
                {
                    return;
                }
                _payType = value;
                RaisePropertyChanged(() => PayType);
            }

        }
        /// <summary>
        /// Index into payType. It is set from strPayType in SetDefault.
        /// </summary>
        int _payTypeIndex;
        public int PayTypeIndex
        {
            get
            {
                return _payTypeIndex;
            }
            set
            {
                if (_payTypeIndex == value)
                    return;
                _payTypeIndex = value;
                RaisePropertyChanged(() => PayTypeIndex);
            }
        }

        private ObservableCollection<string> _useType;
        /// <summary>
        /// 使用现状
        /// </summary>
        public ObservableCollection<string> UseType
        {
            get { return _useType; }
            set
            {
                if (Equals(_useType, value))
                {
                    return;
                }
                _useType = value;
                RaisePropertyChanged(() => UseType);
            }

        }
        /// <summary>
        /// Index into liveStatus. Save writes LiveStatus only when this is not -1.
        /// </summary>
        int _useTypeIndex;
        public int UseTypeIndex
        {
            get
            {
                return _useTypeIndex;
            }
            set
            {
                if (_useTypeIndex == value)
                    return;
                _useTypeIndex = value;
                RaisePropertyChanged(() => UseTypeIndex);
            }
        }

        private ObservableCollection<string> _trade;
        /// <summary>
        /// 商铺行业类型
        /// </summary>
        public ObservableCollection<string> Trade
        {
            get { return _trade; }
            set
            {
                if (Equals(_trade, value))
                {
                    return;
                }
                _trade = value;
                RaisePropertyChanged(() => Trade);
            }

        }
        /// <summary>
        /// Index into shopTradeType. It is used only when BizRealtyType is 1302, and then save
        /// writes both ShopTradeID, taken from the key, and ShopTradeName, taken from the value.
        /// </summary>
        int _tradeIndex;
        public int TradeIndex
        {
            get
            {
                return _tradeIndex;
            }
            set
            {
                if (_tradeIndex == value)
                    return;
                _tradeIndex = value;
                RaisePropertyChanged(() => TradeIndex);
            }
        }
        /// <summary>
        /// Init sets the two visibility flags from strRealtyType: "1301" shows the house fields,
        /// "1302" shows the shop fields and "1303" shows neither. Any other code leaves them at
        /// their current values, which are false on a new instance.
        /// </summary>
        private bool _houseVisible;

        public bool HouseVisible
        {
            get
            {
                return _houseVisible;
            }
            set
            {
                if (_houseVisible == value)
                    return;
                _houseVisible = value;
                RaisePropertyChanged(() => HouseVisible);
            }
        }

        private bool _shopVisible;

        public bool ShopVisible
        {
            get
            {
                return _shopVisible;
            }
            set
            {
                if (_shopVisible == value)
                    return;
                _shopVisible = value;
                RaisePropertyChanged(() => ShopVisible);
            }
        }

        #endregion

        #region 选择室厅卫

        /// <summary>
        /// The start column of the shared range picker. The three Selected* methods clear and
        /// refill it every time the overlay opens, so selections from an earlier picker never carry
        /// over.
        /// </summary>
        private ObservableCollection<PivotItemModel> _leftList;
        public ObservableCollection<PivotItemModel> LeftList
        {
            get { return _leftList; }
            set
            {
                if (Equals(_leftList, value))
                {
                    return;
                }
                _leftList = value;
                RaisePropertyChanged(() => LeftList);
            }

        }

        /// <summary>
        /// The end column of the range picker. It is filled with the same Ids as LeftList.
        /// </summary>
        private ObservableCollection<PivotItemModel> _rightList;
        public ObservableCollection<PivotItemModel> RightList
        {
            get { return _rightList; }
            set
            {
                if (Equals(_rightList, value))
                {
                    return;
                }
                _rightList = value;
                RaisePropertyChanged(() => RightList);
            }
        }

        /// <summary>
        /// Opens the room-range picker through SelectedRoom. LivingSelected and ToileSelected do
        /// the same for living rooms and toilets.
        /// </summary>
        private Xamarin.Forms.Command _roomSelected;
        public Xamarin.Forms.Command RoomSelected
        {
            get { return _roomSelected; }
            set
            {
                if (Equals(_roomSelected, value))
                {
                    return;
                }
                _roomSelected = value;
                RaisePropertyChanged(() => RoomSelected);
            }
        }

        private Xamarin.Forms.Command _livingSelected;
        public Xamarin.Forms.Command LivingSelected
        {
            get { return _livingSelected; }
            set
            {
                if (Equals(_livingSelected, value))
                {
                    return;
                }
                _livingSelected = value;
                RaisePropertyChanged(() => LivingSelected);
            }
        }

        private Xamarin.Forms.Command _toileSelected;
        public Xamarin.Forms.Command ToileSelected
        {
            get { return _toileSelected; }
            set
            {
                if (Equals(_toileSelected, value))
                {
                    return;
                }
                _toileSelected = value;
                RaisePropertyChanged(() => ToileSelected);
            }
        }

        /// <summary>
        /// Confirms the overlay through OK. CancelCommand closes it without writing any range.
        /// </summary>
        private Xamarin.Forms.Command _okCommand;
        public Xamarin.Forms.Command OKCommand
        {
            get { return _okCommand; }
            set
            {
                if (Equals(_okCommand, value))
                {
                    return;
                }
                _okCommand = value;
                RaisePropertyChanged(() => OKCommand);
            }
        }

        private Xamarin.Forms.Command _cancelCommand;
        public Xamarin.Forms.Command CancelCommand
        {
            get { return _cancelCommand; }
            set
            {
                if (Equals(_cancelCommand, value))
                {
                    return;
                }
                _cancelCommand = value;
                RaisePropertyChanged(() => CancelCommand);
            }
        }

        /// <summary>
        /// Shows or hides the range-picker overlay. The Selected* methods set it to true, and both
        /// OK and Cancel set it to false.
        /// </summary>
        private bool _selectedVisible;

        public bool SelectedVisible
        {
            get
            {
                return _selectedVisible;
            }
            set
            {
                if (_selectedVisible == value)
                    return;
                _selectedVisible = value;
                RaisePropertyChanged(() => SelectedVisible);
            }
        }
        /// <summary>
        /// The six nullable bounds, from RoomStart to ToiletEnd, are sent on save exactly as they
        /// are. Init copies them from the detail even when only one bound of a pair has a value,
        /// and OK overwrites a pair only when both columns have a selection.
        /// </summary>
        private int? _roomStart;
        public int? RoomStart
        {
            get { return _roomStart; }
            set
            {
                if (_roomStart == value)
                {
                    return;
                }
                _roomStart = value;
                RaisePropertyChanged(() => RoomStart);
            }
        }

        private int? _roomEnd;
        public int? RoomEnd
        {
            get { return _roomEnd; }
            set
            {
                if (_roomEnd == value)
                {
                    return;
                }
                _roomEnd = value;
                RaisePropertyChanged(() => RoomEnd);
            }
        }

        private int? _livingStart;
        public int? LivingStart
        {
            get { return _livingStart; }
            set
            {
                if (_livingStart == value)
                {
                    return;
                }
                _livingStart = value;
                RaisePropertyChanged(() => LivingStart);
            }
        }

        private int? _livingEnd;
        public int? LivingEnd
        {
            get { return _livingEnd; }
            set
            {
                if (_livingEnd == value)
                {
                    return;
                }
                _livingEnd = value;
                RaisePropertyChanged(() => LivingEnd);
            }
        }

        private int? _toiletStart;
        public int? ToiletStart
        {
            get { return _toiletStart; }
            set
            {
                if (_toiletStart == value)
                {
                    return;
                }
                _toiletStart = value;
                RaisePropertyChanged(() => ToiletStart);
            }
        }

        private int? _toiletEnd;
        public int? ToiletEnd
        {
            get { return _toiletEnd; }
            set
            {
                if (_toiletEnd == value)
                {
                    return;
                }
                _toiletEnd = value;
                RaisePropertyChanged(() => ToiletEnd);
            }
        }


        /// <summary>
        /// Room range text. It is either the "请选择" placeholder or a "start-end" string. Validation
        /// for type 1301 compares it with the placeholder and with "0-0". The room picker starts at
        /// 1, so "0-0" can only come from a detail that Init loaded with both room bounds equal to
        /// 0.
        /// </summary>
        private string _roomLable;
        public string RoomLable
        {
            get { return _roomLable; }
            set
            {
                if (_roomLable == value)
                {
                    return;
                }
                _roomLable = value;
                RaisePropertyChanged(() => RoomLable);
            }
        }

        private string _livingLable;
        public string LivingLable
        {
            get { return _livingLable; }
            set
            {
                if (_livingLable == value)
                {
                    return;
                }
                _livingLable = value;
                RaisePropertyChanged(() => LivingLable);
            }
        }

        private string _toileLable;
        public string ToileLable
        {
            get { return _toileLable; }
            set
            {
                if (_toileLable == value)
                {
                    return;
                }
                _toileLable = value;
                RaisePropertyChanged(() => ToileLable);
            }
        }

        /// <summary>
        /// Tells OK which range the open overlay is editing: 0 for rooms, 1 for living rooms and 2
        /// for toilets. It is set by the Selected* method that opened the overlay.
        /// </summary>
        private int _selectedIndex;
        #endregion

        #region 初始请求数据
        /// <summary>
        /// Customer id taken from the detail. The trade-change branches of save read
        /// CustomerID.Value, so a null id fails there.
        /// </summary>
        private int? _coustomerID;
        public int? CoustomerID
        {
            get { return _coustomerID; }
            set
            {
                if (_coustomerID == value)
                {
                    return;
                }
                _coustomerID = value;
                RaisePropertyChanged(() => CoustomerID);
            }
        }

        /// <summary>
        /// Area and price bounds are kept as entry text. CheckValuesIsHasDone and SaveDataToPost
        /// convert them with double.Parse, which uses the current culture, the same culture the
        /// nullable-to-string conversions in Init use.
        /// </summary>
        private string _areaLow;
        public string AreaLow
        {
            get { return _areaLow; }
            set
            {
                if (_areaLow == value)
                {
                    return;
                }
                _areaLow = value;
                RaisePropertyChanged(() => AreaLow);
            }
        }

        private string _areaHigh;
        public string AreaHigh
        {
            get { return _areaHigh; }
            set
            {
                if (_areaHigh == value)
                {
                    return;
                }
                _areaHigh = value;
                RaisePropertyChanged(() => AreaHigh);
            }
        }

        private string _priceLow;
        public string PriceLow
        {
            get { return _priceLow; }
            set
            {
                if (_priceLow == value)
                {
                    return;
                }
                _priceLow = value;
                RaisePropertyChanged(() => PriceLow);
            }
        }

        private string _priceHigh;
        public string PriceHigh
        {
            get { return _priceHigh; }
            set
            {
                if (_priceHigh == value)
                {
                    return;
                }
                _priceHigh = value;
                RaisePropertyChanged(() => PriceHigh);
            }
        }
        #endregion

        /// <summary>
        /// Shared state passed by reference to AddNotePageModel and ChanceDistrictPageModel. It
        /// carries the EditCustomerDto request (ClientSource_edit), the dictionary loaded in Init,
        /// and the Location text.
        /// </summary>
        private ClientModel _clientModel;

        /// <summary>
        /// Caption for the realty kind, set in Init from strRealtyType and, for type 1301, from
        /// UseType.
        /// </summary>
        private string _housetypeStr;

        public string HousetypeStr
        {
            get
            {
                return _housetypeStr;
            }
            set
            {
                if (_housetypeStr == value)
                    return;
                _housetypeStr = value;
                RaisePropertyChanged(() => HousetypeStr);
            }
        }


        /// <summary>
        /// The detail object received by Init. SaveDataToPost reads it again for commissionDate and
        /// UseType, so it must stay assigned for the whole life of the page.
        /// </summary>
        private BuyDetailInfo _senderModel;
        public BuyDetailInfo senderModel
        {
            get { return _senderModel; }
            set
            {
                if (Equals(_senderModel, value))
                {
                    return;
                }
                _senderModel = value;
                RaisePropertyChanged(() => senderModel);
            }
        }

        /// <summary>
        /// Assigned an empty instance in the constructor. Init stores the loaded dictionary in
        /// _clientModel.ClientDictionary, not here.
        /// </summary>
        private ClientDictionartyDto _clientDictDto;
        public ClientDictionartyDto ClientDictDto
        {
            get { return _clientDictDto; }
            set
            {
                if (Equals(_clientDictDto, value))
                {
                    return;
                }
                _clientDictDto = value;
                RaisePropertyChanged(() => ClientDictDto);
            }
        }

        private readonly IClientSourceServices _clientService;

        /// <summary>
        /// Creates the request and dictionary holders, sets the placeholder texts that validation
        /// compares against, and wires every command. The page starts in buy mode, and Init changes
        /// this if the detail is a rent requirement.
        /// </summary>
        public EditRentalDetailPageModel(IClientSourceServices clientService)
        {
            _clientModel = new ClientModel();
            _clientModel.ClientSource_edit = new EditCustomerDto();
            _clientModel.ClientSource = new AddClientData();
            ClientDictDto = new ClientDictionartyDto();


            RoomLable = "请选择";
            LivingLable = "请选择";
            ToileLable = "请选择";
            LeftList = new ObservableCollection<PivotItemModel>();
            RightList = new ObservableCollection<PivotItemModel>();

            _clientService = clientService;
            Location = "最多选择六个片区";
            GoAddNoteCommand = new Xamarin.Forms.Command(GoAddNote);
            GoLoacation = new Xamarin.Forms.Command(GoLoaction);
            SaveCommand = new Xamarin.Forms.Command(SaveDataToPost);
            RoomSelected = new Xamarin.Forms.Command(SelectedRoom);
            LivingSelected = new Xamarin.Forms.Command(SelectedLiving);
            ToileSelected = new Xamarin.Forms.Command(SelectedToilet);
            OKCommand = new Xamarin.Forms.Command(OK);
            CancelCommand = new Xamarin.Forms.Command(Cancel);

            IsBuyBoxChecked = true;
            IsRentBoxChecked = false;

            PriceTypeLabStr = "万";
            PriceAllOrRentalLabStr = "总价:";


            BuyChangedComm = new Xamarin.Forms.Command(BuyChangedCommFunc);
            RentChangedComm = new Xamarin.Forms.Command(RentChangedCommFunc);
        }

        /// <summary>
        /// Confirmation flow for switching to buy. The boxes are first set back to the rent state,
        /// so the tapped checkbox does not stay switched if the user declines. Only after "确定" does
        /// the page switch to buy mode and set TradeType to 1. The switch takes effect on the
        /// server only when the page is saved.
        /// </summary>
        private async void BuyChangedCommFunc()
        {
            IsBuyBoxChecked = false;
            IsRentBoxChecked = true;
            bool b = await CoreMethods.DisplayAlert("您确定将租售状态改为求购吗?", "修改成功后，该客户信息将从求租列表中删除", "确定", "取消");
            if (b)
            {
                IsBuyBoxChecked = true;
                IsRentBoxChecked = false;
            }
            else
            {
                return;
            }
            TradeType = 1;
            PriceTypeLabStr = "万";
            PriceAllOrRentalLabStr = "总价:";
        }

        /// <summary>
        /// Mirror of BuyChangedCommFunc. The boxes are first set back to the buy state, and only
        /// after confirmation does the page switch to rent mode, with TradeType set to 0 and the
        /// monthly rent labels.
        /// </summary>
        private async void RentChangedCommFunc()
        {
            IsBuyBoxChecked = true;
            IsRentBoxChecked = false;
            bool b = await CoreMethods.DisplayAlert("您确定将租售状态改为求租吗?", "修改成功后，该客户信息将从求购列表中删除", "确定", "取消");
            if (b)
            {
                IsBuyBoxChecked = false;
                IsRentBoxChecked = true;
            }
            else
            {
                return;
            }
            TradeType = 0;
            PriceTypeLabStr = "元/月";
            PriceAllOrRentalLabStr = "租价:";
        }

        /// <summary>
        /// Closes the overlay. The bounds and labels keep their previous values.
        /// </summary>
        private void Cancel(object obj)
        {
            SelectedVisible = false;
        }


        /// <summary>
        /// The overlay is closed before the checks, so it also closes when nothing was chosen. The
        /// method returns without changes unless both columns have a selected item, and then it
        /// takes the first selected Id from each column. For example, choosing 2 on the left and 3
        /// on the right while rooms are open sets RoomStart 2, RoomEnd 3 and RoomLable "2-3".
        /// </summary>
        private void OK(object obj)
        {
            SelectedVisible = false;

            if (LeftList.Any(x => x.IsSelected) == false)
            {
                return;
            }
            if (RightList.Any(x => x.IsSelected) == false)
            {
                return;
            }
            // Only the branch that matches the picker that opened the overlay runs, because the
            // three index values are distinct.
            if (_selectedIndex == 0)
            {
                RoomStart = LeftList.Where(x => x.IsSelected).FirstOrDefault().Id;
                RoomEnd = RightList.Where(x => x.IsSelected).FirstOrDefault().Id;
                RoomLable = string.Format("{0}-{1}", RoomStart, RoomEnd);
            }
            if (_selectedIndex == 1)
            {
                LivingStart = LeftList.Where(x => x.IsSelected).FirstOrDefault().Id;
                LivingEnd = RightList.Where(x => x.IsSelected).FirstOrDefault().Id;
                LivingLable = string.Format("{0}-{1}", LivingStart, LivingEnd);
            }
            if (_selectedIndex == 2)
            {
                ToiletStart = LeftList.Where(x => x.IsSelected).FirstOrDefault().Id;
                ToiletEnd = RightList.Where(x => x.IsSelected).FirstOrDefault().Id;
                ToileLable = string.Format("{0}-{1}", ToiletStart, ToiletEnd);
            }
        }

        /// <summary>
        /// Room choices run from 1 to 9, since the loop stops before 10. Each open rebuilds fresh
        /// PivotItemModel items with nothing selected.
        /// </summary>
        private void SelectedRoom(object obj)
        {
            LeftList.Clear();
            RightList.Clear();
            _selectedIndex = 0;
            for (int i = 1; i < 10; i++)
            {
                LeftList.Add(new PivotItemModel() { Id = i, SelectedColor = UIFactory.COLOR_BLACK_FONTSIZE });
                RightList.Add(new PivotItemModel() { Id = i, SelectedColor = UIFactory.COLOR_BLACK_FONTSIZE });
            }
            SelectedVisible = true;
        }

        /// <summary>
        /// Living-room choices run from 0 to 9, so a range of zero living rooms can be picked here
        /// but not for rooms.
        /// </summary>
        private void SelectedLiving(object obj)
        {
            LeftList.Clear();
            RightList.Clear();
            _selectedIndex = 1;
            for (int i = 0; i <= 9; i++)
            {
                LeftList.Add(new PivotItemModel() { Id = i, SelectedColor = UIFactory.COLOR_BLACK_FONTSIZE });
                RightList.Add(new PivotItemModel() { Id = i, SelectedColor = UIFactory.COLOR_BLACK_FONTSIZE });
            }
            SelectedVisible = true;
        }

        /// <summary>
        /// Toilet choices also run from 0 to 9. Apart from the index value of 2, this is the same
        /// as SelectedLiving.
        /// </summary>
        private void SelectedToilet(object obj)
        {
            LeftList.Clear();
            RightList.Clear();
            _selectedIndex = 2;
            for (int i = 0; i <= 9; i++)
            {
                LeftList.Add(new PivotItemModel() { Id = i, SelectedColor = UIFactory.COLOR_BLACK_FONTSIZE });
                RightList.Add(new PivotItemModel() { Id = i, SelectedColor = UIFactory.COLOR_BLACK_FONTSIZE });
            }
            SelectedVisible = true;
        }

        /// <summary>
        /// 保存修改
        /// </summary>
        private async void SaveDataToPost(object obj)
        {
            bool checkNet = await CheckNetWork(true);
            if (!checkNet)
            {
                return;
            }
            // Validation runs first, so the busy indicator is only shown once every field has
            // passed; inside the try, so a text double.Parse rejects ends in the catch too.
            try
            {
                bool checkValues = CheckValuesIsHasDone();
                if (checkValues)
                {
                    ShowBusyIndicator("保存中");
                    // The request object is reused across save attempts, so any field that is not
                    // written in this pass keeps its value from an earlier pass or from Init.
                    _clientModel.ClientSource_edit.CustomerID = CoustomerID;
                    _clientModel.ClientSource_edit.BizRealtyType = BizRealtyType;
                    _clientModel.ClientSource_edit.TradeType = TradeType;    //租售类型: 0租, 1售
                    _clientModel.ClientSource_edit.ReqAreaStart = double.Parse(AreaLow);//面积最小值
                    _clientModel.ClientSource_edit.ReqAreaEnd = double.Parse(AreaHigh);//面积最大值
                    // Only one price pair is written: sale prices for buy (1), rent prices for any
                    // other value. The other pair is not touched here.
                    if (_clientModel.ClientSource_edit.TradeType == 1)
                    {
                        _clientModel.ClientSource_edit.SalePriceStart = double.Parse(PriceLow);//最小价
                        _clientModel.ClientSource_edit.SalePriceEnd = double.Parse(PriceHigh);//最大价
                    }
                    else
                    {
                        _clientModel.ClientSource_edit.RentPriceStart = double.Parse(PriceLow);//最小价
                        _clientModel.ClientSource_edit.RentPriceEnd = double.Parse(PriceHigh);//最大价
                    }
                    _clientModel.ClientSource_edit.RoomNumStart = RoomStart;//房源室编号开始
                    _clientModel.ClientSource_edit.RoomNumEnd = RoomEnd; //房源室编号结束
                    _clientModel.ClientSource_edit.LivingRoomNumStart = LivingStart;//房源厅编号
                    _clientModel.ClientSource_edit.LivingRoomNumEnd = LivingEnd;//房源厅编号结束
                    _clientModel.ClientSource_edit.ToiletNumStart = ToiletStart; //房源卫编号开始
                    _clientModel.ClientSource_edit.ToiletNumEnd = ToiletEnd;//房源卫编号结束
                    // The commission date is not editable on this page and is passed through from
                    // the detail that opened it.
                    _clientModel.ClientSource_edit.CommissionDate = senderModel.commissionDate;

                    // The house-only fields apply to type 1301 and the shop trade to type 1302. A
                    // -1 index, meaning SetDefault found no matching text, leaves the field as it
                    // was instead of indexing the dictionary list.
                    if (BizRealtyType.ToString() == "1301")
                    {

                        if (DecorationIndex != -1)
                        {
                            _clientModel.ClientSource_edit.DecorationLevel = _clientModel.ClientDictionary.decorationLevel[DecorationIndex].key;

                        }
                        if (TowardIndex != -1)
                        {
                            _clientModel.ClientSource_edit.FaceOrientation = _clientModel.ClientDictionary.faceOrientation[TowardIndex].key;
                        }
                    }
                    else if (BizRealtyType.ToString() == "1302")
                    {

                        if (TradeIndex != -1)
                        {
                            _clientModel.ClientSource_edit.ShopTradeID = _clientModel.ClientDictionary.shopTradeType[TradeIndex].key.ToString();
                            _clientModel.ClientSource_edit.ShopTradeName = _clientModel.ClientDictionary.shopTradeType[TradeIndex].value;
                        }
                    }

                    // These lookups depend on the picker lists having been filled from
                    // ClientDictionary in the same order. If Init returned early because the
                    // dictionary was null, the lookups fail and control goes to the catch.
                    _clientModel.ClientSource_edit.CustomerStatus = _clientModel.ClientDictionary.customerStatus[StatuIndex].key;
                    _clientModel.ClientSource_edit.PublicCustomerType = _clientModel.ClientDictionary.publicCustomerType[PublicCustomerIndex].key;
                    _clientModel.ClientSource_edit.CustomerClass = _clientModel.ClientDictionary.customerClass[ClientLevelIndex].key;
                    _clientModel.ClientSource_edit.SourceType = _clientModel.ClientDictionary.sourceType[SourceIndex].key;
                    _clientModel.ClientSource_edit.PayType = _clientModel.ClientDictionary.payType[PayTypeIndex].key;
                    if (UseTypeIndex != -1)
                    {
                        _clientModel.ClientSource_edit.LiveStatus = _clientModel.ClientDictionary.liveStatus[UseTypeIndex].key;
                    }
                    // The contact list is sent as a new empty list on each save.
                    _clientModel.ClientSource_edit.BizContactorList = new List<BizContactor>();

                    // Result handling: IsOK with returnState 0 means success. A nonzero
                    // returnState shows errorMsg and stays on the page. A result without IsOK goes
                    // to the else branch further down.
                    ReturnResult result = await _clientService.EditCustomer(_clientModel.ClientSource_edit);
                    if (result != null && result.IsOK)
                    {
                        HideBusyIndicator();
                        if (result.returnState != 0)
                        {
                            await CoreMethods.DisplayAlert("", result.errorMsg, "确认");
                            return;
                        }
                        else
                        {
                            //租售类型不变
                            if (_tradeType == _clientModel.ClientSource_edit.TradeType)
                            {
                                //详情列表中传入参数
                                FenviVex.Models.ClientSource.ReturnData requestModel = new FenviVex.Models.ClientSource.ReturnData();
                                // When the trade type is unchanged, the page pops back to the
                                // previous detail page with the trade type as its return data.
                                // Nothing is removed from navigation in this case.
                                requestModel.tradeType = _clientModel.ClientSource_edit.TradeType;
                                //删掉编辑页面，回到之前页面
                                await CoreMethods.PopPageModel(requestModel, false, true);
                                return;
                            }
                            else if (_clientModel.ClientSource_edit.TradeType == 1)
                            {
                                //改成了求购，进入求购详情 ;租售类型更换，需进入对应的详情页 

                                DetailInput input = new DetailInput();
                                // Both .Value reads need a non-null CustomerID and BizRealtyType
                                // on the request. Both were set from page state just above.
                                input.CustomerId = _clientModel.ClientSource_edit.CustomerID.Value;
                                input.RealtyType = _clientModel.ClientSource_edit.BizRealtyType.Value;
                                input.TradeType = 1;
                                input.UseType = senderModel.UseType;
                                DetailInput detailInput = input;


                                // The new buy detail page is pushed before the old rent detail
                                // page and this edit page are removed from navigation.
                                await CoreMethods.PushPageModel<BuyDetailPageModel>(detailInput, false, Animate);

                                //删掉租赁详情页面
                                CoreMethods.RemoveFromNavigation<RentalDetailPageModel>(true);
                            }
                            else
                            {
                                //改成了求租，进入求租详情页面
                                DetailInput input = new DetailInput();
                                // Same as the buy branch, but it opens RentalDetailPageModel with
                                // TradeType 0 and then removes the buy detail page.
                                input.CustomerId = _clientModel.ClientSource_edit.CustomerID.Value;
                                input.RealtyType = _clientModel.ClientSource_edit.BizRealtyType.Value;
                                input.TradeType = 0;
                                input.UseType = senderModel.UseType;
                                DetailInput detailInput = input;

                                await CoreMethods.PushPageModel<RentalDetailPageModel>(detailInput, false, Animate);

                                //删掉购买详情
                                CoreMethods.RemoveFromNavigation<BuyDetailPageModel>(true);

                            }
                            //删掉编辑页面
                            CoreMethods.RemoveFromNavigation<EditRentalDetailPageModel>(true);
                        }

                    }
                    else
                    {

                        // Reached when the service result does not report IsOK. The busy indicator
                        // is hidden before the error text is shown.
                        HideBusyIndicator();
                        await CoreMethods.DisplayAlert("", result.errorMsg, "确认");

                    }
                }
            }
            catch (Exception)
            {
                // Any exception from validation parsing, dictionary indexing, the service call or
                // navigation ends up here. The indicator is hidden and no message is shown, and
                // this happens even when the failure occurred before ShowBusyIndicator ran.
                HideBusyIndicator();
            }

        }

        /// <summary>
        /// Checks fields in a fixed order and stops at the first failure with a toast. Prices of
        /// exactly "0", after trimming, are rejected, but areas of "0" pass. Each text is parsed
        /// twice: once here and again in save.
        /// </summary>
        private bool CheckValuesIsHasDone()
        {
            if (AreaLow == null || AreaLow.Trim() == "")
            {
                ShowToactIndicator("请输入面积最小值");
                return false;
            }
            if (AreaHigh == null || AreaHigh.Trim() == "")
            {
                ShowToactIndicator("请输入面积最大值");
                return false;
            }
            if (PriceLow == null || PriceLow.Trim() == "" || PriceLow.Trim() == "0")
            {
                ShowToactIndicator("请输入价格最小值");
                return false;
            }
            if (PriceHigh == null || PriceHigh.Trim() == "" || PriceHigh.Trim() == "0")
            {
                ShowToactIndicator("请输入价格最大值");
                return false;
            }

            if (string.IsNullOrEmpty(PriceLow) || string.IsNullOrEmpty(PriceHigh))
            {
                ShowToactIndicator("请输入价格最大值或最小值");
                return false;
            }
            // An empty Location or the unchanged placeholder both count as having no district.
            if (string.IsNullOrEmpty(Location) || Location == "最多选择六个片区")
            {
                ShowToactIndicator("请输入片区");
                return false;
            }
            // Only house requirements (1301) need the room, living-room and toilet ranges. Rooms
            // also reject "0-0", while living rooms and toilets only need to be anything other
            // than the placeholder.
            if (BizRealtyType.ToString() == "1301")
            {
                if (RoomLable == "请选择" || RoomLable == "0-0" || LivingLable == "请选择" || ToileLable == "请选择")
                {
                    ShowToactIndicator("请输入正确的室厅卫值");
                    return false;
                }
            }
            // The bounds may be equal. For example, an area from "120" to "90" fails here because
            // 120 > 90, while "90" to "90" passes.
            if (double.Parse(AreaLow) > double.Parse(AreaHigh))
            {
                ShowToactIndicator("面积最小值不能大于最大值!");
                return false;
            }

            if (double.Parse(PriceLow) > double.Parse(PriceHigh))
            {
                ShowToactIndicator("价格最小值不能大于最大值!");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Hands the shared _clientModel to the district page. The selection comes back through
        /// ReverseInit and not through this method.
        /// </summary>
        private void GoLoaction(object obj)
        {
            CoreMethods.PushPageModel<ChanceDistrictPageModel>(_clientModel, false, Animate);
        }
        /// <summary>
        /// async void: the synchronous part fills the page from the detail, then the dictionary is
        /// awaited, and only after that are the pickers filled and SetDefault run. Until then the
        /// picker lists are empty and the indexes keep their defaults.
        /// </summary>
        public override async void Init(object initData)
        {
            base.Init(initData);
            // The picker lists are replaced with new empty collections on each Init, so repeated
            // calls do not add entries twice.
            Decoration = new ObservableCollection<string>();
            Toward = new ObservableCollection<string>();
            Statu = new ObservableCollection<string>();
            PublicCustomer = new ObservableCollection<string>();
            ClientLevel = new ObservableCollection<string>();
            Source = new ObservableCollection<string>();
            PayType = new ObservableCollection<string>();
            UseType = new ObservableCollection<string>();
            Trade = new ObservableCollection<string>();

            // initData must be a BuyDetailInfo with a non-null TradeType, because both are
            // dereferenced right away.
            senderModel = initData as BuyDetailInfo;
            _tradeType = senderModel.TradeType.Value;
            CoustomerID = senderModel.CustomerID;
            StaueStr = senderModel.strCustomerStatus;
            TypeStr = senderModel.strPublicCustomerType;
            CoustomLeaveStr = senderModel.strCustomerClass;
            SourceStr = senderModel.StrSourceType;
            PayTypeStr = senderModel.strPayType;
            UsreTypeStr = senderModel.strUseType;
            ShopTradeNameStr = senderModel.ShopTradeName;
            FaceOrientationStr = senderModel.strFaceOrientation;
            DecorationLevelStr = senderModel.strDecorationLevel;
            TradeType = senderModel.TradeType;
            Note = senderModel.Memo;
            // Seeds the request memo with the existing note, so a save without visiting the note
            // page still sends it.
            _clientModel.ClientSource_edit.Memo = Note;
            // Trade types other than 0 and 1, including null, are shown as buy. TradeType itself
            // keeps that other value, so save would fill the rent prices for it.
            if (TradeType == 1)
            {
                IsBuyBoxChecked = true;
                IsRentBoxChecked = false;
                PriceTypeLabStr = "万";
                PriceAllOrRentalLabStr = "总价:";
            }
            else if (TradeType == 0)
            {

                IsBuyBoxChecked = false;
                IsRentBoxChecked = true;
                PriceTypeLabStr = "元/月";
                PriceAllOrRentalLabStr = "租价:";

            }
            else
            {
                IsBuyBoxChecked = true;
                IsRentBoxChecked = false;
                PriceTypeLabStr = "万";
                PriceAllOrRentalLabStr = "总价:";
            }
            // strRealtyType chooses the caption and the visible field group. For 1301, UseType 0
            // gives "住宅" and any other value gives "别墅".
            if (senderModel.strRealtyType == "1301")
            {
                HousetypeStr = senderModel.UseType == 0 ? "住宅" : "别墅";
                HouseVisible = true;
                ShopVisible = false;
            }
            else if (senderModel.strRealtyType == "1302")
            {
                HousetypeStr = "商铺";
                HouseVisible = false;
                ShopVisible = true;
            }
            else if (senderModel.strRealtyType == "1303")
            {
                HousetypeStr = "写字楼";
                HouseVisible = false;
                ShopVisible = false;
            }
            // A range label is built only when both bounds exist; otherwise the constructor's
            // "请选择" stays and fails validation for houses. For example, a start of 2 and an end of
            // 4 give "2-4".
            if (senderModel.RoomNumStart.HasValue && senderModel.RoomNumEnd.HasValue)
            {
                RoomLable = string.Format("{0}-{1}", senderModel.RoomNumStart, senderModel.RoomNumEnd);
            }

            RoomStart = senderModel.RoomNumStart;
            RoomEnd = senderModel.RoomNumEnd;
            if (senderModel.LivingRoomNumStart.HasValue && senderModel.LivingRoomNumEnd.HasValue)
            {
                LivingLable = string.Format("{0}-{1}", senderModel.LivingRoomNumStart, senderModel.LivingRoomNumEnd);
            }

            LivingStart = senderModel.LivingRoomNumStart;
            LivingEnd = senderModel.LivingRoomNumEnd;
            if (senderModel.ToiletNumStart.HasValue && senderModel.ToiletNumEnd.HasValue)
            {
                ToileLable = string.Format("{0}-{1}", senderModel.ToiletNumStart, senderModel.ToiletNumEnd);
            }
            ToiletStart = senderModel.ToiletNumStart;
            ToiletEnd = senderModel.ToiletNumEnd;

            // A bound that is missing leaves the entry at its current value, null on a new
            // instance, which then fails the empty check in validation.
            if (senderModel.ReqAreaStart != null)
            {
                AreaLow = senderModel.ReqAreaStart.ToString();
            }
            if (senderModel.ReqAreaEnd != null)
            {
                AreaHigh = senderModel.ReqAreaEnd.ToString();
            }
            // The prices are read from the pair that matches the detail's trade type, sale or
            // rent, mirroring the pair that save writes back.
            if (senderModel.TradeType == 0)
            {
                if (senderModel.RentPriceStart != null)
                {
                    PriceLow = senderModel.RentPriceStart.ToString();
                }
                if (senderModel.RentPriceEnd != null)
                {
                    PriceHigh = senderModel.RentPriceEnd.ToString();
                }

            }
            if (senderModel.TradeType == 1)
            {
                if (senderModel.SalePriceStart != null)
                {
                    PriceLow = senderModel.SalePriceStart.ToString();
                }
                if (senderModel.SalePriceEnd != null)
                {
                    PriceHigh = senderModel.SalePriceEnd.ToString();
                }
            }
            // The realty type is parsed after the visibility branches. The string form drives what
            // is shown, and this number drives save and SetDefault.
            BizRealtyType = int.Parse(senderModel.strRealtyType);


            // If the dictionary cannot be loaded, Init stops here. The pickers stay empty,
            // SetDefault does not run, and ClientDictionary stays unset.
            ClientDictionartyDto dict = await _clientService.GetClientDictionary();
            if (dict == null)
            {
                return;
            }
            _clientModel.ClientDictionary = dict;
            // Copies the stored district and area ids and names into the request, then rebuilds
            // the Location text from the dictionary. For example, DistrictIDs "3,5" and AreaIDs
            // "31,32,51", where district 3 holds areas 31 and 32 and district 5 holds area 51,
            // give "D3-A31/A32/,D5-A51/". District ids that are not found are skipped, and if none
            // are found Location stays "".
            if (!string.IsNullOrEmpty(senderModel.DistrictIDs))
            {
                string[] dicArray = senderModel.DistrictIDs.Split(',');
                string[] areaArray = senderModel.AreaIDs.Split(',');
                _clientModel.ClientSource_edit.DistrictIDs = senderModel.DistrictIDs;
                _clientModel.ClientSource_edit.DistrictNames = senderModel.DistrictNames;
                _clientModel.ClientSource_edit.AreaIDs = senderModel.AreaIDs;
                _clientModel.ClientSource_edit.AreaNames = senderModel.AreaNames;
                if (dicArray.Count() > 0)
                {
                    Location = "";
                    for (int i = 0; i < dicArray.Count(); i++)
                    {
                        //区域
                        AreaItemDto area = _clientModel.ClientDictionary.area.Where(x => x.districtID.ToString() == dicArray[i]).FirstOrDefault();
                        if (area != null)
                        {
                            // The comma separator depends on the loop position i and not on how
                            // many districts have been appended so far.
                            if (i == 0)
                            {
                                Location += string.Format("{0}-", area.districtName);
                            }
                            else
                            {
                                Location += string.Format(",{0}-", area.districtName);
                            }
                            //商圈
                            foreach (var item in areaArray)
                            {
                                // Each area id is checked against this district's commuIndexNode,
                                // so an area is appended only under the district that contains it.
                                if (area.commuIndexNode.Any(x => x.areaID.ToString() == item))
                                {
                                    ShopCommuIndexNodeItemDto shopName = area.commuIndexNode.Where(x => x.areaID.ToString() == item).FirstOrDefault();
                                    Location += string.Format("{0}/", shopName.areaName);
                                }
                            }
                        }
                    }
                }
            }




            //商铺行业类型
            foreach (var item in dict.shopTradeType)
            {
                // The picker lists are filled in the dictionary's own order. This keeps picker
                // index n pointing to the dictionary entry n that save reads the key from.
                Trade.Add(item.value);
            }
            //装修程度
            foreach (var item in dict.decorationLevel)
            {
                Decoration.Add(item.value);
            }
            //朝向
            foreach (var item in dict.faceOrientation)
            {
                Toward.Add(item.value);
            }
            //客户状态
            foreach (var item in dict.customerStatus)
            {
                Statu.Add(item.value);
            }
            //公私盘
            foreach (var item in dict.publicCustomerType)
            {
                PublicCustomer.Add(item.value);
            }
            //客户级别
            foreach (var item in dict.customerClass)
            {
                ClientLevel.Add(item.value);
            }
            //来源
            foreach (var item in dict.sourceType)
            {
                Source.Add(item.value);
            }
            //支付方式
            foreach (var item in dict.payType)
            {
                PayType.Add(item.value);
            }
            //使用现状
            foreach (var item in dict.liveStatus)
            {
                UseType.Add(item.value);
            }
            // Must run after the lists are filled, because SetDefault finds each index with
            // IndexOf over these collections.
            SetDefault(senderModel);

        }
        /// <summary>
        /// 备注添加
        /// </summary>
        /// <param name="obj"></param>
        private void GoAddNote(object obj)
        {
            // The note page receives the same _clientModel instance. The new text comes back
            // through ReverseInit.
            CoreMethods.PushPageModel<AddNotePageModel>(_clientModel, false, Animate);
        }

        /// <summary>
        /// Receives results from the note and district pages as an AddClient.ReturnData. An empty
        /// note leaves the current memo unchanged. A non-null district list replaces all four
        /// district and area strings on the request.
        /// </summary>
        public override void ReverseInit(object returnedData)
        {
            if (returnedData != null)
            {
                // This ReturnData type comes from the AddClient namespace, which is a different
                // type from the one that save passes when popping.
                FenviVex.Models.ClientSource.AddClient.ReturnData model = returnedData as FenviVex.Models.ClientSource.AddClient.ReturnData;
                string locationStr = "";
                if (!string.IsNullOrEmpty(model.Note))
                {
                    Note = model.Note;
                    _clientModel.ClientSource_edit.Memo = Note;
                }
                if (model.DistricAndArea != null)
                {
                    _clientModel.ClientSource_edit.DistrictIDs = "";
                    _clientModel.ClientSource_edit.DistrictNames = "";
                    _clientModel.ClientSource_edit.AreaIDs = "";
                    _clientModel.ClientSource_edit.AreaNames = "";
                    // Only districts with at least one area are used. Ids and names are joined
                    // with commas, the areas of all districts are flattened into single AreaIDs
                    // and AreaNames strings, and the display text separates areas with "/" and
                    // districts with ",". For example, district X with areas a and b plus district
                    // Y with area c give DistrictIDs "X,Y", AreaIDs "a,b,c" and Location
                    // "X-a/b,Y-c".
                    for (int i = 0; i < model.DistricAndArea.Where(x => x.AreaItem.Count > 0).ToList().Count; i++)
                    {
                        DistricAndArea district = model.DistricAndArea.Where(x => x.AreaItem.Count > 0).ToList()[i];
                        if (district.AreaItem.Count == 0)
                        {
                            continue;
                        }
                        if (i == model.DistricAndArea.Where(x => x.AreaItem.Count > 0).ToList().Count - 1)
                        {
                            _clientModel.ClientSource_edit.DistrictIDs += district.DistrictID;
                            _clientModel.ClientSource_edit.DistrictNames += district.DistrictName;
                        }
                        else
                        {
                            _clientModel.ClientSource_edit.DistrictIDs += district.DistrictID + ",";
                            _clientModel.ClientSource_edit.DistrictNames += district.DistrictName + ",";
                        }
                        locationStr += string.Format("{0}-", district.DistrictName);

                        //添加区域
                        for (int k = 0; k < district.AreaItem.Count; k++)
                        {
                            // The last area of a district gets a comma only if more districts
                            // follow, so the final entry of the flattened strings has no trailing
                            // comma.
                            if (k == district.AreaItem.Count - 1)
                            {
                                if (i == model.DistricAndArea.Where(x => x.AreaItem.Count > 0).ToList().Count - 1)
                                {
                                    locationStr += district.AreaItem[k].AreaName;
                                    _clientModel.ClientSource_edit.AreaIDs += district.AreaItem[k].AreaID;
                                    _clientModel.ClientSource_edit.AreaNames += district.AreaItem[k].AreaName;
                                }
                                else
                                {
                                    locationStr += district.AreaItem[k].AreaName + ",";
                                    _clientModel.ClientSource_edit.AreaIDs += district.AreaItem[k].AreaID + ",";
                                    _clientModel.ClientSource_edit.AreaNames += district.AreaItem[k].AreaName + ",";

                                }
                            }
                            else
                            {
                                locationStr += district.AreaItem[k].AreaName + "/";

                                _clientModel.ClientSource_edit.AreaIDs += district.AreaItem[k].AreaID + ",";
                                _clientModel.ClientSource_edit.AreaNames += district.AreaItem[k].AreaName + ",";
                            }
                        }
                    }
                    // If no district with areas was chosen, the placeholder comes back, and
                    // validation reports a missing district.
                    if (string.IsNullOrEmpty(_clientModel.ClientSource_edit.DistrictIDs))
                    {
                        Location = "最多选择六个片区";
                    }
                    else
                    {
                        Location = locationStr;
                    }

                }

            }
            // This runs even when returnedData is null, so _clientModel.Location always follows
            // the current text, unless that text is the placeholder.
            if (Location != "最多选择六个片区")
            {
                _clientModel.Location = Location;
            }
        }

        /// <summary>
        /// Turns the detail's display texts into picker indexes with IndexOf, which gives -1 when
        /// the text is not in the list. An empty text leaves that index unchanged, which is 0 on a
        /// new instance. Any exception is swallowed, and the indexes already assigned keep their
        /// values.
        /// </summary>
        public void SetDefault(BuyDetailInfo detail)
        {
            try
            {
                // Only the house fields are matched for 1301 and only the shop trade for 1302, the
                // same split that save uses when it reads these indexes.
                if (BizRealtyType.ToString() == "1301")
                {
                    //装修程度
                    if (!string.IsNullOrEmpty(detail.strDecorationLevel))
                    {
                        DecorationIndex = Decoration.IndexOf(detail.strDecorationLevel);
                    }
                    //朝向
                    if (!string.IsNullOrEmpty(detail.strFaceOrientation))
                    {
                        TowardIndex = Toward.IndexOf(detail.strFaceOrientation);
                    }

                }
                else if (BizRealtyType.ToString() == "1302")
                {
                    //商铺行业类型
                    if (!string.IsNullOrEmpty(detail.ShopTradeName))
                    {
                        TradeIndex = Trade.IndexOf(detail.ShopTradeName);
                    }

                }
                //客户状态
                if (!string.IsNullOrEmpty(detail.strCustomerStatus))
                {
                    // The fields from here on are matched for every realty type. Save reads these
                    // indexes without a -1 check, except for UseTypeIndex.
                    StatuIndex = Statu.IndexOf(detail.strCustomerStatus);
                }
                //公私盘
                if (!string.IsNullOrEmpty(detail.strPublicCustomerType))
                {
                    PublicCustomerIndex = PublicCustomer.IndexOf(detail.strPublicCustomerType);
                }
                //客户级别
                if (!string.IsNullOrEmpty(detail.strCustomerClass))
                {
                    ClientLevelIndex = ClientLevel.IndexOf(detail.strCustomerClass);
                }
                //来源
                if (!string.IsNullOrEmpty(detail.StrSourceType))
                {
                    SourceIndex = Source.IndexOf(detail.StrSourceType);
                }
                //支付方式
                if (!string.IsNullOrEmpty(detail.strPayType))
                {
                    PayTypeIndex = PayType.IndexOf(detail.strPayType);
                }
                //使用现状
                if (!string.IsNullOrEmpty(detail.strUseType))
                {
                    UseTypeIndex = UseType.IndexOf(detail.strUseType);
                }
            }
            catch (Exception)
            {

            }

        }


    }
}
