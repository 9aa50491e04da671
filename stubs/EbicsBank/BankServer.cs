// Stand-in for a bank's EBICS server (EBICS 2.4 and 2.5, H003 and H004) on this machine, for NorviVo: no bank
// is here, so this small server does the server's part of what NorviVo sends, written from NorviVo's own requests and
// responses and the published EBICS standard.
// - HEV: the versions it speaks. INI and HIA: keeps the subscriber's public keys. HPB: its own X002 and E002 keys, made
//   at first start (bank-keys.xml in its folder), sent encrypted for the subscriber.
// - Downloads: the oldest file in download/<order type>/, moved to download/<order type>/fetched/ once the receipt
//   comes; none there gives EBICS_NO_DOWNLOAD_DATA_AVAILABLE.
// - Uploads: the A005 signatures are verified, the order data is kept as upload/<order type>.<order id>. An order with
//   fewer bank-technical signatures than the bank asks for (its third argument, 1 by default) waits in the VEU
//   (veu/<order type>.<order id>.xml): HVU and HVZ list it, HVD shows its digest and a summary, HVT hands out its
//   complete order data (no details per transaction), HVE adds a signature, HVS cancels it.
// - SPR suspends the subscriber: its keys are dropped, INI and HIA start over.
// Requests must carry the subscriber's X002 signature; every ebicsResponse is signed with the bank's X002 key.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;

namespace EbicsBank
{
	public sealed class BankServer : IDisposable
	{
		private const string Ok = "000000";
		private const int SegmentLength = 1024 * 1024; // Base64 characters: whole bytes, so segments join to one text

		private static readonly Dictionary<string, string> Reports = new Dictionary<string, string>
		{
			{ "000000", "[EBICS_OK] OK" },
			{ "011000", "[EBICS_DOWNLOAD_POSTPROCESS_DONE] Positive acknowledgement received" },
			{ "011001", "[EBICS_DOWNLOAD_POSTPROCESS_SKIPPED] Negative acknowledgement received" },
			{ "061001", "[EBICS_AUTHENTICATION_FAILED] Authentication signature error" },
			{ "090005", "[EBICS_NO_DOWNLOAD_DATA_AVAILABLE] No data are available at present for the selected download order type" },
			{ "091002", "[EBICS_INVALID_USER_OR_USER_STATE] Subscriber unknown or subscriber state inadmissible" },
			{ "091005", "[EBICS_UNSUPPORTED_ORDER_TYPE] Order type not supported" },
			{ "091008", "[EBICS_BANK_PUBKEY_UPDATE_REQUIRED] The bank's public keys have to be fetched anew (HPB)" },
			{ "091101", "[EBICS_TX_UNKNOWN_TXID] Unknown transaction ID" },
			{ "091114", "[EBICS_ORDERID_UNKNOWN] Unknown order" },
			{ "091301", "[EBICS_SIGNATURE_VERIFICATION_FAILED] Verification of the electronic signature failed" },
			{ "091304", "[EBICS_SIGNER_UNKNOWN] Signer unknown" },
			{ "091306", "[EBICS_DUPLICATE_SIGNATURE] The signer has already signed this order" }
		};

		private readonly int signaturesRequired;
		private readonly RSACryptoServiceProvider authenticationKey;
		private readonly RSACryptoServiceProvider encryptionKey;
		private readonly Dictionary<string, Transaction> transactions = new Dictionary<string, Transaction>();
		private HttpListener listener;

		public BankServer(string folder, int signaturesRequired = 1)
		{
			Folder = Path.GetFullPath(folder);
			this.signaturesRequired = signaturesRequired;
			string keyFile = Path.Combine(Folder, "bank-keys.xml");
			if (!File.Exists(keyFile))
			{
				Directory.CreateDirectory(Folder);
				new XElement("BankKeys",
					new XElement("X002", XElement.Parse(EbicsCrypto.NewKey().ToXmlString(true))),
					new XElement("E002", XElement.Parse(EbicsCrypto.NewKey().ToXmlString(true)))).Save(keyFile);
			}
			XElement keys = XElement.Load(keyFile);
			authenticationKey = EbicsCrypto.FromXml(keys.Element("X002").FirstNode.ToString());
			encryptionKey = EbicsCrypto.FromXml(keys.Element("E002").FirstNode.ToString());
		}

		public string Folder { get; }

