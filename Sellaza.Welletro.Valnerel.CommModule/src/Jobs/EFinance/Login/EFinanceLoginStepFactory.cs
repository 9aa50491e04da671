/*
 * Supplies the login steps for the e-finance login sequence. The first step is always a
 * username-and-password step, and a TAN-entry step follows only when the previous step's result
 * carries a challenge id. Both steps are built from the same dialog, logging, contract, language,
 * software and platform values, which the factory holds unchanged from construction.
 */
using Sellaza.Welletro.Valnerel.CommModule.Common.UI;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.Common.Login;
using Sellaza.Welletro.Valnerel.InternalContracts;
using XHelper.ServiceContracts;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.EFinance.Login
{
    public class EFinanceLoginStepFactory : ILoginStepFactory
    {
        private readonly DialogManager _dialogManager;
        private readonly IValnerelLogManager _valnerelLogger;
        private readonly LogType _logType;
        private readonly string _swCode;
        private readonly string _swVersion;
        private readonly EFinanceContractDTO _eFinanceContractDto;
        private readonly string _languageCode;
        private readonly SellazaParams _sellazaParams;
        private readonly IHelperManager _specificPlatform;

        /// <summary>
        /// Leaves every field at its default, so steps created by an instance built this way
        /// receive null services and the default LogType.
        /// </summary>
        public EFinanceLoginStepFactory()
        {
        }

        public EFinanceLoginStepFactory(DialogManager dialogManager, IValnerelLogManager valnerelLogger, LogType logType, 
            string swCode, string swVersion, EFinanceContractDTO eFinanceContractDto, string languageCode, SellazaParams sellazaParams, IHelperManager specificPlatform)
        {
            _dialogManager = dialogManager;
            _valnerelLogger = valnerelLogger;
            _logType = logType;
            _swCode = swCode;
            _swVersion = swVersion;
            _eFinanceContractDto = eFinanceContractDto;
            _languageCode = languageCode;
            _sellazaParams = sellazaParams;
            _specificPlatform = specificPlatform;
        }

        public IStep GetFirstStep()
        {
            // The constructor takes swCode and swVersion before the contract and language code,
            // but both step constructors want contract, language code, swCode, swVersion in that
            // order, so keep the mapping when editing either call.
            return new UsernameAndPasswordLoginStep(_dialogManager, _valnerelLogger, _logType, _eFinanceContractDto, _languageCode, _swCode, _swVersion, _sellazaParams, _specificPlatform);
        }

        public IStep GetStep(BaseLoginResult prevoiousStepResult)
        {
            // A non-blank ChellangeId means the bank asked for a TAN. An empty or whitespace id
            // yields null, so no further step is offered.
            if (!string.IsNullOrWhiteSpace(prevoiousStepResult.ChellangeId))
            {
                return new EFinanceTanEntryLoginStep(_dialogManager, _valnerelLogger, _logType, 
                    _eFinanceContractDto, _languageCode, _swCode, _swVersion, _sellazaParams, _specificPlatform);
            }

            return null;
        }
    }
}
