/*
 * Makes a generic dictionary readable and writable by XmlSerializer. Each entry is written as an
 * item element holding a key element and a value element. Their contents come from XmlSerializer
 * instances for TKey and TValue, created on each call. WriteXml and ReadXml use the same element
 * names, so those names must stay in step for a round trip to work.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace ZalroRix.Shared.Core
{
    [XmlRoot("dictionary")]
    public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>, IXmlSerializable
    {
        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
            XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));

            // An empty <dictionary/> has no end tag, so only the element itself is consumed and the
            // dictionary is left as it is.
            if (reader.IsEmptyElement)
            {
                reader.Read();
                return;
            }

            // Move past container
            reader.Read();

            // Each pass consumes one complete item element, and the loop stops at the container's
            // end tag, which the final ReadEndElement consumes.
            while (reader.NodeType != XmlNodeType.EndElement)
            {
                reader.ReadStartElement("item");

                reader.ReadStartElement("key");
                TKey key = (TKey)keySerializer.Deserialize(reader);
                reader.ReadEndElement();

                reader.ReadStartElement("value");
                TValue value = (TValue)valueSerializer.Deserialize(reader);
                reader.ReadEndElement();

                // Entries are added to whatever the dictionary already holds, and Add throws when
                // a key is already present.
                this.Add(key, value);

                reader.ReadEndElement();
                // Skips whitespace between items so the loop condition sees either the next item
                // or the closing tag.
                reader.MoveToContent();
            }
            reader.ReadEndElement();
        }

        public void WriteXml(XmlWriter writer)
        {
            XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
            XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));

            foreach (TKey key in this.Keys)
            {
                writer.WriteStartElement("item");

                writer.WriteStartElement("key");
                keySerializer.Serialize(writer, key);
                writer.WriteEndElement();

                writer.WriteStartElement("value");
                TValue value = this[key];
                valueSerializer.Serialize(writer, value);
                writer.WriteEndElement();

                writer.WriteEndElement();
            }
        }
        #endregion
    }
}
