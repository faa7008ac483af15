/*
 * Loads one existing second-hand listing into an editable form and posts the edited version back.
 * Init turns the DetailBase it receives into permission flags, section visibility by listing type,
 * picker positions and form text, then awaits the option dictionary and uses InitIndexs to map
 * each stored text to a position in its list. The save command reads those positions back, turns
 * each one into its list key, validates area, price and the commission number or expiry date, and
 * posts RootPostEditMasgM through the house service. Save depends on Init having filled the lists:
 * before that they are empty, and the first indexed read throws into the failure toast. After a
 * successful post the page pops itself, while Back and Close pop without posting.
 */
#region namespace
using FenviVex.Common;
using FenviVex.Models;
using FenviVex.Models.ClientSource;
using FenviVex.Models.HouseSourceModel;
using FenviVex.Models.HouseSourceModel.AddNewHouse;
using FenviVex.Services;
using Plugin.Media;
using Plugin.Media.Abstractions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using Xamarin.Forms;
#endregion


namespace FenviVex.PageModels.HouseSource.EditHouseSource
{
    /// <summary>
    /// Page model for editing a second-hand listing. Init expects a DetailBase; the form is filled
    /// from it, and saving posts RootPostEditMasgM to the house service.
    /// </summary>
    public class EditSecondHouseSourMsgPageModel : BasePageModel
    {

        #region property

        bool isAddImage;
        /// <summary>
        /// Every setter in this class returns early on an equal value, so bindings get
        /// PropertyChanged only on a real change.
        /// </summary>
        public bool IsAddImage
        {
            get { return isAddImage; }
            set
            {
                if (isAddImage == value)
                    return;
                isAddImage=value;
                RaisePropertyChanged("IsAddImage");
            }
        }
        string _date;
        public string Date
        {
            get { return _date; }
            set
            {
                if (string.Equals(_date, value))
                    return;
                _date = value;
                RaisePropertyChanged("Date");
            }
        }

        /// <summary>
        /// Holds the option dictionary from the house service. Init first assigns an empty
        /// RootHouseDict and then the awaited result, so bindings see two changes, and the twelve
        /// list properties are copied from the second one.
        /// </summary>
        private RootHouseDict _mRootHouseDict;
        public RootHouseDict RootHouseDict_Data
        {
            get { return _mRootHouseDict; }
            set
            {
                if (object.Equals(_mRootHouseDict, value))
                    return;
                _mRootHouseDict=value;
                RaisePropertyChanged("RootHouseDict_Data");
            }
        }
        /// <summary>
        /// The post body for save. The constructor creates it once, and each save attempt fills it
        /// field by field, so the same instance is reused across attempts and keeps whatever an
        /// earlier attempt wrote into fields a later attempt skips.
        /// </summary>
        private RootPostEditHouseMasgModel _rootPostEditMasgM;
        public RootPostEditHouseMasgModel RootPostEditMasgM
        {
            get { return _rootPostEditMasgM; }
            set
            {
                if (object.Equals(_rootPostEditMasgM, value))
                    return;
                _rootPostEditMasgM=value;
                RaisePropertyChanged("RootPostEditMasgM");
            }
        }
        /// <summary>
        /// Holds the entered commission or key number. Init loads it from commissionNum. Save trims
        /// and validates it, then sends it as commissionNum, or as keyNum when the selected type is
        /// 钥匙委托.
        /// </summary>
        private string _delegateNumberStr;
        public string ShowDelegateNumberStr
        {
            get { return _delegateNumberStr; }
            set
            {
                if (string.Equals(_delegateNumberStr, value))
                    return;
                _delegateNumberStr=value;
                RaisePropertyChanged("ShowDelegateNumberStr");
            }
        }

        //constructionType
        ObservableCollection<TradeStatusItem> constructionTypeList_;
        /// <summary>
        /// Every list setter compares with object.Equals, which for an ObservableCollection is
        /// reference equality. Assigning the same instance raises nothing, while a new instance
        /// with identical items still raises PropertyChanged.
        /// </summary>
        public ObservableCollection<TradeStatusItem> constructionTypeList
        {
            get { return constructionTypeList_; }
            set
            {
                if (object.Equals(constructionTypeList_, value))
                    return;
                constructionTypeList_=value;
                RaisePropertyChanged("constructionTypeList");
            }
        }

        //decorationlevel
        ObservableCollection<TradeStatusItem> decorationLevelist_;
        /// <summary>
        /// Options for decoration. showDecorationLabIndexID points into this list, and save sends
        /// the key of that entry as decorationLevel.
        /// </summary>
        public ObservableCollection<TradeStatusItem> decorationLevelist
        {
            get { return decorationLevelist_; }
            set
            {
                if (object.Equals(decorationLevelist_, value))
                    return;
                decorationLevelist_=value;
                RaisePropertyChanged("decorationLevelist");
            }
        }
        //faceOrientationList
        ObservableCollection<TradeStatusItem> faceOrientationList_;
        /// <summary>
        /// Options for orientation. Save sends faceOrientationList[showoRatationLabIndexID].key as
        /// faceOrientation.
        /// </summary>
        public ObservableCollection<TradeStatusItem> faceOrientationList
        {
            get { return faceOrientationList_; }
            set
            {
                if (object.Equals(faceOrientationList_, value))
                    return;
                faceOrientationList_=value;
                RaisePropertyChanged("faceOrientationList");
            }
        }

        //realtyStatus
        ObservableCollection<TradeStatusItem> realtyStatusList_;
        /// <summary>
        /// Options for realty status. Init matches them against HouseDetail_Second.Statu, and save
        /// sends the selected entry's key as realtyStatus.
        /// </summary>
        public ObservableCollection<TradeStatusItem> realtyStatusList
        {

            get { return realtyStatusList_; }
            set
            {
                if (object.Equals(realtyStatusList_, value))
                    return;
                realtyStatusList_ = value;
                RaisePropertyChanged("realtyStatusList");
            }
        }




        //sourceType
        ObservableCollection<TradeStatusItem> sourceTypeList_;
        /// <summary>
        /// Source options, matched against ProjectSource in Init. The selected key is sent as
        /// sourceType.
        /// </summary>
        public ObservableCollection<TradeStatusItem> sourceTypeList
        {
            get { return sourceTypeList_; }
            set
            {
                if (object.Equals(sourceTypeList_, value))
                    return;
                sourceTypeList_=value;
                RaisePropertyChanged("sourceTypeList");
            }
        }

        //commissionType
        ObservableCollection<TradeStatusItem> commissionTypeList_;
        /// <summary>
        /// Commission types. Save sends the selected key as commissionType. The selected entry's
        /// value text also decides which extra fields save validates and which inputs
        /// DelegatePKSelectingFunc shows.
        /// </summary>
        public ObservableCollection<TradeStatusItem> commissionTypeList
        {
            get { return commissionTypeList_; }
            set
            {
                if (object.Equals(commissionTypeList_, value))
                    return;
                commissionTypeList_= value;
                RaisePropertyChanged("commissionTypeList");
            }
        }

        //relation
        ObservableCollection<TradeStatusItem> relationList_;
        public ObservableCollection<TradeStatusItem> relationList
        {
            get { return relationList_; }
            set
            {
                if (object.Equals(relationList_, value))
                    return;
                relationList_=value;
                RaisePropertyChanged("relationList");
            }
        }



