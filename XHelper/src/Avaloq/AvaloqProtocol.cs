/*
 * Handles login and file transfer against a remote server. A SOAP authenticator client opens a
 * session and gets a login cookie. A REST call to /technical/firstLoginCookie then returns an XSRF
 * cookie, and both cookies go to command objects that build HttpClient requests for downloads and
 * uploads. Login runs in one step (DoLogin) or in two: DoPartialLogin walks the user through
 * method and phone-number choices, then SubmitMTan sends the one-time code. The instance holds the
 * state these steps share (SOAP client, session id, proxy and both cookies), so the steps must run
 * on the same instance and in that order.
 */
using Sellaza.Welletro.Valnerel.CommModule.Jobs.Avaloq;
using Newtonsoft.Json;
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using XHelper.ServiceContracts;
using XHelper.ServiceContracts.Data;
namespace XHelper.Avaloq
{
    public class AvaloqProtocol : IAvaloqManager
    {
        #region Fields
        /// <summary>
        /// Path appended to BaseUrl to form the SOAP authenticator endpoint, in both the one-step
        /// and the two-step login.
        /// </summary>
        private static string AUTHENTICATE_URL = "/auth-webservice/authenticatorService";
        private static string MEDIA_TYPE = @"image/png";
        /// <summary>
        /// Session id from getSession, stored by DoPartialLogin so that SubmitMTan can continue the
        /// same authentication; tryAuthenticate doesn't set it.
        /// </summary>
        private string _activeSession = null;
        /// <summary>
        /// Set only by SetUpProxy; when non-null it is applied to the SOAP client, to the
        /// firstLoginCookie requests and to every command handler built through prepareHttpClient.
        /// </summary>
        private WebProxy _proxy = null;
        /// <summary>
        /// Per instance, so a login on one instance does not replace the client another
        /// instance's SubmitMTan or Logout will use.
        /// </summary>
        private Sellaza.Welletro.Valnerel.CommModule.Jobs.Avaloq.AuthenticatorImplService _service;
        #endregion
        public Func<string, int, object[], Task<bool>> LogDelegate = null;
        public LoginTypes LoginType { get; set; }
        public string BaseUrl { get; set; } = "URL_NOT_CONFIGURED";
        public string RestUrl { get; set; } = "";
        public bool UseSecuredRestLogin { get; set; }
        /// <summary>
        /// Taken from the SOAP client's cookie container after a SUCCESSFUL authenticate and copied
        /// into every command, so uploads and downloads need a completed login first.
        /// </summary>
        public Cookie LoginCookie { get; set; }
        /// <summary>
        /// First cookie returned by firstLoginCookie; besides going into the cookie container of
        /// each command, its value is also sent as a header by prepareHttpClient.
        /// </summary>
        public Cookie XsrfCookie { get; set; }
        public string UserAgent { get; set; }

        #region ctor
        public AvaloqProtocol()
        {
        }
        #endregion
        #region public methods
        /// <summary>
        /// One-step login: authenticates, then fetches the XSRF cookie only when a login cookie
        /// came back. If authentication fails, the result carries the status and message set by
        /// tryAuthenticate and no REST call is made.
        /// </summary>
        public async Task<IAvaloqResult> DoLogin(string username, string password, ILogger logger)
        {
            await logger.Debug($"Entered AvaloqProtocol.DoLogin {LoginType.ToString()}");
            IAvaloqResult finLogin_ = new AvaloqResult();
            LoginCookie = this.tryAuthenticate(username, password, logger, ref finLogin_);
            if (LoginCookie != null)
            {
                // Must follow tryAuthenticate, because addCookieXSRF sends LoginCookie and reuses
                // the certificates of the SOAP client that call created.
                if (!this.addCookieXSRF(ref finLogin_))
                {
                    finLogin_.StatusCode = -1;
                }
            }
            return finLogin_;
        }

