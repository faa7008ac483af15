/*
 * Builds, in code, a form page for entering a housing record. The form is a grid of caption/value
 * rows with thin lines between them: two read-only labels, an address entry, current and total
 * floor pickers, building and room fields that can each be a picker or an entry, and three image
 * check boxes. A tappable bar sits at the bottom. All values move through string bindings against
 * the BindingContext, which is expected to be a HouseInputPageModel. The page handles only two
 * picker events: a building choice goes to GetRoom and a room choice goes to SetRoom.
 */
using System;

using Xamarin.Forms;
using FenviVex.PageModels.HouseSource.AddNewHouseSource;
using FenviVex.Common;
using FenviVex.Control;

namespace FenviVex.Pages.HouseSource.AddNewHouseSource
{
    public class HouseInputPage : BaseContentPage
    {
        #region 控件
        /// <summary>
        /// Has three columns: a 15-unit left gutter, an auto-width caption column and a star-width
        /// value column. Rows alternate between content and separator lines.
        /// </summary>
        Grid _pageGrid;

        Label _projectName;
        Label _projectPosition;
        Entry _projectAddress;
        CustomPicker _currentFloor;
        CustomPicker _totatlFloor;
        CustomPicker _building;
        CustomPicker _houseNumber;

        /// <summary>
        /// These use radio-button images, but nothing on this page makes them exclusive. Their
        /// checked state and change commands come only from the bound Checked1..3 and
        /// Checked1Command..Checked3Command.
        /// </summary>
        AsNum.XFControls.CheckBox _checkBox1;
        AsNum.XFControls.CheckBox _checkBox2;
        AsNum.XFControls.CheckBox _checkBox3;

        #endregion
        /// <summary>
        /// Returns null when the BindingContext is unset or is another type.
        /// _houseNumber_SelectedIndexChanged checks for that before calling into it.
        /// </summary>
        public HouseInputPageModel ViewModel => this.BindingContext as HouseInputPageModel;

