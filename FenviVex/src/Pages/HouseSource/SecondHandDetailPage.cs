/*
 * Builds, entirely in code, the detail page for one second-hand listing: a photo carousel, name
 * and address rows, price rows, a two-column grid of property fields, tags, an agent card, record
 * links, a bottom action bar, a floating edit menu and a contacts overlay. The constructor runs
 * InitControl to create the controls, then SetLayoutWithCtrl to nest them into the page tree, then
 * SetBinding to attach text, color and visibility to the page model. Nearly every value,
 * visibility flag and command is bound by path to SecondHandDetailPageModel through the inherited
 * BindingContext, so the page keeps little state of its own beyond the photo counter. The
 * code-behind handlers forward taps to the model and hide the edit menu or the overlay.
 */
using System;
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using FreshMvvm;
using FenviVex.Common;
using FenviVex.Control;
using FenviVex.Models;
using FenviVex.Models.HouseSourceModel;
using FenviVex.PageModels.HouseSource;
using FenviVex.Services;
using Xamarin.Forms;

namespace FenviVex.Pages.HouseSource
{
    /// <summary>
    /// Page class for one listing. Controls that SetBinding or an event handler must reach after
    /// construction are kept in fields. Purely decorative views stay local to the builder methods.
    /// </summary>
    public class SecondHandDetailPage : BaseContentPage
    {
        /// <summary>
        /// Created first in InitControl because GetHavePhotoBannerFunc places it in the banner grid
        /// and _banner_ItemSelected reads its Position.
        /// </summary>
        private Xamarin.Forms.CarouselView _banner;
        private Grid _bannerGrid;
        /// <summary>
        /// Shows the one-based index of the visible photo; GetHavePhotoBannerFunc creates it and
        /// only _banner_ItemSelected writes its text.
        /// </summary>
        private Label _currentLabel;
        private Label _doPushPhotoLab;
        private Image _showDefultPhotoImgV;
        private bool _isHasBannerPhoto;

        private Grid _baseInfoGrid;
        private Label _projectNameLabel;
        private Label _projectAddress;
        private Image _projectMap;
        private LabelBorder _projectTypeLabel;

        private StackLayout _houseInfoLayout;
        private Grid _houseInfoGrid;
        /// <summary>
        /// The house, shop and office price grids are all stacked in _houseInfoLayout; their
        /// HouseVisible, ShopVisible and OfficeVisible bindings decide which of them shows.
        /// </summary>
        private Grid _shopGrid;
        private Grid _officeGrid;
        private Label _totalPrirce;
        private Label _projectLayout;
        private Label _projectArea;
        private Label _shopPrirce;
        private Label _shopArea;
        private Label _officePrice;
        private Label _officeArea;

        private StackLayout _houseDetailInfoLayout;
        /// <summary>
        /// Caption/value pairs of property fields, six rows each, placed side by side in
        /// _houseDetailInfoLayout.
        /// </summary>
        private Grid _leftInfoGrid;
        private Grid _rightInfoGrid;
        private Label _unitPrice;
        private Label _projectNumber;
        private Label _delegate;
        private Label _buildType;
        private Label _floor;
        private Label _yearLimit;
        private Label _projectKey;
        private Label _projectSource;
        private Label _decoration;
        private Label _toward;
        private Label _statu;


        //标签
        private StackLayout _tagLayout;
        /// <summary>
        /// Three tag chips whose text, color and visibility are each bound separately to Detail.
        /// </summary>
        private LabelBorder _tag1;
        private LabelBorder _tag2;
        private LabelBorder _tag3;

        //人
        private StackLayout _userLayout;
        private CachedImage _profile;
        private Image _phoneImage;
        private Label _userName;
        private Label _userInfo;
        private Label _role;

        /// <summary>
        /// Value texts shown beside the lead-viewing and follow-up record captions; both are bound
        /// in SetBinding.
        /// </summary>
        private Label _showLeadHisLab;
        private Label showFollHistLab;

        //记录
        private Grid _recordGrid;
        //底部
        private Grid _bottomGrid;

        /// <summary>
        /// Contact labels and images that GetPopWindowView reassigns on every call.
        /// </summary>
        private Label _ownerNameLab;
        private Label _showOwnerTelLab;
        private Label _otherNameLab;
        private Label _showOtherTelLab;
        private Label _relationshipLab;
        private Label _remarkLab;
        private Image _ownerMessageImgV;
        private Image _ownerPhoneImgV;
        private Image _otherMessageImgV;
        private Image _otherPhoneImgV;
        private StackLayout _gryStackL;
        /// <summary>
        /// Holds the overlay returned by the first GetPopWindowView call in SetLayoutWithCtrl;
        /// PopViewGer_Tapped hides it.
        /// </summary>
        private StackLayout _popWindowViewLay;

        //VM
        public SecondHandDetailPageModel ViewModel => BindingContext as SecondHandDetailPageModel;
        /// <summary>
        /// The call order matters: SetLayoutWithCtrl and SetBinding dereference fields that only
        /// InitControl assigns, so running either one first would throw a NullReferenceException.
        /// </summary>
        public SecondHandDetailPage()
        {
            Title = "项目详情";
            BackgroundColor = Color.White;
            InitControl();
            SetLayoutWithCtrl();
            SetBinding();

        }

