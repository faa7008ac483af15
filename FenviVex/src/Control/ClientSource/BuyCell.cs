/*
 * Builds a client list row entirely in code. The row is a vertical stack holding the client's name
 * with a level badge, a detail line, a truncated address, and a row with a count badge and a phone
 * icon, followed by a horizontal divider. Every label and tap recognizer is bound by path to the
 * cell's binding context, which the hosting list sets per item, so the cell itself stores no
 * client data. Each tap recognizer passes the whole item as its command parameter, so the item's
 * command knows which row was tapped.
 */
using System;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using FenviVex.Common;
namespace FenviVex.Control.ClientSource
{
    public class BuyCell : ViewCell
    {
        /// <summary>
        /// Backing field for the cell's root stack; every property below follows the same pattern
        /// of a backing field plus a notifying setter.
        /// </summary>
        private StackLayout cellLayout;
        public StackLayout CellLayout
        {
            get { return cellLayout; }
            set
            {
                // object.Equals stops a notification when the same instance is assigned again;
                // OnPropertyChanged called without an argument reports "CellLayout" through the
                // caller-member-name attribute.
                if (object.Equals(cellLayout, value)) return;
                cellLayout = value;
                this.OnPropertyChanged();
            }
        }

        private Label clientNameLabel;
        public Label ClientNameLabel
        {
            get { return clientNameLabel; }
            set
            {
                if (object.Equals(clientNameLabel, value)) return;
                clientNameLabel = value;
                this.OnPropertyChanged();
            }
        }

        private LabelBorder clientLevel;
        public LabelBorder ClientLevel
        {
            get { return clientLevel; }
            set
            {
                if (object.Equals(clientLevel, value)) return;
                clientLevel = value;
                this.OnPropertyChanged();
            }
        }

        private Label clientDetail;
        public Label ClientDetail
        {
            get { return clientDetail; }
            set
            {
                if (object.Equals(clientDetail, value)) return;
                clientDetail = value;
                this.OnPropertyChanged();
            }
        }

        private Label clientAddress;
        public Label ClientAddress
        {
            get { return clientAddress; }
            set
            {
                if (object.Equals(clientAddress, value)) return;
                clientAddress = value;
                this.OnPropertyChanged();
            }
        }

        private Label number;
        public Label Number
        {
            get { return number; }
            set
            {
                if (object.Equals(number, value)) return;
                number = value;
                this.OnPropertyChanged();
            }
        }

        private Image phone;
        public Image Phone
        {
            get { return phone; }
            set
            {
                if (object.Equals(phone, value)) return;
                phone = value;
                this.OnPropertyChanged();
            }
        }

        private Image info;
        public Image Info
        {
            get { return info; }
            set
            {
                if (object.Equals(info, value)) return;
                info = value;
                this.OnPropertyChanged();
            }
        }

        private Label updateTimeLabel;
        public Label UpdateTimeLabel
        {
            get { return updateTimeLabel; }
            set
            {
                if (object.Equals(updateTimeLabel, value)) return;
                updateTimeLabel = value;
                this.OnPropertyChanged();
            }
        }

        private TapGestureRecognizer phoneGesture;
        public TapGestureRecognizer PhoneGesture
        {
            get { return phoneGesture; }
            set
            {
                if (object.Equals(phoneGesture, value)) return;
                phoneGesture = value;
                this.OnPropertyChanged();
            }
        }

        private TapGestureRecognizer infoGesture;
        public TapGestureRecognizer InfoGesture
        {
            get { return infoGesture; }
            set
            {
                if (object.Equals(infoGesture, value)) return;
                infoGesture = value;
                this.OnPropertyChanged();
            }
        }
        private TapGestureRecognizer detailGesture;
        public TapGestureRecognizer DetailGesture
        {
            get { return detailGesture; }
            set
            {
                if (object.Equals(detailGesture, value)) return;
                detailGesture = value;
                this.OnPropertyChanged();
            }
        }

