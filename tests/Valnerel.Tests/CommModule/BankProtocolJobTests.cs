using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Text;
using System.Threading.Tasks;
using Sellaza.Welletro.Valnerel.CommModule.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version211.Accounts.Comm;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version211.Login;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version211.SessionTypes.DTA;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.EvvizaNet;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.Finnova;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.BriritorOfx.Version211;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.BriritorOfx.Version211.SessionTypes;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.BriritorOfx.Version211.SessionTypes.DTA;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.EFinance.SessionTypes;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.EvvizaNet.Login;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.EvvizaNet.Login.CalcLogin;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.EvvizaNet.Login.SmsLogin;
using EDocDownloadHandler = Sellaza.Welletro.Valnerel.CommModule.Jobs.Finnova.SessionTypes.EDocDownloadHandler;
using CAMTDownloader = Sellaza.Welletro.Valnerel.CommModule.Jobs.Finnova.SessionTypes.CAMTDownloader;
using OnBaLogin = Sellaza.Welletro.Valnerel.CommModule.Jobs.Finnova.Login.OnBaLogin;
using DxiHttpManager = Sellaza.Welletro.Valnerel.CommModule.Jobs.DirectNet.DxiHttpManager;
using DxiLoginManager = Sellaza.Welletro.Valnerel.CommModule.Jobs.DirectNet.DxiLoginManager;
using DocumentDownloadHandler = Sellaza.Welletro.Valnerel.CommModule.Jobs.EvvizaNet.SessionTypes.DocumentDownloadHandler;
using SobacoDtaUploadHandler = Sellaza.Welletro.Valnerel.CommModule.Jobs.Sobaco.SessionTypes.DtaUploadHandler;
using Sobaco = Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.Sobaco;
using Sellaza.Welletro.Common.DataContracts;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using XHelper;
using XHelper.ServiceContracts;
using XHelper.ServiceContracts.Data;
using Xunit;

namespace Valnerel.Tests.CommModule
{
    /// <summary>
    /// The EvvizaNet login steps, the e-finance upload body and the Briritor upload log, with stand-ins for the platform.
    /// </summary>
    public class BankProtocolJobTests
    {
        [Fact]
        public void EvvizaNetCalcLogin_AsksTheCalculatorCodeAfterThePassword_ThenEnds()
        {
            var calc = new CalcAuthenticationAlgorithm(null, null, LogType.Application, null, "de", "app", "1", new EvvizaParams(), null);
            var steps = new List<string>();
            // The steps follow each other as the login manager asks for them while every step succeeds.
            IStep step = new CreateSessionStep(null, null, LogType.Application, null, "de", "app", "1", new EvvizaParams(), null);
            while ((step = calc.GetNextStep(new EvvizaLoginResult(), step)) != null && steps.Count < 5)
                steps.Add(step.GetType().Name);

            Assert.Equal(new[] { nameof(SendCredentialsStep), nameof(SendChallengeStepCalc) }, steps);
        }

        /// <summary>
        /// Answers every call with what the given function returns for it.
        /// </summary>
        internal class Stub : RealProxy
        {
            private readonly Func<IMethodCallMessage, object> _answer;

            public Stub(Type type, Func<object> answer) : this(type, call => answer()) { }

            public Stub(Type type, Func<IMethodCallMessage, object> answer) : base(type) { _answer = answer; }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                return new ReturnMessage(_answer(call), null, 0, call.LogicalCallContext, call);
            }
        }

        /// <summary>
        /// The machine's own platform, whose bank server gives the given answers in turn, then none.
        /// </summary>
        internal static IHelperManager Bank(params XHttpWebResponse[] answers) => Bank(new List<string>(), answers);

