using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Xml;
using EbicsBank;
using Xunit;

namespace NorviVo.Tests
{
	/// <summary>
	/// The EBICS jobs of NorviVo as the program runs them: queued in the engine's stand-in (swox.dll, next to NorviVo
	/// here), read and executed by ClassEbicsClientAppl against the bank stand-in (EbicsBank, on a local port), their
	/// results handed back to the queue. The contract set-up sends INI, HIA and HPB through the classes the contract
	/// dialog uses.
	/// </summary>
	public class EbicsJobTests : IClassFixture<EbicsJobTests.Bank>, IDisposable
	{
		/// <summary>One bank for the class; an order needs two signatures there, so uploads wait in its VEU.</summary>
		public sealed class Bank : IDisposable
		{
			public readonly string Folder = Path.Combine(Path.GetTempPath(), "EbicsBank_" + Guid.NewGuid().ToString("N"));
			public readonly int Port;
			public readonly BankServer Server;

			public Bank()
			{
				var probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				Port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
				Server = new BankServer(Folder, 2);
				Server.Start(Port);
			}

			public void Dispose()
			{
				Server.Dispose();
				Directory.Delete(Folder, true);
			}
		}

		private static readonly Assembly NorviVo = Assembly.Load("NorviVo");
		private static readonly string ProgramFolder = Path.GetDirectoryName(NorviVo.Location);
		private readonly Bank bank;
		private readonly string dir = Path.Combine(Path.GetTempPath(), "EbicsJobTests_" + Guid.NewGuid().ToString("N"));

		public EbicsJobTests(Bank bank)
		{
			this.bank = bank;
			Directory.CreateDirectory(dir);
		}

		public void Dispose()
		{
			Directory.Delete(dir, true);
			File.Delete(Path.Combine(ProgramFolder, "swox_jobs.txt"));
			File.Delete(Path.Combine(ProgramFolder, "swox_results.txt"));
		}

		private static object New(string type, params object[] args)
		{
			return Activator.CreateInstance(NorviVo.GetType("NorviVo." + type, true), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args, null);
		}

		/// <summary>Calls a method by name and argument count; out arguments come back in args.</summary>
		private static object Call(object target, string method, params object[] args)
		{
			return target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.First(m => m.Name == method && m.GetParameters().Length == args.Length).Invoke(target, args);
		}

		private static string OutString(object target, string method, params object[] args)
		{
			object[] all = args.Concat(new object[] { null }).ToArray();
			Call(target, method, all);
			return (string)all[all.Length - 1];
		}

		private static void SaveInitstate(object config, int state)
		{
			Call(config, "SaveInitstate", state);
		}

		private string Post(string request)
		{
			object[] args = { "http", "127.0.0.1", bank.Port, "EBICS.aspx", request, null, -1, Path.Combine(dir, "http.log") };
			Call(New("ClassHttp"), "Post", args);
			return (string)args[5];
		}

		/// <summary>The header's and the body's return code of a response.</summary>
		private static string Codes(string response)
		{
			var doc = new XmlDocument();
			doc.LoadXml(response);
			XmlNodeList codes = doc.GetElementsByTagName("ReturnCode", doc.DocumentElement.NamespaceURI);
			return codes[0].InnerText + " " + codes[codes.Count - 1].InnerText;
		}

		/// <summary>
		/// The contract set-up as the contract dialog runs it for a new contract: keys, INI, HIA, the INI letter, HPB
		/// and the acceptance of the bank's keys, each step saving the contract's state.
		/// </summary>
		private object SetUpContract(string folder, string userId)
		{
			object config = New("ClassClientConfiguration", Path.Combine(folder, "SELLAZA.Ebics.001"));
			Call(config, "LoadConfigData");
			Call(config, "SaveDataTableInstitute", "98", "http", "127.0.0.1", "EBICS.aspx", bank.Port, "EBXHOST", "PARTNER1", userId, "Testbank", "Zuerich", "H004");

			Assert.Equal("000000 000000", Codes(Post(OutString(New("ClassOrderTypeIniData", "EBXHOST", "PARTNER1", userId, config, "H004"), "CreateXml"))));
			SaveInitstate(config, 1);
			Assert.Equal("000000 000000", Codes(Post(OutString(New("ClassOrderTypeHiaData", "EBXHOST", "PARTNER1", userId, config, "H004"), "CreateXml"))));
			SaveInitstate(config, 2);
			Call(New("ClassKeyLetter", Field(config, "keysIni"), Field(config, "keysHiaAuth"), Field(config, "keysHiaCryp")),
				"CreateHtmlLetter", "PARTNER1", userId, Path.Combine(folder, "IniBrief.htm"));
			SaveInitstate(config, 3);

