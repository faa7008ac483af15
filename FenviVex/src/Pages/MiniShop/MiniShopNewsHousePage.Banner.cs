/*
 * When the banner carousel's current item changes, shows its one-based position in a label and
 * copies that text to the page model.
 */
using FenviVex.Common;
using FenviVex.PageModels.MiniShop;
using Xamarin.Forms;

namespace FenviVex.Pages.MiniShop
{
    public partial class MiniShopNewsHousePage : BaseContentPage
    {
        private void BannerView_ItemSelected(object sender, CurrentItemChangedEventArgs e)
        {
            if (PageModel != null)
            {

                // Position is zero-based, so the first banner (position 0) displays "1".
                _currentLabel.Text = (BannerView.Position + 1)+ "";
               PageModel.currentText = _currentLabel.Text;
            }
        }
    }
}
