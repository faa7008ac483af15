/*
 * Sends the user out of the app to download or update it. DoCheckUpdateAndDownloadFunc opens any
 * link with a view intent from the current activity. The static helpers build store intents for a
 * package name, either letting the system choose a handler or targeting one store app by
 * component. A missing handler is caught and logged, except in goToLeTVStoreDetail, which lets it
 * propagate.
 */
using System;
using FenviVex.Services;
using FenviVex.Droid.Services;
using Android.OS;
using Android.Content.PM;
using Android.Content;
using Android.Net;
using Plugin.CurrentActivity;
using Android.App;
using Android.Preferences;
using Android.Widget;

namespace FenviVex.Droid.Services
{
    public class CheckUpdateAndDowndload:ICheckUpdateAndDownload
    {
        public void DoCheckUpdateAndDownloadFunc(string linkURL_Str)
        {
            // Null or empty links do nothing. Java exceptions thrown while starting the intent are
            // swallowed, so the caller gets no sign of failure.
            if (linkURL_Str != null && linkURL_Str != "")
            {
                try
                {
                    Activity activity = CrossCurrentActivity.Current.Activity;
                    Intent intent = new Intent();
                    intent.SetAction(Intent.ActionView);
                    Android.Net.Uri url = Android.Net.Uri.Parse(linkURL_Str);
                    if (url != null)
                    {
                        
                        intent.SetData(url);
                        activity.StartActivity(intent);
                    }
                }
                catch (Java.Lang.Exception e)
                {
                }
            }
        }
        /// <summary>
        /// 跳转至当前应用的首页
        /// 采用google提供的api
        /// </summary>
        /// <param name="context"></param>
        /// <param name="packageName"></param>
        public static void goToLocalMarket(Android.Content.Context context, string packageName)
        {
            Android.Net.Uri localUri = Android.Net.Uri.Parse("market://details?id=" + packageName);
            // No target package is set, so Android picks any app that handles the store URI. With
            // none installed, ActivityNotFoundException is caught and only its stack trace is
            // printed.
            Android.Content.Intent localIntent = new Android.Content.Intent(Android.Content.Intent.ActionView, localUri);
            try
            {
                context.StartActivity(localIntent);
            }
            catch (Android.Content.ActivityNotFoundException e)
            {
                e.PrintStackTrace();
            }
        }
        /// <summary>
        /// 跳转于应用市场app详情界面
        /// 采用google提供的api
        /// </summary>
        /// <param name="context"></param>
        /// <param name="packageName"></param>
        public static void goToMarket(Android.Content.Context context, string packageName)
        {
            Android.Net.Uri uri = Android.Net.Uri.Parse("market://details?id=" + packageName);
            Android.Content.Intent intent = new Android.Content.Intent(Intent.ActionView, uri);
            try
            {
                // Pins the intent to one store app's activity; if that app is absent, the catch
                // below shows a toast asking the user to install it.
                intent.SetClassName("com.tencent.android.qqdownloader", "com.tencent.pangu.link.LinkProxyActivity");
                context.StartActivity(intent);
            }
            catch (Android.Content.ActivityNotFoundException e)
            {
                e.PrintStackTrace();
                Android.Widget.Toast.MakeText(context, "未检测到运用宝，请先安装运用宝", ToastLength.Short).Show();
            }
        }

        /// <summary>
        /// 跳转到三星手机市场
        /// </summary>
        /// <param name="context"></param>
        /// <param name="packageName"></param>
        public static void goToSamsungappsMarket(Android.Content.Context context, string packageName)
        {
            Android.Net.Uri uri = Android.Net.Uri.Parse("http://www.samsungapps.com/appquery/appDetail.as?appId=" + packageName);
            Intent intent = new Intent();
            // Uses an explicit component plus an http details URI built from packageName; a
            // missing app is caught and logged only.
            intent.SetClassName("com.sec.android.app.samsungapps", "com.sec.android.app.samsungapps.Main");
            intent.SetData(uri);
            try
            {
                context.StartActivity(intent);
            }
            catch (ActivityNotFoundException exception)
            {
                exception.PrintStackTrace();
            }
        }

        private void goToLeTVStoreDetail(Android.Content.Context context, string packageName)
        {
            Android.Content.Intent intent = new Android.Content.Intent();
            // Uses an explicit component with a custom action and passes the package as a
            // "packageName" extra. There is no catch here, so a missing store app throws to the
            // caller.
            intent.SetClassName("com.letv.app.appstore", "com.letv.app.appstore.appmodule.details.DetailsActivity");
            intent.SetAction("com.letv.app.appstore.appdetailactivity");
            intent.PutExtra("packageName", packageName);
            context.StartActivity(intent);
        }



    }

}
