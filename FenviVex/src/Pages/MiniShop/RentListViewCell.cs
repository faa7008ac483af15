/*
 * Builds one row of a rental list in code and binds it to whatever item the list assigns as the
 * cell's BindingContext. The constructor first creates each control and attaches its bindings by
 * property-name strings. SetLayouts then nests those controls into stack layouts and a grid, and
 * only after that is WholeLayout handed to View. The visible tree is an address with a house-type
 * tag, then a 100×75 photo beside a column of description, area, unit price, tag labels and total
 * price, and finally a thin separator. Two context actions send the row's item to EditCommand and
 * DeleteCommand, which are looked up on that same item.
 */
using FreshMvvm;
using FenviVex.Control;
using FenviVex.PageModels;
using FenviVex.PageModels.MiniShop;
using Xamarin.Forms;

namespace FenviVex.Pages.MiniShop
{
	/// <summary>
	/// A ViewCell that keeps its child views in fields and exposes them as notifying properties.
	/// Every binding path names a property of the row item, not of this cell. The item type must
	/// therefore supply names such as AddressLable, HouseTypeColor and isVisiblePurpleLable exactly
	/// as spelled. A path that does not match leaves its target at the default value and does not
	/// throw.
	/// </summary>
	public class RentListViewCell : ViewCell
	{
		/// <summary>
		/// Backing fields for the controls and containers; each is assigned in the constructor or
		/// in SetLayouts and is otherwise reached only through its property.
		/// </summary>
		private Label addressLable;
		private LabelBorder houseType;
		private StackLayout houseTypeLine;
		private StackLayout firstRow;
		private Image roomImage;
		private Label hotLable;
		private Grid roomImageAndHotLable;
		private Label environmentDescription;
		private Label areaDescription;
		private Label unitPrice;
		private StackLayout areaDescriptionAndUnitPrice;
		private LabelBorder purpleLable;
		private StackLayout purpleLableLine;
		private Label decorateLable;
		private StackLayout decorateLableLine;
		private LabelBorder locationLable;
		private StackLayout locationLableLine;
		private StackLayout decorateLableLineAndLocationLableLine;
		private Label totalPrice;
		private StackLayout rightLayout;
		private StackLayout secondRow;
		private Label id;
		private StackLayout wholeLayout;

		/// <summary>
		/// Every property below follows the same pattern. The setter ignores a value equal to the
		/// current one; otherwise it stores the value and raises PropertyChanged.
		/// BindableObject.OnPropertyChanged fills in the property's own name from the calling
		/// member.
		/// </summary>
		public Label AddressLable
        {
			set
			{
				// The static object.Equals treats two nulls as equal and otherwise falls back to
				// the instances' Equals. Assigning the same instance again does nothing, while a
				// newly built Label or StackLayout always raises the event.
				if (Equals(addressLable, value)) return;
				addressLable = value;
				OnPropertyChanged();
			}
			get { return addressLable; }
		}
		public LabelBorder HouseType
		{
			set
			{
				if (Equals(houseType, value)) return;
				houseType = value;
				OnPropertyChanged();
			}
			get { return houseType; }
		}
		public StackLayout HouseTypeLine
		{
			set
			{
				if (Equals(houseTypeLine, value)) return;
				houseTypeLine = value;
				OnPropertyChanged();
			}
			get { return houseTypeLine; }
		}
		public StackLayout FirstRow
		{
			set
			{
				if (Equals(firstRow, value)) return;
				firstRow = value;
				OnPropertyChanged();
			}
			get { return firstRow; }
		}
		public Image RoomImage
		{
			set
			{
				if (Equals(roomImage, value)) return;
				roomImage = value;
				OnPropertyChanged();
			}
			get { return roomImage; }
		}
		public Label HotLable
		{
			set
			{
				if (Equals(hotLable, value)) return;
				hotLable = value;
				OnPropertyChanged();
			}
			get { return hotLable; }
		}

