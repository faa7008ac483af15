/*
 * Builds in code a page that shows one user's mini-shop: a custom header with avatar, name, phone
 * and visit count, a three-tab bar over three house lists, an empty-list panel, a share/preview
 * bar, and a warning dialog over a grey shade. The constructor reads the screen size, InitCtrls
 * creates every control with name-based bindings and tap commands, and SetLayouts stacks them into
 * one grid that becomes the page content. All data, visibility flags and commands come from the
 * MiniShopMePageModel binding context. List scrolling calls that page model's paging methods with
 * a page number worked out from the item count, and row taps pass the tapped item's Id to its
 * detail methods. ScreenH and ScreenW are read once, and the list, panel and dialog sizes are
 * derived from them at build time.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;
using FreshMvvm;
using FenviVex.PageModels.MiniShop;
using FenviVex.PageModels;
using FenviVex.Common;
using System.Linq;
using FFImageLoading.Forms;
using FFImageLoading.Transformations;

namespace FenviVex.Pages.MiniShop
{
    /// <summary>
    /// Page for the agent's own mini-shop, built entirely in code. Each control is exposed as a
    /// property that raises change notification. Data and commands come from MiniShopMePageModel
    /// through bindings by property name, so renaming a page model property breaks its binding
    /// without a compile error.
    /// </summary>
    public class MiniShopMePage : BaseContentPage
    {
        #region NavigationBar
        #region 返回Image
        /// <summary>
        /// The back icon sits in the left column of the custom title bar. Its tap recognizer runs
        /// ReturnCommand from the binding context.
        /// </summary>
        private Image _Return;
        public Image Return
        {
            get { return _Return; }
            set
            {
                // Assigning the same instance again is ignored, so no redundant change
                // notification is raised. The same pattern is repeated for every control property
                // below.
                if (object.Equals(_Return, value))
                    return;
                _Return = value;
                OnPropertyChanged("Return");
            }
        }
        #endregion
        #region 标题Label
        /// <summary>
        /// This is the fixed title text in the middle column of TitleGrid. It has no binding, so it
        /// always shows the text set in InitCtrls.
        /// </summary>
        private Label _MyMiniShop;
        public Label MyMiniShop
        {
            get { return _MyMiniShop; }
            set
            {
                if (object.Equals(_MyMiniShop, value))
                    return;
                _MyMiniShop = value;
                OnPropertyChanged("MyMiniShop");
            }
        }
        #endregion
        #region 消息Image
        /// <summary>
        /// This is the message icon in the right column of TitleGrid. Its tap runs
        /// NewsMessageCommand, and RedPoint is placed in the same grid cell on top of it.
        /// </summary>
        private Image _Message;
        public Image Message
        {
            get { return _Message; }
            set
            {
                if (object.Equals(_Message, value))
                    return;
                _Message = value;
                OnPropertyChanged("Message");
            }
        }
        #endregion
        #region 小红点
        /// <summary>
        /// This is a 5x5 circular dot over the message icon. Its visibility is bound to
        /// IsVisibleRedPoint, so only the page model decides when it shows.
        /// </summary>
        private CachedImage _RedPoint;
        public CachedImage RedPoint
        {
            get { return _RedPoint; }
            set
            {
                if (object.Equals(_RedPoint, value))
                    return;
                _RedPoint = value;
                OnPropertyChanged("RedPoint");
            }
        }
        #endregion
        #region 标题视图Grid
        /// <summary>
        /// A three-column grid holding the back icon, the title, the message icon and its dot.
        /// TitleStackLayout wraps it and adds 15 of bottom padding.
        /// </summary>
        private Grid _TitleGrid;
        public Grid TitleGrid
        {
            get { return _TitleGrid; }
            set
            {
                if (object.Equals(_TitleGrid, value))
                    return;
                _TitleGrid = value;
                OnPropertyChanged("TitleGrid");
            }
        }
        #endregion
        #region 标题视图StackLayout
        /// <summary>
        /// It wraps TitleGrid and is the first child of navigation, placed above
        /// PersonalDataLayout.
        /// </summary>
        private StackLayout _TitleStackLayout;
        public StackLayout TitleStackLayout
        {
            get { return _TitleStackLayout; }
            set
            {
                if (object.Equals(_TitleStackLayout, value))
                    return;
                _TitleStackLayout = value;
                OnPropertyChanged("TitleStackLayout");
            }
        }
        #endregion
        #endregion

        #region 头像部分
        #region 头像
        /// <summary>
        /// This is the round avatar at the left of PersonalDataLayout. Its image source is bound to
        /// CachedImageSource, and it has no source of its own.
        /// </summary>
        private CachedImage _Cached;
        public CachedImage Cached
        {
            get { return _Cached; }
            set
            {
                if (object.Equals(_Cached, value))
                    return;
                _Cached = value;
                OnPropertyChanged("Cached");
            }
        }
        #endregion
        #region 头像布局
        private StackLayout _CachedLayout;
        public StackLayout CachedLayout
        {
            get { return _CachedLayout; }
            set
            {
                if (object.Equals(_CachedLayout, value))
                    return;
                _CachedLayout = value;
                OnPropertyChanged("CachedLayout");
            }
        }

        #endregion
        #region 用户姓名
        /// <summary>
        /// The user's name is the first element of FirstRow and is bound to TextName. NoWrap keeps
        /// it on one line, so a long name is cut off rather than pushing the badge onto a second
        /// line.
        /// </summary>
        private Label _Name;
        public Label Name
        {
            get { return _Name; }
            set
            {
                if (object.Equals(_Name, value))
                    return;
                _Name = value;
                OnPropertyChanged("Name");
            }
        }
        #endregion
        #region 是否为认证经纪人
        /// <summary>
        /// A badge next to the name in FirstRow, with a fixed 65x17 request and a copper
        /// background. Its text is bound to IdentityLableText.
        /// </summary>
        private Label _IdentityLable;
        public Label IdentityLable
        {
            get { return _IdentityLable; }
            set
            {
                if (object.Equals(_IdentityLable, value))
                    return;
                _IdentityLable = value;
                OnPropertyChanged("IdentityLable");
            }
        }
        #endregion
        #region 访问量
        /// <summary>
        /// The caption in front of AccessNumber in SecondRow. Because it fills and expands with
        /// end-aligned text, the spare width of the row goes to it, which moves the caption and the
        /// number to the right edge, away from Phone.
        /// </summary>
        private Label _Access;
        public Label Access
        {
            get { return _Access; }
            set
            {
                if (object.Equals(_Access, value))
                    return;
                _Access = value;
                OnPropertyChanged("Access");
            }
        }
        #endregion
        #region 访问人数
        /// <summary>
        /// The visit count, bound to TextAccessNumber, is the last child of SecondRow and sits at
        /// its right end.
        /// </summary>
        private Label _AccessNumber;
        public Label AccessNumber
        {
            get { return _AccessNumber; }
            set
            {
                if (object.Equals(_AccessNumber, value))
                    return;
                _AccessNumber = value;
                OnPropertyChanged("AccessNumber");
            }
        }
        #endregion
        #region 用户名和用户电话所在的行
        /// <summary>
        /// A horizontal row holding the name and the badge. It is the first of the three rows in
        /// HeadPortraitRight.
        /// </summary>
        private StackLayout _FirstRow;
        public StackLayout FirstRow
        {
            get { return _FirstRow; }
            set
            {
                if (object.Equals(_FirstRow, value))
                    return;
                _FirstRow = value;
                OnPropertyChanged("FirstRow");
            }
        }
        #endregion
        #region 用户电话
        /// <summary>
        /// The phone text, bound to TextPhone, is the first child of SecondRow. Its 12-pt font is
        /// not changed by any of the device branches.
        /// </summary>
        private Label _Phone;
        public Label Phone
        {
            get { return _Phone; }
            set
            {
                if (object.Equals(_Phone, value))
                    return;
                _Phone = value;
                OnPropertyChanged("Phone");
            }
        }
        #endregion
        #region 总访问量
        private Label _AccessPeople;
        public Label AccessPeople
        {
            get { return _AccessPeople; }
            set
            {
                if (object.Equals(_AccessPeople, value))
                    return;
                _AccessPeople = value;
                OnPropertyChanged("AccessPeople");
            }
        }
        #endregion
        #region 总访问人数
        private Label _AccessPeopleNumber;
        public Label AccessPeopleNumber
        {
            get { return _AccessPeopleNumber; }
            set
            {
                if (object.Equals(_AccessPeopleNumber, value))
                    return;
                _AccessPeopleNumber = value;
                OnPropertyChanged("AccessPeopleNumber");
            }
        }
        #endregion
        #region 介绍语和访问详情的第二行
        /// <summary>
        /// A horizontal row of phone, visit caption and visit count. It is the middle row of
        /// HeadPortraitRight.
        /// </summary>
        private StackLayout _SecondRow;
        public StackLayout SecondRow
        {
            get { return _SecondRow; }
            set
            {
                if (object.Equals(_SecondRow, value))
                    return;
                _SecondRow = value;
                OnPropertyChanged("SecondRow");
            }
        }
        #endregion
        #region 点击设置详情Label
        /// <summary>
        /// The intro text at the start of ThirdRow. A tap on it runs GoIntroduceCommand.
        /// </summary>
        private Label _SetUp;
        public Label SetUp
        {
            get { return _SetUp; }
            set
            {
                if (object.Equals(_SetUp, value))
                    return;
                _SetUp = value;
                OnPropertyChanged("SetUp");
            }
        }
        #endregion
        #region 编辑Image
        /// <summary>
        /// A 16x16 pen icon placed right after the intro text in ThirdRow. It runs the same command
        /// as the text.
        /// </summary>
        private Image _EditSetUp;
        public Image EditSetUp
        {
            get { return _EditSetUp; }
            set
            {
                if (object.Equals(_EditSetUp, value))
                    return;
                _EditSetUp = value;
                OnPropertyChanged("EditSetUp");
            }
        }
        #endregion
        #region 查看访问详情Label
        /// <summary>
        /// An orange link at the right end of ThirdRow. Its tap runs AccessDetailsCommand, and its
        /// width is set per device at the end of InitCtrls.
        /// </summary>
        private Label _AccessDetails;
        public Label AccessDetails
        {
            get { return _AccessDetails; }
            set
            {
                if (object.Equals(_AccessDetails, value))
                    return;
                _AccessDetails = value;
                OnPropertyChanged("AccessDetails");
            }
        }
        #endregion
        #region 大介绍语Label
        /// <summary>
        /// Although the region is named for a label, this is the horizontal row of intro text, edit
        /// icon and details link, and the last row of HeadPortraitRight.
        /// </summary>
        private StackLayout _ThirdRow;
        public StackLayout ThirdRow
        {
            get { return _ThirdRow; }
            set
            {
                if (object.Equals(_ThirdRow, value))
                    return;
                _ThirdRow = value;
                OnPropertyChanged("ThirdRow");
            }
        }
        #endregion
        #region 头像右边整体布局
        /// <summary>
        /// A vertical stack of FirstRow, SecondRow and ThirdRow, placed to the right of the avatar
        /// in PersonalDataLayout.
        /// </summary>
        private StackLayout _HeadPortraitRight;
        public StackLayout HeadPortraitRight
        {
            get { return _HeadPortraitRight; }
            set
            {
                if (object.Equals(_HeadPortraitRight, value))
                    return;
                _HeadPortraitRight = value;
                OnPropertyChanged("HeadPortraitRight");
            }
        }
        #endregion
        #region 个人信息总布局
        /// <summary>
        /// A horizontal pair of the avatar and the text stack. It is the second child of
        /// navigation, below the title bar.
        /// </summary>
        private StackLayout _PersonalDataLayout;
        public StackLayout PersonalDataLayout
        {
            get { return _PersonalDataLayout; }
            set
            {
                if (object.Equals(_PersonalDataLayout, value))
                    return;
                _PersonalDataLayout = value;
                OnPropertyChanged("PersonalDataLayout");
            }
        }
        #endregion
        #region 背景Image
        /// <summary>
        /// The header background picture. It shares one cell of _navigation with the header content
        /// and is added before it, so it lies underneath.
        /// </summary>
        private Image _Background;
        public Image Background
        {
            get { return _Background; }
            set
            {
                if (object.Equals(_Background, value))
                    return;
                _Background = value;
                OnPropertyChanged("Background");
            }
        }
        #endregion
        #region 整体背景布局
        /// <summary>
        /// The public property named navigation is backed by _navigationLayout and raises its
        /// change under the name navigation. It stacks the title bar and the personal data. Its
        /// padding and vertical option differ between iOS and other platforms.
        /// </summary>
        private StackLayout _navigationLayout;
        public StackLayout navigation
        {
            get { return _navigationLayout; }
            set
            {
                if (object.Equals(_navigationLayout, value))
                    return;
                _navigationLayout = value;
                OnPropertyChanged("navigation");
            }
        }
        #endregion
        #region 用户布局
        /// <summary>
        /// This private grid layers Background under navigation, with a height request of 165. Its
        /// backing field has two underscores, and its change notification uses the name
        /// _navigation.
        /// </summary>
        private Grid __navigation;
        private Grid _navigation
        {
            get { return __navigation; }
            set
            {
                if (object.Equals(__navigation, value))
                    return;
                __navigation = value;
                OnPropertyChanged("_navigation");
            }
        }
        #endregion
        #endregion

        #region 导航条部分
        #region 二手房顶部菜单栏
        /// <summary>
        /// The first tab caption. Its text and its colour are bound, and a tap runs
        /// SecondhandCommand.
        /// </summary>
        private Label _SecondhandHouse;
        public Label SecondhandHouse
        {
            get { return _SecondhandHouse; }
            set
            {
                if (object.Equals(_SecondhandHouse, value))
                    return;
                _SecondhandHouse = value;
                OnPropertyChanged("SecondhandHouse");
            }
        }
        #endregion
        #region 出租房顶部菜单栏
        /// <summary>
        /// The middle tab caption, bound to RentHouseText and RentHouseTextColor. A tap runs
        /// RentCommand.
        /// </summary>
        private Label _RentHouse;
        public Label RentHouse
        {
            get { return _RentHouse; }
            set
            {
                if (object.Equals(_RentHouse, value))
                    return;
                _RentHouse = value;
                OnPropertyChanged("RentHouse");
            }
        }
        #endregion
        #region 新房顶部菜单栏
        /// <summary>
        /// The last tab caption, bound to NewsHouseText and NewsHouseTextColor. A tap runs
        /// NewsCommand.
        /// </summary>
        private Label _NewsHouse;
        public Label NewsHouse
        {
            get { return _NewsHouse; }
            set
            {
                if (object.Equals(_NewsHouse, value))
                    return;
                _NewsHouse = value;
                OnPropertyChanged("NewsHouse");
            }
        }
        #endregion
        #region 二手房顶部菜单栏布局
        /// <summary>
        /// A white cell that holds the first tab caption inside SwitchLayout.
        /// </summary>
        private StackLayout _Left;
        public StackLayout Left
        {
            get { return _Left; }
            set
            {
                if (object.Equals(_Left, value))
                    return;
                _Left = value;
                OnPropertyChanged("Left");
            }
        }
        #endregion
        #region 出租房顶部菜单栏布局
        /// <summary>
        /// A white cell that holds the middle tab caption inside SwitchLayout.
        /// </summary>
        private StackLayout _Center;
        public StackLayout Center
        {
            get { return _Center; }
            set
            {
                if (object.Equals(_Center, value))
                    return;
                _Center = value;
                OnPropertyChanged("Center");
            }
        }
        #endregion
        #region 新房顶部菜单栏布局
        /// <summary>
        /// A white cell that holds the last tab caption inside SwitchLayout.
        /// </summary>
        private StackLayout _Right;
        public StackLayout Right
        {
            get { return _Right; }
            set
            {
                if (object.Equals(_Right, value))
                    return;
                _Right = value;
                OnPropertyChanged("Right");
            }
        }
        #endregion
        #region 顶部切换菜单布局
        /// <summary>
        /// The 45-high tab bar, added to WholeLayout right after the header.
        /// </summary>
        private StackLayout _SwitchLayout;
        public StackLayout SwitchLayout
        {
            get { return _SwitchLayout; }
            set
            {
                if (object.Equals(_SwitchLayout, value))
                    return;
                _SwitchLayout = value;
                OnPropertyChanged("SwitchLayout");
            }
        }
        #endregion
        #endregion

        #region List部分
        #region 二手房列表
        /// <summary>
        /// The second-hand list. Its items, visibility, refresh command and refreshing flag are all
        /// bound to page model properties, and its taps and paging go through handlers in this
        /// class.
        /// </summary>
        private ListView _SecondhandHouseList;
        public ListView SecondhandHouseList
        {
            get { return _SecondhandHouseList; }
            set
            {
                if (object.Equals(_SecondhandHouseList, value))
                    return;
                _SecondhandHouseList = value;
                OnPropertyChanged("SecondhandHouseList");
            }
        }
        #endregion
        #region 出租房列表
        /// <summary>
        /// The rent list. It is wired like the second-hand list but uses the rent properties, the
        /// rent cell type and the rent handlers.
        /// </summary>
        private ListView _RentHouseList;
        public ListView RentHouseList
        {
            get { return _RentHouseList; }
            set
            {
                if (object.Equals(_RentHouseList, value))
                    return;
                _RentHouseList = value;
                OnPropertyChanged("RentHouseList");
            }
        }
        #endregion
        #region 新房列表
        /// <summary>
        /// The new-home list. It is wired like the others but uses the news properties, and its
        /// height request is 15 lower than theirs.
        /// </summary>
        private ListView _NewsHouseList;
        public ListView NewsHouseList
        {
            get { return _NewsHouseList; }
            set
            {
                if (object.Equals(_NewsHouseList, value))
                    return;
                _NewsHouseList = value;
                OnPropertyChanged("NewsHouseList");
            }
        }
        #endregion
        #endregion

        #region 房源为空
        #region 房源为空的图片
        /// <summary>
        /// The empty-state picture. Its size and margins are replaced per device at the end of
        /// InitCtrls.
        /// </summary>
        private Image _nullListImage;
        public Image nullListImage
        {
            get { return _nullListImage; }
            set
            {
                if (object.Equals(_nullListImage, value))
                    return;
                _nullListImage = value;
                OnPropertyChanged("nullListImage");
            }
        }
        #endregion
        #region 房源为空的文字
        /// <summary>
        /// The empty-state message, bound to nullListLabelText.
        /// </summary>
        private Label _nullListLabel;
        public Label nullListLabel
        {
            get { return _nullListLabel; }
            set
            {
                if (object.Equals(_nullListLabel, value))
                    return;
                _nullListLabel = value;
                OnPropertyChanged("nullListLabel");
            }
        }
        #endregion
        #region 文案提示
        /// <summary>
        /// The second hint line under the empty-state message, bound to nullListLabelTText.
        /// </summary>
        private Label _nullListLabelT;
        public Label nullListLabelT
        {
            get { return _nullListLabelT; }
            set
            {
                if (object.Equals(_nullListLabelT, value))
                    return;
                _nullListLabelT = value;
                OnPropertyChanged("nullListLabelT");
            }
        }
        #endregion
        #region 查看按钮
        /// <summary>
        /// A white label drawn as a button. It has no tap of its own, because the tap recognizer is
        /// on lookBtnLayout.
        /// </summary>
        private Label _lookBtn;
        public Label lookBtn
        {
            get { return _lookBtn; }
            set
            {
                if (object.Equals(_lookBtn, value))
                    return;
                _lookBtn = value;
                OnPropertyChanged("lookBtn");
            }
        }
        #endregion
        #region 查看按钮布局
        /// <summary>
        /// An orange frame around lookBtn that carries the tap for lookBtnCommand.
        /// </summary>
        private StackLayout _lookBtnLayout;
        public StackLayout lookBtnLayout
        {
            get { return _lookBtnLayout; }
            set
            {
                if (object.Equals(_lookBtnLayout, value))
                    return;
                _lookBtnLayout = value;
                OnPropertyChanged("lookBtnLayout");
            }
        }
        #endregion
        #region 没有房源布局
        /// <summary>
        /// The empty-state panel. It is added to WholeLayout after the three lists and is shown
        /// while isNullLayout is true.
        /// </summary>
        private StackLayout _nullLayout;
        public StackLayout nullLayout
        {
            get { return _nullLayout; }
            set
            {
                if (object.Equals(_nullLayout, value))
                    return;
                _nullLayout = value;
                OnPropertyChanged("nullLayout");
            }
        }
        #endregion
        #endregion

        #region 跳出界面布局
        #region 标题
        /// <summary>
        /// The white title text inside the orange band at the top of the warning dialog.
        /// </summary>
        private Label _BouncedTitle;
        public Label BouncedTitle
        {
            get { return _BouncedTitle; }
            set
            {
                if (object.Equals(_BouncedTitle, value))
                    return;
                _BouncedTitle = value;
                OnPropertyChanged("BouncedTitle");
            }
        }
        #endregion
        #region 标题布局
        /// <summary>
        /// The 45-high orange band that holds the dialog title. It is the first child of
        /// BouncedLayout.
        /// </summary>
        private StackLayout _BouncedTitleLayout;
        public StackLayout BouncedTitleLayout
        {
            get { return _BouncedTitleLayout; }
            set
            {
                if (object.Equals(_BouncedTitleLayout, value))
                    return;
                _BouncedTitleLayout = value;
                OnPropertyChanged("BouncedTitleLayout");
            }
        }
        #endregion
        #region 信息1
        /// <summary>
        /// The first paragraph of the warning. Its 30 top margin separates it from the title band.
        /// </summary>
        private Label _MessageOne;
        public Label MessageOne
        {
            get { return _MessageOne; }
            set
            {
                if (object.Equals(_MessageOne, value))
                    return;
                _MessageOne = value;
                OnPropertyChanged("MessageOne");
            }
        }
        #endregion
        #region 信息2
        /// <summary>
        /// The middle paragraph of the warning, with side margins only.
        /// </summary>
        private Label _MessageTwo;
        public Label MessageTwo
        {
            get { return _MessageTwo; }
            set
            {
                if (object.Equals(_MessageTwo, value))
                    return;
                _MessageTwo = value;
                OnPropertyChanged("MessageTwo");
            }
        }
        #endregion
        #region 信息3
        /// <summary>
        /// The last paragraph of the warning. Its 30 bottom margin separates the text from the
        /// buttons.
        /// </summary>
        private Label _MessageThree;
        public Label MessageThree
        {
            get { return _MessageThree; }
            set
            {
                if (object.Equals(_MessageThree, value))
                    return;
                _MessageThree = value;
                OnPropertyChanged("MessageThree");
            }
        }
        #endregion
        #region 确认按钮
        /// <summary>
        /// The confirm button. It is a label with an orange background, and its tap runs
        /// ConfirmCommand.
        /// </summary>
        private Label _ConfirmBtn;
        public Label ConfirmBtn
        {
            get { return _ConfirmBtn; }
            set
            {
                if (object.Equals(_ConfirmBtn, value))
                    return;
                _ConfirmBtn = value;
                OnPropertyChanged("ConfirmBtn");
            }
        }
        #endregion
        #region 取消按钮
        /// <summary>
        /// The button that closes the warning to check again. It is a label, and its tap runs
        /// CancelCommand.
        /// </summary>
        private Label _CancelBtn;
        public Label CancelBtn
        {
            get { return _CancelBtn; }
            set
            {
                if (object.Equals(_CancelBtn, value))
                    return;
                _CancelBtn = value;
                OnPropertyChanged("CancelBtn");
            }
        }
        #endregion
        #region 按钮布局
        /// <summary>
        /// A horizontal row that packs the two buttons with no spacing. It is the last child of the
        /// dialog.
        /// </summary>
        private StackLayout _BtnLayout;
        public StackLayout BtnLayout
        {
            get { return _BtnLayout; }
            set
            {
                if (object.Equals(_BtnLayout, value))
                    return;
                _BtnLayout = value;
                OnPropertyChanged("BtnLayout");
            }
        }
        #endregion
        #region 跳出整体布局
        /// <summary>
        /// The white warning dialog, centred in the shared cell of WholeGrid. Its width request is
        /// ScreenW - 40 or 350, whichever is larger. For example, a width of 414 gives 374, and a
        /// width of 360 gives 350.
        /// </summary>
        private StackLayout _BouncedLayout;
        public StackLayout BouncedLayout
        {
            get { return _BouncedLayout; }
            set
            {
                if (object.Equals(_BouncedLayout, value))
                    return;
                _BouncedLayout = value;
                OnPropertyChanged("BouncedLayout");
            }
        }
        #endregion
        #region 灰影布局
        /// <summary>
        /// A grey layer at half opacity that covers the whole cell beneath the dialog. It is shown
        /// while isAshesShadow is true.
        /// </summary>
        private StackLayout _AshesShadow;
        public StackLayout AshesShadow
        {
            get { return _AshesShadow; }
            set
            {
                if (object.Equals(_AshesShadow, value))
                    return;
                _AshesShadow = value;
                OnPropertyChanged("AshesShadow");
            }
        }
        #endregion
        #endregion

        #region 分享预览部分
        #region 分享图片
        /// <summary>
        /// The share icon at the left of the share half of the bottom bar.
        /// </summary>
        private Image _Share;
        public Image Share
        {
            get { return _Share; }
            set
            {
                if (object.Equals(_Share, value))
                    return;
                _Share = value;
                OnPropertyChanged("Share");
            }
        }
        #endregion
        #region 图片布局
        /// <summary>
        /// A light-orange cell that holds the share icon.
        /// </summary>
        private StackLayout _ShareLayout;
        public StackLayout ShareLayout
        {
            get { return _ShareLayout; }
            set
            {
                if (object.Equals(_ShareLayout, value))
                    return;
                _ShareLayout = value;
                OnPropertyChanged("ShareLayout");
            }
        }
        #endregion
        #region 分享文字
        /// <summary>
        /// The white caption next to the share icon.
        /// </summary>
        private Label _ShareLabel;
        public Label ShareLabel
        {
            get { return _ShareLabel; }
            set
            {
                if (object.Equals(_ShareLabel, value))
                    return;
                _ShareLabel = value;
                OnPropertyChanged("ShareLabel");
            }
        }
        #endregion
        #region 文字布局
        /// <summary>
        /// A light-orange cell that holds the share caption.
        /// </summary>
        private StackLayout _ShareLabelLayout;
        public StackLayout ShareLabelLayout
        {
            get { return _ShareLabelLayout; }
            set
            {
                if (object.Equals(_ShareLabelLayout, value))
                    return;
                _ShareLabelLayout = value;
                OnPropertyChanged("ShareLabelLayout");
            }
        }
        #endregion
        #region 图片文字布局
        /// <summary>
        /// The 49-high share half of the bottom bar. It holds the icon cell and the caption cell
        /// with a spacing of 5.
        /// </summary>
        private StackLayout _SImageAndLabelLayout;
        public StackLayout SImageAndLabelLayout
        {
            get { return _SImageAndLabelLayout; }
            set
            {
                if (object.Equals(_SImageAndLabelLayout, value))
                    return;
                _SImageAndLabelLayout = value;
                OnPropertyChanged("SImageAndLabelLayout");
            }
        }
        #endregion

        #region 预览图片
        /// <summary>
        /// The preview icon at the left of the preview half of the bottom bar.
        /// </summary>
        private Image _Preview;
        public Image Preview
        {
            get { return _Preview; }
            set
            {
                if (object.Equals(_Preview, value))
                    return;
                _Preview = value;
                OnPropertyChanged("Preview");
            }
        }
        #endregion
        #region 图片布局
        /// <summary>
        /// An orange cell that holds the preview icon.
        /// </summary>
        private StackLayout _PreviewLayout;
        public StackLayout PreviewLayout
        {
            get { return _PreviewLayout; }
            set
            {
                if (object.Equals(_PreviewLayout, value))
                    return;
                _PreviewLayout = value;
                OnPropertyChanged("PreviewLayout");
            }
        }
        #endregion
        #region 预览文字
        /// <summary>
        /// The white caption next to the preview icon.
        /// </summary>
        private Label _PreviewLabel;
        public Label PreviewLabel
        {
            get { return _PreviewLabel; }
            set
            {
                if (object.Equals(_PreviewLabel, value))
                    return;
                _PreviewLabel = value;
                OnPropertyChanged("PreviewLabel");
            }
        }
        #endregion
        #region 文字布局
        /// <summary>
        /// An orange cell that holds the preview caption.
        /// </summary>
        private StackLayout _PreviewLabelLayout;
        public StackLayout PreviewLabelLayout
        {
            get { return _PreviewLabelLayout; }
            set
            {
                if (object.Equals(_PreviewLabelLayout, value))
                    return;
                _PreviewLabelLayout = value;
                OnPropertyChanged("PreviewLabelLayout");
            }
        }
        #endregion
        #region 图片文字布局
        /// <summary>
        /// The 49-high preview half of the bottom bar, built the same way as the share half but in
        /// the darker orange.
        /// </summary>
        private StackLayout _PImageAndLabelLayout;
        public StackLayout PImageAndLabelLayout
        {
            get { return _PImageAndLabelLayout; }
            set
            {
                if (object.Equals(_PImageAndLabelLayout, value))
                    return;
                _PImageAndLabelLayout = value;
                OnPropertyChanged("PImageAndLabelLayout");
            }
        }
        #endregion

        #region 分享预览布局
        /// <summary>
        /// The visible bottom bar. It is the last child of WholeLayout, and its visibility is bound
        /// to isShareAndPreview.
        /// </summary>
        private StackLayout _ShareAndPreview;
        public StackLayout ShareAndPreview
        {
            get { return _ShareAndPreview; }
            set
            {
                if (object.Equals(_ShareAndPreview, value))
                    return;
                _ShareAndPreview = value;
                OnPropertyChanged("ShareAndPreview");
            }
        }
        #endregion
        #endregion

        #region 屏幕尺寸
        #region 屏幕高度
        /// <summary>
        /// The main page height as read in the constructor. The list and empty-panel heights are
        /// computed from it once in InitCtrls and SetLayouts, so assigning it later raises a
        /// notification but resizes nothing.
        /// </summary>
        private double _ScreenH;
        public double ScreenH
        {
            get { return _ScreenH; }
            set
            {
                // This is an exact double comparison. Writing back an identical size raises no
                // notification; any other value, however close, does.
                if (_ScreenH == value)
                    return;
                _ScreenH = value;
                OnPropertyChanged("ScreenH");
            }
        }
        #endregion
        #region 屏幕宽度
        /// <summary>
        /// The main page width as read in the constructor. Only the width of the warning dialog is
        /// derived from it.
        /// </summary>
        private double _ScreenW;
        public double ScreenW
        {
            get { return _ScreenW; }
            set
            {
                if (_ScreenW == value)
                    return;
                _ScreenW = value;
                OnPropertyChanged("ScreenW");
            }
        }
        #endregion
        #region 最外层StackLayout
        /// <summary>
        /// A vertical stack of header, tab bar, three lists, empty panel and share bar, in screen
        /// order. It is the lowest layer of WholeGrid.
        /// </summary>
        private StackLayout _WholeLayout;
        public StackLayout WholeLayout
        {
            get { return _WholeLayout; }
            set
            {
                if (object.Equals(_WholeLayout, value))
                    return;
                _WholeLayout = value;
                OnPropertyChanged("WholeLayout");
            }
        }
        #endregion
        #region 最外层Grid
        /// <summary>
        /// A single-column grid that becomes the page Content. Its four children share one cell and
        /// overlap.
        /// </summary>
        private Grid _WholeGrid;
        public Grid WholeGrid
        {
            get { return _WholeGrid; }
            set
            {
                if (object.Equals(_WholeGrid, value))
                    return;
                _WholeGrid = value;
                OnPropertyChanged("WholeGrid");
            }
        }
        #endregion
        #endregion

        #region 分享预览遮盖BoxView
        /// <summary>
        /// The transparent tap target for the share half of the bottom bar.
        /// </summary>
        private BoxView _ShareBox;
        public BoxView ShareBox
        {
            get { return _ShareBox; }
            set
            {
                if (object.Equals(_ShareBox, value))
                    return;
                _ShareBox = value;
                OnPropertyChanged("ShareBox");
            }
        }
        #endregion
        #region 分享预览遮盖BoxView
        /// <summary>
        /// Despite the repeated region name, this is the second box, which takes taps for preview.
        /// </summary>
        private BoxView _PreviewBox;
        public BoxView PreviewBox
        {
            get { return _PreviewBox; }
            set
            {
                if (object.Equals(_PreviewBox, value))
                    return;
                _PreviewBox = value;
                OnPropertyChanged("PreviewBox");
            }
        }
        #endregion
        #region 分享预览总布局
        /// <summary>
        /// A horizontal pair of the two tap boxes, laid over the bottom of WholeGrid's shared cell
        /// as the second layer.
        /// </summary>
        private StackLayout _Share_Preview;
        public StackLayout Share_Preview
        {
            get { return _Share_Preview; }
            set
            {
                if (object.Equals(_Share_Preview, value))
                    return;
                _Share_Preview = value;
                OnPropertyChanged("Share_Preview");
            }
        }
        #endregion

        /// <summary>
        /// This is null until the BindingContext is a MiniShopMePageModel, and also null if the
        /// context is of any other type. The event handlers below rely on it through this property.
        /// </summary>
        public MiniShopMePageModel ViewModel
        {
            get { return BindingContext as MiniShopMePageModel; }
        }

        #region MyRegion
        public MiniShopMePage ()
        {
            // The page draws its own header, with a back icon, title and message icon, in place of
            // the navigation bar.
            NavigationPage.SetHasNavigationBar(this, false);

            #region 屏幕尺寸
            // The size is read once from the main page while this page is being constructed. The
            // main page must already have been laid out: until then Height and Width are -1, and
            // every size derived from them below becomes negative. Later size changes, such as
            // rotation, are not picked up.
            ScreenH = Application.Current.MainPage.Height;
            ScreenW = Application.Current.MainPage.Width;
            #endregion

            // Only iOS sets the padding here. On other platforms the page keeps the padding it
            // already has.
            if (Device.RuntimePlatform == Device.iOS)
            {
                // With the page padding set to zero on iOS, the header in SetLayouts adds its own
                // top padding there instead.
                Padding = new Thickness(0, 0, 0, 0);
            }
            // Where the lists and the empty panel leave space, the page background shows white.
            BackgroundColor = Color.White;
            // The order matters. ScreenH must be set before InitCtrls, because the list heights
            // use it. InitCtrls must run before SetLayouts, which only arranges the controls it
            // creates. Content is assigned last, once WholeGrid exists.
            InitCtrls();
            SetLayouts();
            Content = WholeGrid;
        }
        #endregion

        #region 初始化控件
        /// <summary>
        /// Creates every control and wires its bindings and tap commands. Sizes that depend on the
        /// device are set at the end.
        /// </summary>
        public void InitCtrls()
        {
            #region 顶部控件
            #region 返回
            // Every binding in this method gives only a property name and no source. These
            // bindings resolve once SetLayouts places the controls in the page tree, where they
            // inherit the page's BindingContext. Tap recognizers take it from the view they are
            // attached to.
            Return = new Image
            {
                Aspect = Aspect.AspectFit,
                HeightRequest = 22,
                WidthRequest = 22,
                Source = "returnPreviou.png",
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
            };
            TapGestureRecognizer ReturnGes = new TapGestureRecognizer();
            // The command is looked up by name on the binding context. The icon has no tap action
            // until that property exists.
            ReturnGes.SetBinding(TapGestureRecognizer.CommandProperty, "ReturnCommand");
            // Once the recognizer is attached, it takes the image's binding context, which is what
            // lets its command binding resolve.
            Return.GestureRecognizers.Add(ReturnGes);
            #endregion
            #region 标题
            // The title never changes: it has no binding and is not touched by the device branches
            // below.
            MyMiniShop = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                FontSize = 18,
                Text = "我的微店",
                TextColor = Color.White,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
            };
            #endregion
            #region 消息
            Message = new Image
            {
                Aspect = Aspect.AspectFit,
                HeightRequest = 22,
                WidthRequest = 22,
                Source = "news.png",
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center
            };
            TapGestureRecognizer MessageGes = new TapGestureRecognizer();
            // The tap on the message icon runs NewsMessageCommand. The red dot drawn over the icon
            // has no recognizer of its own.
            MessageGes.SetBinding(TapGestureRecognizer.CommandProperty, "NewsMessageCommand");
            Message.GestureRecognizers.Add(MessageGes);
            #endregion
            #region 小红点
            // The downsample size equals the requested 5x5, so the image is decoded no larger than
            // it is drawn.
            RedPoint = new CachedImage
            {
                Margin = new Thickness(0, 0, 0, 0),
                DownsampleHeight = 5,
                DownsampleWidth = 5,
                WidthRequest = 5,
                HeightRequest = 5,
                Source = "redpoint.png",
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.End
            };
            // The dot shows only while the page model's IsVisibleRedPoint is true.
            RedPoint.SetBinding(CachedImage.IsVisibleProperty, "IsVisibleRedPoint");
            // Clips the image to a circle.
            RedPoint.Transformations.Add(new CircleTransformation());
            #endregion
            #endregion

            #region 头像部分
            #region 头像
            // The downsample size matches the 60x60 request, so large avatars are decoded at
            // display size before the circle clip is applied.
            Cached = new CachedImage
            {
                Margin = new Thickness(15, 0, 0, 0),
                DownsampleHeight = 60,
                DownsampleWidth = 60,
                WidthRequest = 60,
                HeightRequest = 60,
                Aspect = Aspect.AspectFit,
                VerticalOptions = LayoutOptions.Fill
            };
            // The transformation is added before the source is bound, so the first avatar loaded
            // is already clipped to a circle.
            Cached.Transformations.Add(new CircleTransformation());
            Cached.SetBinding(CachedImage.SourceProperty, "CachedImageSource");

            #endregion
            #region 用户姓名
            // No font size is set here. The device block at the end of this method sets 16 or 18,
            // or leaves the default on iOS when no device value is returned.
            Name = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                TextColor = Color.White,
                LineBreakMode = LineBreakMode.NoWrap,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            Name.SetBinding(Label.TextProperty, "TextName");
            #endregion
            #region 是否为认证经纪人
            // The fixed width and height keep the badge the same size whatever text the binding
            // supplies.
            IdentityLable = new Label
            {
                BackgroundColor = Color.FromHex("#B87333"),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HeightRequest = 17,
                WidthRequest = 65,
                FontSize = 12,
                Text = "认证经纪人",
                TextColor = Color.White,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            // The binding supplies the badge text. The literal text shows only until the binding
            // takes effect.
            IdentityLable.SetBinding(Label.TextProperty, "IdentityLableText");
            #endregion
            #region 访问量
            // Its font size is set at the end of this method: 10 for the iOS 4.0 size and 12 in
            // the other two branches.
            Access = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Text = "总访问量:",
                TextColor = Color.White,
                HorizontalTextAlignment = TextAlignment.End
            };
            #endregion
            #region 访问量
            // This label holds only the bound number, and the caption text is in Access. End
            // alignment keeps the number against the caption at the right of the row.
            AccessNumber = new Label
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                TextColor = Color.White
            };
            AccessNumber.SetBinding(Label.TextProperty, "TextAccessNumber");
            #endregion
            #region 用户电话
            // Because no device branch changes this font size, the phone text stays at 12 on every
            // platform.
            Phone = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                FontSize = 12,
                TextColor = Color.White
            };
            Phone.SetBinding(Label.TextProperty, "TextPhone");
            #endregion
            #region 访问人数
            AccessPeople = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Text = "访问人数:",
                TextColor = Color.White,
                HorizontalTextAlignment = TextAlignment.End
            };
            #endregion
            #region 访问人数
            AccessPeopleNumber = new Label
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                TextColor = Color.White
            };
            AccessPeopleNumber.SetBinding(Label.TextProperty, "TextAccessPeopleNumber");
            #endregion
            #region 介绍语
            // StartAndExpand on the neighbouring pen icon and EndAndExpand on the details link
            // share the spare width of ThirdRow, so the intro text keeps only its own width.
            SetUp = new Label
            {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.Start,
                HorizontalTextAlignment = TextAlignment.Start,
                Text = "点击设置介绍语",
                TextColor = Color.White
            };
            // The binding replaces the prompt text with the page model's TextSetUp.
            SetUp.SetBinding(Label.TextProperty, "TextSetUp");
            TapGestureRecognizer SetUpGes = new TapGestureRecognizer();
            // Both the text and the pen icon below run GoIntroduceCommand, so either one opens the
            // intro editing.
            SetUpGes.SetBinding(TapGestureRecognizer.CommandProperty, "GoIntroduceCommand");
            SetUp.GestureRecognizers.Add(SetUpGes);
            #endregion
            #region 编辑图片
            // Its tap recognizer is separate from the text's, but both bind the same command name,
            // so a change to that name must be made in both places.
            EditSetUp = new Image
            {
                HeightRequest = 16,
                WidthRequest = 16,
                Source = "minishopedit.png",
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.Start
            };
            TapGestureRecognizer EditSetUpGes = new TapGestureRecognizer();
            EditSetUpGes.SetBinding(TapGestureRecognizer.CommandProperty, "GoIntroduceCommand");
            EditSetUp.GestureRecognizers.Add(EditSetUpGes);
            #endregion
            #region 访问详情
            // The link pushes itself to the right with EndAndExpand. Its WidthRequest of 78 or 88
            // is set per device below.
            AccessDetails = new Label
            {
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.Start,
                Text = "访问详情",
                TextColor = Color.FromHex("#ffa509"),
                HorizontalTextAlignment = TextAlignment.End
            };
            TapGestureRecognizer AccessDetailsGes = new TapGestureRecognizer();
            AccessDetailsGes.SetBinding(TapGestureRecognizer.CommandProperty, "AccessDetailsCommand");
            AccessDetails.GestureRecognizers.Add(AccessDetailsGes);
            #endregion
            #region 背景
            // Aspect.Fill stretches the picture to the full header cell without keeping its
            // proportions. It has no tap recognizer.
            Background = new Image
            {
                Aspect = Aspect.Fill,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Fill,
                Source = "miniShopBg.png"
            };
            #endregion
            #endregion

            #region 导航条部分
            #region 二手房
            // The literal count in the caption is placeholder text that shows only until
            // SecondhandHouseText binds. The real caption comes from the page model.
            SecondhandHouse = new Label
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = "二手房(10)",
                FontSize = 14
            };
            // The caption and its colour both come from the page model, which is how the selected
            // tab is shown. The literal caption shows only until the binding takes effect.
            SecondhandHouse.SetBinding(Label.TextProperty, "SecondhandHouseText");
            SecondhandHouse.SetBinding(Label.TextColorProperty, "SecondhandHouseTextColor");
            TapGestureRecognizer SecondhandHouseGes = new TapGestureRecognizer();
            // A tab tap only runs SecondhandCommand. Switching the list visibility and the caption
            // colours is left to the page model through the bound flags.
            SecondhandHouseGes.SetBinding(TapGestureRecognizer.CommandProperty, "SecondhandCommand");
            SecondhandHouse.GestureRecognizers.Add(SecondhandHouseGes);
            #endregion
            #region 出租房
            // Set up like the first tab, but with its own text, colour and command names.
            RentHouse = new Label
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = "出租房(5)",
                FontSize = 14
            };
            RentHouse.SetBinding(Label.TextProperty, "RentHouseText");
            RentHouse.SetBinding(Label.TextColorProperty, "RentHouseTextColor");
            TapGestureRecognizer RentHouseGes = new TapGestureRecognizer();
            RentHouseGes.SetBinding(TapGestureRecognizer.CommandProperty, "RentCommand");
            RentHouse.GestureRecognizers.Add(RentHouseGes);
            #endregion
            #region 新房
            // Set up like the first tab, but with its own text, colour and command names.
            NewsHouse = new Label
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = "新房(6)",
                FontSize = 14
            };
            NewsHouse.SetBinding(Label.TextProperty, "NewsHouseText");
            NewsHouse.SetBinding(Label.TextColorProperty, "NewsHouseTextColor");
            TapGestureRecognizer NewsHouseGes = new TapGestureRecognizer();
            NewsHouseGes.SetBinding(TapGestureRecognizer.CommandProperty, "NewsCommand");
            NewsHouse.GestureRecognizers.Add(NewsHouseGes);
            #endregion
            #region 二手房列表
            // The three lists are added one after another to WholeLayout. Their separate
            // visibility flags decide which tab's list is shown.
            SecondhandHouseList = UIFactory.BuildListView();
            // The list fills what is left below the header and the tab bar. For example, a ScreenH
            // of 640 requests 410.
            SecondhandHouseList.HeightRequest = ScreenH - 230;
            // The handler for appearing rows reads ViewModel.SecondhandListValue directly, so this
            // binding and that handler must name the same collection.
            SecondhandHouseList.SetBinding(ListView.ItemsSourceProperty, "SecondhandListValue");
            // Each row is built from SecondhandListViewCell. The bindings inside the cell resolve
            // against the row item, not against the page model.
            SecondhandHouseList.ItemTemplate = new DataTemplate(typeof(SecondhandListViewCell));
            // Row taps are handled in code, not through a bound command. The handler passes the
            // item's Id to the page model.
            SecondhandHouseList.ItemTapped += SecondhandHouseList_ItemTapped;
            // ItemAppearing fires as each row scrolls into view. The handler loads the next page
            // when the last loaded row appears.
            SecondhandHouseList.ItemAppearing += SecondhandHouseList_ItemAppearing;
            // Each list has its own visibility flag. If more than one flag is true, the visible
            // lists stack one under another in WholeLayout.
            SecondhandHouseList.SetBinding(ListView.IsVisibleProperty, "SecondhandHouseListIsVisible");
            // This list binds the unprefixed RefreshCommand and IsRefreshing. The rent and
            // new-home lists use their own prefixed properties.
            SecondhandHouseList.SetBinding(ListView.RefreshCommandProperty, "RefreshCommand");
            SecondhandHouseList.SetBinding(ListView.IsRefreshingProperty, "IsRefreshing");
            // Each list gets its own footer from a separate SetFooter call, because one view
            // cannot be placed in two lists.
            SecondhandHouseList.Footer = SetFooter();
            #endregion
            #region 出租房列表
            // Built like the second-hand list, except that the footer is assigned first and
            // HorizontalOptions is set explicitly.
            RentHouseList = UIFactory.BuildListView();
            RentHouseList.Footer = SetFooter();
            RentHouseList.HorizontalOptions = LayoutOptions.FillAndExpand;
            RentHouseList.HeightRequest = ScreenH - 230;
            RentHouseList.SetBinding(ListView.ItemsSourceProperty, "RentListValue");
            RentHouseList.ItemTemplate = new DataTemplate(typeof(RentListViewCell));
            RentHouseList.ItemTapped += RentHouseList_ItemTapped;
            RentHouseList.ItemAppearing += RentHouseList_ItemAppearing;
            RentHouseList.SetBinding(ListView.IsVisibleProperty, "RentHouseListIsVisible");
            // Its own refresh command and refreshing flag keep this list's spinner apart from the
            // other two lists.
            RentHouseList.SetBinding(ListView.RefreshCommandProperty, "RentHouseRefreshCommand");
            RentHouseList.SetBinding(ListView.IsRefreshingProperty, "RentHouseIsRefreshing");
            #endregion
            #region 新房列表
            // Built like the rent list, with the new-home cell type, the handlers and the
            // news-prefixed bindings.
            NewsHouseList = UIFactory.BuildListView();
            NewsHouseList.Footer = SetFooter();
            NewsHouseList.HorizontalOptions = LayoutOptions.FillAndExpand;
            // This list reserves 15 more than the other two. A ScreenH of 640 gives 395, the same
            // height as nullLayout.
            NewsHouseList.HeightRequest = ScreenH - 245;
            NewsHouseList.SetBinding(ListView.ItemsSourceProperty, "NewsListValue");
            NewsHouseList.ItemTemplate = new DataTemplate(typeof(NewsListViewCell));
            NewsHouseList.ItemTapped += NewsHouseList_ItemTapped;
            NewsHouseList.ItemAppearing += NewsHouseList_ItemAppearing;
            NewsHouseList.SetBinding(ListView.IsVisibleProperty, "NewsHouseListIsVisible");
            // Pulling to refresh runs NewsRefreshCommand, and the spinner follows
            // NewsIsRefreshing.
            NewsHouseList.SetBinding(ListView.RefreshCommandProperty, "NewsRefreshCommand");
            NewsHouseList.SetBinding(ListView.IsRefreshingProperty, "NewsIsRefreshing");
            #endregion
            #endregion

            #region 房源为空
            #region 房源为空的图片
            // The 205x182 size set here remains only on iOS when SetEquipment returns nothing.
            // Every other branch below replaces the size and the margins.
            nullListImage = new Image
            {
                Aspect = Aspect.AspectFit,
                HeightRequest = 182,
                WidthRequest = 205,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Start,
                Source = "houseNull.png"
            };
            #endregion
            #region 房源为空的文字
            // Its bottom margin of 10 separates the message from the hint line below it.
            nullListLabel = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                FontSize = 14,
                Text = "您还没有添加二手房,赶紧去看看吧",
                Margin = new Thickness(0, 0, 0, 10),
                TextColor = Color.FromHex("#afafaf"),
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalOptions = LayoutOptions.Start
            };
            // The binding supplies the empty-list message. The second-hand wording shows only
            // until the binding takes effect.
            nullListLabel.SetBinding(Label.TextProperty, "nullListLabelText");
            #endregion
            #region 文案提示
            // The second hint line. Its text is bound to nullListLabelTText, and it has a bottom
            // margin of 14.
            nullListLabelT = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start,
                FontSize = 14,
                Text = "第1步查看房源--第2步加入微店",
                Margin = new Thickness(0, 0, 0, 14),
                TextColor = Color.FromHex("#afafaf"),
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            nullListLabelT.SetBinding(Label.TextProperty, "nullListLabelTText");
            #endregion
            #region 查看按钮
            // A white label with orange text. With the 1-unit padding of its frame, the orange
            // frame shows as a border around it.
            lookBtn = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                WidthRequest = 125,
                HeightRequest = 35,
                FontSize = 14,
                Text = "去看看",
                TextColor = Color.FromHex("#ffa509"),
                BackgroundColor = Color.White,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            #endregion
            #endregion

            #region 跳出界面布局
            #region 标题
            // FillAndExpand vertically, with centred text, keeps the title centred inside the
            // 45-high band.
            BouncedTitle = new Label
            {
                FontSize = 18,
                Text = "隐私泄露风险提示",
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.FillAndExpand,
                TextColor = Color.White
            };
            #endregion

            #region 信息1
            // The leading spaces indent the first line of each paragraph of the warning.
            MessageOne = new Label
            {
                FontSize = 15,
                Text = "         您正在使用分享功能,请确认您分享的房源的图片中不包括业主资料等重要信息;",
                TextColor = UIFactory.COLOR_BLACK_FONTSIZE,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(10, 30, 10, 0)
            };
            #endregion
            #region 信息2
            // Side margins of 10 keep every paragraph inside the dialog. Only the first and last
            // paragraphs carry vertical margins, which frame the block of text.
            MessageTwo = new Label
            {
                FontSize = 15,
                Text = "         如有请在SIS内将此类资料图片移入【业主资料】中,方可分享;",
                TextColor = UIFactory.COLOR_BLACK_FONTSIZE,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(10, 0, 10, 0)
            };
            #endregion
            #region 信息3
            // The bottom margin of 30 separates the last paragraph from the button row.
            MessageThree = new Label
            {
                FontSize = 15,
                Text = "         根据《中华人民共和国刑法》,泄露公民个人信息将被追究刑事责任!",
                TextColor = UIFactory.COLOR_BLACK_FONTSIZE,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(10, 0, 10, 30)
            };
            #endregion
            #region 确认按钮
            // The button is a label, so it has no pressed look. Its fixed 150x35 size is also
            // counted into the dialog's minimum width.
            ConfirmBtn = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                HeightRequest = 35,
                WidthRequest = 150,
                Text = "我已确认",
                Margin = new Thickness(0, 0, 10, 0),
                BackgroundColor = Color.FromHex("#ffa509"),
                FontSize = 16,
                TextColor = Color.FromHex("#ffffff"),
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            // Confirming and cancelling are both handled in the page model. This page only binds
            // the two commands.
            TapGestureRecognizer ConfirmBtnGes = new TapGestureRecognizer();
            ConfirmBtnGes.SetBinding(TapGestureRecognizer.CommandProperty, "ConfirmCommand");
            ConfirmBtn.GestureRecognizers.Add(ConfirmBtnGes);
            #endregion
            #region 取消按钮
            // It mirrors ConfirmBtn, with the margin of 10 on its left instead of its right, so 20
            // separates the two buttons.
            CancelBtn = new Label
            {
                HorizontalOptions = LayoutOptions.End,
                HeightRequest = 35,
                WidthRequest = 150,
                Text = "返回检查",
                Margin = new Thickness(10, 0, 0, 0),
                BackgroundColor = Color.FromHex("#ffa509"),
                FontSize = 16,
                TextColor = Color.FromHex("#ffffff"),
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            TapGestureRecognizer CancelBtnGes = new TapGestureRecognizer();
            CancelBtnGes.SetBinding(TapGestureRecognizer.CommandProperty, "CancelCommand");
            CancelBtn.GestureRecognizers.Add(CancelBtnGes);
            #endregion
            #endregion

            #region 分享预览部分
            #region 分享图片
            // The share and preview icons and labels have no gestures of their own. Taps on the
            // bar are caught by the transparent ShareBox and PreviewBox laid over it.
            Share = new Image
            {
                Aspect = Aspect.AspectFit,
                HeightRequest = 22,
                WidthRequest = 22,
                Source = "share.png",
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
            };
            #endregion
            #region 分享文字
            // The captions have no font-size change per device and stay at 14 everywhere.
            ShareLabel = new Label
            {
                Text = "分享",
                FontSize = 14,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                TextColor = Color.White
            };
            #endregion

            #region 预览
            // Built like the share icon, with the preview picture.
            Preview = new Image
            {
                Aspect = Aspect.AspectFit,
                HeightRequest = 22,
                WidthRequest = 22,
                Source = "preview.png",
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
            };
            #endregion
            #region 预览文字
            // Built like the share caption, with the preview text.
            PreviewLabel = new Label
            {
                Text = "预览",
                FontSize = 14,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                TextColor = Color.White
            };
            #endregion
            #endregion

            #region 分享预览遮盖View
            #region 遮盖BoxView
            // This is an invisible tap target for ShareCommand. It is transparent so the bar
            // beneath shows through, and its height of 49 matches the bar's.
            ShareBox = new BoxView
            {
                HeightRequest = 49,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.End,
                BackgroundColor = Color.Transparent
            };
            // The command binding resolves through the box's own binding context, which it
            // inherits once Share_Preview joins WholeGrid.
            TapGestureRecognizer ShareBoxGes = new TapGestureRecognizer();
            ShareBoxGes.SetBinding(TapGestureRecognizer.CommandProperty, "ShareCommand");
            ShareBox.GestureRecognizers.Add(ShareBoxGes);
            // This is the tap target for PreviewCommand. It covers the right half of the bar, just
            // as ShareBox covers the left half.
            PreviewBox = new BoxView
            {
                HeightRequest = 49,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.End,
                BackgroundColor = Color.Transparent
            };
            // The preview box takes PreviewCommand, just as the share box takes ShareCommand.
            TapGestureRecognizer PreviewBoxGes = new TapGestureRecognizer();
            PreviewBoxGes.SetBinding(TapGestureRecognizer.CommandProperty, "PreviewCommand");
            PreviewBox.GestureRecognizers.Add(PreviewBoxGes);
            #endregion
            #endregion

            #region 按设备调整字体和尺寸
            // On iOS, sizes are set only when SetEquipment returns a non-empty value. Otherwise
            // the controls keep their default font sizes and the 205x182 empty-list image set
            // above.
            if (Device.RuntimePlatform == Device.iOS)
            {
                // SetEquipment is called up to three times here. The branches assume that each
                // call returns the same string.
                if (UIFactory.SetEquipment() != null && UIFactory.SetEquipment() != "")
                {
                    // The 4.0 size gets 10-pt text, a narrower details label (78) and the smaller
                    // empty-list image. Every other iOS value gets 12-pt text, a width of 88 and
                    // an image of 182x185.
                    if (UIFactory.SetEquipment() == "IPHONE_SIZE_4.0")
                    {
                        // The 4.0 branch uses smaller sizes throughout: 16 for the name and 10 for
                        // the secondary text.
                        Name.FontSize = 16;
                        Access.FontSize = 10;
                        AccessNumber.FontSize = 10;
                        AccessPeople.FontSize = 10;
                        AccessPeopleNumber.FontSize = 10;
                        AccessDetails.FontSize = 10;
                        AccessDetails.WidthRequest = 78;
                        SetUp.FontSize = 10;
                        // The empty-state picture shrinks to 162x145, with 30 above and 15 below.
                        nullListImage.WidthRequest = 162;
                        nullListImage.HeightRequest = 145;
                        nullListImage.Margin = new Thickness(0, 30, 0, 15);
                    }
                    else
                    {
                        // Every other iOS value gets 18 for the name and 12 for the secondary
                        // text.
                        Name.FontSize = 18;
                        Access.FontSize = 12;
                        AccessNumber.FontSize = 12;
                        AccessPeople.FontSize = 12;
                        AccessPeopleNumber.FontSize = 12;
                        AccessDetails.FontSize = 12;
                        AccessDetails.WidthRequest = 88;
                        SetUp.FontSize = 12;
                        // This size of 182x185 is used only by this iOS branch. Its margins of 50
                        // above and 30 below are also the largest of the three branches.
                        nullListImage.WidthRequest = 182;
                        nullListImage.HeightRequest = 185;
                        nullListImage.Margin = new Thickness(0, 50, 0, 30);
                    }
                }
            }
            else
            {
                // Android uses the 12-pt text of the larger iOS branch but the smaller empty-list
                // image and margins of the 4.0 branch.
                Name.FontSize = 18;
                Access.FontSize = 12;
                AccessNumber.FontSize = 12;
                AccessPeople.FontSize = 12;
                AccessPeopleNumber.FontSize = 12;
                AccessDetails.FontSize = 12;
                AccessDetails.WidthRequest = 88;
                SetUp.FontSize = 12;
                nullListImage.WidthRequest = 162;
                nullListImage.HeightRequest = 145;
                nullListImage.Margin = new Thickness(0, 30, 0, 15);
            }
            #endregion
        }
        #endregion

        #region 页面出现时的方法
        /// <summary>
        /// This runs for every row of the new-home list as it becomes visible. The row is compared
        /// with the last loaded item by Id, not by reference, so any row that carries the same Id
        /// as the last one also triggers paging.
        /// </summary>
        private void NewsHouseList_ItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            // The handler reads the Id of the cast item directly, so it expects each row item to
            // be a NewsListAllValueModel.
            var data = e.Item as NewsListAllValueModel;
            // Paging is triggered only when the row that has just appeared has the same Id as the
            // last loaded item. Scrolling through earlier rows does nothing.
            if (data.Id == ViewModel.NewsListValue.LastOrDefault().Id)
            {
                // Pages hold 20 items. A count that is a positive multiple of 20 means the last
                // page came back full, so more may exist. With 40 items loaded, Count / 20 = 2 is
                // passed as the next page. Any other count, such as 37, or an empty list, takes
                // the no-more branch.
                if (ViewModel.NewsListValue.Count > 0 && ViewModel.NewsListValue.Count % 20 == 0)
                {
                    // The division is exact here, because this branch runs only when the count
                    // divides by 20. All three handlers pass false as the second argument.
                    ViewModel.Newss(ViewModel.NewsListValue.Count / 20, false);
                }
                else
                {
                    // IsFooterShow and FooterLabel back the footers of all three lists. Setting
                    // them here changes the footer that every tab shows.
                    ViewModel.IsFooterShow = true;
                    // The loading text that SetFooter gave the footer is replaced by the no-more
                    // text through this shared property.
                    ViewModel.FooterLabel = "没有更多";
                }
            }
        }
        /// <summary>
        /// This handler works like the new-home handler, but it reads RentListValue and calls
        /// Rents.
        /// </summary>
        private void RentHouseList_ItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            var data = e.Item as RentListAllValueModel;
            // This follows the same rule as the new-home list: a count that is a multiple of 20
            // loads page Count / 20. For example, 20 rent items request page 1.
            if (data.Id == ViewModel.RentListValue.LastOrDefault().Id)
            {
                // For example, 19 rent items fail the multiple-of-20 test, so the footer switches
                // to the no-more text and no further page is asked for.
                if (ViewModel.RentListValue.Count > 0 && ViewModel.RentListValue.Count % 20 == 0)
                {
                    ViewModel.Rents(ViewModel.RentListValue.Count / 20, false);
                }
                else
                {
                    // This writes the same shared footer properties as the other two lists.
                    ViewModel.IsFooterShow = true;
                    ViewModel.FooterLabel = "没有更多";
                }
            }
        }

        /// <summary>
        /// This handler works like the other two, but it reads SecondhandListValue and calls
        /// Secondhands.
        /// </summary>
        private void SecondhandHouseList_ItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            var data = e.Item as SecondhandListAllValueModel;
            // This is the same 20-per-page rule, applied to the second-hand list.
            if (data.Id == ViewModel.SecondhandListValue.LastOrDefault().Id)
            {
                // For example, with 60 items loaded, page 3 is requested when the last row
                // appears. With 0 items, the footer switches to the no-more text.
                if (ViewModel.SecondhandListValue.Count > 0 && ViewModel.SecondhandListValue.Count % 20 == 0)
                {
                    ViewModel.Secondhands(ViewModel.SecondhandListValue.Count / 20, false);
                }
                else
                {
                    // This writes the same shared footer properties as the other two lists.
                    ViewModel.IsFooterShow = true;
                    ViewModel.FooterLabel = "没有更多";
                }

            }
        }
        #endregion

        #region 点击ListView子项的方法
        /// <summary>
        /// The tapped row's Id is passed to the page model, and opening the detail is left to
        /// GoNewsDetail. The model is read from BindingContext directly, which gives the same
        /// object as the ViewModel property.
        /// </summary>
        private void NewsHouseList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var model = BindingContext as MiniShopMePageModel;
            // The "as" cast yields null for items of any other type, so such taps do nothing.
            var item = e.Item as NewsListAllValueModel;
            if (item != null)
            {
                // Only the Id is passed, not the item, so the detail page must load its own data
                // from that Id.
                model.GoNewsDetail(item.Id);
            }
        }

        /// <summary>
        /// This handler works like the new-home handler, but it casts to the rent item type and
        /// calls GoLeaseDetail.
        /// </summary>
        private void RentHouseList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var model = BindingContext as MiniShopMePageModel;
            var item = e.Item as RentListAllValueModel;
            if (item != null)
            {
                model.GoLeaseDetail(item.Id);
            }
        }

        /// <summary>
        /// This handler works like the other two, but it casts to the second-hand item type and
        /// calls GoSecondDetail.
        /// </summary>
        private void SecondhandHouseList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var model = BindingContext as MiniShopMePageModel;
            var item = e.Item as SecondhandListAllValueModel;
            if (item != null)
            {
                model.GoSecondDetail(item.Id);
            }
        }

        #endregion

        #region 加载更多
        /// <summary>
        /// A new footer is built on every call because a view can have only one parent, and each
        /// list needs its own. The label and the layout bind by name to FooterLabel and
        /// IsFooterShow, so every footer built here mirrors those same two properties.
        /// </summary>
        public static StackLayout SetFooter()
        {
            //底部提示信息
            var label = new Label() { FontSize = 12, TextColor = Color.FromHex("#afafaf"), Text = "加载中...", HorizontalOptions = LayoutOptions.Center, Margin = new Thickness(0, 5, 0, 5) };
            // The footer is a one-label stack. Hiding the whole stack, rather than the label,
            // hides its 5-unit margins along with the text.
            StackLayout footer = new StackLayout
            {
                Children = { label },
            };
            // The loading text shows only until this binding takes effect.
            label.SetBinding(Label.TextProperty, "FooterLabel");
            // Because the visibility binding is on the footer itself, IsFooterShow shows or hides
            // the footer in all three lists together.
            footer.SetBinding(StackLayout.IsVisibleProperty, "IsFooterShow");
            return footer;
        }
        #endregion

        #region 点击编辑按钮的方法
        public void GoEdit()
        {
            ICommand EditHousePageCommand = new Command(async (obj) => await Navigation.PushAsync(new MiniShopEditLeaseHousePage()));
        }
        #endregion

        #region 设置页面布局
        /// <summary>
        /// Arranges the controls from InitCtrls into the page tree. It must run after InitCtrls and
        /// after ScreenH and ScreenW have been read.
        /// </summary>
        public void SetLayouts()
        {
            #region MyRegion
            // The grid has no padding and no spacing, so its overlapping layers line up exactly
            // with the page edges.
            WholeGrid = new Grid
            {
                Padding = new Thickness(0, 0, 0, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = 0,
                ColumnSpacing = 0
            };
            // One star column makes every layer span the full page width.
            WholeGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            // Only row 0 is defined, but every child below is placed in row 1. What matters is
            // that all four layers use the same cell, so they overlap.
            WholeGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            // A spacing of 0 puts the header, tab bar, lists and bottom bar directly against each
            // other, with nothing between them.
            WholeLayout = new StackLayout
            {
                Padding = new Thickness(0, 0, 0, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
            };

            // This grid is the custom title bar that stands in for the navigation bar hidden in
            // the constructor.
            TitleGrid = new Grid
            {
                BackgroundColor = Color.Transparent,
                RowSpacing = 0,
                Padding = new Thickness(15, 0, 15, 5)
            };
            // Three equal star columns keep the title centred, whatever the widths of the icons on
            // either side.
            for (int i = 0; i < 3; i++)
            {
                TitleGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            }
            // All four title children are placed in the same row, one per column, with the red dot
            // sharing the third column.
            TitleGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            // The back icon uses Start alignment, so it sits at the left edge of the first column.
            TitleGrid.Children.Add(Return, 0, 1);
            TitleGrid.Children.Add(MyMiniShop, 1, 1);
            // End alignment puts the message icon at the right edge of the third column, where the
            // dot added next is also pinned.
            TitleGrid.Children.Add(Message, 2, 1);
            // The dot shares the message icon's cell and is added after it, so it is drawn over
            // the icon. Its Start/End alignment pins it to the cell's top-right corner.
            TitleGrid.Children.Add(RedPoint, 2, 1);
            // The 15 of bottom padding separates the title bar from the avatar row below it.
            TitleStackLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Spacing = 0,
                Padding = new Thickness(0, 0, 0, 15),
                BackgroundColor = Color.Transparent,
                Children = { TitleGrid }
            };

            // A spacing of 6 separates the name from the badge.
            FirstRow = new StackLayout
            {
                Padding = new Thickness(0, 0, 0, 0),
                Spacing = 6,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start,
                Orientation = StackOrientation.Horizontal,
                Children = { Name, IdentityLable }
            };

            // The three items are spaced by 6, and Access takes the spare width between Phone and
            // AccessNumber.
            SecondRow = new StackLayout
            {
                Padding = new Thickness(0, 0, 0, 0),
                Spacing = 6,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start,
                Orientation = StackOrientation.Horizontal,
                Children = { Phone, Access, AccessNumber }

            };

            // The intro text, the pen icon and the details link keep the same spacing of 6 as the
            // rows above.
            ThirdRow = new StackLayout
            {
                Padding = new Thickness(0, 0, 0, 0),
                Spacing = 6,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start,
                Orientation = StackOrientation.Horizontal,
                Children = { SetUp, EditSetUp, AccessDetails }
            };

            // Holds the three text rows to the right of the avatar. The right padding of 15
            // matches the avatar's left margin.
            HeadPortraitRight = new StackLayout
            {
                Spacing = 2,
                Padding = new Thickness(10, 0, 15, 0),
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Children = { FirstRow, SecondRow, ThirdRow }
            };

            // A zero-spacing horizontal stack, so the text block starts right after the avatar's
            // own margin and the text block's 10 left padding.
            PersonalDataLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Spacing = 0,
                Padding = new Thickness(0, 0, 0, 0),
                BackgroundColor = Color.Transparent,
                Orientation = StackOrientation.Horizontal,
                Children = { Cached, HeadPortraitRight }
            };

            // On iOS the header gets 25 of extra top padding, because the page padding there was
            // set to zero. It is also wrapped in a StackLayout with a fixed height of 165.
            if (Device.OS == TargetPlatform.iOS)
            {
                // Start alignment on iOS keeps the header content at the top of the 165-high cell,
                // below the 25 top padding.
                navigation = new StackLayout
                {
                    Padding = new Thickness(0, 25, 0, 15),
                    Spacing = 0,
                    BackgroundColor = Color.Transparent,
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Children = { TitleStackLayout, PersonalDataLayout }
                };

                // HeightRequest 165 fixes the header height. On iOS the extra top padding is taken
                // from within those 165.
                _navigation = new Grid
                {
                    ColumnSpacing = 0,
                    RowSpacing = 0,
                    Padding = new Thickness(0, 0, 0, 0),
                    HeightRequest = 165,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.Start
                };
                _navigation.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                _navigation.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                // The background image and the header content share one cell. The image is added
                // first so the content is drawn over it, and Aspect.Fill stretches it to the 165
                // header height.
                _navigation.Children.Add(Background, 0, 1);
                _navigation.Children.Add(navigation, 0, 1);
                // This wrapper repeats the 165 height so that WholeLayout sizes the header the
                // same as the grid inside it.
                StackLayout iosNav = new StackLayout
                {
                    Padding = new Thickness(0, 0, 0, 0),
                    HeightRequest = 165,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.Fill,
                    Children = { _navigation }
                };

                // Only the wrapper is added on iOS, so the header reaches WholeLayout one level
                // deeper than on other platforms.
                WholeLayout.Children.Add(iosNav);
            }
            else
            {
                // Off iOS the header content is centred vertically and has no top padding, because
                // the page padding was not cleared here.
                navigation = new StackLayout
                {
                    Padding = new Thickness(0, 0, 0, 15),
                    Spacing = 0,
                    BackgroundColor = Color.Transparent,
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Children = { TitleStackLayout, PersonalDataLayout }
                };

                // Fill, rather than Start, lets the grid take the full height it is given in
                // WholeLayout.
                _navigation = new Grid
                {
                    ColumnSpacing = 0,
                    RowSpacing = 0,
                    Padding = new Thickness(0, 0, 0, 0),
                    HeightRequest = 165,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.Fill
                };
                _navigation.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                _navigation.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                // As on iOS, the image goes in first so the header content is drawn on top of it.
                // Here the grid is added directly, without a wrapper.
                _navigation.Children.Add(Background, 0, 1);
                _navigation.Children.Add(navigation, 0, 1);
                // The grid is added straight to WholeLayout, with no wrapper, as the first child.
                WholeLayout.Children.Add(_navigation);
            }

            // Each tab's white cell is set to FillAndExpand, so the three tabs split the width
            // equally.
            Left = new StackLayout { BackgroundColor = Color.White, HorizontalOptions = LayoutOptions.FillAndExpand, Children = { SecondhandHouse } };
            // It is built the same way as Left, with the rent caption.
            Center = new StackLayout { BackgroundColor = Color.White, HorizontalOptions = LayoutOptions.FillAndExpand, Children = { RentHouse } };
            // It is built the same way as Left, with the new-home caption.
            Right = new StackLayout { BackgroundColor = Color.White, HorizontalOptions = LayoutOptions.FillAndExpand, Children = { NewsHouse } };
            // The grey background shows through the 1-unit spacing between the white tab cells and
            // through the 1-unit bottom padding. This draws the divider lines.
            SwitchLayout = new StackLayout
            {
                HeightRequest = 45,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.FromHex("#eeeeee"),
                Spacing = 1,
                Padding = new Thickness(0, 0, 0, 1),
                Orientation = StackOrientation.Horizontal,
                Children = { Left, Center, Right }
            };
            // The order of WholeLayout's children is the order on screen: header, tab bar, the
            // three lists, the empty panel, then the bottom bar.
            WholeLayout.Children.Add(SwitchLayout);
            // The lists are added in the same order as the tabs above them, and only their
            // visibility flags decide which one shows.
            WholeLayout.Children.Add(SecondhandHouseList);
            WholeLayout.Children.Add(RentHouseList);
            WholeLayout.Children.Add(NewsHouseList);

            #region 房源为空布局
            // A 1-unit padding over an orange background, around the white label, draws a 1-unit
            // orange border. The tap is attached to the layout, so the border area responds as
            // well.
            lookBtnLayout = new StackLayout
            {
                WidthRequest = 125,
                HeightRequest = 35,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Start,
                Padding = new Thickness(1, 1, 1, 1),
                BackgroundColor = Color.FromHex("#ffa509"),
                Children = { lookBtn }
            };
            // The recognizer is on the frame, not on the label, so a tap on the 1-unit border also
            // runs lookBtnCommand.
            TapGestureRecognizer lookBtnGes = new TapGestureRecognizer();
            lookBtnGes.SetBinding(TapGestureRecognizer.CommandProperty, "lookBtnCommand");
            lookBtnLayout.GestureRecognizers.Add(lookBtnGes);
            // Has the same height as the new-home list, ScreenH - 245. It is shown only while
            // isNullLayout is true.
            nullLayout = new StackLayout
            {
                Spacing = 0,
                Padding = new Thickness(0, 0, 0, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = ScreenH - 245,
                Children = { nullListImage, nullListLabel, nullListLabelT}
            };
            // Visibility is bound to isNullLayout, a flag separate from the three list flags, so
            // the page model must set it together with them.
            nullLayout.SetBinding(StackLayout.IsVisibleProperty, "isNullLayout");
            // Added after the lists, the panel appears below any visible list, or in their place
            // when all the lists are hidden.
            WholeLayout.Children.Add(nullLayout);
            #endregion

            #region 跳出布局
            // No padding or spacing, so the title fills the 45-high band and stays centred in it.
            BouncedTitleLayout = new StackLayout
            {
                HeightRequest = 45,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Padding = new Thickness(0, 0, 0, 0),
                BackgroundColor = Color.FromHex("#ffa509"),
                Children = { BouncedTitle }
            };
            // A half-transparent grey layer that sits over the whole page and under the dialog.
            // Its visibility is bound separately, to isAshesShadow, so the page model has to
            // switch it together with isBouncedLayout.
            AshesShadow = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.FromHex("#333333"),
                Opacity = 0.5
            };
            // FillAndExpand on both axes makes the shade cover the whole shared cell, including
            // the header and the bottom bar.
            AshesShadow.SetBinding(StackLayout.IsVisibleProperty, "isAshesShadow");
            // The two buttons sit side by side, each 150 wide with a 10 margin on the inner side.
            // That gives 320 plus 30 of padding, to fit within the dialog width.
            BtnLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Center,
                Spacing = 0,
                Padding = new Thickness(15, 0, 15, 20),
                Orientation = StackOrientation.Horizontal,
                Children = { ConfirmBtn, CancelBtn }
            };
            // ScreenW - 40 leaves 20 on each side, but the dialog is never narrower than the
            // 350-wide button row. For example, a width of 375 gives a dialog 335 wide.
            BouncedLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                BackgroundColor = Color.FromHex("#ffffff"),
                WidthRequest = Math.Max(ScreenW - 40,
                    ConfirmBtn.WidthRequest + ConfirmBtn.Margin.HorizontalThickness
                    + CancelBtn.WidthRequest + CancelBtn.Margin.HorizontalThickness
                    + BtnLayout.Padding.HorizontalThickness),
                Children = { BouncedTitleLayout, MessageOne, MessageTwo, MessageThree, BtnLayout }
            };
            // Visibility is bound to isBouncedLayout. Centred in the shared cell, the dialog
            // floats over the middle of the page.
            BouncedLayout.SetBinding(StackLayout.IsVisibleProperty, "isBouncedLayout");
            #endregion

            #region 分享布局
            // The share half uses a lighter orange than the preview half, so the two actions are
            // told apart.
            ShareLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Spacing = 0,
                Padding = new Thickness(0, 0, 0, 0),
                BackgroundColor = Color.FromHex("#ffb709"),
                Children = { Share }
            };

            // It is the same light orange as the icon cell, so the share half shows as one colour
            // block.
            ShareLabelLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Spacing = 0,
                Padding = new Thickness(0, 0, 0, 0),
                BackgroundColor = Color.FromHex("#ffb709"),
                Children = { ShareLabel }
            };

            // The 49 height and End alignment must match ShareBox, so that a tap on this half
            // lands on the share box above it.
            SImageAndLabelLayout = new StackLayout
            {
                HeightRequest = 49,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.End,
                BackgroundColor = Color.FromHex("#ffb709"),
                Spacing = 5,
                Padding = new Thickness(0, 0, 0, 0),
                Orientation = StackOrientation.Horizontal,
                Children = { ShareLayout, ShareLabelLayout }
            };

            // The darker orange sets the preview half apart from the share half.
            PreviewLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Spacing = 0,
                Padding = new Thickness(0, 0, 0, 0),
                BackgroundColor = Color.FromHex("#ffa509"),
                Children = { Preview }
            };

            // It is the same orange as the preview icon cell, so the preview half reads as one
            // block.
            PreviewLabelLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Spacing = 0,
                Padding = new Thickness(0, 0, 0, 0),
                BackgroundColor = Color.FromHex("#ffa509"),
                Children = { PreviewLabel }
            };

            // It matches the share half in height, alignment and spacing, so the two halves split
            // the bar equally.
            PImageAndLabelLayout = new StackLayout
            {
                HeightRequest = 49,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.End,
                BackgroundColor = Color.FromHex("#ffa509"),
                Spacing = 5,
                Padding = new Thickness(0, 0, 0, 0),
                Orientation = StackOrientation.Horizontal,
                Children = { PreviewLayout, PreviewLabelLayout }
            };
            // This is the visible share/preview bar, added at the end of WholeLayout. Its two
            // 49-high halves line up with ShareBox and PreviewBox in Share_Preview.
            ShareAndPreview = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Fill,
                BackgroundColor = Color.White,
                Spacing = 0,
                Padding = new Thickness(0, 0, 0, 0),
                Orientation = StackOrientation.Horizontal,
                Children = { SImageAndLabelLayout, PImageAndLabelLayout }
            };
            // Hiding the bar through isShareAndPreview removes it from WholeLayout's stack, so the
            // content above it gets that height back.
            ShareAndPreview.SetBinding(StackLayout.IsVisibleProperty, "isShareAndPreview");
            // This is the transparent tap overlay for the bar. Its height of 49, its End
            // alignment, and its two halves that fill equal widths must stay in step with
            // ShareAndPreview. Otherwise a tap lands on the wrong action.
            Share_Preview = new StackLayout
            {
                Spacing = 0,
                HeightRequest = 49,
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.End,
                Orientation = StackOrientation.Horizontal,
                Children = { ShareBox, PreviewBox }
            };
            #endregion

            // As the last child, the bar sits at the bottom of WholeLayout's stack, after the
            // empty panel.
            WholeLayout.Children.Add(ShareAndPreview);

            // All four children share one cell, so they stack in the order they are added. The
            // page content is at the bottom, then the transparent share/preview tap boxes, then
            // the grey shade, and the warning dialog is on top. Reordering these lines changes
            // which layer is drawn over the others.
            WholeGrid.Children.Add(WholeLayout, 0, 1);
            // Added second, the tap overlay lies above the page content, so it takes the taps at
            // the bottom of the page before the bar underneath.
            WholeGrid.Children.Add(Share_Preview, 0, 1);
            // The shade is the third layer, so when it is visible it lies over both the page
            // content and the tap overlay.
            WholeGrid.Children.Add(AshesShadow, 0, 1);
            // The dialog is added last, so it is drawn above the shade and receives taps ahead of
            // every layer under it.
            WholeGrid.Children.Add(BouncedLayout, 0, 1);
            #endregion
        }
        #endregion
    }
}
