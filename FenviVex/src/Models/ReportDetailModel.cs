/*
 * An empty class whose only member is a parameterless constructor that does nothing.
 */
using Xamarin.Forms;

namespace FenviVex.Models
{
	public class ReportDetailModel
	{
		public ReportDetailModel()
		{
		}
	}
}
