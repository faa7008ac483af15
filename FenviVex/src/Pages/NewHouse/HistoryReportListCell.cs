/*
 * Builds one list row: a grey, left-aligned label with the view from CreateHorLine stacked beneath
 * it, the label's text bound to HisSearchItemSre of the row's SearchReportItemsModel.
 */
using Xamarin.Forms;

namespace FenviVex.Pages.NewHouse
{
    public class HistoryReportListCell : ViewCell
    {
        public HistoryReportListCell()
        {
            var Name = new Label
            {
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 14,
                TextColor = Color.FromHex("#afafaf"),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };

            var line = Common.UIFactory.CreateHorLine();
            var stackLayout = new StackLayout
            {
                Children = { Name, line }
            };
            View = stackLayout;
            // The lambda is never called. It only names HisSearchItemSre, which is then read from
            // whatever BindingContext this cell receives.
            Name.SetBinding(Label.TextProperty, (SearchReportItemsModel m) => m.HisSearchItemSre);
        }
    }
}