        /// <summary>
        /// As above, noting the address of every request.
        /// </summary>
        internal static IHelperManager Bank(List<string> urls, params XHttpWebResponse[] answers)
        {
            var platform = new XHelperManager();
            var queue = new Queue<XHttpWebResponse>(answers);
            var http = new Stub(typeof(IHttpWebRequest), call => { urls.Add(((XHttpWebRequestPar)call.Args[0]).Url); return Task.FromResult(queue.Count > 0 ? queue.Dequeue() : null); }).GetTransparentProxy();
            return (IHelperManager)new Stub(typeof(IHelperManager), call => call.MethodName == "get_HttpWebRequest" ? http : call.MethodBase.Invoke(platform, call.Args)).GetTransparentProxy();
        }

        /// <summary>
        /// The service's file store, whose new empty files all get the given path.
        /// </summary>
        internal static IValnerelIntraService Files(string path, Func<IMethodCallMessage, object> other = null) => (IValnerelIntraService)new Stub(typeof(IValnerelIntraService),
            call => call.MethodName == "CreateEmptyFile" ? Task.Run(() => { File.WriteAllBytes(path, new byte[0]); return Guid.NewGuid(); }) : call.MethodName == "GetFilePath" ? Task.FromResult(path) : other?.Invoke(call) ?? Task.FromResult(0)).GetTransparentProxy();

