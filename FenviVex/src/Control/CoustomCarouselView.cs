/*
 * Subclass of the Xamarin.Forms CarouselView that adds no behavior of its own.
 */
using Xamarin.Forms;

namespace FenviVex.Control
{
    public class CoustomCarouselView : Xamarin.Forms.CarouselView
    {
        public CoustomCarouselView()
        {
        }
    }
}
