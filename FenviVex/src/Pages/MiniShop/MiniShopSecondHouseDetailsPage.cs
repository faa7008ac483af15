/*
 * Builds a property-listing detail screen entirely in code. The constructor hides the system
 * navigation bar, records the main page's width, then calls InitCtrls to create and bind the
 * controls and SetLayouts to nest them into blocks and overlays. Most controls are exposed through
 * properties whose setters raise PropertyChanged only when the new value differs by object.Equals.
 * Text, visibility and colours come from bindings to MiniShopSecondHouseDetailsPageModel
 * properties named with nameof, and taps reach its commands through TapGestureRecognizers, so the
 * behaviour lives in whichever page model becomes the BindingContext. The carousel's position
 * handler is the one place that writes a value back to the page model.
 */
using System;

using Xamarin.Forms;
using AsNum.XFControls;
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using RoundedBoxView.Forms.Plugin.Abstractions;

using FenviVex.Common;
using FenviVex.PageModels.MiniShop;

using static FenviVex.Common.UIFactory;

namespace FenviVex.Pages.MiniShop
{
    /// <summary>
    /// Every control field below follows the same property pattern. The setter compares the old and
    /// new values with object.Equals and returns early on a match, so assigning the same control
    /// again raises no PropertyChanged. The controls themselves are created in InitCtrls and placed
    /// in SetLayouts, and the constructor runs both in that order.
    /// </summary>
    public class MiniShopSecondHouseDetailsPage : BaseContentPage
    {
        /// <summary>
        /// Back arrow, a 22 by 22 image. Its tap recognizer is bound to ReturnCommand. SetLayouts
        /// makes it the first child of NavigationBar, so it sits at the left edge of the orange
        /// bar.
        /// </summary>
        private Image _Return;
        public Image Return
        {
            get { return _Return; }
            set
            {
                if (object.Equals(_Return, value))
                    return;
                _Return = value;
                OnPropertyChanged("Return");
            }
        }

        /// <summary>
        /// Centre label of the navigation bar. It is bound to TitleNameText, the same page-model
        /// property that TitleName uses, so the bar and the first content block show the same text.
        /// FillAndExpand makes it take the width between Return and More, and tail truncation cuts
        /// text that does not fit. The literal "示例房源" shows until the binding supplies a value.
        /// </summary>
        private Label _Title;
        public Label Title
        {
            get { return _Title; }
            set
            {
                if (object.Equals(_Title, value))
                    return;
                _Title = value;
                OnPropertyChanged("Title");
            }
        }

        /// <summary>
        /// Image at the right end of the navigation bar. Its tap runs MoreCommand; the popup it
        /// relates to, Edit_Delete_Layouts, is shown or hidden only through the
        /// Edit_Delete_IsVisible binding, so the page model must flip that flag for the popup to
        /// appear.
        /// </summary>
        private Image _More;
        public Image More
        {
            get { return _More; }
            set
            {
                if (object.Equals(_More, value))
                    return;
                _More = value;
                OnPropertyChanged("More");
            }
        }

        /// <summary>
        /// Horizontal 44-high orange bar holding Return, Title and More in that order. It is the
        /// first child of pageLayout and sits outside the ScrollView, so it stays in place while
        /// the content scrolls. Its padding is chosen per platform in SetLayouts.
        /// </summary>
        private StackLayout _NavigationBar;
        public StackLayout NavigationBar
        {
            get { return _NavigationBar; }
            set
            {
                if (object.Equals(_NavigationBar, value))
                    return;
                _NavigationBar = value;
                OnPropertyChanged("NavigationBar");
            }
        }


        /// <summary>
        /// 18 by 18 edit icon in the popup's upper row. It has no recognizer of its own; the
        /// GoEditCommand tap is attached to EditLayout, the row that contains it.
        /// </summary>
        private Image _Edit;
        public Image Edit
        {
            get { return _Edit; }
            set
            {
                if (object.Equals(_Edit, value))
                    return;
                _Edit = value;
                OnPropertyChanged("Edit");
            }
        }

        /// <summary>
        /// White "编辑" caption next to the Edit icon in EditLayout. Like the icon, it relies on the
        /// row's GoEditCommand recognizer rather than one of its own.
        /// </summary>
        private Label _EditLable;
        public Label EditLable
        {
            get { return _EditLable; }
            set
            {
                if (object.Equals(_EditLable, value))
                    return;
                _EditLable = value;
                OnPropertyChanged("EditLable");
            }
        }

        /// <summary>
        /// Orange 40-high row holding Edit and EditLable. The GoEditCommand recognizer sits on this
        /// row, so the whole row, padding included, is the tap target.
        /// </summary>
        private StackLayout _EditLayout;
        public StackLayout EditLayout
        {
            get { return _EditLayout; }
            set
            {
                if (object.Equals(_EditLayout, value))
                    return;
                _EditLayout = value;
                OnPropertyChanged("EditLayout");
            }
        }

        /// <summary>
        /// 18 by 18 delete icon in the popup's lower row. Unlike the edit row, the DeleteCommand
        /// recognizer is attached to this icon and to DeleteLable individually, not to their
        /// containing DeleteLayout.
        /// </summary>
        private Image _Delete;
        public Image Delete
        {
            get { return _Delete; }
            set
            {
                if (object.Equals(_Delete, value))
                    return;
                _Delete = value;
                OnPropertyChanged("Delete");
            }
        }

        /// <summary>
        /// White "删除" caption in DeleteLayout. It carries its own DeleteCommand recognizer, so
        /// tapping either the icon or the text triggers the same command.
        /// </summary>
        private Label _DeleteLable;
        public Label DeleteLable
        {
            get { return _DeleteLable; }
            set
            {
                if (object.Equals(_DeleteLable, value))
                    return;
                _DeleteLable = value;
                OnPropertyChanged("DeleteLable");
            }
        }

        /// <summary>
        /// Orange 40-high row holding Delete and DeleteLable. It has no recognizer itself, so taps
        /// on its padding or on the spacing between icon and text reach no delete command.
        /// </summary>
        private StackLayout _DeleteLayout;
        public StackLayout DeleteLayout
        {
            get { return _DeleteLayout; }
            set
            {
                if (object.Equals(_DeleteLayout, value))
                    return;
                _DeleteLayout = value;
                OnPropertyChanged("DeleteLayout");
            }
        }
        /// <summary>
        /// Popup column, 80 wide and 81 high, containing EditLayout, a white divider from
        /// CreateWhiteLine, then DeleteLayout. The padding of 11 on top and 5 on the right
        /// positions the two rows inside the EditBackgroundImage frame, which shares its grid cell
        /// and is drawn behind it.
        /// </summary>
        private StackLayout _Edit_Delete_Layout;
        public StackLayout Edit_Delete_Layout
        {
            get { return _Edit_Delete_Layout; }
            set
            {
                if (object.Equals(_Edit_Delete_Layout, value))
                    return;
                _Edit_Delete_Layout = value;
                OnPropertyChanged("Edit_Delete_Layout");
            }
        }
        /// <summary>
        /// Transparent strip placed above the popup inside Edit_Delete_Layouts. Because it comes
        /// first in that vertical stack, it pushes the popup down by its height. Its tap runs
        /// TransparentBoxViewCommand, the same command bound on BannerGrid. The height is 47 on iOS
        /// and 32 elsewhere.
        /// </summary>
        private BoxView _TransparentBoxViewTop;
        public BoxView TransparentBoxViewTop
        {
            get { return _TransparentBoxViewTop; }
            set
            {
                if (object.Equals(_TransparentBoxViewTop, value))
                    return;
                _TransparentBoxViewTop = value;
                OnPropertyChanged("TransparentBoxViewTop");
            }
        }

        /// <summary>
        /// Outer popup container, aligned End and Start so it sits at the top right. It stacks
        /// TransparentBoxViewTop above Edit_Delete_Grid, and its visibility is bound to
        /// Edit_Delete_IsVisible. WholeGrid adds it right after pageLayout, so it is drawn over the
        /// scrolling content.
        /// </summary>
        private StackLayout _Edit_Delete_Layouts;
        public StackLayout Edit_Delete_Layouts
        {
            get { return _Edit_Delete_Layouts; }
            set
            {
                if (object.Equals(_Edit_Delete_Layouts, value))
                    return;
                _Edit_Delete_Layouts = value;
                OnPropertyChanged("Edit_Delete_Layouts");
            }
        }

        /// <summary>
        /// 92 by 101 frame image drawn behind the edit and delete rows. AspectFill fills the
        /// requested box, cropping the image if its proportions differ.
        /// </summary>
        private Image _EditBackgroundImage;
        public Image EditBackgroundImage
        {
            get { return _EditBackgroundImage; }
            set
            {
                if (object.Equals(_EditBackgroundImage, value))
                    return;
                _EditBackgroundImage = value;
                OnPropertyChanged("EditBackgroundImage");
            }
        }

        /// <summary>
        /// One-cell grid that layers EditBackgroundImage and Edit_Delete_Layout in the same cell.
        /// The later child draws on top, so the rows appear inside the frame image.
        /// </summary>
        private Grid _Edit_Delete_Grid;
        public Grid Edit_Delete_Grid
        {
            get { return _Edit_Delete_Grid; }
            set
            {
                if (object.Equals(_Edit_Delete_Grid, value))
                    return;
                _Edit_Delete_Grid = value;
                OnPropertyChanged("Edit_Delete_Grid");
            }
        }

        /// <summary>
        /// Dark 15-size label bound to TitleNameText. It is the only child of TitleNameLayout, the
        /// first row of FirstBlock under the banner.
        /// </summary>
        private Label _TitleName;
        /// <summary>标题（备注，栋座，楼号）</summary>
        public Label TitleName
        {
            get { return _TitleName; }
            set
            {
                if (object.Equals(_TitleName, value))
                    return;
                _TitleName = value;
                OnPropertyChanged("TitleName");
            }
        }

        /// <summary>
        /// White horizontal row with 10 of top padding. It holds TitleName and forms the first row
        /// of FirstBlock.
        /// </summary>
        private StackLayout _TitleNameLayout;
        /// <summary>标题布局</summary>
        public StackLayout TitleNameLayout
        {
            get { return _TitleNameLayout; }
            set
            {
                if (object.Equals(_TitleNameLayout, value))
                    return;
                _TitleNameLayout = value;
                OnPropertyChanged("TitleNameLayout");
            }
        }

        /// <summary>
        /// Grey 13-size label bound to TitleName_AreaText. It sits at the start of
        /// TitleName_Area_Residential_Layout, to the left of the bordered residential tag.
        /// </summary>
        private Label _TitleName_Area;
        /// <summary>标题面积</summary>
        public Label TitleName_Area
        {
            get { return _TitleName_Area; }
            set
            {
                if (object.Equals(_TitleName_Area, value))
                    return;
                _TitleName_Area = value;
                OnPropertyChanged("TitleName_Area");
            }
        }

        /// <summary>
        /// Tag text. Both its text and its text colour are bound, to ResidentialLableText and
        /// ResidentialLableColorText. The border colour comes from a third binding on
        /// ResidentialLableLine, so the page model has to keep the two colours in step.
        /// </summary>
        private Label _ResidentialLable;
        /// <summary>住宅label</summary>
        public Label ResidentialLable
        {
            get { return _ResidentialLable; }
            set
            {
                if (object.Equals(_ResidentialLable, value))
                    return;
                _ResidentialLable = value;
                OnPropertyChanged("ResidentialLable");
            }
        }

        /// <summary>
        /// White inner box around ResidentialLable. It adds 3 of horizontal padding so the text
        /// does not touch the simulated border.
        /// </summary>
        private StackLayout _ResidentialLableLayout;
        /// <summary>住宅Label布局</summary>
        public StackLayout ResidentialLableLayout
        {
            get { return _ResidentialLableLayout; }
            set
            {
                if (object.Equals(_ResidentialLableLayout, value))
                    return;
                _ResidentialLableLayout = value;
                OnPropertyChanged("ResidentialLableLayout");
            }
        }

        /// <summary>
        /// Outer box whose background, bound to ResidentialLableLineColor, shows through its 0.5
        /// padding around the white ResidentialLableLayout. This produces a half-unit frame around
        /// the tag. Start alignment keeps the box as narrow as its content instead of stretching
        /// across the row.
        /// </summary>
        private StackLayout _ResidentialLableLine;
        /// <summary>住宅线布局（StackLayout模拟出边框，Layout布局问题，有背景色设置边框出问题。）</summary>
        public StackLayout ResidentialLableLine
        {
            get { return _ResidentialLableLine; }
            set
            {
                if (object.Equals(_ResidentialLableLine, value))
                    return;
                _ResidentialLableLine = value;
                OnPropertyChanged("ResidentialLableLine");
            }
        }

