/*
 * Builds a rental property detail screen entirely in code and ties it to
 * LeaseHouseDetailPageModel, which is the page's BindingContext. The constructor calls InitControl
 * to create the controls and tap recognizers, then SetBinding to attach text, visibility and
 * colors to page-model properties (mostly under LeaseHouseDatail), then SetLayoutFunc to assemble
 * everything. SetLayoutFunc produces a scrolling body with a banner, a bottom action bar, a
 * contact popup overlay and a floating edit panel in the top corner. That order is required,
 * because the later two steps read fields that only InitControl assigns. Taps either run bound
 * page-model commands or call page-model methods from handlers, and the carousel position is
 * copied back into the page model as the current image number.
 */
using System;
using System.ComponentModel;
using FFImageLoading.Cache;
using FFImageLoading.Forms;
using FreshMvvm;
using FenviVex.Common;
using FenviVex.Control;
using FenviVex.Models;
using FenviVex.PageModels.HouseSource;
using FenviVex.Services;
using Xamarin.Forms;

namespace FenviVex.Pages.HouseSource
{
    /// <summary>
    /// Detail page built on BaseContentPage. It uses the base page's title-bar members (TitleName,
    /// RightIcon, InitTitleLayout, baseLayout) and overrides OnRightIconClick to open the edit
    /// flow.
    /// </summary>
    public class LeaseHouseDetailPage : BaseContentPage
    {

        #region 控件
        /// <summary>
        /// 轮播图
        /// </summary>
        Xamarin.Forms.CarouselView _banner;

        /// <summary>
        /// 顶部轮播背景
        /// </summary>
        Grid _bannerGrid;

        /// <summary>
        /// 多图下展示
        /// </summary>
        Label _currentLabel;

        /// <summary>
        /// 点击实勘
        /// </summary>
        Label _doPushPhotoLab;

        /// <summary>
        /// 默认展示
        /// </summary>
        Image _showDefultPhotoImgV;

        /// <summary>
        /// 是否有轮播图
        /// </summary>
        bool _isHasBannerPhoto;

        /// <summary>
        /// 基础信息
        /// </summary>
        Grid _baseInfoGrid;

        /// <summary>
        /// 项目名字
        /// </summary>
        Label _projectNameLabel;

        /// <summary>
        /// 项目地址
        /// </summary>
        Label _projectAddress;

        /// <summary>
        /// 项目类型
        /// </summary>
        LabelBorder _projectTypeLabel;

        /// <summary>
        /// 地址地图
        /// </summary>
        Image _projectMap;

        /// <summary>
        /// 房子信息
        /// </summary>
        StackLayout _houseInfoLayout;

        /// <summary>
        /// 住宅
        /// </summary>
        Grid _houseInfoGrid;

        /// <summary>
        /// 商铺
        /// </summary>
        Grid _shopGrid;

        /// <summary>
        /// 办公
        /// </summary>
        Grid _officeGrid;

        /// <summary>
        /// 租金
        /// </summary>
        Label _totalPrirce;

        /// <summary>
        /// 户型
        /// </summary>
        Label _projectLayout;
        /// <summary>
        /// 面积
        /// </summary>
        Label _projectArea;

        /// <summary>
        /// 租金
        /// </summary>
        Label _shopPrirce;

        /// <summary>
        /// 日租金
        /// </summary>
        Label _shopDayPrirce;

        /// <summary>
        /// 面积
        /// </summary>
        Label _shopArea;

        /// <summary>
        /// 租金
        /// </summary>
        Label _officePrice;

        /// <summary>
        /// 面积
        /// </summary>
        Label _officeArea;

        /// <summary>
        /// 日租金
        /// </summary>
        Label _officeDayPrice;

        /// <summary>
        /// 房源详情 
        /// </summary>
        StackLayout _houseDetailInfoLayout;

        /// <summary>
        /// 房源详情 左
        /// </summary>
        Grid _leftInfoGrid;

        /// <summary>
        /// 房源详情 右
        /// </summary>
        Grid _rightInfoGrid;

        /// <summary>
        /// 房源item
        /// </summary>
        StackLayout _housrItemsStackL;

        /// <summary>
        /// item1
        /// </summary>
        LabelBorder _item1;
        /// <summary>
        /// item2
        /// </summary>
        LabelBorder _item2;

        /// <summary>
        /// item3
        /// </summary>
        LabelBorder _item3;

        /// <summary>
        /// 房源编号
        /// </summary>
        Label _projectNumber;

        /// <summary>
        /// 委托
        /// </summary>
        Label _delegate;

        /// <summary>
        /// 租赁类型
        /// </summary>
        Label _LeaseType;

        /// <summary>
        /// 楼层
        /// </summary>
        Label _floor;

        /// <summary>
        /// 朝向
        /// </summary>
        Label _toward;

        /// <summary>
        /// 钥匙
        /// </summary>
        Label _projectKey;

        /// <summary>
        /// 来源
        /// </summary>
        Label _projectSource;

        /// <summary>
        /// 装修
        /// </summary>
        Label _decoration;

        /// <summary>
        /// 建筑类型
        /// </summary>
        Label _buildType;

        /// <summary>
        /// 状态
        /// </summary>
        Label _statu;

        /// <summary>
        /// 业主
        /// </summary>
        StackLayout _PersosnStackL;

        /// <summary>
        /// 头像1
        /// </summary>
        Image _IconImg;

        /// <summary>
        /// 名字
        /// </summary>
        Label _nameLab;

        /// <summary>
        /// 地址
        /// </summary>
        Label _addressLan;

        /// <summary>
        /// 客户类型
        /// </summary>
        Label _peopleTypeLab;

        /// <summary>
        /// 带看记录
        /// </summary>
        StackLayout _leadSeeHistoryStackL;

        /// <summary>
        /// 带看记录标题
        /// </summary>
        Label _leadSeeLab;

        /// <summary>
        /// 显示历史带看次数
        /// </summary>
        Label _ShowLeadHistoryLab;

        /// <summary>
        /// 下一页箭头
        /// </summary>
        Image _goNextPageImgV1;

        /// <summary>
        /// 跟进记录
        /// </summary>
        StackLayout _followSeeHistoryStackL;

        /// <summary>
        /// 跟进记录标题
        /// </summary>
        Label _followSeeLab;

        /// <summary>
        /// 显示历史跟进次数
        /// </summary>
        Label _ShowFollowHistoryLab;


        /// <summary>
        /// 下一页箭头
        /// </summary>
        Image _goNextPageImgV2;



        /// <summary>
        /// 物主姓名
        /// </summary>
        Label _ownerNameLab;

        /// <summary>
        /// 物主电话
        /// </summary>
        Label _showOwnerTelLab;

        /// <summary>
        /// 其他人姓名
        /// </summary>
        Label _otherNameLab;

        /// <summary>
        /// 其他人电话
        /// </summary>
        Label _showOtherTelLab;

        /// <summary>
        /// 关系
        /// </summary>
        Label _relationshipLab;

        /// <summary>
        /// 备注
        /// </summary>
        Label _remarkLab;

        /// <summary>
        /// 客户短信
        /// </summary>
        Image _ownerMessageImgV;

        /// <summary>
        /// 客户电话
        /// </summary>
        Image _ownerPhoneImgV;

        /// <summary>
        /// 其他人短信
        /// </summary>
        Image _otherMessageImgV;