			string hpb = OutString(New("ClassOrderTypeHpbData", "EBXHOST", "PARTNER1", userId, config, "H004"), "CreateXml");
			hpb = OutString(New("ClassXmlSigning", Field(config, "keysIni"), Field(config, "keysHiaAuth"), "H004"), "SignEbicsRequest", hpb);
			string response = Post(hpb);
			Assert.Equal("000000 000000", Codes(response));
			Call(New("ClassResponseTypeHpbData", response, config, null, false, "H004"), "ParseResponse");
			SaveInitstate(config, 4);
			Call(config, "AcceptKey");
			SaveInitstate(config, 5);
			return config;
		}

		private static object Field(object target, string name)
		{
			return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
		}

		private static string Job(int nr, int code, string dataFile, string orderParams, int bc, string contractFolder)
		{
			return string.Join("\t", nr, code, string.Empty, string.Empty, dataFile, orderParams, bc, Path.Combine(contractFolder, "log"), contractFolder);
		}

		/// <summary>Queues the jobs in the engine's stand-in, runs NorviVo's job loop and returns what came back.</summary>
		private static string[] RunQueued(params string[] jobs)
		{
			string results = Path.Combine(ProgramFolder, "swox_results.txt");
			File.Delete(results);
			File.WriteAllLines(Path.Combine(ProgramFolder, "swox_jobs.txt"), jobs);
			Call(New("ClassEbicsClientAppl"), "run");
			return File.Exists(results) ? File.ReadAllLines(results) : new string[0];
		}

		private static string ContractLog(string contractFolder)
		{
			string log = Path.Combine(contractFolder, "log");
			return Directory.Exists(log) ? string.Concat(Directory.GetFiles(log).Select(File.ReadAllText)) : "(no log)";
		}

		[Fact]
		public void ContractSetUp_IniHiaAndHpb_LeaveTheContractInitialisedWithTheBanksKeys()
		{
			object config = SetUpContract(dir, "USER0001");

			object reloaded = New("ClassClientConfiguration", Path.Combine(dir, "SELLAZA.Ebics.001"));
			Call(reloaded, "LoadConfigData");
			object[] parameters = new object[12];
			parameters[0] = null;
			Call(reloaded, "GetContractParameters", parameters);
			Assert.Equal(5, parameters[9]);
			object[] accepted = { null };
			string shown = ((string)Call(reloaded, "GetSchluesselDaten4TextBox", accepted)).Replace(" ", string.Empty).Replace("\r\n", string.Empty);
			Assert.True((bool)accepted[0]);
			Assert.All(bank.Server.KeyHashes, hash => Assert.Contains(hash.Replace(" ", string.Empty), shown));
			Assert.True(File.Exists(Path.Combine(bank.Folder, "subscribers", "PARTNER1.USER0001.xml")));
		}

		[Fact]
		public void StatementDownload_BringsTheBanksFileIntoTheDataFileOnce()
		{
			SetUpContract(dir, "USER0002");
			string statement = ":20:STARTUMS\r\n:25:70000/1234567\r\n:28C:1/1\r\n:60F:C240102CHF1000,00\r\n:62F:C240102CHF1000,00\r\n-\r\n";
			string bankFolder = Path.Combine(bank.Folder, "download", "STA");
			Directory.CreateDirectory(bankFolder);
			File.WriteAllText(Path.Combine(bankFolder, "statement.sta"), statement);
			string dataFile = Path.Combine(dir, "mt940.sta");

			string[] first = RunQueued(Job(11, 200, dataFile, "11.EBICS=RCV(STA)", 8836, dir));
			string[] second = RunQueued(Job(12, 200, Path.Combine(dir, "again.sta"), "12.EBICS=RCV(STA)", 8836, dir));

			Assert.True(File.Exists(dataFile), ContractLog(dir));
			Assert.Equal(statement, File.ReadAllText(dataFile));
			Assert.StartsWith("SaveJobResult\t11\t1\t", Assert.Single(first));
			Assert.Contains("EBICS_OK", first[0]);
			Assert.StartsWith("SaveJobResult\t12\t1\t", Assert.Single(second));
			Assert.Contains("EBICS_NO_DOWNLOAD_DATA_AVAILABLE", second[0]);
			Assert.False(File.Exists(Path.Combine(dir, "again.sta")));
		}

