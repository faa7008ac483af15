/*
 * Builds, entirely in code, a Xamarin.Forms page for editing a second-hand house listing. Its
 * texts, visibility flags, commands and picture lists come by name from a
 * MiniShopEditSecondHousePageModel set as BindingContext. The constructor runs InitCtrls, which
 * creates the labels and images and attaches their bindings, and then SetLayouts. SetLayouts wraps
 * those controls in 45-high rows, groups the rows into four blocks with dividers, appends the
 * picture grid from GetHouseAndRoomTypeImgV, and places the bar, the scroll area and the save
 * button in a RelativeLayout. The three picture controls raise Listener, which runs noteMe to
 * rewrite the count labels and copy each control's selection into the view model. The bar height
 * and the bottom strip depend on the platform and on a device-type string resolved from FreshIOC.
 */
using FenviVex.Common;
using FenviVex.Control;
using FenviVex.PageModels.MiniShop;
using FenviVex.Services;
using Xamarin.Forms;

namespace FenviVex.Pages.MiniShop
{
    /// <summary>
    /// This page edits a second-hand home listing. It has a fixed top bar, a scrolling body of four
    /// info blocks plus a picture section, and a fixed save button at the bottom. The body content
    /// comes from MiniShopEditSecondHousePageModel through bindings.
    /// </summary>
    public class MiniShopEditSecondHousePage : BaseContentPage
    {
        /// <summary>
        /// These public members are filled during construction: InitCtrls creates the controls and
        /// SetLayouts creates the row layouts. SetLayouts places the instances that exist when it
        /// runs. Assigning a different control to one of these properties afterwards changes the
        /// property but not what the page shows.
        /// </summary>
        public Image Return { get; set; }
        /// <summary>
        /// Title has FillAndExpand inside the horizontal bar, so it takes the width left between
        /// the 22-wide Return image and Save, and centres its text in that space.
        /// </summary>
        public Label Title { get; set; }
        /// <summary>
        /// Save is the bar's last child. Because Title expands before it, Save ends up at the right
        /// edge, inside the bar's 15 side padding.
        /// </summary>
        public Label Save { get; set; }
        /// <summary>
        /// Built in SetLayouts with the same orange as SaveEdit. rootRel places it at the top of
        /// the page, outside the scroll area, so it stays fixed while the blocks scroll beneath it.
        /// </summary>
        public StackLayout NavigationBar { get; set; }
        public Label HousesLabel { get; set; }
        /// <summary>
        /// Value half of the first row. Its text is bound to HousesLabelNameText, and its width is
        /// capped at ScreenWidth - 110 with tail truncation.
        /// </summary>
        public Label HousesLabelName { get; set; }
        /// <summary>
        /// Holds only the inner horizontal row. The padded wrapper that adds the divider is a local
        /// in SetLayouts and is not kept in any property.
        /// </summary>
        public StackLayout HousesLayout { get; set; }
        /// <summary>
        /// A single label that fills its 45-high row and centres its bound text, so this row has no
        /// caption/value split. The view model supplies the entire row text through
        /// Residential_BuyingSellingText.
        /// </summary>
        public Label Residential_BuyingSelling { get; set; }
        public StackLayout Residential_BuyingSellingLayout { get; set; }
        /// <summary>
        /// Among the captions of the caption/value rows, only Decorate and Toward have their own
        /// Text bound, to DecorateText and TowardText. The other captions keep their literal text
        /// whatever the view model holds.
        /// </summary>
        public Label Decorate { get; set; }
        public Label DecorateName { get; set; }
        /// <summary>
        /// DecorateLayout itself carries no IsVisible binding. The isDecoratesLayout flag sits on
        /// the wrapper that SetLayouts adds to FirstBlock, so setting IsVisible on this property
        /// directly would hide the row but leave its divider in place.
        /// </summary>
        public StackLayout DecorateLayout { get; set; }
        public Label Toward { get; set; }
        public Label TowardName { get; set; }
        public StackLayout TowardLayout { get; set; }
        /// <summary>
        /// In the area row only AreaNumber is bound, to AreaNumberText. The caption and the unit
        /// stay fixed.
        /// </summary>
        public Label Area { get; set; }
        public Label AreaNumber { get; set; }
        public Label AreaUnit { get; set; }
        /// <summary>
        /// Added straight to SecondBlock, which carries the 15 side padding itself, so this row has
        /// no wrapper of its own and its divider is a sibling in the block.
        /// </summary>
        public StackLayout AreaLayout { get; set; }
        public Label Price { get; set; }
        public Label PriceNumber { get; set; }
        public Label PriceUnit { get; set; }
        /// <summary>
        /// Built like AreaLayout: a fixed caption, a number bound to PriceNumberText and a fixed
        /// unit, placed directly in SecondBlock and followed by its own divider.
        /// </summary>
        public StackLayout PriceLayout { get; set; }
        public Label DoorModel { get; set; }
        public Label DoorModelRoom { get; set; }
        public Label DoorModelHall { get; set; }
        public Label DoorModelWho { get; set; }
        /// <summary>
        /// Row holding the DoorModel caption and three separately bound labels: DoorModelRoom,
        /// DoorModelHall and DoorModelWho. Its IsVisible is bound to isDoorModel on the row itself
        /// rather than on a wrapper.
        /// </summary>
        public StackLayout DoorModelLayout { get; set; }
        public Label State { get; set; }
        public Label StateName { get; set; }
        /// <summary>
        /// The state row sits in ThirdBlock inside a wrapper that has 15 side padding. No
        /// visibility binding is attached to either the row or the wrapper.
        /// </summary>
        public StackLayout StateLayout { get; set; }
        public Label TypeLabel { get; set; }
        public Label TypeLabelName { get; set; }
        /// <summary>
        /// Unlike StateLayout, this row carries its own 15 padding, and the wrapper around it,
        /// which has no padding, is the element bound to isTypeLayout.
        /// </summary>
        public StackLayout TypeLayout { get; set; }
        public Label StatusQuo { get; set; }
        public Label StatusQuoName { get; set; }
        public StackLayout StatusQuoLayout { get; set; }
        public Label Source { get; set; }
        public Label SourceName { get; set; }
        /// <summary>
        /// SourceLayout and EntrustLayout are built like TypeLayout, with the padding on the row.
        /// Their wrappers have no visibility binding, so the view-model flags do not hide these
        /// rows.
        /// </summary>
        public StackLayout SourceLayout { get; set; }
        public Label Entrust { get; set; }
        public Label EntrustName { get; set; }
        public StackLayout EntrustLayout { get; set; }
        public Label EditTitle { get; set; }
        public Label EditTitleName { get; set; }
        public Image EditTitleJump { get; set; }
        /// <summary>
        /// A three-part row of caption, bound value and arrow image. Each part has its own tap
        /// recognizer for EditTitleCommand, and the row layout itself carries none.
        /// </summary>
        public StackLayout EditTitleLayout { get; set; }
        public Label EditDescribe { get; set; }
        public Label EditDescribeName { get; set; }
        public Image EditDescribeJump { get; set; }
        public StackLayout EditDescribeLayout { get; set; }
        public Label DoorModelImage { get; set; }
        public AddImgWithWarpView DorrModelAddImg { get; set; }
        public StackLayout DoorModelImageLayout { get; set; }

