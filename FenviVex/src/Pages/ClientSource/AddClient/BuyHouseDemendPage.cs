/*
 * Builds the buy-house requirement form page entirely in code and binds every control by property
 * name to a BuyHouseDemendPageModel set as BindingContext. The constructor sets the title, calls
 * InitControl to create the controls, calls SetBinding to wire them, then stacks the title area, a
 * scrolling form, a hidden two-list selection panel and a save bar. The two ListView tap handlers
 * keep a low/high pair of PivotItemModel lists consistent. They edit IsSelected and SelectedColor
 * on the view model's LeftList and RightList, and CustomerCell shows those colours. Commands,
 * visibility flags and label texts all come from the view model.
 */
using System.Linq;
using CarouselView.FormsPlugin.Abstractions;
using Xamarin.Forms;
using FenviVex.Common;
using FenviVex.Models;
using RoundedBoxView.Forms.Plugin.Abstractions;
using FenviVex.Control;
using FFImageLoading.Forms;
using AsNum.XFControls;
using CheckBox = AsNum.XFControls.CheckBox;
using FenviVex.PageModels.ClientSource.AddClient;

namespace FenviVex.Pages.ClientSource.AddClient
{
	public class BuyHouseDemendPage :BaseContentPage
	{
		#region 控件声明

		/// <summary>
		/// Outer form grid, created in InitControl with five auto rows and wrapped in the
		/// ScrollView that the constructor builds.
		/// </summary>
		Grid _pageGrid;

		/// <summary>
		/// Checked state and change command are bound in InitControl, so whether the two boxes act
		/// as a pair is up to the view model.
		/// </summary>
		CheckBox _buyCheck;

		CheckBox _rentalCheck;

		/// <summary>
		/// The area and price entries are created in InitControl and bound in SetBinding, so
		/// SetBinding would hit null fields if it ran first.
		/// </summary>
		Entry _areaLow;

		Entry _areaHigh;

		Entry _priceLow;

		Entry _priceHigh;

		/// <summary>
		/// Each picker's ItemsSource and SelectedIndex are bound to a matching pair of view model
		/// properties, for example Decoration and DecorationIndex.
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

		#endregion

		#region 初始化

		/// <summary>
		/// Controls are built before anything binds to them, and the page content is assembled only
		/// after both steps.
		/// </summary>
		public BuyHouseDemendPage()
		{
			this.BackgroundColor = Color.White;
			this.TitleName= "购房需求";
			this.titleThickness = new Thickness(0, 0, 40, 0);
			// InitControl must run before SetBinding because SetBinding reads the picker and entry
			// fields that InitControl assigns.
			this.InitTitleLayout();
			this.InitControl();
			this.SetBinding();

			//底部工具条
			var bottonBar = new StackLayout()
			{
				BackgroundColor = UIFactory.COLOR_PRIMARY_FONTSIZE,
				HeightRequest = 49,
				VerticalOptions = LayoutOptions.EndAndExpand,
				Children = {
				   new Label(){Text="完成",VerticalOptions = LayoutOptions.CenterAndExpand,HorizontalOptions = LayoutOptions.CenterAndExpand,TextColor= Color.White,FontSize = 18}
				},
			};
			// The whole 49-high bar is the tap target, and tapping it runs the view model's
			// SaveCommand; the bar has no button of its own.
			var saveGesture = new TapGestureRecognizer();
			saveGesture.SetBinding(TapGestureRecognizer.CommandProperty, "SaveCommand");
			bottonBar.GestureRecognizers.Add(saveGesture);

			// The left list holds the low value of a range and is bound to LeftList; each row is a
			// CustomerCell, and taps go to LeftList_ItemTapped.
			var PopListView = UIFactory.BuildListView();
			PopListView.IsPullToRefreshEnabled = false;
			PopListView.ItemTapped += LeftList_ItemTapped;
			PopListView.ItemTemplate = new DataTemplate(typeof(CustomerCell));
			PopListView.SetBinding(ItemsView<Cell>.ItemsSourceProperty, "LeftList");

			// The right list holds the high value and is bound to RightList; taps go to
			// RightList_ItemTapped, which checks them against the left selection.
			var PopLetters = UIFactory.BuildListView();
			PopLetters.ItemTemplate = new DataTemplate(typeof(CustomerCell));
			PopLetters.IsPullToRefreshEnabled = false;
			PopLetters.ItemTapped += RightList_ItemTapped;
			PopLetters.SetBinding(ItemsView<Cell>.ItemsSourceProperty, "RightList");

			var okButton = new Button
			{
				BackgroundColor = Color.Transparent,
				Text = "确定",
				HorizontalOptions = LayoutOptions.EndAndExpand,
				Margin = new Thickness(0, 0, 15, 0)
			};
			var cancelButton = new Button
			{
				BackgroundColor = Color.Transparent,
				Text = "取消",
				HorizontalOptions = LayoutOptions.StartAndExpand,
				Margin = new Thickness(15, 0, 0, 0)
			};
			// OK and Cancel only forward to commands on the view model; closing the panel depends
			// on those commands changing SelectedVisible.
			okButton.SetBinding(Button.CommandProperty, "OKCommand");
			cancelButton.SetBinding(Button.CommandProperty, "CancelCommand");


			var tiplabel = new Label
			{
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				TextColor = Color.FromHex("#afafaf"),
				FontSize = 14,
				VerticalOptions = LayoutOptions.CenterAndExpand
			};

			// The text between Cancel and OK comes from the Tiplabel property.
			tiplabel.SetBinding(Label.TextProperty, "Tiplabel");
			var bottomLayout = new StackLayout
			{
				Spacing = 0,
				VerticalOptions = LayoutOptions.EndAndExpand,
				HeightRequest = 200,
				Children = {
					new StackLayout()
					{
						Orientation=StackOrientation.Horizontal,
						Children = {
							cancelButton,
							tiplabel,
							okButton,
						}
					},
					new StackLayout()
					{
						Orientation=StackOrientation.Horizontal,
						Children = {
							PopListView,
							PopLetters,
						}
					}
				}
			};
			// The 200-high selection panel stays in the layout but is shown only while
			// SelectedVisible is true.
			bottomLayout.SetBinding(VisualElement.IsVisibleProperty, "SelectedVisible");

			// Order top to bottom: baseLayout from the base page, the scrolling form grid, the
			// selection panel, and the save bar. Both lower parts use EndAndExpand so they sit at
			// the bottom.
			var content = new StackLayout
			{
				Spacing = 0,
				Children = {
				    baseLayout,
                    new ScrollView()
					{
						 Content = this._pageGrid
                    },
                    bottomLayout,
                    bottonBar
				}
			};
			this.Content = content;

		}

