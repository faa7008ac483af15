/*
 * Detail record of one report: project, client and site manager contacts, protection dates and
 * period, abort state, and the status history as HistoryReportDetaiItem entries.
 */
using System.Collections.Generic;
namespace FenviVex.Models
{
	public class RootHistoryReportDetai
	{
		public int ID { get; set; }
		public string status { get; set; }
		/// <summary>
		/// Dates are kept as strings and never parsed here.
		/// </summary>
		public string PublishDate { get; set; }
		public string closeNote { get; set; }
		public string projectName { get; set; }
		public string projectPropertyType { get; set; }
		public string clientName { get; set; }
		public string clientPhone { get; set; }
		public string siteManager { get; set; }
		public string siteManagerPhone { get; set; }
		public string DateOfProtection { get; set; }
		public bool isAborted { get; set; }
		public string protectPeriod { get; set; }
		/// <summary>
		/// Null until assigned, so readers must check it before iterating.
		/// </summary>
		public List<HistoryReportDetaiItem> history { get; set; }
		public int projectId { get; set; }
	}
}
