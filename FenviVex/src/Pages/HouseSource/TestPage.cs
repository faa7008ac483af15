/*
 * A minimal page that shows one fixed label in a stack layout, with no bindings or model.
 */
using Xamarin.Forms;

namespace FenviVex.Pages.HouseSource
{
	public class TestPage : ContentPage
	{
		public TestPage()
		{
			Content = new StackLayout
			{
				Children = {
				new Label { Text = "Hello Page" }
				}
			};
		}
	}
}
