/*
 * Announcement data without a command or derived members: body, time, title and id.
 */
namespace FenviVex.Models
{
	public class SystemOfAnnouncementModelAuo
	{
		public string body { get; set; }
		public string time { get; set; }
		public string title { get; set; }

		public int id { get; set; }
	}
}