		/// <summary>
		/// Selects a high value on the right only when a left value is selected, and only when the
		/// tapped value is not below it.
		/// </summary>
		void RightList_ItemTapped(object sender, ItemTappedEventArgs e)
		{
			PivotItemModel m = e.Item as PivotItemModel;

			// If nothing on the left is selected, item is null and the tap is ignored.
			var item = ViewModel.LeftList.Where(x => x.IsSelected == true).FirstOrDefault();

			if (item != null)
			{
				// Every right item is deselected. Items below the left Id turn grey, and the
				// previously selected item, if it is not the one tapped, turns black.
				foreach (var t in ViewModel.RightList)
				{
					if (t.Id < item.Id)
					{
						t.SelectedColor = UIFactory.COLOR_GRAY_FONTSIZE;
					}
					if (t.IsSelected && t.Id != m.Id)
					{
						t.SelectedColor = UIFactory.COLOR_BLACK_FONTSIZE;
					}
					t.IsSelected = false;
				}
				// For example, with left Id 3 selected, tapping right Id 5 selects 5 in the
				// primary colour. Tapping right Id 2 leaves 2 grey and leaves the right side with
				// nothing selected.
				if (m.Id >= item.Id)
				{
					m.SelectedColor = UIFactory.COLOR_PRIMARY_FONTSIZE;
					m.IsSelected = true;
				}
			}
		}

		/// <summary>
		/// Makes the tapped left value the only selection, then resets the right list so any high
		/// value must be chosen again against the new low value.
		/// </summary>
		void LeftList_ItemTapped(object sender, ItemTappedEventArgs e)
		{
			PivotItemModel m = e.Item as PivotItemModel;
			m.SelectedColor = UIFactory.COLOR_PRIMARY_FONTSIZE;
			m.IsSelected = true;

			// Deselects and blackens every other left item; items are matched by Id, so two items
			// with the same Id would both stay selected.
			foreach (var t in ViewModel.LeftList)
			{
				if (t.Id != m.Id)
				{
					t.SelectedColor = UIFactory.COLOR_BLACK_FONTSIZE;
					t.IsSelected = false;
				}
			}
			// Right values below the new left value are greyed. Right values at or above it go
			// back to black.
			foreach (var t in ViewModel.RightList)
			{
				t.IsSelected = false;
				if (t.Id < m.Id)
				{
					t.SelectedColor = UIFactory.COLOR_GRAY_FONTSIZE;
				}
				else
				{
					t.SelectedColor = UIFactory.COLOR_BLACK_FONTSIZE;
				}
			}
		}

		/// <summary>
		/// Typed view of BindingContext. It is null until a BuyHouseDemendPageModel is set as the
		/// context, and the tap handlers and TextChanged lambdas read it without a check.
		/// </summary>
		public BuyHouseDemendPageModel ViewModel
		{
			get
			{
				return this.BindingContext as BuyHouseDemendPageModel;
			}
		}

