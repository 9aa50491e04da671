// Stand-in for a bank's EBICS server (see BankServer.cs): one subscriber (partner and user) with the public keys it
// sent by INI (A005) and HIA (X002, E002), kept as subscribers/<partner>.<user>.xml in the bank's folder.
using System.IO;
using System.Security.Cryptography;
using System.Xml.Linq;

namespace EbicsBank
{
	internal class Subscriber
	{
		private readonly string file;

		internal string PartnerId { get; }
		internal string UserId { get; }
		internal RSACryptoServiceProvider SignatureKey { get; set; }
		internal RSACryptoServiceProvider AuthenticationKey { get; set; }
		internal RSACryptoServiceProvider EncryptionKey { get; set; }

		/// <summary>Both INI and HIA arrived: the subscriber may send signed requests.</summary>
		internal bool IsReady => SignatureKey != null && AuthenticationKey != null && EncryptionKey != null;

		private Subscriber(string file, string partnerId, string userId)
		{
			this.file = file;
			PartnerId = partnerId;
			UserId = userId;
		}

		internal static Subscriber Load(string folder, string partnerId, string userId)
		{
			string name = string.Join("_", (partnerId + "." + userId).Split(Path.GetInvalidFileNameChars()));
			var subscriber = new Subscriber(Path.Combine(folder, "subscribers", name + ".xml"), partnerId, userId);
			if (File.Exists(subscriber.file))
			{
				XElement root = XElement.Load(subscriber.file);
				subscriber.SignatureKey = Key(root, "A005");
				subscriber.AuthenticationKey = Key(root, "X002");
				subscriber.EncryptionKey = Key(root, "E002");
			}
			return subscriber;
		}

		private static RSACryptoServiceProvider Key(XElement root, string name)
		{
			XElement key = root.Element(name);
			return key == null ? null : EbicsCrypto.FromXml(key.FirstNode.ToString());
		}

		internal void Save()
		{
			var root = new XElement("Subscriber", new XAttribute("PartnerID", PartnerId), new XAttribute("UserID", UserId));
			if (SignatureKey != null) root.Add(new XElement("A005", XElement.Parse(SignatureKey.ToXmlString(false))));
			if (AuthenticationKey != null) root.Add(new XElement("X002", XElement.Parse(AuthenticationKey.ToXmlString(false))));
			if (EncryptionKey != null) root.Add(new XElement("E002", XElement.Parse(EncryptionKey.ToXmlString(false))));
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			root.Save(file);
		}
	}
}
