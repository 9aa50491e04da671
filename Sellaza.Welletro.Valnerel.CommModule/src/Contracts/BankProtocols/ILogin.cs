/*
 * Login contract: log in with a contract and batch log, returning an ExeResult; check whether
 * login is needed; log out.
 */
using System.Threading.Tasks;
using Sellaza.Welletro.Valnerel.DataContracts;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols
{
    public interface ILogin
    {
        Task<ExeResult> LoginTask(ContractDetailDTO contract, BatchLogDTO batchLog);
        Task<bool> IsLoginRequiredTask();
        Task LogoutTask(ContractDetailDTO contract);
    }
}
