/*
 * Declares a content page whose constructor adds no controls or content.
 */
using Xamarin.Forms;

namespace FenviVex.Pages.Me
{
	public class MyMassageListsPage:ContentPage
	{
		public MyMassageListsPage()
		{
		}
	}
}
