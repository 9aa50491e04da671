using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Collections.Generic;
using ZalroRix.Shared.Core.Log;

namespace ZalroRix.Shared.Core
{
    /// <summary>
    /// Contains useful functions for xml handling.
    /// </summary>
    public static class XmlFunctions
    {
        /// <summary>
        /// The default namespace attribute name. No prefix.
        /// </summary>
        private const string DefaultNameSpace_AttributeName = "xmlns";
        /// <summary>
        /// xml date time format (without zone "Z")
        /// </summary>
        private const string XmlFormatDateTime1WithoutTimeZone = "yyyy-MM-ddTHH:mm:ss";
        /// <summary>
        /// xml date time format (without zone "Z")
        /// </summary>
        private const string XmlFormatDateTime2WithoutTimeZone = "yyyy-MM-ddTHH:mm:ss.fff";
        /// <summary>
        /// xml date time format (with zone like "Z" or "+02:00")
        /// </summary>
        private const string XmlFormatDateTime1WithTimeZone = "yyyy-MM-ddTHH:mm:sszzzzzz";
        /// <summary>
        /// xml date time format (with zone like "Z" or "+02:00")
        /// </summary>
        private const string XmlFormatDateTime2WithTimeZone = "yyyy-MM-ddTHH:mm:ss.fffzzzzzz";
        /// <summary>
        /// xml date time format (with zone like "Z" or "+02:00")
        /// </summary>
        private const string XmlFormatDateTime3WithTimeZone = "yyyy-MM-ddTHH:mm:ssK";
        /// <summary>
        /// xml date time format (with zone like "Z" or "+02:00")
        /// </summary>
        private const string XmlFormatDateTime4WithTimeZone = "yyyy-MM-ddTHH:mm:ss.fffK";
        /// <summary>
        /// xml date time format (with zone like "Z" or "+02:00")
        /// </summary>
        private const string XmlFormatDateTime5WithTimeZone = "yyyy-MM-ddTHH:mm:ss.ffK";

        /// <summary>
        /// xml date time format (without zone "Z")
        /// </summary>
        private const string XmlFormatDateTimeWithoutTime = "yyyy-MM-dd";

        /// <summary>
        /// Adds the element.
        /// </summary>
        /// <param name="xmlDocument">The XML document.</param>
        /// <param name="xmlNode">The XML node.</param>
        /// <param name="nodeName">Name of the node.</param>
        /// <param name="elementValue">The element value.</param>
        /// <returns></returns>
        /// <exception cref="Exception">nodeName must be defined!</exception>
        public static XmlElement AddElement(ref XmlDocument xmlDocument, ref XmlElement xmlNode, String nodeName, object elementValue = null)
        {
            // The node name is checked before anything is created, so an invalid call never adds a
            // partial element.
            if (nodeName == null || nodeName.Length == 0)
                throw new Exception("nodeName must be defined!");

            XmlElement xmlElement = xmlDocument.CreateElement(nodeName);
            if (elementValue != null)
            {
                String typeName = elementValue.ToString();
                String strText = string.Empty;
                // ToString on a string returns its own content, so this branch only runs when the
                // value is literally the text "string". Both branches give the same text.
                if (typeName == "string")
                    strText = (string)elementValue;
                else
                    strText = elementValue.ToString();

                // A null value and a value whose text is empty both produce a self-closing element
                // instead of an empty text node.
                if (String.IsNullOrEmpty(strText))
                    xmlElement.IsEmpty = true;
                else
                    xmlElement.InnerText = strText;
            }
            else
            { 
                xmlElement.IsEmpty = true;
            }

            xmlNode.AppendChild(xmlElement);

            return xmlElement;
        }
        /// <summary>
        /// Adds to add attribute here.
        /// </summary>
        /// <param name="xmlDocument">The XML document.</param>
        /// <param name="xmlNode">The XML node.</param>
        /// <param name="attributeName">Name of the attribute.</param>
        /// <param name="attributeValue">The attribute value.</param>
        /// <exception cref="Exception">attributeName must be defined!</exception>
        public static void AddAttribute(ref XmlDocument xmlDocument, ref XmlElement xmlNode, String attributeName, String attributeValue)
        {
            // A null value skips the attribute entirely, and in that case the name is not checked
            // at all.
            if (attributeValue != null)
            {
                if (attributeName == null || attributeName.Length == 0)
                    throw new Exception("attributeName must be defined!");

                XmlAttribute xmlAttribute = xmlDocument.CreateAttribute(attributeName);
                xmlAttribute.Value = attributeValue;
                xmlNode.Attributes.Append(xmlAttribute);
            }
        }

