/*
 * Builds one list row for a HouseSourceContacts item: grey captions sit beside labels bound to the
 * contact's name and relation, and a phone icon on the right runs the item's own PhoneImgVGerComm
 * command when tapped. All bindings resolve against the cell's BindingContext, which a ListView's
 * DataTemplate sets to the current item.
 */
using Xamarin.Forms;
using FenviVex.Models.HouseSourceModel;
using Xamarin.Forms.Xaml;

namespace FenviVex.Pages.HouseSource
{
    /// <summary>
    /// 租房的联系人列表
    /// </summary>
    public class LeaseHouseOtherContactsCell : ViewCell
    {
        public Label NameLabel;
        public Label RealtionName;
        public Image PhoneImage;
        public LeaseHouseOtherContactsCell()
        {
            NameLabel = new Label { FontSize = 12 };
            RealtionName = new Label { FontSize = 12 };
            // The lambda only names the property path; the value is read from whatever object is
            // the BindingContext at run time.
            NameLabel.SetBinding(Label.TextProperty, (HouseSourceContacts m) => m.contactorName);
            RealtionName.SetBinding(Label.TextProperty, (HouseSourceContacts m) => m.realtionName);
            PhoneImage = new Image { Source = "phone.png", WidthRequest = 44, HeightRequest = 44, HorizontalOptions = LayoutOptions.EndAndExpand, VerticalOptions = LayoutOptions.CenterAndExpand };
            var tapGestureRecognizer2 = new TapGestureRecognizer();
            // The command comes from the contact item itself, not from a page model, so each row
            // can carry its own phone action.
            tapGestureRecognizer2.SetBinding(TapGestureRecognizer.CommandProperty, (HouseSourceContacts v) => v.PhoneImgVGerComm);
            // The path "." binds to the whole BindingContext, so the command receives the contact
            // object as its parameter.
            tapGestureRecognizer2.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
            PhoneImage.GestureRecognizers.Add(tapGestureRecognizer2);
            // Columns 0 and 4 are fixed 15-unit gutters, column 1 holds the captions, column 2 the
            // bound values, and the star column 3 takes the remaining width for the phone icon.
            Grid grid = new Grid { RowSpacing = 10, HeightRequest = 60, Margin = new Thickness(0, 10, 0, 10) };
            grid.RowDefinitions = new RowDefinitionCollection
            {
                new RowDefinition { Height = GridLength.Auto },
                new RowDefinition { Height = GridLength.Auto },
            };
            grid.ColumnDefinitions = new ColumnDefinitionCollection
            {
                new ColumnDefinition { Width = 15 },
                new ColumnDefinition { Width = GridLength.Auto },
                new ColumnDefinition { Width = GridLength.Auto },
                new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                new ColumnDefinition { Width = 15 }
            };
            // Children.Add(view, left, top) puts the caption in column 1, row 0; the relation
            // caption goes to row 1.
            grid.Children.Add(GetGryLab("姓名"), 1, 0);
            grid.Children.Add(NameLabel, 2, 0);
            grid.Children.Add(GetGryLab("关系"), 1, 1);
            grid.Children.Add(RealtionName, 2, 1);
            // The attached properties are set before the image is added, so it occupies column 3
            // across both rows and centers vertically against the two text lines.
            Grid.SetColumn(PhoneImage, 3);
            Grid.SetRowSpan(PhoneImage, 2);
            Grid.SetRow(PhoneImage, 0);
            grid.Children.Add(PhoneImage);
            View = grid;
        }
        /// <summary>
        /// 头部label样式
        /// </summary>
        /// <param name="textStr">Text string.</param>
        private Label GetGryLab(string textStr)
        {
            // Captions use grey #afafaf text; bound values keep the default colour.
            Label label = new Label
            {
                Text = textStr,
                TextColor = Color.FromHex("#afafaf"),
                FontSize = 12,
                HorizontalTextAlignment = TextAlignment.Start,
            };
            return label;
        }
        /// <summary>
        /// 内容区域label样式
        /// </summary>
        private Label GetBlackLab()
        {
            Label label = new Label
            {
                FontSize = 12,
                TextColor = Color.FromHex("#333333"),
                HorizontalTextAlignment = TextAlignment.Start,
            };

            return label;
        }
    }
}
