/*
 * Shows report history entries from the page model and loads more in pages of ten as the user
 * scrolls. The constructor builds the title area, the list and an empty-state layout, and binds
 * each to page model properties. The ItemAppearing handler waits for the last loaded entry to
 * appear, then either asks the page model for the next page or shows an end-of-list footer.
 */
using System.Linq;
using FenviVex.Common;
using Xamarin.Forms;
using FenviVex.PageModels.NewHouse;
using FenviVex.Services;
using FenviVex.Control;

namespace FenviVex.Pages.NewHouse
{
    public class SearchHistoryReportResultPage : BaseContentPage
    {
        private ListView _ReportList;
        public ListView reportList
        {
            get { return _ReportList; }
            set
            {
                // The equality check means OnPropertyChanged fires only when a different ListView
                // is assigned.
                if (Equals(_ReportList, value))
                {
                    return;
                }
                _ReportList = value;
                OnPropertyChanged(nameof(reportList));
            }
        }
        /// <summary>
        /// Null whenever BindingContext is not a SearchHistoryReportResultPageModel, because the as
        /// cast yields null instead of throwing.
        /// </summary>
        public SearchHistoryReportResultPageModel ViewModel
        {
            get
            {
                return BindingContext as SearchHistoryReportResultPageModel;
            }
        }

        public SearchHistoryReportResultPage()
        {

            BackgroundColor = Color.White;
            TitleName = "报备搜索结果";

            titleThickness = new Thickness(0, 0, 40, 0);

            InitTitleLayout();

            reportList = UIFactory.BuildListView();
            reportList.SeparatorVisibility = SeparatorVisibility.None;
            reportList.IsPullToRefreshEnabled = false;
            reportList.ItemTemplate = new DataTemplate(typeof(ReportHistoryCell));

            // nameof only supplies the property name as a string, so ViewModel is not read here
            // and these bindings resolve against whatever BindingContext is assigned later.
            reportList.SetBinding(ListView.ItemsSourceProperty, nameof(ViewModel.HistoryList));
            reportList.SetBinding(ListView.IsVisibleProperty, nameof(ViewModel.HistoryListVisible));
            reportList.ItemAppearing += ShowSearch_RerortResult_ListV_ItemAppearing;

            var noDataStackLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.Center,
                Children = { new Image{
                        HeightRequest = 182,WidthRequest=205,Source = "declarationnull.png",Aspect=Aspect.AspectFit
                    },new Label{
                        VerticalTextAlignment=TextAlignment.Center,HorizontalTextAlignment=TextAlignment.Center,FontSize=14,Text="没有找到相关报备!",TextColor=Color.FromHex("#afafaf"),Margin=new Thickness(0,30,0,0)}
                }
            };
            noDataStackLayout.SetBinding(StackLayout.IsVisibleProperty, nameof(ViewModel.TipVisible));

            // The list and the empty-state layout sit one below the other, and the page model's
            // HistoryListVisible and TipVisible values decide which of them shows.
            View content = new StackLayout
            {
                Spacing = 0,
                Children =
                {
                    baseLayout,
                    reportList,
                    noDataStackLayout
                }
            };



            Content = content;
        }
        private void ShowSearch_RerortResult_ListV_ItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            var data = e.Item as ReportHistory;
            // Only the appearance of the last loaded entry, matched by ID, leads to paging.
            if (data.ID == ViewModel.HistoryList.LastOrDefault().ID)
            {
                // A count that is a multiple of ten means the last page came back full, so more
                // may exist. With 20 entries this requests page 2 (20 / 10). With 25 entries it
                // shows the footer instead.
                if (ViewModel.HistoryList.Count > 0 && ViewModel.HistoryList.Count % 10 == 0)
                {
                    ViewModel.LoadAllHistory(ViewModel.HistoryList.Count / 10);
                }
                else {
                    ViewModel.IsFooterShow = true;
                    ViewModel.FooterLabel = "没有更多";
                }
            }
        }
    }
}
