using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Text;
using XHelper.ServiceContracts;

namespace XHelper
{
    /// <summary>
    /// Settings of the host program (appSettings) and INI-style profile files
    /// ([section] / key=value lines, keys and sections compared without case).
    /// </summary>
    public class XConfigManager : IConfigManager
    {
        public XConfigManager()
        {
            AppSettings = ConfigurationManager.AppSettings.AllKeys.ToDictionary(k => k, k => ConfigurationManager.AppSettings[k]);
            Sections = new Dictionary<string, Dictionary<string, string>>();
        }

        public Dictionary<string, string> AppSettings { get; }

        public Dictionary<string, Dictionary<string, string>> Sections { get; }

        public string GetProfileValue(string section, string key, string defaultValue, string filePath)
        {
            if (!File.Exists(filePath))
            {
                return defaultValue;
            }
            string currentSection = null;
            foreach (var rawLine in File.ReadAllLines(filePath, Encoding.Default))
            {
                var line = rawLine.Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    currentSection = line.Substring(1, line.Length - 2).Trim();
                    continue;
                }
                int eq = line.IndexOf('=');
                if (eq <= 0 || line.StartsWith(";") || !string.Equals(currentSection, section, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
                if (string.Equals(line.Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase))
                {
                    return line.Substring(eq + 1).Trim();
                }
            }
            return defaultValue;
        }

        public void WriteProfileValue(string section, string key, string value, string filePath)
        {
            var lines = File.Exists(filePath) ? File.ReadAllLines(filePath, Encoding.Default).ToList() : new List<string>();
            string currentSection = null;
            int sectionEnd = -1;
            for (int i = 0; i < lines.Count; i++)
            {
                var line = lines[i].Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    currentSection = line.Substring(1, line.Length - 2).Trim();
                    if (string.Equals(currentSection, section, StringComparison.OrdinalIgnoreCase))
                    {
                        sectionEnd = i + 1;
                    }
                    continue;
                }
                if (!string.Equals(currentSection, section, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
                int eq = line.IndexOf('=');
                if (eq > 0 && string.Equals(line.Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase))
                {
                    lines[i] = key + "=" + value;
                    File.WriteAllLines(filePath, lines, Encoding.Default);
                    return;
                }
                if (line.Length > 0)
                {
                    sectionEnd = i + 1;
                }
            }
            if (sectionEnd < 0)
            {
                lines.Add("[" + section + "]");
                sectionEnd = lines.Count;
            }
            lines.Insert(sectionEnd, key + "=" + value);
            File.WriteAllLines(filePath, lines, Encoding.Default);
        }
    }
}
