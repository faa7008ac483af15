/*
 * Wrapper whose messages collection holds ProgressReportModel rows; it stays null until assigned.
 */
using System.Collections.ObjectModel;

namespace FenviVex.Models
{
	public class RootProgressReportModel
	{
		public ObservableCollection<ProgressReportModel> messages { get; set; }
	}
}