        public Label IndoorImage { get; set; }
        public AddImgWithWarpView IndoorAddImg { get; set; }
        public StackLayout IndoorImageLayout { get; set; }

        public Label ExteriorImage { get; set; }
        public AddImgWithWarpView ExteriorAddImg { get; set; }
        public StackLayout ExteriorImageLayout { get; set; }
        /// <summary>
        /// The 49-high orange label that fills the bottom bar. Its taps are handled by the
        /// recognizer on SaveEditLayout, not by one on the label.
        /// </summary>
        public Label SaveEdit { get; set; }
        /// <summary>
        /// Wrapper around SaveEdit. rootRel positions it at the bottom and sizes it, and it carries
        /// the SaveEditCommand recognizer.
        /// </summary>
        public StackLayout SaveEditLayout { get; set; }

        /// <summary>
        /// Root view of the page. Its three children are placed only by constraint functions, which
        /// are evaluated again on each layout pass from the parent's current size.
        /// </summary>
        private RelativeLayout rootRel;
        /// <summary>
        /// The three picture controls shown on the page. GetHouseAndRoomTypeImgV creates them and
        /// noteMe reads them, and they stay null until SetLayouts has called that method.
        /// </summary>
        private AddImgWithWarpView houseTypeImgCtrl { get; set; }
        private AddImgWithWarpView inDoorImgCtrl { get; set; }
        private AddImgWithWarpView outDoorImageCtrl { get; set; }
        /// <summary>
        /// Count labels shown beside the picture captions. noteMe overwrites their text, and no
        /// binding is attached to them.
        /// </summary>
        private Label currPictureNumLab;
        private Label currPictureNumLab_ForRoom;
        private Label curraddExteriorImageNumLab;
        /// <summary>
        /// Grid wrapping the three picture sections. GetHouseAndRoomTypeImgV builds it, and
        /// SetLayouts appends it last to WholeLayout and binds its visibility.
        /// </summary>
        public Grid EditImageGrid { get; set; }

        /// <summary>
        /// The blocks are vertical stacks with Spacing 0, added to WholeLayout in order: first,
        /// second, third, fourth, then the picture grid. FirstBlock has no padding of its own; each
        /// of its rows gets 15 side padding from a wrapper.
        /// </summary>
        public StackLayout FirstBlock { get; set; } //经营类
        /// <summary>
        /// SecondBlock has 15 side padding itself, so all its rows and dividers are inset by 15 on
        /// both sides.
        /// </summary>
        public StackLayout SecondBlock { get; set; } //基本信息
        /// <summary>
        /// ThirdBlock holds the State, TypeLabel, StatusQuo, Source and Entrust rows, each a row
        /// plus divider inside a wrapper. Where the 15 padding goes varies from row to row.
        /// </summary>
        public StackLayout ThirdBlock { get; set; }
        /// <summary>
        /// FourthBlock has 15 side padding itself and holds the title and description rows, whose
        /// taps run the edit commands.
        /// </summary>
        public StackLayout FourthBlock { get; set; } //标题与描述
        public StackLayout FifthBlock { get; set; }

        /// <summary>
        /// The only scrolling region. It holds WholeLayout, while the bar and the save button are
        /// placed beside it in rootRel and do not scroll.
        /// </summary>
        public ScrollView ScorllWholeLayout { get; set; }
        /// <summary>
        /// The vertical stack inside ScorllWholeLayout. SetLayouts adds its children once, during
        /// construction, and nothing in this class adds or removes them later.
        /// </summary>
        public StackLayout WholeLayout { get; set; }
        public StackLayout mainStackL { get; set; }
        /// <summary>
        /// This is null until a MiniShopEditSecondHousePageModel is set as the BindingContext.
        /// </summary>
        public MiniShopEditSecondHousePageModel ViewModel
        {
            // Evaluated on each access, so it follows BindingContext changes. noteMe reads it
            // through this getter every time a picture control reports a change.
            get
            { return this.BindingContext as MiniShopEditSecondHousePageModel; }
        }
        /// <summary>
        /// This is read once, when the page object is created. It depends on
        /// Application.Current.MainPage already existing. The widths derived from it don't follow
        /// later size changes.
        /// </summary>
        double ScreenWidth = Application.Current.MainPage.Width;
        /// <summary>
        /// Everything is built synchronously in the constructor. Until a BindingContext is
        /// assigned, the labels show their literal texts and every recognizer's command is unset,
        /// so taps do nothing.
        /// </summary>
        public MiniShopEditSecondHousePage()
        {
            // The platform bar is hidden because this page draws its own bar with the return image
            // and title.
            NavigationPage.SetHasNavigationBar(this, false);
            // The page itself gets no padding on iOS. Spacing at the top comes from the navigation
            // bar's own padding.
            if (Device.RuntimePlatform == Device.iOS)
            {
                this.Padding = new Thickness(0, 0, 0, 0);
            }
            // White also shows behind the rows that set no BackgroundColor of their own, such as
            // the decoration and state rows. The grey comes only from the dividers and bands.
            this.BackgroundColor = Color.White;
            // InitCtrls must run before SetLayouts, because the layouts place the controls it
            // creates. SetLayouts must run before Content is set, because it builds rootRel.
            this.InitCtrls();
            this.SetLayouts();
            this.Content = rootRel;
        }

