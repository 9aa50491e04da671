/*
 * Log entry with message, timestamp, level and user, all held as plain strings.
 */
namespace DataAccess.Model
{
    public class LogAndStatisticsDataModel
    {
        public string Message { get; set; }
        public string Timestamp { get; set; }
        public string Level { get; set; }
        public string User { get; set; }
    }
}
