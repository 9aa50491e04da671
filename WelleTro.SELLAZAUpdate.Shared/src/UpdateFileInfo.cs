/*
 * Describes one update file as a single "UpdateFile" XML element and keeps no other state: every
 * value lives as an attribute in the private document. The full constructor builds that element
 * from the given values, while the parameterless constructor plus Load fills it by importing
 * another document's root. Each property reads its attribute from the document again on every
 * call. UpdateInfos builds instances from its child nodes through the full constructor and embeds
 * the XmlDoc root of given instances into its own document.
 */
using System;
using System.IO;
using System.Xml;

namespace WelleTro.SELLAZAUpdate.Shared
{
    /// <summary>
    /// Beschreibt ein FileInfo Element.
    /// </summary>
    public class UpdateFileInfo
    {
        /// <summary>
        /// The only store for this instance's data. It may hold at most one root element, so either
        /// the full constructor or Load fills it, never both.
        /// </summary>
        private readonly XmlDocument xmlDoc = new XmlDocument();

        /// <summary>
        /// Erstellt eine neue UpdateFileInfo
        /// </summary>
        public UpdateFileInfo()
        {
        }

        /// <summary>
        /// Erstellt ein neues UpdateFileInfo Element.
        /// </summary>
        /// <param name="fileName">Der Dateiname.</param>
        /// <param name="fileSize">Die Dateigrösse.</param>
        /// <param name="filePath">Der Dateipfad.</param>
        /// <param name="title">Der Titel des Updates.</param>
        /// <param name="fullDescriptionDE">Die Beschreibung in DE.</param>
        /// <param name="fullDescriptionFR">Die Beschreibung in FR.</param>
        /// <param name="fullDescriptionIT">Die Beschreibung in IT.</param>
        /// <param name="fullDescriptionEN">Die Beschreibung in EN.</param>
        /// <param name="patchID">Die Patch-ID.</param>
        /// <param name="md5Hash">Der MD5-Hash.</param>
        /// <param name="confirmDe">Die Bestätigung in Deutsch</param>
        /// <param name="confirmFr">Die Bestätigung in Französisch</param>
        /// <param name="confirmIt">Die Bestätigung in Italienisch</param>
        /// <param name="confirmEn">Die Bestätigung in Englisch</param>
        public UpdateFileInfo(string fileName, string fileSize, string filePath,
            string title,
            string fullDescriptionDE, string fullDescriptionFR, string fullDescriptionIT, string fullDescriptionEN,
            string patchID,
            byte[] md5Hash,
            string confirmDe, string confirmFr, string confirmIt, string confirmEn)
        {
            // All following attributes hang on this root, which the property getters later read
            // through DocumentElement.
            var xmlBaseNode = xmlDoc.CreateElement("UpdateFile");
            xmlDoc.AppendChild(xmlBaseNode);

            var xmlFileName = xmlDoc.CreateAttribute("FileName");
            xmlFileName.Value = fileName;
            xmlBaseNode.Attributes.Append(xmlFileName);

            var xmlFileSize = xmlDoc.CreateAttribute("FileSize");
            xmlFileSize.Value = fileSize;
            xmlBaseNode.Attributes.Append(xmlFileSize);

            var xmlFilePath = xmlDoc.CreateAttribute("FilePath");
            //Backslash am Anfang entfernen
            if (filePath.StartsWith(Path.DirectorySeparatorChar.ToString()))
            {
                // Only one leading separator is removed. On Windows "\Addon\Sub" becomes
                // "Addon\Sub", and "\\x" becomes "\x". A null filePath throws here.
                filePath = filePath.Substring(1);
            }
            xmlFilePath.Value = filePath;
            xmlBaseNode.Attributes.Append(xmlFilePath);

            //Title
            var xmlTitle = xmlDoc.CreateAttribute("Title");
            xmlTitle.Value = title;
            xmlBaseNode.Attributes.Append(xmlTitle);

            //FullDescription Multi lang
            var xmlFullDescriptionDe = xmlDoc.CreateAttribute("FullDescriptionDE");
            xmlFullDescriptionDe.Value = fullDescriptionDE;
            xmlBaseNode.Attributes.Append(xmlFullDescriptionDe);

            var xmlFullDescriptionFr = xmlDoc.CreateAttribute("FullDescriptionFR");
            xmlFullDescriptionFr.Value = fullDescriptionFR;
            xmlBaseNode.Attributes.Append(xmlFullDescriptionFr);

            var xmlFullDescriptionIt = xmlDoc.CreateAttribute("FullDescriptionIT");
            xmlFullDescriptionIt.Value = fullDescriptionIT;
            xmlBaseNode.Attributes.Append(xmlFullDescriptionIt);

            var xmlFullDescriptionEn = xmlDoc.CreateAttribute("FullDescriptionEN");
            xmlFullDescriptionEn.Value = fullDescriptionEN;
            xmlBaseNode.Attributes.Append(xmlFullDescriptionEn);

            //Confirmation Multi Lang
            var xmlConfirmDe = xmlDoc.CreateAttribute("ConfirmDE");
            xmlConfirmDe.Value = confirmDe;
            xmlBaseNode.Attributes.Append(xmlConfirmDe);

            var xmlConfirmFr = xmlDoc.CreateAttribute("ConfirmFR");
            xmlConfirmFr.Value = confirmFr;
            xmlBaseNode.Attributes.Append(xmlConfirmFr);

            var xmlConfirmIt = xmlDoc.CreateAttribute("ConfirmIT");
            xmlConfirmIt.Value = confirmIt;
            xmlBaseNode.Attributes.Append(xmlConfirmIt);

            var xmlConfirmEn = xmlDoc.CreateAttribute("ConfirmEN");
            xmlConfirmEn.Value = confirmEn;
            xmlBaseNode.Attributes.Append(xmlConfirmEn);

            // PatchID
            var xmlPatchId = xmlDoc.CreateAttribute("PatchID");
            xmlPatchId.Value = patchID;
            xmlBaseNode.Attributes.Append(xmlPatchId);

            //MD5
            if(md5Hash!=null && md5Hash.Length>0)
            {
                // Written only for a non-empty hash and stored as Base64; a 16-byte MD5 value
                // becomes a 24-character string. When the hash is null or empty the attribute is
                // absent, and MD5Hash later returns null.
                var xmlMd5Hash = xmlDoc.CreateAttribute("MD5Hash");
                xmlMd5Hash.Value = Convert.ToBase64String(md5Hash);
                xmlBaseNode.Attributes.Append(xmlMd5Hash);
            }
        }

