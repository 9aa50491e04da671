/*
 * Checks the authentication signature of an EBICS XML request, Version H003 or H004, against a
 * supplied RSA public key. The constructor picks the protocol namespace from the root's Version
 * attribute. VerifyDigestAndSignature canonicalizes every element marked authenticate="true",
 * hashes their concatenation with SHA-256 and compares the Base64 result with the DigestValue
 * inside AuthSignature. It then canonicalizes SignedInfo and checks SignatureValue over it. Both
 * canonical strings are kept in fields, so the two GetSaved methods return them after a verify
 * call and empty strings before one.
 */
using System;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Xml;
using System.Linq;
using System.Xml.Linq;
using System.IO;
using System.Xml.XPath;

namespace XHelper.Ebics
{
	partial class XmlSignaturesAndDigests
	{
		/// <summary>
		/// Namespace in which AuthSignature is looked up; it is set once in the constructor from
		/// the document version.
		/// </summary>
		private readonly string defNs;
		const string SigNs = @"http://www.w3.org/2000/09/xmldsig#";
		const string XsiNs = @"http://www.w3.org/2001/XMLSchema-instance";

		private XmlDocument sourceDoc;
		private string saveSignFragment2Verify = string.Empty, saveDigestFragment = string.Empty;

		public XmlSignaturesAndDigests(XmlDocument sourceDoc)
		{
			this.sourceDoc = sourceDoc;
			var root = sourceDoc.DocumentElement;
			// Only H003 and H004 are accepted. A missing Version, or any other value, makes
			// construction throw.
			if (!root.HasAttributes || !root.HasAttribute("Version"))
				throw new Exception("Invalid Document: Cannot find Parameter 'Version' in root Element");
			var version = root.GetAttribute("Version");
			switch (version)
			{
				case "H003":
					defNs = @"http://www.ebics.org/H003";
					break;
				case "H004":
					defNs = @"urn:org:ebics:H004";
					break;
				default:
					throw new Exception(string.Format("Invalid Document: Invalid Parameter 'Version' in root Element (Version=\"{0}\")", version));
			}
		}

		public bool VerifyDigestAndSignature(System.Security.Cryptography.RSAParameters key, out bool digestOk, out bool signatureOk)
		{
			digestOk = signatureOk = false;

			// Digest input is the canonical forms of all authenticated elements, joined in
			// document order.
			saveDigestFragment = GetMultipleFrags4Digest(sourceDoc);

			string calcDigestValue = CreateDigestB64(saveDigestFragment);

			string srcDigestValue = GetOrigAuthSignatureValue(sourceDoc, "DigestValue");
			// This is an exact string comparison of Base64 texts, so the stored DigestValue must
			// match character for character, with no surrounding whitespace.
			digestOk = calcDigestValue == srcDigestValue;
			/* Get string for signature verification. */
			saveSignFragment2Verify = GetMultipleFragsNormalized2Sign(sourceDoc);

			// The canonical SignedInfo becomes bytes through ASCII, so any character outside ASCII
			// turns into '?'. VerifyData then hashes these bytes itself.
			byte[] originalData = new System.Text.ASCIIEncoding().GetBytes(saveSignFragment2Verify);
			byte[] authSignatureData = Convert.FromBase64String(GetOrigAuthSignatureValue(sourceDoc, "SignatureValue"));
			signatureOk = VerifySignedHash(originalData, authSignatureData, key);

			// Both checks have already run, so the out flags report each result separately. The
			// return value is true only when both pass.
			return digestOk & signatureOk;
		}

		/// <summary>
		/// Requires exactly one match. Zero matches throw, and so do several, so a repeated
		/// DigestValue or SignatureValue inside AuthSignature is rejected.
		/// </summary>
		private XmlNode GetFirstNode(XmlElement sourceFragment, string localName, string namespaceUri)
		{
			XmlNodeList nds = sourceFragment.GetElementsByTagName(localName, namespaceUri);
			if (nds == null || nds.Count != 1)
				throw new Exception(string.Format("Invalid Request ({0} ({1}))", localName, namespaceUri));
			return nds[0];
		}

