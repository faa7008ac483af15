/*
 * Holds an integer id, a house type, a logo string and a MiniShopDetailsInfo object as plain
 * settable properties.
 */
using FreshMvvm;
using Xamarin.Forms;

namespace FenviVex.PageModels.MiniShop
{
    public class MiniShopNewDetailsInfoID
    {
       

          public int id { get; set; }

        public string houseType { get; set; }

        public string _logo { get; set; }

        public Services.MiniShop.MiniShopDetailsInfo minishopdetails { get; set; }
    }
}