        //tradeType
        ObservableCollection<TradeStatusItem> tradeTypeList_;
        public ObservableCollection<TradeStatusItem> tradeTypeList
        {
            get { return tradeTypeList_; }
            set
            {
                if (object.Equals(tradeTypeList_, value))
                    return;
                tradeTypeList_= value;
                RaisePropertyChanged("tradeTypeList");
            }
        }

        //appellation
        ObservableCollection<TradeStatusItem> appellationList_;
        public ObservableCollection<TradeStatusItem> appellationList
        {
            get { return appellationList_; }
            set
            {
                if (object.Equals(appellationList_, value))
                    return;
                appellationList_ = value;
                RaisePropertyChanged("appellationList");
            }
        }

        //shopType
        ObservableCollection<TradeStatusItem> shopTradeTypeList_;
        /// <summary>
        /// Options for the shop trade type, matched against industryCPLabStr. Save sends the key as
        /// shopType for every listing type, not only shops, so every save needs at least one entry
        /// here to get past that read.
        /// </summary>
        public ObservableCollection<TradeStatusItem> shopTradeTypeList
        {
            get { return shopTradeTypeList_; }
            set
            {
                if (object.Equals(shopTradeTypeList_, value))
                    return;
                shopTradeTypeList_= value;
                RaisePropertyChanged("shopTradeTypeList");
            }
        }

        //propertyType
        ObservableCollection<TradeStatusItem> propertyTypeList_;
        /// <summary>
        /// Property-type options, matched against propertyCPLabStr and sent as propertyType. Like
        /// the shop list, save reads this list whatever the listing type is.
        /// </summary>
        public ObservableCollection<TradeStatusItem> propertyTypeList
        {
            get { return propertyTypeList_; }
            set
            {
                if (object.Equals(propertyTypeList_, value))
                    return;
                propertyTypeList_ = value;
                RaisePropertyChanged("propertyTypeList");
            }
        }
        //tradeStatus
        ObservableCollection<TradeStatusItem> tradeStatusList_;
        /// <summary>
        /// Trade-status options. Init matches them against NowStaueStr rather than Statu, and save
        /// sends the selected key as tradeStatus.
        /// </summary>
        public ObservableCollection<TradeStatusItem> tradeStatusList
        {
            get { return tradeStatusList_; }
            set
            {
                if (object.Equals(tradeStatusList_, value))
                    return;
                tradeStatusList_ = value;
                RaisePropertyChanged("tradeStatusList");
            }
        }






        //PickterLab
        private string _shiPickterTitleStr;
        /// <summary>
        /// Title text for the room picker. Init sets it to 请选择 only when the stored room count is
        /// "--" and otherwise leaves it unchanged.
        /// </summary>
        public string shiPickterTitleStr
        {
            get { return _shiPickterTitleStr; }
            set
            {
                if (string.Equals(_shiPickterTitleStr, value))
                    return;
                _shiPickterTitleStr=value;
                RaisePropertyChanged("shiPickterTitleStr");
            }
        }
        private string _tingPickterTitleStr;
        public string tingPickterTitleStr
        {
            get { return _tingPickterTitleStr; }
            set
            {
                if (string.Equals(_tingPickterTitleStr, value))
                    return;
                _tingPickterTitleStr=value;
                RaisePropertyChanged("tingPickterTitleStr");
            }
        }
        private string _weiPickterTitleStr;
        public string weiPickterTitleStr
        {
            get { return _weiPickterTitleStr; }
            set
            {
                if (string.Equals(_weiPickterTitleStr, value))
                    return;
                _weiPickterTitleStr=value;
                RaisePropertyChanged("weiPickterTitleStr");
            }
        }
        private Color shiPickerTitleColor;
        public Color shiPickerTC
        {
            get { return shiPickerTitleColor; }
            set
            {
                // Compares color values, so assigning an equal color raises no change.
                if (EqualityComparer<Color>.Default.Equals(shiPickerTitleColor, value))
                    return;
                shiPickerTitleColor = value;
                RaisePropertyChanged("shiPickerTC");
            }
        }

        private Color tingPickerTitleColor;
        public Color tingPickerTC
        {
            get { return tingPickerTitleColor; }
            set
            {
                if (EqualityComparer<Color>.Default.Equals(tingPickerTitleColor, value))
                    return;
                tingPickerTitleColor = value;
                RaisePropertyChanged("tingPickerTC");
            }
        }
        private Color weiPickerTitleColor;
        public Color weiPickerTC
        {
            get { return weiPickerTitleColor; }
            set
            {
                if (EqualityComparer<Color>.Default.Equals(weiPickerTitleColor, value))
                    return;
                weiPickerTitleColor = value;
                RaisePropertyChanged("weiPickerTC");
            }
        }
        //pickter src
        private ObservableCollection<string> _shipickerSrc;
        public ObservableCollection<string> shiPickerSrc
        {
            get { return _shipickerSrc; }
            set
            {
                if (object.Equals(_shipickerSrc, value))
                    return;
                _shipickerSrc=value;
                RaisePropertyChanged("shiPickerSrc");
            }
        }

        private ObservableCollection<string> _tingpickerSrc;
        public ObservableCollection<string> tingPickerSrc
        {
            get { return _tingpickerSrc; }
            set
            {
                if (object.Equals(_tingpickerSrc, value))
                    return;
                _tingpickerSrc=value;
                RaisePropertyChanged("tingPickerSrc");
            }
        }

        private ObservableCollection<string> _weipickerSrc;
        public ObservableCollection<string> weiPickerSrc
        {
            get { return _weipickerSrc; }
            set
            {
                if (object.Equals(_weipickerSrc, value))
                    return;
                _weipickerSrc=value;
                RaisePropertyChanged("weiPickerSrc");
            }
        }

        private int _shiPickerSrcIndexID;
        /// <summary>
        /// Selected position in shiPickerSrc. Init sets it with IndexOf, so a stored "4" gives 3,
        /// and save converts shiPickerSrc[3] back to 4 and sends it as roomNums.
        /// </summary>
        public int shiPickerSrcIndexID
        {
            get { return _shiPickerSrcIndexID; }
            set
            {
                if (_shiPickerSrcIndexID == value)
                    return;
                _shiPickerSrcIndexID=value;
                RaisePropertyChanged("shiPickerSrcIndexID");
            }
        }
        private int _tingPickerSrcIndexID;
        /// <summary>
        /// Position in tingPickerSrc. That list starts at "0", so the index equals the living-room
        /// count, and index 2 sends livingRoomNums 2 for residential and villa listings.
        /// </summary>
        public int tingPickerSrcIndexID
        {
            get { return _tingPickerSrcIndexID; }
            set
            {
                if (_tingPickerSrcIndexID == value)
                    return;
                _tingPickerSrcIndexID=value;
                RaisePropertyChanged("tingPickerSrcIndexID");
            }
        }
        private int _weiPickerSrcIndexID;
        /// <summary>
        /// Position in weiPickerSrc, which save sends as toiletNums. Init computes it with
        /// tingPickerSrc.IndexOf, and that gives the same position because both lists hold "0" to
        /// "9" in the same order.
        /// </summary>
        public int weiPickerSrcIndexID
        {
            get { return _weiPickerSrcIndexID; }
            set
            {
                if (_weiPickerSrcIndexID == value)
                    return;
                _weiPickerSrcIndexID=value;
                RaisePropertyChanged("weiPickerSrcIndexID");
            }
        }


        //everyindex

