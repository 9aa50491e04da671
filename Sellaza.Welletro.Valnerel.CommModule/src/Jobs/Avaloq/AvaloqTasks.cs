/*
 * Configures a bank protocol manager for one contract and batch run, then drives login, statement
 * download, payment upload and logout through it. The constructor copies bank-specific defaults
 * into the manager. It then lets a profile file next to the executable override the dates, base
 * URL and secured-login flag, and reads proxy settings from a second file. LoginTask asks the user
 * for missing credentials through a dialog, builds the login manager and records the session
 * state; Logout later relies on that same login manager. Download writes the bank's response into
 * files registered with the intra service, while upload fetches a payment file, sends it with an
 * advice option and file type, and stores the bank's reply as a response file.
 */
#region --- Using Directives ---

using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Threading.Tasks;
using Sellaza.Welletro.Valnerel.CommModule.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Common.UI;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using Sellaza.Welletro.Valnerel.ServiceContracts;
using Sellaza.Welletro.Valnerel.CommModule.Resources;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.UI;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using XHelper.ServiceContracts.Data;
using System.Net;
using System.IO;
using XHelper.ServiceContracts;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.Avaloq;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.Avaloq.Login;
using System.Linq;
using Sellaza.Welletro.Valnerel.CommModule.Common;

#endregion


namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.Avaloq
{
    /// <summary>
    /// Derives from BaseService, which supplies ValnerelIntra, ValnerelLogger, LogType,
    /// SpecificPlatform and ExecuteHandledTask used by every task below.
    /// </summary>
    public class AvaloqTasks : BaseService
    {
        #region Private members

        /// <summary>
        /// Shared protocol client: its URL, login type and proxy are set during construction, and
        /// every login, download and upload request goes through it.
        /// </summary>
        private IAvaloqManager _avaloqManager;
        private DialogManager _dialogManager;
        private FileManager _fileManager;
        private AvaloqContractDTO _avaloqContract; 
        private BatchLogDTO _batchLog; 
        /// <summary>
        /// Filled only after a login whose result status is IspContinue.
        /// </summary>
        private CookieCollection _sessionCookies;
        private IHelperManager _helperManager;
        /// <summary>
        /// Logger adapter built over the concrete log manager and passed into each download and
        /// upload call on the protocol manager.
        /// </summary>
        private ILogger _injectLogger;
        /// <summary>
        /// Created in LoginTask; Logout calls into it, so Logout needs a prior LoginTask on the
        /// same instance.
        /// </summary>
        private IAvaloqLogin _loginManager;
        /// <summary>
        /// Start and end dates are set only when the override file enables OverwriteParameters;
        /// otherwise they stay null and are passed to DownloadFile as they are.
        /// </summary>
        private string _dateStart;
        private string _dateEnd;
        private string _languageCode;
        /// <summary>
        /// Set to true by a successful LoginTask and back to false by Logout.
        /// </summary>
        private bool _loggedIn;

        #endregion

        /// <summary>
        /// Reports the flag maintained by LoginTask and Logout; the returned task is already
        /// completed when it is handed back.
        /// </summary>
        public async Task<bool> LoggedIn()
        {
            return _loggedIn;
        }

        /// <summary>
        /// Bank defaults are copied into the manager first, and the two config files are read
        /// afterwards, so any value they supply replaces the default.
        /// </summary>
        public AvaloqTasks(IValnerelLogManager valnerelLogger, LogType logType, IAvaloqManager manager, IValnerelIntraService valnerelIntraService, AvaloqContractDTO contract, BatchLogDTO batchLog, IHelperManager specificPlatform, string languageCode)
            : base(valnerelIntraService, specificPlatform, valnerelLogger, logType)
        {
            _avaloqManager = manager;
            _avaloqContract = contract;
            _batchLog = batchLog;
            _helperManager = specificPlatform;
            _fileManager = new FileManager(_helperManager, this.ValnerelIntra, this.ValnerelLogger, this.LogType);
            _dialogManager = new DialogManager(this.ValnerelIntra, this.ValnerelLogger);
            _languageCode = languageCode;
            _injectLogger = new AvaloqLogWrapper((ValnerelLogManager)valnerelLogger);
            // Init receives the contract's bank id before the constants below are read into the
            // manager.
            AvaloqConstants.Init(contract.Contract.BankId);

            _avaloqManager.BaseUrl = AvaloqConstants.BASE_URL;
            _avaloqManager.LoginType = AvaloqConstants.LOGIN_TYPE;
            _avaloqManager.UseSecuredRestLogin = AvaloqConstants.SECURE_2022_RESTLOGIN;
            _avaloqManager.RestUrl = AvaloqConstants.REST_URL;
            _avaloqManager.UserAgent = CommModule.Common.Constants.UserAgent;

            // Both config files are looked up in the directory reported by the manager's
            // GetExecutingPath.
            string configFilePath = Path.Combine(_avaloqManager.GetExecutingPath(), "isclnt.config.txt");
            this.readOverrideParameters(configFilePath, contract);

            string proxyFilePath = Path.Combine(_avaloqManager.GetExecutingPath(), "Proxy.Config.txt");
            this.readProxySettings(proxyFilePath);
        }

        #region Public methods

        /// <summary>
        /// Login and fetch user credentials in case user do not have any
        /// </summary>
        /// <param name="request">LoginRequest</param>
        /// <returns></returns>
        public async Task<ExeResult> LoginTask(LoginRequest request, BatchLogItemDTO blItem)
        {
            // Only the request is checked for null; blItem is used directly on the next lines.
            if (request == null)
            {
                throw new ArgumentNullException("request", "LoginRequest is mandatory parameter!");
            }

            ExeResult result = new ExeResult();
            blItem.StartedAt = DateTime.Now;

            int loginAttempt = 0;

            // A username of "?" is treated as no username, which sends the flow into the
            // credential prompt below.
            if (request.username == "?")
            {
                request.username = string.Empty;
            }

            // If either value is missing, the user is prompted as a first attempt (counter 0, no
            // previous error). A cancel returns the result already filled with IspTerminate, and
            // no login manager is created.
            if (string.IsNullOrEmpty(request.password) || string.IsNullOrEmpty(request.username))
            {
                if (!await this.GetUserCredentials(request, result, loginAttempt, string.Empty))
                {
                    return result;
                }
            }

            // The factory picks the login implementation from the manager and contract; it is kept
            // in a field so that Logout can reach it.
            _loginManager = new LoginManager().GetLoginManager(_avaloqManager, _avaloqContract, ValnerelIntra, ValnerelLogger, LogType, SpecificPlatform, _batchLog, _languageCode);

            AuthenticatedResult loginResult = await _loginManager.ExecuteLogin(request, blItem);

            // Only IspContinue counts as success; any other status is returned unchanged and
            // leaves _loggedIn as it was.
            if (loginResult.ExecutionResult.Status == ExeStatus.IspContinue)
            {
                _loggedIn = true;
                _sessionCookies = loginResult.SessionCookies;
            }

            return loginResult.ExecutionResult;
        }

        /// <summary>
        /// Get username and password if not supplied in the Login() method
        /// </summary>
        /// <param name="request">LoginRequest</param>
        /// <param name="result">ExeResult</param>
        /// <param name="loginAttempt">Attempt counter</param>
        /// <param name="lastLoginErrMsg">Error message if retry</param>
        /// <returns></returns>
        protected async Task<bool> GetUserCredentials(LoginRequest request, ExeResult result, int loginAttempt, string lastLoginErrMsg)
        {
            // Returns true when the request was filled with the user's input and false on cancel;
            // a null dialog response does not return but throws.
            bool bOk_ = true;

            await ValnerelLogger.DebugTask(LogType, "User credential not present! Create UI dialog.");
            UserCredentialResponse userCredentialResponse = await _dialogManager.GetUserIdAndPasswordTask(LogType, loginAttempt, lastLoginErrMsg, _avaloqContract.Contract, _batchLog);
            if (userCredentialResponse == null)
            {
                // The status and description are written into the caller's result object before
                // the exception is thrown, so a caller holding that object still sees
                // IspFatalError and code 99.
                result.Status = ExeStatus.IspFatalError;
                result.Result.ResultCode = 99;
                result.Result.ResultDescription = Resources.StringResource.CredentialsNotAvailable;

                // throw fatal exception                
                await ValnerelLogger.FatalTask(LogType, "UserCredentialResponse is NULL!");
                throw new Exception("UserCredentialResponse is NULL!");
            }
            else
            {
                await ValnerelLogger.DebugTask(LogType, "User response received: UserCredentialResponse.IsCanceled = \"{0}\"", new object[] { userCredentialResponse.IsCanceled });
                // On acceptance the request is changed in place, so LoginTask goes on with the
                // entered values, and the batch log is switched to Active.
                if (!userCredentialResponse.IsCanceled)
                {
                    // Set credentials from user
                    request.username = userCredentialResponse.UserId;
                    request.password = userCredentialResponse.Password;

                    await ValnerelLogger.InfoTask(LogType, "User credentials received!");
                    await BatchLogUtil.SetBatchLogDTOStateTask(LogType, ExecStateDTO.Active, _batchLog, this.ValnerelIntra, this.ValnerelLogger);
                }
                else
                {
                    // Cancellation reports IspTerminate with code 99 and makes the method return
                    // false.
                    result.Status = ExeStatus.IspTerminate;
                    result.Result.ResultCode = 99;
                    result.Result.ResultDescription = Resources.StringResource.CanceledByUser;
                    bOk_ = false;

                    await ValnerelLogger.InfoTask(LogType, "Session cancelled by the user!");
                }
            }

            return bOk_;
        }

        /// <summary>
        /// Downloads the ESR notification file, and, if specified, the MT940, MT571 and pain 002.
        /// </summary>
        /// <param name="contractDto">The contract.</param>
        /// <param name="item">The item.</param>
        /// <returns>Execution Result</returns>
        public virtual async Task<ExeResult> DownloadFileTask(ContractDetailDTO contractDto, BatchLogItemDTO item)
        {
            // Runs the real work inside ExecuteHandledTask under a label used for logging; the
            // method is virtual so a subclass can replace the download flow.
            return await ExecuteHandledTask(async () => { return await DoDownloadFileTask(contractDto, item); },
                "AvaloqTasks.DownloadFile", ValnerelLogger, LogType);
        }

        /// <summary>
        /// Function to process the "DownloadFileTask" process on DownlaodFile event after exception handling
        /// </summary>
        /// <param name="contractDto"></param>
        /// <param name="item"></param>
        /// <returns></returns>
        private async Task<ExeResult> DoDownloadFileTask(ContractDetailDTO contractDto, BatchLogItemDTO item)
        {
            string command_ = string.Empty;
            string alfLang_ = this._languageCode;
            // Maps the session type to the command string sent to the bank; for example CAMT573
            // sends "CAMT053" and CAMT574 sends "CAMT054". Any unlisted type leaves the command
            // empty.
            switch (item.Type)
            {
                case SessionTypeDTO.STAMT:
                    command_ = "MT940";
                    break;
                case SessionTypeDTO.ESR:
                    command_ = "ESR";
                    break;
                case SessionTypeDTO.EDOC:
                    command_ = "EDOC";
                    break;
                case SessionTypeDTO.MT571:
                    command_ = "MT571";
                    break;
                case SessionTypeDTO.CAMT572:
                    command_ = "CAMT052";
                    break;
                case SessionTypeDTO.CAMT573:
                    command_ = "CAMT053";
                    break;
                case SessionTypeDTO.CAMT574:
                    command_ = "CAMT054";
                    break;
                case SessionTypeDTO.PAIN002:
                    command_ = "PAIN002";
                    break;
            }

            // An unmapped session type fails with code -1 before any file is created or any
            // request is sent.
            if (string.IsNullOrEmpty(command_))
            {
                return new ExeResult()
                {
                    Status = ExeStatus.IspFatalError,
                    Result = new Result()
                    {
                        ResultCode = -1,
                        ResultDescription = "Unsupported file type"
                    }
                };

            }

            // A placeholder file is created first so that its path can be handed to the manager's
            // download call.
            CommModuleFileInfo file4DownloadedContent = await _fileManager.CreateFile4DownloadedContentTask(contractDto, item, FilePurposeDTO.OriginalBankFile);

            IAvaloqResult avaloqResult_ = await _avaloqManager.DownloadFile(command_, _dateStart, _dateEnd, alfLang_, string.Empty, _injectLogger, file4DownloadedContent.FullFilePath, false);

            // Status 422 is handled exactly like 200, both here and in the result mapping below.
            if (avaloqResult_.StatusCode == 200 || avaloqResult_.StatusCode == 422)
            {
                await ValnerelLogger.DebugTask(LogType, "Download file was successfull");

                // An empty or missing payload means there is nothing new, so the placeholder is
                // deleted. A payload with no file list falls through both branches, and the
                // placeholder is left without a write or UpdateFile.
                if (avaloqResult_.ResultData == null || avaloqResult_.ResultData.Length == 0)
                {
                    //No new statememts
                    await ValnerelIntra.DeleteFile(file4DownloadedContent.FileId);
                }
                else if (avaloqResult_.FileList != null && avaloqResult_.FileList.Any())
                {
                    //List of files
                    if (avaloqResult_.FileList.Count == 1)
                    {
                        // With a single entry, its content is written over the placeholder and the
                        // placeholder is then updated in the intra service.
                        await ValnerelLogger.DebugTask(LogType, "Save file (only one file)");
                        await _fileManager.Write2File(file4DownloadedContent.FullFilePath, avaloqResult_.FileList[0].Content);
                        await ValnerelIntra.UpdateFile(file4DownloadedContent.FileId);
                    }
                    else
                    {
                        // With several entries, the placeholder is dropped and a list file is
                        // created instead. Each entry is written to its own file named after the
                        // entry, and the list file records all their paths; three entries
                        // therefore give three content files plus one list file.
                        await ValnerelIntra.DeleteFile(file4DownloadedContent.FileId);
                        CommModuleFileInfo fileListContent = await _fileManager.CreateFile4DownloadedContentTask(contractDto, item, FilePurposeDTO.DecryptedOriginalBankFile);
                        List<string> fileList = new List<string>();
                        await ValnerelLogger.DebugTask(LogType, "Save file (multiple files, create FileList)");
                        foreach (XFileListItem fileItem in avaloqResult_.FileList)
                        {

                            CommModuleFileInfo fileListFile = await _fileManager.CreateFile4DownloadedContenTask(fileItem.FileName, System.IO.Path.GetExtension(fileItem.FileName), "recData", "recData",
                                                                                       contractDto.Id, item.Id, FilePurposeDTO.OriginalBankFile);

                            await _fileManager.Write2File(fileListFile.FullFilePath, fileItem.Content);
                            await ValnerelIntra.UpdateFile(fileListFile.FileId);
                            fileList.Add(fileListFile.FullFilePath);
                        }

                        _helperManager.FileCompression.WriteOrAppendResultFileList(fileList, fileListContent.FullFilePath);
                        await ValnerelIntra.UpdateFile(fileListContent.FileId);
                    }
                }
            }
            else
            {
                //Something went wrong 
                await ValnerelLogger.DebugTask(LogType, "Download file failed!");
                // Any other status removes the placeholder, so no partial file stays registered.
                await ValnerelIntra.DeleteFile(file4DownloadedContent.FileId);
            }

            ExeResult result_ = new ExeResult();
            result_.Result = new Result();
            // 200 or 422 gives IspContinue with code 0, and anything else gives IspFatalError with
            // code -99. The manager's message is copied in either case.
            if (avaloqResult_.StatusCode == 200 || avaloqResult_.StatusCode == 422)
            {
                result_.Status = ExeStatus.IspContinue;
                result_.Result.ResultCode = 0;
            }
            else
            {
                result_.Status = ExeStatus.IspFatalError;
                result_.Result.ResultCode = -99;
            }
            result_.Result.ResultDescription = avaloqResult_.Message;

            return result_;
        }

        /// <summary>
        /// DTA file with method EXEC, advice type:
        /// DSAVI - AVISERING SINGEL
        /// DSAVC - AVISERING SAMLET
        /// DSCMB - SAMMANSATT AV&amp;SAMLET AVISERING
        /// </summary>
        /// <param name="contractDto">Contract object</param>
        /// <param name="item">The item.</param>
        /// <param name="lang">Language code</param>
        /// <returns></returns>
        public async Task<ExeResult> UploadFileTask(ContractDetailDTO contractDto, BatchLogItemDTO item, string lang)
        {
            // Runs the upload inside ExecuteHandledTask under its own logging label.
            return await ExecuteHandledTask(async () => { return await DoUploadFileTask(contractDto, item, lang); },
                "AvaloqTasks.UploadFile", ValnerelLogger, LogType);
        }

        public async Task<ExeResult> DoUploadFileTask(ContractDetailDTO contractDto, BatchLogItemDTO item, string lang)
        {
            // Only DTAUS0 is fetched with the DTAUS0 extension; every other type, LSV included, is
            // fetched as PAIN001.
            FileExtension fileExtension = item.Type == SessionTypeDTO.DTAUS0 ? FileExtension.DTAUS0 : FileExtension.PAIN001;
            FileInfoExt fileInfoExt = await _fileManager.DownloadFileFromIntraServiceTask(item, fileExtension);

            ExeResult result_ = new ExeResult();
            // If no file can be fetched, the task returns a fatal status before any request is
            // sent.
            if (fileInfoExt == null)
            {
                // If no file available to be uploaded => throw fatal exception
                await ValnerelLogger.DebugTask(LogType, "Not possible to get FileInfo object for payment file file!");
                result_.Status = ExeStatus.IspFatalError;
                result_.Result.ResultCode = 99;
                result_.Result.ResultDescription = "Not possible to get FileInfo object for payment file!";
                return result_;
            }

            // generate response log file name
            string logResponseFileName = await _fileManager.GenerateResponseFileNameTask("AVQ", fileInfoExt.ValnerelFileInfo.OriginalName, "txt");

            await ValnerelLogger.DebugTask(LogType, "Parameter : \"{0}\"", new object[] { item.Parameter });

            string adviceTypeCodeStr = string.Empty;               
            string advc = string.Empty;
            // For DTAUS0 the advice code stored on the item is mapped to an option name. Every
            // other type sends the fixed value "FILE_SPECIFIED", because the call still requires
            // an advice argument.
            if (item.Type == SessionTypeDTO.DTAUS0)
            {
                adviceTypeCodeStr = BatchLogUtil.GetAdviceTypeCodeStr(item);
                advc = GetAdviceOption(adviceTypeCodeStr);
                await ValnerelLogger.DebugTask(LogType, "Dta file, found advice type : \"{0}\"", new object[] { advc });
            }
            else
            {
                advc = "FILE_SPECIFIED"; //still have to send something but advc wont be used for pain001, we still have to write it 
                await ValnerelLogger.DebugTask(LogType, "Pain001 file, found advice type : \"{0}\"", new object[] { advc });
            }
            
            // The file type sent with the upload depends on the item type.
            string paymentFileType = GetPaymentFileType(item);
                      
            IAvaloqResult avaloqResult_ = await _avaloqManager.UploadFile(fileInfoExt.ContentBytes, advc, logResponseFileName, _injectLogger, lang, paymentFileType);

            if (avaloqResult_.StatusCode == 200)
            {
                await ValnerelLogger.DebugTask(LogType, "File uploaded successfully");
            }
            else
            {
                await ValnerelLogger.DebugTask(LogType, "Error uploading file StatusCode = \"{0}\"", new object[] { avaloqResult_.StatusCode });
            }

            // The whole response body is decoded as UTF-8 and saved as the response file whatever
            // the status; a failure to attach it is only logged and does not change the result.
            string errorText_ = Encoding.UTF8.GetString(avaloqResult_.ResultData, 0, avaloqResult_.ResultData.Length);

            // Add response file to BatchLogItemDTO
            if (!await _fileManager.AddFile2BatchLogItem(item, contractDto, logResponseFileName, errorText_, "AUTO.PTK.DAQ", FilePurposeDTO.OriginalBankFile))
            {
                await ValnerelLogger.ErrorTask(LogType, "Response file is NOT added to BatchLogItemDTO");
            }

            // The bank message is kept in BankResponse, with code "0" for status 200 and "-99" for
            // anything else.
            result_.BankResponse = new BankResponse() { Message = avaloqResult_.Message };
            if (avaloqResult_.StatusCode == 200)
            {
                result_.Status = ExeStatus.IspContinue;
                result_.BankResponse.Code = "0";
            }
            else
            {
                result_.Status = ExeStatus.IspFatalError;
                result_.BankResponse.Code = "-99";
            }

            // Status is assigned again from the same 200 test, so it matches the branch above.
            result_.Status = avaloqResult_.StatusCode == 200 ? ExeStatus.IspContinue : ExeStatus.IspFatalError;

            return result_;
        }

        /// <summary>
        /// PAIN001 maps to "mx_pain001_ch" and LSV to "lsv"; every other type, DTAUS0 included,
        /// falls back to "dta_fix".
        /// </summary>
        private string GetPaymentFileType(BatchLogItemDTO item)
        {
            if (item.Type == SessionTypeDTO.PAIN001)
            {
                return "mx_pain001_ch";
            }
            else if (item.Type == SessionTypeDTO.LSV)
            {
                return "lsv";
            }
            else
            {
                return "dta_fix";
            }
        }


        /// <summary>
        /// Logs out of the current session.
        /// </summary>
        public async Task<ExeResult> Logout()
        {
            string guid = Guid.NewGuid().ToString();
            await ValnerelLogger.DebugTask(LogType, "Entered logout.");
            
            // An OAuth login is closed through the async logout, and every other login type
            // through the synchronous one. Either way the method returns IspTerminate, whatever
            // the outcome of the logout.
            if (_avaloqManager.LoginType == LoginTypes.Oauth)
            {
                await _loginManager.LogoutAsync();
            }
            else
            {
                _loginManager.Logout();
            }

            _loggedIn = false;

            await ValnerelLogger.DebugTask(LogType, "Exited logout.");
            return new ExeResult()
            {
                Status = ExeStatus.IspTerminate
            };
        }

        /// <summary>
        /// DSAVI - AVISERING, SINGEL
        /// DSAVC - AVISERING, SAMLET
        /// DSCMB - SAMMANSATT AV &amp; SAMLET AVISERING
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        private string GetAdviceOption(string index)
        {
            // Maps the advice code "0" to "3" to an option and returns its enum name; for example
            // "2" gives "DETAIL_ADVICE_COLLECTIVE". Null or any other value gives "NO_ADVICE".
            AdviceOption option;
            switch (index)
            {
                case "0":
                    option = AdviceOption.NO_ADVICE;
                    break;
                case "1":
                    option = AdviceOption.DETAIL_ADVICE_SINGLE;
                    break;
                case "2":
                    option = AdviceOption.DETAIL_ADVICE_COLLECTIVE;
                    break;
                case "3":
                    option = AdviceOption.COLLECTIVE_ADVICE;
                    break;
                default:
                    option = AdviceOption.NO_ADVICE;
                    break;
            }

            return option.ToString();
        }

        /// <summary>
        /// The member names are sent as strings through ToString, so renaming a member changes the
        /// value sent in the upload.
        /// </summary>
        private enum AdviceOption
        {
            NO_ADVICE,
            DETAIL_ADVICE_SINGLE,
            DETAIL_ADVICE_COLLECTIVE,
            COLLECTIVE_ADVICE
        }

        /// <summary>
        /// Read URL from config file, this option is option on screen but user cannot change this!!!
        /// </summary>
        /// <param name="configFilePath"></param>
        /// <param name="contract"></param>
        protected void readOverrideParameters(string configFilePath, AvaloqContractDTO contract)
        {
            // Overrides are read from the section named by the bank id and apply only when
            // OverwriteParameters is exactly "Y".
            string bankId = contract.Contract.BankId;
            bool overwriteParameters = _helperManager.ConfigManager.GetProfileValue(bankId, "OverwriteParameters", string.Empty, configFilePath) == "Y";

            if (overwriteParameters)
            {
                // The dates are kept as raw strings with no parsing; a missing key yields an empty
                // string.
                this._dateStart = _helperManager.ConfigManager.GetProfileValue(bankId, "StartDate", string.Empty, configFilePath);
                this._dateEnd = _helperManager.ConfigManager.GetProfileValue(bankId, "EndDate", string.Empty, configFilePath);

                string baseUrl = _helperManager.ConfigManager.GetProfileValue(bankId, "Fqdn", string.Empty, configFilePath);
                if (!string.IsNullOrEmpty(baseUrl))
                {
                    if (!baseUrl.StartsWith("http"))
                    {
                        baseUrl = $"https://{baseUrl}";
                    }
                    _avaloqManager.BaseUrl = baseUrl;
                }

                // Only the first character is checked, case-insensitively: "yes", "J" or "1" turn
                // secured login on, and any other non-blank value turns it off. A blank value
                // keeps the default.
                string secured = _helperManager.ConfigManager.GetProfileValue(bankId, "SecuredRestLogin", string.Empty, configFilePath);
                if (!string.IsNullOrWhiteSpace(secured))
                {

                    string c = secured.ToUpper().Substring(0, 1);
                    if (c == "Y" || c == "J" || c == "1")
                    {
                        _avaloqManager.UseSecuredRestLogin = true;
                    }
                    else
                    {
                        _avaloqManager.UseSecuredRestLogin = false;
                    }
                }

            }
        }

        /// <summary>
        /// Reads the Proxy section and configures the manager only when an address is present.
        /// Port, user and password are passed as read, so they may be empty.
        /// </summary>
        protected void readProxySettings(string proxyFilePath)
        {
            string proxyAdress = _helperManager.ConfigManager.GetProfileValue("Proxy", "ProxyDnsIp", string.Empty, proxyFilePath);
            string proxyPort = _helperManager.ConfigManager.GetProfileValue("Proxy", "ProxyPort", string.Empty, proxyFilePath);


            string proxyUser = _helperManager.ConfigManager.GetProfileValue("Proxy", "ProxyUser", string.Empty, proxyFilePath);
            string proxyPwd = _helperManager.ConfigManager.GetProfileValue("Proxy", "ProxyPwd", string.Empty, proxyFilePath);

            if (!string.IsNullOrEmpty(proxyAdress))
            {
                _avaloqManager.SetUpProxy(proxyAdress, proxyPort, proxyUser, proxyPwd);
            }
        }

        #endregion

    }
}
