/*
 * Builds the white 行业 selection page in the same shape as the other pickers: a title bar on top,
 * then a list of AddCell rows bound by name to List on the ShopTradePageModel context.
 */
using FenviVex.Common;
using FenviVex.PageModels.HouseSource.AddNewHouseSource;
using FenviVex.PageModels;
using Xamarin.Forms;
using FenviVex.Control.HouseSourceCell;
using Xamarin.Forms.Xaml;

namespace FenviVex.Pages.HouseSource.AddNewHouseSource
{
    public class ShopTradePage : BaseContentPage
    {

        public ShopTradePageModel ViewModel
        {
            get
            {
                // Null when BindingContext is unset or is not a ShopTradePageModel.
                return BindingContext as ShopTradePageModel;
            }
        }

        public ShopTradePage()
        {
            BackgroundColor = Color.White;
            TitleName = "行业";
			titleThickness = new Thickness(0, 0, 40, 0);
			InitTitleLayout();
            var listView = UIFactory.BuildListView();
            listView.SetBinding(ItemsView<Cell>.ItemsSourceProperty, "List");
			
            listView.Margin = new Thickness(15, 15, 15, 0);
            // A DataTemplate built from a type creates a fresh AddCell for each row.
            listView.ItemTemplate = new DataTemplate(typeof(AddCell));

            var layout = new StackLayout()
            {
                Spacing = 0,
                Children={
                    baseLayout,
                    listView
                }
            };

            Content = layout;
        }



    }
}
