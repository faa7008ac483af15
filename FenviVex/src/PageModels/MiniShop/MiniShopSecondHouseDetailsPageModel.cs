/*
 * Backs the detail page for one second-hand listing in the user's mini shop. Init takes the
 * listing id, and GetDetailsInfo fetches the listing through IMiniShopMeService and copies it into
 * bindable text, colour, visibility and banner properties. ReverseInit repeats that fetch when a
 * page pushed from here pops back with data. The Command properties, all created in the
 * constructor, drive navigation to the edit, description, community, mortgage calculator, source
 * listing, image browser and preview pages, plus delete, share and the edit/delete menu. State is
 * shared through minishop and id_context, so Init must supply the id before the commands that read
 * id_context.id mean anything.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;

using Xamarin.Forms;

using Newtonsoft.Json;

using FreshMvvm;

using FenviVex.Common;
using FenviVex.Services;
using FenviVex.Services.MiniShop;
using FenviVex.Models;
using Acr.UserDialogs;
using FenviVex.Models.HouseSourceModel;
using FenviVex.Models.MimShopModel;

namespace FenviVex.PageModels.MiniShop
{
   /// <summary>
   /// Calls CheckNetWork, ShowBusyIndicator, ShowToactIndicator and CoreMethods without defining
   /// them, so those come from BasePageModel or its bases.
   /// </summary>
   public class MiniShopSecondHouseDetailsPageModel:BasePageModel
    {
        #region 传值
        /// <summary>
        /// Set by GetDetailsInfo to the number of banners actually built, so images without a URL
        /// are not counted. Every setter in this region returns early when the value is unchanged
        /// and otherwise raises PropertyChanged with a name string, which must match the property
        /// name exactly for bindings to update.
        /// </summary>
        private int _Total;//轮播图片的数量
        public int Total
        {
            get { return _Total; }
            set
            {
                if (_Total == value) return;
                _Total = value;
                RaisePropertyChanged("Total");
            }

        }
        /// <summary>
        /// Runs More, whose only effect is to open the edit/delete menu through
        /// Edit_Delete_IsVisible.
        /// </summary>
        private Command _MoreCommand;
        public Command MoreCommand
        {
            get { return _MoreCommand; }
            set
            {
                if (Equals(_MoreCommand, value)) return;
                _MoreCommand = value;
                RaisePropertyChanged("MoreCommand");
            }
        }
        /// <summary>
        /// Runs Whole, which closes the edit/delete menu the same way TransparentBoxViewCommand
        /// does.
        /// </summary>
        private Command _WholeCommand;
        public Command WholeCommand
        {
            get { return _WholeCommand; }
            set
            {
                if (Equals(_WholeCommand, value)) return;
                _WholeCommand = value;
                RaisePropertyChanged("WholeCommand");
            }
        }
        private Command _TransparentBoxViewCommand;
        public Command TransparentBoxViewCommand
        {
            get { return _TransparentBoxViewCommand; }
            set
            {
                if (Equals(_TransparentBoxViewCommand, value)) return;
                _TransparentBoxViewCommand = value;
                RaisePropertyChanged("TransparentBoxViewCommand");
            }
        }
        /// <summary>
        /// Visibility of the edit/delete menu. More sets it true; TransparentBoxView, Whole, GoEdit
        /// and a confirmed Delete set it false. It starts false from the constructor.
        /// </summary>
        private bool _Edit_Delete_IsVisible;
        public bool Edit_Delete_IsVisible
        {
            get { return _Edit_Delete_IsVisible; }
            set
            {
                if (_Edit_Delete_IsVisible == value) return;
                _Edit_Delete_IsVisible = value;
                RaisePropertyChanged("Edit_Delete_IsVisible");
            }
        }
        private Command _GoEditCommand;
        public Command GoEditCommand
        {
            get { return _GoEditCommand; }
            set
            {
                if (Equals(_GoEditCommand, value)) return;
                _GoEditCommand = value;
                RaisePropertyChanged("GoEditCommand");
            }
        }
        private Command _DeleteCommand;
        public Command DeleteCommand
        {
            get { return _DeleteCommand; }
            set
            {
                if (Equals(_DeleteCommand, value)) return;
                _DeleteCommand = value;
                RaisePropertyChanged("DeleteCommand");
            }
        }
        /// <summary>
        /// Runs Return, which pops back with no network check or confirmation.
        /// </summary>
        private Command _ReturnCommand;
        public Command ReturnCommand
        {
            get { return _ReturnCommand; }
            set
            {
                if (Equals(_ReturnCommand, value)) return;
                _ReturnCommand = value;
                RaisePropertyChanged("ReturnCommand");
            }
        }
        /// <summary>
        /// Replaced as a whole by GetDetailsInfo rather than changed in place, so the new bag
        /// reaches the view through the PropertyChanged raised here. GoLargeImagePage also hands it
        /// to the image browser.
        /// </summary>
        private ConcurrentBag<Banner> _BannerList;//轮播图片
        public ConcurrentBag<Banner> BannerList
        {
            get { return _BannerList; }
            set
            {
                if (Equals(_BannerList, value)) return;
                _BannerList = value;
                RaisePropertyChanged("BannerList");
            }
        }
        private Command _PropertyDescriptionCommand;//房源描述
        public Command PropertyDescriptionCommand
        {
            get { return _PropertyDescriptionCommand; }
            set
            {
                if (Equals(_PropertyDescriptionCommand, value)) return;
                _PropertyDescriptionCommand = value;
                RaisePropertyChanged("PropertyDescriptionCommand");
            }
        }
        private Command _CommunityProfileCommand;//小区简介
        public Command CommunityProfileCommand
        {
            get { return _CommunityProfileCommand; }
            set
            {
                if (Equals(_CommunityProfileCommand, value)) return;
                _CommunityProfileCommand = value;
                RaisePropertyChanged("CommunityProfileCommand");
            }
        }

        /// <summary>
        /// Runs GoCalculatorPage, which needs no listing data.
        /// </summary>
        private Command _GoCalculatorPageCommand;
        public Command GoCalculatorPageCommand
        {
            get { return _GoCalculatorPageCommand; }
            set
            {
                if (Equals(_GoCalculatorPageCommand, value)) return;
                _GoCalculatorPageCommand = value;
                RaisePropertyChanged("GoCalculatorPageCommand");
            }
        }
        /// <summary>
        /// Runs GoHImageAndLabel, which opens the listing this shop entry was created from when
        /// sourceId is set.
        /// </summary>
        private Command _HImageAndLabelCommand;
        public Command HImageAndLabelCommand
        {
            get { return _HImageAndLabelCommand; }
            set
            {
                if (Equals(_HImageAndLabelCommand, value)) return;
                _HImageAndLabelCommand = value;
                RaisePropertyChanged("HImageAndLabelCommand");
            }
        }
        /// <summary>
        /// Service injected through the constructor and used for every server call in this class:
        /// GetDetails, DeleteList and GetIsSharBool.
        /// </summary>
        private IMiniShopMeService _miniShopMeService;
        public IMiniShopMeService _MiniShopMeService
        {
            get { return _miniShopMeService; }
            set
            {
                if (Equals(_miniShopMeService, value)) return;
                _miniShopMeService = value;
                RaisePropertyChanged("_MiniShopMeService");
            }
        }

        /// <summary>
        /// Listing title, falling back to minishop.name when the title is null or empty.
        /// </summary>
        private string _TitleNameText;
        public string TitleNameText
        {
            get { return _TitleNameText; }
            set
            {
                if (string.Equals(_TitleNameText, value, StringComparison.Ordinal)) return;
                _TitleNameText = value;
                RaisePropertyChanged("TitleNameText");
            }
        }

        /// <summary>
        /// Built as name + "-[" + businessCircle + "]". For example, name "A" and businessCircle
        /// "B" give "A-[B]".
        /// </summary>
        private string _TitleName_AreaText;
        public string TitleName_AreaText
        {
            get { return _TitleName_AreaText; }
            set
            {
                if (string.Equals(_TitleName_AreaText, value, StringComparison.Ordinal)) return;
                _TitleName_AreaText = value;
                RaisePropertyChanged("TitleName_AreaText");
            }
        }

        /// <summary>
        /// The untrimmed propertyType text shown in the type badge.
        /// </summary>
        private string _ResidentialLableText;
        public string ResidentialLableText
        {
            get { return _ResidentialLableText; }
            set
            {
                if (string.Equals(_ResidentialLableText, value, StringComparison.Ordinal)) return;
                _ResidentialLableText = value;
                RaisePropertyChanged("ResidentialLableText");
            }
        }
        /// <summary>
        /// Badge text colour chosen from propertyType. EqualityComparer&lt;Color&gt;.Default
        /// compares the colour values without boxing them.
        /// </summary>
        private Color _ResidentialLableColorText;
        public Color ResidentialLableColorText
        {
            get { return _ResidentialLableColorText; }
            set
            {
                if (EqualityComparer<Color>.Default.Equals(_ResidentialLableColorText, value)) return;
                _ResidentialLableColorText = value;
                RaisePropertyChanged("ResidentialLableColorText");
            }
        }
        /// <summary>
        /// Badge border colour. Every branch of GetDetailsInfo that sets it also sets
        /// ResidentialLableColorText to the same value.
        /// </summary>
        private Color _ResidentialLableLineColor;
        public Color ResidentialLableLineColor
        {
            get { return _ResidentialLableLineColor; }
            set
            {
                if (EqualityComparer<Color>.Default.Equals(_ResidentialLableLineColor, value)) return;
                _ResidentialLableLineColor = value;
                RaisePropertyChanged("ResidentialLableLineColor");
            }
        }

        /// <summary>
        /// The four label slots are filled from minishop.tags by position: tags[0] drives this one,
        /// tags[1] the carport slot, tags[2] the school slot and tags[3] the fourth slot, whatever
        /// text each tag holds.
        /// </summary>
        private bool _IsVisibleSubwayNearLable;//是否显示 近地铁
        public bool IsVisibleSubwayNearLable
        {
            get { return _IsVisibleSubwayNearLable; }
            set
            {
                if (_IsVisibleSubwayNearLable == value) return;
                _IsVisibleSubwayNearLable = value;
                RaisePropertyChanged("IsVisibleSubwayNearLable");
            }
        }
        private bool _IsVisibleCarportLable;//是否显示 车位
        public bool IsVisibleCarportLable
        {
            get { return _IsVisibleCarportLable; }
            set
            {
                if (_IsVisibleCarportLable == value) return;
                _IsVisibleCarportLable = value;
                RaisePropertyChanged("IsVisibleCarportLable");
            }
        }
        private bool _IsVisibleSchoolNearLable;//是否显示 近学校
        public bool IsVisibleSchoolNearLable
        {
            get { return _IsVisibleSchoolNearLable; }
            set
            {
                if (_IsVisibleSchoolNearLable == value) return;
                _IsVisibleSchoolNearLable = value;
                RaisePropertyChanged("IsVisibleSchoolNearLable");
            }
        }
        private bool _IsVisibleFourthLabel;//是否显示 地铁房
        public bool IsVisibleFourthLabel
        {
            get { return _IsVisibleFourthLabel; }
            set
            {
                if (_IsVisibleFourthLabel == value) return;
                _IsVisibleFourthLabel = value;
                RaisePropertyChanged("IsVisibleFourthLabel");
            }
        }

        /// <summary>
        /// totalPrice followed by 万; for example, 120 gives "120万".
        /// </summary>
        private string _PriceText;
        public string PriceText
        {
            get { return _PriceText; }
            set
            {
                if (string.Equals(_PriceText, value, StringComparison.Ordinal)) return;
                _PriceText = value;
                RaisePropertyChanged("PriceText");
            }
        }

        private string _RoomText;
        public string RoomText
        {
            get { return _RoomText; }
            set
            {
                if (string.Equals(_RoomText, value, StringComparison.Ordinal)) return;
                _RoomText = value;
                RaisePropertyChanged("RoomText");
            }
        }

        /// <summary>
        /// totalArea followed by m²; for example, 90 gives "90m²".
        /// </summary>
        private string _AreaText;
        public string AreaText
        {
            get { return _AreaText; }
            set
            {
                if (string.Equals(_AreaText, value, StringComparison.Ordinal)) return;
                _AreaText = value;
                RaisePropertyChanged("AreaText");
            }
        }

        /// <summary>
        /// unitPrice followed by 元/平; for example, 25000 gives "25000元/平".
        /// </summary>
        private string _UnitPriceNumberText;
        public string UnitPriceNumberText
        {
            get { return _UnitPriceNumberText; }
            set
            {
                if (string.Equals(_UnitPriceNumberText, value, StringComparison.Ordinal)) return;
                _UnitPriceNumberText = value;
                RaisePropertyChanged("UnitPriceNumberText");
            }
        }

        private string _PropertyTypeNameText;
        public string PropertyTypeNameText
        {
            get { return _PropertyTypeNameText; }
            set
            {
                if (string.Equals(_PropertyTypeNameText, value, StringComparison.Ordinal)) return;
                _PropertyTypeNameText = value;
                RaisePropertyChanged("PropertyTypeNameText");
            }
        }

        private string _DecorateNameText;
        public string DecorateNameText
        {
            get { return _DecorateNameText; }
            set
            {
                if (string.Equals(_DecorateNameText, value, StringComparison.Ordinal)) return;
                _DecorateNameText = value;
                RaisePropertyChanged("DecorateNameText");
            }
        }

        private string _BuildTypeNameText;
        public string BuildTypeNameText
        {
            get { return _BuildTypeNameText; }
            set
            {
                if (string.Equals(_BuildTypeNameText, value, StringComparison.Ordinal)) return;
                _BuildTypeNameText = value;
                RaisePropertyChanged("BuildTypeNameText");
            }
        }

        private string _TowardNameText;
        public string TowardNameText
        {
            get { return _TowardNameText; }
            set
            {
                if (string.Equals(_TowardNameText, value, StringComparison.Ordinal)) return;
                _TowardNameText = value;
                RaisePropertyChanged("TowardNameText");
            }
        }

        private string _FloorNameText;
        public string FloorNameText
        {
            get { return _FloorNameText; }
            set
            {
                if (string.Equals(_FloorNameText, value, StringComparison.Ordinal)) return;
                _FloorNameText = value;
                RaisePropertyChanged("FloorNameText");
            }
        }

        /// <summary>
        /// yearLimit with 年 appended, or "--" when yearLimit is 0. For example, 70 gives "70年".
        /// </summary>
        private string _PropertyRightsNameText;
        public string PropertyRightsNameText
        {
            get { return _PropertyRightsNameText; }
            set
            {
                if (string.Equals(_PropertyRightsNameText, value, StringComparison.Ordinal)) return;
                _PropertyRightsNameText = value;
                RaisePropertyChanged("PropertyRightsNameText");
            }
        }

        private string _SubwayNearLableText;
        public string SubwayNearLableText
        {
            get { return _SubwayNearLableText; }
            set
            {
                if (string.Equals(_SubwayNearLableText, value, StringComparison.Ordinal)) return;
                _SubwayNearLableText = value;
                RaisePropertyChanged("SubwayNearLableText");
            }
        }

        private string _CarportLableText;
        public string CarportLableText
        {
            get { return _CarportLableText; }
            set
            {
                if (string.Equals(_CarportLableText, value, StringComparison.Ordinal)) return;
                _CarportLableText = value;
                RaisePropertyChanged("CarportLableText");
            }
        }

        private string _SchoolNearLableText;
        public string SchoolNearLableText
        {
            get { return _SchoolNearLableText; }
            set
            {
                if (string.Equals(_SchoolNearLableText, value, StringComparison.Ordinal)) return;
                _SchoolNearLableText = value;
                RaisePropertyChanged("SchoolNearLableText");
            }
        }
        private string _FourthLabelText;
        public string FourthLabelText
        {
            get { return _FourthLabelText; }
            set
            {
                if (string.Equals(_FourthLabelText, value, StringComparison.Ordinal)) return;
                _FourthLabelText = value;
                RaisePropertyChanged("FourthLabelText");
            }
        }


        /// <summary>
        /// False for 住宅 and 别墅 listings and true for 商铺 and 写字楼. Any other propertyType leaves the
        /// earlier value, which is false by default.
        /// </summary>
        private bool _isPrice_Room_Area_Layouts;
        public bool isPrice_Room_Area_Layouts
        {
            get { return _isPrice_Room_Area_Layouts; }
            set
            {
                if (_isPrice_Room_Area_Layouts == value) return;
                _isPrice_Room_Area_Layouts = value;
                RaisePropertyChanged("isPrice_Room_Area_Layouts");
            }
        }
        /// <summary>
        /// These three caption texts are chosen by propertyType in GetDetailsInfo. 住宅 and 别墅 get
        /// 装修/建筑类型/朝向. 商铺 gets 现状/行业/位置 and 写字楼 gets 现状/空调/类型.
        /// </summary>
        private string _DecorateText;//装修或现状
        public string DecorateText
        {
            get { return _DecorateText; }
            set
            {
                if (string.Equals(_DecorateText, value, StringComparison.Ordinal)) return;
                _DecorateText = value;
                RaisePropertyChanged("DecorateText");
            }
        }
        private string _BuildTypeText;//建筑类型或行业
        public string BuildTypeText
        {
            get { return _BuildTypeText; }
            set
            {
                if (string.Equals(_BuildTypeText, value, StringComparison.Ordinal)) return;
                _BuildTypeText = value;
                RaisePropertyChanged("BuildTypeText");
            }
        }

        private string _TowardText;//朝向或位置
        public string TowardText
        {
            get { return _TowardText; }
            set
            {
                if (string.Equals(_TowardText, value, StringComparison.Ordinal)) return;
                _TowardText = value;
                RaisePropertyChanged("TowardText");
            }
        }


        /// <summary>
        /// Share dialog visibility, switched together with isAshesShadow on every assignment: Share
        /// opens both, Confirm and Cancel close both, and the constructor starts both false.
        /// </summary>
        private bool _isBouncedLayout;//弹框
        public bool isBouncedLayout
        {
            get { return _isBouncedLayout; }
            set
            {
                if (_isBouncedLayout == value) return;
                _isBouncedLayout = value;
                RaisePropertyChanged("isBouncedLayout");
            }
        }

        private bool _isAshesShadow;//弹框
        public bool isAshesShadow
        {
            get { return _isAshesShadow; }
            set
            {
                if (_isAshesShadow == value) return;
                _isAshesShadow = value;
                RaisePropertyChanged("isAshesShadow");
            }
        }

        /// <summary>
        /// Runs Confirm, which closes the share dialog and records the share event.
        /// </summary>
        private Command _ConfirmCommand;
        public Command ConfirmCommand
        {
            get { return _ConfirmCommand; }
            set
            {
                if (Equals(_ConfirmCommand, value)) return;
                _ConfirmCommand = value;
                RaisePropertyChanged("ConfirmCommand");
            }
        }
        private Command _CancelCommand;
        public Command CancelCommand
        {
            get { return _CancelCommand; }
            set
            {
                if (Equals(_CancelCommand, value)) return;
                _CancelCommand = value;
                RaisePropertyChanged("CancelCommand");
            }
        }

        /// <summary>
        /// Holds either the full description or its first 77 characters plus "...", depending on
        /// AllContext. PropertyDescription passes whichever is currently showing.
        /// </summary>
        private string _PropertyDescriptionContextText;//房源描述 内容文本
        public string PropertyDescriptionContextText
        {
            get { return _PropertyDescriptionContextText; }
            set
            {
                if (string.Equals(_PropertyDescriptionContextText, value, StringComparison.Ordinal)) return;
                _PropertyDescriptionContextText = value;
                RaisePropertyChanged("PropertyDescriptionContextText");
            }
        }

        /// <summary>
        /// Runs AllContext, which toggles between the full and the shortened description text.
        /// </summary>
        private Command _AllContextCommand;
        public Command AllContextCommand
        {
            get { return _AllContextCommand; }
            set
            {
                if (Equals(_AllContextCommand, value)) return;
                _AllContextCommand = value;
                RaisePropertyChanged("AllContextCommand");
            }
        }
        /// <summary>
        /// Set together with isDescription in GetDetailsInfo, always to the same value: true when
        /// the listing has a description that is not null or "", false otherwise.
        /// </summary>
        private bool _PALayoutIsVisible;
        public bool PALayoutIsVisible
        {
            get { return _PALayoutIsVisible; }
            set
            {
                if (_PALayoutIsVisible == value) return;
                _PALayoutIsVisible = value;
                RaisePropertyChanged("PALayoutIsVisible");
            }
        }
        private bool _isDescription;
        public bool isDescription
        {
            get { return _isDescription; }
            set
            {
                if (_isDescription == value) return;
                _isDescription = value;
                RaisePropertyChanged("isDescription");
            }
        }
        /// <summary>
        /// Arrow image beside the description: "pullImgV.png" while the text is shortened or not
        /// yet toggled, "PackUp.png" while expanded.
        /// </summary>
        private string _AllContextImageSource;
        public string AllContextImageSource
        {
            get { return _AllContextImageSource; }
            set
            {
                if (string.Equals(_AllContextImageSource, value, StringComparison.Ordinal)) return;
                _AllContextImageSource = value;
                RaisePropertyChanged("AllContextImageSource");
            }
        }

        /// <summary>
        /// Carries the listing id read in Init, which reload, delete, analytics and share reuse.
        /// PropertyDescription also stores the shown text and is_details = true in it before
        /// passing it on, and GoEdit sets is_details back to false.
        /// </summary>
        private IdContext _id_context;
        public IdContext id_context
        {
            get { return _id_context; }
            set
            {
                if (Equals(_id_context, value)) return;
                _id_context = value;
                RaisePropertyChanged("id_context");
            }
        }
        /// <summary>
        /// Last listing loaded; a null result from GetDetails leaves the previous one in place. It
        /// starts as an empty MiniShopDetailsInfo and is never set to null, so commands that run
        /// before loading finishes find an object.
        /// </summary>
        private MiniShopDetailsInfo _minishop;
        public MiniShopDetailsInfo minishop
        {
            get { return _minishop; }
            set
            {
                if (Equals(_minishop, value)) return;
                _minishop = value;
                RaisePropertyChanged("minishop");
            }
        }

        /// <summary>
        /// Payload for the edit page, refilled by GoEdit on each call from minishop and id_context.
        /// </summary>
        private MiniShopSecondDetailsInfoID _minishopid;
        public MiniShopSecondDetailsInfoID minishopid
        {
            get { return _minishopid; }
            set
            {
                if (Equals(_minishopid, value)) return;
                _minishopid = value;
                RaisePropertyChanged("minishopid");
            }
        }
        /// <summary>
        /// True while AllContext shows the full description; AllContext flips it inside its if
        /// condition.
        /// </summary>
        private bool _isAllContext;
        public bool isAllContext
        {
            get { return _isAllContext; }
            set
            {
                if (_isAllContext == value) return;
                _isAllContext = value;
                RaisePropertyChanged("isAllContext");
            }
        }

        private Command _ShareCommand;
        public Command ShareCommand
        {
            get { return _ShareCommand; }
            set
            {
                if (Equals(_ShareCommand, value)) return;
                _ShareCommand = value;
                RaisePropertyChanged("ShareCommand");
            }
        }

        private Command _PreviewCommand;
        public Command PreviewCommand
        {
            get { return _PreviewCommand; }
            set
            {
                if (Equals(_PreviewCommand, value)) return;
                _PreviewCommand = value;
                RaisePropertyChanged("PreviewCommand");
            }
        }
        /// <summary>
        /// GetDetailsInfo sets isBannerDefault and isnumber to opposite values. An empty image list
        /// shows the default banner and hides the count; finding an image with a URL does the
        /// reverse.
        /// </summary>
        private bool _isBannerDefault;
        public bool isBannerDefault
        {
            get { return _isBannerDefault; }
            set
            {
                if (_isBannerDefault == value) return;
                _isBannerDefault = value;
                RaisePropertyChanged("isBannerDefault");
            }
        }

        private bool _isnumber = false;
        public bool isnumber
        {
            get { return _isnumber; }
            set
            {
                if (_isnumber == value) return;
                _isnumber = value;
                RaisePropertyChanged("isnumber");
            }
        }
        /// <summary>
        /// Bindable text that GoLargeImagePage hands to the image browser together with the
        /// banners.
        /// </summary>
        private string _currentText;
        public string currentText
        {
            get { return _currentText; }
            set
            {
                if (string.Equals(_currentText, value, StringComparison.Ordinal)) return;
                _currentText = value;
                RaisePropertyChanged("currentText");
            }
        }
        #endregion



        /// <summary>
        /// FreshMvvm builds page models through its IoC container, which supplies the service
        /// argument. Every command and the starting flags are set here, before Init runs, so the
        /// first bindings see false flags, an empty banner bag, and non-null id_context, minishopid
        /// and minishop.
        /// </summary>
        public MiniShopSecondHouseDetailsPageModel(IMiniShopMeService MiniShopMeService)
        {
            _MiniShopMeService = MiniShopMeService;
            //返回
            ReturnCommand = new Command(Return);
            //更多（编辑，删除）
            MoreCommand = new Command(More);
            //删除
            DeleteCommand = new Command(Delete);
            //全部关闭筛选条件
            WholeCommand = new Command(Whole);
            //背景按钮
            TransparentBoxViewCommand = new Command(TransparentBoxView);
            //编辑
            GoEditCommand = new Command(GoEdit);
            //编辑删除界面
            Edit_Delete_IsVisible = false;
            //去房贷计算器
            GoCalculatorPageCommand = new Command(GoCalculatorPage);
            //全文
            AllContextCommand = new Command(AllContext);
            //绑定轮播图片
            BannerList = new ConcurrentBag<Banner>();

            // GetDetailsInfo, GoEdit and PropertyDescription write into these two objects, so they
            // must exist before any command fires.
            this.id_context = new IdContext();
            this.minishopid = new MiniShopSecondDetailsInfoID();
            // The description starts collapsed: the arrow shows pullImgV.png and isAllContext is
            // false, which makes the first AllContext tap expand it.
            AllContextImageSource = "pullImgV.png";
            isAllContext = false;
            //房源描述
            PropertyDescriptionCommand = new Command(PropertyDescription);
            //小区简介
            CommunityProfileCommand = new Command(CommunityProfile);
            //初始化
            minishop = new MiniShopDetailsInfo();
            //去微店的链接
            HImageAndLabelCommand = new Command(GoHImageAndLabel);
            //分享
            ShareCommand = new Command(Share);
            //预览
            PreviewCommand = new Command(Preview);

            //没有轮播图片 是否隐藏
            isBannerDefault = false;
            isnumber = false;

            //弹框
            isBouncedLayout = false;
            isAshesShadow = false;
            //确认
            ConfirmCommand = new Command(Confirm);
            //取消
            CancelCommand = new Command(Cancel);
        }

        #region 初始化
        /// <summary>
        /// FreshMvvm passes the value given to PushPageModel as initData. Convert.ToInt32 accepts
        /// an int or a numeric string; for example, "42" becomes 42. With null data nothing is
        /// loaded and id_context.id stays 0.
        /// </summary>
        public override void Init(object initData)
        {
            base.Init(initData);
            if (initData != null)
            {
                base.Init(initData);
                this.id_context.id = Convert.ToInt32(initData);
                // GetDetailsInfo is async void, so Init returns while the data is still loading
                // and the busy indicator stays up until GetDetailsInfo hides it.
                ShowBusyIndicator("加载中");
                GetDetailsInfo(id_context.id);
            }
        }

        /// <summary>
        /// FreshMvvm calls this when a page pushed from here pops back with returned data, for
        /// example after editing. The listing is fetched again with the stored id, without showing
        /// a busy indicator first.
        /// </summary>
        public override void ReverseInit(object returnedData)
        {
            base.ReverseInit(returnedData);
            //返回页面刷新页面
            GetDetailsInfo(id_context.id);
        }
        #endregion

        #region 去房贷计算器
        /// <summary>
        /// Records an analytics event and opens the mortgage calculator page with no init data.
        /// </summary>
        public void GoCalculatorPage() 
        {
            // The event name is sent as given, with null instead of a property dictionary.
            UmengAnalytics.TrackEvent("工作台-房贷计算", null);
            CoreMethods.PushPageModel<MortgageCalculation.TheSwitchPageModel>();
        }
        #endregion

        #region  获取页面详情信息
        /// <summary>
        /// Because this method is async void, callers cannot await it and its exceptions never
        /// reach them. The updates run in a fixed order: fetch, type captions, banners, title,
        /// badge colour, figures, tags, then description.
        /// </summary>
        public async void GetDetailsInfo(int id)
        {
            try
            {

                // When the network check fails, no request is made and no property changes.
                if (await CheckNetWork())
                {
                    //获取详情列表信息
                    var details = await _MiniShopMeService.GetDetails(id);
                    // A null result keeps the previous listing in minishop and skips every update
                    // below.
                    if (details != null) this.minishop = details;
                    // A fresh bag is built and swapped into BannerList afterwards, rather than the
                    // bound bag being cleared.
                    ConcurrentBag<Banner> banners = new ConcurrentBag<Banner>();

                    if (details != null)
                    {


                        // propertyType.Trim() throws on a null type, and the empty catch then
                        // leaves the captions and isPrice_Room_Area_Layouts as they were. Types
                        // other than the four named here also leave them unchanged.
                        try
                        {
                            if (minishop.propertyType.Trim().Equals("住宅"))
                            {
                                isPrice_Room_Area_Layouts = false;
                                this.DecorateText = "装修:";
                                this.BuildTypeText = "建筑类型:";
                                this.TowardText = "朝向:";
                            }
                            if (minishop.propertyType.Trim().Equals("别墅"))
                            {
                                isPrice_Room_Area_Layouts = false;
                                this.DecorateText = "装修:";
                                this.BuildTypeText = "建筑类型:";
                                this.TowardText = "朝向:";
                            }
                            if (minishop.propertyType.Trim().Equals("商铺"))
                            {
                                isPrice_Room_Area_Layouts = true;
                                this.DecorateText = "现状:";
                                this.BuildTypeText = "行业:";
                                this.TowardText = "位置:";
                            }
                            if (minishop.propertyType.Trim().Equals("写字楼"))
                            {
                                isPrice_Room_Area_Layouts = true;
                                this.DecorateText = "现状:";
                                this.BuildTypeText = "空调:";
                                this.TowardText = "类型:";
                            }
                        }
                        catch
                        {


                        }
                        // When images is null, the banner list and Total keep their earlier
                        // values.
                        if (this.minishop.images != null)
                        {
                            if (this.minishop.images.Count > 0)
                            {
                                // Walks the images from the last index to the first and skips
                                // entries that are null or have an empty imageUrl. new Uri throws
                                // on a string that is not an absolute URI, which sends control to
                                // the outer catch and stops the rest of the update.
                                for (var i = this.minishop.images.Count - 1; i >= 0; i--)
                                {
                                    if (this.minishop.images[i] != null && !string.IsNullOrEmpty(this.minishop.images[i].imageUrl))
                                    {
                                        // Finding at least one usable image shows the image count
                                        // and hides the default banner.
                                        this.isBannerDefault = false;
                                        this.isnumber = true;
                                        var banner = new Banner
                                        {
                                            ImageUrl = new Uri(this.minishop.images[i].imageUrl),
                                            Type = this.minishop.images[i].type,
                                            Id = this.minishop.images[i].id.ToString()
                                        };

                                        // Each banner gets its own command, but all of them run
                                        // GoLargeImagePage, which passes the whole BannerList
                                        // rather than the tapped banner.
                                        banner.BrowserCommand = new Command(GoLargeImagePage);
                                        banners.Add(banner);
                                    }
                                }
                            }
                            else
                            {
                                // An empty image list shows the default banner and hides the
                                // count.
                                this.isBannerDefault = true;
                                this.isnumber = false;
                            }
                            this.BannerList = banners;
                            if (this.BannerList != null)
                            {
                                // Counts only the banners actually added; for example, three
                                // images with one missing URL give a Total of 2.
                                this.Total = this.BannerList.Count;
                            }
                        }


                        // Null and "" both fall back to the name, while a title made only of
                        // spaces is used as it is.
                        if (minishop.title != null && minishop.title != "")
                        {
                            TitleNameText = minishop.title;

                        }
                        else
                        {
                            TitleNameText = minishop.name;

                        }


                        //楼盘名_地址


                        TitleName_AreaText = minishop.name + "-[" + minishop.businessCircle + "]";
                        // Badge colour by propertyType: an empty type and 住宅 share one colour, and
                        // 商铺, 写字楼 and 别墅 each have their own. A null propertyType throws at Trim
                        // and the catch applies the 写字楼 colour. Any other text leaves the colours
                        // unchanged.
                        try
                        {
                            if (minishop.propertyType.Trim().Equals(""))
                            {

                                ResidentialLableLineColor = Xamarin.Forms.Color.FromHex("#16d998");
                                ResidentialLableColorText = Xamarin.Forms.Color.FromHex("#16d998");

                            }

                            if (minishop.propertyType.Trim().Equals("住宅"))
                            {

                                ResidentialLableLineColor = Xamarin.Forms.Color.FromHex("#16d998");
                                ResidentialLableColorText = Xamarin.Forms.Color.FromHex("#16d998");

                            }
                            if (minishop.propertyType.Trim().Equals("商铺"))
                            {

                                ResidentialLableLineColor = Xamarin.Forms.Color.FromHex("#ffa509");
                                ResidentialLableColorText = Xamarin.Forms.Color.FromHex("#ffa509");

                            }
                            if (minishop.propertyType.Trim().Equals("写字楼"))
                            {

                                ResidentialLableLineColor = Xamarin.Forms.Color.FromHex("#58c1fc");
                                ResidentialLableColorText = Xamarin.Forms.Color.FromHex("#58c1fc");

                            }
                            if (minishop.propertyType.Trim().Equals("别墅"))
                            {

                                ResidentialLableLineColor = Xamarin.Forms.Color.FromHex("#9f7be7");
                                ResidentialLableColorText = Xamarin.Forms.Color.FromHex("#9f7be7");

                            }
                        }
                        catch (Exception)
                        {
                            ResidentialLableLineColor = Xamarin.Forms.Color.FromHex("#58c1fc");
                            ResidentialLableColorText = Xamarin.Forms.Color.FromHex("#58c1fc");

                        }
                        //物业类型
                        ResidentialLableText = minishop.propertyType;



                        // For values with a fractional part, ToString formats with the current
                        // culture, so the decimal separator follows the device setting.
                        PriceText = minishop.totalPrice.ToString() + "万";


                        RoomText = minishop.roomType;

                        AreaText = minishop.totalArea.ToString() + "m²";

                        UnitPriceNumberText = minishop.unitPrice.ToString() + "元/平";

                        // Both this and ResidentialLableText receive the untrimmed propertyType.
                        PropertyTypeNameText = minishop.propertyType;

                        DecorateNameText = minishop.decorationType;

                        BuildTypeNameText = minishop.architectType;

                        // toward and floor are copied with no fallback, so a null value stays null
                        // on screen.
                        TowardNameText = minishop.toward;
                        FloorNameText = minishop.floor;
                        // A yearLimit of 0 is shown as "--" instead of "0年".
                        if (minishop.yearLimit != 0)
                        {
                            PropertyRightsNameText = minishop.yearLimit.ToString() + "年";
                        }
                        else
                        {
                            PropertyRightsNameText = "--";
                        }

                        // The tag count picks the branch. With n tags, for n from 1 to 3, slots 1
                        // to n are shown when their tag is not "" and the other slots are hidden.
                        // With 4 or more tags, only tags[0] to tags[3] are used. For example, tags
                        // ["近地铁", "", "学区"] show slots one and three and hide slots two and four.
                        if (minishop.tags != null && minishop.tags.Count > 0)
                        {
                            if (minishop.tags.Count == 1)
                            {
                                if (minishop.tags[0] != "")
                                {
                                    IsVisibleSubwayNearLable = true;
                                    SubwayNearLableText = minishop.tags[0];
                                }
                                else
                                {
                                    // A hidden slot keeps whatever text it had before; only its
                                    // visibility changes.
                                    IsVisibleSubwayNearLable = false;
                                }
                                IsVisibleCarportLable = false;
                                IsVisibleSchoolNearLable = false;
                                IsVisibleFourthLabel = false;

                            }

                            if (minishop.tags.Count == 2)
                            {
                                if (minishop.tags[0] != "")
                                {
                                    IsVisibleSubwayNearLable = true;
                                    SubwayNearLableText = minishop.tags[0];
                                }
                                else
                                {
                                    IsVisibleSubwayNearLable = false;
                                }
                                if (minishop.tags[1] != "")
                                {
                                    IsVisibleCarportLable = true;
                                    CarportLableText = minishop.tags[1];
                                }
                                else
                                {
                                    IsVisibleCarportLable = false;
                                }
                                IsVisibleSchoolNearLable = false;
                                IsVisibleFourthLabel = false;

                            }

                            if (minishop.tags.Count == 3)
                            {

                                if (minishop.tags[0] != "")
                                {
                                    IsVisibleSubwayNearLable = true;
                                    SubwayNearLableText = minishop.tags[0];
                                }
                                else
                                {
                                    IsVisibleSubwayNearLable = false;
                                }
                                if (minishop.tags[1] != "")
                                {
                                    IsVisibleCarportLable = true;
                                    CarportLableText = minishop.tags[1];
                                }
                                else
                                {
                                    IsVisibleCarportLable = false;
                                }
                                if (minishop.tags[2] != "")
                                {
                                    IsVisibleSchoolNearLable = true;
                                    SchoolNearLableText = minishop.tags[2];
                                }
                                else
                                {
                                    IsVisibleSchoolNearLable = false;
                                }
                              

                                IsVisibleFourthLabel = false;
                            }
                            // Lists longer than four are accepted, but tags after the fourth are
                            // not shown.
                            if (minishop.tags.Count == 4 || minishop.tags.Count > 4)
                            {
                                if (minishop.tags[0] != "")
                                {
                                    IsVisibleSubwayNearLable = true;
                                    SubwayNearLableText = minishop.tags[0];
                                }
                                else
                                {
                                    IsVisibleSubwayNearLable = false;
                                }
                                if (minishop.tags[1] != "")
                                {
                                    IsVisibleCarportLable = true;
                                    CarportLableText = minishop.tags[1];
                                }
                                else
                                {
                                    IsVisibleCarportLable = false;
                                }
                                if (minishop.tags[2] != "")
                                {
                                    IsVisibleSchoolNearLable = true;
                                    SchoolNearLableText = minishop.tags[2];
                                }
                                else
                                {
                                    IsVisibleSchoolNearLable = false;
                                }
                                if (minishop.tags[3] != "")
                                {
                                    IsVisibleFourthLabel = true;

                                    FourthLabelText = minishop.tags[3];

                                }
                                else
                                {
                                    IsVisibleFourthLabel = false;
                                }
                            }
                        }
                        else
                        {
                            // A null or empty tag list hides all four slots.
                            IsVisibleSubwayNearLable = false;

                            IsVisibleCarportLable = false;

                            IsVisibleSchoolNearLable = false;

                            IsVisibleFourthLabel = false;

                        }

                        // A description is shown in full at load, even when longer than 77
                        // characters; shortening happens only in AllContext. With no description,
                        // both description flags are false and the text is set to "".
                        if (minishop.description != null && minishop.description != "")
                        {
                            isDescription = true;
                            PALayoutIsVisible = true;
                            PropertyDescriptionContextText = minishop.description;

                        }
                        else
                        {
                            isDescription = false;
                            PALayoutIsVisible = false;
                            PropertyDescriptionContextText = "";
                        }
                        // The busy indicator is hidden here on the success path and by the else
                        // below when no listing came back. The outer catch hides it when any step
                        // above throws.
                        this.HideBusyIndicator();

                    }
                    else
                        this.HideBusyIndicator();
                }


            }
            catch
            {

                // Any exception during loading ends here. Properties already assigned keep their
                // new values and the rest keep their old ones.
                this.HideBusyIndicator();
            }

        }
        #endregion

        #region 房源简介的展开 与收缩
        /// <summary>
        /// Toggles the description between the full text and its first 77 characters plus "...". A
        /// null description, or one shorter than 77 characters, makes the tap do nothing. A
        /// description of exactly 77 characters becomes the whole text plus "..." when collapsed.
        /// </summary>
        public void AllContext()
        {
            if (this.minishop != null && this.minishop.description != null)
            {
                if (this.minishop.description.Length >= 77)
                {
                    // The condition assigns: it flips isAllContext and then tests the new value.
                    // Starting from false, the first tap takes this branch and expands
                    // (PackUp.png), the second tap collapses (pullImgV.png), and so on.
                    if (isAllContext = !isAllContext)
                    {
                        isAllContext = true;
                        PropertyDescriptionContextText = this.minishop.description;
                        AllContextImageSource = "PackUp.png";


                    }
                    else
                    {
                        isAllContext = false;
                        // Substring(0, 77) stays in range because this branch is reached only when
                        // Length >= 77.
                        PropertyDescriptionContextText = this.minishop.description.Substring(0, 77) + "...";
                        AllContextImageSource = "pullImgV.png";
                    }

                }


            }

        }
        #endregion

        #region 删除微店的房源信息
        /// <summary>
        /// Asks for confirmation, then calls DeleteList with the current id. On failure, the
        /// server's ErrorMessage is shown and the page stays. On success, an analytics event
        /// carries the id and the page pops back with a MiniShopReturn whose Index is 2, which
        /// FreshMvvm hands to the previous page's ReverseInit.
        /// </summary>
        public async void Delete()
        {
            if (await CheckNetWork())
            {
                // The alert has an empty title and returns true only when the 确定 button is chosen.
                var result = await CoreMethods.DisplayAlert("", "确定删除这条数据？", "确定", "取消");

                if (result == true)
                {
                    //删除微店的房源信息
                    IsSuccessfulDelete isSuccessfulDelete = await this._MiniShopMeService.DeleteList(id_context.id);

                    //编辑删除页隐藏
                    this.Edit_Delete_IsVisible = false;
                    // The menu is already closed at this point, whichever way the deletion went.
                    if (!isSuccessfulDelete.isSuccessfulDelete)
                    {
                        await this.CoreMethods.DisplayAlert("", isSuccessfulDelete.ErrorMessage, "确定");
                        return;
                    }
                    // Index 2 is the same value Return sends and is passed to the previous page as
                    // it is.
                    int index = 2;
                    var minishopreturn = new MiniShopReturn();
                    minishopreturn.Index = index;
                    // The analytics properties hold one key, the listing id as text, in the same
                    // form as the edit and share events.
                    Dictionary<string, string> umengKey = new Dictionary<string, string>();
                    umengKey.Add("房源编号ID", id_context.id.ToString());
                    UmengAnalytics.TrackEvent("我的微店-列表页删除", umengKey);
                    //上一个页面刷新
                    CoreMethods.PopPageModel(minishopreturn, false, true);

                }

            }

        }
        #endregion

        #region 返回键
        /// <summary>
        /// Pops the page, not modal and animated, with a MiniShopReturn whose Index is 2, the same
        /// payload a successful Delete sends.
        /// </summary>
        public void Return()
        {
            var retutn = new MiniShopReturn();
            retutn.Index = 2;
            CoreMethods.PopPageModel(retutn, false, true);

        }
        #endregion

        #region 布局按钮
        public void More()
        {
            this.Edit_Delete_IsVisible = true;
        }

        #endregion

        #region 背景按钮
        public void TransparentBoxView()
        {

            this.Edit_Delete_IsVisible = false;
        }
        #endregion

        #region 关闭按钮
        public void Whole()
        {

            this.Edit_Delete_IsVisible = false;
        }
        #endregion

        #region 编辑跳转到编辑页面
        /// <summary>
        /// Fills minishopid from the loaded listing and opens the edit page with it. When the edit
        /// page pops back with data, ReverseInit reloads this listing. is_details is set false here
        /// and true in PropertyDescription, so the shared id_context reflects whichever of the two
        /// navigated last.
        /// </summary>
        public void GoEdit()
        {
            id_context.is_details = false;
            minishopid.minishopdetails = this.minishop;
            minishopid.id = id_context.id;//传编号
            //设置 选中的是 买 还是 租 类型
            minishopid._logo = minishop.propertyType + " —— 买卖";
            // _logo is propertyType plus " —— 买卖"; for example, "住宅 —— 买卖". The type is also
            // passed on its own here.
            minishopid.propertyType = minishop.propertyType;
            // The description sent is the full stored text, not the possibly shortened text on screen.
            minishopid.minishopdetails.description = this.minishop.description ?? "";
            Dictionary<string, string> umengKey = new Dictionary<string, string>();
            umengKey.Add("房源编号ID", minishopid.id.ToString());
            UmengAnalytics.TrackEvent("我的微店-详情页编辑", umengKey);
            CoreMethods.PushPageModel<MiniShopEditSecondHousePageModel>(minishopid, false, true);
            //编辑删除页隐藏
            this.Edit_Delete_IsVisible = false;

        }
        #endregion

        #region 房源描述 文本
        /// <summary>
        /// Passes the text as currently displayed, which is the 77-character shortened form plus
        /// "..." when AllContext has collapsed it, together with is_details = true, to the
        /// description page.
        /// </summary>
        public void PropertyDescription()
        {
            this.id_context.context = this.PropertyDescriptionContextText;
            this.id_context.is_details = true;
            CoreMethods.PushPageModel<HousingDescribePageModel>(id_context, false, true);
        }
        #endregion

        #region 小区简介
        /// <summary>
        /// Hands the whole listing object to the community page. minishop is non-null from the
        /// constructor on, so the page opens even before loading finishes.
        /// </summary>
        public void CommunityProfile()
        {
            if (this.minishop != null)
            {
                CoreMethods.PushPageModel<CommunityProfilePageModel>(this.minishop, false, true);


            }

        }
        #endregion

        #region 去微店房源的房源地址链接
        /// <summary>
        /// Opens the source listing page only when sourceId is not null or empty. sourceId must
        /// hold a decimal integer string such as "1024", since int.Parse throws FormatException
        /// otherwise.
        /// </summary>
        public void GoHImageAndLabel()
        {

            if (!String.IsNullOrEmpty(this.minishop.sourceId))
            {
                SecondHandHouse simpleDetail = new SecondHandHouse();
                simpleDetail.RealtyID = int.Parse(this.minishop.sourceId);

                // propertyType is compared here without trimming. 住宅 and 别墅 share one RealtyType
                // code, and a type outside these four leaves RealtyType as SecondHandHouse sets
                // it.
                switch (this.minishop.propertyType)
                {
                    case "住宅":
                        {
                            simpleDetail.RealtyType = 1201;
                            break;
                        }
                    case "别墅":
                        {
                            simpleDetail.RealtyType = 1201;
                            break;
                        }
                    case "商铺":
                        {
                            simpleDetail.RealtyType = 1202;
                            break;
                        }
                    case "写字楼":
                        {
                            simpleDetail.RealtyType = 1203;
                            break;
                        }

                }
                // Only the id and type are passed, in SimpleDetail, with HasDetail set to false.
                var input = new HouseDetailInput
                {
                    HasDetail = false,
                    SimpleDetail = simpleDetail
                };
                CoreMethods.PushPageModel<FenviVex.PageModels.HouseSource.SecondHandDetailPageModel>(input, false, true);


            }

        }
        #endregion

        #region 轮播图片跳转大图页面
        /// <summary>
        /// The argument is ignored: whichever banner is tapped, the browser receives the full
        /// BannerList and currentText.
        /// </summary>
        private void GoLargeImagePage(Object obj)
        {
            //轮播绑定的图片列表
            LargeImage largeImage = new LargeImage();
            largeImage.BannerList = this.BannerList;
            largeImage.IsNew = false;//true 是新房首页大图页面 
            largeImage.currentText = this.currentText;
            //跳转图片详情页面需要的参数
            CoreMethods.PushPageModel<FenviVex.PageModels.NewHouse.PhonoBrowserPageModel>(largeImage, false, true);
        }
        #endregion

        #region 分享

        /// <summary>
        /// Fetches the share permission on each tap. A true IsShareBool opens the share dialog and
        /// false shows a toast; a null result or a failed network check does nothing.
        /// </summary>
        public async void Share()
        {

            if (await CheckNetWork())
            {
                //获取是否有分享权限
                ShareBool isShareBool = await this._MiniShopMeService.GetIsSharBool();
                if (isShareBool != null)
                {
                    if (isShareBool.IsShareBool)
                    {
                        isAshesShadow = true;
                        isBouncedLayout = true;
                    }
                    else
                    {

                        // The dialog flags are left unchanged, so no dialog opens.
                        ShowToactIndicator("您没有分享权限!");
                    }

                }

            }

        }

        /// <summary>
        /// Fetches the permission again. When the result is not null and a listing is loaded, the
        /// dialog closes and the share event is recorded with the id. When the network check fails
        /// or the result is null, the dialog stays open.
        /// </summary>
        private async void Confirm()
        {
            if (await CheckNetWork())
            {
                //获取是否有分享权限
                ShareBool isShareBool = await this._MiniShopMeService.GetIsSharBool();
                if (isShareBool != null)
                {
                    if (this.minishop != null)
                    {

                        isAshesShadow = false;
                        isBouncedLayout = false;

                        Dictionary<string, string> umengKey = new Dictionary<string, string>();
                        umengKey.Add("房源编号ID", id_context.id.ToString());
                        UmengAnalytics.TrackEvent("我的微店-详情页分享按钮", umengKey);
                    }

                }

            }
        }

        /// <summary>
        /// Closes the share dialog with no server call and no analytics.
        /// </summary>
        private void Cancel()
        {
            isAshesShadow = false;
            isBouncedLayout = false;

        }
        #endregion

        #region 预览
        /// <summary>
        /// Opens the preview page with the whole listing only when the network check passes, the
        /// permission is true, and sharableUrl is not null. A false permission shows a toast; every
        /// other failed check does nothing.
        /// </summary>
        public async void Preview()
        {

            if (await CheckNetWork())
            {
                //获取是否有分享权限
                ShareBool isShareBool = await this._MiniShopMeService.GetIsSharBool();
                if (isShareBool != null)
                {
                    if (isShareBool.IsShareBool)
                    {
                        if (this.minishop != null)
                        {
                            if (this.minishop.sharableUrl != null)
                            {
                                // The permission fetched above is used only for this decision and
                                // is not stored.
                                CoreMethods.PushPageModel<MiniShopDetailsPreviewPageModel>(this.minishop, false, true);
                            }
                        }
                    }
                    else
                    {
                        ShowToactIndicator("您没有预览权限!");
                    }

                }

            }
        }
        #endregion
    }

}