        public BuyCell()
        {
            // The left margin of 15 and top margin of 10 inset the whole row; Spacing 0 means
            // vertical gaps come only from the children's own margins.
            this.CellLayout = new StackLayout() {Spacing=0, Margin = new Thickness(15, 10, 0, 0) };
            this.ClientNameLabel = new Label() { VerticalTextAlignment = TextAlignment.Center, FontSize = 12,
                TextColor = UIFactory.COLOR_BLACK_FONTSIZE,
                VerticalOptions = LayoutOptions.Center,
            Margin=new Thickness(0,0,15,0)};
            // Paths such as "ClientName" resolve against the item the list assigns as
            // BindingContext, so that item type must expose these property names.
            this.ClientNameLabel.SetBinding(Label.TextProperty, "ClientName");
            this.ClientLevel = new LabelBorder()
            {
                TextColor = UIFactory.COLOR_PRIMARY_FONTSIZE,
                VerticalOptions = LayoutOptions.Center,
                
            };
            // The badge takes both its text and its tint from the item, so each level can carry
            // its own colour without any change to this cell.
            this.ClientLevel.SetBinding(LabelBorder.LabelTextProperty, "ClientLevel");
            this.ClientLevel.SetBinding(LabelBorder.TintColorProperty, "ClientLevelColor");
            // The name and badge sit side by side; the name's right margin of 15 is the only gap
            // between them.
            this.CellLayout.Children.Add(new StackLayout() { Orientation = StackOrientation.Horizontal, Spacing=0, Children =
                { this.ClientNameLabel, this.ClientLevel
            } });
            this.ClientDetail = new Label() { FontSize = 12,
                TextColor = UIFactory.COLOR_BLACK_FONTSIZE,
                VerticalOptions = LayoutOptions.Center, Margin=new Thickness(0,10,0,10) };
            // The margins of 10 above and below separate the detail line from the name row and the
            // address.
            this.ClientDetail.SetBinding(Label.TextProperty, "Detail");
            this.CellLayout.Children.Add(this.ClientDetail);
            this.ClientAddress = new Label() { FontSize = 12,
                TextColor = UIFactory.COLOR_BLACK_FONTSIZE,
                VerticalOptions = LayoutOptions.Center,
                LineBreakMode =LineBreakMode.TailTruncation
            };
            this.ClientAddress.SetBinding(Label.TextProperty, "Address");
            this.Phone = new Image() { VerticalOptions = LayoutOptions.Center, Source = "phone.png", 
                Margin = new Thickness(0, 0, 15, 0), WidthRequest=44, HeightRequest=44
            };
            this.PhoneGesture = new TapGestureRecognizer();
            this.PhoneGesture.SetBinding(TapGestureRecognizer.CommandProperty, "PhoneCommand");
            // The path "." binds the parameter to the binding context itself, so the command
            // receives the whole item rather than a single field.
            this.PhoneGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
            this.Phone.GestureRecognizers.Add(this.PhoneGesture);
            this.Info = new Image()
            {
                VerticalOptions = LayoutOptions.Center,
                Source = "textMessage.png",
                Margin = new Thickness(0, 0, 17, 0),
                WidthRequest = 44,
                HeightRequest = 44
            };
            this.InfoGesture = new TapGestureRecognizer();
            this.InfoGesture.SetBinding(TapGestureRecognizer.CommandProperty, "InfoCommand");
            this.InfoGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
            this.Info.GestureRecognizers.Add(this.InfoGesture);

            this.CellLayout.Children.Add(this.ClientAddress);

            // White text is readable only against the grey box it is placed in further down.
            this.Number = new Label() { FontSize = 12, TextColor = Color.White, VerticalOptions = LayoutOptions.Center };
            this.Number.SetBinding(Label.TextProperty, "BringNumber");
            this.UpdateTimeLabel = new Label() { FontSize = 12,
                TextColor = UIFactory.COLOR_GRAY_FONTSIZE,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Margin = new Thickness(0,0,15,0) };
            this.UpdateTimeLabel.SetBinding(Label.TextProperty, "UpdateTime");

            // This bottom row puts the count badge on the left and the phone icon on the right;
            // EndAndExpand on the inner stack takes up the leftover width, pushing the icon to the
            // right edge.
            this.CellLayout.Children.Add(new StackLayout() { Margin = new Thickness(0,5,0,5), Orientation = StackOrientation.Horizontal, Spacing=0, Children = {
                new StackLayout(){
                    // The padding of 3 and 2 leaves a small grey border around the count text.
                    Padding = new Thickness(3,2,3,2),
                    BackgroundColor = Color.FromHex("#afafaf"),
                    VerticalOptions = LayoutOptions.Center,
                    Spacing=0,
                    Children ={
                        this.Number
                    }
                },new StackLayout() {
                    Orientation = StackOrientation.Horizontal,
                    Spacing=0, HorizontalOptions = LayoutOptions.EndAndExpand, VerticalOptions = LayoutOptions.Center,
                    Children ={Phone
                    }
                }
            } });
            var spaceLine = UIFactory.CreateHorLine();
            // The bottom margin of 13, together with the stack's top margin of 10, sets the gap
            // between this row and the next one.
            spaceLine.Margin = new Thickness(0, 0, 0, 13);
            this.CellLayout.Children.Add(spaceLine);

            this.DetailGesture = new TapGestureRecognizer();
            this.DetailGesture.SetBinding(TapGestureRecognizer.CommandProperty, "DetailCommand");
            this.DetailGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
            // This recognizer is attached to the whole stack, so a tap anywhere on the row runs
            // DetailCommand with the item as its parameter.
            this.CellLayout.GestureRecognizers.Add(this.DetailGesture);
            // The view is assigned last, after every child and binding is in place.
            this.View = this.CellLayout;
        }
    }
}
