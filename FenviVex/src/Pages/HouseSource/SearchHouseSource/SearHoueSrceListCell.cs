/*
 * Builds two list cells, each a label above a horizontal divider in a vertical stack, with the
 * label's text bound to the row object the list assigns as the cell's BindingContext. The first
 * shows a saved search-history string and the second a community name.
 */
using Xamarin.Forms;
using FenviVex.Models.HouseSourceModel;

namespace FenviVex.Pages.HouseSource.SearchHouseSource
{
    public class SearHoueSrceListCell : ViewCell
    {
        public SearHoueSrceListCell()
        {
            Label textLab = new Label()
            {
                FontSize = 14,
                TextColor = Color.FromHex("#afafaf"),
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            BoxView line = Common.UIFactory.CreateHorLine();
            StackLayout _contains = new StackLayout()
            {
                Children = { textLab, line }
            };
            View = _contains;
            // The expression only names the property path HisSearchItemSre, so the text fills in
            // once the list sets a row as this cell's BindingContext.
            textLab.SetBinding(Label.TextProperty, (Search_HouseSourceItemsModel m) => m.HisSearchItemSre);
        }
    }

    public class CommunityListCell : ViewCell
    {
        public CommunityListCell()
        {
            Label textLab = new Label()
            {
                FontSize = 14,
                LineBreakMode = LineBreakMode.TailTruncation,
                TextColor = Color.FromHex("#afafaf"),
                FontAttributes = FontAttributes.Bold,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            BoxView line = Common.UIFactory.CreateHorLine();
            StackLayout _contains = new StackLayout()
            {
                Children = { textLab, line }
            };
            View = _contains;
            // Binds to CommunityName, so rows for this cell come from community search results
            // rather than history records.
            textLab.SetBinding(Label.TextProperty, (FenviVex.Models.HouseSourceModel.SearchHouse.CommunityOutputDto m) => m.CommunityName);
        }
    }
}
