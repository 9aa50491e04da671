using System.Threading.Tasks;
using Sellaza.Welletro.Valnerel.DataContracts;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx
{
    /// <summary>
    /// BRIRITOR OFX session: log in, execute batch items and log out. The login result is an ExeResult.
    /// </summary>
    public interface IBriritorOfx 
    {
        Task<ExeResult> LoginTask(BatchLogDTO batchLog, BatchLogItemDTO batchLogItem);
        Task LogOutTask();
        Task<bool> IsLoginRequiredTask();
        Task<ExeResult> ExecuteTask(string logGuid, BatchLogItemDTO batchLogItem);
    }
}
