/*
 * Places a phone call to a number directly, using a call intent started from the current activity.
 * Returns false when there is no current activity or the intent is judged unavailable.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Telephony;
using Plugin.CurrentActivity;
using FenviVex.Services;
using Android.Provider;
using Android.Net;

namespace FenviVex.Droid.Services
{
    class PhoneDialerForAndroid:IDialer
    {
        public async Task<bool> Dial(string number)
        {
            Activity context = CrossCurrentActivity.Current.Activity;
            if (context == null)
                return false;
            var dialerIntent = new Intent(Intent.ActionCall);
            dialerIntent.SetData(Android.Net.Uri.Parse("tel:" + number));
            if (IsIntentAvailable(context, dialerIntent))
            {
                context.StartActivity(dialerIntent);
                return true;
            }

            return false;
        }

        public static bool IsIntentAvailable(Context context, Intent intent)
        {
            var packageManager = context.PackageManager;

            // The intent counts as available if any service or activity resolves it. Failing that,
            // the device is still accepted when its telephony manager reports a phone type other
            // than None.
            var list = packageManager.QueryIntentServices(intent, 0)
                .Union(packageManager.QueryIntentActivities(intent, 0));

            if (list.Any())
                return true;

            TelephonyManager mgr = TelephonyManager.FromContext(context);

            return mgr.PhoneType != PhoneType.None;

        }
    }
    }
