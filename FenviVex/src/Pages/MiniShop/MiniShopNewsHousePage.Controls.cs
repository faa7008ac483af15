/*
 * Builds the controls for a property-listing detail page and connects each one to its data by
 * binding path, not by direct reference. InitCtrls creates, in one pass, the header bar, a
 * transparent top tap strip, the image carousel with its fallback image, the listing facts, the
 * tag labels, two floor-plan thumbnails, the description and link rows, the privacy-warning
 * dialog, the bottom-bar pieces and a full-size preview carousel. Each control is stored in a
 * field of the partial page class. Text, visibility, image sources and tap commands come from
 * bindings that resolve against the BindingContext the controls inherit, except inside the two
 * carousel templates, where they resolve against each item. Only the top strip's height and the
 * two thumbnail sizes depend on the platform or on UIFactory.SetEquipment.
 */
using System;
using CarouselView.FormsPlugin.Abstractions;
using FFImageLoading.Forms;
using FenviVex.Common;
using FenviVex.PageModels;
using Xamarin.Forms;

namespace FenviVex.Pages.MiniShop
{
    public partial class MiniShopNewsHousePage : BaseContentPage
    {
        /// <summary>
        /// Assigns the page's control fields. They are null until this runs, so it must be called
        /// before any code places the controls into a layout or reads them. Each call creates fresh
        /// instances, so a second call replaces the fields with new, unparented controls. Controls
        /// added to a layout earlier stay where they were. No BindingContext is set here, so none
        /// of the bindings produce values until one is given to the controls or to an ancestor.
        /// </summary>
        public void InitCtrls()
        {

            #region 自定义导航标题开始 (返回,标题,更多)

            // Back icon. It is a 22x22 box with AspectFit, so the picture keeps its proportions
            // inside the box.
            Return = new Image
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 22,
                HeightRequest = 22,
                Source = "returnPreviou.png",
                Aspect = Aspect.AspectFit
            };
            // The tap goes through a binding rather than an event handler, so whatever
            // ReturnCommand does on the bound object decides what going back means. A recognizer
            // whose Command is null does nothing on tap.
            var returnTapGestureRecognizer = new TapGestureRecognizer();
            returnTapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, "ReturnCommand");
            Return.GestureRecognizers.Add(returnTapGestureRecognizer);