        /// <summary>
        /// 其他人电话
        /// </summary>
        Image _otherPhoneImgV;



        /// <summary>
        /// 灰色遮罩
        /// </summary>
        StackLayout _gryStackL;

        /// <summary>
        /// Backing field for pageLayout, which holds the stacked detail sections shown under the
        /// banner.
        /// </summary>
        StackLayout _pageLayout;

        /// <summary>
        /// Backing field for RootScrollV, the scroll view that carries the banner grid and
        /// pageLayout together.
        /// </summary>
        ScrollView _rootScrollV;

        /// <summary>
        /// Backing field for BottomGrid. InitControl fills it with the action buttons, and
        /// SetLayoutFunc places it under the scroll view.
        /// </summary>
        Grid _bottomGrid;

        /// <summary>
        /// Backing field for PopRootRel, the RelativeLayout that holds the title bar plus body,
        /// stretched to its parent's full size.
        /// </summary>
        RelativeLayout _popRootRelative;

        /// <summary>
        /// 联系人弹出框
        /// </summary>
        StackLayout _popWindowViewLay;


        /// <summary>
        /// 绑定加载的页面内容
        /// </summary>
        /// <value>The page layout.</value>
        StackLayout pageLayout
        {
            get
            {
                return _pageLayout;
            }
            set
            {
                // object.Equals compares against the current instance, so assigning the same
                // StackLayout again returns early and raises no change notification.
                if (object.Equals(_pageLayout, value))
                    return;

                _pageLayout = value;
                // Notification fires only after the field has changed, and nameof keeps the
                // reported name in step with the property if it is renamed.
                OnPropertyChanged(nameof(pageLayout));
            }

        }
      
        /// <summary>
        /// 滚动容器
        /// </summary>
        /// <value>The root scroll v iew.</value>
        ScrollView RootScrollV
        {
            get
            {
                return _rootScrollV;
            }
            set
            {
                // Same guard as pageLayout: reassigning the same ScrollView is ignored, so
                // listeners see only real replacements.
                if (object.Equals(_rootScrollV, value))
                    return;

                _rootScrollV = value;
                OnPropertyChanged(nameof(RootScrollV));
            }

        }

        /// <summary>
        /// 底部按钮
        /// </summary>
        /// <value>The bottom grid.</value>
        Grid BottomGrid
        {
            get
            {
                return _bottomGrid;
            }
            set
            {
                // Same equality guard, so assigning the same Grid again produces no notification.
                if (object.Equals(_bottomGrid, value))
                    return;

                _bottomGrid = value;
                OnPropertyChanged(nameof(BottomGrid));
            }

        }


        /// <summary>
        /// 最外层容器
        /// </summary>
        /// <value>The pop root relative.</value>
        RelativeLayout PopRootRel
        {
            get
            {
                return _popRootRelative;
            }
            set
            {
                // Same equality guard as the other layout properties, applied to the outer
                // RelativeLayout.
                if (object.Equals(_popRootRelative, value))
                    return;

                _popRootRelative = value;
                OnPropertyChanged(nameof(PopRootRel));
            }

        }

        #endregion

        /// <summary>
        /// Gets the view model.
        /// </summary>
        /// <value>The view model.</value>
        public LeaseHouseDetailPageModel ViewModel => BindingContext as LeaseHouseDetailPageModel;

        public LeaseHouseDetailPage()
        {
            // Title is the page's own Xamarin.Forms title. The custom title bar text comes from
            // TitleName, which SetLayoutFunc assigns later.
            Title = "出租房详情";
            BackgroundColor = Color.White;
            // InitControl must run before SetBinding and SetLayoutFunc. Both of those read fields
            // such as _houseInfoGrid, _baseInfoGrid and BottomGrid, which are null until
            // InitControl creates them.
            InitControl();
            //设置绑定
            SetBinding();
            //设置布局
            SetLayoutFunc();
        }

