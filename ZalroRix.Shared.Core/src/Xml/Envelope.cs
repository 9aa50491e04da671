namespace ZalroRix.Shared.Core.Xml
{
    using System.Xml.Serialization;
    using System.Diagnostics;
    using System.ComponentModel;
    using System;
    using System.IO;
    using System.Text;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class Envelope {
        
        private HeaderType headerField;
        
        private ybInvoiceType bodyField;
        
        private string typeField;

        /// <remarks/>
        public HeaderType Header
        {
            get { return headerField; }
            set { headerField = value; }
        }

        /// <remarks/>
        public ybInvoiceType Body {
            get { return bodyField; }
            set { bodyField = value; }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string type {
            get { return typeField; }
            set { typeField = value; }
        }

        /// <summary>
        /// Deserializes the xml object from a string into an object.
        /// </summary>
        /// <param name="xml">The xml that contains the document</param>
        /// <returns></returns>
        public Envelope DeserializeObject(string xml)
        {
            XmlSerializer mySerializer = new XmlSerializer(typeof(Envelope));
            MemoryStream memoryStream = new MemoryStream(Encoding.UTF8.GetBytes(xml.ToCharArray()));

            return (Envelope)mySerializer.Deserialize(memoryStream);
        }

        /// <summary>
        /// Serializes the object to an xml string.
        /// </summary>
        /// <param name="not">The envelope to serialize</param>
        public string SerializeObject(Envelope not)
        {
            // Convert to Xml
            XmlSerializer mySerializer = new XmlSerializer(typeof(Envelope));
            MemoryStream memoryStream = new MemoryStream();
            mySerializer.Serialize(memoryStream, not);
            byte[] xmlBytes = memoryStream.ToArray();

            return Encoding.UTF8.GetString(xmlBytes);
        }
    }
}
