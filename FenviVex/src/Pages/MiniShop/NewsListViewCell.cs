/*
 * Builds one list row entirely in code, with no markup. The constructor creates each label, image
 * and LabelBorder, binds what they show to property paths on the cell's BindingContext, and adds
 * Edit and Delete context actions. It then calls SetLayouts to nest the controls into stack
 * layouts and a grid, and hands the outer layout to the cell as its View. The row has a header
 * line with the address and a house-type tag, then an image with a small label over it beside a
 * three-line right column, then a thin separator. The order of calls matters: every control must
 * exist before SetLayouts places it, and View can be set only after SetLayouts has assigned
 * WholeLayout.
 */
#pragma warning disable 1591

namespace FenviVex.Pages.MiniShop {
    /// <summary>
    /// The cell holds no data of its own: everything it shows comes from bindings, so the bound
    /// item must expose AddressLable, HouseType, HouseTypeColor, RoomImage, HotLable,
    /// EnvironmentDescription, AreaDescription, UnitPrice, PurpleLable, PurpleLableColor,
    /// isVisiblePurpleLable, DecorateLable, isVisibleDecorateLable, LocationLable,
    /// LocationLableColor, isVisibleLocationLable, TotalPrice, Id, EditCommand and DeleteCommand.
    /// Any path the item lacks leaves that control at its default value.
    /// </summary>
    public class NewsListViewCell : global::Xamarin.Forms.ViewCell {
        /// <summary>
        /// Backing fields for the public properties below. Only the property setters write them,
        /// and the constructor and SetLayouts always assign through those properties, so every
        /// assignment goes through the change check.
        /// </summary>
        global::Xamarin.Forms.Label addressLable;
        global::FenviVex.Control.LabelBorder houseType;
        global::Xamarin.Forms.StackLayout houseTypeLine;
        global::Xamarin.Forms.StackLayout firstRow;
        global::Xamarin.Forms.Image roomImage;
        global::Xamarin.Forms.Label hotLable;
        global::Xamarin.Forms.Grid roomImageAndHotLable;
        global::Xamarin.Forms.Label environmentDescription;
        global::Xamarin.Forms.Label areaDescription;
        global::Xamarin.Forms.Label unitPrice;
        global::Xamarin.Forms.StackLayout areaDescriptionAndUnitPrice;
        global::FenviVex.Control.LabelBorder purpleLable;
        global::Xamarin.Forms.StackLayout purpleLableLine;
        global::Xamarin.Forms.Label decorateLable;
        global::Xamarin.Forms.StackLayout decorateLableLine;
        global::FenviVex.Control.LabelBorder locationLable;
        global::Xamarin.Forms.StackLayout locationLableLine;
        global::Xamarin.Forms.StackLayout decorateLableLineAndLocationLableLine;
        global::Xamarin.Forms.Label totalPrice;
        global::Xamarin.Forms.StackLayout rightLayout;
        global::Xamarin.Forms.StackLayout secondRow;
        global::Xamarin.Forms.Label id;
        global::Xamarin.Forms.StackLayout wholeLayout;
        
        /// <summary>
        /// Every property in this class follows the same pattern: the getter returns the field, and
        /// the setter stores the value and calls OnPropertyChanged with the property's name, but
        /// only when the new value differs from the old one.
        /// </summary>
        public global::Xamarin.Forms.Label AddressLable {
            get {
                return this.addressLable;
            }
            set {
                // This is the static object.Equals, so it copes with a null field or a null value
                // without throwing. Assigning the control the property already holds, for example
                // setting AddressLable to its own label again, raises no notification.
                if ((object.Equals(this.addressLable, value) == false)) {
                    this.addressLable = value;
                    this.OnPropertyChanged("AddressLable");
                }
            }
        }
        
        public global::FenviVex.Control.LabelBorder HouseType {
            get {
                return this.houseType;
            }
            set {
                if ((object.Equals(this.houseType, value) == false)) {
                    this.houseType = value;
                    this.OnPropertyChanged("HouseType");
                }
            }
        }
        
        public global::Xamarin.Forms.StackLayout HouseTypeLine {
            get {
                return this.houseTypeLine;
            }
            set {
                if ((object.Equals(this.houseTypeLine, value) == false)) {
                    this.houseTypeLine = value;
                    this.OnPropertyChanged("HouseTypeLine");
                }
            }
        }
        
        public global::Xamarin.Forms.StackLayout FirstRow {
            get {
                return this.firstRow;
            }
            set {
                if ((object.Equals(this.firstRow, value) == false)) {
                    this.firstRow = value;
                    this.OnPropertyChanged("FirstRow");
                }
            }
        }
        