        /// <summary>
        /// Läd die UpdateFileInfo vom XmlDocument.
        /// </summary>
        /// <param name="newXmlDoc"></param>
        public void Load(XmlDocument newXmlDoc)
        {
            // Throws for null. A document without a root element is accepted but leaves this
            // instance empty.
            if (newXmlDoc == null)
                throw new ArgumentException("null is not allowed", "newXmlDoc");
            if (newXmlDoc.DocumentElement != null)
            {
                // Deep-copies the root into this instance's document. Because an XmlDocument
                // allows one root, calling Load on an instance that already has content throws
                // InvalidOperationException.
                xmlDoc.AppendChild(xmlDoc.ImportNode(newXmlDoc.DocumentElement, true));
            }
        }

        /// <summary>
        /// Returns the live document, not a copy, so changing it changes what the properties
        /// return.
        /// </summary>
        public XmlDocument XmlDoc
        {
            get { return xmlDoc; }
        }

        /// <summary>
        /// Der Dateiname.
        /// </summary>
        public string FileName
        {
            get
            {
                // This getter and the ones below for FileName through ConfirmEn expect both a root
                // element and the named attribute. Before Load, or when the attribute is missing,
                // the lookup chain throws instead of returning null.
                XmlNode nodeInfo = xmlDoc.DocumentElement;
                var attrFileName = (XmlAttribute) nodeInfo.Attributes.GetNamedItem("FileName");
                return attrFileName.Value;
            }
        }

        /// <summary>
        /// Die Grösse des Patches.
        /// </summary>
        public int FileSize
        {
            get
            {
                XmlNode nodeInfo = xmlDoc.DocumentElement;
                var attrFileName = (XmlAttribute)nodeInfo.Attributes.GetNamedItem("FileSize");
                // Parses under the current culture. A non-numeric value throws FormatException,
                // and a size above Int32.MaxValue (about 2 GiB) throws OverflowException, even
                // though UpdateInfos writes sizes from a long file length.
                return int.Parse(attrFileName.Value);
            }
        }

        /// <summary>
        /// Pfad im SELLAZA\Addon Verzeichnis.
        /// </summary>
        public string FilePath
        {
            get
            {
                XmlNode nodeInfo = xmlDoc.DocumentElement;
                // Returns the path as stored; when built through the full constructor, it has no
                // leading directory separator.
                var attrFileName = (XmlAttribute)nodeInfo.Attributes.GetNamedItem("FilePath");
                return attrFileName.Value;
            }
        }

