/*
 * Runs one batch log item for a contract detail under a log id, returning an ExeResult, and
 * exposes a read-only SetSessionInactive flag.
 */
using System.Threading.Tasks;
using Sellaza.Welletro.Valnerel.DataContracts;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols
{
    public interface ISessionHandler
    {
        Task<ExeResult> ExecuteTask(string logGuid, ContractDetailDTO contractDetail, BatchLogItemDTO batchLogItem);
        bool SetSessionInactive { get; }
        
    }
}