		/// <summary>
		/// 设置数据绑定
		/// </summary>
		private void SetBinding()
		{
			#region 绑定 picker

			// The pickers bind by property name only, so a renamed view model property fails
			// silently and leaves that picker empty.
			this._decorationPicker.SetBinding(Picker.ItemsSourceProperty, "Decoration");
			this._decorationPicker.SetBinding(Picker.SelectedIndexProperty, "DecorationIndex");

			this._towardPicker.SetBinding(Picker.ItemsSourceProperty, "Toward");
			this._towardPicker.SetBinding(Picker.SelectedIndexProperty, "TowardIndex");

			this._statuPicker.SetBinding(Picker.ItemsSourceProperty, "Statu");
			this._statuPicker.SetBinding(Picker.SelectedIndexProperty, "StatuIndex");

			this._publicCustomerPicker.SetBinding(Picker.ItemsSourceProperty, "PublicCustomer");
			this._publicCustomerPicker.SetBinding(Picker.SelectedIndexProperty, "PublicCustomerIndex");

			this._clientLevelPicker.SetBinding(Picker.ItemsSourceProperty, "ClientLevel");
			this._clientLevelPicker.SetBinding(Picker.SelectedIndexProperty, "ClientLevelIndex");

			this._sourcePicker.SetBinding(Picker.ItemsSourceProperty, "Source");
			this._sourcePicker.SetBinding(Picker.SelectedIndexProperty, "SourceIndex");

			this._payTypePicker.SetBinding(Picker.ItemsSourceProperty, "PayType");
			this._payTypePicker.SetBinding(Picker.SelectedIndexProperty, "PayTypeIndex");

			this._useTypePicker.SetBinding(Picker.ItemsSourceProperty, "UseType");
			this._useTypePicker.SetBinding(Picker.SelectedIndexProperty, "UseTypeIndex");

			this._tradePicker.SetBinding(Picker.ItemsSourceProperty, "Trade");
			this._tradePicker.SetBinding(Picker.SelectedIndexProperty, "TradeIndex");
			#endregion

			#region 绑定 entry
			// Entry text binds two-way by default, so typing writes straight back to AreaLow,
			// AreaHigh, PriceLow and PriceHigh.
			this._areaLow.SetBinding(Entry.TextProperty, "AreaLow");
			this._areaHigh.SetBinding(Entry.TextProperty, "AreaHigh");
			this._priceLow.SetBinding(Entry.TextProperty, "PriceLow");
			this._priceHigh.SetBinding(Entry.TextProperty, "PriceHigh");

			// Each handler passes the current view model, the entry that changed and the change
			// arguments to EventArgsUtils. The area entries and the price entries each share one
			// helper.
			this._areaLow.TextChanged +=
				(sender, e) =>
				{
					EventArgsUtils.AreaTextChange(ViewModel, this._areaLow, e);
				};
			this._areaHigh.TextChanged +=
				(sender, e) =>
				{
					EventArgsUtils.AreaTextChange(ViewModel, this._areaHigh, e);
				};
			this._priceLow.TextChanged +=
				(sender, e) =>
				{
					EventArgsUtils.PriceTextChange(ViewModel, this._priceLow, e);
				};
			this._priceHigh.TextChanged +=
				(sender, e) =>
				{
					EventArgsUtils.PriceTextChange(ViewModel, this._priceHigh, e);
				};

			// Only the low entries take these colours. The labels in InitControl bind to the same
			// two properties, so a low entry and its row label change colour together.
			this._areaLow.SetBinding(Entry.TextColorProperty, "areaLabCololr");
			this._priceLow.SetBinding(Entry.TextColorProperty, "priceLabColor");

			#endregion
		}	

		/// <summary>
		/// 初始化页面控件
		/// </summary>
		private void InitControl()
		{
			// Rows: 0 district and type section, 1 grey spacer, 2 area/price/room section, 3 grey
			// spacer, 4 other-information section.
			this._pageGrid = new Grid() { RowSpacing = 0 };
			for (int i = 0; i < 5; i++)
			{
				this._pageGrid.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
			}

			#region 意向选区
			var housingEstateLayout = new Grid
			{
				RowSpacing = 0,
				ColumnDefinitions = {
					new ColumnDefinition(){Width = 15},
					new ColumnDefinition(){Width = GridLength.Auto},
					new ColumnDefinition(){Width = new GridLength(1,GridUnitType.Star)},
					new ColumnDefinition(){Width = GridLength.Auto},
					new ColumnDefinition(){Width = 15}
				},
			};

			// Even rows get 45 and odd rows size to content, giving rows 0 and 2 a height of 45
			// and row 1 an auto height for the divider.
			for (var i = 0; i < 3; i++)
			{
				if (i % 2 == 0)
				{
					housingEstateLayout.RowDefinitions.Add(new RowDefinition() { Height = 45 });
				}
				else
				{
					housingEstateLayout.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
				}
			}

			housingEstateLayout.Children.Add(
				UIFactory.CreateLabel("片区")
				, 1, 0);

			// Its text is replaced by the Location binding once the view model provides a value,
			// and tapping it runs GoLoacation.
			var locationLable = UIFactory.CreateLabel("最多选择六个片区");
			locationLable.TextColor = Color.FromHex("#afafaf");
			locationLable.SetBinding(Label.TextProperty, "Location");

			var gestureRecognizer = new TapGestureRecognizer();
			gestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, "GoLoacation");
			locationLable.GestureRecognizers.Add(gestureRecognizer);