        /// <summary>
        /// Assembles the page tree from the controls made in InitControl: a fixed title area above
        /// a scrolling column, the action bar under it, and the overlay and edit menu layered on
        /// top in shared grid cells.
        /// </summary>
        private void SetLayoutWithCtrl()
        {
            // TitleName and RightIcon are set before InitTitleLayout runs, so that call already
            // sees them.
            TitleName = "项目详情";
            RightIcon = "editClient.png";
            InitTitleLayout();
            // Info sections in top-to-bottom order, separated by horizontal lines from UIFactory;
            // the banner is added outside this stack.
            var infoContent = new StackLayout
            {
                Spacing = 0,
                Children = {
                    _baseInfoGrid,
                    UIFactory.CreateHorLine(),
                    _houseInfoLayout,
                    UIFactory.CreateHorLine(),
                    _houseDetailInfoLayout,
                    _tagLayout,
                    UIFactory.CreateHorLine(),
                    _userLayout,
                    UIFactory.CreateHorLine(),
                    _recordGrid,
                }
            };

            _popWindowViewLay = GetPopWindowView();
            var scrowContent = new StackLayout
            {
                Spacing = 0,
                Children = {
                    _bannerGrid,
                    infoContent
                }
            };
            var scrollView = new ScrollView
            {
                Content = scrowContent
            };
            // The info column and the bottom bar both follow PageVisible, so all listing content
            // and actions stay hidden while the model reports false. The banner sits outside
            // infoContent and keeps only its own bindings.
            infoContent.SetBinding(IsVisibleProperty, "PageVisible");

            // The scroll view comes before _bottomGrid in this stack, so the action bar stays
            // pinned below the scrolling area instead of scrolling with it.
            var content = new StackLayout
            {
                Spacing = 0,
                Children = {
                    scrollView,
                    _bottomGrid,


                }
            };
            _bottomGrid.SetBinding(IsVisibleProperty, "PageVisible");

            // Puts baseLayout above the scrolling content, so the title row stays fixed while the
            // ScrollView moves.
            var e = new StackLayout
            {
                Spacing = 0,
                Children =
                {
                    baseLayout,
                    content
                }
            };
                // The four constraints give x 0, y 0 and the parent's full width and height, so
                // the page column fills the RelativeLayout.
                var layout = new RelativeLayout();
                layout.Children.Add(e,
                      Constraint.RelativeToParent((layoutView) =>
                      {
                          return 0;
                      }),
                      Constraint.RelativeToParent((layoutView) =>
                      {
                          return 0;
                      }),
                      Constraint.RelativeToParent((layoutView) =>
                      {
                          return layoutView.Width;
                      }),
                      Constraint.RelativeToParent((layoutView) =>
                      {
                          return layoutView.Height;
                      }));
                // One star column gives gridf the full page width for its children.
                var gridf = new Grid
                {
                    RowSpacing = 0,
                    ColumnSpacing = 0,
                    Padding = new Thickness(0, 0, 0, 0),
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };

                gridf.ColumnDefinitions.Add(
                  new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) }
                );