        /// <summary>
        /// Second row of FirstBlock, laid out horizontally with spacing 5: the area label followed
        /// by the bordered residential tag. The padding of 10 above and below separates it from the
        /// title and from the following divider line.
        /// </summary>
        private StackLayout _TitleName_Area_Residential_Layout;
        /// <summary>标题名称（备注，栋座，楼号），面积和住宅布局</summary>
        public StackLayout TitleName_Area_Residential_Layout
        {
            get { return _TitleName_Area_Residential_Layout; }
            set
            {
                if (object.Equals(_TitleName_Area_Residential_Layout, value))
                    return;
                _TitleName_Area_Residential_Layout = value;
                OnPropertyChanged("TitleName_Area_Residential_Layout");
            }
        }

        /// <summary>
        /// Red price label in PriceLayout. That layout is the left cell of the two-column
        /// Price_Room_Area_Layouts, whose visibility is bound to isPrice_Room_Area_Layouts. Price
        /// and Prices both bind PriceText, so whichever grid is showing displays the same value.
        /// </summary>
        private Label _Price;
        /// <summary>标价</summary>
        public Label Price
        {
            get { return _Price; }
            set
            {
                if (object.Equals(_Price, value))
                    return;
                _Price = value;
                OnPropertyChanged("Price");
            }
        }

        /// <summary>
        /// White cell holding Price. It occupies column 0 of the two-column grid.
        /// </summary>
        private StackLayout _PriceLayout;
        public StackLayout PriceLayout
        {
            get { return _PriceLayout; }
            set
            {
                if (object.Equals(_PriceLayout, value))
                    return;
                _PriceLayout = value;
                OnPropertyChanged("PriceLayout");
            }
        }

        /// <summary>
        /// Second price label, bound to PriceText like Price. It lives in PriceLayouts, column 0 of
        /// the three-column Price_Room_Area_Layout, so each grid has its own instance; a view can
        /// belong to only one parent.
        /// </summary>
        private Label _Prices;
        /// <summary>标价栏位</summary>
        public Label Prices
        {
            get { return _Prices; }
            set
            {
                if (object.Equals(_Prices, value))
                    return;
                _Prices = value;
                OnPropertyChanged("Prices");
            }
        }

        /// <summary>
        /// White cell holding Prices. It occupies column 0 of the three-column grid.
        /// </summary>
        private StackLayout _PriceLayouts;
        public StackLayout PriceLayouts
        {
            get { return _PriceLayouts; }
            set
            {
                if (object.Equals(_PriceLayouts, value))
                    return;
                _PriceLayouts = value;
                OnPropertyChanged("PriceLayouts");
            }
        }

        /// <summary>
        /// Red room label bound to RoomText. It appears only in the three-column grid, in the
        /// middle cell.
        /// </summary>
        private Label _Room;
        /// <summary>房</summary>
        public Label Room
        {
            get { return _Room; }
            set
            {
                if (object.Equals(_Room, value))
                    return;
                _Room = value;
                OnPropertyChanged("Room");
            }
        }

        /// <summary>
        /// White cell holding Room. It occupies column 1 of the three-column
        /// Price_Room_Area_Layout.
        /// </summary>
        private StackLayout _RoomLayout;
        public StackLayout RoomLayout
        {
            get { return _RoomLayout; }
            set
            {
                if (object.Equals(_RoomLayout, value))
                    return;
                _RoomLayout = value;
                OnPropertyChanged("RoomLayout");
            }
        }

        /// <summary>
        /// Red area label bound to AreaText. It sits in AreaLayout, the right cell of the
        /// two-column grid.
        /// </summary>
        private Label _Area;
        /// <summary>面积</summary>
        public Label Area
        {
            get { return _Area; }
            set
            {
                if (object.Equals(_Area, value))
                    return;
                _Area = value;
                OnPropertyChanged("Area");
            }
        }

        /// <summary>
        /// White cell holding Area. It occupies column 1 of the two-column Price_Room_Area_Layouts.
        /// </summary>
        private StackLayout _AreaLayout;
        public StackLayout AreaLayout
        {
            get { return _AreaLayout; }
            set
            {
                if (object.Equals(_AreaLayout, value))
                    return;
                _AreaLayout = value;
                OnPropertyChanged("AreaLayout");
            }
        }

        /// <summary>
        /// Second area label bound to AreaText. It sits in AreaLayouts, the right cell of the
        /// three-column grid, and mirrors the Price and Prices pair.
        /// </summary>
        private Label _Areas;
        public Label Areas
        {
            get { return _Areas; }
            set
            {
                if (object.Equals(_Areas, value))
                    return;
                _Areas = value;
                OnPropertyChanged("Areas");
            }
        }

        /// <summary>
        /// White cell holding Areas. It occupies column 2 of the three-column grid.
        /// </summary>
        private StackLayout _AreaLayouts;
        public StackLayout AreaLayouts
        {
            get { return _AreaLayouts; }
            set
            {
                if (object.Equals(_AreaLayouts, value))
                    return;
                _AreaLayouts = value;
                OnPropertyChanged("AreaLayouts");
            }
        }

        /// <summary>
        /// Three-column grid of price, room and area cells. Its background is light grey and
        /// ColumnSpacing is 1, so the grey shows between the white cells as thin vertical dividers.
        /// It has no visibility binding, so it stays visible while the two-column grid is hidden.
        /// </summary>
        private Grid _Price_Room_Area_Layout;
        public Grid Price_Room_Area_Layout
        {
            get { return _Price_Room_Area_Layout; }
            set
            {
                if (object.Equals(_Price_Room_Area_Layout, value))
                    return;
                _Price_Room_Area_Layout = value;
                OnPropertyChanged("Price_Room_Area_Layout");
            }
        }

        /// <summary>
        /// Two-column grid of price and area cells, using the same grey-divider technique. Its
        /// visibility is bound to isPrice_Room_Area_Layouts. It is added after the three-column
        /// grid into the same cell of Price_Room_Area_Grid, so when visible it is drawn over the
        /// three-column version.
        /// </summary>
        private Grid _Price_Room_Area_Layouts;
        public Grid Price_Room_Area_Layouts
        {
            get { return _Price_Room_Area_Layouts; }
            set
            {
                if (object.Equals(_Price_Room_Area_Layouts, value))
                    return;
                _Price_Room_Area_Layouts = value;
                OnPropertyChanged("Price_Room_Area_Layouts");
            }
        }

        /// <summary>
        /// Single-cell holder that layers the three-column and two-column grids. Swapping between
        /// the two layouts therefore needs only the isPrice_Room_Area_Layouts flag, with no
        /// children added or removed.
        /// </summary>
        private Grid _Price_Room_Area_Grid;
        public Grid Price_Room_Area_Grid
        {
            get { return _Price_Room_Area_Grid; }
            set
            {
                if (object.Equals(_Price_Room_Area_Grid, value))
                    return;
                _Price_Room_Area_Grid = value;
                OnPropertyChanged("Price_Room_Area_Grid");
            }
        }

        /// <summary>
        /// Transparent 10-high spacer above the price grid in SecondBlock. The page's white
        /// background shows through it, which gives the white band its name.
        /// </summary>
        private StackLayout _TopWhiteCover;
        public StackLayout TopWhiteCover
        {
            get { return _TopWhiteCover; }
            set
            {
                if (object.Equals(_TopWhiteCover, value))
                    return;
                _TopWhiteCover = value;
                OnPropertyChanged("TopWhiteCover");
            }
        }

        /// <summary>
        /// Transparent 10-high spacer below the price grid. Paired with TopWhiteCover, it gives the
        /// grid equal margins above and below.
        /// </summary>
        private StackLayout _BottomWhiteCover;
        public StackLayout BottomWhiteCover
        {
            get { return _BottomWhiteCover; }
            set
            {
                if (object.Equals(_BottomWhiteCover, value))
                    return;
                _BottomWhiteCover = value;
                OnPropertyChanged("BottomWhiteCover");
            }
        }

        /// <summary>
        /// Static grey caption "单价:" at the start of UnitPriceLayout.
        /// </summary>
        private Label _UnitPrice;
        public Label UnitPrice
        {
            get { return _UnitPrice; }
            set
            {
                if (object.Equals(_UnitPrice, value))
                    return;
                _UnitPrice = value;
                OnPropertyChanged("UnitPrice");
            }
        }

        /// <summary>
        /// Red label bound to UnitPriceNumberText. It sits between the caption and the calculator
        /// icon.
        /// </summary>
        private Label _UnitPriceNumber;
        public Label UnitPriceNumber
        {
            get { return _UnitPriceNumber; }
            set
            {
                if (object.Equals(_UnitPriceNumber, value))
                    return;
                _UnitPriceNumber = value;
                OnPropertyChanged("UnitPriceNumber");
            }
        }

        /// <summary>
        /// 22 by 22 calculator icon at the end of the unit-price row. Its tap runs
        /// GoCalculatorPageCommand.
        /// </summary>
        private Image _Calculator;
        public Image Calculator
        {
            get { return _Calculator; }
            set
            {
                if (object.Equals(_Calculator, value))
                    return;
                _Calculator = value;
                OnPropertyChanged("Calculator");
            }
        }

        /// <summary>
        /// Horizontal row made of the unit-price caption, the bound value and the calculator icon.
        /// It is the first child of ThirdBlock, above the two-column attribute grid.
        /// </summary>
        private StackLayout _UnitPriceLayout;
        public StackLayout UnitPriceLayout
        {
            get { return _UnitPriceLayout; }
            set
            {
                if (object.Equals(_UnitPriceLayout, value))
                    return;
                _UnitPriceLayout = value;
                OnPropertyChanged("UnitPriceLayout");
            }
        }

        /// <summary>
        /// Static grey caption "物业类型:" with no binding, unlike several of the other attribute
        /// captions.
        /// </summary>
        private Label _PropertyType;
        public Label PropertyType
        {
            get { return _PropertyType; }
            set
            {
                if (object.Equals(_PropertyType, value))
                    return;
                _PropertyType = value;
                OnPropertyChanged("PropertyType");
            }
        }

        /// <summary>
        /// Dark label bound to PropertyTypeNameText, shown after its caption.
        /// </summary>
        private Label _PropertyTypeName;
        public Label PropertyTypeName
        {
            get { return _PropertyTypeName; }
            set
            {
                if (object.Equals(_PropertyTypeName, value))
                    return;
                _PropertyTypeName = value;
                OnPropertyChanged("PropertyTypeName");
            }
        }

        /// <summary>
        /// Caption and value pair forming the first row of the Left column in BlockGrid. It has no
        /// left padding because it starts the column.
        /// </summary>
        private StackLayout _PropertyLayout;
        public StackLayout PropertyLayout
        {
            get { return _PropertyLayout; }
            set
            {
                if (object.Equals(_PropertyLayout, value))
                    return;
                _PropertyLayout = value;
                OnPropertyChanged("PropertyLayout");
            }
        }

        /// <summary>
        /// Grey caption for decoration. Its Text is set to "装修:" and also bound to DecorateText;
        /// once the binding delivers a value, that value replaces the literal caption.
        /// </summary>
        private Label _Decorate;
        public Label Decorate
        {
            get { return _Decorate; }
            set
            {
                if (object.Equals(_Decorate, value))
                    return;
                _Decorate = value;
                OnPropertyChanged("Decorate");
            }
        }

        /// <summary>
        /// Dark label bound to DecorateNameText, following the Decorate caption.
        /// </summary>
        private Label _DecorateName;
        public Label DecorateName
        {
            get { return _DecorateName; }
            set
            {
                if (object.Equals(_DecorateName, value))
                    return;
                _DecorateName = value;
                OnPropertyChanged("DecorateName");
            }
        }

        /// <summary>
        /// First row of the Right column. Its left padding of 40 keeps it clear of the Left
        /// column's content.
        /// </summary>
        private StackLayout _DecorateLayout;
        public StackLayout DecorateLayout
        {
            get { return _DecorateLayout; }
            set
            {
                if (object.Equals(_DecorateLayout, value))
                    return;
                _DecorateLayout = value;
                OnPropertyChanged("DecorateLayout");
            }
        }

        /// <summary>
        /// Grey caption set to "建筑类型:" and also bound to BuildTypeText, so a bound value replaces
        /// the literal caption.
        /// </summary>
        private Label _BuildType;
        public Label BuildType
        {
            get { return _BuildType; }
            set
            {
                if (object.Equals(_BuildType, value))
                    return;
                _BuildType = value;
                OnPropertyChanged("BuildType");
            }
        }

        /// <summary>
        /// Dark label bound to BuildTypeNameText.
        /// </summary>
        private Label _BuildTypeName;
        public Label BuildTypeName
        {
            get { return _BuildTypeName; }
            set
            {
                if (object.Equals(_BuildTypeName, value))
                    return;
                _BuildTypeName = value;
                OnPropertyChanged("BuildTypeName");
            }
        }

        /// <summary>
        /// Second row of the Left column, with no left padding, alongside TowardLayout in the Right
        /// column.
        /// </summary>
        private StackLayout _BuildTypeLayout;
        public StackLayout BuildTypeLayout
        {
            get { return _BuildTypeLayout; }
            set
            {
                if (object.Equals(_BuildTypeLayout, value))
                    return;
                _BuildTypeLayout = value;
                OnPropertyChanged("BuildTypeLayout");
            }
        }