			locationLable.HorizontalOptions = LayoutOptions.EndAndExpand;
			housingEstateLayout.Children.Add(locationLable, 2, 0);

			housingEstateLayout.Children.Add(
				UIFactory.CreateNextImage()
				, 3, 0);

			// Divider spans columns 0 to 4 of row 1, edge to edge across the margin columns.
			housingEstateLayout.Children.Add(UIFactory.CreateHorLineLeftSpace(), 0, 5, 1, 2);

			Grid typeLayout = new Grid
			{
				ColumnDefinitions = {
					new ColumnDefinition(){Width = new GridLength(1,GridUnitType.Star)},
					new ColumnDefinition(){Width = new GridLength(1,GridUnitType.Star)},
					new ColumnDefinition(){Width =new GridLength(1,GridUnitType.Star)}
				}
			};

			// A white label with a margin of 1 inside primary-coloured stacks shows as text in a
			// thin primary-coloured frame; its text comes from HouseType.
			var houseTypeLable = UIFactory.CreateLabel("住宅");

			houseTypeLable.SetBinding(Label.TextProperty, "HouseType");
			houseTypeLable.TextColor = UIFactory.COLOR_PRIMARY_FONTSIZE;
			houseTypeLable.BackgroundColor = Color.White;
			houseTypeLable.Margin = 1;


			StackLayout _firstLayout = new StackLayout { BackgroundColor = UIFactory.COLOR_PRIMARY_FONTSIZE, Children = { houseTypeLable } };

			StackLayout _columnStackLayout = new StackLayout
			{
				VerticalOptions = LayoutOptions.CenterAndExpand,
				HorizontalOptions = LayoutOptions.StartAndExpand,
				BackgroundColor = UIFactory.COLOR_PRIMARY_FONTSIZE,
				Children = { _firstLayout }
			};

			typeLayout.Children.Add(_columnStackLayout, 0, 0);

            this._buyCheck = new CheckBox {
                Margin = new Thickness(0, 0, 20, 0),
                HorizontalOptions = LayoutOptions.Center,
                OffImg = "radioBtn.png",
                OnImg = "radioBtnClick.png",
                VerticalOptions = LayoutOptions.Center
            };
			// Each box reports changes through its own command, BuyCommand or RentalCommand, as
			// well as through its Checked binding.
			this._buyCheck.SetBinding(CheckBox.CheckedProperty, "BuyChecked");
			this._buyCheck.SetBinding(CheckBox.CheckChangedCmdProperty, "BuyCommand");

			this._rentalCheck = new CheckBox {
                HorizontalOptions = LayoutOptions.Center,
                OffImg = "radioBtn.png",
                OnImg = "radioBtnClick.png",
                VerticalOptions = LayoutOptions.Center
            };
			this._rentalCheck.SetBinding(CheckBox.CheckedProperty, "RentalChecked");
			this._rentalCheck.SetBinding(CheckBox.CheckChangedCmdProperty, "RentalCommand");

			typeLayout.Children.Add(
				new StackLayout()
				{
					HorizontalOptions = LayoutOptions.CenterAndExpand,
					Orientation = StackOrientation.Horizontal,
					Children = { UIFactory.CreateLabel("求购"), this._buyCheck }
				}, 1, 0);

			typeLayout.Children.Add(
					new StackLayout()
					{
						HorizontalOptions = LayoutOptions.EndAndExpand,
						Orientation = StackOrientation.Horizontal,
						Children = { UIFactory.CreateLabel("求租"), this._rentalCheck }
					}, 2, 0);

			// The type row goes in row 2 and spans columns 1 to 3, so it stays inside the two
			// 15-wide margin columns.
			Grid.SetColumn(typeLayout, 1);
			Grid.SetRow(typeLayout, 2);
			Grid.SetColumnSpan(typeLayout, 3);
			housingEstateLayout.Children.Add(typeLayout);

			this._pageGrid.Children.Add(housingEstateLayout, 0, 0);
			#endregion