		[Fact]
		public void PaymentUpload_SignedPain001ArrivesInTheBankAndWaitsForTheSecondSignature()
		{
			SetUpContract(dir, "USER0003");
			string pain = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\r\n<Document xmlns=\"urn:iso:std:iso:20022:tech:xsd:pain.001.001.03\">\r\n<CstmrCdtTrfInitn><GrpHdr><MsgId>UPLOAD-1</MsgId></GrpHdr></CstmrCdtTrfInitn>\r\n</Document>\r\n";
			string dataFile = Path.Combine(dir, "pain.001.xml");
			File.WriteAllText(dataFile, pain);

			string[] results = RunQueued(Job(21, 130, dataFile, "21.EBICS=SND(XE2)", 700, dir));

			Assert.StartsWith("SaveJobResult\t21\t1\t", Assert.Single(results));
			string received = Directory.GetFiles(Path.Combine(bank.Folder, "upload"), "XE2.*")
				.Single(f => File.ReadAllText(f).Contains("UPLOAD-1"));
			Assert.Equal(pain, File.ReadAllText(received));
			Assert.True(File.Exists(Path.Combine(bank.Folder, "veu", Path.GetFileName(received) + ".xml")));
		}

		[Fact]
		public void Veu_SecondUserFindsTheOrderWithHvzAndReleasesItWithHve()
		{
			SetUpContract(dir, "USER0004");
			string second = Path.Combine(dir, "second");
			SetUpContract(second, "USER0005");
			string dataFile = Path.Combine(dir, "pain.001.xml");
			File.WriteAllText(dataFile, "<?xml version=\"1.0\"?>\r\n<Document><MsgId>VEU-1</MsgId></Document>\r\n");
			Assert.StartsWith("SaveJobResult\t31\t1\t", RunQueued(Job(31, 130, dataFile, "31.EBICS=SND(XE2)", 700, dir)).Single());

			string hvz = Path.Combine(second, "hvz.xml");
			Assert.StartsWith("SaveJobResult\t32\t1\t", RunQueued(Job(32, 259, hvz, "32.EBICS=RCV(HVZ)", 700, second)).Single());
			var list = new XmlDocument();
			list.Load(hvz);
			XmlElement order = list.GetElementsByTagName("OrderDetails", "urn:org:ebics:H004").Cast<XmlElement>()
				.Single(o => o["OriginatorInfo", "urn:org:ebics:H004"]["UserID", "urn:org:ebics:H004"].InnerText == "USER0004");
			string orderId = order["OrderID", "urn:org:ebics:H004"].InnerText;
			string digest = order["DataDigest", "urn:org:ebics:H004"].InnerText;
			Assert.True(File.Exists(Path.Combine(bank.Folder, "veu", "XE2." + orderId + ".xml")));

			string hve = string.Format("33.EBICS=SND(HVE)\\n33.FTXPARAM=<doc><partnerid value=\"PARTNER1\" /><ordertype value=\"XE2\" /><orderid value=\"{0}\" /><hash value=\"{1}\" /></doc>", orderId, digest);
			string[] signed = RunQueued(Job(33, 259, string.Empty, hve, 700, second));

			Assert.StartsWith("SaveJobResult\t33\t1\t", signed.Single());
			Assert.False(File.Exists(Path.Combine(bank.Folder, "veu", "XE2." + orderId + ".xml")), ContractLog(second));
			// The released order has left the VEU: signing it again is refused, and the refusal comes back as the job's result.
			string[] again = RunQueued(Job(34, 259, string.Empty, hve.Replace("33.", "34."), 700, second));
			Assert.StartsWith("SaveJobResult\t34\t9\t", again.Single());
		}

		[Fact]
		public void ZippedDownloadThatCannotBeExtracted_FailsAndStaysWithTheBank()
		{
			SetUpContract(dir, "USER0006");
			string bankFolder = Path.Combine(bank.Folder, "download", "ZZK");
			Directory.CreateDirectory(bankFolder);
			string zip = Path.Combine(bankFolder, "camt054.zip");
			using (var archive = new Ionic.Zip.ZipFile())
			{
				archive.AddEntry("2024/camt054.xml", "<Document />");
				archive.Save(zip);
			}

			string[] results = RunQueued(Job(51, 259, Path.Combine(dir, "camt054.xml"), "51.EBICS=RCV(ZZK)", 8836, dir));

			Assert.StartsWith("SaveJobResult\t51\t9\t", Assert.Single(results));
			Assert.True(File.Exists(zip));
		}

		[Fact]
		public void JobForAContractThatDoesNotExist_HandsItsErrorBack()
		{
			string missing = Path.Combine(dir, "no-contract");

			string[] results = RunQueued(Job(41, 200, Path.Combine(dir, "mt940.sta"), "41.EBICS=RCV(STA)", 8836, missing));

			string result = Assert.Single(results);
			Assert.StartsWith("SaveJobResult\t41\t9\t", result);
			Assert.Contains("Invalid contract", result);
			Assert.False(File.Exists(Path.Combine(missing, "SELLAZA.Ebics.001.xml")));
		}
	}
}