        /// <summary>
        /// Creates the controls and sets their bindings. Nothing is placed in a layout here.
        /// </summary>
        public void InitCtrls()
        {
            // The string Source is converted to a file image source and resolved from the
            // platform's bundled images. AspectFit keeps the icon inside the 22 by 22 box without
            // stretching it.
            this.Return = new Image()
            {
                Aspect = Aspect.AspectFit,
                HeightRequest = 22,
                WidthRequest = 22,
                Source = "returnPreviou.png",
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center
            };
            // The command is bound rather than assigned, so the recognizer takes ReturnCommand
            // from the BindingContext it inherits through Return.
            var returnTapGesture = new TapGestureRecognizer();
            // Commands and texts are bound by property name against the BindingContext. A renamed
            // view-model property leaves the binding without a value and raises no exception.
            returnTapGesture.SetBinding(TapGestureRecognizer.CommandProperty, "ReturnCommand");
            this.Return.GestureRecognizers.Add(returnTapGesture);

            // The title text is a literal with no binding, so it does not change with the view
            // model.
            this.Title = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                FontSize = 18,
                Text = "修改房源信息",
                TextColor = Color.White,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };

            this.Save = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                FontSize = 14,
                TextColor = Color.White,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };

            //楼盘
            this.HousesLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                FontSize = 14,
                Text = "楼盘",
                TextColor = Color.FromHex("#333333"),
            };
            // WidthRequest caps the value width. With a ScreenWidth of 375 the label is 265 wide,
            // and TailTruncation ends longer names with an ellipsis instead of wrapping them
            // inside the 45-high row.
            this.HousesLabelName = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                LineBreakMode = LineBreakMode.TailTruncation,
                WidthRequest = ScreenWidth - 110,
                FontSize = 14,
                Text = "远洋山水一区",
                TextColor = Color.FromHex("#afafaf")
            };
            // The literal Text is only sample content. Once a BindingContext is set, the bound
            // value replaces it.
            HousesLabelName.SetBinding(Label.TextProperty, "HousesLabelNameText");


            //住宅 —— 买卖
            this.Residential_BuyingSelling = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 11,
                Text = "住宅 —— 买卖",
                TextColor = Color.FromHex("#333333"),
            };
            Residential_BuyingSelling.SetBinding(Label.TextProperty, "Residential_BuyingSellingText");

            //装修
            this.Decorate = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 14,
                Text = "装修",
                TextColor = Color.FromHex("#333333"),
            };
            Decorate.SetBinding(Label.TextProperty, "DecorateText");
            // Caption and value both use FillAndExpand, so the row splits its width between them.
            // End alignment puts the value text against the right edge of its half.
            this.DecorateName = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.End,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 14,
                Text = "简单装修",
                TextColor = Color.FromHex("#afafaf"),
            };
            DecorateName.SetBinding(Label.TextProperty, "DecorateNameText");

            // 朝向
            this.Toward = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 14,
                Text = "朝向",
                TextColor = Color.FromHex("#333333"),
            };
            Toward.SetBinding(Label.TextProperty, "TowardText");
            this.TowardName = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.End,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 14,
                Text = "东南",
                TextColor = Color.FromHex("#afafaf"),
            };
            this.TowardName.SetBinding(Label.TextProperty, "TowardNameText");

            //面积
            this.Area = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                FontSize = 14,
                Text = "面积",
                TextColor = Color.FromHex("#333333"),
            };

            // The caption, number and unit are Start-aligned in a row with Spacing 32, so they
            // read left to right. They do not split the row the way the decoration row does.
            this.AreaNumber = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                FontSize = 14,
                Text = "128.7",
                TextColor = Color.FromHex("#afafaf"),
            };
            AreaNumber.SetBinding(Label.TextProperty, "AreaNumberText");
            // The 32 margin adds to the row's Spacing of 32, so the unit starts 64 after the end
            // of the number.
            this.AreaUnit = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                FontSize = 14,
                Text = "m²",
                TextColor = Color.FromHex("#333333"),
                Margin = new Thickness(32, 0, 0, 0)
            };

            this.Price = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                FontSize = 14,
                Text = "价格",
                TextColor = Color.FromHex("#333333"),
            };

            this.PriceNumber = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                FontSize = 14,
                Text = "550",
                TextColor = Color.FromHex("#afafaf"),
            };
            PriceNumber.SetBinding(Label.TextProperty, "PriceNumberText");
            // Spaced like AreaUnit: 32 of Spacing plus 32 of margin puts the unit 64 past the
            // price number.
            this.PriceUnit = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                FontSize = 14,
                Text = "万",
                TextColor = Color.FromHex("#333333"),
                Margin = new Thickness(32, 0, 0, 0)
            };

            //DoorModel
            this.DoorModel = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                FontSize = 14,
                Text = "户型",
                TextColor = Color.FromHex("#333333"),
            };

            // Room, hall and the DoorModelWho part are three separate labels, each bound to its
            // own view-model text. The row Spacing of 32 keeps them apart.
            this.DoorModelRoom = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                FontSize = 14,
                Text = "3室",
                TextColor = Color.FromHex("#afafaf"),
            };
            DoorModelRoom.SetBinding(Label.TextProperty, "DoorModelRoomText");
            this.DoorModelHall = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                FontSize = 14,
                Text = "1厅",
                TextColor = Color.FromHex("#afafaf"),
            };
            DoorModelHall.SetBinding(Label.TextProperty, "DoorModelHallText");
            this.DoorModelWho = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                FontSize = 14,
                Text = "1卫",
                TextColor = Color.FromHex("#afafaf"),
            };
            DoorModelWho.SetBinding(Label.TextProperty, "DoorModelWhoText");

            //状态
            this.State = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 14,
                Text = "状态",
                TextColor = Color.FromHex("#333333"),
            };
            // The state value is end-aligned in the right half of its row, like the other values
            // in ThirdBlock.
            this.StateName = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.End,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 14,
                Text = "流通",
                TextColor = Color.FromHex("#afafaf"),
            };
            StateName.SetBinding(Label.TextProperty, "StateNameText");

            // The TypeLabel caption is fixed; only TypeLabelName is bound.
            this.TypeLabel = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 14,
                Text = "类型",
                TextColor = Color.FromHex("#333333"),
            };
            this.TypeLabelName = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.End,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 14,
                Text = "流通",
                TextColor = Color.FromHex("#afafaf"),
            };
            TypeLabelName.SetBinding(Label.TextProperty, "TypeLabelNameText");

            //现状
            this.StatusQuo = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 14,
                Text = "现状",
                TextColor = Color.FromHex("#333333"),
            };
            this.StatusQuoName = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.End,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 14,
                Text = "流通",
                TextColor = Color.FromHex("#afafaf"),
            };
            StatusQuoName.SetBinding(Label.TextProperty, "StatusQuoNameText");

            //来源
            this.Source = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 14,
                Text = "来源",
                TextColor = Color.FromHex("#333333"),
            };
            this.SourceName = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.End,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 14,
                Text = "其他",
                TextColor = Color.FromHex("#afafaf"),
            };
            SourceName.SetBinding(Label.TextProperty, "SourceNameText");
            //委托
            this.Entrust = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 14,
                Text = "委托",
                TextColor = Color.FromHex("#333333"),
            };
            this.EntrustName = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.End,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 14,
                Text = "限时独家",
                TextColor = Color.FromHex("#afafaf"),
            };
            EntrustName.SetBinding(Label.TextProperty, "EntrustNameText");

            //标题
            this.EditTitle = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 14,
                Text = "标题",
                TextColor = Color.FromHex("#333333"),
            };
            // The caption, the value and the arrow each get their own recognizer bound to
            // EditTitleCommand, so a tap on any part of the row opens the title editor.
            var editTitleTapGesture = new TapGestureRecognizer();
            editTitleTapGesture.SetBinding(TapGestureRecognizer.CommandProperty, "EditTitleCommand");
            this.EditTitle.GestureRecognizers.Add(editTitleTapGesture);
            // No HorizontalOptions is set, so the width comes from WidthRequest. With a
            // ScreenWidth of 375 the value gets 265 plus 25 of margin, and the 22-wide arrow
            // brings the total to 312 of the 345 left inside FourthBlock's 15 side padding. That
            // leaves 33 for the caption.
            this.EditTitleName = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.End,
                VerticalTextAlignment = TextAlignment.Center,
                WidthRequest = ScreenWidth - 110,
                Margin = new Thickness(20, 0, 5, 0),
                LineBreakMode = LineBreakMode.TailTruncation,
                FontSize = 14,
                Text = "请输入房源标题",
                TextColor = Color.FromHex("#afafaf"),
            };
            // The binding path is TitleNameText, not a name built from the label's own name. A
            // rename in the view model has to match this string.
            EditTitleName.SetBinding(Label.TextProperty, "TitleNameText");
            var editTitleNameTapGesture = new TapGestureRecognizer();
            editTitleNameTapGesture.SetBinding(TapGestureRecognizer.CommandProperty, "EditTitleCommand");
            this.EditTitleName.GestureRecognizers.Add(editTitleNameTapGesture);
            // The arrow is End-aligned and follows the fixed-width value label, so its position
            // depends on that label's WidthRequest.
            this.EditTitleJump = new Image
            {
                Aspect = Aspect.AspectFit,
                HeightRequest = 22,
                WidthRequest = 22,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                Source = "nextPage.png"
            };
            var editTitleJumpTapGesture = new TapGestureRecognizer();
            editTitleJumpTapGesture.SetBinding(TapGestureRecognizer.CommandProperty, "EditTitleCommand");
            this.EditTitleJump.GestureRecognizers.Add(editTitleJumpTapGesture);

            //描述
            this.EditDescribe = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 14,
                Text = "描述",
                TextColor = Color.FromHex("#333333"),
            };
            // Same arrangement as the title row: all three parts of the row run
            // EditDescribeCommand.
            var editDescribeTapGesture = new TapGestureRecognizer();
            editDescribeTapGesture.SetBinding(TapGestureRecognizer.CommandProperty, "EditDescribeCommand");
            this.EditDescribe.GestureRecognizers.Add(editDescribeTapGesture);
            this.EditDescribeName = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.End,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 14,
                Margin = new Thickness(20, 0, 5, 0),
                LineBreakMode = LineBreakMode.TailTruncation,
                WidthRequest = ScreenWidth - 110,
                Text = "请输入房源描述",
                TextColor = Color.FromHex("#afafaf"),
            };
            // As with the title, the binding path DescribeNameText differs from the label's own
            // name.
            EditDescribeName.SetBinding(Label.TextProperty, "DescribeNameText");
            var editDescribeNameTapGesture = new TapGestureRecognizer();
            editDescribeNameTapGesture.SetBinding(TapGestureRecognizer.CommandProperty, "EditDescribeCommand");
            this.EditDescribeName.GestureRecognizers.Add(editDescribeNameTapGesture);
            this.EditDescribeJump = new Image
            {
                Aspect = Aspect.AspectFit,
                HeightRequest = 22,
                WidthRequest = 22,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                Source = "nextPage.png"
            };
            var editDescribeJumpTapGesture = new TapGestureRecognizer();
            editDescribeJumpTapGesture.SetBinding(TapGestureRecognizer.CommandProperty, "EditDescribeCommand");
            this.EditDescribeJump.GestureRecognizers.Add(editDescribeJumpTapGesture);

            //户型图
            this.DoorModelImage = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 14,
                Text = "户型图(1/6)",
                TextColor = Color.FromHex("#333333"),
            };
            this.DorrModelAddImg = new AddImgWithWarpView(6, true)
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            //室内图

            this.IndoorImage = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 14,
                Text = "室内图(2/20)",
                TextColor = Color.FromHex("#333333"),
            };
            this.IndoorAddImg = new AddImgWithWarpView(20, true)
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            //外景图
            this.ExteriorImage = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 14,
                Text = "外景图(2/20)",
                TextColor = Color.FromHex("#333333"),
            };

            this.ExteriorAddImg = new AddImgWithWarpView(10, true)
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            //保存按钮
            this.SaveEdit = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.End,
                HeightRequest = 49,
                BackgroundColor = Color.FromHex("#ffa509"),
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 18,
                Text = "保存",
                TextColor = Color.White,
            };
        }

        /// <summary>
        /// Builds the block layouts and places the bar, the scroll area and the save button in
        /// rootRel at fixed offsets.
        /// </summary>
        public void SetLayouts()
        {
            // Spacing 0 and no padding here, so the blocks sit edge to edge and only the coarse
            // bands separate them.
            this.WholeLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Fill,
                Spacing = 0,
                Padding = new Thickness(0, 0, 0, 0),
            };

            // Spacing 0 means the only horizontal gaps in the bar come from its 15 side padding
            // and the widths of its three children.
            this.NavigationBar = new StackLayout
            {
                BackgroundColor = Color.FromHex("#ffa509"),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 44,
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
                Children = {
                    Return,
                    Title,
                    Save
                }
            };
            // The bar is placed in a topMargin-high slot whatever its HeightRequest. This padding decides
            // where its contents sit within that slot: 20 from the top on iOS, 5 from the bottom
            // elsewhere.
            if (Device.RuntimePlatform == Device.iOS)
            {
                NavigationBar.Padding = new Thickness(15, 20, 15, 0);
            }
            else
            {
                NavigationBar.Padding = new Thickness(15, 0, 15, 5);
            }

            //第一块
            this.FirstBlock = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Padding = new Thickness(0, 0, 0, 0),
            };

            //楼盘
            var houseLay = new StackLayout
            {
                BackgroundColor = Color.White,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0, 0, 0, 0),
                Spacing = 32,
                HeightRequest = 45,
                Orientation = StackOrientation.Horizontal,
                Children = {
                    HousesLabel,
                    HousesLabelName
                }
            };
            // The inner row is kept in HousesLayout, and the wrapper adds the 15 side padding and
            // the divider.
            HousesLayout = houseLay;
            // The wrapper's 15 padding insets both the row and its divider, so this divider starts
            // 15 from the left edge.
            StackLayout houseMargin = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Padding = new Thickness(15, 0, 15, 0),
                Children = {
                    HousesLayout,
                    CreateLine()
                }
            };
            this.FirstBlock.Children.Add(houseMargin);

            //住宅-买卖
            StackLayout Residential_BuyingSellingLay = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = 45,
                Spacing = 0,
                Padding = new Thickness(0, 0, 0, 0),
                Children = {
                    Residential_BuyingSelling
                }
            };
            Residential_BuyingSellingLayout = Residential_BuyingSellingLay;
            // Built like houseMargin: the padding is on the wrapper, so the divider is inset by
            // 15.
            StackLayout Residential_BuyingSellingMargin = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Padding = new Thickness(15, 0, 15, 0),
                Children = {
                    Residential_BuyingSellingLayout,
                    CreateLine()
                }
            };
            this.FirstBlock.Children.Add(Residential_BuyingSellingMargin);

            //装修
            var decorateLay = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = 45,
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(0, 0, 0, 0),
                Children = {
                    Decorate,
                    DecorateName
                }
            };
            this.DecorateLayout = decorateLay;
            StackLayout decorateMargin = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Padding = new Thickness(15, 0, 15, 0),
                Children = {
                    DecorateLayout,
                    CreateLine()
                }
            };
            // The binding is on the wrapper, so the row and its divider appear and disappear
            // together.
            decorateMargin.SetBinding(StackLayout.IsVisibleProperty, "isDecoratesLayout");
            this.FirstBlock.Children.Add(decorateMargin);

            //朝向
            var towardLay = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = 45,
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(0, 0, 0, 0),
                Children = {
                    Toward,
                    TowardName
                }
            };
            this.TowardLayout = towardLay;
            // There is no visibility binding on this wrapper, unlike decorateMargin, so the
            // orientation row stays shown whatever flags the view model sets.
            StackLayout towardMargin = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Padding = new Thickness(15, 0, 15, 0),
                Children = {
                    TowardLayout,
                    CreateLine(),
                }
            };
            this.FirstBlock.Children.Add(towardMargin);

            //外层整体布局
            this.WholeLayout.Children.Add(this.FirstBlock);
            // Each block is followed by a thick band. The fourth block has none, because the
            // picture section follows it directly.
            this.WholeLayout.Children.Add(CoarseCreateLine());

            //第二块
            this.SecondBlock = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Padding = new Thickness(15, 0, 15, 0),
            };

            //面积
            var areaLay = new StackLayout
            {
                BackgroundColor = Color.White,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0, 0, 0, 0),
                Spacing = 32,
                HeightRequest = 45,
                Orientation = StackOrientation.Horizontal,
                Children = {
                    Area,
                    AreaNumber,
                    AreaUnit
                }
            };
            // Stored in AreaLayout, added directly to SecondBlock and followed by its own divider.
            AreaLayout = areaLay;
            this.SecondBlock.Children.Add(AreaLayout);
            this.SecondBlock.Children.Add(CreateLine());

            //价格
            var priceLay = new StackLayout
            {
                BackgroundColor = Color.White,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0, 0, 0, 0),
                Spacing = 32,
                HeightRequest = 45,
                Orientation = StackOrientation.Horizontal,
                Children = {
                    Price,
                    PriceNumber,
                    PriceUnit
                }
            };
            PriceLayout = priceLay;
            this.SecondBlock.Children.Add(PriceLayout);
            this.SecondBlock.Children.Add(CreateLine());

            //户型
            var DoorModelLay = new StackLayout
            {
                BackgroundColor = Color.White,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0, 0, 0, 0),
                Spacing = 32,
                HeightRequest = 45,
                Orientation = StackOrientation.Horizontal,
                Children = {
                    DoorModel,
                    DoorModelRoom,
                    DoorModelHall,
                    DoorModelWho
                }
            };
            DoorModelLayout = DoorModelLay;
            // Only the row is bound here. The divider added on the next line stays shown when
            // isDoorModel is false.
            DoorModelLayout.SetBinding(StackLayout.IsVisibleProperty, "isDoorModel");
            this.SecondBlock.Children.Add(DoorModelLayout);
            this.SecondBlock.Children.Add(CreateLine());

            //外层整体布局
            this.WholeLayout.Children.Add(this.SecondBlock);
            // The band between the second and third blocks.
            this.WholeLayout.Children.Add(CoarseCreateLine());

            //第三块
            this.ThirdBlock = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Padding = new Thickness(0, 0, 0, 0),
            };

            //状态
            var stateLay = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = 45,
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
                Children = {
                    State,
                    StateName
                }
            };
            StateLayout = stateLay;
            StackLayout stateMargin = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Padding = new Thickness(15, 0, 15, 0),
                Children = {
                    StateLayout,
                    CreateLine()
                }
            };
            this.ThirdBlock.Children.Add(stateMargin);

            //类型
            var typeLay = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = 45,
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(15, 0, 15, 0),
                Children = {
                    TypeLabel,
                    TypeLabelName
                }
            };
            TypeLayout = typeLay;
            // In this block the 15 padding sits on the inner row and the wrapper has none, so the
            // divider spans the full width. In the state row above, the padding is on the wrapper
            // and the divider is inset by 15.
            var typeMargin = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Padding = new Thickness(0, 0, 0, 0),
                Children = {
                    TypeLayout,
                    CreateLine()
                }
            };
            // Hiding the wrapper removes both the type row and its divider.
            typeMargin.SetBinding(StackLayout.IsVisibleProperty, "isTypeLayout");
            this.ThirdBlock.Children.Add(typeMargin);

            //现状
            var statusQuoLay = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = 45,
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(15, 0, 15, 0),
                Children = {
                    StatusQuo,
                    StatusQuoName
                }
            };
            StatusQuoLayout = statusQuoLay;
            var statusQuoMargin = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Padding = new Thickness(0, 0, 0, 0),
                Children = {
                    StatusQuoLayout,
                    CreateLine()
                }
            };
            // Hiding the wrapper removes both the status row and its divider.
            statusQuoMargin.SetBinding(StackLayout.IsVisibleProperty, "isStatusQuoLayout");
            this.ThirdBlock.Children.Add(statusQuoMargin);

            //来源
            var sourceLay = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = 45,
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(15, 0, 15, 0),
                Children = {
                    Source,
                    SourceName
                }
            };
            // The source row uses the same layout as the type row, with the padding on the row and
            // none on the wrapper.
            SourceLayout = sourceLay;

            // This wrapper has no visibility binding, unlike the type and status wrappers. The
            // source row therefore stays in place when those rows are hidden.
            var sourceMargin = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Padding = new Thickness(0, 0, 0, 0),
                Children = {
                    SourceLayout,
                    CreateLine()
                }
            };
            this.ThirdBlock.Children.Add(sourceMargin);

            //委托
            var EntrustLay = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = 45,
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(15, 0, 15, 0),
                Children = {
                    Entrust,
                    EntrustName
                }
            };
            EntrustLayout = EntrustLay;
            // The entrust wrapper also has no visibility binding, and its divider closes
            // ThirdBlock just before the band.
            StackLayout entrustMargin = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Padding = new Thickness(0, 0, 0, 0),
                Children = {
                    EntrustLayout,
                    CreateLine()
                }
            };
            this.ThirdBlock.Children.Add(entrustMargin);

            //外层整体布局
            this.WholeLayout.Children.Add(this.ThirdBlock);
            this.WholeLayout.Children.Add(CoarseCreateLine());


            //第四块
            this.FourthBlock = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Padding = new Thickness(15, 0, 15, 0),
            };
            //标题
            var editTitleLay = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = 45,
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(0, 0, 0, 0),
                Children = {
                    EditTitle,
                    EditTitleName,
                    EditTitleJump
                }
            };
            EditTitleLayout = editTitleLay;

            // Title and description rows are each followed by their own divider inside the padded
            // block.
            this.FourthBlock.Children.Add(EditTitleLayout);
            // This divider and the one after the description row are inset by FourthBlock's 15
            // padding, because they are direct children of the block.
            this.FourthBlock.Children.Add(CreateLine());

            //描述
            var editDescribeLay = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = 45,
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(0, 0, 0, 0),
                Children = {
                    EditDescribe,
                    EditDescribeName,
                    EditDescribeJump
                }
            };
            EditDescribeLayout = editDescribeLay;

            this.FourthBlock.Children.Add(EditDescribeLayout);
            this.FourthBlock.Children.Add(CreateLine());

            //外层整体布局
            this.WholeLayout.Children.Add(this.FourthBlock);

            //添加图片
            this.EditImageGrid = this.GetHouseAndRoomTypeImgV();
            // The whole picture section, with all three pickers and their counts, is shown or
            // hidden as one unit.
            this.EditImageGrid.SetBinding(Grid.IsVisibleProperty, "isEditImageGrid");
            // Added after FourthBlock with no band in between, so the picture grid is the last
            // item in the scroll area.
            this.WholeLayout.Children.Add(this.EditImageGrid);

            //整体滚动条
            this.ScorllWholeLayout = new ScrollView()
            {
                Content = this.WholeLayout,
            };

            //底部按钮
            var bottomLay = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Fill,
                Spacing = 0,
                Padding = new Thickness(0, 0, 0, 0),
                Children = {
                    SaveEdit,
                }
            };
            // SaveEditLayout is the wrapper that rootRel sizes to 49 high and full width, so its
            // height comes from that constraint and from SaveEdit's HeightRequest.
            SaveEditLayout = bottomLay;
            // Bound by name like the other commands, so SaveEditCommand is read from the
            // BindingContext that the wrapper inherits from the page.
            var taqSaveEdit = new TapGestureRecognizer();
            taqSaveEdit.SetBinding(TapGestureRecognizer.CommandProperty, "SaveEditCommand");
            // The recognizer is attached to the wrapping layout, so a tap anywhere in the bottom
            // bar runs SaveEditCommand.
            SaveEditLayout.GestureRecognizers.Add(taqSaveEdit);
            // The default top slot is 64. On iOS the bar's 20 top padding leaves 44 for its
            // contents, matching its HeightRequest. Elsewhere the contents get 59 of height above
            // the 5 bottom padding.
            int topMargin = 64;
            // Zero means the scroll area ends 49 above the bottom edge, exactly where the save
            // button starts.
            int bottomMargin = 0;
            // Only iOS devices reporting "IPHONE_SIZE_5.8" reserve a 34-high strip at the bottom.
            // Every other device keeps 0, and the save button sits flush with the bottom edge.
            if (Device.RuntimePlatform == Device.iOS)
            {
                // On iOS the page can only be built if IDeviceTypServer is registered in FreshIOC
                // beforehand.
                var version = FreshMvvm.FreshIOC.Container.Resolve<IDeviceTypServer>().GetDeviceTypeStrFunc();
                // This is an exact string comparison, so any other spelling from the service falls
                // through to the default margins.
                if (version == "IPHONE_SIZE_5.8")
                {
                    // 84 is 20 more than the default slot, so on this device type the bar is
                    // taller and its contents, still 20 from the top, keep 64 of height below the
                    // padding.
                    topMargin = 84;
                    bottomMargin = 34;
                }
            }
            // All three children are positioned by absolute constraints relative to the parent, so
            // their own layout options don't decide where they go.
            rootRel = new RelativeLayout();
            // The constraint lambdas capture the locals topMargin and bottomMargin. Nothing
            // changes those after SetLayouts returns, so the values chosen above hold for the life
            // of the page, while width and height are still recomputed from the parent on each
            // layout pass.
            rootRel.Children.Add(NavigationBar, Constraint.RelativeToParent((layoutView) =>
            {
                // The bar always starts at the top-left corner and spans the full width.
                return 0;
            }), Constraint.RelativeToParent((layoutView) =>
            {
                return 0;
            }), Constraint.RelativeToParent((layoutView) =>
            {
                // Full parent width, recomputed on every layout, unlike the label widths derived
                // once from ScreenWidth.
                return layoutView.Width;
            }), Constraint.RelativeToParent((layoutView) =>
            {
                // The bar's height comes from this constraint (topMargin), not from its HeightRequest of
                // 44. The scroll area's Y of topMargin must match this value so the two don't overlap.
                return topMargin;
            }));
            // Added second, so it is drawn above the bar where the two could overlap. With
            // matching topMargin values they meet at one edge without overlapping.
            rootRel.Children.Add(ScorllWholeLayout, Constraint.RelativeToParent((layoutView) =>
            {
                return 0;
            }), Constraint.RelativeToParent((layoutView) =>
            {
                // The scroll area starts at topMargin, directly below the bar.
                return topMargin;
            }), Constraint.RelativeToParent((layoutView) =>
            {
                return layoutView.Width;
            }), Constraint.RelativeToParent((layoutView) =>
            {
                // The scroll area fills what is left between the topMargin-high bar and the 49-high save
                // button. For example, with a parent height of 812, topMargin 84 and bottomMargin 34, it gets
                // 812 - 84 - 49 - 34 = 645.
                return layoutView.Height - topMargin - 49 - bottomMargin;
            }));
            // Added last, so the save bar is drawn on top of the scroll area if the two ever
            // overlap.
            rootRel.Children.Add(SaveEditLayout, Constraint.RelativeToParent((layoutView) =>
            {
                return 0;
            }), Constraint.RelativeToParent((layoutView) =>
            {
                // The save button sits directly above the reserved bottom strip. With the same
                // numbers, its top is 812 - 49 - 34 = 729, which ends exactly where the scroll
                // area ends (84 + 645).
                return layoutView.Height - 49 - bottomMargin;
            }), Constraint.RelativeToParent((layoutView) =>
            {
                return layoutView.Width;
            }), Constraint.RelativeToParent((layoutView) =>
            {
                // The 49 here, the 49 in the two constraints above and the SaveEdit HeightRequest
                // of 49 must stay equal, or the button and the scroll area overlap or leave a gap.
                return 49;
            }));
        }

        /// <summary>
        /// All three picture controls share this handler, so a change in any one of them refreshes
        /// all three counts and all three view-model lists. It reads three controls and three
        /// labels that GetHouseAndRoomTypeImgV creates, so it depends on that method having
        /// finished.
        /// </summary>
        private void noteMe()
        {
            // The count shown is one less than the control's CurrentAllImgNums. For example, 4
            // gives "(3/6)".
            int upImgNums1 = this.houseTypeImgCtrl.CurrentAllImgNums - 1;
            // CurrentAllImgNums comes from the control. This method only subtracts one and formats
            // the result.
            int upImgNums2 = this.inDoorImgCtrl.CurrentAllImgNums - 1;
            int upImgNums3 = this.outDoorImageCtrl.CurrentAllImgNums - 1;
            // The divisors are fixed text matching the limits passed to the constructors in
            // GetHouseAndRoomTypeImgV (6, 15, 10). They are not read from the bound HouseTypeMax,
            // IndoorMax or OutDoorMax values, so a change to a limit has to be made here as well.
            currPictureNumLab.Text = "(" + upImgNums1.ToString() + "/6)";
            // With inDoorImgCtrl reporting 8, this label reads (7/15).
            currPictureNumLab_ForRoom.Text = "(" + upImgNums2.ToString() + "/15)";
            // With outDoorImageCtrl reporting 1, this label reads (0/10), the same text it starts
            // with.
            curraddExteriorImageNumLab.Text = "(" + upImgNums3.ToString() + "/10)";

            // The as-cast in ViewModel yields null while BindingContext is unset or holds another
            // type. In that case only the labels are updated.
            if (this.ViewModel != null)
            {
                // Each control's SelectImageList is handed to the view model after every change
                // the controls report.
                this.ViewModel.HouseTypeImgListIOS = this.houseTypeImgCtrl.SelectImageList;
                this.ViewModel.InDoorImgListIOS = this.inDoorImgCtrl.SelectImageList;
                this.ViewModel.OutDoorImgListIOS = this.outDoorImageCtrl.SelectImageList;
            }
        }
        //添加图片
        private Grid GetHouseAndRoomTypeImgV()
        {
            // The limit passed here is only the starting value. MaxImgNumsProperty is also bound
            // to HouseTypeMax, so the view model can change it.
            houseTypeImgCtrl = new AddImgWithWarpView(6, true);
            // Each listener is attached before the bindings supply items, so count and list
            // updates cover every change the control reports.
            houseTypeImgCtrl.Listener += noteMe;
            // ItemsSource is bound to HouseTypeImgList, which feeds items into the control. noteMe
            // writes the selection to HouseTypeImgListIOS, a different view-model property.
            houseTypeImgCtrl.SetBinding(AddImgWithWarpView.ItemsSourceProperty, "HouseTypeImgList");
            houseTypeImgCtrl.SetBinding(AddImgWithWarpView.MaxImgNumsProperty, "HouseTypeMax");

            // The indoor picker starts with a limit of 15, matching the (0/15) label and the /15
            // divisor in noteMe. IndoorMax can change the limit through its binding.
            this.inDoorImgCtrl = new AddImgWithWarpView(15, true);
            this.inDoorImgCtrl.Listener += noteMe;
            this.inDoorImgCtrl.SetBinding(AddImgWithWarpView.ItemsSourceProperty, "InDoorImgList");
            this.inDoorImgCtrl.SetBinding(AddImgWithWarpView.MaxImgNumsProperty, "IndoorMax");

            // The exterior picker starts at 10, matching the (0/10) label and the /10 divisor.
            // OutDoorMax can change the limit through its binding.
            this.outDoorImageCtrl = new AddImgWithWarpView(10, true);
            this.outDoorImageCtrl.Listener += noteMe;
            this.outDoorImageCtrl.SetBinding(AddImgWithWarpView.ItemsSourceProperty, "OutDoorImgList");
            this.outDoorImageCtrl.SetBinding(AddImgWithWarpView.MaxImgNumsProperty, "OutDoorMax");

            // The initial texts match the fixed divisors written by noteMe.
            this.currPictureNumLab = new Label() { FontSize = 14, VerticalOptions = LayoutOptions.Center, TextColor = Color.FromHex("#333333"), Text = "(0/6)", };
            this.currPictureNumLab_ForRoom = new Label() { FontSize = 14, VerticalOptions = LayoutOptions.Center, TextColor = Color.FromHex("#333333"), Text = "(0/15)" };
            this.curraddExteriorImageNumLab = new Label() { FontSize = 14, VerticalOptions = LayoutOptions.Center, TextColor = Color.FromHex("#333333"), Text = "(0/10)" };
            // This is a single auto-height row, so the grid takes the height of the stacked
            // picture sections.
            Grid grid = new Grid()
            {
                RowDefinitions =
                    {
                        new RowDefinition { Height = GridLength.Auto }
                    }
            };
            // Sections appear in this order: indoor, floor plan, exterior. The labels and controls
            // each section uses must stay paired as they are here, because noteMe writes each
            // count label from its own control.
            StackLayout Pstack = new StackLayout()
            {
                Spacing = 10,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.EndAndExpand,
                Padding = new Thickness(15, 15, 15, 15),
                Children =
                        {
                            new StackLayout()
                            {
                                // Spacing 5 separates the caption row from the picker inside each
                                // section, while Pstack's Spacing of 10 separates the three
                                // sections.
                                Spacing=5,
                                VerticalOptions=LayoutOptions.FillAndExpand,
                                Children=
                                {
                                    new StackLayout()
                                    {
                                        // The fixed height of 27 keeps the caption row the same
                                        // height in all three sections.
                                        Orientation=StackOrientation.Horizontal,
                                         HorizontalOptions=LayoutOptions.FillAndExpand,
                                          HeightRequest=27,
                                          Spacing=10,
                                          Children=
                                          {
                                               new Label{Text="室内图",FontSize=14,TextColor=Color.FromHex("#333333"),HorizontalOptions=LayoutOptions.Start,VerticalOptions=LayoutOptions.Center},
                                               currPictureNumLab_ForRoom
                                          }
                                    },
                                    new StackLayout()
                                    {
                                        Orientation=StackOrientation.Horizontal,
                                        Children=
                                        {
                                            inDoorImgCtrl
                                        }
                                    }
                                }
                            },
                            new StackLayout()
                            {
                                Spacing=5,
                                VerticalOptions=LayoutOptions.FillAndExpand,
                                Children=
                                {
                                    new StackLayout()
                                    {
                                        Orientation=StackOrientation.Horizontal,
                                         HorizontalOptions=LayoutOptions.FillAndExpand,
                                          HeightRequest=27,
                                          Spacing=10,
                                          Children=
                                          {
                                               new Label{Text="户型图",FontSize=14,TextColor=Color.FromHex("#333333"),HorizontalOptions=LayoutOptions.Start,VerticalOptions=LayoutOptions.Center},
                                               currPictureNumLab
                                          }
                                    },
                                    new StackLayout()
                                    {
                                        Orientation=StackOrientation.Horizontal,
                                        Children=
                                        {
                                            houseTypeImgCtrl
                                        }
                                    }
                                }
                            },
                            new StackLayout()
                            {
                                Spacing=5,
                                VerticalOptions=LayoutOptions.FillAndExpand,
                                Children=
                                {
                                    new StackLayout()
                                    {
                                        Orientation=StackOrientation.Horizontal,
                                         HorizontalOptions=LayoutOptions.FillAndExpand,
                                          HeightRequest=27,
                                          Spacing=10,
                                          Children=
                                          {
                                               new Label{Text="外景图",FontSize=14,TextColor=Color.FromHex("#333333"),HorizontalOptions=LayoutOptions.Start,VerticalOptions=LayoutOptions.Center},
                                               curraddExteriorImageNumLab
                                          }
                                    },
                                    new StackLayout()
                                    {
                                        Orientation=StackOrientation.Horizontal,
                                        Children=
                                        {
                                            outDoorImageCtrl
                                        }
                                    }
                                }
                            },
                        }
            };

            // Pstack goes into column 0, row 0, the grid's only cell, and its 15 padding on all
            // sides insets the sections from the grid edges.
            grid.Children.Add(Pstack, 0, 0);
            // The grid is returned without a visibility binding; SetLayouts adds that after it
            // receives the grid.
            return grid;
        }

        /// <summary>
        /// A new BoxView is returned on every call, because a view can only have one parent and
        /// each divider is placed in a different layout.
        /// </summary>
        public static BoxView CreateLine()
        {
            BoxView lineBox = new BoxView();
            lineBox.Margin = new Thickness(0, 0, 0, 0);
            // A 0.5-high hairline, used between rows within a block.
            lineBox.HeightRequest = 0.5;
            // The same #eeeeee as the coarse bands, so dividers and bands share one colour and
            // differ only in height.
            lineBox.BackgroundColor = Color.FromHex("#eeeeee");
            // FillAndExpand lets the line span the width its parent leaves after padding. That is
            // why dividers under padded wrappers are inset and the others run full width.
            lineBox.HorizontalOptions = LayoutOptions.FillAndExpand;
            return lineBox;
        }

        /// <summary>
        /// A 10-high band, used between blocks. Like CreateLine, it returns a new instance on every
        /// call.
        /// </summary>
        public static BoxView CoarseCreateLine()
        {
            BoxView lineBox = new BoxView();
            lineBox.Margin = new Thickness(0, 0, 0, 0);
            // 10 high, twenty times the 0.5 divider, which makes the gaps between blocks stand out
            // from the lines between rows.
            lineBox.HeightRequest = 10;
            lineBox.BackgroundColor = Color.FromHex("#eeeeee");
            lineBox.HorizontalOptions = LayoutOptions.FillAndExpand;
            return lineBox;
        }
    }
}
