/*
 * Builds a scrolling form for the basic details of a new property listing, with labels, numeric
 * entries and pickers bound by property name to a BaseInfoPageModel, and a bar below the scroll
 * area whose tap runs the model's NextCommand. The constructor calls InitControl to create the
 * controls, then SetBinding to bind them, then lays them out. Picker changes reach the model
 * through SelectedIndexChanged handlers that pass the new index to its Choose methods. The
 * delegate handler also shows or hides the number and expiry rows itself, and a tap on the expand
 * row toggles the top grid or the office grid, chosen by the model's ReleatyType.
 */
using System;
using FenviVex.Common;
using FenviVex.Control;
using FenviVex.PageModels.HouseSource.AddNewHouseSource;
using Xamarin.Forms;

namespace FenviVex.Pages.HouseSource.AddNewHouseSource
{
    public class BaseInfoPage : BaseContentPage
    {
        /// <summary>
        /// Row holding the fixed caption and the bound project name at the head of the form.
        /// </summary>
        StackLayout _projectNameLayout;
        Label _projectName;

        /// <summary>
        /// Returns null while BindingContext is unset or is some other type, so most handlers below
        /// check it before calling into the model.
        /// </summary>
        public BaseInfoPageModel ViewModel
        {
            get { return BindingContext as BaseInfoPageModel; }
        }


        Label _projectType;

        #region  房源信息第一部分

        /// <summary>
        /// Vertical container for the project name row, the top and office grids and the expand
        /// row; its left padding of 15 sets the indent for all of them.
        /// </summary>
        StackLayout _topLayout;
        StackLayout _clickLayout;
        Label _officeProjectType;
        Entry _area;
        Entry _salePrice;
        Entry _delegateNumber;
        Entry _rentPrice;

        Grid _topGrid;//顶部两个个

        /// <summary>
        /// These pickers are created in InitControl. SetBinding then binds their ItemsSource and
        /// SelectedItem to lists and selections on the view model.
        /// </summary>
        CustomPicker _delegatePicker;
        CustomPicker _decorationPicker;

        CustomPicker _nowStatuPicker;
        CustomPicker _officeType;
        CustomPicker _towardPicker;
        CustomPicker _realtyStatusPicker;
        CustomPicker _sourcePicker;
        Image _clickImage;//点展开修改已选内容联动的图片
        Label _cLickLable;//点击修改已选内容
        #endregion
        //房源信息第二部分
        Grid _centerGrid;
        /// <summary>
        /// Room, living and toilet counts. They have no change handlers, so their choices reach the
        /// model only through the SelectedIndex bindings.
        /// </summary>
        CustomPicker _roomPicker;
        CustomPicker _livingPicker;
        CustomPicker _toiletPicker;

        /// <summary>
        /// Holds the delegate number or key number row. It starts hidden and is shown by the
        /// delegate picker handler.
        /// </summary>
        StackLayout _nummberLayout;
        StackLayout _roomLivingLayout;
        StackLayout _bottomLayout;
        StackLayout _delegateLayout;



        /// <summary>
        /// Holds the expiry date row. It is shown only for the "限时独家" delegate choice.
        /// </summary>
        StackLayout _dateLayout;
        Label _numberLabel;

