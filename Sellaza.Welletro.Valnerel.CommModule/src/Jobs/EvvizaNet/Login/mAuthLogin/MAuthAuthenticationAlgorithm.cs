/*
 * Decides which step follows in the mAuth login. After a step that reports eSendCredentials, it
 * creates a SendChallengeStepMAuth with the same dependencies and copies the challenge id and
 * timeout from that step's result. It also sets the contract's auth method to the mAUTH type for
 * the dialogs. For any other previous step it returns null.
 */
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Common.UI;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.EvvizaNet;
using Sellaza.Welletro.Valnerel.CommModule.Resources;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using System;
using XHelper.ServiceContracts;
using XHelper.ServiceContracts.Data;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.EvvizaNet.Login.mAuthLogin
{
    class MAuthAuthenticationAlgorithm : AuthenticationAlgorithmBase
    {
        public MAuthAuthenticationAlgorithm(DialogManager dialogManager, IValnerelLogManager valnerelLogger, LogType logType,
                                          EvvizaNetContractDTO evvizaNetContractDto, string languageCode, string applicatiom, string version,
                                          EvvizaParams sellazaParams, IHelperManager specificPlatform)
                                          : base(dialogManager, valnerelLogger, logType, evvizaNetContractDto, languageCode, applicatiom, version, sellazaParams, specificPlatform)
        {
        }

        public override IStep GetNextStep(EvvizaLoginResult prevoiousStepResult, IStep previousStep)
        {
            // Steps are matched by their reported type rather than their class, so any step
            // returning eSendCredentials leads here.
            if (previousStep.GetStepType() == LoginStepType.eSendCredentials)
            {
                var loginStep = new SendChallengeStepMAuth(_dialogManager, _valnerelLogger, _logType, _evvizaNetContractDto, _languageCode, _applicatiom, _version, _sellazaParams, _specificPlatform);
                loginStep.ChallengeId = prevoiousStepResult.ChallengeId;
                loginStep.LoginTimeout = prevoiousStepResult.ChallengeTimeout;

                //Dialog leader object for mAUTH
                _evvizaNetContractDto.Contract.AuthMethod.Name = "PhotoTan";
                // Together with the name set above, this changes the contract DTO held by the
                // algorithm itself, so other code holding the same object sees mAUTH.
                _evvizaNetContractDto.Contract.AuthMethod.Type = AuthModeDTO.mAUTH;

                return loginStep;
            }
            return null;
        }
    }
}
