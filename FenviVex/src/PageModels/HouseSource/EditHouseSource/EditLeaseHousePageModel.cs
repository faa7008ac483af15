/*
 * Backs a page that edits an existing lease listing. Init receives a DetailBase and turns its
 * permission and field flags into editability switches. It copies the listing's values into
 * modelitem and the bindable strings, then fetches option dictionaries from the house-source
 * service and turns each stored text into an index into its list. Until save, the user's choices
 * live only in those index properties and strings. saveClickLabGerCommandFunc builds
 * RootPostEditMasgM from the original model plus the keys at the chosen indexes, validates area,
 * price and the commission fields, posts it, and pops back on success. Init must have run first,
 * because save reads model and the lists Init fills.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using FenviVex.Models.HouseSourceModel;
using System.Collections.ObjectModel;
using FenviVex.Models;
using FenviVex.Common;
using FenviVex.Services;
using Plugin.Media.Abstractions;
using System.IO;

namespace FenviVex.PageModels.HouseSource.EditHouseSource
{
    /// <summary>
    /// Each property here uses one setter pattern: return early when the new value equals the old
    /// one, otherwise store it and raise PropertyChanged with its name, so bindings hear only real
    /// changes. For collections and commands the check is by reference. Adding to or clearing the
    /// same ObservableCollection raises CollectionChanged, not PropertyChanged, and assigning the
    /// same instance raises nothing.
    /// </summary>
    public class EditLeaseHousePageModel : Common.BasePageModel
    {
        #region - 属性

        bool isAddImage;
        public bool IsAddImage
        {
            get
            {
                return this.isAddImage;
            }
            set
            {
                if (isAddImage.Equals(value))
                {
                    return;
                }
                isAddImage = value;
                RaisePropertyChanged("IsAddImage");
            }
        }
        /// <summary>
        /// 楼盘字典
        /// </summary>
        RootHouseDict rootHouseDict_Data;
        /// <summary>
        /// Holds the dictionary response fetched in Init. Its lists are copied into the separate
        /// *List properties, and those copies, not this object, are what the index properties point
        /// into.
        /// </summary>
        public RootHouseDict RootHouseDict_Data
        {
            get
            {
                return this.rootHouseDict_Data;
            }
            set
            {
                if (object.Equals(rootHouseDict_Data, value))
                {
                    return;
                }
                rootHouseDict_Data = value;
                RaisePropertyChanged("RootHouseDict_Data");
            }
        }
        RootPostEditHouseMasgModel rootPostEditMasgM;
        /// <summary>
        /// The outgoing save request, created once in the constructor and filled field by field on
        /// each save attempt. A field that a later attempt doesn't assign keeps what an earlier
        /// attempt put there. For example, keyNum set under a key commission is still present after
        /// switching to another commission type.
        /// </summary>
        public RootPostEditHouseMasgModel RootPostEditMasgM
        {
            get
            {
                return this.rootPostEditMasgM;
            }
            set
            {
                if (object.Equals(rootPostEditMasgM, value))
                {
                    return;
                }
                rootPostEditMasgM = value;
                RaisePropertyChanged("RootPostEditMasgM");
            }
        }
        /// <summary>
        /// Deadline text for the time-limited commission. Init fills it only when the listing's
        /// commissionDate is non-empty, so it can still be null at save. Save parses it with
        /// DateTime.Parse, so the text must be in a form the current culture accepts.
        /// </summary>
        string date;
        /// <summary>
        /// 限时到期
        /// </summary>
        public string Date
        {
            get
            {
                return date;
            }
            set
            {
                if (string.Equals(date, value))
                {
                    return;
                }
                date = value;
                RaisePropertyChanged("Date");
            }
        }
        /// <summary>
        /// 委托编号
        /// </summary>
        string showDelegateNumberStr;
        /// <summary>
        /// One input shared by the commission number and the key number. Save sends its trimmed
        /// text as commissionNum or as keyNum, depending on the selected commission type's value.
        /// </summary>
        public string ShowDelegateNumberStr
        {
            get
            {
                return showDelegateNumberStr;
            }
            set
            {
                if (string.Equals(showDelegateNumberStr, value))
                {
                    return;
                }
                showDelegateNumberStr = value;
                RaisePropertyChanged("ShowDelegateNumberStr");
            }
        }

        #region 户型的几室几厅几卫

        /// <summary>
        /// 一室
        /// </summary>
        ObservableCollection<string> _shiPickerSrc;
        /// <summary>
        /// Room-count choices. The constructor fills this list with "1" to "9", so index i means
        /// i+1 rooms (index 2 is "3"). The living-room and toilet lists start at "0", so there the
        /// index equals the count.
        /// </summary>
        public ObservableCollection<string> shiPickerSrc
        {
            get
            {
                return this._shiPickerSrc;
            }
            set
            {
                if (object.Equals(_shiPickerSrc, value))
                {
                    return;
                }
                _shiPickerSrc = value;
                RaisePropertyChanged("shiPickerSrc");
            }
        }

        /// <summary>
        /// 厅
        /// </summary>
        ObservableCollection<string> _tingPickerSrc;
        /// <summary>
        /// Living-room choices "0" to "9". Init finds the listing's tingNum here by exact string
        /// match, so text like "03" or " 3" gives index -1.
        /// </summary>
        public ObservableCollection<string> tingPickerSrc
        {
            get
            {
                return this._tingPickerSrc;
            }
            set
            {
                if (object.Equals(_tingPickerSrc, value))
                {
                    return;
                }
                _tingPickerSrc = value;
                RaisePropertyChanged("tingPickerSrc");
            }
        }
        /// <summary>
        /// 卫( 保留字)
        /// </summary>
        ObservableCollection<string> _weiPickerSrc;
        public ObservableCollection<string> weiPickerSrc
        {
            get
            {
                return this._weiPickerSrc;
            }
            set
            {
                if (object.Equals(_weiPickerSrc, value))
                {
                    return;
                }
                _weiPickerSrc = value;
                RaisePropertyChanged("weiPickerSrc");
            }
        }

        #endregion

        #region - cell item
        /// <summary>
        /// cell Item Model
        /// </summary>
        /// <value>The construction type.</value>
        ObservableCollection<TradeStatusItem> _constructionTypeList;
        /// <summary>
        /// Dictionary lists of TradeStatusItem: each item pairs a display value with a key. Init
        /// matches the listing's stored text against value to pick a starting index, and save sends
        /// the key of the item at the chosen index.
        /// </summary>
        public ObservableCollection<TradeStatusItem> constructionTypeList
        {
            get
            {
                return this._constructionTypeList;
            }
            set
            {
                if (object.Equals(_constructionTypeList, value))
                {
                    return;
                }
                _constructionTypeList = value;
                RaisePropertyChanged("constructionTypeList");
            }
        }
        ObservableCollection<TradeStatusItem> _decorationLevelist;
        /// <summary>
        /// Read through showDecorationLabIndexID; the chosen item's key is sent as decorationLevel.
        /// </summary>
        public ObservableCollection<TradeStatusItem> decorationLevelist
        {
            get
            {
                return this._decorationLevelist;
            }
            set
            {
                if (object.Equals(_decorationLevelist, value))
                {
                    return;
                }
                _decorationLevelist = value;
                RaisePropertyChanged("decorationLevelist");
            }

        }
        ObservableCollection<TradeStatusItem> _faceOrientationList;
        /// <summary>
        /// Read through showoRatationLabIndexID; the chosen item's key is sent as faceOrientation.
        /// </summary>
        public ObservableCollection<TradeStatusItem> faceOrientationList
        {
            get
            {
                return this._faceOrientationList;
            }
            set
            {
                if (object.Equals(_faceOrientationList, value))
                {
                    return;
                }
                _faceOrientationList = value;
                RaisePropertyChanged("faceOrientationList");
            }
        }
        ObservableCollection<TradeStatusItem> _realtyStatusList;
        /// <summary>
        /// Read through showStaueLabIndexID; the chosen key is sent as realtyStatus.
        /// </summary>
        public ObservableCollection<TradeStatusItem> realtyStatusList
        {
            get
            {
                return this._realtyStatusList;
            }
            set
            {
                if (object.Equals(_realtyStatusList, value))
                {
                    return;
                }
                _realtyStatusList = value;
                RaisePropertyChanged("realtyStatusList");
            }
        }
        ObservableCollection<TradeStatusItem> _sourceTypeList;
        /// <summary>
        /// Read through showSourceLabIndexID; the chosen key is sent as sourceType.
        /// </summary>
        public ObservableCollection<TradeStatusItem> sourceTypeList
        {
            get
            {
                return this._sourceTypeList;
            }
            set
            {
                if (object.Equals(_sourceTypeList, value))
                {
                    return;
                }
                _sourceTypeList = value;
                RaisePropertyChanged("sourceTypeList");
            }
        }
        /// <summary>
        /// The chosen item's value decides which fields show (DelegatePKSelectingFunc) and which
        /// checks save runs, and its key is sent as commissionType.
        /// </summary>
        ObservableCollection<TradeStatusItem> _commissionTypeList;
        /// <summary>
        /// 委托类型
        /// </summary>
        /// <value>The commission type list.</value>
        public ObservableCollection<TradeStatusItem> commissionTypeList
        {
            get
            {
                return this._commissionTypeList;
            }
            set
            {
                if (object.Equals(_commissionTypeList, value))
                {
                    return;
                }
                _commissionTypeList = value;
                RaisePropertyChanged("commissionTypeList");
            }
        }
        ObservableCollection<TradeStatusItem> _relationList;
        public ObservableCollection<TradeStatusItem> relationList
        {
            get
            {
                return this._relationList;
            }
            set
            {
                if (object.Equals(_relationList, value))
                {
                    return;
                }
                _relationList = value;
                RaisePropertyChanged("relationList");
            }
        }
        ObservableCollection<TradeStatusItem> _tradeTypeList;
        public ObservableCollection<TradeStatusItem> tradeTypeList
        {
            get
            {
                return this._tradeTypeList;
            }
            set
            {
                if (object.Equals(_tradeTypeList, value))
                {
                    return;
                }
                _tradeTypeList = value;
                RaisePropertyChanged("tradeTypeList");
            }
        }
        ObservableCollection<TradeStatusItem> _appellationList;
        public ObservableCollection<TradeStatusItem> appellationList
        {
            get
            {
                return this._appellationList;
            }
            set
            {
                if (object.Equals(_appellationList, value))
                {
                    return;
                }
                _appellationList = value;
                RaisePropertyChanged("appellationList");
            }
        }
        ObservableCollection<TradeStatusItem> _shopTradeTypeList;
        /// <summary>
        /// Read through showshopTradeTypeLabIndexID; the chosen key is sent as shopType for every
        /// listing type, not only shops.
        /// </summary>
        public ObservableCollection<TradeStatusItem> shopTradeTypeList
        {
            get
            {
                return this._shopTradeTypeList;
            }
            set
            {
                if (object.Equals(_shopTradeTypeList, value))
                {
                    return;
                }
                _shopTradeTypeList = value;
                RaisePropertyChanged("shopTradeTypeList");
            }

        }
        ObservableCollection<TradeStatusItem> _propertyTypeList;
        /// <summary>
        /// Read through showpropertyTypeLabIndexID; the chosen key is sent as propertyType.
        /// </summary>
        public ObservableCollection<TradeStatusItem> propertyTypeList
        {
            get
            {
                return this._propertyTypeList;
            }
            set
            {
                if (object.Equals(_propertyTypeList, value))
                {
                    return;
                }
                _propertyTypeList = value;
                RaisePropertyChanged("propertyTypeList");
            }
        }

        /// <summary>
        /// Read through showtradeStatusListLabIndexID; the chosen key is sent as tradeStatus.
        /// </summary>
        ObservableCollection<TradeStatusItem> _tradeStatusList;
        /// <summary>
        /// 流通状态
        /// </summary>
        public ObservableCollection<TradeStatusItem> tradeStatusList
        {
            get
            {
                return this._tradeStatusList;
            }
            set
            {
                if (object.Equals(_tradeStatusList, value))
                {
                    return;
                }
                _tradeStatusList = value;
                RaisePropertyChanged("tradeStatusList");
            }
        }
        #endregion


        #region - 室厅卫 室 厅 卫 
        int _shiPickerSrcIndexID;
        /// <summary>
        /// Selected position in shiPickerSrc. Init sets it with IndexOf, which returns -1 when the
        /// listing's text isn't in the list, for example "0" or null.
        /// </summary>
        public int shiPickerSrcIndexID
        {
            get
            {
                return this._shiPickerSrcIndexID;
            }
            set
            {
                if (_shiPickerSrcIndexID.Equals(value))
                {
                    return;
                }
                _shiPickerSrcIndexID = value;
                RaisePropertyChanged("shiPickerSrcIndexID");
            }
        }
        int _tingPickerSrcIndexID;
        public int tingPickerSrcIndexID
        {
            get
            {
                return this._tingPickerSrcIndexID;
            }
            set
            {
                if (_tingPickerSrcIndexID.Equals(value))
                {
                    return;
                }
                _tingPickerSrcIndexID = value;
                RaisePropertyChanged("tingPickerSrcIndexID");
            }
        }
        int _weiPickerSrcIndexID;
        public int weiPickerSrcIndexID
        {
            get
            {
                return this._weiPickerSrcIndexID;
            }
            set
            {
                if (_weiPickerSrcIndexID.Equals(value))
                {
                    return;
                }
                _weiPickerSrcIndexID = value;
                RaisePropertyChanged("weiPickerSrcIndexID");
            }
        }

        #endregion

        #region - 点击的lab通过servic服务器获取的字典的索引

        /// <summary>
        /// Positions in the dictionary lists. Each starts at 0, and Init sets it through
        /// InitIndexs, which falls back to 0, so an unmatched stored value selects the first
        /// option. Save indexes the lists directly. After a failed fetch the lists are still the
        /// constructor's empty collections, index 0 is out of range, and the save stops silently in
        /// its catch.
        /// </summary>
        int _showStaueLabIndexID;
        public int showStaueLabIndexID
        {
            get
            {
                return this._showStaueLabIndexID;
            }
            set
            {
                if (_showStaueLabIndexID.Equals(value))
                {
                    return;
                }
                _showStaueLabIndexID = value;
                RaisePropertyChanged("showStaueLabIndexID");
            }
        }
        int _showSourceLabIndexID;
        public int showSourceLabIndexID
        {
            get
            {
                return this._showSourceLabIndexID;
            }
            set
            {
                if (_showSourceLabIndexID.Equals(value))
                {
                    return;
                }
                _showSourceLabIndexID = value;
                RaisePropertyChanged("showSourceLabIndexID");
            }
        }
        int _showDelegateLabIndexID;
        public int showDelegateLabIndexID
        {
            get
            {
                return this._showDelegateLabIndexID;
            }
            set
            {
                if (_showDelegateLabIndexID.Equals(value))
                {
                    return;
                }
                _showDelegateLabIndexID = value;
                RaisePropertyChanged("showDelegateLabIndexID");
            }
        }
        int _showDecorationLabIndexID;
        public int showDecorationLabIndexID
        {
            get
            {
                return this._showDecorationLabIndexID;
            }
            set
            {
                if (_showDecorationLabIndexID.Equals(value))
                {
                    return;
                }
                _showDecorationLabIndexID = value;
                RaisePropertyChanged("showDecorationLabIndexID");
            }
        }
        int _showoRatationLabIndexID;
        public int showoRatationLabIndexID
        {
            get
            {
                return this._showoRatationLabIndexID;
            }
            set
            {
                if (_showoRatationLabIndexID.Equals(value))
                {
                    return;
                }
                _showoRatationLabIndexID = value;
                RaisePropertyChanged("showoRatationLabIndexID");
            }
        }
        int _showshopTradeTypeLabIndexID;
        public int showshopTradeTypeLabIndexID
        {
            get
            {
                return this._showshopTradeTypeLabIndexID;
            }
            set
            {
                if (_showshopTradeTypeLabIndexID.Equals(value))
                {
                    return;
                }
                _showshopTradeTypeLabIndexID = value;
                RaisePropertyChanged("showshopTradeTypeLabIndexID");
            }
        }
        int _showpropertyTypeLabIndexID;
        public int showpropertyTypeLabIndexID
        {
            get
            {
                return this._showpropertyTypeLabIndexID;
            }
            set
            {
                if (_showpropertyTypeLabIndexID.Equals(value))
                {
                    return;
                }
                _showpropertyTypeLabIndexID = value;
                RaisePropertyChanged("showpropertyTypeLabIndexID");
            }
        }
        int _showtradeStatusListLabIndexID;
        public int showtradeStatusListLabIndexID
        {
            get
            {
                return this._showtradeStatusListLabIndexID;
            }
            set
            {
                if (_showtradeStatusListLabIndexID.Equals(value))
                {
                    return;
                }
                _showtradeStatusListLabIndexID = value;
                RaisePropertyChanged("showtradeStatusListLabIndexID");
            }
        }
        #endregion

        int index;

        /// <summary>
        /// 委托类型字符串
        /// </summary>
        string delegateTypeStr;
        /// <summary>
        /// Commission type text taken from the listing. Init copies it into
        /// modelitem.showDelegateLabStr, which is then looked up in commissionTypeList for the
        /// starting index.
        /// </summary>
        public string DelegateTypeStr
        {
            get
            {
                return delegateTypeStr;
            }
            set
            {
                if (string.Equals(delegateTypeStr, value))
                {
                    return;
                }
                delegateTypeStr = value;
                RaisePropertyChanged("DelegateTypeStr");
            }
        }

        /// <summary>
        /// 显示委托编号
        /// </summary>
        bool isShowDelegateNumber = false;
        /// <summary>
        /// Set only by DelegatePKSelectingFunc from the selected commission type. It is true for
        /// every type except the general one.
        /// </summary>
        public bool IsShowDelegateNumber
        {
            get
            {
                return isShowDelegateNumber;
            }
            set
            {
                if (isShowDelegateNumber.Equals(value))
                {
                    return;
                }
                isShowDelegateNumber = value;
                RaisePropertyChanged("IsShowDelegateNumber");
            }
        }
        /// <summary>
        /// 限时到期
        /// </summary>
        bool isShowDelegLimmitTime;
        /// <summary>
        /// Set only by DelegatePKSelectingFunc. It is true just for the time-limited exclusive
        /// type, the same type whose save path requires a future Date.
        /// </summary>
        public bool IsShowDelegLimmitTime
        {
            get
            {
                return isShowDelegLimmitTime;
            }
            set
            {
                if (isShowDelegLimmitTime.Equals(value))
                {
                    return;
                }
                isShowDelegLimmitTime = value;
                RaisePropertyChanged("IsShowDelegLimmitTime");
            }
        }
        bool isCilckPull = false;

        /// <summary>
        /// 折叠显示的状态
        /// </summary>
        /// <value><c>true</c> if this instance is cilck pull; otherwise, <c>false</c>.</value>
        public bool IsCilckPull
        {
            get
            {
                return this.isCilckPull;
            }
            set
            {
                if (isCilckPull.Equals(value))
                {
                    return;
                }
                isCilckPull = value;
                RaisePropertyChanged("IsCilckPull");
            }
        }
        bool isShowHasEditMesg = false;
        /// <summary>
        /// Turned on by Init only when the project type is "住宅" or "别墅"; other types leave it
        /// false.
        /// </summary>
        public bool IsShowHasEditMesg
        {
            get
            {
                return isShowHasEditMesg;
            }
            set
            {
                if (isShowHasEditMesg.Equals(value))
                {
                    return;
                }
                isShowHasEditMesg = value;
                RaisePropertyChanged("IsShowHasEditMesg");
            }
        }


        /// <summary>
        /// 是否店铺写字楼可见
        /// </summary>
        bool shopAndOfficeVisible = false;
        /// <summary>
        /// Turned on by Init for "商铺" and "写字楼"; residential listings leave it false.
        /// </summary>
        public bool ShopAndOfficeVisible
        {
            get
            {
                return shopAndOfficeVisible;
            }
            set
            {
                if (shopAndOfficeVisible.Equals(value))
                {
                    return;
                }
                shopAndOfficeVisible = value;
                RaisePropertyChanged("ShopAndOfficeVisible");
            }
        }

        /// <summary>
        /// 当前可选status和HasUnit是否显示
        /// </summary>
        bool isShowNowStateStackL = false;
        /// <summary>
        /// Set together with ShopAndOfficeVisible, for the same two project types.
        /// </summary>
        public bool IsShowNowStateStackL
        {
            get
            {
                return isShowNowStateStackL;
            }
            set
            {
                if (isShowNowStateStackL.Equals(value))
                {
                    return;
                }
                isShowNowStateStackL = value;
                RaisePropertyChanged("IsShowNowStateStackL");
            }
        }
        //是否有几室几厅几卫
        bool isHasShi_Ting_Wei = false;
        /// <summary>
        /// True from the constructor; Init clears it for shops and offices. Save decides whether to
        /// send room counts by realtyType, not by this flag.
        /// </summary>
        public bool IsHasShi_Ting_Wei
        {
            get
            {
                return this.isHasShi_Ting_Wei;
            }
            set
            {
                if (isHasShi_Ting_Wei.Equals(value))
                {
                    return;
                }
                isHasShi_Ting_Wei = value;
                RaisePropertyChanged("IsHasShi_Ting_Wei");
            }

        }
        /// <summary>
        /// 旋转的角度
        /// </summary>
        double rotationNumber;
        public double RotationNumber
        {
            get
            {
                return rotationNumber;
            }
            set
            {
                if (rotationNumber.Equals(value))
                {
                    return;
                }
                rotationNumber = value;
                RaisePropertyChanged("RotationNumber");
            }
        }

        string  _housTypeStr = null;
        /// <summary>
        /// The listing's ProjectType text. Init compares it against fixed strings to choose which
        /// sections are visible, and uses it as the first half of houseTitleStr.
        /// </summary>
        public string housTypeStr
        {
            get
            {
                return this._housTypeStr;
            }
            set
            {
                if (string.Equals(_housTypeStr, value))
                {
                    return;
                }
                _housTypeStr = value;
                RaisePropertyChanged("housTypeStr");
            }
        }
        string _houseTitleStr = null;
        /// <summary>
        /// Built in Init as type + " —— " + business type. For example, type "写字楼" with business
        /// type "出租" gives "写字楼 —— 出租".
        /// </summary>
        public string houseTitleStr
        {
            get
            {
                return this._houseTitleStr;
            }
            set
            {
                if (string.Equals(_houseTitleStr, value))
                {
                    return;
                }
                _houseTitleStr = value;
                RaisePropertyChanged("houseTitleStr");
            }
        }

        #endregion

        #region - Command

        Command _housebordCVGerComm;
        public Command housebordCVGerComm
        {
            get
            {
                return this._housebordCVGerComm;
            }
            set
            {
                if (object.Equals(_housebordCVGerComm, value))
                {
                    return;
                }
                _housebordCVGerComm = value;
                RaisePropertyChanged("housebordCVGerComm");
            }
        }
        Command _addRoombordCVGerComm;
        public Command addRoombordCVGerComm
        {
            get
            {
                return this._addRoombordCVGerComm;
            }
            set
            {
                if (object.Equals(_addRoombordCVGerComm, value))
                {
                    return;
                }
                _addRoombordCVGerComm = value;
                RaisePropertyChanged("addRoombordCVGerComm");
            }
        }

        Command _saveClickLabGerCommand;
        /// <summary>
        /// Bound to the save action; the constructor wires it to saveClickLabGerCommandFunc.
        /// </summary>
        public Command saveClickLabGerCommand
        {
            get
            {
                return this._saveClickLabGerCommand;
            }
            set
            {
                if (object.Equals(_saveClickLabGerCommand, value))
                {
                    return;
                }
                _saveClickLabGerCommand = value;
                RaisePropertyChanged("saveClickLabGerCommand");
            }
        }

        #endregion

        #region - 操作

        bool? _isHasAddImg;

        /// <summary>
        /// True when the listing already has at least one image. A null or empty ImageList gives
        /// false.
        /// </summary>
        public bool? IsHasAddImg
        {
            get
            {
                return this._isHasAddImg;
            }
            set
            {
                if (_isHasAddImg.Equals(value))
                {
                    return;
                }
                _isHasAddImg = value;
                RaisePropertyChanged("IsHasAddImg");
            }
        }

        bool? _isHasPermisson;

        /// <summary>
        /// Copied from permission.addImage. A missing permission object or a null flag counts as
        /// allowed (true).
        /// </summary>
        public bool? IsHasPermisson
        {
            get
            {
                return this._isHasPermisson;
            }
            set
            {
                if (_isHasPermisson.Equals(value))
                {
                    return;
                }
                _isHasPermisson = value;
                RaisePropertyChanged("IsHasPermisson");
            }
        }

        bool? _isCanEditDeltdateType;//判断获取委托类型修改的权限

        /// <summary>
        /// From field.strCommissionTypeEdit. Null means editable, and false also shows a toast
        /// during Init.
        /// </summary>
        public bool? IsCanEditDeltdateType
        {
            get
            {
                return this._isCanEditDeltdateType;
            }
            set
            {
                if (_isCanEditDeltdateType.Equals(value))
                {
                    return;
                }
                _isCanEditDeltdateType = value;
                RaisePropertyChanged("IsCanEditDeltdateType");
            }
        }

        /// <summary>
        /// From field.salePriceEdit, with the same rule: null gives true, and false adds a toast.
        /// </summary>
        bool? _isCanEditPrice;
        //是否可以编辑的价格

        public bool? IsCanEditPrice
        {
            get
            {
                return this._isCanEditPrice;
            }
            set
            {
                if (_isCanEditPrice.Equals(value))
                {
                    return;
                }
                _isCanEditPrice = value;
                RaisePropertyChanged("IsCanEditPrice");
            }
        }

        /// <summary>
        /// From field.tradeStatusEdit, with the same rule. The three flags are checked
        /// independently, so up to three toasts can show in one Init.
        /// </summary>
        bool? _idEditStatus;
        //是否可以编辑状态 req

        public bool? IsEditStatus
        {
            get
            {
                return this._idEditStatus;
            }
            set
            {
                if (_idEditStatus.Equals(value))
                {
                    return;
                }
                _idEditStatus = value;
                RaisePropertyChanged("IsEditStatus");
            }
        }
        /// <summary>
        /// Display values for the form. The constructor creates one, and Init replaces it with a
        /// fresh instance before filling it, so nothing from an earlier Init is carried over.
        /// </summary>
        EditLeaseHousModel _modelitem = null;
        //发布邻居传过来的model
        public EditLeaseHousModel modelitem
        {
            get
            {
                return this._modelitem;
            }
            set
            {
                if (object.Equals(_modelitem, value))
                {
                    return;
                }
                _modelitem = value;
                RaisePropertyChanged("modelitem");
            }
        }

        DetailBase _model = null;

        /// <summary>
        /// The DetailBase passed to Init. Save reads IDs, names, tradeType and floorsTotal from
        /// here, not from modelitem, so those are never user-editable on this page.
        /// </summary>
        public DetailBase model
        {
            get
            {
                return this._model;
            }
            set
            {
                if (object.Equals(_model, value))
                {
                    return;
                }
                _model = value;
                RaisePropertyChanged("model");
            }
        }

        #endregion

        //邻居上传证书界面

        Command _goCersTapComm;

        /// <summary>
        /// Opens the certificate upload page through GoCersTapCommFunc.
        /// </summary>
        public Command goCersTapComm
        {
            get
            {
                return this._goCersTapComm;
            }
            set
            {
                if (object.Equals(_goCersTapComm, value))
                {
                    return;
                }
                _goCersTapComm = value;
                RaisePropertyChanged("goCersTapComm");
            }
        }
        //代理点击序列

        bool? _isDelegateBox;

        /// <summary>
        /// False from the constructor. Init replaces it with the negation of
        /// permission.commissionTypeEdit only when permission and that flag are both present, so
        /// true means the commission type may not be changed.
        /// </summary>
        public bool? isDelegateBox
        {
            get
            {
                return this._isDelegateBox;
            }
            set
            {
                if (_isDelegateBox.Equals(value))
                {
                    return;
                }
                _isDelegateBox = value;
                RaisePropertyChanged("isDelegateBox");
            }
        }

        Command _delegateCommand;

        /// <summary>
        /// Runs DelegateEdit, which only shows the no-permission toast and changes nothing.
        /// </summary>
        public Command delegateCommand
        {
            get
            {
                return this._delegateCommand;
            }
            set
            {
                if (object.Equals(_delegateCommand, value))
                {
                    return;
                }
                _delegateCommand = value;
                RaisePropertyChanged("delegateCommand");
            }
        }
        bool cQVisible;
        bool hYVisible;

        /// <summary>
        /// CQVisible and HYVisible both start false and are set only in Init: shops set both true,
        /// offices set CQVisible true and HYVisible false.
        /// </summary>
        public bool CQVisible
        {
            get
            {
                return this.cQVisible;
            }
            set
            {
                if (cQVisible.Equals(value))
                {
                    return;
                }
                cQVisible = value;
                RaisePropertyChanged("CQVisible");
            }
        }
        public bool HYVisible
        {
            get
            {
                return this.hYVisible;
            }
            set
            {
                if (hYVisible.Equals(value))
                {
                    return;
                }
                hYVisible = value;
                RaisePropertyChanged("HYVisible");
            }
        }

        #region - Param

        /// <summary>
        /// The _meService
        /// </summary>
        IMeService _meService = null;

        /// <summary>
        /// The _platFormService
        /// </summary>
        IPlatformService _platFormService = null;
        /// <summary>
        /// Declared as the interface but filled from the concrete HouseSourceService given to the
        /// constructor. Init uses it for the dictionary fetch, and save uses it for the post.
        /// </summary>
        private IHouseSourceService _houseServer = null;

        /// <summary>
        /// 代理参数对象
        /// </summary>
        int realtyID;

        MediaFile postImgMedFile;
        Stream postImgStrm;
        int _houseTypeKey;

        #endregion

   
        #region - 构造函数

        /// <summary>
        /// Gives every collection an empty instance so bindings and Init's IndexOf calls never meet
        /// null before the fetch. The three count pickers are fixed here and never refreshed from
        /// the server.
        /// </summary>
        public EditLeaseHousePageModel(IPlatformService platformService, HouseSourceService services, IMeService meService)
        {
            IsAddImage = false;

            modelitem = new EditLeaseHousModel();
            isDelegateBox = false;
            RootPostEditMasgM = new RootPostEditHouseMasgModel();
            _platFormService = platformService;
            _houseServer = services;
            _meService = meService;
            IsHasShi_Ting_Wei = true;
            IsCilckPull = false;
            IsShowHasEditMesg = false;
            ShopAndOfficeVisible = false;
            IsShowNowStateStackL = false;
            saveClickLabGerCommand = new Command(saveClickLabGerCommandFunc);
            // Starts at "1", unlike the living-room and toilet lists, so a listing with zero rooms
            // has no matching entry.
            shiPickerSrc = new ObservableCollection<string> {
                    "1", 
                    "2", 
                    "3",
                    "4", 
                    "5", 
                    "6",
                    "7", 
                    "8",
                    "9",
                };
            tingPickerSrc = new ObservableCollection<string> {
                    "0", 
                    "1",
                    "2",
                    "3",
                    "4", 
                    "5", 
                    "6",
                    "7", 
                    "8",
                    "9",
               };
            weiPickerSrc = new ObservableCollection<string>
            {
               "0", 
                    "1",
                    "2",
                    "3",
                    "4", 
                    "5", 
                    "6",
                    "7", 
                    "8",
                    "9",
            };

            // Placeholders until Init's fetch replaces them. If the fetch fails, these empty
            // instances stay, and any save that indexes them throws inside its try.
            constructionTypeList = new ObservableCollection<TradeStatusItem>();
            decorationLevelist = new ObservableCollection<TradeStatusItem>();
            faceOrientationList = new ObservableCollection<TradeStatusItem>();
            realtyStatusList = new ObservableCollection<TradeStatusItem>();
            sourceTypeList = new ObservableCollection<TradeStatusItem>();
            commissionTypeList = new ObservableCollection<TradeStatusItem>();
            relationList = new ObservableCollection<TradeStatusItem>();
            tradeTypeList = new ObservableCollection<TradeStatusItem>();
            appellationList = new ObservableCollection<TradeStatusItem>();
            shopTradeTypeList = new ObservableCollection<TradeStatusItem>();
            propertyTypeList = new ObservableCollection<TradeStatusItem>();
            tradeStatusList = new ObservableCollection<TradeStatusItem>();

            delegateCommand = new Command(DelegateEdit);

            goCersTapComm = new Command(GoCersTapCommFunc);

        }


        #endregion


        #region - Init

        /// <summary>
        /// Declared async void, so an exception thrown before the try below escapes to the caller
        /// unhandled. Examples: initData that is null or not a DetailBase, a null HouseDetail_Lease
        /// or realtyID, or a ProjectArea shorter than two characters. Everything before the await
        /// runs at once, so copied values appear immediately and dictionary indexes only after the
        /// fetch returns.
        /// </summary>
        public async override void Init(object initData)
        {

            base.Init(initData);

            // The as cast yields null for any other type, and the next line's model.permission
            // then throws.
            model = initData as DetailBase;

            #region - 判断是否可见、是否与可编辑 增加修改移至最上层添加
            Permission refModelPermissiom;
            Field refModelField;

            // Both null checks are needed: with either one missing, isDelegateBox keeps its
            // constructor value of false.
            if (model.permission != null && model.permission.commissionTypeEdit!=null) {
                isDelegateBox = !model.permission.commissionTypeEdit;
            }
            realtyID = model.HouseDetail_Lease.realtyID.Value;
            refModelPermissiom  = new Permission();
            refModelField = new Field();
            if (model.permission != null)
                refModelPermissiom = model.permission;

            if (model.field != null)
                refModelField = model.field;

            if (model.ImageList != null && model.ImageList.Count > 0)
                IsHasAddImg = true;
            else
                IsHasAddImg = false;
            // A missing addImage flag is read as permission granted.
            if (refModelPermissiom.addImage == null)
                IsHasPermisson = true;
            else
                IsHasPermisson = refModelPermissiom.addImage;

            // Same rule for each field flag: null allows editing, an explicit false blocks it and
            // shows a toast.
            if (refModelField.strCommissionTypeEdit == null)
                IsCanEditDeltdateType = true;
            else
            {
                IsCanEditDeltdateType = refModelField.strCommissionTypeEdit;
                if (IsCanEditDeltdateType == false)
                    ShowToactIndicator("没有修改代理类型权限");
            }


            if (refModelField.salePriceEdit == null)
                IsCanEditPrice = true;
            else
            {
                IsCanEditPrice = refModelField.salePriceEdit;
                if (IsCanEditPrice == false)
                    ShowToactIndicator("没有修改售价权限");
            }

            if (refModelField.tradeStatusEdit == null)
                IsEditStatus = true;
            else
            {
                IsEditStatus = refModelField.tradeStatusEdit;
                if (IsEditStatus == false)
                    ShowToactIndicator("修改流通状态权限");
            }
            #endregion
            // A fresh instance, so a repeated Init doesn't keep values from the previous listing.
            modelitem = new EditLeaseHousModel();

            //楼盘
            modelitem.showHousNameLabStr = model.HouseDetail_Lease.ProjectName;

            housTypeStr = model.HouseDetail_Lease.ProjectType;
            // Exact string matches on ProjectType. Any other text leaves the constructor defaults:
            // no shop/office sections, room counts shown, CQ and HY hidden.
            if (housTypeStr == "住宅" || housTypeStr == "别墅")
            {
                IsShowHasEditMesg = true;
            }
            else if (housTypeStr == "商铺")
            {
                ShopAndOfficeVisible = true;

                IsShowNowStateStackL = true;

                CQVisible = true;

                HYVisible = true;

                IsHasShi_Ting_Wei = false;
            }
            else if (housTypeStr == "写字楼")
            {

                CQVisible = true;

                HYVisible = false;

                ShopAndOfficeVisible = true;

                IsShowNowStateStackL = true;

                IsHasShi_Ting_Wei = false;
            }


            // Concatenates the type and business type with a fixed separator; a null part becomes
            // an empty string.
            houseTitleStr = housTypeStr + " —— " + model.HouseDetail_Lease.StrBusinessType;
            //委托编号
            ShowDelegateNumberStr = model.HouseDetail_Lease.commissionNum;
            //限时到期
            if (!string.IsNullOrEmpty(model.HouseDetail_Lease.commissionDate))
            {
                Date = model.HouseDetail_Lease.commissionDate;
            }


            //面积
            if (model.HouseDetail_Lease.ProjectArea != null) {
                // Drops the final two characters, so a 7-character value keeps its first 5. A
                // value shorter than two characters makes Remove throw
                // ArgumentOutOfRangeException, which escapes because it is outside the try.
                modelitem.HouseAear = model.HouseDetail_Lease.ProjectArea.Remove(model.HouseDetail_Lease.ProjectArea.Length - 2, 2);
            }
            //金额
            if (model.HouseDetail_Lease.TotalPrice != null)
                modelitem.HousePrice = model.HouseDetail_Lease.TotalPrice;
            //装修
            modelitem.decorationLabStr = model.HouseDetail_Lease.Decoration;
            //朝向
            modelitem.oratationLabStr = model.HouseDetail_Lease.Toward;


            //房型
            modelitem.houseTypeLabStr = model.HouseDetail_Lease.ProjectType;
            //行业转让条件
            modelitem.industryCPLabStr = model.HouseDetail_Lease.industryCPLabStr;
            //产权转让条件
            modelitem.propertyCPLabStr = model.HouseDetail_Lease.propertyCPLabStr;

            #region - 室厅卫的字段
            // IndexOf needs an exact match: shiNum "3" gives 2, while "0" or null gives -1, which
            // save's range checks must then handle.
            shiPickerSrcIndexID = shiPickerSrc.IndexOf(model.HouseDetail_Lease.shiNum);
            tingPickerSrcIndexID = tingPickerSrc.IndexOf(model.HouseDetail_Lease.tingNum);
            weiPickerSrcIndexID = tingPickerSrc.IndexOf(model.HouseDetail_Lease.weiNUm);


            #endregion
            //房源状态
            modelitem.showStaueLabStr = model.HouseDetail_Lease.Statu;
            //流通状态
            modelitem.showNowStaueLabStr = model.HouseDetail_Lease.NowStaueStr;
            //房源来源
            modelitem.showSourceLabStr = model.HouseDetail_Lease.ProjectSource;
            //委托类型
            DelegateTypeStr = model.HouseDetail_Lease.Delegate;

            // Mirrors the commission text into modelitem, where InitIndexs looks it up after the
            // fetch.
            modelitem.showDelegateLabStr = DelegateTypeStr;
            //楼盘字典

            RootHouseDict_Data = new RootHouseDict();
            // The fetch and everything that depends on it sit in this try. The empty catch means a
            // failure leaves the lists empty, every dictionary index at 0 and the commission
            // display flags unchanged, with no message to the user.
            try
            {
            // The lists are assigned before any InitIndexs call so the indexes refer to the new
            // contents. If the response has a null list, InitIndexs on it throws and the rest of
            // this block is skipped.
            RootHouseDict_Data = await _houseServer.GetEditHousMasgDict_ChangeItemDatas();
            constructionTypeList = RootHouseDict_Data.constructionType;
            decorationLevelist = RootHouseDict_Data.decorationLevel;
            faceOrientationList = RootHouseDict_Data.faceOrientation;
            realtyStatusList = RootHouseDict_Data.realtyStatus;
            sourceTypeList = RootHouseDict_Data.sourceType;
            commissionTypeList = RootHouseDict_Data.commissionType;
            relationList = RootHouseDict_Data.relation;
            tradeTypeList = RootHouseDict_Data.tradeType;
            appellationList = RootHouseDict_Data.appellation;
            shopTradeTypeList = RootHouseDict_Data.shopTradeType;
            propertyTypeList = RootHouseDict_Data.propertyType;
            tradeStatusList = RootHouseDict_Data.tradeStatus;


            //装修
            showDecorationLabIndexID = InitIndexs(modelitem.decorationLabStr, decorationLevelist);
            //朝向
            showoRatationLabIndexID = InitIndexs(modelitem.oratationLabStr, faceOrientationList);
            //委托类型
            showDelegateLabIndexID = InitIndexs(modelitem.showDelegateLabStr, commissionTypeList);
            //房源状态
            showStaueLabIndexID = InitIndexs(modelitem.showStaueLabStr, realtyStatusList);
            //流通状态
            showtradeStatusListLabIndexID = InitIndexs(modelitem.showNowStaueLabStr, tradeStatusList);
            //房源来源
            showSourceLabIndexID = InitIndexs(modelitem.showSourceLabStr, sourceTypeList);
            //行业城牌
            showshopTradeTypeLabIndexID = InitIndexs(modelitem.industryCPLabStr, shopTradeTypeList);
            //产证条件
            showpropertyTypeLabIndexID = InitIndexs(modelitem.propertyCPLabStr, propertyTypeList);
            // Must run last: it reads commissionTypeList at showDelegateLabIndexID, both of which
            // are set just above.
            DelegatePKSelectingFunc();
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Scans the whole list without breaking, so the last match wins. For values ["A","B","A"]
        /// and "A" the result is 2, and for "C" or an empty list it is 0, the same as a first-item
        /// match. An item whose value is null throws NullReferenceException, which Init's try
        /// catches.
        /// </summary>
        int InitIndexs(string value, ObservableCollection<TradeStatusItem> list)
        {
            int index = 0;
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].value.Equals(value))
                {
                    index = i;
                }

            }
            return index;
        }

        /// <summary>
        /// Target of delegateCommand: it shows a no-permission toast and leaves every field
        /// unchanged.
        /// </summary>
        void DelegateEdit()
        {
            ShowToactIndicator("您无权修改!");
        }

        /// <summary>
        /// 改变委托类型的判断 控制委托编号显示和限时到期显示
        /// </summary>
        public void DelegatePKSelectingFunc()
        {
            // Throws ArgumentOutOfRangeException when the list is empty or the index is past its
            // end. Three outcomes: "限时独家" shows both the number and the deadline, "一般委托" hides
            // both, and every other value shows only the number.
            string str = commissionTypeList[showDelegateLabIndexID].value;
            if (str == "限时独家")
            {
                IsShowDelegLimmitTime = true;
                IsShowDelegateNumber = true;
            }
            else if (str == "一般委托")
            {
                IsShowDelegateNumber = false;
                IsShowDelegLimmitTime = false;
            }
            else
            {
                IsShowDelegateNumber = true;
                IsShowDelegLimmitTime = false;
            }
        }

        //第一次进入该界面，跳转上传住宅土地证的界面
        public void GoCersTapCommFunc()
        {
            // Pushes UpLaodCertificatePageModel, passing true to PushPageModel.
            CoreMethods.PushPageModel<UpLaodCertificatePageModel>(true);
        }
        /// <summary>
        /// Builds and posts the edit in this order: network check, copy fixed IDs, read dictionary
        /// keys, validate area and price, set prices, add room counts for realtyType 1201, then
        /// check the commission fields. Every failed check returns before the busy indicator
        /// appears. Unexpected exceptions are swallowed by the catch.
        /// </summary>
        async void saveClickLabGerCommandFunc()
        {
            // Returns before reading or changing anything when CheckNetWork reports no connection.
            bool isNet = await CheckNetWork(true);
            if (isNet == false)
                return;
            try
            {
                RootPostEditMasgM.realtyID = model.HouseDetail_Lease.realtyID;
                // Convert.ToInt32 turns a null realtyType into 0, which never equals 1201, so no
                // room counts are sent in that case.
                RootPostEditMasgM.realtyType = Convert.ToInt32(model.HouseDetail_Lease.realtyType);
                RootPostEditMasgM.districtID = model.HouseDetail_Lease.districtID;
                RootPostEditMasgM.areaID = model.HouseDetail_Lease.areaID;
                RootPostEditMasgM.communityID = model.HouseDetail_Lease.communityID;
                RootPostEditMasgM.roomID = model.HouseDetail_Lease.roomID;
                RootPostEditMasgM.buildingID = model.HouseDetail_Lease.buildingID;
                RootPostEditMasgM.tradeType = model.HouseDetail_Lease.tradeType;
                RootPostEditMasgM.districtName = model.HouseDetail_Lease.districtName;
                RootPostEditMasgM.communityName = model.HouseDetail_Lease.communityName;
                RootPostEditMasgM.areaName = model.HouseDetail_Lease.areaName;
                // The null-conditional gives null names when the listing has no field object.
                RootPostEditMasgM.roomName = model.field?.roomNameModify;
                RootPostEditMasgM.buildingName = model.field?.buildingNameModify;
                // A missing floor total is sent as 0, not left at whatever an earlier attempt set.
                if (model.HouseDetail_Lease.floorsTotal != null)
                {
                    RootPostEditMasgM.floorsTotal = (int)model.HouseDetail_Lease.floorsTotal;
                }
                else {
                    RootPostEditMasgM.floorsTotal = 0;
                }
                // Direct indexing: an index outside a list (such as 0 on an empty list after a
                // failed fetch) throws here, and the catch ends the save with no message.
                RootPostEditMasgM.decorationLevel = decorationLevelist[showDecorationLabIndexID].key;
                RootPostEditMasgM.faceOrientation = faceOrientationList[showoRatationLabIndexID].key;
                RootPostEditMasgM.shopType = shopTradeTypeList[showshopTradeTypeLabIndexID].key;
                RootPostEditMasgM.propertyType = propertyTypeList[showpropertyTypeLabIndexID].key;
                RootPostEditMasgM.tradeStatus = tradeStatusList[showtradeStatusListLabIndexID].key;
                string houseAear, housePrice;
                // Turning null or empty into "0" sends blank input to the "cannot be 0" toast
                // below rather than the "please enter" one.
                if (string.IsNullOrEmpty(modelitem.HouseAear))
                    houseAear = "0";
                else
                    houseAear = modelitem.HouseAear;
                if (string.IsNullOrEmpty(modelitem.HousePrice))
                    housePrice = "0";
                else
                    housePrice = modelitem.HousePrice;
                #region - 面积
                if (houseAear != null && houseAear.Trim() != "" && houseAear.Trim() != "0")
                {
                    RootPostEditMasgM.constructionArea = Convert.ToDouble(houseAear);
                }
                else
                {
                    if (houseAear.Trim() == "0")
                    {
                        ShowToactIndicator("面积不能为0");
                        return;
                    }
                    else
                    {
                        ShowToactIndicator("请输入面积");
                        return;
                    }
                }

                #endregion

                #region - 金额
                // Same checks as the area block. On success rentPrice is set here, before the
                // trade-type branch below.
                if (housePrice != null && housePrice.Trim() != "" && housePrice.Trim() != "0")
                {
                    RootPostEditMasgM.rentPrice = Convert.ToDouble(housePrice);

                }
                else
                {
                    if (housePrice.Trim() == "0")
                    {
                        ShowToactIndicator("价格不能为0");
                        return;
                    }
                    else
                    {
                        ShowToactIndicator("请输入价格");
                        return;
                    }
                }

                #endregion
                #region - 判断买卖类型
                // Because the price block already set rentPrice, tradeType 1 sends the price as
                // both rentPrice and salePrice. So do 0 and every other value.
                if (RootPostEditMasgM.tradeType == 0)
                {
                    RootPostEditMasgM.rentPrice = Convert.ToDouble(housePrice);
                }
                else if (RootPostEditMasgM.tradeType == 1)
                {
                    RootPostEditMasgM.salePrice = Convert.ToDouble(housePrice);
                }
                else
                {
                    RootPostEditMasgM.rentPrice = Convert.ToDouble(housePrice);
                    RootPostEditMasgM.salePrice = Convert.ToDouble(housePrice);
                }
                #endregion
                // The rent unit is a fixed string, whatever the trade type.
                RootPostEditMasgM.unitofRentPrice = "元/月";
                //租赁价格
                #region - 判断只有住宅和别墅")
                if (RootPostEditMasgM.realtyType == 1201)
                {
                    // The counts are sent only when realtyType is 1201, and they are taken from
                    // the picker lists by the current indexes. Init sets an index to -1 when the
                    // listing's count is not in its list. A -1 room index leaves the room count
                    // unsent; a -1 living or toilet index throws ArgumentOutOfRangeException
                    // here, which the catch block swallows.
                    if (shiPickerSrcIndexID >= 0 && shiPickerSrc[shiPickerSrcIndexID] != null && shiPickerSrc[shiPickerSrcIndexID].Trim() != "")
                    {
                        RootPostEditMasgM.roomNums = Convert.ToInt32(shiPickerSrc[shiPickerSrcIndexID]);
                    }

                    if (tingPickerSrc[tingPickerSrcIndexID] != null && tingPickerSrc[tingPickerSrcIndexID].Trim() != "")
                    {
                        RootPostEditMasgM.livingRoomNums = Convert.ToInt32(tingPickerSrc[tingPickerSrcIndexID]);
                    }

                    if (weiPickerSrc[weiPickerSrcIndexID] != null && weiPickerSrc[weiPickerSrcIndexID].Trim() != "")
                    {
                        RootPostEditMasgM.toiletNums = Convert.ToInt32(weiPickerSrc[weiPickerSrcIndexID]);
                    }
                }
                #endregion
                // These keys are read by index like the ones above, with the same out-of-range
                // behaviour.
                RootPostEditMasgM.realtyStatus = realtyStatusList[showStaueLabIndexID].key;
                RootPostEditMasgM.sourceType = sourceTypeList[showSourceLabIndexID].key;
                RootPostEditMasgM.commissionType = commissionTypeList[showDelegateLabIndexID].key;
                #region -  判断代理类型，然后赋值
                // Branches on the display text, not the key. Any type not named below sends
                // neither a number nor a deadline.
                String delegateStr = commissionTypeList[showDelegateLabIndexID].value;
                if (delegateStr == "独家委托" || delegateStr == "业主委托" || delegateStr == "租赁代理")
                {
                    // Blank input stops the save with an alert, before the busy indicator is
                    // shown, so nothing needs hiding.
                    if (string.IsNullOrEmpty(ShowDelegateNumberStr))
                    {
                        await CoreMethods.DisplayAlert("", "请输入委托编号", "确认");
                        return;
                    }
                    else if (!UIFactory.IsMatchPassword(ShowDelegateNumberStr.Trim()))
                    {
                        await CoreMethods.DisplayAlert("", "委托编号请输入英文或数字", "确认");
                        return;
                    }

                    // The trimmed text is sent, so surrounding spaces typed by the user are not
                    // posted.
                    RootPostEditMasgM.commissionNum = ShowDelegateNumberStr.Trim();
                }
                else if (delegateStr == "钥匙委托")
                {
                    if (string.IsNullOrEmpty(ShowDelegateNumberStr))
                    {
                        await CoreMethods.DisplayAlert("", "请输入钥匙编号", "确认");
                        return;
                    }
                    else if (!UIFactory.IsMatchPassword(ShowDelegateNumberStr.Trim()))
                    {
                        await CoreMethods.DisplayAlert("", "钥匙编号请输入英文或数字", "确认");
                        return;
                    }
                    // For key commissions the same input goes out as keyNum instead of
                    // commissionNum.
                    RootPostEditMasgM.keyNum = ShowDelegateNumberStr.Trim();
                }
                else if (delegateStr == "限时独家")
                {
                    if (string.IsNullOrEmpty(ShowDelegateNumberStr))
                    {
                        await CoreMethods.DisplayAlert("", "请输入委托编号", "确认");
                        return;
                    }
                    else if (!UIFactory.IsMatchPassword(ShowDelegateNumberStr.Trim()))
                    {
                        await CoreMethods.DisplayAlert("", "委托编号请输入英文或数字", "确认");
                        return;
                    }
                    RootPostEditMasgM.commissionNum = ShowDelegateNumberStr.Trim();
                    // An empty Date is first set to today's short date string, which also updates
                    // the bound field. The next check then rejects it, because today is not later
                    // than today. For a date-only string, today or any earlier day is rejected and
                    // tomorrow is accepted. An unparsable string makes DateTime.Parse throw into
                    // the catch.
                    if (string.IsNullOrEmpty(Date))
                    {
                        Date = DateTime.Now.ToShortDateString();
                    }
                    //限时独家时显示可选时间
                    if (DateTime.Compare(DateTime.Today, DateTime.Parse(Date)) >= 0)
                    {
                        await CoreMethods.DisplayAlert("", "限时到期不可选择当前日期及之前的日期", "确认");
                        return;
                    }

                    // Sends the Date text exactly as held, not reformatted from the parsed value.
                    RootPostEditMasgM.realtyLimitCommission = Date;
                }
                #endregion
                // Shown only after all validation has passed. Every path after this point calls
                // HideBusyIndicator.
                ShowBusyIndicator("保存中");
                //上传对象
                PostReturnMasgModel postResultMasgModel = await _houseServer.PostWithSaveEditSecondHouseFunc(RootPostEditMasgM);

                // Success needs IsOK, a non-null returnData and returnState 0. The server's own
                // errorMsg is shown only when the first two hold and returnState is nonzero.
                if (postResultMasgModel.IsOK && postResultMasgModel.returnData != null)
                {
                    if (postResultMasgModel.returnState != 0)
                    {
                        HideBusyIndicator();
                        await CoreMethods.DisplayAlert("", postResultMasgModel.errorMsg, "确认");
                        return;
                    }
                    HideBusyIndicator();

                    // Awaits the alert, so the page is popped only after the user dismisses it.
                    await CoreMethods.DisplayAlert("温馨提示", "保存成功", "确定");
                    //传值传回到详情页刷新当前页面
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        // Hands back an empty AddNewHouse.ReturnData; it carries no fields from
                        // the save.
                        Models.HouseSourceModel.AddNewHouse.ReturnData modl = new Models.HouseSourceModel.AddNewHouse.ReturnData();

                        CoreMethods.PopPageModel(modl, false, true);
                    });
                }
                else
                {
                    // Reached when IsOK is false or returnData is null; only a generic toast is
                    // shown.
                    HideBusyIndicator();
                    ShowToactIndicator("编辑失败");
                }
            }
            catch (Exception)
            {
                // Hides the indicator whether or not it was shown, then swallows the exception
                // without a message.
                HideBusyIndicator();
            }
        }
        /// <summary>
        /// Pops with a ClientSource.ReturnData, a different type from the one the save path
        /// returns.
        /// </summary>
        public void Back()
        {
            Models.ClientSource.ReturnData retrunM = new Models.ClientSource.ReturnData();
            CoreMethods.PopPageModel(retrunM, false, true);
        }
        /// <summary>
        /// Pops without handing any data back.
        /// </summary>
        public void Close()
        {
            CoreMethods.PopPageModel(false, true);
        }


        #endregion
    }
}