        private int showStaueLabIndex;
        /// <summary>
        /// Position in realtyStatusList. Init sets it with InitIndexs, so a status text that is not
        /// in the list selects entry 0. Save reads realtyStatusList at this index for the
        /// realtyStatus key.
        /// </summary>
        public int showStaueLabIndexID
        {
            get { return showStaueLabIndex; }
            set
            {
                if (showStaueLabIndex == value)
                    return;
                showStaueLabIndex = value;
                RaisePropertyChanged("showStaueLabIndexID");
            }
        }



        private int showSourceLabIndex;
        /// <summary>
        /// Position in sourceTypeList, set in the same way. Save sends the key at this position as
        /// sourceType.
        /// </summary>
        public int showSourceLabIndexID
        {
            get { return showSourceLabIndex; }
            set
            {
                if (showSourceLabIndex == value)
                    return;
                showSourceLabIndex = value;
                RaisePropertyChanged("showSourceLabIndexID");
            }
        }

        private int showDelegateLabIndex;
        /// <summary>
        /// Position in commissionTypeList. DelegatePKSelectingFunc and save both index the list
        /// with it, so it has to stay inside the list, and on an empty list even index 0 throws.
        /// </summary>
        public int showDelegateLabIndexID
        {
            get { return showDelegateLabIndex; }
            set
            {
                if (showDelegateLabIndex == value)
                    return;
                showDelegateLabIndex = value;
                RaisePropertyChanged("showDelegateLabIndexID");
            }
        }

        private int showDecorationLabIndex;
        /// <summary>
        /// Position in decorationLevelist, matched in Init against HouseDetail_Second.Decoration.
        /// </summary>
        public int showDecorationLabIndexID
        {
            get { return showDecorationLabIndex; }
            set
            {
                if (showDecorationLabIndex == value)
                    return;
                showDecorationLabIndex = value;
                RaisePropertyChanged("showDecorationLabIndexID");
            }
        }

        private int showoRatationLabIndex;
        /// <summary>
        /// Position in faceOrientationList, matched in Init against HouseDetail_Second.Toward.
        /// </summary>
        public int showoRatationLabIndexID
        {
            get { return showoRatationLabIndex; }
            set
            {
                if (showoRatationLabIndex == value)
                    return;
                showoRatationLabIndex = value;
                RaisePropertyChanged("showoRatationLabIndexID");
            }
        }

        private int showshopTradeTypeLabIndex;
        /// <summary>
        /// Position in shopTradeTypeList, matched in Init against industryCPLabStr.
        /// </summary>
        public int showshopTradeTypeLabIndexID
        {
            get { return showshopTradeTypeLabIndex; }
            set
            {
                if (showshopTradeTypeLabIndex == value)
                    return;
                showshopTradeTypeLabIndex = value;
                RaisePropertyChanged("showshopTradeTypeLabIndexID");
            }
        }

        private int showPropertyTypeLabIndex;
        /// <summary>
        /// Position in propertyTypeList, matched in Init against propertyCPLabStr.
        /// </summary>
        public int showpropertyTypeLabIndexID
        {
            get { return showPropertyTypeLabIndex; }
            set
            {
                if (showPropertyTypeLabIndex == value)
                    return;
                showPropertyTypeLabIndex = value;
                RaisePropertyChanged("showpropertyTypeLabIndexID");
            }
        }

        private int showtradeStatusListLabIndex;
        /// <summary>
        /// Position in tradeStatusList, matched in Init against NowStaueStr.
        /// </summary>
        public int showtradeStatusListLabIndexID
        {
            get { return showtradeStatusListLabIndex; }
            set
            {
                if (showtradeStatusListLabIndex == value)
                    return;
                showtradeStatusListLabIndex = value;
                RaisePropertyChanged("showtradeStatusListLabIndexID");
            }
        }




        //end
        private string _delegateTypeStr;
        /// <summary>
        /// Commission type text as loaded from HouseDetail_Second.Delegate. Init copies it into
        /// modelitem.showDelegateLabStr, which is the text InitIndexs matches. Save reads the list
        /// entry and never this text.
        /// </summary>
        public string DelegateTypeStr
        {
            get { return _delegateTypeStr; }
            set
            {
                if (string.Equals(_delegateTypeStr, value))
                    return;
                _delegateTypeStr=value;
                RaisePropertyChanged("DelegateTypeStr");
            }
        }
        private bool _isShowDelegateNumber;
        /// <summary>
        /// Set by DelegatePKSelectingFunc. It is false only when the selected type is 一般委托.
        /// </summary>
        public bool IsShowDelegateNumber
        {
            get { return _isShowDelegateNumber; }
            set
            {
                if (_isShowDelegateNumber == value)
                    return;
                _isShowDelegateNumber=value;
                RaisePropertyChanged("IsShowDelegateNumber");
            }
        }

        private bool _isShowDelegLimmitTime;
        /// <summary>
        /// True only when the selected commission type is 限时独家, the one type whose expiry date save
        /// validates.
        /// </summary>
        public bool IsShowDelegLimmitTime
        {
            get { return _isShowDelegLimmitTime; }
            set
            {
                if (_isShowDelegLimmitTime == value)
                    return;
                _isShowDelegLimmitTime=value;
                RaisePropertyChanged("IsShowDelegLimmitTime");
            }
        }



        private Command doShowHasEditImgVCommand;
        public Command DoShowHasEditImgVCommand
        {
            get { return doShowHasEditImgVCommand; }
            set
            {
                if (object.Equals(doShowHasEditImgVCommand, value))
                    return;
                doShowHasEditImgVCommand = value;
                RaisePropertyChanged("DoShowHasEditImgVCommand");
            }
        }

        private bool _iscilckPull;
        public bool IsCilckPull
        {
            get { return _iscilckPull; }
            set
            {
                if (_iscilckPull == value)
                    return;
                _iscilckPull=value;
                RaisePropertyChanged("IsCilckPull");
            }
        }

        private bool _isShowHasEditMesg;
        /// <summary>
        /// Init sets this to true only for 住宅 and 别墅 listings. Other types keep the false from the
        /// constructor.
        /// </summary>
        public bool IsShowHasEditMesg
        {
            get { return _isShowHasEditMesg; }
            set
            {
                if (_isShowHasEditMesg == value)
                    return;
                _isShowHasEditMesg=value;
                RaisePropertyChanged("IsShowHasEditMesg");
            }
        }

        //商铺/写字楼属性

        private bool _showRoomLayout;
        /// <summary>
        /// Init sets this to true for 商铺 and 写字楼 listings and leaves the false from the constructor
        /// for every other type.
        /// </summary>
        public bool ShopAndOfficeVisible
        {
            get { return _showRoomLayout; }
            set
            {
                if (_showRoomLayout == value)
                    return;
                _showRoomLayout=value;
                RaisePropertyChanged("ShopAndOfficeVisible");
            }
        }

        //商铺展示自变量
        private bool _isshowIndustryLayout;
        public bool IsShowIndustryLayout
        {
            get { return _isshowIndustryLayout; }
            set
            {
                if (_isshowIndustryLayout == value)
                    return;
                _isshowIndustryLayout=value;
                RaisePropertyChanged("IsShowIndustryLayout");
            }
        }
        private bool _isshownowstateStacKl;
        /// <summary>
        /// True for 商铺 and 写字楼, where the current-state section takes the place of the room layout.
        /// </summary>
        public bool IsShowNowStateStackL
        {
            get { return _isshownowstateStacKl; }
            set
            {
                if (_isshownowstateStacKl == value)
                    return;
                _isshownowstateStacKl=value;
                RaisePropertyChanged("IsShowNowStateStackL");
            }
        }

