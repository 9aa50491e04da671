/*
 * XML helpers built on XmlSerializer and LINQ to XML. Each of the three generic Serialize
 * overloads creates an XmlSerializer for T, maps an empty prefix to an empty namespace and sets
 * writer options. They then pass these to the non-generic Serialize, which writes into a memory
 * stream and decodes the bytes with the given encoding. The read helpers parse a string into an
 * XDocument and return one of four things: the first matching element's text, a node sequence, an
 * attribute value with a fallback, or whether an element exists.
 */
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;


namespace Sellaza.Welletro.Valnerel.CommModule.Common.Util
{
    public static class XmlUtil
    {
        /// <summary>
        /// Serializes the specified request.
        /// </summary>
        /// <param name="request">The request.</param>
        public static string Serialize<T>(T request)
        {
            var serializer = new XmlSerializer(typeof(T));
            var ns = new XmlSerializerNamespaces();


            // Mapping an empty prefix to an empty namespace stops XmlSerializer from adding its
            // default xsi and xsd declarations to the root element.
            ns.Add("", "");
            // The declaration is kept, and the writer names ISO-8859-1 in it.
            var encoding = Encoding.GetEncoding("ISO-8859-1");
            var settings = new XmlWriterSettings
            {
                OmitXmlDeclaration = false,
                Encoding = encoding
            };

            return Serialize(serializer, encoding, ns, settings, request);
        }

        /// <summary>
        /// Serializes the specified request.
        /// </summary>
        /// <param name="request">The request.</param>
        public static string Serialize<T>(T request, Encoding encoding, bool isFormatted, bool isDeclarationOmitted)
        {
            XmlWriterSettings settings;
            // isFormatted only adds indentation; the encoding and declaration choices pass through
            // unchanged either way.
            if (isFormatted)
            {
                settings = new XmlWriterSettings
                {
                    OmitXmlDeclaration = isDeclarationOmitted,
                    Encoding = encoding,
                    Indent = true
                };
            }
            else
            {
                settings = new XmlWriterSettings()
                {
                    OmitXmlDeclaration = isDeclarationOmitted,
                    Encoding = encoding
                };
            }

            var serializer = new XmlSerializer(typeof(T));
            var ns = new XmlSerializerNamespaces();

            ns.Add("", "");

            return Serialize(serializer, encoding, ns, settings, request);
        }


        public static string Serialize<T>(T request, Encoding encoding)
        {
            var serializer = new XmlSerializer(typeof(T));
            var ns = new XmlSerializerNamespaces();

            ns.Add("", "");
            var settings = new XmlWriterSettings
            {
                OmitXmlDeclaration = false,
                Encoding = encoding
            };

            return Serialize(serializer, encoding, ns, settings, request);
        }

        /// <summary>
        /// Deserials the specified XML.
        /// </summary>
        /// <param name="xml">The XML.</param>
        /// <param name="nameSpacePrefix">The name space prefix.</param>
        /// <param name="nameSpace">The name space.</param>
        public static T Deserialize<T>(string xml, string nameSpacePrefix = "", string nameSpace = "")
        {
            var serializer = new XmlSerializer(typeof(T));
            var ns = new XmlSerializerNamespaces();
            ns.Add(nameSpacePrefix, nameSpace);
            var reader = new StringReader(xml);
            // T's root mapping must match the XML's root element, otherwise Deserialize throws
            // InvalidOperationException.
            return (T)serializer.Deserialize(reader);
        }

        public static string Serialize(XmlSerializer serializer, Encoding encoding, XmlSerializerNamespaces ns, XmlWriterSettings settings, object objectToSerialize)
        {
            using (var memoryStream = new MemoryStream())
            {
                using (var xmlWriter = XmlWriter.Create(memoryStream, settings))
                {
                    serializer.Serialize(xmlWriter, objectToSerialize, ns);
                    var content = memoryStream.ToArray();
                    // Every caller in this class passes the same encoding here and in the writer
                    // settings, so the bytes decode back to the text that was written. A different
                    // encoding would garble characters outside ASCII.
                    return encoding.GetString(content, 0, content.Length);
                }
            }
        }

        public static string GetFirstOrDefaultNodeValue(string xml, string tagName, string xNamespace = "")
        {
            // Parse throws XmlException on malformed text. Without a namespace argument, only
            // elements in no namespace match, so a document with a default namespace yields an
            // empty string.
            var xDoc = XDocument.Parse(xml);
            XNamespace ns = xNamespace;
            XElement first = string.IsNullOrEmpty(xNamespace)
                ? xDoc.Descendants(tagName).FirstOrDefault()
                : xDoc.Descendants(ns + tagName).FirstOrDefault();
            // Value joins the text of the element and all its descendants; a missing element gives
            // an empty string, not null.
            if (first != null) return first.Value;
            return string.Empty;
        }

        public static System.Collections.Generic.IEnumerable<XElement> GetNodeList(string xml, string tagName, string xNamespace)
        {
            var xDoc = XDocument.Parse(xml);
            XNamespace ns = xNamespace;
            // Descendants is lazy, so each enumeration of the result walks the parsed tree again.
            return string.IsNullOrEmpty(xNamespace) ? xDoc.Descendants(tagName) : xDoc.Descendants(ns + tagName);
        }

        public static string GetFirstOrDefaultValue(XElement xElm, string tagName, string xNamespace)
        {
            XNamespace ns = xNamespace;
            // Descendants excludes xElm itself, so a tag matching only xElm gives an empty string.
            XElement first = string.IsNullOrEmpty(xNamespace)
                ? xElm.Descendants(tagName).FirstOrDefault()
                : xElm.Descendants(ns + tagName).FirstOrDefault();
            if (first != null) return first.Value;
            return string.Empty;
        }

        public static string GetAttributeValue(string xml, string nodeName, string attribiteName, string defaultValue = "")
        {
            if (string.IsNullOrWhiteSpace(xml))
                return defaultValue;

            var xDoc = XDocument.Parse(xml);
            // Only direct children of the root are searched, neither deeper elements nor the root.
            // For example, <r><belanztype value="3"/></r> with nodeName belanztype gives "3".
            var xElm = xDoc.Root.Elements(nodeName).FirstOrDefault();
            if (xElm == null)
                return defaultValue;

            var attribute = xElm.Attribute(attribiteName);
            // An attribute that is present but empty still yields defaultValue.
            if (attribute == null || string.IsNullOrEmpty(attribute.Value))
                return defaultValue;

            return attribute.Value;
        }

        /// <summary>
        /// Check if in a given xml exists a Element with a specifc name 
        /// (considering the root name space).
        /// </summary>
        /// <param name="xmlString">Source xml string</param>
        /// <param name="ElementName">Search for element name</param>
        public static bool CheckIfElementWithGivenNameExists(string xmlString, string ElementName)
        {
            var fileHasElement = false;
            try
            {
                var xDoc = XDocument.Parse(xmlString);
                // The name is looked up in the root's default namespace, so elements in any other
                // namespace, or in none when a default namespace is set, are not found.
                var ns = xDoc.Root.GetDefaultNamespace();
                fileHasElement = xDoc.Descendants(ns + ElementName).FirstOrDefault() != null;
            }
            catch (System.Exception ex)
            {
                ex.ToString();
                // Any parse failure, including null input, is caught and reported as false instead
                // of thrown.
                fileHasElement = false;
            }

            return fileHasElement;
        }
    }
}
