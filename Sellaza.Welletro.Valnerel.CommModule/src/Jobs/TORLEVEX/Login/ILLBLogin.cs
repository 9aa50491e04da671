/*
 * Declares the TORLEVEX login contracts: one login-and-logout service that yields an authenticated
 * result, and single login steps that can be chained.
 */
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.TORLEVEX;
using System.Net;
using System.Threading.Tasks;
using Sellaza.Welletro.Valnerel.DataContracts;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.TORLEVEX.Login
{
    public interface ILLBLogin
    {
        Task<AuthenticatedResult> ExecuteLogin(LoginRequest torlevexLoginRequest, BatchLogItemDTO batchLogItem);
        Task Logout();
    }

    public interface ILoginStep
    {
        Response ExecuteWebMethod();
        string GetActionUrl();
        /// <summary>
        /// Returns another step object, so steps can follow one another; IsLoginComplete and
        /// AuthenticationCookies report the outcome.
        /// </summary>
        Task<ILoginStep> ExecuteStep();
        void SetParams(TORLEVEXParams webParams);

        bool IsLoginComplete { get; }
        CookieCollection AuthenticationCookies { get; }
    }
}