            gridf.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });

            // The page content and the overlay share one cell. The overlay is added second, so it
            // draws above the content whenever its ContactVisible binding shows it.
            gridf.Children.Add(layout, 0, 1);
            gridf.Children.Add(GetPopWindowView(), 0, 1);


            // Background image of the edit menu, 88 wide like menuGrid, stretched over both menu
            // rows.
            var menuImg = new Image { Aspect = Aspect.AspectFit, HeightRequest = 100, WidthRequest = 88, Source = "EditBackground.png", HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand };
            // Two 50-high rows, one per menu action, in a block pinned to the top-right corner by
            // EndAndExpand and Start.
            var menuGrid = new Grid
            {
                WidthRequest = 88,
                ColumnSpacing = 0,
                Padding = 0,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.Start,
                RowSpacing = 0,
                RowDefinitions = new RowDefinitionCollection { new RowDefinition { Height = 50 }, new RowDefinition { Height = 50 } },
                ColumnDefinitions = new ColumnDefinitionCollection { new ColumnDefinition { Width = GridLength.Auto } }
            };
            
            // The top margin pushes the menu below the title area: 40 on iOS, 65 when the device
            // service reports "IPHONE_SIZE_5.8", and 44 on every other platform.
            if(Device.OS == TargetPlatform.iOS)
            {
                menuGrid.Margin = new Thickness(0,40,0,0);
                // Resolved from the FreshMvvm container; an implementation of IDeviceTypServer has
                // to be registered for this resolve to succeed.
                var deviceService = FreshIOC.Container.Resolve<IDeviceTypServer>();
                string deviceStr = deviceService.GetDeviceTypeStrFunc();

                if (deviceStr == "IPHONE_SIZE_5.8")
                {
                    menuGrid.Margin = new Thickness(0, 65, 0, 0);
                }
            }else
            {
                menuGrid.Margin = new Thickness(0, 44, 0, 0);
            }



            // The image is set to start at row 0 of the menu, spanning the rows behind both action
            // labels.
            Grid.SetColumn(menuImg, 0);
            Grid.SetRow(menuImg, 0);
            Grid.SetRowSpan(menuImg, 3);
            menuGrid.Children.Add(menuImg);

            // Each menu row holds a white label and then a transparent BoxView in the same cell.
            // The BoxView is added later and lies on top, so a tap anywhere in the row reaches its
            // gesture, not only a tap on the text.
            menuGrid.Children.Add(new Label { Text = "编辑房源", FontSize = 14, TextColor = Color.White, VerticalOptions = LayoutOptions.EndAndExpand, HorizontalOptions = LayoutOptions.CenterAndExpand }, 0, 0);
            var boxView = new BoxView { VerticalOptions = LayoutOptions.Fill, HorizontalOptions = LayoutOptions.Fill };
            var tap1 = new TapGestureRecognizer();
            tap1.Tapped += EditHouseGesture_Tapped;
            boxView.GestureRecognizers.Add(tap1);

            menuGrid.Children.Add(boxView, 0, 0);
            menuGrid.Children.Add(new Label { Text = "上传实勘", FontSize = 14, TextColor = Color.White, VerticalOptions = LayoutOptions.CenterAndExpand, HorizontalOptions = LayoutOptions.CenterAndExpand }, 0, 1);
            var boxViewimg = new BoxView { VerticalOptions = LayoutOptions.Fill, HorizontalOptions = LayoutOptions.Fill };
            var tap = new TapGestureRecognizer();
            tap.Tapped += EditHouseImgGesture_Tapped;
            boxViewimg.GestureRecognizers.Add(tap);

            menuGrid.Children.Add(boxViewimg, 0, 1);
            // IsEditAndDelete shows or hides the whole menu; both tap handlers set it false after
            // their action, so the menu closes once an item is chosen.
            menuGrid.SetBinding(IsVisibleProperty, "IsEditAndDelete");

            // gridf and menuGrid share cell 0,0; menuGrid is added last and floats above the page
            // at its top-right corner.
            var rootGrid = new Grid();
            rootGrid.Children.Add(gridf, 0, 0);
            rootGrid.Children.Add(menuGrid, 0, 0);
            Content = rootGrid;

        }


        /// <summary>
        /// Starts the photo-upload flow on the model, then clears IsEditAndDelete so the menu
        /// closes through its binding.
        /// </summary>
        private void EditHouseImgGesture_Tapped(object sender, EventArgs e)
        {
            ViewModel.EditHouseImg();
            ViewModel.IsEditAndDelete = false;
        }

        /// <summary>
        /// Starts the listing-edit flow on the model, then closes the menu the same way as the
        /// upload handler.
        /// </summary>
        private void EditHouseGesture_Tapped(object sender, EventArgs e)
        {
            ViewModel.EditHouseInfo();
            ViewModel.IsEditAndDelete = false;
        }


        /// <summary>
        /// Paths resolve against the page model once BindingContext is set. The lambda forms
        /// produce dotted paths; for example m =&gt; m.Detail.ProjectName binds to
        /// "Detail.ProjectName". A label refreshes when the model raises PropertyChanged for
        /// Detail, or when Detail raises it for the named property.
        /// </summary>
        private void SetBinding()
        {
            // Only these three visibility bindings pick the price row; the grids themselves apply
            // no other condition.
            _houseInfoGrid.SetBinding(IsVisibleProperty, "HouseVisible");
            _shopGrid.SetBinding(IsVisibleProperty, "ShopVisible");
            _officeGrid.SetBinding(IsVisibleProperty, "OfficeVisible");
            _projectNameLabel.SetBinding<SecondHandDetailPageModel>(Label.TextProperty, m => m.Detail.ProjectName);
            _projectTypeLabel.SetBinding<SecondHandDetailPageModel>(LabelBorder.LabelTextProperty, m => m.Detail.ProjectType);
            _projectTypeLabel.SetBinding<SecondHandDetailPageModel>(LabelBorder.TintColorProperty, m => m.Detail.ProjectTypeColor);
            _projectAddress.SetBinding<SecondHandDetailPageModel>(Label.TextProperty, m => m.Detail.ProjectAddress);
            _totalPrirce.SetBinding<SecondHandDetailPageModel>(Label.TextProperty, m => m.Detail.TotalPriceDisplay);
            _projectLayout.SetBinding<SecondHandDetailPageModel>(Label.TextProperty, m => m.Detail.ProjectLayout);
            _projectArea.SetBinding<SecondHandDetailPageModel>(Label.TextProperty, m => m.Detail.ProjectArea);

            _shopPrirce.SetBinding<SecondHandDetailPageModel>(Label.TextProperty, m => m.Detail.ShopPriceDispiay);
            // The shop and office area labels reuse Detail.ProjectArea like the house row; only
            // the price property differs between the three price rows.
            _shopArea.SetBinding<SecondHandDetailPageModel>(Label.TextProperty, m => m.Detail.ProjectArea);
            _officePrice.SetBinding<SecondHandDetailPageModel>(Label.TextProperty, m => m.Detail.OfficePriceDispiay);
            _officeArea.SetBinding<SecondHandDetailPageModel>(Label.TextProperty, m => m.Detail.ProjectArea);
            _unitPrice.SetBinding<SecondHandDetailPageModel>(Label.TextProperty, m => m.Detail.UnitPriceDisplay);
            _projectNumber.SetBinding<SecondHandDetailPageModel>(Label.TextProperty, m => m.Detail.ProjectNumber);
            _delegate.SetBinding<SecondHandDetailPageModel>(Label.TextProperty, m => m.Detail.Delegate);
            _buildType.SetBinding<SecondHandDetailPageModel>(Label.TextProperty, m => m.Detail.BuildType);
            _floor.SetBinding<SecondHandDetailPageModel>(Label.TextProperty, m => m.Detail.Floor);
            _yearLimit.SetBinding<SecondHandDetailPageModel>(Label.TextProperty, m => m.Detail.YearLimit);
            _projectKey.SetBinding<SecondHandDetailPageModel>(Label.TextProperty, m => m.Detail.ProjectKey);
            _decoration.SetBinding<SecondHandDetailPageModel>(Label.TextProperty, m => m.Detail.Decoration);
            _projectSource.SetBinding<SecondHandDetailPageModel>(Label.TextProperty, m => m.Detail.ProjectSource);
            _toward.SetBinding<SecondHandDetailPageModel>(Label.TextProperty, m => m.Detail.Toward);
            _statu.SetBinding<SecondHandDetailPageModel>(Label.TextProperty, m => m.Detail.Statu);

            // Each tag binds its own text, color and visibility, so any of the three can be hidden
            // on its own.
            _tag1.SetBinding<SecondHandDetailPageModel>(LabelBorder.LabelTextProperty, m => m.Detail.Tag1);
            _tag1.SetBinding<SecondHandDetailPageModel>(LabelBorder.TintColorProperty, m => m.Detail.Tag1Color);
            _tag1.SetBinding<SecondHandDetailPageModel>(LabelBorder.IsVisibleProperty, m => m.Detail.Tag1Visible);

            _tag2.SetBinding<SecondHandDetailPageModel>(LabelBorder.LabelTextProperty, m => m.Detail.Tag2);
            _tag2.SetBinding<SecondHandDetailPageModel>(LabelBorder.TintColorProperty, m => m.Detail.Tag2Color);
            _tag2.SetBinding<SecondHandDetailPageModel>(LabelBorder.IsVisibleProperty, m => m.Detail.Tag2Visible);

            _tag3.SetBinding<SecondHandDetailPageModel>(LabelBorder.LabelTextProperty, m => m.Detail.Tag3);
            _tag3.SetBinding<SecondHandDetailPageModel>(LabelBorder.TintColorProperty, m => m.Detail.Tag3Color);
            _tag3.SetBinding<SecondHandDetailPageModel>(LabelBorder.IsVisibleProperty, m => m.Detail.Tag3Visible);

            // Agent card fields; the profile source takes the string from Detail.IconImgSourceStr,
            // and the circle transformation set in InitControl still applies.
            _profile.SetBinding<SecondHandDetailPageModel>(CachedImage.SourceProperty, M => M.Detail.IconImgSourceStr);
            _userName.SetBinding<SecondHandDetailPageModel>(Label.TextProperty, M => M.Detail.PeopleNameStr);
            _userInfo.SetBinding<SecondHandDetailPageModel>(Label.TextProperty, M => M.Detail.AddressStr);
            _role.SetBinding<SecondHandDetailPageModel>(Label.TextProperty, M => M.Detail.PeopleTyprStr);
            // These two texts fill the value side of the record rows built at the end of
            // InitControl.
            _showLeadHisLab.SetBinding<SecondHandDetailPageModel>(Label.TextProperty, M => M.Detail.LeadHistotyStr);
            showFollHistLab.SetBinding<SecondHandDetailPageModel>(Label.TextProperty, M => M.Detail.FollowHistotyStr);
        }


        /// <summary>
        /// Creates every control and stores those needed later in fields. It has to run before
        /// SetLayoutWithCtrl and SetBinding, and inside it _banner has to exist before
        /// GetHavePhotoBannerFunc is called.
        /// </summary>
        void InitControl()
        {
            // Carousel of listing photos; each item is a Banner whose Image gives the picture and
            // whose BrowserCommand handles a tap.
            _banner = new Xamarin.Forms.CarouselView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                ItemTemplate = new DataTemplate(() =>
                {
                    // Each photo is decoded at its view size rather than at full resolution and
                    // kept in the disk cache for one minute.
                    var image = new CachedImage
                    {
                        Aspect = Aspect.AspectFill,
                        DownsampleToViewSize = true,
                        CacheDuration = TimeSpan.FromMinutes(1),
                        CacheType = FFImageLoading.Cache.CacheType.Disk
                    };
                    image.SetBinding<Banner>(CachedImage.SourceProperty, m => m.Image);
                    var tap = new TapGestureRecognizer();
                    // The command comes from the tapped Banner item, and the "." binding passes
                    // that same Banner object as the command parameter.
                    tap.SetBinding<Banner>(TapGestureRecognizer.CommandProperty, m => m.BrowserCommand);
                    tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                    image.GestureRecognizers.Add(tap);
                    return image;
                }),
            };
            // BannerList supplies the carousel items; replacing or changing it updates the photos
            // shown.
            _banner.SetBinding<SecondHandDetailPageModel>(Xamarin.Forms.ItemsView.ItemsSourceProperty, vm => vm.BannerList);

           
            // The handler writes _currentLabel, which GetHavePhotoBannerFunc creates a few lines
            // below.
            _banner.CurrentItemChanged += _banner_ItemSelected;

            _bannerGrid = new Grid
            {
                RowSpacing = 0,
                Margin = new Thickness(0, 0, 0, 3)
            };

            // The grid returned here is the one placed in the page, replacing the grid assigned
            // just above. Because it receives _banner, this call has to stay after the carousel is
            // created.
            _bannerGrid = GetHavePhotoBannerFunc();

            //上半部分
            _baseInfoGrid = new Grid { RowSpacing = 0, Padding = new Thickness(15, 0, 15, 0) };
            // Row 0 holds the project name with its type chip, row 1 the address with the map
            // icon.
            for (int i = 0; i < 2; i++)
                _baseInfoGrid.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
            _projectNameLabel = new Label
            {
                Margin = new Thickness(0, 10, 0, 10),
                FontSize = 15,
                TextColor = Color.FromHex("#333333"),
                VerticalOptions = LayoutOptions.Center
            };
            _projectTypeLabel = new LabelBorder()
            {
                VerticalOptions = LayoutOptions.Center
            };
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
            // Tapping the map icon runs MapCommand on the page model.
            var mapTap = new TapGestureRecognizer();
            _projectMap.GestureRecognizers.Add(mapTap);
            mapTap.SetBinding<SecondHandDetailPageModel>(TapGestureRecognizer.CommandProperty, vm => vm.MapCommand);
            _baseInfoGrid.Children.Add(new StackLayout { Orientation = StackOrientation.Horizontal, Children = { _projectNameLabel, _projectTypeLabel } }, 0, 0);
            _baseInfoGrid.Children.Add(new StackLayout { Orientation = StackOrientation.Horizontal, Children = { _projectAddress, _projectMap } }, 0, 1);


            // HeightRequest 40 fixes the price strip's height whichever of the three grids is
            // visible.
            _houseInfoLayout = new StackLayout
            {
                BackgroundColor = Color.White,
                Padding = new Thickness(15, 0, 15, 0),
                HeightRequest = 40,
            };
            _houseInfoGrid = new Grid { VerticalOptions = LayoutOptions.CenterAndExpand };
            // The collection assigned next replaces these three columns, so the grid ends with
            // five: three equal star columns for values and two 1-unit columns for separators.
            for (int i = 0; i < 3; i++)
                _houseInfoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

            _houseInfoGrid.ColumnDefinitions = new ColumnDefinitionCollection {
                new ColumnDefinition { Width=new GridLength(1, GridUnitType.Star) },
                new ColumnDefinition { Width=1 },
                new ColumnDefinition { Width=new GridLength(1, GridUnitType.Star) },
                new ColumnDefinition { Width=1 },
                new ColumnDefinition { Width=new GridLength(1, GridUnitType.Star) }
            };
            _totalPrirce = new Label
            {
                FontSize = 14,
                TextColor = Color.FromHex("#ff1a09"),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.Center
            };
            _projectLayout = new Label
            {
                FontSize = 14,
                TextColor = Color.FromHex("#ff1a09"),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.Center
            };
            _projectArea = new Label
            {
                FontSize = 14,
                TextColor = Color.FromHex("#ff1a09"),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.Center
            };
            _houseInfoGrid.Children.Add(_totalPrirce, 0, 0);
            // Separators are "|" labels in the 1-unit columns 1 and 3, between price, layout and
            // area.
            _houseInfoGrid.Children.Add(new Label { HorizontalOptions = LayoutOptions.Center, Text = "|", BackgroundColor = Color.FromHex("#eeeeee"), VerticalOptions = LayoutOptions.Center }, 1, 0);
            _houseInfoGrid.Children.Add(_projectLayout, 2, 0);
            _houseInfoGrid.Children.Add(new Label { HorizontalOptions = LayoutOptions.Center, Text = "|", BackgroundColor = Color.FromHex("#eeeeee"), VerticalOptions = LayoutOptions.Center }, 3, 0);
            _houseInfoGrid.Children.Add(_projectArea, 4, 0);

            // Shop row: price and area in two star columns, split by a 1-wide BoxView in the
            // middle column.
            _shopGrid = new Grid
            {
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            _shopGrid.ColumnDefinitions = new ColumnDefinitionCollection {
                new ColumnDefinition { Width=new GridLength(1, GridUnitType.Star) },
                new ColumnDefinition { Width=1 },
                new ColumnDefinition { Width=new GridLength(1, GridUnitType.Star) },
            };
            _shopPrirce = new Label
            {
                FontSize = 14,
                TextColor = Color.FromHex("#ff1a09"),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.Center
            };
            _shopArea = new Label
            {
                FontSize = 14,
                TextColor = Color.FromHex("#ff1a09"),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.Center
            };
            _shopGrid.Children.Add(_shopPrirce, 0, 0);
            _shopGrid.Children.Add(new BoxView { HorizontalOptions = LayoutOptions.EndAndExpand, WidthRequest = 1, BackgroundColor = Color.FromHex("#eeeeee"), VerticalOptions = LayoutOptions.CenterAndExpand }, 1, 0);
            _shopGrid.Children.Add(_shopArea, 2, 0);


            //office
            _officeGrid = new Grid
            {
                VerticalOptions = LayoutOptions.CenterAndExpand

            };
            _officeGrid.ColumnDefinitions = new ColumnDefinitionCollection {
                new ColumnDefinition { Width=new GridLength(1, GridUnitType.Star) },
                new ColumnDefinition { Width=1 },
                new ColumnDefinition { Width=new GridLength(1, GridUnitType.Star) },
            };
            _officePrice = new Label
            {
                FontSize = 14,
                TextColor = Color.FromHex("#ff1a09"),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.Center
            };
            _officeArea = new Label
            {
                FontSize = 14,
                TextColor = Color.FromHex("#ff1a09"),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.Center
            };
            _officeGrid.Children.Add(_officePrice, 0, 0);
            _officeGrid.Children.Add(new BoxView { HorizontalOptions = LayoutOptions.EndAndExpand, WidthRequest = 1, BackgroundColor = Color.FromHex("#eeeeee"), VerticalOptions = LayoutOptions.CenterAndExpand }, 1, 0);
            _officeGrid.Children.Add(_officeArea, 2, 0);


            // All three price grids go into the same strip; their visibility bindings decide which
            // one shows.
            _houseInfoLayout.Children.Add(_houseInfoGrid);
            _houseInfoLayout.Children.Add(_shopGrid);
            _houseInfoLayout.Children.Add(_officeGrid);

            _houseDetailInfoLayout = new StackLayout
            {
                Margin = new Thickness(15, 10, 15, 10),
                Orientation = StackOrientation.Horizontal,
                Spacing = 0
            };
            // RowSpacing 13 spaces the rows; each grid has six Auto rows and two Auto columns,
            // caption in column 0 and value in column 1.
            _leftInfoGrid = new Grid { RowSpacing = 13 };
            _rightInfoGrid = new Grid { RowSpacing = 13, HorizontalOptions = LayoutOptions.EndAndExpand, VerticalOptions = LayoutOptions.EndAndExpand };
            for (int i = 0; i < 6; i++)
            {
                _leftInfoGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                _rightInfoGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            }
            for (int i = 0; i < 2; i++)
            {
                _leftInfoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                _rightInfoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            }


            // Row 0 shows the unit price next to a calculator icon whose tap runs
            // HouseRankCommand.
            _leftInfoGrid.Children.Add(CreateLabel("单价:", "#afafaf"), 0, 0);
            _unitPrice = CreateLabel("", "#ff1a09");
            var jiSuanqiImg = new Image { VerticalOptions = LayoutOptions.Center, Source = "jisuanqi.png", WidthRequest = 22, HeightRequest = 22 };
            var tap = new TapGestureRecognizer();
            jiSuanqiImg.GestureRecognizers.Add(tap);
            tap.SetBinding<SecondHandDetailPageModel>(TapGestureRecognizer.CommandProperty, x => x.HouseRankCommand);
            _leftInfoGrid.Children.Add(new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children = {
                        _unitPrice,
                        jiSuanqiImg,
                    },
            }, 1, 0);

            _leftInfoGrid.Children.Add(CreateLabel("房源编号:", "#afafaf"), 0, 1);
            _projectNumber = CreateLabel("", "#333333");
            _leftInfoGrid.Children.Add(_projectNumber, 1, 1);

            _leftInfoGrid.Children.Add(CreateLabel("委托:", "#afafaf"), 0, 2);
            _delegate = CreateLabel("", "#333333");
            _leftInfoGrid.Children.Add(_delegate, 1, 2);

            // "建筑类型:" is only the starting text: once BindingContext is set, HouseLabel1 from the
            // model replaces it. label3 and label2 work the same with HouseLabel3 and HouseLabel2.
            var label1 = CreateLabel("建筑类型:", "#afafaf");
            label1.SetBinding(Label.TextProperty, "HouseLabel1");
            _leftInfoGrid.Children.Add(label1, 0, 3);

            _buildType = CreateLabel("", "#333333");
            _leftInfoGrid.Children.Add(_buildType, 1, 3);

            var label3 = CreateLabel("朝向:", "#afafaf");
            label3.SetBinding(Label.TextProperty, "HouseLabel3");
            _leftInfoGrid.Children.Add(label3, 0, 4);

            _toward = CreateLabel("", "#333333");
            _leftInfoGrid.Children.Add(_toward, 1, 4);

            _leftInfoGrid.Children.Add(CreateLabel("产权年限:", "#afafaf"), 0, 5);
            _yearLimit = CreateLabel("", "#333333");
            _leftInfoGrid.Children.Add(_yearLimit, 1, 5);

            // Two invisible labels hold row 0 of the right grid, so its captions begin at row 1.
            var labelHide1 = CreateLabel("123", "#afafaf");
            labelHide1.IsVisible = false;
            var labelHide2 = CreateLabel("123", "#afafaf");
            labelHide2.IsVisible = false;

            _rightInfoGrid.Children.Add(labelHide1, 0, 0);
            _rightInfoGrid.Children.Add(labelHide2, 1, 0);

            // Right column, rows 1 to 5: key, source, decoration (with the HouseLabel2 caption),
            // floor and status.
            _rightInfoGrid.Children.Add(CreateLabel("钥匙:", "#afafaf"), 0, 1);
            _projectKey = CreateLabel("", "#333333");
            _rightInfoGrid.Children.Add(_projectKey, 1, 1);

            _rightInfoGrid.Children.Add(CreateLabel("来源:", "#afafaf"), 0, 2);
            _projectSource = CreateLabel("", "#333333");
            _rightInfoGrid.Children.Add(_projectSource, 1, 2);


            var label2 = CreateLabel("装修:", "#afafaf");
            label2.SetBinding(Label.TextProperty, "HouseLabel2");

            _rightInfoGrid.Children.Add(label2, 0, 3);
            _decoration = CreateLabel("", "#333333");
            _rightInfoGrid.Children.Add(_decoration, 1, 3);

            _rightInfoGrid.Children.Add(CreateLabel("楼层:", "#afafaf"), 0, 4);
            _floor = CreateLabel("", "#333333");
            _rightInfoGrid.Children.Add(_floor, 1, 4);

            _rightInfoGrid.Children.Add(CreateLabel("状态:", "#afafaf"), 0, 5);
            _statu = CreateLabel("", "#333333");
            _rightInfoGrid.Children.Add(_statu, 1, 5);



            // The right grid uses EndAndExpand, so it sits at the right edge of the row with the
            // left grid at the start.
            _houseDetailInfoLayout.Children.Add(_leftInfoGrid);
            _houseDetailInfoLayout.Children.Add(_rightInfoGrid);

            // Tag row, indented 15 from the left; its children are the three chips bound in
            // SetBinding.
            _tagLayout = new StackLayout
            {
                Margin = new Thickness(15, 0, 0, 10),
                Orientation = StackOrientation.Horizontal
            };

            _tag1 = new LabelBorder();
            _tag2 = new LabelBorder();
            _tag3 = new LabelBorder();
            _tagLayout.Children.Add(_tag1);
            _tagLayout.Children.Add(_tag2);
            _tagLayout.Children.Add(_tag3);

            _userLayout = new StackLayout
            {
                Margin = new Thickness(15, 8, 15, 8),
                Spacing = 0,
                Orientation = StackOrientation.Horizontal
            };
            // A 60x60 avatar, decoded at 60x60 and clipped to a circle by CircleTransformation.
            _profile = new CachedImage
            {
                WidthRequest = 60,
                HeightRequest = 60,
                DownsampleHeight = 60,
                DownsampleWidth = 60,
                VerticalOptions = LayoutOptions.StartAndExpand

            };
            _profile.Transformations.Add(new CircleTransformation());

            _userName = new Label
            {
                FontSize = 13,
                TextColor = Color.FromHex("#333333")
            };
            _userInfo = new Label
            {
                FontSize = 12,
                TextColor = Color.FromHex("#afafaf")
            };
            _role = new Label
            {
                FontSize = 13,
                TextColor = Color.FromHex("#333333")
            };
            _phoneImage = new Image
            {
                WidthRequest = 44,
                HeightRequest = 44,
                Source = "phone.png",
                HorizontalOptions = LayoutOptions.EndAndExpand
            };
            // Tapping the phone icon on the agent card runs CallTelPhoneImgVGerComm.
            var phoneTap = new TapGestureRecognizer();
            phoneTap.SetBinding<SecondHandDetailPageModel>(TapGestureRecognizer.CommandProperty, vm => vm.CallTelPhoneImgVGerComm);
            _phoneImage.GestureRecognizers.Add(phoneTap);
            _userLayout.Children.Add(_profile);
            // Name and info sit side by side on one line, with the role on a second line, between
            // the avatar and the phone icon.
            _userLayout.Children.Add(new StackLayout { VerticalOptions = LayoutOptions.Center, Margin = new Thickness(4, 0, 0, 0), Children = { new StackLayout { Orientation = StackOrientation.Horizontal, Children = { _userName, _userInfo } }, _role } });
            _userLayout.Children.Add(_phoneImage);

            // Columns: a 15 margin, an Auto caption, a star value area and a 15 margin. The
            // declared rows are 40-high lines for the two records, each followed by an Auto row
            // for its divider.
            _recordGrid = new Grid { RowSpacing = 0, ColumnSpacing = 0, ColumnDefinitions = new ColumnDefinitionCollection { new ColumnDefinition { Width = 15 }, new ColumnDefinition { Width = GridLength.Auto }, new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) }, new ColumnDefinition { Width = 15 } }, RowDefinitions = new RowDefinitionCollection { new RowDefinition { Height = 40 }, new RowDefinition { Height = GridLength.Auto }, new RowDefinition { Height = 40 }, new RowDefinition { Height = GridLength.Auto } } };

            _showLeadHisLab = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                FontSize = 11,
                TextColor = Color.FromHex("#333333")
            };
            var leftSrch2 = new StackLayout
            {
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Orientation = StackOrientation.Horizontal,
                Children = { _showLeadHisLab, new Image { Source = "nextPage.png" } }
            };

            showFollHistLab = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                FontSize = 11,
                TextColor = Color.FromHex("#333333")
            };
            var leftSrch1 = new StackLayout
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Orientation = StackOrientation.Horizontal,
                Children = { showFollHistLab, new Image { Source = "nextPage.png" } }
            };
            // Adds four more Auto rows after the four declared above; the content placed below
            // uses rows 0 to 3.
            for (int i = 0; i < 4; i++)
                _recordGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            _recordGrid.Children.Add(CreateLabel("带看记录", "#afafaf"), 1, 0);
            _recordGrid.Children.Add(leftSrch2, 2, 0);
            var leftRecordTap1 = new TapGestureRecognizer();
            // The tap sits on the whole value stack (text and arrow), running
            // goLeadSeeHistotyGerComm.
            leftRecordTap1.SetBinding<SecondHandDetailPageModel>(TapGestureRecognizer.CommandProperty, x => x.goLeadSeeHistotyGerComm);
            leftSrch2.GestureRecognizers.Add(leftRecordTap1);
            // The four-index overload takes exclusive right and bottom bounds, so the divider
            // covers columns 0 to 3 of row 1 and runs edge to edge across both margin columns.
            _recordGrid.Children.Add(UIFactory.CreateHorLine(), 0, 4, 1, 2);
            _recordGrid.Children.Add(CreateLabel("跟进记录", "#afafaf"), 1, 2);
            _recordGrid.Children.Add(leftSrch1, 2, 2);

            var leftRecordTap = new TapGestureRecognizer();
            // The follow-up value stack runs LookCommand when tapped.
            leftRecordTap.SetBinding<SecondHandDetailPageModel>(TapGestureRecognizer.CommandProperty, x => x.LookCommand);
            leftSrch1.GestureRecognizers.Add(leftRecordTap);
            _recordGrid.Children.Add(UIFactory.CreateHorLine(), 0, 4, 3, 4);


            // The action bar has one 50-high row; each cell layers a colored background, a label
            // and, in most cells, a transparent tap layer.
            _bottomGrid = new Grid
            {
                Padding = 0,
                RowSpacing = 0,
                ColumnSpacing = 0,
                VerticalOptions = LayoutOptions.EndAndExpand,

                RowDefinitions = new RowDefinitionCollection {
                    new RowDefinition { Height = 50 }
                }
            };
            // Three equal star columns are declared; the cells below use column indexes 0 to 3.
            for (int i = 0; i < 3; i++)
                _bottomGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

            _bottomGrid.Children.Add(new BoxView { BackgroundColor = Color.White, VerticalOptions = LayoutOptions.Fill, HorizontalOptions = LayoutOptions.Fill }, 0, 0);

            var weidianImg = new Image { Source = "weidian.png", VerticalOptions = LayoutOptions.Center, WidthRequest = 23, HeightRequest = 23 };
            // The Source binding to "isoure" replaces weidian.png once the binding resolves, so
            // the model decides which icon shows.
            weidianImg.SetBinding(Image.SourceProperty, "isoure");
            var follwStack = new StackLayout { HorizontalOptions = LayoutOptions.Center, Orientation = StackOrientation.Horizontal, Children = { weidianImg, new Label { Text = "加入微店", FontSize = 14, TextColor = Color.FromHex("#333333"), VerticalOptions = LayoutOptions.Center } } };
            var tap2 = new TapGestureRecognizer();
            // The icon-and-text stack runs AddMiniShopCommand when tapped.
            tap2.SetBinding<SecondHandDetailPageModel>(TapGestureRecognizer.CommandProperty, x => x.AddMiniShopCommand);
            follwStack.GestureRecognizers.Add(tap2);


            _bottomGrid.Children.Add(follwStack, 0, 0);
            var writerFollowLab = new Label
            {
                Text = "写跟进",
                FontSize = 14,
                TextColor = Color.White,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };


            // The yellow box fills cell 1 behind the "写跟进" label.
            _bottomGrid.Children.Add(new BoxView { BackgroundColor = Color.FromHex("#ffb709"), VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.Fill }, 1, 0);
            _bottomGrid.Children.Add(writerFollowLab, 1, 0);

            var writerFollowLabTap = new TapGestureRecognizer();
            writerFollowLabTap.SetBinding<SecondHandDetailPageModel>(TapGestureRecognizer.CommandProperty, x => x.DoWriterFollowUpComm);
            writerFollowLab.GestureRecognizers.Add(writerFollowLabTap);

            // The transparent box is added after the label and covers the whole cell, so taps
            // outside the text still run DoWriterFollowUpComm. The label carries the same command
            // as well.
            var writerfollowbox = new BoxView { BackgroundColor = Color.Transparent, VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.Fill };
            var writerFollow = new TapGestureRecognizer();
            writerFollow.SetBinding<SecondHandDetailPageModel>(TapGestureRecognizer.CommandProperty, x => x.DoWriterFollowUpComm);
            writerfollowbox.GestureRecognizers.Add(writerFollow);


            _bottomGrid.Children.Add(writerfollowbox, 1, 0);
            var askContact = new Label
            {
                Text = "去联系",
                FontSize = 14,
                TextColor = Color.White,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };

            _bottomGrid.Children.Add(new BoxView { BackgroundColor = Color.FromHex("#ffa509"), VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.Fill }, 2, 0);
            _bottomGrid.Children.Add(askContact, 2, 0);
            var askContactBox = new BoxView { BackgroundColor = Color.Transparent, VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.Fill };

            var askContactTap = new TapGestureRecognizer();
            // Bound by string path rather than lambda, so the compiler does not check that
            // SeeContactCommand exists on the model.
            askContactTap.SetBinding(TapGestureRecognizer.CommandProperty, "SeeContactCommand");

            askContactBox.GestureRecognizers.Add(askContactTap);
            _bottomGrid.Children.Add(askContactBox, 2, 0);

            // Column 3 is the fourth cell of the bar, beyond the three columns declared above; its
            // box, label and tap layer follow the same order as the other cells.
            _bottomGrid.Children.Add(new BoxView { BackgroundColor = Color.FromHex("#ffb709"), VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.Fill }, 3, 0);
            var seeLook = new Label
            {
                Text = "录带看",
                FontSize = 14,
                TextColor = Color.White,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };


            _bottomGrid.Children.Add(seeLook, 3, 0);

            var s = new BoxView { BackgroundColor = Color.Transparent, VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.Fill };

            var seeLookTap = new TapGestureRecognizer();
            // A tap on the transparent layer over "录带看" runs TaplookCommand.
            seeLookTap.SetBinding(TapGestureRecognizer.CommandProperty, "TaplookCommand");
            s.GestureRecognizers.Add(seeLookTap);
            _bottomGrid.Children.Add(s, 3, 0);

        }


        private void ReportGesture_Tapped(object sender, EventArgs e)
        {
            _popWindowViewLay.IsVisible = true;
        }


        /// <summary>
        /// Runs when the dim area of the overlay is tapped: it hides _popWindowViewLay, then lets
        /// the model check whether a follow-up is needed.
        /// </summary>
        private void PopViewGer_Tapped(object sender, EventArgs e)
        {
            _popWindowViewLay.IsVisible = false;
            ViewModel.CheckNeedFollowUp();
        }


        /// <summary>
        /// Layers everything into cell 0,0 in order: default picture, carousel, photo counter,
        /// upload button and finally a white cover. Later children draw on top, so the cover, when
        /// BannerLayoutVisible is true, hides all the rest at the same 230 height.
        /// </summary>
        Grid GetHavePhotoBannerFunc()
        {
            var grid = new Grid();
            grid.BackgroundColor = Color.FromHex("#eeeeee");
            // The default picture lies under the carousel and shows wherever the carousel draws
            // nothing over it.
            grid.Children.Add(new Image { HeightRequest = 230, Aspect = Aspect.Fill, Source = "defaultDetail.png", HorizontalOptions = LayoutOptions.Fill, VerticalOptions = LayoutOptions.Fill }, 0, 0);
            grid.Children.Add(_banner, 0, 0);

            _currentLabel = new Label
            {
                TextColor = Color.White,
                FontSize = 16
            };
            var totalLabel = new Label
            {
                TextColor = Color.White,
                FontSize = 16
            };
            // The counter reads "current / total": current comes from _banner_ItemSelected, total
            // from the model's Total.
            totalLabel.SetBinding<SecondHandDetailPageModel>(Label.TextProperty, vm => vm.Total);
            var photoCountInfoLayout = new StackLayout
            {
                Margin = new Thickness(0, 0, 6, 6),
                VerticalOptions = LayoutOptions.EndAndExpand,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                BackgroundColor = Color.Transparent,
                Orientation = StackOrientation.Horizontal,
                Children = {
                                _currentLabel,
                                new Label { Text = "/", TextColor = Color.White, FontSize = 16 },
                                totalLabel
                            }
            };
            // TipVisible shows or hides the whole counter.
            photoCountInfoLayout.SetBinding(IsVisibleProperty, "TipVisible");
            grid.Children.Add(photoCountInfoLayout, 0, 0);

            _doPushPhotoLab = new Label
            {   
                BackgroundColor = Color.FromHex("#ffa509") ,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 14,
                HeightRequest = 37,
                WidthRequest = 105,
                TextColor = Color.FromHex("#ffffff"),
                Text = "点击上传实勘"

            };

            var doPushPhotoTap = new TapGestureRecognizer();
            doPushPhotoTap.SetBinding<SecondHandDetailPageModel>(TapGestureRecognizer.CommandProperty, vm => vm.doPushLabGerCommand);
            // UpImageVisible shows the upload button; tapping it runs doPushLabGerCommand.
            _doPushPhotoLab.SetBinding(IsVisibleProperty, "UpImageVisible");
            _doPushPhotoLab.GestureRecognizers.Add(doPushPhotoTap);
            grid.Children.Add(_doPushPhotoLab, 0, 0);

            var _bannerLayout = new StackLayout
            {
                HeightRequest = 230,
                HorizontalOptions = LayoutOptions.Fill,
                BackgroundColor = Color.White
            };

            // The white 230-high cover is added last, so it lies above every banner layer when
            // BannerLayoutVisible shows it.
            grid.Children.Add(_bannerLayout, 0, 0);

            _bannerLayout.SetBinding(IsVisibleProperty, "BannerLayoutVisible");
            return grid;
        }

        /// <summary>
        /// Builds the contacts overlay: a translucent backdrop above a list of contacts. Each call
        /// creates new controls and reassigns the popup fields, so those fields refer to the most
        /// recent overlay built.
        /// </summary>
        StackLayout GetPopWindowView()
        {
            _ownerNameLab = GetBlackLab();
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
            ownerMessageTap.SetBinding<SecondHandDetailPageModel>(TapGestureRecognizer.CommandProperty, vm => vm.OwnerMessageImgVGerComm);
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
            ownerPhoneTap.SetBinding<SecondHandDetailPageModel>(TapGestureRecognizer.CommandProperty, vm => vm.OwnerPhoneImgVGerComm);
            _ownerPhoneImgV.GestureRecognizers.Add(ownerPhoneTap);


            // 60 percent black backdrop; tapping it runs PopViewGer_Tapped, which closes the
            // overlay.
            _gryStackL = new StackLayout
            {
                BackgroundColor = Color.FromRgba(0, 0, 0, 0.6),
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            var popViewGer = new TapGestureRecognizer();
            popViewGer.Tapped += PopViewGer_Tapped;
            _gryStackL.GestureRecognizers.Add(popViewGer);


            // Pull-to-refresh is turned off; the later assignment wins, so the final background is
            // #eeeeee.
            var listView = UIFactory.BuildListView();
            listView.BackgroundColor = Color.Red;
            listView.IsPullToRefreshEnabled = false;
            listView.BackgroundColor = Color.FromHex("#eeeeee");
            listView.Margin = new Thickness(0, 0, 0, 0);
            // Each contact row is a SecondOtherContactsCell built from items of
            // ShowContactsLisVDataList.
            listView.ItemTemplate = new DataTemplate(typeof(SecondOtherContactsCell));
            listView.SetBinding(Xamarin.Forms.ItemsView<Cell>.ItemsSourceProperty, "ShowContactsLisVDataList");

            var contacListView = new StackLayout
            {
                Spacing = 0,
                Children = { listView }
            };

            // The list container takes its height from the model's Height property, and the
            // backdrop fills the space above it.
            contacListView.SetBinding(HeightRequestProperty, "Height");

            // The bottom margin of 49 leaves the 50-high action bar uncovered, and ContactVisible
            // shows or hides the whole overlay.
            var contlayout = new StackLayout
            {
                Spacing = 0,
                Margin=new Thickness(0,0,0,49),
                Children = { _gryStackL, contacListView}
            };
            contlayout.SetBinding(IsVisibleProperty, "ContactVisible");
            return contlayout;
        }

        /// <summary>
        /// Helper for caption and value labels: 13-point text in the given hex color, vertically
        /// centered. The detail grids and record rows use it.
        /// </summary>
        public Label CreateLabel(string text, string color)
        {
            var textLabel2 = new Label
            {
                FontSize = 13,
                TextColor = Color.FromHex(color),
                Text = text,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            return textLabel2;

        }



        /// <summary>
        /// Position is zero-based, so the third photo has Position 2 and the counter shows "3",
        /// reading "3/5" next to a Total of 5. The same text is copied into the model's
        /// currentText.
        /// </summary>
        void _banner_ItemSelected(object sender, CurrentItemChangedEventArgs e)
        {
            _currentLabel.Text = (_banner.Position + 1).ToString();
            ViewModel.currentText = _currentLabel.Text;
        }

        /// <summary>
        /// Grey 12-point label used for captions.
        /// </summary>
        Label GetGryLab(string textStr)
        {
            return new Label
            {
                Text = textStr,
                TextColor = Color.FromHex("#afafaf"),
                FontSize = 12,
                HorizontalTextAlignment = TextAlignment.Start
            };

        }

        /// <summary>
        /// Dark 12-point label used for the contact fields in GetPopWindowView.
        /// </summary>
        Label GetBlackLab()
        {
            return new Label
            {

                FontSize = 12,
                TextColor = Color.FromHex("#333333"),
                HorizontalTextAlignment = TextAlignment.Start
            };
        }

        /// <summary>
        /// The title bar's right icon sends the user to the model's GoSecondEdit.
        /// </summary>
        public override void OnRightIconClick(object obj, EventArgs args)
        {
            ViewModel.GoSecondEdit();


        }

        /// <summary>
        /// Row of the contacts list. BindingContext is one HouseSourceContacts item, and the row
        /// shows its name and relation with a phone button.
        /// </summary>
        public class SecondOtherContactsCell : ViewCell
        {
            public Label NameLabel;
            public Label RealtionName;
            public Image PhoneImage;
            public SecondOtherContactsCell()
            {
                NameLabel = new Label
                {

                    FontSize = 12
                };
                RealtionName = new Label
                {

                    FontSize = 12
                };
                // Name and relation come from the row's HouseSourceContacts item.
                NameLabel.SetBinding<HouseSourceContacts>(Label.TextProperty, m => m.contactorName);
                RealtionName.SetBinding<HouseSourceContacts>(Label.TextProperty, m => m.realtionName);
                PhoneImage = new Image
                {
                    WidthRequest = 44,
                    HeightRequest = 44,
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    Source = "phone.png"
                };
                // Columns: a 15 margin, an Auto caption, an Auto value, a star column holding the
                // phone icon, and a 15 margin. The two Auto rows hold name and relation.
                var grid = new Grid
                {
                    HeightRequest = 60,
                    Margin = new Thickness(0, 10, 0, 0),
                    RowSpacing = 10,
                    RowDefinitions = new RowDefinitionCollection
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                },
                    ColumnDefinitions = new ColumnDefinitionCollection {
                    new ColumnDefinition { Width = 15 },
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                    new ColumnDefinition { Width = 15 },
                },
                };
                grid.Children.Add(GetGryLab("姓名"), 1, 0);
                grid.Children.Add(NameLabel, 2, 0);

                grid.Children.Add(GetGryLab("关系"), 1, 1);
                grid.Children.Add(RealtionName, 2, 1);

                // The phone icon spans both rows of column 3, and EndAndExpand pushes it to the
                // right edge of that star column.
                Grid.SetColumn(PhoneImage, 3);
                Grid.SetRowSpan(PhoneImage, 2);
                Grid.SetRow(PhoneImage, 0);

                grid.Children.Add(PhoneImage);


                var phoneImgerer = new TapGestureRecognizer();
                // The command comes from the contact item itself, and the "." binding passes that
                // same item as the parameter, so the handler knows which contact was tapped.
                phoneImgerer.SetBinding<HouseSourceContacts>(TapGestureRecognizer.CommandProperty, v => v.PhoneImgVGerComm);
                phoneImgerer.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                PhoneImage.GestureRecognizers.Add(phoneImgerer);

                View = grid;
            }


            /// <summary>
            /// The nested cell cannot call the page's instance helpers without a page instance, so
            /// it carries its own copy of the grey caption label.
            /// </summary>
            private Label GetGryLab(string textStr)
            {
                return new Label
                {
                    Text = textStr,
                    TextColor = Color.FromHex("#afafaf"),
                    FontSize = 12,
                    HorizontalTextAlignment = TextAlignment.Start

                };

            }
            private Label GetBlackLab()
            {
                return new Label
                {
                    FontSize = 12,
                    TextColor = Color.FromHex("#333333"),
                    HorizontalTextAlignment = TextAlignment.Start
                };
            }
        }
    }
}