			#region 面积总价
			this._pageGrid.Children.Add(new BoxView { HeightRequest = 10, BackgroundColor = Color.FromHex("#eeeeee") }, 0, 1);
			var _pickerLayout = new Grid
			{
				RowSpacing = 0,
				ColumnDefinitions = {
					new ColumnDefinition(){Width = 15},
					new ColumnDefinition(){Width = GridLength.Auto},
					new ColumnDefinition(){Width = new GridLength(1,GridUnitType.Star)},
					new ColumnDefinition(){Width = GridLength.Auto},
					new ColumnDefinition(){Width = 15}
				},
				RowDefinitions = {
					new RowDefinition{ Height = 45 },
					new RowDefinition{ Height = GridLength.Auto},
					new RowDefinition{ Height = 45 },
					new RowDefinition{ Height = GridLength.Auto},
					new RowDefinition{ Height = GridLength.Auto}
				}
			};

			// Row cursor traced through this section: 0 area, 1 divider, 2 price, 3 divider, 4
			// room or shop grid, matching the five RowDefinitions.
			int height = 0;

			var label = UIFactory.CreateLabel("面积");
			label.SetBinding(Label.TextColorProperty, "areaLabCololr");
			_pickerLayout.Children.Add(label, 1, height);

			this._areaLow = new Entry
			{
				Keyboard = Keyboard.Numeric,
				FontSize = 14,
				Placeholder = "最小值",
				PlaceholderColor = UIFactory.COLOR_GRAY_FONTSIZE,
				WidthRequest = 75,
				VerticalOptions = LayoutOptions.CenterAndExpand,
			};
			this._areaHigh = new Entry
			{
				Keyboard = Keyboard.Numeric,
				FontSize = 14,
				Placeholder = "最大值",
				PlaceholderColor = UIFactory.COLOR_GRAY_FONTSIZE,
				WidthRequest = 75,
				VerticalOptions = LayoutOptions.CenterAndExpand,
			};

			_pickerLayout.Children.Add(new StackLayout
			{
				Orientation = StackOrientation.Horizontal,
				Children = {
					this._areaLow,
					new Label{ Text = "-",VerticalOptions=LayoutOptions.CenterAndExpand},
					this._areaHigh,
					new Label{ Text = "㎡",VerticalOptions=LayoutOptions.CenterAndExpand}
				}
			}, 2, height);
			height++;

			// Spans columns 0 to 4 of the current row, the row just after the area row, so it
			// lands in an auto-height row between the two 45-high rows.
			_pickerLayout.Children.Add(UIFactory.CreateHorLineLeftSpace(), 0, 5, height, height + 1);
			height++;

			label = UIFactory.CreateLabel("总价");
			label.SetBinding(Label.TextColorProperty, "priceLabColor");
			// Both the colour and the wording of the price label come from the view model, which
			// can change them at run time.
			label.SetBinding(Label.TextProperty, "PriceLabel");
			_pickerLayout.Children.Add(label, 1, height);

			this._priceLow = new Entry
			{
				Keyboard = Keyboard.Numeric,
				FontSize = 14,
				Placeholder = "最小值",
				PlaceholderColor = UIFactory.COLOR_GRAY_FONTSIZE,
				WidthRequest = 75,
				VerticalOptions = LayoutOptions.CenterAndExpand,
			};
			this._priceHigh = new Entry
			{
				Keyboard = Keyboard.Numeric,
				FontSize = 14,
				Placeholder = "最大值",
				PlaceholderColor = UIFactory.COLOR_GRAY_FONTSIZE,
				WidthRequest = 75,
				VerticalOptions = LayoutOptions.CenterAndExpand,
			};

			var labelPriceStr = new Label { Text = "万", VerticalOptions = LayoutOptions.CenterAndExpand };
			// The unit text after the price range is bound to PriceStr and replaces the initial
			// text once the context provides it.
			labelPriceStr.SetBinding(Label.TextProperty, "PriceStr");

			_pickerLayout.Children.Add(new StackLayout
			{
				Orientation = StackOrientation.Horizontal,
				Children = {
					this._priceLow,
					new Label{ Text = "-",VerticalOptions=LayoutOptions.CenterAndExpand},
					this._priceHigh,
					labelPriceStr
				}
			}, 2, height);
			height++;

			_pickerLayout.Children.Add(UIFactory.CreateHorLineLeftSpace(), 0, 5, height, height + 1);
			height++;

			var lableRomString = new Label
			{
				Text = "请选择",
				VerticalOptions = LayoutOptions.CenterAndExpand,
				FontSize = 14,
				TextColor = UIFactory.COLOR_GRAY_FONTSIZE
			};
			// The three room-count labels show bound text and each runs its own command when
			// tapped: RoomSelected, LivingSelected and ToileSelected.
			lableRomString.SetBinding(Label.TextProperty, "RoomLable");
			var roomString = new TapGestureRecognizer();
			roomString.SetBinding(TapGestureRecognizer.CommandProperty, "RoomSelected");
			lableRomString.GestureRecognizers.Add(roomString);

