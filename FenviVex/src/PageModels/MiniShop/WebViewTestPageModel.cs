/*
 * Shows an alert with any string published under the "WebTestButton" message. The string arrives
 * as the message sender. The subscription is tied to the page being on screen.
 */
using System;
using FenviVex.Common;
using Xamarin.Forms;

namespace FenviVex.PageModels.MiniShop
{
    public class WebViewTestPageModel : BasePageModel
    {
        public WebViewTestPageModel()
        {
            //注册js 发来的方法
            MessagingCenter.Subscribe<string>(this, "WebTestButton", (str) => {
                GetData(str);
            });
        }
        private void GetData(string obj)
        {
                CoreMethods.DisplayAlert("", obj, "确定");
        }
        protected override void ViewIsAppearing(object sender, EventArgs e)
        {
            base.ViewIsAppearing(sender, e);
            // Removing the constructor's handler first leaves one handler registered, and that
            // handler now also calls show. ViewIsDisappearing removes it again.
            MessagingCenter.Unsubscribe<string>(this, "WebTestButton");
            MessagingCenter.Subscribe<string>(this, "WebTestButton", (str) => {
                GetData(str);
                show(str);
            });
        }
            
        protected override void ViewIsDisappearing(object sender, EventArgs e)
                    {
                        base.ViewIsDisappearing(sender, e);
                        MessagingCenter.Unsubscribe<string>(this, "WebTestButton");
                    }
        void show(string str)
        {
        }
    }
}
