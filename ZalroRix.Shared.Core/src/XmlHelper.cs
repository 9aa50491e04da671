/*
 * Formats an XmlDocument as indented text by writing it into a memory stream and reading it back,
 * and reads node text or attribute values by XPath. The lookups return String.Empty instead of
 * null when the node or attribute is missing, so callers can use the result directly.
 */
using System;
using System.IO;
using System.Xml;

namespace ZalroRix.Shared.Core
{
    public static class XmlHelper
    {
        /// <summary>
        /// Writes only the document's content nodes, then reads the same stream back as text.
        /// </summary>
        public static string XmlToFormattedString(XmlDocument xmlDoc, System.Text.Encoding encoding)
        {
            MemoryStream stm = new MemoryStream();
            XmlTextWriter xtw = new XmlTextWriter(stm, encoding);
            xtw.Formatting = System.Xml.Formatting.Indented;
            xmlDoc.WriteContentTo(xtw);
            xtw.Flush();
            stm.Flush();
            // The writer leaves the stream at its end; without this rewind ReadToEnd would return
            // an empty string.
            stm.Position = 0;
            // The StreamReader detects a BOM if the writer emitted one and otherwise reads
            // the encoding that was passed in (UTF-8 when none was given).
            StreamReader reader = new StreamReader(stm, encoding ?? System.Text.Encoding.UTF8);
            return reader.ReadToEnd();
        }
        #region Get-Safe Xml Functions
        public static String GetSafeNodeString(XmlDocument doc, String path)
        {
            XmlNode node;
            node = doc.SelectSingleNode(path);

            // An absent node and an empty node both give String.Empty, so callers cannot tell them
            // apart.
            if (node == null)
                return String.Empty;
            else
                return node.InnerText;
        }

        public static String GetSafeNodeString(XmlNode node, String path)
        {
            XmlNode subnode;
            subnode = node.SelectSingleNode(path);

            if (subnode == null)
                return String.Empty;
            else
                return subnode.InnerText;
        }

        public static String GetSafeNodeString(XmlNode node, String path, XmlNamespaceManager xnsm)
        {
            XmlNode subnode;
            // The manager resolves any namespace prefixes used in path.
            subnode = node.SelectSingleNode(path, xnsm);

            if (subnode == null)
                return String.Empty;
            else
                return subnode.InnerText;
        }

        public static String GetSafeAttributeString(XmlDocument doc, String path, String attrName)
        {
            XmlNode node;
            node = doc.SelectSingleNode(path);

            // A missing node or a missing attribute both give String.Empty.
            if (node == null || node.Attributes[attrName] == null)
                return String.Empty;
            else
                return node.Attributes[attrName].Value;
        }

        public static String GetSafeAttributeString(XmlNode node, String attrName)
        {
            // A null node gives String.Empty instead of throwing.
            if (node == null || node.Attributes[attrName] == null)
                return String.Empty;
            else
                return node.Attributes[attrName].Value;
        }
        #endregion
    }
}