        /// <summary>
        /// Grey caption set to "朝向:" and also bound to TowardText, so a bound value replaces the
        /// literal caption.
        /// </summary>
        private Label _Toward;
        public Label Toward
        {
            get { return _Toward; }
            set
            {
                if (object.Equals(_Toward, value))
                    return;
                _Toward = value;
                OnPropertyChanged("Toward");
            }
        }

        /// <summary>
        /// Dark label bound to TowardNameText.
        /// </summary>
        private Label _TowardName;
        public Label TowardName
        {
            get { return _TowardName; }
            set
            {
                if (object.Equals(_TowardName, value))
                    return;
                _TowardName = value;
                OnPropertyChanged("TowardName");
            }
        }

        /// <summary>
        /// Second row of the Right column, with a left padding of 40 like the other right-hand
        /// rows.
        /// </summary>
        private StackLayout _TowardLayout;
        public StackLayout TowardLayout
        {
            get { return _TowardLayout; }
            set
            {
                if (object.Equals(_TowardLayout, value))
                    return;
                _TowardLayout = value;
                OnPropertyChanged("TowardLayout");
            }
        }

        /// <summary>
        /// Static grey caption "楼层:". It has no binding, so the literal text stays.
        /// </summary>
        private Label _Floor;
        public Label Floor
        {
            get { return _Floor; }
            set
            {
                if (object.Equals(_Floor, value))
                    return;
                _Floor = value;
                OnPropertyChanged("Floor");
            }
        }

        /// <summary>
        /// Dark label bound to FloorNameText.
        /// </summary>
        private Label _FloorName;
        public Label FloorName
        {
            get { return _FloorName; }
            set
            {
                if (object.Equals(_FloorName, value))
                    return;
                _FloorName = value;
                OnPropertyChanged("FloorName");
            }
        }

        /// <summary>
        /// Third row of the Right column, with a left padding of 40.
        /// </summary>
        private StackLayout _FloorLayout;
        public StackLayout FloorLayout
        {
            get { return _FloorLayout; }
            set
            {
                if (object.Equals(_FloorLayout, value))
                    return;
                _FloorLayout = value;
                OnPropertyChanged("FloorLayout");
            }
        }

        /// <summary>
        /// Static grey caption "产权年限:". It has no binding, so the literal text stays.
        /// </summary>
        private Label _PropertyRights;
        public Label PropertyRights
        {
            get { return _PropertyRights; }
            set
            {
                if (object.Equals(_PropertyRights, value))
                    return;
                _PropertyRights = value;
                OnPropertyChanged("PropertyRights");
            }
        }

        /// <summary>
        /// Dark label bound to PropertyRightsNameText.
        /// </summary>
        private Label _PropertyRightsName;
        public Label PropertyRightsName
        {
            get { return _PropertyRightsName; }
            set
            {
                if (object.Equals(_PropertyRightsName, value))
                    return;
                _PropertyRightsName = value;
                OnPropertyChanged("PropertyRightsName");
            }
        }

        /// <summary>
        /// Third row of the Left column, with no left padding.
        /// </summary>
        private StackLayout _PropertyRightsLayout;
        public StackLayout PropertyRightsLayout
        {
            get { return _PropertyRightsLayout; }
            set
            {
                if (object.Equals(_PropertyRightsLayout, value))
                    return;
                _PropertyRightsLayout = value;
                OnPropertyChanged("PropertyRightsLayout");
            }
        }

        /// <summary>
        /// Grid holding the Left and Right attribute columns in columns 0 and 1. ColumnSpacing is
        /// 0, so the 40 of left padding on the right-hand rows provides the gap between the
        /// columns.
        /// </summary>
        private Grid _BlockGrid;
        public Grid BlockGrid
        {
            get { return _BlockGrid; }
            set
            {
                if (object.Equals(_BlockGrid, value))
                    return;
                _BlockGrid = value;
                OnPropertyChanged("BlockGrid");
            }
        }

        /// <summary>
        /// Purple "subway near" tag text. Both its text and its visibility are bound. The same
        /// IsVisibleSubwayNearLable flag also controls its inner layout and its border box, so a
        /// hidden tag leaves no empty frame behind.
        /// </summary>
        private Label _SubwayNearLable;
        public Label SubwayNearLable
        {
            get { return _SubwayNearLable; }
            set
            {
                if (object.Equals(_SubwayNearLable, value))
                    return;
                _SubwayNearLable = value;
                OnPropertyChanged("SubwayNearLable");
            }
        }

        /// <summary>
        /// White inner box with 3 of horizontal padding around SubwayNearLable. Its visibility uses
        /// the same flag as the label.
        /// </summary>
        private StackLayout _SubwayNearLableLayout;
        public StackLayout SubwayNearLableLayout
        {
            get { return _SubwayNearLableLayout; }
            set
            {
                if (object.Equals(_SubwayNearLableLayout, value))
                    return;
                _SubwayNearLableLayout = value;
                OnPropertyChanged("SubwayNearLableLayout");
            }
        }

        /// <summary>
        /// Border box whose purple #9f7be7 background matches the tag's text colour. Through the
        /// 0.5 padding it forms a thin frame. It is the first tag in LableLayout.
        /// </summary>
        private StackLayout _SubwayNearLableLine;
        public StackLayout SubwayNearLableLine
        {
            get { return _SubwayNearLableLine; }
            set
            {
                if (object.Equals(_SubwayNearLableLine, value))
                    return;
                _SubwayNearLableLine = value;
                OnPropertyChanged("SubwayNearLableLine");
            }
        }

        /// <summary>
        /// Green carport tag. Its text is bound to CarportLableText, and its label, inner box and
        /// border are all bound to IsVisibleCarportLable.
        /// </summary>
        private Label _CarportLable;
        public Label CarportLable
        {
            get { return _CarportLable; }
            set
            {
                if (object.Equals(_CarportLable, value))
                    return;
                _CarportLable = value;
                OnPropertyChanged("CarportLable");
            }
        }

        /// <summary>
        /// White inner box with 3 of horizontal padding around CarportLable.
        /// </summary>
        private StackLayout _CarportLableLayout;
        public StackLayout CarportLableLayout
        {
            get { return _CarportLableLayout; }
            set
            {
                if (object.Equals(_CarportLableLayout, value))
                    return;
                _CarportLableLayout = value;
                OnPropertyChanged("CarportLableLayout");
            }
        }

        /// <summary>
        /// Green #50b241 border box for the carport tag. It is the third child of LableLayout,
        /// after the school tag, even though it is declared before it.
        /// </summary>
        private StackLayout _CarportLableLine;
        public StackLayout CarportLableLine
        {
            get { return _CarportLableLine; }
            set
            {
                if (object.Equals(_CarportLableLine, value))
                    return;
                _CarportLableLine = value;
                OnPropertyChanged("CarportLableLine");
            }
        }

        /// <summary>
        /// Orange school tag. Its text is bound to SchoolNearLableText, and its label, inner box
        /// and border are all bound to IsVisibleSchoolNearLable.
        /// </summary>
        private Label _SchoolNearLable;
        public Label SchoolNearLable
        {
            get { return _SchoolNearLable; }
            set
            {
                if (object.Equals(_SchoolNearLable, value))
                    return;
                _SchoolNearLable = value;
                OnPropertyChanged("SchoolNearLable");
            }
        }

        /// <summary>
        /// White inner box with 3 of horizontal padding around SchoolNearLable.
        /// </summary>
        private StackLayout _SchoolNearLableLayout;
        public StackLayout SchoolNearLableLayout
        {
            get { return _SchoolNearLableLayout; }
            set
            {
                if (object.Equals(_SchoolNearLableLayout, value))
                    return;
                _SchoolNearLableLayout = value;
                OnPropertyChanged("SchoolNearLableLayout");
            }
        }

        /// <summary>
        /// Orange #ffa509 border box for the school tag. It is the second child of LableLayout.
        /// </summary>
        private StackLayout _SchoolNearLableLine;
        public StackLayout SchoolNearLableLine
        {
            get { return _SchoolNearLableLine; }
            set
            {
                if (object.Equals(_SchoolNearLableLine, value))
                    return;
                _SchoolNearLableLine = value;
                OnPropertyChanged("SchoolNearLableLine");
            }
        }

        /// <summary>
        /// Fourth tag, using the same orange colour as the school tag. Its text is bound to
        /// FourthLabelText, and its label, inner box and border are bound to IsVisibleFourthLabel.
        /// </summary>
        private Label _FourthLabel;
        public Label FourthLabel
        {
            get { return _FourthLabel; }
            set
            {
                if (object.Equals(_FourthLabel, value))
                    return;
                _FourthLabel = value;
                OnPropertyChanged("FourthLabel");
            }
        }

        /// <summary>
        /// White inner box with 3 of horizontal padding around FourthLabel.
        /// </summary>
        private StackLayout _FourthLabelLayout;
        public StackLayout FourthLabelLayout
        {
            get { return _FourthLabelLayout; }
            set
            {
                if (object.Equals(_FourthLabelLayout, value))
                    return;
                _FourthLabelLayout = value;
                OnPropertyChanged("FourthLabelLayout");
            }
        }

        /// <summary>
        /// Orange border box for the fourth tag. It is the last child of LableLayout.
        /// </summary>
        private StackLayout _FourthLabelLine;
        public StackLayout FourthLabelLine
        {
            get { return _FourthLabelLine; }
            set
            {
                if (object.Equals(_FourthLabelLine, value))
                    return;
                _FourthLabelLine = value;
                OnPropertyChanged("FourthLabelLine");
            }
        }

        /// <summary>
        /// Horizontal row of the four bordered tags with spacing 5 and 10 of vertical padding.
        /// Hidden tags drop out of the row, so the visible ones close up toward the start.
        /// </summary>
        private StackLayout _LableLayout;
        public StackLayout LableLayout
        {
            get { return _LableLayout; }
            set
            {
                if (object.Equals(_LableLayout, value))
                    return;
                _LableLayout = value;
                OnPropertyChanged("LableLayout");
            }
        }

        /// <summary>
        /// Static "房源描述" heading. It is the only child of the 45-high PropertyDescriptionLayout.
        /// </summary>
        private Label _PropertyDescription;
        public Label PropertyDescription
        {
            get { return _PropertyDescription; }
            set
            {
                if (object.Equals(_PropertyDescription, value))
                    return;
                _PropertyDescription = value;
                OnPropertyChanged("PropertyDescription");
            }
        }

        /// <summary>
        /// Fixed 45-high row with 15 of horizontal padding that holds the description heading.
        /// </summary>
        private StackLayout _PropertyDescriptionLayout;
        public StackLayout PropertyDescriptionLayout
        {
            get { return _PropertyDescriptionLayout; }
            set
            {
                if (object.Equals(_PropertyDescriptionLayout, value))
                    return;
                _PropertyDescriptionLayout = value;
                OnPropertyChanged("PropertyDescriptionLayout");
            }
        }

        /// <summary>
        /// Grey description text. Its content is bound to PropertyDescriptionContextText and its
        /// visibility to isDescription, so the page model can hide it without clearing the text.
        /// </summary>
        private Label _PropertyDescriptionContext;
        public Label PropertyDescriptionContext
        {
            get { return _PropertyDescriptionContext; }
            set
            {
                if (object.Equals(_PropertyDescriptionContext, value))
                    return;
                _PropertyDescriptionContext = value;
                OnPropertyChanged("PropertyDescriptionContext");
            }
        }

        /// <summary>
        /// Small down-arrow image under the description. It is created with IsVisible false, and
        /// nothing in this class binds its visibility or attaches a tap, so its state is left to
        /// code outside InitCtrls and SetLayouts.
        /// </summary>
        private Image _AllContext;
        public Image AllContext
        {
            get { return _AllContext; }
            set
            {
                if (object.Equals(_AllContext, value))
                    return;
                _AllContext = value;
                OnPropertyChanged("AllContext");
            }
        }


        /// <summary>
        /// Vertical holder for the description text and the arrow, with the same 15 of side padding
        /// as the heading above it.
        /// </summary>
        private StackLayout _PALayout;
        public StackLayout PALayout
        {
            get { return _PALayout; }
            set
            {
                if (object.Equals(_PALayout, value))
                    return;
                _PALayout = value;
                OnPropertyChanged("PALayout");
            }
        }

        /// <summary>
        /// Static "小区概况" heading. It carries a CommunityProfileCommand tap, and the arrow beside it
        /// carries the same command, so either one opens the profile.
        /// </summary>
        private Label _CommunityProfile;
        public Label CommunityProfile
        {
            get { return _CommunityProfile; }
            set
            {
                if (object.Equals(_CommunityProfile, value))
                    return;
                _CommunityProfile = value;
                OnPropertyChanged("CommunityProfile");
            }
        }

        /// <summary>
        /// 18 by 18 arrow image after the community heading. Its tap is bound to
        /// CommunityProfileCommand, matching the heading's tap.
        /// </summary>
        private Image _GoCommunityProfile;
        public Image GoCommunityProfile
        {
            get { return _GoCommunityProfile; }
            set
            {
                if (object.Equals(_GoCommunityProfile, value))
                    return;
                _GoCommunityProfile = value;
                OnPropertyChanged("GoCommunityProfile");
            }
        }

