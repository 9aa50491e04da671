using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml;

namespace NorviVo
{
	/// <summary>
	/// One EBICS contract: its data set (file "&lt;contract&gt;.xml"), the subscriber's keys for the
	/// signature (INI), authentication and encryption (HIA), and the bank's public keys.
	/// </summary>
	internal class ClassClientConfiguration
	{
		private const string IdIni = "{RSA@INI}";
		private const string IdHiaAuth = "{RSA@HIA_AUTH}";
		private const string IdHiaCrypt = "{RSA@HIA_CRAPT}";

		private readonly string contractFile;

		internal DataSetClientConfig dataSetClientConfig = new DataSetClientConfig();
		internal ClassKeyHandling keysIni;
		internal ClassKeyHandling keysHiaAuth;
		internal ClassKeyHandling keysHiaCryp;
		internal ClassKeyHandling newAuthKeys;
		internal ClassKeyHandling newCrypKeys;
		internal ClassKeyHandling newSignKeys;

		/// <param name="contractPath">The contract file without its ".xml" ending.</param>
		internal ClassClientConfiguration(string contractPath)
		{
			contractFile = contractPath + ".xml";
		}

		/// <summary>
		/// Reads the contract and its keys. A contract that does not exist yet gets new keys and is
		/// saved at once.
		/// </summary>
		internal void LoadConfigData()
		{
			dataSetClientConfig = new DataSetClientConfig();
			if (File.Exists(contractFile))
			{
				dataSetClientConfig.ReadXml(contractFile);
				keysIni = LoadOneKey(IdIni);
				keysHiaAuth = LoadOneKey(IdHiaAuth);
				keysHiaCryp = LoadOneKey(IdHiaCrypt);
				return;
			}
			keysIni = CreateKey(IdIni);
			keysHiaAuth = CreateKey(IdHiaAuth);
			keysHiaCryp = CreateKey(IdHiaCrypt);
			SaveConfigData();
		}

		internal void SaveConfigData()
		{
			string dir = Path.GetDirectoryName(contractFile);
			if (!string.IsNullOrEmpty(dir))
				Directory.CreateDirectory(dir);
			dataSetClientConfig.AcceptChanges();
			dataSetClientConfig.WriteXml(contractFile);
		}

		private DataSetClientConfig.DataTableInstituteRow Bank =>
			dataSetClientConfig.DataTableInstitute.FirstOrDefault();

		private ClassKeyHandling CreateKey(string id)
		{
			var key = new ClassKeyHandling();
			key.CreateRsaKeys();
			var row = dataSetClientConfig.DataTableMyKeys.NewDataTableMyKeysRow();
			row.Id = id;
			row.Bazooga = Convert.ToBase64String(key.GetKeyBlob());
			dataSetClientConfig.DataTableMyKeys.AddDataTableMyKeysRow(row);
			return key;
		}

		/// <summary>
		/// A key comes from DataTableMyKeys, or, where the contract uses certificate files as keys,
		/// from the certificate stored for the key's role.
		/// </summary>
		private ClassKeyHandling LoadOneKey(string id)
		{
			string blob;
			var bank = Bank;
			if (bank != null && !bank.IsUseCertsAsKeysNull() && bank.UseCertsAsKeys)
			{
				string certId = GetCertId(bank, id);
				blob = dataSetClientConfig.DataTableMyCerts.Where(c => c.Id == certId).Select(c => c.Bazooga).FirstOrDefault();
			}
			else
			{
				blob = dataSetClientConfig.DataTableMyKeys.Where(k => k.Id == id).Select(k => k.Bazooga).FirstOrDefault();
			}
			if (blob == null)
				throw new Exception(string.Format("Cannot load '{0}' from config dataset.", id));
			var key = new ClassKeyHandling();
			key.LoadKeyFromBlob(blob);
			return key;
		}

		private static string GetCertId(DataSetClientConfig.DataTableInstituteRow bank, string id)
		{
			switch (id)
			{
				case IdIni: return bank.IsNull("MySignCertId") ? null : bank.MySignCertId;
				case IdHiaAuth: return bank.IsNull("MyAuthCertId") ? null : bank.MyAuthCertId;
				case IdHiaCrypt: return bank.IsNull("MyCryptCertId") ? null : bank.MyCryptCertId;
				default: throw new Exception(string.Format("Unknown key id '{0}'.", id));
			}
		}

