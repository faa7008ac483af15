/*
 * Builds, entirely in code, a scrolling form for editing a lease listing and binds its inputs to
 * an EditLeaseHousePageModel expected as the BindingContext. The constructor sets the title, calls
 * InitTitleLayout and then InitAndSetLayouyWithCtrls, which creates the controls and places them
 * in a RelativeLayout with a fixed save bar at the bottom; GetHasEditContext supplies the block of
 * type-dependent rows. Values move through data bindings to the view model and its modelitem. The
 * price and area entries are reformatted as the user types, and choosing a delegation type or
 * pressing back hands control to view model methods.
 */
using System;

using FenviVex.Common;
using FenviVex.PageModels.HouseSource.EditHouseSource;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FenviVex.Pages.HouseSource.EditHouseSource
{
    /// <summary>
    /// Every control is created in code. The inputs are kept as fields so that the event handlers
    /// can read them and write filtered text back into them.
    /// </summary>
    public class EditLeaseHousePage : BaseContentPage
    {
        Label showHousNameLab;
        Label showEdiitStateLab;
        /// <summary>
        /// Area and price inputs. Their TextChanged handlers write reformatted text back into these
        /// same fields, so each handler refers to its own entry directly rather than through the
        /// sender.
        /// </summary>
        Control.NoBottomLineEntry showHousAreaEntry, showPriceEntry;
        /// <summary>
        /// Pickers for the room counts, status, current state, source, delegation type and the
        /// type-dependent rows. Each one pairs an ItemsSource list with a SelectedIndex bound to a
        /// view model property, and most also bind Title to a modelitem string.
        /// </summary>
        Control.CustomPicker ShiEnrty, TingEntry, WeiEntry, showStaueLab, showNowStaueLab, showSourceLab, showDelegateLab, decorationLab, oratationLab, houseTypeLab, industryCPLab, propertyCPLab;
        /// <summary>
        /// Free-text delegation number, bound straight to a view model property rather than to
        /// modelitem.
        /// </summary>
        Control.NoBottomLineEntry intputDelegateNumEntry;
        /// <summary>
        /// Date picker for the limited-time expiry. Its earliest selectable date is fixed once,
        /// when the page is built.
        /// </summary>
        Control.DatePaickerExtension limmitTimeDP;

        Control.AddImgWithWarpView _houseTypeImgCtrl;
        Control.AddImgWithWarpView _inDoorImgCtrl;
        Control.AddImgWithWarpView _outDoorImageCtrl;

        /// <summary>
        /// The setter returns early when Equals reports the same control, so PropertyChanged on the
        /// page is raised only when a different value is assigned.
        /// </summary>
        Control.AddImgWithWarpView houseTypeImgCtrl
        {
            get
            {
                return _houseTypeImgCtrl;
            }
            set
            {
                if (Equals(_houseTypeImgCtrl, value))
                    return;
                _houseTypeImgCtrl = value;
                OnPropertyChanged(nameof(houseTypeImgCtrl));
            }
        }
        /// <summary>
        /// Same guarded-notify pattern as houseTypeImgCtrl: assigning the current value again
        /// raises no change notification.
        /// </summary>
        Control.AddImgWithWarpView inDoorImgCtrl
        {
            get
            {
                return _inDoorImgCtrl;
            }
            set
            {
                if (Equals(_inDoorImgCtrl, value))
                    return;
                _inDoorImgCtrl = value;
                OnPropertyChanged(nameof(inDoorImgCtrl));
            }
        }
        /// <summary>
        /// Same guarded-notify pattern as houseTypeImgCtrl, applied to the outdoor image control.
        /// </summary>
        Control.AddImgWithWarpView outDoorImageCtrl
        {
            get
            {
                return _outDoorImageCtrl;
            }
            set
            {
                if (Equals(_outDoorImageCtrl, value))
                    return;
                _outDoorImageCtrl = value;
                OnPropertyChanged(nameof(outDoorImageCtrl));
            }
        }

        Label currPictureNumLab, currPictureNumLab_ForRoom, curraddExteriorImageNumLab;

        StackLayout rootStackLay, mainStackL, topMasgStackLay;
        Grid bottpmImgLayout;
        ScrollView mainScrollV;
        RelativeLayout _rootRel;
        /// <summary>
        /// Root layout that becomes the page Content. Like the image properties, it raises
        /// PropertyChanged only when a different instance is assigned, which happens once in
        /// InitAndSetLayouyWithCtrls.
        /// </summary>
        RelativeLayout rootRel
        {
            get
            {
                return _rootRel;
            }
            set
            {
                if (Equals(_rootRel, value))
                    return;
                _rootRel = value;
                OnPropertyChanged(nameof(rootRel));
            }
        }

        /// <summary>
        /// Typed view of BindingContext. It is null while the context is unset or holds another
        /// type, which is why the handlers below test it before calling into it.
        /// </summary>
        public EditLeaseHousePageModel ViewModel => BindingContext as EditLeaseHousePageModel;

        protected override void OnAppearing()
        {
            var vm = ViewModel;
        }

        /// <summary>
        /// TitleName and titleThickness are assigned before InitTitleLayout runs. The form is built
        /// only after that call, because InitAndSetLayouyWithCtrls places the inherited baseLayout
        /// at the top of the root layout.
        /// </summary>
        public EditLeaseHousePage()
        {
            TitleName = "修改房源信息";
            titleThickness = new Thickness(0, 0, 40, 0);
            InitTitleLayout();
            InitAndSetLayouyWithCtrls();
            SetBindingsForCtrls();
        }

        /// <summary>
        /// Creates each control, binds it to the view model, and groups the controls into
        /// 44-unit-high horizontal rows separated by thin or 10-unit lines. It then stacks the rows
        /// in a scroll view and positions the title layout, the scroll view and the save bar with
        /// RelativeLayout constraints. Bindings are declared here while BindingContext may still be
        /// empty; they resolve whenever the context is set later.
        /// </summary>
        void InitAndSetLayouyWithCtrls()
        {
            #region showHousNameLab
            showHousNameLab = new Label()
            {
                HorizontalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.Center,
                FontSize = 14,
                TextColor = Color.FromHex("#333333"),
            };
            // nameof is evaluated at compile time, so reading ViewModel here is safe even while it
            // is null. nameof(ViewModel.modelitem.showHousNameLabStr) yields only the last
            // identifier, so the concatenation produces the path "modelitem.showHousNameLabStr".
            showHousNameLab.SetBinding(Label.TextProperty, nameof(ViewModel.modelitem) + "." + nameof(ViewModel.modelitem.showHousNameLabStr));
            #endregion

            #region showHousAreaEntry
            showHousAreaEntry = new Control.NoBottomLineEntry()
            {
                TextColor = Color.FromHex("#333333"),
                FontSize = 14,
                WidthRequest = 80,
                Keyboard = Keyboard.Numeric,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalOptions = LayoutOptions.Center,
            };
            // Entry.Text binds two-way by default, so text the user types, including the filtered
            // text written back by Area_TextChanged, flows into modelitem.HouseAear.
            showHousAreaEntry.SetBinding(Xamarin.Forms.Entry.TextProperty, nameof(ViewModel.modelitem) + "." + nameof(ViewModel.modelitem.HouseAear));
            // Subscribed after the binding, so the value pushed in by the binding also passes
            // through the area filter once the view model is present.
            showHousAreaEntry.TextChanged += Area_TextChanged;
            #endregion

            #region showPriceEntry
            showPriceEntry = new Control.NoBottomLineEntry()
            {
                TextColor = Color.FromHex("#333333"),
                FontSize = 14,
                WidthRequest = 80,
                Keyboard = Keyboard.Numeric,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalOptions = LayoutOptions.Center,
            };
            showPriceEntry.SetBinding(Xamarin.Forms.Entry.TextProperty, nameof(ViewModel.modelitem) + "." + nameof(ViewModel.modelitem.HousePrice));
            // When IsCanEditPrice is false the price entry cannot be edited, but it still shows
            // the bound HousePrice.
            showPriceEntry.SetBinding(IsEnabledProperty, nameof(ViewModel.IsCanEditPrice));
            // Each keystroke, and each value arriving through the binding, is passed to
            // Price_TextChanged, which may rewrite the text.
            showPriceEntry.TextChanged += Price_TextChanged;
            #endregion

            #region ShiEnrty

            ShiEnrty = new Control.CustomPicker()
            {
                TextColor = Color.FromHex("#333333"),
                FontSize = 14,
                WidthRequest = 40,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.EndAndExpand,
            };
            // The room, living-room and bathroom pickers share one pattern: the options come from
            // a view model list, and the chosen position is stored as an index property rather
            // than as the item itself.
            ShiEnrty.SetBinding(Xamarin.Forms.Picker.ItemsSourceProperty, nameof(ViewModel.shiPickerSrc));
            ShiEnrty.SetBinding(Xamarin.Forms.Picker.SelectedIndexProperty, nameof(ViewModel.shiPickerSrcIndexID));

            #endregion

            #region TingEntry

            TingEntry = new Control.CustomPicker()
            {
                TextColor = Color.FromHex("#333333"),
                FontSize = 14,
                WidthRequest = 40,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.EndAndExpand,
            };
            TingEntry.SetBinding(Xamarin.Forms.Picker.ItemsSourceProperty, nameof(ViewModel.tingPickerSrc));
            TingEntry.SetBinding(Xamarin.Forms.Picker.SelectedIndexProperty, nameof(ViewModel.tingPickerSrcIndexID));

            #endregion

            #region WeiEntry

            WeiEntry = new Control.CustomPicker()
            {
                TextColor = Color.FromHex("#333333"),
                FontSize = 14,
                WidthRequest = 40,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.EndAndExpand,
            };
            WeiEntry.SetBinding(Xamarin.Forms.Picker.ItemsSourceProperty, nameof(ViewModel.weiPickerSrc));
            WeiEntry.SetBinding(Xamarin.Forms.Picker.SelectedIndexProperty, nameof(ViewModel.weiPickerSrcIndexID));

            #endregion

            #region staueLab

            showStaueLab = new Control.CustomPicker()
            {
                FontSize = 14,
                WidthRequest = 100,
                TextColor = Color.FromHex("#333333"),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.EndAndExpand
            };
            showStaueLab.SetBinding(Xamarin.Forms.Picker.ItemsSourceProperty, nameof(ViewModel.realtyStatusList));
            // A Picker displays its Title while SelectedIndex is -1, so the modelitem string
            // serves as the displayed value until the view model sets an index.
            showStaueLab.SetBinding(Xamarin.Forms.Picker.TitleProperty, nameof(ViewModel.modelitem) + "." + nameof(ViewModel.modelitem.showStaueLabStr));
            showStaueLab.SetBinding(Xamarin.Forms.Picker.SelectedIndexProperty, nameof(ViewModel.showStaueLabIndexID));
            // Status can only be changed while IsEditStatus is true. Otherwise the picker still
            // shows the current title or selection.
            showStaueLab.SetBinding(Xamarin.Forms.VisualElement.IsEnabledProperty, nameof(ViewModel.IsEditStatus));
            #endregion

            #region nowStaueLab

            showNowStaueLab = new Control.CustomPicker()
            {
                FontSize = 14,
                WidthRequest = 100,
                TextColor = Color.FromHex("#333333"),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.EndAndExpand
            };
            // Options for the current-state picker come from tradeStatusList, and its index goes
            // to showtradeStatusListLabIndexID.
            showNowStaueLab.SetBinding(Xamarin.Forms.Picker.ItemsSourceProperty, nameof(ViewModel.tradeStatusList));
            showNowStaueLab.SetBinding(Xamarin.Forms.Picker.TitleProperty, nameof(ViewModel.modelitem) + "." + nameof(ViewModel.modelitem.showNowStaueLabStr));
            // This row is hidden as a whole by IsShowNowStateStackL further down, so the selection
            // only matters while that row is visible.
            showNowStaueLab.SetBinding(Xamarin.Forms.Picker.SelectedIndexProperty, nameof(ViewModel.showtradeStatusListLabIndexID));
            #endregion

            #region showSourceLab

            showSourceLab = new Control.CustomPicker()
            {
                FontSize = 14,
                WidthRequest = 100,
                TextColor = Color.FromHex("#333333"),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.EndAndExpand
            };
            // Source picker. It follows the same ItemsSource, Title and SelectedIndex pattern as
            // the status picker but has no enabled-state binding.
            showSourceLab.SetBinding(Xamarin.Forms.Picker.ItemsSourceProperty, nameof(ViewModel.sourceTypeList));
            showSourceLab.SetBinding(Xamarin.Forms.Picker.TitleProperty, nameof(ViewModel.modelitem) + "." + nameof(ViewModel.modelitem.showSourceLabStr));
            showSourceLab.SetBinding(Xamarin.Forms.Picker.SelectedIndexProperty, nameof(ViewModel.showSourceLabIndexID));

            #endregion

            #region showDelegateLab

            showDelegateLab = new Control.CustomPicker()
            {
                FontSize = 14,
                WidthRequest = 100,
                TextColor = Color.FromHex("#333333"),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.EndAndExpand
            };
            showDelegateLab.SetBinding(Xamarin.Forms.Picker.ItemsSourceProperty, nameof(ViewModel.commissionTypeList));
            // Unlike the other picker titles, this one uses an explicit two-way binding, so a
            // title change on the control is written back to modelitem.showDelegateLabStr.
            showDelegateLab.SetBinding(Xamarin.Forms.Picker.TitleProperty, new Binding(nameof(ViewModel.modelitem) + "." + nameof(ViewModel.modelitem.showDelegateLabStr), BindingMode.TwoWay));

            showDelegateLab.SetBinding(Xamarin.Forms.Picker.SelectedIndexProperty, nameof(ViewModel.showDelegateLabIndexID));

            // Delegation type can be changed only while IsCanEditDeltdateType is true.
            showDelegateLab.SetBinding(Xamarin.Forms.VisualElement.IsEnabledProperty, nameof(ViewModel.IsCanEditDeltdateType));

            // Added after the SelectedIndex binding. A change of selection, whether made by the
            // user or pushed from the view model, runs ShowDelegateLab_SelectedIndexChanged.
            showDelegateLab.SelectedIndexChanged += ShowDelegateLab_SelectedIndexChanged;

            #endregion

            #region delegateColiosePageModel

            // A transparent box sized like the delegation picker. While isDelegateBox is true it
            // covers the picker, so a tap runs delegateCommand instead of opening the picker list.
            var coliosBox = new BoxView()
            {
                WidthRequest = 100,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                BackgroundColor = Color.Transparent,
            };
            coliosBox.SetBinding(BoxView.IsVisibleProperty, nameof(ViewModel.isDelegateBox));
            #region TapGestureRecognizer
            var tap = new TapGestureRecognizer();
            // The command is resolved from the BindingContext, so tapping the box does nothing
            // until the view model supplies delegateCommand.
            tap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(ViewModel.delegateCommand));
            coliosBox.GestureRecognizers.Add(tap);
            #endregion

            var colios = new Grid()
            {
                RowSpacing = 0,
                ColumnSpacing = 0,
                Padding = new Thickness(0, 0, 0, 0),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.EndAndExpand,
            };
            colios.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
            colios.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });
            // The picker and the box are placed at the same column and row of the grid. The box is
            // added second, so it is drawn above the picker and receives taps when visible.
            colios.Children.Add(showDelegateLab, 0, 1);
            colios.Children.Add(coliosBox, 0, 1);


            #endregion

            #region intputDelegateNumEntry
            intputDelegateNumEntry = new Control.NoBottomLineEntry()
            {
                TextColor = Color.FromHex("#333333"),
                FontSize = 14,
                HorizontalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Keyboard = Keyboard.Chat,
                Placeholder = "委托编号",
            };
            // Typed delegation number. The row that holds it is shown or hidden by
            // IsShowDelegateNumber.
            intputDelegateNumEntry.SetBinding(Xamarin.Forms.Entry.TextProperty, nameof(ViewModel.ShowDelegateNumberStr));
            #endregion

            #region limmitTimeDP

            limmitTimeDP = new Control.DatePaickerExtension()
            {
                TextColor = Color.FromHex("#333333"),
                FontSize = 12,
                HorizontalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                MinimumDate = DateTime.Today,
                Format = "yyyy-MM-dd",
            };
            // The path "Date" is a plain string, not nameof, so renaming the view model property
            // will not be caught by the compiler.
            limmitTimeDP.SetBinding(Xamarin.Forms.DatePicker.DateProperty, "Date");
            // Selecting a date raises DateSelected, which calls LimmitTimeDP_DateSelected. That
            // handler performs no work, so the new value reaches the view model only through the
            // Date binding.
            limmitTimeDP.DateSelected += LimmitTimeDP_DateSelected;
            #endregion
            #region topDelegateCell
            // Each picker row follows the same layout: a caption from GetBlackLab, the control
            // pushed to the right by EndAndExpand, and a chevron image from UIFactory.
            var topDelegateCell = new StackLayout()
            {
                Padding = new Thickness(15, 0, 15, 0),
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 44,
                Spacing = 15
            };
            topDelegateCell.Children.Add(GetBlackLab("状态", LayoutOptions.Start, LayoutOptions.Center));
            topDelegateCell.Children.Add(showStaueLab);
            topDelegateCell.Children.Add(UIFactory.CreateNextImage());
            #endregion
            var nowTopDelegateCell = new StackLayout()
            {
                Padding = new Thickness(15, 0, 15, 0),
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 44,
                Spacing = 15
            };
            nowTopDelegateCell.Children.Add(GetBlackLab("现状", LayoutOptions.Start, LayoutOptions.Center));
            nowTopDelegateCell.Children.Add(showNowStaueLab);
            nowTopDelegateCell.Children.Add(UIFactory.CreateNextImage());
            // Visibility is bound two-way, so the view model decides when the current-state row
            // appears, and a visibility change made on the row itself is written back to
            // IsShowNowStateStackL.
            nowTopDelegateCell.SetBinding(StackLayout.IsVisibleProperty, nameof(ViewModel.IsShowNowStateStackL), BindingMode.TwoWay);

            #region sourceDelegateCell
            var sourceDelegateCell = new StackLayout()
            {
                Padding = new Thickness(15, 0, 15, 0),
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 44,
                Spacing = 15
            };
            sourceDelegateCell.Children.Add(GetBlackLab("来源", LayoutOptions.Start, LayoutOptions.Center));
            sourceDelegateCell.Children.Add(showSourceLab);
            sourceDelegateCell.Children.Add(UIFactory.CreateNextImage());
            #endregion

            #region DelegateCell
            var DelegateCell = new StackLayout()
            {
                Padding = new Thickness(15, 0, 15, 0),
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 44,
                Spacing = 15
            };
            DelegateCell.Children.Add(GetBlackLab("委托", LayoutOptions.Start, LayoutOptions.Center));
            // The row holds the grid rather than the picker, so the tap overlay travels with the
            // picker.
            DelegateCell.Children.Add(colios);
            DelegateCell.Children.Add(UIFactory.CreateNextImage());
            #endregion

            #region delegateNumberCell
            var delegateNumberCell = new StackLayout()
            {
                Padding = new Thickness(15, 0, 15, 0),
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 44,
                Spacing = 15
            };
            delegateNumberCell.Children.Add(GetBlackLab("委托编号", LayoutOptions.Start, LayoutOptions.Center));
            delegateNumberCell.Children.Add(intputDelegateNumEntry);
            // The delegation number row has no chevron because it holds a text entry, not a
            // picker. It appears only while IsShowDelegateNumber is true.
            delegateNumberCell.SetBinding(StackLayout.IsVisibleProperty, nameof(ViewModel.IsShowDelegateNumber), BindingMode.TwoWay);
            #endregion


            #region limmitDateCell
            var limmitDateCell = new StackLayout()
            {
                Padding = new Thickness(15, 0, 15, 0),
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 44,
                Spacing = 15
            };
            limmitDateCell.Children.Add(GetBlackLab("限时到期", LayoutOptions.Start, LayoutOptions.Center));
            limmitDateCell.Children.Add(limmitTimeDP);
            limmitDateCell.Children.Add(UIFactory.CreateNextImage());
            // The expiry row is shown only while IsShowDelegLimmitTime is true.
            limmitDateCell.SetBinding(StackLayout.IsVisibleProperty, nameof(ViewModel.IsShowDelegLimmitTime), BindingMode.TwoWay);
            #endregion

            #region HuXingCell
            var huxingCell = new StackLayout()
            {
                Padding = new Thickness(15, 0, 15, 0),
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 44,
                Spacing = 32
            };
            huxingCell.Children.Add(GetBlackLab("户型", LayoutOptions.Start, LayoutOptions.Center));
            // Three nested rows, each pairing a picker with its unit label, share the width of the
            // room-layout row.
            huxingCell.Children.Add(new StackLayout()
            {
                Orientation = StackOrientation.Horizontal,
                HeightRequest = 44,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Children =
                {
                    new StackLayout()
                    {
                        Orientation = StackOrientation.Horizontal,
                        HeightRequest = 44,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Children=
                        {
                            ShiEnrty,
                            new Label
                            {
                                Text = "室",
                                FontSize = 14,
                                TextColor = Color.FromHex("#333333"),
                                HorizontalOptions = LayoutOptions.End,
                                VerticalOptions = LayoutOptions.Center,
                            }
                        },
                    },
                    new StackLayout()
                    {
                        Orientation = StackOrientation.Horizontal,
                        HeightRequest = 44,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Children =
                        {
                            TingEntry,
                            new Label
                            {
                                Text = "厅",
                                FontSize = 14,
                                TextColor = Color.FromHex("#333333"),
                                HorizontalOptions = LayoutOptions.End,
                                VerticalOptions = LayoutOptions.Center,
                            }
                        },
                    },
                    new StackLayout()
                    {
                        Orientation = StackOrientation.Horizontal,
                        HeightRequest = 44,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Children =
                        {
                            WeiEntry,
                            new Label
                            {
                                Text = "卫",
                                FontSize = 14,
                                TextColor = Color.FromHex("#333333"),
                                HorizontalOptions = LayoutOptions.End,
                                VerticalOptions = LayoutOptions.Center,
                            }
                        },
                    }
                }
            });

            // The whole room-layout row is hidden when IsHasShi_Ting_Wei is false, for listings
            // without room counts.
            huxingCell.SetBinding(StackLayout.IsVisibleProperty, nameof(ViewModel.IsHasShi_Ting_Wei));
            #endregion
            // The vertical order of the form is fixed here: name, the type-dependent block from
            // GetHasEditContext, area, price, room layout, then the status and delegation rows.
            // GetHasEditContext runs while this initializer is evaluated, which is when the
            // decoration, orientation, industry and property pickers are assigned.
            topMasgStackLay = new StackLayout
            {
                Spacing = 0,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Children =
                {
                    new StackLayout
                    {
                        Padding = new Thickness (15, 0, 15, 0),
                        Orientation = StackOrientation.Horizontal,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        HeightRequest = 44,
                        Spacing = 44,
                        Children =
                        {
                            GetBlackLab("楼盘", LayoutOptions.Start, LayoutOptions.Center),
                            showHousNameLab
                        }
                    },

                    UIFactory.CreateHorLine(),
                    GetHasEditContext(),//是否有编辑权限
                    UIFactory.CreateTenPXHorLine(),
                    new StackLayout
                    {
                        Padding = new Thickness (15, 0, 15, 0),
                        Orientation = StackOrientation.Horizontal,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        HeightRequest = 44,
                        Spacing = 32,
                        Children=
                        {
                            GetBlackLab("面积",LayoutOptions.Start,LayoutOptions.Center),
                            showHousAreaEntry,
                            new Label(){Text="㎡",FontSize=14,TextColor=Color.FromHex("#333333"),HorizontalOptions=LayoutOptions.Center,VerticalOptions=LayoutOptions.Center}
                        }
                    },
                    UIFactory.CreateHorLine(),
                    new StackLayout{
                        Padding = new Thickness (15, 0, 15, 0),
                        Orientation = StackOrientation.Horizontal,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        HeightRequest = 44,
                        Spacing = 32,
                        Children=
                        {
                            GetBlackLab("价格",LayoutOptions.Start,LayoutOptions.Center),
                            showPriceEntry,
                            new Label(){Text="元/月",FontSize=14,TextColor=Color.FromHex("#333333"),HorizontalOptions=LayoutOptions.Center,VerticalOptions=LayoutOptions.Center}
                        }
                    },
                    UIFactory.CreateHorLine(),
                    huxingCell,
                    UIFactory.CreateTenPXHorLine(),
                    topDelegateCell,
                    UIFactory.CreateHorLine(),
                    nowTopDelegateCell,
                    UIFactory.CreateHorLine(),
                    sourceDelegateCell,
                    UIFactory.CreateHorLine(),
                    DelegateCell,
                    UIFactory.CreateHorLine(),
                    delegateNumberCell,
                    UIFactory.CreateHorLine(),
                    limmitDateCell,
                    UIFactory.CreateTenPXHorLine()
                }
            };
            // A Label styled as a full-width button. It has no click event, so the tap gesture
            // added below supplies its action.
            Label save = new Label()
            {
                Text = "保存",
                TextColor = Color.FromHex("#ffffff"),
                BackgroundColor = Color.FromHex("#ffa509"),
                FontSize = 18,
                HeightRequest = 49,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.End,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
            };

            // var is a contextual keyword, so it is legal as a local variable name here. The
            // recognizer runs saveClickLabGerCommand from the view model.
            var var = new TapGestureRecognizer();
            var.SetBinding(TapGestureRecognizer.CommandProperty, nameof(ViewModel.saveClickLabGerCommand));
            save.GestureRecognizers.Add(var);

            // The form scrolls inside a fixed-height region, so long content never pushes the save
            // bar off screen.
            mainScrollV = new ScrollView()
            {
                Content = topMasgStackLay,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand
            };
            rootRel = new RelativeLayout();
            // The inherited title layout fills the top of the page: 52 units high on Android and
            // 60 on other platforms.
            rootRel.Children.Add(baseLayout,
                                 Constraint.RelativeToParent((RelativeLayout layoutView) => 0),
                                 Constraint.RelativeToParent((RelativeLayout layoutView) => 0),
                                 Constraint.RelativeToParent((RelativeLayout layoutView) => layoutView.Width),
                                 Constraint.RelativeToParent((RelativeLayout layoutView) => (Device.RuntimePlatform == Device.Android) ? 52 : 60));
            // The scroll view starts at y = 60 on every platform, and its height is the parent
            // height minus 109 (49 + 40 + 20). For a 700-unit layout it spans 591 units, from 60
            // to 651.
            rootRel.Children.Add(mainScrollV,
                                  Constraint.RelativeToParent((RelativeLayout layoutView) => 0),
                                  Constraint.RelativeToParent((RelativeLayout layoutView) => 60),
                                  Constraint.RelativeToParent((RelativeLayout layoutView) => layoutView.Width),
                                  Constraint.RelativeToParent((RelativeLayout layoutView) => layoutView.Height - 49 - 40 - 20));

            // The save bar sits at parent height minus 50 and is 49 high. For a 700-unit layout it
            // covers 650 to 699, just below the scroll view.
            rootRel.Children.Add(save,
                                  Constraint.RelativeToParent((RelativeLayout layoutView) => 0),
                                  Constraint.RelativeToParent((RelativeLayout layoutView) => (layoutView.Height - 50)),
                                  Constraint.RelativeToParent((RelativeLayout layoutView) => layoutView.Width),
                                  Constraint.RelativeToParent((RelativeLayout layoutView) => 49));
            Content = rootRel;
        }

        /// <summary>
        /// 限时到期的值改变之后触发
        /// </summary>
        void LimmitTimeDP_DateSelected(object sender, DateChangedEventArgs e)
        {
        }

        /// <summary>
        /// Selection handler for the delegation picker. It asks the view model to react to the new
        /// delegation type, but only when a view model is present.
        /// </summary>
        void ShowDelegateLab_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ViewModel != null)
            {
                var pk = sender as Xamarin.Forms.Picker;
                // An index of -1 means there is no selection, for example while the items source
                // is being replaced. Returning here keeps DelegatePKSelectingFunc from running for
                // that transient state.
                if (pk.SelectedIndex == -1)
                {
                    return;
                }
                ViewModel.DelegatePKSelectingFunc();
            }
        }
        /// <summary>
        /// 设置ctrl绑定事件
        /// </summary>
        void SetBindingsForCtrls()
        {

        }


        /// <summary>
        /// Builds the block of rows that depends on the listing type, and assigns the decoration,
        /// orientation, industry and property pickers as a side effect. It returns a stack holding
        /// two groups. The first, bound to IsShowHasEditMesg, holds type, decoration and
        /// orientation. The second, bound to ShopAndOfficeVisible, holds type, industry and
        /// property rights, and each of those two pickers can be hidden again on its own.
        /// </summary>
        StackLayout GetHasEditContext()
        {
            #region decorationCell
            decorationLab = new Control.CustomPicker()
            {
                WidthRequest = 100,
                TextColor = Color.FromHex("#333333"),
                FontSize = 14,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.Center,
            };
            // Decoration picker. It uses the same ItemsSource, Title and SelectedIndex triple as
            // the pickers above, bound to decorationLevelist and showDecorationLabIndexID.
            decorationLab.SetBinding(Picker.ItemsSourceProperty, nameof(ViewModel.decorationLevelist));
            decorationLab.SetBinding(Picker.TitleProperty, nameof(ViewModel.modelitem) + "." + nameof(ViewModel.modelitem.decorationLabStr));
            decorationLab.SetBinding(Picker.SelectedIndexProperty, nameof(ViewModel.showDecorationLabIndexID));

            var decorationCell = new StackLayout()
            {
                Padding = new Thickness(15, 0, 15, 0),
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 44,
            };
            decorationCell.Children.Add(GetBlackLab("装修", LayoutOptions.Start, LayoutOptions.Center));
            decorationCell.Children.Add(decorationLab);
            decorationCell.Children.Add(UIFactory.CreateNextImage());
            #endregion
            #region oratationCell

            oratationLab = new Control.CustomPicker()
            {
                WidthRequest = 100,
                TextColor = Color.FromHex("#333333"),
                FontSize = 14,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.Center,
            };
            // Orientation picker. Its options come from faceOrientationList and its index goes to
            // showoRatationLabIndexID.
            oratationLab.SetBinding(Picker.ItemsSourceProperty, nameof(ViewModel.faceOrientationList));
            oratationLab.SetBinding(Picker.TitleProperty, nameof(ViewModel.modelitem) + "." + nameof(ViewModel.modelitem.oratationLabStr));
            oratationLab.SetBinding(Picker.SelectedIndexProperty, nameof(ViewModel.showoRatationLabIndexID));



            var oratationCell = new StackLayout()
            {
                Padding = new Thickness(15, 0, 15, 0),
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 44,
            };
            oratationCell.Children.Add(GetBlackLab("朝向", LayoutOptions.Start, LayoutOptions.Center));
            oratationCell.Children.Add(oratationLab);
            oratationCell.Children.Add(UIFactory.CreateNextImage());
            #endregion
            #region houseTypeCell
            houseTypeLab = new Control.CustomPicker()
            {
                WidthRequest = 100,
                TextColor = Color.FromHex("#333333"),
                FontSize = 14,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.Center,
            };
            var typeCell = new Label()
            {
                FontSize = 14,
                TextColor = Color.FromHex("333333"),
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                VerticalOptions = LayoutOptions.CenterAndExpand,

            };
            // Read-only type caption for the first group, bound to houseTitleStr. The second group
            // gets its own label later, because a view can only have one parent.
            typeCell.SetBinding(Label.TextProperty, nameof(ViewModel.houseTitleStr), BindingMode.TwoWay);


            var houseTypeCell = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Children =
                {
                    new StackLayout
                    {
                        Padding = new Thickness(15, 0, 15, 0),
                        Orientation = StackOrientation.Horizontal,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        HeightRequest = 44,
                        Spacing = 32,
                        Children =
                        {
                            GetBlackLab("类型", LayoutOptions.Start, LayoutOptions.Center),
                            typeCell
                        }
                    },
                    UIFactory.CreateHorLine(),
                    decorationCell,
                    UIFactory.CreateHorLine(),
                    oratationCell,
                    UIFactory.CreateHorLine()
                }
            };
            // The first group is visible only while IsShowHasEditMesg is true. The two-way mode
            // also writes visibility changes back.
            houseTypeCell.SetBinding(VisualElement.IsVisibleProperty, nameof(ViewModel.IsShowHasEditMesg), BindingMode.TwoWay);

            #endregion

            #region industryCPCell
            industryCPLab = new Control.CustomPicker()
            {
                WidthRequest = 100,
                TextColor = Color.FromHex("#333333"),
                FontSize = 14,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.Center,
            };
            // Industry picker for the second group. Its row's visibility comes from HYVisible,
            // separately from the group's own visibility.
            industryCPLab.SetBinding(Picker.ItemsSourceProperty, nameof(ViewModel.shopTradeTypeList));
            industryCPLab.SetBinding(Picker.TitleProperty, nameof(ViewModel.modelitem) + "." + nameof(ViewModel.modelitem.industryCPLabStr));
            industryCPLab.SetBinding(Picker.SelectedIndexProperty, nameof(ViewModel.showshopTradeTypeLabIndexID));



            //商铺的行业类型布局
            var industryCPCell = new StackLayout()
            {
                Padding = new Thickness(15, 0, 15, 0),
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 44,
                Children =
                {
                    GetBlackLab("行业", LayoutOptions.Start, LayoutOptions.Center),
                    industryCPLab,
                    UIFactory.CreateNextImage ()
                }
            };
            #endregion

            #region propertyCPCell
            propertyCPLab = new Control.CustomPicker()
            {
                WidthRequest = 100,
                TextColor = Color.FromHex("#333333"),
                FontSize = 14,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.Center,
            };
            // Property-rights picker. Its row's visibility comes from CQVisible.
            propertyCPLab.SetBinding(Picker.ItemsSourceProperty, nameof(ViewModel.propertyTypeList));
            propertyCPLab.SetBinding(Picker.TitleProperty, nameof(ViewModel.modelitem) + "." + nameof(ViewModel.modelitem.propertyCPLabStr));
            propertyCPLab.SetBinding(Picker.SelectedIndexProperty, nameof(ViewModel.showpropertyTypeLabIndexID));

            //商铺的产权布局
            var propertyCPCell = new StackLayout()
            {
                Padding = new Thickness(15, 0, 15, 0),
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 44,
                Children =
                {
                    GetBlackLab("产权", LayoutOptions.Start, LayoutOptions.Center),
                    propertyCPLab,
                    UIFactory.CreateNextImage ()
                }
            };
            #endregion
            #region houseTypeCell
            houseTypeLab = new Control.CustomPicker()
            {
                WidthRequest = 100,
                TextColor = Color.FromHex("#333333"),
                FontSize = 14,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.Center,
            };

            #endregion
            #region typeLable
            // Reassigning typeCell does not affect the label already placed in houseTypeCell. The
            // new label is a second caption bound to the same houseTitleStr for the second group.
            typeCell = new Label()
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.Center,
                FontSize = 14,
                TextColor = Color.FromHex("#333333"),
            };
            typeCell.SetBinding(Label.TextProperty, nameof(ViewModel.houseTitleStr));
            #endregion

            var All = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,

                Spacing = 0,
                Children =
                {

                    new StackLayout{
                        Padding = new Thickness(15, 0, 15, 0),
                        Orientation = StackOrientation.Horizontal,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        HeightRequest = 44,
                        Spacing = 32,//设置彼此间隔
                        Children =
                        {
                            GetBlackLab("类型", LayoutOptions.Start, LayoutOptions.Center),
                            typeCell
                        }

                    },
                    UIFactory.CreateHorLine(),
                    industryCPCell,
                    UIFactory.CreateHorLine(),
                    propertyCPCell,
                    UIFactory.CreateHorLine()
                }
            };
            // These paths are literal strings, not nameof, so the compiler does not check them
            // against the view model. Each row shows only if both its own flag and
            // ShopAndOfficeVisible are true.
            industryCPCell.SetBinding(VisualElement.IsVisibleProperty, "HYVisible");
            propertyCPCell.SetBinding(VisualElement.IsVisibleProperty, "CQVisible");

            // The second group as a whole is shown only while ShopAndOfficeVisible is true.
            All.SetBinding(StackLayout.IsVisibleProperty, nameof(ViewModel.ShopAndOfficeVisible), BindingMode.TwoWay);
            // Both groups are stacked with no spacing. At any time the view model's flags decide
            // whether neither, one or both are visible.
            var baseStack = new StackLayout
            {
                Spacing = 0,
                Children =
                {
                    houseTypeCell,
                    All,

                }
            };
            return baseStack;
        }
        /// <summary>
        /// Builds the dark 14-point caption used at the start of every row. The caller chooses the
        /// layout options, and the text is aligned to the bottom-left of the label's box.
        /// </summary>
        Label GetBlackLab(string text, LayoutOptions horLayop, LayoutOptions vertLayop)
        {
            return new Label
            {
                VerticalTextAlignment = TextAlignment.End,
                HorizontalTextAlignment = TextAlignment.Start,
                TextColor = Color.FromHex("#333333"),
                FontSize = 14,
                Text = text,
                HorizontalOptions = horLayop,
                VerticalOptions = vertLayop
            };
        }

        #region 出售租金格式过滤 rules

        /// <summary>
        /// Price filter. This handler tests the base page's ViewModel member, not the typed
        /// property declared in this class.
        /// </summary>
        void Price_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (base.ViewModel == null)
            {
                return;
            }
            // Null, empty and "0" are left as typed, so clearing the field or entering a single
            // zero is never rewritten.
            if (e.NewTextValue != null && e.NewTextValue != "" && e.NewTextValue != "0")
            {
                // Writing Text raises TextChanged again with the filtered value. The loop stops
                // once the filter returns the text unchanged, because an equal value raises no
                // further change. The rewritten value then flows to HousePrice through the two-way
                // binding.
                showPriceEntry.Text = FenviVex.Common.StringUtils.CheckIntlRule(e.NewTextValue, false);
            }
        }

        /// <summary>
        /// Area filter. It applies the same guard and write-back as Price_TextChanged, but calls
        /// CheckDecimalsRule with an argument of 2 instead of CheckIntlRule.
        /// </summary>
        void Area_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (base.ViewModel == null)
            {
                return;
            }
            if (e.NewTextValue != null && e.NewTextValue != "" && e.NewTextValue != "0")
            {
                // The filtered text replaces the entry text and reaches modelitem.HouseAear
                // through the binding. This re-enters the handler until the filter leaves the text
                // unchanged.
                showHousAreaEntry.Text = FenviVex.Common.StringUtils.CheckDecimalsRule(e.NewTextValue, 2);
            }
        }
        #endregion
        #region 物理返回

        /// <summary>
        /// Handles the hardware back button. Returning true tells Xamarin.Forms the press was
        /// handled, so the page is not popped automatically.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            if (ViewModel != null)
            {
                // While IsAddImage is true, the default back behaviour from the base page applies.
                if (ViewModel.IsAddImage)
                {
                    return base.OnBackButtonPressed();
                }
                else
                {
                    // Otherwise the view model's Back runs, and the press is consumed so that only
                    // the view model decides how to leave.
                    ViewModel.Back();
                    return true;
                }
            }
            else
            {
                return base.OnBackButtonPressed();
            }
        }

        /// <summary>
        /// Handles the title-bar back button. Here the cases are reversed from the hardware button:
        /// IsAddImage false calls Close and true calls Back, so the two back paths do not call the
        /// same view model method for the same state.
        /// </summary>
        public override void OnBackClick(object obj, EventArgs args)
        {
            if (ViewModel.IsAddImage == false)
            {
                ViewModel.Close();
            }
            else
            {
                ViewModel.Back();
            }

        }
        #endregion

    }
}
