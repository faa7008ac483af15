/*
 * Builds a list cell that shows one ClientContacts item as two captioned rows, contact name and
 * relation, with a phone icon on the right. The labels and the icon's tap gesture bind to the
 * cell's binding context, which the list sets per item. Tapping the icon runs that item's
 * PhoneCommand with the item itself as parameter.
 */
using Xamarin.Forms;
using FenviVex.Models.ClientSource;

namespace FenviVex.Pages.ClientSource
{
    public class Client_RentalOtherContactsCell:ViewCell
    {
        public Label NameLabel;
        public Label RealtionName;
        public Image PhoneImage;
        public Client_RentalOtherContactsCell()
        {
            NameLabel = new Label { FontSize=12 };
            RealtionName = new Label { FontSize = 12 };
            // The lambda overload names the bound property in a type-checked way; the binding
            // resolves against whatever ClientContacts the list assigns as BindingContext.
            NameLabel.SetBinding<ClientContacts>(Label.TextProperty,m=>m.contactorName);
            RealtionName.SetBinding<ClientContacts>(Label.TextProperty,m=>m.realtionName);
            PhoneImage=new Image {Source="phone.png",WidthRequest=44,HeightRequest=44,HorizontalOptions=LayoutOptions.EndAndExpand,VerticalOptions=LayoutOptions.CenterAndExpand };
            var tap = new TapGestureRecognizer();
            tap.SetBinding<ClientContacts>(TapGestureRecognizer.CommandProperty,v=>v.PhoneCommand);
            // The path "." binds to the binding context itself, so the command receives the whole
            // ClientContacts item.
            tap.SetBinding(TapGestureRecognizer.CommandParameterProperty,".");
            PhoneImage.GestureRecognizers.Add(tap);


            var baseLayout = new Grid() { RowSpacing=10 ,HeightRequest=60,Margin=new Thickness(0,10,0,0)};
            baseLayout.RowDefinitions = new RowDefinitionCollection
            {
                  new RowDefinition {Height=GridLength.Auto},
                  new RowDefinition {Height=GridLength.Auto}
            };
            // Layout is a 15-unit margin, caption column, value column, a star column taking the
            // remaining width for the phone icon, then another 15-unit margin.
            baseLayout.ColumnDefinitions = new ColumnDefinitionCollection
            {
               new ColumnDefinition {Width=15},
               new ColumnDefinition {Width=GridLength.Auto},
               new ColumnDefinition {Width=GridLength.Auto},
               new ColumnDefinition {Width=new GridLength(1,GridUnitType.Star)},
               new ColumnDefinition {Width=15}

            };
            baseLayout.Children.Add(GetGryLab("姓名"), 1, 0);
            baseLayout.Children.Add(NameLabel, 2, 0);
            baseLayout.Children.Add(GetGryLab("关系"), 1, 1);
            baseLayout.Children.Add(RealtionName, 2, 1);
            // Column, row and span are set as attached properties first because the plain Add
            // overload takes no grid coordinates.
            Grid.SetColumn(PhoneImage,3);
            Grid.SetRowSpan(PhoneImage,2);//占两行
            Grid.SetRow(PhoneImage, 0);
            baseLayout.Children.Add(PhoneImage);
            View = baseLayout;
        }

        /// <summary>
        /// Each call creates a new label, since one view cannot be placed in the grid twice.
        /// </summary>
        private Label GetGryLab(string textStr)
        {
            Label lbStatus = new Label()
            {
                Text = textStr,
                TextColor = Color.FromHex("#afafaf"),
                FontSize = 12,
                HorizontalTextAlignment = TextAlignment.Start,


            };
            return lbStatus;
        }
        private Label GetBlackLab()
        {
            Label lbStatus = new Label()
            {
                FontSize = 12,
                TextColor = Color.FromHex("#333333"),
                HorizontalTextAlignment = TextAlignment.Start
            };
            return lbStatus;
        }
    }
}