        /// <summary>
        /// Date control for the expiry row. It uses the yyyy-MM-dd format for display only.
        /// </summary>
        DatePaickerExtension _datePicker;
        #region 办公配置choose
        CustomPicker officePropertyPicker;
        #endregion
        /// <summary>
        /// Office version of the top grid, with the project type and a property picker. It replaces
        /// _topGrid when its visibility binding is true.
        /// </summary>
        Grid _officeGrid;
        public BaseInfoPage()
        {
            BackgroundColor = Color.White;
            // InitControl must run before SetBinding. SetBinding dereferences fields that
            // InitControl creates, so swapping the two calls would throw a NullReferenceException.
            InitControl();
            SetBinding();
            // The title text and its right margin are assigned before InitTitleLayout runs.
            TitleName = "基本信息";
           
            titleThickness = new Thickness(0, 0, 40, 0);
            InitTitleLayout();


            // Binds by expression to the view model's NextCommand. The tap is resolved against
            // whatever BindingContext the page has when it is tapped.
            var nextTap = new TapGestureRecognizer();
            nextTap.SetBinding<BaseInfoPageModel>(TapGestureRecognizer.CommandProperty, vm => vm.NextCommand);
            // Bottom bar that starts the next step. It is added after the ScrollView, outside it,
            // so it stays below the scrolling content.
            var rightTitleLayout = new StackLayout()
            {
                Children =
                {
                    new Label(){Text="录入业主信息",BackgroundColor=Color.Transparent,TextColor=Color.White,VerticalOptions=LayoutOptions.CenterAndExpand,HorizontalOptions=LayoutOptions.Center}
                },
                Spacing = 0,
                HeightRequest = 49,
                BackgroundColor = UIFactory.COLOR_PRIMARY_FONTSIZE,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.EndAndExpand,
                GestureRecognizers =
                {
                    nextTap
                }
            };


            // Starts empty; its text comes from the FooterLabel binding set just below.
            Label footerLabel = new Label()
            {
                Text = "",
                FontSize = 14,
                TextColor = UIFactory.COLOR_GRAY_FONTSIZE,
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(0, 20, 0, 0)

            };

            footerLabel.SetBinding(Label.TextProperty, "FooterLabel");

            // baseLayout comes from BaseContentPage and is placed first, above the scroll area.
            StackLayout baseStackLayout = new StackLayout()
            {
                Spacing = 0,
                Children =
                {
                    baseLayout
                }
            };

            // Stacks the sections in display order. The grey 10‑unit BoxViews separate the top
            // block, the area/price/room block and the status/delegate block.
            ScrollView sc = new ScrollView();
            sc.Content = new StackLayout()
            {
                Spacing = 0,
                Children =
                {
                    _topLayout,
                  new BoxView(){HeightRequest=10,HorizontalOptions=LayoutOptions.FillAndExpand,BackgroundColor=UIFactory.COLOR_GRAY_FONTSIZE},
                   _centerGrid,
                  _roomLivingLayout,
                  new BoxView(){HeightRequest=10,HorizontalOptions=LayoutOptions.FillAndExpand,BackgroundColor=UIFactory.COLOR_GRAY_FONTSIZE},
                  _bottomLayout,
                  _delegateLayout,
                    footerLabel,
                }
            };
            // The scroll area is added before the bar, so the bar sits underneath it within the
            // page.
            baseStackLayout.Children.Add(sc);
            baseStackLayout.Children.Add(rightTitleLayout);
            this.Content = baseStackLayout;
        }

