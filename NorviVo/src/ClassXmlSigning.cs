using System;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Xml;

namespace NorviVo
{
	/// <summary>
	/// The EBICS authentication signature (X002) of a request: SHA-256 digest over all elements
	/// marked authenticate="true" (inclusive C14N), SignedInfo signed RSA-SHA256 with the
	/// subscriber's authentication key, written as AuthSignature after the header.
	/// </summary>
	internal class ClassXmlSigning
	{
		private readonly ClassKeyHandling euKey;
		private readonly ClassKeyHandling authKey;
		private readonly string ebicsVersion;

		internal ClassXmlSigning(ClassKeyHandling euKey, ClassKeyHandling authKey, string ebicsVersion)
		{
			this.euKey = euKey;
			this.authKey = authKey;
			this.ebicsVersion = ebicsVersion;
		}

		internal void SignEbicsRequest(string requestXml, out string signedXml)
		{
			var doc = new XmlDocument { PreserveWhitespace = true };
			doc.LoadXml(requestXml);
			string ebicsNs = doc.DocumentElement.NamespaceURI;
			string dsNs = ClassXmlSignaturesAndDigests.DsNameSpace;

			string digestB64 = Convert.ToBase64String(ClassXmlSignaturesAndDigests.ComputeDigest(doc, out _));

			XmlElement authSignature = doc.CreateElement("AuthSignature", ebicsNs);
			XmlElement signedInfo = doc.CreateElement("ds", "SignedInfo", dsNs);
			authSignature.AppendChild(signedInfo);
			AddAlgorithmElement(signedInfo, "CanonicalizationMethod", ClassXmlSignaturesAndDigests.C14N);
			AddAlgorithmElement(signedInfo, "SignatureMethod", "http://www.w3.org/2001/04/xmldsig-more#rsa-sha256");
			XmlElement reference = doc.CreateElement("ds", "Reference", dsNs);
			reference.SetAttribute("URI", "#xpointer(//*[@authenticate='true'])");
			signedInfo.AppendChild(reference);
			XmlElement transforms = doc.CreateElement("ds", "Transforms", dsNs);
			reference.AppendChild(transforms);
			AddAlgorithmElement(transforms, "Transform", ClassXmlSignaturesAndDigests.C14N);
			AddAlgorithmElement(reference, "DigestMethod", "http://www.w3.org/2001/04/xmlenc#sha256");
			XmlElement digestValue = doc.CreateElement("ds", "DigestValue", dsNs);
			digestValue.InnerText = digestB64;
			reference.AppendChild(digestValue);

			XmlNode header = doc.DocumentElement["header", ebicsNs];
			if (header == null)
				throw new Exception("Node <header> not found.");
			doc.DocumentElement.InsertAfter(authSignature, header);

			byte[] signedInfoC14n = ClassXmlSignaturesAndDigests.Canonicalize(doc, "//ds:SignedInfo", out _);
			byte[] signature;
			using (var rsa = new RSACryptoServiceProvider())
			{
				rsa.ImportParameters(authKey.RsaKeys.ExportParameters(true));
				signature = rsa.SignData(signedInfoC14n, CryptoConfig.MapNameToOID("SHA256"));
			}
			XmlElement signatureValue = doc.CreateElement("ds", "SignatureValue", dsNs);
			signatureValue.InnerText = Convert.ToBase64String(signature);
			authSignature.AppendChild(signatureValue);

			signedXml = doc.OuterXml;
		}

		private static void AddAlgorithmElement(XmlElement parent, string name, string algorithm)
		{
			XmlElement element = parent.OwnerDocument.CreateElement("ds", name, ClassXmlSignaturesAndDigests.DsNameSpace);
			element.SetAttribute("Algorithm", algorithm);
			parent.AppendChild(element);
		}
	}

	/// <summary>
	/// Checks the AuthSignature of an EBICS response: the digest over the authenticate="true"
	/// elements and the bank's signature over SignedInfo. The canonical texts are kept for the log.
	/// </summary>
	internal class ClassXmlSignaturesAndDigests
	{
		internal const string DsNameSpace = "http://www.w3.org/2000/09/xmldsig#";
		internal const string C14N = "http://www.w3.org/TR/2001/REC-xml-c14n-20010315";

		private readonly XmlDocument responseDoc;
		private string savedString2CheckDigest = string.Empty;
		private string savedString2Verify2 = string.Empty;

		internal ClassXmlSignaturesAndDigests(XmlDocument responseDoc)
		{
			this.responseDoc = responseDoc;
		}

		internal bool VerifyDigestAndSignature(RSAParameters bankAuthKey, out bool isDigestOk, out bool isSignOk)
		{
			var nsmgr = new XmlNamespaceManager(responseDoc.NameTable);
			nsmgr.AddNamespace("ds", DsNameSpace);
			XmlNode digestNode = responseDoc.SelectSingleNode("//ds:SignedInfo/ds:Reference/ds:DigestValue", nsmgr);
			XmlNode signatureNode = responseDoc.SelectSingleNode("//ds:SignatureValue", nsmgr);
			if (digestNode == null || signatureNode == null)
				throw new Exception("Node <DigestValue> or <SignatureValue> not found.");

			byte[] digest = ComputeDigest(responseDoc, out savedString2CheckDigest);
			isDigestOk = Convert.ToBase64String(digest) == digestNode.InnerText.Trim();

			byte[] signedInfo = Canonicalize(responseDoc, "//ds:SignedInfo", out savedString2Verify2);
			using (var rsa = new RSACryptoServiceProvider())
			{
				rsa.ImportParameters(bankAuthKey);
				isSignOk = rsa.VerifyData(signedInfo, CryptoConfig.MapNameToOID("SHA256"), Convert.FromBase64String(signatureNode.InnerText.Trim()));
			}
			return isDigestOk && isSignOk;
		}

		internal string GetSavedString2CheckDigest()
		{
			return savedString2CheckDigest;
		}

		internal string GetSavedString2Verify2()
		{
			return savedString2Verify2;
		}

		/// <summary>
		/// SHA-256 over the canonical form of all elements marked authenticate="true", in document
		/// order.
		/// </summary>
		internal static byte[] ComputeDigest(XmlDocument doc, out string canonicalText)
		{
			byte[] c14n = Canonicalize(doc, "//*[@authenticate='true']", out canonicalText);
			using (var sha = SHA256.Create())
			{
				return sha.ComputeHash(c14n);
			}
		}

		/// <summary>
		/// Inclusive C14N of the subtrees the XPath selects, with the namespaces in scope there.
		/// </summary>
		internal static byte[] Canonicalize(XmlDocument doc, string xpath, out string canonicalText)
		{
			var nsmgr = new XmlNamespaceManager(doc.NameTable);
			nsmgr.AddNamespace("ds", DsNameSpace);
			string apex = "(" + xpath + ")";
			XmlNodeList nodes = doc.SelectNodes(
				apex + "/descendant-or-self::node() | " + apex + "/descendant-or-self::*/@* | " + apex + "/descendant-or-self::*/namespace::*", nsmgr);
			var transform = new XmlDsigC14NTransform();
			transform.LoadInput(nodes);
			using (var stream = (Stream)transform.GetOutput(typeof(Stream)))
			using (var memory = new MemoryStream())
			{
				stream.CopyTo(memory);
				byte[] bytes = memory.ToArray();
				canonicalText = Encoding.UTF8.GetString(bytes);
				return bytes;
			}
		}
	}
}
