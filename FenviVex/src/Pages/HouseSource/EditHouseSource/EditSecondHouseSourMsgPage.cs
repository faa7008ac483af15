/*
 * Builds, entirely in code, a Xamarin.Forms form page for editing a housing listing, with every
 * field bound by path to an EditSecondHouseSourMsgPageModel that serves as BindingContext. The
 * constructor builds the title bar, then InitAndSetLayouyWithCtrls, which builds the controls and
 * their bindings. That method calls GetHasEditContext for the middle block of pickers and finally
 * creates rootRel, which the constructor wraps as Content. Boolean properties on the view model
 * decide which rows are visible or enabled. User actions go back to the view model: text edits
 * through EventArgsUtils, commission picks through DelegatePKSelectingFunc, the save tap through a
 * bound command, and back navigation through Close or Back.
 */
using FenviVex.Common;
using FenviVex.Control;
using FenviVex.Models.HouseSourceModel;
using FenviVex.PageModels.HouseSource.EditHouseSource;
using System;
using Xamarin.Forms;

namespace FenviVex.Pages.HouseSource.EditHouseSource
{
    /// <summary>
    /// 二手房源信息
    /// </summary>
    public class EditSecondHouseSourMsgPage : BaseContentPage
    {
        //业务逻辑
        Label showHousNameLab;
        Label showEdiitStateLab;
        NoBottomLineEntry showHousAreaEntry;
        NoBottomLineEntry showPriceEntry;
        /// <summary>
        /// Pickers for the counts shown beside the 室, 厅 and 卫 labels. Their item lists, titles,
        /// text colours and selected indexes all come from the view model through string paths set
        /// in InitAndSetLayouyWithCtrls.
        /// </summary>
        CustomPicker ShiEnrty;
        CustomPicker TingEntry;
        CustomPicker WeiEntry;
        CustomPicker showYearLimmitPick;
        /// <summary>
        /// Status, current-state, source and commission pickers. Each binds ItemsSource to a list
        /// on the view model and SelectedIndex to an index property there, so the position picked
        /// in the list is what reaches the view model.
        /// </summary>
        CustomPicker showStauePick;
        CustomPicker showNowStaueLab;
        CustomPicker showSourcePick;
        CustomPicker showDelegatePick;
        CustomPicker editYearLimmitLab;
        /// <summary>
        /// Decoration, orientation, industry and property pickers. Unlike the pickers above, they
        /// are created in GetHasEditContext, so they stay null until that method has run.
        /// </summary>
        CustomPicker decorationLab;
        CustomPicker oratationLab;
        CustomPicker houseTypeLab;
        CustomPicker industryCPLab;
        CustomPicker propertyCPLab;
        /// <summary>
        /// The commission-number entry and the expiry date picker; the rows holding them are shown
        /// only when the view model's IsShowDelegateNumber and IsShowDelegLimmitTime flags are
        /// true.
        /// </summary>
        NoBottomLineEntry intputDelegateNumEntry;
        DatePaickerExtension limmitTimeDP;

        //bitmap相关
        AddImgWithWarpView _houseTypeImgCtrl;
        AddImgWithWarpView _roomTypeImgCtrl;
        AddImgWithWarpView _addExteriorImageCtrl;

        /// <summary>
        /// The setter compares with object.Equals, so assigning the same instance, or null when the
        /// field is already null, returns early and raises no PropertyChanged.
        /// </summary>
        AddImgWithWarpView houseTypeImgCtrl
        {
            get { return _houseTypeImgCtrl; }
            set
            {
                if (object.Equals(_houseTypeImgCtrl, value))
                {
                    return;
                }
                _houseTypeImgCtrl = value;
                OnPropertyChanged("houseTypeImgCtrl");
            }
        }
        /// <summary>
        /// The string passed to OnPropertyChanged must match the property name exactly, because
        /// listeners compare by name; renaming the property without also changing the string
        /// silently stops the notifications.
        /// </summary>
        AddImgWithWarpView roomTypeImgCtrl
        {
            get { return _roomTypeImgCtrl; }
            set
            {
                if (object.Equals(_roomTypeImgCtrl, value))
                {
                    return;
                }
                _roomTypeImgCtrl = value;
                OnPropertyChanged("roomTypeImgCtrl");
            }
        }
        AddImgWithWarpView addExteriorImageCtrl
        {
            get { return _addExteriorImageCtrl; }
            set
            {
                if (object.Equals(_addExteriorImageCtrl, value))
                {
                    return;
                }
                _addExteriorImageCtrl = value;
                OnPropertyChanged("addExteriorImageCtrl");
            }
        }
        Label currPictureNumLab;
        Label currPictureNumLab_ForRoom;
        Label curraddExteriorImageNumLab;

        #region 布局
        /// <summary>
        /// mainStackL holds topMasgStackLay and is the content of mainScrollV; rootRel is the
        /// outermost layout and positions the header, the scroll view and the save label by
        /// constraints.
        /// </summary>
        StackLayout mainStackL;
        StackLayout topMasgStackLay;
        Grid bottpmImgLayout;

