// Stand-in for a bank's EBICS server (see BankServer.cs): the cryptography of the EBICS standard as the server side
// needs it. Keys are 2048-bit RSA; order data is zlib-compressed, then AES-128-CBC encrypted (zero IV, ISO 10126
// padding) with a transaction key that travels RSA-encrypted (E002, PKCS#1 v1.5); the authentication signature X002
// is RSA-SHA256 over the inclusive C14N of SignedInfo, whose digest covers all elements marked authenticate="true";
// the order signature A005 is RSA-SHA256 (PKCS#1 v1.5) over the order data without CR, LF and Ctrl-Z.
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Xml;
using Ionic.Zlib;

namespace EbicsBank
{
	internal static class EbicsCrypto
	{
		internal const string DsNamespace = "http://www.w3.org/2000/09/xmldsig#";
		internal const string C14N = "http://www.w3.org/TR/2001/REC-xml-c14n-20010315";
		internal const string Sha256 = "http://www.w3.org/2001/04/xmlenc#sha256";
		private const string RsaSha256 = "http://www.w3.org/2001/04/xmldsig-more#rsa-sha256";

		internal static RSACryptoServiceProvider NewKey() => new RSACryptoServiceProvider(2048);

		/// <summary>A public key from its Base64 modulus and exponent (a leading zero byte is dropped).</summary>
		internal static RSACryptoServiceProvider PublicKey(string modulusB64, string exponentB64)
		{
			var key = new RSACryptoServiceProvider();
			key.ImportParameters(new RSAParameters
			{
				Modulus = Convert.FromBase64String(modulusB64.Trim()).SkipWhile(b => b == 0).ToArray(),
				Exponent = Convert.FromBase64String(exponentB64.Trim()).SkipWhile(b => b == 0).ToArray()
			});
			return key;
		}

		internal static RSACryptoServiceProvider FromXml(string xml)
		{
			var key = new RSACryptoServiceProvider();
			key.FromXmlString(xml);
			return key;
		}

		/// <summary>The hash of a public key as EBICS defines it: SHA-256 over "exponent modulus" in lower-case hex
		/// without leading zeros, Base64.</summary>
		internal static string KeyDigest(RSA key)
		{
			RSAParameters p = key.ExportParameters(false);
			string text = Hex(p.Exponent).TrimStart('0') + " " + Hex(p.Modulus).TrimStart('0');
			using (var sha = SHA256.Create())
				return Convert.ToBase64String(sha.ComputeHash(Encoding.ASCII.GetBytes(text)));
		}

		private static string Hex(byte[] bytes) => BitConverter.ToString(bytes).Replace("-", string.Empty).ToLower();

		internal static byte[] NewTransactionKey()
		{
			var key = new byte[16];
			using (var random = RandomNumberGenerator.Create())
				random.GetBytes(key);
			return key;
		}

		/// <summary>Compressed and encrypted order data, Base64.</summary>
		internal static string EncryptOrderData(byte[] data, byte[] transactionKey)
		{
			return Convert.ToBase64String(Aes(ZlibStream.CompressBuffer(data), transactionKey, true));
		}

		internal static byte[] DecryptOrderData(string dataB64, byte[] transactionKey)
		{
			return ZlibStream.UncompressBuffer(Aes(Convert.FromBase64String(dataB64.Trim()), transactionKey, false));
		}

		private static byte[] Aes(byte[] data, byte[] key, bool encrypt)
		{
			using (var aes = new RijndaelManaged { KeySize = 128, Key = key, IV = new byte[16], Padding = PaddingMode.ISO10126 })
			using (ICryptoTransform transform = encrypt ? aes.CreateEncryptor() : aes.CreateDecryptor())
				return transform.TransformFinalBlock(data, 0, data.Length);
		}

		/// <summary>A005: the order data as it is signed, without CR, LF and Ctrl-Z.</summary>
		internal static byte[] A005Digest(byte[] orderData)
		{
			using (var sha = SHA256.Create())
				return sha.ComputeHash(orderData.Where(b => b != 13 && b != 10 && b != 0x1A).ToArray());
		}

