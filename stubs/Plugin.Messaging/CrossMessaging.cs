// Stand-in for Plugin.Messaging (not served by any registry): written from the app's calls. Texts are written to Stubs.StandIn.Log.
using Stubs;

namespace Plugin.Messaging
{
    public interface ISmsTask
    {
        bool CanSendSms { get; }
        void SendSms(string recipient = null, string message = null);
    }

    public interface IMessaging
    {
        ISmsTask SmsMessenger { get; }
    }

    public static class CrossMessaging
    {
        public static IMessaging Current { get; set; } = new MessagingStandIn();
    }

    public static class MessagingPlugin
    {
        public static ISmsTask SmsMessenger => CrossMessaging.Current.SmsMessenger;
    }

    class MessagingStandIn : IMessaging
    {
        public ISmsTask SmsMessenger { get; } = new SmsStandIn();
    }

    class SmsStandIn : ISmsTask
    {
        /// <summary>
        /// Always true, and SendSms only logs, whereas Plugin.Messaging checks the device and opens
        /// its SMS composer.
        /// </summary>
        public bool CanSendSms => true;

        public void SendSms(string recipient = null, string message = null)
        {
            StandIn.Log?.Invoke("[sms] to " + recipient + ": " + message);
        }
    }
}
