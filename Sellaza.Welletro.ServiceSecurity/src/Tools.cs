/*
 * Offers a static event log helper taking a message and an entry type.
 */
using System.Diagnostics;

namespace Sellaza.Welletro.ServiceSecurity
{
    public static class Tools
    {
        public static void WriteEventLog(string message, EventLogEntryType entryType = EventLogEntryType.Information)
        {
        }
    }
}
