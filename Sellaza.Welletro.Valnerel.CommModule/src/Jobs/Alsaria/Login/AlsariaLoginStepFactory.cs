/*
 * Chooses the login step for an ALSARIA contract from the contract's authentication method and
 * hands that step every value the constructor received. Signature authentication is rejected with
 * NotSupportedException, and any other method gets a ContractPasswordAndStringcodeLoginStep.
 * GetStep never supplies a follow-up step, so the chain ends after that first step.
 */
using System;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.Common.Login;
using Sellaza.Welletro.Common.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.UI;
using Sellaza.Welletro.Valnerel.CommModule.Common.UI;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using XHelper.ServiceContracts;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.Alsaria;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.Alsaria.Login
{
    /// <summary>
    /// Builds the ALSARIA login chain, which has only one step.
    /// </summary>
    public class AlsariaLoginStepFactory : ILoginStepFactory
    {
        private readonly DialogManager _dialogManager;
        private readonly IValnerelLogManager _valnerelLogger;
        private readonly LogType _logType;
        private readonly string _swCode;
        private readonly string _swVersion;
        private readonly AlsariaContractDTO _alsariaContractDto;
        private readonly string _languageCode;
        private readonly SellazaParams _sellazaParams;
        private readonly IHelperManager _specificPlatform;

        /// <summary>
        /// Stores each argument unchanged. swCode and swVersion are later passed to the step as its
        /// application and version arguments.
        /// </summary>
        public AlsariaLoginStepFactory(DialogManager dialogManager, IValnerelLogManager valnerelLogger, LogType logType,
            string swCode, string swVersion, AlsariaContractDTO alsariaContractDto, string languageCode,
            SellazaParams sellazaParams,
            IHelperManager specificPlatform)
        {
            _dialogManager = dialogManager;
            _valnerelLogger = valnerelLogger;
            _logType = logType;
            _swCode = swCode;
            _swVersion = swVersion;
            _alsariaContractDto = alsariaContractDto;
            _languageCode = languageCode;
            _sellazaParams = sellazaParams;
            _specificPlatform = specificPlatform;
        }

        public IStep GetFirstStep()
        {
            // Only the Signature type is checked here; every other AuthModeDTO value falls through
            // to the password and string code step.
            if (_alsariaContractDto.Contract.AuthMethod.Type == AuthModeDTO.Signature)
            {
                throw new NotSupportedException();
            }
            else
            {
                // The cast to AlsariaParams fails with an InvalidCastException if the parameters are
                // another SellazaParams type.
                return new ContractPasswordAndStringcodeLoginStep(_dialogManager, _valnerelLogger, _logType, _alsariaContractDto, _languageCode, _swCode, _swVersion, (AlsariaParams)_sellazaParams, _specificPlatform);
            }
        }

        /// <summary>
        /// Ignores the previous step's result and returns null for any input, so no step follows
        /// the first one.
        /// </summary>
        public IStep GetStep(BaseLoginResult prevoiousStepResult)
        {
            return null;
        }
    }
}