        RelativeLayout rootRel;
        ScrollView mainScrollV;
        #endregion

        /// <summary>
        /// The `as` cast yields null when BindingContext is unset or of another type, which is why
        /// the hardware back handler checks for null before using it.
        /// </summary>
        public EditSecondHouseSourMsgPageModel ViewModel => BindingContext as EditSecondHouseSourMsgPageModel;
        /// <summary>
        /// The same kind of cast, but to AddImgWithWarpView; it is null unless BindingContext is an
        /// instance of that type.
        /// </summary>
        public AddImgWithWarpView AddImgCtrl => BindingContext as AddImgWithWarpView;
        public EditSecondHouseSourMsgPage()
        {
            BackgroundColor = Color.White;
            TitleName = "修改房源信息";
            titleThickness = new Thickness(0, 0, 40, 0);
            // InitTitleLayout runs outside the try block, so an exception from it reaches the
            // caller, unlike exceptions from the build steps below.
            this.InitTitleLayout();
            // Any exception from building the controls or wrapping rootRel is caught and
            // discarded; Content then keeps whatever it held before this block.
            try
            {
                // Must run before rootRel is added below, because this call is what creates
                // rootRel; adding it earlier would pass null to Children.Add.
                InitAndSetLayouyWithCtrls();
                SetBindingsForCtrls();

                // rootRel is wrapped in a zero-spacing StackLayout instead of being assigned to
                // Content directly.
                var rootStackLay103 = new StackLayout() { Spacing = 0 };
                rootStackLay103.Children.Add(rootRel);

                Content = rootStackLay103;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Creates every control, binds it to view-model paths, composes the rows into
        /// topMasgStackLay, and places the header, scroll view and save label in rootRel. Bindings
        /// resolve against BindingContext whenever it is set, so this can run before any view model
        /// is assigned.
        /// </summary>
        private void InitAndSetLayouyWithCtrls()
        {
            showHousNameLab = new Label()
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.Center,
                FontSize = 14,
                TextColor = Color.FromHex("#333333"),
            };
            // The typed SetBinding overload turns the lambda into the path
            // "modelitem.showHousNameLabStr". Label.Text binds one-way, so this label only
            // displays the value.
            showHousNameLab.SetBinding<EditSecondHouseSourMsgPageModel>(Label.TextProperty, vm => vm.modelitem.showHousNameLabStr);

            showHousAreaEntry = new NoBottomLineEntry()
            {
                TextColor = Color.FromHex("#333333"),
                FontSize = 14,
                WidthRequest = 80,
                Keyboard = Keyboard.Numeric,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalOptions = LayoutOptions.Center
            };
            // Entry.Text binds two-way by default, so typing writes straight back into
            // modelitem.HouseAear.
            showHousAreaEntry.SetBinding<EditSecondHouseSourMsgPageModel>(Entry.TextProperty, vm => vm.modelitem.HouseAear);

            // Setting Text raises TextChanged, so Area_TextChanged runs for values pushed in by
            // the binding as well as for typing.
            showHousAreaEntry.TextChanged += Area_TextChanged;

            showPriceEntry = new NoBottomLineEntry()
            {
                FontSize = 14,
                WidthRequest = 80,
                Keyboard = Keyboard.Numeric,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalOptions = LayoutOptions.Center
            };
            showPriceEntry.SetBinding<EditSecondHouseSourMsgPageModel>(Entry.TextProperty, vm => vm.modelitem.HousePrice);
            // When IsCanEditPrice is false the entry still shows the bound price but cannot be
            // edited; the binding is by string path and resolves against the view model.
            this.showPriceEntry.SetBinding(IsEnabledProperty, "IsCanEditPrice");

            // As with the area entry, both binding updates and user edits reach Price_TextChanged.
            showPriceEntry.TextChanged += Price_TextChanged;

            ShiEnrty = new CustomPicker
            {
                FontSize = 14,
                Margin = new Thickness(5, 0, 5, 0),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.StartAndExpand,

            };
            // These string-path bindings are not checked at compile time. A misspelt path fails at
            // run time with no exception, leaving the property at its default value, unlike the
            // lambda form used elsewhere.
            ShiEnrty.SetBinding(Picker.TextColorProperty, "shiPickerTC");
            ShiEnrty.SetBinding(Picker.ItemsSourceProperty, "shiPickerSrc");
            // SelectedIndex is two-way, so the user's choice writes back to shiPickerSrcIndexID;
            // -1 means nothing is selected.
            ShiEnrty.SetBinding(Picker.SelectedIndexProperty, "shiPickerSrcIndexID", BindingMode.TwoWay);
            ShiEnrty.SetBinding(Picker.TitleProperty, "shiPickterTitleStr");

            TingEntry = new CustomPicker
            {
                FontSize = 14,
                Margin = new Thickness(5, 0, 5, 0),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.StartAndExpand,
            };
            TingEntry.SetBinding(Picker.TextColorProperty, "tingPickerTC");
            TingEntry.SetBinding(Picker.ItemsSourceProperty, "tingPickerSrc");
            TingEntry.SetBinding(Picker.SelectedIndexProperty, "tingPickerSrcIndexID", BindingMode.TwoWay);
            TingEntry.SetBinding(Picker.TitleProperty, "tingPickterTitleStr");

            WeiEntry = new CustomPicker
            {
                TextColor = Color.FromHex("#333333"),
                FontSize = 14,
                Margin = new Thickness(5, 0, 5, 0),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.StartAndExpand,

            };
            WeiEntry.SetBinding(Picker.TextColorProperty, "weiPickerTC");
            WeiEntry.SetBinding(Picker.ItemsSourceProperty, "weiPickerSrc");
            WeiEntry.SetBinding(Picker.SelectedIndexProperty, "weiPickerSrcIndexID", BindingMode.TwoWay);
            WeiEntry.SetBinding(Picker.TitleProperty, "weiPickterTitleStr");

            showStauePick = new CustomPicker()
            {
                TextColor = Color.FromHex("#333333"),
                FontSize = 14,
                WidthRequest = 100,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.Center
            };
            // Items come from realtyStatusList, the prompt title from the current item's text, and
            // the index binds two-way by default through Picker.SelectedIndexProperty.
            showStauePick.SetBinding<EditSecondHouseSourMsgPageModel>(Picker.ItemsSourceProperty, vm => vm.realtyStatusList);
            showStauePick.SetBinding<EditSecondHouseSourMsgPageModel>(Picker.TitleProperty, vm => vm.modelitem.showStaueLabStr);
            showStauePick.SetBinding<EditSecondHouseSourMsgPageModel>(Picker.SelectedIndexProperty, vm => vm.showStaueLabIndexID);
            // IsEditStatus controls whether the status can be changed at all; when it is false the
            // picker keeps showing its bound selection.
            this.showStauePick.SetBinding(IsEnabledProperty, "IsEditStatus");

            showNowStaueLab = new CustomPicker()
            {
                FontSize = 14,
                WidthRequest = 100,
                TextColor = Color.FromHex("#333333"),
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.Center

            };
            // The whole row holding this picker is hidden or shown by IsShowNowStateStackL, bound
            // further down.
            showNowStaueLab.SetBinding<EditSecondHouseSourMsgPageModel>(Picker.ItemsSourceProperty, vm => vm.tradeStatusList);
            showNowStaueLab.SetBinding<EditSecondHouseSourMsgPageModel>(Picker.TitleProperty, vm => vm.modelitem.showNowStaueLabStr);
            showNowStaueLab.SetBinding<EditSecondHouseSourMsgPageModel>(Picker.SelectedIndexProperty, vm => vm.showtradeStatusListLabIndexID);

            showSourcePick = new CustomPicker()
            {
                TextColor = Color.FromHex("#333333"),
                FontSize = 14,
                WidthRequest = 100,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.Center

            };
            // Source picker: items from sourceTypeList, title from modelitem.showSourceLabStr,
            // index from showSourceLabIndexID.
            showSourcePick.SetBinding<EditSecondHouseSourMsgPageModel>(Picker.ItemsSourceProperty, vm => vm.sourceTypeList);
            showSourcePick.SetBinding<EditSecondHouseSourMsgPageModel>(Picker.TitleProperty, vm => vm.modelitem.showSourceLabStr);
            showSourcePick.SetBinding<EditSecondHouseSourMsgPageModel>(Picker.SelectedIndexProperty, vm => vm.showSourceLabIndexID);

            showDelegatePick = new CustomPicker()
            {
                TextColor = Color.FromHex("#333333"),
                FontSize = 14,
                WidthRequest = 100,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.EndAndExpand
            };
            showDelegatePick.SetBinding<EditSecondHouseSourMsgPageModel>(Picker.ItemsSourceProperty, vm => vm.commissionTypeList);
            // Title binds two-way here, so any assignment to the picker's Title is written back to
            // modelitem.showDelegateLabStr.
            this.showDelegatePick.SetBinding<EditSecondHouseSourMsgPageModel>(Picker.TitleProperty, vm => vm.modelitem.showDelegateLabStr, BindingMode.TwoWay);
            this.showDelegatePick.SetBinding<EditSecondHouseSourMsgPageModel>(Picker.SelectedIndexProperty, vm => vm.showDelegateLabIndexID);
            this.showDelegatePick.SetBinding(IsEnabledProperty, "IsCanEditDeltdateType");
            // Subscribed after the bindings, so the handler also fires when the bound index
            // changes from the view model, not only when the user picks.
            this.showDelegatePick.SelectedIndexChanged += this.ShowDelegatePick_SelectedIndexChanged;

            // A transparent box that is layered over the commission picker in delegateTypeGrid;
            // while it is visible it receives taps in place of the picker.
            var delegateTypeLab = new BoxView()
            {
                WidthRequest = 100,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                BackgroundColor = Color.Transparent,
            };
            // isDelegateBox decides whether taps go to the overlay's command or fall through to
            // the picker.
            delegateTypeLab.SetBinding(IsVisibleProperty, "isDelegateBox");

            var delegateTypeLabTapGes = new TapGestureRecognizer();
            // The tap runs the view model's delegateCommand in place of opening the picker's list.
            delegateTypeLabTapGes.SetBinding(TapGestureRecognizer.CommandProperty, "delegateCommand");
            delegateTypeLab.GestureRecognizers.Add(delegateTypeLabTapGes);

            var delegateTypeGrid = new Grid()
            {
                RowSpacing = 0,
                ColumnSpacing = 0,
                Padding = new Thickness(0, 0, 0, 0),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.EndAndExpand,
            };
            delegateTypeGrid.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
            delegateTypeGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });
            // Both views go into the same cell (column 0, row 1). The BoxView is added later and
            // so sits on top. Example: with isDelegateBox true, a tap runs delegateCommand and the
            // list does not open; with it false, the box is hidden and the tap opens the picker.
            delegateTypeGrid.Children.Add(showDelegatePick, 0, 1);
            delegateTypeGrid.Children.Add(delegateTypeLab, 0, 1);

