using System;
using System.Text;
using System.Xml;
using XHelper.ServiceContracts;

namespace XHelper.Ebics
{
	/// <summary>
	/// The signing side of the check above: AuthSignature (X002, RSA/SHA-256 over the canonical
	/// SignedInfo, SHA-256 digest over every element with authenticate="true") is put right after
	/// the header, so VerifyDigestAndSignature accepts the result with the matching public key.
	/// </summary>
	partial class XmlSignaturesAndDigests
	{
		private const string C14NAlgorithm = "http://www.w3.org/TR/2001/REC-xml-c14n-20010315";

		public static string CreateAuthSignature(string sourceXml, string signedInfoXmlNs, bool oldNodeCheck, IRSACryptoServiceProvider key)
		{
			var template = new XmlDocument { PreserveWhitespace = true };
			template.LoadXml(sourceXml);
			var root = template.DocumentElement;
			if (oldNodeCheck)
			{
				foreach (XmlNode old in root.GetElementsByTagName("AuthSignature", signedInfoXmlNs))
				{
					old.ParentNode.RemoveChild(old);
					break;
				}
			}
			var header = root["header", signedInfoXmlNs];
			if (header == null)
				throw new Exception("Invalid Request (header)");

			var authSignature = template.CreateElement("AuthSignature", signedInfoXmlNs);
			var signedInfo = AppendDs(authSignature, "SignedInfo");
			AppendDs(signedInfo, "CanonicalizationMethod").SetAttribute("Algorithm", C14NAlgorithm);
			AppendDs(signedInfo, "SignatureMethod").SetAttribute("Algorithm", "http://www.w3.org/2001/04/xmldsig-more#rsa-sha256");
			var reference = AppendDs(signedInfo, "Reference");
			reference.SetAttribute("URI", "#xpointer(//*[@authenticate='true'])");
			AppendDs(AppendDs(reference, "Transforms"), "Transform").SetAttribute("Algorithm", C14NAlgorithm);
			AppendDs(reference, "DigestMethod").SetAttribute("Algorithm", "http://www.w3.org/2001/04/xmlenc#sha256");
			AppendDs(reference, "DigestValue");
			AppendDs(authSignature, "SignatureValue");
			root.InsertAfter(authSignature, header);

			// Signed as the receiver sees it: parsed again from the text that is sent.
			var doc = new XmlDocument { PreserveWhitespace = true };
			doc.LoadXml(template.OuterXml);
			var signer = new XmlSignaturesAndDigests(doc);
			doc.GetElementsByTagName("DigestValue", SigNs)[0].InnerText = signer.CreateDigestB64(signer.GetMultipleFrags4Digest(doc));
			byte[] signedInfoData = new ASCIIEncoding().GetBytes(signer.GetMultipleFragsNormalized2Sign(doc));
			doc.GetElementsByTagName("SignatureValue", SigNs)[0].InnerText = Convert.ToBase64String(key.SignData(signedInfoData, "SHA256"));
			return doc.OuterXml;
		}

		private static XmlElement AppendDs(XmlElement parent, string localName)
		{
			var element = parent.OwnerDocument.CreateElement("ds", localName, SigNs);
			parent.AppendChild(element);
			return element;
		}
	}
}