        /// <summary>
        /// Fixed 45-high horizontal row pairing the community heading with its arrow. The heading's
        /// FillAndExpand pushes the arrow to the right end.
        /// </summary>
        private StackLayout _CommunityProfileLayout;
        public StackLayout CommunityProfileLayout
        {
            get { return _CommunityProfileLayout; }
            set
            {
                if (object.Equals(_CommunityProfileLayout, value))
                    return;
                _CommunityProfileLayout = value;
                OnPropertyChanged("CommunityProfileLayout");
            }
        }

        /// <summary>
        /// White 18-size heading of the share warning dialog. It is centred inside the orange
        /// BouncedTitleLayout.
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

        /// <summary>
        /// Orange 45-high band at the top of BouncedLayout that holds the dialog heading.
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

        /// <summary>
        /// First paragraph of the warning. The leading spaces act as a first-line indent, and its
        /// 30 top margin separates it from the orange heading.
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

        /// <summary>
        /// Middle paragraph. It has only side margins, so it sits directly under the first
        /// paragraph.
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

        /// <summary>
        /// Last paragraph. Its 30 bottom margin separates the text from the button row.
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

        /// <summary>
        /// Label styled as a 150 by 35 orange button, with a 10 right margin. Its tap runs
        /// ConfirmCommand. Its width and margin feed the minimum width computed for BouncedLayout.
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

        /// <summary>
        /// Second 150 by 35 orange button-label, with a 10 left margin. Its tap runs CancelCommand.
        /// Its sizes also feed BouncedLayout's minimum width.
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

        /// <summary>
        /// Centred horizontal row of the two buttons. Its horizontal padding of 15 on each side is
        /// the last term in the dialog's minimum width.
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

        /// <summary>
        /// White warning dialog centred over the page. Its visibility is bound to isBouncedLayout,
        /// and it is the last child of WholeGrid, so it draws above every other layer, including
        /// the dimming layer.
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

        /// <summary>
        /// Half-transparent #333333 layer that dims the page behind the dialog. Its visibility is
        /// bound to isAshesShadow, separately from the dialog's isBouncedLayout, so the page model
        /// has to set both flags to show or hide the dialog as a pair.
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

        /// <summary>
        /// 22 by 22 details icon in the left cell of the bottom bar. The bar cells have no
        /// recognizers; taps are caught by DetailsBox, which lies over them.
        /// </summary>
        private Image _HousingDetails;
        public Image HousingDetails
        {
            get { return _HousingDetails; }
            set
            {
                if (object.Equals(_HousingDetails, value))
                    return;
                _HousingDetails = value;
                OnPropertyChanged("HousingDetails");
            }
        }

        /// <summary>
        /// #ffb709 holder for the details icon, forming the left half of HImageAndLabelLayout.
        /// </summary>
        private StackLayout _HousingDetailsLayout;
        public StackLayout HousingDetailsLayout
        {
            get { return _HousingDetailsLayout; }
            set
            {
                if (object.Equals(_HousingDetailsLayout, value))
                    return;
                _HousingDetailsLayout = value;
                OnPropertyChanged("HousingDetailsLayout");
            }
        }

        /// <summary>
        /// White "房源详情" caption for the details cell.
        /// </summary>
        private Label _HousingDetailsLabel;
        public Label HousingDetailsLabel
        {
            get { return _HousingDetailsLabel; }
            set
            {
                if (object.Equals(_HousingDetailsLabel, value))
                    return;
                _HousingDetailsLabel = value;
                OnPropertyChanged("HousingDetailsLabel");
            }
        }

        /// <summary>
        /// #ffb709 holder for the details caption, forming the right half of HImageAndLabelLayout.
        /// </summary>
        private StackLayout _HousingDetailsLabelLayout;
        public StackLayout HousingDetailsLabelLayout
        {
            get { return _HousingDetailsLabelLayout; }
            set
            {
                if (object.Equals(_HousingDetailsLabelLayout, value))
                    return;
                _HousingDetailsLabelLayout = value;
                OnPropertyChanged("HousingDetailsLabelLayout");
            }
        }

        /// <summary>
        /// 49-high details cell of the bottom bar, made of the icon holder and the caption holder
        /// side by side. It is placed in column 0 of HousingDetailsAndShareAndPreview.
        /// </summary>
        private StackLayout _HImageAndLabelLayout;
        public StackLayout HImageAndLabelLayout
        {
            get { return _HImageAndLabelLayout; }
            set
            {
                if (object.Equals(_HImageAndLabelLayout, value))
                    return;
                _HImageAndLabelLayout = value;
                OnPropertyChanged("HImageAndLabelLayout");
            }
        }

        /// <summary>
        /// 22 by 22 share icon in the middle cell of the bottom bar. ShareBox, which lies over it,
        /// receives its taps.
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

        /// <summary>
        /// #ffa509 holder for the share icon. This darker orange sets the share cell apart from the
        /// #ffb709 cells on either side.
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

        /// <summary>
        /// White "分享" caption for the share cell.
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

        /// <summary>
        /// #ffa509 holder for the share caption.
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

        /// <summary>
        /// 49-high share cell, placed in column 1 of the bottom bar.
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

        /// <summary>
        /// 22 by 22 preview icon in the right cell of the bottom bar. PreviewBox, which lies over
        /// it, receives its taps.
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

        /// <summary>
        /// #ffb709 holder for the preview icon.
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

        /// <summary>
        /// White "预览" caption for the preview cell.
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

        /// <summary>
        /// #ffb709 holder for the preview caption.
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

        /// <summary>
        /// 49-high preview cell, placed at column 2 of the bottom bar.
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

        /// <summary>
        /// Bottom action bar with one fixed 49-high row holding the details, share and preview
        /// cells. It is the last child of pageLayout, below the ScrollView, so it stays at the
        /// bottom while the content scrolls.
        /// </summary>
        private Grid _HousingDetailsAndShareAndPreview;
        public Grid HousingDetailsAndShareAndPreview
        {
            get { return _HousingDetailsAndShareAndPreview; }
            set
            {
                if (object.Equals(_HousingDetailsAndShareAndPreview, value))
                    return;
                _HousingDetailsAndShareAndPreview = value;
                OnPropertyChanged("HousingDetailsAndShareAndPreview");
            }
        }

        /// <summary>
        /// Transparent 49-high tap target whose recognizer runs ShareCommand. It is the middle
        /// child of Share_Preview_Details, matching the share cell's position in the bar below.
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
        /// <summary>
        /// Transparent 49-high tap target whose recognizer runs PreviewCommand. It is the
        /// right-hand child of Share_Preview_Details, over the preview cell.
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
        /// <summary>
        /// Transparent 49-high tap target whose recognizer runs HImageAndLabelCommand. It is the
        /// left-hand child of Share_Preview_Details, over the details cell.
        /// </summary>
        private BoxView _DetailsBox;
        public BoxView DetailsBox
        {
            get { return _DetailsBox; }
            set
            {
                if (object.Equals(_DetailsBox, value))
                    return;
                _DetailsBox = value;
                OnPropertyChanged("DetailsBox");
            }
        }

        /// <summary>
        /// Horizontal 49-high strip of the three transparent tap targets. It is aligned to the End
        /// of WholeGrid's cell so it lies over the bottom bar, and it is added after pageLayout, so
        /// it is drawn on top and receives the taps.
        /// </summary>
        private StackLayout _Share_Preview_Details;
        public StackLayout Share_Preview_Details
        {
            get { return _Share_Preview_Details; }
            set
            {
                if (object.Equals(_Share_Preview_Details, value))
                    return;
                _Share_Preview_Details = value;
                OnPropertyChanged("Share_Preview_Details");
            }
        }

        /// <summary>
        /// First content block under the banner. It holds the title row and the area-and-tag row,
        /// with 15 of side padding.
        /// </summary>
        private StackLayout _FirstBlock;
        public StackLayout FirstBlock
        {
            get { return _FirstBlock; }
            set
            {
                if (object.Equals(_FirstBlock, value))
                    return;
                _FirstBlock = value;
                OnPropertyChanged("FirstBlock");
            }
        }

        /// <summary>
        /// Price block: the layered price grids between two 10-high transparent spacers. It has no
        /// side padding, so its grids run edge to edge.
        /// </summary>
        private StackLayout _SecondBlock;
        public StackLayout SecondBlock
        {
            get { return _SecondBlock; }
            set
            {
                if (object.Equals(_SecondBlock, value))
                    return;
                _SecondBlock = value;
                OnPropertyChanged("SecondBlock");
            }
        }

        /// <summary>
        /// Attribute block: the unit-price row, the two-column attribute grid and the tag row, with
        /// 15 of side padding and 10 on top.
        /// </summary>
        private StackLayout _ThirdBlock;
        public StackLayout ThirdBlock
        {
            get { return _ThirdBlock; }
            set
            {
                if (object.Equals(_ThirdBlock, value))
                    return;
                _ThirdBlock = value;
                OnPropertyChanged("ThirdBlock");
            }
        }

        private StackLayout _FourthBlock;
        public StackLayout FourthBlock
        {
            get { return _FourthBlock; }
            set
            {
                if (object.Equals(_FourthBlock, value))
                    return;
                _FourthBlock = value;
                OnPropertyChanged("FourthBlock");
            }
        }

        private StackLayout _FifthBlock;
        public StackLayout FifthBlock
        {
            get { return _FifthBlock; }
            set
            {
                if (object.Equals(_FifthBlock, value))
                    return;
                _FifthBlock = value;
                OnPropertyChanged("FifthBlock");
            }
        }

        /// <summary>
        /// Vertical content column, in order: banner, FirstBlock, SecondBlock, ThirdBlock,
        /// description, community row, with separator lines between them. It is the content of the
        /// inner ScrollView, and its tap runs WholeCommand.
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

        /// <summary>
        /// Width of the application's main page, read once in the constructor. The setter compares
        /// plain doubles, so storing the same width again raises no PropertyChanged. SetLayouts
        /// uses this value for BouncedLayout's width.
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

        /// <summary>
        /// Root grid and the page's Content. It has one star column and one auto row, and all of
        /// its layers share the same cell, so it works as an overlay stack rather than a table.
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

        private ScrollView _ScorllWholeLayout;
        public ScrollView ScorllWholeLayout
        {
            get { return _ScorllWholeLayout; }
            set
            {
                if (object.Equals(_ScorllWholeLayout, value))
                    return;
                _ScorllWholeLayout = value;
                OnPropertyChanged("ScorllWholeLayout");
            }
        }

        /// <summary>
        /// Typed view of BindingContext. The as-cast gives null when no context is set or the
        /// context is another type. The nameof(PageModel.X) uses below are evaluated at compile
        /// time, so they never touch this property at runtime.
        /// </summary>
        public MiniShopSecondHouseDetailsPageModel PageModel => BindingContext as MiniShopSecondHouseDetailsPageModel;

        /// <summary>
        /// The iOS branch clears Padding before the controls are built. ScreenW is read before
        /// SetLayouts because the dialog width is computed from it there.
        /// </summary>
        public MiniShopSecondHouseDetailsPage() : base()
        {
            NavigationPage.SetHasNavigationBar(this, false);
            if (Device.OS == TargetPlatform.iOS)
            {
                Padding = new Thickness(0, 0, 0, 0);
            }
            ScreenW = ((Page)Xamarin.Forms.Application.Current.MainPage).Width;
            BackgroundColor = Color.White;

            // InitCtrls must come first: SetLayouts only arranges the control properties and
            // private fields that InitCtrls creates, and reads ConfirmBtn's and CancelBtn's sizes.
            InitCtrls();

            SetLayouts();

            // WholeGrid is the root layer stack built by SetLayouts.
            Content = WholeGrid;
        }

        /// <summary>
        /// Image carousel at the top of the scrolling content. Its items come from BannerList, and
        /// its CurrentItemChanged event drives the "n/total" counter.
        /// </summary>
        Xamarin.Forms.CarouselView BannerView;
        /// <summary>
        /// Grid that layers the carousel, the fallback image and the counter in one cell.
        /// </summary>
        Grid BannerGrid;
        /// <summary>
        /// Left half of the counter, holding the one-based number of the current image. It is set
        /// in code by BannerView_ItemSelected, not through a binding.
        /// </summary>
        Label _currentLabel;
        /// <summary>
        /// Right half of the counter, bound to Total.
        /// </summary>
        public Label _totalLabel;//总
        /// <summary>
        /// Fallback banner image, shown according to isBannerDefault. It shares BannerGrid's cell
        /// with the carousel and is added after it, so when visible it is drawn over the carousel.
        /// </summary>
        public Image BannerDefault;

        /// <summary>
        /// Creates every control, sets its fixed styling and attaches its bindings and tap
        /// recognizers. It does not parent anything; SetLayouts does that, so this method must run
        /// first. Bindings are set by property name against each control's BindingContext, which is
        /// the page model once the page's context flows down.
        /// </summary>
        public void InitCtrls()
        {
            //返回箭头
            Return = new Image { Aspect = Aspect.AspectFit, HeightRequest = 22, WidthRequest = 22 };
            Return.Source = "returnPreviou.png";
            Return.HorizontalOptions = LayoutOptions.Start;
            Return.VerticalOptions = LayoutOptions.Center;
            //手势识别
            TapGestureRecognizer reTap = new TapGestureRecognizer();
            // Binding the command by name lets it resolve against the page model after the
            // BindingContext is set, without the page holding a reference to the command.
            reTap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(PageModel.ReturnCommand));
            Return.GestureRecognizers.Add(reTap);

