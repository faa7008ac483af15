/*
 * Subclass of SearchHistoryReportResultPage whose parameterless constructor only calls the base
 * constructor, adding no behavior of its own.
 */
using Xamarin.Forms;
using FenviVex.Pages.NewHouse;

namespace FenviVex.Pages.AbroadHouseSource.Report{
    public class AbroadReportSearchResultPage:SearchHistoryReportResultPage
    {
		public AbroadReportSearchResultPage():base()
        {
			
        }
    }
}
