/*
 * Two wrappers: announcements under items and off-house entries under messages. Each collection
 * stays null until assigned.
 */
using System.Collections.ObjectModel;
namespace FenviVex.Models
{
	public class RootSystemOfAnnouncementModel
	{
		public ObservableCollection<SystemOfAnnouncementModel> items { get; set; }
	}

	public class RootSystemOfOffHouseModel
	{
		public ObservableCollection<SystemOfOffHouseModel> messages { get; set; }
	}
}