        /// <summary>
        /// Sets the layout func.
        /// </summary>
        void SetLayoutFunc()
        {

            // TitleName and RightIcon are set before InitTitleLayout is called. baseLayout, which
            // is placed at the top of fullBodyLayout below, comes from the base page.
            TitleName = "项目详情";
            RightIcon = "editClient.png";
            InitTitleLayout();

            // Sections are stacked in display order, with a horizontal line from UIFactory between
            // them. Spacing 0 keeps each line flush against the neighbouring sections.
            pageLayout = new StackLayout()
            {
                Spacing = 0,
                Children ={
                    //基础信息
                    _baseInfoGrid,
                    //分割线
                    UIFactory.CreateHorLine(),
                    //房源类型信息
                    _houseInfoLayout,
                    //分割线
                    UIFactory.CreateHorLine(),
                    //详情信息
                    _houseDetailInfoLayout,
                    //详情标签
                    _housrItemsStackL,
                    //分割线
                    UIFactory.CreateHorLine(),
                    //业主信息
                    _PersosnStackL,
                    //分割线
                    UIFactory.CreateHorLine(),
                    //带看信息
                    _leadSeeHistoryStackL,
                    //分割线
                    UIFactory.CreateHorLine(),
                    //跟进信息
                    _followSeeHistoryStackL,
                    UIFactory.CreateHorLine(),
                }

            };

            // The banner grid and pageLayout share one scroll content, so the banner scrolls away
            // with the details instead of staying pinned.
            RootScrollV = new ScrollView
            {
                Content = new StackLayout
                {
                    Children = {
                            //banner 加载的内容
                            _bannerGrid,
                            //页面加载的内容
                            pageLayout
                    }
                }
            };

            // This is bound by the name "PageVisible" on the BindingContext. While that value is
            // false the whole detail stack is hidden, but the banner grid above it has no such
            // binding.
            pageLayout.SetBinding(StackLayout.IsVisibleProperty, nameof(ViewModel.PageVisible));

            //滚动页面RootScrollV   还有底部按钮加上  最外层的Rel
            PopRootRel = new RelativeLayout();

            // The scroll view comes first and BottomGrid second. BottomGrid's EndAndExpand
            // vertical option pushes the action bar to the bottom of the remaining height.
            var bodyLayout = new StackLayout
            {
                Spacing = 0,
                Children ={
                    //页面信息
                    RootScrollV,
                    BottomGrid,
                },
            };

            // Puts the base page's title bar above the body, with no spacing, so the title and the
            // scroll area meet directly.
            var fullBodyLayout = new StackLayout
            {
                Spacing = 0,
                Children ={
                    //标题部分
                    baseLayout,
                    //页面信息
                    bodyLayout,
                },
            };

            // The action bar follows the same PageVisible flag as pageLayout, so buttons and
            // details appear and disappear together.
            BottomGrid.SetBinding(Grid.IsVisibleProperty, nameof(ViewModel.PageVisible));

            // The constraints pin fullBodyLayout to the origin with the parent's width and height.
            // For example, a 375 by 812 parent gives a child at (0,0) sized 375 by 812, and this
            // is recomputed whenever the parent resizes.
            PopRootRel
                .Children
                .Add(fullBodyLayout,
                     xConstraint: Constraint.RelativeToParent((RelativeLayout layoutView) => 0),
                     yConstraint: Constraint.RelativeToParent((RelativeLayout layoutView) => 0),
                     widthConstraint: Constraint.RelativeToParent((RelativeLayout layoutView) => layoutView.Width),
                     heightConstraint: Constraint.RelativeToParent((RelativeLayout layoutView) => layoutView.Height)
                    );

            _popWindowViewLay = GetPopWindowView();

            // Single star-width column with no spacing or padding. The page layer and the popup
            // are both placed into the same cell so that they overlap.
            var rootGrid = new Grid()
            {
                RowSpacing = 0,
                ColumnSpacing = 0,
                Padding = new Thickness(0, 0, 0, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                ColumnDefinitions = {
                    new ColumnDefinition{ Width = new GridLength (1, GridUnitType.Star) },
                },
                RowDefinitions ={
                     new RowDefinition{Height = GridLength.Auto},
                 },
            };

            rootGrid.Children.Add(PopRootRel, 0, 1);
            // Added after PopRootRel in the same cell, so this popup is drawn above the page. It
            // only shows while its ContactVisible binding is true.
            rootGrid.Children.Add(GetPopWindowView(), 0, 1);

            // The background image is 88 wide and 100 tall, which matches EditGrid's 88 width and
            // its two 50-unit rows, so it backs both buttons.
            var EditBackground = new Image()
            {
                Aspect = Aspect.AspectFill,
                HeightRequest = 100,
                WidthRequest = 88,
                Source = "EditBackground.png",
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Start,
            };

            // Two fixed rows of 50 make a 100-unit panel. Row 0 holds the edit-house action and
            // row 1 holds the upload action.
            var EditGrid = new Grid()
            {
                WidthRequest = 88,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.Start,
                RowSpacing = 0,
                RowDefinitions = new RowDefinitionCollection
                {
                    new RowDefinition { Height = 50 },
                    new RowDefinition { Height = 50 },
                },
                ColumnDefinitions = new ColumnDefinitionCollection
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                }
            };

            // The panel's top margin is platform dependent: 44 off iOS and 40 on iOS. On iOS it
            // becomes 65 when the device service reports the exact string "IPHONE_SIZE_5.8".
            if(Device.RuntimePlatform == Device.iOS)
            {
                EditGrid.Margin = new Thickness(0, 40, 0, 0);

                // Resolved from the FreshIOC container only on iOS, so an IDeviceTypServer
                // registration must exist before this page is constructed on that platform.
                var deviceServer = FreshIOC.Container.Resolve<IDeviceTypServer>(); 
                string DeviceTypeStr = deviceServer.GetDeviceTypeStrFunc();
                if (DeviceTypeStr == "IPHONE_SIZE_5.8")
                {
                    EditGrid.Margin = new Thickness(0, 65, 0, 0);
                }
            }
            else
            {
                EditGrid.Margin = new Thickness(0, 44, 0, 0);
            }

            // The attached Grid properties are set before the plain Add call, so the image sits in
            // column 0, row 0 and spans both rows behind the two labels.
            Grid.SetColumn(EditBackground, 0);
            Grid.SetRow(EditBackground, 0);
            Grid.SetRowSpan(EditBackground, 2);
            EditGrid.Children.Add(EditBackground);

            // Label in row 0 with EndAndExpand, so the text sits at the bottom edge of its 50-unit
            // row.
            EditGrid.Children.Add(new Label
            {
                Text = "编辑房源",
                FontSize = 14,
                TextColor = Color.White,
                VerticalOptions = LayoutOptions.EndAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            }, 0, 0);

            // An invisible BoxView covering row 0 catches taps anywhere in the cell, not only on
            // the label text. It is added after the label, so it lies on top.
            var EditHouseGesture = new BoxView
            {
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.Fill
            };
            var editHouseTap = new TapGestureRecognizer();
            EditHouseGesture.GestureRecognizers.Add(editHouseTap);
            // A tap runs EditHouseGesture_Tapped, which calls ViewModel.EditHouseInfo and then
            // hides the panel.
            editHouseTap.Tapped += EditHouseGesture_Tapped;

            EditGrid.Children.Add(EditHouseGesture, 0, 0);

            EditGrid.Children.Add(new Label
            {
                Text = "上传实勘",
                FontSize = 14,
                TextColor = Color.White,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
            }, 0, 1);

            // Same tap-catching overlay for row 1, laid over the "上传实勘" label.
            var EditHouseImgGesture = new BoxView
            {
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.Fill
            };
            var editHouseImgTap = new TapGestureRecognizer();
            EditHouseImgGesture.GestureRecognizers.Add(editHouseImgTap);
            // A tap runs EditHouseImgGesture_Tapped, which calls ViewModel.EditHouseImg and then
            // hides the panel.
            editHouseImgTap.Tapped += EditHouseImgGesture_Tapped;

            EditGrid.Children.Add(EditHouseImgGesture, 0, 1);


            // The whole edit panel is visible only while IsEditAndDelete is true. Both tap
            // handlers set it back to false after they act.
            EditGrid.SetBinding(IsVisibleProperty, nameof(ViewModel.IsEditAndDelete));






            // EditGrid shares cell 0,0 with rootGrid and is added second, so it draws above the
            // page. Its End/Start options place it in the top-right corner.
            var reportGrid = new Grid()
            {
                Children = {
                      {rootGrid,0,0},
                       {EditGrid,0,0},
                }
            };


            // This grid becomes the page content, replacing anything the base page may have
            // assigned earlier.
            Content = reportGrid;

        }

        /// <summary>
        /// 初始化控件
        /// </summary>
        void InitControl()
        {
            //轮播图
            _banner = new Xamarin.Forms.CarouselView
            {
                ItemTemplate = new DataTemplate(CreateBannerItemView)
            };
            // ItemsSource follows BannerList. Each item gets a view from CreateBannerItemView, and
            // position changes update the counter through _banner_ItemSelected.
            _banner.SetBinding<LeaseHouseDetailPageModel>(ItemsView.ItemsSourceProperty, vm => vm.BannerList);
            _banner.CurrentItemChanged += _banner_ItemSelected;
            _banner.Position = 0;

            // GetHavePhotoBannerFunc inserts _banner into its grid and creates _currentLabel, so
            // it must run after _banner is built.
            _bannerGrid = GetHavePhotoBannerFunc();

            //基础信息
            _baseInfoGrid = new Grid
            {
                RowSpacing = 0,
                Padding = new Thickness(15, 0, 15, 0)
            };
            // Two auto-height rows: row 0 holds the name and type tag, and row 1 holds the address
            // and the map icon.
            for (int row = 0; row < 2; row++)
            {
                _baseInfoGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            }

            _projectNameLabel = new Label
            {
                Margin = new Thickness(0, 10, 0, 10),
                FontSize = 15,
                TextColor = Color.FromHex("#333333"),
                VerticalOptions = LayoutOptions.Center
            };

            _projectTypeLabel = new LabelBorder { VerticalOptions = LayoutOptions.Center };

            _projectAddress = new Label
            {
                Margin = new Thickness(0, 0, 0, 10),
                FontSize = 13,
                TextColor = Color.FromHex("#afafaf"),
                VerticalOptions = LayoutOptions.Center
            };

            _projectMap = new Image
            {
                Margin = new Thickness(0, 0, 0, 10),
                Source = "map.png",
                VerticalOptions = LayoutOptions.Center
            };

            var projectMapTap = new TapGestureRecognizer();
            // The map icon tap runs projectMapGerComm on the page model, resolved through the
            // BindingContext the recognizer inherits from the image.
            projectMapTap.SetBinding<LeaseHouseDetailPageModel>(TapGestureRecognizer.CommandProperty, vm => vm.projectMapGerComm);
            _projectMap.GestureRecognizers.Add(projectMapTap);

            _baseInfoGrid.Children.Add(new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children = {
                    _projectNameLabel,
                    _projectTypeLabel
                }
            }, 0, 0);