		/// <summary>The hash values of the bank's keys (X002, E002), as its letter to the subscriber shows them.</summary>
		public string[] KeyHashes => new[] { authenticationKey, encryptionKey }
			.Select(k => BitConverter.ToString(Convert.FromBase64String(EbicsCrypto.KeyDigest(k))).Replace("-", " ")).ToArray();

		public void Start(int port)
		{
			listener = new HttpListener();
			listener.Prefixes.Add("http://*:" + port + "/");
			listener.Start();
			new Thread(Serve) { IsBackground = true }.Start();
		}

		public void Dispose()
		{
			listener?.Close();
		}

		private void Serve()
		{
			while (true)
			{
				HttpListenerContext context;
				try
				{
					context = listener.GetContext();
				}
				catch (Exception)
				{
					return; // closed
				}
				string response;
				try
				{
					using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
						response = Handle(reader.ReadToEnd());
				}
				catch (Exception ex)
				{
					Console.WriteLine("Request refused: " + ex.Message);
					context.Response.StatusCode = 400;
					response = ex.Message;
				}
				byte[] bytes = Encoding.UTF8.GetBytes(response);
				context.Response.ContentType = "text/xml; charset=UTF-8";
				context.Response.ContentLength64 = bytes.Length;
				context.Response.OutputStream.Write(bytes, 0, bytes.Length);
				context.Response.Close();
			}
		}

		/// <summary>Answers one EBICS request.</summary>
		public string Handle(string requestXml)
		{
			var doc = new XmlDocument { PreserveWhitespace = true };
			doc.LoadXml(requestXml);
			var request = new Request(doc);
			switch (doc.DocumentElement.LocalName)
			{
				case "ebicsHEVRequest":
					return "<?xml version=\"1.0\" encoding=\"UTF-8\"?><ebicsHEVResponse xmlns=\"http://www.ebics.org/H000\"><SystemReturnCode>" +
						"<ReturnCode>000000</ReturnCode><ReportText>[EBICS_OK] OK</ReportText></SystemReturnCode>" +
						"<VersionNumber ProtocolVersion=\"2.4\">H003</VersionNumber><VersionNumber ProtocolVersion=\"2.5\">H004</VersionNumber></ebicsHEVResponse>";
				case "ebicsUnsecuredRequest":
					return KeyManagement(request);
				case "ebicsNoPubKeyDigestsRequest":
					return Hpb(request);
				case "ebicsRequest":
					return request.Value("TransactionID") == null ? Initialisation(request) : NextPhase(request);
				default:
					throw new Exception("Unknown request <" + doc.DocumentElement.LocalName + ">.");
			}
		}

		private Subscriber Sender(Request request) => Subscriber.Load(Folder, request.Value("PartnerID"), request.Value("UserID"));

		/// <summary>INI (signature key) and HIA (authentication and encryption keys), each accepted once.</summary>
		private string KeyManagement(Request request)
		{
			string orderType = request.Value("OrderType");
			Subscriber subscriber = Sender(request);
			var orderData = new XmlDocument();
			orderData.LoadXml(Encoding.UTF8.GetString(Ionic.Zlib.ZlibStream.UncompressBuffer(Convert.FromBase64String(request.Value("OrderData")))).TrimStart('\uFEFF'));
			string code = Ok;
			if (orderType == "INI" && subscriber.SignatureKey == null)
				subscriber.SignatureKey = PublicKey(orderData, "SignaturePubKeyInfo");
			else if (orderType == "HIA" && subscriber.AuthenticationKey == null)
			{
				subscriber.AuthenticationKey = PublicKey(orderData, "AuthenticationPubKeyInfo");
				subscriber.EncryptionKey = PublicKey(orderData, "EncryptionPubKeyInfo");
			}
			else
				code = orderType == "INI" || orderType == "HIA" ? "091002" : "091005";
			if (code == Ok)
				subscriber.Save();
			return Reply(request, orderType, "ebicsKeyManagementResponse", string.Empty, string.Empty, code, string.Empty, Ok);
		}

		private static RSACryptoServiceProvider PublicKey(XmlDocument orderData, string keyInfo)
		{
			XmlElement info = Request.Element(orderData, keyInfo);
			return EbicsCrypto.PublicKey(Request.Element(info, "Modulus").InnerText, Request.Element(info, "Exponent").InnerText);
		}

