using FenviVex;
using FenviVex.Services.MiniShop;

namespace FenviVex.PageModels.MiniShop
{
    /// <summary>
    /// Plain holder with no checks: id starts at 0, and the details and string properties stay null
    /// until a caller sets them.
    /// </summary>
    public class MiniShopLeaseDetailsInfoID
    {
        /// <value>The identifier.</value>
        public int id { get; set; }
        /// <value>The minishopdetails.</value>
        public MiniShopDetailsInfo minishopdetails { get; set; }

        /// <summary>
        /// The logo.
        /// </summary>
        public string _logo { get; set; }

        /// <summary>
        /// The type of the property.
        /// </summary>
        public string propertyType { get; set; }
    }
}
