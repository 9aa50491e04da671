/*
 * Defines UpdateStatus, the record the updater serializes to JSON to report an update's outcome;
 * Model has no members.
 */
using System;

namespace UpdateApp
{
    class Model
    {
    }
    public class UpdateStatus
    {
        public String status { get; set; }
        public String latest_app_version { get; set; }
        public String latest_api_version { get; set; }
        public String latest_db_version { get; set; }
        public String latest_updater_version { get; set; }
        public String last_updatedat { get; set; }
        public String info { get; set; }
        
    }
}
