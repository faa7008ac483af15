/*
 * Builds the white 产权 selection page: a title bar, then a list whose rows are AddCell templates
 * bound to the List property of the ShopPropertyPageModel used as BindingContext, so the page
 * shows whatever entries that model supplies.
 */
using FenviVex.Common;
using FenviVex.PageModels.HouseSource.AddNewHouseSource;
using Xamarin.Forms;
using FenviVex.Control.HouseSourceCell;

namespace FenviVex.Pages.HouseSource.AddNewHouseSource
{
    public class ShopPropertyPage : BaseContentPage
    {


        public ShopPropertyPageModel ViewModel
        {
            get
            {
                // Uses as, so this is null while BindingContext is unset or holds some other type.
                return BindingContext as ShopPropertyPageModel;
            }
        }
        public ShopPropertyPage()
        {

            TitleName = "产权";
			titleThickness = new Thickness(0, 0, 40, 0);
			InitTitleLayout();
            BackgroundColor = Color.White;
            var listView = UIFactory.BuildListView();
            // Bound by path name, so rows appear only once the context exposes a List property.
            listView.SetBinding(ItemsView<Cell>.ItemsSourceProperty, "List");


            listView.Margin = new Thickness(15, 15, 15, 0);
            listView.ItemTemplate = new DataTemplate(typeof(AddCell));
            var footer = new Label() { Text = "进度2/4",FontSize=14,TextColor=UIFactory.COLOR_GRAY_FONTSIZE,HorizontalOptions=LayoutOptions.Center,Margin=new Thickness(0,20,0,0) };
            footer.SetBinding(Label.TextProperty, "FooterLabel");
            var layout = new StackLayout()
            {
                Spacing = 0,
                Children =
                {
                    baseLayout,
                    listView
                }
            };

            Content = layout;

        }
    }
}
