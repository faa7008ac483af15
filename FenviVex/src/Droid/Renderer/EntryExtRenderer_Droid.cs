/*
 * Styles the native text field behind an EntryExt with a drawable background and a small top
 * padding, and turns its keyboard action key into Search.
 */
using Android.Content;
using Android.Views.InputMethods;
using Android.Widget;
using FenviVex.Control;
using FenviVex.Droid.Renderer;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace FenviVex.Droid.Renderer
{
    public class EntryExtRenderer_Droid:EntryRenderer
    {
        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            base.OnElementChanged(e);
            
            if (Control != null)
            {
                Control.SetPadding(0, 5, 0, 0);
                Control.Background = Resources.GetDrawable(Resource.Drawable.MonKey);

                Control.ImeOptions = Android.Views.InputMethods.ImeAction.Search;
                // Pressing the Search key calls SearchPressed on the Forms element; this handler
                // ignores other editor actions.
                Control.EditorAction += (sender, args) =>
                {
                    if (args.ActionId == ImeAction.Search)
                    {
                        var search = (EntryExt)Element;
                        search.SearchPressed();
                    }
                };
            }
        }
    }

}