        public HouseInputPage()
        {
            this.BackgroundColor = Color.White;
            TitleName = "房源录入";
            // Set before InitTitleLayout runs, so the title layout sees this right margin when it
            // is built.
            this.titleThickness = new Thickness(0, 0, 40, 0);
            InitTitleLayout();
            // IninControl must run before SetBinding. SetBinding dereferences _projectName, the
            // pickers and the check boxes, and they stay null until IninControl creates them, so
            // swapping these calls would throw a NullReferenceException.
            IninControl();
            SetBinding();
            // The empty text is only a starting value; the binding to FooterLabel replaces it once
            // a view model is set.
            Label footerLbl = new Label() { Text = "", FontSize = 14, TextColor = UIFactory.COLOR_GRAY_FONTSIZE, HorizontalOptions = LayoutOptions.Center, Margin = new Thickness(0, 20, 0, 0) };
            footerLbl.SetBinding(Label.TextProperty, "FooterLabel");

            // The bottom bar is a StackLayout holding a Label, not a Button. This recognizer is
            // what makes it tappable, and it runs the view model's NextCommand.
            var nextTap = new TapGestureRecognizer();
            nextTap.SetBinding<HouseInputPageModel>(TapGestureRecognizer.CommandProperty, vm => vm.NextCommand);

            // Stacks three parts: the title layout, a ScrollView with the grid and footer, and a
            // 49-high bar. Only the middle part scrolls, and EndAndExpand keeps the bar at the
            // bottom when the form is short.
            this.Content = new StackLayout()
            {
                Spacing = 0,
                Children =
                {
                    this.baseLayout,
                    new ScrollView(){
                        Content = new StackLayout(){ Spacing=0,Children={_pageGrid,footerLbl,
                        }}
                    },
                    new StackLayout()
                    {
                    Spacing=0,
                    HeightRequest=49,
                    BackgroundColor=UIFactory.COLOR_PRIMARY_FONTSIZE,
                    HorizontalOptions=LayoutOptions.FillAndExpand,
                    VerticalOptions=LayoutOptions.EndAndExpand,
                    Children =
                    {
                        new Label { Text = "下一步",  BackgroundColor = Color.Transparent, TextColor = Color.White, VerticalOptions = LayoutOptions.CenterAndExpand, HorizontalOptions = LayoutOptions.Center }
                    },
                    GestureRecognizers = { nextTap } }
                }
            };
        }
        private void IninControl()
        {
            // RowSpacing is 0 so each separator row sits right against the content rows around it.
            _pageGrid = new Grid() { RowSpacing = 0 };
            _pageGrid.ColumnDefinitions = new ColumnDefinitionCollection() {
                new ColumnDefinition(){Width=new GridLength(15,GridUnitType.Absolute)},
                new ColumnDefinition(){Width=new GridLength(1,GridUnitType.Auto) },
                new ColumnDefinition(){Width=new GridLength(1,GridUnitType.Star) }
            };

            // Creates 14 rows: even rows 0..12 are 45-high content rows and odd rows 1..13 are
            // auto-height separator rows. The seven sections below use exactly these, ending with
            // the check boxes at row 12 and the last line at row 13. Adding a section means
            // raising 14 by two.
            for (int x = 0; x < 14; x++)
            {
                if (x % 2 == 0)
                {
                    _pageGrid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(45, GridUnitType.Absolute) });
                }
                else
                {
                    _pageGrid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });
                }

            }

            // Each section puts its caption and value at an even rowIndex, steps once, draws a
            // line in the odd row, then steps again. For example, the address goes in row 4 and
            // its line in row 5.
            int rowIndex = 0;

            #region [...]项目

            _pageGrid.Children.Add(UIFactory.CreateLabel("楼盘"), 1, rowIndex);
            _projectName = new Label() { FontSize = 14, TextColor = UIFactory.COLOR_GRAY_FONTSIZE, VerticalOptions = LayoutOptions.CenterAndExpand, };
            _pageGrid.Children.Add(_projectName, 2, rowIndex);
            rowIndex++;
            SetLinePosition(rowIndex);
            rowIndex++;
            #endregion

            _pageGrid.Children.Add(UIFactory.CreateLabel("位置"), 1, rowIndex);
            _projectPosition = new Label() { FontSize = 14, TextColor = UIFactory.COLOR_GRAY_FONTSIZE, VerticalOptions = LayoutOptions.CenterAndExpand };
            _pageGrid.Children.Add(_projectPosition, 2, rowIndex);
            rowIndex++;
            SetLinePosition(rowIndex);
            rowIndex++;
            #region [...]地址
            _pageGrid.Children.Add(UIFactory.CreateLabel("地址"),1, rowIndex);
             _projectAddress = new Entry() { FontSize = 14, TextColor = UIFactory.COLOR_GRAY_FONTSIZE, VerticalOptions = LayoutOptions.CenterAndExpand };
            _pageGrid.Children.Add(_projectAddress, 2, rowIndex);
            rowIndex++;
            SetLinePosition(rowIndex);
            rowIndex++;
            #endregion
            #region [...]楼层

            // These are narrow pickers. Their items, selected index and enabled state are bound
            // later in SetBinding.
            _currentFloor = new CustomPicker() { WidthRequest = 45, VerticalOptions = LayoutOptions.CenterAndExpand, FontSize = 14 };
            _totatlFloor = new CustomPicker() { WidthRequest = 45, VerticalOptions = LayoutOptions.CenterAndExpand, FontSize = 14 };

            _pageGrid.Children.Add(UIFactory.CreateLabel("楼层"), 1, rowIndex);
            // The floor value cell is a horizontal run of text labels with the current-floor and
            // total-floor pickers placed between them.
            _pageGrid.Children.Add(new StackLayout()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
                Children = {
                    new Label() { Text = "第",  FontSize = 14, TextColor = UIFactory.COLOR_GRAY_FONTSIZE, VerticalOptions = LayoutOptions.CenterAndExpand },
                    this._currentFloor,
                    new Label() { Text = "层,", FontSize = 14, TextColor = UIFactory.COLOR_GRAY_FONTSIZE, VerticalOptions = LayoutOptions.CenterAndExpand },
                    new Label() { Text = "共", FontSize = 14, TextColor = UIFactory.COLOR_GRAY_FONTSIZE, VerticalOptions = LayoutOptions.CenterAndExpand },
                    this._totatlFloor,
                    new Label() { Text = "层", FontSize = 14, TextColor = UIFactory.COLOR_GRAY_FONTSIZE, VerticalOptions = LayoutOptions.CenterAndExpand }
                    }
            }, 2, rowIndex);
            rowIndex++;
            SetLinePosition(rowIndex);
            rowIndex++;
            #endregion

            #region [...]栋座
            _pageGrid.Children.Add(UIFactory.CreateLabel("栋座"), 1, rowIndex);
            // The picker and buildingInput share cell (2, rowIndex). The view model shows one or
            // the other through BuildingPickerVisible and BuildingInputVisible.
            _building = new CustomPicker(){ WidthRequest = 155, VerticalOptions = LayoutOptions.CenterAndExpand, Title = "请选择栋座号", FontSize = 14 };
            _building.SetBinding(VisualElement.IsVisibleProperty, "BuildingPickerVisible");
            // Only ItemsSource is bound for this picker. The user's choice leaves through this
            // handler, not through a SelectedIndex binding.
            _building.SelectedIndexChanged += _building_SelectedIndexChanged;
            var buildingInput = new Entry() { Placeholder = "请输入栋座号", FontSize = 14, TextColor = UIFactory.COLOR_GRAY_FONTSIZE, VerticalOptions = LayoutOptions.CenterAndExpand };
            buildingInput.SetBinding(VisualElement.IsVisibleProperty, "BuildingInputVisible");
            buildingInput.SetBinding(Entry.TextProperty, "BuildingName");

            // The entry is added before the picker, so the picker is drawn on top if both are ever
            // visible at once.
            _pageGrid.Children.Add(buildingInput, 2, rowIndex);
            _pageGrid.Children.Add(_building, 2, rowIndex);
            rowIndex++;
            SetLinePosition(rowIndex);
            rowIndex++;
            #endregion

            #region [...]房号
            _pageGrid.Children.Add(UIFactory.CreateLabel("房号"), 1, rowIndex);
             // Uses the same picker-or-entry pattern as the building row, driven by
             // RoomPickerVisible and RoomInputVisible. Typed text goes to RoomName.
             _houseNumber= new CustomPicker() { WidthRequest = 155, VerticalOptions = LayoutOptions.CenterAndExpand, Title = "请选择房号", FontSize = 14 };
            _houseNumber.SetBinding(VisualElement.IsVisibleProperty, "RoomPickerVisible");
            _houseNumber.SelectedIndexChanged += _houseNumber_SelectedIndexChanged;
            var roomInput = new Entry() { Placeholder = "请输入房号", FontSize = 14, TextColor = UIFactory.COLOR_GRAY_FONTSIZE, VerticalOptions = LayoutOptions.CenterAndExpand };
            roomInput.SetBinding(VisualElement.IsVisibleProperty, "RoomInputVisible");
            roomInput.SetBinding(Entry.TextProperty, "RoomName");
            _pageGrid.Children.Add(roomInput, 2, rowIndex);
            _pageGrid.Children.Add(_houseNumber, 2, rowIndex);
            rowIndex++;
            SetLinePosition(rowIndex);
            rowIndex++;
            #endregion

            // Has three equal star columns, one per caption-and-check-box pair.
            Grid orientationGrid = new Grid()
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                ColumnDefinitions = new ColumnDefinitionCollection(){
                        new ColumnDefinition(){Width=new GridLength(1,GridUnitType.Star)},
                        new ColumnDefinition(){Width=new GridLength(1,GridUnitType.Star)},
                        new ColumnDefinition(){Width=new GridLength(1,GridUnitType.Star)}
                    }
            };
            this._checkBox1 = new AsNum.XFControls.CheckBox() { OffImg = "radioBtn.png", OnImg = "radioBtnClick.png", VerticalOptions = LayoutOptions.CenterAndExpand };
            this._checkBox2 = new AsNum.XFControls.CheckBox() { OffImg = "radioBtn.png", OnImg = "radioBtnClick.png", VerticalOptions = LayoutOptions.CenterAndExpand };
            this._checkBox3 = new AsNum.XFControls.CheckBox() { OffImg = "radioBtn.png", OnImg = "radioBtnClick.png", VerticalOptions = LayoutOptions.CenterAndExpand };
            orientationGrid.Children.Add(new StackLayout()
            {
                Orientation = StackOrientation.Horizontal,
                Children =
                    {
                        new Label(){Text="买卖",FontSize=14,TextColor=UIFactory.COLOR_BLACK_FONTSIZE,VerticalOptions=LayoutOptions.CenterAndExpand},
                        _checkBox1
                    }
            }, 0, 0);
            orientationGrid.Children.Add(new StackLayout()
            {
                Orientation = StackOrientation.Horizontal,
                Children =
                    {
                        new Label(){Text="租赁",FontSize=14,TextColor=UIFactory.COLOR_BLACK_FONTSIZE,VerticalOptions=LayoutOptions.CenterAndExpand},
                        this._checkBox2
                    }
            }, 1, 0);
            orientationGrid.Children.Add(
                new StackLayout()
                {
                    Orientation = StackOrientation.Horizontal,
                    Children =
                    {
                        new Label(){Text="租售",FontSize=14,TextColor=UIFactory.COLOR_BLACK_FONTSIZE,VerticalOptions=LayoutOptions.CenterAndExpand},
                        this._checkBox3
                    }
                }, 2, 0);




            
            // Spans columns 1 and 2 so it stays clear of the gutter. Its position is set through
            // attached properties, so Children.Add is called without coordinates.
            Grid.SetColumn(orientationGrid, 1);
            Grid.SetColumnSpan(orientationGrid, 2);
            Grid.SetRow(orientationGrid, rowIndex);
            _pageGrid.Children.Add(orientationGrid);
            rowIndex++;
            // Draws the last separator, in row 13. rowIndex is not advanced because no row
            // follows.
            SetLinePosition(rowIndex);
        }

        /// <summary>
        /// A room choice asks the view model to record the room, which it reads from its own state.
        /// Nothing happens while no view model is bound.
        /// </summary>
        private void _houseNumber_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ViewModel != null)
            {
                ViewModel.SetRoom();
            }

        }

        /// <summary>
        /// A SelectedIndex of -1 means nothing is selected, so only real positions reach GetRoom.
        /// For example, choosing the third entry of BuildingList calls GetRoom(2).
        /// </summary>
        private void _building_SelectedIndexChanged(object sender, EventArgs e)
        {
            var pickerSender = sender as Picker;
            var buildingIndex = pickerSender.SelectedIndex;

            if(buildingIndex != -1 )
            {
                ViewModel.GetRoom(buildingIndex);
            }
        }

        /// <summary>
        /// 画分割线
        /// </summary>
        private void SetLinePosition(int rowIndex)
        {
            // Puts the line in column 0 spanning all three columns, so it runs the full width
            // including the gutter.
            var line = UIFactory.CreateHorLine();
            Grid.SetColumn(line, 0);
            Grid.SetRow(line, rowIndex);
            Grid.SetColumnSpan(line, 3);
            _pageGrid.Children.Add(line);
        }

        private void SetBinding()
        {
            // These paths are plain strings resolved against the BindingContext at runtime. A
            // mistyped name throws nothing; the control simply shows no value.
            _projectName.SetBinding(Label.TextProperty, "ProjectName");
            _projectPosition.SetBinding(Label.TextProperty, "ProjectPosition");
            _projectAddress.SetBinding(Entry.TextProperty, "ProjectAddress");

            // Each check box binds both its checked state and the command run when that state
            // changes, so any exclusivity between the three depends on the view model.
            _checkBox1.SetBinding(AsNum.XFControls.CheckBox.CheckedProperty, "Checked1");
            _checkBox2.SetBinding(AsNum.XFControls.CheckBox.CheckedProperty, "Checked2");
            _checkBox3.SetBinding(AsNum.XFControls.CheckBox.CheckedProperty, "Checked3");

            _checkBox3.SetBinding(AsNum.XFControls.CheckBox.CheckChangedCmdProperty, "Checked3Command");
            _checkBox2.SetBinding(AsNum.XFControls.CheckBox.CheckChangedCmdProperty, "Checked2Command");
            _checkBox1.SetBinding(AsNum.XFControls.CheckBox.CheckChangedCmdProperty, "Checked1Command");

            // Both floor pickers take their item lists, selected index and enabled state from the
            // view model, which can lock either one.
            _currentFloor.SetBinding(Picker.ItemsSourceProperty, "CurrentFloor");
            _currentFloor.SetBinding(Picker.SelectedIndexProperty, "CurrentSelectedIndex");
            _currentFloor.SetBinding(VisualElement.IsEnabledProperty, "CurrentFloorEnabled");
            _totatlFloor.SetBinding(Picker.ItemsSourceProperty, "TotalFloor");
            _totatlFloor.SetBinding(Picker.SelectedIndexProperty, "TotalSelectedIndex");
            _totatlFloor.SetBinding(VisualElement.IsEnabledProperty, "TotalFloorEnabled");

            // The building picker binds only its items; its selection goes out through
            // _building_SelectedIndexChanged. The room picker also binds RoomIndex, so the view
            // model can set or reset the selected room.
            _building.SetBinding(Picker.ItemsSourceProperty, "BuildingList");
            _houseNumber.SetBinding(Picker.ItemsSourceProperty, "RoomList");
            _houseNumber.SetBinding(Picker.SelectedIndexProperty, "RoomIndex");

        }
    }
}
