/*
 * Builds one reusable Xamarin.Forms list row for a secondhand listing, made of text labels, tag
 * labels, a thumbnail and a total price. The constructor creates each control and binds it by
 * property-name path to whatever object the list assigns as the cell's BindingContext. It also
 * attaches Edit and Delete context actions that pass that same object to its commands. SetLayouts
 * then nests the controls into horizontal and vertical stacks under WholeLayout, which becomes the
 * cell's View. The controls must exist before SetLayouts reads them, and WholeLayout must exist
 * before it is assigned to View.
 */
using System;
using Xamarin.Forms;
using FenviVex.PageModels.MiniShop;
using FFImageLoading.Forms;
using FFImageLoading.Work;
using FenviVex.Control;

namespace FenviVex.Pages.MiniShop
{
    public class SecondhandListViewCell : ViewCell
    {
        /// <summary>
        /// Backing fields like this one hold the control instances created in the constructor and
        /// SetLayouts, so the layout code and outside callers reach the same objects through the
        /// public properties.
        /// </summary>
        private Label addressLable;

        /// <summary>
        /// Each control property below follows one pattern: the setter returns early when
        /// object.Equals reports the same instance, so no change notification is raised. Otherwise
        /// it stores the value and calls OnPropertyChanged, which takes the property name from the
        /// caller.
        /// </summary>
        public Label AddressLable
        {
            get { return addressLable; }
            set
            {
                if (object.Equals(addressLable, value)) return;
                addressLable = value;
                OnPropertyChanged();
            }
        }
        private LabelBorder houseType;

        public LabelBorder HouseType
        {
            get { return houseType; }
            set
            {
                if (object.Equals(houseType, value)) return;
                houseType = value;
                OnPropertyChanged();
            }
        }
        private StackLayout houseTypeLine;

        public StackLayout HouseTypeLine
        {
            get { return houseTypeLine; }
            set
            {
                if (object.Equals(houseTypeLine, value)) return;
                houseTypeLine = value;
                OnPropertyChanged();
            }
        }
        private StackLayout firstRow;

        public StackLayout FirstRow
        {
            get { return firstRow; }
            set
            {
                if (object.Equals(firstRow, value)) return;
                firstRow = value;
                OnPropertyChanged();
            }
        }
        private Image roomImage;

        public Image RoomImage
        {
            get { return roomImage; }
            set
            {
                if (object.Equals(roomImage, value)) return;
                roomImage = value;
                OnPropertyChanged();
            }
        }
        private Label hotLable;

        public Label HotLable
        {
            get { return hotLable; }
            set
            {
                if (object.Equals(hotLable, value)) return;
                hotLable = value;
                OnPropertyChanged();
            }
        }
        private Grid roomImageAndHotLable;

        public Grid RoomImageAndHotLable
        {
            get { return roomImageAndHotLable; }
            set
            {
                if (object.Equals(roomImageAndHotLable, value)) return;
                roomImageAndHotLable = value;
                OnPropertyChanged();
            }
        }
        private Label environmentDescription;

        public Label EnvironmentDescription
        {
            get { return environmentDescription; }
            set
            {
                if (object.Equals(environmentDescription, value)) return;
                environmentDescription = value;
                OnPropertyChanged();
            }
        }
        private Label areaDescription;

        public Label AreaDescription
        {
            get { return areaDescription; }
            set
            {
                if (object.Equals(areaDescription, value)) return;
                areaDescription = value;
                OnPropertyChanged();
            }
        }
        private Label unitPrice;

        public Label UnitPrice
        {
            get { return unitPrice; }
            set
            {
                if (object.Equals(unitPrice, value)) return;
                unitPrice = value;
                OnPropertyChanged();
            }
        }
        private StackLayout areaDescriptionAndUnitPrice;

        public StackLayout AreaDescriptionAndUnitPrice
        {
            get { return areaDescriptionAndUnitPrice; }
            set
            {
                if (object.Equals(areaDescriptionAndUnitPrice, value)) return;
                areaDescriptionAndUnitPrice = value;
                OnPropertyChanged();
            }
        }
        private LabelBorder purpleLable;

