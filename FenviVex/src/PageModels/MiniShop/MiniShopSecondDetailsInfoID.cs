/*
 * Data holder that groups an id, a MiniShopDetailsInfo, a logo string and a property type string.
 */
using FenviVex.Services.MiniShop;

namespace FenviVex.PageModels.MiniShop
{
    public class MiniShopSecondDetailsInfoID
    {
        public int id { get; set; }
        public MiniShopDetailsInfo minishopdetails { get; set; }
        public string _logo { get; set; }
        public string propertyType { get; set; }


    }
}
