/*
 * Builds a form page for editing a client's buy-or-rent requirements entirely in code with
 * Xamarin.Forms views, and binds every input to an EditRentalDetailPageModel by property name. The
 * constructor runs InitControl to create the controls, then SetBinding to wire them up. It then
 * stacks the title area, a scrollable form, a two-list selector panel whose visibility is bound,
 * and a bottom "完成" bar bound to SaveCommand. Both selector ListViews use the CustomerCell
 * template, and their tap handlers change IsSelected and SelectedColor on PivotItemModel items.
 * Edits to the area and price entries are passed on to EventArgsUtils helpers.
 */
using System.Linq;
using FenviVex.PageModels.ClientSource;
using FenviVex.Common;
using Xamarin.Forms;
using AsNum.XFControls;
using FenviVex.Control;
using FenviVex.Models;
using FFImageLoading.Forms;
namespace FenviVex.Pages.ClientSource
{
    public class EditRentalDetailPage : BaseContentPage
    {
        /// <summary>
        /// Null until the BindingContext is an EditRentalDetailPageModel. The tap and text-changed
        /// handlers dereference it without a check, so they need the context to be set before the
        /// user interacts.
        /// </summary>
        public EditRentalDetailPageModel ViewModel => BindingContext as EditRentalDetailPageModel;
        /// <summary>
        /// Outer grid that holds the three form sections and the grey spacers between them. It is
        /// created in InitControl and placed in a ScrollView by the constructor.
        /// </summary>
        Grid _pageGrid;
        /// <summary>
        /// The buy and rent check boxes each have their own Checked binding and change command. Any
        /// rule that ties the two together lives in the bound view model, not here.
        /// </summary>
        AsNum.XFControls.CheckBox _buyCheck;
        AsNum.XFControls.CheckBox _rentalCheck;
        /// <summary>
        /// The two area entries and the two price entries get TwoWay text bindings and TextChanged
        /// handlers in SetBinding.
        /// </summary>
        Entry _areaLow;
        Entry _areaHigh;
        Entry _priceLow;
        Entry _priceHigh;
        /// <summary>
        /// Each picker gets three bindings: its items, its selected index and its title, all to
        /// view model properties with matching names.
        /// </summary>
        Picker _decorationPicker;
        Picker _towardPicker;
        Picker _statuPicker;
        Picker _publicCustomerPicker;
        Picker _clientLevelPicker;
        Picker _sourcePicker;
        Picker _payTypePicker;
        Picker _useTypePicker;
        Picker _tradePicker;
        /// <summary>
        /// The call order matters. InitControl must run before SetBinding because SetBinding
        /// dereferences the fields that InitControl creates; reversing them would throw a
        /// NullReferenceException.
        /// </summary>
        public EditRentalDetailPage()
        {
            BackgroundColor = Color.White;
            TitleName = "购房需求";
            titleThickness = new Thickness(0, 0, 40, 0);
            InitTitleLayout();
            InitControl();
            SetBinding();
            // A tappable StackLayout stands in for a button. Its label is centred and its tap runs
            // SaveCommand. EndAndExpand pushes it to the bottom of the page stack.
            var saveButton = new StackLayout { BackgroundColor = UIFactory.COLOR_PRIMARY_FONTSIZE, HeightRequest = 49, VerticalOptions = LayoutOptions.EndAndExpand };
            saveButton.Children.Add(new Label { Text = "完成", VerticalOptions = LayoutOptions.CenterAndExpand, HorizontalOptions = LayoutOptions.CenterAndExpand, TextColor = Color.White, FontSize = 18 });
            TapGestureRecognizer saveGes = new TapGestureRecognizer();
            // Bound by name, this resolves against the page's BindingContext, which the gesture
            // recognizer inherits through the visual tree. A misspelled path does not throw: the
            // tap simply does nothing.
            saveGes.SetBinding(TapGestureRecognizer.CommandProperty, "SaveCommand");
            saveButton.GestureRecognizers.Add(saveGes);
            
            // The left list supplies the lower choice. Pull-to-refresh is off because the lists
            // are plain pickers over ItemsSource collections held by the view model.
            ListView _leftList = UIFactory.BuildListView();
            _leftList.IsPullToRefreshEnabled = false;
            _leftList.ItemTapped += LeftList_ItemTapped;
            _leftList.ItemTemplate = new DataTemplate(typeof(CustomerCell));
            _leftList.SetBinding(ListView.ItemsSourceProperty, "LeftList");
            // The right list supplies the upper choice. RightList_ItemTapped refuses any item
            // whose Id is below the selected left Id.
            ListView _rightList = UIFactory.BuildListView();
            _rightList.ItemTemplate= new DataTemplate(typeof(CustomerCell));
            _rightList.IsPullToRefreshEnabled = false;
            _rightList.ItemTapped += RightList_ItemTapped;
            _rightList.SetBinding(ListView.ItemsSourceProperty, "RightList");
            // The ok and cancel buttons only forward to view model commands. Closing the panel
            // depends on those commands changing SelectedVisible.
            Button ok = new Button { Text = "确定",HorizontalOptions=LayoutOptions.EndAndExpand,Margin=new Thickness(0,0,15,0) };
            Button cancel = new Button { Text="取消",HorizontalOptions=LayoutOptions.StartAndExpand,Margin=new Thickness(15,0,0,0) };
            ok.SetBinding(Button.CommandProperty, "OKCommand");
            cancel.SetBinding(Button.CommandProperty, "CancelCommand");
            // The selector panel is a fixed 200 units tall. It shows the buttons row above the two
            // lists side by side, and its visibility comes entirely from SelectedVisible.
            var selectView = new StackLayout() { VerticalOptions = LayoutOptions.EndAndExpand,HeightRequest=200,Spacing=0 };
            selectView.Children.Add(new StackLayout { Orientation =StackOrientation.Horizontal,Children = { cancel,ok } });
            selectView.Children.Add(new StackLayout { Orientation = StackOrientation.Horizontal, Children = { _leftList, _rightList } });
            selectView.SetBinding(StackLayout.IsVisibleProperty, "SelectedVisible");
            var content = new StackLayout { Spacing = 0};
            // baseLayout is the title area prepared by InitTitleLayout, so it has to be built
            // before this point.
            content.Children.Add(baseLayout);
            // Only the form grid scrolls. The selector panel and the save bar stay outside the
            // ScrollView and remain at the bottom of the screen.
            content.Children.Add(new ScrollView { Content = _pageGrid});
            content.Children.Add(selectView);
            content.Children.Add(saveButton);
            Content = content;
            
        }

