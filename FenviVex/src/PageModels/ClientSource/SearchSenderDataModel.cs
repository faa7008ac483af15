/*
 * Plain settable search criteria with no validation or behaviour.
 */
namespace FenviVex.PageModels.ClientSource
{
    public class SearchSenderDataModel
    {
        public int isMyCustomers { get; set; }
        public int ClientTypeNum { get; set; }
        public string ClientStr { get; set; }
        /// <summary>
        /// Nullable, so an unset value differs from zero, unlike the plain ints above.
        /// </summary>
        public int? RealtyID { get; set; }
        public int? UseType { get; set; }
    }
}
