/*
 * Holds the status, the latest app, API, database and updater versions, and text fields, each as a
 * string property.
 */
namespace UpdaterSupport
{
    public class UpdateStatus
    {
        public string status { get; set; }
        public string latest_app_version { get; set; }
        public string latest_api_version { get; set; }
        public string latest_db_version { get; set; }
        public string latest_updater_version { get; set; }
        /// <summary>
        /// Kept as a plain string; no date parsing happens here.
        /// </summary>
        public string last_updatedat { get; set; }
        public string EchoText { get; set; }
        public string Author { get; set; }
        public string info { get; set; }
    }
}
