/*
 * Settings access: AppSettings and Sections expose key-value pairs, flat and grouped by section.
 * GetProfileValue and WriteProfileValue read or write one section and key in a given file, and
 * reads fall back to a default value.
 */
using System.Collections.Generic;

namespace XHelper.ServiceContracts
{
    public interface IConfigManager
    {
        Dictionary<string, string> AppSettings { get; }

        Dictionary<string, Dictionary<string, string>> Sections { get; }

        string GetProfileValue(string section, string key, string defaultValue, string filePath);

        void WriteProfileValue(string section, string key, string value, string filePath);
    }
}