        private bool _isShowRoomTypeLayout;
        /// <summary>
        /// True for 住宅 and 别墅. Save also reads it, and sends the room, living-room and bathroom
        /// counts only while it is true.
        /// </summary>
        public bool IsShowRoomTypeLayout
        {
            get { return _isShowRoomTypeLayout; }
            set
            {
                if (_isShowRoomTypeLayout == value)
                    return;
                _isShowRoomTypeLayout=value;
                RaisePropertyChanged("IsShowRoomTypeLayout");
            }
        }



        private double _rotationimgNumber;
        public double RotationNumber
        {
            get { return _rotationimgNumber; }
            set
            {
                if (_rotationimgNumber == value)
                    return;
                _rotationimgNumber=value;
                RaisePropertyChanged("RotationNumber");
            }
        }
        private string _housTypeStr;
        /// <summary>
        /// ProjectType of the loaded listing. Init compares it with exact string equality against
        /// 住宅, 别墅, 商铺 and 写字楼, so any other spelling or extra whitespace matches none of the
        /// branches.
        /// </summary>
        public string housTypeStr
        {
            get { return _housTypeStr; }
            set
            {
                if (string.Equals(_housTypeStr, value))
                    return;
                _housTypeStr=value;
                RaisePropertyChanged("housTypeStr");
            }
        }
        private string _housetitleStr;
        public string houseTitleStr
        {
            get { return _housetitleStr; }
            set
            {
                if (string.Equals(_housetitleStr, value))
                    return;
                _housetitleStr=value;
                RaisePropertyChanged("houseTitleStr");
            }
        }


        private Command saveClickLabGerCommand_;
        /// <summary>
        /// The constructor binds this to saveClickLabGerCommandFunc. Because that handler is async
        /// void, the command returns to its caller at the first await inside it.
        /// </summary>
        public Command saveClickLabGerCommand
        {
            get { return saveClickLabGerCommand_; }
            set
            {
                if (object.Equals(saveClickLabGerCommand_, value))
                    return;
                saveClickLabGerCommand_=value;
                RaisePropertyChanged("saveClickLabGerCommand");
            }
        }

        private EditSecondHouseSourMsgModel _modelitem;
        /// <summary>
        /// Form state for the page. The constructor supplies an empty one, and Init replaces it
        /// with a new instance before copying listing text into it, so bindings receive a modelitem
        /// change.
        /// </summary>
        public EditSecondHouseSourMsgModel modelitem
        {
            get { return _modelitem; }
            set
            {
                if (object.Equals(_modelitem, value))
                    return;
                _modelitem=value;
                RaisePropertyChanged("modelitem");
            }
        }

        private DetailBase _model;
        /// <summary>
        /// The detail passed to Init. Save reads HouseDetail_Second and field from it, so if Init
        /// was given something other than a DetailBase, save throws at its first read and ends in
        /// the failure toast.
        /// </summary>
        public DetailBase model
        {
            get { return _model; }
            set
            {
                if (object.Equals(_model, value))
                    return;
                _model = value;
                RaisePropertyChanged("model");
            }
        }

        /// <summary>
        /// Init sets this to true when the loaded detail has at least one image, otherwise false.
        /// </summary>
        private bool? _isHasAddImg;
        /// <summary>
        /// 是否需要跳转添加图片界面
        /// </summary>
        public bool? IsHasAddImg
        {
            get { return _isHasAddImg; }
            set
            {
                // The == on bool? is lifted, so null equals only null, and a change from null to
                // false does raise PropertyChanged.
                if (_isHasAddImg == value)
                    return;
                _isHasAddImg = value;
                RaisePropertyChanged("IsHasAddImg");
            }
        }


        private bool? _IsHasPermisson;
        /// <summary>
        /// A null addImage permission is read as allowed, so this is true unless the server sends
        /// false explicitly.
        /// </summary>
        public bool? IsHasPermisson
        {
            get { return _IsHasPermisson; }
            set
            {
                if (_IsHasPermisson == value)
                    return;
                _IsHasPermisson = value;
                RaisePropertyChanged("IsHasPermisson");
            }
        }

        private bool? _iscanEditDeltdateType;
        public bool? IsCanEditDeltdateType
        {
            get { return _iscanEditDeltdateType; }
            set
            {
                if (_iscanEditDeltdateType == value)
                    return;
                _iscanEditDeltdateType=value;
                RaisePropertyChanged("IsCanEditDeltdateType");
            }
        }

        /// <summary>
        /// Like IsCanEditDeltdateType and IsEditStatus, this flag is set only in Init and save
        /// never reads it, so the post does not depend on it.
        /// </summary>
        private bool? _IsCanEditPrice;
        /// <summary>
        /// 修改售价权限
        /// </summary>
        public bool? IsCanEditPrice
        {
            get { return _IsCanEditPrice;}
            set
            {
                if (_IsCanEditPrice==value)
                    return;
                _IsCanEditPrice=value;
                RaisePropertyChanged("IsCanEditPrice");
            }
        }

        private bool? _IsEditStatus;
        /// <summary>
        /// 修改流通状态权限
        /// </summary>
        public bool? IsEditStatus
        {
            get { return _IsEditStatus; }
            set
            {
                if (_IsEditStatus==value)
                    return;
                _IsEditStatus=value;
                RaisePropertyChanged("IsEditStatus");
            }
        }


        #region 图片部分属性

        private ObservableCollection<ImageData> houseTypeImgList;
        /// <summary>
        /// 上传户型列表
        /// </summary>
        public ObservableCollection<ImageData> HouseTypePostList
        {
            get { return houseTypeImgList; }
            set
            {
                if (object.Equals(houseTypeImgList, value))
                    return;
                houseTypeImgList = value;
                RaisePropertyChanged("HouseTypePostList");
            }
        }

        private ObservableCollection<ImageData> inDoorImglist;
        /// <summary>
        /// 上传室内列表
        /// </summary>
        public ObservableCollection<ImageData> InDoorPostList
        {
            get { return inDoorImglist; }
            set
            {
                if (object.Equals(inDoorImglist, value))
                    return;
                inDoorImglist = value;
                RaisePropertyChanged("InDoorPostList");
            }
        }

        private ObservableCollection<ImageData> outDoorImglist;
        /// <summary>
        /// 上传室外列表
        /// </summary>
        public ObservableCollection<ImageData> OutDoorPostList
        {
            get { return outDoorImglist; }
            set
            {
                if (object.Equals(outDoorImglist, value))
                    return;
                outDoorImglist = value;
                RaisePropertyChanged("OutDoorPostList");
            }
        }

        #endregion



        //委托部分
        //限时到期时间
        private string _limmitTimeDPStr;
        /// <summary>
        /// Expiry date text for 限时独家. Init loads it from commissionDate when that is not empty.
        /// Save parses it with DateTime.Parse in the current culture, so text in a format that does
        /// not parse throws and ends in the failure toast.
        /// </summary>
        public string LimmitTimeDPStr
        {
            get { return _limmitTimeDPStr; }
            set
            {
                if (string.Equals(_limmitTimeDPStr, value))
                    return;
                _limmitTimeDPStr=value;
                RaisePropertyChanged("LimmitTimeDPStr");
            }
        }


