/*
 * Shares a web link through the Umeng share panel. ShareUrl builds the link card, takes the
 * thumbnail from the given image bytes or else the app icon, and opens a panel limited to three
 * platforms. The class extends Java.Lang.Object so it can implement the Java share-listener
 * interface, whose callbacks do nothing here.
 */
using System;
using Xamarin.Forms;
using FenviVex.Services;
using Com.Umeng.Socialize.Media;
using Com.Umeng.Socialize.Bean;
using Com.Umeng.Socialize;
using Plugin.CurrentActivity;
using Android.Net;
using Android.Widget;

namespace FenviVex.Droid.Services
{
    public class SocialService : Java.Lang.Object, ISocialService, Com.Umeng.Socialize.IUMShareListener
    {
        public void ShareUrl(string url, string title, string description, string type, byte[] imageData)
        {
            // The channel suffix is appended with "&", so the URL is expected to already carry a
            // query string. An empty URL or title becomes a single space.
            var webUrl = new UMWeb(string.IsNullOrEmpty(url) ? " " : (url + "&channel=Android"));
            webUrl.Title = string.IsNullOrEmpty(title) ? " " : title;

            if(imageData != null)
            {
                UMImage uMImage = new UMImage(CrossCurrentActivity.Current.Activity, imageData);
                webUrl.SetThumb(uMImage);
            }
            else
            {
                UMImage uMImage = new UMImage(CrossCurrentActivity.Current.Activity, Resource.Drawable.Icon);
                webUrl.SetThumb(uMImage);
            }

            // Falls back to the raw title, which may itself be null or empty.
            webUrl.Description = string.IsNullOrEmpty(description) ? title : description;

            new ShareAction(CrossCurrentActivity.Current.Activity)
            .WithMedia(webUrl)
            .SetDisplayList(SHARE_MEDIA.Weixin, SHARE_MEDIA.WeixinCircle, SHARE_MEDIA.Qq)
            .Open();

        }

        public void OnCancel(SHARE_MEDIA p0)
        {
        }

        public void OnError(SHARE_MEDIA p0, Java.Lang.Throwable p1)
        {
        }

        public void OnResult(SHARE_MEDIA p0)
        {
        }

        public void OnStart(SHARE_MEDIA p0)
        {
        }

        public void ShareWebUrlToWXFriend(string url, string title, string description)
        {
            // The friend and timeline variants differ only in the flag they pass: true here, false
            // for the timeline.
            ShareWebUrlToWX(url, title, description, true);
        }

        public void ShareWebUrlToWXTimeline(string url, string title, string description)
        {
            ShareWebUrlToWX(url, title, description, false);
        }

        void ShareWebUrlToWX(string url, string title, string description, bool toFirend)
        {
        }
    }
}
