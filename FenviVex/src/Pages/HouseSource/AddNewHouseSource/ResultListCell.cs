/*
 * Clickable list row that shows a search result's communityName above a separator line. Tapping
 * the row runs the result's own SelectedCommand and passes it that same result.
 */
using FenviVex.Common;
using FenviVex.Models.HouseSourceModel.AddNewHouse;
using Xamarin.Forms;

namespace FenviVex.Pages.HouseSource.AddNewHouseSource
{
    public  class ResultListCell:ViewCell
    {
        public ResultListCell()
        {
            // Row 0 has a fixed height of 45 and holds the text. Row 1 sizes to the separator.
            var btmBg = new Grid()
            {
                RowDefinitions = new RowDefinitionCollection() { new RowDefinition { Height = 45 }, new RowDefinition { Height = GridLength.Auto } },

            };

            //按钮
            var btn = new Label
            {
                FontSize = EnvironmentCompat.GetInt(14),
                Margin = new Thickness(15, 0, 0, 0),
                TextColor = Color.FromHex("#afafaf"),
                VerticalOptions = LayoutOptions.CenterAndExpand,
            };
            btn.SetBinding<SearchHouseResult>(Label.TextProperty, m =>  m.communityName);
            var line = UIFactory.CreateHorLine();
            btmBg.Children.Add(btn, 0, 0);
            btmBg.Children.Add(line, 0, 1);
            var tap = new TapGestureRecognizer();
            tap.SetBinding<SearchHouseResult>(TapGestureRecognizer.CommandProperty, m => m.SelectedCommand);
            // "." binds to the whole binding context, so the command receives the
            // SearchHouseResult item itself rather than one of its properties.
            tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
            // The tap is attached to the grid, so a tap on either row triggers the command.
            btmBg.GestureRecognizers.Add(tap);
            View =btmBg;

        }


    }
}
