/*
 * Defines a Xamarin.Forms page that shows only an empty stack layout.
 */
using Xamarin.Forms;

namespace FenviVex.Pages.NewHouse
{
    public class ImagePage : ContentPage
    {
        public ImagePage()
        {
            this.Content = new StackLayout();
        }
    }
}
