/*
 * Lists the items of the bound model's List property under the shared title bar, drawing each row
 * with AddCell. A loading panel is shown while the model's IsBusy is true. The ViewModel property
 * stores a model separately from BindingContext, but every binding here resolves against
 * BindingContext, so assigning ViewModel alone does not feed the list or the loading panel.
 */
using Xamarin.Forms;
using FenviVex.Common;
using FenviVex.PageModels;
using FreshMvvm;
using AsNum.XFControls;
using FenviVex.PageModels.ClientSource.AddClient;
using System.Collections.Generic;
using FenviVex.Control.HouseSourceCell;

namespace FenviVex.Pages.ClientSource.AddClient
{
    public class BuildingTypePage : BaseContentPage
    {
        private BuildingTypePageModel _viewModel;
        public BuildingTypePageModel ViewModel
        {
            get => _viewModel;
            set
            {
                // Assigning the same model again is ignored, so no change notification is raised.
                if (Equals(_viewModel, value))
                {
                    return;
                }
                _viewModel = value;
                // Raises the page's own property-changed event for ViewModel; the list and loading
                // bindings do not read this property.
                OnPropertyChanged(nameof(ViewModel));
            }
        }
        public BuildingTypePage()
        {
            BackgroundColor = Color.White;
            TitleName = "物业类型";
            titleThickness = new Thickness(0, 0, 40, 0);
            InitTitleLayout();
            ListView Lis = UIFactory.BuildListView();
            Lis.Margin = new Thickness(15, 15, 15, 0);
            Lis.HorizontalOptions = LayoutOptions.Fill;
            // The "List" path is resolved on BindingContext, so the list stays empty until a
            // context exposing List is set.
            Lis.SetBinding(ListView.ItemsSourceProperty, "List");
            Lis.ItemTemplate = new DataTemplate(typeof(AddCell));
            Grid grid = UIFactory.CreateLoadDialog("加载中");
            // The loading panel is visible only while IsBusy is true on the binding context.
            grid.SetBinding(Grid.IsVisibleProperty,"IsBusy");
            // In a StackLayout the loading panel takes its own slot between the title bar and the
            // list, so it pushes the list down rather than covering it; Spacing 0 removes the gaps
            // between the three children.
            Content = new StackLayout
            {
                Spacing = 0,
                Children = {
                    baseLayout,
                    grid,
                    Lis
                }
            };
        }


    }
}
