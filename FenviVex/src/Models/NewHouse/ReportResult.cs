namespace FenviVex.Models.NewHouse
{
	/// <summary>
	/// Adds a status code, the report source and a report ID to BaseDto; ReportID may be null.
	/// </summary>
	public class ReportResult : BaseDto
	{
		public int StatuCode { get; set; }

		/// <summary>
		/// 业绩上报来源【1:我报备/2:分享报备】
		/// </summary>
		public int FromType { get; set; }

		/// <summary>
		/// 业绩报表ID
		/// </summary>
		public int? ReportID { get; set; }
	}
}
