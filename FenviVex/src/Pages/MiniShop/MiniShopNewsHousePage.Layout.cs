/*
 * Builds the page's whole view tree in one pass, nesting controls that the rest of the partial
 * class creates inside StackLayouts and Grids and keeping the containers in fields. A fixed
 * navigation bar sits on top, a ScrollView of stacked sections fills the middle, and a 49-high
 * action bar sits at the bottom; that column and several overlays (edit/delete popup, dim covers,
 * enlarged floor plan, tap strip, confirm dialog) share one cell of WholeGrid, so their order of
 * insertion decides which is drawn on top. Visibility, colours and tap actions are bound by
 * property name to the binding context, so the page model shows or hides parts of the tree by
 * changing properties rather than by touching views. Every child control named here must already
 * exist when SetLayouts runs, because the initializers put their current values into the
 * containers.
 */
using Xamarin.Forms;
using FreshMvvm;
using System.Timers;

using FenviVex.Common;
using Acr.UserDialogs;

namespace FenviVex.Pages.MiniShop
{
    public partial class MiniShopNewsHousePage : BaseContentPage
    {
        /// <summary>
        /// Creates the containers top to bottom, then adds the finished groups to WholeGrid at the
        /// end; the overlays are created before that step but only become part of the page there.
        /// Containers are created fresh on each call, while the child controls are reused.
        /// </summary>
        public void SetLayouts()
        {
            #region 返回 && 标题 && 搜索
            // Root of the page: every top-level layer is later added to the same cell of this grid
            // so the layers overlap instead of stacking.
            WholeGrid = new Grid
            {
                RowSpacing = 0,
                ColumnSpacing = 0,
                Padding = new Thickness(0, 0, 0, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            // The single star column gives each layer the full width, so overlays line up with the
            // page beneath them.
            WholeGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            WholeGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            // Vertical column of content sections; it becomes the ScrollView content, so the
            // banner and all the sections below it scroll together while the navigation and bottom
            // bars stay fixed.
            WholeLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0, 0, 0, 0),
                Spacing = 0
            };
            // A tap anywhere on the scrolled content runs WholeCommand from the binding context;
            // taps taken by child recognizers, such as the banner's, run their own commands.
            var wholeTap = new TapGestureRecognizer();
            wholeTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("WholeCommand"));
            WholeLayout.GestureRecognizers.Add(wholeTap);
            // Horizontal orange bar of back button, title and "More"; its 44 height includes the
            // platform-specific padding set just below.
            NavigationBar = new StackLayout
            {

                BackgroundColor = Color.FromHex("#ffa509"),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 44,
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    Return,
                    Title,
                    More
                }
            };
            // On iOS the bar gets 20 extra units on top, so with HeightRequest 44 only about 24
            // remain for Return, Title and More; Android uses no top padding and 5 at the bottom
            // instead.
            if (Device.RuntimePlatform == Device.iOS)
            {
                NavigationBar.Padding = new Thickness(15, 20, 15, 0);
            }
            else
            {
                NavigationBar.Padding = new Thickness(15, 0, 15, 5);
            }
            #endregion


