/*
 * Two list row templates for the house apply search lists, each built in its constructor and bound
 * to properties of the row item that the list sets as the cell's binding context. One shows a
 * history search entry above a divider line. The other shows a community name and sends the tapped
 * item to that item's own command.
 */
using FenviVex;
using FenviVex.Common;
using FenviVex.PageModels;
using FenviVex.PageModels.HouseApply;
using Xamarin.Forms;

namespace FenviVex.Pages.HouseApply
{
    public class AddHouseSourceListCell : ViewCell
    {
        public AddHouseSourceListCell()
        {
            var label = new Label()
            {
                FontSize = 14,
                TextColor = Color.FromHex("#afafaf"),
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center
            };
            label.HorizontalOptions = LayoutOptions.FillAndExpand;
            label.VerticalOptions = LayoutOptions.CenterAndExpand;

            // The lambda only names the property path HisSearchItemSre; the value is read from the
            // row item at runtime.
            label.SetBinding(Label.TextProperty, (Search_AddHouseSourceItemsModel m) => m.HisSearchItemSre);

            var hline = UIFactory.CreateHorLine();
            this.View = new StackLayout
            {
                Children = { label, hline }
            };
        }
    }

    public class ResultListCell : ViewCell
    {
        public ResultListCell()
        {
            // Row 0 gives the name a fixed 45 height, and row 1 sizes itself to the divider line
            // beneath it.
            var grid = new Grid
            {
                RowDefinitions = new RowDefinitionCollection
                {
                    new RowDefinition { Height = 45},
                    new RowDefinition { Height = GridLength.Auto }
                }
            };


            var label = new Label()
            {
                FontSize = 14,
                Margin = new Thickness(15, 0, 0, 0),
                TextColor = Color.FromHex("#afafaf"),
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            label.SetBinding(Label.TextProperty, (FenviVex.Models.HouseSourceModel.SearchHouse.CommunityOutputDto m) => m.CommunityName);

            var hline = UIFactory.CreateHorLine();

            grid.Children.Add(label, 0, 0);
            grid.Children.Add(hline, 0, 1);

            var tapGesture = new TapGestureRecognizer();
            tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, (FenviVex.Models.HouseSourceModel.SearchHouse.CommunityOutputDto m) => m.SelectedCommand);
            // The "." path binds the parameter to the row item itself, so SelectedCommand receives
            // the tapped CommunityOutputDto.
            tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
            // The recognizer sits on the whole grid, so a tap on either row, including the label's
            // left margin, fires the command.
            grid.GestureRecognizers.Add(tapGesture);

            this.View = grid;
        }
    }

}
