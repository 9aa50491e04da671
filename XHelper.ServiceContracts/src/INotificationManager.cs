/*
 * Posts a notification with a title and text.
 */
namespace XHelper.ServiceContracts
{
    public interface INotificationManager
    {
        void SendNotification(string title, string text);
    }
}
