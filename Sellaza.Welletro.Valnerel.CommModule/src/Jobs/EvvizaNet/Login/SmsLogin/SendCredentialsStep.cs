/*
 * Runs the password step of the SMS login. It obtains a password, sends it with an HTTP PUT to the
 * link from the previous step, and on success extracts the challenge id and next link that the
 * challenge step needs. The password comes from the stored contract unless that value is empty or
 * equals a fixed literal; in that case GetPassword asks the user through the dialog manager.
 * ProcessCredentialsData reads the reply as JSON or by substring search, depending on
 * EvvizaNetJob.MESSAGE_MODE, and can turn an OK result into IspFatalError. Apart from the
 * dialog-failure and cancel returns, each path ends with one debug log of the result.
 */
using XHelper.ServiceContracts.Data;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.EvvizaNet;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.UI;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using System;
using System.Threading.Tasks;
using XHelper.ServiceContracts;
using Sellaza.Welletro.Valnerel.CommModule.Common.Util;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Common.UI;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Newtonsoft.Json;
using Sellaza.Welletro.Valnerel.CommModule.Resources;
using System.Net;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.EvvizaNet.Login.SmsLogin
{
    public class SendCredentialsStep : LoginStepBase
    {
        public SendCredentialsStep(DialogManager dialogManager, IValnerelLogManager valnerelLogger, LogType logType, EvvizaNetContractDTO evvizaNetContractDto, string languageCode,
                                 string applicatiom, string version, EvvizaParams sellazaParams, IHelperManager specificPlatform)
                                 : base(dialogManager, valnerelLogger, logType, evvizaNetContractDto, languageCode, applicatiom, version, sellazaParams, specificPlatform)
        {
            // Reported through GetStepType so the step sequence can tell which step just ran.
            _stepType = LoginStepType.eSendPassword;
        }

        public async override Task<EvvizaLoginResult> Execute(
                                StateTransitionInfo info,
                                EvvizaNetContractDTO evvizaContract,
                                BatchLogDTO batchLogDto,
                                BatchLogItemDTO batchLogItem,
                                EvvizaLoginResult lastLoginResult
                                )
        {
            var result = new EvvizaLoginResult();
            try
            {


                string password = "";
                // The user is asked only when no usable password is stored, meaning it is null,
                // empty, or equal to this literal.
                if(string.IsNullOrEmpty(_evvizaNetContractDto.Password) || _evvizaNetContractDto.Password == "*a*c*l*t*r")
                {
                    // Attempt number 0 makes GetPassword use the standard input text rather than
                    // the retry message.
                    var usrPass = await GetPassword(evvizaContract.Contract, batchLogDto, 0, string.Empty, result);
                    // A null reply means the dialog itself failed. The step ends before any
                    // request is sent, with result filled by dialogFailed.
                    if (usrPass == null)
                    {
                        await dialogFailed(result, "User credentials not available! UI dialog failed!", "User credentials not available! UI dialog failed!");
                        return result;
                    }

                    if (usrPass.IsCanceled)
                    {
                        await dialogCanceled(result, "Session cancelled by the user!", "Session cancelled by the user");
                        return result;
                    }
                    password = usrPass.Password;
                }
                else
                {
                    password = _evvizaNetContractDto.Password;
                }

                string loginMessage = EvvizaNetMessageFactory.GetSendPasswordMessage(password, EvvizaNetJob.MESSAGE_MODE);

                var stateInfo = lastLoginResult;
                // NextStepLink comes from the previous step's result and is the PUT target for the
                // password message.
                var requestPar = createHttpRequest(HttpMethod.Put, stateInfo.NextStepLink, null, loginMessage);

                await _valnerelLogger.InfoTask(_logType, "SendPassword PUT Url = \"{0}\" HttpProxy = \"{1}\" HttpProxyUser = \"{2}\"", stateInfo.NextStepLink, _sellazaParams.HttpProxy, _sellazaParams.HttpProxyUser);

                var response = await _specificPlatform.HttpWebRequest.Put(requestPar);

                await _valnerelLogger.InfoTask(_logType, "SendPassword HttpStatusCode = \"{0}\" Response = \"{1}\"", ((int)response.StatusCode).ToString(), response?.XmlData ?? string.Empty);

                // Only a 200 OK leads to parsing the body, and that parsing can still downgrade
                // the result to IspFatalError.
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    result.ExeResult.Status = ExeStatus.IspContinue;
                    result.ExeResult.Result.ResultCode = ResultCode.Ok;
                    result.ExeResult.Result.ResultDescription = "OK";

                    ProcessCredentialsData(response.XmlData, result);
                }
                else if (!string.IsNullOrEmpty(response.XmlData))
                {
                    processError(response, StringResource.EVVIZA_ChallengeStepFailed, result);
                }
                else
                {
                    // A non-OK status with no body gives IspFatalError here, while the challenge
                    // step uses IspTerminate in the same case.
                    result.ExeResult.Status = ExeStatus.IspFatalError;
                    result.ExeResult.Result.ResultCode = ResultCode.ErrorCommunication;
                    result.ExeResult.Result.ResultDescription = "Password check failed.";
                }
            }
            catch (Exception e)
            {
                result.ExeResult.Status = ExeStatus.IspFatalError;
                result.ExeResult.Result.ResultCode = ResultCode.ErrorCommunication;
                result.ExeResult.Result.ResultDescription = string.Format("EXCEPTION in SendCredentialsStep ExceptionMessage = \"{0}\" StackTrace = \"{1}\"", e.Message, e.StackTrace);
            }
            
            // BankResponse is set only on some paths, so it is null-checked before its code and
            // message are logged.
            await _valnerelLogger.DebugTask(_logType, "SendPassword Status = \"{0}\" ResultCode = \"{1}\" ResultDescription = \"{2}\" BankCode = \"{3}\" BankMessage = \"{4}\"", result.ExeResult.Status, result.ExeResult.Result.ResultCode, result.ExeResult.Result.ResultDescription,
                result.ExeResult.BankResponse != null ? result.ExeResult.BankResponse.Code : string.Empty, result.ExeResult.BankResponse != null ? result.ExeResult.BankResponse.Message : string.Empty);

            return result;
        }

        /// <summary>
        /// Fills ChallengeId and NextStepLink from a successful reply. In JSON mode the href of the
        /// first link entry is used, and any failure to deserialize or index, such as a null reply
        /// or an empty link array, becomes IspFatalError. In the other mode both values are taken
        /// with StringUtil.ExtractSubString between fixed start and end markers. If either value is
        /// empty, the result becomes IspFatalError.
        /// </summary>
        private void ProcessCredentialsData(string response, EvvizaLoginResult result)
        {
            if (EvvizaNetJob.MESSAGE_MODE == EvvizaNetConstants.MESSAGE_MODE_JSON)
            {
                try
                {
                    var checkPasswortResponse = JsonConvert.DeserializeObject<CheckPasswordResponse>(response);
                    result.ChallengeId = checkPasswortResponse.challenge;
                    result.NextStepLink = checkPasswortResponse.link[0].href;
                }
                catch(Exception e)
                {
                    result.ExeResult.Status = ExeStatus.IspFatalError;
                    result.ExeResult.Result.ResultCode = ResultCode.ErrorCommunication;
                    result.ExeResult.Result.ResultDescription = string.Format("EXCEPTION in SendCredentialsStep: Not possible to get ChallengeId and NextStepLink - ExceptionMessage = \"{0}\"", e.Message);
                }
            }
            else
            {
                result.ChallengeId = StringUtil.ExtractSubString(response, "<challenge>", "</challenge>", 0);
                result.NextStepLink = StringUtil.ExtractSubString(response, "<link href=\"", "\" rel=", 0);
                if (string.IsNullOrEmpty(result.ChallengeId) || string.IsNullOrEmpty(result.NextStepLink))
                {
                    result.ExeResult.Status = ExeStatus.IspFatalError;
                    result.ExeResult.Result.ResultCode = ResultCode.ErrorCommunication;
                    result.ExeResult.Result.ResultDescription = string.Format("SendCredentialsStep - Not possible to get ChallengeId and NextStepLink");
                }
            }
        }
        
        public override LoginStepType GetStepType()
        {
            return _stepType;
        }

        /// <summary>
        /// Chooses the dialog text before asking for the credentials. Attempt numbers above 0 give
        /// a message naming the attempt and the bank's last error; otherwise the standard resource
        /// text is used. This step always passes 0.
        /// </summary>
        private async Task<UserCredentialResponse> GetPassword(ContractDetailDTO contractDetailDto, BatchLogDTO batchLogDto, int loginAttemptNo, string lastLoginErrorMessage, EvvizaLoginResult result)
        {
            string msgText = string.Empty;
            if (loginAttemptNo > 0)
            {
                msgText = string.Format("Der {0}. Login-Versuch war nicht erfolgreich. Rückmeldung der Bank: '{1}'. Bitte geben sie die fehlenden Vertragdaten erneut ein. Diese werden nicht gespeichert.", loginAttemptNo, lastLoginErrorMessage);
            }
            else
            {
                msgText = Resources.StringResource.ContractDataInputText;
            }

            return await _dialogManager.GetUserIdAndPasswordTask(_logType, loginAttemptNo, msgText, contractDetailDto, batchLogDto);
        }
    }

}
