/*
 * An internal contract that registers a local notification, given a double time value.
 */
namespace FenviVex.Services
{
    internal interface ILocalNotificationService_iOS
    {
        void RigisterLocalNotification(double afterTimeNum);
    }
}