        public global::Xamarin.Forms.Image RoomImage {
            get {
                return this.roomImage;
            }
            set {
                if ((object.Equals(this.roomImage, value) == false)) {
                    this.roomImage = value;
                    this.OnPropertyChanged("RoomImage");
                }
            }
        }
        
        public global::Xamarin.Forms.Label HotLable {
            get {
                return this.hotLable;
            }
            set {
                if ((object.Equals(this.hotLable, value) == false)) {
                    this.hotLable = value;
                    this.OnPropertyChanged("HotLable");
                }
            }
        }
        
        public global::Xamarin.Forms.Grid RoomImageAndHotLable {
            get {
                return this.roomImageAndHotLable;
            }
            set {
                if ((object.Equals(this.roomImageAndHotLable, value) == false)) {
                    this.roomImageAndHotLable = value;
                    this.OnPropertyChanged("RoomImageAndHotLable");
                }
            }
        }
        
        public global::Xamarin.Forms.Label EnvironmentDescription {
            get {
                return this.environmentDescription;
            }
            set {
                if ((object.Equals(this.environmentDescription, value) == false)) {
                    this.environmentDescription = value;
                    this.OnPropertyChanged("EnvironmentDescription");
                }
            }
        }
        
        public global::Xamarin.Forms.Label AreaDescription {
            get {
                return this.areaDescription;
            }
            set {
                if ((object.Equals(this.areaDescription, value) == false)) {
                    this.areaDescription = value;
                    this.OnPropertyChanged("AreaDescription");
                }
            }
        }
        
        public global::Xamarin.Forms.Label UnitPrice {
            get {
                return this.unitPrice;
            }
            set {
                if ((object.Equals(this.unitPrice, value) == false)) {
                    this.unitPrice = value;
                    this.OnPropertyChanged("UnitPrice");
                }
            }
        }
        
        public global::Xamarin.Forms.StackLayout AreaDescriptionAndUnitPrice {
            get {
                return this.areaDescriptionAndUnitPrice;
            }
            set {
                if ((object.Equals(this.areaDescriptionAndUnitPrice, value) == false)) {
                    this.areaDescriptionAndUnitPrice = value;
                    this.OnPropertyChanged("AreaDescriptionAndUnitPrice");
                }
            }
        }
        
        public global::FenviVex.Control.LabelBorder PurpleLable {
            get {
                return this.purpleLable;
            }
            set {
                if ((object.Equals(this.purpleLable, value) == false)) {
                    this.purpleLable = value;
                    this.OnPropertyChanged("PurpleLable");
                }
            }
        }
        
        public global::Xamarin.Forms.StackLayout PurpleLableLine {
            get {
                return this.purpleLableLine;
            }
            set {
                if ((object.Equals(this.purpleLableLine, value) == false)) {
                    this.purpleLableLine = value;
                    this.OnPropertyChanged("PurpleLableLine");
                }
            }
        }
        
        public global::Xamarin.Forms.Label DecorateLable {
            get {
                return this.decorateLable;
            }
            set {
                if ((object.Equals(this.decorateLable, value) == false)) {
                    this.decorateLable = value;
                    this.OnPropertyChanged("DecorateLable");
                }
            }
        }
        
        public global::Xamarin.Forms.StackLayout DecorateLableLine {
            get {
                return this.decorateLableLine;
            }
            set {
                if ((object.Equals(this.decorateLableLine, value) == false)) {
                    this.decorateLableLine = value;
                    this.OnPropertyChanged("DecorateLableLine");
                }
            }
        }
        
        public global::FenviVex.Control.LabelBorder LocationLable {
            get {
                return this.locationLable;
            }
            set {
                if ((object.Equals(this.locationLable, value) == false)) {
                    this.locationLable = value;
                    this.OnPropertyChanged("LocationLable");
                }
            }
        }
        
        public global::Xamarin.Forms.StackLayout LocationLableLine {
            get {
                return this.locationLableLine;
            }
            set {
                if ((object.Equals(this.locationLableLine, value) == false)) {
                    this.locationLableLine = value;
                    this.OnPropertyChanged("LocationLableLine");
                }
            }
        }
        
        public global::Xamarin.Forms.StackLayout DecorateLableLineAndLocationLableLine {
            get {
                return this.decorateLableLineAndLocationLableLine;
            }
            set {
                if ((object.Equals(this.decorateLableLineAndLocationLableLine, value) == false)) {
                    this.decorateLableLineAndLocationLableLine = value;
                    this.OnPropertyChanged("DecorateLableLineAndLocationLableLine");
                }
            }
        }
        
