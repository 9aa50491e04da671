/*
 * Logs into online banking through a USB access key and logs out again, with all traffic going to
 * a local proxy that the key's service opens. StartAccessKeyProxy shuts down any running key
 * instance, starts the service through InitAccessKey, and polls until a port is reported.
 * LoginTask turns that port into the shared Url and LogoffUrl, then runs four request phases; each
 * phase parses the dialog XML from the previous response to get its target and body. Every phase
 * converts exceptions into Result codes, so LoginTask only has to branch on numbers. InitAccessKey
 * stores the executable path, and StartAndWait4Redirector later launches it.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx;
using XHelper.ServiceContracts;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Common.UI;
using Sellaza.Welletro.Valnerel.InternalContracts;
using Sellaza.Welletro.Valnerel.CommModule.Common;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.BriritorOfx.Version211.Login.AccessKey.Results;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.UI;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version211.AccessKey;
using Sellaza.Welletro.Valnerel.CommModule.Resources;
using System.Runtime.ExceptionServices;
using Sellaza.Welletro.Valnerel.DataContracts;
using XHelper.ServiceContracts.Data;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.BriritorOfx.Version211.Login.AccessKey
{
    /// <summary>
    /// Logs a user into online banking through a USB access key. The key runs a local proxy, and
    /// all login and logout traffic goes through it on a port found at runtime. The firmware-update
    /// follow-up is the one request that goes straight to the bank host. One instance keeps the
    /// port-specific URLs in the shared _briritorOfxParams, so LoginTask must run before LogoutTask can
    /// reach the key.
    /// </summary>
    public class AccessKeyManager : BriritorBase, ILogin
    {
        private const string UrlTemplate = "http://localhost:{0}/ofx/2_1_1/";
        /// <summary>
        /// Has the same base as UrlTemplate plus a logout query; LogoutTask sends a GET to the
        /// formatted result.
        /// </summary>
        private const string LogoffUrlTemplate = "http://localhost:{0}/ofx/2_1_1/?logout";
        /// <summary>
        /// The firmware dialog's target is appended to this host as is, with no separator added, so
        /// the target string has to supply the path.
        /// </summary>
        private const string FirmwareUpdateUrl = "https://ofxch.briritor.com";
        /// <summary>
        /// Used only to ask the user for the card PIN between phase 1 and phase 2.
        /// </summary>
        private DialogManager _dialogManager;
        /// <summary>
        /// Set only when InitAccessKey finds the executable on a drive. When the key window already
        /// exists, it keeps whatever value it held before.
        /// </summary>
        private string _serviceExePath;
        /// <summary>
        /// Becomes true when the key window is found or the executable is located; InitAccessKey
        /// uses it to decide whether to fail.
        /// </summary>
        private bool _isAccessKeyInUse;
        /// <summary>
        /// Shared with the caller. LoginTask writes Url and LogoffUrl here, and every request reads
        /// the proxy, user agent and language from it.
        /// </summary>
        private BriritorOfxParams _briritorOfxParams;

        /// <summary>
        /// Keeps references to the shared params and the dialog manager; everything else goes to
        /// BriritorBase.
        /// </summary>
        public AccessKeyManager(IHelperManager specificPlatform, IValnerelLogManager valnerelLogger, LogType logType, BriritorOfxParams briritorOfxParams, DialogManager dialogManager, IValnerelIntraService valnerelIntra) : base(valnerelIntra, specificPlatform, valnerelLogger, logType)
        {
            _dialogManager = dialogManager;
            _briritorOfxParams = briritorOfxParams;
        }
        /// <summary>
        /// Returns the port inside a ProxyStatus with status IspContinue, or code 9 with
        /// IspFatalError when the service cannot be started or no port appears. Any existing key
        /// instance is removed first, so the port always belongs to a freshly started service.
        /// </summary>
        private async Task<ProxyStatus> StartAccessKeyProxy(string logGuid, ContractDetailDTO contract)
        {
            ProxyStatus ret = new ProxyStatus();
            // Looks for the key's message-only window; finding it means an earlier instance is
            // still running.
            bool isFound = FindUak();

            //uak might be still running, exit
            int loopCount = 0;
            if (isFound)
            {
                // Terminates the window, and the loop below checks up to seven times at 500 ms
                // intervals (about 3.5 s) until it is gone, leaving early once it disappears.
                TerminateAccessKey();

                do
                {
                    await Task.Delay(500).ConfigureAwait(false);
                    isFound = this.FindUak();
                    if (!isFound)
                    {
                        break;
                    }
                } while (++loopCount <= 6);
            }

            // If terminating did not help, a logout request is tried next, followed by the same
            // seven-step wait.
            if (isFound)
            {
                // On the first login, _briritorOfxParams.LogoffUrl may not be set yet. LoginTask sets
                // it only after this method returns, so this logout goes to whatever URL was
                // stored before.
                await this.LogoutTask(contract).ConfigureAwait(false);

                // The counter is reset because the first wait loop may have left it at 7.
                loopCount = 0;
                do
                {
                    await Task.Delay(500).ConfigureAwait(false);
                    isFound = this.FindUak();

                    if (!isFound)
                    {
                        break;
                    }
                } while (++loopCount <= 6);
            }

            // A false result covers both a missing executable and a redirector that did not start
            // within InitAccessKey's timeout.
            if (!await InitAccessKey())
            {
                ret.Result.Status = ExeStatus.IspFatalError;
                ret.Result.Result.ResultCode = 9;
                ret.Result.Result.ResultDescription = "Cannot start Start Online Service";
                return ret;
            }

            // Polls up to 50 times with a 500 ms pause after each miss, which is about 25 s in
            // total. A value greater than zero counts as a valid port.
            int port = 0;
            loopCount = 0;
            do
            {
                port = GetUakPort();
                if (port > 0)
                {
                    break;
                }
                await Task.Delay(500).ConfigureAwait(false);
            } while (++loopCount < 50);

            // The port is still unknown after all attempts; this is reported like a start failure
            // with code 9, but with the resource text as description.
            if (port <= 0)
            {
                await ValnerelLogger.FatalTask(LogType, "LogGuid = \"{0}\"", logGuid).ConfigureAwait(false);

                ret.Result.Result.ResultCode = 9;
                ret.Result.Result.ResultDescription = StringResource.BRIRITOR_UAK;
                ret.Result.Status = ExeStatus.IspFatalError;

                return ret;
            }
            // Only a positive port gets here, and LoginTask formats its URLs from it.
            ret.Port = port;

            ret.Result.Result.ResultCode = 0;
            ret.Result.Status = ExeStatus.IspContinue;

            return ret;
        }
        /// <summary>
        /// Runs the proxy start, then phases 1 to 4 in order. It stops at the first nonzero code,
        /// and each phase gets the dialog XML returned by the phase before it. Failures in phases 1
        /// to 3 return IspFatalError; a PIN cancel returns IspTerminate with code 99.
        /// </summary>
        public async Task<ExeResult> LoginTask(ContractDetailDTO contract, BatchLogDTO batchLog)
        {
            // A fresh GUID per login links all log lines of this attempt, including the ones
            // written in the phase helpers.
            string logGuid = Guid.NewGuid().ToString();

            // Any status other than IspContinue is passed straight back to the caller; the URLs
            // are not updated in that case.
            ProxyStatus proxyStatus = await StartAccessKeyProxy(logGuid, contract).ConfigureAwait(false);
            if( proxyStatus.Result.Status != ExeStatus.IspContinue )
            {
                return proxyStatus.Result;
            }
            _briritorOfxParams.Url = string.Format(UrlTemplate, proxyStatus.Port);
            _briritorOfxParams.LogoffUrl = string.Format(LogoffUrlTemplate, proxyStatus.Port);

            ExeResult exeResult = new ExeResult();

            // Phase 1 sends a GET to the local Url; its response holds the dialog XML that phase 2
            // parses.
            EstablishConnectionResult resultPhase1 = await AccessKeyLoginPhase1Task(logGuid).ConfigureAwait(false);
            Result ecResult = resultPhase1.GetResult();
            // The name stays empty when there is no dialog, which can only happen on a failed
            // phase 1, so the firmware check below cannot match then.
            string dialogName = resultPhase1.Dialog != null ? resultPhase1.Dialog.GetDialogName() : string.Empty;

            await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Message = \"AccessKeyLoginPhase1Task\" ResultCode = \"{1}\" ResultDescription = \"{2}\"", logGuid, ecResult.ResultCode, ecResult.ResultDescription).ConfigureAwait(false);

            if (ecResult.ResultCode != 0)
            {
                // Code -10 together with this exact dialog name (ordinal comparison) means the key
                // is asking for a firmware update. That request goes to the bank host instead of
                // the local proxy.
                if( ecResult.ResultCode == -10 &&
                    string.Compare(dialogName, "ZticFWUpdate", StringComparison.Ordinal)==0 )
                {
                    // Builds the firmware dialog from phase 1's XML; FirmwareUpdateTask reads the
                    // request target from it.
                    PseudoDialogFirmware dialogFirmware = new PseudoDialogFirmware(resultPhase1.Dialog.GuiXml);
                    Result fwResult = (await FirmwareUpdateTask(logGuid, dialogFirmware)).GetResult();
                    exeResult.Result.ResultCode = fwResult.ResultCode;
                    exeResult.Result.ResultDescription = fwResult.ResultDescription;
                }
                else
                {
                    exeResult.Result.ResultCode = ecResult.ResultCode;
                    exeResult.Result.ResultDescription = ecResult.ResultDescription;
                }
                // The login stops here in both branches, so even a firmware request that returns
                // code 0 comes back as IspFatalError.
                exeResult.Status = ExeStatus.IspFatalError;
                return exeResult;
            }

            // GetPIN
            CodeResponse pinCode = await _dialogManager.GetCodeTask(QuestionType.Password, contract, batchLog, StringResource.CardPinDialogText, Guid.Empty);

            // A null response and a user cancel are handled the same way: code 99 with
            // IspTerminate, which sets them apart from the fatal protocol errors.
            if (pinCode == null || pinCode.IsCanceled)
            {
                await ValnerelLogger.ErrorTask(LogType, "LogGuid = \"{0}\" Message = \"{1}\"", logGuid, pinCode == null ? "PIN not received!" : "Session canceled by the user!").ConfigureAwait(false);

                exeResult.Status = ExeStatus.IspTerminate;
                exeResult.Result.ResultDescription = "172*Session cancelled by the user.";
                exeResult.Result.ResultCode = 99;
                return exeResult;
            }

            // Phase 2 posts the contract number and PIN to the target named in phase 1's dialog
            // XML.
            SendContractNoAndPinResult resultPhase2= await AccessKeyLoginPhase2Task(logGuid, resultPhase1.Dialog.GuiXml, contract.Number, pinCode.Code).ConfigureAwait(false);
            Result scpResult = resultPhase2.GetResult();

            await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Message = \"AccessKeyLoginPhase2Task\" ResultCode = \"{1}\" ResultDescription = \"{2}\"", logGuid, scpResult.ResultCode, scpResult.ResultDescription).ConfigureAwait(false);

            if (scpResult.ResultCode != 0)
            {
                exeResult.Result.ResultCode = scpResult.ResultCode;
                exeResult.Result.ResultDescription = scpResult.ResultDescription;
                exeResult.Status = ExeStatus.IspFatalError;
                return exeResult;
            }
            // Phase 3 sends the form from phase 2's dialog back without adding any user data.
            ConfirmContractAndPinResult resultPhase3 = await AccessKeyLoginPhase3Task(logGuid, resultPhase2.Dialog.GuiXml).ConfigureAwait(false);
            Result ccpResult = resultPhase3.GetResult();

            await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Message = \"AccessKeyLoginPhase3Task\" ResultCode = \"{1}\" ResultDescription = \"{2}\"", logGuid, ccpResult.ResultCode, ccpResult.ResultDescription).ConfigureAwait(false);

            if (ccpResult.ResultCode != 0)
            {
                exeResult.Result.ResultCode = ccpResult.ResultCode;
                exeResult.Result.ResultDescription = ccpResult.ResultDescription;
                exeResult.Status = ExeStatus.IspFatalError;
                return exeResult;
            }

            // Phase 4 returns a plain Result, not a typed wrapper, because it decides success from
            // the HTTP status and the URL instead of a parsed body.
            Result finalResult = await AccessKeyLoginPhase4(logGuid, resultPhase3.Dialog.GuiXml).ConfigureAwait(false);
            await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Message = \"AccessKeyLoginPhase4\" ResultCode = \"{1}\" ResultDescription = \"{2}\"", logGuid, finalResult.ResultCode, finalResult.ResultDescription).ConfigureAwait(false);

            exeResult.Result.ResultCode = finalResult.ResultCode;
            exeResult.Result.ResultDescription = finalResult.ResultDescription;
            // Code 0 continues the job; any other phase 4 code, 9 or 99, ends it with IspTerminate
            // instead of IspFatalError.
            exeResult.Status = finalResult.ResultCode == 0 ? ExeStatus.IspContinue : ExeStatus.IspTerminate;
            // This runs only when phase 4 is reached, whatever its outcome; earlier failures
            // return before it.
            await BatchLogUtil.SetNoMoreUserInteractionTask(LogType, batchLog, ValnerelIntra, ValnerelLogger).ConfigureAwait(false);
            return exeResult;
        }

        /// <summary>
        /// This login type does not support asking whether a login is needed; callers get
        /// NotSupportedException.
        /// </summary>
        public Task<bool> IsLoginRequiredTask()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Sends a GET to the stored LogoffUrl and writes any exception to the fatal log instead of
        /// throwing, so a caller such as StartAccessKeyProxy can go on after a failed logout.
        /// </summary>
        public async Task LogoutTask(ContractDetailDTO contract)
        {
            string logGuid = Guid.NewGuid().ToString();

            await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Entered AccessKeyManager.LogoutTask", logGuid).ConfigureAwait(false);
            ExceptionDispatchInfo capturedException = null;
            // The exception is captured here and logged after the catch block, so the await on the
            // logger happens outside the handler.
            try
            {
                await Post2BankLogoutTask(logGuid);
            }
            catch (Exception ex)
            {
                capturedException = ExceptionDispatchInfo.Capture(ex);
            }

            if (capturedException != null && capturedException.SourceException != null)
            {
                await this.ValnerelLogger.FatalExceptionTask(LogType, capturedException.SourceException, "LogGuid = \"{0}\" Exception in AccessKeyManager.LogoutTask: ", logGuid).ConfigureAwait(false);
            }

            await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Exit AccessKeyManager.LogoutTask", logGuid).ConfigureAwait(false);
        }

        /// <summary>
        /// Returns the response's XmlData, or an empty string when there is no response. LogoutTask
        /// ignores the value.
        /// </summary>
        private async Task<string> Post2BankLogoutTask(string logGuid)
        {
            await ValnerelLogger.InfoTask(LogType, "LogGuid = \"{0}\" GET Url = \"{1}\"", logGuid, _briritorOfxParams.LogoffUrl).ConfigureAwait(false);

            string language = GetLanguageHeaderValue(_briritorOfxParams.LanguageCode);
            // Redirects are not followed automatically and an empty message is sent; the remaining
            // headers match those used by the login requests.
            XHttpWebRequestPar parameter = new XHttpWebRequestPar
            {
                Method = HttpMethod.GET,
                AllowAutoRedirect = false,
                Url = _briritorOfxParams.LogoffUrl,
                ProxyUrl = _briritorOfxParams.HttpProxy,
                Timeout = null,
                ContentType = "application/x-www-form-urlencoded",
                Message = string.Empty,
                RequestEncoding = Encoding.UTF8,
                ResponseEncoding = Encoding.UTF8,
                UserAgent = _briritorOfxParams.UserAgent,
                Accept = "*/*",
                AcceptLanguage = language,
                Expect100Continue = false,
                TlsVersion = "tls1.2",

            };
            
            XHttpWebResponse xResponse = await SpecificPlatform.HttpWebRequest.Post(parameter).ConfigureAwait(false);

            // A null response is logged as an empty string instead of causing an exception.
            await ValnerelLogger.InfoTask(LogType, "LogGuid = \"{0}\" Response =\"{1}\"", logGuid, xResponse?.XmlData ?? string.Empty).ConfigureAwait(false);

            return xResponse?.XmlData ?? string.Empty;
        }

        /// <summary>
        /// Wraps the phase 1 GET. On any exception it logs the error as fatal and returns a result
        /// with an empty body and code 99, whose description includes the log GUID and exception
        /// message.
        /// </summary>
        private async Task<EstablishConnectionResult> AccessKeyLoginPhase1Task(string logGuid)
        {
            EstablishConnectionResult ret;
            ExceptionDispatchInfo capturedException = null;
            Result resultPhase1 = new Result();
            try
            {
                // A successful request returns here; the result object is built from the raw
                // response body.
                ret = new EstablishConnectionResult(await Post2Bank(logGuid).ConfigureAwait(false));
                return ret;
            }
            catch (System.Net.WebException ex)
            {
                // WebException and other exceptions get the same code 99; only the description
                // text tells them apart.
                capturedException = ExceptionDispatchInfo.Capture(ex);
                resultPhase1.ResultCode = 99;
                resultPhase1.ResultDescription = string.Format("LogGuid = \"{0}\" WebException in AccessKeyManager.AccessKeyLoginPhase1Task: Message = \"{1}\"", logGuid, ex.Message);
            }
            catch (Exception ex)
            {
                capturedException = ExceptionDispatchInfo.Capture(ex);
                resultPhase1.ResultCode = 99;
                resultPhase1.ResultDescription = string.Format("LogGuid = \"{0}\" Exception in AccessKeyManager.AccessKeyLoginPhase1Task: Message = \"{1}\"", logGuid, ex.Message);
            }

            if (capturedException != null && capturedException.SourceException != null)
            {
                await ValnerelLogger.FatalExceptionTask(LogType, capturedException.SourceException, "LogGuid = \"{0}\" Exception in AccessKeyManager.AccessKeyLoginPhase1Task: ", logGuid).ConfigureAwait(false);
            }
            // The empty string stands for a missing response body, and the attached Result carries
            // the failure code.
            ret = new EstablishConnectionResult(string.Empty) { Result = resultPhase1 };
            return ret;
        }
        /// <summary>
        /// Uses the same pattern as the phase wrappers: a successful request builds the result from
        /// the body, and an exception becomes code 99 with a fatal log entry.
        /// </summary>
        private async Task <FirmwareUpdateResult> FirmwareUpdateTask(string logGuid, PseudoDialogFirmware dialog)
        {
            FirmwareUpdateResult ret;
            ExceptionDispatchInfo capturedException = null;
            Result resultPhase1 = new Result();
            try
            {
                ret = new FirmwareUpdateResult(await Post2Bank(logGuid, dialog).ConfigureAwait(false));
                return ret;
            }
            catch (System.Net.WebException ex)
            {
                capturedException = ExceptionDispatchInfo.Capture(ex);
                resultPhase1.ResultCode = 99;
                resultPhase1.ResultDescription = string.Format("LogGuid = \"{0}\" WebException in AccessKeyManager.FirmwareUpdate: Message = \"{1}\"", logGuid, ex.Message);
            }
            catch (Exception ex)
            {
                capturedException = ExceptionDispatchInfo.Capture(ex);
                resultPhase1.ResultCode = 99;
                resultPhase1.ResultDescription = string.Format("LogGuid = \"{0}\" Exception in AccessKeyManager.FirmwareUpdate: Message = \"{1}\"", logGuid, ex.Message);
            }

            if (capturedException != null && capturedException.SourceException != null)
            {
                await ValnerelLogger.FatalExceptionTask(LogType, capturedException.SourceException, "LogGuid = \"{0}\" Exception in AccessKeyManager.FirmwareUpdate: ", logGuid).ConfigureAwait(false);
            }
            ret = new FirmwareUpdateResult(string.Empty) { Result = resultPhase1 };
            return ret;
        }
        /// <summary>
        /// Sends a GET to the shared Url. It fails to reach the proxy unless LoginTask has
        /// formatted Url for the current port beforehand.
        /// </summary>
        private async Task<string> Post2Bank(string logGuid)
        {
            await ValnerelLogger.InfoTask(LogType, "LogGuid = \"{0}\" GET Url = \"{1}\"", logGuid, _briritorOfxParams.Url).ConfigureAwait(false);
            string language = GetLanguageHeaderValue(_briritorOfxParams.LanguageCode);
            XHttpWebRequestPar parameter = new XHttpWebRequestPar
            {
                Method = HttpMethod.GET,
                AllowAutoRedirect = false,
                Url = _briritorOfxParams.Url,
                ProxyUrl = _briritorOfxParams.HttpProxy,
                Timeout = null,
                ContentType = "application/x-www-form-urlencoded",
                Message = string.Empty,
                RequestEncoding = Encoding.UTF8,
                ResponseEncoding = Encoding.UTF8,
                UserAgent = _briritorOfxParams.UserAgent,
                Accept = "*/*",
                AcceptLanguage = language,
                Expect100Continue = false,
                TlsVersion = "tls1.2",


            };


            XHttpWebResponse xResponse = await SpecificPlatform.HttpWebRequest.Post(parameter).ConfigureAwait(false);

            await ValnerelLogger.InfoTask(LogType, "LogGuid = \"{0}\" Response =\"{1}\"", logGuid, xResponse?.XmlData ?? string.Empty).ConfigureAwait(false);

            return xResponse?.XmlData ?? string.Empty;
        }

        /// <summary>
        /// An overload used only for the firmware follow-up; it targets the fixed remote host
        /// instead of localhost.
        /// </summary>
        private async Task<string> Post2Bank(string logGuid, PseudoDialogFirmware dialog)
        {
            // String concatenation: the dialog target is appended directly to the host constant.
            string url = FirmwareUpdateUrl + dialog.GetTarget();
            await ValnerelLogger.InfoTask(LogType, "LogGuid = \"{0}\" GET Url = \"{1}\"", logGuid, url).ConfigureAwait(false);
            string language = GetLanguageHeaderValue(_briritorOfxParams.LanguageCode);
            XHttpWebRequestPar parameter = new XHttpWebRequestPar
            {
                Method = HttpMethod.GET,
                AllowAutoRedirect = false,
                Url = url,
                ProxyUrl = _briritorOfxParams.HttpProxy,
                Timeout = null,
                ContentType = "application/x-www-form-urlencoded",
                Message = string.Empty,
                RequestEncoding = Encoding.UTF8,
                ResponseEncoding = Encoding.UTF8,
                UserAgent = _briritorOfxParams.UserAgent,
                Accept = "*/*",
                AcceptLanguage = language,
                Expect100Continue = false,
                TlsVersion = "tls1.2",


            };


            XHttpWebResponse xResponse = await SpecificPlatform.HttpWebRequest.Post(parameter).ConfigureAwait(false);

            await ValnerelLogger.InfoTask(LogType, "LogGuid = \"{0}\" Response =\"{1}\"", logGuid, xResponse?.XmlData ?? string.Empty).ConfigureAwait(false);

            return xResponse?.XmlData ?? string.Empty;
        }
        /// <summary>
        /// Trims the contract number, posts it with the PIN, and maps exceptions to code 99 in the
        /// same way as the other phases.
        /// </summary>
        private async Task<SendContractNoAndPinResult> AccessKeyLoginPhase2Task(string logGuid, string guiXml, string contractNumber, string cardPin)
        {
            SendContractNoAndPinResult ret;
            ExceptionDispatchInfo capturedException = null;
            Result resultPhase2 = new Result();
            // A null argument to TrimStart and TrimEnd trims whitespace, so padded contract
            // numbers are sent clean. A null contract number would throw before the try block.
            contractNumber = contractNumber.TrimStart(null).TrimEnd(null);
            try
            {
                ret = new SendContractNoAndPinResult(await Post2BankTask(logGuid, guiXml, contractNumber, cardPin).ConfigureAwait(false));
                return ret;
            }
            catch (System.Net.WebException ex)
            {
                capturedException = ExceptionDispatchInfo.Capture(ex);
                resultPhase2.ResultCode = 99;
                resultPhase2.ResultDescription = string.Format("LogGuid = \"{0}\" WebException in AccessKeyManager.AccessKeyLoginPhase2Task: Message = \"{1}\"", logGuid, ex.Message);
            }
            catch (Exception ex)
            {
                capturedException = ExceptionDispatchInfo.Capture(ex);
                resultPhase2.ResultCode = 99;
                resultPhase2.ResultDescription = string.Format("LogGuid = \"{0}\" Exception in AccessKeyManager.AccessKeyLoginPhase2Task: Message = \"{1}\"", logGuid, ex.Message);
            }

            if (capturedException != null && capturedException.SourceException != null)
            {
                await ValnerelLogger.FatalExceptionTask(LogType, capturedException.SourceException, "LogGuid = \"{0}\" Exception in AccessKeyManager.AccessKeyLoginPhase2Task: ", logGuid).ConfigureAwait(false);
            }
            ret = new SendContractNoAndPinResult(string.Empty) { Result = resultPhase2 };
            return ret;
        }

        /// <summary>
        /// Parses the dialog XML once, using it both for the POST target and for the form body
        /// filled with the contract number and PIN.
        /// </summary>
        private async Task<string> Post2BankTask(string logGuid, string guiXml, string contractNumber, string cardPin)
        {
            PseudoDialogAccessKey dialog = new PseudoDialogAccessKey(guiXml);

            string url = dialog.GetTarget();
            // This real body holds the PIN and is sent over the wire but never logged.
            string httpBody = dialog.GetRequest(contractNumber, cardPin);
            await ValnerelLogger.InfoTask(LogType, "LogGuid = \"{0}\" POST Url = \"{1}\"", logGuid, url).ConfigureAwait(false);
            // A second body is built with five asterisks in place of each non-empty value. Empty
            // values stay empty, so the log still shows which field was missing.
            string maskedHttpBody = dialog.GetRequest(string.IsNullOrEmpty(contractNumber) ? string.Empty : "*****", string.IsNullOrEmpty(cardPin)? string.Empty : "*****");

            string language = GetLanguageHeaderValue(_briritorOfxParams.LanguageCode);
            await ValnerelLogger.InfoTask(LogType, "LogGuid = \"{0}\" HttpBody =\"{1}\"", logGuid, maskedHttpBody).ConfigureAwait(false);

            XHttpWebRequestPar parameter = new XHttpWebRequestPar
            {
                Method = HttpMethod.POST,
                AllowAutoRedirect = false,
                Url = url,
                ProxyUrl = _briritorOfxParams.HttpProxy,
                Timeout = null,
                ContentType = "application/x-www-form-urlencoded",
                Message = httpBody,
                RequestEncoding = Encoding.UTF8,
                ResponseEncoding = Encoding.UTF8,
                UserAgent = _briritorOfxParams.UserAgent,
                Accept = "*/*",
                AcceptLanguage = language,
                Expect100Continue = false,
                TlsVersion = "tls1.2"
            };

            XHttpWebResponse xResponse = await SpecificPlatform.HttpWebRequest.Post(parameter).ConfigureAwait(false);

            await ValnerelLogger.InfoTask(LogType, "LogGuid = \"{0}\" Response =\"{1}\"", logGuid, xResponse?.XmlData ?? string.Empty).ConfigureAwait(false);
            return xResponse?.XmlData ?? string.Empty;
        }
        /// <summary>
        /// Phase 3 reuses the same exception-to-code-99 mapping, with its own method name in the
        /// description.
        /// </summary>
        private async Task<ConfirmContractAndPinResult> AccessKeyLoginPhase3Task(string logGuid, string guiXml)
        {
            ConfirmContractAndPinResult ret;
            ExceptionDispatchInfo capturedException = null;
            Result resultPhase3 = new Result();
            try
            {
                ret = new ConfirmContractAndPinResult(await Post2BankTask(logGuid, guiXml).ConfigureAwait(false));
                return ret;
            }
            catch (System.Net.WebException ex)
            {
                capturedException = ExceptionDispatchInfo.Capture(ex);
                resultPhase3.ResultCode = 99;
                resultPhase3.ResultDescription = string.Format("LogGuid = \"{0}\" WebException in AccessKeyManager.AccessKeyLoginPhase3Task: Message = \"{1}\"", logGuid, ex.Message);
            }
            catch (Exception ex)
            {
                capturedException = ExceptionDispatchInfo.Capture(ex);
                resultPhase3.ResultCode = 99;
                resultPhase3.ResultDescription = string.Format("LogGuid = \"{0}\" Exception in AccessKeyManager.AccessKeyLoginPhase3Task: Message = \"{1}\"", logGuid, ex.Message);
            }

            if (capturedException != null && capturedException.SourceException != null)
            {
                await ValnerelLogger.FatalExceptionTask(LogType, capturedException.SourceException, "LogGuid = \"{0}\" Exception in AccessKeyManager.AccessKeyLoginPhase3Task: ", logGuid).ConfigureAwait(false);
            }
            ret = new ConfirmContractAndPinResult(string.Empty) { Result = resultPhase3 };
            return ret;
        }

        /// <summary>
        /// Overload without credentials: the dialog supplies its own body, which is logged unmasked
        /// because it holds no user input.
        /// </summary>
        private async Task<string> Post2BankTask(string logGuid, string guiXml)
        {
            PseudoDialogAccessKey dialog = new PseudoDialogAccessKey(guiXml);
            string url = dialog.GetTarget();
            string httpBody = dialog.GetRequest();
            await ValnerelLogger.InfoTask(LogType, "LogGuid = \"{0}\" POST Url = \"{1}\"", logGuid, url).ConfigureAwait(false);

            string language = GetLanguageHeaderValue(_briritorOfxParams.LanguageCode);
            await ValnerelLogger.InfoTask(LogType, "LogGuid = \"{0}\" HttpBody =\"{1}\"", logGuid, httpBody).ConfigureAwait(false);

            XHttpWebRequestPar parameter = new XHttpWebRequestPar
            {
                Method = HttpMethod.POST,
                AllowAutoRedirect = false,
                Url = url,
                ProxyUrl = _briritorOfxParams.HttpProxy,
                Timeout = null,
                ContentType = "application/x-www-form-urlencoded",
                Message = httpBody,
                RequestEncoding = Encoding.UTF8,
                ResponseEncoding = Encoding.UTF8,
                UserAgent = _briritorOfxParams.UserAgent,
                Accept = "*/*",
                AcceptLanguage = language,
                Expect100Continue = false,
                TlsVersion = "tls1.2"
            };

            XHttpWebResponse xResponse = await SpecificPlatform.HttpWebRequest.Post(parameter).ConfigureAwait(false);

            await ValnerelLogger.InfoTask(LogType, "LogGuid = \"{0}\" Response =\"{1}\"", logGuid, xResponse?.XmlData ?? string.Empty).ConfigureAwait(false);
            return xResponse?.XmlData ?? string.Empty;
        }

        /// <summary>
        /// Success requires an HTTP 200 with an empty body and a final URL containing empty.html.
        /// Anything else returns code 9, and exceptions return code 99.
        /// </summary>
        private async Task<Result> AccessKeyLoginPhase4(string logGuid, string guiXml)
        {
            ExceptionDispatchInfo capturedException = null;
            Result resultPhase4 = new Result();
            try
            {
                PseudoDialogAccessKey dialogAccessKey = new PseudoDialogAccessKey(guiXml);
                // A null response makes the StatusCode read below throw; the general catch then
                // reports it as code 99.
                XHttpWebResponse xResponsePhase4 = await Post2BankPhase4Task(logGuid, dialogAccessKey).ConfigureAwait(false);

                // The posted target is the default URL for the empty.html check when the response
                // gives no redirect.
                string url = dialogAccessKey.GetTarget();

                // A non-matching status or a non-empty body skips both branches. The method then
                // reports a failed login with code 9.
                if (xResponsePhase4.StatusCode == System.Net.HttpStatusCode.OK &&
                    string.IsNullOrEmpty(xResponsePhase4.XmlData))
                {
                    // A redirect URL takes precedence over the target; for example, a redirect
                    // ending in /empty.html counts as success even if the target does not.
                    if (!string.IsNullOrEmpty(xResponsePhase4.RedirectUrl))
                    {
                        url = xResponsePhase4.RedirectUrl;
                    }

                    // Ordinal substring match: any URL containing empty.html anywhere counts as
                    // logged in.
                    if (url.IndexOf("empty.html", StringComparison.Ordinal) != -1)
                    {
                        await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Message = \"AccessKeyLoginPhase4 - Logged in.\" Url = \"{1}\"", logGuid, url).ConfigureAwait(false);
                        resultPhase4.ResultCode = 0;
                        resultPhase4.ResultDescription = "Logged in.";
                        return resultPhase4;
                    }
                    resultPhase4.ResultCode = 9;
                    resultPhase4.ResultDescription = "Log in failed.";
                    await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Message = \"AccessKeyLoginPhase4 - Log in failed.\" Url = \"{1}\"", logGuid, url).ConfigureAwait(false);
                    return resultPhase4;
                }
                resultPhase4.ResultCode = 9;
                resultPhase4.ResultDescription = "Log in failed.";
                await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Message = \"AccessKeyLoginPhase4 - Log in failed.\" StatusCode = \"{1}\"", logGuid, xResponsePhase4.StatusCode).ConfigureAwait(false);
            }
            catch (System.Net.WebException ex)
            {
                capturedException = ExceptionDispatchInfo.Capture(ex);
                resultPhase4.ResultCode = 99;
                resultPhase4.ResultDescription = string.Format("LogGuid = \"{0}\" WebException in AccessKeyManager.AccessKeyLoginPhase4: Message = \"{1}\"", logGuid, ex.Message);
            }
            catch (Exception ex)
            {
                capturedException = ExceptionDispatchInfo.Capture(ex);
                resultPhase4.ResultCode = 99;
                resultPhase4.ResultDescription = string.Format("LogGuid = \"{0}\" Exception in AccessKeyManager.AccessKeyLoginPhase4: Message = \"{1}\"", logGuid, ex.Message);
            }

            if (capturedException != null && capturedException.SourceException != null)
            {
                await ValnerelLogger.FatalExceptionTask(LogType, capturedException.SourceException, "LogGuid = \"{0}\" Exception in AccessKeyManager.AccessKeyLoginPhase4: ", logGuid).ConfigureAwait(false);
            }
            return resultPhase4;
        }

        /// <summary>
        /// Returns the whole response instead of its body, because phase 4 needs the status code
        /// and redirect URL. It may return null.
        /// </summary>
        private async Task<XHttpWebResponse> Post2BankPhase4Task(string logGuid, PseudoDialogAccessKey dialogAccessKey)
        {
            string url = dialogAccessKey.GetTarget();
            string httpBody = dialogAccessKey.GetRequest();
            await ValnerelLogger.InfoTask(LogType, "LogGuid = \"{0}\" POST Url = \"{1}\"", logGuid, url).ConfigureAwait(false);

            string language = GetLanguageHeaderValue(_briritorOfxParams.LanguageCode);
            await ValnerelLogger.InfoTask(LogType, "LogGuid = \"{0}\" HttpBody =\"{1}\"", logGuid, httpBody).ConfigureAwait(false);

            XHttpWebRequestPar parameter = new XHttpWebRequestPar
            {
                Method = HttpMethod.POST,
                AllowAutoRedirect = false,
                Url = url,
                ProxyUrl = _briritorOfxParams.HttpProxy,
                Timeout = null,
                ContentType = "application/x-www-form-urlencoded",
                Message = httpBody,
                RequestEncoding = Encoding.UTF8,
                ResponseEncoding = Encoding.UTF8,
                UserAgent = _briritorOfxParams.UserAgent,
                Accept = "*/*",
                AcceptLanguage = language,
                Expect100Continue = false,
                TlsVersion = "tls1.2"
            };

            XHttpWebResponse xResponse = await SpecificPlatform.HttpWebRequest.Post(parameter).ConfigureAwait(false);
            // The status, redirect and body are logged together only when there is a response.
            if (xResponse != null)
            {
                await this.ValnerelLogger.InfoTask(this.LogType, "LogGuid = \"{0}\" StatusCode = \"{1}\" RedirectUrl = \"{2}\" XmlData =\"{3}\"", logGuid, xResponse.StatusCode, xResponse.RedirectUrl, xResponse.XmlData).ConfigureAwait(false);
            }
            return xResponse;
        }
        /// <summary>
        /// Hands the executable path found by InitAccessKey and the timeout in milliseconds to the
        /// platform USB manager, and returns its success flag.
        /// </summary>
        private bool StartAndWait4Redirector(int timeout)
        {
            return SpecificPlatform.BriritorUsbManager.StartAndWaitForRedirector(_serviceExePath, timeout);
        }
        /// <summary>
        /// Returns true right away if the key window exists, without starting anything. Otherwise
        /// it looks for the service executable in the root of each drive and starts it.
        /// </summary>
        public async Task<bool> InitAccessKey()
        {
            // The key is already running, so _serviceExePath is not touched and the redirector is
            // not launched.
            if (FindUak())
            {
                _isAccessKeyInUse = true;
                return true;
            }

            _isAccessKeyInUse = false;
            // Drive letters are compared as chars, so incrementing moves from C toward Z in
            // alphabet order.
            const char driveCharRangeStart = 'C';
            const char driveCharRangeEnd = 'Z';
            const string searchPathTemplete = "{0}:\\Start Online Service.exe";

            string searchPath;
            char driveLetter = driveCharRangeStart;
            // Each pass checks for the executable in the current drive's root and stops at the
            // first drive where it is found. The loop ends only once the letter has moved past the
            // end of the range.
            while (true)
            {
                searchPath = string.Format(searchPathTemplete, driveLetter);
                if (IsExeFoundTask(searchPath))
                {
                    _serviceExePath = searchPath;
                    _isAccessKeyInUse = true;
                    break;
                }
                // This check comes after the file test, so the current letter is tested before the
                // loop stops.
                if (driveLetter > driveCharRangeEnd)
                {
                    break;
                }
                ++driveLetter;
            }

            if (!_isAccessKeyInUse)
            {
                await ValnerelLogger.FatalTask(LogType, "Cannot find AccessKey ('Start Online Service.exe')").ConfigureAwait(false);
                return false;
            }

            // Waits up to 60000 ms (60 s) for the redirector; a timeout returns false, which
            // StartAccessKeyProxy reports as code 9.
            return StartAndWait4Redirector(60000);
        }
        /// <summary>
        /// Reports whether the key's message-only window, found by its class name, currently
        /// exists.
        /// </summary>
        private bool FindUak()
        {
            return SpecificPlatform.BriritorUsbManager.FindWindowExt("WC-IBM-ZTIC-WINGUI_msg_only");
        }

        /// <summary>
        /// Asks the platform to end the process behind the window with this class name. It returns
        /// true without checking, so StartAccessKeyProxy confirms the result by polling FindUak.
        /// </summary>
        private bool TerminateAccessKey()
        {
            SpecificPlatform.BriritorUsbManager.TerminateWindowExt("WC-IBM-ZTIC-WINGUI_msg_only");
            return true;
        }

        /// <summary>
        /// Checks whether the file exists on the given path; InitAccessKey calls this once per
        /// drive letter.
        /// </summary>
        private bool IsExeFoundTask(string searchPath)
        {
            return SpecificPlatform.BriritorUsbManager.FileExists(searchPath);
        }

        /// <summary>
        /// Reads the proxy port from the key's window. StartAccessKeyProxy treats zero or a
        /// negative value as not ready yet and tries again.
        /// </summary>
        public int GetUakPort()
        {
            return SpecificPlatform.BriritorUsbManager.GetPort("WC-IBM-ZTIC-WINGUI_msg_only");
        }
    }
}
