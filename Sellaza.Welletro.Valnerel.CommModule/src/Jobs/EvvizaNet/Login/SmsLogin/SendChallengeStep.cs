/*
 * Runs the SMS challenge step of a login: it asks the user for the SMS code through a dialog, then
 * sends that code to the bank with an HTTP PUT. Execute first calls GetSMSCode. GetSMSCode builds
 * the dialog description with GetMetaXchange4SmsCodeDialog and GetPageItems4SmsChallangeDialog,
 * shows it through the dialog manager, and reads the entered value back with
 * GetDialogResponse4SMSCode. Only when that yields IspContinue does Execute pass the code to
 * ProcessChallenge, together with the NextStepLink carried by the previous step's result. The
 * dialog field and the lookup of the reply share the _CHALLENGE_RESPONSE_PROP_TYPE name, so both
 * must stay in step.
 */
using Sellaza.Welletro.Valnerel.CommModule.Common.UI;
using Sellaza.Welletro.Valnerel.CommModule.Common.Util;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.EvvizaNet;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Resources;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using System;
using System.Net;
using System.Threading.Tasks;
using XHelper.ServiceContracts;
using XHelper.ServiceContracts.Data;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.EvvizaNet.Login.SmsLogin
{
    public class SendChallengeStep : LoginStepBase
    {
        /// <summary>
        /// Property name of the SMS code input field. It is set on the dialog item and used again
        /// to find that item in the user's reply, so both uses must agree.
        /// </summary>
        private const string _CHALLENGE_RESPONSE_PROP_TYPE = "challengeResponse";

        public SendChallengeStep(DialogManager dialogManager, IValnerelLogManager valnerelLogger, LogType logType, EvvizaNetContractDTO evvizaNetContractDto, string languageCode,
                                 string applicatiom, string version, EvvizaParams sellazaParams, IHelperManager specificPlatform)
                                 : base(dialogManager, valnerelLogger, logType, evvizaNetContractDto, languageCode, applicatiom, version, sellazaParams, specificPlatform)
        {
            // Reported through GetStepType, where an algorithm's GetNextStep can compare it to
            // decide what follows.
            _stepType = LoginStepType.eSendChallenge;
        }

        public async override Task<EvvizaLoginResult> Execute(
                                StateTransitionInfo info,
                                EvvizaNetContractDTO evvizaContract,
                                BatchLogDTO batchLogDto,
                                BatchLogItemDTO batchLogItem,
                                EvvizaLoginResult lastLoginResult
                                )
        {
            var result_ = new EvvizaLoginResult();
            // Get SMS Code via UI
            var userInput = await GetSMSCode(evvizaContract.Contract.Number, batchLogDto);
            // Any dialog outcome other than IspContinue, such as a null reply or a cancel, is
            // handed back as is, so no request is sent without a code.
            if (userInput.ExeResult.Status != ExeStatus.IspContinue)
            {
                result_.ExeResult = userInput.ExeResult;
                return result_;
            }
            
            var lastEvvizaLoginResult = lastLoginResult;
            // The PUT target is the NextStepLink from the previous step's result, so
            // lastLoginResult must be non-null and carry that link.
            result_ = await ProcessChallenge(lastEvvizaLoginResult.NextStepLink, userInput.ResponseCode);

            return result_;
        }

        public override LoginStepType GetStepType()
        {
            return _stepType;
        }

        /// <summary>
        /// Sends the SMS code to url and maps the reply onto a new EvvizaLoginResult. A 200 OK
        /// gives IspContinue with ResultCode.Ok. Another status with a body is handed to
        /// processError. Another status with an empty body gives IspTerminate. Any exception gives
        /// IspFatalError, with the message and stack trace in the description.
        /// </summary>
        protected async Task<EvvizaLoginResult> ProcessChallenge(string url, string smsCode)
        {
            var result_ = new EvvizaLoginResult();
            try
            {
                // The body format follows EvvizaNetJob.MESSAGE_MODE, the same mode the credentials
                // step uses for its request.
                string putRequest = EvvizaNetMessageFactory.GetSendChallengeResponse(smsCode, EvvizaNetJob.MESSAGE_MODE);

                var challengeRequest_ = createHttpRequest(HttpMethod.Put, url, null, putRequest);

                await _valnerelLogger.InfoTask(_logType, "SendChallengeResponse PUT Url = \"{0}\" HttpProxy = \"{1}\"", url, _sellazaParams.HttpProxy);

                var challengeResponse_ = await _specificPlatform.HttpWebRequest.Put(challengeRequest_);

                await _valnerelLogger.InfoTask(_logType, "SendChallengeResponse HttpStatusCode = \"{0}\" Response = \"{1}\"", ((int)challengeResponse_.StatusCode).ToString(), challengeResponse_?.XmlData ?? string.Empty);

                // For example, a 401 reply with an empty body skips both earlier branches and ends
                // in the last one with BankResponse.Code "401".
                if (challengeResponse_.StatusCode == HttpStatusCode.OK)
                {
                    result_.ExeResult.Status = ExeStatus.IspContinue;
                    result_.ExeResult.Result.ResultCode = ResultCode.Ok;
                    result_.ExeResult.Result.ResultDescription = "OK";
                }
                else if (!string.IsNullOrEmpty(challengeResponse_.XmlData))
                {
                    processError(challengeResponse_, StringResource.EVVIZA_ChallengeStepFailed, result_);
                }
                else
                {
                    result_.ExeResult.Status = ExeStatus.IspTerminate;
                    result_.ExeResult.Result.ResultCode = ResultCode.ErrorCommunication;
                    result_.ExeResult.Result.ResultDescription = "SendChallengeResponse failed";
                    result_.ExeResult.BankResponse = new BankResponse();
                    // The numeric status code is the only detail kept when the bank sends no body.
                    result_.ExeResult.BankResponse.Code = ((int)challengeResponse_.StatusCode).ToString();
                }
            }
            catch (Exception e)
            {
                result_.ExeResult.Status = ExeStatus.IspFatalError;
                result_.ExeResult.Result.ResultCode = ResultCode.ErrorCommunication;
                result_.ExeResult.Result.ResultDescription = string.Format("EXCEPTION in SendChallengeResponse ExceptionMessage = \"{0}\" StackTrace = \"{1}\"", e.Message, e.StackTrace);
            }

            return result_;
        }

        /// <summary>
        /// Shows the SMS code dialog and turns the reply into a ChallengeUserInput. A null reply
        /// gives IspFatalError. A reply with no pressed button, or with the cancel key, gives
        /// IspTerminate. Otherwise the result is IspContinue with the entered code as ResponseCode.
        /// </summary>
        private async Task<ChallengeUserInput> GetSMSCode(string contractNumber, BatchLogDTO batchLogDto)
        {
            var ret = new ChallengeUserInput();
            ret.ExeResult = new ExeResult();

            var metaXchangeDto = GetMetaXchange4SmsCodeDialog(contractNumber);
            MetaXchangeDTO resultMetaXchangeDto = await _dialogManager.GetUserInputByValnerelIntraTask(metaXchangeDto, batchLogDto);

            if (resultMetaXchangeDto == null)
            {
                ret.ExeResult.Status = ExeStatus.IspFatalError;
                ret.ExeResult.Result.ResultCode = ResultCode.ErrorCommunication;
                ret.ExeResult.Result.ResultDescription = "SMS login dialog returned NULL";
                return ret;
            }

            // Buttons.Data holds the button the user chose; a missing choice is treated the same
            // as pressing cancel.
            if (resultMetaXchangeDto.Buttons.Data == null || resultMetaXchangeDto.Buttons.Data.Key == MetaXchangeConverter.BUTTON_CANCEL_KEY)
            {
                ret.ExeResult.Status = ExeStatus.IspTerminate;
                ret.ExeResult.Result.ResultCode = ResultCode.ErrorCommunication;
                ret.ExeResult.Result.ResultDescription = "172*Session cancelled by the user.";
                return ret;
            }

            var challengeResponse = string.Empty;
            // The code stays empty if the field is not found, and the step still reports
            // IspContinue below.
            GetDialogResponse4SMSCode(resultMetaXchangeDto, out challengeResponse); //parse user input: tan resonse from dialog

            ret.ExeResult.Status = ExeStatus.IspContinue;
            ret.ExeResult.Result.ResultCode = ResultCode.Ok;
            ret.ExeResult.Result.ResultDescription = "SMS code received from dialog.";
            ret.ResponseCode = challengeResponse;
            return ret;
        }

        /// <summary>
        /// Builds the dialog with a title and two buttons. The cancel button is also set as
        /// Buttons.Cancel, and its key is what GetSMSCode compares against. The OK button is the
        /// default.
        /// </summary>
        private static MetaXchangeDTO GetMetaXchange4SmsCodeDialog(string contractNumber)
        {
            var mxDto = new MetaXchangeDTO();
            mxDto.MetaPage = new MetaDataPageDTO();

            mxDto.MetaPage.PageName = StringResource.EVVIZA_LoginSmsTitle;
            mxDto.MetaPage.Title = StringResource.EVVIZA_LoginSmsTitle;

            mxDto.Buttons = new MetaDataButtonsDTO();
            mxDto.Buttons.Items = new System.Collections.Generic.List<MetaDataChoiceDTO.Item>();

            var btnItem = new MetaDataChoiceDTO.Item();
            btnItem.Key = MetaXchangeConverter.BUTTON_CANCEL_KEY;
            btnItem.Name = StringResource.CancelDialogText;
            mxDto.Buttons.Items.Add(btnItem);
            mxDto.Buttons.Cancel = btnItem;

            btnItem = new MetaDataChoiceDTO.Item();
            btnItem.Key = MetaXchangeConverter.BUTTON_OK_KEY;
            btnItem.Name = "OK";
            mxDto.Buttons.Items.Add(btnItem);
            mxDto.Buttons.Default = btnItem;

            mxDto.MetaPage.Items = GetPageItems4SmsChallangeDialog(contractNumber);

            return mxDto;
        }

        /// <summary>
        /// Page content in display order: the required, editable SMS code field, then a group with
        /// the procedure text, then the general-info group for the contract number.
        /// </summary>
        private static System.Collections.Generic.List<MetaDataBaseDTO> GetPageItems4SmsChallangeDialog(string contractNumber)
        {
            var items = new System.Collections.Generic.List<MetaDataBaseDTO>()
            {
                new MetaDataStringDTO() {
                    PropertyName = _CHALLENGE_RESPONSE_PROP_TYPE,
                    Label = StringResource.EVVIZA_SMSCodeLabel,
                    IsReadOnly = false,
                    IsOptional = false
                },
            };


            var currentGroup = new MetaDataGroupDTO()
            {
                Items = new System.Collections.Generic.List<MetaDataBaseDTO>(),
                Label = StringResource.EVVIZA_SMSLoginProcedureLabel
            };
            currentGroup.Items.Add(new MetaDataBaseDTO()
            {
                Label = StringResource.EVVIZA_SMSLoginProcedureText
            });

            items.Add(currentGroup);

            MetaDataGroupDTO generalInfoGroup = EvvizaNetDialogManager.GetGeneralInfoGroup(contractNumber);
            items.Add(generalInfoGroup);
            return items;
        }

        /// <summary>
        /// Finds the string field named _CHALLENGE_RESPONSE_PROP_TYPE among the reply's page items
        /// and returns its Data. When that field is absent, code is left as an empty string.
        /// </summary>
        private void GetDialogResponse4SMSCode(MetaXchangeDTO mx, out string code)
        {
            code = string.Empty;
            MetaDataStringDTO smsCodeDto = MetaXchangeConverter.GetMetaDataStringDTO(mx.MetaPage.Items, _CHALLENGE_RESPONSE_PROP_TYPE);
            if (smsCodeDto != null)
            {
                code = smsCodeDto.Data;
            }
        }

    }
}
