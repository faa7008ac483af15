/*
 * Builds a list row for one client: a vertical stack holding the name with a level badge, a detail
 * line, an address line, a right-aligned phone icon and a bottom divider. Every label takes its
 * text from the row's binding context. Tapping the phone icon runs that context's PhoneCommand
 * with the whole row item as the parameter. Each child view is also exposed through a notifying
 * property, but the constructor assembles the layout once from those instances.
 */
using System;
using Xamarin.Forms;
using FenviVex.Common;
using AsNum.XFControls;

namespace FenviVex.Control.ClientSource
{
    public class RentalCell : ViewCell
    {
        /// <summary>
        /// Backing fields for the notifying properties below; each holds a child view created once
        /// in the constructor.
        /// </summary>
        private StackLayout cellLayout;
        private Label clientNameLabel;
        private LabelBorder clientLevel;
        private Label clientDetail;
        private Label clientAddress;
        private Image phone;
        private Image info;
        private Label updateTimeLabel;
        private TapGestureRecognizer phoneGesture;
        private TapGestureRecognizer infoGesture;

        /// <summary>
        /// Each setter compares with Equals and returns early, so reassigning the same view raises
        /// no PropertyChanged. Assigning a new view after construction only swaps the field and
        /// does not replace the child already placed in CellLayout.
        /// </summary>
        public StackLayout CellLayout
        {
            get { return cellLayout; }
            set
            {
                if (Equals(cellLayout, value)) return;
                cellLayout = value;
                OnPropertyChanged("CellLayout");
            }
        }

        public Label ClientNameLabel
        {
            get { return clientNameLabel; }
            set
            {
                if (Equals(clientNameLabel, value)) return;
                clientNameLabel = value;
                OnPropertyChanged("ClientNameLabel");
            }
        }

        public LabelBorder ClientLevel
        {
            get { return clientLevel; }
            set
            {
                if (Equals(clientLevel, value)) return;
                clientLevel = value;
                OnPropertyChanged("ClientLevel");
            }
        }

        public Label ClientDetail
        {
            get { return clientDetail; }
            set
            {
                if (Equals(clientDetail, value)) return;
                clientDetail = value;
                OnPropertyChanged("ClientDetail");
            }
        }

        public Label ClientAddress
        {
            get { return clientAddress; }
            set
            {
                if (Equals(clientAddress, value)) return;
                clientAddress = value;
                OnPropertyChanged("ClientAddress");
            }
        }

        public Image Phone
        {
            get { return phone; }
            set
            {
                if (Equals(phone, value)) return;
                phone = value;
                OnPropertyChanged("Phone");
            }
        }

        public Image Info
        {
            get { return info; }
            set
            {
                if (Equals(info, value)) return;
                info = value;
                OnPropertyChanged("Info");
            }
        }

        public Label UpdateTimeLabel
        {
            get { return updateTimeLabel; }
            set
            {
                if (Equals(updateTimeLabel, value)) return;
                updateTimeLabel = value;
                OnPropertyChanged("UpdateTimeLabel");
            }
        }

        public TapGestureRecognizer PhoneGesture
        {
            get { return phoneGesture; }
            set
            {
                if (Equals(phoneGesture, value)) return;
                phoneGesture = value;
                OnPropertyChanged("PhoneGesture");
            }
        }

        public TapGestureRecognizer InfoGesture
        {
            get { return infoGesture; }
            set
            {
                if (Equals(infoGesture, value)) return;
                infoGesture = value;
                OnPropertyChanged("InfoGesture");
            }
        }
    
