/*
 * Builds a list cell that shows one bound text line above the element returned by
 * UIFactory.CreateHorLine.
 */
using Xamarin.Forms;
using FenviVex.PageModels.ClientSource.CustomSearchHouse;
using FenviVex.Common;

namespace FenviVex.Pages.ClientSource.CustomSearchHouse
{
    public class AddHouseSourceListCell : ViewCell
    {
        public AddHouseSourceListCell()
        {
            Label DisplayLabel = new Label() { FontSize = 14, TextColor=Color.FromHex("#afafaf"), HorizontalTextAlignment=TextAlignment.Start, VerticalTextAlignment=TextAlignment.Center, HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.CenterAndExpand };
            // The path is resolved against the item the list gives the cell as BindingContext; if
            // that item has no HisSearchItemSre property, the label stays empty.
            DisplayLabel.SetBinding(Label.TextProperty, "HisSearchItemSre");

            BoxView boxviewHorLine = UIFactory.CreateHorLine();

            // A StackLayout is vertical by default, so the text sits above the separator.
            StackLayout SourceLayout = new StackLayout()
            {
                Children = {
                    DisplayLabel,boxviewHorLine
                }
            };

            View = SourceLayout;

        }
    }
}
