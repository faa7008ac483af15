/*
 * Handles callbacks from the Baidu push SDK and connects its binding to an Azure Notification Hub.
 * OnBind saves the Baidu user and channel IDs in static fields and creates one shared hub. It then
 * starts a background registration that tags the device with the user's city and user ID from
 * Settings. The tag, unbind and notification callbacks only write their arguments to the debug
 * log.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using WindowsAzure.Messaging;
using Com.Baidu.Android.Pushservice;
using Android.Content;
using Android.Util;
using Android.App;

using FenviVex.Helpers;

namespace com.zalrilix.kkbl
{
    public class BaiduPushMessageReceiver : PushMessageReceiver
    {
        /// <summary>
        /// Static, so the hub outlives any single receiver instance and is created only once per
        /// process.
        /// </summary>
        public static NotificationHub Hub = null;
        /// <summary>
        /// Used as the Android log tag and as the prefix of every log line.
        /// </summary>
        public static string ClassName = "BaiduPushMessageReceiver";

        /// <summary>
        /// Written on every OnBind and read by the background registration task.
        /// </summary>
        public static string ChannelId;
        public static string UserId;

        public override void OnBind(Context context, int errorCode, string appId, string userId, string channelId, string requestId)
        {
            var responseString = string.Format("PushMessageReceiver onBind errorCode={0} appid={1} userId={2} channelId={3} requestId={4}", errorCode, appId, userId, channelId, requestId);
            LogMessage(string.Format("{0} - OnBind -  {1}", ClassName, responseString));

            // Saved before the hub is created. If the NotificationHub constructor throws, the
            // error is logged and Hub stays null. The registration below then returns early, and a
            // later OnBind tries again.
            ChannelId = channelId;
            UserId = userId;

            try
            {
                if (Hub == null)
                {
                    Hub = new NotificationHub("<notification-hub-name>", "<notification-hub-listen-connection-string>", context);
                    LogMessage(string.Format("{0} - {1}", ClassName, "Azure Notification Hub initialized."));
                }
            }
            catch (Exception ex)
            {
                LogMessage(string.Format("{0} - OnBind - {1}", ClassName, ex.Message));
            }

            RegisterWithNotificationHubs();
        }

        private static void RegisterWithNotificationHubs()
        {
            // Registration runs on a thread-pool task, so OnBind returns without waiting.
            // Exceptions inside the task are logged here and never reach the caller.
            Task.Run(() =>
            {
                try
                {
                    LogMessage("Start to register Notification Hub ...");

                    // Registration is skipped unless the hub and both Baidu IDs exist,
                    // Settings.UserId is non-zero and a city ID is set. For example, while UserId
                    // is still 0, nothing is registered.
                    if (Hub == null || UserId == null || ChannelId == null || Settings.UserId == 0 ||
                        Settings.UserCityId == null)
                    {
                        return;
                    }

                    // The last two arguments are built from Settings. For example, city 21 and
                    // user 305 give "T21" and "21-305".
                    Hub.RegisterBaidu(UserId, ChannelId,
                       string.Format("T{0}", Settings.UserCityId), string.Format("{0}-{1}", Settings.UserCityId, Settings.UserId));
                }
                catch (Exception ex)
                {
                    LogMessage(string.Format("{0} - RegisterWithNotificationHubs-GetRegId - {1}", ClassName,
                            ex.ToString()));
                }
            });
        }

        public override void OnSetTags(Context context, int errorCode, IList<string> sucessTags, IList<string> failTags, string requestId)
        {
            // Both tag lists are joined with commas, so ["a","b"] is logged as "a,b".
            var responseString = string.Format("PushMessageReceiver OnSetTags errorCode={0} sucessTags={1} failTags={2} requestId={3}",
                errorCode, string.Join(",", sucessTags), string.Join(",", failTags), requestId);

            LogMessage(string.Format("{0} - OnSetTags - {1}", ClassName, responseString));
        }

        public override void OnDelTags(Context context, int errorCode, IList<string> sucessTags, IList<string> failTags, string requestId)
        {
            var responseString = string.Format("PushMessageReceiver OnDelTags errorCode={0} sucessTags={1} failTags={2} requestId={3}",
               errorCode, string.Join(",", sucessTags), string.Join(",", failTags), requestId);

            LogMessage(string.Format("{0} - OnDelTags - {1}", ClassName, responseString));
        }

        public override void OnListTags(Context context, int errorCode, IList<string> tags, string requestId)
        {
            String responseString = "onListTags errorCode=" + errorCode + " tags=" + tags;
            LogMessage(string.Format("{0} - OnListTags - {1}", ClassName, responseString));
        }

        public override void OnUnbind(Context context, int errorCode, string requestId)
        {
            String responseString = "onUnbind errorCode=" + errorCode + " requestId = " + requestId;
            LogMessage(string.Format("{0} - OnUnbind - {1}", ClassName, responseString));
        }

        public override void OnNotificationClicked(Context context, string title, string description, string customContentString)
        {
            // The title and description are quoted in the log line; the custom content is not.
            String notifyString = "title=\"" + title + "\" description=\"" + description + "\" customContent=" + customContentString;

            LogMessage(string.Format("{0} - OnNotificationClicked - {1}", ClassName, notifyString));
        }

        public override void OnNotificationArrived(Context context, string title, string description, string customContentString)
        {
            String notifyString = "title=\"" + title + "\" description=\"" + description + "\" customContent=" + customContentString;

            LogMessage(string.Format("{0} - OnNotificationArrived - {1}", ClassName, notifyString));
        }

        public override void OnMessage(Context context, string message, string customContentString)
        {

        }

        private void ProcessNotificationMessage(string message, string customContentString)
        {

        }

        /// <summary>
        /// Returns true only when the process named com.zalrilix.kkbl is listed with foreground
        /// importance. It returns false if that process is listed but not in the foreground, or not
        /// listed at all.
        /// </summary>
        bool IsAppForeground(Context context)
        {
            var activityManager = (ActivityManager)context.GetSystemService(Context.ActivityService);
            var runningProcesses = activityManager.RunningAppProcesses;
            foreach (var processInfo in runningProcesses)
            {
                // The process name must match exactly, so a process named with a ":" suffix for
                // the same app does not count.
                if (processInfo.ProcessName.Equals("com.zalrilix.kkbl"))
                {
                    if (processInfo.Importance == Importance.Foreground)
                    {
                        return true;
                    }
                    return false;
                }
            }
            return false;
        }

        static void LogMessage(string message)
        {
            Log.Debug(ClassName, message);
        }
    }
}