		internal bool GetContractParameters(string zvdfLog, out string bic, out string protocol, out string dns, out string path,
			out int port, out string hostId, out string partnerId, out string userId, out int initState, out string ebicsVersion,
			out SignVersion signVersion)
		{
			port = initState = 0;
			bic = protocol = dns = path = hostId = partnerId = userId = ebicsVersion = string.Empty;
			// The subscriber's signature key is sent by INI as A005.
			signVersion = SignVersion.A005;
			var bank = Bank;
			if (bank == null)
			{
				if (!string.IsNullOrEmpty(zvdfLog))
					ClassLogger.WriteLog(string.Format("No institute in contract '{0}'.", contractFile), zvdfLog);
				return false;
			}
			bic = bank.BIC;
			protocol = bank.Protokoll;
			dns = bank.DNS;
			path = bank.Path;
			port = bank.Port;
			hostId = bank.HostID;
			partnerId = bank.PartnerID;
			userId = bank.UserID;
			initState = bank.InitState;
			ebicsVersion = bank.EbicsVersion;
			return true;
		}

		/// <summary>
		/// Changed connection data compared with the stored institute, in the form
		/// SaveDataTableInstitute stores it.
		/// </summary>
		internal bool IsDirty(string bic, string protocol, string dns, string path, int port, string hostId, string partnerId,
			string userId, string ebicsVersion)
		{
			var bank = Bank;
			return bank == null || bank.BIC != bic || bank.Protokoll != protocol || bank.DNS != dns.ToLower().Trim() ||
				   bank.Path != path.Trim() || bank.Port != port || bank.HostID != hostId.Trim() ||
				   bank.PartnerID != partnerId.Trim() || bank.UserID != userId.Trim() || bank.EbicsVersion != ebicsVersion;
		}

		/// <summary>
		/// Stores the connection data of the institute; a new institute starts in state 0.
		/// </summary>
		internal void SaveDataTableInstitute(string bic, string protocol, string dns, string path, int port, string hostId,
			string partnerId, string userId, string bankName, string bankOrt, string ebicsVersion)
		{
			var row = dataSetClientConfig.DataTableInstitute.FirstOrDefault(i => i.BIC == bic);
			bool isNew = row == null;
			if (isNew)
			{
				row = dataSetClientConfig.DataTableInstitute.NewDataTableInstituteRow();
				row.BIC = bic;
				row.InitState = 0;
				row.UseCertsAsKeys = false;
			}
			row.Protokoll = protocol;
			row.Port = port;
			row.DNS = dns.ToLower().Trim();
			row.Path = path.Trim();
			row.HostID = hostId.Trim();
			row.PartnerID = partnerId.Trim();
			row.UserID = userId.Trim();
			row.Name = bankName;
			row.Ort = bankOrt;
			row.EbicsVersion = ebicsVersion;
			if (isNew)
				dataSetClientConfig.DataTableInstitute.AddDataTableInstituteRow(row);
			SaveConfigData();
		}

		/// <summary>
		/// The state only grows, except 0, which starts the contract over (after SPR the keys must
		/// be sent anew). On return initState holds the stored state.
		/// </summary>
		internal void SaveInitstate(ref int initState)
		{
			var bank = Bank;
			if (bank == null)
				return;
			if (initState == 0 || bank.InitState < initState)
			{
				bank.InitState = initState;
				SaveConfigData();
			}
			initState = bank.InitState;
		}

		/// <summary>
		/// One certificate with its private key serves as the key of all three roles (H3K).
		/// </summary>
		internal void SaveInitstate(ref int initState, string certPublicKey, string certPrivateKey, string pwdCertPrivateKey)
		{
			SaveInitstate(ref initState, certPublicKey, certPrivateKey, pwdCertPrivateKey, certPublicKey, certPrivateKey,
				pwdCertPrivateKey, certPublicKey, certPrivateKey, pwdCertPrivateKey);
		}

