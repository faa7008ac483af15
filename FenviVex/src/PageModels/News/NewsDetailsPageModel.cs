/*
 * Loads one news article and renders it as an HTML string for display, with an optional share
 * action. Init takes the NewsItem passed in on navigation and calls GetDetail with its Id.
 * GetDetail checks connectivity, fetches the NewsDetail, records the share URL and builds Content
 * from the title, category, publish time, optional image and body. The parameterless ShareUrl
 * command handler depends on the detail, model and _shareUrl state left by Init and GetDetail. It
 * logs an analytics event before passing the URL and title to the five-argument share overload.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using FreshMvvm;
using FenviVex.Services;
using FenviVex.Common;
using Plugin.Contacts;
using Plugin.Contacts.Abstractions;
using Plugin.Connectivity;
using FenviVex.Helpers;
using Plugin.Media;
using FenviVex.Models;
using Plugin.Messaging;
using Plugin.Media.Abstractions;
using Xamarin.Forms;
using Settings = FenviVex.Helpers.Settings;
using Acr.UserDialogs;
using System.Net;
using System.Text.RegularExpressions;

namespace FenviVex.PageModels.News
{
    public class NewsDetailsPageModel : BasePageModel
    {
      
        private string _content;
        public string Content
        {
            get { return _content; }
            set
            {
                if (!string.Equals(_content, value, StringComparison.Ordinal))
                {
                    _content = value;
                    RaisePropertyChanged(nameof(Content));
                }
            }
        }
        private System.Uri _imageUrl;
        public System.Uri ImageUrl
        {
            get { return _imageUrl; }
            set
            {
                if (Equals(_imageUrl, value))
                {
                    return;
                }
                _imageUrl = value;
                RaisePropertyChanged(nameof(ImageUrl));
            }
        }
        private bool _imageVisible;
        public bool ImageVisible
        {
            get { return _imageVisible; }
            set
            {
                if (_imageVisible == value)
                {
                    return;
                }
                _imageVisible = value;
                RaisePropertyChanged(nameof(ImageVisible));
            }
        }
        private Command _shareCommnad;
        public Command ShareCommnad
        {
            get { return _shareCommnad; }
            set
            {
                if (Equals(_shareCommnad, value))
                {
                    return;
                }
                _shareCommnad = value;
                RaisePropertyChanged(nameof(ShareCommnad));
            }
        }
        private string _share;
        public string Share
        {
            get { return _share; }
            set
            {
                if (!string.Equals(_share, value, StringComparison.Ordinal))
                {
                    _share = value;
                    RaisePropertyChanged(nameof(Share));
                }
            }
        }
        /// <summary>
        /// _shareUrl stays null until GetDetail finds a non-empty ShareUrl on the loaded detail.
        /// That is also the only place the share icon is made visible.
        /// </summary>
        private string _shareUrl;
        private NewsDetail _detail;
        public NewsDetail detail
        {
            get { return _detail; }
            set
            {
                if (Equals(_detail, value))
                {
                    return;
                }
                _detail = value;
                RaisePropertyChanged(nameof(detail));
            }
        }
        private INewsService _newService;



        private string _category;
        private NewsItem model;
        public WebClient webClient;
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="newService"></param>
        public NewsDetailsPageModel(INewsService newService)
        {
            // The share icon starts hidden and is shown only once a share URL is known.
            RightIconVisible = false;
            _newService = newService;
            // The command is bound to the parameterless ShareUrl overload below.
            ShareCommnad = new Command(ShareUrl);
            webClient = new WebClient();
        }
        /// <summary>
        /// Reads detail and model, so it is meant to run after Init and GetDetail have set them.
        /// Without network access it does nothing. The analytics event carries the article's
        /// category name, id and title.
        /// </summary>
        public async void ShareUrl()
        {
            bool result = await CheckNetWork(true);
        if(result)
            {
                Dictionary<string, string> dictionary = new Dictionary<string, string>();
                dictionary.Add("文章栏目", detail.CategoryName);
                dictionary.Add("文章ID", model.Id.ToString());
                dictionary.Add("文字标题", detail.Title);
                UmengAnalytics.TrackEvent("分享渠道", dictionary);
                // The pattern matches each run from '<' to the next '>', so "<p>Hi</p>" becomes
                // "Hi". The second replace then removes the literal text img{width:100%}.
                string reg = "<[^>]*>";

                if (String.IsNullOrEmpty(detail.Body))
                {
                    // The title is passed as both the share title and the share text, together
                    // with the stored share URL.
                    ShareUrl(_shareUrl, detail.Title, detail.Title, "行业资讯", null);
                }
                else
                {
                    string TrimingStr = Regex.Replace(detail.Body, reg, string.Empty, RegexOptions.IgnoreCase);
                    string NewTrimingStr = Regex.Replace(TrimingStr, "img{width:100%}", string.Empty, RegexOptions.IgnoreCase);
                    ShareUrl(_shareUrl, detail.Title, detail.Title, "行业资讯", null);
                }              
            }
        }
        /// <summary>
        /// initData is expected to be a NewsItem. Any other value leaves model null, and reading
        /// its Id throws.
        /// </summary>
        public override async void Init(object initData)
        {
            base.Init(initData);
            ImageVisible = false;
            model = initData as NewsItem;
         
            

            await GetDetail(model.Id);
        }
        /// <summary>
        /// 详细
        /// </summary>
        /// <returns></returns>
        public async Task GetDetail(int id)
        {
            bool result = await CheckNetWork(true);
            if (result)
            {
                ShowBusyIndicator("加载中");
                detail = new NewsDetail();
                detail = await _newService.GetNewsDetail(id);
                // On a failed response the busy indicator is hidden before the toast, and Content
                // keeps its previous value.
                if (!detail.IsOK)
                {
                    HideBusyIndicator();
                    await ShowToactIndicator("加载失败");
                    return;
                }
                if (!String.IsNullOrEmpty(detail.ShareUrl))
                {
                    _shareUrl = detail.ShareUrl;
                    RightIconVisible = true;
                }
                // With an image, an image block sits between the header row (title centred,
                // category on the left, publish time on the right) and the body. For example,
                // ImageUrl "a.jpg" yields <img width='100%' src = a.jpg> inside a div with a 15px
                // top margin. The src value is inserted without quotes.
                if (!string.IsNullOrEmpty(detail.ImageUrl))
                {
                    string imageStr = string.Format("<div style='margin-top:15px'><img width='100%' src = {0}></ div >",detail.ImageUrl);
                    Content = "<div style='font-size:16px;text-align:center'><label>" + detail.Title + "</label></div><div style='clear:both;margin-top:15px'><div style='float:left;font-size:13px'>主题:" + detail.CategoryName + "</div><div style='float:right;font-size:12px'><font color='#afafaf'>发布时间:" + detail.PublishedTime + "</font></div></div>" + imageStr + "<div style='font-size:12px;color:#afafaf'>" + detail.Body + "</div>";
                    
                }
                else {
                    // Without an image, the same header and body are wrapped in an html element
                    // with a format-detection meta tag, and a line break takes the image block's
                    // place. In both branches the body is inserted as raw HTML.
                    Content = "<html><meta name='format-detection' content='telephone = no' /><div  style='font-size:16px;text-align:center'><p>" + detail.Title + "</p></div><div style='clear:both;margin-top:15px'><div style='float:left;font-size:13px'>主题:" + detail.CategoryName + "</div><div style='float:right;font-size:12px'><font color='#afafaf'>发布时间:" + detail.PublishedTime + "</font></div></div><br/><div  style='font-size:12px;color:#afafaf'>" + detail.Body + "</div></html>";
                }
                HideBusyIndicator();
            }
        }
    }
}
