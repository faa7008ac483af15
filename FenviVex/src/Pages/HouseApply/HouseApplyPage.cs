/*
 * Builds a form page in code where the user picks a property type, an estate, a building and a
 * room, then triggers a search. Each value row binds its text, colour and visibility to the page
 * model by member name, so the bindings only resolve once BindingContext is set to a
 * HouseApplyPageModel. Rows that open another screen use a transparent BoxView laid over the row's
 * cell to catch taps and pass them to a page-model method. The building and room rows stack a text
 * entry, a picker and a transparent tap layer in one cell, and bound visibility flags decide which
 * of them shows and takes input. Picker selection handlers pass the choice back into the page
 * model, and the search button and header icon run its command and record method.
 */
using System;
using FenviVex.Common;
using FenviVex.PageModels.HouseApply;
using Xamarin.Forms;

namespace FenviVex.Pages.HouseApply
{
    /// <summary>
    /// Derives from BaseContentPage, which supplies the title bar members used here
    /// (titleThickness, TitleName, RightIcon, InitTitleLayout, baseLayout) and the right-icon hook
    /// overridden at the end.
    /// </summary>
    public class HouseApplyPage : BaseContentPage
    {
        Label instructionLabel;

        /// <summary>
        /// Public so other code can reach the building picker. Its items come from BuildingList,
        /// and choosing an entry calls GetRoom with the chosen index.
        /// </summary>
        public FenviVex.Control.CustomPicker _building;

        /// <summary>
        /// Public room picker, whose items come from RoomList and whose SelectedIndex is also bound
        /// to RoomIndex.
        /// </summary>
        public FenviVex.Control.CustomPicker _houseNumber;

        StackLayout picker2TapLayout;

        public Label houseApplyInstructionLabel
        {
            get { return instructionLabel; }
            set
            {
                // Comparing with Equals first means assigning the same instance again raises no
                // PropertyChanged.
                if (Equals(instructionLabel, value))
                {
                    return;
                }
                instructionLabel = value;
                OnPropertyChanged(nameof(houseApplyInstructionLabel));
            }
        }

        public StackLayout picker2Tap
        {
            get { return picker2TapLayout; }
            set
            {
                if (Equals(picker2TapLayout, value))
                {
                    return;
                }
                picker2TapLayout = value;
                OnPropertyChanged(nameof(picker2Tap));
            }
        }

        /// <summary>
        /// Yields null when BindingContext is missing or of another type. The bindings below use
        /// nameof only to get member names, so building them never dereferences this property.
        /// </summary>
        public HouseApplyPageModel CurrentViewModel => BindingContext as HouseApplyPageModel;

