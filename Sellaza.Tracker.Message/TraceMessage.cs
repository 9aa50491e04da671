using System;

namespace Sellaza.Tracker.Message
{
    /// <summary>
    /// One log entry of a Welletro service as it is sent to the tracker queue.
    /// </summary>
    [Serializable]
    public class TraceMessage
    {
        public string Message { get; set; }
        public string Server { get; set; }
        public string Module { get; set; }
        public string Method { get; set; }
        public string Detail { get; set; }
        public double? Duration { get; set; }
        public string MessageType { get; set; }
        public string Source { get; set; }
        public Guid CorrelationId { get; set; }
        public string Token { get; set; }
        public Guid? UserId { get; set; }
        public Guid? MandatorId { get; set; }
        public Guid? LoginDomainId { get; set; }
    }
}
