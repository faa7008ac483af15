/*
 * A contract for a page's container area, its internal child elements, and raising appearing and
 * disappearing notifications.
 */
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace FenviVex.Droid.Utils
{
	public interface IPageController
	{
		Rectangle ContainerArea { get; set; }

		bool IgnoresContainerArea { get; set; }

		ObservableCollection<Element> InternalChildren { get; }

		void SendAppearing();

		void SendDisappearing();
	}

}