        /// <summary>
        /// Tries to load the passed text in a new <see cref="System.Xml.XmlDocument"/>.
        /// </summary>
        /// <param name="text">The text that sould represent the xml document.</param>
        /// <param name="encoding">The encoding type the xml text should read with.</param>
        /// <returns>A new <see cref="System.Xml.XmlDocument"/> giving the passed text object as the value of the
        /// <see cref="System.Xml.XmlDocument.InnerXml"/> property. If the object (e.g. a string) passed to this function
        /// does not represent a valid xml document then <code>null</code> is returned.</returns>
        public static XmlDocument TryLoadXml(string text, Encoding encoding = null)
        {
            XmlDocument doc = null;

            if (!String.IsNullOrEmpty(text))
            {
                // Input that does not start with '<' after leading whitespace returns null without
                // any parse attempt or log entry.
                if (text.TrimStart().StartsWith("<"))
                {
                    try
                    {
                        if (encoding == null) 
                        { 
                            // When the text carries no encoding declaration, UTF-8 is used. An
                            // unknown encoding name throws inside GetEncoding, and the catch below
                            // turns that into a null result.
                            encoding = FindEncodingTag(text);
                            if (encoding == null)
                                encoding = Encoding.UTF8;
                        }

                        MemoryStream ms = new MemoryStream(text.Length + 1);
                        byte[] data;
                        // The string is turned into bytes with the chosen encoding, so the reader
                        // decodes the same bytes the declaration claims.
                        data = encoding.GetBytes(text);

                        ms.Write(data, 0, data.Length);
                        ms.Position = 0;
                        XmlReaderSettings settings = new XmlReaderSettings();
                        settings.DtdProcessing = DtdProcessing.Parse;
                        settings.ValidationType = ValidationType.None;
                        // With a null resolver, the DTD is parsed but no external entities or DTD
                        // files are fetched.
                        settings.XmlResolver = null;
                        // The parser context uses the same encoding the bytes were written with.
                        XmlParserContext context = new XmlParserContext(null, null, null, XmlSpace.None, encoding);

                        XmlReader reader = XmlReader.Create(ms, settings, context);

                        doc = new XmlDocument();
                        doc.Load(reader);
                    }
                    catch (Exception ex)
                    {
                        doc = null;
                        Exceptions.AddData(ex, "text", text);
                        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Warning, LogManager.LogType.Technical, "Try to load document as xml failed", ex);
                    }
                }
            }

            return doc;
        }

        /// <summary>
        /// This method tries to find the encoding of "encoding" in the xml or cms stream.
        /// If the encoding was not found it returns null.
        /// </summary>
        /// <param name="stringWithTag">The xml string that contains a reference on the encoding.</param>
        /// <returns>The Encoding type defined in the xml string or null if no encoding was defined or the tag contains an 
        /// unknown encoding name.</returns>
        public static Encoding FindEncodingTag(string stringWithTag)
        {
            StringParser parser = new StringParser(stringWithTag);
            // This finds a double-quoted, else a single-quoted encoding attribute. An encoding="..." anywhere in
            // the text, even outside the declaration, is taken.
            string encodingName = parser.Substring("encoding=\"", "\"");
            if (string.IsNullOrEmpty(encodingName))
                encodingName = new StringParser(stringWithTag).Substring("encoding='", "'");

            if (string.IsNullOrEmpty(encodingName))
                return null;

            // GetEncoding throws for a name it does not know, even though the summary says null is
            // returned.
            return Encoding.GetEncoding(encodingName);
        }