		public Grid RoomImageAndHotLable
		{
			set
			{
				if (Equals(roomImageAndHotLable, value)) return;
				roomImageAndHotLable = value;
				OnPropertyChanged();
			}
			get { return roomImageAndHotLable; }
		}

		public Label EnvironmentDescription
		{
			set
			{
				if (Equals(environmentDescription, value)) return;
				environmentDescription = value;
				OnPropertyChanged();
			}
			get { return environmentDescription; }
		}

		public Label AreaDescription
		{
			set
			{
				if (Equals(areaDescription, value)) return;
				areaDescription = value;
				OnPropertyChanged();
			}
			get { return areaDescription; }
		}
		public Label UnitPrice
		{
			set
			{
				if (Equals(unitPrice, value)) return;
				unitPrice = value;
				OnPropertyChanged();
			}
			get { return unitPrice; }
		}
		public StackLayout AreaDescriptionAndUnitPrice
		{
			set
			{
				if (Equals(areaDescriptionAndUnitPrice, value)) return;
				areaDescriptionAndUnitPrice = value;
				OnPropertyChanged();
			}
			get { return areaDescriptionAndUnitPrice; }
		}
		public LabelBorder PurpleLable
		{
			set
			{
				if (Equals(purpleLable, value)) return;
				purpleLable = value;
				OnPropertyChanged();
			}
			get { return purpleLable; }
		}
		public StackLayout PurpleLableLine
		{
			set
			{
				if (Equals(purpleLableLine, value)) return;
				purpleLableLine = value;
				OnPropertyChanged();
			}
			get { return purpleLableLine; }
		}
		public Label DecorateLable
		{
			set
			{
				if (Equals(decorateLable, value)) return;
				decorateLable = value;
				OnPropertyChanged();
			}
			get { return decorateLable; }
		}
		public StackLayout DecorateLableLine
		{
			set
			{
				if (Equals(decorateLableLine, value)) return;
				decorateLableLine = value;
				OnPropertyChanged();
			}
			get { return decorateLableLine; }
		}

		public LabelBorder LocationLable
		{
			set
			{
				if (Equals(locationLable, value)) return;
				locationLable = value;
				OnPropertyChanged();
			}
			get { return locationLable; }
		}
		public StackLayout LocationLableLine
		{
			set
			{
				if (Equals(locationLableLine, value)) return;
				locationLableLine = value;
				OnPropertyChanged();
			}
			get { return locationLableLine; }
		}

		public StackLayout DecorateLableLineAndLocationLableLine
		{
			set
			{
				if (Equals(decorateLableLineAndLocationLableLine, value)) return;
				decorateLableLineAndLocationLableLine = value;
				OnPropertyChanged();
			}
			get { return decorateLableLineAndLocationLableLine; }
		}
		public Label TotalPrice
		{
			set
			{
				if (Equals(totalPrice, value)) return;
				totalPrice = value;
				OnPropertyChanged();
			}
			get { return totalPrice; }
		}
		public StackLayout RightLayout
		{
			set
			{
				if (Equals(rightLayout, value)) return;
				rightLayout = value;
				OnPropertyChanged();
			}
			get { return rightLayout; }
		}

		public StackLayout SecondRow
		{
			set
			{
				if (Equals(secondRow, value)) return;
				secondRow = value;
				OnPropertyChanged();
			}
			get { return secondRow; }
		}
		public Label Id
		{
			set
			{
				if (Equals(id, value)) return;
				id = value;
				OnPropertyChanged();
			}
			get { return id; }
		}
		public StackLayout WholeLayout
		{
			set
			{
				if (Equals(wholeLayout, value)) return;
				wholeLayout = value;
				OnPropertyChanged();
			}
			get { return wholeLayout; }
		}

