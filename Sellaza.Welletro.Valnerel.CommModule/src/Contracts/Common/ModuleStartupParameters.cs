/*
 * Keeps startup settings in named sections of string key/value pairs; CreateSection must run for a
 * section before InsertValue or ReadValue can use it.
 */
using System.Collections.Generic;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.Common
{
    public class ModuleStartupParameters
    {
        protected Dictionary<string, Dictionary<string, string>> _jobStartupSettings;
        public ModuleStartupParameters() 
        {
            _jobStartupSettings = new Dictionary<string, Dictionary<string, string>>();
        }

        /// <summary>
        /// Dictionary.Add throws on a duplicate or null section name, so each section can be
        /// created only once.
        /// </summary>
        public void CreateSection(string sectionName)
        {
            var dic = new Dictionary<string, string>();
            _jobStartupSettings.Add(sectionName, dic);
        }

        /// <summary>
        /// Returns false for a null or unknown section; a key already present in the section makes
        /// Dictionary.Add throw.
        /// </summary>
        public bool InsertValue(string section, string key, string value)
        {
            Dictionary<string, string> dic;
            if (section != null && _jobStartupSettings.TryGetValue(section, out dic) && dic != null)
            {
                dic.Add(key, value);
                return true;
            }
            return false;
        }

        /// <summary>
        /// An unknown or null section yields string.Empty, but a missing key inside a known section
        /// throws KeyNotFoundException.
        /// </summary>
        public string ReadValue(string section, string key)
        {
            Dictionary<string, string> dic;
            if (section != null && _jobStartupSettings.TryGetValue(section, out dic) && dic != null)
            {
                return dic[key];
            }
            return string.Empty;
        }
    }
}
