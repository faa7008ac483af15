/*
 * Lists industry news with a category switcher, pull-to-refresh and paged loading. The category
 * control, list items, refresh state and footer are all bound to a NewsMainPageModel. A
 * placeholder image and label, each bound to its own visibility flag, stand in when there is no
 * content. Paging is driven from the list's ItemAppearing event. When the last loaded item
 * appears, the loaded count is compared with a page size of 20. The page then either requests the
 * next page or updates the footer.
 */
using FenviVex.Common;
using FenviVex.Control;
using FenviVex.PageModels.News;
using FenviVex.Services;
using System.Linq;
using Xamarin.Forms;

namespace FenviVex.Pages.News
{
    public class NewsMainPage : BaseContentPage
    {
        public NewsMainPageModel viewModel { get { return BindingContext as NewsMainPageModel; } }

        private Image nullContentImage;
        public Image NullContextImage
        {
            get { return nullContentImage; }
            set
            {
                if (Equals(nullContentImage, value))
                    return;
                nullContentImage = value;
                OnPropertyChanged("NullContextImage");
            }
        }

        private Label nullContentLable;
        public Label NullContextLable
        {
            get { return nullContentLable; }
            set
            {
                if (Equals(nullContentLable, value))
                    return;
                nullContentLable = value;
                OnPropertyChanged("NullContextLable");
            }
        }

        public NewsMainPage()
        {
            BackgroundColor = Color.White;
            titleThickness = new Thickness(0, 0, 40, 0);
            TitleName = "行业资讯";
            InitTitleLayout();

            var pageSwitcher = new CategoryControl();
            // The switcher's items come from TitleList, and selecting one runs the model's
            // SelectedCommand.
            pageSwitcher.SetBinding<NewsMainPageModel>(CategoryControl.ItemsSourceProperty, vm => vm.TitleList);
            pageSwitcher.SetBinding<NewsMainPageModel>(CategoryControl.SelectCommandProperty, vm => vm.SelectedCommand);
            var NewsList = UIFactory.BuildListView();
            NewsList.ItemTemplate = new DataTemplate(typeof(NewsCell));
            NewsList.SetBinding<NewsMainPageModel>(ListView.ItemsSourceProperty, vm => vm.NewsData);
            NewsList.SetBinding<NewsMainPageModel>(ListView.IsRefreshingProperty, vm => vm.IsRefresh);
            NewsList.SetBinding<NewsMainPageModel>(ListView.RefreshCommandProperty, vm => vm.RefreshCommand);
            // Binding by string path, so the model property must be named "newsIsVisible" exactly,
            // including its case.
            NewsList.SetBinding(ListView.IsVisibleProperty, "newsIsVisible");
            StackLayout footer = SetFotter();
            // The footer is built once and is shown or hidden through the model's IsFooterShow.
            NewsList.Footer = footer;
            NewsList.ItemAppearing += NewsList_ItemAppearing;

            NullContextImage = new Image
            {
                Aspect = Aspect.AspectFit,
                HeightRequest = 182,
                WidthRequest = 205,
                Margin = new Thickness(0, 120, 0, 0),
                VerticalOptions = LayoutOptions.Center,
                Source = "consultingnull.png",
            };
            NullContextImage.SetBinding(Image.IsVisibleProperty, "NullContextImageIsVisible");

            NullContextLable = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = 14,
                Text = "很抱歉，还没有相关资讯内容！",
                TextColor = Color.FromHex("#afafaf"),
                Margin = new Thickness(0, 30, 0, 0)
            };
            // Image.IsVisibleProperty is declared on VisualElement, which Label shares, so this
            // controls the label's visibility.
            NullContextLable.SetBinding(Image.IsVisibleProperty, "NullContextLableIsVisible");

            StackLayout MainContent = new StackLayout
            {
                Children =
                {
                    baseLayout,
                    pageSwitcher,
                    NewsList,
                    NullContextImage,
                    NullContextLable
                }
            };

            this.Content = MainContent;
        }

        /// <summary>
        /// Sets the fotter.
        /// </summary>
        private static StackLayout SetFotter()
        {
            // 底部提示
            Label lblFooter = new Label()
            {
                // 设置提示颜色
                TextColor = Color.FromHex("#afafaf"),
                // 设置提示文字大小
                FontSize = 12,
                // 设置提示文字
                Text = "加载中...",
                // 设置水平居中
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(0, 5, 0, 5)
            };

            // The label starts as a loading text until the binding supplies FooterLabel from the
            // model.
            lblFooter.SetBinding<NewsMainPageModel>(Label.TextProperty, m => m.FooterLabel);

            var footerLayout = new StackLayout()
            {
                Children =
                {
                    lblFooter
                }
            };

            // The whole footer layout follows IsFooterShow, so hiding it also hides the label.
            footerLayout.SetBinding<NewsMainPageModel>(StackLayout.IsVisibleProperty, m => m.IsFooterShow);

            return footerLayout;
        }

        /// <summary>
        /// Handles the item appearing.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">E.</param>
        private void NewsList_ItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            // Expects every list item to be a NewsItem and the list to be non-empty whenever an
            // item appears.
            NewsItem item = e.Item as NewsItem;

            //滚动到底部--临界点 
            if (item.Id == viewModel.NewsData.LastOrDefault().Id)
            {
                //判断实际加载出的数量是否为20的倍数--是，分页查询下一页
                if (viewModel.NewsData.Count > 0 && viewModel.NewsData.Count % 20 == 0)
                {
                    // A positive multiple of 20 means the last page came back full, so the next
                    // page index is count / 20: with 40 items loaded, index 2 is requested for the
                    // item's category.
                    viewModel.GetNewDataByPage(item.CategoryCode, viewModel.NewsData.Count / 20);
                }
                else
                {
                    // A count that is not a multiple of 20 means the last page was short. A total
                    // under 20, such as 7, hides the footer. A larger total, such as 45, keeps the
                    // footer visible with the "no more" text.
                    if (viewModel.NewsData.Count < 20)
                    {
                        viewModel.IsFooterShow = false;
                    }
                    else
                    {
                        viewModel.IsFooterShow = true;
                        viewModel.FooterLabel = "没有更多了";
                    }
                }
            }
        }
    }
}
