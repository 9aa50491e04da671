/*
 * Carries one log entry as four strings; Timestamp stays text and is not parsed here.
 */
namespace Applications.DTO
{
    public class LogAndStatisticsDTO
    {
        public string Message { get; set; }
        public string Timestamp { get; set; }
        public string Level { get; set; }
        public string User { get; set; }
    }
}
