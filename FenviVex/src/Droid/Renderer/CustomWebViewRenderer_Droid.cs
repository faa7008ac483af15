/*
 * Renders Xamarin.Forms WebViews through one static native WebView reference that every instance
 * of this renderer shares. Each element change overwrites that reference and installs a
 * CustomWebView client. RefreshWeb and the constructor therefore act on whichever web view was
 * rendered last.
 */
using System;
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
    public class CustomWebViewRenderer_Droid : WebViewRenderer, IWebView
    {
        public static global::Android.Webkit.WebView myWebView;
        public CustomWebViewRenderer_Droid()
        {
            System.Console.WriteLine("stop----------");
            // Creating a new renderer stops any page still loading in the previously rendered web
            // view, before this instance has a control of its own.
            if (myWebView!= null)
            {
                myWebView.StopLoading();
            }
        }

        public void RefreshWeb()
        {
            System.Console.WriteLine("refresh----------");
            if (myWebView != null)
            {
                myWebView.Reload();
            }
        }

        public void StophWeb()
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<WebView> e)
        {
            base.OnElementChanged(e);

            myWebView = Control;
            if (myWebView != null)
            { 
                myWebView.SetWebViewClient(new CustomWebView());
            }

        }
    }
}