            _baseInfoGrid.Children.Add(new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children = {
                    _projectAddress,
                    _projectMap
                }
            }, 0, 1);

            //房源类型信息
            _houseInfoLayout = new StackLayout
            {
                BackgroundColor = Color.White,
                Padding = new Thickness(15, 0, 15, 0),
                HeightRequest = 40
            };

            // These are factories rather than shared instances, because each grid needs its own
            // column collection and its own labels. A view can have only one parent.
            Func<ColumnDefinitionCollection> createInfoColumns = () => new ColumnDefinitionCollection
            {
                new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                new ColumnDefinition { Width = 1 },
                new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                new ColumnDefinition { Width = 1 },
                new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
            };

            // Creates the red 14-point, centred label used for every price, layout and area value
            // in the three type grids.
            Func<Label> createRedLabel = () => new Label
            {
                FontSize = 14,
                TextColor = Color.FromHex("#ff1a09"),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.Center
            };

            // Creates a 1-unit grey vertical bar used as the column separator in the shop and
            // office grids.
            Func<BoxView> createVerLine = () => new BoxView
            {
                HorizontalOptions = LayoutOptions.EndAndExpand,
                WidthRequest = 1,
                BackgroundColor = Color.FromHex("#eeeeee"),
                VerticalOptions = LayoutOptions.CenterAndExpand
            };

            //住宅
            _houseInfoGrid = new Grid { VerticalOptions = LayoutOptions.CenterAndExpand };
            // The residential grid uses the same five-column pattern as the shop and office grids.
            // Its separators are "|" text labels instead of BoxViews.
            _houseInfoGrid.ColumnDefinitions = createInfoColumns();

            _totalPrirce = createRedLabel();
            _projectLayout = createRedLabel();
            _projectArea = createRedLabel();