        public global::Xamarin.Forms.Label TotalPrice {
            get {
                return this.totalPrice;
            }
            set {
                if ((object.Equals(this.totalPrice, value) == false)) {
                    this.totalPrice = value;
                    this.OnPropertyChanged("TotalPrice");
                }
            }
        }
        
        public global::Xamarin.Forms.StackLayout RightLayout {
            get {
                return this.rightLayout;
            }
            set {
                if ((object.Equals(this.rightLayout, value) == false)) {
                    this.rightLayout = value;
                    this.OnPropertyChanged("RightLayout");
                }
            }
        }
        
        public global::Xamarin.Forms.StackLayout SecondRow {
            get {
                return this.secondRow;
            }
            set {
                if ((object.Equals(this.secondRow, value) == false)) {
                    this.secondRow = value;
                    this.OnPropertyChanged("SecondRow");
                }
            }
        }
        
        public global::Xamarin.Forms.Label Id {
            get {
                return this.id;
            }
            set {
                if ((object.Equals(this.id, value) == false)) {
                    this.id = value;
                    this.OnPropertyChanged("Id");
                }
            }
        }
        
        /// <summary>
        /// Root of the visual tree. SetLayouts assigns it, and the constructor then copies it into
        /// base.View. The setter does not touch View, so replacing WholeLayout later does not
        /// change what the cell shows unless View is set again.
        /// </summary>
        public global::Xamarin.Forms.StackLayout WholeLayout {
            get {
                return this.wholeLayout;
            }
            set {
                if ((object.Equals(this.wholeLayout, value) == false)) {
                    this.wholeLayout = value;
                    this.OnPropertyChanged("WholeLayout");
                }
            }
        }
        
