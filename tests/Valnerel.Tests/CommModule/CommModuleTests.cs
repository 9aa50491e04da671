using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Ionic.Zlib;
using Sellaza.Welletro.Valnerel.CommModule;
using Sellaza.Welletro.Valnerel.CommModule.Common.Crypto;
using Sellaza.Welletro.Valnerel.CommModule.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Common.Util;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version211.Accounts;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.BriritorOfx.Version211.SessionTypes;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.DirectNet;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.Ebics;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.QuickLink;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.TORLEVEX;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using XHelper;
using XHelper.Crypto;
using Xunit;
using FinnovaProtocol = Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.Finnova;
using FinnovaTypes = Sellaza.Welletro.Valnerel.CommModule.Jobs.Finnova.SessionTypes;
using MiroTroProtocol = Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.MiroTroBanking;
using MiroTroTypes = Sellaza.Welletro.Valnerel.CommModule.Jobs.MiroTroBanking.SessionTypes;

namespace Valnerel.Tests.CommModule
{
    /// <summary>
    /// The local rules the CommModule bank jobs rest on, with XHelper as their platform.
    /// </summary>
    public class CommModuleTests
    {
        [Fact]
        public void Worker_ChoosesTheJobForTheContractType_NotImplementedTypesThrow()
        {
            var worker = new Worker(new XHelperManager(), null);

            Assert.IsType<DirectNetJob>(new DirectNetContractDTO().Accept(worker));
            Assert.IsType<QuickLinkJob>(new QuickLinkContractDTO().Accept(worker));
            Assert.Throws<NotImplementedException>(() => new AlvierContractDTO().Accept(worker));
            Assert.Throws<NotImplementedException>(() => new InterSysContractDTO().Accept(worker));
        }

        [Fact]
        public void IsclntConfig_OverridesOnlyListedBanksThatSwitchThemOn()
        {
            string config = @".\isclnt.config.txt";
            File.WriteAllLines(config, new[] { "[790]", "OverwriteParameters=Y", "Fqdn=test.bank.example", "StartDate=20240101", "IBAN=CH0000000000000000000", "[8307]", "OverwriteParameters=N", "Fqdn=other.example" });
            try
            {
                var listed = Tasks("790");
                Assert.True(listed.OverrideParams.Initialized);
                Assert.Equal("test.bank.example", listed.OverrideParams.Fqdn);
                Assert.Equal("20240101", listed.OverrideParams.StartDate);
                Assert.Equal("CH0000000000000000000", listed.OverrideParams.IBAN);

                Assert.False(Tasks("8307").OverrideParams.Initialized);
                Assert.False(Tasks("1234").OverrideParams.Initialized);
            }
            finally
            {
                File.Delete(config);
            }
        }

        private static QuickLinkTasks Tasks(string bankId)
        {
            var platform = new XHelperManager();
            var contract = new QuickLinkContractDTO(new ContractDetailDTO { BankId = bankId });
            return new QuickLinkTasks(new ValnerelLogManager(platform), LogType.Application, null, contract, new BatchLogDTO(), platform, "de");
        }

        [Fact]
        public void PainFile_FirstTagBeforeTheStopTag()
        {
            byte[] pain = Encoding.UTF8.GetBytes("<Document><CstmrCdtTrfInitn><GrpHdr><MsgId>M1</MsgId><NbOfTxs>2</NbOfTxs></GrpHdr>" +
                "<PmtInf><PmtInfId>P1</PmtInfId><InstrPrty>HIGH</InstrPrty></PmtInf></CstmrCdtTrfInitn></Document>");

            Assert.Equal("2", PainFileParser.ExtractFirstOf(pain, "NbOfTxs", "PmtInf"));
            Assert.Equal("", PainFileParser.ExtractFirstOf(pain, "InstrPrty", "PmtInf"));
            Assert.Equal("DETAIL_ADVICE_SINGLE", PainFileParser.XmlTagToAdviceType("SIA"));
            Assert.Equal("NO_ADVICE", PainFileParser.XmlTagToAdviceType("XYZ"));
        }

        [Fact]
        public void EbicsOrderData_AesWithTransactionKey_RoundTrip()
        {
            var platform = new XHelperManager();
            using (var bank = new RSACryptoServiceProvider(2048))
            {
                var p = bank.ExportParameters(false);
                var response = new AESManager(platform.CryptoManager).Encrypt("<Document>order data</Document>", Convert.ToBase64String(p.Modulus), Convert.ToBase64String(p.Exponent));

                byte[] key = bank.Decrypt(Convert.FromBase64String(response.TransactionKeyB64), false);
                Assert.Equal(response.Key, key);
                var aes = new XAES { Key = key, IV = new byte[16] };
                byte[] compressed = aes.Decrypt(Convert.FromBase64String(response.CipherB64));
                Assert.Equal("<Document>order data</Document>", ZlibStream.UncompressString(compressed));
            }
        }

