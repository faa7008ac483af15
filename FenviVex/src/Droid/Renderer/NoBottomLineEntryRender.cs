/*
 * An Android renderer for NoBottomLineEntry that restyles the native text field once it exists. It
 * clears the side and bottom padding, replaces the background with the entry drawable and sets the
 * keyboard action key to Done.
 */
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

using Android.Views;
using Android.Content;
using Android.Graphics.Drawables;


using FenviVex.Control;
using FenviVex.Droid.Renderer;

[assembly: ExportRenderer(typeof(NoBottomLineEntry), typeof(NoBottomLineEntryRender))]
namespace FenviVex.Droid.Renderer
{
    class NoBottomLineEntryRender : EntryRenderer
    {

        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            base.OnElementChanged(e);

            // The native control can be null during this call, so the styling is applied only once
            // it exists.
            if (this.Control != null)
            {
                // Arguments are left, top, right and bottom: 5 pixels on top, none elsewhere.
                this.Control.SetPadding(0, 5, 0, 0);
                this.Control.Background = this.Resources.GetDrawable(Resource.Drawable.entry);
                this.Control.ImeOptions = Android.Views.InputMethods.ImeAction.Done;
            }
        }
    }
}
