/*
 * Logs a user in to a bank's soft-certificate endpoint with a PKCS#12 client certificate that is
 * obtained through the intra service. LoginTask resolves the certificate's path and file info, and
 * for a locked file downloads its bytes and writes them to that path before login. LoginDeLuxe
 * then drives one or more certificate logins and, for a first-time user, an activation call. Each
 * outcome comes from an XML ErrorCode that GetResult reads. LoginWithCert and ActivateCert turn
 * exceptions into result code -1, and the final code is folded into an ExeResult. The contract and
 * language code come from the constructor, and one log GUID ties together every log line of a run.
 */
using Sellaza.Welletro.Valnerel.CommModule.Common;
using Sellaza.Welletro.Valnerel.CommModule.Common.Util;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.MiroTroBanking;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.InternalContracts;
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using XHelper.ServiceContracts;
using XHelper.ServiceContracts.Data;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.MiroTroBanking.Login
{
    /// <summary>
    /// Certificate-based variant of the login, built on SellazaLoginBase, which supplies
    /// EbankingParams, SpecificPlatform, ValnerelLogger, LogType and the ENCODING name used below.
    /// </summary>
    public class SellazaLoginCert : SellazaLoginBase
    {
        /// <summary>
        /// Supplies the certificate file's path, metadata and content by file id.
        /// </summary>
        private IValnerelIntraService _valnerelIntra;
        /// <summary>
        /// Holds the certificate file id and password, the login password, the initial password and
        /// the two activation codes.
        /// </summary>
        private MiroTroBankingSoftCertContractDTO _contract;
        /// <summary>
        /// Sent as the lang parameter in both request bodies.
        /// </summary>
        private String _languageCode;

      /// <summary>
      /// The constructor only stores its arguments. A null contract is not rejected here but
      /// surfaces as an exception when LoginTask runs.
      /// </summary>
      public SellazaLoginCert(IHelperManager specificPlatform, IValnerelIntraService valnerelIntra, IValnerelLogManager valnerelLogger, LogType logType,                                 
        MiroTroBankingSoftCertContractDTO contract, String languageCode, SellazaEbankingParams ebankingParams):
             base(ebankingParams, valnerelLogger, logType, specificPlatform)
        {
            _valnerelIntra = valnerelIntra;
            _contract = contract;
            _languageCode = languageCode;
        }

        /// <summary>
        /// Runs the whole login and maps the bank code to ExeStatus. Only a null contract escapes
        /// as an exception, because LoginWithCert and ActivateCert catch their own errors.
        /// </summary>
        public async Task<ExeResult> LoginTask()
        {
            // A fresh GUID per call lets the log lines of one login be grouped together.
            var logGuid = Guid.NewGuid().ToString();

            // The contract is null-checked inside the arguments because this entry log runs before
            // the null check below.
            await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Entered SellazaLoginCert.Login: ContractDetailDTO.Id = \"{1}\" ContractDetailDTO.BankId = \"{2}\"",
                logGuid,
                (_contract != null && _contract.Contract != null) ? (_contract.Contract.Id.ToString()) : (String.Empty),
                (_contract != null && _contract.Contract != null) ? (_contract.Contract.BankId) : (String.Empty));

            // Every later step dereferences _contract, so the method stops here before any service
            // call.
            if (_contract == null)
            {
                throw new NullReferenceException("Contract is NOT defined!");
            }

            await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Call ValnerelIntraService.GetFilePath: FileId = \"{1}\"",
                logGuid, _contract.CertificateFileId);
            // The login later reads the certificate from this path, so it must point at the
            // certificate bytes before LoginDeLuxe runs.
            var p12FilePath = await _valnerelIntra.GetFilePath(_contract.CertificateFileId);
            await ValnerelLogger.InfoTask(LogType, "LogGuid = \"{0}\" ValnerelIntraService.GetFilePath returned: FilePath = \"{1}\"",
                logGuid, p12FilePath);

            //Get file info
            await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Call ValnerelIntraService.GetFileInfo: FileId = \"{1}\"",
                logGuid, _contract.CertificateFileId);
            // The file info decides whether the bytes must be downloaded and supplies the name
            // used for deletion afterwards.
            var certInfo = await _valnerelIntra.GetFileInfo(_contract.CertificateFileId);
            await ValnerelLogger.InfoTask(LogType, "LogGuid = \"{0}\" ValnerelIntraService.GetFileInfo returned: ValnerelFilename = \"{1}\"",
                logGuid, certInfo.ValnerelFilename);

            // Stays false unless downloaded bytes were actually written, so only such a file is
            // deleted later.
            var isSecuredCertFile = false;
            // An unlocked file is used at p12FilePath as it stands, with no download.
            if (certInfo.IsLocked)
            {
                await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Call ValnerelIntraService.DownloadFile: FileId = \"{1}\"",
                    logGuid, _contract.CertificateFileId);
                // Requests the whole file, from offset 0 for OriginalFileSize bytes.
                var certByteArr = await _valnerelIntra.DownloadFile(_contract.CertificateFileId, 0, certInfo.OriginalFileSize);
                await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Downloaded {1} bytes", logGuid, (certByteArr != null ? certByteArr.Length : 0));

                // A null download writes nothing, and login is still attempted against whatever is
                // at the path.
                if (certByteArr != null)
                {
                    await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Create file if not exist: Path = \"{1}\"",
                        logGuid, p12FilePath);
                    // The stream is disposed by the using block before LoginDeLuxe reads the file
                    // back.
                    using (Stream s = await SpecificPlatform.FileManager.CreateFile(p12FilePath, true))
                    {
                        await s.WriteAsync(certByteArr, 0, certByteArr.Length);
                        // Set only after the write completes, so a failed write leaves no deletion
                        // pending.
                        isSecuredCertFile = true;
                    }
                }
            }

            // The certificate password from the contract unlocks the PKCS#12 file for each posted
            // request.
            var resDeLuxe = await LoginDeLuxe(logGuid, p12FilePath, _contract.CertificatePass);

            // Deletion runs after the login has finished, whatever its result code.
            if (isSecuredCertFile)
            {
                //Delete file
                await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Delete file: ValnerelFilename = \"{1}\"",
                    logGuid, certInfo.ValnerelFilename);
                // The boolean outcome is only logged, and a failed delete does not change the
                // result.
                var ok = await SpecificPlatform.FileManager.DeleteFileTask(certInfo.ValnerelFilename, false);
                await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" IsDeleted = \"{1}\"",
                    logGuid, ok);

            }

            ExeResult exeResult = new ExeResult();
            exeResult.Result.ResultCode = resDeLuxe.ResultCode;
            exeResult.Result.ResultDescription = resDeLuxe.ResultDescription;
            // Only code 0 counts as success. Bank codes such as 8 or 9, parse failures (99) and
            // exceptions (-1) all map to Error.
            exeResult.Status = (resDeLuxe.ResultCode == 0) ? (ExeStatus.Success) : (ExeStatus.Error);
            await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Exit SellazaLoginCert.Login - ExeResult: \"{1}\"", logGuid, exeResult);
            return exeResult;
        }

        /// <summary>
        /// Starts with a plain login using the contract password. For example, code 1 triggers
        /// activation with CodeA and CodeB; on 0 it logs in with InitialPassword while sending
        /// Password as the new password, and if that returns 8 it retries once with Password alone.
        /// </summary>
        private async Task<Result> LoginDeLuxe(String logGuid, String p12FilePath, String p12Password)
        {
            // An empty newPassword means no new_password field is added to the request body.
            var res = await LoginWithCert(logGuid, _contract.Password, string.Empty, p12FilePath, p12Password);

            switch (res.ResultCode)
            {
                // Each retry below replaces res, so the caller sees only the last call's code.
                case 1:     // Erstbenutzer
                    res = await ActivateCert(logGuid, _contract.CodeA, _contract.CodeB);
                    if (res.ResultCode == 0)    // Benutzer erfolgreich aktiviert
                    {
                        res = await LoginWithCert(logGuid, _contract.InitialPassword, _contract.Password, p12FilePath, p12Password);
                    }

                    // Also applies when activation itself returned 8, because res then holds the
                    // activation result.
                    if (res.ResultCode == 8)    // Passwort abgelaufen
                    {
                        res = await LoginWithCert(logGuid, _contract.Password, string.Empty, p12FilePath, p12Password);
                    }

                    break;
                // The change call uses InitialPassword as the current password and Password as the
                // new one.
                case 8:     // Passwort abgelaufen
                    res = await LoginWithCert(logGuid, _contract.InitialPassword, _contract.Password, p12FilePath, p12Password);
                    break;
                case 9:     // Passwort falsch
                    // Only the description changes. Code 9 is kept, so LoginTask still reports an
                    // error.
                    res.ResultDescription = string.Format("Verwechslung bei Eingabe Pwd/Initial-Pwd vermutet. Bei der Anwendung des Pwd antwortet der Server mit {0}", res.ResultDescription);
                    break;
            }

            return res;
        }

        /// <summary>
        /// Posts the login request and parses its reply. Any exception from the post or from
        /// parsing becomes code -1 with the message, and the exception itself is logged after the
        /// catch block.
        /// </summary>
        private async Task<Result> LoginWithCert(String logGuid, String password, String newPassword, String p12FilePath, String p12Password)
        {
            // Holds the exception so it can be logged with an await outside the catch block.
            System.Runtime.ExceptionServices.ExceptionDispatchInfo capturedException = null;

            var res = new Result();
            try
            {
                var responseXml = await Post2Bank(logGuid, password, newPassword, p12FilePath, p12Password);
                res = GetResult(logGuid, responseXml);
            }
            catch (Exception ex)
            {
                // We cannot await in catch block so we need to capture the exception and log it below
                capturedException = System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex);
                // -1 cannot be mistaken for a bank code handled in LoginDeLuxe, so no retry
                // follows an exception.
                res.ResultCode = -1;
                res.ResultDescription = String.Format("LogGuid = \"{0}\" Exception in SellazaLoginCert.LoginWithCert: Message = \"{1}\"", logGuid, ex.Message);
            }

            //Exception?
            if (capturedException != null)
            {
                //Let's capture the fatal error in a log but avoid a stack full of exceptions
                await ValnerelLogger.FatalExceptionTask(LogType, capturedException.SourceException, "LogGuid = \"{0}\" Exception in SellazaLoginCert.LoginWithCert: ", logGuid);
            }

            return res;
        }

        /// <summary>
        /// Mirrors LoginWithCert for the activation request, with the same -1 convention on
        /// exceptions.
        /// </summary>
        private async Task<Result> ActivateCert(String logGuid, String codeA, String codeB)
        {
            System.Runtime.ExceptionServices.ExceptionDispatchInfo capturedException = null;

            var res = new Result();
            try
            {
                var responseXml = await Post2BankCertActivation(logGuid, codeA, codeB);
                res = GetResult(logGuid, responseXml);

            }
            catch (Exception ex)
            {
                // We cannot await in catch block so we need to capture the exception and log it below
                capturedException = System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex);
                res.ResultCode = -1;
                res.ResultDescription = String.Format("LogGuid = \"{0}\" Exception in SellazaLoginCert.ActivateCert: Message = \"{1}\"", logGuid, ex.Message);
            }

            //Exception?
            if (capturedException != null)
            {
                //Let's capture the fatal error in a log but avoid a stack full of exceptions
                await ValnerelLogger.FatalExceptionTask(LogType, capturedException.SourceException, "LogGuid = \"{0}\" Exception in SellazaLoginCert.ActivateCert: ", logGuid);
            }

            return res;
        }

        /// <summary>
        /// Turns the response XML into a code. A missing or empty ErrorCode gives 99, and "08"
        /// parses to 8 and is returned early. Only 0 and 9 continue on to read and log LastLogin.
        /// </summary>
        private Result GetResult(String logGuid, String xml)
        {
            Result res = new Result();
            res.ResultCode = 0;

            // An empty string from Post2Bank, which it returns when the response object is null,
            // also ends up here as 99.
            var responseCode = XmlUtil.GetFirstOrDefaultNodeValue(xml, "ErrorCode", String.Empty);
            if (String.IsNullOrEmpty(responseCode))
            {
                res.ResultCode = 99;
                res.ResultDescription = "Unexpected page received! <ErrorCode>";
                return res;
            }

            // A non-numeric value such as "OK" gives 99, and the caller cannot tell it apart from
            // a missing tag.
            if (!int.TryParse(responseCode, out int intResponseCode))
            {
                res.ResultCode = 99;
                res.ResultDescription = "Unexpected page received! <ErrorCode> Not an integer.";
                return res;
            }

            res.ResultCode = intResponseCode;

            if (res.ResultCode != 0) //00: Alles OK
            {
                // The description is filled only when StatusMsg is missing or empty.
                var erroxMsg = XmlUtil.GetFirstOrDefaultNodeValue(xml, "StatusMsg", String.Empty);
                if (String.IsNullOrEmpty(erroxMsg))
                {
                    res.ResultDescription = String.Format("Error: Code {0} (kein Fehlertext).", res.ResultCode);
                }

                if (res.ResultCode != 9) //9: Benutzerkennung oder Passwort ungültig
                {
                    return res;
                }
            }

            var lastLogin = XmlUtil.GetFirstOrDefaultNodeValue(xml, "LastLogin", String.Empty);

            ValnerelLogger.InfoTask(LogType, "LogGuid = \"{0}\" LastLogin = \"{1}\"", logGuid, lastLogin);
            return res;
        }

        /// <summary>
        /// Builds a form body in which each password is UTF-8 encoded and then Base64 encoded. For
        /// example, password "abc" with no new password gives
        /// "lang=&lt;code&gt;&amp;password=YWJj". The request carries the client certificate read
        /// from p12FilePath.
        /// </summary>
        private async Task<String> Post2Bank(String logGuid, String password, String newPassword, String p12FilePath, String p12Password)
        {
            String contentType = string.Empty;
            // The path is appended directly after the host, so SoftCertAuthenticationPath is
            // expected to start with a slash.
            String url = String.Format("https://{0}{1}/offlinetool/", EbankingParams.Fqdn, EbankingParams.SoftCertAuthenticationPath);

            var newMessage = System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(password));
            var strPassword = String.Format("&password={0}", newMessage);
            var strNewPassword = String.Empty;

            // The new_password field is sent only when a change is requested.
            if (!String.IsNullOrEmpty(newPassword))
            {
                newMessage = System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(newPassword));
                strNewPassword = String.Format("&new_password={0}", newMessage);
            }

            var strLang = String.Format("lang={0}", _languageCode);
            var httpBody = String.Format("{0}{1}{2}", strLang, strPassword, strNewPassword);

            ICredentials credentials = null;
            // Proxy credentials are created only when a proxy user is configured. Otherwise they
            // stay null.
            if (!String.IsNullOrEmpty(EbankingParams.HttpProxyUser))
            {
                credentials = new NetworkCredential(EbankingParams.HttpProxyUser, EbankingParams.HttpProxyPassword);
            }

            Encoding encoding = Encoding.GetEncoding(ENCODING);
            int? timeout = null;

            // Log-only copy of the request in which the passwords are replaced by xxx, so secrets
            // do not reach the log.
            String clearMessage = String.Format("{0}?lang=de&password={1}{2}",
                url,
                (String.IsNullOrEmpty(password) ? (String.Empty) : ("xxx")),
                (String.IsNullOrEmpty(newPassword) ? (String.Empty) : ("&new_password=xxx")));

            await ValnerelLogger.InfoTask(LogType, "LogGuid = \"{0}\" HttpProxy = \"{1}\" HttpProxyUser = \"{2}\" UserAgent = \"{3}\" RequestMessage = \"{4}\"",
                logGuid, EbankingParams.HttpProxy, EbankingParams.HttpProxyUser, EbankingParams.UserAgent ?? (String.Empty), clearMessage);

            // The certificate bytes are read from disk here, so the file must still exist at this
            // point, before LoginTask deletes it.
            var combinedRequest = new XHttpWebRequestPar()
            {
                Url = url,
                ProxyUrl = EbankingParams.HttpProxy,
                ProxyCredentials = credentials,
                Timeout = timeout,
                UserAgent = EbankingParams.UserAgent,
                ContentType = contentType,
                Message = httpBody,
                Certificate = await SpecificPlatform.FileManager.ReadAllBytes(p12FilePath),
                CertificatePassword = p12Password,
                RequestEncoding = encoding,
                ResponseEncoding = encoding
            };

            var xResponse = await SpecificPlatform.HttpWebRequest.Post(combinedRequest);

            await ValnerelLogger.InfoTask(LogType, "LogGuid = \"{0}\" XmlResponse = \"{1}\"",
                logGuid, ((xResponse != null) ? (xResponse.XmlData) : (String.Empty)));

            // Callers get an empty string for a null response, which GetResult reports as 99.
            return ((xResponse != null) ? (xResponse.XmlData) : (String.Empty));
        }

        /// <summary>
        /// Sends the activation codes as a plain form body to SoftCertAktivationPath.
        /// </summary>
        private async Task<String> Post2BankCertActivation(String logGuid, String codeA, String codeB)
        {
            String contentType = string.Empty;
            String url = String.Format("https://{0}{1}/offlinetool/", EbankingParams.Fqdn, EbankingParams.SoftCertAktivationPath);
            // Activation posts the two codes to the activation path without a client certificate,
            // with proxy credentials when a proxy user is configured.
            var httpBody = String.Format("lang={0}&codeA={1}&codeB={2}", _languageCode, codeA, codeB);
            Encoding encoding = Encoding.GetEncoding(ENCODING);
            int? timeout = null;
            // This request takes its user agent from a constant rather than from EbankingParams.
            var userAgent = CommModule.Common.Constants.UserAgent;

            // The codes are masked as xxx in the logged request, and an empty code stays empty.
            String clearMessage = String.Format("{0}?lang={1}&codeA={2}&codeB={3}",
                url,
                _languageCode,
                (String.IsNullOrEmpty(codeA) ? (String.Empty) : ("xxx")),
                (String.IsNullOrEmpty(codeB) ? (String.Empty) : ("xxx")));

            await ValnerelLogger.InfoTask(LogType, "LogGuid = \"{0}\" UserAgent = \"{1}\" RequestMessage = \"{2}\"",
                logGuid, EbankingParams.UserAgent ?? (String.Empty), clearMessage);

            var combinedRequest = new XHttpWebRequestPar()
            {
                Url = url,
                ProxyUrl = EbankingParams.HttpProxy,
                ProxyCredentials = GetProxyCredentials(),
                Timeout = timeout,
                UserAgent = userAgent,
                ContentType = contentType,
                Message = httpBody,
                Certificate = null,
                RequestEncoding = encoding,
                ResponseEncoding = encoding
            };

            var xResponse = await SpecificPlatform.HttpWebRequest.Post(combinedRequest);

            await ValnerelLogger.InfoTask(LogType, "LogGuid = \"{0}\" XmlResponse = \"{1}\"",
                logGuid, ((xResponse != null) ? (xResponse.XmlData) : (String.Empty)));

            // A null response again yields an empty string, so activation then reports 99.
            return ((xResponse != null) ? (xResponse.XmlData) : (String.Empty));
        }
    }
}
