/*
 * Lists the certificate and document categories to upload and passes the tapped one on to the view
 * model. A fixed-height ListView binds to the view model's List and draws each item with ListCell.
 * On a tap, the item is cast to UpLoadImageModel and handed to
 * UpLaodCertificatePageModel.GoNextPage. As on the sibling pages, the title fields are set before
 * InitTitleLayout.
 */
using FreshMvvm;
using FenviVex.Common;
using FenviVex.Models.HouseSourceModel;
using FenviVex.PageModels.HouseSource.EditHouseSource;
using System.Collections.Generic;
using Xamarin.Forms;

namespace FenviVex.Pages.HouseSource.EditHouseSource
{
    public class UpLaodCertificatePage : BaseContentPage
    {
        public UpLaodCertificatePageModel ViewModel {
            get {
                return this.BindingContext as UpLaodCertificatePageModel;
            }
        }
        public UpLaodCertificatePage()
        {
            this.TitleName = "三证两书";
            this.titleThickness = new Thickness(0, 0, 40, 0);

            this.InitTitleLayout();
            var listview = UIFactory.BuildListView();
            listview.Margin = new Thickness(0, 10, 0, 0);
            // The height is fixed, so items beyond what 138 units can show scroll inside the list
            // instead of stretching the page.
            listview.HeightRequest = 138;
            listview.IsPullToRefreshEnabled = false;
            listview.SetBinding(ListView.ItemsSourceProperty, "List");
            listview.ItemTemplate = new DataTemplate(typeof(ListCell));
            listview.ItemTapped += List_ItemTapped;
            var layout = new StackLayout
            {
                Children =
                    {
                        this.baseLayout,
                        listview
                    }
            };

            this.Content = layout;
        }
        void List_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // A tapped item that is not an UpLoadImageModel reaches GoNextPage as null, and a
            // missing BindingContext leaves ViewModel null here.
            var model = e.Item as UpLoadImageModel;
            ViewModel.GoNextPage(model);
        }
        /// <summary>
        /// Each row is a four-column grid: 15-unit gutters on both sides, an auto-width title bound
        /// to the item's TitleDisplay, and a star column that holds the image from
        /// UIFactory.CreateNextImage.
        /// </summary>
        public class ListCell : ViewCell
        {
            public ListCell()
            {

                var grid = new Grid
                {
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = 15 },
                        new ColumnDefinition { Width = GridLength.Auto },
                        new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                        new ColumnDefinition { Width = 15 }
                    },
                    RowDefinitions =
                    {
                        new RowDefinition { Height = 45 },
                        new RowDefinition { Height = GridLength.Auto }
                    }
                };
                var textLabel = UIFactory.CreateLabel("");
                textLabel.SetBinding(Label.TextProperty, "TitleDisplay");
                grid.Children.Add(textLabel, 1, 0);
                grid.Children.Add(UIFactory.CreateNextImage(), 2, 0);
                // This spans columns 0 to 3 of row 1, because the right and bottom bounds are
                // exclusive, so the line runs the full row width below the 45-unit content row.
                grid.Children.Add(UIFactory.CreateHorLine(), 0,4, 1,2);

                View = grid;
            }


        }
       
    }
   
}