            this.intputDelegateNumEntry = new NoBottomLineEntry()
            {
                TextColor = Color.FromHex("#333333"),
                Keyboard = Keyboard.Chat,
                FontSize = 14,
                HorizontalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Placeholder = "委托编号",
            };
            // Two-way by default, so the typed commission number lands in ShowDelegateNumberStr on
            // the view model.
            this.intputDelegateNumEntry.SetBinding(Entry.TextProperty, "ShowDelegateNumberStr");

            // MinimumDate is read from DateTime.Today once, when the page is built; if the page
            // stays open past midnight, the previous day remains selectable.
            this.limmitTimeDP = new DatePaickerExtension()
            {
                TextColor = Color.FromHex("#333333"),
                FontSize = 12,
                HorizontalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                MinimumDate = DateTime.Today,
                Format = "yyyy-MM-dd"
            };
            // DatePicker.Date binds two-way by default, so a picked date is written back to
            // LimmitTimeDPStr.
            this.limmitTimeDP.SetBinding(DatePicker.DateProperty, "LimmitTimeDPStr");
            this.limmitTimeDP.DateSelected += this.LimmitTimeDP_DateSelected;

            // Every form row has the same shape: a caption from GetBlackLab, the control, and an
            // arrow image from UIFactory, 44 high with 15 units of side padding.
            var showStaueLayout = new StackLayout()
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 44,
                Spacing = 15,
                Padding = new Thickness(15, 0, 15, 0),
                Children =
                {
                    GetBlackLab("状态",LayoutOptions.Start,LayoutOptions.Center),
                    showStauePick,
                    UIFactory.CreateNextImage(),
                }
            };

