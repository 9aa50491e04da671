/*
 * Stores an ordered list of string key/value pairs and converts it to and from XML text with
 * XmlSerializer. Add and Deserialize create a list when Items is null, and Serialize returns null
 * in that case. Both conversions signal failure with null rather than an exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Sellaza.Welletro.DocumentHandler.DataContracts
{
    [Serializable]
    public class KeyValueList
    {
        public List<KeyValue> Items { get; set; }

        public KeyValueList()
        {
            Items = new List<KeyValue>();
        }

        public void Add(string key, string value)
        {
            if (Items == null)
            {
                Items = new List<KeyValue>();
            }

            Items.Add(new KeyValue()
            {
                Key = key,
                Value = value
            });
        }

        /// <summary>
        /// Returns null both when Items is null and when serialization throws, so callers cannot
        /// tell those two cases apart.
        /// </summary>
        public string Serialize()
        {
            if (Items == null)
            {
                return null;
            }

            try
            {
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(List<KeyValue>));
                using (StringWriter textWriter = new StringWriter())
                {
                    xmlSerializer.Serialize(textWriter, Items);
                    return textWriter.ToString();
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        public void Deserialize(string value)
        {
            if (Items == null)
            {
                Items = new List<KeyValue>();
            }

            try
            {
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(List<KeyValue>));
                using (TextReader textReader = new StringReader(value))
                {
                    Items = (List<KeyValue>)xmlSerializer.Deserialize(textReader);
                }
            }
            catch (Exception)
            {
                // Any failure, including a null or malformed value, sets Items to null and
                // discards the earlier list; a later Add starts a new list.
                Items = null;
            }
        }

        /// <summary>
        /// Because this is a struct, the entries in Items are copies. To change an entry, assign a
        /// new KeyValue to Items[i].
        /// </summary>
        public struct KeyValue
        {
            public string Key { get; set; }
            public string Value { get; set; }
        }
    }
}