		/// <summary>HPB: the bank's public keys, encrypted for the subscriber.</summary>
		private string Hpb(Request request)
		{
			Subscriber subscriber = Sender(request);
			string error = Authenticate(request, subscriber);
			if (error != null)
				return Reply(request, "HPB", "ebicsKeyManagementResponse", string.Empty, string.Empty, error, string.Empty, Ok);
			string orderData = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>" +
				$"<HPBResponseOrderData xmlns=\"{request.Namespace}\" xmlns:ds=\"{EbicsCrypto.DsNamespace}\">" +
				PubKeyInfo("AuthenticationPubKeyInfo", authenticationKey, "AuthenticationVersion", "X002") +
				PubKeyInfo("EncryptionPubKeyInfo", encryptionKey, "EncryptionVersion", "E002") +
				$"<HostID>{SecurityElement.Escape(request.Value("HostID"))}</HostID></HPBResponseOrderData>";
			byte[] key = EbicsCrypto.NewTransactionKey();
			string body = DataTransfer(subscriber, key, EbicsCrypto.EncryptOrderData(Encoding.UTF8.GetBytes(orderData), key));
			return Reply(request, "HPB", "ebicsKeyManagementResponse", string.Empty, string.Empty, Ok, body, Ok);
		}

		private static string PubKeyInfo(string element, RSA key, string versionElement, string version)
		{
			RSAParameters p = key.ExportParameters(false);
			return $"<{element}><PubKeyValue><ds:RSAKeyValue><ds:Modulus>{Convert.ToBase64String(p.Modulus)}</ds:Modulus>" +
				$"<ds:Exponent>{Convert.ToBase64String(p.Exponent)}</ds:Exponent></ds:RSAKeyValue></PubKeyValue>" +
				$"<{versionElement}>{version}</{versionElement}></{element}>";
		}

		/// <summary>Order data for the subscriber; with a transaction key, the key itself travels encrypted with its E002 key.</summary>
		private static string DataTransfer(Subscriber subscriber, byte[] transactionKey, string orderDataB64)
		{
			string encryptionInfo = transactionKey == null ? string.Empty :
				"<DataEncryptionInfo authenticate=\"true\">" +
				$"<EncryptionPubKeyDigest Version=\"E002\" Algorithm=\"{EbicsCrypto.Sha256}\">{EbicsCrypto.KeyDigest(subscriber.EncryptionKey)}</EncryptionPubKeyDigest>" +
				$"<TransactionKey>{Convert.ToBase64String(subscriber.EncryptionKey.Encrypt(transactionKey, false))}</TransactionKey></DataEncryptionInfo>";
			return $"<DataTransfer>{encryptionInfo}<OrderData>{orderDataB64}</OrderData></DataTransfer>";
		}

		/// <summary>Null when the subscriber is ready and signed the request with its X002 key, else the return code.</summary>
		private static string Authenticate(Request request, Subscriber subscriber)
		{
			if (!subscriber.IsReady)
				return "091002";
			return EbicsCrypto.VerifyAuthSignature(request.Document, subscriber.AuthenticationKey) ? null : "061001";
		}

