/*
 * Shows search results for overseas listings as a list of AbroadHouseCell rows, with a
 * picture-and-text tip layered over the same grid cell for when nothing is found. The list's items
 * and the tip's visibility come from the page model's SearchLisvData and TipVisible through
 * bindings, so the page itself only lays out views and reacts to scrolling. When the last row
 * scrolls into view, ShowSearchResultListV_ItemAppearing either asks the page model for the next
 * page or switches the footer to its no-more state.
 */
using FenviVex.PageModels.AbroadHouseSource;
using FenviVex.Pages.AbroadHouseSource.Views;
using System;
using System.Linq;
using Xamarin.Forms;
using FenviVex.Common;
using FenviVex.Services.AbroadHouseSource;

namespace FenviVex.Pages.AbroadHouseSource
{
    public class SearchResult_AbroadHousePage : BaseContentPage
    {
        #region 变量定义
        ListView _showSearchResultListV;
        StackLayout _tipLayout;
        #endregion
        #region 控件属性
        /// <summary>
        /// 房源搜索结果的ListView
        /// </summary>
        public ListView ShowSearchResultListV
        {
            get { return _showSearchResultListV; }
            set
            {
                // Skips the change notification when the same list is assigned again; TipLayout
                // below uses the same guard.
                if (Equals(_showSearchResultListV, value))
                    return;
                _showSearchResultListV = value;
                OnPropertyChanged(nameof(ShowSearchResultListV));
            }
        }

        /// <summary>
        /// ViewModel
        /// </summary>
        public SearchResult_AbroadHousePageModel SelfViewModel => BindingContext as SearchResult_AbroadHousePageModel;

        StackLayout TipLayout
        {
            get { return _tipLayout; }
            set
            {
                if (Equals(_tipLayout, value))
                    return;
                _tipLayout = value;
                OnPropertyChanged(nameof(TipLayout));
            }
        }
        #endregion
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public SearchResult_AbroadHousePage()
        {
            BackgroundColor = Color.White;
            TitleName = "楼盘搜索结果";
            titleThickness = new Thickness(0, 0, 40, 0);
            InitTitleLayout();
            ///房源搜索结果的ListV
            ShowSearchResultListV = UIFactory.BuildListView();
            ShowSearchResultListV.SeparatorVisibility = SeparatorVisibility.None;
            ShowSearchResultListV.IsPullToRefreshEnabled = false;
            ShowSearchResultListV.ItemTemplate = new DataTemplate(typeof(AbroadHouseCell));
            // The binding path is resolved against the page model at run time, so it must match
            // the property name exactly; a mismatch leaves the list empty without an error.
            ShowSearchResultListV.SetBinding(ListView.ItemsSourceProperty, "SearchLisvData");
            // Pull-to-refresh is turned off above, so reaching the end of the list is the only
            // load trigger this page wires up.
            ShowSearchResultListV.ItemAppearing += ShowSearchResultListV_ItemAppearing;
            ///=======无搜索结果时的提示层=============
            TipLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.Center,
                Children = {
                    new Image {
                            HeightRequest=182,
                            WidthRequest=205,
                            Source = "searchnull.png",
                            Aspect=Aspect.AspectFill
                        },
                    new Label{
                            VerticalTextAlignment = TextAlignment.Center,
                            HorizontalTextAlignment = TextAlignment.Center,
                            FontSize = 14,
                            Text = "没有找到相关房源信息,换个词试试吧!",
                            TextColor = Color.FromHex("#afafaf"),
                            Margin = new Thickness(0, 30, 0, 0)
                        }
                }
            };
            TipLayout.SetBinding(StackLayout.IsVisibleProperty, "TipVisible");
            // 混合显示
            var contentGrid = new Grid { VerticalOptions = LayoutOptions.FillAndExpand, Margin = new Thickness(0, 15, 0, 0) };
            // Both children sit in row 0, column 0, so the tip overlays the list, and TipVisible
            // decides whether the tip shows.
            contentGrid.Children.Add(ShowSearchResultListV, 0, 0);
            contentGrid.Children.Add(TipLayout, 0, 0);
            // baseLayout comes from BaseContentPage and is stacked above the results grid.
            var OutsideLay = new StackLayout
            {
                Spacing = 0,
                Children =
                 {
                     baseLayout,
                   contentGrid
                 }
            };
            Content = OutsideLay;
        }
        #endregion  
        private async void ShowSearchResultListV_ItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            var obj = e.Item as AbroadHouseData;
            // Only the row whose HouseId matches the last item in SearchLisvData triggers
            // anything. Pages are assumed to hold ten rows: a positive count that is a multiple of
            // ten suggests the last page was full, so page Count / 10 is requested with the
            // current SearchText, e.g. 20 rows asks for page 2.
            if (obj.HouseId == SelfViewModel.SearchLisvData.LastOrDefault().HouseId)
            {
                //滑动到了最后一个，检查判断是否有数据，如果有，在加载数据，没有的话，将尾部的展示变成没有数据
                if (SelfViewModel.SearchLisvData.Count > 0 && (SelfViewModel.SearchLisvData.Count % 10 == 0))
                {
                    //加载数据
                    await SelfViewModel.InitDataFunc(SelfViewModel.SearchLisvData.Count / 10, SelfViewModel.SearchText);
                }
                else
                {
                    // Reached when the count is zero or not a multiple of ten, e.g. 23 rows means
                    // a short final page, so the footer shows its no-more text instead of loading;
                    // a final page of exactly ten rows still triggers one more request first.
                    SelfViewModel.IsFooterShow = true;
                    SelfViewModel.FooterLabel = "没有更多";
                }
            }
        }
    }
}