            //标题
            Title = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(20, 0, 20, 0),
                FontSize = 18,
                Text = "示例房源",
                TextColor = Color.White,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                LineBreakMode = LineBreakMode.TailTruncation,
            };
            // This binding replaces the literal "示例房源" text once TitleNameText has a value.
            Title.SetBinding(Label.TextProperty, nameof(PageModel.TitleNameText));

            //设置图片，放到More里面需要的，点击后弹出编辑
            More = new Image { Aspect = Aspect.AspectFit, HeightRequest = 22, WidthRequest = 22 };
            More.Source = "more.png";
            More.HorizontalOptions = LayoutOptions.Start;
            More.VerticalOptions = LayoutOptions.Center;
            //手势识别
            TapGestureRecognizer moreTap = new TapGestureRecognizer();
            moreTap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(PageModel.MoreCommand));
            More.GestureRecognizers.Add(moreTap);

            //编辑按钮图片
            Edit = new Image();
            Edit.HorizontalOptions = LayoutOptions.End;
            Edit.VerticalOptions = LayoutOptions.Center;
            Edit.HeightRequest = 18;
            Edit.WidthRequest = 18;
            Edit.Source = "KAddeEdit.png";
            //编辑按钮文字
            EditLable = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                Text = "编辑",
                FontSize = 13,
                TextColor = Color.White,
            };
            //删除按钮图片
            Delete = new Image();
            Delete.HorizontalOptions = LayoutOptions.End;
            Delete.VerticalOptions = LayoutOptions.Center;
            Delete.HeightRequest = 18;
            Delete.WidthRequest = 18;
            Delete.Source = "KAddDelete.png";
            TapGestureRecognizer deleteTap = new TapGestureRecognizer();
            // The icon and the label each get their own recognizer, because one recognizer
            // instance cannot be attached to two views.
            deleteTap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(PageModel.DeleteCommand));
            Delete.GestureRecognizers.Add(deleteTap);
            //删除按钮文字
            DeleteLable = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                Text = "删除",
                FontSize = 13,
                TextColor = Color.White,
            };
            TapGestureRecognizer deleteLableTap = new TapGestureRecognizer();
            deleteLableTap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(PageModel.DeleteCommand));
            DeleteLable.GestureRecognizers.Add(deleteLableTap);
            //遮盖点击整个界面，再出发事件
            TransparentBoxViewTop = new BoxView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start,
                BackgroundColor = Color.Transparent
            };
            TapGestureRecognizer transparentBoxViewTopTap = new TapGestureRecognizer();
            transparentBoxViewTopTap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(PageModel.TransparentBoxViewCommand));
            TransparentBoxViewTop.GestureRecognizers.Add(transparentBoxViewTopTap);

            // 47 on iOS and 32 elsewhere. The strip height decides how far below the top of
            // WholeGrid the popup frame starts.
            if (Device.RuntimePlatform == Device.iOS)
            {
                TransparentBoxViewTop.HeightRequest = 47.0;
            }
            else
            {
                TransparentBoxViewTop.HeightRequest = 32.0;
            }
            //编辑按钮边框
            EditBackgroundImage = new Image
            {
                Aspect = Aspect.AspectFill,
                HeightRequest = 101,
                WidthRequest = 92,
                Source = "EditBackground.png",
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Start,
            };

            #region 绑图
            //轮播图片
            BannerView = new Xamarin.Forms.CarouselView
            {
                Margin = new Thickness(0, 0, 0, 5),
                HeightRequest = 230,
                ItemTemplate = new DataTemplate(() =>
                {
                    // Each carousel item is built from this template. The item's context is one
                    // Models.Banner, so the names below resolve against the banner object, not the
                    // page model.
                    Image image = new Image { Aspect = Aspect.AspectFill };
                    image.SetBinding(Image.SourceProperty, nameof(Models.Banner.ImageUrl));  //BrowserCommand移动到Tap里面了
                    TapGestureRecognizer tap = new TapGestureRecognizer();
                    // Binding the command to BrowserCommand on the banner itself lets each item
                    // supply its own handler.
                    tap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(Models.Banner.BrowserCommand));
                    // Binding(".") passes the whole banner item as the command parameter.
                    tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                    image.GestureRecognizers.Add(tap);

                    return image;
                }),
            };
            // Items come from BannerList. CurrentItemChanged is hooked up before Position is set, and
            // Position 0 starts on the first image.
            BannerView.SetBinding(Xamarin.Forms.ItemsView.ItemsSourceProperty, nameof(PageModel.BannerList));
            BannerView.CurrentItemChanged += BannerView_ItemSelected;

            BannerView.Position = 0;

            //轮播当前停留的图片
            _currentLabel = new Label
            {
                TextColor = Color.White,
                FontSize = 16,
            };
            //总轮播的图片
            _totalLabel = new Label
            {
                TextColor = Color.White,
                FontSize = 16,
            };
            // Total is bound, while the current number is set in code from CurrentItemChanged. The two
            // halves of "n/total" update by different paths.
            _totalLabel.SetBinding(Label.TextProperty, nameof(PageModel.Total));

            //默认图片（当没有网络下无法加载出图片）
            BannerDefault = new Image
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0, 0, 0, 5),
                HeightRequest = 230,
                Aspect = Aspect.AspectFill,
                Source = "defaultDetail.png",
            };
            // When isBannerDefault is true, this image covers the carousel, for example when the
            // remote images cannot be shown.
            BannerDefault.SetBinding(VisualElement.IsVisibleProperty, nameof(PageModel.isBannerDefault));

            //标题
            TitleName = new Label  //住宅布局里面  座号
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                FontSize = 15,
                TextColor = Color.FromHex("#333333")
            };
            TitleName.SetBinding(Label.TextProperty, nameof(PageModel.TitleNameText)); //住宅布局里面 文字

            //这是关于标题面积的信息域x平米
            TitleName_Area = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                FontSize = 13,
                TextColor = Color.FromHex("#afafaf")
            };
            TitleName_Area.SetBinding(Label.TextProperty, nameof(PageModel.TitleName_AreaText));

            //住宅标签
            ResidentialLable = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.White,
                TextColor = Color.FromHex("#16d998"),
                FontSize = 11,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            ResidentialLable.SetBinding(Label.TextProperty, nameof(PageModel.ResidentialLableText));
            // Text and colour are bound separately, so the tag's wording and its colour can change
            // independently.
            ResidentialLable.SetBinding(Label.TextColorProperty, nameof(PageModel.ResidentialLableColorText));

            #region 标价
            //标价
            Price = new Label
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                FontSize = 13,
                TextColor = Color.FromHex("#ff1a09"),
            };
            Price.SetBinding(Label.TextProperty, nameof(PageModel.PriceText));

            //从详情进来用它
            Prices = new Label
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                FontSize = 13,
                TextColor = Color.FromHex("#ff1a09"),
            };
            // The second price label has to repeat the binding, since it is a separate instance
            // placed in the other grid.
            Prices.SetBinding(Label.TextProperty, nameof(PageModel.PriceText));
            #endregion


            #region 房
            //房
            Room = new Label
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                FontSize = 13,
                TextColor = Color.FromHex("#ff1a09"),
            };
            Room.SetBinding(Label.TextProperty, nameof(PageModel.RoomText));
            #endregion
            #region 面积
            //面积
            Area = new Label
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                FontSize = 13,
                TextColor = Color.FromHex("#ff1a09"),
            };
            Area.SetBinding(Label.TextProperty, nameof(PageModel.AreaText));

            //面积（没有标价时用的）
            Areas = new Label
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                FontSize = 13,
                TextColor = Color.FromHex("#ff1a09"),
            };
            Areas.SetBinding(Label.TextProperty, nameof(PageModel.AreaText));
            #endregion

            #region 单价
            UnitPrice = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                FontSize = 13,
                Text = "单价:",
                TextColor = Color.FromHex("#afafaf")
            };
            //单价数字
            UnitPriceNumber = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                FontSize = 13,
                TextColor = Color.FromHex("#ff1a09")
            };
            UnitPriceNumber.SetBinding(Label.TextProperty, nameof(PageModel.UnitPriceNumberText));

            Calculator = new Image  //计算器图片，应为去掉了手电筒
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start,
                Aspect = Aspect.AspectFit,
                HeightRequest = 22,
                WidthRequest = 22,
                Source = "KAddcalculator.png"
            };
            TapGestureRecognizer calculatorTap = new TapGestureRecognizer();
            calculatorTap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(PageModel.GoCalculatorPageCommand));
            Calculator.GestureRecognizers.Add(calculatorTap);
            #endregion

            #region 物业类型
            //物业类型
            PropertyType = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                FontSize = 13,
                Text = "物业类型:",
                TextColor = Color.FromHex("#afafaf")
            };
            //类型
            PropertyTypeName = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                FontSize = 13,
                TextColor = Color.FromHex("#333333")
            };
            PropertyTypeName.SetBinding(Label.TextProperty, nameof(PageModel.PropertyTypeNameText));
            #endregion


            #region 装修
            //装修
            Decorate = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                FontSize = 13,
                Text = "装修:",
                TextColor = Color.FromHex("#afafaf")
            };
            // The binding overrides the "装修:" literal as soon as DecorateText supplies a value;
            // Floor and PropertyRights below have no such binding and keep their literals.
            Decorate.SetBinding(Label.TextProperty, nameof(PageModel.DecorateText));
            //名字
            DecorateName = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                FontSize = 13,
                TextColor = Color.FromHex("#333333")
            };
            DecorateName.SetBinding(Label.TextProperty, nameof(PageModel.DecorateNameText));
            #endregion

            #region 建筑类型
            //建筑类型
            BuildType = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                FontSize = 13,
                Text = "建筑类型:",
                TextColor = Color.FromHex("#afafaf")
            };
            BuildType.SetBinding(Label.TextProperty, nameof(PageModel.BuildTypeText));
            //名字
            BuildTypeName = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                FontSize = 13,
                TextColor = Color.FromHex("#333333")
            };
            BuildTypeName.SetBinding(Label.TextProperty, nameof(PageModel.BuildTypeNameText));
            #endregion

            #region 朝向
            //朝向
            Toward = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                FontSize = 13,
                Text = "朝向:",
                TextColor = Color.FromHex("#afafaf")
            };
            Toward.SetBinding(Label.TextProperty, nameof(PageModel.TowardText));
            //名字
            TowardName = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                FontSize = 13,
                TextColor = Color.FromHex("#333333")
            };
            TowardName.SetBinding(Label.TextProperty, nameof(PageModel.TowardNameText));
            #endregion

            #region 楼层
            //楼层
            Floor = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                FontSize = 13,
                Text = "楼层:",
                TextColor = Color.FromHex("#afafaf")
            };
            //名字
            FloorName = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                FontSize = 13,
                TextColor = Color.FromHex("#333333")
            };
            FloorName.SetBinding(Label.TextProperty, nameof(PageModel.FloorNameText));
            #endregion



            #region 产权年限
            //产权年限
            PropertyRights = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                FontSize = 13,
                Text = "产权年限:",
                TextColor = Color.FromHex("#afafaf")
            };
            //名字
            PropertyRightsName = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                FontSize = 13,
                TextColor = Color.FromHex("#333333")
            };
            PropertyRightsName.SetBinding(Label.TextProperty, nameof(PageModel.PropertyRightsNameText));
            #endregion

            #region 块标签
            //地铁近
            SubwayNearLable = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.White,
                TextColor = Color.FromHex("#9f7be7"),
                FontSize = 11,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            SubwayNearLable.SetBinding(Label.TextProperty, nameof(PageModel.SubwayNearLableText));
            // Each tag label, its inner box and its border box all bind the same flag. Hiding only
            // the label would leave an empty orange or purple frame.
            SubwayNearLable.SetBinding(VisualElement.IsVisibleProperty, nameof(PageModel.IsVisibleSubwayNearLable));

            //有车位
            CarportLable = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.White,
                TextColor = Color.FromHex("#50b241"),
                FontSize = 11,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            CarportLable.SetBinding(Label.TextProperty, nameof(PageModel.CarportLableText));
            CarportLable.SetBinding(VisualElement.IsVisibleProperty, nameof(PageModel.IsVisibleCarportLable));

            //有学位
            SchoolNearLable = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.White,
                TextColor = Color.FromHex("#ffa509"),
                FontSize = 11,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            SchoolNearLable.SetBinding(Label.TextProperty, nameof(PageModel.SchoolNearLableText));
            SchoolNearLable.SetBinding(VisualElement.IsVisibleProperty, nameof(PageModel.IsVisibleSchoolNearLable));

            //第四个标签
            FourthLabel = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.White,
                TextColor = Color.FromHex("#ffa509"),
                FontSize = 11,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            FourthLabel.SetBinding(Label.TextProperty, nameof(PageModel.FourthLabelText));
            FourthLabel.SetBinding(VisualElement.IsVisibleProperty, nameof(PageModel.IsVisibleFourthLabel));
            #endregion

            #region 描述
            //房源描述
            PropertyDescription = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 13,
                Text = "房源描述",
                TextColor = Color.FromHex("#333333")
            };
            //描述详情
            PropertyDescriptionContext = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                FontSize = 13,
                TextColor = Color.FromHex("#afafaf")
            };
            // Visibility and text are bound independently, so the text may already be filled while
            // isDescription keeps it hidden.
            PropertyDescriptionContext.SetBinding(VisualElement.IsVisibleProperty, nameof(PageModel.isDescription));
            PropertyDescriptionContext.SetBinding(Label.TextProperty, nameof(PageModel.PropertyDescriptionContextText));

            // Created hidden and given no binding or tap here, so it does not appear unless code
            // outside this method changes IsVisible.
            AllContext = new Image  //全部字面的向下图片
            {
                IsVisible = false,
                Aspect = Aspect.AspectFit,
                HeightRequest = 22,
                WidthRequest = 22,
                Source = "pullImgV.png",
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
            };
            #endregion

            #region 小区概况
            //小区概况
            CommunityProfile = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 13,
                Text = "小区概况",
                TextColor = Color.FromHex("#333333")
            };
            TapGestureRecognizer communityProfileTap = new TapGestureRecognizer();
            communityProfileTap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(PageModel.CommunityProfileCommand));
            CommunityProfile.GestureRecognizers.Add(communityProfileTap);

            //下一页面跳转（文字）
            GoCommunityProfile = new Image
            {
                Aspect = Aspect.AspectFit,
                HeightRequest = 18,
                WidthRequest = 18,
                Source = "nextPage.png",
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
            };
            TapGestureRecognizer goCommunityProfileTap = new TapGestureRecognizer();
            goCommunityProfileTap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(PageModel.CommunityProfileCommand));
            GoCommunityProfile.GestureRecognizers.Add(goCommunityProfileTap);
            #endregion

            #region 第二个页面
            //隐私风险提示  
            BouncedTitle = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Text = "隐私泄露风险提示",
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 18,
                TextColor = Color.White
            };
            MessageOne = new Label  //您正在使用分享功能,请确认您分享的房源的图片中不包括业主资料等重要信息;
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(10.0, 30.0, 10.0, 0.0),
                Text = "         您正在使用分享功能,请确认您分享的房源的图片中不包括业主资料等重要信息;",
                FontSize = 15,
                TextColor = COLOR_BLACK_FONTSIZE
            };
            MessageTwo = new Label  //如有请在SIS内将此类资料图片移入【业主资料】中,方可分享;
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(10.0, 0.0, 10.0, 0.0),
                Text = "         如有请在SIS内将此类资料图片移入【业主资料】中,方可分享;",
                FontSize = 15,
                TextColor = COLOR_BLACK_FONTSIZE
            };
            MessageThree = new Label  //根据《中华人民共和国刑法》,泄露公民个人信息将被追究刑事责任!
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(10.0, 0.0, 10.0, 30.0),
                Text = "         根据《中华人民共和国刑法》,泄露公民个人信息将被追究刑事责任!",
                FontSize = 15,
                TextColor = COLOR_BLACK_FONTSIZE
            };
            // A Label, not a Button, is used here, so the tap comes from a TapGestureRecognizer
            // and the orange background and centred text are set directly on the label.
            ConfirmBtn = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                HeightRequest = 35.0,
                WidthRequest = 150.0,
                Text = "我已确认",
                Margin = new Thickness(0, 0, 10, 0),
                BackgroundColor = Color.FromHex("#ffa509"),
                FontSize = 16,
                TextColor = Color.FromHex("#ffffff"),
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
            };
            // ConfirmCommand is bound by name like the other commands, so the dialog buttons do
            // nothing until the page model is the BindingContext.
            TapGestureRecognizer ConfirmTap = new TapGestureRecognizer();
            ConfirmTap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(PageModel.ConfirmCommand));
            ConfirmBtn.GestureRecognizers.Add(ConfirmTap);

            CancelBtn = new Label
            {
                HorizontalOptions = LayoutOptions.End,
                HeightRequest = 35.0,
                WidthRequest = 150.0,
                Text = "返回检查",
                Margin = new Thickness(10, 0, 0, 0),
                BackgroundColor = Color.FromHex("#ffa509"),
                FontSize = 16,
                TextColor = Color.FromHex("#ffffff"),
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
            };
            TapGestureRecognizer CancelTap = new TapGestureRecognizer();
            CancelTap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(PageModel.CancelCommand));
            CancelBtn.GestureRecognizers.Add(CancelTap);
            #endregion

            #region 房屋详情和分享和预览的按钮
            //房源详情的字儿
            HousingDetails = new Image
            {
                HeightRequest = 22,
                WidthRequest = 22,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                Source = "details.png"
            };

            // Caption placed to the right of the details icon. Start alignment puts the text at
            // the left edge of its holder, next to the icon.
            HousingDetailsLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                FontSize = 14,
                Text = "房源详情",
                TextColor = Color.White
            };

            //分享的字儿
            Share = new Image
            {
                HeightRequest = 22,
                WidthRequest = 22,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                Source = "share.png"
            };
            ShareLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                Text = "分享",
                FontSize = 14,
                TextColor = Color.White
            };

            //预览的字儿
            Preview = new Image
            {
                HeightRequest = 22,
                WidthRequest = 22,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                Source = "preview.png"
            };
            PreviewLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                FontSize = 14,
                Text = "预览",
                TextColor = Color.White
            };

            //分享的按钮
            ShareBox = new BoxView
            {
                HeightRequest = 49.0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.End,
                BackgroundColor = Color.Transparent
            };
            TapGestureRecognizer shareBoxTap = new TapGestureRecognizer();
            shareBoxTap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(PageModel.ShareCommand));
            ShareBox.GestureRecognizers.Add(shareBoxTap);

            //预览的按钮
            PreviewBox = new BoxView
            {
                HeightRequest = 49.0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.End,
                BackgroundColor = Color.Transparent
            };
            TapGestureRecognizer previewBoxTap = new TapGestureRecognizer();
            previewBoxTap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(PageModel.PreviewCommand));
            PreviewBox.GestureRecognizers.Add(previewBoxTap);

            //房源详情的按钮
            DetailsBox = new BoxView
            {
                HeightRequest = 49.0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.End,
                BackgroundColor = Color.Transparent
            };
            // The details target runs HImageAndLabelCommand, while the share and preview targets
            // run ShareCommand and PreviewCommand.
            TapGestureRecognizer detailsBoxBoxTap = new TapGestureRecognizer();
            detailsBoxBoxTap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(PageModel.HImageAndLabelCommand));
            DetailsBox.GestureRecognizers.Add(detailsBoxBoxTap);
            #endregion
            #endregion
        }

        /// <summary>
        /// Runs whenever the carousel's current item changes. It skips the update while no page
        /// model is attached, so the counter is not written before binding. Position is zero-based:
        /// the third image has Position 2 and shows "3". The same text is copied into the page
        /// model's currentText.
        /// </summary>
        private void BannerView_ItemSelected(object sender, CurrentItemChangedEventArgs e)
        {
            if (this.PageModel != null)
            {
                _currentLabel.Text = $"{BannerView.Position + 1}";
                PageModel.currentText = this._currentLabel.Text;
            }
        }

        /// <summary>
        /// Builds the visual tree from the controls made in InitCtrls: navigation bar, scrolling
        /// content column and bottom bar in pageLayout, and then the overlay layers in WholeGrid.
        /// Later children in the same grid cell are drawn above earlier ones, which is what puts
        /// the popups, the tap targets and the dialog in front of the content.
        /// </summary>
        public void SetLayouts()
        {
            ScorllWholeLayout = new ScrollView { Padding = new Thickness(0, 0, 0, 0) };
            WholeGrid = new Grid { Padding = new Thickness(0, 0, 0, 0), ColumnSpacing = 0, RowSpacing = 0, HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand };
            ScorllWholeLayout.Content = WholeGrid;
            // One star column plus one auto row; the layers are all added to the same cell at the
            // end of this method.
            this.WholeGrid.ColumnDefinitions.Add(
                new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
            this.WholeGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            // Spacing 0 means separators from CreateLine sit directly between the blocks with no
            // extra gaps.
            WholeLayout = new StackLayout { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand, Padding = new Thickness(0, 0, 0, 0), Spacing = 0 };
            TapGestureRecognizer wholeTap = new TapGestureRecognizer();
            wholeTap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(PageModel.WholeCommand));
            WholeLayout.GestureRecognizers.Add(wholeTap);

            NavigationBar = new StackLayout { BackgroundColor = Color.FromHex("#ffa509"), HorizontalOptions = LayoutOptions.FillAndExpand, HeightRequest = 44, Spacing = 0, Orientation = StackOrientation.Horizontal };

            NavigationBar.Children.Add(Return);
            NavigationBar.Children.Add(Title);
            NavigationBar.Children.Add(More);

            // iOS gets 20 of padding on top; Android instead gets 5 at the bottom. Both sides get
            // 15 horizontally.
            if (Device.RuntimePlatform == Device.iOS)
            {
                NavigationBar.Padding = new Thickness(15, 20, 15, 0);
            }
            else
            {
                //Device.Android:
                NavigationBar.Padding = new Thickness(15, 0, 15, 5);
            }

            /***********************************************/
            //修改/删除按钮布局（在弹窗里面）
            EditLayout = new StackLayout { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.Center, Padding = new Thickness(10, 0, 10, 0), BackgroundColor = Color.FromHex("#ffa509"), Spacing = 15, HeightRequest = 40, Orientation = StackOrientation.Horizontal };
            EditLayout.Children.Add(Edit);
            EditLayout.Children.Add(EditLable);
            TapGestureRecognizer goEditTap = new TapGestureRecognizer();
            goEditTap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(PageModel.GoEditCommand));
            EditLayout.GestureRecognizers.Add(goEditTap);

            DeleteLayout = new StackLayout { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.Center, Padding = new Thickness(10, 0, 10, 0), BackgroundColor = Color.FromHex("#ffa509"), Spacing = 15, HeightRequest = 40, Orientation = StackOrientation.Horizontal };
            DeleteLayout.Children.Add(Delete);
            DeleteLayout.Children.Add(DeleteLable);

            //弹窗布局（上面有编辑图片，下面有删除图片）
            Edit_Delete_Layout = new StackLayout { HorizontalOptions = LayoutOptions.End, VerticalOptions = LayoutOptions.Start, Padding = new Thickness(0, 11, 5, 0), Spacing = 0, WidthRequest = 80, HeightRequest = 81 };
            Edit_Delete_Layout.Children.Add(EditLayout);
            // CreateWhiteLine returns a new BoxView each time, giving a white divider indented 10
            // on the left between the edit and delete rows.
            Edit_Delete_Layout.Children.Add(CreateWhiteLine());
            Edit_Delete_Layout.Children.Add(DeleteLayout);

            //编辑按钮弹窗里面的图片
            Edit_Delete_Grid = new Grid { Padding = new Thickness(0, 0, 0, 0), ColumnSpacing = 0, RowSpacing = 0, HorizontalOptions = LayoutOptions.Fill, VerticalOptions = LayoutOptions.Fill };

            //这两个是关于点击编辑后出现的分块
            Edit_Delete_Grid.ColumnDefinitions.Add(
             new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
            Edit_Delete_Grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            // Both children go to column 0, row 1, the same cell. The frame image is added first
            // so the rows lie on top of it.
            Edit_Delete_Grid.Children.Add(EditBackgroundImage, 0, 1);
            Edit_Delete_Grid.Children.Add(Edit_Delete_Layout, 0, 1);

            Edit_Delete_Layouts = new StackLayout { HorizontalOptions = LayoutOptions.End, VerticalOptions = LayoutOptions.Start, BackgroundColor = Color.Transparent, Padding = new Thickness(0, 0, 0, 0), Spacing = 0 };

            Edit_Delete_Layouts.Children.Add(TransparentBoxViewTop);
            Edit_Delete_Layouts.Children.Add(Edit_Delete_Grid);

            // The whole popup, including the transparent strip above it, appears and disappears
            // with Edit_Delete_IsVisible.
            Edit_Delete_Layouts.SetBinding(VisualElement.IsVisibleProperty, nameof(PageModel.Edit_Delete_IsVisible));


            //图片几寸页面右下角
            StackLayout NumberofLayout = new StackLayout
            {
                Margin = new Thickness(0, 0, 6, 6),
                VerticalOptions = LayoutOptions.EndAndExpand,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                BackgroundColor = Color.Transparent,
                Orientation = StackOrientation.Horizontal
            };
            {
                NumberofLayout.Children.Add(_currentLabel);
                NumberofLayout.Children.Add(new Label { Text = "/", TextColor = Color.White, FontSize = 16 });
                NumberofLayout.Children.Add(_totalLabel);
            };
            // The counter is hidden or shown as a unit by isnumber, independently of the fallback
            // image.
            NumberofLayout.SetBinding(VisualElement.IsVisibleProperty, nameof(PageModel.isnumber));

            BannerGrid = new Grid { RowSpacing = 0 };

            // Carousel first, fallback image second and counter last, so the counter stays visible
            // above whichever image layer is showing.
            BannerGrid.Children.Add(BannerView, 0, 0);
            BannerGrid.Children.Add(BannerDefault, 0, 0);
            BannerGrid.Children.Add(NumberofLayout, 0, 0);

            // A tap on the banner area runs TransparentBoxViewCommand, the same command as the
            // strip above the popup.
            TapGestureRecognizer transparentBoxViewTap = new TapGestureRecognizer();
            transparentBoxViewTap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(PageModel.TransparentBoxViewCommand));
            BannerGrid.GestureRecognizers.Add(transparentBoxViewTap);

            WholeLayout.Children.Add(BannerGrid); //view

            /* 关于标题面积的信息域 */
            FirstBlock = new StackLayout { HorizontalOptions = LayoutOptions.FillAndExpand, Spacing = 0, Padding = new Thickness(15, 0, 15, 0) };
            //住宅布局:标题，住宅标签,关于标题面积的信息域
            TitleNameLayout = new StackLayout { BackgroundColor = Color.White, Padding = new Thickness(0, 10, 0, 0), HorizontalOptions = LayoutOptions.FillAndExpand, Spacing = 0, Orientation = StackOrientation.Horizontal };
            TitleNameLayout.Children.Add(TitleName);

            FirstBlock.Children.Add(TitleNameLayout);//  标题

            // The white inner box and the coloured outer box together fake a border: the outer
            // box's background shows only in its 0.5 padding.
            ResidentialLableLayout = new StackLayout { Padding = new Thickness(3, 0, 3, 0), Spacing = 0, BackgroundColor = Color.White, HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand };
            ResidentialLableLayout.Children.Add(ResidentialLable);

            ResidentialLableLine = new StackLayout { Padding = new Thickness(0.5, 0.5, 0.5, 0.5), Spacing = 0, HorizontalOptions = LayoutOptions.Start, VerticalOptions = LayoutOptions.Center };
            ResidentialLableLine.Children.Add(ResidentialLableLayout);
            ResidentialLableLine.SetBinding(VisualElement.BackgroundColorProperty, nameof(PageModel.ResidentialLableLineColor));

            TitleName_Area_Residential_Layout = new StackLayout { Padding = new Thickness(0, 10, 0, 10), Spacing = 5, HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.Start, Orientation = StackOrientation.Horizontal };
            TitleName_Area_Residential_Layout.Children.Add(TitleName_Area);
            TitleName_Area_Residential_Layout.Children.Add(ResidentialLableLine);
            FirstBlock.Children.Add(TitleName_Area_Residential_Layout);//关于标题面积的信息域
            WholeLayout.Children.Add(FirstBlock);
            // CreateLine makes a fresh BoxView each call, because a view can have only one parent;
            // reusing one separator instance would move it instead of adding a second line.
            WholeLayout.Children.Add(CreateLine());

            /* 面积的金额 */
            SecondBlock = new StackLayout { HorizontalOptions = LayoutOptions.FillAndExpand, Spacing = 0, Padding = new Thickness(0, 0, 0, 0) };

            //标价
            PriceLayout = new StackLayout { BackgroundColor = Color.White, HorizontalOptions = LayoutOptions.FillAndExpand };
            PriceLayout.Children.Add(Price);
            //关于详情的标价
            PriceLayouts = new StackLayout { BackgroundColor = Color.White, HorizontalOptions = LayoutOptions.FillAndExpand };
            PriceLayouts.Children.Add(Prices);

            //房
            RoomLayout = new StackLayout { BackgroundColor = Color.White, HorizontalOptions = LayoutOptions.FillAndExpand };
            RoomLayout.Children.Add(Room);

            //面积
            AreaLayout = new StackLayout { BackgroundColor = Color.White, HorizontalOptions = LayoutOptions.FillAndExpand };
            AreaLayout.Children.Add(Area);

            //面积(细分条件一)
            AreaLayouts = new StackLayout { BackgroundColor = Color.White, HorizontalOptions = LayoutOptions.FillAndExpand };
            AreaLayouts.Children.Add(Areas);
            Price_Room_Area_Layout = new Grid
            {
                BackgroundColor = Color.FromHex("#d5d5d5"),
                ColumnSpacing = 1,
                Padding = new Thickness(0, 0, 0, 0),
                RowSpacing = 0
            };
            // Three equal star columns give the price, room and area cells a third of the width
            // each, with the 1-unit grey gaps between them.
            for (int i = 0; i < 3; i++)
            {
                Price_Room_Area_Layout.ColumnDefinitions.Add(
               new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
            }
            Price_Room_Area_Layout.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            // Children.Add takes view, column, row: the cells go to row 1 in columns 0, 1 and 2.
            Price_Room_Area_Layout.Children.Add(PriceLayouts, 0, 1);
            Price_Room_Area_Layout.Children.Add(RoomLayout, 1, 1);
            Price_Room_Area_Layout.Children.Add(AreaLayouts, 2, 1);

            //关于详情的标价和面积
            Price_Room_Area_Layouts = new Grid
            {
                BackgroundColor = Color.FromHex("#d5d5d5"),
                ColumnSpacing = 1,
                Padding = new Thickness(0, 0, 0, 0),
                RowSpacing = 0
            };
            // Two equal star columns for the price-and-area variant.
            for (int i = 0; i < 2; i++)
            {
                Price_Room_Area_Layouts.ColumnDefinitions.Add(
               new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
            }
            Price_Room_Area_Layouts.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            Price_Room_Area_Layouts.Children.Add(PriceLayout, 0, 1);
            Price_Room_Area_Layouts.Children.Add(AreaLayout, 1, 1);
            Price_Room_Area_Layouts.SetBinding(VisualElement.IsVisibleProperty, nameof(PageModel.isPrice_Room_Area_Layouts));


            Price_Room_Area_Grid = new Grid
            {
                BackgroundColor = Color.Transparent,
                ColumnSpacing = 0,
                Padding = new Thickness(0, 0, 0, 0),
                RowSpacing = 0
            };
            Price_Room_Area_Grid.ColumnDefinitions.Add(
             new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
            Price_Room_Area_Grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            Price_Room_Area_Grid.Children.Add(Price_Room_Area_Layout, 0, 1);
            // Added after the three-column grid into the same cell, so the two-column grid is
            // drawn on top when isPrice_Room_Area_Layouts makes it visible.
            Price_Room_Area_Grid.Children.Add(Price_Room_Area_Layouts, 0, 1);

            TopWhiteCover = new StackLayout
            {
                Spacing = 0,
                Padding = new Thickness(0, 0, 0, 0),
                BackgroundColor = Color.Transparent,
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 10
            };
            BottomWhiteCover = new StackLayout
            {
                Spacing = 0,
                Padding = new Thickness(0, 0, 0, 0),
                BackgroundColor = Color.Transparent,
                VerticalOptions = LayoutOptions.EndAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 10
            };
            SecondBlock.Children.Add(TopWhiteCover);
            SecondBlock.Children.Add(Price_Room_Area_Grid);
            SecondBlock.Children.Add(BottomWhiteCover);
            WholeLayout.Children.Add(SecondBlock);
            //添加线
            WholeLayout.Children.Add(CreateLine());
            // Two separators are added in a row here, while other blocks get one.
            WholeLayout.Children.Add(CreateLine());

            /* 块一 */
            ThirdBlock = new StackLayout { HorizontalOptions = LayoutOptions.FillAndExpand, Spacing = 0, Padding = new Thickness(15, 10, 15, 0) };

            BlockGrid = new Grid { Padding = new Thickness(0, 0, 0, 0), ColumnSpacing = 0 };
            BlockGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            //这是关于人民币的标价
            UnitPriceLayout = new StackLayout { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.Start, Padding = new Thickness(0, 0, 0, 0), Spacing = 5, Orientation = StackOrientation.Horizontal };
            UnitPriceLayout.Children.Add(UnitPrice);
            UnitPriceLayout.Children.Add(UnitPriceNumber);
            UnitPriceLayout.Children.Add(Calculator);

            ThirdBlock.Children.Add(UnitPriceLayout);

            /*物业类型*/
            PropertyLayout = new StackLayout { HorizontalOptions = LayoutOptions.Start, VerticalOptions = LayoutOptions.Center, Padding = new Thickness(0, 0, 0, 0), Spacing = 5, Orientation = StackOrientation.Horizontal };
            PropertyLayout.Children.Add(PropertyType);
            PropertyLayout.Children.Add(PropertyTypeName);
            /*装修*/
            DecorateLayout = new StackLayout { HorizontalOptions = LayoutOptions.Start, VerticalOptions = LayoutOptions.Center, Padding = new Thickness(40, 0, 0, 0), Spacing = 5, Orientation = StackOrientation.Horizontal };
            DecorateLayout.Children.Add(Decorate);
            DecorateLayout.Children.Add(DecorateName);
            /*建筑类型*/
            BuildTypeLayout = new StackLayout { HorizontalOptions = LayoutOptions.Start, VerticalOptions = LayoutOptions.Center, Padding = new Thickness(0, 0, 0, 0), Spacing = 5, Orientation = StackOrientation.Horizontal };
            BuildTypeLayout.Children.Add(BuildType);
            BuildTypeLayout.Children.Add(BuildTypeName);
            /*朝向*/
            TowardLayout = new StackLayout { HorizontalOptions = LayoutOptions.Start, VerticalOptions = LayoutOptions.Center, Padding = new Thickness(40, 0, 0, 0), Spacing = 5, Orientation = StackOrientation.Horizontal };
            TowardLayout.Children.Add(Toward);
            TowardLayout.Children.Add(TowardName);
            /*楼层*/
            FloorLayout = new StackLayout { HorizontalOptions = LayoutOptions.Start, VerticalOptions = LayoutOptions.Center, Padding = new Thickness(40, 0, 0, 0), Spacing = 5, Orientation = StackOrientation.Horizontal };
            FloorLayout.Children.Add(Floor);
            FloorLayout.Children.Add(FloorName);
            /*产权年限*/
            PropertyRightsLayout = new StackLayout { HorizontalOptions = LayoutOptions.Start, VerticalOptions = LayoutOptions.Center, Padding = new Thickness(0, 0, 0, 0), Spacing = 5, Orientation = StackOrientation.Horizontal };
            PropertyRightsLayout.Children.Add(PropertyRights);
            PropertyRightsLayout.Children.Add(PropertyRightsName);

            /*左列*/
            StackLayout Left = new StackLayout { Spacing = 13, HorizontalOptions = LayoutOptions.Start, VerticalOptions = LayoutOptions.Fill };
            Left.Children.Add(PropertyLayout);
            Left.Children.Add(BuildTypeLayout);
            Left.Children.Add(PropertyRightsLayout);

            /*右列*/
            StackLayout Right = new StackLayout { Spacing = 13, HorizontalOptions = LayoutOptions.End, VerticalOptions = LayoutOptions.Fill };
            Right.Children.Add(DecorateLayout);
            Right.Children.Add(TowardLayout);
            Right.Children.Add(FloorLayout);

            // Left goes in column 0 and Right in column 1, both in row 1.
            BlockGrid.Children.Add(Left, 0, 1);
            BlockGrid.Children.Add(Right, 1, 1);
            ThirdBlock.Children.Add(BlockGrid);

            /*地铁近、有学位、有车位、学位*/
            //地铁近
            SubwayNearLableLayout = new StackLayout
            {
                BackgroundColor = Color.White,
                Padding = new Thickness(3, 0, 3, 0),
                Spacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            SubwayNearLableLayout.Children.Add(SubwayNearLable);
            SubwayNearLableLayout.SetBinding(VisualElement.IsVisibleProperty, nameof(PageModel.IsVisibleSubwayNearLable));

            // The border colour is fixed here at #9f7be7, matching SubwayNearLable's text colour,
            // unlike the residential tag's border, which is bound.
            SubwayNearLableLine = new StackLayout
            {
                BackgroundColor = Color.FromHex("#9f7be7"),
                Padding = new Thickness(0.5, 0.5, 0.5, 0.5),
                Spacing = 0,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center
            };
            SubwayNearLableLine.Children.Add(SubwayNearLableLayout);
            SubwayNearLableLine.SetBinding(VisualElement.IsVisibleProperty, nameof(PageModel.IsVisibleSubwayNearLable));
            //有车位
            CarportLableLayout = new StackLayout
            {
                BackgroundColor = Color.White,
                Padding = new Thickness(3, 0, 3, 0),
                Spacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            CarportLableLayout.Children.Add(CarportLable);
            CarportLableLayout.SetBinding(VisualElement.IsVisibleProperty, nameof(PageModel.IsVisibleCarportLable));

            CarportLableLine = new StackLayout
            {
                BackgroundColor = Color.FromHex("#50b241"),
                Padding = new Thickness(0.5, 0.5, 0.5, 0.5),
                Spacing = 0,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center
            };
            CarportLableLine.Children.Add(CarportLableLayout);
            CarportLableLine.SetBinding(VisualElement.IsVisibleProperty, nameof(PageModel.IsVisibleCarportLable));
            //有学位
            SchoolNearLableLayout = new StackLayout
            {
                BackgroundColor = Color.White,
                Padding = new Thickness(3, 0, 3, 0),
                Spacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            SchoolNearLableLayout.Children.Add(SchoolNearLable);
            SchoolNearLableLayout.SetBinding(VisualElement.IsVisibleProperty, nameof(PageModel.IsVisibleSchoolNearLable));

            SchoolNearLableLine = new StackLayout
            {
                BackgroundColor = Color.FromHex("#ffa509"),
                Padding = new Thickness(0.5, 0.5, 0.5, 0.5),
                Spacing = 0,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center
            };
            SchoolNearLableLine.Children.Add(SchoolNearLableLayout);
            SchoolNearLableLine.SetBinding(VisualElement.IsVisibleProperty, nameof(PageModel.IsVisibleSchoolNearLable));
            //第四个标签
            FourthLabelLayout = new StackLayout
            {
                BackgroundColor = Color.White,
                Padding = new Thickness(3, 0, 3, 0),
                Spacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            FourthLabelLayout.Children.Add(FourthLabel);
            FourthLabelLayout.SetBinding(VisualElement.IsVisibleProperty, nameof(PageModel.IsVisibleFourthLabel));

            FourthLabelLine = new StackLayout
            {
                BackgroundColor = Color.FromHex("#ffa509"),
                Padding = new Thickness(0.5, 0.5, 0.5, 0.5),
                Spacing = 0,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center
            };
            FourthLabelLine.Children.Add(FourthLabelLayout);
            FourthLabelLine.SetBinding(VisualElement.IsVisibleProperty, nameof(PageModel.IsVisibleFourthLabel));

            LableLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Padding = new Thickness(0, 10, 0, 10),
                Orientation = StackOrientation.Horizontal,
                Spacing = 5
            };
            // Display order is subway, school, carport, fourth, not the order in which the tags
            // are declared.
            LableLayout.Children.Add(SubwayNearLableLine);
            LableLayout.Children.Add(SchoolNearLableLine);
            LableLayout.Children.Add(CarportLableLine);
            LableLayout.Children.Add(FourthLabelLine);


            ThirdBlock.Children.Add(LableLayout);
            WholeLayout.Children.Add(ThirdBlock);
            WholeLayout.Children.Add(CreateLine());

            /* 块四 */
            PropertyDescriptionLayout = new StackLayout { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.Center, Padding = new Thickness(15, 0, 15, 0), Spacing = 0, HeightRequest = 45, Orientation = StackOrientation.Horizontal };
            PropertyDescriptionLayout.Children.Add(PropertyDescription);
            WholeLayout.Children.Add(PropertyDescriptionLayout);

            // The description text and the hidden arrow stack vertically here with the same 15 of
            // side padding as the heading.
            PALayout = new StackLayout { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.Center, Padding = new Thickness(15, 0, 15, 0), Spacing = 0 };

            PALayout.Children.Add(PropertyDescriptionContext);
            PALayout.Children.Add(AllContext);
            WholeLayout.Children.Add(PALayout);
            WholeLayout.Children.Add(CreateLine());
            /* 块五 */
            CommunityProfileLayout = new StackLayout { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.Center, HeightRequest = 45, Spacing = 0, Orientation = StackOrientation.Horizontal, Padding = new Thickness(15, 0, 15, 0) };

            CommunityProfileLayout.Children.Add(CommunityProfile);
            CommunityProfileLayout.Children.Add(GoCommunityProfile);

            WholeLayout.Children.Add(CommunityProfileLayout);//小区概况标题
            WholeLayout.Children.Add(CreateLine());

            //控制点击分享页面的布局   分享按钮针对这个页面生成后进行点击，点击即跳出来这个布局
            BouncedTitleLayout = new StackLayout { HeightRequest = 45, HorizontalOptions = LayoutOptions.FillAndExpand, Spacing = 0, BackgroundColor = Color.FromHex("#ffa509") };
            BouncedTitleLayout.Children.Add(BouncedTitle);

            // Full-size half-opacity layer. It is added to WholeGrid after the bottom-bar tap
            // targets, so when visible it lies over them as well as over the content.
            AshesShadow = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.FromHex("#333333"),
                Opacity = 0.5
            };
            AshesShadow.SetBinding(VisualElement.IsVisibleProperty, nameof(PageModel.isAshesShadow));

            // Bottom padding of 20 leaves space between the buttons and the dialog's lower edge.
            BtnLayout = new StackLayout { HorizontalOptions = LayoutOptions.Center, Padding = new Thickness(15, 0, 15, 20), Spacing = 0, Orientation = StackOrientation.Horizontal };
            BtnLayout.Children.Add(ConfirmBtn);
            BtnLayout.Children.Add(CancelBtn);

            // The width leaves 20 on each side of the screen, but never less than the 350-wide
            // button row. Example: ScreenW 375 gives 335, ScreenW 360 gives 350.
            // Because ScreenW is read once, the dialog keeps this width after the page is resized.
            BouncedLayout = new StackLayout { HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, BackgroundColor = Color.FromHex("#ffffff"), WidthRequest = Math.Max(ScreenW - 40, ConfirmBtn.WidthRequest + ConfirmBtn.Margin.HorizontalThickness + CancelBtn.WidthRequest + CancelBtn.Margin.HorizontalThickness + BtnLayout.Padding.HorizontalThickness) };
            BouncedLayout.Children.Add(BouncedTitleLayout);
            BouncedLayout.Children.Add(MessageOne);
            BouncedLayout.Children.Add(MessageTwo);
            BouncedLayout.Children.Add(MessageThree);
            BouncedLayout.Children.Add(BtnLayout);
            // The dialog's visibility is bound apart from AshesShadow's, so it can appear without
            // the dimming layer if only isBouncedLayout is set.
            BouncedLayout.SetBinding(VisualElement.IsVisibleProperty, nameof(PageModel.isBouncedLayout));

            //房屋详情和分享和预览：布局

            //房源详情的布局
            HousingDetailsLayout = new StackLayout
            {
                Padding = new Thickness(0, 0, 0, 0),
                Spacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                BackgroundColor = Color.FromHex("#ffb709")
            };
            // Icon in the left holder and caption in the right holder, side by side in
            // HImageAndLabelLayout with spacing 5.
            HousingDetailsLayout.Children.Add(HousingDetails);

            HousingDetailsLabelLayout = new StackLayout
            {
                Padding = new Thickness(0, 0, 0, 0),
                Spacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                BackgroundColor = Color.FromHex("#ffb709")
            };
            HousingDetailsLabelLayout.Children.Add(HousingDetailsLabel);

            HImageAndLabelLayout = new StackLayout
            {
                Padding = new Thickness(0, 0, 0, 0),
                Spacing = 5,
                HeightRequest = 49,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.End,
                BackgroundColor = Color.FromHex("#ffb709"),
                Orientation = StackOrientation.Horizontal
            };
            HImageAndLabelLayout.Children.Add(HousingDetailsLayout);
            HImageAndLabelLayout.Children.Add(HousingDetailsLabelLayout);


            //分享的布局
            ShareLayout = new StackLayout
            {
                Padding = new Thickness(0, 0, 0, 0),
                Spacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                BackgroundColor = Color.FromHex("#ffa509")
            };
            ShareLayout.Children.Add(Share);

            ShareLabelLayout = new StackLayout
            {
                Padding = new Thickness(0, 0, 0, 0),
                Spacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                BackgroundColor = Color.FromHex("#ffa509")
            };
            ShareLabelLayout.Children.Add(ShareLabel);

            SImageAndLabelLayout = new StackLayout
            {
                Padding = new Thickness(0, 0, 0, 0),
                Spacing = 5,
                HeightRequest = 49,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.End,
                BackgroundColor = Color.FromHex("#ffa509"),
                Orientation = StackOrientation.Horizontal
            };
            SImageAndLabelLayout.Children.Add(ShareLayout);
            SImageAndLabelLayout.Children.Add(ShareLabelLayout);

            //预览的布局
            PreviewLayout = new StackLayout
            {
                Padding = new Thickness(0, 0, 0, 0),
                Spacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                BackgroundColor = Color.FromHex("#ffb709")
            };
            PreviewLayout.Children.Add(Preview);

            PreviewLabelLayout = new StackLayout
            {
                Padding = new Thickness(0, 0, 0, 0),
                Spacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                BackgroundColor = Color.FromHex("#ffb709")
            };
            PreviewLabelLayout.Children.Add(PreviewLabel);

            PImageAndLabelLayout = new StackLayout
            {
                Padding = new Thickness(0, 0, 0, 0),
                Spacing = 5,
                HeightRequest = 49,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.End,
                BackgroundColor = Color.FromHex("#ffb709"),
                Orientation = StackOrientation.Horizontal
            };
            PImageAndLabelLayout.Children.Add(PreviewLayout);
            PImageAndLabelLayout.Children.Add(PreviewLabelLayout);

            // Bottom bar grid with a white background, no spacing and a fixed 49-high row, the
            // same height as the transparent tap targets laid over it.
            HousingDetailsAndShareAndPreview = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.End,
                BackgroundColor = Color.White,
                ColumnSpacing = 0,
                Padding = new Thickness(0, 0, 0, 0),
                RowSpacing = 0,
            };
            for (int i = 0; i < 2; i++)
            {
                HousingDetailsAndShareAndPreview.ColumnDefinitions.Add(
                    new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
            }
            HousingDetailsAndShareAndPreview.RowDefinitions.Add(new RowDefinition { Height = 49 });
            // The details, share and preview cells are added at columns 0, 1 and 2 of row 0.
            HousingDetailsAndShareAndPreview.Children.Add(HImageAndLabelLayout, 0, 0);
            HousingDetailsAndShareAndPreview.Children.Add(SImageAndLabelLayout, 1, 0);
            HousingDetailsAndShareAndPreview.Children.Add(PImageAndLabelLayout, 2, 0);

            //可滚动的内容区域
            ScrollView contentScroll = new ScrollView { Content = WholeLayout, VerticalOptions = LayoutOptions.FillAndExpand };

            //导航栏、内容和底部按钮
            StackLayout pageLayout = new StackLayout { Spacing = 0, VerticalOptions = LayoutOptions.FillAndExpand };
            // Order matters: navigation bar on top, scrolling content in the middle taking the
            // remaining height through FillAndExpand, and the action bar at the bottom.
            pageLayout.Children.Add(NavigationBar);
            pageLayout.Children.Add(contentScroll);
            pageLayout.Children.Add(HousingDetailsAndShareAndPreview);

            // Transparent strip aligned to the bottom of WholeGrid's cell. Its three boxes are
            // FillAndExpand in a horizontal stack, so they share the strip's width.
            Share_Preview_Details = new StackLayout
            {
                HeightRequest = 49,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.End,
                BackgroundColor = Color.Transparent,
                Padding = new Thickness(0, 0, 0, 0),
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
            };
            // The box order is details, share, preview, matching the order of the visible cells in
            // the bottom bar.
            Share_Preview_Details.Children.Add(DetailsBox);
            Share_Preview_Details.Children.Add(ShareBox);
            Share_Preview_Details.Children.Add(PreviewBox);

            // Z-order from bottom to top: the page, the edit/delete popup, the bottom-bar tap
            // targets, the dimming layer, then the warning dialog. Reordering these calls changes
            // which layer receives taps and which layer covers which.
            WholeGrid.Children.Add(pageLayout, 0, 1);
            WholeGrid.Children.Add(Edit_Delete_Layouts, 0, 1);
            WholeGrid.Children.Add(Share_Preview_Details, 0, 1);
            WholeGrid.Children.Add(AshesShadow, 0, 1);
            WholeGrid.Children.Add(BouncedLayout, 0, 1);
        }

        /// <summary>
        /// Shared factory for the thin #eeeeee separators between content blocks. Each call returns
        /// a new 0.5-high BoxView that stretches across the available width.
        /// </summary>
        public static BoxView CreateLine()
        {
            BoxView boxView = new BoxView();
            boxView.Margin = new Thickness(0, 0, 0, 0);
            boxView.HeightRequest = 0.5;
            boxView.BackgroundColor = Color.FromHex("#eeeeee");
            boxView.HorizontalOptions = LayoutOptions.FillAndExpand;
            return boxView;
        }

        /// <summary>
        /// Factory for the white divider inside the edit/delete popup. The 10 left margin indents
        /// it so it does not run across the left part of the orange rows.
        /// </summary>
        public static BoxView CreateWhiteLine()
        {
            BoxView boxView = new BoxView();
            boxView.Margin = new Thickness(10, 0, 0, 0);
            boxView.HeightRequest = 0.5;
            boxView.BackgroundColor = Color.White;
            boxView.HorizontalOptions = LayoutOptions.FillAndExpand;
            return boxView;
        }

    }
}
