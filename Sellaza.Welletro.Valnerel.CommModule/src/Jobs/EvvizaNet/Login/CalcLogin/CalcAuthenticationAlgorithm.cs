/*
 * Adds a variant of the challenge login step in which the user types in a response code. The
 * algorithm subclass intercepts only the transition after the credentials step and returns a
 * SendChallengeStepCalc. That step shows a dialog with the challenge from the previous result,
 * reads the code the user entered, and passes it to the inherited ProcessChallenge together with
 * the previous result's link. Building the dialog and reading it back share the property-name
 * constants, which is how the entered code is found in the returned page.
 */
using System.Threading.Tasks;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.EvvizaNet;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.CommModule.Common.UI;
using Sellaza.Welletro.Valnerel.CommModule.Resources;
using System.Collections.Generic;
using System;
using Sellaza.Welletro.Valnerel.InternalContracts;
using XHelper.ServiceContracts;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.EvvizaNet.Login;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.EvvizaNet.Login.SmsLogin;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.EvvizaNet.Login.CalcLogin
{
    /// <summary>
    /// Differs from AuthenticationAlgorithmBase only in GetNextStep; the constructor passes every
    /// dependency straight to the base.
    /// </summary>
    public class CalcAuthenticationAlgorithm : AuthenticationAlgorithmBase
    {
        public CalcAuthenticationAlgorithm(DialogManager dialogManager, IValnerelLogManager valnerelLogger, LogType logType, EvvizaNetContractDTO evvizaNetContractDto,
            string languageCode, string applicatiom, string version, EvvizaParams sellazaParams, IHelperManager specificPlatform)
            : base(dialogManager, valnerelLogger, logType, evvizaNetContractDto, languageCode, applicatiom, version, sellazaParams, specificPlatform) {}

        /// <summary>
        /// Only the challenge step after the credentials step is swapped for the calculator
        /// variant; every other transition follows the base algorithm.
        /// </summary>
        public override IStep GetNextStep(EvvizaLoginResult prevoiousStepResult, IStep previousStep)
        {
            // Decides on the previous step's type alone, whatever its result; the shared
            // dependencies are forwarded so the new step uses the same dialog manager, logger and
            // parameters.
            if (previousStep.GetStepType() == LoginStepType.eSendCredentials)
                return new SendChallengeStepCalc(_dialogManager, _valnerelLogger, _logType, _evvizaNetContractDto, _languageCode, _applicatiom,
                    _version, _sellazaParams, _specificPlatform);
            return base.GetNextStep(prevoiousStepResult, previousStep);
        }
    }

    /// <summary>
    /// Reuses SendChallengeStep but overrides Execute so that the response is collected through its
    /// own dialog before the inherited ProcessChallenge is called.
    /// </summary>
    public class SendChallengeStepCalc : SendChallengeStep
    {
        /// <summary>
        /// Property name of the editable input field; GetDialogResponse4Challenge looks up the
        /// entered code by this same name, so the two uses must stay equal.
        /// </summary>
        private const string _CHALLENGE_RESPONSE_PROP_TYPE = "challengeResponse";
        private const string _CHALLENGE_PROP_TYPE = "challenge";
        private const string _GROUP1_PROP_TYPE = "groupData1";
        public SendChallengeStepCalc(DialogManager dialogManager, IValnerelLogManager valnerelLogger, LogType logType, EvvizaNetContractDTO evvizaNetContractDto,
            string languageCode, string applicatiom, string version, EvvizaParams sellazaParams, IHelperManager specificPlatform)
            : base(dialogManager, valnerelLogger, logType, evvizaNetContractDto, languageCode, applicatiom, version, sellazaParams, specificPlatform) {}
        

        /// <summary>
        /// Has two outcomes: if the dialog did not end with IspContinue, dialogCanceled or
        /// dialogFailed fills the result and it is returned without any request; otherwise the
        /// entered code goes to ProcessChallenge.
        /// </summary>
        public override async Task<EvvizaLoginResult> Execute(StateTransitionInfo info, EvvizaNetContractDTO evvizaContract, BatchLogDTO batchLogDto,
            BatchLogItemDTO batchLogItem, EvvizaLoginResult lastLoginResult)
        {
            EvvizaLoginResult result_ = new EvvizaLoginResult();
            // The challenge shown to the user is the ChallengeId carried in the previous step's
            // result.
            ChallengeUserInput userInput = await GetChallengeUserInput(batchLogDto, lastLoginResult.ChallengeId, evvizaContract.Contract.Number);

            if (userInput.ExeResult.Status != ExeStatus.IspContinue)
            {
                // IspTerminate comes from a cancel in GetChallengeUserInput; every other
                // non-continue status, such as the fatal error for a null dialog reply, is
                // reported as a failure.
                if (userInput.ExeResult.Status == ExeStatus.IspTerminate)
                {
                    await dialogCanceled(result_, "Session cancelled by the user!", "Session cancelled by the user");
                }
                else
                {
                    await dialogFailed(result_, "Fatal error in SendChallengeCalcStep.Execute: Message = \"E-Code is not available! " +
                        "UI dialog failed!", "E-Code is not available! UI dialog failed!");
                }

                return result_;
            }

            EvvizaLoginResult lastResult = lastLoginResult;

            // The previous result's NextStepLink is where the response is sent, and the returned
            // result replaces the empty one created above.
            result_ = await ProcessChallenge(lastResult.NextStepLink, userInput.ResponseCode);
            return result_;
        }

        /// <summary>
        /// Maps the dialog reply to an ExeResult: no reply gives IspFatalError, no pressed button
        /// or the cancel key gives IspTerminate, and anything else gives IspContinue with the
        /// entered code, which can be empty.
        /// </summary>
        private async Task<ChallengeUserInput> GetChallengeUserInput(BatchLogDTO batchLogDto, string challenge, string contractNumber)
        {
            ChallengeUserInput ret = new ChallengeUserInput();
            ret.ExeResult = new ExeResult();

            MetaXchangeDTO mx = GetMetaXchange4ChallengeDialog(challenge, contractNumber);

            MetaXchangeDTO mxRes = await _dialogManager.GetUserInputByValnerelIntraTask(mx, batchLogDto);

            if (mxRes == null)
            {
                ret.ExeResult.Status = ExeStatus.IspFatalError;
                ret.ExeResult.Result.ResultCode = 99;
                ret.ExeResult.Result.ResultDescription = "Dialog returned NULL";
                return ret;
            }

            // A missing button selection is treated the same as pressing cancel.
            if (mxRes.Buttons.Data == null || mxRes.Buttons.Data.Key == MetaXchangeConverter.BUTTON_CANCEL_KEY)
            {
                ret.ExeResult.Status = ExeStatus.IspTerminate;
                ret.ExeResult.Result.ResultCode = 99;
                ret.ExeResult.Result.ResultDescription = "172*Session cancelled by the user.";
                return ret;
            }

            string pin = string.Empty;

            // pin stays empty when the response field is not found in the returned page.
            GetDialogResponse4Challenge(mxRes, out pin);

            ret.ExeResult.Status = ExeStatus.IspContinue;
            ret.ExeResult.Result.ResultCode = 0;
            ret.ExeResult.Result.ResultDescription = "Challange received from dialog.";
            ret.ResponseCode = pin;

            return ret;
        }

        /// <summary>
        /// Cancel is added first and also set as the page's cancel button; OK is added second and
        /// set as the default.
        /// </summary>
        protected static MetaXchangeDTO GetMetaXchange4ChallengeDialog(string challenge, string contractNumber)
        {
            MetaXchangeDTO mxRet = new MetaXchangeDTO();
            mxRet.MetaPage = new MetaDataPageDTO();

            mxRet.MetaPage.PageName = StringResource.EVVIZA_LoginWithECodeDialogText;
            mxRet.MetaPage.Title = StringResource.EVVIZA_LoginWithECodeDialogText;

            mxRet.Buttons = new MetaDataButtonsDTO();
            mxRet.Buttons.Items = new List<MetaDataChoiceDTO.Item>();

            MetaDataChoiceDTO.Item btnCancel = new MetaDataChoiceDTO.Item();
            btnCancel.Key = MetaXchangeConverter.BUTTON_CANCEL_KEY;
            btnCancel.Name = StringResource.CancelDialogText;
            mxRet.Buttons.Items.Add(btnCancel);
            mxRet.Buttons.Cancel = btnCancel;

            MetaDataChoiceDTO.Item btnOK = new MetaDataChoiceDTO.Item();
            btnOK.Key = MetaXchangeConverter.BUTTON_OK_KEY;
            btnOK.Name = "OK";
            mxRet.Buttons.Items.Add(btnOK);
            mxRet.Buttons.Default = btnOK;

            mxRet.MetaPage.Items = GetPageItems4ChallangeDialog(challenge, contractNumber);

            return mxRet;
        }

        /// <summary>
        /// Items appear in this order: an info label, the read-only challenge, the required
        /// response field, a group of three instruction lines, and the general contract info group.
        /// </summary>
        private static List<MetaDataBaseDTO> GetPageItems4ChallangeDialog(string challenge, string contractNumber)
        {
            List<MetaDataBaseDTO> items = new List<MetaDataBaseDTO>
            {
                new MetaDataBaseDTO
                {
                    Label = StringResource.EVVIZA_ChallengeInfoLabel
                }
            };

            string formattedChallenge;
            // Inserts a space after the fourth character of a longer challenge, so "12345678"
            // becomes "1234 5678"; a challenge of four characters or fewer is shown unchanged, and
            // challenge must not be null here.
            if (challenge.Length > 4)
                formattedChallenge = challenge.Insert(4, " ");
            else
                formattedChallenge = challenge;

            items.Add(new MetaDataBaseDTO
            {
                PropertyName = _CHALLENGE_PROP_TYPE,
                Label = StringResource.ChallengeLabel + ": " + formattedChallenge,
                IsReadOnly = true,
            });
   
            // The only editable, non-optional item; its Data holds the code when the dialog
            // returns.
            items.Add(new MetaDataStringDTO
            {
                PropertyName = _CHALLENGE_RESPONSE_PROP_TYPE,
                Label = StringResource.EVVIZA_ECodeLabel,
                IsReadOnly = false,
                IsOptional = false
            });

            MetaDataGroupDTO groupData = new MetaDataGroupDTO
            {
                Items = new List<MetaDataBaseDTO>(),
                PropertyName = _GROUP1_PROP_TYPE,
                Label = StringResource.EVVIZA_ValidationProcedureLabel,
            };
            groupData.Items.Add(new MetaDataBaseDTO
            {
                Label = StringResource.EVVIZA_ECode1stInstruction1
            });
            groupData.Items.Add(new MetaDataBaseDTO
            {
                Label = StringResource.EVVIZA_ECode1stInstruction2
            });
            groupData.Items.Add(new MetaDataBaseDTO
            {
                Label = StringResource.EVVIZA_ECode1stInstruction3
            });

            items.Add(groupData);

            MetaDataGroupDTO group = EvvizaNetDialogManager.GetGeneralInfoGroup(contractNumber);

            items.Add(group);
            return items;
        }

        /// <summary>
        /// Returns the code through the out parameter: it stays empty when no string item with the
        /// response property name exists, and otherwise takes that item's Data as it is.
        /// </summary>
        private void GetDialogResponse4Challenge(MetaXchangeDTO mx, out string challenge)
        {
            challenge = string.Empty;

            MetaDataStringDTO mdChallenge = MetaXchangeConverter.GetMetaDataStringDTO(mx.MetaPage.Items, _CHALLENGE_RESPONSE_PROP_TYPE);

            if (mdChallenge != null)
            {
                challenge = mdChallenge.Data;
            }
        }

    }
}
