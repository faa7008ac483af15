/*
 * Shows a news article as HTML in a WebView below the title bar, which carries a share icon on the
 * right. The HTML comes from the model's Content property through an HtmlWebViewSource. Tapping
 * the right icon asks the model to share the article. TopImg and RootStackLay follow the same
 * pattern as other pages: they raise property-changed notifications only when a different instance
 * is assigned.
 */
using FenviVex.Common;
using FenviVex.Control;
using FenviVex.PageModels.News;
using Xamarin.Forms;

namespace FenviVex.Pages.News
{
    public class NewsDetailsPage : BaseContentPage
    {
        public NewsDetailsPageModel ViewModel { get { return BindingContext as NewsDetailsPageModel; } }

        public WebView InfoDetailsWV;
        private Image topImg;
        public Image TopImg
        {
            get { return topImg; }
            set
            {
                if (Equals(topImg, value))
                    return;
                topImg = value;
                OnPropertyChanged("TopImg");
            }
        }

        private StackLayout rootStackLay;
        private StackLayout RootStackLay
        {
            get { return rootStackLay; }
            set
            {
                if (Equals(rootStackLay, value))
                    return;
                rootStackLay = value;
                OnPropertyChanged("RootStackLay");
            }
        }

        public NewsDetailsPage()
        {
            TitleName = "资讯详情";
            RightIcon = "share.png";
            // The right icon and its visibility are set before InitTitleLayout is called.
            RightIcon_Visible = true;
            InitTitleLayout();

            InfoDetailsWV = new WebView();
            var htmlSource = new HtmlWebViewSource();
            // The binding is set on the HtmlWebViewSource rather than the WebView, so the page
            // HTML changes whenever the model's Content changes.
            htmlSource.SetBinding<NewsDetailsPageModel>(HtmlWebViewSource.HtmlProperty, vm => vm.Content);
            InfoDetailsWV.Source = htmlSource;
            InfoDetailsWV.HorizontalOptions = LayoutOptions.FillAndExpand;
            InfoDetailsWV.VerticalOptions = LayoutOptions.FillAndExpand;

            RootStackLay = new StackLayout();
            StackLayout content = new StackLayout()
            {
                Spacing = 0,
                Children =
                {
                    baseLayout,
                    InfoDetailsWV
                }
            };

            Content = content;
        }

        /// <summary>
        /// Overrides the title bar's right-icon handler; it reads ViewModel, so it expects a
        /// NewsDetailsPageModel to be bound.
        /// </summary>
        public override void OnRightIconClick(object obj, System.EventArgs args)
        {
            ViewModel.ShareUrl();
        }
    }
}