		/// <summary>
		/// The container properties such as FirstRow and WholeLayout stay null until SetLayouts
		/// runs near the end of this constructor.
		/// </summary>
		public RentListViewCell() 
		{
			AddressLable = new Label
			{
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Center,
				FontSize = 13,
				TextColor = Color.FromHex("#333333"),
			};
			// The path is resolved against the cell's BindingContext, which reaches this label
			// once it sits in the layout tree under the cell. That is why the binding can be
			// declared before the label has a parent.
			AddressLable.SetBinding(Label.TextProperty, "AddressLable");

			HouseType = new LabelBorder (); 
			// HouseTypeColor drives the tag's tint and HouseType its text; both targets are
			// bindable properties of LabelBorder from FenviVex.Control.
			HouseType.SetBinding(LabelBorder.TintColorProperty, "HouseTypeColor");
			HouseType.SetBinding(LabelBorder.LabelTextProperty, "HouseType");

			RoomImage = new Image
			{
				Aspect = Aspect.AspectFill,
				BackgroundColor = Color.Transparent,
				WidthRequest = 100,
				HeightRequest = 75,
				VerticalOptions = LayoutOptions.Center
			};
			// AspectFill fills the 100×75 frame and crops whatever overflows, so pictures of any
			// proportion cover the same area in every row.
			RoomImage.SetBinding(Image.SourceProperty, "RoomImage");

			HotLable = new Label
			{
				WidthRequest = 25,
				HeightRequest = 15,
				BackgroundColor = Color.FromHex("#ff1a09"),
				TextColor = Color.White,
				Text = "热",
				FontSize = 11,
				HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start,
				HorizontalTextAlignment = TextAlignment.Center,
				VerticalTextAlignment = TextAlignment.Center,
			};


            // The width is read from the main page once, when the cell is constructed. A cell
            // built earlier keeps its width even if the page later changes size.
            var originalScreenWidth = Application.Current.MainPage.Width;


			// This is two thirds of the page width: a page 375 units wide requests 250. Text
			// longer than that is cut at the end with an ellipsis because of TailTruncation.
			EnvironmentDescription = new Label
			{
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Start,
				LineBreakMode = LineBreakMode.TailTruncation,
                WidthRequest = (originalScreenWidth / 3) * 2 ,
				FontSize = 12,
				TextColor = Color.FromHex("#333333"),
			};
			EnvironmentDescription.SetBinding(Label.TextProperty, "EnvironmentDescription");

			AreaDescription = new Label
			{
				HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
				LineBreakMode = LineBreakMode.TailTruncation,
				FontSize = 11,
				TextColor = Color.FromHex("#afafaf"),
			};
			AreaDescription.SetBinding(Label.TextProperty, "AreaDescription");

			UnitPrice = new Label
			{
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Center,
				FontSize = 12,
				TextColor = Color.FromHex("#ff1a09"),
			};
			UnitPrice.SetBinding(Label.TextProperty, "UnitPrice");


			PurpleLable = new LabelBorder();
			PurpleLable.SetBinding(LabelBorder.LabelTextProperty, "PurpleLable");
		    PurpleLable.SetBinding(LabelBorder.TintColorProperty, "PurpleLableColor");
		    // The visibility path starts with a lowercase letter, unlike the text and colour
		    // paths, and must match the item's property name exactly.
		    PurpleLable.SetBinding(LabelBorder.IsVisibleProperty, "isVisiblePurpleLable");


			DecorateLable = new Label
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				BackgroundColor = Color.White,
				FontSize = 11,
				TextColor = Color.FromHex("#ffa509"),
				HorizontalTextAlignment = TextAlignment.Center,
				VerticalTextAlignment = TextAlignment.Center,
			};
			DecorateLable.SetBinding(Label.TextProperty, "DecorateLable");
			DecorateLable.SetBinding(Label.IsVisibleProperty, "isVisibleDecorateLable");

			LocationLable = new LabelBorder();
			LocationLable.SetBinding(LabelBorder.LabelTextProperty, "LocationLable");
		    LocationLable.SetBinding(LabelBorder.TintColorProperty, "LocationLableColor");
		    LocationLable.SetBinding(LabelBorder.IsVisibleProperty, "isVisibleLocationLable");

