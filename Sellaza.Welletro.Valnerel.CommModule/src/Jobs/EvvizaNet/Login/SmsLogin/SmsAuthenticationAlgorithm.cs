/*
 * Declares the SMS login algorithm as a subclass that overrides no members, so every step choice
 * and every piece of shared state comes from AuthenticationAlgorithmBase, and the class only
 * forwards its construction arguments.
 */
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Common.UI;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.EvvizaNet;
using Sellaza.Welletro.Valnerel.CommModule.Resources;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using XHelper.ServiceContracts;
using XHelper.ServiceContracts.Data;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.EvvizaNet.Login.SmsLogin
{
    /// <summary>
    /// Adds nothing to the base algorithm; the SMS login flow is the one defined in
    /// AuthenticationAlgorithmBase.
    /// </summary>
    public class SmsAuthenticationAlgorithm : AuthenticationAlgorithmBase
    {
        /// <summary>
        /// Every argument goes to the base in the order it arrives, with the same parameter list
        /// the step classes take, and the body adds nothing.
        /// </summary>
        public SmsAuthenticationAlgorithm(DialogManager dialogManager, IValnerelLogManager valnerelLogger, LogType logType,
                                          EvvizaNetContractDTO evvizaNetContractDto, string languageCode, string applicatiom, string version,
                                          EvvizaParams sellazaParams, IHelperManager specificPlatform)
                                          : base(dialogManager, valnerelLogger, logType, evvizaNetContractDto, languageCode, applicatiom, version, sellazaParams, specificPlatform)
        {
        }
    }
}
