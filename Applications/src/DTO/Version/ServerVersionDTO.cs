/*
 * Models version exchange. ServerVersionDTO holds versions, an app location and queries;
 * VersionDetailsDTO is the input that IVersionControlService.GetVersionData takes; UpdateStatus
 * holds a status, latest db version, time and info text.
 */
using System.Collections.Generic;

namespace Applications.DTO.Version
{
    public class ServerVersionDTO
    {
        public string app_version { get; set; }
        public string app_location { get; set; }
        public string api_version { get; set; }
        public string db_version { get; set; }
        public string updater_version { get; set; }
        /// <summary>
        /// Each entry is one string, the same shape that
        /// IVersionControlService.ExecuteQueryFromServer accepts.
        /// </summary>
        public List<string> db_query { get; set; }
        public string message { get; set; }
    }

    public class VersionDetailsDTO
    {
        public string app_version { get; set; }
        public string api_version { get; set; }
        public string db_version { get; set; }
        public string lastupdated { get; set; }
    }

    public class UpdateStatus
    {
        public string status { get; set; }
        public string latest_db_version { get; set; }
        public string last_updatedat { get; set; }
        public string info { get; set; }
    }
}