        [Fact]
        public async Task BriritorDownload_AccountWithoutBankAccount_EndsWithAnError()
        {
            var platform = new XHelperManager();
            var log = new ValnerelLogManager(platform);
            var accounts = new List<AccountInfo> { new AccountInfo() };
            var camt = await new CamtDownloadHandler(null, platform, log, LogType.Application, new BriritorOfxParams(), new SessionSharedData(), "1", accounts)
                .ExecuteTask("g", new ContractDetailDTO(), new BatchLogItemDTO());
            var esr = await new EsrDownloadHandler(null, platform, log, LogType.Application, new BriritorOfxParams(), new SessionSharedData(), "1", accounts)
                .ExecuteTask("g", new ContractDetailDTO(), new BatchLogItemDTO());

            Assert.Equal(ExeStatus.IspError, camt.Status);
            Assert.Equal(1, camt.Result.ResultCode);
            Assert.Equal(ExeStatus.IspError, esr.Status);
            Assert.Equal(1, esr.Result.ResultCode);
        }

        [Fact]
        public async Task BatchLogFileLogger_WritesTheBatchLogAndTakesOverTheTempLog()
        {
            string root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            try
            {
                var platform = new XHelperManager(root);
                string batchLog = Path.Combine(root, "batch.log");
                var log = new ValnerelLogManager(platform, batchLog);

                Assert.True(await log.DebugTask(LogType.LogByBatchLogId, "step {0} of {1}", 1, 2));
                Assert.True(await log.InfoTask(LogType.Temporary, "before the batch log was known"));
                Assert.True(await log.AppendAllTextFromTempLogTask());
                Assert.False(await log.InfoTask(LogType.LogByBatchLogId, "missing {1}", "argument"));

                string text = File.ReadAllText(batchLog);
                Assert.Contains("step 1 of 2", text);
                Assert.Contains("before the batch log was known", text);
                Assert.DoesNotContain("missing", text);
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }

        [Fact]
        public async Task AddFile2BatchLogItem_ContentNotWritten_FailsWithoutLinkingTheFile()
        {
            string missing = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "resp.txt");
            var calls = new List<string>();
            var intra = (IValnerelIntraService)new BankProtocolJobTests.Stub(typeof(IValnerelIntraService), call => { calls.Add(call.MethodName);
                return call.MethodName == "CreateEmptyFile" ? Task.FromResult(Guid.NewGuid()) : call.MethodName == "GetFilePath" ? (object)Task.FromResult(missing) : Task.FromResult(0); }).GetTransparentProxy();
            var platform = new XHelperManager();
            var item = new BatchLogItemDTO { FileIds = new List<Guid>() };

            // The service's path cannot be written: the file is neither linked nor saved, and the caller is told.
            Assert.False(await new FileManager(platform, intra, new ValnerelLogManager(platform), LogType.Application)
                .AddFile2BatchLogItem(item, new ContractDetailDTO(), "resp.txt", "<Response/>", "AUTO.PTK.OFX", FilePurposeDTO.Response));
            Assert.Empty(item.FileIds);
            Assert.DoesNotContain("SaveBatchLogItem", calls);
        }

        [Fact]
        public async Task FinnovaDtaCheck_RejectedStandingOrder_KeepsTheFile()
        {
            var log = new ValnerelLogManager(new XHelperManager());
            string dta = "\r\n01" + new string('0', 46) + "828" + "00" + "PAYMENT-REF-0001" + "\r\n";
            var errors = new List<FinnovaProtocol.ErrPaym> { new FinnovaProtocol.ErrPaym { PaymExtlRefNr = "PAYMENT-REF-0001" } };

            string corrected = await new FinnovaTypes.DtaChecker(log, LogType.Application).DoCorrection(new FinnovaTypes.HolidayCalendar(log, LogType.Application), dta, errors);

            Assert.Equal(dta, corrected);
        }

        [Fact]
        public async Task MiroTroDtaCheck_RejectedCreditRecord_KeepsTheFile()
        {
            var log = new ValnerelLogManager(new XHelperManager());
            string dta = "\r\n01" + new string('0', 46) + "831" + "00" + "PAYMENT-REF-0001" + "\r\n";
            var errors = new List<MiroTroProtocol.ErrPaym> { new MiroTroProtocol.ErrPaym { PaymExtlRefNr = "PAYMENT-REF-0001" } };

            string corrected = await new MiroTroTypes.DtaChecker(log, LogType.Application).DoCorrection(new MiroTroTypes.HolidayCalendar(log, LogType.Application), dta, errors);

            Assert.Equal(dta, corrected);
        }