        public LabelBorder PurpleLable
        {
            get { return purpleLable; }
            set
            {
                if (object.Equals(purpleLable, value)) return;
                purpleLable = value;
                OnPropertyChanged();
            }
        }
        private StackLayout purpleLableLine;

        public StackLayout PurpleLableLine
        {
            get { return purpleLableLine; }
            set
            {
                if (object.Equals(purpleLableLine, value)) return;
                purpleLableLine = value;
                OnPropertyChanged();
            }
        }
        private Label decorateLable;

        public Label DecorateLable
        {
            get { return decorateLable; }
            set
            {
                if (object.Equals(decorateLable, value)) return;
                decorateLable = value;
                OnPropertyChanged();
            }
        }
        private StackLayout decorateLableLine;

        public StackLayout DecorateLableLine
        {
            get { return decorateLableLine; }
            set
            {
                if (object.Equals(decorateLableLine, value)) return;
                decorateLableLine = value;
                OnPropertyChanged();
            }
        }
        private LabelBorder locationLable;

        public LabelBorder LocationLable
        {
            get { return locationLable; }
            set
            {
                if (object.Equals(locationLable, value)) return;
                locationLable = value;
                OnPropertyChanged();
            }
        }
        private StackLayout locationLableLine;

        public StackLayout LocationLableLine
        {
            get { return locationLableLine; }
            set
            {
                if (object.Equals(locationLableLine, value)) return;
                locationLableLine = value;
                OnPropertyChanged();
            }
        }
        private StackLayout decorateLableLineAndLocationLableLine;

        public StackLayout DecorateLableLineAndLocationLableLine
        {
            get { return decorateLableLineAndLocationLableLine; }
            set
            {
                if (object.Equals(decorateLableLineAndLocationLableLine, value)) return;
                decorateLableLineAndLocationLableLine = value;
                OnPropertyChanged();
            }
        }
        private Label totalPrice;

        public Label TotalPrice
        {
            get { return totalPrice; }
            set
            {
                if (object.Equals(totalPrice, value)) return;
                totalPrice = value;
                OnPropertyChanged();
            }
        }
        private StackLayout rightLayout;

        public StackLayout RightLayout
        {
            get { return rightLayout; }
            set
            {
                if (object.Equals(rightLayout, value)) return;
                rightLayout = value;
                OnPropertyChanged();
            }
        }
        private StackLayout secondRow;

        public StackLayout SecondRow
        {
            get { return secondRow; }
            set
            {
                if (object.Equals(secondRow, value)) return;
                secondRow = value;
                OnPropertyChanged();
            }
        }
        private Label id;

        public Label Id
        {
            get { return id; }
            set
            {
                if (object.Equals(id, value)) return;
                id = value;
                OnPropertyChanged();
            }
        }
        private StackLayout wholeLayout;

