/*
 * Starts and stops push message delivery through the Baidu push SDK, using the current activity
 * and an API-key login type.
 */
using System;
using Android;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Android.Widget;
using Android.OS;
using Com.Baidu.Android.Pushservice;
using FenviVex.Services;
using Plugin.CurrentActivity;

namespace FenviVex.Droid.Services
{
    public class PushService : IPushService
    {
        public void Register()
        {
            // Any exception from the SDK, including one from a null current activity, is
            // swallowed, so registration failures are silent.
            try
            {
                PushManager.StartWork(CrossCurrentActivity.Current.Activity,
                    PushConstants.LoginTypeApiKey, "YOUR_BAIDU_PUSH_API_KEY");

            }
            catch (Exception e)
            {
            }
        }

        public void Unregister()
        {
            try
            {
                PushManager.StopWork(CrossCurrentActivity.Current.Activity);

            }
            catch (Exception e)
            {
            }
        }
    }

}