        /// <summary>
        /// Selects an upper value, but only when a left item is already selected. With no selected
        /// left item the tap is ignored entirely. Every right item is deselected first, then the
        /// tapped one is selected only if its Id is at least the left Id. For example, with left Id
        /// 2, tapping right Id 3 selects it, while tapping right Id 1 leaves nothing selected on
        /// the right.
        /// </summary>
        private void RightList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var item = e.Item as PivotItemModel;
            // Uses the first selected left item. LeftList_ItemTapped normally leaves exactly one
            // selected.
            var leftItem = ViewModel.LeftList.Where(x => x.IsSelected == true).FirstOrDefault();
            if(leftItem!=null)
            {
                foreach (var model in ViewModel.RightList)
                {
                    // Right items below the lower bound are greyed to show they cannot be chosen.
                    if (model.Id < leftItem.Id)
                    {
                        model.SelectedColor = UIFactory.COLOR_GRAY_FONTSIZE;
                    }
                    // This check runs after the grey check. A previously selected item other than
                    // the tapped one is reset to black here, even when it was just greyed.
                    if (model.IsSelected == true)
                    {
                        if (model.Id != item.Id)
                        {
                            model.SelectedColor = UIFactory.COLOR_BLACK_FONTSIZE;
                        }
                    }
                    // Clears every right selection, the tapped item included, so at most one right
                    // item ends up selected after the tap.
                    model.IsSelected = false;
                }
                // Equal Ids are allowed, so the upper choice may match the lower one.
                if (item.Id >=leftItem.Id)
                {
                    item.SelectedColor = UIFactory.COLOR_PRIMARY_FONTSIZE;
                    item.IsSelected = true;
                }
            }
            

        }