        public StackLayout WholeLayout
        {
            get { return wholeLayout; }
            set
            {
                if (object.Equals(wholeLayout, value)) return;
                wholeLayout = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Casts the current BindingContext with "as", so it yields null when the cell is bound to
        /// an object that is not a MiniShopMePageModel, including a plain listing item.
        /// </summary>
        public MiniShopMePageModel ViewModel
        {
            get { return this.BindingContext as MiniShopMePageModel; }
        }

        private double screenW;
        /// <summary>
        /// Raises a change notification only when the new width differs from the stored one,
        /// compared with plain double inequality.
        /// </summary>
        public double ScreenW
        {
            get { return screenW; }
            set
            {
                if (screenW != value)
                {
                    screenW = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// The order matters here: every control is created and bound first, SetLayouts then
        /// arranges those instances, and only then is WholeLayout handed to View.
        /// </summary>
        public SecondhandListViewCell()
        {
            // Reads the main page's width once at construction, so a later resize or rotation does
            // not update ScreenW for this cell.
            ScreenW = Application.Current.MainPage.Width;
            // Dark grey 13-point address text, centred vertically, that sits at the left of the
            // first row.
            AddressLable = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                FontSize = 13,
                TextColor = Color.FromHex("#333333"),
            };
            // Binding paths such as "AddressLable" resolve against the cell's BindingContext, so
            // the bound item must expose a property with exactly that name or the label stays
            // empty.
            AddressLable.SetBinding(Label.TextProperty, new Binding("AddressLable"));
            HouseType = new LabelBorder();
            // Both the tag text and its tint come from the item, so each listing can show a
            // differently coloured house-type tag.
            HouseType.SetBinding(LabelBorder.TintColorProperty, new Binding("HouseTypeColor"));
            HouseType.SetBinding(LabelBorder.LabelTextProperty, new Binding("HouseType"));


            // The thumbnail is fixed at 100 by 75 units with AspectFit, so the whole picture is
            // scaled to fit inside that box without cropping. Its height matches the 75-unit
            // RightLayout placed beside it.
            RoomImage = new Image
            {
                Aspect = Aspect.AspectFit,
                BackgroundColor = Color.Transparent,
                WidthRequest = 100,
                HeightRequest = 75,
                VerticalOptions = LayoutOptions.Center
            };
            // The Source binding takes the item's RoomImage value, which must be convertible to an
            // ImageSource.
            RoomImage.SetBinding(Image.SourceProperty, new Binding("RoomImage"));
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

            // Local width read separately from the ScreenW property, used only to size the
            // description label below.
            double screenW = Application.Current.MainPage.Width;
            // The description is capped at two thirds of the page width, and longer text is cut
            // with an ellipsis at the end. For example, a 360-unit-wide page gives 360 / 3 * 2 =
            // 240 units.
            EnvironmentDescription = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start,
                FontSize = 12,
                WidthRequest = screenW / 3 * 2,
                LineBreakMode = LineBreakMode.TailTruncation,
                TextColor = Color.FromHex("#333333"),
            };
            EnvironmentDescription.SetBinding(Label.TextProperty, new Binding("EnvironmentDescription"));
            // Grey 11-point area text, tail-truncated so a long value shrinks to fit beside the
            // unit price on the same line.
            AreaDescription = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                FontSize = 11,
                LineBreakMode = LineBreakMode.TailTruncation,
                TextColor = Color.FromHex("#afafaf"),
            };
            AreaDescription.SetBinding(Label.TextProperty, new Binding("AreaDescription"));
            // Red unit price with NoWrap, so it always stays on a single line next to the area
            // text.
            UnitPrice = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                FontSize = 11,
                TextColor = Color.FromHex("#ff1a09"),
                LineBreakMode = LineBreakMode.NoWrap
            };
            UnitPrice.SetBinding(Label.TextProperty, new Binding("UnitPrice"));
            PurpleLable = new LabelBorder();
            // The purple tag takes its text, tint and visibility from the item. The visibility
            // path "isVisiblePurpleLable" must point to a boolean property on that item.
            PurpleLable.SetBinding(LabelBorder.LabelTextProperty, new Binding("PurpleLable"));
            PurpleLable.SetBinding(LabelBorder.TintColorProperty, new Binding("PurpleLableColor"));
            PurpleLable.SetBinding(LabelBorder.IsVisibleProperty, new Binding("isVisiblePurpleLable"));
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
            DecorateLable.SetBinding(Label.TextProperty, new Binding("DecorateLable"));
            DecorateLable.SetBinding(Label.IsVisibleProperty, new Binding("isVisibleDecorateLable"));
            // The location tag follows the same three bindings as the purple tag, with its own
            // text, colour and visibility paths.
            LocationLable = new LabelBorder();
            LocationLable.SetBinding(LabelBorder.LabelTextProperty, new Binding("LocationLable"));
            LocationLable.SetBinding(LabelBorder.TintColorProperty, new Binding("LocationLableColor"));
            LocationLable.SetBinding(LabelBorder.IsVisibleProperty, new Binding("isVisibleLocationLable"));
            // TotalPrice fills the remaining space of its row and aligns its text to the end on
            // both axes. That puts the price at the bottom-right corner of the row.
            TotalPrice=new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                VerticalTextAlignment = TextAlignment.End,
                HorizontalTextAlignment = TextAlignment.End,                
                FontSize = 13,
                TextColor = Color.FromHex("#ff1a09"),
                Margin = new Thickness(0, 0, 0, 0),
            };
            TotalPrice.SetBinding(Label.TextProperty, new Binding("TotalPrice"));

            // The command binding uses the path "EditCommand" on the cell's BindingContext, so the
            // bound item itself must expose that command. The "." binding passes the whole item as
            // the command parameter.
            var edit = new MenuItem { Text = "编辑"};
            edit.SetBinding(MenuItem.CommandProperty, "EditCommand");
            edit.SetBinding(MenuItem.CommandParameterProperty, new Binding("."));
            // IsDestructive marks Delete as a destructive action, which the platform may show in a
            // warning style. It is bound the same way as Edit, to a "DeleteCommand" on the item.
            var delete = new MenuItem { Text = "删除", IsDestructive = true };
            delete.SetBinding(MenuItem.CommandProperty, "DeleteCommand");
            delete.SetBinding(MenuItem.CommandParameterProperty, new Binding("."));
            // Edit is added before Delete, so it comes first in the cell's context actions.
            ContextActions.Add(edit);
            ContextActions.Add(delete);

            // The listing's identifier is held in a hidden label. It is part of the visual tree
            // but never shown.
            Id = new Label
            {
             IsVisible = false
            };
            Id.SetBinding(Label.TextProperty, new Binding("Id"));
            // Must come after all controls above are created, because SetLayouts adds these same
            // instances to the containers it builds.
            SetLayouts();  // 设置界面布局
            // WholeLayout is only set inside SetLayouts, so this assignment depends on the call
            // just above.
            View = WholeLayout;
        }