		/// <summary>
		/// Returns the text of DigestValue or SignatureValue from the single AuthSignature element
		/// in defNs. A document with no AuthSignature, or with more than one, throws.
		/// </summary>
		private string GetOrigAuthSignatureValue(XmlDocument sourceDoc, string nodeName)
		{
			XmlNodeList nds = sourceDoc.GetElementsByTagName("AuthSignature", defNs);
			if (nds == null || nds.Count != 1)
				throw new Exception("Invalid Request (AuthSignature)");
			XmlElement siginfoFrag = (XmlElement)nds[0];
			return GetFirstNode(siginfoFrag, nodeName, SigNs).InnerText;
		}

		/// <summary>
		/// Encodes the canonical text as UTF-8, hashes it with SHA-256 and returns Base64. For
		/// example, the 32-byte hash always gives a 44-character string.
		/// </summary>
		private string CreateDigestB64(string transformedXml)
		{
			MemoryStream ms = new MemoryStream();
			byte[] bytes = new System.Text.UTF8Encoding().GetBytes(transformedXml);
			ms.Write(bytes, 0, bytes.Length);
			ms.Seek(0, SeekOrigin.Begin);
			SHA256Managed sha256 = new SHA256Managed();
			return Convert.ToBase64String(sha256.ComputeHash(ms));
		}

		/// <summary>
		/// The key is imported as given, and VerifyData with "SHA256" checks a PKCS#1 v1.5
		/// signature over the SHA-256 hash of originalData.
		/// </summary>
		private static bool VerifySignedHash(byte[] originalData, byte[] signedData, System.Security.Cryptography.RSAParameters key)
		{
			System.Security.Cryptography.RSACryptoServiceProvider RSAalg = new System.Security.Cryptography.RSACryptoServiceProvider();
			RSAalg.ImportParameters(key);
			return RSAalg.VerifyData(originalData, "SHA256", signedData);
		}

		/// <summary>
		/// Builds a standalone document holding only the first SignedInfo. It copies onto that
		/// element the namespace declarations of SignedInfo and all its ancestors, then applies
		/// inclusive C14N, so the namespaces in scope in the source appear in the canonical output.
		/// </summary>
		private string GetMultipleFragsNormalized2Sign(XmlDocument sourceDoc)
		{
			if (sourceDoc == null)
				throw new ArgumentException("sourceDoc");

			XmlNodeList nds = sourceDoc.GetElementsByTagName("SignedInfo", SigNs);
			if (nds.Count == 0)
				throw new Exception("Node SignedInfo not found.");

			/* Create XmlDocument with one node. */
			XmlDocument doc = new XmlDocument();
			doc.PreserveWhitespace = true;

			XmlNode doc_node = doc.ImportNode(nds[0], true);
			doc.AppendChild(doc_node);

			/* Include parent namespaces... */
			XAttribute[] attributes2Add = XDocument.Parse(sourceDoc.OuterXml).Descendants(XName.Get("SignedInfo", SigNs)).First().AncestorsAndSelf().Reverse().Attributes().Where(x => x.IsNamespaceDeclaration).ToArray();
			foreach (XAttribute atr in attributes2Add)
			{
				string val = atr.Value;
				string name = atr.Name.LocalName;
				string nsUri = atr.Name.Namespace.NamespaceName;
				// In LINQ to XML the default xmlns declaration has no namespace URI. Prefixed
				// declarations live in the xmlns namespace and are recreated here as xmlns:prefix.
				if (string.IsNullOrWhiteSpace(nsUri))
				{
					((XmlElement)doc.FirstChild).SetAttribute(name, val);
				}
				else
				{
					XmlAttribute newAttr = doc.CreateAttribute("xmlns", name, nsUri);
					newAttr.Value = val;
					((XmlElement)doc.FirstChild).Attributes.Append(newAttr);
				}
			}

			/* Convert to normalized stream. */
			XmlDsigC14NTransform xfrm = new XmlDsigC14NTransform();
			xfrm.LoadInput(doc);
			// The C14N output is a UTF-8 stream, and it is read back as one string.
			Stream nstr = (Stream)xfrm.GetOutput(typeof(System.IO.Stream));
			return string.Format("{0}", new StreamReader(nstr).ReadToEnd());
		}
		/// <summary>
		/// Only the first Reference in the document is examined. Its URI must be exactly the
		/// xpointer that selects authenticate='true' elements; a missing or different URI throws.
		/// </summary>
		private string GetMultipleFrags4Digest(XmlDocument sourceDoc)
		{
			if (sourceDoc == null)
				throw new ArgumentException("sourceDoc");

			XmlNodeList nds = sourceDoc.GetElementsByTagName("Reference", SigNs);
			if (nds.Count == 0)
				throw new Exception("Node Reference not found.");

			XmlElement referenceNode = nds[0] as XmlElement;
			if (!referenceNode.HasAttributes || !referenceNode.HasAttribute("URI"))
				throw new Exception("No Attribute URI in Reference found.");
			if (referenceNode.GetAttribute("URI") !=
				@"#xpointer(//*[@authenticate='true'])")
				throw new Exception(string.Format("Invalid value of attribute URI in Reference found: '{0}'.", referenceNode.GetAttribute("URI")));

			// The document is reparsed with whitespace preserved so the canonical output keeps
			// text nodes. Every element whose authenticate attribute is exactly "true" is taken in
			// document order. A marked element nested inside another marked element is also
			// included again on its own.
			var signed4DigestNodes =
				XDocument.Parse(sourceDoc.OuterXml, LoadOptions.PreserveWhitespace)
				.Descendants()
				.Where(el =>
				el.Attribute("authenticate") != null &&
				el.Attribute("authenticate").Value == "true")
				.ToArray();
			string result = string.Empty;
			int sz = signed4DigestNodes.Length;
			for (int node_array = 0; node_array < sz; node_array++)
			{
				// Only the ancestors' namespace declarations are gathered, because the element's
				// own declarations are already part of the node.
				XAttribute[] attributes2Add =
					signed4DigestNodes[node_array]
					.Ancestors()
					.Attributes()
					.Where(x => x.IsNamespaceDeclaration)
					.ToArray();
				XmlDocument fragment = GetXmlFragmentWithNsParams(ToXmlNode(signed4DigestNodes[node_array]), attributes2Add);
				// Fragments are joined with no separator. For example, two marked elements yield
				// one string with both canonical forms back to back, and that whole string is
				// digested.
				result += ConvertFragment2TransformedString(fragment);
			}
			return result;
		}