        [Fact]
        public async Task EvvizaNetDocumentDownload_WhenALaterChunkFails_ReportsTheError()
        {
            string root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            try
            {
                var urls = new List<string>();
                var platform = Bank(urls, new XHttpWebResponse { StatusCode = HttpStatusCode.OK, XmlData = "{\"content\":\"UEsFBgAAAAAAAAAAAAAAAAAAAAAAAA==\",\"link\":[{\"@href\":\"/ack/1\"}]}" },
                    new XHttpWebResponse { StatusCode = HttpStatusCode.OK, XmlData = "{\"@href\":\"/chunk/2\"}" },
                    new XHttpWebResponse { StatusCode = (HttpStatusCode)550, XmlData = "{\"id\":\"5\",\"message\":\"Chunk lost\"}" });
                var handler = new DocumentDownloadHandler(Files(Path.Combine(root, "MT940.txt")), platform, new ValnerelLogManager(new XHelperManager()), LogType.Application,
                    new BatchLogDTO(), new EvvizaParams { Url = "bank.example", Encoding = "ISO-8859-1" }, null, null, "MT_940");

                // The first chunk came, the second (asked at the bank's host) did not: the download ends in the bank's error.
                ExeResult result = await handler.ExecuteTask("g", new ContractDetailDTO(), new BatchLogItemDTO { Type = SessionTypeDTO.MT940 });
                Assert.Equal("https://bank.example/chunk/2", urls[2]);
                Assert.Equal(ExeStatus.IspFatalError, result.Status);
                Assert.Equal(5, result.Result.ResultCode);
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }

        [Fact]
        public async Task DirectNetInitialPasswordChange_SendsTheNewPassword()
        {
            string body = null;
            var http = new Stub(typeof(IHttpWebRequest), call => { body = ((XHttpWebRequestPar)call.Args[0]).Message; return Task.FromResult<XHttpWebResponse>(null); }).GetTransparentProxy();
            var platform = (IHelperManager)new Stub(typeof(IHelperManager), () => http).GetTransparentProxy();
            var log = new ValnerelLogManager(new XHelperManager());
            var login = new DxiLoginManager("de", "app", "1", new DxiHttpManager(platform, log, (string)null, null, LogType.Application), null, log, platform, LogType.Application,
                new BatchLogDTO(), new ContractDetailDTO(), null);

            // The new password goes to the bank twice, in Base64 as the login sends the password.
            await login.ChangeInitialPasswordTask("Neu-12345", 1);
            string pwd64 = Convert.ToBase64String(Encoding.UTF8.GetBytes("Neu-12345"));
            Assert.Contains("<NewPassword1>" + pwd64 + "</NewPassword1>", WebUtility.UrlDecode(body));
            Assert.Contains("<NewPassword2>" + pwd64 + "</NewPassword2>", WebUtility.UrlDecode(body));
        }

        [Fact]
        public async Task FinnovaPhotoTanLogin_WritesThePictureAsSent()
        {
            string root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            try
            {
                string path = Path.Combine(root, "PhotoTan.Png");
                byte[] png = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 0xFF, 0x00 };
                var platform = Bank(new XHttpWebResponse { XmlData = "<STATUS>I0000</STATUS><TOKENTYPE>O</TOKENTYPE><CHALLENGE>" + Convert.ToBase64String(png) + "</CHALLENGE>" });
                var intra = Files(path, call => call.MethodName == "GetAttachedFilesByTag" ? Task.FromResult<ListResult<FileInfoDTO>>(null) : null);
                var login = new OnBaLogin(intra, new ValnerelLogManager(new XHelperManager()), LogType.Application, platform, new FinnovaParams { Url = "bank.example", BankShortName = "BK" }, "de");

                // The bank asks for a photo TAN; no dialog answers here, so the login stops at the code, after the picture was written.
                await Record.ExceptionAsync(() => login.LoginTask("g", "secret1", new ContractDetailDTO { Number = "4711" }, new BatchLogDTO(), new BatchLogItemDTO()));
                Assert.Equal(png, File.ReadAllBytes(path));
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }

        [Fact]
        public async Task FinnovaCamt054Get_DownloadsTheAccountsOfTheOverview()
        {
            string root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            try
            {
                string path = Path.Combine(root, "camt054.xml");
                var ini = new Dictionary<string, string>();
                var config = new Stub(typeof(IConfigManager), call =>
                {
                    string key = call.Args[0] + "|" + call.Args[1];
                    if (call.MethodName == "WriteProfileValue") { ini[key] = (string)call.Args[2]; return null; }
                    return ini.TryGetValue(key, out var value) ? value : call.Args[2];
                }).GetTransparentProxy();
                var bank = Bank(new XHttpWebResponse { XmlData = "<STATUS>I0000</STATUS><FILE>BK;Kontouebersicht\n2\n3\n4\n5\n6\nK;CH9300762011623852957;CHF</FILE>" },
                    new XHttpWebResponse { XmlData = "<STATUS>I0000</STATUS><FILE><Document>camt.054</Document></FILE>" },
                    new XHttpWebResponse { XmlData = "<STATUS>I0000</STATUS>" });
                var platform = (IHelperManager)new Stub(typeof(IHelperManager), call => call.MethodName == "get_ConfigManager" ? config : call.MethodBase.Invoke(bank, call.Args)).GetTransparentProxy();
                var handler = new CAMTDownloader(platform, Files(path), new ValnerelLogManager(new XHelperManager()), LogType.Application,
                    new FinnovaParams { Url = "bank.example", BankShortName = "BK" }, "CAMT054GET");

                // The overview lists one account: its statement is downloaded and written.
                ExeResult result = await handler.ExecuteTask("g", new ContractDetailDTO { Number = "4711" }, new BatchLogItemDTO { Type = SessionTypeDTO.CAMT054GET });
                Assert.Equal(ExeStatus.IspContinue, result.Status);
                Assert.Contains("<Document>camt.054</Document>", File.ReadAllText(path));
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }

        private class EDocDownload : EDocDownloadHandler
        {
            public EDocDownload(IHelperManager platform)
                : base(platform, null, new ValnerelLogManager(new XHelperManager()), LogType.Application, new FinnovaParams { Url = "bank.example", BankShortName = "BK" }) { }

            public Task<CommResponse> Answer(string xml) => GetDownloadResponse("g", xml, SessionTypeDTO.EdocFilesDownload, "4711");
        }

        [Fact]
        public async Task FinnovaEDocDownload_ConfirmsOnlyANamedDocument_AndFailsWithTheConfirmation()
        {
            var urls = new List<string>();

            // A document without its name is not confirmed, so the bank keeps it.
            await new EDocDownload(Bank(urls)).Answer("<STATUS>I0000</STATUS><FILE>JVBERi0=</FILE>");
            Assert.Empty(urls);

            // A named document whose confirmation fails is not taken as downloaded.
            CommResponse response = await new EDocDownload(Bank(new XHttpWebResponse { XmlData = "<STATUS>E0042</STATUS><ERR_MSG>Nicht quittiert</ERR_MSG>" }))
                .Answer("<STATUS>I0000</STATUS><FILENAME>Avis.pdf</FILENAME><FILE>JVBERi0=</FILE>");
            Assert.Equal(42, response.Result.ResultCode);
        }

        private class Upload : BaseUploadHandler
        {
            public Upload(IHelperManager platform) : base(platform, null, new ValnerelLogManager(new XHelperManager()), LogType.Application,
                new SellazaParams(), SessionTypeDTO.CenterUpload, null, "S1") { }

            public async Task<string> Send(byte[] file) => (await UploadTask(new FileInfoExt { ContentBytes = file, ValnerelFileInfo = new FileInfoDTO { OriginalPath = "pay.dta" } },
                "pay.dta", 0, 0, 0, 0, 0, 1, new BatchLogItemDTO(), 0, "g", null)).Request;
        }

        [Fact]
        public async Task EFinanceUpload_SendsALatin1FileUnchanged()
        {
            var http = new Stub(typeof(IHttpWebRequest), () => Task.FromResult<XHttpWebResponse>(null)).GetTransparentProxy();
            var platform = (IHelperManager)new Stub(typeof(IHelperManager), () => http).GetTransparentProxy();
            byte[] file = Encoding.GetEncoding("ISO-8859-1").GetBytes("Müller AG, Zürich");

            // The body is sent encoded as ISO-8859-1.
            Assert.Contains("Müller AG, Zürich", await new Upload(platform).Send(file));
        }

        private class DtaUpload : DtaUploadHandler
        {
            public DtaUpload(XHelperManager files, IHelperManager http, IValnerelLogManager log, BriritorOfxParams p)
                : base(null, files, log, LogType.LogByBatchLogId, p, new SessionSharedData()) { SpecificPlatform = http; }

            public Task<string> Send(OfxDtaUploadRequest request) => Post2BankTask("g", request);
        }

        private class DtaFileUpload : DtaUploadHandler
        {
            public string Sent;

            public DtaFileUpload(IValnerelIntraService intra, XHelperManager platform, BriritorOfxParams p)
                : base(intra, platform, new ValnerelLogManager(platform), LogType.Application, p, new SessionSharedData { GetTransactionId = n => n.ToString() }) { }

            protected override Task<string> Post2BankTask(string logGuid, string requestContent)
            {
                Sent = requestContent;
                throw new InvalidOperationException("No bank here");
            }
        }

        [Fact]
        public async Task BriritorDtaUpload_SendsALatin1FileUnchanged()
        {
            byte[] file = Encoding.GetEncoding("ISO-8859-1").GetBytes("Müller AG, Zürich");
            var intra = (IValnerelIntraService)new Stub(typeof(IValnerelIntraService), call => call.MethodName == "GetFileInfo"
                ? (object)Task.FromResult(new FileInfoDTO { OriginalFileSize = file.Length }) : Task.FromResult(file)).GetTransparentProxy();
            var handler = new DtaFileUpload(intra, new XHelperManager(), new BriritorOfxParams { Url = "https://bank.example/ofx/", LanguageCode = "deu" });

            // The request carries the DTA file's own bytes in Base64.
            await handler.DoUploadTask("g", new ContractDetailDTO { Number = "4711" }, new BatchLogItemDTO { FileIds = new List<Guid> { Guid.NewGuid() } });
            Assert.Contains(Convert.ToBase64String(file), handler.Sent);
        }

        [Fact]
        public async Task BriritorStatements_ErrorInTheStatementTransaction_FailsAndKeepsLastDay()
        {
            string account = Guid.NewGuid().ToString("N");
            var platform = Bank(new XHttpWebResponse { XmlData = "<OFX><SIGNONMSGSRSV1><SONRS><STATUS><CODE>0</CODE><SEVERITY>INFO</SEVERITY></STATUS></SONRS></SIGNONMSGSRSV1>" +
                "<BANKMSGSRSV1><STMTTRNRS><TRNUID>1</TRNUID><STATUS><CODE>2000</CODE><SEVERITY>ERROR</SEVERITY><MESSAGE>General error</MESSAGE></STATUS></STMTTRNRS></BANKMSGSRSV1></OFX>" });
            var manager = new AccountManager(null, platform, new ValnerelLogManager(new XHelperManager()), LogType.Application, "4711",
                new SessionSharedData { GetTransactionId = n => n.ToString() }, new BriritorOfxParams { Url = "https://bank.example/ofx/", LanguageCode = "deu" });

            // The bank took the sign-on but refused the statement: the run fails and asks for the same range next time.
            AccountStatementResult result = await manager.GetTransactions(SessionTypeDTO.MT940, account, "8307");
            Assert.Equal(2000, result.Result.ResultCode);
            Assert.Null(platform.ConfigManager.GetProfileValue("B8307_K" + account, "LastDay", null, ".\\BriritorPhoenix.Ini"));
        }

        [Fact]
        public async Task SobacoDtaUpload_SendsALatin1FileUnchanged()
        {
            byte[] file = Encoding.GetEncoding("ISO-8859-1").GetBytes("Müller AG, Zürich");
            byte[] body = null;
            var http = new Stub(typeof(IHttpWebRequest), call => { var r = (XHttpWebRequestPar)call.Args[0]; body = r.RequestEncoding.GetBytes(r.Message); return Task.FromResult<XHttpWebResponse>(null); }).GetTransparentProxy();
            var intra = (IValnerelIntraService)new Stub(typeof(IValnerelIntraService), call => call.MethodName == "GetFileInfo"
                ? (object)Task.FromResult(new FileInfoDTO { OriginalFileSize = file.Length, OriginalPath = "pay.dta" }) : Task.FromResult(file)).GetTransparentProxy();
            var log = new ValnerelLogManager(new XHelperManager());
            var handler = new SobacoDtaUploadHandler(null, (IHelperManager)new Stub(typeof(IHelperManager), () => http).GetTransparentProxy(), log, LogType.Application,
                new FileManager(new XHelperManager(), intra, log, LogType.Application), new Sobaco.SobacoParams { Url = "bank.example" }, new Sobaco.SessionSharedData());

            // The multipart body goes to the bank with the DTA file's own bytes.
            await handler.ExecuteTask("g", new ContractDetailDTO(), new BatchLogItemDTO { FileIds = new List<Guid> { Guid.NewGuid() } });
            Assert.Contains("Müller AG, Zürich", Encoding.GetEncoding("ISO-8859-1").GetString(body));
        }

        [Fact]
        public async Task BriritorDtaUpload_LogsNeitherTheSignOnNorThePaymentFile()
        {
            var http = new Stub(typeof(IHttpWebRequest), () => Task.FromResult<XHttpWebResponse>(null)).GetTransparentProxy();
            var platform = (IHelperManager)new Stub(typeof(IHelperManager), () => http).GetTransparentProxy();
            string root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            try
            {
                string batchLog = Path.Combine(root, "batch.log");
                var p = new BriritorOfxParams { Url = "https://bank.example/ofx/", LanguageCode = "deu" };
                var request = new OfxDtaUploadRequest { SignOnMsgsRqV1 = new SignonRequestMessageSetV1("4711-0815", p, false),
                    BriritorDtaMsgsRqV1 = new BRIRITOR_DTAMSGSRQV1 { DtaUlTrnRq = new BRIRITOR_DTAULTRNRQ { DtaUlRq = new BRIRITOR_DTAULRQ { DtaFileContent = "UGF5bWVudA==" } } } };

                // The DTA and the pain.001 upload log the post, but not the contract number nor the file.
                var files = new XHelperManager(root);
                await new DtaUpload(files, platform, new ValnerelLogManager(files, batchLog), p).Send(request);
                string text = File.ReadAllText(batchLog);
                Assert.Contains("https://bank.example/ofx/", text);
                Assert.DoesNotContain("4711-0815", text);
                Assert.DoesNotContain("UGF5bWVudA==", text);
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }
    }
}
