/*
 * Version strings for the app, updater, API and database, plus ConfigParams, a param and value
 * pair.
 */
using System;

namespace DataAccess.Model.Version
{
    public class VersionDataDTO
    {
        public string App_Version { get; set; }
        public string updater_version { get; set; }
        public string Api_Version { get; set; }
        public string db_Version { get; set; }

    }
    public class ConfigParams
    {
        public string param { get; set; }
        public string value { get; set; }

    }
}