		private string Initialisation(Request request)
		{
			string orderType = request.Value("OrderType");
			Subscriber subscriber = Sender(request);
			string error = Authenticate(request, subscriber);
			XmlElement digests = request.Element("BankPubKeyDigests");
			if (error == null && digests != null && (Request.Element(digests, "Authentication").InnerText.Trim() != EbicsCrypto.KeyDigest(authenticationKey) ||
				Request.Element(digests, "Encryption").InnerText.Trim() != EbicsCrypto.KeyDigest(encryptionKey)))
				error = "091008";
			string phase = "<TransactionPhase>Initialisation</TransactionPhase>";
			if (error != null)
				return Reply(request, orderType, "ebicsResponse", string.Empty, phase, error, string.Empty, Ok);

			var tx = new Transaction { OrderType = orderType, Subscriber = subscriber, OrderParams = request.Element("OrderDetails").SelectSingleNode("*[contains(local-name(), 'OrderParams')]") as XmlElement };
			if (request.Element("SignatureData") != null)
			{
				tx.IsUpload = true;
				tx.TransactionKey = encryptionKey.Decrypt(Convert.FromBase64String(request.Value("TransactionKey")), false);
				tx.Signatures = Encoding.UTF8.GetString(EbicsCrypto.DecryptOrderData(request.Value("SignatureData"), tx.TransactionKey)).TrimStart('\uFEFF');
				tx.OrderAttribute = request.Value("OrderAttribute");
				tx.OrderId = request.Element("OrderDetails")["OrderID", request.Namespace]?.InnerText ?? NewOrderId(orderType);
				transactions[tx.Id] = tx;
				return Reply(request, orderType, "ebicsResponse", $"<TransactionID>{tx.Id}</TransactionID>",
					phase + $"<OrderID>{tx.OrderId}</OrderID>", Ok, string.Empty, Ok);
			}

			byte[] data;
			switch (orderType)
			{
				case "HVU":
				case "HVZ":
					data = VeuList(request, tx);
					break;
				case "HVD":
				case "HVT":
					data = VeuOrderDetails(request, tx);
					if (data == null)
						return Reply(request, orderType, "ebicsResponse", string.Empty, phase, Ok, string.Empty, "091114");
					break;
				default:
					string folder = Path.Combine(Folder, "download", orderType);
					tx.DownloadFile = Directory.Exists(folder) ? Directory.GetFiles(folder).OrderBy(f => f, StringComparer.Ordinal).FirstOrDefault() : null;
					if (tx.DownloadFile == null)
						return Reply(request, orderType, "ebicsResponse", string.Empty, phase, Ok, string.Empty, "090005");
					data = File.ReadAllBytes(tx.DownloadFile);
					break;
			}
			tx.TransactionKey = EbicsCrypto.NewTransactionKey();
			string orderData = EbicsCrypto.EncryptOrderData(data, tx.TransactionKey);
			for (int i = 0; i < orderData.Length; i += SegmentLength)
				tx.Segments.Add(orderData.Substring(i, Math.Min(SegmentLength, orderData.Length - i)));
			transactions[tx.Id] = tx;
			return DownloadSegment(request, tx, 1);
		}

		private string DownloadSegment(Request request, Transaction tx, int segment)
		{
			string staticPart = $"<TransactionID>{tx.Id}</TransactionID>" + (segment == 1 ? $"<NumSegments>{tx.Segments.Count}</NumSegments>" : string.Empty);
			string mutablePart = $"<TransactionPhase>{(segment == 1 ? "Initialisation" : "Transfer")}</TransactionPhase>" +
				$"<SegmentNumber lastSegment=\"{(segment == tx.Segments.Count ? "true" : "false")}\">{segment}</SegmentNumber>";
			string body = DataTransfer(tx.Subscriber, segment == 1 ? tx.TransactionKey : null, tx.Segments[segment - 1]);
			return Reply(request, tx.OrderType, "ebicsResponse", staticPart, mutablePart, Ok, body, Ok);
		}

		/// <summary>The later phases of a transaction: the next segment of a download or an upload, or the receipt.</summary>
		private string NextPhase(Request request)
		{
			string id = request.Value("TransactionID");
			string phase = request.Value("TransactionPhase");
			if (!transactions.TryGetValue(id, out Transaction tx))
				return Reply(request, "?", "ebicsResponse", $"<TransactionID>{id}</TransactionID>", $"<TransactionPhase>{phase}</TransactionPhase>", "091101", string.Empty, Ok);
			string error = Authenticate(request, tx.Subscriber);
			if (error != null)
				return Reply(request, tx.OrderType, "ebicsResponse", $"<TransactionID>{id}</TransactionID>", $"<TransactionPhase>{phase}</TransactionPhase>", error, string.Empty, Ok);
			XmlElement segmentNumber = request.Element("SegmentNumber");
			if (phase == "Transfer" && !tx.IsUpload)
				return DownloadSegment(request, tx, int.Parse(segmentNumber.InnerText));
			if (phase == "Transfer")
			{
				tx.UploadData.Append(request.Value("OrderData"));
				bool last = segmentNumber.GetAttribute("lastSegment") == "true";
				string result = last ? CompleteUpload(tx) : Ok;
				if (last)
					transactions.Remove(id);
				return Reply(request, tx.OrderType, "ebicsResponse", $"<TransactionID>{id}</TransactionID>",
					$"<TransactionPhase>Transfer</TransactionPhase><SegmentNumber lastSegment=\"{(last ? "true" : "false")}\">{segmentNumber.InnerText}</SegmentNumber>",
					Ok, string.Empty, result);
			}
			// Receipt: code 0 confirms the download, its file counts as fetched.
			transactions.Remove(id);
			bool confirmed = request.Value("ReceiptCode") == "0";
			if (confirmed && tx.DownloadFile != null)
			{
				string fetched = Path.Combine(Path.GetDirectoryName(tx.DownloadFile), "fetched");
				Directory.CreateDirectory(fetched);
				File.Move(tx.DownloadFile, Path.Combine(fetched, DateTime.Now.ToString("yyyyMMddHHmmssfff") + "." + Path.GetFileName(tx.DownloadFile)));
			}
			return Reply(request, tx.OrderType, "ebicsResponse", $"<TransactionID>{id}</TransactionID>", "<TransactionPhase>Receipt</TransactionPhase>",
				confirmed ? "011000" : "011001", string.Empty, Ok);
		}

