/*
 * Holds update information as plain string properties; their lower-case, underscore-separated
 * names let Json.NET match them to JSON fields of the same names.
 */
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using ZalroRix.Shared.Core.Log;
using Newtonsoft.Json;

namespace SELLAZA.ZaldaZo.Utils
{
    public class FGUpdateInfo
    {
        public string status { get; set; }
        public string latest_app_version { get; set; }
        public string latest_api_version { get; set; }
        public string latest_db_version { get; set; }
        public string latest_updater_version { get; set; }
        public string last_updatedate { get; set; }
        public string info { get; set; }
    }
}
