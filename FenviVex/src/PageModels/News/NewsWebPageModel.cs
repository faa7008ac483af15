/*
 * View model for a news web page that reacts to messages from the page's script. While the view is
 * visible it listens for "NewsH5" strings of the form "type:payload". A "share" message is parsed
 * as JSON and shared when the network check passes, and a "goback" message pops the page. When a
 * page pushed from here returns, the Refresh delegate supplied from outside is run.
 */
using System;
using FenviVex.Common;
using Newtonsoft.Json;
using Xamarin.Forms;
using FenviVex.Models.MimShopModel;

namespace FenviVex.PageModels.News
{
    public class NewsWebPageModel : BasePageModel
    {
        /// <summary>
        /// Invoked from ReverseInit, so it must be assigned before any pushed page returns.
        /// </summary>
        private Action refresh;
        /// <summary>
        /// 刷新
        /// </summary>
        public Action Refresh
        {
            set
            {
                if (object.Equals(refresh, value))
                    return;
                refresh = value;
                RaisePropertyChanged(nameof(Refresh));
            }
            get
            {
                return refresh;
            }
        }

        private string _webSource;
        public string WebSource
        {
            get
            {
                return _webSource;
            }
            set
            {
                // Ordinal comparison, so only an exact text change raises PropertyChanged.
                if (string.Equals(_webSource, value, StringComparison.Ordinal))
                    return;
                _webSource = value;
                RaisePropertyChanged(nameof(WebSource));
            }
        }

        private WebViewSource _newsWebSource;
        public WebViewSource NewsWebSource
        {
            set
            {
                if (object.Equals(_newsWebSource, value))
                    return;
                _newsWebSource = value;
                RaisePropertyChanged(nameof(NewsWebSource));
            }
            get
            {
                return _newsWebSource;
            }
        }
       
        public void H5Data(string data)
        {
            if (!string.IsNullOrEmpty(data))
            {
                // The type is the text before the first colon, lowercased, so "GoBack:x" and
                // "goback" both pop the page.
                string[] datas = data.Split(':');
                string type = datas[0].ToLower();
                switch (type)
                {
                    case "share":
                        // Rebuilds the JSON from the text between the first and second '{', e.g.
                        // "share:{\"Url\":\"u\"}" gives "{\"Url\":\"u\"}"; a payload with no '{'
                        // throws here.
                        string urlJson = "{" + data.Split('{')[1];
                        Share(urlJson);
                        break;
                    case "goback":
                        // Navigation is marshalled to the main thread, as messages may arrive on
                        // another thread.
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            CoreMethods.PopPageModel(false, true);
                        });
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Any exception, such as invalid JSON, is swallowed, so a failed share does nothing.
        /// </summary>
        public async void Share(string data)
        {
            try
            {
                if (!string.IsNullOrEmpty(data))
                {
                    ShareInput shareModel = JsonConvert.DeserializeObject<ShareInput>(data);

                    bool whetherNetWork = await CheckNetWork(true);
                    if (whetherNetWork)
                    {
                        ShareUrl(shareModel.Url, shareModel.Title, shareModel.Description, "行业资讯", null);
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        public void GoBack()
        {
            CoreMethods.PopPageModel(false, true);
        }

        protected override void ViewIsDisappearing(object sender, EventArgs e)
        {
            // Paired with the subscription in ViewIsAppearing, so the handler is never registered
            // twice.
            MessagingCenter.Unsubscribe<string>(this, "NewsH5");
            base.ViewIsDisappearing(sender, e);
        }

        protected override void ViewIsAppearing(object sender, EventArgs e)
        {
            MessagingCenter.Subscribe<string>(this, "NewsH5", (data) =>
            {
                H5Data(data);
            });
        }

        public override void ReverseInit(object returnedData)
        {
            Refresh();
        }

        public NewsWebPageModel()
        {
            WebSource = GetNewsH5Url();
            // Assigns the same string, converted implicitly to a URL WebViewSource.
            NewsWebSource = GetNewsH5Url();
        }
    }
}