		/// <summary>
		/// Each role gets the key of its own certificate file; from now on the keys are loaded from
		/// these certificates.
		/// </summary>
		internal void SaveInitstate(ref int initState,
			string pubKeyFileSign, string privateKeyFileSign, string privateKeyFilePwdSign,
			string pubKeyFileAuth, string privateKeyFileAuth, string privateKeyFilePwdAuth,
			string pubKeyFileCrypt, string privateKeyFileCrypt, string privateKeyFilePwdCrypt)
		{
			var bank = Bank;
			if (bank == null)
				return;
			bank.MySignCertId = SaveCertRecord(GetCertId(bank, IdIni), pubKeyFileSign, privateKeyFileSign, privateKeyFilePwdSign);
			bank.MyAuthCertId = SaveCertRecord(GetCertId(bank, IdHiaAuth), pubKeyFileAuth, privateKeyFileAuth, privateKeyFilePwdAuth);
			bank.MyCryptCertId = SaveCertRecord(GetCertId(bank, IdHiaCrypt), pubKeyFileCrypt, privateKeyFileCrypt, privateKeyFilePwdCrypt);
			bank.UseCertsAsKeys = true;
			if (bank.InitState < initState)
				bank.InitState = initState;
			initState = bank.InitState;
			SaveConfigData();
		}

		private string SaveCertRecord(string id, string certPublicKey, string certPrivateKey, string pwdCertPrivateKey)
		{
			if (string.IsNullOrEmpty(id))
				id = Guid.NewGuid().ToString();
			var row = dataSetClientConfig.DataTableMyCerts.FirstOrDefault(c => c.Id == id);
			bool isNew = row == null;
			if (isNew)
			{
				row = dataSetClientConfig.DataTableMyCerts.NewDataTableMyCertsRow();
				row.Id = id;
			}
			row.FilenamePublic = certPublicKey;
			row.FilenamePrivate = certPrivateKey;
			row.PwdPrivate = pwdCertPrivateKey ?? string.Empty;
			var cert = new ClassCertificate1(certPrivateKey);
			cert.SetPassword(pwdCertPrivateKey);
			row.Bazooga = cert.GetBazoogaString();
			if (isNew)
				dataSetClientConfig.DataTableMyCerts.AddDataTableMyCertsRow(row);
			return id;
		}

		/// <summary>
		/// The certificate files and password stored for a key role.
		/// </summary>
		internal void GetCertFileDetails(string id, out string certFilePublic, out string certFilePrivate, out string certPwd)
		{
			var bank = Bank;
			string certId = bank == null ? null : GetCertId(bank, id);
			var row = dataSetClientConfig.DataTableMyCerts.FirstOrDefault(c => c.Id == certId);
			if (row == null)
				throw new Exception(string.Format("No certificate for '{0}' found.", id));
			certFilePublic = row.FilenamePublic;
			certFilePrivate = row.FilenamePrivate;
			certPwd = row.PwdPrivate;
		}

		/// <summary>
		/// EBICS 3 sends the keys as X.509 certificates: each key without one gets a self-signed
		/// certificate, stored under the key's id.
		/// </summary>
		internal void CreateCertsWhenNeeded(string partnerId, string userId)
		{
			bool created = CreateCertWhenNeeded(IdIni, keysIni, partnerId, userId);
			created |= CreateCertWhenNeeded(IdHiaAuth, keysHiaAuth, partnerId, userId);
			created |= CreateCertWhenNeeded(IdHiaCrypt, keysHiaCryp, partnerId, userId);
			if (created)
				SaveConfigData();
		}

		private bool CreateCertWhenNeeded(string id, ClassKeyHandling key, string partnerId, string userId)
		{
			if (dataSetClientConfig.DataTableSelfSignedCerts.Any(c => c.Id == id))
				return false;
			string name = "CN=" + partnerId.Trim().ToUpper() + "_" + userId.Trim().ToUpper() + ";C=CH";
			var cert = new X509Certificate2Builder
			{
				SubjectName = name,
				IssuerName = name,
				SubjectPrivateKey = key.RsaKeys,
				NotBefore = new DateTime(2021, 01, 01),
				NotAfter = new DateTime(9999, 12, 31),
				KeyStrength = 2048,
				SetKeyUsage = true
			}.Build();
			var row = dataSetClientConfig.DataTableSelfSignedCerts.NewDataTableSelfSignedCertsRow();
			row.Id = id;
			row.Hash_B64 = X509Certificate2Builder.ComputeSHA256Hash(cert.RawData);
			row.CertDER_B64 = Convert.ToBase64String(cert.RawData);
			row.NotBefore = cert.NotBefore;
			row.NotAfter = cert.NotAfter;
			row.Pkcs12_B64 = string.Empty;
			row.Pkcs12_Pwd = string.Empty;
			row.Version = 1;
			dataSetClientConfig.DataTableSelfSignedCerts.AddDataTableSelfSignedCertsRow(row);
			return true;
		}

