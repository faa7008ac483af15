/*
 * Collection of announcement rows whose Content property returns the same instance, so bindings to
 * Content see every add and remove.
 */
using System.Collections.ObjectModel;

namespace FenviVex.Models
{
	public class SystemOfAnnouncementModelGroup:ObservableCollection<SystemOfAnnouncementModel>
	{
		//继承ObservableCollection 类是为了在xaml的listview中调用
		public ObservableCollection<SystemOfAnnouncementModel> Content
		{
			get
			{
				return this;
			}
		}

	}
}
