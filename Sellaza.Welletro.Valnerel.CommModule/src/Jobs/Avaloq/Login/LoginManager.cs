using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using XHelper.ServiceContracts;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.Avaloq.Login
{
    /// <summary>
    /// Chooses the login for an Avaloq contract; the Airlock REST login is the one this module has.
    /// </summary>
    public class LoginManager
    {
        public IAvaloqLogin GetLoginManager(IAvaloqManager avaloqManager, AvaloqContractDTO avaloqContract, IValnerelIntraService valnerelIntraService,
            IValnerelLogManager valnerelLogger, LogType logType, IHelperManager specificPlatform, BatchLogDTO batchLog, string languageCode)
        {
            return new AirlockREST(avaloqManager, avaloqContract, valnerelIntraService, valnerelLogger, logType, specificPlatform, batchLog, languageCode);
        }
    }
}