        private void InitControl()
        {
            // Left padding only: rows inside this layout supply their own right spacing through
            // the third grid column of width 15.
            _topLayout = new StackLayout() { Padding = new Thickness(15, 0, 0, 0) };
            _projectNameLayout = new StackLayout() { HeightRequest = 45, Orientation = StackOrientation.Horizontal };
            _projectName = new Label() { FontSize = 14, TextColor = UIFactory.COLOR_BLACK_FONTSIZE, VerticalOptions = LayoutOptions.CenterAndExpand };
            _projectNameLayout.Children.Add(UIFactory.CreateLabel("楼盘"));
            _projectNameLayout.Children.Add(_projectName);
            _topLayout.Children.Add(_projectNameLayout);
            _topLayout.Children.Add(UIFactory.CreateHorLine());
            _projectType = new Label() { FontSize = 14, TextColor = UIFactory.COLOR_BLACK_FONTSIZE, VerticalOptions = LayoutOptions.CenterAndExpand };
            // Three columns: a caption sized to its content, a star column that takes the
            // remaining width for the value, and a fixed 15 right margin. The grid starts hidden
            // and is shown through the TopVisible binding or a tap on the expand row.
            _topGrid = new Grid() { RowSpacing = 0, ColumnDefinitions = new ColumnDefinitionCollection { new ColumnDefinition { Width = GridLength.Auto }, new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) }, new ColumnDefinition { Width = 15 } }, IsVisible = false };
            // Builds six rows that alternate between 45 high for content and Auto for a separator.
            // Even indexes 0, 2 and 4 get height 45, and odd indexes 1, 3 and 5 hold the lines.
            for (int i = 0; i < 6; i++)
            {
                if (i % 2 == 0)
                {
                    _topGrid.RowDefinitions.Add(new RowDefinition { Height = 45 });
                }
                else
                {
                    _topGrid.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
                }
            }
            // rowIndex walks the six rows: 0 is the project type, 1 a line, 2 decoration, 3 a
            // line, 4 toward or property, 5 a line.
            int rowIndex = 0;
            _topGrid.Children.Add(_projectType, 0, rowIndex);
            rowIndex++;
            // Separators span columns 0 to 3, which is the full width including the 15 margin
            // column.
            _topGrid.Children.Add(UIFactory.CreateHorLine(), 0, 3, rowIndex, rowIndex + 1);
            rowIndex++;
            Label decorationLabel = UIFactory.CreateLabel("装修");
            // The caption text set on creation is replaced by the DecorationOrShopTradeLabel
            // binding once the context supplies it.
            decorationLabel.SetBinding(Label.TextProperty, "DecorationOrShopTradeLabel");
            _topGrid.Children.Add(decorationLabel, 0, rowIndex);
            // SelectedIndex 0 is set before any items exist. The real selection comes from the
            // SelectedItem binding in SetBinding.
            _decorationPicker = new CustomPicker() { FontSize = 14, WidthRequest = 80, TextColor = UIFactory.COLOR_BLACK_FONTSIZE, VerticalOptions = LayoutOptions.CenterAndExpand, SelectedIndex = 0 };
            _decorationPicker.SelectedIndexChanged += _decorationPicker_SelectedIndexChanged;
            _topGrid.Children.Add(new StackLayout
            {
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    _decorationPicker,
                    new Image()
                {
                    Source="nextPage.png", VerticalOptions=LayoutOptions.CenterAndExpand
                }
                }
            }, 1, rowIndex);
            rowIndex++;
            _topGrid.Children.Add(UIFactory.CreateHorLine(), 0, 3, rowIndex, rowIndex + 1);
            rowIndex++;
            Label TowardOrPeopertyLabel = UIFactory.CreateLabel("装修");
            // Starts with the same caption text as the decoration row. The TowardOrPeopertyLabel
            // binding then supplies the text actually shown.
            TowardOrPeopertyLabel.SetBinding(Label.TextProperty, "TowardOrPeopertyLabel");
            _topGrid.Children.Add(TowardOrPeopertyLabel, 0, rowIndex);
            _towardPicker = new CustomPicker() { FontSize = 14, WidthRequest = 80, TextColor = UIFactory.COLOR_BLACK_FONTSIZE, VerticalOptions = LayoutOptions.CenterAndExpand, SelectedIndex = 0 };
            _towardPicker.SelectedIndexChanged += _towardPicker_SelectedIndexChanged;
            _topGrid.Children.Add(new StackLayout
            {
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Orientation = StackOrientation.Horizontal,
                Children = {
                    _towardPicker,
                    new Image()
                    {
                        Source = "nextPage.png",
                        VerticalOptions = LayoutOptions.CenterAndExpand,
                    }}
            }, 1, rowIndex);
            rowIndex++;
            _topGrid.Children.Add(UIFactory.CreateHorLine(), 0, 3, rowIndex, rowIndex + 1);
            // Same three-column shape as _topGrid, but with three rows: project type at 0, a line
            // at 1 and the property picker at 2.
            _officeGrid = new Grid() { RowSpacing = 0, ColumnDefinitions = new ColumnDefinitionCollection { new ColumnDefinition { Width = GridLength.Auto }, new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) }, new ColumnDefinition { Width = 15 } }, IsVisible = false, RowDefinitions = { new RowDefinition { Height = 45 }, new RowDefinition { Height = GridLength.Auto }, new RowDefinition { Height = 45 } } };
            #region 办公基本信息
            _officeProjectType = new Label() { FontSize = 14, TextColor = UIFactory.COLOR_BLACK_FONTSIZE, VerticalOptions = LayoutOptions.CenterAndExpand };
            _officeGrid.Children.Add(_officeProjectType, 0, 0);
            _officeGrid.Children.Add(UIFactory.CreateHorLine(), 0, 3, 1, 2);
            Label officePropertyLabel = UIFactory.CreateLabel("产权");
            _officeGrid.Children.Add(officePropertyLabel, 0, 2);
            officePropertyPicker = new CustomPicker() { FontSize = 14, WidthRequest = 80, TextColor = UIFactory.COLOR_BLACK_FONTSIZE, VerticalOptions = LayoutOptions.CenterAndExpand, SelectedIndex = 0 };
            officePropertyPicker.SelectedIndexChanged += OfficePropertyPicker_SelectedIndexChanged;
            _officeGrid.Children.Add(new StackLayout
            {
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Orientation = StackOrientation.Horizontal,
                Children = {
                    officePropertyPicker,
                    new Image()
                    {
                        Source = "nextPage.png",
                        VerticalOptions = LayoutOptions.CenterAndExpand,
                    }}
            }, 1, 2);
            #endregion
            // Both grids sit in one zero-spacing stack. Their visibility bindings decide which one
            // takes space.
            StackLayout l = new StackLayout { Children = { _topGrid, _officeGrid }, Spacing = 0 };
            _topGrid.SetBinding(Grid.IsVisibleProperty, "TopVisible");
            _officeGrid.SetBinding(Grid.IsVisibleProperty, "OfficeTopVisible");
            _topLayout.Children.Add(l);
            // Its text is rewritten by Click_Tapped from the arrow rotation after each tap.
            _cLickLable = new Label() { Text = "展开修改已选内容", FontSize = 11, TextColor = UIFactory.COLOR_GRAY_FONTSIZE, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.CenterAndExpand };
            // The arrow image rotated 90 points down while the section is collapsed. Click_Tapped
            // turns it to 270 when expanded.
            _clickImage = new Image()
            {
                Source = "nextPage.png",
                Rotation = 90,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            _clickLayout = new StackLayout()
            {
                HeightRequest = 30,
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Children =
                {

                    _clickImage,
                    _cLickLable
                }
            };
            // A tap anywhere in the row, on the image or the text, runs Click_Tapped.
            TapGestureRecognizer tpc = new TapGestureRecognizer();
            _clickLayout.GestureRecognizers.Add(tpc);
            tpc.Tapped += Click_Tapped;



            _topLayout.Children.Add(_clickLayout);


            // Four rows: area at 0 (height 45), a line at 1, the sale and rent price stack at 2,
            // and a closing line at 3.
            _centerGrid = new Grid() { Padding = new Thickness(15, 0, 0, 0), RowSpacing = 0, ColumnDefinitions = new ColumnDefinitionCollection { new ColumnDefinition { Width = GridLength.Auto }, new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) } }, RowDefinitions = { new RowDefinition { Height = 45 }, new RowDefinition { Height = GridLength.Auto }, new RowDefinition { Height = GridLength.Auto }, new RowDefinition { Height = GridLength.Auto } } };
            _area = new Entry() { Keyboard = Keyboard.Numeric, WidthRequest = 115, FontSize = 14, TextColor = UIFactory.COLOR_BLACK_FONTSIZE, VerticalOptions = LayoutOptions.CenterAndExpand };
            // Text edits go to EventArgsUtils together with the current view model, which may be
            // null, and the entry itself.
            _area.TextChanged += (sender, e)=>EventArgsUtils.AreaTextChange(ViewModel, _area, e);
            _centerGrid.Children.Add(UIFactory.CreateLabel("面积"), 0, 0);
            _centerGrid.Children.Add(new StackLayout { Orientation = StackOrientation.Horizontal, Children = { _area, new Label { FontSize = 14, TextColor = UIFactory.COLOR_BLACK_FONTSIZE, VerticalOptions = LayoutOptions.CenterAndExpand, Text = "m²" } } }, 1, 0);
            _centerGrid.Children.Add(UIFactory.CreateHorLine(), 0, 2, 1, 2);
            _salePrice = new Entry() { Keyboard = Keyboard.Numeric, WidthRequest = 115, FontSize = 14, TextColor = UIFactory.COLOR_BLACK_FONTSIZE, VerticalOptions = LayoutOptions.CenterAndExpand };
            // Sale and rent prices share the same helper. The entry passed in tells it which field
            // changed.
            _salePrice.TextChanged += (sender, e)=> EventArgsUtils.PriceTextChange(ViewModel, _salePrice, e);
            Grid saleGrid = new Grid() { RowSpacing = 0, ColumnDefinitions = new ColumnDefinitionCollection { new ColumnDefinition { Width = GridLength.Auto }, new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) } }, RowDefinitions = { new RowDefinition { Height = 45 } } };
            saleGrid.Children.Add(UIFactory.CreateLabel("价格"), 0, 0);
            saleGrid.Children.Add(new StackLayout { Orientation = StackOrientation.Horizontal, Children = { _salePrice, new Label { FontSize = 14, TextColor = UIFactory.COLOR_BLACK_FONTSIZE, VerticalOptions = LayoutOptions.CenterAndExpand, Text = "万" } } }, 1, 0);
            _rentPrice = new Entry() { Keyboard = Keyboard.Numeric, WidthRequest = 115, FontSize = 14, TextColor = UIFactory.COLOR_BLACK_FONTSIZE, VerticalOptions = LayoutOptions.CenterAndExpand };
            _rentPrice.TextChanged += (sender, e) => EventArgsUtils.PriceTextChange(ViewModel, _rentPrice, e);
            Grid rentGrid = new Grid() { RowSpacing = 0, ColumnDefinitions = new ColumnDefinitionCollection { new ColumnDefinition { Width = GridLength.Auto }, new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) } }, RowDefinitions = { new RowDefinition { Height = 45 } } };
            rentGrid.Children.Add(UIFactory.CreateLabel("租价"), 0, 0);
            rentGrid.Children.Add(new StackLayout { Orientation = StackOrientation.Horizontal, Children = { _rentPrice, new Label { FontSize = 14, TextColor = UIFactory.COLOR_BLACK_FONTSIZE, VerticalOptions = LayoutOptions.CenterAndExpand, Text = "元/月" } } }, 1, 0);
            // The line between the sale and rent rows has its own visibility binding, LineVisible,
            // so it can be hidden apart from the two price rows.
            var priceLine = UIFactory.CreateHorLine();
            priceLine.SetBinding(IsVisibleProperty, "LineVisible");
            saleGrid.SetBinding(IsVisibleProperty, "SalePriceVisible");
            rentGrid.SetBinding(IsVisibleProperty, "RentPriceVisible");
            // The stack spans both columns of row 2. If both price grids are hidden, it collapses
            // and the row's Auto height goes to nothing.
            _centerGrid.Children.Add(new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Children = {
                    saleGrid,priceLine,rentGrid
                }
            }, 0, 2, 2, 3);
            _centerGrid.Children.Add(UIFactory.CreateHorLine(), 0, 2, 3, 4);
            // SelectedIndex -1 means no count is chosen at start. The RoomIndex, LivingIndex and
            // ToiletIndex bindings set the real values.
            _roomPicker = new CustomPicker() { FontSize = 14, WidthRequest = 50, TextColor = UIFactory.COLOR_BLACK_FONTSIZE, VerticalOptions = LayoutOptions.CenterAndExpand, SelectedIndex = -1 };

            _livingPicker = new CustomPicker() { FontSize = 14, WidthRequest = 50, TextColor = UIFactory.COLOR_BLACK_FONTSIZE, VerticalOptions = LayoutOptions.CenterAndExpand, SelectedIndex = -1 };

            _toiletPicker = new CustomPicker() { FontSize = 14, WidthRequest = 50, TextColor = UIFactory.COLOR_BLACK_FONTSIZE, VerticalOptions = LayoutOptions.CenterAndExpand, SelectedIndex = -1 };
            var houseTypeLabel = UIFactory.CreateLabel("户型");
            houseTypeLabel.Margin = new Thickness(15, 0, 0, 0);
            // Room count, living count and toilet count pickers each sit before their unit label
            // in one horizontal row.
            _roomLivingLayout = new StackLayout { HeightRequest = 45, Orientation = StackOrientation.Horizontal, Children = { houseTypeLabel, _roomPicker, new Label { FontSize = 14, TextColor = UIFactory.COLOR_BLACK_FONTSIZE, VerticalOptions = LayoutOptions.CenterAndExpand, Text = "室" }, _livingPicker, new Label { FontSize = 14, TextColor = UIFactory.COLOR_BLACK_FONTSIZE, VerticalOptions = LayoutOptions.CenterAndExpand, Text = "厅" }, _toiletPicker, new Label { FontSize = 14, TextColor = UIFactory.COLOR_BLACK_FONTSIZE, VerticalOptions = LayoutOptions.CenterAndExpand, Text = "卫" } } };

            _roomLivingLayout.SetBinding(StackLayout.IsVisibleProperty, "RoomLivingVisible");
            _bottomLayout = new StackLayout { Spacing = 0 };
            _realtyStatusPicker = new CustomPicker() { FontSize = 14, WidthRequest = 80, TextColor = UIFactory.COLOR_BLACK_FONTSIZE, VerticalOptions = LayoutOptions.CenterAndExpand, SelectedIndex = 0 };
            _realtyStatusPicker.SelectedIndexChanged += _realtyStatusPicker_SelectedIndexChanged;
            // Each bottom row has a 45-high caption on the left and a picker with an arrow pushed
            // right by EndAndExpand. Padding 15 on both sides keeps it aligned with the grids
            // above.
            _bottomLayout.Children.Add(new StackLayout { HeightRequest = 45, Orientation = StackOrientation.Horizontal, Spacing = 0, Padding = new Thickness(15, 0, 15, 0), Children = { UIFactory.CreateLabel("状态"), new StackLayout { HorizontalOptions = LayoutOptions.EndAndExpand, Orientation = StackOrientation.Horizontal, Children = { _realtyStatusPicker, new Image() { Source = "nextPage.png", VerticalOptions = LayoutOptions.CenterAndExpand } } } } });
            _bottomLayout.Children.Add(UIFactory.CreateHorLine());
            _nowStatuPicker = new CustomPicker() { FontSize = 14, WidthRequest = 80, TextColor = UIFactory.COLOR_BLACK_FONTSIZE, VerticalOptions = LayoutOptions.CenterAndExpand };
            _nowStatuPicker.SelectedIndexChanged += _nowStatuPicker_SelectedIndexChanged;
            var nowStatuStackLayout = new StackLayout { HeightRequest = 45, Orientation = StackOrientation.Horizontal, Spacing = 0, Padding = new Thickness(15, 0, 15, 0), Children = { UIFactory.CreateLabel("现状"), new StackLayout { HorizontalOptions = LayoutOptions.EndAndExpand, Orientation = StackOrientation.Horizontal, Children = { _nowStatuPicker, new Image() { Source = "nextPage.png", VerticalOptions = LayoutOptions.CenterAndExpand } } } } };
            // The row and its separator are bound to the same NowStatuVisible path, so both hide
            // and show together.
            nowStatuStackLayout.SetBinding(StackLayout.IsVisibleProperty, "NowStatuVisible");
            _bottomLayout.Children.Add(nowStatuStackLayout);
            var nowStatuLine = UIFactory.CreateHorLine();
            nowStatuLine.SetBinding(IsVisibleProperty, "NowStatuVisible");
            _bottomLayout.Children.Add(nowStatuLine);
            _officeType = new CustomPicker { FontSize = 14, WidthRequest = 80, TextColor = UIFactory.COLOR_BLACK_FONTSIZE, VerticalOptions = LayoutOptions.CenterAndExpand };
            _officeType.SelectedIndexChanged += _officeType_SelectedIndexChanged;
            var officeType = new StackLayout { HeightRequest = 45, Orientation = StackOrientation.Horizontal, Spacing = 0, Padding = new Thickness(15, 0, 15, 0), Children = { UIFactory.CreateLabel("类型"), new StackLayout { HorizontalOptions = LayoutOptions.EndAndExpand, Orientation = StackOrientation.Horizontal, Children = { _officeType, new Image() { Source = "nextPage.png", VerticalOptions = LayoutOptions.CenterAndExpand } } } } };
            // The path is lowercase as written. Binding paths must match the view model property
            // name exactly, including case, or the row keeps its default visibility.
            officeType.SetBinding(StackLayout.IsVisibleProperty, "officeTypeVisible");
            _bottomLayout.Children.Add(officeType);
            var officeTypeLine = UIFactory.CreateHorLine();
            officeTypeLine.SetBinding(IsVisibleProperty, "officeTypeVisible");
            _bottomLayout.Children.Add(officeTypeLine);
            _sourcePicker = new CustomPicker() { FontSize = 14, WidthRequest = 80, TextColor = UIFactory.COLOR_BLACK_FONTSIZE, VerticalOptions = LayoutOptions.CenterAndExpand, SelectedIndex = 0 };
            _sourcePicker.SelectedIndexChanged += _sourcePicker_SelectedIndexChanged;
            _bottomLayout.Children.Add(new StackLayout { HeightRequest = 45, Orientation = StackOrientation.Horizontal, Spacing = 0, Padding = new Thickness(15, 0, 15, 0), Children = { UIFactory.CreateLabel("来源"), new StackLayout { HorizontalOptions = LayoutOptions.EndAndExpand, Orientation = StackOrientation.Horizontal, Children = { _sourcePicker, new Image() { Source = "nextPage.png", VerticalOptions = LayoutOptions.CenterAndExpand } } } } });
            _bottomLayout.Children.Add(UIFactory.CreateHorLine());
            _delegatePicker = new CustomPicker() { FontSize = 14, WidthRequest = 80, TextColor = UIFactory.COLOR_BLACK_FONTSIZE, VerticalOptions = LayoutOptions.CenterAndExpand, SelectedIndex = 0 };
            _delegatePicker.SelectedIndexChanged += _delegatePicker_SelectedIndexChanged;
            _bottomLayout.Children.Add(new StackLayout { HeightRequest = 45, Orientation = StackOrientation.Horizontal, Spacing = 0, Padding = new Thickness(15, 0, 15, 0), Children = { UIFactory.CreateLabel("委托"), new StackLayout { HorizontalOptions = LayoutOptions.EndAndExpand, Orientation = StackOrientation.Horizontal, Children = { _delegatePicker, new Image() { Source = "nextPage.png", VerticalOptions = LayoutOptions.CenterAndExpand } } } } });
            _bottomLayout.Children.Add(UIFactory.CreateHorLine());
            // Left padding only. The date row below adds its own right padding of 15 to match the
            // other rows.
            _delegateLayout = new StackLayout() { Padding = new Thickness(15, 0, 0, 0) };
            _nummberLayout = new StackLayout() { IsVisible = false };//编号
            _delegateNumber = new Entry() { WidthRequest = 155, FontSize = 14, VerticalOptions = LayoutOptions.CenterAndExpand };
            // Default caption. The delegate handler switches it to "钥匙编号" for key delegations and
            // back to "委托编号" for the three standard choices.
            _numberLabel = UIFactory.CreateLabel("委托编号");
            _nummberLayout.Children.Add(new StackLayout()
            {
                HeightRequest = 45,
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    _numberLabel,
                    _delegateNumber
                }
            });

            _nummberLayout.Children.Add(UIFactory.CreateHorLine());


            _dateLayout = new StackLayout { IsVisible = false };


            // Format affects only what the control displays. _datePicker_DateSelected stores the
            // date in its own text form.
            _datePicker = new DatePaickerExtension
            {
                TextColor = Color.FromHex("#333333"),
                Format = "yyyy-MM-dd",
                FontSize = 14,
                HorizontalOptions = LayoutOptions.EndAndExpand
            };
            _datePicker.DateSelected += _datePicker_DateSelected;

            _dateLayout.Children.Add(new StackLayout { Spacing = 0, Padding = new Thickness(0, 0, 15, 0), HeightRequest = 45, Orientation = StackOrientation.Horizontal, Children = { UIFactory.CreateLabel("限时到期"), new StackLayout { HorizontalOptions = LayoutOptions.EndAndExpand, Orientation = StackOrientation.Horizontal, Children = { _datePicker, new Image() { Source = "nextPage.png", VerticalOptions = LayoutOptions.CenterAndExpand } } } } });
            _dateLayout.Children.Add(UIFactory.CreateHorLine());

            // The number row comes first, then the date row. For "限时独家" both rows are shown in
            // this order.
            _delegateLayout.Children.Add(_nummberLayout);
            _delegateLayout.Children.Add(_dateLayout);
        }

        /// <summary>
        /// Forwards the office property index to the model. Like the other pickers, it does nothing
        /// if the page has no BaseInfoPageModel context.
        /// </summary>
        private void OfficePropertyPicker_SelectedIndexChanged(object sender, EventArgs e)
        {
            Picker pPicker = sender as Picker;
            if (ViewModel != null)
            {
                ViewModel.ChooseOfficePropertyType(pPicker.SelectedIndex);
            }
        }

        /// <summary>
        /// Forwards the office type index, including -1 when nothing is selected, because only the
        /// null context is checked.
        /// </summary>
        void _officeType_SelectedIndexChanged(object sender, EventArgs e)
        {
            Picker pPicker = sender as Picker;

            if (ViewModel != null)
            {

                ViewModel.ChooseOfficeType(pPicker.SelectedIndex);

            }
        }

        /// <summary>
        /// Converts the picked date with DateTime.ToString(), giving the culture's default date and
        /// time text rather than the yyyy-MM-dd shown on screen. ViewModel is used without a null
        /// check, so the context must already be a BaseInfoPageModel.
        /// </summary>
        void _datePicker_DateSelected(object sender, DateChangedEventArgs e)
        {
            ViewModel.Date = e.NewDate.ToString();

        }

        /// <summary>
        /// Passes the current-status index straight to ChooseNowStatu. The method also runs when a
        /// binding changes the selection, not only when the user does.
        /// </summary>
        void _nowStatuPicker_SelectedIndexChanged(object sender, EventArgs e)
        {
            Picker pPicker = sender as Picker;

            if (ViewModel != null)
            {
                ViewModel.ChooseNowStatu(pPicker.SelectedIndex);
            }

        }

        /// <summary>
        /// Passes the source index to ChooseSource; there is no check against -1.
        /// </summary>
        void _sourcePicker_SelectedIndexChanged(object sender, EventArgs e)
        {
            Picker pPicker = sender as Picker;

            if (ViewModel != null)
            {
                ViewModel.ChooseSource(pPicker.SelectedIndex);
            }

        }

        /// <summary>
        /// Passes the realty status index to ChooseStatu.
        /// </summary>
        void _realtyStatusPicker_SelectedIndexChanged(object sender, EventArgs e)
        {
            Picker pPicker = sender as Picker;

            if (ViewModel != null)
            {
                ViewModel.ChooseStatu(pPicker.SelectedIndex);

            }

        }

        /// <summary>
        /// Passes the toward or property index to Choosetoward; which of the two it means depends
        /// on the list bound through TowardOrPropertyList.
        /// </summary>
        void _towardPicker_SelectedIndexChanged(object sender, EventArgs e)
        {
            Picker pPicker = sender as Picker;

            if (ViewModel != null)
            {
                ViewModel.Choosetoward(pPicker.SelectedIndex);

            }

        }

        /// <summary>
        /// Passes the decoration or shop trade index to ChooseDecoration.
        /// </summary>
        void _decorationPicker_SelectedIndexChanged(object sender, EventArgs e)
        {
            Picker pPicker = sender as Picker;

            if (ViewModel != null)
            {
                ViewModel.ChooseDecoration(pPicker.SelectedIndex);

            }

        }

        /// <summary>
        /// Sets which delegate-specific rows are visible from the exact text of the chosen item,
        /// then tells the model both the index and the text. An index of -1 returns early, so
        /// neither the layout nor the model changes when the selection is cleared.
        /// </summary>
        void _delegatePicker_SelectedIndexChanged(object sender, EventArgs e)
        {
            Picker pPicker = sender as Picker;
            if (pPicker.SelectedIndex != -1)
            {
                var dStr = pPicker.SelectedItem.ToString();
                // Items must match these strings exactly. Any other text falls through to the last
                // branch and hides both rows, so renaming an entry in DelegateList changes which
                // rows appear.
                if (dStr == "独家委托" || dStr == "业主委托" || dStr == "租赁代理")
                {
                    _nummberLayout.IsVisible = true;
                    _dateLayout.IsVisible = false;
                    _numberLabel.Text = "委托编号";
                }
                else if (dStr == "限时独家")
                {
                    _nummberLayout.IsVisible = true;
                    _dateLayout.IsVisible = true;
                }
                else if (dStr == "钥匙委托")
                {
                    _nummberLayout.IsVisible = true;
                    _dateLayout.IsVisible = false;
                    _numberLabel.Text = "钥匙编号";
                }
                else
                {
                    _nummberLayout.IsVisible = false;
                    _dateLayout.IsVisible = false;
                }
                // Runs after the visibility changes, so the layout is updated even when there is
                // no model to notify.
                if (ViewModel != null)
                {
                    ViewModel.ChooseDelegate(pPicker.SelectedIndex, dStr);
                }
            }
        }

        /// <summary>
        /// Flips the visibility of one grid and rotates the arrow to match. ViewModel is
        /// dereferenced without a check, so a tap before a BaseInfoPageModel context is set would
        /// throw.
        /// </summary>
        void Click_Tapped(object sender, EventArgs e)
        {
            // ReleatyType 1203 chooses the office grid; every other value toggles the general top
            // grid.
            if (ViewModel.ReleatyType == 1203)
            {
              
                _officeGrid.IsVisible = !_officeGrid.IsVisible;
                // For example, a hidden grid (arrow at 90) becomes visible on tap, and the arrow
                // turns to 270; a second tap hides it and sets 90 again.
                _clickImage.Rotation = _officeGrid.IsVisible ? 270 : 90;
            }
            else
            {
                _topGrid.IsVisible = !_topGrid.IsVisible;
                _clickImage.Rotation = _topGrid.IsVisible ? 270 : 90;
            }

            // The caption is derived from the arrow rotation rather than from either grid, so it
            // stays correct whichever grid was toggled.
            _cLickLable.Text = _clickImage.Rotation == 270 ? "收回修改已选内容" : "展开修改已选内容";

        }

        /// <summary>
        /// All paths are plain strings resolved by name on the BindingContext. A misspelt path
        /// fails silently and leaves the control at its default.
        /// </summary>
        private void SetBinding()
        {
            _projectName.SetBinding(Label.TextProperty, "ProjectName");
            _projectType.SetBinding(Label.TextProperty, "ProjectType");
            // Both project type labels bind to the same property, so the same text appears whether
            // the top grid or the office grid is shown.
            _officeProjectType.SetBinding(Label.TextProperty, "ProjectType");
            _area.SetBinding(Entry.TextProperty, "Area");
            _area.SetBinding(Entry.IsEnabledProperty, "AreaEnabled");
            _salePrice.SetBinding(Entry.TextProperty, "SalePrice");
            _rentPrice.SetBinding(Entry.TextProperty, "RentPrice");
            // Each picker binds ItemsSource before SelectedItem. A selected item can only map to
            // an index if it is found among the bound items.
            _delegatePicker.SetBinding(Picker.ItemsSourceProperty, "DelegateList");
            _delegatePicker.SetBinding(Picker.SelectedItemProperty, "DelegateSelected");

            _decorationPicker.SetBinding(Picker.ItemsSourceProperty, "CustomerList");
            _decorationPicker.SetBinding(Picker.SelectedItemProperty, "CustomeSelected");


            _towardPicker.SetBinding(Picker.ItemsSourceProperty, "TowardOrPropertyList");
            _towardPicker.SetBinding(Picker.SelectedItemProperty, "TowardOrPropertySelected");


            _realtyStatusPicker.SetBinding(Picker.ItemsSourceProperty, "RealtyStatusList");
            _realtyStatusPicker.SetBinding(Picker.SelectedItemProperty, "RealtyStatusSelected");

            _sourcePicker.SetBinding(Picker.ItemsSourceProperty, "SourceList");
            _sourcePicker.SetBinding(Picker.SelectedItemProperty, "SourceSelected");

            // The delegate number entry is bound the same way whichever caption the delegate
            // handler has set.
            _delegateNumber.SetBinding(Entry.TextProperty, "DelegateNumber");
            _nowStatuPicker.SetBinding(Picker.ItemsSourceProperty, "NowStatuList");
            _nowStatuPicker.SetBinding(Picker.SelectedItemProperty, "StatuSelected");
            officePropertyPicker.SetBinding(Picker.ItemsSourceProperty, "OfficePropertyTypeList");
            officePropertyPicker.SetBinding(Picker.SelectedItemProperty, "OfficePropertySelected");
            _officeType.SetBinding(Picker.ItemsSourceProperty, "OfficeTypeList");
            _officeType.SetBinding(Picker.SelectedItemProperty, "OfficeTypeSelected");

            _roomPicker.SetBinding(Picker.ItemsSourceProperty, "RoomList");
            // Each of the three count pickers has its own enabled flag, so the model can lock
            // room, living and toilet counts separately.
            _roomPicker.SetBinding(Picker.IsEnabledProperty, "RoomEnabled");
            _livingPicker.SetBinding(Picker.ItemsSourceProperty, "LivingList");
            _livingPicker.SetBinding(Picker.IsEnabledProperty, "LivingEnabled");
            _toiletPicker.SetBinding(Picker.ItemsSourceProperty, "ToiletList");
            _toiletPicker.SetBinding(Picker.IsEnabledProperty, "ToiletEnabled");
            // Indexes are bound after every ItemsSource binding. The index refers to a position in
            // the list bound above.
            _roomPicker.SetBinding(Picker.SelectedIndexProperty, "RoomIndex");
            _livingPicker.SetBinding(Picker.SelectedIndexProperty, "LivingIndex");
            _toiletPicker.SetBinding(Picker.SelectedIndexProperty, "ToiletIndex");
        }
    }
}
