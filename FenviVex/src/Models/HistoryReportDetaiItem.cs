/*
 * One status entry, with its operator and time, in a report detail's history list.
 */
using Xamarin.Forms;

namespace FenviVex.Models
{
	public class HistoryReportDetaiItem
	{
		public string status { get; set; }
		public string @operator { get; set; }
		public string time { get; set; }
		public int id { get; set; }
	}
}
