/*
 * Announcement row with body, title, time, id and a command set by its owner. A second class holds
 * the off-house message fields.
 */
using Xamarin.Forms;

namespace FenviVex.Models
{
	public class SystemOfAnnouncementModel
	{
		public string body { get; set; }
		public string time { get; set; }
		public string title { get; set; }

		public int id { get; set; }

		public Command GoRealMessageCmd { get; set; }

		public string DisplayBody => body;

		public bool IsShowMoreMark
		{
			get
			{
				// The more mark shows only past 73 characters, so a body of exactly 73 gives
				// false. body must be non-null here, or Length throws.
				if (body.Length > 73)
					return true;
				return false;
			}
		}
	}

	public class SystemOfOffHouseModel
	{
		public string content { get; set; }
		public string time { get; set; }
		public string title { get; set; }
		public string extra1 { get; set; }
		public string externalUrl { get; set; }
		public string internalUrl { get; set; }
		public int id { get; set; }
	}
}
