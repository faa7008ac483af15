/*
 * Builds, entirely in code, the detail screen for a lease listing: a custom top bar, an image
 * carousel with a page counter, blocks of listing fields and coloured tags, a description and
 * community-profile section, and a fixed bottom bar, with overlays for an edit/delete menu and a
 * share warning dialog. The constructor reads the screen width, then InitCtrls creates every
 * control and attaches its bindings, and SetLayouts nests those controls into stacks and grids
 * ending in WholeGrid, which becomes the page content. Apart from the carousel handler, no data or
 * action passes through this class directly: texts, visibility flags and tap commands are bound by
 * name to the page's BindingContext. Control references live in a name-keyed dictionary whose
 * setter raises a property change.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using FenviVex.Common;
using FenviVex.PageModels.MiniShop;

namespace FenviVex.Pages.MiniShop
{
    public class MiniShopLeaseHouseDetailsPage : BaseContentPage
    {
         #region UI
        /// <summary>
        /// Each control property keeps its value in _backingValues under its own property name
        /// through GetBacking and SetBacking. Reading one before InitCtrls or SetLayouts assigns it
        /// gives null. Assigning a new control raises a property change for that name, and
        /// assigning the same instance again raises nothing.
        /// </summary>
        public Image Return { get { return GetBacking<Image>(); } set { SetBacking(value); } }//返回
        public Label Title { get { return GetBacking<Label>(); } set { SetBacking(value); } }//标题
        public Image More { get { return GetBacking<Image>(); } set { SetBacking(value); } }//三个点
        public StackLayout NavigationBar { get { return GetBacking<StackLayout>(); } set { SetBacking(value); } }//导航条布局  

        /// <summary>
        /// The edit icon and its label have no tap recognizer of their own. The tap target is the
        /// whole EditLayout row built in SetLayouts, which carries GoEditCommand.
        /// </summary>
        public Image Edit { get { return GetBacking<Image>(); } set { SetBacking(value); } }//编辑图标
        public Label EditLable { get { return GetBacking<Label>(); } set { SetBacking(value); } }//编辑标签
        public StackLayout EditLayout { get { return GetBacking<StackLayout>(); } set { SetBacking(value); } }//编辑布局
        /// <summary>
        /// The delete icon and its label each get their own recognizer bound to DeleteCommand.
        /// DeleteLayout itself has none, so only taps on the icon or the text run the command.
        /// </summary>
        public Image Delete { get { return GetBacking<Image>(); } set { SetBacking(value); } }//删除图标
        public Label DeleteLable { get { return GetBacking<Label>(); } set { SetBacking(value); } }//删除标签
        public StackLayout DeleteLayout { get { return GetBacking<StackLayout>(); } set { SetBacking(value); } }//删除布局
        public StackLayout Edit_Delete_Layout { get { return GetBacking<StackLayout>(); } set { SetBacking(value); } }//编辑删除总布局
        /// <summary>
        /// InitCtrls sets its height to 47 on iOS and 32 elsewhere, which places the edit/delete
        /// panel that far below the top of the page. Tapping the strip runs
        /// TransparentBoxViewCommand, the same command the banner grid uses.
        /// </summary>
        public BoxView TransparentBoxViewTop { get { return GetBacking<BoxView>(); } set { SetBacking(value); } }//透明条(使编辑删除能置于头部右侧)
        public StackLayout Edit_Delete_Layouts { get { return GetBacking<StackLayout>(); } set { SetBacking(value); } }//透明条和编辑删除总布局布局 
        public Image EditBackgroundImage { get { return GetBacking<Image>(); } set { SetBacking(value); } }//编辑删除背景图片
        public Grid Edit_Delete_Grid { get { return GetBacking<Grid>(); } set { SetBacking(value); } }//编辑背景和编辑删除叠放布局
        /// <summary>
        /// BannerView is a plain field, not a backing-store property, so replacing it raises no
        /// change notification. InitCtrls creates it, and BannerView_ItemSelected reads its
        /// Position to number the pages.
        /// </summary>
        Xamarin.Forms.CarouselView BannerView;//轮播布局
        /// <summary>
        /// BannerGrid holds the carousel, the default image and the page counter in one cell. The
        /// later children draw over the earlier ones.
        /// </summary>
        Grid BannerGrid;

        /// <summary>
        /// _currentLabel has no binding. Its text is set only by BannerView_ItemSelected, so it
        /// stays empty until the carousel reports an item change while a page model is attached.
        /// </summary>
        Label _currentLabel;
        /// <summary>
        /// _totalLabel is bound to Total. Together with _currentLabel and a fixed "/" label, it
        /// forms the counter in the corner of the banner.
        /// </summary>
        public Label _totalLabel;
        /// <summary>
        /// BannerDefault covers the carousel whenever isBannerDefault is true, because it is added
        /// to the same grid cell after BannerView.
        /// </summary>
        public Image BannerDefault;                               
        public Label TitleName { get { return GetBacking<Label>(); } set { SetBacking(value); } }//房源标题
        public StackLayout TitleNameLayout { get { return GetBacking<StackLayout>(); } set { SetBacking(value); } }//房源标题布局  
        public Label TitleName_Area { get { return GetBacking<Label>(); } set { SetBacking(value); } }//平米数
        public Label ResidentialLable { get { return GetBacking<Label>(); } set { SetBacking(value); } }//住宅标签
        public StackLayout ResidentialLableLayout { get { return GetBacking<StackLayout>(); } set { SetBacking(value); } }//住宅布局
        public StackLayout ResidentialLableLine { get { return GetBacking<StackLayout>(); } set { SetBacking(value); } }//住宅划线栏
        public StackLayout TitleName_Area_Residential_Layout { get { return GetBacking<StackLayout>(); } set { SetBacking(value); } }//房源标题和住宅布局总布局  
        public Label Price { get { return GetBacking<Label>(); } set { SetBacking(value); } }//价格
        public StackLayout PriceLayout { get { return GetBacking<StackLayout>(); } set { SetBacking(value); } }//价格布局
        public Label Room { get { return GetBacking<Label>(); } set { SetBacking(value); } }//室厅
        public StackLayout RoomLayout { get { return GetBacking<StackLayout>(); } set { SetBacking(value); } }//室厅布局
        public Label Area { get { return GetBacking<Label>(); } set { SetBacking(value); } }//平米数
        public StackLayout AreaLayout { get { return GetBacking<StackLayout>(); } set { SetBacking(value); } }//平米数布局
        public Grid Price_Room_Area_Layout { get { return GetBacking<Grid>(); } set { SetBacking(value); } }//价格，室厅，平米数总布局  
        /// <summary>
        /// The price grid's background colour shows only through its 0.5-wide column gaps, which
        /// act as dividers. These two white strips, each 10 high, sit above and below the grid, so
        /// the dividers do not reach the edges of the block.
        /// </summary>
        public StackLayout TopWhiteCover { get { return GetBacking<StackLayout>(); } set { SetBacking(value); } }//白色布局（隐藏上面灰色竖线）
        public StackLayout BottomWhiteCover { get { return GetBacking<StackLayout>(); } set { SetBacking(value); } }//白色布局（隐藏下面灰色竖线）
        public Label PropertyType { get { return GetBacking<Label>(); } set { SetBacking(value); } }//物业类型
        public Label PropertyTypeName { get { return GetBacking<Label>(); } set { SetBacking(value); } }//物业类型名字  
        public StackLayout PropertyLayout { get { return GetBacking<StackLayout>(); } set { SetBacking(value); } }//物业类型总布局
        public Label BuildType { get { return GetBacking<Label>(); } set { SetBacking(value); } }//建筑类型
        public Label BuildTypeName { get { return GetBacking<Label>(); } set { SetBacking(value); } }//建筑类型名字  
        public StackLayout BuildTypeLayout { get { return GetBacking<StackLayout>(); } set { SetBacking(value); } }//建筑类型总布局
        public Label Toward { get { return GetBacking<Label>(); } set { SetBacking(value); } }//朝向
        public Label TowardName { get { return GetBacking<Label>(); } set { SetBacking(value); } }//朝向名字  
        public StackLayout TowardLayout { get { return GetBacking<StackLayout>(); } set { SetBacking(value); } }//朝向总布局
        public Label Decorate { get { return GetBacking<Label>(); } set { SetBacking(value); } }//装修
        public Label DecorateName { get { return GetBacking<Label>(); } set { SetBacking(value); } }//装修名字  
        public StackLayout DecorateLayout { get { return GetBacking<StackLayout>(); } set { SetBacking(value); } }//装修总布局
        public Label Floor { get { return GetBacking<Label>(); } set { SetBacking(value); } }//楼层
        public Label FloorName { get { return GetBacking<Label>(); } set { SetBacking(value); } }//楼层名字  
        public StackLayout FloorLayout { get { return GetBacking<StackLayout>(); } set { SetBacking(value); } }//楼层总布局
        public Grid BlockGrid { get { return GetBacking<Grid>(); } set { SetBacking(value); } }//装修楼层总布局
        public Label SubwayNearLable { get { return GetBacking<Label>(); } set { SetBacking(value); } }//地铁附近标签
        public StackLayout SubwayNearLableLayout { get { return GetBacking<StackLayout>(); } set { SetBacking(value); } }//地铁附近总布局
        public StackLayout SubwayNearLableLine { get { return GetBacking<StackLayout>(); } set { SetBacking(value); } }//地铁附近划线栏
        public Label CarportLable { get { return GetBacking<Label>(); } set { SetBacking(value); } }//停车场标签
        public StackLayout CarportLableLayout { get { return GetBacking<StackLayout>(); } set { SetBacking(value); } }//停车场总布局
        public StackLayout CarportLableLine { get { return GetBacking<StackLayout>(); } set { SetBacking(value); } }//停车场划线栏
        public Label SchoolNearLable { get { return GetBacking<Label>(); } set { SetBacking(value); } }//中小附近标签
        public StackLayout SchoolNearLableLayout { get { return GetBacking<StackLayout>(); } set { SetBacking(value); } }//中小附近总布局
        public StackLayout SchoolNearLableLine { get { return GetBacking<StackLayout>(); } set { SetBacking(value); } }//中小附近划线栏
        public Label FourthLabel { get { return GetBacking<Label>(); } set { SetBacking(value); } }//第四个标签
        public StackLayout FourthLabelLayout { get { return GetBacking<StackLayout>(); } set { SetBacking(value); } }//第四个标签总布局
        public StackLayout FourthLabelLine { get { return GetBacking<StackLayout>(); } set { SetBacking(value); } }//第四个标签划线栏
        public StackLayout LableLayout { get { return GetBacking<StackLayout>(); } set { SetBacking(value); } }//地铁停车中小第四个标签总布局
        public Label PropertyDescription { get { return GetBacking<Label>(); } set { SetBacking(value); } }//房源描述
        public Image GoPropertyDescription { get { return GetBacking<Image>(); } set { SetBacking(value); } }//去房源描述
        public StackLayout PropertyDescriptionLayout { get { return GetBacking<StackLayout>(); } set { SetBacking(value); } }//房源描述布局
        public Label PropertyDescriptionContext { get { return GetBacking<Label>(); } set { SetBacking(value); } }//房源描述内容
        public Image AllContext { get { return GetBacking<Image>(); } set { SetBacking(value); } }//全文
        public Label CommunityProfile { get { return GetBacking<Label>(); } set { SetBacking(value); } }//小区概况
        public Image GoCommunityProfile { get { return GetBacking<Image>(); } set { SetBacking(value); } }//去小区概况
        public StackLayout CommunityProfileLayout { get { return GetBacking<StackLayout>(); } set { SetBacking(value); } }//小区布局
        public Label BouncedTitle { get { return GetBacking<Label>(); } set { SetBacking(value); } }//弹框标题
        public StackLayout BouncedTitleLayout { get { return GetBacking<StackLayout>(); } set { SetBacking(value); } }//弹框标题布局
        public Label MessageOne { get { return GetBacking<Label>(); } set { SetBacking(value); } }//提示消息1
        public Label MessageTwo { get { return GetBacking<Label>(); } set { SetBacking(value); } }//提示消息2
        public Label MessageThree { get { return GetBacking<Label>(); } set { SetBacking(value); } }//提示消息3
        public Label ConfirmBtn { get { return GetBacking<Label>(); } set { SetBacking(value); } }//确认已检查按钮
        public Label CancelBtn { get { return GetBacking<Label>(); } set { SetBacking(value); } }//返回检查按钮 
        public StackLayout BtnLayout { get { return GetBacking<StackLayout>(); } set { SetBacking(value); } }//按钮布局
        public StackLayout BouncedLayout { get { return GetBacking<StackLayout>(); } set { SetBacking(value); } }//弹框总布局
        /// <summary>
        /// This half-opacity grey layer is added to WholeGrid just before the dialog. When
        /// isAshesShadow is true, it dims every layer beneath it, while the dialog stays above it.
        /// </summary>
        public StackLayout AshesShadow { get { return GetBacking<StackLayout>(); } set { SetBacking(value); } }//灰色阴影 
        public Image HousingDetails { get { return GetBacking<Image>(); } set { SetBacking(value); } }//房源详情图标
        public StackLayout HousingDetailsLayout { get { return GetBacking<StackLayout>(); } set { SetBacking(value); } }//房源详情图标布局
        public Label HousingDetailsLabel { get { return GetBacking<Label>(); } set { SetBacking(value); } }//房源详情标签
        public StackLayout HousingDetailsLabelLayout { get { return GetBacking<StackLayout>(); } set { SetBacking(value); } }//房源详情标签布局
        public StackLayout HImageAndLabelLayout { get { return GetBacking<StackLayout>(); } set { SetBacking(value); } }//房源详情图标和标签总布局 
        public Image Share { get { return GetBacking<Image>(); } set { SetBacking(value); } }//分享图标
        public StackLayout ShareLayout { get { return GetBacking<StackLayout>(); } set { SetBacking(value); } }//分享图标布局
        public Label ShareLabel { get { return GetBacking<Label>(); } set { SetBacking(value); } }//分享标签
        public StackLayout ShareLabelLayout { get { return GetBacking<StackLayout>(); } set { SetBacking(value); } }//分享标签布局
        public StackLayout SImageAndLabelLayout { get { return GetBacking<StackLayout>(); } set { SetBacking(value); } }//分享图标和标签总布局 
        public Image Preview { get { return GetBacking<Image>(); } set { SetBacking(value); } }//预览图标
        public StackLayout PreviewLayout { get { return GetBacking<StackLayout>(); } set { SetBacking(value); } }//预览图标布局
        public Label PreviewLabel { get { return GetBacking<Label>(); } set { SetBacking(value); } }//预览标签
        public StackLayout PreviewLabelLayout { get { return GetBacking<StackLayout>(); } set { SetBacking(value); } }//预览标签布局
        public StackLayout PImageAndLabelLayout { get { return GetBacking<StackLayout>(); } set { SetBacking(value); } }//预览图标和标签总布局 
        public Grid HousingDetailsAndShareAndPreview { get { return GetBacking<Grid>(); } set { SetBacking(value); } }//房源详情和分享预览总布局
        /// <summary>
        /// The three transparent boxes are the real tap targets for the bottom bar. The visible
        /// icon-and-label groups carry no recognizers, and these boxes sit over them in a separate
        /// row added later to WholeGrid.
        /// </summary>
        public BoxView ShareBox { get { return GetBacking<BoxView>(); } set { SetBacking(value); } }//分享透明框
        public BoxView PreviewBox { get { return GetBacking<BoxView>(); } set { SetBacking(value); } }//预览透明框
        public BoxView DetailsBox { get { return GetBacking<BoxView>(); } set { SetBacking(value); } }//房源详情透明框
        public StackLayout Share_Preview_Details { get { return GetBacking<StackLayout>(); } set { SetBacking(value); } }//三个透明框总布局

        public StackLayout FirstBlock { get { return GetBacking<StackLayout>(); } set { SetBacking(value); } }//第一块总布局
        public StackLayout SecondBlock { get { return GetBacking<StackLayout>(); } set { SetBacking(value); } }//第二块总布局
        public StackLayout ThirdBlock { get { return GetBacking<StackLayout>(); } set { SetBacking(value); } }//第三块总布局
        public StackLayout FourthBlock { get { return GetBacking<StackLayout>(); } set { SetBacking(value); } }//第四块总布局  
        public StackLayout FifthBlock { get { return GetBacking<StackLayout>(); } set { SetBacking(value); } }//第五块总布局
        public StackLayout WholeLayout { get { return GetBacking<StackLayout>(); } set { SetBacking(value); } }//总布局   
        public Grid WholeGrid { get { return GetBacking<Grid>(); } set { SetBacking(value); } }//页面总布局
        public ScrollView ScorllWholeLayout { get { return GetBacking<ScrollView>(); } set { SetBacking(value); } }//滚动总布局
        /// <summary>
        /// ScreenW defaults to 0 until the constructor assigns it. It is read once, and SetLayouts
        /// uses it to size the warning dialog, so later changes in page width do not affect that
        /// dialog.
        /// </summary>
        public double ScreenW { get { return GetBacking<double>(); } set { SetBacking(value); } }
        #endregion

        /// <summary>
        /// The backing store for all control properties is keyed by property name. Values are
        /// stored as object and cast back on read.
        /// </summary>
        readonly Dictionary<string, object> _backingValues = new Dictionary<string, object>();

        //读取属性值
        T GetBacking<T>([CallerMemberName] string propertyName = null)
        {
            object value;
            // The cast to T assumes the stored object has the type the property declares. This
            // holds because every property uses a single type in both its getter and its setter.
            return _backingValues.TryGetValue(propertyName, out value) ? (T)value : default(T);
        }

        //设置属性值并通知变更
        void SetBacking<T>(T value, [CallerMemberName] string propertyName = null)
        {
            // object.Equals accepts null on either side. If the new value equals the current one,
            // nothing is stored and no notification is sent. This includes assigning null or 0 to
            // a property that was never set, since the current value is then the type's default.
            if (object.Equals(GetBacking<T>(propertyName), value))
            {
                return;
            }
            // The value is stored before the notification, so any listener that reads the property
            // during OnPropertyChanged already sees the new value.
            _backingValues[propertyName] = value;
            // OnPropertyChanged is called with the property's name, for example "WholeGrid", which
            // tells listeners on the page which control reference changed.
            OnPropertyChanged(propertyName);
        }

		public MiniShopLeaseHouseDetailsPage()
		{
             // The system navigation bar is hidden. The page draws its own bar (NavigationBar in
             // SetLayouts) with return, title and more controls.
             NavigationPage.SetHasNavigationBar(this, false);
            //设置导航条
            if (Device.RuntimePlatform == Device.iOS) { Padding = new Thickness(0, 0, 0, 0); }
            //获取屏幕宽度
            ScreenW = Xamarin.Forms.Application.Current.MainPage.Width;
            //设置背景颜色
            BackgroundColor = Color.White;
            // InitCtrls must run before SetLayouts, because SetLayouts only places controls that
            // InitCtrls has created. The reverse order would hand the layouts null controls.
            // ScreenW is read before both because the dialog width depends on it.
            InitCtrls();
            // SetLayouts creates WholeGrid, so Content can only be assigned after this call.
            SetLayouts();
            // WholeGrid is the single root. The navigation bar, scroll area, bottom bar and every
            // overlay are its children.
            Content = WholeGrid;
        }
        #region  界面
        /// <summary>
        /// Creates each control with fixed styling and attaches its bindings. The binding paths are
        /// only names at this point; they resolve against whatever BindingContext the page later
        /// receives, which gesture recognizers inherit from their views. Nothing is placed on
        /// screen here.
        /// </summary>
        public void InitCtrls()
        {
            Return = new Xamarin.Forms.Image{
                                             Aspect = Aspect.AspectFit,
                                             HeightRequest=22,
                                             WidthRequest=22,
                                             Source="returnPreviou.png",
                                             HorizontalOptions = LayoutOptions.Start,
                                             VerticalOptions = LayoutOptions.Center
            };
            // The return icon's tap runs ReturnCommand from the binding context. The recognizer's
            // own BindingContext comes from the image it is attached to.
            TapGestureRecognizer ReturnCommand= new TapGestureRecognizer();
            ReturnCommand.SetBinding(TapGestureRecognizer.CommandProperty, "ReturnCommand", BindingMode.Default);
            this.Return.GestureRecognizers.Add(ReturnCommand);
            //----------------------------------------------------
            Title = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Margin=new Thickness(20,0,20,0),
                FontSize = 18,
                Text = "示例房源",
                TextColor = Color.White,
                HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Center,
                VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center,
                LineBreakMode=Xamarin.Forms.LineBreakMode.TailTruncation
            };
            // Title and TitleName both bind TitleNameText, so the top bar and the first content
            // block show the same listing title. The literal text in the initializer shows only
            // until the binding supplies a value.
            Title.SetBinding(Label.TextProperty, "TitleNameText");
            //----------------------------------------------------------
            More = new Xamarin.Forms.Image
            {
                Aspect = Aspect.AspectFit,
                HeightRequest = 22,
                WidthRequest = 22,
                Source = "more.png",
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center
            };
            // The more icon's tap resolves MoreCommand on the binding context in the same way as
            // the return icon.
            TapGestureRecognizer MoreCommand = new TapGestureRecognizer();
            MoreCommand.SetBinding(TapGestureRecognizer.CommandProperty, "MoreCommand", BindingMode.Default);
            this.More.GestureRecognizers.Add(MoreCommand);
            //------------------------------------------------------
            Edit = new Xamarin.Forms.Image
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = 18,
                WidthRequest = 18,
                Source = "KAddeEdit.png"
            };
            //------------------------------------------------------
            EditLable = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                Text = "编辑",
                FontSize = 13,
                TextColor = Color.White
            };
            //------------------------------------------------------
            Delete = new Xamarin.Forms.Image
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = 18,
                WidthRequest = 18,
                Source = "KAddDelete.png"
            };
            // The delete icon gets its own recognizer instance. A second instance bound to the
            // same DeleteCommand is attached to the label below, so both elements trigger the same
            // action.
            TapGestureRecognizer DeleteCommand = new TapGestureRecognizer();
            DeleteCommand.SetBinding(TapGestureRecognizer.CommandProperty, "DeleteCommand", BindingMode.Default);
            this.Delete.GestureRecognizers.Add(DeleteCommand);
            //-------------------------------------------------------
            DeleteLable = new Label
            {
               
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                Text = "删除",
                FontSize = 13,
                TextColor = Color.White
            };
            // A separate recognizer for the delete label, bound to the same command name as the
            // icon's.
            TapGestureRecognizer DeleteCommands = new TapGestureRecognizer();
            DeleteCommands.SetBinding(TapGestureRecognizer.CommandProperty, "DeleteCommand", BindingMode.Default);
            this.DeleteLable.GestureRecognizers.Add(DeleteCommands);
            //---------------------------------------------------------
            TransparentBoxViewTop = new BoxView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start,
                BackgroundColor=Color.Transparent
            };
            // The transparent strip forwards its taps to TransparentBoxViewCommand on the binding
            // context. The banner grid is bound to the same command in SetLayouts.
            TapGestureRecognizer TransparentBoxViewCommand = new TapGestureRecognizer();
            TransparentBoxViewCommand.SetBinding(TapGestureRecognizer.CommandProperty, "TransparentBoxViewCommand", BindingMode.Default);
            this.TransparentBoxViewTop.GestureRecognizers.Add(TransparentBoxViewCommand);
            // The strip height is set here rather than in the initializer because it depends on
            // the platform: 47 on iOS, 32 elsewhere.
            if (Device.RuntimePlatform == Device.iOS) { TransparentBoxViewTop.HeightRequest = 47; } else { TransparentBoxViewTop.HeightRequest = 32; }
            //------------------------------------------------------------------
            EditBackgroundImage = new Image
            {
                Aspect=Aspect.AspectFill,
                HeightRequest=101,
                WidthRequest=92,
                Source= "EditBackground.png",
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Start
            };
            //--------------------------------------------------------------------
            BannerView = new Xamarin.Forms.CarouselView
            {
                Margin=new Thickness(0,0,0,5),
                HeightRequest = 230,
                ItemTemplate = new DataTemplate(() =>
                {
                    // Each carousel item is a single image that fills and crops to the 230-high
                    // carousel.
                    var image = new Image { Aspect = Aspect.AspectFill };
                    // Inside the template, the binding context is the individual BannerList item,
                    // not the page model, so ImageUrl must exist on the item type.
                    image.SetBinding(Image.SourceProperty, "ImageUrl");
                    var gesture = new TapGestureRecognizer();
                    // BrowserCommand is also resolved on the item, not on the page model. An item
                    // without that property gets no tap action.
                    gesture.SetBinding(TapGestureRecognizer.CommandProperty, "BrowserCommand");
                    // Binding(".") binds to the binding context itself, so the command receives
                    // the tapped item as its parameter.
                    gesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                    image.GestureRecognizers.Add(gesture);
                    return image;
                })
            };
            // The carousel's items come from BannerList on the page's binding context. Each
            // element of that list becomes the context for one templated image.
            BannerView.SetBinding(ItemsView.ItemsSourceProperty, "BannerList");
            // The handler is attached before Position is set. Any position change from here on
            // goes through BannerView_ItemSelected, which ignores the change while no page model
            // is attached.
            BannerView.CurrentItemChanged += BannerView_ItemSelected;
            // The carousel starts on the first image, index 0.
            BannerView.Position = 0;
            // The current-page label has no binding and is filled only by BannerView_ItemSelected.
            _currentLabel = new Label() { TextColor = Color.White, FontSize = 16 };
            _totalLabel = new Label() { TextColor = Color.White, FontSize = 16 };
            // The total count comes straight from Total on the binding context. Only the current
            // page is computed in code.
            _totalLabel.SetBinding(Label.TextProperty, "Total");
            //--------------------------------------------------------------------
            BannerDefault = new Image
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
               Margin=new Thickness(0,0,0,5),
                HeightRequest = 230,
                Aspect = Aspect.AspectFill,
                Source = "defaultDetail.png"
            };
            // The placeholder image's visibility comes from isBannerDefault. Because it shares the
            // carousel's cell and is added later, it hides the carousel whenever it is shown.
            BannerDefault.SetBinding(Image.IsVisibleProperty, "isBannerDefault");

            //--------------------------------------------------------------------
            TitleName = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Start,
                FontSize = 15,
                TextColor = Color.FromHex("#333333")
            };
            // The listing title in the first block uses the same TitleNameText source as the top
            // bar title.
            TitleName.SetBinding(Label.TextProperty, "TitleNameText");
            //----------------------------------------------------
            TitleName_Area = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Start,
                FontSize = 13,
                TextColor = Color.FromHex("#afafaf")
            };
            // TitleName_AreaText fills the small grey text to the left of the residential tag.
            TitleName_Area.SetBinding(Label.TextProperty, "TitleName_AreaText");
            //---------------------------------------------------------------------
            ResidentialLable = new Label
            {
               
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor=Color.White,
                TextColor = Color.FromHex("#16d998"),
                FontSize = 11,
                HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Center,
                VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center
            };
            // The tag text and its colour both come from the binding context. The border colour of
            // the enclosing line layout is bound separately in SetLayouts, so the model controls
            // all three.
            ResidentialLable.SetBinding(Label.TextProperty, "ResidentialLableText");
            ResidentialLable.SetBinding(Label.TextColorProperty, "ResidentialLableColorText");
            //---------------------------------------------------------------------
            Price = new Label
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                FontSize = 13,
                TextColor = Color.FromHex("#ff1a09")
            };
            // Price, Room and Area share one style and each bind their own text. SetLayouts places
            // them in three equal columns.
            Price.SetBinding(Label.TextProperty, "PriceText");
            //--------------------------------------------------------------------
            Room = new Label
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                FontSize = 13,
                TextColor = Color.FromHex("#ff1a09")
            };
            // RoomText fills the middle column of the price row.
            Room.SetBinding(Label.TextProperty, "RoomText");
            //--------------------------------------------------------------------
            Area = new Label
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                FontSize = 13,
                TextColor = Color.FromHex("#ff1a09")
            };
            // AreaText fills the right-hand column of the price row.
            Area.SetBinding(Label.TextProperty, "AreaText");
            //--------------------------------------------------------------------
            PropertyType = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Start,
                FontSize = 13,
                Text = "物业类型:",
                TextColor = Color.FromHex("#afafaf")
            };
            PropertyTypeName = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Start,
                FontSize = 13,
                TextColor = Color.FromHex("#333333")
            };
            // Each field pairs a grey caption label with a dark value label. Only the value label
            // of the property-type pair is bound; its caption keeps its literal text.
            PropertyTypeName.SetBinding(Label.TextProperty, "PropertyTypeNameText");
            //-------------------------------------------------------------------------
            BuildType = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Start,
                FontSize = 13,
                Text = "建筑类型:",
                TextColor = Color.FromHex("#afafaf")
            };
            // The build-type caption is also bound, to BuildTypeText. Once the context supplies
            // that value, it replaces the literal caption set just above.
            BuildType.SetBinding(Label.TextProperty, "BuildTypeText");
            BuildTypeName = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Start,
                FontSize = 13,
                TextColor = Color.FromHex("#333333")
            };
            // The value half of the build-type pair.
            BuildTypeName.SetBinding(Label.TextProperty, "BuildTypeNameText");
            //------------------------------------------------------------------------
            Toward = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Start,
                FontSize = 13,
                Text = "朝向:",
                TextColor = Color.FromHex("#afafaf")
            };
            // As with the build-type pair, both the caption (TowardText) and the value
            // (TowardNameText) of the orientation pair are bound.
            Toward.SetBinding(Label.TextProperty, "TowardText");
            TowardName = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Start,
                FontSize = 13,
                TextColor = Color.FromHex("#333333")
            };
            // The value half of the orientation pair.
            TowardName.SetBinding(Label.TextProperty, "TowardNameText");
            //------------------------------------------------------------------------
            Decorate = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Start,
                FontSize = 13,
                Text = "装修:",
                TextColor = Color.FromHex("#afafaf")
            };
            // The decoration caption is bound to DecorateText, and its value label is bound just
            // below.
            Decorate.SetBinding(Label.TextProperty, "DecorateText");
            DecorateName = new Label
            {
                VerticalOptions = LayoutOptions.Center,
               HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Start,
                FontSize = 13,
                TextColor = Color.FromHex("#333333")
            };
            // The value half of the decoration pair.
            DecorateName.SetBinding(Label.TextProperty, "DecorateNameText");
            //------------------------------------------------------------------------
            Floor = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Start,
                FontSize = 13,
                Text = "楼层:",
                TextColor = Color.FromHex("#afafaf")
            };
            FloorName = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Start,
                FontSize = 13,
                TextColor = Color.FromHex("#333333")
            };
            // Only the floor value is bound. The floor caption keeps its literal text.
            FloorName.SetBinding(Label.TextProperty, "FloorNameText");
            //------------------------------------------------------------------------
            SubwayNearLable = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor=Color.White,
                TextColor = Color.FromHex("#9f7be7"),
                FontSize = 11,
                HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Center,
                VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center
            };
            // Each of the four optional tags binds its text and a visibility flag. The same flag
            // is bound again on the tag's inner layout and its outer border layout in SetLayouts,
            // so a hidden tag disappears together with its coloured edge.
            SubwayNearLable.SetBinding(Label.TextProperty, "SubwayNearLableText");
            SubwayNearLable.SetBinding(Label.IsVisibleProperty, "IsVisibleSubwayNearLable");
            //------------------------------------------------------------------------
            CarportLable = new Label
            {
               
               
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor=Color.White,
                TextColor = Color.FromHex("#50b241"),
                FontSize = 11,
                HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Center,
                VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center
            };
            // The parking tag follows the same pattern, using IsVisibleCarportLable for the label,
            // its layout and its border.
            CarportLable.SetBinding(Label.TextProperty, "CarportLableText");
            CarportLable.SetBinding(Label.IsVisibleProperty, "IsVisibleCarportLable");
            //---------------------------------------------------------------------
            SchoolNearLable = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor=Color.White,
                TextColor = Color.FromHex("#ffa509"),
                FontSize = 11,
                HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Center,
                VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center
            };
            // The school tag uses IsVisibleSchoolNearLable in all three places.
            SchoolNearLable.SetBinding(Label.TextProperty, "SchoolNearLableText");
            SchoolNearLable.SetBinding(Label.IsVisibleProperty, "IsVisibleSchoolNearLable");
            //----------------------------------------------------------------------
            FourthLabel = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor=Color.White,
                TextColor = Color.FromHex("#ffa509"),
                FontSize = 11,
                HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Center,
                VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center
            };
            // The fourth tag uses the same text colour as the school tag and its own flag,
            // IsVisibleFourthLabel.
            FourthLabel.SetBinding(Label.TextProperty, "FourthLabelText");
            FourthLabel.SetBinding(Label.IsVisibleProperty, "IsVisibleFourthLabel");
            //-------------------------------------------------------------------
            PropertyDescription = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Start,
                VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center,
                FontSize = 13,
                Text = "房源描述",
                TextColor = Color.FromHex("#333333")
            };
            // The description text has its own visibility flag, isDescription. Its container
            // PropertyDLayout is bound to PALayoutIsVisible, so the text shows only when both
            // flags are true.
            PropertyDescriptionContext = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                FontSize = 13,
                TextColor = Color.FromHex("#afafaf")

            };
            PropertyDescriptionContext.SetBinding(Label.IsVisibleProperty, "isDescription");
            PropertyDescriptionContext.SetBinding(Label.TextProperty, "PropertyDescriptionContextText");
            // This expand icon starts hidden, and no binding or layout in this class changes that.
            AllContext = new Xamarin.Forms.Image
            {
                IsVisible=false,
                Aspect = Aspect.AspectFit,
                HeightRequest = 18,
                WidthRequest = 18,
                Source = "pullImgV.png",
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            //--------------------------------------------------------------------
            CommunityProfile = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Start,
                VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center,
                FontSize = 13,
                Text = "小区概况",
                TextColor = Color.FromHex("#333333")
            };
            // The community-profile caption and the arrow next to it each get a recognizer bound
            // to CommunityProfileCommand, so tapping either one runs the same action.
            TapGestureRecognizer CommunityProfileCommand = new TapGestureRecognizer();
            CommunityProfileCommand.SetBinding(TapGestureRecognizer.CommandProperty, "CommunityProfileCommand", BindingMode.Default);
            this.CommunityProfile.GestureRecognizers.Add(CommunityProfileCommand);
            GoCommunityProfile = new Xamarin.Forms.Image
            {
                Aspect = Aspect.AspectFit,
                HeightRequest = 18,
                WidthRequest = 18,
                Source = "nextPage.png",
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center
            };
            // The arrow's recognizer is a separate instance bound to the same command as the
            // caption.
            TapGestureRecognizer GoCommunityProfileCommand = new TapGestureRecognizer();
            GoCommunityProfileCommand.SetBinding(TapGestureRecognizer.CommandProperty, "CommunityProfileCommand", BindingMode.Default);
            this.GoCommunityProfile.GestureRecognizers.Add(GoCommunityProfileCommand);
            //--------------------------------------------------------------------
            BouncedTitle = new Label
            {
                Text = "隐私泄露风险提示",
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center,
                FontSize = 18,
                TextColor = Color.White,
            };
            //--------------------------------------------------------------------
            MessageOne = new Label
            {
                Text= "         您正在使用分享功能,请确认您分享的房源的图片中不包括业主资料等重要信息;",
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Margin=new Thickness(10,30,10,0),
                FontSize =15,
                TextColor = UIFactory.COLOR_BLACK_FONTSIZE
            };
            //--------------------------------------------------------------------
            MessageTwo = new Label
            {
                Text="         如有请在SIS内将此类资料图片移入【业主资料】中,方可分享;",
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(10, 0, 10, 0),
                FontSize = 15,
                TextColor = UIFactory.COLOR_BLACK_FONTSIZE
            };
            //--------------------------------------------------------------------
            MessageThree = new Label
            {
                Text= "         根据《中华人民共和国刑法》,泄露公民个人信息将被追究刑事责任!",
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(10, 0, 10, 30),
                FontSize = 15,
                TextColor = UIFactory.COLOR_BLACK_FONTSIZE
            };
            //--------------------------------------------------------------------
            ConfirmBtn = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                HeightRequest = 35,
                WidthRequest = 150,
                Text = "我已确认",
                Margin = new Thickness(0, 0, 10, 0),
                BackgroundColor = Color.FromHex("#ffa509"),
                FontSize = 16,
                HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Center,
                TextColor = Color.FromHex("#ffffff"),
                VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center
            };
            // Confirming the share warning runs ConfirmCommand. Hiding the dialog and the shadow
            // afterwards is up to the bound flags isBouncedLayout and isAshesShadow.
            TapGestureRecognizer ConfirmCommand = new TapGestureRecognizer();
            ConfirmCommand.SetBinding(TapGestureRecognizer.CommandProperty, "ConfirmCommand", BindingMode.Default);
            this.ConfirmBtn.GestureRecognizers.Add(ConfirmCommand);
            //--------------------------------------------------------------------
            CancelBtn = new Label
             {
                 HorizontalOptions = LayoutOptions.End,
                 HeightRequest = 35,
                 WidthRequest = 150,
                 Text = "返回检查",
                 Margin = new Thickness(10, 0, 0, 0),
                 BackgroundColor = Color.FromHex("#ffa509"),
                 FontSize = 16,
                 HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Center,
                 TextColor = Color.FromHex("#ffffff"),
                 VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center
            };
            // The second dialog button runs CancelCommand. Both buttons are labels with tap
            // recognizers, not Button controls.
            TapGestureRecognizer CancelCommand = new TapGestureRecognizer();
            CancelCommand.SetBinding(TapGestureRecognizer.CommandProperty, "CancelCommand", BindingMode.Default);
            this.CancelBtn.GestureRecognizers.Add(CancelCommand);
            //--------------------------------------------------------------------
            HousingDetails = new Xamarin.Forms.Image
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = 22,
                WidthRequest = 22,
                Source = "details.png"
            };
            //--------------------------------------------------------------------
            HousingDetailsLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                Text = "房源详情",
                FontSize = 14,
                TextColor = Color.White
            };
            //--------------------------------------------------------------------
            Share = new Xamarin.Forms.Image
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = 22,
                WidthRequest = 22,
                Source = "share.png"
            };
            //--------------------------------------------------------------------
            ShareLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                Text = "分享",
                FontSize = 14,
                TextColor = Color.White
            };
            //--------------------------------------------------------------------
            Preview = new Xamarin.Forms.Image
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = 22,
                WidthRequest = 22,
                Source = "preview.png"
            };
            //--------------------------------------------------------------------
            PreviewLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                Text = "预览",
                FontSize = 14,
                TextColor = Color.White
            };
            //--------------------------------------------------------------------
            ShareBox = new BoxView
            {
                HeightRequest = 49,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.End,
                BackgroundColor = Color.Transparent
            };
            // The share box is the middle of the three transparent tap targets and runs
            // SImageAndLabelCommand.
            TapGestureRecognizer SImageAndLabelCommand = new TapGestureRecognizer();
            SImageAndLabelCommand.SetBinding(TapGestureRecognizer.CommandProperty, "SImageAndLabelCommand", BindingMode.Default);
            this.ShareBox.GestureRecognizers.Add(SImageAndLabelCommand);
            //--------------------------------------------------------------------
            PreviewBox = new BoxView
            {
                HeightRequest = 49,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.End,
                BackgroundColor = Color.Transparent
            };
            // The preview box is the right-hand tap target and runs PImageAndLabelCommand.
            TapGestureRecognizer PImageAndLabelCommand = new TapGestureRecognizer();
            PImageAndLabelCommand.SetBinding(TapGestureRecognizer.CommandProperty, "PImageAndLabelCommand", BindingMode.Default);
            this.PreviewBox.GestureRecognizers.Add(PImageAndLabelCommand);
            //--------------------------------------------------------------------
            DetailsBox = new BoxView
            {
                HeightRequest = 49,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.End,
                BackgroundColor = Color.Transparent
            };
            // The details box is the left-hand tap target and runs HImageAndLabelCommand.
            TapGestureRecognizer HImageAndLabelCommand = new TapGestureRecognizer();
            HImageAndLabelCommand.SetBinding(TapGestureRecognizer.CommandProperty, "HImageAndLabelCommand", BindingMode.Default);
            this.DetailsBox.GestureRecognizers.Add(HImageAndLabelCommand);
        }
                     
        //---当滑动图片后，改变页码 --------------------
        void BannerView_ItemSelected(object sender, CurrentItemChangedEventArgs e)
        {
            // PageModel is null whenever the BindingContext is not a
            // MiniShopLeaseHouseDetailsPageModel, including before one is assigned. Position
            // changes in that state leave the counter text untouched.
            if (PageModel != null)
            {
                // Position is zero-based, so adding 1 gives the number shown: swiping to the third
                // image (Position 2) displays "3".
                _currentLabel.Text = (BannerView.Position + 1).ToString();
                // The same string is also written to the model's currentText, so the model knows
                // which image is on screen without reading the carousel.
                PageModel.currentText = _currentLabel.Text;
            }
        }
        //------------------------------------------------
        public void SetLayouts()
        {
            //总布局
            WholeGrid = new Grid
            {
                RowSpacing = 0,
                ColumnSpacing = 0,
                Padding = new Thickness(0, 0, 0, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            // WholeGrid has one star column filling the width. Every layer added at the end of
            // this method goes into the same cell, so they overlap rather than stack.
            WholeGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            WholeGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            // WholeLayout is the scrolling content: banner, first three blocks, description, and
            // community profile, separated by thin lines.
            WholeLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0, 0, 0, 0),
                Spacing = 0,
            };
            //点击总布局
            TapGestureRecognizer WholeCommand = new TapGestureRecognizer();
            // Any tap within the scroll content is offered to WholeCommand.
            WholeCommand.SetBinding(TapGestureRecognizer.CommandProperty, "WholeCommand", BindingMode.Default);
            WholeLayout.GestureRecognizers.Add(WholeCommand);
            // A 44-high custom bar in place of the hidden system bar. The title expands between
            // the return and more icons, and long titles are cut at the tail.
            NavigationBar = new StackLayout
            {
                BackgroundColor=Color.FromHex("#ffa509"),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 44,
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    Return,//返回
                    Title,//标题
                    More//三个点
                }
            };
            //判断平台是否为ios
            if (Device.RuntimePlatform == Device.iOS)
            {
                // On iOS the bar reserves 20 at the top and none at the bottom.
                NavigationBar.Padding = new Thickness(15, 20, 15, 0);
            }
            else
            {
                // On other platforms there is no top padding, and 5 is reserved at the bottom.
                NavigationBar.Padding = new Thickness(15, 0, 15, 5);
            }
            //编辑图标+标签总布局
            EditLayout = new StackLayout
            {
                 HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Padding = new Thickness(10, 0, 10, 0),
                BackgroundColor = Color.FromHex("#ffa509"),
                Spacing=15,
                HeightRequest = 40,
                Orientation = StackOrientation.Horizontal,
                Children = { Edit, EditLable }
            };
            // The whole edit row, not just its icon, runs GoEditCommand when tapped.
            TapGestureRecognizer GoEditCommand = new TapGestureRecognizer();
            GoEditCommand.SetBinding(TapGestureRecognizer.CommandProperty, "GoEditCommand", BindingMode.Default);
            EditLayout.GestureRecognizers.Add(GoEditCommand);
            //删除图标+标签总布局
            DeleteLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Padding = new Thickness(10, 0, 10, 0),
                BackgroundColor = Color.FromHex("#ffa509"),
                Spacing=15,
                HeightRequest = 40,
                Orientation = StackOrientation.Horizontal,
                Children = { Delete, DeleteLable }
            };
            //编辑删除总布局
            Edit_Delete_Layout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Start,
                Padding = new Thickness(0, 11, 5, 0),
                Spacing = 0,
                WidthRequest=80,
                HeightRequest = 81,
                Children = { EditLayout, CreateWhiteLine(), DeleteLayout }
            };
            //编辑背景删除总布局
            Edit_Delete_Grid = new Grid
            {
                RowSpacing = 0,
                ColumnSpacing = 0,
                Padding = new Thickness(0, 0, 0, 0),
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill,
            };
            // The edit/delete grid has a single auto-sized cell. The background image and the
            // panel are added to the same position, so the panel draws over the image.
            Edit_Delete_Grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            Edit_Delete_Grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            Edit_Delete_Grid.Children.Add(EditBackgroundImage, 0, 1);
            Edit_Delete_Grid.Children.Add(Edit_Delete_Layout, 0, 1);
            //透明条，编辑背景删除总布局
            Edit_Delete_Layouts = new StackLayout
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Start,
                BackgroundColor=Color.Transparent,
                Padding = new Thickness(0, 0, 0, 0),
                Spacing = 0,
                Children = { TransparentBoxViewTop, Edit_Delete_Grid }
            };
            //显示隐藏编辑删除控件
            Edit_Delete_Layouts.SetBinding(VisualElement.IsVisibleProperty, "Edit_Delete_IsVisible");
            // The page counter sits at the bottom-right of the banner, 6 in from the right and
            // bottom edges, as current, "/", total.
            StackLayout _numberLayout = new StackLayout
            {
                Margin = new Thickness(0, 0, 6, 6),
                VerticalOptions = LayoutOptions.EndAndExpand,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                BackgroundColor = Color.Transparent,
                Orientation = StackOrientation.Horizontal,
                Children =
              {
                  _currentLabel,
                  new Label() { Text = "/", TextColor = Color.White, FontSize = 16 },
                  _totalLabel
              }
            };
            // Label.IsVisibleProperty is the visibility property every view inherits, so binding
            // it on this StackLayout hides or shows the whole counter according to isnumber.
            _numberLayout.SetBinding(Label.IsVisibleProperty, "isnumber");
            //轮播图布局
            BannerGrid = new Grid
            {
                RowSpacing = 0,
                Children =
                {
                    { BannerView, 0, 0 },
                    { BannerDefault, 0, 0 },
                    {_numberLayout,0,0}
                }
            };
            // A tap on the banner area runs the same TransparentBoxViewCommand as the strip above
            // the edit/delete panel.
            TapGestureRecognizer BannerGridCommand = new TapGestureRecognizer();
            BannerGridCommand.SetBinding(TapGestureRecognizer.CommandProperty, "TransparentBoxViewCommand", BindingMode.Default);
            BannerGrid.GestureRecognizers.Add(BannerGridCommand);
            WholeLayout.Children.Add(BannerGrid);
            //--------------------------------------------------------------
            FirstBlock = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Padding = new Thickness(15, 0, 15, 0)
            };
            //房源名称布局
            TitleNameLayout = new StackLayout
            {
                BackgroundColor = Color.White,
               
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0, 10, 0, 0),
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
                Children = { TitleName }
            };
            //把房源名称布局放到房源布局中
            FirstBlock.Children.Add(TitleNameLayout);
            //住宅标签布局
            ResidentialLableLayout = new StackLayout
            {
                
                
                Padding = new Thickness(3, 0, 3, 0),
                Spacing = 0,
                BackgroundColor = Color.White,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Children = { ResidentialLable }
            };
            //住宅标签线布局
            ResidentialLableLine = new StackLayout
            {
                Padding = new Thickness(0.5, 0.5, 0.5, 0.5),
                Spacing = 0,
                BackgroundColor = Color.FromHex("#16d998"),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                Children =
                {
                    ResidentialLableLayout
                }
            };
            // The border colour starts from the literal hex value but is bound to
            // ResidentialLableLineColor. The 0.5 padding around the white inner layout is what
            // shows that colour as a thin edge.
            ResidentialLableLine.SetBinding(VisualElement.BackgroundColorProperty, "ResidentialLableLineColor");
            //平米数和住宅标签总布局
            TitleName_Area_Residential_Layout = new StackLayout
            {
                Padding = new Thickness(0, 10, 0, 10),
                Spacing = 5,
      
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start,
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    TitleName_Area,
                    ResidentialLableLine
                }
            };
            //房源名称平米数住宅标签总布局布局
            FirstBlock.Children.Add(TitleName_Area_Residential_Layout);
            // The first block follows the banner. Each block after it is separated by a fresh line
            // from CreateLine.
            WholeLayout.Children.Add(FirstBlock);
            WholeLayout.Children.Add(CreateLine());
            //第二块
            SecondBlock = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Padding = new Thickness(0, 0, 0, 0)
            };
            //价格布局
            PriceLayout = new StackLayout
            {
                 BackgroundColor=Color.White,
                HorizontalOptions = LayoutOptions.FillAndExpand,

                Children = { Price }
            };
            //室厅布局
            RoomLayout = new StackLayout
            {
                BackgroundColor = Color.White,

                HorizontalOptions = LayoutOptions.FillAndExpand,
                Children = { Room }
            };
            //平米布局
            AreaLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.White,
                Children = { Area }
            };
            //价格室厅平米总布局
            Price_Room_Area_Layout = new Grid
            {
                BackgroundColor = Color.FromHex("#d5d5d5"),
                ColumnSpacing = 0.5,
                Padding = new Thickness(0, 0, 0, 0),
                RowSpacing = 0
            };
            // Three equal star columns give price, room and area each a third of the width. The
            // 0.5 column spacing over the grid's background colour draws the two dividers.
            for (int i = 0; i < 3; i++)
            {
                Price_Room_Area_Layout.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            }
            Price_Room_Area_Layout.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            Price_Room_Area_Layout.Children.Add(PriceLayout, 0, 1);
            Price_Room_Area_Layout.Children.Add(RoomLayout, 1, 1);
            Price_Room_Area_Layout.Children.Add(AreaLayout, 2, 1);
            //顶部白色布局
            TopWhiteCover = new StackLayout
            {
                Spacing = 0,
                Padding = new Thickness(0, 0, 0, 0),
                BackgroundColor = Color.White,
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 10
            };
            //底部白色布局
            BottomWhiteCover = new StackLayout
            {
                Spacing = 0,
                Padding = new Thickness(0, 0, 0, 0),
                BackgroundColor = Color.White,
                VerticalOptions = LayoutOptions.EndAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 10
            };
            //把三个总布局放到第二块布局中
            SecondBlock.Children.Add(TopWhiteCover);
            // The price row is sandwiched between the two white 10-high strips.
            SecondBlock.Children.Add(Price_Room_Area_Layout);
            SecondBlock.Children.Add(BottomWhiteCover);
            WholeLayout.Children.Add(SecondBlock);
            WholeLayout.Children.Add(CreateLine());
            //第三块第一行
            ThirdBlock = new StackLayout
            {
                 HorizontalOptions = LayoutOptions.FillAndExpand,
               
               Spacing=0,
               Padding = new Thickness(15,10, 15, 0),
            };
            //装修楼层布局
            BlockGrid = new Grid
            {

                ColumnSpacing = 0,
                Padding = new Thickness(0, 0,0,0),
            };
            // BlockGrid has one auto row. Its two stacks are placed side by side at column indices
            // 0 and 1.
            BlockGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            //物业类型布局
            PropertyLayout = new StackLayout
            {
               
                Padding = new Thickness(0, 0,0,0),
                Spacing = 5,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.EndAndExpand,
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                   PropertyType,
                   PropertyTypeName
                }
            };
            //建筑类型布局
            BuildTypeLayout = new StackLayout
            {
                 Padding = new Thickness(0, 0,0,0),
                Spacing = 5,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.End,
               
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                   BuildType,
                   BuildTypeName
                }
            };
            //朝向布局
            TowardLayout = new StackLayout
            {
                 Padding = new Thickness(0, 0,0,0),
                Spacing = 5,
                HorizontalOptions = LayoutOptions.Start,
                  VerticalOptions = LayoutOptions.EndAndExpand,
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                   Toward,
                   TowardName
                }
            };
            //装修布局
            DecorateLayout = new StackLayout
            {
                 Padding = new Thickness(0, 0,0,0),
                VerticalOptions = LayoutOptions.Center,
                Spacing = 5,
                HorizontalOptions = LayoutOptions.Start,
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                   Decorate,
                   DecorateName
                }
            };
            //楼层布局
            FloorLayout = new StackLayout
            {
                 Padding = new Thickness(0, 0,0,0),
                VerticalOptions = LayoutOptions.Center,
                Spacing = 5,
                HorizontalOptions = LayoutOptions.Start,
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                   Floor,
                   FloorName
                }
            };
            // Left column: property type, build type, then decoration, with 13 between rows.
            var BlockGrid1 = new StackLayout
            {
                Spacing = 13,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Fill,
                Children =
                {
                   PropertyLayout,
                   BuildTypeLayout,
                   DecorateLayout
                }
            };
            // Right column: orientation, then floor, aligned to the end of the grid.
            var BlockGrid2 = new StackLayout
            {
                Spacing = 13,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Fill,
                Children =
                {
                   TowardLayout,
                   FloorLayout
                }
            };
            // Both columns go in at row index 1, so they share a row, with the left stack in
            // column 0 and the right stack in column 1.
            BlockGrid.Children.Add(BlockGrid1, 0, 1);
            BlockGrid.Children.Add(BlockGrid2, 1, 1);
            ThirdBlock.Children.Add(BlockGrid);
            //标签第二行
            //地铁附近标签
            SubwayNearLableLayout = new StackLayout
            {
                 HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(3, 0, 3, 0),
                Spacing = 0,
                BackgroundColor = Color.White,
                Children = { SubwayNearLable }
            };
            // The inner layout hides with its label. The border layout below repeats the same
            // flag, so the whole tag collapses.
            SubwayNearLableLayout.SetBinding(VisualElement.IsVisibleProperty, "IsVisibleSubwayNearLable");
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
            // Hiding the outer border removes the whole subway tag from the horizontal tag row.
            SubwayNearLableLine.SetBinding(VisualElement.IsVisibleProperty, "IsVisibleSubwayNearLable");

            //停车场标签
            CarportLableLayout = new StackLayout
            {
                Padding = new Thickness(3, 0, 3, 0),
                Spacing = 0,
                BackgroundColor = Color.White,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Children = { CarportLable }
            };
            // The parking tag's inner layout shares the IsVisibleCarportLable flag with its label
            // and border.
            CarportLableLayout.SetBinding(VisualElement.IsVisibleProperty, "IsVisibleCarportLable");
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
            // Hiding this border removes the parking tag from the row.
            CarportLableLine.SetBinding(VisualElement.IsVisibleProperty, "IsVisibleCarportLable");
            //中小附近标签
            SchoolNearLableLayout = new StackLayout
            {
                 HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(3, 0, 3, 0),
                Spacing = 0,
                BackgroundColor = Color.White,
                Children = { SchoolNearLable }
            };
            // The school tag's inner layout follows IsVisibleSchoolNearLable.
            SchoolNearLableLayout.SetBinding(VisualElement.IsVisibleProperty, "IsVisibleSchoolNearLable");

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
            // Hiding this border removes the school tag from the row.
            SchoolNearLableLine.SetBinding(VisualElement.IsVisibleProperty, "IsVisibleSchoolNearLable");
            //第四个标签
            FourthLabelLayout = new StackLayout
            {
                 HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(3, 0, 3, 0),
                Spacing = 0,
                BackgroundColor = Color.White,
                Children = { FourthLabel }
            };
            // The fourth tag's inner layout follows IsVisibleFourthLabel.
            FourthLabelLayout.SetBinding(VisualElement.IsVisibleProperty, "IsVisibleFourthLabel");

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
            // Hiding this border removes the fourth tag from the row.
            FourthLabelLine.SetBinding(VisualElement.IsVisibleProperty, "IsVisibleFourthLabel");
            //地铁附近停车场中小标签
            LableLayout = new StackLayout
            {
                 HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Padding = new Thickness(0, 10,0, 10),
                Orientation = StackOrientation.Horizontal,
                Spacing = 5,
                Children =
                {
                   SubwayNearLableLine,
                   CarportLableLine,
                   SchoolNearLableLine,
                   FourthLabelLine
                }
            };
            //第三块第二行
            ThirdBlock.Children.Add(LableLayout);
            // The third block holds the two-column field grid first and the tag row below it.
            WholeLayout.Children.Add(ThirdBlock);
            WholeLayout.Children.Add(CreateLine());
            //第四块
            PropertyDescriptionLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                 HeightRequest=45,
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(15, 0, 15, 0),
                Children = { PropertyDescription }
            };
            // The description heading row has a fixed height of 45 and is always visible. Only the
            // content below it can be hidden.
            WholeLayout.Children.Add(PropertyDescriptionLayout);

            // The description text sits in its own padded container so it can be hidden as a unit
            // through PALayoutIsVisible.
            var PropertyDLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Spacing = 0,
                Padding = new Thickness(15, 0, 15, 0),
                Children = { PropertyDescriptionContext }
            };
            // Both this flag and isDescription on the label must be true for the description text
            // to appear.
            PropertyDLayout.SetBinding(VisualElement.IsVisibleProperty, "PALayoutIsVisible");
            WholeLayout.Children.Add(PropertyDLayout);

            //小区概况布局
            WholeLayout.Children.Add(CreateLine());
            // The community-profile row is 45 high, with the caption expanding and the arrow at
            // its end. Both carry the same command.
            CommunityProfileLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = 45,
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(15, 0, 15, 0),
                Children =
                {
                    CommunityProfile,
                    GoCommunityProfile
                }
            };
            // This is the last content row. A closing line follows it, and nothing after it is
            // added to WholeLayout.
            WholeLayout.Children.Add(CommunityProfileLayout);
            //弹框总布局
            WholeLayout.Children.Add(CreateLine());
            // The dialog header is 45 high and uses the same background colour as the navigation
            // bar.
            BouncedTitleLayout = new StackLayout
            {
                HeightRequest = 45,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                BackgroundColor = Color.FromHex("#ffa509"),
                Children = { BouncedTitle }
            };
            // The shadow fills the whole grid cell at half opacity. It is visible only while
            // isAshesShadow is true.
            AshesShadow = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.FromHex("#333333"),
                Opacity = 0.5
            };
            AshesShadow.SetBinding(VisualElement.IsVisibleProperty, "isAshesShadow");
            // The button row needs 350 horizontally: two 150-wide buttons, their 10 margins, and
            // 15 of padding on each side. This is the lower bound for the dialog width. For
            // example, a 375-wide screen gives Math.Max(375 - 40, 350) = 350, and a 414-wide
            // screen gives 374.
            BtnLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Center,
                Padding = new Thickness(15, 0, 15, 20),
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    ConfirmBtn,
                    CancelBtn
                }
            };
            // The dialog width comes from the screen width read in the constructor. ScreenW must
            // therefore be set before SetLayouts runs. For example, a 375-wide screen gives a
            // 335-wide dialog, centred with 20 on each side; it is never narrower than the 350-wide
            // button row. The width is fixed once built; later size changes do not update it.
            BouncedLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions=LayoutOptions.Center,
                BackgroundColor = Color.FromHex("#ffffff"),
                WidthRequest = Math.Max(ScreenW - 40,
                    ConfirmBtn.WidthRequest + ConfirmBtn.Margin.HorizontalThickness
                    + CancelBtn.WidthRequest + CancelBtn.Margin.HorizontalThickness
                    + BtnLayout.Padding.HorizontalThickness),
                Children =
                {
                    BouncedTitleLayout,
                    MessageOne,
                    MessageTwo,
                    MessageThree,
                    BtnLayout
                }
            };
            // The dialog and the shadow are controlled by two separate flags, so showing the
            // dialog does not by itself dim the page.
            BouncedLayout.SetBinding(VisualElement.IsVisibleProperty, "isBouncedLayout");
            //--------------------------------------------------------------
            HousingDetailsLayout = new StackLayout
            {
                Padding = new Thickness(0, 0, 0, 0),
                Spacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                BackgroundColor = Color.FromHex("#ffb709"),
                Children = { HousingDetails }
            };
            // The details icon and its label each sit in a layout with the same background, so the
            // 5 spacing between them does not show a gap in another colour.
            HousingDetailsLabelLayout = new StackLayout
            {
                Padding = new Thickness(0, 0, 0, 0),
                Spacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                BackgroundColor = Color.FromHex("#ffb709"),
                Children = { HousingDetailsLabel }
            };
            // The details group is 49 high, matching the bottom row and the transparent details
            // box above it.
            HImageAndLabelLayout = new StackLayout
            {
                Padding = new Thickness(0, 0, 0, 0),
                Spacing = 5,
                HeightRequest = 49,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.End,
                BackgroundColor = Color.FromHex("#ffb709"),
                Orientation = StackOrientation.Horizontal,
                Children = { HousingDetailsLayout, HousingDetailsLabelLayout }
            };

            //------------------------------------------------------------
            ShareLayout = new StackLayout
            {
                Padding = new Thickness(0, 0, 0, 0),
                Spacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                BackgroundColor = Color.FromHex("#ffa509"),
                Children = { Share }
            };
            // The share pair uses the navigation bar's background colour, while its neighbours on
            // either side use a second shade.
            ShareLabelLayout = new StackLayout
            {
                Padding = new Thickness(0, 0, 0, 0),
                Spacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                BackgroundColor = Color.FromHex("#ffa509"),
                Children = { ShareLabel }
            };
            // The share group is 49 high and sits in the middle of the bottom bar.
            SImageAndLabelLayout = new StackLayout
            {
                Padding = new Thickness(0, 0, 0, 0),
                Spacing = 5,
                HeightRequest = 49,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.End,
                BackgroundColor = Color.FromHex("#ffa509"),
                Orientation = StackOrientation.Horizontal,
                Children = { ShareLayout, ShareLabelLayout }
            };
            //----------------------------------------------------------
            PreviewLayout = new StackLayout
            {
                Padding = new Thickness(0, 0, 0, 0),
                Spacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                BackgroundColor = Color.FromHex("#ffb709"),
                Children = { Preview }
            };
            // The preview label layout uses the same shade as the details group.
            PreviewLabelLayout = new StackLayout
            {
                Padding = new Thickness(0, 0, 0, 0),
                Spacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                BackgroundColor = Color.FromHex("#ffb709"),
                Children = { PreviewLabel }
            };
            // The preview group is 49 high and sits at the right end of the bottom bar.
            PImageAndLabelLayout = new StackLayout
            {
                Padding = new Thickness(0, 0, 0, 0),
                Spacing = 5,
                HeightRequest = 49,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.End,
                BackgroundColor = Color.FromHex("#ffb709"),
                Orientation = StackOrientation.Horizontal,
                Children = { PreviewLayout, PreviewLabelLayout }
            };
            //-------------------------------------
            HousingDetailsAndShareAndPreview = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.End,
                BackgroundColor = Color.White,
                ColumnSpacing = 0,
                Padding = new Thickness(0, 0, 0, 0),
                RowSpacing = 0
            };
            // The bottom bar's row is fixed at 49 high, the same height as the groups and the
            // transparent tap boxes.
            for (int i = 0; i < 2; i++)
            {
                HousingDetailsAndShareAndPreview.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            }
            HousingDetailsAndShareAndPreview.RowDefinitions.Add(new RowDefinition { Height = 49 });
            // The three groups are placed side by side in row 0 at column indices 0, 1 and 2, in
            // the order details, share, preview. The transparent boxes in Share_Preview_Details
            // follow the same order.
            HousingDetailsAndShareAndPreview.Children.Add(HImageAndLabelLayout, 0, 0);
            HousingDetailsAndShareAndPreview.Children.Add(SImageAndLabelLayout, 1, 0);
            HousingDetailsAndShareAndPreview.Children.Add(PImageAndLabelLayout, 2, 0);
            // Only WholeLayout scrolls. Expanding vertically lets it take the height left between
            // the navigation bar and the bottom bar, so both bars stay in place.
            var scrollLayout = new ScrollView
            {
                Content = WholeLayout,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            //整体内容
            StackLayout Foreground = new StackLayout
            {
                Spacing = 0,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Children =
                {
                    NavigationBar,
                    scrollLayout,
                    HousingDetailsAndShareAndPreview
                }
            };
            // The transparent tap row is 49 high and aligned to the bottom. Its three boxes each
            // expand horizontally and share the width equally, lining up with the visible groups
            // underneath.
            Share_Preview_Details = new StackLayout
            {
                Spacing = 0,
                HeightRequest = 49,
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.End,
                Orientation = StackOrientation.Horizontal,
                Children = { DetailsBox, ShareBox, PreviewBox }
            };
            // The order of these five adds sets the drawing order within the shared cell. The main
            // content is at the back, then the edit/delete menu, the transparent bottom tap row,
            // the shadow, and the dialog on top.
            WholeGrid.Children.Add(Foreground, 0, 1);
            WholeGrid.Children.Add(Edit_Delete_Layouts, 0, 1);
            WholeGrid.Children.Add(Share_Preview_Details, 0, 1);
            WholeGrid.Children.Add(AshesShadow, 0, 1);
            WholeGrid.Children.Add(BouncedLayout, 0, 1);
        }
        #endregion
        //设置分割线
        public static BoxView CreateLine()
        {
            // A new 0.5-high line is returned on each call, because one view can only be placed
            // under one parent. Each separator in WholeLayout is therefore its own instance.
            var Line = new BoxView
            {
                Margin = new Thickness(0, 0, 0, 0),
                HeightRequest = 0.5,
                BackgroundColor = Color.FromHex("#eeeeee"),
                HorizontalOptions = LayoutOptions.FillAndExpand,
            };
            // Returns the new line; the caller owns it and places it.
            return Line;
        }
        //设置白色分割线
        public static BoxView CreateWhiteLine()
        {
            // The white line is inset 10 from the left. It separates the edit and delete rows
            // inside the menu panel.
            var Line = new BoxView
            {
                Margin = new Thickness(10, 0, 0, 0),
                HeightRequest = 0.5,
                BackgroundColor = Color.White,
                HorizontalOptions = LayoutOptions.FillAndExpand,
            };
            return Line;
        }
        #region PageModel
        public MiniShopLeaseHouseDetailsPageModel PageModel
        {
            // The "as" cast returns null when no binding context is set or it has another type.
            // BannerView_ItemSelected relies on that null check.
            get { return BindingContext as MiniShopLeaseHouseDetailsPageModel; }
        }
        #endregion
    }
}