		/// <summary>The last segment of an upload arrived: its signatures are verified and the order is carried out.</summary>
		private string CompleteUpload(Transaction tx)
		{
			var signatures = XDocument.Parse(tx.Signatures).Descendants().Where(e => e.Name.LocalName == "OrderSignatureData")
				.Select(e => new Signature(Child(e, "PartnerID"), Child(e, "UserID"), Child(e, "SignatureValue"))).ToList();
			if (signatures.Count == 0)
				return "091301";
			if (tx.OrderType == "HVE" || tx.OrderType == "HVS")
				return VeuSignature(tx, signatures[0]);
			byte[] data = tx.OrderType == "SPR" ? new byte[] { 0x20 } : EbicsCrypto.DecryptOrderData(tx.UploadData.ToString(), tx.TransactionKey);
			byte[] digest = EbicsCrypto.A005Digest(data);
			foreach (Signature signature in signatures)
			{
				Subscriber signer = Subscriber.Load(Folder, signature.PartnerId, signature.UserId);
				if (!signer.IsReady)
					return "091304";
				if (!EbicsCrypto.VerifyA005(digest, signature.Value, signer.SignatureKey))
					return "091301";
			}
			if (tx.OrderType == "SPR")
			{
				tx.Subscriber.SignatureKey = tx.Subscriber.AuthenticationKey = tx.Subscriber.EncryptionKey = null;
				tx.Subscriber.Save();
				return Ok;
			}
			string upload = Path.Combine(Folder, "upload");
			Directory.CreateDirectory(upload);
			File.WriteAllBytes(Path.Combine(upload, tx.OrderType + "." + tx.OrderId), data);
			// Only an order signature (order attribute O...) counts as a bank-technical signature.
			List<Signature> signers = tx.OrderAttribute.StartsWith("O") ? signatures.GroupBy(s => s.PartnerId + "/" + s.UserId).Select(g => g.First()).ToList() : new List<Signature>();
			if (signers.Count < signaturesRequired)
			{
				Directory.CreateDirectory(Path.Combine(Folder, "veu"));
				new XElement("Order", new XAttribute("OrderType", tx.OrderType), new XAttribute("OrderID", tx.OrderId),
					new XAttribute("PartnerID", tx.Subscriber.PartnerId), new XAttribute("UserID", tx.Subscriber.UserId),
					new XAttribute("Timestamp", Now), new XAttribute("Size", data.Length), new XAttribute("DataDigest", Convert.ToBase64String(digest)),
					signers.Select(s => new XElement("Signer", new XAttribute("PartnerID", s.PartnerId), new XAttribute("UserID", s.UserId), new XAttribute("Timestamp", Now))))
					.Save(VeuFile(tx.OrderType, tx.OrderId));
			}
			return Ok;
		}

		private string NewOrderId(string orderType)
		{
			string upload = Path.Combine(Folder, "upload");
			for (int n = 1; ; n++)
			{
				string id = "A" + n.ToString("000");
				if (!Directory.Exists(upload) || Directory.GetFiles(upload, orderType + "." + id + "*").Length == 0)
					return id;
			}
		}

		private string VeuFile(string orderType, string orderId) => Path.Combine(Folder, "veu", orderType + "." + orderId + ".xml");

		/// <summary>The order of the VEU that HVD, HVT, HVE or HVS name in their order parameters, if the partner has it.</summary>
		private XElement VeuOrder(Transaction tx)
		{
			string file = VeuFile(Request.Value(tx.OrderParams, "OrderType"), Request.Value(tx.OrderParams, "OrderID"));
			XElement order = File.Exists(file) ? XElement.Load(file) : null;
			return order != null && (string)order.Attribute("PartnerID") == Request.Value(tx.OrderParams, "PartnerID") ? order : null;
		}