		internal static bool VerifyA005(byte[] digest, string signatureB64, RSA signatureKey)
		{
			return signatureKey.VerifyHash(digest, Convert.FromBase64String(signatureB64.Trim()), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
		}

		/// <summary>Adds the X002 authentication signature after the header of a response.</summary>
		internal static string Sign(string responseXml, RSA authenticationKey)
		{
			var doc = new XmlDocument { PreserveWhitespace = true };
			doc.LoadXml(responseXml);
			string ns = doc.DocumentElement.NamespaceURI;
			XmlElement signature = doc.CreateElement("AuthSignature", ns);
			XmlElement signedInfo = Add(signature, "SignedInfo");
			Add(signedInfo, "CanonicalizationMethod").SetAttribute("Algorithm", C14N);
			Add(signedInfo, "SignatureMethod").SetAttribute("Algorithm", RsaSha256);
			XmlElement reference = Add(signedInfo, "Reference");
			reference.SetAttribute("URI", "#xpointer(//*[@authenticate='true'])");
			Add(Add(reference, "Transforms"), "Transform").SetAttribute("Algorithm", C14N);
			Add(reference, "DigestMethod").SetAttribute("Algorithm", Sha256);
			Add(reference, "DigestValue").InnerText = Convert.ToBase64String(Digest(doc));
			doc.DocumentElement.InsertAfter(signature, doc.DocumentElement.FirstChild);
			byte[] signedInfoC14n = Canonicalize(doc, "//ds:SignedInfo");
			Add(signature, "SignatureValue").InnerText =
				Convert.ToBase64String(authenticationKey.SignData(signedInfoC14n, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1));
			return doc.OuterXml;
		}

		private static XmlElement Add(XmlElement parent, string name)
		{
			return (XmlElement)parent.AppendChild(parent.OwnerDocument.CreateElement("ds", name, DsNamespace));
		}

		/// <summary>Checks the X002 signature of a request: its digest and the signature over SignedInfo.</summary>
		internal static bool VerifyAuthSignature(XmlDocument request, RSA authenticationKey)
		{
			var nsmgr = new XmlNamespaceManager(request.NameTable);
			nsmgr.AddNamespace("ds", DsNamespace);
			XmlNode digest = request.SelectSingleNode("//ds:SignedInfo/ds:Reference/ds:DigestValue", nsmgr);
			XmlNode value = request.SelectSingleNode("//ds:SignatureValue", nsmgr);
			if (digest == null || value == null || Convert.ToBase64String(Digest(request)) != digest.InnerText.Trim())
				return false;
			return authenticationKey.VerifyData(Canonicalize(request, "//ds:SignedInfo"), Convert.FromBase64String(value.InnerText.Trim()),
				HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
		}

		private static byte[] Digest(XmlDocument doc)
		{
			using (var sha = SHA256.Create())
				return sha.ComputeHash(Canonicalize(doc, "//*[@authenticate='true']"));
		}

		/// <summary>Inclusive C14N of the subtrees an XPath selects, with the namespaces in scope there.</summary>
		private static byte[] Canonicalize(XmlDocument doc, string xpath)
		{
			var nsmgr = new XmlNamespaceManager(doc.NameTable);
			nsmgr.AddNamespace("ds", DsNamespace);
			string set = "(" + xpath + ")";
			XmlNodeList nodes = doc.SelectNodes(set + "/descendant-or-self::node() | " + set + "/descendant-or-self::*/@* | " +
				set + "/descendant-or-self::*/namespace::*", nsmgr);
			var transform = new XmlDsigC14NTransform();
			transform.LoadInput(nodes);
			using (var output = (Stream)transform.GetOutput(typeof(Stream)))
			using (var memory = new MemoryStream())
			{
				output.CopyTo(memory);
				return memory.ToArray();
			}
		}
	}
}
