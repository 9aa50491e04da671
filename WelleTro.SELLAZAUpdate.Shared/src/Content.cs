/*
 * Models the XML data the update code exchanges. TextContent takes the first child element under a
 * named tag, plus an optional content-type attribute, and can rebuild that tag as a new document.
 * SystemNews and MaintenanceEndMsg only fix the tag name. ApplicationInfo keeps all of its state
 * in one XmlDocument: single values are attributes of the ApplicationInfo root, and lists are
 * child elements of fixed container elements. Every getter reads that XML again, so setters and
 * getters meet only through the document. LicenseInfo reads and writes license attributes on a
 * document's root element, keeps dates in UTC to the minute and nests a MaintenanceEndMsg element.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Windows.Forms;
using System.Reflection;
using System.Management;
using System.Diagnostics;
using System.IO;
using System.Globalization;

namespace WelleTro.SELLAZAUpdate.Shared
{
	/// <summary>
	/// Class used to hold system news for the SELLAZAUpdate server.
	/// </summary>
	public class TextContent
	{
		/// <summary>
		/// The same attribute name is used when the constructor reads a tag and when ToXmlDocument
		/// writes one, so a document built here parses back to the same content type.
		/// </summary>
		private const string ContentTypeName = "content-type";

		/// <summary>
		/// Set only in the constructors. contentType and content stay null when the tag, the
		/// attribute or a child element is missing.
		/// </summary>
		private readonly string contentType;
		private readonly XmlElement content;
		private readonly string documentNodeTag;

		/// <summary>
		/// Reads the element named documentNodeTag that is a direct child of parentNode, because
		/// the XPath is relative. If that child is absent, the object stays empty and ToXmlDocument
		/// later yields only the bare tag. parentNode must not be null.
		/// </summary>
		public TextContent(XmlNode parentNode, string documentNodeTag)
		{
			this.documentNodeTag = documentNodeTag;

			XmlNode newsNode = parentNode.SelectSingleNode(documentNodeTag);
			if (newsNode != null)
			{
				// Attributes are read only from an element; any other node kind leaves the content
				// type null.
				if (newsNode is XmlElement)
				{
					XmlAttribute contentTypeAttrib = newsNode.Attributes[ContentTypeName];
					if (contentTypeAttrib != null)
						this.contentType = contentTypeAttrib.Value;
				}

				XmlNodeList newsChilds = newsNode.ChildNodes;
				foreach (XmlNode child in newsChilds)
				{
					// Text, comment and whitespace nodes are passed over. After the break, later
					// element siblings are never looked at, so a tag holding two elements keeps
					// only the first.
					if (child is XmlElement)
					{
						// first childnode is used as news content
						this.content = (XmlElement)child;
						break;
					}
				}
			}
		}

		/// <summary>
		/// Takes the given values without checks. content may belong to another document, which
		/// ToXmlDocument handles by importing it.
		/// </summary>
		public TextContent(string contentType, XmlElement content, string documentNodeTag)
		{
			this.documentNodeTag = documentNodeTag;
			this.contentType = contentType;
			this.content = content;
		}

		public XmlNode Content { get { return content; } }
		public string ContentType { get { return contentType; } }

		/// <summary>
		/// The result's root is the tag itself. Passing the result document as parentNode to the
		/// first constructor reads it back, and so does nesting its root under another element, as
		/// LicenseInfo does.
		/// </summary>
		public XmlDocument ToXmlDocument()
		{
			XmlDocument resultDoc = new XmlDocument();
			XmlNode root = resultDoc.CreateElement(documentNodeTag);
			resultDoc.AppendChild(root);

			// An empty content type is treated like null and no attribute is written, so reading
			// the output back gives null rather than an empty string.
			if (!String.IsNullOrEmpty(this.contentType))
			{
				XmlAttribute ctattrib = resultDoc.CreateAttribute(ContentTypeName);
				ctattrib.Value = this.contentType;
				root.Attributes.Append(ctattrib);
			}

			if (this.content != null)
			{
				// ImportNode with deep set to true copies the content into the new document,
				// because a node from another document can't be appended directly. The stored
				// element itself is left where it is.
				root.AppendChild(resultDoc.ImportNode(this.content, true));
			}

			return resultDoc;
		}
    }

    /// <summary>
    /// Reads and writes the maintenance-end message under the MaintEndMsg tag. LicenseInfo nests
    /// this element inside its own root element.
    /// </summary>
    public class MaintenanceEndMsg : TextContent
    {
        private const string NewsNodeTag = "MaintEndMsg";

        public MaintenanceEndMsg(XmlNode parentNode)
            : base(parentNode, NewsNodeTag) { }

        public MaintenanceEndMsg(string contentType, XmlElement newsContent)
            : base(contentType, newsContent, NewsNodeTag) { }

    }

    /// <summary>
    /// Class used to hold information about the application running the update
    /// </summary>
    public class ApplicationInfo
    {
        /// <summary>
        /// Holds the whole state of the object; every property and setter goes through this
        /// document. XmlDoc hands out the same instance, so outside changes to it show up in the
        /// getters.
        /// </summary>
        private XmlDocument xmlDoc;
        /// <summary>
        /// Builds the skeleton first, because SetApplicationInfo and SetMACAddress select the
        /// ApplicationInfo root and the MACAddresses container and would fail on a null node
        /// without them. The values gathered afterwards describe the running process and the
        /// machine.
        /// </summary>
        public ApplicationInfo()
        {
            xmlDoc = new XmlDocument();
            XmlNode root = xmlDoc.CreateElement("ApplicationInfo");
            xmlDoc.AppendChild(root);

            XmlNode userinfo = xmlDoc.CreateElement("UserInfo");
            root.AppendChild(userinfo);

            XmlNode modules = xmlDoc.CreateElement("ModuleInfos");
            root.AppendChild(modules);

            XmlNode contracts = xmlDoc.CreateElement("ContractInfos");
            root.AppendChild(contracts);

            XmlNode mandators = xmlDoc.CreateElement("MandatorInfos");
            root.AppendChild(mandators);

            XmlNode macaddresses = xmlDoc.CreateElement("MACAddresses");
            root.AppendChild(macaddresses);

            // write application information
            this.SetApplicationInfo("ProgramVersion", Application.ProductVersion);

            Assembly entryAssembly = System.Reflection.Assembly.GetEntryAssembly();
            // With no managed entry assembly, GetEntryAssembly returns null, and ProgramBuild is
            // then stored as an empty string.
            string ver = (entryAssembly != null) ? entryAssembly.GetName().Version.ToString() : string.Empty;
            this.SetApplicationInfo("ProgramBuild", ver);

            SetApplicationInfo("UserName", Environment.UserName);
            SetApplicationInfo("OperatingSystem", System.Environment.OSVersion.VersionString);
            SetApplicationInfo("Platform", Environment.OSVersion.Platform.ToString());
            SetApplicationInfo("ServicePack", System.Environment.OSVersion.ServicePack);
            SetApplicationInfo("DotNetVersion", System.Environment.Version.ToString());

            SetApplicationInfo("ProgramPath", AppDomain.CurrentDomain.BaseDirectory);
            // Both calls swallow their own exceptions. A failed WMI query or drive lookup leaves
            // the MAC list empty or DriveType unset instead of failing the constructor.
            CollectMACAddresses();
            SetDriveType();
        }
        /// <summary>
        /// Wraps an existing document as given, without validation. Getters need a root element
        /// named ApplicationInfo. The list getters other than MACAddresses also need their
        /// container element, or they throw on a null node.
        /// </summary>
        public ApplicationInfo(XmlDocument xmlDoc)
        {
            this.xmlDoc = xmlDoc;
        }

        public XmlDocument XmlDoc
        {
            get { return this.xmlDoc; }
        }

        /// <summary>
        /// Returns null when the attribute is missing or empty and also when it isn't a valid
        /// Int32. For example, "12" gives 12, while "abc" or "99999999999" gives null.
        /// </summary>
        private int? GetIntAppInfo(String key)
        {
            String heapStr = GetApplicationInfo(key);
            int heapInt;
            if (!String.IsNullOrEmpty(heapStr) && Int32.TryParse(heapStr, out heapInt))
            {
                return heapInt;
            }
            return null;
        }
        /// <summary>
        /// Follows the same rule as GetIntAppInfo but with the Int64 range, so a ProductCode above
        /// Int32.MaxValue is still read.
        /// </summary>
        private long? GetLongAppInfo(String key)
        {
            String heapStr = GetApplicationInfo(key);
            long heapLong;
            if (!String.IsNullOrEmpty(heapStr) && Int64.TryParse(heapStr, out heapLong))
            {
                return heapLong;
            }
            return null;
        }
        public int? PatchState
        {
            get { return GetIntAppInfo("PatchState"); }
        }
        public int? SoftwareProduct
        {
            get { return GetIntAppInfo("SoftwareProduct"); }
        }
        /// <summary>
        /// Reads the ProductCode attribute, which is the one SetProductId writes.
        /// </summary>
        public long? ProductId
        {
            get { return GetLongAppInfo("ProductCode"); }
        }
        public string ProgramVersion
        {
            get { return GetApplicationInfo("ProgramVersion"); }
        }
        public string ProgramBuild
        {
            get { return GetApplicationInfo("ProgramBuild"); }
        }
        public string OperatingSystem
        {
            get { return GetApplicationInfo("OperatingSystem"); }
        }
        public string Platform
        {
            get { return GetApplicationInfo("Platform"); }
        }
        public string OSServicePack
        {
            get { return GetApplicationInfo("ServicePack"); }
        }
        public string DatabaseEngine
        {
            get { return GetApplicationInfo("DatabaseEngine"); }
        }
        public string DriveType
        {
            get { return GetApplicationInfo("DriveType"); }
        }
        public string GUID
        {
            get { return GetApplicationInfo("GUID"); }
        }
        public int? License
        {
            get
            {
                // Unlike GetIntAppInfo, a non-empty value that doesn't parse returns 0, because
                // TryParse leaves licInt at 0. Only a missing or empty attribute gives null.
                string licenseType = GetApplicationInfo("Licensetype");
                if (string.IsNullOrEmpty(licenseType))
                {
                    return null;
                }
                else
                {
                    int licInt;
                    Int32.TryParse(licenseType, out licInt);
                    return licInt;
                }
            }
        }
        public string LicenseKey
        {
            get { return GetApplicationInfo("LicenseKey"); }
        }
        public string DotNetVersion
        {
            get { return GetApplicationInfo("DotNetVersion"); }
        }
        public string UserName
        {
            get { return GetApplicationInfo("UserName"); }
        }
        public string MandatorName
        {
            get
            {
                // Prefers the MandatorName attribute on UserInfo, which SetMandatorName writes. If
                // it is absent, falls back to a root attribute of that name.
                XmlNode userInfo = this.xmlDoc.SelectSingleNode("ApplicationInfo/UserInfo");
                XmlAttribute attrib = (userInfo != null) ? (XmlAttribute)userInfo.Attributes.GetNamedItem("MandatorName") : null;
                return (attrib != null) ? attrib.Value : GetApplicationInfo("MandatorName");
            }
        }
        public string BaseDataPath
        {
            get { return GetApplicationInfo("BaseDataPath"); }
        }
        public string RootDataPath
        {
            get { return GetApplicationInfo("RootDataPath"); }
        }
        public string ProgramPath
        {
            get { return GetApplicationInfo("ProgramPath"); }
        }
        public string Language
        {
            get { return GetApplicationInfo("Language"); }
        }
        public InfoType InfoTypeRequest
        {
            get 
            {
                // Any parsed integer is cast, even one that no member names, so the result can be
                // a flag combination or an undefined number. A missing or non-numeric value gives
                // Unknown.
                string strInfoType = GetApplicationInfo("InfoType");
                InfoType infoType = InfoType.Unknown;
                int newInfoTypeRequest;
                if (strInfoType != null && Int32.TryParse(strInfoType, out newInfoTypeRequest))
                {
                    infoType = (InfoType) newInfoTypeRequest;
                }
                return infoType; 
            }
            set
            {
                // Stores the numeric value, e.g. SystemNews as "32". NEWS and Information share
                // that value, so they are written the same way.
                SetApplicationInfo("InfoType", ((int)value).ToString());
            }
        }
        public DateTime? LastUpdateNewsTime
        {
            get
            {
                // Getter and setter use the same invariant full date-time pattern, so a written
                // value reads back to the second; fractions of a second and the DateTimeKind are
                // not kept. An unparsable value is traced and read as null, as is the empty string
                // the setter writes for null.
                string strTime = GetApplicationInfo("LastUpdateNewsTime");
                DateTime? newTime = null;
                if (!string.IsNullOrEmpty(strTime))
                {
                    // throws a FormatException if does not parse
                    try {
                        newTime = DateTime.ParseExact(strTime, CultureInfo.InvariantCulture.DateTimeFormat.FullDateTimePattern, CultureInfo.InvariantCulture);
                    } catch (FormatException e) {
                        Trace.Write("Ignore invalid DateTime:" + strTime + " Cause:" + e);
                    }
                }
                return newTime;
            }
            set
            {
                string timeStr = null;
                if (value.HasValue)
                {
                    timeStr = value.Value.ToString(CultureInfo.InvariantCulture.DateTimeFormat.FullDateTimePattern, CultureInfo.InvariantCulture);
                }
                SetApplicationInfo("LastUpdateNewsTime", timeStr);
            }
        }
        public ContractInfo[] ContractInfos
        {
            get
            {
                // Builds a new array on every call from the container's children. Each child must
                // carry Number, TechBankName and ConnectionTypeName, or reading Value throws;
                // AddContractInfo always writes all three.
                XmlNode contractInfos = this.xmlDoc.SelectSingleNode("ApplicationInfo/ContractInfos");

                List<ContractInfo> contracts = new List<ContractInfo>();
                foreach (XmlNode n in contractInfos.ChildNodes)
                {
                    XmlAttribute number = (XmlAttribute)n.Attributes.GetNamedItem("Number");
                    XmlAttribute bankname = (XmlAttribute)n.Attributes.GetNamedItem("TechBankName");
                    XmlAttribute connectiontype = (XmlAttribute)n.Attributes.GetNamedItem("ConnectionTypeName");

                    contracts.Add(new ContractInfo(number.Value, bankname.Value, connectiontype.Value));
                }
                return contracts.ToArray();
            }
        }

        public MandatorInfo[] MandatorInfos
        {
            get
            {
                // Follows the same rule as ContractInfos: each child needs Name, Type and Version,
                // which AddMandatorInfo always writes.
                XmlNode mandatorInfos = this.xmlDoc.SelectSingleNode("ApplicationInfo/MandatorInfos");

                List<MandatorInfo> mandators = new List<MandatorInfo>();
                foreach (XmlNode n in mandatorInfos.ChildNodes)
                {
                    XmlAttribute name = (XmlAttribute)n.Attributes.GetNamedItem("Name");
                    XmlAttribute type = (XmlAttribute)n.Attributes.GetNamedItem("Type");
                    XmlAttribute version = (XmlAttribute)n.Attributes.GetNamedItem("Version");

                    mandators.Add(new MandatorInfo(name.Value, type.Value, version.Value));
                }
                return mandators.ToArray();
            }
        }

        public MACAddress[] MACAddresses
        {
            get
            {
                // This is the only list getter that accepts a missing container, returning an
                // empty array. Every child is read by its Address attribute, whatever the child's
                // name.
                XmlNode macAddresses = this.xmlDoc.SelectSingleNode("ApplicationInfo/MACAddresses");

                List<MACAddress> macList = new List<MACAddress>();
                if (macAddresses == null)
                    return macList.ToArray();

                foreach (XmlNode n in macAddresses.ChildNodes)
                {
                    XmlAttribute addr = (XmlAttribute)n.Attributes.GetNamedItem("Address");

                    macList.Add(new MACAddress(addr.Value));
                }
                return macList.ToArray();
            }
        }
        private string GetApplicationInfo(string attributeName)
        {
            // Returns null for a missing attribute but an empty string for one written with a null
            // or empty value. Callers that test with IsNullOrEmpty treat both cases alike.
            XmlNode app = this.xmlDoc.SelectSingleNode("ApplicationInfo");
            XmlAttribute attrib = (XmlAttribute)app.Attributes.GetNamedItem(attributeName);
            
            if (attrib != null)
                return attrib.Value;

            return null;
        }
        public ModuleInfo[] ModuleInfos
        {
            get
            {
                // Each child needs Name and Version attributes; AddModuleInfo always writes both.
                XmlNode moduleInfos = this.xmlDoc.SelectSingleNode("ApplicationInfo/ModuleInfos");

                List<ModuleInfo> modules = new List<ModuleInfo>();
                foreach (XmlNode n in moduleInfos.ChildNodes)
                {
                    XmlAttribute name = (XmlAttribute)n.Attributes.GetNamedItem("Name");
                    XmlAttribute version = (XmlAttribute)n.Attributes.GetNamedItem("Version");

                    modules.Add(new ModuleInfo(name.Value, version.Value));
                }
                return modules.ToArray();
            }
        }

        /// <summary>
        /// Adds the attribute to the root. XmlAttributeCollection.Append replaces an attribute of
        /// the same name, so each key holds at most one value and a later call overwrites an
        /// earlier one. Null is written as an empty string.
        /// </summary>
        private void SetApplicationInfo(string attributeName, string value)
        {
            if (this.xmlDoc == null) throw new ArgumentNullException("xmlDoc");
            
            XmlNode app = this.xmlDoc.SelectSingleNode("ApplicationInfo");

            XmlAttribute attrib = this.xmlDoc.CreateAttribute(attributeName);

            if (!String.IsNullOrEmpty(value))
                attrib.Value = value;
            else
                attrib.Value = String.Empty;

            app.Attributes.Append(attrib);
        }
        /// <summary>
        /// Null is written as an empty string, which the matching readers return as null.
        /// </summary>
        private void SetIntAppInfo(String attributeName, int? value)
        {
            SetApplicationInfo(attributeName, value.HasValue ? value.Value.ToString() : String.Empty);
        }
        /// <summary>
        /// Overload for long values. SetProductId resolves to it because its argument is long?.
        /// </summary>
        private void SetIntAppInfo(String attributeName, long? value)
        {
            SetApplicationInfo(attributeName, value.HasValue ? value.Value.ToString() : String.Empty);
        }

        public void SetPatchState(int? patchState)
        {
            SetIntAppInfo("PatchState", patchState);
        }
        public void SetSoftwareProduct(int? softwareProduct)
        {
            SetIntAppInfo("SoftwareProduct", softwareProduct);
        }
        public void SetProductId(long? productId)
        {
            SetIntAppInfo("ProductCode", productId);
        }
		public void SetDatabaseEngine(String dbengine)
		{
			SetApplicationInfo("DatabaseEngine", dbengine);
		}
		public void SetDriveType(String drivetype)
		{
			SetApplicationInfo("DriveType", drivetype);
		}
		public void SetLicense(int? license)
		{
			SetIntAppInfo("Licensetype", license);
		}
		public void SetLicenseKey(string lizenzkey)
		{
			SetApplicationInfo("LicenseKey", lizenzkey);
		}
		public void SetGUID(string guid)
		{
			SetApplicationInfo("GUID", guid);
		}
        public void SetMandatorName(string mandatorName)
        {
            if (this.xmlDoc == null) throw new ArgumentNullException("xmlDoc");

            // Writes onto UserInfo, not the root, so the MandatorName getter finds this value
            // first. It needs the UserInfo element, which the default constructor creates.
            XmlNode userInfo = this.xmlDoc.SelectSingleNode("ApplicationInfo/UserInfo");

            XmlAttribute attrib = this.xmlDoc.CreateAttribute("MandatorName");
            attrib.Value = String.IsNullOrEmpty(mandatorName) ? "" : mandatorName;

            userInfo.Attributes.Append(attrib);
        }
        /// <summary>
        /// Follows the same steps as SetApplicationInfo written out inline: null becomes an empty
        /// string, and a repeated call replaces the value. SetRootDataPath and SetLanguage work the
        /// same way.
        /// </summary>
        public void SetBaseDataPath(string baseDataPath)
        {
            if (this.xmlDoc == null) throw new ArgumentNullException("xmlDoc");

            XmlNode app = this.xmlDoc.SelectSingleNode("ApplicationInfo");

            XmlAttribute attrib = this.xmlDoc.CreateAttribute("BaseDataPath");
            attrib.Value = String.IsNullOrEmpty(baseDataPath) ? "" : baseDataPath;

            app.Attributes.Append(attrib);
        }
        public void SetRootDataPath(string rootDataPath)
        {
            if (this.xmlDoc == null) throw new ArgumentNullException("xmlDoc");

            XmlNode app = this.xmlDoc.SelectSingleNode("ApplicationInfo");

            XmlAttribute attrib = this.xmlDoc.CreateAttribute("RootDataPath");
            attrib.Value = String.IsNullOrEmpty(rootDataPath) ? "" : rootDataPath;

            app.Attributes.Append(attrib);
        }
        public void SetLanguage(string language)
        {
            if (this.xmlDoc == null) throw new ArgumentNullException("xmlDoc");

            XmlNode app = this.xmlDoc.SelectSingleNode("ApplicationInfo");

            XmlAttribute attrib = this.xmlDoc.CreateAttribute("Language");
            attrib.Value = String.IsNullOrEmpty(language) ? "" : language;

            app.Attributes.Append(attrib);
        }
        /// <summary>
        /// Queries the WMI class Win32_NetworkAdapterConfiguration. An adapter's MAC is recorded
        /// only when it has a MAC, has a WINS primary server value and is IP-enabled. The empty
        /// catch drops every error, keeping whatever entries were added before it.
        /// </summary>
        private void CollectMACAddresses()
        {
            try
            {
                ManagementClass mgmtNetAdap = new ManagementClass("Win32_NetworkAdapterConfiguration");
                ManagementObjectCollection mgmtNetInstances = mgmtNetAdap.GetInstances();
                if (mgmtNetInstances != null)
                {
                    foreach (ManagementObject mgmtInst in mgmtNetInstances)
                    {
                        if ((mgmtInst["MacAddress"] != null) && (mgmtInst["WINSPrimaryServer"] != null) && ((bool)mgmtInst["IPEnabled"]))
                        {
                            SetMACAddress(mgmtInst["MacAddress"].ToString());
                        }
                    }
                }
            }
            catch {};

        }
        /// <summary>
        /// Appends one child per call with no duplicate check, so an address reported by two
        /// adapters is stored twice. The MACAddresses getter reads children by their Address
        /// attribute only.
        /// </summary>
        private void SetMACAddress(string macAddress)
        {
            if (this.xmlDoc == null) throw new ArgumentNullException("xmlDoc");

            XmlNode macAddresses = this.xmlDoc.SelectSingleNode("ApplicationInfo/MACAddresses");

            XmlNode macAddressesChild = this.xmlDoc.CreateElement("MACAddresses");
            macAddresses.AppendChild(macAddressesChild);
            XmlAttribute attrib = this.xmlDoc.CreateAttribute("Address");
            attrib.Value = macAddress;

            macAddressesChild.Attributes.Append(attrib);
        }
        /// <summary>
        /// DriveInfo uses the drive root of the executable's path. If it throws, for example on a
        /// UNC path, the exception is dropped and DriveType stays unset, so the getter returns null
        /// unless SetDriveType(string) was called.
        /// </summary>
        private void SetDriveType()
        {
            try
            {
                // Get drive type
                DriveInfo driveInfo = new DriveInfo(System.Windows.Forms.Application.ExecutablePath);
                // Stores the enum name, e.g. Fixed or Network, rather than its number.
                string driveType = driveInfo.DriveType.ToString();
                this.SetApplicationInfo("DriveType", driveType);
            }
            catch{};
        }
		public void AddContractInfo(string number, string techbankname, string connectiontypename)
		{
			// A null or empty number is rejected. The other values default to empty strings, so
			// the ContractInfos getter always finds all three attributes. Entries are appended in
			// call order, duplicates included.
			if (String.IsNullOrEmpty(number)) throw new ArgumentOutOfRangeException("number");
			if (this.xmlDoc == null) throw new ArgumentNullException("xmlDoc");

			XmlNode contractInfos = this.xmlDoc.SelectSingleNode("ApplicationInfo/ContractInfos");

			XmlNode contractInfosChild = this.xmlDoc.CreateElement("ContractInfo");
			contractInfos.AppendChild(contractInfosChild);

			XmlAttribute attrib = this.xmlDoc.CreateAttribute("Number");
			attrib.Value = number;
			contractInfosChild.Attributes.Append(attrib);

			XmlAttribute attrib1 = this.xmlDoc.CreateAttribute("TechBankName");
			attrib1.Value = String.IsNullOrEmpty(techbankname) ? "" : techbankname;
			contractInfosChild.Attributes.Append(attrib1);

			XmlAttribute attrib2 = this.xmlDoc.CreateAttribute("ConnectionTypeName");
			attrib2.Value = String.IsNullOrEmpty(connectiontypename) ? "" : connectiontypename;
			contractInfosChild.Attributes.Append(attrib2);
		}
        public void AddModuleInfo(string name, string version)
        {
            // Follows the same rule for modules: the name is required, a null version is stored as
            // empty, and order and duplicates are kept.
            if (String.IsNullOrEmpty(name)) throw new ArgumentOutOfRangeException("name");
            if (this.xmlDoc == null) throw new ArgumentNullException("xmlDoc");

            XmlNode moduleInfos = this.xmlDoc.SelectSingleNode("ApplicationInfo/ModuleInfos");

            XmlNode moduleInfosChild = this.xmlDoc.CreateElement("ModuleInfo");
            moduleInfos.AppendChild(moduleInfosChild);
            XmlAttribute attrib = this.xmlDoc.CreateAttribute("Name");
            attrib.Value = name;

            moduleInfosChild.Attributes.Append(attrib);

            XmlAttribute attrib1 = this.xmlDoc.CreateAttribute("Version");
            attrib1.Value = String.IsNullOrEmpty(version) ? "" : version;

            moduleInfosChild.Attributes.Append(attrib1);
        }
        public void AddMandatorInfo(string name, string type, string version)
        {
            // The name is required. Type and Version default to empty strings, matching what the
            // MandatorInfos getter reads into MandatorInfo.
            if (String.IsNullOrEmpty(name)) throw new ArgumentOutOfRangeException("name");
            if (this.xmlDoc == null) throw new ArgumentNullException("xmlDoc");

            XmlNode mandatorInfos = this.xmlDoc.SelectSingleNode("ApplicationInfo/MandatorInfos");

            XmlNode mandatorInfosChild = this.xmlDoc.CreateElement("MandatorInfo");
            mandatorInfos.AppendChild(mandatorInfosChild);
            XmlAttribute attrib = this.xmlDoc.CreateAttribute("Name");
            attrib.Value = name;

            mandatorInfosChild.Attributes.Append(attrib);

            XmlAttribute attrib1 = this.xmlDoc.CreateAttribute("Type");
            attrib1.Value = String.IsNullOrEmpty(type) ? "" : type;

            mandatorInfosChild.Attributes.Append(attrib1);

            XmlAttribute attrib2 = this.xmlDoc.CreateAttribute("Version");
            attrib2.Value = String.IsNullOrEmpty(version) ? "" : version;

            mandatorInfosChild.Attributes.Append(attrib2);
        }
        /// <summary>
        /// A read-only snapshot built by the ModuleInfos getter. Later changes to the XML don't
        /// affect instances already returned.
        /// </summary>
        public class ModuleInfo
        {
            string name = String.Empty;
            string version = String.Empty;
            public ModuleInfo(string name, string version)
            {
                this.name = name;
                this.version = version;
            }
            public string Name
            {
                get { return this.name; }
            }
            public string Version
            {
                get { return this.version; }
            }
        }
        /// <summary>
        /// A snapshot built by the ContractInfos getter from the Number, TechBankName and
        /// ConnectionTypeName attributes, in that order.
        /// </summary>
        public class ContractInfo
        {
            string contractNumber = String.Empty;
            string bankTechnicalName = String.Empty;
            string connectionTypeName = String.Empty;

            public ContractInfo(string contractNumber, string bankTechnicalName, string connectionTypeName)
            {
                this.contractNumber = contractNumber;
                this.bankTechnicalName = bankTechnicalName;
                this.connectionTypeName = connectionTypeName;
            }

            public string ContractNumber
            {
                get { return this.contractNumber; }
            }

            public string BankTechnicalName
            {
                get { return this.bankTechnicalName; }
            }

            public string ConnectionTypeName
            {
                get { return this.connectionTypeName; }
            }
        }
        /// <summary>
        /// A snapshot built by the MandatorInfos getter from the Name, Type and Version attributes.
        /// </summary>
        public class MandatorInfo
        {
            string mandatorName = String.Empty;
            string databaseType = String.Empty;
            string databaseVersion = String.Empty;

            public MandatorInfo(string mandatorName, string databaseType, string databaseVersion)
            {
                this.mandatorName = mandatorName;
                this.databaseType = databaseType;
                this.databaseVersion = databaseVersion;
            }

            public string MandatorName
            {
                get { return this.mandatorName; }
            }

            public string DatabaseType
            {
                get { return this.databaseType; }
            }

            public string DatabaseVersion
            {
                get { return this.databaseVersion; }
            }
        }
        public class MACAddress
        {
            string macAddress = String.Empty;

            public MACAddress(string macAddress)
            {
                this.macAddress = macAddress;
            }

            public string MacAddress
            {
                get { return this.macAddress; }
            }
        }

        /// <summary>
        /// Members are separate bits starting at 0x04, so they can be combined. None is not zero,
        /// so a value of 0 has no name. The aliases reuse the Updates and SystemNews values, so
        /// ToString of 0x20 returns one of the shared names.
        /// </summary>
        [Flags]
        public enum InfoType
        {
            None = 0x04,
            Unknown = 0x08,
            Updates = 0x10,
            SystemNews = 0x20,

            // The names other callers use for these requests.
            NEWS = SystemNews,
            UpdateAvailable = Updates,
            Information = SystemNews,

            // Requests the callers make that the values above do not mean; their numbers are in no file of this tree.
            NewestVersion = 0x40,
            Fallback = 0x80,
            FinancialLibraries = 0x100,
            ApplicationAccDataOnline = 0x200,
            Database = 0x400,
            AddInProposal = 0x800,
            PATCH_IMMEDIATELY = 0x1000
        }
    }

    /// <summary>
    /// Reads and writes news under the News tag through TextContent.
    /// </summary>
    public class SystemNews : TextContent
    {
        private const string NewsNodeTag = "News";

        public SystemNews(XmlNode newsParent)
            : base(newsParent, NewsNodeTag) { }

        public SystemNews(string contentType, XmlElement newsContent)
            : base(contentType, newsContent, NewsNodeTag) { }
    }

    /// <summary>
    /// Holds information about the application's license received from SELLAZAUpdateServer.
    /// </summary>
    public class LicenseInfo
    {
        /// <summary>
        /// Both GetDateTime and ToXmlDocument use this pattern, so a written date parses back. It
        /// has no seconds, which matches TruncToMinute.
        /// </summary>
        private const string DateTimePattern = "dd.MM.yyyy HH:mm";

        /// <summary>
        /// Dates pass through TruncToMinute so they match what parsing ToXmlDocument's output would
        /// give. All other values, including nulls, are stored as given.
        /// </summary>
        public LicenseInfo(string licenseKey, string license, string product, string version, LicenseStatus status, DateTime? blockDate, DateTime? preBlockDate, String blockMessage, String preBlockMessage, DateTime? maintenanceEnd, MaintenanceEndMsg maintEndMsg, Version maxVersion)
        {
            this.LicenseKey = licenseKey;
            this.License = license;
            this.Product = product;
            this.Version = version;
            this.Status = status;
            this.BlockDate = this.TruncToMinute(blockDate);
            this.PreBlockDate = this.TruncToMinute(preBlockDate);
            this.BlockMessage = blockMessage;
            this.PreBlockMessage = preBlockMessage;
			this.MaintenanceEnd = this.TruncToMinute(maintenanceEnd);
			this.MaintenanceEndMessage = maintEndMsg;
            this.MaxVersion = maxVersion;
        }

        /// <summary>
        /// A null document leaves every property at its default: null for references and nullables,
        /// and default(LicenseStatus) for Status. A non-null document needs a root element.
        /// </summary>
        public LicenseInfo(XmlDocument xmlDoc)
        {
            if (xmlDoc != null)
            {
                this.LicenseKey = this.GetString("LicenseKey", xmlDoc);
                this.Product = this.GetString("Product", xmlDoc);
                this.Version = this.GetString("Version", xmlDoc);
				this.License = this.GetString("License", xmlDoc);
                LicenseStatus stat = LicenseStatus.Unknown;
				int? heapStat = this.GetInteger("Status", xmlDoc);
				if (heapStat.HasValue)
                {
					// Only numbers that LicenseStatus defines are accepted. Any other number, or a
					// missing or non-numeric Status, keeps Unknown.
					if (Enum.IsDefined(typeof(LicenseStatus), heapStat))
                        stat = (LicenseStatus)heapStat.Value;
                }
                this.Status = stat;
                // BlockDate is read before both messages because they put it in place of the
                // [BlockDate] placeholder. It appears in local time as a short date in the current
                // culture.
                this.BlockDate = this.GetDateTime("BlockDate", xmlDoc);
                // The XML name ShowPreBlockMessageAfter maps to PreBlockDate, the same pairing
                // ToXmlDocument writes.
                this.PreBlockDate = this.GetDateTime("ShowPreBlockMessageAfter", xmlDoc);
                this.PreBlockMessage = this.GetString("PreBlockMessage", xmlDoc);
                if (this.PreBlockMessage != null && this.BlockDate != null)
                    this.PreBlockMessage = PreBlockMessage.Replace("[BlockDate]", BlockDate.Value.ToLocalTime().ToShortDateString());

                this.BlockMessage = this.GetString("BlockMessage", xmlDoc);
				if (this.BlockMessage != null && this.BlockDate != null)
					this.BlockMessage = BlockMessage.Replace("[BlockDate]", BlockDate.Value.ToLocalTime().ToShortDateString());

				this.MaintenanceEnd = this.GetDateTime("MaintenanceEnd", xmlDoc);

                string maxVersionStr = this.GetString("MaxVersion", xmlDoc);
                // new Version throws on a malformed string such as "abc", which fails the whole
                // constructor. "5.2" gives a Version of 5.2.
                this.MaxVersion = (!String.IsNullOrEmpty(maxVersionStr)) ? new Version(maxVersionStr) : null;

                // read formatted maintenance message
                MaintenanceEndMessage = new MaintenanceEndMsg(xmlDoc.DocumentElement);
            }
        }

        /// <summary>
        /// Converts to UTC, then drops seconds and smaller parts. Example: a Local time of 14:37:52
        /// in a zone at UTC+1 becomes 13:37:00 UTC. ToUniversalTime treats a value of Unspecified
        /// kind as local.
        /// </summary>
        private DateTime? TruncToMinute(DateTime? propDate)
        {
            DateTime? truncated = propDate;
            if (propDate.HasValue)
            {
                DateTime utc = propDate.Value.ToUniversalTime();
                truncated = new DateTime(utc.Year, utc.Month, utc.Day, utc.Hour, utc.Minute, 0, DateTimeKind.Utc);
            }
            return truncated;
        }

        /// <summary>
        /// Setters are private, so after construction the values change only through the
        /// constructors.
        /// </summary>
        public string LicenseKey { get; private set; }
        public string Product { get; private set; }
        public string Version { get; private set; }
        public Version MaxVersion { get; private set; }
		public string License { get; private set; }
        public LicenseStatus Status { get; private set; }
        public DateTime? BlockDate { get; private set; }
        public DateTime? PreBlockDate { get; private set; }
        public String PreBlockMessage { get; private set; }
        public String BlockMessage { get; private set; }
		public DateTime? MaintenanceEnd { get; private set; }
		public MaintenanceEndMsg MaintenanceEndMessage { get; private set; }

        /// <summary>
        /// Writes each property as a root attribute under the names the XmlDocument constructor
        /// reads, plus XmlVersion. Dates are formatted as stored, which after either constructor is
        /// UTC, and GetDateTime reads them back assuming UTC.
        /// </summary>
        public XmlDocument ToXmlDocument()
        {
            XmlDocument xmlDoc = new XmlDocument();

            xmlDoc.AppendChild(xmlDoc.CreateElement("LicenseInfo"));
            XmlElement root = xmlDoc.DocumentElement;
            CreateAttribut("XmlVersion", "1.0", xmlDoc, root);
            CreateAttribut("LicenseKey", this.LicenseKey, xmlDoc, root);
            CreateAttribut("Product", this.Product, xmlDoc, root);
            CreateAttribut("Version", this.Version, xmlDoc, root);
            CreateAttribut("License", this.License, xmlDoc, root);
            // Status is written as its number, which the constructor's IsDefined check accepts
            // when read back.
            CreateAttribut("Status", Convert.ToString((int)this.Status), xmlDoc, root);
            CreateAttribut("BlockDate", this.BlockDate.HasValue ? BlockDate.Value.ToString(DateTimePattern) : null, xmlDoc, root);
            CreateAttribut("ShowPreBlockMessageAfter", this.PreBlockDate.HasValue ? PreBlockDate.Value.ToString(DateTimePattern) : null, xmlDoc, root);
            CreateAttribut("PreBlockMessage", this.PreBlockMessage, xmlDoc, root);
            CreateAttribut("BlockMessage", this.BlockMessage, xmlDoc, root);
            CreateAttribut("MaintenanceEnd", this.MaintenanceEnd.HasValue ? this.MaintenanceEnd.Value.ToString(DateTimePattern) : null, xmlDoc, root);
            CreateAttribut("MaxVersion", (this.MaxVersion != null) ? this.MaxVersion.ToString() : null, xmlDoc, root);

            // The maintenance message is nested as a MaintEndMsg child of the root, which is where
            // the XmlDocument constructor looks for it.
            if (this.MaintenanceEndMessage != null) {
                XmlDocument maintmsg = this.MaintenanceEndMessage.ToXmlDocument();
                if (maintmsg != null && maintmsg.DocumentElement != null) {
                    root.AppendChild(xmlDoc.ImportNode(maintmsg.DocumentElement, true));
                }
            }

            return xmlDoc;
        }

        /// <summary>
        /// Appends one attribute. The names passed by ToXmlDocument are all different, so none
        /// replaces another.
        /// </summary>
        private void CreateAttribut(string attrName, string value, XmlDocument xmlDoc, XmlElement element)
        {
            XmlAttribute attrib = xmlDoc.CreateAttribute(attrName);
            attrib.Value = value;
            element.Attributes.Append(attrib);
        }

        /// <summary>
        /// Reads only root attributes, and a document without a root element throws here. A missing
        /// attribute gives null.
        /// </summary>
        private string GetString(string attributeName, XmlDocument xmlDoc)
        {
            XmlNode attrNode = xmlDoc.DocumentElement.Attributes.GetNamedItem(attributeName);
            if (attrNode == null)
                return null;
            return attrNode.Value;
        }

        /// <summary>
        /// Returns null for a missing value or one that isn't an Int32. For example, "2" gives 2
        /// and "two" gives null.
        /// </summary>
        private int? GetInteger(string attributeName, XmlDocument xmlDoc)
        {
            XmlNode attrNode = xmlDoc.DocumentElement.Attributes.GetNamedItem(attributeName);
            int intValue;
            if (attrNode != null && Int32.TryParse(attrNode.Value, out intValue))
            {
                return intValue;
            }
            return null;
        }

        /// <summary>
        /// Parses exactly the dd.MM.yyyy HH:mm shape. The null provider means the current culture
        /// applies. The text is taken as UTC and returned with Kind Utc. Any other shape, including
        /// one with seconds, gives null.
        /// </summary>
        private DateTime? GetDateTime(string attributeName, XmlDocument xmlDoc)
        {
            XmlNode attrNode = xmlDoc.DocumentElement.Attributes.GetNamedItem(attributeName);
            DateTime dateTime;
            if (attrNode != null && DateTime.TryParseExact(attrNode.Value, DateTimePattern, null, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out dateTime))
            {
                return dateTime;
            }
            return null;
        }
    }
}
