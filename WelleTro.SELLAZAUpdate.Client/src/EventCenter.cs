/*
 * Relays status messages with an event-log entry type to whoever subscribes to one static event;
 * firing with no subscribers does nothing.
 */
using System.Diagnostics;

namespace WelleTro.SELLAZAUpdate.Client
{
    public class EventCenter
    {
        public delegate void EventMessageHandler(string message, EventLogEntryType type);

        public static event EventMessageHandler EventMessage;

        public static void FireEventMessage(string message, EventLogEntryType type)
        {
            if (EventMessage != null)
            {
                EventMessage(message, type);
            }
        }

    }
}
