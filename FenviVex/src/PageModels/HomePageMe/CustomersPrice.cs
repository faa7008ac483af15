/*
 * Pairs a price text with a low and a high bound, either of which may be null.
 */
namespace FenviVex.PageModels.HomePageMe
{
	public class CustomersPrice
	{
		public string StrPrice { set; get; }
		public long? Low { set; get; }
		public long? High { set; get; }
	}
}