			var lableLivingString = new Label
			{
				Text = "请选择",
				VerticalOptions = LayoutOptions.CenterAndExpand,
				FontSize = 14,
				TextColor = UIFactory.COLOR_GRAY_FONTSIZE
			};
			lableLivingString.SetBinding(Label.TextProperty, "LivingLable");

			var livingString = new TapGestureRecognizer();
			livingString.SetBinding(TapGestureRecognizer.CommandProperty, "LivingSelected");
			lableLivingString.GestureRecognizers.Add(livingString);

			var lableToilString = new Label
			{
				Text = "请选择",
				VerticalOptions = LayoutOptions.CenterAndExpand,
				FontSize = 14,
				TextColor = UIFactory.COLOR_GRAY_FONTSIZE
			};
			lableToilString.SetBinding(Label.TextProperty, "ToileLable");

			var toilString = new TapGestureRecognizer();
			toilString.SetBinding(TapGestureRecognizer.CommandProperty, "ToileSelected");
			lableToilString.GestureRecognizers.Add(toilString);

			// Rows 0, 2 and 4 hold layout type, decoration and orientation; rows 1 and 3 are one
			// unit high for the dividers.
			Grid _roomGrid = new Grid
			{
				RowSpacing = 0,
				BackgroundColor = Color.White,
				ColumnDefinitions = {
					new ColumnDefinition(){Width = 15},
					new ColumnDefinition(){Width = GridLength.Auto},
					new ColumnDefinition(){Width = new GridLength(1,GridUnitType.Star)},
					new ColumnDefinition(){Width = GridLength.Auto},
					new ColumnDefinition(){Width = 15}
				},
				RowDefinitions = {
					new RowDefinition{ Height = 45 },
					new RowDefinition { Height = 1 },
					new RowDefinition{ Height = 45 },
					new RowDefinition { Height = 1 },
					new RowDefinition { Height = 45 },
				}
			};
			_roomGrid.Children.Add(UIFactory.CreateLabel("户型"), 1, 0);

			_roomGrid.Children.Add(
				new StackLayout
				{
					Orientation = StackOrientation.Horizontal,
					Children = {
				   lableRomString,
				   UIFactory.CreateLabel("室"),
				   lableLivingString,
				   UIFactory.CreateLabel("厅"),
				   lableToilString,
				   UIFactory.CreateLabel("卫"),
				}
				}, 2, 0);

			_roomGrid.Children.Add(UIFactory.CreateHorLineLeftSpace(), 0, 5, 1, 2);

			_roomGrid.Children.Add(UIFactory.CreateLabel("装修"), 1, 2);

			this._decorationPicker = new CustomPicker
			{
				FontSize = 14,
				TextColor = UIFactory.COLOR_BLACK_FONTSIZE,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				HorizontalOptions = LayoutOptions.EndAndExpand,
				TextAlignment = TextAlignment.End

			};
			_roomGrid.Children.Add(this._decorationPicker, 2, 2);
			_roomGrid.Children.Add(UIFactory.CreateNextImage(), 3, 2);

			_roomGrid.Children.Add(UIFactory.CreateHorLineLeftSpace(), 0, 5, 3, 4);

			_roomGrid.Children.Add(UIFactory.CreateLabel("朝向"), 1, 4);

			this._towardPicker = new CustomPicker
			{
				FontSize = 14,
				TextColor = UIFactory.COLOR_BLACK_FONTSIZE,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				HorizontalOptions = LayoutOptions.EndAndExpand,
				TextAlignment = TextAlignment.End
			};
			_roomGrid.Children.Add(this._towardPicker, 2, 4);
			_roomGrid.Children.Add(UIFactory.CreateNextImage(), 3, 4);

			// The room grid appears only while HouseVisible is true, and the trade grid below
			// follows ShopVisible.
			_roomGrid.SetBinding(VisualElement.IsVisibleProperty, "HouseVisible");

			Grid _shopGrid = new Grid
			{
				ColumnDefinitions = {
					new ColumnDefinition(){Width = 15},
					new ColumnDefinition(){Width = GridLength.Auto},
					new ColumnDefinition(){Width = new GridLength(1,GridUnitType.Star)},
					new ColumnDefinition(){Width = GridLength.Auto},
					new ColumnDefinition(){Width = 15}
				},
				RowDefinitions = { new RowDefinition { Height = 45 } },
				RowSpacing = 0,
				BackgroundColor = Color.White,
			};

			_shopGrid.Children.Add(UIFactory.CreateLabel("行业"), 1, 0);

