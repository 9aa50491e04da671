using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using Sellaza.Welletro.Valnerel.CommModule.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.QuickLink;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.QuickLink.Sessions;
using Sellaza.Welletro.Valnerel.DataContracts;
using XHelper;
using XHelper.ServiceContracts.Data;
using Xunit;

namespace Valnerel.Tests.CommModule
{
    public class QuickLinkJobTests
    {
        [Fact]
        public async Task Pain001Upload_WithoutAFile_ReportsTheMissingFile()
        {
            var platform = new XHelperManager();
            var handler = new Pain001Handler(null, platform, new ValnerelLogManager(platform), LogType.Application, new BatchLogDTO(), new QuickLinkParams(), new CookieCollection());

            ExeResult result = await handler.ExecuteTask(Guid.NewGuid().ToString(), new ContractDetailDTO(), new BatchLogItemDTO());

            Assert.Equal(ExeStatus.IspFatalError, result.Status);
            Assert.Equal("Cannot locate P001 file", result.Result.ResultDescription);
        }

        [Fact]
        public async Task IsoDownload_OfAZipStoredWithTheItem_Succeeds()
        {
            string root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            try
            {
                // The bank sends camt053.xml in a zip archive, which the service stores with the batch item.
                var platform = BankProtocolJobTests.Bank(new XHttpWebResponse { StatusCode = HttpStatusCode.OK, XmlData = "{\"camt053_datei_inhalt\":\"UEsDBBQAAAAAAAkMkV2PWIwDCwAAAAsAAAALAAAAY2FtdDA1My54bWw8RG9jdW1lbnQvPlBLAQIUAxQAAAAAAAkMkV2PWIwDCwAAAAsAAAALAAAAAAAAAAAAAACAAQAAAABjYW10MDUzLnhtbFBLBQYAAAAAAQABADkAAAA0AAAAAAA=\"}" });
                var intra = BankProtocolJobTests.Files(Path.Combine(root, "Camt053.xml"), call => call.MethodName == "StoreZipContent2BatchLogItem" ? Task.FromResult(true) : null);
                var handler = new IsoDownloadHandler(intra, platform, new ValnerelLogManager(new XHelperManager()), LogType.Application, new BatchLogDTO(), Guid.NewGuid(),
                    new QuickLinkParams { Url = "https://bank.example", Encoding = "UTF-8" }, "camt053", new CookieCollection(), new QuickLinkOverrideParameters(), "de");

                ExeResult result = await handler.ExecuteTask(Guid.NewGuid().ToString(), new ContractDetailDTO(), new BatchLogItemDTO { Type = SessionTypeDTO.MESSAGE_DOWNLOAD_053 });

                Assert.Equal(ExeStatus.IspContinue, result.Status);
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }
    }
}
