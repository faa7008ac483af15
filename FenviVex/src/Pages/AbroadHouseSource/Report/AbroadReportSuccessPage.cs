/*
 * Subclass of CommitHoseReportPage that overrides ReturnLabelStr to return the fixed text 返回海外列表;
 * its constructor only calls the base constructor.
 */
using Xamarin.Forms;
using FenviVex.Pages.NewHouse;

namespace FenviVex.Pages.AbroadHouseSource.Report
{
    public class AbroadReportSuccessPage:CommitHoseReportPage
    {
		public override string ReturnLabelStr ()
		{
			return ("返回海外列表");
		}
		public AbroadReportSuccessPage ():base()
        {
			
        }

    }
}
