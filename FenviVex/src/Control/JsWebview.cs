using System;
using Xamarin.Forms;

namespace FenviVex.Control
{
    /// <summary>
    /// 可与 H5 交互的 WebView: the page's script posts text to the app through the platform
    /// renderer, which hands it to InvokeAction; RefreshCommand (OneWayToSource) gives the page
    /// model an action that reloads the page.
    /// </summary>
    public class JsWebview : WebView
    {
        Action<string> _action;

        public static BindableProperty RefreshCommandProperty = BindableProperty.Create("RefreshCommand", typeof(Action), typeof(JsWebview), null, BindingMode.OneWayToSource);

        public Action RefreshCommand
        {
            get { return (Action)GetValue(RefreshCommandProperty); }
            set { SetValue(RefreshCommandProperty, value); }
        }

        public JsWebview()
        {
            RefreshCommand = Reload;
        }

        /// <summary>
        /// Registers the callback that receives the data the page's script sends.
        /// </summary>
        public void RegisterAction(Action<string> callback)
        {
            _action = callback;
        }

        /// <summary>
        /// Called by the platform renderer with the data from the page's script.
        /// </summary>
        public void InvokeAction(string data)
        {
            if (_action == null || data == null)
                return;
            _action.Invoke(data);
        }
    }
}
