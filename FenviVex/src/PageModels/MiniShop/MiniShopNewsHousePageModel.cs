/*
 * Loads one house listing by id from the mini-shop service and turns the result into display
 * strings, visibility flags and image lists that a bound page reads. Init takes the id, stores it
 * in id_context and awaits GetDetailsInfo, which maps the fetched MiniShopDetailsInfo into
 * properties. ReverseInit reloads with the same stored id when a pushed page returns data. The
 * fetched object, id_context and the A/B preview collections are shared state that the command
 * handlers later read to push other page models, toggle overlays, delete the listing or check
 * share permission. Several handlers check minishop for null, because a load can replace it with
 * null.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using FreshMvvm;
using Xamarin.Forms;
using FenviVex.Services;
using FenviVex.Models;
using FenviVex.Services.MiniShop;
using System.Net.Http;
using Newtonsoft.Json;
using System.Collections.ObjectModel;
using FenviVex.Common;
using FenviVex.Models.MimShopModel;
using FenviVex.PageModels.NewHouse;
using System.Collections.Concurrent;

namespace FenviVex.PageModels.MiniShop
{
    /// <summary>
    /// Commands are created once in the constructor and bound by the page. Every other member is a
    /// bindable property whose state the load and the handlers below set.
    /// </summary>
    public class MiniShopNewsHousePageModel : BasePageModel
    {
        #region 特色
        private int _Total;
        /// <summary>
        /// 张数
        /// </summary>
        public int Total
        {
            // Each setter here returns early when the new value equals the stored one, so
            // RaisePropertyChanged fires only on a real change and handlers that reassign the same
            // value cost nothing. Total holds BannerList.Count after each load that finds a
            // non-null images list. Null image entries are skipped, so images of [x, null, y] give
            // 2.
            set { if (_Total == value) return; _Total = value; RaisePropertyChanged("Total"); }
            get { return _Total; }
        }

        #endregion
        #region 价格
        /// <summary>
        /// 全部户型命令
        /// </summary>
        private Command _dorrCommand;
        /// <summary>
        /// 全部户型命令
        /// </summary>
        public Command dorrCommand
        {
            // Bound to GoAllLayout, which opens the all-room-types page with the fetched roomTypes
            // list, or an empty list when there is none.
            set { if (Equals(_dorrCommand, value)) return; _dorrCommand = value; RaisePropertyChanged("dorrCommand"); }
            get { return _dorrCommand; }
        }

        /// <summary>
        /// More命令
        /// </summary>
        private Command _MoreCommand;
        /// <summary>
        /// More命令
        /// </summary>
        public Command MoreCommand
        {
            // Bound to More, the only handler that opens the edit/delete panel by raising
            // Edit_Delete_IsVisible.
            set { if (Equals(_MoreCommand, value)) return; _MoreCommand = value; RaisePropertyChanged("MoreCommand"); }
            get { return _MoreCommand; }
        }

        /// <summary>
        /// Whole命令
        /// </summary>
        private Command _WholeCommand;
        /// <summary>
        /// Whole命令
        /// </summary>
        public Command WholeCommand
        {
            // Bound to Whole, which closes the edit/delete panel the same way
            // TransparentBoxViewCommand does.
            set { if (Equals(_WholeCommand, value)) return; _WholeCommand = value; RaisePropertyChanged("WholeCommand"); }
            get { return _WholeCommand; }
        }

        private Command _TransparentBoxViewCommand;
        /// <summary>
        /// 透明boxview点击事件
        /// </summary>
        public Command TransparentBoxViewCommand
        {
            // Bound to TransparentBoxView. Tapping the see-through layer behind the edit/delete
            // panel closes it.
            get { return _TransparentBoxViewCommand; }
            set { if (Equals(_TransparentBoxViewCommand, value)) return; _TransparentBoxViewCommand = value; RaisePropertyChanged("TransparentBoxViewCommand"); }
        }

        /// <summary>
        /// 编辑跟删除界面是否展开
        /// </summary>
        private bool _Edit_Delete_IsVisible;
        /// <summary>
        /// 编辑跟删除界面是否展开
        /// </summary>
        public bool Edit_Delete_IsVisible
        {
            // Raised only by More. It is lowered by TransparentBoxView, Whole, GoEdit, both
            // room-type image handlers, and by Delete once the service call returns.
            get { return _Edit_Delete_IsVisible; }
            set { if (_Edit_Delete_IsVisible == value) return; _Edit_Delete_IsVisible = value; RaisePropertyChanged("Edit_Delete_IsVisible"); }
        }

        /// <summary>
        /// 去编辑
        /// </summary>
        private Command _GoEditCommand;
        /// <summary>
        /// 去编辑
        /// </summary>
        public Command GoEditCommand
        {
            get { return _GoEditCommand; }
            set { if (Equals(_GoEditCommand, value)) return; _GoEditCommand = value; RaisePropertyChanged("GoEditCommand"); }
        }

        /// <summary>
        /// 删除
        /// </summary>
        private Command _DeleteCommand;
        /// <summary>
        /// 删除
        /// </summary>
        public Command DeleteCommand
        {
            get { return _DeleteCommand; }
            set { if (Equals(_DeleteCommand, value)) return; _DeleteCommand = value; RaisePropertyChanged("DeleteCommand"); }
        }

        /// <summary>
        /// 均价数
        /// </summary>
        private string _AveragePriceNumberText;
        /// <summary>
        /// 均价数
        /// </summary>
        public string AveragePriceNumberText
        {
            get { return _AveragePriceNumberText; }
            // Set from unitPrice on each load. A price of 25000 gives "25000元/m²", and 0 gives
            // "暂无价格".
            set { if (string.Equals(_AveragePriceNumberText, value, StringComparison.Ordinal)) return; _AveragePriceNumberText = value; RaisePropertyChanged("AveragePriceNumberText"); }
        }
        /// <summary>
        /// 开盘时间
        /// </summary>
        private string _EarlyMorningTimeNumberText;
        /// <summary>
        /// 开盘时间
        /// </summary>
        public string EarlyMorningTimeNumberText
        {
            get { return _EarlyMorningTimeNumberText; }
            // Copied from timeOpen without parsing or formatting, so the page shows whatever text
            // the service sent.
            set { if (string.Equals(_EarlyMorningTimeNumberText, value, StringComparison.Ordinal)) return; _EarlyMorningTimeNumberText = value; RaisePropertyChanged("EarlyMorningTimeNumberText"); }
        }
        /// <summary>
        /// 交房时间
        /// </summary>
        private string _MakingRoomNumberText;
        /// <summary>
        /// 交房时间
        /// </summary>
        public string MakingRoomNumberText
        {
            get { return _MakingRoomNumberText; }
            // Copied from timeDelivery as is, like the opening time.
            set { if (string.Equals(_MakingRoomNumberText, value, StringComparison.Ordinal)) return; _MakingRoomNumberText = value; RaisePropertyChanged("MakingRoomNumberText"); }
        }
        /// <summary>
        /// 户型名称
        /// </summary>
        private string _DoorModelNameText;
        /// <summary>
        /// 户型名称
        /// </summary>
        public string DoorModelNameText
        {
            get { return _DoorModelNameText; }
            // Taken from project.roomType, or "--" when that is null or empty. When project itself
            // is null the old value stays. GoEdit also hands this text to the edit page as
            // houseType.
            set { if (string.Equals(_DoorModelNameText, value, StringComparison.Ordinal)) return; _DoorModelNameText = value; RaisePropertyChanged("DoorModelNameText"); }
        }
        /// <summary>
        /// 产权名称
        /// </summary>
        private string _PropertyRightsNameText;
        /// <summary>
        /// 产权名称
        /// </summary>
        public string PropertyRightsNameText
        {
            get { return _PropertyRightsNameText; }
            // Built from yearLimit: 70 gives "70年", and 0 gives "--".
            set { if (string.Equals(_PropertyRightsNameText, value, StringComparison.Ordinal)) return; _PropertyRightsNameText = value; RaisePropertyChanged("PropertyRightsNameText"); }
        }
        /// <summary>
        /// 建筑类型名称
        /// </summary>
        private string _ArchitectureTypeNameText;
        /// <summary>
        /// 建筑类型名称
        /// </summary>
        public string ArchitectureTypeNameText
        {
            get { return _ArchitectureTypeNameText; }
            // Read from project.propertyType with the same "--" fallback. BuildTypeNameText is a
            // separate value taken from architectType.
            set { if (string.Equals(_ArchitectureTypeNameText, value, StringComparison.Ordinal)) return; _ArchitectureTypeNameText = value; RaisePropertyChanged("ArchitectureTypeNameText"); }
        }
        /// <summary>
        /// 性质名称
        /// </summary>
        private string _NatureNameText;
        /// <summary>
        /// 性质名称
        /// </summary>
        public string NatureNameText
        {
            get { return _NatureNameText; }
            // Copied from saleStatus without a fallback.
            set { if (string.Equals(_NatureNameText, value, StringComparison.Ordinal)) return; _NatureNameText = value; RaisePropertyChanged("NatureNameText"); }
        }
        /// <summary>
        /// 奖励名称
        /// </summary>
        private string _RewardNameText;
        /// <summary>
        /// 奖励名称
        /// </summary>
        public string RewardNameText
        {
            get { return _RewardNameText; }
            // Written only when the reward row is shown. After a load that hides the row, it keeps
            // the amount from an earlier load.
            set { if (string.Equals(_RewardNameText, value, StringComparison.Ordinal)) return; _RewardNameText = value; RaisePropertyChanged("RewardNameText"); }
        }
        /// <summary>
        /// 奖励布局是否显示
        /// </summary>
        private bool _isRewardRewardOutLayout;
        /// <summary>
        /// 奖励布局是否显示
        /// </summary>
        public bool isRewardRewardOutLayout
        {
            get { return _isRewardRewardOutLayout; }
            // True only when timeAwardDue parses to a date after today and awardAmount is
            // non-zero. When timeAwardDue is null or empty this flag is not touched and keeps its
            // earlier value.
            set { if (_isRewardRewardOutLayout == value) return; _isRewardRewardOutLayout = value; RaisePropertyChanged("isRewardRewardOutLayout"); }
        }

        /// <summary>
        /// 奖励时限名称
        /// </summary>
        private string _RewardOutTimeNameText;
        /// <summary>
        /// 奖励时限名称
        /// </summary>
        public string RewardOutTimeNameText
        {
            get { return _RewardOutTimeNameText; }
            // Raw timeAwardDue text. It is set even when the date has passed and the reward row is
            // hidden.
            set { if (string.Equals(_RewardOutTimeNameText, value, StringComparison.Ordinal)) return; _RewardOutTimeNameText = value; RaisePropertyChanged("RewardOutTimeNameText"); }
        }
        /// <summary>
        /// 户型数
        /// </summary>
        private string _DoorModelNumberText;
        /// <summary>
        /// 户型数
        /// </summary>
        public string DoorModelNumberText
        {
            get { return _DoorModelNumberText; }
            // Count of roomTypes in the form "户型(3)", or "户型(0)" when the list is null.
            set { if (string.Equals(_DoorModelNumberText, value, StringComparison.Ordinal)) return; _DoorModelNumberText = value; RaisePropertyChanged("DoorModelNumberText"); }

        }

        /// <summary>
        /// 第一张户型图
        /// </summary>
        private Uri _Image_aSoure;
        /// <summary>
        /// 第一张户型图
        /// </summary>
        public Uri Image_aSoure
        {
            // First image URL of roomTypes[0], or null when that room type has no URLs or its
            // first one is null or empty.
            set { if (Equals(_Image_aSoure, value)) return; _Image_aSoure = value; RaisePropertyChanged("Image_aSoure"); }
            get { return _Image_aSoure; }
        }

        /// <summary>
        /// 第二张户型图
        /// </summary>
        private Uri _Image_bSoure;
        /// <summary>
        /// 第二张户型图
        /// </summary>
        public Uri Image_bSoure
        {
            // Set only when there are at least two room types. With fewer, it keeps whatever an
            // earlier load left.
            set { if (Equals(_Image_bSoure, value)) return; _Image_bSoure = value; RaisePropertyChanged("Image_bSoure"); }
            get { return _Image_bSoure; }
        }

        /// <summary>
        /// A户型是否有多张图片
        /// </summary>
        private bool _isLablea;
        /// <summary>
        /// A户型是否有多张图片
        /// </summary>
        public bool isLablea
        {
            // Raised when the A preview list ends up with more than one image. The load itself
            // does not lower it.
            get { return _isLablea; }
            set { if (_isLablea == value) return; _isLablea = value; RaisePropertyChanged("isLablea"); }
        }

        /// <summary>
        /// B户型是否有多张图片
        /// </summary>
        private bool _isLableb;
        /// <summary>
        /// B户型是否有多张图片
        /// </summary>
        public bool isLableb
        {
            // Raised when the B preview list ends up with more than one image, by the same rule as
            // isLablea.
            get { return _isLableb; }
            set { if (_isLableb == value) return; _isLableb = value; RaisePropertyChanged("isLableb"); }
        }
        /// <summary>
        /// 预览扩大图片集合
        /// </summary>
        private ObservableCollection<HouseTypeLargeImg> _PreviewExpandSource;
        /// <summary>
        /// 预览扩大图片集合
        /// </summary>
        public ObservableCollection<HouseTypeLargeImg> PreviewExpandSource
        {
            // After an image tap this points at the same collection instance as
            // PreviewExpandSource_a or PreviewExpandSource_b. The Clear and refill in
            // GetDetailsInfo therefore also change what this list shows.
            get { return _PreviewExpandSource; }
            set { if (Equals(_PreviewExpandSource, value)) return; _PreviewExpandSource = value; RaisePropertyChanged("PreviewExpandSource"); }
        }

        /// <summary>
        /// 预览扩大图片集合
        /// </summary>
        private ObservableCollection<HouseTypeLargeImg> _PreviewExpandSource_a;
        /// <summary>
        /// 预览扩大图片集合
        /// </summary>
        public ObservableCollection<HouseTypeLargeImg> PreviewExpandSource_a
        {
            // Created once in the constructor. GetDetailsInfo clears it and adds one
            // HouseTypeLargeImg per URL of roomTypes[0].
            get { return _PreviewExpandSource_a; }
            set { if (Equals(_PreviewExpandSource_a, value)) return; _PreviewExpandSource_a = value; RaisePropertyChanged("PreviewExpandSource_a"); }
        }

        /// <summary>
        /// 预览扩大图片集合
        /// </summary>
        private ObservableCollection<HouseTypeLargeImg> _PreviewExpandSource_b;
        /// <summary>
        /// 预览扩大图片集合
        /// </summary>
        public ObservableCollection<HouseTypeLargeImg> PreviewExpandSource_b
        {
            // Filled like the A list but from roomTypes[1]. It stays empty when there is only one
            // room type.
            get { return _PreviewExpandSource_b; }
            set { if (Equals(_PreviewExpandSource_b, value)) return; _PreviewExpandSource_b = value; RaisePropertyChanged("PreviewExpandSource_b"); }
        }

        /// <summary>
        /// 首页后台配置的图片
        /// </summary>
        private List<string> _ImageSoure;
        /// <summary>
        /// 首页后台配置的图片
        /// </summary>
        public List<string> ImageSoure
        {
            get { return _ImageSoure; }
            set { if (Equals(_ImageSoure, value)) return; _ImageSoure = value; RaisePropertyChanged("ImageSoure"); }
        }

        /// <summary>
        /// 户型A名称
        /// </summary>
        private string _DorrMode_AText;
        /// <summary>
        /// 户型A名称
        /// </summary>
        public string DorrMode_AText
        {
            // roomName with "户型" appended, so a roomName of "A" gives "A户型". It is also copied
            // into _DoorModelText when the A image is tapped.
            get { return _DorrMode_AText; }
            set { if (string.Equals(_DorrMode_AText, value, StringComparison.Ordinal)) return; _DorrMode_AText = value; RaisePropertyChanged("DorrMode_AText"); }
        }

        /// <summary>
        /// 户型A状态
        /// </summary>
        private string _DorrMode_AStateText;
        /// <summary>
        /// 户型A状态
        /// </summary>
        public string DorrMode_AStateText
        {
            // Copied from roomTypes[0].status and reused as StateText in the A preview.
            get { return _DorrMode_AStateText; }
            set { if (string.Equals(_DorrMode_AStateText, value, StringComparison.Ordinal)) return; _DorrMode_AStateText = value; RaisePropertyChanged("DorrMode_AStateText"); }
        }

        /// <summary>
        /// 户型B名称
        /// </summary>
        private string _DorrMode_BText;
        /// <summary>
        /// 户型B名称
        /// </summary>
        public string DorrMode_BText
        {
            get { return _DorrMode_BText; }
            set { if (string.Equals(_DorrMode_BText, value, StringComparison.Ordinal)) return; _DorrMode_BText = value; RaisePropertyChanged("DorrMode_BText"); }
        }

        /// <summary>
        /// 户型B状态
        /// </summary>
        private string _DorrMode_BStateText;
        /// <summary> 
        /// 户型B状态
        /// </summary>
        public string DorrMode_BStateText
        {
            get { return _DorrMode_BStateText; }
            set { if (string.Equals(_DorrMode_BStateText, value, StringComparison.Ordinal)) return; _DorrMode_BStateText = value; RaisePropertyChanged("DorrMode_BStateText"); }
        }

        /// <summary>
        /// 户型A名称
        /// </summary>
        private string _DorrMode_ANameText;
        /// <summary>
        /// 户型A名称
        /// </summary>
        public string DorrMode_ANameText
        {
            // Built from room, living-room and bath counts: roomTypeNum 3, living 2 and bath 1
            // give "3室2厅1卫".
            get { return _DorrMode_ANameText; }
            set { if (string.Equals(_DorrMode_ANameText, value, StringComparison.Ordinal)) return; _DorrMode_ANameText = value; RaisePropertyChanged("DorrMode_ANameText"); }
        }

        /// <summary>
        /// 户型A描述
        /// </summary>
        private string _DorrMode_ANumberText;
        /// <summary>
        /// 户型A描述
        /// </summary>
        public string DorrMode_ANumberText
        {
            // totalArea with "m²" appended, so 89 gives "89m²". ImageaSoure joins it with the name
            // text into HouseDescribeText.
            get { return _DorrMode_ANumberText; }
            set { if (string.Equals(_DorrMode_ANumberText, value, StringComparison.Ordinal)) return; _DorrMode_ANumberText = value; RaisePropertyChanged("DorrMode_ANumberText"); }
        }

        /// <summary>
        ///  户型B名称
        /// </summary>
        private string _DorrMode_BNameText;

        /// <summary>
        /// 户型B名称
        /// </summary>
        public string DorrMode_BNameText
        {
            // Built for roomTypes[1] exactly like DorrMode_ANameText, and left from an earlier
            // load when there is no second room type.
            get { return _DorrMode_BNameText; }
            set { if (string.Equals(_DorrMode_BNameText, value, StringComparison.Ordinal)) return; _DorrMode_BNameText = value; RaisePropertyChanged("DorrMode_BNameText"); }
        }

        /// <summary>
        /// 户型B描述
        /// </summary>
        private string _DorrMode_BNumberText;
        /// <summary>
        /// 户型B描述
        /// </summary>
        public string DorrMode_BNumberText
        {
            get { return _DorrMode_BNumberText; }
            set { if (string.Equals(_DorrMode_BNumberText, value, StringComparison.Ordinal)) return; _DorrMode_BNumberText = value; RaisePropertyChanged("DorrMode_BNumberText"); }
        }


        /// <summary>
        /// 图标和文本点击命令
        /// </summary>
        private Command _SImageAndLabelCommand;
        /// <summary>
        /// 图标和文本点击命令
        /// </summary>
        public Command SImageAndLabelCommand
        {
            // Bound to Share, which checks share permission before opening the share popup.
            set { if (Equals(_SImageAndLabelCommand, value)) return; _SImageAndLabelCommand = value; RaisePropertyChanged("SImageAndLabelCommand"); }
            get { return _SImageAndLabelCommand; }
        }

        /// <summary>
        /// 图标和文本点击命令
        /// </summary>
        private Command _PImageAndLabelCommand;
        /// <summary>
        /// 图标和文本点击命令
        /// </summary>
        public Command PImageAndLabelCommand
        {
            // Bound to Preview, which checks the same permission before pushing the preview page.
            set { if (Equals(_PImageAndLabelCommand, value)) return; _PImageAndLabelCommand = value; RaisePropertyChanged("PImageAndLabelCommand"); }
            get { return _PImageAndLabelCommand; }
        }

        /// <summary>
        /// 返回
        /// </summary>
        private Command _ReturnCommand;
        /// <summary>
        /// 返回
        /// </summary>
        public Command ReturnCommand
        {
            // Bound to Return, which pops this page with a MiniShopReturn whose Index is 1.
            set { if (Equals(_ReturnCommand, value)) return; _ReturnCommand = value; RaisePropertyChanged("ReturnCommand"); }
            get { return _ReturnCommand; }
        }


        /// <summary>
        /// 首页后台配置的banner(房源轮播图)
        /// </summary>
        private ConcurrentBag<Banner> _BannerList;
        /// <summary>
        /// 首页后台配置的banner(房源轮播图)
        /// </summary>
        public ConcurrentBag<Banner> BannerList
        {
            // Replaced with a fresh bag on each load that sees a non-null images list.
            // GoLargeImagePage passes this whole bag to the large-image page. A ConcurrentBag
            // promises no enumeration order.
            get { return _BannerList; }
            set { if (Equals(_BannerList, value)) return; _BannerList = value; RaisePropertyChanged("BannerList"); }
        }
        #endregion

        #region 本月热销
        /// <summary>
        /// 物业详情
        /// </summary>
        private Command _PropertyDescriptionCommand;
        /// <summary>
        /// 物业详情
        /// </summary>
        public Command PropertyDescriptionCommand
        {
            // Bound to PropertyDescription, which opens the description page with id_context.
            set { if (Equals(_PropertyDescriptionCommand, value)) return; _PropertyDescriptionCommand = value; RaisePropertyChanged("PropertyDescriptionCommand"); }
            get { return _PropertyDescriptionCommand; }
        }

        /// <summary>
        /// 小区简介
        /// </summary>
        private Command _CommunityProfileCommand;
        /// <summary>
        /// 小区简介
        /// </summary>
        public Command CommunityProfileCommand
        {
            // Bound to CommunityProfile, which opens the community page with minishop.project.
            set { if (Equals(_CommunityProfileCommand, value)) return; _CommunityProfileCommand = value; RaisePropertyChanged("CommunityProfileCommand"); }
            get { return _CommunityProfileCommand; }
        }


        /// <summary>
        /// 楼盘简介
        /// </summary>
        private Command _ProjectIntroductionCommand;
        /// <summary>
        /// 楼盘简介
        /// </summary>
        public Command ProjectIntroductionCommand
        {
            // Bound to GoProjectIntroduction, which opens the project introduction page with the
            // whole minishop.
            set { if (Equals(_ProjectIntroductionCommand, value)) return; _ProjectIntroductionCommand = value; RaisePropertyChanged("ProjectIntroductionCommand"); }
            get { return _ProjectIntroductionCommand; }
        }


        /// <summary>
        /// 去计算器页面
        /// </summary>
        private Command _GoCalculatorPageCommand;
        /// <summary>
        /// 去计算器页面
        /// </summary>
        public Command GoCalculatorPageCommand
        {
            set { if (Equals(_GoCalculatorPageCommand, value)) return; _GoCalculatorPageCommand = value; RaisePropertyChanged("GoCalculatorPageCommand"); }
            get { return _GoCalculatorPageCommand; }
        }



        /// <summary>
        /// 我的微店服务MiniShopMeService
        /// </summary>
        private IMiniShopMeService _miniShopMeService;
        /// <summary>
        /// 我的微店服务MiniShopMeService
        /// </summary>
        public IMiniShopMeService _MiniShopMeService
        {
            // Set once by the constructor. It is used for the detail fetch, the delete call and
            // the share-permission check.
            get { return _miniShopMeService; }
            set { if (Equals(_miniShopMeService, value)) return; _miniShopMeService = value; RaisePropertyChanged("_MiniShopMeService"); }
        }




        /// <summary>
        /// 详情传过来的参数
        /// </summary>
        private MiniShopNewDetailsInfoID _minishopid;
        /// <summary>
        /// 详情传过来的参数
        /// </summary>
        public MiniShopNewDetailsInfoID minishopid
        {
            // A single instance made in the constructor. GoEdit fills its fields from the current
            // listing and pushes this same object each time.
            set { if (Equals(_minishopid, value)) return; _minishopid = value; RaisePropertyChanged("minishopid"); }
            get { return _minishopid; }
        }


        #endregion

        #region 选项
        /// <summary>
        /// 图标和文本点击命令
        /// </summary>
        private Command _HImageAndLabelCommand;
        /// <summary>
        /// 图标和文本点击命令
        /// </summary>
        public Command HImageAndLabelCommand
        {
            // Bound to GoHImageAndLabel, which opens the new-house detail page for
            // minishop.sourceId.
            set { if (Equals(_HImageAndLabelCommand, value)) return; _HImageAndLabelCommand = value; RaisePropertyChanged("HImageAndLabelCommand"); }
            get { return _HImageAndLabelCommand; }
        }
        /// <summary>
        /// 标题
        /// </summary>
        private string _TitleNameText;
        /// <summary>
        /// 标题
        /// </summary>
        public string TitleNameText
        {
            // Uses title when it is neither null nor empty, and name otherwise.
            set { if (string.Equals(_TitleNameText, value)) return; _TitleNameText = value; RaisePropertyChanged("TitleNameText"); }
            get { return _TitleNameText; }
        }

        /// <summary>
        /// 标题所属区
        /// </summary>
        private string _TitleName_AreaText;
        /// <summary>
        /// 标题所属区
        /// </summary>
        public string TitleName_AreaText
        {
            // name followed by businessCircle in brackets, so "X" and "Y" give "X-[Y]". A null
            // part concatenates as empty text.
            set { if (string.Equals(_TitleName_AreaText, value)) return; _TitleName_AreaText = value; RaisePropertyChanged("TitleName_AreaText"); }
            get { return _TitleName_AreaText; }
        }

        /// <summary>
        /// 住宅类型
        /// </summary>
        private string _ResidentialLableText;
        /// <summary>
        /// 住宅类型
        /// </summary>
        public string ResidentialLableText
        {
            // Raw propertyType. The same text picks ResidentialLableTextColor in GetDetailsInfo.
            set { if (string.Equals(_ResidentialLableText, value)) return; _ResidentialLableText = value; RaisePropertyChanged("ResidentialLableText"); }
            get { return _ResidentialLableText; }
        }

        /// <summary>
        /// 住宅类型
        /// </summary>
        private Color _ResidentialLableTextColor;
        /// <summary>
        /// 住宅类型
        /// </summary>
        public Color ResidentialLableTextColor
        {
            // Chosen from the trimmed propertyType. A value outside the listed ones leaves the
            // color from before.
            set { if (Equals(_ResidentialLableTextColor, value)) return; _ResidentialLableTextColor = value; RaisePropertyChanged("ResidentialLableTextColor"); }
            get { return _ResidentialLableTextColor; }
        }

        /// <summary>
        /// 总价格
        /// </summary>
        private string _PriceText;
        /// <summary>
        /// 总价格
        /// </summary>
        public string PriceText
        {
            // totalPrice with "万" appended, so 320 gives "320万".
            set { if (string.Equals(_PriceText, value)) return; _PriceText = value; RaisePropertyChanged("PriceText"); }
            get { return _PriceText; }
        }

        /// <summary>
        /// 户型
        /// </summary>
        private string _RoomText;
        /// <summary>
        /// 户型
        /// </summary>
        public string RoomText
        {
            // Copied from the listing's own roomType, not from project.roomType, which feeds
            // DoorModelNameText.
            set { if (string.Equals(_RoomText, value)) return; _RoomText = value; RaisePropertyChanged("RoomText"); }
            get { return _RoomText; }
        }

        /// <summary>
        /// 面积
        /// </summary>
        private string _AreaText;
        /// <summary>
        /// 面积
        /// </summary>
        public string AreaText
        {
            // totalArea of the listing with "m²" appended.
            set { if (string.Equals(_AreaText, value)) return; _AreaText = value; RaisePropertyChanged("AreaText"); }
            get { return _AreaText; }
        }

        /// <summary>
        /// 均价数量
        /// </summary>
        private string _UnitPriceNumberText;
        /// <summary>
        /// 均价数量
        /// </summary>
        public string UnitPriceNumberText
        {
            set { if (string.Equals(_UnitPriceNumberText, value)) return; _UnitPriceNumberText = value; RaisePropertyChanged("UnitPriceNumberText"); }
            get { return _UnitPriceNumberText; }
        }

        /// <summary>
        /// 物业用途名称
        /// </summary>
        private string _PropertyTypeNameText;
        /// <summary>
        /// 物业用途名称
        /// </summary>
        public string PropertyTypeNameText
        {
            // This text and the four after it are copied straight from the listing without
            // placeholders, so null fields show as null.
            set { if (string.Equals(_PropertyTypeNameText, value)) return; _PropertyTypeNameText = value; RaisePropertyChanged("PropertyTypeNameText"); }
            get { return _PropertyTypeNameText; }
        }

        /// <summary>
        /// 装饰名称
        /// </summary>
        private string _DecorateNameText;
        /// <summary>
        /// 装饰名称
        /// </summary>
        public string DecorateNameText
        {
            set { if (string.Equals(_DecorateNameText, value)) return; _DecorateNameText = value; RaisePropertyChanged("DecorateNameText"); }
            get { return _DecorateNameText; }
        }

        /// <summary>
        /// 建筑类型名称
        /// </summary>
        private string _BuildTypeNameText;
        /// <summary>
        /// 建筑类型名称
        /// </summary>
        public string BuildTypeNameText
        {
            set { if (string.Equals(_BuildTypeNameText, value)) return; _BuildTypeNameText = value; RaisePropertyChanged("BuildTypeNameText"); }
            get { return _BuildTypeNameText; }
        }

        /// <summary>
        /// 朝向名称
        /// </summary>
        private string _TowardNameText;
        /// <summary>
        /// 朝向名称
        /// </summary>
        public string TowardNameText
        {
            set { if (string.Equals(_TowardNameText, value)) return; _TowardNameText = value; RaisePropertyChanged("TowardNameText"); }
            get { return _TowardNameText; }
        }

        /// <summary>
        /// 楼层名称
        /// </summary>
        private string _FloorNameText;
        /// <summary>
        /// 楼层名称
        /// </summary>
        public string FloorNameText
        {
            set { if (string.Equals(_FloorNameText, value)) return; _FloorNameText = value; RaisePropertyChanged("FloorNameText"); }
            get { return _FloorNameText; }
        }

        /// <summary>
        /// 第一标签
        /// </summary>
        private string _SubwayNearLableText;
        /// <summary>
        /// 第一标签
        /// </summary>
        public string SubwayNearLableText
        {
            // Slot one of four tag slots. It holds tags[0], whatever that tag says.
            set { if (string.Equals(_SubwayNearLableText, value)) return; _SubwayNearLableText = value; RaisePropertyChanged("SubwayNearLableText"); }
            get { return _SubwayNearLableText; }
        }

        /// <summary>
        /// 车位
        /// </summary>
        private string _CarportLableText;
        /// <summary>
        /// 车位
        /// </summary>
        public string CarportLableText
        {
            // Slot two, holding tags[1] when there are at least two tags.
            set { if (string.Equals(_CarportLableText, value)) return; _CarportLableText = value; RaisePropertyChanged("CarportLableText"); }
            get { return _CarportLableText; }
        }

        /// <summary>
        /// 学校
        /// </summary>
        private string _SchoolNearLableText;
        /// <summary>
        /// 学校
        /// </summary>
        public string SchoolNearLableText
        {
            // Slot three, holding tags[2] when there are at least three tags.
            set { if (string.Equals(_SchoolNearLableText, value)) return; _SchoolNearLableText = value; RaisePropertyChanged("SchoolNearLableText"); }
            get { return _SchoolNearLableText; }
        }

        /// <summary>
        /// 第四标签
        /// </summary>
        private string _FourthLabelText;
        /// <summary>
        /// 第四标签
        /// </summary>
        public string FourthLabelText
        {
            // Slot four, holding tags[3]. It is filled only when there are four or more tags.
            set { if (string.Equals(_FourthLabelText, value)) return; _FourthLabelText = value; RaisePropertyChanged("FourthLabelText"); }
            get { return _FourthLabelText; }
        }


        #region 是否可见区域

        /// <summary>
        /// 地铁
        /// </summary>
        private bool _IsVisibleSubwayNearLable;
        /// <summary>
        /// 地铁
        /// </summary>
        public bool IsVisibleSubwayNearLable
        {
            // Visibility of slot one. All four flags are reset to false at the start of tag
            // mapping and then raised for each non-empty tag.
            get { return _IsVisibleSubwayNearLable; }
            set { if (_IsVisibleSubwayNearLable == value) return; _IsVisibleSubwayNearLable = value; RaisePropertyChanged("IsVisibleSubwayNearLable"); }
        }

        /// <summary>
        /// 车位
        /// </summary>
        private bool _IsVisibleCarportLable;
        /// <summary>
        /// 车位
        /// </summary>
        public bool IsVisibleCarportLable
        {
            get { return _IsVisibleCarportLable; }
            set { if (_IsVisibleCarportLable == value) return; _IsVisibleCarportLable = value; RaisePropertyChanged("IsVisibleCarportLable"); }
        }

        /// <summary>
        /// 学校
        /// </summary>
        private bool _IsVisibleSchoolNearLable;
        /// <summary>
        /// 学校
        /// </summary>
        public bool IsVisibleSchoolNearLable
        {
            get { return _IsVisibleSchoolNearLable; }
            set { if (_IsVisibleSchoolNearLable == value) return; _IsVisibleSchoolNearLable = value; RaisePropertyChanged("IsVisibleSchoolNearLable"); }
        }

        /// <summary>
        /// 第四标签
        /// </summary>
        private bool _IsVisibleFourthLabel;
        /// <summary>
        /// 第四标签
        /// </summary>
        public bool IsVisibleFourthLabel
        {
            // Raised only in the four-or-more branch of the tag mapping.
            get { return _IsVisibleFourthLabel; }
            set { if (_IsVisibleFourthLabel == value) return; _IsVisibleFourthLabel = value; RaisePropertyChanged("IsVisibleFourthLabel"); }
        }
        #endregion
        #endregion

        #region 户型大图

        /// <summary>
        /// 第一张户型图点击命令
        /// </summary>
        private Command _Image_aSoureCommand;
        /// <summary>
        /// 第一张户型图点击命令
        /// </summary>
        public Command Image_aSoureCommand
        {
            // Bound to ImageaSoure, which fills the preview overlay with room type A.
            set { if (Equals(_Image_aSoureCommand, value)) return; _Image_aSoureCommand = value; RaisePropertyChanged("Image_aSoureCommand"); }
            get { return _Image_aSoureCommand; }
        }

        /// <summary>
        /// 第二张户型图点击命令
        /// </summary>
        private Command _Image_bSoureCommand;
        /// <summary>
        /// 第二张户型图点击命令
        /// </summary>
        public Command Image_bSoureCommand
        {
            // Bound to ImagebSoure, which fills the overlay with room type B.
            set { if (Equals(_Image_bSoureCommand, value)) return; _Image_bSoureCommand = value; RaisePropertyChanged("Image_bSoureCommand"); }
            get { return _Image_bSoureCommand; }
        }

        /// <summary>
        /// X按钮点击命令
        /// </summary>
        private Command _shutDownCommand;
        /// <summary>
        /// X按钮点击命令
        /// </summary>
        public Command shutDownCommand
        {
            // Bound to shutDown, which lowers isCover and isPreviewLayoutExpandLine together.
            set { if (Equals(_shutDownCommand, value)) return; _shutDownCommand = value; RaisePropertyChanged("shutDownCommand"); }
            get { return _shutDownCommand; }
        }

        /// <summary>
        /// 是否覆盖预览扩大图片布局
        /// </summary>
        private bool _isCover;
        /// <summary>
        /// 是否覆盖预览扩大图片布局
        /// </summary>
        public bool isCover
        {
            // Set together with isPreviewLayoutExpandLine by the constructor, the image handlers
            // and shutDown, so the two always hold the same value.
            get { return _isCover; }
            set { if (_isCover == value) return; _isCover = value; RaisePropertyChanged("isCover"); }
        }

        /// <summary>
        /// 是否显示预览扩大图片布局
        /// </summary>
        private bool _isPreviewLayoutExpandLine;
        /// <summary>
        /// 是否显示预览扩大图片布局
        /// </summary>
        public bool isPreviewLayoutExpandLine
        {
            get { return _isPreviewLayoutExpandLine; }
            set { if (_isPreviewLayoutExpandLine == value) return; _isPreviewLayoutExpandLine = value; RaisePropertyChanged("isPreviewLayoutExpandLine"); }
        }

        /// <summary>
        /// 户型
        /// </summary>
        private string _doorModelText;
        /// <summary>
        /// 户型
        /// </summary>
        public string _DoorModelText
        {
            // Copy of DorrMode_AText or DorrMode_BText, depending on which image was tapped.
            get { return _doorModelText; }
            set { if (string.Equals(_doorModelText, value)) return; _doorModelText = value; RaisePropertyChanged("_DoorModelText"); }
        }

        /// <summary>
        /// 预览扩大图片资源
        /// </summary>
        private ImageSource _PreviewExpandImageSource;
        /// <summary>
        /// 预览扩大图片资源
        /// </summary>
        public ImageSource PreviewExpandImageSource
        {
            get { return _PreviewExpandImageSource; }
            set { if (Equals(_PreviewExpandImageSource, value)) return; _PreviewExpandImageSource = value; RaisePropertyChanged("PreviewExpandImageSource"); }
        }

        /// <summary>
        /// 户型描述
        /// </summary>
        private string _HouseDescribeText;
        /// <summary>
        /// 户型描述
        /// </summary>
        public string HouseDescribeText
        {
            // Name and area joined by a comma, so "3室2厅1卫" and "89m²" give "3室2厅1卫,89m²".
            get { return _HouseDescribeText; }
            set { if (string.Equals(_HouseDescribeText, value)) return; _HouseDescribeText = value; RaisePropertyChanged("HouseDescribeText"); }
        }

        /// <summary>
        /// 状态
        /// </summary>
        private string _StateText;
        /// <summary>
        /// 状态
        /// </summary>
        public string StateText
        {
            // Copy of the tapped room type's status.
            get { return _StateText; }
            set { if (string.Equals(_StateText, value)) return; _StateText = value; RaisePropertyChanged("StateText"); }
        }

        /// <summary>
        /// 朝向
        /// </summary>
        private string _TowardText;
        /// <summary>
        /// 朝向
        /// </summary>
        public string TowardText
        {
            // toward of the tapped room type. It keeps its earlier value when that room type does
            // not exist.
            get { return _TowardText; }
            set { if (string.Equals(_TowardText, value)) return; _TowardText = value; RaisePropertyChanged("TowardText"); }
        }

        /// <summary>
        /// 卖点描述
        /// </summary>
        private string _KeySellingPointContentText;
        /// <summary>
        /// 卖点描述
        /// </summary>
        public string KeySellingPointContentText
        {
            // Set only when sellingPoint has non-blank text. Otherwise the earlier value stays.
            get { return _KeySellingPointContentText; }
            set { if (string.Equals(_KeySellingPointContentText, value)) return; _KeySellingPointContentText = value; RaisePropertyChanged("KeySellingPointContentText"); }
        }

        /// <summary>
        /// 位置内容
        /// </summary>
        private string _PositionContentText;
        /// <summary>
        /// 位置内容
        /// </summary>
        public string PositionContentText
        {
            // traffic text, set only when it is non-blank.
            get { return _PositionContentText; }
            set { if (string.Equals(_PositionContentText, value)) return; _PositionContentText = value; RaisePropertyChanged("PositionContentText"); }
        }

        /// <summary>
        /// 配套内容
        /// </summary>
        private string _FittingsContentText;
        /// <summary>
        /// 配套内容
        /// </summary>
        public string FittingsContentText
        {
            // around text, set only when it is non-blank.
            get { return _FittingsContentText; }
            set { if (string.Equals(_FittingsContentText, value)) return; _FittingsContentText = value; RaisePropertyChanged("FittingsContentText"); }
        }

        /// <summary>
        /// 是否隐藏位置
        /// </summary>
        private bool _isPosition;
        /// <summary>
        /// 是否隐藏位置
        /// </summary>
        public bool isPosition
        {
            // True when traffic has non-blank text and false otherwise. isPositionContent is
            // always set to the same value.
            get { return _isPosition; }
            set { if (_isPosition == value) return; _isPosition = value; RaisePropertyChanged("isPosition"); }
        }

        /// <summary>
        /// 是否隐藏位置内容
        /// </summary>
        private bool _isPositionContent;
        /// <summary>
        /// 是否隐藏位置内容
        /// </summary>
        public bool isPositionContent
        {
            get { return _isPositionContent; }
            set { if (_isPositionContent == value) return; _isPositionContent = value; RaisePropertyChanged("isPositionContent"); }
        }

        /// <summary>
        /// 是否隐藏配套
        /// </summary>
        private bool _isFittings;
        /// <summary>
        /// 是否隐藏配套
        /// </summary>
        public bool isFittings
        {
            // Follows the same rule as isPosition, driven by around instead of traffic.
            get { return _isFittings; }
            set { if (_isFittings == value) return; _isFittings = value; RaisePropertyChanged("isFittings"); }
        }

        /// <summary>
        /// 是否隐藏配套内容
        /// </summary>
        private bool _isFittingsContent;
        /// <summary>
        /// 是否隐藏配套内容
        /// </summary>
        public bool isFittingsContent
        {
            get { return _isFittingsContent; }
            set { if (_isFittingsContent == value) return; _isFittingsContent = value; RaisePropertyChanged("isFittingsContent"); }
        }

        /// <summary>
        /// 是否显示弹出布局
        /// </summary>
        private bool _isBouncedLayout;
        /// <summary>
        /// 是否显示弹出布局
        /// </summary>
        public bool isBouncedLayout
        {
            // Raised with isAshesShadow by Share when permission is granted. Confirm and Cancel
            // lower both.
            get { return _isBouncedLayout; }
            set { if (_isBouncedLayout == value) return; _isBouncedLayout = value; RaisePropertyChanged("isBouncedLayout"); }
        }

        /// <summary>
        /// 是否是灰白覆盖
        /// </summary>
        private bool _isAshesShadow;
        /// <summary>
        /// 是否是灰白覆盖
        /// </summary>
        public bool isAshesShadow
        {
            get { return _isAshesShadow; }
            set { if (_isAshesShadow == value) return; _isAshesShadow = value; RaisePropertyChanged("isAshesShadow"); }
        }

        /// <summary>
        /// 确定按钮命令
        /// </summary>
        private Command _ConfirmCommand;
        /// <summary>
        /// 确定按钮命令
        /// </summary>
        public Command ConfirmCommand
        {
            // Bound to Confirm, which closes the share popup after rechecking network and
            // permission.
            set { if (Equals(_ConfirmCommand, value)) return; _ConfirmCommand = value; RaisePropertyChanged("ConfirmCommand"); }
            get { return _ConfirmCommand; }
        }
        /// <summary>
        /// 取消按钮命令
        /// </summary>
        private Command _CancelCommand;
        /// <summary>
        /// 取消按钮命令
        /// </summary>
        public Command CancelCommand
        {
            // Bound to Cancel, which closes the share popup without any service call.
            set { if (Equals(_CancelCommand, value)) return; _CancelCommand = value; RaisePropertyChanged("CancelCommand"); }
            get { return _CancelCommand; }
        }
        #endregion

        #region 物业详情
        /// <summary>
        /// 物业描述
        /// </summary>
        private string _PropertyDescriptionContextText;
        /// <summary>
        /// 物业描述
        /// </summary>
        public string PropertyDescriptionContextText
        {
            // Holds the full description on each load, or "" when there is none. AllContext swaps
            // it between the full text and a 77-character cut.
            set { if (string.Equals(_PropertyDescriptionContextText, value)) return; _PropertyDescriptionContextText = value; RaisePropertyChanged("PropertyDescriptionContextText"); }
            get { return _PropertyDescriptionContextText; }
        }

        /// <summary>
        /// 物业详情－全部内容
        /// </summary>
        private Command _AllContextCommand;
        /// <summary>
        /// 物业详情－全部内容
        /// </summary>
        public Command AllContextCommand
        {
            // Bound to AllContext, the expand/collapse toggle for the description.
            get { return _AllContextCommand; }
            set { if (Equals(_AllContextCommand, value)) return; _AllContextCommand = value; RaisePropertyChanged("AllContextCommand"); }
        }

        /// <summary>
        /// 物业布局是否显示
        /// </summary>
        private bool _PALayoutIsVisible;
        /// <summary>
        /// 物业布局是否显示
        /// </summary>
        public bool PALayoutIsVisible
        {
            // True when description is non-empty.
            get { return _PALayoutIsVisible; }
            set { if (_PALayoutIsVisible == value) return; _PALayoutIsVisible = value; RaisePropertyChanged("PALayoutIsVisible"); }
        }

        /// <summary>
        /// 物业描述是否显示
        /// </summary>
        private bool _isDescription;
        /// <summary>
        /// 物业描述是否显示
        /// </summary>
        public bool isDescription
        {
            // Lowered when description is empty. The load never raises it.
            get { return _isDescription; }
            set { if (_isDescription == value) return; _isDescription = value; RaisePropertyChanged("isDescription"); }
        }

        /// <summary>
        /// 物业详情是否显示
        /// </summary>
        private bool _isContext;
        /// <summary>
        /// 物业详情是否显示
        /// </summary>
        public bool isContext
        {
            // Raised when description is non-empty. The empty case leaves it as it was.
            get { return _isContext; }
            set { if (_isContext == value) return; _isContext = value; RaisePropertyChanged("isContext"); }
        }

        /// <summary>
        /// 全部物业和物业详情图标
        /// </summary>
        private string _AllContextImageSource;
        /// <summary>
        /// 全部物业和物业详情图标
        /// </summary>
        public string AllContextImageSource
        {
            // "pullImgV.png" while collapsed and "PackUp.png" while expanded.
            get { return _AllContextImageSource; }
            set { if (string.Equals(_AllContextImageSource, value)) return; _AllContextImageSource = value; RaisePropertyChanged("AllContextImageSource"); }
        }
        #endregion
        /// <summary>
        /// 传入的参数
        /// </summary>
        private IdContext _id_context;

        /// <summary>
        /// 传入的参数
        /// </summary>
        public IdContext id_context
        {
            // Holds the listing id set by Init. ReverseInit, Delete, Confirm and GoEdit read it,
            // and PropertyDescription pushes this same object after writing context and is_details
            // into it.
            get { return _id_context; }
            set { if (Equals(_id_context, value)) return; _id_context = value; RaisePropertyChanged("id_context"); }
        }
        /// <summary>
        /// 详情
        /// </summary>
        private MiniShopDetailsInfo _minishop;
        /// <summary>
        /// 详情
        /// </summary>
        public MiniShopDetailsInfo minishop
        {
            // Starts as an empty MiniShopDetailsInfo and is replaced by whatever GetDetails
            // returns, which can be null.
            set { if (Equals(_minishop, value)) return; _minishop = value; RaisePropertyChanged("minishop"); }
            get { return _minishop; }
        }

        #region banner图片，距离轮播
        /// <summary>
        /// 是否有banner图片
        /// </summary>
        private bool _isBannerDefault;
        /// <summary>
        /// 是否有banner图片
        /// </summary>
        public bool isBannerDefault
        {
            // True when images is an empty list, and false once a non-null image is added. A null
            // images list leaves it untouched.
            get { return _isBannerDefault; }
            set { if (_isBannerDefault == value) return; _isBannerDefault = value; RaisePropertyChanged("isBannerDefault"); }
        }
        /// <summary>
        /// 图片数量
        /// </summary>
        private bool _isnumber;
        /// <summary>
        /// 图片数量
        /// </summary>
        public bool isnumber
        {
            // Takes the opposite value of isBannerDefault in both of those cases.
            get { return _isnumber; }
            set { if (_isnumber == value) return; _isnumber = value; RaisePropertyChanged("isnumber"); }
        }
        #endregion

        #region 所有内容
        /// <summary>
        /// 是否显示所有内容
        /// </summary>
        private bool _isAllContext;
        /// <summary>
        /// 是否显示所有内容
        /// </summary>
        public bool isAllContext
        {
            // Flipped by AllContext for descriptions of 77 or more characters. The load does not
            // reset it.
            get { return _isAllContext; }
            set { if (_isAllContext == value) return; _isAllContext = value; RaisePropertyChanged("isAllContext"); }
        }
        #endregion

        #region 当前数目
        /// <summary>
        /// 当前数目
        /// </summary>
        private string _currentText;
        /// <summary>
        /// 当前数目
        /// </summary>
        public string currentText
        {
            // Copied into LargeImage.currentText when the banner page opens. Nothing in this class
            // writes it.
            get { return _currentText; }
            set { if (string.Equals(_currentText, value)) return; _currentText = value; RaisePropertyChanged("currentText"); }
        }
        #endregion
        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="miniShopMeService"></param>
        public MiniShopNewsHousePageModel(MiniShopMeService miniShopMeService)
        {
            // The service arrives as the concrete MiniShopMeService and is stored behind its
            // interface type.
            _MiniShopMeService = miniShopMeService;
            // All commands are created here, before Init runs, so the page's bindings find them
            // already set.
            ReturnCommand = new Command(Return);//返回

            #region 价格
            MoreCommand = new Command(More);//More
            DeleteCommand = new Command(Delete);//删除
            WholeCommand = new Command(Whole);//Whole
            TransparentBoxViewCommand = new Command(TransparentBoxView);//透明boxview
            GoEditCommand = new Command(GoEdit);//去编辑

            Edit_Delete_IsVisible = false;//编辑跟删除界面是否展开

            #endregion

            #region 物业详情
            AllContextCommand = new Command(AllContext);//物业详情
            // These containers are built up front so Init can write id_context.id and later
            // handlers can read them without null checks.
            BannerList = new ConcurrentBag<Banner>();//房源轮播图
            id_context = new IdContext();//详情传过来的参数
            minishopid = new MiniShopNewDetailsInfoID();

            // Starts in the collapsed state, matching isAllContext being false.
            AllContextImageSource = "pullImgV.png";//全部物业和物业详情图标
            isAllContext = false;//所有内容
            #endregion

            #region 本月热销
            PropertyDescriptionCommand = new Command(PropertyDescription);//物业详情
            CommunityProfileCommand = new Command(CommunityProfile);//小区简介

            // An empty object rather than null, so handlers that push minishop before a load still
            // have an instance to pass.
            minishop = new MiniShopDetailsInfo();//详情
            dorrCommand = new Command(GoAllLayout);//去全部户型
            HImageAndLabelCommand = new Command(GoHImageAndLabel);//去楼盘动态

            SImageAndLabelCommand = new Command(Share);//分享
            PImageAndLabelCommand = new Command(Preview);//预览
            #endregion

            #region 户型大图
            isCover = false;//是否覆盖预览扩大图片布局
            isPreviewLayoutExpandLine = false;//是否显示预览扩大图片布局
            Image_aSoureCommand = new Command(ImageaSoure);//第一张户型图
            Image_bSoureCommand = new Command(ImagebSoure);//第二张户型图
            // The A and B lists are created only here. GetDetailsInfo clears and refills them in
            // place instead of replacing them.
            PreviewExpandSource = new ObservableCollection<HouseTypeLargeImg>();//预览扩大图片集合
            PreviewExpandSource_a = new ObservableCollection<HouseTypeLargeImg>();//A户型的预览大图集合
            PreviewExpandSource_b = new ObservableCollection<HouseTypeLargeImg>();//B户型的预览大图集合
            shutDownCommand = new Command(shutDown);//X按钮点击命令
            #endregion
            ProjectIntroductionCommand = new Command(GoProjectIntroduction);//楼盘简介


            #region banner图片和距离轮播
            isBannerDefault = false; //是否有banner图片
            isnumber = false;//图片数量
            #endregion

            #region 特色
            //户型是否有多张图片
            isLablea = false;
            isLableb = false;

            #endregion

            #region 选项
            // The position and fittings sections start shown. GetDetailsInfo lowers each pair when
            // its text is blank.
            isPosition = true;//是否隐藏位置
            isPositionContent = true;//是否隐藏位置内容
            isFittings = true;//是否隐藏配套
            isFittingsContent = true;//是否隐藏配套内容
            // The share popup and its grey cover start hidden.
            isBouncedLayout = false;//是否显示弹出布局
            isAshesShadow = false;//是否是灰白覆盖
            ConfirmCommand = new Command(Confirm);//确定按钮命令
            CancelCommand = new Command(Cancel);//取消按钮命令
            #endregion

        }

        /// <summary>
        /// 传参
        /// </summary>
        /// <param name="initData"></param>
        public async override void Init(object initData)
        {
            // A null initData leaves the id at its default and loads nothing.
            base.Init(initData);
            //传入的房源ID
            if (initData != null)
            {
                base.Init(initData);
                // Convert.ToInt32 accepts an int or numeric text, so "1024" becomes 1024. It
                // throws FormatException for other text.
                id_context.id = Convert.ToInt32(initData);
                //调用房源详情接口
                await GetDetailsInfo(id_context.id);
            }
        }
        /// <summary>
        /// 编辑完了返回
        /// </summary>
        /// <param name="returnedData"></param>
        public override void ReverseInit(object returnedData)
        {
            // Any non-null value returned by a pushed page, such as the edit page, triggers a
            // reload with the id stored by Init. The load is started without await, so ReverseInit
            // returns before the new data is mapped.
            if (returnedData != null)
            {
                base.ReverseInit(returnedData);
                //调用房源详情接口
                GetDetailsInfo(id_context.id);
            }
        }
        /// <summary>
        /// 获取房源详情
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public async Task GetDetailsInfo(int id)
        {
            //超时最终执行
            Task taskout = new Task(() =>
            {
                // Runs on a separate task. It shows the busy indicator, sleeps two seconds and
                // hides it, whether the load below has finished or not.
                ShowBusyIndicator("加载中");
                System.Threading.Thread.Sleep(2000);
                HideBusyIndicator();
            });
            // Started before the load and never awaited, so it overlaps the fetch.
            taskout.Start();
            //具体执行
            Func<Task> task = async () =>
            {
                // The work runs in an async lambda that this method awaits on the caller's
                // context, so awaiting it waits for the data to arrive. Any exception below,
                // such as from a bad URL or date, lands in the catch
                // at the end. That stops the rest of the mapping, and fields set before the
                // failure keep their new values.
                try
                {
                    // When CheckNetWork returns false nothing is fetched and every property keeps
                    // its earlier value.
                    bool exits = await CheckNetWork(true);
                    if (exits)
                    {
                        // The result replaces minishop even when it is null. A null result skips
                        // all mapping below, and later handlers see null.
                        minishop = await _MiniShopMeService.GetDetails(id);
                        // Filled during this load and swapped into BannerList in one assignment,
                        // so the page sees a complete new list rather than items arriving one by
                        // one.
                        ConcurrentBag<Banner> banners = new ConcurrentBag<Banner>();
                        if (minishop != null)
                        {
                            #region banners大图
                            // A null images list leaves BannerList, Total and both banner flags as
                            // the previous load left them.
                            if (minishop.images != null)
                            {
                                if (minishop.images.Count>0)
                                {
                                    //将大图添加到BannerList集合中
                                    for (int i = minishop.images.Count - 1; i >= 0; i--)
                                    {
                                        // Null entries are skipped. The loop walks from the last
                                        // image to the first, and the bag itself keeps no order.
                                        if (minishop.images[i] != null)
                                        {
                                            // Set for each added image. If every entry is null the
                                            // flags are not touched and BannerList becomes an
                                            // empty bag with Total 0.
                                            isBannerDefault = false;
                                            isnumber = true;
                                            // new Uri throws for a relative or malformed imageUrl,
                                            // which ends the mapping through the outer catch. The
                                            // id is stored as text.
                                            Banner banner = new Banner { ImageUrl = new Uri(minishop.images[i].imageUrl), Type = minishop.images[i].type, Id = minishop.images[i].id.ToString() };
                                            // Each banner opens the same large-image page, which
                                            // gets the whole banner list.
                                            banner.BrowserCommand = new Command(GoLargeImagePage);
                                            banners.Add(banner);
                                        }
                                    }
                                }
                                else
                                {
                                    isBannerDefault = true;
                                    isnumber = false;
                                }
                                BannerList = banners;
                                if (BannerList != null)
                                {
                                    // Total follows the new bag's count, so five non-null images
                                    // give 5.
                                    Total = BannerList.Count;
                                }
                            }
                            #endregion

                            // Both dates are copied as text. Only the award deadline below is
                            // parsed.
                            EarlyMorningTimeNumberText = minishop.timeOpen;//开盘时间
                            MakingRoomNumberText = minishop.timeDelivery;//交房时间

                            #region 户型名称和建筑类型名称
                            if (minishop.project != null)
                            {
                                // Null or empty values become "--", so these two cells show a dash
                                // rather than a blank.
                                DoorModelNameText = string.IsNullOrEmpty(minishop.project.roomType) ? "--" : minishop.project.roomType;//户型名称
                                ArchitectureTypeNameText = string.IsNullOrEmpty(minishop.project.propertyType) ? "--" : minishop.project.propertyType;//建筑类型名称
                            }
                            #endregion

                            // saleStatus and timeAwardDue are copied as they come.
                            NatureNameText = minishop.saleStatus;//性质名称
                            RewardOutTimeNameText = minishop.timeAwardDue;//奖励时限名称

                            #region 判断填写的奖励时限有没有过期
                            if (!string.IsNullOrEmpty(minishop.timeAwardDue))
                            {
                                // Today's date at midnight, made by formatting Now as a short date
                                // and parsing it back in the current culture.
                                DateTime currentDTime = DateTime.Parse(DateTime.Now.ToShortDateString());
                                // timeAwardDue is parsed with the current culture. Text it cannot
                                // read throws FormatException into the outer catch and stops the
                                // mapping.
                                DateTime dt = DateTime.Parse(minishop.timeAwardDue);
                                TimeSpan ts = dt.Subtract(currentDTime);
                                // A deadline one day after today gives TotalDays 1 and can show
                                // the row. A deadline of today gives 0 and hides it, as does any
                                // past date.
                                if (ts.TotalDays > 0)
                                {
                                    // A zero award hides the row even before the deadline.
                                    if (minishop.awardAmount == 0)
                                    {
                                        isRewardRewardOutLayout = false;
                                    }
                                    else
                                    {
                                        isRewardRewardOutLayout = true;
                                        // awardAmount 5000 gives "5000元".
                                        RewardNameText = minishop.awardAmount + "元";//奖励名称
                                    }
                                }
                                else
                                {
                                    isRewardRewardOutLayout = false;
                                }
                            }
                            #endregion

                            #region 户型数（className）
                            if (minishop.roomTypes != null)
                            {
                                // Counts every room type, even though only the first two are shown
                                // on this page.
                                DoorModelNumberText = "户型(" + minishop.roomTypes.Count + ")";
                            }
                            else
                            {
                                DoorModelNumberText = "户型(0)";
                            }
                            #endregion
                            #region 户型大图
                            // PreviewExpandSource may point at one of these collections, so
                            // clearing them also empties an open preview.
                            PreviewExpandSource_a.Clear();
                            PreviewExpandSource_b.Clear();
                            if (minishop.roomTypes != null && minishop.roomTypes.Count > 0)
                            {
                                // imageUrls is read without a null check, so a room type with a
                                // null list throws into the outer catch.
                                if (minishop.roomTypes[0].imageUrls.Count > 0)
                                {

                                    #region A户型预览图片
                                    // This appends. The A and B collections are created only in
                                    // the constructor and are emptied above before each load
                                    // adds to them.
                                    foreach (var villageAjpgAssets in minishop.roomTypes[0].imageUrls)
                                    {
                                        PreviewExpandSource_a.Add(
                                            new HouseTypeLargeImg { ImageUrl = new Uri(villageAjpgAssets) }
                                            );
                                    }
                                    // Two or more URLs raise isLablea. For example, 3 URLs give 3
                                    // items and a raised flag.
                                    if (PreviewExpandSource_a.Count > 1)
                                    {
                                        isLablea = true;
                                    }
                                    #endregion
                                }
                                // Room type B exists only when the list has at least two entries.
                                // A third or later room type is not shown here.
                                if (minishop.roomTypes.Count > 1)
                                {
                                    if (minishop.roomTypes[1].imageUrls.Count > 0)
                                    {
                                        #region B户型预览图片
                                        foreach (var villageBjpgAssets in minishop.roomTypes[1].imageUrls)
                                        {
                                            PreviewExpandSource_b.Add(
                                                new HouseTypeLargeImg { ImageUrl = new Uri(villageBjpgAssets) }
                                                );
                                        }
                                        if (PreviewExpandSource_b.Count > 1)
                                        {
                                            isLableb = true;
                                        }
                                        #endregion
                                    }
                                    // Uses the first URL only when it is non-empty. Otherwise the
                                    // B image becomes null.
                                    Image_bSoure = minishop.roomTypes[1].imageUrls.Count > 0 && !string.IsNullOrEmpty(minishop.roomTypes[1].imageUrls[0]) ? new Uri(minishop.roomTypes[1].imageUrls[0]) : null;
                                }
                                // Set after B but read from roomTypes[0], with the same fallback
                                // to null.
                                Image_aSoure = minishop.roomTypes[0].imageUrls.Count > 0 && !string.IsNullOrEmpty(minishop.roomTypes[0].imageUrls[0]) ? new Uri(minishop.roomTypes[0].imageUrls[0]) : null;//第一张户型图
                                DorrMode_AText = minishop.roomTypes[0].roomName + "户型";//户型A名称
                                DorrMode_AStateText = minishop.roomTypes[0].status;//户型A状态
                                // Fields are concatenated as they come, so 2, 1 and 1 give
                                // "2室1厅1卫".
                                DorrMode_ANameText = minishop.roomTypes[0].roomTypeNum + "室" + minishop.roomTypes[0].living + "厅" + minishop.roomTypes[0].bath + "卫";//户型A名称
                                DorrMode_ANumberText = minishop.roomTypes[0].totalArea + "m²";//户型A描述
                                if (minishop.roomTypes.Count > 1)
                                {
                                    DorrMode_BText = minishop.roomTypes[1].roomName + "户型";//户型B名称
                                    DorrMode_BStateText = minishop.roomTypes[1].status;//户型B状态
                                    DorrMode_BNameText = minishop.roomTypes[1].roomTypeNum + "室" + minishop.roomTypes[1].living + "厅" + minishop.roomTypes[1].bath + "卫";//户型B名称
                                    DorrMode_BNumberText = minishop.roomTypes[1].totalArea + "m²";//户型B描述
                                }
                            }
                            #endregion
                            // title wins when it is neither null nor "". Whitespace-only text
                            // counts as a title here.
                            if (minishop.title != null && minishop.title != "")
                            {
                                TitleNameText = minishop.title;//标题
                            }
                            else
                            {
                                TitleNameText = minishop.name;//标题
                            }
                            // A null name or businessCircle concatenates as empty text, for
                            // example "X-[]".
                            TitleName_AreaText = minishop.name + "-[" + minishop.businessCircle + "]";//标题所属区域
                            ResidentialLableText = minishop.propertyType;//住宅类型
                           #region 住宅类型类型颜色
                            try
                            {
                                // The checks run one after another on the trimmed value. Blank and
                                // "住宅" share a colour, "商铺", "写字楼" and "别墅" each get their own,
                                // and any other value keeps the previous colour.
                                if (minishop.propertyType.Trim() == "")
                                {
                                    ResidentialLableTextColor = Color.FromHex("#16d998");
                                }
                                if (minishop.propertyType.Trim() == "住宅")
                                {
                                    ResidentialLableTextColor = Color.FromHex("#16d998");
                                }
                                if (minishop.propertyType.Trim()== "商铺")
                                {
                                    ResidentialLableTextColor = Color.FromHex("#ffa509");
                                }
                                if (minishop.propertyType.Trim() == "写字楼")
                                {
                                    ResidentialLableTextColor = Color.FromHex("#58c1fc");
                                }
                                if (minishop.propertyType.Trim() == "别墅")
                                {
                                    ResidentialLableTextColor = Color.FromHex("#9f7be7");
                                }
                            }
                            catch
                            {
                                // Reached when propertyType is null, because Trim then throws. The
                                // colour falls back to the one used for "写字楼".
                                ResidentialLableTextColor = Color.FromHex("#58c1fc");
                            }
                            #endregion
                            // totalPrice 320 gives "320万".
                            PriceText = minishop.totalPrice + "万";//总价格
                            RoomText = minishop.roomType;//户型
                            AreaText = minishop.totalArea + "m²";//面积
                            // A unitPrice of 0 is treated as having no price.
                            if (minishop.unitPrice != 0)
                            {
                                AveragePriceNumberText = minishop.unitPrice + "元/m²";//均价数量
                            }
                            else
                            {
                                AveragePriceNumberText = "暂无价格";//均价数量
                            }
                            // Copied without the "--" fallback used for the project fields.
                            PropertyTypeNameText = minishop.propertyType;//物业用途名称
                            DecorateNameText = minishop.decorationType;//装饰名称
                            BuildTypeNameText = minishop.architectType;//建筑类型名称
                            TowardNameText = minishop.toward;//朝向名称
                            FloorNameText = minishop.floor;//楼层名称

                            // A yearLimit of 0 means no term and is shown as "--".
                            if (minishop.yearLimit != 0)
                            {
                                PropertyRightsNameText = minishop.yearLimit + "年";//产权名称
                            }
                            else
                            {
                                PropertyRightsNameText = "--";
                            }
                            #region 标签区
                            // Tags fill up to four fixed slots in order. A slot whose tag is the
                            // empty string is hidden. Every slot is hidden first, so an empty
                            // list leaves them all hidden. A null element is not equal to
                            // "", so its slot is shown with null text.
                            if (minishop.tags != null)
                            {
                                IsVisibleSubwayNearLable = false;
                                IsVisibleCarportLable = false;
                                IsVisibleSchoolNearLable = false;
                                IsVisibleFourthLabel = false;
                                // With exactly one tag, slot one shows tags[0] unless it is "".
                                // For example, ["近地铁"] shows one tag and hides the other three
                                // slots.
                                if (minishop.tags.Count == 1)
                                {
                                    if (minishop.tags[0] != "")
                                    {
                                        IsVisibleSubwayNearLable = true;
                                        SubwayNearLableText = minishop.tags[0];//第一标签
                                    }
                                    else
                                    {
                                        IsVisibleSubwayNearLable = false;
                                    }
                                    IsVisibleCarportLable = false;
                                    IsVisibleSchoolNearLable = false;
                                }

                                // The fourth slot is shown only when there are four or more tags.
                                // With one to three tags it stays hidden and keeps its earlier
                                // text.
                                if (minishop.tags.Count == 2)
                                {
                                    if (minishop.tags[0] != "")
                                    {
                                        IsVisibleSubwayNearLable = true;
                                        SubwayNearLableText = minishop.tags[0];//第一标签
                                    }
                                    else
                                    {
                                        IsVisibleSubwayNearLable = false;
                                    }
                                    if (minishop.tags[1] != "")
                                    {
                                        IsVisibleCarportLable = true;
                                        CarportLableText = minishop.tags[1];//车位
                                    }
                                    else
                                    {
                                        IsVisibleCarportLable = false;
                                    }
                                    IsVisibleSchoolNearLable = false;
                                }
                                // Three tags fill slots one to three, and each slot is hidden when
                                // its tag is "".
                                if (minishop.tags.Count == 3)
                                {
                                    if (minishop.tags[0] != "")
                                    {
                                        IsVisibleSubwayNearLable = true;
                                        SubwayNearLableText = minishop.tags[0];//第一标签
                                    }
                                    else
                                    {
                                        IsVisibleSubwayNearLable = false;
                                    }
                                    if (minishop.tags[1] != "")
                                    {
                                        IsVisibleCarportLable = true;
                                        CarportLableText = minishop.tags[1];//车位
                                    }
                                    else
                                    {
                                        IsVisibleCarportLable = false;
                                    }
                                    if (minishop.tags[2] != "")
                                    {
                                        IsVisibleSchoolNearLable = true;
                                        SchoolNearLableText = minishop.tags[2];//学校
                                    }
                                    else
                                    {
                                        IsVisibleSchoolNearLable = false;
                                    }
                                }

                                // Four or more tags fill all four slots from tags[0] to tags[3]. A
                                // fifth or sixth tag is never shown.
                                if (minishop.tags.Count == 4 || minishop.tags.Count > 4)
                                {
                                    if (minishop.tags[0] != "")
                                    {
                                        IsVisibleSubwayNearLable = true;
                                        SubwayNearLableText = minishop.tags[0];//第一标签
                                    }
                                    else
                                    {
                                        IsVisibleSubwayNearLable = false;
                                    }
                                    if (minishop.tags[1] != "")
                                    {
                                        IsVisibleCarportLable = true;
                                        CarportLableText = minishop.tags[1];//车位
                                    }
                                    else
                                    {
                                        IsVisibleCarportLable = false;
                                    }
                                    if (minishop.tags[2] != "")
                                    {
                                        IsVisibleSchoolNearLable = true;
                                        SchoolNearLableText = minishop.tags[2];//学校
                                    }
                                    else
                                    {
                                        IsVisibleSchoolNearLable = false;
                                    }
                                    if (minishop.tags[3] != "")
                                    {
                                        IsVisibleFourthLabel = true;
                                        FourthLabelText = minishop.tags[3];//第四标签
                                    }
                                    else
                                    {
                                        IsVisibleFourthLabel = false;
                                    }
                                }
                            }
                            else
                            {
                                // A null tags list hides all four slots but leaves their old
                                // texts.
                                IsVisibleSubwayNearLable = false;
                                IsVisibleCarportLable = false;
                                IsVisibleSchoolNearLable = false;
                                IsVisibleFourthLabel = false;
                            }

                            #endregion

                            #region 选项
                            // A non-empty description opens the property section with the full
                            // text. isAllContext and the arrow icon keep their state from before.
                            if (minishop.description != null && minishop.description != "")
                            {
                                //物业详情
                                PALayoutIsVisible = true;
                                isContext = true;
                                PropertyDescriptionContextText = minishop.description;
                            }
                            else
                            {
                                // With no description the text is emptied and the section hidden.
                                // isContext is left as it was.
                                PropertyDescriptionContextText = "";
                                PALayoutIsVisible = false;
                                isDescription = false;
                            }

                            // A blank selling point leaves the previous text. No visibility flag
                            // depends on it.
                            if (minishop.sellingPoint != null && minishop.sellingPoint.Trim() != "")
                            {
                                KeySellingPointContentText = minishop.sellingPoint;
                            }
                            // Because of Trim, whitespace-only traffic counts as empty.
                            if (minishop.traffic != null && minishop.traffic.Trim() != "")
                            {
                                PositionContentText = minishop.traffic;
                                isPosition = true;
                                isPositionContent = true;
                            }
                            else
                            {
                                // These start true in the constructor and are cleared here. A
                                // reload that later finds traffic text sets them back. The
                                // fittings pair below works the same way.
                                isPosition = false;
                                isPositionContent = false;
                            }
                            // The same rule applies to the surroundings text, which drives the
                            // fittings pair.
                            if (minishop.around != null && minishop.around.Trim() != "")
                            {
                                FittingsContentText = minishop.around;
                                isFittings = true;
                                isFittingsContent = true;
                            }
                            else
                            {
                                isFittings = false;
                                isFittingsContent = false;
                            }
                            #endregion
                        }
                    }
                }
                catch (Exception)
                {
                    // Failures only hide the busy indicator. No message is shown to the user.
                    HideBusyIndicator();
                }
            };
            // Awaiting the lambda makes GetDetailsInfo finish only after the mapping. The
            // indicator task keeps running on its own.
            await task(); //调用发送reques
        }
        #region 物业简介
        private void GoProjectIntroduction()
        {
            // Passes minishop as it is now: the empty placeholder before a load, or null after a
            // load that returned null.
            CoreMethods.PushPageModel<ProjectIntroductionPageModel>(minishop);
        }
        #endregion

        #region 5张banner大图去户型大图页面
        private void GoLargeImagePage(object item)
        {
            // The page gets the whole banner list, not just the tapped banner, together with
            // currentText.
            LargeImage largeImage = new LargeImage();//大图
            largeImage.BannerList = BannerList;
            largeImage.IsNew = true;
            largeImage.currentText = currentText;
            CoreMethods.PushPageModel<PhonoBrowserPageModel>(largeImage);
        }
        #endregion

        #region 去全部户型页面
        /// <summary>
        /// 去全部户型页面
        /// </summary>
        public void GoAllLayout()
        {
            // An empty list is sent when there is no listing or no room types, so the target page
            // does not receive null.
            List<RoomTypesItem> roomTypesItems = new List<RoomTypesItem>();
            if (minishop!=null&& minishop.roomTypes!=null)
            {
                roomTypesItems = minishop.roomTypes;
            }
            CoreMethods.PushPageModel<AllLayoutPageModel>(roomTypesItems);
        }
        #endregion

        #region 去楼盘动态
        /// <summary>
        /// 去楼盘动态
        /// </summary>
        public void GoHImageAndLabel()
        {
            // 0 is sent when there is no listing or sourceId is null.
            int mnewsid = 0;
            if (minishop!=null&& minishop.sourceId!=null)
            {
                // int.Parse throws FormatException for a non-numeric sourceId, and nothing here
                // catches it.
                mnewsid = int.Parse(minishop.sourceId);
            }
            PushPageModelUtil.GetInstance().NewHouseDetailPageModel(this, new NewHouseData(mnewsid), false);
        }
        #endregion

        /// <summary>
        /// 物业详情－全部内容
        /// </summary>
        public void AllContext()
        {
            // Toggles the description between the full text and a 77-character cut. A null listing
            // or description does nothing.
            if (minishop != null)
            {
                if (minishop.description != null)
                {
                    // Descriptions shorter than 77 characters are already shown whole by the load,
                    // and taps leave them unchanged.
                    if (minishop.description.Length >= 77)
                    {
                        // The assignment flips isAllContext first and then tests the new value.
                        // False becomes true and shows the full text, and the next tap turns it
                        // false and cuts the text. Setting it again inside each branch changes
                        // nothing because the setter ignores equal values.
                        if (isAllContext = !isAllContext)
                        {
                            isAllContext = true;
                            PropertyDescriptionContextText = minishop.description;
                            AllContextImageSource = "PackUp.png";
                        }
                        else
                        {
                            isAllContext = false;
                            // Shows the first 77 characters plus "...". A 100-character
                            // description shows 80 characters, and one of exactly 77 shows all 77
                            // plus the dots.
                            PropertyDescriptionContextText = minishop.description.Substring(0, 77) + "...";
                            AllContextImageSource = "pullImgV.png";
                        }
                    }
                }
            }
        }
        #region 选项
        /// <summary>
        /// 删除
        /// </summary>
        public async void Delete()
        {
            // Runs in order: network check, confirmation dialog, delete call, then either an error
            // alert or a tracked event and a pop back to the list.
            bool exits = await CheckNetWork(true);
            if (exits)
            {
                // Declining the dialog ends the method with the panel still open.
                bool confirmed = await CoreMethods.DisplayAlert("", "确定删除这条数据？", "确定", "取消");
                if (confirmed)
                {
                    var result = await _MiniShopMeService.DeleteList(id_context.id);//删除
                    // The panel closes once the call returns, whether the delete worked or not.
                    Edit_Delete_IsVisible = false;
                    // On failure the service's ErrorMessage is shown and the page stays open.
                    if (!result.isSuccessfulDelete)
                    {
                        await CoreMethods.DisplayAlert("", result.ErrorMessage, "确定");
                        return;
                    }
                    //返回刷新
                    MiniShopReturn minishopreturn = new MiniShopReturn();
                    // This is the same return object Return sends, so the previous page gets the
                    // same data either way.
                    minishopreturn.Index = 1;
                    //删除统计
                    Dictionary<string, string> delete = new Dictionary<string, string>();
                    delete.Add("房源编号ID", id_context.id.ToString());
                    // Records an analytics event keyed by the listing id before leaving.
                    UmengAnalytics.TrackEvent("我的微店-列表页删除", delete);
                    CoreMethods.PopPageModel(minishopreturn);
                }
            }
        }
        /// <summary>
        /// 返回上一页刷新   
        /// </summary>
        public void Return()
        {
            // Pops with a MiniShopReturn even when nothing changed, so the previous page receives
            // non-null data on this path too.
            MiniShopReturn minishopreturn = new MiniShopReturn();
            minishopreturn.Index = 1;
            CoreMethods.PopPageModel(minishopreturn);
        }

        /// <summary>
        /// More
        /// </summary>
        public void More()
        {
            Edit_Delete_IsVisible = true;
        }
        /// <summary>
        /// 透明boxview点击事件
        /// </summary>
        public void TransparentBoxView()
        {
            // Tapping outside the panel closes it.
            Edit_Delete_IsVisible = false;
        }
        /// <summary>
        /// Whole
        /// </summary>
        public void Whole()
        {
            // Closes the panel the same way TransparentBoxView does.
            Edit_Delete_IsVisible = false;
        }

        /// <summary>
        /// 去编辑
        /// </summary>
        public void GoEdit()
        {
            // Without a listing nothing happens, and the panel stays open.
            if (minishop == null) return;
            // PropertyDescription sets this same flag to true on the same object before pushing
            // it.
            id_context.is_details = false;
            // minishopid carries the listing, the room-type name shown here and the id to the edit
            // page.
            minishopid.minishopdetails = minishop;
            minishopid.houseType = DoorModelNameText;
            minishopid.id = id_context.id;
            // A propertyType of "住宅" gives "住宅 —— 买卖".
            minishopid._logo = minishop.propertyType + " —— " + "买卖";
            minishopid.minishopdetails.description = minishop.description;
            #region 友盟
            Dictionary<string, string> goedits = new Dictionary<string, string>();
            goedits.Add("房源编号ID", minishopid.id.ToString());
            // The edit action is tracked with the listing id.
            UmengAnalytics.TrackEvent("我的微店-详情页编辑", goedits);
            #endregion
            // When the edit page pops back with data, ReverseInit reloads this listing.
            CoreMethods.PushPageModel<MiniShopEditNewHousePageModel>(minishopid);
            // The push is not awaited, so the panel closes while the new page is being pushed.
            Edit_Delete_IsVisible = false;
        }
        #endregion

        #region 物业详情

        /// <summary>
        /// 物业详情
        /// </summary>
        public void PropertyDescription()
        {
            // Passes the description as currently shown, which is the 77-character cut when
            // AllContext has collapsed it.
            id_context.context = PropertyDescriptionContextText;
            id_context.is_details = true;
            CoreMethods.PushPageModel<HousingDescribePageModel>(id_context);
        }
        #endregion

        #region 小区简介
        /// <summary>
        /// 小区简介
        /// </summary>
        public void CommunityProfile()
        {
            if (minishop!=null)
            {
                // Sends project, which may be null if the listing has none.
                CoreMethods.PushPageModel<NewCommunityProfilePageModel>(minishop.project);
            }
        }
        #endregion

        #region 图标和文本命令
        /// <summary>
        /// 分享
        /// </summary>
        public async void Share()
        {
            //联网情况
            bool exits = await CheckNetWork(true);
            // Without network nothing happens. A null permission result also does nothing.
            if (exits)
            {
                //获取分享布尔
                ShareBool bools = await _MiniShopMeService.GetIsSharBool();
                if (bools != null)
                {
                    // A true result opens the popup and its grey cover, and false shows a toast.
                    if (bools.IsShareBool == true)
                    {
                        /*true 有分享权限*/
                        isAshesShadow = true;//是否是灰白覆盖
                        isBouncedLayout = true;//是否显示弹出布局
                    }
                    else
                    {
                        /*false 没有权限*/
                        ShowToactIndicator("您没有分享权限!");
                    }
                }
            }
        }

        /// <summary>
        /// 确定按钮
        /// </summary>
        private async void Confirm()
        {
            //联网情况
            bool exits = await CheckNetWork(true);
            // Rechecks network and fetches the permission object again before closing the popup.
            if (exits)
            {
                //获取分享布尔
                ShareBool bools = await _MiniShopMeService.GetIsSharBool();
                // Only a network failure, a null permission result or a null listing keeps the
                // popup open. The IsShareBool value itself is not read here.
                if (bools != null && minishop != null)
                {
                    isAshesShadow = false;//是否是灰白覆盖
                    isBouncedLayout = false;//是否显示弹出布局

                    //微店分享统计
                    Dictionary<string, string> xiajia = new Dictionary<string, string>();
                    xiajia.Add("房源编号ID", id_context.id.ToString());
                    // Tracks the share button with the listing id.
                    UmengAnalytics.TrackEvent("我的微店-详情页分享按钮", xiajia);
                }
            }
        }
        /// <summary>
        /// 取消按钮
        /// </summary>
        private void Cancel()
        {
            // Closes the popup and cover without calling the service.
            isAshesShadow = false;//是否是灰白覆盖
            isBouncedLayout = false;//是否显示弹出布局
        }

        /// <summary>
        /// 预览
        /// </summary>
        public async void Preview()
        {
            //联网情况
            bool exits = await CheckNetWork(true);
            // Uses the same network and permission gate as Share.
            if (exits)
            {
                //获取分享布尔
                ShareBool bools = await _MiniShopMeService.GetIsSharBool();
                if (bools != null)
                {
                    // With permission, the page is pushed only when sharableUrl is non-null.
                    // Otherwise nothing happens.
                    if (bools.IsShareBool == true)
                    {
                        /*true 有分享权限*/
                        if (minishop != null && minishop.sharableUrl != null)
                        {
                            CoreMethods.PushPageModel<MiniShopDetailsPreviewPageModel>(minishop);
                        }
                    }
                    else
                    {
                        /*false 没有权限*/
                        ShowToactIndicator("您没有预览权限!");
                    }
                }
            }
        }
        #endregion

        #region 户型大图
        /// <summary>
        /// A户型图片
        /// </summary>
        private void ImageaSoure()
        {
            // Closes the edit/delete panel before opening the preview overlay.
            Edit_Delete_IsVisible = false;
            // With no A images the overlay keeps the list from an earlier tap, which may be the B
            // images.
            if (PreviewExpandSource_a.Count > 0)
            {
                PreviewExpandSource = PreviewExpandSource_a;
            }
            // The texts are copied from the A fields set by the last load.
            _DoorModelText = DorrMode_AText;
            StateText = DorrMode_AStateText;
            // toward is read from the listing itself, because no field caches it.
            if (minishop != null && minishop.roomTypes != null && minishop.roomTypes.Count > 0)
            {
                TowardText = minishop.roomTypes[0].toward;
            }
            HouseDescribeText = DorrMode_ANameText + "," + DorrMode_ANumberText;
            isCover = true;
            isPreviewLayoutExpandLine = true;
        }

        /// <summary>
        /// B户型图片
        /// </summary>
        private void ImagebSoure()
        {
            // Mirrors ImageaSoure for room type B. With fewer than two room types, the B texts are
            // whatever an earlier load left, or null.
            Edit_Delete_IsVisible = false;
            if (PreviewExpandSource_b.Count > 0)
            {
                PreviewExpandSource = PreviewExpandSource_b;
            }
            _DoorModelText = DorrMode_BText;
            StateText = DorrMode_BStateText;
            // The Count > 1 check keeps index 1 in range. Without a second room type, TowardText
            // keeps its earlier value.
            if (minishop != null && minishop.roomTypes != null && minishop.roomTypes.Count > 1)
            {
                TowardText = minishop.roomTypes[1].toward;
            }
            HouseDescribeText = DorrMode_BNameText + "," + DorrMode_BNumberText;
            isCover = true;
            isPreviewLayoutExpandLine = true;
        }
        /// <summary>
        /// X按钮点击命令
        /// </summary>
        private void shutDown()
        {
            // Hides the overlay. PreviewExpandSource and the texts stay for the next tap.
            isCover = false;
            isPreviewLayoutExpandLine = false;
        }
        #endregion
    }
}
