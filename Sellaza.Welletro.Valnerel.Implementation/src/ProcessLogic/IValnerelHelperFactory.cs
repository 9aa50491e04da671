/// Provides infrastructure that is provided by DiBA and cannot be realized in implementation.dll
using Sellaza.Welletro.Valnerel.EntityContracts;
using Sellaza.Welletro.SystemAccess.Service.DataContracts;

namespace Sellaza.Welletro.Valnerel.Implementation.ProcessLogic
{
    /// <summary>
    /// Provides infrastructure to VALNEREL. The implementation of this interface is supposed to be provided by DiBA.
    /// </summary>
    public interface IValnerelHelperFactory
    {
        /// <summary>
        /// Gets a new instance of IHelperManager. Used by VALNEREL to verify the user.
        /// </summary>
        XHelper.ServiceContracts.IHelperManager HelperManager { get; }

        /// <summary>
        /// Gets a new instance of IEntityProvider to perform database operations.
        /// </summary>
        /// <returns>An IEntityProvider</returns>
        IEntityProvider GetEntityProvider();

        /// <summary>
        /// Gets a new instance of IValnerelCallbackSvcProvider to call DiBA on the callback url
        /// </summary>
        IValnerelCallbackSvcProvider ValnerelCallbackSvcProvider { get; }

        /// <summary>
        /// Gets user token
        /// </summary>
        UserTokenDTO UserToken { get; }
    }
}
