/*
 * Three preformatted label strings for one progress cell: type, time and name.
 */
namespace FenviVex.Models
{
	public class ReportRroessCellModel
	{
		public string ProssTypeLabStr { get; set; }
		public string ProssTimeLabStr { get; set; }
		public string DoNameLabStr { get; set; }

	}
}
