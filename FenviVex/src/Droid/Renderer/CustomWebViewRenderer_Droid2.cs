/*
 * Hosts a CustomWebView2 element in a native WebView with JavaScript enabled and exposes a native
 * object to page scripts under the name "CShap". It also hands the Forms element refresh and stop
 * delegates that call into the native control. All of this is set up in OnElementChanged, which
 * then loads the element's URL.
 */
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms;
using Java;
using Java.Interop;
using Android.Graphics;
using FenviVex.Control;
using FenviVex.Services;
using Android.Widget;
using FenviVex.Droid.widget;

namespace FenviVex.Droid.Renderer
{
    public class CustomWebViewRenderer_Droid2 : WebViewRenderer, IWebView
    {
        public static global::Android.Webkit.WebView myWebView;
        public CustomWebViewRenderer_Droid2()
        {

        }

        public void RefreshWeb()
        {
            
        }

        public void StophWeb()
        {
            
        }

        protected override void OnElementChanged(ElementChangedEventArgs<WebView> e)
        {
            base.OnElementChanged(e);
            WebView webView = e.NewElement;
            UrlWebViewSource source = webView?.Source as UrlWebViewSource;
            
            // The new element must be a CustomWebView2 whose Source is a UrlWebViewSource;
            // otherwise the cast or source.Url throws.
            if (Control != null && e.NewElement != null)
            {
                Control.Settings.JavaScriptEnabled = true;
                Control.AddJavascriptInterface(new MyJSInterface(Context), "CShap");
                InitializeCommands((CustomWebView2)e.NewElement);
                Control.LoadUrl(source.Url);
            }
        }

        void InitializeCommands(CustomWebView2 element)
        {
            // The null-conditional calls let the delegates run harmlessly if the native control no
            // longer exists.
            element.RefreshCommand = () => Control?.Reload();
            element.StopLodingCommand = () => Control?.StopLoading();
        }

    }
}
