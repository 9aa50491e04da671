/*
 * Wraps one session row and derives from it what an EBICS request needs besides the envelope. This
 * includes a transfer type fixed in the constructor from AdminOrderType, log text, and the
 * order-specific parameter element written into a caller's XmlWriter. BTD, BTU and HAC parameters
 * come from session columns and the loaded date range. HVD, HVE, HVS and HVT parameters come from
 * a job parameter XML string whose elements carry a value attribute. The class also computes the
 * Base64 SHA-256 value for the payload, which is a filtered file, a single blank for SPR, or HCS
 * key data that must first be supplied with SetHcsPubKeyOrderDataB64. LoadDateRange must run
 * before parameters are written for a date range to appear.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Xml;

namespace NorviVo
{
	internal class ClassEbicsOrderParams
	{
		/// <summary>
		/// Typed nullable columns are always checked with their Is...Null method before being read,
		/// because reading a null typed column throws.
		/// </summary>
		private DataSetEbicsClient.EbicsServerIndividualSessionInfoRow session;
		private string uploadFilename;
		/// <summary>
		/// Stays null until SetHcsPubKeyOrderDataB64 is called; GetHashOfHcsDataB64 throws while it
		/// is null or blank.
		/// </summary>
		private string hcsPubKeyOrderDataB64;

		/// <summary>
		/// Set only by LoadDateRange when both dates are non-blank; it gates the DateRange element.
		/// </summary>
		private bool isHistoric;

		/// <summary>
		/// A null AdminOrderType means NotEbicsV3, BTU, BTD and HTD get their own values, and any
		/// other code, including an empty string, maps to AdminOrderType.
		/// </summary>
		public ClassEbicsOrderParams(DataSetEbicsClient.EbicsServerIndividualSessionInfoRow session, string uploadFilename)
		{
			this.session = session;
			this.uploadFilename = uploadFilename;

			if (session.IsAdminOrderTypeNull())
			{
				transferType = TransferType.NotEbicsV3;
				return;
			}

			switch (session.AdminOrderType)
			{
				case "BTU":
					transferType = TransferType.BTU;
					return;
				case "BTD":
					transferType = TransferType.BTD;
					return;
				case "HTD":
					transferType = TransferType.HTD;
					return;
				default:
					transferType = TransferType.AdminOrderType;
					return;
			}
		}

		/// <summary>
		/// Every constructor path assigns this field, so unknown is only its starting value.
		/// </summary>
		private TransferType transferType = TransferType.unknown;
		public enum TransferType
		{
			AdminOrderType = 0,
			BTD,
			BTU,
			HTD,
			NotEbicsV3,
			unknown
		}

		internal TransferType GetTransferType()
		{
			return transferType;
		}

		/// <summary>
		/// AdminOrderType, ServiceName and Scope always appear (empty when null); the rest appear
		/// only when non-blank. Only MsgNameFormat has no trailing delimiter, so with delimiter ";
		/// " and just the first three set, the text ends in "; ".
		/// </summary>
		internal string GetOrderParams4Log(string delimiter)
		{
			string retVal = "AdminOrderType: '" + GetAdminOrderType() + "'" + delimiter;
			retVal += "ServiceName: '" + GetServiceName() + "'" + delimiter;
			retVal += "Scope: '" + GetScope() + "'" + delimiter;
			if (!IsServiceOptionNullOrEmpty())
			{
				retVal += "ServiceOption: '" + GetServiceOption() + "'" + delimiter;
			}
			if (!IsContainerTypeNullOrEmpty())
			{
				retVal += "ContainerType: '" + GetContainerType() + "'" + delimiter;
			}
			if (!IsMsgNameNullOrEmpty())
			{
				retVal += "MsgName: '" + GetMsgName() + "'" + delimiter;
			}
			if (!IsMsgNameVariantNullOrEmpty())
			{
				retVal += "MsgNameVariant: '" + GetMsgNameVariant() + "'" + delimiter;
			}
			if (!IsMsgNameVersionNullOrEmpty())
			{
				retVal += "MsgNameVersion: '" + GetMsgNameVersion() + "'" + delimiter;
			}
			if (!IsMsgNameFormatNullOrEmpty())
			{
				retVal += "MsgNameFormat: '" + GetMsgNameFormat() + "'";
			}
			return retVal;
		}

		/// <summary>
		/// This and the Get/Is pairs below share one rule: Get returns an empty string for a null
		/// column, and Is...NullOrEmpty treats null, empty and whitespace alike.
		/// </summary>
		internal string GetAdminOrderType()
		{
			if (session.IsAdminOrderTypeNull())
			{
				return string.Empty;
			}
			return session.AdminOrderType;
		}

		private bool IsAdminOrderTypeNullOrEmpty()
		{
			if (session.IsAdminOrderTypeNull())
			{
				return true;
			}
			return string.IsNullOrWhiteSpace(session.AdminOrderType);
		}

		private string GetServiceName()
		{
			if (session.IsServiceNameNull())
			{
				return string.Empty;
			}
			return session.ServiceName;
		}

		private bool IsServiceNameNullOrEmpty()
		{
			if (session.IsServiceNameNull())
			{
				return true;
			}
			return string.IsNullOrWhiteSpace(session.ServiceName);
		}

		private string GetScope()
		{
			if (session.IsScopeNull())
			{
				return string.Empty;
			}
			return session.Scope;
		}

		private bool IsScopeNullOrEmpty()
		{
			if (session.IsScopeNull())
			{
				return true;
			}
			return string.IsNullOrWhiteSpace(session.Scope);
		}

		private string GetServiceOption()
		{
			if (session.IsServiceOptionNull())
			{
				return string.Empty;
			}
			return session.ServiceOption;
		}

		private bool IsServiceOptionNullOrEmpty()
		{
			if (session.IsServiceOptionNull())
			{
				return true;
			}
			return string.IsNullOrWhiteSpace(session.ServiceOption);
		}

		private string GetContainerType()
		{
			if (session.IsContainerTypeNull())
			{
				return string.Empty;
			}
			return session.ContainerType;
		}

		private bool IsContainerTypeNullOrEmpty()
		{
			if (session.IsContainerTypeNull())
			{
				return true;
			}
			return string.IsNullOrWhiteSpace(session.ContainerType);
		}

		private string GetMsgName()
		{
			if (session.IsMsgNameNull())
			{
				return string.Empty;
			}
			return session.MsgName;
		}

		private bool IsMsgNameNullOrEmpty()
		{
			if (session.IsMsgNameNull())
			{
				return true;
			}
			return string.IsNullOrWhiteSpace(session.MsgName);
		}

		private string GetMsgNameVariant()
		{
			if (session.IsMsgNameVariantNull())
			{
				return string.Empty;
			}
			return session.MsgNameVariant;
		}

		private bool IsMsgNameVariantNullOrEmpty()
		{
			if (session.IsMsgNameVariantNull())
			{
				return true;
			}
			return string.IsNullOrWhiteSpace(session.MsgNameVariant);
		}

		private string GetMsgNameVersion()
		{
			if (session.IsMsgNameVersionNull())
			{
				return string.Empty;
			}
			return session.MsgNameVersion;
		}

		private bool IsMsgNameVersionNullOrEmpty()
		{
			if (session.IsMsgNameVersionNull())
			{
				return true;
			}
			return string.IsNullOrWhiteSpace(session.MsgNameVersion);
		}

		private string GetMsgNameFormat()
		{
			if (session.IsMsgNameFormatNull())
			{
				return string.Empty;
			}
			return session.MsgNameFormat;
		}

		private bool IsMsgNameFormatNullOrEmpty()
		{
			if (session.IsMsgNameFormatNull())
			{
				return true;
			}
			return string.IsNullOrWhiteSpace(session.MsgNameFormat);
		}

		/// <summary>
		/// Uses the full uploadFilename path, unlike the BTU fileName attribute, which keeps only
		/// the name part.
		/// </summary>
		internal string GetStartTransferLogEntry()
		{
			return string.Format("Start transfer of type {0} with AdminOrderType '{1}' for '{2}' (source/target: '{3}')", GetTransferDirection(), GetAdminOrderType(), GetSessionName(), uploadFilename);
		}

		/// <summary>
		/// Takes the first non-blank name in the order E, G, F, I; if all are blank, the row Id is
		/// reported instead.
		/// </summary>
		private object GetSessionName()
		{
			if (!session.IsNameENull() && !string.IsNullOrWhiteSpace(session.NameE)) { return session.NameE; }
			if (!session.IsNameGNull() && !string.IsNullOrWhiteSpace(session.NameG)) { return session.NameG; }
			if (!session.IsNameFNull() && !string.IsNullOrWhiteSpace(session.NameF)) { return session.NameF; }
			if (!session.IsNameINull() && !string.IsNullOrWhiteSpace(session.NameI)) { return session.NameI; }
			return "Unknown session name (Id: " + session.Id + ")";
		}

		internal string GetXLoadType()
		{
			return session.XLoadType;
		}

		/// <summary>
		/// Maps the one-letter XLoadType code to log text; other codes are echoed, e.g. "X" gives
		/// Unknown 'X'.
		/// </summary>
		private string GetTransferDirection()
		{
			if (session.IsXLoadTypeNull()) { return "Unknown (NULL)"; }

			switch (session.XLoadType)
			{
				case "D": return "Download";
				case "U": return "Upload";
				case "H": return "Admin";
				case "E": return "EDS/VEU";
				default: return "Unknown '" + session.XLoadType + "'";
			}
		}

		/// <summary>
		/// True for exactly six admin order types; any other code, or a null column, gives false.
		/// </summary>
		internal bool IsUploadWithoutFile()
		{
			if (session == null || session.IsAdminOrderTypeNull()) {
				return false; }
			switch (session.AdminOrderType)
			{
				case "HCA":
				case "HCS":
				case "HVE":
				case "HVS":
				case "PUB":
				case "SPR":
					return true;
				default:
					return false;
			}
		}

		/// <summary>
		/// Lists the nine codes WriteOrderParams dispatches on; codes such as HTD or HCS get no
		/// parameter element.
		/// </summary>
		internal bool HasOrderParams()
		{
			if (session == null || session.IsAdminOrderTypeNull()) {
				return false; }
			switch (session.AdminOrderType)
			{
				case "BTD":
				case "BTU":
				case "HVD":
				case "HVE":
				case "HVS":
				case "HVT":
				case "HVU":
				case "HVZ":
                case "HAC":
                    return true;
				default:
					return false;
			}
		}

		/// <summary>
		/// Writes nothing unless HasOrderParams is true; otherwise it adds one element named after
		/// the code as a child of whatever element the writer currently has open, and closes
		/// everything it opens.
		/// </summary>
		internal void WriteOrderParams(ref XmlWriter writer, string jobParameter)
		{
			if (!HasOrderParams())
			{
				return;
			}
			switch (session.AdminOrderType)
			{
				case "BTD": GetBtdOrderParams(ref writer); break;
				case "BTU": GetBtuOrderParams(ref writer, jobParameter); break;
				case "HVD": GetHvdOrderParams(ref writer, jobParameter); break;
				case "HVE": GetHveOrderParams(ref writer, jobParameter); break;
				case "HVS": GetHvsOrderParams(ref writer, jobParameter); break;
				case "HVT": GetHvtOrderParams(ref writer, jobParameter); break;
				case "HVU": GetHvuOrderParams(ref writer); break;
				case "HVZ": GetHvzOrderParams(ref writer); break;
				case "HAC": GetStandardOrderParams(ref writer); break;
				default: break;
			}
		}

		/// <summary>
		/// Must receive Base64 text before GetFileHashValueB64 runs for HCS; otherwise hashing
		/// throws.
		/// </summary>
		internal void SetHcsPubKeyOrderDataB64(string hcsPubKeyOrderDataB64)
		{
			this.hcsPubKeyOrderDataB64 = hcsPubKeyOrderDataB64;
		}

		internal string GetHcsPubKeyOrderDataB64()
		{
			return hcsPubKeyOrderDataB64;
		}

		/// <summary>
		/// HVD, HVE and HVS share one body built from jobParameter; only the wrapper element name
		/// differs.
		/// </summary>
		private void GetHvdOrderParams(ref XmlWriter writer, string jobParameter)
		{
			writer.WriteStartElement("HVDOrderParams");
			WriteBtfOrderParam(ref writer, jobParameter);
			writer.WriteEndElement();
		}

		private void GetHveOrderParams(ref XmlWriter writer, string jobParameter)
		{
			writer.WriteStartElement("HVEOrderParams");
			WriteBtfOrderParam(ref writer, jobParameter);
			writer.WriteEndElement();
		}

		private void GetHvsOrderParams(ref XmlWriter writer, string jobParameter)
		{
			writer.WriteStartElement("HVSOrderParams");
			WriteBtfOrderParam(ref writer, jobParameter);
			writer.WriteEndElement();
		}

		/// <summary>
		/// The children come out in the order PartnerID, Service, OrderID, OrderFlags, since the
		/// flags are written after the shared content.
		/// </summary>
		private void GetHvtOrderParams(ref XmlWriter writer, string jobParameter)
		{
			writer.WriteStartElement("HVTOrderParams");
			WriteBtfOrderParam(ref writer, jobParameter);
			WriteOrderParamsOrderFlags(ref writer, jobParameter);
			writer.WriteEndElement();
		}

		// HVU order type requires neither OrderParams nor Start-/End-Date.
		private void GetHvuOrderParams(ref XmlWriter writer)
		{
			writer.WriteElementString("HVUOrderParams", string.Empty);
		}

		// HVZ order type requires neither OrderParams nor Start-/End-Date.
		private void GetHvzOrderParams(ref XmlWriter writer)
		{
			writer.WriteElementString("HVZOrderParams", string.Empty);
		}

        /// <summary>
        /// Used for HAC; without a loaded date range the element is written with no children.
        /// </summary>
        private void GetStandardOrderParams(ref XmlWriter writer)
        {
            writer.WriteStartElement("StandardOrderParams");
            if (isHistoric)
            {
                GetDateRangeNode(ref writer);
            }
            writer.WriteEndElement();
        }

        /*
		BTD can get date range as StandardOrderParams or as BTDOrderParams.
		We get BTDOrderParams, because Ebisys supports them as well.
		*/
        private void GetBtdOrderParams(ref XmlWriter writer)
		{
			// Service comes before DateRange, and DateRange is added only when LoadDateRange
			// accepted both dates.
			writer.WriteStartElement("BTDOrderParams");
			GetServiceNodeOfBtf(ref writer);
			if (isHistoric)
			{
				GetDateRangeNode(ref writer);
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Both flags are fixed to true, so SignatureFlag with requestEDS="true" is always written.
		/// </summary>
		private void GetBtuOrderParams(ref XmlWriter writer, string jobParameter)
		{
			bool setSignFlag = true;
			bool setRequestEds = true;
			writer.WriteStartElement("BTUOrderParams");

			// Attributes must be written before any child element, or XmlWriter throws. Only the
			// name part is used, e.g. C:\out\pay.xml gives pay.xml.
			writer.WriteAttributeString("fileName", GetUploadFilename());

			GetServiceNodeOfBtf(ref writer);
			GetBtuSignatureFlagOfBtf(ref writer, setSignFlag, setRequestEds);
			writer.WriteEndElement();
		}

        /// <summary>
        /// Writes Start and End exactly as the strings given to LoadDateRange; no date format is
        /// checked here.
        /// </summary>
        private void GetDateRangeNode(ref XmlWriter writer)
        {
            if (isHistoric)
            {
                writer.WriteStartElement("DateRange");
                writer.WriteElementString("Start", historicDateRangeStart);
                writer.WriteElementString("End", historicDateRangeEnd);
                writer.WriteEndElement();
            }
        }

        /*
         * File structure of parameters is the same for all BTF (bank technical format) files.
         * So I created a general node writer to avoid duplicate code.
         */
        private void GetServiceNodeOfBtf(ref XmlWriter writer)
		{
			writer.WriteStartElement("Service");
			if (!session.IsServiceNameNull() && !string.IsNullOrWhiteSpace(session.ServiceName))
			{
				writer.WriteElementString("ServiceName", session.ServiceName);
			}
			if (!session.IsScopeNull() && !string.IsNullOrWhiteSpace(session.Scope))
			{
				writer.WriteElementString("Scope", session.Scope);
			}
			if (!session.IsServiceOptionNull() && !string.IsNullOrWhiteSpace(session.ServiceOption))
			{
				writer.WriteElementString("ServiceOption", session.ServiceOption);
			}
			if (!session.IsContainerTypeNull() && !string.IsNullOrWhiteSpace(session.ContainerType))
			{
				writer.WriteStartElement("Container");
				writer.WriteAttributeString("containerType", session.ContainerType);
				writer.WriteEndElement();
			}
            if (!session.IsMsgNameNull() && !string.IsNullOrWhiteSpace(session.MsgName))
            {
                writer.WriteStartElement("MsgName");
                if (!session.IsMsgNameVariantNull() && !string.IsNullOrWhiteSpace(session.MsgNameVariant))
                {
                    writer.WriteAttributeString("variant", session.MsgNameVariant);
                }
                if (!session.IsMsgNameVersionNull() && !string.IsNullOrWhiteSpace(session.MsgNameVersion))
                {
                    writer.WriteAttributeString("version", session.MsgNameVersion);
                }
                if (!session.IsMsgNameFormatNull() && !string.IsNullOrWhiteSpace(session.MsgNameFormat))
                {
                    writer.WriteAttributeString("format", session.MsgNameFormat);
                }
                // The attributes above must come before this text, because XmlWriter cannot add
                // attributes once content has started.
                writer.WriteString(session.MsgName);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
		}
	
		/// <summary>
		/// With setSignFlag false nothing is written; requestEDS is added only when setRequestEds
		/// is true.
		/// </summary>
		private void GetBtuSignatureFlagOfBtf(ref XmlWriter writer, bool setSignFlag, bool setRequestEds)
		{
			if (!setSignFlag) { return; }
			writer.WriteStartElement("SignatureFlag");
			if (setRequestEds)
			{
				writer.WriteAttributeString("requestEDS", "true"); // bool
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// SPR and HCS return early without touching any file; all other types need an existing
		/// uploadFilename. The file is read through ClassFilteredStream, given CR, LF and 0x1A,
		/// then hashed with SHA-256 and Base64-encoded, so the 32-byte digest becomes 44
		/// characters.
		/// </summary>
		internal string GetFileHashValueB64()
		{
			string retval = GetAdminOrderType();
			switch (retval)
			{
				case "SPR":	return GetHashOfOneBlank();
				case "HCS":	return GetHashOfHcsDataB64();
				default:
					if (string.IsNullOrWhiteSpace(uploadFilename)) { throw new Exception("Got no filename in 'uploadFilename' to calculate hash."); }
					break;
			}
			if (!File.Exists(uploadFilename)) { throw new FileNotFoundException("Cannot calulate hash of a non existing file.", uploadFilename); }

			using (Stream s = new ClassFilteredStream(new FileStream(uploadFilename, FileMode.Open, FileAccess.Read),
				"\r\n\u001A"))
			{
				retval = Convert.ToBase64String(GetSHA256Hash(s));
			}
			return retval;
		}

		/// <summary>
		/// Hashes the decoded bytes, not the Base64 text. Malformed Base64 raises FormatException,
		/// which passes through because only CryptographicException is wrapped.
		/// </summary>
		private string GetHashOfHcsDataB64()
		{
			try
			{
				if (string.IsNullOrWhiteSpace(hcsPubKeyOrderDataB64))
				{
					throw new Exception("No data loaded for HCS request.\r\nHint: Use ClassEbicsOrderParams.SetHcsPubKeyOrderDataB64() first.");
				}
				using (MemoryStream stream = new MemoryStream(Convert.FromBase64String(hcsPubKeyOrderDataB64)))
				{
					return Convert.ToBase64String(GetSHA256Hash(stream));
				}
			}
			catch (CryptographicException ex)
			{
				throw new Exception("Cannot GetHashOfHcsDataB64()", ex);
			}
		}

		/// <summary>
		/// Hashes the single byte 32, an ASCII space, so the result is the same on every call.
		/// </summary>
		private static string GetHashOfOneBlank()
		{
			try
			{
				using (MemoryStream stream = new MemoryStream(new byte[1] { 32 }))
				{
					return Convert.ToBase64String(GetSHA256Hash(stream));
				}
			}
			catch (CryptographicException ex)
			{
				throw new Exception("Cannot GetHashOfOneBlank()", ex);
			}
		}

		/// <summary>
		/// ComputeHash reads from the stream's current position to its end; Clear wipes the
		/// algorithm state before the using block disposes it.
		/// </summary>
		private static byte[] GetSHA256Hash(Stream stream)
		{
			if (stream == null) { throw new ArgumentNullException("stream"); }
			using (SHA256 mySha256 = new SHA256Managed())
			{
				byte[] retVal = mySha256.ComputeHash(stream);
				mySha256.Clear();
				return retVal;
			}
		}

		/// <summary>
		/// Converts EbicsTimeout from seconds to milliseconds, e.g. 30 gives 30000; null, zero or
		/// negative values give -1. Values above 2147483 overflow the int multiplication.
		/// </summary>
		internal int GetMsTimeout()
		{
			if (session.IsEbicsTimeoutNull()) { return -1; }
			if (session.EbicsTimeout > 0) { return session.EbicsTimeout * 1000; }
			return -1;
		}

		/// <summary>
		/// A null AdminOrderType reads as empty and so counts as not HEV.
		/// </summary>
		internal bool IsNotHev() { return (GetAdminOrderType() != "HEV"); }

		/// <summary>
		/// FileInfo rejects an empty path with ArgumentException, so this needs a non-empty
		/// uploadFilename.
		/// </summary>
		private string GetUploadFilename()
		{
            return new FileInfo(uploadFilename).Name;
        }

		/// <summary>
		/// Both dates are required; if either is blank, the call changes nothing and any earlier
		/// range stays in place.
		/// </summary>
		internal void LoadDateRange(string dateRangeStart, string dateRangeEnd)
		{
			if (string.IsNullOrWhiteSpace(dateRangeStart) || string.IsNullOrWhiteSpace(dateRangeEnd))
			{
				return;
			}
			isHistoric = true;
			historicDateRangeStart = dateRangeStart;
			historicDateRangeEnd = dateRangeEnd;
		}

		private string historicDateRangeStart = string.Empty;
		private string historicDateRangeEnd = string.Empty;

		/// <summary>
		/// NameG and NameE print as empty when null; e.g. with only NameE set, the text reads
		/// "Name: /" followed by NameE.
		/// </summary>
		internal string GetSessionParameter4Log()
		{
			return string.Format("OrderType: {0}; Format: {1}; Contract Right: {2}; Name: {3}/{4}; Session/intern: {5}/{6}",
				session.OrderType, session.Format, session.IsContractRight ? "true" : "false",
				session.IsNameGNull() ? string.Empty : session.NameG, session.IsNameENull() ? string.Empty : session.NameE, session.Session, session.SessionIntern);
		}

		/// <summary>
		/// Each out value is looked up by its case-sensitive element name, such as btfServicename,
		/// and defaults to empty. Each lookup re-parses jobParameter, so one call parses it eleven
		/// times.
		/// </summary>
		private void GetEbicsHv_OrderParams(string jobParameter,
			out string partnerId,
			out string adminOrderType,
			out string orderId,
			out string btfServiceName, out string btfServiceScope, out string btfServiceOption,
			out string btfContainerType,
			out string btfMsgName, out string btfMsgNameVariant, out string btfMsgNameVersion, out string btfMsgNameFormat)
		{
			adminOrderType = GetValueFromParameters("adminordertype", string.Empty, jobParameter);
			partnerId = GetValueFromParameters("partnerid", string.Empty, jobParameter);
			btfServiceName = GetValueFromParameters("btfServicename", string.Empty, jobParameter);
			btfServiceScope = GetValueFromParameters("btfScope", string.Empty, jobParameter);
			btfServiceOption = GetValueFromParameters("btfServiceoption", string.Empty, jobParameter);
			btfContainerType = GetValueFromParameters("btfContainertype", string.Empty, jobParameter);
			btfMsgName = GetValueFromParameters("btfMsgname", string.Empty, jobParameter);
			btfMsgNameVariant = GetValueFromParameters("btfMsgnamevariant", string.Empty, jobParameter);
			btfMsgNameVersion = GetValueFromParameters("btfMsgnameversion", string.Empty, jobParameter);
			btfMsgNameFormat = GetValueFromParameters("btfMsgnameformat", string.Empty, jobParameter);
			orderId = GetValueFromParameters("orderid", string.Empty, jobParameter);
		}

		/// <summary>
		/// Only the exact text "true" turns completeOrderData on, and then limit and offset stay 0.
		/// Otherwise unparsable numbers silently leave 0, e.g. a fetchlimit value "ten" gives 0.
		/// </summary>
		private void GetEbicsHvtOrderFlags(string jobParameter, out bool completeOrderData, out int fetchLimit, out int fetchOffset)
		{
			fetchLimit = fetchOffset = 0;
			string s_completeOrderData = GetValueFromParameters("completeorderdata", string.Empty, jobParameter);
			completeOrderData = s_completeOrderData == "true";

			if (completeOrderData)
			{
				return; // there are no orderflags
			}

			// only if completeOrderData false, we want these numbers
			string s_fetchLimit = GetValueFromParameters("fetchlimit", "0", jobParameter);
			string s_fetchOffset = GetValueFromParameters("fetchoffset", "0", jobParameter);
			try
			{
				fetchLimit = Int32.Parse(s_fetchLimit);
			}
			catch (System.Exception) { }
			try
			{
				fetchOffset = Int32.Parse(s_fetchOffset);
			}
			catch (System.Exception) { }
		}

		/// <summary>
		/// Parses jobParameter on every call, so malformed XML throws XmlException. It searches the
		/// whole document by tag name and returns the value attribute of the first match; a missing
		/// element or attribute gives defaultValue. E.g. &lt;p&gt;&lt;orderid
		/// value="A1"/&gt;&lt;/p&gt; with nodeName orderid gives "A1".
		/// </summary>
		internal static string GetValueFromParameters(string nodeName, string defaultValue, string jobParameter)
		{
			if (string.IsNullOrWhiteSpace(jobParameter)) { return defaultValue; }

			XmlDocument jobParams2 = new XmlDocument();
			jobParams2.LoadXml(jobParameter);

			XmlNodeList retval = jobParams2.GetElementsByTagName(nodeName);
			if (retval.Count == 0)
			{
				return defaultValue;
			}

			// retval is collection of nodes, we take the first node
			XmlElement e = (XmlElement) retval[0];
			if (!e.HasAttribute("value")) { return defaultValue; }
			return e.GetAttribute("value");
		}

		/// <summary>
		/// Write general elements for HVD, HVE and HVS using btf parameters.
		/// </summary>
		/// <param name="writer"></param>
		/// <param name="jobParameter"></param>
		private void WriteBtfOrderParam(ref XmlWriter writer, string jobParameter)
		{
			string partnerId, adminOrderType, btf_OrderId, btfServiceName, btfServiceScope, btfServiceOption, btfContainerType, btfMsgName, btfMsgNameVariant, btfMsgNameVersion, btfMsgNameFormat;
			GetEbicsHv_OrderParams(jobParameter, out partnerId, out adminOrderType, out btf_OrderId,
				out btfServiceName, out btfServiceScope, out btfServiceOption,
				out btfContainerType,
				out btfMsgName, out btfMsgNameVariant, out btfMsgNameVersion, out btfMsgNameFormat);
			writer.WriteElementString("PartnerID", partnerId);

			// Unlike the session-based Service node, ServiceName and MsgName are always written,
			// even when empty. Scope, ServiceOption and Container are skipped only when empty, so
			// whitespace values are kept, while the MsgName attributes skip whitespace too.
			writer.WriteStartElement("Service");
			writer.WriteElementString("ServiceName", btfServiceName);
			if (!string.IsNullOrEmpty(btfServiceScope))
			{
				writer.WriteElementString("Scope", btfServiceScope);
			}
			if (!string.IsNullOrEmpty(btfServiceOption))
			{
				writer.WriteElementString("ServiceOption", btfServiceOption);
			}
			if (!string.IsNullOrEmpty(btfContainerType))
			{
				writer.WriteStartElement("Container");
				writer.WriteAttributeString("containerType", btfContainerType);
				writer.WriteEndElement();
			}
			writer.WriteStartElement("MsgName");
			if (!string.IsNullOrWhiteSpace(btfMsgNameVariant)) { writer.WriteAttributeString("variant", btfMsgNameVariant); }
			if (!string.IsNullOrWhiteSpace(btfMsgNameVersion)) { writer.WriteAttributeString("version", btfMsgNameVersion); }
			if (!string.IsNullOrWhiteSpace(btfMsgNameFormat)) { writer.WriteAttributeString("format", btfMsgNameFormat); }
			writer.WriteString(btfMsgName);
			writer.WriteEndElement();
			writer.WriteEndElement();
			
			// OrderID is written after Service closes, so it is a sibling of Service, not a child.
			writer.WriteElementString("OrderID", btf_OrderId);
		}

		private void WriteOrderParamsOrderFlags(ref XmlWriter writer, string jobParameter)
		{
			bool completeOrderData;
			int fetchLimit, fetchOffset;
			GetEbicsHvtOrderFlags(jobParameter, out completeOrderData, out fetchLimit, out fetchOffset);

			// When completeOrderData is true, only that attribute is written. When it is false,
			// fetchLimit and fetchOffset follow, e.g. fetchlimit 50 with no offset gives
			// fetchLimit="50" fetchOffset="0".
			writer.WriteStartElement("OrderFlags");
			writer.WriteAttributeString("completeOrderData", completeOrderData ? "true" : "false");

			if (!completeOrderData)
			{
				writer.WriteAttributeString("fetchLimit", string.Format("{0}", fetchLimit));
				writer.WriteAttributeString("fetchOffset", string.Format("{0}", fetchOffset));
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// True only for HCS and SPR, the same two types whose hash in GetFileHashValueB64 does not
		/// read the upload file.
		/// </summary>
		internal bool UploadReqNeedStdOrderParam()
		{
			string adminOrderType = GetAdminOrderType();
			if (adminOrderType == "HCS" || adminOrderType == "SPR")
			{
				return true;
			}
			return false;
		}
	}
}