            // Header title. FillAndExpand lets it take the spare width, the 20-unit side margins
            // keep it off its neighbours, and TailTruncation keeps a long title on one line ending
            // in an ellipsis.
            Title = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(20, 0, 20, 0),
                FontSize = 18,
                Text = "精选房源",
                TextColor = Color.White,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                LineBreakMode = LineBreakMode.TailTruncation
            };
            // Bound to TitleNameText, the same path as the TitleName label further down, so both
            // show the same value when they share a BindingContext. Once the binding applies, it
            // replaces the literal text set above.
            Title.SetBinding(Label.TextProperty, "TitleNameText");


            // More icon. It is styled like the back icon, so the header's two icon slots are the
            // same size.
            More = new Image
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 22,
                HeightRequest = 22,
                Source = "more.png",
                Aspect = Aspect.AspectFit
            };
            // Taps run MoreCommand, resolved on the inherited BindingContext in the same way as
            // ReturnCommand.
            var moreTapGestureRecognizer = new TapGestureRecognizer();
            moreTapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, "MoreCommand");
            More.GestureRecognizers.Add(moreTapGestureRecognizer);

            // The edit icon and its caption get no gesture recognizer in this method, so tapping
            // them runs no command.
            Edit = new Image
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = 18,
                WidthRequest = 18,
                Source = "KAddeEdit.png"
            };
            EditLable = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                Text = "编辑",
                FontSize = 13,
                TextColor = Color.White
            };
            Delete = new Image
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = 18,
                WidthRequest = 18,
                Source = "KAddDelete.png"
            };

            // Delete can be triggered from the icon and from its caption. Each gets its own
            // recognizer instance, and both are bound to DeleteCommand, so either tap runs the
            // same command.
            var deleteTapGestureRecognizer = new TapGestureRecognizer();
            deleteTapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, "DeleteCommand");
            Delete.GestureRecognizers.Add(deleteTapGestureRecognizer);

            DeleteLable = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                Text = "删除",
                FontSize = 13,
                TextColor = Color.White
            };

            var deleteLableTapGestureRecognizer = new TapGestureRecognizer();
            // 将手势命令添加到 Label 上                       
            deleteLableTapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, "DeleteCommand");
            DeleteLable.GestureRecognizers.Add(deleteLableTapGestureRecognizer);
            #endregion 自定义导航标题结束

            // A transparent strip whose only visible effect is to catch taps for
            // TransparentBoxViewCommand. VerticalOptions Start keeps it at its requested height
            // instead of stretching it down the container.
            TransparentBoxViewTop = new BoxView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start,
                BackgroundColor = Color.Transparent

            };
            var TransparentBoxViewtapGestureRecognizer = new TapGestureRecognizer();
            TransparentBoxViewtapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, "TransparentBoxViewCommand");
            TransparentBoxViewTop.GestureRecognizers.Add(TransparentBoxViewtapGestureRecognizer);

            // The height is chosen from RuntimePlatform when InitCtrls runs. On iOS it is 47
            // units; on every other platform it is 32.
            if (Xamarin.Forms.Device.RuntimePlatform == Device.iOS)
            {
                TransparentBoxViewTop.HeightRequest = 47;
            }
            else
            {
                TransparentBoxViewTop.HeightRequest = 32;
            }

            // Main image carousel, 230 units high with a 5-unit gap below. Each item becomes one
            // AspectFill image, so pictures fill the whole box and are cropped rather than
            // letterboxed.
            BannerView = new Xamarin.Forms.CarouselView
            {
                Margin = new Thickness(0, 0, 0, 5),
                HeightRequest = 230,
                ItemTemplate = new DataTemplate(() =>
                {
                    //  背景图片的 Image 
                    var labelImageSource = new Image() { Aspect = Aspect.AspectFill };
                    // Inside the template, the binding context is the current item. ImageUrl is
                    // therefore read from each BannerList element, not from the page's view model.
                    labelImageSource.SetBinding(Image.SourceProperty, "ImageUrl");

                    // The tap command is looked up on the item as well, so an element of
                    // BannerList without a BrowserCommand property gives an image that ignores
                    // taps.
                    var labelHeader = new TapGestureRecognizer();
                    // 将命令 (Command) 绑定到手势识别 (TapGestureRecognizer) 上                       
                    labelHeader.SetBinding(TapGestureRecognizer.CommandProperty, "BrowserCommand");
                    // Binding(".") passes the item object itself as the command parameter, so the
                    // command receives the element whose image was tapped.
                    labelHeader.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                    labelImageSource.GestureRecognizers.Add(labelHeader);

                    return labelImageSource;

                }),
            };
            // Items come from BannerList. BannerDefault below has the same 230-unit height and
            // 5-unit bottom margin, and its visibility is bound to isBannerDefault.
            BannerView.SetBinding(ItemsView.ItemsSourceProperty, "BannerList");
            // BannerView_ItemSelected is subscribed to CurrentItemChanged before Position is
            // assigned, so item changes from this point on reach it.
            BannerView.CurrentItemChanged += BannerView_ItemSelected;
            BannerView.Position = 0;

            // Counter labels. _currentLabel gets only styling and no binding here, so its text
            // stays empty until code assigns it. _totalLabel takes its text from Total.
            _currentLabel = new Label
            {
                TextColor = Color.White,
                FontSize = 16,
            };
            _totalLabel = new Label
            {
                TextColor = Color.White,
                FontSize = 16,
            };
            _totalLabel.SetBinding(Label.TextProperty, "Total");

            // Fallback banner: a fixed local picture with the same size, margin and AspectFill
            // cropping as the carousel.
            BannerDefault = new Image
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0, 0, 0, 5),
                HeightRequest = 230,
                Aspect = Aspect.AspectFill,
                Source = "defaultDetail.png"

            };
            // Binding paths are matched exactly, including case, so the view-model property must
            // be named isBannerDefault with a lower-case first letter.
            BannerDefault.SetBinding(VisualElement.IsVisibleProperty, "isBannerDefault");


            // Body heading. It shares the TitleNameText path with the header title, but uses 15pt
            // dark text aligned to the start.
            TitleName = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                FontSize = 15,
                TextColor = Color.FromHex("#333333")
            };
            TitleName.SetBinding(Label.TextProperty, "TitleNameText");


            // Caption labels like this one keep their literal text and grey colour and have no
            // binding. The matching value label, named after the caption, carries the binding
            // instead.
            TitleName_Area = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                Text = "物业类型:",
                FontSize = 13,
                TextColor = Color.FromHex("#afafaf")
            };
            // Value for the property-type caption. It has a white background, centred text, and
            // text bound to ResidentialLableText.
            ResidentialLable = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                BackgroundColor = Color.White,
                TextColor = Color.FromHex("#333333"),
                Text = "住宅",
                FontSize = 13,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
            };
            ResidentialLable.SetBinding(Label.TextProperty, "ResidentialLableText");


            // The right-aligned captions (this one, MakingRoom, Nature, ArchitectureType and
            // RewardOutTime) combine FillAndExpand with End text alignment. Each label takes the
            // spare width, and its text sits at the right edge of that space.
            AveragePrice = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.End,
                Text = "均价:",
                FontSize = 13,
                TextColor = Color.FromHex("#afafaf")

            };
            // The price value is the only fact shown in red (#ff1a09). Its text is bound to
            // AveragePriceNumberText, and no unit or number formatting is applied by the label.
            AveragePriceNumber = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                Text = "25000元/m²",
                FontSize = 13,
                TextColor = Color.FromHex("#ff1a09")

            };
            AveragePriceNumber.SetBinding(Label.TextProperty, "AveragePriceNumberText");

            EarlyMorningTime = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                Text = "开盘时间:",
                FontSize = 13,
                TextColor = Color.FromHex("#afafaf")
            };

            // Date value bound to EarlyMorningTimeNumberText. The label does no date parsing or
            // formatting, so the bound string is shown exactly as the view model gives it.
            EarlyMorningTimeNumber = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                Text = "2016.11.30",
                FontSize = 13,
                TextColor = Color.FromHex("#333333")

            };
            EarlyMorningTimeNumber.SetBinding(Label.TextProperty, "EarlyMorningTimeNumberText");

            MakingRoom = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.End,
                Text = "交房时间:",
                FontSize = 13,
                TextColor = Color.FromHex("#afafaf")
            };

            // Second date value, bound to MakingRoomNumberText. As with the opening date, the
            // string is shown as given.
            MakingRoomNumber = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                Text = "2016.11.30",
                FontSize = 13,
                TextColor = Color.FromHex("#333333")
            };
            MakingRoomNumber.SetBinding(Label.TextProperty, "MakingRoomNumberText");

            DoorModel = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                Text = "户型面积:",
                FontSize = 13,
                TextColor = Color.FromHex("#afafaf")

            };

            // The unit-size list uses FillAndExpand and sets no LineBreakMode. It keeps the Label
            // default of word wrapping, so a long list flows onto more lines instead of being cut.
            DoorModelName = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Start,
                Text = "1居/70m²，2居/90~110m²，3居/130m²",
                FontSize = 13,
                TextColor = Color.FromHex("#333333")
            };
            DoorModelName.SetBinding(Label.TextProperty, "DoorModelNameText");

            // The nature caption and its value both use orange (#ffa509) instead of the grey and
            // dark pair used by most facts, so they stand out from the other rows.
            Nature = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.End,
                Text = "性质:",
                FontSize = 13,
                TextColor = Color.FromHex("#ffa509")
            };
            NatureName = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                Text = "现房",
                FontSize = 13,
                TextColor = Color.FromHex("#ffa509")
            };
            NatureName.SetBinding(Label.TextProperty, "NatureNameText");

            PropertyRights = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                Text = "产权年限:",
                FontSize = 13,
                TextColor = Color.FromHex("#afafaf")
            };
            // Value for the property-rights caption, bound to PropertyRightsNameText.
            PropertyRightsName = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                Text = "70年",
                FontSize = 13,
                TextColor = Color.FromHex("#333333")
            };

            PropertyRightsName.SetBinding(Label.TextProperty, "PropertyRightsNameText");

            ArchitectureType = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.End,
                Text = "建筑类型:",
                FontSize = 13,
                TextColor = Color.FromHex("#afafaf")
            };
            // ArchitectureTypeName starts with the same literal text as PropertyRightsName. What
            // it shows once bound comes only from ArchitectureTypeNameText.
            ArchitectureTypeName = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                Text = "70年",
                FontSize = 13,
                TextColor = Color.FromHex("#333333")
            };
            ArchitectureTypeName.SetBinding(Label.TextProperty, "ArchitectureTypeNameText");

            // The reward caption and its value share the orange used for the nature pair.
            Reward = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                Text = "带看奖励:",
                FontSize = 13,
                TextColor = Color.FromHex("#ffa509")
            };
            RewardName = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                Text = "100元",
                FontSize = 13,
                TextColor = Color.FromHex("#ffa509")
            };
            RewardName.SetBinding(Label.TextProperty, "RewardNameText");

            RewardOutTime = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.End,
                Text = "奖励截至日期：",
                FontSize = 13,
                TextColor = Color.FromHex("#afafaf")
            };
            // Value for the reward end-date caption, bound to RewardOutTimeNameText and shown as
            // the bound string.
            RewardOutTimeName = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                Text = "2017.01.30",
                FontSize = 13,
                TextColor = Color.FromHex("#333333")
            };
            RewardOutTimeName.SetBinding(Label.TextProperty, "RewardOutTimeNameText");



            // The four tag labels (this one, CarportLable, SchoolNearLable and FourthLabel) follow
            // one pattern. Each has a white background, 11pt coloured text centred on both axes,
            // and FillAndExpand on both axes so it fills its slot. Each has two bindings, one for
            // text and one for IsVisible, so the view model can rename or hide each tag on its
            // own.
            SubwayNearLable = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.White,
                TextColor = Color.FromHex("#9f7be7"),
                FontSize = 11,
                Text = "紧邻地铁",
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            SubwayNearLable.SetBinding(Label.TextProperty, "SubwayNearLableText");
            // Label.IsVisibleProperty is the inherited VisualElement.IsVisibleProperty, so this
            // binds the same property that BannerDefault binds through VisualElement.
            SubwayNearLable.SetBinding(Label.IsVisibleProperty, "IsVisibleSubwayNearLable");


            // Second tag, in green, with text and visibility bound to the Carport paths.
            CarportLable = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.White,
                TextColor = Color.FromHex("#50b241"),
                FontSize = 11,
                Text = "车位充足",
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            CarportLable.SetBinding(Label.TextProperty, "CarportLableText");
            CarportLable.SetBinding(Label.IsVisibleProperty, "IsVisibleCarportLable");


            // Third tag, in orange, with text and visibility bound to the SchoolNear paths.
            SchoolNearLable = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.White,
                TextColor = Color.FromHex("#ffa509"),
                FontSize = 11,
                Text = "学校附近",
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            SchoolNearLable.SetBinding(Label.TextProperty, "SchoolNearLableText");
            SchoolNearLable.SetBinding(Label.IsVisibleProperty, "IsVisibleSchoolNearLable");


            // Fourth tag, also orange. It follows the same text and visibility pattern through
            // FourthLabelText and IsVisibleFourthLabel.
            FourthLabel = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.White,
                TextColor = Color.FromHex("#ffa509"),
                FontSize = 11,
                Text = "2",
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            FourthLabel.SetBinding(Label.TextProperty, "FourthLabelText");
            FourthLabel.SetBinding(Label.IsVisibleProperty, "IsVisibleFourthLabel");


            // Heading for the floor-plan section. Its text, including any count, comes entirely
            // from DoorModelNumberText.
            DoorModelNumber = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 13,
                Text = "户型（4）",
                TextColor = Color.FromHex("#333333"),

            };
            DoorModelNumber.SetBinding(Label.TextProperty, "DoorModelNumberText");

            // The view-all label and the arrow image after it get no tap recognizers in this
            // method, so they only display.
            All = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 13,
                Text = "查看全部",
                TextColor = Color.FromHex("#333333")


            };
            DorrModeImage = new Image
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 12,
                HeightRequest = 12,
                Source = "nextPage.png",
                Aspect = Aspect.AspectFit
            };
            // First floor-plan thumbnail. AspectFill crops the picture to the requested box. The
            // local source is replaced once the Image_aSoure binding applies, and taps run
            // Image_aSoureCommand.
            Image_a = new Image
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Source = "BigImge.jpg",
                Aspect = Aspect.AspectFill

            };
            Image_a.SetBinding(Image.SourceProperty, "Image_aSoure");
            var image_aSoureCommandtapGestureRecognizer = new TapGestureRecognizer();
            image_aSoureCommandtapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, "Image_aSoureCommand");
            Image_a.GestureRecognizers.Add(image_aSoureCommandtapGestureRecognizer);

            // On iOS, the string from UIFactory.SetEquipment picks the box size. "IPHONE_SIZE_4.0"
            // gives 140x100, and any other non-empty string gives 160x120. On every other platform
            // the box is 160x120.
            if (Xamarin.Forms.Device.RuntimePlatform == Device.iOS)
            {
                // If SetEquipment returns null or an empty string on iOS, neither size branch
                // runs. WidthRequest and HeightRequest then keep their default of -1, and layout
                // sizes the image from its source and options. SetEquipment is called up to three
                // times, and the checks assume each call returns the same string.
                if (UIFactory.SetEquipment() != null && UIFactory.SetEquipment() != "")
                {
                    if (UIFactory.SetEquipment() == "IPHONE_SIZE_4.0")
                    {
                        Image_a.WidthRequest = 140;
                        Image_a.HeightRequest = 100;
                    }
                    else
                    {
                        Image_a.WidthRequest = 160;
                        Image_a.HeightRequest = 120;
                    }
                }
            }
            else
            {
                Image_a.WidthRequest = 160;
                Image_a.HeightRequest = 120;
            }

            // Badge on the first thumbnail. It is fixed at 35x17 with purple background and white
            // text, aligned to the end on both axes, and its visibility comes from isLablea.
            aLable = new Label
            {
                VerticalOptions = LayoutOptions.End,
                HorizontalOptions = LayoutOptions.End,
                HeightRequest = 17,
                WidthRequest = 35,
                BackgroundColor = Color.FromHex("#9f7be7"),
                TextColor = Color.White,
                FontSize = 12,
                Text = "多图",
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            aLable.SetBinding(Label.IsVisibleProperty, "isLablea");
            // Second floor-plan thumbnail, created with the same local source and AspectFill
            // cropping as Image_a.
            Image_b = new Image
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Source = "BigImge.jpg",
                Aspect = Aspect.AspectFill
            };

            // The same sizing rule as Image_a, repeated for Image_b. Both blocks must be changed
            // together for the two thumbnails to stay the same size.
            if (Xamarin.Forms.Device.RuntimePlatform == Device.iOS)
            {
                if (UIFactory.SetEquipment() != null && UIFactory.SetEquipment() != "")
                {
                    if (UIFactory.SetEquipment() == "IPHONE_SIZE_4.0")
                    {
                        Image_b.WidthRequest = 140;
                        Image_b.HeightRequest = 100;
                    }
                    else
                    {

                        Image_b.WidthRequest = 160;
                        Image_b.HeightRequest = 120;
                    }
                }
            }
            else
            {
                Image_b.WidthRequest = 160;
                Image_b.HeightRequest = 120;
            }

            // The source binding comes after the size requests here. The order does not matter,
            // because Source and the size requests are independent properties.
            Image_b.SetBinding(Image.SourceProperty, "Image_bSoure");
            var image_bSoureCommandtapGestureRecognizer = new TapGestureRecognizer();
            image_bSoureCommandtapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, "Image_bSoureCommand");
            Image_b.GestureRecognizers.Add(image_bSoureCommandtapGestureRecognizer);

            // Badge for the second thumbnail. It matches aLable, but its visibility is bound to
            // isLableb.
            bLable = new Label
            {
                VerticalOptions = LayoutOptions.End,
                HorizontalOptions = LayoutOptions.End,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                HeightRequest = 17,
                WidthRequest = 35,
                BackgroundColor = Color.FromHex("#9f7be7"),
                TextColor = Color.White,
                FontSize = 12,
                Text = "多图"
            };
            bLable.SetBinding(Label.IsVisibleProperty, "isLableb");

            // Captions under the thumbnails: name, sale state, room layout and area for A and for
            // B. Each is bound to a matching path ending in Text.
            DorrMode_A = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 13,
                Text = "A户型",
                TextColor = Color.FromHex("#afafaf")


            };
            DorrMode_A.SetBinding(Label.TextProperty, "DorrMode_AText");

            // The A state label uses End for both layout and text alignment. DorrMode_BState uses
            // Center and Start, so the two state labels sit differently within the space they are
            // given.
            DorrMode_AState = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.End,
                HorizontalTextAlignment = TextAlignment.End,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 13,
                Text = "在售",
                TextColor = Color.FromHex("#ff1a09")


            };
            DorrMode_AState.SetBinding(Label.TextProperty, "DorrMode_AStateText");

            DorrMode_B = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 13,
                Text = "B2户型",
                TextColor = Color.FromHex("#afafaf")


            };
            DorrMode_B.SetBinding(Label.TextProperty, "DorrMode_BText");

            DorrMode_BState = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 13,
                Text = "在售",
                TextColor = Color.FromHex("#ff1a09")


            };
            DorrMode_BState.SetBinding(Label.TextProperty, "DorrMode_BStateText");

            // Room-layout line for A. It fills the spare width so the area label beside it,
            // DorrMode_ANumber, can sit at the end.
            DorrMode_AName = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 13,
                Text = "1室1厅1卫",
                TextColor = Color.FromHex("#afafaf")


            };
            DorrMode_AName.SetBinding(Label.TextProperty, "DorrMode_ANameText");

            DorrMode_ANumber = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.End,
                HorizontalTextAlignment = TextAlignment.End,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 13,
                Text = "70m²",
                TextColor = Color.FromHex("#afafaf")


            };
            DorrMode_ANumber.SetBinding(Label.TextProperty, "DorrMode_ANumberText");

            DorrMode_BName = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 13,
                Text = "2室1厅1卫",
                TextColor = Color.FromHex("#afafaf")


            };
            DorrMode_BName.SetBinding(Label.TextProperty, "DorrMode_BNameText");

            // Area for B. Like DorrMode_BState, it uses Center layout and Start text alignment
            // rather than the End pair used on the A side.
            DorrMode_BNumber = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 13,
                Text = "110m²",
                TextColor = Color.FromHex("#afafaf")


            };
            DorrMode_BNumber.SetBinding(Label.TextProperty, "DorrMode_BNumberText");


            // Section heading with fixed text and no binding.
            PropertyDescription = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 13,
                Text = "房源描述",
                TextColor = Color.FromHex("#333333")
            };

            // Description body. No LineBreakMode is set, so the default word wrapping lays the
            // whole text over as many lines as it needs. isContext decides whether the label
            // appears at all.
            PropertyDescriptionContext = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                FontSize = 13,
                TextColor = Color.FromHex("#afafaf")
            };
            PropertyDescriptionContext.SetBinding(VisualElement.IsVisibleProperty, "isContext");
            PropertyDescriptionContext.SetBinding(Label.TextProperty, "PropertyDescriptionContextText");

            // Expand/collapse toggle. It is created hidden, and nothing here binds IsVisible, so
            // it stays hidden until code sets IsVisible. Its picture comes from
            // AllContextImageSource, so the view model can swap the icon, and taps run
            // AllContextCommand.
            AllContext = new Image
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                HeightRequest = 22,
                WidthRequest = 22,
                Source = "pullImgV.png",
                IsVisible = false

            };
            AllContext.SetBinding(Image.SourceProperty, "AllContextImageSource");

            var allContextTapGestureRecognizer = new TapGestureRecognizer();
            allContextTapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, "AllContextCommand");
            AllContext.GestureRecognizers.Add(allContextTapGestureRecognizer);

            // Community-profile row. The label and the arrow image below each get their own
            // recognizer bound to CommunityProfileCommand, so either one opens the same target.
            CommunityProfile = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 13,
                Text = "小区概况",
                TextColor = Color.FromHex("#333333")
            };
            var communityProfileTapGestureRecognizer = new TapGestureRecognizer();
            // 将手势命令添加到 Label 上                       
            communityProfileTapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, "CommunityProfileCommand");
            CommunityProfile.GestureRecognizers.Add(communityProfileTapGestureRecognizer);


            GoCommunityProfile = new Image
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start,
                WidthRequest = 18,
                HeightRequest = 18,
                Source = "nextPage.png",
                Aspect = Aspect.AspectFit

            };
            var goCommunityProfileTapGestureRecognizer = new TapGestureRecognizer();
            goCommunityProfileTapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, "CommunityProfileCommand");
            GoCommunityProfile.GestureRecognizers.Add(goCommunityProfileTapGestureRecognizer);


            // HeightRequest 45 with FillAndExpand width makes the label the whole tap area for
            // ProjectIntroductionCommand. The arrow image below is bound to the same command.
            ProjectIntroduction = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 45,
                Text = "项目介绍",
                FontSize = 13,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center,
                TextColor = Color.FromHex("#333333")
            };
            var projectIntroductionTapGestureRecognizer = new TapGestureRecognizer();
            projectIntroductionTapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, "ProjectIntroductionCommand");
            ProjectIntroduction.GestureRecognizers.Add(projectIntroductionTapGestureRecognizer);

            GoProjectIntroduction = new Image
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 18,
                HeightRequest = 18,
                Source = "nextPage.png",
                Aspect = Aspect.AspectFit
            };
            var goProjectIntroductionTapGestureRecognizer = new TapGestureRecognizer();
            goProjectIntroductionTapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, "ProjectIntroductionCommand");
            GoProjectIntroduction.GestureRecognizers.Add(goProjectIntroductionTapGestureRecognizer);

            //隐私泄露风险提示页面控件构建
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
            // The three warning paragraphs start with a run of spaces so the first line of each
            // looks indented. MessageOne has 30 units above it and MessageThree 30 units below,
            // which pads the block top and bottom. All three take their colour from
            // UIFactory.COLOR_BLACK_FONTSIZE.
            MessageOne = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(10, 30, 10, 0),
                Text = "         您正在使用分享功能,请确认您分享的房源的图片中不包括业主资料等重要信息;",
                FontSize = 15,
                TextColor = UIFactory.COLOR_BLACK_FONTSIZE

            };
            MessageTwo = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(10, 0, 10, 0),
                Text = "         如有请在SIS内将此类资料图片移入【业主资料】中,方可分享;",
                FontSize = 15,
                TextColor = UIFactory.COLOR_BLACK_FONTSIZE
            };
            MessageThree = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(10, 0, 10, 30),
                Text = "         根据《中华人民共和国刑法》,泄露公民个人信息将被追究刑事责任!",
                FontSize = 15,
                TextColor = UIFactory.COLOR_BLACK_FONTSIZE
            };

            // Labels used as buttons: a fixed 150x35 orange box with centred white text and a tap
            // recognizer. ConfirmBtn is aligned to the start with a 10-unit right margin.
            // CancelBtn is aligned to the end with a 10-unit left margin, giving 20 units between
            // them when they sit side by side.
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
            var confirmBtnTapGestureRecognizer = new TapGestureRecognizer();
            // 将手势命令添加到 Label 上                        
            confirmBtnTapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, "ConfirmCommand");
            ConfirmBtn.GestureRecognizers.Add(confirmBtnTapGestureRecognizer);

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
            var cancelBtnTapGestureRecognizer = new TapGestureRecognizer();
            // 将手势命令添加到 Label 上                       
            cancelBtnTapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, "CancelCommand");
            CancelBtn.GestureRecognizers.Add(cancelBtnTapGestureRecognizer);
            // 底部导航栏

            HousingDetails = new Image
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = 22,
                WidthRequest = 22,
                Source = "details.png"
            };
            // The bottom-bar icons and captions for details, share and preview get no gesture
            // recognizers, so they only display.
            HousingDetailsLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                Text = "房源详情",
                FontSize = 14,
                TextColor = Color.White
            };
            Share = new Image
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = 22,
                WidthRequest = 22,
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
            Preview = new Image
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = 22,
                WidthRequest = 22,
                Source = "preview.png"
            };
            PreviewLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                Text = "预览",
                FontSize = 14,
                TextColor = Color.White
            };

            // Three transparent boxes, each 49 units high, take the bottom-bar taps instead.
            // ShareBox runs SImageAndLabelCommand, PreviewBox runs PImageAndLabelCommand and
            // DetailsBox runs HImageAndLabelCommand. Because they are transparent, each can lie
            // over an icon-and-caption pair without hiding it.
            ShareBox = new BoxView
            {
                HeightRequest = 49,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.End,
                BackgroundColor = Color.Transparent
            };
            var shareBoxtapGestureRecognizer = new TapGestureRecognizer();
            shareBoxtapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, "SImageAndLabelCommand");
            ShareBox.GestureRecognizers.Add(shareBoxtapGestureRecognizer);


            PreviewBox = new BoxView
            {
                HeightRequest = 49,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.End,
                BackgroundColor = Color.Transparent
            };
            var previewBoxtapGestureRecognizer = new TapGestureRecognizer();
            previewBoxtapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, "PImageAndLabelCommand");
            PreviewBox.GestureRecognizers.Add(previewBoxtapGestureRecognizer);

            DetailsBox = new BoxView
            {
                HeightRequest = 49,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.End,
                BackgroundColor = Color.Transparent
            };
            var detailsBoxtapGestureRecognizer = new TapGestureRecognizer();
            detailsBoxtapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, "HImageAndLabelCommand");
            DetailsBox.GestureRecognizers.Add(detailsBoxtapGestureRecognizer);

            // Background picture for the edit menu, 92x101 with AspectFill. It is aligned to the
            // end horizontally and to the start vertically.
            EditBackgroundImage = new Image
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Start,
                HeightRequest = 101,
                WidthRequest = 92,
                Source = "EditBackground.png",
                Aspect = Aspect.AspectFill
            };

            // Close link in orange. Its margins leave 10 units on three sides and 5 below.
            ShutDown = new Label
            {
                HorizontalOptions = LayoutOptions.End,
                Text = "关闭",
                FontSize = 14,
                TextColor = Color.FromHex("#ffa509"),
                Margin = new Thickness(10, 10, 10, 5)
            };
            // The path shutDownCommand starts with a lower-case letter. Paths are matched exactly,
            // so the view-model property must use that exact spelling.
            var shutDowntapGestureRecognizer = new TapGestureRecognizer();
            // 将手势命令添加到 Label 上                        
            shutDowntapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, "shutDownCommand");
            ShutDown.GestureRecognizers.Add(shutDowntapGestureRecognizer);

            // Full-size preview carousel from the CarouselView plugin. It scrolls horizontally
            // with no spacing between pages and starts at position 0. Indicators are hidden, so
            // the two indicator colours take effect only if ShowIndicators is turned on.
            PreviewExpandImage = new CarouselViewControl
            {
                HeightRequest = 420,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Position = 0,
                InterPageSpacing = 0,
                ShowIndicators = false,
                CurrentPageIndicatorTintColor = Color.FromHex("#ffa509"),
                IndicatorsTintColor = Color.AntiqueWhite,
                Orientation = CarouselViewOrientation.Horizontal,
                ItemTemplate = new DataTemplate(() =>
                {
                    // Each page wraps the image in a ContentView that fills the page, so the image
                    // is laid out across the full carousel area.
                    var viewCell = new ContentView { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand };

                    //  背景图片的 Image 
                    var CachedImage = new CachedImage
                    {
                        Aspect = Aspect.AspectFit,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        CacheType = FFImageLoading.Cache.CacheType.Memory
                    };
                    // FFImageLoading's CachedImage with CacheType.Memory keeps loaded images only
                    // in memory, not on disk. AspectFit shows each whole picture letterboxed,
                    // unlike the cropped banner. The source binds to each item's own ImageUrl.
                    CachedImage.SetBinding(CachedImage.SourceProperty, new Binding("ImageUrl"));


                    viewCell.Content = CachedImage;
                    return viewCell;

                }),
            };
            // Pages come from PreviewExpandSource, a separate path from BannerList, so the preview
            // and the banner are filled independently.
            PreviewExpandImage.SetBinding(CarouselViewControl.ItemsSourceProperty, "PreviewExpandSource");

            #region 房源描述

            // Layout name for the house-description block. It aligns to the top start and is bound
            // to _DoorModelText.
            _DoorModel = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start,
                Text = "两居室户型",
                FontSize = 14,
                TextColor = Color.FromHex("#afafaf")
            };
            _DoorModel.SetBinding(Label.TextProperty, "_DoorModelText");

            // Room and area summary, with 5 units above it to separate it from the layout name.
            HouseDescribe = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start,
                Margin = new Thickness(0, 5, 0, 0),
                Text = "2室1厅1卫，78m",
                FontSize = 14,
                TextColor = Color.FromHex("#afafaf")
            };
            HouseDescribe.SetBinding(Label.TextProperty, "HouseDescribeText");
            // Sale state in the same red used for the floor-plan state labels, bound to StateText.
            State = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                Text = "在售",
                FontSize = 14,
                TextColor = Color.FromHex("#ff1a09")
            };
            State.SetBinding(Label.TextProperty, "StateText");
            // Orientation line with 5 units above it, bound to TowardText. It is the last control
            // InitCtrls creates.
            Toward = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                Text = "南北",
                FontSize = 14,
                Margin = new Thickness(0, 5, 0, 0),
                TextColor = Color.FromHex("#afafaf")
            };

            Toward.SetBinding(Label.TextProperty, "TowardText");
            #endregion

        }
    }
}
