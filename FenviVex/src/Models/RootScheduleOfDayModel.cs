/*
 * Wrapper whose messages collection holds ScheduleOfDayModel rows; it stays null until assigned.
 */
using System.Collections.ObjectModel;
namespace FenviVex.Models
{
	public class RootScheduleOfDayModel
	{
		public ObservableCollection<ScheduleOfDayModel> messages { get; set; }
	}
}