        /// <summary>
        /// Each call builds new container stacks and assigns them to the layout properties, so each
        /// call raises change notifications for those properties. The resulting tree is
        /// WholeLayout, then FirstRow (address and tag), then SecondRow (thumbnail grid and
        /// RightLayout), then a separator line.
        /// </summary>
        public  void SetLayouts()
        { 
             // Left padding of 15 and top padding of 13 inset the whole row. Spacing 0 lets the
             // child rows' own padding control the vertical gaps.
             WholeLayout = new StackLayout
            {
                Padding = new Thickness(15, 13, 0, 0),
                Spacing = 0
            };
             // The hidden Id label comes first, so it stays part of the cell's view tree without
             // taking visible space.
             WholeLayout.Children.Add(Id);
             HouseTypeLine = new StackLayout
            {
                Padding = new Thickness(3, 0, 3, 0),
                Spacing = 0,
                BackgroundColor = Color.White,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            HouseTypeLine.Children.Add(HouseType);
            var houseTypeBorder = new StackLayout
            {
                Padding = new Thickness(0.5, 0.5, 0.5, 0.5),
                Spacing = 0,
                BackgroundColor = Color.FromHex("#ffa509"),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.End,
            };
            houseTypeBorder.Children.Add(HouseTypeLine);
            houseTypeBorder.SetBinding(StackLayout.BackgroundColorProperty, new Binding("HouseTypeColor"));
             // Horizontal first row with 5 units between children. Its right padding of 15 matches
             // SecondRow's right padding, so both rows end at the same right edge.
             FirstRow = new StackLayout
            {
                Padding = new Thickness(0, 0, 15, 0),
                Spacing = 5,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start,
                Orientation = StackOrientation.Horizontal
            };
             FirstRow.Children.Add(AddressLable);
             FirstRow.Children.Add(HouseType);
             WholeLayout.Children.Add(FirstRow);
             // Horizontal line holding the area text followed by the unit price. StartAndExpand
             // lets it take spare vertical space in RightLayout while staying at the top of that
             // space.
             AreaDescriptionAndUnitPrice = new StackLayout
            {
                Padding = new Thickness(0, 0, 0, 0),
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Orientation = StackOrientation.Horizontal,
            };
             AreaDescriptionAndUnitPrice.Children.Add(AreaDescription);
             AreaDescriptionAndUnitPrice.Children.Add(UnitPrice);


             PurpleLableLine = new StackLayout
            {
                Padding = new Thickness(3, 0, 3, 0),
                Spacing = 0,
                BackgroundColor = Color.White,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
            };
            PurpleLableLine.Children.Add(PurpleLable);
            var purpleLableBorder = new StackLayout
            {
                Padding = new Thickness(0.5, 0.5, 0.5, 0.5),
                Spacing = 0,
                BackgroundColor = Color.FromHex("#9f7be7"),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.End,
            };
            purpleLableBorder.Children.Add(PurpleLableLine);
            purpleLableBorder.SetBinding(StackLayout.IsVisibleProperty, new Binding("isVisiblePurpleLable"));
             LocationLableLine = new StackLayout
            {
                Padding = new Thickness(3, 0, 3, 0),
                Spacing = 0,
                BackgroundColor = Color.White,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
            };
            LocationLableLine.Children.Add(LocationLable);
            var locationLableBorder = new StackLayout
            {
                Padding = new Thickness(0.5, 0.5, 0.5, 0.5),
                Spacing = 0,
                BackgroundColor = Color.FromHex("#ffa509"),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.End,
            };
            locationLableBorder.Children.Add(LocationLableLine);
            locationLableBorder.SetBinding(StackLayout.IsVisibleProperty, new Binding("isVisibleLocationLable"));
            // Bottom line of the right column, holding the tags and the total price. Because
            // TotalPrice is last and FillAndExpand, it takes whatever width the tags leave free.
            DecorateLableLineAndLocationLableLine= new StackLayout
            {
                Padding = new Thickness(0, 0, 0, 0),
                Spacing = 5,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.End,
                Orientation = StackOrientation.Horizontal
            };
            DecorateLableLineAndLocationLableLine.Children.Add(PurpleLable);
            DecorateLableLineAndLocationLableLine.Children.Add(LocationLable);
            DecorateLableLineAndLocationLableLine.Children.Add(TotalPrice);
            // Vertical right column with a fixed height of 75, the same as the thumbnail. It
            // stacks the description, the area and price line, and the tag and total line.
            RightLayout = new StackLayout
            {
                Padding = new Thickness(0,0,0,0),
                Spacing = 5,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest=75,
            };
            RightLayout.Children.Add(EnvironmentDescription);
            RightLayout.Children.Add(AreaDescriptionAndUnitPrice);
            RightLayout.Children.Add(DecorateLableLineAndLocationLableLine);
            
            // Fixed 100 by 75 container for the thumbnail, with no spacing, so its size matches
            // RoomImage exactly.
            RoomImageAndHotLable = new Grid
            {
                 Padding=new Thickness(0,0,0,0),
                 
                 HeightRequest=75, 
                 WidthRequest=100,
                 VerticalOptions=LayoutOptions.Center,
                 RowSpacing=0,
                 ColumnSpacing=0,
                
            };
            // One star-sized column gives the grid's whole 100-unit width to the image.
            RoomImageAndHotLable.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            RoomImageAndHotLable.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            // The two numbers are column and row: column 0, row 1.
            RoomImageAndHotLable.Children.Add(RoomImage, 0, 1);
             // Horizontal second row placing the thumbnail grid left of RightLayout. Its top
             // padding of 10 separates it from FirstRow, and its bottom padding of 15 leaves room
             // above the separator.
             SecondRow = new StackLayout
            {
                 Padding = new Thickness(0, 10, 15, 15),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Orientation = StackOrientation.Horizontal
            };
             SecondRow.Children.Add(RoomImageAndHotLable);
             SecondRow.Children.Add(RightLayout);
             WholeLayout.Children.Add(SecondRow);
             // A new separator is created for each cell, because a view can have only one parent.
             WholeLayout.Children.Add(CreateLine());
        }
        /// <summary>
        /// Each call returns a new 0.5-unit-high light grey BoxView that stretches to the full
        /// width of its parent. It is used as the divider under each row.
        /// </summary>
        public static BoxView CreateLine()
		{
			return new BoxView
			{
				Margin = new Thickness(0,0,0,0),
				HeightRequest = 0.5,
				BackgroundColor = Color.FromHex("#eeeeee"),
				HorizontalOptions = LayoutOptions.FillAndExpand
                 
			};
		}
    }
}