        /// <summary>
        /// Creates every control first, then the context actions and the hidden Id label, then
        /// builds the layout tree, and sets View last. Each binding path is resolved against the
        /// cell's BindingContext, which is the row's item when the cell is used as a list template.
        /// </summary>
        public NewsListViewCell() {
            global::Xamarin.Forms.Label label6 = new global::Xamarin.Forms.Label();
            label6.HorizontalOptions = global::Xamarin.Forms.LayoutOptions.Start;
            label6.VerticalOptions = global::Xamarin.Forms.LayoutOptions.Center;
            label6.FontSize = 13;
            label6.TextColor = global::Xamarin.Forms.Color.FromHex("#333333");
            label6.LineBreakMode = global::Xamarin.Forms.LineBreakMode.TailTruncation;
            // The label is stored through the property first, so the binding attaches to the
            // stored instance. Its text comes from the item's AddressLable, and TailTruncation
            // cuts a long address to one line ending in an ellipsis.
            this.AddressLable = label6;
            this.AddressLable.SetBinding(global::Xamarin.Forms.Label.TextProperty, new global::Xamarin.Forms.Binding("AddressLable"));
            // WidthRequest 32 keeps the tag narrow. StartAndExpand lets the tag claim FirstRow's
            // spare width while it stays at the start of that space, directly after the address.
            this.HouseType = new global::FenviVex.Control.LabelBorder {
                HorizontalOptions = global::Xamarin.Forms.LayoutOptions.StartAndExpand,
                WidthRequest = 32
            };
            // Both the tint and the text of this tag come from the item, through HouseTypeColor
            // and HouseType.
            this.HouseType.SetBinding(global::FenviVex.Control.LabelBorder.TintColorProperty, new global::Xamarin.Forms.Binding("HouseTypeColor"));
            this.HouseType.SetBinding(global::FenviVex.Control.LabelBorder.LabelTextProperty, new global::Xamarin.Forms.Binding("HouseType"));
            global::Xamarin.Forms.Image image = new global::Xamarin.Forms.Image();
            // AspectFill scales the picture until it covers the whole 100 by 75 box and crops
            // whatever overflows. Pictures of any shape therefore fill the same area.
            image.Aspect = global::Xamarin.Forms.Aspect.AspectFill;
            image.BackgroundColor = global::Xamarin.Forms.Color.Transparent;
            image.WidthRequest = 100;
            image.HeightRequest = 75;
            image.VerticalOptions = global::Xamarin.Forms.LayoutOptions.Center;
            this.RoomImage = image;
            // Source is bound to the item's RoomImage, so the item must supply an ImageSource or a
            // value the binding can convert, such as a string.
            this.RoomImage.SetBinding(global::Xamarin.Forms.Image.SourceProperty, new global::Xamarin.Forms.Binding("RoomImage"));
            // A small 35 by 20 label with white text on red, centered both ways. SetLayouts later
            // puts it in the same grid cell as the image, so it is drawn over the picture.
            global::Xamarin.Forms.Label label7 = new global::Xamarin.Forms.Label();
            label7.WidthRequest = 35;
            label7.HeightRequest = 20;
            label7.BackgroundColor = global::Xamarin.Forms.Color.Red;
            label7.TextColor = global::Xamarin.Forms.Color.White;
            label7.FontSize = 11;
            label7.HorizontalOptions = global::Xamarin.Forms.LayoutOptions.Start;
            label7.VerticalOptions = global::Xamarin.Forms.LayoutOptions.Start;
            label7.HorizontalTextAlignment = global::Xamarin.Forms.TextAlignment.Center;
            label7.VerticalTextAlignment = global::Xamarin.Forms.TextAlignment.Center;
            this.HotLable = label7;
            this.HotLable.SetBinding(global::Xamarin.Forms.Label.TextProperty, new global::Xamarin.Forms.Binding("HotLable"));
            // Read once, when the cell is built. Application.Current.MainPage must already be set,
            // or this line throws. The value is the page width at that moment, so a later rotation
            // or resize does not change cells that already exist.
            double width = global::Xamarin.Forms.Application.Current.MainPage.Width;
            global::Xamarin.Forms.Label label8 = new global::Xamarin.Forms.Label();
            label8.HorizontalOptions = global::Xamarin.Forms.LayoutOptions.Start;
            label8.VerticalOptions = global::Xamarin.Forms.LayoutOptions.Center;
            // Two thirds of the page width. For example, a page 360 wide gives (360 / 3) * 2 =
            // 240, which limits how much of the one truncated description line is shown.
            label8.WidthRequest = (width / 3) * 2;
            label8.FontSize = 12;
            label8.LineBreakMode = global::Xamarin.Forms.LineBreakMode.TailTruncation;
            label8.TextColor = global::Xamarin.Forms.Color.FromHex("#333333");
            this.EnvironmentDescription = label8;
            this.EnvironmentDescription.SetBinding(global::Xamarin.Forms.Label.TextProperty, new global::Xamarin.Forms.Binding("EnvironmentDescription"));
            // Secondary line text: font 11 in grey, truncated at the tail. It sits at the start of
            // the horizontal layout it shares with UnitPrice.
            global::Xamarin.Forms.Label label9 = new global::Xamarin.Forms.Label();
            label9.HorizontalOptions = global::Xamarin.Forms.LayoutOptions.Start;
            label9.VerticalOptions = global::Xamarin.Forms.LayoutOptions.Center;
            label9.LineBreakMode = global::Xamarin.Forms.LineBreakMode.TailTruncation;
            label9.FontSize = 11;
            label9.TextColor = global::Xamarin.Forms.Color.FromHex("#afafaf");
            this.AreaDescription = label9;
            this.AreaDescription.SetBinding(global::Xamarin.Forms.Label.TextProperty, new global::Xamarin.Forms.Binding("AreaDescription"));
            // UnitPrice sets no LineBreakMode, unlike AreaDescription next to it. Its color
            // #ff1a09 matches TotalPrice, so both prices look the same.
            global::Xamarin.Forms.Label label10 = new global::Xamarin.Forms.Label();
            label10.HorizontalOptions = global::Xamarin.Forms.LayoutOptions.Start;
            label10.VerticalOptions = global::Xamarin.Forms.LayoutOptions.Center;
            label10.FontSize = 12;
            label10.TextColor = global::Xamarin.Forms.Color.FromHex("#ff1a09");
            this.UnitPrice = label10;
            this.UnitPrice.SetBinding(global::Xamarin.Forms.Label.TextProperty, new global::Xamarin.Forms.Binding("UnitPrice"));
            // Created with default settings. Its text, tint and visibility all come from the item.
            // The visibility path isVisiblePurpleLable starts with a lowercase letter, and binding
            // paths are case-sensitive, so the item's property must use exactly that spelling.
            this.PurpleLable = new global::FenviVex.Control.LabelBorder();
            this.PurpleLable.SetBinding(global::FenviVex.Control.LabelBorder.LabelTextProperty, new global::Xamarin.Forms.Binding("PurpleLable"));
            this.PurpleLable.SetBinding(global::FenviVex.Control.LabelBorder.TintColorProperty, new global::Xamarin.Forms.Binding("PurpleLableColor"));
            // IsVisibleProperty is the inherited VisualElement property, reached here through
            // LabelBorder. SetLayouts binds the same path on the colored layout that frames this
            // tag, so the tag and its frame follow one flag.
            this.PurpleLable.SetBinding(global::FenviVex.Control.LabelBorder.IsVisibleProperty, new global::Xamarin.Forms.Binding("isVisiblePurpleLable"));
            // White background, green text centered both ways, and FillAndExpand, so the text sits
            // in the middle of whatever space the label is given.
            global::Xamarin.Forms.Label label11 = new global::Xamarin.Forms.Label();
            label11.HorizontalOptions = global::Xamarin.Forms.LayoutOptions.FillAndExpand;
            label11.VerticalOptions = global::Xamarin.Forms.LayoutOptions.FillAndExpand;
            label11.BackgroundColor = global::Xamarin.Forms.Color.White;
            label11.FontSize = 11;
            label11.TextColor = global::Xamarin.Forms.Color.FromHex("#7ed255");
            label11.HorizontalTextAlignment = global::Xamarin.Forms.TextAlignment.Center;
            label11.VerticalTextAlignment = global::Xamarin.Forms.TextAlignment.Center;
            this.DecorateLable = label11;
            this.DecorateLable.SetBinding(global::Xamarin.Forms.Label.TextProperty, new global::Xamarin.Forms.Binding("DecorateLable"));
            // Visibility comes from the lowercase path isVisibleDecorateLable, which the item must
            // match exactly.
            this.DecorateLable.SetBinding(global::Xamarin.Forms.VisualElement.IsVisibleProperty, new global::Xamarin.Forms.Binding("isVisibleDecorateLable"));
            // The same three bindings as PurpleLable, using the Location paths.
            // isVisibleLocationLable also drives LocationLable's framing layout in SetLayouts.
            this.LocationLable = new global::FenviVex.Control.LabelBorder();
            this.LocationLable.SetBinding(global::FenviVex.Control.LabelBorder.LabelTextProperty, new global::Xamarin.Forms.Binding("LocationLable"));
            this.LocationLable.SetBinding(global::FenviVex.Control.LabelBorder.TintColorProperty, new global::Xamarin.Forms.Binding("LocationLableColor"));
            this.LocationLable.SetBinding(global::FenviVex.Control.LabelBorder.IsVisibleProperty, new global::Xamarin.Forms.Binding("isVisibleLocationLable"));
            // FillAndExpand makes the label take the remaining width and height of its row. With
            // End alignment in both directions, the price text sits in the bottom-right corner of
            // that space.
            global::Xamarin.Forms.Label label12 = new global::Xamarin.Forms.Label();
            label12.HorizontalOptions = global::Xamarin.Forms.LayoutOptions.FillAndExpand;
            label12.VerticalOptions = global::Xamarin.Forms.LayoutOptions.FillAndExpand;
            label12.VerticalTextAlignment = global::Xamarin.Forms.TextAlignment.End;
            label12.HorizontalTextAlignment = global::Xamarin.Forms.TextAlignment.End;
            label12.FontSize = 13;
            label12.TextColor = global::Xamarin.Forms.Color.FromHex("#ff1a09");
            label12.Margin = new global::Xamarin.Forms.Thickness(0, 0, 0, 0);
            this.TotalPrice = label12;
            this.TotalPrice.SetBinding(global::Xamarin.Forms.Label.TextProperty, new global::Xamarin.Forms.Binding("TotalPrice"));
            // The first context action. Its Text is the caption shown in the menu, and its command
            // comes from the item's EditCommand.
            global::Xamarin.Forms.MenuItem menuItem = new global::Xamarin.Forms.MenuItem {
                Text = "编辑"
            };
            // This extension overload builds a Binding from the path string, just as new
            // Binding("EditCommand") would. The command is looked up on the row's item, not on the
            // page, so the item must expose it.
            global::Xamarin.Forms.BindableObjectExtensions.SetBinding(menuItem, global::Xamarin.Forms.MenuItem.CommandProperty, "EditCommand");
            // The path "." binds to the BindingContext itself, so when the action runs the command
            // receives the whole row item as its parameter.
            menuItem.SetBinding(global::Xamarin.Forms.MenuItem.CommandParameterProperty, new global::Xamarin.Forms.Binding("."));
            // The second action is bound to DeleteCommand. IsDestructive flags it as destructive,
            // which a platform may use to style it differently.
            global::Xamarin.Forms.MenuItem menuItem2 = new global::Xamarin.Forms.MenuItem {
                Text = "删除",
                IsDestructive = true
            };
            global::Xamarin.Forms.BindableObjectExtensions.SetBinding(menuItem2, global::Xamarin.Forms.MenuItem.CommandProperty, "DeleteCommand");
            menuItem2.SetBinding(global::Xamarin.Forms.MenuItem.CommandParameterProperty, new global::Xamarin.Forms.Binding("."));
            // Added in this order, so the Edit action comes before the Delete action in
            // ContextActions.
            this.ContextActions.Add(menuItem);
            this.ContextActions.Add(menuItem2);
            // A hidden label whose text carries the item's Id. SetLayouts adds it as the first
            // child of WholeLayout, but IsVisible false keeps it from being shown.
            this.Id = new global::Xamarin.Forms.Label();
            this.Id.IsVisible = false;
            this.Id.SetBinding(global::Xamarin.Forms.Label.TextProperty, new global::Xamarin.Forms.Binding("Id"));
            // This call must come after every control above exists, because SetLayouts reads them
            // through the properties and adds them to layouts. Calling it earlier would give those
            // layouts null children.
            this.SetLayouts();
            // WholeLayout is assigned only inside SetLayouts, so this line has to follow that
            // call; otherwise View would be set to null.
            base.View = this.WholeLayout;
        }
        