		/// <summary>
		/// The certificate of a key role: the certificate file where the contract uses them as keys,
		/// else the self-signed certificate made by CreateCertsWhenNeeded.
		/// </summary>
		internal ClassCertificate1 GetX509(string id)
		{
			var bank = Bank;
			if (bank != null && !bank.IsUseCertsAsKeysNull() && bank.UseCertsAsKeys)
			{
				GetCertFileDetails(id, out string certFilePublic, out _, out _);
				return new ClassCertificate1(certFilePublic);
			}
			var row = dataSetClientConfig.DataTableSelfSignedCerts.FirstOrDefault(c => c.Id == id);
			if (row == null)
				throw new Exception(string.Format("No certificate for '{0}' found.", id));
			return new ClassCertificate1(new X509Certificate2(Convert.FromBase64String(row.CertDER_B64)));
		}

		/// <summary>
		/// New keys for HCS (key change); with partner and user id they come with a certificate.
		/// </summary>
		internal void CreateNewKeys4Hcs(string partnerId, string userId)
		{
			newAuthKeys = new ClassKeyHandling();
			newCrypKeys = new ClassKeyHandling();
			newSignKeys = new ClassKeyHandling();
			newAuthKeys.CreateRsaKeys(partnerId, userId);
			newCrypKeys.CreateRsaKeys(partnerId, userId);
			newSignKeys.CreateRsaKeys(partnerId, userId);
		}

		internal void CreateNewKeys4Hcs()
		{
			newAuthKeys = new ClassKeyHandling();
			newCrypKeys = new ClassKeyHandling();
			newSignKeys = new ClassKeyHandling();
			newAuthKeys.CreateRsaKeys();
			newCrypKeys.CreateRsaKeys();
			newSignKeys.CreateRsaKeys();
		}

		/// <summary>
		/// Four base-36 digits (AAAA, AAAB, ...) counted per host, partner and order type; the
		/// counter is saved before the id is handed out.
		/// </summary>
		internal string GetNextOrderID(string hostId, string partnerId, string orderType)
		{
			const string values = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
			var row = dataSetClientConfig.DataTableOrderId.FirstOrDefault(o => o.HostID == hostId && o.PartnerID == partnerId && o.OrderType == orderType);
			if (row == null)
			{
				row = dataSetClientConfig.DataTableOrderId.NewDataTableOrderIdRow();
				row.HostID = hostId;
				row.PartnerID = partnerId;
				row.OrderType = orderType;
				row.LastID = 1;
				dataSetClientConfig.DataTableOrderId.AddDataTableOrderIdRow(row);
			}
			else
			{
				row.LastID++;
			}
			SaveConfigData();
			int nextId = row.LastID;
			string orderId = string.Empty;
			for (int i = 0; i < 4; i++)
			{
				orderId = values[nextId % 36] + orderId;
				nextId /= 36;
			}
			return orderId;
		}

		private DataSetClientConfig.DataTablePartnerKeysRow GetBankKeys(string hostId)
		{
			return dataSetClientConfig.DataTablePartnerKeys.FirstOrDefault(k => k.HostID == hostId);
		}

		private X509Certificate2 GetBankCertificate(string id)
		{
			var row = dataSetClientConfig.DataTableSelfSignedCerts.FirstOrDefault(c => c.Id.Trim() == id.Trim());
			return row == null ? null : new X509Certificate2(Convert.FromBase64String(row.CertDER_B64));
		}