        /// <summary>
        /// Bindings are set against property names on the item used as BindingContext, so
        /// ClientName, Type, ClientLevelColor, Detail, Address and PhoneCommand must exist on that
        /// item for text and commands to appear.
        /// </summary>
        public RentalCell()
        {
            #region CellView
            // Thickness(15, 13, 0, 0) indents the stack 15 units from the left and 13 from the
            // top, with no right or bottom margin; Spacing 0 leaves vertical gaps to the
            // children's own margins.
            CellLayout = new StackLayout { Spacing = 0, Margin = new Thickness(15, 13, 0, 0) };

            ClientNameLabel = new Label { VerticalTextAlignment = TextAlignment.Center, FontSize = 12, TextColor = UIFactory.COLOR_BLACK_FONTSIZE, VerticalOptions = LayoutOptions.Center, Margin = new Thickness(0, 0, 15, 0) };
            ClientNameLabel.SetBinding(Label.TextProperty, "ClientName");

            // The badge gets both its text and its tint from the item, so the level colour comes
            // from the item's ClientLevelColor rather than being chosen here.
            ClientLevel = new LabelBorder { TextColor = UIFactory.COLOR_PRIMARY_FONTSIZE, VerticalOptions = LayoutOptions.Center };
            ClientLevel.SetBinding(LabelBorder.LabelTextProperty, "Type");
            ClientLevel.SetBinding(LabelBorder.TintColorProperty, "ClientLevelColor");

            CellLayout.Children.Add(new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 0, Children = { ClientNameLabel, ClientLevel } });


            // Top and bottom margins of 10 create the only vertical gaps between the name row,
            // this line and the address.
            ClientDetail = new Label { FontSize = 12, TextColor = UIFactory.COLOR_BLACK_FONTSIZE, VerticalOptions = LayoutOptions.Center, Margin = new Thickness(0, 10, 0, 10) };
            ClientDetail.SetBinding(Label.TextProperty, "Detail");
            CellLayout.Children.Add(ClientDetail);
            ClientAddress = new Label { FontSize = 12, TextColor = UIFactory.COLOR_BLACK_FONTSIZE, VerticalOptions = LayoutOptions.Center };
            ClientAddress.SetBinding(Label.TextProperty, "Address");

            // The fixed 44 by 44 size gives the icon a set tap area; the 15-unit right margin
            // keeps it off the cell's right edge, since CellLayout has no right margin.
            Phone = new Image
            {
                VerticalOptions = LayoutOptions.Center,
                Source = "phone.png",
                Margin = new Thickness(0, 0, 15, 0),
                WidthRequest = 44,
                HeightRequest = 44
            };

            PhoneGesture = new TapGestureRecognizer();
            PhoneGesture.SetBinding(TapGestureRecognizer.CommandProperty, "PhoneCommand");
            // The path "." binds the parameter to the binding context itself, so the command
            // receives the row's item and can tell which client was tapped.
            PhoneGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
            Phone.GestureRecognizers.Add(PhoneGesture);

            Info = new Image
            {
                VerticalOptions = LayoutOptions.Center,
                Source = "textMessage.png",
                Margin = new Thickness(0, 0, 17, 0),
                WidthRequest = 44,
                HeightRequest = 44
            };

            InfoGesture = new TapGestureRecognizer();
            InfoGesture.SetBinding(TapGestureRecognizer.CommandProperty, "InfoCommand");
            InfoGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
            Info.GestureRecognizers.Add(InfoGesture);

            CellLayout.Children.Add(ClientAddress);
            // The inner stack with EndAndExpand takes the remaining width of the horizontal row
            // and pushes the phone icon to the right end; the bottom margin of 5 separates it from
            // the divider added next.
            CellLayout.Children.Add(new StackLayout { Spacing = 0, Margin = new Thickness(0, 0, 0, 5), Orientation = StackOrientation.Horizontal, Children = { new StackLayout { Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.EndAndExpand, VerticalOptions = LayoutOptions.Center, Spacing = 0, Children = { Phone } } } });

            // The divider is added last so it sits below every other child and marks the bottom of
            // the cell.
            CellLayout.Children.Add(UIFactory.CreateHorLine());

            // Assigning View hands the assembled stack to the cell as its displayed content.
            View = CellLayout;
            #endregion
        }
    }
}
