/*
 * Builds, in code, a scrollable detail screen for one overseas property project and manages two
 * floor-plan pop-ups that sit above it. The constructor first calls InitControl, which creates the
 * section views and stores them in fields. It then calls SetBinding, which binds those fields by
 * property path to an AbroadHouseDetailPageModel taken from the page's BindingContext. After that
 * it assembles the banner, the sections, the tab header and a bottom action bar into a Grid that
 * fills an AbsoluteLayout. FirstFloat and SecondFloat add the hidden pop-ups to that
 * AbsoluteLayout after the Grid, so they draw above it. Tapping a floor-plan thumbnail shows its
 * pop-up and the half-transparent mask _pageLayout, and the pop-up's close link hides both.
 * Visibility of most sections, of the banner overlays and of the action bar comes from boolean
 * view-model properties looked up by name.
 */
using System;
using System.Linq;

using Xamarin.Forms;
using FenviVex.PageModels.AbroadHouseSource;
using FenviVex.Models.AbroadHouseSource;
using FFImageLoading.Forms;
using FenviVex.Common;
using FenviVex.Models;
using FenviVex.Control;
using CarouselView.FormsPlugin.Abstractions;
namespace FenviVex.Pages.AbroadHouseSource
{
    /// <summary>
    /// Page built entirely in the constructor. TitleName, titleThickness, InitTitleLayout and
    /// baseLayout are not declared in this class, so they come from BaseContentPage.
    /// </summary>
    public class AbroadHouseDetailPage : BaseContentPage
    {
        #region Fields
        /// <summary>
        /// Shared spacing unit. It sets the padding of the basic-information, floor-plan header,
        /// thumbnail and detail blocks, the horizontal padding of the client row and of the house
        /// block, the row spacing of _basicGrid and _houseGrid, and the column gap of _hxGrid.
        /// Changing it moves all of these together.
        /// </summary>
        private int BASE_SPACING = 12;

        /// <summary>
        /// Backing fields of the notifying properties declared further down: _bannerView backs
        /// _banner, _mapImage backs MapImageV, _mapSalesImage backs MapSalesImageV,
        /// _firstHXGridView backs _firstHXGrid, _firstHXLabelView backs _firstHXLable,
        /// _secondGridView backs _secondGrid and _secondHXLabelView backs _secondHXLable. Assign
        /// through the properties so that PropertyChanged is raised.
        /// </summary>
        CarouselViewControl _bannerView;
        Image _mapImage;
        Image _mapSalesImage;
        Grid _firstHXGridView;
        Label _firstHXLabelView;
        Grid _secondGridView;
        Label _secondHXLabelView;