		private string VeuSignature(Transaction tx, Signature signature)
		{
			XElement order = VeuOrder(tx);
			if (order == null)
				return "091114";
			Subscriber signer = Subscriber.Load(Folder, signature.PartnerId, signature.UserId);
			if (!signer.IsReady)
				return "091304";
			if (!EbicsCrypto.VerifyA005(Convert.FromBase64String((string)order.Attribute("DataDigest")), signature.Value, signer.SignatureKey))
				return "091301";
			string file = VeuFile((string)order.Attribute("OrderType"), (string)order.Attribute("OrderID"));
			if (tx.OrderType == "HVS")
			{
				File.Delete(file);
				string data = Path.Combine(Folder, "upload", order.Attribute("OrderType").Value + "." + order.Attribute("OrderID").Value);
				File.Move(data, data + ".cancelled");
				return Ok;
			}
			if (order.Elements("Signer").Any(s => (string)s.Attribute("PartnerID") == signature.PartnerId && (string)s.Attribute("UserID") == signature.UserId))
				return "091306";
			order.Add(new XElement("Signer", new XAttribute("PartnerID", signature.PartnerId), new XAttribute("UserID", signature.UserId), new XAttribute("Timestamp", Now)));
			if (order.Elements("Signer").Count() >= signaturesRequired)
				File.Delete(file);
			else
				order.Save(file);
			return Ok;
		}

		/// <summary>HVU and HVZ: the orders of the subscriber's partner that wait for signatures.</summary>
		private byte[] VeuList(Request request, Transaction tx)
		{
			bool hvz = tx.OrderType == "HVZ";
			var xml = new StringBuilder($"<?xml version=\"1.0\" encoding=\"UTF-8\"?><{tx.OrderType}ResponseOrderData xmlns=\"{request.Namespace}\">");
			string veu = Path.Combine(Folder, "veu");
			foreach (XElement order in (Directory.Exists(veu) ? Directory.GetFiles(veu, "*.xml") : new string[0]).OrderBy(f => f).Select(XElement.Load)
				.Where(o => (string)o.Attribute("PartnerID") == tx.Subscriber.PartnerId))
			{
				xml.Append("<OrderDetails>").Append(Element("OrderType", order)).Append(Element("OrderID", order));
				if (hvz)
					xml.Append($"<DataDigest SignatureVersion=\"A005\">{order.Attribute("DataDigest").Value}</DataDigest><OrderDataAvailable>true</OrderDataAvailable>");
				xml.Append($"<OrderDataSize>{order.Attribute("Size").Value}</OrderDataSize>");
				if (hvz)
					xml.Append("<OrderDetailsAvailable>true</OrderDetailsAvailable>");
				xml.Append($"<SigningInfo readyToBeSigned=\"true\" NumSigRequired=\"{signaturesRequired}\" NumSigDone=\"{order.Elements("Signer").Count()}\"/>");
				xml.Append(SignerInfos(order)).Append("<OriginatorInfo>").Append(Person(order)).Append("</OriginatorInfo></OrderDetails>");
			}
			return Encoding.UTF8.GetBytes(xml.Append($"</{tx.OrderType}ResponseOrderData>").ToString());
		}

		/// <summary>HVD: digest, summary and signers of an order; HVT: its complete order data. Null for an unknown order.</summary>
		private byte[] VeuOrderDetails(Request request, Transaction tx)
		{
			XElement order = VeuOrder(tx);
			if (order == null)
				return null;
			if (tx.OrderType == "HVT")
			{
				XmlElement flags = Request.Element(tx.OrderParams, "OrderFlags");
				if (flags != null && flags.GetAttribute("completeOrderData") == "true")
					return File.ReadAllBytes(Path.Combine(Folder, "upload", order.Attribute("OrderType").Value + "." + order.Attribute("OrderID").Value));
				return Encoding.UTF8.GetBytes($"<?xml version=\"1.0\" encoding=\"UTF-8\"?><HVTResponseOrderData xmlns=\"{request.Namespace}\"><NumOrderInfos>0</NumOrderInfos></HVTResponseOrderData>");
			}
			string summary = $"Auftragsart {order.Attribute("OrderType").Value}, Auftrag {order.Attribute("OrderID").Value}, {order.Attribute("Size").Value} Bytes, " +
				$"eingereicht von {order.Attribute("PartnerID").Value}/{order.Attribute("UserID").Value} am {order.Attribute("Timestamp").Value}";
			return Encoding.UTF8.GetBytes($"<?xml version=\"1.0\" encoding=\"UTF-8\"?><HVDResponseOrderData xmlns=\"{request.Namespace}\">" +
				$"<DataDigest SignatureVersion=\"A005\">{order.Attribute("DataDigest").Value}</DataDigest>" +
				$"<DisplayFile>{Convert.ToBase64String(Encoding.UTF8.GetBytes(summary))}</DisplayFile>" +
				"<OrderDataAvailable>true</OrderDataAvailable><OrderDetailsAvailable>true</OrderDetailsAvailable>" + SignerInfos(order) + "</HVDResponseOrderData>");
		}