		private string ConvertFragment2TransformedString(XmlDocument fragment)
		{
			XmlDsigC14NTransform xfrm = new XmlDsigC14NTransform();
			xfrm.LoadInput(fragment);
			Stream nstr = (Stream)xfrm.GetOutput(typeof(System.IO.Stream));
			return string.Format("{0}", new StreamReader(nstr).ReadToEnd());
		}

		/// <summary>
		/// Copies node into a new document that preserves whitespace and attaches the given
		/// namespace declarations to its root element, so C14N renders them as in scope.
		/// </summary>
		private XmlDocument GetXmlFragmentWithNsParams(XmlNode node, XAttribute[] namespaceAttributes)
		{
			XmlDocument doc = new XmlDocument();
			doc.PreserveWhitespace = true;

			XmlNode doc_node = doc.ImportNode(node, true);
			doc.AppendChild(doc_node);
			foreach (XAttribute atr in namespaceAttributes)
			{
				string val = atr.Value;
				string name = atr.Name.LocalName;
				string nsUri = atr.Name.Namespace.NamespaceName;
				if (string.IsNullOrWhiteSpace(nsUri))
				{
					((XmlElement)doc.FirstChild).SetAttribute(name, val);
				}
				else
				{
					XmlAttribute newAttr = doc.CreateAttribute("xmlns", name, nsUri);
					newAttr.Value = val;
					((XmlElement)doc.FirstChild).Attributes.Append(newAttr);
				}
			}
			return doc;
		}

		/// <summary>
		/// Moves an XElement into an XmlDocument through a reader. The document's FirstChild is
		/// returned and imported by GetXmlFragmentWithNsParams as the fragment root.
		/// </summary>
		private static XmlNode ToXmlNode(XElement element)
		{
			using (XmlReader xmlReader = element.CreateReader())
			{
				XmlDocument xmlDoc = new XmlDocument() { PreserveWhitespace = true };
				xmlDoc.Load(xmlReader);
				return xmlDoc.FirstChild;
			}
		}

		internal string GetSavedString2Verify2()
		{
			return saveSignFragment2Verify;
		}

		internal string GetSavedString2CheckDigest()
		{
			return saveDigestFragment;
		}
	}
}
