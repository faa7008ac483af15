/*
 * An Android page renderer that shows the page's title in a header TextView kept in the activity's
 * layout. When the page leaves the window, it puts back the text the header showed before.
 * OnElementChanged reads the new page's Title, saves the header's current text and then writes the
 * title. OnDetachedFromWindow writes the saved text back, or a fixed default label when nothing
 * was saved.
 */
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

using Android.Content;
using FenviVex.Droid.Renderers;
using Android.Widget;
using FenviVex.Common;

[assembly: ExportRenderer(typeof(BaseContentPage), typeof(BaseContentPageRenderer))]
namespace FenviVex.Droid.Renderers
{
    public class BaseContentPageRenderer : PageRenderer
    {
        string newTitle;
        string previousTitle;
        protected override void OnDetachedFromWindow()
        {
            // Context must be an Activity here, or this cast throws.
            var activity = (Android.App.Activity)Context;
            Android.Views.View view = activity.FindViewById(Resource.Id.allHeaderView);
            if (view != null)
            {
                var lbl = (TextView)view.FindViewById(Resource.Id.lb_toorBar_head_title);

                // Null or empty saved text, for example when the header was blank when this page
                // appeared, falls back to the fixed default label.
                if (string.IsNullOrEmpty(previousTitle))
                {
                    lbl.Text = "工作台";
                }
                else
                {
                    lbl.Text = previousTitle;
                }

                // The base call sits inside the header check, so it runs only when the header view
                // is found.
                base.OnDetachedFromWindow();
            }
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Page> e)
        {
            base.OnElementChanged(e);
            if (e.NewElement != null)
            {
                // The ExportRenderer attribute registers this renderer for BaseContentPage, which
                // is why the element is cast to it.
                var basePage = (Common.BaseContentPage)e.NewElement;
                newTitle = basePage.Title;
            }
            var activity = (Android.App.Activity)Context;//获取控件
            Android.Views.View view = activity.FindViewById(Resource.Id.allHeaderView);
            if (view != null)
            {
                TextView lbl = (TextView)view.FindViewById(Resource.Id.lb_toorBar_head_title);
                // The header's text is saved before it is overwritten. Each renderer keeps its own
                // copy, so when a pushed page detaches, the header goes back to the title of the
                // page shown before it.
                previousTitle = lbl.Text;
                lbl.Text = newTitle;
            }
        }
    }
}
