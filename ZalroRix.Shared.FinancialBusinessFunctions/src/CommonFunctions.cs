/*
 * Works on a config string shaped as Config, then section, then key elements. One helper reads a
 * key's value with a fallback default, one writes a key and returns the new XML text, and one maps
 * a WorkCommand to its resource text. Both XML helpers parse the string afresh on every call and
 * absorb failures instead of throwing them.
 */
using Sellaza.Welletro.DocumentHandler;
using Sellaza.Welletro.Common.Constants;
using System.Xml;


namespace ZalroRix.Shared.FinancialBusinessFunctions
{
    public class CommonFunctions
    {
        public static string GetXmlConfigItem(string xmlConfigInfo, string section, string key, string defaultValue)
        {
            // Returned unchanged when the XML does not parse, when the path matches nothing, or
            // when section or key form an invalid XPath.
            string value = defaultValue;
            try
            {
                XmlDocument xmlConfig = new XmlDocument();
                xmlConfig.LoadXml(xmlConfigInfo);
                System.Xml.XPath.XPathNavigator nav = xmlConfig.CreateNavigator();
                System.Xml.XPath.XPathNodeIterator xit = nav.Select(string.Format("/Config/{0}/{1}", section, key));
                if (xit.MoveNext())
                {
                    // Only the first match is read. InnerXml keeps any markup stored in the key,
                    // and characters stay escaped, so "&" comes back as "&amp;".
                    value = xit.Current.InnerXml;
                }
            }
            catch { }
            return value;
        }

        public static string SetXmlConfigItem(string xmlConfigInfo, string section, string key, string value)
        {
            try
            {
                XmlDocument xmlConfig = new XmlDocument();
                xmlConfig.LoadXml(xmlConfigInfo);
                XmlElement docEle = xmlConfig.DocumentElement;
                // A new section holding only this key is built and replaces the whole existing
                // section. Any other keys in it are dropped: setting B in a section that holds
                // only A leaves a section that holds only B.
                XmlNode sectionNode = xmlConfig.CreateElement(section);
                XmlElement keyNode = xmlConfig.CreateElement(key);
                try
                {
                    // The value is tried as markup first; if it is not well-formed, it is stored
                    // as escaped text instead.
                    keyNode.InnerXml = value;
                }
                catch (XmlException)
                {
                    keyNode.InnerText = value;
                }
                sectionNode.AppendChild(keyNode);
                // The path is absolute from a Config root. If the document element has another
                // name, nothing is found and the section is appended under that element.
                XmlNode curSectNode = docEle.SelectSingleNode(string.Format("/Config/{0}", section));
                if (curSectNode == null)
                {
                    docEle.AppendChild(sectionNode);
                }
                else
                {
                    docEle.ReplaceChild(sectionNode, curSectNode);
                }
                return xmlConfig.InnerXml;
            }
            catch
            {
                // Any failure, including empty or unparsable input, discards the old content. A
                // fresh document is built with a UTF-8 declaration, a Config root and only this
                // key. An invalid section or key name throws again here and reaches the caller.
                XmlDocument xmlConfig = new XmlDocument();
                XmlDeclaration xmldecl = xmlConfig.CreateXmlDeclaration("1.0", "UTF-8", null);
                xmlConfig.AppendChild(xmldecl);
                XmlElement configNode = xmlConfig.CreateElement("Config");
                xmlConfig.AppendChild(configNode);
                XmlNode sectionNode = xmlConfig.CreateElement(section);
                configNode.AppendChild(sectionNode);
                XmlNode keyNode = xmlConfig.CreateElement(key);
                // On this path the value is always stored as text, even when it would be valid
                // markup.
                keyNode.InnerText = value;
                sectionNode.AppendChild(keyNode);
                return xmlConfig.InnerXml;
            }
        }

        public static string GetTextWorkitem(WorkCommand workCommand)
        {
            string textWorkitem = null;
            // Any WorkCommand not listed leaves the result null, and both EDocs commands share one
            // text.
            switch (workCommand)
            {
                case WorkCommand.Login:
                    textWorkitem = Resource1.Text_WorkitemLogin;
                    break;
                case WorkCommand.MT940Download:
                    textWorkitem = Resource1.Text_WorkitemMT940Download;
                    break;
                case WorkCommand.ESRDownload:
                    textWorkitem = Resource1.Text_WorkitemESRDownload;
                    break;
                case WorkCommand.IPIDownload:
                    textWorkitem = Resource1.Text_WorkitemIPIDownload;
                    break;
                case WorkCommand.LSVDownload:
                    textWorkitem = Resource1.Text_WorkitemLSVDownload;
                    break;
                case WorkCommand.EDocsOverviewDownload:
                case WorkCommand.EDocsDownload:
                    textWorkitem = Resource1.Text_WorkitemEDocsDownload;
                    break;
                case WorkCommand.DTAUpload:
                    textWorkitem = Resource1.Text_WorkitemDTAUpload;
                    break;
                case WorkCommand.LSVUpload:
                    textWorkitem = Resource1.Text_WorkitemLSVUpload;
                    break;
                case WorkCommand.EBillDownload:
                    textWorkitem = Resource1.Text_WorkitemEBillDownload;
                    break;
            }
            return textWorkitem;
        }

    }
}
