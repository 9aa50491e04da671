/*
 * Builds and runs a login sequence for one bank contract. The constructor passes itself as a
 * visitor to the contract, and the matching Handle method picks a login step factory for that
 * contract type, handing it the settings stored in the fields. LoginTask then asks that factory
 * for steps and runs them in turn. Each step's result goes both into the next step and into the
 * factory's choice of what comes next.
 */
using System;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Common.UI;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.CyberIbis.Login;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using System.Threading.Tasks;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.CyberIbis;
using XHelper.ServiceContracts;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.Common.Login
{
    public partial class LoginManager : IContractVisitor<ILoginStepFactory>
    {
        private readonly IValnerelIntraService _valnerelIntraService;
        private readonly IValnerelLogManager _valnerelLogger;
        private readonly LogType _logType;
        private readonly IHelperManager _specificPlatform;
        private readonly string _languageCode;
        private readonly string _swCode;
        private readonly string _swVersion;
        private readonly SellazaParams _sellazaParams;

        private readonly DialogManager _dialogManager;

        private readonly ILoginStepFactory _loginStapsFactory;

        /// <summary>
        /// Every field, including the shared DialogManager, must be assigned before the Accept call
        /// below, because Accept receives this visitor and its Handle methods read those fields.
        /// </summary>
        public LoginManager(ContractBaseDTO contractDTO, IValnerelIntraService valnerelIntraService, IValnerelLogManager valnerelLogger, LogType logType, IHelperManager specificPlatform, string languageCode, string getSwCode, string getSwVersion, SellazaParams sellazaParams)
        {
            _valnerelIntraService = valnerelIntraService;
            _valnerelLogger = valnerelLogger;
            _logType = logType;
            _specificPlatform = specificPlatform;
            _languageCode = languageCode;
            _swCode = getSwCode;
            _swVersion = getSwVersion;
            _sellazaParams = sellazaParams;

            _dialogManager =  new DialogManager(_valnerelIntraService, valnerelLogger);

            // The chosen factory is fixed for the life of this manager, so one LoginManager serves
            // one contract type.
            _loginStapsFactory = contractDTO.Accept(this);
        }

        public async Task<BaseLoginResult> LoginTask(string logGuid, string password, ContractDetailDTO contractDetailDto, BatchLogDTO batchLogDto, BatchLogItemDTO batchLogItem,
            FileInfoDTO certInfo = null, string certPassword = null)
        {
            // Starts as null, so the first step always receives no previous result.
            BaseLoginResult lastLoginResult = null;
            var currStep = _loginStapsFactory.GetFirstStep();

            do
            {
                lastLoginResult = await currStep.Execute(logGuid, password, contractDetailDto, batchLogDto, batchLogItem, certInfo, certPassword, lastLoginResult);
                // The factory picks the next step from the result just produced. This call happens
                // even when the step failed, before the loop condition is checked.
                currStep = _loginStapsFactory.GetStep(lastLoginResult);
            } while ((lastLoginResult.Status == ExeStatus.Success) && (currStep != null));

            return lastLoginResult;
        }

        public ILoginStepFactory HandleEvvizaNet(EvvizaNetContractDTO c)
        {
            // A EvvizaNet contract gets a null factory, so LoginTask would fail on GetFirstStep for
            // such contracts.
            return null;
        }

        public ILoginStepFactory HandleCyberIbis(CyberIbisContractDTO c)
        {
           // The cast requires the SellazaParams passed in to be a CyberIbisParams when the
           // contract is CyberIbis; otherwise it throws InvalidCastException.
           return  new CyberIbisLoginStepFactory(_dialogManager, _valnerelLogger, _logType, _swCode, _swVersion, c, _languageCode, (CyberIbisParams)_sellazaParams, _specificPlatform);
        }

        public ILoginStepFactory HandleEFinance(EFinanceContractDTO c)
        {
            // Unlike the CyberIbis branch, the shared SellazaParams is passed on without a cast.
            return new EFinance.Login.EFinanceLoginStepFactory(_dialogManager, _valnerelLogger, _logType, _swCode, _swVersion, c, _languageCode, _sellazaParams, _specificPlatform);
        }

        public ILoginStepFactory HandleAlsaria(AlsariaContractDTO c)
        {
            return new Alsaria.Login.AlsariaLoginStepFactory(_dialogManager, _valnerelLogger, _logType, _swCode, _swVersion, c, _languageCode, _sellazaParams, _specificPlatform);
        }
    }
}
