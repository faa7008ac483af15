/*
 * A WebView whose OnReFreshWebView raises RefreshWeb, passing null event arguments, to any
 * subscribers.
 */
using System;
using Xamarin.Forms;

namespace FenviVex.Control
{
    public class CustomWebView : WebView
    {
        public CustomWebView()
        {
        }

        public event EventHandler RefreshWeb;
        public void OnReFreshWebView()
        {
            RefreshWeb?.Invoke(this, null);
        }
    }

}