        /// <summary>
        /// Builds the containers around the controls the constructor made and stores the main ones
        /// in properties. Each call creates a new WholeLayout but does not itself update View, so a
        /// second call is not shown unless View is reassigned.
        /// </summary>
        public void SetLayouts() {
            global::Xamarin.Forms.StackLayout stackLayout = new global::Xamarin.Forms.StackLayout();
            // Thickness takes left, top, right, bottom: 15 on the left, 13 on top and none on the
            // right. The separator added at the end therefore runs to the cell's right edge, while
            // each row adds its own right padding of 15.
            stackLayout.Padding = new global::Xamarin.Forms.Thickness(15, 13, 0, 0);
            stackLayout.Spacing = 0;
            this.WholeLayout = stackLayout;
            this.WholeLayout.Children.Add(this.Id);
            // The first row is horizontal and holds the address and the house-type tag 5 apart.
            // Start vertical options keep it at the top of the cell.
            global::Xamarin.Forms.StackLayout stackLayout2 = new global::Xamarin.Forms.StackLayout();
            stackLayout2.Padding = new global::Xamarin.Forms.Thickness(0, 0, 15, 0);
            stackLayout2.Spacing = 5;
            stackLayout2.HorizontalOptions = global::Xamarin.Forms.LayoutOptions.Fill;
            stackLayout2.VerticalOptions = global::Xamarin.Forms.LayoutOptions.Start;
            stackLayout2.Orientation = global::Xamarin.Forms.StackOrientation.Horizontal;
            stackLayout2.Children.Add(this.AddressLable);
            stackLayout2.Children.Add(this.HouseType);
            this.FirstRow = stackLayout2;
            this.WholeLayout.Children.Add(this.FirstRow);
            // Holds AreaDescription and UnitPrice side by side, 2 apart. The layout becomes the
            // second line of the right column.
            global::Xamarin.Forms.StackLayout stackLayout3 = new global::Xamarin.Forms.StackLayout();
            stackLayout3.Padding = new global::Xamarin.Forms.Thickness(0, 0, 0, 0);
            stackLayout3.Spacing = 2;
            stackLayout3.HorizontalOptions = global::Xamarin.Forms.LayoutOptions.FillAndExpand;
            stackLayout3.VerticalOptions = global::Xamarin.Forms.LayoutOptions.StartAndExpand;
            stackLayout3.Orientation = global::Xamarin.Forms.StackOrientation.Horizontal;
            stackLayout3.Children.Add(this.AreaDescription);
            stackLayout3.Children.Add(this.UnitPrice);
            this.AreaDescriptionAndUnitPrice = stackLayout3;
            // A white inner layout with 3 of padding on the left and right around PurpleLable. The
            // layout that follows wraps it in a colored frame.
            global::Xamarin.Forms.StackLayout stackLayout4 = new global::Xamarin.Forms.StackLayout();
            stackLayout4.Padding = new global::Xamarin.Forms.Thickness(3, 0, 3, 0);
            stackLayout4.Spacing = 0;
            stackLayout4.BackgroundColor = global::Xamarin.Forms.Color.White;
            stackLayout4.HorizontalOptions = global::Xamarin.Forms.LayoutOptions.Center;
            stackLayout4.VerticalOptions = global::Xamarin.Forms.LayoutOptions.Center;
            stackLayout4.Children.Add(this.PurpleLable);
            this.PurpleLableLine = stackLayout4;
            global::Xamarin.Forms.StackLayout stackLayout5 = new global::Xamarin.Forms.StackLayout();
            // A padding of 0.5 on a colored background around the white inner layout leaves a
            // colored edge 0.5 wide on every side, which draws a thin frame. The framing layout
            // for LocationLable below repeats this with its own color.
            stackLayout5.Padding = new global::Xamarin.Forms.Thickness(0.5, 0.5, 0.5, 0.5);
            stackLayout5.Spacing = 0;
            stackLayout5.BackgroundColor = global::Xamarin.Forms.Color.FromHex("#9f7be7");
            stackLayout5.HorizontalOptions = global::Xamarin.Forms.LayoutOptions.Start;
            stackLayout5.VerticalOptions = global::Xamarin.Forms.LayoutOptions.End;
            stackLayout5.Children.Add(this.PurpleLableLine);
            global::Xamarin.Forms.StackLayout stackLayout6 = stackLayout5;
            stackLayout6.SetBinding(global::Xamarin.Forms.VisualElement.IsVisibleProperty, new global::Xamarin.Forms.Binding("isVisiblePurpleLable"));
            // The same white inner layout as above, this time around LocationLable.
            global::Xamarin.Forms.StackLayout stackLayout7 = new global::Xamarin.Forms.StackLayout();
            stackLayout7.Padding = new global::Xamarin.Forms.Thickness(3, 0, 3, 0);
            stackLayout7.Spacing = 0;
            stackLayout7.BackgroundColor = global::Xamarin.Forms.Color.White;
            stackLayout7.HorizontalOptions = global::Xamarin.Forms.LayoutOptions.Start;
            stackLayout7.VerticalOptions = global::Xamarin.Forms.LayoutOptions.Center;
            stackLayout7.Children.Add(this.LocationLable);
            this.LocationLableLine = stackLayout7;
            global::Xamarin.Forms.StackLayout stackLayout8 = new global::Xamarin.Forms.StackLayout();
            stackLayout8.Padding = new global::Xamarin.Forms.Thickness(0.5, 0.5, 0.5, 0.5);
            stackLayout8.Spacing = 0;
            stackLayout8.BackgroundColor = global::Xamarin.Forms.Color.FromHex("#ffa509");
            stackLayout8.HorizontalOptions = global::Xamarin.Forms.LayoutOptions.Start;
            stackLayout8.VerticalOptions = global::Xamarin.Forms.LayoutOptions.End;
            stackLayout8.Children.Add(this.LocationLableLine);
            global::Xamarin.Forms.StackLayout stackLayout9 = stackLayout8;
            stackLayout9.SetBinding(global::Xamarin.Forms.VisualElement.IsVisibleProperty, new global::Xamarin.Forms.Binding("isVisibleLocationLable"));
            // The bottom line of the right column: PurpleLable, LocationLable and TotalPrice in
            // one row, 5 apart. TotalPrice's FillAndExpand takes the width that is left, so its
            // end-aligned text lands at the right.
            global::Xamarin.Forms.StackLayout stackLayout10 = new global::Xamarin.Forms.StackLayout();
            stackLayout10.Padding = new global::Xamarin.Forms.Thickness(0, 0, 0, 0);
            stackLayout10.Spacing = 5;
            stackLayout10.HorizontalOptions = global::Xamarin.Forms.LayoutOptions.FillAndExpand;
            stackLayout10.VerticalOptions = global::Xamarin.Forms.LayoutOptions.End;
            stackLayout10.Orientation = global::Xamarin.Forms.StackOrientation.Horizontal;
            stackLayout10.Children.Add(this.PurpleLable);
            stackLayout10.Children.Add(this.LocationLable);
            stackLayout10.Children.Add(this.TotalPrice);
            this.DecorateLableLineAndLocationLableLine = stackLayout10;
            global::Xamarin.Forms.StackLayout stackLayout11 = new global::Xamarin.Forms.StackLayout();
            stackLayout11.HorizontalOptions = global::Xamarin.Forms.LayoutOptions.FillAndExpand;
            stackLayout11.VerticalOptions = global::Xamarin.Forms.LayoutOptions.FillAndExpand;
            stackLayout11.Orientation = global::Xamarin.Forms.StackOrientation.Horizontal;
            stackLayout11.Children.Add(this.DecorateLableLineAndLocationLableLine);
            global::Xamarin.Forms.StackLayout stackLayout12 = stackLayout11;
            // The right column stacks, from top to bottom, the environment description, the area
            // and unit price line, and the tags and total price line.
            global::Xamarin.Forms.StackLayout stackLayout13 = new global::Xamarin.Forms.StackLayout();
            stackLayout13.HorizontalOptions = global::Xamarin.Forms.LayoutOptions.Fill;
            stackLayout13.VerticalOptions = global::Xamarin.Forms.LayoutOptions.Fill;
            stackLayout13.Children.Add(this.EnvironmentDescription);
            stackLayout13.Children.Add(this.AreaDescriptionAndUnitPrice);
            stackLayout13.Children.Add(this.DecorateLableLineAndLocationLableLine);
            this.RightLayout = stackLayout13;
            // The grid is 100 by 75, the same size as RoomImage, so the label drawn over the
            // picture is laid out within the picture's area.
            global::Xamarin.Forms.Grid grid = new global::Xamarin.Forms.Grid();
            grid.RowSpacing = 0;
            grid.ColumnSpacing = 0;
            grid.Padding = new global::Xamarin.Forms.Thickness(0, 0, 0, 0);
            grid.HeightRequest = 75;
            grid.WidthRequest = 100;
            grid.VerticalOptions = global::Xamarin.Forms.LayoutOptions.Center;
            this.RoomImageAndHotLable = grid;
            // A single star column gives that column the grid's full width.
            this.RoomImageAndHotLable.ColumnDefinitions.Add(new global::Xamarin.Forms.ColumnDefinition {
                Width = new global::Xamarin.Forms.GridLength(1, global::Xamarin.Forms.GridUnitType.Star)
            });
            this.RoomImageAndHotLable.RowDefinitions.Add(new global::Xamarin.Forms.RowDefinition {
                Height = global::Xamarin.Forms.GridLength.Auto
            });
            // Children.Add(view, left, top) puts both views in column 0, row 1. Because they share
            // a cell they overlap, and HotLable, added second, is drawn on top, held by its Start
            // options in the cell's top-left corner.
            this.RoomImageAndHotLable.Children.Add(this.RoomImage, 0, 1);
            this.RoomImageAndHotLable.Children.Add(this.HotLable, 0, 1);
            // The second row puts the image grid on the left and the right column beside it. Its
            // padding adds 10 on top, 15 on the right and 15 below.
            global::Xamarin.Forms.StackLayout stackLayout14 = new global::Xamarin.Forms.StackLayout();
            stackLayout14.Padding = new global::Xamarin.Forms.Thickness(0, 10, 15, 15);
            stackLayout14.HorizontalOptions = global::Xamarin.Forms.LayoutOptions.FillAndExpand;
            stackLayout14.VerticalOptions = global::Xamarin.Forms.LayoutOptions.Center;
            stackLayout14.Orientation = global::Xamarin.Forms.StackOrientation.Horizontal;
            stackLayout14.Children.Add(this.RoomImageAndHotLable);
            stackLayout14.Children.Add(this.RightLayout);
            this.SecondRow = stackLayout14;
            // The separator is added after SecondRow, so it sits at the bottom of the cell.
            this.WholeLayout.Children.Add(this.SecondRow);
            this.WholeLayout.Children.Add(global::FenviVex.Pages.MiniShop.NewsListViewCell.CreateLine());
        }
        
        /// <summary>
        /// A static factory that returns a new BoxView on each call, so every cell gets its own
        /// separator instance. The box is 0.5 high, filled with #eeeeee, and FillAndExpand
        /// stretches it across the width its parent gives it.
        /// </summary>
        public static global::Xamarin.Forms.BoxView CreateLine() {
            global::Xamarin.Forms.BoxView boxView = new global::Xamarin.Forms.BoxView();
            boxView.Margin = new global::Xamarin.Forms.Thickness(0, 0, 0, 0);
            boxView.HeightRequest = 0.5;
            boxView.BackgroundColor = global::Xamarin.Forms.Color.FromHex("#eeeeee");
            boxView.HorizontalOptions = global::Xamarin.Forms.LayoutOptions.FillAndExpand;
            global::Xamarin.Forms.BoxView boxView2 = boxView;
            return boxView2;
        }
    }
}
#pragma warning restore 1591
