// Stand-in for List & Label's project files (.lst, .crd), an internal helper of this stand-in: it reads the small text form
// the program's templates take here, an INI text whose [Description] Text= is the report's title and whose [Fields] lines
// "<field>=<column heading>" name the fields printed as columns, in their order. Another file gives neither.
using System;
using System.Collections.Generic;
using System.IO;

namespace combit.Reporting
{
    internal sealed class Template
    {
        internal string Title { get; private set; }

        /// <summary>Field name and column heading (empty: the program's Column&lt;field&gt; variable names it).</summary>
        internal List<KeyValuePair<string, string>> Columns { get; } = new List<KeyValuePair<string, string>>();

        internal static Template Read(string path)
        {
            var template = new Template();
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
                return template;
            string section = string.Empty;
            foreach (string text in File.ReadAllLines(path))
            {
                string line = text.Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                    section = line.Substring(1, line.Length - 2).Trim();
                int equals = line.IndexOf('=');
                if (line.StartsWith(";") || equals <= 0)
                    continue;
                string key = line.Substring(0, equals).Trim(), value = line.Substring(equals + 1).Trim();
                if (section.Equals("Description", StringComparison.OrdinalIgnoreCase) && key.Equals("Text", StringComparison.OrdinalIgnoreCase))
                    template.Title = value;
                else if (section.Equals("Fields", StringComparison.OrdinalIgnoreCase))
                    template.Columns.Add(new KeyValuePair<string, string>(key, value));
            }
            return template;
        }
    }
}
