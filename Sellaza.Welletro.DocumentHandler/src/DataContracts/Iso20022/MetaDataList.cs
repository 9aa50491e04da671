/*
 * Keeps an ordered list of name and value pairs, each tagged with a data type, where every value
 * is stored as a string whatever its type. Add appends entries, GetValue reads the first entry
 * with a given name, and Clone copies every entry into a new list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022
{
    [Serializable]
    public class MetaDataList
    {
        [Serializable]
        public class Metadata
        {
            public string Name { get; set; }
            public string Value { get; set; }
            public MetaDataList.DataTypes Type { get; set; }

            public Metadata Clone()
            {
                return new Metadata
                {
                    Name = this.Name,
                    Value = this.Value,
                    Type = this.Type
                };
            }
        }

        public enum DataTypes
        {
            StringType,
            IntegerType,
            DecimalType,
            DateType,
            BooleanType
        }

        public List<MetaDataList.Metadata> Items { get; set; }

        public MetaDataList()
        {
            Items = new List<Metadata>();
        }

        /// <summary>
        /// Returns the value of the first entry whose name matches exactly. When no entry matches,
        /// FirstOrDefault yields null and reading Value throws, which the catch turns into
        /// defaultValue. A matching entry whose Value is null returns null, not defaultValue.
        /// </summary>
        public string GetValue(string name, string defaultValue = "")
        {
            try
            {
                return Items.Where(x => x.Name == name).FirstOrDefault().Value;
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// A duplicate name is appended rather than replaced, so GetValue only ever sees the
        /// earliest entry.
        /// </summary>
        public void Add(string name, string value = "",
            Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.MetaDataList.DataTypes type = MetaDataList.DataTypes.StringType)
        {
            MetaDataList.Metadata metadata = new Metadata();
            metadata.Name = name;
            metadata.Value = value;
            metadata.Type = type;
            Items.Add(metadata);
        }

        public MetaDataList Clone()
        {
            MetaDataList clone = new MetaDataList();
            // If Items was set to null, the clone keeps the empty list from its constructor
            // instead.
            if (Items != null)
            {
                clone.Items = new List<Metadata>();
                Items.ForEach(x => { clone.Items.Add(x.Clone()); });
            }

            return clone;
        }
    }
}
