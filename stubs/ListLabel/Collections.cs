// Stand-in for List & Label's field, variable and export option collections (combit.Reporting), written from its callers:
// Fields/Variables take Add, Contains, Clear and the indexer; ExportOptions takes Add and Clear.
using System.Collections.Generic;

namespace combit.Reporting
{
    /// <summary>Named values in the order they were first added; adding a name again replaces its value.</summary>
    public class ElementCollection
    {
        private readonly List<string> names = new List<string>();
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public void Add(string name, object value)
        {
            this[name] = value;
        }

        public bool Contains(string name)
        {
            return values.ContainsKey(name);
        }

        public void Clear()
        {
            names.Clear();
            values.Clear();
        }

        /// <summary>Null for a name that was never added.</summary>
        public object this[string name]
        {
            get
            {
                object value;
                return values.TryGetValue(name, out value) ? value : null;
            }
            set
            {
                if (!values.ContainsKey(name))
                    names.Add(name);
                values[name] = value;
            }
        }

        internal int Count
        {
            get { return names.Count; }
        }

        /// <summary>The current names and values, as one record of the report.</summary>
        internal List<KeyValuePair<string, object>> Snapshot()
        {
            var record = new List<KeyValuePair<string, object>>(names.Count);
            foreach (string name in names)
                record.Add(new KeyValuePair<string, object>(name, values[name]));
            return record;
        }
    }

    public class ExportOptionCollection
    {
        private readonly Dictionary<LlExportOption, string> options = new Dictionary<LlExportOption, string>();

        public void Add(LlExportOption option, string value)
        {
            options[option] = value;
        }

        public void Clear()
        {
            options.Clear();
        }

        /// <summary>The first of the given options that is set and not empty, else null.</summary>
        internal string Get(params LlExportOption[] optionsInOrder)
        {
            foreach (LlExportOption option in optionsInOrder)
            {
                string value;
                if (options.TryGetValue(option, out value) && !string.IsNullOrEmpty(value))
                    return value;
            }
            return null;
        }
    }
}