        [Fact]
        public async Task TorlevexLogin_UserCancelsTheCredentialDialog_EndsWithoutLoggingIn()
        {
            var urls = new List<string>();
            MetaXchangeDTO answer = null;
            // The user presses Cancel in the dialog asking for the missing password.
            var intra = (IValnerelIntraService)new BankProtocolJobTests.Stub(typeof(IValnerelIntraService), call => {
                if (call.MethodName == "NeedUserInput")
                {
                    var buttons = (MetaDataButtonsDTO)call.Args[2];
                    buttons.Data = buttons.Cancel;
                    answer = new MetaXchangeDTO { MetaPage = (MetaDataPageDTO)call.Args[1], Buttons = buttons };
                    return Task.FromResult(default(ExecStateDTO));
                }
                return call.MethodName == "GetUserInput" ? (object)Task.FromResult(answer) : Task.FromResult(0); }).GetTransparentProxy();
            var contract = new TORLEVEXContractDTO(new ContractDetailDTO { BankId = "8800", Number = "4711", AuthMethod = new AuthenticationMethodDTO() });
            var job = new TORLEVEXJob(BankProtocolJobTests.Bank(urls), contract);
            var item = new BatchLogItemDTO();
            await job.SetData(intra, new ValnerelLogManager(new XHelperManager()), new BatchLogDTO(), item, contract.Contract, "de", LogType.Application);

            ExeResult result = await job.ExecLogin(item);

            Assert.Equal(ExeStatus.IspTerminate, result.Status);
            Assert.Empty(urls);
        }

        [Fact]
        public async Task ConfirmReceivedFile_ServiceFailsToUpdateTheFile_ReportsAnError()
        {
            string path = Path.GetTempFileName();
            try
            {
                File.WriteAllText(path, "<Document/>");
                var intra = (IValnerelIntraService)new BankProtocolJobTests.Stub(typeof(IValnerelIntraService), call =>
                    call.MethodName == "UpdateFile" ? Task.FromException(new IOException("The database is locked")) : Task.FromResult(0)).GetTransparentProxy();
                var platform = new XHelperManager();

                Result result = await new FileManager(platform, intra, new ValnerelLogManager(platform), LogType.Application)
                    .ConfirmReceivedFile("g", new CommModuleFileInfo { FileId = Guid.NewGuid(), FullFilePath = path });

                Assert.NotEqual(0, result.ResultCode);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public async Task DownloadedEDocuments_GetTheContractTypesExtension()
        {
            var formats = new List<string>();
            var intra = (IValnerelIntraService)new BankProtocolJobTests.Stub(typeof(IValnerelIntraService), call => {
                if (call.MethodName == "CreateEmptyFile") formats.Add((string)call.Args[6]);
                return call.MethodName == "CreateEmptyFile" ? Task.FromResult(Guid.NewGuid()) : (object)Task.FromResult("Content.xml"); }).GetTransparentProxy();
            var platform = new XHelperManager();

            // The e-documents download of MiroTro e-banking stores the bank's content file.
            await new FileManager(platform, intra, new ValnerelLogManager(platform), LogType.Application).CreateFile4DownloadedContentTask(
                new ContractDetailDTO { Type = ContractTypeDTO.MiroTroBanking }, new BatchLogItemDTO { Type = SessionTypeDTO.EdocumentsDownload }, FilePurposeDTO.EbankingDownloadedCommonType);

            Assert.Equal(new[] { "EDOC.CONTENT.SELLAZA" }, formats);
        }

        [Fact]
        public async Task EbicsHpb_StoredConfigurationWithoutTheClientKeys_NamesTheMissingKey()
        {
            var platform = new XHelperManager();
            var intra = (IValnerelIntraService)new BankProtocolJobTests.Stub(typeof(IValnerelIntraService), () => Task.FromResult(0)).GetTransparentProxy();
            var contract = new EbicsStandardContractDTO(new ContractDetailDTO { BankId = "8836", Number = "4711" }, "EBXHOST")
            {
                Url = "https://bank.example/ebics", PartnerId = "PARTNER1", UserId = "USER0001",
                CryptoClientPrivateKey = "<DataSetClientConfig />", KeyLetterFileId = Guid.NewGuid()
            };
            var job = new EbicsStandardJob(platform, contract);
            var item = new BatchLogItemDTO { Type = SessionTypeDTO.EbicsUploadHpb };
            await job.SetData(intra, new ValnerelLogManager(platform), new BatchLogDTO(), item, contract.Contract, "de", LogType.Application);

            await job.ExecuteBatchLogItem(item);

            Assert.Equal(ItemExecStateDTO.Failed, item.State);
            Assert.Contains("Cannot load '{RSA@INI}'", item.DetailInfo);
        }
    }
}
