/*
 * Builds a page listing the houses matched for a client. It has a title bar, a label shown when
 * nothing matches, and a pull-to-refresh list whose items, refresh command and refreshing flag all
 * come from the bound MarrayedHouseListPageModel. Tapping a row hands the item to the model's
 * GoDetail. When the last row scrolls into view, the page either asks the model for the next block
 * of ten or sets the footer to its end-of-list text.
 */
using System.Linq;
using Xamarin.Forms;
using FenviVex.Common;
using FenviVex.Control.HouseSourceCell;
using FenviVex.PageModels.ClientSource;
using FenviVex.Models.HouseSourceModel;
using FenviVex.Control;

namespace FenviVex.Pages.ClientSource
{
    public class MarrayedHouseListPage : BaseContentPage
    {
        ListView houseListView;
        public MarrayedHouseListPageModel ViewModel
        {
            get
            {
                // Yields null when BindingContext is unset or of another type, so the handlers
                // below rely on the page model being bound before the list is used.
                return BindingContext as MarrayedHouseListPageModel;
            }
        }
        public ListView HouseListV
        {
            get { return houseListView; }
            set {
                // Returns early for the same instance, so PropertyChanged fires only on a real
                // change.
                if (Equals(houseListView, value))
                    return;
                houseListView = value;
                OnPropertyChanged("HouseListV");
            }
        }

        public MarrayedHouseListPage()
        {
            TitleName = "匹配出租房";
            titleThickness = new Thickness(0, 0, 40, 0);
            InitTitleLayout();
            HouseListV = UIFactory.BuildListView();
            HouseListV.Footer = UIFactory.SetFotter();
            HouseListV.ItemTemplate = new DataTemplate(typeof(RentHouseCell));
            HouseListV.SetBinding(ListView.ItemsSourceProperty, "HouseList");
            HouseListV.SetBinding(ListView.RefreshCommandProperty, "RefreshCommand");
            HouseListV.SetBinding(ListView.IsRefreshingProperty, "IsRefresh");
            // Paging and navigation are driven from these two handlers rather than from bindings.
            this.HouseListV.ItemAppearing += ShowMarrHouseListV_ItemAppearing;
            this.HouseListV.ItemTapped += HouseListV_ItemTapped;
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
            lay.Children.Add(HouseListV);
            this.Content = lay;
        }

        void HouseListV_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ViewModel.GoDetail(e.Item);
        }

        void ShowMarrHouseListV_ItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            var houseSource = e.Item as SecondHandHouse;
            // Only the row whose RealtyID matches the list's last entry triggers paging; every
            // other appearing row is ignored.
            if (houseSource.RealtyID == ViewModel.HouseList.LastOrDefault().RealtyID)
            {
                // A count that is a whole multiple of ten means the last fetch may have been a
                // full block, so another is requested: 30 items give index 3. A remainder, as with
                // 27 items, means the source ran out, so the footer shows its end text instead.
                if (ViewModel.HouseList.Count > 0 && ViewModel.HouseList.Count % 10 == 0)
                {
                    int index = ViewModel.HouseList.Count / 10;
                    ViewModel.loadDataSourceFunc(index, false);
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
