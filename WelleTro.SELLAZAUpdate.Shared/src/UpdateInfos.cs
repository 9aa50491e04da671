using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Diagnostics;

namespace WelleTro.SELLAZAUpdate.Shared
{
    /// <summary>
    /// Beschreibt die UpdateInfos.xml Datei.
    /// </summary>
    public class UpdateInfos
    {
        private readonly XmlDocument xmlDoc = new XmlDocument();

        /// <summary>
        /// Erstellt eine neue UpdateInfos.
        /// </summary>
        public UpdateInfos()
        {
        }

        /// <summary>
        /// Erstellt eine neue UpdateInfos mit der kompletten Information, die für einen Update Prozess gebraucht wird.
        /// </summary>
        /// <param name="fileInfos">Die UpdateInfos der zu aktualisierenden Dateien</param>
        /// <param name="prgVersion">Die Programm Version des Clients</param>
        /// <param name="skippedUpdateFiles">Die Update Dateien, die für diesen Client nicht übernommen wurden (wegen Add-Ons) oder null, wenn es keine solche gibt.</param>
        /// <param name="systemNews">Die Systemnews oder null, wenn es keine gibt.</param>
        public UpdateInfos(ICollection<UpdateFileInfo> fileInfos, string prgVersion, ICollection<UpdateFileInfo> skippedUpdateFiles, SystemNews systemNews)
        {
            // Both constructors must keep the same root, Version and PrgVersion layout, because
            // the Version and PrgVersion getters select these exact paths.
            var xmlDocumentElement = xmlDoc.CreateElement("UpdateInfos");
            xmlDoc.AppendChild(xmlDocumentElement);

            var xmlVersion = xmlDoc.CreateElement("Version");
            xmlVersion.InnerText = "1.2";
            xmlDocumentElement.AppendChild(xmlVersion);

            var xmlPrgVersion = xmlDoc.CreateElement("PrgVersion");
            xmlPrgVersion.InnerText = prgVersion;
            xmlDocumentElement.AppendChild(xmlPrgVersion);

            var xmlUpdateFiles = xmlDoc.CreateElement("UpdateFiles");
            xmlDocumentElement.AppendChild(xmlUpdateFiles);

            // Entries whose document has no root element are silently dropped. Such entries come
            // from UpdateFileInfo instances made with the parameterless constructor and never
            // loaded.
            if (fileInfos != null && fileInfos.Count > 0)
            {
                foreach (var fileInfo in fileInfos)
                {
                    if (fileInfo.XmlDoc != null && fileInfo.XmlDoc.DocumentElement != null)
                    {
                        xmlUpdateFiles.AppendChild(
                            xmlDoc.ImportNode(fileInfo.XmlDoc.DocumentElement, true));
                    }
                }
            }

            // The SkippedUpdateFiles element is written only when at least one skipped file
            // exists. Readers must treat its absence as an empty list.
            if (skippedUpdateFiles != null && skippedUpdateFiles.Count > 0)
            {
                var xmlSkippedUpdateFiles = xmlDoc.CreateElement("SkippedUpdateFiles");
                xmlDocumentElement.AppendChild(xmlSkippedUpdateFiles);

                foreach (var fileInfo in skippedUpdateFiles)
                {
                    if (fileInfo.XmlDoc != null && fileInfo.XmlDoc.DocumentElement != null)
                    {
                        xmlSkippedUpdateFiles.AppendChild(
                            xmlDoc.ImportNode(fileInfo.XmlDoc.DocumentElement, true));
                    }
                }
            }

            // SystemNews is imported directly under the root. GetSystemNews later reads it by
            // passing the whole root element.
            if (systemNews != null)
            {
                var systemNewsXml = systemNews.ToXmlDocument();
                if (systemNewsXml != null && systemNewsXml.DocumentElement != null)
                {
                    xmlDocumentElement.AppendChild(
                        xmlDoc.ImportNode(systemNewsXml.DocumentElement, true));
                }
            }
        }