        /// <summary>
        /// First half of the two-step login. It opens a session, sends username and password, and
        /// answers any choice the server demands through userInputHandler. It returns once the
        /// server wants a token or challenge response, which SubmitMTan then sends using the stored
        /// session and client. Any exception is caught and reported as status -1 with the exception
        /// message.
        /// </summary>
        public async Task<IAvaloqResult> DoPartialLogin(string username, string passwords, ILogger logger, IUserInputHandler userInputHandler, Guid batchLogId)
        {
            await logger.Debug($"Entered AvaloqProtocol.DoPartialLogin {LoginType.ToString()}");
            IAvaloqResult RetValue_ = new AvaloqResult();
            credentialTO cred_ = new credentialTO
            {
                username = username,
                password = passwords
            };
            try
            {
                // A fresh client and cookie container on every call, so cookies from an earlier
                // login on this instance are not carried over.
                _service = new AuthenticatorImplService(BaseUrl + AUTHENTICATE_URL);
                if (_proxy != null)
                {
                    _service.Proxy = _proxy;
                }
                await logger.Debug("Accessing authenticate url : " + BaseUrl + AUTHENTICATE_URL);
                _service.CookieContainer = new CookieContainer();
                string authSession_ = _service.getSession(null);
                // Kept for SubmitMTan, which must authenticate within this same session.
                _activeSession = authSession_;
                await logger.Debug("Session ID got from the server :" + _activeSession);
                authenticationResultTO result_ = _service.authenticate(cred_, authSession_, null);
                // The server wants the user to pick an authentication method first; the options
                // come from result_.userChoices and the chosen entry is sent back as a SELECTION
                // credential.
                if (result_.resultType == resultType.USER_CHOICE_REQUIRED)
                {
                    credentialTO newCredential_ = new credentialTO
                    {
                        credentialType = credentialType.SELECTION
                    };
                    string requiredLang_ = userInputHandler.GetLanguageCode();
                    // Returns an index into result_.userChoices, or -1 when the user cancels.
                    short userSelectedChoice_ = await userInputHandler.SelectUserChoiceTask(result_.userChoices, batchLogId, "ItemSelection", "PleaseSelectLoginType");

                    if (userSelectedChoice_ != -1)
                    {
                        newCredential_.userChoice = result_.userChoices[userSelectedChoice_];
                        // The matrix card option as offered to the user is replaced by a fixed
                        // string before it is sent back.
                        if (newCredential_.userChoice == StringResource.MatrixCard)
                        {
                            newCredential_.userChoice = "Zusatzcode-Karte";
                        }
                        // Same session id as the first call, so the server ties the choice to the
                        // pending login.
                        result_ = _service.authenticate(newCredential_, authSession_, null);
                        if (result_.resultType == resultType.MTAN_NUMBER_CHOICE_REQUIRED)
                        {
                            RetValue_ = await processMtanNumberChoiceRequired(result_, authSession_, batchLogId, logger, userInputHandler);
                        }
                        else
                        {
                            RetValue_ = await processAvaloqResponse(result_, logger);
                        }
                        // Set after either branch, overwriting whatever the helper returned, so
                        // this path always asks for a RESPONSE_TO_CHALLENGE credential next; the
                        // other branches keep what the helpers set.
                        RetValue_.RequiredChallengeType = (int)credentialType.RESPONSE_TO_CHALLENGE;
                    }
                    else
                    {
                        RetValue_.Message = "Authentication method choice cancelled";
                        RetValue_.StatusCode = -1;
                        await logger.Debug("Authentication choice cancelled in AvaloqProtocol.DoPartialLoginSOAP");
                    }
                }
                else if (result_.resultType == resultType.MTAN_NUMBER_CHOICE_REQUIRED)
                {
                    // The server skipped method selection and asks directly for the phone number
                    // that should receive the mTAN.
                    RetValue_ = await processMtanNumberChoiceRequired(result_, authSession_, batchLogId, logger, userInputHandler);
                }
                else
                {
                    RetValue_ = await processAvaloqResponse(result_, logger);
                }
            }
            catch (Exception ea)
            {
                RetValue_.Message = ea.Message;
                RetValue_.StatusCode = -1;
                await logger.DebugException("Exception in AvaloqProtocol.DoPartialLoginSOAP", ea);
            }
            return RetValue_;
        }

