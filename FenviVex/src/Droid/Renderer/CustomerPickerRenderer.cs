/*
 * Strips the native picker's padding and background, and draws its text black at the font size
 * read from the CustomPicker element.
 */
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms;
using Android.Graphics.Drawables;
using FenviVex.Control;
using FenviVex.Droid.Renderer;

namespace FenviVex.Droid.Renderer
{
    public class CustomerPickerRenderer:PickerRenderer
    {
        double fontSize;
        protected override void OnElementChanged(ElementChangedEventArgs<Picker> e)
        {
            base.OnElementChanged(e);
            if (e.NewElement != null)
            {
                var control = (CustomPicker)e.NewElement;
                fontSize = control.FontSize;
            }

            // When NewElement is null, fontSize keeps the value from the last element, or 0 if
            // none was seen.
            Control.SetTextColor(Android.Graphics.Color.Black);
            Control.TextSize = (float)fontSize;
            Control.SetPadding(0, 0 , 0,0);
            this.Control.SetBackground(null);
        }


    }
}
