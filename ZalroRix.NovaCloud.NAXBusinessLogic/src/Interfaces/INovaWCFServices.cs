/*
 * Contract that resolves a service client for a contract type and exposes a user token that
 * callers can clear.
 */
using Sellaza.Welletro.Common.Communication;
using Sellaza.Welletro.SystemAccess.Service.DataContracts;


namespace ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces
{
    public interface INovaWCFServices
    {
        ServiceClient<T> Resolve<T>() where T : class;
        UserTokenDTO UserToken { get; }
        void ClearCachedUserToken();
    }
}