            // FillAndExpand takes all space left in the horizontal line, and End alignment then
            // pushes the price to the right edge, after the tags.
            TotalPrice = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                VerticalTextAlignment = TextAlignment.End,
                HorizontalTextAlignment = TextAlignment.End,
                FontSize = 13,
                TextColor = Color.FromHex("#ff1a09"),
                Margin = new Thickness(0, 0, 0, 0),
            };
			TotalPrice.SetBinding(Label.TextProperty, "TotalPrice");

			//左滑菜单
			var m_editMenuItem = new MenuItem { Text = "编辑" };
			// The command is resolved on the row item, because the menu item shares the cell's
			// BindingContext.
			m_editMenuItem.SetBinding(MenuItem.CommandProperty, "EditCommand");
			// Binding(".") binds to the whole BindingContext, so the command receives the row item
			// itself as its parameter.
			m_editMenuItem.SetBinding(MenuItem.CommandParameterProperty, new Binding("."));

			var m_deleteMenuItem = new MenuItem { Text = "删除", IsDestructive = true }; // red background
			m_deleteMenuItem.SetBinding(MenuItem.CommandProperty, "DeleteCommand");
			m_deleteMenuItem.SetBinding(MenuItem.CommandParameterProperty, new Binding("."));

			ContextActions.Add(m_editMenuItem);
			ContextActions.Add(m_deleteMenuItem);

			// An invisible view takes no space in a StackLayout, so this carries the bound Id in
			// the view tree without changing the row's layout.
			Id = new Label
			{
				IsVisible = false
			};
			Id.SetBinding(Label.TextProperty, "Id");