        /// <summary>
        /// Erstellt eine neue UpdateInfos Datei.
        /// </summary>
        /// <param name="fileInfos">die File Infos.</param>
        /// <param name="sourcePath">Der Quelldateipfad.</param>
        /// <param name="prgVersion">Die Programm Version des Clients</param>
        public UpdateInfos(IEnumerable<FileInfo> fileInfos, string sourcePath, string prgVersion)
        {
            Trace.TraceInformation("UpdateInfos.... FileInfoConstructor");

            var xmlDocumentElement = xmlDoc.CreateElement("UpdateInfos");
            xmlDoc.AppendChild(xmlDocumentElement);

            var xmlVersion = xmlDoc.CreateElement("Version");
            xmlVersion.InnerText = "1.2";
            xmlDocumentElement.AppendChild(xmlVersion);

            var xmlPrgVersion = xmlDoc.CreateElement("PrgVersion");
            xmlPrgVersion.InnerText = prgVersion;
            xmlDocumentElement.AppendChild(xmlPrgVersion);

            var xmlUpdateFiles = xmlDoc.CreateElement("UpdateFiles");
            xmlDocumentElement.AppendChild(xmlUpdateFiles);

            // A null fileInfos throws here, unlike the other constructor, which accepts null.
            foreach (FileInfo fileInfo in fileInfos)
            {
                var xmlUpdateFile = xmlDoc.CreateElement("UpdateFile");

                var fileName = xmlDoc.CreateAttribute("FileName");
                fileName.Value = fileInfo.Name;
                xmlUpdateFile.Attributes.Append(fileName);

                var fileSize = xmlDoc.CreateAttribute("FileSize");
                fileSize.Value = fileInfo.Length.ToString();
                xmlUpdateFile.Attributes.Append(fileSize);

                var filePath = xmlDoc.CreateAttribute("FilePath");
                // This makes the path relative by removing sourcePath as a leading part, ignoring
                // letter case and a trailing separator. For example, with "C:\src" and "C:\src\Addon", the result is
                // "\Addon". The leading separator is stripped later by UpdateFileInfo.
                var trimmedSource = sourcePath.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
                filePath.Value = fileInfo.DirectoryName.StartsWith(trimmedSource, StringComparison.OrdinalIgnoreCase)
                    ? fileInfo.DirectoryName.Substring(trimmedSource.Length)
                    : fileInfo.DirectoryName.Replace(sourcePath, string.Empty);
                xmlUpdateFile.Attributes.Append(filePath);

                // Entries built here carry only FileName, FileSize and FilePath. Reading them back
                // yields null for the title, descriptions, confirmations, patch ID and hash.
                xmlUpdateFiles.AppendChild(xmlUpdateFile);
            }
        }

        /// <summary>
        /// Lädt den XmlKnoten.
        /// </summary>
        /// <param name="xmlNode">Der Knoten.</param>
        public void Load(XmlNode xmlNode)
        {
            // This appends a root element. Calling Load twice, or after a non-default constructor,
            // throws because an XmlDocument allows only one document element.
            xmlDoc.AppendChild(xmlDoc.ImportNode(xmlNode, true));
        }

        public XmlDocument XmlDoc
        {
            get { return xmlDoc; }
        }

        /// <summary>
        /// Die Versionsnummer des XML Dokuments.
        /// </summary>
        public string Version
        {
            get
            {
                var nodeVersion = xmlDoc.SelectSingleNode("UpdateInfos/Version");
                if (nodeVersion == null)
                    return null;
                return nodeVersion.InnerText;
            }
        }


        /// <summary>
        /// Die Versionsnummer des Updates.
        /// </summary>
        public string PrgVersion
        {
            get
            {
                var nodeVersion = xmlDoc.SelectSingleNode("UpdateInfos/PrgVersion");
                if (nodeVersion == null)
                    return null;
                return nodeVersion.InnerText;
            }
        }

        /// <summary>
        /// Überprüft, ob updates für den entsprechenden Kunden vorhanden sind.
        /// </summary>
        public bool UpdatesAvailable
        {
            get
            {
                var nodeList = xmlDoc.SelectNodes("UpdateInfos/UpdateFiles/UpdateFile");

                if (nodeList.Count != 0)
                    return true;
                return false;
            }
        }