        /// <summary>
        /// Authenticates with username and password in a single SOAP round trip. On SUCCESSFUL it
        /// returns a cookie from the client's container and sets status 200. On any other result it
        /// returns null, with the result type's numeric value as status and a generic error
        /// message. An exception also yields null, with only the message set.
        /// </summary>
        public Cookie tryAuthenticate(string username, string pass, ILogger logger, ref IAvaloqResult actionResult_)
        {
            credentialTO c = new credentialTO
            {
                username = username,
                password = pass
            };
            try
            {
                // Built with the configured base URL and the proxy, like DoPartialLogin.
                _service = new AuthenticatorImplService(BaseUrl + AUTHENTICATE_URL);
                if (_proxy != null)
                {
                    _service.Proxy = _proxy;
                }
                _service.CookieContainer = new CookieContainer();
                string str = _service.getSession(null);
                authenticationResultTO aRs_ = _service.authenticate(c, str, null);
                if (aRs_.resultType == resultType.SUCCESSFUL)
                {
                    // Index 0 of the cookies stored for the service URL is used as the login
                    // cookie.
                    Cookie cookie = _service.CookieContainer.GetCookies(new Uri(_service.Url))[0];
                    actionResult_.StatusCode = 200;
                    return cookie;
                }
                else
                {
                    actionResult_.StatusCode = (int)aRs_.resultType;
                    actionResult_.Message = StringResource.Error;
                    return null;
                }
            }
            catch (Exception ex)
            {
                actionResult_.Message = ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Synchronous counterpart of getXsrfCookeAsync, used by DoLogin: it calls firstLoginCookie
        /// with LoginCookie and stores the first returned cookie in XsrfCookie. It returns false,
        /// with status -1 and the message, only on a WebException. A response without cookies still
        /// returns true and leaves XsrfCookie unchanged.
        /// </summary>
        public bool addCookieXSRF(ref IAvaloqResult actionResult)
        {
            bool retVal_ = true;
            var uri = BaseUrl + RestUrl + "/technical/firstLoginCookie";
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(uri);
            request.CookieContainer = new CookieContainer();
            // CookieContainer.Add throws on null, so LoginCookie must already be set; DoLogin only
            // calls here after a non-null cookie came back.
            request.CookieContainer.Add(LoginCookie);
            request.UserAgent = UserAgent;
            request.MediaType = MEDIA_TYPE;
            // Reuses the SOAP client's certificates so both endpoints see the same client
            // identity; the proxy is set as in getXsrfCookeAsync.
            request.ClientCertificates = _service.ClientCertificates;
            if (_proxy != null)
            {
                request.Proxy = _proxy;
            }
            try
            {
                // GetResponse throws a WebException for HTTP error statuses as well as connection
                // failures; both land in the catch below.
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                if (response.Cookies != null && response.Cookies.Count != 0)
                {
                    XsrfCookie = response.Cookies[0];
                }
            }
            catch (WebException we)
            {
                actionResult.StatusCode = -1;
                actionResult.Message = we.Message;
                retVal_ = false;
            }
            return retVal_;
        }

        /// <summary>
        /// Asynchronous XSRF fetch, run after SubmitMTan succeeds. Unlike addCookieXSRF it adds no
        /// client certificates, and it reports 200/OK whenever a response arrives, even one without
        /// cookies. A WebException gives status -1 and is logged.
        /// </summary>
        protected async Task<IAvaloqResult> getXsrfCookeAsync(ILogger logger)
        {
            IAvaloqResult result_ = new AvaloqResult();

            string baseAddres_ = BaseUrl + RestUrl;

            await logger.Debug("Entered AvaloqProtocol.getXsrfCookieAsync, URL = " + baseAddres_ + "/technical/firstLoginCookie");
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(baseAddres_ + "/technical/firstLoginCookie");
            request.CookieContainer = new CookieContainer();
            request.CookieContainer.Add(LoginCookie);
            request.UserAgent = UserAgent;
            request.MediaType = MEDIA_TYPE;
            if (_proxy != null)
            {
                request.Proxy = _proxy;
            }
            try
            {
                HttpWebResponse response = (HttpWebResponse)await request.GetResponseAsync();
                if (response.Cookies != null && response.Cookies.Count != 0)
                {
                    XsrfCookie = response.Cookies[0];
                    await logger.Debug("'XSRF' cookie name: " + XsrfCookie.Name + " ");
                }
                result_.StatusCode = 200;
                result_.Message = "OK";
            }
            catch (WebException webException)
            {
                result_.StatusCode = -1;
                result_.Message = webException.Message;
                await logger.DebugException("Error in AvaloqProtocol.getXsrfCookeAsync", webException);
            }

            await logger.Debug("Leaving AvaloqProtocol.getXsrfCookieAsync");
            return result_;
        }

        /// <summary>
        /// Second half of the two-step login: sends the code the user entered, using the client and
        /// session kept by DoPartialLogin, so it must follow that call on the same instance.
        /// chalengeType picks the credential: MATRIX_CHALLENGE is sent as such, any other value as
        /// RESPONSE_TO_CHALLENGE. On SUCCESSFUL it stores the new login cookie and returns the XSRF
        /// fetch's result; otherwise the status is the result type's value with a localized
        /// message.
        /// </summary>
        public async Task<IAvaloqResult> SubmitMTan(string mTan, ILogger logger, int chalengeType)
        {
            await logger.Debug($"Entered AvaloqProtocol.SubmitMtan {LoginType.ToString()}");
            credentialType challenge = (credentialType)chalengeType;
            IAvaloqResult result_ = new AvaloqResult();
            credentialTO credential_ = new credentialTO();
            credential_.credentialType = (chalengeType == (int)credentialType.MATRIX_CHALLENGE) ? credentialType.MATRIX_CHALLENGE : credentialType.RESPONSE_TO_CHALLENGE;
            credential_.credentialTypeSpecified = true;
            // For TOKEN and CHALLENGE_RESPONSE the code goes into both token and
            // responseToChallenge; every other type fills responseToChallenge only.
            if (challenge == credentialType.TOKEN || challenge == credentialType.CHALLENGE_RESPONSE)
            {
                credential_.token = mTan;
                credential_.responseToChallenge = mTan;
            }
            else
            {
                credential_.responseToChallenge = mTan;
            }
            try
            {
                await logger.Debug("Attempting to authenticate with token");
                authenticationResultTO authRes_ = _service.authenticate(credential_, _activeSession, null);
                if (authRes_.resultType == resultType.SUCCESSFUL)
                {
                    await logger.Debug("Authentication with token was OK; getting the cookies");
                    Cookie cookie = _service.CookieContainer.GetCookies(new Uri(_service.Url))[0];
                    LoginCookie = cookie;
                    // result_ is replaced here, so a failed XSRF fetch shows as status -1 even
                    // though authentication itself succeeded.
                    result_ = await getXsrfCookeAsync(logger);
                }
                else
                {
                    result_.StatusCode = (int)authRes_.resultType;
                    result_.Message = getResultCodeString(authRes_.resultType);
                    await logger.Debug("Error in authentication : " + result_.Message);
                }
            }
            catch (Exception ex)
            {
                result_.StatusCode = -1;
                result_.Message = ex.Message;
                await logger.DebugException("Exception in AvaloqProtocol.SubmitMTan", ex);
            }
            await logger.Debug("Exit AvaloqProtocol.SubmitMtan");
            return result_;
        }

        /// <summary>
        /// Lets the user pick the phone number that should receive the mTAN. The masked numbers are
        /// offered in server order, so the chosen index lines up with result.mtanNumberChoices;
        /// picking the second entry, for example, sends "1". The status is the numeric result type,
        /// with the token-required message only for TOKEN_REQUIRED. A cancel gives -99, unlike the
        /// -1 DoPartialLogin uses for a cancelled method choice.
        /// </summary>
        protected async Task<IAvaloqResult> processMtanNumberChoiceRequired(authenticationResultTO result, string  authSession, Guid batchLogId, ILogger logger, IUserInputHandler userInputHandler)
        {
            await logger.Debug($"Entered AvaloqProtocol.processMtanNumberChoirceRequired {LoginType.ToString()}");
            IAvaloqResult RetValue_ = new AvaloqResult();
            credentialTO newCredential_ = new credentialTO();
            newCredential_.credentialType = credentialType.SELECTION;
            string[] mtanNumberChoice_ = new string[result.mtanNumberChoices.Length];
            for (int i = 0; i < result.mtanNumberChoices.Length; i++)
            {
                mtanNumberChoice_[i] = result.mtanNumberChoices[i].maskedPhoneNumber;
            }            
            int userSelectedChoice_ = await userInputHandler.SelectUserChoiceTask(mtanNumberChoice_, batchLogId, "NumberSelection", "PleaseSelectPhoneNumber");
            if (userSelectedChoice_ != -1)
            {
                // The index the user picked is sent.
                newCredential_.userChoice = userSelectedChoice_.ToString();
                // Uses the session id passed in by the caller, the one DoPartialLogin opened.
                result = _service.authenticate(newCredential_, authSession, null);
                await logger.Debug("Exited processMtanNumberChoirceRequired");
                RetValue_.StatusCode = (int)result.resultType;
                if (result.resultType == resultType.TOKEN_REQUIRED)
                {
                    RetValue_.Message = StringResource.TokenRequired;
                }
                else
                {
                    RetValue_.Message = "Some kind of error happened";
                }
            }
            else
            {
                RetValue_.Message = "Number selection canceled";
                RetValue_.StatusCode = -99;
            }
            return RetValue_;
        }

        private string findMtanNumberChoice(Sellaza.Welletro.Valnerel.CommModule.Jobs.Avaloq.mtanChoiceTokenTO[] mtanNumberChoices)
        {
            for (int i = 0; i < mtanNumberChoices.Length; ++i)
            {
                if (mtanNumberChoices[i].preSelected == "true")
                {
                    return i.ToString();
                }
            }
            return "0";
        }
        /// <summary>
        /// Maps a result type to a localized StringResource message. A value without a case falls
        /// back to the enum member's name; MATRIX_CHALLENGE, for example, returns
        /// "MATRIX_CHALLENGE".
        /// </summary>
        protected string getResultCodeString(resultType type)
        {
            string returnValue_ = string.Empty;
            switch (type)
            {
                case resultType.SUCCESSFUL:
                    returnValue_ = StringResource.LoginOK;
                    break;
                case resultType.USER_LOCKED:
                    returnValue_ = StringResource.UserLocked;
                    break;
                case resultType.USER_NOT_FOUND:
                    returnValue_ = StringResource.UserNotFound;
                    break;
                case resultType.USER_INVALID:
                    returnValue_ = StringResource.UserIsInvalid;
                    break;
                case resultType.PASSWORD_WRONG:
                    returnValue_ = StringResource.WrongPassword;
                    break;
                case resultType.TOKEN_REQUIRED:
                    returnValue_ = StringResource.TokenRequired;
                    break;
                case resultType.USER_CHOICE_REQUIRED:
                    returnValue_ = StringResource.UserChoiceRequired;
                    break;
                case resultType.TOKEN_WRONG:
                    returnValue_ = StringResource.WrongToken;
                    break;
                case resultType.TOKEN_WRONG_TRY_AGAIN:
                    returnValue_ = StringResource.WrongTokenTryAgain;
                    break;
                case resultType.TOKEN_EXPIRED:
                    returnValue_ = StringResource.TokenExpired;
                    break;

                case resultType.CREDENTIAL_NOT_ASSIGNED:
                    returnValue_ = StringResource.CredentialNotAssigned;
                    break;
                case resultType.UNSPECIFIED:
                    returnValue_ = StringResource.Unspecified;
                    break;
                default:
                    returnValue_ = type.ToString();
                    break;
            }
            return returnValue_;
        }

        /// <summary>
        /// Turns an authenticate result into the partial-login answer. TOKEN_REQUIRED and
        /// MATRIX_CHALLENGE get the ATokenChallenge and AMatrixChallenge codes the caller checks.
        /// For a matrix challenge, ResultData holds the two decoded characters as ASCII bytes. Any
        /// other type is passed through as its numeric value and name.
        /// </summary>
        protected async Task<IAvaloqResult> processAvaloqResponse(authenticationResultTO result, ILogger logger)
        {
            IAvaloqResult RetValue_ = new AvaloqResult();
            if (result.resultType == resultType.SUCCESSFUL)
            {

                await logger.Debug("We are not expecting to be here in 2-step login");
                Cookie cookie = _service.CookieContainer.GetCookies(new Uri(_service.Url))[1];
                RetValue_.StatusCode = 200;
            }
            else if (result.resultType == resultType.TOKEN_REQUIRED)
            {
                await logger.Debug("AvaloqProtocol.DoPartialLogin : response was TOKEN_REQUIRED");
                RetValue_.StatusCode = (int)Avaloq_Result_Code_Int.ATokenChallenge;
                RetValue_.Message = StringResource.TokenRequired;
            }
            else if (result.resultType == resultType.MATRIX_CHALLENGE)
            {
                await logger.Debug("AvaloqProtocol.DoPartialLogin : response was MATRIX_CHALLENGE");
                RetValue_.StatusCode = (int)Avaloq_Result_Code_Int.AMatrixChallenge;
                RetValue_.Message = StringResource.EnterMatrixChallenge;
                RetValue_.RequiredChallengeType = (int)credentialType.RESPONSE_TO_CHALLENGE;
                RetValue_.ResultData = Encoding.ASCII.GetBytes(decodeMatrixChallenge(result.encodedChallenge));
            }
            else
            {
                await logger.Debug("AvaloqProtocol.DoPartialLogin : response was " + result.resultType.ToString());
                RetValue_.StatusCode = (int)result.resultType;
                RetValue_.Message = result.resultType.ToString();
            }
            return RetValue_;
        }

        protected string decodeMatrixChallenge(string challengeString)
        {// We need to output only the first and second password character, chosen by the matrix card.
            StringBuilder sb = new StringBuilder();
            // Example: in "AB|CD" the '|' sits at index 2, so data[1] and data[3] give "BC"; a
            // string without '|' yields an empty result.
            int i = challengeString.IndexOf('|');
            if (i != -1)
            {
                char[] data = challengeString.ToCharArray();
                sb.Append(data[i - 1]).Append(data[i + 1]);
            }
            return sb.ToString();
        }

        /// <summary>
        /// An empty IP clears the proxy. A given port must parse as an int, or int.Parse throws;
        /// without a port, proxyIp alone is handed to WebProxy. Credentials are set only when both
        /// user and password are non-empty, and are cleared otherwise. The proxy is read when each
        /// client or request is built, so set it before logging in.
        /// </summary>
        public void SetUpProxy(string proxyIp, string proxyPort, string proxyUser, string proxyPassword)
        {
            if (string.IsNullOrEmpty(proxyIp))
            {
                _proxy = null;
                return;
            }
            if (!string.IsNullOrEmpty(proxyPort))
            {
                _proxy = new WebProxy(proxyIp, int.Parse(proxyPort));
            }
            else
            {
                _proxy = new WebProxy(proxyIp);
            }

            if (!string.IsNullOrEmpty(proxyUser) && !string.IsNullOrEmpty(proxyPassword))
            {
                _proxy.Credentials = new NetworkCredential(proxyUser, proxyPassword);
            }
            else
            {
                _proxy.Credentials = null;
            }
        }
        /// <summary>
        /// Needs a prior login call on this instance, since that call creates _service; it closes
        /// the session on that client.
        /// </summary>
        public void Logout(ILogger logger)
        {
            _service.logout(null);
        }
        #endregion

        #region Commands
        /// <summary>
        /// Downloads one file of type fileType, which also names the endpoint under
        /// /offlinetool/download/. The command gets both cookies and the logger and builds its
        /// handler from BaseUrl + RestUrl. It runs on a client from prepareHttpClient, so a login
        /// must have set LoginCookie first. Portfolio is sent empty and OnlyNew is fixed to "True".
        /// </summary>
        public async Task<IAvaloqResult> DownloadFile(string fileType, string dateFrom, string dateTo, string afpLang, string accountNumber, ILogger logger, string downloadFilePath, bool useDev2Logic)
        {
            await logger.Debug($"Entered AvaloqProtocol.DownloadFile {LoginType.ToString()}");
            // String parameters
            string portfolio = string.Empty;
            Commands.BaseCommand command_ = new Commands.DownloadCommand(useDev2Logic)
            {
                Start = dateFrom,
                End = dateTo,
                Lang = afpLang,
                IBAN = accountNumber,
                Portfolio = portfolio,
                OnlyNew = "True",
                Command = fileType,
                DownloadPath = downloadFilePath,
            };
            command_.COMMAND_URL = "/offlinetool/download/" + fileType;
            await logger.Debug($"Command URL : {command_.COMMAND_URL}");
            command_.AuthenticationCookie = LoginCookie;
            command_.XRSFCookie = XsrfCookie;
            command_.Logger = logger;
            WebRequestHandler requestHandler_ = command_.BuildRequest(BaseUrl + RestUrl);
            HttpClient client = prepareHttpClient(requestHandler_);
            return await command_.ExecuteCommand(client);
        }
        /// <summary>
        /// Uploads the file named by dtaFilePath through an UploadCommand from
        /// prepareUploadCommand, on a client built the same way as for downloads.
        /// </summary>
        public async Task<IAvaloqResult> UploadFile(string dtaFilePath, string adviceOption, ILogger logger, string lang, string paymentFileType)
        {
            await logger.Debug($"Entered AvaloqProtocol.UploadFile {LoginType.ToString()}");
            Commands.UploadCommand command_ = prepareUploadCommand();
            command_.FullPath = dtaFilePath;
            command_.Language = lang;
            command_.AdviceOption = adviceOption;
            // Only the empty string keeps the command's own PaymentFileType; null is assigned as
            // is.
            if (paymentFileType != string.Empty)
            {
                command_.PaymentFileType = paymentFileType;
            }

            WebRequestHandler requestHandler_ = command_.BuildRequest(BaseUrl + RestUrl);
            HttpClient client = prepareHttpClient(requestHandler_);
            return await command_.ExecuteCommand(client);
        }

        /// <summary>
        /// Same as the path overload, but the upload data is passed in memory as FileContents.
        /// </summary>
        public async Task<IAvaloqResult> UploadFile(byte[] fileContents, string adviceOption, ILogger logger, string lang, string paymentFileType)
        {
            await logger.Debug($"Entered AvaloqProtocol.UploadFile {LoginType.ToString()}");
            Commands.UploadCommand command_ = prepareUploadCommand();
            command_.FileContents = fileContents;
            command_.Language = lang;
            command_.AdviceOption = adviceOption;
            if (paymentFileType != string.Empty)
            {
                command_.PaymentFileType = paymentFileType;
            }

            WebRequestHandler requestHandler_ = command_.BuildRequest(BaseUrl + RestUrl);
            HttpClient client = prepareHttpClient(requestHandler_);
            return await command_.ExecuteCommand(client);
        }
        public async Task<IAvaloqResult> UploadFile(byte[] fileContents, string adviceOption, string responseFilePath, ILogger logger, string lang, string paymentFileType)
        {  // This method writes the server response file to the given path.
            await logger.Debug($"Entered AvaloqProtocol.UploadFile {LoginType.ToString()}");
            Commands.UploadCommand command_ = prepareUploadCommand();
            command_.FileContents = fileContents;
            command_.ResponseFilePath = responseFilePath;
            command_.Language = lang;
            command_.AdviceOption = adviceOption;
            if (paymentFileType != string.Empty)
            {
                command_.PaymentFileType = paymentFileType;
            }

            WebRequestHandler requestHandler_ = command_.BuildRequest(BaseUrl + RestUrl);
            await logger.Debug("Upload file parameters : " + BaseUrl + RestUrl + ", lang=" + lang);
            HttpClient client = prepareHttpClient(requestHandler_);
            command_.Logger = logger;
            return await command_.ExecuteCommand(client);
        }

        /// <summary>
        /// Shared start of every upload overload: fixes the endpoint and copies the cookies as they
        /// are at call time, so a later login doesn't update an already prepared command.
        /// </summary>
        protected Commands.UploadCommand prepareUploadCommand()
        {
            Commands.UploadCommand command_ = new Commands.UploadCommand
            {
                COMMAND_URL = "/offlinetool/upload",
                AuthenticationCookie = LoginCookie,
                XRSFCookie = XsrfCookie
            };
            return command_;
        }

        /// <summary>
        /// Wraps a command's handler in an HttpClient that also disposes the handler (second
        /// argument true). It adds the proxy and user agent to every request and, when an XSRF
        /// cookie exists, sends its value as a header.
        /// </summary>
        protected HttpClient prepareHttpClient (WebRequestHandler handler)
        {
            if (_proxy != null)
            {
                handler.Proxy = _proxy;
            }
            HttpClient client = new HttpClient(handler, true);
            client.DefaultRequestHeaders.TryAddWithoutValidation("User-Agent", UserAgent);
            if(XsrfCookie != null)
            {
                // The header name follows the cookie name: a cookie whose uppercased name contains
                // "CSRFT759-S", such as "csrft759-session", sends its value as X-CSRFT759; any
                // other name uses X-XSRF-TOKEN.
                var headerText = XsrfCookie.Name.ToUpper().Contains("CSRFT759-S") ? "X-CSRFT759" : "X-XSRF-TOKEN";
                client.DefaultRequestHeaders.TryAddWithoutValidation(headerText, XsrfCookie.Value);
            }
            return client;
        }
        #endregion
        #region utilities
        public void SetLogDelegate(Func<string, int, object[], Task<bool>> LogDelegate)
        {
        }
        /// <summary>
        /// Looks up a StringResource entry in culture langKey. As a side effect it also switches
        /// the current thread's UI culture, and an unknown culture name throws.
        /// </summary>
        protected string getLocalizedResource(string resource, string langKey)
        {
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(langKey);
            return StringResource.ResourceManager.GetString(resource, new CultureInfo(langKey));
        }
        /// <summary>
        /// Directory of this assembly: CodeBase is a file URI, and unescaping its path turns %20
        /// back into spaces before the directory is taken.
        /// </summary>
        public string GetExecutingPath()
        {
            UriBuilder uri = new UriBuilder(Assembly.GetExecutingAssembly().CodeBase);
            return Path.GetDirectoryName(Uri.UnescapeDataString(uri.Path));
        }

        #endregion

    }
}
