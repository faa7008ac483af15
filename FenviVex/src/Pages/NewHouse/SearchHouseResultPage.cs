/*
 * Shows house search results from the page model and fetches more in pages of ten as the user
 * scrolls to the end. The constructor builds the title area and places the result list and an
 * empty-state layout in one grid cell. The ItemAppearing handler compares each appearing item with
 * the last loaded one. It then either requests the next page for the current search text or shows
 * an end-of-list footer.
 */
using System;
using System.Linq;
using FenviVex.Common;
using Xamarin.Forms;
using FenviVex.PageModels.NewHouse;
using FenviVex.Control;
using FenviVex.Services;

namespace FenviVex.Pages.NewHouse
{
    public class SearchHouseResultPage : BaseContentPage
    {
        private ListView _ShowSearchResultListV;
        public ListView ShowSearchResultListV
        {
            get { return _ShowSearchResultListV; }
            set
            {
                // The equality check means OnPropertyChanged fires only when a different ListView
                // is assigned.
                if (Equals(_ShowSearchResultListV, value))
                {
                    return;
                }
                _ShowSearchResultListV = value;
                OnPropertyChanged(nameof(ShowSearchResultListV));
            }
        }

        /// <summary>
        /// Null whenever BindingContext is not a SearchHouseResultPageModel, because the as cast
        /// yields null instead of throwing.
        /// </summary>
        public SearchHouseResultPageModel ViewModel
        {
            get
            {
                return BindingContext as SearchHouseResultPageModel;
            }
        }

        public SearchHouseResultPage()
        {

            BackgroundColor = Color.White;
            TitleName = "搜索结果";

            titleThickness = new Thickness(0, 0, 40, 0);

            InitTitleLayout();

            ShowSearchResultListV = UIFactory.BuildListView();
            ShowSearchResultListV.SeparatorVisibility = SeparatorVisibility.None;
            ShowSearchResultListV.IsPullToRefreshEnabled = false;
            ShowSearchResultListV.ItemTemplate = new DataTemplate(typeof(NewHouseCell));
            // Only ItemsSource is bound on the list; unlike the empty-state layout, its visibility
            // has no binding.
            ShowSearchResultListV.SetBinding(ListView.ItemsSourceProperty, nameof(ViewModel.SearchLisvData));
            ShowSearchResultListV.ItemAppearing += ShowSearchResultListV_ItemAppearing;

            var noDataStackLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.Center,
                Children = { new Image{
                        HeightRequest = 182,WidthRequest=205,Source = "searchnull.png",Aspect=Aspect.AspectFit
                        },new Label{
                    VerticalTextAlignment=TextAlignment.Center,HorizontalTextAlignment=TextAlignment.Center,FontSize=14,Text="没有找到相关房源信息,换个词试试吧!",TextColor=Color.FromHex("#afafaf"),Margin=new Thickness(0,30,0,0)}
                }
            };
            noDataStackLayout.SetBinding(StackLayout.IsVisibleProperty, nameof(ViewModel.TipVisible));

            // Both views go into row 0, column 0, so the empty-state layout draws over the list in
            // the same cell whenever TipVisible is true.
            var grid = new Grid { VerticalOptions = LayoutOptions.FillAndExpand,Margin=new Thickness(0,15,0,0)};
            grid.Children.Add(ShowSearchResultListV, 0, 0);
            grid.Children.Add(noDataStackLayout, 0, 0);


            View content = new StackLayout
            {
                Spacing = 0,
                Children =
                {
                    baseLayout,
                    grid
                }
            };



            Content = content;
        }
        private async void ShowSearchResultListV_ItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            var data = e.Item as NewHouseData;
            // Matching is by HouseId, so only the last loaded result leads to the paging check.
            if (data.HouseId == ViewModel.SearchLisvData.LastOrDefault().HouseId)
            {

                // A count that is a multiple of ten means the last page came back full, so more
                // may exist. With 30 results this requests page 3 (30 / 10) with the current
                // SearchText. With 34 results it shows the no-more footer instead.
                if (ViewModel.SearchLisvData.Count > 0 && ViewModel.SearchLisvData.Count % 10 == 0)
                {

                    await ViewModel.InitDataFunc(ViewModel.SearchLisvData.Count / 10,ViewModel.SearchText);
                }
                else
                {
                    ViewModel.IsFooterShow = true;
                    ViewModel.FooterLabel = "没有更多";
                }
            }
        }
    }
}
