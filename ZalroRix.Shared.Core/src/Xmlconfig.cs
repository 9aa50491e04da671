using System;
using System.IO;
using System.Xml;

namespace ZalroRix.Shared.Core
{
    /// <summary>
    /// Settings kept in an XML file (CCSettings.xml, TemplateVersion.xml) as sections of keys:
    /// &lt;Settings&gt;&lt;Section&gt;&lt;Key&gt;value&lt;/Key&gt;&lt;/Section&gt;&lt;/Settings&gt;. Settings[section][key].Value reads
    /// a value ("" when it is missing) and sets it; Commit writes the file, and so does Dispose unless
    /// CommitOnUnload is false.
    /// </summary>
    public class Xmlconfig : IDisposable
    {
        private const string RootName = "Settings";

        private readonly string fileName;
        private readonly XmlDocument document = new XmlDocument();

        /// <summary>
        /// Loads the file; a missing file is started empty when create is set, else FileNotFoundException.
        /// </summary>
        public Xmlconfig(string fileName, bool create)
        {
            this.fileName = fileName;
            if (File.Exists(fileName))
                document.Load(fileName);
            else if (!create)
                throw new FileNotFoundException("The settings file does not exist.", fileName);
            if (document.DocumentElement == null)
                document.AppendChild(document.CreateElement(RootName));
            CommitOnUnload = true;
            Settings = new ConfigSetting(this, null, RootName);
        }

        public ConfigSetting Settings { get; private set; }

        public bool CommitOnUnload { get; set; }

        internal bool Changed { get; set; }

        internal XmlDocument Document
        {
            get { return document; }
        }

        public void Commit()
        {
            string folder = Path.GetDirectoryName(Path.GetFullPath(fileName));
            Directory.CreateDirectory(folder);
            document.Save(fileName);
            Changed = false;
        }

        public void Dispose()
        {
            if (CommitOnUnload && Changed)
                Commit();
        }
    }

    /// <summary>
    /// A section or key of an Xmlconfig. Its element is made only when a value is set.
    /// </summary>
    public class ConfigSetting
    {
        private readonly Xmlconfig config;
        private readonly ConfigSetting parent;
        private readonly string name;

        internal ConfigSetting(Xmlconfig config, ConfigSetting parent, string name)
        {
            this.config = config;
            this.parent = parent;
            this.name = name;
        }

        public string Name
        {
            get { return name; }
        }

        public ConfigSetting this[string childName]
        {
            get { return new ConfigSetting(config, this, childName); }
        }

        public string Value
        {
            get
            {
                XmlElement element = Find();
                return element == null ? string.Empty : element.InnerText;
            }
            set { SetValue(value, false); }
        }

        /// <summary>
        /// Sets the value and, with commit, writes the file at once.
        /// </summary>
        public void SetValue(string value, bool commit)
        {
            Make().InnerText = value ?? string.Empty;
            config.Changed = true;
            if (commit)
                config.Commit();
        }

        /// <summary>
        /// Removes the key, or the section with all its keys.
        /// </summary>
        public void Remove()
        {
            XmlElement element = Find();
            if (element != null && element.ParentNode != null)
            {
                element.ParentNode.RemoveChild(element);
                config.Changed = true;
            }
        }

        private XmlElement Find()
        {
            if (parent == null)
                return config.Document.DocumentElement;
            XmlElement parentElement = parent.Find();
            return parentElement == null ? null : parentElement[XmlConvert.EncodeLocalName(name)];
        }

        private XmlElement Make()
        {
            if (parent == null)
                return config.Document.DocumentElement;
            XmlElement parentElement = parent.Make();
            XmlElement element = parentElement[XmlConvert.EncodeLocalName(name)];
            if (element == null)
                element = (XmlElement)parentElement.AppendChild(config.Document.CreateElement(XmlConvert.EncodeLocalName(name)));
            return element;
        }
    }
}
