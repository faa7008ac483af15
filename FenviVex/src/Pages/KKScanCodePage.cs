/*
 * Shows a code-scanning page by wrapping the base page's inherited layout in a stack that fills
 * the screen; the appearance overrides only pass through to the base class.
 */
using FenviVex.Common;
using Xamarin.Forms;

namespace FenviVex.Pages
{
    public class KKScanCodePage : BaseContentPage
    {
        #region constructure function
        public KKScanCodePage()
        {
            titleThickness = new Thickness(0, 0, 40, 0);
            TitleName = "二维码扫描";
            InitTitleLayout();

            // Zero spacing and fill-and-expand options let the inherited baseLayout take the whole
            // page area without gaps.
            StackLayout _baseLayout = new StackLayout
            {
                Spacing = 0,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Children = {
                    baseLayout
                }
            };

            this.Content = _baseLayout;
        }
        #endregion

        #region function
        protected override void OnAppearing()
        {
            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

        }
        #endregion
    }
}
