/*
 * Builds the matched second-hand house page: a title bar, a no-match label and a refreshable list
 * of SecondHouseCell rows bound to MatchSecondPageModel. Taps go to the model's GoSecondDetail.
 * When the last row appears, the page requests the next block of ten through GetSecondHouseSource,
 * or shows an end-of-list footer if the list is short of a full block.
 */
using System.Linq;

using Xamarin.Forms;
using FenviVex.Common;
using FenviVex.PageModels.ClientSource;
using FenviVex.Control.HouseSourceCell;
using FenviVex.Models.HouseSourceModel;

namespace FenviVex.Pages.ClientSource
{
    public class MatchSecondPage : BaseContentPage
    {
        public MatchSecondPageModel ViewModel
        {
            get
            {
                // Null when the binding context is missing or of another type; both handlers below
                // dereference it.
                return BindingContext as MatchSecondPageModel;
            }
        }
        public MatchSecondPage()
        {
            TitleName = "匹配二手房房源";
            titleThickness = new Thickness(0, 0, 40, 0);
            InitTitleLayout();
            var houseList = UIFactory.BuildListView();
            houseList.Footer = UIFactory.SetFotter();
            houseList.ItemAppearing += HouseList_ItemAppearing;
            houseList.ItemTapped += HouseList_ItemTapped;
            houseList.ItemTemplate = new DataTemplate(typeof(SecondHouseCell));
            houseList.SetBinding(ListView.ItemsSourceProperty, "HouseList");
            houseList.SetBinding(ListView.RefreshCommandProperty, "RefreshCommand");
            // IsRefreshing binds two ways by default, so the model's IsRefresh both reflects and
            // can end a pull-to-refresh.
            houseList.SetBinding(ListView.IsRefreshingProperty, "IsRefresh");
            var noHouseLable = new Label()
            {
                Text = "没有相匹配的房源",
                TextColor = UIFactory.COLOR_GRAY_FONTSIZE,
                FontSize = 14,
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(0, 5, 0, 5),
            };
            noHouseLable.SetBinding(IsVisibleProperty, "TagVisible");
            var lay = new StackLayout();
            lay.Children.Add(baseLayout);
            lay.Children.Add(noHouseLable);
            lay.Children.Add(houseList);
            this.Content = lay;
        }

        void HouseList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ViewModel.GoSecondDetail(e.Item);
        }

        void HouseList_ItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            var houseSource = e.Item as SecondHandHouse;
            // Comparing RealtyID with the list's last entry limits loading to the moment the final
            // row is shown.
            if (houseSource.RealtyID == ViewModel.HouseList.LastOrDefault().RealtyID)
            {
                // A count of 20 gives index 2 and a further fetch; a count of 15 fails the modulo
                // test and sets the footer text instead.
                if (ViewModel.HouseList.Count > 0 && ViewModel.HouseList.Count % 10 == 0)
                {
                    int index = ViewModel.HouseList.Count / 10;
                    ViewModel.GetSecondHouseSource(index, false);
                }
                else
                {
                    ViewModel.IsFooterShow = true;
                    ViewModel.FooterLabel = "没有更多了";
                }
            }
        }
    }
}
