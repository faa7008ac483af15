/*
 * Shows full-screen images in a swipeable carousel bound to the page model's CurrentList, with a
 * white bottom bar that holds a category filter and a "position / total" counter. Tapping a
 * category highlights it, rebuilds CurrentList from the model's BannerList entries whose Type
 * matches that category, updates Total and returns the carousel to its first image. Swiping raises
 * CurrentItemChanged, which keeps the counter one-based, or zero for an empty list. Both handlers
 * read and write the page model found in BindingContext, so that model must be bound before any
 * tap or swipe.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using FFImageLoading.Forms;
using FenviVex.PageModels.HouseSource;
using FenviVex.Common;
using FenviVex.Models;
using Plugin.Media.Abstractions;
using FenviVex.Control;
using FenviVex.Services;

namespace FenviVex.Pages.HouseSource
{
    public class LargeImagePage : BaseContentPage
    {
        /// <summary>
        /// The cast yields null when BindingContext is not a LargeImagePageModel, and both event
        /// handlers below dereference this property.
        /// </summary>
        public LargeImagePageModel ViewModel
        {
            get
            {
                return BindingContext as LargeImagePageModel;
            }
        }

        Label _label;
        Label _total;
        Xamarin.Forms.CarouselView _imageList;      

        public LargeImagePage()
        {
            TitleName = "图片";

            titleThickness = new Thickness(0, 0, 40, 0);

            InitTitleLayout();

            BackgroundColor = Color.Black;

            // Each carousel item is an Image bound to a Banner's ImageUrl, and AspectFit keeps the
            // whole picture visible on the black background.
            _imageList = new Xamarin.Forms.CarouselView()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                ItemTemplate = new DataTemplate(() =>
                {
                    var image = new Image()
                    {
                        Aspect = Aspect.AspectFit,
                    };
                    image.SetBinding<Banner>(Image.SourceProperty, m => m.ImageUrl);
                    return image;
                })
            };
            // The category handler clears and refills this same collection rather than replacing
            // it, so the binding keeps pointing at the list the carousel shows.
            _imageList.SetBinding<LargeImagePageModel>(ItemsView.ItemsSourceProperty, vm => vm.CurrentList);

            _imageList.CurrentItemChanged += View_ItemSelected;

            _label = new Label()
            {
                Text = "0",
                TextColor = Color.FromHex("#333333"),
                FontSize = 16,
                VerticalOptions = LayoutOptions.CenterAndExpand

            };
            // Both counter labels take their text from CurrentPostion and Total, which only the
            // two handlers below write; "0" shows until the binding supplies a value.
            _label.SetBinding<LargeImagePageModel>(Label.TextProperty, vm => vm.CurrentPostion);

            _total = new Label()
            {
                TextColor = Color.FromHex("#333333"),
                FontSize = 16,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            _total.SetBinding<LargeImagePageModel>(Label.TextProperty, vm => vm.Total);


            // There is one 58-unit row and five equal star columns: the filter takes the first
            // four fifths and the counter takes the last fifth.
            Grid grid = new Grid()
            {
                RowDefinitions = new RowDefinitionCollection
                {
                    new RowDefinition
                    {
                        Height=new GridLength(58),
                    }
                },
                BackgroundColor = Color.White
                
            };
            for (int i = 0; i < 5; i++)
            {
                grid.ColumnDefinitions.Add(new ColumnDefinition
                {
                    Width = new GridLength(1, GridUnitType.Star)
                });
            }

            var _categoryList = new PhotoFilterControl()
            {

            };
            _categoryList.SetBinding<LargeImagePageModel>(PhotoFilterControl.ItemsSourceProperty, vm => vm.CategoryList);
           

            _categoryList.ItemTapped += Category_ItemTapped;

            // Grid.Children.Add(view, left, right, top, bottom) uses exclusive right and bottom
            // edges, so this spans columns 0 to 3 of row 0.
            grid.Children.Add(_categoryList, 0, 4, 0,1);

            grid.Children.Add(new StackLayout()
            {
                HeightRequest = 58,
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions= LayoutOptions.Center,
                Children = { _label,new Label() {
                        Text="/",
                        VerticalOptions= LayoutOptions.CenterAndExpand
                    }, _total }
            }, 4, 0);

            // baseLayout is the title bar that InitTitleLayout built earlier in the constructor,
            // and it is stacked above the carousel.
            Content = new StackLayout
            {
                Children =
                {
                    baseLayout,
                    _imageList,
                    grid,
                }
            };
        }
        private void Category_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            PivotItemModel selectCategory = e.Item as PivotItemModel;
            // Marks only the tapped index as selected and resets every other item's colours, so a
            // single category stays highlighted.
            foreach (var item in ViewModel.CategoryList)
            {
                if (item.Index == selectCategory.Index)
                {
                    item.IsSelected = true;
                    item.SelectedColor = UIFactory.COLOR_PRIMARY_FONTSIZE;
                    item.SelectedBackColor = UIFactory.COLOR_PRIMARY_FONTSIZE;
                }
                else
                {
                    item.IsSelected = false;
                    item.SelectedColor = UIFactory.COLOR_BLACK_FONTSIZE;
                    item.SelectedBackColor = Color.Transparent;
                }
            }
            ViewModel.CurrentList.Clear();

            // Index 0, 1 or 2 picks a Type string, and the list is filled with new Banner copies
            // of the matching entries. For example, three matching entries give three items, Total
            // = 3 and Position 0, so the counter reads 1 / 3. Any other index leaves the list
            // empty and Total unchanged.
            switch (selectCategory.Index)
            {
                case 0:
                    foreach (Banner roomPhoto in ViewModel.Model.BannerList.Where(x => x.Type == "室内图片"))
                        ViewModel.CurrentList.Add(new Banner() {
                            ImageUrl=roomPhoto.ImageUrl,
                            Type = roomPhoto.Type
                        });
                    ViewModel.Total = ViewModel.Model.BannerList.Where(x => x.Type == "室内图片").Count();
                    _imageList.Position = 0;
                    break;
                case 1:
                    foreach (Banner roomPhoto in ViewModel.Model.BannerList.Where(x => x.Type == "房型图片"))
                        ViewModel.CurrentList.Add(new Banner()
                        {
                            ImageUrl = roomPhoto.ImageUrl,
                            Type = roomPhoto.Type
                        });
                    ViewModel.Total = ViewModel.Model.BannerList.Where(x => x.Type == "房型图片").Count();
                    _imageList.Position = 0;
                    break;
                case 2:
                    foreach (Banner roomPhoto in ViewModel.Model.BannerList.Where(x => x.Type == "外景图片"))
                        ViewModel.CurrentList.Add(new Banner()
                        {
                            ImageUrl = roomPhoto.ImageUrl,
                            Type = roomPhoto.Type
                        });
                    ViewModel.Total = ViewModel.Model.BannerList.Where(x => x.Type == "外景图片").Count();
                    _imageList.Position = 0;
                    break;
            }
            // An empty category shows 0 rather than Position + 1, which would show 1 for an empty
            // carousel.
            if (ViewModel.Total == 0)
            {
                ViewModel.CurrentPostion = 0;
            }
            else
            {
                ViewModel.CurrentPostion = _imageList.Position + 1;
            }
               

        }


        /// <summary>
        /// Runs on every swipe and converts the carousel's zero-based Position into the one-based
        /// number shown in the counter.
        /// </summary>
        private void View_ItemSelected(object sender, CurrentItemChangedEventArgs e)
        {
            try
            {
                // This uses the same empty-list rule as the category handler, so a cleared list
                // reads 0 rather than 1.
                if (ViewModel.CurrentList.Count == 0)
                {
                    ViewModel.CurrentPostion = 0;
                }
                else
                {
                    ViewModel.CurrentPostion = _imageList.Position + 1;

                }
               
            }
            catch (Exception)
            {
            }

        }
    }
}
