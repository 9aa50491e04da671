/*
 * Notification service that supports no notifications: every SendNotification call throws
 * NotSupportedException.
 */
using System;
using XHelper.ServiceContracts;

namespace XHelper
{
    public class XNotificationManager : INotificationManager
    {
        public void SendNotification(string title, string text)
        {
            throw new NotSupportedException();
        }
    }
}