        private Command goCersTapComm_;
        public Command goCersTapComm
        {
            get { return goCersTapComm_; }
            set
            {
                if (object.Equals(goCersTapComm_, value))
                    return;
                goCersTapComm_=value;
                RaisePropertyChanged("goCersTapComm");
            }
        }


        /// <summary>
        /// Inverse of permission.commissionTypeEdit. The constructor sets it to false, and Init
        /// changes it only when the permission value is non-null.
        /// </summary>
        private bool? isdelegateBox_;
        /// <summary>
        /// 代理box权限
        /// </summary>
        public bool? isDelegateBox
        {
            get { return isdelegateBox_; }
            set
            {
                if (object.Equals(isdelegateBox_, value))
                    return;
                isdelegateBox_ = value;
                RaisePropertyChanged("isDelegateBox");
            }
        }
        private Command delegateCommand_;
        /// <summary>
        /// 委托选择未来操作
        /// </summary>
        public Command delegateCommand
        {
            get { return delegateCommand_; }
            set
            {
                if (object.Equals(delegateCommand_, value))
                    return;
                delegateCommand_=value;
                RaisePropertyChanged("delegateCommand");
            }
        }

        bool _cqVisible;
        /// <summary>
        /// Init sets this to true for 商铺 and 写字楼. Residential and villa listings keep the default
        /// false.
        /// </summary>
        public bool CQVisible
        {
            get { return _cqVisible; }
            set
            {
                if (_cqVisible == value)
                    return;
                _cqVisible=value;
                RaisePropertyChanged("CQVisible");
            }
        }
        bool _hyVisible;
        /// <summary>
        /// True only for 商铺. The 写字楼 branch sets it to false explicitly.
        /// </summary>
        public bool HYVisible
        {
            get { return _hyVisible; }
            set
            {
                if (_hyVisible == value)
                    return;
                _hyVisible=value;
                RaisePropertyChanged("HYVisible");
            }
        }
        #endregion



        #region service

        readonly IMeService _meService;
        readonly IPlatformService _platFormService;
        /// <summary>
        /// The house service supplies the option dictionary in Init and receives the edited listing
        /// in save.
        /// </summary>
        readonly IHouseSourceService _houseService;

        #endregion



        #region early property
        //房源id
        private int? realtyID;
        //税费图片信息
        private MediaFile postImgMedFile;


        private Stream postImgStrm;

        /// <summary>
        /// 房源类型
        /// </summary>
        private int _houseTypeKey;


        #endregion

        #region ctor
        /// <summary>
        /// Runs before Init. It wires the three commands, seeds the pickers and the empty lists,
        /// and creates placeholder model, modelitem and RootPostEditMasgM objects, so that no
        /// binding starts from null.
        /// </summary>
        public EditSecondHouseSourMsgPageModel(IPlatformService platformService,IHouseSourceService houseSourceService
            , IMeService meservice)
        {
            // These defaults apply until Init runs. Listing types other than 住宅, 别墅, 商铺 and 写字楼
            // keep them, with all optional sections hidden.
            IsAddImage=false;


            //默认选择未委托
            isDelegateBox = false;

            _platFormService=platformService;
            _houseService=houseSourceService;
            this._meService=meservice;
            modelitem=new EditSecondHouseSourMsgModel();
            IsCilckPull=false;
            IsShowHasEditMesg=false;
            this.ShopAndOfficeVisible=false;
            IsShowNowStateStackL=false;
            IsShowRoomTypeLayout=false;

            
            saveClickLabGerCommand=new Command(saveClickLabGerCommandFunc);
            model=new DetailBase();
            RootPostEditMasgM=new RootPostEditHouseMasgModel();

            // Picker sources map a selected index to its value. Rooms run from 1 to 9, so index 2
            // means "3". Living rooms and bathrooms run from 0 to 9, so index 2 means "2".
            shiPickerSrc=new ObservableCollection<string>()
            {
                "1",
                "2",
                "3",
                "4",
                "5",
                "6",
                "7",
                "8",
                "9"
            };
            tingPickerSrc=new ObservableCollection<string>()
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
                "9"
            };
            weiPickerSrc=new ObservableCollection<string>()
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
                "9"
            };







