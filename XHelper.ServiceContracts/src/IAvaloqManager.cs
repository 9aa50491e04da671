/*
 * Contract for an online-banking session: configure the URLs, user agent, proxy and login type,
 * log in, then upload or download files and log out. A login can report a challenge kind in
 * IAvaloqResult.RequiredChallengeType, and SubmitMTan takes a challenge type back together with
 * the code. Session cookies are kept on the manager itself as LoginCookie and XsrfCookie. Results
 * come back as IAvaloqResult, with raw bytes in ResultData and per-file entries in FileList.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Net;
using XHelper.ServiceContracts.Data;

namespace XHelper.ServiceContracts
{
    public interface IAvaloqManager
    {
        /// <summary>
        /// Registers a callback that takes a string, an int and an object array and returns
        /// Task&lt;bool&gt;. It is separate from the ILogger passed to each call.
        /// </summary>
        void SetLogDelegate(Func<string, int, Object[], Task<bool>> LogDelegate);
        string UserAgent { get; set; }
        string BaseUrl { get; set; }
        string RestUrl { get; set; }
        Cookie LoginCookie { get; set; }
        Cookie XsrfCookie { get; set; }
        LoginTypes LoginType { get; set; }
        bool UseSecuredRestLogin { get; set; }
        string GetExecutingPath();

        void SetUpProxy(string proxyIp, string proxyPort, string proxyUser, string proxyPassword);

        Task<IAvaloqResult> DoLogin(string username, string password, ILogger logger);

        /// <summary>
        /// Unlike DoLogin, this takes an IUserInputHandler, so the user can be asked to choose
        /// during login, and a batch log id of the same Guid type that SelectUserChoiceTask
        /// accepts.
        /// </summary>
        Task<IAvaloqResult> DoPartialLogin(
            string username,
            string passwords,
            ILogger logger,
            IUserInputHandler userInputHandler,
            Guid batchLogId);

        /// <summary>
        /// The parameter requiredChalengeType has the same int type as
        /// IAvaloqResult.RequiredChallengeType, the field a result uses to name a challenge.
        /// </summary>
        Task<IAvaloqResult> SubmitMTan(string mTan, ILogger logger, int requiredChalengeType);

        /// <param name="language">fr or de</param>
        /// <param name="fileType">pain 008: direct debit file;
        /// pain 001: ordinary payment file (ip: incoming payment);
        /// camt 003: request for balance;
        /// camt 004.001: delivery of balance;
        /// camt 004.002: delivery of single account outstanding items, until end of previous banking day (last banking days); 3.1 - 3.7</param>
        Task<IAvaloqResult> UploadFile(
            string dtaFilePath,
            string adviceOption,
            ILogger logger,
            string language,
            string fileType);

        /// <summary>
        /// This overload sends contents already in memory instead of reading a file path. The next
        /// overload adds a responseFilePath.
        /// </summary>
        Task<IAvaloqResult> UploadFile(
            Byte[] fileContents,
            string adviceOption,
            ILogger logger,
            string language,
            string fileType);

        Task<IAvaloqResult> UploadFile(
            Byte[] fileContents,
            string adviceOption,
            string responseFilePath,
            ILogger logger,
            string language,
            string fileType);

        /// <summary>
        /// Dates are passed as strings. useDev2Logic defaults to false, so callers that leave it
        /// out get the default behaviour.
        /// </summary>
        Task<IAvaloqResult> DownloadFile(
            string fileType,
            string dateFrom,
            string dateTo,
            string afpLang,
            string accountNumber,
            ILogger logger,
            string downloadFullPath,
            bool useDev2Logic = false);

        void Logout(ILogger logger);
    }

    /// <summary>
    /// StatusCode is a plain int here, not HttpStatusCode. Message, ResultData and FileList hold
    /// the text, the bytes and the file entries of one step.
    /// </summary>
    public interface IAvaloqResult
    {
        int StatusCode { get; set; }

        int RequiredChallengeType { get; set; }

        String Message { get; set; }

        Byte[] ResultData { get; set; }

        List<XFileListItem> FileList { get; set; }
    }

    /// <summary>
    /// Chooses how the manager logs in. The choice is stored in IAvaloqManager.LoginType.
    /// </summary>
    public enum LoginTypes
    {
        SOAP,
        REST,
        Portal,
        Oauth
    }
}