			this._tradePicker = new CustomPicker
			{
				FontSize = 14,
				TextColor = UIFactory.COLOR_BLACK_FONTSIZE,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				HorizontalOptions = LayoutOptions.EndAndExpand
			};
			_shopGrid.Children.Add(this._tradePicker, 2, 0);
			_shopGrid.Children.Add(UIFactory.CreateNextImage(), 3, 0);

			_shopGrid.SetBinding(VisualElement.IsVisibleProperty, "ShopVisible");



			// Both grids sit in the same cell, row 4 spanning all five columns, so the two
			// visibility flags decide which one shows there.
			_pickerLayout.Children.Add(_roomGrid, 0, 5, height, height + 1);
			_pickerLayout.Children.Add(_shopGrid, 0, 5, height, height + 1);

			this._pageGrid.Children.Add(_pickerLayout, 0, 2);
			#endregion

			#region 属性申明
			this._pageGrid.Children.Add(new BoxView { HeightRequest = 10, BackgroundColor = Color.FromHex("#eeeeee") }, 0, 3);
			var _OtherInformationLayout = new Grid
			{
				RowSpacing = 0,
				ColumnDefinitions = {
					new ColumnDefinition(){Width = 15},
					new ColumnDefinition(){Width = GridLength.Auto},
					new ColumnDefinition(){Width = new GridLength(1,GridUnitType.Star)},
					new ColumnDefinition(){Width = GridLength.Auto},
					new ColumnDefinition(){Width = 15}
				}
			};
			// Thirteen rows: even rows are 45-high fields and odd rows are auto-height dividers,
			// giving six pickers plus the remark row.
			for (var i = 0; i < 13; i++)
			{
				if (i % 2 == 0)
				{
					_OtherInformationLayout.RowDefinitions.Add(new RowDefinition { Height = 45 });
				}
				else
				{
					_OtherInformationLayout.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
				}
			}
			// The cursor restarts for this grid. Each field adds 2, so the pickers land on rows 0,
			// 2, 4, 6, 8 and 10, and the remark lands on row 12, the last row.
			height = 0;

			_OtherInformationLayout.Children.Add(UIFactory.CreateLabel("状态"), 1, height);
			this._statuPicker = new CustomPicker
			{
				FontSize = 14,
				TextColor = UIFactory.COLOR_BLACK_FONTSIZE,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				HorizontalOptions = LayoutOptions.EndAndExpand,
				TextAlignment = TextAlignment.End
			};
			_OtherInformationLayout.Children.Add(this._statuPicker, 2, height);
			_OtherInformationLayout.Children.Add(UIFactory.CreateNextImage(), 3, height);
			height++;

			_OtherInformationLayout.Children.Add(UIFactory.CreateHorLineLeftSpace(), 0, 5, height, height + 1);
			height++;

			_OtherInformationLayout.Children.Add(UIFactory.CreateLabel("公客类型"), 1, height);
			this._publicCustomerPicker = new CustomPicker
			{
				TextAlignment = TextAlignment.End,
				FontSize = 14,
				TextColor = UIFactory.COLOR_BLACK_FONTSIZE,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				HorizontalOptions = LayoutOptions.EndAndExpand
			};
			_OtherInformationLayout.Children.Add(this._publicCustomerPicker, 2, height);
			_OtherInformationLayout.Children.Add(UIFactory.CreateNextImage(), 3, height);
			height++;

			_OtherInformationLayout.Children.Add(UIFactory.CreateHorLineLeftSpace(), 0, 5, height, height + 1);
			height++;

			_OtherInformationLayout.Children.Add(UIFactory.CreateLabel("客户等级"), 1, height);
			this._clientLevelPicker = new CustomPicker
			{
				TextAlignment = TextAlignment.End,
				FontSize = 14,
				TextColor = UIFactory.COLOR_BLACK_FONTSIZE,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				HorizontalOptions = LayoutOptions.EndAndExpand
			};
			_OtherInformationLayout.Children.Add(this._clientLevelPicker, 2, height);
			_OtherInformationLayout.Children.Add(UIFactory.CreateNextImage(), 3, height);
			height++;

			_OtherInformationLayout.Children.Add(UIFactory.CreateHorLineLeftSpace(), 0, 5, height, height + 1);
			height++;

			_OtherInformationLayout.Children.Add(UIFactory.CreateLabel("来源"), 1, height);
			this._sourcePicker = new CustomPicker
			{
				TextAlignment = TextAlignment.End,
				FontSize = 14,
				TextColor = UIFactory.COLOR_BLACK_FONTSIZE,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				HorizontalOptions = LayoutOptions.End
			};
			_OtherInformationLayout.Children.Add(this._sourcePicker, 2, height);
			_OtherInformationLayout.Children.Add(UIFactory.CreateNextImage(), 3, height);
			height++;