        /// <summary>
        /// 轮播图列表
        /// </summary>
        CarouselViewControl _banner
        {
            get { return _bannerView; }
            set
            {
                // object.Equals makes assigning the instance already held return early without a
                // notification. A different instance is stored and then announced through
                // OnPropertyChanged, whose caller-member-name default makes the property name
                // "_banner".
                if (object.Equals(_bannerView, value))
                    return;
                _bannerView = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Single-cell grid that stacks, in drawing order, the banner carousel, the default image,
        /// the page counter and a white cover. Each is added to cell (0,0), and later children draw
        /// over earlier ones.
        /// </summary>
        Grid _bannerGrid;

        /// <summary>
        /// 最外面的布局
        /// </summary>
        Grid contentLayout;

        /// <summary>
        /// 当前页数
        /// </summary>
        Label _currentLabel;

        /// <summary>
        /// 大图
        /// </summary>
        Image _largeImage;

        /// <summary>
        /// Carousels inside firstPlanPopup and secondPlanPopup. Their items come from the
        /// view-model lists CurrentList3 and CurrentList4.
        /// </summary>
        CarouselViewControl _flip;
        CarouselViewControl _flip2;
        /// <summary>
        /// Pop-ups created hidden by FirstFloat and SecondFloat and added to the AbsoluteLayout
        /// held in layout. They are shown by the thumbnail tap handlers and toggled by their close
        /// links.
        /// </summary>
        StackLayout firstPlanPopup;
        StackLayout secondPlanPopup;
        /// <summary>
        /// Dark grey mask at 0.5 opacity placed in the content row of the root grid. It is shown
        /// together with a pop-up and hidden when that pop-up is closed.
        /// </summary>
        StackLayout _pageLayout;

        #region Views

        /// <summary>
        /// The page's Content: the root grid stretched over the whole area, followed by the two
        /// pop-ups. It must be assigned before FirstFloat and SecondFloat run, because both add
        /// their pop-up to it, and a null here would throw NullReferenceException.
        /// </summary>
        AbsoluteLayout layout;
        AbsoluteLayout layout2;

        /// <summary>
        /// 基本信息
        /// </summary>
        StackLayout _basicInformationLayout;

        /// <summary>
        /// 基本信息Grid
        /// </summary>
        Grid _basicGrid;

        /// <summary>
        /// 标题
        /// </summary>
        Label _realEstateName;

        /// <summary>
        /// 价格
        /// </summary>
        Label _realEstatePrice;

        /// <summary>
        /// 地址
        /// </summary>
        Label _address;

        /// <summary>
        /// 物业类型
        /// </summary>
        Label _realEstateType;

        /// <summary>
        /// 开盘日期
        /// </summary>
        Label _openDate;

        /// <summary>
        /// 交房日期
        /// </summary>
        Label _settlementDate;
        #endregion

        #region Views
        /// <summary>
        /// 地图
        /// </summary>
        public Image MapImageV
        {
            get
            {
                return _mapImage;
            }
            set
            {
                // Same guard as the _banner setter. An equal value returns early, and a new one
                // raises PropertyChanged named "MapImageV".
                if (object.Equals(_mapImage, value))
                    return;
                _mapImage = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 地图背景
        /// </summary>
        public Image MapSalesImageV
        {
            get
            {
                return _mapSalesImage;
            }
            set
            {
                // Same guard. A change raises PropertyChanged named "MapSalesImageV".
                if (object.Equals(_mapSalesImage, value))
                    return;
                _mapSalesImage = value;
                OnPropertyChanged();
            }
        }
        #endregion



        /// <summary>
        /// 意向客户信息
        /// </summary>
        StackLayout _clientLayout;

        /// <summary>
        /// 意向客户列表
        /// </summary>
        Grid _clientGrid;

        /// <summary>
        /// 意向客户
        /// </summary>
        Label _clientOfIntention;

        /// <summary>
        /// 现场客户
        /// </summary>
        Label _scene;

        /// <summary>
        /// 我的客户
        /// </summary>
        Label _myClient;

        /// <summary>
        /// 户型
        /// </summary>
        StackLayout _houseLayout;

        /// <summary>
        /// 带看奖励
        /// </summary>
        StackLayout _rewardLayout;

        /// <summary>
        /// 户型详情
        /// </summary>
        Grid _houseGrid;

        /// <summary>
        /// 户型
        /// </summary>
        Label _layoutType;

        /// <summary>
        /// 产权年限
        /// </summary>
        Label _property;

        /// <summary>
        /// 带看奖励
        /// </summary>
        Label _money;

        /// <summary>
        /// 奖励截至日期
        /// </summary>
        Label _stopDate;

        /// <summary>
        /// “户型”块
        /// </summary>
        StackLayout _layoutTypeLayout;

        /// <summary>
        /// “查看全部”块
        /// </summary>
        StackLayout _seeAll;

        /// <summary>
        /// “查看全部”点击事件
        /// </summary>
        TapGestureRecognizer _seeAllGesture;

        /// <summary>
        /// 第一户型
        /// </summary>
        public Image _firstHX;

        /// <summary>
        /// 第一户型名
        /// </summary>
        public Label _firstHXName;

        /// <summary>
        /// 第一户型售卖状态
        /// </summary>
        public Label _firstHXStatus;

        /// <summary>
        /// 第一户型Room+Hall
        /// </summary>
        public Label _firstHXDetail;

        /// <summary>
        /// 第一户型的面积
        /// </summary>
        public Label _firstHXArea;

        /// <summary>
        /// 第一户型块
        /// </summary>
        public Grid _firstHXGrid
        {
            get
            {
                return _firstHXGridView;
            }
            set
            {
                // InitControl assigns this once through the property. That assignment raises
                // PropertyChanged named "_firstHXGrid" before any BindingContext exists.
                if (object.Equals(_firstHXGridView, value))
                    return;
                _firstHXGridView = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 第一户型标签
        /// </summary>
        public Label _firstHXLable
        {
            get
            {
                return _firstHXLabelView;
            }
            set
            {
                // Guarded assignment like the other notifying properties. The label it holds is
                // the "多图" tag over the first thumbnail.
                if (object.Equals(_firstHXLabelView, value))
                    return;
                _firstHXLabelView = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 第二户型图
        /// </summary>
        public Image _secondHX;

        /// <summary>
        /// 第二户型名
        /// </summary>
        public Label _secondHXName;

        /// <summary>
        /// 第二户型售卖状态
        /// </summary>
        public Label _secondHXStatus;

        /// <summary>
        /// 第二户型Room+room
        /// </summary>
        public Label _secondHXDetail;

        /// <summary>
        /// 第二户型的面积
        /// </summary>
        public Label _secondHXArea;

        /// <summary>
        /// 第二户型Grid
        /// </summary>
        public Grid _secondGrid
        {
            get
            {
                return _secondGridView;
            }
            set
            {
                // Raises PropertyChanged named "_secondGrid" when a different grid is assigned.
                // InitControl does this once.
                if (object.Equals(_secondGridView, value))
                    return;
                _secondGridView = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 第二户型label
        /// </summary>
        public Label _secondHXLable
        {
            get
            {
                return _secondHXLabelView;
            }
            set
            {
                // Holds the "多图" tag over the second thumbnail, whose visibility is bound to
                // issecondHXLable.
                if (object.Equals(_secondHXLabelView, value))
                    return;
                _secondHXLabelView = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 户型+户型面积+售卖地址
        /// </summary>
        Grid _hxGrid;

        /// <summary>
        /// 户型面积
        /// </summary>
        public Label _huXingArea;

        /// <summary>
        /// 售楼地址
        /// </summary>
        public Label _saleadAddress;

        /// <summary>
        /// 装修状况
        /// </summary>
        public Label _decorationSituation;

        /// <summary>
        /// 开发商
        /// </summary>
        public Label _developer;

        /// <summary>
        /// 物业公司
        /// </summary>
        public Label _wuYeCompany;

        /// <summary>
        /// 总建筑面积
        /// </summary>
        public Label _bulidArea;

        /// <summary>
        /// 总户数
        /// </summary>
        public Label _total;

        /// <summary>
        /// 容积率
        /// </summary>
        public Label _rongJiLv;

        /// <summary>
        /// 绿化率
        /// </summary>
        public Label _lvHuaLv;

        /// <summary>
        /// 车位数
        /// </summary>
        public Label _cheWeiShu;

        /// <summary>
        /// 车位比
        /// </summary>
        public Label _cheWeiBi;

        /// <summary>
        /// 物业费
        /// </summary>
        public Label _wuYeFei;


        /// <summary>
        /// _detailGrid and _introduceLayout are the two tab bodies inside _detailLayout. The tab
        /// handlers in the constructor always set them to opposite visibility, so exactly one shows
        /// at a time.
        /// </summary>
        Grid _detailGrid;
        StackLayout _detailLayout;
        StackLayout _introduceLayout;
        #endregion

        /// <summary>
        /// Order matters. InitControl must run before SetBinding and before the assembly below,
        /// because both read the fields it creates. The AbsoluteLayout must exist before FirstFloat
        /// and SecondFloat.
        /// </summary>
        public AbroadHouseDetailPage()
        {
            TitleName = "项目详情";
            titleThickness = new Thickness(0, 0, 40, 0);
            InitTitleLayout();
            BackgroundColor = Color.White;
            InitControl();
            // Binds the fields just created. Nothing resolves until BindingContext becomes an
            // AbroadHouseDetailPageModel.
            SetBinding();

            _largeImage = new Image();

            // Header of the tab strip above _detailLayout. The starting look (highlighted
            // introduction label with a coloured underline, grey details label with a transparent
            // underline) matches the starting bodies: _introduceLayout visible and _detailGrid
            // hidden.
            var introduceLabel = new Label
            {
                FontSize = 14,
                TextColor = Color.FromHex("#ffa509"),
                Text = "项目介绍",
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            var projectIntroduceLine = new BoxView
            {
                HeightRequest = 2,
                BackgroundColor = UIFactory.COLOR_PRIMARY_FONTSIZE,
                VerticalOptions = LayoutOptions.EndAndExpand,
            };
            // Transparent BoxView sharing the grid cell with the label and underline. It is added
            // after them, so it lies on top and receives the tap anywhere in the cell.
            var introduceTapView = new BoxView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.Transparent,
            };
            var detailLabel = new Label
            {
                FontSize = 14,
                TextColor = UIFactory.COLOR_BLACK_FONTSIZE,
                Text = "详细参数",
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            var projectDetailLine = new BoxView
            {
                HeightRequest = 2,
                BackgroundColor = Color.Transparent,
                VerticalOptions = LayoutOptions.EndAndExpand,
            };
            var detailTapView = new BoxView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.Transparent,
            };

            // The handlers capture the local labels and underlines, so these tab views can be
            // changed only inside the closures. Each handler sets the colours of both tabs at
            // once, so tapping the already selected tab changes nothing visible.
            var introduceGesture = new TapGestureRecognizer();
            introduceTapView.GestureRecognizers.Add(introduceGesture);
            introduceGesture.Tapped += (sender, e) =>
            {
                // Selecting the introduction tab underlines it, greys the details label and swaps
                // the bodies: _detailGrid hidden, _introduceLayout shown.
                projectIntroduceLine.BackgroundColor = UIFactory.COLOR_PRIMARY_FONTSIZE;
                projectDetailLine.BackgroundColor = Color.Transparent;
                introduceLabel.TextColor = UIFactory.COLOR_PRIMARY_FONTSIZE;
                detailLabel.TextColor = UIFactory.COLOR_BLACK_FONTSIZE;
                _detailGrid.IsVisible = false;
                _introduceLayout.IsVisible = true;
            };
            var detailGesture = new TapGestureRecognizer();
            detailTapView.GestureRecognizers.Add(detailGesture);
            detailGesture.Tapped += (sender, e) =>
            {
                // Mirror of the introduction handler. The details tab takes the underline and
                // primary colour, and _detailGrid becomes the visible body.
                projectDetailLine.BackgroundColor = UIFactory.COLOR_PRIMARY_FONTSIZE;
                projectIntroduceLine.BackgroundColor = Color.Transparent;
                introduceLabel.TextColor = UIFactory.COLOR_BLACK_FONTSIZE;
                detailLabel.TextColor = UIFactory.COLOR_PRIMARY_FONTSIZE;
                _detailGrid.IsVisible = true;
                _introduceLayout.IsVisible = false;
            };

            // This local contentLayout hides the field of the same name. Every unqualified
            // contentLayout later in the constructor, including the IsShowViews binding, means
            // this StackLayout, while this.contentLayout is the root Grid. The sections are
            // separated by 8-high grey CreateBox strips and UIFactory lines.
            var contentLayout = new StackLayout
            {
                Spacing = 0,
                Children = 
                {
                    _basicInformationLayout,
                    CreateBox(),
                    _clientLayout,
                    CreateBox(),
                    _houseLayout,
                    UIFactory.CreateLine(),
                    _layoutTypeLayout,
                    UIFactory.CreateLine(),
                    _hxGrid,
                    CreateBox(),
                    new Grid
                    {
                        HeightRequest = 45,
                        ColumnDefinitions = new ColumnDefinitionCollection
                        {
                            new ColumnDefinition
                            {
                                // Two equal star columns: introduction tab on the left, details
                                // tab on the right. Each cell stacks its label, its underline
                                // (end-aligned, so it sits at the bottom of the 45-high row) and
                                // its tap view.
                                Width = new GridLength(1, GridUnitType.Star)
                            },
                            new ColumnDefinition
                            {
                                 Width = new GridLength(1, GridUnitType.Star)
                            }
                        },

                        Children =
                        {
                            { introduceLabel, 0, 0 },
                            { projectIntroduceLine, 0, 0 },
                            { introduceTapView, 0, 0 },
                            { detailLabel, 1, 0 },
                            { projectDetailLine, 1, 0 },
                            { detailTapView, 1, 0 }
                        }
                        },
                    _detailLayout
                }
            };

            // This local also hides the field layout. Inside the constructor the bare name layout
            // means this ScrollView, while this.layout is the AbsoluteLayout. The scroll content
            // puts the banner grid above the sections.
            var layout = new ScrollView
            {
                Content = new StackLayout
                {
                    Spacing = 0,
                    Children = { _bannerGrid, contentLayout }
                }
            };

            // The two taps execute SiteMangerCommand and ReportCommand from the view model. A tap
            // does nothing while BindingContext is not an AbroadHouseDetailPageModel, because the
            // Command is then unset.
            var siteManagerGesture = new TapGestureRecognizer();
            siteManagerGesture.SetBinding(TapGestureRecognizer.CommandProperty, (AbroadHouseDetailPageModel vm) => vm.SiteMangerCommand);
            var reportGesture = new TapGestureRecognizer();
            reportGesture.SetBinding(TapGestureRecognizer.CommandProperty, (AbroadHouseDetailPageModel vm) => vm.ReportCommand);

            // Action bar fixed at 50 high under the scroll view. Each button is a coloured label
            // with a transparent BoxView added after it in the same cell, and that BoxView catches
            // the tap.
            var contentLayout2 = new Grid
            {
                VerticalOptions = LayoutOptions.EndAndExpand,
                ColumnSpacing = 0,
                RowSpacing = 0,
                Padding = 0,
                RowDefinitions = new RowDefinitionCollection
                {
                    new RowDefinition
                    {
                        Height = 50
                    }
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition
                    {
                        Width = new GridLength(1, GridUnitType.Star)
                    }
                },
                Children =
                        {
                            {new Label
                            {
                                Text = "联系案场",
                                FontSize = 14,
                                TextColor = Color.White,
                                BackgroundColor = Color.FromHex("#ffb709"),
                                VerticalOptions = LayoutOptions.FillAndExpand,
                                HorizontalOptions = LayoutOptions.Fill,
                                VerticalTextAlignment = TextAlignment.Center,
                                HorizontalTextAlignment = TextAlignment.Center,
                            },0,0},
                            {new BoxView
                            {
                                // The transparent cover carries siteManagerGesture, so the tap
                                // target is the whole cell and not only the label's text.
                                BackgroundColor = Color.Transparent,
                                VerticalOptions = LayoutOptions.FillAndExpand,
                                HorizontalOptions = LayoutOptions.Fill,
                                GestureRecognizers = { siteManagerGesture },
                            },0,0},

                            {new Label
                            {
                                FontSize = 14,
                                TextColor = Color.White,
                                Text = "报备客户",
                                BackgroundColor = Color.FromHex("#ffa509"),
                                VerticalOptions = LayoutOptions.FillAndExpand,
                                HorizontalOptions = LayoutOptions.Fill,
                                VerticalTextAlignment = TextAlignment.Center,
                                HorizontalTextAlignment = TextAlignment.Center,
                            },1,0},
                            {new BoxView
                            {
                                // Cover for the second button, carrying reportGesture.
                                BackgroundColor = Color.Transparent,
                                VerticalOptions = LayoutOptions.FillAndExpand,
                                HorizontalOptions = LayoutOptions.Fill,
                                GestureRecognizers = { reportGesture },
                            },1,0}

                        }
            };
            // The whole bar is shown or hidden by the view model's IsShowBottom. Hiding it lets
            // the scroll view take the freed height.
            contentLayout2.SetBinding(IsVisibleProperty, "IsShowBottom");


            // Assigned here, before FirstFloat and SecondFloat, which add their pop-ups to
            // this.layout.
            this.layout = new AbsoluteLayout();

            // Root grid. Row 0 sizes to baseLayout (the title area), and row 1 takes the rest for
            // the scroll view, the action bar and the mask.
            this.contentLayout = new Grid
            {
                RowSpacing = 0,
                RowDefinitions = new RowDefinitionCollection
                {
                    new RowDefinition
                    {
                        Height = GridLength.Auto
                    },
                    new RowDefinition
                    {
                        Height = new GridLength(1,GridUnitType.Star)
                    }
                }
            };
            this.contentLayout.Children.Add(baseLayout, 0, 0);
            // Here layout is the local ScrollView. contentLayout2 uses EndAndExpand, so the bar
            // stays at the bottom of the row.
            this.contentLayout.Children.Add(new StackLayout
            {
                Children = { layout, contentLayout2 },

                Spacing = 0
            }, 0, 1);
            //点击浮动图  
            _pageLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                IsVisible = false,
                BackgroundColor = Color.FromHex("#333333"),
                Opacity = 0.5
            };
            // Added after the content StackLayout in the same row, so the mask draws over the
            // scroll view and the action bar but leaves the title row uncovered.
            this.contentLayout.Children.Add(_pageLayout, 0, 1);
            // Proportional bounds (0, 0, 1, 1) with AbsoluteLayoutFlags.All stretch the root grid
            // over the whole AbsoluteLayout at any screen size.
            AbsoluteLayout.SetLayoutBounds(this.contentLayout, new Rectangle(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(this.contentLayout, AbsoluteLayoutFlags.All);
            // Added first, so the pop-ups added by FirstFloat and SecondFloat are drawn above the
            // root grid and its mask.
            this.layout.Children.Add(this.contentLayout);

            // FirstFloat runs before SecondFloat, so secondPlanPopup is the later child and draws
            // on top if both are visible.
            FirstFloat();
            SecondFloat();

            // Binds the local section StackLayout, not the root grid, to IsShowViews. Hiding it
            // removes the sections and the tab area but leaves the banner grid, the title and the
            // action bar.
            contentLayout.SetBinding(IsVisibleProperty, "IsShowViews");

            // Content is the AbsoluteLayout, so the page's BindingContext is inherited by the root
            // grid, the pop-ups and every bound view inside them.
            Content = this.layout;
        }

        /// <summary>
        /// Builds firstPlanPopup: a grey frame around a white grid holding a close link, a carousel
        /// of CurrentList3 images and four caption labels about the first floor plan. It reads
        /// this.layout, so it must run after the constructor assigns it.
        /// </summary>
        private void FirstFloat()
        {
            firstPlanPopup = new StackLayout
            {
                IsVisible = false,
                BackgroundColor = Color.FromHex("#333333"),
                Margin = new Thickness(15, 0, 15, 0)
            };
            // Proportional position (0.5, 0.6). With PositionProportional, a child's offset is the
            // free space times the factor. For example, a 500-high pop-up in an 800-high layout
            // gets its top at (800 − 500) × 0.6 = 180, and X 0.5 centres it horizontally.
            var c = new Rectangle();
            c.X = 0.5;
            c.Y = 0.6;
            // Width and Height read from firstPlanPopup, which has not been laid out yet. They are therefore
            // -1, which AbsoluteLayout takes as "use the requested size".
            c.Width = firstPlanPopup.Width;
            c.Height = firstPlanPopup.Height;

            // The bounds only take effect once firstPlanPopup is a child of an AbsoluteLayout, which happens
            // on the next line.
            AbsoluteLayout.SetLayoutBounds(firstPlanPopup, c);
            // Only X and Y are proportional. Width and height are used as absolute values, here
            // the autosize values described above.
            AbsoluteLayout.SetLayoutFlags(firstPlanPopup, AbsoluteLayoutFlags.PositionProportional);
            layout.Children.Add(firstPlanPopup);
            var closeGesture = new Label
            {
                Text = "关闭",
                FontSize = 14,
                TextColor = Color.FromHex("#ffa509"),
                HorizontalOptions = LayoutOptions.EndAndExpand
            };
            // CloseGesture_Tapped toggles visibility. Because firstPlanPopup is visible whenever this link can
            // be tapped, a tap hides the pop-up.
            var gesture = new TapGestureRecognizer();
            gesture.Tapped += CloseGesture_Tapped;
            closeGesture.GestureRecognizers.Add(gesture);

            // Items fill each page with AspectFill and are cached in memory only. Position starts
            // at the first page, and the page indicators are off.
            _flip = new CarouselViewControl
            {
                Position = 0,
                InterPageSpacing = 0,
                ShowIndicators = false,
                HeightRequest = 420,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.Fill,
                CurrentPageIndicatorTintColor = Color.FromHex("#ffa509"),
                IndicatorsTintColor = Color.AntiqueWhite,
                Orientation = CarouselViewOrientation.Horizontal,
                ItemTemplate = new DataTemplate(() =>
                {
                    var image = new CachedImage
                    {
                        Aspect = Aspect.AspectFill,
                        HorizontalOptions = LayoutOptions.Fill,
                        VerticalOptions = LayoutOptions.Fill,
                        CacheType = FFImageLoading.Cache.CacheType.Memory
                    };
                    // Each CurrentList3 item must expose ImageUrl. The path is a plain string, so
                    // a mismatch leaves the page blank instead of failing at compile time.
                    image.SetBinding(CachedImage.SourceProperty, "ImageUrl");
                    var content = new LongPressMaskingView
                    {
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        Content = image,
                    };
                    return content;
                })
            };
            _flip.SetBinding(CarouselViewControl.ItemsSourceProperty, "CurrentList3");

            // Four rows: close link (auto), carousel (star, taking the leftover height), then two
            // auto rows of captions. There are two equal columns, since GridLength.Star equals one
            // star.
            var grid = new Grid
            {
                BackgroundColor = Color.White,
                Padding = 10,
                RowDefinitions = new RowDefinitionCollection
                {
                    new RowDefinition
                    {
                        Height = GridLength.Auto
                    },
                    new RowDefinition
                    {
                        Height = new GridLength(1,GridUnitType.Star),
                    },
                    new RowDefinition
                    {
                        Height = GridLength.Auto
                    },
                    new RowDefinition
                    {
                        Height = GridLength.Auto,
                    }
                },
                ColumnDefinitions = new ColumnDefinitionCollection
                {
                    new ColumnDefinition
                    {
                        Width = GridLength.Star
                    },
                    new ColumnDefinition
                    {
                        Width = new GridLength(1,GridUnitType.Star)
                    }
                }
            };
            var distanceLabel = new Label
            {
                FontSize = 12,
                TextColor = Color.FromHex("#afafaf")
            };
            // Despite its name, distanceLabel shows FirstLayout.Name, so the pop-up repeats the
            // name shown under the thumbnail.
            distanceLabel.SetBinding(Label.TextProperty, (AbroadHouseDetailPageModel vm) => vm.FirstLayout.Name);
            var priceLabel = new Label
            {
                FontSize = 12,
                TextColor = Color.FromHex("#ff1a09")
            };
            priceLabel.SetBinding(Label.TextProperty, (AbroadHouseDetailPageModel vm) => vm.FirstLayout.PriceStr);
            var strLabel = new Label
            {
                FontSize = 12,
                TextColor = Color.FromHex("#afafaf")
            };
            strLabel.SetBinding(Label.TextProperty, (AbroadHouseDetailPageModel vm) => vm.FirstDetail);
            var typeLabel = new Label
            {
                FontSize = 12,
                TextColor = Color.FromHex("#afafaf")
            };
            typeLabel.SetBinding(Label.TextProperty, (AbroadHouseDetailPageModel vm) => vm.FirstToward);
            // Single cells use Add(view, column, row). The five-argument form takes left, right,
            // top and bottom, so (0, 2, 1, 2) makes _flip span columns 0 and 1 in row 1.
            grid.Children.Add(closeGesture, 1, 0);
            grid.Children.Add(_flip, 0, 2, 1, 2);
            grid.Children.Add(distanceLabel, 0, 2);
            grid.Children.Add(priceLabel, 1, 2);
            grid.Children.Add(strLabel, 0, 3);
            grid.Children.Add(typeLabel, 1, 3);

            // The grid's white background sits inside firstPlanPopup's grey frame.
            firstPlanPopup.Children.Add(grid);

        }

        /// <summary>
        /// Same structure and placement as FirstFloat, for secondPlanPopup, bound to CurrentList4,
        /// SecondLayout, SecondDetail and SecondToward. The differences are AspectFit images inside
        /// a plain ContentView, and a carousel and grid that expand horizontally.
        /// </summary>
        private void SecondFloat()
        {
            secondPlanPopup = new StackLayout
            {
                IsVisible = false,
                BackgroundColor = Color.FromHex("#333333"),
                Margin = new Thickness(15, 0, 15, 0)
            };
            // Same placement as firstPlanPopup: centred horizontally and 60% down.
            var c = new Rectangle();
            c.X = 0.5;
            c.Y = 0.6;
            c.Width = secondPlanPopup.Width;
            c.Height = secondPlanPopup.Height;

            AbsoluteLayout.SetLayoutBounds(secondPlanPopup, c);
            AbsoluteLayout.SetLayoutFlags(secondPlanPopup, AbsoluteLayoutFlags.PositionProportional);
            // Added after firstPlanPopup, so it draws above firstPlanPopup if both are visible.
            layout.Children.Add(secondPlanPopup);
            var closeGesture = new Label
            {
                Text = "关闭",
                FontSize = 14,
                TextColor = Color.FromHex("#ffa509"),
                HorizontalOptions = LayoutOptions.EndAndExpand
            };
            var gesture = new TapGestureRecognizer();
            // Hides secondPlanPopup, because secondPlanPopup is visible whenever this link can be tapped.
            gesture.Tapped += CloseGesture2_Tapped;
            closeGesture.GestureRecognizers.Add(gesture);

            _flip2 = new CarouselViewControl
            {
                Position = 0,
                InterPageSpacing = 0,
                ShowIndicators = false,
                HeightRequest = 420,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                CurrentPageIndicatorTintColor = Color.FromHex("#ffa509"),
                IndicatorsTintColor = Color.AntiqueWhite,
                Orientation = CarouselViewOrientation.Horizontal,
                ItemTemplate = new DataTemplate(() =>
                {
                    // AspectFit shows each whole image with empty bands where proportions differ,
                    // unlike the cropping AspectFill of the first pop-up.
                    var image = new CachedImage()
                    {
                        Aspect = Aspect.AspectFit,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        CacheType = FFImageLoading.Cache.CacheType.Memory
                    };
                    image.SetBinding(CachedImage.SourceProperty, "ImageUrl");
                    var content = new ContentView()
                    {
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        Content = image
                    };
                    return content;
                })
            };

            _flip2.SetBinding(CarouselViewControl.ItemsSourceProperty, "CurrentList4");
            var grid = new Grid
            {
                BackgroundColor = Color.White,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = 10,
                RowDefinitions = new RowDefinitionCollection
                {
                    new RowDefinition
                    {
                        Height = GridLength.Auto
                    },
                    new RowDefinition
                    {
                        Height = new GridLength(1,GridUnitType.Star),
                    },
                    new RowDefinition
                    {
                        Height = GridLength.Auto
                    },
                    new RowDefinition
                    {
                        Height = GridLength.Auto,
                    }
                },
                ColumnDefinitions = new ColumnDefinitionCollection
                {
                    new ColumnDefinition
                    {
                        Width = GridLength.Star
                    },
                    new ColumnDefinition
                    {
                        Width = new GridLength(1,GridUnitType.Star)
                    }
                }
            };
            var distanceLabel = new Label
            {
                FontSize = 12,
                TextColor = Color.FromHex("#afafaf")
            };
            distanceLabel.SetBinding(Label.TextProperty, (AbroadHouseDetailPageModel vm) => vm.SecondLayout.Name);
            var priceLabel = new Label
            {
                FontSize = 12,
                TextColor = Color.FromHex("#ff1a09")
            };
            priceLabel.SetBinding(Label.TextProperty, (AbroadHouseDetailPageModel vm) => vm.SecondLayout.PriceStr);
            var strLabel = new Label
            {
                FontSize = 12,
                TextColor = Color.FromHex("#afafaf")
            };
            strLabel.SetBinding(Label.TextProperty, (AbroadHouseDetailPageModel vm) => vm.SecondDetail);
            var typeLabel = new Label
            {
                FontSize = 12,
                TextColor = Color.FromHex("#afafaf")
            };
            typeLabel.SetBinding(Label.TextProperty, (AbroadHouseDetailPageModel vm) => vm.SecondToward);

            grid.Children.Add(closeGesture, 1, 0);
            // Carousel spans both columns of row 1, as in the first pop-up.
            grid.Children.Add(_flip2, 0, 2, 1, 2);
            grid.Children.Add(distanceLabel, 0, 2);
            grid.Children.Add(priceLabel, 1, 2);
            grid.Children.Add(strLabel, 0, 3);
            grid.Children.Add(typeLabel, 1, 3);
            secondPlanPopup.Children.Add(grid);

        }

        private void CloseGesture2_Tapped(object sender, EventArgs e)
        {
            secondPlanPopup.IsVisible = !secondPlanPopup.IsVisible;
            // The mask follows secondPlanPopup only. Closing secondPlanPopup while firstPlanPopup is open would hide the mask under firstPlanPopup.
            _pageLayout.IsVisible = secondPlanPopup.IsVisible;
        }

        private void CloseGesture_Tapped(object sender, EventArgs e)
        {
            firstPlanPopup.IsVisible = !firstPlanPopup.IsVisible;
            // The mask follows firstPlanPopup only.
            _pageLayout.IsVisible = firstPlanPopup.IsVisible;
        }

        /// <summary>
        /// Hides any base member of this name with a typed view. It returns null whenever
        /// BindingContext is not an AbroadHouseDetailPageModel, so callers must test for null, as
        /// the banner handlers do.
        /// </summary>
        public new AbroadHouseDetailPageModel SelfViewModel
        {
            get
            {
                return BindingContext as AbroadHouseDetailPageModel;
            }
        }
        /// <summary>
        /// Each lambda is turned into a property path on the BindingContext, for example
        /// "HouseDetailItem.RealEstateName", and the labels and images created by InitControl are
        /// bound to those paths. Nested paths through HouseDetailItem, FirstLayout and SecondLayout
        /// refresh when those objects are replaced, as long as the view model raises
        /// PropertyChanged for them. Calling this before InitControl would throw
        /// NullReferenceException on the first label.
        /// </summary>
        void SetBinding()
        {
            _realEstateName.SetBinding(Label.TextProperty, (AbroadHouseDetailPageModel vm) => vm.HouseDetailItem.RealEstateName);
            _realEstatePrice.SetBinding(Label.TextProperty, (AbroadHouseDetailPageModel vm) => vm.HouseDetailItem.RealEstatePrice);
            _realEstateType.SetBinding(Label.TextProperty, (AbroadHouseDetailPageModel vm) => vm.HouseDetailItem.RealEstateType);
            _address.SetBinding(Label.TextProperty, (AbroadHouseDetailPageModel vm) => vm.HouseDetailItem.Address);
            _openDate.SetBinding(Label.TextProperty, (AbroadHouseDetailPageModel vm) => vm.HouseDetailItem.OpenDate);
            _settlementDate.SetBinding(Label.TextProperty, (AbroadHouseDetailPageModel vm) => vm.HouseDetailItem.SettlementDate);
            _clientOfIntention.SetBinding(Label.TextProperty, (AbroadHouseDetailPageModel vm) => vm.HouseDetailItem.NumberOfInterestedClients);
            _scene.SetBinding(Label.TextProperty, (AbroadHouseDetailPageModel vm) => vm.HouseDetailItem.NumberOfVisitedClients);
            _myClient.SetBinding(Label.TextProperty, (AbroadHouseDetailPageModel vm) => vm.HouseDetailItem.NumberOfMyClients);
            // _layoutType and _huXingArea are both bound to HuXingArea.
            _layoutType.SetBinding(Label.TextProperty, (AbroadHouseDetailPageModel vm) => vm.HouseDetailItem.HuXingArea);
            _property.SetBinding(Label.TextProperty, (AbroadHouseDetailPageModel vm) => vm.HouseDetailItem.Property);
            _money.SetBinding(Label.TextProperty, (AbroadHouseDetailPageModel vm) => vm.HouseDetailItem.Money);
            _stopDate.SetBinding(Label.TextProperty, (AbroadHouseDetailPageModel vm) => vm.HouseDetailItem.StopDate);
            _saleadAddress.SetBinding(Label.TextProperty, (AbroadHouseDetailPageModel vm) => vm.HouseDetailItem.SaleadAddress);
            _huXingArea.SetBinding(Label.TextProperty, (AbroadHouseDetailPageModel vm) => vm.HouseDetailItem.HuXingArea);
            _decorationSituation.SetBinding(Label.TextProperty, (AbroadHouseDetailPageModel vm) => vm.HouseDetailItem.DecorationSituation);
            _developer.SetBinding(Label.TextProperty, (AbroadHouseDetailPageModel vm) => vm.HouseDetailItem.Developer);
            _wuYeCompany.SetBinding(Label.TextProperty, (AbroadHouseDetailPageModel vm) => vm.HouseDetailItem.WuYeCompany);
            _bulidArea.SetBinding(Label.TextProperty, (AbroadHouseDetailPageModel vm) => vm.HouseDetailItem.BulidArea);
            _total.SetBinding(Label.TextProperty, (AbroadHouseDetailPageModel vm) => vm.HouseDetailItem.TotalPeopleCount);
            _rongJiLv.SetBinding(Label.TextProperty, (AbroadHouseDetailPageModel vm) => vm.HouseDetailItem.RongJiLv);
            _lvHuaLv.SetBinding(Label.TextProperty, (AbroadHouseDetailPageModel vm) => vm.HouseDetailItem.LvHuaLvDisplay);
            _cheWeiShu.SetBinding(Label.TextProperty, (AbroadHouseDetailPageModel vm) => vm.HouseDetailItem.CheWeiShu);
            _cheWeiBi.SetBinding(Label.TextProperty, (AbroadHouseDetailPageModel vm) => vm.HouseDetailItem.CheWeiBi);
            _wuYeFei.SetBinding(Label.TextProperty, (AbroadHouseDetailPageModel vm) => vm.HouseDetailItem.WuYeFeiDisplay);

            // Uses _seeAllGesture created in InitControl. The command runs when the "查看全部" block
            // is tapped.
            _seeAllGesture.SetBinding(TapGestureRecognizer.CommandProperty, (AbroadHouseDetailPageModel vm) => vm.SeeAllLayoutCommand);

            // The thumbnails and their captions follow FirstLayout and SecondLayout. The pop-ups
            // bind their name and price labels to the same objects, so a thumbnail and its pop-up
            // always agree on name and price.
            _firstHX.SetBinding(Image.SourceProperty, (AbroadHouseDetailPageModel vm) => vm.FirstLayout.ImageUrl);
            _firstHXName.SetBinding(Label.TextProperty, (AbroadHouseDetailPageModel vm) => vm.FirstLayout.Name);
            _firstHXStatus.SetBinding(Label.TextProperty, (AbroadHouseDetailPageModel vm) => vm.FirstLayout.PriceStr);
            _firstHXDetail.SetBinding(Label.TextProperty, (AbroadHouseDetailPageModel vm) => vm.FirstLayout.Detail);
            _firstHXArea.SetBinding(Label.TextProperty, (AbroadHouseDetailPageModel vm) => vm.FirstLayout.TotalArea);

            _secondHX.SetBinding(Image.SourceProperty, (AbroadHouseDetailPageModel vm) => vm.SecondLayout.ImageUrl);
            _secondHXName.SetBinding(Label.TextProperty, (AbroadHouseDetailPageModel vm) => vm.SecondLayout.Name);
            _secondHXStatus.SetBinding(Label.TextProperty, (AbroadHouseDetailPageModel vm) => vm.SecondLayout.PriceStr);
            _secondHXDetail.SetBinding(Label.TextProperty, (AbroadHouseDetailPageModel vm) => vm.SecondLayout.Detail);
            _secondHXArea.SetBinding(Label.TextProperty, (AbroadHouseDetailPageModel vm) => vm.SecondLayout.TotalArea);
        }

        /// <summary>
        /// Creates every section view, sets the bindings that concern only local views, and stores
        /// in fields the views that SetBinding and the constructor need. The order is banner grid,
        /// basic information, client counts, house data with reward, floor-plan header and
        /// thumbnails, then the detail and introduction tab bodies.
        /// </summary>
        void InitControl()
        {
            // Assigned through the _banner property, so PropertyChanged fires. Indicators are off,
            // and the counter overlay built below shows the position instead.
            _banner = new CarouselViewControl {
                Position = 0,
                InterPageSpacing = 0,
                ShowIndicators = false,
                HeightRequest = 230,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                CurrentPageIndicatorTintColor = Color.FromHex("#ffa509"),
                IndicatorsTintColor = Color.AntiqueWhite,
                Orientation = CarouselViewOrientation.Horizontal,
                ItemTemplate = new DataTemplate(() =>
                {
                    var image = new CachedImage
                    {
                        Aspect = Aspect.AspectFill,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        CacheType = FFImageLoading.Cache.CacheType.Memory
                    };
                    // Items are Banner objects. Tapping an image runs that banner's own
                    // BrowserCommand.
                    image.SetBinding(CachedImage.SourceProperty, (Banner m) => m.ImageUrl);
                    var imgGes = new TapGestureRecognizer();
                    imgGes.SetBinding(TapGestureRecognizer.CommandProperty, (Banner m) => m.BrowserCommand);
                    image.GestureRecognizers.Add(imgGes);
                    var content = new ContentView
                    {
                        HorizontalOptions = LayoutOptions.Fill,
                        VerticalOptions = LayoutOptions.Fill,
                        Content = image
                    };
                    return content;
                })
            };
            // Items come from the view model's BannerList by name. Position is set to the first
            // page again after the binding.
            _banner.SetBinding(CarouselViewControl.ItemsSourceProperty, "BannerList");
            _banner.Position = 0;
            // Keeps the "current / total" counter in step while the user swipes.
            _banner.PositionSelected += _banner_PositionSelected;

            _bannerGrid = new Grid
            {
                RowSpacing = 0,
                Children = { { _banner, 0, 0 }, }
            };

            _currentLabel = new Label
            {
                TextColor = Color.White,
                FontSize = 16
            };
            var allCountLabel = new Label
            {
                TextColor = Color.White,
                FontSize = 16
            };
            // Right-hand side of the counter, taken from the view model's Total.
            allCountLabel.SetBinding(Label.TextProperty, (AbroadHouseDetailPageModel vm) => vm.Total);

            
            // Named pageIndexLabel, but it is the fallback picture drawn over the carousel at the
            // same 230 height whenever DefaultImageVisible is true.
            var pageIndexLabel = new Image
            {
                HeightRequest = 230,
                Aspect = Aspect.Fill,
                Source = "defaultDetail.png",
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill
            };
            pageIndexLabel.SetBinding(IsVisibleProperty, "DefaultImageVisible");

            _bannerGrid.Children.Add(pageIndexLabel, 0, 0);

            // Counter in the bottom-right corner, shown by TipLabelVisible. For example, on the
            // third of five banners it reads "3/5". _currentLabel is written only by
            // _banner_PositionSelected.
            var pageIndexLayout = new StackLayout
            {
                Margin = new Thickness(0, 0, 6, 6),
                VerticalOptions = LayoutOptions.EndAndExpand,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                BackgroundColor = Color.Transparent,
                Orientation = StackOrientation.Horizontal,
                Children = {
                    _currentLabel,
                    new Label
                    {
                        Text = "/",
                        TextColor = Color.White,
                        FontSize = 16
                    },
                    allCountLabel
                }
            };
            pageIndexLayout.SetBinding(IsVisibleProperty, "TipLabelVisible");

            _bannerGrid.Children.Add(pageIndexLayout, 0, 0);

            // White block added last, so when BannerLayoutVisible is true it covers the banner,
            // the fallback image and the counter.
            var tempLayout = new StackLayout
            {
                HeightRequest = 230,
                HorizontalOptions = LayoutOptions.Fill,
                BackgroundColor = Color.White
            };
            _bannerGrid.Children.Add(tempLayout, 0, 0);

            tempLayout.SetBinding(IsVisibleProperty, "BannerLayoutVisible");

            ////基础信息
            _basicInformationLayout = new StackLayout
            {
                BackgroundColor = Color.White,
                Padding = BASE_SPACING
            };
            // Column 0 takes the remaining width, and column 1 sizes to its content, which is the
            // price and the settlement date.
            _basicGrid = new Grid
            {
                RowSpacing = BASE_SPACING,
                ColumnDefinitions = new ColumnDefinitionCollection
                {
                    new ColumnDefinition
                        {
                            Width = new GridLength(1,GridUnitType.Star)
                        },
                    new ColumnDefinition
                        {
                            Width = GridLength.Auto
                        }
                }
            };

            for (int i = 0; i < 3; i++)
            {
                _basicGrid.RowDefinitions.Add(new RowDefinition
                {
                    Height = GridLength.Auto
                });
            }
            _realEstateName = new Label
            {
                FontSize = 15,
                TextColor = Color.FromHex("#333333")
            };
            _realEstatePrice = new Label
            {
                FontSize = 14,
                TextColor = Color.FromHex("#ff1a09"),
                HorizontalOptions = LayoutOptions.EndAndExpand
            };
            var priceLabel = new Label {
                FontSize = 14,
                TextColor = Color.FromHex("#afafaf"),
                Text = "总价: ",
            };
            _address = new Label {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                FontSize = 14,
                TextColor = Color.FromHex("#333333")
            };
            _openDate = new Label
            {
                FontSize = 14,
                TextColor = Color.FromHex("#333333"),
            };
            _settlementDate = new Label
            {
                FontSize = 14,
                TextColor = Color.FromHex("#333333")
            };
            _realEstateType = new Label
            {
                FontSize = 14,
                TextColor = Color.FromHex("#333333"),
            };
            // Row 0 holds the project name across both columns (left 0, right 2, top 0, bottom 1).
            _basicGrid.Children.Add(new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    _realEstateName
                }
            }, 0, 2, 0, 1);
            var address = new Label
            {
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                FontSize = 14,
                TextColor = Color.FromHex("#afafaf"),
                Text = "位置: "
            };
            // Address font size. On iOS it is 13 when UIFactory.SetEquipment() returns
            // "IPHONE_SIZE_4.0" and 14 for any other non-empty value. A null or empty result keeps
            // the 14 set at creation, and other platforms use 14.
            if(Device.RuntimePlatform=="iOS")
            {
                if(UIFactory.SetEquipment()!=null && UIFactory.SetEquipment()!="")
                {
                    if (UIFactory.SetEquipment() == "IPHONE_SIZE_4.0")
                    {
                        address.FontSize = 13;
                        _address.FontSize = 13;
                    }
                    else
                    {
                        address.FontSize = 14;
                        _address.FontSize = 14;
                    }
                }
            }
            else
            {
                address.FontSize = 14;
                _address.FontSize = 14;
            }
           
            // Row 1: the caption goes in an auto column and the address in a star column, so a
            // long address wraps within the remaining width and the caption keeps its place.
            _basicGrid.Children.Add(new Grid
            {
                ColumnDefinitions = new ColumnDefinitionCollection
                {
                    new ColumnDefinition
                    {
                        Width = GridLength.Auto
                    },
                    new ColumnDefinition
                    {
                        Width = new GridLength(1,GridUnitType.Star)
                    },
                    new ColumnDefinition
                    {
                        Width = GridLength.Auto
                    }
                },
                Children =
                {
                    { address, 0, 0 },
                    {_address, 1, 0}
                }
            }, 0, 2, 1, 2);

            // Rows 2 and 3 pair a left block in column 0 with an end-aligned block in column 1:
            // type with price, then opening date with settlement date.
            _basicGrid.Children.Add(new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    CreateLabel("物业类型:",14),
                    _realEstateType
                }
            }, 0, 2);
            _basicGrid.Children.Add(new StackLayout
            {
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    priceLabel,
                    _realEstatePrice
                }
            }, 1, 2);
            _basicGrid.Children.Add(new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    CreateLabel("开盘时间:",14),
                    _openDate
                }
            }, 0, 3);
            _basicGrid.Children.Add(new StackLayout
            {
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    CreateLabel("交房时间:",14),
                    _settlementDate
                }
            }, 1, 3);

            _basicInformationLayout.Children.Add(_basicGrid);

            //意向客户

            _clientLayout = new StackLayout
            {
                BackgroundColor = Color.White,
                Padding = new Thickness(BASE_SPACING, 0, BASE_SPACING, 0),
                HeightRequest = 40
            };

            // Three equal star columns. The caption and value pairs are start, centre and end
            // aligned, so they sit at the left, middle and right of the 40-high row.
            _clientGrid = new Grid
            {
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            for (int i = 0; i < 3; i++)
            {
                _clientGrid.ColumnDefinitions.Add(new ColumnDefinition
                {
                    Width = new GridLength(1, GridUnitType.Star)
                });
            }

            _clientOfIntention = new Label
            {
                FontSize = 14,
                TextColor = Color.FromHex("#333333")
            };
            _scene = new Label
            {
                FontSize = 14,
                TextColor = Color.FromHex("#333333")
            };
            _myClient = new Label
            {
                FontSize = 14,
                TextColor = Color.FromHex("#333333")
            };
            _clientGrid.Children.Add(new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    CreateLabel("意向客户:",14),
                    _clientOfIntention  
                }
            }, 0, 0);
            _clientGrid.Children.Add(new StackLayout
            {
                HorizontalOptions = LayoutOptions.Center,
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    CreateLabel("现场带看:",14),
                    _scene
                }
            }, 1, 0);
            _clientGrid.Children.Add(new StackLayout
            {
                HorizontalOptions = LayoutOptions.End,
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    CreateLabel("我的客户:",14),
                    _myClient
                }
            }, 2, 0);

            _clientLayout.Children.Add(_clientGrid);

            //户型
            _houseLayout = new StackLayout
            {
                Padding = new Thickness(BASE_SPACING,14,BASE_SPACING,10),
            };
            // Auto caption column and star column. Row 0 holds area and property years, and row 1
            // holds the reward block spanning both columns.
            _houseGrid= new Grid
            {
                RowSpacing = BASE_SPACING,
                ColumnDefinitions = new ColumnDefinitionCollection
                {
                    new ColumnDefinition
                    {
                        Width = GridLength.Auto
                    },
                    new ColumnDefinition
                    {
                        Width = new GridLength(1,GridUnitType.Star)
                    }
                }
            };
            for (int i = 0; i < 1; i++)
            {
                _houseGrid.RowDefinitions.Add(new RowDefinition
                {
                    Height = GridLength.Auto
                });
            }
            _layoutType = new Label
            {
                FontSize = 14,
                TextColor = Color.FromHex("#333333")
            };
            _property = new Label
            {
                FontSize = 14,
                TextColor = Color.FromHex("#333333")
            };
            _money = new Label
            {
                FontSize = 14,
                TextColor = Color.FromHex("#ffa509")
            };
            _stopDate = new Label
            {
                FontSize = 14,
                TextColor = Color.FromHex("#333333")
            };
            var htLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    CreateLabel("户型面积:",14),
                    _layoutType
                }
            };
            // _layoutType carries the area caption. Its value comes from HuXingArea in SetBinding.
            _houseGrid.Children.Add(htLayout, 0, 0);
            _houseGrid.Children.Add(new StackLayout
            {
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    CreateLabel("产权年限:",14),
                    _property
                }
            }, 1, 0);
            // Reward amount on the left and its deadline pushed right by EndAndExpand.
            // RewardVisible hides the whole row, leaving only the area and property-years row.
            _rewardLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        Children =
                        {
                            CreateColorLabel("带看奖励:", Color.FromHex("#ffa509")),
                            _money,
                        }
                    },
                    new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        HorizontalOptions = LayoutOptions.EndAndExpand,
                        Children =
                        {
                            CreateLabel("奖励截至日期:",14),
                            _stopDate
                        }
                    }
                }
            };
            _rewardLayout.SetBinding(IsVisibleProperty, "RewardVisible");
            _houseGrid.Children.Add(_rewardLayout, 0, 2, 1, 2);

            _houseLayout.Children.Add(_houseGrid);

            _layoutTypeLayout = new StackLayout
            {
                Padding = BASE_SPACING,
            };

            // Tapping this block runs SeeAllLayoutCommand, bound in SetBinding through
            // _seeAllGesture. EndAndExpand pushes it to the right end of the header.
            var seeAll = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Children =
                {
                    CreateLabel("查看全部",14),
                    new Image
                    {
                        Source = "nextPage.png",
                        VerticalOptions = LayoutOptions.CenterAndExpand
                    }
                }
            };

            _seeAll = seeAll;
            _seeAllGesture = new TapGestureRecognizer();
            _seeAll.GestureRecognizers.Add(_seeAllGesture);

            var countLabel = new Label
            {
                FontSize = 14,
                TextColor = Color.FromHex("#333333")
            };
            // Three zero-spaced labels form the header. For example, LayoutCount 5 reads "户型(5)".
            countLabel.SetBinding(Label.TextProperty, (AbroadHouseDetailPageModel m) => (object)m.HouseDetailItem.LayoutCount);
            _layoutTypeLayout.Children.Add(new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                Orientation = StackOrientation.Horizontal,
                Spacing = 0,
                Children =
                {
                    CreateColorLabel("户型(", Color.FromHex("#333333")),
                    countLabel,
                    CreateColorLabel(")", Color.FromHex("#333333")),
                    _seeAll
                }
            });

            // Two equal columns, one per floor plan. Row 0 is fixed at 120 to match the thumbnail
            // height, row 1 holds the name and status, and row 2 the detail and area.
            _hxGrid = new Grid
            {
                Padding = BASE_SPACING,
                RowSpacing = 0,
                ColumnSpacing = BASE_SPACING,
                ColumnDefinitions = new ColumnDefinitionCollection
                {
                    new ColumnDefinition
                    {
                        Width = new GridLength(1,GridUnitType.Star),
                    },
                    new ColumnDefinition
                    {
                        Width = new GridLength(1,GridUnitType.Star)
                    }
                },
                RowDefinitions = 
                {
                    new RowDefinition
                    {
                        Height = 120
                    },
                    new RowDefinition
                    {
                        Height = GridLength.Auto
                    },
                    new RowDefinition
                    {
                        Height = GridLength.Auto
                    }
                }
                
            };
            // The header and the thumbnails share LayoutVisible, so they appear and disappear
            // together.
            _layoutTypeLayout.SetBinding(IsVisibleProperty, "LayoutVisible");
            _hxGrid.SetBinding(IsVisibleProperty, "LayoutVisible");
            // Small tag aligned to the bottom-right of the thumbnail cell. isfirstHXLable decides
            // whether it shows.
            _firstHXLable = new Label
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.End,
                HeightRequest = 17,
                WidthRequest = 35,
                BackgroundColor = Color.FromHex("#9f7be7"),
                TextColor = Color.White,
                FontSize = 12,
                Text = "多图",
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            _firstHXLable.SetBinding(Label.IsVisibleProperty, "isfirstHXLable");
            _secondHXLable = new Label
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.End,
                HeightRequest = 17,
                WidthRequest = 35,
                BackgroundColor = Color.FromHex("#9f7be7"),
                TextColor = Color.White,
                FontSize = 12,
                Text = "多图",
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            _secondHXLable.SetBinding(Label.IsVisibleProperty, "issecondHXLable");

            // First thumbnail. Tapping it opens pop-up firstPlanPopup.
            _firstHX = new Image
            {
                WidthRequest = 160,
                HeightRequest = 120,
                Aspect = Aspect.AspectFill
            };
            var firstGesture = new TapGestureRecognizer();
            firstGesture.Tapped += FirstGesture_Tapped;
            _firstHX.GestureRecognizers.Add(firstGesture);
            
            _firstHXGrid = new Grid
            {
                RowSpacing = 0,
                ColumnSpacing = 0,
                Padding = new Thickness(0, 0, 0, 0),
            };

            _firstHXGrid.ColumnDefinitions.Add(new ColumnDefinition
                {
                    Width = new GridLength(1, GridUnitType.Star)
                });
            _firstHXGrid.RowDefinitions.Add(new RowDefinition
                {
                    Height = GridLength.Auto
                });
            // The image and then the tag go into the same cell, so the tag draws over the image's
            // bottom-right corner.
            _firstHXGrid.Children.Add(_firstHX, 0, 1);
            _firstHXGrid.Children.Add(_firstHXLable, 0, 1);
            _hxGrid.Children.Add(_firstHXGrid, 0, 0);

            // Placeholder text. SetBinding binds Text to FirstLayout.Name.
            _firstHXName = new Label
            {
                Text = "A户型",
                VerticalOptions = LayoutOptions.Center,
                FontSize = 12,
                TextColor = Color.FromHex("#afafaf")
            };
            _firstHXStatus = new Label
            {
                Text = "在售",
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                FontSize = 12,
                TextColor = Color.FromHex("#ff1a09")
            };
            _hxGrid.Children.Add(new StackLayout
            {
                Padding = new Thickness(0,6,0,6),
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    _firstHXName,
                    _firstHXStatus
                }
            }, 0, 1);

            _firstHXDetail = new Label
            {
                Text = "",
                VerticalOptions = LayoutOptions.Center,
                FontSize = 12,
                TextColor = Color.FromHex("#afafaf")
            };
            // Placeholder text. SetBinding binds Text to FirstLayout.TotalArea.
            _firstHXArea = new Label
            {
                Text = "70m",
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                FontSize = 12,
                TextColor = Color.FromHex("#afafaf")
            };
            _hxGrid.Children.Add(new StackLayout
            {
                Padding = new Thickness(0,2,0,10),
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    _firstHXDetail,
                    _firstHXArea
                }
            }, 0, 2);

            // Second thumbnail. Tapping it opens pop-up secondPlanPopup.
            _secondHX = new Image
            {
                WidthRequest = 160,
                HeightRequest = 120,
                Aspect = Aspect.AspectFill
            };
            var secondGesture = new TapGestureRecognizer();
            secondGesture.Tapped += SecondGesture_Tapped;
            _secondHX.GestureRecognizers.Add(secondGesture);

           
            _secondGrid = new Grid
            {
                RowSpacing = 0,
                ColumnSpacing = 0,
                Padding = new Thickness(0, 0, 0, 0),
            };

            _secondGrid.ColumnDefinitions.Add(new ColumnDefinition
            {
                Width = new GridLength(1, GridUnitType.Star)
            });
            _secondGrid.RowDefinitions.Add(new RowDefinition
                {
                    Height = GridLength.Auto
                });
            // Same overlay as the first thumbnail: the tag is added after the image, so it draws
            // above it.
            _secondGrid.Children.Add(_secondHX, 0, 1);
            _secondGrid.Children.Add(_secondHXLable, 0, 1);
            _hxGrid.Children.Add(_secondGrid, 1, 0);

            // Placeholder text. SetBinding binds Text to SecondLayout.Name.
            _secondHXName = new Label
            {
                Text = "B2户型",
                VerticalOptions = LayoutOptions.Center,
                FontSize = 12,
                TextColor = Color.FromHex("#afafaf")
            };
            _secondHXStatus = new Label
            {
                Text = "在售",
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                FontSize = 12,
                TextColor = Color.FromHex("#ff1a09")
            };
            _hxGrid.Children.Add(new StackLayout
            {
                Padding = new Thickness(0, 6, 0, 6),
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    _secondHXName,
                    _secondHXStatus
                }
            }, 1, 1);

            _secondHXDetail = new Label
            {
                Text = "",
                VerticalOptions = LayoutOptions.Center,
                FontSize = 12,
                TextColor = Color.FromHex("#afafaf")
            };
            _secondHXArea = new Label
            {
                Text = "110m",
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                FontSize = 12,
                TextColor = Color.FromHex("#afafaf")
            };
            _hxGrid.Children.Add(new StackLayout
            {
                Padding = new Thickness(0, 2, 0, 6),
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    _secondHXDetail,
                    _secondHXArea
                }
            }, 1, 2);

            // Holds both tab bodies, _detailGrid first and _introduceLayout second. With one
            // hidden, the StackLayout measures only the visible body.
            _detailLayout = new StackLayout
            {
                Padding = BASE_SPACING,
            };
            // Starts hidden because the introduction tab is the initial selection. The details tab
            // handler shows it.
            _detailGrid = new Grid
            {
                IsVisible = false,
                ColumnDefinitions = new ColumnDefinitionCollection
                {
                    new ColumnDefinition
                    {
                        Width = GridLength.Auto
                    },
                    new ColumnDefinition
                    {
                        Width = new GridLength(1,GridUnitType.Star)
                    }
                },
                RowDefinitions = new RowDefinitionCollection
                {
                    new RowDefinition
                    {
                        Height = GridLength.Auto
                    },
                }
            };
            // Every value label shares the 13-size dark style of CreateDetailLabel. SetBinding
            // attaches their texts.
            _saleadAddress = CreateDetailLabel();
            _huXingArea = CreateDetailLabel();
            _decorationSituation = CreateDetailLabel();
            _developer = CreateDetailLabel();
            _wuYeCompany = CreateDetailLabel();
            _bulidArea = CreateDetailLabel();
            _total = CreateDetailLabel();
            _rongJiLv = CreateDetailLabel();
            _lvHuaLv = CreateDetailLabel();
            _cheWeiShu = CreateDetailLabel();
            _cheWeiBi = CreateDetailLabel();
            _wuYeFei = CreateDetailLabel();
            // Eleven caption and value rows, from 0 to 10. The caption sits in the auto column 0
            // and the value in the star column 1, so long values wrap instead of pushing the
            // captions.
            _detailGrid.Children.Add(CreateLabel("售楼地址:", 13), 0, 0);
            _detailGrid.Children.Add(_saleadAddress, 1, 0);
            _detailGrid.Children.Add(CreateLabel("装修状况:", 13), 0, 1);
            _detailGrid.Children.Add(_decorationSituation, 1, 1);
            _detailGrid.Children.Add(CreateLabel("开发商:", 13), 0, 2);
            _detailGrid.Children.Add(_developer, 1, 2);
            _detailGrid.Children.Add(CreateLabel("物业公司:", 13), 0, 3);
            _detailGrid.Children.Add(_wuYeCompany, 1, 3);
            _detailGrid.Children.Add(CreateLabel("建筑面积:", 13), 0, 4);
            _detailGrid.Children.Add(_bulidArea, 1, 4);
            _detailGrid.Children.Add(CreateLabel("总户数:", 13), 0, 5);
            _detailGrid.Children.Add(_total, 1, 5);
            _detailGrid.Children.Add(CreateLabel("容积率:", 13), 0, 6);
            _detailGrid.Children.Add(_rongJiLv, 1, 6);
            _detailGrid.Children.Add(CreateLabel("绿化率:", 13), 0, 7);
            _detailGrid.Children.Add(_lvHuaLv, 1, 7);
            _detailGrid.Children.Add(CreateLabel("车位数:", 13), 0, 8);
            _detailGrid.Children.Add(_cheWeiShu, 1, 8);
            _detailGrid.Children.Add(CreateLabel("车位比:", 13), 0, 9);
            _detailGrid.Children.Add(_cheWeiBi, 1, 9);
            _detailGrid.Children.Add(CreateLabel("物业费:", 13), 0, 10);
            _detailGrid.Children.Add(_wuYeFei, 1, 10);
            _detailLayout.Children.Add(_detailGrid);

            // Visible at start, matching the initial introduction tab.
            _introduceLayout = new StackLayout { IsVisible = true};
            var layoutLabel = new Label
            {
                FontSize = 14,
                TextColor = UIFactory.COLOR_GRAY_FONTSIZE,
                Text = "核心卖点:"
            };
            // Each heading shares its visibility flag with its text, so a heading never shows
            // without its text: SellingPointVisible here, then TrafficVisible and AroundVisible.
            layoutLabel.SetBinding(IsVisibleProperty, (AbroadHouseDetailPageModel vm) => vm.HouseDetailItem.SellingPointVisible);
            var layoutLabel6 = new Label
            {
                FontSize = 13,
                TextColor = UIFactory.COLOR_BLACK_FONTSIZE
            };
            layoutLabel6.SetBinding(Label.TextProperty, (AbroadHouseDetailPageModel vm) => vm.HouseDetailItem.SellingPoint);
            layoutLabel6.SetBinding(IsVisibleProperty, (AbroadHouseDetailPageModel vm) => vm.HouseDetailItem.SellingPointVisible);

            var areaLayout = new Label
            {
                FontSize = 14,
                TextColor = UIFactory.COLOR_GRAY_FONTSIZE,
                Text = "地理位置:"
            };
            areaLayout.SetBinding(IsVisibleProperty, (AbroadHouseDetailPageModel vm) => vm.HouseDetailItem.TrafficVisible);
            var areaLabel2 = new Label
            {
                FontSize = 13,
                TextColor = UIFactory.COLOR_BLACK_FONTSIZE
            };
            areaLabel2.SetBinding(Label.TextProperty, (AbroadHouseDetailPageModel vm) => vm.HouseDetailItem.Traffic);
            areaLabel2.SetBinding(IsVisibleProperty, (AbroadHouseDetailPageModel vm) => vm.HouseDetailItem.TrafficVisible);

            var areaLayout2 = new Label
            {
                FontSize = 14,
                TextColor = UIFactory.COLOR_GRAY_FONTSIZE,
                Text = "周边配套:"
            };
            areaLayout2.SetBinding(IsVisibleProperty, (AbroadHouseDetailPageModel vm) => vm.HouseDetailItem.AroundVisible);
            var areaLabel3 = new Label
            {
                FontSize = 13,
                TextColor = UIFactory.COLOR_BLACK_FONTSIZE
            };
            areaLabel3.SetBinding(Label.TextProperty, (AbroadHouseDetailPageModel vm) => vm.HouseDetailItem.Around);
            areaLabel3.SetBinding(IsVisibleProperty, (AbroadHouseDetailPageModel vm) => vm.HouseDetailItem.AroundVisible);
            // The children go in heading-then-text pairs: selling point, location, then
            // surroundings.
            _introduceLayout.Children.Add(layoutLabel);            
            _introduceLayout.Children.Add(layoutLabel6);
            _introduceLayout.Children.Add(areaLayout);
            _introduceLayout.Children.Add(areaLabel2);
            _introduceLayout.Children.Add(areaLayout2);
            _introduceLayout.Children.Add(areaLabel3);
            _detailLayout.Children.Add(_introduceLayout);
        }

        /// <summary>
        /// Shows the banner position counted from 1: Position 0 gives "1" and Position 2 gives "3".
        /// It reads _banner.Position, not the event argument, does nothing while BindingContext is
        /// not the view model, and stores the same text in the view model's currentText.
        /// </summary>
        private void _banner_PositionSelected(object sender, int e)
        {
            if(SelfViewModel != null)
            {
                _currentLabel.Text = (_banner.Position + 1).ToString();
                SelfViewModel.currentText = _currentLabel.Text;
            }

        }

        /// <summary>
        /// Always shows and never toggles. It shows secondPlanPopup and the mask, and
        /// CloseGesture2_Tapped hides them again.
        /// </summary>
        private void SecondGesture_Tapped(object sender, EventArgs e)
        {
            secondPlanPopup.IsVisible = true;
            _pageLayout.IsVisible = true;
        }

        /// <summary>
        /// Opens firstPlanPopup and the mask. CloseGesture_Tapped is the handler that hides them.
        /// </summary>
        private void FirstGesture_Tapped(object sender, EventArgs e)
        {
            firstPlanPopup.IsVisible = true;
            _pageLayout.IsVisible = true;
        }

        /// <summary>
        /// Same update as _banner_PositionSelected, with an EventArgs signature.
        /// </summary>
        private void _banner_ItemSelected(object sender, EventArgs e)
        {
            if(SelfViewModel != null)
            {
                _currentLabel.Text = (_banner.Position + 1).ToString();
                SelfViewModel.currentText = _currentLabel.Text;
            }
                    
        }

        /// <summary>
        /// Returns View rather than Label. It serves the orange reward caption and the bracket
        /// parts of the floor-plan count.
        /// </summary>
        View CreateColorLabel(string text,Color color)
        {
            return new Label
            {
                FontSize = 14,
                TextColor = color,
                Text = text
            };
        }

        /// <summary>
        /// Grey caption for a field name. Size 14 is used in the main sections and 13 in the detail
        /// tab.
        /// </summary>
        public Label CreateLabel(string text,int fontSize)
        {
            return new Label
            {
                FontSize = fontSize,
                TextColor = Color.FromHex("#afafaf"),
                Text = text
            };
        }

        /// <summary>
        /// Dark value label of size 13 for the detail tab.
        /// </summary>
        public Label CreateDetailLabel()
        {
            return new Label
            {
                FontSize = 13,
                TextColor = Color.FromHex("#333333")
            };
        }

        /// <summary>
        /// 8-high light grey strip placed between the main sections of the scroll content.
        /// </summary>
        public BoxView CreateBox()
        {
            return new BoxView
            {
                HeightRequest = 8,
                BackgroundColor = Color.FromHex("#eeeeee"),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
        }
    }
}
