/*
 * Shows a map in a full-size WebView under the shared title bar. The WebView's Source is bound to
 * SenderUrlStr on the page's binding context, so the URL to load comes from the model rather than
 * from this page.
 */
using FenviVex.Common;
using FenviVex.Control;
using FenviVex.PageModels;
using Xamarin.Forms;

namespace FenviVex.Pages
{
    public class MapViewPage : BaseContentPage
    {
        public MapViewPageModel ViewModel { get { return BindingContext as MapViewPageModel; } }

        private WebView showBDMapView_wv;
        public WebView ShowBDMapView_WV
        {
            get { return showBDMapView_wv; }
            set
            {
                // Assigning the same instance again skips the change notification.
                if (Equals(showBDMapView_wv, value))
                    return;
                showBDMapView_wv = value;
                OnPropertyChanged("ShowBDMapView_WV");
            }
        }

        public MapViewPage()
        {
            TitleName = "地图";
            // The title text and its 40-unit right margin are set before InitTitleLayout is
            // called.
            titleThickness = new Thickness(0, 0, 40, 0);
            InitTitleLayout();

            ShowBDMapView_WV = new WebView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
            };
            // Binding by string path, so the model property must be named SenderUrlStr exactly.
            ShowBDMapView_WV.SetBinding(WebView.SourceProperty, "SenderUrlStr");

            StackLayout rootlay = new StackLayout()
            {
                Spacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Children = 
                {
                baseLayout,
                ShowBDMapView_WV
                }
            };

            Content = rootlay;
        }
    }
}
