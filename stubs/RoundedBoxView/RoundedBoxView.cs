// Stand-in for RoundedBoxView.Forms.Plugin (not served by any registry): written from the app's calls. XF 5's BoxView already has CornerRadius (7.5 converts to it).
using Xamarin.Forms;

namespace RoundedBoxView.Forms.Plugin.Abstractions
{
    public class RoundedBoxView : BoxView
    {
    }
}
