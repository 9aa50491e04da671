using System;
using System.Net;
using System.Threading.Tasks;
using Sellaza.Welletro.Valnerel.CommModule.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.QuickLink;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.QuickLink.Sessions;
using Sellaza.Welletro.Valnerel.DataContracts;
using XHelper;
using Xunit;

namespace Valnerel.Tests.CommModule
{
    public class QuickLinkJobTests
    {
        [Fact]
        public async Task Pain001Upload_WithoutAFile_ReportsTheMissingFile()
        {
            var platform = new XHelperManager();
            // The batch log has no files, so there is nothing to upload.
            var handler = new Pain001Handler(null, platform, new ValnerelLogManager(platform), LogType.Application, new BatchLogDTO(), new QuickLinkParams(), new CookieCollection());

            ExeResult result = await handler.ExecuteTask(Guid.NewGuid().ToString(), new ContractDetailDTO(), new BatchLogItemDTO());

            // A missing file is reported as IspFatalError with this description rather than
            // thrown.
            Assert.Equal(ExeStatus.IspFatalError, result.Status);
            Assert.Equal("Cannot locate P001 file", result.Result.ResultDescription);
        }
    }
}
