/*
 * Loads an INI-style resource file into a two-level dictionary of sections and keys, then answers
 * lookups with a fallback default. ReadData must finish before GetValue can return anything but
 * the default. Section and key names are lowercased both when stored and when looked up, so
 * matching ignores case.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using XHelper.ServiceContracts;

namespace Sellaza.Welletro.Valnerel.Implementation.ProcessLogic
{
    internal class IniReader
    {
        private readonly IHelperManager _helperManager;
        private readonly string _iniFilePath;

        /// <summary>
        /// Maps section name to its key/value pairs, with both names lowercased; only ReadData
        /// fills it.
        /// </summary>
        private readonly Dictionary<string, Dictionary<string, string>> _iniData;

        public IniReader(IHelperManager helperManager, string filePath)
        {
            _helperManager = helperManager;
            _iniData = new Dictionary<string, Dictionary<string, string>>();
            _iniFilePath = filePath;
        }

        public async Task ReadData()
        {
            // Stays null until the first valid header, so key lines before any section are
            // dropped.
            Dictionary<string, string> currentIniSection = null;

            var iniLines = await _helperManager.FileManager.ReadAllLinesFromResources(_iniFilePath);
            foreach (var line in iniLines)
            {
                if (line.StartsWith("["))
                {
                    var endChar = line.IndexOf(']');
                    if (endChar != -1)
                    {
                        // A header such as "[Main]" becomes "main". A repeated header reopens the
                        // existing section, so its keys merge; a line starting with "[" but
                        // lacking "]" leaves the current section unchanged.
                        var sectionName = line.Substring(1, endChar - 1).ToLower();
                        if (!_iniData.TryGetValue(sectionName, out currentIniSection))
                        {
                            currentIniSection = new Dictionary<string, string>();
                            _iniData.Add(sectionName, currentIniSection);
                        }
                    }
                }
                else if (currentIniSection != null)
                {
                    // Splits on the first '=', so "Path=a=b" gives key "path" and value "a=b";
                    // neither part is trimmed.
                    var valueSplitIndex = line.IndexOf('=');
                    if (valueSplitIndex != -1)
                    {
                        var valueName = line.Substring(0, valueSplitIndex).ToLower();
                        var valueContent = line.Substring(valueSplitIndex + 1);
                        // The first occurrence of a key wins, and blank values are skipped, so
                        // GetValue falls back to its default for them.
                        if (!string.IsNullOrWhiteSpace(valueContent) && !currentIniSection.ContainsKey(valueName))
                        {
                            currentIniSection.Add(valueName, valueContent);
                        }
                    }
                }
            }
        }

        internal string GetValue(string sectionName, string valueName, string defaultValue)
        {
            Dictionary<string, string> section;
            string value;
            if (_iniData.TryGetValue(sectionName.ToLower(), out section) && section.TryGetValue(valueName.ToLower(), out value))
            {
                return value;
            }
            return defaultValue;
        }

    }
}