			_OtherInformationLayout.Children.Add(UIFactory.CreateHorLineLeftSpace(), 0, 5, height, height + 1);
			height++;

			_OtherInformationLayout.Children.Add(UIFactory.CreateLabel("付款方式"), 1, height);
			this._payTypePicker = new CustomPicker
			{
				TextAlignment = TextAlignment.End,
				FontSize = 14,
				TextColor = UIFactory.COLOR_BLACK_FONTSIZE,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				HorizontalOptions = LayoutOptions.EndAndExpand
			};
			_OtherInformationLayout.Children.Add(this._payTypePicker, 2, height);
			_OtherInformationLayout.Children.Add(UIFactory.CreateNextImage(), 3, height);

			height++;

			_OtherInformationLayout.Children.Add(UIFactory.CreateHorLineLeftSpace(), 0, 5, height, height + 1);
			height++;

			_OtherInformationLayout.Children.Add(UIFactory.CreateLabel("用途"), 1, height);
			this._useTypePicker = new CustomPicker
			{
				TextAlignment = TextAlignment.End,
				FontSize = 14,
				TextColor = UIFactory.COLOR_BLACK_FONTSIZE,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				HorizontalOptions = LayoutOptions.EndAndExpand
			};
			_OtherInformationLayout.Children.Add(this._useTypePicker, 2, height);
			_OtherInformationLayout.Children.Add(UIFactory.CreateNextImage(), 3, height);
			height++;

			_OtherInformationLayout.Children.Add(UIFactory.CreateHorLineLeftSpace(), 0, 5, height, height + 1);
			height++;

			// Tail truncation keeps a long bound Note on one line at the right end of the row.
			_OtherInformationLayout.Children.Add(UIFactory.CreateLabel("备注"), 1, height);
			var remarkLable = UIFactory.CreateLabel("选填");
			remarkLable.LineBreakMode = LineBreakMode.TailTruncation;
			remarkLable.HorizontalOptions = LayoutOptions.EndAndExpand;
			remarkLable.SetBinding(Label.TextProperty, "Note");
			_OtherInformationLayout.Children.Add(remarkLable, 2, height);
			_OtherInformationLayout.Children.Add(UIFactory.CreateNextImage(), 3, height);

			// A transparent box is added after the label and arrow in the same cells, so it draws
			// on top and takes taps across columns 2 and 3 of the remark row.
			var remarkBoxView = new BoxView
			{
				BackgroundColor = Color.Transparent,
				VerticalOptions = LayoutOptions.Fill
			};
			Grid.SetColumn(remarkBoxView, 2);
			Grid.SetRow(remarkBoxView, height);
			Grid.SetColumnSpan(remarkBoxView, 2);
			_OtherInformationLayout.Children.Add(remarkBoxView);

			// Tapping anywhere on that overlay runs GoAddNoteCommand; the label itself has no
			// gesture.
			var tapstart = new TapGestureRecognizer();
			tapstart.SetBinding(TapGestureRecognizer.CommandProperty, "GoAddNoteCommand");
			remarkBoxView.GestureRecognizers.Add(tapstart);

			// Placed in row 4 of the outer grid, below the second grey spacer.
			this._pageGrid.Children.Add(_OtherInformationLayout, 0, 4);
			#endregion
		}

		/// <summary>
		/// Row template for both selection lists: a 23-high text row over a 1-high divider, between
		/// 15-wide side columns.
		/// </summary>
		public class CustomerCell : ViewCell
		{
			public CustomerCell()
			{
				var _textLayout = new Grid
				{
					RowSpacing = 0,
					ColumnSpacing = 0,
					RowDefinitions = { new RowDefinition { Height = 23 }, new RowDefinition { Height = 1 } },
					ColumnDefinitions = { new ColumnDefinition { Width = 15 }, new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) }, new ColumnDefinition { Width = 15 } }
				};
				var text = new Label
				{
					FontSize = 14,
					VerticalOptions = LayoutOptions.CenterAndExpand,
					HorizontalOptions = LayoutOptions.CenterAndExpand,
				};

				// Shows the item's Id as its text and SelectedColor as the text colour, so the
				// colour changes made by the tap handlers recolour the rows.
				text.SetBinding(Label.TextProperty, "Id");
				text.SetBinding(Label.TextColorProperty, "SelectedColor");
				_textLayout.Children.Add(text, 1, 0);

				// The divider starts after the left margin and runs to the right edge, covering
				// columns 1 and 2.
				var HorBoxView = UIFactory.CreateHorLineLeftSpace();
				Grid.SetRow(HorBoxView, 1);
				Grid.SetColumn(HorBoxView, 1);
				Grid.SetColumnSpan(HorBoxView, 2);
				_textLayout.Children.Add(HorBoxView);

				View = _textLayout;
			}
		}

        #endregion
    }
}
