/*
 * Same as ScheduleOfDayModel without the title: content, time and id only.
 */
namespace FenviVex.Models
{
	public class ScheduleOfDayModelAuo
	{
		public string content { get; set; }
		public string time { get; set; }
		public int id { get; set; }


	}
}