        /// <summary>
        /// Loads the XML from the given bytes into a new <see cref="System.Xml.XmlDocument"/>.
        /// </summary>
        /// <param name="content">The bytes with the xml content that should be loaded.</param>
        /// <returns>The created <see cref="System.Xml.XmlDocument"/> with the xml content.</returns>
        public static XmlDocument LoadXml(byte[] content)
        {
            XmlDocument xmlDoc;
            // The stream is owned here and disposed once the document has been loaded.
            using (MemoryStream s = new MemoryStream(content))
            {
                xmlDoc = LoadXml(s);
            }
            return xmlDoc;
        }

        /// <summary>
        /// The caller keeps ownership of xmlStream. Only the reader created here is disposed.
        /// </summary>
        public static XmlDocument LoadXml(Stream xmlStream)
        {
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.DtdProcessing = DtdProcessing.Parse;
            settings.ValidationType = ValidationType.None;
            settings.XmlResolver = null;
            XmlDocument doc;
            using (XmlReader reader = XmlReader.Create(xmlStream, settings))
            {
                doc = new XmlDocument();
                doc.Load(reader);
            }

            return doc;
        }

        public static XmlDocument TryLoadXml(byte[] content, bool writeErrorMsg = true)
        {
            XmlDocument doc = null;

            // Null or empty content returns null without attempting a parse.
            if (content != null && content.Length > 0)
            {
                try
                {
                    doc = LoadXml(content);
                }
                catch (Exception ex)
                {
                    // With writeErrorMsg false, a parse failure returns null silently and is not
                    // logged.
                    if (!writeErrorMsg)
                        return null;

                    doc = null;
                    Exceptions.AddData(ex, "textXml", content);
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Information, LogManager.LogType.Technical, "Error trying to load xml", ex);
                }
            }