        /// <summary>
        /// Die Anzahl Updates.
        /// </summary>
        public int NumberOfUpdateFiles
        {
            get
            {
                var nodeList = xmlDoc.SelectNodes("UpdateInfos/UpdateFiles/UpdateFile");

                return nodeList.Count;
            }
        }

        /// <summary>
        /// Die Update-Files.
        /// </summary>
        public UpdateFileInfo[] UpdateFileInfos
        {
            get
            {
                var fileInfos = new List<UpdateFileInfo>();

                // This throws NullReferenceException if nothing has been loaded, because
                // DocumentElement is null. Every child node is converted, including comments or
                // whitespace if present.
                var nodeList = xmlDoc.DocumentElement.SelectSingleNode("/UpdateInfos/UpdateFiles");
                if (nodeList != null) // null könnte theoretisch passieren wenn man kein /c eingibt beim erstellen einer UpdateInfos.xml
                {
                    foreach (XmlNode child in nodeList.ChildNodes)
                    {
                        fileInfos.Add(GetUpdateFileInfo(child));
                    }
                }

                return fileInfos.ToArray();
            }
        }

        /// <summary>
        /// Die SkippedUpdate-Files.
        /// </summary>
        public UpdateFileInfo[] SkippedUpdateFileInfos
        {
            get
            {
                var fileInfos = new List<UpdateFileInfo>();

                // A null result is normal here, because SkippedUpdateFiles is written only when
                // there were skipped files.
                var nodeList = xmlDoc.DocumentElement.SelectSingleNode("/UpdateInfos/SkippedUpdateFiles");
                if (nodeList != null) // null könnte theoretisch passieren wenn man kein /c eingibt beim erstellen einer UpdateInfos.xml
                {
                    foreach (XmlNode child in nodeList.ChildNodes)
                    {
                        fileInfos.Add(GetUpdateFileInfo(child));
                    }
                }

                return fileInfos.ToArray();
            }
        }

        /// <summary>
        /// Gibt eine UpdateFileInfo für einen XML-Knoten zurück.
        /// </summary>
        /// <param name="child">Der XmlKnoten.</param>
        /// <returns></returns>
        private UpdateFileInfo GetUpdateFileInfo(XmlNode child)
        {
            // An empty or missing MD5Hash attribute yields a null hash. Invalid Base64 throws
            // FormatException.
            string md5HashBase64 = GetAttrValue(child, "MD5Hash");

            return new UpdateFileInfo(
                GetAttrValue(child, "FileName"),
                GetAttrValue(child, "FileSize"),
                GetAttrValue(child, "FilePath"),

                GetAttrValue(child, "Title"),

                GetAttrValue(child, "FullDescriptionDE"),
                GetAttrValue(child, "FullDescriptionFR"),
                GetAttrValue(child, "FullDescriptionIT"),
                GetAttrValue(child, "FullDescriptionEN"),

                GetAttrValue(child, "PatchID"),

                string.IsNullOrEmpty(md5HashBase64) ? null : Convert.FromBase64String(md5HashBase64),

                GetAttrValue(child, "ConfirmDE"),
                GetAttrValue(child, "ConfirmFR"),
                GetAttrValue(child, "ConfirmIT"),
                GetAttrValue(child, "ConfirmEN")
                );
        }

        /// <summary>
        /// Gibt die Systemnews zurück.
        /// </summary>
        /// <returns>Die SystemNews.</returns>
        public SystemNews GetSystemNews()
        {
            return new SystemNews(xmlDoc.DocumentElement);
        }

        /// <summary>
        /// Gibt den Wert für ein Attribut eines angegebenen Elements zurück.
        /// </summary>
        /// <param name="element">Das Element.</param>
        /// <param name="attrName">Der Attributname.</param>
        /// <returns>Der Wert.</returns>
        private string GetAttrValue(XmlNode element, string attrName)
        {
            var attr = element.Attributes[attrName];
            if (attr == null)
                return null;
            return attr.Value;
        }
    }
}
