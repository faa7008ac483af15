/*
 * Builds the white 朝向 picker page: a title bar over a list of AddCell rows whose items come from
 * List on the TowardPageModel context.
 */
using FenviVex.Common;
using FenviVex.PageModels.HouseSource.AddNewHouseSource;
using Xamarin.Forms;
using FenviVex.Control.HouseSourceCell;

namespace FenviVex.Pages.HouseSource.AddNewHouseSource
{
    public class TowardPage : BaseContentPage
    {

        public TowardPageModel ViewModel
        {
            get
            {
                // Null when BindingContext is missing or is not a TowardPageModel.
                return BindingContext as TowardPageModel;
            }
        }
        public TowardPage()
        {
            BackgroundColor = Color.White;
            TitleName = "朝向";
			titleThickness = new Thickness(0, 0, 40, 0);
			InitTitleLayout();
            var listView = UIFactory.BuildListView();

			// The lambda only names the property path, here List; it is not called to read the
			// value at this point.
			listView.SetBinding<TowardPageModel>(ItemsView<Cell>.ItemsSourceProperty,vm=>vm.List);


            listView.Margin = new Thickness(15, 15, 15, 0);
            listView.ItemTemplate = new DataTemplate(typeof(AddCell));
            // The footer has empty text, so it shows no words.
            listView.Footer = new Label() { Text = "", FontSize = 14, TextColor = UIFactory.COLOR_GRAY_FONTSIZE, HorizontalOptions = LayoutOptions.Center, Margin = new Thickness(0, 20, 0, 0) };

            var layout = new StackLayout()
            {
                Spacing = 0,
                Children = {

                    baseLayout,
                    listView

                }
            };

            Content = layout;

        }

    }
}