		/// <summary>
		/// The bank's accepted public keys; certificatesUsed tells whether they came as certificates
		/// (EBICS 3), which are then handed out too.
		/// </summary>
		internal void GetBancsPublicKeys(string hostId, out string modulusAuthB64, out string exponentAuthB64, out string versionAuth,
			out string modulusCryptB64, out string exponentCryptB64, out string versionCrypt, out bool certificatesUsed,
			out X509Certificate2 certAuth, out X509Certificate2 certCrypt)
		{
			var key = dataSetClientConfig.DataTablePartnerKeys.FirstOrDefault(k => k.HostID == hostId && k.Accepted);
			if (key == null)
				throw new Exception(string.Format("No keys found (HostID: {0})", hostId));
			modulusAuthB64 = key.ModulusAuthB64;
			exponentAuthB64 = key.ExponentAuthB64;
			versionAuth = key.VersionAuth;
			modulusCryptB64 = key.ModulusCryptB64;
			exponentCryptB64 = key.ExponentCryptB64;
			versionCrypt = key.VersionCrypt;
			certAuth = key.IsSelfSignedCertAuthIdNull() ? null : GetBankCertificate(key.SelfSignedCertAuthId);
			certCrypt = key.IsSelfSignedCertCryptIdNull() ? null : GetBankCertificate(key.SelfSignedCertCryptId);
			certificatesUsed = certAuth != null && certCrypt != null;
		}

		internal bool AreBankCertificatesAvailable()
		{
			var bank = Bank;
			var key = bank == null ? null : GetBankKeys(bank.HostID);
			return key != null && !key.IsSelfSignedCertAuthIdNull() && !key.IsSelfSignedCertCryptIdNull();
		}

		/// <summary>
		/// Marks the bank's keys as accepted; keys accepted before keep their first time.
		/// </summary>
		internal void AcceptKey()
		{
			var bank = Bank;
			if (bank == null)
				throw new Exception("Kann kein Institut finden.");
			var key = GetBankKeys(bank.HostID);
			if (key == null)
				throw new Exception("Kann keine öffentlichen Schlüssel des Instituts finden.");
			if (key.Accepted)
				return;
			key.Accepted = true;
			key.TsAccespted = DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss");
			SaveConfigData();
		}

		internal string GetBankDaten4TextBox()
		{
			var bank = Bank;
			if (bank == null)
				return string.Empty;
			string ret = bank.Name + ", " + bank.Ort + "\r\n";
			ret += "BIC: " + bank.BIC + "\r\n";
			ret += "Host ID: " + bank.HostID + "\r\n";
			var key = GetBankKeys(bank.HostID);
			if (key == null)
				return ret + "*** keine Schlüssel gefunden ***";
			ret += "Authentifikationssignatur: " + key.VersionAuth + "\r\n";
			ret += "Verschlüsselung: " + key.VersionCrypt + "\r\n";
			ret += "Empfangsdatum: " + key.TsReceived.ToString("dd.MM.yyyy HH:mm:ss") + "\r\n";
			if (key.Accepted && !key.IsTsAccesptedNull())
				ret += "Schlüssel akzeptiert: " + key.TsAccespted + "\r\n";
			return ret;
		}

		/// <summary>
		/// The hash values of the bank's public keys, to compare with the bank's letter.
		/// </summary>
		internal string GetSchluesselDaten4TextBox(out bool isKeyAccepted)
		{
			isKeyAccepted = false;
			var bank = Bank;
			if (bank == null)
				return string.Empty;
			var key = GetBankKeys(bank.HostID);
			if (key == null)
				return "*** keine Schlüssel gefunden ***";
			string ret = string.Format("Hashwert Schlüssel Authentifikation {0}:\r\n", key.VersionAuth) +
						 KeyHash(key.ExponentAuthB64, key.ModulusAuthB64) + "\r\n\r\n";
			ret += string.Format("Hashwert Schlüssel Verschlüsselung {0}:\r\n", key.VersionCrypt) +
				   KeyHash(key.ExponentCryptB64, key.ModulusCryptB64);
			isKeyAccepted = key.Accepted;
			return ret;
		}

		/// <summary>
		/// The bank's certificates (EBICS 3) with their SHA-256 hash values.
		/// </summary>
		internal string GetCertificateData4TextBox(out bool isKeyAccepted)
		{
			isKeyAccepted = false;
			var bank = Bank;
			if (bank == null)
				return string.Empty;
			var key = GetBankKeys(bank.HostID);
			if (key == null || key.IsSelfSignedCertAuthIdNull() || key.IsSelfSignedCertCryptIdNull())
				return "*** keine Zertifikate gefunden ***";
			string ret = CertText("Authentifikation " + key.VersionAuth, GetBankCertificate(key.SelfSignedCertAuthId)) + "\r\n\r\n" +
						 CertText("Verschlüsselung " + key.VersionCrypt, GetBankCertificate(key.SelfSignedCertCryptId));
			isKeyAccepted = key.Accepted;
			return ret;
		}