		private static string SignerInfos(XElement order)
		{
			return string.Concat(order.Elements("Signer").Select(s => "<SignerInfo>" + Person(s) + "<Permission AuthorisationLevel=\"E\"/></SignerInfo>"));
		}

		private static string Person(XElement e)
		{
			return Element("PartnerID", e) + Element("UserID", e) + $"<Name>{SecurityElement.Escape((string)e.Attribute("UserID"))}</Name>" +
				$"<Timestamp>{e.Attribute("Timestamp").Value}</Timestamp>";
		}

		private static string Element(string name, XElement from) => $"<{name}>{SecurityElement.Escape((string)from.Attribute(name))}</{name}>";

		private static string Child(XElement parent, string name) => parent.Elements().FirstOrDefault(e => e.Name.LocalName == name)?.Value;

		private static string Now => DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss.fffZ");

		/// <summary>A response in the request's EBICS version: the technical return code in the header, the business one
		/// in the body. Only ebicsResponse messages carry the bank's authentication signature.</summary>
		private string Reply(Request request, string orderType, string root, string staticPart, string mutablePart, string technicalCode, string body, string businessCode)
		{
			Console.WriteLine("{0:HH:mm:ss} {1} {2}/{3}: {4} {5}", DateTime.Now, orderType, request.Value("PartnerID"), request.Value("UserID"), technicalCode, businessCode);
			string xml = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>" +
				$"<{root} xmlns=\"{request.Namespace}\" xmlns:ds=\"{EbicsCrypto.DsNamespace}\" Version=\"{request.Document.DocumentElement.GetAttribute("Version")}\" Revision=\"1\">" +
				$"<header authenticate=\"true\"><static>{staticPart}</static><mutable>{mutablePart}<ReturnCode>{technicalCode}</ReturnCode>" +
				$"<ReportText>{Reports[technicalCode]}</ReportText></mutable></header>" +
				$"<body>{body}<ReturnCode authenticate=\"true\">{businessCode}</ReturnCode></body></{root}>";
			return root == "ebicsResponse" ? EbicsCrypto.Sign(xml, authenticationKey) : xml;
		}

		private sealed class Transaction
		{
			internal readonly string Id = BitConverter.ToString(EbicsCrypto.NewTransactionKey()).Replace("-", string.Empty);
			internal string OrderType;
			internal string OrderId;
			internal string OrderAttribute;
			internal XmlElement OrderParams;
			internal Subscriber Subscriber;
			internal bool IsUpload;
			internal byte[] TransactionKey;
			internal string Signatures;
			internal readonly StringBuilder UploadData = new StringBuilder();
			internal string DownloadFile;
			internal readonly List<string> Segments = new List<string>();
		}

		private sealed class Signature
		{
			internal Signature(string partnerId, string userId, string value)
			{
				PartnerId = partnerId;
				UserId = userId;
				Value = value;
			}

			internal string PartnerId { get; }
			internal string UserId { get; }
			internal string Value { get; }
		}

		/// <summary>The request's elements, found by their local name.</summary>
		private sealed class Request
		{
			internal Request(XmlDocument document)
			{
				Document = document;
				Namespace = document.DocumentElement.NamespaceURI;
			}

			internal XmlDocument Document { get; }
			internal string Namespace { get; }

			internal XmlElement Element(string localName) => Element(Document, localName);

			internal string Value(string localName) => Value(Document, localName);

			internal static XmlElement Element(XmlNode within, string localName) =>
				within?.SelectSingleNode(".//*[local-name()='" + localName + "']") as XmlElement;

			internal static string Value(XmlNode within, string localName) => Element(within, localName)?.InnerText;
		}
	}
}