            var showNowStaueLayout = new StackLayout()
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 44,
                Spacing = 15,
                Padding = new Thickness(15, 0, 15, 0),
                Children =
                {
                    GetBlackLab("现状",LayoutOptions.Start,LayoutOptions.Center),
                    showNowStaueLab,
                    UIFactory.CreateNextImage(),
                }
            };
            // Visibility of the current-state row follows IsShowNowStateStackL; the mode is set to
            // TwoWay explicitly.
            showNowStaueLayout.SetBinding<EditSecondHouseSourMsgPageModel>(IsVisibleProperty, vm => vm.IsShowNowStateStackL, BindingMode.TwoWay);

            var showSourceStackL = new StackLayout()
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 44,
                Spacing = 15,
                Padding = new Thickness(15, 0, 15, 0),
                Children =
                {
                    GetBlackLab("来源",LayoutOptions.Start,LayoutOptions.Center),
                    showSourcePick,
                    UIFactory.CreateNextImage()
                }
            };
            // The row holds delegateTypeGrid rather than the picker itself, so the overlay box
            // lines up exactly with the picker.
            var showDelegateNumberL = new StackLayout()
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 44,
                Spacing = 15,
                Padding = new Thickness(15, 0, 15, 0),
                Children =
                {
                    GetBlackLab("委托",LayoutOptions.Start,LayoutOptions.Center),
                    delegateTypeGrid,
                    UIFactory.CreateNextImage(),
                }
            };
            var delegateNumLayout = new StackLayout()
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 44,
                Spacing = 15,
                Padding = new Thickness(15, 0, 15, 0),
                Children =
                    {
                        GetBlackLab("委托编号",LayoutOptions.Start,LayoutOptions.Center),
                        intputDelegateNumEntry,
                    }
            };
            // The commission-number row has no arrow image, because its control is a free-text
            // entry rather than a picker.
            delegateNumLayout.SetBinding<EditSecondHouseSourMsgPageModel>(IsVisibleProperty, vm => vm.IsShowDelegateNumber);

            var limmitTimeStackL = new StackLayout()
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 44,
                Spacing = 15,
                Padding = new Thickness(15, 0, 15, 0),
                Children =
                        {
                            GetBlackLab("限时到期",LayoutOptions.Start,LayoutOptions.Center),
                            limmitTimeDP,
                            UIFactory.CreateNextImage()
                        }
            };
            // The expiry-date row appears only when IsShowDelegLimmitTime is true.
            limmitTimeStackL.SetBinding<EditSecondHouseSourMsgPageModel>(IsVisibleProperty, vm => vm.IsShowDelegLimmitTime);

            // The room-count block contains its own separator line, so hiding it through
            // IsShowRoomTypeLayout also removes that line.
            var topMsgTackLay2 = new StackLayout()
            {
                Spacing = 0,
                Children =
                {
                    new StackLayout()
                    {
                        Orientation = StackOrientation.Horizontal,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        HeightRequest = 44,
                        Spacing = 32,
                        Padding = new Thickness(15, 0, 15, 0),
                        Children =
                        {
                            GetBlackLab("户型",LayoutOptions.Start,LayoutOptions.Center),
                            new StackLayout
                            {
                                Orientation = StackOrientation.Horizontal,
                                HeightRequest=44,
                                HorizontalOptions = LayoutOptions.StartAndExpand,
                                Children =
                                {
                                    new StackLayout
                                    {
                                        Orientation=StackOrientation.Horizontal,
                                        HeightRequest=44,
                                        HorizontalOptions=LayoutOptions.FillAndExpand,
                                        Children =
                                        {

                                            ShiEnrty,
                                            new Label()
                                            {
                                                Text="室",
                                                FontSize=14,
                                                TextColor = Color.FromHex("#333333"),
                                                HorizontalOptions=LayoutOptions.End,
                                                VerticalOptions = LayoutOptions.Center,
                                            }
                                        }
                                    },
                                     new StackLayout
                                    {
                                        Orientation=StackOrientation.Horizontal,
                                         HeightRequest= 44,
                                         HorizontalOptions=LayoutOptions.FillAndExpand,
                                        Children =
                                        {

                                            TingEntry,
                                            new Label()
                                            {
                                                Text="厅",
                                                FontSize=14,
                                                TextColor = Color.FromHex("#333333"),
                                                HorizontalOptions=LayoutOptions.End,
                                                VerticalOptions = LayoutOptions.Center,
                                            }
                                        }
                                    },
                                     new StackLayout
                                    {
                                        Orientation=StackOrientation.Horizontal,
                                         HeightRequest= 44,
                                         HorizontalOptions=LayoutOptions.FillAndExpand,
                                        Children =
                                        {
                                            WeiEntry,
                                            new Label()
                                            {
                                                Text="卫",
                                                FontSize=14,
                                                TextColor = Color.FromHex("#333333"),
                                                HorizontalOptions=LayoutOptions.End,
                                                VerticalOptions = LayoutOptions.Center,
                                            }
                                        }
                                    }

                                }
                            }
                        }
                    },
                    UIFactory.CreateHorLine()
                }
            };
            // Because of this binding, the status row that follows in topMasgStackLay is not
            // preceded by a separate line of its own.
            topMsgTackLay2.SetBinding<EditSecondHouseSourMsgPageModel>(IsVisibleProperty, vm => vm.IsShowRoomTypeLayout);

            // Area row: caption, numeric entry and a square-metre unit label. Spacing here is 32,
            // wider than the 15 used in the picker rows.
            var topMsgTackLay4 = new StackLayout()
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 44,
                Spacing = 32,
                Padding = new Thickness(15, 0, 15, 0),
                Children =
                        {
                            GetBlackLab("面积",LayoutOptions.Start,LayoutOptions.Center),
                            showHousAreaEntry,
                            new Label(){Text="㎡",FontSize=14,TextColor = Color.FromHex("#333333"),HorizontalOptions=LayoutOptions.Center,VerticalOptions = LayoutOptions.Center}
                        }
            };
            // Price row, laid out like the area row, with a unit label after the entry.
            var topMsgTackLay5 = new StackLayout()
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 44,
                Spacing = 32,
                Padding = new Thickness(15, 0, 15, 0),
                Children =
                        {
                             GetBlackLab("价格",LayoutOptions.Start,LayoutOptions.Center),
                            showPriceEntry,
                             new Label(){Text="万",FontSize=14,TextColor = Color.FromHex("#333333"),HorizontalOptions=LayoutOptions.Center,VerticalOptions = LayoutOptions.Center}
                        }
            };

            // The order of rows top to bottom: the property name, the block from
            // GetHasEditContext, area, price, room counts, status, current state, source,
            // commission, commission number and expiry. Each row is followed by a separator.
            this.topMasgStackLay = new StackLayout
            {
                Spacing = 0,
                Children =
                {
                    new StackLayout()
                    {
                        Orientation = StackOrientation.Horizontal,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        HeightRequest = 44,
                        Spacing = 32,
                        Padding = new Thickness(15, 0, 15, 0),
                        Children =
                        {
                            this.GetBlackLab("楼盘", LayoutOptions.Start, LayoutOptions.Center),
                            this.showHousNameLab
                        }
                    },
                    UIFactory.CreateHorLine(),
                    this.GetHasEditContext(),
                    UIFactory.CreateTenPXHorLine(),
                    topMsgTackLay4,
                    UIFactory.CreateHorLine(),
                    topMsgTackLay5,
                    UIFactory.CreateHorLine(),
                    topMsgTackLay2,
                    showStaueLayout,
                    UIFactory.CreateHorLine(),
                    showNowStaueLayout,
                    UIFactory.CreateHorLine(),
                    showSourceStackL,
                    UIFactory.CreateHorLine(),
                    showDelegateNumberL,
                    UIFactory.CreateHorLine(),
                    delegateNumLayout,
                    UIFactory.CreateHorLine(),
                    limmitTimeStackL,
                    UIFactory.CreateTenPXHorLine()
                }
            };

            // A Label styled as the save button; Label has no Command property, so the tap is
            // handled by the gesture recognizer below.
            Label btnClickLab = new Label()
            {
                Text = "保存",
                TextColor = Color.FromHex("#ffffff"),
                BackgroundColor = Color.FromHex("#ffa509"),
                FontSize = 18,
                VerticalOptions = LayoutOptions.End,
                HeightRequest = 50,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            var btnTagr = new TapGestureRecognizer();
            // The save tap runs saveClickLabGerCommand on the view model; nothing on the page
            // itself reads or checks the fields.
            btnTagr.SetBinding<EditSecondHouseSourMsgPageModel>(TapGestureRecognizer.CommandProperty, vm => vm.saveClickLabGerCommand);
            btnClickLab.GestureRecognizers.Add(btnTagr);

            this.mainStackL = new StackLayout()
            {
                Spacing = 0,
                Children =
                {
                     this.topMasgStackLay,
                }
            };
            // Only the form scrolls; the header and save label sit outside it in rootRel.
            this.mainScrollV = new ScrollView()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Fill,
                Content = mainStackL
            };

            this.rootRel = new RelativeLayout();

            // The inherited baseLayout header is 52 high on Android and 60 on other platforms, at
            // the top-left of rootRel.
            rootRel.Children.Add(this.baseLayout,
                xConstraint: Constraint.RelativeToParent((RelativeLayout layoutView) => 0),
                yConstraint: Constraint.RelativeToParent((RelativeLayout layoutView) => 0),
                widthConstraint: Constraint.RelativeToParent((RelativeLayout layoutView) => layoutView.Width),
                heightConstraint: Constraint.RelativeToParent((RelativeLayout layoutView) => Device.RuntimePlatform == Device.Android ? 52 : 60));

            // The scroll view always starts at y=60 and is the parent height minus 109 tall.
            // Example: for a parent 700 high it spans y=60 to 651.
            rootRel.Children.Add(this.mainScrollV,
                 xConstraint: Constraint.RelativeToParent((RelativeLayout layoutView) => 0),
                 yConstraint: Constraint.RelativeToParent((RelativeLayout layoutView) => 60),
                 widthConstraint: Constraint.RelativeToParent((RelativeLayout layoutView) => layoutView.Width),
                 heightConstraint: Constraint.RelativeToParent((RelativeLayout layoutView) => layoutView.Height - 49 - 40 - 20));

            // The save label is pinned 50 above the bottom and is 49 high. Example: for a parent
            // 700 high it starts at y=650.
            rootRel.Children.Add(btnClickLab,
                xConstraint: Constraint.RelativeToParent((RelativeLayout layoutView) => 0),
                yConstraint: Constraint.RelativeToParent((RelativeLayout layoutView) => layoutView.Height - 50),
                widthConstraint: Constraint.RelativeToParent((RelativeLayout layoutView) => layoutView.Width),
                heightConstraint: Constraint.RelativeToParent((RelativeLayout layoutView) => 49));
        }

        /// <summary>
        /// Passes a commission-type choice on to the view model once a real item is selected.
        /// </summary>
        private void ShowDelegatePick_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.ViewModel != null)
            {
                var pick = sender as Picker;

                // -1 arrives when the selection is cleared, for example by a binding reset, and is
                // ignored so that DelegatePKSelectingFunc sees only real choices.
                if (pick.SelectedIndex == -1)
                {
                    return;
                }

                // The view model reacts to the new index, which it already has through the two-way
                // SelectedIndex binding.
                this.ViewModel.DelegatePKSelectingFunc();
            }
        }

        private void LimmitTimeDP_DateSelected(object sender, DateChangedEventArgs e)
        {
        }

        private void SetBindingsForCtrls()
        {
        }

        /// <summary>
        /// Builds two alternative blocks and returns them stacked. The first has a type title,
        /// decoration and orientation and is shown by IsShowHasEditMesg; the second has a type
        /// title, industry and property and is shown by ShopAndOfficeVisible. The two flags are
        /// independent, so either block, both or neither can be visible.
        /// </summary>
        private StackLayout GetHasEditContext()
        {
            decorationLab = new CustomPicker
            {
                WidthRequest = 100,
                TextColor = Color.FromHex("#333333"),
                FontSize = 14,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.Center
            };
            // Decoration picker: items from decorationLevelist, title from
            // modelitem.decorationLabStr, index from showDecorationLabIndexID.
            decorationLab.SetBinding<EditSecondHouseSourMsgPageModel>(Picker.ItemsSourceProperty, vm => vm.decorationLevelist);
            decorationLab.SetBinding<EditSecondHouseSourMsgPageModel>(Picker.TitleProperty, vm => vm.modelitem.decorationLabStr);
            decorationLab.SetBinding<EditSecondHouseSourMsgPageModel>(Picker.SelectedIndexProperty, vm => vm.showDecorationLabIndexID);

            oratationLab = new CustomPicker
            {
                WidthRequest = 100,
                TextColor = Color.FromHex("#333333"),
                FontSize = 14,
                HorizontalOptions = LayoutOptions.EndAndExpand,

                VerticalOptions = LayoutOptions.Center
            };
            // Orientation picker, bound the same way to faceOrientationList and
            // showoRatationLabIndexID.
            oratationLab.SetBinding<EditSecondHouseSourMsgPageModel>(Picker.ItemsSourceProperty, vm => vm.faceOrientationList);
            oratationLab.SetBinding<EditSecondHouseSourMsgPageModel>(Picker.TitleProperty, vm => vm.modelitem.oratationLabStr);
            oratationLab.SetBinding<EditSecondHouseSourMsgPageModel>(Picker.SelectedIndexProperty, vm => vm.showoRatationLabIndexID);

            houseTypeLab = new CustomPicker
            {
                WidthRequest = 100,
                TextColor = Color.FromHex("#333333"),
                FontSize = 14,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.Center
            };

            // These rows leave Spacing at the StackLayout default instead of setting it to 15 like
            // the rows in InitAndSetLayouyWithCtrls.
            var decorationLayout = new StackLayout()
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 44,
                Padding = new Thickness(15, 0, 15, 0),
                Children =
                {
                    GetBlackLab("装修",LayoutOptions.Start,LayoutOptions.Center),
                    decorationLab,
                    UIFactory.CreateNextImage()
                }
            };
            var oratationLayout = new StackLayout()
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 44,
                Padding = new Thickness(15, 0, 15, 0),
                Children =
                {
                    GetBlackLab("朝向",LayoutOptions.Start,LayoutOptions.Center),
                    oratationLab,
                    UIFactory.CreateNextImage()
                }
            };
            Label titleLab = new Label
            {
                FontSize = 14,
                TextColor = Color.FromHex("#333333"),
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.Center
            };
            // Shows houseTitleStr next to the type caption; Label.Text is never set by the user,
            // so the two-way mode makes no difference.
            titleLab.SetBinding<EditSecondHouseSourMsgPageModel>(Label.TextProperty, vm => vm.houseTitleStr, BindingMode.TwoWay);
            var houseTypeLayout = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Children =
                {
                    new StackLayout()
                    {
                        Orientation = StackOrientation.Horizontal,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        HeightRequest = 44,
                        Spacing =32,
                        Padding = new Thickness(15, 0, 15, 0),
                        Children =
                        {
                            GetBlackLab("类型", LayoutOptions.Start, LayoutOptions.Center),
                            titleLab
                        }
                    },
                    UIFactory.CreateHorLine(),
                    decorationLayout,
                    UIFactory.CreateHorLine(),
                    oratationLayout,
                    UIFactory.CreateHorLine()
                }
            };
            // The whole first block, including its separators, hides or shows together through
            // IsShowHasEditMesg.
            houseTypeLayout.SetBinding<EditSecondHouseSourMsgPageModel>(IsVisibleProperty, vm => vm.IsShowHasEditMesg, BindingMode.TwoWay);

            industryCPLab = new CustomPicker
            {
                WidthRequest = 100,
                TextColor = Color.FromHex("#333333"),
                FontSize = 14,
                HorizontalOptions = LayoutOptions.EndAndExpand,

                VerticalOptions = LayoutOptions.Center
            };
            // Industry picker: items from shopTradeTypeList, index from
            // showshopTradeTypeLabIndexID.
            industryCPLab.SetBinding<EditSecondHouseSourMsgPageModel>(Picker.ItemsSourceProperty, vm => vm.shopTradeTypeList);
            industryCPLab.SetBinding<EditSecondHouseSourMsgPageModel>(Picker.TitleProperty, vm => vm.modelitem.industryCPLabStr);
            industryCPLab.SetBinding<EditSecondHouseSourMsgPageModel>(Picker.SelectedIndexProperty, vm => vm.showshopTradeTypeLabIndexID);

            propertyCPLab = new CustomPicker
            {
                WidthRequest = 100,
                TextColor = Color.FromHex("#333333"),
                FontSize = 14,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.Center
            };
            // Property picker: items from propertyTypeList, index from showpropertyTypeLabIndexID.
            propertyCPLab.SetBinding<EditSecondHouseSourMsgPageModel>(Picker.ItemsSourceProperty, vm => vm.propertyTypeList);
            propertyCPLab.SetBinding<EditSecondHouseSourMsgPageModel>(Picker.TitleProperty, vm => vm.modelitem.propertyCPLabStr);
            propertyCPLab.SetBinding<EditSecondHouseSourMsgPageModel>(Picker.SelectedIndexProperty, vm => vm.showpropertyTypeLabIndexID);

            houseTypeLab = new CustomPicker
            {
                WidthRequest = 100,
                TextColor = Color.FromHex("#333333"),
                FontSize = 14,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.Center
            };
            var hangYeLayout = new StackLayout()
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 44,
                Padding = new Thickness(15, 0, 15, 0),
                Children =
                {
                    GetBlackLab("行业",LayoutOptions.Start,LayoutOptions.Center),
                    industryCPLab,
                    UIFactory.CreateNextImage()
                }
            };
            var chanquanLayout = new StackLayout()
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 44,
                Padding = new Thickness(15, 0, 15, 0),
                Children =
                {
                    GetBlackLab("产权",LayoutOptions.Start,LayoutOptions.Center),
                    propertyCPLab,
                    UIFactory.CreateNextImage()
                }
            };

            // A second label for the same houseTitleStr is needed because a view can have only one
            // parent, and titleLab already belongs to the first block.
            Label titleLab2 = new Label
            {
                FontSize = 14,
                TextColor = Color.FromHex("#333333"),
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.Center
            };
            titleLab2.SetBinding<EditSecondHouseSourMsgPageModel>(Label.TextProperty, vm => vm.houseTitleStr, BindingMode.TwoWay);

            var hangYeStackL = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Children =
                {
                    hangYeLayout,
                    UIFactory.CreateHorLine(),
                }
            };

            var houseTypeLayout2 = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Children =
                {
                    new StackLayout()
                    {
                        Orientation = StackOrientation.Horizontal,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        HeightRequest = 44,
                        Spacing =32,
                        Padding = new Thickness(15, 0, 15, 0),
                        Children =
                        {
                            GetBlackLab("类型", LayoutOptions.Start, LayoutOptions.Center),
                            titleLab2
                        }
                    },
                    UIFactory.CreateHorLine(),
                    hangYeStackL,
                    chanquanLayout,
                }
            };
            // Inside the second block, the industry row (with its line) and the property row each
            // have their own flag, independent of ShopAndOfficeVisible.
            hangYeStackL.SetBinding(IsVisibleProperty, "HYVisible");
            chanquanLayout.SetBinding(IsVisibleProperty, "CQVisible");
            houseTypeLayout2.SetBinding<EditSecondHouseSourMsgPageModel>(IsVisibleProperty, vm => vm.ShopAndOfficeVisible, BindingMode.TwoWay);

            // The two blocks are returned in a zero-spacing stack, so a hidden block leaves no
            // gap.
            var hasEditStactL = new StackLayout()
            {
                Spacing = 0,
                Children =
                {
                    houseTypeLayout,
                    houseTypeLayout2,
                }
            };
            return hasEditStactL;
        }

        private void RoomTypeImgCtrl_even_SenderImgList(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Handles the hardware back button. With no view model, or while IsAddImage is true, the
        /// default behaviour runs. Otherwise Close is called on the view model and true is
        /// returned, which consumes the event so the platform does not navigate back as well.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            if (this.ViewModel != null)
            {
                if (this.ViewModel.IsAddImage)
                {
                    return base.OnBackButtonPressed();
                }
                else
                {
                    this.ViewModel.Close();

                    return true;
                }
            }
            else
            {
                return base.OnBackButtonPressed();
            }
        }

        /// <summary>
        /// The title-bar back action dereferences ViewModel without a check, so BindingContext must
        /// already be the page model. Back is called while IsAddImage is true and Close otherwise.
        /// </summary>
        public override void OnBackClick(object obj, EventArgs args)
        {
            if (this.ViewModel.IsAddImage)
            {
                this.ViewModel.Back();
            }
            else
            {
                this.ViewModel.Close();
            }
        }
        /// <summary>
        /// Makes the caption label used at the start of every row. The text aligns to the bottom
        /// inside the label, and the label's own placement comes from the two layout options passed
        /// in.
        /// </summary>
        private Label GetBlackLab(string text, LayoutOptions horLayop, LayoutOptions vertLayop)
        {
            var lab = new Label
            {
                VerticalTextAlignment = TextAlignment.End,
                HorizontalTextAlignment = TextAlignment.Start,
                TextColor = Color.FromHex("#333333"),
                FontSize = 14,
                Text = text
            };
            lab.HorizontalOptions = horLayop;

            lab.VerticalOptions = vertLayop;
            return lab;
        }

        /// <summary>
        /// The price entry goes through the same helper as the area entry, with the view model and
        /// the price entry itself.
        /// </summary>
        private void Price_TextChanged(object sender, TextChangedEventArgs e)
        {
            EventArgsUtils.AreaTextChange(this.ViewModel, this.showPriceEntry, e);
        }

        /// <summary>
        /// Passes the view model, the area entry and the change arguments to
        /// EventArgsUtils.AreaTextChange on every text change.
        /// </summary>
        private void Area_TextChanged(object sender, TextChangedEventArgs e)
        {
            EventArgsUtils.AreaTextChange(this.ViewModel, this.showHousAreaEntry, e);
        }
    }
}
