/*
 * Declares a smart-card login step for ALSARIA contracts that fits the IStep contract but cannot
 * run: its constructor only stores its arguments, and Execute throws NotSupportedException for
 * every input. AlsariaLoginStepFactory does not create it, and it rejects Signature authentication
 * before building any step.
 */
using Sellaza.Welletro.Valnerel.CommModule.Common.UI;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.UI;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.Common.Login;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using System;
using System.Threading.Tasks;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.Alsaria.Login
{
    public class SmartCardLoginStep : IStep
    {
        private readonly DialogManager _dialogManager;
        private readonly IValnerelLogManager _valnerelLogger;
        private readonly LogType _logType;
        private readonly AlsariaContractDTO _alsariaContractDto;
        private readonly string _languageCode;
        private readonly string _applicatiom;
        private readonly string _version;
        private readonly SellazaParams _sellazaParams;
        private readonly XHelper.ServiceContracts.IHelperManager _specificPlatform;

        /// <summary>
        /// Takes the same values as the password step, except that the parameters stay typed as
        /// SellazaParams and are not cast to AlsariaParams.
        /// </summary>
        public SmartCardLoginStep(DialogManager dialogManager, IValnerelLogManager valnerelLogger,
            LogType logType, AlsariaContractDTO alsariaContractDto, string languageCode, string applicatiom, string version,
            SellazaParams sellazaParams,
            XHelper.ServiceContracts.IHelperManager specificPlatform)
        {
            _dialogManager = dialogManager;
            _valnerelLogger = valnerelLogger;
            _logType = logType;
            _alsariaContractDto = alsariaContractDto;
            _languageCode = languageCode;
            _applicatiom = applicatiom;
            _version = version;
            _sellazaParams = sellazaParams;
            _specificPlatform = specificPlatform;
        }

        public Task<BaseLoginResult> Execute(string logGuid, string password, ContractDetailDTO contractDetailDto,
            BatchLogDTO batchLogDto, BatchLogItemDTO batchLogItem, FileInfoDTO certInfo, string certPassword, BaseLoginResult lastLoginMessage)
        {
            // The method is not async, so the exception is thrown at the call itself rather than
            // being stored in a returned Task.
            throw new NotSupportedException();
        }
    }
}
