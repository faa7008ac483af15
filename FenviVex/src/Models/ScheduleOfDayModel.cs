/*
 * One schedule entry with a title, content, time and integer id.
 */
namespace FenviVex.Models
{
	public class ScheduleOfDayModel
	{
		public string content { get; set; }
		public string time { get; set; }
		public int id { get; set; }
		public string title { get; set; }


	}
}
