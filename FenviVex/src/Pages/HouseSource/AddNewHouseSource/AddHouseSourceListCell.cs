/*
 * List cell that shows one search-history text in grey above a horizontal separator, with the text
 * bound from a Search_AddHouseSourceItemsModel item.
 */
using FenviVex.Common;
using FenviVex.Models.HouseSourceModel.AddNewHouse;
using Xamarin.Forms;

namespace FenviVex.Pages.HouseSource.AddNewHouseSource
{
    public  class AddHouseSourceListCell:ViewCell
    {
        public AddHouseSourceListCell()
        {
            var label = new Label
            {
                FontSize = EnvironmentCompat.GetInt(14),
                TextColor = Color.FromHex("#afafaf"),
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
            };
            // The lambda names the HisSearchItemSre property, which is read from whatever item the
            // cell is bound to.
            label.SetBinding<Search_AddHouseSourceItemsModel>(Label.TextProperty, m => m.HisSearchItemSre);
            var line = UIFactory.CreateHorLine();
            // Children order puts the text above the separator.
            View =new  StackLayout() {Children = {label, line}};
        }
    }
}
