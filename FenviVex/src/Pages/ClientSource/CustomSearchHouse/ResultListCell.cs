/*
 * Builds a list row that shows a bound CommunityName above a separator line. A tap anywhere on the
 * row runs the item's SelectedCommand and passes the row's own item as the parameter.
 */
using Xamarin.Forms;
using FenviVex.PageModels.ClientSource.CustomSearchHouse;
using FenviVex.Common;
using FenviVex.Models.HouseSourceModel.SearchHouse;

namespace FenviVex.Pages.ClientSource.CustomSearchHouse
{
    public class ResultListCell : ViewCell
    {
        public ResultListCell()
        {
            // Row 0 has a fixed height of 45 for the name. Row 1 is Auto, so it sizes to the
            // separator element.
            Grid viewModelGrid = new Grid 
            {
                RowDefinitions = 
                {
                    new RowDefinition { Height = new GridLength(45) }, 
                    new RowDefinition { Height = GridLength.Auto }
                }
            };

            Label cummunLabel = new Label() { FontSize = 14 ,Margin=new Thickness(15,0,0,0), TextColor=Color.FromHex("#afafaf"), VerticalOptions=LayoutOptions.CenterAndExpand};              
            cummunLabel.SetBinding(Label.TextProperty, "CommunityName");

            BoxView horLine = UIFactory.CreateHorLine();

            viewModelGrid.Children.Add(cummunLabel,0,0);
            viewModelGrid.Children.Add(horLine, 0, 1);


            var tapGestureRecognizer = new TapGestureRecognizer();

            // The command is looked up on the cell's BindingContext, which is the row item, not a
            // page model. Each item must therefore expose SelectedCommand, or the tap does
            // nothing.
            tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, "SelectedCommand");
            // The path "." binds the whole item, so the command gets the object behind this row.
            tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
            // The recognizer is attached to the grid, so taps on the label or on the separator
            // both fire it.
            viewModelGrid.GestureRecognizers.Add(tapGestureRecognizer);

            View = viewModelGrid;

        }
    }
}
