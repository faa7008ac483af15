/*
 * Builds the house search result page with two lists, one of SecondHouseCell rows and one of
 * RentHouseCell rows. The bound SecondListVisible and RentListVisible properties decide which list
 * shows. Both lists share the model's RefreshCommand and IsRefresh, and an empty-result image and
 * tip label appear through their own bindings. When a list's last row appears, the page requests
 * the next ten-row page through GetHouseList or marks the footer as finished. Taps on either list
 * go to GoSecondDetail.
 */
using FenviVex.Common;
using FenviVex.Control.HouseSourceCell;
using FenviVex.Models.HouseSourceModel;
using FenviVex.PageModels.HouseSource;
using Plugin.Media.Abstractions;
using System.Linq;
using Xamarin.Forms;

namespace FenviVex.Pages.HouseSource
{
    public class ShowSearchHouseSourceResultPage : BaseContentPage
    {
        
        /// <summary>
        /// Null unless BindingContext is a ShowSearchHouseSourceResultPageModel; every handler
        /// below uses it without a check.
        /// </summary>
        public ShowSearchHouseSourceResultPageModel ViewModel => BindingContext as ShowSearchHouseSourceResultPageModel;

        private Image _NullContextImage;

        public Image NullContextImage   //空数据页面
        {
            get { return _NullContextImage; }
            set
            {
                if (Equals(_NullContextImage, value))
                    return;
                _NullContextImage = value;
                OnPropertyChanged("NullContextImage");
            }
        }

        public ShowSearchHouseSourceResultPage()
        {
            BackgroundColor = Color.White;
            TitleName = "房源搜索结果";
            titleThickness = new Thickness(0, 0, 40, 0);
            InitTitleLayout();
            #region 二手房

            var SecondWholeLayout = UIFactory.BuildListView();
            SecondWholeLayout.ItemTemplate = new DataTemplate(typeof(SecondHouseCell));
            SecondWholeLayout.Footer = UIFactory.SetFotter();
            SecondWholeLayout.ItemAppearing += SecondList_ItemAppearing;
            SecondWholeLayout.SetBinding(ItemsView<Cell>.ItemsSourceProperty, "SecondHouseList");       //list内容绑定
            SecondWholeLayout.SetBinding(IsVisibleProperty, "SecondListVisible");       //list可见性
            // Both lists bind the same RefreshCommand and IsRefresh, so pulling either one drives
            // a single shared refreshing state.
            SecondWholeLayout.SetBinding(ListView.RefreshCommandProperty, "RefreshCommand");     //下拉刷新
            SecondWholeLayout.SetBinding(ListView.IsRefreshingProperty, "IsRefresh");
            SecondWholeLayout.ItemTapped += SecondList_ItemTapped;
            SecondWholeLayout.HasUnevenRows = true;
            SecondWholeLayout.IsGroupingEnabled = false;
            #endregion

            #region 出租房

            ListView RentWholeLayout = UIFactory.BuildListView();
            RentWholeLayout.Footer = UIFactory.SetFotter();
            RentWholeLayout.ItemTemplate = new DataTemplate(typeof(RentHouseCell));
            RentWholeLayout.ItemAppearing += RentList_ItemAppearing;
            RentWholeLayout.SetBinding(ItemsView<Cell>.ItemsSourceProperty, "RentHouseList");       //list内容绑定
            // Visibility is bound separately from the second-hand list, so the model can switch
            // between the two lists without rebuilding them.
            RentWholeLayout.SetBinding(IsVisibleProperty, "RentListVisible");       //list可见性
            RentWholeLayout.SetBinding(ListView.RefreshCommandProperty, "RefreshCommand");     //下拉刷新
            RentWholeLayout.SetBinding(ListView.IsRefreshingProperty, "IsRefresh");
            RentWholeLayout.ItemTapped += RentList_ItemTapped;
            RentWholeLayout.HasUnevenRows = true;
            RentWholeLayout.IsGroupingEnabled = false;
            #endregion
            NullContextImage = new Image
            {
                Aspect = Aspect.AspectFit,
                HeightRequest = 182,
                WidthRequest = 205,
                Margin = new Thickness(0, 120, 0, 0),
                VerticalOptions = LayoutOptions.Center,
                Source = "searchnull.png",
            };
            NullContextImage.SetBinding(IsVisibleProperty, "NullContextImageIsVisible");

            var tipLabel = new Label() { Text = "没有找到相关房源,换个搜索条件试试", TextColor = UIFactory.COLOR_GRAY_FONTSIZE, FontSize = 12, HorizontalOptions = LayoutOptions.Center, Margin = new Thickness(0, 5, 0, 5) }; //提示
            tipLabel.SetBinding(IsVisibleProperty, "TipVisible"); 
            // Children stack in this order: title bar, empty image, tip, second-hand list, then
            // rent list, with no spacing between them.
            var layout = new StackLayout { Spacing = 0 };
            layout.Children.Add(baseLayout);
            layout.Children.Add(NullContextImage);
            layout.Children.Add(tipLabel);
            layout.Children.Add(SecondWholeLayout);
            layout.Children.Add(RentWholeLayout);

            Content = layout;

        }

        /// <summary>
        /// Rent rows are also read as SecondHandHouse and matched by RealtyID. With 30 rows, the
        /// last one appearing gives page index 3; with 27 rows the footer is shown instead.
        /// </summary>
        private void RentList_ItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            if ((e.Item as SecondHandHouse).RealtyID == ViewModel.RentHouseList.LastOrDefault().RealtyID)
            {
                if (ViewModel.RentHouseList.Count > 0 && ViewModel.RentHouseList.Count % 10 == 0)
                {
                    int PageIndex = ViewModel.RentHouseList.Count / 10;
                    // Same call and arguments as the second-hand handler, so the model decides
                    // which list the loaded page belongs to.
                    ViewModel.GetHouseList(PageIndex, false);
                }
                else
                {
                    ViewModel.IsFooterShow = true;
                    ViewModel.FooterLabel = "没有更多了";
                }
            }
        }

        private void SecondList_ItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            // Matches the appearing row to the last second-hand row by RealtyID, not by reference.
            if ((e.Item as SecondHandHouse).RealtyID == ViewModel.SecondHouseList.LastOrDefault().RealtyID)
            {
                if (ViewModel.SecondHouseList.Count > 0 && ViewModel.SecondHouseList.Count % 10 == 0)
                {
                    // Ten rows per page: a count of 10, 20 or 30 gives page index 1, 2 or 3 for
                    // the next request.
                    int PageIndex = ViewModel.SecondHouseList.Count / 10;
                    ViewModel.GetHouseList(PageIndex, false);
                }
                else
                {
                    ViewModel.IsFooterShow = true;
                    ViewModel.FooterLabel = "没有更多了";
                }
            }
        }

        private void RentList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ViewModel.GoSecondDetail(e.Item);
        }

        /// <summary>
        /// Both lists send the tapped item to the same GoSecondDetail call, whichever list it came
        /// from.
        /// </summary>
        private void SecondList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ViewModel.GoSecondDetail(e.Item);

        }
    }
}
