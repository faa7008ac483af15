/*
 * Plain data holders for filter options: four option classes each pair a display text with a text
 * color and a background color, and a price class pairs a text form with optional lower and upper
 * bounds.
 */
using Plugin.Settings;
using Plugin.Settings.Abstractions;
using Acr.UserDialogs;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using System.Net.Http;
using Newtonsoft.Json.Linq;

namespace FenviVex.PageModels.HomePageMe
{
    /// <summary>
    /// Holds one option's text and the two colors used to draw it.
    /// </summary>
    public class ResidentialListValue
    {
        //小区
        public string ResidentialLabelText { get; set; }

        public Color ResidentialLabelTextColor { get; set; }

        public Color ResidentialBankgroundColor { get; set; }
    }

    public class HouseTypeListValue
    {
        //房型
        public string HouseTypeLabelText { get; set; }

        public Color HouseTypeLabelTextColor { get; set; }

        public Color HouseTypeBankgroundColor { get; set; }
    }

    public class TotalPriceListValue
    {
        //总价
        public string TotalPriceLabelText { get; set; }

        public Color TotalPriceLabelTextColor { get; set; }

        public Color TotalPriceBankgroundColor { get; set; }
    }

    public class AreaListValue
    {
        //面积
        public string AreaLabelText { get; set; }

        public Color AreaLabelTextColor { get; set; }

        public Color AreaBankgroundColor { get; set; }
    }

    /// <summary>
    /// StrPrice is stored alongside the bounds and is not computed from them here.
    /// </summary>
    public class HousePrice
    {
        public string StrPrice { get; set; }

        /// <summary>
        /// Nullable, so a range can leave out either end.
        /// </summary>
        public long? Low { get; set; }

        public long? High { get; set; }
    }
}
