using Sellaza.Welletro.Valnerel.CommModule;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.EntityContracts;
using Sellaza.Welletro.Valnerel.Implementation.Resources;
using Sellaza.Welletro.Valnerel.ServiceContracts;
using System;

namespace Sellaza.Welletro.Valnerel.Implementation.Converters
{
    /// <summary>
    /// Supplies authentication and session configuration lookups to the converters.
    /// </summary>
    interface IConfigProvider
    {
        /// <summary>
        /// Finds an AuthenticationMethod based on its contract type and current mode
        /// </summary>
        /// <param name="contractType">Contract type</param>
        /// <param name="authMode">Current mode</param>
        /// <param name="bankId">Bank id</param>
        AuthenticationMethodDTO GetAuthMethodByType(ContractTypeDTO contractType, AuthModeDTO authMode, String bankId);
        /// <summary>
        /// Fetches a bank specific hardware token.
        /// </summary>
        HardwareTokenDTO GetHardwareToken(AuthenticationMethodDTO m,String bankId);

        /// <summary>
        /// Fetches the session name for a session type
        /// </summary>
        /// <param name="sessionType">A session type</param>
        /// <returns>String</returns>
        String GetSessionName(SessionTypeDTO sessionType);

        /// <summary>
        /// Fetches the session group for a session type
        /// </summary>
        /// <param name="sessionType">A session type</param>
        /// <returns>String</returns>
        SessionGroupDTO GetSessionGroup(SessionTypeDTO sessionType);
    }


}