        /// <summary>
        /// Der Titel des Updates.
        /// </summary>
        public string Title
        {
            get
            {
                XmlNode nodeInfo = xmlDoc.DocumentElement;
                var attrFileName = (XmlAttribute)nodeInfo.Attributes.GetNamedItem("Title");
                return attrFileName.Value;
            }
        }

        /// <summary>
        /// Die Beschreibung in DE.
        /// </summary>
        public string FullDescriptionDE
        {
            get
            {
                XmlNode nodeInfo = xmlDoc.DocumentElement;
                var attrFileName = (XmlAttribute)nodeInfo.Attributes.GetNamedItem("FullDescriptionDE");
                return attrFileName.Value;
            }
        }

        /// <summary>
        /// FullDescriptionFr
        /// </summary>
        public string FullDescriptionFR
        {
            get
            {
                XmlNode nodeInfo = xmlDoc.DocumentElement;
                var attrFileName = (XmlAttribute)nodeInfo.Attributes.GetNamedItem("FullDescriptionFR");
                return attrFileName.Value;
            }
        }

        /// <summary>
        /// FullDescriptionIt
        /// </summary>
        public string FullDescriptionIT
        {
            get
            {
                XmlNode nodeInfo = xmlDoc.DocumentElement;
                var attrFileName = (XmlAttribute)nodeInfo.Attributes.GetNamedItem("FullDescriptionIT");
                return attrFileName.Value;
            }
        }

        /// <summary>
        /// FullDescriptionEn
        /// </summary>
        public string FullDescriptionEN
        {
            get
            {
                XmlNode nodeInfo = xmlDoc.DocumentElement;
                var attrFileName = (XmlAttribute)nodeInfo.Attributes.GetNamedItem("FullDescriptionEN");
                return attrFileName.Value;
            }
        }

        /// <summary>
        /// ConfirmDe
        /// </summary>
        public string ConfirmDe
        {
            get
            {
                XmlNode nodeInfo = xmlDoc.DocumentElement;
                var attrFileName = (XmlAttribute)nodeInfo.Attributes.GetNamedItem("ConfirmDE");
                return attrFileName.Value;
            }
        }

        /// <summary>
        /// ConfirmFr
        /// </summary>
        public string ConfirmFr
        {
            get
            {
                XmlNode nodeInfo = xmlDoc.DocumentElement;
                var attrFileName = (XmlAttribute)nodeInfo.Attributes.GetNamedItem("ConfirmFR");
                return attrFileName.Value;
            }
        }

        /// <summary>
        /// ConfirmIt
        /// </summary>
        public string ConfirmIt
        {
            get
            {
                XmlNode nodeInfo = xmlDoc.DocumentElement;
                var attrFileName = (XmlAttribute)nodeInfo.Attributes.GetNamedItem("ConfirmIT");
                return attrFileName.Value;
            }
        }

        /// <summary>
        /// ConfirmEn
        /// </summary>
        public string ConfirmEn
        {
            get
            {
                XmlNode nodeInfo = xmlDoc.DocumentElement;
                var attrFileName = (XmlAttribute)nodeInfo.Attributes.GetNamedItem("ConfirmEN");
                return attrFileName.Value;
            }
        }

        /// <summary>
        /// Die PatchID.
        /// </summary>
        public string PatchID
        {
            get
            {
                XmlNode nodeInfo = xmlDoc.DocumentElement;
                var patchIdAttr = (XmlAttribute)nodeInfo.Attributes.GetNamedItem("PatchID");
                // Unlike the getters above, a missing PatchID attribute yields null.
                return patchIdAttr == null ? null : patchIdAttr.Value;
            }
        }

        /// <summary>
        /// Der MD5-Hash.
        /// </summary>
        public byte[] MD5Hash
        {
            get
            {
                XmlNode nodeInfo = xmlDoc.DocumentElement;
                var md5HashAttr = (XmlAttribute)nodeInfo.Attributes.GetNamedItem("MD5Hash");

                // A missing attribute and an empty value both lead to a null result rather than an
                // empty array.
                var md5HashBase64 = md5HashAttr != null ? md5HashAttr.Value : null;
                byte[] md5Hash = null;

                // A value that is not valid Base64 makes Convert.FromBase64String throw
                // FormatException.
                if (!string.IsNullOrEmpty(md5HashBase64))
                    md5Hash = Convert.FromBase64String(md5HashBase64);

                return md5Hash;
            }
        }
    }
}
