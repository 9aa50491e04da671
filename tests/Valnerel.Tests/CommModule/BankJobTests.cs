using System;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading.Tasks;
using Sellaza.Welletro.Common.DataContracts;
using Sellaza.Welletro.Valnerel.CommModule;
using Sellaza.Welletro.Valnerel.CommModule.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.Sobaco;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.MiroTroBanking;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using XHelper;
using Xunit;

namespace Valnerel.Tests.CommModule
{
    /// <summary>
    /// The worker's per-contract runs and the Sobaco session, with XHelper as their platform.
    /// </summary>
    public class BankJobTests
    {
        /// <summary>
        /// Finds no batch and counts the lookups; the pending list cannot be fetched.
        /// </summary>
        private class OfflineService : RealProxy
        {
            public int Lookups;

            public OfflineService() : base(typeof(IValnerelIntraService)) { }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                object result = null;
                if (call.MethodName == "FindBatchLogById")
                {
                    Lookups++;
                    result = Task.FromResult(default(BatchLogDTO));
                }
                else if (call.MethodName == "GetPendingBatchLogList")
                {
                    result = Task.FromException<ListResult<BatchLogInternalDTO>>(new InvalidOperationException("offline"));
                }
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }

        [Fact]
        public async Task Worker_AfterARunThatFailed_RunsTheContractAgain()
        {
            var service = new OfflineService();
            var worker = new Worker(new XHelperManager(), (IValnerelIntraService)service.GetTransparentProxy());
            Guid contract = Guid.NewGuid();

            await Assert.ThrowsAsync<InvalidOperationException>(() => worker.Run(Guid.NewGuid(), contract, "de"));
            await Assert.ThrowsAsync<InvalidOperationException>(() => worker.Run(Guid.NewGuid(), contract, "de"));

            Assert.Equal(2, service.Lookups);
        }

        [Fact]
        public async Task Sobaco_NewSession_NeedsALogin()
        {
            var platform = new XHelperManager();
            var sobaco = new Sellaza.Welletro.Valnerel.CommModule.Jobs.Sobaco.Sobaco(platform, new ValnerelLogManager(platform), LogType.Application, null, new SobacoParams(), new ContractDetailDTO());

            Assert.True(await sobaco.IsLoginRequiredTask());
        }

        [Fact]
        public async Task MiroTroBanking_FirstSetData_BuildsTheBankParameters()
        {
            var platform = new XHelperManager();
            var job = new MiroTroBankingMTanJob(platform, new MiroTroBankingStandardContractDTO());

            Assert.Null(await Record.ExceptionAsync(() => job.SetData(null, new ValnerelLogManager(platform), new BatchLogDTO(), new BatchLogItemDTO(), new ContractDetailDTO { BankId = "444" }, "de", LogType.Application)));
        }
    }
}
