/*
 * Builds the client search result page: a title bar, an empty-result image and tip label, and a
 * list of BuyCell rows bound to the page model's SearchReultList. Items, refresh state and the
 * visibility of the empty-state views all come through bindings to the BindingContext. When the
 * last row scrolls into view, the page asks the model for the next page of ten or marks the footer
 * as finished. Tapping a row passes it to the model's GoSecondDetail.
 */
using FenviVex.Common;
using FenviVex.Control.ClientSource;
using FenviVex.Models.ClientSource;
using FenviVex.PageModels.ClientSource;
using System;
using System.Linq;
using Xamarin.Forms;

namespace FenviVex.Pages.ClientSource
{
	public class SearchClientResultPage:BaseContentPage
	{
        /// <summary>
        /// Null when BindingContext is not a SearchClientResultPageModel; both event handlers
        /// dereference it, so the context must be set before rows appear or are tapped.
        /// </summary>
        public SearchClientResultPageModel ViewModel => BindingContext as SearchClientResultPageModel;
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
        public SearchClientResultPage()
		{
            BackgroundColor = Color.White;
            TitleName = "客源搜索结果";
            titleThickness = new Thickness(0, 0, 40, 0);
            // Runs after TitleName and titleThickness are assigned and before baseLayout is added
            // as the first child below.
            InitTitleLayout();
            var SearchReutlListV = UIFactory.BuildListView();
            SearchReutlListV.Footer = UIFactory.SetFotter();
            SearchReutlListV.Margin = new Thickness(0,15,0,0);
            SearchReutlListV.HasUnevenRows = true;
            SearchReutlListV.IsGroupingEnabled = false;
            SearchReutlListV.ItemAppearing += ShowSearchListV_ItemAppearing;
            SearchReutlListV.ItemTemplate = new DataTemplate(typeof(BuyCell));
            // Binding paths are matched by name, so they must stay spelled exactly as the model's
            // properties are, including SearchReultList.
            SearchReutlListV.SetBinding(ItemsView<Cell>.ItemsSourceProperty, "SearchReultList");       //list内容绑定
            SearchReutlListV.SetBinding(ListView.RefreshCommandProperty, "RefreshCommand");     //下拉刷新
            SearchReutlListV.SetBinding(ListView.IsRefreshingProperty, "IsRefresh");
            SearchReutlListV.ItemTapped += ShowSearchListV_ItemTapped;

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

            var tipLabel = new Label() { Text = "没有找到相关客户信息，换个词试试吧!", FontSize = 14, TextColor = UIFactory.COLOR_GRAY_FONTSIZE ,Margin = new Thickness(0,30,0,0), HorizontalOptions = LayoutOptions.CenterAndExpand};
            tipLabel.SetBinding(IsVisibleProperty, "TipVisible");
            var layout = new StackLayout { Spacing = 0 };
            layout.Children.Add(baseLayout);
            layout.Children.Add(NullContextImage);
            layout.Children.Add(tipLabel);
            layout.Children.Add(SearchReutlListV);
            Content = layout;
        }

        /// <summary>
        /// Paging is inferred from the list size, ten rows per page. With 20 rows, the last one
        /// appearing gives 20 % 10 == 0 and loads page 2; with 23 rows the footer is shown instead.
        /// A final page of exactly ten rows still triggers one more load.
        /// </summary>
        private async void ShowSearchListV_ItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            // Rows are matched by CustomerID rather than by reference, so only the row whose ID
            // equals the last item's ID counts as the end.
            if ((e.Item as BuyList).CustomerID == ViewModel.SearchReultList.LastOrDefault().CustomerID)
            {
                if (ViewModel.SearchReultList.Count > 0 && ViewModel.SearchReultList.Count % 10 == 0)
                {
                    int PageIndex = ViewModel.SearchReultList.Count / 10;
                    await ViewModel.LoadSearchList(PageIndex,false);
                }
                else
                {
                    ViewModel.IsFooterShow = true;
                    ViewModel.FooterLabel = "没有更多了";
                }
            }
        }

        private void ShowSearchListV_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ViewModel.GoSecondDetail(e.Item);
        }
    }
}
