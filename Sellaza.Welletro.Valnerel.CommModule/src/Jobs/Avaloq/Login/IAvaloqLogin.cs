/*
 * Login contract: ExecuteLogin returns an authenticated result for a request and a batch log item,
 * and logout comes in a blocking form and an asynchronous form.
 */
using System.Threading.Tasks;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.Avaloq;
using Sellaza.Welletro.Valnerel.DataContracts;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.Avaloq.Login
{
    public interface IAvaloqLogin
    {
        Task<AuthenticatedResult>  ExecuteLogin(LoginRequest request, BatchLogItemDTO batchLogItem);
        void Logout();
        Task LogoutAsync();
    }
}