            return doc;
        }

        /// <summary>
        /// Gets the XML encoding (from the pien section) into the given XML file.
        /// </summary>
        /// <param name="xmlPathFileName">Pathname of the given XML file.</param>
        /// <returns></returns>
        public static Encoding GetXmlEncoding(string xmlPathFileName)
        {
            // Unicode is returned when the file does not exist.
            Encoding xmlEnc = Encoding.Unicode; // Default for Windows

            if (File.Exists(xmlPathFileName))
            {
                using (XmlTextReader xmlreader = new XmlTextReader(xmlPathFileName))
                {
                    xmlreader.XmlResolver = null;
                    try
                    {
                        // Parse errors are swallowed so that the encoding the reader has detected
                        // so far can still be returned.
                        xmlreader.MoveToContent();
                    }
                    catch { }

                    if (xmlreader.Encoding != null)
                        xmlEnc = xmlreader.Encoding;
                    else
                        xmlEnc = Encoding.GetEncoding("ISO-8859-1"); // Default for BMD-XML
                }
            }

            return xmlEnc;
        }

        public static Encoding GetDocEncoding(XmlDocument doc, string defaultEncodingName = "UTF-8")
        {
            string encodingName;

            // This assumes the declaration is the first child. A leading comment or whitespace
            // node makes the default name be used. A declaration without an encoding also uses
            // the default name.
            if (doc.FirstChild.NodeType == XmlNodeType.XmlDeclaration)
                encodingName = ((XmlDeclaration)doc.FirstChild).Encoding;
            else
                encodingName = defaultEncodingName;
            if (String.IsNullOrEmpty(encodingName))
                encodingName = defaultEncodingName;

            return Encoding.GetEncoding(encodingName);
        }

        public static string BytesToString(byte[] xmlData, XmlDocument docWithEncoding)
        {
            string xmlText = String.Empty;
            if (xmlData.Length > 0)
            {
                string encodingName = "ISO-8859-1";
                // This falls back to ISO-8859-1 when no declaration or no declared encoding is present. Empty data
                // returns an empty string without touching docWithEncoding.
                if (docWithEncoding.FirstChild.NodeType == XmlNodeType.XmlDeclaration && !String.IsNullOrEmpty(((XmlDeclaration)docWithEncoding.FirstChild).Encoding))
                    encodingName = ((XmlDeclaration)docWithEncoding.FirstChild).Encoding;

                xmlText = Encoding.GetEncoding(encodingName).GetString(xmlData).TrimStart();
            }
            return xmlText;
        }

        public enum NodeType
        { 
            Optional = 1,
            Mandatory = 2,
            // The names the statement readers use; EsrCustomerNo marks the IPI nodes that may be missing.
            Required = Mandatory, MandatoryWith0 = Mandatory, CurrencyCode = Mandatory, EsrCustomerNo = Optional,
        }

        /// <summary>
        /// This method tries to get the text value of a defined xml node.
        /// </summary>
        /// <param name="xmlParentNode">the xml parent node</param>
        /// <param name="xmlNamespaceManager">the xml namespace where the node resides. this may be <code>null</code>
        /// in several cases!</param>
        /// <param name="xpath">the xml path to the node to get the text from</param>
        /// <param name="nodeType">optional type defines if the node ist optional or mandatory. If a mandatory node is missing an error is added to parseErrors</param>
        /// <returns><code>null</code> if the node does not exist.</returns>
        public static string GetSingleNodeText(XmlNode xmlParentNode, XmlNamespaceManager xmlNamespaceManager, string xpath, NodeType nodeType, ref ParseErrors parseErrors)
        {
            string value = null;

            if (xmlParentNode != null)
            {
                // Like the other getters, this returns InnerText, so the text of all descendant
                // nodes is joined together.
                XmlNode xmlNode = xmlParentNode.SelectSingleNode(xpath, xmlNamespaceManager);

                if (xmlNode != null)
                    value = xmlNode.InnerText;
                else
                {
                    // Missing nodes are only reported when the node is Mandatory and a ParseErrors
                    // instance was passed in.
                    if (nodeType == NodeType.Mandatory && parseErrors != null)
                        parseErrors.Add(ParseError.ErrorLevel.Error, null, null, Strings.XmlError, String.Format(Strings.XmlErrorMissingNode, xmlParentNode.Name, xmlParentNode.OuterXml, xpath));
                }
            }

            return value;
        }
        public static string GetSingleNodeText(XmlNode xmlParentNode, XmlNamespaceManager xmlNamespaceManager, string xpath)
        {
            NodeType nodeType = XmlFunctions.NodeType.Optional;
            ParseErrors parseErrors = null;
            return GetSingleNodeText(xmlParentNode, xmlNamespaceManager, xpath, nodeType, ref parseErrors);
        }


        /// <summary>
        /// This method tries to get a list of node texts of the definied xml nodes.
        /// </summary>
        /// <param name="xmlParentNode">the xml parent node</param>
        /// <param name="xmlNamespaceManager">the xml namespace where the node resides. this may be <code>null</code> in
        /// several cases!</param>
        /// <param name="xpath">the xml path to the node to get the text from</param>
        /// <param name="nodeType">optional type defines if the node ist optional or mandatory. If a mandatory node is missing an error is added to parseErrors</param>
        /// <returns><code>null</code> if no nodes exist.</returns>
        public static List<string> GetNodesText(XmlNode xmlParentNode, XmlNamespaceManager xmlNamespaceManager, string xpath, NodeType nodeType, ref ParseErrors parseErrors)
        {
            List<string> values = null;

            if (xmlParentNode != null)
            {
                XmlNodeList xmlNodeList = xmlParentNode.SelectNodes(xpath, xmlNamespaceManager);

                if (xmlNodeList != null && xmlNodeList.Count > 0)
                {
                    values = new List<string>();

                    foreach (XmlNode value in xmlNodeList)
                    {
                        if (value != null && value.InnerText != null)
                            values.Add(value.InnerText);
                    }

                    // An empty list is turned into null so that callers only have to test one way
                    // for "no values".
                    if (values.Count == 0)
                        values = null;
                }
                else 
                {
                    if (nodeType == NodeType.Mandatory && parseErrors != null)
                        parseErrors.Add(ParseError.ErrorLevel.Error, null, null, Strings.XmlError, String.Format(Strings.XmlErrorMissingNode, xmlParentNode.Name, xmlParentNode.OuterXml, xpath));
                }
            }

            return values;
        }
        public static List<string> GetNodesText(XmlNode xmlParentNode, XmlNamespaceManager xmlNamespaceManager, string xpath)
        {
            NodeType nodeType = XmlFunctions.NodeType.Optional;
            ParseErrors parseErrors = null;
            return GetNodesText(xmlParentNode, xmlNamespaceManager, xpath, nodeType, ref parseErrors);
        }


        /// <summary>
        /// This method tries to get the attribute text value of a defined xml node.
        /// </summary>
        /// <param name="xmlParentNode">the xml parent node</param>
        /// <param name="xmlNamespaceManager">the xml namespace where the node resides. this may be <code>null</code>
        /// in several cases!</param>
        /// <param name="xpath">the xml path to the node that contains the attribute to get the text from</param>
        /// <param name="attributeName">the name of the attribute to get the text from</param>
        /// <param name="nodeType">optional type defines if the node ist optional or mandatory. If a mandatory node is missing an error is added to parseErrors</param>
        /// <returns><code>null</code> if the node does not exist.</returns>
        public static string GetSingleNodeAttributeText(XmlNode xmlParentNode, XmlNamespaceManager xmlNamespaceManager, string xpath, string attributeName, NodeType nodeType, ref ParseErrors parseErrors)
        {
            string value = null;
            XmlNode xmlNode = null;

            // An empty xpath reads the attribute directly from the parent node.
            if (String.IsNullOrEmpty(xpath))
                xmlNode = xmlParentNode;
            else
                xmlNode = xmlParentNode.SelectSingleNode(xpath, xmlNamespaceManager);

            if (xmlNode != null && xmlNode.Attributes != null)
            {
                XmlNode xmlNodeAttribute = xmlNode.Attributes.GetNamedItem(attributeName);

                // A node that exists but lacks the attribute returns null without reporting an
                // error, even when it is Mandatory.
                if (xmlNodeAttribute != null)
                    value = xmlNodeAttribute.InnerText;
            }
            else if (nodeType == XmlFunctions.NodeType.Mandatory && parseErrors != null)
                parseErrors.Add(ParseError.ErrorLevel.Error, null, null, Strings.XmlError, String.Format(Strings.XmlErrorMissingAttribute, xmlParentNode.Name, xmlParentNode.OuterXml, xpath, attributeName));

            return value;
        }


        /// <summary>
        /// This method tries to add a new default namespace to the xml document.
        /// The namespace will be added to the root node.
        /// </summary>
        /// <param name="nodeNameRoot">the name of the root node where to add the namespace</param>
        /// <param name="namespacePrefix">the prefix of the new namespace</param>
        /// <param name="xmlDocument">the document where the namespace shuld be added</param>
        public static void AddDefaultNameSpace(String nodeNameRoot, String namespacePrefix, XmlDocument xmlDocument, ref XmlNamespaceManager xmlNamespaceManager)
        {
            AddNameSpace(nodeNameRoot, DefaultNameSpace_AttributeName, namespacePrefix, xmlDocument, ref xmlNamespaceManager);
        }

        /// <summary>
        /// This method tries to add a new namespace to the xml document.
        /// The namespace will be added to the root node.
        /// </summary>
        /// <param name="nodeNameRoot">the name of the root node where to add the namespace</param>
        /// <param name="namespacePrefix">the prefix of the new namespace</param>
        /// <param name="xmlDocument">the document where the namespace shuld be added</param>
        public static void AddNameSpace(String nodeNameRoot, String namespacePrefix, XmlDocument xmlDocument, ref XmlNamespaceManager xmlNamespaceManager)
        {
            if (!String.IsNullOrEmpty(namespacePrefix))
                AddNameSpace(nodeNameRoot, "xmlns:" + namespacePrefix, namespacePrefix, xmlDocument, ref xmlNamespaceManager);
        }

        /// <summary>
        /// This method tries to add a new namespace to the xml document.
        /// The namespace will be added to the root node.
        /// </summary>
        /// <param name="nodeNameRoot">the name of the root node where to add the namespace</param>
        /// <param name="namespaceAttributeName">the name of the namespace attribute ("xmlns" for default namespace)</param>
        /// <param name="namespacePrefix">the prefix of the new namespace</param>
        /// <param name="xmlDocument">the document where the namespace shuld be added</param>
        private static void AddNameSpace(String nodeNameRoot, String namespaceAttributeName, String namespacePrefix, XmlDocument xmlDocument, ref XmlNamespaceManager xmlNamespaceManager)
        {
            if (xmlDocument != null && !String.IsNullOrEmpty(nodeNameRoot) && !String.IsNullOrEmpty(namespaceAttributeName) && !String.IsNullOrEmpty(namespacePrefix))
            {
                // Only the document's direct children are searched, so nodeNameRoot must name the
                // root element.
                foreach (XmlNode xmlNode in xmlDocument.ChildNodes)
                {
                    if (xmlNode.Name == nodeNameRoot && xmlNode.Attributes != null)
                    {
                        XmlNode xmlNodeNamespace = xmlNode.Attributes.GetNamedItem(namespaceAttributeName);
                        if (xmlNodeNamespace != null)
                        {
                            string url = xmlNodeNamespace.Value;
                            // The namespace URI is read from the attribute already on the root.
                            // Nothing is written to the document. The manager is only created when
                            // a URI is found, so it can stay null.
                            if (!String.IsNullOrEmpty(url))
                            {
                                if (xmlNamespaceManager == null)
                                    xmlNamespaceManager = new XmlNamespaceManager(xmlDocument.NameTable);

                                // For the default namespace, the given prefix is mapped to the
                                // root's xmlns URI, which lets XPath address elements that have no
                                // prefix.
                                xmlNamespaceManager.AddNamespace(namespacePrefix, url);
                            }
                        }
                    }
                }
            }
        }

        public static DateTime? GetXmlDateTime(string textDateTime)
        {
            string errorMessage = null;
            // The formats are tried in this order, and an exact match with any one of them is
            // enough. Example: "2024-03-03" matches only the date-only format.
            string[] formats = new[] { XmlFormatDateTime1WithoutTimeZone, XmlFormatDateTime2WithoutTimeZone, XmlFormatDateTime1WithTimeZone, XmlFormatDateTime2WithTimeZone, XmlFormatDateTime3WithTimeZone, XmlFormatDateTime4WithTimeZone, XmlFormatDateTime5WithTimeZone, XmlFormatDateTimeWithoutTime };
            DateTime? xmlDateTime = null;


            if (!string.IsNullOrEmpty(textDateTime))
            {
                try
                {
                    // Check xml date time
                    xmlDateTime = XmlConvert.ToDateTime(textDateTime, formats);
                }
                catch (Exception ex2)
                {
                    Exceptions.AddData(ex2, "textDateTime", textDateTime);
                    errorMessage = Exceptions.ToText(ex2, true);
                    xmlDateTime = null;
                }

                if (xmlDateTime == null)
                {
                    // The message lists only seven of the eight formats and leaves out the ".ff"
                    // variant.
                    string msgError = string.Format("Error trying to convert \"{0}\" to DateTime using formats \"{1}\", \"{2}\", \"{3}\", \"{4}\", \"{5}\", \"{6}\", \"{7}\"",
                        textDateTime,
                        XmlFormatDateTime1WithoutTimeZone,
                        XmlFormatDateTime2WithoutTimeZone,
                        XmlFormatDateTime1WithTimeZone,
                        XmlFormatDateTime2WithTimeZone,
                        XmlFormatDateTime3WithTimeZone,
                        XmlFormatDateTime4WithTimeZone,
                        XmlFormatDateTimeWithoutTime);

                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Technical, msgError, errorMessage);
                }
            }

            return xmlDateTime;
        }
    }
}