		private static string CertText(string title, X509Certificate2 cert)
		{
			if (cert == null)
				return string.Format("Zertifikat {0}: *** nicht gefunden ***", title);
			byte[] hash;
			using (var sha = SHA256.Create())
			{
				hash = sha.ComputeHash(cert.RawData);
			}
			return string.Format("Zertifikat {0}:\r\nInhaber: {1}\r\nAussteller: {2}\r\nGültig: {3:dd.MM.yyyy} - {4:dd.MM.yyyy}\r\nHashwert (SHA-256):\r\n{5}",
				title, cert.Subject, cert.Issuer, cert.NotBefore, cert.NotAfter, BitConverter.ToString(hash).Replace("-", " "));
		}

		private static string KeyHash(string exponentB64, string modulusB64)
		{
			return ClassKeyLetter.CreateHash(ToHex(Convert.FromBase64String(exponentB64)), ToHex(Convert.FromBase64String(modulusB64))).ToUpper();
		}

		private static string ToHex(byte[] bytes)
		{
			return BitConverter.ToString(bytes).Replace("-", string.Empty).ToLower();
		}

		/// <summary>
		/// What the VALNEREL engine stores of the contract; without an institute the state is -1.
		/// </summary>
		internal void GetData4ValnerelDb(out string uniqueInstCode, out string ebicsUserId, out string hostId, out string partnerId,
			out int contractState)
		{
			uniqueInstCode = ebicsUserId = hostId = partnerId = string.Empty;
			contractState = -1;
			var bank = Bank;
			if (bank == null)
				return;
			uniqueInstCode = bank.BIC;
			ebicsUserId = bank.UserID;
			hostId = bank.HostID;
			partnerId = bank.PartnerID;
			contractState = bank.InitState;
		}

		/// <summary>
		/// H3K: the order data with one certificate for signature, authentication and encryption,
		/// and the subscriber's signature (A005) over it, made with the certificate's private key.
		/// </summary>
		internal void CreateXmlAllKeyVersions(string privateKeyFile, string privateKeyFilePwd, ClassCertificate1 certificate,
			string partnerId, string userId, string ebicsVersion, string ebicsXmlns, out string orderData, out string userSignatureData)
		{
			var settings = new XmlWriterSettings { NewLineChars = "\r\n", NewLineHandling = NewLineHandling.Replace };
			var sb = new StringBuilder();
			XmlWriter writer = XmlWriter.Create(sb, settings);
			writer.WriteStartDocument();
			writer.WriteStartElement("H3KRequestOrderData", ebicsXmlns);
			WriteCertificateInfo(writer, "SignatureCertificateInfo", certificate, "SignatureVersion", "A005");
			WriteCertificateInfo(writer, "AuthenticationCertificateInfo", certificate, "AuthenticationVersion", "X002");
			WriteCertificateInfo(writer, "EncryptionCertificateInfo", certificate, "EncryptionVersion", "E002");
			writer.WriteElementString("PartnerID", partnerId);
			writer.WriteElementString("UserID", userId);
			writer.WriteEndElement();
			writer.WriteEndDocument();
			writer.Close();
			orderData = sb.ToString().Replace("\"utf-16\"", "\"utf-8\"");

			var privateCert = new ClassCertificate1(privateKeyFile);
			privateCert.SetPassword(privateKeyFilePwd);
			string signatureValue = Convert.ToBase64String(privateCert.Sign(orderData));
			userSignatureData = new ClassSign(null, null).CreateSignatureDataXml_V2x(0, "A005", signatureValue, partnerId, userId, SignVersion.A005);
		}

		private static void WriteCertificateInfo(XmlWriter writer, string element, ClassCertificate1 certificate, string versionElement, string version)
		{
			writer.WriteStartElement(element);
			certificate.GetCertificateInfo(ref writer);
			writer.WriteElementString(versionElement, version);
			writer.WriteEndElement();
		}
	}
}