            _houseInfoGrid.Children.Add(_totalPrirce, 0, 0);
            _houseInfoGrid.Children.Add(new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                Text = "|",
                BackgroundColor = Color.FromHex("#eeeeee"),
                VerticalOptions = LayoutOptions.Center
            }, 1, 0);
            _houseInfoGrid.Children.Add(_projectLayout, 2, 0);
            _houseInfoGrid.Children.Add(new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                Text = "|",
                BackgroundColor = Color.FromHex("#eeeeee"),
                VerticalOptions = LayoutOptions.Center
            }, 3, 0);
            _houseInfoGrid.Children.Add(_projectArea, 4, 0);

            //商铺
            _shopGrid = new Grid { VerticalOptions = LayoutOptions.CenterAndExpand };
            _shopGrid.ColumnDefinitions = createInfoColumns();

            _shopPrirce = createRedLabel();
            _shopDayPrirce = createRedLabel();
            _shopArea = createRedLabel();

            _shopGrid.Children.Add(_shopPrirce, 0, 0);
            _shopGrid.Children.Add(createVerLine(), 1, 0);
            _shopGrid.Children.Add(_shopDayPrirce, 2, 0);
            _shopGrid.Children.Add(createVerLine(), 3, 0);
            _shopGrid.Children.Add(_shopArea, 4, 0);

            //办公
            _officeGrid = new Grid { VerticalOptions = LayoutOptions.CenterAndExpand };
            _officeGrid.ColumnDefinitions = createInfoColumns();

            _officePrice = createRedLabel();
            _officeDayPrice = createRedLabel();
            _officeArea = createRedLabel();

            _officeGrid.Children.Add(_officePrice, 0, 0);
            _officeGrid.Children.Add(createVerLine(), 1, 0);
            _officeGrid.Children.Add(_officeDayPrice, 2, 0);
            _officeGrid.Children.Add(createVerLine(), 3, 0);
            _officeGrid.Children.Add(_officeArea, 4, 0);

            // All three type grids are added. Which ones actually show is decided by the
            // HouseVisible, ShopVisible and OfficeVisible bindings in SetBinding.
            _houseInfoLayout.Children.Add(_houseInfoGrid);
            _houseInfoLayout.Children.Add(_shopGrid);
            _houseInfoLayout.Children.Add(_officeGrid);

            //详情信息
            _houseDetailInfoLayout = new StackLayout
            {
                Margin = new Thickness(15, 10, 15, 0),
                Orientation = StackOrientation.Horizontal,
                Spacing = 0
            };

            // RowSpacing 13 sets the vertical gap between label rows. The right grid expands to
            // the end, so the two columns of facts sit at opposite edges.
            _leftInfoGrid = new Grid { RowSpacing = 13 };
            _rightInfoGrid = new Grid
            {
                RowSpacing = 13,
                HorizontalOptions = LayoutOptions.EndAndExpand
            };

            // Each grid gets auto-height rows and two auto-width columns: a grey caption on the
            // left and a value label on the right.
            for (int row = 0; row < 5; row++)
            {
                _leftInfoGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                _rightInfoGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            }
            for (int column = 0; column < 2; column++)
            {
                _leftInfoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                _rightInfoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            }

            _leftInfoGrid.Children.Add(CreateLabel("房源编号:", "#afafaf"), 0, 0);
            // The house number value is red (#ff1a09), while the other values use #333333.
            _projectNumber = CreateLabel("", "#ff1a09");
            _leftInfoGrid.Children.Add(_projectNumber, 1, 0);

            _leftInfoGrid.Children.Add(CreateLabel("委托:", "#afafaf"), 0, 1);
            _delegate = CreateLabel("", "#333333");
            _leftInfoGrid.Children.Add(_delegate, 1, 1);

            var buildTypeTitleLab = CreateLabel("建筑类型:", "#afafaf");
            // The caption starts as "建筑类型:", but the binding to HouseLabel1 replaces it with the
            // page model's text. The string path is only checked at runtime, so a misspelling just
            // leaves the initial text in place.
            buildTypeTitleLab.SetBinding(Label.TextProperty, "HouseLabel1");
            _leftInfoGrid.Children.Add(buildTypeTitleLab, 0, 2);
            _buildType = CreateLabel("", "#333333");
            _leftInfoGrid.Children.Add(_buildType, 1, 2);

            var towardTitleLab = CreateLabel("朝向:", "#afafaf");
            // The caption text is taken from HouseLabel3, which overrides the initial "朝向:".
            towardTitleLab.SetBinding(Label.TextProperty, "HouseLabel3");
            _leftInfoGrid.Children.Add(towardTitleLab, 0, 3);
            _toward = CreateLabel("", "#333333");
            _leftInfoGrid.Children.Add(_toward, 1, 3);

            _rightInfoGrid.Children.Add(CreateLabel("钥匙", "#afafaf"), 0, 0);
            _projectKey = CreateLabel("", "#333333");
            _rightInfoGrid.Children.Add(_projectKey, 1, 0);

            _rightInfoGrid.Children.Add(CreateLabel("来源:", "#afafaf"), 0, 1);
            _projectSource = CreateLabel("", "#333333");
            _rightInfoGrid.Children.Add(_projectSource, 1, 1);

            var decorationTitleLab = CreateLabel("装修:", "#afafaf");
            // The caption text is taken from HouseLabel2, which overrides the initial "装修:".
            decorationTitleLab.SetBinding(Label.TextProperty, "HouseLabel2");
            _rightInfoGrid.Children.Add(decorationTitleLab, 0, 2);
            _decoration = CreateLabel("", "#333333");
            _rightInfoGrid.Children.Add(_decoration, 1, 2);

            _rightInfoGrid.Children.Add(CreateLabel("楼层:", "#afafaf"), 0, 3);
            _floor = CreateLabel("", "#333333");
            _rightInfoGrid.Children.Add(_floor, 1, 3);

            // Left grid first, then right grid, inside a horizontal stack with no spacing. The
            // right grid's EndAndExpand pushes it to the far edge.
            _houseDetailInfoLayout.Children.Add(_leftInfoGrid);
            _houseDetailInfoLayout.Children.Add(_rightInfoGrid);

            //详情标签
            _item1 = new LabelBorder();
            _item2 = new LabelBorder();
            _item3 = new LabelBorder();

            // Horizontal row of three tag badges, 10 units apart. SetBinding gives each badge its
            // own text, color and visibility, so hidden tags leave no gap.
            _housrItemsStackL = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal,
                Spacing = 10,
                Margin = new Thickness(15, 0, 0, 10),
                Children = {
                    _item1,
                    _item2,
                    _item3
                }
            };

            //业主信息
            _IconImg = new Image
            {
                HeightRequest = 60,
                WidthRequest = 60,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start
            };

            _nameLab = new Label
            {
                TextColor = Color.FromHex("#333333"),
                FontSize = 13,
                HorizontalTextAlignment = TextAlignment.Start,
                HorizontalOptions = LayoutOptions.Start
            };

            _addressLan = new Label
            {
                TextColor = Color.FromHex("#afafaf"),
                FontSize = 12,
                HorizontalTextAlignment = TextAlignment.Start
            };

            _peopleTypeLab = new Label
            {
                TextColor = Color.FromHex("#333333"),
                FontSize = 13
            };

            // 44 by 44 phone icon pinned to the end of the owner row.
            var callPhoneImgV = new Image
            {
                Source = "phone.png",
                HeightRequest = 44,
                WidthRequest = 44,
                Aspect = Aspect.AspectFill,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Start
            };

            var callPhoneTap = new TapGestureRecognizer();
            // The phone icon tap runs callPhoneImgVGerComm on the page model.
            callPhoneTap.SetBinding<LeaseHouseDetailPageModel>(TapGestureRecognizer.CommandProperty, vm => vm.callPhoneImgVGerComm);
            callPhoneImgV.GestureRecognizers.Add(callPhoneTap);

            // Owner row layout: 60-unit avatar, then an expanding column with name and address on
            // one line and the customer type below, then the phone icon at the far end.
            _PersosnStackL = new StackLayout
            {
                Margin = new Thickness(15, 10, 10, 10),
                Orientation = StackOrientation.Horizontal,
                Spacing = 5,
                Children = {
                    _IconImg,
                    new StackLayout
                    {
                        Spacing = 10,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.Start,
                        Children = {
                            new StackLayout
                            {
                                Orientation = StackOrientation.Horizontal,
                                Spacing = 15,
                                VerticalOptions = LayoutOptions.Start,
                                Margin = new Thickness(0, 10, 0, 0),
                                Children = {
                                    _nameLab,
                                    _addressLan
                                }
                            },
                            _peopleTypeLab
                        }
                    },
                    callPhoneImgV
                }
            };

            //带看信息
            _leadSeeLab = new Label
            {
                Text = "带看记录",
                TextColor = Color.FromHex("#afafaf"),
                FontSize = 13,
                HorizontalTextAlignment = TextAlignment.Start,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };

            // Small right-aligned label holding the lead-visit history text from LeadHistotyStr,
            // shown just before the arrow.
            _ShowLeadHistoryLab = new Label
            {
                TextColor = Color.FromHex("#333333"),
                FontSize = 11,
                HorizontalTextAlignment = TextAlignment.End,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };

            _goNextPageImgV1 = new Image
            {
                Source = "nextPage.png",
                HeightRequest = 22,
                WidthRequest = 22,
                Aspect = Aspect.AspectFit,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center
            };

            // Fixed 40-unit row: caption at the start, then the count, then the arrow at the end.
            _leadSeeHistoryStackL = new StackLayout
            {
                Margin = new Thickness(15, 2, 10, 0),
                Orientation = StackOrientation.Horizontal,
                Spacing = 4,
                Children = {
                    _leadSeeLab,
                    _ShowLeadHistoryLab,
                    _goNextPageImgV1
                },
                HeightRequest = 40
            };

            var leadSeeHistoryTap = new TapGestureRecognizer();
            // The recognizer is on the whole StackLayout, so tapping anywhere in the row runs
            // goLeadSeeHistotyGerComm.
            leadSeeHistoryTap.SetBinding<LeaseHouseDetailPageModel>(TapGestureRecognizer.CommandProperty, vm => vm.goLeadSeeHistotyGerComm);
            _leadSeeHistoryStackL.GestureRecognizers.Add(leadSeeHistoryTap);

            //跟进信息
            _followSeeLab = new Label
            {
                Text = "跟进记录",
                TextColor = Color.FromHex("#afafaf"),
                FontSize = 13,
                HorizontalTextAlignment = TextAlignment.Start,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };

            _ShowFollowHistoryLab = new Label
            {
                TextColor = Color.FromHex("#333333"),
                FontSize = 11,
                HorizontalTextAlignment = TextAlignment.End,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };

            _goNextPageImgV2 = new Image
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                Source = "nextPage.png",
                HeightRequest = 22,
                WidthRequest = 22,
                Aspect = Aspect.AspectFit
            };

            // Same 40-unit row pattern as the lead history row, used for follow-up records.
            _followSeeHistoryStackL = new StackLayout
            {
                HeightRequest = 40,
                Margin = new Thickness(15, 2, 10, 0),
                Orientation = StackOrientation.Horizontal,
                Spacing = 4,
                Children = {
                    _followSeeLab,
                    _ShowFollowHistoryLab,
                    _goNextPageImgV2
                }
            };

            var followSeeHistoryTap = new TapGestureRecognizer();
            // Tapping anywhere in the follow-up row runs gofollowSeeHistotyGerComm.
            followSeeHistoryTap.SetBinding<LeaseHouseDetailPageModel>(TapGestureRecognizer.CommandProperty, vm => vm.gofollowSeeHistotyGerComm);
            _followSeeHistoryStackL.GestureRecognizers.Add(followSeeHistoryTap);

            //底部按钮
            BottomGrid = new Grid
            {
                ColumnSpacing = 0,
                RowSpacing = 0,
                Padding = 0,
                VerticalOptions = LayoutOptions.EndAndExpand,
                RowDefinitions = new RowDefinitionCollection
                {
                    new RowDefinition { Height = 50 },
                }
            };
            // Three equal star columns share the bar width. Each button is built from a colored
            // background, a centred label and, where present, a transparent tap target.
            for (int column = 0; column < 3; column++)
            {
                BottomGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            }

            // White fill behind the first column, so the add-to-shop button has an opaque
            // background over the scroll area.
            BottomGrid.Children.Add(new BoxView
            {
                BackgroundColor = Color.White,
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.Fill
            }, 0, 0);

            var weidianImgV = new Image
            {
                Source = "weidianshoucang.png",
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 23,
                HeightRequest = 23
            };
            // Source is bound by the string path "isoure". The static image above shows until the
            // binding supplies a value from the BindingContext.
            weidianImgV.SetBinding(Image.SourceProperty, "isoure");

            var weidianStackL = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Center,
                Orientation = StackOrientation.Horizontal,
                Children = {
                    weidianImgV,
                    new Label
                    {
                        Text = "加入微店",
                        FontSize = 14,
                        TextColor = Color.FromHex("#333333"),
                        VerticalOptions = LayoutOptions.Center
                    }
                }
            };

            var weidianTap = new TapGestureRecognizer();
            // The add-to-shop tap runs the command named "LeaseCommand", looked up by string path
            // on the BindingContext.
            weidianTap.SetBinding(TapGestureRecognizer.CommandProperty, "LeaseCommand");
            weidianStackL.GestureRecognizers.Add(weidianTap);

            BottomGrid.Children.Add(weidianStackL, 0, 0);

            //写跟进
            BottomGrid.Children.Add(new BoxView
            {
                BackgroundColor = Color.FromHex("#ffb709"),
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.Fill
            }, 1, 0);

            BottomGrid.Children.Add(new Label
            {
                Text = "写跟进",
                FontSize = 14,
                TextColor = Color.White,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            }, 1, 0);

            // Transparent overlay added after the background and label, so it sits on top and
            // takes taps across the whole cell.
            var writeFollowUpBox = new BoxView
            {
                BackgroundColor = Color.Transparent,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.Fill
            };
            var writeFollowUpTap = new TapGestureRecognizer();
            // The write-follow-up tap runs DoWriterFollowUpComm on the page model.
            writeFollowUpTap.SetBinding<LeaseHouseDetailPageModel>(TapGestureRecognizer.CommandProperty, vm => vm.DoWriterFollowUpComm);
            writeFollowUpBox.GestureRecognizers.Add(writeFollowUpTap);
            BottomGrid.Children.Add(writeFollowUpBox, 1, 0);

            //去联系
            BottomGrid.Children.Add(new BoxView
            {
                BackgroundColor = Color.FromHex("#ffa509"),
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.Fill
            }, 2, 0);

            BottomGrid.Children.Add(new Label
            {
                Text = "去联系",
                FontSize = 14,
                TextColor = Color.White,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            }, 2, 0);

            // Transparent tap target over the contact cell, layered above its background and
            // label.
            var seeContactBox = new BoxView
            {
                BackgroundColor = Color.Transparent,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.Fill
            };
            var seeContactTap = new TapGestureRecognizer();
            // The contact tap runs the command named "SeeContactCommand", bound by string path.
            seeContactTap.SetBinding(TapGestureRecognizer.CommandProperty, "SeeContactCommand");
            seeContactBox.GestureRecognizers.Add(seeContactTap);
            BottomGrid.Children.Add(seeContactBox, 2, 0);

            //录带看
            BottomGrid.Children.Add(new BoxView
            {
                BackgroundColor = Color.FromHex("#ffb709"),
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.Fill
            }, 3, 0);

            BottomGrid.Children.Add(new Label
            {
                Text = "录带看",
                FontSize = 14,
                TextColor = Color.White,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            }, 3, 0);

            var lookBox = new BoxView
            {
                BackgroundColor = Color.Transparent,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.Fill
            };
            var lookTap = new TapGestureRecognizer();
            // The record-visit tap runs the command named "TaplookCommand", bound by string path.
            lookTap.SetBinding(TapGestureRecognizer.CommandProperty, "TaplookCommand");
            lookBox.GestureRecognizers.Add(lookTap);
            BottomGrid.Children.Add(lookBox, 3, 0);

            //联系人
            _ownerNameLab = GetBlackLab();
            // The contact name and phone labels all come from GetBlackLab, so they share the
            // 12-point #333333 left-aligned style.
            _showOwnerTelLab = GetBlackLab();
            _otherNameLab = GetBlackLab();
            _showOtherTelLab = GetBlackLab();

            _relationshipLab = new Label
            {
                TextColor = Color.FromHex("#333333"),
                FontSize = 12
            };

            _remarkLab = new Label
            {
                FontSize = 12,
                TextColor = Color.FromHex("#afafaf"),
                HorizontalTextAlignment = TextAlignment.Start
            };

            _ownerMessageImgV = new Image
            {
                Source = "textMessage.png",
                WidthRequest = 37,
                HeightRequest = 37,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.End
            };

            var ownerMessageTap = new TapGestureRecognizer();
            // The owner message icon tap runs OwnerMessageImgVGerComm on the page model.
            ownerMessageTap.SetBinding<LeaseHouseDetailPageModel>(TapGestureRecognizer.CommandProperty, vm => vm.OwnerMessageImgVGerComm);
            _ownerMessageImgV.GestureRecognizers.Add(ownerMessageTap);

            _ownerPhoneImgV = new Image
            {
                Source = "phone.png",
                WidthRequest = 44,
                HeightRequest = 44,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.End
            };

            var ownerPhoneTap = new TapGestureRecognizer();
            // The owner phone icon tap runs OwnerPhoneImgVGerComm on the page model.
            ownerPhoneTap.SetBinding<LeaseHouseDetailPageModel>(TapGestureRecognizer.CommandProperty, vm => vm.OwnerPhoneImgVGerComm);
            _ownerPhoneImgV.GestureRecognizers.Add(ownerPhoneTap);
        }

        /// <summary>
        /// 轮播图单项
        /// </summary>
        static object CreateBannerItemView()
        {
            // FFImageLoading CachedImage kept in a disk cache for one minute. DownsampleToViewSize
            // decodes each picture at the view's size rather than full resolution, which cuts
            // memory use in the carousel.
            var bannerImage = new CachedImage
            {
                Aspect = Aspect.AspectFill,
                DownsampleToViewSize = true,
                CacheDuration = TimeSpan.FromMinutes(1),
                CacheType = CacheType.Disk
            };
            // Each carousel item's BindingContext is a Banner, so the image source comes from
            // Banner.Image.
            bannerImage.SetBinding<Banner>(CachedImage.SourceProperty, m => m.Image);

            var bannerTap = new TapGestureRecognizer();
            bannerTap.SetBinding<Banner>(TapGestureRecognizer.CommandProperty, m => m.BrowserCommand);
            // The "." binding passes the Banner item itself as the command parameter, so
            // BrowserCommand receives the banner that was tapped.
            bannerTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
            bannerImage.GestureRecognizers.Add(bannerTap);

            return bannerImage;
        }


        private void ReportGesture_Tapped(object sender, EventArgs e)
        {
            // Shows the contact popup by setting IsVisible directly on the stored popup view.
            _popWindowViewLay.IsVisible = true;
        }

        private void PopViewGer_Tapped(object sender, EventArgs e)
        {
            // The mask tap hides the popup first and then lets the page model decide, through
            // CheckNeedFollowUp, whether a follow-up is needed.
            _popWindowViewLay.IsVisible = false;
            ViewModel.CheckNeedFollowUp();
        }


        /// <summary>
        /// 设置绑定
        /// </summary>
        void SetBinding()
        {
            //房源信息展示
            _houseInfoGrid.SetBinding(IsVisibleProperty, nameof(ViewModel.HouseVisible));//是否显示
            //房源信息展示
            _shopGrid.SetBinding(IsVisibleProperty, nameof(ViewModel.ShopVisible));//是否显示
            //房源信息展示
            _officeGrid.SetBinding(IsVisibleProperty, nameof(ViewModel.OfficeVisible));//是否显示

            // Each expression binding walks through LeaseHouseDatail. Labels pick up a new
            // LeaseHouseDatail object only if the page model raises change notification for it.
            _projectNameLabel.SetBinding<LeaseHouseDetailPageModel>(Label.TextProperty, m => m.LeaseHouseDatail.ProjectName);
            _projectTypeLabel.SetBinding<LeaseHouseDetailPageModel>(LabelBorder.LabelTextProperty, m => m.LeaseHouseDatail.ProjectType);
            // The type badge takes both its text and its tint color from LeaseHouseDatail, so the
            // badge color follows the property type.
            _projectTypeLabel.SetBinding<LeaseHouseDetailPageModel>(LabelBorder.TintColorProperty, m => m.LeaseHouseDatail.ProjectTypeColor);
            _projectAddress.SetBinding<LeaseHouseDetailPageModel>(Label.TextProperty, m => m.LeaseHouseDatail.ProjectAddress);
            _totalPrirce.SetBinding<LeaseHouseDetailPageModel>(Label.TextProperty, m => m.LeaseHouseDatail.TotalPriceDisplay);//租金
            _projectLayout.SetBinding<LeaseHouseDetailPageModel>(Label.TextProperty, m => m.LeaseHouseDatail.ProjectLayout);//户型
            _projectArea.SetBinding<LeaseHouseDetailPageModel>(Label.TextProperty, m => m.LeaseHouseDatail.ProjectArea);
            //商铺
            _shopPrirce.SetBinding<LeaseHouseDetailPageModel>(Label.TextProperty, m => m.LeaseHouseDatail.ShopPriceDispiay);//租金

            _shopDayPrirce.SetBinding<LeaseHouseDetailPageModel>(Label.TextProperty, m => m.LeaseHouseDatail.ShopDayPriceDispiay);//日租金
            // The shop area shows ProjectArea, the same value the residential grid shows.
            _shopArea.SetBinding<LeaseHouseDetailPageModel>(Label.TextProperty, m => m.LeaseHouseDatail.ProjectArea);//总面积

            //办公 
            _officePrice.SetBinding<LeaseHouseDetailPageModel>(Label.TextProperty, m => m.LeaseHouseDatail.OfficePriceDispiay);
            _officeDayPrice.SetBinding<LeaseHouseDetailPageModel>(Label.TextProperty, m => m.LeaseHouseDatail.OfficeDayPriceDispiay);
            // The office area also reuses ProjectArea, so all three type grids display one area
            // field.
            _officeArea.SetBinding<LeaseHouseDetailPageModel>(Label.TextProperty, m => m.LeaseHouseDatail.ProjectArea);

            _projectNumber.SetBinding<LeaseHouseDetailPageModel>(Label.TextProperty, m => m.LeaseHouseDatail.ProjectNumber);
            _delegate.SetBinding<LeaseHouseDetailPageModel>(Label.TextProperty, m => m.LeaseHouseDatail.Delegate);
            _floor.SetBinding<LeaseHouseDetailPageModel>(Label.TextProperty, m => m.LeaseHouseDatail.FloorNumber);
            _toward.SetBinding<LeaseHouseDetailPageModel>(Label.TextProperty, m => m.LeaseHouseDatail.Toward);
            _projectKey.SetBinding<LeaseHouseDetailPageModel>(Label.TextProperty, m => m.LeaseHouseDatail.ProjectKey);
            _projectSource.SetBinding<LeaseHouseDetailPageModel>(Label.TextProperty, m => m.LeaseHouseDatail.ProjectSource);
            _decoration.SetBinding<LeaseHouseDetailPageModel>(Label.TextProperty, m => m.LeaseHouseDatail.Decoration);
            _buildType.SetBinding<LeaseHouseDetailPageModel>(Label.TextProperty, m => m.LeaseHouseDatail.BuildingType);
            //item
            _item1.SetBinding<LeaseHouseDetailPageModel>(LabelBorder.LabelTextProperty, m => m.LeaseHouseDatail.ItemStr1);
            _item2.SetBinding<LeaseHouseDetailPageModel>(LabelBorder.LabelTextProperty, m => m.LeaseHouseDatail.ItemStr2);
            _item3.SetBinding<LeaseHouseDetailPageModel>(LabelBorder.LabelTextProperty, m => m.LeaseHouseDatail.ItemStr3);

            // Each badge is hidden independently when its Item*Visible value is false, and the
            // horizontal stack closes the gap.
            _item1.SetBinding<LeaseHouseDetailPageModel>(LabelBorder.IsVisibleProperty, m => m.LeaseHouseDatail.Item1Visible);
            _item2.SetBinding<LeaseHouseDetailPageModel>(LabelBorder.IsVisibleProperty, m => m.LeaseHouseDatail.Item2Visible);
            _item3.SetBinding<LeaseHouseDetailPageModel>(LabelBorder.IsVisibleProperty, m => m.LeaseHouseDatail.Item3Visible);

            _item1.SetBinding<LeaseHouseDetailPageModel>(LabelBorder.TintColorProperty, m => m.LeaseHouseDatail.Item1Color);
            _item2.SetBinding<LeaseHouseDetailPageModel>(LabelBorder.TintColorProperty, m => m.LeaseHouseDatail.Item2Color);
            _item3.SetBinding<LeaseHouseDetailPageModel>(LabelBorder.TintColorProperty, m => m.LeaseHouseDatail.Item3Color);

            //客户
            _IconImg.SetBinding(Image.SourceProperty, "LeaseHouseDatail.IconImgSourceStr");
            _nameLab.SetBinding<LeaseHouseDetailPageModel>(Label.TextProperty, m => m.LeaseHouseDatail.PeopleNameStr);
            _addressLan.SetBinding<LeaseHouseDetailPageModel>(Label.TextProperty, m => m.LeaseHouseDatail.AddressStr);
            _peopleTypeLab.SetBinding<LeaseHouseDetailPageModel>(Label.TextProperty, m => m.LeaseHouseDatail.PeopleTyprStr);

            //带看
            _ShowLeadHistoryLab.SetBinding<LeaseHouseDetailPageModel>(Label.TextProperty, m => m.LeaseHouseDatail.LeadHistotyStr);//记录条数

            //跟进
            _ShowFollowHistoryLab.SetBinding<LeaseHouseDetailPageModel>(Label.TextProperty, m => m.LeaseHouseDatail.FollowHistotyStr);//记录条数
        }

        /// <summary>
        /// Creates a 13-point label with the given text. color must be a hex string that
        /// Color.FromHex accepts, such as "#afafaf" for captions or "#ff1a09" for the house number.
        /// </summary>
        public Label CreateLabel(string text, string color)
        {
            var lab = new Label()
            {
                FontSize = 13,
                TextColor = Color.FromHex(color),
                Text = text,
            };
            return lab;
        }

        private void _banner_ItemSelected(object sender, CurrentItemChangedEventArgs e)
        {
            // Shows the 1-based carousel position: Position 0 displays "1" and Position 2 displays
            // "3". The same text is copied into ViewModel.currentText.
            _currentLabel.Text = (_banner.Position + 1).ToString();
            ViewModel.currentText = _currentLabel.Text;
        }

        /// <summary>
        /// Gets the have photo banner func.
        /// </summary>
        /// <returns>The have photo banner func.</returns>
        Grid GetHavePhotoBannerFunc()
        {
            // All banner layers share cell 0,0 and are drawn in the order they are added: default
            // picture, carousel, page counter, upload button, then a white cover on top.
            var basegrid = new Grid()
            {
                BackgroundColor = Color.FromHex("#eeeeee")
            };

            // 230-unit default picture under the carousel, visible wherever the carousel shows no
            // image.
            basegrid.Children.Add(new Image()
            {
                HeightRequest = 230,
                Aspect = Aspect.Fill,
                Source = "defaultDetail.png",
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill
            }, 0, 0);
            basegrid.Children.Add(_banner, 0, 0);

            _currentLabel = new Label()
            {
                TextColor = Color.White,
                FontSize = 16
            };

            var rightLabel = new Label()
            {
                TextColor = Color.White,
                FontSize = 16
            };

            // nameof yields just "Total", so this binds to a property named Total on the page's
            // actual BindingContext, whatever its type.
            rightLabel.SetBinding(Label.TextProperty, nameof(SecondHandDetailPageModel.Total));

            // Bottom-right "current / total" counter, inset 6 units from the right and bottom
            // edges.
            var tipGrid = new StackLayout
            {
                Margin = new Thickness(0, 0, 6, 6),
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.EndAndExpand,
                BackgroundColor = Color.Transparent,
                Orientation = StackOrientation.Horizontal,
                Children ={
                    _currentLabel,
                    new Label {
                        TextColor = Color.White,
                        FontSize = 16,
                        Text = "/",
                    },
                    rightLabel
                }
            };

            // The counter shows only while TipVisible is true.
            tipGrid.SetBinding(IsVisibleProperty, nameof(ViewModel.TipVisible));

            basegrid.Children.Add(tipGrid, 0, 0);


            //点击上传实勘
            _doPushPhotoLab = new Label()
            {
                BackgroundColor = Color.FromHex("#ffa509"),
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 14,
                HeightRequest = 37,
                WidthRequest = 105,
                TextColor = Color.FromHex("#ffffff"),
                Text = "点击上传实勘",
            };

            var DoPushTap = new TapGestureRecognizer();
            // The upload label runs doPushLabGerCommand when tapped and shows only while
            // UpImageVisible is true.
            DoPushTap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(ViewModel.doPushLabGerCommand));
            _doPushPhotoLab.SetBinding(IsVisibleProperty, nameof(ViewModel.UpImageVisible));
            _doPushPhotoLab.GestureRecognizers.Add(DoPushTap);

            basegrid.Children.Add(_doPushPhotoLab, 0, 0);

            var _moreStackLayout = new StackLayout()
            {
                HeightRequest = 230,
                HorizontalOptions = LayoutOptions.Fill,
                BackgroundColor = Color.White,
            };
            // The 230-unit white cover is added last, so when BannerLayoutVisible is true it hides
            // every banner layer beneath it.
            basegrid.Children.Add(_moreStackLayout, 0, 0);

            _moreStackLayout.SetBinding(IsVisibleProperty, nameof(ViewModel.BannerLayoutVisible));

            return basegrid;
        }

        /// <summary>
        /// Gets the pop window view.
        /// </summary>
        /// <returns>The pop window view.</returns>
        StackLayout GetPopWindowView()
        {
            // Black mask at 60 percent opacity filling the space above the contact list. Tapping
            // it closes the popup.
            _gryStackL = new StackLayout
            {
                BackgroundColor = Color.FromRgba(0, 0, 0, 0.6),
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            var maskTapGesture = new TapGestureRecognizer();
            maskTapGesture.Tapped += PopViewGer_Tapped;
            _gryStackL.GestureRecognizers.Add(maskTapGesture);

            var leadPhoneListView = UIFactory.BuildListView();
            leadPhoneListView.Margin = new Thickness(0, 0, 0, 0);
            leadPhoneListView.BackgroundColor = Color.FromHex("#eeeeee");
            leadPhoneListView.IsPullToRefreshEnabled = false;
            leadPhoneListView.ItemTemplate = new DataTemplate(typeof(LeaseHouseOtherContactsCell));
            // The list's rows come from ShowContactsLisVDataList, and each row is rendered with
            // LeaseHouseOtherContactsCell.
            leadPhoneListView.SetBinding(ItemsView<Cell>.ItemsSourceProperty, nameof(ViewModel.ShowContactsLisVDataList));

            var _bandView = new StackLayout
            {
                HeightRequest = 210,
                BackgroundColor = Color.FromHex("#eeeeee"),
                Spacing = 0,
                Children = {
                    leadPhoneListView
                }

            };
            // The 210 height is only a starting value, because the Height binding on the page
            // model replaces it once it resolves.
            _bandView.SetBinding(HeightRequestProperty, nameof(ViewModel.Height));

            var popUpWindowRootLayout = new StackLayout
            {
                Spacing = 0,
                Margin = new Thickness(0, 0, 0, 49),
                Children ={
                    //灰色界面
                     _gryStackL,
                    _bandView,
                }
            };


            // The whole popup, mask and list together, shows only while ContactVisible is true.
            popUpWindowRootLayout.SetBinding(IsVisibleProperty, nameof(ViewModel.ContactVisible));


            return popUpWindowRootLayout;
        }




        /// <summary>
        /// Creates a grey (#afafaf) 12-point left-aligned label with the given text.
        /// </summary>
        Label GetGryLab(string textStr)
        {
            var gryLab = new Label
            {
                Text = textStr,
                TextColor = Color.FromHex("#afafaf"),
                FontSize = 12,
                HorizontalTextAlignment = TextAlignment.Start,
            };

            return gryLab;
        }

        /// <summary>
        /// Creates an empty 12-point #333333 left-aligned label. The text is expected to be set
        /// later.
        /// </summary>
        Label GetBlackLab()
        {
            var lab = new Label
            {
                FontSize = 12,
                TextColor = Color.FromHex("#333333"),
                HorizontalTextAlignment = TextAlignment.Start,
            };
            return lab;
        }


        /// <summary>
        /// Runs when the title bar's right icon is tapped and hands navigation to the page model's
        /// edit flow.
        /// </summary>
        public override void OnRightIconClick(object obj, EventArgs args)
        {
            //跳转编辑界面
            ViewModel.GoEditCommandFunc();
        }

        void EditHouseImgGesture_Tapped(object sender, EventArgs e)
        {
            ViewModel.EditHouseImg();
            // After the image editing flow starts, clearing IsEditAndDelete hides the edit panel
            // through EditGrid's visibility binding.
            ViewModel.IsEditAndDelete = false;
        }

        void EditHouseGesture_Tapped(object sender, EventArgs e)
        {
            ViewModel.EditHouseInfo();
            // After EditHouseInfo runs, clearing IsEditAndDelete hides the edit panel in the same
            // way.
            ViewModel.IsEditAndDelete = false;
        }

    }
}
