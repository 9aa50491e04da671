/*
 * Runs the mobile-app login step by polling the bank for a session while the GetPhotoTanChallenge
 * dialog is open. Execute starts pollForSession without awaiting it and then shows the dialog.
 * Both sides share one EvvizaNetDialogManager: the poll uses it to close the dialog once the
 * session exists, and the dialog side sets QuitPooling on it to stop the poll. The poll writes its
 * outcome into the result object that Execute later returns, but Execute awaits the poll and then
 * sets ExeResult from the dialog outcome in every case.
 */
using System.ServiceModel;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Net;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.EvvizaNet;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.CommModule.Common.UI;
using System;
using Sellaza.Welletro.Valnerel.InternalContracts;
using XHelper.ServiceContracts;
using XHelper.ServiceContracts.Data;
using Newtonsoft.Json;
using Sellaza.Welletro.Valnerel.CommModule.Resources;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.EvvizaNet.Login.mAuthLogin
{
    public class SendChallengeStepMAuth : LoginStepBase
    {
        /// <summary>
        /// Both must be set before Execute; LoginTimeout has to parse as an integer, and it sets
        /// how many polling rounds are allowed.
        /// </summary>
        public string ChallengeId { get; set; }
        public string LoginTimeout { get; set; }

        public SendChallengeStepMAuth(DialogManager dialogManager, IValnerelLogManager valnerelLogger, LogType logType, EvvizaNetContractDTO evvizaNetContractDto,
            string languageCode, string applicatiom, string version, EvvizaParams sellazaParams, IHelperManager specificPlatform)
            : base(dialogManager, valnerelLogger, logType, evvizaNetContractDto, languageCode, applicatiom, version, sellazaParams, specificPlatform)
        {
            _stepType = LoginStepType.eSendChallenge;
        }

        public override async Task<EvvizaLoginResult> Execute(StateTransitionInfo info, EvvizaNetContractDTO evvizaContract, 
            BatchLogDTO batchLogDto, BatchLogItemDTO batchLogItem, EvvizaLoginResult lastLoginResult)
        {
            EvvizaLoginResult result_ = new EvvizaLoginResult();

            EvvizaNetDialogManager evvizaChallenge = new EvvizaNetDialogManager(_dialogManager.ValnerelIntraService, _specificPlatform,
                                    _valnerelLogger, _logType, batchLogDto, _sellazaParams, lastLoginResult, _dialogManager);

            await _valnerelLogger.DebugTask(_logType, "starting pooling thread,  \"GET\" Url = \"{0}\"", lastLoginResult.NextStepLink);

            // Started but not awaited, so polling runs while the dialog below waits for the user;
            // result_ is handed over so that the poll's writes, such as RemainingAttempts, land on
            // the object this method returns.
            Task<List<string>> asyncPool_ = pollForSession(lastLoginResult.NextStepLink, result_, Int32.Parse(LoginTimeout), evvizaChallenge);

            ChallengeUserInput eCodeRes = await evvizaChallenge.GetPhotoTanChallenge(ChallengeId, "PhotoTan.000.png", evvizaContract.Contract, batchLogItem);

            // Skipped when the dialog was closed from the background, in which case QuitPooling
            // keeps its current value.
            if (!evvizaChallenge.BackgroundCloseDialog)
            {
                // Unless the user confirmed the dialog, this stops the polling loop at its next
                // check; a confirmed dialog lets polling go on until a session, an error reply or
                // the timeout.
                evvizaChallenge.QuitPooling = (eCodeRes != null && eCodeRes.ExeResult.Status == ExeStatus.IspContinue) ? false : true;

                if (eCodeRes == null)
                {
                    await _valnerelLogger.FatalTask(_logType, "Not possible to scan QR-code");
                }
                else if (eCodeRes.ExeResult.Status != ExeStatus.IspContinue)
                {
                    await _valnerelLogger.DebugTask(_logType, "QR-code scan has been cancelled by the user.");
                }
            }

            // Awaiting here means no poll request is still running when the step returns.
            List<string> pmLogEntries = await asyncPool_;

            if(pmLogEntries.Count > 0)
            {
                await _valnerelLogger.DebugTask(_logType, "Logging the entries from ");
            }

            // From here ExeResult depends only on the dialog outcome: a confirmation returns the
            // dialog's result, a null reply becomes a fatal error with code 99, and a cancel
            // returns the dialog's own result.
            if (eCodeRes != null && eCodeRes.ExeResult.Status == ExeStatus.IspContinue)
            {
                await _valnerelLogger.DebugTask(_logType, "Authentication via mobile app was OK");
                result_.ExeResult = eCodeRes.ExeResult;
                return result_;
            }

            if (eCodeRes == null)
            {
                result_.ExeResult = new ExeResult
                {
                    Status = ExeStatus.IspFatalError,
                    Result = new Result
                    {
                        ResultCode = 99,
                        ResultDescription = "Not possible to scan QR-code.Error!"
                    }
                };
            }
            else if (eCodeRes.ExeResult.Status != ExeStatus.IspContinue)
            {
                result_.ExeResult = eCodeRes.ExeResult;
            }

            await _valnerelLogger.DebugTask(_logType, "awaited pooling thread");
            return result_;
        }

        public override LoginStepType GetStepType()
        {
            return _stepType;
        }

        /// <summary>
        /// Returns the request and response lines it collected and writes the outcome into
        /// loginResult. A first GET answered with 204 means success at once, and status 550 with a
        /// body whose id is 10024 keeps it polling. Any other reply ends with the bank's id and
        /// message, or with a generic description when the body does not deserialize.
        /// </summary>
        protected async Task<List<string>> pollForSession(string poolLink,EvvizaLoginResult loginResult,int timeout, EvvizaNetDialogManager customDialogManager)
        {
            int nCount_ = 0;
            List<string> log = new List<string>();
            log.Add(string.Format("SignPayment Method = \"GET\" Url = \"{0}\"", poolLink));

            // The same request parameters are reused for every poll.
            XHttpWebRequestPar reqPar = EvvizaNetJob.CreateHttpRequest(HttpMethod.Get, poolLink, 1000, string.Empty, _sellazaParams);

            XHttpWebResponse httpResponse = await _specificPlatform.HttpWebRequest.Get(reqPar);

            if (httpResponse.StatusCode == HttpStatusCode.NoContent)
            {
                loginResult.ExeResult.Status = ExeStatus.IspContinue;
                loginResult.ExeResult.Result.ResultCode = 0;
                loginResult.ExeResult.Result.ResultDescription = "OK";

                log.Add("Session created instantly. Returning");
                return log;
            }

            // Preset before parsing, so every later return leaves IspTerminate with code 99 unless
            // a 204 arrives; this includes a loop that stops through QuitPooling.
            loginResult.ExeResult.Status = ExeStatus.IspTerminate;
            loginResult.ExeResult.Result.ResultCode = 99;

            EvvizaResponse evvizaResponse = JsonConvert.DeserializeObject<EvvizaResponse>(httpResponse.XmlData);

            // A 550 whose body does not deserialize goes to the outer else branch and ends with
            // the generic description.
            if (httpResponse.StatusCode == (HttpStatusCode)550 && evvizaResponse != null)
            {
                log.Add(string.Format("StatusCode = \"{0}\" Data =\"{1}\"", httpResponse.StatusCode.ToString(), httpResponse.XmlData));

                int retCode = Int32.Parse(evvizaResponse.id);
                if (retCode == 10024)
                {
                    // Each round waits one second and repeats the GET, so a timeout of 60 allows
                    // at most 60 rounds, about a minute plus request time; the loop also stops
                    // when the id changes or QuitPooling is set.
                    while(retCode == 10024 && nCount_ < timeout && !customDialogManager.QuitPooling)
                    {
                        // Waits for the second without blocking the current thread.
                        await Task.Delay(1000);
                        log.Add(string.Format(" SignPayment Method = \"GET\" Url = \"{0}\"", poolLink));
                        httpResponse = await _specificPlatform.HttpWebRequest.Get(reqPar);

                        if (httpResponse.StatusCode == HttpStatusCode.NoContent)
                        {
                            loginResult.ExeResult.Status = ExeStatus.IspContinue;
                            loginResult.ExeResult.Result.ResultCode = 0;
                            loginResult.ExeResult.Result.ResultDescription = "OK";
                            loginResult.ExeResult.BankResponse = new BankResponse();
                            loginResult.ExeResult.BankResponse.Code = "0";
                            loginResult.ExeResult.BankResponse.Message = "OK";

                            // Closes the open dialog from the polling side; the dialog's own
                            // result still decides ExeResult in Execute.
                            await customDialogManager.CloseModalDialog("Default");
                            return log;
                        }

                        // Any status other than 204 or 550 ends polling and records the bank's
                        // error; remaining attempts are copied only when the reply carries them.
                        if (httpResponse.StatusCode != (HttpStatusCode)550)
                        {
                            EvvizaResponse mxErrRes = JsonConvert.DeserializeObject<EvvizaResponse>(httpResponse.XmlData);

                            if (mxErrRes != null)
                            {
                                loginResult.ExeResult.BankResponse = new BankResponse();
                                loginResult.ExeResult.BankResponse.Code = mxErrRes.id;
                                loginResult.ExeResult.BankResponse.Message = mxErrRes.message;

                                if (mxErrRes.response != null && mxErrRes.response.authentication != null && !String.IsNullOrEmpty(mxErrRes.response.authentication.remainingAttempts))
                                {
                                    loginResult.RemainingAttempts = mxErrRes.response.authentication.remainingAttempts;
                                }
                            }
                            else
                            {
                                loginResult.ExeResult.Result.ResultDescription = "Not possible to create a session";
                            }

                            return log;
                        }

                        // Still 550: the new id is parsed and recorded, and the loop goes on only
                        // while it stays 10024.
                        evvizaResponse = JsonConvert.DeserializeObject<EvvizaResponse>(httpResponse.XmlData);

                        retCode = Int32.Parse(evvizaResponse.id);

                        loginResult.ExeResult.BankResponse = new BankResponse();
                        loginResult.ExeResult.BankResponse.Code = evvizaResponse.id;
                        loginResult.ExeResult.BankResponse.Message = evvizaResponse.message;

                        if (evvizaResponse.response != null && evvizaResponse.response.authentication != null && !String.IsNullOrEmpty(evvizaResponse.response.authentication.remainingAttempts))
                        {
                            loginResult.RemainingAttempts = evvizaResponse.response.authentication.remainingAttempts;
                        }

                        log.Add(string.Format("StatusCode = \"{0}\" Data =\"{1}\"", httpResponse.StatusCode.ToString(), httpResponse.XmlData));
                        nCount_ ++;
                    }

                    // Only a used-up count gets the timeout text; exits through QuitPooling or a
                    // changed id return below with the preset status and no new description.
                    if (nCount_ >= timeout)
                    {
                        loginResult.ExeResult.Result.ResultDescription = "Check challenge during login failed. Timeout reached.";
                        return log;
                    }

                }
                else
                {
                    // A first 550 with a different id: the same data is deserialized again and its
                    // id and message are recorded.
                    EvvizaResponse mxEvvizaResp = JsonConvert.DeserializeObject<EvvizaResponse>(httpResponse.XmlData);
                    if (mxEvvizaResp != null)
                    {
                        loginResult.ExeResult.BankResponse = new BankResponse();
                        loginResult.ExeResult.BankResponse.Code = mxEvvizaResp.id;
                        loginResult.ExeResult.BankResponse.Message = mxEvvizaResp.message;
                    }
                    else
                    {
                        loginResult.ExeResult.Result.ResultDescription = "Not possible to create a session";
                    }
                }

            }
            else
            {
                // The first reply was neither 204 nor a 550 with a readable body.
                if (evvizaResponse != null)
                {
                    loginResult.ExeResult.BankResponse = new BankResponse();
                    loginResult.ExeResult.BankResponse.Code = evvizaResponse.id;
                    loginResult.ExeResult.BankResponse.Message = evvizaResponse.message;

                    if (evvizaResponse.response != null && evvizaResponse.response.authentication != null && !String.IsNullOrEmpty(evvizaResponse.response.authentication.remainingAttempts))
                    {
                        loginResult.RemainingAttempts = evvizaResponse.response.authentication.remainingAttempts;
                    }
                }
                else
                {
                    loginResult.ExeResult.Result.ResultDescription = "Not possible to create a session";
                }

                return log;
            }

            return log;
        }

    }
}