        public HouseApplyPage()
        {
            BackgroundColor = Color.White;
            // The title properties are assigned before InitTitleLayout is called, so their values
            // are already set when it runs.
            this.titleThickness = new Thickness(0, 0, 40, 0);
            this.TitleName = "房源转流通申请";
            this.RightIcon = "applyforhouserecord.png";
            InitTitleLayout();
            // Four columns: a 10-unit margin, a star-width caption column, an auto-width value
            // column and a 10-unit margin. Rows 0, 2, 4 and 6 are 45-unit form rows. The auto rows
            // 1, 3, 5 and 7 hold divider lines, row 8 is a 5-unit gap and row 9 holds the
            // instruction label.
            var grid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                ColumnDefinitions = new ColumnDefinitionCollection
                    {
                        new ColumnDefinition() { Width = new GridLength( 10 )},
                        new ColumnDefinition() { Width = GridLength.Star},
                        new ColumnDefinition() { Width = GridLength.Auto},
                        new ColumnDefinition() { Width = new GridLength(10) },
                },
                RowDefinitions = new RowDefinitionCollection
                    {
                        new RowDefinition(){ Height = new GridLength(45)},
                        new RowDefinition(){ Height = GridLength.Auto},
                        new RowDefinition(){ Height = new GridLength(45)},
                        new RowDefinition(){ Height = GridLength.Auto},
                        new RowDefinition(){ Height = new GridLength(45)},
                        new RowDefinition(){ Height = GridLength.Auto},
                        new RowDefinition(){ Height = new GridLength(45)},
                        new RowDefinition(){ Height = GridLength.Auto},
                        new RowDefinition(){ Height = new GridLength(5)},
                        new RowDefinition(){ Height = GridLength.Auto},

                    }
            };
            grid.Children.Add(UIFactory.CreateLabel("物业类型"), 1, 0);
            var buildTypeLabel = new Label
            {
                HorizontalOptions = LayoutOptions.EndAndExpand,
                FontSize = 14,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                TextColor = UIFactory.COLOR_BLACK_FONTSIZE,
            };
            // Text and colour both come from the page model, so the model can tell a placeholder
            // from a chosen value by colour alone.
            buildTypeLabel.SetBinding(Label.TextProperty, nameof(CurrentViewModel.typeStr));
            buildTypeLabel.SetBinding(Label.TextColorProperty, nameof(CurrentViewModel.typeColor));
            var BuildTypeGesture = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Children ={
                    buildTypeLabel,
                    UIFactory.CreateNextImage()
                }
            };
            //赋值点击事件
            var buildTypeTapGesture = new BoxView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Color = Color.Transparent,
            };
            var buildTypeTgr = new TapGestureRecognizer();
            buildTypeTapGesture.GestureRecognizers.Add(buildTypeTgr);
            buildTypeTgr.Tapped += BuildTypeGesture_Tapped;


            // Both views go into cell (2, 0). The BoxView is added second, so it sits on top and
            // takes the tap, while the label and arrow still show through it.
            grid.Children.Add(BuildTypeGesture, 2, 0);
            grid.Children.Add(buildTypeTapGesture, 2, 0);
            // Uses the left, right, top, bottom overload: columns 0 up to 4 and row 1 up to 2, so
            // the line spans the full width of the divider row.
            grid.Children.Add(UIFactory.CreateHorLine(), 0, 4, 1, 2);

            grid.Children.Add(UIFactory.CreateLabel("小区"), 1, 2);
            var villageLabel = new Label
            {
                HorizontalOptions = LayoutOptions.EndAndExpand,
                FontSize = 14,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                TextColor = UIFactory.COLOR_BLACK_FONTSIZE,
            };
            villageLabel.SetBinding(Label.TextProperty, nameof(CurrentViewModel.villageStr));
            villageLabel.SetBinding(Label.TextColorProperty, nameof(CurrentViewModel.villageColor));
            var vGesture = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Children ={
                    villageLabel,
                    UIFactory.CreateNextImage()
                }
            };
            //赋值点击事件
            var vTapGesture = new BoxView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Color = Color.Transparent,
            };
            var vTgr = new TapGestureRecognizer();
            vTapGesture.GestureRecognizers.Add(vTgr);
            vTgr.Tapped += vGesture_Tapped;


            grid.Children.Add(vGesture, 2, 2);
            grid.Children.Add(vTapGesture, 2, 2);
            grid.Children.Add(UIFactory.CreateHorLine(), 0, 4, 3, 4);

            grid.Children.Add(UIFactory.CreateLabel("栋座"), 1, 4);
            var buildStandLabel = new Label
            {
                HorizontalOptions = LayoutOptions.EndAndExpand,
                FontSize = 14,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                TextColor = UIFactory.COLOR_BLACK_FONTSIZE,
            };
            buildStandLabel.SetBinding(Label.TextProperty, nameof(CurrentViewModel.buildStandStr));
            buildStandLabel.SetBinding(Label.TextColorProperty, nameof(CurrentViewModel.buildStandColor));
            var LpGesture = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Children ={
                    buildStandLabel,
                    UIFactory.CreateNextImage()
                }
            };
            //赋值点击事件
            var lpTapGesture = new BoxView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Color = Color.Transparent,
            };
            var lpTgr = new TapGestureRecognizer();
            lpTapGesture.GestureRecognizers.Add(lpTgr);

            lpTgr.Tapped += LpGesture_Tapped;


            // Transparent tap layer for the building cell. It is added to the cell last so it lies
            // above the entry and the picker. Its visibility is bound to pv1, so while shown it
            // takes every tap there and runs the picker1 command instead of opening the picker.
            var picker1Button = new StackLayout
            {
                BackgroundColor = Color.Transparent,
            };
            var picker1Tgr = new TapGestureRecognizer();
            picker1Tgr.SetBinding(TapGestureRecognizer.CommandProperty, nameof(CurrentViewModel.picker1));
            picker1Button.GestureRecognizers.Add(picker1Tgr);

            picker1Button.SetBinding(IsVisibleProperty, nameof(CurrentViewModel.pv1));

            // Fixed at 100 units wide and right-aligned so it fits in the auto-width value column.
            // Its Title is the prompt shown before anything is chosen.
            _building = new FenviVex.Control.CustomPicker
            {
                WidthRequest = 100,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.End,
                Title = "请选择栋座号",
                TextAlignment = TextAlignment.End,
                FontSize = 14,
            };
            _building.SetBinding(IsVisibleProperty, nameof(CurrentViewModel.BuildingPickerVisible));
            _building.SelectedIndexChanged += _building_SelectedIndexChanged;

            // Free-text alternative to the picker for the building. Its text is bound to
            // BuildingName, and BuildingInputVisible controls whether it shows in place of the
            // picker.
            var buildingInput = new Entry()
            {
                Placeholder = "请输入栋座号",
                FontSize = 14,
                HorizontalTextAlignment = TextAlignment.End,
                TextColor = UIFactory.COLOR_GRAY_FONTSIZE,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.End,
            };
            buildingInput.SetBinding(IsVisibleProperty, nameof(CurrentViewModel.BuildingInputVisible));
            buildingInput.SetBinding(Entry.TextProperty, nameof(CurrentViewModel.BuildingName));
            // The add order sets the stacking in cell (2, 4): entry at the bottom, then the
            // picker, then the picker1 tap layer on top. Changing this order changes which visible
            // view receives taps.
            grid.Children.Add(buildingInput, 2, 4);
            grid.Children.Add(_building, 2, 4);
            grid.Children.Add(picker1Button, 2, 4);

            grid.Children.Add(UIFactory.CreateHorLine(), 0, 4, 5, 6);

            // Assigned through the property rather than the field, so PropertyChanged is raised
            // for picker2Tap.
            picker2Tap = new StackLayout
            {
                BackgroundColor = Color.Transparent,
            };
            var picker2Tgr = new TapGestureRecognizer();
            picker2Tgr.SetBinding(TapGestureRecognizer.CommandProperty, nameof(CurrentViewModel.picker2));
            picker2Tap.GestureRecognizers.Add(picker2Tgr);

            // Like the building row, this layer's visibility (pv2) decides whether taps in the
            // room cell run the picker2 command or reach the picker or entry underneath.
            picker2Tap.SetBinding(IsVisibleProperty, nameof(CurrentViewModel.pv2));

            grid.Children.Add(UIFactory.CreateLabel("房号"), 1, 6);
            var roomNumberLabel = new Label
            {
                HorizontalOptions = LayoutOptions.EndAndExpand,
                FontSize = 14,
                VerticalOptions = LayoutOptions.CenterAndExpand,
            };
            roomNumberLabel.SetBinding(Label.TextProperty, nameof(CurrentViewModel.roomNumberStr));
            roomNumberLabel.SetBinding(Label.TextColorProperty, nameof(CurrentViewModel.roomNumberColor));
            var LsGesture = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Children ={
                    roomNumberLabel,
                    UIFactory.CreateNextImage()
                }
            };
            //赋值点击事件
            var lsTapGesture = new BoxView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Color = Color.Transparent,
            };
            var lsTgr = new TapGestureRecognizer();
            lsTapGesture.GestureRecognizers.Add(lsTgr);
            lsTgr.Tapped += BuildTypeGesture_Tapped;

            _houseNumber = new FenviVex.Control.CustomPicker
            {
                WidthRequest = 100,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Title = "请选择房号",
                FontSize = 14,
                TextAlignment = TextAlignment.End,
                HorizontalOptions = LayoutOptions.End,
            };
            _houseNumber.SetBinding(IsVisibleProperty, nameof(CurrentViewModel.RoomPickerVisible));
            _houseNumber.SelectedIndexChanged += _houseNumber_SelectedIndexChanged;

            var roomInput = new Entry()
            {
                Placeholder = "请输入房号",
                FontSize = 14,
                TextColor = UIFactory.COLOR_GRAY_FONTSIZE,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalTextAlignment = TextAlignment.End,
                HorizontalOptions = LayoutOptions.End,
            };
            roomInput.SetBinding(IsVisibleProperty, nameof(CurrentViewModel.RoomInputVisible));
            roomInput.SetBinding(Entry.TextProperty, nameof(CurrentViewModel.RoomName));

            // Same stacking as the building row: roomInput, then _houseNumber, then picker2Tap on
            // top.
            grid.Children.Add(roomInput, 2, 6);
            grid.Children.Add(_houseNumber, 2, 6);
            grid.Children.Add(picker2Tap, 2, 6);
            grid.Children.Add(UIFactory.CreateHorLine(), 0, 4, 7, 8);

            // The building picker binds only its items. Its selection reaches the page model
            // through _building_SelectedIndexChanged, which passes the index to GetRoom.
            _building.SetBinding(Picker.ItemsSourceProperty, nameof(CurrentViewModel.BuildingList));

            _houseNumber.SetBinding(Picker.ItemsSourceProperty, nameof(CurrentViewModel.RoomList));
            // The room picker binds its selected index to RoomIndex as well as its items. SetRoom
            // is then called without an index, unlike GetRoom for buildings.
            _houseNumber.SetBinding(Picker.SelectedIndexProperty, nameof(CurrentViewModel.RoomIndex));


            // Set through the property so listeners get PropertyChanged. It spans columns 0 to 2
            // of row 9 and is centred across them.
            houseApplyInstructionLabel = new Label
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Text = "非流通转流通步骤：①搜索该非流通房源②发起申请",
                TextColor = Color.LightGray,
                FontSize = 14,
            };
            grid.Children.Add(houseApplyInstructionLabel, 0, 3, 9, 10);


            // EndAndExpand lets this 49-unit bar take the remaining height of the outer stack and
            // sit at the bottom of the page.
            var seachableButton = new StackLayout
            {
                Spacing = 0,
                HeightRequest = 49,
                BackgroundColor = UIFactory.COLOR_PRIMARY_FONTSIZE,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.EndAndExpand,
                Children = {
                    new Label{
                        Text = "搜索",
                        BackgroundColor = Color.Transparent,
                        TextColor = Color.White,
                        VerticalOptions = LayoutOptions.CenterAndExpand,
                        HorizontalOptions = LayoutOptions.Center,
                    }

                }
            };
            var searchTgr = new TapGestureRecognizer();
            // The tap runs SearchHouseCommand on the page model. No Tapped handler is attached to
            // this recognizer.
            searchTgr.SetBinding(TapGestureRecognizer.CommandProperty, nameof(CurrentViewModel.SearchHouseCommand));
            seachableButton.GestureRecognizers.Add(searchTgr);


            // Vertical order: the base page's title layout, the form grid, then the search bar.
            var stack = new StackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Children ={
                    baseLayout,
                    grid,
                    seachableButton,
                }
            };

            Content = stack;
        }

        /// <summary>
        /// Runs SetRoom only when a page model is bound and a real item is selected. A
        /// SelectedIndex of -1 means nothing is selected, which the picker reports when its items
        /// are replaced or cleared.
        /// </summary>
        void _houseNumber_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (CurrentViewModel != null)
            {
                var picker = sender as Picker;
                if (picker != null)
                {
                    int selectedIndex = picker.SelectedIndex;
                    // For example, when RoomList is swapped for a new list, the index can drop to
                    // -1, and this check keeps SetRoom from running in that case.
                    if (selectedIndex != -1)
                    {
                        this.CurrentViewModel.SetRoom();
                    }
                }
            }
        }

        /// <summary>
        /// Sends the selected building index to GetRoom, using the same checks as the room handler:
        /// a bound model and an index other than -1. The index counts positions in BuildingList, so
        /// it only matches a list entry while that list is unchanged.
        /// </summary>
        void _building_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (CurrentViewModel != null)
            {
                var picker = sender as Picker;
                if (picker != null)
                {
                    int selectedIndex = picker.SelectedIndex;
                    if (selectedIndex != -1)
                    {
                        this.CurrentViewModel.GetRoom(selectedIndex);
                    }
                }
            }
        }

        void LpGesture_Tapped(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Unlike the picker handlers, this does not check for null. BindingContext must be a
        /// HouseApplyPageModel before the user taps, or the call throws a NullReferenceException.
        /// </summary>
        void vGesture_Tapped(object sender, EventArgs e)
        {
            CurrentViewModel.SearchHouseModel();
        }
        /// <summary>
        /// Handles taps on the property type row and calls GoPropertyModel. The same precondition
        /// as above applies: CurrentViewModel must not be null.
        /// </summary>
        void BuildTypeGesture_Tapped(object sender, EventArgs e)
        {
            CurrentViewModel.GoPropertyModel();
        }

        /// <summary>
        /// Overrides the base page's handler for the right title icon set by RightIcon in the
        /// constructor, and hands the action to HouseApplyRecordFunc on the page model.
        /// </summary>
        public override void OnRightIconClick(object obj, EventArgs args)
        {
            this.CurrentViewModel.HouseApplyRecordFunc();
        }

    }
}