            // The lists start empty so bindings have a non-null source before the server
            // dictionary arrives in Init.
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
            // This command only shows the no-permission toast and changes nothing.
            delegateCommand=new Command(DelegateEdit);
            goCersTapComm=new Command(GoCersTapCommFunc);
        }

        public void GoCersTapCommFunc()
        {
            // Pushes the certificate upload page without passing any data.
            CoreMethods.PushPageModel<UpLaodCertificatePageModel>();
        }

        #endregion

        #region data

        /// <summary>
        /// Because this is async void, exceptions cannot reach the caller. The catch shows a toast,
        /// and a failure partway leaves every later field at its default.
        /// </summary>
        public async override void Init(object initData)
        {
            // base.Init runs outside the try, so an exception it throws is not handled by this
            // method's catch.
            base.Init(initData);
            try
            {
                // The as operator yields null for anything that is not a DetailBase, including
                // null. The next line then throws, the catch shows 加载失败, and model is left null.
                model=initData as DetailBase;
                if (model.permission!=null && model.permission.commissionTypeEdit!=null)
                {
                    // When edit permission is true the box flag is false, and when it is false the
                    // flag is true. A null permission keeps the constructor default of false.
                    this.isDelegateBox=model.permission.commissionTypeEdit==true ? false : true;
                }
                // A null HouseDetail_Second throws here, after the delegate flag is already set.
                // Save reads the ID from HouseDetail_Second again and not from this field.
                this.realtyID=model.HouseDetail_Second.realtyID;

                // Empty Permission and Field objects stand in when the detail omits them, so every
                // null flag below reads as "editable".
                Permission permission=new Permission();
                Field field=new Field();
                if (model.permission!=null)
                {
                    permission=model.permission;
                }
                if (model.field!=null)
                {
                    field=model.field;
                }

                // The same rule applies to the commission type, sale price and trade status: null
                // means editable, true means editable, and false means read-only with a toast.
                if (field.strCommissionTypeEdit==null)
                {
                    this.IsCanEditDeltdateType = true;
                }
                else
                {
                    IsCanEditDeltdateType = field.strCommissionTypeEdit;
                    if (IsCanEditDeltdateType == false)
                    {
                        // ShowToactIndicator is called once for each refused permission, so a
                        // listing that refuses all three makes three calls in a row.
                        ShowToactIndicator("没有修改代理类型权限");
                    }
                }
                if (field.salePriceEdit==null)
                {
                    this.IsCanEditPrice=true;
                }
                else
                {
                    IsCanEditPrice=field.salePriceEdit;
                    if (IsCanEditPrice==false)
                    {
                        ShowToactIndicator("没有修改售价权限");
                    }
                }

                if (field.tradeStatusEdit == null)
                {
                    IsEditStatus = true;
                }
                else
                {
                    IsEditStatus = field.tradeStatusEdit;
                    if (IsEditStatus == false)
                    {
                        ShowToactIndicator("修改流通状态权限");
                    }
                }

                #region 图片部分判断

                if (model.ImageList!=null && model.ImageList.Count>0)
                {
                    IsHasAddImg=true;
                }
                else
                {
                    IsHasAddImg=false;
                }

                if (permission.addImage==null)
                {
                    IsHasPermisson=true;
                }
                else
                {
                    IsHasPermisson=permission.addImage;
                }

                #endregion

                this.modelitem=new EditSecondHouseSourMsgModel();
                modelitem.showHousNameLabStr=this.model.HouseDetail_Second.ProjectName;
                housTypeStr=model.HouseDetail_Second.ProjectType;

                //控制商铺/写字楼，是否区分主次，瓜分
                #region
                if (housTypeStr=="住宅" ||housTypeStr=="别墅")
                {
                    // Residential and villa listings show the room layout pickers. Shops and
                    // offices hide them and show the current-state section instead. Only shops
                    // also show HYVisible.
                    IsShowHasEditMesg = true;
                    IsShowNowStateStackL = false;
                    IsShowRoomTypeLayout = true;

                }
                else if (housTypeStr=="商铺")
                {
                    CQVisible=true;
                    HYVisible=true;
                    IsShowNowStateStackL = true;
                    ShopAndOfficeVisible = true;
                    IsShowRoomTypeLayout = false;
                }
                else if (housTypeStr == "写字楼")
                {
                    CQVisible = true;
                    HYVisible = false;
                    ShopAndOfficeVisible = true;
                    IsShowRoomTypeLayout = false;
                    IsShowNowStateStackL = true;
                }
                #endregion

                // Joins the type and the business type, for example "写字楼" and "X" become "写字楼 ——
                // X".
                houseTitleStr = housTypeStr + " —— " + model.HouseDetail_Second.StrBusinessType;





                if (this.model.HouseDetail_Second.ProjectArea!=null)
                {
                    // Drops the last two characters of the area text, so a 7-character value keeps
                    // its first 5. A value shorter than 2 characters throws and ends Init through
                    // the catch.
                    modelitem.HouseAear=model.HouseDetail_Second.ProjectArea.Remove(model.HouseDetail_Second.ProjectArea.Length-2,2);
                }
                if (this.model.HouseDetail_Second.TotalPrice !=null)
                {
                    // A null TotalPrice leaves HousePrice as the new modelitem started it. If that
                    // is null or empty, save turns it into "0" and stops with 价格不能为0.
                    modelitem.HousePrice=model.HouseDetail_Second.TotalPrice;
                }
                modelitem.decorationLabStr = model.HouseDetail_Second.Decoration;
                modelitem.oratationLabStr = model.HouseDetail_Second.Toward;
                modelitem.houseTypeLabStr = model.HouseDetail_Second.ProjectLayout;
                modelitem.industryCPLabStr = model.HouseDetail_Second.industryCPLabStr;
                modelitem.propertyCPLabStr = model.HouseDetail_Second.propertyCPLabStr;
                if (model.HouseDetail_Second.shiNum=="--")
                {
                    shiPickterTitleStr="请选择";
                    shiPickerTC=Color.FromHex("#aff509");
                }
                shiPickerTC=Color.FromHex("#333333");
                // IndexOf gives -1 for "--" or for any value outside the source list. The picker
                // shows -1 as no selection, and save then leaves the room count unsent.
                shiPickerSrcIndexID=shiPickerSrc.IndexOf(model.HouseDetail_Second.shiNum);
                if (model.HouseDetail_Second.tingNum=="--")
                {
                    tingPickterTitleStr="请选择";
                    tingPickerTC=Color.FromHex("#aff509");
                }
                tingPickerTC=Color.FromHex("#333333");
                tingPickerSrcIndexID=tingPickerSrc.IndexOf(model.HouseDetail_Second.tingNum);
                if (model.HouseDetail_Second.weiNUm=="--")
                {
                    weiPickterTitleStr="请选择";
                    weiPickerTC=Color.FromHex("#aff509");
                }
                weiPickerTC=Color.FromHex("#333333");
                weiPickerSrcIndexID=tingPickerSrc.IndexOf(model.HouseDetail_Second.weiNUm);
                // Statu feeds the realty-status picker, and NowStaueStr on the next line feeds the
                // trade-status picker.
                modelitem.showStaueLabStr = model.HouseDetail_Second.Statu;


                modelitem.showNowStaueLabStr = model.HouseDetail_Second.NowStaueStr;
                modelitem.showSourceLabStr = model.HouseDetail_Second.ProjectSource;
                DelegateTypeStr=model.HouseDetail_Second.Delegate;
                modelitem.showDelegateLabStr = DelegateTypeStr;
                this.ShowDelegateNumberStr = model.HouseDetail_Second.commissionNum;
                // An empty commission date leaves LimmitTimeDPStr unchanged, so save then applies
                // its own default.
                if (!string.IsNullOrEmpty(model.HouseDetail_Second.commissionDate))
                {
                    LimmitTimeDPStr = model.HouseDetail_Second.commissionDate;
                }


                // The awaited result replaces this empty dictionary. While the fetch is pending,
                // the pickers still show the empty lists from the constructor.
                RootHouseDict_Data=new RootHouseDict();
                // The dictionary is fetched after the modelitem strings are set, because
                // InitIndexs matches those strings against the list values. The indices are
                // assigned after the lists so each picker resolves against its own source.
                RootHouseDict_Data=await _houseService.GetEditHousMasgDict_ChangeItemDatas();
                constructionTypeList=RootHouseDict_Data.constructionType;
                decorationLevelist=RootHouseDict_Data.decorationLevel;
                faceOrientationList=RootHouseDict_Data.faceOrientation;
                realtyStatusList=RootHouseDict_Data.realtyStatus;
                sourceTypeList = RootHouseDict_Data.sourceType;
                commissionTypeList = RootHouseDict_Data.commissionType;
                relationList = RootHouseDict_Data.relation;
                tradeTypeList = RootHouseDict_Data.tradeType;
                appellationList = RootHouseDict_Data.appellation;
                shopTradeTypeList = RootHouseDict_Data.shopTradeType;
                propertyTypeList = RootHouseDict_Data.propertyType;
                tradeStatusList = RootHouseDict_Data.tradeStatus;
                // Each index falls back to 0 when the stored text is not in the list, so the
                // picker shows the first entry rather than nothing.
                showDecorationLabIndexID=InitIndexs(modelitem.decorationLabStr,decorationLevelist);
                showoRatationLabIndexID=InitIndexs(modelitem.oratationLabStr,faceOrientationList);
                showDelegateLabIndexID=InitIndexs(modelitem.showDelegateLabStr,commissionTypeList);
                showStaueLabIndexID=InitIndexs(modelitem.showStaueLabStr,realtyStatusList);
                showtradeStatusListLabIndexID=InitIndexs(modelitem.showNowStaueLabStr,tradeStatusList);
                showSourceLabIndexID = InitIndexs(modelitem.showSourceLabStr, sourceTypeList);
                showshopTradeTypeLabIndexID=InitIndexs(modelitem.industryCPLabStr,shopTradeTypeList);
                showpropertyTypeLabIndexID=InitIndexs(modelitem.propertyCPLabStr,propertyTypeList);
                // Must run after commissionTypeList and showDelegateLabIndexID are set. An empty
                // commission list throws here and is swallowed by the catch.
                DelegatePKSelectingFunc();
            }
            catch (Exception)
            {
                // The exception is discarded, and only this toast reports the failure.
                ShowToactIndicator("加载失败");
            }
        }


        /// <summary>
        /// Returns the position of the last item whose value equals the given text. It returns 0
        /// when nothing matches or the list is empty.
        /// </summary>
        private int InitIndexs(string value,ObservableCollection<TradeStatusItem> list)
        {
            int index=0;
            for (int i = 0; i<list.Count; i++)
            {
                // Calls Equals on the list entry, so an entry whose value is null throws
                // NullReferenceException, while a null search text just never matches. The
                // comparison is ordinal and case-sensitive. For values A, B, A and the text A, the
                // loop returns 2.
                if (list[i].value.Equals(value))
                {
                    index=i;
                }
            }
            return index;
        }


        /// <summary>
        /// Bound as delegateCommand. It never changes the selection.
        /// </summary>
        private void DelegateEdit()
        {
            ShowToactIndicator("您无权修改!");
        }

        /// <summary>
        /// 选择委托执行不同操作
        /// </summary>
        public void DelegatePKSelectingFunc()
        {

            // Visibility by commission type: "限时独家" shows both the number and the expiry date,
            // "一般委托" shows neither, and every other type shows only the number.
            switch (this.commissionTypeList[this.showDelegateLabIndexID].value)
            {
                // Cases compare the selected entry's value text exactly. An index outside
                // commissionTypeList throws ArgumentOutOfRangeException before any case runs.
                case "限时独家":
                    IsShowDelegLimmitTime = true;
                    IsShowDelegateNumber = true;
                    break;
                case "一般委托":
                    IsShowDelegateNumber = false;
                    IsShowDelegLimmitTime = false;
                    break;
                // The default case covers 独家委托, 业主委托, 钥匙委托, 租赁代理 and any other text, and every one
                // of them shows only the number field.
                default:
                    IsShowDelegateNumber = true;
                    IsShowDelegLimmitTime = false;
                    break;
            }

        }
        #endregion

        #region edit touch
        /// <summary>
        /// 保存按钮
        /// </summary>
        private async void saveClickLabGerCommandFunc()
        {
            // No network means no validation and no feedback beyond what CheckNetWork shows
            // itself.
            bool isNetWork= await CheckNetWork(true);

            if (!isNetWork)
            {
                return;
            }

            try
            {
                // Identity and location fields are copied unchanged from the loaded detail. Only
                // the fields from decorationLevel onward come from the form.
                RootPostEditMasgM.realtyID = model.HouseDetail_Second.realtyID;
                RootPostEditMasgM.realtyType = model.HouseDetail_Second.realtyType;
                RootPostEditMasgM.districtID = model.HouseDetail_Second.districtID;
                RootPostEditMasgM.areaID = model.HouseDetail_Second.areaID;
                RootPostEditMasgM.communityID = model.HouseDetail_Second.communityID;
                RootPostEditMasgM.roomID = model.HouseDetail_Second.roomID;
                RootPostEditMasgM.buildingID = model.HouseDetail_Second.buildingID;
                // tradeType is copied from the loaded detail, and the price block further down
                // reads it back from RootPostEditMasgM, so this value decides whether rentPrice,
                // salePrice or both get set.
                RootPostEditMasgM.tradeType = model.HouseDetail_Second.tradeType;

                RootPostEditMasgM.districtName = model.HouseDetail_Second.districtName;
                RootPostEditMasgM.communityName = model.HouseDetail_Second.communityName;
                RootPostEditMasgM.areaName = model.HouseDetail_Second.areaName;
                // Room and building names come from model.field rather than HouseDetail_Second. A
                // null field leaves them null.
                RootPostEditMasgM.roomName = model.field?.roomNameModify;
                RootPostEditMasgM.buildingName = model.field?.buildingNameModify;

                // Convert.ToInt32 turns a null string into 0. A non-numeric string throws a
                // FormatException.
                RootPostEditMasgM.floorsTotal=Convert.ToInt32(model.HouseDetail_Second.floorsTotal);

                // Every selected index is used directly against its list. An index outside the
                // list throws, and the catch then hides the busy indicator and shows a toast.
                RootPostEditMasgM.decorationLevel = decorationLevelist[showDecorationLabIndexID].key;
                RootPostEditMasgM.faceOrientation = faceOrientationList[showoRatationLabIndexID].key;
                RootPostEditMasgM.shopType=shopTradeTypeList[showshopTradeTypeLabIndexID].key;
                RootPostEditMasgM.propertyType=propertyTypeList[showpropertyTypeLabIndexID].key;
                RootPostEditMasgM.tradeStatus=tradeStatusList[showtradeStatusListLabIndexID].key;
                // Empty input is replaced by "0", so it gets the "不能为0" message. Only
                // whitespace-only input reaches the "请输入" message below.
                var houseAear= (string.IsNullOrEmpty(modelitem.HouseAear) == true ? "0" : modelitem.HouseAear);
                var housePrice = ( string.IsNullOrEmpty(modelitem.HousePrice) == true ? "0" : modelitem.HousePrice);

                // Only the exact text "0" after trimming is refused, so "0.0" or "00" pass this
                // check and are sent as 0. Under a culture that uses "." as the decimal separator,
                // "85.5" gives a constructionArea of 85.5.
                if (houseAear!=null &&houseAear.Trim()!=""&& houseAear.Trim()!="0")
                {
                    // Parses with the current culture. Text that does not parse throws, and the
                    // catch exits with a failure toast.
                    RootPostEditMasgM.constructionArea=Convert.ToDouble(houseAear);
                }
                else
                {
                    if (houseAear.Trim()=="0")
                    {
                        ShowToactIndicator("面积不能为0");
                        return;
                    }
                    ShowToactIndicator("请输入面积");
                    return;
                }
                // The price follows the same rule: empty becomes "0" and is refused,
                // whitespace-only asks for input, and any other text that parses is sent.
                if (housePrice != null && housePrice.Trim() != "" && housePrice.Trim()!="0")
                {
                    // salePrice is set here for every trade type. The block after the realty
                    // status may add rentPrice too.
                    RootPostEditMasgM.salePrice=Convert.ToDouble(housePrice);
                }
                else
                {
                    if (housePrice.Trim()=="0")
                    {
                        ShowToactIndicator("价格不能为0");
                        return;
                    }
                    ShowToactIndicator("请输入价格");
                    return;
                }


                // Room counts are sent only when the layout pickers are visible, meaning
                // residential or villa listings. Otherwise the post keeps whatever
                // RootPostEditMasgM already held.
                if (IsShowRoomTypeLayout==true)
                {
                    // The >= 0 test skips an unset room picker and leaves roomNums unsent. Index 3
                    // sends roomNums 4.
                    if (shiPickerSrcIndexID>=0 && shiPickerSrc[shiPickerSrcIndexID]!=null && shiPickerSrc[shiPickerSrcIndexID].Trim()!="")
                    {
                        RootPostEditMasgM.roomNums=Convert.ToInt32(shiPickerSrc[shiPickerSrcIndexID]);
                    }
                    // This read has no -1 test, so an unset living-room picker makes it throw, and
                    // save ends in the catch with 编辑失败.
                    if (tingPickerSrc[tingPickerSrcIndexID] != null && tingPickerSrc[tingPickerSrcIndexID].Trim() != "")
                    {
                        RootPostEditMasgM.livingRoomNums=Convert.ToInt32(tingPickerSrc[tingPickerSrcIndexID]);
                    }
                    // Works like the living-room read. Index 1 sends toiletNums 1, and -1 throws
                    // into the catch.
                    if (weiPickerSrc[weiPickerSrcIndexID]!=null && weiPickerSrc[weiPickerSrcIndexID].Trim()!="")
                    {
                        RootPostEditMasgM.toiletNums=Convert.ToInt32(weiPickerSrc[weiPickerSrcIndexID]);
                    }

                }


                // Realty status and source are always sent, whatever the listing type.
                RootPostEditMasgM.realtyStatus = realtyStatusList[showStaueLabIndexID].key;
                RootPostEditMasgM.sourceType = sourceTypeList[showSourceLabIndexID].key;

                //处理价格
                if (RootPostEditMasgM.tradeType==0)
                {
                    // tradeType 0 sets rentPrice only, 1 sets salePrice only, and any other value
                    // sets both to the same entered price. For tradeType 0, salePrice still holds
                    // the value set above.
                    RootPostEditMasgM.rentPrice=Convert.ToDouble(housePrice);
                }
                else if (RootPostEditMasgM.tradeType==1)
                {
                    // Parses the same text that was accepted above, so this gives the value
                    // salePrice already holds and cannot fail here.
                    RootPostEditMasgM.salePrice=Convert.ToDouble(housePrice);
                }
                else
                {
                    // For example, a price of "150" with tradeType 2 sets both rentPrice and
                    // salePrice to 150.
                    RootPostEditMasgM.rentPrice=Convert.ToDouble(housePrice);
                    RootPostEditMasgM.salePrice=Convert.ToDouble(housePrice);
                }

                // The rent unit is not editable here and is sent back as loaded.
                RootPostEditMasgM.unitofRentPrice=model.HouseDetail_Second.unitofRentPrice;


                // The key is sent for every commission type. The branches below only add the
                // number, the key number or the expiry date.
                RootPostEditMasgM.commissionType = commissionTypeList[showDelegateLabIndexID].key;
                // The value text, not the key, picks the branch below, so a dictionary entry whose
                // text differs from these literals falls through and no number is sent.
                var delegateStr = commissionTypeList[showDelegateLabIndexID].value;

                // These three types store the entered text as commissionNum. "钥匙委托" stores it as
                // keyNum instead. Other types send neither.
                if (delegateStr == "独家委托" || delegateStr == "业主委托" || delegateStr=="租赁代理")
                {
                    // IsNullOrEmpty runs on the untrimmed text, so input made only of spaces
                    // passes this check and reaches the format check as an empty trimmed string.
                    if (string.IsNullOrEmpty(ShowDelegateNumberStr))
                    {
                        // Each validation failure shows an alert and returns before the busy
                        // indicator, which leaves RootPostEditMasgM partly filled for the next
                        // attempt.
                        await CoreMethods.DisplayAlert("", "请输入委托编号", "确认");
                        return;
                    }
                    // The alert text asks for letters or digits. The trimmed text is what gets
                    // validated and stored.
                    if (!UIFactory.IsMatchPassword(ShowDelegateNumberStr.Trim()))
                    {
                        await CoreMethods.DisplayAlert("", "委托编号请输入英文或数字", "确认");
                        return;
                    }
                    RootPostEditMasgM.commissionNum = ShowDelegateNumberStr.Trim();
                }

                else if (delegateStr == "钥匙委托")
                {
                    // Same checks as the branch above, but with key-number wording. The trimmed
                    // text goes to keyNum, and commissionNum keeps whatever it held before.
                    if (string.IsNullOrEmpty(ShowDelegateNumberStr))
                    {
                        await CoreMethods.DisplayAlert("", "请输入钥匙编号", "确认");
                        return;
                    }
                    if (!UIFactory.IsMatchPassword(ShowDelegateNumberStr.Trim()))
                    {
                        await CoreMethods.DisplayAlert("", "钥匙编号请输入英文或数字", "确认");
                        return;
                    }
                    RootPostEditMasgM.keyNum = ShowDelegateNumberStr.Trim();
                }
                else if (delegateStr == "限时独家")
                {
                    // 限时独家 checks the number first and the expiry date after it, so a missing
                    // number is reported before any date problem.
                    if (string.IsNullOrEmpty(ShowDelegateNumberStr))
                    {
                        await CoreMethods.DisplayAlert("", "请输入委托编号", "确认");
                        return;
                    }
                    if (!UIFactory.IsMatchPassword(ShowDelegateNumberStr.Trim()))
                    {
                        await CoreMethods.DisplayAlert("", "委托编号请输入英文或数字", "确认");
                        return;
                    }
                    RootPostEditMasgM.commissionNum = ShowDelegateNumberStr.Trim();
                    if (string.IsNullOrEmpty(LimmitTimeDPStr))
                    {
                        // An empty expiry defaults to today, which the next check always rejects,
                        // so the user must pick a later date.
                        LimmitTimeDPStr=DateTime.Now.ToShortDateString();
                    }
                    // Compare returns a value of 0 or more when the parsed date is today or
                    // earlier. So an expiry equal to today is rejected and tomorrow passes.
                    // ToShortDateString and Parse both use the current culture, so the default
                    // round-trips.
                    if (DateTime.Compare(DateTime.Today, DateTime.Parse(LimmitTimeDPStr)) >= 0)
                    {
                        await CoreMethods.DisplayAlert("", "限时到期不可选择当前日期及之前的日期", "确认");
                        return;
                    }
                    // The date string is sent exactly as held, not re-formatted from the parsed
                    // value.
                    RootPostEditMasgM.realtyLimitCommission = LimmitTimeDPStr;
                }
                // The busy indicator appears only after all validation, so the early returns above
                // never leave it showing.
                this.ShowBusyIndicator("保存中");
                // A null result and a result with IsOK false are handled the same way, by the 编辑失败
                // toast in the else branch.
                PostReturnMasgModel postNumModel = await _houseService.PostWithSaveEditSecondHouseFunc(RootPostEditMasgM);
                if (postNumModel != null && postNumModel.IsOK)
                {
                    // A non-zero returnState means the server refused the edit. Its errorMsg is
                    // shown and the page stays open.
                    if (postNumModel.returnState!=0)
                    {
                        this.HideBusyIndicator();
                        await CoreMethods.DisplayAlert("", postNumModel.errorMsg, "确认");
                        return;
                    }
                    this.HideBusyIndicator();
                    await CoreMethods.DisplayAlert("温馨提示", "保存成功","确定");
                    // The pop is queued on the main thread after the success alert is dismissed.
                    // It passes an AddNewHouse.ReturnData to the previous page model.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        var retuenData = new FenviVex.Models.HouseSourceModel.AddNewHouse.ReturnData();
                        CoreMethods.PopPageModel(retuenData, false,true);
                    });
                }
                else
                {
                    this.HideBusyIndicator();
                    ShowToactIndicator("编辑失败");
                }
            }
            catch (Exception e)
            {
                // Also reached for exceptions thrown before the busy indicator appeared, such as
                // an unparsable number, so HideBusyIndicator runs in that case too.
                this.HideBusyIndicator();
                ShowToactIndicator("编辑失败");
            }


        }

        public void Back()
        {
            // Back pops with a ClientSource.ReturnData, which is a different type from the one
            // passed after a successful save.
            FenviVex.Models.ClientSource.ReturnData retunModelData = new FenviVex.Models.ClientSource.ReturnData();
            CoreMethods.PopPageModel(retunModelData, Animate, true);
        }

        public void Close()
        {
            // Pops without passing any data.
            CoreMethods.PopPageModel(false, true);

        }

        #endregion
    }
}
