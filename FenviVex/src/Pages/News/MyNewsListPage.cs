/*
 * Declares an empty content page with no layout or bindings.
 */
using Xamarin.Forms;

namespace FenviVex.Pages.News
{
	public class MyNewsListPage : ContentPage
	{
		public MyNewsListPage()
		{
			
		}
	}
}