			// This must follow the creation of every control above, since SetLayouts adds those
			// exact instances to containers. View is assigned afterwards because WholeLayout only
			// exists once SetLayouts has run.
			SetLayouts();
			View = WholeLayout;
        }

		/// <summary>
		/// Builds the container tree from the controls the constructor made and stores each
		/// container in its property. Every container is created anew on each call, but View is set
		/// only in the constructor. A second call therefore yields a WholeLayout that is not
		/// displayed unless View is assigned again.
		/// </summary>
		public void SetLayouts() 
		{ 
			// The left padding of 15 matches the right padding of 15 on FirstRow and SecondRow, so
			// the content is inset equally on both sides. Spacing 0 leaves the vertical gaps to
			// each row's own padding.
			WholeLayout = new StackLayout
			{
				Padding = new Thickness(15, 13, 0, 0),
				Spacing = 0,
			};

            WholeLayout.Children.Add(Id);// 为了传递参数

			HouseTypeLine = new StackLayout
			{
				Padding = new Thickness(3,0,3,0),
				Spacing = 0,
				BackgroundColor = Color.White,
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				Children =
				{
					HouseType
				}
			};
            var houseTypeBorder = new StackLayout
            {
                Padding = new Thickness(0.5, 0.5, 0.5, 0.5),
                Spacing = 0,
                BackgroundColor = Color.FromHex("#ffa509"),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.End,
                Children =
                {
                    HouseTypeLine
                }
            };
            houseTypeBorder.SetBinding(StackLayout.BackgroundColorProperty, "HouseTypeColor");

			// A horizontal line with the address on the left and the house-type tag 5 units after
			// it.
			FirstRow = new StackLayout
			{
				Padding = new Thickness(0, 0, 15, 0),
				Spacing = 5,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Start,
				Orientation = StackOrientation.Horizontal,
				Children = 
				{
					AddressLable,
					HouseType
				}
			};
			// Children are stacked in the order they are added: hidden Id, FirstRow, SecondRow,
			// then the separator.
			WholeLayout.Children.Add(FirstRow);


			// Area text and unit price share one line, with the default spacing between them.
			AreaDescriptionAndUnitPrice = new StackLayout
			{
				Padding = new Thickness(0,0,0,0),
				HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Orientation = StackOrientation.Horizontal,
				Children = 
				{
					AreaDescription,
					UnitPrice
				}
			};

			PurpleLableLine = new StackLayout
			{
				Padding = new Thickness(3, 0, 3, 0),
				Spacing = 0,
				BackgroundColor = Color.White,
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Center,
				Children =
				{
					PurpleLable
				}
			};

			var purpleLableBorder = new StackLayout
			{
				Padding = new Thickness(0.5, 0.5, 0.5, 0.5),
				Spacing = 0,
				BackgroundColor = Color.FromHex("#9f7be7"),
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.End,
				Children =
				{
					PurpleLableLine
				}
			};
			purpleLableBorder.SetBinding(StackLayout.IsVisibleProperty, "isVisiblePurpleLable");

			LocationLableLine = new StackLayout
			{
				Padding = new Thickness(3,0,3,0),
				Spacing = 0,
				BackgroundColor = Color.White,
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Center,
				Children =
				{
					LocationLable
				}
			};

			var locationLableBorder = new StackLayout
			{
				Padding = new Thickness(0.5, 0.5, 0.5, 0.5),
				Spacing = 0,
				BackgroundColor = Color.FromHex("#ffa509"),
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.End,
				Children =
				{
					LocationLableLine
				}
			};
			locationLableBorder.SetBinding(StackLayout.IsVisibleProperty, "isVisibleLocationLable");




			// Purple tag, location tag and total price share one horizontal line. TotalPrice
			// expands into the remaining width, so the two tags stay at the left.
			DecorateLableLineAndLocationLableLine = new StackLayout
			{
				Padding = new Thickness(0,0,0,0),
				Spacing = 5,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.End,
				Orientation = StackOrientation.Horizontal,
				Children = 
				{
					PurpleLable,
					LocationLable,
					TotalPrice
				}
			};

			var decorateAndLocationLayout = new StackLayout
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				Orientation = StackOrientation.Horizontal,
				Children =
				{
					DecorateLableLineAndLocationLableLine
				}
			};

			// HeightRequest 75 equals the photo height, so the three text lines beside the image
			// occupy the same band. Spacing 5 separates the description, the area line and the tag
			// line.
			RightLayout = new StackLayout
			{
				Padding = new Thickness(0, 0, 0, 0),
				Spacing = 5,
				HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 75,
				Children = 
				{					
					EnvironmentDescription,
					AreaDescriptionAndUnitPrice,
					DecorateLableLineAndLocationLableLine
				}
			};

			// Sized 100×75 like RoomImage and centred vertically within SecondRow.
			RoomImageAndHotLable = new Grid
			{
				Padding = new Thickness(0, 0, 0, 0),
                HeightRequest = 75,
				WidthRequest = 100,
				RowSpacing = 0,
				ColumnSpacing = 0,
				VerticalOptions = LayoutOptions.Center,
				ColumnDefinitions =
				{
					new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star)},
				},
				RowDefinitions = { new RowDefinition { Height = GridLength.Auto } },
			};
			RoomImageAndHotLable.Children.Add(RoomImage, 0, 1);

			// The photo sits on the left and the text column fills the rest. The top padding of 10
			// separates this row from FirstRow, and the bottom padding of 15 separates it from the
			// separator line.
			SecondRow = new StackLayout
			{
				Padding = new Thickness(0,10,15,15),
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
				Orientation = StackOrientation.Horizontal,
				Children =
				{
					RoomImageAndHotLable,
					RightLayout
				}
			};
		    WholeLayout.Children.Add(SecondRow);
            // CreateLine returns a new BoxView on every call, which matters because a view has a
            // single Parent and cannot be shared between rows.
            WholeLayout.Children.Add(CreateLine());
		}



		public static BoxView CreateLine()
        {
			var line = new BoxView
			{
				Margin = new Thickness(0, 0, 0, 0),
				HeightRequest = 0.5,
				BackgroundColor = Color.FromHex("#eeeeee"),
				HorizontalOptions = LayoutOptions.FillAndExpand,
			};
			return line;
        }

	}
}