            #region EditLayout
            // One row of the edit/delete popup: icon then label, 40 high, with a bound tap.
            EditLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Padding = new Thickness(10, 0, 10, 0),
                Spacing = 15,
                HeightRequest = 40,
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    Edit,
                    EditLable
                }
            };
            // Tapping anywhere in the row, icon or label, runs GoEditCommand, because the
            // recognizer sits on the row rather than on a single child.
            var editTap = new TapGestureRecognizer();
            editTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("GoEditCommand"));
            EditLayout.GestureRecognizers.Add(editTap);

            #endregion


            #region DeleteLayout
            // Same size and spacing as EditLayout so the two rows of the popup match in height and
            // alignment.
            DeleteLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Padding = new Thickness(10, 0, 10, 0),
                Spacing = 15,
                HeightRequest = 40,
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    Delete,
                    DeleteLable
                }
            };

            #region Edit_DeleteLayout
            // Stacks the edit row, a white divider from CreateWhiteLine and the delete row in an
            // 80-wide column pinned to the right, with 11 on top and 5 on the right as inset from
            // the background image.
            Edit_Delete_Layout = new StackLayout
            {
                 HorizontalOptions=LayoutOptions.End,
                 VerticalOptions=LayoutOptions.Start,
                 Padding=new Thickness(0,11,5,0),
                 Spacing=0,
                 WidthRequest=80,
                 HeightRequest=81,
                 Children =
                {
                    EditLayout,
                    CreateWhiteLine(),
                    DeleteLayout
                }
            };
            #endregion

            #region Edit_Delete_Grid
            // Overlays the popup rows on EditBackgroundImage by putting both into one cell.
            Edit_Delete_Grid = new Grid
            {
                RowSpacing = 0,
                ColumnSpacing = 0,
                Padding = new Thickness(0, 0, 0, 0),
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill
            };
            Edit_Delete_Grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            Edit_Delete_Grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            // The image goes in first, so the rows added next in the same cell are drawn on top of
            // it.
            Edit_Delete_Grid.Children.Add(EditBackgroundImage, 0, 1);
            Edit_Delete_Grid.Children.Add(Edit_Delete_Layout, 0, 1);

            #endregion

             // Puts TransparentBoxViewTop above the popup grid and aligns the whole column to the
             // top-right, so the popup appears below that spacer near the top right of the page.
             Edit_Delete_Layouts = new StackLayout
             { 
                 HorizontalOptions=LayoutOptions.End,
                 VerticalOptions=LayoutOptions.Start,
                 BackgroundColor=Color.Transparent,
                 Padding = new Thickness(0, 0, 0, 0),
                 Spacing = 0,
                Children =
                {
                   TransparentBoxViewTop, 
                   Edit_Delete_Grid
                }
            };
            // Edit_Delete_IsVisible in the binding context shows or hides the spacer and the popup
            // together.
            Edit_Delete_Layouts.SetBinding
            (
                StackLayout.IsVisibleProperty,
                new Binding("Edit_Delete_IsVisible")
            );
            #endregion

            #region 1/76
            // Image counter shown as current "/" total; EndAndExpand on both axes pushes it to the
            // bottom-right of the banner, 6 units in from the right and bottom edges.
            var numberstak = new StackLayout
            {
                Margin=new Thickness(0,0,6,6),
                VerticalOptions=LayoutOptions.EndAndExpand,
                HorizontalOptions=LayoutOptions.EndAndExpand,
                BackgroundColor=Color.Transparent,
                Orientation=StackOrientation.Horizontal,
                Children=
                {
                    _currentLabel,
                    new Label
                    {
                        Text="/",
                        TextColor=Color.White,
                        FontSize=16
                    },
                    _totalLabel
                }
            };
            // The counter is hidden whenever isnumber is false, independently of the banner
            // itself.
            numberstak.SetBinding
            (
                StackLayout.IsVisibleProperty,
                new Binding("isnumber")
            );

            #endregion

            // BannerView, BannerDefault and the counter are added without row or column, so all
            // three share the grid's first cell; later children draw over earlier ones, putting
            // the counter on top.
            BannerGrid = new Grid
            {
                RowSpacing = 0,
                Children =
                {
                    BannerView,
                    BannerDefault,
                    numberstak
                }
            };
            // Tapping the banner runs TransparentBoxViewCommand instead of the content-wide
            // WholeCommand.
            var bannerTap = new TapGestureRecognizer();
            bannerTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("TransparentBoxViewCommand"));
            BannerGrid.GestureRecognizers.Add(bannerTap);
            // The banner is the first child, so it is the top of the scrolled content.
            WholeLayout.Children.Add(BannerGrid);
            //一个代码块区域(FirstBlock)
            #region TitleNameLayout
            TitleNameLayout = new StackLayout
            {
                Padding = new Thickness(0, 10, 0, 0),
                Spacing = 0,
                BackgroundColor = Color.White,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    TitleName
                }
            };
            #endregion

            #region ResidentialLableLayout
            
            // White inner box holding the residential label text; it is wrapped twice below to get
            // side padding and a thin coloured border.
            ResidentialLableLayout = new StackLayout
            {
                Padding = new Thickness(0,0,0,0),
                Spacing = 0,
                BackgroundColor = Color.White,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Children =
                {
                    ResidentialLable
                }
            };
            #endregion

            #region ResidentialLableLine

            // Adds 3 units of white on each side of the text and shrinks the tag to its content
            // with Center options.
            ResidentialLableLine = new StackLayout
            {
                Padding = new Thickness(3, 0, 3, 0),
                Spacing = 0,
                BackgroundColor = Color.White,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Children =
                {
                    ResidentialLableLayout,
                }
            };

            #endregion

            #region 小白线
            // The 0.5 padding lets this layout's background show as a half-unit frame around the
            // white tag inside it.
            StackLayout ResidentialLableTextColorView = new StackLayout
            {
                Padding = new Thickness(0.5, 0.5, 0.5, 0.5),
                Spacing = 0,
                BackgroundColor = Color.FromHex("#16d998"),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                Children =
                {
                    ResidentialLableLine
                }
            };
            // The binding replaces the initial hex colour with ResidentialLableTextColor from the
            // binding context, so the tag's border colour can change with the data.
            ResidentialLableTextColorView.SetBinding
            (
                StackLayout.BackgroundColorProperty,
                new Binding("ResidentialLableTextColor")
            );
            #endregion


            #region TitleName_Area_Residential_Layout

            // Second row of the first block: area text, the bordered residential tag, then average
            // price label and value, 2 units apart.
            TitleName_Area_Residential_Layout = new StackLayout
            {
                Padding = new Thickness(0, 10, 0, 0),
                Spacing = 2,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start,
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    TitleName_Area,
                    ResidentialLableTextColorView,
                    AveragePrice,AveragePriceNumber
                }
            };
            #endregion
            #region EarlyMorningMakingLayout

            // Third row of the first block with time and room labels and values; the 10 top and
            // bottom padding separates it from the row above and the divider below.
            EarlyMorningMakingLayout = new StackLayout
            {
                Padding = new Thickness(0, 10, 0, 10),
                Spacing = 5,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start,
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    EarlyMorningTime, EarlyMorningTimeNumber,
                    MakingRoom,
                    MakingRoomNumber
                }
            };
            #endregion
            // Groups the three title rows with 15 units of side padding, the inset used by most
            // sections here.
            FirstBlock = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Fill,
                Spacing = 0,
                Padding = new Thickness(15, 0, 15, 0),
                Children =
                {
                    TitleNameLayout,
                    TitleName_Area_Residential_Layout,
                    EarlyMorningMakingLayout
                }
            };
            // Dividers from CreateLine separate each section added to WholeLayout.
            WholeLayout.Children.Add(FirstBlock);
            //分行
            WholeLayout.Children.Add(CreateLine());
            //第二个代码块区域(SecondBlock)
            #region DetailsLayout
            SecondBlock = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Padding = new Thickness(0, 0, 0, 0),
                Children =
                {

                }
            };
            #endregion

            //第三个代码块区域(ThirdBlock)
            #region DoorModelLayout
            ThirdBlock = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Padding = new Thickness(15, 10, 15, 0),
                Children =
                {

                }
            };
            // Each row of ThirdBlock pairs two label/value couples side by side, with 13 below as
            // row spacing because the block itself uses Spacing 0.
            DoorModelLayout = new StackLayout
            {
                Padding = new Thickness(0, 0, 0, 13),
                Spacing = 5,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    DoorModel, DoorModelName,
                    Nature,NatureName
                }
            };
            // ThirdBlock rows appear in the order they are added: door model, property nature,
            // reward, then tags.
            ThirdBlock.Children.Add(DoorModelLayout);
            #endregion
            #region PropertyNatureLayout
            // Property rights and architecture type pairs, laid out like the door model row.
            PropertyNatureLayout = new StackLayout
            {
                Padding = new Thickness(0, 0, 0, 13),
                Spacing = 5,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    PropertyRights, PropertyRightsName,
                    ArchitectureType,ArchitectureTypeName
                }
            };
            ThirdBlock.Children.Add(PropertyNatureLayout);
            #endregion
            #region RewardRewardOutLayout

            // Reward and reward out time pairs; unlike the other rows this one can be hidden
            // through isRewardRewardOutLayout.
            RewardRewardOutLayout = new StackLayout
            {
                Padding = new Thickness(0, 0, 0, 13),
                Spacing = 5,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    Reward, RewardName,
                    RewardOutTime,RewardOutTimeName
                }
            };
            //加载
            RewardRewardOutLayout.SetBinding
            (
                StackLayout.IsVisibleProperty,
                new Binding("isRewardRewardOutLayout")
            );
            // When hidden, the row takes no space, so the tag row moves up directly under the
            // property nature row.
            ThirdBlock.Children.Add(RewardRewardOutLayout);
            #endregion

            #region SubwayNearLableLayout

            // Inner white part of the subway tag, built with the same two-layer pattern as the
            // residential tag.
            SubwayNearLableLayout = new StackLayout
            {
                Padding = new Thickness(3, 0, 3, 0),
                Spacing = 0,
                BackgroundColor = Color.White,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Children =
                {
                    SubwayNearLable
                }
            };
            // The inner box and its border below bind to the same IsVisibleSubwayNearLable
            // property.
            SubwayNearLableLayout.SetBinding
            (
                StackLayout.IsVisibleProperty,
                new Binding("IsVisibleSubwayNearLable")
            );
            #endregion

            #region SubwayNearLableLine

            // Purple half-unit frame around the subway tag.
            SubwayNearLableLine = new StackLayout
            {
                Padding = new Thickness(0.5, 0.5, 0.5, 0.5),
                Spacing = 0,
                BackgroundColor = Color.FromHex("#9f7be7"),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                Children =
                {
                    SubwayNearLableLayout
                }
            };
            // Hiding the frame too removes the tag's whole slot from LableLayout, so the remaining
            // tags close up instead of leaving a padded gap and an extra 5-unit spacing.
            SubwayNearLableLine.SetBinding
            (
                StackLayout.IsVisibleProperty,
                new Binding("IsVisibleSubwayNearLable")
            );
            #endregion


            #region CarportLableLayout

            // Carport tag, white inner box; same structure as the subway tag.
            CarportLableLayout = new StackLayout
            {
                Padding = new Thickness(3, 0, 3, 0),
                Spacing = 0,
                BackgroundColor = Color.White,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Children =
                {
                    CarportLable
                }
            };
            // Bound to IsVisibleCarportLable, shared with its frame below.
            CarportLableLayout.SetBinding
            (
                StackLayout.IsVisibleProperty,
                new Binding("IsVisibleCarportLable")
            );
            #endregion
            #region CarportLableLine

            // Green half-unit frame around the carport tag.
            CarportLableLine = new StackLayout
            {
                Padding = new Thickness(0.5, 0.5, 0.5, 0.5),
                Spacing = 0,
                BackgroundColor = Color.FromHex("#50b241"),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                Children =
                {
                    CarportLableLayout
                }
            };
            // Same property as the inner box, so the tag and its frame appear and disappear
            // together.
            CarportLableLine.SetBinding
            (
                StackLayout.IsVisibleProperty,
                new Binding("IsVisibleCarportLable")
            );
            #endregion
            #region SchoolNearLableLayout

            // School tag, white inner box.
            SchoolNearLableLayout = new StackLayout
            {
                Padding = new Thickness(3, 0, 3, 0),
                Spacing = 0,
                BackgroundColor = Color.White,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Children =
                {
                    SchoolNearLable
                }
            };
            // Bound to IsVisibleSchoolNearLable, shared with its frame below.
            SchoolNearLableLayout.SetBinding
            (
                StackLayout.IsVisibleProperty,
                new Binding("IsVisibleSchoolNearLable")
            );
            #endregion
            #region SchoolNearLableLine

            // Orange half-unit frame around the school tag.
            SchoolNearLableLine = new StackLayout
            {
                Padding = new Thickness(0.5, 0.5, 0.5, 0.5),
                Spacing = 0,
                BackgroundColor = Color.FromHex("#ffa509"),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                Children =
                {
                    SchoolNearLableLayout
                }
            };
            // Hides the school tag's frame along with its inner box.
            SchoolNearLableLine.SetBinding
            (
                StackLayout.IsVisibleProperty,
                new Binding("IsVisibleSchoolNearLable")
            );
            #endregion
            #region FourthLabelLayout

            // Fourth tag, white inner box built the same way.
            FourthLabelLayout = new StackLayout
            {
                Padding = new Thickness(3, 0, 3, 0),
                Spacing = 0,
                BackgroundColor = Color.White,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Children =
                {
                    FourthLabel
                }
            };
            // Bound to IsVisibleFourthLabel, shared with its frame below.
            FourthLabelLayout.SetBinding
            (
                StackLayout.IsVisibleProperty,
                new Binding("IsVisibleFourthLabel")
            );
            #endregion
            #region FourthLabelLine

            // Orange half-unit frame around the fourth tag.
            FourthLabelLine = new StackLayout
            {
                Padding = new Thickness(0.5, 0.5, 0.5, 0.5),
                Spacing = 0,
                BackgroundColor = Color.FromHex("#ffa509"),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                Children =
                {
                    FourthLabelLayout
                }
            };
            // Hides the fourth tag's frame along with its inner box.
            FourthLabelLine.SetBinding
            (
                StackLayout.IsVisibleProperty,
                new Binding("IsVisibleFourthLabel")
            );
            #endregion


            #region LableLayout
            // Horizontal row of the four bordered tags; their visual order is subway, school,
            // carport, fourth regardless of the order they were built in.
            LableLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Padding = new Thickness(0, 0, 0, 10),
                Orientation = StackOrientation.Horizontal,
                Spacing = 5,
                Children =
                {
                    SubwayNearLableLine,
                    SchoolNearLableLine,
                    CarportLableLine,
                    FourthLabelLine
                }
            };
            // The tag row is the last row of ThirdBlock, and its 10-unit bottom padding closes the
            // block.
            ThirdBlock.Children.Add(LableLayout);
            #endregion

            // ThirdBlock follows FirstBlock's divider, then gets its own divider.
            WholeLayout.Children.Add(ThirdBlock);
            // Divider separating the facts block from the door-model header row.
            WholeLayout.Children.Add(CreateLine());
            #region 户型
            // 45-high header row with the door model count, "All" and an image; the whole row is
            // tappable.
            DorrModeLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = 45,
                Spacing = 10,
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(15, 0, 15, 0),
                Children =
                {
                    DoorModelNumber,
                    All,
                    DorrModeImage
                }
            };
            // Tapping the header row runs dorrCommand from the binding context.
            var dorrTap = new TapGestureRecognizer();
            dorrTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("dorrCommand"));
            DorrModeLayout.GestureRecognizers.Add(dorrTap);
            // The header and its divider come before the two floor-plan images.
            WholeLayout.Children.Add(DorrModeLayout);
            WholeLayout.Children.Add(CreateLine());
            #region Image_aGrid
            // Overlays aLable on Image_a by putting both into the same cell.
            Image_aGrid = new Grid
            {
                RowSpacing = 0,
                ColumnSpacing = 0,
                Padding = new Thickness(0, 0, 0, 0)
            };
            Image_aGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            Image_aGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            // Image first, label second, so the label is drawn over the image.
            Image_aGrid.Children.Add(Image_a, 0, 1);
            Image_aGrid.Children.Add(aLable, 0, 1);
            #endregion

            #region Image_bGrid
            // Same overlay pattern for Image_b and bLable.
            Image_bGrid = new Grid
            {
                RowSpacing = 0,
                ColumnSpacing = 0,
                Padding = new Thickness(0, 0, 0, 0)
            };
            Image_bGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            Image_bGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            Image_bGrid.Children.Add(Image_b, 0, 1);
            Image_bGrid.Children.Add(bLable, 0, 1);
            #endregion
            #region ImageLayout

            // The two image tiles side by side, 15 apart and centred, with 15 side padding like
            // the rows below them.
            ImageLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Spacing = 15,
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(15, 10, 15, 0),
                Children =
                {
                    Image_aGrid,
                    Image_bGrid
                }
            };
            // The images row is followed by the state row and name row, which use the same spacing
            // and padding so the columns line up.
            WholeLayout.Children.Add(ImageLayout);
            #endregion

            #region DorrMode_A_BLayout
            // Left column of the state row: 160 wide, holding the A label and its state.
            DorrModeLayout_A = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 160,
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(0,0,0,0),
                Children =
                {
                    DorrMode_A,
                    DorrMode_AState,
                }
            };
            // Right column, the same 160 width so both halves are equal.
            DorrModeLayout_B = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 160,
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(0, 0, 0, 0),
                Children =
                {
                    DorrMode_B,
                    DorrMode_BState,
                }
            };
            // Two 160 columns plus 15 spacing make 335, and the 15 side padding brings the row to
            // 365.
            DorrMode_A_BLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Spacing = 15,
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(15,10,15,0), 
                Children =
                {
                    DorrModeLayout_A,
                    DorrModeLayout_B,
                }
            };

            WholeLayout.Children.Add(DorrMode_A_BLayout);
            #endregion

            #region DorrMode_A_BNameLayout
            // Left column of the name row, 160 wide, so the A name and number sit under the A
            // state.
            DorrMode_ANLayout = new StackLayout
            {
                HorizontalOptions=LayoutOptions.Center,
                VerticalOptions=LayoutOptions.Center, 
                WidthRequest=160,
                Spacing=0,
                Orientation=StackOrientation.Horizontal,
                Padding=new Thickness(0, 0, 0, 0),
                Children=
                {
                    DorrMode_AName, DorrMode_ANumber
                }
            };

            // Right column of the name row, 160 wide, under the B state.
            DorrMode_BNLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 160,
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(0, 0, 0, 0),
                Children=
                {
                    DorrMode_BName, DorrMode_BNumber
                }
            };
            // Same 15 spacing and 15 side padding as the state row above; the extra 6 top and 10
            // bottom separate it from that row and from the divider that follows.
            DorrMode_A_BNameLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Spacing = 15,
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(15, 6, 15, 10),
                Children=
                {
                    DorrMode_ANLayout,
                    DorrMode_BNLayout
                }
            };
            WholeLayout.Children.Add(DorrMode_A_BNameLayout);
            #endregion
            // Divider closing the door-model section.
            WholeLayout.Children.Add(CreateLine());
            #endregion

            #region 物业说明
            // 45-high heading row for the property description.
            PropertyDescriptionLayout = new StackLayout
            {
                HorizontalOptions=LayoutOptions.FillAndExpand,
                VerticalOptions=LayoutOptions.Center,
                HeightRequest=45,
                Spacing=0,
                Orientation=StackOrientation.Horizontal,
                Padding=new Thickness(15,0,15,0),
                Children=
                {
                    PropertyDescription
                }
            };
            WholeLayout.Children.Add(PropertyDescriptionLayout);
            // Description text followed by AllContext, inset 15 on each side; the pair can be
            // hidden as a unit.
            var AllContextLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Spacing = 0,
                Padding=new Thickness(15,0,15,0),
                Children =
                {
                    PropertyDescriptionContext,
                    AllContext
                }
            };
            // PALayoutIsVisible hides the description text and AllContext together while the
            // heading above stays visible.
            AllContextLayout.SetBinding
            (
                StackLayout.IsVisibleProperty,
                new Binding("PALayoutIsVisible")
            );
            WholeLayout.Children.Add(AllContextLayout);
            WholeLayout.Children.Add(CreateLine());
            #endregion

            #region 所属社区
            // 45-high row with the community label and the GoCommunityProfile control beside it.
            CommunityProfileLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = 45,
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(15, 0, 15, 0),
                Children=
                {
                    CommunityProfile,
                   GoCommunityProfile
                }
            };
            WholeLayout.Children.Add(CommunityProfileLayout);
            WholeLayout.Children.Add(CreateLine());
            #endregion

            #region 楼盘简介
            // Project introduction row; unlike the rows above it has no HeightRequest, so its
            // height follows its content.
            ProjectIntroductionLayout = new StackLayout
            {
                HorizontalOptions=LayoutOptions.FillAndExpand,
                Orientation=StackOrientation.Horizontal,
                Padding=new Thickness(15,0,15,0),
                Spacing=0,
                Children=
                {
                    ProjectIntroduction,
                    GoProjectIntroduction
                }
            };
            // The last section of the scrolled content, closed by a divider.
            WholeLayout.Children.Add(ProjectIntroductionLayout);
            WholeLayout.Children.Add(CreateLine());
            #endregion

            #region BouncedTitleLayout
            // 45-high orange title strip at the top of the confirm dialog.
            BouncedTitleLayout = new StackLayout {
                HeightRequest = 45,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing=0,
                BackgroundColor = Color.FromHex("#ffa509"),
                Children = {
                    BouncedTitle
                }
            };

            #endregion
            #region AshesShadow

            // Half-transparent dark layer; inserted into WholeGrid just before the dialog, it dims
            // everything else, including the other overlays, while the dialog is open.
            AshesShadow = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.FromHex("#333333"),
                Opacity = 0.5
            };
            // isAshesShadow controls the dim layer separately from the dialog's own
            // isBouncedLayout flag.
            AshesShadow.SetBinding
            (
                StackLayout.IsVisibleProperty,
                new Binding("isAshesShadow")
            );
            #endregion
            #region BtnLayout
            // Confirm and cancel buttons centred side by side; the 15 + 15 side padding (30) is
            // part of the dialog width calculation below.
            BtnLayout = new StackLayout
            {
                Padding = new Thickness(15, 0, 15, 20),
                HorizontalOptions = LayoutOptions.Center,
                Orientation=StackOrientation.Horizontal,
                Spacing=0,
                Children =
                {
                    ConfirmBtn,CancelBtn
                }
            };
            #endregion
            #region BouncedLayout
            // The width leaves 20 on each side of the screen, but is never narrower than the
            // 350-wide button row; with ScreenW 375 the dialog is 335 wide.
            BouncedLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                BackgroundColor = Color.FromHex("#ffffff"),
                WidthRequest = System.Math.Max(ScreenW - 40,
                    ConfirmBtn.WidthRequest + ConfirmBtn.Margin.HorizontalThickness
                    + CancelBtn.WidthRequest + CancelBtn.Margin.HorizontalThickness
                    + BtnLayout.Padding.HorizontalThickness),
                Children=
                {
                    BouncedTitleLayout,
                    MessageOne,
                    MessageTwo,
                    MessageThree,
                    BtnLayout
                }
            };
            // The dialog appears only when isBouncedLayout is true; since it is the last layer
            // added, it is drawn above everything.
            BouncedLayout.SetBinding
            (
                StackLayout.IsVisibleProperty,
                new Binding("isBouncedLayout") 
            );
            #endregion

            #region 户型介绍
            // Icon holder for the first action of the bottom bar, on the #ffb709 background.
            HousingDetailsLayout = new StackLayout
            {
                Padding = new Thickness(0,0,0,0),
                Spacing=0,
                HorizontalOptions=LayoutOptions.FillAndExpand,
                VerticalOptions=LayoutOptions.Center,
                BackgroundColor=Color.FromHex("#ffb709"),
                Children=
                {
                    HousingDetails,
                }
            };
            // Label holder for the same action, with the same background so icon and label read as
            // one button.
            HousingDetailsLabelLayout = new StackLayout
            {
                Padding = new Thickness(0,0,0,0),
                Spacing=0,
                HorizontalOptions=LayoutOptions.FillAndExpand,
                VerticalOptions=LayoutOptions.Center,
                BackgroundColor=Color.FromHex("#ffb709"),
                Children =
                {
                    HousingDetailsLabel
                }
            };
            // Icon and label side by side in a 49-high cell matching the bottom bar's row height.
            HImageAndLabelLayout = new StackLayout
            {
                Padding = new Thickness(0, 0, 0, 0),
                Spacing = 5,
                HeightRequest = 49,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.End,
                BackgroundColor = Color.FromHex("#ffb709"),
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    HousingDetailsLayout,
                    HousingDetailsLabelLayout
                }
            };

            #endregion


            #region 分享
            // Icon holder for the share action, on #ffa509, the middle action's colour.
            ShareLayout = new StackLayout
            {
                Padding = new Thickness(0, 0, 0, 0),
                Spacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                BackgroundColor = Color.FromHex("#ffa509"),
                Children =
                {
                    Share
                }
            };
            // Label holder for the share action on the same background.
            ShareLabelLayout = new StackLayout
            {
                Padding = new Thickness(0, 0, 0, 0),
                Spacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                BackgroundColor = Color.FromHex("#ffa509"),
                Children =
                {
                    ShareLabel
                }
            };
            // Share icon and label in a 49-high cell for the bottom bar.
            SImageAndLabelLayout = new StackLayout
            {
                Padding = new Thickness(0, 0, 0, 0),
                Spacing = 5,
                HeightRequest = 49,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.End,
                BackgroundColor = Color.FromHex("#ffa509"),
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    ShareLayout,
                    ShareLabelLayout
                }
            };

            #endregion
            #region 预约
            // Icon holder for the preview action, back on #ffb709 like the first action.
            PreviewLayout = new StackLayout
            {
                Padding = new Thickness(0, 0, 0, 0),
                Spacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                BackgroundColor = Color.FromHex("#ffb709"),
                Children =
                {
                    Preview
                }
            };
            // Label holder for the preview action on the same background.
            PreviewLabelLayout = new StackLayout
            {
                Padding = new Thickness(0, 0, 0, 0),
                Spacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                BackgroundColor = Color.FromHex("#ffb709"),
                Children =
                {
                    PreviewLabel
                }
            };
            // Preview icon and label in a 49-high cell for the bottom bar.
            PImageAndLabelLayout = new StackLayout
            {
                Padding = new Thickness(0, 0, 0, 0),
                Spacing = 5,
                HeightRequest = 49,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.End,
                BackgroundColor = Color.FromHex("#ffb709"),
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    PreviewLayout,
                    PreviewLabelLayout
                }
            };
            #endregion


            #region 放置户型、分享、预约
            // Fixed bottom bar that holds the three action cells in one row.
            HousingDetailsAndShareAndPreview = new Grid
            {


                ColumnSpacing=0,
                Padding = new Thickness(0, 0, 0, 0),
                RowSpacing=0, 
                HorizontalOptions=LayoutOptions.FillAndExpand,
                VerticalOptions=LayoutOptions.End,
                BackgroundColor=Color.White
            };

            // Each added column is a star column, so the columns share the bar's width equally.
            for (int i = 0; i < 2; i++)
            {
                HousingDetailsAndShareAndPreview.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            }
            // Fixed 49-unit row, the same height as each action cell and the transparent tap strip
            // laid over the bar later.
            HousingDetailsAndShareAndPreview.RowDefinitions.Add(new RowDefinition { Height =49 });

            // Cells are placed left to right by column index: details, share, preview.
            HousingDetailsAndShareAndPreview.Children.Add(HImageAndLabelLayout, 0, 0);
            HousingDetailsAndShareAndPreview.Children.Add(SImageAndLabelLayout, 1, 0);
            HousingDetailsAndShareAndPreview.Children.Add(PImageAndLabelLayout, 2, 0);

            #endregion

            // Vertical page column: navigation bar, scrolling content in the middle, bottom bar
            // last; VerticalOptions FillAndExpand lets it take the full height of its grid cell.
            var upStackLayout = new StackLayout
            {
                Spacing=0,
                VerticalOptions=LayoutOptions.FillAndExpand,
                Children=
                {
                    NavigationBar,
                    new ScrollView
                    {
                        Content=WholeLayout
                    },
                    HousingDetailsAndShareAndPreview
                }
            };
            #region 蒙板色
            // Second half-transparent dark layer; it is added after the page and the edit popup
            // but before the enlarged floor plan, so it dims the page behind that panel.
            Cover = new StackLayout
            {
                BackgroundColor = Color.FromHex("#333333"),
                Opacity = 0.5
            };
            // isCover toggles this layer independently of AshesShadow.
            Cover.SetBinding
            (
                StackLayout.IsVisibleProperty,
                new Binding("isCover") 
            );
            #endregion

            #region 置业购房顾问_平面图放大
            // Left column under the enlarged image: door model then house description, inset 10
            // with 5 on top.
            _DoorModel_HouseDescribeLayout = new StackLayout
            { 
                Spacing=0,
                Padding=new Thickness(10,5,10,10),
                HorizontalOptions=LayoutOptions.Start,
                Children=
                {
                 _DoorModel,
                 HouseDescribe
                }
            };
            // Right column: state and orientation, with no left padding because the left column
            // already provides 10.
            State_TowardLayout = new StackLayout
            {
                Spacing = 0,
                Padding = new Thickness(0, 5, 10, 10),
                HorizontalOptions = LayoutOptions.Start,
                Children =
                {
                 State,
                 Toward
                }
            };
            // Both text columns side by side, limited to _screew so the panel never grows wider
            // than that.
            State_DoorModel_Laoyout = new StackLayout
            {
                WidthRequest=_screew,
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                 _DoorModel_HouseDescribeLayout,
                 State_TowardLayout
                }
            };
            // White panel holding the close control, the enlarged image and the text row, centred
            // in the cell at width _screew.
            PreviewLayoutExpand = new StackLayout
            {
                Spacing = 0,
                WidthRequest=_screew,
                HorizontalOptions=LayoutOptions.Center, 
                VerticalOptions=LayoutOptions.Center,
                BackgroundColor=Color.White,
                Children=
                {
                    ShutDown,
                    PreviewExpandImage,
                    State_DoorModel_Laoyout
                }
            };
            // The 1-unit padding on a black background draws a thin black frame around the white
            // panel.
            PreviewLayoutExpandLine = new StackLayout
            {
                Padding=new Thickness(1,1,1,1),
                WidthRequest=_screew,
                HorizontalOptions=LayoutOptions.Center, 
                VerticalOptions=LayoutOptions.Center,
                BackgroundColor=Color.Black,
                Children=
                {
                    PreviewLayoutExpand
                }
            };
            // isPreviewLayoutExpandLine shows the framed panel; Cover is drawn below it, so the
            // panel stays undimmed.
            PreviewLayoutExpandLine.SetBinding
            (
                StackLayout.IsVisibleProperty,
                new Binding("isPreviewLayoutExpandLine")
            );

            #endregion

            #region 分享、预约、详细
            // Transparent 49-high strip aligned to the bottom; it lies over the bottom bar, so
            // DetailsBox, ShareBox and PreviewBox sit above the three actions.
            Share_Preview_Details = new StackLayout
            {
                Spacing=0,
                HeightRequest=49,
                BackgroundColor=Color.Transparent,
                HorizontalOptions=LayoutOptions.FillAndExpand,
                VerticalOptions=LayoutOptions.End,
                Orientation=StackOrientation.Horizontal,
                Children=
                {
                    DetailsBox,
                    ShareBox,
                    PreviewBox
                }
            };
            #endregion 
            // All layers share one cell; each later Children.Add draws over the earlier ones, so
            // this line order is the z-order and changing it changes which layer is on top and
            // gets the taps.
            WholeGrid.Children.Add(upStackLayout, 0,1);
            // The edit/delete popup floats over the page but below both dim layers.
            WholeGrid.Children.Add(Edit_Delete_Layouts, 0,1);
            // Cover dims the page and the popup, but not the enlarged preview added after it.
            WholeGrid.Children.Add(Cover, 0, 1);
            // The enlarged floor-plan panel sits above Cover.
            WholeGrid.Children.Add(PreviewLayoutExpandLine, 0, 1);
            // The tap strip comes after the preview panel, so it is drawn above the panel's bottom
            // edge wherever the two overlap.
            WholeGrid.Children.Add(Share_Preview_Details, 0, 1);
            // AshesShadow dims every layer added before it, preparing the backdrop for the dialog.
            WholeGrid.Children.Add(AshesShadow, 0, 1);
            // The confirm dialog is the topmost layer, above the dim layer and every other
            // overlay.
            WholeGrid.Children.Add(BouncedLayout, 0, 1);
        }
    }
}