        /// <summary>
        /// Selects a lower value and resets the right list to match it. The tapped item becomes the
        /// only selected left item. All right selections are cleared, because a previous upper
        /// choice may now be below the new lower bound. For example, choosing left Id 3 greys right
        /// Ids 1 and 2 and paints Ids 3 and up black.
        /// </summary>
        void LeftList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var item = e.Item as PivotItemModel;
            // The tapped item is marked before the loop, and the loop skips it by Id. Its primary
            // colour and selection therefore survive while every other left item is reset to
            // black.
            item.SelectedColor = UIFactory.COLOR_PRIMARY_FONTSIZE;
            item.IsSelected = true;
            foreach (var model in ViewModel.LeftList)
            {
                if (model.Id != item.Id)
                {
                    model.SelectedColor = UIFactory.COLOR_BLACK_FONTSIZE;
                     model.IsSelected = false;
                }
            }
            foreach(var model in ViewModel.RightList)
            {
                model.IsSelected = false;
                // Only right items below the new left Id are greyed here. Items at or above it
                // go back to black.
                if (model.Id < item.Id)
                {
                    model.SelectedColor = UIFactory.COLOR_GRAY_FONTSIZE;
                }
                else
                {
                    model.SelectedColor = UIFactory.COLOR_BLACK_FONTSIZE;
                }
            }
        }

        /// <summary>
        /// Attaches every binding by string path against the page's BindingContext. The entries use
        /// TwoWay so typed text flows back to the view model. The pickers' explicit SelectedIndex
        /// values set in InitControl only hold until these index bindings supply a value.
        /// </summary>
        void SetBinding()
        {
            _buyCheck.SetBinding(AsNum.XFControls.CheckBox.CheckedProperty, "IsBuyBoxChecked");
            // The check boxes report a change through a bound command rather than an event. The
            // command is the hook for any logic between buying and renting.
            _buyCheck.SetBinding(AsNum.XFControls.CheckBox.CheckChangedCmdProperty, "BuyChangedComm");
            _rentalCheck.SetBinding(AsNum.XFControls.CheckBox.CheckedProperty, "IsRentBoxChecked");
            _rentalCheck.SetBinding(AsNum.XFControls.CheckBox.CheckChangedCmdProperty, "RentChangedComm");
            _areaLow.SetBinding(Entry.TextProperty, "AreaLow",BindingMode.TwoWay);
            _areaHigh.SetBinding(Entry.TextProperty, "AreaHigh", BindingMode.TwoWay);
            _priceLow.SetBinding(Entry.TextProperty, "PriceLow", BindingMode.TwoWay);
            _priceHigh.SetBinding(Entry.TextProperty, "PriceHigh",BindingMode.TwoWay);
            // The TextChanged handlers are added in addition to the TwoWay bindings, so both the
            // binding and EventArgsUtils see every edit to these entries.
            _areaLow.TextChanged += LowArea_TextChanged;
            _areaHigh.TextChanged += HeightArea_TextChanged;
            _priceLow.TextChanged += LowPrice_TextChanged;
            _priceHigh.TextChanged += HightPrice_TextChanged;
            // The title binding sets the text Picker shows while nothing is selected.
            _decorationPicker.SetBinding(Picker.ItemsSourceProperty, "Decoration");
            _decorationPicker.SetBinding(Picker.SelectedIndexProperty, "DecorationIndex");
            _decorationPicker.SetBinding(Picker.TitleProperty, "DecorationLevelStr");
            _towardPicker.SetBinding(Picker.ItemsSourceProperty, "Toward");
            _towardPicker.SetBinding(Picker.SelectedIndexProperty, "TowardIndex");
            _towardPicker.SetBinding(Picker.TitleProperty, "FaceOrientationStr");
            _statuPicker.SetBinding(Picker.ItemsSourceProperty, "Statu");
            _statuPicker.SetBinding(Picker.SelectedIndexProperty, "StatuIndex");
            _statuPicker.SetBinding(Picker.TitleProperty, "StaueStr");
            _publicCustomerPicker.SetBinding(Picker.ItemsSourceProperty, "PublicCustomer");
            _publicCustomerPicker.SetBinding(Picker.SelectedIndexProperty, "PublicCustomerIndex");
            _publicCustomerPicker.SetBinding(Picker.TitleProperty, "TypeStr");
            _clientLevelPicker.SetBinding(Picker.ItemsSourceProperty, "ClientLevel");
            _clientLevelPicker.SetBinding(Picker.SelectedIndexProperty, "ClientLevelIndex");
            _clientLevelPicker.SetBinding(Picker.TitleProperty, "CoustomLeaveStr");
            _sourcePicker.SetBinding(Picker.ItemsSourceProperty, "Source");
            _sourcePicker.SetBinding(Picker.SelectedIndexProperty, "SourceIndex");
            _sourcePicker.SetBinding(Picker.TitleProperty, "SourceStr");
            _payTypePicker.SetBinding(Picker.ItemsSourceProperty, "PayType");
            _payTypePicker.SetBinding(Picker.SelectedIndexProperty, "PayTypeIndex");
            _payTypePicker.SetBinding(Picker.TitleProperty, "PayTypeStr");
            _useTypePicker.SetBinding(Picker.ItemsSourceProperty, "UseType");
            _useTypePicker.SetBinding(Picker.SelectedIndexProperty, "UseTypeIndex");
            _useTypePicker.SetBinding(Picker.TitleProperty, "UsreTypeStr");
            _tradePicker.SetBinding(Picker.ItemsSourceProperty, "Trade");
            _tradePicker.SetBinding(Picker.SelectedIndexProperty, "TradeIndex");
            _tradePicker.SetBinding(Picker.TitleProperty, "ShopTradeNameStr");
        }
        /// <summary>
        /// Builds the three form sections into _pageGrid. Row 0 holds the location and buy/rent
        /// section, row 2 the area, price and property-type section, and row 4 the
        /// status-and-details section. Rows 1 and 3 are 10-unit grey spacers. Every section uses
        /// five columns: 15-unit margins at both ends, an auto-width label, a star-width value
        /// column and an auto-width arrow.
        /// </summary>
        void InitControl()
        {
            #region
            _pageGrid = new Grid { RowSpacing = 0 };
            // Five auto rows: three sections separated by two spacers.
            for (int i = 0; i < 5; i++)
            {
                _pageGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            }
            Grid cell1 = new Grid
            {
                RowSpacing = 0,
                ColumnDefinitions = new ColumnDefinitionCollection {
                new ColumnDefinition{Width=15},
                new ColumnDefinition{Width=GridLength.Auto},
                new ColumnDefinition{Width=new GridLength(1,GridUnitType.Star)},
                new ColumnDefinition{Width=GridLength.Auto},
                new ColumnDefinition{Width=15},
                },
            };
            // Three rows: 45 for the location row, an auto row for the divider, and 45 for the
            // buy/rent row.
            for (int i = 0; i < 3; i++)
            {
                if (i % 2 == 0)
                {
                    cell1.RowDefinitions.Add(new RowDefinition { Height = 45 });
                }
                else
                {
                    cell1.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                }
            }
            cell1.Children.Add(UIFactory.CreateLabel("片区"),1,0);
            // The placeholder text is overwritten once the Location binding supplies a value.
            // Tapping the label runs GoLoacation.
            var rentalLabel = UIFactory.CreateLabel("最多选择六个片区");
            rentalLabel.SetBinding(Label.TextProperty, "Location");
            var loacationTap = new TapGestureRecognizer();
            loacationTap.SetBinding(TapGestureRecognizer.CommandProperty, "GoLoacation");
            rentalLabel.GestureRecognizers.Add(loacationTap);
            rentalLabel.HorizontalOptions = LayoutOptions.EndAndExpand;
            cell1.Children.Add(rentalLabel, 2, 0);
            cell1.Children.Add(UIFactory.CreateNextImage(), 3, 0);
            // This Add overload takes left, right, top and bottom edges, so columns 0 to 5 makes
            // the divider span all five columns in row 1.
            cell1.Children.Add(UIFactory.CreateHorLine(), 0, 5, 1, 2);

            // Three equal star columns. Column 0 is left empty so the two check boxes fall into
            // the right two thirds. The grid is then placed across columns 1 to 3 of row 2.
            var houseBuyOrRental = new Grid
            {
                ColumnDefinitions = new ColumnDefinitionCollection { new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) }},
            };
            Label houseLabel = new Label { VerticalOptions = LayoutOptions.CenterAndExpand, FontSize = 14, TextColor = Color.FromHex("#333333") };
            // Uses the typed lambda form of SetBinding. It has the same effect as the string path
            // "HousetypeStr".
            houseLabel.SetBinding<EditRentalDetailPageModel>(Label.TextProperty, vm => vm.HousetypeStr);
            cell1.Children.Add(houseLabel, 1, 2);
            // Starts checked so the buy option shows as chosen before the IsBuyBoxChecked binding
            // takes over.
            _buyCheck = new AsNum.XFControls.CheckBox
            {
                Margin = new Thickness(0, 0, 20, 0),
                HorizontalOptions = LayoutOptions.Center,
                OffImg = "radioBtn.png",
                OnImg = "radioBtnClick.png",
                VerticalOptions = LayoutOptions.Center,
                Checked = true,
            };
            _rentalCheck = new AsNum.XFControls.CheckBox
            {
                HorizontalOptions = LayoutOptions.Center,
                OffImg = "radioBtn.png",
                OnImg = "radioBtnClick.png",
                VerticalOptions = LayoutOptions.Center,
            };
            houseBuyOrRental.Children.Add(new StackLayout { HorizontalOptions = LayoutOptions.CenterAndExpand, Orientation = StackOrientation.Horizontal, Children = { UIFactory.CreateLabel("求购"), _buyCheck } }, 1, 0);
            houseBuyOrRental.Children.Add(new StackLayout { HorizontalOptions = LayoutOptions.EndAndExpand, Orientation = StackOrientation.Horizontal, Children = { UIFactory.CreateLabel("求租"), _rentalCheck } }, 2, 0);
            Grid.SetColumn(houseBuyOrRental, 1);
            Grid.SetRow(houseBuyOrRental, 2);
            Grid.SetColumnSpan(houseBuyOrRental, 3);
            cell1.Children.Add(houseBuyOrRental);
            _pageGrid.Children.Add(cell1, 0, 0);
            #endregion
            #region
            _pageGrid.Children.Add(new BoxView { HeightRequest = 10, BackgroundColor = Color.FromHex("#eeeeee") }, 0, 1);

            // Rows are 45 for area, an auto divider, 45 for price, an auto divider, and an auto
            // row for the property-type panels.
            var cell2 = new Grid
            {
                RowSpacing = 0,
                ColumnDefinitions = new ColumnDefinitionCollection {
                new ColumnDefinition{Width=15},
                new ColumnDefinition{Width=GridLength.Auto},
                new ColumnDefinition{Width=new GridLength(1,GridUnitType.Star)},
                new ColumnDefinition{Width=GridLength.Auto},
                new ColumnDefinition{Width=15},
                },
                RowDefinitions = new RowDefinitionCollection
                {
                     new RowDefinition{Height=45},
                     new RowDefinition{Height=GridLength.Auto},
                     new RowDefinition{Height=45},
                     new RowDefinition{Height=GridLength.Auto},
                     new RowDefinition{Height=GridLength.Auto},
                }
            };
            // Row cursor that advances by two per item: one row for the item and one for the
            // divider below it. It ends at 4, the row for the two property-type panels.
            var rowCell2 = 0;

            cell2.Children.Add(UIFactory.CreateLabel("面积"), 1, rowCell2);
            _areaLow = new Entry
            {
                Keyboard = Keyboard.Numeric,
                FontSize = 14,
                Placeholder = "最小值",
                PlaceholderColor = UIFactory.COLOR_GRAY_FONTSIZE,
                WidthRequest = 75,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            _areaHigh = new Entry
            {
                Keyboard = Keyboard.Numeric,
                FontSize = 14,
                Placeholder = "最大值",
                PlaceholderColor = UIFactory.COLOR_GRAY_FONTSIZE,
                WidthRequest = 75,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            cell2.Children.Add(new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children =
                 {
                      _areaLow,
                      new Label{Text="-",VerticalOptions= LayoutOptions.CenterAndExpand },
                    _areaHigh,
                    new Label{Text="㎡",VerticalOptions= LayoutOptions.CenterAndExpand }
                 }
            }, 2, rowCell2);
            rowCell2++;
            cell2.Children.Add(UIFactory.CreateHorLine(), 0, 5, rowCell2, rowCell2 + 1);
            rowCell2++;
            var priceLabel= UIFactory.CreateLabel("价格");
            // The fixed "价格" text is replaced by PriceAllOrRentalLabStr. The unit label beside the
            // entries is bound to PriceTypeLabStr, so both can follow the buy/rent choice.
            priceLabel.SetBinding(Label.TextProperty,"PriceAllOrRentalLabStr");
            cell2.Children.Add(priceLabel, 1, rowCell2);
            _priceLow = new Entry
            {
                Keyboard = Keyboard.Numeric,
                FontSize = 14,
                Placeholder = "最小值",
                PlaceholderColor = UIFactory.COLOR_GRAY_FONTSIZE,
                WidthRequest = 75,
                VerticalOptions = LayoutOptions.CenterAndExpand

            };
            _priceHigh = new Entry
            {
                Keyboard = Keyboard.Numeric,
                Placeholder = "最大值",
                FontSize = 14,
                PlaceholderColor = UIFactory.COLOR_GRAY_FONTSIZE,
                WidthRequest = 75,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            var priceLabResultLabel = new Label
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
            };
            priceLabResultLabel.SetBinding(Label.TextProperty,"PriceTypeLabStr");
            cell2.Children.Add(new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children =
                 {
                      _priceLow,
                      new Label{Text="-",VerticalOptions= LayoutOptions.CenterAndExpand },
                    _priceHigh,
                    priceLabResultLabel
                 }
            }, 2, rowCell2);
            rowCell2++;
            cell2.Children.Add(UIFactory.CreateHorLine(), 0, 5, rowCell2, rowCell2 + 1);
            rowCell2++;
            // The room, living-room and bathroom counts are shown as tappable labels, not entries.
            // Their text comes from bindings, and each tap runs a separate view model command.
            var roomLabel = new Label { Text = "请选择", VerticalOptions = LayoutOptions.CenterAndExpand, FontSize = 14, TextColor = UIFactory.COLOR_BLACK_FONTSIZE };
            roomLabel.SetBinding(Label.TextProperty, "RoomLable");
            var roomTag = new TapGestureRecognizer();
            roomTag.SetBinding(TapGestureRecognizer.CommandProperty, "RoomSelected");
            roomLabel.GestureRecognizers.Add(roomTag);
            var livingLabel = new Label { Text = "请选择", VerticalOptions = LayoutOptions.CenterAndExpand, FontSize = 14, TextColor = UIFactory.COLOR_BLACK_FONTSIZE };
            livingLabel.SetBinding(Label.TextProperty, "LivingLable");
            var livingTag = new TapGestureRecognizer();
            livingTag.SetBinding(TapGestureRecognizer.CommandProperty, "LivingSelected");
            livingLabel.GestureRecognizers.Add(livingTag);
            var toiletLabel = new Label { Text = "请选择", VerticalOptions = LayoutOptions.CenterAndExpand, FontSize = 14, TextColor = UIFactory.COLOR_BLACK_FONTSIZE };
            toiletLabel.SetBinding(Label.TextProperty, "ToileLable");
            var toiletTag = new TapGestureRecognizer();
            toiletTag.SetBinding(TapGestureRecognizer.CommandProperty, "ToileSelected");
            toiletLabel.GestureRecognizers.Add(toiletTag);
            // Rows alternate between 45-unit item rows and 1-unit divider rows, giving three
            // items: layout, decoration and orientation.
            var houseUseGrid = new Grid
            {
                RowSpacing = 0,
                ColumnDefinitions = new ColumnDefinitionCollection {
                new ColumnDefinition{Width=15},
                new ColumnDefinition{Width=GridLength.Auto},
                new ColumnDefinition{Width=new GridLength(1,GridUnitType.Star)},
                new ColumnDefinition{Width=GridLength.Auto},
                new ColumnDefinition{Width=15},
                },
                RowDefinitions = new RowDefinitionCollection
                {
                     new RowDefinition{Height=45},
                     new RowDefinition{Height=1},
                     new RowDefinition{Height=45},
                     new RowDefinition{Height=1},
                     new RowDefinition{Height=45},
                }
            };
            houseUseGrid.Children.Add(UIFactory.CreateLabel("户型"), 1, 0);
            houseUseGrid.Children.Add(new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children = 
                {
                    roomLabel,
                    UIFactory.CreateLabel("室"),
                   livingLabel,
                    UIFactory.CreateLabel("厅"),
                    toiletLabel,
                    UIFactory.CreateLabel("卫")
                 }
            }, 2, 0);

           // The first divider uses the left-indented line and the second uses the full-width
           // line.
           houseUseGrid.Children.Add(UIFactory.CreateHorLineLeftSpace(), 0, 5, 1, 2);
            houseUseGrid.Children.Add(UIFactory.CreateLabel("装修"), 1, 2);
            _decorationPicker = new CustomPicker { FontSize = 14, WidthRequest = 80, TextColor = UIFactory.COLOR_BLACK_FONTSIZE, VerticalOptions = LayoutOptions.CenterAndExpand, HorizontalOptions = LayoutOptions.EndAndExpand,SelectedIndex=0 };
            houseUseGrid.Children.Add(_decorationPicker, 2, 2);
            houseUseGrid.Children.Add(UIFactory.CreateNextImage(), 3, 2);
            houseUseGrid.Children.Add(UIFactory.CreateHorLine(), 0, 5, 3, 4);
            houseUseGrid.Children.Add(UIFactory.CreateLabel("朝向"), 1, 4);
            _towardPicker = new CustomPicker { FontSize = 14, WidthRequest = 80, TextColor = UIFactory.COLOR_BLACK_FONTSIZE,  HorizontalOptions = LayoutOptions.EndAndExpand ,SelectedIndex=0};
            houseUseGrid.Children.Add(_towardPicker, 2, 4);
            houseUseGrid.Children.Add(UIFactory.CreateNextImage(), 3, 4);
            // This panel and the business panel below share the same cell in cell2. Which one
            // shows depends on the HouseVisible and ShopVisible bindings.
            houseUseGrid.SetBinding(Grid.IsVisibleProperty, "HouseVisible");
            var business = new Grid
            {
                RowSpacing = 0,
                ColumnDefinitions = new ColumnDefinitionCollection {
                new ColumnDefinition{Width=15},
                new ColumnDefinition{Width=GridLength.Auto},
                new ColumnDefinition{Width=new GridLength(1,GridUnitType.Star)},
                new ColumnDefinition{Width=GridLength.Auto},
                new ColumnDefinition{Width=15},
                },
                RowDefinitions = new RowDefinitionCollection {
                     new RowDefinition{Height=45}}
            };
            business.Children.Add(UIFactory.CreateLabel("行业"), 1, 0);
            _tradePicker = new CustomPicker { FontSize = 14, WidthRequest = 80, TextColor = UIFactory.COLOR_BLACK_FONTSIZE, VerticalOptions = LayoutOptions.CenterAndExpand, HorizontalOptions = LayoutOptions.EndAndExpand,SelectedIndex=0 };
            business.Children.Add(_tradePicker, 2, 0);
            business.Children.Add(UIFactory.CreateNextImage(), 3, 0);
            business.SetBinding(Grid.IsVisibleProperty, "ShopVisible");
            // Both panels occupy row 4 across all columns. If both were visible they would
            // overlap.
            cell2.Children.Add(houseUseGrid, 0, 5, rowCell2, rowCell2 + 1);
            cell2.Children.Add(business, 0, 5, rowCell2, rowCell2 + 1);
            _pageGrid.Children.Add(cell2, 0, 2);
            #endregion
            #region
            _pageGrid.Children.Add(new BoxView { HeightRequest = 10, BackgroundColor = Color.FromHex("#eeeeee") }, 0, 3);

            var cell3 = new Grid
            {
                RowSpacing = 0,
                ColumnDefinitions = new ColumnDefinitionCollection {
                new ColumnDefinition{Width=15},
                new ColumnDefinition{Width=GridLength.Auto},
                new ColumnDefinition{Width=new GridLength(1,GridUnitType.Star)},
                new ColumnDefinition{Width=GridLength.Auto},
                new ColumnDefinition{Width=15},
                },
            };
            // Thirteen rows: even indexes are 45-unit item rows and odd indexes are auto divider
            // rows. That gives seven items at rows 0, 2, 4, 6, 8, 10 and 12.
            for (int i = 0; i < 13; i++)
            {
                if (i % 2 == 0)
                {
                    cell3.RowDefinitions.Add(new RowDefinition { Height = 45 });
                }
                else
                {
                    cell3.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                }
            }
            int rowCell3 = 0;
            cell3.Children.Add(UIFactory.CreateLabel("状态"), 1, rowCell3);
            _statuPicker = new CustomPicker { FontSize = 14, WidthRequest = 80, TextColor = Color.Black, VerticalOptions = LayoutOptions.CenterAndExpand, HorizontalOptions = LayoutOptions.EndAndExpand,SelectedIndex=0};
            cell3.Children.Add(_statuPicker, 2, rowCell3);
            cell3.Children.Add(UIFactory.CreateNextImage(), 3, rowCell3);
            rowCell3++;
            cell3.Children.Add(UIFactory.CreateHorLine(), 0, 5, rowCell3, rowCell3 + 1);
            rowCell3++;
            cell3.Children.Add(UIFactory.CreateLabel("公客类型"), 1, rowCell3);
            _publicCustomerPicker = new CustomPicker { FontSize = 14, WidthRequest = 80, TextColor = Color.Black, VerticalOptions = LayoutOptions.CenterAndExpand, HorizontalOptions = LayoutOptions.EndAndExpand,SelectedIndex=0 };
            cell3.Children.Add(_publicCustomerPicker, 2, rowCell3);
            cell3.Children.Add(UIFactory.CreateNextImage(), 3, rowCell3);
            rowCell3++;
            cell3.Children.Add(UIFactory.CreateHorLine(), 0, 5, rowCell3, rowCell3 + 1);
            rowCell3++;
            cell3.Children.Add(UIFactory.CreateLabel("客户等级"), 1, rowCell3);
            // The client level and use pickers start at index 1, while the others start at 0. The
            // bound indexes replace these starting values.
            _clientLevelPicker = new CustomPicker { FontSize = 14, WidthRequest = 80, TextColor = Color.Black, VerticalOptions = LayoutOptions.CenterAndExpand, HorizontalOptions = LayoutOptions.EndAndExpand,SelectedIndex=1 };
            cell3.Children.Add(_clientLevelPicker, 2, rowCell3);
            cell3.Children.Add(UIFactory.CreateNextImage(), 3, rowCell3);
            rowCell3++;
            cell3.Children.Add(UIFactory.CreateHorLine(), 0, 5, rowCell3, rowCell3 + 1);
            rowCell3++;
            cell3.Children.Add(UIFactory.CreateLabel("来源"), 1, rowCell3);
            _sourcePicker = new CustomPicker { FontSize = 14, WidthRequest = 80, TextColor = Color.Black, VerticalOptions = LayoutOptions.CenterAndExpand, HorizontalOptions = LayoutOptions.EndAndExpand,SelectedIndex=0 };
            cell3.Children.Add(_sourcePicker, 2, rowCell3);
            cell3.Children.Add(UIFactory.CreateNextImage(), 3, rowCell3);
            rowCell3++;
            cell3.Children.Add(UIFactory.CreateHorLine(), 0, 5, rowCell3, rowCell3 + 1);
            rowCell3++;
            cell3.Children.Add(UIFactory.CreateLabel("付款方式"), 1, rowCell3);
            _payTypePicker = new CustomPicker { FontSize = 14, WidthRequest = 80, TextColor = Color.Black, VerticalOptions = LayoutOptions.CenterAndExpand, HorizontalOptions = LayoutOptions.EndAndExpand,SelectedIndex=0 };
            cell3.Children.Add(_payTypePicker, 2, rowCell3);
            cell3.Children.Add(UIFactory.CreateNextImage(), 3, rowCell3);
            _pageGrid.Children.Add(cell3, 0, 4);
            rowCell3++;
            cell3.Children.Add(UIFactory.CreateHorLine(), 0, 5, rowCell3, rowCell3 + 1);
            rowCell3++;
            cell3.Children.Add(UIFactory.CreateLabel("用途"), 1, rowCell3);
            _useTypePicker = new CustomPicker { FontSize = 14, WidthRequest = 80, TextColor = Color.Black, VerticalOptions = LayoutOptions.CenterAndExpand, HorizontalOptions = LayoutOptions.EndAndExpand,SelectedIndex=1 };
            cell3.Children.Add(_useTypePicker, 2, rowCell3);
            cell3.Children.Add(UIFactory.CreateNextImage(), 3, rowCell3);
            _pageGrid.Children.Add(cell3, 0, 4);
            rowCell3++;
            cell3.Children.Add(UIFactory.CreateHorLine(), 0, 5, rowCell3, rowCell3 + 1);
            rowCell3++;
            // The note row ends at row 12, the last of the thirteen rows.
            cell3.Children.Add(UIFactory.CreateLabel("备注"), 1, rowCell3);
            var noteLabel = UIFactory.CreateLabel("选填");
            noteLabel.HorizontalOptions = LayoutOptions.EndAndExpand;
            cell3.Children.Add(noteLabel, 2, rowCell3);
            cell3.Children.Add(UIFactory.CreateNextImage(), 3, rowCell3);
            // This is a transparent overlay across the value and arrow columns. It is added after
            // the label and arrow, so it sits on top of them and takes the tap for
            // GoAddNoteCommand.
            var noteBoxView = new BoxView { BackgroundColor = Color.Transparent, VerticalOptions = LayoutOptions.Fill };
            Grid.SetColumn(noteBoxView, 2);
            Grid.SetRow(noteBoxView, rowCell3);
            Grid.SetColumnSpan(noteBoxView, 2);
            cell3.Children.Add(noteBoxView);
            // The "选填" text is only shown until the Note binding provides text.
            noteLabel.SetBinding(Label.TextProperty, "Note");
            TapGestureRecognizer tap = new TapGestureRecognizer();
            tap.SetBinding(TapGestureRecognizer.CommandProperty, "GoAddNoteCommand");
            noteBoxView.GestureRecognizers.Add(tap);
            
            _pageGrid.Children.Add(cell3, 0, 4);
            #endregion
        }
        /// <summary>
        /// Each of the four text-changed handlers ignores sender and passes its own entry field,
        /// the view model and the event args to an EventArgsUtils helper. The prices use
        /// PriceTextChange and the areas use AreaTextChange.
        /// </summary>
        private void LowPrice_TextChanged(object sender, TextChangedEventArgs e)
        {
            EventArgsUtils.PriceTextChange(ViewModel, _priceLow, e);
        }

        private void HightPrice_TextChanged(object sender, TextChangedEventArgs e)
        {
           EventArgsUtils.PriceTextChange(ViewModel, _priceHigh, e);
        }

        private void LowArea_TextChanged(object sender, TextChangedEventArgs e)
        {
           EventArgsUtils.AreaTextChange(ViewModel, _areaLow, e);
        }

        private void HeightArea_TextChanged(object sender, TextChangedEventArgs e)
        {
            EventArgsUtils.AreaTextChange(ViewModel, _areaHigh, e);
        }

        /// <summary>
        /// Row template shared by both selector lists. It shows the item's Id as centred text with
        /// a 1-unit line underneath. The line spans the value and right-margin columns and leaves
        /// the left margin open.
        /// </summary>
        public class CustomerCell: ViewCell
        {
            public CustomerCell()
            {
                Grid view = new Grid { RowSpacing = 0, ColumnSpacing = 0,
                    RowDefinitions={
                new RowDefinition{Height=23},
                new RowDefinition{Height=1},
                },
                    ColumnDefinitions = new ColumnDefinitionCollection { new ColumnDefinition { Width = 15},
                                new ColumnDefinition { Width = new GridLength(1,GridUnitType.Star) },
                                new ColumnDefinition{Width=15 }},

                };
                var title = new Label { VerticalOptions = LayoutOptions.CenterAndExpand, HorizontalOptions = LayoutOptions.CenterAndExpand, FontSize = 14 };
                title.SetBinding(Label.TextProperty, "Id");
                // Binding the text colour to SelectedColor is how the primary, black and grey
                // colours set by the tap handlers become visible in the lists.
                title.SetBinding(Label.TextColorProperty, "SelectedColor");
                view.Children.Add(title, 1, 0);
                var line = UIFactory.CreateHorLine();
                Grid.SetRow(line, 1);
                Grid.SetColumn(line, 1);
                Grid.SetColumnSpan(line, 2);
                view.Children.Add(line);
                View = view;
            }
        }
    }
}
